/*
 * Declares the public notification points of the Game singleton as field-like events, grouped into
 * regions for friends, effects, tasks, items, troops, formations, guide, VIP, activities, payment,
 * queues, world data, login and version checks. Other code attaches and detaches handlers with +=
 * and -=. Only code inside Game can raise or reset these events. An event with no handlers is
 * null, so it must be raised with a null check or ?.Invoke. Each event keeps its own invocation
 * list, so a handler added to one event is never called through another event with a similar name.
 */
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using UnityEngine;

// 主程序
public partial class Game : Singleton<Game>
{
    #region event

    #region friend
    /// <summary>
    /// Each friend event has its own delegate type, so a handler's signature must match that
    /// event's delegate and not a shared one.
    /// </summary>
    public event OnS2CFriendBlockAdd FriendBlockAdd;
    public event OnS2CFriendBlockDelete FriendBlockDelete;
    public event OnS2CFriendChangeNameNotice FriendChangeNameNotice;
    public event OnS2CFriendChangePowerNotice FriendChangePowerNotice;
    #endregion
    #region show effect
    public event OnC2CShowEffect ShowEffect;
    public event OnC2CShowWindowEffect ShowWindowEffect;
    #endregion
    #region event
    public event OnS2CEventInfo EventInfo;
    public event OnS2CEventMemberPoint EventMemberPoint;
    public event OnS2CEventRecord EventRecord;
    /// <summary>
    /// Unlike the other events in this region, these two carry a Handle suffix, so subscribers must
    /// use these exact names.
    /// </summary>
    public event OnS2CEventRank S2CEventRankHandle;
    public event OnS2CEventRewards S2CEventRewardsHandle;
    #endregion
    #region task
    public event OnS2CRefreshMission RefreshMissionEvt;
    public event OnQuestRewardSuccess QuestRewardSuccessEvent;
    public event OnS2CMainMissionResp MainMissionRespEvt;
    public event OnS2CUpdateQuestProgress UpdateQuestProgressEvt;
    public event OnS2CMainMissionInfo MainMissionInfoEvt;
    public event OnS2CDailyMissionResp DailyMissionRespEvt;
    public event OnS2CDailyMission DailyMissionEvt;
    #endregion
    #region item
    /// <summary>
    /// ItemUpdate and ItemUpdateC2C use different delegate types. A handler attached to one does
    /// not run when the other is raised, so a listener that needs both must subscribe twice.
    /// </summary>
    public event OnS2CItemUpdate ItemUpdate;
    public event OnC2CItemUpdate ItemUpdateC2C;
    public event OnS2CWeaponDebris OnS2CWeaponDebrisEvent;
    public event OnS2CItemUseSuccess ItemUseSuccess;
    #endregion
    #region union
    public event OnStrongholdCheckName StrongholdCheckName;
    public event OnS2CStrongholdChangeName StrongholdChangeName;
    #endregion
    #region trap & barracks & ship factory & delive ship
    /// <summary>
    /// Removing a handler that was never added has no effect, and adding the same handler twice
    /// makes it run twice per raise. Paired += and -= keep these lists balanced.
    /// </summary>
    public event OnS2CTrapAllUpdate AllTrapUpdate;
    public event OnS2CBarracksTroopUpdate BarracksTroopUpdate;
    public event OnS2CBarracksTroopAddUpdate BarracksTroopAddUpdate;
    public event OnShipFactoryDel ShipFactoryEvt;
    public event OnS2CTroopAllUpdate AllTroopUpdate;
    public event OnS2CBarrackRealCount BarrackRealCount;
    public event OnS2CDeliverShip S2CDeliverShipEvent;
    public event OnS2CWallRealCount WallRealCount;
    #endregion
    #region formation
    public event OnS2COneFormation OneFormation;
    public event OnS2COneFormationState OneFormationState;
    public event OnS2CGetSupportArmy GetSupportArmy;
    public event OnS2CGetAllReinforcesArmy GetReinforcesArmy;
    public event OnS2CGetAlertFormation GetAlertFormation;
    public event OnS2CGetGoAllOut GetGoAllOut;
    public event OnS2CGetAutoDefence GetAutoDefence;
    public event OnS2CGetPrepareFormation GetPrepareFormation;
    public event OnS2CAllFormation AllFormation;
    public event OnS2CIsFristPeaceTime IsFristPeaceTime;
    #endregion
    #region guide
    public event OnC2CGuide Guide;
    /// <summary>
    /// The explicit null initializer here and in later regions gives the same starting state as the
    /// events without one.
    /// </summary>
    public event OnC2CShowBottomBtn ShowBottomBtn = null;
    public event OnC2CCancleEffect CancleEffect = null;
    public event OnC2CResetDockBtns ResetDockBtns = null;
    #endregion
    #region VIP
    public event OnS2CVIPLevel VIPLevel = null;
    public event OnS2CVIPPoint VIPPoint = null;
    public event OnS2CVIPTime VIPTime = null;
    #endregion
    #region day act
    public event OnActiveDailyScore ActiveDailyScoreEve = null;
    public event OnActiveDailyBox ActiveDailyBoxEve = null;
    #endregion
    #region holiday act
    /// <summary>
    /// In this region, the names of the delegate types and events do not follow the On prefix
    /// pattern. Each event must be referenced by its exact declared name.
    /// </summary>
    public event OnS2CPayTotal_change_gold_Del Pay_total_charge_gold = null;
    public event OnActivityRefreshDel OnActivityRefreshEvt = null;
    public event OnS2CPay_Get_Charge_Activity_Resp Pay_Get_Charge_Activity_Resp = null;
    public event PayChestByLevelRespDel PayChestByLevelResp = null;
    public event PayRewardRespDel PayRewardResp = null;
    public event setRewardCNDSingle OnsetRewardCNDSingle = null;
    public event setRewardCNDALL OnsetRewardCNDALL = null;
    public event OnS2CPayCheck S2CPayCheckEvent;
    public event OnS2CPromotion S2CPromotionEvent;
    #endregion
    #region queue time
    /// <summary>
    /// QueueTimeFinish and QueueTimeUpdate use separate delegate types, so a finish and an update
    /// reach different handler lists.
    /// </summary>
    public event OnQueueTimeFinish QueueTimeFinish;
    public event OnS2CQueueTimeUpdate QueueTimeUpdate;
    #endregion
    #region world data
    public event OnS2CWorldLandResDataDel S2CWorldLandResDataEvt;
    public event OnS2CWorldMarchDataDel S2CWorldMarchDataEvt;
    public event OnS2CWorldKingID S2CWorldKingIDEvt;
    public event OnS2CWorldLandBuildingInfoDel S2CWorldLandBuildingInfoEvt;
    public event OnS2CWorldLandResInfoDel S2CWorldLandResInfoEvt;
    public event OnS2CMainCityDel MainCityDataEvt;
    public event OnS2CResUpdate ResUpdateEvt;
    #endregion
    #region gamesvr login
    /// <summary>
    /// These delegates cover login and server time; the game server address only arrives through
    /// GetLoginGameServerIp.
    /// </summary>
    public event OnS2CLoginGameServer GetLoginGameServerIp;
    /// <summary>
    /// Two separate server-time events exist, and a handler on one is not invoked when the other is
    /// raised.
    /// </summary>
    public event OnS2CActivityGetServerTimes ActivityServerTimes;
    public event OnS2CGetServerTimes ServerTimes;
    #endregion
    #region check version
    /// <summary>
    /// These three version-check events each take their own delegate type. Subscribing to one of
    /// them does not subscribe to the other two.
    /// </summary>
    public event OnCheckVersionOver CheckVersionOverEvent;
    public event OnReLoginAfterUpdate ReLoginAfterUpdateEvent;
    public event OnAccountReLoginAfterUpdate ReAccountLoginAfterUpdateEvent;
    #endregion

    #endregion

}
