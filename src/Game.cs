using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using net_pb;
using PCheck;

/// <summary>
/// 游戏类
/// </summary>
public partial class Game : Singleton<Game>
{
    /// <summary>
    /// The resource path prefixes below all end in "/", so a file name is appended straight after
    /// them. For example, ItemIconStr + "x" gives "Textures/Item/x". Dropping the trailing slash
    /// would join the folder and file names.
    /// </summary>
    public const string AllianceIconStr = "Textures/AllianceIcon/";
    /// <summary>
    /// This is a bare asset name with no folder. It is meant to be appended to AllianceIconStr, not
    /// used as a full path.
    /// </summary>
    public const string AllianceIconHuiStr = "AllianceSymbol-hui";

    public const string HeadImageStr = "Textures/HeadIcons/";
    /// <summary>
    /// This is a bare asset name, combined with HeadImageStr in the same way as the alliance one
    /// above.
    /// </summary>
    public const string HeadImageHuiStr = "HeadImage-hui";

    public const string CommonIconStr = "Textures/CommonIcons/";

    public const string BuildIconStr = "Textures/City/CityBuilding/";

    public const string ItemIconStr = "Textures/Item/";

    public const string MailInfoIconStr = "Textures/MailInfoImage/";

    public const string HeroSkillIconStr = "Textures/City/AcademyIcons/";

    public const string HeroImageStr = "Textures/HeroImage/";

    public const string NewCommonIconStr = "Textures/NewCommonIcons/";

    public long CurrTime;
    public string CurrUrl;

    //发送的请求序号
    public int RequestInt = 0;

    //是否开始动态获取资源列表 
    public bool BeginGetResList = false;

    //是否已经进入游戏状态
    public bool EnterGameState = false;

    //是否进入游戏服务器
    public bool EnterGameServerState = false;

    //进入游戏服务器返回内容
    public S2CEnterGame ays_EnterGame;

    /// <summary>
    /// Starts false. It only means something together with ays_EnterGame being set.
    /// </summary>
    public bool isNeedInitEnterGame = false;

    //服务器名称
    public string ServerName;

    //账号id
    public long _UserID = 0;

    // 服务器id
    public int _ServerID = 0;

    //玩家id
    public long _RoleID = 0;

    /// <summary>
    /// 身份标识1玩家2访客
    /// </summary>
    private int _AuthType = 0;

    public string RoleName;

    public string Rolepwd;

    /// <summary>
    /// 绑定 0未绑定 1绑定
    /// </summary>
    public int IsBind;

    public int LastLoginServerId;

    /// <summary>
    /// This is private, unlike LastLoginServerId, so only Game's own members can change the switch
    /// target.
    /// </summary>
    int _switchServerId;

    /// <summary>
    /// Starts false. Set it only around a switch the player asked for, and clear it afterwards, or
    /// later logins will look like switches.
    /// </summary>
    public bool IsOnClickSwtichServer = false;


    /// <summary>
    /// 检查基础资源
    /// </summary>
    public static bool BaseUped = false;

    /// <summary>
    /// 检查CV资源
    /// </summary>
    public static bool CVUped = false;

    /// <summary>
    /// Screen width and height are stored as floats, so ratios computed from them are not cut off
    /// by integer division.
    /// </summary>
    float _screenwidth;
    float _screenheight;

    public bool IsAllianceToAttr;

    public int GameStartDays;

    //Socket网络管理
    private SocketNetWorkMgr_bw _SocketNetWorkMgr = new SocketNetWorkMgr_bw();

    /// <summary>
    /// Also created eagerly, so there is always one GameBase per Game instance.
    /// </summary>
    private GameBase _ClientInfo = new GameBase();

    #region Mgr

    /// <summary>
    /// Unlike the two fields above, none of the manager fields in this region has an initializer.
    /// Each one stays null until something assigns it, so any access before setup throws
    /// NullReferenceException.
    /// </summary>
    private DockMgr _DockMgr;
    private ShipFactoryMgr _BarrackMgr;
    private VIPMgr _VIPMgr;
    private PirateMgr _PirateMgr;
    private FreshmanGuideMgr _FreshmanGuideMgr;
    private ActivityMgr _ActivityMgr;
    private QueueTimeMgr _QueueTimeMgr;
    private ItemMgr _ItemMgr;
    private AllianceMgr _AllianceMgr;
    private CVMgr _CVMgr;
    private ClientControlMgr _ClientControlMgr;
    private AcademyMgr _AcademyMgr;
    private ActiveDailyMgr _ActiveDailyMgr;
    private WarshipAcademyMgr _WarshipAcademyMgr;
    private ChatMgr _ChatMgr;
    private FriendMgr _FriendMgr;
    private HospitalMgr _HospitalMgr;
    private DayCountMgr _DayCountMgr;
    private RoleBoostsMgr _RoleBoostsMgr;
    private MailMgr _MailMgr;
    private MyMarchListMgr _MyMarchListMgr;
    private LocalResMgr _LocalResMgr;
    private BookMarkMgr _BookMarkMgr;
    private BufferMgr _BufferMgr;
    private RewardMgr _RewardMgr;
    /// <summary>
    /// The field name says PayMsg but its type is PayMgr. Search by the type, not the name, when
    /// looking for uses.
    /// </summary>
    private PayMgr _PayMsg;
    private RoleBoostsBufferMgr _RoleBoostsBufferMgr;
    private EquipmentMgr _EquipmentMgr;
    private AirPlaneMgr _AirPlaneMgr;
    private DockArtiMgr _DockArtiMgr;
    private LotteryMgr _LotteryMgr;
    private HideOrShowMgr _HideOrShowMgr;
    private AndroidBackBtnMgr _AndroidBackBtnMgr;
    private LoginRewardMgr _LoginRewardMgr;
    private RankingMgr _RankingMgr;
    private FleetCardMgr _FleetCardMgr;
    private MiracleMgr _MiracleMgr;
    private CheckVersionMgr _CheckVersionMgr;
    private CityMgr _CityMgr;
    private QuestMgr _questMgr;
    #endregion


