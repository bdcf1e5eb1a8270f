// Stand-in for the game server: its social part: chat channels and rooms, friends,
// invitations and the block list, mail between roles, fight replays, other players' profiles and
// search, rankings, renaming, commander skills and honorary titles. One partner role stands in the
// world beside the player's, to be found, befriended, written to and ranked against, with its chat
// room to join; the other roles the server plays invite a role entering the game to be friends, and
// they answer its invitations on their own after a while.
using System;
using System.Collections.Generic;
using System.Threading;
using net_pb;

namespace GameServerStandIn
{
	public partial class ServerRole
	{
		// the connection that serves this role, for what others send it (chat, notices, mail)
		public ServerConnection SocialConnection;
		public List<long> FriendIds = new List<long>();
		// role ids this role invited / was invited by
		public List<long> FriendInvitesSent = new List<long>();
		public List<long> FriendInvitesReceived = new List<long>();
		public List<S2CFriendBlock> FriendBlocks = new List<S2CFriendBlock>();
		// unread private chat per sender role id
		public Dictionary<long, int> ChatUnread = new Dictionary<long, int>();
		// unread room chat per room id
		public Dictionary<long, int> ChatRoomUnread = new Dictionary<long, int>();
		public List<PBChatMessage> AllianceChat = new List<PBChatMessage>();
		public List<S2CMaillInfo> MailBox = new List<S2CMaillInfo>();
		// commander skill id, level
		public Dictionary<int, int> HeroSkills = new Dictionary<int, int>();
	}

	public class ServerChatRoom
	{
		public long Id;
		public string Name;
		public string Welcome;
		// each member with its job (ChatroomLimit: 1 owner, 2 admin, 3 user, 4 banned)
		public List<PBChatMember> Members = new List<PBChatMember>();
		public List<PBChatMessage> Record = new List<PBChatMessage>();
	}

	public partial class ServerWorld
	{
		// the second role of the world, made with the world, and its chat room
		public const string PartnerName = "Partner";
		public const string PartnerRoomName = "Harbour Talk";
		private const int MailPageSize = 10;
		private const int ChatRecordSize = 50;
		// the rename item (StrongholdChangeName offers it through ItemSingle)
		private const int RenameItem = 19;
		// the first of the power screen's role data (PowerUI): building, research, ship, carrier and plane power
		private const int PowerData = 35;

		private long _nextMailId = 1;
		// (role id, mail id), the mail that role shared to its alliance's chat (C2S_MAIL_SHARE), which the line's button opens
		private readonly Dictionary<KeyValuePair<long, long>, S2CMaillInfo> _sharedMails = new Dictionary<KeyValuePair<long, long>, S2CMaillInfo>();
		// title id, role id of its holder
		private readonly Dictionary<int, long> _titles = new Dictionary<int, long>();
		// fight id, its script, for C2S_FIGHT_SCRIPT (the battles record them with SendFightReport)
		private readonly Dictionary<int, S2CFightResult> _fights = new Dictionary<int, S2CFightResult>();
		private int _nextFightId = 1;
		private readonly List<PBChatMessage> _kingdomChat = new List<PBChatMessage>();
		private readonly Dictionary<long, ServerChatRoom> _chatRooms = new Dictionary<long, ServerChatRoom>();
		private ServerRole _partner;
		// a role the server plays answers an invitation this long after it came
		private const int FriendAnswerMs = 5000;
		private readonly List<Timer> _friendAnswers = new List<Timer>();
		private long _nextChatRoomId = 1;

		partial void RegisterSocial()
		{
			ServerAccount account = new ServerAccount();
			account.UserId = ++_nextUserId;
			account.Name = PartnerName;
			account.LastServerId = ServerId;
			ServerRole partner = NewRole(account, ServerId);
			partner.Info.city_name = PartnerName;
			partner.Partner = true;
			_partner = partner;
			NewChatRoom(partner, PartnerRoomName, "Welcome aboard, sailors.");

			// chat
			On<C2SChat>(C2S_ActionEnumEnum.C2S_CHAT, Chat);
			On<PBInt>(C2S_ActionEnumEnum.C2S_CHAT_ALLIANCE_RECORD, ChatAllianceRecord);
			On<PBIntLongKeyValue>(C2S_ActionEnumEnum.C2S_CHAT_READ, ChatRead);
			On<PBLongKeyValue>(C2S_ActionEnumEnum.C2S_CHATER, Chater);
			On<PBStringKeyValue>(C2S_ActionEnumEnum.C2S_CHATROOM_CREATE, ChatRoomCreate);
			On<PBString>(C2S_ActionEnumEnum.C2S_CHATROOM_JOIN, ChatRoomJoin);
			On<PBLongStringKeyValue>(C2S_ActionEnumEnum.C2S_CHATROOM_WELCOM, ChatRoomWelcome);
			On<C2SOptChatRoom>(C2S_ActionEnumEnum.C2S_CHATROOM_OPERATE, ChatRoomOperate);
			On<PBLong>(C2S_ActionEnumEnum.C2S_CHATROOM_QUIT, ChatRoomQuit);
			On<PBLong>(C2S_ActionEnumEnum.C2S_CHATROOM_MEMBER, ChatRoomMembers);
			On<PBLongIntKeyValue>(C2S_ActionEnumEnum.C2S_CHATROOM_RECORD, ChatRoomRecord);

			// friends
			On<PBString>(C2S_ActionEnumEnum.C2S_GET_PLAYER_INFO, (c, m) => c.Send(S2C_ActionEnumEnum.S2C_PLAYER_INFO_RESP, SearchPlayers(c, m.value), null));
			On<C2SInvite>(C2S_ActionEnumEnum.C2S_FRIEND_INVITE, FriendInvite);
			On<PBLong>(C2S_ActionEnumEnum.C2S_FRIEND_ACCEPT, FriendAccept);
			On<PBLong>(C2S_ActionEnumEnum.C2S_FRIEND_REJECT, FriendReject);
			On<PBLong>(C2S_ActionEnumEnum.C2S_FRIEND_APPLY_DELETE, FriendRevoke);
			On<PBLong>(C2S_ActionEnumEnum.C2S_FRIEND_DELETE, FriendDelete);
			On<C2SFriendBlock>(C2S_ActionEnumEnum.C2S_FRIEND_BLOCK, FriendBlock);
			On<PBLong>(C2S_ActionEnumEnum.C2S_FRIEND_UNBLOCK, FriendUnblock);

			// mail
			On<C2SSendMail>(C2S_ActionEnumEnum.C2S_MAIL_SEND, MailSend);
			On<PBInt>(C2S_ActionEnumEnum.C2S_MAIL_BOX_OPEN, MailBoxOpen);
			On<PBIntLongKeyValue>(C2S_ActionEnumEnum.C2S_MAIL_GROUP_OPEN, (c, m) => MailGroupOpen(c, m, false));
			On<PBIntLongKeyValue>(C2S_ActionEnumEnum.C2S_MAIL_GROUP_OPEN_ALL, (c, m) => MailGroupOpen(c, m, true));
			On<C2SMailGroupLoad>(C2S_ActionEnumEnum.C2S_MAIL_GROUP_LOAD_MORE, MailGroupLoadMore);
			On<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_MAIL_LOAD_MORE, MailLoadMore);
			On<PBLong>(C2S_ActionEnumEnum.C2S_MAIL_OPEN, MailOpen);
			On<PBLong>(C2S_ActionEnumEnum.C2S_MAIL_SHARE, MailShare);
			On<PBLongKeyValue>(C2S_ActionEnumEnum.C2S_MAIL_SHARE_OPEN, MailShareOpen);
			On<PBInt>(C2S_ActionEnumEnum.C2S_MAIL_OPENALL, MailOpenAll);
			On<C2SDeleteMail>(C2S_ActionEnumEnum.C2S_MAIL_DELETE, MailDelete);
			On<PBInt>(C2S_ActionEnumEnum.C2S_MAIL_DElETEALL, MailDeleteAll);
			On<C2SMailGroupsDelete>(C2S_ActionEnumEnum.C2S_MAIL_GROUPS_DELETE, MailGroupsDelete);
			On<PBLong>(C2S_ActionEnumEnum.C2S_MAIL_SAVE, (c, m) => MailSave(c, m.value, 1));
			On<PBLong>(C2S_ActionEnumEnum.C2S_MAIL_CANCEL_SAVE, (c, m) => MailSave(c, m.value, 0));
			On<PBLong>(C2S_ActionEnumEnum.C2S_MAIL_DELIVER_REWARD, MailDeliverReward);

			// battle replay
			On<PBInt>(C2S_ActionEnumEnum.C2S_FIGHT_SCRIPT, FightScript);

			// other players
			On<PBString>(C2S_ActionEnumEnum.C2S_SEEK_PLAYER, (c, m) => c.Send(S2C_ActionEnumEnum.S2C_SEEK_PLAYER_INFO_RESP, SearchPlayers(c, m.value), null));
			On<PBLongKeyValue>(C2S_ActionEnumEnum.C2S_SHOW_OTHER_ATTRIBUTE, OtherAttribute);
			On<PBLongKeyValue>(C2S_ActionEnumEnum.C2S_SHOW_OTHER_HERO, OtherHero);

			// own profile
			On<PBString>(C2S_ActionEnumEnum.C2S_CHANGE_NAME_CHECK, RoleCheckName);
			On<PBString>(C2S_ActionEnumEnum.C2S_CHANGE_NAME, RoleChangeName);
			On<PBInt>(C2S_ActionEnumEnum.C2S_HERO_SKILL_UP, HeroSkillUp);
			On<PBInt>(C2S_ActionEnumEnum.C2S_HERO_SKILL_RESET, HeroSkillReset);

