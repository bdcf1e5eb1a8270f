/*
 * Declares, as one part of the partial Game class, the events for mail, alliance, player info,
 * watch towers, pay chests and wishing. Each member is a C# event of its own delegate type, so
 * code outside Game can only add or remove handlers with += and -=, and only Game itself can raise
 * them. An event's field stays null until its first handler is added, so raising it needs a null
 * check such as ?.Invoke. Apart from these handler lists, no state is held here.
 */
using UnityEngine;
public partial class Game : Singleton<Game>{
    /// <summary>
    /// Handlers run in the order they were added; removing a handler that was never added leaves
    /// the list unchanged.
    /// </summary>
    public event OnMarketHelpTime MarketHelpTime;
    public event OnErrorBox ErrorBox;

    /// <summary>
    /// The event keeps a reference to each handler's target object, so a subscriber stays reachable
    /// until it removes its handler.
    /// </summary>
    public event OnMailSend MailSend;
    public event OnS2CGroupDelResp MailGroupDeleteEvent;
    public event OnS2CGetRewardRet MailGetRewardEvent;
    public event OnS2CGetRewardSuccess MailGetRewardSuc;
    public event OnMailGroupNew MailGroupNewEvent;
    public event OnMailNew MailNewEvent;
    public event OnMailLoadMore MailGroupLoadMore;
    public event OnOpenMailInGroupList OpenMailInGroupListEvent;
    /// <summary>
    /// Names starting with On here are the events themselves, not handler methods, and are
    /// subscribed to like the others.
    /// </summary>
    public event OnSortTable OnSortTableEvent;
    public event OnUpdateGroupListInfo UpdateGroupListInfoEvent;
    public event OnMailInGroupCount MailInGroupCountEvent;
    public event OnS2CAllianceNoticeNewGift AllianceNoticeNewGift;

    public event OnJudgeKickOutFromTower JudgeKickOutFromTowerEve;                                  //联盟堡垒中奇观被抢占
    public event OnAllianceHelpTimeDeleteInfo AllianceHelpTimeDeleteInfo;                           //联盟帮助消失信息
    public event OnHallWarAllianceMarches HallWarAllianceMarches;                                   //获取盟友在主城集结
    public event OnDefendWarshipFormation DefendWarshipFormation;                                   //获取法术塔详细信息
    public event OnPirateAttack PirateAttackEve;                                                    //海盗攻击
    public event OnWantedPirateUpdate WantedPirateUpdateEve;                                        //悬赏消除

    public event OnEmbassySendAllSuccess EmbassySendAllSuccess;                                    //大使增援确认发送
    public event OnEmbassySendOneSuccess EmbassySendOneSuccess;                                    //单个增援发送
    public event OnEmbassyReinforcesSuccess EmbassyReinforcesSuccess;                              //增援撤回
    public event OnAllianceHelpTimeNew AllianceHelpTimeNew;                                        //联盟帮助列表更新
    public event OnAllianceApplySuccess AllianceApplySuccess;                                      //申请加入联盟/取消申请{复用}
    public event OnAllianceApplyListResp AllianceApplyListResp;                                    //收到的申请列表
    public event OnAllianceApplyCountResp AllianceApplyCountRespEvent;                             //收到的申请计数
    public event OnAllianceSentListResp AllianceSentListResp;                                      //本人的红点计数
    public event OnAllianceOptResp AllianceOptResp;                                                //联盟管理操作:禅让/解散
    public event OnAllianceReinforceMax AllianceReinforceMax;                                      //增援已达上限
    public event OnAllianceChangeRank AllianceChangeRank;                                          //联盟值权限
    public event OnACommentAddResp ACommentAddResp;                                                //留言板，发布宣言消息
    public event OnAllianceCommentResp AllianceCommentResp;                                        //留言板，拉取留言板信息
    public event OnAllianceEvent OnGetAllianceEvent;                                               //事件，列表获取
    public event OnAllianceEventNoread AllianceEventNoreadUpdate;                                  //事件，未读事件获取
    public event OnAllianceMemberOnLine OnAllianceMemberOnLineEvent;                               //事件，成员上线
    public event OnAllianceMemberOutLine OnAllianceMemberOutLineEvent;                             //事件，成员下线
    /// <summary>
    /// These three events share one meaning in their comments but have separate delegate types, so
    /// a method can be added to each only if its parameters fit that event's delegate.
    /// </summary>
    public event OnAllianceTowerOptInfo AllianceTowerResOptEvent;                                   //联盟堡垒操作信息通知
    public event OnAllianceTowerOptInfoUpdate AllianceTowerResOptUpdateEvent;                       //联盟堡垒操作信息通知
    public event OnAllianceTowerOptInfoRemove AllianceTowerResOptRemoveEvent;                       //联盟堡垒操作信息通知
    public event OnAllianceTowerResHelp AllianceTowerResHelpEvent;                                  //联盟堡垒求助回应
    public event OnAllianceChangeColor AllianceChangeColor;                                        //联盟通知/联盟变色
    public event OnAllianceChangeDesc AllianceChangeDesc;                                          //联盟描述
    /// <summary>
    /// When raised with a plain Invoke, an exception thrown by one handler stops the handlers added
    /// after it from running.
    /// </summary>
    public event OnAddTrackingPositonDel OnAddTrackingPositonEvt; 

    public event OnGetPlayerInfo GetPlayerInfo;                                                    //查询玩家信息
    public event OnOtherAllianceMemberInfo OtherAllianceMemberInfo;                                //查询其他公会成员信息
    public event OnOtherAllianceInfo OtherAllianceInfo;                                            //查询联盟信息
    public event OnOtherRoleHeroInfo OtherRoleHeroInfo;                                            //查询其他角色英雄信息
    public event OnSetTitleSuccess SetTitleSuccess;                                                //查询修改个人称号信息
    public event OnGetTitleInfo GetTitleInfo;                                                      //查询获取个人称号信息
    public event OnMiracleTitleList OnMiracleTitleListEvt;

    /// <summary>
    /// The four watch-tower events are independent lists; adding a handler to one does not add it
    /// to the others.
    /// </summary>
    public event OnReloadWatchTowerDel OnReloadWatchTowerEvt;
    public event OnUpdateWatchTowerInfoListDel OnUpdateWatchTowerInfoListEvt;
    public event OnWathTowerInfoTrigger OnWathTowerInfoTriggerEvt;
    public event OnWatchTowerInfoRmDel OnWatchTowerInfoRmEvt;

    public event OnGotPayChestDel PayChestInfo;

    /// <summary>
    /// If a delegate type here returns a value, raising the event with several handlers gives the
    /// caller only the last handler's result.
    /// </summary>
    public event OnWishRespDelagate WishingResp;
}
