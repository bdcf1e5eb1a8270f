/*
 * Draws one aircraft-chip tile. Init stores the owned item and its make-table row, shows the owned
 * count, and loads the icon, quality frame and stars. It also marks the tile when the chip can be
 * made and no such plane exists yet. For a shop tile with a timed sale, Init sets a
 * remaining-seconds value that Update counts down on the count label each frame. Clicking opens
 * the make window with the stored item, row, count and id, and picks buy mode for shop tiles.
 */
using UnityEngine;
using net_pb;

public class AirChipItemList : MonoBehaviour
{
    public UITexture ChipIcon;
    public UILabel chipNum;
    public UISprite[] QualitySpr;
    public UISprite qualityColor;
    public UISprite qualityKT;
    public GameObject SpecialEffect;
    public GameObject CanBeMade;
    [HideInInspector]
    public int ItemId;
    public UISprite numBG;

    private ExlRow AirChip_Row;
    private PBItem Item;

    private bool isShop;

    /// <summary>
    /// bol switches the countdown in Update on, times holds the remaining seconds, and chipnum is
    /// the owned count later passed to the make window.
    /// </summary>
    bool bol;
    double times;
    string timeStr;
    int chipnum;
    void OnEnable()
    {

        // The effect is switched off on every enable, so each reuse of the tile starts with it
        // hidden.
        if (SpecialEffect.gameObject.activeSelf == true)
        {
            SpecialEffect.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (bol == false)
        {
            return;
        }
        // RealTime.deltaTime is subtracted so the timer follows real time, and the label is
        // rewritten on every frame while counting.
        times -= RealTime.deltaTime;

        timeStr = (((int)times).ToSmartTimeFormatString());
        chipNum.text = timeStr;
        // Truncation ends the timer inside the last second: with 0.7 seconds left, (int)times is 0
        // and counting stops.
        if ((int)times == 0)
        {
            bol = false;
        }
    }

    /// <summary>
    /// Item is passed to the CanMakeAir check, which may need a non-null Item even though the null
    /// branch takes itemid.
    /// </summary>
    public void Init(PBItem Item, ExlRow row, int itemid = 0, bool isShop = false)
    {
        this.isShop = isShop;
        AirChip_Row = row;
        if (Item != null)
        {
            this.Item = Item;
            ItemId = Item.item_id;
            gameObject.name = "AirChipItemList";
            chipnum = Item.num;
            chipNum.text = Item.num.ToString();
        }
        else
        {
            // Without an item the count reads 0 and ItemId comes from itemid, so callers must pass
            // it for chips that aren't owned.
            ItemId = itemid;
            chipnum = 0;
            chipNum.text = "0";
        }

        if (isShop)
        {
            ExlRow shopItemRow = ExlDataMgr.Item.GetRowById(ItemId);

            if (shopItemRow != null)
            {
                // A SellTime of -1 hides the count and its background and leaves the countdown
                // off; any other value shows them and starts the timer.
                if (shopItemRow.GetRowField(ExlField_Item.SellTime).ToString() == "-1")
                {
                    chipNum.gameObject.SetActive(false);
                    numBG.gameObject.SetActive(false);
                }
                else
                {
                    chipNum.gameObject.SetActive(true);
                    numBG.gameObject.SetActive(true);

                    double _time = double.Parse(PayAcvitityList.endDateSeconds(shopItemRow.GetRowField(ExlField_Item.SellTime).ToString()));
                    double xtime = double.Parse(PayAcvitityList.xDateSeconds());
                    // The remaining time is the parsed end value for SellTime minus the parsed
                    // current value; a string that isn't numeric makes double.Parse throw.
                    times = _time - xtime;
                    bol = true;
                }
            }
        }
       
        ChipIcon.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlaneMake.GetRes((int)row.GetRowField(ExlField_AirPlaneMake.ChipID)), true, true, true);
        qualityKT.spriteName = Game.AirPlaneMgr.ShowQualBackgroundSpr((int)row.GetRowField(ExlField_AirPlaneMake.ChipQua));

        // The "can be made" marker needs both the make check to pass and no existing plane for
        // this item.
        if (AirChipMakeUI.CanMakeAir(Item) && !Game.AirPlaneMgr.IsExistPlane(Item))
        {
            CanBeMade.SetActive(true);
        }
        else
        {
            CanBeMade.SetActive(false);
        }
        PlaneStarsManager.AddPlanStarsByChipId(ItemId, 28, gameObject, new Vector3(0, 45.46f, 0), 0.7f, PlaneStarsManager.AlignType.Center);
    }

    void ShowQualitySpr(int qualityId)
    {
        string qualitySTR = null;
        string qualityKTSTR = null;
        // Quality ids 1–4 pick a corner and frame sprite pair; any other id leaves both names null
        // and still applies them to every sprite.
        switch (qualityId)
        {
            case 1:
                qualitySTR = "FJ-lvsejiao_01";  //绿色
                qualityKTSTR = "FJ-tongyong_lv";
                break;
            case 2:
                qualitySTR = "FJ-lansejiao_01";  //蓝色
                qualityKTSTR = "FJ-tongyong_lan";
                break;
            case 3:
                qualitySTR = "FJ-zisejiao_01";  //紫色
                qualityKTSTR = "FJ-tongyong_zi";
                break;
            case 4:
                qualitySTR = "FJ-jinsejiao_01";  //金色
                qualityKTSTR = "FJ-tongyong_jin";
                break;
        }
        qualityKT.spriteName = qualityKTSTR;
        for (int i = 0; i < QualitySpr.Length; i++)
        {
            QualitySpr[i].spriteName = qualitySTR;
        }
    }

    void OnClick()
    {
        ComponentBase Base = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Factory/AirChipMakeUI");
        if (Base == null)
        {
            return;
        }
        AirChipMakeUI Window = (AirChipMakeUI)Base;
        // Type 1 switches the make window to its buy button and gold price, while 0 keeps the
        // normal make button.
        if (isShop == true)
        {
            Window.Init(Item, AirChip_Row, chipnum, ItemId, 1);
        }
        else
        {
            Window.Init(Item, AirChip_Row, chipnum, ItemId, 0);
        }
    }

	void OnDisable(){
	}
}
