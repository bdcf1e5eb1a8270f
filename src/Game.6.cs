using UnityEngine;
using System;
using System.Collections.Generic;
using net_pb;

using ClientServerCommands;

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
         // Every dispatcher in this class follows the same rule. Invoking an event with no
         // subscribers throws NullReferenceException, so each one checks for null first and does
         // nothing when the event is null. The event is read from Instance, so the singleton must
         // exist before any dispatcher is called.
         if(Instance.OnS2COtherAllianceMemberInfo != null)
         {
            // Subscribers are invoked in the order they were added. If one throws, the rest are
            // skipped and the exception reaches the caller of this static method.
            Instance.OnS2COtherAllianceMemberInfo(ays);
         }
    }

    /// <summary>
    /// 其他同盟信息
    /// </summary>
    public static void S2COtherAllianceInfo(PBAlliance ays)
    {        
        if (Instance.OnS2COtherAllianceInfo != null)
        {
            Instance.OnS2COtherAllianceInfo(ays);
        }
    }

    /// <summary>
    /// 其他玩家英雄数据
    /// </summary>
    public static void S2COtherRoleHeroInfo(S2CHeroInfo ays)
    {
        if (Instance.OnS2COtherRoleHeroInfo != null)
        {
            Instance.OnS2COtherRoleHeroInfo(ays);
        }
    }

    /// <summary>
    /// 称号
    /// </summary>
    public static void S2CSetTitleSuccess(int titleId)
    {
        if (Instance.OnS2CSetTitleSuccess != null)
        {
            Instance.OnS2CSetTitleSuccess(titleId);
        }
    }
    /// <summary>
    /// Forwards the full title list to subscribers unchanged.
    /// </summary>
    public static void S2CGetTitleInfo(S2CTitles titleInfo)
    {
        if (Instance.OnS2CGetTitleInfo != null)
        {
            Instance.OnS2CGetTitleInfo(titleInfo);
        }
    }

    /// <summary>
    /// 半神之力名人堂
    /// </summary>
    public static void S2CMiracleNameList()
    {
        // Carries no payload, so subscribers must fetch the hall-of-fame data themselves.
        if (Game.Instance.OnS2CMiracleNameList != null)
        {
            Game.Instance.OnS2CMiracleNameList();
        }
    }

    /// <summary>
    /// 其它玩家数值信息
    /// </summary>
    public static void S2COtherRoleDateInfo(S2COtherAttbrInfo otherInfo)
    {
        if (Instance.OnS2COtherRoleDateInfo != null)
        {
            Instance.OnS2COtherRoleDateInfo(otherInfo);
        }
    }


    /// <summary>
    /// 从瞭望塔返回刷新瞭望塔派遣列表
    /// </summary>
    public static void S2COnReloadWatchTower()
    {
        if (Instance.OnReloadWatchTowerInfoTask != null)
        {
            Instance.OnReloadWatchTowerInfoTask();
        }
    }

    /// <summary>
    /// 瞭望塔更新信息
    /// </summary>
    public static void S2CUpdateWatchTowerInfoList(S2CWatchInfo watch)
    {
        if (Instance.S2CUpdateTaskInfo != null)
        {
            Instance.S2CUpdateTaskInfo(watch);
        }
    }

    /// <summary>
    /// 添加新瞭望塔任务
    /// </summary>
    public static void OnWathTowerInfoTriggerSt()
    {
        if (Instance.OnWathTowerInfoTrigger != null)
        {
            Instance.OnWathTowerInfoTrigger();
        }
    }

    /// <summary>
    /// 尝试分配坑
    /// </summary>
    public static void OnDoWatchTowerInfoRm(S2CWatchInfo watch)
    {
        if (Instance.OnDoSetWatchTowerInfo != null)
        {
            Instance.OnDoSetWatchTowerInfo(watch);
        }
    }

    //充值

    /// <summary>
    /// 限时活动礼包购买返回
    /// </summary>
    public static void OnGotPayChest(S2CGotPayChest say)
    {

        if (Instance.OnS2CGotPayChest != null)
        {
            Instance.OnS2CGotPayChest(say);
        }

    }

    /// <summary>
    /// 许愿反馈
    /// </summary>
    public static void S2CWishingResp(S2CNewWishInfo info)
    {

        if (Instance.OnS2CWishingResp != null)
        {
            Instance.OnS2CWishingResp(info);
        }

    }

    /// <summary>
    /// 开箱子反馈
    /// </summary>
    public static void S2CWishBoxResp(S2CNewWishInfo info)
    {

        if (Instance.OnS2CWishBoxResp != null)
        {
            Instance.OnS2CWishBoxResp(info);
        }

    }

    /// <summary>
    /// 抽奖抽奖
    /// </summary>
    public static void S2CLotteryInfo()
    {

        if (Instance.OnS2CLotteryInfo != null)
        {
            Instance.OnS2CLotteryInfo();
        }

    }
    /// <summary>
    /// Carries no payload, the same as S2CLotteryInfo.
    /// </summary>
    public static void S2CLotteryBoxInfo()
    {

        if (Instance.OnS2CLotteryBoxInfo != null)
        {
            Instance.OnS2CLotteryBoxInfo();
        }

    }

    //连续登录奖励

    /// <summary>
    /// 返回连续登录信息
    /// </summary>
    public static void S2CLoginReward()
    {

        if (Instance.OnS2CLoginReward != null)
        {
            Instance.OnS2CLoginReward();
        }

    }
    /// <summary>
    /// 领取每日登录奖励
    /// </summary>
    public static void S2CGetLoginRewardResp(PBReward info)
    {
        if (Instance.OnS2CGetLoginRewardResp != null)
        {
            Instance.OnS2CGetLoginRewardResp(info);
        }
    }

    /// <summary>
    /// 联盟战争S2CAllianceWarCountUpdate
    /// </summary>
    public static void S2CAllianceWarCountUpdate()
    {
        if (Instance.OnS2CAllianceWarCountUpdate != null)
        {
            Instance.OnS2CAllianceWarCountUpdate();
        }
    }

    /// <summary>
    /// 申请数量发生改变 login.lua中进行数据判断
    /// </summary>
    public static void S2CAllianceApplianceCountUpdate()
    {
        if (Instance.OnS2CAllianceApplianceCountUpdate != null)
        {
            Instance.OnS2CAllianceApplianceCountUpdate();
        }
    }

    /// <summary>
    /// 联盟详情更新
    /// </summary>
    public static void S2CAllianceStatInfo()
    {
        if (Instance.OnS2CAllianceStatInfo != null)
        {
            Instance.OnS2CAllianceStatInfo();
        }
    }

    /// <summary>
    /// 本地需要打开联盟留言tips
    /// </summary>
    public static void LocalOpenAllianceComments()
    {
        if (Instance.OnLocalOpenAllianceComments != null)
        {
            Instance.OnLocalOpenAllianceComments();
        }
    }

    /// <summary>
    /// 离开同盟
    /// </summary>
    public static void S2CAllianceLeave()
    {
        if (Instance.OnS2CAllianceLeave != null)
        {
            Instance.OnS2CAllianceLeave();
        }
    }
    /// <summary>
    /// 解散同盟
    /// </summary>
    public static void S2CAllianceDisMiss()
    {
        if (Instance.OnS2CAllianceDisMiss != null)
        {
            Instance.OnS2CAllianceDisMiss();
        }
    }

    /// <summary>
    /// 留言被清空
    /// </summary>
    public static void S2CAllianceMessageClear()
    {
        if (Instance.OnS2CAllianceMessageClear != null)
        {
            Instance.OnS2CAllianceMessageClear();
        }
    }
    /// <summary>
    /// 转让盟主成功
    /// </summary>
    public static void S2CAllianceChangeLeaderSuccess()
    {
        if (Instance.OnS2CAllianceChangeLeaderSuccess != null)
        {
            Instance.OnS2CAllianceChangeLeaderSuccess();
        }
    }

    /// <summary>
    /// 更改公告成功
    /// </summary>
    public static void S2CAllianceChangeRecruitSuccess()
    {
        if (Instance.OnS2CAllianceChangeRecruitSuccess != null)
        {
            Instance.OnS2CAllianceChangeRecruitSuccess();
        }
    }

    /// <summary>
    /// 盟友升级降级
    /// </summary>
    public static void S2CAllianceChangeMember()
    {
        if (Instance.OnS2CAllianceChangeMember != null)
        {
            Instance.OnS2CAllianceChangeMember();
        }
    }
    /// <summary>
    /// 更改联盟名字成功
    /// </summary>
    public static void S2CAllianceChangeNameSuccess()
    {
        if (Instance.OnS2CAllianceChangeNameSuccess != null)
        {
            Instance.OnS2CAllianceChangeNameSuccess();
        }
    }

    /// <summary>
    /// 更改徽章成功
    /// </summary>
    public static void S2CAllianceChangeSymbolSuccess()
    {
        if (Instance.OnS2CAllianceChangeSymbolSuccess != null)
        {
            Instance.OnS2CAllianceChangeSymbolSuccess();
        }
    }
    /// <summary>
    /// Forwards the id of the alliance store item that was bought.
    /// </summary>
    public static void S2CAllianceStoreItemBuy(int itemID)
    {
        if (Instance.OnS2CAllianceStoreItemBuy != null)
        {
            Instance.OnS2CAllianceStoreItemBuy(itemID);
        }
    }

    /// <summary>
    /// 盟友数据改变通知监听
    /// </summary>
    public static void S2CGetMemebersLater()
    {
        if (Instance.OnS2CGetMemebersLater != null)
        {
            Instance.OnS2CGetMemebersLater();
        }
    }
    /// <summary>
    /// Like S2CGetMemebersLater, this passes nothing, and subscribers pull the data themselves.
    /// </summary>
    public static void S2CGetHelpsLater()
    {
        if (Instance.OnS2CGetHelpsLater != null)
        {
            Instance.OnS2CGetHelpsLater();
        }
    }
    /// <summary>
    /// Passes no payload.
    /// </summary>
    public static void S2CGetTowerResLater()
    {
        if (Instance.OnS2CGetTowerResLater != null)
        {
            Instance.OnS2CGetTowerResLater();
        }
    }
    /// <summary>
    /// Passes no payload.
    /// </summary>
    public static void S2CGetGiftsLater()
    {
        if (Instance.OnS2CGetGiftsLater != null)
        {
            Instance.OnS2CGetGiftsLater();
        }
    }

    /// <summary>
    /// 行军队伍数量改变
    /// </summary>
    public static void S2CPlayerMarchInit()
    {
        if (Instance.OnS2CPlayerMarchInit != null)
        {
            Instance.OnS2CPlayerMarchInit();
        }
    }
    
    /// <summary>
    /// Forwards one march entry. Compare S2CPlayerMarchInit, which passes nothing.
    /// </summary>
    public static void S2CPlayerMarchChange(PBMarchInfo info)
    {
        if (Instance.OnS2CPlayerMarchChange != null)
        {
            Instance.OnS2CPlayerMarchChange(info);
        }
    }

    /// <summary>
    /// 建筑改变修改城镇中心和保护罩状态
    /// </summary>
    public static void S2CTowerChange(S2CTower info)
    {
        if (Instance.OnS2CTowerChange != null)
        {
            Instance.OnS2CTowerChange(info);
        }
    }

    /// <summary>
    /// Forwards a single changed land resource entry.
    /// </summary>
    public static void S2CLandResChange(PBRss info)
    {
        if (Instance.OnS2CLandResChange != null)
        {
            Instance.OnS2CLandResChange(info);
        }
    }

    /// <summary>
    /// 城战开始
    /// </summary>
    public static void S2CCityWarBegin()
    {
        if (Instance.OnS2CCityWarBegin!=null)
        {
            Instance.OnS2CCityWarBegin();
        }
    }
    /// <summary>
    /// 城战结束显示动画
    /// </summary>
    public static void S2CCityWarOver(int result)
    {
        if (Instance.OnS2CCityWarOver!=null)
        {
            Instance.OnS2CCityWarOver(result);
        }
    }

    /// <summary>
    /// 缓存服务器过了更新时间的次数
    /// </summary>
    public static void S2CRefreshMaxRallyCount(int count)
    {
        if (Instance.OnRefreshMaxRallyCount != null)
        {
            Instance.OnRefreshMaxRallyCount(count);
        }
    }

    /// <summary>
    /// 查看奇迹的信息并显示
    /// </summary>
    public static void S2CShowWonderInfo(S2CWonderInfo info)
    {
        if (Instance.OnShowWonderInfo != null)
        {
             Instance.OnShowWonderInfo(info);
        }
    }

    /// <summary>
    /// 我自己派遣的部队数量的变化事件，通知似的
    /// </summary>
    public static void S2CMiracleWarMarch(S2CWonderWarMarch info = null)
    {
        // info defaults to null, so a call with no argument still reaches subscribers. Every
        // subscriber must accept a null info.
        if (Instance.OnS2CMiracleWarMarch != null)
        {
            Instance.OnS2CMiracleWarMarch(info);
        }
    }

    /// <summary>
    /// 我自己派遣的部队数量添加
    /// </summary>
    public static void S2CMiracleWarMarchAdd(IMiracle info = null)
    {
        // info may be null when called with no argument, and subscribers must handle that.
        if (Instance.OnS2CMiracleWarMarchAdd != null)
        {
            Instance.OnS2CMiracleWarMarchAdd(info);
        }
    }

    /// <summary>
    /// 我自己派遣的部队数量删除
    /// </summary>
    public static void S2CMiracleWarMarchDel(IMiracle info = null)
    {
        // info may be null when called with no argument, and subscribers must handle that.
        if (Instance.OnS2CMiracleWarMarchDel != null)
        {
            Instance.OnS2CMiracleWarMarchDel(info);
        }
    }

    /// <summary>
    /// 我自己派遣的部队数量更新
    /// </summary>
    public static void S2CMiracleWarMarchUpdata(IMiracle info = null)
    {
        // info may be null when called with no argument, and subscribers must handle that.
        if (Instance.OnS2CMiracleWarMarchUpdata != null)
        {
            Instance.OnS2CMiracleWarMarchUpdata(info);
        }
    }

    /// <summary>
    /// 战争状态无动作更新
    /// </summary>
    public static void S2CMiracleWarMarchStateNoAction(S2CWonderWar info = null)
    {
        // info may be null when called with no argument, and subscribers must handle that.
        if (Instance.OnS2CMiracleWarMarchStateNoAction != null)
        {
            Instance.OnS2CMiracleWarMarchStateNoAction(info);
        }
    }

    /// <summary>
    /// 战争等待前状态更新
    /// </summary>
    public static void S2CMiracleWarMarchStateWaiting(S2CWonderWar info = null)
    {
        // info may be null when called with no argument, and subscribers must handle that.
        if (Instance.OnS2CMiracleWarMarchStateWaiting != null)
        {
            Instance.OnS2CMiracleWarMarchStateWaiting(info);
        }
    }

    /// <summary>
    /// 战争结果后状态更新
    /// </summary>
    public static void S2CMiracleWarMarchStateResult(S2CWonderWar info = null)
    {
        // info may be null when called with no argument, and subscribers must handle that.
        if (Instance.OnS2CMiracleWarMarchStateResult != null)
        {
            Instance.OnS2CMiracleWarMarchStateResult(info);
        }
    }

    /// <summary>
    /// 战争状态 全局
    /// </summary>
    public static void S2CMiracleWar(S2CWonderWar info = null)
    {
        if (Instance.OnS2CMiracleWarEvent != null)
        {
            Instance.OnS2CMiracleWarEvent(null);
        }
    }

    /// <summary>
    /// 状态改变
    /// </summary>
    public static void S2CMiracleChangeState(PBRss info = null)
    {
        // info may be null when called with no argument, and subscribers must handle that.
        if (Instance.OnS2CMiracleChangeState != null)
        {
            Instance.OnS2CMiracleChangeState(info);
        }
    }

    /// <summary>
    /// 个人详情好友的弹出框
    /// </summary>
    public static void S2CWonderMarchs(S2CMarches info)
    {
        if (Instance.OnS2CWonderMarchs != null)
        {
            Instance.OnS2CWonderMarchs(info);
        }
    }

    /// <summary>
    /// 奇迹主界面英雄守护队形更新
    /// </summary>
    public static void S2CMiracleMarchGuard(IMiracle info, int addordel)
    {
        if (Game.Instance.OnS2CMiracleMarchGuard != null)
        {
            // addordel is forwarded as given, and its meaning is left to the subscriber.
            Instance.OnS2CMiracleMarchGuard(info, addordel);
        }
    }

    /// <summary>
    /// 英雄进攻队形更新
    /// </summary>
    public static void S2CMiracleMarchAction(IMiracle info, int addordel)
    {
        if (Game.Instance.OnS2CMiracleMarchAction != null)
        {
            // addordel is forwarded as given, and its meaning is left to the subscriber.
            Game.Instance.OnS2CMiracleMarchAction(info, addordel);
        }
    }

    /// <summary>
    /// 查看奇迹视频
    /// </summary>
    public static void OnS2CGetMiracleVideoList()
    {
        if (Instance.OnS2CGetMiracleVideoList != null)
        {
            // The loading indicator is closed only when someone is subscribed. With no subscriber
            // it stays open.
            LittleLoading.Close();
            // Subscribers run after the indicator is closed, so a handler can open its own
            // indicator without it being closed immediately afterwards.
            Instance.OnS2CGetMiracleVideoList();
        }
    }

    /// <summary>
    /// 返回奇迹集结信息
    /// </summary>
    public static void S2CGetRallyTroops(PBMarchInfo info)
    {
        if (Instance.OnS2CGetRallyTroops != null)
        {
            Instance.OnS2CGetRallyTroops(info);
        }
    }

    /// <summary>
    /// Forwards the destination point of the home teleport.
    /// </summary>
    public static void S2CTeleportHome(PBPoint point)
    {
        if (Instance.OnS2CTeleportHome != null)
        {
            Instance.OnS2CTeleportHome(point);
        }
    }

    /// <summary>
    /// 头像改变执行
    /// </summary>
    public static void S2CHeadChange(string avatar)
    {
        if (Instance.OnS2CHeadChange != null)
        {
            Instance.OnS2CHeadChange(avatar);
        }
    }

    /// <summary>
    /// The five values are passed positionally. Handlers must keep the order x, y, rallyId, count,
    /// rallyType, because swapping ints would not cause a compile error.
    /// </summary>
    public static void S2CMaxRallyCount(int x, int y, int rallyId, int count, int rallyType)
    {
        if (Instance.OnS2CMaxRallyCount != null)
        {
            Instance.OnS2CMaxRallyCount(x, y, rallyId, count, rallyType);
        }
    }
    /// <summary>
    /// 迁城返回执行
    /// </summary>
    public static void S2CTeleport(S2CTeleport info)
    {
        if (Instance.OnS2CTeleport != null)
        {
            Instance.OnS2CTeleport(info);
        }
    }

    /// <summary>
    /// Passes no payload, so subscribers read the new city point elsewhere.
    /// </summary>
    public static void WorldCityPointChange()
    {
        if (Instance.OnWorldCityPointChanged != null)
        {
            Instance.OnWorldCityPointChanged();
        }
    }

    /// <summary>
    /// 加入或者创建联盟成功
    /// </summary>
    public static void S2CAllianceJoinOrCreate()
    {
        if (Instance.OnS2CAllianceJoinOrCreate != null)
        {
            Instance.OnS2CAllianceJoinOrCreate();
        }
    }

    /// <summary>
    /// 获取联盟列表成功
    /// </summary>
    public static void S2CGetAllicesList()
    {
        if (Instance.OnS2CGetAllicesList != null)
        {
            Instance.OnS2CGetAllicesList();
        }
    }

    /// <summary>
    /// 受伤监控
    /// </summary>
    public static void MonitorS2CWound()
    {
        if (Instance.OnMonitorS2CWound != null)
        {
            Instance.OnMonitorS2CWound();
        }
    }

    /// <summary>
    /// 英雄升级监控
    /// </summary>
    public static void S2CHeroLevelUpdate()
    {
        if (Instance.OnS2CHeroLevelUpdate != null)
        {
            Instance.OnS2CHeroLevelUpdate();
        }
    }

    /// <summary>
    /// 英雄经验改变监控
    /// </summary>
    public static void S2CHeroExpUpdate()
    {
        if (Instance.OnS2CHeroExpUpdate != null)
        {
            Instance.OnS2CHeroExpUpdate();
        }
    }

    /// <summary>
    /// Forwards the id of the academy skill that changed.
    /// </summary>
    public static void S2CAcademySkillUpdate(int id)
    {
        if (Instance.OnS2CAcademySkillUpdate != null)
        {
            Instance.OnS2CAcademySkillUpdate(id);
        }
    }

    /// <summary>
    /// Forwards the id of what was unlocked.
    /// </summary>
    public static void S2CUnlockOk(int id)
    {
        if (Instance.OnS2CUnlockOk != null)
        {
            Instance.OnS2CUnlockOk(id);
        }
    }

    /// <summary>
    /// 接收联盟聊天消息
    /// </summary>
    public static void S2CChatUpdate(PBChatMessage info)
    {
        if (Instance.OnS2CChatUpdate != null)
        {
            Instance.OnS2CChatUpdate(info);
        }
    }

    /// <summary>
    /// Alliance chat uses PBChatRecord, while S2CChatUpdate uses PBChatMessage.
    /// </summary>
    public static void S2CAllianceChatUpdate(PBChatRecord info)
    {
        if (Instance.OnS2CAllianceChatUpdate != null)
        {
            Instance.OnS2CAllianceChatUpdate(info);
        }
    }

    /// <summary>
    /// Kingdom chat uses the same record type as alliance chat, but goes through a separate event.
    /// </summary>
    public static void S2CKingdomChatUpdate(PBChatRecord info)
    {
        if (Instance.OnS2CKingdomChatUpdate != null)
        {
            Instance.OnS2CKingdomChatUpdate(info);
        }
    }

    /// <summary>
    /// Forwards a chat room message record.
    /// </summary>
    public static void S2CChatRoomMessageUpdate(S2CChatRoomRecord info)
    {
        if (Instance.OnS2CChatRoomMessageUpdate != null)
        {
            Instance.OnS2CChatRoomMessageUpdate(info);
        }
    }

    /// <summary>
    /// Forwards a friend message record.
    /// </summary>
    public static void S2CFriendMessageUpdate(S2CFriendRecord info)
    {
        if (Instance.OnS2CFriendMessageUpdate != null)
        {
            Instance.OnS2CFriendMessageUpdate(info);
        }
    }

    /// <summary>
    /// Forwards the updated chat room info.
    /// </summary>
    public static void S2CChatRoomUpdate(S2CChatRoomInfo info)
    {
        if (Instance.OnS2CChatRoomUpdate != null)
        {
            Instance.OnS2CChatRoomUpdate(info);
        }
    }

    /// <summary>
    /// Forwards the room identifier as the PBLong wrapper, not a raw long.
    /// </summary>
    public static void S2CChatRoomDeleteUpdate(PBLong info)
    {
        if (Instance.OnS2CChatRoomDeleteUpdate != null)
        {
            Instance.OnS2CChatRoomDeleteUpdate(info);
        }
    }

    /// <summary>
    /// Forwards the member list of a chat room.
    /// </summary>
    public static void S2CChatRoomGetMember(S2CChatRoomMember info)
    {
        if (Instance.OnS2CChatRoomGetMember != null)
        {
            Instance.OnS2CChatRoomGetMember(info);
        }
    }

    /// <summary>
    /// Forwards the member who joined.
    /// </summary>
    public static void S2CChatRoomJoinNotice(PBChatMember info)
    {
        if (Instance.OnS2CChatRoomJoinNotice != null)
        {
            Instance.OnS2CChatRoomJoinNotice(info);
        }
    }

    /// <summary>
    /// Raised from the client side, not by a server message. The count is forwarded unchanged.
    /// </summary>
    public static void C2CChangeMessageNum(int info)
    {
        if (Instance.OnC2CChangeMessageNum != null)
        {
            Instance.OnC2CChangeMessageNum(info);
        }
    }

    /// <summary>
    /// Client-side event, and the room message count is forwarded unchanged.
    /// </summary>
    public static void C2CChangeRoomMessageNum(int info)
    {
        if (Instance.OnC2CChangeRoomMessageNum != null)
        {
            Instance.OnC2CChangeRoomMessageNum(info);
        }
    }

    /// <summary>
    /// Forwards the chatter info to subscribers.
    /// </summary>
    public static void C2CchaterInfo(S2CChaterInfo info)
    {
        if (Instance.OnC2CchaterInfo != null)
        {
            Instance.OnC2CchaterInfo(info);
        }
    }

    /// <summary>
    /// Client-side event with no payload.
    /// </summary>
    public static void C2CChangeOnlineNum()
    {
        if (Instance.OnC2CChangeOnlineNum != null)
        {
            Instance.OnC2CChangeOnlineNum();
        }
    }

    /// <summary>
    /// Forwards the search results list.
    /// </summary>
    public static void S2CSearchFriend(S2CPlayerInfoList info)
    {
        if (Instance.OnS2CSearchFriend != null)
        {
            Instance.OnS2CSearchFriend(info);
        }
    }

    /// <summary>
    /// Forwards the raw long as received.
    /// </summary>
    public static void S2COnlineUpdate(long info)
    {
        if (Instance.OnS2COnlineUpdate != null)
        {
            Instance.OnS2COnlineUpdate(info);
        }
    }

    /// <summary>
    /// Forwards the removed friend's id as a raw long.
    /// </summary>
    public static void S2CFriendDelete(long info)
    {
        if (Instance.OnS2CFriendDelete != null)
        {
            Instance.OnS2CFriendDelete(info);
        }
    }

    /// <summary>
    /// Forwards the updated friend info.
    /// </summary>
    public static void S2CFriendUpdate(S2CFriendInfo info)
    {
        if (Instance.OnS2CFriendUpdate != null)
        {
            Instance.OnS2CFriendUpdate(info);
        }
    }

    /// <summary>
    /// Passes no payload.
    /// </summary>
    public static void S2CFriendYaoqingUpdate()
    {
        if (Instance.OnS2CFriendYaoqingUpdate != null)
        {
            Instance.OnS2CFriendYaoqingUpdate();
        }
    }

    /// <summary>
    /// Passes no payload.
    /// </summary>
    public static void S2CFriendBeiyaoaoqingUpdate()
    {
        if (Instance.OnS2CFriendBeiyaoaoqingUpdate != null)
        {
            Instance.OnS2CFriendBeiyaoaoqingUpdate();
        }
    }

    /// <summary>
    /// Forwards the new block entry.
    /// </summary>
    public static void S2CFriendBlockAdd(S2CFriendBlock info)
    {
        if (Instance.OnS2CFriendBlockAdd != null)
        {
            Instance.OnS2CFriendBlockAdd(info);
        }
    }

    /// <summary>
    /// Forwards the id removed from the block list.
    /// </summary>
    public static void S2CFriendBlockDelete(long info)
    {
        if (Instance.OnS2CFriendBlockDelete != null)
        {
            Instance.OnS2CFriendBlockDelete(info);
        }
    }

    /// <summary>
    /// Forwards a key/value pair of long id and new name.
    /// </summary>
    public static void S2CFriendChangeNameNotice(PBLongStringKeyValue info)
    {
        if (Instance.OnS2CFriendChangeNameNotice != null)
        {
            Instance.OnS2CFriendChangeNameNotice(info);
        }
    }

    /// <summary>
    /// Forwards a key/value pair of long id and new power.
    /// </summary>
    public static void S2CFriendChangePowerNotice(PBLongIntKeyValue info)
    {
        if (Instance.OnS2CFriendChangePowerNotice != null)
        {
            Instance.OnS2CFriendChangePowerNotice(info);
        }
    }

    /// <summary>
    /// Client-side toggle. true and false are forwarded as given.
    /// </summary>
    public static void C2CShowEffect(bool ifShow)
    {
        if (Instance.OnC2CShowEffect != null)
        {
            Instance.OnC2CShowEffect(ifShow);
        }
    }

    /// <summary>
    /// Client-side toggle for window effects.
    /// </summary>
    public static void C2CShowWindowEffect(bool ifShow)
    {
        if (Instance.OnC2CShowWindowEffect != null)
        {
            Instance.OnC2CShowWindowEffect(ifShow);
        }
    }

    /// <summary>
    /// 世界开门红,复活节。所有的职业和联盟竞赛
    /// </summary>
    public static void S2CEventInfo(S2CEventInfo info)
    {
        if (Instance.OnS2CEventInfo != null)
        {
            Instance.OnS2CEventInfo(info);
        }
    }

    /// <summary>
    /// 世界开门红,复活节。所有的职业和联盟竞赛
    /// </summary>
    public static void S2CEventMemberPoint(PBLongIntMap info)
    {
        if (Instance.OnS2CEventMemberPoint != null)
        {
            Instance.OnS2CEventMemberPoint(info);
        }
    }

    /// <summary>
    /// 世界开门红,复活节。所有的职业和联盟竞赛
    /// </summary>
    public static void S2CEventRecord(S2CEventRecords info)
    {
        if (Instance.OnS2CEventRecord != null)
        {
            Instance.OnS2CEventRecord(info);
        }
    }

    /// <summary>
    /// 世界开门红,复活节。所有的职业和联盟竞赛
    /// </summary>
    public static void S2CEventRank(S2CEventRanking info)
    {
        if (Instance.OnS2CEventRank != null)
        {
            Instance.OnS2CEventRank(info);
        }
    }

    /// <summary>
    /// 世界开门红,复活节。所有的职业和联盟竞赛
    /// </summary>
    public static void S2CEventRewards(S2CEventRewards info)
    {
        if (Instance.OnS2CEventRewards != null)
        {
            Instance.OnS2CEventRewards(info);
        }
    }

    public static void MonitorRefreshMission(S2CRefreshMission info)
    {
        // QuestMgr is refreshed before subscribers are notified, so a handler that reads QuestMgr
        // sees the new daily missions. If the two steps were reversed, screens would redraw from
        // stale quest data. QuestMgr runs even when nobody is subscribed.
        QuestMgr.RefreshDailyMission(info);
        if (Instance.OnMonitorRefreshMission != null)
        {
            Instance.OnMonitorRefreshMission(info);
        }
    }

    /// <summary>
    /// Unlike the Monitor* mission handlers, this one changes no QuestMgr state and only notifies
    /// subscribers.
    /// </summary>
    public static void QuestRewardSuccess()
    {
        if (Instance.OnQuestRewardSuccess != null)
        {
            Instance.OnQuestRewardSuccess();
        }
    }

    public static void MonitorMissionResp(S2CMissionInfo info)
    {
        // The empire quest is updated in QuestMgr first, and the same info is then passed on.
        // Subscribers can rely on QuestMgr already matching info.
        QuestMgr.UpdateEmpireQuest(info);
        if (Instance.OnMonitorMissionResp != null)
        {
            Instance.OnMonitorMissionResp(info);
        }
    }

    /// <summary>
    /// Only subscribers are told which quest type changed. QuestMgr is not updated here.
    /// </summary>
    public static void UpdateQuestProgress(int type)
    {
        if (Instance.OnUpdateQuestProgress != null)
        {
            Instance.OnUpdateQuestProgress(type);
        }
    }

    /// <summary>
    /// Every mission in the list is applied to QuestMgr, and subscribers are notified once at the
    /// end, not once per mission.
    /// </summary>
    public static void MonitorMissionInfo(S2CMission list)
    {
        // A null list or a null infos throws here, before QuestMgr or any subscriber is touched.
        // An empty infos changes nothing in QuestMgr, but subscribers are still notified.
        foreach(S2CMissionInfo info in list.infos)
        {
            QuestMgr.UpdateEmpireQuest(info);
        }

        // This event carries no payload, so subscribers must read the updated missions from
        // QuestMgr. That only works because the loop above has already finished.
        if (Instance.OnMonitorMissionInfo != null)
        {
            Instance.OnMonitorMissionInfo();
        }
    }

    public static void MonitorDailyMissionResp(S2CDailyMissionInfo info)
    {
        // Quest info is stored before dispatch, following the same ordering rule as the other
        // mission handlers.
        QuestMgr.UpdateQuestInfo(info);
        if (Instance.OnMonitorDailyMissionRespInfo != null)
        {
            Instance.OnMonitorDailyMissionRespInfo(info);
        }
    }

    public static void MonitorDailyMission(S2CDailyMission info)
    {
        // The daily mission state is written into QuestMgr before subscribers get info.
        QuestMgr.UpdateDailyMission(info);
        if (Instance.OnMonitorDailyMission != null)
        {
            Instance.OnMonitorDailyMission(info);
        }
    }

    /// <summary>
    /// S2C and C2C item updates are separate events. A screen that needs both must subscribe to
    /// both.
    /// </summary>
    public static void S2CItemUpdate(int itemId)
    {
        if (Instance.OnS2CItemUpdate != null)
        {
            Instance.OnS2CItemUpdate(itemId);
        }
    }

    /// <summary>
    /// Client-side counterpart of S2CItemUpdate.
    /// </summary>
    public static void C2CItemUpdate(int itemId)
    {
        if (Instance.OnC2CItemUpdate != null)
        {
            Instance.OnC2CItemUpdate(itemId);
        }
    } 
    
    /// <summary>
    /// Passes no payload.
    /// </summary>
    public static void S2CWeaponDebrisUpdate()
    {
        if (Instance.OnS2CWeaponDebrisUpdate != null)
        {
            Instance.OnS2CWeaponDebrisUpdate();
        }
    }

    /// <summary>
    /// Forwards the id of the item that was used.
    /// </summary>
    public static void S2CItemUseSuccess(int itemId)
    {
        if (Instance.OnS2CItemUseSuccess != null)
        {
            Instance.OnS2CItemUseSuccess(itemId);
        }
    }

    /// <summary>
    /// Forwards the id of the item that was bought.
    /// </summary>
    public static void S2CItemBuySuccess(int itemId)
    {
        if (Instance.OnS2CItemBuySuccess != null)
        {
            Instance.OnS2CItemBuySuccess(itemId);
        }
    }
    /// <summary>
    /// Passes no payload, so the check result is not included.
    /// </summary>
    public static void S2CStrongholdCheckName()
    {
        if (Instance.OnS2CStrongholdCheckName != null)
        {
            Instance.OnS2CStrongholdCheckName();
        }
    }

    /// <summary>
    /// Forwards the new name string unchanged.
    /// </summary>
    public static void S2CStrongholdChangeName(string name)
    {
        if (Instance.OnS2CStrongholdChangeName != null)
        {
            Instance.OnS2CStrongholdChangeName(name);
        }
    }

    /// <summary>
    /// 监听所有陷阱通知
    /// </summary>
    public static void S2CTrapAllUpdate()
    {
        if (Instance.OnS2CTrapAllUpdate != null)
        {
            Instance.OnS2CTrapAllUpdate();
        }
    }

    /// <summary>
    /// 监听建造/升级士兵返回
    /// </summary>
    public static void S2CBarracksTroopUpdate(S2CTroopInfo bInfo)
    {
        if (Instance.OnS2CBarracksTroopUpdate != null)
        {
            Instance.OnS2CBarracksTroopUpdate(bInfo);
        }
    }
    /// <summary>
    /// Uses the same payload type as S2CBarracksTroopUpdate, but raises a separate event.
    /// </summary>
    public static void S2CBarracksTroopAddUpdate(S2CTroopInfo bInfo)
    {
        if (Instance.OnS2CBarracksTroopAddUpdate != null)
        {
            Instance.OnS2CBarracksTroopAddUpdate(bInfo);
        }
    }


    /// <summary>
    /// 监听全部兵种返回
    /// </summary>
    public static void ShipFactory()
    {
        if (Instance.OnShipFactoryAllTroopUpdate != null)
        {
            Instance.OnShipFactoryAllTroopUpdate();
        }
    }

    /// <summary>
    /// 监听全部兵种返回
    /// </summary>
    public static void S2CTroopAllUpdate()
    {
        if (Instance.OnS2CTroopAllUpdate != null)
        {
            Instance.OnS2CTroopAllUpdate();
        }
    }

    /// <summary>
    /// 监听单个兵种返回的数量
    /// </summary>
    public static void S2CBarrackRealCount(PBInt info)
    {
        if (Instance.OnS2CBarrackRealCount != null)
        {
            Instance.OnS2CBarrackRealCount(info);
        }
    }

    /// <summary>
    /// 监听派遣军团返回
    /// </summary>
    public static void S2CDeliverShip(S2CTroopInfo info)
    {
        if (Instance.OnS2CDeliverShip != null)
        {
            Instance.OnS2CDeliverShip(info);
        }
    }

    /// <summary>
    /// 监听单个城防返回的数量
    /// </summary>
    public static void S2CWallRealCount(PBInt info)
    {
        if (Instance.OnS2CWallRealCount != null)
        {
            Instance.OnS2CWallRealCount(info);
        }
    }

    /// <summary>
    /// 监听某一队形
    /// </summary>
    public static void S2COneFormation(S2CWarShipFormation info)
    {
        if (Instance.OnS2COneFormation != null)
        {
            Instance.OnS2COneFormation(info);
        }
    }

    /// <summary>
    /// 监听某一队形状态
    /// </summary>
    public static void S2COneFormationState(PBIntKeyValue info)
    {
        if (Instance.OnS2COneFormationState != null)
        {
            Instance.OnS2COneFormationState(info);
        }
    }

    /// <summary>
    /// 监听派遣某一支队形支援的返回
    /// </summary>
    public static void S2CGetSupportArmy()
    {
        if (Instance.OnGetSupportArmy != null)
        {
            Instance.OnGetSupportArmy();
        }
    }

    /// <summary>
    /// 监听召回某一支队形支援完毕
    /// </summary>
    public static void GetAllReinforcesArmy()
    {
        if (Instance.OnGetAllReinforcesArmy != null)
        {
            Instance.OnGetAllReinforcesArmy();
        }
    }

    /// <summary>
    /// 监听营地转移成功更新
    /// </summary>
    public static void S2CGetAlertFormation()
    {
        if (Instance.OnGetAlertFormation != null)
        {
            Instance.OnGetAlertFormation();
        }
    }

    /// <summary>
    /// 监听全军出击成功
    /// </summary>
    public static void S2CGetGoAllOut()
    {
        if (Instance.OnGetGoAllOut != null)
        {
            Instance.OnGetGoAllOut();
        }
    }
    

    /// <summary>
    /// 监听自动守卫成功
    /// </summary>
    public static void S2CGetAutoDefence()
    {
        if (Instance.OnGetAutoDefence != null)
        {
            Instance.OnGetAutoDefence();
        }
    }

    /// <summary>
    /// 监听全军戒备
    /// </summary>
    public static void S2CGetPrepareFormation()
    {
        if (Instance.OnGetPrepareFormation != null)
        {
            Instance.OnGetPrepareFormation();
        }
    }

    /// <summary>
    /// 查看全部队形
    /// </summary>
    public static void S2CAllFormation(S2CRoleWarShipFormation info)
    {
        if (Instance.OnS2CAllFormation != null)
        {
            Instance.OnS2CAllFormation(info);
        }
    }
    /// <summary>
    /// 转换和平期状态
    /// </summary>
    public static void S2CIsFristPeaceTime(int index)
    {
        if (Instance.OnS2CIsFristPeaceTime != null)
        {
            Instance.OnS2CIsFristPeaceTime(index);
        }
    }

    /// <summary>
    /// Client-side event with no payload.
    /// </summary>
    public static void C2CGuide()
    {
        if (Instance.OnC2CGuide != null)
        {
            Instance.OnC2CGuide();
        }
    }

    /// <summary>
    /// 新手引导临时控制显示底部按钮
    /// </summary>
    public static void C2CShowBottomBtn(int id)
    {
        if (Instance.OnC2CShowBottomBtn != null)
        {
            Instance.OnC2CShowBottomBtn(id);
        }
    }

    /// <summary>
    /// 强制取消特效
    /// </summary>
    public static void C2CCancleEffect()
    {
        if (Instance.OnC2CCancleEffect != null)
        {
            Instance.OnC2CCancleEffect();
        }
    }

    /// <summary>
    /// Client-side event with no payload.
    /// </summary>
    public static void C2CResetDockBtns()
    {
        if (Instance.OnC2CResetDockBtns != null)
        {
            Instance.OnC2CResetDockBtns();
        }
    }

    /// <summary>
    /// 信件（得到vip信息、是否显示）
    /// </summary>
    public static void S2CVIPLevel()
    {
        if (Instance.OnS2CVIPLevel != null)
        {
            Instance.OnS2CVIPLevel();
        }
    }
    
    /// <summary>
    /// 信件（vip积分变化）
    /// </summary>
    public static void S2CVIPPoint()
    {
        if (Instance.OnS2CVIPPoint != null)
        {
            Instance.OnS2CVIPPoint();
        }
    }

    /// <summary>
    /// 信件（vip剩余时间变化）
    /// </summary>
    public static void S2CVIPTime()
    {
        if (Instance.OnS2CVIPTime != null)
        {
            Instance.OnS2CVIPTime();
        }
    }
    /// <summary>
    /// 反馈（得到每日活跃度信息）
    /// </summary>
    public static void S2CActiveDailyScore()
    {
        if (Instance.OnS2CActiveDailyScore != null)
        {
            Instance.OnS2CActiveDailyScore();
        }
    }
    /// <summary>
    /// 反馈（得到每日活跃度宝箱信息）
    /// </summary>
    public static void S2CActiveDailyBox() 
    {
        if (Instance.OnS2CActiveDailyBox != null)
        {
            Instance.OnS2CActiveDailyBox();
        }
    }

    /// <summary>
    /// 充值信息反馈回来
    /// </summary>
    public static void S2CPay_total_charge_gold()
    {
        if (Instance.OnS2CTotal_charge_gold != null)
        {
            Instance.OnS2CTotal_charge_gold();
        }
    }

    /// <summary>
    /// 刷新充值活动界面
    /// </summary>
    public static void OnActivityRefresh()
    {
        if (Instance.OnRefreshActivity != null)
        {
            Instance.OnRefreshActivity();
        }
    }

    /// <summary>
    /// 服务器下发当前充值活动信息
    /// </summary>
    public static void S2CPay_Get_Charge_Activity_Resp(List<PBChargeActivity> ChargeActivity)
    {
        if (Instance.OnPay_Get_Charge_Activity != null)
        {
            // The list is passed by reference, not copied, so a subscriber that modifies it
            // changes what later subscribers see.
            Instance.OnPay_Get_Charge_Activity(ChargeActivity);
        }
    }
    /// <summary>
    /// 服务器反馈购买礼包结果
    /// </summary>
    public static void S2CPayChestByLevelResp(S2CGotPayChestList mess)
    {
        if (Instance.OnPayChestByLevel != null) {
            Instance.OnPayChestByLevel(mess);
        }
    }
    /// <summary>
    /// 服务器领取充值累计大礼回复
    /// </summary>
    public static void S2CPayRewardResp(S2CGotChargeReward mess)
    {
        if (Instance.OnS2CGotChargeReward != null)
        {
            Instance.OnS2CGotChargeReward(mess);
        }
    }

    /// <summary>
    /// 设置充值回馈活动的条件值( 军团联盟信息更新的时候调用,已经是抽取了的会自动覆盖吗,还是之前要删除一下 还有更新活动的时候,会不会活动会过期 )
    /// </summary>
    public static void S2CsetRewardCNDSingle(PBIntKeyValue value)
    {

        if (Instance.OnsetRewardCND != null)
        {
            Instance.OnsetRewardCND(value);
        }
    }

    /// <summary>
    /// 一次性更新所有条件
    /// </summary>
    public static void S2CsetRewardCNDALL(List<PBIntKeyValue> value)
    {

        if (Instance.OnsetRewardCNDALL != null)
        {
            // The list is shared across all subscribers in the same way.
            Instance.OnsetRewardCNDALL(value);
        }
    }

    /// <summary>
    /// 客户端想判断有没有钱可以买东西  ---决定功能过期,暂时保留,全局通知有钱的东西消失
    /// </summary>
    public static void S2CPayCheck(PBIntKeyValue value)
    {
        if (Instance.OnS2CPayCheck != null)
        {
            Instance.OnS2CPayCheck(value);
        }
    }

    /// <summary>
    /// 刷新推广活动
    /// </summary>
    public static void S2CPromotion(int value)
    {
        if (Instance.OnRefreshPromotion != null)
        {
            Instance.OnRefreshPromotion(value);
        }
    }
    
    /// <summary>
    /// 世界地图发过来的队列一次性全部更新
    /// </summary>
    public static void S2CQueueTimeFinish(QueueTimeType type)
    {
        if (Instance.OnQueueTimeFinish != null)
        {
            Instance.OnQueueTimeFinish(type);
        }
    }

    /// <summary>
    /// 推送队列单个有结束的
    /// </summary>
    public static void S2CQueueTimeFinshInMgr(QueueTimeType type, int indID, PBQueueTimeInfo info = null)
    {
        if (Instance.OnQueueTimeFinishInMgr != null)
        {
            // info defaults to null, so subscribers must handle the case where only type and indID
            // are given.
            Instance.OnQueueTimeFinishInMgr(type, indID, info);
        }
    }

    /// <summary>
    /// 世界地图队列情况数据发生变化(增加,删除,更改数据)(更改数据,建筑升级加速有用)
    /// </summary>
    public static void S2CQueueTimeUpdate(PBQueueTimeInfo ays)
    {
        if (Instance.OnQueueTimeInfoUpdate != null)
        {
            Instance.OnQueueTimeInfoUpdate(ays);
        }
    }

    /// <summary>
    /// 世界资源矿数据更新(部分数据更改,如果没有的话,自动增加,如果有的话自动更改,如果数量为0的话需要做特殊处理)
    /// </summary>
    public static void S2CWorldLandResData(S2CRsses reses)
    {
        if (Instance.OnLandResChange != null)
        {
            // Both this and S2CWorldMarchData forward S2CRsses, but through different events.
            Instance.OnLandResChange(reses);
        }
    }

    /// <summary>
    /// 世界地图野蛮人数据更新
    /// </summary>
    public static void S2CWorldMarchData(S2CRsses reses)
    {
        if (Instance.OnMarchChange != null)
        {
            Instance.OnMarchChange(reses);
        }
    }

    /// <summary>
    /// 世界地图大地图联盟国王数据
    /// </summary>
    public static void S2CWorldKingID(long KingID)
    {
        if (Instance.OnWorldKingIDChange != null)
        {
            Instance.OnWorldKingIDChange(KingID);
        }
    }

    /// <summary>
    /// 自己领土上建筑发生变化
    /// </summary>
    public static void S2CWorldLandBuildingInfo(PBRss info)
    {
        if (Instance.OnPBRssChange != null)
        {
            Instance.OnPBRssChange(info);
        }
    }

    /// <summary>
    /// 领地上资源数据更新
    /// </summary>
    public static void S2CWorldLandResInfo(PBRss info)
    {
        if (Instance.OnLandResInfoChange != null)
        {
            Instance.OnLandResInfoChange(info);
        }
    }

    /// <summary>
    /// 主城数据重置
    /// </summary>
    public static void MonitorMainCityData()
    {
        if (Instance.OnMonitorMainCityData != null)
        {
            Instance.OnMonitorMainCityData();
        }
    }


    /// <summary>
    /// S2CBUildingInfo返回通知
    /// </summary>
    public static void S2CResUpdate(S2CBuildingInfo info)
    {
        if (Instance.OnS2CResUpdate != null)
        {
            Instance.OnS2CResUpdate(info);
        }
    }

    /// <summary>
    /// 登陆游戏服务器
    /// </summary>
    public static void LoginGameServer_bw(string ip, int port)
    {
        // The address string is split on '|' and one entry is picked by GetLoginServer. An input
        // with no '|' gives a one-element array, so the else branch's iips[1] throws
        // IndexOutOfRangeException. A null ip throws before any field is assigned.
        string[] iips = ip.Split('|');
        //判断当前需要测试那个服务器
        //根据login.txt里面的值判定需要读取哪个IP
        if (GameDataLoaderConfig.GetLoginServer == 0)
        {
            // A GetLoginServer value of exactly 0 selects the first entry, and any other value
            // selects the second. For example, "a|b" gives "a" for 0 and "b" for 1 or 7. Entries
            // after the second are never read.
            GameIpConfig.LoginServerIp = iips[0];
        }
        else
        {
            //读资源服的IP和端口时，要读存下来的
            GameIpConfig.LoginServerIp = iips[1];
        }
        // The cast keeps only the low 16 bits of port and does not range-check it. For example,
        // 70000 becomes 4464 and -1 becomes 65535. Callers must pass 0..65535 to get the port they
        // meant.
        GameIpConfig.LoginServerPort = ((ushort)port);//继续登陆游戏服务器
        // The IP and port are stored before subscribers run, so an OnLoginGameServer handler can
        // read them from GameIpConfig. Moving the assignments below this call would hand
        // subscribers the previous server's address.
        if (Instance.OnLoginGameServer != null)
        {
            Instance.OnLoginGameServer();
        }
    }

    /// <summary>
    /// 确定连上游戏服务器，获取活动数据
    /// </summary>
    public static void S2CActivityGetServerTimes_bw(long serverTime)
    {
        if (Instance.OnActvityGetTimes != null)
        {
            Instance.OnActvityGetTimes(serverTime);
        }
    }

    /// <summary>
    /// 改变服务器时间，以便客户端能够知道服务器的时间是多少
    /// </summary>
    /// <param name="serverTime">Server time.</param>
    public static void S2CGetServerTimes_bw(long serverTime)
    {
        if (Instance.OnGetTimes != null)
        {
            Instance.OnGetTimes(serverTime);
        }
    }

    /// <summary>
    /// 检测版本结束通知
    /// </summary>
    public static void CheckVersionOver()
    {
        if (Instance.OnCheckVersionOver != null)
        {
            Instance.OnCheckVersionOver();
        }
    }

    /// <summary>
    /// 登陆失败后重新登陆
    /// </summary>
    public static void ReLoginAfterUpdate()
    {
        if (Instance.OnReLoginAfterUpdate != null)
        {
            Instance.OnReLoginAfterUpdate();
        }
    }

}
