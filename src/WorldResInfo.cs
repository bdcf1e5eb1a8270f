/*
 * A world-map popup shows information and action buttons for a tapped tile, a wonder, a moving
 * march or a PVE pirate attack. The entry points InitResInfo, InitWonder, StartInitMarch and
 * StartInitPVEAttack reset the shared mode fields (Res, myData, myMarch, OccupyType,
 * StartCountDown, isMarchAnimation, ISPVE). A Show* or Init* method then picks buttons from
 * ButtonTP by fixed index and flies them to preset slots through SetTweenPosition and
 * SetAllarrows. Update drives a per-frame countdown whose source depends on the mode. Each button
 * handler plays the CloseTS tween and names a matching "…2" method as its finish callback, so the
 * real action runs only after the popup has closed. Game events subscribed while the object is
 * enabled refresh or close the popup when the server reports changes.
 */
using UnityEngine;
using System;
using net_pb;
using System.Collections.Generic;

/// <summary>
/// Popup component for one world-map selection. Every Init entry point must run before any click
/// handler, because the handlers read Res, myData or myMarch without re-fetching them.
/// </summary>
public class WorldResInfo : MonoBehaviour
{
    #region 公有变量
    /// <summary>
    /// Close tween shared by every button. NGUI sends the message named in callWhenFinished to
    /// eventReceiver when the tween ends, so each handler rewrites those two fields to choose what
    /// runs after closing.
    /// </summary>
    public TweenScale CloseTS;

    /// <summary>
    /// Circle and power tweens are reset and replayed with a short duration by InitTweennAnimation
    /// on every open.
    /// </summary>
    public TweenAlpha CircleTA;
    public TweenScale CircleTS;

    public TweenAlpha PowerTA;
    public TweenPosition PowerTP;
    public TweenAlpha ButtonTA;

    public TweenAlpha MarchTA;
    public TweenPosition MarchTP;

    public TweenAlpha ResNameTA;
    public TweenPosition ResNameTP;

    /// <summary>
    /// Tweens for the march select icon row; only AddIconPrefab replays them, so they animate only
    /// for the player's own marches.
    /// </summary>
    public TweenAlpha MarchSelectIconTA;
    public TweenScale MarchSelectIconTS;
    /// <summary>
    /// One position tween per button or arrow, addressed by hard-coded index. Indices 0–3 and 31
    /// are the arrows placed by SetAllarrows; the rest are action buttons, up to index 30. The
    /// inspector array therefore needs at least 32 entries, or the layout code throws
    /// IndexOutOfRangeException.
    /// </summary>
    public TweenPosition[] ButtonTP;

    public UILabel ResName;
    public UISprite LocationBg;

    public GameObject ResNumAll;
    public UILabel ResNum;
    public UISprite ResSprite;

    public UILabel LocationLabel;

    /// <summary>
    /// Besides power and kill text, Update writes the countdown here on tile panels whose
    /// OccupyType is NULL.
    /// </summary>
    public UILabel PowerAndKill;//保护时间
    public GameObject PowerAndkillBG;

    /// <summary>
    /// MarchInfoOb and ResInfoOb are exclusive: march and PVE panels show the first, tile and
    /// wonder panels the second.
    /// </summary>
    public GameObject MarchInfoOb;
    public GameObject ResInfoOb;

    public UILabel MarchLeftTime;

    public GameObject OutCircle;

    /// <summary>
    /// The holder of the own-march icon row; its children are rebuilt by AddIconPrefab on each
    /// InitMarch for the player's own march.
    /// </summary>
    public GameObject MarchSeclectIcon;
    public GameObject MarchSeclectIconParent;

    /// <summary>
    /// Tile passed to InitResInfo. Click handlers read its indices and its res, and it stays set
    /// after march panels open, because only InitResInfo replaces it.
    /// </summary>
    private WorldLandData myData;
    /// <summary>
    /// Resource or building record on screen. InitResInfo sets it from the tile, InitWonder from
    /// info.wonder. Most handlers dereference it without a null check.
    /// </summary>
    private PBRss Res;
    /// <summary>
    /// Wonder payload; ShowWonder only checks it for null before laying out buttons.
    /// </summary>
    private S2CWonderInfo Wonder;

    /// <summary>
    /// March on screen; null for tile and wonder panels. FinishShow and MarchChangeEvt use null
    /// here to tell a tile panel from a march panel.
    /// </summary>
    private PBMarchInfo myMarch;

    /// <summary>
    /// Copy of Res.level taken in InitResInfo; OnScout2 sends it for plain land targets.
    /// </summary>
    private int level;

	/// <summary>
	/// Unit coordinates of the last support-army target, written by OnSuppotArmy2 before the
	/// reinforcement request goes out.
	/// </summary>
	public static float SupportArmyX;
	public static float SupportArmyY;
    #endregion

    #region 信息界面
    private const int Speed = 50;
    /// <summary>
    /// True only in march mode. Update then recomputes the countdown from the march each frame, and
    /// OnWarShipDetail2 picks its march branch.
    /// </summary>
    bool isMarchAnimation = false;

    /// <summary>
    /// Gate for all countdown work in Update. Clearing it also stops UpdateLeftCount on resource
    /// tiles.
    /// </summary>
    bool StartCountDown = false;
    /// <summary>
    /// Seconds left, counted down by real frame time and clamped at zero. Only the integer part is
    /// shown.
    /// </summary>
    float CountDown = 0;
    string CountDownText;

	public UILabel OcuubtnLabel;
	public UILabel AllianceBuildingLabel;

    /// <summary>
    /// Holds an OccupyTypeEnum value. ShowRes sets Mine, Alliance or Others for occupied resources;
    /// every other init resets it to NULL. UpdateLeftCount and OnWarShipDetail2 branch on it.
    /// </summary>
    int OccupyType = 0;
	public UISprite LittleWonderIcon;
	public UILabel LittleWonderAttackLabel;

    /// <summary>
    /// Stationed march on the occupied resource tile. ShowRes clears it, and UpdateLeftCount looks
    /// it up again once and caches it.
    /// </summary>
    private PBMarchInfo Resmarch;
    /// <summary>
    /// Last tile handled by ShowEmptyLand, read by OnOccupy2 and RemoveAllianceBuilding. It starts
    /// as a fresh instance, so those reads don't hit null before the first empty tile.
    /// </summary>
    private WorldLandData Landdata = new WorldLandData();

    void OnEnable()
    {
        // Each handler added here is removed in OnDisable with a new delegate of the same method.
        // C# delegate equality compares target and method, so the removal matches and listeners
        // don't pile up over repeated opens.
        Singleton<Game>.Instance.OnS2CShowWonderInfoEvt += new Game.OnS2CShowWonderInfoDel(InitWonder);
        Singleton<Game>.Instance.S2CLandResChangeEvt += new Game.OnS2CLandResChange(Instance_S2CLandResChangeEvt);
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += new Game.OnS2CPlayerMarchChange(MarchChangeEvt);
        Singleton<Game>.Instance.MoveInWorld += new Game.OnMoveInWorld(FinishShow);
        Singleton<Game>.Instance.JudgeKickOutFromTowerEve += new Game.OnJudgeKickOutFromTower(JudgeAllianceBtns);
        //世界地图  单机资源数据变化
        Singleton<Game>.Instance.S2CLandResChangeEvt += new Game.OnS2CLandResChange(RefreshOnBuildLandDataProcess);
        // Re-arms MarchChangeEvt, which CloseWorldResAndFalse silences while the close tween
        // plays.
        SetFalseing = false;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnS2CShowWonderInfoEvt -= new Game.OnS2CShowWonderInfoDel(InitWonder);
        Singleton<Game>.Instance.S2CLandResChangeEvt -= new Game.OnS2CLandResChange(Instance_S2CLandResChangeEvt);
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= new Game.OnS2CPlayerMarchChange(MarchChangeEvt);
        Singleton<Game>.Instance.MoveInWorld-= new Game.OnMoveInWorld(FinishShow);
        Singleton<Game>.Instance.JudgeKickOutFromTowerEve -= new Game.OnJudgeKickOutFromTower(JudgeAllianceBtns);
        //世界地图  单机资源数据变化
        Singleton<Game>.Instance.S2CLandResChangeEvt -= new Game.OnS2CLandResChange(RefreshOnBuildLandDataProcess);
        // OnDisable runs after the object is already inactive, so this SetActive(false) changes
        // nothing.
        SetFalse();
    }
    void Awake()
    {
        // Subscribed in Awake, not OnEnable, because OnSuppotArmy2 deactivates the popup before
        // sending its request. The reply arrives while the object is disabled and must still reach
        // S2CShipHelpSuccess.
        Singleton<Game>.Instance.DefendWarshipFormation += new Game.OnDefendWarshipFormation(S2CShipHelpSuccess);
    }
    void OnDestroy()
    {
        Singleton<Game>.Instance.DefendWarshipFormation -= new Game.OnDefendWarshipFormation(S2CShipHelpSuccess);
    }
    /// <summary>
    /// 资源点归零了
    /// </summary>
    void RefreshOnBuildLandDataProcess(net_pb.PBRss res)
    {
        // Matches by map point, so an update for any other resource leaves the popup open.
        if (this.Res != null && res != null && this.Res.point.x == res.point.x && this.Res.point.y == res.point.y)
        {
            CloseWorldResAndFalse();
        }
    }
    /// <summary>
    /// Shows a wonder as a tile-like panel: resource info area, no march, no countdown. Buttons
    /// come from ShowWonder.
    /// </summary>
    public void InitWonder(S2CWonderInfo info)
    {       
        OutCircle.SetActive(true);
        // Height 55 is the one-row info box; ShowRes uses 82 to fit the resource count row.
        LocationBg.height = 55;
        OccupyType = (int)OccupyTypeEnum.NULL;
        Wonder = info;
        Res = info.wonder;
        // Runs after Res is set, because ShowWonder reads Res.allianceId and Res.state to choose
        // its layout.
        ShowWonder();
        myMarch = null;
        MarchInfoOb.SetActive(false);
        ResInfoOb.SetActive(true);
        StartCountDown = false;
        isMarchAnimation = false;
        ISPVE = false;
        MarchSeclectIcon.SetActive(false);
        // An empty king alliance name keeps the previous value, which OnWonder2 later hands to the
        // wonder window.
        if(!string.IsNullOrEmpty(info.kingAllianceName))
        {
            AllianceNameOut = info.kingAllianceName;
        }
    }
    void Instance_S2CLandResChangeEvt(PBRss info)
    {
        
    }
    /// <summary>
    /// Server march updates re-run InitMarch only for the march on screen, rebuilding its buttons
    /// and name for the new state.
    /// </summary>
    void MarchChangeEvt(PBMarchInfo info)
    {
        // Ignores updates while the close tween runs, so a late update can't re-show buttons on a
        // closing popup.
        if (SetFalseing)
        {
            return;
        }
        if (myMarch != null && info.marchId == myMarch.marchId)
        {
            InitMarch(info);
        }
    }
    /// <summary>
    /// 进入完毕
    /// </summary>
    void FinishShow()
    {
        // Moving the world view closes PVE and march panels. Tile panels have myMarch null and
        // stay open.
        if (ISPVE)
        {
            StartCountDown = false;
            CloseWorldResAndFalse();
        }
        if (myMarch == null)//不是行军就不再进这里
        {
            return;
        }
        StartCountDown = false;
        CloseWorldResAndFalse();
    }

    /// <summary>
    /// Three countdown modes: PVE (ISPVE), march (isMarchAnimation), and tile, where only
    /// unoccupied panels show a countdown and UpdateLeftCount refreshes gathering progress.
    /// </summary>
    void Update()
    {
        if (StartCountDown)
        {
            if (ISPVE)
            {
                // Label text is re-read from the string table every frame in PVE mode.
                CountDownText = ExlDataMgr.GetText((int)UIStringItemEnum.WORLD_MARCH_ARRIVE_TIME);
                MarchLeftTime.text = CountDownText + " " + ((int)CountDown).ToSmartTimeFormatString();
                if (CountDown > 0)
                {
                    // Decrements only while positive, then clamps. For example, CountDown 0.01
                    // with deltaTime 0.016 becomes −0.006, is clamped to 0 and stops the
                    // countdown; the label shown that frame already read 0.
                    CountDown -= RealTime.deltaTime;
                }
                if (CountDown < 0)
                {
                    CountDown = 0;
                    StartCountDown = false;
                }
                // Keeps the camera on the popup's parent while the pirate attack counts down.
                UpdatePVEAnimation();
            }
            else
            {
                if (isMarchAnimation)
                {
                    // Runs before the label update, so while the march is still moving CountDown
                    // is replaced by targetTime − curTime each frame. The local decrement below
                    // only matters once the march has no time left.
                    UpdateMarchAnimation();
                    MarchLeftTime.text = CountDownText + " " + ((int)CountDown).ToSmartTimeFormatString();
                    if (CountDown > 0)
                    {
                        CountDown -= RealTime.deltaTime;
                    }
                    if (CountDown < 0)
                    {
                        CountDown = 0;
                        StartCountDown = false;
                    }
                }
                else
                {
                    if (OccupyType == (int)OccupyTypeEnum.NULL)
                    {
                        // The countdown is appended to CountDownText with no separator and
                        // followed by a newline.
                        PowerAndKill.text = CountDownText + ((int)CountDown).ToSmartTimeFormatString() + "\n";
                        if (CountDown > 0)
                        {
                            CountDown -= RealTime.deltaTime;
                        }
                        if (CountDown < 0)
                        {
                            CountDown = 0;
                            StartCountDown = false;
                        }
                    }
                }
                // Called every frame in the non-PVE modes; it returns at once unless a resource is
                // occupied.
                UpdateLeftCount();
            }
        }
    }
    /// <summary>
    /// Shows gathering progress as "gathered/left" on an occupied resource. Mine looks the
    /// stationed march up in the player's own march list, Alliance and Others in the world's cached
    /// marches.
    /// </summary>
    void UpdateLeftCount()
    {
        if (OccupyType == (int)OccupyTypeEnum.NULL)
        {
            return;
        }
        // Uses myData.res for the state and position but Res.leftCount for the total; InitResInfo
        // sets both from the same tile.
        if (myData != null && myData.res != null && myData.res.state == (int)PBRssState.STATE_OCCUPY)
        {
            // The lookup runs once per ShowRes, since ShowRes clears Resmarch and the result is
            // cached here.
            if (Resmarch == null)
            {
                if (OccupyType == (int)OccupyTypeEnum.Mine)
                {
                    Resmarch = Game.MyMarchListMgr.GetBattleMarchByIndex(myData.res.point.x, myData.res.point.y, MarchTypeDefine.MARCH_TYPE_STATIONED);
                }
                else
                {
                    Resmarch = World.Instance.GetCachedMarchByIndex(myData.res.point.x, myData.res.point.y, MarchTypeDefine.MARCH_TYPE_STATIONED);
                }
            }
            if (Resmarch != null)
            {
                // Only a march that is gathering has progress to show; other states leave the
                // label as ShowRes set it.
                if (Resmarch.state != (int)PBMarchState.MARCH_GATHER)
                {
                    return;
                }
                // Nothing gathered yet means no progress to report, so the plain count stays.
                if (Resmarch.getCount == 0)
                {
                    return;
                }
                // Gathered amount is getCount scaled by curTime over targetTime, shown with
                // thousands separators next to leftCount. Once curTime passes targetTime the label
                // is left as is.
                if (Resmarch.curTime <= Resmarch.targetTime)
                {
                    ResNum.text = ((long)((Resmarch.curTime / Resmarch.targetTime) * (Resmarch.getCount))).ToQianFenHaoString()+"/"+ ((long)Res.leftCount).ToQianFenHaoString();
                }
            }
        }
    }