    /// <summary>
    /// 需要保存的数据
    /// </summary>
    private PBRoleInfo RoleInfo = new PBRoleInfo();

    /// <summary>
    /// 需要保存的数据，数量信息
    /// </summary>
    private Dictionary<int, long> _roleDataList = new Dictionary<int, long>();

    /// <summary>
    /// 各种战力数据
    /// </summary>
    private Dictionary<int, long> _rolePower = new Dictionary<int, long>();

    //进入场景的数据
    private S2CFightResult _S2CFightResult;

    /// <summary>
    /// Starts true, meaning the first load has not happened yet. It is a plain field, so whoever
    /// completes the first load has to clear it.
    /// </summary>
    public bool isLoadingFirst = true;

    PayCvMgr _PayCvMgr;

    #region MainMenu

    private PopupControlMgr _PopupControlMgr;

    private LevelUpRewardMgr _LevelUpRewardMgr;

    #endregion

    /// <summary>
    /// Starts false and is private, so only Game decides when the server address check runs.
    /// </summary>
    private bool _CheckSocketServerIp = false;

    public string languageStr;

    /// <summary>
    /// Starts as an empty string, not null, so string comparisons on it are safe before any id is
    /// set.
    /// </summary>
    public string _OtherID = string.Empty;

    /// <summary>
    /// Starts at 0, so the first power value seen always counts as a change from this baseline.
    /// </summary>
    private long _oldTotaPower = 0;

    public bool _EnterGamed = false;
    /// <summary>
    /// The device strings all start empty, not null. An empty value means the detail is not known
    /// yet, so check for emptiness before sending it anywhere.
    /// </summary>
    public string devicecode = string.Empty;
    public string deviceType = string.Empty;
    public string deviceToken = string.Empty;
    public string deviceModel = string.Empty;
    /// <summary>
    /// Starts true, which means Game assumes the city scene until told otherwise. It must be kept
    /// in step with _ESceneType below.
    /// </summary>
    public bool IsCityScene = true;
    public string User_Account = string.Empty;

    /// <summary>
    /// Created empty at construction and never set to null here, so lookups can run before any data
    /// arrives. Keys are ints and values are longs.
    /// </summary>
    private Dictionary<int, long> _havaRoleId = new Dictionary<int, long>();


    #region logoin界面 event

    /// <summary>
    /// This event has no initializer, but a field-like event starts null anyway, the same as the
    /// ones written with "= null". Raise it with ?.Invoke so it does not throw when nobody is
    /// subscribed.
    /// </summary>
    public event OnErrorBox ErrorBoxEvent;

    #endregion

    #region Main（10000）

    /// <summary>
    /// Every event in this class holds strong references to its subscribers' delegates. Because
    /// Game is a long-lived singleton, a screen that subscribes and never unsubscribes stays
    /// reachable after it closes and keeps getting callbacks. Pair each += with a -= when the
    /// listener is torn down.
    /// </summary>
    public event OnServerTimeUpdate ServerTimeUpdateEvt = null;
    /// <summary>
    /// Shares the OnServerTimeUpdate delegate type with ServerTimeUpdateEvt, so a handler written
    /// for one fits the other. Subscribe to the right one, because the compiler cannot tell them
    /// apart.
    /// </summary>
    public event OnServerTimeUpdate FinishTimeUpdateEvt = null;
    #endregion

    #region Equipment（19999）

    public event OnEquipmentSwitch EquipmentSwitch = null;
    public event OnEquipmentChange EquipmentChange = null;
    public event OnEquipmentAdd EquipmentAdd = null;
    public event OnAirItemAdd AirItemAdd = null;

    #endregion

    #region Activity（21299）

    public event OnUpdateActivity UpdateActivity = null;

    #endregion

    #region Power（21899）

