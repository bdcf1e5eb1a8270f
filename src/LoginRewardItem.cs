/*
 * One row of the login reward window. InitLoginRewardItem fills it once from a LoginReward table
 * row: day number, item name, an icon chosen by item type, and for other items a count drawn with
 * up to four digit sprites and a quality background. InitIfCanGetReward is called by LoginRewardUI
 * on each refresh and puts the row into one of three states: claimable (tweening, click claims),
 * claimed (grayed), or upcoming. The static LoginRewardUI.ShowCountDown flag lets only the first
 * row in list order that asks for it run a countdown. Clicking a claimable row sends the claim;
 * other rows open an item tip.
 */
using UnityEngine;

public class LoginRewardItem : MonoBehaviour
{
    public TweenScale Ts;
    public UITexture ItemBack;

    public UISprite Bg;
    public UITexture ItemKuang;
    public UITexture ItemIcon;
    public UITexture ACOrAirIcon;
    public UITexture IconBack1;
    public UITexture IconBack2;
    public UITexture ACOrAirBack;
    public GameObject ItemAll;

    public UILabel ItemName;
    public UISprite[] ItemNumSpr;
    public UITexture Back;

    public UILabel RewardDay;
    public UISprite RewardDaySpr;

    public UILabel DayLeft;
    public UILabel DayRight;
    public UILabel CountDownLabel;

    public UITexture Wangge;

    public GameObject CanGetRewardSprs;
    public GameObject GotRewardSprs;
    public GameObject NoGetRewardSprs;

    private Color ColorGray = new Color(147f / 255f, 147f / 255f, 147f / 255f, 1);
    private Color TextGray = new Color(200 / 255f, 200 / 255f, 200 / 255f, 1f);

    private float CountDown=0f;
    private bool StartCountDown = false;
    private int ID;
    private int ItemID;

    private bool CanGet = false;

    public void InitLoginRewardItem(ExlRow line)
    {
        ID = (int)line.GetRowField(ExlField_LoginReward.ID);

        // Days below 10 use the sprite, e.g. day 3 becomes "JS-3". Days of 10 and above use the
        // text label.
        if (ID < 10)
        {
            RewardDay.gameObject.SetActive(false);
            RewardDaySpr.gameObject.SetActive(true);
        }
        else
        {
            RewardDay.gameObject.SetActive(true);
            RewardDaySpr.gameObject.SetActive(false);
        }

        RewardDay.text = ID.ToString();
        RewardDaySpr.spriteName = "JS-" + ID;
        // Format "00" pads to two digits, e.g. ID 3 gives "LoginReward03".
        gameObject.name = "LoginReward" + ID.ToString("00");

        ItemID = (int)line.GetRowField(ExlField_LoginReward.ItemId);

        ItemName.text = ExlField_Item.GetItemName(ItemID);

        int itemType = (int)line.GetRowField(ExlField_LoginReward.ItemType);

        // Type 1 loads the item's own texture. Type 2 loads a CV body texture found through the
        // item's Arg1. Both show the large icon at 0.7 scale after MakePixelPerfect. Other types
        // use the small icon with a count and a background.
        if (itemType == 1)
        {
            ItemAll.SetActive(false);
            ACOrAirIcon.gameObject.SetActive(true);

            ACOrAirIcon.mainTexture = GameAssetCache.LoadTexture(ExlField_Item.GetItemRes(ItemID));
            ACOrAirIcon.MakePixelPerfect();

            ACOrAirIcon.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        }
        else if (itemType == 2)
        {
            ItemAll.SetActive(false);
            ACOrAirIcon.gameObject.SetActive(true);

            int resId = ExlField_Item.GetItemArg1(ItemID);

            ACOrAirIcon.mainTexture = GameAssetCache.LoadTexture(ExlField_CVData.GetBodyRes(resId));
            ACOrAirIcon.MakePixelPerfect();

            ACOrAirIcon.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        }
        else
        {
            ItemAll.SetActive(true);
            ACOrAirIcon.gameObject.SetActive(false);

            ItemIcon.mainTexture = GameAssetCache.LoadTexture(ExlField_Item.GetItemRes(ItemID));

            

            int itemNum = (int)line.GetRowField(ExlField_LoginReward.ItemNumber);

           string  index = itemNum.ToString();

            // Draws the count one digit per sprite, left to right, hiding unused slots. For
            // example, 250 gives "JL-2", "JL-5", "JL-0" in slots 0 to 2 and hides slot 3. Counts
            // of 10000 or more leave the sprites untouched. ItemNumSpr needs at least four
            // entries.
            if (itemNum < 10)
            {
                ItemNumSpr[1].gameObject.SetActive(false);
                ItemNumSpr[2].gameObject.SetActive(false);
                ItemNumSpr[3].gameObject.SetActive(false);

                ItemNumSpr[0].spriteName = "JL-"+index;
            }
            else if (itemNum < 100)
            {
                ItemNumSpr[2].gameObject.SetActive(false);
                ItemNumSpr[3].gameObject.SetActive(false);

                ItemNumSpr[0].spriteName = "JL-" + index.Substring(0, 1);
                ItemNumSpr[1].spriteName = "JL-" + index.Substring(1, 1);
            }
             
            else if (itemNum < 1000)
            {
                ItemNumSpr[3].gameObject.SetActive(false);

                ItemNumSpr[0].spriteName = "JL-" + index.Substring(0, 1);
                ItemNumSpr[1].spriteName = "JL-" + index.Substring(1, 1);
                ItemNumSpr[2].spriteName = "JL-" + index.Substring(2, 1);
            }
            else if (itemNum < 10000)
            {
                ItemNumSpr[0].spriteName = "JL-" + index.Substring(0, 1);
                ItemNumSpr[1].spriteName = "JL-" + index.Substring(1, 1);
                ItemNumSpr[2].spriteName = "JL-" + index.Substring(2, 1);
                ItemNumSpr[3].spriteName = "JL-" + index.Substring(3, 1);
            }

            ExlRow itemLine=ExlDataMgr.Item.GetRowById(ItemID);
            // Items missing from the item table keep the prefab background.
            if (itemLine != null)
            {
                SetItemBg((int)itemLine.GetRowField(ExlField_Item.ItemQuality));
            }
        }
    }

