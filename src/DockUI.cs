/*
 * Drives the dock building window, which has four tabs: formations, alert/support troops, repair
 * of wounded ships, and building upgrade. Each tab handler calls HideAll, shows its own panels,
 * restyles the four radio buttons and records the tab in State (1 to 4). Event handlers check
 * State so they only redraw the tab that is showing. OnEnable subscribes those handlers to game
 * events and OnDisable removes them. The repair tab works from a selection list in
 * Game.HospitalMgr.TroopToHeal and from the static haveOil/haveEnergy/haveAranium budgets:
 * ResetResouse fills them from local stock, CutDownRes spends them, and a negative value is a
 * shortfall that CheckHealNum prices in gold.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class DockUI : ComponentBase
{
    /// <summary>
    /// NGUI inline color markup. Prepended to label text, it colors everything after it; the tab
    /// handlers and SetRes use these for over-limit and within-limit figures.
    /// </summary>
    private const string Red = "[FF5353]";
    private const string Green = "[9BFF7C]";
    private const string LightBlue = "[CEE9FF]";

    /// <summary>
    /// Static, so every DockUI instance shares it. When true, the alert tab button is hidden
    /// through SetAlertBtn(false) and FormationBottom stays hidden in ClickFormation. InitStart,
    /// FristPeaceTime and BuildUpdate write it.
    /// </summary>
    public static bool IsFristPeaceTime = true;
    /// <summary>
    /// Static guard: Start sends the reinforcement request only for the first DockUI that starts
    /// while it is true, then clears it.
    /// </summary>
    public static bool IsFristInDock = true;
    public static bool ISAccepSupports = true;

    public UIScrollView RepairPanel;

    public UIScrollView AlertPanel;
    public GameObject RepairObj;
    public GameObject AlertObj;

    public GameObject UpPanel;

    public GameObject FormationParent;
    public GameObject AlertParent;
    public GameObject RepairParent;

    public GameObject FormationPic;
    public GameObject RepairPic;
    public GameObject AlertPic;

    /// <summary>
    /// Tab radio buttons by index: 0 formation, 1 alert, 2 repair, 3 upgrade. Index 1 is the one
    /// SetAlertBtn hides.
    /// </summary>
    public GameObject[] Buttons;
    public UIButton RepairBtn;
    public UIButton ImmediatelyRepairBtn;
    public UIButton QueueAllBtn;
    public UIButton SeleteAllBtn;

    public UILabel RepairBtnLabel;
    public UILabel ImmediatelyRepairBtnLabel;
    public UILabel QueueAllBtnLabel;
    public UILabel SeleteAllBtnLabel;

    public UILabel TimeSpend;

    public UILabel GoldSpend;

    public UILabel KeepLabel;
    public UISprite GoldBg;

    public UISlider KeepSlider;
    public GameObject KeepSliderFront;

    public UILabel FormationTip;
    public UILabel PrepareTip;
    public GameObject FormationAll;
    public GameObject FormationBottom;
    public GameObject PrepareBottom;
    public GameObject RepairBottom;
    public DockFormationlist AlertFormation;
    public GameObject GoOutTip;

    /// <summary>
    /// Building info stored by Init. The formation builders return early while it is null, and the
    /// upgrade list is initialised from it.
    /// </summary>
    S2CBuildingInfo info;

    GameObject FormationList; // "Prefabs/Dock/DockFormationlist"
    /// <summary>
    /// Rows in creation order. Index i always shows WarShipFormation[i], and AddSomeFormation
    /// depends on that when it fills locked rows or adds new ones.
    /// </summary>
    List<DockFormationlist> Dockformationlist = new List<DockFormationlist>();

    public GameObject NonRepairs;
    public GameObject NonRepairsbottom;
    public UILabel ResOil;
    public UILabel ResEnergy;
    public UILabel ResAranium;
    public UILabel Tips;
    public GameObject WoundEffect;

    /// <summary>
    /// Resource budgets for repair selection: local stock minus the cost of what is selected. They
    /// go negative when the selection costs more than is held, and CheckHealNum converts that
    /// shortfall to gold.
    /// </summary>
    public static long haveOil;
    public static long haveEnergy;
    public static long haveAranium;

    /// <summary>
    /// One repair row per troop id. Rows are hidden and reused instead of destroyed, so a troop
    /// keeps the same row across refreshes.
    /// </summary>
    Dictionary<int, DockRepairList> RepairDic = new Dictionary<int, DockRepairList>();
    /// <summary>
    /// Total units in TroopToHeal, recomputed from scratch by CheckHealNum.
    /// </summary>
    int RepairCount = 0;
    GameObject RepairListPrefab;

    /// <summary>
    /// Healing queue bar, created on first use by AddQueueTime and closed whenever another tab
    /// opens.
    /// </summary>
    QueueTimeBuildList QueueTimeBottom;

    /// <summary>
    /// Current tab: 1 formation, 2 alert, 3 repair, 4 upgrade. Update, ReinforcesSuccess and the
    /// queue handlers act only when it matches.
    /// </summary>
    int State;

    /// <summary>
    /// Yellow marks an affordable gold cost, and Gray marks disabled buttons and an empty cost. The
    /// sprite-name strings are the matching backgrounds for GoldBg.
    /// </summary>
    Color Yellow = new Color(1.0f, 0.8156863f, 0.3254902f, 1.0f);
    Color Gray = new Color(0.5568628f, 0.5568628f, 0.5568628f, 1.0f);
    string GrayBg = "TY-huiseANdi";
    string YellowBg = "TY-huangseANdi";
    string GreenBg = "TY-lvseANdi";

    /// <summary>
    /// Slots for four tab buttons, used when the alert tab is shown. The Position3_ values below
    /// are the three-button layout.
    /// </summary>
    Vector3 Position1 = new Vector3(-225, 0, 0);
    Vector3 Position2 = new Vector3(-75, 0, 0);
    Vector3 Position3 = new Vector3(75, 0, 0);
    Vector3 Position4 = new Vector3(225, 0, 0);

    Vector3 Position3_1 = new Vector3(-150, 0, 0);
    Vector3 Position3_2 = new Vector3(0, 0, 0);
    Vector3 Position3_3 = new Vector3(150, 0, 0);

    public UILabel DecUp;
    public UILabel DecDown;
    public UILabel PrePareAllLabel;
    public UILabel SupportAllLabel;

    /// <summary>
    /// The single prepare row inside AlertParent, added once by ClickAlertAgainst.
    /// </summary>
    DockAlertprepare DockPrepare;
    /// <summary>
    /// Support rows keyed by 1-based display order, not by march id, so a row can show a different
    /// march after each refresh.
    /// </summary>
    Dictionary<int, DockAlertprepare> SuppoetArmys = new Dictionary<int, DockAlertprepare>();
    GameObject Alertchild;// "Prefabs/Dock/DockAlertprepare"

    /// <summary>
    /// Set through StartOpenRepair so that InitStart opens the repair tab instead of the formation
    /// tab. OnEnable clears it, so StartOpenRepair must come after enabling and before Init.
    /// </summary>
    bool OpenRepairPanel = false;

    public UISprite BtnsDi;
    public GameObject Jiao1;
    public GameObject Jiao2;

    CommonUITitle uiTitle;
    BuildingUpItemList upList;

    /// <summary>
    /// Localised format text prefixed with light blue. Update fills its {0} with the healing
    /// countdown.
    /// </summary>
    string tempTips;
    void Awake()
    {
        tempTips = LightBlue + ExlDataMgr.GetText(2000095);
    }

    /// <summary>
    /// Fills the preparation and broadcast boost totals, then sends the reinforcement query for the
    /// player's city point once per run because of the static guard.
    /// </summary>
    void Start()
    {
        PrePareAllLabel.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)RoleBoosts.TroopPreparationInDock));
        SupportAllLabel.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)RoleBoosts.TroopBroadcastInDock));
        
        if (IsFristInDock)
        {
            GameSendMsg.EmbassyPlayerReinforces(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
            IsFristInDock = false;
        }
    }

    /// <summary>
    /// Loads the three row prefabs once. OnEnable calls it, so the prefabs are ready before any tab
    /// builds rows.
    /// </summary>
    void InitAwake()
    {
        if (Alertchild == null)
        {
            Alertchild = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Dock/DockAlertprepare");
        }
        if (FormationList == null)
        {
            FormationList = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Dock/DockFormationlist");
        }
        if (RepairListPrefab == null)
        {
            RepairListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Dock/DockRepairList");
        }
    }

    /// <summary>
    /// If the role flag SHOW_ALERTARMY is 1, it asks the server and hides the alert tab until the
    /// answer arrives through the IsFristPeaceTime event. Otherwise FristPeaceTime(0) always
    /// settles on not-first, because index 0 fails the index &gt; 0 test. The upgrade tab is then
    /// opened, which builds upList, before the formation or repair tab replaces it.
    /// </summary>
    void InitStart()
    {
        if (Singleton<Game>.Instance.RoleData != null && Singleton<Game>.Instance.RoleData.ContainsKey((int)BooleanField.SHOW_ALERTARMY) && Singleton<Game>.Instance.RoleData[(int)BooleanField.SHOW_ALERTARMY] == 1)
        {
            GameSendMsg.C2SIsFristPeaceTime();
            // While set, ClickFormation skips its guide check, so the guide waits for the
            // peace-time reply.
            SendPeaceMessage = true;
            IsFristPeaceTime = true;
            SetAlertBtn(false);
        }
        else
        {
            IsFristPeaceTime = false;
            FristPeaceTime(0);
        }
        ClickUPgrade();
        if (OpenRepairPanel) { ClickRepair(); }
        else { ClickFormation(); }
    }

    /// <summary>
    /// true: all four buttons at -225/-75/75/225 on a 600-wide base, corner pieces hidden. false:
    /// Buttons[1] hidden, the other three at -150/0/150 on a 450-wide base, corner pieces shown.
    /// </summary>
    void SetAlertBtn(bool temp)
    {
        Buttons[1].SetActive(temp);
        if (temp)
        {
            Buttons[0].transform.localPosition = Position1;
            Buttons[1].transform.localPosition = Position2;
            Buttons[2].transform.localPosition = Position3;
            Buttons[3].transform.localPosition = Position4;
            BtnsDi.width = 600;
            Jiao1.SetActive(false);
            Jiao2.SetActive(false);
        }
        else
        {
            Buttons[0].transform.localPosition = Position3_1;
            Buttons[2].transform.localPosition = Position3_2;
            Buttons[3].transform.localPosition = Position3_3;
            BtnsDi.width = 450;
            Jiao1.SetActive(true);
            Jiao2.SetActive(true);
        }
    }

    /// <summary>
    /// Scans the buff list for id 58 and returns true at the first such entry whose end_time is
    /// later than the server time divided by 1000; otherwise false.
    /// </summary>
    bool IsCityInProtect()
    {
        foreach (PBBoostsLimitCount i in Game.BufferMgr.BuffList)
        {
            if (i.id == 58)
            {
                long time = Game.GetServerTimeSeconds() / 1000;
                if (time < i.end_time)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void StartOpenRepair() { OpenRepairPanel = true; }

    /// <summary>
    /// Only changes the radio states so that the repair button is selected. It does not call
    /// ClickRepair itself.
    /// </summary>
    public void OpenRepair()
    {
        Buttons[0].GetComponent<UIRadioButton>().Set(false);
        Buttons[1].GetComponent<UIRadioButton>().Set(false);
        Buttons[2].GetComponent<UIRadioButton>().Set(true);
        Buttons[3].GetComponent<UIRadioButton>().Set(false);
    }

    /// <summary>
    /// Each subscription here has a matching removal in OnDisable. A new event must be added to
    /// both, or the handler stays attached after the window is disabled.
    /// </summary>
    void OnEnable()
    {
        InitAwake();
        OpenRepairPanel = false;
        Singleton<Game>.Instance.S2CWoundEvt += AddAllRepairs; ;
        Game.HospitalMgr.OnTroopHealChangeEvt += CheckHealNum;
        Singleton<Game>.Instance.RoleBoostsUpdateTo += SliderUpdate;
        Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += OnQueueTimeFinish;
        Singleton<Game>.Instance.GetReinforcesArmy += GetAllReinforcesArmy;
        Singleton<Game>.Instance.GetPrepareFormation += InitDockPrepare;
        Singleton<Game>.Instance.IsFristPeaceTime += FristPeaceTime;
        Singleton<Game>.Instance.OneFormation += UpdateOneFormation;
        Singleton<Game>.Instance.OneFormationState += FormationChangState;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += Instance_S2CPlayerMarchChangeEvt;
        Singleton<Game>.Instance.MainCityDataEvt += BuildUpdate;
        Singleton<Game>.Instance.AllFormation += AllFormationUpdate;

        Singleton<Game>.Instance.ShowEffect += ShowEffect;
        Singleton<Game>.Instance.ResetDockBtns += ResetBtns;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.S2CWoundEvt -= AddAllRepairs; ;
        Game.HospitalMgr.OnTroopHealChangeEvt -= CheckHealNum;
        Singleton<Game>.Instance.RoleBoostsUpdateTo -= SliderUpdate;
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish -= OnQueueTimeFinish;
        Singleton<Game>.Instance.GetReinforcesArmy -= GetAllReinforcesArmy;
        Singleton<Game>.Instance.GetPrepareFormation -= InitDockPrepare;
        Singleton<Game>.Instance.IsFristPeaceTime -= FristPeaceTime;
        Singleton<Game>.Instance.OneFormation -= UpdateOneFormation;
        Singleton<Game>.Instance.OneFormationState -= FormationChangState;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= Instance_S2CPlayerMarchChangeEvt;
        Singleton<Game>.Instance.MainCityDataEvt -= BuildUpdate;
        Singleton<Game>.Instance.AllFormation -= AllFormationUpdate;

        Singleton<Game>.Instance.ShowEffect -= ShowEffect;
        Singleton<Game>.Instance.ResetDockBtns -= ResetBtns;
    }

    /// <summary>
    /// Only on the repair tab, the tip text is rebuilt every frame from the hospital countdown in
    /// whole seconds.
    /// </summary>
    void Update()
    {
        if (State == 3)
        {
            Tips.text = string.Format(tempTips, ((int)Game.HospitalMgr.GetCountDown()).ToSmartTimeFormatString());
        }
    }

    /// <summary>
    /// Refreshes the boost totals. Once the dock level reaches the threshold read from game config
    /// 79, the alert tab is unlocked and the guide is checked again.
    /// </summary>
    void BuildUpdate()
    {
        PrePareAllLabel.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)RoleBoosts.TroopPreparationInDock));
        SupportAllLabel.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)RoleBoosts.TroopBroadcastInDock));
        
        if (Game.CityMgr.BuildLevel(BuildingType.Dock) >= int.Parse(ExlField_GameConfig.GetArg2(79).ToString()))
        {
            IsFristPeaceTime = false;
            SetAlertBtn(true);
            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.Special);
        }
    }

    /// <summary>
    /// New formations (S2C_FORMATION_UNLOCK): the rows already built give them their locked rows.
    /// </summary>
    void AllFormationUpdate(S2CRoleWarShipFormation info)
    {
        if (FormationParent.transform.childCount != 0)
        {
            AddSomeFormation();
        }
    }

    /// <summary>
    /// When a march that is in the dock troop list reports the retreating state, SendOneHome is
    /// called once for it and the search stops.
    /// </summary>
    void Instance_S2CPlayerMarchChangeEvt(PBMarchInfo info)
    {
        foreach (PBMarchInfo i in Game.DockMgr.TroopsListList)
        {
            if (i.marchId == info.marchId)
            {
                if (info.state == (int)MarchState.MARCH_STATE_RETREATING)
                {
                    Game.DockMgr.SendOneHome(info.marchId);
                    return;
                }
            }
        }
    }

    void GetAllReinforcesArmy()
    {
        ReinforcesSuccess(Game.DockMgr.TroopsListList);
    }

    /// <summary>
    /// Closes the loading indicator in every case, then redraws only on the alert tab. All support
    /// rows are hidden first, and one row per march in TroopsListList is shown or created in order.
    /// For example, with 3 rows and 2 marches, rows 1 and 2 are reused and row 3 stays hidden.
    /// </summary>
    void ReinforcesSuccess(List<PBMarchInfo> MarchInfo)
    {
        LittleLoading.Close();
        if (State != 2) { return; }
        int IDCount = 1;
        GameObject temp = null;
        DockAlertprepare PerpareChild = null;
        foreach (var key in SuppoetArmys.Keys)
        {
            SuppoetArmys[key].gameObject.SetActive(false);
        }
        foreach (PBMarchInfo InfoOne in Game.DockMgr.TroopsListList)
        {
            if (SuppoetArmys.ContainsKey(IDCount))
            {
                SuppoetArmys[IDCount].gameObject.SetActive(true);
                PerpareChild = SuppoetArmys[IDCount];
            }
            else
            {
                temp = NGUITools.AddChild(AlertParent, Alertchild);
                // Zero-padded name, e.g. IDCount 7 gives "TroopList007".
                temp.name = "TroopList" + string.Format("{0:d3}", IDCount);
                PerpareChild = temp.GetComponent<DockAlertprepare>();
                SuppoetArmys.Add(IDCount, PerpareChild);
            }
            PerpareChild.InitDockSupport(AlertPanel, InfoOne);
            IDCount++;
        }
        // The table and the scroll view are repositioned late so the rows activated above are
        // included.
        AlertParent.GetComponent<UITable>().RepositionLate();
        AlertPanel.RepositionLate();
    }

    // 泉层建造队列信息更新
    void QueueTimeUpdate(PBQueueTimeInfo qInfo)
    {
        if (qInfo.type == (int)QueueTimeType.QUEUE_HEALING)
        {
            QueueTimeEffect = true;
            SetRepairEffect();
        }
        if (qInfo.type == (int)QueueTimeType.QUEUE_HEALING && State == 3)
        {
            RepairBottom.SetActive(false);
            AddQueueTime();
            AddAllRepairs();
            return;
        }
    }

    /// <summary>
    /// A finished healing queue turns the row effect off and, on the repair tab, restores the
    /// buttons, rebuilds the list and closes the queue bar. A finished building queue advances
    /// guide 13 with step 77 when that guide is active and its exit check passes.
    /// </summary>
    void OnQueueTimeFinish(QueueTimeType type)
    {
        if (type == QueueTimeType.QUEUE_HEALING)
        {
            QueueTimeEffect = false;
            SetRepairEffect();
        }
        if (type == QueueTimeType.QUEUE_HEALING && State == 3)
        {
            RepairBottom.SetActive(true);
            AddAllRepairs();
            if (QueueTimeBottom != null)
            {
                QueueTimeBottom.Close();
            }
        }
        if (type == QueueTimeType.QUEUE_BUILDING)
        {
            if (UIGuideMgr.Instance != null)
            {
                if (UIGuideMgr.Instance.ISGuideforExit() && UIGuideMgr.Instance.GuideId == 13)
                {
                    UIGuideMgr.Instance.judgeType(13, 77);
                }
            }
        }
    }

    /// <summary>
    /// The alert tab button is shown exactly when the first peace time is over.
    /// </summary>
    void ResetBtns()
    {
        SetAlertBtn(!IsFristPeaceTime);
    }

    bool ShowSpecialEffect = false;
    bool QueueTimeEffect = false;
    /// <summary>
    /// The special effect on each repair row is lit only while both this flag and QueueTimeEffect
    /// are true; each setter reapplies the result through SetRepairEffect.
    /// </summary>
    void ShowEffect(bool ifshow)
    {
        ShowSpecialEffect = ifshow;
        SetRepairEffect();
    }

    void SetRepairEffect()
    {
        foreach (var key in RepairDic.Keys)
        {
            RepairDic[key].SpecialEffect.SetActive(ShowSpecialEffect && QueueTimeEffect);
        }
    }

    /// <summary>
    /// Creates the healing queue bar as a child of this window on first use; later calls only
    /// re-initialise it.
    /// </summary>
    void AddQueueTime()
    {
        if (this.QueueTimeBottom == null)
        {
            var UnitI = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeBottomUI");
            GameObject TempUnit = NGUITools.AddChild(this.gameObject, UnitI);
            this.QueueTimeBottom = TempUnit.GetComponent<QueueTimeBuildList>();
            this.QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_HEALING, 0);
        }
        else
        {
            this.QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_HEALING, 0);
        }
    }

    /// <summary>
    /// Sums the selected units and their heal time from the Ship table. For example, 3 units with
    /// HealTime 30 add 90. An id missing from the table counts in RepairCount but adds no time.
    /// With a selection, the normal repair button is enabled, but any negative budget swaps it for
    /// the immediate-repair button. The gold field, shown again by OnInstanceRepairBtn, is rebuilt
    /// from each shortfall: haveOil of -500 adds GetCostGold(STONE, 500).
    /// </summary>
    void CheckHealNum()
    {
        RepairCount = 0;
        int Oil = 0;
        int Energy = 0;
        int Aranium = 0;
        float time = 0;
        foreach (C2SCureTroop i in Game.HospitalMgr.TroopToHeal)
        {
            RepairCount += i.count; ;
            ExlRow TroopRow = ExlDataMgr.Ship.GetRowById(i.id);
            if (TroopRow != null)
            {
                Oil += (int)TroopRow.GetRowField(ExlField_Ship.HealOil) * i.count;
                Energy += (int)TroopRow.GetRowField(ExlField_Ship.HealEnergy) * i.count;
                Aranium += (int)TroopRow.GetRowField(ExlField_Ship.HealUranium) * i.count;
                time += (int)TroopRow.GetRowField(ExlField_Ship.HealTime) * i.count;
            }
        }


        if (RepairCount > 0)
        {
            RepairBtn.gameObject.SetActive(true);
            ImmediatelyRepairBtn.gameObject.SetActive(false);
            RepairBtn.isEnabled = true;
            ImmediatelyRepairBtn.isEnabled = true;
            GoldSpend.color = Yellow;
            GoldBg.spriteName = YellowBg;
            RepairBtnLabel.color = Color.white;
            ImmediatelyRepairBtnLabel.color = Color.white;
            if (haveOil < 0 || haveEnergy < 0 || haveAranium < 0)
            {
                RepairBtn.gameObject.SetActive(false);
                ImmediatelyRepairBtn.gameObject.SetActive(true);
                RepairBtn.isEnabled = false;
                RepairBtnLabel.color = Color.gray;
            }
        }
        else
        {
            RepairBtn.gameObject.SetActive(true);
            ImmediatelyRepairBtn.gameObject.SetActive(false);
            RepairBtn.isEnabled = false;
            ImmediatelyRepairBtn.isEnabled = false;
            RepairBtnLabel.color = Gray;
            ImmediatelyRepairBtnLabel.color = Gray;
            GoldSpend.color = Gray;
            GoldBg.spriteName = GrayBg;
        }
        TimeSpend.text = ((int)time).ToSmartTimeFormatString();
        gold = 0;
        if (haveOil < 0)
        {
            gold += ExlField_ItemInstantCost.GetCostGold(CostTypes.STONE, (int)-(haveOil));
        }
        if (haveEnergy < 0)
        {
            gold += ExlField_ItemInstantCost.GetCostGold(CostTypes.WOOD, (int)-(haveEnergy));
        }
        if (haveAranium < 0)
        {
            gold += ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, (int)-(haveAranium));
        }
        GoldSpend.text = GameCoinUtil.ToQianFenHaoString(gold);
        SetRes();
    }

    /// <summary>
    /// The label turns red at or above the limit, and the tip shows only when strictly above it.
    /// For example, 150 wounded with a limit of 100 gives a red "150/100", the tip, the effect and
    /// a slider value of 1.5. A limit of 0 sets the slider to 1 before any division happens.
    /// </summary>
    void SliderUpdate()
    {
        int HurtLimit = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)RoleBoosts.HurtedTroopLimitInDockMax);
        if (Game.HospitalMgr.WoundNum > HurtLimit)
        {
            // The literal after the count equals the LightBlue prefix, so the slash and the limit
            // render light blue while the count stays red.
            KeepLabel.text = Red + GameCoinUtil.ToQianFenHaoString(Game.HospitalMgr.WoundNum) + "[CEE9FF]/" + GameCoinUtil.ToQianFenHaoString(HurtLimit);
            Tips.gameObject.SetActive(true);
            WoundEffect.SetActive(true);
        }
        else if (Game.HospitalMgr.WoundNum == HurtLimit)
        {
            KeepLabel.text = Red + GameCoinUtil.ToQianFenHaoString(Game.HospitalMgr.WoundNum) + "[CEE9FF]/" + GameCoinUtil.ToQianFenHaoString(HurtLimit);
            Tips.gameObject.SetActive(false);
            WoundEffect.SetActive(true);
        }
        else
        {
            KeepLabel.text = LightBlue + GameCoinUtil.ToQianFenHaoString(Game.HospitalMgr.WoundNum) + "/" + GameCoinUtil.ToQianFenHaoString(HurtLimit);
            Tips.gameObject.SetActive(false);
            WoundEffect.SetActive(false);
        }

        if (Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)RoleBoosts.HurtedTroopLimitInDockMax) == 0)
        {
            KeepSlider.value = 1;
        }
        else
        {
            if (Game.HospitalMgr.WoundNum == 0)
            { KeepSliderFront.SetActive(false); }
            else { KeepSliderFront.SetActive(true); }
            KeepSlider.value = (float)Game.HospitalMgr.WoundNum / Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)RoleBoosts.HurtedTroopLimitInDockMax);
        }
    }

    /// <summary>
    /// Stores info and creates the title bar once, then InitStart picks the opening tab. That path
    /// builds rows from prefabs loaded in OnEnable, so the window must be enabled before Init.
    /// </summary>
    public void Init(S2CBuildingInfo info)
    {
        GameDebug.Log("初始化码头", "MyDebug=");
        this.info = info;
        if (uiTitle == null)
        {
            GameObject go = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle");
            uiTitle = NGUITools.AddChild(this.gameObject, go).GetComponent<CommonUITitle>();
        }
        uiTitle.Init(info);

        InitStart();
        // Resets the formation content's parent to the origin so the list opens at its top.
        FormationParent.transform.parent.localPosition = Vector3.zero;
    }

    public void ClickFormation()
    {
        Buttons[0].GetComponent<UIRadioButton>().Set(true);
        Buttons[1].GetComponent<UIRadioButton>().Set(false);
        Buttons[2].GetComponent<UIRadioButton>().Set(false);
        Buttons[3].GetComponent<UIRadioButton>().Set(false);
        HideAll();
        FormationParent.SetActive(true);
        FormationAll.SetActive(true);
        FormationPic.SetActive(true);
        FormationBottom.SetActive(true);
        // The first visit builds every formation row. Later visits give the formations added since
        // then their rows, matched by position in the list: a locked row takes its formation.
        if (FormationParent.transform.childCount == 0)
        {
            AddALlFormation();
        }
        else if (Dockformationlist.Count != Game.DockMgr.WarShipFormation.Count || Dockformationlist.Exists(r => r.Suo.activeSelf))
        {
            AddSomeFormation();
        }
        else
        {
            foreach (DockFormationlist i in Dockformationlist)
            {
                // Nothing was added or unlocked, so the existing rows only have SendArmy cleared
                // and their tween replayed.
                i.SendArmy = false;
                i.addTween();
            }
        }
        if (this.QueueTimeBottom != null)
        {
            QueueTimeBottom.Close();
        }
        // In these calls the first argument is 0 for the tab being opened and 1 for the others,
        // the same pattern as in every tab handler.
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[0], (int)ENTRY_POINT.DOCK_LINEUP_BUTTON);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], (int)ENTRY_POINT.DOCK_PREPARE_BUTTON);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], (int)ENTRY_POINT.DOCK_TREAT_BUTTON);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], (int)ENTRY_POINT.DOCK_UPGRADE_BUTTON);
        // This overrides the earlier SetActive(true): during the first peace time the formation
        // bottom stays hidden.
        if (IsFristPeaceTime)
        {
            FormationBottom.SetActive(false);
        }
        else
        {
            FormationBottom.SetActive(true);
            if (!SendPeaceMessage)
            {
                Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.Special);
            }
        }
        // The boost total is an int, so the division by 100 drops fractions: 2550 shows "25%".
        DecUp.text = ExlDataMgr.GetText(2130) + " " + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)RoleBoosts.WarShipTroopReliefTime) / 100 + "%";
        DecDown.text = ExlDataMgr.GetText(2131);
        State = 1;
        SetFormationTip();
    }

    /// <summary>
    /// Shows text 2132 as soon as any formation is in combat, otherwise text 2133.
    /// </summary>
    void SetFormationTip()
    {
        foreach (S2CWarShipFormation i in Game.DockMgr.WarShipFormation)
        {
            if (i.state == (int)WarShipFormationState.WARSHIP_FORMATION_STATE_INCOMBAT)  //战斗中
            {
                FormationTip.text = ExlDataMgr.GetText(2132);
                return;
            }
        }
        FormationTip.text = ExlDataMgr.GetText(2133);
    }

    /// <summary>
    /// The alert tab builds the prepare row once, fills the fixed AlertFormation row from the
    /// formation whose id equals AlertFormationID, then lists the support marches.
    /// </summary>
    public void ClickAlertAgainst()
    {
        HideAll();
        PrepareBottom.SetActive(true);
        AlertPic.SetActive(true);
        AlertObj.SetActive(true);
        if (this.QueueTimeBottom != null)
        {
            QueueTimeBottom.Close();
        }
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], (int)ENTRY_POINT.DOCK_FORMATION_BUTTON);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[1], (int)ENTRY_POINT.DOCK_LINEUP_BUTTON);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], (int)ENTRY_POINT.DOCK_TREAT_BUTTON);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], (int)ENTRY_POINT.DOCK_UPGRADE_BUTTON);

        // The prepare row is added only while AlertParent holds exactly two children, so it is
        // created once. If the prefab's child count changes, this test must change with it.
        if (AlertParent.transform.childCount == 2)
        {
            GameObject temp = NGUITools.AddChild(AlertParent, Alertchild);
            temp.name = "PrepareList";
            DockPrepare = temp.GetComponent<DockAlertprepare>();
            DockPrepare.InitDockAlertprepare(AlertPanel);
        }
        for (int i = 0; i < Game.DockMgr.WarShipFormation.Count; i++)
        {
            if (Game.DockMgr.WarShipFormation[i].formationId == Game.DockMgr.AlertFormationID)
            {
                AlertFormation.InitFormationList(Game.DockMgr.WarShipFormation[i], true, false, i);
            }
        }
        // Must be set before ReinforcesSuccess, which returns early unless State is 2.
        State = 2;
        ReinforcesSuccess(Game.DockMgr.TroopsListList);
        ShowGoOut();
        AlertParent.GetComponent<UITable>().Reposition();
        AlertPanel.ResetPosition();
        AlertPanel.RepositionLate();
        // While the guide is running, the other tab buttons are forced off.
        if (UIGuideMgr.gettype())
        {
            Buttons[0].GetComponent<UIRadioButton>().Set(false);
            Buttons[2].GetComponent<UIRadioButton>().Set(false);
            Buttons[3].GetComponent<UIRadioButton>().Set(false);
        }
    }

    /// <summary>
    /// Resets the cost labels, builds the wounded list and shows the queue bar, then sets State to
    /// 3. The resource labels first read stock/0. With a healing queue running, it returns right
    /// after hiding the repair buttons and lighting the effect, so SetRes and the guide call are
    /// skipped. Otherwise it restores the buttons and recomputes the labels.
    /// </summary>
    public void ClickRepair()
    {
        Buttons[0].GetComponent<UIRadioButton>().Set(false);
        TimeSpend.text = ((int)0).ToSmartTimeFormatString();
        GoldSpend.text = GameCoinUtil.ToQianFenHaoString(0);
        HideAll();

        RepairObj.SetActive(true);
        RepairParent.SetActive(true);
        RepairPic.SetActive(true);
        RepairBottom.SetActive(true);
        AddAllRepairs();

        AddQueueTime();
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], (int)ENTRY_POINT.DOCK_FORMATION_BUTTON);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], (int)ENTRY_POINT.DOCK_PREPARE_BUTTON);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[2], (int)ENTRY_POINT.DOCK_LINEUP_BUTTON);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], (int)ENTRY_POINT.DOCK_UPGRADE_BUTTON);
        State = 3;
        long Local_Oil = Game.LocalResMgr.GetLocalStone();
        long Local_Wood = Game.LocalResMgr.GetLocalWood();
        long Local_Silver = Game.LocalResMgr.GetLocalSilver();
        ResOil.text = Green + GameCoinUtil.CoinFormat(Local_Oil) + "/" + GameCoinUtil.CoinFormat(0);
        ResEnergy.text = Green + GameCoinUtil.CoinFormat(Local_Wood) + "/" + GameCoinUtil.CoinFormat(0);
        ResAranium.text = Green + GameCoinUtil.CoinFormat(Local_Silver) + "/" + GameCoinUtil.CoinFormat(0);

        foreach (PBQueueTimeInfo i in Game.QueTimeMgr.QueueTimeList)
        {
            if (i.type == (int)QueueTimeType.QUEUE_HEALING)
            {
                RepairBottom.SetActive(false);
                QueueTimeEffect = true;
                SetRepairEffect();
                return;
            }
        }
        RepairBottom.SetActive(true);
        QueueTimeEffect = false;
        SetRepairEffect();
        SetRes();
        Game.C2CGuide();
    }

    /// <summary>
    /// Same as ClickUPgrade, but it also forces the radio states and switches the weak guide.
    /// </summary>
    public void ClickUp()
    {
        HideAll();
        UpPanel.SetActive(true);
        if (upList == null)
        {
            GameObject go = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList");
            GameObject obj = NGUITools.AddChild(UpPanel, go);
            upList = obj.GetComponent<BuildingUpItemList>();
        }
        upList.Init(info, BuildingCreateOrUpgradeState.EUpgrade);
        if (this.QueueTimeBottom != null)
        {
            QueueTimeBottom.Close();
        }
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], (int)ENTRY_POINT.DOCK_FORMATION_BUTTON);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], (int)ENTRY_POINT.DOCK_PREPARE_BUTTON);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], (int)ENTRY_POINT.DOCK_TREAT_BUTTON);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[3], (int)ENTRY_POINT.DOCK_LINEUP_BUTTON);
        Buttons[0].GetComponent<UIRadioButton>().Set(false);
        Buttons[3].GetComponent<UIRadioButton>().Set(true);
        State = 4;
        Game.C2CGuide();

        // 2016-1-7 军需调整：由码头引导改为科技馆引导，因此需要屏蔽新手指引
        WorldUIMain.Instance.HideWeakGuide();
        WorldUIMain.Instance.OpenSecondWeakGuide();
    }

    public void ClickUPgrade()
    {
        HideAll();
        UpPanel.SetActive(true);
        if (upList == null)
        {
            GameObject go = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList");
            GameObject obj = NGUITools.AddChild(UpPanel, go);
            upList = obj.GetComponent<BuildingUpItemList>();
        }
        upList.Init(info, BuildingCreateOrUpgradeState.EUpgrade); 
        if (this.QueueTimeBottom != null)
        {
            QueueTimeBottom.Close();
        }
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], (int)ENTRY_POINT.DOCK_FORMATION_BUTTON);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], (int)ENTRY_POINT.DOCK_PREPARE_BUTTON);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], (int)ENTRY_POINT.DOCK_TREAT_BUTTON);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[3], (int)ENTRY_POINT.DOCK_LINEUP_BUTTON);
        State = 4;
        Game.C2CGuide();
    }

    /// <summary>
    /// Re-initialises the prepare row if it exists, then re-evaluates whether the alert formation
    /// is out.
    /// </summary>
    void InitDockPrepare()
    {
        if (DockPrepare != null)
        {
            DockPrepare.InitDockAlertprepare(AlertPanel);
        }
        ShowGoOut();
    }

    void UpdateOneFormation(S2CWarShipFormation info)
    {
        ShowGoOut();
    }

    void FormationChangState(PBIntKeyValue info)
    {
        LittleLoading.Close();
        ShowGoOut();
    }

    /// <summary>
    /// Stays in first peace time only if the server index is positive and the dock level is below
    /// the config 79 threshold. Index 0 always ends it; index 1 with a high enough dock also ends
    /// it. The result drives the tab layout and the description labels.
    /// </summary>
    void FristPeaceTime(int index)
    {
        if (index > 0 && Game.CityMgr.BuildLevel(BuildingType.Dock) < int.Parse(ExlField_GameConfig.GetArg2(79).ToString()))
        {
            IsFristPeaceTime = true;
            SetAlertBtn(false);
        }
        else
        {
            IsFristPeaceTime = false;
            SetAlertBtn(true);
        }
        if (IsFristPeaceTime)
        {
            DecUp.gameObject.SetActive(false);
            DecDown.gameObject.SetActive(false);
            FormationTip.gameObject.SetActive(false);
        }
        else
        {
            DecUp.gameObject.SetActive(true);
            DecDown.gameObject.SetActive(true);
            FormationTip.gameObject.SetActive(true);
            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.Special);
        }
    }

    /// <summary>
    /// Turns off every tab's panels; each tab handler then turns on only its own.
    /// </summary>
    void HideAll()
    {
        FormationAll.SetActive(false);
        RepairObj.SetActive(false);
        UpPanel.gameObject.SetActive(false);
        FormationParent.SetActive(false);
        RepairParent.SetActive(false);
        FormationPic.SetActive(false);
        RepairPic.SetActive(false);
        AlertPic.SetActive(false);
        RepairBottom.SetActive(false);
        FormationBottom.SetActive(false);
        PrepareBottom.SetActive(false);
        AlertObj.SetActive(false);
    }

    /// <summary>
    /// Real rows come first, in server order, and the rest are locked rows built with null data.
    /// For example, if the server sends 2 formations and the highest Num found is 4, rows 0 and 1
    /// are real and rows 2 and 3 are locked. Rows sit 180 units apart downward, so row 3 is at y
    /// -540.
    /// </summary>
    void AddALlFormation()
    {
        if (info == null)
        { return; }
        int AllNumber = ExlField_DockUP.GetAllNumber(info.level);
        // a row for each formation the dock's levels give (DockUP's boost 55), those the server has not sent locked
        int rows = Game.DockMgr.WarShipFormation.Count;
        for (int l = 0; l < ExlDataMgr.DockUP.GetRowCount(); l++)
        {
            ExlRow row = ExlDataMgr.DockUP.GetRowByIndex(l);
            if ((int)row.GetRowField(ExlField_DockUP.Boosts_1) == 55) { rows = Mathf.Max(rows, (int)row.GetRowField(ExlField_DockUP.Num_1)); }
            if ((int)row.GetRowField(ExlField_DockUP.Boosts_2) == 55) { rows = Mathf.Max(rows, (int)row.GetRowField(ExlField_DockUP.Num_2)); }
            if ((int)row.GetRowField(ExlField_DockUP.Boosts_3) == 55) { rows = Mathf.Max(rows, (int)row.GetRowField(ExlField_DockUP.Num_3)); }
        }
        for (int i = 0; i < rows; i++)
        {
            GameObject go = null;
            if (i < Game.DockMgr.WarShipFormation.Count)
            {
                go = NGUITools.AddChild(FormationParent, FormationList);
                DockFormationlist unitlist = go.GetComponent<DockFormationlist>();
                Dockformationlist.Add(unitlist);
                unitlist.InitFormationList(Game.DockMgr.WarShipFormation[i], true, false, i);
                // A row whose formation id equals OpenFormationDetail opens its detail panel when
                // built.
                if (Game.DockMgr.WarShipFormation[i].formationId == OpenFormationDetail)
                {
                    unitlist.OpenDetail();
                }
            }
            else
            {
                go = NGUITools.AddChild(FormationParent, FormationList);
                DockFormationlist unitlist = go.GetComponent<DockFormationlist>();
                Dockformationlist.Add(unitlist);
                unitlist.InitFormationList(null, false, false, i);
            }
            go.transform.localPosition = new Vector3(-640, -180 * i, 0);
        }
    }

    /// <summary>
    /// Index i pairs row i with WarShipFormation[i]. Existing rows are re-initialised only while
    /// still locked (Suo active), and indexes past the row count get new rows. For example, 4 rows
    /// with 2 locked and 3 formations from the server: row 2 fills and row 3 stays locked. With 5
    /// formations, row 4 is created.
    /// </summary>
    void AddSomeFormation()
    {
        if (info == null)
        { return; }

        for (int i = 0; i < Game.DockMgr.WarShipFormation.Count; i++)
        {
            if (i < Dockformationlist.Count)
            {
                if (Dockformationlist[i].Suo.activeSelf)
                {
                    Dockformationlist[i].InitFormationList(Game.DockMgr.WarShipFormation[i], true, false, i);
                }
                continue;
            }

            GameObject go = null;
            go = NGUITools.AddChild(FormationParent, FormationList);
            DockFormationlist unitlist = go.GetComponent<DockFormationlist>();
            Dockformationlist.Add(unitlist);
            unitlist.InitFormationList(Game.DockMgr.WarShipFormation[i], true, false, i);
            if (Game.DockMgr.WarShipFormation[i].formationId == OpenFormationDetail)
            {
                unitlist.OpenDetail();
            }
            go.transform.localPosition = new Vector3(-640, -180 * i, 0);
        }

        foreach (var i in Dockformationlist)
        {
            i.SendArmy = false;
            i.addTween();
        }
    }

    /// <summary>
    /// Refreshes the slider, refills the budgets and empties the selection, so any unsent selection
    /// is dropped on every wound event. If a healing queue exists, the selection is refilled from
    /// the first healing entry only. Every row is hidden, then rows are shown for wounded troops.
    /// When a queue exists, rows are also shown for queued troops that have no wounded entry.
    /// Repair buttons start disabled; CheckHealNum enables them once something is selected.
    /// </summary>
    void AddAllRepairs()
    {
        bool showqueueingui = false;
        TimeSpend.text = ((int)0).ToSmartTimeFormatString();
        SliderUpdate();
        ResetResouse();
        Game.HospitalMgr.TroopToHeal.Clear();

        //CheckQueueTime
        foreach (PBQueueTimeInfo i in Game.QueTimeMgr.QueueTimeList)
        {
            if (i.type == (int)QueueTimeType.QUEUE_HEALING)
            {
                AddToTroopToHeal(i.args);
                showqueueingui = true;
                break;
            }
        }

        //ClearRepairList
        foreach (var key in RepairDic.Keys)
        {
            RepairDic[key].gameObject.SetActive(false);
        }

        if (Game.HospitalMgr.GetAllWound() > 0)
        {
            NonRepairs.SetActive(false);
            NonRepairsbottom.SetActive(false);
            TimeSpend.gameObject.SetActive(true);


            if (showqueueingui)     // 如果有治疗队列的话，显示排队数据，透过车间治疗时候不显示
            {
                foreach (S2CTroopInfo i in Game.HospitalMgr.WoundTroopInfo)
                {
                    if (RepairDic.ContainsKey(i.id))
                    {
                        RepairDic[i.id].gameObject.SetActive(true);
                        RepairDic[i.id].Init(i, RepairPanel, this, showqueueingui);
                    }
                    else
                    {
                        GameObject go2 = NGUITools.AddChild(RepairParent, RepairListPrefab);
                        // Name from 1000 minus the id, e.g. id 101 gives "RepairList899".
                        go2.name = "RepairList" + (1000 - i.id);
                        UIDragScrollView DragScrollView1 = go2.GetComponent<UIDragScrollView>();
                        DragScrollView1.scrollView = RepairPanel;
                        DockRepairList script = go2.GetComponent<DockRepairList>();
                        script.Photo.gameObject.GetComponent<UIDragScrollView>().scrollView = RepairPanel;
                        script.Init(i, RepairPanel, this, showqueueingui);
                        RepairDic.Add(i.id, script);
                    }
                }
                for (int i = 0; i < Game.HospitalMgr.TroopToHeal.Count; i++)
                {
                    if (Game.HospitalMgr.TroopToHeal[i].count > 0)
                    {
                        // A queued troop with no row shown in this pass gets a row built from a
                        // zero-count entry.
                        S2CTroopInfo info = new S2CTroopInfo();
                        info.id = Game.HospitalMgr.TroopToHeal[i].id;
                        info.count = 0;
                        if (RepairDic.ContainsKey(Game.HospitalMgr.TroopToHeal[i].id) && !(RepairDic[Game.HospitalMgr.TroopToHeal[i].id].gameObject.activeSelf))
                        {
                            RepairDic[info.id].gameObject.SetActive(true);
                            RepairDic[info.id].Init(info, RepairPanel, this, showqueueingui);
                        }
                        if (!(RepairDic.ContainsKey(Game.HospitalMgr.TroopToHeal[i].id)))
                        {
                            GameObject go2 = NGUITools.AddChild(RepairParent, RepairListPrefab);
                            go2.name = "RepairList" + (1000 - info.id);
                            UIDragScrollView DragScrollView1 = go2.GetComponent<UIDragScrollView>();
                            DragScrollView1.scrollView = RepairPanel;
                            DockRepairList script = go2.GetComponent<DockRepairList>();
                            script.Photo.gameObject.GetComponent<UIDragScrollView>().scrollView = RepairPanel;
                            script.Init(info, RepairPanel, this, showqueueingui);
                            RepairDic.Add(info.id, script);
                        }
                    }
                }
            }
            else //治疗列表为空，显示正常数据
            {
                foreach (S2CTroopInfo i in Game.HospitalMgr.WoundTroopInfo)
                {
                    if (RepairDic.ContainsKey(i.id))
                    {
                        RepairDic[i.id].gameObject.SetActive(true);
                        RepairDic[i.id].Init(i, RepairPanel, this, showqueueingui);
                    }
                    else
                    {
                        GameObject go2 = NGUITools.AddChild(RepairParent, RepairListPrefab);
                        go2.name = "RepairList" + (1000 - i.id);
                        UIDragScrollView DragScrollView1 = go2.GetComponent<UIDragScrollView>();
                        DragScrollView1.scrollView = RepairPanel;
                        DockRepairList script = go2.GetComponent<DockRepairList>();
                        script.Photo.gameObject.GetComponent<UIDragScrollView>().scrollView = RepairPanel;
                        script.Init(i, RepairPanel, this, showqueueingui);
                        RepairDic.Add(i.id, script);
                    }
                }
            }
            QueueAllBtn.isEnabled = true;
            QueueAllBtnLabel.color = Color.white;
            SeleteAllBtn.isEnabled = true;
            SeleteAllBtnLabel.color = Color.white;
            RepairBtn.gameObject.SetActive(true);
            ImmediatelyRepairBtn.gameObject.SetActive(false);
            RepairBtn.isEnabled = false;
            ImmediatelyRepairBtn.isEnabled = false;
            RepairBtnLabel.color = Gray;
            ImmediatelyRepairBtnLabel.color = Gray;
            GoldSpend.color = Gray;
            GoldBg.spriteName = GrayBg;
        }
        else
        {
            NonRepairs.SetActive(true);
            NonRepairsbottom.SetActive(true);
            TimeSpend.gameObject.SetActive(false);
            QueueAllBtn.isEnabled = false;
            QueueAllBtnLabel.color = Gray;
            SeleteAllBtn.isEnabled = false;
            SeleteAllBtnLabel.color = Gray;
            RepairBtn.gameObject.SetActive(true);
            ImmediatelyRepairBtn.gameObject.SetActive(false);
            RepairBtn.isEnabled = false;
            ImmediatelyRepairBtn.isEnabled = false;
            RepairBtnLabel.color = Gray;
            ImmediatelyRepairBtnLabel.color = Gray;
            GoldSpend.color = Gray;
            GoldBg.spriteName = GrayBg;
        }
        // Reposition runs only after every row's active state is final, so hidden rows leave no
        // gaps.
        RepairParent.GetComponent<UITable>().Reposition();
        RepairPanel.ResetPosition();
        RepairPanel.RepositionLate();
    }

    /// <summary>
    /// Parses only the first string, in the form "id:count;id:count". Parsing stops at the first
    /// piece without a colon: "101:5;102:3;" yields two entries, then stops at the empty piece. A
    /// non-numeric id or count makes int.Parse throw.
    /// </summary>
    void AddToTroopToHeal(PBStrings strs)
    {
        if (Game.HospitalMgr.TroopToHeal.Count > 0)
        {
            Game.HospitalMgr.TroopToHeal.Clear();
        }
        string[] values = strs.values[0].Split(';');
        foreach (string value in values)
        {
            string[] key_value = value.Split(':');
            if (key_value.Length < 2)
            {
                break;
            }
            C2SCureTroop info = new C2SCureTroop();
            int id = int.Parse(key_value[0]);
            int num = int.Parse(key_value[1]);
            info.id = id;
            info.count = num;
            Game.HospitalMgr.TroopToHeal.Add(info);
        }
    }

    /// <summary>
    /// Collapses every visible row that is open, calling its click handler and then its tween.
    /// </summary>
    public void closeAllRepairs()
    {
        foreach (var key in RepairDic.Keys)
        {
            if (RepairDic[key].gameObject.activeSelf && RepairDic[key].Opend)
            {
                RepairDic[key].OnClickOpenSprite();
                RepairDic[key].Playtween();
            }
        }
    }

    /// <summary>
    /// Static, so it refills the shared budgets from the local stone, wood and silver amounts,
    /// discarding earlier deductions.
    /// </summary>
    public static void ResetResouse()
    {
        haveOil = Game.LocalResMgr.GetLocalStone();
        haveEnergy = Game.LocalResMgr.GetLocalWood();
        haveAranium = Game.LocalResMgr.GetLocalSilver();
    }

    /// <summary>
    /// Sends a standard heal only for a non-empty selection. In every case it then clears the
    /// selection, reports the change through MonitorTroopHealChange and plays the repair sound if
    /// the clip loads.
    /// </summary>
    public void OnRepairBtn()
    {
        if (Game.HospitalMgr.TroopToHeal != null && Game.HospitalMgr.TroopToHeal.Count > 0)
        {
            GameSendMsg.C2SHeal((int)HealType.STANDARD, Game.HospitalMgr.TroopToHeal);
        }
        Game.HospitalMgr.TroopToHeal.Clear();
        Game.HospitalMgr.MonitorTroopHealChange();

        var ProductSound = GameAssetCache.LoadAudioClip("Musics/gnmusic/GongNeng/Repair Ships");
        if (ProductSound != null)
        {
            BackSoundMgr.Instance.SoundRes.PlayOneShot(ProductSound);
        }
    }

    int gold;
    /// <summary>
    /// Asks for confirmation with the gold figure from the last CheckHealNum run; confirming calls
    /// OnInstanceRepairBtn2.
    /// </summary>
    public void OnInstanceRepairBtn()
    {
        MessageCase tempmessage = new MessageCase();
        tempmessage.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(gold)), WorldUIMain.Instance.CenterCityUI, OnInstanceRepairBtn2);
    }

    /// <summary>
    /// Same as OnRepairBtn but sends the immediate heal type, and plays no sound.
    /// </summary>
    public void OnInstanceRepairBtn2(object obj)
    {
        if (Game.HospitalMgr.TroopToHeal != null && Game.HospitalMgr.TroopToHeal.Count > 0)
        {
            GameSendMsg.C2SHeal((int)HealType.IMMEDIATELY, Game.HospitalMgr.TroopToHeal);
        }
        Game.HospitalMgr.TroopToHeal.Clear();
        Game.HospitalMgr.MonitorTroopHealChange();

    }

    /// <summary>
    /// Each wounded troop, in WoundTroopInfo order, is capped by MaxHeal against what is left and
    /// then charged, so earlier troops get resources first. For example, with oil for 5 units, 3
    /// wounded of the first type and 4 of the second (same oil cost), the result is 3 and 2. The
    /// budgets start fresh, which makes the ExceptThisRes default correct here.
    /// </summary>
    public void OnAllAddToQueueBtn()
    {
        ResetResouse();

        if (Game.HospitalMgr.WoundNum == 0) { return; }
        Game.HospitalMgr.TroopToHeal.Clear();

        foreach (S2CTroopInfo i in Game.HospitalMgr.WoundTroopInfo)
        {
            C2SCureTroop info = new C2SCureTroop();
            info.id = i.id;
            info.count = MaxHeal(i.id, i.count);
            CutDownRes(info.id, info.count);
            Game.HospitalMgr.TroopToHeal.Add(info);
        }

        Game.HospitalMgr.MonitorTroopHealChange();
        closeAllRepairs();
        // Invoke finds the method by its string name, so renaming SendGuide breaks the call
        // without a compile error.
        Invoke("SendGuide", 0.5f);
    }

    /// <summary>
    /// Selects every wounded unit without a cap, so the budgets may go negative; CheckHealNum then
    /// shows the gold price and the immediate button.
    /// </summary>
    public void ClickSelectAll()
    {
        ResetResouse();

        if (Game.HospitalMgr.WoundNum == 0) { return; }
        Game.HospitalMgr.TroopToHeal.Clear();

        foreach (S2CTroopInfo i in Game.HospitalMgr.WoundTroopInfo)
        {
            C2SCureTroop info = new C2SCureTroop();
            info.id = i.id;
            info.count = i.count;
            CutDownRes(info.id, info.count);
            Game.HospitalMgr.TroopToHeal.Add(info);
        }

        Game.HospitalMgr.MonitorTroopHealChange();
        closeAllRepairs();
    }

    void SendGuide()
    {
        Game.C2CGuide();
    }

    /// <summary>
    /// Each resource with a positive cost gives an affordable count, (have + already selected ×
    /// cost) / cost in integer division. The method returns 0 if any such total is 0 or less.
    /// Otherwise the result is the smallest of WoundNumber and those counts. For example, oil 1000
    /// at cost 300 gives 3, energy cost 0 leaves 5, uranium 250 at cost 100 gives 2, and 5 wounded
    /// gives 2. With ExceptThisRes false, this troop's current selection is added back, because the
    /// budgets already had it deducted.
    /// </summary>
    public static int MaxHeal(int id, int WoundNumber, bool ExceptThisRes = true)
    {
        ExlData TroopRow = ExlDataMgr.Ship;
        var Row = TroopRow.GetRowById(id);
        if (Row == null)
        {
            return 0;
        }
        int costOil = (int)Row.GetRowField(ExlField_Ship.HealOil);
        int costEnergy = (int)Row.GetRowField(ExlField_Ship.HealEnergy);
        int costAranium = (int)Row.GetRowField(ExlField_Ship.HealUranium);
        long DoabledOil = WoundNumber;
        long DoabledEnergy = WoundNumber;
        long DoabledAranium = WoundNumber;
        long CanRepair = WoundNumber;

        int NowinterHeal = 0;
        if (!ExceptThisRes)
        {
            NowinterHeal = GetToHealNumByID(id);
        }

        if (costOil > 0)
        {
            if (haveOil + NowinterHeal * costOil > 0)
                DoabledOil = (haveOil + NowinterHeal * costOil) / costOil;
            else
                return 0;
        }
        if (costEnergy > 0)
        {
            if (haveEnergy + NowinterHeal * costEnergy > 0)
                DoabledEnergy = (haveEnergy + NowinterHeal * costEnergy) / costEnergy;
            else
                return 0;
        }
        if (costAranium > 0)
        {
            if (haveAranium + NowinterHeal * costAranium > 0)
                DoabledAranium = (haveAranium + NowinterHeal * costAranium) / costAranium;
            else
                return 0;
        }
        List<long> temp = new List<long>();
        temp.Add(DoabledOil);
        temp.Add(DoabledEnergy);
        temp.Add(DoabledAranium);
        temp.Sort();
        for (int i = 0; i < temp.Count; i++)
        {
            if (temp[i] < CanRepair)
            {
                CanRepair = temp[i];
            }
        }

        return (int)CanRepair;
    }

    /// <summary>
    /// 找到当前正在治疗队列中此兵种的数量
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static int GetToHealNumByID(int id)
    {
        foreach (C2SCureTroop i in Game.HospitalMgr.TroopToHeal)
        {
            if (i.id == id)
            {
                return i.count;
            }
        }
        return 0;
    }

    /// <summary>
    /// 扣除所有资源
    /// </summary>
    /// <param name="id"></param>
    /// <param name="AllRepairNum"></param>
    public static void CutDownRes(int id, long AllRepairNum)
    {
        ExlData TroopRow = ExlDataMgr.Ship;
        var Row = TroopRow.GetRowById(id);
        if (Row == null)
        {
            return;
        }
        int costOil = (int)Row.GetRowField(ExlField_Ship.HealOil);
        int costEnergy = (int)Row.GetRowField(ExlField_Ship.HealEnergy);
        int costAranium = (int)Row.GetRowField(ExlField_Ship.HealUranium);

        haveOil -= AllRepairNum * costOil;
        haveEnergy -= AllRepairNum * costEnergy;
        haveAranium -= AllRepairNum * costAranium;
    }

    /// <summary>
    /// Shows stock/required per resource, in red when the requirement exceeds current stock. Any
    /// healing-queue entry forces all requirements to 0. With ChooseID, that troop's selected count
    /// is replaced by its row's RepairNum. For example, 3 selected elsewhere at 100 oil plus 2 on
    /// the chosen row at 50 oil gives 400.
    /// </summary>
    public void SetRes(int ChooseID = 0)
    {
        int Oil = GetUsedRes(1, ChooseID);
        int Energy = GetUsedRes(2, ChooseID);
        int Aranium = GetUsedRes(3, ChooseID);
        foreach (PBQueueTimeInfo i in Game.QueTimeMgr.QueueTimeList)
        {
            if (i.type == (int)QueueTimeType.QUEUE_HEALING)
            {
                Oil = 0;
                Energy = 0;
                Aranium = 0;
            }
        }
        long CurrOil = Game.LocalResMgr.GetLocalStone();
        long CurrEnergy = Game.LocalResMgr.GetLocalWood();
        long CurrAranium = Game.LocalResMgr.GetLocalSilver();
        if (Oil > CurrOil)
        {
            ResOil.text = Red + GameCoinUtil.CoinFormat(CurrOil) + "/" + GameCoinUtil.CoinFormat(Oil);
        }
        else
        {
            ResOil.text = Green + GameCoinUtil.CoinFormat(CurrOil) + "/" + GameCoinUtil.CoinFormat(Oil);
        }
        if (Energy > CurrEnergy)
        {
            ResEnergy.text = Red + GameCoinUtil.CoinFormat(CurrEnergy) + "/" + GameCoinUtil.CoinFormat(Energy);
        }
        else
        {
            ResEnergy.text = Green + GameCoinUtil.CoinFormat(CurrEnergy) + "/" + GameCoinUtil.CoinFormat(Energy);
        }
        if (Aranium > CurrAranium)
        {
            ResAranium.text = Red + GameCoinUtil.CoinFormat(CurrAranium) + "/" + GameCoinUtil.CoinFormat(Aranium);
        }
        else
        {
            ResAranium.text = Green + GameCoinUtil.CoinFormat(CurrAranium) + "/" + GameCoinUtil.CoinFormat(Aranium);
        }
    }

    /// <summary>
    /// Adds count × unit cost for each selected entry except ChooseID, then adds the chosen row's
    /// RepairNum if that row is visible. Index 1 is oil, 2 is energy, anything else is uranium.
    /// </summary>
    int GetUsedRes(int index, int ChooseID = 0)
    {
        int AllRes = 0;
        for (int i = 0; i < Game.HospitalMgr.TroopToHeal.Count; i++)
        {
            if (Game.HospitalMgr.TroopToHeal[i].count != 0 && Game.HospitalMgr.TroopToHeal[i].id != ChooseID)
            {
                AllRes += (Game.HospitalMgr.TroopToHeal[i].count * GetOneNeedRes(Game.HospitalMgr.TroopToHeal[i].id, index));
            }
        }
        if (RepairDic.ContainsKey(ChooseID) && RepairDic[ChooseID].gameObject.activeSelf)
        {
            AllRes += RepairDic[ChooseID].RepairNum * GetOneNeedRes(ChooseID, index);
        }
        return AllRes;
    }

    /// <summary>
    /// Per-unit heal cost from the Ship table; an unknown id costs 0.
    /// </summary>
    public static int GetOneNeedRes(int id, int index)
    {
        int AllRes = 0;
        ExlData TroopRow = ExlDataMgr.Ship;
        var Row = TroopRow.GetRowById(id);
        if (Row == null)
        {
            return 0;
        }
        if (index == 1)
        {
            AllRes = (int)Row.GetRowField(ExlField_Ship.HealOil);
        }
        else if (index == 2)
        {
            AllRes = (int)Row.GetRowField(ExlField_Ship.HealEnergy);
        }
        else
        {
            AllRes = (int)Row.GetRowField(ExlField_Ship.HealUranium);
        }
        return AllRes;
    }

    public void ClickAlertBtn()
    {
        // Opens the dock alert layout window and stops if it could not be created.
        ComponentBase AlertUI = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Dock/DockAlertLayOut");  //PreSetUIName 预加载UI的名字
        if (AlertUI == null)
        {
            return;
        }
        DockAlertLayOut LayOut = (DockAlertLayOut)AlertUI;
    }

    /// <summary>
    /// Reads the state of the formation matching AlertFormationID; if several match, the last one
    /// wins, and with no match the state stays 0. States 4 and 5 hide the alert formation row and
    /// show GoOutTip; any other state does the reverse.
    /// </summary>
    public void ShowGoOut()
    {
        int state = 0;
        foreach (S2CWarShipFormation i in Game.DockMgr.WarShipFormation)
        {
            if (i.formationId == Game.DockMgr.AlertFormationID)
            {
                state = i.state;
            }
        }
        if (state == 4 || state == 5)
        {
            AlertFormation.gameObject.SetActive(false);
            GoOutTip.SetActive(true);
        }
        else
        {
            AlertFormation.gameObject.SetActive(true);
            GoOutTip.SetActive(false);
        }
        AlertParent.GetComponent<UITable>().RepositionLate();
        AlertPanel.RepositionLate();
    }

    bool SendPeaceMessage = false;
    /// <summary>
    /// Formation id whose row opens its detail panel when the formation builders create it.
    /// </summary>
    int OpenFormationDetail = 0;
}