    public event OnPowerUpdate PowerUpdateEvent = null;

    #endregion

    #region QueueTime（21399）

    public event OnUpdateQueuetime UpdateQueuetime = null;

    #endregion

    #region Fight （17399）

    public event OnEquipmentUpdate EquipmentUpdate = null;
    public event OnEquipmentDelete EquipmentDelete = null;
    public event OnAirItemDelete AirItemDelete = null;
    public event OnS2CFightScriptID S2CFightScriptID = null;

    #endregion

    #region Resource （15999）

    /// <summary>
    /// 资源更新消息代理
    /// </summary>
    public event ResourceUpdate OnResourceUpdate;

    #endregion

    #region Alliance （16199）

    public event OnAllianceGiftOpen AllianceGiftOpen = null;

    #endregion

    #region GameSocket

    public event OnAfterEnterGame AfterEnterGame = null;
    public event OnGamePing GamePing = null;

    #endregion

    #region Setting

    public event OnKeySoundVolume KeySoundVolume = null;
    public event OnBgVolume BgVolume = null;

    #endregion

    #region MoveInWorld

    public event OnMoveInWorld MoveInWorld = null;

    #endregion

    #region Buff 2013

    public event OnBuffUpdate BuffUpdate = null;
    public event OnBuffInit BufferInit = null;

    #endregion

    #region RoleBoosts 14300

    public event OnRoleBoostsUpdateTo RoleBoostsUpdateTo = null;

    public event OnRoleDataUpdate RoleDataUpdateTo = null;

    public event OnLevelUpRewardSuccess LevelUpRewardSuccess = null;

    public event OnWorldMianRadioBtnState WorldMianRadioBtnState = null;

    public event OnMarketHelpTime MarketHelpTime = null;

    #endregion

    #region Query （14799）

    public event OnGoldUpdate GoldUpdate = null;


    public event OnChipUpdate ChipUpdate = null;


    #endregion

    #region Mail （13099）

    public event OnMailSend MailSend = null;

    public event OnMailOpen MailOpen = null;


    public event OnMailDeleteOnce MailDeleteOnce = null;

    public event OnS2CGroupDelResp S2CGroupDelResp = null;

    public event OnS2CGetRewardRet S2CGetRewardRet = null;

    public event OnS2CGetRewardSuccess S2CGetRewardSuccess = null;

    public event OnMailDeleteAll MailDeleteAll = null;

    public event OnMailOpenAll MailOpenAll = null;

    public event OnMailSaveOpt MailSaveOpt = null;
    
    public event OnMailGroupInitCount MailGroupInitCount = null;

    public event OnMailGroupNew MailGroupNew = null;

    public event OnMailNew MailNew = null;

    public event OnMailLoadMore MailLoadMore = null;

    public event OnMailListLoadMore MailListLoadMore = null;

    public event OnOpenMailInGroupList OpenMailInGroupList = null;

    public event OnSortTable SortTable = null;

    public event OnUpdateGroupListInfo UpdateGroupListInfo = null;

    public event OnMailInGroupCount MailInGroupCount = null;

    public event OnMailList MailList = null;
    public event OnMailGroupList MailGroupList = null;

    #endregion

    #region Alliance 13199

    public event OnS2CAllianceNoticeNewGift S2CAllianceNoticeNewGift = null;

    public event OnAllianceGiftExpLevelChange AllianceGiftExpLevelChange = null;

    public event OnJudgeKickOutFromTower JudgeKickOutFromTower = null;

    public event OnAllianceHelpTimeDeleteInfo AllianceHelpTimeDeleteInfo = null;

    public event OnHallWarAllianceMarches HallWarAllianceMarches = null;

    public event OnDefendWarshipFormation DefendWarshipFormation = null;

    /// <summary>
    /// 海盗攻击刷新
    /// </summary>
    public event OnPirateAttack PirateAttack = null;

    /// <summary>
    /// 海贼通缉刷新
    /// </summary>
    public event OnWantedPirateUpdate WantedPirateUpdate = null;

    /// <summary>
    /// 联盟-无权限时操作任何东西返回
    /// </summary>
    public event OnAllianceNoInPlayerOpt AllianceNoInPlayerOpt = null;

    /// <summary>
    /// 联盟-我发出的申请返回
    /// </summary>
    public event OnAllianceMyInviteSendCount AllianceMyInviteSendCount = null;

    /// <summary>
    /// 联盟 我的黑名单返回
    /// </summary>
    public event OnAllianceBlockListResp AllianceBlockListResp = null;

    /// <summary>
    /// 联盟 界面加黑 返回
    /// </summary>
    public event OnAllianceBlockPlayerResp AllianceBlockPlayerResp = null;

    /// <summary>
    /// 联盟 界面处理申请返回
    /// </summary>
    public event OnAllianceGetInvitedMyApplyResp AllianceGetInvitedMyApplyResp = null;

