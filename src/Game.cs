/*
 * Holds the shared state of the Game singleton: texture path prefixes, login and session identity,
 * manager references, cached role data and a long list of events that other code subscribes to.
 * Only the socket manager, the GameBase client info, the role info, the dictionaries and the
 * server list are created with the instance. Every manager reference starts as null. Every event
 * starts with no subscribers. Some fields are static, so they belong to the type and are shared
 * regardless of which Game instance is current.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using net_pb;

/// <summary>
/// 游戏类
/// </summary>
public partial class Game : Singleton<Game>
{
    /// <summary>
    /// Each folder prefix ends with a slash, so an asset name can be appended directly:
    /// AllianceIconStr + "x" gives "Textures/AllianceIcon/x". AllianceIconHuiStr has no slash and
    /// is a bare asset name, not a folder.
    /// </summary>
    public const string AllianceIconStr = "Textures/AllianceIcon/";
    public const string AllianceIconHuiStr = "AllianceSymbol-hui";

    /// <summary>
    /// Same pattern: HeadImageStr is a folder prefix, while HeadImageHuiStr is a single asset name
    /// that can be appended to it.
    /// </summary>
    public const string HeadImageStr = "Textures/HeadIcons/";
    public const string HeadImageHuiStr = "HeadImage-hui";

    /// <summary>
    /// These are const, so C# copies their values into every call site at compile time; after
    /// changing one, recompile any assembly that uses it.
    /// </summary>
    public const string CommonIconStr = "Textures/CommonIcons/";

    public const string BuildIconStr = "Textures/City/CityBuilding/";

    public const string ItemIconStr = "Textures/Item/";

    public const string MailInfoIconStr = "Textures/MailInfoImage/";

    public const string HeroSkillIconStr = "Textures/City/AcademyIcons/";

    public const string HeroImageStr = "Textures/HeroImage/";

    public const string NewCommonIconStr = "Textures/NewCommonIcons/";

    /// <summary>
    /// CurrTime starts at 0 and CurrUrl at null, so readers must not assume either has been set.
    /// </summary>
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
    /// Starts false and is independent of ays_EnterGame, which starts null.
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

    /// <summary>
    /// RoleName and Rolepwd start null, not empty, unlike the device strings further down.
    /// </summary>
    public string RoleName;

    public string Rolepwd;

    /// <summary>
    /// 绑定 0未绑定 1绑定
    /// </summary>
    public int IsBind;

    /// <summary>
    /// LastLoginServerId and _switchServerId both default to 0, the same value _ServerID starts
    /// with, so a 0 here cannot be told apart from "never set".
    /// </summary>
    public int LastLoginServerId;

    int _switchServerId;

    /// <summary>
    /// Starts false; nothing in this declaration ties it to _switchServerId.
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
    /// Both dimensions default to 0 until assigned, so dividing by them beforehand would give
    /// infinity or NaN.
    /// </summary>
    float _screenwidth;
    float _screenheight;

    /// <summary>
    /// IsAllianceToAttr and GameStartDays take the language defaults, false and 0.
    /// </summary>
    public bool IsAllianceToAttr;

    public int GameStartDays;

    //Socket网络管理
    private SocketNetWorkMgr _SocketNetWorkMgr = new SocketNetWorkMgr();

    /// <summary>
    /// Created eagerly together with the socket manager, so both exist as soon as the singleton
    /// instance is constructed.
    /// </summary>
    private GameBase _ClientInfo = new GameBase();

    #region Mgr

    /// <summary>
    /// None of these manager fields has an initializer, so each one is null until something assigns
    /// it; any read before that assignment yields null.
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
    /// Note that this PayMgr field is named _PayMsg, unlike the other manager fields, which follow
    /// their type names.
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
    /// <summary>
    /// Unlike the other managers, this one is named in lower camel case, which matters when
    /// searching for it.
    /// </summary>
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
    /// Starts true, while most other flags in this class start false.
    /// </summary>
    public bool isLoadingFirst = true;

    /// <summary>
    /// With no access modifier, this field is private, and like the other managers it starts null.
    /// </summary>
    PayCvMgr _PayCvMgr;

    #region MainMenu

    /// <summary>
    /// Both main-menu managers start null, like the managers above.
    /// </summary>
    private PopupControlMgr _PopupControlMgr;

    private LevelUpRewardMgr _LevelUpRewardMgr;

    #endregion

    /// <summary>
    /// Private flag; it starts false.
    /// </summary>
    private bool _CheckSocketServerIp = false;

    public string languageStr;

    /// <summary>
    /// Starts as an empty string rather than null, so string methods can be called on it without a
    /// null check.
    /// </summary>
    public string _OtherID = string.Empty;

    /// <summary>
    /// Starts at 0, so the first total-power value ever compared with it will differ unless that
    /// value is also 0.
    /// </summary>
    private long _oldTotaPower = 0;

    /// <summary>
    /// The device strings and User_Account start empty rather than null. IsCityScene starts true.
    /// </summary>
    public bool _EnterGamed = false;
    public string devicecode = string.Empty;
    public string deviceType = string.Empty;
    public string deviceToken = string.Empty;
    public string deviceModel = string.Empty;
    public bool IsCityScene = true;
    public string User_Account = string.Empty;

    /// <summary>
    /// Created empty; as a Dictionary, adding a key that is already present throws, while the
    /// indexer overwrites it.
    /// </summary>
    private Dictionary<int, long> _havaRoleId = new Dictionary<int, long>();


    #region logoin界面 event

    #endregion

    #region Main（10000）

    /// <summary>
    /// Both events share the OnServerTimeUpdate delegate type, so one handler method can be
    /// attached to either. Invoking a field-like event that has no subscribers throws
    /// NullReferenceException, so raise every event in this class through a null check.
    /// </summary>
    public event OnServerTimeUpdate ServerTimeUpdateEvt = null;
    public event OnServerTimeUpdate FinishTimeUpdateEvt = null;
    #endregion

    #region Equipment（19999）

    /// <summary>
    /// The equipment add and change events and the air item event each have their own delegate
    /// type, so a handler signature must match the specific event.
    /// </summary>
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

    /// <summary>
    /// The update and delete events here come in pairs with EquipmentAdd and AirItemAdd above, but
    /// each one uses its own delegate type.
    /// </summary>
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

    /// <summary>
    /// Both events start with no subscribers, so raising either one needs the same null check.
    /// </summary>
    public event OnAfterEnterGame AfterEnterGame = null;
    public event OnGamePing GamePing = null;

    #endregion

    #region Setting

    /// <summary>
    /// These only notify subscribers; the stored volumes are the static fields further down.
    /// </summary>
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

    #endregion

    #region Query （14799）

    public event OnGoldUpdate GoldUpdate = null;


    public event OnChipUpdate ChipUpdate = null;


    #endregion

    #region Mail （13099）

    /// <summary>
    /// Each mail event has its own delegate type, even where the operations are similar, such as
    /// the single and all variants.
    /// </summary>
    public event OnMailOpen MailOpen = null;


    public event OnMailDeleteOnce MailDeleteOnce = null;

    public event OnMailDeleteAll MailDeleteAll = null;

    public event OnMailOpenAll MailOpenAll = null;

    public event OnMailSaveOpt MailSaveOpt = null;
    
    public event OnMailGroupInitCount MailGroupInitCount = null;

    public event OnMailListLoadMore MailListLoadMore = null;

    public event OnMailList MailList = null;
    public event OnMailGroupList MailGroupList = null;

    #endregion

    #region Alliance 13199

    public event OnAllianceGiftExpLevelChange AllianceGiftExpLevelChange = null;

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

    public event OnAlliancePostCommentSuccess AlliancePostCommentSuccess = null;

    /// <summary>
    /// This event is grouped here with the alliance events, although its name does not mention
    /// alliances.
    /// </summary>
    public event OnOtherRoleDateInfo OtherRoleDateInfo = null;
    #endregion

    #region PayMsg (13599)

    #endregion

    #region Activity (12999)

    #endregion

    #region Lottery (14800)

    #endregion

    #region LoginReward （14499）

    #endregion

    #region Alliance (14699)

    /// <summary>
    /// These are count and info notifications, separate from the action results declared below.
    /// </summary>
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

    #endregion

    #region Guild(14999)
    #endregion

    #region Miracle(14998)

    #endregion

    #region Role (20099)

    #endregion

    #region GuildMap(16999)
    #endregion

    #region Hero(17199)
    #endregion

    #region Academy(22299)
    #endregion

    #region Chat(21599)
    #endregion

    #region friend(19699)
    #endregion

    #region Event(20699)
    #endregion

    #region QUEST(13599)
    #endregion

    #region Item(22099)

    /// <summary>
    /// It starts with no subscribers, like every other event here.
    /// </summary>
    public event OnItemBuySuccess ItemBuySuccess = null;
    #endregion

    #region Stronghold(22199)
    #region BarrackMgr 15099

    #endregion

    #endregion

    #region WarShipAcademy
    #endregion
    #region StatusMgr 21699

    #endregion

    #region DockV2Mgr 15199

    #endregion

    #region Guide

    #endregion

    #region Dock

    #endregion

    #region Vip

    #endregion

    #region ActiveDaily

    #endregion

    #region PayCv

    #endregion

    #region ActivityMgr (13599)

    #endregion

    #region QueueTime(14599)

    /// <summary>
    /// Kept separate from UpdateQueuetime above, and it uses a different delegate type.
    /// </summary>
    public event OnQueueTimeFinshInMgr QueueTimeFinshInMgr = null;

    #endregion

    #region World(10599)

    #endregion

    #region 与login Socket连接(10299)

    #endregion

    #region CheckVersion

    #endregion

    #region tcp

    #endregion

    #region coat

    #endregion

    #region tip

    #endregion

    #region 在线奖励
    #endregion

    #region ranking
    #endregion

    #region 战力榜
    #endregion

    #region 截获
    #endregion

    #region CV
    #endregion

    #region 维修

    #endregion

    #region 初始化表格Excel
    #endregion

    #region clickAction

    #endregion


    #region Get和Set方法

    /// <summary>
    /// Both volumes start at 1. Because they are static, they live on the type and are not tied to
    /// the singleton instance.
    /// </summary>
    public static float KeyMusicVolumeControlflt = 1;
    public static float BgMusicVolumeControlflt = 1;
    /// <summary>
    /// These private static strings start empty, not null.
    /// </summary>
    private static string _MarkingMessage = string.Empty;
    private static string _channel = string.Empty;
    private static string _Fpid = string.Empty;
    private static string _MarkingMsgCode = string.Empty;

    /// <summary>
    /// RallyCount and DefenCount both default to 0.
    /// </summary>
    public int RallyCount;

    public int DefenCount;

    /// <summary>
    /// All three private flags take the default value, false.
    /// </summary>
    private bool isAllianceShipHelp;

    private bool isClickShipHelpBtn;

    private bool isOpenByLevelUp;

    /// <summary>
    /// Starts as ECity, which matches IsCityScene starting true. They are separate fields, so
    /// changing one does not update the other.
    /// </summary>
    private ESceneType _ESceneType = ESceneType.ECity;

    /// <summary>
    /// Starts true, unlike the neighbouring private flags.
    /// </summary>
    private bool _isShowBattleTip = true;

    /// <summary>
    /// Created empty with the instance, so it can be iterated before anything is added.
    /// </summary>
    List<PBServerInfo> _serverList = new List<PBServerInfo>();

    #endregion
}
