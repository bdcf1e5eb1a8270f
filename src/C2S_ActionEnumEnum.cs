/// <summary>
/// Numeric codes that identify each client-to-server message. A request whose reply has the same
/// name in S2C_ActionEnumEnum carries the reply's number; the others take an unused number in their
/// feature's range, so no code collides with another request or with an unrelated reply.
/// </summary>
public class C2S_ActionEnumEnum
{
    
    //GameSendMsg.GetServerTime
    public static readonly int C2S_GET_SERVER_TIME = 101;
    
    //GameSendMsg.GetActivityServerTime
    public static readonly int C2S_GET_ACT_SERVER_TIME = 102;
    
    //GameSendMsg.C2SGamePing
    public static readonly int C2S_PING_ALIVE = 1001;
    
    //GameSendMsg.C2SCheckVersion
    public static readonly int C2S_CHECK_VERSION = 10000;
    
    //GameSendMsg.DeviceCodeGameLogin
    public static readonly int C2S_LOGIN = 10001;
    
    //send id loginfor sceneserver
    public static readonly int C2S_LOGIN_SERVER = 10002;
    
    //退出账号
    public static readonly int C2S_LOGOUT = 10005;
    
    //GameSendMsg.LoginGameAuth
    public static readonly int C2S_AUTH = 10010;
    
    //加载完毕
    public static readonly int C2S_LOAD_END = 10011;
    
    //GameSendMsg.C2SSwitchServer
    public static readonly int C2S_CHANGE_SERVER = 10012;
    
    //GameSendMsg.C2S_UPDATE_LANGUAGE
    public static readonly int C2S_UPDATE_LANGUAGE = 10013;
    
    //关于外部玩家请求信息
    public static readonly int C2S_GET_PLAYER_INFO = 10014;
    
    //GameSendMsg.GetKingID
    public static readonly int C2S_GET_KING_ID = 10015;
    
    //GameSendMsg.C2SGmCommon
    public static readonly int C2S_GM_COMMAND = 10016;
    
    //GameSendMsg.HeroSkillReset
    public static readonly int C2S_HERO_SKILL_RESET = 10107;
    
    //引导
    public static readonly int C2S_ADD_NEW_GUIDE = 10120;
    
    //英雄技能点升级点击查看
    public static readonly int C2S_HERO_SKILL_UP = 10121;
    
    //付费攻略点击
    public static readonly int C2S_OPEN_STRATEGY = 10122;
    
    //设置行军特殊字符
    public static readonly int C2S_SET_MARCH_ICON = 10123;
    
    //GameSendMsg.C2SPushNotification
    public static readonly int C2S_PUSH_CONTROL_SWITCH = 10124;
    
    //通知队列删除
    public static readonly int C2S_TIME_QUEUE_DELETE = 10201;
    
    //GameSendMsg.C2SReloadTimeQueueInfo
    public static readonly int C2S_RELOAD_TIME_QUEUE = 10203;
    
    //通知队列删除
    public static readonly int C2S_TIME_QUEUE_DELETE_FAKE = 10204;
    
    //通知队列时间结束
    public static readonly int C2S_TIME_QUEUE_OVER = 10205;
    
    //通知队列时间结束
    public static readonly int C2S_TIME_QUEUE_OVER_FAKE = 10206;
    
    //直接点击消除队列
    public static readonly int C2S_TIME_QUEUE_SPEED_UP = 10207;
    
    //直接点击消除队列
    public static readonly int C2S_TIME_QUEUE_SPEED_UP_FAKE = 10208;
    
    //GameSendMsg.SendC2SBuild
    public static readonly int C2S_BUILD = 10303;
    
    //发送城建相关消息
    public static readonly int C2S_UPGRADE = 10304;
    
    //GameSendMsg.SendC2SDestroy
    public static readonly int C2S_DESTROY = 10305;
    
    //跨摧毁
    public static readonly int C2S_UNLOCK_LAND = 10307;
    
