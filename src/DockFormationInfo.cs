/*
 * Drives a Unity NGUI panel for one warship formation: its carrier, six ship slots, ship count
 * against capacity, speed, load, state and three plane slots. InitFormationInfo is the main entry.
 * It stores the server formation record and sets State. It builds or refreshes the carrier scroll
 * list through AddAC, which also computes speed, load and capacity, and then fills the ship slots.
 * Slot edits collect in ShipList and override the stored record until ClickAddOK sends them
 * through ChangeShipInPrepareFormation. Game events hooked in OnEnable redraw the panel from the
 * stored or refreshed record. Comparing the carrier entry centred by CenterOnChild with
 * FormationACIndex decides whether OK confirms, swaps carriers or sends a march. Before a march,
 * InitSendArmy or InitRallySendArmy must set the target.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using net_pb;

/// <summary>
/// All panel state lives in instance fields shared by the event handlers and button callbacks. The
/// static instatnce reference points at the live panel from Awake until OnDestroy.
/// </summary>
public class DockFormationInfo : ComponentBase {
    /// <summary>
    /// Viewing states held in State beside the server's formation states 0 to 6; they have no
    /// known number and count on from 7.
    /// </summary>
    public static class EnumState
    {
        public const int LookComeBack = 7;
        public const int LookOurOrMyOwnForce = 8;
        public const int NoAuth = 9;
    }


    //指示界面变化
    public GameObject IsAlertObj;
    //舰船列表
    public DockFormationShip[] FormationShips;
    /// <summary>
    /// Colours are given as 0–255 channel values divided by 255 because Unity's Color takes floats
    /// from 0 to 1; Gray is the label tint used when the Auto and OK buttons are disabled.
    /// </summary>
    Color Blue = new Color(75f / 255f, 182f / 255f, 241f / 255f, 1);
    Color Yellow = new Color(255f / 255f, 220f / 255f, 59f / 255f, 1);
    Color Gray = new Color(142f / 255f, 142f / 255f, 142f / 255f, 1);
    /// <summary>
    /// NGUI inline colour tags, each closed with "[-]" where used. Red marks a ship count below
    /// capacity, Green the alert formation's prepared extras and BlueText the support or
    /// reinforcement extras.
    /// </summary>
    string Green = "[9BFF7C]", Red = "[FF5353]", BlueText = "[7BCFFF]";
    //舰队名
    public UILabel Title;
    //指示界面变化
    public UILabel AlertTitle;
    //索敌编队
    public UILabel FormationNum;
    /// <summary>
    /// Speed of the carrier whose stats are shown, truncated to a whole number in AddAC and set to
    /// 0 when there is no usable carrier; GetSendTime scales it by a config factor to get the march
    /// time.
    /// </summary>
    float ACSpeed;
    //速度
    public UILabel SpeedNum;
    //载量
    public UILabel LoadNum;
    //状态
    public UILabel StateLabel;
    /// <summary>
    /// StateLabel sits at PositioUP whenever ChangStateBtn is shown and at PositioCenter whenever
    /// it is hidden; every place that toggles the button moves the label with it.
    /// </summary>
    Vector3 PositioUP = new Vector3(-171, 56, 0);
    Vector3 PositioCenter = new Vector3(-171, 28, 0);
    //舰队控制按钮
    public GameObject DestroyerBtn;
    //一钥自动按钮
    public UIButton AutoBtn;
    /// <summary>
    /// Its text switches between the add text and the cut text according to isCut; it is tinted
    /// Gray when the Auto button is disabled and white otherwise.
    /// </summary>
    public UILabel AutoBtnLabel;
    //确认按钮
    public UIButton OkBtn;
    /// <summary>
    /// Turned Gray or white together with OkBtn.isEnabled; its text comes from SetOkBtnText.
    /// </summary>
    public UILabel OkBtnLabel;
    //切换状态按钮
    public GameObject ChangStateBtn;
    /// <summary>
    /// Shows one text while the state change is allowed and another when this panel is the alert
    /// formation and the button is disabled.
    /// </summary>
    public UILabel ChangStateLabel;
    //编队数量错误信息
    private string NumTip1 = string.Empty, NumTip2 = string.Empty, NumTip3 = string.Empty, NumTip4 = string.Empty, NumTip5 = string.Empty;
    //SV
    public UIScrollView SV;
    //AC的父对象
    public UIGrid ACPartent;
    //时间
    public GameObject SendArmyTime;
    /// <summary>
    /// Holds the formatted march time from GetSendTime; it is only visible in send mode.
    /// </summary>
    public UILabel SemdArmyTimeLabel;
    //收到的编队数据
    S2CWarShipFormation FprmationInfo;
    //出征界面的引用
    WorldArmSendFormationUI SendFormationUI;
    //海盗速度降低
    int PirateSpeed;
    //舰船输入
    [HideInInspector]
    public DockSelectShipNum SelectShipNum;
    //编队ID
    public int FormationID;
    //编队索引
    public int Index;
    //左右键
    public GameObject ArrowBtns;
    //SVScrollview
    public UIScrollView ArrowScrollview;
    //当前ACProdid
    private int ACProduceID = 0;
    //状态
    public int State = 0;
    //自动按钮状态
    bool ClickAutoBtn = false;
    //总数
    int All = 0;
    //当前AC
    S2CAirCraftCarrier ThsiAC;
    //是否有支援部队
    [HideInInspector]
    public bool HaveReliefTroops = false;
    //是否是发出部队过来的
    public bool SendArmy;
    //自动按钮
    bool isCut = false;
    //是否移动状态
    public bool IsMarching;
    //选中航母index
    Dictionary<int, GameObject> Children = new Dictionary<int, GameObject>();

    /// <summary>
    /// Set by InitLeftRightBtns so that the first list entry hides Left, the last hides Right, and
    /// both are hidden in states 4 and 5 or when there is at most one entry.
    /// </summary>
    public GameObject LeftBtn, RightBtn;
    /// <summary>
    /// Its centeredObject is the carrier entry the player is looking at. Many methods read that
    /// entry's DockChooseACList.Index and compare it with FormationACIndex, so most handlers expect
    /// an entry to be centred.
    /// </summary>
    public UICenterOnChild CenterOnChild;
    public SpringPanel ACSpringPanel;
    /// <summary>
    /// FormationACIndex is the Children key of the carrier assigned to this formation, or 0 when
    /// none. FristACIndex is 0 while the "no carrier" entry exists and 1 otherwise. LastACIndex
    /// equals the carrier count, which is also the highest key.
    /// </summary>
    int FormationACIndex, FristACIndex, LastACIndex;
    /// <summary>
    /// List entry prefab loaded once in Awake; AddAC instantiates one copy per carrier plus the
    /// optional key-0 entry.
    /// </summary>
    GameObject Child;
    //飞机索敌名字
    string FormationNumTip;

    /// <summary>
    /// True after each OnEnable, so the first AddAC scrolls to the formation's carrier through
    /// InitPosition; later AddAC calls only rescan which entry holds this formation.
    /// </summary>
    bool RefreshACOredr = true;

    /// <summary>
    /// These three sprites are tinted by SetAcNameAndQuality for carrier quality 2, 3, 4 or 5; any
    /// other quality leaves the colours from the previous carrier.
    /// </summary>
    public UISprite CVPinZhiDi;
    public UISprite CVPinZhiBgXiao1;
    public UISprite CVPinZhiBgXiao2;
    public UILabel ACName;
    /// <summary>
    /// Hidden in Awake. SetAcNameAndQuality sets its sprite name from the carrier's formationId, so
    /// formation 2 gives "TY-biandui_2".
    /// </summary>
    public UISprite Nember;
    /// <summary>
    /// Filled by DockMgr.GetState from the displayed carrier's own state, with formation id 0
    /// passed.
    /// </summary>
    public UILabel ACstate;

    /// <summary>
    /// Runs once before OnEnable and Start. It caches prefabs and tip texts and creates
    /// currentPlaneDic, which Start and SetPlaneGrid both depend on.
    /// </summary>
    void Awake() {
        // Later instances overwrite the static reference, and OnDestroy clears it.
        instatnce = this;
        if (starSprPrefab == null) {
            starSprPrefab = GameAssetCache.LoadPrefab("Prefabs/Factory/AirPlaneStarspr") as GameObject;
        }
        // The prefab is kept in Child and instantiated for each carrier entry by AddAC.
        Child = GameAssetCache.LoadPrefab("Prefabs/Dock/DockChooseACList") as GameObject;
        // The five count tips are looked up once; SetFormationNumColor chooses one into
        // FormationNumTip.
        NumTip1 = ExlDataMgr.GetText(2134);
        NumTip2 = ExlDataMgr.GetText(2135);
        NumTip3 = ExlDataMgr.GetText(2136);
        NumTip4 = ExlDataMgr.GetText(2137);
        NumTip5 = ExlDataMgr.GetText(2138);
        // The march time row stays hidden until InitFormationInfo runs with SendArmy true.
        SendArmyTime.SetActive(false);
        // Start later adds empty plane records for grids 1 to 3 to this dictionary.
        currentPlaneDic = new Dictionary<int, PBPlaneInfo>();
        this.Nember.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only acts when the player has exactly one formation. RoleData entry 114 equal to 1 turns the
    /// first peace time flag on and asks the server about it; any other value clears the flag.
    /// InitFormationInfo calls this last, so the flag affects the next redraw.
    /// </summary>
    void InitStart() {
        if (Game.DockMgr.WarShipFormation.Count == 1) {
            if (Singleton<Game>.Instance.RoleData[114] == 1) {
                GameSendMsg.C2SIsFristPeaceTime();
                DockUI.IsFristPeaceTime = true;
            } else {
                DockUI.IsFristPeaceTime = false;
            }
        }
    }

    /// <summary>
    /// Static handle to the live panel: set in Awake, cleared in OnDestroy, null while no panel
    /// exists.
    /// </summary>
    static public DockFormationInfo instatnce = null;
    void OnDestroy() {
        instatnce = null;
    }

    /// <summary>
    /// Clears the per-opening flags and subscribes to every game event the panel reacts to. Each
    /// subscription has a matching removal in OnDisable, so a hidden panel gets no callbacks.
    /// PrepareFormation listens to two events and GetsupportArmy to two.
    /// </summary>
    void OnEnable() {
       
        // State is reset here and replaced with the server state by the next InitFormationInfo.
        State = 0;
       
        RefreshACOredr = true;
        ClickAutoBtn = false;
        HaveReliefTroops = false;
        SendArmy = false;
        isCut = false;
        IsMarching = false;
        // Stays -1 until InitCurrentAC reads the centred entry; the plane buttons pass this id to
        // the deploy panel.
        curCVProduceId = -1;
        Singleton<Game>.Instance.OneFormation += UpdateOneFormation;
        Singleton<Game>.Instance.GetSupportArmy += GetsupportArmy;
        Singleton<Game>.Instance.OneFormationState += FormationChangState;
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent += UpdateCV;

        Singleton<Game>.Instance.GetAlertFormation += UpdateFprmation;
        Singleton<Game>.Instance.GetPrepareFormation += PrepareFormation;
        Singleton<Game>.Instance.RoleBoostsUpdateTo += PrepareFormation;
        Singleton<Game>.Instance.GetReinforcesArmy += GetsupportArmy;
        // When centring ends, InitCurrentAC refreshes the arrows, buttons and plane target, and
        // OnFinish stops the delayed plane button timer in Update.
        CenterOnChild.onFinished += InitCurrentAC;
        CenterOnChild.onFinished += OnFinish;

        Singleton<Game>.Instance.IsFristPeaceTime += FristPeaceTime;



        // Restores the controls that SetBtnsFalse may have hidden for a travelling formation.
        OkBtn.gameObject.SetActive(true);
        AutoBtn.gameObject.SetActive(true);
        ArrowBtns.SetActive(true);
        ArrowScrollview.enabled = true;
    }

    /// <summary>
    /// Mirrors every subscription made in OnEnable, then returns the panel from the plane view to
    /// the ship view.
    /// </summary>
    void OnDisable() {

        Singleton<Game>.Instance.OneFormation -= UpdateOneFormation;
        Singleton<Game>.Instance.GetSupportArmy -= GetsupportArmy;
        Singleton<Game>.Instance.OneFormationState -= FormationChangState;
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= UpdateCV;

        Singleton<Game>.Instance.GetAlertFormation -= UpdateFprmation;
        Singleton<Game>.Instance.GetPrepareFormation -= PrepareFormation;
        Singleton<Game>.Instance.RoleBoostsUpdateTo -= PrepareFormation;
        Singleton<Game>.Instance.GetReinforcesArmy -= GetsupportArmy;

        CenterOnChild.onFinished -= InitCurrentAC;
        CenterOnChild.onFinished -= OnFinish;

        Singleton<Game>.Instance.IsFristPeaceTime -= FristPeaceTime;



        ResetAirObj();
    }

    /// <summary>
    /// Handles the first peace time event, only with a single formation and only in send mode. A
    /// positive index with the dock below the config level sets peace time mode: the state button
    /// and alert marker are hidden and the alert title is set. Any other case clears peace time and
    /// shows the button and marker.
    /// </summary>
    void FristPeaceTime(int index) {
        if (Game.DockMgr.WarShipFormation.Count == 1) {
            if (SendArmy) {//出兵
                // Example: index 1, dock level 3 and a config value of 5 take the peace time
                // branch; the same index with dock level 5 takes the other branch.
                if (index > 0 && Game.CityMgr.BuildLevel(BuildingType.Dock) < int.Parse(ExlField_GameConfig.GetArg2(79).ToString())) {
                    DockUI.IsFristPeaceTime = true;
                    ChangStateBtn.SetActive(false);
                    StateLabel.gameObject.transform.localPosition = PositioCenter;
                    IsAlertObj.SetActive(false);
                    AlertTitle.text = ExlDataMgr.GetText(2142);
                } else {
                    DockUI.IsFristPeaceTime = false;
                    ChangStateBtn.SetActive(true);
                    StateLabel.gameObject.transform.localPosition = PositioUP;
                    IsAlertObj.SetActive(true);
                }
            }

        }
    }

    #region  AC

    /// <summary>
    /// When the centred entry is not the formation's carrier, asks for confirmation: OK runs
    /// CloseUIWindow2 to apply the change and Cancel closes. Entry 0, which means no carrier, gets
    /// its own text and OK label. When the centred entry already is the formation's carrier, the
    /// window closes at once.
    /// </summary>
    public void CloseUIWindow() {
        if (ChangeCV()) {
            MessageCase message = new MessageCase();
            if (CenterOnChild.centeredObject != null && CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index == 0) {
                message.Show(
                 ExlDataMgr.GetText(2112)
                 , WorldUIMain.Instance.CenterCityUI
                     , new MessageCase.OnOK(CloseUIWindow2)
                 , new MessageCase.OnCancel(CloseUIWindow3)
                     , null, null, ExlDataMgr.GetText(2161));
            } else {
                message.Show(
              ExlDataMgr.GetText(2111)
              , WorldUIMain.Instance.CenterCityUI
                  , new MessageCase.OnOK(CloseUIWindow2)
              , new MessageCase.OnCancel(CloseUIWindow3)
                  , null, null, ExlDataMgr.GetText(2129));
            }
        } else {
            WorldUIMain.Instance.CloseWindowsBase(null);
        }
    }

    /// <summary>
    /// Goes through IfSendArmy only while OK is enabled, so a carrier change the OK rules forbid is
    /// not sent; otherwise it pushes message -120018 and stays open.
    /// </summary>
    void CloseUIWindow2(object obj) {

        if (OkBtn.isEnabled) {
            IfSendArmy();

        } else {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120018);
        }

    }

    void CloseUIWindow3(object obj) {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
    #endregion

    /// <summary>
    /// Handler for carrier info updates. It redraws with the refreshed record of the carrier whose
    /// stats are shown (ACProduceID), then redraws the plane slots of the centred carrier. If no
    /// listed carrier matches ACProduceID, for example the -999 marker, AddAC is skipped.
    /// </summary>
    void UpdateCV(S2CAirCraftCarrier info) {
        foreach (S2CAirCraftCarrier AC in Game.CVMgr.CVInfoList) {
            if (AC.produceId == ACProduceID) {
                AddAC(AC);
                break;
            }
        }
        OnPlanChanged(info);
    }
    /// <summary>
    /// //警报舰队
    /// </summary>
    void AlertFormationID() {
        // Starts from the default layout (button shown, alert marker hidden, title shown) and then
        // overrides it per case, so every branch leaves a consistent layout.
        ChangStateBtn.SetActive(true);
        StateLabel.gameObject.transform.localPosition = PositioUP;
        IsAlertObj.SetActive(false);
        Title.transform.parent.gameObject.SetActive(true);
        SetFormationNumColor();
        // State 0 hides the state button and centres the label; the other states depend on whether
        // this is the alert formation.
        if (State == 0) {
            ChangStateBtn.SetActive(false);
            StateLabel.gameObject.transform.localPosition = PositioCenter;
        } else {
            // Not the alert formation, or in peace time: the button is enabled with text 2139, but
            // peace time still hides it.
            if (FormationID != Game.DockMgr.AlertFormationID || DockUI.IsFristPeaceTime) {
                ChangStateBtn.GetComponent<UIButton>().isEnabled = true;
                ChangStateLabel.text = ExlDataMgr.GetText(2139);
                if (DockUI.IsFristPeaceTime) {
                    ChangStateBtn.SetActive(false);
                    StateLabel.gameObject.transform.localPosition = PositioCenter;
                } else {
                    ChangStateBtn.SetActive(true);
                    StateLabel.gameObject.transform.localPosition = PositioUP;
                }
            } else {
                // This panel shows the alert formation outside peace time: the alert marker
                // replaces the title and the button is disabled with text 2140.
                IsAlertObj.SetActive(true);
                Title.transform.parent.gameObject.SetActive(false);
                ChangStateBtn.GetComponent<UIButton>().isEnabled = false;
                ChangStateLabel.text = ExlDataMgr.GetText(2140);
            }
        }
    }

    /// <summary>
    /// Redraws only when this panel shows the alert formation, since only the alert formation's
    /// count line adds prepared ships and boost totals.
    /// </summary>
    void PrepareFormation() {
        if (FormationID == Game.DockMgr.AlertFormationID) {
            UpdateFprmation();
        }
    }

    /// <summary>
    /// Rebuilds the carrier order, then redraws from the stored FprmationInfo with the current
    /// flags, so the data is the last record received and not a new one.
    /// </summary>
    void UpdateFprmation() {
        CityOutSortMgr.Instance.InitCV();
        InitFormationInfo(FprmationInfo, FormationID, SendArmy, IsMarching, Index);
    }

    /// <summary>
    /// Closes the loading overlay that ClickAutoAdd opens for any formation update, but redraws
    /// only when the update belongs to this formation.
    /// </summary>
    void UpdateOneFormation(S2CWarShipFormation info) {
        LittleLoading.Close();
        CityOutSortMgr.Instance.InitCV();
        if (info.formationId == FormationID) {
            InitFormationInfo(info, FormationID, SendArmy, IsMarching, Index);
        }
    }

    /// <summary>
    /// Redraws from the stored record; the support and reinforcement totals that
    /// SetFormationNumColor reads from DockMgr are what change.
    /// </summary>
    void GetsupportArmy() {
        InitFormationInfo(FprmationInfo, FormationID, SendArmy, IsMarching, Index);
    }

    /// <summary>
    /// Ignores the payload and looks this formation up again in DockMgr.WarShipFormation, redrawing
    /// from that fresh record.
    /// </summary>
    void FormationChangState(PBIntKeyValue info) {
        foreach (S2CWarShipFormation SINFO in Game.DockMgr.WarShipFormation) {
            if (SINFO.formationId == FormationID) {
                InitFormationInfo(SINFO, FormationID, SendArmy, IsMarching, Index);
            }
        }

    }

    /// <summary>
    /// Hides OK, Auto and the arrows and locks the arrow scroll in states 4 and 5; any other state
    /// restores them.
    /// </summary>
    public void SetBtnsFalse() {
        if (State == 4 || State == 5) {
            OkBtn.gameObject.SetActive(false);
            AutoBtn.gameObject.SetActive(false);
            ArrowBtns.SetActive(false);
            ArrowScrollview.enabled = false;
        } else {
            OkBtn.gameObject.SetActive(true);
            AutoBtn.gameObject.SetActive(true);
            ArrowBtns.SetActive(true);
            ArrowScrollview.enabled = true;
        }
    }

    public void setSpeedNum(float Speed) {
    }

    /// <summary>
    /// Target tile of the march; -1 until InitSendArmy or InitRallySendArmy sets it. The march type
    /// defaults to AttackLand.
    /// </summary>
    int xIndex = -1, yIndex = -1, pirateID = 0;
    WorldMarchEnum type = WorldMarchEnum.AttackLand;

    /// <summary>
    /// Maps the target record to a march type. A null record means occupying empty land. A throne
    /// target is only valid when pirate data exists for its unit, and otherwise the method returns
    /// before changing type or the owner ids. Resource types in the RES to GOLD range become an
    /// attack or an occupation according to the attack flag. Any other type keeps the previous
    /// type. x and y are stored as given, while the rally variant converts the land point first.
    /// </summary>
    public void InitSendArmy(PBRss rss, int x, int y, int pirateid = 0, bool attack = false) {
        xIndex = x;
        yIndex = y;
        pirateID = pirateid;
        if (rss == null) {
            type = WorldMarchEnum.OccupyLand;
        } else {
            if (rss.type == (int)(RssType.CITY)) {
                type = WorldMarchEnum.AttackCity;
            } else if (rss.type == (int)(RssType.QIJI)) {
                type = WorldMarchEnum.QijiRally;
            } else if (rss.type == (int)(RssType.NEW_LW)) {
                type = WorldMarchEnum.LittleWonder;
            } else if (rss.type == (int)(RssType.LAND)) {
                type = WorldMarchEnum.AttackLand;
            } else if (rss.type == (int)RssType.THRONE) {
                WorldUnit unit = World.TransformLandToUnit(rss.point.x, rss.point.y);
                PirateData data = Game.PirateMgr.GetADictionary(string.Concat("Pirate", unit.x, unit.y));
                if (data == null) {
                    return;
                }
                // Pirate id from level and count, for example level 3 with num 2 gives 3 + 2 × 21
                // = 45.
                pirateID = data.Level + data.num * 21;
                type = WorldMarchEnum.PVEAttack;
            } else if (rss.type >= (int)RssType.RES && rss.type <= (int)RssType.GOLD) {
                if (attack) {
                    type = WorldMarchEnum.AttackRes;
                } else {
                    type = WorldMarchEnum.OccupyRes;
                }

            }
        }
        // Owner ids of the target, later passed to C2SMarch for most march types; a null record
        // keeps the previous values.
        if (rss != null) {
            roleId = rss.roleId;
            userId = rss.userId;
        }

    }

    /// <summary>
    /// Rally wait time, passed to C2SMarch only for rally types.
    /// </summary>
    int RallyTime;

    /// <summary>
    /// Rally setup: the land point of rss is converted to world unit coordinates, so rss must not
    /// be null. For PVERally the pirate id is rebuilt from pirate data when present and otherwise
    /// stays as passed.
    /// </summary>
    public void InitRallySendArmy(PBRss rss, int time, WorldMarchEnum type, int pirateid = 0) {
        WorldUnit unit = World.TransformLandToUnit(rss.point.x, rss.point.y);
        xIndex = unit.x;
        yIndex = unit.y;
        pirateID = pirateid;
        this.type = type;
        RallyTime = time;
        roleId = rss.roleId;
        userId = rss.userId;

        if (type == WorldMarchEnum.PVERally) {
            PirateData data = Game.PirateMgr.GetADictionary(string.Concat("Pirate", xIndex, yIndex));
            if (data != null) {
                pirateID = data.Level + data.num * 21;
            }
        }
    }

    /// <summary>
    /// Sends the march for the current type. Occupy-land and little-wonder marches send -1 for both
    /// owner ids. A PVE attack during guide 11, when the guide reports it is ready to exit, goes to
    /// the guide instead of the server. Rallies other than Qiji need an alliance, and the Qiji
    /// rally targets World.QijiPositionUnit. Every path ends by closing all windows, including the
    /// one that only shows the alliance error.
    /// </summary>
    public void OnMarchGo() {
        if (type == WorldMarchEnum.OccupyLand) {
            GameSendMsg.C2SMarch(type, xIndex, yIndex, -1, -1, FormationID, pirateID);
        } else if (type == WorldMarchEnum.LittleWonder) {
            GameSendMsg.C2SMarch(type, xIndex, yIndex, -1, -1, FormationID, pirateID);
        } else if (type == WorldMarchEnum.PVEAttack) {
            if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 11 && UIGuideMgr.Instance.ISGuideforExit()) {
                UIGuideMgr.Instance.PrePareToSendArmy(xIndex, yIndex);
            } else {
                GameSendMsg.C2SMarch(type, xIndex, yIndex, -1, -1, FormationID, pirateID);
            }
        } else if (type == WorldMarchEnum.QijiRally || type == WorldMarchEnum.PVERally || type == WorldMarchEnum.CityRally) {
            if (!Game.AlliancesMgr.AllianceState && type != WorldMarchEnum.QijiRally) {
                ErrorBox.InitErrorBox(ExlDataMgr.GetText(204));
            } else if (type == WorldMarchEnum.QijiRally) {
                GameSendMsg.C2SMarch(type, World.QijiPositionUnit.x, World.QijiPositionUnit.y, roleId, userId, FormationID, pirateID, null, RallyTime);
            } else {
                GameSendMsg.C2SMarch(type, xIndex, yIndex, roleId, userId, FormationID, pirateID, null, RallyTime);
            }
        } else {
            GameSendMsg.C2SMarch(type, xIndex, yIndex, roleId, userId, FormationID, pirateID);
        }
        WorldUIMain.Instance.CloseAllWindows();
    }

    /// <summary>
    /// Returns false for resource occupation, checked on both the parent send UI's type and this
    /// panel's own type, and true for everything else; IfSendArmy warns about empty plane slots
    /// only when this is true.
    /// </summary>
    bool ISAttack() {
        GameDebug.Log("type : " + type, "MyDebug=");
        if (SendFormationUI != null && SendFormationUI.type == WorldMarchEnum.OccupyRes) {
            return false;
        }
        if (type == WorldMarchEnum.OccupyRes) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Owner ids of the march target, copied from the map record by the Init*SendArmy methods.
    /// </summary>
    long roleId;
    long userId;

    /// <summary>
    /// 根据编队ID初始化界面数据
    /// </summary>
    public void InitFormationInfo(S2CWarShipFormation info, int formationID, bool SendArmy = false, bool IsMarching = false, int index = -1) {

        // The parameters shadow the fields of the same names, so "this." is needed to store them.
        this.SendArmy = SendArmy;

        this.IsMarching = IsMarching;

        FormationID = formationID;

        // An explicit index wins. With -1 the stored Index is kept unless it is 0 or less; for
        // example, a first open with index -1 looks the index up from the formation id.
        if (index != -1) {
            Index = index;
        } else if (Index <= 0) {
            Index = Game.DockMgr.GetIndexByFormationID(formationID);
        }
        //title
        if (!SendArmy) {
            Title.text = ExlDataMgr.GetText(2141);
        } else {
            Title.text = ExlDataMgr.GetText(2142);
        }

        // Peace time hides the state button; otherwise the alert title is reset and the button
        // shown. AlertFormationID below can still override both.
        if (DockUI.IsFristPeaceTime) {
            ChangStateBtn.SetActive(false);
            StateLabel.gameObject.transform.localPosition = PositioCenter;
        } else {
            AlertTitle.text = ExlDataMgr.GetText(2144);
            ChangStateBtn.SetActive(true);
            StateLabel.gameObject.transform.localPosition = PositioUP;
        }



        // The record and State must be stored before SetState, AlertFormationID and AddAC, since
        // all three read them. SetNumAll runs again inside AddAC once the carrier is known.
        FprmationInfo = info;
        State = info.state;

        SetState();
        AlertFormationID();
        // airCraft of 0 or less means no carrier, so AddAC adds the key-0 "no carrier" entry. An
        // id missing from CVInfoList skips AddAC, which leaves the previous carrier data in place.
        if (info.airCraft <= 0) {
            AddAC();
        } else {
            foreach (S2CAirCraftCarrier AC in Game.CVMgr.CVInfoList) {
                if (AC.produceId == info.airCraft) {
                    AddAC(AC);
                    break;
                }
            }
        }



        // The first pass resets every slot to empty and tags it with the formation id. The second
        // fills the slots whose GridID matches a server gridId, so slots absent from the record
        // stay empty.
        if (FprmationInfo.ship != null) {
            for (int i = 0; i < FormationShips.Length; i++) {
                FormationShips[i].InitFormationID(formationID);
                FormationShips[i].InitShip(null, All);
            }
            for (int i = 0; i < FormationShips.Length; i++) {
                foreach (S2CGridWarShip Info in info.ship) {
                    if (FormationShips[i].GridID == Info.gridId) {
                        FormationShips[i].InitShip(Info, All);
                    }
                }
            }
        }

        // Pending slot edits are dropped on every redraw; the shown counts then come from the
        // server record alone.
        ShipList.Clear();
        SetFormationNumColor();

        // In send mode the march time is shown. During guide 11 with a pirate target it is capped
        // at config value 92.
        if (SendArmy) {
            SendArmyTime.SetActive(true);
            int time = GetSendTime();
            if (UIGuideMgr.gettype() &&
 UIGuideMgr.Instance != null
                && UIGuideMgr.Instance.GuideId == 11 && time > int.Parse(ExlField_GameConfig.GetArg1(92)) && pirateID > 0) {
                time = int.Parse(ExlField_GameConfig.GetArg1(92));
            }
            SemdArmyTimeLabel.text = DateTimeExtend.ToSmartTimeFormatString(time);
        } else {
            SendArmyTime.SetActive(false);
        }

        // Called last, so a change to the peace time flag only shows on the next redraw.
        InitStart();
    }

    /// <summary>
    /// Travel time from the player's city, converted to world units, to the target. Coordinates
    /// come from the parent send UI when one is set and from this panel's own target otherwise. The
    /// speed is ACSpeed multiplied by config value 17, and the result is truncated to whole units.
    /// </summary>
    public int GetSendTime() {
        if (SendFormationUI != null) {
            WorldUnit Currentworldunit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x,
                                                                   Singleton<Game>.Instance.ClientRoleInfo.point.y);

            return (int)WorldMarchMgr.GetMoveTotalTime(new Vector2(Currentworldunit.x, Currentworldunit.y),
                new Vector2(SendFormationUI.xIndex, SendFormationUI.yIndex), ACSpeed * float.Parse(ExlField_GameConfig.GetArg2(17)));
        } else {
            WorldUnit Currentworldunit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x,
                                                                   Singleton<Game>.Instance.ClientRoleInfo.point.y);

            return (int)WorldMarchMgr.GetMoveTotalTime(new Vector2(Currentworldunit.x, Currentworldunit.y),
                new Vector2(xIndex, yIndex), ACSpeed * float.Parse(ExlField_GameConfig.GetArg2(17)));
        }

    }

    /// <summary>
    /// Stores the send window that owns this panel; GetSendTime, ISAttack and the march paths then
    /// use its target and march method.
    /// </summary>
    public void SendParent(WorldArmSendFormationUI SendFormationUI) {
        this.SendFormationUI = SendFormationUI;
    }

    /// <summary>
    /// Pending slot edits keyed by grid id. An entry here replaces the server record's slot in the
    /// counts and in the save request; the dictionary is cleared on each redraw and on auto add or
    /// cut.
    /// </summary>
    Dictionary<int, S2CTroopInfo> ShipList = new Dictionary<int, S2CTroopInfo>();

    /// <summary>
    /// num -999 means "as many as possible": everything of that type available for this grid,
    /// capped at All / 6 because All is six times the per-slot capacity. Example: All 600 and 150
    /// available gives 100. An existing entry for the grid is replaced, and with ChangeNum the
    /// first slot with that GridID redraws its icon and number.
    /// </summary>
    public void AddShipList(int gridid, int ShipId, int num = -999, bool ChangeNum = true) {
        if (num == -999) {
            num = GetAllNumByID(ShipId, gridid);
            if (num > All / 6) {
                num = All / 6;
            }
        }
        if (ShipList.ContainsKey(gridid)) {
            ShipList.Remove(gridid);
        }
        S2CTroopInfo info = new S2CTroopInfo();
        info.id = ShipId;
        info.count = num;
        ShipList.Add(gridid, info);
        if (ChangeNum) {
            for (int i = 0; i < FormationShips.Length; i++) {
                if (FormationShips[i].GridID == gridid) {
                    FormationShips[i].InitNumAndIcon(ShipId, num, All);
                    break;
                }
            }
        }
        SetFormationNumColor();
    }

    /// <summary>
    /// Runs only when the formation's own carrier is centred (see SetAutoBtn). It enables or
    /// disables Auto and OK by state and picks the Auto label. It switches Auto to cut mode when
    /// the player has not pressed it and every slot is already full.
    /// </summary>
    void SetAutoBtn2() {
        if (!ClickAutoBtn) {
            AutoBtnLabel.text = ExlDataMgr.GetText(2145);
            isCut = false;
        }
        // In states 0, 4 and 5 both buttons are disabled and greyed; the other states enable both
        // before the label logic.
        if (State == 4 || State == 5 || State == 0) {
            AutoBtn.isEnabled = false;
            AutoBtnLabel.color = Gray;
            OkBtn.isEnabled = false;
            OkBtnLabel.color = Gray;
        } else {
            AutoBtn.isEnabled = true;
            AutoBtnLabel.color = Color.white;
            OkBtn.isEnabled = true;
            OkBtnLabel.color = Color.white;
            // During guides 10, 11, 13, 28 and 39 the button always shows the add text and never
            // enters cut mode.
            if (UIGuideMgr.gettype()) {
                if (UIGuideMgr.Instance.GuideId == 10 || UIGuideMgr.Instance.GuideId == 11
                    || UIGuideMgr.Instance.GuideId == 13 || UIGuideMgr.Instance.GuideId == 28 || UIGuideMgr.Instance.GuideId == 39) {
                    AutoBtnLabel.text = ExlDataMgr.GetText(2145);
                    isCut = false;
                    return;
                }
            }
            // The cut label stays once isCut is set. Otherwise the add label is shown, and any
            // slot that is not full returns early so the button stays in add mode.
            if (isCut) {
                AutoBtnLabel.text = ExlDataMgr.GetText(2146);
            } else {
                AutoBtnLabel.text = ExlDataMgr.GetText(2145);
                if (!ClickAutoBtn) {
                    for (int i = 0; i < FormationShips.Length; i++) {
                        if (!FormationShips[i].Full) {
                            return;
                        }
                    }
                    isCut = true;
                    AutoBtnLabel.text = ExlDataMgr.GetText(2146);
                }

            }
        }
    }

    /// <summary>
    /// Disables Auto while a different carrier entry is centred and defers to SetAutoBtn2
    /// otherwise; with nothing centred the button is left unchanged.
    /// </summary>
    void SetAutoBtn() {
        if (CenterOnChild.centeredObject != null) {
            if (CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index != FormationACIndex) {
                AutoBtn.isEnabled = false;
                AutoBtnLabel.color = Gray;
            } else {
                SetAutoBtn2();
            }
        }

    }

    //AC List
    void AddAC(S2CAirCraftCarrier AC = null) {
        // repartent records whether any entry was created, so the grid is only repositioned when
        // entries were added.
        GameObject obj = null;
        int index = 0;
        bool repartent = false;
        // Key 0 is the "no carrier" entry. It is created only when no carrier is given and it is
        // absent, and destroyed when a carrier is given and it exists.
        if (!Children.ContainsKey(0)) {
            if (AC == null) {
                repartent = true;
                obj = NGUITools.AddChild(ACPartent.gameObject, Child);
                // Removing UICenterOnClick stops a tap on an entry from centring it, so only
                // scrolling and the arrow buttons change the centred carrier.
                var classs = obj.GetComponent<UICenterOnClick>();
                if (classs != null) {
                    GameObject.Destroy(classs);
                }
                obj.GetComponent<DockChooseACList>().InitDockChooseACList(null, 0);
                Children.Add(index, obj);
                obj.name = "ACList00" + index;
            }
        } else {
            if (AC != null && Children.ContainsKey(0)) {
                GameObject temp = Children[0].gameObject;
                Children.Remove(0);
                GameObject.Destroy(temp);
            }
        }
        if (AC == null) {
            FristACIndex = 0;
        } else {
            FristACIndex = 1;
        }
        // Carrier entries take keys 1 to Count in CVInfoList order, so the last key equals the
        // list count.
        LastACIndex = Game.CVMgr.CVInfoList.Count;
        // FormationACIndex ends on the last carrier in the list whose formationId is this
        // formation.
        foreach (S2CAirCraftCarrier learn in Game.CVMgr.CVInfoList) {
            index++;
            if (learn.formationId == FormationID) {
                FormationACIndex = index;
            }
            if (!Children.ContainsKey(index)) {
                repartent = true;
                obj = NGUITools.AddChild(ACPartent.gameObject, Child);
                var classs = obj.GetComponent<UICenterOnClick>();
                if (classs != null) {
                    GameObject.Destroy(classs);

                }
                // Zero padding keeps alphabetical and numeric order the same: 7 gives ACList007,
                // 12 gives ACList012 and 105 gives ACList105.
                if (index < 10) {
                    obj.name = "ACList00" + index;
                }
                if (index < 100 && index >= 10) {
                    obj.name = "ACList0" + index;
                }
                if (index >= 100) {
                    obj.name = "ACList" + index;
                }

                Children.Add(index, obj);
            }
            // Every entry, new or existing, is refreshed with the current carrier data.
            if (Children.ContainsKey(index)) {
                Children[index].GetComponent<DockChooseACList>().InitDockChooseACList(learn, index);
            }

        }

        // Repositioning happens only when entries were added; refreshed entries keep their place.
        if (repartent) {
            ACPartent.Reposition();
        }

        // Turning the scroll view off and on again makes it run its enable handling after the grid
        // changed.
        SV.gameObject.SetActive(false);
        SV.gameObject.SetActive(true);

        InitLeftRightBtns();

        // The first call after OnEnable centres the formation's carrier 0.1 seconds later through
        // Invoke. Later calls only rescan the entries and refresh the OK text.
        if (RefreshACOredr) {
            RefreshACOredr = false;
            Invoke("InitPosition", 0.1f);
        } else {
            // The loop runs through i equal to Children.Count because keys can start at 1; with
            // three carriers and no key 0 the keys are 1 to 3 and Count is 3.
            for (int i = 0; i <= Children.Count; i++) {
                if (Children.ContainsKey(i)) {
                    if (Children[i].GetComponent<DockChooseACList>().ThsiAC != null && Children[i].GetComponent<DockChooseACList>().ThsiAC.formationId == FormationID) {
                        FormationACIndex = i;
                        SetOkBtnText();
                    }
                }
            }
        }

        // ThsiAC must be set before SetNumAll and SetLoadNum, which compute capacity and load from
        // it.
        ThsiAC = AC;
        SetNumAll();

        SetLoadNum();

        // A carrier in state 0 is handled like no carrier for speed: FormationACIndex becomes 0
        // and ACProduceID becomes -999, yet ThsiAC still refers to it.
        if (AC != null && AC.state != 0) {
            ACProduceID = AC.produceId;
            ExlRow acrow = ExlDataMgr.CVData.GetRowById(AC.infoId);
            if (acrow != null) {
                if (OkBtn.gameObject.activeSelf) {
                    // The pirate speed adjustment is read only when the target is a pirate.
                    // PirateSpeed is otherwise reset to zero.
                    if (SendFormationUI != null && SendFormationUI.pirateID > 0 || pirateID != 0) {
                        PirateSpeed = int.Parse(ExlField_GameConfig.GetArg1(87));
                    } else {
                        PirateSpeed = 0;
                    }
                    // Speed = (level speed + flat bonuses for ids 114 and 104 from carrier data,
                    // carrier skills and role boosts) × (10000 + percent bonuses for ids 214 and
                    // 204 + PirateSpeed) / 10000. Example: 100 + 20 = 120 and 1500 percent points
                    // give 120 × 11500 / 10000 = 138.
                    ACSpeed = ((float)(ExlField_CVData.GetSpeedRealValue(AC.infoId, AC.level) +
                        ExlField_CVData.GetAddBuffer(AC.infoId, 114) + Game.CVMgr.GetCVSkillAdd(AC.produceId, 114) +
                        ExlField_CVData.GetAddBuffer(AC.infoId, 104) + Game.CVMgr.GetCVSkillAdd(AC.produceId, 104) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(114) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(104)) *
                        (float)(10000 + ExlField_CVData.GetAddBuffer(AC.infoId, 214) + Game.CVMgr.GetCVSkillAdd(AC.produceId, 214)
                        + ExlField_CVData.GetAddBuffer(AC.infoId, 204) + Game.CVMgr.GetCVSkillAdd(AC.produceId, 204) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(214) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(204) + PirateSpeed) / 10000f);


                    // Truncation keeps the speed shown and the speed used for march time the same
                    // whole number.
                    ACSpeed = (int)ACSpeed;
                    SpeedNum.text = GameCoinUtil.ToQianFenHaoString((int)ACSpeed) + " " + ExlDataMgr.GetText(4901);
                }

                SetFormationNumColor();
            }
        } else {
            // Without a usable carrier, -999 marks that no carrier stats are shown, and the speed
            // is zeroed only while OK is visible.
            FormationACIndex = 0;
            ACProduceID = -999;
            if (OkBtn.gameObject.activeSelf) {
                ACSpeed = 0;
                SpeedNum.text = "0 " + ExlDataMgr.GetText(4901);
            }
        }

    }

    /// <summary>
    /// Ships of one type available to a slot: all of that type in the server record plus the
    /// barracks stock, minus what the other slots 4 to 9 hold. A pending edit counts for a slot
    /// when present and the server slot otherwise. DonotContainself also subtracts the slot itself.
    /// Example: 30 in grid 4 and 20 in grid 5 plus 100 in barracks gives 130 for grid 4. Prepared
    /// ships are then added unless the go-all-out case applies.
    /// </summary>
    public int GetAllNumByID(int shipid, int gridid, bool DonotContainself = false) {
        int num = 0;
        if (FprmationInfo != null) {
            if (FprmationInfo.ship != null) {
                foreach (S2CGridWarShip info in FprmationInfo.ship) {
                    if (info.warShipId == shipid) {
                        num = num + info.num;
                    }
                }
            }
        }
        foreach (S2CTroopInfo troopinfo in Game.BarrackMgr.BarrackInfo) {
            if (troopinfo.id == shipid) {
                num = num + troopinfo.count;
            }
        }
        for (int i = 4; i <= 9; i++) {
            if (i == gridid && !DonotContainself) {
                continue;
            }
            if (ShipList.ContainsKey(i)) {
                if (ShipList[i].id == shipid) {
                    num = num - ShipList[i].count;
                }
            } else {
                if (FprmationInfo != null) {
                    if (FprmationInfo.ship != null) {
                        foreach (S2CGridWarShip info in FprmationInfo.ship) {
                            if (info.warShipId == shipid && info.gridId == i) {
                                num = num - info.num;
                            }
                        }
                    }
                }
            }
        }
        // In the go-all-out case for a non-alert formation, while the player is attacked and the
        // alert formation is home, prepared ships are left out.
        if (Game.DockMgr.GetGoAllOut() && FormationID != Game.DockMgr.AlertFormationID && Game.DockMgr.SomeoneAttackMe && Game.DockMgr.IfAlertFormationAtHome(0)) {
            return num;
        } else {
            if (FprmationInfo != null) {
                if (FprmationInfo.ship != null) {
                    num = num + Game.DockMgr.GetAllPrepare(shipid);
                }
            }
        }
        return num;
    }

    //选择航母
    public void ClickCV() {
        // Opens the carrier picker and passes this panel, the record and the current carrier id,
        // or -9999 when no record is stored.
        ComponentBase obj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockSelectAC");
        DockSelectAC dockselectac = (DockSelectAC)obj;
        int cvnool = -9999;
        if (FprmationInfo != null) {
            cvnool = FprmationInfo.airCraft;
        }
        dockselectac.InitSelectAC(this, FprmationInfo, cvnool);
    }

    /// <summary>
    /// Marks the button as pressed so SetAutoBtn2 stops switching modes on its own. In cut mode it
    /// asks the server to cut the formation. In add mode it asks the server to fill it when CanAdd
    /// finds stock. Both requests show a loading overlay and drop pending edits.
    /// </summary>
    public void ClickAutoAdd() {
        ClickAutoBtn = true;
        // The cut request flips isCut back to add mode; the label is refreshed by the redraw that
        // follows.
        if (isCut) {
            GameSendMsg.C2SAutoCutFormation(FormationID);
            LittleLoading.Open(3.0f);
            ShipList.Clear();
            isCut = !isCut;
        } else {
            // With no stock the add request is skipped, with no message during guides 10, 13 and
            // 28. The mode still flips to cut and the label shows the cut text.
            if (CanAdd()) {
                GameSendMsg.C2SAutoAddFormation(FormationID);
                LittleLoading.Open(3.0f);
                ShipList.Clear();
            } else {
                if (UIGuideMgr.gettype() && (UIGuideMgr.Instance.GuideId == 10 || UIGuideMgr.Instance.GuideId == 13 || UIGuideMgr.Instance.GuideId == 28)) {

                } else {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-120023);
                }
            }
            isCut = !isCut;
            AutoBtnLabel.text = ExlDataMgr.GetText(2146);
        }
        // The guide is notified after either mode.
        Game.C2CGuide();
    }

    /// <summary>
    /// Send mode saves at once. Otherwise, when relief troops are present and a pending edit puts a
    /// different ship type into a slot that already holds ships, it asks for confirmation first;
    /// confirming goes through ClickAddOK2 to ClickAddOK3.
    /// </summary>
    public void ClickAddOK() {
        if (SendArmy) {
            ClickAddOK3();
            return;
        }
        if (FprmationInfo != null) {
            if (FprmationInfo.ship != null) {
                foreach (S2CGridWarShip info in FprmationInfo.ship) {
                    if (ShipList.ContainsKey(info.gridId) && ShipList[info.gridId].id != info.warShipId && ShipList[info.gridId].id > 0
                        && info.warShipId > 0 && ShipList[info.gridId].count > 0 && HaveReliefTroops) {
                        MessageCase message = new MessageCase();
                        message.Show(ExlDataMgr.GetText(2148)
                       , WorldUIMain.Instance.CenterCityUI
                       , new MessageCase.OnOK(ClickAddOK2)
                       , null
                       , null, null, "");
                        return;
                    }
                }
            }
        }

        ClickAddOK3();
    }

    /// <summary>
    /// True as soon as any ship type in the formation has prepared ships, unless the go-all-out
    /// case applies, or has barracks stock; an empty or missing record returns false.
    /// </summary>
    bool CanAdd() {
        if (FprmationInfo != null) {
            if (FprmationInfo.ship != null) {
                foreach (S2CGridWarShip info in FprmationInfo.ship) {
                    if (Game.DockMgr.GetGoAllOut() && FormationID != Game.DockMgr.AlertFormationID && Game.DockMgr.SomeoneAttackMe && Game.DockMgr.IfAlertFormationAtHome(0)) {

                    }
                    else {
                        if (Game.DockMgr.GetAllPrepare(info.warShipId) > 0) {
                            return true;
                        }
                    }
                    if (Game.BarrackMgr.GetShipNumById(info.warShipId) > 0) {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    void ClickAddOK2(object obj) {
        ClickAddOK3();
    }

    /// <summary>
    /// Sends the pending slot edits, then closes the number input panels if the picker is attached.
    /// </summary>
    public void ClickAddOK3() {
        ChangeShipInPrepareFormation();
        if (SelectShipNum != null) {
            SelectShipNum.CloseAllTwoPanel();
        }
    }

    /// <summary>
    /// Requires a centred entry. If it is the formation's carrier, send mode marches and other
    /// modes go to CloseUIWindow, which then closes directly. A different centred carrier goes to
    /// ChangeAC.
    /// </summary>
    public void IfSendArmy() {

        if (CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index == FormationACIndex) {

            if (SendArmy) {

                // Once the carrier base reaches config value 125, an attack from a carrier with an
                // empty plane slot, while the player owns any plane, needs confirmation before
                // marching.
                if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= int.Parse(ExlField_GameConfig.GetArg1(125))) {
                    if (HaveEmptAirInAC() && ISAttack()&&HaveEmptAir()) {

                        MessageCase message = new MessageCase();
                        message.Show(ExlDataMgr.GetText(2000243)
                       , WorldUIMain.Instance.CenterCityUI
                       , new MessageCase.OnOK(ConfirmToSendArmy)
                       , null
                       , null, null, "");
                        return;
                    }
                }


                // The parent send window marches when one is set; otherwise this panel marches and
                // notifies the guide.
                if (SendFormationUI != null) {
                    SendFormationUI.OnMarchGo();
                } else {
                    OnMarchGo();
                    Game.C2CGuide();
                }
            } else {
                CloseUIWindow();
            }

        } else {
            ChangeAC();
        }

    }

    /// <summary>
    /// Finds the formation's carrier by produce id and returns true on the first plane slot with no
    /// plane info or a produce id of 0 or less. A carrier with no slots, or no match, returns
    /// false.
    /// </summary>
    bool HaveEmptAirInAC() {
        if (FprmationInfo != null) {
            for (int i = 0; i < Game.CVMgr.CVInfoList.Count; i++) {
                if (FprmationInfo.airCraft == Game.CVMgr.CVInfoList[i].produceId) {
                    for (int j = 0; j < Game.CVMgr.CVInfoList[i].battlePlane.Count; j++) {
                        if (Game.CVMgr.CVInfoList[i].battlePlane[j].info == null || Game.CVMgr.CVInfoList[i].battlePlane[j].info.produce_id <= 0) {
                            return true;
                        }

                    }
                    break;
                }
            }
        }
        return false;
    }

    bool HaveEmptAir() {
        if (Game.AirPlaneMgr.AirPlaneList.Count>0) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Confirmation path of IfSendArmy; it marches the same way as the unconfirmed path.
    /// </summary>
    void ConfirmToSendArmy(object obj) {
        if (SendFormationUI != null) {
            SendFormationUI.OnMarchGo();
        } else {
            OnMarchGo();
            Game.C2CGuide();
        }
    }

    /// <summary>
    /// Checks the centred carrier in order, and the first matching case shows a message or
    /// confirmation and returns. Only a carrier that passes every check is assigned at once, after
    /// returning to the ship view.
    /// </summary>
    void ChangeAC() {
        DockChooseACList classs = CenterOnChild.centeredObject.GetComponent<DockChooseACList>();
        // Entry 0 removes the carrier. Other formations confirm first, while the alert formation
        // is refused with a message that depends on peace time.
        if (classs.Index == 0) {
            if (FprmationInfo.formationId != Game.DockMgr.AlertFormationID) {
                MessageCase message = new MessageCase();
                message.Show(ExlDataMgr.GetText(2163)
                , WorldUIMain.Instance.CenterCityUI
                , new MessageCase.OnOK(WillHaveNoAC)
                , null
                , null, null, ""); 
                return;
            }else{
                if(DockUI.IsFristPeaceTime){
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-127009);
                }else{
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-120016);
                }
                
                return;
            }
        } else if (classs.ThsiAC.state == 4 || classs.ThsiAC.state == 5) {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120018);
            return;
        } else if (classs.ThsiAC.formationId == Game.DockMgr.AlertFormationID && FprmationInfo.formationId != Game.DockMgr.AlertFormationID && ThsiAC == null) {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120017);
            return;
        } else if (classs.ThsiAC.state != 0 && classs.ThsiAC.state != 3 && FprmationInfo.formationId != classs.ThsiAC.formationId && ThsiAC == null) {
            MessageCase message = new MessageCase();
            message.Show(ExlDataMgr.GetText(2164)
                , WorldUIMain.Instance.CenterCityUI
                , new MessageCase.OnOK(ChangeCV)
                , null
                , null, null, ""); 
            return;
        } else if ((classs.ThsiAC.state == 3 && FprmationInfo.formationId != classs.ThsiAC.formationId && classs.ThsiAC.formationId == 0)) {
            MessageCase message = new MessageCase();
            message.Show(ExlDataMgr.GetText(2165)
                , WorldUIMain.Instance.CenterCityUI
                , new MessageCase.OnOK(ChangeCV)
                , null
                , null, null, "");
            return;
        } else if (classs.ThsiAC.state == 3 && FprmationInfo.formationId != classs.ThsiAC.formationId && classs.ThsiAC.formationId != 0) {
            MessageCase message = new MessageCase();
            message.Show(ExlDataMgr.GetText(2164)
                , WorldUIMain.Instance.CenterCityUI
                , new MessageCase.OnOK(RepairAC)
                , null
                , null, null, "");
            return;
        }
        ResetAirObj();
        GameSendMsg.C2SForMationAircraftCarrier(FormationID, CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThsiAC.produceId);

    }

    /// <summary>
    /// Second confirmation for a state-3 carrier taken from another formation; OK then runs
    /// ChangeCV.
    /// </summary>
    void RepairAC(object obj) {
        MessageCase message = new MessageCase();
        message.Show(ExlDataMgr.GetText(2165)
           , WorldUIMain.Instance.CenterCityUI
       , new MessageCase.OnOK(ChangeCV)
       , null
           , null, null, "");
    }

    /// <summary>
    /// Confirmation callback of the checks in ChangeAC. It sends the centred carrier, so the entry
    /// must still be centred when OK is pressed.
    /// </summary>
    void ChangeCV(object obj) {
        ResetAirObj();
        GameSendMsg.C2SForMationAircraftCarrier(FormationID, CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThsiAC.produceId);
    }

    /// <summary>
    /// Sends -1 as the carrier id to leave the formation without a carrier.
    /// </summary>
    void WillHaveNoAC(object obj) {
        ResetAirObj();
        GameSendMsg.C2SForMationAircraftCarrier(FormationID, -1);
    }

    /// <summary>
    /// Builds the save request from pending edits only, grid ids 1 to 9 in ascending order; slots
    /// without an edit are left out. An empty ShipList sends an empty list.
    /// </summary>
    public void ChangeShipInPrepareFormation() {
        List<C2SFormationWarshipArrange> list = new List<C2SFormationWarshipArrange>();
        for (int i = 1; i <= 9; i++) {
            if (ShipList.ContainsKey(i)) {
                C2SFormationWarshipArrange info = new C2SFormationWarshipArrange();
                info.gridId = i;
                info.warshipId = ShipList[i].id;
                info.num = ShipList[i].count;
                list.Add(info);
            }
        }
        GameSendMsg.C2SForMationWarShip(FormationID, list);
    }

    /// <summary>
    /// Finds the alert formation and this formation. When both have ship lists and no shared grid
    /// holds different ship types, the state changes at once. A mismatch, or a missing record or
    /// ship list, asks for confirmation first. The wording depends on whether reinforcements are
    /// present.
    /// </summary>
    public void ClickState() {

        S2CWarShipFormation AC = null, PrepareFormationINFO = null;
        foreach (S2CWarShipFormation SINFO in Game.DockMgr.WarShipFormation) {
            if (SINFO.formationId == Game.DockMgr.AlertFormationID) {
                AC = SINFO;
            }
            if (FprmationInfo != null) {
                if (SINFO.formationId == FprmationInfo.formationId) {
                    PrepareFormationINFO = SINFO;
                }
            }
        }
        if (AC != null && PrepareFormationINFO != null && AC.ship != null && PrepareFormationINFO.ship != null) {
            foreach (S2CGridWarShip AlertFormationInfo in AC.ship) {
                foreach (S2CGridWarShip PrepareFormationInfo in PrepareFormationINFO.ship) {
                    if (AlertFormationInfo.gridId == PrepareFormationInfo.gridId && AlertFormationInfo.warShipId != PrepareFormationInfo.warShipId) {
                        if (Game.DockMgr.GetAllReinforcesArmy(0) > 0) {
                            MessageCase message = new MessageCase();
                            message.Show(ExlDataMgr.GetText(2149)
                        , WorldUIMain.Instance.CenterCityUI
                        , new MessageCase.OnOK(ChangeState)
                        , null
                        , null, null, "");
                        } else {
                            MessageCase message = new MessageCase();
                            message.Show(ExlDataMgr.GetText(2150)
                        , WorldUIMain.Instance.CenterCityUI
                        , new MessageCase.OnOK(ChangeState)
                        , null
                        , null, null, ""); 
                        }
                        return;
                    }
                }
            }
            GameSendMsg.C2SChangFormationState(FormationID);
        } else {
            if (Game.DockMgr.GetAllReinforcesArmy(0) > 0) {
                MessageCase message = new MessageCase();
                message.Show(ExlDataMgr.GetText(2149)
                   , WorldUIMain.Instance.CenterCityUI
                   , new MessageCase.OnOK(ChangeState)
                   , null
                   , null, null, "");
            } else {
                MessageCase message = new MessageCase();
                message.Show(ExlDataMgr.GetText(2150)
                   , WorldUIMain.Instance.CenterCityUI
                   , new MessageCase.OnOK(ChangeState)
                   , null
                   , null, null, "");
            }
            return;
        }

    }

    void ChangeState(object obj) {
        GameSendMsg.C2SChangFormationState(FormationID);
    }

    /// <summary>
    /// Writes the state text, then recomputes the capacity, which is 0 in state 0.
    /// </summary>
    void SetState() {
        Game.DockMgr.GetState(State, FormationID, StateLabel);
        SetNumAll();
    }
    /// <summary>
    /// 设置总数
    /// </summary>
    void SetNumAll() {
        // Capacity is 0 without a carrier or in state 0, so the count shows "0/0".
        if (State == 0 || ThsiAC == null) {
            All = 0;
        } else {
            // Per-slot capacity = (level command + flat id 119 from carrier data and boosts) ×
            // (10000 + percent id 54) / 10000, in integer arithmetic, then × 6 slots. Example: 120
            // × 12500 / 10000 = 150, so All = 900; All is always a multiple of 6.
            All = ((ExlField_CVData.GetCommandRealValue(ThsiAC.infoId, ThsiAC.level) + ExlField_CVData.GetAddBuffer(ThsiAC.infoId, 119) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(119)) * (10000 + ExlField_CVData.GetAddBuffer(ThsiAC.infoId, 54)+ Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(54)) / 10000) * 6;
        }
    }

    /// <summary>
    /// Recomputes capacity, the Auto button, the count line and the tip together, and resets
    /// HaveReliefTroops, which only the reinforcement branch sets again. Several methods call it
    /// after changing slots or the carrier.
    /// </summary>
    void SetFormationNumColor() {
        HaveReliefTroops = false;
        SetNumAll();
        SetAutoBtn();
        if (State == 0 || ThsiAC == null) {//基地或补充中
            FormationNum.text = "[CEE9FF]0/0";
        } else {
            // Count = pending edits in slots 4 to 9 plus every server slot that has no pending
            // edit.
            int num = 0;
            for (int i = 4; i <= 9; i++) {
                if (ShipList.ContainsKey(i)) {
                    num = num + ShipList[i].count;
                }
            }
            if (FprmationInfo != null) {
                if (FprmationInfo.ship != null) {
                    foreach (S2CGridWarShip warships in FprmationInfo.ship) {
                        if (!ShipList.ContainsKey(warships.gridId)) {
                            num += warships.num;
                        }
                    }
                }
            }

            // Rally capacity is only shown as the extra capacity in the state 5 support branches.
            int rallyCapacity = Game.DockMgr.GetRallyCapacity(ThsiAC);

            string FormationNumText = string.Empty;
            string AllText = string.Empty;
            // Example: 80 of 120 gives "[FF5353]80[-]/[CEE9FF]120[-]"; a count of 120 or more uses
            // the light colour for both.
            if (num < All) {
                FormationNumText = Red + num + "[-]";
                AllText = "[CEE9FF]" + All.ToString() + "[-]";
            } else {
                FormationNumText = "[CEE9FF]" + num + "[-]";
                AllText = "[CEE9FF]" + All.ToString() + "[-]";
            }
            // The default tip is replaced by each branch that appends extras. The reinforcement
            // branch comes last, so its tip wins when it applies.
            FormationNumTip = NumTip1;
            if (FormationID == Game.DockMgr.AlertFormationID) {//警报编队
                // Outside states 4 and 5, and outside peace time, the alert formation adds
                // prepared ships to the count and boost 46 × 6 to the capacity.
                if (State != 4 && State != 5) {//不在途中
                    if (!DockUI.IsFristPeaceTime) {
                        FormationNumText += Green + "+" + Game.DockMgr.GetAllPrepare(0) + "[-]";
                        AllText += Green + "+" + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(46) * 6 + "[-]";
                        FormationNumTip = NumTip2;
                    }
                } else {//防御途中

                    // In state 5 the alert formation adds support ships and the rally capacity
                    // instead.
                    if (Game.DockMgr.AllSupportArmy(FormationID) > 0 && State == 5) {
                        FormationNumText += BlueText + "+" + Game.DockMgr.AllSupportArmy(FormationID) + "[-]";
                        AllText += BlueText + "+" + rallyCapacity + "[-]";
                        FormationNumTip = NumTip5;
                    }
                }

                // Reinforcements count in every state but 5 and set HaveReliefTroops, which
                // ClickAddOK checks before replacing ship types.
                if (Game.DockMgr.GetAllReinforcesArmy(0) > 0 && State != 5) {//驻防部队
                    HaveReliefTroops = true;
                    FormationNumText += BlueText + "+" + Game.DockMgr.GetAllReinforcesArmy(0) + "[-]";
                    AllText += BlueText + "+" + Game.DockMgr.GetReinforceALlNum(ThsiAC) + "[-]";
                    if ((State != 4 && State != 5) && !DockUI.IsFristPeaceTime) {
                        FormationNumTip = NumTip3;
                    } else {
                        FormationNumTip = NumTip4;
                    }
                }
            } else {
                // Other formations only show extras for support in state 5.
                if (Game.DockMgr.AllSupportArmy(FormationID) > 0 && State == 5) {
                    FormationNumText += BlueText + "+" + Game.DockMgr.AllSupportArmy(FormationID) + "[-]";
                    AllText += BlueText + "+" + rallyCapacity + "[-]";
                    FormationNumTip = NumTip5;
                }
            }
            FormationNum.text = FormationNumText + "/" + AllText;
            SetOkBtnText();
        }
    }

    /// <summary>
    /// Runs when centring finishes and needs a centred entry. It refreshes the arrows and buttons
    /// and records the centred carrier's produce id for the plane buttons. The no-carrier entry
    /// yields -99861, which disables plane selection.
    /// </summary>
    public void InitCurrentAC() {
        InitLeftRightBtns();
        SetAutoBtn();
        SetOkBtnText();

        var dockChooseAc = CenterOnChild.centeredObject.GetComponent<DockChooseACList>();
        curCVProduceId = (dockChooseAc.ThsiAC != null) ? dockChooseAc.ThsiAC.produceId : -99861;
        int plansLen = curCVProduceId == -99861 ? 0 : 1;
        SetBtnSelectPlanEnabled(plansLen != 0);
    }

    /// <summary>
    /// The OK label depends on the centred entry: the no-carrier entry while the formation has a
    /// carrier uses text 2161, the formation's own carrier uses the send or confirm text, and any
    /// other carrier uses text 2129. SetBtn then sets whether OK is enabled.
    /// </summary>
    void SetOkBtnText() {
        if (CenterOnChild.centeredObject != null) {
            if (CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index == 0 && FormationACIndex != 0) {
                OkBtnLabel.text = ExlDataMgr.GetText(2161);
                SetBtn();
                return;
            }
            if (CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index == FormationACIndex) {

                if (SendArmy) {
                    OkBtnLabel.text = ExlDataMgr.GetText(2143);
                } else {
                    OkBtnLabel.text = ExlDataMgr.GetText(17);
                }
            } else {
                OkBtnLabel.text = ExlDataMgr.GetText(2129);
            }
        }
        SetBtn();
    }

    /// <summary>
    /// True when the centred entry is not the formation's carrier; the centred entry must exist.
    /// </summary>
    public bool ChangeCV() {
        if (CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index == FormationACIndex) {
            return false;
        }
        return true;
    }

    void InitLeftRightBtns() {
        if (State == 4 || State == 5) {
            LeftBtn.SetActive(false);
            RightBtn.SetActive(false);
            return;
        }
        // With nothing centred the index is taken as 1. Example: carriers at keys 1 to 3 with key
        // 1 centred shows only Right.
        if (Children.Count > 1) {
            int index = 1;
            if (CenterOnChild.centeredObject != null) {
                index = CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index;
            }
            if (index == FristACIndex) {
                LeftBtn.SetActive(false);
                RightBtn.SetActive(true);
            } else if (index == LastACIndex) {
                LeftBtn.SetActive(true);
                RightBtn.SetActive(false);
            } else {
                LeftBtn.SetActive(true);
                RightBtn.SetActive(true);
            }
        } else {
            LeftBtn.SetActive(false);
            RightBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Moves one key left, or two when the key in between is missing. With nothing centred GetIndex
    /// gives -100 and nothing matches.
    /// </summary>
    public void ClickLeft() {
        int index = GetIndex();
        if (Children.ContainsKey(index - 1)) {
            CenterOnChild.CenterOn(Children[index - 1].transform);
        } else {
            if (Children.ContainsKey(index - 2)) {
                CenterOnChild.CenterOn(Children[index - 2].transform);
            }
        }
    }
    /// <summary>
    /// Moves one key right, or two when the key in between is missing.
    /// </summary>
    public void ClickRight() {
        int index = GetIndex();
        if (Children.ContainsKey(index + 1)) {
            CenterOnChild.CenterOn(Children[index + 1].transform);
        } else {
            if (Children.ContainsKey(index + 2)) {
                CenterOnChild.CenterOn(Children[index + 2].transform);
            }
        }
    }

    /// <summary>
    /// Centres the formation's carrier unless it is already centred; nothing happens when that key
    /// does not exist.
    /// </summary>
    void InitPosition() {

        if (Children.ContainsKey(FormationACIndex)) {
            if (CenterOnChild.centeredObject == null || (CenterOnChild.centeredObject != null && CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index != FormationACIndex)) {
                CenterOnChild.CenterOn(Children[FormationACIndex].transform);
            }
        }
    }

    /// <summary>
    /// Scans keys 0 through the grid's child count and returns the key whose entry is centred, or
    /// -100 when none is.
    /// </summary>
    int GetIndex() {
        for (int i = 0; i <= ACPartent.transform.childCount; i++) {
            if (Children.ContainsKey(i)) {
                if (Children[i] == CenterOnChild.centeredObject) {
                    return i;
                }
            }
        }
        return -100;
    }

    /// <summary>
    /// In send mode OK is disabled without a record, for a carrier in state 3, 4 or 5, for the
    /// no-carrier entry, or when the formation itself is in state 3 and its own carrier is centred.
    /// Outside send mode it only acts when the formation is in state 0; otherwise OK keeps what
    /// SetAutoBtn2 set.
    /// </summary>
    void SetBtn() {
        if (SendArmy) {
            if (CenterOnChild.centeredObject == null) {
                // With nothing centred the decision uses ThsiAC's state instead of the centred
                // entry.
                if (FprmationInfo == null || ThsiAC.state == 0 || ThsiAC.state == 3) {
                    OkBtn.isEnabled = false;
                    OkBtnLabel.color = Color.gray;
                } else {
                    OkBtn.isEnabled = true;
                    OkBtnLabel.color = Color.white;
                }
            } else {
                if (FprmationInfo == null || (FprmationInfo != null && FprmationInfo.state == 3 && CenterOnChild.centeredObject.GetComponent<DockChooseACList>().Index == FormationACIndex) || CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThsiAC == null || CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThsiAC.state == 3 || CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThsiAC.state == 4 || CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThsiAC.state == 5) {
                    OkBtn.isEnabled = false;
                    OkBtnLabel.color = Color.gray;
                } else {
                    OkBtn.isEnabled = true;
                    OkBtnLabel.color = Color.white;
                }
            }
        } else {
            if (FprmationInfo.state == 0) {
                if (CenterOnChild.centeredObject != null) {
                    if (CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThsiAC != null && CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThsiAC.state != 4 && CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThsiAC.state != 5) {
                        OkBtn.isEnabled = true;
                        OkBtnLabel.color = Color.white;
                    } else {
                        OkBtn.isEnabled = false;
                        OkBtnLabel.color = Color.gray;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Load = (level load + flat ids 115 and 105 + ship load) × (10000 + percent ids 215 and 205) /
    /// 10000, truncated to long. Example: 1000 with 2000 percent points shows 1,200. A carrier
    /// without a data row leaves the text as it was.
    /// </summary>
    void SetLoadNum() {
        if (ThsiAC == null) {
            LoadNum.text = "0 " + ExlDataMgr.GetText(4900);
        } else {
            ExlRow acrow = ExlDataMgr.CVData.GetRowById(ThsiAC.infoId);
            if (acrow != null) {
                LoadNum.text = GameCoinUtil.ToQianFenHaoString((long)((ExlField_CVData.GetLoadRealValue(ThsiAC.infoId, ThsiAC.level) + 
                    ExlField_CVData.GetAddBuffer(ThsiAC.infoId, 115) + Game.CVMgr.GetCVSkillAdd(ThsiAC.produceId, 115)
                    + ExlField_CVData.GetAddBuffer(ThsiAC.infoId, 105) + Game.CVMgr.GetCVSkillAdd(ThsiAC.produceId, 105)
                    + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(115) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(105) + GetShipLoad()) *
                    ((long)(10000 + ExlField_CVData.GetAddBuffer(ThsiAC.infoId, 215) + Game.CVMgr.GetCVSkillAdd(ThsiAC.produceId, 215) 
                    + ExlField_CVData.GetAddBuffer(ThsiAC.infoId, 205) + Game.CVMgr.GetCVSkillAdd(ThsiAC.produceId, 205)
                    + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(215) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(205)) / 10000d)
                    )) + " " + ExlDataMgr.GetText(4900);
                // The count line is refreshed after the load, so every AddAC also redraws the
                // count.
                SetFormationNumColor();
            }
        }

    }

    /// <summary>
    /// Sums count × per-ship load over the server record's slots; pending edits are not included,
    /// and a stored record needs a ship list.
    /// </summary>
    int GetShipLoad() {
        int shipload = 0;
        if (FprmationInfo != null) {
            foreach (S2CGridWarShip info in FprmationInfo.ship) {
                shipload = shipload + info.num * ExlField_Ship.GetShipLoad(info.warShipId);
                GameDebug.Log(string.Concat(info.num, "*", ExlField_Ship.GetShipLoad(info.warShipId), "=", (info.num * ExlField_Ship.GetShipLoad(info.warShipId))), "MyDebug=");
            }
        }
        return shipload;
    }

    /// <summary>
    /// No tip is shown in state 0; otherwise it shows the tip chosen by the last
    /// SetFormationNumColor.
    /// </summary>
    public void ClickFormationNumTip() {
        if (State == 0) {
            return;
        }
        DesTipMgr.OnenTip(ExlDataMgr.GetText(2151), FormationNumTip, gameObject, new Vector3(-50f, 186, 0f), true);
    }

    public void SendtoGuide() {
        Game.C2CGuide();
    }

    public void RelaseFormationNumTip() {
        DesTipMgr.CloseTip();
    }

    public GameObject DockChoosePlanList;
    public UIButton btnSelectPlan;
    public UISprite selectShipSp;
    public UISprite selectPlanSp;

    /// <summary>
    /// The plane button and both toggle sprites are greyed or whitened together.
    /// </summary>
    void SetBtnSelectPlanEnabled(bool ifEnabled) {
        btnSelectPlan.isEnabled = ifEnabled;
        selectShipSp.color = (!ifEnabled) ? Color.gray : Color.white;
        selectPlanSp.color = (!ifEnabled) ? Color.gray : Color.white;
    }

    /// <summary>
    /// Ship view: the plane sprite is shown, the ship sprite hidden, the carrier list shown and the
    /// plane panel closed. Which sprite is active is the only record of the current view.
    /// </summary>
    void SetNormalShow() {
        selectShipSp.gameObject.SetActive(false);
        selectPlanSp.gameObject.SetActive(true);
        SV.gameObject.SetActive(true);
        SetSelectPlanPanelShow(false);

    }

    /// <summary>
    /// Only acts in the plane view, when the plane sprite is inactive. It flips both sprites first,
    /// and the list and panel visibility are then taken from the flipped sprites.
    /// </summary>
    void ResetAirObj() {
        if (!selectPlanSp.gameObject.activeSelf) {
            selectShipSp.gameObject.SetActive(!selectShipSp.gameObject.activeSelf);
            selectPlanSp.gameObject.SetActive(!selectPlanSp.gameObject.activeSelf);
            SV.gameObject.SetActive(!selectShipSp.gameObject.activeSelf);
            SetSelectPlanPanelShow(!selectPlanSp.gameObject.activeSelf);
        }
    }

    /// <summary>
    /// Switches between the ship view and the plane view. While the plane panel is open the
    /// onCenter handler is removed, so centring does not grey the plane button; it is added back
    /// when the list is shown again.
    /// </summary>
    public void OnBtnSelectPlanClicked() {
        selectShipSp.gameObject.SetActive(!selectShipSp.gameObject.activeSelf);
        selectPlanSp.gameObject.SetActive(!selectPlanSp.gameObject.activeSelf);
        SV.gameObject.SetActive(!selectShipSp.gameObject.activeSelf);

        SetSelectPlanPanelShow(!selectPlanSp.gameObject.activeSelf);
        if (!SV.gameObject.activeSelf) {
            CenterOnChild.onCenter -= OnCenter;
        } else {
            CenterOnChild.onCenter += OnCenter;
        }
        Game.C2CGuide();
    }

    /// <summary>
    /// Arrows are hidden while the plane panel is shown. Opening it reads the centred carrier's
    /// plane slots, so that carrier must exist.
    /// </summary>
    void SetSelectPlanPanelShow(bool ifShow) {
        ArrowBtns.SetActive(!ifShow);
        DockChoosePlanList.SetActive(ifShow);
        if (ifShow) {
            S2CAirCraftCarrier acInfo = CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThsiAC;
            SetPlaneGrid(acInfo.battlePlane);
            SetAcNameAndQuality(acInfo);
        }
    }

    /// <summary>
    /// Runs after Awake and OnEnable. It adds empty plane records for grids 1 to 3, starts in the
    /// ship view and subscribes the centring handler that greys the plane button.
    /// </summary>
    void Start() {
        plane1_Info = new PBPlaneInfo();
        plane2_Info = new PBPlaneInfo();
        plane3_Info = new PBPlaneInfo();
        if (!currentPlaneDic.ContainsKey(1)) {
            this.currentPlaneDic.Add(1, plane1_Info);
        }
        if (!currentPlaneDic.ContainsKey(2)) {
            this.currentPlaneDic.Add(2, plane2_Info);
        }
        if (!currentPlaneDic.ContainsKey(3)) {
            this.currentPlaneDic.Add(3, plane3_Info);
        }
        SetNormalShow();
        CenterOnChild.onCenter += OnCenter;
    }

    /// <summary>
    /// True from the start of centring until OnFinish or the 1.2 second timer in Update clears it.
    /// </summary>
    bool ifOnCenter;

    void OnFinish() {
        ifOnCenter = false;
    }

    /// <summary>
    /// Greys the plane button while the list centres. InitCurrentAC sets it again when centring
    /// ends, and Update re-enables it after 1.2 seconds if the flag is still set.
    /// </summary>
    void OnCenter(GameObject go) {
        ifOnCenter = true;
        SetBtnSelectPlanEnabled(false);
    }

    float onCenterTime;

    /// <summary>
    /// Counts time only while ifOnCenter is set; any other frame resets the timer to 0.
    /// </summary>
    void Update() {
        if (ifOnCenter) {
            onCenterTime += Time.deltaTime;
            if (onCenterTime > 1.2f) {
                SetBtnSelectPlanEnabled(true);
                onCenterTime = 0;
                ifOnCenter = false;
            }
        } else {
            onCenterTime = 0;
        }
    }

    private int _level;
    /// <summary>
    /// Reads the required level from config row 90, Arg2, and returns true only when the plane
    /// factory is unlocked and at least that level; a missing row returns false.
    /// </summary>
    private bool CheckPlaneFatoryBuildOpen() {
        S2CBuildingInfo _info = null;
        bool canOpen = false;
        ExlRow _row = ExlDataMgr.GameConfig.GetRowById(90);//飞机制造变迭需要建造的飞机场等级
        if (_row != null) {
            _level = int.Parse(_row.GetRowField(ExlField_GameConfig.Arg2).ToString());
            _info = Game.CityMgr.GetBuildingInfoById((int)BuildingType.PlaneFactory);//飞机制造厂的建筑ID
            if (_info.level >= _level && _info.unlock > 0) {
                canOpen = true;
            }
        }
        return canOpen;
    }

    public UITexture Plane1_Head;
    public UILabel Plane1_Lv;
    public GameObject Plane1_Null;
    public UISprite Plane1_Kuang;
    public GameObject PlaneStar1;
    public UITexture Plane2_Head;
    public UILabel Plane2_Lv;
    public GameObject Plane2_Null;
    public UISprite Plane2_Kuang;
    public GameObject PlaneStar2;
    public UITexture Plane3_Head;
    public UILabel Plane3_Lv;
    public GameObject Plane3_Null;
    public UISprite Plane3_Kuang;
    public GameObject PlaneStar3;

    /// <summary>
    /// Blocked in states 4 and 5 and while the factory is closed. An empty slot also needs
    /// CheckCanDeployPlane. It opens the deploy panel for grid 1 with the carrier id taken by
    /// InitCurrentAC.
    /// </summary>
    public void OnClickDeplayPlaneBtn1() {
        if (State == 4 || State == 5) {
            return;
        }
        if (!CheckPlaneFatoryBuildOpen()) {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127007);
            return;
        } else {
            if (Plane1_Null.activeSelf && !Game.AirPlaneMgr.CheckCanDeployPlane()) {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120020);
                return;
            }
            ComponentBase obj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVAirDeployPanel");
            CVPlaneDeployUI cVPlaneDeployUI = (CVPlaneDeployUI)obj;
            // plane_id 0 marks an empty slot; plane1_Info is then the fresh record that
            // SetPlaneGrid made.
            if (currentPlaneDic[1].plane_id != 0) {
                cVPlaneDeployUI.Init(1, curCVProduceId, currentPlaneDic[1]);
            } else {
                cVPlaneDeployUI.Init(1, curCVProduceId, plane1_Info);
            }

        }

    }

    /// <summary>
    /// Same rules as slot 1, for grid 2; it also returns if the deploy window did not open.
    /// </summary>
    public void OnClickDeplayPlaneBtn2() {
        if (State == 4 || State == 5) {
            return;
        }
        if (!CheckPlaneFatoryBuildOpen()) {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127007);
            return;
        } else {
            if (Plane2_Null.activeSelf && !Game.AirPlaneMgr.CheckCanDeployPlane()) {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120020);
                return;
            }
            ComponentBase obj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVAirDeployPanel");
            if (obj == null) {
                return;
            }
            CVPlaneDeployUI cVPlaneDeployUI = (CVPlaneDeployUI)obj;
            if (currentPlaneDic[2].plane_id != 0) {
                cVPlaneDeployUI.Init(2, curCVProduceId, currentPlaneDic[2]);
            } else {
                cVPlaneDeployUI.Init(2, curCVProduceId, plane2_Info);
            }
        }

    }

    /// <summary>
    /// Same rules as slot 1, for grid 3; it also returns if the deploy window did not open.
    /// </summary>
    public void OnClickDeplayPlaneBtn3() {
        if (State == 4 || State == 5) {
            return;
        }
        if (!CheckPlaneFatoryBuildOpen()) {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127007);
            return;
        } else {
            if (Plane3_Null.activeSelf && !Game.AirPlaneMgr.CheckCanDeployPlane()) {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120020);
                return;
            }
            ComponentBase obj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVAirDeployPanel");
            if (obj == null) {
                return;
            }
            CVPlaneDeployUI cVPlaneDeployUI = (CVPlaneDeployUI)obj;
            if (currentPlaneDic[3].plane_id != 0) {
                cVPlaneDeployUI.Init(3, curCVProduceId, currentPlaneDic[3]);
            } else {
                cVPlaneDeployUI.Init(3, curCVProduceId, plane3_Info);
            }
        }
    }

    /// <summary>
    /// Ignores the payload and redraws the planes and title of the carrier recorded by
    /// InitCurrentAC, taken from the refreshed CVInfoList.
    /// </summary>
    private void OnPlanChanged(S2CAirCraftCarrier info) {
        foreach (S2CAirCraftCarrier ac in Game.CVMgr.CVInfoList) {
            if (curCVProduceId == ac.produceId) {
                SetPlaneGrid(ac.battlePlane);
                SetAcNameAndQuality(ac);
            }
        }
    }


    /// <summary>
    /// Title = level prefix + level + " " + translated carrier name, coloured by quality. Quality 2
    /// to 5 also tint the three background sprites; other qualities leave them unchanged. A null
    /// carrier changes nothing.
    /// </summary>
    private void SetAcNameAndQuality(S2CAirCraftCarrier AC) {

        if (AC != null) {

            ExlRow acrow = ExlDataMgr.CVData.GetRowById(AC.infoId);

            ACName.text = ExlDataMgr.GetText(2147) + AC.level + " " + ExlDataMgr.GetTranslation(acrow.GetRowField(ExlField_CVData.CVName).ToString());
            ACName.color = Game.DockMgr.GetQualityColor((int)acrow.GetRowField(ExlField_CVData.CVQuality));

            // Formation id 0 is passed because this label shows the carrier's own state.
            Game.DockMgr.GetState(AC.state, 0, ACstate);

            Nember.spriteName = "TY-biandui_" + AC.formationId;

           int quality = int.Parse(acrow.GetRowField(ExlField_CVData.CVQuality).ToString());
            if (quality == 2) {
                CVPinZhiDi.color = new Color(44f / 255f,77f / 255f,32f / 255f);
                CVPinZhiBgXiao1.color = new Color(34f / 255f, 139f / 255f, 0 );
                CVPinZhiBgXiao2.color = new Color(34f / 255f, 139f / 255f, 0);
            }

            if (quality == 3) {
                CVPinZhiDi.color = new Color(38f / 255f, 68f / 255f, 96f / 255f);
                CVPinZhiBgXiao1.color = new Color(44f / 255f, 128f / 255f, 204f / 255f);
                CVPinZhiBgXiao2.color = new Color(44f / 255f, 128f / 255f, 204f / 255f);
            }

            if (quality == 4) {
                CVPinZhiDi.color = new Color(95f / 255f, 53f / 255f, 94f / 255f);
                CVPinZhiBgXiao1.color = new Color(1f, 0 , 237f / 255f);
                CVPinZhiBgXiao2.color = new Color(1f, 0, 237f / 255f);
            }

            if (quality == 5) {
                CVPinZhiDi.color = new Color(84f / 255f, 63f / 255f, 25f / 255f);
                CVPinZhiBgXiao1.color = new Color(1f, 126f / 255f, 9f / 255f);
                CVPinZhiBgXiao2.color = new Color(1f, 126f / 255f, 9f / 255f);
            }
           
        }
    }

    /// <summary>
    /// Merges the server plane slots into currentPlaneDic, storing a record with plane_id 0 for an
    /// empty slot. It then resets all three slots to the empty look and fills each slot whose plane
    /// has a data row.
    /// </summary>
    void SetPlaneGrid(List<PBIntPlaneInfo> planegrid) {

        foreach (PBIntPlaneInfo info in planegrid) {
            if (info.info != null) {
                // Grid ids outside 1 to 3 are stored too, but only grids 1 to 3 are drawn.
                if (currentPlaneDic.ContainsKey(info.gridId)) {
                    currentPlaneDic[info.gridId] = info.info;
                } else {
                    currentPlaneDic.Add(info.gridId, info.info);
                }
            } else {
                PBPlaneInfo _info = new PBPlaneInfo();
                _info.plane_id = 0;
                currentPlaneDic[info.gridId] = _info;
            }
        }

        // Everything is reset first, so a slot that is now empty or has no data row keeps the
        // empty look.
        this.Plane1_Lv.gameObject.SetActive(false);
        this.Plane2_Lv.gameObject.SetActive(false);
        this.Plane3_Lv.gameObject.SetActive(false);
        Plane1_Head.mainTexture = GameAssetCache.LoadTexture("a0");
        Plane2_Head.mainTexture = GameAssetCache.LoadTexture("a0");
        Plane3_Head.mainTexture = GameAssetCache.LoadTexture("a0");

        Plane1_Kuang.color = Color.white;
        Plane1_Null.SetActive(true);
        Plane2_Kuang.color = Color.white;
        Plane2_Null.SetActive(true);
        Plane3_Kuang.color = Color.white;
        Plane3_Null.SetActive(true);
        // Stars are only deactivated here; SetPlaneStar takes them back from the shared pool.
        ClearChild(PlaneStar1);
        ClearChild(PlaneStar2);
        ClearChild(PlaneStar3);
        if (currentPlaneDic.ContainsKey(1)) {
            if (currentPlaneDic[1].plane_id != 0) {
                plane1_Info = currentPlaneDic[1];
                ExlRow row = ExlDataMgr.AirPlane.GetRowById(plane1_Info.plane_id);
                if (row != null) {
                    int qua = (int)row.GetRowField(ExlField_AirPlane.PlaneQuality);
                    Plane1_Head.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetRes(plane1_Info.plane_id));
                    Plane1_Lv.gameObject.SetActive(true);
                    Plane1_Lv.text = ExlDataMgr.GetText(2000173) + currentPlaneDic[1].level;
                    Plane1_Lv.color = AirItemList.GetqualityLineIcon(qua);
                    Plane1_Kuang.color = AirItemList.GetqualityLineIcon((int)row.GetRowField(ExlField_AirPlane.PlaneQuality));
                    Plane1_Null.SetActive(false);
                    // The star count comes from the plane's data row, not from its level.
                    int startcount = (int)row.GetRowField(ExlField_AirPlane.PlaneStart);
                    SetPlaneStar(1, startcount);
                }
            } else {
                plane1_Info = new PBPlaneInfo() ;
                Plane1_Null.SetActive(true);
                Plane1_Lv.gameObject.SetActive(false);
                Plane1_Head.mainTexture = GameAssetCache.LoadTexture("null");
                Plane1_Kuang.color = Color.white;
            }
        }

        if (currentPlaneDic.ContainsKey(2)) {
            if (currentPlaneDic[2].plane_id != 0) {
                plane2_Info = currentPlaneDic[2];
                ExlRow row = ExlDataMgr.AirPlane.GetRowById(plane2_Info.plane_id);
                if (row != null) {
                    int qua = (int)row.GetRowField(ExlField_AirPlane.PlaneQuality);
                    Plane2_Head.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetRes(plane2_Info.plane_id));
                    Plane2_Lv.gameObject.SetActive(true);
                    Plane2_Lv.text = ExlDataMgr.GetText(2000173) + currentPlaneDic[2].level;
                    Plane2_Lv.color = AirItemList.GetqualityLineIcon(qua);
                    Plane2_Kuang.color = AirItemList.GetqualityLineIcon((int)row.GetRowField(ExlField_AirPlane.PlaneQuality));
                    Plane2_Null.SetActive(false);
                    int startcount = (int)row.GetRowField(ExlField_AirPlane.PlaneStart);
                    SetPlaneStar(2, startcount);
                }
            } else {
                plane2_Info = new PBPlaneInfo();
                Plane2_Null.SetActive(true);
                Plane2_Lv.gameObject.SetActive(false);
                Plane2_Head.mainTexture = GameAssetCache.LoadTexture("null");
                Plane2_Kuang.color = Color.white;
            }
        } 
        if (currentPlaneDic.ContainsKey(3)) {
            if (currentPlaneDic[3].plane_id != 0) {
                plane3_Info = currentPlaneDic[3];
                ExlRow row =ExlDataMgr.AirPlane.GetRowById(plane3_Info.plane_id);
                if (row != null) {
                    int qua = (int)row.GetRowField(ExlField_AirPlane.PlaneQuality);
                    Plane3_Head.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetRes(plane3_Info.plane_id));
                    Plane3_Lv.gameObject.SetActive(true);
                    Plane3_Lv.text = ExlDataMgr.GetText(2000173) + currentPlaneDic[3].level;
                    Plane3_Lv.color = AirItemList.GetqualityLineIcon(qua);
                    Plane3_Kuang.color = AirItemList.GetqualityLineIcon((int)row.GetRowField(ExlField_AirPlane.PlaneQuality));
                    Plane3_Null.SetActive(false);
                    int startcount = (int)row.GetRowField(ExlField_AirPlane.PlaneStart);
                    SetPlaneStar(3, startcount);
                }
            } else {
                plane3_Info = new PBPlaneInfo();
                Plane3_Null.SetActive(true);
                Plane3_Lv.gameObject.SetActive(false);
                Plane3_Head.mainTexture = GameAssetCache.LoadTexture("null");
                Plane3_Kuang.color = Color.white;
            }
        }
    }

    /// <summary>
    /// Places qua stars 32 units apart and centred on the slot: x = -16 × (qua - 1) + 32 × j, so 3
    /// stars sit at -32, 0 and 32. A grid outside 1 to 3 leaves obj null.
    /// </summary>
    private void SetPlaneStar(int grid, int qua) {
        if (grid == 1) {
            ClearChild(PlaneStar1);
        } else if (grid == 2) {
            ClearChild(PlaneStar2);
        } else if (grid == 3) {
            ClearChild(PlaneStar3);
        }
        int j = 0;
        for (int i = 0; i < qua; i++) {
            GameObject obj = null;
            if (grid == 1) {
                obj = GetFreeStarSpr(PlaneStar1);
            } else if (grid == 2) {
                obj = GetFreeStarSpr(PlaneStar2);
            } else if (grid == 3) {
                obj = GetFreeStarSpr(PlaneStar3);
            }
            Vector3 _pos = new Vector3(-16 * (qua - 1) + j * 32, 0, 0);
            obj.transform.localPosition = _pos;
            j++;
        }
    }

    /// <summary>
    /// Deactivates the children instead of destroying them, so GetFreeStarSpr can reuse them.
    /// </summary>
    private void ClearChild(GameObject parent) {
        if (parent == null) {
            return;
        }
        for (int i = 0; i < parent.transform.childCount; i++) {
            parent.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// One star pool shared by all three slots; a reused star is moved under the slot that needs
    /// it.
    /// </summary>
    List<GameObject> totalSpr = new List<GameObject>();

    GameObject starSprPrefab;
    /// <summary>
    /// Takes the first inactive pooled star and moves it under parent. Stars just cleared from any
    /// slot qualify. If none is free it adds a new star and pools it.
    /// </summary>
    private GameObject GetFreeStarSpr(GameObject parent) {
        for (int j = 0; j < totalSpr.Count; j++) {
            if (totalSpr[j] != null && !totalSpr[j].activeSelf) {
                totalSpr[j].SetActive(true);
                totalSpr[j].transform.parent = parent.transform;
                return totalSpr[j];
            }
        }
        if (starSprPrefab == null) {
            starSprPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirPlaneStarspr");
        }
        GameObject _obj = NGUITools.AddChild(parent, starSprPrefab);
        totalSpr.Add(_obj);
        return _obj;
    }

    /// <summary>
    /// Current plane per grid id. Start fills grids 1 to 3 with empty records and SetPlaneGrid
    /// replaces them with server data.
    /// </summary>
    private Dictionary<int, PBPlaneInfo> currentPlaneDic;
    private PBPlaneInfo plane1_Info;
    private PBPlaneInfo plane2_Info;
    private PBPlaneInfo plane3_Info;
    /// <summary>
    /// Produce id of the centred carrier as recorded by InitCurrentAC; -1 after OnEnable and -99861
    /// when the no-carrier entry is centred.
    /// </summary>
    private int curCVProduceId = -1;
}