    private void SetItemBg(int itemquality)
    {
        switch (itemquality)
        {
            // -1 hides the background and 1 to 5 each pick a sprite. Any other quality only logs
            // and keeps the current sprite.
            case -1:
                Bg.gameObject.SetActive(false);
                break;
            case 1:
                Bg.gameObject.SetActive(true);
                Bg.spriteName = "FJ-tongyong_bai";
                break;
            case 2:
                Bg.gameObject.SetActive(true);
                Bg.spriteName = "FJ-tongyong_lv";
                break;
            case 3:
                Bg.gameObject.SetActive(true);
                Bg.spriteName = "FJ-tongyong_lan";
                break;
            case 4:
                Bg.gameObject.SetActive(true);
                Bg.spriteName = "FJ-tongyong_zi";
                break;
            case 5:
                Bg.gameObject.SetActive(true);
                Bg.spriteName = "FJ-tongyong_jin";
                break;
            default:
                Debug.Log("出现了不同颜色的背景");
                break;

        }
    }

    public void InitIfCanGetReward(int lastId,int shouldGetID )
    {
       

        if (shouldGetID < 0)
        {
            WorldUIMain.Instance.CloseWindowsBase();
            return;
        }
        // The tween and scale are reset first, so a row that was tweening does not stay enlarged
        // once it is no longer claimable.
        Ts.enabled = false;
        Ts.gameObject.transform.localScale = Vector3.one;


        CanGet = false;
        StartCountDown = false;
        CountDownLabel.gameObject.SetActive(false);

        // Example with last 3: if should is 4, row 4 is claimable, rows 1 to 3 are claimed and
        // rows 5 on are upcoming. If should is 3, row 3 falls into the claimed branch and row 4 is
        // upcoming.
        if (shouldGetID == ID && shouldGetID > lastId)
        {
            CanGet = true;
            Ts.enabled = true;
            // No countdown is shown before the first claim (lastId 0).
            if (lastId > 0)
            {
                ShowCountDown();
            }
           

            CanGetRewardSprs.SetActive(true);
            GotRewardSprs.SetActive(false);
            NoGetRewardSprs.SetActive(false);
            TurnYello();
        }
        else if (ID <= shouldGetID)
        {
            CanGetRewardSprs.SetActive(false);
            GotRewardSprs.SetActive(true);
            NoGetRewardSprs.SetActive(false);
            // Nothing in this class undoes the colours TurnGray sets, so a grayed row stays gray
            // for the rest of its lifetime.
            TurnGray();
            Wangge.color = Color.white;

        }
        else
        {
            if (lastId > 0)
            {
                ShowCountDown();
            }

            CanGetRewardSprs.SetActive(false);
            GotRewardSprs.SetActive(false);
            NoGetRewardSprs.SetActive(true);
        }
    }

