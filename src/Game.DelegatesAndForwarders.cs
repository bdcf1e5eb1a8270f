/*
 * Relays events for the Game singleton. Network message handlers and client code call its static
 * methods, which look up the singleton and raise the matching instance event, doing nothing when
 * no listener is attached. The delegate types give those events their signatures, from
 * argument-free notices to ones carrying protocol messages, ids or lists. A few methods do more
 * than relay: S2C_CheckVersionLater stores the server list before notifying, S2CGetPlane reacts to
 * the plane command state and may send a request, and S2C_PIRATE_CITY_REWARDS filters rewards
 * before showing them. It also exposes static string settings and the socket manager with its
 * connection state.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using net_pb;

public partial class Game : Singleton<Game>
{
    //for when account login needs to be done again after an update cycle
    public delegate void OnAccountReLoginAfterUpdate();
    /// <summary>
    /// Raises ReAccountLoginAfterUpdateEvent with no arguments, so listeners must read any login
    /// state they need from elsewhere on the instance.
    /// </summary>
    public static void ReAccountLoginAfterUpdate()
    {
        // Invoking a null delegate throws NullReferenceException, so this check turns the call
        // into a silent no-op when nothing is subscribed. Most forwarders in this class follow the
        // same check-then-invoke pattern.
        if (Singleton<Game>.instance.ReAccountLoginAfterUpdateEvent != null)
            Singleton<Game>.instance.ReAccountLoginAfterUpdateEvent();
    }

	//for when the token is invalidated and account login needs to be done again
    public delegate void OnReLoginInvalidToken();
    /// <summary>
    /// Raised when the token is rejected, so listeners can run account login again. It is a
    /// separate event from ReAccountLoginAfterUpdateEvent, which is raised after an update cycle.
    /// </summary>
    public static void CallReloginInvalidToken()
    {
        // When no listener is registered, a rejected token produces no reaction at all from this
        // method.
        if (Singleton<Game>.instance.ReLoginInvalidToken != null)
            Singleton<Game>.instance.ReLoginInvalidToken();
    }

    /// <summary>
    /// Forwards a progress value and its label together to SetProgressEvent. Nothing is clamped or
    /// validated here, so listeners receive the raw value.
    /// </summary>
    public static void SetProgress(float value, string text)
    {
        if (Singleton<Game>.instance.SetProgressEvent != null)
            Singleton<Game>.instance.SetProgressEvent(value, text);
    }

    /// <summary>
    /// The server list is stored before CheckVersionOverEvent fires. Listeners that read ServerList
    /// inside the callback therefore see the new list. Swapping these two steps would hand them the
    /// previous list.
    /// </summary>
    public static void S2C_CheckVersionLater(List<PBServerInfo> serverlist)
    {
        Singleton<Game>.instance.ServerList = serverlist;
        if (Singleton<Game>.instance.CheckVersionOverEvent != null)
            Singleton<Game>.instance.CheckVersionOverEvent();
    }

    public delegate void OnGetServerIpPortLater();
    /// <summary>
    /// Raises GetIpPortLater, an event whose name differs from its delegate type
    /// OnGetServerIpPortLater, so searching by either name alone finds only half of the wiring.
    /// </summary>
    public static void GetServerIpPortLater()
    {
        if (Singleton<Game>.instance.GetIpPortLater != null)
            Singleton<Game>.instance.GetIpPortLater();
    }

    /// <summary>
    /// Types an event that no forwarder in this class raises.
    /// </summary>
    public delegate void OnAfterEnterGame();
    
    public delegate void OnLoginGameLater();
    /// <summary>
    /// Raises LoginGameLaterEvent, which carries no data. Any result of the game login must already
    /// be stored on the instance before this is called.
    /// </summary>
    public static void LoginGameLater()
    {
        if (Singleton<Game>.instance.LoginGameLaterEvent != null)
            Singleton<Game>.instance.LoginGameLaterEvent();
    }

    public delegate void OnCheckGetListLater();
    /// <summary>
    /// Despite its name, this raises CheckGetLaterEvent, which is typed by the OnCheckGetListLater
    /// delegate declared just above. It does not use OnLoginGameLater.
    /// </summary>
    public static void LoginGameServerLater()
    {
        if(Singleton<Game>.instance.CheckGetLaterEvent != null)
        {
            Singleton<Game>.instance.CheckGetLaterEvent();
        }
    }

    public delegate void OnS2CLoginFail();
    /// <summary>
    /// Forwards a login failure with no arguments, so listeners cannot learn the reason from this
    /// call.
    /// </summary>
    public static void S2CLoginFail()
    {
        if (Singleton<Game>.instance.OnS2CLoginFailEvent != null)
            Singleton<Game>.instance.OnS2CLoginFailEvent();
    }

    /// <summary>
    /// One-to-one chat passes a PBChatMessage, while the kingdom and alliance channels below pass a
    /// PBChatRecord.
    /// </summary>
    public delegate void OnS2CChatUpdate(PBChatMessage info);

    public delegate void OnS2CKingdomChatUpdate(PBChatRecord info);

    public delegate void OnS2CAllianceChatUpdate(PBChatRecord info);

    /// <summary>
    /// The friend delegates pass full protocol objects for updates and additions. Deletions, both
    /// of friends and of block entries, pass only the Int64 id.
    /// </summary>
    public delegate void OnS2CFriendUpdate(S2CFriendInfo info);

    public delegate void OnS2CFriendMessageUpdate(S2CFriendRecord info);

    public delegate void OnS2CFriendBlockAdd(S2CFriendBlock info);

    public delegate void OnS2CFriendBlockDelete(Int64 info);

    /// <summary>
    /// The two invitation notices carry no data; listeners must re-read the friend state
    /// themselves.
    /// </summary>
    public delegate void OnS2CFriendYaoqingUpdate();

    public delegate void OnS2CFriendDelete(Int64 info);

    public delegate void OnS2CFriendBeiyaoqingUpdate();

    /// <summary>
    /// Name and power changes arrive as key-value pairs (a long key with a string or an int value).
    /// </summary>
    public delegate void OnS2CFriendChangeNameNotice(PBLongStringKeyValue info);

    public delegate void OnS2CFriendChangePowerNotice(PBLongIntKeyValue info);
    
    /// <summary>
    /// Chat room delegates. Room deletion passes the id wrapped in a PBLong rather than a plain
    /// Int64.
    /// </summary>
    public delegate void OnS2CChatRoomUpdate(S2CChatRoomInfo info);

    public delegate void OnS2CChatRoomMessageUpdate(S2CChatRoomRecord info);

    public delegate void OnS2CChatRoomDeleteUpdate(PBLong info);

    public delegate void OnS2CChatRoomGetMember(S2CChatRoomMember info);

    public delegate void OnS2CChatRoomJoinNotice(PBChatMember info);

    public delegate void OnS2CMainCityDel();

    /// <summary>
    /// The main mission response carries S2CMissionInfo, while OnS2CMainMissionInfo below carries
    /// nothing.
    /// </summary>
    public delegate void OnS2CMainMissionResp(S2CMissionInfo info);

    public delegate void OnS2CMainMissionInfo();

    public delegate void OnS2CDailyMissionResp(S2CDailyMissionInfo info);

    public delegate void OnS2CDailyMission(S2CDailyMission info);

    public delegate void OnS2CRefreshMission(S2CRefreshMission info);
    
    /// <summary>
    /// The resource update passes a whole S2CBuildingInfo. The wall and barrack counts that follow
    /// arrive wrapped in PBInt.
    /// </summary>
    public delegate void OnS2CResUpdate(S2CBuildingInfo info);

    public delegate void OnS2CWallRealCount(PBInt info);

    public delegate void OnS2CBarrackRealCount(PBInt info);

    public delegate void OnS2CHeroLevelUpdate();
    
    public delegate void OnS2CHeroExpUpdate();

    /// <summary>
    /// The online notice passes a raw Int64 value, and the online reward delegates pass the
    /// received protocol objects.
    /// </summary>
    public delegate void OnS2COnlineUpdate(Int64 info);

    public delegate void OnS2COnlineRewardInfo(S2COnlineRewardInfo bInfo);

    public delegate void OnS2COnlineRewardDeliverResp(PBRewardList bInfo);

    /// <summary>
    /// The three VIP notices carry no values, so listeners must read the level, points and time
    /// from stored state.
    /// </summary>
    public delegate void OnS2CVIPLevel();

    public delegate void OnS2CVIPPoint();

    public delegate void OnS2CVIPTime();

    public delegate void OnS2CGameStartDaysDel();

    /// <summary>
    /// The ranking, head icon and search notices from here down carry no payload; the results are
    /// read from the instance by listeners.
    /// </summary>
    public delegate void OnS2CEnterGameDel();

    public delegate void OnS2CPlayerRankingDel();

    public delegate void OnS2CAllianceRankingDel();

    public delegate void OnS2CRankingDetailDel();

    public delegate void OnS2CHeadIconChangeDel();

    public delegate void OnS2CUserRankingDel();
    
    public delegate void OnS2CSearchPlayerList();

    public delegate void OnS2CSearchAllianceList();
    
    public delegate void OnS2CPromotion(int value);

    public delegate void OnS2CGetARes(S2CRoleCreateRss info);

    /// <summary>
    /// Aircraft carrier delegates. Some pass the full S2CAirCraftCarrier, others only an Int32 info
    /// id.
    /// </summary>
    public delegate void OnS2CCVPieceUpdate();

    public delegate void OnS2CCVInfoUpdate(S2CAirCraftCarrier info);

    public delegate void OnS2CGetCV(Int32 infoId);

    public delegate void OnS2CCVAddDelete(Int32 curInfoId);

    /// <summary>
    /// Passes a string argument straight through, unparsed.
    /// </summary>
    public delegate void OnS2CThroughArg(string Through_arg);

    //bind
    public delegate void OnBindAccount(int isBind);

    /// <summary>
    /// Plane and carrier purchase delegates. OnS2CCVBuyAndUpTime signals only a timing change,
    /// while OnS2CCVBuyAndUp carries the updated carrier.
    /// </summary>
    public delegate void OnCVPlaneUpdate();

    public delegate void OnS2CCVReveice(Int32 infoId);

    public delegate void OnS2CCVBuyAndUpTime();

    public delegate void OnS2CCVBuyAndUp(S2CAirCraftCarrier info);
	
	public delegate void OnS2CGetPlane();

    public delegate void OnS2CAirOnACChanged(PBPlaneInfo info);

    /// <summary>
    /// A skill update passes the carrier produce id, the skill id and the new level as three
    /// separate ints.
    /// </summary>
    public delegate void OnCVSkillUpdate(int cvproduceId, int skillID, int skillLv);

    public delegate void OnCVSkillPointUpdate(PBIntKeyValue point);

    public delegate void OnCVSkillResetUpdate();

    public delegate void OnClickCancelUpgradeD();

    public delegate void OnRadarUnLock();

    /// <summary>
    /// Start and end notices for data initialisation; listeners rely on them arriving as a pair.
    /// </summary>
    public delegate void OnExlDataInitStart();

    public delegate void OnExlDataInitEnd();

    public delegate void OnInitPayList();

    /// <summary>
    /// These delegates carry client-side notices rather than server messages. The show/hide ones
    /// pass a bool, and the message count ones pass the new count as an int.
    /// </summary>
    public delegate void OnC2CResetDockBtns();
    public delegate void OnC2CShowBottomBtn(int id);
    public delegate void OnC2CShowEffect(bool ifShow);
    public delegate void OnC2CShowWindowEffect(bool ifShow);
    public delegate void OnC2CCancleEffect();
    public delegate void OnC2CChangeMessageNum(int info);
    public delegate void OnC2CChangeRoomMessageNum(int info);
    public delegate void OnC2CChangeOnlineNum();

    public delegate void OnFullScreen(int num);

    /// <summary>
    /// Pay delegates. OnS2CPay_Get_Charge_Activity_Resp takes the list of charge activities as one
    /// argument.
    /// </summary>
    public delegate void OnS2CPayCheck(PBIntKeyValue value);

    public delegate void OnS2CPayTotal_change_gold_Del();

    public delegate void OnS2CPay_Get_Charge_Activity_Resp(List<PBChargeActivity> ChargeActivity);

    public delegate void OnGotPayChestDel(S2CGotPayChest say);

    /// <summary>
    /// Raises GetServerVersionEvent, typed by the OnGetServerVersion delegate further down.
    /// </summary>
    public static void GetServerVersion()
    {
        if (Singleton<Game>.instance.GetServerVersionEvent != null)
            Singleton<Game>.instance.GetServerVersionEvent();
    }

    /// <summary>
    /// City war delegates. The war-over notice passes an Int32 result code.
    /// </summary>
    public delegate void OnS2CCityWarBegin();
    
    public delegate void OnS2CCityWarOver(Int32 result);

    public delegate void OnS2CStrongholdChangeName(String name);

    public delegate void OnS2CWorldKingID(Int64 KingID);

    public delegate void OnS2CGetTowerResLater();

    /// <summary>
    /// Teleport delegates. A full teleport passes S2CTeleport, while a teleport home passes only
    /// the destination PBPoint.
    /// </summary>
    public delegate void OnS2CTeleport(S2CTeleport info);

    public delegate void OnS2CTeleportHome(PBPoint point);
    
    /// <summary>
    /// Wonder delegates pass the march list, wonder info or land building data received for that
    /// view.
    /// </summary>
    public delegate void OnS2CWonderMarchsDel(S2CMarches info);

    public delegate void OnS2CShowWonderInfoDel(S2CWonderInfo info);

    public delegate void OnS2CWorldLandBuildingInfoDel(PBRss info);

    public delegate void OnS2CGetRallyTroops(PBMarchInfo info);

    //alliance
    public delegate void OnOtherAllianceInfo(PBAlliance ays);

    /// <summary>
    /// Alliance member lists and formations pass the received protocol objects unchanged.
    /// </summary>
    public delegate void OnOtherAllianceMemberInfo(S2CAllianceMemberList ays);
    
    public delegate void OnDefendWarshipFormation(S2CDefendWarshipFormation Marches);
    
    public delegate void OnHallWarAllianceMarches(S2CAllianceMarches Marches);
    
    public delegate void OnS2CGetSupportArmy();

    public delegate void OnS2CGetAllReinforcesArmy();

    public delegate void OnS2CGetPrepareFormation();

    public delegate void OnS2CGetAlertFormation();
    
    /// <summary>
    /// Passes the id of the march that was sent.
    /// </summary>
    public delegate void OnEmbassySendOneSuccess(Int32 MarchId);

    public delegate void OnRoleDataUpdate();

    public delegate void OnS2CBarracksTroopUpdate(S2CTroopInfo bInfo);

    public delegate void OnS2CBarracksTroopAddUpdate(S2CTroopInfo bInfo);

    /// <summary>
    /// Server list and time delegates. Both server time delegates take the time as a long, one for
    /// general use and one for activities.
    /// </summary>
    public delegate void OnS2CGetServer(S2CServerList list);

    public delegate void OnS2CGetServerTimes(long serverTime);

    public delegate void OnS2CActivityGetServerTimes(long serverTime);

    public delegate void OnS2CIsFristPeaceTime(int index);

    public delegate void OnGetServerVersion();

    public delegate void OnS2CCreatSessionSuccess();
    /// <summary>
    /// Raises CreatSessionSuccess with no session data; listeners must read the session state from
    /// the instance.
    /// </summary>
    public static void S2CCreatSessionSuccess()
    {
        if (Singleton<Game>.instance.CreatSessionSuccess != null)
            Singleton<Game>.instance.CreatSessionSuccess();
    }

    public delegate void OnRoleBoostsUpdateTo();

    /// <summary>
    /// A centre prompt passes a text id, a literal text and a colour value together, leaving it to
    /// listeners to choose which text to show.
    /// </summary>
    public delegate void DisplayPromptCenterDelegate(int txtID, string txt, int colorVal);
    /// <summary>
    /// Reads Singleton&lt;Game&gt;.Instance, as the bookmark forwarders below also do, where most
    /// other forwarders read .instance.
    /// </summary>
    public static void MonitorPromptCenter(int txtID, string txt, int colorVal)
    {
        if (Singleton<Game>.Instance.DisplayPromptCenterEvt != null)
            Singleton<Game>.Instance.DisplayPromptCenterEvt(txtID, txt, colorVal);
    }

    /// <summary>
    /// Bookmark delegates. The full list replaces the set, add and edit pass one S2CBookMarkInfo,
    /// and delete passes only the Int32 id.
    /// </summary>
    public delegate void BookMarkInfoDelegate(List<S2CBookMarkInfo> bookMarkInfoList);
    public static void MonitorBookMarkInfo(List<S2CBookMarkInfo> bookMarkInfoList)
    {
        if (Singleton<Game>.Instance.BookMarkInfoEvt != null)
            Singleton<Game>.Instance.BookMarkInfoEvt(bookMarkInfoList);
    }

    public delegate void BookMarkAddDelegate(S2CBookMarkInfo info);
    public static void MonitorBookMarkAdd(S2CBookMarkInfo info)
    {
        if (Singleton<Game>.Instance.BookMarkAddEvt != null)
            Singleton<Game>.Instance.BookMarkAddEvt(info);
    }

    public delegate void BookMarkEditDelegate(S2CBookMarkInfo info);
    public static void MonitorBookMarkEdit(S2CBookMarkInfo info)
    {
        if (Singleton<Game>.Instance.BookMarkEditEvt != null)
            Singleton<Game>.Instance.BookMarkEditEvt(info);
    }

    public delegate void BookMarkDeleteDelegate(Int32 id);
    public static void MonitorBookMarkDelete(Int32 id)
    {
        if (Singleton<Game>.Instance.BookMarkDeleteEvt != null)
            Singleton<Game>.Instance.BookMarkDeleteEvt(id);
    }
	
	/// <summary>
	/// Passes the troop info of the delivered ship.
	/// </summary>
	public delegate void OnS2CDeliverShip(S2CTroopInfo info);

    /// <summary>
    /// The delegates from here to OnS2CWeaponDebris type further events on the instance. Forwarders
    /// for most of them are not in this class.
    /// </summary>
    public delegate void OnACommentAddResp(PBAllianceComment CommentAdd);
    public delegate void OnActiveDailyBox();
    public delegate void OnActiveDailyScore();
    public delegate void OnActivityRefreshDel();
    public delegate void OnAddTrackingPositonDel(S2CTrackLocal ays);
    public delegate void OnAirItemAdd(PBItem Equip);
    public delegate void OnAirItemDelete(int AriId);
    public delegate void OnAllianceApplianceCountUpdate();
    public delegate void OnAllianceApplyCountResp();
    public delegate void OnAllianceApplyListResp();
    public delegate void OnAllianceApplySuccess(long allianceId);
    /// <summary>
    /// List responses for alliance block, apply and invite data pass the whole list in one call.
    /// </summary>
    public delegate void OnAllianceBlockListResp(List<PBAlliance> AllianceBlockList);
    public delegate void OnAllianceBlockPlayerResp(List<PBPlayerInfo> AllianceBlockPlayerList);
    public delegate void OnAllianceChangeColor();
    public delegate void OnAllianceChangeDesc();
    public delegate void OnAllianceChangeLeaderSuccess();
    public delegate void OnAllianceChangeMember();
    public delegate void OnAllianceChangeNameSuccess();
    public delegate void OnAllianceChangeRank(List<S2CAllianceRankChange> changeRank);
    public delegate void OnAllianceChangeRecruitSuccess();
    public delegate void OnAllianceChangeSymbolSuccess();
    public delegate void OnAllianceCommentResp(List<PBAllianceComment> Comment);
    public delegate void OnAllianceDisMiss();
    public delegate void OnAllianceEvent(List<PBAllianceEvent> events);
    public delegate void OnAllianceEventNoread();
    public delegate void OnAllianceGetInvitedMyApplyResp(List<PBAlliance> AllianceInvitedList);
    public delegate void OnAllianceGetMyApplyResp(List<PBAlliance> AllianceMyApplyList);
    public delegate void OnAllianceGiftExpLevelChange();
    public delegate void OnAllianceGiftOpen();
    public delegate void OnAllianceHelpTimeDeleteInfo();
    public delegate void OnAllianceHelpTimeNew(PBAllianceHelpInfo helpInfo);
    public delegate void OnAllianceLeave();
    public delegate void OnAllianceMemberOnLine(PBLong roleId);
    /// <summary>
    /// A member going offline passes a role id with an int time value, while coming online passes
    /// only the id in a PBLong.
    /// </summary>
    public delegate void OnAllianceMemberOutLine(PBLongIntKeyValue roleTime);
    public delegate void OnAllianceMessageClear();
    public delegate void OnAllianceMyInviteSendCount();
    public delegate void OnAllianceNoInPlayerOpt(S2CAllianceOperate NoOpt);
    public delegate void OnAllianceOptResp(S2CAllianceOperate ays);
    public delegate void OnAlliancePostCommentSuccess(PBAllianceComment ays);
    public delegate void OnAllianceReinforceMax(S2CPlayerMaxReinforces ays);
    public delegate void OnAllianceSentListResp();
    public delegate void OnAllianceStatInfo();
    public delegate void OnAllianceTowerOptInfo(PBTowerStore info);
    public delegate void OnAllianceTowerOptInfoRemove(int marchId);
    public delegate void OnAllianceTowerOptInfoUpdate();
    public delegate void OnAllianceTowerResHelp(List<PBIntLongKeyValue> helps);
    public delegate void OnAllianceWarCountUpdate();
    public delegate void OnBgVolume();
    public delegate void OnBuffInit();
    public delegate void OnBuffUpdate();
    public delegate void OnC2CGuide();
    public delegate void OnC2CItemUpdate(int itemId);
    public delegate void OnChangeLanguage();
    public delegate void OnCheckVersionOver();
    public delegate void OnChipUpdate();
    public delegate void OnEmbassyReinforcesSuccess(List<PBMarchInfo> MarchInfo);
    public delegate void OnEmbassySendAllSuccess();
    public delegate void OnEquipmentAdd(PBItem Equip);
    /// <summary>
    /// An equipment change passes the state, the grille id and the equipment id as three ints.
    /// </summary>
    public delegate void OnEquipmentChange(int State, int grilleId, int equipId);
    public delegate void OnEquipmentDelete(int EquipId);
    public delegate void OnEquipmentSwitch();
    public delegate void OnEquipmentUpdate(PBItem Equip);
    public delegate void OnErrorBox(string messageStr);
    public delegate void OnFinishTimeUpdate();
    public delegate void OnGamePing();
    public delegate void OnGetLoginRewardRespDelagate(PBReward info);
    public delegate void OnGetPlayerInfo();
    public delegate void OnGetTitleInfo(S2CTitles titleInfo);
    public delegate void OnGoldUpdate();
    public delegate void OnItemBuySuccess(int itemId);
    public delegate void OnJudgeKickOutFromTower(S2COtherForceTowerAttr info);
    public delegate void OnKeySoundVolume();
    public delegate void OnLevelUpRewardSuccess();
    public delegate void OnLoginRewardDelagate();
    public delegate void OnLotteryBoxInfoDelagate();
    public delegate void OnLotteryInfoDelagate();
    public delegate void OnMailDeleteAll();
    public delegate void OnMailDeleteOnce(PBLongs ays);
    public delegate void OnMailGroupInitCount();
    public delegate void OnMailGroupList();
    public delegate void OnMailGroupNew();
    public delegate void OnMailInGroupCount();
    public delegate void OnMailList();
    public delegate void OnMailListLoadMore(S2CGroupMail ays);
    public delegate void OnMailLoadMore(S2CTypeMail ays);
    public delegate void OnMailNew(S2CMaillInfo mailInfo);
    public delegate void OnMailOpen(S2CMaillInfo ays);
    public delegate void OnMailOpenAll();
    public delegate void OnMailSaveOpt(PBLongIntKeyValue ays);
    public delegate void OnMailSend(S2CMaillInfo ays);
    public delegate void OnMarketHelpTime(int time);
    public delegate void OnMiracleTitleList();
    public delegate void OnMoveInWorld();
    public delegate void OnOpenAllianceComments();
    public delegate void OnOpenMailInGroupList(int groupId, long argId);
    public delegate void OnOtherRoleDateInfo(S2COtherAttbrInfo otherInfo);
    public delegate void OnOtherRoleHeroInfo(S2CHeroInfo ays);
    public delegate void OnPayReward();
    public delegate void OnPirateAttack();
    public delegate void OnPowerUpdate();
    public delegate void OnQuestRewardSuccess();
    public delegate void OnQueueTimeFinish(QueueTimeType type);
    /// <summary>
    /// Because info defaults to null, invoking this delegate may omit it, so handlers must accept a
    /// null PBQueueTimeInfo.
    /// </summary>
    public delegate void OnQueueTimeFinshInMgr(QueueTimeType type, int indID, PBQueueTimeInfo info = null);
    public delegate void OnReLoginAfterUpdate();
    public delegate void OnReloadWatchTowerDel();
    public delegate void OnS2CAcademySkillUpdate(int id);
    public delegate void OnS2CAllFormation(S2CRoleWarShipFormation info);
    public delegate void OnS2CAllianceJoinOrCreate();
    public delegate void OnS2CAllianceNoticeNewGift();
    public delegate void OnS2CAllianceStoreItemBuy(int itemID);
    public delegate void OnS2CEventInfo(S2CEventInfo info);
    public delegate void OnS2CEventMemberPoint(PBLongIntMap info);
    public delegate void OnS2CEventRank(S2CEventRanking info);
    public delegate void OnS2CEventRecord(S2CEventRecords info);
    public delegate void OnS2CEventRewards(S2CEventRewards info);
    public delegate void OnS2CFightScriptID(PBArg3 info);
    public delegate void OnS2CGetAllicesList();
    public delegate void OnS2CGetAutoDefence();
    public delegate void OnS2CGetGiftsLater();
    public delegate void OnS2CGetGoAllOut();
    public delegate void OnS2CGetHelpsLater();
    public delegate void OnS2CGetMemebersLater();
    public delegate void OnS2CGetRewardRet();
    public delegate void OnS2CGetRewardSuccess();
    public delegate void OnS2CGroupDelResp();
    public delegate void OnS2CHeadChange(string avatar);
    public delegate void OnS2CItemUpdate(int itemId);
    public delegate void OnS2CItemUseSuccess(int itemId);
    public delegate void OnS2CLandResChange(PBRss info);
    public delegate void OnS2CLoginGameServer();
    /// <summary>
    /// Passes map coordinates x and y together with the rally id, the count and the rally type as
    /// five ints.
    /// </summary>
    public delegate void OnS2CMaxRallyCountDel(int x, int y, int rallyId, int count, int rallyType);
    /// <summary>
    /// The Miracle delegates below that declare "= null" let callers omit the argument, so handlers
    /// must expect null.
    /// </summary>
    public delegate void OnS2CMiracleChangeState(PBRss info = null);
    /// <summary>
    /// The int addordel tells handlers whether the march is being added or removed, along with the
    /// IMiracle instance.
    /// </summary>
    public delegate void OnS2CMiracleMarchAction(IMiracle info, int addordel);
    public delegate void OnS2CMiracleMarchGuard(IMiracle info, int addordel);
    public delegate void OnS2CMiracleVideoList();
    public delegate void OnS2CMiracleWar(S2CWonderWar info = null);
    public delegate void OnS2CMiracleWarMarch(S2CWonderWarMarch info = null);
    public delegate void OnS2CMiracleWarMarchAdd(IMiracle info = null);
    public delegate void OnS2CMiracleWarMarchDel(IMiracle info = null);
    public delegate void OnS2CMiracleWarMarchStateNoAction(S2CWonderWar info = null);
    public delegate void OnS2CMiracleWarMarchStateResult(S2CWonderWar info = null);
    public delegate void OnS2CMiracleWarMarchStateWaiting(S2CWonderWar info = null);
    public delegate void OnS2CMiracleWarMarchUpdata(IMiracle info = null);
    public delegate void OnS2CMonthReward();
    public delegate void OnS2COneFormation(S2CWarShipFormation info);
    public delegate void OnS2COneFormationState(PBIntKeyValue info);
    public delegate void OnS2CPlayerMarchChange(PBMarchInfo info);
    public delegate void OnS2CPlayerMarchInit();
    public delegate void OnS2CQueueTimeUpdate(PBQueueTimeInfo ays);
    public delegate void OnS2CRefreshMaxRallyCountDel(int count);
    public delegate void OnS2CSearchFriend(S2CPlayerInfoList info);
    public delegate void OnS2CTowerChange(S2CTower info);
    public delegate void OnS2CTrapAllUpdate();
    public delegate void OnS2CTroopAllUpdate();
    public delegate void OnS2CUnlockOk(int id);
    public delegate void OnS2CUpdateQuestProgress(int type);
    public delegate void OnS2CUseExchange(List<PBReward> ays);
    public delegate void OnS2CWONDER_SEE_SCORE(PBIntKeyValue info);
    public delegate void OnS2CWeaponDebris();

    /// <summary>
    /// Online reward information goes to OnlineRewardInfo.
    /// </summary>
    public static void S2COnlineRewardInfo(S2COnlineRewardInfo bInfo)
    {
        if (Singleton<Game>.instance.OnlineRewardInfo != null)
            Singleton<Game>.instance.OnlineRewardInfo(bInfo);
    }
    /// <summary>
    /// Forwards the reward list from an online reward delivery to OnlineRewardDeliverResp
    /// unfiltered.
    /// </summary>
    public static void S2COnlineRewardDeliverResp(PBRewardList bInfo)
    {
        if (Singleton<Game>.instance.OnlineRewardDeliverResp != null)
            Singleton<Game>.instance.OnlineRewardDeliverResp(bInfo);
    }
    
	/// <summary>
	/// Game start days and game enter are forwarded with no data.
	/// </summary>
	public static void OnS2CGameStartDays()
    {
        if(Singleton<Game>.instance.OnS2CGameStartDaysEvt != null)
            Singleton<Game>.instance.OnS2CGameStartDaysEvt();
    }

    public static void OnS2CGameEnter()
    {
        if (Singleton<Game>.instance.OnS2CEnterGameEvt != null)
            Singleton<Game>.instance.OnS2CEnterGameEvt();
    }
    
	/// <summary>
	/// The ranking forwarders pass nothing, so the ranking data must already be stored before they
	/// run.
	/// </summary>
	public static void OnS2CPlayerRankings()
    {
        if (Singleton<Game>.instance.OnS2CPlayerRankingEvt != null)
            Singleton<Game>.instance.OnS2CPlayerRankingEvt();
    }

    public static void OnS2CAllianceRanking()
    {
        if (Singleton<Game>.instance.OnS2CAllianceRankingEvt != null)
            Singleton<Game>.instance.OnS2CAllianceRankingEvt();
    }
    public static void OnS2CRankingDetail()
    {
        if (Singleton<Game>.instance.OnS2CRankingDetailEvt != null)
            Singleton<Game>.instance.OnS2CRankingDetailEvt();
    }
    public static void OnS2CHeadIconChange()
    {
        if (Singleton<Game>.instance.OnS2CHeadIconChangeEvt != null)
            Singleton<Game>.instance.OnS2CHeadIconChangeEvt();

    }
    public static void OnS2CUserRanking()
    {
        if (Singleton<Game>.instance.OnS2CUserRankingEvt != null)
            Singleton<Game>.instance.OnS2CUserRankingEvt();
    }

    /// <summary>
    /// Raises the playerList event, whose name matches neither this method nor its delegate type
    /// OnS2CSearchPlayerList.
    /// </summary>
    public static void S2CSearchPlayerList()
    {
        if (Singleton<Game>.instance.playerList != null)
            Singleton<Game>.instance.playerList();
    }

    /// <summary>
    /// Raises AllianceList, typed by OnS2CSearchAllianceList.
    /// </summary>
    public static void S2CSearchAllianceList()
    {
        if (Singleton<Game>.instance.AllianceList != null)
            Singleton<Game>.instance.AllianceList();
    }

    /// <summary>
    /// Forwards the resources received at role creation to GetARes.
    /// </summary>
    public static void S2CGetARes(S2CRoleCreateRss info)
    {
        if (Singleton<Game>.instance.GetARes != null)
            Singleton<Game>.instance.GetARes(info);
    }
    

    /// <summary>
    /// Raises S2CCVPieceUpdateEvent; the method name spells it CVPieve.
    /// </summary>
    public static void CVPieveUpdate()
    {
        if (Singleton<Game>.instance.S2CCVPieceUpdateEvent != null)
        {
            Singleton<Game>.instance.S2CCVPieceUpdateEvent();
        }
    }

    /// <summary>
    /// Carrier forwarders. Each passes its argument through unchanged to the matching S2C... event.
    /// </summary>
    public static void CVInfoUpdate(S2CAirCraftCarrier info)
    {
        if (Singleton<Game>.instance.S2CCVInfoUpdateEvent != null)
            Singleton<Game>.instance.S2CCVInfoUpdateEvent(info);
    }

    public static void GetCV(Int32 infoId)
    {
        if (Singleton<Game>.instance.S2CGetCVEvent != null)
            Singleton<Game>.instance.S2CGetCVEvent(infoId);
    }

    public static void CVAddDelete(Int32 curInfoId)
    {
        if (Singleton<Game>.instance.CVAddDeleteEvent != null)
            Singleton<Game>.instance.CVAddDeleteEvent(curInfoId);
    }

    /// <summary>
    /// Passes the through argument string unchanged to S2CThroughArgEvent.
    /// </summary>
    public static void ThroughArgDelete(string Through_arg)
    {
        if (Singleton<Game>.instance.S2CThroughArgEvent != null)
            Singleton<Game>.instance.S2CThroughArgEvent(Through_arg);
    }

    /// <summary>
    /// Raises S2CchargeUpdateEvent with the charge arguments. The listeners that should run after
    /// it are raised separately through S2CchargeUpdateAfterDelete, so the order depends on the
    /// caller invoking these two methods in sequence.
    /// </summary>
    public static void S2CchargeUpdateDelete(PBArg3List arg)
    {
        if (Singleton<Game>.instance.S2CchargeUpdateEvent != null)
            Singleton<Game>.instance.S2CchargeUpdateEvent(arg);
    }
    /// <summary>
    /// Raises the follow-up charge event without arguments; it runs only when the caller invokes it
    /// after S2CchargeUpdateDelete.
    /// </summary>
    public static void S2CchargeUpdateAfterDelete()
    {
        if (Singleton<Game>.instance.S2CchargeUpdateAfterEvent != null)
            Singleton<Game>.instance.S2CchargeUpdateAfterEvent();
    }
    //bind
    public static void OnBindAccountDelete(int isBind)
    {
        // Forwards the bind state as an int to OnBindAccountEvent.
        if (Singleton<Game>.instance.OnBindAccountEvent != null)
            Singleton<Game>.instance.OnBindAccountEvent(isBind);
    }

    public static void CVPlaneUpdate()
    {
        if (Singleton<Game>.instance.CVPlaneUpdateEvent != null)
        {
            Singleton<Game>.instance.CVPlaneUpdateEvent();
        }
    }

    /// <summary>
    /// Passes the carrier info id to S2CCVReveiceEvent.
    /// </summary>
    public static void S2CCVReveice(Int32 infoId)
    {
        if (Singleton<Game>.instance.S2CCVReveiceEvent != null)
            Singleton<Game>.instance.S2CCVReveiceEvent(infoId);
    }

    /// <summary>
    /// Timing and purchase notices for carriers go to two separate events.
    /// </summary>
    public static void S2CCVBuyAndUpTime()
    {
        if (Singleton<Game>.instance.S2CCVBuyAndUpTimeEvt != null)
            Singleton<Game>.instance.S2CCVBuyAndUpTimeEvt();
    }

    public static void S2CCVBuyAndUp(S2CAirCraftCarrier info)
    {
        if (Singleton<Game>.instance.S2CCVBuyAndUpEvt != null)
            Singleton<Game>.instance.S2CCVBuyAndUpEvt(info);
    }
	
	/// <summary>
	/// Handles a plane update from the server. The plane listeners run first, so UI state they
	/// refresh is current when the plane-command checks below read ClientRoleInfo.planeInfo.opt.
	/// Everything, including the follow-up request, is skipped when no listener is registered for
	/// GetPlane.
	/// </summary>
	public static void S2CGetPlane(PBHavePlaneInfo ays)
    {
        if (Singleton<Game>.instance.GetPlane != null)
        {
            Singleton<Game>.instance.GetPlane();
            // Both conditions must hold: the UI callback target must exist and the plane command
            // must not be PCO_OFF. Otherwise the panel-closing branch is skipped.
            if (AirPlaneUI.CB != null && Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt != (int)PlaneCommandOpt.PCO_OFF)
            {
                // TagIn values 0, 1 and 5 (and any negative value) pass this check. Values 2 to 4,
                // or above 5, leave the panels open.
                if (AirPlaneUI.CB.TagIn <= 1 || AirPlaneUI.CB.TagIn == 5)
                {
                    if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == (int)PlaneCommandOpt.PCO_ON)
                    {
                        // Unity's Invoke looks up CloseAllUIPanel by name and calls it after a 0.1
                        // second delay. Renaming that method breaks this call only at runtime.
                        AirPlaneUI.CB.Invoke("CloseAllUIPanel", 0.1f);
                    }
                }
            }
            // Reads ays.info directly, so ays itself must not be null. A request is sent only when
            // the message carries info and the command is PCO_ON.
            if (ays.info != null && Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == (int)PlaneCommandOpt.PCO_ON)
            {
                // Sends a fresh plane request, independent of the panel branch above.
                GameSendMsg.C2SGetPlane();
            }
        }
    }



    /// <summary>
    /// Forwards the plane info when planes on the carrier change.
    /// </summary>
    public static void S2CAirOnACChanged(PBPlaneInfo info)
    {
        if (Singleton<Game>.instance.AirOnACChanged != null)
            Singleton<Game>.instance.AirOnACChanged(info);
    }

    /// <summary>
    /// The skill forwarders pass their arguments unchanged. The reset event field is spelled
    /// CVSkilResetUpdateEvent.
    /// </summary>
    public static void CVSkillUpdate(int cvproduceId, int skillID, int skillLv)
    {
        if (Singleton<Game>.instance.CVSkillUpdateEvent != null)
        {
            Singleton<Game>.instance.CVSkillUpdateEvent(cvproduceId, skillID, skillLv);
        }
    }

    public static void CVSkillPointUpdate(PBIntKeyValue point)
    {
        if (Singleton<Game>.instance.CVSkillPointUpdateEvent != null)
        {
            Singleton<Game>.instance.CVSkillPointUpdateEvent(point);
        }
    }

    public static void CVSkillResetUpdate()
    {
        if (Singleton<Game>.instance.CVSkilResetUpdateEvent != null)
        {
            Singleton<Game>.instance.CVSkilResetUpdateEvent();
        }
    }

    /// <summary>
    /// Raises CancelUpgradeEvt with no arguments, typed by OnClickCancelUpgradeD.
    /// </summary>
    public static void OnCancelUpgradeEvt()
    {
        if (Singleton<Game>.instance.CancelUpgradeEvt != null)
        {
            Singleton<Game>.instance.CancelUpgradeEvt();            
        }
    }

    public static void OnRadarUnLockEvt()
    {
        if (Singleton<Game>.instance.RadarUnLockEvt != null)
        {
            Singleton<Game>.instance.RadarUnLockEvt();
        }
    }

    /// <summary>
    /// Start and end of data initialisation are raised by two separate calls, and the caller is
    /// responsible for pairing them.
    /// </summary>
    public static void OnExlDataInitStartEvt()
    {
        if(Singleton<Game>.instance.ExlDataInitStartEvt != null)
        {
            Singleton<Game>.instance.ExlDataInitStartEvt();
        }
    }

    public static void OnExlDataInitEndEvt()
    {
        if (Singleton<Game>.instance.ExlDataInitEndEvt != null)
        {
            Singleton<Game>.instance.ExlDataInitEndEvt();
        }
    }

    /// <summary>
    /// Raises InitPayListEvt with no data, so listeners must read the pay list elsewhere.
    /// </summary>
    public static void OnInitPayListEvt()
    {
        if (Singleton<Game>.instance.InitPayListEvt != null)
        {
            Singleton<Game>.instance.InitPayListEvt();
        }
    }

    /// <summary>
    /// Forwards the pay id to OnUpdatePayActivityEvt. No OnXxx delegate type for this event is
    /// declared in this file.
    /// </summary>
    public static void UpdatePayActivityEvent(int payId)
    {
        if (Singleton<Game>.instance.OnUpdatePayActivityEvt != null)
        {
            Singleton<Game>.instance.OnUpdatePayActivityEvt(payId);
        }
    }

    /// <summary>
    /// Forwards the int argument to FullScreenEvt.
    /// </summary>
    public static void OnFullScreenDelete(int num)
    {
        if (Singleton<Game>.instance.FullScreenEvt!= null)
        {
            Singleton<Game>.instance.FullScreenEvt(num);
        }
    }

    /// <summary>
    /// Reward notices for pay and month rewards carry no data.
    /// </summary>
    public static void S2COnPayReward()
    {
        if(Singleton<Game>.instance.OnPayRewardEvt != null)
        {
            Singleton<Game>.instance.OnPayRewardEvt();
        }
    }

    public static void S2CMonthReward()
    {
        if (Singleton<Game>.instance.OnS2CMonthRewardEvt != null)
        {
            Singleton<Game>.instance.OnS2CMonthRewardEvt();
        }
    }

    /// <summary>
    /// Raises ChangeLanguageEvt so listeners can refresh text; no language value is passed.
    /// </summary>
    public static void OnChangeLanguageEvt()
    {
        if( Singleton<Game>.instance.ChangeLanguageEvt != null)
        {
            Singleton<Game>.instance.ChangeLanguageEvt();
        }
    }

    /// <summary>
    /// Hands the reward list to UseExchangeEvent as received. Unlike the battle reward path, no
    /// reward types are filtered out here.
    /// </summary>
    public static void S2CUseExchange(List<PBReward> ays)
    {
        
        if(Singleton<Game>.instance.UseExchangeEvent != null)
        {
            Singleton<Game>.instance.UseExchangeEvent(ays);
        }
    }

    /// <summary>
    /// These static properties only wrap their backing fields: nothing is validated, and the value
    /// stays null until something assigns it.
    /// </summary>
    public static string MarkingMessage
    {
        get { return _MarkingMessage; }
        set { _MarkingMessage = value; }
    }
    public static string Channel
    {
        get { return _channel; }
        set { _channel = value; }
    }
    public static string Fpid
    {
        get { return _Fpid; }
        set { _Fpid = value; }
    }
    public static string MarkingMsgCode
    {
        get { return _MarkingMsgCode; }
        set { _MarkingMsgCode = value; }
    }


    /// <summary>
    /// Resolves through the singleton on each access, so it returns whatever socket manager the
    /// current instance holds, null included.
    /// </summary>
    public static SocketNetWorkMgr ClientNetWork
    {
        get { return Singleton<Game>.Instance._SocketNetWorkMgr; }
    }

	/// <summary>
	/// Calls the manager without a null check, unlike SocketState, so the socket manager must exist
	/// before this is used.
	/// </summary>
	public void DisConnectSocket(string error)
    {
		_SocketNetWorkMgr.DisConnectSocket (error);
	}
	
	/// <summary>
	/// Passes the state through to the socket manager, which must already exist.
	/// </summary>
	public void SetEventProcessState( bool state)
	{
		_SocketNetWorkMgr.SetEventProcessState(state);
	}
	
    public int SocketState
    {
        get
        {
            // While no socket manager exists, this reports State_DisConnect, so callers can poll
            // it early without a null check of their own.
            if (_SocketNetWorkMgr != null)
                return _SocketNetWorkMgr.SocketState;
            else
                return (int)SocketNetWorkMgr.SocketNetState.State_DisConnect;
        }
    }
    /// <summary>
    /// Forwards the server list to OnS2CGetServerEvent.
    /// </summary>
    public static void S2CGetServerList(S2CServerList list)
    {
        if (Singleton<Game>.instance.OnS2CGetServerEvent != null)
            Singleton<Game>.instance.OnS2CGetServerEvent(list);
    }
    /// <summary>
    /// Passes the key-value score pair unchanged to S2CWONDER_SEE_SCORE_Event.
    /// </summary>
    public static void S2CWONDER_SEE_SCORE(PBIntKeyValue info)
    {
        if (Singleton<Game>.instance.S2CWONDER_SEE_SCORE_Event != null)
            Singleton<Game>.instance.S2CWONDER_SEE_SCORE_Event(info);
    }



    /// <summary>
    /// Shows pirate city rewards through the battle reward display after dropping some reward
    /// types. The list is changed in place, so the caller's object loses those entries too.
    /// </summary>
    public static void S2C_PIRATE_CITY_REWARDS(PBRewardList pbRewardList)
    {


        // A missing message or reward list ends the call quietly without showing anything.
        if (pbRewardList == null || pbRewardList.reward == null)
            return;
        // Removes every reward whose type is 2, 3 or 4. For example, types [1, 3, 5] become [1,
        // 5].
        pbRewardList.reward.RemoveAll(item => item.type >= 2 && item.type <= 4);
        // If only removed types were present, such as [2, 4], nothing is left and no reward window
        // is shown.
        if (pbRewardList.reward.Count <= 0)
            return;

        // Hands the filtered list to Global's battle reward display.
        Global.Instance.ShowRewardForBattle(pbRewardList);
    }
}
