/*
 * Shows the detail panel for one resource-producing city building and runs its weak tutorial
 * guide. Init takes the server's building record, fills the name, icons, description and hourly
 * income from the upgrade table, adds a shared title bar and an upgrade item list, then switches
 * to the upgrade tab a moment later. While the component is enabled it listens to city-data,
 * queue-timer and window-effect events from Game. Those events drive three one-shot guide steps:
 * highlight upgrade, then queue, then claim. All guide steps share the GuideObj array, the three
 * Guide*Over flags and the level window that IfWeakGuide checks.
 */
using net_pb;
using UnityEngine;

public class ResourceBuildingMgr : ComponentBase
{
    public UIRadioButton[] Buttons;
    public GameObject[] GameObjs;

    public UILabel NameTitle;
    public UILabel ProduLab;
    public UILabel HaveLab;
    public UISprite Icon;
    public UISlider slider;
    public UISprite ResIcon1;
    public UISprite ResIcon2;
    public UITexture TypeBg;
    public UILabel BottomInfoLab;
    public GameObject BottomBtn;

    /// <summary>
    /// Latest server record for the building on show; it is replaced on every Init, and the guide
    /// checks and the destroy request read its id and level.
    /// </summary>
    private S2CBuildingInfo info;

    private CommonUITitle uiTitle;

    public GameObject[] GuideObj;

    /// <summary>
    /// Once a flag is true, its guide step stays blocked until InitAwake resets it on the next
    /// enable. The claim flag starts true, so that step is off until SetGuide2 arms it.
    /// </summary>
    private bool Guide1Over = false;//升级引导
    private bool Guide2Over = false;//队列引导
    private bool Guide3Over = true;//领取引导

    /// <summary>
    /// Runs on every enable, so each opening of the panel can show each guide step again, and all
    /// guide objects start hidden.
    /// </summary>
    private void InitAwake()
    {
        Guide1Over = false;
        Guide2Over = false;
        Guide3Over = true;

        SetGuide();
    }

    void OnEnable()
    {
        InitAwake();

        // Each handler added here is removed in OnDisable, so a hidden panel gets no events and
        // Game holds no handler of a disabled one.
        Singleton<Game>.Instance.MainCityDataEvt += OnCityBuildingChange;
        Singleton<Game>.Instance.QueueTimeUpdate += SetGuide2;
        Singleton<Game>.Instance.QueueTimeFinish += SetGuide3;
        Singleton<Game>.Instance.ShowWindowEffect += JudgeGuide;
        Singleton<Game>.Instance.CancleEffect += CancleEffect;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.MainCityDataEvt -= OnCityBuildingChange;
        Singleton<Game>.Instance.QueueTimeUpdate -= SetGuide2;
        Singleton<Game>.Instance.QueueTimeFinish -= SetGuide3;
        Singleton<Game>.Instance.ShowWindowEffect -= JudgeGuide;
        Singleton<Game>.Instance.CancleEffect -= CancleEffect;
    }

    private void BuildUpdate()
    {

    }

    private void OnCityBuildingChange()
    {
        // Reads info.id, so it relies on Init having set info before MainCityDataEvt fires; the
        // matching building is passed back through Init to refresh the whole panel.
        foreach (var building in Game.CityMgr.MainCityInfo.building_info)
        {
            if (building.id == info.id)
            {
                this.Init(building);
            }
        }
    }

    public void Init(S2CBuildingInfo info)
    {
        // A building in state 1 never shows the upgrade guide highlight.
        if (info.state == 1)
        {
            GuideObj[0].SetActive(false);
        }
        this.info = info;
        ShowInfoDesc();

        // The title bar is created once and then only re-initialised, so repeated Init calls do
        // not stack copies.
        if (uiTitle == null)
        {
            GameObject ui = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle");
            uiTitle = NGUITools.AddChild(gameObject, ui).GetComponent<CommonUITitle>();
        }
        uiTitle.Init(info);
        uiTitle.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("CityResourceBuildingUI"));

