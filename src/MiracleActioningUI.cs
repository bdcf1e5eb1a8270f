/*
 * Drives the wonder-war panel that shows the queues of attacking and defending marches, the two
 * marches currently facing each other, and countdowns for the waiting and result stages.
 * InitMiracleRss stores the PBRss, subscribes to the game's server events through InitInfos and
 * asks the server to open the war; OnDisable unsubscribes and asks it to close again. Server
 * pushes then flow into InitActionList, which rebuilds both queues from Game.MiracleMgr, and into
 * the NoAction, Waiting and Result handlers, which first reset shared visuals through
 * MiracleSateComFun. Add, delete and update pushes edit the two lists of MiracleActionTitleInfo
 * rows in place, keeping a row's TitleIndex and its y position of -TitleIndex * byy in step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_pb;

public class MiracleActioningUI : ComponentBase {
    public UILabel titleText;
    public GameObject titlePrent;
    public GameObject miracleGuardList;
    public GameObject miracleActionList;
    public MiraclePlayerInfo miracleGuardInfo;
    public MiraclePlayerInfo miracleActionInfo;
    public GameObject miraclePlayerInfo;
    public MiracleActionTitleInfo loseTitleInfo;
    /// <summary>
    /// Defending rows in display order. After an insert, a row's list position equals its
    /// TitleIndex. A row whose delete tween is still playing stays in this list until
    /// GuardSingleTween removes it.
    /// </summary>
    private List<MiracleActionTitleInfo> _miracleGurdLsit;
    /// <summary>
    /// Attacking rows in display order. This list follows the same rules as the defending list, and
    /// ActionSingleTween removes rows from it once their delete tween is done.
    /// </summary>
    private List<MiracleActionTitleInfo> _miracleActionList;
    public UILabel actionTime;
    public UILabel guardTime;
    public UILabel actionInfo;
    public UILabel guardInfo;
    
    /// <summary>
    /// Gates the countdown in Update. The Waiting and Result handlers set it, and MiracleSateComFun
    /// clears it before a new state is applied.
    /// </summary>
    bool IsShowActionTime = false;
    bool IsShowResutTime = false;
    int TweenIndex = 0;
    public GameObject miracleActionTitleInfo;
    public GameObject miracleGuardTitleInfo;
    bool IsPlayAdd = false;
    /// <summary>
    /// Set to the latest instance in InitInfos, so code that reaches the panel through this field
    /// gets the one initialised most recently.
    /// </summary>
    public static MiracleActioningUI Single;
    public GameObject LoopEff;
    public GameObject VsEff;
    public GameObject LiftEffLose;
    public GameObject RightEffLose;
    public GameObject qiuEff;
    /// <summary>
    /// Seconds left on the action countdown. Update lowers it by Time.deltaTime every frame while
    /// IsShowActionTime is set.
    /// </summary>
    private float updateTime = 0;
    /// <summary>
    /// Vertical spacing between rows in UI units. With the default of 30, a row at TitleIndex 2
    /// sits at y = -60.
    /// </summary>
    public static float byy = 30f;
    public MiracleActionInfoPop miracleActionInfoPop;
    private GameObject _miracleActionInfoPopPre = null;

    public GameObject ActionResult;
    private GameObject _MiracleHistory = null;

    public UISprite GuardSpBg;
    public UISprite GuardSpTou;
    public UISprite ActionSpBg;
    public UISprite ActionSpTou;

    public GameObject MiracleEmpty;
    public UILabel MiracleEmptyLa;
    /// <summary>
    /// Text shown in front of the countdown number. The Waiting and Result handlers set it from the
    /// text table.
    /// </summary>
    public string upString = null;
    /// <summary>
    /// The attack row currently showing its selection mark. It is kept so the mark can be turned
    /// off when another row takes it; _MirGuardInfoShow does the same for the guard side.
    /// </summary>
    MiracleActionTitleInfo _MirActionInfoShow;
    MiracleActionTitleInfo _MirGuardInfoShow;
    /// <summary>
    /// State copied from pbRss when the queues were last built. ChangeState closes the panel when a
    /// pushed state differs from it.
    /// </summary>
    int _JustMiracleState = 0;
    private int testNum = 0;
    /// <summary>
    /// Set by InitMiracleRss. Its type decides which open and close requests are sent, and
    /// InitActionList ignores pushes while it is null.
    /// </summary>
    PBRss pbRss;
    private float InTime = 0;
    /// <summary>
    /// Reset to 0 when a guard list that already existed is cleared. The first guard row added
    /// after that refreshes the defender panel once through SetDoubleInfo(2).
    /// </summary>
    private int OnceGuradCount = 0;
    /// <summary>
    /// Loads the row, popup and history prefabs and subscribes the panel's handlers to the game's
    /// server events. OnDisable removes the same eight subscriptions, so the two must stay in step
    /// when a handler is added or removed.
    /// </summary>
    private void InitInfos()
    {
        MiracleActioningUI.Single = this;
        miracleActionTitleInfo = GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleActionTitleInfo") as GameObject;
        miracleGuardTitleInfo = GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleGuardTitleInfo") as GameObject;
        _miracleActionInfoPopPre = GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleActionInfoPop") as GameObject;
        _MiracleHistory = GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleHistoryUI") as GameObject;

        Singleton<Game>.Instance.OnS2CMiracleWarMarchEvt += InitActionList;
        Singleton<Game>.Instance.OnS2CMiracleChangeStateEvt += ChangeState;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchStateNoActionEvt += MiracleStateNoAction;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchStateWaitingEvt += MiracleStateWaiting;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchStateResultEvt += MiracleStateResult;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchAddEvt += AddListMarch;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchDelEvt += DelListMarch;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchUpdataEvt += UpdateListMarch;
        // Shows a loading indicator with a 3f argument. MiracleSateComFun closes it when the first
        // state push arrives.
        LittleLoading.Open(3f);
        // The popup is created only once, under titlePrent, and starts hidden. ShowPopInfo reuses
        // it for every row that is inspected.
        if (miracleActionInfoPop == null)
        {
            miracleActionInfoPop = NGUITools.AddChild(titlePrent, _miracleActionInfoPopPre).GetComponent<MiracleActionInfoPop>();
            miracleActionInfoPop.gameObject.transform.localPosition = Vector3.zero;
            miracleActionInfoPop.gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        // Clears the shared world record first, so code reading MiracleMgr.MriacleWorld stops
        // seeing this wonder once the panel goes away.
        Game.MiracleMgr.MriacleWorld = null;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchStateNoActionEvt -= MiracleStateNoAction;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchStateWaitingEvt -= MiracleStateWaiting;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchStateResultEvt -= MiracleStateResult;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchEvt -= InitActionList;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchAddEvt -= AddListMarch;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchDelEvt -= DelListMarch;
        Singleton<Game>.Instance.OnS2CMiracleWarMarchUpdataEvt -= UpdateListMarch;
        Singleton<Game>.Instance.OnS2CMiracleChangeStateEvt -= ChangeState;        

        // The close request mirrors the open request in InitMiracleRss. Type 4 sends 0, type 101
        // sends the wonderId, and any other type sends nothing; the open flag and type id are
        // reset in every case where pbRss was set.
        if (pbRss != null)
        {
            Game.MiracleMgr.IsOpenMiracle = false;
            Game.MiracleMgr.MiracleTypeId = 0;
            if (pbRss.type == 4)
            {
                GameSendMsg.C2S_CLOSE_WONDER_WAR(0);
            }
            else if (pbRss.type == 101)
            {
                GameSendMsg.C2S_CLOSE_WONDER_WAR(pbRss.wonderId);
            }
        }

        // Puts effects and panels back to the layout a fresh open expects: lose, VS and orb
        // effects hidden, player panels visible and the empty placeholder hidden.
        VsEff.SetActive(false);
        LiftEffLose.SetActive(false);
        RightEffLose.SetActive(false);
        qiuEff.SetActive(false);
        miraclePlayerInfo.SetActive(true);
        miracleGuardInfo.gameObject.SetActive(true);
        miracleActionInfo.gameObject.SetActive(true);
        MiracleEmpty.SetActive(false);
    }

    /// <summary>
    /// Handler for state-change pushes. A null push is ignored; any state other than the one
    /// recorded when the queues were built closes the panel.
    /// </summary>
    void ChangeState(PBRss pb=null)
    {
        if (pb != null)
        {
            if (pb.state != _JustMiracleState)
            {
                ClosePanle();
            }
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="pb"></param>
    public void InitMiracleRss(PBRss pb = null)
    {
        // InitInfos runs before pbRss is checked, so the event handlers are subscribed even when
        // pb is null. The title and request steps only run for a non-null pb.
        pbRss = pb;
        //初始化内容标题
        //初始化奇迹类型
        string typeName = null;
        string typeEmpyInfo = null;
        InitInfos();
        if (pbRss != null)
        {
            // For type 4 the stored type id is first set to the wonderId and then replaced with
            // 10000, and the open request carries 0. Type 101 keeps the wonderId and sends it. Any
            // other type leaves the title and empty-state text null.
            Game.MiracleMgr.MiracleTypeId = pbRss.wonderId;
            Game.MiracleMgr.MriacleWorld = pbRss;
            if (pbRss.type == 4)
            {
                typeName = ExlDataMgr.GetText(7012);
                typeEmpyInfo = ExlDataMgr.GetText(2000164);
                GameSendMsg.C2S_OPEN_WONDER_WAR(0);
                Game.MiracleMgr.MiracleTypeId = 10000;
            }
            else if(pbRss.type==101)
            {
                typeName = ExlDataMgr.GetText(2000189);
                typeEmpyInfo = ExlDataMgr.GetText(2000190);
                GameSendMsg.C2S_OPEN_WONDER_WAR(pbRss.wonderId);
            }
            
            titleText.text = typeName;
            MiracleEmptyLa.text = typeEmpyInfo;
            Game.MiracleMgr.IsOpenMiracle = true;
        }
    }

    /// <summary>
    /// Calls SetActive only when the requested state differs from activeSelf. IsShowVs and
    /// IsShowLoopEff below follow the same pattern for their own effects.
    /// </summary>
    void IsShowQiu(bool ishow = true)
    {
        if (!ishow)
        {
            if (qiuEff.gameObject.activeSelf)
            {
                qiuEff.gameObject.SetActive(ishow);
            }
        }
        else
        {
            if (!qiuEff.gameObject.activeSelf)
            {
                qiuEff.gameObject.SetActive(ishow);
            }
        }
    }

    void IsShowVs(bool ishow = true)
    {
        if (!ishow)
        {
            if (VsEff.gameObject.activeSelf)
            {
                VsEff.gameObject.SetActive(ishow);
            }
        }
        else
        {
            if (!VsEff.gameObject.activeSelf)
            {
                VsEff.gameObject.SetActive(ishow);
            }
        }
    }

    void IsShowLoopEff(bool ishow = true)
    {
        if (!ishow)
        {
            if (LoopEff.gameObject.activeSelf)
            {
                LoopEff.gameObject.SetActive(ishow);
            }
        }
        else
        {
            if (!LoopEff.gameObject.activeSelf)
            {
                LoopEff.gameObject.SetActive(ishow);
            }
        }
    }

    /// <summary>
    /// 初始化台面数据，为了初始化————刷新删除添加
    /// </summary>
    /// <param name="info"></param>
    void InitActionList(S2CWonderWarMarch info)
    {
        // Records the state from pbRss before rebuilding, so ChangeState can later compare pushes
        // against it. A push that arrives while pbRss is null is dropped.
        if (pbRss != null)
        {
            _JustMiracleState = pbRss.state;
        }
        else
        {
            return;
        }
        // The reset has to run before InitList. InitList appends to the row lists, so without this
        // step rows from the previous build would stay and duplicate.
        MiracleFightingComFun();
        InitList();
    }

    /// <summary>
    /// 处理
    /// </summary>
    /// <param name="info"></param>
    void MiracleStateNoAction(S2CWonderWar info)
    {
        // Handles the stage in which no fight is in progress. VS and loop effects are hidden
        // first, and the common reset runs before any state-specific visuals are applied.
        IsShowVs(false);
        IsShowLoopEff(false);
        MiracleSateComFun(info);
        TweenLoseObj();
        if (!guardTime.gameObject.activeSelf)
        {
            guardTime.gameObject.SetActive(true);
        }
        IsShowQiu(false);
        // The attack rows are cleared in both branches; in this stage only the defender side is
        // shown.
        InitClearActionList();
        // A non-zero defender_march means some march holds the wonder. The guard panel then shows
        // that march, with the blue and red tints restored after any earlier loss greying.
        if (info.defender_march != 0)
        {
            //左边内容光圈特效
            IsShowQiu(true);
            IsShowLoopEff(true);
            if (MiracleEmpty.activeSelf)
            {
                MiracleEmpty.SetActive(false);
            }

            if (!miracleGuardInfo.EmptyKuang.gameObject.activeSelf)
            {
                miracleGuardInfo.EmptyKuang.gameObject.SetActive(true);
            }
            if (!miraclePlayerInfo.activeSelf)
            {
                miraclePlayerInfo.SetActive(true);
            }
            if (miracleActionInfo.EmptyInfo.gameObject.activeSelf)
            {
                miracleActionInfo.EmptyInfo.gameObject.SetActive(false);
            }
            miracleGuardInfo.LodTex.color = MiracleMgr.bulePColor;
            miracleActionInfo.LodTex.color = MiracleMgr.RedPColor;
            SetDoubleInfo(2);            
        }
        else
        {
            // With no defender, the placeholder replaces both player panels and both row lists are
            // emptied.
            SetEmptyInfo();
            InitClearActionList();
            InitClearGuradList();
        }
    }

    /// <summary>
    /// 战斗等待状态
    /// </summary>
    /// <param name="info"></param>
    void MiracleStateWaiting(S2CWonderWar info)
    {
        // Handles the waiting stage, in which attacker and defender are both shown with a VS
        // effect and a red countdown.
        IsShowQiu(true);
        IsShowLoopEff(true);
        
        TweenLoseObj();
        MiracleSateComFun(info);
        if (!guardTime.gameObject.activeSelf)
        {
            guardTime.gameObject.SetActive(true);
        }
        if (!miracleActionInfo.gameObject.activeSelf)
        {
            miracleActionInfo.gameObject.SetActive(true);
        }

        if (!miracleActionInfo.EmptyInfo.gameObject.activeSelf)
        {
            miracleActionInfo.EmptyInfo.gameObject.SetActive(true);
        }
        IsShowVs(true);
        // The attacker panel is filled first. The call with 2 then recolours both panels by
        // alliance, so it has to come last or the attacker-only colouring would win.
        SetDoubleInfo(1);
        SetDoubleInfo(2);
        if (!actionTime.gameObject.activeSelf)
        {
            actionTime.gameObject.SetActive(true);
        }
        upString = ExlDataMgr.GetText(7006);
        // Time left equals the server timer plus one, minus the seconds since the server sent it.
        // For example, timer 30, server_timer 1000 and a current server value of 1005 after the
        // division by 1000 give 30 + 1 - 5 = 26.
        updateTime = info.timer + 1 - (Game.GetServerTimeSeconds()/1000 - info.server_timer);
        actionTime.color = MiracleMgr.redColor;
        IsShowActionTime = true;
        SetSelectNowAttObj();
    }

    /// <summary>
    /// Handles the result stage. It shows the result button and a blue countdown, greys out the
    /// losing panel and marks the losing row.
    /// </summary>
    void MiracleStateResult(S2CWonderWar info)
    {
        IsShowQiu(true);
        IsShowLoopEff(true);
        IsShowVs(false);
        MiracleSateComFun(info);
        if (!actionTime.gameObject.activeSelf)
        {
            actionTime.gameObject.SetActive(true);
        }
        if (!ActionResult.activeSelf)
        {
            ActionResult.SetActive(true);
        }
        updateTime = info.timer + 1 - (Game.GetServerTimeSeconds()/1000 - info.server_timer);
        actionTime.color = MiracleMgr.blueColor;
        IsShowActionTime = true;
        upString = ExlDataMgr.GetText(7026);
        // Both panels are refreshed only when the manager has a loser recorded.
        if(Game.MiracleMgr.LosepPlayer!=null)
        {
            SetDoubleInfo(1);
            SetDoubleInfo(2);
        }
        // When the attacker won, the left lose effect plays and the guard panel is greyed.
        // Otherwise the right effect plays and the attack panel is greyed.
        if (info.attacker_march == info.winner_march)
        {
            if (!LiftEffLose.activeSelf)
            {
                LiftEffLose.SetActive(true);
            }
            LoseColorNormal(miracleGuardInfo);
        }
        else
        {
            if (!RightEffLose.activeSelf)
            {
                RightEffLose.SetActive(true);
            }
            LoseColorNormal(miracleActionInfo);
        }
        // Runs after the panels are coloured, so the loser row's own colour is set last.
        SetLoserObj();
    }


    /// <summary>
    /// Common reset used by every state handler. It closes the loading indicator, hides lose
    /// effects, the result button and the popup, stops the countdown, and makes both player panels
    /// and their empty frames visible, so each state starts from the same base.
    /// </summary>
    void MiracleSateComFun(S2CWonderWar info)
    {
        LittleLoading.Close();
        if (LiftEffLose.activeSelf)
        {
            LiftEffLose.SetActive(false);
        }
        if (RightEffLose.activeSelf)
        {
            RightEffLose.SetActive(false);
        }
        if (ActionResult.activeSelf)
        {
            ActionResult.SetActive(false);
        }

        if (miracleActionInfoPop.gameObject.activeSelf)
        {
            miracleActionInfoPop.gameObject.SetActive(false);
        }
        IsShowActionTime = false;
        if (actionTime.gameObject.activeSelf)
        {
            actionTime.gameObject.SetActive(false);
        }
        if (!miracleActionInfo.gameObject.activeSelf)
        {
            miracleActionInfo.gameObject.SetActive(true);
        }
        if (!miracleActionInfo.EmptyInfo.gameObject.activeSelf)
        {
            miracleActionInfo.EmptyInfo.gameObject.SetActive(true);
        }
        if (!miracleGuardInfo.EmptyInfo.gameObject.activeSelf)
        {
            miracleGuardInfo.EmptyInfo.gameObject.SetActive(true);
        }
        if (!miracleGuardInfo.gameObject.activeSelf)
        {
            miracleGuardInfo.gameObject.SetActive(true);
        }
    }

  


    /// <summary>
    /// Redraws the action countdown and the guard timer every frame while they are shown.
    /// </summary>
    void Update()
    {
        
        if (IsShowActionTime)
        {
            updateTime -= Time.deltaTime;
            // The remaining time is floored to whole seconds and clamped at zero. For example,
            // 26.7 shows as 26, and -0.3 would floor to -1 and shows as 0.
            int hour = Mathf.FloorToInt(updateTime);
            if (hour < 0)
            {
                hour = 0;
            }
            actionTime.text = upString+" " +hour.ToString() + " " + ExlDataMgr.GetText(7007);
        }

        // The guard timer text is built from targetTime - curTime on the world record and
        // formatted as days, hours, minutes and seconds. It changes only when those fields change.
        if (guardTime.gameObject.activeSelf)
        {
            InTime += Time.deltaTime;
            if (guardTime != null && Game.MiracleMgr.MriacleWorld != null)
            {
                guardTime.text = ExlDataMgr.GetText(7026)+" "+DateTimeExtend.ToDayHourMinuteSecondString((int)(Game.MiracleMgr.MriacleWorld.targetTime - Game.MiracleMgr.MriacleWorld.curTime));                
            }
        }
    }

    /// <summary>
    /// Fills the attacker and defender panels from MiracleTitle, then colours and titles one side:
    /// 1 for the attacker, 2 for the defender. Other values only refresh the data.
    /// </summary>
    void SetDoubleInfo(int IsAction)
    {
        if (Game.MiracleMgr.MiracleTitle != null)
        {
            if (Game.MiracleMgr.MiracleTitle.attacker_march != 0)
            {
                // Marches are looked up in the world cache. If a march is not cached, the panel
                // keeps whatever MiracleInfo it had before.
                PBMarchInfo Action = World.Instance.GetCachedMarchByID(Game.MiracleMgr.MiracleTitle.attacker_march);
                if (Action != null)
                {
                    IMiracle MiActionDate = new MiracleData();
                    MiActionDate.MriacleMarch = Action;
                    miracleActionInfo.MiracleInfo = MiActionDate;
                }
            }
            if (Game.MiracleMgr.MiracleTitle.defender_march != 0)
            {
                PBMarchInfo Guard = World.Instance.GetCachedMarchByID(Game.MiracleMgr.MiracleTitle.defender_march);
                if (Guard != null)
                {
                    IMiracle MiGuardDate = new MiracleData();
                    MiGuardDate.MriacleMarch = Guard;
                    miracleGuardInfo.MiracleInfo = MiGuardDate;
                }
            }        
        }
        if (IsAction == 1)
        {
            SetPlayerColor(miracleActionInfo);
            InitActionTitle(miracleActionInfo.MiracleInfo);
        }
        else if (IsAction == 2 && Game.MiracleMgr.GuardList!=null)
        {
            SetPlayerColor(miracleGuardInfo);
            // When the wonder's alliance is the player's own alliance, the defender panel gets the
            // own-side colours and the attacker panel the hostile red. Otherwise the colours are
            // swapped.
            if (Game.MiracleMgr.MriacleWorld.allianceId == Game.AlliancesMgr.AllianceInfo.id)
            {
                HostColorNormal(miracleActionInfo);
                OwnColorNormal(miracleGuardInfo);
            }
            else
            {
                HostColorNormal(miracleGuardInfo);
                OwnColorNormal(miracleActionInfo);
            }
            InitGuardTitle(miracleGuardInfo.MiracleInfo);
        }
    }

    /// <summary>
    /// Switches to the no-defender layout: the placeholder is shown and the player panels, their
    /// empty frames and the guard timer are hidden.
    /// </summary>
    void SetEmptyInfo()
    {
        
        if (!MiracleEmpty.activeSelf)
        {
            MiracleEmpty.SetActive(true);
        }
        if (miraclePlayerInfo.activeSelf)
        {
            miraclePlayerInfo.SetActive(false);
        }
        if (guardTime.gameObject.activeSelf)
        {
            guardTime.gameObject.SetActive(false);
        }
        if (miracleActionInfo.gameObject.activeSelf)
        {
            miracleActionInfo.gameObject.SetActive(false);
        }
        if (miracleActionInfo.EmptyInfo.gameObject.activeSelf)
        {
            miracleActionInfo.EmptyInfo.gameObject.SetActive(false);
        }
        if (miracleGuardInfo.EmptyInfo.gameObject.activeSelf)
        {
            miracleGuardInfo.EmptyInfo.gameObject.SetActive(false);
        }
        if (miracleGuardInfo.gameObject.activeSelf)
        {
            miracleGuardInfo.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Writes the attacker's name as "(tag)heroName", its head texture and quality background from
    /// the CVData row of its aircraft id, and its power with thousands separators. A null titleinfo
    /// leaves the panel unchanged.
    /// </summary>
    void InitActionTitle(IMiracle titleinfo)
    {
        if (titleinfo != null)
        {
            miracleActionInfo.PlayerName.text =
                "(" + titleinfo.MriacleMarch.originAllianceTag + ")" + titleinfo.MriacleMarch.heroName;
            int airID = titleinfo.MriacleMarch.airCraftId;
            ExlRow dic = ExlDataMgr.CVData.GetRowById(airID);
            miracleActionInfo.HeadIcon.mainTexture =
                GameAssetCache.LoadTexture((dic.GetRowField(ExlField_CVData.HeadRes)).ToString());
            miracleActionInfo.MiracleQuIcon.spriteName =
                GameAssetCache.GetQualityBg((int) dic.GetRowField(ExlField_CVData.CVQuality));

            miracleActionInfo.AcitonNum.text = GameCoinUtil.ToQianFenHaoString(titleinfo.MriacleMarch.power);
            int shipNum = 0;
            if (titleinfo.MriacleMarch.troop != null&&titleinfo.MriacleMarch.troop.Count>0)
            {
                for (int i = 0; i < titleinfo.MriacleMarch.troop.Count; i++)
                {
                    shipNum += titleinfo.MriacleMarch.troop[i].value;
                }
            }

            // Shows the ship count against a capacity of command times six. For example, troop
            // values 10 and 20 with command 5 give "30/30". An empty or null troop list gives 0.
            miracleActionInfo.ActionShip.text = shipNum + "/" + (titleinfo.MriacleMarch.command*6);
        }
    }

    /// <summary>
    /// Same as InitActionTitle, but for the defender panel, and it takes the quality icon from
    /// DockMgr instead of GameAssetCache.
    /// </summary>
    void InitGuardTitle(IMiracle titleinfo)
    {
        if (titleinfo != null)
        {
            miracleGuardInfo.PlayerName.text =
                "(" + titleinfo.MriacleMarch.originAllianceTag + ")" + titleinfo.MriacleMarch.heroName;
            int airID = titleinfo.MriacleMarch.airCraftId;
            ExlRow dic = ExlDataMgr.CVData.GetRowById(airID);
            miracleGuardInfo.HeadIcon.mainTexture =
                GameAssetCache.LoadTexture(dic.GetRowField(ExlField_CVData.HeadRes).ToString());
            miracleGuardInfo.MiracleQuIcon.spriteName =
                Game.DockMgr.GetqualityIcon((int) dic.GetRowField(ExlField_CVData.CVQuality));
            miracleGuardInfo.AcitonNum.text = GameCoinUtil.ToQianFenHaoString(titleinfo.MriacleMarch.power);
            int shipNum = 0;
            if (titleinfo.MriacleMarch.troop != null && titleinfo.MriacleMarch.troop.Count > 0)
            {
                for (int i = 0; i < titleinfo.MriacleMarch.troop.Count; i++)
                {
                    shipNum += titleinfo.MriacleMarch.troop[i].value;
                }
            }

            miracleGuardInfo.ActionShip.text = shipNum + "/" + (titleinfo.MriacleMarch.command*6);
        }
    }

    /// <summary>
    /// Finds the first attack row with the same marchId and starts its delete tween. The row stays
    /// in the list; ActionSingleTween removes it later. If no row matches, nothing happens.
    /// </summary>
    void DelSingleAction(IMiracle info)
    {
        GUIDebugger.AddDebugString("====DelSingleAction index = " + info.Index + "   name = " + info.MriacleMarch.heroName);
        if (_miracleActionList != null)
        {
            int total = _miracleActionList.Count;
            int insertIndex = total;
            if (total > 0)
            {
                for (int i = 0; i < total; i++)
                {
                    if (total == insertIndex)
                    {
                        if (_miracleActionList[i].miracleData.MriacleMarch.marchId == info.MriacleMarch.marchId)
                        {
                            GUIDebugger.AddDebugString("ActionSetDelAnimation;  . index " + _miracleActionList[i].miracleData.Index 
                                + "   _miracleActionLsit[i].miracleData.name " + _miracleActionList[i].miracleData.MriacleMarch.heroName);
                            SetDelAnimation(_miracleActionList[i]);
                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Renumbers the attack rows below the one being removed. For example, rows A, B, C and D at
    /// TitleIndex 0 to 3 with B removed: B is found at 1, then C becomes 1 and D becomes 2, while B
    /// keeps its own index.
    /// </summary>
    void delActionIndex(IMiracle info)
    {
        GUIDebugger.AddDebugString("====delActionIndex  index = " + info.Index + "   name = " + info.MriacleMarch.heroName);
        if (_miracleActionList != null)
        {
            int total = _miracleActionList.Count;
            int insertIndex = total;
            if (total > 0)
            {
                for (int i = 0; i < total; i++)
                {
                    if (total == insertIndex)
                    {
                        if (_miracleActionList[i].miracleData.MriacleMarch.marchId == info.MriacleMarch.marchId)
                        {
                            insertIndex = i;
                            GUIDebugger.AddDebugString("ADel.....insertIndex = i;  ."+insertIndex);
                        }
                    }
                    else
                    {
                        _miracleActionList[i].TitleIndex = i - 1;           
                    }
                }
            }
        }
    }


    /// <summary>
    /// Guard-side version of delActionIndex. Rows after the matching marchId move their TitleIndex
    /// up by one.
    /// </summary>
    void delGuradIndex(IMiracle info)
    {
        GUIDebugger.AddDebugString("====DelSingleGuard index = " + info.Index + "   name = " + info.MriacleMarch.heroName);
        if (_miracleGurdLsit != null)
        {
            int total = _miracleGurdLsit.Count;
            int insertIndex = total;
            if (total > 0)
            {
                for (int i = 0; i < total; i++)
                {
                    if (total == insertIndex)
                    {
                        if (_miracleGurdLsit[i].miracleData.MriacleMarch.marchId == info.MriacleMarch.marchId)
                        {
                            insertIndex = i;
                            GUIDebugger.AddDebugString("Del.....insertIndex = i;  ." + insertIndex);
                        }
                    }
                    else
                    {
                        _miracleGurdLsit[i].TitleIndex = i - 1;
                    }

                }
            }
        }
    }

    /// <summary>
    /// Guard-side version of DelSingleAction. It starts the delete tween on the first matching
    /// guard row and leaves list removal to GuardSingleTween.
    /// </summary>
    void DelSingleGuard(IMiracle info)
    {
        GUIDebugger.AddDebugString("====DelSingleGuard index = " + info.Index + "   name = " + info.MriacleMarch.heroName);
        if (_miracleGurdLsit != null)
        {
            int total = _miracleGurdLsit.Count;
            int insertIndex = total;
            if (total > 0)
            {
                for (int i = 0; i < total; i++)
                {
                    if (total == insertIndex)
                    {
                        if (_miracleGurdLsit[i].miracleData.MriacleMarch.marchId == info.MriacleMarch.marchId)
                        {
                            GUIDebugger.AddDebugString("GuardSetDelAnimation;  . index " + _miracleGurdLsit[i].miracleData.Index 
                                + "   _miracleGurdLsit[i].miracleData.name " + _miracleGurdLsit[i].miracleData.MriacleMarch.heroName);
                            SetDelAnimation(_miracleGurdLsit[i]);
                            return;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds rows from the manager's guard and attack lists. It expects both row lists to have
    /// been reset by MiracleFightingComFun beforehand.
    /// </summary>
    void InitList()
    {        
        if (Game.MiracleMgr.GuardList.Count != 0)
        {
            if (!miracleGuardList.activeSelf)
            {
                miracleGuardList.SetActive(true);
            }
            int GuradCount = 0;
            GuradCount = Game.MiracleMgr.GuardList.Count;
            for (int i = 0; i < GuradCount; i++)
            {
                MiracleActionTitleInfo action_Info = NGUITools.AddChild(miracleGuardList, miracleGuardTitleInfo).GetComponent<MiracleActionTitleInfo>();
                // Position, name and TweenPosY come from the data's Index. For example, Index 2
                // gives y = -60 and the object name "10002".
                action_Info.gameObject.transform.localPosition = new Vector3(0, -Game.MiracleMgr.GuardList[i].Index * byy, 0f);
                action_Info.gameObject.name = (10000 + Game.MiracleMgr.GuardList[i].Index).ToString();
                action_Info.TweenPosY = -Game.MiracleMgr.GuardList[i].Index * byy;
                action_Info.TitleIndex = Game.MiracleMgr.GuardList[i].Index;
                action_Info.miracleData = Game.MiracleMgr.GuardList[i];
                action_Info.SetTitleInfo(Game.MiracleMgr.MriacleWorld);
                if (Game.MiracleMgr.MiracleTitle != null)
                {
                    // The initial selection here matches the title's march id against the row's
                    // formationId. SetSelectNowAttObj at the end matches on marchId instead, and
                    // only during the READ stage.
                    if (Game.MiracleMgr.MiracleTitle.defender_march == Game.MiracleMgr.GuardList[i].MriacleMarch.formationId)
                    {
                        if (_MirGuardInfoShow != null)
                        {
                            _MirGuardInfoShow.ShowSelectObj(false);
                        }
                        action_Info.ShowSelectObj(true);
                        _MirGuardInfoShow = action_Info;
                    }
                }
                _miracleGurdLsit.Add(action_Info);
            }
            // The defender panel is refreshed only when guard rows exist. The attacker panel is
            // left for the state handlers.
            SetDoubleInfo(2);
        }
        if (Game.MiracleMgr.ActionList.Count != 0)
        {
            if (!miracleActionList.activeSelf)
            {
                miracleActionList.SetActive(true);
            }
            int ActionCount = 0;
            ActionCount = Game.MiracleMgr.ActionList.Count;
            for (int i = 0; i < ActionCount; i++)
            {
                MiracleActionTitleInfo action_Info = NGUITools.AddChild(miracleActionList, miracleActionTitleInfo).GetComponent<MiracleActionTitleInfo>();
                action_Info.miracleData = Game.MiracleMgr.ActionList[i];
                action_Info.gameObject.transform.localPosition = new Vector3(0, -Game.MiracleMgr.ActionList[i].Index * byy, 0f);
                action_Info.gameObject.name = (10000 + Game.MiracleMgr.ActionList[i].Index).ToString();
                action_Info.TweenPosY = -Game.MiracleMgr.ActionList[i].Index * byy;
                action_Info.TitleIndex = Game.MiracleMgr.ActionList[i].Index;
                action_Info.miracleData = Game.MiracleMgr.ActionList[i];
                action_Info.SetTitleInfo(Game.MiracleMgr.MriacleWorld);
                if (Game.MiracleMgr.MiracleTitle != null)
                {
                    if (Game.MiracleMgr.MiracleTitle.attacker_march == Game.MiracleMgr.ActionList[i].MriacleMarch.formationId)
                    {
                        if (_MirActionInfoShow != null)
                        {
                            _MirActionInfoShow.ShowSelectObj(false);
                        }
                        action_Info.ShowSelectObj(true);
                        _MirActionInfoShow = action_Info;
                    }
                }
                _miracleActionList.Add(action_Info);
            }
        }
        SetSelectNowAttObj();
    }

    /// <summary>
    /// Drops the references to the selected and losing rows before destroying the rows, then hides
    /// both player panels and both list containers until InitList and the state handlers show them
    /// again.
    /// </summary>
    void MiracleFightingComFun()
    {
        if (_MirActionInfoShow != null)
        {
            _MirActionInfoShow = null;
        }
        if (_MirGuardInfoShow != null)
        {
            _MirGuardInfoShow = null;
        }
        if (loseTitleInfo != null)
        {
            loseTitleInfo = null;
        }
        InitClearActionList();
        InitClearGuradList();
        if (miracleActionInfo.gameObject.activeSelf)
        {
            miracleActionInfo.gameObject.SetActive(false);
        }
        if (miracleActionList.activeSelf)
        {
            miracleActionList.SetActive(false);
        }
        if (miracleGuardInfo.gameObject.activeSelf)
        {
            miracleGuardInfo.gameObject.SetActive(false);
        }
        if (miracleGuardList.activeSelf)
        {
            miracleGuardList.SetActive(false);
        }
    }

    /// <summary>
    /// Destroys every attack row and starts a new empty list. DestroyImmediate removes the objects
    /// within the current frame, so new rows added right after do not sit beside the old ones. A
    /// null list is simply created.
    /// </summary>
    void InitClearActionList()
    {
        if (_miracleActionList != null)
        {
            if (_miracleActionList.Count > 0)
            {
                for (int i = 0; i < _miracleActionList.Count; i++)
                {
                    if (_miracleActionList[i] != null)
                    {
                        DestroyImmediate(_miracleActionList[i].gameObject);
                    }
                }
            }
            _miracleActionList = new List<MiracleActionTitleInfo>();
        }
        else
        {
            _miracleActionList = new List<MiracleActionTitleInfo>();
        }
    }

    /// <summary>
    /// Guard-side version of the clear. Resetting OnceGuradCount here lets the next added guard
    /// refresh the defender panel again.
    /// </summary>
    void InitClearGuradList()
    {
        if (_miracleGurdLsit != null)
        {
            if (_miracleGurdLsit.Count > 0)
            {
                for (int i = 0; i < _miracleGurdLsit.Count; i++)
                {
                    if (_miracleGurdLsit[i] != null)
                    {
                        DestroyImmediate(_miracleGurdLsit[i].gameObject);
                    }
                }
            }
            _miracleGurdLsit = new List<MiracleActionTitleInfo>();
            OnceGuradCount = 0;
        }
        else
        {
            _miracleGurdLsit = new List<MiracleActionTitleInfo>();
        }
    }

    /// <summary>
    /// Replaces the data of the first row whose marchId matches and redraws it. Null or empty
    /// lists, or no match, leave everything as it was.
    /// </summary>
    public void UpDateSingleInfo(List<MiracleActionTitleInfo> titleInfoList, IMiracle change)
    {
        if (titleInfoList != null)
        {
            if (titleInfoList.Count>0)
            {
                for (int i = 0; i < titleInfoList.Count; i++)
                {
                    if (change.MriacleMarch.marchId == titleInfoList[i].miracleData.MriacleMarch.marchId)
                    {
                        titleInfoList[i].miracleData = change;
                        titleInfoList[i].SetTitleInfo(Game.MiracleMgr.MriacleWorld);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Inserts a new row for a march added by a push, on the attack side when Fight is 1 and on the
    /// guard side when Fight is 2. Any other Fight value adds nothing.
    /// </summary>
    public void AddMoveList(IMiracle info)
    {
        GUIDebugger.AddDebugString("----AddMoveList . index = " + info.Index + "   info.name = " + info.MriacleMarch.heroName);
        MiracleActionTitleInfo titleInfo = null;
        if (info.Fight == 1)
        {
            if (_miracleActionList == null)
            {
                _miracleActionList = new List<MiracleActionTitleInfo>();
            }
            if (!miracleActionList.activeSelf)
            {
                miracleActionList.SetActive(true);
            }
            titleInfo = NGUITools.AddChild(miracleActionList, miracleActionTitleInfo).GetComponent<MiracleActionTitleInfo>();
            titleInfo.miracleData = info;
            // The new row takes the place of the first existing row whose TitleIndex equals
            // info.Index, and every row from there down moves one slot. For example, TitleIndex 0,
            // 1, 2 with info.Index 1 gives insertIndex 1, old rows at 2 and 3 (y = -60, -90), and
            // the new row at 1 (y = -30).
            int insertIndex = 0;
            if (_miracleActionList.Count >= 0)
            {
                int total = _miracleActionList.Count;
                insertIndex = total;
                for (int i = 0; i < _miracleActionList.Count; i++)
                {
                    if (insertIndex == total)
                    {
                        if (info.Index == _miracleActionList[i].TitleIndex)
                        {
                            insertIndex = i;
                            _miracleActionList[i].TitleIndex = (i + 1);
                        }
                    }
                    else
                    {
                        _miracleActionList[i].TitleIndex = (i + 1);
                    }
                    _miracleActionList[i].gameObject.transform.localPosition = new Vector3(_miracleActionList[i].gameObject.transform.localPosition.x, -(_miracleActionList[i].TitleIndex * byy), 0f);
                }
                // When no TitleIndex matched, the row is appended at the end, with TitleIndex
                // equal to the old count.
                if (insertIndex != total)
                {
                    titleInfo.TitleIndex = insertIndex;
                    titleInfo.TweenPosY = -(insertIndex * byy);
                    _miracleActionList.Insert(insertIndex, titleInfo);
                    _miracleActionList[insertIndex].gameObject.transform.localPosition = new Vector3(_miracleActionList[insertIndex].transform.localPosition.x, _miracleActionList[insertIndex].TweenPosY, 0f);                    
                }
                else
                {
                    _miracleActionList.Add(titleInfo);
                    _miracleActionList[insertIndex].TitleIndex = (insertIndex);
                    _miracleActionList[insertIndex].TweenPosY = -(insertIndex * byy);
                    _miracleActionList[insertIndex].gameObject.transform.localPosition = new Vector3(_miracleActionList[insertIndex].transform.localPosition.x, _miracleActionList[insertIndex].TweenPosY, 0f);
                }
            }
            else
            {
                _miracleActionList.Add(titleInfo);
                insertIndex = 0;
                _miracleActionList[0].TitleIndex = 0;
                _miracleActionList[0].TweenPosY = 0;
                _miracleActionList[0].gameObject.transform.localPosition = new Vector3(0f, _miracleActionList[0].TweenPosY, 0f);
            }
            SetAddAnimation(_miracleActionList[insertIndex]);
        }
        else if (info.Fight == 2)
        {
            if (_miracleGurdLsit == null)
            {
                _miracleGurdLsit = new List<MiracleActionTitleInfo>();
            }
            if (!miracleGuardList.activeSelf)
            {
                miracleGuardList.SetActive(true);
            }
            titleInfo = NGUITools.AddChild(miracleGuardList, miracleGuardTitleInfo).GetComponent<MiracleActionTitleInfo>();
            titleInfo.miracleData = info;
            int insertIndex = 0;
            if (_miracleGurdLsit.Count >= 0)
            {
                int total = _miracleGurdLsit.Count;
                insertIndex = total;
                for (int i = 0; i < _miracleGurdLsit.Count; i++)
                {
                    if (insertIndex == total)
                    {
                        if (info.Index == _miracleGurdLsit[i].TitleIndex)
                        {
                            insertIndex = i;
                            _miracleGurdLsit[i].TitleIndex = (i + 1);
                        }
                    }
                    else
                    {
                        _miracleGurdLsit[i].TitleIndex = (i + 1);
                    }
                    _miracleGurdLsit[i].gameObject.transform.localPosition = new Vector3(_miracleGurdLsit[i].gameObject.transform.localPosition.x, -(_miracleGurdLsit[i].TitleIndex * byy), 0);
                    GUIDebugger.AddDebugString("_miracleGurdLsit[i].name = " + _miracleGurdLsit[i].miracleData.MriacleMarch.heroName + "    index = "
                        + _miracleGurdLsit[i].miracleData.Index + "   TitleIndex = " + _miracleGurdLsit[i].TitleIndex);
                }
                if (insertIndex != total)
                {
                    titleInfo.TitleIndex = insertIndex;
                    titleInfo.TweenPosY = -(insertIndex * byy);
                    _miracleGurdLsit.Insert(insertIndex, titleInfo);
                    _miracleGurdLsit[insertIndex].gameObject.transform.localPosition = new Vector3(_miracleGurdLsit[insertIndex].transform.localPosition.x, _miracleGurdLsit[insertIndex].TweenPosY, 0f);
                }
                else
                {
                    _miracleGurdLsit.Add(titleInfo);
                    _miracleGurdLsit[insertIndex].TitleIndex = (insertIndex);
                    _miracleGurdLsit[insertIndex].TweenPosY = -(insertIndex * byy);
                    _miracleGurdLsit[insertIndex].gameObject.transform.localPosition = new Vector3(_miracleGurdLsit[insertIndex].transform.localPosition.x, _miracleGurdLsit[insertIndex].TweenPosY, 0f);
                }
            }
            else
            {
                insertIndex = 0;
                _miracleGurdLsit.Add(titleInfo);
                _miracleGurdLsit[0].TitleIndex = 0;
                _miracleGurdLsit[0].TweenPosY = 0;
                _miracleGurdLsit[0].gameObject.transform.localPosition = new Vector3(0f, _miracleGurdLsit[0].TweenPosY, 0f);
            }
            // Only the first guard added after a clear refreshes the defender panel. Later adds
            // leave it as it is.
            if (OnceGuradCount == 0)
            {
                OnceGuradCount++;
                SetDoubleInfo(2);
            }
            SetAddAnimation(_miracleGurdLsit[insertIndex]);
            GUIDebugger.AddDebugString("---insertIndex = " + insertIndex + "    _miracleGurdLsit[insertIndex].name = " 
                + _miracleGurdLsit[insertIndex].miracleData.MriacleMarch.heroName + "    index = " + _miracleGurdLsit[insertIndex].miracleData.Index 
                + "   TitleIndex = " + _miracleGurdLsit[insertIndex].TitleIndex);
        }
    }

    /// <summary>
    /// Redraws the row's text, then plays the attack or guard entry tween depending on Fight.
    /// Selection marks are then applied again, so a new row that is the current fighter gets
    /// highlighted.
    /// </summary>
    void SetAddAnimation(MiracleActionTitleInfo action)
    {
        if (action.miracleData.Fight == 1)
        {
            action.SetTitleInfo(Game.MiracleMgr.MriacleWorld);
            action.AddABoundTween();
        }
        else
        {
            action.SetTitleInfo(Game.MiracleMgr.MriacleWorld);
            action.AddGBoundTween();
        }
        SetSelectNowAttObj();
    }
    /// <summary>
    /// A Fight value of 1 goes to the attack side. Any other value is treated as guard.
    /// </summary>
    void DelListMarch(IMiracle info)
    {
        if (info.Fight == 1)
        {
            DelSingleAction(info);
        }
        else
        {
            DelSingleGuard(info);
        }
    }
    void AddListMarch(IMiracle info)
    {
        AddMoveList(info);
    }

    /// <summary>
    /// Routes an update push to the list for its side, using the same Fight rule as DelListMarch.
    /// </summary>
    void UpdateListMarch(IMiracle info)
    {
        if (info.Fight == 1)
        {
            UpDateSingleInfo(_miracleActionList, info);
        }
        else
        {
            UpDateSingleInfo(_miracleGurdLsit, info);
        }
    }

    /// <summary>
    /// Redraws the row and starts the attack or guard exit tween. Removing the row from its list is
    /// left to ActionSingleTween or GuardSingleTween.
    /// </summary>
    void SetDelAnimation(MiracleActionTitleInfo action)
    {
        if (action.miracleData.Fight == 1)
        {
            action.SetTitleInfo(Game.MiracleMgr.MriacleWorld);
            GUIDebugger.AddDebugString("SetDelAnimation  攻击删除");
            action.DelABoundTween();
        }
        else
        {
            action.SetTitleInfo(Game.MiracleMgr.MriacleWorld);
            GUIDebugger.AddDebugString("SetDelAnimation  防守删除");
            action.DelGBoundTween();
        }
    }

    /// <summary>
    /// Only acts after a result stage has stored loseTitleInfo, and only once the war stage is no
    /// longer WAR. It then asks the manager to update the loser's march on the loser's side.
    /// </summary>
    void TweenLoseObj()
    {
        if(Game.MiracleMgr.LosepPlayer!=null && Game.MiracleMgr.MiracleTitle!=null && Game.MiracleMgr.MiracleTitle.waring_state != (int)ProWarStage.WAR && loseTitleInfo != null)
        {
            if (Game.MiracleMgr.LosepPlayer.Fight == 1)
            {
                if (loseTitleInfo != null)
                {
                    Game.MiracleMgr.UpdataAction(Game.MiracleMgr.LosepPlayer.MriacleMarch);
                }
            }
            else if(Game.MiracleMgr.LosepPlayer.Fight == 2)
            {
                Game.MiracleMgr.UpdataGuard(Game.MiracleMgr.LosepPlayer.MriacleMarch);
            }
        }
    }

    /// <summary>
    /// Finds the row of the recorded loser on the loser's side and greys it. If no row is found,
    /// loseTitleInfo becomes null.
    /// </summary>
    void SetLoserObj()
    {
        if (Game.MiracleMgr.LosepPlayer != null)
        {
            if (Game.MiracleMgr.LosepPlayer.Fight == 1)
            {
                loseTitleInfo = GetLoserObj(_miracleActionList);
            }
            else if (Game.MiracleMgr.LosepPlayer.Fight == 2)
            {
                loseTitleInfo = GetLoserObj(_miracleGurdLsit);
            }
            if (loseTitleInfo != null)
            {
                loseTitleInfo.SetLoseColor();
            }
        }
        
    }

    /// <summary>
    /// Returns the row whose marchId matches the loser. The loop does not stop early, so if several
    /// rows match, the last one is returned. A null or empty list gives null.
    /// </summary>
    MiracleActionTitleInfo GetLoserObj(List<MiracleActionTitleInfo> loserTitle)
    {
        MiracleActionTitleInfo loseTitle = null;
        if (loserTitle == null || loserTitle.Count<=0)
        {
            loseTitle = null;
        }
        else
        {            
            for (int i = 0; i < loserTitle.Count; i++)
            {
                if (loserTitle[i].miracleData.MriacleMarch.marchId ==
                    Game.MiracleMgr.LosepPlayer.MriacleMarch.marchId)
                {
                    loseTitle = loserTitle[i];
                }
            }
        }
        return loseTitle;
    }

    /// <summary>
    /// Snaps every attack row to y = -TitleIndex * byy. For example, TitleIndex 3 lands at -90 with
    /// the default spacing.
    /// </summary>
    void UpdataActionList()
    {
        GUIDebugger.AddDebugString("UpdataActionList  删除  更新");
       
        if (_miracleActionList != null && _miracleActionList.Count > 0)
        {            
            for (int i = 0; i < _miracleActionList.Count; i++)
            {
                if (_miracleActionList[i] != null)
                {
                    _miracleActionList[i].gameObject.transform.localPosition = new Vector3(
                        _miracleActionList[i].gameObject.transform.localPosition.x,
                        -(_miracleActionList[i].TitleIndex * byy), 0f);
                }
            }
        }
    }

    /// <summary>
    /// Guard-side version of UpdataActionList, using the same y rule.
    /// </summary>
    void UpdataGuardList()
    {
        GUIDebugger.AddDebugString("UpdataGuardList 删除    更新");
        if (_miracleGurdLsit != null && _miracleGurdLsit.Count > 0)
        {            
            for (int i = 0; i < _miracleGurdLsit.Count; i++)
            {
                if (_miracleGurdLsit[i] != null)
                {
                    _miracleGurdLsit[i].gameObject.transform.localPosition = new Vector3(
                        _miracleGurdLsit[i].gameObject.transform.localPosition.x,
                        -(_miracleGurdLsit[i].TitleIndex*byy), 0f);
                }
            }
        }
    }

    /// <summary>
    /// Restores the normal tints on a panel: orange power text and white for ship count, frame,
    /// head and icons. Name colour is not changed here.
    /// </summary>
    void SetPlayerColor(MiraclePlayerInfo setColor)
    {
        setColor.AcitonNum.color = MiracleMgr.chengseColor;
        setColor.ActionShip.color = MiracleMgr.whiteColor;
        setColor.headKuang.color = MiracleMgr.whiteColor;
        setColor.HeadIcon.color = MiracleMgr.whiteColor;
        setColor.MiracleQuIcon.color = MiracleMgr.whiteColor;
        setColor.MiracleIcon.color = MiracleMgr.whiteColor;
        setColor.MiracleIconBg.color = MiracleMgr.whiteColor;
    }

    /// <summary>
    /// Name colour rules: a march from another alliance that is not the player's own shows white;
    /// the player's own march in the player's alliance shows blue; other members of the player's
    /// alliance keep the default. The background is blue in all cases.
    /// </summary>
    void OwnColorNormal(MiraclePlayerInfo setColor)
    {
        setColor.AcitonNum.color = MiracleMgr.chengseColor;
        setColor.PlayerName.color = MiracleMgr.qingseColor;
        if (setColor.MiracleInfo != null)
        {
            if (setColor.MiracleInfo.MriacleMarch.originAllianceId != Game.AlliancesMgr.AllianceInfo.id)
            {
                if (setColor.MiracleInfo.MriacleMarch.roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id)
                {
                    setColor.PlayerName.color = MiracleMgr.whiteColor;
                }
            }
            else if (setColor.MiracleInfo.MriacleMarch.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                setColor.PlayerName.color = MiracleMgr.blueColor;
            }
        }
            setColor.LodTex.color = MiracleMgr.bulePColor;
        
    }

    /// <summary>
    /// Hostile-side colouring: red name and red background tint.
    /// </summary>
    void HostColorNormal(MiraclePlayerInfo setColor)
    {
        setColor.AcitonNum.color = MiracleMgr.chengseColor;
        setColor.PlayerName.color = MiracleMgr.redColor;
        setColor.LodTex.color = MiracleMgr.RedPColor;
    }
    /// <summary>
    /// Loser colouring: grey text and black tint on the frame, head, icons and background.
    /// </summary>
    void LoseColorNormal(MiraclePlayerInfo setColor)
    {
        setColor.AcitonNum.color = MiracleMgr.grayColor;
        setColor.ActionShip.color = MiracleMgr.grayColor;
        setColor.PlayerName.color = MiracleMgr.grayColor;
        setColor.headKuang.color = MiracleMgr.blackPColor;
        setColor.HeadIcon.color = MiracleMgr.blackPColor;
        setColor.MiracleQuIcon.color = MiracleMgr.blackPColor;
        setColor.MiracleIcon.color = MiracleMgr.blackPColor;
        setColor.MiracleIconBg.color = MiracleMgr.blackPColor;
        setColor.LodTex.color = MiracleMgr.blackPColor;
    }

    /// <summary>
    /// Finishes the removal of an attack row: it renumbers the rows below it, takes the march off
    /// the manager's pending-delete list and removes the row from _miracleActionList.
    /// </summary>
    public void ActionSingleTween(IMiracle ADel)
    {
        GUIDebugger.AddDebugString("ADel......" + ADel.Fight + "    ADel.Index = " + ADel.Index);
        delActionIndex(ADel);
        if (Game.MiracleMgr.ActionDelList != null && Game.MiracleMgr.ActionDelList.Count > 0)
        {
            for (int i = 0; i <= Game.MiracleMgr.ActionDelList.Count - 1; i++)
            {
                if (ADel.MriacleMarch.marchId == Game.MiracleMgr.ActionDelList[i].MriacleMarch.marchId)
                {
                    Game.MiracleMgr.ActionDelList.Remove(ADel);
                    break;
                }
            }
            UpActionDelData(ADel);
        }
        // Rows are moved to their new slots only once no attack deletions are pending, so several
        // overlapping delete tweens end in a single reposition.
        if (Game.MiracleMgr.ActionDelList.Count <= 0)
        {
            UpdataActionList();
        }
    }

    /// <summary>
    /// Guard-side version of ActionSingleTween. The guard rows are repositioned once GuardDelList
    /// is empty.
    /// </summary>
    public void GuardSingleTween(IMiracle Gdel)
    {
        GUIDebugger.AddDebugString("Gdel......" + Gdel.Fight + "    Gdel.Index = " + Gdel.Index);
        delGuradIndex(Gdel);
        if (Game.MiracleMgr.GuardDelList != null && Game.MiracleMgr.GuardDelList.Count > 0)
        {
            for (int i = 0; i <= Game.MiracleMgr.GuardDelList.Count - 1; i++)
            {
                if (Gdel.MriacleMarch.marchId == Game.MiracleMgr.GuardDelList[i].MriacleMarch.marchId)
                {
                    Game.MiracleMgr.GuardDelList.Remove(Gdel);
                    break;
                }
            }
            UpGuardDelData(Gdel);
        }
        if (Game.MiracleMgr.GuardDelList.Count <= 0)
        {
            UpdataGuardList();
        }
    }

    /// <summary>
    /// Removes the first guard row with the same marchId from the list. The row's GameObject is not
    /// destroyed here.
    /// </summary>
    void UpGuardDelData(IMiracle DelInfo)
    {
        int count = _miracleGurdLsit.Count - 1;
        if (count >= 0)
        {
            for (int i = 0; i <= count; i++)
            {
                if (DelInfo.MriacleMarch.marchId == _miracleGurdLsit[i].miracleData.MriacleMarch.marchId)
                {
                    _miracleGurdLsit.RemoveAt(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Removes the first attack row with the same marchId from the list, leaving its GameObject as
    /// it is.
    /// </summary>
    void UpActionDelData(IMiracle DelInfo)
    {
        int count = _miracleActionList.Count - 1;
        if (count >= 0)
        {
            for (int i = 0; i <= count; i++)
            {
                if (DelInfo.MriacleMarch.marchId == _miracleActionList[i].miracleData.MriacleMarch.marchId)
                {
                    _miracleActionList.RemoveAt(i);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// During the READ stage only, moves the selection mark to the guard and attack rows whose
    /// marchId matches the title's defender and attacker.
    /// </summary>
    void SetSelectNowAttObj()
    {
        if (Game.MiracleMgr.MiracleTitle != null && Game.MiracleMgr.MiracleTitle.waring_state == (int)ProWarStage.READ)
        {
            if (_miracleGurdLsit != null && _miracleGurdLsit.Count>0)
            {
                for (int i = 0; i < _miracleGurdLsit.Count; i++)
                {
                    if (_miracleGurdLsit[i].miracleData.MriacleMarch.marchId ==
                        Game.MiracleMgr.MiracleTitle.defender_march)
                    {
                        if (_MirGuardInfoShow != null)
                        {
                            _MirGuardInfoShow.ShowSelectObj(false);
                        }
                        _miracleGurdLsit[i].ShowSelectObj(true);
                        _MirGuardInfoShow = _miracleGurdLsit[i];
                    }
                }
            }
            if (_miracleActionList != null && _miracleActionList.Count>0)
            {
                for (int i = 0; i < _miracleActionList.Count; i++)
                {
                    if (_miracleActionList[i].miracleData.MriacleMarch.marchId ==
                        Game.MiracleMgr.MiracleTitle.attacker_march)
                    {
                        if (_MirActionInfoShow != null)
                        {
                            _MirActionInfoShow.ShowSelectObj(false);
                        }
                        _miracleActionList[i].ShowSelectObj(true);
                        _MirActionInfoShow = _miracleActionList[i];
                    }
                }
            }
        }
    }

    public void SetPopActive()
    {
        miracleActionInfoPop.gameObject.SetActive(false);
    }

    /// <summary>
    /// Loads the given data into the shared popup, redraws it against the current world record and
    /// shows it.
    /// </summary>
    public void ShowPopInfo(IMiracle _mriacleData, PBRss pbRss=null)
    {
        miracleActionInfoPop.miracleData = _mriacleData;
        miracleActionInfoPop.SetTitleInfo(Game.MiracleMgr.MriacleWorld);
        if (!miracleActionInfoPop.gameObject.activeSelf)
        {
            miracleActionInfoPop.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Refuses to recall the march recorded as the loser while the manager's IsDelMarch is false,
    /// and pushes message -127021. Otherwise it sends the go-home request if the manager allows it,
    /// or pushes -127001.
    /// </summary>
    public void RetrunCity(IMiracle miracleRe)
    {
        if (!Game.MiracleMgr.IsDelMarch() && miracleRe.MriacleMarch.marchId == Game.MiracleMgr.LosepPlayer.MriacleMarch.marchId)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127021);
            return;
        }
        if (Game.MiracleMgr.RetrunMarch(miracleRe.MriacleMarch.marchId))
        {
            GameSendMsg.C2SMarchGoHome(miracleRe.MriacleMarch.marchId);
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127001);
        }
    }

    /// <summary>
    /// Opens the history window and passes it the current world record.
    /// </summary>
    public void ActionResultList()
    {
        ComponentBase com = null;
        com = WorldUIMain.Instance.OpenUIWindowBase(
            "Prefabs/Miracle/MiracleHistoryUI");
        (com as MiracleHistoryUI).InitVideoRss(Game.MiracleMgr.MriacleWorld);
    }

    /// <summary>
    /// Looks up the attack march of the current attacker id and asks the server to show its fight
    /// by fightId. Nothing is sent if no march is found.
    /// </summary>
    public void RePlayMove()
    {
        IMiracle MiracleMove = null;
        MiracleMove = Game.MiracleMgr.GetAttckMarch(Game.MiracleMgr.MiracleTitle.attacker_march);
        if (MiracleMove != null)
        {
            GameSendMsg.C2SShowFight(MiracleMove.MriacleMarch.fightId);
        }
    }    
    /// <summary>
    /// Hides the orb effect before closing, then closes the last open UI panel with the close
    /// effect.
    /// </summary>
    public void ClosePanle()
    {
        IsShowQiu(false);
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
    }
}
