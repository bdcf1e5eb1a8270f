/*
 * Shows the make panel for one aircraft chip and sends the combine request. Init fills the title,
 * icon, stars, plane info, build time, material slots and uranium cost from the chip's make-table
 * row. It also counts satisfied materials into TagIndex, colors the sell and make controls, and in
 * buy mode reads a gold price into costGold. While enabled, the panel listens to item updates and
 * re-runs Init for the chip it shows. AirMakeClick and AirMakeClick_BUY check TagIndex, the
 * forging queue and the plane state. They then send C2SSendComBinAirItem with 0 for making or 1
 * for buying, either directly or through a confirm box whose callback compares gold with costGold.
 */
using UnityEngine;
using net_pb;

public class AirChipMakeUI : ComponentBase
{
    public UILabel title;

    public UISprite QualitySpr;

    public UISprite qualityKT;
    public UILabel pathway;
    public UITexture chipicon;
    public UILabel chipnum;

    public UILabel TimeLab;
    public UIButton AirChipSellBtn;
    public UIButton AriChipBtn;//制造

    public UIButton AriChipBtn_BUY;//制造
    public UILabel SellLab;
    public UILabel MakeLab;


    public AirUpgradeMaterItem[] Materials;
    ExlRow row;
    ExlRow itemrow;
    public AirInfo Airinfo;

    PBItem Item;
    /// <summary>
    /// TagIndex counts the materials whose owned amount meets the requirement; both click handlers
    /// treat TagIndex == Materials.Length as having every material.
    /// </summary>
    int TagIndex;
    string PlaneTipName;
    string PlaneTipLabel;
    public UISprite centertbg;
    public CVSortSpColor centertbgColor;
    public UILabel OilLa;
    public UILabel OilLa_BUY;

    public UISprite OilSp;

    /// <summary>
    /// costGold is shared state: Init sets it from the item's Cost in buy mode, AirMakeClick
    /// overwrites it with the gold price for uranium, and both confirm callbacks compare gold
    /// against it.
    /// </summary>
    int costGold;
    int ChipID;
    bool IsContent = true;

    Color Red = new Color(0.76078f, 0.05490f, 0.06274f);
    Color Green = new Color(0.23921f, 0.85882f, 0.16078f);