        UpgradeByRecour();
        // ReUpgrade runs 0.1 seconds later, after the list built in UpgradeByRecour exists, so
        // SetGuide1 can look for its button.
        Invoke("ReUpgrade", 0.1f);
    }

    private void SetRecourItem()
    {
        if (this.info == null)
        {
            return;
        }
        ShowRecourNameByType(info.type);
        SetIncome();
    }

    private void ShowRecourNameByType(int type)
    {
        switch (type)
        {
            case 10:
                NameTitle.text = ExlDataMgr.GetText(4821);
                Icon.spriteName = "TY-uranium";
                ResIcon1.spriteName = "ZY-uranium";
                ResIcon2.spriteName = "ZY-uranium";
                TypeBg.mainTexture = GameAssetCache.LoadTexture("Textures/City/BuildingIcon/Nuclear");
                break;
            case 11:
                NameTitle.text = ExlDataMgr.GetText(4822);
                Icon.spriteName = "TY-oil";
                ResIcon1.spriteName = "ZY-oil";
                ResIcon2.spriteName = "ZY-oil";
                TypeBg.mainTexture = GameAssetCache.LoadTexture("Textures/City/BuildingIcon/Oil");
                break;
            case 12:
                NameTitle.text = ExlDataMgr.GetText(4823);
                Icon.spriteName = "TY-electric";
                ResIcon1.spriteName = "ZY-electric";
                ResIcon2.spriteName = "ZY-electric";
                TypeBg.mainTexture = GameAssetCache.LoadTexture("Textures/City/BuildingIcon/Electricity");
                break;
        }
    }

    private void SetIncome()
    {
        int level = info.level;
        if (level <= int.Parse(ExlField_GameConfig.GetArg1(11)))
        {
            level = info.level;
        }
        // Level 0 has no upgrade-table row to read, so a fixed zero rate is shown.
        if (level == 0)
        {
            ProduLab.text = "0/h";
        }
        else
        {
            // The building type's row names its upgrade sheet; the current level is the row id
            // within that sheet, and column 16 holds the hourly value.
            ExlRow buildingRow = ExlDataMgr.Building.GetRowById(info.type);
            string SheetName = string.Empty;
            if (buildingRow != null)
            {
                SheetName = (string)buildingRow.GetRowField(ExlField_Building.Upgrade);
            }
            ExlData upgradeData = ExlDataMgr.GetDataByName(SheetName);
            ExlRow upgradeLine = upgradeData.GetRowById(level);
            // Runs before Info_2 is read below.
            ExlField_BuildingUpgradeCommon.Init(SheetName);

            int value = 0;
            int boost = 1;
            long num = 0;

            // Types outside these three cases keep value 0, so the rate reads 0/h.
            switch ((BuildingType)info.type)
            {
                case BuildingType.PowerPlant:
                    value = (int)upgradeLine.GetRowField(16);
                    boost = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostType.eBoostType_WoodHour);
                    num = Game.LocalResMgr.GetLocalWood();
                    break;
                case BuildingType.OilRig:
                    value = (int)upgradeLine.GetRowField(16);
                    boost = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostType.eBoostType_StoneHour);
                    num = Game.LocalResMgr.GetLocalStone();
                    break;
                case BuildingType.NuclearReactor:
                    value = (int)upgradeLine.GetRowField(16);
                    boost = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostType.eBoostType_SilverHour);
                    num = Game.LocalResMgr.GetLocalSilver();
                    break;
            }

            // The boost is integer-divided by 10000 before it is added to 1, for example value 500
            // with boost 20000 gives 500 × 3 = 1500/h.
            ProduLab.text = GameCoinUtil.ToQianFenHaoString(value * (boost / 10000 + 1)) + "/h";
            HaveLab.text = upgradeLine.GetRowField(ExlField_BuildingUpgradeCommon.Info_2).ToString();
        }
    }

    private void ShowInfoDesc()
    {
        // Only types 10 to 12 set this text; any other type leaves the label as it was.
        if (info.type == 12)
        {
            BottomInfoLab.text = ExlDataMgr.GetText(1220);
        }
        else if (info.type == 11)
        {
            BottomInfoLab.text = ExlDataMgr.GetText(1222);
        }
        else if (info.type == 10)
        {
            BottomInfoLab.text = ExlDataMgr.GetText(1223);
        }

        SetRecourItem();
    }

    private int statestore = 0;
    /// <summary>
    /// Switches to the resource tab, the first button and first page, and shows the bottom button;
    /// ShowInfoDesc runs only on the first click because statestore then stays 1.
    /// </summary>
    private void ClickResource()
    {
        Buttons[0].Set(true);
        Buttons[1].Set(false);
        
        if (statestore == 0)
        {
            ShowInfoDesc();
        }

        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[0].gameObject, 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1].gameObject, 120);

        statestore = 1;
        BottomBtn.SetActive(true);

        GameObjs[0].SetActive(true);
        GameObjs[1].SetActive(false);

        SetGuide();
    }

    private int stateup = 0;
    /// <summary>
    /// Switches to the upgrade tab, the second button and second page, and hides the bottom button,
    /// then runs the upgrade-guide step.
    /// </summary>
    private void ReUpgrade()
    {
        Buttons[0].Set(false);
        Buttons[1].Set(true);

        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0].gameObject, 120);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[1].gameObject, 120);
        BottomBtn.SetActive(false);

        GameObjs[0].SetActive(false);
        GameObjs[1].SetActive(true);

        SetGuide1();
    }

    private BuildingUpItemList upgrade;
    private void UpgradeByRecour()
    {
        // The upgrade list is created once under the upgrade page and re-initialised with the
        // current building on each Init.
        if (upgrade == null)
        {
            GameObject obj = NGUITools.AddChild(GameObjs[1], GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList") as GameObject);
            upgrade = obj.GetComponent<BuildingUpItemList>();
        }
        upgrade.Init(info, BuildingCreateOrUpgradeState.EUpgrade);
    }

    /// <summary>
    /// Asks for confirmation first; only the confirm callback sends the destroy request.
    /// </summary>
    public void RemoveBtn()
    {

        MessageCase mes = new MessageCase();
        mes.Show(ExlDataMgr.GetText(219), WorldUIMain.Instance.CenterCityUI, OnBuildingDestroy2);
    }

    void OnBuildingDestroy2(object obj)
    {
        // Removal is keyed by the building's id as land_id; every UI panel closes right after
        // sending.
        net_pb.C2SDestroy msg = new net_pb.C2SDestroy();
        msg.land_id = info.id;
        msg.opt_type = (int)WarehouseMessageType.REMOVE;
        GameSendMsg.SendC2SDestroy(msg);
        WorldUIMain.Instance.CloseAllUIPanel();
    }

    //判断是否完成弱引导步骤
    private bool IfWeakGuide()
    {
        // Returns true only when info is set, the guide manager is not in its exit state, and the
        // level lies in the half-open range from the two config 110 arguments. Every false path
        // also hides all guide objects.
        if (info == null)
        {
            SetGuide();
            return false;
        }
        else if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit())
        {
            SetGuide();
            return false;
        }

        int level = info.level;
        int startguide = int.Parse(ExlField_GameConfig.GetArg1(110));
        int endguide = int.Parse(ExlField_GameConfig.GetArg2(110));

        // With arguments 2 and 6, levels 2 to 5 pass, while level 6 fails and clears the guides.
        if (level >= startguide && level < endguide)
        {
            return true;
        }
        else
        {
            SetGuide();
            return false;
        }
    }

    /// <summary>
    /// GuideObj[0] is hidden first, so outside the level window the upgrade highlight stays off.
    /// </summary>
    private void SetGuide1()
    {
        if (GuideObj[0] != null)
        {
            GuideObj[0].SetActive(false);
        }

        if (IfWeakGuide())
        {
            if (Guide1Over == true)
            {
                return;
            }

            // The highlight appears only when the child upgrade UI's right button is visible and
            // enabled.
            CommonBuildingUpUIMgr _CommonBuildingUpUIMgr = this.gameObject.GetComponentInChildren<CommonBuildingUpUIMgr>();
            if (_CommonBuildingUpUIMgr != null && _CommonBuildingUpUIMgr.rightBtnObj.gameObject.activeSelf
                && _CommonBuildingUpUIMgr.rightBtnObj.isEnabled)
            {
                SetGuide(0);
            }

            // Set even when the button check failed, so this step is tried once per enable.
            Guide1Over = true;
        }
    }

    //是否取消引导指示
    void JudgeGuide(bool temp)
    {
        // Any window-effect event clears every guide object; the bool is not used.
        SetGuide();
    }

    //是否显示引导完成指示
    void SetGuide2(PBQueueTimeInfo info = null)
    {
        // Runs on queue-time updates and scans once per enable; IfWeakGuide returns false for a
        // null info, so the id comparison below never reads a missing record.
        if (IfWeakGuide())
        {
            if (Guide2Over == true)
            {
                return;
            }

            for (int i = 0; i < Game.QueTimeMgr.QueueTimeList.Count; i++)
            {
                // The first argument of a building queue entry is parsed as a building id;
                // int.Parse throws if it is not numeric.
                if (Game.QueTimeMgr.QueueTimeList[i].type == (ushort)QueueTimeType.QUEUE_BUILDING && int.Parse(Game.QueTimeMgr.QueueTimeList[i].args.values[0]) == this.info.id)
                {
                    SetGuide(1);
                    Guide3Over = false;//相关的一个队列结束了。 那么就要打开领取引导
                }
            }

            Guide2Over = true;
        }
    }

    //队列倒计时结束时  如果是任务队列显示引导
    void SetGuide3(QueueTimeType type)
    {
        // Runs when a queue timer ends, but never while a window object is open or the window
        // stack is not empty.
        if (WorldUIMain.Instance.winObj != null)
        {
            return;
        }

        if (WorldUIMain.Instance.uiWindowsStack.Count != 0)
        {
            return;
        }

        if (IfWeakGuide())
        {
            if (type != QueueTimeType.QUEUE_BUILDING)
            {
                return;
            }

            // Guide3Over is false only after SetGuide2 found this building's queue, so the claim
            // highlight needs that step first, and then it fires once.
            if (Guide3Over == true)
            {
                return;
            }

            SetGuide(2);
            Guide3Over = true;
        }
    }

    /// <summary>
    /// Hides every guide object whenever Game raises its cancel-effect event.
    /// </summary>
    void CancleEffect()
    {
        GameDebug.Log("取消显示特效", "MyDebug=");
        SetGuide();
    }

    /// <summary>
    /// 显示或取消引导
    /// </summary>
    /// <param name="GuideIndex"></param>
    private void SetGuide(int GuideIndex = -1)
    {
        // Activates only the given index and hides every other non-null entry; the default -1
        // hides them all.
        for (int i = 0; i < GuideObj.Length; i++)
        {
            if (GuideObj[i] == null)
            {
                continue;
            }
            if (i == GuideIndex)
            {
                GuideObj[i].SetActive(true);
            }
            else
            {
                GuideObj[i].SetActive(false);
            }
        }
    }
}
