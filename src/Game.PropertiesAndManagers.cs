using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using System.Text;
using net_pb;
using Random = System.Random;

public partial class Game : Singleton<Game>
{
    #region event

    /// <summary>
    /// Raised when a re-login is rejected for an invalid token. Subscribers typically send the
    /// player back to the login flow.
    /// </summary>
    public event OnReLoginInvalidToken ReLoginInvalidToken;

    public event OnSetProgress SetProgressEvent;

    public event OnCheckGetListLater CheckGetLaterEvent;

    public event OnGetServerVersion GetServerVersionEvent;

    /// <summary>
    /// Carries no arguments; the SDK token is kept in _TokenStr.
    /// </summary>
    public event OnLoginGameLater LoginGameLaterEvent;

    public event OnS2CLoginFail OnS2CLoginFailEvent;

    public event OnGetServerIpPortLater GetIpPortLater;

    public event OnS2CCreatSessionSuccess CreatSessionSuccess;

    /// <summary>
    /// Full-screen prompt: carries the text id, the formatted text and its colour value.
    /// </summary>
    public event DisplayPromptCenterDelegate DisplayPromptCenterEvt;

    public event BookMarkInfoDelegate BookMarkInfoEvt;

    public event BookMarkAddDelegate BookMarkAddEvt;

    public event BookMarkEditDelegate BookMarkEditEvt;

    public event BookMarkDeleteDelegate BookMarkDeleteEvt;

    public event OnS2COnlineRewardInfo OnlineRewardInfo;

    public event OnS2COnlineRewardDeliverResp OnlineRewardDeliverResp;

    public event OnS2CGameStartDaysDel OnS2CGameStartDaysEvt;

    public event OnS2CEnterGameDel OnS2CEnterGameEvt;

    public event OnS2CPlayerRankingDel OnS2CPlayerRankingEvt;

    public event OnS2CAllianceRankingDel OnS2CAllianceRankingEvt;

    public event OnS2CRankingDetailDel OnS2CRankingDetailEvt;

    public event OnS2CHeadIconChangeDel OnS2CHeadIconChangeEvt;

    public event OnS2CUserRankingDel OnS2CUserRankingEvt;

    public event OnS2CSearchPlayerList playerList;

    public event OnS2CSearchAllianceList AllianceList;

    public event OnS2CGetARes GetARes;

    public event OnS2CCVPieceUpdate S2CCVPieceUpdateEvent;
    public event OnS2CCVInfoUpdate S2CCVInfoUpdateEvent;
    public event OnS2CGetCV S2CGetCVEvent;

    public event OnS2CCVAddDelete CVAddDeleteEvent;

    public event OnS2CThroughArg S2CThroughArgEvent;

    public event OnS2CchargeUpdate S2CchargeUpdateEvent;

    public event OnS2CchargeUpdateAfter S2CchargeUpdateAfterEvent;

    public event OnBindAccount OnBindAccountEvent;
    public event OnCVPlaneUpdate CVPlaneUpdateEvent;

    public event OnS2CCVReveice S2CCVReveiceEvent;

    public event OnS2CCVBuyAndUpTime S2CCVBuyAndUpTimeEvt;

    public event OnS2CCVBuyAndUp S2CCVBuyAndUpEvt;
    public event OnS2CGetPlane GetPlane;

    public event OnS2CAirOnACChanged AirOnACChanged;

    public event OnCVSkillUpdate CVSkillUpdateEvent;

    public event OnCVSkillPointUpdate CVSkillPointUpdateEvent;

    public event OnCVSkillResetUpdate CVSkilResetUpdateEvent;

    public event OnClickCancelUpgradeD CancelUpgradeEvt;

    /// <summary>
    /// Shares the delegate type with CancelUpgradeEvt; neither carries a payload.
    /// </summary>
    public event OnClickCancelUpgradeD RadarUnLockEvt;

    public event OnExlDataInitStart ExlDataInitStartEvt;

    public event OnExlDataInitEnd ExlDataInitEndEvt;

    public event OnInitPayList InitPayListEvt;