    /// <summary>
    /// One message box is reused for AirMakeClick's confirmations, while AirMakeClick_BUY creates a
    /// local one of its own.
    /// </summary>
    MessageCase mb = new MessageCase();
    void OnEnable()
    {
        // Subscribed on enable and removed on disable, so a hidden panel stops reacting to item
        // updates.
        Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
        // Disabling restores the normal make button, so a panel opened later in make mode doesn't
        // keep the buy button.
        AriChipBtn.gameObject.SetActive(true);
        AriChipBtn_BUY.gameObject.SetActive(false);
    }
    void ItemS2CUpdate(int itemId)
    {
        int chipItemID = 20110;
        // Updates for ids below 20110 are ignored, and only the chip currently shown is refreshed.
        if (itemId < chipItemID)
        {
            return;
        }
        if (itemId == Item.item_id)
        {
            // The refreshed item and its current count come from AirChipList, so the count label,
            // sell button and make colors follow the new data.
            foreach (PBItem item in Game.AirPlaneMgr.AirChipList)
            {
                if(itemId == item.item_id)
                {
                    Init(item, row, item.num, itemId, 0);
                    return;
                }
            }
            // When the chip is no longer in AirChipList, Init runs with a zero-count placeholder,
            // so the panel shows 0/1 and disables selling.
            PBItem newItem = new PBItem();
            newItem.item_id = 0;
            newItem.num = 0;
            Init(newItem, row, 0, itemId, 0);//itemid必须传，这样hide掉碎片再返回数据是0才能再现
        }
    }
    public void Init(PBItem Item, ExlRow row, int num, int id, int type = 0)
    {
        // Every Init starts from a reset state (TagIndex 0, make enabled, sell disabled and
        // greyed), so repeated calls from item updates don't stack results.
        TagIndex = 0;
        AriChipBtn.isEnabled = true;
        AirChipSellBtn.isEnabled = false;
        SellLab.GetComponent<UIWidget>().color = Color.grey;
        MakeLab.GetComponent<UIWidget>().color = Color.white;
        OilSp.color = Color.gray;
        OilLa.color = Color.grey;
        // The count is shown against one required chip: owning 3 shows 3/1 in green, and owning 0
        // shows 0/1 in red.
        chipnum.text = num + "/1";
        chipnum.GetComponent<UIWidget>().color = Green;
        if (num <= 0)
        {
            chipnum.GetComponent<UIWidget>().color = Red;
            IsContent = false;//碎片不足
        }

        this.Item = Item;
        this.row = row;
        ChipID = id;
        title.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_AirPlaneMake.ChipName).ToString());
        qualityKT.spriteName = Game.AirPlaneMgr.ShowQualBackgroundSpr((int)row.GetRowField(ExlField_AirPlaneMake.ChipQua));

        int PlaneID = (int)row.GetRowField(ExlField_AirPlaneMake.MakePlaneID);

        ExlRow airRow = ExlDataMgr.AirPlane.GetRowById(PlaneID);

        chipicon.mainTexture = GameAssetCache.LoadTexture(airRow.GetRowField(ExlField_AirPlane.Res).ToString(), true, true, true);
     
        int stars = (int)airRow.GetRowField(ExlField_AirPlane.PlaneStart);
        PlaneStarsManager.AddPlanStars(stars, 28, chipicon.transform.parent.gameObject, new Vector2(-88.58f, 110.6f), 1f, PlaneStarsManager.AlignType.Left);
        ExlRow row3 = ExlDataMgr.AirPlane.GetRowById(PlaneID);
        // Item must be non-null here, since Item.plane is read.
        Airinfo.Init(Item, Item.plane, row3, false);
        if (row3 != null)
        {
            int quality = (int)row3.GetRowField(ExlField_AirPlane.PlaneQuality);
            SetCentertbg(quality);
        }

        // Held as a long so the multiplication by 10000 is done in 64 bits; an int product would
        // overflow for times above about 214748 seconds.
        long initTime = (int)row.GetRowField(ExlField_AirPlaneMake.OriginalTime);
        // The build time is OriginalTime scaled by a forge-speed boost counted in ten-thousandths.
        // For example, OriginalTime 3600 with a boost of 2000 gives 3600*10000/12000 = 3000
        // seconds, and a boost of 0 leaves the time unchanged.
        TimeLab.text = ((int)(initTime * 10000L / (10000 + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ECONOMICS_FORGE_SPEED)))).ToSmartTimeFormatString();

        pathway.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_AirPlaneMake.WayText).ToString());

        string need_materials = row.GetRowField(ExlField_AirPlaneMake.Need_Material).ToString();
        string material_nums = row.GetRowField(ExlField_AirPlaneMake.Material_Num).ToString();

        string[] material = need_materials.Split(',');
        string[] material_num = material_nums.Split(',');

        // Need_Material and Material_Num are parallel comma lists read by index, and each must
        // hold at least Materials.Length numeric entries or the loop throws. For example, with
        // 5,2,1 required and 5,1,3 owned, TagIndex ends at 2.
        for (int i = 0; i < Materials.Length; i++)
        {
            Materials[i].InitAirUpgradeMaterItem(int.Parse(material[i]), int.Parse(material_num[i]));

            // Only the first matching entry in AirMaterialList is checked, and a material missing
            // from the list counts as not satisfied.
            foreach (PBItem item in Game.AirPlaneMgr.AirMaterialList)
            {
                if (item.item_id == int.Parse(material[i]))
                {
                    if (item.num >= int.Parse(material_num[i]))
                        TagIndex++;
                    break;
                }
            }
        }

        int uranium = (int)row.GetRowField(ExlField_AirPlaneMake.NeedUranium);
        // A negative uranium requirement is displayed as 0, but the raw value is still used in the
        // comparisons below.
        if (uranium < 0)
        {
            OilLa.text = "0";
        }
        else
        {
            OilLa.text = GameCoinUtil.ToQianFenHaoString(uranium);
        }
        // Selling needs at least one chip, regardless of materials or uranium.
        if (num >= 1)
        {
            AirChipSellBtn.isEnabled = true;
            SellLab.GetComponent<UIWidget>().color = new Color(1f, 1f, 1f);
        }

        // The make button stays enabled in every case, and these branches only recolor it. Label,
        // cost and icon turn white when the chip, all materials and the uranium are present;
        // otherwise the cost turns red whenever uranium is short.
        if (num >= 1 && TagIndex >= Materials.Length && Singleton<Game>.Instance.ClientRoleInfo.uranium >= uranium)
        {
            AriChipBtn.isEnabled = true;
            MakeLab.color = new Color(1f, 1f, 1f);
            OilLa.color = new Color(1f, 1f, 1f);
            OilSp.color = new Color(1f, 1f, 1f);
        }
        else if (Singleton<Game>.Instance.ClientRoleInfo.uranium < uranium)
        {
            OilLa.color =new Color(1f,0.32549f,0.32549f);
        }
        ExlRow PlaneRow = ExlDataMgr.AirPlane.GetRowById((int)row.GetRowField(ExlField_AirPlaneMake.MakePlaneID));

        if (PlaneRow != null)
        {
            PlaneTipName = ExlDataMgr.GetTranslation(PlaneRow.GetRowField(ExlField_AirPlane.PlaneName).ToString());
            PlaneTipLabel = ExlDataMgr.GetTranslation(PlaneRow.GetRowField(ExlField_AirPlane.EquipTip).ToString());
        }
        
        // Buy mode swaps in the buy button and takes its gold price from the Item table row for
        // Item.item_id; a price of 0 or less leaves OilLa_BUY's text unchanged.
        if (type > 0)
        {
            AriChipBtn.gameObject.SetActive(false);
            AriChipBtn_BUY.gameObject.SetActive(true);
            ExlRow oRow = ExlDataMgr.Item.GetRowById(Item.item_id);
            costGold = int.Parse(oRow.GetRowField(ExlField_Item.Cost).ToString());
            if (costGold > 0)
            {
                OilLa_BUY.text = costGold.ToString();
            }
        }
    }

    void SetCentertbg(int quality)
    {

        // Qualities 1–5 set the backdrop, pin and di colors, and any other value keeps the colors
        // set before.
        switch (quality)
        {
            case 1:
                centertbg.color = new Color(0.5529411f, 0.5529411f, 0.5529411f);
                centertbgColor.SetPinColor(new Color(0.38823f, 0.38823f, 0.38823f));
                centertbgColor.SetDiColor(new Color(0.42745f, 0.42745f, 0.42745f));
                break;
            case 2:
                centertbg.color = new Color(0.17254f, 0.30196f, 0.12549f);
                centertbgColor.SetPinColor(new Color(0.42745f, 0.96470f, 0.23529f));
                centertbgColor.SetDiColor(new Color(0.38823f, 0.85882f, 0.20392f));
                break;
            case 3:
                centertbg.color = new Color(0.14901f, 0.26666f, 0.37647f);
                centertbgColor.SetPinColor(new Color(0.41176f, 0.78431f, 0.96470f));
                centertbgColor.SetDiColor(new Color(0.05882f, 0.57254f, 1f));
                break;
            case 4:
                centertbg.color = new Color(0.37254f, 0.20784f, 0.36862f);
                centertbgColor.SetPinColor(new Color(0.95294f, 0.41176f, 0.96470f));
                centertbgColor.SetDiColor(new Color(1f, 0.26666f, 0.98039f));
                break;
            case 5:
                centertbg.color = new Color(0.56470f, 0.20000f, 0f);
                centertbgColor.SetPinColor(new Color(1f, 0.55686f, 0));
                centertbgColor.SetDiColor(new Color(0.83921f, 0.25882f, 0));
                break;

        }
    }

    /// <summary>
    /// Returns the corner sprite name for material quality 1–4, and null for any other id.
    /// </summary>
    string ShowMatQualitySpr(int qualityId)
    {
        string qualitySTR = null;
        switch (qualityId)
        {
            case 1:
                qualitySTR = "FJ-lvsejiao_01";  //绿色
                break;
            case 2:
                qualitySTR = "FJ-lansejiao_01";  //蓝色
                break;
            case 3:
                qualitySTR = "FJ-zisejiao_01";  //紫色
                break;
            case 4:
                qualitySTR = "FJ-jinsejiao_01";  //金色
                break;
        }
        return qualitySTR;
    }

    public void AirSellClick()
    {
        ComponentBase Base = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirChipSellUI");
        AirChipSellUI Window = (AirChipSellUI)Base;
        // ChipID is the fallback id when no item is held; the sell window opens in chip mode
        // because isair is left false.
        if (Item != null)
        {
            Window.Init(Item.item_id, row);
        }
        else
        {
            Window.Init(ChipID, row);
        }
    }

    public void AirMakeClick()
    {
        // Every material slot must be satisfied. Otherwise message -20010 is pushed and an item
        // window opens with argument 40.
        if (TagIndex == Materials.Length)
        {
            int uranium = (int)row.GetRowField(ExlField_AirPlaneMake.NeedUranium);
            // A positive shortfall leads to a gold confirmation priced by GetCostGold on the whole
            // uranium requirement, and its callback BuyRes sends the make request with 0.
            int costUranium = uranium - (int)Singleton<Game>.Instance.ClientRoleInfo.uranium;
            if (costUranium > 0)
            {
                costGold = ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, uranium);
                mb.Show(string.Format(ExlDataMgr.GetText(2000114), costGold), WorldUIMain.Instance.CenterCityUI, BuyRes, null, null);
            }
            else
            {
                // A running forging queue, or a plane operation other than INAC_NOTHING, blocks
                // making, and each case pushes its own message.
                PBQueueTimeInfo queueTime = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_FORGING);
                if (queueTime != null)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-20009);
                }
                else
                {
                    // If a plane of the same type is already owned and the guide check passes,
                    // making goes through a confirm box whose callback TrueMake sends the request.
                    // Otherwise all panels close and the request is sent at once.
                    if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt != AirPlane.AirPlaneOpt.INAC_NOTHING)
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage(-19205);
                    }
                    else if (CheckCommonPlane(ChipID)
                                && UIGuideMgr.Instance != null
                                && !UIGuideMgr.Instance.ISGuideforExit())
                    {
                        mb.Show(ExlDataMgr.GetText(2000065), WorldUIMain.Instance.CenterCityUI, TrueMake, null, null);
                    }
                    else
                    {
                        WorldUIMain.Instance.CloseAllUIPanel();
                        GameSendMsg.C2SSendComBinAirItem(ChipID, 0);
                    }
                }
          
                // This window closes after any of the three outcomes above, including when only a
                // message was pushed.
                WorldUIMain.Instance.CloseUIWindow(0);
            }
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-20010);
            ComponentBase Base = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon");
            if (Base == null)
            {
                return;
            }
            ItemCommon Window = (ItemCommon)Base;
            Window.InitItemCommon(40);
        }
    }

    /// <summary>
    /// Confirm callback for the uranium purchase: it rechecks gold against costGold when the player
    /// confirms, then sends the same request as a normal make.
    /// </summary>
    public void BuyRes(object obj)
    {
        {
            if (Singleton<Game>.Instance.ClientRoleInfo.gold >= costGold)
            {
                GameSendMsg.C2SSendComBinAirItem(ChipID, 0);
                WorldUIMain.Instance.CloseUIWindow(0);
            }
            else
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
            }
        }
    }

    public void AirMakeClick_BUY()
    {
        // Buying skips the uranium check but keeps AirMakeClick's material, queue and plane-state
        // checks.
        if (TagIndex == Materials.Length)
        {
            PBQueueTimeInfo queueTime = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_FORGING);
            if (queueTime != null)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-20009);
            }
            else if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt != AirPlane.AirPlaneOpt.INAC_NOTHING)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-19205);
            }
            else
            {
                MessageCase mb = new MessageCase();
                // The confirm text shows the costGold that Init read in buy mode, and its callback
                // sends the request with 1.
                mb.Show(string.Format(ExlDataMgr.GetText(222), costGold.ToString()), WorldUIMain.Instance.CenterCityUI, RemoveAllianceBuilding, null, null);

                WorldUIMain.Instance.CloseUIWindow(0);
            }            
        }

        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-20010);
            ComponentBase Base = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon");
            if (Base == null)
            {
                return;
            }
            ItemCommon Window = (ItemCommon)Base;
            Window.InitItemCommon(40);
        }
    }

    public void RemoveAllianceBuilding(object obj)
    {
        {
            // Confirm callback for buying: with gold of at least costGold it closes all panels and
            // sends the combine request with 1; otherwise it pushes message -10100.
            if (Singleton<Game>.Instance.ClientRoleInfo.gold >= costGold)
            {
                WorldUIMain.Instance.CloseAllUIPanel();
                GameSendMsg.C2SSendComBinAirItem(ChipID, 1);
            }
            else
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
            }
        }

    }
    public void PressIconDown()
    {
        // Pressing the icon shows the plane name and equip tip stored by Init, and releasing it
        // closes the tip.
        DesTipMgr.OnenTip(PlaneTipName, PlaneTipLabel, gameObject, new Vector3(0, 50f, 0), true, true);
    }

    public void PressIconUp()
    {
       
        DesTipMgr.CloseTip();
    }

    private void TrueMake(object arg)
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        GameSendMsg.C2SSendComBinAirItem(ChipID, 0);
    }

    /// <summary>
    /// planeId is a make-table id (ChipID), mapped to the plane it builds and then to that plane's
    /// type; neither lookup is null-checked, so both rows must exist. Returns true when any plane
    /// from ShowAirByType(0, 0) has the same type.
    /// </summary>
    private bool CheckCommonPlane(int planeId)
    {
        ExlRow airPlaneComRow = ExlDataMgr.AirPlaneMake.GetRowById(planeId);
        var planeID = (int)airPlaneComRow.GetRowField(ExlField_AirPlaneMake.MakePlaneID);
        var airRow = ExlDataMgr.AirPlane.GetRowById(planeID);
        var airType = (int)airRow.GetRowField(ExlField_AirPlane.PlaneTypeID);
        var planeList = Game.AirPlaneMgr.ShowAirByType(0 , 0);
        if (planeList == null || planeList.Count <= 0 )
        {
            return false;
        }
        else
        {
            for (int i = 0; i < planeList.Count;i++ )
            {
                var row = ExlDataMgr.AirPlane.GetRowById(planeList[i].plane.plane_id);
                if (row != null && (int)row.GetRowField(ExlField_AirPlane.PlaneTypeID) == airType)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Readiness test used by chip tiles. It needs a positive count, a make row, at least three
    /// satisfied materials, enough uranium, and no plane on AC of the same type as the plane being
    /// made. Item must be non-null, since Item.num is read first.
    /// </summary>
    public static bool CanMakeAir(PBItem Item)
    {
        if (Item.num <= 0)
        {
            return false;
        }
        ExlRow row = ExlDataMgr.AirPlaneMake.GetRowById(Item.item_id);
        if (row != null)
        {
            int TagIndex = 0;
            string need_materials = row.GetRowField(ExlField_AirPlaneMake.Need_Material).ToString();
            string material_nums = row.GetRowField(ExlField_AirPlaneMake.Material_Num).ToString();

            string[] material = need_materials.Split(',');
            string[] material_num = material_nums.Split(',');
            bool isONPlane = false;
            int airplaneId = (int)row.GetRowField(ExlField_AirPlaneMake.MakePlaneID);
            // Counts over every listed material rather than a fixed slot count, so Material_Num
            // needs at least as many entries as Need_Material.
            for (int i = 0; i < material.Length; i++)
            {
                foreach (PBItem item in Game.AirPlaneMgr.AirMaterialList)
                {
                    if (item.item_id == int.Parse(material[i]))
                    {
                        if (item.num >= int.Parse(material_num[i])) TagIndex++;
                        break;
                    }
                }
            }

            if (AirPlaneMgr.GetPlaneOnAC() == null || AirPlaneMgr.GetPlaneOnAC().Count <= 0)
            {
                isONPlane = false;
            }
            else
            {
                ExlRow rowMake = ExlDataMgr.AirPlane.GetRowById(airplaneId);
                int typeId = 0;
                if (rowMake != null)
                {
                    typeId = (int)rowMake.GetRowField(ExlField_AirPlane.PlaneTypeID);
                }
                // Any plane on AC that shares the made plane's type returns false at once; if the
                // made plane has no row, type 0 is compared.
                for (int i = 0; i < AirPlaneMgr.GetPlaneOnAC().Count; i++)
                {
                    ExlRow airplanerow = ExlDataMgr.AirPlane.GetRowById(AirPlaneMgr.GetPlaneOnAC()[i].plane.plane_id);
                    int airtype = (int)airplanerow.GetRowField(ExlField_AirPlane.PlaneTypeID);
                    if (airtype == typeId)
                    {
                        return false;
                    }
                }
                isONPlane = false;
            }
              
            // The threshold is a fixed three satisfied materials, whatever the list length.
            if (TagIndex >= 3 && Item.num > 0 && Singleton<Game>.Instance.ClientRoleInfo.uranium >= (int)row.GetRowField(ExlField_AirPlaneMake.NeedUranium) && !isONPlane)
            {
                return true;
            }
        }
        return false;
    }

    public void ClickToGuide()
    {
        Game.C2CGuide();
    }

    public void ClickAirInfo()
    {
        
    }
    public void CloseWindow()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
    }
}