    /// <summary>
    /// Refreshes myMarch from the player's battle march list by id. Marches of other players aren't
    /// in that list, so their snapshot from InitMarch stays.
    /// </summary>
    void UpdateMarchAnimation()
    {
        PBMarchInfo marchMy = Game.MyMarchListMgr.GetBattleMarchById(myMarch.marchId);
        if (marchMy != null)
        {
            myMarch = marchMy;
        }
        // While the march still has time left, the countdown and label come from its times and the
        // camera follows its sprite.
        if (myMarch.targetTime > myMarch.curTime)
        {
            CountDown = (int)(myMarch.targetTime - myMarch.curTime);
            CountDownText = ExlDataMgr.GetText((int)UIStringItemEnum.WORLD_MARCH_ARRIVE_TIME);
            WorldMarchMgr wmm = World.Instance.GetWorldMarchMgr(myMarch.marchId);
            if (wmm != null)
            {
                // Centers the camera 100 pixels above the march's current position.
                World.Instance.GotoPixelPosition(wmm.MarchGotoPosition.x,( wmm.MarchGotoPosition.y + 100 ));
            }
        }
    }

    void UpdatePVEAnimation()
    {
        Vector3 v3 = gameObject.transform.parent.localPosition;
        World.Instance.GotoPixelPosition(v3.x, (v3.y + 100));
    }

    /// <summary>
    /// Restarts the opening tweens with a 0.075 s duration. It must run after the Show* methods,
    /// because only buttons those made active are reset and replayed here.
    /// </summary>
    void InitTweennAnimation()
    {
        CircleTA.ResetToBeginning();
        CircleTS.ResetToBeginning();

        PowerTA.ResetToBeginning();
        PowerTP.ResetToBeginning();

        ButtonTA.ResetToBeginning();

        float duration = 0.075f;
        // Sets the short duration on every button, including inactive ones, so a button activated
        // later uses it too. Only active ones are reset.
        for (int i = 0; i < ButtonTP.Length; ++i)
        {
            if (ButtonTP[i].gameObject.activeSelf == true)
            {
                ButtonTP[i].ResetToBeginning();
            }
            ButtonTP[i].duration = duration;
        }

        CircleTA.duration = duration;
        CircleTA.PlayForward();

        CircleTS.duration = duration;
        CircleTS.PlayForward();

        PowerTA.duration = duration;
        PowerTA.PlayForward();

        PowerTP.duration = duration;
        PowerTP.PlayForward();

        ButtonTA.duration = duration;
        ButtonTA.PlayForward();

        ResNameTA.ResetToBeginning();
        ResNameTP.ResetToBeginning();
        ResNameTA.duration = duration;
        ResNameTA.PlayForward();

        ResNameTP.duration = duration;
        ResNameTP.PlayForward();

        // Plays only the buttons the Show* methods activated; hidden ones stay hidden.
        for (int i = 0; i < ButtonTP.Length; ++i)
        {
            if (ButtonTP[i].gameObject.activeSelf == true)
            {
                ButtonTP[i].PlayForward();
            }
        }
    }
	/// <summary>
	/// Entry point for a tapped tile. It clears march and PVE mode, then dispatches on land and
	/// resource type to the Show* method that fills labels and buttons.
	/// </summary>
	public void InitResInfo(WorldLandData data, PBRss info)
    {
        OccupyType = (int)OccupyTypeEnum.NULL;
        // Resets this flag, which S2CShipHelpSuccess reads; OnSuppotArmy2 sets it false before its
        // request.
        Singleton<Game>.Instance.IsAllianceShipHelp = true;
        OutCircle.SetActive(true);
        MarchInfoOb.SetActive(false);
        ResInfoOb.SetActive(true);
        StartCountDown = false;
        isMarchAnimation = false;
        ISPVE = false;
        MarchSeclectIcon.SetActive(false);

        myMarch = null;

        Res = info;
        if (Res != null)
        {
            level = Res.level;
        }
        myData = data;
        PowerAndKill.text = string.Empty;
        PowerAndkillBG.SetActive(false);
        // Hides every button and arrow first, so only those the chosen Show* method activates
        // appear.
        for (int i = 0; i < ButtonTP.Length; ++i)
        {
            ButtonTP[i].gameObject.SetActive(false);
        }
        // The label shows view coordinates converted from the tile's unit indices.
        WorldUnit wu = World.TransformUnitToViewUnit(data.xIndex, data.yIndex);
        LocationLabel.text = "(" + wu.x + "," + wu.y + ")";
        // Empty land means no resource and not DAYUAN land. Every later branch reads
        // data.res.type, so a tile with no res must stop at one of the first two branches. A type
        // matching no branch leaves every button hidden.
        if (data.res == null && (data.Data == null || data.Data.landType != (int)WorldLandTypeEnum.DAYUAN))
        {
            ShowEmptyLand(data);//显示城外空地
        }
        else if (data.res == null)
        {
            // DAYUAN land with no resource shows no buttons.
        }
        else if (data.res.type == (int)PBResType.RES_CITY)
        {
            ShowCity();

        }
        else if (data.res.type == (int)PBResType.RES_STATIONED)
        {
            Showstationed(data);

        }
        else if (data.res.type >= (int)PBResType.RES_ELECTRIC && data.res.type <= (int)PBResType.RES_URANIUM)
        {
            ShowRes(data);
        }
        else if (data.res.type == (int)PBResType.RES_ALLIANCE_BUILDING)
        {
            ShowAllianceBuilding(data);
        }
        else if (data.res.type == (int)PBResType.RES_LITTLE_WONDER)
        {
            ShowLittleWonder(data);
        }
        
        InitTweennAnimation();
        // Closes the pirate hint finger on every tile selection; ShowRes also closes it.
        PriateFinger.ClosePirateFinger();
    }
    /// <summary>
    /// Opens the popup for a march. The march and name tweens start here, InitMarch fills content,
    /// then InitTweennAnimation restarts the name tweens with the short duration.
    /// </summary>
    public void StartInitMarch(PBMarchInfo marchinfo)
    {
        OutCircle.SetActive(true);
        MarchTA.ResetToBeginning();
        MarchTP.ResetToBeginning();

        MarchTP.PlayForward();
        MarchTA.PlayForward();

        ResNameTA.ResetToBeginning();
        ResNameTP.ResetToBeginning();
        ResNameTA.PlayForward();

        ResNameTP.PlayForward();

        InitMarch(marchinfo);
        InitTweennAnimation();
    }
    /// <summary>
    /// Same opening sequence as StartInitMarch, but for a PVE pirate attack.
    /// </summary>
    public void StartInitPVEAttack(S2CPirate PVEInfo)
    {
        OutCircle.SetActive(true);
        MarchTA.ResetToBeginning();
        MarchTP.ResetToBeginning();

        MarchTP.PlayForward();
        MarchTA.PlayForward();

        ResNameTA.ResetToBeginning();
        ResNameTP.ResetToBeginning();
        ResNameTA.PlayForward();

        ResNameTP.PlayForward();

        InitPVEAttack(PVEInfo);
        InitTweennAnimation();
    }
    /// <summary>
    /// True only in PVE mode. Update then counts down without recomputing, and FinishShow closes
    /// the popup.
    /// </summary>
    bool ISPVE = false;
    /// <summary>
    /// Puts the popup in march mode and fills the name and buttons. It also runs again from
    /// MarchChangeEvt for each server update of the same march.
    /// </summary>
    void InitMarch(PBMarchInfo marchinfo)
    {
        LocationBg.height = 55;
        isMarchAnimation = true;
        OccupyType = (int)OccupyTypeEnum.NULL;
        // Mode flags are set before the null check below, so the countdown state is correct even
        // when it returns early.
        StartCountDown = true;
        ISPVE = false;
        myMarch = marchinfo;
        if (MarchInfoOb == null)//为null直接返回不处理
        {
            return;
        }
        MarchInfoOb.SetActive(true);
        ResInfoOb.SetActive(false);

        MarchSeclectIcon.SetActive(false);

        for (int i = 0; i < ButtonTP.Length; ++i)
        {
            ButtonTP[i].gameObject.SetActive(false);
        }
        ResNumAll.SetActive(false);

        ResName.gameObject.SetActive(true);
        // A march with an alliance tag shows "(tag)heroName", otherwise just the hero name.
        if (!string.IsNullOrEmpty(marchinfo.originAllianceTag))
        {
            ResName.text = "(" + marchinfo.originAllianceTag + ")" + marchinfo.heroName;
        }
        else
        {
            ResName.text = marchinfo.heroName;
        }

        // The player's own march keeps the outer circle and gets the icon row and buttons. Other
        // marches hide the circle and get a name color for alliance members or for others; the
        // three colors are the ones ShowRes and Showstationed use.
        if (myMarch.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            OutCircle.SetActive(true);
            ResName.color = new Color(((float)0xEE) / 255, ((float)0x6C) / 255, ((float)0X0A) / 255);
            AddIconPrefab();
        }
        else
        {
            OutCircle.SetActive(false);
            if (Game.AlliancesMgr.isInMyAlliance(marchinfo.roleId))
            {
                ResName.color = new Color(((float)0x60) / 255, ((float)0xA6) / 255, ((float)0X2C) / 255);
            }
            else
            {
                ResName.color = new Color(((float)0xDB) / 255, ((float)0xD4) / 255, ((float)0xCE) / 255);
            }
        }
    }
    /// <summary>
    /// Puts the popup in PVE mode: fixed white name, no buttons. The countdown is copied from the
    /// pirate manager's matching entry.
    /// </summary>
    void InitPVEAttack(S2CPirate PVEInfo)
    {
        LocationBg.height = 55;
        isMarchAnimation = false;
        ISPVE = true;
        StartCountDown = true;
        MarchInfoOb.SetActive(true);
        ResInfoOb.SetActive(false);

        MarchSeclectIcon.SetActive(false);

        for (int i = 0; i < ButtonTP.Length; ++i)
        {
            ButtonTP[i].gameObject.SetActive(false);
        }
        ResNumAll.SetActive(false);

        ResName.gameObject.SetActive(true);
        // The pirate row id is num * 21 + level; for example num 2 and level 3 look up id 45.
        ResName.text = ExlField_PirateData.GetPirateNameByID(PVEInfo.num * 21 + PVEInfo.level);
        ResName.color = Color.white;
        OutCircle.SetActive(false);

        // Matches the pirate attack by startTime. With no match CountDown keeps its last value;
        // with several, the last match wins.
        foreach (PirateAnimationData temp in Game.PirateMgr.PVEInforList)
        {
            if (temp.PVEInfo.startTime == PVEInfo.startTime)
            {
                CountDown = temp.GetCountDown();
            }
        }
    }