    public event OnUpdatePayActivity OnUpdatePayActivityEvt;

    public event OnFullScreen FullScreenEvt;

    public event OnPayReward OnPayRewardEvt;

    public event OnS2CMonthReward OnS2CMonthRewardEvt;

    public event OnChangeLanguage ChangeLanguageEvt;

    public event OnS2CUseExchange UseExchangeEvent;

    public event OnS2CGetServer OnS2CGetServerEvent;

    public event OnS2CWONDER_SEE_SCORE S2CWONDER_SEE_SCORE_Event;

    #endregion

    #region 属性值
    //拥有的角色
    /// <summary>
    /// The setter replaces the whole dictionary, so any reference a caller cached from an earlier
    /// get stops reflecting later changes.
    /// </summary>
    public Dictionary<int, long> RoleData { get { return _roleDataList; } set { _roleDataList = value; } }
    //拥有角色的战力
    public Dictionary<int, long> RolePower { get { return _rolePower; } set { _rolePower = value; } }
    //accountSdk返回的token
    public string _TokenStr { get { return PlayerPrefs.GetString("LastToken"); } set { PlayerPrefs.SetString("LastToken",value); } }
    //账号SDK返回的认证方式（1：游客账号   2：unisdk平台账号）
    /// <summary>
    /// Per the SDK note, 1 means guest account and 2 means platform account; no other values are
    /// handled here.
    /// </summary>
    public int AuthType { get { return _AuthType; } set { _AuthType = value; } }
    //切换到的serverid
    public int SwitchServerId { get { return _switchServerId; } set { _switchServerId = value; } }
    //玩家每个服上的角色
    /// <summary>
    /// This holds the role owned on each server, keyed by server id. Replacing it through the
    /// setter has the same stale-reference effect as RoleData.
    /// </summary>
    public Dictionary<int, long> HavaRoleId { get { return _havaRoleId; } set { _havaRoleId = value; } }
    //内存不足方式动态加载图片用到的
    /// <summary>
    /// These have no setters here; they stay 0 unless assigned elsewhere in this partial class, and
    /// are used when loading images dynamically under low memory.
    /// </summary>
    public float ScreenWidth { get { return _screenwidth; } }
    public float ScreenHeight { get { return _screenheight; } }

    public bool IsShowBattaleTip { get { return _isShowBattleTip; } set { _isShowBattleTip = value; } }

    //是否增援行军
    public bool IsAllianceShipHelp { get { return isAllianceShipHelp; } set { isAllianceShipHelp = value; } }

    //是否点击了增援按钮
    public bool IsClickShipHelpBtn { get { return isClickShipHelpBtn; } set { isClickShipHelpBtn = value; } }

    //用来判断是不是由升级界面弹出的界面
    public bool IsOpenByLevelUp { get { return isOpenByLevelUp; } set { isOpenByLevelUp = value; } }

    //是否重新和服务器建立连接(判断是否是切换服务器，如果是的话后台重登之后才能进入主界面)
    /// <summary>
    /// Set when switching servers. The main screen should only be entered after the background
    /// re-login finishes while this is true.
    /// </summary>
    public bool CheckSocketServerIp { get { return _CheckSocketServerIp; } set { _CheckSocketServerIp = value; } }

    //当前场景类型
    //1:登录界面 2：主页 3：战斗
    /// <summary>
    /// Per the note, the values are 1 login, 2 home and 3 battle. It starts as ECity.
    /// </summary>
    public ESceneType SceneType { get { return _ESceneType; } set { _ESceneType = value; } }
    //玩家当前处于的服务器列表
    /// <summary>
    /// Starts as an empty list, so callers can iterate it without a check.
    /// </summary>
    public List<PBServerInfo> ServerList { get { return _serverList; } set { _serverList = value; } }
    #endregion
    #region 管理类
    public GameBase CInfo { get { return _ClientInfo; } }
    /// <summary>
    /// The static accessors go through the singleton, so they fail if used before the Game instance
    /// and its managers exist.
    /// </summary>
    public static LocalResMgr LocalResMgr { get { return Instance._LocalResMgr; } }
    public static BufferMgr BufferMgr { get { return Instance._BufferMgr; } }

