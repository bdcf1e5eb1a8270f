/*
 * Routes server messages, each a MessageStruct with an action code and a body, through a
 * dictionary filled once in the constructor. Each registration wraps its target in a closure.
 * On<T> decodes the body into T with protobuf-net before the call; the untyped On ignores the
 * body. Most handlers first write the new values into Game state (ClientRoleInfo or a manager) and
 * only then raise the Game event, so subscribers read what just arrived. A code registered twice
 * throws while the processor is built; an unregistered code only logs a warning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using net_pb;
using UnityEngine;

/// <summary>
/// 服务器消息分发: 按 S2C_ActionEnumEnum 的编号把消息体(protobuf-net)解成处理方法要的类型, 再调用
/// Game 的 S2C*/Monitor* 方法或管理类的方法. 编号是 static readonly, 不能写 case, 所以在构造里填表.
/// A handler that takes List&lt;X&gt; and has no container message in net_pb gets the body decoded as a
/// bare List&lt;X&gt; (on the wire: repeated field 1, as a container with one repeated field would be).
///
/// Codes that no handler in src takes (they reach the warning in GameMessageProcess):
///   no handler and no state for them in src:
///     10005 S2C_LOGOUT_RESP - the client has already reloaded Login or quit when it sends C2S_LOGOUT
///     10115 S2C_ENERGY_RESP - no energy field or event anywhere
///     10373 S2C_GET_REWARD - no scheduled-task reward handler
///     10391 S2C_TRACK_UPDATE_RESP - S2CTrackInfo is consumed by nothing
///     10900 S2C_WALL_INFO - no wall store or event
///     10956 S2C_SHIP_UP_REALCOUNT - no handler (BarrackRealCount is taken by 10952)
///     12004 S2C_ALLIANCE_CHECK_NAME_RESP - the name check result is read by nothing
///     12008 S2C_ALLIANCE_FIRST_ENTER_REWARD - S2CFirstEnterAlliance has no consumer
///     12021 S2C_ALLIANCE_NOTICE_ADD_INVITE_2_MANAGER - no handler
///     20006 S2C_REMOVE_RSS - no handler (removal comes as S2CRsses through 20000)
///     20011 S2C_CHANGE_KING - no handler (the king id comes through 20102)
///     25007 S2C_UNLOCK_RALLY_JOIN - no handler
///     25014 S2C_NOTICE_ALL - no handler takes a notice message (GMCommon reaches PushMessage from a GM string)
///     28401 S2C_UNLOCK_COPY_UPDATE, 28402 S2C_UNLOCK_INSTANCE_UPDATE - no dungeon code in src
///     30100 S2C_VERSION_UPDATE, 30300 S2C_VERSION_CLOSE_ACTIVE - no handler
///     50101 S2C_USE_SERIAL_BY_MAIL - the mail itself arrives through 10402
///     50204 S2C_CHARGE_PAY - no handler
///   only the chat rooms' block list would take them, and ChatMgr keeps none:
///     10365 S2C_CHATROOM_BLOCK_RESP, 10366 S2C_CHATROOM_UNBLOCK_RESP
///   no MailMgr or mail screen method takes it (search):
///     10412 S2C_MAIL_SEARCH_RESP
///   the sentinel: 60051 MAX
/// </summary>
public class GameProcessMsg : IGameProcess
{
	/// <summary>
	/// One entry per action code. It is written only by On during construction and read only by
	/// GameMessageProcess.
	/// </summary>
	private Dictionary<int, Action<byte[]>> _handlers = new Dictionary<int, Action<byte[]>>();