    /// <summary>
    /// 联盟 详细界面邀请返回
    /// </summary>
    public event OnAllianceGetMyApplyResp AllianceGetMyApplyResp = null;

    public event OnEmbassySendAllSuccess EmbassySendAllSuccess = null;

    public event OnEmbassySendOneSuccess EmbassySendOneSuccess = null;

    public event OnEmbassyReinforcesSuccess EmbassyReinforcesSuccess = null;

    public event OnAllianceHelpTimeNew AllianceHelpTimeNew = null;

    public event OnAllianceApplySuccess AllianceApplySuccess = null;

    public event OnAllianceApplyListResp AllianceApplyListResp = null;

    public event OnAllianceApplyCountResp AllianceApplyCountResp = null;

    public event OnAllianceSentListResp AllianceSentListResp = null;

    public event OnAllianceOptResp AllianceOptResp = null;

    public event OnAllianceReinforceMax AllianceReinforceMax = null;

    public event OnAllianceChangeRank AllianceChangeRank = null;

    public event OnACommentAddResp ACommentAddResp = null;

    public event OnAllianceCommentResp AllianceCommentResp = null;

    public event OnAllianceEvent AllianceEvent = null;

    public event OnAllianceEventNoread AllianceEventNoread = null;

    public event OnAllianceMemberOnLine AllianceMemberOnLine = null;

    public event OnAllianceMemberOutLine AllianceMemberOutLine = null;

    public event OnAllianceTowerOptInfo AllianceTowerOptInfo = null;

    public event OnAllianceTowerOptInfoUpdate AllianceTowerOptInfoUpdate = null;

    public event OnAllianceTowerOptInfoRemove AllianceTowerOptInfoRemove = null;

    public event OnAllianceTowerResHelp AllianceTowerResHelp = null;

    public event OnAllianceChangeColor AllianceChangeColor = null;

    public event OnAllianceChangeDesc AllianceChangeDesc = null;

    public event OnAlliancePostCommentSuccess AlliancePostCommentSuccess = null;

    public event OnAddTrackingPositonDel AddTrackingPositonDel = null;
    public event OnGetPlayerInfo GetPlayerInfo = null;
    public event OnOtherAllianceMemberInfo OtherAllianceMemberInfo = null;
    public event OnOtherAllianceInfo OtherAllianceInfo = null;
    public event OnOtherRoleHeroInfo OtherRoleHeroInfo = null;
    public event OnSetTitleSuccess SetTitleSuccess = null;
    public event OnGetTitleInfo GetTitleInfo = null;
    public event OnMiracleTitleList MiracleTitleList = null;
    public event OnOtherRoleDateInfo OtherRoleDateInfo = null;
    public event OnReloadWatchTowerDel ReloadWatchTowerDel = null;
    public event OnUpdateWatchTowerInfoListDel UpdateWatchTowerInfoListDel = null;
    public event OnWathTowerInfoTrigger WathTowerInfoTrigger = null;
    public event OnWatchTowerInfoRmDel WatchTowerInfoRemoveDel = null;
    #endregion

    #region PayMsg (13599)

    public event OnGotPayChestDel GotPayChestByLevelDel = null;

    #endregion

    #region Activity (12999)

    public event OnWishRespDelagate WishRespEvent;

    public event OnWishBoxRespDelagate WishBoxRespEvent;

    #endregion

    #region Lottery (14800)

    public event OnLotteryInfoDelagate LotteryInfoEvent;
    public event OnLotteryBoxInfoDelagate LotteryBoxInfoEvent;
    #endregion

    #region LoginReward （14499）

    public event OnLoginRewardDelagate LoginRewardEvent;

    public event OnGetLoginRewardRespDelagate GetLoginRewardRespEvent;

    #endregion

    #region Alliance (14699)

    public event OnAllianceWarCountUpdate AllianceWarCountUpdate = null;
    public event OnAllianceApplianceCountUpdate AllianceApplianceCountUpdate = null;
    public event OnAllianceStatInfo AllianceStatInfo = null;
    public event OnOpenAllianceComments OpenAllianceComments = null;

    // 联盟相关的通知

    public event OnAllianceLeave AllianceLeave = null;

    public event OnAllianceDisMiss AllianceDisMiss = null;

    public event OnAllianceMessageClear AllianceMessageClear = null;

    public event OnAllianceChangeLeaderSuccess AllianceChangeLeaderSuccess = null;

    public event OnAllianceChangeRecruitSuccess AllianceChangeRecruitSuccess = null;

    public event OnAllianceChangeMember AllianceChangeMember = null;

    public event OnAllianceChangeNameSuccess AllianceChangeNameSuccess = null;

    public event OnAllianceChangeSymbolSuccess AllianceChangeSymbolSuccess = null;

    public event OnS2CAllianceStoreItemBuy S2CAllianceStoreItemBuy = null;

