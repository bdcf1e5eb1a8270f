/*
 * Runs a panel for one rally or defence march. The panel shows both sides' names and coordinates,
 * a countdown with a progress bar, and pooled rows of joined or reinforcing fleets under a
 * ship-count summary, and it turns a reinforce button on or off. OnEnable resets the timer and
 * counters, so InitRallyInfo must run after it. InitRallyInfo stores the march and its lists,
 * fills the labels, starts the countdown and asks the server for participants, using hall-of-war
 * requests for RallyType 0 and embassy requests otherwise. Replies come through Game events
 * subscribed in Awake: reinforcement lists rebuild the rows, and alliance-war updates close the
 * panel once the rally is gone.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class WarMassUI : ComponentBase
{
    public UILabel TitleTypeLabel;
    public UILabel OrigPoint;
    public UILabel TargetPoint;
    public GameObject AllianceWarListParent;
    public UISlider TimeSlider;
    public UILabel RallyOwnerLab;
    public UITexture RallyOwnerRankTex;
    public UITexture TargetRankTex;
    public UILabel TargetLab;
    public UIButton ReinforceBtn;
    public UILabel ReinforceBtnLab;
    public UILabel RallyCountLab;
    public UILabel TimeLab;
    public UILabel RallyOwnerLabel;
    public UILabel RallyTargetLabel;
    public UILabel TimeUnitlMarchLabel;
    /// <summary>
    /// Row prefab loaded once in Awake; every row, including the defender and prepare rows, is an
    /// instance of it under AllianceWarListParent.
    /// </summary>
    private GameObject EmbassyListPerfab;
    /// <summary>
    /// Starts as an empty message, so OnEnable can read its times before InitRallyInfo assigns the
    /// real march.
    /// </summary>
    private PBMarchInfo MInfo = new PBMarchInfo();
    /// <summary>
    /// 0 selects hall-of-war rally requests and texts; any other value selects embassy (defence)
    /// requests and texts.
    /// </summary>
    private int RallyType = 0;
    private int RallyId = 0;
    /// <summary>
    /// True while the countdown in Update is running; set by InitRallyInfo, cleared by InitAwake
    /// and when the time reaches zero.
    /// </summary>
    private bool bol = false;
    private float TimeSecond = 0;
    /// <summary>
    /// Divisor for the slider; it is set to the march's targetTime itself, not to a difference of
    /// times.
    /// </summary>
    private float AllTimeSecond = 0;
    /// <summary>
    /// NGUI colour tags; "[-]" in the built strings closes the most recent colour.
    /// </summary>
    private string Blue = "[0F87DA]";
    private string Green = "[45F72E]";
    private S2CDefendWarshipFormation Defencer;
    private GameObject DefenderObj;
    private GameObject DefenderPrePareObj;
    private int currentCount = 0;

    //布防之后的
    private List<PBMarchInfo> allRainForceMarch = new List<PBMarchInfo>();

    /// <summary>
    /// Subscribes once per object lifetime, so the handlers also fire while the panel is disabled;
    /// OnDestroy removes the same handlers, and removing a new delegate with the same target and
    /// method matches the stored one.
    /// </summary>
    void Awake()
    {
        EmbassyListPerfab = GameAssetCache.LoadPrefab("Prefabs/DockArti/HallRallyItemList", false, true) as GameObject;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += new Game.OnS2CPlayerMarchChange(Instance_S2CPlayerMarchChangeEvt);
        Singleton<Game>.Instance.EmbassyReinforcesSuccess += new Game.OnEmbassyReinforcesSuccess(PlayerReinforcesSuccess);
        Singleton<Game>.Instance.AllianceWarCountUpdate += new Game.OnAllianceWarCountUpdate(AllianceWarChangeUpdate);
        Singleton<Game>.Instance.HallWarAllianceMarches += new Game.OnHallWarAllianceMarches(S2CAllianceMarches);
    }

    /// <summary>
    /// Resets per-opening state but keeps MInfo, Defencer, the stored lists and the pooled rows;
    /// resetting index restarts the row names at HallRallyItemList0.
    /// </summary>
    private void InitAwake()
    {
        RallyType = 0;
        RallyId = 0;
        bol = false;
        TimeSecond = 0;
        AllTimeSecond = 0;
        currentCount = 0;
        AllArmy = 0;
        AllCanAdd = 0;
        JoinRallyCount = 0;
        index = 0;
        ReinforceBtn.isEnabled = true;
    }

    void OnEnable()
    {
        InitAwake();
        // Remaining seconds also subtract the queue manager's countdown value, unlike the
        // march-change handler, which uses targetTime minus curTime only.
        TimeSecond = MInfo.targetTime - MInfo.curTime - Game.QueTimeMgr.returnCountDowm();
    }

    /// <summary>
    /// Any march change re-requests the participant list, so the rows refresh even when the changed
    /// march is not the shown one.
    /// </summary>
    void Instance_S2CPlayerMarchChangeEvt(PBMarchInfo info)
    {
        if (RallyType == 0)
        {
            GameSendMsg.HallOfWarRallyMarches(RallyId);
        }
        else
        {
            GameSendMsg.EmbassyPlayerReinforces(MInfo.target.x, MInfo.target.y);
        }
        // Only a change to the shown march replaces MInfo and restarts the timer from the new
        // times.
        if (MInfo != null && MInfo.marchId == info.marchId)
        {
            MInfo = info;
            AllTimeSecond = info.targetTime;
            TimeSecond = info.targetTime - info.curTime;
        }
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= new Game.OnS2CPlayerMarchChange(Instance_S2CPlayerMarchChangeEvt);
        Singleton<Game>.Instance.EmbassyReinforcesSuccess -= new Game.OnEmbassyReinforcesSuccess(PlayerReinforcesSuccess);
        Singleton<Game>.Instance.AllianceWarCountUpdate -= new Game.OnAllianceWarCountUpdate(AllianceWarChangeUpdate);
        Singleton<Game>.Instance.HallWarAllianceMarches -= new Game.OnHallWarAllianceMarches(S2CAllianceMarches);
    }
    /// <summary>
    /// Each frame shows the whole seconds left, then subtracts RealTime.deltaTime, so the label
    /// lags the value by one frame; at zero or below the window closes once and the flag stops
    /// further ticks.
    /// </summary>
    void Update()
    {
        if (bol)
        {
            if (TimeSecond <= 0)
            {
                bol = false;
                WorldUIMain.Instance.CloseUIWindow(0);
                return;
            }
            TimeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)TimeSecond);
            TimeSecond -= RealTime.deltaTime;
            // With AllTimeSecond 100 and 25 seconds left, the slider reads 1 - 25/100 = 0.75.
            TimeSlider.value = 1 - TimeSecond / AllTimeSecond;
        }
    }

    /// <summary>
    /// Shows a loading overlay for up to 10 seconds; S2CAllianceMarches closes it when the reply
    /// arrives.
    /// </summary>
    private void AllianceWarChangeUpdate()
    {
        LittleLoading.Open(10.0f);
        GameSendMsg.HallOfWarAllianceMarches();
    }

    /// <summary>
    /// Closes the window when the shown RallyId no longer appears in either the defend or the rally
    /// march lists; a null reply only hides the overlay.
    /// </summary>
    private void S2CAllianceMarches(S2CAllianceMarches Marches)
    {
        LittleLoading.Close();
        if (Marches == null)
            return;
        bool contain = false;
        if(Marches.defend_marches != null)
        {
            foreach (PBMarchInfo m in Marches.defend_marches)
            {
                if (m == null)
                    continue;
                if(RallyId == m.rallyId)
                {
                    contain = true;
                    break;
                }
            }
        }
        // Rally marches are searched only if the defend list had no match.
        if (contain == false && Marches.rally_marches != null)
        {
            foreach (PBMarchInfo m in Marches.rally_marches)
            {
                if (m == null)
                    continue;
                if (RallyId == m.rallyId)
                {
                    contain = true;
                    break;
                }
            }
        }
        if (contain == false)
        {
            WorldUIMain.Instance.CloseUIWindow(0);
        }
    }

    /// <summary>
    /// Keeps the received list so ClickReinforceBtn can pass it on to RallyDefendInfo.
    /// </summary>
    private void PlayerReinforcesSuccess(List<PBMarchInfo> MarchInfo)
    {
        allRainForceMarch.Clear();
        allRainForceMarch = MarchInfo;

        CreatPlayerReinforces(MarchInfo);
    }

    /// <summary>
    /// Hides rather than destroys, so the same objects are reused by CreatPlayerReinforces and
    /// GetFreeList.
    /// </summary>
    private void ClearTransform()
    {
        if (DefenderObj != null)
        {
            DefenderObj.SetActive(false);
        }

        if (DefenderPrePareObj != null)
        {
            DefenderPrePareObj.SetActive(false);
        }

        foreach (HallRallyItemList rally in rallylist)
        {
            rally.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the visible rows. All rows are hidden first, then the defender and prepare rows
    /// return when a formation exists, and one pooled row is filled per march. The count label and
    /// button are then updated and the table is laid out again.
    /// </summary>
    private void CreatPlayerReinforces(List<PBMarchInfo> MarchInfo)
    {
        ClearTransform();
        if (Defencer != null)
        {
            if (DefenderObj == null)
            {
                DefenderObj = NGUITools.AddChild(AllianceWarListParent, EmbassyListPerfab);
            }
            else
            {
                DefenderObj.SetActive(true);
            }
            ResetItemName(DefenderObj);
            HallRallyItemList hallItem = DefenderObj.GetComponent<HallRallyItemList>();
            hallItem.InitDefender(Defencer);

            if (DefenderPrePareObj == null)
            {
                DefenderPrePareObj = NGUITools.AddChild(AllianceWarListParent, EmbassyListPerfab);
            }
            else
            {
                DefenderPrePareObj.SetActive(true);
            }
            ResetItemName(DefenderPrePareObj);
            HallRallyItemList Prepareitem = DefenderPrePareObj.GetComponent<HallRallyItemList>();
            Prepareitem.InitPrepare(Defencer);
        }
        // Rows are taken from the pool in list order, and new ones are created only when every
        // pooled row is already shown.
        foreach (PBMarchInfo info in MarchInfo)
        {
            //先找出空闲的列表
            HallRallyItemList rallyItem = GetFreeList();
            GameObject localIitem = null;
            //无空闲的添加
            if (rallyItem == null)
            {
                localIitem = NGUITools.AddChild(AllianceWarListParent, EmbassyListPerfab);
                ResetItemName(localIitem);
                rallyItem = localIitem.GetComponent<HallRallyItemList>();
                rallylist.Add(rallyItem);
            }
            else
            {
                ResetItemName(rallyItem.gameObject);
            }
            // The third argument is always 1 here; the row also gets the stored mCount and
            // alliance-march lists.
            rallyItem.InitEmbassyList(info, mCount, 1, marches);

            // In rally mode, a row owned by the local player disables the button, except when the
            // shown march is a reckon rally, railgun build or railgun rally.
            if (RallyType == 0)
            {
                if (info.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id && MInfo.marchType != (int)QueueMarchType.MarchTypeReckonRally && MInfo.marchType != (int)QueueMarchType.MarchTypeBuildRailgun && MInfo.marchType != (int)QueueMarchType.MarchTypeRailgunRally)
                {
                    SetBtnFalse(false);
                }
            }
        }
        SetAllNumLabel();
        // RepositionLate re-lays out the table after rows were shown, hidden or added in this
        // pass.
        AllianceWarListParent.GetComponent<UITable>().RepositionLate();
    }


    /// <summary>
    /// Shown rows marked ContainAC count toward the base total. All other shown rows count as joined
    /// reinforcements and are shown after a blue "+".
    /// </summary>
    private void SetAllNumLabel()
    {
        // Only active rows count, so rows hidden by ClearTransform drop out of the totals.
        int CurrentNum = 0;
        JoinRallyCount = 0;
        if (DefenderObj != null && DefenderObj.activeSelf)
        {
            CurrentNum = DefenderObj.GetComponent<HallRallyItemList>().AllShipsNum;
        }
        foreach (var rally in rallylist)
        {
            if (!rally.gameObject.activeSelf)
            {
                continue;
            }
            if (rally.ContainAC)
            {
                CurrentNum += rally.AllShipsNum;
            }
            else
            {
                JoinRallyCount += rally.AllShipsNum;
            }
        }
        // Example: base 120, nothing joined and AllArmy 300 gives "120[-]/300"; with 40 joined and
        // AllCanAdd 180 it gives "120", then blue "+40", then "/300", then blue "+180".
        if (JoinRallyCount == 0)
        {
            RallyCountLab.text = CurrentNum.ToString() + "[-]/" + AllArmy.ToString();
        }
        else
        {
            RallyCountLab.text = CurrentNum.ToString() + Blue + "+" + JoinRallyCount.ToString() + "[-]/" + AllArmy.ToString() + Blue + "+" + AllCanAdd.ToString();

        }

		// When the prepare row is shown, this text replaces the one above: the prepare ships and a
		// prepare capacity of prepareCapacity times 6 are inserted in green.
		if (DefenderPrePareObj != null && DefenderPrePareObj.activeSelf) 
		{
			if (JoinRallyCount == 0)
			{
				RallyCountLab.text = CurrentNum.ToString() + Green + "+" + DefenderPrePareObj.GetComponent<HallRallyItemList>().PrepareNum + "[-][-]/" + AllArmy.ToString() + Green + "+" + Defencer.prepareCapacity * 6 + "[-]";
			}
			else
			{
				RallyCountLab.text = CurrentNum.ToString() + Green + "+" + DefenderPrePareObj.GetComponent<HallRallyItemList>().PrepareNum + "[-]" + Blue + "+" + JoinRallyCount.ToString() + "[-]/" + AllArmy.ToString() + Green + "+" + Defencer.prepareCapacity * 6 + "[-]" + Blue + "+" + AllCanAdd.ToString();
			}
		}

        // Disables the button once the joined ships reach the extra capacity; with AllCanAdd 0
        // this happens even when nobody has joined.
        if (JoinRallyCount >= AllCanAdd)
        {
            SetBtnFalse(false);
        }
    }

    //获取空闲的列表
    private HallRallyItemList GetFreeList()
    {
        // Reactivates the first hidden row it finds as a side effect, so the caller receives a row
        // that is already visible; returns null when all rows are in use.
        foreach (HallRallyItemList rally in rallylist)
        {
            if (rally.gameObject.activeSelf == false)
            {
                rally.gameObject.SetActive(true);
                return rally;
            }
        }
        return null;
    }

    /// <summary>
    /// Both totals are set in InitRallyInfo as a value times 6 and only read when the count label
    /// is built.
    /// </summary>
    private int AllArmy = 0;
    private int AllCanAdd = 0;
    private int JoinRallyCount = 0;
    int index = 0;
    /// <summary>
    /// Pool of march rows; rows are only ever added, never removed.
    /// </summary>
    private List<HallRallyItemList> rallylist = new List<HallRallyItemList>();

    /// <summary>
    /// Alliance marches given to InitRallyInfo; may become null there, which makes
    /// IfJoinPVEByTarget return false.
    /// </summary>
    S2CAllianceMarches marches = new S2CAllianceMarches();

    /// <summary>
    /// 初始化 远征 布防 集结等消息
    /// </summary>
    /// <param name="Type">种类</param>
    public void InitRallyInfo(PBMarchInfo MarchInfo, int Type, List<PBIntKeyValue> mCount, List<PBIntKeyValue> warcount, S2CAllianceMarches marches = null, S2CDefendWarshipFormation Defencer = null)
    {
        // The parameters shadow the fields of the same names, so this. is needed to store them.
        this.Defencer = Defencer;
        this.mCount = mCount;
        warount = warcount;
        this.marches = marches;

        MInfo = MarchInfo;

        RallyType = Type;
        // Enables the button first; each later check can only disable it, so any one failing
        // condition leaves it off.
        SetBtnFalse(true);

        SetTimeLabel();
        Singleton<Game>.Instance.RallyCount = Singleton<Game>.Instance.DefenCount = 0;

        // The owner's alliance tag is shown in parentheses only when it is non-empty.
        if (MarchInfo.originAllianceTag == string.Empty)
        {
            RallyOwnerLab.text = MarchInfo.heroName;
        }
        else
        {
            RallyOwnerLab.text = "(" + MarchInfo.originAllianceTag + ")" + MarchInfo.heroName;
        }
        // The rank texture of the side the panel is about is set to 60 by 60. The button is
        // disabled if the player already has a march in this rally, or in defence mode a
        // dock-defence march at the target.
        if (Type == 0)
        {
            RallyOwnerRankTex.height = 60;
            RallyOwnerRankTex.width = 60;
            if (Game.MyMarchListMgr.GetByRallyID(MInfo.rallyId) != null)
            {
                SetBtnFalse(false);
            }
        }
        else
        {
            TargetRankTex.height = 60;
            TargetRankTex.width = 60;
            if (Game.MyMarchListMgr.GetBattleMarchByMarchType(MInfo.target.x, MInfo.target.y, (int)QueueMarchType.MarchTypeDefenceDock, false) != null)
            {
                SetBtnFalse(false);
            }
        }
        // Pirate marches name the target by pirate faction instead of by role name.
        if (MarchInfo.marchType == (int)QueueMarchType.MarchTypeRaiders)
        {
            TargetLab.text = ExlField_PirateData.GetPirateFactionByID(MarchInfo.pirateId);
        }
        else if (MarchInfo.targetAllianceTag == string.Empty)
        {
            TargetLab.text = MarchInfo.targetRoleName;
        }
        else
        {
            TargetLab.text = "(" + MarchInfo.targetAllianceTag + ")" + MarchInfo.targetRoleName;
        }
        //目标坐标
        WorldUnit landUnit = World.TransformLandToUnit(MarchInfo.target.x, MarchInfo.target.y);
        WorldUnit ViewPoint = World.TransformUnitToViewUnit(landUnit.x, landUnit.y);
        //初始坐标
        WorldUnit landUnit2 = World.TransformLandToUnit(MarchInfo.origin.x, MarchInfo.origin.y);
        WorldUnit ViewPoint2 = World.TransformUnitToViewUnit(landUnit2.x, landUnit2.y);

        OrigPoint.text = "[u]X:" + ViewPoint2.x + " Y:" + ViewPoint2.y + "[/u]";
        TargetPoint.text = "[u]X:" + ViewPoint.x + " Y:" + ViewPoint.y + "[/u]";

        //-------------------------------------------------------------------------

        //集结之后该玩家部署的飞行器总数
        int playerRallySum = 0;
        // No break, so with duplicate keys the last matching value wins; the sum is later
        // published as RallyCount or DefenCount.
        foreach (PBIntKeyValue pair in mCount)
        {
            if (MarchInfo.rallyId == pair.key)
            {
                playerRallySum = pair.value;
            }
        }

        //集结里面本身存在的飞机
        foreach (PBIntKeyValue st in MarchInfo.troop)
        {
            currentCount += st.value;
        }

        //布防的时候，或者不是主动集结参与者的飞机数量
        int beginAircraft = 0;
        int adderReinfoce = 0;
        if (Type == 0 || Defencer == null)
        {
            foreach (PBIntKeyValue st in MarchInfo.troop)
            {
                beginAircraft += st.value;
            }
        }
        else if (Defencer.defendWarShipFormation.ship != null)
        {
            //主动集结后重新打开的
            foreach (S2CGridWarShip st in Defencer.defendWarShipFormation.ship)
            {
                beginAircraft += st.num;
            }
        }

        // Example: command 50 gives AllArmy 300, and rallyTroopCapacity 30 gives AllCanAdd 180.
        AllArmy = MarchInfo.command * 6;
        AllCanAdd = MarchInfo.rallyTroopCapacity * 6;

        foreach (PBIntKeyValue pair in warount)
        {
            if (pair.key == MarchInfo.marchId)
            {
                adderReinfoce += pair.value;
            }
        }

        if (Type == 1)
        {
            // For defence, target reinforce capacity overrides the rally value set just above,
            // and with a formation the carrier-based army does too.
            AllCanAdd = MarchInfo.targetReinforceTroopCapacity * 6;
            // Example: command value 100 plus buff 20, with a percentage buff of 500 over 10000,
            // gives 120 * 10500 / 10000 = 126, and times 6 gives 756.
            if (Defencer != null)
            AllArmy = (ExlField_CVData.GetCommandRealValue(Defencer.aircraftCarrier.infoId, Defencer.aircraftCarrier.level) + ExlField_CVData.GetAddBuffer(Defencer.aircraftCarrier.infoId, 119)) * (10000 + ExlField_CVData.GetAddBuffer(Defencer.aircraftCarrier.infoId, 54)) / 10000 * 6;
        }

        // Builds the label from the rows as they stand now; CreatPlayerReinforces builds it again
        // whenever it rebuilds the rows.
        SetAllNumLabel();

        //时间
        AllTimeSecond = MInfo.targetTime;
        // Starting the countdown here relies on OnEnable having already run, since InitAwake
        // clears bol.
        TimeSecond = MInfo.targetTime - MInfo.curTime - Game.QueTimeMgr.returnCountDowm();
        bol = true;

        RallyId = MarchInfo.rallyId;

        // Rally mode blocks the player's own rally; defence mode blocks reinforcing the player's
        // own base, then asks for that base's reinforcements.
        if (RallyType == 0)
        {
            if (MarchInfo.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                SetBtnFalse(false);
            }
            TitleTypeLabel.text = ExlDataMgr.GetText(2806);
            Singleton<Game>.Instance.RallyCount = playerRallySum;
            ReinforceBtnLab.text = ExlDataMgr.GetText(2814);
            GameSendMsg.HallOfWarRallyMarches(RallyId);
        }
        else
        {
            if (MarchInfo.targetRoleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                SetBtnFalse(false);
            }
            TitleTypeLabel.text = ExlDataMgr.GetText(2807);
            Singleton<Game>.Instance.DefenCount = playerRallySum;
            ReinforceBtnLab.text = ExlDataMgr.GetText(2841);
            GameSendMsg.EmbassyPlayerReinforces(MarchInfo.target.x, MarchInfo.target.y);
        }


        // Creates or reuses the defender and prepare rows before any reply arrives, so they are
        // already shown when the first list is built.
        if (Defencer != null)
        {
            if (DefenderObj == null)
            {
                DefenderObj = NGUITools.AddChild(AllianceWarListParent, EmbassyListPerfab);
            }
            else
            {
                DefenderObj.SetActive(true);
            }
            ResetItemName(DefenderObj);
            HallRallyItemList hallItem = DefenderObj.GetComponent<HallRallyItemList>();
            hallItem.InitDefender(Defencer);

            if (DefenderPrePareObj == null)
            {
                DefenderPrePareObj = NGUITools.AddChild(AllianceWarListParent, EmbassyListPerfab);
            }
            else
            {
                DefenderPrePareObj.SetActive(true);
            }
            ResetItemName(DefenderPrePareObj);
            HallRallyItemList Prepareitem = DefenderPrePareObj.GetComponent<HallRallyItemList>();
            Prepareitem.InitPrepare(Defencer);
        }

        // In defence mode the target shown is the target member's alliance position when found in
        // the member list; otherwise the march target stays.
        if (RallyType == 1)
        {
            foreach (PBAllianceMember mem in Game.AlliancesMgr.AllianceInfo.members)
            {
                if (mem.role_id == MInfo.targetRoleId)
                {
                    landUnit = World.TransformLandToUnit(mem.point.x, mem.point.y);
                    break;
                }
            }
        }
         ViewPoint = World.TransformUnitToViewUnit(landUnit.x, landUnit.y);
         TargetPoint.text = "[u]X:" + ViewPoint.x + " Y:" + ViewPoint.y + "[/u]";
    }

    /// <summary>
    /// false disables the button and greys its label; true enables it with a white label.
    /// </summary>
    private void SetBtnFalse(bool isActive)
    {
        if (isActive == false)
        {
            ReinforceBtn.isEnabled = false;
            ReinforceBtnLab.color = Color.gray;
        }
        else
        {
            ReinforceBtn.isEnabled = true;
            ReinforceBtnLab.color = Color.white;
        }
    }

    /// <summary>
    /// Only the rally-wait state keeps white texts; any other state uses the other caption and
    /// colour and disables the button.
    /// </summary>
    private void SetTimeLabel()
    {
        if (MInfo.state == (int)MarchState.MILITARY_STATE_RALLY_WAIT)
        {
            TimeUnitlMarchLabel.text = ExlDataMgr.GetText(2837);
            TimeUnitlMarchLabel.color = Color.white;
            TimeLab.color = Color.white;
        }
        else
        {
            TimeUnitlMarchLabel.text = ExlDataMgr.GetText(2838);
            TimeUnitlMarchLabel.color = new Color(194.0f / 255, 14.0f / 255, 16.0f / 255);
            TimeLab.color = new Color(194.0f / 255, 14.0f / 255, 16.0f / 255);
            SetBtnFalse(false);
        }
    }

    private List<PBIntKeyValue> mCount = new List<PBIntKeyValue>();
    private List<PBIntKeyValue> warount = new List<PBIntKeyValue>();

    /// <summary>
    /// For pirate marches, the checks refuse a second march at the same target and a joined rally
    /// on that target. They also refuse while the pirate countdown at that tile runs, each with its
    /// own message.
    /// </summary>
    private void ClickReinforceBtn()
    {
        //海盗检测
        if (MInfo.marchType == (int)QueueMarchType.MarchTypeRaiders)
        {
            PBMarchInfo reinforceBattle = Game.MyMarchListMgr.GetBattleMarchByMarchType(MInfo.target.x, MInfo.target.y, (int)QueueMarchType.MarchTypeRaidersReinforce, true);
            PBMarchInfo raiderBattle = Game.MyMarchListMgr.GetBattleMarchByMarchType(MInfo.target.x, MInfo.target.y, (int)QueueMarchType.MarchTypeRaiders, true);
            //驻防
            if (reinforceBattle != null && reinforceBattle.state != (int)MarchOperation.OpBattle)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120024);
                return;
            }
            //进攻海盗
            if (raiderBattle != null && raiderBattle.state != (int)MarchOperation.OpBattle)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120025);
                return;
            }
            // Passing the shown marchId skips this march itself, so only other rallies on the same
            // target block the click.
            if (IfJoinPVEByTarget(MInfo.target.x, MInfo.target.y, MInfo.marchId))
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120025);
                return;
            }
            WorldUnit unit = World.TransformLandToUnit(MInfo.target.x, MInfo.target.y);
            if (Game.PirateMgr.GetCountDown(unit.x, unit.y) > 0)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120026);
                return;
            }
        }
        // Without the ArtiDock building unlocked, an error box opens with a text that depends on
        // the mode.
        if (Game.CityMgr.IfUnlock(BuildingType.ArtiDock) == false)
        {
            if (RallyType == 0)
            {
                ErrorBox.InitErrorBox(ExlDataMgr.GetText(1204), false, false);
            }
            else
            {
                ErrorBox.InitErrorBox(ExlDataMgr.GetText(3937), false, false);
            }
            return;
        }
        // The window open can return null, in which case nothing is initialised.
        ComponentBase RallyUI = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/DockArti/RallyDefendInfo", 0);
        if (RallyUI == null)
            return;
        (RallyUI as RallyDefendInfo).Init(MInfo, Defencer, mCount, RallyType, JoinRallyCount, allRainForceMarch);
    }

    /// <summary>
    /// Returns true when another rally march (with a different marchId) targets the same
    /// coordinates and one of the player's battle marches belongs to that rally; false when no
    /// alliance marches are stored.
    /// </summary>
    public bool IfJoinPVEByTarget(int x, int y, int marchId = 0)
    {
        if (marches == null)
            return false;
        foreach (PBMarchInfo info in marches.rally_marches)
        {
            if (info.target.x == x && info.target.y == y && info.marchId != marchId)
            {
                foreach (KeyValuePair<int, PBMarchInfo> pair in Game.MyMarchListMgr.MyBattleMarchInfoList)
                {
                    if (pair.Value.rallyId == info.rallyId)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Gives each filled row a new increasing name; the counter only resets in InitAwake, so names
    /// keep growing across rebuilds.
    /// </summary>
    private void ResetItemName(GameObject obj)
    {
        obj.name = "HallRallyItemList" + index;
        ++index;
    }

    //关闭UI
    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseUIWindow();
    }

    //起始点
    public void GoToOriginPoint()
    {
        // Closes the panels, switches to the world scene when outside it, centres on the origin
        // and blinks that tile if its land data and object are loaded.
        WorldUIMain.Instance.CloseAllUIPanel();
        if (!WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.OnSceneChange(null, true);
        }
        World.Instance.GotoPositionByLand(MInfo.origin.x, MInfo.origin.y);
        WorldUnit unit = World.TransformLandToUnit(MInfo.origin.x, MInfo.origin.y);
        WorldLandData data = World.Instance.GetWorldLandData(unit.x, unit.y);
        if (data != null)
        {
            if (data.worldLandObj != null)
            {
                data.worldLandObj.SetBlinkEffect(unit.x, unit.y);
            }
        }
    }
    //目标点
    public void GoToTargetPoint()
    {
        // Uses the same target as shown in the label: the alliance member's position in defence
        // mode when found, otherwise the march target.
        WorldUIMain.Instance.CloseAllUIPanel();
        if (!WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.OnSceneChange(null, true);
        }
        WorldUnit unit = World.TransformLandToUnit(MInfo.target.x, MInfo.target.y);

        if (RallyType == 1)
        {
            foreach (PBAllianceMember mem in Game.AlliancesMgr.AllianceInfo.members)
            {
                if (mem.role_id == MInfo.targetRoleId)
                {
                    unit = World.TransformLandToUnit(mem.point.x, mem.point.y);
                    break;
                }
            }
        }

        // Unlike the origin jump, this moves by unit coordinates with a 0.3 argument.
        World.Instance.GotoPositionByUnit(unit.x, unit.y, false, false, 0.3f);
        WorldLandData data = World.Instance.GetWorldLandData(unit.x, unit.y);
        if (data != null)
        {
            if (data.worldLandObj != null)
            {
                data.worldLandObj.SetBlinkEffect(unit.x, unit.y);
            }
        }      
    }
}
