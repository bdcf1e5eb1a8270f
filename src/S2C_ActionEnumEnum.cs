/// <summary>
/// Holds the numeric codes of server-to-client messages as public static readonly int fields, one
/// per message, from the error reply at 100 up to MAX. Codes cluster by feature in blocks, such as
/// login and session replies from 10000, alliance messages from 12000, world map from 20000 and
/// charging from 50200, with unused gaps between and inside blocks. MAX is 60051, one above the
/// highest code, 60050 for S2C_GET_SERVERS. Because the fields are readonly rather than const, they
/// cannot be used as switch case labels, so dispatch on them has to compare values with if or look
/// them up as dictionary keys.
/// </summary>
public class S2C_ActionEnumEnum
{
    
    //错误返回
    public static readonly int S2C_ERROR_CODE = 100;
    
    //获取服务器时间
    public static readonly int S2C_GET_SERVER_TIME_SERVER = 101;
    
    //获取活动时间
    public static readonly int S2C_GET_ACT_SERVER_TIME_SERVER = 102;
    
    //服务器踢掉该账号
    public static readonly int S2C_KICK = 1000;
    
    //常连
    public static readonly int S2C_PING_ALIVE = 1001;
    
    //提审版本号返回
    public static readonly int S2C_CHECK_VERSION = 10000;
    
    //请求登录(选服)返回
    public static readonly int S2C_LOGIN = 10001;
    
    //请求登陆(分服)返回
    public static readonly int S2C_LOGIN_SERVER = 10002;
    
    //创建session返回,并会返回角色信息
    public static readonly int S2C_SESSION_CREATED = 10003;
    
    //进入游戏返回
    public static readonly int S2C_ENTER_GAME = 10004;
    
    //登出
    public static readonly int S2C_LOGOUT_RESP = 10005;
    
    //请求玩家玩家信息返回
    public static readonly int S2C_PLAYER_INFO_RESP = 10006;
    
    //充值活动
    public static readonly int S2C_GET_CHARGE_ACTIVITY_RESP = 10007;
    
    //进入游戏后返回通知客户端相关信息
    public static readonly int S2C_AFTER_ENTER_GAME = 10008;
    
    //tencent无效token
    public static readonly int S2C_INVALID_TOKEN = 10009;
    
    //资源加载版本更新返回
    public static readonly int S2C_CND_VERSION = 10020;
    
    //统计上次登出后的数据
    public static readonly int S2C_DATA_COUNT_RESP = 10100;
    
    //加速返回
    public static readonly int S2C_BOOST_RESP = 10101;
    
    //战力更新返回
    public static readonly int S2C_POWER_UPDATE_RESP = 10102;
    
    //英雄等级变化返回
    public static readonly int S2C_HERO_LEVEL_RESP = 10103;
    
    //英雄经验变化返回
    public static readonly int S2C_HERO_EXP_RESP = 10104;
    
    //英雄技能点变化返回
    public static readonly int S2C_HERO_SKILL_POINT_RESP = 10105;
    
    //英雄技能更新返回
    public static readonly int S2C_HERO_SKILL_UPDATE = 10106;
    
    //英雄技能重置返回
    public static readonly int S2C_HERO_SKILL_RESET = 10107;
    
    //每日相关次数更新返回
    public static readonly int S2C_DAILY_COUNT_RESP = 10108;
    
    //整点加速返回
    public static readonly int S2C_LIMIT_BOOSTS_RESP = 10109;
    
    //击杀信息大于100进行更新
    public static readonly int S2C_KILL_CHANGE_RESP = 10110;
    
    //vip等级返回
    public static readonly int S2C_VIP_LEVEL_RESP = 10111;
    
    //VIP点数返回
    public static readonly int S2C_VIP_POINT_RESP = 10112;
    
    //VIP时间
    public static readonly int S2C_VIP_TIME_RESP = 10113;
    
    //根据类型来的整点加速
    public static readonly int S2C_TYPE_LIMIT_BOOSTS_RESP = 10114;
    
    //体力
    public static readonly int S2C_ENERGY_RESP = 10115;
    
    //头像
    public static readonly int S2C_AVATAR_CHANGE_RESP = 10116;
    
    //根据类型加速
    public static readonly int S2C_TYPE_BOOSTS_RESP = 10117;
    
    //下次聊天间隔
    public static readonly int S2C_NEXT_TALKING_TIME_CHANGE = 10118;
    
    //派送飞船变化
    public static readonly int S2C_DELIVER_SHIP_CHANGE = 10119;
    
    //队列信息返回
    public static readonly int S2C_TIME_QUEUE_INFO = 10200;
    
    //队列删除返回
    public static readonly int S2C_TIME_QUEUE_DELETE = 10201;
    
    //队列更新返回
    public static readonly int S2C_TIME_QUEUE_UPDATE = 10202;
    
    //重新加载队列信息返回
    public static readonly int S2C_RELOAD_TIME_QUEUE = 10203;
    
    //删除伪队列
    public static readonly int S2C_TIME_QUEUE_DELETE_FAKE = 10204;
    