    //路径记录管理类
    public static BookMarkMgr BookMarkMgr { get { return Instance._BookMarkMgr; } } 

    public static MyMarchListMgr MyMarchListMgr { get { return Instance._MyMarchListMgr; } } 
    //角色信息
    public PBRoleInfo ClientRoleInfo { get { return RoleInfo; } set { RoleInfo = value; } } 

    //战斗结果类
    /// <summary>
    /// This is static but stored on the instance, so it holds only the latest fight result and is
    /// overwritten by the next one.
    /// </summary>
    public static net_pb.S2CFightResult S2CFightResult { get { return Instance._S2CFightResult; } set { Instance._S2CFightResult = value; } }
    
    //每天开启的一些活动
    public static DayCountMgr DayCountMgr { get { return Instance._DayCountMgr; } }
    public static HospitalMgr HospitalMgr { get { return Instance._HospitalMgr; } }
    //装备类
    public static EquipmentMgr EquipmentMgr { get { return Instance._EquipmentMgr; } } 
    //飞机类
    public static AirPlaneMgr AirPlaneMgr { get { return Instance._AirPlaneMgr; } }
    public static DockArtiMgr DockArtiMgr { get { return Instance._DockArtiMgr; } }
    //舰队卡
    public static FleetCardMgr FleetCardMgr { get { return Instance._FleetCardMgr; } }
    //通用卡池管理类
    public static LotteryMgr LotteryMgr { get { return Instance._LotteryMgr; } }
    /// <summary>
    /// This mixes Singleton&lt;Game&gt;.instance and Instance. The lowercase field may skip any
    /// lazy creation the Instance property performs, so it is only safe once the singleton has been
    /// created.
    /// </summary>
    public static HideOrShowMgr HideOrShowMgr { get { return Singleton<Game>.instance._HideOrShowMgr; } }
    public static AndroidBackBtnMgr AndroidBackBtnMgr { get { return Singleton<Game>.instance._AndroidBackBtnMgr; } }
    public static LoginRewardMgr LoginRewardMgr { get { return Singleton<Game>.instance._LoginRewardMgr; } }
    public static RoleBoostsBufferMgr RoleBoostsBufferMgr { get { return Instance._RoleBoostsBufferMgr; } }
    //系统消息
    public static MailMgr MailMgr { get { return Instance._MailMgr; } } 
    public static DockMgr DockMgr { get { return Instance._DockMgr; } }
    public static PayMgr PayMsg
    {
        get
        {
            return Singleton<Game>.instance._PayMsg;
        }
    }

    public static ShipFactoryMgr BarrackMgr { get { return Instance._BarrackMgr; } }
    public static VIPMgr VIPMgr { get { return Singleton<Game>.Instance._VIPMgr; } }
    //海盗卖萌
    public static PirateMgr PirateMgr { get { return instance._PirateMgr; } }
    //新手引导
    public static FreshmanGuideMgr FreshmanGuideMgr { get { return instance._FreshmanGuideMgr; } }
    //活动
    public static ActivityMgr ActivityMgr { get { return Instance._ActivityMgr; } }

    public static QueueTimeMgr QueTimeMgr { get { return Instance._QueueTimeMgr; } }

    public static ItemMgr ItemsMgr { get { return Instance._ItemMgr; } }
    public static RoleBoostsMgr RoleBoostsMgr { get { return Instance._RoleBoostsMgr; } }
    public static AllianceMgr AlliancesMgr { get { return Instance._AllianceMgr; } }
    //航母
    public static CVMgr CVMgr { get { return Instance._CVMgr; } }
    public static ClientControlMgr ClientControlMgr { get { return Singleton<Game>.instance._ClientControlMgr; } }
    