    //联盟查询之后更新排序
    public event OnS2CGetMemebersLater S2CGetMemebersLater = null;
    public event OnS2CGetHelpsLater S2CGetHelpsLater = null;
    public event OnS2CGetTowerResLater S2CGetTowerResLater = null;
    public event OnS2CGetGiftsLater S2CGetGiftsLater = null;

    #endregion

    #region Guild(14999)
    public event OnS2CPlayerMarchInit S2CPlayerMarchInit = null;

    /// <summary>
    /// 个人行军数据发生变化
    /// </summary>
    public event OnS2CPlayerMarchChange S2CPlayerMarchChange = null;

    public event OnS2CTowerChange S2CTowerChange = null;

    public event OnS2CLandResChange S2CLandResChange = null;

    public event OnS2CCityWarBegin S2CCityWarBegin = null;

    public event OnS2CCityWarOver S2CCityWarOver = null;
    public event OnS2CRefreshMaxRallyCountDel S2CRefreshMaxRallyCountDel = null;

    public event OnS2CShowWonderInfoDel S2CShowWonderInfoDel = null;

    #endregion

    #region Miracle(14998)

    /**
     * 56100 奇迹战事概况
     */
    public event OnS2CMiracleWarMarch S2CMiracleWarMarch = null;


    /**
     * 56109 增加奇迹战事行军信息
     */
    public event OnS2CMiracleWarMarchAdd S2CMiracleWarMarchAdd = null;

    /**
     * 56110 删除奇迹战事行军信息
     */
    public event OnS2CMiracleWarMarchDel S2CMiracleWarMarchDel = null;

    /**
     * 56111 更新奇迹战事行军信息
     */
    public event OnS2CMiracleWarMarchUpdata S2CMiracleWarMarchUpdata = null;

    /**
     * 56102 行军状态：无行为
     */
    public event OnS2CMiracleWarMarchStateNoAction S2CMiracleWarMarchStateNoAction = null;

    /**
     * 56101 行军状态： 等待战斗
     */
    public event OnS2CMiracleWarMarchStateWaiting S2CMiracleWarMarchStateWaiting = null;

    /**
     * 56103 行军状态：战斗结果
     */
    public event OnS2CMiracleWarMarchStateResult S2CMiracleWarMarchStateResult = null;

    /**
     * 56100 奇迹战斗报告
     */
    public event OnS2CMiracleWar S2CMiracleWar = null;

    /**
     * 56108 改变奇迹状态消息
     */
    public event OnS2CMiracleChangeState S2CMiracleChangeState = null;

    /**
     * 56101 信息15033删除
     */
    public event OnS2CWonderMarchsDel S2CWonderMarchsDel = null;

    /**
     * 56103 奇迹驻守
     */
    public event OnS2CMiracleMarchGuard S2CMiracleMarchGuard = null;

    /**
     * 奇迹驻军操作
     */
    public event OnS2CMiracleMarchAction S2CMiracleMarchAction = null;

    /**
     * 56105 更新视频列表
     */
    public event OnS2CMiracleVideoList S2CMiracleVideoList = null;
	
	/**
     * 15015 获取集结部队
     */
    public event OnS2CGetRallyTroops S2CGetRallyTroops = null;

    #endregion

    #region Role (20099)

    public event OnS2CTeleportHome S2CTeleportHome = null;

    public event OnS2CHeadChange S2CHeadChange = null;

    public event OnS2CMaxRallyCountDel S2CMaxRallyCountDel = null;

    #endregion

    #region GuildMap(16999)
    public event OnS2CTeleport S2CTeleport = null;
    public event OnWorldCityPointChange WorldCityPointChange = null;
    public event OnS2CAllianceJoinOrCreate S2CAllianceJoinOrCreate = null;
    public event OnS2CGetAllicesList S2CGetAllicesList = null;
    #endregion

    #region Hero(17199)
    /// <summary>
    /// This delegate type is nested in Game, unlike the others. Outside code has to name it as
    /// Game.S2CWoundDelegate, and the argument is passed as a plain int count.
    /// </summary>
    public delegate void S2CWoundDelegate(int count);
    public event S2CWoundDelegate S2CWoundEvent = null;

    public event OnS2CHeroLevelUpdate S2CHeroLevelUpdate = null;
    public event OnS2CHeroExpUpdate S2CHeroExpUpdate = null;
    #endregion

    #region Academy(22299)
    public event OnS2CAcademySkillUpdate S2CAcademySkillUpdate = null;
    public event OnS2CUnlockOk S2CUnlockOk = null;
    #endregion