    /// <summary>
    /// Lays out the own-march buttons and rebuilds the icon row. The button count depends on march
    /// type and on whether the march is in battle.
    /// </summary>
    private void AddIconPrefab()
    {
        MarchSelectIconTA.ResetToBeginning();
        MarchSelectIconTS.ResetToBeginning();
        MarchSelectIconTA.PlayForward();
        MarchSelectIconTS.PlayForward();
        MarchSeclectIcon.SetActive(true);

        // Most march types get buttons 9, 12 and 17, with button 9 dropped during battle. Types 9
        // and 11 lay out the same way, with buttons 9 and 12 or only 12.
        if (myMarch.marchType != 11 && myMarch.marchType != 9)
        {
            if (myMarch.state == (int)PBMarchState.MARCH_BATTLE)
            {
                SetTweenPosition(ButtonTP[12], Position2_1);
                SetTweenPosition(ButtonTP[17], Position2_2);
                SetAllarrows(2);
            }
            else
            {
                SetTweenPosition(ButtonTP[9], Position3_1);
                SetTweenPosition(ButtonTP[12], Position3_2);
                SetTweenPosition(ButtonTP[17], Position3_3);
                SetAllarrows(3);
            }
        }
        else if (myMarch.marchType == 9)
        {
            if (myMarch.state == (int)PBMarchState.MARCH_BATTLE)
            {
                SetTweenPosition(ButtonTP[12], Position1_1);
                SetAllarrows(1);
            }
            else
            {
                SetTweenPosition(ButtonTP[9], Position2_1);
                SetTweenPosition(ButtonTP[12], Position2_2);
                SetAllarrows(2);
            }
        }
        else
        {
            if (myMarch.state == (int)PBMarchState.MARCH_BATTLE)
            {
                SetTweenPosition(ButtonTP[12], Position1_1);
                SetAllarrows(1);
            }
            else
            {
                SetTweenPosition(ButtonTP[9], Position2_1);
                SetTweenPosition(ButtonTP[12], Position2_2);
                SetAllarrows(2);
            }
        }

        // Clears icons from an earlier InitMarch, so repeated updates don't stack icon rows.
        if (MarchSeclectIconParent.transform.childCount != 0)
        {
            NGUITools.ClearChildren(MarchSeclectIconParent.transform, false);
        }
        GameObject obj = GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldMyMarchSelectItem", false, true,true ) as GameObject;
        // Rows flagged IfAlliance 1 are shown only when the march carries an alliance tag.
        bool IsMyAlliance = !string.IsNullOrEmpty(myMarch.originAllianceTag);
        int index = 0;
        // index counts only the rows added, starting at 1, and AddChildIcon places icons by it.
        // Rows with any IfAlliance value other than 0 or 1 are skipped.
        for (int i = 0; i < ExlDataMgr.MarchIcon.GetRowCount(); ++i)
        {
            ExlRow row = ExlDataMgr.MarchIcon.GetRowByIndex(i);
            if (row != null)
            {
                if ((int)row.GetRowField(ExlField_MarchIcon.IfAlliance) == 0)
                {
                    index++;
                    AddChildIcon(index, row, obj, IsMyAlliance);
                }
                else if ((int)row.GetRowField(ExlField_MarchIcon.IfAlliance) == 1)
                {
                    if (IsMyAlliance)
                    {
                        index++;
                        AddChildIcon(index, row, obj, IsMyAlliance);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Places one icon in a two-row grid, 80 units apart. With an alliance, the first four sit on
    /// the top row at x = 80·index − 200, giving −120, −40, 40, 120. Without one, the first three
    /// use x = 80·index − 160, giving −80, 0, 80. Later icons go to the row at y −40 with the index
    /// restarted, so alliance icon 5 lands at −80.
    /// </summary>
    private void AddChildIcon(int index, ExlRow line, GameObject ChildObj, bool isalliance)
    {
        GameObject obj = null;
        obj = NGUITools.AddChild(MarchSeclectIconParent, ChildObj);
        WorldMyMarchSelectItem temp = obj.GetComponent<WorldMyMarchSelectItem>();
        if (isalliance && index <= 4)
        {
            obj.transform.localPosition = new Vector3(80 * index - 200, 40, 0);
        }
        else if (!isalliance && index <= 3)
        {
            obj.transform.localPosition = new Vector3(80 * index - 160, 40, 0);
        }
        else
        {
            if (isalliance)
            {
                index = index - 4;
            }
            else
            {
                index = index - 3;
            }
            obj.transform.localPosition = new Vector3(80 * index - 160, -40, 0);
        }
        
        temp.Init(line, myMarch);
    }

    /// <summary>
    /// Closes only when the shown resource is at the given point. Popups without a Res, such as
    /// march panels, ignore the call.
    /// </summary>
    public void CloseWorldResAndFalse(PBPoint point)
    {
        if (Res != null)
        {
            if (Res.point.x == point.x && Res.point.y == point.y)
            {
                CloseWorldResAndFalse();
            }
        }
    }

	private bool SetFalseing = false;

	/// <summary>
	/// Full close: stops the countdown, silences march updates, and deactivates the object through
	/// SetFalse once the 0.18 s scale tween ends.
	/// </summary>
	public void CloseWorldResAndFalse()
	{
        StartCountDown = false;
		SetFalseing = true;

        float delay = 0.18f;
		CloseTS.duration = delay;
		CloseTS.callWhenFinished = "SetFalse";
		CloseTS.eventReceiver = this.gameObject;
		CloseTS.PlayForward();

		CloseWorldRes();
    }

    /// <summary>
    /// Only plays the close tween. Button handlers call it and then set their own finish callback,
    /// which NGUI still reads when the tween ends.
    /// </summary>
    void CloseWorldRes()
    {
		CloseTS.PlayForward();
    }

    /// <summary>
    /// Deactivating runs OnDisable, which unsubscribes the game events until the popup is enabled
    /// again.
    /// </summary>
    public void SetFalse()
    {
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Empty land offers occupy, teleport and, for the alliance leader, the alliance building
    /// button. The leader check compares AllianceInfo.role_id with the client role.
    /// </summary>
    void ShowEmptyLand(WorldLandData data)
    {
        Landdata = data;
        LocationBg.height = 55;
        ResName.gameObject.SetActive(false);
        ResNumAll.SetActive(false);
        OcuubtnLabel.text = ExlDataMgr.GetText((int)UIStringItemEnum.WORLD_OCCUPY);

        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            // The leader layout applies to land that isn't SHENGYUAN, or that has no land data;
            // SHENGYUAN land falls through to the plain layout.
            if ((data.Data != null && data.Data.landType != (int)WorldLandTypeEnum.SHENGYUAN) || data.Data == null)
            {
                // Below CVBase level 8, button 7 is left out of both the leader and the plain
                // layouts.
                if (Game.CityMgr.BuildLevel(BuildingType.CVBase) < 8)
                {
                    SetTweenPosition(ButtonTP[22], Position2_1);
                    SetTweenPosition(ButtonTP[15], Position2_2);
                    SetAllarrows(2);
                }
                else
                {
                    SetTweenPosition(ButtonTP[7], Position3_1);
                    SetTweenPosition(ButtonTP[22], Position3_2);
                    SetTweenPosition(ButtonTP[15], Position3_3);
                    SetAllarrows(3);
                }
                // The building label shows build when the alliance has no tower yet and move when
                // it has one; RemoveAllianceBuilding uses the same test.
                if (Game.AlliancesMgr.AllianceInfo.towerPoint == null)
                {
                    AllianceBuildingLabel.text = ExlDataMgr.GetText((int)UIStringItemEnum.WORLD_ALLIANCE_BUILDING_NEWBUILD);
                }
                else
                {
                    AllianceBuildingLabel.text = ExlDataMgr.GetText((int)UIStringItemEnum.WORLD_ALLIANCE_BUILDING_MOVE);
                }
                return;
            }
        }

        if (Game.CityMgr.BuildLevel(BuildingType.CVBase) < 8)
        {
            SetTweenPosition(ButtonTP[15], Position1_1);
            SetAllarrows(1);
        }
        else
        {
            SetTweenPosition(ButtonTP[7], Position2_1);
            SetTweenPosition(ButtonTP[15], Position2_2);
            SetAllarrows(2);
        }
    }
    /// <summary>
    /// City tile. The player's own city gets one button. Other cities are laid out after a kick-out
    /// check based on the owner's power, hours since logout and whether the city lies in the
    /// alliance tower's range.
    /// </summary>
    void ShowCity()
    {    
        ResName.gameObject.SetActive(false);
        ResNumAll.SetActive(false);
        LocationBg.height = 55;
        int type = GetType(Res);        
        if (type == 1)
        {
            SetTweenPosition(ButtonTP[4], Position1_1);
            SetAllarrows(1);
        }
        else
        {
            // Prefers the alliance manager's power and logout time, falling back to the record
            // when the manager reports 0.
            long power = Game.AlliancesMgr.GetPowerByRoleId(Res.roleId);
            if (power == 0)
            {
                power = Res.power;
            }
            long logOutTime = Game.AlliancesMgr.GetlogoutTimeByRoleId(Res.roleId);
            if (logOutTime == 0)
            {
                logOutTime = Res.wonderNextOpenTime;
            }
            bool ifInCVp = IfInCVp(Res.point);
            // If power or logout time is still unknown and the city is in tower range, the server
            // is asked instead. JudgeAllianceBtns lays out the buttons when the reply arrives, so
            // no buttons show until then.
            if (logOutTime == 0 || power == 0 )
            {
                if (ifInCVp)
                {
                    GameSendMsg.JudgeKickOutFromAllianceTower(Res.roleId);
                    return;
                }
            }
            // Hours since logout: server time divided by 1000 minus logOutTime, divided by 3600.
            // For example, 10 800 000 and a logout at 3 600 give (10 800 − 3 600) / 3 600 = 2.
            int i = (int)(Game.GetServerTimeSeconds() / 1000 - logOutTime) / 3600;
            if (ExlField_GameConfig.CanKickOut(i, power) && ifInCVp != false)
            {
                if (type == 2)
                {
                    // A member of the player's own alliance can be kicked only when the player's
                    // rank has the kick-out right and is above the target's rank.
                    if (Game.AlliancesMgr.AllianceState && ExlField_AllianceLimit.GetAllianceLimitRank((int)AllianceFunctionNum.KickOut, Game.AlliancesMgr.SelfRank) == 1
                        && Game.AlliancesMgr.SelfRank > Game.AlliancesMgr.GetRankByRoleID(Res.roleId))
                    {
                        JudgeOurAllianceRight(true);
                    }
                    else
                    {
                        JudgeOurAllianceRight(false);
                    }
                }
                else if (type == 3)
                {
                    if (Game.AlliancesMgr.AllianceState && ExlField_AllianceLimit.GetAllianceLimitRank((int)AllianceFunctionNum.KickOut, Game.AlliancesMgr.SelfRank) == 1)
                    {
                        JudgeOtherAllianceRight(true);
                    }
                    else
                    {
                        JudgeOtherAllianceRight(false);
                    }
                }
            }
            else
            {
                // Outside tower range, or when CanKickOut refuses, the layouts without the kick
                // button are used.
                if (type == 2)
                {
                    JudgeOurAllianceRight(false);
                }
                else if (type == 3)
                {
                    JudgeOtherAllianceRight(false);
                }
            }
        }
    }
    /// <summary>
    /// Server reply to the kick-out query from ShowCity. The target is treated as outside the
    /// player's alliance, and the buttons are laid out with the reply's power and logout time.
    /// </summary>
    void JudgeAllianceBtns(S2COtherForceTowerAttr info)
    {

        LittleLoading.Close();
        long power = info.power;
        long logOutTime = info.last_logout_time;
        int i = (int)(Game.GetServerTimeSeconds() / 1000 - logOutTime) / 3600;
        if (ExlField_GameConfig.CanKickOut(i, power) && IfInCVp(Res.point))
        {
            if (Game.AlliancesMgr.AllianceState && ExlField_AllianceLimit.GetAllianceLimitRank((int)AllianceFunctionNum.KickOut, Game.AlliancesMgr.SelfRank) == 1)
            {
                JudgeOtherAllianceRight(true);
            }
            else
            {
                JudgeOtherAllianceRight(false);
            }
        }
        else
        {
            JudgeOtherAllianceRight(false);
        }
    }
    /// <summary>
    /// True when the point, or one of the three tiles cityUsePoints adds, lies inside the player's
    /// alliance tower range. This needs an alliance with a tower at positive coordinates; the range
    /// comes from the alliance gift level.
    /// </summary>
    bool IfInCVp(PBPoint point)
    {
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null &&
            Game.AlliancesMgr.AllianceInfo.towerPoint != null && Game.AlliancesMgr.AllianceInfo.towerPoint.x > 0 &&
            Game.AlliancesMgr.AllianceInfo.towerPoint.y > 0)
        {
            WorldUnit tempUnit = new WorldUnit();
            tempUnit.x = point.x;
            tempUnit.y = point.y;
            WorldUnit tempTowerPointUnit = new WorldUnit();
            tempTowerPointUnit.x = Game.AlliancesMgr.AllianceInfo.towerPoint.x;
            tempTowerPointUnit.y = Game.AlliancesMgr.AllianceInfo.towerPoint.y;
            int KillCount = ExlField_AllianceGiftLv.GetAllianceTowerRange(Game.AlliancesMgr.AllianceInfo.gift_level);
            return isInTower(tempTowerPointUnit, tempUnit, KillCount);

        }
        return false;
    }
    /// <summary>
    /// Checks the tile and its extra city tiles against the tower; a null tower point means out of
    /// range.
    /// </summary>
    private  bool isInTower(WorldUnit towerunit, WorldUnit playerunits, int towerRange)
    {
        if (towerunit == null)
            return false;
        List<WorldUnit> unitslist = cityUsePoints(playerunits);
        unitslist.Add(playerunits);
        return isInTower(towerunit, unitslist, towerRange);
    }

    /// <summary>
    /// Returns the three tiles next to a city tile: left and right one row up (y − 1), and up two
    /// rows (y − 2). An even row shifts left to x − 1, an odd row shifts right to x + 1. For
    /// example (10,6) gives (9,5), (10,5), (10,4), and (10,7) gives (10,6), (11,6), (10,5).
    /// </summary>
    List<WorldUnit> cityUsePoints(WorldUnit unit)
    {
        List<WorldUnit> list = new List<WorldUnit>();
        Leftland.x = unit.x;
        Leftland.y = unit.y;
        Rightland.x = unit.x;
        Rightland.y = unit.y;
        Upland.x = unit.x;
        Upland.y = unit.y;

        Leftland.y = Leftland.y-1;
        Rightland.y = Rightland.y - 1;
        Upland.y = Upland.y - 2;
        if (unit.y % 2 == 0)
        {
            Leftland.x = Leftland.x - 1;
        }
        else
        {
            Rightland.x = Rightland.x + 1;
        }
        list.Add(Leftland);
        list.Add(Rightland);
        list.Add(Upland);
        return list;
    }

    /// <summary>
    /// Scratch tiles that cityUsePoints rewrites on each call and returns in its list.
    /// </summary>
    WorldUnit Upland = new WorldUnit();
    WorldUnit Leftland = new WorldUnit();
    WorldUnit Rightland = new WorldUnit();
    /// <summary>
    /// Diamond test in unit coordinates: dx + dy and dx − dy must both lie within towerRange. The
    /// tower's land-row parity decides the open end. An even row allows (−range, range], an odd row
    /// [−range, range). For range 2, dx 2 and dy 0 is inside for an even tower row and outside for
    /// an odd one.
    /// </summary>
    bool isInTower(WorldUnit towerpoint, List<WorldUnit> playepoints, int towerRange)
    {
        WorldUnit towerUnitPosition = World.TransformLandToUnit(towerpoint.x, towerpoint.y);
        for (int i = 0; i < playepoints.Count; i++)
        {
            WorldUnit WorldUnitPosition = World.TransformLandToUnit(playepoints[i].x, playepoints[i].y);
            int dif_x = towerUnitPosition.x - WorldUnitPosition.x;
            int dif_y = towerUnitPosition.y - WorldUnitPosition.y;
            if (towerpoint.y % 2 == 0)//偶数
            {
                if (dif_x + dif_y <= towerRange && dif_x - dif_y <= towerRange && (dif_x + dif_y) > (0 - towerRange) && (dif_x - dif_y) > (0 - towerRange))
                {
                    return true;
                }
            }
            else
            {
                if (dif_x + dif_y < towerRange && dif_x - dif_y < towerRange && (dif_x + dif_y) >= (0 - towerRange) && (dif_x - dif_y) >= (0 - towerRange))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Member of the player's own alliance: buttons 13, 14 and 10, plus button 30 in the second
    /// slot when the player may kick.
    /// </summary>
    void JudgeOurAllianceRight(bool haveright)
    {
        if (haveright)
        {
            SetTweenPosition(ButtonTP[13], Position4_1);
            SetTweenPosition(ButtonTP[30], Position4_2);
            SetTweenPosition(ButtonTP[14], Position4_3);
            SetTweenPosition(ButtonTP[10], Position4_4);
            SetAllarrows(4);
        }
        else
        {
            SetTweenPosition(ButtonTP[13], Position3_1);
            SetTweenPosition(ButtonTP[14], Position3_2);
            SetTweenPosition(ButtonTP[10], Position3_3);
            SetAllarrows(3);
        }
    }
    /// <summary>
    /// Player outside the player's alliance. When GetAlliAnceState returns 1, button 8 is added,
    /// and with kick rights button 30 too, giving up to five buttons.
    /// </summary>
    void JudgeOtherAllianceRight(bool haveright)
    {
        if (haveright)
        {
            int temp2 = GetAlliAnceState(Res);
            if (temp2 == 1)
            {
                SetTweenPosition(ButtonTP[21], Position5_1);
                SetTweenPosition(ButtonTP[11], Position5_2);
                SetTweenPosition(ButtonTP[30], Position5_3);
                SetTweenPosition(ButtonTP[8], Position5_4);
                SetTweenPosition(ButtonTP[10], Position5_5);
                SetAllarrows(5);
            }
            else
            {
                SetTweenPosition(ButtonTP[21], Position4_1);
                SetTweenPosition(ButtonTP[30], Position4_2);
                SetTweenPosition(ButtonTP[11], Position4_3);
                SetTweenPosition(ButtonTP[10], Position4_4);
                SetAllarrows(4);
            }
        }
        else
        {
            int temp2 = GetAlliAnceState(Res);
            if (temp2 == 1)
            {
                SetTweenPosition(ButtonTP[21], Position4_1);
                SetTweenPosition(ButtonTP[11], Position4_2);
                SetTweenPosition(ButtonTP[8], Position4_3);
                SetTweenPosition(ButtonTP[10], Position4_4);
                SetAllarrows(4);
            }
            else
            {
                SetTweenPosition(ButtonTP[21], Position3_1);
                SetTweenPosition(ButtonTP[11], Position3_2);
                SetTweenPosition(ButtonTP[10], Position3_3);
                SetAllarrows(3);
            }
       }
    }
    /// <summary>
    /// Stationed troops tile. GetType is 1, 2 or 3 here, because stationed records always pass its
    /// type test. Own troops get buttons 5 and 17, alliance members only 10, and others 21, 11 and
    /// 10, with matching name colors.
    /// </summary>
    void Showstationed(WorldLandData data)
    {
        ResNumAll.SetActive(false);
        LocationBg.height = 55;
        string name = string.Empty;
        if (string.IsNullOrEmpty(Res.allianceTag))
        {
            name = Res.roleName;
        }
        else
        {
            name = "(" + Res.allianceTag + ")" + Res.roleName;
        }
        ResName.gameObject.SetActive(true);
        ResName.text = name;
       
        int type = GetType(Res);
        if (type == 1)
        {
            ResName.color = new Color(((float)0xEE) / 255, ((float)0x6C) / 255, ((float)0X0A) / 255); 
            SetTweenPosition(ButtonTP[5], Position2_1);
            SetTweenPosition(ButtonTP[17], Position2_2);
            SetAllarrows(2);
        }
        else if (type == 2)
        {
            ResName.color = new Color(((float)0x60) / 255, ((float)0xA6) / 255, ((float)0X2C) / 255);
            SetTweenPosition(ButtonTP[10], Position1_1);
            SetAllarrows(1);
        }
        else if (type == 3)
        {
            ResName.color = new Color(((float)0xDB) / 255, ((float)0xD4) / 255, ((float)0xCE) / 255);
            SetTweenPosition(ButtonTP[21], Position3_1);
            SetTweenPosition(ButtonTP[11], Position3_2);
            SetTweenPosition(ButtonTP[10], Position3_3);
            SetAllarrows(3);
        }
    }
    /// <summary>
    /// Wonder buttons depend on whether the player's alliance holds it (nonzero allianceId equal to
    /// its own) and on whether it is in the stationed state, which drops one button.
    /// </summary>
    void ShowWonder()
    {
        if (Wonder == null)
        {
            return;
        }
        ResNumAll.SetActive(false);
        if (Res.allianceId != 0 && Res.allianceId == Game.AlliancesMgr.AllianceInfo.id)
        {
            if (Res.state != (int)PBRssState.STATE_STATIONED)
            {
                SetTweenPosition(ButtonTP[13], Position4_1);
                SetTweenPosition(ButtonTP[18], Position4_2);
                SetTweenPosition(ButtonTP[17], Position4_3);
                SetTweenPosition(ButtonTP[20], Position4_4);
                SetAllarrows(4);
            }
            else
            {
                SetTweenPosition(ButtonTP[18], Position3_1);
                SetTweenPosition(ButtonTP[17], Position3_2);
                SetTweenPosition(ButtonTP[20], Position3_3);
                SetAllarrows(3);
            }
        }
        else
        {
            if (Res.state != (int)PBRssState.STATE_STATIONED)
            {
                SetTweenPosition(ButtonTP[11], Position4_1);
                SetTweenPosition(ButtonTP[18], Position4_2);
                SetTweenPosition(ButtonTP[19], Position4_3);
                SetTweenPosition(ButtonTP[20], Position4_4);
                SetAllarrows(4);
            }
            else
            {
                SetTweenPosition(ButtonTP[18], Position2_1);
                SetTweenPosition(ButtonTP[20], Position2_2);
                SetAllarrows(2);
            }
        }
    }
    /// <summary>
    /// 资源点的一些信息显示
    /// </summary>
    /// <param name="data"></param>
    void ShowRes(WorldLandData data)
    {
        PriateFinger.ClosePirateFinger();
        // Clears the cached stationed march, so UpdateLeftCount looks it up again for this tile.
        Resmarch = null;
        // The taller background makes room for the resource count row this panel shows.
        LocationBg.height = 82;
        ResNumAll.SetActive(true);
        ExlRow temp = GetWorldBuildingRowData(Res.type);
        switch(Res.type)
        {
            case 7:
                ResSprite.spriteName = "ZY-electric";
                break;
            case 8:
                ResSprite.spriteName = "ZY-oil";
                break;
            case 9:
                ResSprite.spriteName = "ZY-uranium";
                break;
            default:
                ResSprite.spriteName = "TY-goldsmall";
                break;
        }
        
        ResSprite.MakePixelPerfect();
        // Starts as the plain remaining count; UpdateLeftCount replaces it with "gathered/left"
        // while a march is gathering.
        ResNum.text = ((long)Res.leftCount).ToQianFenHaoString();

        int type = GetType(Res);
        // Unoccupied resource: no name, no countdown, and two buttons with the occupy label from
        // the string table.
        if (type == 0)
        {
            StartCountDown = false;
            OccupyType = (int)OccupyTypeEnum.NULL;
            ResName.gameObject.SetActive(false);
            SetTweenPosition(ButtonTP[7], Position2_1);
            OcuubtnLabel.text = ExlDataMgr.GetText(3922);
            SetTweenPosition(ButtonTP[16], Position2_2);
            SetAllarrows(2);
        }
        else if (type == 1)
        {
            // Occupied by the player: StartCountDown makes Update call UpdateLeftCount, and
            // OccupyType Mine makes it search the player's own marches.
            StartCountDown = true;
            OccupyType = (int)OccupyTypeEnum.Mine;
            SetTweenPosition(ButtonTP[5], Position3_1);
            SetTweenPosition(ButtonTP[17], Position3_2);
            SetTweenPosition(ButtonTP[16], Position3_3);
            SetAllarrows(3);
            string name = string.Empty;
            if (string.IsNullOrEmpty(Res.allianceTag))
            {
                name = Res.roleName;
            }
            else
            {
                name = "(" + Res.allianceTag + ")" + Res.roleName;
            }
            ResName.gameObject.SetActive(true);
            ResName.text = name;
            ResName.color = new Color(((float)0xEE) / 255, ((float)0x6C) / 255, ((float)0X0A) / 255); 
        }
        else if (type == 2)
        {
            // Occupied by an alliance member: UpdateLeftCount reads the world march cache.
            StartCountDown = true;
            OccupyType = (int)OccupyTypeEnum.Alliance;
            SetTweenPosition(ButtonTP[10], Position2_1);
            SetTweenPosition(ButtonTP[16], Position2_2);
            SetAllarrows(2);
            string name = string.Empty;
            if (string.IsNullOrEmpty(Res.allianceTag))
            {
                name = Res.roleName;
            }
            else
            {
                name = "(" + Res.allianceTag + ")" + Res.roleName;
            }
            ResName.gameObject.SetActive(true);
            ResName.text = name;
            ResName.color= new Color(((float)0x60) / 255, ((float)0xA6) / 255, ((float)0X2C) / 255);
        }
        else if (type == 3)
        {
            // Occupied by anyone else: four buttons and the third name color.
            StartCountDown = true;
            OccupyType = (int)OccupyTypeEnum.Others;
            SetTweenPosition(ButtonTP[21], Position4_1);
            SetTweenPosition(ButtonTP[11], Position4_2);
            SetTweenPosition(ButtonTP[10], Position4_3);
            SetTweenPosition(ButtonTP[16], Position4_4);
            SetAllarrows(4);
            string name = string.Empty;
            if (string.IsNullOrEmpty(Res.allianceTag))
            {
                name = Res.roleName;
            }
            else
            {
                name = "(" + Res.allianceTag + ")" + Res.roleName;
            }
            ResName.gameObject.SetActive(true);
            ResName.text = name;
            ResName.color = new Color(((float)0xDB) / 255, ((float)0xD4) / 255, ((float)0xCE) / 255); 
        }
        Game.C2CGuide();
    }
    /// <summary>
    /// Alliance building: buttons only when it belongs to the player's alliance; others get none.
    /// </summary>
    void ShowAllianceBuilding(WorldLandData data)
    {
        LocationBg.height = 55;
        ResName.gameObject.SetActive(false);
        ResNumAll.SetActive(false);

        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo.id == Res.allianceId)
        {
            SetTweenPosition(ButtonTP[23], Position3_2);
            SetTweenPosition(ButtonTP[24], Position3_3);
            SetTweenPosition(ButtonTP[25], Position3_1);
            SetAllarrows(3);
        }
    }

	/// <summary>
	/// Small wonder: the holder's name appears only when an alliance holds it, and the buttons
	/// depend on its state.
	/// </summary>
	void ShowLittleWonder(WorldLandData data)
    {
        LocationBg.height = 55;
        ResName.gameObject.SetActive(false);
        ResNumAll.SetActive(false);

        if (Res.allianceId <= 0)
        {
            ResName.gameObject.SetActive(false);
        }
        else
        {
            ResName.gameObject.SetActive(true);
			ResName.text = "(" + Res.allianceTag + ")" + Res.roleName;

			if (Res.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
			{
				ResName.color = new Color(((float)0xEE) / 255, ((float)0x6C) / 255, ((float)0X0A) / 255);
			}
			else if (Game.AlliancesMgr.AllianceState && Res.allianceId == Game.AlliancesMgr.AllianceInfo.id)
			{
				ResName.color = new Color(((float)0x60) / 255, ((float)0xA6) / 255, ((float)0X2C) / 255);
			}
			else
			{
				ResName.color = new Color(((float)0xDB) / 255, ((float)0xD4) / 255, ((float)0xCE) / 255);
			}
        }

		if (data == null || data.res == null)
        {
            return;
        }

		// After the occupation is over, no buttons are shown, though the icon and label below
		// still update.
		if (data.res.state == (int)PBRssState.STATE_OCCUPY_OVER)
		{
		}
		else if (data.res.state == (int)PBRssState.STATE_FIGHT)
		{
			SetTweenPosition(ButtonTP[26], Position4_1);
			SetTweenPosition(ButtonTP[27], Position4_2);
			SetTweenPosition(ButtonTP[28], Position4_3);
			SetTweenPosition(ButtonTP[29], Position4_4);
			SetAllarrows(4);
		}
		else
        {
			SetTweenPosition(ButtonTP[26], Position3_1);
			SetTweenPosition(ButtonTP[28], Position3_2);
			SetTweenPosition(ButtonTP[29], Position3_3);
			SetAllarrows(3);
        }

		// The holder's alliance sees the reinforce icon and label; every other player sees the
		// attack ones.
		if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo.id == data.res.allianceId)
		{
			LittleWonderIcon.spriteName = "SJ-yuanjunzhiyuan";
			LittleWonderAttackLabel.text = ExlDataMgr.GetText(7003);
		}
		else
		{
			LittleWonderIcon.spriteName = "SJ-gongji";
			LittleWonderAttackLabel.text = ExlDataMgr.GetText(7004);
		}
    }

    /// <summary>
    /// Returns the first WorldBuilding row whose type column equals type, or null when no row
    /// matches.
    /// </summary>
    ExlRow GetWorldBuildingRowData(int type)
    {
        for (int i = 0; i < ExlDataMgr.WorldBuilding.GetRowCount(); ++i)
        {
            ExlRow row = ExlDataMgr.WorldBuilding.GetRowByIndex(i);
            int dif = (int)row.GetRowField(ExlField_WorldBuilding.WorldBuildingType);
            if (dif == type)
            {
                return row;
            }

        }
        return null;
    }

    /// <summary>
    /// Places arrows for a layout of 1 to 5 buttons; any other count places none. Each count sets
    /// its own rotations, and arrows it doesn't use stay hidden from InitResInfo's reset.
    /// </summary>
    void SetAllarrows(int count)
    {
        switch (count)
        {
            case 1:
                {
                    ButtonTP[2].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
                    SetTweenPosition(ButtonTP[2], PositionArrows3);
                }
                break;
            case 2:
                {
                    ButtonTP[0].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                    ButtonTP[1].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);

                    SetTweenPosition(ButtonTP[0], PositionArrows1);
                    SetTweenPosition(ButtonTP[1], PositionArrows2);
                }
                break;
            case 3:
                {
                    ButtonTP[0].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                    ButtonTP[1].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                    ButtonTP[2].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 90f);

                    SetTweenPosition(ButtonTP[0], PositionArrows1);
                    SetTweenPosition(ButtonTP[1], PositionArrows2);
                    SetTweenPosition(ButtonTP[2], PositionArrows3);
                }
                break;
            case 4:
                {
                    ButtonTP[0].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 8f);
                    ButtonTP[1].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, -8f);
                    ButtonTP[2].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 45f);
                    ButtonTP[3].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 315f);

                    SetTweenPosition(ButtonTP[0], PositionArrows4_1);
                    SetTweenPosition(ButtonTP[1], PositionArrows4_2);
                    SetTweenPosition(ButtonTP[2], PositionArrows4_3);
                    SetTweenPosition(ButtonTP[3], PositionArrows4_4);
                }
                break;
            case 5:
                {
                    ButtonTP[0].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, -40f);
                    ButtonTP[1].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 40f);
                    ButtonTP[2].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
                    ButtonTP[3].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                    // Only the five-button layout uses arrow 31.
                    ButtonTP[31].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 180f);