    //科技解锁
    public static readonly int C2S_RESEARCH_UNLOCK = 10310;
    
    //科技升级点击查看
    public static readonly int C2S_RESEARCH_SKILL_UP = 10315;
    
    //请求改名
    public static readonly int C2S_CHANGE_NAME = 10320;
    
    //请求检测名字
    public static readonly int C2S_CHANGE_NAME_CHECK = 10321;
    
    //GameSendMsg.C2SDailyMissionRefresh
    public static readonly int C2S_DAILY_MISSION_REFRESH = 10334;
    
    //GameSendMsg.C2SDeliverMission
    public static readonly int C2S_DELIVER_MISSION = 10337;
    
    //GameSendMsg.C2SDoDailyMission
    public static readonly int C2S_DO_DAILY_MISSION = 10338;
    
    //聊天
    public static readonly int C2S_CHAT = 10350;
    
    //请求聊天记录
    public static readonly int C2S_CHAT_ALLIANCE_RECORD = 10351;
    
    //创建聊天室
    public static readonly int C2S_CHATROOM_CREATE = 10353;
    
    //查询聊天室
    public static readonly int C2S_CHATROOM_JOIN = 10354;
    
    //聊天室详情
    public static readonly int C2S_CHATROOM_MEMBER = 10357;
    
    //请求聊天室记录
    public static readonly int C2S_CHATROOM_RECORD = 10358;
    
    //退出聊天室
    public static readonly int C2S_CHATROOM_QUIT = 10359;
    
    //修改欢迎词
    public static readonly int C2S_CHATROOM_WELCOM = 10363;
    
    //聊天
    public static readonly int C2S_CHATER = 10367;
    
    //用于加载未读聊天信息
    public static readonly int C2S_CHAT_READ = 10369;
    
    //GameSendMsg.C2SItemBuy
    public static readonly int C2S_BUY_MALL = 10371;
    
    //GameSendMsg.C2SItemUSe
    public static readonly int C2S_ITEM_USE = 10372;
    
    //聊天翻译
    public static readonly int C2S_CHAT_TRANS = 10375;
    
    //聊天室操作（转让， 踢出）
    public static readonly int C2S_CHATROOM_OPERATE = 10376;
    
    //GameSendMsg.C2SBuffTimeEnd
    public static readonly int C2S_ITEM_BUFF_END = 10377;
    
    //GameSendMsg.C2SItemBuyAndUse
    public static readonly int C2S_ITEM_BUY_AND_USE = 10378;
    
    //GameSendMsg.C2SExpItemUSe
    public static readonly int C2S_AIR_ITEM_USE = 10379;
    
    //士兵治疗 1 轻伤 2 重伤  3 全部
    public static readonly int C2S_CURE = 10381;
    
    //小神同类道具使用数量统计(调试用)
    public static readonly int C2S_OPEN_ITEM_GROUP = 10383;
    
    //GameSendMsg.C2SWoundCutDownTimeEnd
    public static readonly int C2S_CURE_OUT_TIME_END = 10384;
    
    //摧毁伤兵
    public static readonly int C2S_WOUND_DESTROY = 10385;
    
    //存在自己坐标列表中
    public static readonly int C2S_TRACK_LOCAL = 10392;
    
    //GameSendMsg.C2SReloadTrackInfo
    public static readonly int C2S_RELOAD_TRACK = 10394;
    
    //添加跟踪对象
    public static readonly int C2S_TRACK = 10395;
    
    //GameSendMsg.MailSend
    public static readonly int C2S_MAIL_SEND = 10403;
    
    //GameSendMsg.MailOpen
    public static readonly int C2S_MAIL_OPEN = 10404;
    
    //GameSendMsg.MailDeleteOnce
    public static readonly int C2S_MAIL_DELETE = 10405;
    
    //GameSendMsg.MailSave
    public static readonly int C2S_MAIL_SAVE = 10407;
    