    #region Chat(21599)
    public event OnS2CChatUpdate S2CChatUpdate = null;
    public event OnS2CAllianceChatUpdate S2CAllianceChatUpdate = null;
    public event OnS2CKingdomChatUpdate S2CKingdomChatUpdate = null;
    public event OnS2CChatRoomMessageUpdate S2CChatRoomMessageUpdate = null;
    public event OnS2CFriendMessageUpdate S2CFriendMessageUpdate = null;
    public event OnS2CChatRoomUpdate S2CChatRoomUpdate = null;
    public event OnS2CChatRoomDeleteUpdate S2CChatRoomDeleteUpdate = null;
    public event OnS2CChatRoomGetMember S2CChatRoomGetMember = null;
    public event OnS2CChatRoomJoinNotice S2CChatRoomJoinNotice = null;
    public event OnC2CChangeMessageNum C2CChangeMessageNum = null;
    public event OnC2CChangeRoomMessageNum C2CChangeRoomMessageNum = null;
    public event OnS2CchaterInfo S2CchaterInfo = null;
    public event OnC2CChangeOnlineNum C2CChangeOnlineNum = null;
    #endregion

    #region friend(19699)
    public event OnS2CSearchFriend S2CSearchFriend = null;
    //在线状态
    public event OnS2COnlineUpdate S2COnlineUpdate = null;
    //删除好友
    public event OnS2CFriendDelete S2CFriendDelete = null;
    //更新好友信息
    public event OnS2CFriendUpdate S2CFriendUpdate = null;
    //邀请好友
    public event OnS2CFriendYaoqingUpdate S2CFriendYaoqingUpdate = null;
    //被邀请
    public event OnS2CFriendBeiyaoqingUpdate S2CFriendBeiyaoqingUpdate = null;
    //加入黑名单
    public event OnS2CFriendBlockAdd S2CFriendBlockAdd = null;
    //解除黑名单
    public event OnS2CFriendBlockDelete S2CFriendBlockDelete = null;
    //修改姓名的通知
    public event OnS2CFriendChangeNameNotice S2CFriendChangeNameNotice = null;
    //修改战力的通知
    public event OnS2CFriendChangePowerNotice S2CFriendChangePowerNotice = null;
    public event OnC2CShowEffect C2CShowEffect = null;
    public event OnC2CShowWindowEffect C2CShowWindowEffect = null;
    #endregion

    #region Event(20699)
    public event OnS2CEventInfo S2CEventInfo = null;
    public event OnS2CEventMemberPoint S2CEventMemberPoint = null;
    public event OnS2CEventRecord S2CEventRecord = null;
    public event OnS2CEventRank S2CEventRank = null;
    public event OnS2CEventRewards S2CEventRewards = null;
    #endregion

    #region QUEST(13599)
    public event OnS2CRefreshMission S2CRefreshMission=null;
    public event OnQuestRewardSuccess QuestRewardSuccess = null;
    public event OnS2CMainMissionResp S2CMainMissionResp = null;
    public event OnS2CUpdateQuestProgress S2CUpdateQuestProgress = null;
    public event OnS2CMainMissionInfo S2CMainMissionInfo = null;
    public event OnS2CDailyMissionResp S2CDailyMissionResp = null;
    public event OnS2CDailyMission S2CDailyMission = null;
    #endregion

    #region Item(22099)

    public event OnS2CItemUpdate S2CItemUpdate = null;
    public event OnC2CItemUpdate C2CItemUpdate = null;
    public event OnS2CWeaponDebris S2CWeaponDebris = null;
    public event OnS2CItemUseSuccess S2CItemUseSuccess = null;
    public event OnItemBuySuccess ItemBuySuccess = null;
    #endregion

    #region Stronghold(22199)
    public event OnStrongholdCheckName StrongholdCheckName = null;
    public event OnS2CStrongholdChangeName S2CStrongholdChangeName = null;
    #region BarrackMgr 15099

    public event OnS2CTrapAllUpdate S2CTrapAllUpdate = null;
    public event OnS2CBarracksTroopUpdate S2CBarracksTroopUpdate = null;
    public event OnS2CBarracksTroopAddUpdate S2CBarracksTroopAddUpdate = null;

    #endregion

    public event OnShipFactoryDel ShipFactoryDel = null;
    #endregion

    #region WarShipAcademy
    public event OnS2CTroopAllUpdate S2CTroopAllUpdate = null;
    #endregion
    #region StatusMgr 21699

    public event OnS2CBarrackRealCount S2CBarrackRealCount = null;

    public event OnS2CDeliverShip S2CDeliverShip = null;

    public event OnS2CWallRealCount S2CWallRealCount = null;

    #endregion

    #region DockV2Mgr 15199

    public event OnS2COneFormation S2COneFormation = null;

    public event OnS2COneFormationState S2COneFormationState = null;

    public event OnS2CGetSupportArmy S2CGetSupportArmy = null;

    public event OnS2CGetAllReinforcesArmy S2CGetAllReinforcesArmy = null;

    public event OnS2CGetAlertFormation S2CGetAlertFormation = null;

    public event OnS2CGetGoAllOut S2CGetGoAllOut = null;

    public event OnS2CGetAutoDefence S2CGetAutoDefence = null;

    public event OnS2CGetPrepareFormation S2CGetPrepareFormation = null;

    public event OnS2CAllFormation S2CAllFormation = null;

    public event OnS2CIsFristPeaceTime S2CIsFristPeaceTime = null;