			// rankings
			On(C2S_ActionEnumEnum.C2S_RANKING, Rankings);
			On<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_RANKING_DETAIL, RankingDetail);
			On<long>(C2S_ActionEnumEnum.C2S_USER_RANKING, UserRanking);

			// titles
			On(C2S_ActionEnumEnum.C2S_GET_TITLES, GetTitles);
			On<C2SSetTitle>(C2S_ActionEnumEnum.C2S_SET_TITLE, SetTitle);
		}

		/// <summary>
		/// Keeps a fight for its replay (C2S_FIGHT_SCRIPT) and returns its id.
		/// </summary>
		public int RecordFight(S2CFightResult fight)
		{
			lock (_lock)
			{
				int id = _nextFightId++;
				_fights.Add(id, fight);
				return id;
			}
		}

		/// <summary>
		/// A settled battle's report to a role that fought it: the fight is kept for its replay and
		/// its id put in the report (MailInfoWar's replay button), among the role's battle reports as
		/// Mail row 11 (won) or 12 (lost), its params the sides as MailList reads them ("roleId,tag,name"
		/// joined by '@'). The world's battles (ServerWorld.World.cs) call this for each side's role.
		/// </summary>
		public S2CMaillInfo SendFightReport(long roleId, S2CFightResult fight, S2CFightMail report)
		{
			lock (_lock)
			{
				ServerRole owner = SocialRole(roleId);
				bool attacker = fight.attaker.roleId.Contains(roleId);
				report.fightId = RecordFight(fight);
				report.attackOrdefen = attacker ? 1 : 0;
				S2CMaillInfo mail = new S2CMaillInfo();
				mail.id = _nextMailId++;
				mail.branch_type = attacker == fight.result.result ? 11 : 12;
				mail.group = ServerTables.Int("Mail", mail.branch_type, "Group");
				mail.time = SocialNow();
				mail.@params.Add(FightSide(fight.attaker, report.attacker.leader.pirateId));
				mail.@params.Add(FightSide(fight.defender, report.defenser.leader.pirateId));
				mail.accessory = new S2CAccessory();
				mail.accessory.fightMail = report;
				owner.MailBox.Insert(0, mail);
				SocialSend(owner, S2C_ActionEnumEnum.S2C_MAIL_NEW_INFO, mail, "report " + mail.id + " of fight " + report.fightId);
				return mail;
			}
		}

		private string FightSide(S2CFightTeam team, int pirateId)
		{
			List<string> side = new List<string>();
			foreach (long id in team.roleId)
			{
				ServerRole role = SocialRole(id);
				PBAlliance alliance = role != null ? SocialAlliance(role) : null;
				side.Add(id + "," + (alliance != null ? alliance.tag : "") + "," + (role != null ? role.Info.city_name : ""));
			}
			// a side of no role (pirates) is role 0, named as its PirateData row (MailList's title)
			return side.Count > 0 ? string.Join("@", side) : "0,," + (pirateId > 0 ? ServerTables.Row("PirateData", pirateId)["PirateName"] : "");
		}

		/// <summary>
		/// What a role entering the game gets of its social state: its friends, invitations and
		/// block list, the kingdom channel's last lines and its mail groups' counts.
		/// </summary>
		partial void EnterGameSocial(ServerConnection c);

		partial void EnterGameSocial(ServerConnection c)
		{
			ServerRole me = SocialMe(c);
			if (me == null)
			{
				return;
			}
			// the roles the server plays invite a role they have no tie with (the partner waits to be invited)
			foreach (ServerRole role in _roles.Values)
			{
				if (role.Partner && role != _partner && !FriendTied(me, role))
				{
					role.FriendInvitesSent.Add(me.RoleId);
					me.FriendInvitesReceived.Add(role.RoleId);
				}
			}
			S2CFriend friends = new S2CFriend();
			foreach (long id in me.FriendIds)
			{
				friends.friendInfo.Add(FriendInfo(SocialRole(id)));
			}
			foreach (long id in me.FriendInvitesReceived)
			{
				friends.receive.Add(FriendApply(SocialRole(id)));
			}
			foreach (long id in me.FriendInvitesSent)
			{
				friends.send.Add(FriendApply(SocialRole(id)));
			}
			friends.block.AddRange(me.FriendBlocks);
			c.Send(S2C_ActionEnumEnum.S2C_FRIEND_INFOS, friends, friends.friendInfo.Count + " friends");
			foreach (long id in me.FriendIds)
			{
				SocialSend(SocialRole(id), S2C_ActionEnumEnum.S2C_FRIEND_ONLINE, SocialLong(me.RoleId), "friend " + me.RoleId + " on line");
			}
			List<S2CChatRoomInfo> rooms = new List<S2CChatRoomInfo>();
			foreach (ServerChatRoom room in _chatRooms.Values)
			{
				PBChatMember member = room.Members.Find(x => x.role_id == me.RoleId);
				if (member != null)
				{
					rooms.Add(RoomInfo(room, member));
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_CHATROOM_INIT_RESP, rooms, rooms.Count + " chat rooms");
			PBChatRecord kingdom = new PBChatRecord();
			kingdom.message.AddRange(_kingdomChat);
			c.Send(S2C_ActionEnumEnum.S2C_CHAT_WORLD_INIT_RESP, kingdom, kingdom.message.Count + " kingdom lines");
			List<S2CMailGroupCount> counts = MailGroupCounts(me, mail => true);
			c.Send(S2C_ActionEnumEnum.S2C_MAIL_INIT, counts, counts.Count + " mail groups");
		}

		#region social: roles

		/// <summary>
		/// The connection's role, remembered as the one that serves it.
		/// </summary>
		private ServerRole SocialMe(ServerConnection c)
		{
			if (c.Role != null)
			{
				c.Role.SocialConnection = c;
			}
			return c.Role;
		}

		private ServerRole SocialRole(long roleId)
		{
			ServerRole role;
			_roles.TryGetValue(roleId, out role);
			return role;
		}

		/// <summary>
		/// Sends to a role that is on line (a role nobody plays gets nothing).
		/// </summary>
		private static void SocialSend<T>(ServerRole role, int action, T msg, string note)
		{
			if (role.SocialConnection != null && !role.SocialConnection.Closed && role.SocialConnection.Role == role)
			{
				role.SocialConnection.Send(action, msg, note);
			}
		}

		private static bool SocialBlocks(ServerRole role, long roleId)
		{
			return role.FriendBlocks.Exists(b => b.roleId == roleId);
		}

		/// <summary>
		/// The role's alliance (ServerWorld.Alliance.cs), or null.
		/// </summary>
		private static PBAlliance SocialAlliance(ServerRole role)
		{
			return role.Alliance != null ? role.Alliance.Info : null;
		}

		/// <summary>
		/// Power as the client sums it (Game.GetTotalPower): the ship counts of the role data, kept equal to its ships.
		/// </summary>
		private static long SocialPower(ServerRole role)
		{
			ShipCounts(role);
			long power = 0;
			foreach (PBRoleData data in role.Data)
			{
				if (data.type >= (int)RoleDataType.ROLE_DATA_CV_COUNT && data.type <= (int)RoleDataType.ROLE_DATA_DD_COUNT)
				{
					power += data.data;
				}
			}
			return power;
		}

		/// <summary>
		/// Role data 211-215 (RoleDataType's ship counts): the role's ships (in its barracks and formations) by their Ship row's
		/// ShipType, 1 (battleships) as CA, 2 (cruisers) as CL, 3 (destroyers) as DD; no ship of the Ship table is of
		/// the CV or SS class. Returns those that changed.
		/// </summary>
		private static List<PBRoleData> ShipCounts(ServerRole role)
		{
			long[] counts = new long[5];
			foreach (S2CTroopInfo troop in role.Troops.troops)
			{
				int type = ServerTables.Int("Ship", troop.id, "ShipType");
				if (type >= 1 && type <= 3)
				{
					counts[type + 1] += troop.count + FormationShips(role, troop.id);
				}
			}
			List<PBRoleData> changed = new List<PBRoleData>();
			for (int i = 0; i < counts.Length; i++)
			{
				SetPower(role, (int)RoleDataType.ROLE_DATA_CV_COUNT + i, counts[i], changed);
			}
			return changed;
		}

		/// <summary>
		/// The ship counts (ShipCounts) and the five powers of the power screen (PowerUI: role data 35-39), by the
		/// tables' Power columns: of each building at its level (its upgrade table's row), each research at its level
		/// (Skill), each ship in the barracks and formations (Ship), each carrier at its level (CVLevel); the planes, in the hangar and
		/// on the carriers, have no Power column and count one each. Returns those that changed.
		/// </summary>
		private static List<PBRoleData> RolePowers(ServerRole role)
		{
			List<PBRoleData> changed = ShipCounts(role);
			long buildings = 0;
			foreach (S2CBuildingInfo building in role.City.building_info)
			{
				if (!building.is_empty)
				{
					buildings += ServerTables.Int(UpgradeTable(building.type), BuiltLevel(role, building), "Power");
				}
			}
			long research = 0;
			foreach (Dictionary<string, string> row in ServerTables.Rows("Skill").Values)
			{
				if (row["Skill_Lv"] == SkillLevel(role, int.Parse(row["SkillID"])).ToString())
				{
					research += int.Parse(row["Power"]);
				}
			}
			long ships = 0;
			foreach (S2CTroopInfo troop in role.Troops.troops)
			{
				ships += (long)(troop.count + FormationShips(role, troop.id)) * ServerTables.Int("Ship", troop.id, "Power");
			}
			long carriers = 0;
			long planes = role.Planes.Count;
			foreach (S2CAirCraftCarrier carrier in role.Carriers)
			{
				carriers += ServerTables.Int("CVLevel", carrier.level, "Power");
				planes += carrier.battlePlane.FindAll(grid => grid.info != null).Count;
			}
			long[] powers = { buildings, research, ships, carriers, planes };
			for (int i = 0; i < powers.Length; i++)
			{
				SetPower(role, PowerData + i, powers[i], changed);
			}
			return changed;
		}

		private static void SetPower(ServerRole role, int type, long value, List<PBRoleData> changed)
		{
			PBRoleData data = role.Data.Find(d => d.type == type);
			if (data == null)
			{
				data = new PBRoleData();
				data.type = type;
				data.data = -1;
				role.Data.Add(data);
			}
			if (data.data != value)
			{
				data.data = value;
				changed.Add(data);
			}
		}

		private static long SocialData(ServerRole role, int type)
		{
			foreach (PBRoleData data in role.Data)
			{
				if (data.type == type)
				{
					return data.data;
				}
			}
			return 0;
		}

		private static int SocialNow()
		{
			return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		private S2CPlayerInfoList SearchPlayers(ServerConnection c, string name)
		{
			ServerRole me = SocialMe(c);
			S2CPlayerInfoList reply = new S2CPlayerInfoList();
			foreach (ServerRole role in _roles.Values)
			{
				if (role == me || name == "" || role.Info.city_name.IndexOf(name, StringComparison.OrdinalIgnoreCase) < 0)
				{
					continue;
				}
				PBPlayerInfo player = new PBPlayerInfo();
				player.user_id = role.Account.UserId;
				player.role_id = role.RoleId;
				player.role_name = role.Info.city_name;
				player.avatar = role.Info.avatar;
				player.power = SocialPower(role);
				PBAlliance alliance = SocialAlliance(role);
				if (alliance != null)
				{
					player.alliance_id = alliance.id;
					player.alliance_name = alliance.name;
					player.alliance_tag = alliance.tag;
				}
				reply.players.Add(player);
			}
			GameServer.Log(c, "\"" + name + "\": " + reply.players.Count + " players");
			return reply;
		}

		#endregion

		#region social: chat

		private PBChatMessage ChatMessage(ServerRole from, int type, string content)
		{
			PBChatMessage msg = new PBChatMessage();
			msg.type = type;
			msg.role_id = from.RoleId;
			msg.userId = from.Account.UserId;
			msg.vip_level = from.Info.vip_level;
			msg.role_name = from.Info.city_name;
			msg.avatar = from.Info.avatar;
			msg.titleId = from.Info.title;
			msg.power = (int)SocialPower(from);
			msg.content = content;
			msg.time = SocialNow();
			msg.display_type = (int)EPBChatDisplayType.Text;
			PBAlliance alliance = SocialAlliance(from);
			if (alliance != null)
			{
				msg.allianceId = alliance.id;
				msg.aliance_tag = alliance.tag;
				msg.aliance_name = alliance.name;
				msg.alliance_rank = from.Rank;
			}
			return msg;
		}

		/// <summary>
		/// Kingdom (1) to every role on line, alliance (2) to the alliance's members (kept for its
		/// record), a room's (3) to its members (kept for its record), private (4) to the sender and
		/// the receiver; a role that blocks the sender gets nothing.
		/// </summary>
		private void Chat(ServerConnection c, C2SChat m)
		{
			ServerRole me = SocialMe(c);
			PBChatMessage msg = ChatMessage(me, m.type, m.content);
			msg.chatRoomId = m.chatRoom_id;
			msg.chatToRole = m.chatTo;
			if (m.type == (int)EPBChatType.PBType_Kingdom)
			{
				_kingdomChat.Add(msg);
				if (_kingdomChat.Count > ChatRecordSize)
				{
					_kingdomChat.RemoveAt(0);
				}
				foreach (ServerRole role in _roles.Values)
				{
					if (!SocialBlocks(role, me.RoleId))
					{
						SocialSend(role, S2C_ActionEnumEnum.S2C_CHAT_RESP, msg, "kingdom chat of " + me.RoleId);
					}
				}
				return;
			}
			if (m.type == (int)EPBChatType.PBType_Alliance)
			{
				if (me.Alliance == null)
				{
					Error(c, ErrorNotAllowed, "alliance chat without an alliance");
					return;
				}
				foreach (ServerRole role in me.Alliance.Members)
				{
					role.AllianceChat.Add(msg);
					if (role != me && !SocialBlocks(role, me.RoleId))
					{
						SocialSend(role, S2C_ActionEnumEnum.S2C_CHAT_RESP, msg, "alliance chat of " + me.RoleId);
					}
				}
			}
			else if (m.type == (int)EPBChatType.PBType_Peer)
			{
				PBChatMember member;
				ServerChatRoom room = RoomOf(c, m.chatRoom_id, out member);
				if (room == null)
				{
					return;
				}
				if (!RoomMay(member, RoomLimitSpeak))
				{
					Error(c, ErrorNotAllowed, "job " + member.job + " may not speak in room " + room.Id);
					return;
				}
				RoomSay(room, msg, me);
			}
			else if (m.type == 4)
			{
				ServerRole to = SocialRole(m.chatTo);
				if (to == null)
				{
					Error(c, ErrorNotFound, "private chat to unknown role " + m.chatTo);
					return;
				}
				if (to != me && !SocialBlocks(to, me.RoleId))
				{
					int unread;
					to.ChatUnread.TryGetValue(me.RoleId, out unread);
					to.ChatUnread[me.RoleId] = unread + 1;
					SocialSend(to, S2C_ActionEnumEnum.S2C_CHAT_RESP, msg, "private chat of " + me.RoleId);
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_CHAT_RESP, msg, "type " + m.type);
		}

		private void ChatAllianceRecord(ServerConnection c, PBInt m)
		{
			ServerRole me = SocialMe(c);
			PBChatRecord record = new PBChatRecord();
			int count = Math.Min(m.value > 0 ? m.value : ChatRecordSize, me.AllianceChat.Count);
			record.message.AddRange(me.AllianceChat.GetRange(me.AllianceChat.Count - count, count));
			c.Send(S2C_ActionEnumEnum.S2C_CHAT_ALLIANCE_RECORD_RESP, record, record.message.Count + " messages");
		}

		/// <summary>
		/// key = chat type (4 a friend's chat, else a room), value = its id: the unread left of that kind.
		/// </summary>
		private void ChatRead(ServerConnection c, PBIntLongKeyValue m)
		{
			ServerRole me = SocialMe(c);
			PBIntKeyValue reply = new PBIntKeyValue();
			reply.key = m.key == 4 ? 1 : 2;
			Dictionary<long, int> unreads = m.key == 4 ? me.ChatUnread : me.ChatRoomUnread;
			unreads.Remove(m.value);
			foreach (int unread in unreads.Values)
			{
				reply.value += unread;
			}
			c.Send(S2C_ActionEnumEnum.S2C_CHAT_COUNT_RESP, reply, reply.value + " unread");
		}

		private void Chater(ServerConnection c, PBLongKeyValue m)
		{
			SocialMe(c);
			ServerRole role = SocialRole(m.value);
			if (role == null)
			{
				Error(c, ErrorNotFound, "unknown role " + m.value);
				return;
			}
			S2CChaterInfo reply = new S2CChaterInfo();
			reply.role_id = role.RoleId;
			reply.user_id = role.Account.UserId;
			reply.name = role.Info.city_name;
			reply.power = (int)SocialPower(role);
			reply.kill = (int)SocialData(role, (int)AttrIndex.Stat_KILL_POWER);
			PBAlliance alliance = SocialAlliance(role);
			if (alliance != null)
			{
				reply.alliance_id = alliance.id;
				reply.alliance_name = alliance.name;
				reply.alliance_tag = alliance.tag;
				reply.alliance_rank = role.Rank;
			}
			c.Send(S2C_ActionEnumEnum.S2C_CHATER_RESP, reply, reply.name);
		}

		// ChatroomLimit's rows: what each job of a room may do
		private const int RoomLimitSpeak = 1;
		private const int RoomLimitWelcome = 2;
		private const int RoomLimitKick = 3;
		private const int RoomLimitPromote = 4;
		// C2SOptChatRoom.opt_type: make an admin, make a user, hand the room over, put out
		private const int RoomOptUp = 1;
		private const int RoomOptDown = 2;
		private const int RoomOptOwner = 3;
		private const int RoomOptOut = 4;
		// Chatroom templates of the announcements a room gets
		private const int RoomTextJoined = 1;
		private const int RoomTextLeft = 2;

		private ServerChatRoom NewChatRoom(ServerRole owner, string name, string welcome)
		{
			ServerChatRoom room = new ServerChatRoom();
			room.Id = _nextChatRoomId++;
			room.Name = name;
			room.Welcome = welcome;
			room.Members.Add(RoomMember(owner, 1));
			_chatRooms.Add(room.Id, room);
			return room;
		}

		private static PBChatMember RoomMember(ServerRole role, int job)
		{
			PBChatMember member = new PBChatMember();
			member.role_id = role.RoleId;
			member.role_name = role.Info.city_name;
			member.job = job;
			member.join_time = SocialNow();
			PBAlliance alliance = SocialAlliance(role);
			if (alliance != null)
			{
				member.allianceId = alliance.id;
				member.aliance_tag = alliance.tag;
			}
			return member;
		}

		private static S2CChatRoomInfo RoomInfo(ServerChatRoom room, PBChatMember member)
		{
			S2CChatRoomInfo info = new S2CChatRoomInfo();
			info.chatRoom_id = room.Id;
			info.name = room.Name;
			info.welcome = room.Welcome;
			info.job = member.job;
			return info;
		}

		/// <summary>
		/// Whether a member of this job may do this (a ChatroomLimit row: 1 allowed).
		/// </summary>
		private static bool RoomMay(PBChatMember member, int limit)
		{
			string[] jobs = { "Owner", "Admins", "Users", "Banned" };
			return member != null && member.job >= 1 && member.job <= jobs.Length && ServerTables.Int("ChatroomLimit", limit, jobs[member.job - 1]) == 1;
		}

		/// <summary>
		/// The room and the role's place in it; a missing room or a role not in it is refused.
		/// </summary>
		private ServerChatRoom RoomOf(ServerConnection c, long roomId, out PBChatMember member)
		{
			ServerChatRoom room;
			_chatRooms.TryGetValue(roomId, out room);
			member = room != null ? room.Members.Find(x => x.role_id == c.Role.RoleId) : null;
			if (member == null)
			{
				Error(c, ErrorNotFound, "no room " + roomId + " with role " + c.Role.RoleId + " in it");
				return null;
			}
			return room;
		}

		/// <summary>
		/// A line to the room: kept in its record, sent to its members on line, unread for the others.
		/// </summary>
		private void RoomSay(ServerChatRoom room, PBChatMessage msg, ServerRole from)
		{
			msg.chatRoomId = room.Id;
			room.Record.Add(msg);
			if (room.Record.Count > ChatRecordSize)
			{
				room.Record.RemoveAt(0);
			}
			foreach (PBChatMember member in room.Members)
			{
				ServerRole role = SocialRole(member.role_id);
				if (role == from || SocialBlocks(role, from.RoleId))
				{
					continue;
				}
				int unread;
				role.ChatRoomUnread.TryGetValue(room.Id, out unread);
				role.ChatRoomUnread[room.Id] = unread + 1;
				SocialSend(role, S2C_ActionEnumEnum.S2C_CHAT_RESP, msg, "room " + room.Id + " chat of " + from.RoleId);
			}
		}

		/// <summary>
		/// An announcement of a Chatroom template (display type 1, Chating.getContent) to the room.
		/// </summary>
		private void RoomAnnounce(ServerChatRoom room, ServerRole about, int template)
		{
			PBChatMessage msg = ChatMessage(about, (int)EPBChatType.PBType_Peer, string.Empty);
			msg.display_type = 1;
			msg.display_content.Add(template);
			msg.display_param.Add(about.Info.city_name);
			RoomSay(room, msg, about);
		}

		/// <summary>
		/// key = the room's name, value = its welcome text; a name that is empty or taken is refused.
		/// </summary>
		private void ChatRoomCreate(ServerConnection c, PBStringKeyValue m)
		{
			ServerRole me = SocialMe(c);
			if (string.IsNullOrEmpty(m.key))
			{
				Error(c, ErrorNoName, "room name empty");
				return;
			}
			if (ChatRoomNamed(m.key) != null)
			{
				Error(c, ErrorNameTaken, "room name \"" + m.key + "\" taken");
				return;
			}
			ServerChatRoom room = NewChatRoom(me, m.key, m.value);
			c.Send(S2C_ActionEnumEnum.S2C_CHATROOM_CREATE_RESP, RoomInfo(room, room.Members[0]), "created room " + room.Id + " \"" + room.Name + "\"");
		}

		private ServerChatRoom ChatRoomNamed(string name)
		{
			foreach (ServerChatRoom room in _chatRooms.Values)
			{
				if (string.Equals(room.Name, name, StringComparison.OrdinalIgnoreCase))
				{
					return room;
				}
			}
			return null;
		}

		/// <summary>
		/// Joins the room of this name as a user; the members hear of it. An unknown name is refused,
		/// and so is a banned role.
		/// </summary>
		private void ChatRoomJoin(ServerConnection c, PBString m)
		{
			ServerRole me = SocialMe(c);
			ServerChatRoom room = ChatRoomNamed(m.value);
			if (room == null)
			{
				Error(c, ErrorNotFound, "no room \"" + m.value + "\"");
				return;
			}
			PBChatMember member = room.Members.Find(x => x.role_id == me.RoleId);
			if (member != null && member.job == 4)
			{
				Error(c, ErrorNotAllowed, "role " + me.RoleId + " is banned from room " + room.Id);
				return;
			}
			if (member == null)
			{
				member = RoomMember(me, 3);
				foreach (PBChatMember other in room.Members)
				{
					SocialSend(SocialRole(other.role_id), S2C_ActionEnumEnum.S2C_CHATROOM_JOIN_NOTICE, member, me.RoleId + " joined room " + room.Id);
				}
				room.Members.Add(member);
				RoomAnnounce(room, me, RoomTextJoined);
			}
			c.Send(S2C_ActionEnumEnum.S2C_CHATROOM_JOIN_RESP, RoomInfo(room, member), "joined room " + room.Id + " \"" + room.Name + "\"");
		}

		/// <summary>
		/// key = room, value = its new welcome text: for the jobs ChatroomLimit lets.
		/// </summary>
		private void ChatRoomWelcome(ServerConnection c, PBLongStringKeyValue m)
		{
			SocialMe(c);
			PBChatMember member;
			ServerChatRoom room = RoomOf(c, m.key, out member);
			if (room == null)
			{
				return;
			}
			if (!RoomMay(member, RoomLimitWelcome))
			{
				Error(c, ErrorNotAllowed, "job " + member.job + " may not set the welcome of room " + room.Id);
				return;
			}
			room.Welcome = m.value;
			c.Send(S2C_ActionEnumEnum.S2C_CHATROOM_WELCOM_RESP, RoomInfo(room, member), "welcome of room " + room.Id);
		}

		/// <summary>
		/// Makes a member an admin or a user, hands the room over (the owner becomes an admin), or
		/// puts a member out, as ChatroomLimit lets the operator's job; the member gets its new place.
		/// </summary>
		private void ChatRoomOperate(ServerConnection c, C2SOptChatRoom m)
		{
			SocialMe(c);
			PBChatMember me;
			ServerChatRoom room = RoomOf(c, m.chatRoom_id, out me);
			if (room == null)
			{
				return;
			}
			PBChatMember member = room.Members.Find(x => x.role_id == m.opt_role);
			int limit = m.opt_type == RoomOptOut ? RoomLimitKick : RoomLimitPromote;
			if (member == null || member == me || member.job <= me.job || m.opt_type < RoomOptUp || m.opt_type > RoomOptOut || !RoomMay(me, limit))
			{
				Error(c, ErrorNotAllowed, "operation " + m.opt_type + " on role " + m.opt_role + " in room " + room.Id + " not allowed");
				return;
			}
			ServerRole role = SocialRole(member.role_id);
			if (m.opt_type == RoomOptOut)
			{
				room.Members.Remove(member);
				SocialSend(role, S2C_ActionEnumEnum.S2C_CHATROOM_BE_OUT_NOTICE, SocialLong(room.Id), "put out of room " + room.Id);
				c.Send(S2C_ActionEnumEnum.S2C_CHATROOM_BE_OUT_RESP, RoomMembers(room), "role " + member.role_id + " put out of room " + room.Id);
				return;
			}
			member.job = m.opt_type == RoomOptUp ? 2 : m.opt_type == RoomOptDown ? 3 : 1;
			if (m.opt_type == RoomOptOwner)
			{
				me.job = 2;
			}
			SocialSend(role, S2C_ActionEnumEnum.S2C_CHATROOM_UPORDOWN_RESP, RoomInfo(room, member), "job " + member.job + " in room " + room.Id);
			c.Send(S2C_ActionEnumEnum.S2C_CHATROOM_UPORDOWN_RESP, RoomInfo(room, me), "role " + member.role_id + " job " + member.job + " in room " + room.Id);
		}

		/// <summary>
		/// Leaves the room; an owner leaving hands it to the longest member, the last one leaving closes it.
		/// </summary>
		private void ChatRoomQuit(ServerConnection c, PBLong m)
		{
			ServerRole me = SocialMe(c);
			PBChatMember member;
			ServerChatRoom room = RoomOf(c, m.value, out member);
			if (room == null)
			{
				return;
			}
			room.Members.Remove(member);
			me.ChatRoomUnread.Remove(room.Id);
			if (room.Members.Count == 0)
			{
				_chatRooms.Remove(room.Id);
			}
			else
			{
				if (member.job == 1)
				{
					room.Members[0].job = 1;
				}
				foreach (PBChatMember other in room.Members)
				{
					SocialSend(SocialRole(other.role_id), S2C_ActionEnumEnum.S2C_CHATROOM_DROP_NOTICE, RoomMembers(room), me.RoleId + " left room " + room.Id);
				}
				RoomAnnounce(room, me, RoomTextLeft);
			}
			c.Send(S2C_ActionEnumEnum.S2C_CHATROOM_QUIT_RESP, m, "left room " + m.value);
		}

		private static S2CChatRoomMember RoomMembers(ServerChatRoom room)
		{
			S2CChatRoomMember reply = new S2CChatRoomMember();
			reply.chatRoom_id = room.Id;
			reply.member.AddRange(room.Members);
			return reply;
		}

		private void ChatRoomMembers(ServerConnection c, PBLong m)
		{
			SocialMe(c);
			PBChatMember member;
			ServerChatRoom room = RoomOf(c, m.value, out member);
			if (room != null)
			{
				c.Send(S2C_ActionEnumEnum.S2C_CHATROOM_MEMBER_RESP, RoomMembers(room), "room " + room.Id + ": " + room.Members.Count + " members");
			}
		}

		/// <summary>
		/// key = room, value = the lines wanted (the last ones).
		/// </summary>
		private void ChatRoomRecord(ServerConnection c, PBLongIntKeyValue m)
		{
			SocialMe(c);
			PBChatMember member;
			ServerChatRoom room = RoomOf(c, m.key, out member);
			if (room == null)
			{
				return;
			}
			S2CChatRoomRecord reply = new S2CChatRoomRecord();
			reply.chatRoom_id = room.Id;
			int count = Math.Min(m.value > 0 ? m.value : ChatRecordSize, room.Record.Count);
			reply.message.AddRange(room.Record.GetRange(room.Record.Count - count, count));
			c.Send(S2C_ActionEnumEnum.S2C_CHATROOM_RECORD_RESP, reply, "room " + room.Id + ": " + reply.message.Count + " lines");
		}

		#endregion

		#region social: friends

		private static S2CFriendApply FriendApply(ServerRole role)
		{
			S2CFriendApply apply = new S2CFriendApply();
			apply.invite_id = role.RoleId;
			apply.user_id = role.Account.UserId;
			apply.avatar = role.Info.avatar;
			apply.name = role.Info.city_name;
			if (role.Alliance != null)
			{
				apply.alliance_Tag = role.Alliance.Info.tag;
			}
			return apply;
		}

		private static S2CFriendInfo FriendInfo(ServerRole role)
		{
			S2CFriendInfo info = new S2CFriendInfo();
			info.role_id = role.RoleId;
			info.name = role.Info.city_name;
			info.power = (int)SocialPower(role);
			info.online = role.SocialConnection != null && !role.SocialConnection.Closed;
			info.vip_level = role.Info.vip_level;
			info.avatar = role.Info.avatar;
			if (role.Alliance != null)
			{
				info.alliance_Tag = role.Alliance.Info.tag;
			}
			return info;
		}

		private static PBLong SocialLong(long value)
		{
			PBLong msg = new PBLong();
			msg.value = value;
			return msg;
		}

		/// <summary>
		/// Friends, an invitation either way, or a block either way.
		/// </summary>
		private static bool FriendTied(ServerRole me, ServerRole role)
		{
			return me.FriendIds.Contains(role.RoleId) || me.FriendInvitesSent.Contains(role.RoleId) || me.FriendInvitesReceived.Contains(role.RoleId)
				|| SocialBlocks(me, role.RoleId) || SocialBlocks(role, me.RoleId);
		}

		/// <summary>
		/// An invitation to a role the server plays is answered after a while: taken, if it still stands.
		/// </summary>
		private void FriendAnswer(ServerRole invitee, ServerRole inviter)
		{
			Timer timer = null;
			timer = new Timer(state =>
			{
				lock (_lock)
				{
					_friendAnswers.Remove(timer);
					timer.Dispose();
					if (invitee.FriendInvitesReceived.Contains(inviter.RoleId))
					{
						Befriend(invitee, inviter);
					}
				}
			}, null, Timeout.Infinite, Timeout.Infinite);
			_friendAnswers.Add(timer);
			timer.Change(FriendAnswerMs, Timeout.Infinite);
		}

		/// <summary>
		/// The role takes the other's invitation: both are friends, and the other is told.
		/// </summary>
		private static void Befriend(ServerRole me, ServerRole from)
		{
			me.FriendInvitesReceived.Remove(from.RoleId);
			from.FriendInvitesSent.Remove(me.RoleId);
			me.FriendIds.Add(from.RoleId);
			from.FriendIds.Add(me.RoleId);
			SocialSend(from, S2C_ActionEnumEnum.S2C_FRIEND_ACCEPT_NOTICE, FriendInfo(me), "accepted by " + me.RoleId);
		}

		private void FriendInvite(ServerConnection c, C2SInvite m)
		{
			ServerRole me = SocialMe(c);
			ServerRole to = SocialRole(m.role_id);
			if (to == null || to == me || me.FriendIds.Contains(to.RoleId) || me.FriendInvitesSent.Contains(to.RoleId))
			{
				Error(c, ErrorNotAllowed, "invitation to role " + m.role_id + " (unknown, self, friend or invited)");
				return;
			}
			me.FriendInvitesSent.Add(to.RoleId);
			if (!SocialBlocks(to, me.RoleId))
			{
				to.FriendInvitesReceived.Add(me.RoleId);
				SocialSend(to, S2C_ActionEnumEnum.S2C_FRIEND_INVITE_NOTICE, FriendApply(me), "invited by " + me.RoleId);
				if (to.Partner)
				{
					FriendAnswer(to, me);
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_FRIEND_INVITE_RESP, FriendApply(to), "invited " + to.RoleId);
		}

		private void FriendAccept(ServerConnection c, PBLong m)
		{
			ServerRole me = SocialMe(c);
			ServerRole from = SocialRole(m.value);
			if (from == null || !me.FriendInvitesReceived.Contains(from.RoleId))
			{
				Error(c, ErrorNotFound, "no invitation from role " + m.value);
				return;
			}
			Befriend(me, from);
			c.Send(S2C_ActionEnumEnum.S2C_FRIEND_ACCEPT_RESP, FriendInfo(from), "friend " + from.RoleId);
		}

		private void FriendReject(ServerConnection c, PBLong m)
		{
			ServerRole me = SocialMe(c);
			ServerRole from = SocialRole(m.value);
			me.FriendInvitesReceived.Remove(m.value);
			if (from != null && from.FriendInvitesSent.Remove(me.RoleId))
			{
				SocialSend(from, S2C_ActionEnumEnum.S2C_FRIEND_REJECT_NOTICE, SocialLong(me.RoleId), "rejected by " + me.RoleId);
			}
			c.Send(S2C_ActionEnumEnum.S2C_FRIEND_REJECT_RESP, m, "rejected " + m.value);
		}

		/// <summary>
		/// Takes back an invitation this role sent (key 2), or drops one it got (key 1).
		/// </summary>
		private void FriendRevoke(ServerConnection c, PBLong m)
		{
			ServerRole me = SocialMe(c);
			ServerRole other = SocialRole(m.value);
			PBLongKeyValue reply = new PBLongKeyValue();
			reply.value = m.value;
			if (me.FriendInvitesSent.Remove(m.value))
			{
				reply.key = 2;
				if (other != null)
				{
					other.FriendInvitesReceived.Remove(me.RoleId);
				}
			}
			else if (me.FriendInvitesReceived.Remove(m.value))
			{
				reply.key = 1;
				if (other != null)
				{
					other.FriendInvitesSent.Remove(me.RoleId);
				}
			}
			else
			{
				Error(c, ErrorNotFound, "no invitation with role " + m.value);
				return;
			}
			c.Send(S2C_ActionEnumEnum.S2C_FRIEND_APPLY_DELETE_RESP, reply, "key " + reply.key);
		}

		private void FriendDelete(ServerConnection c, PBLong m)
		{
			ServerRole me = SocialMe(c);
			ServerRole other = SocialRole(m.value);
			me.FriendIds.Remove(m.value);
			if (other != null && other.FriendIds.Remove(me.RoleId))
			{
				SocialSend(other, S2C_ActionEnumEnum.S2C_FRIEND_DELETE_NOTICE, SocialLong(me.RoleId), "deleted by " + me.RoleId);
			}
			c.Send(S2C_ActionEnumEnum.S2C_FRIEND_DELETE_RESP, m, "deleted " + m.value);
		}

		/// <summary>
		/// Blocking ends the friendship and the invitations both ways.
		/// </summary>
		private void FriendBlock(ServerConnection c, C2SFriendBlock m)
		{
			ServerRole me = SocialMe(c);
			ServerRole other = SocialRole(m.roleId);
			if (other == null || other == me || SocialBlocks(me, m.roleId))
			{
				Error(c, ErrorNotAllowed, "block of role " + m.roleId + " (unknown, self or blocked)");
				return;
			}
			S2CFriendBlock block = new S2CFriendBlock();
			block.roleId = m.roleId;
			block.name = m.name;
			block.allianceTag = m.allianceTag;
			block.avatar = m.avatar;
			block.power = m.power;
			me.FriendBlocks.Add(block);
			me.FriendIds.Remove(other.RoleId);
			me.FriendInvitesSent.Remove(other.RoleId);
			me.FriendInvitesReceived.Remove(other.RoleId);
			other.FriendIds.Remove(me.RoleId);
			other.FriendInvitesSent.Remove(me.RoleId);
			other.FriendInvitesReceived.Remove(me.RoleId);
			SocialSend(other, S2C_ActionEnumEnum.S2C_FRIEND_BLOCK_NOTICE, SocialLong(me.RoleId), "blocked by " + me.RoleId);
			c.Send(S2C_ActionEnumEnum.S2C_FRIEND_BLOCK_RESP, block, "blocked " + block.roleId);
		}

		private void FriendUnblock(ServerConnection c, PBLong m)
		{
			ServerRole me = SocialMe(c);
			if (me.FriendBlocks.RemoveAll(b => b.roleId == m.value) == 0)
			{
				Error(c, ErrorNotFound, "role " + m.value + " is not blocked");
				return;
			}
			c.Send(S2C_ActionEnumEnum.S2C_FRIEND_UNBLOCK_RESP, m, "unblocked " + m.value);
		}

		#endregion

		#region social: mail

		private static bool MailIsInbox(int group)
		{
			return group == (int)MailGroupType.PLAYER_GROUP || group == (int)MailGroupType.PLAYER_ALLIANCE_GROUP;
		}

		/// <summary>
		/// Box type 1 is the inbox (the player groups), 2 the reports (every other group).
		/// </summary>
		private static bool MailInBox(S2CMaillInfo mail, int boxType)
		{
			return MailIsInbox(mail.group) == (boxType == (int)MailEnum.InboxMail);
		}

		/// <summary>
		/// A group's mails, newest first.
		/// </summary>
		private static List<S2CMaillInfo> MailGroupMails(ServerRole role, int group, long arg)
		{
			return role.MailBox.FindAll(mail => mail.group == group && mail.arg == arg);
		}

		private static List<S2CMailGroupCount> MailGroupCounts(ServerRole role, Predicate<S2CMaillInfo> match)
		{
			List<S2CMailGroupCount> counts = new List<S2CMailGroupCount>();
			foreach (S2CMaillInfo mail in role.MailBox)
			{
				if (!match(mail))
				{
					continue;
				}
				S2CMailGroupCount count = counts.Find(g => g.group == mail.group && g.arg == mail.arg);
				if (count == null)
				{
					count = new S2CMailGroupCount();
					count.group = mail.group;
					count.arg = mail.arg;
					counts.Add(count);
				}
				count.count++;
				if (mail.state == 0)
				{
					count.not_count++;
				}
			}
			return counts;
		}

		private static S2CGroupMail MailPage(List<S2CMaillInfo> mails, int skip)
		{
			S2CGroupMail page = new S2CGroupMail();
			if (skip < mails.Count)
			{
				page.mails.AddRange(mails.GetRange(skip, Math.Min(MailPageSize, mails.Count - skip)));
			}
			return page;
		}

		private S2CMaillInfo NewMail(ServerRole owner, int group, long arg, ServerRole from, ServerRole to, C2SSendMail m)
		{
			S2CMaillInfo mail = new S2CMaillInfo();
			mail.id = _nextMailId++;
			mail.type = m.type;
			mail.group = group;
			mail.arg = arg;
			mail.from = from.Info.city_name;
			mail.fromer_id = from.RoleId;
			mail.from_avatar = from.Info.avatar;
			if (from.Alliance != null)
			{
				mail.from_alliance = from.Alliance.Info.tag;
			}
			mail.title = m.title;
			mail.content = m.content;
			mail.time = SocialNow();
			if (to != null)
			{
				mail.to = to.Info.city_name;
				mail.to_id = to.RoleId;
				mail.to_avatar = to.Info.avatar;
			}
			// the writer's own copy is read, the receiver's not
			mail.state = owner == from ? 1 : 0;
			mail.send = owner == from ? 1 : 0;
			owner.MailBox.Insert(0, mail);
			return mail;
		}

		/// <summary>
		/// Private mail (ChatChannel 0) goes to the thread with the receiver on both sides; alliance
		/// mail (1) to the alliance thread (its argument the alliance id) of each member. The writer
		/// gets its copy as a new mail, then the send reply.
		/// </summary>
		private void MailSend(ServerConnection c, C2SSendMail m)
		{
			ServerRole me = SocialMe(c);
			S2CMaillInfo mine;
			if (m.type == (int)ChatChannel.CHAT_CHANNEL_PRIVATE)
			{
				ServerRole to = SocialRole(m.receviceId);
				if (to == null || to == me)
				{
					Error(c, ErrorNotFound, "mail to role " + m.receviceId + " (unknown or self)");
					return;
				}
				mine = NewMail(me, (int)MailGroupType.PLAYER_GROUP, to.RoleId, me, to, m);
				if (!SocialBlocks(to, me.RoleId))
				{
					S2CMaillInfo theirs = NewMail(to, (int)MailGroupType.PLAYER_GROUP, me.RoleId, me, to, m);
					SocialSend(to, S2C_ActionEnumEnum.S2C_MAIL_NEW_INFO, theirs, "mail " + theirs.id + " from " + me.RoleId);
				}
			}
			else
			{
				if (me.Alliance == null)
				{
					Error(c, ErrorNotAllowed, "alliance mail without an alliance");
					return;
				}
				long allianceId = me.Alliance.Info.id;
				mine = NewMail(me, (int)MailGroupType.PLAYER_ALLIANCE_GROUP, allianceId, me, null, m);
				foreach (ServerRole member in me.Alliance.Members)
				{
					if (member != me && !SocialBlocks(member, me.RoleId))
					{
						S2CMaillInfo theirs = NewMail(member, (int)MailGroupType.PLAYER_ALLIANCE_GROUP, allianceId, me, null, m);
						SocialSend(member, S2C_ActionEnumEnum.S2C_MAIL_NEW_INFO, theirs, "alliance mail " + theirs.id + " from " + me.RoleId);
					}
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_MAIL_NEW_INFO, mine, "mail " + mine.id);
			c.Send(S2C_ActionEnumEnum.S2C_MAIL_SEND_RESP, mine, "mail " + mine.id + " sent");
		}

		private void MailBoxOpen(ServerConnection c, PBInt m)
		{
			ServerRole me = SocialMe(c);
			List<S2CMailGroupCount> counts = MailGroupCounts(me, mail => MailInBox(mail, m.value));
			c.Send(S2C_ActionEnumEnum.S2C_MAIL_INIT, counts, counts.Count + " groups");
		}

		/// <summary>
		/// key = group, value = its argument (the other role of a private thread); the first page,
		/// all of it read when openAll. The group's count comes first, then its mails.
		/// </summary>
		private void MailGroupOpen(ServerConnection c, PBIntLongKeyValue m, bool openAll)
		{
			ServerRole me = SocialMe(c);
			List<S2CMaillInfo> mails = MailGroupMails(me, m.key, m.value);
			if (openAll)
			{
				foreach (S2CMaillInfo mail in mails)
				{
					mail.state = 1;
				}
			}
			List<S2CMailGroupCount> counts = MailGroupCounts(me, mail => mail.group == m.key && mail.arg == m.value);
			c.Send(S2C_ActionEnumEnum.S2C_MAIL_GROUP_NUM, counts, null);
			c.Send(S2C_ActionEnumEnum.S2C_MAIL, MailPage(mails, 0), "group " + m.key + "/" + m.value + ": " + mails.Count + " mails");
		}

		private void MailGroupLoadMore(ServerConnection c, C2SMailGroupLoad m)
		{
			ServerRole me = SocialMe(c);
			S2CGroupMail page = MailPage(MailGroupMails(me, m.group, m.arg), m.num);
			c.Send(S2C_ActionEnumEnum.S2C_MAIL_LOAD_MORE_RESP, page, page.mails.Count + " more");
		}

		/// <summary>
		/// key = box type, value = the mails the client has of it.
		/// </summary>
		private void MailLoadMore(ServerConnection c, PBIntKeyValue m)
		{
			ServerRole me = SocialMe(c);
			S2CGroupMail page = MailPage(me.MailBox.FindAll(mail => MailInBox(mail, m.key)), m.value);
			c.Send(S2C_ActionEnumEnum.S2C_MAIL_LOAD_MORE_RESP, page, page.mails.Count + " more");
		}

		private void MailOpen(ServerConnection c, PBLong m)
		{
			ServerRole me = SocialMe(c);
			S2CMaillInfo mail = me.MailBox.Find(x => x.id == m.value);
			if (mail == null)
			{
				Error(c, ErrorNotFound, "no mail " + m.value);
				return;
			}
			// a mail's state 1 is read and, for one with a reward, claimed (MailPlayerInbox): its claim reads it
			mail.state = mail.have_reward ? mail.state : 1;
			c.Send(S2C_ActionEnumEnum.S2C_MAIL_OPEN_RESP, mail, "mail " + mail.id);
		}

		/// <summary>
		/// A mail shared to the alliance: a line of the alliance chat (its title, else its Mail row's type name) carrying
		/// the mail's id, to each member as an alliance chat line is.
		/// </summary>
		private void MailShare(ServerConnection c, PBLong m)
		{
			ServerRole me = SocialMe(c);
			S2CMaillInfo mail = me.MailBox.Find(x => x.id == m.value);
			if (mail == null || me.Alliance == null)
			{
				Error(c, mail == null ? ErrorNotFound : ErrorNotAllowed, "mail " + m.value + " shared without it or an alliance");
				return;
			}
			_sharedMails[new KeyValuePair<long, long>(me.RoleId, mail.id)] = mail;
			PBChatMessage msg = ChatMessage(me, (int)EPBChatType.PBType_Alliance, string.IsNullOrEmpty(mail.title) ? ServerTables.Row("Mail", mail.branch_type)["MailTypeName"] : mail.title);
			msg.mail_id = mail.id;
			foreach (ServerRole role in me.Alliance.Members)
			{
				role.AllianceChat.Add(msg);
				if (role != me && !SocialBlocks(role, me.RoleId))
				{
					SocialSend(role, S2C_ActionEnumEnum.S2C_CHAT_RESP, msg, "mail " + mail.id + " shared by " + me.RoleId);
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_CHAT_RESP, msg, "mail " + mail.id + " shared");
			c.SendEmpty(S2C_ActionEnumEnum.S2C_MAIL_SHARE_RESP, "mail " + mail.id);
		}

		/// <summary>
		/// key = the role who shared the mail, value = its id: the mail, as it was shared.
		/// </summary>
		private void MailShareOpen(ServerConnection c, PBLongKeyValue m)
		{
			SocialMe(c);
			S2CMaillInfo mail;
			if (!_sharedMails.TryGetValue(new KeyValuePair<long, long>(m.key, m.value), out mail))
			{
				Error(c, ErrorNotFound, "no mail " + m.value + " shared by " + m.key);
				return;
			}
			c.Send(S2C_ActionEnumEnum.S2C_MAIL_SHARE_OPEN_RESP, mail, "shared mail " + mail.id);
		}

		private void MailOpenAll(ServerConnection c, PBInt m)
		{
			ServerRole me = SocialMe(c);
			foreach (S2CMaillInfo mail in me.MailBox)
			{
				if (MailInBox(mail, m.value))
				{
					mail.state = 1;
				}
			}
			c.SendEmpty(S2C_ActionEnumEnum.S2C_MAIL_OPENALL_RESP, "box " + m.value);
		}

		private void MailDelete(ServerConnection c, C2SDeleteMail m)
		{
			ServerRole me = SocialMe(c);
			PBLongs deleted = new PBLongs();
			foreach (long id in m.mail_id.ids)
			{
				if (me.MailBox.RemoveAll(mail => mail.id == id) > 0)
				{
					deleted.ids.Add(id);
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_MAIL_DELETE_RESP, deleted, deleted.ids.Count + " deleted");
		}

		private void MailDeleteAll(ServerConnection c, PBInt m)
		{
			ServerRole me = SocialMe(c);
			int count = me.MailBox.RemoveAll(mail => MailInBox(mail, m.value));
			c.SendEmpty(S2C_ActionEnumEnum.S2C_MAIL_DElETEALL_RESP, count + " deleted");
		}

		private void MailGroupsDelete(ServerConnection c, C2SMailGroupsDelete m)
		{
			ServerRole me = SocialMe(c);
			int count = 0;
			foreach (PBIntLongKeyValue group in m.entry)
			{
				count += me.MailBox.RemoveAll(mail => mail.group == group.key && mail.arg == group.value);
			}
			c.SendEmpty(S2C_ActionEnumEnum.S2C_MAIL_GROUPS_DELETE_RESP, count + " deleted");
		}

		/// <summary>
		/// key = mail id, value = 1 kept, 0 no longer kept.
		/// </summary>
		private void MailSave(ServerConnection c, long id, int mark)
		{
			ServerRole me = SocialMe(c);
			S2CMaillInfo mail = me.MailBox.Find(x => x.id == id);
			if (mail == null)
			{
				Error(c, ErrorNotFound, "no mail " + id);
				return;
			}
			mail.mark = mark;
			PBLongIntKeyValue reply = new PBLongIntKeyValue();
			reply.key = id;
			reply.value = mark;
			c.Send(S2C_ActionEnumEnum.S2C_MAIL_SAVE_RESP, reply, "mail " + id + " mark " + mark);
		}

		/// <summary>
		/// A system mail of a Mail row's type (in that row's group) that carries rewards (items), for
		/// MailDeliverReward to credit.
		/// </summary>
		private void SendRewardMail(ServerRole owner, int type, S2CActivityRewards rewards)
		{
			S2CMaillInfo mail = new S2CMaillInfo();
			mail.id = _nextMailId++;
			mail.branch_type = type;
			mail.group = ServerTables.Int("Mail", type, "Group");
			mail.time = SocialNow();
			mail.have_reward = true;
			mail.accessory = new S2CAccessory();
			mail.accessory.rewards = rewards;
			owner.MailBox.Insert(0, mail);
			SocialSend(owner, S2C_ActionEnumEnum.S2C_MAIL_NEW_INFO, mail, "mail " + mail.id + " with " + rewards.rewards.Count + " rewards");
		}

		/// <summary>
		/// The mail's rewards are credited (the mail becomes read and rewardless); a mail without one is refused.
		/// </summary>
		private void MailDeliverReward(ServerConnection c, PBLong m)
		{
			ServerRole me = SocialMe(c);
			S2CMaillInfo mail = me.MailBox.Find(x => x.id == m.value);
			if (mail == null || !mail.have_reward)
			{
				Error(c, ErrorClaim, "mail " + m.value + " has no reward");
				return;
			}
			Give(c, mail.accessory.rewards.rewards);
			mail.have_reward = false;
			mail.state = 1;
			c.SendEmpty(S2C_ActionEnumEnum.S2C_MAIL_DELIVER_REWARD_RESP, "mail " + m.value);
		}

		#endregion

		#region social: fights

		private void FightScript(ServerConnection c, PBInt m)
		{
			SocialMe(c);
			S2CFightResult fight;
			if (!_fights.TryGetValue(m.value, out fight))
			{
				Error(c, ErrorNotFound, "no fight " + m.value);
				return;
			}
			c.Send(S2C_ActionEnumEnum.S2C_FIGHT_SCRIPT, fight, "fight " + m.value + ", " + fight.script.Count + " rounds");
		}

		#endregion

		#region social: other players

		/// <summary>
		/// key = user id, value = role id.
		/// </summary>
		private void OtherAttribute(ServerConnection c, PBLongKeyValue m)
		{
			SocialMe(c);
			ServerRole role = SocialRole(m.value);
			if (role == null)
			{
				Error(c, ErrorNotFound, "unknown role " + m.value);
				return;
			}
			S2COtherAttbrInfo reply = new S2COtherAttbrInfo();
			reply.role_datas.AddRange(role.Data);
			reply.rankings.AddRange(RankPlaces(role));
			reply.vip_level = role.Info.vip_level;
			reply.loyalty = role.Info.loyalty;
			reply.name = role.Info.city_name;
			reply.avatar = role.Info.avatar;
			reply.power = (int)SocialPower(role);
			reply.kills = (int)SocialData(role, (int)AttrIndex.Stat_KILL_POWER);
			reply.server_name = "Stand-in " + role.ServerId;
			reply.title = role.Info.title;
			reply.countryId = role.ServerId;
			PBAlliance alliance = SocialAlliance(role);
			if (alliance != null)
			{
				reply.allianceInd = alliance.id;
				reply.allianceName = alliance.name;
				reply.allianceTag = alliance.tag;
			}
			c.Send(S2C_ActionEnumEnum.S2C_SHOW_OTHER_ATTRIBUTE, reply, reply.name);
		}

		private void OtherHero(ServerConnection c, PBLongKeyValue m)
		{
			SocialMe(c);
			ServerRole role = SocialRole(m.value);
			if (role == null)
			{
				Error(c, ErrorNotFound, "unknown role " + m.value);
				return;
			}
			S2CHeroInfo reply = new S2CHeroInfo();
			reply.name = role.Info.city_name;
			reply.level = role.Info.level;
			reply.avatar = role.Info.avatar;
			c.Send(S2C_ActionEnumEnum.S2C_SHOW_OTHER_HERO, reply, reply.name);
		}

		#endregion

		#region social: own profile

		private bool RoleNameTaken(ServerRole me, string name)
		{
			foreach (ServerRole role in _roles.Values)
			{
				if (role != me && string.Equals(role.Info.city_name, name, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A free name is answered; an empty or taken one is refused.
		/// </summary>
		private void RoleCheckName(ServerConnection c, PBString m)
		{
			ServerRole me = SocialMe(c);
			if (NameRefused(c, me, m.value))
			{
				return;
			}
			c.SendEmpty(S2C_ActionEnumEnum.S2C_CHANGE_NAME_CHECK_RESP, "\"" + m.value + "\" is free");
		}

		/// <summary>An empty or taken name is refused.</summary>
		private bool NameRefused(ServerConnection c, ServerRole me, string name)
		{
			if (name == "")
			{
				Error(c, ErrorNoName, "name empty");
				return true;
			}
			if (RoleNameTaken(me, name))
			{
				Error(c, ErrorNameTaken, "name \"" + name + "\" taken");
				return true;
			}
			return false;
		}

		private void RoleChangeName(ServerConnection c, PBString m)
		{
			ServerRole me = SocialMe(c);
			if (NameRefused(c, me, m.value))
			{
				return;
			}
			if (!SpendItem(c, RenameItem))
			{
				return;
			}
			me.Info.city_name = m.value;
			me.Info.change_name_count++;
			if (me.Alliance != null)
			{
				me.Alliance.Info.members.Find(x => x.role_id == me.RoleId).role_name = m.value;
				if (me.Alliance.Info.role_id == me.RoleId)
				{
					me.Alliance.Info.role_name = m.value;
				}
			}
			PBLongStringKeyValue notice = new PBLongStringKeyValue();
			notice.key = me.RoleId;
			notice.value = m.value;
			foreach (long id in me.FriendIds)
			{
				SocialSend(SocialRole(id), S2C_ActionEnumEnum.S2C_FRIEND_CHANGENAME_NOTICE, notice, "friend " + me.RoleId + " renamed");
			}
			c.Send(S2C_ActionEnumEnum.S2C_CHANGE_NAME_RESP, m, "renamed \"" + m.value + "\"");
		}

		/// <summary>
		/// A skill point raises the skill one level; without a point it is refused.
		/// </summary>
		private void HeroSkillUp(ServerConnection c, PBInt m)
		{
			ServerRole me = SocialMe(c);
			if (me.Info.skill_point <= 0)
			{
				Error(c, ErrorNotEnough, "no skill point");
				return;
			}
			int level;
			me.HeroSkills.TryGetValue(m.value, out level);
			me.HeroSkills[m.value] = level + 1;
			me.Info.skill_point--;
			PBIntKeyValue skill = new PBIntKeyValue();
			skill.key = m.value;
			skill.value = level + 1;
			PBInt points = new PBInt();
			points.value = me.Info.skill_point;
			c.Send(S2C_ActionEnumEnum.S2C_HERO_SKILL_UPDATE, skill, "skill " + skill.key + " level " + skill.value);
			c.Send(S2C_ActionEnumEnum.S2C_HERO_SKILL_POINT_RESP, points, points.value + " points");
		}

		private void HeroSkillReset(ServerConnection c, PBInt m)
		{
			ServerRole me = SocialMe(c);
			foreach (int level in me.HeroSkills.Values)
			{
				me.Info.skill_point += level;
			}
			me.HeroSkills.Clear();
			PBInt points = new PBInt();
			points.value = me.Info.skill_point;
			c.SendEmpty(S2C_ActionEnumEnum.S2C_HERO_SKILL_RESET, "item " + m.value);
			c.Send(S2C_ActionEnumEnum.S2C_HERO_SKILL_POINT_RESP, points, points.value + " points");
		}

		#endregion

		#region social: rankings

		/// <summary>
		/// The roles of the world by one role data value, highest first (equal values by role id).
		/// </summary>
		private List<ServerRole> RankedRoles(int type)
		{
			List<ServerRole> roles = new List<ServerRole>(_roles.Values);
			roles.Sort((a, b) =>
			{
				int order = SocialData(b, type).CompareTo(SocialData(a, type));
				return order != 0 ? order : a.RoleId.CompareTo(b.RoleId);
			});
			return roles;
		}

		private static PBRanker RankerOf(ServerRole role, int type)
		{
			PBRanker ranker = new PBRanker();
			ranker.user_id = role.Account.UserId;
			ranker.role_id = role.RoleId;
			ranker.role_name = role.Info.city_name;
			ranker.avatar = role.Info.avatar;
			ranker.value = SocialData(role, type);
			PBAlliance alliance = SocialAlliance(role);
			if (alliance != null)
			{
				ranker.allianceId = alliance.id;
				ranker.aliance_tag = alliance.tag;
				ranker.aliance_name = alliance.name;
				ranker.aliance_icon = alliance.symbol;
			}
			return ranker;
		}

		/// <summary>
		/// The alliances of the world by the sum of their members' values of one statistic, highest first.
		/// </summary>
		private List<ServerAlliance> RankedAlliances(int type)
		{
			List<ServerAlliance> alliances = new List<ServerAlliance>(_alliances);
			alliances.Sort((a, b) =>
			{
				int order = AllianceStat(b, type).CompareTo(AllianceStat(a, type));
				return order != 0 ? order : a.Info.id.CompareTo(b.Info.id);
			});
			return alliances;
		}

		private static long AllianceStat(ServerAlliance alliance, int type)
		{
			long sum = 0;
			foreach (ServerRole member in alliance.Members)
			{
				sum += SocialData(member, type);
			}
			return sum;
		}

		private static PBRanker AllianceRankerOf(ServerAlliance alliance, int type)
		{
			PBRanker ranker = new PBRanker();
			ranker.allianceId = alliance.Info.id;
			ranker.aliance_tag = alliance.Info.tag;
			ranker.aliance_name = alliance.Info.name;
			ranker.aliance_icon = alliance.Info.symbol;
			ranker.value = AllianceStat(alliance, type);
			return ranker;
		}

		/// <summary>
		/// The leader of each statistic the Stats table ranks: a role for each players' statistic
		/// (If_Rank 1), an alliance for each alliances' statistic (Alliance_Rank 1), while there is one.
		/// </summary>
		private void Rankings(ServerConnection c)
		{
			SocialMe(c);
			List<S2CRanking> reply = new List<S2CRanking>();
			foreach (int id in ServerTables.Rows("Stats").Keys)
			{
				int type = ServerTables.Int("Stats", id, "StatsID");
				if (ServerTables.Int("Stats", id, RankColumn(RankingType.PLAYERTYPE)) == 1)
				{
					S2CRanking ranking = new S2CRanking();
					ranking.rankType = (int)RankingType.PLAYERTYPE;
					ranking.dataType = type;
					ranking.ranker = RankerOf(RankedRoles(type)[0], type);
					reply.Add(ranking);
				}
				if (ServerTables.Int("Stats", id, RankColumn(0)) == 1 && _alliances.Count > 0)
				{
					S2CRanking ranking = new S2CRanking();
					ranking.dataType = type;
					ranking.ranker = AllianceRankerOf(RankedAlliances(type)[0], type);
					reply.Add(ranking);
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_RANKING, reply, reply.Count + " leaders");
		}

		/// <summary>
		/// The Stats column that marks a statistic ranked among players (If_Rank) or alliances (Alliance_Rank).
		/// </summary>
		private static string RankColumn(RankingType kind)
		{
			return kind == RankingType.PLAYERTYPE ? "If_Rank" : "Alliance_Rank";
		}

		/// <summary>
		/// key = 1 players, 2 alliances; value = the statistic. myRanking counts from 1 (0: the
		/// role's alliance is not ranked, having none). A statistic the Stats table does not rank
		/// in that kind is refused.
		/// </summary>
		private void RankingDetail(ServerConnection c, PBIntKeyValue m)
		{
			ServerRole me = SocialMe(c);
			bool ranked = false;
			foreach (int id in ServerTables.Rows("Stats").Keys)
			{
				ranked |= ServerTables.Int("Stats", id, "StatsID") == m.value && ServerTables.Int("Stats", id, RankColumn((RankingType)m.key)) == 1;
			}
			if (!ranked)
			{
				Error(c, ErrorNotFound, "statistic " + m.key + "/" + m.value + " is not ranked");
				return;
			}
			S2CRankingDetail reply = new S2CRankingDetail();
			if (m.key == (int)RankingType.PLAYERTYPE)
			{
				List<ServerRole> roles = RankedRoles(m.value);
				for (int i = 0; i < roles.Count && i < 100; i++)
				{
					reply.ranker.Add(RankerOf(roles[i], m.value));
				}
				reply.myRanking = roles.IndexOf(me) + 1;
			}
			else
			{
				List<ServerAlliance> alliances = RankedAlliances(m.value);
				for (int i = 0; i < alliances.Count && i < 100; i++)
				{
					reply.ranker.Add(AllianceRankerOf(alliances[i], m.value));
				}
				reply.myRanking = alliances.IndexOf(me.Alliance) + 1;
			}
			c.Send(S2C_ActionEnumEnum.S2C_RANKING_DETAIL, reply, "statistic " + m.key + "/" + m.value + ": " + reply.ranker.Count + " ranked, own " + reply.myRanking);
		}

		/// <summary>
		/// The role's place in each statistic, counted from 0.
		/// </summary>
		private void UserRanking(ServerConnection c, long roleId)
		{
			SocialMe(c);
			ServerRole role = SocialRole(roleId);
			if (role == null)
			{
				Error(c, ErrorNotFound, "unknown role " + roleId);
				return;
			}
			// the powers of every role, for the places among them, and the asker's own before its places
			foreach (ServerRole each in _roles.Values)
			{
				foreach (PBRoleData data in RolePowers(each))
				{
					SocialSend(each, S2C_ActionEnumEnum.S2C_KILL_CHANGE_RESP, data, "role data " + data.type + " = " + data.data);
				}
			}
			List<PBIntKeyValue> reply = RankPlaces(role);
			c.Send(S2C_ActionEnumEnum.S2C_USER_RANKING, reply, reply.Count + " statistics");
		}

		private List<PBIntKeyValue> RankPlaces(ServerRole role)
		{
			List<PBIntKeyValue> places = new List<PBIntKeyValue>();
			foreach (PBRoleData data in role.Data)
			{
				PBIntKeyValue place = new PBIntKeyValue();
				place.key = data.type;
				place.value = RankedRoles(data.type).IndexOf(role);
				places.Add(place);
			}
			return places;
		}

		#endregion

		#region social: titles

		private void GetTitles(ServerConnection c)
		{
			SocialMe(c);
			S2CTitles reply = new S2CTitles();
			foreach (KeyValuePair<int, long> held in _titles)
			{
				ServerRole role = SocialRole(held.Value);
				PBTitle title = new PBTitle();
				title.title = held.Key;
				title.userId = role.Account.UserId;
				title.roleId = role.RoleId;
				title.roleName = role.Info.city_name;
				title.avatar = role.Info.avatar;
				PBAlliance alliance = SocialAlliance(role);
				if (alliance != null)
				{
					title.allianceName = alliance.name;
					title.allianceTag = alliance.tag;
				}
				reply.titles.Add(title);
			}
			c.Send(S2C_ActionEnumEnum.S2C_GET_TITLES, reply, reply.titles.Count + " titles held");
		}

		/// <summary>
		/// The role that holds the wonder is its king: the king's title (ProWorldTitle.KING) goes to
		/// it, and with it the right to grant the others. The wonder war (ServerWorld.World.cs) calls
		/// this when the wonder changes hands.
		/// </summary>
		private void CrownKing(long roleId)
		{
			GiveTitle(SocialRole(roleId), (int)ProWorldTitle.KING);
		}

		/// <summary>
		/// Only the king grants titles (MiracleNameUI, RoleTitlePanelList are his screens), and only
		/// those of the Title table but his own; title 0 takes the role's title away.
		/// </summary>
		private void SetTitle(ServerConnection c, C2SSetTitle m)
		{
			ServerRole me = SocialMe(c);
			ServerRole role = SocialRole(m.roleId);
			if (me.Info.title != (int)ProWorldTitle.KING || m.title == (int)ProWorldTitle.KING)
			{
				Error(c, ErrorNotAllowed, "role " + me.RoleId + " (title " + me.Info.title + ") may not grant title " + m.title);
				return;
			}
			if (role == null || role == me || (m.title != 0 && ServerTables.Row("Title", m.title) == null))
			{
				Error(c, ErrorNotFound, "no role " + m.roleId + " (or the king himself) or no title " + m.title);
				return;
			}
			GiveTitle(role, m.title);
			PBInt reply = new PBInt();
			reply.value = m.title;
			c.Send(S2C_ActionEnumEnum.S2C_SET_TITLE, reply, "role " + role.RoleId + " title " + m.title);
		}

		/// <summary>
		/// A role holds one title and a title one role: the holder (and a former holder) gets its title.
		/// </summary>
		private void GiveTitle(ServerRole role, int title)
		{
			if (role.Info.title != 0)
			{
				_titles.Remove(role.Info.title);
			}
			long holder;
			if (title != 0 && _titles.TryGetValue(title, out holder) && holder != role.RoleId)
			{
				ServerRole former = SocialRole(holder);
				former.Info.title = 0;
				SocialSend(former, S2C_ActionEnumEnum.S2C_UPDATE_TITLE, new PBInt(), "title " + title + " taken away");
			}
			role.Info.title = title;
			if (title != 0)
			{
				_titles[title] = role.RoleId;
			}
			PBInt update = new PBInt();
			update.value = title;
			SocialSend(role, S2C_ActionEnumEnum.S2C_UPDATE_TITLE, update, "title " + title);
		}

		#endregion
	}
}