    //GameSendMsg.MailOpenAll
    public static readonly int C2S_MAIL_OPENALL = 10408;
    
    //GameSendMsg.MailDeleteAll
    public static readonly int C2S_MAIL_DElETEALL = 10409;
    
    //邮件加载更多
    public static readonly int C2S_MAIL_LOAD_MORE = 10410;
    
    //邮件搜素
    public static readonly int C2S_MAIL_SEARCH = 10412;
    
    //GameSendMsg.MailDeleteGroup
    public static readonly int C2S_MAIL_GROUPS_DELETE = 10414;
    
    //GameSendMsg.MailDeliverReward
    public static readonly int C2S_MAIL_DELIVER_REWARD = 10415;
    
    //GameSendMsg.MailShare
    public static readonly int C2S_MAIL_SHARE = 10416;
    
    //邮件分享
    public static readonly int C2S_MAIL_SHARE_OPEN = 10418;
    
    //GameSendMsg.C2S_MailJoinAlliance
    public static readonly int C2S_MAIL_ALLIANCE_JOIN = 10420;
    
    //GameSendMsg.MailInit
    public static readonly int C2S_MAIL_BOX_OPEN = 10421;
    
    //GameSendMsg.MailCancelSave
    public static readonly int C2S_MAIL_CANCEL_SAVE = 10422;
    
    //GameSendMsg.C2SLoadMoreGroup
    public static readonly int C2S_MAIL_GROUP_LOAD_MORE = 10423;
    
    //GameSendMsg.MailGroupOpen
    public static readonly int C2S_MAIL_GROUP_OPEN = 10424;
    
    //GameSendMsg.C2S_MailOpenAll2
    public static readonly int C2S_MAIL_GROUP_OPEN_ALL = 10425;
    
    //GameSendMsg.C2SMailGMInit
    public static readonly int C2S_MAIL_VIST = 10426;
    
    //GameSendMsg.C2SBookMarkInfo
    public static readonly int C2S_BOOKMARK_INFOS = 10500;
    
    //地图路径标记
    public static readonly int C2S_BOOKMARK_ADD = 10501;
    
    //GameSendMsg.C2SBookMarkEdit
    public static readonly int C2S_BOOKMARK_EDIT = 10502;
    
    //GameSendMsg.C2SBookMarkDelete
    public static readonly int C2S_BOOKMARK_DELETE = 10503;
    
    //社交
    public static readonly int C2S_FRIEND_INVITE = 10603;
    
    //GameSendMsg.C2SFriendAccept
    public static readonly int C2S_FRIEND_ACCEPT = 10605;
    
    //GameSendMsg.C2SFriendReject
    public static readonly int C2S_FRIEND_REJECT = 10607;
    
    //GameSendMsg.C2SFriendDelete
    public static readonly int C2S_FRIEND_DELETE = 10609;
    
    //GameSendMsg.C2SFriendBlock
    public static readonly int C2S_FRIEND_BLOCK = 10611;
    
    //GameSendMsg.C2SFriendUnblock
    public static readonly int C2S_FRIEND_UNBLOCK = 10613;
    
    //GameSendMsg.C2SFriendRevoke
    public static readonly int C2S_FRIEND_APPLY_DELETE = 10616;
    
    //请求领取在线奖励
    public static readonly int C2S_ONLINE_REWARD_DELIVER = 10701;
    
    //请求结束在线奖励
    public static readonly int C2S_ONLINE_REWARD_END = 10702;
    
    //vip到期的msg
    public static readonly int C2S_VIP_TIME_END = 10801;
    
    //GameSendMsg.C2STrapBuild
    public static readonly int C2S_TRAP_BUILD = 10903;
    
    //GameSendMsg.C2STrapDestroy
    public static readonly int C2S_TRAP_DESTROY = 10904;
    
    //GameSendMsg.C2SUpdateTroop
    public static readonly int C2S_UPGRADE_TROOP = 10954;
    
