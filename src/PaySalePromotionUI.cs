/*
 * Shows one sale promotion chosen by id and runs its purchase. InitSPromotion reads the promotion
 * table, starts a countdown to the end of the current server day that Update ticks down, and fills
 * the icons, reward text and price buttons according to the promotion's currency value. A value of
 * 100 uses a server pay reward and store product, 101 uses a Pay table row, and any other value
 * uses an item priced in an in-game balance. OnClickBuySPReward branches on the same curCurrency,
 * so InitSPromotion must run first. Start and OnDestroy subscribe and unsubscribe the four Game
 * events whose handlers close the loading indicator and react to server and store replies.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class PaySalePromotionUI : ComponentBase
{
    public UITexture CVIcon = null;
    public UITexture PlaneIcon = null;
    public UITexture ItemIcon = null;
    public GameObject ItemObj = null;
    public UILabel RewardNameNum = null;
    public UILabel TitleLabel = null;
    public UILabel RewardDesLabel = null;
    public UILabel TimeLabel = null;

    public GameObject PayBuyOneBtn = null;
    public UILabel PayBuyOCurPrice = null;
    public GameObject PayBuyTwoBtn = null;
    public UILabel PayBuyOldPrice = null;
    public UILabel PayBuyCurPrice = null;
    public GameObject ResBuyBtnOnePriceBtn = null;
    public UILabel ResBuyOCurPrice = null;
    public UISprite ResBuyOIcon = null;
    public GameObject ResBuyBtnTwoPriceBtn = null;
    public UILabel ResBuyTOldPrice = null;
    public UISprite ResBuyTOIcon = null;
    public UILabel ResBuyTCurPrice = null;
    public UISprite ResBuyTCIcon = null;

    /// <summary>
    /// Stored before InitSPromotion's early return so SendMessage always sends the id last passed
    /// in; 0 and -1 mean no promotion.
    /// </summary>
    private int curPromotionId = 0;
    /// <summary>
    /// Chosen in InitSPromotion; it selects both the display branch there and the purchase path in
    /// OnClickBuySPReward and S2CPayCheck.
    /// </summary>
    private int curCurrency = 0;
    /// <summary>
    /// Seconds left in the countdown; Update only decrements it while bol is true.
    /// </summary>
    private double times;
    private bool bol = false;
    /// <summary>
    /// Set only in InitSPromotion's item branch; the balance checks in OnClickBuySPReward compare
    /// against it.
    /// </summary>
    private int realCost;
    private S2CPayReward salePromotion;
    private ExlRow payGoldLine;
    private Product_Pay payItemInfo;

    private string thisGoodsID = string.Empty;
    private int thisPayID;

    /// <summary>
    /// itemID and count are set only in the item branch; ItemBuySuccess matches bought ids against
    /// itemID and reports count.
    /// </summary>
    private int itemID;
    private int count;
    /// <summary>
    /// Kept so OnCloseBtn can dismiss the confirmation box if one is still open.
    /// </summary>
    private MessageCase mb;

    // Use this for initialization
    void Start()
    {
        Singleton<Game>.Instance.S2CPromotionEvent += S2CPromotionUpdate;
        Singleton<Game>.Instance.S2CPayCheckEvent += S2CPayCheck;
        Singleton<Game>.Instance.S2CGetCVEvent += GetCV;
        Singleton<Game>.Instance.ItemBuySuccess += ItemBuySuccess;
    }


    /// <summary>
    /// Removes the same four handlers added in Start so the Game singleton stops calling into a
    /// destroyed component.
    /// </summary>
    void OnDestroy()
    {
        Singleton<Game>.Instance.S2CPromotionEvent -= S2CPromotionUpdate;
        Singleton<Game>.Instance.S2CPayCheckEvent -= S2CPayCheck;
        Singleton<Game>.Instance.S2CGetCVEvent -= GetCV;
        Singleton<Game>.Instance.ItemBuySuccess -= ItemBuySuccess;
    }

    /// <summary>
    /// Acts only when the bought item is the one this panel shows; the listed ids return without a
    /// reward report, and any other match builds a single PBReward of type 7 carrying the id and
    /// count and passes it to ItemUpDate.
    /// </summary>
    void ItemBuySuccess(int itemId)
    {
        if (itemID == itemId)
        {
            if (itemId == 30001 || itemId == 30002 || itemId == 30003 || itemId == 30004 || itemId == 30005 ||
                itemId == 30006 || itemId == 30007 || itemId == 30008 || itemId == 30009 || itemId == 300010 ||
                itemId == 300011)
            {
                return;
            }

            List<PBReward> listData = new List<PBReward>();
            PBReward data = new PBReward();
            data.type = 7;
            data.arg1 = itemId; //道具ID
            data.arg2 = count; //道具数量
            listData.Add(data);
            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(listData);
        }
    }

    /// <summary>
    /// Closes the loading indicator first so it is cleared even when the id has no CV row; a found
    /// row closes every panel and window, opens CVGetSuccessPanel under CenterCityUI, and pushes
    /// message 222 with the row's image id.
    /// </summary>
    void GetCV(int infoId)
    {
        LittleLoading.Close();
        ExlRow CVRow = ExlDataMgr.CVData.GetRowById(infoId);
        if (CVRow != null)
        {
            WorldUIMain.Instance.CloseAllUIPanel();
            WorldUIMain.Instance.CloseAllWindows();
            GameObject ui = (GameObject) GameAssetCache.LoadPrefab("Prefabs/Base/CVGetSuccessPanel");
            GameObject objUI = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, ui);
            objUI.GetComponent<CVGetSuccessUI>().Init(CVRow);

            Singleton<MessageTotalMgr>.Instance.PushMessage(222, false, CVRow.GetRowField(ExlField_CVData.CVImageID));
        }
    }


    /// <summary>
    /// The label shows times truncated to whole seconds, so 3661.4 displays as 3661; once times
    /// reaches zero or below, counting stops and the label is reset to 0 rather than left on the
    /// negative value just written.
    /// </summary>
    void Update()
    {
        if (bol)
        {
            times -= RealTime.deltaTime;
            TimeLabel.text = DateTimeExtend.ToHourMinuteSecondString((int) times);

            if (times <= 0)
            {
                bol = false;
                if (this != null && gameObject != null)
                {
                    TimeLabel.text = DateTimeExtend.ToHourMinuteSecondString(0);
                }
            }
        }
    }

    public void InitSPromotion(int promotionId)
    {
        curPromotionId = promotionId;
        if (promotionId == 0 || promotionId == -1)
        {
            return;
        }

        // currTime is the server time divided by 1000; its date string with " 23:59:59" appended
        // is turned back into a stamp by endDateSeconds, and the difference becomes the countdown,
        // so a time 1000 seconds before that stamp gives times = 1000.
        long currTime = Game.GetServerTimeSeconds() / 1000;
        string curDate = DateTimeExtend.ToTimeFormatStringByQuan((int)currTime, 1);
        string targetTime = curDate + " 23:59:59";
        double targetStamp = double.Parse(PayAcvitityList.endDateSeconds(targetTime));
        times = targetStamp - currTime;
        GameDebug.Log("SPromotionUI   ===== curDate" + curDate + ",,,,targetTime=== " + targetTime + ",,,times===" +
                      times, "MyDebug=");
        bol = true;

        // srcStone of -1 selects the single-price layout in every branch below; any other value
        // shows an old price next to the current one.
        curCurrency = ExlField_PaySPromotion.GetSPCurrency(promotionId);
        float srcStone = ExlField_PaySPromotion.GetSPOrginalAmount(promotionId);

        int realStone = ExlField_PaySPromotion.GetSPAmount(promotionId);

        // Branch 100 looks up a server pay reward by the promotion's group id; if none exists it
        // returns with the countdown already running and the rest of the panel untouched.
        if (curCurrency == 100)
        {
            int groupId = ExlField_PaySPromotion.GetSPItemId(promotionId);
            salePromotion = Game.PayMsg.GetPayRewardByGroupId(groupId);
            if (salePromotion == null)
            {
                return;
            }
            thisPayID = salePromotion.id;
            string result, newIcon;
            // saleIcon 0 or 1 shows the item texture picked by res 1 to 5, leaving the texture
            // unchanged for other res values; saleIcon 2 shows the CV texture; any other saleIcon
            // leaves all three icons as they were.
            if (salePromotion.saleIcon == 1 || salePromotion.saleIcon == 0)
            {
                CVIcon.gameObject.SetActive(false);
                ItemObj.gameObject.SetActive(true);
                PlaneIcon.gameObject.SetActive(false);

                result = "Textures/Pay/";
                switch (int.Parse(salePromotion.res))
                {
                    case 1:
                        ItemIcon.mainTexture =
                            GameAssetCache.LoadTexture(result + "CZ-hd-zhandou", true, true);
                        break;
                    case 2:
                        ItemIcon.mainTexture = GameAssetCache.LoadTexture(result + "CZ-hd-Power", true, true);
                        break;
                    case 3:
                        ItemIcon.mainTexture = GameAssetCache.LoadTexture(result + "CZ-hd-hangmu", true, true);
                        break;
                    case 4:
                        ItemIcon.mainTexture = GameAssetCache.LoadTexture(result + "CZ-hd-feiji", true, true);
                        break;
                    case 5:
                        ItemIcon.mainTexture = GameAssetCache.LoadTexture(result + "CZ-hd-heping", true, true);
                        break;
                }

                RewardDesLabel.text = ExlDataMgr.GetTranslation(salePromotion.heading);
            }
            else if (salePromotion.saleIcon == 2)
            {
                CVIcon.gameObject.SetActive(true);
                ItemObj.gameObject.SetActive(false);
                PlaneIcon.gameObject.SetActive(false);

                newIcon = salePromotion.carrierR;
                CVIcon.mainTexture = GameAssetCache.LoadTexture(newIcon, true, true);

                int itemId = ExlField_PaySPromotion.GetSPItemId(promotionId);
                RewardDesLabel.text = ExlField_Item.GetItemDes(itemId);
            }

            RewardNameNum.text = ExlDataMgr.GetTranslation(salePromotion.heading);
            payItemInfo = Game.PayMsg.getProductItem(salePromotion.goodsId);
            string result2 = string.Empty;
            string IdString = string.Empty;
            if (payItemInfo != null)
            {
                IdString = payItemInfo.GetPrice_amount_micros();
                for (int i = 0; i < IdString.Length; i++)
                {
                    if ((IdString[i] >= '0' && IdString[i] <= '9') || IdString[i] == '.')
                    {
                        continue;
                    }
                    result2 += IdString[i];
                }

                if (srcStone == -1)
                {
                    PayBuyOneBtn.SetActive(true);
                    PayBuyTwoBtn.SetActive(false);
                    ResBuyBtnOnePriceBtn.SetActive(true);
                    ResBuyBtnTwoPriceBtn.SetActive(false);
                    ResBuyOCurPrice.text = (IdString);
                }
                else
                {
                    PayBuyOneBtn.SetActive(false);
                    PayBuyTwoBtn.SetActive(true);
                    ResBuyBtnOnePriceBtn.SetActive(false);
                    ResBuyBtnTwoPriceBtn.SetActive(true);

                    // Old price is GetPrice() times payShould divided by 1000000, with two
                    // decimals: GetPrice 4990000 and payShould "2" give 9.98, shown as "$9.98".
                    ResBuyTOldPrice.text = (result2 +
                                            string.Format("{0:f2}",
                                                (payItemInfo.GetPrice() * float.Parse(salePromotion.payShould) /
                                                 1000000f)));
                    ResBuyTCurPrice.text = (IdString);
                }
            }
            else
            {
                IdString = string.Format("US${0}", salePromotion.pay);
                for (int i = 0; i < IdString.Length; i++)
                {
                    if ((IdString[i] >= '0' && IdString[i] <= '9') || IdString[i] == '.')
                    {
                        continue;
                    }
                    result2 += IdString[i];
                }

                float currentMoney = float.Parse(salePromotion.pay);
                float originalMoney = float.Parse(salePromotion.payShould);

                if (srcStone == -1)
                {
                    PayBuyOneBtn.SetActive(true);
                    PayBuyTwoBtn.SetActive(false);
                    ResBuyBtnOnePriceBtn.SetActive(false);
                    ResBuyBtnTwoPriceBtn.SetActive(false);
                    PayBuyOCurPrice.text = IdString;
                }
                else
                {
                    PayBuyOneBtn.SetActive(false);
                    PayBuyTwoBtn.SetActive(true);
                    ResBuyBtnOnePriceBtn.SetActive(false);
                    ResBuyBtnTwoPriceBtn.SetActive(false);
                    PayBuyOldPrice.text =
                        string.Format("US${0}", ExlField_PaySPromotion.GetSPOrginalAmount(promotionId));
                    PayBuyCurPrice.text = (IdString);
                }
            }
        }
        else if (curCurrency == 101)
        {
            ItemObj.gameObject.SetActive(true);
            CVIcon.gameObject.SetActive(false);
            PlaneIcon.gameObject.SetActive(false);

            int dealType = -1;

            dealType = 2;
            GameDebug.Log("===========PaySalePromotionUI============Deviece dealType=== " + dealType, "MyDebug=");

            int groupId = ExlField_PaySPromotion.GetSPItemId(promotionId);
            payGoldLine = ExlField_Pay.GetPayRowByGroupIdAndType(groupId, dealType);

            if (payGoldLine == null)
            {
                return;
            }

            thisPayID = (int) payGoldLine.GetRowField(ExlField_Pay.PayID);
            payItemInfo = Game.PayMsg.getProductItem(payGoldLine.GetRowField(ExlField_Pay.Goods_ID).ToString());

            string res = ExlField_Pay.Get_Res(thisPayID);
            ItemIcon.mainTexture = GameAssetCache.LoadTexture(res, true, true);

            string IdString = string.Empty;
            // The store product's price string is preferred; otherwise the Pay column value is
            // shown as is.
            if (payItemInfo != null)
            {
                IdString = payItemInfo.GetPrice_amount_micros();
            }
            else
            {
                IdString = payGoldLine.GetRowField(ExlField_Pay.Pay).ToString();
            }

            // Re-enables the buy button before the limit check, so a previous disabled state does
            // not carry over when the panel is reused.
            SetBtnIsActive(true);
            PayBuyOneBtn.SetActive(true);
            PayBuyTwoBtn.SetActive(false);
            ResBuyBtnOnePriceBtn.SetActive(false);
            ResBuyBtnTwoPriceBtn.SetActive(false);
            PayBuyOCurPrice.text = (IdString);

            int getGold = (int) payGoldLine.GetRowField(ExlField_Pay.Getgold);
            thisGoodsID = payGoldLine.GetRowField(ExlField_Pay.Goods_ID).ToString();

            // A positive Limit is a count cap: the button is disabled once the product's day
            // count, or arg3 from testGetItem when there is no product, reaches it.
            if ((int) payGoldLine.GetRowField(ExlField_Pay.Limit) > 0)
            {
                if (payItemInfo != null)
                {
                    if (payItemInfo.GetDayCount() >= (int) payGoldLine.GetRowField(ExlField_Pay.Limit))
                    {
                        SetBtnIsActive(false);
                    }
                }
                else
                {
                    PBArg3 ps = SdkforWin.testGetItem(thisPayID);
                    if (ps != null && ps.arg3 >= (int) payGoldLine.GetRowField(ExlField_Pay.Limit))
                    {
                        SetBtnIsActive(false);
                    }
                }
            }

            // The Bouns_f bonus is added only while the purchase count is below 1 (arg2 from
            // testGetItem, or GetAllCount from the product); with Getgold 1000 and Bouns_f 200
            // never bought, the shown total is 1200 before formatting.
            int bonus_raw = 0;
            if (payItemInfo == null || SdkforWin.isTestBuy)
            {
                PBArg3 ps = SdkforWin.testGetItem((int) payGoldLine.GetRowField(ExlField_Pay.PayID));
                if (ps != null && ps.arg2 < 1 && (int) payGoldLine.GetRowField(ExlField_Pay.Bouns_f) > 0)
                {
                    bonus_raw = (int) payGoldLine.GetRowField(ExlField_Pay.Bouns_f);
                }
            }
            else
            {
                if (payItemInfo.GetAllCount() < 1 && (int) payGoldLine.GetRowField(ExlField_Pay.Bouns_f) > 0)
                {
                    bonus_raw = (int) payGoldLine.GetRowField(ExlField_Pay.Bouns_f);
                }
            }

            RewardNameNum.text = GameCoinUtil.ToQianFenHaoString((getGold + bonus_raw)) + " G";

            RewardDesLabel.text = string.Empty;
        }
        else
        {
            // All three icons are hidden first, then exactly one is shown by item type: 39 uses
            // the plane made from the item, 51 the CV body texture, anything else the item's own
            // texture.
            CVIcon.gameObject.SetActive(false);
            ItemObj.gameObject.SetActive(false);
            PlaneIcon.gameObject.SetActive(false);

            itemID = ExlField_PaySPromotion.GetSPItemId(promotionId);
            count = ExlField_PaySPromotion.GetSPItemCount(promotionId);

            if (ExlField_Item.GetItemType(itemID) == 39)
            {
                PlaneIcon.gameObject.SetActive(true);
                int planeID = ExlField_AirPlaneMake.GetMakePlaneID(itemID);
                string res = ExlField_AirPlane.GetRes(planeID);

                PlaneIcon.mainTexture = (Texture) GameAssetCache.LoadTexture(res, true, true);
            }
            else if (ExlField_Item.GetItemType(itemID) == 51)
            {
                CVIcon.gameObject.SetActive(true);
                RewardDesLabel.text = ExlDataMgr.GetTranslation(ExlField_Item.GetItemDes(itemID));
                int bodyId = ExlField_Item.GetItemArg1(itemID);
                string newIcon = ExlField_CVData.GetBodyRes(bodyId);

                CVIcon.mainTexture = (Texture) GameAssetCache.LoadTexture(newIcon, true, true);
            }
            else
            {
                // A description of "0" means none, so the label is cleared instead of translating
                // it.
                if (ExlField_Item.GetItemDes(itemID) != "0")
                {
                    RewardDesLabel.text = ExlDataMgr.GetTranslation(ExlField_Item.GetItemDes(itemID));
                }
                else
                {
                    RewardDesLabel.text = string.Empty;
                }

                ItemObj.gameObject.SetActive(true);

                string itemRes = ExlField_Item.GetItemRes(itemID);

                ItemIcon.mainTexture = (Texture) GameAssetCache.LoadTexture(itemRes, true, true);
            }

            // When GetItemTypeState is true the count goes into the name and the suffix is always
            // x1; otherwise the name uses 0 and the suffix shows the count.
            if (ExlField_Item.GetItemTypeState(itemID))
            {
                RewardNameNum.text = ExlField_Item.GetItemName(itemID, count) + string.Format(" x{0}", 1);
            }
            else
            {
                RewardNameNum.text = ExlField_Item.GetItemName(itemID, 0) + string.Format(" x{0}", count);
            }

            // realCost is set in both layouts to the promotion amount; the two-price layout also
            // shows the original amount cast to int.
            if (srcStone == -1)
            {
                PayBuyOneBtn.SetActive(false);
                PayBuyTwoBtn.SetActive(false);
                ResBuyBtnOnePriceBtn.SetActive(true);
                ResBuyBtnTwoPriceBtn.SetActive(false);
                realCost = ExlField_PaySPromotion.GetSPAmount(promotionId);
                ResBuyOCurPrice.text = GameCoinUtil.ToQianFenHaoString(realCost);
            }
            else
            {
                PayBuyOneBtn.SetActive(false);
                PayBuyTwoBtn.SetActive(false);
                ResBuyBtnOnePriceBtn.SetActive(false);
                ResBuyBtnTwoPriceBtn.SetActive(true);
                ResBuyTOldPrice.text =
                    GameCoinUtil.ToQianFenHaoString(
                        (int) ExlField_PaySPromotion.GetSPOrginalAmount(promotionId));
                realCost = ExlField_PaySPromotion.GetSPAmount(promotionId);
                ResBuyTCurPrice.text = GameCoinUtil.ToQianFenHaoString(realCost);
            }
        }

        // Runs for every branch that did not return early; values 2, 3 and 4 get their own sprite,
        // and every other value, including 1, 100 and 101, uses the gold sprite.
        switch (curCurrency)
        {
            case 2:
                ResBuyOIcon.spriteName = "ZY-uranium";
                ResBuyTOIcon.spriteName = "ZY-uranium";
                ResBuyTCIcon.spriteName = "ZY-uranium";
                break;
            case 3:
                ResBuyOIcon.spriteName = "ZY-electric";
                ResBuyTOIcon.spriteName = "ZY-electric";
                ResBuyTCIcon.spriteName = "ZY-electric";
                break;
            case 4:
                ResBuyOIcon.spriteName = "ZY-oil";
                ResBuyTOIcon.spriteName = "ZY-oil";
                ResBuyTCIcon.spriteName = "ZY-oil";
                break;
            default:
                ResBuyOIcon.spriteName = "TY-goldsmall";
                ResBuyTOIcon.spriteName = "TY-goldsmall";
                ResBuyTCIcon.spriteName = "TY-goldsmall";
                break;
        }
    }

    /// <summary>
    /// Server reply after a promotion change; it always clears the loading indicator, and 0 or -1
    /// means the promotion is gone, so the window closes.
    /// </summary>
    void S2CPromotionUpdate(int promotionId)
    {
        LittleLoading.Close();
        if (promotionId == 0 || promotionId == -1)
        {
            OnCloseBtn();
        }
    }

    /// <summary>
    /// Disabling also greys the price label to about 0.557 grey; both objects are null-checked so
    /// this is harmless on prefabs lacking them.
    /// </summary>
    void SetBtnIsActive(bool isActive)
    {
        if (PayBuyOneBtn != null)
        {
            PayBuyOneBtn.GetComponent<UIButton>().isEnabled = isActive;
        }

        if (PayBuyOCurPrice != null)
        {
            if (!isActive)
            {
                PayBuyOCurPrice.color = new Color(0.556862772f, 0.556862772f, 0.556862772f);
            }
            else
            {
                PayBuyOCurPrice.color = Color.white;
            }
        }
    }

    //购买
    public void OnClickBuySPReward()
    {
        // 101 only asks the server to check the pay id; the store purchase starts in S2CPayCheck
        // when the reply arrives.
        if (curCurrency == 101)
        {
            LittleLoading.Open();
            GameSendMsg.SendC2SPayCheck(thisPayID);
        }
        else if (curCurrency == 100)
        {
            if (payItemInfo != null)
            {
                SdkforWin.ThroughArgs(payItemInfo.GetProductID());
            }
            else
            {
                // Falls back to the server reward's goodsId when no store product was found during
                // InitSPromotion.
                SdkforWin.ThroughArgs(salePromotion.goodsId);
            }
        }
        else if (curCurrency == 1)
        {
            // Currencies 1 to 4 follow one pattern: if the balance is below realCost a message is
            // pushed and nothing is sent; otherwise a nonzero RoleData[209] shows a confirmation
            // box whose callback is SendMessage, and zero sends at once. Other currency values do
            // nothing.
            if (Singleton<Game>.Instance.ClientRoleInfo.gold < realCost)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false);
                return;
            }

            if (Singleton<Game>.Instance.RoleData[209] != 0)
            {
                mb = new MessageCase();
                mb.Show(
                    string.Format( ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(realCost)),
                    WorldUIMain.Instance.CenterCityUI, SendMessage);
            }
            else
            {
                SendMessage(null);
            }
        }
        else if (curCurrency == 2)
        {
            if (Game.LocalResMgr.GetLocalSilver() < realCost)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-10101, false);
                return;
            }

            if (Singleton<Game>.Instance.RoleData[209] != 0)
            {
                mb = new MessageCase();
                mb.Show(
                    string.Format( ExlDataMgr.GetText(2000200),
                        GameCoinUtil.ToQianFenHaoString(realCost)), WorldUIMain.Instance.CenterCityUI,
                    SendMessage);
            }
            else
            {
                SendMessage(null);
            }
        }
        else if (curCurrency == 3)
        {
            if (Game.LocalResMgr.GetLocalWood() < realCost)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-10102, false);
                return;
            }

            if (Singleton<Game>.Instance.RoleData[209] != 0)
            {
                mb = new MessageCase();
                mb.Show(
                    string.Format( ExlDataMgr.GetText(2000218),
                        GameCoinUtil.ToQianFenHaoString(realCost)), WorldUIMain.Instance.CenterCityUI,
                    SendMessage);
            }
            else
            {
                SendMessage(null);
            }
        }
        else if (curCurrency == 4)
        {
            if (Game.LocalResMgr.GetLocalStone() < realCost)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-10103, false);
                return;
            }

            if (Singleton<Game>.Instance.RoleData[209] != 0)
            {
                mb = new MessageCase();
                mb.Show(
                    string.Format( ExlDataMgr.GetText(2000219),
                        GameCoinUtil.ToQianFenHaoString(realCost)), WorldUIMain.Instance.CenterCityUI,
                    SendMessage);
            }
            else
            {
                SendMessage(null);
            }
        }
    }

    /// <summary>
    /// Reply to the pay check sent for currency 101; the info argument is not read, and for other
    /// currencies the handler only closes the loading indicator.
    /// </summary>
    void S2CPayCheck(PBIntKeyValue info)
    {
        LittleLoading.Close();
        if (curCurrency == 101)
        {
            if (payItemInfo != null)
            {
                SdkforWin.ThroughArgs(payItemInfo.GetProductID());
            }
            else if (payGoldLine != null)
            {
                SdkforWin.ThroughArgs(payGoldLine.GetRowField(ExlField_Pay.Goods_ID).ToString());
            }
        }
    }

    /// <summary>
    /// Takes an object so it matches the MessageCase callback; the loading indicator it opens is
    /// closed by S2CPromotionUpdate.
    /// </summary>
    void SendMessage(object obj)
    {
        LittleLoading.Open();
        GameSendMsg.SendC2SPromotionBuy(curPromotionId);
    }

    //关闭
    private void OnCloseBtn()
    {
        // Closes the confirmation box first so it does not outlive the window.
        if (mb != null)
        {
            mb.DisableMessageBox();
        }

        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