                    SetTweenPosition(ButtonTP[0], PositionArrows5_1);
                    SetTweenPosition(ButtonTP[1], PositionArrows5_2);
                    SetTweenPosition(ButtonTP[2], PositionArrows5_3);
                    SetTweenPosition(ButtonTP[3], PositionArrows5_4);
                    SetTweenPosition(ButtonTP[31], PositionArrows5_5);
                }
                break;

        }
    }
	/// <summary>
	/// PositionN_k is slot k of an N-button layout in local UI units. Slots run from right to left
	/// over the top of the popup; the one-button slot is straight up.
	/// </summary>
	readonly Vector3 Position5_1 = new Vector3(140, -40, 0);
	readonly Vector3 Position5_2 = new Vector3(120, 60, 0);
	readonly Vector3 Position5_3 = new Vector3(0, 130, 0);
	readonly Vector3 Position5_4 = new Vector3(-120, 60, 0);
	readonly Vector3 Position5_5 = new Vector3(-140, -40, 0);

	readonly Vector3 Position4_1 = new Vector3(125, -15, 0);
	readonly Vector3 Position4_2 = new Vector3(80, 80, 0);
	readonly Vector3 Position4_3 = new Vector3(-80, 80, 0);
	readonly Vector3 Position4_4 = new Vector3(-125, -15, 0);

	readonly Vector3 Position3_1 = new Vector3(120, 0, 0);
	readonly Vector3 Position3_2 = new Vector3(0, 100, 0);
	readonly Vector3 Position3_3 = new Vector3(-120, 0, 0);

    readonly Vector3 Position2_1 = new Vector3(120, 0, 0);
	readonly Vector3 Position2_2 = new Vector3(-120, 0, 0);

	readonly Vector3 Position1_1 = new Vector3(0, 100, 0);

	readonly Vector3 PositionArrows1 = new Vector3(-70, 0, 0);
	readonly Vector3 PositionArrows2 = new Vector3(70, 0, 0);
	readonly Vector3 PositionArrows3 = new Vector3(0, 43, 0);
	readonly Vector3 PositionArrows4_1 = new Vector3(-75, -10, 0);
	readonly Vector3 PositionArrows4_2 = new Vector3(75, -10, 0);
	readonly Vector3 PositionArrows4_3 = new Vector3(50, 50, 0);
	readonly Vector3 PositionArrows4_4 = new Vector3(-50, 50, 0);
    /// <summary>
    /// Five-arrow positions are stored as Vector2, dropping z, and widen back to Vector3 with z 0
    /// when passed to SetTweenPosition.
    /// </summary>
    Vector2 PositionArrows5_1 = new Vector3(-70, 35, 0);
    Vector2 PositionArrows5_2 = new Vector3(70, 35, 0);
    Vector2 PositionArrows5_3 = new Vector3(0, 60, 0);
    Vector2 PositionArrows5_4 = new Vector3(-85, -35, 0);
    Vector2 PositionArrows5_5 = new Vector3(85, -35, 0);
    /// <summary>
    /// The only place buttons become visible. It sets the destination, activates the object, and
    /// restarts the tween from its start position.
    /// </summary>
    void SetTweenPosition(TweenPosition tp, Vector3 temp)
    {
        tp.to = temp;
        tp.gameObject.SetActive(true);
        tp.ResetToBeginning();
        tp.PlayForward();
    }
    void SetPowerAndKillLabel(string temp)
    {
        PowerAndKill.text = temp;
        PowerAndkillBG.SetActive(true);
    }
    /// <summary>
    /// 获取资源点的占领状态
    /// </summary>
    /// <param name="rss"></param>
    /// <returns></returns>
    int GetType(PBRss rss)//怎么分辨联盟占领和个人占领
    {
        int type = 0;
        if ((rss.state == (int)PBRssState.STATE_OCCUPY && rss.type > 4) || (rss.type == (int)PBResType.RES_CITY
            || rss.type == (int)PBResType.RES_STATIONED))
        {
            if (rss.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                type = 1;
            }
            else
                if (Game.AlliancesMgr.isInMyAlliance(rss.roleId))
                {
                    type = 2;
                }
                else
                {
                    type = 3;
                }
        }
        return type;
    }
    /// <summary>
    /// Starts at YES_BOTH. Each later test overwrites it for one combination of the player having
    /// an alliance and the record naming one, so the four combinations give four distinct results.
    /// </summary>
    int GetAlliAnceState(PBRss rss)
    {
        int type = (int)AllianceAndState.YES_BOTH;
        if (Game.AlliancesMgr.AllianceState && string.IsNullOrEmpty(rss.allianceName))
        {
            type = (int)AllianceAndState.YES_ONLYME;
        }
        if (!Game.AlliancesMgr.AllianceState && !string.IsNullOrEmpty(rss.allianceName))
        {
            type = (int)AllianceAndState.NO_ONLYHIM;
        }
        if (!Game.AlliancesMgr.AllianceState && string.IsNullOrEmpty(rss.allianceName))
        {
            type = (int)AllianceAndState.NO_BOTH;
        }
        return type;
    }
    #endregion

    #region 功能点击按钮
    /// <summary>
    /// Like every handler below, this plays the close tween and names the method that runs once it
    /// ends. It also turns off the world's info button.
    /// </summary>
    public void OnOccupy()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "OnOccupy2";
        CloseTS.eventReceiver = this.gameObject;
        World.Instance.SetWorldRseInfoObjBtn(false);
        PriateFinger.ClosePirateFinger();
    }
    /// <summary>
    /// Base-city land with no resource is refused. Then the march distance limit applies, and a
    /// tile with no resource asks for confirmation before occupying.
    /// </summary>
    public void OnOccupy2()
    {
        SetFalse();
        if (Landdata != null && Res == null && Landdata.Data != null && Landdata.Data.landType == (int)WorldLandTypeEnum.BASE_CITY)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.TipMessageTotal.MESSAGE_ID_127012);
            return;
        }
        // The limit comes from a config string parsed with int.Parse, which throws if the value
        // isn't numeric; every distance check below does the same.
        if (GetDistance() > int.Parse(ExlField_GameConfig.GetArg1((int)AboutResEnum.MARCH_MAX_DISTANCE)))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.TipMessageTotal.MESSAGE_ID_16017, false,int.Parse(ExlField_GameConfig.GetArg1((int)AboutResEnum.MARCH_MAX_DISTANCE)));
            return;
        }
        if (Res != null)
        {
            OnOccupy3(null);
        }
        else
        {
            MessageCase tmd = new MessageCase();
            tmd.Show(ExlDataMgr.GetText((int)UIStringItemEnum.WORLD_OCCUPY_RESOURCE), WorldUIMain.Instance.CenterCityUI, OnOccupy3, null);

        }
    }
    void OnOccupy3(System.Object obj)
    {
        WorldUIMain.Instance.OnOccupy(myData);
    }
    public void OnTeleport()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "OnTeleport2";
        CloseTS.eventReceiver = this.gameObject;
    }
    public void OnTeleport2()
    {
        SetFalse();
        // Converts the tile's unit indices to land coordinates for the teleport window.
        WorldUnit wu = World.TransformUnitToLand(myData.xIndex, myData.yIndex);
        if (!Game.MyMarchListMgr.CanTeleport())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.TipMessageTotal.MESSAGE_ID_127013);
            return;
        }
        // Teleporting onto base-city land is refused while the player has the OTHER_UNABLEIN buff.
        if ((myData.Data != null && myData.Data.landType == (int)WorldLandTypeEnum.BASE_CITY) && Game.BufferMgr.IsContainsBuff(BoostsEnum.OTHER_UNABLEIN))
        {
            net_pb.PBBoostsLimitCount buffer = BufferMgr.GetBufferByID((int)BoostsEnum.OTHER_UNABLEIN, BufferEnums.ITEM_USE);

            string text = ExlDataMgr.GetText((int)UIStringItemEnum.CITY_UI_RESTRICT);
            if (buffer != null)
            {
                // Remaining buff time is |end_time − now| in seconds; for example end_time 5 000
                // with now 4 000 gives 1 000.
                int seconds = Mathf.Abs((int)(buffer.end_time - Game.GetServerTimeSeconds() / 1000));
                string timeString = seconds.ToSmartTimeFormatString();
                text = string.Format(text, timeString);
            }
            ErrorBox.InitErrorBox(text, false, false);

            return;
        }
        OnTeleportGo(wu);
    }
    /// <summary>
    /// Creates the teleport window under the world name parent on first use and reuses the existing
    /// instance afterwards.
    /// </summary>
    void OnTeleportGo(System.Object obj)
    {
        if (Worldteleport.Instance == null)
        {
            GameObject tempObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/World/Worldteleport", false, true, true);
            GameObject gm = NGUITools.AddChild(World.Instance.WorldNameParent, tempObj);
            Worldteleport teleport = gm.GetComponent<Worldteleport>();
            teleport.InitWorldteleport(obj);
        }
        else
        {
            Worldteleport.Instance.gameObject.SetActive(true);
            Worldteleport.Instance.InitWorldteleport(obj);
        }
    }
    public void OnAttack()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "OnAttack2";
        CloseTS.eventReceiver = this.gameObject;
    }
    /// <summary>
    /// Checks distance first, then the target's protection buff; only then does it open the attack
    /// window.
    /// </summary>
    public void OnAttack2()
    {
        SetFalse();
        if (GetDistance() > int.Parse(ExlField_GameConfig.GetArg1((int)AboutResEnum.MARCH_MAX_DISTANCE)))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.TipMessageTotal.MESSAGE_ID_16017, false,int.Parse(ExlField_GameConfig.GetArg1((int)AboutResEnum.MARCH_MAX_DISTANCE)));
            return;
        }
        if (IsCityInProtect())
        {
            MessageCase tmd = new MessageCase();
            tmd.ShowSingleBtn(ExlDataMgr.GetText((int)UIStringItemEnum.ATTACK_CITY_IN_PROTECT), WorldUIMain.Instance.CenterCityUI);
            return;
        }
        WorldUIMain.Instance.OnWorldAttack(Res, myData.xIndex, myData.yIndex);
    }

    /// <summary>
    /// Returns true while the player has fewer active marches than the march-slot boost total
    /// allows.
    /// </summary>
    bool ifMaxMarchSlots()
    {
        int maxCount = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.OTHER_MARCH_SLOTS);
        int nowCount = GetMarchCount();
        if (nowCount < maxCount)
        {
            return true;
        }
        return false;
    }
    int GetMarchCount()
    {
        int tempCount = 0;
        // Counts marches in the six moving, fighting or gathering states; marches in any other
        // state don't take a slot.
        foreach (KeyValuePair<int, PBMarchInfo> pair in Game.MyMarchListMgr.MyBattleMarchInfoList)
        {
            if (pair.Value.state == (int)PBMarchState.MARCH_GO ||
                pair.Value.state == (int)PBMarchState.MARCH_BACK ||
                pair.Value.state == (int)PBMarchState.MARCH_RETURN ||
                pair.Value.state == (int)PBMarchState.MARCH_PAUSE ||
                pair.Value.state == (int)PBMarchState.MARCH_BATTLE ||
                pair.Value.state == (int)PBMarchState.MARCH_GATHER)
            {
                tempCount += 1;
            }
        }
        return tempCount;
    }
    public void OnRally()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "OnRally2";
        CloseTS.eventReceiver = this.gameObject;
    }
    /// <summary>
    /// Rally checks, in order: dock level, distance, existing rally, alliance of both sides, target
    /// alliance, free march slot, dock unlocked, target protection. Breaking the player's own
    /// protection needs confirmation before DoRally.
    /// </summary>
    public void OnRally2()
    {
        SetFalse();
        int dockLevel = Game.CityMgr.BuildLevel(BuildingType.ArtiDock);
        int maxLackLevel = int.Parse(ExlField_GameConfig.GetArg1((int)GameConfigEnum.CLIENT_MIN_OPEN_OTHER_COUNTRY));
        if (dockLevel < maxLackLevel)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.TipMessageTotal.MESSAGE_ID_120001,false, maxLackLevel);
            return;
        }
        if (GetDistance() > int.Parse(ExlField_GameConfig.GetArg1((int)AboutResEnum.MARCH_MAX_DISTANCE)))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.TipMessageTotal.MESSAGE_ID_16017, false,int.Parse(ExlField_GameConfig.GetArg1((int)AboutResEnum.MARCH_MAX_DISTANCE)));
            return;
        }
        if (Game.MyMarchListMgr.HaveRally())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.TipMessageTotal.MESSAGE_ID_120030);
            return;
        }

        // YES_ONLYME means the player has an alliance and the target has none, which is refused
        // before the player's alliance state is checked.
        int temp2 = GetAlliAnceState(Res);
        if (temp2 == (int)AllianceAndState.YES_ONLYME)
        {
            MessageCase tmd = new MessageCase();
            tmd.ShowSingleBtn(ExlDataMgr.GetText((int)UIStringItemEnum.WORLD_NO_ALLIANCE_RESOURCES), WorldUIMain.Instance.CenterCityUI);
            return;
        }
        if (!Game.AlliancesMgr.AllianceState)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.TipMessageTotal.MESSAGE_ID_15024);
            return;
        }
        // Targets with a role (roleId above 0) are refused when in the player's alliance; targets
        // without one instead need a free march slot.
        if (Res.roleId > 0)
        {
            if (Game.AlliancesMgr.isInMyAlliance(Res.roleId))
            {
                MessageCase tmd = new MessageCase();
                tmd.ShowSingleBtn(ExlDataMgr.GetText((int)UIStringItemEnum.WORLD_ONLY_OTHER_ALLIANCE), WorldUIMain.Instance.CenterCityUI);
                return;
            }
        }
        else 
		{
            if (!ifMaxMarchSlots())
            {
                MessageCase tmd = new MessageCase();
				tmd.ShowSingleBtn(ExlDataMgr.GetText((int)UIStringItemEnum.WORLD_ARMY_MOST_TRANS), WorldUIMain.Instance.CenterCityUI);
                return;
            }
        }
        if (!Game.CityMgr.IfUnlock(BuildingType.ArtiDock))
        {
            MessageCase tmd = new MessageCase();
            tmd.ShowSingleBtn(ExlDataMgr.GetText((int)UIStringItemEnum.WORLD_RALLY_PROTECT), WorldUIMain.Instance.CenterCityUI);
            return;
        }

        if (IsCityInProtect())
        {
            MessageCase tmd = new MessageCase();
            tmd.ShowSingleBtn(ExlDataMgr.GetText((int)UIStringItemEnum.ATTACK_CITY_IN_PROTECT), WorldUIMain.Instance.CenterCityUI);
            return;
        }
        if (Game.BufferMgr.IsMyCityInProtect())
        {
            MessageCase tmd = new MessageCase();
            tmd.Show(ExlDataMgr.GetText((int)UIStringItemEnum.CANCEL_PROTECT_BY_ATTACK), WorldUIMain.Instance.CenterCityUI, DoRally, null);
            return;
        }
        DoRally(null);
    }
    void DoRally(System.Object obj)
    {
        ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldRallyUI", false);
        if (window == null)
        {
            return;
        }
        WorldRallyUI rally = (WorldRallyUI)window;
        rally.Init(Res);
    }
    /// <summary>
    /// True when the record carries buff id 58 whose end_time is still after the current server
    /// time (server time divided by 1000).
    /// </summary>
    bool IsCityInProtect()
    {
        if (Res.buffs != null)
        {
            foreach (PBBoostsLimitCount pbf in Res.buffs)
            {
                if (pbf.id == 58)//是否在保护期
                {
                    long now = Game.GetServerTimeSeconds() / 1000;
                    if (now < pbf.end_time)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    public void OnRoleInfo()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "OnRoleInfo2";
        CloseTS.eventReceiver = this.gameObject;
    }
    public void OnRoleInfo2()
    {
        SetFalse();
        WorldUIMain.Instance.OnProfile(myData.res.roleId, myData.res.userId, myData.res);
    }
    public void OnGoHome()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "OnGoHome2";
        CloseTS.eventReceiver = this.gameObject;
    }
    /// <summary>
    /// Sends home the player's march on this tile; -1 from the lookup means there is none, and
    /// nothing is sent.
    /// </summary>
    public void OnGoHome2()
    {
        SetFalse();
        if (myData == null || myData.res == null)
            return;
        int marchID = Game.MyMarchListMgr.GetBattleMarchIdByIndex(myData.res.point.x, myData.res.point.y);
        if (marchID == -1)
        {
            return;
        }
        GameSendMsg.C2SMarchGoHome(marchID);
    }
    public void OnScout()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "OnScout2";
        CloseTS.eventReceiver = this.gameObject;
    }
    public void OnScout2()
    {
        SetFalse();
        if (!Game.CityMgr.IfUnlock(BuildingType.Radar))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.TipMessageTotal.MESSAGE_ID_120036);
            return;
        }
        if (GetDistance() > int.Parse(ExlField_GameConfig.GetArg1((int)AboutResEnum.MARCH_MAX_DISTANCE)))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.TipMessageTotal.MESSAGE_ID_16017, false,int.Parse(ExlField_GameConfig.GetArg1((int)AboutResEnum.MARCH_MAX_DISTANCE)));
            return;
        }
        // Unit coordinates of the record's point, used by the city and junction branches below.
        WorldUnit wu = World.TransformLandToUnit(Res.point.x, Res.point.y);
        // Scouting the wonder (the king's city) passes true. A protected junction or city target
        // is refused before scouting. Plain land uses the tile indices and the cached level.
        if ((myData.Data != null && myData.Data.landType == (int)WorldLandTypeEnum.CITY) || Res.type == (int)WorldLandTypeEnum.CITY)
        {
            WorldUIMain.Instance.OnWorldScout(wu.x, wu.y, true, Res.level, Res.roleId);
        }
        else if (Res.type == (int)PBResType.RES_JUNCTION || Res.type == (int)PBResType.RES_CITY)
        {
            if (IsCityInProtect())
            {
                MessageCase tmd = new MessageCase();
                tmd.ShowSingleBtn(ExlDataMgr.GetText((int)UIStringItemEnum.ATTACK_CITY_IN_PROTECT), WorldUIMain.Instance.CenterCityUI);
                return;
            }
            WorldUIMain.Instance.OnWorldScout(wu.x, wu.y, false, Res.level, Res.roleId);
        }
        else
        {
            WorldUIMain.Instance.OnWorldScout(myData.xIndex, myData.yIndex, false, this.level, Res.roleId);
        }
    }
    public void OnCollect()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "OnCollect2";
        CloseTS.eventReceiver = this.gameObject;
    }
    /// <summary>
    /// The collect title depends on the target. With a record: "(tag)roleName", replaced by
    /// building name plus level for resources or nameless records, then by the alliance building or
    /// small wonder names. Later rules override earlier ones.
    /// </summary>
    public void OnCollect2()
    {
        SetFalse();
        string title;
        if (Res != null)
        {
            title = Res.roleName;
            if (Res.allianceId != 0)
            {
                title = "(" + Res.allianceTag + ")" + title;
            }
            if (title == string.Empty || (Res.type >= (int)PBResType.RES_ELECTRIC && Res.type <= (int)PBResType.RES_URANIUM))
            {
                title = ExlField_WorldBuilding.GetBuildingNameByType(Res.type) + " " + ExlDataMgr.GetText((int)UIStringItemEnum.LEVEL) + Res.level;
            }
            if (Res.type == (int)WorldLandTypeEnum.Alliance_FT)
            {
                title = "(" + Res.allianceTag + ")" + ExlField_WorldBuilding.GetBuildingNameByType(Res.type);
            }
            if (Res.type == (int)WorldLandTypeEnum.Alliance_Small_Wonder)
            {
                title = ExlField_WorldBuilding.GetBuildingNameById(Res.wonderId);
            }
        }
        else if (myData.Data != null)
        {
            // Without a record, land types from GUIJIAO up to 60 use the base-land name; other
            // land uses its waterType's name.
            if (myData.Data.landType >= (int)WorldLandTypeEnum.GUIJIAO && myData.Data.landType <= 60)
            {
                title = ExlDataMgr.GetTranslation(ExlDataMgr.WorldLand.GetField((int)WorldLandTypeEnum.BASE_LAND, ExlField_WorldLand.LandName).ToString());
            }
            else
            {
                title = ExlDataMgr.GetTranslation(ExlDataMgr.WorldLand.GetField((int)myData.Data.waterType, ExlField_WorldLand.LandName).ToString());
            }
        }
        else
        {
            title = ExlDataMgr.GetTranslation(ExlDataMgr.WorldLand.GetField((int)WorldLandTypeEnum.BASE_LAND, ExlField_WorldLand.LandName).ToString());
        }
        WorldUIMain.Instance.OnCollect(myData.xIndex, myData.yIndex, title);
    }
    public void OnShare()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "OnShare2";
        CloseTS.eventReceiver = this.gameObject;
    }
    /// <summary>
    /// The share payload mirrors OnCollect2, but sends type ids in place of names. It sends
    /// SHARE_RES with the level for resources, SHARE_LAND for bare land, SHARE_ALLIANCE_BUILDING
    /// for alliance buildings, and otherwise type 0 with level 1 and the holder's name.
    /// </summary>
    public void OnShare2()
    {
        SetFalse();
        WorldUnit wu = World.TransformUnitToViewUnit(myData.xIndex, myData.yIndex);
        int x = wu.x;
        int y = wu.y;
        int type = 0;
        int level = 1;
        string name = string.Empty;
        if (Res != null)
        {
            name = Res.roleName;
            if (Res.type == (int)WorldLandTypeEnum.Alliance_FT)
            {
                name = ExlDataMgr.GetText((int)UIStringItemEnum.WORLD_ALLIANCE_BUILDING);
                type = ExlField_LocExchange.SHARE_ALLIANCE_BUILDING;
            }
            else if (Res.type == (int)WorldLandTypeEnum.Alliance_Small_Wonder)
            {
                name = ExlField_WorldBuilding.GetBuildingNameById(Res.wonderId);
            }
            else if (Res.allianceId != 0)
            {
                name = "(" + Res.allianceTag + ")" + name;
            }
            if (name == string.Empty || (Res.type >= (int)PBResType.RES_ELECTRIC && Res.type <= (int)PBResType.RES_URANIUM))
            {
                name = Res.type.ToString();
                type = ExlField_LocExchange.SHARE_RES;
                level = Res.level;
            }
        }
        else
        {
            type = ExlField_LocExchange.SHARE_LAND;
            if (myData.Data != null)
            {
                if (myData.Data.landType >= (int)WorldLandTypeEnum.GUIJIAO && myData.Data.landType <= 60)
                {
                    name = ((int)WorldLandTypeEnum.BASE_LAND).ToString();
                }
                else
                {
                    name = myData.Data.waterType.ToString();
                }
            }
            else
            {
                name = ((int)WorldLandTypeEnum.BASE_LAND).ToString();
            }
        }
        GameSendMsg.C2SShareLand(type, name, level, x, y);
    }
    public void OnEnterCity()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "OnEnterCity2";
        CloseTS.eventReceiver = this.gameObject;
    }
    public void OnEnterCity2()
    {
        SetFalse();
        this.gameObject.SetActive(false);
        if (!WorldUIMain.Instance.isWorldUIView)
        {
            WorldUIMain.Instance.OnView();
        }
        WorldUIMain.Instance.MoveCloud();
    }

    #region 联盟邀请或加入
    public void ClickAllianceBtn()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "ClickAllianceBtn2";
        CloseTS.eventReceiver = this.gameObject;
    }
    /// <summary>
    /// Invites the target when the player has an alliance and the target has none; asks to join the
    /// target's alliance in the reverse case; does nothing otherwise.
    /// </summary>
    public void ClickAllianceBtn2()
    {
        SetFalse();
        if (Game.AlliancesMgr.AllianceState && string.IsNullOrEmpty(Res.allianceName))
        {
            PBPlayerInfo playerInfo = new PBPlayerInfo();
            playerInfo.user_id = Res.userId;
            playerInfo.role_id = Res.roleId;
            playerInfo.role_name = Res.roleName;
            playerInfo.avatar = Res.avatar;
            playerInfo.power = Res.power;
            playerInfo.alliance_id = Res.allianceId;
            playerInfo.alliance_name = Res.allianceName;
            playerInfo.alliance_tag = Res.allianceTag;
            playerInfo.kills = Res.kills;
            GameSendMsg.C2SAllianceOperate(
                (int)AllianceOperate.ALLIANCE_OPERATE_INVITE,
                Res.roleId, "0", string.Empty, playerInfo, playerInfo.role_name, null);
        }
        if (!Game.AlliancesMgr.AllianceState && !string.IsNullOrEmpty(Res.allianceName))
        {
            LittleLoading.Open(10);
            GameSendMsg.C2SAllianceJoin(Res.allianceId);

        }
    }
    #endregion

    #region 联盟建筑建造或迁移
    public void ClickAllianceBuildingBtn()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "ClickAllianceBuildingBtn2";
        CloseTS.eventReceiver = this.gameObject;
    }
    /// <summary>
    /// Refused while the player has an alliance march. The build confirmation shows no cost, the
    /// move confirmation shows the configured cost, and both confirm into RemoveAllianceBuilding.
    /// </summary>
    public void ClickAllianceBuildingBtn2()
    {
        SetFalse();
		if (Game.MyMarchListMgr.IfHaveAllianceMarch())
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.TipMessageTotal.MESSAGE_ID_19317);
			return;
		}
        if (Game.AlliancesMgr.AllianceInfo.towerPoint == null)
        {
            MessageCase tmd = new MessageCase();
            tmd.Show(ExlDataMgr.GetText((int)UIStringItemEnum.WORLD_ALLIANCE_BUILDING_NEWBUILD_TIPS), WorldUIMain.Instance.CenterCityUI, RemoveAllianceBuilding, null);
        }
        else
        {
            MessageCase tmd = new MessageCase();
            int cost = ExlField_AllianceLimit.GetAllianceBuildingCost((int)AllianceFunctionNum.AllianceBuildingCost);
            tmd.Show(ExlDataMgr.GetText((int)UIStringItemEnum.WORLD_ALLIANCE_BUILDING_NEWBUILD_TIPS), WorldUIMain.Instance.CenterCityUI, RemoveAllianceBuilding, null, null, null, string.Empty, cost);
        }
    }
    /// <summary>
    /// Sends BUILD or MOVE for the tile last seen by ShowEmptyLand, choosing by the same towerPoint
    /// test that set the button label.
    /// </summary>
    public void RemoveAllianceBuilding(object obj)
    {
        WorldUnit wu = World.TransformUnitToLand(Landdata.xIndex, Landdata.yIndex);
        PBPoint point = new PBPoint();
        point.x = wu.x;
        point.y = wu.y;
        if (Game.AlliancesMgr.AllianceInfo.towerPoint == null)
        {
            GameSendMsg.C2SAllianceOperate(
            (int)AllianceOperate.ALLIANCE_OPERATE_BUILD, 0, string.Empty, string.Empty, null, string.Empty, point);
        }
        else
        {
            GameSendMsg.C2SAllianceOperate(
            (int)AllianceOperate.ALLIANCE_OPERATE_MOVE, 0, string.Empty, string.Empty, null, string.Empty, point);
        }
        LittleLoading.Open(5);
    }
    #endregion

    #region 盟友CVP加速btn
    public void JoinAllianceBuildingBufferBtn()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "JoinAllianceBuildingBufferBtn2";
        CloseTS.eventReceiver = this.gameObject;
    }
    /// <summary>
    /// Opens the alliance tower panel at page 2, but only for the player's own alliance building.
    /// The repair and storage handlers below open pages 1 and 3.
    /// </summary>
    public void JoinAllianceBuildingBufferBtn2()
    {
        SetFalse();
        if (Game.AlliancesMgr.AllianceState && Res.allianceId == Game.AlliancesMgr.AllianceInfo.id)
        {
            ComponentBase window = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceTowerUI");
            if (window == null)
            {
                return;
            }
            AllianceTowerUI tower = (AllianceTowerUI)window;
            tower.InitOpenPanel(2);
        }
    }
    #endregion

    #region 盟友CVP维修btn
    public void JoinAllianceBuildingRepairBtn()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "JoinAllianceBuildingRepairBtn2";
        CloseTS.eventReceiver = this.gameObject;
    }
    public void JoinAllianceBuildingRepairBtn2()
    {
        SetFalse();
        if (Game.AlliancesMgr.AllianceState && Res.allianceId == Game.AlliancesMgr.AllianceInfo.id)
        {
            ComponentBase window = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceTowerUI");
            if (window == null)
            {
                return;
            }
            AllianceTowerUI tower = (AllianceTowerUI)window;
            tower.InitOpenPanel(1);
        }
    }
    #endregion

    #region 盟友CVP存储btn
    public void JoinAllianceBuildingStorageBtn()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "JoinAllianceBuildingStorageBtn2";
        CloseTS.eventReceiver = this.gameObject;
    }
    public void JoinAllianceBuildingStorageBtn2()
    {
        SetFalse();
        if (Game.AlliancesMgr.AllianceState && Res.allianceId == Game.AlliancesMgr.AllianceInfo.id)
        {
            ComponentBase window = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceTowerUI");
            if (window == null)
            {
                return;
            }
            AllianceTowerUI tower = (AllianceTowerUI)window;
            tower.InitOpenPanel(3);
        }
    }
    #endregion

    public void OnTrack()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "OnTrack2";
        CloseTS.eventReceiver = this.gameObject;
    }
    public void OnTrack2()
    {
        SetFalse();
        GameSendMsg.C2SAddTrackingPosRoleId((int)TrackType.TRACK_ACHIEVEMENT, Res.point.x, Res.point.y, 0);

    }

    public void OnRecall()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "OnRecall2";
        CloseTS.eventReceiver = this.gameObject;
    }
    /// <summary>
    /// Gather and occupation marches can't be recalled with an item; they get a notice instead.
    /// Other marches need their world sprite before the recall item window opens.
    /// </summary>
    public void OnRecall2()
    {
        SetFalse();
		if (myMarch.marchType == MarchTypeDefine.MARCH_TYPE_GATHER || myMarch.marchType == MarchTypeDefine.MARCH_TYPE_OCCUPATION_OTHER)
		{
            MessageCase tm = new MessageCase();
            tm.ShowSingleBtn(ExlDataMgr.GetText((int)UIStringItemEnum.WORLD_RECALL_RESOURCE_POINT), WorldUIMain.Instance.CenterCityUI);
            return;
		}
		WorldMarchMgr wmm = World.Instance.GetWorldMarchMgr(myMarch.marchId);
        if (wmm == null)
        {
            return;
        }
        Vector3 gotoPositin = wmm.MarchCurrPosition;
        WorldUnit wu = World.TransformPixelToLand((int)gotoPositin.x, (int)gotoPositin.y);
        
        ComponentBase window = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle");
        if (window == null)
        {
            return;
        }
        ((ItemSingle)window).InitItemSingleByRecall(ItemID.ITEM_RECALL_ID, null, myMarch, null, "Use Item", 0, "Target");
        // Hands the march id to the march item UI as a static value for the recall flow.
        WorldMarchItemUI.MarchID = myMarch.marchId;
    }
    public void OnSpeedUp()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "OnSpeedUp2";
        CloseTS.eventReceiver = this.gameObject;
    }
    public void OnSpeedUp2()
    {
        SetFalse();
        ComponentBase window = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon");
        if (window == null)
        {
            return;
        }
        ItemCommon item = (ItemCommon)window;
        item.InitItemCommon(ItemID.ITEM_SPEED_ID, WorldUIMain.Instance.MarchSpeenUpProcess, myMarch.marchId);
    }

    /// <summary>
    /// Checks the dock level before closing, so a player below the level keeps the popup open and
    /// sees the notice.
    /// </summary>
    public void OnSuppotRes()
    {
        int dockLevel = Game.CityMgr.BuildLevel(BuildingType.ArtiDock);
        int maxLackLevel = int.Parse(ExlField_GameConfig.GetArg1((int)GameConfigEnum.CLIENT_MIN_OPEN_OTHER_COUNTRY));
        if (dockLevel >= maxLackLevel)
        {
            CloseWorldRes();
            CloseTS.callWhenFinished = "OnSuppotRes2";
            CloseTS.eventReceiver = this.gameObject;
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.TipMessageTotal.MESSAGE_ID_120004,false, maxLackLevel);
        }
    }
    public void OnSuppotRes2()
    {
        SetFalse();
        if (Game.CityMgr.IfUnlock(BuildingType.ArtiDock))
        {
            if (GetDistance() > int.Parse(ExlField_GameConfig.GetArg1((int)AboutResEnum.MARCH_MAX_DISTANCE)))
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.TipMessageTotal.MESSAGE_ID_16017,false,int.Parse(ExlField_GameConfig.GetArg1((int)AboutResEnum.MARCH_MAX_DISTANCE)));
                return;
            }
            ComponentBase window1 = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/DockArti/TrafficResouHelp");
            if (window1 == null)
            {
                return;
            }
            TrafficResouHelp help = (TrafficResouHelp)window1;
            help.InitMarket(Res.userId, Res.roleId, false);
        }
        else
        {
            MessageCase m1 = new MessageCase();
            m1.ShowSingleBtn(ExlDataMgr.GetText((int)UIStringItemEnum.WORLD_NO_HELP_RESOURCES), WorldUIMain.Instance.CenterCityUI);
        }
    }

    public void OnSuppotArmy()
    {
        int dockLevel = Game.CityMgr.BuildLevel(BuildingType.ArtiDock);
        int maxLackLevel = int.Parse(ExlField_GameConfig.GetArg1((int)GameConfigEnum.CLIENT_MIN_OPEN_OTHER_COUNTRY));
        if (dockLevel >= maxLackLevel)
        {
            CloseWorldRes();
            CloseTS.callWhenFinished = "OnSuppotArmy2";
            CloseTS.eventReceiver = this.gameObject;
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.TipMessageTotal.MESSAGE_ID_120004, false, maxLackLevel);
        }
    }
    /// <summary>
    /// Refused when a help march to this target exists and isn't in battle. Otherwise it flags the
    /// request as coming from this button and asks the server for reinforcement details;
    /// S2CShipHelpSuccess opens the army window on reply.
    /// </summary>
    public void OnSuppotArmy2()
    {
        SetFalse();
            if (GetDistance() > int.Parse(ExlField_GameConfig.GetArg1((int)AboutResEnum.MARCH_MAX_DISTANCE)))
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.TipMessageTotal.MESSAGE_ID_16017, false,int.Parse(ExlField_GameConfig.GetArg1((int)AboutResEnum.MARCH_MAX_DISTANCE)));
                return;
            }
            
            WorldUnit wu = World.TransformLandToUnit(Res.point.x, Res.point.y);
            SupportArmyX = wu.x;
            SupportArmyY = wu.y;
            if (Game.MyMarchListMgr.GetBattleMarchByMarchType(Res.point.x, Res.point.y, MarchTypeDefine.MARCH_TYPE_ALLIANCE_HELP, true) != null && Game.MyMarchListMgr.GetBattleMarchByMarchType(Res.point.x, Res.point.y, MarchTypeDefine.MARCH_TYPE_ALLIANCE_HELP, true).state != (int)PBMarchState.MARCH_BATTLE)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.TipMessageTotal.MESSAGE_ID_120033);
                return;
            }
            #region send for shipdefend
            Singleton<Game>.Instance.IsAllianceShipHelp = false;
            Singleton<Game>.Instance.IsClickShipHelpBtn = true;
            LittleLoading.Open(5);
            GameSendMsg.AllianceReinforceDetail(Res.roleId);
            AllianceMemberMore.AllianceHelp = false;
            #endregion
    }
    /// <summary>
    /// Ignored while AllianceMemberMore.AllianceHelp is set. The army window opens when the request
    /// came from this popup's button, or when IsAllianceShipHelp was cleared; InitResInfo sets that
    /// flag back to true.
    /// </summary>
    void S2CShipHelpSuccess(net_pb.S2CDefendWarshipFormation defencer)
    {
        if (AllianceMemberMore.AllianceHelp)
        {
            return;
        }
        LittleLoading.Close();
        if (Singleton<Game>.Instance.IsClickShipHelpBtn)
        {
            if (Res != null)
            {
                string targetName = "(" + Res.allianceTag + ")" + Res.roleName;
                ComponentBase window1 = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldAllianceArmyUI");
                if (window1 == null)
                {
                    return;
                }
                WorldAllianceArmyUI ally = (WorldAllianceArmyUI)window1;
                ally.InitWorldAllianceArmy(Res.roleId, Res.userId, targetName, defencer);
                GameDebug.Log("Res.roleId" + Res.roleId, "MyDebug=");
            }
        }
        else
        {
            if (!Singleton<Game>.Instance.IsAllianceShipHelp)
            {
                if (Res != null)
                {
                    string targetName = "(" + Res.allianceTag + ")" + Res.roleName;
                    ComponentBase window1 = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldAllianceArmyUI");
                    if (window1 == null)
                    {
                        return;
                    }
                    WorldAllianceArmyUI ally = (WorldAllianceArmyUI)window1;
                    ally.InitWorldAllianceArmy(Res.roleId, Res.userId, targetName, defencer);
                }
            }
        }
    }
    public void OnWonderTipsInfo()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "OnWonderTipsInfo2";
        CloseTS.eventReceiver = this.gameObject;
    }
    public void OnWonderTipsInfo2()
    {
        SetFalse();
        CommonMoreInfoUI.OpenCommonMoreInfoUI(ExlDataMgr.GetText((int)UIStringItemEnum.WORLD_ALLIANCE_WONDER), ExlDataMgr.GetText((int)UIStringItemEnum.WORLD_ALLIANCE_WONDER_TIP));
    }
    /// <summary>
    /// Opens the tips directly, without the close tween.
    /// </summary>
    public void OnTipsInfo()
    {
        string temp = Exlfield_RssData.GetTips(Res.type, Res.level);
        CommonMoreInfoUI.OpenCommonMoreInfoUI(temp, ExlDataMgr.GetText((int)UIStringItemEnum.WORLD_ALLIANCE_WONDER_TIP));
    }

    public void OnWarShipDetail()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "OnWarShipDetail2";
        CloseTS.eventReceiver = this.gameObject;
    }
    /// <summary>
    /// In march mode, resource, support, scout and recycle marches open their own windows, and
    /// other marches show their warship formation. Own occupied resources show the stationed
    /// march's formation. Anything else shows the player's attack march on the tile.
    /// </summary>
    public void OnWarShipDetail2()
    {
        SetFalse();
        if (isMarchAnimation && OccupyType == (int)OccupyTypeEnum.NULL)
        {
			if (myMarch.marchType == MarchTypeDefine.MARCH_TYPE_RESOURCE)
			{
                ComponentBase window2 = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldSupportRes");
                if (window2 == null)
                {
                    return;
                }
                WorldSupportRes tempWSR = (WorldSupportRes)window2;
                tempWSR.InitSupportRes(myMarch);
				return;
			}
            // March types 9 and 15 share the support-army window with the named gather, help and
            // occupation types.
            if (myMarch.marchType == MarchTypeDefine.MARCH_TYPE_GATHER || myMarch.marchType == 9 || myMarch.marchType == MarchTypeDefine.MARCH_TYPE_ALLIANCE_HELP
                || myMarch.marchType == 15 || myMarch.marchType == MarchTypeDefine.MARCH_TYPE_OCCUPATION_OTHER)
            {
                ComponentBase window1 = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldSupportArmy");
                WorldSupportArmy tempWSA = (WorldSupportArmy)window1;
                tempWSA.InitSupportArmy(myMarch);
                return;
            }
			if (myMarch.marchType == MarchTypeDefine.MARCH_TYPE_SCOUT || myMarch.marchType == MarchTypeDefine.MARCH_TYPE_RECYCLE)
			{
                ComponentBase window1 = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldSupportRes");
                WorldSupportRes tempWSR = (WorldSupportRes)window1;
                tempWSR.InitSupportRes(myMarch);
				return;
			}

            // Opens a formation window for each formation whose id matches the march's
            // formationId.
            foreach (net_pb.S2CWarShipFormation item in Game.DockMgr.WarShipFormation)
            {
                if (item.formationId == myMarch.formationId)
                {
                    ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockFormationInfo", false);
                    DockFormationInfo info = (DockFormationInfo)window;

                    info.InitFormationInfo(item, item.formationId, false);
                    info.SetBtnsFalse();
                    if (myMarch != null)
						info.setSpeedNum(myMarch.speed);
                }
            }
        }
        else if (OccupyType == (int)OccupyTypeEnum.Mine && Resmarch != null)
        {
            foreach (net_pb.S2CWarShipFormation item in Game.DockMgr.WarShipFormation)
            {
                if (item.formationId == Resmarch.formationId)
                {
                    ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockFormationInfo", false);
                    DockFormationInfo info = (DockFormationInfo)window;

                    info.InitFormationInfo(item, item.formationId, false);
                    info.SetBtnsFalse();
                }
            }
        }
        else
        {
            if (myData == null || myData.res == null)
                return;
            PBMarchInfo march = Game.MyMarchListMgr.GetBattleMarchByMarchType(myData.res.point.x, myData.res.point.y, MarchTypeDefine.MARCH_TYPE_ATTACK, true);
            if (march != null)
            {
                foreach (net_pb.S2CWarShipFormation item in Game.DockMgr.WarShipFormation)
                {
                    if (item.formationId == march.formationId)
                    {
                        ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockFormationInfo", false);
                        DockFormationInfo info = (DockFormationInfo)window;

                        info.InitFormationInfo(item, item.formationId, false);
                        info.SetBtnsFalse();
                        if (myMarch != null)
                            info.setSpeedNum(myMarch.speed);
                    }
                }
            }
        }
    }
    //联盟CVP点击踢出按钮
    public void KickOutFromCVP()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "KickOutFromCVP2";
        CloseTS.eventReceiver = this.gameObject;
    }

    /// <summary>
    /// Private methods still work as NGUI finish callbacks, because the tween reaches them by name
    /// through a message.
    /// </summary>
    void KickOutFromCVP2()
    {
        SetFalse();
        if (Res != null)
        {
            GameSendMsg.KickOutFromAllianceTower(Res.roleId);
        }
    }

    /// <summary>
    /// Alliance name from the last wonder info that had one; OnWonder2 passes it to the wonder
    /// window.
    /// </summary>
    string AllianceNameOut = string.Empty;
    public void OnWonder()
    {
        
        CloseWorldRes();
        CloseTS.callWhenFinished = "OnWonder2";
        CloseTS.eventReceiver = this.gameObject;
    }
    public void OnWonder2()
    {
        SetFalse();
        ComponentBase window = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/WorldUI/WorldWonderUI");
        if (window == null)
        {
            return;
        }
        WorldWonder wo = (WorldWonder)window;
        wo.InitRoleTitlePanel(this.gameObject);
        wo.AllianceName = AllianceNameOut;
    }
    //小奇迹详情
    public void OnLittleWonderDetail()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "OnLittleWonderDetail2";
        CloseTS.eventReceiver = this.gameObject;
    }

    private void OnLittleWonderDetail2()
    {
        SetFalse();

        string temp = ExlDataMgr.GetText((int)UIStringItemEnum.WONDER_DESCRIPTION);
        // The same string is used for both the title and the body.
        CommonMoreInfoUI.OpenCommonMoreInfoUI(temp, ExlDataMgr.GetText((int)UIStringItemEnum.WONDER_DESCRIPTION));
    }  
    //小奇迹进攻
    public void OnLittleWonderAttack()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "OnLittleWonderAttack2";
        CloseTS.eventReceiver = this.gameObject;
    }

    /// <summary>
    /// Needs an alliance, a CVBase level above the configured threshold, and no current wonder
    /// march. Both alliance branches then open the same attack window.
    /// </summary>
    private void OnLittleWonderAttack2()
    {
        SetFalse();
        if (Game.AlliancesMgr.AllianceState)
        {
			if (Game.CityMgr.BuildLevel(BuildingType.CVBase) <= int.Parse(ExlField_GameConfig.GetArg1(53)))
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.TipMessageTotal.MESSAGE_ID_16108);
            }
			else if (Game.MyMarchListMgr.IfHaveWonderMarch())
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.TipMessageTotal.MESSAGE_ID_16106);
            }
            else
            {
				if (Res.allianceId == Game.AlliancesMgr.AllianceInfo.id)
				{
					WorldUIMain.Instance.OnWorldAttack(Res, myData.xIndex, myData.yIndex);
				}
				else
				{
					WorldUIMain.Instance.OnWorldAttack(Res, myData.xIndex, myData.yIndex);
				}
            }
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.TipMessageTotal.MESSAGE_ID_15024);
        }
    }

    //小奇迹战况
    public void OnLittleWonder()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "OnLittleWonder2";
        CloseTS.eventReceiver = this.gameObject;
    }

    private void OnLittleWonder2()
    {
        SetFalse();

		ComponentBase window = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/MinMiracle/MinMiracleReward");
		if (window == null)
		{
			return;
		}
		MinMiracleReward reward = (MinMiracleReward)window;
		reward.InitMiracleRewardRss(Res);
    }

    //小奇迹战斗进度
    public void OnLittleWonderBattleProgress()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "OnLittleWonderBattleProgress2";
        CloseTS.eventReceiver = this.gameObject;
    }

    private void OnLittleWonderBattleProgress2()
    {
        SetFalse();
        // During a fight the live battle panel opens; in any other state the history panel opens.
        if (Res.state == (int)PBRssState.STATE_FIGHT)
        {
            ComponentBase window = null;
            window = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Miracle/MiracleActioningUI");

            ((MiracleActioningUI)window).InitMiracleRss(Res);
        }
        else
        {
            ComponentBase window = null;
            window = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Miracle/MiracleHistoryUI");

            ((MiracleHistoryUI)window).InitVideoRss(Res);
        }
    }

    public void OnWonderRally()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "OnWonderRally2";
        CloseTS.eventReceiver = this.gameObject;
    }
    /// <summary>
    /// After the rally and alliance checks, the player's own alliance's wonder gets a reinforcement
    /// request. Any other wonder needs an unlocked dock, and breaking the player's protection needs
    /// confirmation before DoWonderRally.
    /// </summary>
    public void OnWonderRally2()
    {
        SetFalse();
        if (Game.MyMarchListMgr.HaveRally())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.TipMessageTotal.MESSAGE_ID_120030);
            return;
        }
        if (!Game.AlliancesMgr.AllianceState)
        {
            ErrorBox.InitErrorBox(ExlDataMgr.GetText((int)UIStringItemEnum.WONDER_NO_ALLIANCE), false, false);
            return;
        }

        if (Res.allianceId != 0 && Res.allianceId == Game.AlliancesMgr.AllianceInfo.id)
        {
            GameSendMsg.AllianceWonderReinforceMax(Res.roleId, Res.userId);
        }
        else
        {
            if (!Game.CityMgr.IfUnlock(BuildingType.ArtiDock))
            {
                MessageCase m1 = new MessageCase();
                m1.ShowSingleBtn(ExlDataMgr.GetText((int)UIStringItemEnum.WORLD_RALLY_PROTECT), WorldUIMain.Instance.CenterCityUI);
                return;
            }
            if (Game.BufferMgr.IsMyCityInProtect())
            {
                MessageCase tmd = new MessageCase();
                tmd.Show(ExlDataMgr.GetText((int)UIStringItemEnum.CANCEL_PROTECT_BY_ATTACK), WorldUIMain.Instance.CenterCityUI, DoWonderRally, null);
                return;
            }
            DoWonderRally(null);
        }
    }
    public void OnGoto()
    {
        CloseWorldRes();
        CloseTS.callWhenFinished = "OnGoto2";
        CloseTS.eventReceiver = this.gameObject;
    }
    /// <summary>
    /// Moves the view to the march target, converted from land to view coordinates.
    /// </summary>
    public void OnGoto2()
    {
        SetFalse();
        Vector2 temp = GetViewVector(myMarch.target.x, myMarch.target.y);
        World.Instance.GotoPositionByUnit((int)temp.x, (int)temp.y);
    }

    /// <summary>
    /// Distance in units from the player's city to the record's point, or to the tile's unit
    /// indices when it has no record. It returns 0 when no tile is set, which passes every limit
    /// check.
    /// </summary>
    public int GetDistance()
    {
        if (myData == null)
        {
            return 0;
        }
        int total = 0;
        if (myData.res != null)
        {
            WorldUnit wu1 = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
            WorldUnit wu2 = World.TransformLandToUnit(myData.res.point.x, myData.res.point.y);
            total = World.GetDistance(wu1.x, wu1.y, wu2.x, wu2.y);
        }
        else
        {
            WorldUnit wu1 = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
            total = World.GetDistance(wu1.x, wu1.y, myData.xIndex, myData.yIndex);
        }
        return total;
    }
    /// <summary>
    /// Land → unit → view conversion, used to move the view to a march target.
    /// </summary>
    Vector2 GetViewVector(float x, float y)
    {
        WorldUnit wu1 = World.TransformLandToUnit((int)x, (int)y);
        WorldUnit wu2 = World.TransformUnitToViewUnit(wu1.x, wu1.y);
        return new Vector2(wu2.x, wu2.y);
    }
    /// <summary>
    /// Same as DoRally but opens the rally window in wonder mode.
    /// </summary>
    void DoWonderRally(System.Object obj)
    {
        ComponentBase window = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldRallyUI");
        if (window == null)
        {
            return;
        }
        WorldRallyUI rally = (WorldRallyUI)window;
        rally.Init(Res, true);
    }
    #endregion
}