    //GameSendMsg.C2STroopBuild
    public static readonly int C2S_TROOP_BUILD = 10957;
    
    //摧毁部队
    public static readonly int C2S_TROOP_DESTROY = 10958;
    
    //清空
    public static readonly int C2S_CANCLE_WARSHIP = 10959;
    
    //GameSendMsg.C2SEquipmentPuton
    public static readonly int C2S_EQUIP_PUTON = 11105;
    
    //GameSendMsg.C2SEquipmentPutoff
    public static readonly int C2S_EQUIP_PUTOFF = 11106;
    
    //GameSendMsg.C2SEquipmentSwitch
    public static readonly int C2S_EQUIP_PANEL_EXCHANGE = 11107;
    
    //GameSendMsg.C2SEquipmentAdvance
    public static readonly int C2S_EQUIP_ADVANCE = 11109;
    
    //GameSendMsg.SendC2S_EQUIP_CONBINE
    public static readonly int C2S_EQUIP_CONBINE = 11110;
    
    //发送分解
    public static readonly int C2S_EQUIP_DECOMPOSE = 11111;
    
    //发送镶嵌宝石
    public static readonly int C2S_EQUIP_INLAY_GEM = 11112;
    
    //发送移除宝石
    public static readonly int C2S_EQUIP_REMOVE_GEM = 11113;
    
    //合成所有飞机零件
    public static readonly int C2S_MATERIAL_COMBINE = 11114;
    
    //发送合成宝石
    public static readonly int C2S_MATERIAL_GEM_COMBINE = 11115;
    
    //合成所有宝石
    public static readonly int C2S_MATERIAL_GEM_COMBINE_All = 11116;
    
    //许愿
    public static readonly int C2S_WISH = 11201;
    
    //GameSendMsg.C2SWishBox
    public static readonly int C2S_WISH_BOX = 11202;
    
    //GameSendMsg.C2SGetLotteryInfo
    public static readonly int C2S_WISH_INFO = 11205;
    
    //GameSendMsg.C2SUnlockLottery
    public static readonly int C2S_WISH_UNLOCK = 11206;
    
    //战术演示
    public static readonly int C2S_FIGHT_SCRIPT = 11301;
    
    //充值奖励
    public static readonly int C2S_CHARGE_INFO = 11506;
    
    //支付请求
    public static readonly int C2S_CHARGE_TEST = 11507;
    
    //支付请求
    public static readonly int C2S_GET_CHARGE_THROUGH_CARGO = 11508;
    
    //创建联盟
    public static readonly int C2S_ALLIANCE_CREATE = 12000;
    
    //加入联盟
    public static readonly int C2S_ALLIANCE_JOIN = 12001;
    
    //取消加入联盟
    public static readonly int C2S_ALLIANCE_LIST = 12003;
    
    //联盟商店
    public static readonly int C2S_ALLIANCE_BUY_MALL = 12005;
    
    //GameSendMsg.AlliancePostComment
    public static readonly int C2S_ALLIANCE_POST_COMMENT = 12010;
    
    //GameSendMsg.AllianceCommrntList
    public static readonly int C2S_ALLIANCE_COMMENT_LIST = 12022;
    
    //GameSendMsg.AllianceGetSentInvitedList
    public static readonly int C2S_ALLIANCE_INVITED_LIST = 12023;
    
    //GameSendMsg.AllianceGetApplyList
    public static readonly int C2S_ALLIANCE_APPLY_LIST = 12024;
    
    //被锁定的联盟
    public static readonly int C2S_ALLIANCE_BLOCKED_LIST = 12025;
    
    //GameSendMsg.AllianceGetMyApplyList
    public static readonly int C2S_ALLIANCE_GET_MY_APPLY = 12029;
    
    //GameSendMsg.AllianceGetInvitedMyApplyList
    public static readonly int C2S_ALLIANCE_GET_MY_INVITED = 12030;
    
