/*
 * Drives a three-tab alliance tower window: a list of alliance buff rows, a repair tab that queues
 * wounded ships from the hospital and sends them on a repair march to the alliance tower, and a
 * resource-protection tab that shows the player's own stored resources and the alliance members'
 * stores that can be helped. OnEnable subscribes to game and alliance events, builds all three
 * tabs, then lets openPanelFlag pick the tab; OnDisable removes the same handlers. The repair tab
 * works on the shared Game.AlliancesMgr.TroopToHeal list and on static resource pools that MaxHeal
 * reads and CutDownRes lowers. Server march events update the march flags and canClickResOptState,
 * which decide what the bottom bar and buttons allow.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class AllianceTowerUI : ComponentBase {
    /// <summary>
    /// NGUI inline color tags put in front of label text; SetRes, SliderUpdate and the repair count
    /// label build their "have/need" strings from them.
    /// </summary>
    const string Red = "[FF5353]";
    const string Green = "[9BFF7C]";
    const string LightBlue = "[CEE9FF]";
    /// <summary>
    /// Row id into the game config table. Its arg3 is the distance limit for the repair march in
    /// OnClickToTower, and its arg2 is the limit for opening resource protection in
    /// OnClickResSaveOptBtn.
    /// </summary>
    const int TowerRangeConfig = 98;
    public UITexture Icon;
    public UITexture RepairIcon;
    public UILabel PointLab;
    public UILabel RadiuLab;
    public UILabel RepairNumLab;
    public UILabel TopTitleLab;

    public UIRadioButton AllianceTowerBtn;
    public GameObject AllianceTowerPanel;
    public GameObject AllianceTowerTable;

    public UIRadioButton FreeRepairBtn;
    public GameObject FreeRepairParentPanel;
    public GameObject FreeRepairPanel;
    public GameObject FreeRepairTable;

    public GameObject NoRepairObj; //暂时没有正在治疗的维修队列
    public GameObject NoRepairBottomObj; 

    public UIRadioButton ResOptBtn;
    public GameObject ResOptPanel;
    public GameObject ResOptTable;
    public UILabel ResOptCountLabel;

    public UISlider KeepSlider;
    public GameObject KeepSliderFore;
    public GameObject WoundEffect;
    public UILabel ReqairNumLabel;

    public GameObject MyNormalObj;
    public GameObject MyResOptObj;

    public GameObject BgResOptTextureObj; //城墙图片
    public GameObject BgResOptBottomTXObj; //“请指挥官选择”文字

    public UILabel ResOptElectricLab;
    public UILabel ResOptOilLab;
    public UILabel ResOptUraniumLab;
    public UILabel MyHelpCountLab;
    public UILabel MyHelpRateLab;
    public UILabel ResReturnTimeLab;
    public UISlider ResReturnTimeSlider;
    public UIButton HelpAllBtn;

    public GameObject BottomBgPanel;
    public GameObject BottomPanel;
    public GameObject RepairBottomObj;
    public GameObject ResOptBottomObj;

    public UILabel ResOil;
    public UILabel ResElectria;
    public UILabel ResUranium;

    public UILabel MoveTimeSpend;
    public UILabel TimeSpend;

    public UIButton QueueAllBtn;
    public UILabel QueueAllBtnLabel;
    public UIButton RepairBtn;
    public UILabel RepairBtnLabel;

    GameObject allianceTowerList;
    GameObject repairListPrefab;
    GameObject resOptListPrefab;
    /// <summary>
    /// Repair rows keyed by ship id. A row is created once and then only hidden or reactivated by
    /// AddAllRepairs, so a ship id keeps its row for the life of this component.
    /// </summary>
    private Dictionary<int, AllianceTowerRepairList> RepairDic = new Dictionary<int, AllianceTowerRepairList>();

	private string GrayBg = "TY-huiseANdi";
	private string YellowBg = "TY-huangseANdi";
	private string GreenBg = "TY-lvseANdi";
    /// <summary>
    /// Working resource pools shared by static and instance methods. ResetResouse reloads them from
    /// the local totals, CutDownRes subtracts queued costs and MaxHeal divides them by unit prices,
    /// so they can go negative and only match the real totals right after a ResetResouse.
    /// </summary>
    public static long haveOil;
    public static long haveEnergy;
    public static long haveAranium;

    private bool isDockUI;
    private int openState; //1-科技中心 2-维修 3-资源保护
    /// <summary>
    /// Set in Awake to the latest instance and not cleared on disable.
    /// </summary>
    private static AllianceTowerUI _instance;
    public static AllianceTowerUI Instance {
        get {
            return _instance;
        }
    }

    private bool ShowSpecialEffect = false;
    private bool QueueTimeEffect = false;

    private bool isHaveMarch = false;
	public bool IsHaveMarch {
		get {
			return isHaveMarch;
		}
	}
	/// <summary>
	/// Bottom countdown bar for the repair march. AddMarchTime creates it lazily as a child of this
	/// object and reuses it afterwards.
	/// </summary>
	private QueueTimeBuildList QueueTimeBottom;
    /// <summary>
    /// Land coordinates of the alliance tower, filled by InitAllianceTower and used for travel
    /// time, distance checks and camera jumps. They keep their previous values, 0 at first, if the
    /// alliance has no tower point when the window is enabled.
    /// </summary>
    private int TowerUnitX;
    private int TowerUnitY;

    Color Yellow = new Color(255 / 255f, 208 / 255f, 83 / 255f, 1);
    Color Gray = new Color(142 / 255f, 142 / 255f, 142 / 255f, 1);

    private int canClickResOptState = 0; //0-没有联盟据点 1-可以关闭 2-只能联系援助 3-只能查看
    private bool canClickResOptReturn = false; //是否可以查看撤退了的战报
    /// <summary>
    /// While true, Update counts returnTime down every frame and redraws the own-store countdown
    /// label and slider.
    /// </summary>
    private bool bolTimeUpdate = false;
    private float returnTime = 0;

    private int openPanelFlag; //0-维修 1-改造科技 2-联盟封锁 3-资源保护

    private bool isReturning = false;

    //**********************维修*************************************
    public int repairingNum = 0; //回传队列里的治疗数量
    private int shipNum = 0; //医院里正在维修的舰船数量
    /// <summary>
    /// RepairCount is the total of queued ships that have a Ship table row, set by CheckHealNum.
    /// KeepNum is the count SliderUpdate shows against tower capacity; it holds either the march
    /// troops or RepairCount.
    /// </summary>
    private int RepairCount = 0;
    private int KeepNum = 0;
    /// <summary>
    /// Remaining and used tower capacity while OnAllAddToQueueBtn walks the hospital ships. MaxHeal
    /// reads and updates both only when isAutoAll is true.
    /// </summary>
    private int canRepairNum;
    private long tempCanRepairNum;
    private net_pb.PBMarchInfo marchInfo = new net_pb.PBMarchInfo();
    private List<AllianceTowerList> totalTower = new List<AllianceTowerList>();
    //************************************************************

    //*******************资源保护***********************************
    net_pb.PBTowerStore myResOptInfo;
    net_pb.PBMarchInfo resOptToMarchInfo = new net_pb.PBMarchInfo();
    net_pb.PBMarchInfo resOptReturnMarchInfo = new net_pb.PBMarchInfo();
    /// <summary>
    /// InitAllResOpt reads both from the TowerMaxHelp config row. helpCountRate is arg4 divided by
    /// 10000, and maxHelpCount is arg3.
    /// </summary>
    float helpCountRate;
    int maxHelpCount;
    /// <summary>
    /// Pool of resource-protection rows reused by GetFreeResOptList. isHaveList tells
    /// OnClickResOptBtn whether the last sorted list had entries.
    /// </summary>
    private List<AllianceTowerResOptList> totalList = new List<AllianceTowerResOptList>();
    private bool isHaveList = false;
    //************************************************************
    void OnEnable() {
        // Every handler added here is removed in OnDisable. A new subscription needs its matching
        // removal there, or the disabled window keeps reacting to events.
        Singleton<Game>.Instance.RoleBoostsUpdateTo += SliderUpdate;
        Game.AlliancesMgr.OnTroopHealChangeEvt += CheckHealNum;
        Singleton<Game>.Instance.S2CWoundEvt += AddAllRepairs;

        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += Instance_S2CPlayerMarchChangeEvt;
        Singleton<Game>.Instance.AllianceTowerResHelpEvent += RefreshMyHelpCountNum;
        Singleton<Game>.Instance.AllianceTowerResOptRemoveEvent += RefreshMyResOptInfoRemove;
        Singleton<Game>.Instance.AllianceTowerResOptUpdateEvent += initResOptListEvent;
        Singleton<Game>.Instance.AllianceTowerResOptEvent += RefreshResOptInfo;


        // openState is reset to the buff tab before the builders run, so AddMarchTime, called from
        // AddAllRepairs, closes the march timer bar. The tab switch below then sets the real
        // state.
        isDockUI = false;
        openState = 1;
        InitAllianceTower();
        AddAllRepairs();
        InitAllResOpt();


        // openPanelFlag starts at 0, so without InitOpenPanel the repair tab opens. Values 0 and 1
        // both open the repair tab.
        if (openPanelFlag == 0 || openPanelFlag == 1) {
            OnClickFreeReqairBtn();
        }
        else if (openPanelFlag == 2) {
            OnClickAllianceTowerBtn();
        }
        else if (openPanelFlag == 3) {
            OnClickResOptBtn();
        }

        // Refreshes the count badge on the resource-protection tab button.
        CVPCountUpdate();
    }

    void OnDisable() {
        Singleton<Game>.Instance.RoleBoostsUpdateTo -= SliderUpdate;
        Game.AlliancesMgr.OnTroopHealChangeEvt -= CheckHealNum;
        Singleton<Game>.Instance.S2CWoundEvt -= AddAllRepairs;

        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= Instance_S2CPlayerMarchChangeEvt;
        Singleton<Game>.Instance.AllianceTowerResHelpEvent -= RefreshMyHelpCountNum;
        Singleton<Game>.Instance.AllianceTowerResOptRemoveEvent -= RefreshMyResOptInfoRemove;
        Singleton<Game>.Instance.AllianceTowerResOptUpdateEvent -= initResOptListEvent;
        Singleton<Game>.Instance.AllianceTowerResOptEvent -= RefreshResOptInfo;
    }

    /// <summary>
    /// Handles march changes pushed to the client. For the player's own repair march, the ending
    /// state clears the march flags and row effects and rebuilds the list from the hospital. Any
    /// other state stores the march, turns row effects on only in MARCH_BATTLE, and rebuilds the
    /// list from the march troops. Collect and retreat marches for resource protection only update
    /// canClickResOptState, isReturning and the countdown flag.
    /// </summary>
    private void Instance_S2CPlayerMarchChangeEvt(net_pb.PBMarchInfo info) {
        if (info.marchType == (int)WorldMarchType.ALLIANCE_TOWER_REPAIRSHIP) { //维修
            // Repair marches of other roles return here, so they never change this window.
            if (info.roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id) {
                return;
            }


            if (info.state == 100) { //结束
                isHaveMarch = false;
                QueueTimeEffect = false;
                SetRepairEffect();

                if (BottomPanel != null) {
                    BottomPanel.SetActive(true);
                }

                // AddAllRepairs looks the march up again in Game.MyMarchListMgr, and overwrites
                // marchInfo and isHaveMarch from that lookup.
                AddAllRepairs();

                if (QueueTimeBottom != null) {
                    QueueTimeBottom.Close();
                }

                BottomBgPanel.SetActive(true);
                ResOptBottomObj.SetActive(false);

                if (IsHaveMarch) {
                    RepairBottomObj.SetActive(false);
                }
                else {
                    RepairBottomObj.SetActive(true);
                }
            }
            else { //队列时间
                // Stored before AddMarchTime so the timer bar is bound to this update.
                // AddAllRepairs then replaces it with whatever Game.MyMarchListMgr returns for the
                // repair march type.
                marchInfo = info;
                isHaveMarch = true;

                if (info.state == (int)net_pb.MarchState.MARCH_BATTLE) {
                    QueueTimeEffect = true;
                    SetRepairEffect();
                }

                if (BottomPanel != null) {
                    BottomPanel.SetActive(false);
                }

                AddMarchTime();
                AddAllRepairs();
            }
        }
        else if (info.marchType == (int)WorldMarchType.TowerResOptCollect) { //资源保护开启
            // A collect march in state 100 sets state 1 unless a retreat is in progress. Every
            // other collect state sets 2, and in that state OnClickResSaveOptBtn only shows the
            // SelfChoose message.
            if (info.state == 100 && isReturning == false) { //可点击“资源保护”按钮
                canClickResOptState = 1;
            }
            else {
                canClickResOptState = 2;
            }
        }
        else if (info.marchType == (int)WorldMarchType.TowerResOptRetreat) { //资源保护撤回

            // A retreat in state 100 restores state 1 and clears isReturning. MARCH_RESULT sets
            // isReturning with state 3. Other retreat states change nothing.
            if (info.state == 100) {
                resOptReturnMarchInfo = info;
                canClickResOptState = 1;
                bolTimeUpdate = false;
                isReturning = false;
            }
            if (info.state == (int)net_pb.MarchState.MARCH_RESULT) {
                isReturning = true;
                canClickResOptState = 3;
                bolTimeUpdate = false;
            }
        }
    }

    /// <summary>
    /// Callers use this after opening the window. OnEnable reads the flag again, so it decides the
    /// tab now and on every later enable.
    /// </summary>
    public void InitOpenPanel(int index) {
        openPanelFlag = index;

        if (openPanelFlag == 0 || openPanelFlag == 1) {
            OnClickFreeReqairBtn();
        }
        else if (openPanelFlag == 2) {
            OnClickAllianceTowerBtn();
        }
        else if (openPanelFlag == 3) {
            OnClickResOptBtn();
        }
    }

    /// <summary>
    /// Unity runs Awake before OnEnable on the same component, so the three row prefabs are loaded
    /// before OnEnable builds the lists.
    /// </summary>
    void Awake() {
        _instance = this;

        allianceTowerList = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceTowerList");
        repairListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceTowerRepairList");
        resOptListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceTowerResOptList");

    }

    void Start() {
        // Sets the title from text id 224 and loads the two icons once. Start runs after the first
        // OnEnable, so the lists already exist by then.
        gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(224));
        Icon.mainTexture = GameAssetCache.LoadTexture("Textures/WroldLand/ResLand/worldres_fangbaozhongxin");
        RepairIcon.mainTexture = GameAssetCache.LoadTexture("Textures/Event/HD-ziyuancaiji");
    }

    /// <summary>
    /// Counts down the player's own store. returnTime is in seconds, starts at endTime minus now
    /// (set in SetSelfResCount), and is clamped at 0, which also stops the timer. The slider shows
    /// the elapsed share of the beginTime–endTime span: begin 0, end 3600 and returnTime 900 give 1
    /// − 900/3600 = 0.75.
    /// </summary>
    void Update() {
        if (bolTimeUpdate) {
            returnTime -= RealTime.deltaTime;
            if (returnTime <= 0) {
                bolTimeUpdate = false;
                returnTime = 0;
            }
            ResReturnTimeLab.text = ((int)returnTime).ToHourMinuteSecondString();
            ResReturnTimeSlider.value = 1-((returnTime * 1f) / (myResOptInfo.endTime - myResOptInfo.beginTime) * 1f);
        }

    }

    /// <summary>
    /// Toggles the special effect on every repair row, hidden ones included, so a row shown later
    /// already matches QueueTimeEffect.
    /// </summary>
    void SetRepairEffect() {
        foreach (var Item in RepairDic) {
            RepairDic[Item.Key].SpecialEffect.SetActive(QueueTimeEffect);
        }
    }

    /// <summary>
    /// Creates the timer bar on first use and rebinds it to marchInfo after that. The bar stays
    /// visible only on the repair tab (openState 2) while a march exists. In every other case the
    /// normal bottom panel comes back and the bar is closed.
    /// </summary>
    void AddMarchTime() {
        if (QueueTimeBottom == null) {
            GameObject prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeBottomUI");
            GameObject obj = NGUITools.AddChild(this.gameObject, prefab);
            QueueTimeBottom = obj.GetComponent<QueueTimeBuildList>();
            QueueTimeBottom.InitMarchTimeBottomUI(marchInfo);
        }
        else {
            QueueTimeBottom.InitMarchTimeBottomUI(marchInfo);
        }

        if (openState == 2 && IsHaveMarch == true) { //回传队列
            QueueTimeBottom.gameObject.SetActive(true);

            if (BottomPanel != null) {
                BottomPanel.SetActive(false);
            }
        }
        else {
            if (BottomPanel != null) {
                BottomPanel.SetActive(true);
            }

            QueueTimeBottom.Close();
        }
    }

    /// <summary>
    /// Fills the buff tab. It shows the tower coordinates (also stored for the repair and travel
    /// code), the tower range and repair capacity for the alliance gift level, and then one row per
    /// AllianceBuff table row. All table children are hidden first, so GetFreeTowerList reuses them
    /// instead of adding duplicates on each enable.
    /// </summary>
    void InitAllianceTower() {
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo.towerPoint != null) {
            TowerUnitX = Game.AlliancesMgr.AllianceInfo.towerPoint.x;
            TowerUnitY = Game.AlliancesMgr.AllianceInfo.towerPoint.y;

            // The label shows view coordinates, while TowerUnitX/Y keep land coordinates; the
            // other methods convert those with TransformLandToUnit.
            WorldUnit unit = World.TransformLandToViewUnit((TowerUnitX), (TowerUnitY));
            PointLab.text = "[u]X:" + unit.x + "  Y:" + unit.y + "[/u]";
        }
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null) {
            RadiuLab.text = string.Empty + ExlField_AllianceGiftLv.GetAllianceTowerRange(Game.AlliancesMgr.AllianceInfo.gift_level);
            RepairNumLab.text = string.Empty + ExlField_AllianceGiftLv.GetAllianceTowerRepair(Game.AlliancesMgr.AllianceInfo.gift_level);
        }
        for (int i = 0; i < AllianceTowerTable.transform.childCount; i++) {
            AllianceTowerTable.transform.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0; i < ExlDataMgr.AllianceBuff.GetRowCount(); i++) {
   
            ExlRow row = ExlDataMgr.AllianceBuff.GetRowByIndex(i);
            if (row != null) {
                AllianceTowerList component = GetFreeTowerList();
                component.InitTowerBuff(row);
            }
        }

        // Reposition lays out the newly activated rows, and ResetClipping then updates the scroll
        // view clipping for the new content.
        AllianceTowerTable.GetComponent<UITable>().Reposition();
        AllianceTowerTable.transform.parent.GetComponent<UIScrollView>().ResetClipping();
    }

    /// <summary>
    /// Row pool. Returns the first pooled row that is inactive, after activating it; otherwise
    /// instantiates a new row under the table and adds it to totalTower. Entries that compare equal
    /// to null, such as destroyed Unity objects, are skipped.
    /// </summary>
    AllianceTowerList GetFreeTowerList() {
        int i;
        for (i = 0; i < totalTower.Count; i++) {
            if (totalTower[i] != null) {
                if (!totalTower[i].gameObject.activeSelf) {
                    totalTower[i].gameObject.SetActive(true);
                    return totalTower[i];
                }
            }
        }
        GameObject obj = NGUITools.AddChild(AllianceTowerTable, allianceTowerList);
        AllianceTowerList list = obj.GetComponent<AllianceTowerList>();
        totalTower.Add(list);
        return list;
    }

    /// <summary>
    /// Rebuilds the repair tab from the current state. Without a repair march, it lists the
    /// hospital's wounded ships in SortHospitalRepairShip order. With a march, it lists the march
    /// troops, passing true as Init's extra argument. Before that it resets the labels, KeepNum,
    /// the resource pools and the buttons, and rebuilds TroopToHeal from the first CURE_TROOP_ONCE
    /// queue entry.
    /// </summary>
    private void AddAllRepairs() {
        TimeSpend.text = 0.ToSmartTimeFormatString();
        // ShowTime runs here on TroopToHeal as it stood before the clear and refill below.
        ShowTime();
        KeepNum = 0;

        List<net_pb.PBIntKeyValue> RepairList = new List<net_pb.PBIntKeyValue>();

        isHaveMarch = false;
        if (BottomPanel != null) {
            BottomPanel.SetActive(true);
        }

        // KeepNum becomes the sum of the march's troop counts; troops of 30 and 20 give 50, which
        // SliderUpdate then shows against tower capacity.
        marchInfo = Game.MyMarchListMgr.GetBattleMarchByMarchType((int)WorldMarchType.ALLIANCE_TOWER_REPAIRSHIP);
        if (marchInfo != null) {
            isHaveMarch = true;
            AddMarchTime();
            for (int i = 0; i < marchInfo.troop.Count; i++) {
                KeepNum += marchInfo.troop[i].value;
            }
        }

        SliderUpdate();

        ResetResouse();

        // Only the first CURE_TROOP_ONCE entry is used; the break stops at it.
        Game.AlliancesMgr.TroopToHeal.Clear();
        for (int i = 0; i < Game.QueTimeMgr.QueueTimeList.Count; i++) {
            net_pb.PBQueueTimeInfo info = Game.QueTimeMgr.QueueTimeList[i];
            if (info.type == (int)net_pb.BuildingMissionType.CURE_TROOP_ONCE) {
                AddToTroopToHeal(info.args);
                break;
            }
        }

        // Every existing row is hidden. The branches below reactivate only the rows for ships
        // present now, so ships that are no longer listed disappear without their rows being
        // destroyed.
        foreach (var Item in RepairDic) {
            RepairDic[Item.Key].gameObject.SetActive(false);
        }

        TimeSpend.gameObject.SetActive(false);
        MoveTimeSpend.gameObject.SetActive(false);

        QueueAllBtn.isEnabled = false;
        QueueAllBtnLabel.color = Gray;
        RepairBtn.isEnabled = false;
        RepairBtnLabel.color = Gray;

        // The time labels are reset to zero here; CheckHealNum writes real values once TroopToHeal
        // changes.
        TimeSpend.gameObject.SetActive(true);
        MoveTimeSpend.gameObject.SetActive(true);
        TimeSpend.text = 0.ToMinuteSecondString();
        MoveTimeSpend.text = 0.ToMinuteSecondString();
        NoRepairObj.SetActive(true);
        NoRepairBottomObj.SetActive(true);

        if (IsHaveMarch == false) { //没有队列
            shipNum = 0;
            // shipNum totals the wounded counts across the hospital ships. It decides whether the
            // empty-hospital placeholders show, both here and in OnClickFreeReqairBtn.
            foreach (var Item in Game.AlliancesMgr.SortHospitalRepairShip()) {
                shipNum += Item.count;

                if (RepairDic.ContainsKey(Item.id)) {
                    RepairDic[Item.id].gameObject.SetActive(true);
                    RepairDic[Item.id].Init(Item, FreeRepairPanel.GetComponent<UIScrollView>(), this);
                }
                else {
                    GameObject obj = NGUITools.AddChild(FreeRepairTable, repairListPrefab);
                    // The row name is built from 1000 minus the ship id, so id 12 becomes
                    // RepairList988.
                    obj.name = "RepairList" + (1000 - Item.id);
                    obj.GetComponent<UIDragScrollView>().scrollView = FreeRepairPanel.GetComponent<UIScrollView>();
                    AllianceTowerRepairList repairList = obj.GetComponent<AllianceTowerRepairList>();
                    repairList.Photo.gameObject.GetComponent<UIDragScrollView>().scrollView = FreeRepairPanel.GetComponent<UIScrollView>();
                    repairList.Init(Item, FreeRepairPanel.GetComponent<UIScrollView>(), this);
                    RepairDic.Add(Item.id, repairList);
                }
            }

            if (shipNum > 0) {
                NoRepairObj.SetActive(false);
                NoRepairBottomObj.SetActive(false);
            }

            // Both branches leave the queue-all button enabled and the repair button disabled;
            // CheckHealNum enables the repair button once something is queued.
            QueueAllBtn.isEnabled = true;
            QueueAllBtnLabel.color = Color.white;
            RepairBtn.isEnabled = false;
            RepairBtnLabel.color = Gray;
        }
        else { //有队列
            NoRepairObj.SetActive(false);
            NoRepairBottomObj.SetActive(false);
            if (marchInfo == null) {
                return;
            }

            // repairingNum is the public total of ships in the repair march. The slider foreground
            // shows only while it is positive.
            repairingNum = 0;
            for (int i = 0; i < marchInfo.troop.Count; i++) { //回传队列
                repairingNum += marchInfo.troop[i].value;

                if (RepairDic.ContainsKey(marchInfo.troop[i].key)) {
                    RepairDic[marchInfo.troop[i].key].gameObject.SetActive(true);
                    net_pb.S2CTroopInfo info = new net_pb.S2CTroopInfo();
                    info.id = marchInfo.troop[i].key;
                    info.count = marchInfo.troop[i].value;
                    RepairDic[marchInfo.troop[i].key].Init(info, FreeRepairPanel.GetComponent<UIScrollView>(), this, true);
                }
                else {
                    GameObject obj = NGUITools.AddChild(FreeRepairTable, repairListPrefab);
                    obj.name = "RepairList" + (1000 - marchInfo.troop[i].key);
                    obj.GetComponent<UIDragScrollView>().scrollView = FreeRepairPanel.GetComponent<UIScrollView>();
                    AllianceTowerRepairList repairList = obj.GetComponent<AllianceTowerRepairList>();
                    repairList.Photo.gameObject.GetComponent<UIDragScrollView>().scrollView = FreeRepairPanel.GetComponent<UIScrollView>();
                    net_pb.S2CTroopInfo info = new net_pb.S2CTroopInfo();
                    info.id = marchInfo.troop[i].key;
                    info.count = marchInfo.troop[i].value;
                    repairList.Init(info, FreeRepairPanel.GetComponent<UIScrollView>(), this, true);
                    RepairDic.Add(marchInfo.troop[i].key, repairList);
                }
            }
	
			QueueAllBtn.isEnabled = true;
			QueueAllBtnLabel.color = Color.white;
			RepairBtn.isEnabled = false;
			RepairBtnLabel.color = Gray;
			
            if (repairingNum > 0) {
                KeepSliderFore.gameObject.SetActive(true);
            }
            else {
                KeepSliderFore.gameObject.SetActive(false);
            }
        }
		
        // Lays the table out again after rows were toggled. ResetPosition returns the scroll view
        // to its start position.
        FreeRepairTable.GetComponent<UITable>().Reposition();
        FreeRepairPanel.GetComponent<UIScrollView>().ResetPosition();
        FreeRepairPanel.GetComponent<UIScrollView>().RepositionLate();
    }


    /// <summary>
    /// Estimates travel time to the tower for the queue on display. The speed starts at config arg1
    /// of TowerSpeed and drops to any slower speed among queued ships with a positive count; if the
    /// config value is 0, the first such ship sets it. Ship-specific and player boosts are applied
    /// in integer math: base 100, flat bonus 20 and percent bonus 1500 give
    /// (100+20)*(10000+1500)/10000 = 138. The result is scaled by config arg2 before
    /// WorldMarchMgr.GetMoveTotalTime.
    /// </summary>
    void ShowTime() {
        int arg1 = 0;
        int curArg1 = 0;
        int useId = 0;
        arg1 = int.Parse(ExlField_GameConfig.GetArg1((int)GameConfigEnum.TowerSpeed));
        for (int i = 0; i < Game.AlliancesMgr.TroopToHeal.Count; i++) {
            if (Game.AlliancesMgr.TroopToHeal[i].count > 0) {
                curArg1 = ExlField_Ship.GetShipSpeed(Game.AlliancesMgr.TroopToHeal[i].id);  
                if (arg1 == 0) {
                    useId = Game.AlliancesMgr.TroopToHeal[i].id;
                    arg1 = curArg1;
                }
                else if (arg1 > curArg1) {
                    useId = Game.AlliancesMgr.TroopToHeal[i].id;
                    arg1 = curArg1;
                }
            }
        }
        
        // useId stays 0 when no queued ship replaced the config speed, and the ship-specific
        // bonuses are then looked up for id 0.
        arg1 = (arg1 + RallyDefendInfo.GetAddSpeedByShipID(useId) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(104)) * (10000+RallyDefendInfo.GetAddSpeedBufferByShipID(useId)+ Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(204)) / 10000;

        WorldUnit currentUnit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        WorldUnit towerUnit = World.TransformLandToUnit(TowerUnitX, TowerUnitY);

        float totalTime = WorldMarchMgr.GetMoveTotalTime(new Vector2(currentUnit.x, currentUnit.y), new Vector2(towerUnit.x, towerUnit.y), arg1 * float.Parse(ExlField_GameConfig.GetArg2((int)GameConfigEnum.TowerSpeed)));
        MoveTimeSpend.text = Mathf.RoundToInt(totalTime).ToMinuteSecondString();
    }

    /// <summary>
    /// Handler for OnTroopHealChangeEvt, which recomputes the totals from TroopToHeal. Ships
    /// without a row in the Ship table are skipped. Cure time is the per-ship heal time times the
    /// count, so 5 ships at 10 and 2 at 20 give 90, shown through ToSmartTimeFormatString.
    /// </summary>
    void CheckHealNum() {
        RepairCount = 0;
        float cureSum = 0;
        foreach (var toheal in Game.AlliancesMgr.TroopToHeal) {
            ExlRow rowShip = ExlDataMgr.Ship.GetRowById(toheal.id);
            if (rowShip != null) {
                RepairCount += toheal.count;
                int subCure = (int)rowShip.GetRowField(ExlField_Ship.CVPHealTime);
                cureSum += subCure * toheal.count;
            }
        }
        ResetResouse();
        // With ships queued, KeepNum follows RepairCount. The repair button is enabled unless one
        // of the resource pools, just reloaded by ResetResouse, is negative.
        if (RepairCount > 0) {

            KeepNum = RepairCount;
            RepairBtn.isEnabled = true;
            RepairBtnLabel.color = Color.white;
            if (haveOil < 0 || haveEnergy < 0 || haveAranium < 0) {
                RepairBtn.isEnabled = false;
                RepairBtnLabel.color = Color.gray;
            }
        }
        else {
            RepairBtn.isEnabled = false;
            RepairBtnLabel.color = Gray;
        }
        TimeSpend.text = ((int)cureSum).ToSmartTimeFormatString();
        ShowTime();
        SliderUpdate();
    }

    /// <summary>
    /// Shows KeepNum against the tower capacity. Above capacity the count is red without the
    /// effect; equal to capacity it is red with WoundEffect shown; below it, light blue. For
    /// example, 500 of 500 gives red text, the effect and a slider value of 1. The foreground fill
    /// is hidden while TroopToHeal is empty.
    /// </summary>
    void SliderUpdate() {
        if (Game.AlliancesMgr.TroopToHeal.Count == 0) {
            KeepSliderFore.SetActive(false);
        }
        else {
            KeepSliderFore.SetActive(true);
        }
        if (KeepNum > Game.AlliancesMgr.AllianceTowerRepairNum) {
            ReqairNumLabel.text = Red+GameCoinUtil.ToQianFenHaoString((long)KeepNum) + "[CEE9FF]/" + GameCoinUtil.ToQianFenHaoString((long)Game.AlliancesMgr.AllianceTowerRepairNum);
            WoundEffect.SetActive(false);
        }
        else if (KeepNum == Game.AlliancesMgr.AllianceTowerRepairNum) {
            ReqairNumLabel.text = Red + GameCoinUtil.ToQianFenHaoString((long)KeepNum) + "[CEE9FF]/" + GameCoinUtil.ToQianFenHaoString((long)Game.AlliancesMgr.AllianceTowerRepairNum);
            WoundEffect.SetActive(true);
        }
        else {
            ReqairNumLabel.text = LightBlue+GameCoinUtil.ToQianFenHaoString((long)KeepNum) + "/" + GameCoinUtil.ToQianFenHaoString((long)Game.AlliancesMgr.AllianceTowerRepairNum);
            WoundEffect.SetActive(false);
        }
        KeepSlider.value = KeepNum / (float)Game.AlliancesMgr.AllianceTowerRepairNum;
    }

    /// <summary>
    /// Parses the queue entry's args. values[0] holds "id:count" segments separated by ';'. Each
    /// count is capped at the ships of that id the player owns, and only positive counts are added.
    /// For example, "101:5;102:8" with 3 of ship 101 and none of 102 yields only ship 101 with 3.
    /// Parsing stops at the first segment without a colon, such as the empty piece after a trailing
    /// ';'.
    /// </summary>
    private void AddToTroopToHeal(net_pb.PBStrings strs) {
        if (Game.AlliancesMgr.TroopToHeal.Count > 0) {
            Game.AlliancesMgr.TroopToHeal.Clear();
        }
        string AddStr = strs.values[0];
        string[] curAdd = AddStr.Split(';');
        foreach (string one in curAdd) {
            string[] arg = one.Split(':');
            if (arg.Length < 2) {
                break;
            }
            net_pb.C2SCureTroop troopCure = new net_pb.C2SCureTroop();
            troopCure.id = int.Parse(arg[0]);
            int sum = int.Parse(arg[1]);
            int My = Game.AlliancesMgr.GetCountByShipId(troopCure.id);
            if (sum < My) {
                troopCure.count = sum;
            }
            else {
                troopCure.count = My;
            }
            if (troopCure.count > 0) {
                Game.AlliancesMgr.TroopToHeal.Add(troopCure);
            }
        }
    }

	/// <summary>
	/// Reloads the pools from the local totals. Oil maps to GetLocalStone, energy to GetLocalWood
	/// and uranium to GetLocalSilver, the same pairing SetRes and OnClickFreeReqairBtn use.
	/// </summary>
	public static void ResetResouse()
	{
        haveOil = Game.LocalResMgr.GetLocalStone();
        haveEnergy = Game.LocalResMgr.GetLocalWood();
        haveAranium = Game.LocalResMgr.GetLocalSilver();
    }

    /// <summary>
    /// Collapses every visible row that is expanded, by calling the row's own open toggle and
    /// tween.
    /// </summary>
    public void closeAllRepairs() {
        foreach (var Item in RepairDic) {
            if (RepairDic[Item.Key].gameObject.activeSelf && RepairDic[Item.Key].Opend) {
                RepairDic[Item.Key].OnClickOpenSprite();
                RepairDic[Item.Key].Playtween();
            }
        }
    }


    #region Bottom
    /// <summary>
    /// Lowers the static pools by the unit heal cost of the ship id times AllRepairNum; an unknown
    /// id leaves them unchanged. OnAllAddToQueueBtn calls it after each MaxHeal, so the next ship
    /// is sized against what remains.
    /// </summary>
    public static void CutDownRes(int id, long AllRepairNum) {
        ExlData data = ExlDataMgr.Ship;
        ExlRow row = data.GetRowById(id);
        if (row == null) {
            return;
        }
        int oilNum = (int)row.GetRowField(ExlField_Ship.CVPHealOil); //单价
        int energyNum = (int)row.GetRowField(ExlField_Ship.CVPHealEnergy); //单价
        int araniumNum = (int)row.GetRowField(ExlField_Ship.CVPHealUranium); //单价
        haveOil -= AllRepairNum * oilNum;
        haveEnergy -= AllRepairNum * energyNum;
        haveAranium -= AllRepairNum * araniumNum;

    }
    /// <summary>
    /// Writes "have/need" for each resource, with the "have" part red when the need exceeds it. The
    /// need comes from GetUsedRes, so ChooseID's count is taken from its row rather than from the
    /// queue.
    /// </summary>
    public void SetRes(int ChooseID = 0) {
        int oil = GetUsedRes(1,ChooseID);
        int energy = GetUsedRes(2, ChooseID);
        int aranium = GetUsedRes(3, ChooseID);
        long localOil = Game.LocalResMgr.GetLocalStone();
        long localDenewable = Game.LocalResMgr.GetLocalWood();
        long localArolytic = Game.LocalResMgr.GetLocalSilver();
        if (oil > localOil) {
            ResOil.text = Red + GameCoinUtil.CoinFormat(localOil) + Green + "/" + GameCoinUtil.CoinFormat(oil);
        }
        else {
            ResOil.text = Green + GameCoinUtil.CoinFormat(localOil) + "/" + GameCoinUtil.CoinFormat(oil);
        }
        if (energy > localDenewable) {
            ResElectria.text = Red + GameCoinUtil.CoinFormat(localDenewable) + Green + "/" + GameCoinUtil.CoinFormat(energy);
        }
        else {
            ResElectria.text = Green + GameCoinUtil.CoinFormat(localDenewable) + "/" + GameCoinUtil.CoinFormat(energy);
        }
        if (aranium > localArolytic) {
            ResUranium.text = Red + GameCoinUtil.CoinFormat(localArolytic) + Green + "/" + GameCoinUtil.CoinFormat(aranium);
        }
        else {
            ResUranium.text = Green + GameCoinUtil.CoinFormat(localArolytic) + "/" + GameCoinUtil.CoinFormat(aranium);
        }
    }

    /// <summary>
    /// Sums count times unit price over TroopToHeal (index 1 is oil, 2 is energy, anything else
    /// uranium), skipping zero counts and ChooseID. The chosen ship is then added from its row's
    /// RepairNum, if that row exists and is active. For example, 4 of ship A at 10 oil queued plus
    /// a row for chosen B showing 3 at 20 oil gives 40 + 60 = 100.
    /// </summary>
    private int GetUsedRes(int index, int ChooseID = 0) {
        int result = 0;
        for (int i = 0; i < Game.AlliancesMgr.TroopToHeal.Count; i++) {
            if (Game.AlliancesMgr.TroopToHeal[i].count == 0 || Game.AlliancesMgr.TroopToHeal[i].id == ChooseID) {
                continue;
            }
            result += Game.AlliancesMgr.TroopToHeal[i].count * GetOneNeedRes(Game.AlliancesMgr.TroopToHeal[i].id, index);
        }
        if (RepairDic.ContainsKey(ChooseID) && RepairDic[ChooseID].gameObject.activeSelf) {
            result += RepairDic[ChooseID].RepairNum * GetOneNeedRes(ChooseID,index);
        }
        return result;
    }

    /// <summary>
    /// Unit heal price of one ship for the given resource index; 0 for an unknown id, so unknown
    /// ships add no cost.
    /// </summary>
    public static int GetOneNeedRes(int id, int index) {
        int result = 0;
        ExlData data = ExlDataMgr.Ship;
        ExlRow row = data.GetRowById(id);
        if (row == null) {
            return result;
        }
        if (index == 1) {
            result = (int)row.GetRowField(ExlField_Ship.CVPHealOil); //单价
        }
        else if (index == 2) {
            result = (int)row.GetRowField(ExlField_Ship.CVPHealEnergy); //单价
        }
        else {
            result = (int)row.GetRowField(ExlField_Ship.CVPHealUranium); //单价
        }
        return result;
    }
    #endregion

    /// <summary>
    /// Closes all panels, switches the scene with the list [1, 0], and centres the view on the
    /// tower's unit position.
    /// </summary>
    public void OnClickTowerPoint() {
        WorldUIMain.Instance.CloseAllUIPanel();
        List<int> sceneList = new List<int>();
        sceneList.Add(1);
        sceneList.Add(0);

        WorldUIMain.Instance.OnSceneChange(sceneList);

        WorldUnit newUnit = World.TransformLandToUnit(TowerUnitX, TowerUnitY);
        WorldUIMain.Instance.GotoPositionByUnit(newUnit.x, newUnit.y);
    }

    /// <summary>
    /// Sends the repair march. If the player's base is farther from the tower than config arg3, it
    /// shows DebrisCantRepair and stops. Otherwise each TroopToHeal entry becomes a PBArg3 with the
    /// ship id in arg2 and the count in arg3. The march goes to the tower's unit, and the view
    /// switches as in OnClickTowerPoint but centres on the player's own position.
    /// </summary>
    public void OnClickToTower() {
        WorldUnit toPoint = World.TransformLandToUnit(TowerUnitX, TowerUnitY);
        WorldUnit fromPoint = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        int distance = World.GetDistance(fromPoint.x, fromPoint.y, toPoint.x, toPoint.y);
        if (distance > int.Parse(ExlField_GameConfig.GetArg3(TowerRangeConfig))) {
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)CommonMessageEnum.DebrisCantRepair, false, int.Parse(ExlField_GameConfig.GetArg3(TowerRangeConfig)));
            return;
        }

        List<net_pb.PBArg3> arg3s = new List<net_pb.PBArg3>();
        for (int i = 0; i < Game.AlliancesMgr.TroopToHeal.Count; i++) {
            net_pb.PBArg3 info = new net_pb.PBArg3();
            info.arg1 = 0;
            info.arg2 = Game.AlliancesMgr.TroopToHeal[i].id;
            info.arg3 = Game.AlliancesMgr.TroopToHeal[i].count;
            arg3s.Add(info);
        }
        GameSendMsg.C2SMarch(WorldMarchEnum.AllianceTowerRepair, toPoint.x, toPoint.y, 0, 0, 0, 0, arg3s, 0);

        WorldUIMain.Instance.CloseAllUIPanel();
        List<int> sceneInt = new List<int>();
        sceneInt.Add(1);
        sceneInt.Add(0);

        WorldUIMain.Instance.OnSceneChange(sceneInt);

        World.Instance.GotoMyPosition();
    }


    /// <summary>
    /// Fills TroopToHeal as far as resources and tower capacity allow. Capacity starts at
    /// AllianceTowerRepairNum and the pools at the local totals. Ships are taken in
    /// SortHospitalRepairShip order, so earlier ships are served first and later ones get what is
    /// left. When WoundNum is 0 it returns early and leaves TroopToHeal untouched.
    /// </summary>
    public void OnAllAddToQueueBtn() {
        ResetResouse();
        canRepairNum = Game.AlliancesMgr.AllianceTowerRepairNum;
        tempCanRepairNum = 0;
        if (Game.AlliancesMgr.WoundNum == 0) {
            return;
        }

        Game.AlliancesMgr.TroopToHeal.Clear();
        foreach (var Item in Game.AlliancesMgr.SortHospitalRepairShip()) {
            net_pb.C2SCureTroop troopCure = new net_pb.C2SCureTroop();
            troopCure.id = Item.id;
            troopCure.count = MaxHeal(Item.id, Item.count); //maxHeal
            CutDownRes(troopCure.id, troopCure.count);
            if (troopCure.count > 0) {
                Game.AlliancesMgr.TroopToHeal.Add(troopCure);
            }
        }
        
        // Reports the change to TroopToHeal; the expanded rows are collapsed afterwards.
        Game.AlliancesMgr.MonitorTroopHealChange();

        closeAllRepairs();
    }

    /// <summary>
    /// Returns the largest count of the ship id that can be healed. Each resource with a positive
    /// unit price limits it to pool divided by price, and a pool at or below zero returns 0. For
    /// example, 1000 oil at 30 gives 33, 500 uranium at 20 gives 25, and an energy price of 0
    /// leaves the 50 wounded, so the minimum is 25. With ExceptThisRes false, this ship's current
    /// queued cost is added back, so its own reservation counts as available.
    /// </summary>
    public int MaxHeal(int id, int WoundNumber, bool ExceptThisRes = true, bool isAutoAll = true) {
        ExlData data = ExlDataMgr.Ship;
        ExlRow row = data.GetRowById(id);
        if (row == null) {
            return 0;
        }
        int oilNum = (int)row.GetRowField(ExlField_Ship.CVPHealOil); //单价
        int energyNum = (int)row.GetRowField(ExlField_Ship.CVPHealEnergy); //单价
        int araniumNum = (int)row.GetRowField(ExlField_Ship.CVPHealUranium); //单价
        long oilMax = WoundNumber;
        long energyMax = WoundNumber;
        long araniumMax = WoundNumber;
        long allMax = WoundNumber;
        int toHealNum = 0;
        if (!ExceptThisRes) {
            toHealNum = GetToHealNumByID(id);
        }

        if (oilNum > 0) {
            if (haveOil + toHealNum * oilNum > 0) {
                oilMax = (haveOil + toHealNum * oilNum) / oilNum;
            }
            else {
                return 0;
            }
        }
        if (energyNum > 0) {
            if (haveEnergy + toHealNum * energyNum > 0) {
                energyMax = (haveEnergy + toHealNum * energyNum) / energyNum;
            }
            else {
                return 0;
            }
        }
        if (araniumNum > 0) {
            if (haveAranium + toHealNum * araniumNum > 0) {
                araniumMax = (haveAranium + toHealNum * araniumNum) / araniumNum;
            }
            else {
                return 0;
            }
        }
        List<long> resMax = new List<long>();
        resMax.Add(oilMax);
        resMax.Add(energyMax);
        resMax.Add(araniumMax);
        resMax.Sort();
        for (int i = 0; i < resMax.Count; i++) {
            if (resMax[i] < allMax) {
                allMax = resMax[i];
            }
        }

        // Auto mode spends the shared capacity. With capacity 100, a first ship that can take 70
        // leaves canRepairNum at 30 and tempCanRepairNum at 70. A second ship that can take 50
        // then gets 30, bringing the used total to 100. Any later ship gets 0 from the first
        // check.
        if (isAutoAll) {
            if (tempCanRepairNum >= Game.AlliancesMgr.AllianceTowerRepairNum) {
                return 0;
            }
            if (canRepairNum >= allMax) {
                canRepairNum -= (int)allMax;
                tempCanRepairNum += allMax;
                return (int)allMax;
            }
            else {
                tempCanRepairNum += canRepairNum;
                return canRepairNum;
            }
        }
        else {
            // Manual mode caps the count by the capacity left after the other queued ships, from
            // CheckTroopToHeal.
            int max = CheckTroopToHeal(id);
            if (max > allMax) {
                return (int)allMax;
            }
            else {
                return max;
            }
        }
    }

    /// <summary>
    /// Tower capacity minus the counts of every queued ship except id. It goes negative when the
    /// other ships already exceed capacity.
    /// </summary>
    public int CheckTroopToHeal(int id) {
        int curCount = 0;
        curCount = Game.AlliancesMgr.AllianceTowerRepairNum;
        for (int i = 0; i < Game.AlliancesMgr.TroopToHeal.Count; i++) {
            if (Game.AlliancesMgr.TroopToHeal[i].id != id) {
                curCount -= Game.AlliancesMgr.TroopToHeal[i].count;
            }
        }
        return curCount;
    }

    /// <summary>
    /// Queued count of the ship id from the first matching entry; 0 when the ship isn't queued.
    /// </summary>
    public static int GetToHealNumByID(int id) {
        int result = 0;
        foreach (var Item in Game.AlliancesMgr.TroopToHeal) {
            if (Item.id == id) {
                result = Item.count;
                break;
            }
        }
        return result;
    }

    #region OnClickResOptBtn
    /// <summary>
    /// Acts only on updates to the player's own store. In BuildInit it shows the store panel,
    /// reloads myResOptInfo and the labels, sets state 2 and starts the countdown. Any other state
    /// restores the normal panel, sets state 3 and stops the countdown.
    /// </summary>
    void RefreshResOptInfo(net_pb.PBTowerStore info) {
        if (info.marchId == Game.AlliancesMgr.SelfTowerResOptInfo.marchId) {
            if (info.state == (int)net_pb.BuildResOptionType.BuildInit) {
                MyNormalObj.SetActive(false);
                MyResOptObj.SetActive(true);
                myResOptInfo = Game.AlliancesMgr.SelfTowerResOptInfo;
                SetSelfResCount();
                canClickResOptState = 2;
                bolTimeUpdate = true;
            }
            else {
                MyNormalObj.SetActive(true);
                MyResOptObj.SetActive(false);
                canClickResOptState = 3;
                bolTimeUpdate = false;
            }
        }
    }

    /// <summary>
    /// When the removed march is the player's own store, the countdown stops and the button returns
    /// to state 1. The help-all button is refreshed either way.
    /// </summary>
    void RefreshMyResOptInfoRemove(int marchId) {
        if (marchId == myResOptInfo.marchId) {
            bolTimeUpdate = false;
            canClickResOptState = 1;
        }
        InitHelpBtnState();
    }

    /// <summary>
    /// If any of the helped ids is the player's own store, the help rate is redrawn from
    /// MyCurHelpCount. The badge, button and list are refreshed on every call.
    /// </summary>
    void RefreshMyHelpCountNum(List<net_pb.PBIntLongKeyValue> ids) {
        for (int i = 0; i < ids.Count; i++) {
            if (ids[i].key == myResOptInfo.marchId) {
                RefreshHelpCountRate(Game.AlliancesMgr.MyCurHelpCount);
            }
        }
        InitHelpBtnState();
        CVPCountUpdate();
        initResOptList();
    }

    /// <summary>
    /// Counts the stores the player can still help for the badge: owned by someone else, endTime
    /// later than Game.GetServerTimeSeconds() divided by 1000, fewer helpers than MaxResHelpCount,
    /// not yet helped by this role, and in BuildInit. Counts above 99 show as "99+", and zero hides
    /// the badge.
    /// </summary>
    void CVPCountUpdate() {
        int num = 0;
        foreach (net_pb.PBTowerStore info in Game.AlliancesMgr.AllianceResOptInfoList) {
            if (info.roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id
                && info.endTime > Game.GetServerTimeSeconds() / 1000
                && info.helpedRoles.Count < Game.AlliancesMgr.MaxResHelpCount
                && !info.helpedRoles.Contains(Singleton<Game>.Instance.ClientRoleInfo.role_id)
                && info.state == (int)net_pb.BuildResOptionType.BuildInit) {
                num++;
            }
        }
        if (num > 0) {
            ResOptCountLabel.gameObject.SetActive(true);
            if (num > 99) {
                ResOptCountLabel.text = "99+";
            }
            else {
                ResOptCountLabel.text = num.ToString();
            }
        }
        else {
            ResOptCountLabel.gameObject.SetActive(false);
        }
    }

    void initResOptListEvent() {
        CVPCountUpdate();
        initResOptList();
        InitHelpBtnState();
    }

    /// <summary>
    /// Builds the resource-protection tab. It reads the help limit and rate, the player's collect
    /// and retreat marches and own store, then sets the state. A collect march not yet in state
    /// 100, with no own store, gives state 2. An own store whose retreat is in MARCH_RESULT gives
    /// state 3 and sets isReturning. An own store that hasn't expired shows its panel and starts
    /// the countdown. Anything else keeps state 1 with the normal panel.
    /// </summary>
    private void InitAllResOpt() {
        maxHelpCount = int.Parse(ExlField_GameConfig.GetArg3((int)GameConfigEnum.TowerMaxHelp));
        helpCountRate = float.Parse(ExlField_GameConfig.GetArg4((int)GameConfigEnum.TowerMaxHelp))/10000;

        resOptToMarchInfo = Game.MyMarchListMgr.GetBattleMarchByMarchType((int)WorldMarchType.TowerResOptCollect);
        resOptReturnMarchInfo = Game.MyMarchListMgr.GetBattleMarchByMarchType((int)WorldMarchType.TowerResOptRetreat);
        myResOptInfo = Game.AlliancesMgr.SelfTowerResOptInfo;

        canClickResOptState = 1;
        MyNormalObj.SetActive(true);
        MyResOptObj.SetActive(false);

        if (resOptToMarchInfo != null && resOptToMarchInfo.marchType == (int)WorldMarchType.TowerResOptCollect
            && resOptToMarchInfo.state != 100 && Game.AlliancesMgr.SelfTowerResOptInfo.marchId==0) {
            bolTimeUpdate = false;
            canClickResOptState = 2;
            MyNormalObj.SetActive(true);
            MyResOptObj.SetActive(false);
        }
        else if (Game.AlliancesMgr.SelfTowerResOptInfo != null
            && Game.AlliancesMgr.SelfTowerResOptInfo.marchId != 0
            && Game.AlliancesMgr.SelfTowerResOptInfo.roleId != 0) {
            if (resOptReturnMarchInfo != null && resOptReturnMarchInfo.marchType == (int)WorldMarchType.TowerResOptRetreat && resOptReturnMarchInfo.state == (int)net_pb.MarchState.MARCH_RESULT) {
                bolTimeUpdate = false;
                canClickResOptState = 3;
                isReturning = true;
                MyNormalObj.SetActive(true);
                MyResOptObj.SetActive(false);
            }
            else if (Game.GetServerTimeSeconds() / 1000 <= Game.AlliancesMgr.SelfTowerResOptInfo.endTime) {
                bolTimeUpdate = true;
                canClickResOptState = 1;
                isReturning = false;
                MyNormalObj.SetActive(false);
                MyResOptObj.SetActive(true);
            }
        }

        // These run after the state is set; SetSelfResCount also sets returnTime for Update.
        initResOptList();
        SetSelfResCount();

        RefreshHelpCountRate(Game.AlliancesMgr.MyCurHelpCount);
        InitHelpBtnState();

    }

    /// <summary>
    /// Refills the list table from initTowerResList, skipping the player's own stores and any store
    /// not in BuildInit. Table children are hidden first so pooled rows are reused, and rows are
    /// renamed list0, list1 and so on in display order. isHaveList follows the sorted list's size
    /// before that skip.
    /// </summary>
    void initResOptList() {
        int CurCell = 0;
        List<net_pb.PBTowerStore> ResOptList = initTowerResList();
        for (int i = 0; i < ResOptTable.transform.childCount; i++) {
            ResOptTable.transform.GetChild(i).gameObject.SetActive(false);
        }

        if (ResOptList.Count > 0) {
            isHaveList = true;
            BgResOptTextureObj.SetActive(false);
            BgResOptBottomTXObj.SetActive(false);
            for (int i = 0; i < ResOptList.Count; i++) {
                if (Singleton<Game>.Instance.ClientRoleInfo.role_id != ResOptList[i].roleId && ResOptList[i].state == (int)net_pb.BuildResOptionType.BuildInit) {
                    AllianceTowerResOptList component = GetFreeResOptList();
                    if (component != null) {
                        component.gameObject.name = "list" + CurCell;
                        component.InitResOptList(ResOptList[i]);
                        CurCell++;
                    }
                }
            }
            ResOptTable.GetComponent<UITable>().Reposition();
        }
        else {
            isHaveList = false;
            BgResOptTextureObj.SetActive(true);
            BgResOptBottomTXObj.SetActive(true);
        }
    }

    /// <summary>
    /// Splits the alliance stores into two groups. One holds stores that are full (helpedRoles at
    /// least maxHelpCount) or already helped by this role; the other holds the remaining BuildInit
    /// stores. Each group is sorted by helper count, most first, and the helpable group comes
    /// first. Stores in neither group, such as non-BuildInit stores this role hasn't helped, are
    /// dropped. List.Sort isn't stable, so stores with equal counts can change order.
    /// </summary>
    List<net_pb.PBTowerStore> initTowerResList() {
        List<net_pb.PBTowerStore> SortResList = new List<net_pb.PBTowerStore>();
        List<net_pb.PBTowerStore> isHelpingList = new List<net_pb.PBTowerStore>();
        List<net_pb.PBTowerStore> isHelpedList = new List<net_pb.PBTowerStore>();

        for (int i = 0; i < Game.AlliancesMgr.AllianceResOptInfoList.Count; i++) {
            if (Game.AlliancesMgr.AllianceResOptInfoList[i].helpedRoles.Count>=maxHelpCount) {
                isHelpedList.Add(Game.AlliancesMgr.AllianceResOptInfoList[i]);
            }
            else if(Game.AlliancesMgr.AllianceResOptInfoList[i].helpedRoles.Contains(Singleton<Game>.Instance.ClientRoleInfo.role_id)){
                isHelpedList.Add(Game.AlliancesMgr.AllianceResOptInfoList[i]);
            }
            else if (!Game.AlliancesMgr.AllianceResOptInfoList[i].helpedRoles.Contains(Singleton<Game>.Instance.ClientRoleInfo.role_id) && Game.AlliancesMgr.AllianceResOptInfoList[i].state == (int)net_pb.BuildResOptionType.BuildInit) {
                isHelpingList.Add(Game.AlliancesMgr.AllianceResOptInfoList[i]);
            }
        }
        isHelpingList.Sort(ResOptInfoSort);
        isHelpedList.Sort(ResOptInfoSort);
        SortResList.AddRange(isHelpingList);
        SortResList.AddRange(isHelpedList);
        return SortResList;
    }

    /// <summary>
    /// Comparison for descending helper count: 3 helpers against 1 returns -1, which puts the 3
    /// first.
    /// </summary>
    private int ResOptInfoSort(net_pb.PBTowerStore a, net_pb.PBTowerStore b) {
        int oneCount = a.helpedRoles.Count;
        int otherCount = b.helpedRoles.Count;
        if (oneCount > otherCount) {
            return -1;
        }
        else if (oneCount < otherCount) {
            return 1;
        }
        else {
            return 0;
        }
    }

    /// <summary>
    /// Same pooling as GetFreeTowerList, for resource-protection rows parented under ResOptTable.
    /// </summary>
    AllianceTowerResOptList GetFreeResOptList() {
        if (totalList == null) {
            return null;
        }
        int i;
        for (i = 0; i < totalList.Count; i++) {
            if (totalList[i] != null) {
                if (!totalList[i].gameObject.activeSelf) {
                    totalList[i].gameObject.SetActive(true);
                    return totalList[i];
                }
            }
        }
        GameObject obj = NGUITools.AddChild(ResOptTable, resOptListPrefab);
        AllianceTowerResOptList list = obj.GetComponent<AllianceTowerResOptList>();
        totalList.Add(list);
        return list;
    }


    /// <summary>
    /// Sets returnTime to endTime minus Game.GetServerTimeSeconds() divided by 1000, then writes
    /// each stored resource amount, with COAL going to the electric label. Labels for types that
    /// aren't present keep their previous text.
    /// </summary>
    void SetSelfResCount() {
        if (myResOptInfo == null) {
            return;
        }
        returnTime = myResOptInfo.endTime-Game.GetServerTimeSeconds() / 1000;
        for (int i = 0; i < myResOptInfo.res.Count; i++) {
            if (myResOptInfo.res[i].type == (int)ResourceType.COAL) {
                ResOptElectricLab.text = GameCoinUtil.CoinFormat(myResOptInfo.res[i].arg1);
            }
            else if (myResOptInfo.res[i].type == (int)ResourceType.OIL) {
                ResOptOilLab.text = GameCoinUtil.CoinFormat(myResOptInfo.res[i].arg1);
            }
            else if (myResOptInfo.res[i].type == (int)ResourceType.UARNIUM) {
                ResOptUraniumLab.text = GameCoinUtil.CoinFormat(myResOptInfo.res[i].arg1);
            }
        }
    }

    /// <summary>
    /// Help-all is enabled only when the list has entries and CheckHelpAllBtnState finds one to
    /// help.
    /// </summary>
    void InitHelpBtnState() {
        if (Game.AlliancesMgr.AllianceResOptInfoList == null || Game.AlliancesMgr.AllianceResOptInfoList.Count == 0) {
            HelpAllBtn.isEnabled = false;
            return;
        }
        if (CheckHelpAllBtnState()) {
            HelpAllBtn.isEnabled = true;
        }
        else {
            HelpAllBtn.isEnabled = false;
        }
    }

    /// <summary>
    /// Returns true at the first store this role hasn't helped that has fewer than MaxResHelpCount
    /// helpers and is in BuildInit. Unlike CVPCountUpdate, it doesn't exclude the player's own
    /// stores or check endTime.
    /// </summary>
    bool CheckHelpAllBtnState() {
        for (int i = 0; i < Game.AlliancesMgr.AllianceResOptInfoList.Count; i++) {
            if (!Game.AlliancesMgr.AllianceResOptInfoList[i].helpedRoles.Contains(Singleton<Game>.Instance.ClientRoleInfo.role_id)
                && Game.AlliancesMgr.AllianceResOptInfoList[i].helpedRoles.Count < Game.AlliancesMgr.MaxResHelpCount
                && Game.AlliancesMgr.AllianceResOptInfoList[i].state == (int)net_pb.BuildResOptionType.BuildInit) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The rate label is helpCount times the whole-percent rate: a helpCountRate of 0.05 gives 5,
    /// so 3 helps show 15%. The cast truncates, so a rate below 1 percent shows 0%. Once helpCount
    /// reaches maxHelpCount the whole count text takes the [96FF7C] tag; below that, only the
    /// maximum does.
    /// </summary>
    void RefreshHelpCountRate(int helpCount) {
        float helpRate = helpCountRate * 100;
        MyHelpRateLab.text = helpCount * (int)helpRate + "%";
        if (helpCount >= maxHelpCount) {
            MyHelpCountLab.text = "[96FF7C]" + helpCount + "/" + maxHelpCount;
        }
        else {
            MyHelpCountLab.text = helpCount + "/" + "[96FF7C]" + maxHelpCount;
        }
    }

    /// <summary>
    /// Only state 1 opens the store window, and only when the base is within config arg2 of the
    /// tower; farther away it shows ResOptCantResOpt. Every other state shows the SelfChoose
    /// message.
    /// </summary>
    public void OnClickResSaveOptBtn() {
        if (canClickResOptState == 1) {
            WorldUnit toPoint = World.TransformLandToUnit(Game.AlliancesMgr.AllianceInfo.towerPoint.x, Game.AlliancesMgr.AllianceInfo.towerPoint.y);
            WorldUnit fromPoint = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
            int distance = World.GetDistance(fromPoint.x, fromPoint.y, toPoint.x, toPoint.y);
            if (distance > int.Parse(ExlField_GameConfig.GetArg2(TowerRangeConfig))) {
                Singleton<MessageTotalMgr>.Instance.PushMessage((int)CommonMessageEnum.ResOptCantResOpt, false, int.Parse(ExlField_GameConfig.GetArg2(TowerRangeConfig)));
                return;
            }

            ComponentBase com = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceTowerResOpt");
            AllianceTowerResOpt ResOptCom = (AllianceTowerResOpt)com;
            ResOptCom.InitMarket();
        }
        else {
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)CommonMessageEnum.SelfChoose,false);
        }
    }

    /// <summary>
    /// Asks for confirmation with text 1579. On confirm, OnClickResDancelSaveBtn2 sends the go-home
    /// request for the own store's march.
    /// </summary>
    public void OnClickResDancelSaveBtn() {
        MessageCase say = new MessageCase();
        say.Show(ExlDataMgr.GetText(1579), WorldUIMain.Instance.CenterCityUI, OnClickResDancelSaveBtn2);
        return;
    }
    void OnClickResDancelSaveBtn2(object obj) {
        GameSendMsg.C2SMarchGoHome(Game.AlliancesMgr.SelfTowerResOptInfo.marchId);
    }

    /// <summary>
    /// Sends a single request to help all. The window refreshes only through its subscribed events,
    /// not here.
    /// </summary>
    public void HelpAllResOptList() {
        GameSendMsg.AllianceTowerResHelpAll();
    }
    #endregion

    #region Btns
    /// <summary>
    /// Switches to the buff tab: openState 1, title shown, all bottom bars hidden and the march
    /// timer closed.
    /// </summary>
    public void OnClickAllianceTowerBtn() {
        AllianceTowerBtn.Set(true);
        FreeRepairBtn.Set(false);
        ResOptBtn.Set(false);

        openState = 1;
        TopTitleLab.gameObject.SetActive(true);
		// ChangeRadioButton gets 0 for the selected tab and 1 for the others; the other tab
		// handlers follow the same pattern.
		Singleton<Game>.Instance.ChangeRadioButton (0, AllianceTowerBtn.gameObject);
		Singleton<Game>.Instance.ChangeRadioButton (1, FreeRepairBtn.gameObject);
		Singleton<Game>.Instance.ChangeRadioButton (1, ResOptBtn.gameObject);

        BottomBgPanel.SetActive(false);
        RepairBottomObj.SetActive(false);
        ResOptBottomObj.SetActive(false);

        AllianceTowerPanel.SetActive(true);
        FreeRepairParentPanel.SetActive(false);
        ResOptPanel.SetActive(false);
        BgResOptBottomTXObj.SetActive(false);
        NoRepairBottomObj.SetActive(false);

        AllianceTowerTable.GetComponent<UITable>().Reposition();
        AllianceTowerTable.transform.parent.GetComponent<UIScrollView>().ResetPosition();

        if (QueueTimeBottom != null) {
            QueueTimeBottom.Close();
        }
    }

    /// <summary>
    /// Switches to the repair tab (openState 2). With a march, the timer bar replaces the repair
    /// bottom and the placeholders. Without one, shipNum from the last AddAllRepairs decides
    /// whether the placeholders show. The resource labels are reset to the local totals against 0,
    /// and the row effects follow whether marchInfo is a repair march in MARCH_BATTLE.
    /// </summary>
    public void OnClickFreeReqairBtn() {
        AllianceTowerBtn.Set(false);
        FreeRepairBtn.Set(true);
        ResOptBtn.Set(false);

        openState = 2;
        TopTitleLab.gameObject.SetActive(false);
		Singleton<Game>.Instance.ChangeRadioButton (1, AllianceTowerBtn.gameObject);
		Singleton<Game>.Instance.ChangeRadioButton (0, FreeRepairBtn.gameObject);
		Singleton<Game>.Instance.ChangeRadioButton (1, ResOptBtn.gameObject);

        BottomBgPanel.SetActive(true);
        ResOptBottomObj.SetActive(false);
        if (IsHaveMarch == true) { //有队列
            RepairBottomObj.SetActive(false);
            NoRepairObj.SetActive(false);
            NoRepairBottomObj.SetActive(false);

            if (QueueTimeBottom != null) {
                QueueTimeBottom.gameObject.SetActive(true);
            }
        }
        else {//没有队列
            RepairBottomObj.SetActive(true);
            if (shipNum > 0) { //医院里有舰船，能维修。 NoRepairObj 不显示
                NoRepairObj.SetActive(false);
                NoRepairBottomObj.SetActive(false);
            }
            else { //医院里没有舰船，NoRepairObj  显示，该背景根据医院里有无船作相应背景更改，回传有或无都是此处更改。

                NoRepairObj.SetActive(true);
                NoRepairBottomObj.SetActive(true);
            }

            if (QueueTimeBottom != null) {
                QueueTimeBottom.Close();
            }
        }

        AllianceTowerPanel.SetActive(false);
        FreeRepairParentPanel.SetActive(true);
        ResOptPanel.SetActive(false);
        BgResOptBottomTXObj.SetActive(false);


        long oil = Game.LocalResMgr.GetLocalStone();
        long denewable = Game.LocalResMgr.GetLocalWood();
        long arolytic = Game.LocalResMgr.GetLocalSilver();

        ResOil.text = Green + GameCoinUtil.CoinFormat(oil) + "/" + GameCoinUtil.CoinFormat(0);
        ResElectria.text = Green + GameCoinUtil.CoinFormat(denewable) + "/" + GameCoinUtil.CoinFormat(0);
        ResUranium.text = Green + GameCoinUtil.CoinFormat(arolytic) + "/" + GameCoinUtil.CoinFormat(0);
        if (this.marchInfo != null && this.marchInfo.marchType == (int)WorldMarchType.ALLIANCE_TOWER_REPAIRSHIP && marchInfo.state == (int)net_pb.MarchState.MARCH_BATTLE) {
            QueueTimeEffect = true;
            SetRepairEffect();
        }
        else {
            QueueTimeEffect = false;
            SetRepairEffect();
        }
    }

    /// <summary>
    /// Switches to the resource-protection tab (openState 3). isHaveList from the last
    /// initResOptList decides whether the empty hint shows or the table is laid out.
    /// </summary>
    public void OnClickResOptBtn() {
        AllianceTowerBtn.Set(false);
        FreeRepairBtn.Set(false);
        ResOptBtn.Set(true);

        openState = 3;
        TopTitleLab.gameObject.SetActive(false);

		Singleton<Game>.Instance.ChangeRadioButton (1, AllianceTowerBtn.gameObject);
		Singleton<Game>.Instance.ChangeRadioButton (1, FreeRepairBtn.gameObject);
		Singleton<Game>.Instance.ChangeRadioButton (0, ResOptBtn.gameObject);

        BottomBgPanel.SetActive(true);
        RepairBottomObj.SetActive(false);
        ResOptBottomObj.SetActive(true); 
        NoRepairBottomObj.SetActive(false);

        AllianceTowerPanel.SetActive(false);
        FreeRepairParentPanel.SetActive(false);
        ResOptPanel.SetActive(true);

        if (isHaveList) {
            BgResOptBottomTXObj.SetActive(false);
            ResOptTable.GetComponent<UITable>().Reposition();
        }
        else {
            BgResOptBottomTXObj.SetActive(true);
        }

        if (QueueTimeBottom != null) {
            QueueTimeBottom.Close();
        }
    }
    #endregion

}
