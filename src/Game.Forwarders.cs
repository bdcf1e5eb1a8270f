/*
 * Relays server-to-client (S2C), client-side (C2C) and local notifications from static entry
 * points to delegate fields on the Game singleton instance. Each method reads Instance, tests one
 * delegate against null and, when something is subscribed, invokes it, usually with its arguments
 * unchanged. When nothing is subscribed, the notification is dropped and nothing here keeps it for
 * later. The quest forwarders first push incoming data into QuestMgr, so quest state changes even
 * with no listener. LoginGameServer picks a login IP from a '|'-separated string and stores it and
 * the port in GameIpConfig before notifying.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using net_pb;


/// <summary>
/// S2C 类型的监听回调执行器
/// </summary>
public partial class Game : Singleton<Game>
{
    /// <summary>
    /// 其他联盟成员
    /// </summary>
    public static void S2COtherAllianceMemberInfo(S2CAllianceMemberList ays)
    {
         // The null test is required because invoking a delegate field with no subscribers throws
         // NullReferenceException. This method keeps no copy of the list, so a list that arrives
         // before anyone subscribes is never replayed.
         if(Instance.OtherAllianceMemberInfo != null)
         {
            Instance.OtherAllianceMemberInfo(ays);
         }
    }

    /// <summary>
    /// 其他同盟信息
    /// </summary>
    public static void S2COtherAllianceInfo(PBAlliance ays)
    {        
        // The guard-then-invoke shape here is repeated by every forwarder in the class. Only the
        // delegate field and the argument type change from one to the next.
        if (Instance.OtherAllianceInfo != null)
        {
            Instance.OtherAllianceInfo(ays);
        }
    }

    /// <summary>
    /// 其他玩家英雄数据
    /// </summary>
    public static void S2COtherRoleHeroInfo(S2CHeroInfo ays)
    {
        // If a subscriber throws, the exception leaves this static method and reaches whoever
        // dispatched the message. Subscribers later in the delegate's invocation list are then not
        // called.
        if (Instance.OtherRoleHeroInfo != null)
        {
            Instance.OtherRoleHeroInfo(ays);
        }
    }

    /// <summary>
    /// 称号
    /// </summary>
    public static void S2CSetTitleSuccess(int titleId)
    {
        // The titleId is forwarded without any range or existence check, so validating it is left
        // to the subscribers.
        if (Instance.SetTitleSuccess != null)
        {
            Instance.SetTitleSuccess(titleId);
        }
    }
    /// <summary>
    /// Forwards the S2CTitles message to GetTitleInfo subscribers and does nothing when none are
    /// attached.
    /// </summary>
    public static void S2CGetTitleInfo(S2CTitles titleInfo)
    {
        if (Instance.GetTitleInfo != null)
        {
            Instance.GetTitleInfo(titleInfo);
        }
    }

    /// <summary>
    /// 半神之力名人堂
    /// </summary>
    public static void S2CMiracleNameList()
    {
        // The field is reached through the qualified Game.Instance rather than plain Instance.
        // Inside Game both name the same static member, so the behaviour matches the other
        // forwarders. The event carries no data.
        if (Game.Instance.OnMiracleTitleListEvt != null)
        {
            Game.Instance.OnMiracleTitleListEvt();
        }
    }

    /// <summary>
    /// 其它玩家数值信息
    /// </summary>
    public static void S2COtherRoleDateInfo(S2COtherAttbrInfo otherInfo)
    {
        if (Instance.OtherRoleDateInfo != null)
        {
            Instance.OtherRoleDateInfo(otherInfo);
        }
    }


    /// <summary>
    /// 从瞭望塔返回刷新瞭望塔派遣列表
    /// </summary>
    public static void S2COnReloadWatchTower()
    {
        // The reload signal carries no payload, so any data a listener needs must come from
        // somewhere other than this call.
        if (Instance.OnReloadWatchTowerEvt != null)
        {
            Instance.OnReloadWatchTowerEvt();
        }
    }

    /// <summary>
    /// 瞭望塔更新信息
    /// </summary>
    public static void S2CUpdateWatchTowerInfoList(S2CWatchInfo watch)
    {
        // The S2CWatchInfo reaches only OnUpdateWatchTowerInfoListEvt subscribers here.
        if (Instance.OnUpdateWatchTowerInfoListEvt != null)
        {
            Instance.OnUpdateWatchTowerInfoListEvt(watch);
        }
    }

    /// <summary>
    /// 添加新瞭望塔任务
    /// </summary>
    public static void OnWathTowerInfoTriggerSt()
    {
        if (Instance.OnWathTowerInfoTriggerEvt != null)
        {
            Instance.OnWathTowerInfoTriggerEvt();
        }
    }

    /// <summary>
    /// 尝试分配坑
    /// </summary>
    public static void OnDoWatchTowerInfoRm(S2CWatchInfo watch)
    {
        // This forwarder takes the same S2CWatchInfo type as S2CUpdateWatchTowerInfoList but
        // raises a different delegate. Subscribers of one are therefore not told about the other.
        if (Instance.OnWatchTowerInfoRmEvt != null)
        {
            Instance.OnWatchTowerInfoRmEvt(watch);
        }
    }

    //充值

    /// <summary>
    /// 限时活动礼包购买返回
    /// </summary>
    public static void OnGotPayChest(S2CGotPayChest say)
    {

        // Only the single S2CGotPayChest message goes through PayChestInfo. The list form,
        // S2CGotPayChestList, is forwarded by S2CPayChestByLevelResp instead.
        if (Instance.PayChestInfo != null)
        {
            Instance.PayChestInfo(say);
        }

    }

    /// <summary>
    /// 许愿反馈
    /// </summary>
    public static void S2CWishingResp(S2CNewWishInfo info)
    {

        // WishingResp and WishBoxResp both receive S2CNewWishInfo. Which one fires depends only on
        // which forwarder the dispatcher calls, not on the message content.
        if (Instance.WishingResp != null)
        {
            Instance.WishingResp(info);
        }

    }

    /// <summary>
    /// 开箱子反馈
    /// </summary>
    public static void S2CWishBoxResp(S2CNewWishInfo info)
    {

        if (Instance.WishBoxResp != null)
        {
            Instance.WishBoxResp(info);
        }

    }

    /// <summary>
    /// 抽奖抽奖
    /// </summary>
    public static void S2CLotteryInfo()
    {

        if (Instance.LotteryInfoResp != null)
        {
            Instance.LotteryInfoResp();
        }

    }
    /// <summary>
    /// Parameterless like S2CLotteryInfo, but it raises LotteryBoxInfoResp, a separate delegate
    /// with its own subscribers.
    /// </summary>
    public static void S2CLotteryBoxInfo()
    {

        if (Instance.LotteryBoxInfoResp != null)
        {
            Instance.LotteryBoxInfoResp();
        }

    }

    //连续登录奖励

    /// <summary>
    /// 返回连续登录信息
    /// </summary>
    public static void S2CLoginReward()
    {

        if (Instance.LoginRewardResp != null)
        {
            Instance.LoginRewardResp();
        }

    }
    /// <summary>
    /// 领取每日登录奖励
    /// </summary>
    public static void S2CGetLoginRewardResp(PBReward info)
    {
        // The PBReward is handed to GetLoginRewardResp as received. Nothing in this method
        // inspects or records it.
        if (Instance.GetLoginRewardResp != null)
        {
            Instance.GetLoginRewardResp(info);
        }
    }

    /// <summary>
    /// 联盟战争S2CAllianceWarCountUpdate
    /// </summary>
    public static void S2CAllianceWarCountUpdate()
    {
        if (Instance.AllianceWarCountUpdate != null)
        {
            Instance.AllianceWarCountUpdate();
        }
    }

    /// <summary>
    /// 申请数量发生改变 login.lua中进行数据判断
    /// </summary>
    public static void S2CAllianceApplianceCountUpdate()
    {
        // Nothing here looks at the count itself; the event has no arguments, so subscribers must
        // read the data they judge.
        if (Instance.AllianceApplianceCountUpdate != null)
        {
            Instance.AllianceApplianceCountUpdate();
        }
    }

    /// <summary>
    /// 联盟详情更新
    /// </summary>
    public static void S2CAllianceStatInfo()
    {
        if (Instance.AllianceStatInfo != null)
        {
            Instance.AllianceStatInfo();
        }
    }

    /// <summary>
    /// 本地需要打开联盟留言tips
    /// </summary>
    public static void LocalOpenAllianceComments()
    {
        // Unlike the S2C forwarders, this is triggered locally and receives no message, but it
        // uses the same guard before firing OpenAllianceComments.
        if (Instance.OpenAllianceComments != null)
        {
            Instance.OpenAllianceComments();
        }
    }

    /// <summary>
    /// 离开同盟
    /// </summary>
    public static void S2CAllianceLeave()
    {
        if (Instance.AllianceLeave != null)
        {
            Instance.AllianceLeave();
        }
    }
    /// <summary>
    /// 解散同盟
    /// </summary>
    public static void S2CAllianceDisMiss()
    {
        if (Instance.AllianceDisMiss != null)
        {
            Instance.AllianceDisMiss();
        }
    }

    /// <summary>
    /// 留言被清空
    /// </summary>
    public static void S2CAllianceMessageClear()
    {
        if (Instance.AllianceMessageClear != null)
        {
            Instance.AllianceMessageClear();
        }
    }
    /// <summary>
    /// 转让盟主成功
    /// </summary>
    public static void S2CAllianceChangeLeaderSuccess()
    {
        if (Instance.AllianceChangeLeaderSuccess != null)
        {
            Instance.AllianceChangeLeaderSuccess();
        }
    }

    /// <summary>
    /// 更改公告成功
    /// </summary>
    public static void S2CAllianceChangeRecruitSuccess()
    {
        if (Instance.AllianceChangeRecruitSuccess != null)
        {
            Instance.AllianceChangeRecruitSuccess();
        }
    }

    /// <summary>
    /// 盟友升级降级
    /// </summary>
    public static void S2CAllianceChangeMember()
    {
        if (Instance.AllianceChangeMember != null)
        {
            Instance.AllianceChangeMember();
        }
    }
    /// <summary>
    /// 更改联盟名字成功
    /// </summary>
    public static void S2CAllianceChangeNameSuccess()
    {
        if (Instance.AllianceChangeNameSuccess != null)
        {
            Instance.AllianceChangeNameSuccess();
        }
    }

    /// <summary>
    /// 更改徽章成功
    /// </summary>
    public static void S2CAllianceChangeSymbolSuccess()
    {
        if (Instance.AllianceChangeSymbolSuccess != null)
        {
            Instance.AllianceChangeSymbolSuccess();
        }
    }
    /// <summary>
    /// Forwards the bought itemID straight to AllianceStoreItemBuy subscribers without looking the
    /// item up.
    /// </summary>
    public static void S2CAllianceStoreItemBuy(int itemID)
    {
        if (Instance.AllianceStoreItemBuy != null)
        {
            Instance.AllianceStoreItemBuy(itemID);
        }
    }

    /// <summary>
    /// 盟友数据改变通知监听
    /// </summary>
    public static void S2CGetMemebersLater()
    {
        // This is one of four parameterless "Later" forwarders. Each fires its own delegate, so
        // listening to one does not cover the members, helps, tower resources or gifts of the
        // others.
        if (Instance.S2CGetMemebersLaterEvent != null)
        {
            Instance.S2CGetMemebersLaterEvent();
        }
    }
    public static void S2CGetHelpsLater()
    {
        if (Instance.S2CGetHelpsLaterEvent != null)
        {
            Instance.S2CGetHelpsLaterEvent();
        }
    }
    public static void S2CGetTowerResLater()
    {
        if (Instance.S2CGetTowerResLaterEvent != null)
        {
            Instance.S2CGetTowerResLaterEvent();
        }
    }
    public static void S2CGetGiftsLater()
    {
        if (Instance.S2CGetGiftsLaterEvent != null)
        {
            Instance.S2CGetGiftsLaterEvent();
        }
    }

    /// <summary>
    /// 行军队伍数量改变
    /// </summary>
    public static void S2CPlayerMarchInit()
    {
        if (Instance.S2CPlayerMarchInitEvt != null)
        {
            Instance.S2CPlayerMarchInitEvt();
        }
    }
    
    /// <summary>
    /// This is the data-carrying counterpart of S2CPlayerMarchInit. It passes a PBMarchInfo through
    /// a separate delegate, S2CPlayerMarchChangeEvt.
    /// </summary>
    public static void S2CPlayerMarchChange(PBMarchInfo info)
    {
        if (Instance.S2CPlayerMarchChangeEvt != null)
        {
            Instance.S2CPlayerMarchChangeEvt(info);
        }
    }

    /// <summary>
    /// 建筑改变修改城镇中心和保护罩状态
    /// </summary>
    public static void S2CTowerChange(S2CTower info)
    {
        if (Instance.S2CTowerChangeEvt != null)
        {
            Instance.S2CTowerChangeEvt(info);
        }
    }

    /// <summary>
    /// Forwards a PBRss to S2CLandResChangeEvt. Other forwarders also take PBRss, and which event
    /// fires depends only on which forwarder is called.
    /// </summary>
    public static void S2CLandResChange(PBRss info)
    {
        if (Instance.S2CLandResChangeEvt != null)
        {
            Instance.S2CLandResChangeEvt(info);
        }
    }

    /// <summary>
    /// 城战开始
    /// </summary>
    public static void S2CCityWarBegin()
    {
        if (Instance.S2CCityWarBeginEvt!=null)
        {
            Instance.S2CCityWarBeginEvt();
        }
    }
    /// <summary>
    /// 城战结束显示动画
    /// </summary>
    public static void S2CCityWarOver(int result)
    {
        // The result int is passed straight to S2CCityWarOverEvt; this method assigns no meaning
        // to its values.
        if (Instance.S2CCityWarOverEvt!=null)
        {
            Instance.S2CCityWarOverEvt(result);
        }
    }

    /// <summary>
    /// 缓存服务器过了更新时间的次数
    /// </summary>
    public static void S2CRefreshMaxRallyCount(int count)
    {
        // The count is forwarded unchanged. The related S2CMaxRallyCount below carries a count
        // plus position, id and type, through a different delegate.
        if (Instance.S2CRefreshMaxRallyCountEvt != null)
        {
            Instance.S2CRefreshMaxRallyCountEvt(count);
        }
    }

    /// <summary>
    /// 查看奇迹的信息并显示
    /// </summary>
    public static void S2CShowWonderInfo(S2CWonderInfo info)
    {
        if (Instance.OnS2CShowWonderInfoEvt != null)
        {
             Instance.OnS2CShowWonderInfoEvt(info);
        }
    }

    /// <summary>
    /// 我自己派遣的部队数量的变化事件，通知似的
    /// </summary>
    public static void S2CMiracleWarMarch(S2CWonderWarMarch info = null)
    {
        // Because info defaults to null, a caller may invoke this with no argument. Subscribers
        // must then be ready for a null S2CWonderWarMarch.
        if (Instance.OnS2CMiracleWarMarchEvt != null)
        {
            Instance.OnS2CMiracleWarMarchEvt(info);
        }
    }

    /// <summary>
    /// 我自己派遣的部队数量添加
    /// </summary>
    public static void S2CMiracleWarMarchAdd(IMiracle info = null)
    {
        // The Add, Del and Updata forwarders all take an IMiracle defaulting to null but fire
        // three distinct delegates. A listener interested in every change must subscribe to all
        // three.
        if (Instance.OnS2CMiracleWarMarchAddEvt != null)
        {
            Instance.OnS2CMiracleWarMarchAddEvt(info);
        }
    }

    /// <summary>
    /// 我自己派遣的部队数量删除
    /// </summary>
    public static void S2CMiracleWarMarchDel(IMiracle info = null)
    {
        if (Instance.OnS2CMiracleWarMarchDelEvt != null)
        {
            Instance.OnS2CMiracleWarMarchDelEvt(info);
        }
    }

    /// <summary>
    /// 我自己派遣的部队数量更新
    /// </summary>
    public static void S2CMiracleWarMarchUpdata(IMiracle info = null)
    {
        if (Instance.OnS2CMiracleWarMarchUpdataEvt != null)
        {
            Instance.OnS2CMiracleWarMarchUpdataEvt(info);
        }
    }

    /// <summary>
    /// 战争状态无动作更新
    /// </summary>
    public static void S2CMiracleWarMarchStateNoAction(S2CWonderWar info = null)
    {
        // The three State forwarders and S2CMiracleWar all take an S2CWonderWar defaulting to null
        // and differ only in the delegate they raise.
        if (Instance.OnS2CMiracleWarMarchStateNoActionEvt != null)
        {
            Instance.OnS2CMiracleWarMarchStateNoActionEvt(info);
        }
    }

    /// <summary>
    /// 战争等待前状态更新
    /// </summary>
    public static void S2CMiracleWarMarchStateWaiting(S2CWonderWar info = null)
    {
        if (Instance.OnS2CMiracleWarMarchStateWaitingEvt != null)
        {
            Instance.OnS2CMiracleWarMarchStateWaitingEvt(info);
        }
    }

    /// <summary>
    /// 战争结果后状态更新
    /// </summary>
    public static void S2CMiracleWarMarchStateResult(S2CWonderWar info = null)
    {
        if (Instance.OnS2CMiracleWarMarchStateResultEvt != null)
        {
            Instance.OnS2CMiracleWarMarchStateResultEvt(info);
        }
    }

    /// <summary>
    /// 战争状态 全局
    /// </summary>
    public static void S2CMiracleWar(S2CWonderWar info = null)
    {
        if (Instance.OnS2CMiracleWarEvt != null)
        {
            Instance.OnS2CMiracleWarEvt(info);
        }
    }

    /// <summary>
    /// 状态改变
    /// </summary>
    public static void S2CMiracleChangeState(PBRss info = null)
    {
        // A call with no argument forwards null to OnS2CMiracleChangeStateEvt.
        if (Instance.OnS2CMiracleChangeStateEvt != null)
        {
            Instance.OnS2CMiracleChangeStateEvt(info);
        }
    }

    /// <summary>
    /// 个人详情好友的弹出框
    /// </summary>
    public static void S2CWonderMarchs(S2CMarches info)
    {
        if (Instance.OnS2CWonderMarchsEvt != null)
        {
            Instance.OnS2CWonderMarchsEvt(info);
        }
    }

    /// <summary>
    /// 奇迹主界面英雄守护队形更新
    /// </summary>
    public static void S2CMiracleMarchGuard(IMiracle info, int addordel)
    {
        // The addordel value is forwarded unchanged as the second argument; this method does not
        // interpret it. The guard reads Game.Instance and the call uses Instance, which are the
        // same member inside Game.
        if (Game.Instance.OnS2CMiracleMarchGuardEvt != null)
        {
            Instance.OnS2CMiracleMarchGuardEvt(info, addordel);
        }
    }

    /// <summary>
    /// 英雄进攻队形更新
    /// </summary>
    public static void S2CMiracleMarchAction(IMiracle info, int addordel)
    {
        // It is the same pattern as the guard formation forwarder, but raised on
        // OnS2CMiracleMarchActionEvt, so guard and action listeners stay separate.
        if (Game.Instance.OnS2CMiracleMarchActionEvt != null)
        {
            Game.Instance.OnS2CMiracleMarchActionEvt(info, addordel);
        }
    }

    /// <summary>
    /// 查看奇迹视频
    /// </summary>
    public static void OnS2CGetMiracleVideoList()
    {
        // LittleLoading.Close is inside the guard. With no subscriber attached, neither the close
        // nor the event happens. With subscribers, the close runs before any of them.
        if (Instance.OnS2CMiracleVideoListEvt != null)
        {
            // Because the close comes before the invocation, it still happens even if a subscriber
            // then throws.
            LittleLoading.Close();
            Instance.OnS2CMiracleVideoListEvt();
        }
    }

    /// <summary>
    /// 返回奇迹集结信息
    /// </summary>
    public static void S2CGetRallyTroops(PBMarchInfo info)
    {
        // The field name starts with a lowercase letter, unlike its neighbours, and must be used
        // exactly as written when subscribing.
        if (Instance.onS2CGetRallyTroops != null)
        {
            Instance.onS2CGetRallyTroops(info);
        }
    }

    /// <summary>
    /// Passes the PBPoint to TeleportHome. S2CTeleport below is a separate event that takes an
    /// S2CTeleport message.
    /// </summary>
    public static void S2CTeleportHome(PBPoint point)
    {
        if (Instance.TeleportHome != null)
        {
            Instance.TeleportHome(point);
        }
    }

    /// <summary>
    /// 头像改变执行
    /// </summary>
    public static void S2CHeadChange(string avatar)
    {
        if (Instance.HeadChange != null)
        {
            Instance.HeadChange(avatar);
        }
    }

    /// <summary>
    /// The five ints are passed by position in the order x, y, rallyId, count, rallyType. A handler
    /// with five int parameters in another order would still compile and receive the values
    /// mismatched.
    /// </summary>
    public static void S2CMaxRallyCount(int x, int y, int rallyId, int count, int rallyType)
    {
        if (Instance.S2CMaxRallyCountEvt != null)
        {
            Instance.S2CMaxRallyCountEvt(x, y, rallyId, count, rallyType);
        }
    }
    /// <summary>
    /// 迁城返回执行
    /// </summary>
    public static void S2CTeleport(S2CTeleport info)
    {
        if (Instance.S2CTeleportEvt != null)
        {
            Instance.S2CTeleportEvt(info);
        }
    }

    /// <summary>
    /// The method name lacks the S2C prefix, while the delegate it fires, S2CWorldCityPointChange,
    /// has it. Subscribers attach to the field name.
    /// </summary>
    public static void WorldCityPointChange()
    {
        if (Instance.S2CWorldCityPointChange != null)
        {
            Instance.S2CWorldCityPointChange();
        }
    }

    /// <summary>
    /// 加入或者创建联盟成功
    /// </summary>
    public static void S2CAllianceJoinOrCreate()
    {
        if (Instance.AllianceJoinOrCreate != null)
        {
            Instance.AllianceJoinOrCreate();
        }
    }

    /// <summary>
    /// 获取联盟列表成功
    /// </summary>
    public static void S2CGetAllicesList()
    {
        if (Instance.AllicesList != null)
        {
            Instance.AllicesList();
        }
    }

    /// <summary>
    /// 受伤监控
    /// </summary>
    public static void MonitorS2CWound()
    {
        // Fires S2CWoundEvt with no payload; listeners get only the signal.
        if (Instance.S2CWoundEvt != null)
        {
            Instance.S2CWoundEvt();
        }
    }

    /// <summary>
    /// 英雄升级监控
    /// </summary>
    public static void S2CHeroLevelUpdate()
    {
        if (Instance.HeroLevelUpdate != null)
        {
            Instance.HeroLevelUpdate();
        }
    }

    /// <summary>
    /// 英雄经验改变监控
    /// </summary>
    public static void S2CHeroExpUpdate()
    {
        if (Instance.HeroExpUpdate != null)
        {
            Instance.HeroExpUpdate();
        }
    }

    /// <summary>
    /// The id is forwarded unchanged to AcademySkillUpdate, and nothing here checks that it refers
    /// to a known skill.
    /// </summary>
    public static void S2CAcademySkillUpdate(int id)
    {
        if (Instance.AcademySkillUpdate != null)
        {
            Instance.AcademySkillUpdate(id);
        }
    }

    public static void S2CUnlockOk(int id)
    {
        if (Instance.UnlockOK != null)
        {
            Instance.UnlockOK(id);
        }
    }

    /// <summary>
    /// 接收联盟聊天消息
    /// </summary>
    public static void S2CChatUpdate(PBChatMessage info)
    {
        // ChatUpdate receives a PBChatMessage, while the alliance and kingdom chat forwarders
        // below pass PBChatRecord.
        if (Instance.ChatUpdate != null)
        {
            Instance.ChatUpdate(info);
        }
    }

    /// <summary>
    /// Alliance and kingdom chat share the PBChatRecord type but use separate delegates. A record
    /// reaches only the listeners of the channel whose forwarder was called.
    /// </summary>
    public static void S2CAllianceChatUpdate(PBChatRecord info)
    {
        if (Instance.AllianceChatUpdate != null)
        {
            Instance.AllianceChatUpdate(info);
        }
    }

    public static void S2CKingdomChatUpdate(PBChatRecord info)
    {
        if (Instance.KingdomChatUpdate != null)
        {
            Instance.KingdomChatUpdate(info);
        }
    }

    public static void S2CChatRoomMessageUpdate(S2CChatRoomRecord info)
    {
        if (Instance.ChatRoomMessageUpdate != null)
        {
            Instance.ChatRoomMessageUpdate(info);
        }
    }

    public static void S2CFriendMessageUpdate(S2CFriendRecord info)
    {
        if (Instance.FriendMessageUpdate != null)
        {
            Instance.FriendMessageUpdate(info);
        }
    }

    public static void S2CChatRoomUpdate(S2CChatRoomInfo info)
    {
        if (Instance.ChatRoomUpdate != null)
        {
            Instance.ChatRoomUpdate(info);
        }
    }

    /// <summary>
    /// The PBLong wrapper is passed whole rather than unwrapped, unlike FriendDelete and
    /// FriendBlockDelete, which take a raw long.
    /// </summary>
    public static void S2CChatRoomDeleteUpdate(PBLong info)
    {
        if (Instance.ChatRoomDeleteUpdate != null)
        {
            Instance.ChatRoomDeleteUpdate(info);
        }
    }

    public static void S2CChatRoomGetMember(S2CChatRoomMember info)
    {
        if (Instance.ChatRoomGetMember != null)
        {
            Instance.ChatRoomGetMember(info);
        }
    }

    public static void S2CChatRoomJoinNotice(PBChatMember info)
    {
        if (Instance.ChatRoomJoinNotice != null)
        {
            Instance.ChatRoomJoinNotice(info);
        }
    }

    /// <summary>
    /// This is a client-side forwarder. The int goes to ChangeMessageNum unchanged, with no
    /// clamping or sign check.
    /// </summary>
    public static void C2CChangeMessageNum(int info)
    {
        if (Instance.ChangeMessageNum != null)
        {
            Instance.ChangeMessageNum(info);
        }
    }

    /// <summary>
    /// It mirrors C2CChangeMessageNum but fires ChangeRoomMessageNum, so room and general message
    /// counts notify different listeners.
    /// </summary>
    public static void C2CChangeRoomMessageNum(int info)
    {
        if (Instance.ChangeRoomMessageNum != null)
        {
            Instance.ChangeRoomMessageNum(info);
        }
    }

    /// <summary>
    /// Fires the lowercase-named chaterInfo field with the S2CChaterInfo as received.
    /// </summary>
    public static void C2CchaterInfo(S2CChaterInfo info)
    {
        if (Instance.chaterInfo != null)
        {
            Instance.chaterInfo(info);
        }
    }

    public static void C2CChangeOnlineNum()
    {
        if (Instance.ChangeOnlineNum != null)
        {
            Instance.ChangeOnlineNum();
        }
    }

    public static void S2CSearchFriend(S2CPlayerInfoList info)
    {
        if (Instance.SearchFriend != null)
        {
            Instance.SearchFriend(info);
        }
    }

    /// <summary>
    /// The long is forwarded unchanged; zero or negative values are not filtered here.
    /// </summary>
    public static void S2COnlineUpdate(long info)
    {
        if (Instance.OnlineUpdate != null)
        {
            Instance.OnlineUpdate(info);
        }
    }

    public static void S2CFriendDelete(long info)
    {
        if (Instance.FriendDelete != null)
        {
            Instance.FriendDelete(info);
        }
    }

    public static void S2CFriendUpdate(S2CFriendInfo info)
    {
        if (Instance.FriendUpdate != null)
        {
            Instance.FriendUpdate(info);
        }
    }

    public static void S2CFriendYaoqingUpdate()
    {
        if (Instance.FriendYaoqingUpdate != null)
        {
            Instance.FriendYaoqingUpdate();
        }
    }

    /// <summary>
    /// The method name and the delegate it fires, FriendBeiyaoqingUpdate, are spelled differently,
    /// so a search by one name will not find the other.
    /// </summary>
    public static void S2CFriendBeiyaoaoqingUpdate()
    {
        if (Instance.FriendBeiyaoqingUpdate != null)
        {
            Instance.FriendBeiyaoqingUpdate();
        }
    }

    public static void S2CFriendBlockAdd(S2CFriendBlock info)
    {
        if (Instance.FriendBlockAdd != null)
        {
            Instance.FriendBlockAdd(info);
        }
    }

    public static void S2CFriendBlockDelete(long info)
    {
        if (Instance.FriendBlockDelete != null)
        {
            Instance.FriendBlockDelete(info);
        }
    }

    /// <summary>
    /// The key-value message is forwarded whole; this method does not split it into its key and
    /// value.
    /// </summary>
    public static void S2CFriendChangeNameNotice(PBLongStringKeyValue info)
    {
        if (Instance.FriendChangeNameNotice != null)
        {
            Instance.FriendChangeNameNotice(info);
        }
    }

    public static void S2CFriendChangePowerNotice(PBLongIntKeyValue info)
    {
        if (Instance.FriendChangePowerNotice != null)
        {
            Instance.FriendChangePowerNotice(info);
        }
    }

    /// <summary>
    /// Both true and false go to the same delegate, so each ShowEffect subscriber must branch on
    /// ifShow itself.
    /// </summary>
    public static void C2CShowEffect(bool ifShow)
    {
        if (Instance.ShowEffect != null)
        {
            Instance.ShowEffect(ifShow);
        }
    }

    /// <summary>
    /// This is the window variant. It has the same bool contract as C2CShowEffect but a separate
    /// ShowWindowEffect delegate.
    /// </summary>
    public static void C2CShowWindowEffect(bool ifShow)
    {
        if (Instance.ShowWindowEffect != null)
        {
            Instance.ShowWindowEffect(ifShow);
        }
    }

    /// <summary>
    /// 世界开门红,复活节。所有的职业和联盟竞赛
    /// </summary>
    public static void S2CEventInfo(S2CEventInfo info)
    {
        // The five event forwarders share one summary but each takes a different message type and
        // fires a different delegate. The rank and rewards ones use Handle-suffixed fields.
        if (Instance.EventInfo != null)
        {
            Instance.EventInfo(info);
        }
    }

    /// <summary>
    /// 世界开门红,复活节。所有的职业和联盟竞赛
    /// </summary>
    public static void S2CEventMemberPoint(PBLongIntMap info)
    {
        if (Instance.EventMemberPoint != null)
        {
            Instance.EventMemberPoint(info);
        }
    }

    /// <summary>
    /// 世界开门红,复活节。所有的职业和联盟竞赛
    /// </summary>
    public static void S2CEventRecord(S2CEventRecords info)
    {
        if (Instance.EventRecord != null)
        {
            Instance.EventRecord(info);
        }
    }

    /// <summary>
    /// 世界开门红,复活节。所有的职业和联盟竞赛
    /// </summary>
    public static void S2CEventRank(S2CEventRanking info)
    {
        if (Instance.S2CEventRankHandle != null)
        {
            Instance.S2CEventRankHandle(info);
        }
    }

    /// <summary>
    /// 世界开门红,复活节。所有的职业和联盟竞赛
    /// </summary>
    public static void S2CEventRewards(S2CEventRewards info)
    {
        if (Instance.S2CEventRewardsHandle != null)
        {
            Instance.S2CEventRewardsHandle(info);
        }
    }

    public static void MonitorRefreshMission(S2CRefreshMission info)
    {
        // QuestMgr.RefreshDailyMission runs before and regardless of the null check, so quest
        // state is updated even with no subscriber. Subscribers then read the refreshed state. If
        // the QuestMgr call throws, the event is not raised.
        QuestMgr.RefreshDailyMission(info);
        if (Instance.RefreshMissionEvt != null)
        {
            Instance.RefreshMissionEvt(info);
        }
    }

    public static void QuestRewardSuccess()
    {
        if (Instance.QuestRewardSuccessEvent != null)
        {
            Instance.QuestRewardSuccessEvent();
        }
    }

    public static void MonitorMissionResp(S2CMissionInfo info)
    {
        // The store-then-notify order matters here too: MainMissionRespEvt subscribers run only
        // after QuestMgr has absorbed the info.
        QuestMgr.UpdateEmpireQuest(info);
        if (Instance.MainMissionRespEvt != null)
        {
            Instance.MainMissionRespEvt(info);
        }
    }

    public static void UpdateQuestProgress(int type)
    {
        if (Instance.UpdateQuestProgressEvt != null)
        {
            Instance.UpdateQuestProgressEvt(type);
        }
    }

    public static void MonitorMissionInfo(S2CMission list)
    {
        // Each entry in list.infos is pushed to QuestMgr one at a time. For example, three infos
        // give three UpdateEmpireQuest calls. A null list throws before any update or event.
        foreach(S2CMissionInfo info in list.infos)
        {
            QuestMgr.UpdateEmpireQuest(info);
        }

        // The event fires once, after the whole loop, and carries no data. It fires even when
        // infos is empty.
        if (Instance.MainMissionInfoEvt != null)
        {
            Instance.MainMissionInfoEvt();
        }
    }

    public static void MonitorDailyMissionResp(S2CDailyMissionInfo info)
    {
        // The daily mission response is stored through QuestMgr.UpdateQuestInfo before
        // DailyMissionRespEvt subscribers see it.
        QuestMgr.UpdateQuestInfo(info);
        if (Instance.DailyMissionRespEvt != null)
        {
            Instance.DailyMissionRespEvt(info);
        }
    }

    public static void MonitorDailyMission(S2CDailyMission info)
    {
        // The same store-first order applies, via QuestMgr.UpdateDailyMission, for the full daily
        // mission message.
        QuestMgr.UpdateDailyMission(info);
        if (Instance.DailyMissionEvt != null)
        {
            Instance.DailyMissionEvt(info);
        }
    }

    public static void S2CItemUpdate(int itemId)
    {
        // ItemUpdate and ItemUpdateC2C both carry an item id but are separate delegates.
        // Server-driven and client-driven updates reach different subscribers.
        if (Instance.ItemUpdate != null)
        {
            Instance.ItemUpdate(itemId);
        }
    }

    public static void C2CItemUpdate(int itemId)
    {
        if (Instance.ItemUpdateC2C != null)
        {
            Instance.ItemUpdateC2C(itemId);
        }
    } 
    
    public static void S2CWeaponDebrisUpdate()
    {
        if (Instance.OnS2CWeaponDebrisEvent != null)
        {
            Instance.OnS2CWeaponDebrisEvent();
        }
    }

    public static void S2CItemUseSuccess(int itemId)
    {
        // The itemId is forwarded without checking stock or existence.
        if (Instance.ItemUseSuccess != null)
        {
            Instance.ItemUseSuccess(itemId);
        }
    }

    public static void S2CItemBuySuccess(int itemId)
    {
        if (Instance.ItemBuySuccess != null)
        {
            Instance.ItemBuySuccess(itemId);
        }
    }
    /// <summary>
    /// The check notification carries nothing; the name result is only delivered through
    /// S2CStrongholdChangeName's string.
    /// </summary>
    public static void S2CStrongholdCheckName()
    {
        if (Instance.StrongholdCheckName != null)
        {
            Instance.StrongholdCheckName();
        }
    }

    public static void S2CStrongholdChangeName(string name)
    {
        if (Instance.StrongholdChangeName != null)
        {
            Instance.StrongholdChangeName(name);
        }
    }

    /// <summary>
    /// 监听所有陷阱通知
    /// </summary>
    public static void S2CTrapAllUpdate()
    {
        if (Instance.AllTrapUpdate != null)
        {
            Instance.AllTrapUpdate();
        }
    }

    /// <summary>
    /// 监听建造/升级士兵返回
    /// </summary>
    public static void S2CBarracksTroopUpdate(S2CTroopInfo bInfo)
    {
        // Build and add updates both take S2CTroopInfo but fire BarracksTroopUpdate and
        // BarracksTroopAddUpdate respectively. S2CDeliverShip also takes S2CTroopInfo through yet
        // another delegate.
        if (Instance.BarracksTroopUpdate != null)
        {
            Instance.BarracksTroopUpdate(bInfo);
        }
    }
    public static void S2CBarracksTroopAddUpdate(S2CTroopInfo bInfo)
    {
        if (Instance.BarracksTroopAddUpdate != null)
        {
            Instance.BarracksTroopAddUpdate(bInfo);
        }
    }


    /// <summary>
    /// 监听全部兵种返回
    /// </summary>
    public static void ShipFactory()
    {
        // This shares its summary with S2CTroopAllUpdate but fires ShipFactoryEvt, not
        // AllTroopUpdate, so the two have independent subscribers.
        if (Instance.ShipFactoryEvt != null)
        {
            Instance.ShipFactoryEvt();
        }
    }

    /// <summary>
    /// 监听全部兵种返回
    /// </summary>
    public static void S2CTroopAllUpdate()
    {
        if (Instance.AllTroopUpdate != null)
        {
            Instance.AllTroopUpdate();
        }
    }

    /// <summary>
    /// 监听单个兵种返回的数量
    /// </summary>
    public static void S2CBarrackRealCount(PBInt info)
    {
        // Barrack and wall counts both arrive as PBInt, passed as the wrapper, but go to
        // BarrackRealCount and WallRealCount separately.
        if (Instance.BarrackRealCount != null)
        {
            Instance.BarrackRealCount(info);
        }
    }

    /// <summary>
    /// 监听派遣军团返回
    /// </summary>
    public static void S2CDeliverShip(S2CTroopInfo info)
    {
        if (Instance.S2CDeliverShipEvent != null)
        {
            Instance.S2CDeliverShipEvent(info);
        }
    }

    /// <summary>
    /// 监听单个城防返回的数量
    /// </summary>
    public static void S2CWallRealCount(PBInt info)
    {
        if (Instance.WallRealCount != null)
        {
            Instance.WallRealCount(info);
        }
    }

    /// <summary>
    /// 监听某一队形
    /// </summary>
    public static void S2COneFormation(S2CWarShipFormation info)
    {
        if (Instance.OneFormation != null)
        {
            Instance.OneFormation(info);
        }
    }

    /// <summary>
    /// 监听某一队形状态
    /// </summary>
    public static void S2COneFormationState(PBIntKeyValue info)
    {
        if (Instance.OneFormationState != null)
        {
            Instance.OneFormationState(info);
        }
    }

    /// <summary>
    /// 监听派遣某一支队形支援的返回
    /// </summary>
    public static void S2CGetSupportArmy()
    {
        if (Instance.GetSupportArmy != null)
        {
            Instance.GetSupportArmy();
        }
    }

    /// <summary>
    /// 监听召回某一支队形支援完毕
    /// </summary>
    public static void GetAllReinforcesArmy()
    {
        // The method name GetAllReinforcesArmy and the field GetReinforcesArmy differ, so
        // subscribers attach to the field name.
        if (Instance.GetReinforcesArmy != null)
        {
            Instance.GetReinforcesArmy();
        }
    }

    /// <summary>
    /// 监听营地转移成功更新
    /// </summary>
    public static void S2CGetAlertFormation()
    {
        if (Instance.GetAlertFormation != null)
        {
            Instance.GetAlertFormation();
        }
    }

    /// <summary>
    /// 监听全军出击成功
    /// </summary>
    public static void S2CGetGoAllOut()
    {
        if (Instance.GetGoAllOut != null)
        {
            Instance.GetGoAllOut();
        }
    }
    

    /// <summary>
    /// 监听自动守卫成功
    /// </summary>
    public static void S2CGetAutoDefence()
    {
        if (Instance.GetAutoDefence != null)
        {
            Instance.GetAutoDefence();
        }
    }

    /// <summary>
    /// 监听全军戒备
    /// </summary>
    public static void S2CGetPrepareFormation()
    {
        if (Instance.GetPrepareFormation != null)
        {
            Instance.GetPrepareFormation();
        }
    }

    /// <summary>
    /// 查看全部队形
    /// </summary>
    public static void S2CAllFormation(S2CRoleWarShipFormation info)
    {
        if (Instance.AllFormation != null)
        {
            Instance.AllFormation(info);
        }
    }
    /// <summary>
    /// 转换和平期状态
    /// </summary>
    public static void S2CIsFristPeaceTime(int index)
    {
        // The index is forwarded unchanged; this method gives no meaning to particular values.
        if (Instance.IsFristPeaceTime != null)
        {
            Instance.IsFristPeaceTime(index);
        }
    }

    /// <summary>
    /// Fires the parameterless Guide delegate when set.
    /// </summary>
    public static void C2CGuide()
    {
        if (Instance.Guide != null)
        {
            Instance.Guide();
        }
    }

    /// <summary>
    /// 新手引导临时控制显示底部按钮
    /// </summary>
    public static void C2CShowBottomBtn(int id)
    {
        // The button id is forwarded as is to ShowBottomBtn; no range check is made here.
        if (Instance.ShowBottomBtn != null)
        {
            Instance.ShowBottomBtn(id);
        }
    }

    /// <summary>
    /// 强制取消特效
    /// </summary>
    public static void C2CCancleEffect()
    {
        if (Instance.CancleEffect != null)
        {
            Instance.CancleEffect();
        }
    }

    public static void C2CResetDockBtns()
    {
        if (Instance.ResetDockBtns != null)
        {
            Instance.ResetDockBtns();
        }
    }

    /// <summary>
    /// 信件（得到vip信息、是否显示）
    /// </summary>
    public static void S2CVIPLevel()
    {
        // The three VIP forwarders carry no payload and fire separate delegates for level, points
        // and remaining time.
        if (Instance.VIPLevel != null)
        {
            Instance.VIPLevel();
        }
    }
    
    /// <summary>
    /// 信件（vip积分变化）
    /// </summary>
    public static void S2CVIPPoint()
    {
        if (Instance.VIPPoint != null)
        {
            Instance.VIPPoint();
        }
    }

    /// <summary>
    /// 信件（vip剩余时间变化）
    /// </summary>
    public static void S2CVIPTime()
    {
        if (Instance.VIPTime != null)
        {
            Instance.VIPTime();
        }
    }
    /// <summary>
    /// 反馈（得到每日活跃度信息）
    /// </summary>
    public static void S2CActiveDailyScore()
    {
        if (Instance.ActiveDailyScoreEve != null)
        {
            Instance.ActiveDailyScoreEve();
        }
    }
    /// <summary>
    /// 反馈（得到每日活跃度宝箱信息）
    /// </summary>
    public static void S2CActiveDailyBox() 
    {
        if (Instance.ActiveDailyBoxEve != null)
        {
            Instance.ActiveDailyBoxEve();
        }
    }

    /// <summary>
    /// 充值信息反馈回来
    /// </summary>
    public static void S2CPay_total_charge_gold()
    {
        if (Instance.Pay_total_charge_gold != null)
        {
            Instance.Pay_total_charge_gold();
        }
    }

    /// <summary>
    /// 刷新充值活动界面
    /// </summary>
    public static void OnActivityRefresh()
    {
        if (Instance.OnActivityRefreshEvt != null)
        {
            Instance.OnActivityRefreshEvt();
        }
    }

    /// <summary>
    /// 服务器下发当前充值活动信息
    /// </summary>
    public static void S2CPay_Get_Charge_Activity_Resp(List<PBChargeActivity> ChargeActivity)
    {
        // The list is passed as the same instance to every subscriber. One that adds or removes
        // entries changes what later subscribers in the invocation list see.
        if (Instance.Pay_Get_Charge_Activity_Resp != null)
        {
            Instance.Pay_Get_Charge_Activity_Resp(ChargeActivity);
        }
    }
    /// <summary>
    /// 服务器反馈购买礼包结果
    /// </summary>
    public static void S2CPayChestByLevelResp(S2CGotPayChestList mess)
    {
        if (Instance.PayChestByLevelResp != null) {
            Instance.PayChestByLevelResp(mess);
        }
    }
    /// <summary>
    /// 服务器领取充值累计大礼回复
    /// </summary>
    public static void S2CPayRewardResp(S2CGotChargeReward mess)
    {
        if (Instance.PayRewardResp != null)
        {
            Instance.PayRewardResp(mess);
        }
    }

    /// <summary>
    /// 设置充值回馈活动的条件值( 军团联盟信息更新的时候调用,已经是抽取了的会自动覆盖吗,还是之前要删除一下 还有更新活动的时候,会不会活动会过期 )
    /// </summary>
    public static void S2CsetRewardCNDSingle(PBIntKeyValue value)
    {

        // This single-condition form has a counterpart, S2CsetRewardCNDALL, which delivers a whole
        // list through a different delegate. A subscriber to one is not called for the other.
        if (Instance.OnsetRewardCNDSingle != null)
        {
            Instance.OnsetRewardCNDSingle(value);
        }
    }

    /// <summary>
    /// 一次性更新所有条件
    /// </summary>
    public static void S2CsetRewardCNDALL(List<PBIntKeyValue> value)
    {

        if (Instance.OnsetRewardCNDALL != null)
        {
            // The same shared-instance rule applies: every OnsetRewardCNDALL subscriber receives
            // the one List reference.
            Instance.OnsetRewardCNDALL(value);
        }
    }

    /// <summary>
    /// 客户端想判断有没有钱可以买东西  ---决定功能过期,暂时保留,全局通知有钱的东西消失
    /// </summary>
    public static void S2CPayCheck(PBIntKeyValue value)
    {
        if (Instance.S2CPayCheckEvent != null)
        {
            Instance.S2CPayCheckEvent(value);
        }
    }

    /// <summary>
    /// 刷新推广活动
    /// </summary>
    public static void S2CPromotion(int value)
    {
        if (Instance.S2CPromotionEvent != null)
        {
            Instance.S2CPromotionEvent(value);
        }
    }
    
    /// <summary>
    /// 世界地图发过来的队列一次性全部更新
    /// </summary>
    public static void S2CQueueTimeFinish(QueueTimeType type)
    {
        // Only the QueueTimeType is forwarded, so subscribers learn which kind of queue finished
        // but not which entry.
        if (Instance.QueueTimeFinish != null)
        {
            Instance.QueueTimeFinish(type);
        }
    }

    /// <summary>
    /// 推送队列单个有结束的
    /// </summary>
    public static void S2CQueueTimeFinshInMgr(QueueTimeType type, int indID, PBQueueTimeInfo info = null)
    {
        // type and indID are always required, while info defaults to null. Subscribers must handle
        // a call that omits the PBQueueTimeInfo.
        if (Instance.QueueTimeFinshInMgr != null)
        {
            Instance.QueueTimeFinshInMgr(type, indID, info);
        }
    }

    /// <summary>
    /// 世界地图队列情况数据发生变化(增加,删除,更改数据)(更改数据,建筑升级加速有用)
    /// </summary>
    public static void S2CQueueTimeUpdate(PBQueueTimeInfo ays)
    {
        if (Instance.QueueTimeUpdate != null)
        {
            Instance.QueueTimeUpdate(ays);
        }
    }

    /// <summary>
    /// 世界资源矿数据更新(部分数据更改,如果没有的话,自动增加,如果有的话自动更改,如果数量为0的话需要做特殊处理)
    /// </summary>
    public static void S2CWorldLandResData(S2CRsses reses)
    {
        // Resource-mine and barbarian updates both arrive as S2CRsses but go to different
        // delegates. The dispatcher's choice of forwarder, not the content, decides who hears it.
        if (Instance.S2CWorldLandResDataEvt != null)
        {
            Instance.S2CWorldLandResDataEvt(reses);
        }
    }

    /// <summary>
    /// 世界地图野蛮人数据更新
    /// </summary>
    public static void S2CWorldMarchData(S2CRsses reses)
    {
        if (Instance.S2CWorldMarchDataEvt != null)
        {
            Instance.S2CWorldMarchDataEvt(reses);
        }
    }

    /// <summary>
    /// 世界地图大地图联盟国王数据
    /// </summary>
    public static void S2CWorldKingID(long KingID)
    {
        // The king id is forwarded as a raw long with no check for zero or negative values.
        if (Instance.S2CWorldKingIDEvt != null)
        {
            Instance.S2CWorldKingIDEvt(KingID);
        }
    }

    /// <summary>
    /// 自己领土上建筑发生变化
    /// </summary>
    public static void S2CWorldLandBuildingInfo(PBRss info)
    {
        if (Instance.S2CWorldLandBuildingInfoEvt != null)
        {
            Instance.S2CWorldLandBuildingInfoEvt(info);
        }
    }

    /// <summary>
    /// 领地上资源数据更新
    /// </summary>
    public static void S2CWorldLandResInfo(PBRss info)
    {
        if (Instance.S2CWorldLandResInfoEvt != null)
        {
            Instance.S2CWorldLandResInfoEvt(info);
        }
    }

    /// <summary>
    /// 主城数据重置
    /// </summary>
    public static void MonitorMainCityData()
    {
        if (Instance.MainCityDataEvt != null)
        {
            Instance.MainCityDataEvt();
        }
    }


    /// <summary>
    /// S2CBUildingInfo返回通知
    /// </summary>
    public static void S2CResUpdate(S2CBuildingInfo info)
    {
        if (Instance.ResUpdateEvt != null)
        {
            Instance.ResUpdateEvt(info);
        }
    }

    /// <summary>
    /// 登陆游戏服务器
    /// </summary>
    public static void LoginGameServer(string ip, int port)
    {
        // Splitting on '|' lets one string carry several addresses. For example, "A|B" becomes
        // ["A","B"]. A string without '|' gives a one-element array, so the else branch below
        // throws IndexOutOfRangeException before anything is stored. Segments after the second are
        // ignored.
        string[] iips = ip.Split('|');
        //判断当前需要测试那个服务器
        //根据login.txt里面的值判定需要读取哪个IP
        if (GameDataLoaderConfig.GetLoginServer == 0)
        {
            // Only a GetLoginServer value of exactly 0 selects the first segment; any other value
            // selects the second.
            GameIpConfig.LoginServerIp = iips[0];
        }
        else
        {
            //读资源服的IP和端口时，要读存下来的
            GameIpConfig.LoginServerIp = iips[1];
        }
        // The int port is cast to ushort. In the default unchecked context, values outside 0–65535
        // wrap: 70000 becomes 4464 and -1 becomes 65535.
        GameIpConfig.LoginServerPort = ((ushort)port);//继续登陆游戏服务器
        // The IP and port are stored before subscribers run, so a GetLoginGameServerIp handler can
        // read them from GameIpConfig. Moving the assignments below this call would hand
        // subscribers the previous server's address.
        if (Instance.GetLoginGameServerIp != null)
        {
            Instance.GetLoginGameServerIp();
        }
    }

    /// <summary>
    /// 确定连上游戏服务器，获取活动数据
    /// </summary>
    public static void S2CActivityGetServerTimes(long serverTime)
    {
        // ActivityServerTimes and ServerTimes both receive a long server time but are separate
        // delegates. Only the one whose forwarder is called fires.
        if (Instance.ActivityServerTimes != null)
        {
            Instance.ActivityServerTimes(serverTime);
        }
    }

    /// <summary>
    /// 改变服务器时间，以便客户端能够知道服务器的时间是多少
    /// </summary>
    /// <param name="serverTime">Server time.</param>
    public static void S2CGetServerTimes(long serverTime)
    {
        if (Instance.ServerTimes != null)
        {
            Instance.ServerTimes(serverTime);
        }
    }

    /// <summary>
    /// 检测版本结束通知
    /// </summary>
    public static void CheckVersionOver()
    {
        // Signals the end of the version check with no data; subscribers decide what follows.
        if (Instance.CheckVersionOverEvent != null)
        {
            Instance.CheckVersionOverEvent();
        }
    }

    /// <summary>
    /// 登陆失败后重新登陆
    /// </summary>
    public static void ReLoginAfterUpdate()
    {
        // Fires ReLoginAfterUpdateEvent with no arguments. With no subscriber, this call does
        // nothing.
        if (Instance.ReLoginAfterUpdateEvent != null)
        {
            Instance.ReLoginAfterUpdateEvent();
        }
    }

}