    //GameSendMsg.AllianceOtherMemberInfo
    public static readonly int C2S_ALLIANCE_GET_MEMBERS = 12031;
    
    //GameSendMsg.AllianceBlockedPlayerList
    public static readonly int C2S_ALLIANCE_BLOCKED_PLAYER_LIST = 12032;
    
    //联盟中心帮助
    public static readonly int C2S_ALLIANCE_HELP_TIME = 12036;
    
    //GameSendMsg.AllianceShowOtherInfo
    public static readonly int C2S_ALLIANCE_SHOW_INFO = 12038;
    
    //GameSendMsg.AllianceStatInfo
    public static readonly int C2S_ALLIANCE_STAT_INFO = 12044;
    
    //GameSendMsg.AllianceGetEvent
    public static readonly int C2S_GET_ALLIANCE_EVENT = 12048;
    
    //联盟驻守战力成员详情
    public static readonly int C2S_ALLIANCE_MEMBER_DEFEND = 12060;
    
    //人事变动
    public static readonly int C2S_ALLIANCE_OPERATE = 12061;
    
    //获取兵种信息
    public static readonly int C2S_ALLIANCE_PART_LIST = 12062;
    
    //GameSendMsg.AllianceNoPlayerOpt
    public static readonly int C2S_ALLIANCE_PLAYER_NOT_IN_OPT = 12063;
    
    //联盟集结点资源协助
    public static readonly int C2S_ALLIANCE_TOWER_STORE_HELP = 12064;
    
    //联盟集结点资源一键领取
    public static readonly int C2S_ALLIANCE_TOWER_STORE_HELP_ALL = 12065;
    
    //获取准备中的军队数据
    public static readonly int C2S_GET_PREPARE = 12207;
    
    //全体出击
    public static readonly int C2S_CHANGE_ALL_OUT = 12208;
    
    //自动防御
    public static readonly int C2S_CHANGE_AUTO_DEFNED = 12209;
    
    //航母布阵
    public static readonly int C2S_ARRANGE_BATTLEPLANE = 14105;
    
    //洗技能
    public static readonly int C2S_RESET_AIRCRAFTCARRIER = 14112;
    
    //航母
    public static readonly int C2S_ARRANGE_AIRCRAFTCARRIER = 14118;
    
    //通过航母配置ID买航母
    public static readonly int C2S_BUY_AIRCRAFTCARRIER = 14119;
    
    //回血
    public static readonly int C2S_CURED_AIRCRAFTCARRIER = 14120;
    
    //GameSendMsg.C2SCureByMoney
    public static readonly int C2S_CURE_AIRCRAFTCARRIER_BY_MONEY = 14121;
    
    //航母培养
    public static readonly int C2S_EXCHANGE_AIRCRAFTCARRIER = 14122;
    
    //升级航母（变身）
    public static readonly int C2S_QUALITY_UP_AIRCRAFTCARRIER = 14123;
    
    //通过航母产出ID领取航母
    public static readonly int C2S_RECEIVE_AIRCRAFTCARRIER = 14124;
    
    //出售航母
    public static readonly int C2S_SELL_AIRCRAFTCARRIER = 14125;
    
    //技能升级
    public static readonly int C2S_SKILL_UP_AIRCRAFTCARRIER = 14126;
    
    //踢出联盟集结点
    public static readonly int C2S_CVP_EXPEL = 14127;
    
    //切换布阵状态
    public static readonly int C2S_FORMATION_UPDATE_STATE = 14204;
    
    //战舰
    public static readonly int C2S_ARRANGE_FORMATION_WARSHIP = 14205;
    
    //自动兵
    public static readonly int C2S_ARRANGE_AUTO_CREEPS = 14206;
    
    //发送合成飞机零件
    public static readonly int C2S_BATTLE_PLANE_COMBIM = 14305;
    
    //发送分解航母物品
    public static readonly int C2S_BATTLE_PLANE_DECOMPOSE = 14306;
    