    //主城信息返回
    public static readonly int S2C_MAIN_CITY_INFO = 10300;
    
    //建筑信息返回
    public static readonly int S2C_BUILDING_INFO = 10301;
    
    //领取城市建筑返回
    public static readonly int S2C_BUILDING_REWARD_RESP = 10302;
    
    //研发信息变更返回
    public static readonly int S2C_RESEARCH_UNLOCK_UPDATE = 10306;
    
    //研发科技更新返回
    public static readonly int S2C_RESEARCH_SKILL_UPDATE = 10308;
    
    //升级科技升级成功返回
    public static readonly int S2C_RESEARCH_SKILL_UPDATE_OPT_OK = 10309;
    
    //金币
    public static readonly int S2C_GOLD_RESP = 10311;
    
    //铀矿石
    public static readonly int S2C_URANIUM_RESP = 10312;
    
    //电力
    public static readonly int S2C_ELECTRIC_RESP = 10313;
    
    //石油
    public static readonly int S2C_OIL_RESP = 10314;
    
    //忠诚度
    public static readonly int S2C_LOYALTY_RESP = 10317;
    
    //卡片
    public static readonly int S2C_CHIP_RESP = 10318;
    
    //累计充值
    public static readonly int S2C_TOTAL_CHARGE_RESP = 10319;
    
    //改名返回
    public static readonly int S2C_CHANGE_NAME_RESP = 10320;
    
    //改名检测
    public static readonly int S2C_CHANGE_NAME_CHECK_RESP = 10321;
    
    //主线任务信息返回
    public static readonly int S2C_MAIN_MISSION_INFO = 10330;
    
    //通关主线任务返回
    public static readonly int S2C_MAIN_MISSION_RESP = 10331;
    
    //日常任务信息返回
    public static readonly int S2C_DAILY_MISSION_INFO = 10332;
    
    //完成日常任务返回
    public static readonly int S2C_DAILY_MISSION_RESP = 10333;
    
    //日常任务更新
    public static readonly int S2C_DAILY_MISSION_REFRESH_RESP = 10334;
    
    //任务奖励领取返回
    public static readonly int S2C_MISSION_REWARD_RESP = 10335;
    
    //副本任务请求返回
    public static readonly int S2C_MAIN_MISSION_REQUIRE_RESP = 10336;
    
    //聊天条数
    public static readonly int S2C_CHAT_COUNT_RESP = 10340;
    
    //聊天返回
    public static readonly int S2C_CHAT_RESP = 10350;
    
    //联盟聊天记录
    public static readonly int S2C_CHAT_ALLIANCE_RECORD_RESP = 10351;
    
    //初始化聊天室返回
    public static readonly int S2C_CHATROOM_INIT_RESP = 10352;
    
    //创建聊天室返回
    public static readonly int S2C_CHATROOM_CREATE_RESP = 10353;
    
    //加入聊天室返回
    public static readonly int S2C_CHATROOM_JOIN_RESP = 10354;
    
    //有新玩家加入聊天室
    public static readonly int S2C_CHATROOM_JOIN_NOTICE = 10355;
    
    //有玩家退出聊天室
    public static readonly int S2C_CHATROOM_DROP_NOTICE = 10356;
    
    //获取聊天室信息返回
    public static readonly int S2C_CHATROOM_MEMBER_RESP = 10357;
    
    //获取聊天室聊天记录返回
    public static readonly int S2C_CHATROOM_RECORD_RESP = 10358;
    
    //退出聊天室返回
    public static readonly int S2C_CHATROOM_QUIT_RESP = 10359;
    
    //升级降级返回
    public static readonly int S2C_CHATROOM_UPORDOWN_RESP = 10360;
    
    //被踢出聊天室通知
    public static readonly int S2C_CHATROOM_BE_OUT_NOTICE = 10361;
    
    //踢出聊天室返回
    public static readonly int S2C_CHATROOM_BE_OUT_RESP = 10362;
    
    //欢迎语返回
    public static readonly int S2C_CHATROOM_WELCOM_RESP = 10363;
    
    //返回聊天白名单
    public static readonly int S2C_CHAT_WORLD_INIT_RESP = 10364;
    
    //黑名单返回
    public static readonly int S2C_CHATROOM_BLOCK_RESP = 10365;
    
    //取消黑名单返回
    public static readonly int S2C_CHATROOM_UNBLOCK_RESP = 10366;
    
    //最后聊天
    public static readonly int S2C_CHATER_RESP = 10367;
    
    //聊天添加好友返回
    public static readonly int S2C_FRIEND_CHATE_RESP = 10368;
    
    //道具更新返回
    public static readonly int S2C_ITEM_UPDATE_RESP = 10370;
    
    //购买道具返回
    public static readonly int S2C_BUY_MALL_RESP = 10371;
    
    //使用道具返回
    public static readonly int S2C_ITEM_USE_RESP = 10372;
    
    //计划任务检测返回
    public static readonly int S2C_GET_REWARD = 10373;
    