	/// <summary>
	/// Dictionary.Add throws on a repeated code, so a duplicate registration fails here instead of
	/// silently replacing an earlier handler.
	/// </summary>
	public GameProcessMsg()
	{
		#region 系统, 登录
		On<S2CMessage>(S2C_ActionEnumEnum.S2C_ERROR_CODE, m =>
		{
			// the request is answered: the busy cover its screen opened closes before the refusal shows
			LittleLoading.Close();
			// The message id and its parameters go to MessageTotalMgr as received; the parameter
			// list is copied into an array for the call.
			Singleton<MessageTotalMgr>.Instance.PushMessage(m.msg_id, false, m.msg_params.ToArray());
		});
		On<PBLongKeyValue>(S2C_ActionEnumEnum.S2C_GET_SERVER_TIME_SERVER, m =>
		{
			// ServerTime is updated before S2CGetServerTimes fires, so its subscribers already see
			// the new time.
			Game.Instance.CInfo.ServerTime.GetServerTimeHandle(m);
			Game.S2CGetServerTimes(m.value);
			// Global's heartbeat waits for GamePing
			Game.S2CGamePing();
		});
		// The activity clock gets its own event and does not touch ServerTime.
		On<PBLongKeyValue>(S2C_ActionEnumEnum.S2C_GET_ACT_SERVER_TIME_SERVER, m => Game.S2CActivityGetServerTimes(m.value));
		// The kick message's string goes to DisConnectSocket as is.
		On<PBString>(S2C_ActionEnumEnum.S2C_KICK, m => Game.Instance.DisConnectSocket(m.value));
		On(S2C_ActionEnumEnum.S2C_PING_ALIVE, Game.S2CGamePing);
		// LoginMain step 1 waits for this. Not S2C_CheckVersionLater: its CheckVersionOver runs
		// LoginMain.Login() before step 2 has loaded the data (step 2 calls Login() itself).
		On(S2C_ActionEnumEnum.S2C_CHECK_VERSION, Game.GetServerVersion);
		// A nonzero result raises only the failure event and stores nothing. On success every
		// login field is set before LoginGameLater, so the next login step reads the new values.
		On<S2CLogin>(S2C_ActionEnumEnum.S2C_LOGIN, m =>
		{
			if (m.result != 0)
			{
				Game.S2CLoginFail();
				return;
			}
			Game game = Game.Instance;
			game._UserID = m.user_id;
			// the property writes PlayerPrefs "LastToken"
			game._TokenStr = m.token;
			game._OtherID = m.other_id;
			game.AuthType = m.auth_type;
			game.IsBind = m.is_bind;
			game.LastLoginServerId = m.last_server_id;
			game.User_Account = m.account;
			game.HavaRoleSave(m.roles);
			game.ServerList = m.servers;
			Game.LoginGameLater();
		});
		// The server and role ids are stored before the game server connection is opened with the
		// received ip and port.
		On<S2CLoginServer>(S2C_ActionEnumEnum.S2C_LOGIN_SERVER, m =>
		{
			Game.Instance._ServerID = m.server_id;
			Game.Instance._RoleID = m.role_id;
			Game.LoginGameServer(m.ip, m.port);
			Game.GetServerIpPortLater();
		});
		On<S2CSessionCreated>(S2C_ActionEnumEnum.S2C_SESSION_CREATED, m =>
		{
			// the subscribers send C2S_AUTH at once, which reads _RoleID and _ServerID
			Game.Instance.CInfo.Session = m.session;
			Game.Instance._RoleID = m.role_id;
			Game.Instance._ServerID = m.server_id;
			Game.S2CCreatSessionSuccess();
		});
		// The enter-game message is kept whole, and the role and server ids are overwritten from
		// roleInfo. All flags are set before OnS2CGameEnter fires.
		On<S2CEnterGame>(S2C_ActionEnumEnum.S2C_ENTER_GAME, m =>
		{
			Game game = Game.Instance;
			game.ays_EnterGame = m;
			game.ClientRoleInfo = m.roleInfo;
			game._RoleID = m.roleInfo.role_id;
			game._ServerID = m.roleInfo.serverId;
			game._EnterGamed = true;
			game.EnterGameServerState = true;
			game.isNeedInitEnterGame = true;
			Game.OnS2CGameEnter();
		});
		// One player list serves two consumers: it becomes the alliance invite list, and FriendMgr
		// also searches it.
		On<S2CPlayerInfoList>(S2C_ActionEnumEnum.S2C_PLAYER_INFO_RESP, m =>
		{
			// the GetPlayerInfo subscribers read SendInvites
			Game.AlliancesMgr.SendInvites = m.players;
			Game.S2CGetPlayerInfo();
			Game.FriendMgr.SearchFriend(m);
		});
		On<S2CGetChargeActivities>(S2C_ActionEnumEnum.S2C_GET_CHARGE_ACTIVITY_RESP, m => Game.S2CPay_Get_Charge_Activity_Resp(m.charge_activities));
		// the login-time lists whose init methods nothing else calls
		On<S2CAfterEnterGame>(S2C_ActionEnumEnum.S2C_AFTER_ENTER_GAME, m =>
		{
			// Each login-time list goes to its own manager first; the single S2CAfterEnterGame
			// event fires only after all of them are loaded.
			Game.DayCountMgr.DayCountDictionary(m.day_counts);
			Game.AcademyMgr.InitAcadmyList(m.academy_skills);
			Game.WarshipAcademyMgr.AllUnlockOne(m.unlock_weapons);
			Game.CVMgr.HeroSkillLists(m.hero_skills);
			Game.CVMgr.CVReceiveInit(m.cv_receives);
			Game.FreshmanGuideMgr.InitTrained(m.trained);
			Game.HideOrShowMgr.InitHideList(m.hide_list);
			Game.S2CAfterEnterGame();
		});
		On(S2C_ActionEnumEnum.S2C_INVALID_TOKEN, Game.CallReloginInvalidToken);
		// Only stores the CDN version; the check runs later, in CheckVersionMgr.CheckVersion.
		On<S2CCDNVersion>(S2C_ActionEnumEnum.S2C_CND_VERSION, m => Game.CheckVersionMgr.SetCDNVersion(m));
		#endregion

		#region 角色
		// The same role data list feeds both the role data dictionary and the build queue, before
		// one update event.
		On<List<PBRoleData>>(S2C_ActionEnumEnum.S2C_DATA_COUNT_RESP, m =>
		{
			Game.Instance.RoleDataDictionary(m);
			Game.Instance.BuildingQueueItem(m);
			Game.S2CRoleDataUpdate();
		});
		// InitAdd runs between the boost table update and the event, the same order as
		// S2C_TYPE_BOOSTS_RESP uses.
		On<List<S2CBoosts>>(S2C_ActionEnumEnum.S2C_BOOST_RESP, m =>
		{
			Game.RoleBoostsMgr.RoleBoostsDictionary(m);
			Game.LocalResMgr.InitAdd();
			Game.S2CRoleBoostsUpdate();
		});
		// The power key/value pair is passed on whole.
		On<PBIntKeyValue>(S2C_ActionEnumEnum.S2C_POWER_UPDATE_RESP, m => Game.Instance.RolePowerUpdate(m));
		On<PBInt>(S2C_ActionEnumEnum.S2C_HERO_LEVEL_RESP, m =>
		{
			// The level is written into ClientRoleInfo before the event, so listeners read the new
			// level.
			Game.Instance.ClientRoleInfo.level = m.value;
			Game.S2CHeroLevelUpdate();
		});
		// PBRoleInfo has no experience field: only the event
		On(S2C_ActionEnumEnum.S2C_HERO_EXP_RESP, Game.S2CHeroExpUpdate);
		// No event is raised; only the stored skill points change.
		On<PBInt>(S2C_ActionEnumEnum.S2C_HERO_SKILL_POINT_RESP, m => Game.Instance.ClientRoleInfo.skill_point = m.value);
		On<PBIntKeyValue>(S2C_ActionEnumEnum.S2C_HERO_SKILL_UPDATE, m => Game.CVMgr.HeroSkillUp(m));
		// The reset carries no body.
		On(S2C_ActionEnumEnum.S2C_HERO_SKILL_RESET, () => Game.CVMgr.HeroSkillReset());
		On<PBCount>(S2C_ActionEnumEnum.S2C_DAILY_COUNT_RESP, m => Game.DayCountMgr.DayCountUpdate(m));
		On<List<PBBoostsLimitCount>>(S2C_ActionEnumEnum.S2C_LIMIT_BOOSTS_RESP, m => Game.BufferMgr.Init(m));
		// One role data item updates both the role data and the time queue, then raises the same
		// event as a full role data refresh.
		On<PBRoleData>(S2C_ActionEnumEnum.S2C_KILL_CHANGE_RESP, m =>
		{
			Game.Instance.RoleDataUpdate(m);
			Game.QueTimeMgr.RoleDataUpdateTo(m);
			Game.S2CRoleDataUpdate();
		});
		// VIP level and VIP point arrive as the same message type, but each code reads only its
		// own field and raises its own event.
		On<S2CVipInfo>(S2C_ActionEnumEnum.S2C_VIP_LEVEL_RESP, m =>
		{
			Game.Instance.ClientRoleInfo.vip_level = m.vip_level;
			Game.S2CVIPLevel();
		});
		On<S2CVipInfo>(S2C_ActionEnumEnum.S2C_VIP_POINT_RESP, m =>
		{
			Game.Instance.ClientRoleInfo.vip_point = m.vip_point;
			Game.S2CVIPPoint();
		});
		// value = VIP end time in seconds (VIPMgr.VIPTime counts down to it)
		On<PBLong>(S2C_ActionEnumEnum.S2C_VIP_TIME_RESP, VIPTime);
		// The end-time code shares VIPTime with the time code, so both refresh the countdown the
		// same way.
		On<PBLong>(S2C_ActionEnumEnum.S2C_VIP_TIME_END_RESP, VIPTime);
		On<S2CTypeBoostsLimitCount>(S2C_ActionEnumEnum.S2C_TYPE_LIMIT_BOOSTS_RESP, m =>
		{
			// Entries are updated one at a time; buffers missing from the message keep their old
			// values.
			foreach (PBBoostsLimitCount boosts in m.boosts)
			{
				Game.BufferMgr.UpdateBuffer(boosts);
			}
		});
		On<PBString>(S2C_ActionEnumEnum.S2C_AVATAR_CHANGE_RESP, m =>
		{
			// The avatar is stored before the event, and the event also receives the new value.
			Game.Instance.ClientRoleInfo.avatar = m.value;
			Game.S2CHeadChange(m.value);
		});
		On<S2CBoosts>(S2C_ActionEnumEnum.S2C_TYPE_BOOSTS_RESP, m =>
		{
			Game.RoleBoostsMgr.UpdateTypeBoost(m);
			Game.LocalResMgr.InitAdd();
			Game.S2CRoleBoostsUpdate();
		});
		// The new talking time goes to RoleInfoGagUpdate as a plain int.
		On<PBInt>(S2C_ActionEnumEnum.S2C_NEXT_TALKING_TIME_CHANGE, m => Game.Instance.RoleInfoGagUpdate(m.value));
		On<S2CTroopInfo>(S2C_ActionEnumEnum.S2C_DELIVER_SHIP_CHANGE, m => Game.BarrackMgr.DeliverShip(m));
		#endregion

		#region 时间队列
		// INFO and UPDATE both go to QueueTimeUpdate.
		On<PBQueueTimeInfo>(S2C_ActionEnumEnum.S2C_TIME_QUEUE_INFO, m => Game.QueTimeMgr.QueueTimeUpdate(m));
		// A real delete and a fake delete are handled the same way.
		On<PBQueueTimeInfo>(S2C_ActionEnumEnum.S2C_TIME_QUEUE_DELETE, m => Game.QueTimeMgr.QueueTimeDelete(m));
		On<PBQueueTimeInfo>(S2C_ActionEnumEnum.S2C_TIME_QUEUE_UPDATE, m => Game.QueTimeMgr.QueueTimeUpdate(m));
		// A reload hands the whole list to InitQueueTimeList instead of updating item by item.
		On<PBQueueTimeInfoList>(S2C_ActionEnumEnum.S2C_RELOAD_TIME_QUEUE, m => Game.QueTimeMgr.InitQueueTimeList(m.queueTimeList));
		On<PBQueueTimeInfo>(S2C_ActionEnumEnum.S2C_TIME_QUEUE_DELETE_FAKE, m => Game.QueTimeMgr.QueueTimeDelete(m));
		#endregion

		#region 主城, 资源
		// CityMgr reads MainCityInfo without a null check once the city scene is up
		On<S2CMainCityInfo>(S2C_ActionEnumEnum.S2C_MAIN_CITY_INFO, m =>
		{
			// The whole city info object is replaced, so every building entry is a new reference.
			// CityMainManager.InitChangedBuildings therefore re-initializes every building that
			// has info.
			Game.CityMgr.MainCityInfo = m;
			Game.MonitorMainCityData();
		});
		On<S2CBuildingInfo>(S2C_ActionEnumEnum.S2C_BUILDING_INFO, m =>
		{
			// Requires S2C_MAIN_CITY_INFO to have set MainCityInfo first.
			List<S2CBuildingInfo> buildings = Game.CityMgr.MainCityInfo.building_info;
			// by land id (GetBuildingInfoById matches the building type)
			int index = buildings.FindIndex(b => b.id == m.id);
			if (index >= 0)
			{
				buildings[index] = m;
			}
			else
			{
				buildings.Add(m);
			}
			// The resource update event fires before the city data event, with the same building.
			Game.S2CResUpdate(m);
			Game.MonitorMainCityData();
		});
		On(S2C_ActionEnumEnum.S2C_BUILDING_REWARD_RESP, Game.S2CLevelUpRewardSuccess);
		On<PBInt>(S2C_ActionEnumEnum.S2C_RESEARCH_UNLOCK_UPDATE, m => Game.WarshipAcademyMgr.UnlockOne(m.value));
		On<PBIntKeyValue>(S2C_ActionEnumEnum.S2C_RESEARCH_SKILL_UPDATE, m => Game.AcademyMgr.AcadmyUpdate(m));
		// The confirmation carries no body.
		On(S2C_ActionEnumEnum.S2C_RESEARCH_SKILL_UPDATE_OPT_OK, () => Game.AcademyMgr.AcademyUpdateOk());
		// the top bars show the difference between the new amount and the Old*Num kept here
		On<PBLong>(S2C_ActionEnumEnum.S2C_GOLD_RESP, m =>
		{
			// The old amount is saved before the new one is written. For example, 500 then 800
			// lets the bars show +300.
			Game.LocalResMgr.OldGoldNum = Game.Instance.ClientRoleInfo.gold;
			Game.Instance.ClientRoleInfo.gold = m.value;
			Game.S2CRefresGoldUpdate();
		});
		// key = new amount, value = update type (0: no gain effect)
		On<PBLongIntKeyValue>(S2C_ActionEnumEnum.S2C_URANIUM_RESP, m =>
		{
			// All three old amounts are saved before any one is overwritten. For example, a
			// uranium update also sets OldElectricNum and OldOilNum to their current values, so
			// those show no difference.
			OldResources();
			Game.Instance.ClientRoleInfo.uranium = m.key;
			// Uranium goes with the Silver update, electric with Wood and oil with Stone, the same
			// pairing OldResources uses.
			Game.LocalResMgr.OnSilverUpdate();
			Game.OnResourceUpdateEvent(m.value);
		});
		On<PBLongIntKeyValue>(S2C_ActionEnumEnum.S2C_ELECTRIC_RESP, m =>
		{
			OldResources();
			Game.Instance.ClientRoleInfo.electric = m.key;
			Game.LocalResMgr.OnWoodUpdate();
			Game.OnResourceUpdateEvent(m.value);
		});
		On<PBLongIntKeyValue>(S2C_ActionEnumEnum.S2C_OIL_RESP, m =>
		{
			OldResources();
			Game.Instance.ClientRoleInfo.oil = m.key;
			Game.LocalResMgr.OnStoneUpdate();
			Game.OnResourceUpdateEvent(m.value);
		});
		// Loyalty is stored with no event.
		On<PBLong>(S2C_ActionEnumEnum.S2C_LOYALTY_RESP, m => Game.Instance.ClientRoleInfo.loyalty = m.value);
		On<PBLong>(S2C_ActionEnumEnum.S2C_CHIP_RESP, m =>
		{
			// Same pattern as gold: the old chip count is saved, then the new one, then the event.
			Game.LocalResMgr.OldChipNum = Game.Instance.ClientRoleInfo.chip;
			Game.Instance.ClientRoleInfo.chip = m.value;
			Game.S2CRefresChipUpdate();
		});
		// The stored total is updated before the charge event.
		On<PBLong>(S2C_ActionEnumEnum.S2C_TOTAL_CHARGE_RESP, m =>
		{
			Game.Instance.ClientRoleInfo.total_charge_gold = m.value;
			Game.S2CPay_total_charge_gold();
		});
		On<PBString>(S2C_ActionEnumEnum.S2C_CHANGE_NAME_RESP, m =>
		{
			// The same new name goes to the stronghold event and to FriendMgr.
			Game.S2CStrongholdChangeName(m.value);
			Game.FriendMgr.ChangeNameResp(m.value);
		});
		On(S2C_ActionEnumEnum.S2C_CHANGE_NAME_CHECK_RESP, Game.S2CStrongholdCheckName);
		#endregion

		#region 任务
		// The mission handlers take the decoded message directly as method groups.
		On<S2CMission>(S2C_ActionEnumEnum.S2C_MAIN_MISSION_INFO, Game.MonitorMissionInfo);
		On<S2CMissionInfo>(S2C_ActionEnumEnum.S2C_MAIN_MISSION_RESP, Game.MonitorMissionResp);
		On<S2CDailyMission>(S2C_ActionEnumEnum.S2C_DAILY_MISSION_INFO, Game.MonitorDailyMission);
		On<S2CDailyMissionInfo>(S2C_ActionEnumEnum.S2C_DAILY_MISSION_RESP, Game.MonitorDailyMissionResp);
		On<S2CRefreshMission>(S2C_ActionEnumEnum.S2C_DAILY_MISSION_REFRESH_RESP, Game.MonitorRefreshMission);
		On(S2C_ActionEnumEnum.S2C_MISSION_REWARD_RESP, Game.QuestRewardSuccess);
		On<S2CMissionTypeRequireList>(S2C_ActionEnumEnum.S2C_MAIN_MISSION_REQUIRE_RESP, m => Game.QuestMgr.InitQuestProgress(m));
		#endregion

		#region 聊天
		// key = 1 private chats, 2 chat rooms; value = unread count
		On<PBIntKeyValue>(S2C_ActionEnumEnum.S2C_CHAT_COUNT_RESP, m =>
		{
			// Any key other than 1 is counted as chat rooms.
			if (m.key == 1)
			{
				Game.ChatMgr.ContactChatCount = m.value;
				Game.ChatMgr.ChangeMessageNum();
			}
			else
			{
				Game.ChatMgr.ChangeRoomMessageNum(m.value);
			}
		});
		// Chat replies and pushed messages go through the same ChatMessage split.
		On<PBChatMessage>(S2C_ActionEnumEnum.S2C_CHAT_RESP, ChatMessage);
		On<PBChatRecord>(S2C_ActionEnumEnum.S2C_CHAT_ALLIANCE_RECORD_RESP, m => Game.ChatMgr.InitAllianceChat(m));
		// Rooms are updated one at a time; rooms missing from the list are not removed.
		On<List<S2CChatRoomInfo>>(S2C_ActionEnumEnum.S2C_CHATROOM_INIT_RESP, m =>
		{
			foreach (S2CChatRoomInfo room in m)
			{
				Game.ChatMgr.UpdateChatRoom(room);
			}
		});
		On<S2CChatRoomInfo>(S2C_ActionEnumEnum.S2C_CHATROOM_CREATE_RESP, m => Game.ChatMgr.UpdateChatRoom(m));
		On<S2CChatRoomInfo>(S2C_ActionEnumEnum.S2C_CHATROOM_JOIN_RESP, m => Game.ChatMgr.UpdateChatRoom(m));
		On<PBChatMember>(S2C_ActionEnumEnum.S2C_CHATROOM_JOIN_NOTICE, Game.S2CChatRoomJoinNotice);
		// the room's member list after a member left
		On<S2CChatRoomMember>(S2C_ActionEnumEnum.S2C_CHATROOM_DROP_NOTICE, Game.S2CChatRoomGetMember);
		// Member lists from several codes (drop notice, member reply, be-out reply) all go to
		// S2CChatRoomGetMember.
		On<S2CChatRoomMember>(S2C_ActionEnumEnum.S2C_CHATROOM_MEMBER_RESP, Game.S2CChatRoomGetMember);
		On<S2CChatRoomRecord>(S2C_ActionEnumEnum.S2C_CHATROOM_RECORD_RESP, Game.S2CChatRoomMessageUpdate);
		// Quitting and being put out both remove the room by its long id.
		On<PBLong>(S2C_ActionEnumEnum.S2C_CHATROOM_QUIT_RESP, m => Game.ChatMgr.RemoveChatRoom(m));
		On<S2CChatRoomInfo>(S2C_ActionEnumEnum.S2C_CHATROOM_UPORDOWN_RESP, m => Game.ChatMgr.UpdateChatRoom(m));
		On<PBLong>(S2C_ActionEnumEnum.S2C_CHATROOM_BE_OUT_NOTICE, m => Game.ChatMgr.RemoveChatRoom(m));
		On<S2CChatRoomMember>(S2C_ActionEnumEnum.S2C_CHATROOM_BE_OUT_RESP, Game.S2CChatRoomGetMember);
		On<S2CChatRoomInfo>(S2C_ActionEnumEnum.S2C_CHATROOM_WELCOM_RESP, m => Game.ChatMgr.UpdateChatRoom(m));
		On<PBChatRecord>(S2C_ActionEnumEnum.S2C_CHAT_WORLD_INIT_RESP, m => Game.ChatMgr.InitKingdomChat(m));
		On<S2CChaterInfo>(S2C_ActionEnumEnum.S2C_CHATER_RESP, Game.C2CchaterInfo);
		On<S2CFriendChatLogin>(S2C_ActionEnumEnum.S2C_FRIEND_CHATE_RESP, m => Game.FriendMgr.FriendMessage(m));
		On<PBChatMessage>(S2C_ActionEnumEnum.S2C_MESSAGE, ChatMessage);
		#endregion

		#region 道具
		On<S2CItemUpdate>(S2C_ActionEnumEnum.S2C_ITEM_UPDATE_RESP, m =>
		{
			// the item bag holds types 1 and 8, as in BackPackStaple; the other managers pick their own types
			if (m.type == 1 || m.type == 8)
			{
				Game.ItemsMgr.ItemUpdate(m);
			}
			// Every other manager gets every item update and picks its own item types from it.
			Game.CVMgr.CVPieceListUpdate(m);
			Game.BarrackMgr.WeaponDebrisUpdate(m);
			Game.EquipmentMgr.UpdateEquipItem(m.type, m.item_id, m.num, m.destroy_time);
			Game.AirPlaneMgr.UpdateAirChipItem(m.type, m.item_id, m.num, m.destroy_time);
			Game.AirPlaneMgr.UpdateAirMaterialItem(m.type, m.item_id, m.num, m.destroy_time);
			// ItemMgr raises ItemUpdate for its own bag; the screens of the other bags wait for it too
			// (AirMaterialInfo after a combine, AirChipMakeUI)
			if (m.type != 1 && m.type != 8)
			{
				Game.S2CItemUpdate(m.item_id);
			}
		});
		On<PBInt>(S2C_ActionEnumEnum.S2C_BUY_MALL_RESP, m => Game.S2CItemBuySuccess(m.value));
		On<PBInt>(S2C_ActionEnumEnum.S2C_ITEM_USE_RESP, m => Game.S2CItemUseSuccess(m.value));
		// BackPackStaple and CVPieceListInit get the whole bag list. Only equip_material bags
		// reach EquipMentMakings, one call per such bag.
		On<List<PBAllBags>>(S2C_ActionEnumEnum.S2C_ITEM_REFRESH_RESP, m =>
		{
			Game.Instance.BackPackStaple(m);
			Game.CVMgr.CVPieceListInit(m);
			foreach (PBAllBags bag in m)
			{
				if (bag.type == (int)BagType.equip_material)
				{
					Game.EquipmentMgr.EquipMentMakings(bag);
				}
			}
		});
		#endregion

		#region 医院, 瞭望塔
		// Wounding and curing both rebuild the hospital from the full troop message.
		On<S2CTroop>(S2C_ActionEnumEnum.S2C_WOUND, m => Game.HospitalMgr.Init(m));
		On<S2CTroop>(S2C_ActionEnumEnum.S2C_CURE, m => Game.HospitalMgr.Init(m));
		On<PBInt>(S2C_ActionEnumEnum.S2C_CURE_OUT_TIME_UPDATE, m =>
		{
			// The cure end time is stored on the role and also restarts the hospital countdown.
			Game.Instance.ClientRoleInfo.shipcure_outtime = m.value;
			Game.HospitalMgr.SetCutDownTime(m.value);
		});
		On<S2CWatchInfo>(S2C_ActionEnumEnum.S2C_WATCH_RESP, m =>
		{
			// The watch list is updated before the event, which receives the same message.
			Game.MyMarchListMgr.UpdateWatchTowerInfoList(m);
			Game.S2CUpdateWatchTowerInfoList(m);
		});
		On<S2CTrackLocal>(S2C_ActionEnumEnum.S2C_TRACK_LOCAL_RESP, Game.S2CAddTrackingPositon);
		// Removal updates the list without raising an event.
		On<S2CWatchInfo>(S2C_ActionEnumEnum.S2C_WATCH_HINT_REMOVE, m => Game.MyMarchListMgr.RemoveWatchTowerInfoList(m));
		On<S2CTrack>(S2C_ActionEnumEnum.S2C_RELOAD_TRACK, m =>
		{
			// The list is cleared first so watches missing from the reload disappear. The reload
			// event fires once, after all entries are added.
			Game.MyMarchListMgr.WatchTowerInfoList.Clear();
			foreach (S2CWatchInfo watch in m.watch)
			{
				Game.MyMarchListMgr.UpdateWatchTowerInfoList(watch);
			}
			Game.S2COnReloadWatchTower();
		});
		#endregion

		#region 邮件
		// MailMgr keeps the groups and counts the mail screens read; the Game forwarders tell them
		On<S2CGroupMail>(S2C_ActionEnumEnum.S2C_MAIL, m =>
		{
			// MailMgr stores the groups before the list event fires.
			Game.MailMgr.SetGroupMail(m);
			Game.S2CMailList();
		});
		On<S2CMaillInfo>(S2C_ActionEnumEnum.S2C_MAIL_UPDATE_INFO, Game.UpdateGroupListInfo);
		On<S2CMaillInfo>(S2C_ActionEnumEnum.S2C_MAIL_NEW_INFO, m =>
		{
			Game.MailMgr.AddNewMail(m);
			Game.S2CMailNew(m);
		});
		On<S2CMaillInfo>(S2C_ActionEnumEnum.S2C_MAIL_SEND_RESP, Game.S2CMailSend);
		On<S2CMaillInfo>(S2C_ActionEnumEnum.S2C_MAIL_OPEN_RESP, Game.S2CMailOpen);
		// The deleted mail ids are removed from MailMgr before the delete event.
		On<PBLongs>(S2C_ActionEnumEnum.S2C_MAIL_DELETE_RESP, m =>
		{
			Game.MailMgr.DeleteMail(m);
			Game.S2CMailDeleteOnce(m);
		});
		On<List<S2CMailGroupCount>>(S2C_ActionEnumEnum.S2C_MAIL_INIT, m =>
		{
			// MailGroupCount is shared by three codes, each followed by its own event.
			MailGroupCount(m);
			Game.S2CMailGroupInitCount();
		});
		On<PBLongIntKeyValue>(S2C_ActionEnumEnum.S2C_MAIL_SAVE_RESP, Game.S2CMailSaveOpt);
		On(S2C_ActionEnumEnum.S2C_MAIL_OPENALL_RESP, Game.S2CMailOpenAll);
		On(S2C_ActionEnumEnum.S2C_MAIL_DElETEALL_RESP, Game.S2CMailDeleteAll);
		On<S2CGroupMail>(S2C_ActionEnumEnum.S2C_MAIL_LOAD_MORE_RESP, m =>
		{
			Game.MailMgr.AddGroupMail(m);
			Game.S2CMailListLoadMore(m);
		});
		// the recent receivers MailSend adds to
		On<PBStrings>(S2C_ActionEnumEnum.S2C_MAIL_LINKMAN, m => Game.MailMgr.MailLinkMan = m.values);
		On<List<S2CMailGroupCount>>(S2C_ActionEnumEnum.S2C_MAIL_GROUP, m =>
		{
			MailGroupCount(m);
			Game.S2CMailGroupList();
		});
		On(S2C_ActionEnumEnum.S2C_MAIL_GROUPS_DELETE_RESP, Game.S2CGroupDeleteResp);
		// Collecting a mail reward raises two events, in this order.
		On(S2C_ActionEnumEnum.S2C_MAIL_DELIVER_REWARD_RESP, () =>
		{
			Game.S2CGetReward();
			Game.S2CGetRewardSuccess();
		});
		On<S2CTypeMail>(S2C_ActionEnumEnum.S2C_MAIL_LOAD_GROUP_RESP, Game.S2CMailGroupLoadMore);
		On<List<S2CMailGroupCount>>(S2C_ActionEnumEnum.S2C_MAIL_GROUP_NUM, m =>
		{
			MailGroupCount(m);
			Game.S2CMailInGroupCount();
		});
		// a mail shared to the alliance chat (the mail screens' share buttons): the busy cover closes
		On(S2C_ActionEnumEnum.S2C_MAIL_SHARE_RESP, LittleLoading.Close);
		// a shared mail, asked by its chat line's button (Chating.ClickMailBtn), opens as shared
		On<S2CMaillInfo>(S2C_ActionEnumEnum.S2C_MAIL_SHARE_OPEN_RESP, m => Game.MailMgr.OpenMail(m, true));
		#endregion

		#region 书签
		// Bookmarks are initialized from a bare list.
		On<List<S2CBookMarkInfo>>(S2C_ActionEnumEnum.S2C_BOOKMARK_INFOS, m => Game.BookMarkMgr.Init(m));
		// Add and edit both go through AddAndUpdate; only the event differs.
		On<S2CBookMarkInfo>(S2C_ActionEnumEnum.S2C_BOOKMARK_ADD_RESP, m =>
		{
			Game.BookMarkMgr.AddAndUpdate(m);
			Game.MonitorBookMarkAdd(m);
		});
		On<S2CBookMarkInfo>(S2C_ActionEnumEnum.S2C_BOOKMARK_EDIT_RESP, m =>
		{
			Game.BookMarkMgr.AddAndUpdate(m);
			Game.MonitorBookMarkEdit(m);
		});
		On<PBInt>(S2C_ActionEnumEnum.S2C_BOOKMARK_DELETE_RESP, m =>
		{
			// Removal by int id, then the delete event with the same id.
			Game.BookMarkMgr.Remove(m.value);
			Game.MonitorBookMarkDelete(m.value);
		});
		#endregion

		#region 好友
		On<S2CFriendRecord>(S2C_ActionEnumEnum.S2C_FRIEND_RECORD_RESP, Game.S2CFriendMessageUpdate);
		// Friend list, presence, invites, blocks and changes all go straight to FriendMgr, which
		// keeps the friend state.
		On<S2CFriend>(S2C_ActionEnumEnum.S2C_FRIEND_INFOS, m => Game.FriendMgr.FriendInit(m));
		On<PBLong>(S2C_ActionEnumEnum.S2C_FRIEND_ONLINE, m => Game.FriendMgr.FriendOnLine(m));
		On<PBLong>(S2C_ActionEnumEnum.S2C_FRIEND_OFFLINE, m => Game.FriendMgr.FriendOffLine(m));
		On<S2CFriendApply>(S2C_ActionEnumEnum.S2C_FRIEND_INVITE_RESP, m => Game.FriendMgr.FriendInviteResp(m));
		On<S2CFriendApply>(S2C_ActionEnumEnum.S2C_FRIEND_INVITE_NOTICE, m => Game.FriendMgr.S2CFriendInviteNotice(m));
		On<S2CFriendInfo>(S2C_ActionEnumEnum.S2C_FRIEND_ACCEPT_RESP, m => Game.FriendMgr.FriendAcceptResp(m));
		On<S2CFriendInfo>(S2C_ActionEnumEnum.S2C_FRIEND_ACCEPT_NOTICE, m => Game.FriendMgr.FriendAcceptNotice(m));
		On<PBLong>(S2C_ActionEnumEnum.S2C_FRIEND_REJECT_RESP, m => Game.FriendMgr.FriendRejectResp(m));
		On<PBLong>(S2C_ActionEnumEnum.S2C_FRIEND_REJECT_NOTICE, m => Game.FriendMgr.FriendRejectNotice(m));
		On<PBLong>(S2C_ActionEnumEnum.S2C_FRIEND_DELETE_RESP, m => Game.FriendMgr.FriendDeleteResp(m));
		On<PBLong>(S2C_ActionEnumEnum.S2C_FRIEND_DELETE_NOTICE, m => Game.FriendMgr.FriendDeleteNotice(m));
		On<S2CFriendBlock>(S2C_ActionEnumEnum.S2C_FRIEND_BLOCK_RESP, m => Game.FriendMgr.FriendBlockResp(m));
		On<PBLong>(S2C_ActionEnumEnum.S2C_FRIEND_BLOCK_NOTICE, m => Game.FriendMgr.FriendBlockNotice(m));
		On<PBLong>(S2C_ActionEnumEnum.S2C_FRIEND_UNBLOCK_RESP, m => Game.FriendMgr.FriendUnBlockResp(m));
		On<PBLongStringKeyValue>(S2C_ActionEnumEnum.S2C_FRIEND_CHANGENAME_NOTICE, m => Game.FriendMgr.FriendChangeNameNotice(m));
		On<PBLongIntKeyValue>(S2C_ActionEnumEnum.S2C_FRIEND_POWERCHANGE_NOTICE, m => Game.FriendMgr.FriendChangePowerNotice(m));
		On<PBLongKeyValue>(S2C_ActionEnumEnum.S2C_FRIEND_APPLY_DELETE_RESP, m => Game.FriendMgr.FriendApplyDeleteResp(m));
		#endregion

		#region 在线奖励
		On<S2COnlineRewardInfo>(S2C_ActionEnumEnum.S2C_ONLINE_REWARD_INFO, m => Game.RewardMgr.OnlineRewardInfo(m));
		On<PBRewardList>(S2C_ActionEnumEnum.S2C_ONLINE_REWARD_DELIVER_RESP, m => Game.RewardMgr.OnlineRewardDeliverResp(m));
		#endregion

		#region 城墙, 舰船
		// The trap info carries no body.
		On(S2C_ActionEnumEnum.S2C_TRAP_INFO, Game.S2CTrapAllUpdate);
		On<PBInt>(S2C_ActionEnumEnum.S2C_TRAP_REALCOUNT, Game.S2CWallRealCount);
		// TROOP and UPGRADE_TROOP both go to UpdateBarrack6.
		On<S2CTroop>(S2C_ActionEnumEnum.S2C_TROOP, m => Game.BarrackMgr.UpdateBarrack6(m));
		On<S2CTroop>(S2C_ActionEnumEnum.S2C_TROOP_INFO, m => Game.BarrackMgr.InitBarrackInfo(m));
		On<PBInt>(S2C_ActionEnumEnum.S2C_TROOP_REALCOUNT, m => Game.BarrackMgr.BarrackRealCount(m));
		On<PBIntKeyValue>(S2C_ActionEnumEnum.S2C_TROOP_TRAINED, m => Game.FreshmanGuideMgr.TroopTrained(m));
		On<S2CTroop>(S2C_ActionEnumEnum.S2C_UPGRADE_TROOP, m => Game.BarrackMgr.UpdateBarrack6(m));
		On<S2CTroop>(S2C_ActionEnumEnum.S2C_TROOP_INFOS, m => Game.BarrackMgr.UpdateBarrackAll(m));
		#endregion

		#region 装备
		On<S2CRoleEquip>(S2C_ActionEnumEnum.S2C_ROLE_EQUIP, m =>
		{
			// The equip panel is set before the open grids.
			Game.EquipmentMgr.EquipmentRoleInfo(m.equipPanel);
			Game.EquipmentMgr.OpenEquipGrid(m.openGrid);
		});
		On<PBItem>(S2C_ActionEnumEnum.S2C_EQUIP_ADD, m => Game.EquipmentMgr.EquipmentAdd(m));
		On<PBItem>(S2C_ActionEnumEnum.S2C_EQUIP_UPDATE, m => Game.EquipmentMgr.EquipmentUpdate(m));
		On<PBInt>(S2C_ActionEnumEnum.S2C_EQUIP_DELETE, m => Game.EquipmentMgr.EquipmentDelete(m.value));
		// arg1 = state, arg2 = grille id, arg3 = equip id
		On<PBArg3>(S2C_ActionEnumEnum.S2C_EQUIP_PUTON_RESP, m => Game.EquipmentMgr.EquipmentChange(m.arg1, m.arg2, m.arg3));
		// Putting on and taking off are handled by the same EquipmentChange.
		On<PBArg3>(S2C_ActionEnumEnum.S2C_EQUIP_PUTOFF_RESP, m => Game.EquipmentMgr.EquipmentChange(m.arg1, m.arg2, m.arg3));
		On<PBInt>(S2C_ActionEnumEnum.S2C_EQUIP_PANEL_EXCHANGE_RESP, m => Game.EquipmentMgr.EquipmentSwitch(m.value));
		On<PBInts>(S2C_ActionEnumEnum.S2C_EQUIP_OPEN_GRID, m => Game.EquipmentMgr.OpenEquipGrid(m));
		#endregion

		#region 许愿, 抽奖, 战斗
		On<S2CNewWishInfo>(S2C_ActionEnumEnum.S2C_WISH_RESP, Game.S2CWishingResp);
		On<S2CNewWishInfo>(S2C_ActionEnumEnum.S2C_WISH_BOX_RESP, Game.S2CWishBoxResp);
		On<S2CTunTables>(S2C_ActionEnumEnum.S2C_WISH_TUNTABLE_INFO, m => Game.LotteryMgr.SetLotteryInfo(m));
		On<S2CTurnChests>(S2C_ActionEnumEnum.S2C_WISH_BOX_INFO, m => Game.LotteryMgr.SetLotteryBoxInfo(m));
		// reply to GameSendMsg.C2SShowFight: no method takes it; LoadingUI and the battle scene read
		// Game.S2CFightResult, loaded as BattleResultUICtl.OnclickRePlay loads it
		On<S2CFightResult>(S2C_ActionEnumEnum.S2C_FIGHT_SCRIPT, m =>
		{
			// The fight result is stored and NextScene set before the Loading scene is loaded.
			Game.S2CFightResult = m;
			Singleton<LoadingMgr>.Instance.NextScene = "BattleScene";
			Application.LoadLevel("Loading");
		});
		On<PBArg3>(S2C_ActionEnumEnum.S2C_FIGHT_SCRIPT_ID, Game.S2CFightScriptIDSuccess);
		#endregion

		#region 充值
		On<S2CGotPayChestList>(S2C_ActionEnumEnum.S2C_GET_PAY_CHEST_BY_LEVEL_RESP, Game.S2CPayChestByLevelResp);
		On<S2CGotChargeReward>(S2C_ActionEnumEnum.S2C_CHARGE_REWARD_RESP, Game.S2CPayRewardResp);
		On<PBString>(S2C_ActionEnumEnum.S2C_CHARGE_THROUGH_CARGO, m => Game.ThroughArgDelete(m.value));
		// Both charge-count codes go to the same handler.
		On<PBArg3List>(S2C_ActionEnumEnum.S2C_ROLE_CHARGE_COUNTS_UPDATE, Game.S2CchargeUpdateDelete);
		On<PBArg3List>(S2C_ActionEnumEnum.S2C_CHARGE_COUNT_UPDATE, Game.S2CchargeUpdateDelete);
		#endregion

		#region 联盟
		// Creating, the init reply and a successful application all go through
		// AllianceJoinOrCreate.
		On<PBAlliance>(S2C_ActionEnumEnum.S2C_ALLIANCE_CREATE_RESP, m => Game.AlliancesMgr.AllianceJoinOrCreate(m));
		On<PBLong>(S2C_ActionEnumEnum.S2C_ALLIANCE_JOIN_RESP, m => Game.S2CAllianceApplySuccess(m.value));
		// Leaving and a member being removed both go to AllianceLeaver with a role id.
		On<PBLong>(S2C_ActionEnumEnum.S2C_ALLIANCE_LEAVE_RESP, m => Game.AlliancesMgr.AllianceLeaver(m.value));
		On<List<PBAlliance>>(S2C_ActionEnumEnum.S2C_ALLIANCE_LIST_RESP, m => Game.AlliancesMgr.GetAllianceList(m));
		On<PBInt>(S2C_ActionEnumEnum.S2C_ALLIANCE_BUY_MALL, m => Game.S2CAllianceStoreItemBuy(m.value));
		On<PBAllianceMember>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_MEMBER, m => Game.AlliancesMgr.AllianceNoticeMember(m));
		On<PBLong>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_MEMBER_DEL, m => Game.AlliancesMgr.AllianceLeaver(m.value));
		On<PBAllianceComment>(S2C_ActionEnumEnum.S2C_ALLIANCE_COMMENT_ADD, Game.S2CACommentAddResp);
		On<PBAllianceComment>(S2C_ActionEnumEnum.S2C_ALLIANCE_POST_COMMENT_RESP, Game.S2CAlliancePostCommentSuccess);
		On<PBAlliance>(S2C_ActionEnumEnum.S2C_ALLIANCE_INIT_RESP, m => Game.AlliancesMgr.AllianceJoinOrCreate(m));
		On<S2CAllianceOperate>(S2C_ActionEnumEnum.S2C_ALLIANCE_OPT_RESP, Game.S2CAllianceOptResp);
		On(S2C_ActionEnumEnum.S2C_ALLIANCE_DISMISS_RESP, () => Game.AlliancesMgr.AllianceDisMiss());
		On<PBLong>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_KICK_MEMBER, m => Game.AlliancesMgr.AllianceKickMember(m.value));
		// key = name, value = tag
		On<PBStringKeyValue>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_CHANGE_NAME, m => Game.AlliancesMgr.ChangeAllianceName(m.key, m.value));
		On<PBString>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_CHANGE_SYMBOL, m => Game.AlliancesMgr.ChangeAllianceSymbol(m.value));
		On<PBString>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_CHANGE_COLOR, m => Game.AlliancesMgr.AllianceChangeColor(m.value));
		On<S2CAllianceRankChangeList>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_CHANGE_LEADER, m => Game.AlliancesMgr.AllianceChangeLeader(m));
		On<PBInt>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_CHANGE_RECRUIT, m =>
		{
			// recruit_state is written before the event.
			Game.AlliancesMgr.AllianceInfo.recruit_state = m.value;
			Game.S2CAllianceChangeRecruitSuccess();
		});
		On<PBString>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_CHANGE_DESC, m => Game.AlliancesMgr.AllianceChangeDesc(m.value));
		On<List<PBAllianceComment>>(S2C_ActionEnumEnum.S2C_ALLIANCE_COMMENT_LIST_RESP, Game.S2CAllianceCommentResp);
		On<List<PBPlayerInfo>>(S2C_ActionEnumEnum.S2C_ALLIANCE_INVITED_LIST_RESP, m =>
		{
			// The invited list is replaced whole before the event; the applicant list below
			// follows the same pattern.
			Game.AlliancesMgr.SentInvites = m;
			Game.S2CAllianceSentListResp();
		});
		On<List<PBPlayerInfo>>(S2C_ActionEnumEnum.S2C_ALLIANCE_APPLY_LIST_RESP, m =>
		{
			Game.AlliancesMgr.ApplicantsInvites = m;
			Game.S2CAllianceApplyListResp();
		});
		On<List<PBAlliance>>(S2C_ActionEnumEnum.S2C_ALLIANCE_BLOCKED_LIST_RESP, Game.S2CAllianceBlockListResp);
		// Only the list inside the message is passed on.
		On<S2CAllianceRankChangeList>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_CHANGE_RANK, m => Game.AlliancesMgr.AllianceChangeRank(m.rank_change_list));
		On<PBPlayerInfo>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_APPLY_RESP, m => Game.AlliancesMgr.AllianceApplyResp(m));
		On<PBAlliance>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_APPLY_SUCCESS, m => Game.AlliancesMgr.AllianceJoinOrCreate(m));
		On<List<PBAlliance>>(S2C_ActionEnumEnum.S2C_ALLIANCE_GET_MY_APPLY_RESP, Game.S2CAllianceGetMyApplyResp);
		On<List<PBAlliance>>(S2C_ActionEnumEnum.S2C_ALLIANCE_GET_MY_INVITED_RESP, Game.S2CAllianceGetInvitedMyApplyResp);
		On<S2CAllianceMemberList>(S2C_ActionEnumEnum.S2C_ALLIANCE_GET_MEMBERS_RESP, Game.S2COtherAllianceMemberInfo);
		On<List<PBPlayerInfo>>(S2C_ActionEnumEnum.S2C_ALLIANCE_BLOCKED_PLAYER_LIST_RESP, Game.S2CAllianceBlockPlayerResp);
		On<PBIntKeyValue>(S2C_ActionEnumEnum.S2C_ALLIANCE_MY_INVITE_SENT_COUNT_RESP, m => Game.AlliancesMgr.AllianceMYSentInviteCount(m));
		On<S2CAllianceOperate>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOT_IN_PLAYER_OPT_RESP, Game.S2CAllianceNoInPlayerOpt);
		On<PBAllianceHelpInfo>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_NEW_HELP_RESP, m => Game.AlliancesMgr.AllianceAddNewHelpList(m));
		// the help-all request (GameSendMsg.AllianceHelpTime(0, 0, 0, 0, 1)) has role 0
		On<S2CAllianceHelpTime>(S2C_ActionEnumEnum.S2C_ALLIANCE_HELP_TIME_RESP, m =>
		{
			// Role 0 marks the help-all reply; any other role deletes that single help entry.
			if (m.role_id == 0)
			{
				Game.AlliancesMgr.AllianceTimeHelpAll();
			}
			else
			{
				Game.AlliancesMgr.AllianceDeleteHelpInfo(m);
			}
		});
		On<S2CAllianceHelpTime>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_DEL_TIME_QUEUE_RESP, m => Game.AlliancesMgr.AllianceDeleteHelpInfo(m));
		On<PBAlliance>(S2C_ActionEnumEnum.S2C_ALLIANCE_SHOW_INFO_RESP, Game.S2COtherAllianceInfo);
		// AllianceGifts reads gift_exp and gift_level from AllianceInfo
		On<PBLong>(S2C_ActionEnumEnum.S2C_ALLIANCE_EXP_CHANGE_RESP, m =>
		{
			// Exp and level changes raise the same event, each after writing its own field.
			Game.AlliancesMgr.AllianceInfo.gift_exp = m.value;
			Game.S2CAllianceGiftExpLevelChange();
		});
		On<PBInt>(S2C_ActionEnumEnum.S2C_ALLIANCE_LEVEL_CHANGE_RESP, m =>
		{
			Game.AlliancesMgr.AllianceInfo.gift_level = m.value;
			Game.S2CAllianceGiftExpLevelChange();
		});
		// AllianceGifts lists AllianceInfo.gifts
		On<PBAllianceGift>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_NEW_GIFT, m =>
		{
			// The gift is appended with no duplicate check.
			Game.AlliancesMgr.AllianceInfo.gifts.Add(m);
			Game.S2CAllianceNoticeNewGift();
		});
		On<PBLongStringKeyValue>(S2C_ActionEnumEnum.S2C_ALLIANCE_MEMBER_CHANGENAME_NOTICE, m => Game.AlliancesMgr.AllianceMemberChangeName(m));
		On<S2CAllianceStatistics>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_STATISTICS_CHANGE, m => Game.AlliancesMgr.AllianceStatisticsUpdate(m));
		On<S2CAllianceStat>(S2C_ActionEnumEnum.S2C_ALLIANCE_STAT_INFO_RESP, m => Game.AlliancesMgr.AllianceStatInfo(m));
		On<S2CAllianceHelpTime>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_HELP_NUM_ADD, m => Game.AlliancesMgr.AllianceHelpTimeOtherAdd(m));
		On<PBInt>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_APPLY_COUNT, m => Game.AlliancesMgr.ApplianceCountUpdate(m.value));
		On<PBIntKeyValue>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_RALLY, m => Game.AlliancesMgr.AllianceWarCountUpdate(m));
		On<List<PBAllianceEvent>>(S2C_ActionEnumEnum.S2C_GET_ALLIANCE_EVENT, Game.S2CGetAllianceEvent);
		On<PBLongStringKeyValue>(S2C_ActionEnumEnum.S2C_ALLIANCE_MEMBER_CHANGEAVATER_NOTICE, m => Game.AlliancesMgr.AllianceMemberChangeHeadIcon(m));
		On<S2CAllianceMemberPoint>(S2C_ActionEnumEnum.S2C_ALLIANCE_MEMBER_CHANGEPOINT_NOTICE, m => Game.AlliancesMgr.ChangeMemberPosition(m));
		On<PBPoint>(S2C_ActionEnumEnum.S2C_ALLIANCE_TOWER_CHANGEPOINT_NOTICE, m => Game.AlliancesMgr.TowerChangePoint(m));
		On<PBIntKeyValue>(S2C_ActionEnumEnum.S2C_ALLIANCE_COMMENT_NUM, m => Game.AlliancesMgr.AllianceEventNoReadCountUpdate(m));
		On<PBTowerStore>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_TOWER_STORE, m => Game.AlliancesMgr.AllianceTowerResUpdate(m));
		// Decoded as a bare list of int/long pairs.
		On<List<PBIntLongKeyValue>>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_TOWER_STORE_HELP, m => Game.AlliancesMgr.AllianceTowerResHelpUpdate(m));
		On<PBInt>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_REMOVE_TOWER_STORE, m => Game.AlliancesMgr.AllianceTowerResDel(m.value));
		// Members, gifts, helps and tower stores are each initialized from a bare list.
		On<List<PBAllianceMember>>(S2C_ActionEnumEnum.S2C_ALLIANCE_MEMBER_LIST, m => Game.AlliancesMgr.MemberListInit(m));
		On<List<PBAllianceGift>>(S2C_ActionEnumEnum.S2C_ALLIANCE_GIFT_LIST, m => Game.AlliancesMgr.InitGiftsList(m));
		On<List<PBAllianceHelpInfo>>(S2C_ActionEnumEnum.S2C_ALLIANCE_HELP_LIST, m => Game.AlliancesMgr.HelpsListInit(m));
		On<List<PBTowerStore>>(S2C_ActionEnumEnum.S2C_ALLIANCE_TOWER_LIST, m => Game.AlliancesMgr.GetTowerResOptInit(m));
		On<PBLong>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_ONLINE, m => Game.AlliancesMgr.MemberOnline(m));
		// Going online carries only a role id; going offline carries a key/value pair.
		On<PBLongIntKeyValue>(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_OFFLINE, m => Game.AlliancesMgr.MemberOutline(m));
		#endregion

		#region 船坞, 编队
		// Reinforcement, alert, rally and formation messages all go to DockMgr.
		On<S2CReinforcements>(S2C_ActionEnumEnum.S2C_REINFORCEMENTS, m => Game.DockMgr.GetSupportArmy(m));
		On<PBInt>(S2C_ActionEnumEnum.S2C_DEFEND_UPDATE, m => Game.DockMgr.InitAlertFormation(m.value));
		On<PBIntMap>(S2C_ActionEnumEnum.S2C_GET_PREPARE, m => Game.DockMgr.InitAlertPrepare(m));
		On<PBInt>(S2C_ActionEnumEnum.S2C_CHANGE_ALL_OUT, m => Game.DockMgr.InitGoAllOut(m.value));
		On<PBInt>(S2C_ActionEnumEnum.S2C_CHANGE_AUTO_DEFNED, m => Game.DockMgr.InitAutoDefence(m.value));
		// The rally helpers come either as the full set or for a single rally.
		On<PBArg3List>(S2C_ActionEnumEnum.S2C_UPDATE_ALL_RALLY, m => Game.DockMgr.GetAllRallyHelpers(m));
		On<PBArg3List>(S2C_ActionEnumEnum.S2C_UPDATE_RALLY, m => Game.DockMgr.GetRallyHelpers(m));
		On<PBInt>(S2C_ActionEnumEnum.S2C_CHANGE_IS_ATTACK, m => Game.DockMgr.InitSomeoneAttackMe(m.value));
		On<S2CWarShipFormation>(S2C_ActionEnumEnum.S2C_FORMATION_UPDATE, m => Game.DockMgr.FormationUpdate(m));
		On<S2CRoleWarShipFormation>(S2C_ActionEnumEnum.S2C_FORMATION_UNLOCK, m => Game.DockMgr.AllFormations(m));
		On<PBIntKeyValue>(S2C_ActionEnumEnum.S2C_FORMATION_UPDATE_STATE, m => Game.DockMgr.FormationState(m));
		#endregion

		#region 航母, 飞机
		On<S2CRoleAirCraftCarrier>(S2C_ActionEnumEnum.S2C_ROLE_AIRCRAFTCARRIER, m => Game.CVMgr.CVInfoListInit(m));
		On<S2CAirCraftCarrier>(S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_UPDATE, m => Game.CVMgr.CVInfoListUpdate(m));
		On<S2CAirCraftCarrier>(S2C_ActionEnumEnum.S2C_ADD_AIRCRAFTCARRIER_RESP, m => Game.CVMgr.CVInfoListAdd(m));
		On<S2CAirCraftCarrier>(S2C_ActionEnumEnum.S2C_DELETE_AIRCRAFTCARRIER_RESP, m => Game.CVMgr.CVInfoListDelete(m));
		On<S2CBattlePlaneArrange>(S2C_ActionEnumEnum.S2C_ARRANGE_BATTLEPLANE_RESP, m => Game.CVMgr.CVPlaneUpdate(m));
		On<S2CBattlePlaneArrange>(S2C_ActionEnumEnum.S2C_ARRANGE_BATTLEPLANE_CANCEL_RESP, m => Game.CVMgr.CVPlaneUpdate(m));
		On<PBIntLongKeyValue>(S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_EXP_RESP, m => Game.CVMgr.CVExpUpdate(m));
		On<PBIntKeyValue>(S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_LEVEL_RESP, m => Game.CVMgr.CVLevelUpdate(m));
		On<PBIntKeyValue>(S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_SKILL_POINT_RESP, m => Game.CVMgr.CVSkillPointUpdate(m));
		On<PBArg3>(S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_SKILL_RESP, m => Game.CVMgr.CVSkillUpdate(m));
		On<S2CAirCraftCarrierState>(S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_STATE_UPDATE, m => Game.CVMgr.CVStateUpdate(m));
		On<PBInt>(S2C_ActionEnumEnum.S2C_RESET_AIRCRAFTCARRIER_RESP, m => Game.CVMgr.CVResetSkill(m.value));
		// HP updates go through the same method as state updates.
		On<S2CAirCraftCarrierState>(S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_HP_UPDATE, m => Game.CVMgr.CVStateUpdate(m));
		On<PBIntKeyValue>(S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_DELIVER, m => Game.CVMgr.CVReceiveUpdate(m));
		On<S2CQualityInfo>(S2C_ActionEnumEnum.S2C_BUY_UP_TIME_UPDATE, m => Game.CVMgr.SetBuyAndUpTime(m));
		On<S2CQualityInfo>(S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_UP_INIT, m => Game.CVMgr.SetBuyAndUpTime(m));
		On<S2CAirCraftCarrier>(S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_UP_UPDATE, Game.S2CCVBuyAndUp);
		On<PBItem>(S2C_ActionEnumEnum.S2C_BATTLE_PLANE_ADD, m => Game.AirPlaneMgr.AirItemAdd(m));
		On<PBInt>(S2C_ActionEnumEnum.S2C_BATTLE_PLANE_DELETE, m => Game.AirPlaneMgr.AirItemDelete(m.value));
		On<PBItem>(S2C_ActionEnumEnum.S2C_BATTLE_PLANE_UPDATE, m => Game.AirPlaneMgr.AirItemChanged(m));
		On<PBPlaneInfo>(S2C_ActionEnumEnum.S2C_PLANE_AIRCRAFTCARRIER_REFRESH, m => Game.CVMgr.CAAirChanged(m));
		// the plane waiting to be collected, or collected (opt 0): Game.S2CGetPlane reads it from ClientRoleInfo
		On<PBHavePlaneInfo>(S2C_ActionEnumEnum.S2C_DELIVER_PLANE, m =>
		{
			Game.Instance.ClientRoleInfo.planeInfo = m;
			Game.S2CGetPlane(m);
		});
		#endregion

		#region 世界
		// World land, city and wonder messages are forwarded straight to Game as method groups.
		On<S2CRsses>(S2C_ActionEnumEnum.S2C_LOAD_WORLD_RSSES, Game.S2CWorldLandResData);
		On<PBRss>(S2C_ActionEnumEnum.S2C_SHOW_WORLD_RSS_INFO, Game.S2CLandResChange);
		On<PBRss>(S2C_ActionEnumEnum.S2C_SHOW_WORLD_CITY_INFO, Game.S2CWorldLandBuildingInfo);
		On<S2COtherAttbrInfo>(S2C_ActionEnumEnum.S2C_SHOW_OTHER_ATTRIBUTE, Game.S2COtherRoleDateInfo);
		On<S2CHeroInfo>(S2C_ActionEnumEnum.S2C_SHOW_OTHER_HERO, Game.S2COtherRoleHeroInfo);
		On<PBRss>(S2C_ActionEnumEnum.S2C_RSS_CHANGED, m =>
		{
			// A resource point change reaches both the world land info and the miracle data.
			Game.S2CWorldLandResInfo(m);
			Game.MiracleMgr.UpDateMiracle(m);
		});
		On<S2CTeleport>(S2C_ActionEnumEnum.S2C_TELEPORT, Game.S2CTeleport);
		On<S2CWonderInfo>(S2C_ActionEnumEnum.S2C_SHOW_WONDER, Game.S2CShowWonderInfo);
		On<S2CTitles>(S2C_ActionEnumEnum.S2C_GET_TITLES, m =>
		{
			// The titles go to the event and to MiracleMgr's name list.
			Game.S2CGetTitleInfo(m);
			Game.MiracleMgr.SetNameList(m);
		});
		// the reply to the granter: the title it gave (its own comes as S2C_UPDATE_TITLE)
		On<PBInt>(S2C_ActionEnumEnum.S2C_SET_TITLE, m => Game.S2CSetTitleSuccess(m.value));
		On<S2CRangePirate>(S2C_ActionEnumEnum.S2C_GET_RANGE_PIRATES, m => Game.PirateMgr.GetPirates(m));
		On<S2COtherForceTowerAttr>(S2C_ActionEnumEnum.S2C_OTHER_FORCE_TOWER_ATTR, Game.S2COnJudgeKickOutFromTower);
		On<PBPoint>(S2C_ActionEnumEnum.S2C_CITY_POINT_CHANGE, m =>
		{
			// The city point is stored on the role before the event; a teleport home below does
			// the same.
			Game.Instance.ClientRoleInfo.point = m;
			Game.WorldCityPointChange();
		});
		On<S2CRsses>(S2C_ActionEnumEnum.S2C_LOAD_WORLD_MARCH, Game.S2CWorldMarchData);
		On<PBLong>(S2C_ActionEnumEnum.S2C_KING_ID, m => Game.S2CWorldKingID(m.value));
		On<PBPoint>(S2C_ActionEnumEnum.S2C_TELEPORT_HOME, m =>
		{
			Game.Instance.ClientRoleInfo.point = m;
			Game.S2CTeleportHome(m);
		});
		On<S2CWonderWarMarch>(S2C_ActionEnumEnum.S2C_WONDER_WAR_MARCH, m => Game.MiracleMgr.UpDateMiracleData(m));
		On<S2CWonderWar>(S2C_ActionEnumEnum.S2C_WONDER_WAR, m =>
		{
			Game.MiracleMgr.UpdataTitleInfo(m);
			Game.S2CMiracleWar(m);
		});
		// the setter raises OnS2CGetMiracleVideoList
		On<List<PBAttackVideo>>(S2C_ActionEnumEnum.S2C_GET_WONDER_WAR_VIDEOS, m => Game.MiracleMgr.AttackVideoList = m);
		On<S2CTower>(S2C_ActionEnumEnum.S2C_TOWER_CHAGE, Game.S2CTowerChange);
		On<S2CMinWonderInfos>(S2C_ActionEnumEnum.S2C_MINWONDER_INFOS, m => Game.MiracleMgr.InitMinMirackList(m));
		#endregion

		#region 行军
		On<List<PBMarchInfo>>(S2C_ActionEnumEnum.S2C_PLAYER_MARCHES, m =>
		{
			// The march list is loaded before the init event.
			Game.MyMarchListMgr.Init(m);
			Game.S2CPlayerMarchInit();
		});
		On<PBMarchInfo>(S2C_ActionEnumEnum.S2C_PLAYER_MARCHE_CHANGE, m =>
		{
			Game.MyMarchListMgr.UpdateMyBattleMarchInfo(m);
			// garrisons at the player's city and the supports of the player's rally
			Game.DockMgr.GetOneHome(m);
			Game.DockMgr.JudgeIfClearSupportArmy(m);
			Game.S2CPlayerMarchChange(m);
		});
		On<S2CPlayerMaxReinforces>(S2C_ActionEnumEnum.S2C_PLAYER_MAX_REINFORCE, Game.S2CAllianceReinforceMax);
		On<List<PBMarchInfo>>(S2C_ActionEnumEnum.S2C_PLAYER_REINFORCES, m =>
		{
			Game.DockMgr.EmbassyReinforcesSuccess(m);
			Game.S2CEmbassyReinforcesSuccess(m);
		});
		// One reinforcement is sent home by march id, then the event fires with that id.
		On<PBInt>(S2C_ActionEnumEnum.S2C_SEND_REINFORCE_HOME, m =>
		{
			Game.DockMgr.SendOneHome(m.value);
			Game.S2CEmbassySendOneSuccess(m.value);
		});
		On(S2C_ActionEnumEnum.S2C_SEND_ALL_REINFORCES_HOME, () =>
		{
			// The loop runs over a copy of TroopsListList, so SendOneHome can change the stored
			// list without breaking it.
			new List<PBMarchInfo>(Game.DockMgr.TroopsListList).ForEach(m => Game.DockMgr.SendOneHome(m.marchId));
			Game.S2CEmbassySendAllSuccess();
		});
		On<S2CAllianceMarches>(S2C_ActionEnumEnum.S2C_ALLIANCE_MARCHES, Game.S2CHallWarAllianceMarches);
		// Rally marches raise the same event as embassy reinforcements, without DockMgr's update.
		On<List<PBMarchInfo>>(S2C_ActionEnumEnum.S2C_RALLY_MARCHES, Game.S2CEmbassyReinforcesSuccess);
		On(S2C_ActionEnumEnum.S2C_CITY_BEGIN_ATTACK, Game.S2CCityWarBegin);
		On<PBInt>(S2C_ActionEnumEnum.S2C_CITY_END_ATTACK, m => Game.S2CCityWarOver(m.value));
		// arg1 = x, arg2 = y, arg3 = rally id, arg4 = count, arg5 = rally type
		On<PBArg3>(S2C_ActionEnumEnum.S2C_PLAYER_MAX_RALLY, m => Game.S2CMaxRallyCount(m.arg1, m.arg2, m.arg3, m.arg4, m.arg5));
		On<PBInt>(S2C_ActionEnumEnum.S2C_REFRESH_PLAYER_MAX_RALLY, m => Game.S2CRefreshMaxRallyCount(m.value));
		On<PBInt>(S2C_ActionEnumEnum.S2C_RSSHELP_TIME, m => Game.S2CMarketHelpTime(m.value));
		On<S2CMarches>(S2C_ActionEnumEnum.S2C_WONDER_MARCHES, Game.S2CWonderMarchs);
		On<PBMarchInfo>(S2C_ActionEnumEnum.S2C_GET_RALLY_TROOPS, Game.S2CGetRallyTroops);
		On<S2CDefendWarshipFormation>(S2C_ActionEnumEnum.S2C_DEFEND_WARSHIP_INFOMATION, Game.S2CDefendWarshipFormation);
		// The rally origin uses the same handler as the alliance marches.
		On<S2CAllianceMarches>(S2C_ActionEnumEnum.S2C_GET_RALLY_ORIGIN, Game.S2CHallWarAllianceMarches);
		#endregion

		#region 活动
		On<S2CEventInfo>(S2C_ActionEnumEnum.S2C_EVENT_INFO, m => Game.ActivityMgr.EventInfo(m));
		On<PBLongIntMap>(S2C_ActionEnumEnum.S2C_EVENT_MEMBER_POINT, m => Game.ActivityMgr.EventMemberPoint(m));
		On<S2CEventRecords>(S2C_ActionEnumEnum.S2C_EVENT_RECORD, m => Game.ActivityMgr.EventRecord(m));
		On<S2CEventRanking>(S2C_ActionEnumEnum.S2C_EVENT_RANKING, m => Game.ActivityMgr.S2CEventRank(m));
		On<S2CEventRewards>(S2C_ActionEnumEnum.S2C_EVENT_REWARDS, m => Game.ActivityMgr.S2CEventRewards(m));
		On<PBInt>(S2C_ActionEnumEnum.S2C_SERVER_OPEN_DAYS, m =>
		{
			// Open days are stored before the event.
			Game.Instance.GameStartDays = m.value;
			Game.OnS2CGameStartDays();
		});
		// Title, below, stores the player's own title.
		On<PBInt>(S2C_ActionEnumEnum.S2C_UPDATE_TITLE, Title);
		#endregion

		#region 排行, 搜索
		// one reply (to the empty C2S_RANKING) carries both, each leader marked with its RankingType
		On<List<S2CRanking>>(S2C_ActionEnumEnum.S2C_RANKING, m =>
		{
			// Entries are split by rankType: PLAYERTYPE goes to the user ranking, any other type
			// to the alliance ranking. FindAll builds new lists, so a side with no entries gets an
			// empty list.
			Game.RankingMgr.InitUserRank(m.FindAll(r => r.rankType == (int)RankingType.PLAYERTYPE));
			Game.RankingMgr.InitAllianceRank(m.FindAll(r => r.rankType != (int)RankingType.PLAYERTYPE));
		});
		On<S2CRankingDetail>(S2C_ActionEnumEnum.S2C_RANKING_DETAIL, m => Game.RankingMgr.InitRankingDetail(m));
		On<List<PBIntKeyValue>>(S2C_ActionEnumEnum.S2C_USER_RANKING, m => Game.RankingMgr.InitUserRanking(m));
		On<PBInt>(S2C_ActionEnumEnum.S2C_PROMOTION, m => Game.S2CPromotion(m.value));
		On<PBInts>(S2C_ActionEnumEnum.S2C_BUYED_MONTHCARDS, m => Game.PayMsg.InitMonthReward(m));
		// Same list storage as S2C_PLAYER_INFO_RESP, but with a search event and no friend search.
		On<S2CPlayerInfoList>(S2C_ActionEnumEnum.S2C_SEEK_PLAYER_INFO_RESP, m =>
		{
			Game.AlliancesMgr.SendInvites = m.players;
			Game.S2CSearchPlayerList();
		});
		On<List<PBAlliance>>(S2C_ActionEnumEnum.S2C_SEEK_ALLIANCE, m =>
		{
			// The search result replaces AllianceList before the event.
			Game.AlliancesMgr.AllianceList = m;
			Game.S2CSearchAllianceList();
		});
		#endregion

		#region 其他
		On<PBInt>(S2C_ActionEnumEnum.S2C_IS_FIRST_PEACE_TIME, m => Game.S2CIsFristPeaceTime(m.value));
		On<S2CContinueRewardInfo>(S2C_ActionEnumEnum.S2C_CONTINUE_REWARD_INFO, m => Game.LoginRewardMgr.InitRewardTime(m));
		On<PBReward>(S2C_ActionEnumEnum.S2C_CONTINUE_REWARD_REWARD, Game.S2CGetLoginRewardResp);
		On<PBIntKeyValue>(S2C_ActionEnumEnum.S2C_WONDER_SEE_SCORE, Game.S2CWONDER_SEE_SCORE);
		On<S2CAnimateInfo>(S2C_ActionEnumEnum.S2C_ANIMATE_PANE, m => Game.ActiveDailyMgr.InitActiveDaily(m));
		On<PBInt>(S2C_ActionEnumEnum.S2C_ANIMATE_RECEIVE, m => Game.ActiveDailyMgr.AddActiveDailyBox(m.value));
		On<PBIntKeyValue>(S2C_ActionEnumEnum.S2C_ANIMATE_SINGLE, m => Game.ActiveDailyMgr.ChangeScoreList(m));
		On<S2CRoleCreateRss>(S2C_ActionEnumEnum.S2C_ROLE_CREATE_RSS, Game.S2CGetARes);
		#endregion

		#region 海盗
		On<S2CPirate>(S2C_ActionEnumEnum.S2C_PIRATE_ATTACK, m => Game.PirateMgr.SomeOneAttackMe(m));
		On<S2CPirateCDs>(S2C_ActionEnumEnum.S2C_GET_ALL_PIRATE_CD, m => Game.PirateMgr.AllPirateCD(m));
		On<S2CPirateCD>(S2C_ActionEnumEnum.S2C_GET_PIRATE_CD, m => Game.PirateMgr.OnePirateCD(m));
		On<PBPoint>(S2C_ActionEnumEnum.S2C_PIRATE_FINISH_CD, m => Game.PirateMgr.OnePirateCDEnd(m));
		On<PBIntKeyValue>(S2C_ActionEnumEnum.S2C_PIRATE_WANTED_UPDATE, m => Game.PirateMgr.InitWantedPirate(m));
		On<PBIntMap>(S2C_ActionEnumEnum.S2C_PIRATE_WANTED_ALL, m => Game.PirateMgr.InitWantedPirateAll(m));
		On<PBRewardList>(S2C_ActionEnumEnum.S2C_PIRATE_CITY_REWARDS, Game.S2C_PIRATE_CITY_REWARDS);
		#endregion

		#region 兑换, 充值奖励, 服务器列表
		// The exchange rewards are decoded as a bare list.
		On<List<PBReward>>(S2C_ActionEnumEnum.S2C_USE_SERIAL, Game.S2CUseExchange);
		On<PBInt>(S2C_ActionEnumEnum.S2C_GET_BIND_ID, m => Game.OnBindAccountDelete(m.value));
		On<PBInt>(S2C_ActionEnumEnum.S2C_FULL_SCREEN_REWARD, m => Game.OnFullScreenDelete(m.value));
		On<PBIntKeyValue>(S2C_ActionEnumEnum.S2C_CHARGE_TIME, Game.S2CsetRewardCNDSingle);
		On<List<PBIntKeyValue>>(S2C_ActionEnumEnum.S2C_CHARGE_TIME_INIT, Game.S2CsetRewardCNDALL);
		On<PBIntKeyValue>(S2C_ActionEnumEnum.S2C_CHARGE_CHECK, Game.S2CPayCheck);
		// the offers and monthly cards on sale, the reply to C2S_CHARGE_INFO (GameSendMsg.C2SGetPayRewards)
		On<S2CPayRewards>(S2C_ActionEnumEnum.S2C_CHARGE_PAY_REWARD, m => Game.PayMsg.S2CPayRewardList(m));
		On<S2CServerList>(S2C_ActionEnumEnum.S2C_GET_SERVERS, Game.S2CGetServerList);
		#endregion
	}

	public void GameMessageProcess(MessageStruct msg)
	{
		Action<byte[]> handler;
		// The closure decodes and calls in one step. Nothing here catches exceptions, so a decode
		// or handler failure propagates to the caller.
		if (_handlers.TryGetValue(msg.action, out handler))
		{
			handler(msg.data);
		}
		else
		{
			Debug.LogWarning("GameProcessMsg: no handler for action " + msg.action);
		}
	}

	private void On<T>(int action, Action<T> handler)
	{
		// The body is decoded only when the message is dispatched, so a body that does not match T
		// fails at dispatch, not at registration.
		_handlers.Add(action, data => handler(ProtoBuf.Serializer.Deserialize<T>(new MemoryStream(data))));
	}

	private void On(int action, Action handler)
	{
		// The body, if any, is never read.
		_handlers.Add(action, data => handler());
	}

	//私聊给好友管理, 王国和联盟频道给聊天管理 (两个都会通知界面)
	private void ChatMessage(PBChatMessage info)
	{
		// Type 4 goes to FriendMgr; every other type goes to ChatMgr.
		if (info.type == 4)
		{
			Game.FriendMgr.ChatUpdate(info);
		}
		else
		{
			Game.ChatMgr.AddChatMessage(info);
		}
	}

	//WorldTop/WorldTopCity show every resource's difference from its Old*Num on a type != 0 update
	private void OldResources()
	{
		// Each old amount is read from the local resource manager under the Silver, Wood and Stone
		// names that the update handlers pair with uranium, electric and oil.
		Game.LocalResMgr.OldUraniumNum = Game.LocalResMgr.GetLocalSilver();
		Game.LocalResMgr.OldElectricNum = Game.LocalResMgr.GetLocalWood();
		Game.LocalResMgr.OldOilNum = Game.LocalResMgr.GetLocalStone();
	}

	private void MailGroupCount(List<S2CMailGroupCount> counts)
	{
		foreach (S2CMailGroupCount count in counts)
		{
			// One SetGroupCount per entry; groups not in the message keep their counts.
			Game.MailMgr.SetGroupCount(count.group, count.arg, count.count, count.not_count);
		}
	}

	private void VIPTime(PBLong info)
	{
		// The end time is stored before VIPMgr.VIPTime and the event, so both read the new value.
		Game.Instance.ClientRoleInfo.vip_expire_time = info.value;
		Game.VIPMgr.VIPTime();
		Game.S2CVIPTime();
	}

	private void Title(PBInt info)
	{
		// S2C_UPDATE_TITLE stores the player's own title and then raises the same success event as
		// S2C_SET_TITLE, which does not write the title.
		Game.Instance.ClientRoleInfo.title = info.value;
		Game.S2CSetTitleSuccess(info.value);
	}
}