    //飞机
    public static readonly int C2S_DELIVER_PLANE = 14307;
    
    //飞机升级
    public static readonly int C2S_LEVEL_UP_PLANE = 14308;
    
    //飞机进阶
    public static readonly int C2S_QUALITY_UP_PLANE = 14309;
    
    //GameSendMsg.C2SRemakePlane
    public static readonly int C2S_REPACK_PLANE = 14310;
    
    //出售飞机
    public static readonly int C2S_SELL_PLANE = 14311;
    
    //GameSendMsg.C2SSellChip
    public static readonly int C2S_SELL_CHIP = 14312;
    
    //世界地图相关信息
    public static readonly int C2S_LOAD_WORLD_RSSES = 20000;
    
    //请求资源信息
    public static readonly int C2S_SHOW_WORLD_RSS_INFO = 20001;
    
    //GameSendMsg.GetOtherRoleBoosts
    public static readonly int C2S_SHOW_OTHER_ATTRIBUTE = 20003;
    
    //GameSendMsg.GetOtherRoleHeroInfo
    public static readonly int C2S_SHOW_OTHER_HERO = 20004;
    
    //传送
    public static readonly int C2S_TELEPORT = 20007;
    
    //显示世界奇迹界面
    public static readonly int C2S_SHOW_WONDER = 20008;
    
    //获得所有称号信息
    public static readonly int C2S_GET_TITLES = 20009;
    
    //设置称号
    public static readonly int C2S_SET_TITLE = 20010;
    
    //离开世界
    public static readonly int C2S_OUT_WORLD = 20012;
    
    //地块分享
    public static readonly int C2S_SHARE_POINT = 20013;
    
    //集结点传送
    public static readonly int C2S_GUIDE_TELEPORT = 20014;
    
    //获取自己周围的海盗
    public static readonly int C2S_GET_RANGE_PIRATES = 20020;
    
    //判断踢出联盟集结点玩家
    public static readonly int C2S_OTHER_FORCE_TOWER_ATTR = 20030;
    
    //GameSendMsg.C2S_GET_WONDER_WAR_VIDEOS
    public static readonly int C2S_GET_WONDER_WAR_VIDEOS = 20202;
    
    //GameSendMsg.C2S_OPEN_WONDER_WAR
    public static readonly int C2S_OPEN_WONDER_WAR = 20203;
    
    //GameSendMsg.C2S_CLOSE_WONDER_WAR
    public static readonly int C2S_CLOSE_WONDER_WAR = 20204;
    
    //显示世界奇迹界面
    public static readonly int C2S_GET_WONDER_MARCHES = 20205;
    
    //联盟成员奇迹最大援军查看
    public static readonly int C2S_WONDER_MAX_REINFORCE = 20206;
    
    //GameSendMsg.EmbassyPlayerReinforces
    public static readonly int C2S_PLAYER_REINFORCES = 25003;
    
    //GameSendMsg.EmbassySendOneHome
    public static readonly int C2S_SEND_REINFORCE_HOME = 25004;
    
    //GameSendMsg.EmbassySendAllHome
    public static readonly int C2S_SEND_ALL_REINFORCES_HOME = 25005;
    
    //全部兵力总览
    public static readonly int C2S_ALLIANCE_MARCHES = 25006;
    
    //查看集结详情
    public static readonly int C2S_RALLY_MARCHES = 25008;
    
    //成员请求成为第一名
    public static readonly int C2S_PLAYER_MAX_RALLY = 25011;
    
    //GameSendMsg.C2SMarketHelpTime
    public static readonly int C2S_RSSHELP_TIME = 25013;
    
    //请求集结部队(自己)
    public static readonly int C2S_GET_RALLY_TROOPS = 25016;
    
    //请求集结起始位置(自己)
    public static readonly int C2S_GET_RALLY_ORIGIN = 25018;
    
    //行军
    public static readonly int C2S_MARCH = 25019;
    