    //刷新道具信息
    public static readonly int S2C_ITEM_REFRESH_RESP = 10374;
    
    //受伤返回
    public static readonly int S2C_WOUND = 10380;
    
    //治疗返回
    public static readonly int S2C_CURE = 10381;
    
    //超时返回
    public static readonly int S2C_CURE_OUT_TIME_UPDATE = 10382;
    
    //注视返回
    public static readonly int S2C_WATCH_RESP = 10390;
    
    //追踪更新返回
    public static readonly int S2C_TRACK_UPDATE_RESP = 10391;
    
    //本地追踪
    public static readonly int S2C_TRACK_LOCAL_RESP = 10392;
    
    //移除提示返回
    public static readonly int S2C_WATCH_HINT_REMOVE = 10393;
    
    //追踪信息重载返回
    public static readonly int S2C_RELOAD_TRACK = 10394;
    
    //请求邮件信息返回
    public static readonly int S2C_MAIL = 10400;
    
    //更新邮件状态返回
    public static readonly int S2C_MAIL_UPDATE_INFO = 10401;
    
    //新邮件返回
    public static readonly int S2C_MAIL_NEW_INFO = 10402;
    
    //发送邮件返回
    public static readonly int S2C_MAIL_SEND_RESP = 10403;
    
    //查看邮件返回
    public static readonly int S2C_MAIL_OPEN_RESP = 10404;
    
    //删除邮件返回
    public static readonly int S2C_MAIL_DELETE_RESP = 10405;
    
    //邮件模块开启初始化请求返回
    public static readonly int S2C_MAIL_INIT = 10406;
    
    //保存邮件返回
    public static readonly int S2C_MAIL_SAVE_RESP = 10407;
    
    //查看一键查看邮件返回
    public static readonly int S2C_MAIL_OPENALL_RESP = 10408;
    
    //删除一键删除邮件返回
    public static readonly int S2C_MAIL_DElETEALL_RESP = 10409;
    
    //查看更多邮件返回
    public static readonly int S2C_MAIL_LOAD_MORE_RESP = 10410;
    
    //联系人返回
    public static readonly int S2C_MAIL_LINKMAN = 10411;
    
    //邮件搜索返回
    public static readonly int S2C_MAIL_SEARCH_RESP = 10412;
    
    //邮件分组返回
    public static readonly int S2C_MAIL_GROUP = 10413;
    
    //删除分组邮件返回
    public static readonly int S2C_MAIL_GROUPS_DELETE_RESP = 10414;
    
    //检测是否有快递邮件
    public static readonly int S2C_MAIL_DELIVER_REWARD_RESP = 10415;
    
    //邮件分享返回
    public static readonly int S2C_MAIL_SHARE_RESP = 10416;
    
    //邮件分组标记已读返回
    public static readonly int S2C_MAIL_LOAD_GROUP_RESP = 10417;
    
    //是否有分享邮件
    public static readonly int S2C_MAIL_SHARE_OPEN_RESP = 10418;
    
    //线上邮件同组数量
    public static readonly int S2C_MAIL_GROUP_NUM = 10419;
    
    //书签信息返回
    public static readonly int S2C_BOOKMARK_INFOS = 10500;
    
    //添加书签返回
    public static readonly int S2C_BOOKMARK_ADD_RESP = 10501;
    
    //编辑书签返回
    public static readonly int S2C_BOOKMARK_EDIT_RESP = 10502;
    
    //删除书签返回
    public static readonly int S2C_BOOKMARK_DELETE_RESP = 10503;
    
    //请求对战记录返回
    public static readonly int S2C_FRIEND_RECORD_RESP = 10504;
    
    //好友信息返回
    public static readonly int S2C_FRIEND_INFOS = 10600;
    
    //好友在线推送
    public static readonly int S2C_FRIEND_ONLINE = 10601;
    
    //好友离线推送
    public static readonly int S2C_FRIEND_OFFLINE = 10602;
    
    //好友邀请返回
    public static readonly int S2C_FRIEND_INVITE_RESP = 10603;
    
    //好友邀请推送
    public static readonly int S2C_FRIEND_INVITE_NOTICE = 10604;
    
    //好友接受返回
    public static readonly int S2C_FRIEND_ACCEPT_RESP = 10605;
    
    //好友接受推送
    public static readonly int S2C_FRIEND_ACCEPT_NOTICE = 10606;
    
    //好友拒绝返回
    public static readonly int S2C_FRIEND_REJECT_RESP = 10607;
    
    //好友拒绝推送
    public static readonly int S2C_FRIEND_REJECT_NOTICE = 10608;
    
    //好友删除返回
    public static readonly int S2C_FRIEND_DELETE_RESP = 10609;
    
    //好友删除推送
    public static readonly int S2C_FRIEND_DELETE_NOTICE = 10610;
    
    //好友黑名单返回
    public static readonly int S2C_FRIEND_BLOCK_RESP = 10611;
    
    //好友黑名单推送
    public static readonly int S2C_FRIEND_BLOCK_NOTICE = 10612;
    