    #endregion

    #region Guide

    public event OnC2CGuide C2CGuide = null;

    public event OnC2CShowBottomBtn C2CShowBottomBtn = null;

    public event OnC2CCancleEffect C2CCancleEffect = null;

    #endregion

    #region Dock

    public event OnC2CResetDockBtns C2CResetDockBtns = null;

    #endregion

    #region Vip

    public event OnS2CVIPLevel S2CVIPLevel = null;

    public event OnS2CVIPPoint S2CVIPPoint = null;

    public event OnS2CVIPTime S2CVIPTime = null;
    #endregion

    #region ActiveDaily

    public event OnActiveDailyScore ActiveDailyScore = null;

    public event OnActiveDailyBox ActiveDailyBox = null;

    #endregion

    #region PayCv

    public event OnS2CPayTotal_change_gold_Del S2CPayTotal_change_gold_Del = null;

    #endregion

    #region ActivityMgr (13599)

    public event OnActivityRefreshDel ActivityRefreshDel = null;
    public event OnS2CPay_Get_Charge_Activity_Resp S2CPay_Get_Charge_Activity_Resp = null;
    public event PayChestByLevelRespDel PayChestByLevelRespEvent = null;
    public event PayRewardRespDel PayRewardRespEvent = null;

    public event setRewardCNDSingle setRewardCNDSingleEvent = null;
    public event setRewardCNDALL setRewardCNDALLEvent = null;

    public event OnS2CPayCheck S2CPayCheck = null;
    public event OnS2CPromotion S2CPromotion = null;

    #endregion

    #region QueueTime(14599)

    public event OnQueueTimeFinish QueueTimeFinish = null;
    public event OnQueueTimeFinshInMgr QueueTimeFinshInMgr = null;
    public event OnS2CQueueTimeUpdate S2CQueueTimeUpdate = null;

    #endregion

    #region World(10599)

    public event OnS2CWorldLandResDataDel S2CWorldLandResDataDel = null;

    public event OnS2CWorldMarchDataDel S2CWorldMarchDataDel = null;

    public event OnS2CWorldKingID S2CWorldKingID = null;

    public event OnS2CWorldLandBuildingInfoDel S2CWorldLandBuildingInfoDel = null;

    public event OnS2CWorldLandResInfoDel S2CWorldLandResInfoDel = null;

    public event OnS2CMainCityDel S2CMainCityDel = null;

    public event OnS2CResUpdate S2CResUpdate;

    #endregion

    #region 与login Socket连接(10299)

    public event OnS2CLoginGameServer_bw S2CLoginGameServer_bw;

    public event OnS2CActivityGetServerTimes_bw S2CActivityGetServerTimes_bw;

    public event OnS2CGetServerTimes_bw S2CGetServerTimes_bw;

    #endregion

    #region CheckVersion

    public event OnCheckVersionOver CheckVersionOver = null;

    public event OnReLoginAfterUpdate ReLoginAfterUpdate = null;

    public event OnAccountReLoginAfterUpdate AccountReLoginAfterUpdate = null;

    public event OnReLoginInvalidToken ReLoginInvalidToken = null;

    public event OnSetProgress SetProgress = null;

    public event OnCheckGetListLater CheckGetListLater = null;

    public event OnGetServerVersion GetServerVersion = null;

    public event OnLoginGameLater LoginGameLater = null;

    public event OnS2CLoginFail S2CLoginFail = null;

    public event OnGetServerIpPortLater GetServerIpPortLater = null;
    #endregion

    #region tcp

    public event OnS2CCreatSessionSuccess_bw S2CCreatSessionSuccess_bw = null;
    #endregion

    #region coat

    public event DisplayPromptCenterDelegate DisplayPromptCenterEvent;

    #endregion

    #region tip

    public event BookMarkInfoDelegate BookMarkInfoEvent;

    public event BookMarkAddDelegate BookMarkAddEvent;

    public event BookMarkEditDelegate BookMarkEditEvent;

    public event BookMarkDeleteDelegate BookMarkDeleteEvent;

    #endregion

    #region 在线奖励
    public event OnS2COnlineRewardInfo S2COnlineRewardInfo;
    public event OnS2COnlineRewardDeliverResp S2COnlineRewardDeliverResp;
    #endregion

    public event OnS2CGameStartDaysDel S2CGameStartDaysDel;

    public event OnS2CEnterGameDel S2CEnterGameDel = null;

    #region ranking
    /// <summary>
    /// The ranking events are raised from the server reply handlers. Subscribers get whatever the
    /// handler passes along.
    /// </summary>
    public event OnS2CPlayerRankingDel S2CPlayerRankingDel = null;

    public event OnS2CAllianceRankingDel S2CAllianceRankingDel = null;

    public event OnS2CRankingDetailDel S2CRankingDetailDel = null;

    public event OnS2CHeadIconChangeDel S2CHeadIconChangeDel = null;