    private void TurnYello()
    {

    }

    private void TurnGray()
    {
        ItemIcon.color = Color.black;
        ACOrAirIcon.color = Color.black;
        ItemKuang.color = Color.black;
        ItemBack.color = Color.black;
        ItemName.color = TextGray;
        ItemName.effectStyle = UILabel.Effect.None;
        RewardDaySpr.color = Color.black;
       
        IconBack1.color = Color.black;
        IconBack2.color = Color.black;
        ACOrAirBack.color = Color.black;
        Bg.color = Color.black;

        DayLeft.color = TextGray;
        DayRight.color = TextGray;
        DayLeft.effectStyle = UILabel.Effect.None;
        DayRight.effectStyle = UILabel.Effect.None;

        ItemNumSpr[0].color = Color.black;
        ItemNumSpr[1].color = Color.black;
        ItemNumSpr[2].color = Color.black;
        ItemNumSpr[3].color = Color.black;
    }
    
    
    
    void ShowCountDown()
    {
        // Only the first row to get here after InitGetRewardList has reset the flag starts a
        // countdown, so at most one label shows per refresh.
        if (LoginRewardUI.ShowCountDown == false)
        {
            LoginRewardUI.ShowCountDown = true;
            StartCountDown = true;
            CountDownLabel.gameObject.SetActive(true);
            //设置倒计时
            CountDown = Game.LoginRewardMgr.GetCountDown();
        }
        
    }



    void Update()
    {
        if (StartCountDown)
        {
            // Uses unscaled time like the button. The label shows whole seconds by truncation,
            // e.g. 59.7 becomes 59.
            CountDown -= RealTime.deltaTime;
            if (CountDown < 0)
            {
                // CountDown is clamped at zero before Game.S2CLoginReward is called.
                CountDown = 0;

                Game.S2CLoginReward();
            }
            CountDownLabel.text = DateTimeExtend.ToSmartTimeFormatString((int)CountDown);
        }

    }

    void OnClick()
    {
        if (CanGet)
        {
            GameSendMsg.C2SGetLoginReward(ID);
            // LoginRewardUI.ShowGetAReward closes this loading overlay when the claim result event
            // arrives.
            LittleLoading.Open(3f);
            //领取当前挡
        }
        else
        {
            //显示当前物品的名字和说明
            ExlRow line=ExlDataMgr.Item.GetRowById(ItemID);
            if (line != null)
            {
                string itemdes = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Item.ItemDescription).ToString());

                string str=string.Empty;
                // str2 fills the name format with the owned count, thousands-separated, and is
                // used only when the description is empty. str uses CoinFormat when
                // GetItemTypeState is true and the plain translated name otherwise.
                string str2 = string.Format(ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Item.ItemName).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(ItemID)));
                if (ExlField_Item.GetItemTypeState(ItemID))
                {
                    str = string.Format(ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Item.ItemName).ToString()), GameCoinUtil.CoinFormat(Game.ItemsMgr.ItemOwnCount(ItemID)));
                }
                else
                {
                    str = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Item.ItemName).ToString());
                }
                // A description of "0" in the table is treated as no description.
                if (itemdes == "0")
                {
                    itemdes = string.Empty;
                }
                if (itemdes == string.Empty)
                {
                    DesTipMgr.OnenTip(string.Empty, str2, gameObject, new Vector3(10, 150, 0), false, true);
                }
                else
                {

                    DesTipMgr.OnenTip(str, itemdes, gameObject, new Vector3(0, 150, 0), true, true);
                }

            }
        }
    }
}