    //好友取消黑名单返回
    public static readonly int S2C_FRIEND_UNBLOCK_RESP = 10613;
    
    //好友改名推送
    public static readonly int S2C_FRIEND_CHANGENAME_NOTICE = 10614;
    
    //好友战力变化
    public static readonly int S2C_FRIEND_POWERCHANGE_NOTICE = 10615;
    
    //清空申请返回
    public static readonly int S2C_FRIEND_APPLY_DELETE_RESP = 10616;
    
    //在线奖励信息返回
    public static readonly int S2C_ONLINE_REWARD_INFO = 10700;
    
    //发放在线奖励返回
    public static readonly int S2C_ONLINE_REWARD_DELIVER_RESP = 10701;
    
    //vip到期
    public static readonly int S2C_VIP_TIME_END_RESP = 10801;
    
    //城墙等级相关信息返回
    public static readonly int S2C_WALL_INFO = 10900;
    
    //陷阱信息返回
    public static readonly int S2C_TRAP_INFO = 10901;
    
    //陷阱数量返回
    public static readonly int S2C_TRAP_REALCOUNT = 10902;
    
    //某一单位数量返回
    public static readonly int S2C_TROOP = 10950;
    
    //兵种信息返回
    public static readonly int S2C_TROOP_INFO = 10951;
    
    //兵种数量返回
    public static readonly int S2C_TROOP_REALCOUNT = 10952;
    
    //兵种训练返回
    public static readonly int S2C_TROOP_TRAINED = 10953;
    
    //兵种升级返回
    public static readonly int S2C_UPGRADE_TROOP = 10954;
    
    //所有兵种统计信息
    public static readonly int S2C_TROOP_INFOS = 10955;
    
    //航母改造结束返回
    public static readonly int S2C_SHIP_UP_REALCOUNT = 10956;
    
    //装备信息返回
    public static readonly int S2C_ROLE_EQUIP = 11101;
    
    //装备增加返回
    public static readonly int S2C_EQUIP_ADD = 11102;
    
    //装备更新返回
    public static readonly int S2C_EQUIP_UPDATE = 11103;
    
    //装备删除返回
    public static readonly int S2C_EQUIP_DELETE = 11104;
    
    //装备穿上返回
    public static readonly int S2C_EQUIP_PUTON_RESP = 11105;
    
    //装备脱下返回
    public static readonly int S2C_EQUIP_PUTOFF_RESP = 11106;
    
    //装备面板装备交换返回
    public static readonly int S2C_EQUIP_PANEL_EXCHANGE_RESP = 11107;
    
    //开启一个新的装备格子
    public static readonly int S2C_EQUIP_OPEN_GRID = 11108;
    
    //许愿信息返回
    public static readonly int S2C_WISH_RESP = 11201;
    
    //许愿结果返回
    public static readonly int S2C_WISH_BOX_RESP = 11202;
    
    //许愿转盘信息
    public static readonly int S2C_WISH_TUNTABLE_INFO = 11203;
    
    //许愿盒子信息
    public static readonly int S2C_WISH_BOX_INFO = 11204;
    
    //战斗剧本返回
    public static readonly int S2C_FIGHT_SCRIPT = 11301;
    
    //战斗剧本帧操作返回
    public static readonly int S2C_FIGHT_SCRIPT_ID = 11302;
    
    //联盟补助返回
    public static readonly int S2C_GET_PAY_CHEST_BY_LEVEL_RESP = 11501;
    
    //每日礼包
    public static readonly int S2C_CHARGE_REWARD_RESP = 11502;
    
    //蛋糕车
    public static readonly int S2C_CHARGE_THROUGH_CARGO = 11503;
    
    //充值记录
    public static readonly int S2C_ROLE_CHARGE_COUNTS_UPDATE = 11504;
    
    //单笔充值记录
    public static readonly int S2C_CHARGE_COUNT_UPDATE = 11505;
    
    //创建联盟返回
    public static readonly int S2C_ALLIANCE_CREATE_RESP = 12000;
    
    //加入联盟返回
    public static readonly int S2C_ALLIANCE_JOIN_RESP = 12001;
    
    //离开联盟返回
    public static readonly int S2C_ALLIANCE_LEAVE_RESP = 12002;
    
    //联盟列表返回
    public static readonly int S2C_ALLIANCE_LIST_RESP = 12003;
    
    //检测联盟名称返回
    public static readonly int S2C_ALLIANCE_CHECK_NAME_RESP = 12004;
    
    //联盟商店购买返回
    public static readonly int S2C_ALLIANCE_BUY_MALL = 12005;
    
    //通知联盟成员
    public static readonly int S2C_ALLIANCE_NOTICE_MEMBER = 12006;
    
    //联盟通知移除(加入者/被踢者)
    public static readonly int S2C_ALLIANCE_NOTICE_MEMBER_DEL = 12007;
    
    //首次进入联盟领取奖励
    public static readonly int S2C_ALLIANCE_FIRST_ENTER_REWARD = 12008;
    
    //通知增加留言
    public static readonly int S2C_ALLIANCE_COMMENT_ADD = 12009;
    