    //行军快速回主城
    public static readonly int C2S_MARCH_GO_HOME = 25020;
    
    //取消集结
    public static readonly int C2S_MARCH_RALLY_CANCEL = 25021;
    
    //召回
    public static readonly int C2S_MARCH_RECALL = 25022;
    
    //行军加速
    public static readonly int C2S_MARCH_SPEED_UP = 25023;
    
    //取回援军
    public static readonly int C2S_SEND_WONDER_REINFORCE_HOME = 25024;
    
    //GameSendMsg.C2S_DELIVER_RESOURCE
    public static readonly int C2S_DELIVER_RESOURCE = 25025;
    
    //GameSendMsg.C2SReloadMyMarchsInfo
    public static readonly int C2S_RELOAD_MARCHES = 25026;
    
    //联盟活动详情
    public static readonly int C2S_EVENT_INFO = 26000;
    
    //GameSendMsg.C2SEventMemberPoint
    public static readonly int C2S_EVENT_MEMBER_POINT = 26001;
    
    //联盟活动记录
    public static readonly int C2S_EVENT_RECORD = 26002;
    
    //联盟活动排名
    public static readonly int C2S_EVENT_RANKING = 26003;
    
    //请求排行数据
    public static readonly int C2S_RANKING = 28300;
    
    //请求排行详情
    public static readonly int C2S_RANKING_DETAIL = 28301;
    
    //请求玩家排行信息
    public static readonly int C2S_USER_RANKING = 28302;
    
    //限时特惠购买
    public static readonly int C2S_PROMOTION_BUY = 28502;
    
    //GameSendMsg.C2SSearchAlliance
    public static readonly int C2S_SEEK_ALLIANCE = 29001;
    
    //GameSendMsg.C2SSearchPlayer
    public static readonly int C2S_SEEK_PLAYER = 29002;
    
    //GameSendMsg.C2SIsFristPeaceTime
    public static readonly int C2S_IS_FIRST_PEACE_TIME = 30001;
    
    //领取连续登陆奖励
    public static readonly int C2S_RECEIVE_CONTINUE_REWARD = 30202;
    
    //查看战报（峡谷）
    public static readonly int C2S_WONDER_SEE_SCORE = 30400;
    
    //特效
    public static readonly int C2S_ANIMATE_PANE = 30600;
    
    //GameSendMsg.C2SActiveDailyBox
    public static readonly int C2S_ANIMATE_RECEIVE = 30601;
    
    //GameSendMsg.FindResForGuide
    public static readonly int C2S_ROLE_CREATE_RSS = 30700;
    
    //GameSendMsg.C2SPointAndType
    public static readonly int C2S_PIRATE_ATTACK = 40001;
    
    //击败一个海盗，发送海盗计时结束的消息
    public static readonly int C2S_PIRATE_FINISH_CD = 40004;
    
    //在我被海盗和现实列表里面跟新了海盗的数量
    public static readonly int C2S_PIRATE_WANTED_UPDATE = 40005;
    
    //GameSendMsg.C2SPirateTime
    public static readonly int C2S_PIRATE_CD = 40008;
    
    //发送多个海盗开启保护关闭的请求
    public static readonly int C2S_PIRATES_FINISH_CDS = 40009;
    
    //领取激活码
    public static readonly int C2S_USE_SERIAL = 50100;
    
    //GameSendMsg.C2SGetBindInfo
    public static readonly int C2S_GET_BIND_ID = 50111;
    
    //GameSendMsg.C2SSendBindInfo
    public static readonly int C2S_UPDATE_BIND_ID = 50112;
    
    //请求领取全屏奖励
    public static readonly int C2S_FULL_SCREEN_REWARD = 50201;
    
    //支付请求回调
    public static readonly int C2S_CHARGE_CHECK = 50206;
    
    //更换服
    public static readonly int C2S_GET_SERVERS = 60050;
    
}
