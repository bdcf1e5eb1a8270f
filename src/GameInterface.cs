/*
 * Declares the Game singleton's public notification events, one per kind of response or update. By
 * name they fall into these groups: rewards and lotteries, alliance data, world marches and city
 * wars, miracle wars, teleports and heroes, and chat and friends. Each is a field-like event, so
 * only code inside Game, in any partial part, can raise it. Other classes can only attach or
 * detach handlers with += and -=. An event with no handlers is null, so raising it needs a null
 * check or ?.Invoke.
 */
using UnityEngine;
 
public partial class Game : Singleton<Game>
{
	/// <summary>
	/// Each delegate type is nested in Game, so a handler must match the signature declared there.
	/// </summary>
	public event Game.OnWishBoxRespDelagate WishBoxResp;
	public event Game.OnLotteryInfoDelagate LotteryInfoResp;
	public event Game.OnLotteryBoxInfoDelagate LotteryBoxInfoResp;
	public event Game.OnLoginRewardDelagate LoginRewardResp;
	public event Game.OnGetLoginRewardRespDelagate GetLoginRewardResp;
	public event Game.OnS2CAllianceStoreItemBuy AllianceStoreItemBuy;
	public event Game.OnS2CGetMemebersLater S2CGetMemebersLaterEvent;
	public event Game.OnS2CGetHelpsLater S2CGetHelpsLaterEvent;
	public event Game.OnS2CGetTowerResLater S2CGetTowerResLaterEvent;
	public event Game.OnS2CGetGiftsLater S2CGetGiftsLaterEvent;
	/// <summary>
	/// Game holds a reference to every subscribed handler until it is removed, which keeps the
	/// handler's target object reachable as long as this instance is. A shorter-lived listener
	/// should detach with -= when it goes away.
	/// </summary>
	public event Game.OnS2CPlayerMarchInit S2CPlayerMarchInitEvt;
	public event Game.OnS2CPlayerMarchChange S2CPlayerMarchChangeEvt;
	public event Game.OnS2CTowerChange S2CTowerChangeEvt;
	public event Game.OnS2CLandResChange S2CLandResChangeEvt;
	public event Game.OnS2CCityWarBegin S2CCityWarBeginEvt;
	public event Game.OnS2CCityWarOver S2CCityWarOverEvt;
	public event Game.OnS2CRefreshMaxRallyCountDel S2CRefreshMaxRallyCountEvt;
	public event Game.OnS2CShowWonderInfoDel OnS2CShowWonderInfoEvt;
	public event Game.OnS2CMiracleWarMarch OnS2CMiracleWarMarchEvt;
	public event Game.OnS2CMiracleWarMarchAdd OnS2CMiracleWarMarchAddEvt;
	public event Game.OnS2CMiracleWarMarchDel OnS2CMiracleWarMarchDelEvt;
	public event Game.OnS2CMiracleWarMarchUpdata OnS2CMiracleWarMarchUpdataEvt;
	public event Game.OnS2CMiracleWarMarchStateNoAction OnS2CMiracleWarMarchStateNoActionEvt;
	public event Game.OnS2CMiracleWarMarchStateWaiting OnS2CMiracleWarMarchStateWaitingEvt;
	public event Game.OnS2CMiracleWarMarchStateResult OnS2CMiracleWarMarchStateResultEvt;
	public event Game.OnS2CMiracleWar OnS2CMiracleWarEvt;
	public event Game.OnS2CMiracleChangeState OnS2CMiracleChangeStateEvt;
	public event Game.OnS2CWonderMarchsDel OnS2CWonderMarchsEvt;
	public event Game.OnS2CMiracleMarchGuard OnS2CMiracleMarchGuardEvt;
	public event Game.OnS2CMiracleMarchAction OnS2CMiracleMarchActionEvt;
	public event Game.OnS2CMiracleVideoList OnS2CMiracleVideoListEvt;
	/// <summary>
	/// The spelling and casing vary between names, and C# is case sensitive, so subscribers must
	/// use each name exactly as written.
	/// </summary>
	public event Game.OnS2CGetRallyTroops onS2CGetRallyTroops;
	public event Game.OnS2CTeleportHome TeleportHome;
	public event Game.OnS2CHeadChange HeadChange;
	public event Game.OnS2CMaxRallyCountDel S2CMaxRallyCountEvt;
	public event Game.OnS2CTeleport S2CTeleportEvt;
	public event Game.OnWorldCityPointChange S2CWorldCityPointChange;
	public event Game.OnS2CAllianceJoinOrCreate AllianceJoinOrCreate;
	public event Game.OnS2CGetAllicesList AllicesList;
	public event Game.S2CWoundDelegate S2CWoundEvt;
	public event Game.OnS2CHeroLevelUpdate HeroLevelUpdate;
	public event Game.OnS2CHeroExpUpdate HeroExpUpdate;
	public event Game.OnS2CAcademySkillUpdate AcademySkillUpdate;
	public event Game.OnS2CUnlockOk UnlockOK;
	/// <summary>
	/// A multicast event calls its handlers in the order they were added, and an exception thrown
	/// by one handler stops the handlers after it from running.
	/// </summary>
	public event Game.OnS2CChatUpdate ChatUpdate;
	public event Game.OnS2CAllianceChatUpdate AllianceChatUpdate;
	public event Game.OnS2CKingdomChatUpdate KingdomChatUpdate;
	public event Game.OnS2CChatRoomMessageUpdate ChatRoomMessageUpdate;
	public event Game.OnS2CFriendMessageUpdate FriendMessageUpdate;
	public event Game.OnS2CChatRoomUpdate ChatRoomUpdate;
	public event Game.OnS2CChatRoomDeleteUpdate ChatRoomDeleteUpdate;
	public event Game.OnS2CChatRoomGetMember ChatRoomGetMember;
	public event Game.OnS2CChatRoomJoinNotice ChatRoomJoinNotice;
	public event Game.OnC2CChangeMessageNum ChangeMessageNum;
	public event Game.OnC2CChangeRoomMessageNum ChangeRoomMessageNum;
	public event Game.OnS2CchaterInfo chaterInfo;
	public event Game.OnC2CChangeOnlineNum ChangeOnlineNum;
	public event Game.OnS2CSearchFriend SearchFriend;
	public event Game.OnS2COnlineUpdate OnlineUpdate;
	public event Game.OnS2CFriendDelete FriendDelete;
	public event Game.OnS2CFriendUpdate FriendUpdate;
	public event Game.OnS2CFriendYaoqingUpdate FriendYaoqingUpdate;
	public event Game.OnS2CFriendBeiyaoqingUpdate FriendBeiyaoqingUpdate;
}