    //发表留言
    public static readonly int S2C_ALLIANCE_POST_COMMENT_RESP = 12010;
    
    //初始化联盟界面
    public static readonly int S2C_ALLIANCE_INIT_RESP = 12011;
    
    //通知创建、加入、离开联盟操作
    public static readonly int S2C_ALLIANCE_OPT_RESP = 12012;
    
    //通知解散联盟操作
    public static readonly int S2C_ALLIANCE_DISMISS_RESP = 12013;
    
    //联盟通知踢出联盟
    public static readonly int S2C_ALLIANCE_NOTICE_KICK_MEMBER = 12014;
    
    //联盟修改名称通知
    public static readonly int S2C_ALLIANCE_NOTICE_CHANGE_NAME = 12015;
    
    //联盟通知修改标记
    public static readonly int S2C_ALLIANCE_NOTICE_CHANGE_SYMBOL = 12016;
    
    //联盟通知修改颜色
    public static readonly int S2C_ALLIANCE_NOTICE_CHANGE_COLOR = 12017;
    
    //联盟更改盟主通知
    public static readonly int S2C_ALLIANCE_NOTICE_CHANGE_LEADER = 12018;
    
    //联盟通知修改申请条件
    public static readonly int S2C_ALLIANCE_NOTICE_CHANGE_RECRUIT = 12019;
    
    //联盟通知修改简介
    public static readonly int S2C_ALLIANCE_NOTICE_CHANGE_DESC = 12020;
    
    //邀请加入小退提示
    public static readonly int S2C_ALLIANCE_NOTICE_ADD_INVITE_2_MANAGER = 12021;
    
    //联盟留言列表返回
    public static readonly int S2C_ALLIANCE_COMMENT_LIST_RESP = 12022;
    
    //联盟邀请列表返回
    public static readonly int S2C_ALLIANCE_INVITED_LIST_RESP = 12023;
    
    //联盟申请列表返回
    public static readonly int S2C_ALLIANCE_APPLY_LIST_RESP = 12024;
    
    //联盟屏蔽列表返回
    public static readonly int S2C_ALLIANCE_BLOCKED_LIST_RESP = 12025;
    
    //通知修改权限
    public static readonly int S2C_ALLIANCE_NOTICE_CHANGE_RANK = 12026;
    
    //联盟推送有人申请
    public static readonly int S2C_ALLIANCE_NOTICE_APPLY_RESP = 12027;
    
    //联盟推送为批准
    public static readonly int S2C_ALLIANCE_NOTICE_APPLY_SUCCESS = 12028;
    
    //获取申请列表
    public static readonly int S2C_ALLIANCE_GET_MY_APPLY_RESP = 12029;
    
    //获取邀请列表
    public static readonly int S2C_ALLIANCE_GET_MY_INVITED_RESP = 12030;
    
    //联盟成员返回
    public static readonly int S2C_ALLIANCE_GET_MEMBERS_RESP = 12031;
    
    //联盟禁用列表返回
    public static readonly int S2C_ALLIANCE_BLOCKED_PLAYER_LIST_RESP = 12032;
    
    //发送联盟邀请
    public static readonly int S2C_ALLIANCE_MY_INVITE_SENT_COUNT_RESP = 12033;
    
    //非盟友操作
    public static readonly int S2C_ALLIANCE_NOT_IN_PLAYER_OPT_RESP = 12034;
    
    //有人请求帮助
    public static readonly int S2C_ALLIANCE_NOTICE_NEW_HELP_RESP = 12035;
    
    //所有成员加速时间通知
    public static readonly int S2C_ALLIANCE_HELP_TIME_RESP = 12036;
    
    //联盟通知删除队列
    public static readonly int S2C_ALLIANCE_NOTICE_DEL_TIME_QUEUE_RESP = 12037;
    
    //查看联盟相关信息
    public static readonly int S2C_ALLIANCE_SHOW_INFO_RESP = 12038;
    
    //联盟成员随机经验
    public static readonly int S2C_ALLIANCE_EXP_CHANGE_RESP = 12039;
    
    //联盟成员等级变化
    public static readonly int S2C_ALLIANCE_LEVEL_CHANGE_RESP = 12040;
    
    //有人赠送礼物推送
    public static readonly int S2C_ALLIANCE_NOTICE_NEW_GIFT = 12041;
    
    //通知联盟改名
    public static readonly int S2C_ALLIANCE_MEMBER_CHANGENAME_NOTICE = 12042;
    
    //联盟统计发生变化
    public static readonly int S2C_ALLIANCE_NOTICE_STATISTICS_CHANGE = 12043;
    
    //返回联盟统计信息
    public static readonly int S2C_ALLIANCE_STAT_INFO_RESP = 12044;
    
    //联盟增加加速次数
    public static readonly int S2C_ALLIANCE_NOTICE_HELP_NUM_ADD = 12045;
    
    //联盟申请数
    public static readonly int S2C_ALLIANCE_NOTICE_APPLY_COUNT = 12046;
    