    //学院
    public static AcademyMgr AcademyMgr { get { return Instance._AcademyMgr; } }
    public static ActiveDailyMgr ActiveDailyMgr { get { return instance._ActiveDailyMgr; } }
    public static WarshipAcademyMgr WarshipAcademyMgr { get { return instance._WarshipAcademyMgr; } }

    public static ChatMgr ChatMgr { get { return Instance._ChatMgr; } }

    public static FriendMgr FriendMgr { get { return Instance._FriendMgr; } }

    public static RankingMgr RankingMgr { get { return instance._RankingMgr; } }
    //神迹
    public static MiracleMgr MiracleMgr { get { return Instance._MiracleMgr; } }
    public static PopupControlMgr PopupControlMgr { get { return Singleton<Game>.instance._PopupControlMgr; } }

    public static LevelUpRewardMgr LevelUpRewardManger { get { return Singleton<Game>.instance._LevelUpRewardMgr; } }
    //检查客户端文件
    public static CheckVersionMgr CheckVersionMgr { get { return Singleton<Game>.Instance._CheckVersionMgr; } }

    #endregion
    #region 管理方法类
    /// <summary>
    /// 返回服务器当前时间
    /// </summary>
    /// <returns>单位秒</returns>
    public static long GetServerTimeSeconds()
    {
        // The doc comment says seconds, but this returns whatever GetServerMilliseconds yields
        // unchanged, with no division by 1000. Check the unit each caller expects before comparing
        // against second-based values.
        return Instance.CInfo.ServerTime.GetServerMilliseconds();
    }

    /// <summary>
    /// 更新服务器时间
    /// </summary>
    /// <param name="deltaTime"></param>
    public static void UpdateLocalServerTime(float deltaTime)
    {
        // Advances the locally extrapolated server clock by the frame's elapsed time. It must be
        // called every frame, or server-time reads drift behind until the next sync.
        Instance.CInfo.ServerTime.UpdateLocalTime(deltaTime);
    }

    /// <summary>
    /// 根据服务器时间返回时间字符串
    /// </summary>
    /// <param name="milliSeconds">服务器发送的时间</param>
    /// <param name="format">时间显示格式 目前支持"yyyy-MM-dd HH:mm:ss"和"yyyy-MM-dd"</param>
    /// <returns></returns>
    public static string FormatTime(long milliSeconds, string format)
    {
        long time = milliSeconds;
        // The epoch DateTime has Kind Unspecified, so the result is the raw UTC wall clock with no
        // local time zone offset applied. For example, 86400000 ms formats as 1970-01-02 00:00:00
        // on every device, whatever its zone.
        DateTime startTime = new DateTime(1970, 1, 1);
        // AddMilliseconds throws ArgumentOutOfRangeException if the sum falls outside DateTime's
        // range, so garbage or negative-overflow server values surface as exceptions, not as odd
        // dates.
        startTime = startTime.AddMilliseconds(time);
        // ToString(format) uses the current thread culture, so custom patterns stay fixed, but any
        // names or separators it produces can differ between device locales.
        return startTime.ToString(format);
    }

    /// <summary>
    /// 判断周几 星期天0
    /// </summary>
    /// <param name="milliSeconds"></param>
    /// <returns></returns>
    public static int FormatTimeWeek(long milliSeconds)
    {
        // Same epoch conversion as FormatTime, so both functions agree on which calendar day a
        // server time falls on.
        long time = milliSeconds;
        DateTime startTime = new DateTime(1970, 1, 1);
        startTime = startTime.AddMilliseconds(time);
        // DayOfWeek counts Sunday as 0 through Saturday as 6, and this is the UTC weekday. For
        // example, 0 ms is Thursday 1970-01-01, which returns 4.
        return (int)startTime.DayOfWeek;
    }

    //随机奖励管理类
    public static RewardMgr RewardMgr { get { return Instance._RewardMgr; } }

    public static CityMgr CityMgr { get { return Instance._CityMgr; } }

    public static QuestMgr QuestMgr { get { return Instance._questMgr; } }
    //购买CV引导类
    public static PayCvMgr PayCvMgr { get { return Singleton<Game>.instance._PayCvMgr; } }

    #endregion
}