    public event OnS2CUserRankingDel S2CUserRankingDel = null;
    #endregion

    #region 战力榜
    public event OnS2CSearchPlayerList S2CSearchPlayerList = null;
    public event OnS2CSearchAllianceList S2CSearchAllianceList = null;
    #endregion

    #region 截获
    /// <summary>
    /// 截获
    /// </summary>
    public event OnS2CGetARes S2CGetARes;
    #endregion

    #region CV
    /// <summary>
    /// CV碎片信息
    /// </summary>
    public event OnS2CCVPieceUpdate S2CCVPieceUpdate = null;

    /// <summary>
    /// CV信息
    /// </summary>
    public event OnS2CCVInfoUpdate S2CCVInfoUpdate = null;

    /// <summary>
    /// 合成CV回执
    /// </summary>
    public event OnS2CGetCV S2CGetCV = null;

    /// <summary>
    /// 增加CV回执
    /// </summary>
    public event OnS2CCVAddDelete S2CCVAddDelete = null;

    #endregion

    /// <summary>
    /// This event is raised with whatever arguments the server message carries through to its
    /// handler.
    /// </summary>
    public event OnS2CThroughArg S2CThroughArg = null;

    /// <summary>
    /// 充值信息
    /// </summary>
    public event OnS2CchargeUpdate S2CchargeUpdate = null;

    /// <summary>
    /// 30150 充值成功返回
    /// </summary>
    public event OnS2CchargeUpdateAfter S2CchargeUpdateAfter = null;

    public event OnBindAccount BindAccount = null;
    public event OnCVPlaneUpdate CVPlaneUpdate = null;
    public event OnS2CCVReveice S2CCVReveice = null;
    public event OnS2CCVBuyAndUpTime S2CCVBuyAndUpTime = null;
    public event OnS2CCVBuyAndUp S2CCVBuyAndUp = null;
    public event OnS2CGetPlane S2CGetPlane = null;
    public event OnS2CAirOnACChanged S2CAirOnACChanged = null;
    public event OnCVSkillUpdate CVSkillUpdate = null;
    public event OnCVSkillPointUpdate CVSkillPointUpdate = null;
    public event OnCVSkillResetUpdate CVSkillResetUpdate = null;


    #region 维修

    /// <summary>
    /// ClickCancelUpgradeD and OnClickCancelUpgradeD1 share one delegate type but are separate
    /// invocation lists. Raising one never notifies the subscribers of the other.
    /// </summary>
    public event OnClickCancelUpgradeD ClickCancelUpgradeD;

    public event OnClickCancelUpgradeD OnClickCancelUpgradeD1;
    #endregion

    #region 初始化表格Excel
    public event OnExlDataInitStart ExlDataInitStart = null;
    public event OnExlDataInitEnd ExlDataInitEnd = null;
    #endregion

    public event OnInitPayList InitPayList = null;
    public event OnUpdatePayActivity UpdatePayActivity = null;

    #region clickAction

    public event OnFullScreen FullScreen;

    //点击成功领取月卡返回
    public event OnPayReward PayReward;

    public event OnS2CMonthReward S2CMonthReward;

    public event OnChangeLanguage ChangeLanguage;

    public event OnS2CUseExchange S2CUseExchange;

    public event OnS2CGetServer S2CGetServer = null;

    public event OnS2CWONDER_SEE_SCORE S2CWONDER_SEE_SCORE = null;

    #endregion


    #region Get和Set方法

    /// <summary>
    /// These two volume factors are static, so they are shared by every Game instance and outlive
    /// any one of them. Both start at 1, the full value of the scale, until something assigns them.
    /// </summary>
    public static float KeyMusicVolumeControlflt = 1;
    public static float BgMusicVolumeControlflt = 1;
    /// <summary>
    /// These private static strings start empty instead of null. Readers can compare or concatenate
    /// them before any value arrives without a null check.
    /// </summary>
    private static string _MarkingMessage = string.Empty;
    private static string _channel = string.Empty;
    private static string _Fpid = string.Empty;
    private static string _MarkingMsgCode = string.Empty;

    /// <summary>
    /// The rally and defence counts both default to 0 until a server value is copied in.
    /// </summary>
    public int RallyCount;

    public int DefenCount;

    private bool isAllianceShipHelp;

    private bool isClickShipHelpBtn;

    private bool isOpenByLevelUp;

    /// <summary>
    /// Starts as ECity, which matches IsCityScene being true at startup. Change both together.
    /// </summary>
    private ESceneType _ESceneType = ESceneType.ECity;

    /// <summary>
    /// Starts true, so the battle tip is shown unless something turns it off.
    /// </summary>
    private bool _isShowBattleTip = true;

    /// <summary>
    /// Starts as an empty list, not null. An empty list means no servers have been received yet,
    /// and callers can enumerate it without checking.
    /// </summary>
    List<PBServerInfo> _serverList = new List<PBServerInfo>();

    #endregion
}