    //联盟集结开启战斗
    public static readonly int S2C_ALLIANCE_NOTICE_RALLY = 12047;
    
    //联盟事件通知
    public static readonly int S2C_GET_ALLIANCE_EVENT = 12048;
    
    //联盟成员头像变化
    public static readonly int S2C_ALLIANCE_MEMBER_CHANGEAVATER_NOTICE = 12049;
    
    //联盟成员战斗力变化
    public static readonly int S2C_ALLIANCE_MEMBER_CHANGEPOINT_NOTICE = 12050;
    
    //盟主要塞战斗力变化
    public static readonly int S2C_ALLIANCE_TOWER_CHANGEPOINT_NOTICE = 12051;
    
    //通知联盟公告未读数
    public static readonly int S2C_ALLIANCE_COMMENT_NUM = 12052;
    
    //联盟要塞预备队
    public static readonly int S2C_ALLIANCE_NOTICE_TOWER_STORE = 12053;
    
    //联盟要塞帮助预备队
    public static readonly int S2C_ALLIANCE_NOTICE_TOWER_STORE_HELP = 12054;
    
    //联盟要塞移除预备队
    public static readonly int S2C_ALLIANCE_NOTICE_REMOVE_TOWER_STORE = 12055;
    
    //获取联盟成员列表返回
    public static readonly int S2C_ALLIANCE_MEMBER_LIST = 12056;
    
    //获取联盟礼物列表返回
    public static readonly int S2C_ALLIANCE_GIFT_LIST = 12057;
    
    //获取联盟帮助列表返回
    public static readonly int S2C_ALLIANCE_HELP_LIST = 12058;
    
    //获取联盟要塞列表返回
    public static readonly int S2C_ALLIANCE_TOWER_LIST = 12059;
    
    //航母支援返回
    public static readonly int S2C_REINFORCEMENTS = 12205;
    
    //本地防守发生变化
    public static readonly int S2C_DEFEND_UPDATE = 12206;
    
    //航母准备返回
    public static readonly int S2C_GET_PREPARE = 12207;
    
    //全军出击设定
    public static readonly int S2C_CHANGE_ALL_OUT = 12208;
    
    //全军出击次数改变
    public static readonly int S2C_CHANGE_AUTO_DEFNED = 12209;
    
    //全体集结返回
    public static readonly int S2C_UPDATE_ALL_RALLY = 12210;
    
    //航母集结改变
    public static readonly int S2C_UPDATE_RALLY = 12211;
    
    //敌人到达
    public static readonly int S2C_CHANGE_IS_ATTACK = 12212;
    
    //聊天信息返回
    public static readonly int S2C_MESSAGE = 13000;
    
    //联盟成员上线化
    public static readonly int S2C_ALLIANCE_NOTICE_ONLINE = 13001;
    
    //联盟成员下线
    public static readonly int S2C_ALLIANCE_NOTICE_OFFLINE = 13002;
    
    //航母信息返回
    public static readonly int S2C_ROLE_AIRCRAFTCARRIER = 14101;
    
    //航母信息更新返回
    public static readonly int S2C_AIRCRAFTCARRIER_UPDATE = 14102;
    
    //航母添加返回
    public static readonly int S2C_ADD_AIRCRAFTCARRIER_RESP = 14103;
    
    //航母删除返回
    public static readonly int S2C_DELETE_AIRCRAFTCARRIER_RESP = 14104;
    
    //航母分配战机返回
    public static readonly int S2C_ARRANGE_BATTLEPLANE_RESP = 14105;
    
    //航母战机撤回返回
    public static readonly int S2C_ARRANGE_BATTLEPLANE_CANCEL_RESP = 14106;
    
    //航母指挥经验更新返回
    public static readonly int S2C_AIRCRAFTCARRIER_EXP_RESP = 14107;
    
    //航母指挥等级返回
    public static readonly int S2C_AIRCRAFTCARRIER_LEVEL_RESP = 14108;
    
    //航母技能点返回
    public static readonly int S2C_AIRCRAFTCARRIER_SKILL_POINT_RESP = 14109;
    
    //航母指挥技能更新返回
    public static readonly int S2C_AIRCRAFTCARRIER_SKILL_RESP = 14110;
    
    //航母状态发生变化
    public static readonly int S2C_AIRCRAFTCARRIER_STATE_UPDATE = 14111;
    
    //航母重置返回
    public static readonly int S2C_RESET_AIRCRAFTCARRIER_RESP = 14112;
    
    //航母血量恢复
    public static readonly int S2C_AIRCRAFTCARRIER_HP_UPDATE = 14113;
    
    //派送航母
    public static readonly int S2C_AIRCRAFTCARRIER_DELIVER = 14114;
    
    //购买航母改造时间
    public static readonly int S2C_BUY_UP_TIME_UPDATE = 14115;
    
    //航母升级开启状态
    public static readonly int S2C_AIRCRAFTCARRIER_UP_INIT = 14116;
    
    //航母改造通知
    public static readonly int S2C_AIRCRAFTCARRIER_UP_UPDATE = 14117;
    
    //指挥大调整返回
    public static readonly int S2C_FORMATION_UPDATE = 14202;
    
    //解锁阵法
    public static readonly int S2C_FORMATION_UNLOCK = 14203;
    
    //阵法状态发生变化
    public static readonly int S2C_FORMATION_UPDATE_STATE = 14204;
    
    //获得一个新战机通知
    public static readonly int S2C_BATTLE_PLANE_ADD = 14301;
    
    //销毁战机
    public static readonly int S2C_BATTLE_PLANE_DELETE = 14302;
    
    //战机升级
    public static readonly int S2C_BATTLE_PLANE_UPDATE = 14303;
    
    //航母战机变化通知
    public static readonly int S2C_PLANE_AIRCRAFTCARRIER_REFRESH = 14304;
    
    //战机领取(ClientRoleInfo.planeInfo): the reply of C2S_DELIVER_PLANE, and the plane made on the plane queue
    public static readonly int S2C_DELIVER_PLANE = 14307;
    
    //加载周边信息
    public static readonly int S2C_LOAD_WORLD_RSSES = 20000;
    
    //查看世界资源和野蛮人信息
    public static readonly int S2C_SHOW_WORLD_RSS_INFO = 20001;
    
    //查看世界城市信息
    public static readonly int S2C_SHOW_WORLD_CITY_INFO = 20002;
    
    //查看其他玩家属性
    public static readonly int S2C_SHOW_OTHER_ATTRIBUTE = 20003;
    
    //查看其他玩家英雄信息
    public static readonly int S2C_SHOW_OTHER_HERO = 20004;
    
    //资源刷新通知
    public static readonly int S2C_RSS_CHANGED = 20005;
    
    //通知移除资源
    public static readonly int S2C_REMOVE_RSS = 20006;
    
    //传送已经完成
    public static readonly int S2C_TELEPORT = 20007;
    
    //查看世界奇迹信息
    public static readonly int S2C_SHOW_WONDER = 20008;
    
    //请求称号信息返回
    public static readonly int S2C_GET_TITLES = 20009;
    
    //修改称号返回
    public static readonly int S2C_SET_TITLE = 20010;
    
    //我是新国王返回
    public static readonly int S2C_CHANGE_KING = 20011;
    
    //获取周围海盗返回
    public static readonly int S2C_GET_RANGE_PIRATES = 20020;
    
    //查看旗子属性返回
    public static readonly int S2C_OTHER_FORCE_TOWER_ATTR = 20030;
    
    //通知城市主建筑转端
    public static readonly int S2C_CITY_POINT_CHANGE = 20100;
    
    //世界进程中战争移动
    public static readonly int S2C_LOAD_WORLD_MARCH = 20101;
    
    //查看国王ID
    public static readonly int S2C_KING_ID = 20102;
    
    //立刻Home
    public static readonly int S2C_TELEPORT_HOME = 20103;
    
    //加载世界奇迹进程
    public static readonly int S2C_WONDER_WAR_MARCH = 20200;
    
    //世界奇迹战斗结束
    public static readonly int S2C_WONDER_WAR = 20201;
    
    //奇迹战争回放列表
    public static readonly int S2C_GET_WONDER_WAR_VIDEOS = 20202;
    
    //流沙要塞迁移
    public static readonly int S2C_TOWER_CHAGE = 20210;
    
    //查看流沙要塞详细信息
    public static readonly int S2C_MINWONDER_INFOS = 20211;
    
    //加载所有进程
    public static readonly int S2C_PLAYER_MARCHES = 25000;
    
    //通知航母进度
    public static readonly int S2C_PLAYER_MARCHE_CHANGE = 25001;
    
    //加载我的援军容量返回
    public static readonly int S2C_PLAYER_MAX_REINFORCE = 25002;
    
    //加载我的援军
    public static readonly int S2C_PLAYER_REINFORCES = 25003;
    
    //部队返回
    public static readonly int S2C_SEND_REINFORCE_HOME = 25004;
    
    //全军返回Home
    public static readonly int S2C_SEND_ALL_REINFORCES_HOME = 25005;
    
    //联盟行军列表返回
    public static readonly int S2C_ALLIANCE_MARCHES = 25006;
    
    //解锁集结航母返回
    public static readonly int S2C_UNLOCK_RALLY_JOIN = 25007;
    
    //我的集结行军列表返回
    public static readonly int S2C_RALLY_MARCHES = 25008;
    
    //集结进攻开始
    public static readonly int S2C_CITY_BEGIN_ATTACK = 25009;
    
    //被集结目标发生变化
    public static readonly int S2C_CITY_END_ATTACK = 25010;
    
    //集结容量返回
    public static readonly int S2C_PLAYER_MAX_RALLY = 25011;
    
    //集结容量刷新返回
    public static readonly int S2C_REFRESH_PLAYER_MAX_RALLY = 25012;
    
    //资源援助流转返回
    public static readonly int S2C_RSSHELP_TIME = 25013;
    
    //通知当前玩家
    public static readonly int S2C_NOTICE_ALL = 25014;
    
    //获取世界奇迹列表返回
    public static readonly int S2C_WONDER_MARCHES = 25015;
    
    //获取集结队信息
    public static readonly int S2C_GET_RALLY_TROOPS = 25016;
    
    //获取增援军信息
    public static readonly int S2C_DEFEND_WARSHIP_INFOMATION = 25017;
    
    //航母origin信息
    public static readonly int S2C_GET_RALLY_ORIGIN = 25018;
    
    //请求提示信息返回
    public static readonly int S2C_EVENT_INFO = 26000;
    
    //时停活动军贡返回
    public static readonly int S2C_EVENT_MEMBER_POINT = 26001;
    
    //活动记录
    public static readonly int S2C_EVENT_RECORD = 26002;
    
    //活动排行榜
    public static readonly int S2C_EVENT_RANKING = 26003;
    
    //发送奖励返回
    public static readonly int S2C_EVENT_REWARDS = 26004;
    
    //查询开服天数
    public static readonly int S2C_SERVER_OPEN_DAYS = 26100;
    
    //更新称号
    public static readonly int S2C_UPDATE_TITLE = 26110;
    
    //文字排名版
    public static readonly int S2C_RANKING = 28300;
    
    //查看排行榜详情
    public static readonly int S2C_RANKING_DETAIL = 28301;
    
    //查看我的排名
    public static readonly int S2C_USER_RANKING = 28302;
    
    //解锁副本返回
    public static readonly int S2C_UNLOCK_COPY_UPDATE = 28401;
    
    //解锁副本实例返回
    public static readonly int S2C_UNLOCK_INSTANCE_UPDATE = 28402;
    
    //查看我的促销
    public static readonly int S2C_PROMOTION = 28501;
    
    //查看购买月卡
    public static readonly int S2C_BUYED_MONTHCARDS = 28520;
    
    //远程搜索返回
    public static readonly int S2C_SEEK_PLAYER_INFO_RESP = 29000;
    
    //远程搜索盟邦返回
    public static readonly int S2C_SEEK_ALLIANCE = 29001;
    
    //再联盟阵地下通知客户端开始进入和平期倒计时
    public static readonly int S2C_IS_FIRST_PEACE_TIME = 30001;
    
    //游戏数值更新返回
    public static readonly int S2C_VERSION_UPDATE = 30100;
    
    //连续奖励信息返回
    public static readonly int S2C_CONTINUE_REWARD_INFO = 30200;
    
    //领取连续奖励返回
    public static readonly int S2C_CONTINUE_REWARD_REWARD = 30201;
    
    //关闭活动
    public static readonly int S2C_VERSION_CLOSE_ACTIVE = 30300;
    
    //查看首节点目的地详细信息
    public static readonly int S2C_WONDER_SEE_SCORE = 30400;
    
    //资源动画变化
    public static readonly int S2C_ANIMATE_PANE = 30600;
    
    //领取动画
    public static readonly int S2C_ANIMATE_RECEIVE = 30601;
    
    //动画计算单人
    public static readonly int S2C_ANIMATE_SINGLE = 30602;
    
    //玩家新建资源点信息返回
    public static readonly int S2C_ROLE_CREATE_RSS = 30700;
    
    //海盗战场信息返回
    public static readonly int S2C_PIRATE_ATTACK = 40001;
    
    //获取指定海盗城市信息返回
    public static readonly int S2C_GET_ALL_PIRATE_CD = 40002;
    
    //获取指定海盗城市信息返回
    public static readonly int S2C_GET_PIRATE_CD = 40003;
    
    //获取下一座城市信息返回
    public static readonly int S2C_PIRATE_FINISH_CD = 40004;
    
    //海盗悬赏信息变化
    public static readonly int S2C_PIRATE_WANTED_UPDATE = 40005;
    
    //悬赏海盗列表信息返回
    public static readonly int S2C_PIRATE_WANTED_ALL = 40006;
    
    //获取坐标点下奖励
    public static readonly int S2C_PIRATE_CITY_REWARDS = 40007;
    
    //补偿
    public static readonly int S2C_USE_SERIAL = 50100;
    
    //补偿邮件
    public static readonly int S2C_USE_SERIAL_BY_MAIL = 50101;
    
    //接受推荐ID
    public static readonly int S2C_GET_BIND_ID = 50111;
    
    //补偿信息 锁屏
    public static readonly int S2C_FULL_SCREEN_REWARD = 50201;
    
    //倒计时信息更新
    public static readonly int S2C_CHARGE_TIME = 50202;
    
    //倒计时信息初始化
    public static readonly int S2C_CHARGE_TIME_INIT = 50203;
    
    //充值请求返回
    public static readonly int S2C_CHARGE_PAY = 50204;
    
    //充值发奖
    public static readonly int S2C_CHARGE_PAY_REWARD = 50205;
    
    //充值码
    public static readonly int S2C_CHARGE_CHECK = 50206;
    
    //请求服务器信息
    public static readonly int S2C_GET_SERVERS = 60050;
    
    //S2C最大默认
    public static readonly int MAX = 60051;
    
}
