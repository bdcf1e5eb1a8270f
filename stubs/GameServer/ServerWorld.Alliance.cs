// Stand-in for the game server's alliance part: alliances, members and ranks, applications,
// invitations and block lists, gifts and store, comment board and event log, the stronghold's
// stores (each kept for its load's time, GameConfig row 97, then carried home by its march), the
// marketplace, the war hall's rallies and the embassy's reinforcements. Two alliances
// led by partner roles (never connected) are there from the start: one open to all, one that takes
// applications and invites each new role of a player; a new alliance gets an application from a new
// partner role, and a new stronghold an idle city of no alliance in its range to expel.
using System;
using System.Collections.Generic;
using System.Threading;
using net_pb;

namespace GameServerStandIn
{
	public class ServerAlliance
	{
		public PBAlliance Info;
		public List<ServerRole> Members = new List<ServerRole>();
		public List<ServerRole> Applicants = new List<ServerRole>();
		public List<ServerRole> Invited = new List<ServerRole>();
		public List<ServerRole> BlockedRoles = new List<ServerRole>();
		public List<ServerAlliance> BlockedAlliances = new List<ServerAlliance>();
		public List<PBAllianceComment> Comments = new List<PBAllianceComment>();
		public List<PBAllianceEvent> Events = new List<PBAllianceEvent>();
		public List<PBMarchInfo> Rallies = new List<PBMarchInfo>();
		public List<PBTowerStore> Stores = new List<PBTowerStore>();
	}

	public partial class ServerRole
	{
		public ServerAlliance Alliance;
		public int Rank;
		public int JoinTime;
		// a role the server plays itself (an ally, an applicant): it never connects
		public bool Partner;
		public List<PBAllianceGift> Gifts = new List<PBAllianceGift>();
		// allied fleets stationed in this role's city
		public List<PBMarchInfo> Reinforces = new List<PBMarchInfo>();
	}

	public partial class ServerWorld
	{
		// the codes of C2SAllianceOperate.opt_type (AllianceOPT)
		private const int OptInvite = 2;
		private const int OptApplication = 3;
		private const int OptRankUp = 4;
		private const int OptRankDown = 5;
		private const int OptKick = 6;
		private const int OptTransferLeader = 7;
		private const int OptRecruit = 8;
		private const int OptChangeName = 9;
		private const int OptChangeSymbol = 10;
		private const int OptBlock = 11;
		private const int OptDismiss = 12;
		private const int OptLeave = 13;
		private const int OptChangeInfo = 14;
		private const int OptBuildTower = 17;
		private const int OptMoveTower = 18;
		private const int OptChangeColor = 110;
		private const int OptGift = 120;
		// AlliancePartListOpt
		private const int PartMembers = 1;
		private const int PartGifts = 2;
		private const int PartHelps = 3;
		private const int PartTowerStores = 4;
		// alliance event ids of the log (the text is the client's)
		private const int EventJoin = 1;
		private const int EventLeave = 2;
		// a rally of the war hall lasts an hour
		private const int ActivitySeconds = 3600;
		// the ships a member's city takes from its allies (its embassy's room)
		private const int EmbassyRoom = 500;
		// an opened gift holds this item (ServerWorld.Items' catalogue), and helping an ally's stronghold store earns
		// HelpLoyalty; the store's discounts by rank are GameConfig row 85's Arg3
		private const int GiftItem = 20001;
		private const int HelpLoyalty = 100;
		private const int StoreDiscounts = 85;
		// the role data that tells whether the role has ever joined an alliance (0 until it first joins or creates one)
		private const int AllianceJoinedKey = 101;

		private readonly List<ServerAlliance> _alliances = new List<ServerAlliance>();
		private long _nextAllianceId = 1000;
		private int _nextAllianceMarchId = 900000;
		private int _nextPartner = 1;
		// the alliance that invites each new role of a player ("CLS")
		private ServerAlliance _inviting;
		// the timers that end the stores at their end times
		private readonly List<Timer> _storeEnds = new List<Timer>();

		partial void RegisterAlliance()
		{
			// find, join or create
			On<PBString>(C2S_ActionEnumEnum.C2S_ALLIANCE_LIST, AllianceList);
			On<C2SAllianceCreate>(C2S_ActionEnumEnum.C2S_ALLIANCE_CREATE, AllianceCreate);
			On<PBLong>(C2S_ActionEnumEnum.C2S_ALLIANCE_JOIN, AllianceJoin);
			On(C2S_ActionEnumEnum.C2S_ALLIANCE_GET_MY_APPLY, AllianceMyApplications);
			On(C2S_ActionEnumEnum.C2S_ALLIANCE_GET_MY_INVITED, AllianceMyInvitations);
			On<C2SAllianceOperate>(C2S_ActionEnumEnum.C2S_ALLIANCE_PLAYER_NOT_IN_OPT, AllianceNotInOperate);
			On<PBLongIntKeyValue>(C2S_ActionEnumEnum.C2S_ALLIANCE_SHOW_INFO, AllianceShowInfo);
			On<PBLongIntKeyValue>(C2S_ActionEnumEnum.C2S_ALLIANCE_GET_MEMBERS, AllianceGetMembers);
			On<PBString>(C2S_ActionEnumEnum.C2S_SEEK_ALLIANCE, SeekAlliance);
			On<PBLongKeyValue>(C2S_ActionEnumEnum.C2S_MAIL_ALLIANCE_JOIN, MailAllianceJoin);
			// my alliance: members, ranks, recruitment, profile, gifts, stronghold
			On<C2SAllianceOperate>(C2S_ActionEnumEnum.C2S_ALLIANCE_OPERATE, AllianceOperate);
			On<PBLongIntKeyValue>(C2S_ActionEnumEnum.C2S_ALLIANCE_STAT_INFO, AllianceStatInfo);
			On<PBInt>(C2S_ActionEnumEnum.C2S_ALLIANCE_PART_LIST, AlliancePartList);
			On(C2S_ActionEnumEnum.C2S_ALLIANCE_APPLY_LIST, AllianceApplyList);
			On(C2S_ActionEnumEnum.C2S_ALLIANCE_INVITED_LIST, AllianceInvitedList);
			On(C2S_ActionEnumEnum.C2S_ALLIANCE_BLOCKED_LIST, AllianceBlockedList);
			On(C2S_ActionEnumEnum.C2S_ALLIANCE_BLOCKED_PLAYER_LIST, AllianceBlockedPlayerList);
			On<PBInt>(C2S_ActionEnumEnum.C2S_ALLIANCE_BUY_MALL, AllianceBuyMall);
			// comment board and event log
			On<PBStringKeyValue>(C2S_ActionEnumEnum.C2S_ALLIANCE_POST_COMMENT, AlliancePostComment);
			On<PBLongIntKeyValue>(C2S_ActionEnumEnum.C2S_ALLIANCE_COMMENT_LIST, AllianceCommentList);
			On<PBInt>(C2S_ActionEnumEnum.C2S_GET_ALLIANCE_EVENT, AllianceGetEvent);
			// stronghold
			On<PBLong>(C2S_ActionEnumEnum.C2S_ALLIANCE_TOWER_STORE_HELP, AllianceTowerStoreHelp);
			On(C2S_ActionEnumEnum.C2S_ALLIANCE_TOWER_STORE_HELP_ALL, AllianceTowerStoreHelpAll);
			On<PBLong>(C2S_ActionEnumEnum.C2S_OTHER_FORCE_TOWER_ATTR, OtherForceTowerAttr);
			On<PBLong>(C2S_ActionEnumEnum.C2S_CVP_EXPEL, TowerExpel);
			// marketplace
			On<PBLongKeyValue>(C2S_ActionEnumEnum.C2S_RSSHELP_TIME, ResourceHelpTime);
			// war hall
			On(C2S_ActionEnumEnum.C2S_ALLIANCE_MARCHES, AllianceMarches);
			On<PBInt>(C2S_ActionEnumEnum.C2S_RALLY_MARCHES, RallyMarches);
			On<PBInt>(C2S_ActionEnumEnum.C2S_PLAYER_MAX_RALLY, PlayerMaxRally);
			// embassy
			On<PBPoint>(C2S_ActionEnumEnum.C2S_PLAYER_REINFORCES, PlayerReinforces);
			On<PBInt>(C2S_ActionEnumEnum.C2S_SEND_REINFORCE_HOME, SendReinforceHome);
			On(C2S_ActionEnumEnum.C2S_SEND_ALL_REINFORCES_HOME, SendAllReinforcesHome);
			On<C2SWorldPlayer>(C2S_ActionEnumEnum.C2S_WONDER_MAX_REINFORCE, WonderMaxReinforce);
			On<PBLong>(C2S_ActionEnumEnum.C2S_ALLIANCE_MEMBER_DEFEND, MemberDefend);

			NewOpenAlliance();
			ServerAlliance closed = NewAlliance(NewPartner("Admiral Stone"), "Closed Harbour", "CLS", "2");
			closed.Info.recruit_state = 0;
			_inviting = closed;
		}

		/// <summary>
		/// The alliance open to all ("OPN").
		/// </summary>
		private void NewOpenAlliance()
		{
			ServerAlliance open = NewAlliance(NewPartner("Admiral Reed"), "Open Sea Fleet", "OPN", "1");
			open.Info.recruit_state = 1;
			AddMember(open, NewPartner("Captain Hale"), 1);
			open.Info.towerPoint = new PBPoint();
			open.Info.towerPoint.x = 210;
			open.Info.towerPoint.y = 210;
		}

		#region find, join or create

		private void AllianceList(ServerConnection c, PBString msg)
		{
			// no text: the recommended list; a text (C2SAllianceCancel): the alliances whose name or tag holds it
			List<PBAlliance> list = new List<PBAlliance>();
			foreach (ServerAlliance alliance in _alliances)
			{
				if (alliance == c.Role.Alliance)
				{
					continue;
				}
				if (string.IsNullOrEmpty(msg.value) || alliance.Info.name.IndexOf(msg.value, StringComparison.OrdinalIgnoreCase) >= 0 || alliance.Info.tag.IndexOf(msg.value, StringComparison.OrdinalIgnoreCase) >= 0)
				{
					list.Add(AllianceSummary(alliance));
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_LIST_RESP, list, list.Count + " alliances");
		}

		private void AllianceCreate(ServerConnection c, C2SAllianceCreate msg)
		{
			if (c.Role.Alliance != null)
			{
				AllianceRefuse(c, ErrorNotAllowed, "already in an alliance");
				return;
			}
			if (string.IsNullOrEmpty(msg.name) || string.IsNullOrEmpty(msg.tag))
			{
				AllianceRefuse(c, ErrorNoAllianceName, "name \"" + msg.name + "\" or tag \"" + msg.tag + "\" empty");
				return;
			}
			if (FindAllianceByName(msg.name) != null)
			{
				AllianceRefuse(c, ErrorNameTaken, "name \"" + msg.name + "\" taken");
				return;
			}
			Joined(c);
			ServerAlliance alliance = NewAlliance(c.Role, msg.name, msg.tag, msg.symbol);
			// a player who wants in applies to the new alliance
			alliance.Applicants.Add(NewPartner("Applicant " + _nextPartner));
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_CREATE_RESP, AllianceFull(alliance, c.Role), "alliance " + alliance.Info.id + " \"" + alliance.Info.name + "\"");
			SendAllianceParts(c);
		}

		private void AllianceJoin(ServerConnection c, PBLong msg)
		{
			ServerAlliance alliance = FindAlliance(msg.value);
			if (alliance == null || c.Role.Alliance != null || alliance.BlockedRoles.Contains(c.Role))
			{
				AllianceRefuse(c, ErrorNotAllowed, "no such alliance, already in one or blocked");
				return;
			}
			if (alliance.Info.recruit_state == 1)
			{
				JoinAlliance(c, alliance);
				return;
			}
			if (!alliance.Applicants.Contains(c.Role))
			{
				alliance.Applicants.Add(c.Role);
			}
			PBLong reply = new PBLong();
			reply.value = alliance.Info.id;
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_JOIN_RESP, reply, "applied to " + alliance.Info.id);
		}

		/// <summary>
		/// The search of the player screen (PlayerAddAllianceSearchPanel): the alliances whose name or tag holds the text.
		/// </summary>
		private void SeekAlliance(ServerConnection c, PBString msg)
		{
			List<PBAlliance> list = new List<PBAlliance>();
			foreach (ServerAlliance alliance in _alliances)
			{
				if (!string.IsNullOrEmpty(msg.value) && (alliance.Info.name.IndexOf(msg.value, StringComparison.OrdinalIgnoreCase) >= 0 || alliance.Info.tag.IndexOf(msg.value, StringComparison.OrdinalIgnoreCase) >= 0))
				{
					list.Add(AllianceSummary(alliance));
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_SEEK_ALLIANCE, list, list.Count + " alliances");
		}

		/// <summary>
		/// Joins the alliance of an invitation mail (key mail id, value alliance id).
		/// </summary>
		private void MailAllianceJoin(ServerConnection c, PBLongKeyValue msg)
		{
			ServerAlliance alliance = FindAlliance(msg.value);
			if (alliance == null || c.Role.Alliance != null)
			{
				AllianceRefuse(c, ErrorNotAllowed, "no such alliance or already in one");
				return;
			}
			JoinAlliance(c, alliance);
		}

		private void AllianceMyApplications(ServerConnection c)
		{
			List<PBAlliance> list = new List<PBAlliance>();
			foreach (ServerAlliance alliance in _alliances)
			{
				if (alliance.Applicants.Contains(c.Role))
				{
					list.Add(AllianceSummary(alliance));
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_GET_MY_APPLY_RESP, list, list.Count + " applications");
		}

		private void AllianceMyInvitations(ServerConnection c)
		{
			List<PBAlliance> list = new List<PBAlliance>();
			foreach (ServerAlliance alliance in _alliances)
			{
				if (alliance.Invited.Contains(c.Role))
				{
					list.Add(AllianceSummary(alliance));
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_GET_MY_INVITED_RESP, list, list.Count + " invitations");
		}

		/// <summary>
		/// opt 1: withdraw my application; opt 2: an invitation, accepted with extend1 "1", declined otherwise.
		/// be_operated_role_id holds the alliance id.
		/// </summary>
		private void AllianceNotInOperate(ServerConnection c, C2SAllianceOperate msg)
		{
			ServerAlliance alliance = FindAlliance(msg.be_operated_role_id);
			if (alliance == null)
			{
				AllianceRefuse(c, ErrorNotAllowed, "no such alliance");
				return;
			}
			bool join = false;
			if (msg.opt_type == 1)
			{
				alliance.Applicants.Remove(c.Role);
			}
			else
			{
				join = msg.extend1 == "1" && alliance.Invited.Contains(c.Role) && c.Role.Alliance == null;
				alliance.Invited.Remove(c.Role);
			}
			S2CAllianceOperate reply = new S2CAllianceOperate();
			reply.opt_type = msg.opt_type;
			reply.be_opt_role_id = alliance.Info.id;
			reply.extend = msg.extend1;
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_NOT_IN_PLAYER_OPT_RESP, reply, "opt " + msg.opt_type + " alliance " + alliance.Info.id);
			if (join)
			{
				JoinAlliance(c, alliance);
			}
		}

		private void AllianceShowInfo(ServerConnection c, PBLongIntKeyValue msg)
		{
			ServerAlliance alliance = FindAlliance(msg.key);
			if (alliance == null)
			{
				AllianceRefuse(c, ErrorNotAllowed, "no such alliance " + msg.key);
				return;
			}
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_SHOW_INFO_RESP, AllianceSummary(alliance), "alliance " + alliance.Info.id);
		}

		private void AllianceGetMembers(ServerConnection c, PBLongIntKeyValue msg)
		{
			ServerAlliance alliance = FindAlliance(msg.key);
			if (alliance == null)
			{
				AllianceRefuse(c, ErrorNotAllowed, "no such alliance " + msg.key);
				return;
			}
			S2CAllianceMemberList reply = new S2CAllianceMemberList();
			reply.allianceMemberList.AddRange(alliance.Info.members);
			reply.alliance_role_id = alliance.Info.role_id;
			reply.alliance_role_name = alliance.Info.role_name;
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_GET_MEMBERS_RESP, reply, reply.allianceMemberList.Count + " members");
		}

		#endregion

		#region my alliance

		private void AllianceOperate(ServerConnection c, C2SAllianceOperate msg)
		{
			ServerAlliance alliance = c.Role.Alliance;
			if (alliance == null)
			{
				AllianceRefuse(c, ErrorNotAllowed, "not in an alliance");
				return;
			}
			ServerRole other = AllianceRoleById(msg.be_operated_role_id);
			switch (msg.opt_type)
			{
				case OptInvite:
					AllianceInvite(c, alliance, other, msg);
					break;
				case OptApplication:
					AllianceApplication(c, alliance, other, msg);
					break;
				case OptRankUp:
				case OptRankDown:
					AllianceChangeRank(c, alliance, other, msg.opt_type == OptRankUp ? 1 : -1);
					break;
				case OptKick:
					AllianceKick(c, alliance, other);
					break;
				case OptTransferLeader:
					AllianceTransferLeader(c, alliance, other);
					break;
				case OptRecruit:
					if (c.Role.Rank < 4)
					{
						AllianceRefuse(c, ErrorNotAllowed, "rank " + c.Role.Rank + " can't switch recruitment");
						return;
					}
					alliance.Info.recruit_state = alliance.Info.recruit_state == 1 ? 0 : 1;
					PBInt recruit = new PBInt();
					recruit.value = alliance.Info.recruit_state;
					c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_CHANGE_RECRUIT, recruit, "recruit " + recruit.value);
					break;
				case OptChangeName:
					if (string.IsNullOrEmpty(msg.extend1) || string.IsNullOrEmpty(msg.extend2))
					{
						AllianceRefuse(c, ErrorNoAllianceName, "name \"" + msg.extend1 + "\" or tag \"" + msg.extend2 + "\" empty");
						return;
					}
					if (FindAllianceByName(msg.extend1) != null)
					{
						AllianceRefuse(c, ErrorNameTaken, "name \"" + msg.extend1 + "\" taken");
						return;
					}
					// the item of AllianceLimit row 9 (AllianceChangeName offers it in ItemSingle), or its Cost in gold
					if (!SpendItem(c, ServerTables.Int("AllianceLimit", OptChangeName, "Arg1")))
					{
						return;
					}
					alliance.Info.name = msg.extend1;
					alliance.Info.tag = msg.extend2;
					PBStringKeyValue name = new PBStringKeyValue();
					name.key = alliance.Info.name;
					name.value = alliance.Info.tag;
					c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_CHANGE_NAME, name, name.key + " [" + name.value + "]");
					break;
				case OptChangeSymbol:
					// for AllianceLimit row 10's gold (AllianceChangeSymbol shows it)
					if (!PayGold(c, ServerTables.Int("AllianceLimit", OptChangeSymbol, "Arg1")))
					{
						return;
					}
					alliance.Info.symbol = msg.extend1;
					c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_CHANGE_SYMBOL, AllianceText(msg.extend1), msg.extend1);
					break;
				case OptChangeColor:
					// a colour of AllianceColor, by the ranks and for the gold of AllianceLimit row 110 (AllianceChangeColor shows it)
					int color;
					if (ServerTables.Int("AllianceLimit", OptChangeColor, "Rank" + c.Role.Rank) != 1 || !int.TryParse(msg.extend1, out color) || ServerTables.Row("AllianceColor", color) == null)
					{
						AllianceRefuse(c, ErrorNotAllowed, "no colour \"" + msg.extend1 + "\" or rank " + c.Role.Rank + " can't change it");
						return;
					}
					if (!PayGold(c, ServerTables.Int("AllianceLimit", OptChangeColor, "Arg1")))
					{
						return;
					}
					alliance.Info.color = color;
					c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_CHANGE_COLOR, AllianceText(msg.extend1), msg.extend1);
					break;
				case OptChangeInfo:
					alliance.Info.introduction = msg.extend1;
					c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_CHANGE_DESC, AllianceText(msg.extend1), msg.extend1);
					break;
				case OptBlock:
					AllianceBlock(c, alliance, msg);
					break;
				case OptLeave:
					RemoveMember(alliance, c.Role, EventLeave);
					PBLong left = new PBLong();
					left.value = c.Role.RoleId;
					c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_LEAVE_RESP, left, "left " + alliance.Info.id);
					break;
				case OptDismiss:
					if (c.Role.Rank != 5)
					{
						AllianceRefuse(c, ErrorNotAllowed, "only the leader disbands");
						return;
					}
					foreach (ServerRole member in alliance.Members.ToArray())
					{
						RemoveMember(alliance, member, EventLeave);
					}
					_alliances.Remove(alliance);
					c.SendEmpty(S2C_ActionEnumEnum.S2C_ALLIANCE_DISMISS_RESP, "disbanded " + alliance.Info.id);
					if (alliance.Info.towerPoint != null)
					{
						ShowWorldRssInfo(c, alliance.Info.towerPoint);
					}
					break;
				case OptGift:
					AllianceGift(c, msg);
					break;
				case OptBuildTower:
				case OptMoveTower:
					if (c.Role.Rank < 4 || msg.towerPoint == null)
					{
						AllianceRefuse(c, ErrorNotAllowed, "rank " + c.Role.Rank + " can't place the stronghold");
						return;
					}
					// a move costs its AllianceLimit row's gold (row 18, as WorldResInfo's confirmation prices it)
					if (msg.opt_type == OptMoveTower && !PayGold(c, ServerTables.Int("AllianceLimit", OptMoveTower, "Arg1")))
					{
						return;
					}
					PBPoint before = alliance.Info.towerPoint;
					alliance.Info.towerPoint = msg.towerPoint;
					c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_TOWER_CHANGEPOINT_NOTICE, msg.towerPoint, msg.towerPoint.x + "," + msg.towerPoint.y);
					// the map hears of the stronghold's tile and of the one it left
					ShowWorldRssInfo(c, msg.towerPoint);
					if (before != null)
					{
						ShowWorldRssInfo(c, before);
					}
					SettleIntruder(alliance);
					break;
				default:
					GameServer.Log(c, "alliance opt " + msg.opt_type + ": not answered");
					break;
			}
		}

		private void AllianceInvite(ServerConnection c, ServerAlliance alliance, ServerRole other, C2SAllianceOperate msg)
		{
			if (other == null || c.Role.Rank < 3)
			{
				AllianceRefuse(c, ErrorNotAllowed, "no such role or rank too low to invite");
				return;
			}
			// extend1 "0" invites, "1" withdraws the invitation
			if (msg.extend1 == "1")
			{
				alliance.Invited.Remove(other);
			}
			else if (other.Alliance == null && !alliance.Invited.Contains(other))
			{
				alliance.Invited.Add(other);
			}
			SendAllianceOptResp(c, msg.opt_type, other.RoleId, msg.extend1, msg.extend2);
		}

		private void AllianceApplication(ServerConnection c, ServerAlliance alliance, ServerRole other, C2SAllianceOperate msg)
		{
			if (other == null || !alliance.Applicants.Contains(other) || c.Role.Rank < 3)
			{
				AllianceRefuse(c, ErrorNotAllowed, "no such application or rank too low");
				return;
			}
			// extend1 "1" accepts, "0" refuses
			alliance.Applicants.Remove(other);
			SendAllianceOptResp(c, msg.opt_type, other.RoleId, msg.extend1, msg.extend2);
			if (msg.extend1 == "1" && other.Alliance == null)
			{
				AddMember(alliance, other, 1);
				c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_MEMBER, AllianceMember(other), "member " + other.RoleId + " joined");
				foreach (PBTowerStore store in alliance.Stores.FindAll(s => s.roleId == other.RoleId))
				{
					c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_TOWER_STORE, store, "store " + store.marchId + " of the new member");
				}
			}
		}

		private void AllianceChangeRank(ServerConnection c, ServerAlliance alliance, ServerRole other, int step)
		{
			if (other == null || other.Alliance != alliance || other.Rank >= c.Role.Rank || other.Rank + step < 1 || other.Rank + step >= c.Role.Rank)
			{
				AllianceRefuse(c, ErrorNotAllowed, "rank change not allowed");
				return;
			}
			other.Rank += step;
			S2CAllianceRankChangeList reply = new S2CAllianceRankChangeList();
			reply.rank_change_list.Add(AllianceRankChange(alliance, other, step));
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_CHANGE_RANK, reply, "role " + other.RoleId + " rank " + other.Rank);
		}

		private void AllianceKick(ServerConnection c, ServerAlliance alliance, ServerRole other)
		{
			if (other == null || other.Alliance != alliance || other.Rank >= c.Role.Rank)
			{
				AllianceRefuse(c, ErrorNotAllowed, "kick not allowed");
				return;
			}
			RemoveMember(alliance, other, EventLeave);
			PBLong reply = new PBLong();
			reply.value = other.RoleId;
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_KICK_MEMBER, reply, "kicked " + other.RoleId);
		}

		/// <summary>
		/// The leader hands over leadership to a member; the leader becomes an officer (rank 4).
		/// </summary>
		private void AllianceTransferLeader(ServerConnection c, ServerAlliance alliance, ServerRole to)
		{
			ServerRole leader = c.Role;
			if (to == null || to.Alliance != alliance || to == leader || alliance.Info.role_id != leader.RoleId)
			{
				AllianceRefuse(c, ErrorNotAllowed, "leadership can't pass to that role");
				return;
			}
			int toStep = 5 - to.Rank;
			to.Rank = 5;
			leader.Rank = 4;
			alliance.Info.role_id = to.RoleId;
			alliance.Info.role_name = to.Info.city_name;
			S2CAllianceRankChangeList reply = new S2CAllianceRankChangeList();
			reply.rank_change_list.Add(AllianceRankChange(alliance, to, toStep));
			reply.rank_change_list.Add(AllianceRankChange(alliance, leader, -1));
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_CHANGE_LEADER, reply, "leader " + to.RoleId);
		}

		private void AllianceBlock(ServerConnection c, ServerAlliance alliance, C2SAllianceOperate msg)
		{
			// extend1 "0": a player (be_operated_role_id a role), else an alliance; extend2 "0" blocks, "1" unblocks
			bool block = msg.extend2 != "1";
			if (msg.extend1 == "0")
			{
				ServerRole role = AllianceRoleById(msg.be_operated_role_id);
				if (role == null)
				{
					AllianceRefuse(c, ErrorNotAllowed, "no such role");
					return;
				}
				alliance.BlockedRoles.Remove(role);
				if (block)
				{
					alliance.BlockedRoles.Add(role);
					alliance.Applicants.Remove(role);
				}
			}
			else
			{
				ServerAlliance other = FindAlliance(msg.be_operated_role_id);
				if (other == null)
				{
					AllianceRefuse(c, ErrorNotAllowed, "no such alliance");
					return;
				}
				alliance.BlockedAlliances.Remove(other);
				if (block)
				{
					alliance.BlockedAlliances.Add(other);
				}
			}
			SendAllianceOptResp(c, msg.opt_type, msg.be_operated_role_id, msg.extend1, msg.extend2);
		}

		/// <summary>
		/// A gift of the role: extend1 "1" opens the one at be_operated_role_id (the gift index),
		/// "2" discards it, "3" clears the opened and expired ones.
		/// </summary>
		private void AllianceGift(ServerConnection c, C2SAllianceOperate msg)
		{
			PBAllianceGift gift = null;
			foreach (PBAllianceGift g in c.Role.Gifts)
			{
				if (g.index == msg.be_operated_role_id)
				{
					gift = g;
				}
			}
			if (msg.extend1 == "3")
			{
				int now = AllianceNow();
				c.Role.Gifts.RemoveAll(g => g.state == 1 || g.expire_time <= now);
			}
			else if (gift == null || (msg.extend1 == "1" && gift.state == 1))
			{
				AllianceRefuse(c, ErrorNotAllowed, "no such gift or opened already");
				return;
			}
			else if (msg.extend1 == "1")
			{
				gift.state = 1;
				AddItem(c, gift.got_item_id, gift.num);
				c.Role.Alliance.Info.gift_exp += 10;
				PBLong exp = new PBLong();
				exp.value = c.Role.Alliance.Info.gift_exp;
				c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_EXP_CHANGE_RESP, exp, "gift exp " + exp.value);
			}
			else
			{
				c.Role.Gifts.Remove(gift);
			}
			SendAllianceOptResp(c, msg.opt_type, msg.be_operated_role_id, msg.extend1, msg.extend2);
		}

		private void AllianceStatInfo(ServerConnection c, PBLongIntKeyValue msg)
		{
			ServerAlliance alliance = FindAlliance(msg.key);
			if (alliance == null)
			{
				alliance = c.Role.Alliance;
			}
			if (alliance == null)
			{
				AllianceRefuse(c, ErrorNotAllowed, "no such alliance");
				return;
			}
			// the battle statistics by Stats row (StatsID 1-35), each the sum of the members' own role data of
			// that id; and its place (from 0) among the alliances in each statistic the Stats table ranks alliances by
			S2CAllianceStat reply = new S2CAllianceStat();
			for (int id = 1; id <= 35; id++)
			{
				reply.stats.Add(StatData(id, AllianceStat(alliance, id)));
			}
			foreach (int row in ServerTables.Rows("Stats").Keys)
			{
				if (ServerTables.Int("Stats", row, RankColumn(0)) == 1)
				{
					PBIntKeyValue rank = new PBIntKeyValue();
					rank.key = ServerTables.Int("Stats", row, "StatsID");
					rank.value = RankedAlliances(rank.key).IndexOf(alliance);
					reply.rankings.Add(rank);
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_STAT_INFO_RESP, reply, "alliance " + alliance.Info.id + " " + reply.stats.Count + " stats");
		}

		private void AlliancePartList(ServerConnection c, PBInt msg)
		{
			ServerAlliance alliance = c.Role.Alliance;
			if (alliance == null)
			{
				AllianceRefuse(c, ErrorNotAllowed, "not in an alliance");
				return;
			}
			if (msg.value == PartMembers)
			{
				c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_MEMBER_LIST, alliance.Info.members, alliance.Info.members.Count + " members");
			}
			else if (msg.value == PartGifts)
			{
				c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_GIFT_LIST, c.Role.Gifts, c.Role.Gifts.Count + " gifts");
			}
			else if (msg.value == PartHelps)
			{
				c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_HELP_LIST, alliance.Info.helps, alliance.Info.helps.Count + " helps");
			}
			else if (msg.value == PartTowerStores)
			{
				c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_TOWER_LIST, alliance.Stores, alliance.Stores.Count + " stores");
			}
		}

		private void AllianceApplyList(ServerConnection c)
		{
			List<PBPlayerInfo> list = new List<PBPlayerInfo>();
			if (c.Role.Alliance != null)
			{
				foreach (ServerRole role in c.Role.Alliance.Applicants)
				{
					list.Add(AlliancePlayer(role));
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_APPLY_LIST_RESP, list, list.Count + " applicants");
		}

		private void AllianceInvitedList(ServerConnection c)
		{
			List<PBPlayerInfo> list = new List<PBPlayerInfo>();
			if (c.Role.Alliance != null)
			{
				foreach (ServerRole role in c.Role.Alliance.Invited)
				{
					list.Add(AlliancePlayer(role));
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_INVITED_LIST_RESP, list, list.Count + " invited");
		}

		private void AllianceBlockedList(ServerConnection c)
		{
			List<PBAlliance> list = new List<PBAlliance>();
			if (c.Role.Alliance != null)
			{
				foreach (ServerAlliance alliance in c.Role.Alliance.BlockedAlliances)
				{
					list.Add(AllianceSummary(alliance));
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_BLOCKED_LIST_RESP, list, list.Count + " blocked alliances");
		}

		private void AllianceBlockedPlayerList(ServerConnection c)
		{
			List<PBPlayerInfo> list = new List<PBPlayerInfo>();
			if (c.Role.Alliance != null)
			{
				foreach (ServerRole role in c.Role.Alliance.BlockedRoles)
				{
					list.Add(AlliancePlayer(role));
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_BLOCKED_PLAYER_LIST_RESP, list, list.Count + " blocked players");
		}

		/// <summary>
		/// What the store lists (OldUI: Item rows of IFAllianceSell 1, or 2 and up for that rank and above) for its
		/// CostAlliance at the rank's discount, as ItemInfoItem shows it.
		/// </summary>
		private void AllianceBuyMall(ServerConnection c, PBInt msg)
		{
			int sell = ServerTables.Int("Item", msg.value, "IFAllianceSell");
			if (c.Role.Alliance == null || sell < 1 || c.Role.Rank < sell)
			{
				AllianceRefuse(c, ErrorNotSold, "item " + msg.value + " not sold to rank " + c.Role.Rank);
				return;
			}
			string[] discounts = ServerTables.Row("GameConfig", StoreDiscounts)["Arg3"].Split('|');
			float discount = discounts.Length == 5 && c.Role.Rank >= 1 && c.Role.Rank <= 5 ? float.Parse(discounts[c.Role.Rank - 1]) : 1f;
			int price = Convert.ToInt32(ServerTables.Int("Item", msg.value, "CostAlliance") * discount);
			if (c.Role.Info.loyalty < price)
			{
				AllianceRefuse(c, ErrorLoyalty, "loyalty " + c.Role.Info.loyalty + " < " + price);
				return;
			}
			AddLoyalty(c, -price);
			AddItem(c, msg.value, 1);
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_BUY_MALL, msg, "bought item " + msg.value);
		}

		private void AddLoyalty(ServerConnection c, int loyalty)
		{
			c.Role.Info.loyalty += loyalty;
			PBLong reply = new PBLong();
			reply.value = c.Role.Info.loyalty;
			c.Send(S2C_ActionEnumEnum.S2C_LOYALTY_RESP, reply, "loyalty " + reply.value);
		}

		#endregion

		#region comment board and event log

		private void AlliancePostComment(ServerConnection c, PBStringKeyValue msg)
		{
			long allianceId;
			long.TryParse(msg.key, out allianceId);
			ServerAlliance alliance = FindAlliance(allianceId);
			if (alliance == null || string.IsNullOrEmpty(msg.value))
			{
				AllianceRefuse(c, ErrorNotAllowed, "no such alliance or empty comment");
				return;
			}
			PBAllianceComment comment = new PBAllianceComment();
			comment.avatar = c.Role.Info.avatar;
			comment.save_role_name = c.Role.Info.city_name;
			comment.message = msg.value;
			comment.create_time = AllianceNow();
			if (c.Role.Alliance != null)
			{
				comment.save_alliance_id = c.Role.Alliance.Info.id;
				comment.save_alliance_tag = c.Role.Alliance.Info.tag;
				comment.save_alliance_name = c.Role.Alliance.Info.name;
			}
			alliance.Comments.Insert(0, comment);
			alliance.Info.total_comment_count = alliance.Comments.Count;
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_POST_COMMENT_RESP, comment, "comment on " + alliance.Info.id);
		}

		private void AllianceCommentList(ServerConnection c, PBLongIntKeyValue msg)
		{
			// value = the page (AllianceLeaveMessage's index, from 1) of 10, newest first
			ServerAlliance alliance = FindAlliance(msg.key);
			List<PBAllianceComment> list = new List<PBAllianceComment>();
			int first = (Math.Max(msg.value, 1) - 1) * 10;
			if (alliance != null)
			{
				for (int i = first; i < alliance.Comments.Count && i < first + 10; i++)
				{
					list.Add(alliance.Comments[i]);
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_COMMENT_LIST_RESP, list, list.Count + " comments");
		}

		private void AllianceGetEvent(ServerConnection c, PBInt msg)
		{
			// value = how many the client has: the next page of 10, newest first
			List<PBAllianceEvent> list = new List<PBAllianceEvent>();
			if (c.Role.Alliance != null)
			{
				List<PBAllianceEvent> events = c.Role.Alliance.Events;
				for (int i = events.Count - 1 - msg.value; i >= 0 && list.Count < 10; i--)
				{
					list.Add(events[i]);
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_GET_ALLIANCE_EVENT, list, list.Count + " events");
		}

		#endregion

		#region stronghold

		/// <summary>
		/// value = the owner's role id (AllianceTowerResOptList) or the store's march id.
		/// </summary>
		private void AllianceTowerStoreHelp(ServerConnection c, PBLong msg)
		{
			PBTowerStore store = null;
			if (c.Role.Alliance != null)
			{
				foreach (PBTowerStore s in c.Role.Alliance.Stores)
				{
					if (s.roleId == msg.value || s.marchId == msg.value)
					{
						store = s;
					}
				}
			}
			if (store == null || store.roleId == c.Role.RoleId || store.helpedRoles.Contains(c.Role.RoleId) || store.helpedRoles.Count >= StoreMaxHelps())
			{
				AllianceRefuse(c, ErrorNotAllowed, "no store to help");
				return;
			}
			List<PBIntLongKeyValue> reply = new List<PBIntLongKeyValue>();
			reply.Add(HelpTowerStore(store, c.Role));
			AddLoyalty(c, HelpLoyalty);
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_TOWER_STORE_HELP, reply, "helped store " + store.marchId);
		}

		private void AllianceTowerStoreHelpAll(ServerConnection c)
		{
			List<PBIntLongKeyValue> reply = new List<PBIntLongKeyValue>();
			if (c.Role.Alliance != null)
			{
				foreach (PBTowerStore store in c.Role.Alliance.Stores)
				{
					if (store.roleId != c.Role.RoleId && !store.helpedRoles.Contains(c.Role.RoleId) && store.helpedRoles.Count < StoreMaxHelps())
					{
						reply.Add(HelpTowerStore(store, c.Role));
					}
				}
			}
			if (reply.Count > 0)
			{
				AddLoyalty(c, HelpLoyalty * reply.Count);
			}
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_TOWER_STORE_HELP, reply, "helped " + reply.Count + " stores");
		}

		// the helps a store takes (AllianceTowerResOptList: GameConfig row 97's Arg3)
		private static int StoreMaxHelps()
		{
			return ServerTables.Int("GameConfig", 97, "Arg3");
		}

		private static PBIntLongKeyValue HelpTowerStore(PBTowerStore store, ServerRole helper)
		{
			store.helpedRoles.Add(helper.RoleId);
			PBIntLongKeyValue help = new PBIntLongKeyValue();
			help.key = store.marchId;
			help.value = helper.RoleId;
			return help;
		}

		private void OtherForceTowerAttr(ServerConnection c, PBLong msg)
		{
			ServerRole role = AllianceRoleById(msg.value);
			if (role == null)
			{
				AllianceRefuse(c, ErrorNotAllowed, "no such role");
				return;
			}
			S2COtherForceTowerAttr reply = new S2COtherForceTowerAttr();
			reply.power = (int)MemberPower(role);
			reply.last_logout_time = role.Partner ? AllianceNow() - 86400 : 0;
			c.Send(S2C_ActionEnumEnum.S2C_OTHER_FORCE_TOWER_ATTR, reply, "role " + role.RoleId);
		}

		/// <summary>
		/// An officer with the right (AllianceLimit row 19) expels a city of another force from the
		/// stronghold's range (GiftLv's AllianceRange at the gift level) when WorldResInfo offers it
		/// (GameConfig row 127, MayExpel): the city moves out of range and the map hears that its tile is empty.
		/// </summary>
		private void TowerExpel(ServerConnection c, PBLong msg)
		{
			ServerAlliance alliance = c.Role.Alliance;
			ServerRole role = AllianceRoleById(msg.value);
			if (alliance == null || alliance.Info.towerPoint == null || role == null || role.Alliance == alliance || ServerTables.Int("AllianceLimit", 19, "Rank" + c.Role.Rank) != 1)
			{
				AllianceRefuse(c, ErrorNotAllowed, "no stronghold, no such other force or rank " + c.Role.Rank + " can't expel");
				return;
			}
			int range = ServerTables.Int("GiftLv", alliance.Info.gift_level, "AllianceRange");
			int hours = role.Partner ? 24 : 0;
			if (TileDistance(role.Info.point, alliance.Info.towerPoint) > range || !MayExpel(hours, MemberPower(role)))
			{
				AllianceRefuse(c, ErrorNotAllowed, "role " + role.RoleId + " out of range or not to be expelled");
				return;
			}
			PBRss left = new PBRss();
			left.point = role.Info.point;
			PBPoint away = new PBPoint();
			away.x = alliance.Info.towerPoint.x + range + 10;
			away.y = alliance.Info.towerPoint.y;
			role.Info.point = away;
			c.Send(S2C_ActionEnumEnum.S2C_SHOW_WORLD_RSS_INFO, left, "expelled role " + role.RoleId + " from " + left.point.x + "," + left.point.y);
		}

		/// <summary>
		/// GameConfig row 127 as ExlField_GameConfig.CanKickOut reads it: Arg1 the bands of hours
		/// offline, Arg2 the power each band must stay under; the last band takes any power.
		/// </summary>
		private static bool MayExpel(int hours, long power)
		{
			Dictionary<string, string> row = ServerTables.Row("GameConfig", 127);
			if (row == null)
			{
				return false;
			}
			string[] bands = row["Arg1"].Split('|');
			string[] powers = row["Arg2"].Split('|');
			for (int i = 0; i < bands.Length && i < powers.Length; i++)
			{
				if (i + 1 < bands.Length ? hours >= int.Parse(bands[i]) && hours <= int.Parse(bands[i + 1]) && power < long.Parse(powers[i]) : hours >= int.Parse(bands[i]))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A new stronghold finds an idle city of no alliance two tiles from it (unless a city is
		/// there): someone to expel.
		/// </summary>
		private void SettleIntruder(ServerAlliance alliance)
		{
			PBPoint point = new PBPoint();
			point.x = alliance.Info.towerPoint.x;
			point.y = alliance.Info.towerPoint.y + 2;
			if (RoleAt(point.x, point.y) == null)
			{
				NewPartner("Drifter " + _nextPartner).Info.point = point;
			}
		}

		#endregion

		#region marches (ServerWorld.World's March and MarchGoHome call these)

		/// <summary>
		/// The alliance's part of a march: a new rally (6 city, 8 pirate, 9 wonder), which a partner member
		/// joins, or a fleet joining one (12, 21) goes on the war hall's list, a reinforcement (7) of a member stations
		/// in its city at once, and resources to the stronghold (27), taken from the role with the march (MayStore first), are kept
		/// in a store of the role's until its march is called home (AllianceMarchHome).
		/// </summary>
		partial void AllianceMarch(ServerConnection c, C2SMarch msg, PBMarchInfo march)
		{
			ServerAlliance alliance = c.Role.Alliance;
			if (alliance == null)
			{
				return;
			}
			switch (march.marchType)
			{
				case 6:
				case 8:
				case 9:
					LeadingCarrier(c.Role, march);
					alliance.Rallies.Add(march);
					// with a fleet within the rally's room, waiting with it at once (as RallyDefendInfo joins it), if it has
					// a ship free
					ServerRole partner = alliance.Members.Find(m => m.Partner);
					if (partner != null && partner.Troops.troops.Exists(t => t.count > 0))
					{
						PBMarchInfo join = PartnerMarch(partner, march.marchType == 8 ? 21 : 12, march.origin, Math.Min(20, march.rallyTroopCapacity));
						join.rallyId = march.rallyId;
						join.pirateId = march.pirateId;
						join.state = MarchWaiting;
						alliance.Rallies.Add(join);
					}
					break;
				case 12:
				case 21:
					if (alliance.Rallies.Exists(r => r.rallyId == march.rallyId))
					{
						alliance.Rallies.Add(march);
					}
					break;
				case 7:
					ServerRole target = AllianceRoleById(march.targetRoleId);
					if (target != null && target.Alliance == alliance)
					{
						target.Reinforces.Add(march);
					}
					break;
				case 27:
					PBTowerStore store = new PBTowerStore();
					store.roleId = c.Role.RoleId;
					store.roleName = c.Role.Info.city_name;
					store.marchId = march.marchId;
					store.state = (int)BuildResOptionType.BuildInit;
					store.beginTime = AllianceNow();
					store.endTime = AllianceNow() + StoreSeconds(StoreLoad(msg.res));
					foreach (PBNeedResource res in msg.res)
					{
						PBReward reward = new PBReward();
						reward.type = res.resource_id;
						reward.arg1 = res.value;
						store.res.Add(reward);
					}
					alliance.Stores.Add(store);
					StoreEndsAt(c, alliance, store);
					c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_TOWER_STORE, store, "store " + store.marchId + " of " + store.res.Count + " resources until " + store.endTime);
					break;
			}
		}

		/// <summary>
		/// Whether a fleet of so many ships may join its rally (12, 21: the room the war hall shows,
		/// rallyTroopCapacity in each of its six grids, less the ships that joined it already) or reinforce a member's city (7:
		/// the room its embassy shows), with a ship at least; refused if not.
		/// </summary>
		private bool MayJoin(ServerConnection c, C2SMarch msg, int ships)
		{
			ServerAlliance alliance = c.Role.Alliance;
			int room = int.MaxValue;
			PBMarchInfo rally = alliance != null && (msg.marchType == 12 || msg.marchType == 21) ? alliance.Rallies.Find(r => r.marchId == msg.rallyId && r.rallyId == msg.rallyId) : null;
			if (rally != null)
			{
				room = rally.rallyTroopCapacity * 6;
				foreach (PBMarchInfo joined in alliance.Rallies)
				{
					if (joined.rallyId == msg.rallyId && joined != rally)
					{
						room -= MarchTroopCount(joined);
					}
				}
			}
			ServerRole target = msg.marchType == 7 ? AllianceRoleById(msg.targetRoleId) : null;
			if (alliance != null && target != null && target.Alliance == alliance)
			{
				room = EmbassyRoom - Stationed(target);
			}
			if (ships == 0 && (msg.marchType == 12 || msg.marchType == 21 || msg.marchType == 7))
			{
				AllianceRefuse(c, ErrorNoShips, "no ships chosen: not sent");
				return false;
			}
			if (ships > room)
			{
				AllianceRefuse(c, ErrorNotAllowed, ships + " ships for a room of " + room + ": not sent");
				return false;
			}
			return true;
		}

		/// <summary>
		/// A march called home (ServerWorld.World's MarchGoHome): the role's store at the stronghold
		/// (AllianceTowerUI's withdraw) ends before its time.
		/// </summary>
		private void AllianceMarchHome(ServerConnection c, PBMarchInfo march)
		{
			ServerAlliance alliance = c.Role.Alliance;
			PBTowerStore store = alliance != null ? alliance.Stores.Find(s => s.marchId == march.marchId && s.roleId == c.Role.RoleId) : null;
			if (store != null)
			{
				EndStore(alliance, store);
			}
		}

		/// <summary>
		/// The store ends on its own at its endTime, if it is still there by then: its march, if any,
		/// comes home with its resources.
		/// </summary>
		private void StoreEndsAt(ServerConnection c, ServerAlliance alliance, PBTowerStore store)
		{
			Timer timer = null;
			timer = new Timer(state =>
			{
				lock (_lock)
				{
					_storeEnds.Remove(timer);
					timer.Dispose();
					if (alliance.Stores.Contains(store))
					{
						PBMarchInfo march = EndStore(alliance, store);
						if (march != null)
						{
							Run(c, "store " + store.marchId, () => Return(c, march, WayBack(_roles[march.roleId], march)));
						}
					}
				}
			}, null, Timeout.Infinite, Timeout.Infinite);
			_storeEnds.Add(timer);
			timer.Change(Math.Max(0, (store.endTime - AllianceNow()) * 1000), Timeout.Infinite);
		}

		/// <summary>
		/// A store's end: it leaves the stronghold (the members are told), and its march, a retreat now
		/// (AllianceTowerUI's TowerResOptRetreat), carries its resources; that march, if the owner has one.
		/// </summary>
		private PBMarchInfo EndStore(ServerAlliance alliance, PBTowerStore store)
		{
			alliance.Stores.Remove(store);
			PBInt removed = new PBInt();
			removed.value = store.marchId;
			foreach (ServerRole member in alliance.Members)
			{
				SocialSend(member, S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_REMOVE_TOWER_STORE, removed, "store " + store.marchId + " ended");
			}
			ServerRole owner = AllianceRoleById(store.roleId);
			PBMarchInfo march;
			if (owner == null || !owner.Marches.TryGetValue(store.marchId, out march))
			{
				return null;
			}
			Dictionary<int, long> load = owner.MarchLoads[march.marchId];
			load.Clear();
			foreach (PBReward reward in store.res)
			{
				load[reward.type] = reward.arg1;
			}
			march.marchType = (int)WorldMarchType.TowerResOptRetreat;
			return march;
		}

		/// <summary>A store's load as AllianceTowerResOpt counts it: a uranium counts as its Rate 1000.</summary>
		private static long StoreLoad(List<PBNeedResource> res)
		{
			long load = 0;
			foreach (PBNeedResource r in res)
			{
				load += r.resource_id == (int)ResourceType.UARNIUM ? r.value * 1000L : r.value;
			}
			return load;
		}

		/// <summary>How long a store of this load is kept: the load over the rate of GameConfig row 97 (Arg2), as AllianceTowerResOpt shows it.</summary>
		private static int StoreSeconds(long load)
		{
			return (int)(load / ServerTables.Int("GameConfig", 97, "Arg2"));
		}

		/// <summary>
		/// Whether resources may go to the stronghold, refused if not: a stronghold, one store a role
		/// (AllianceMgr keeps one), the load cap of AllianceTowerResOpt (GameConfig row 97 Arg1, a
		/// uranium counting as its Rate 1000) and what the role has.
		/// </summary>
		private bool MayStore(ServerConnection c, List<PBNeedResource> res)
		{
			ServerAlliance alliance = c.Role.Alliance;
			long load = StoreLoad(res);
			if (alliance.Info.towerPoint == null || alliance.Stores.Exists(s => s.roleId == c.Role.RoleId) || load <= 0 || load > ServerTables.Int("GameConfig", 97, "Arg1"))
			{
				AllianceRefuse(c, ErrorNotAllowed, "no stronghold, a store already there or a load of " + load);
				return false;
			}
			if (!HasMarchRes(c.Role, res))
			{
				AllianceRefuse(c, ErrorNotEnough, "not as many resources as sent");
				return false;
			}
			return true;
		}

		private static bool HasMarchRes(ServerRole role, List<PBNeedResource> res)
		{
			foreach (PBNeedResource r in res)
			{
				long have = r.resource_id == (int)ResourceType.OIL ? role.Info.oil : r.resource_id == (int)ResourceType.COAL ? role.Info.electric : r.resource_id == (int)ResourceType.UARNIUM ? role.Info.uranium : 0;
				if (r.value < 0 || have < r.value)
				{
					return false;
				}
			}
			return true;
		}

		#endregion

		#region marketplace, war hall, embassy

		/// <summary>
		/// The march time in seconds of a resource help to the member (key user id, value role id):
		/// 10 s a tile.
		/// </summary>
		private void ResourceHelpTime(ServerConnection c, PBLongKeyValue msg)
		{
			ServerRole to = AllianceRoleById(msg.value);
			if (to == null || to.Alliance == null || to.Alliance != c.Role.Alliance)
			{
				AllianceRefuse(c, ErrorNotAllowed, "not a member of the alliance");
				return;
			}
			PBInt reply = new PBInt();
			reply.value = 10 * TileDistance(c.Role.Info.point, to.Info.point);
			c.Send(S2C_ActionEnumEnum.S2C_RSSHELP_TIME, reply, reply.value + " s to role " + to.RoleId);
		}

		private void AllianceMarches(ServerConnection c)
		{
			S2CAllianceMarches reply = new S2CAllianceMarches();
			if (c.Role.Alliance != null)
			{
				// the rallies (a rally's id is its first march's), each at its time now and with its leader's room a grid (the
				// Command of its carrier, the one of its formation if it has one); rally_troops the ships of each march that
				// joined one, keyed by the rally's id
				foreach (PBMarchInfo march in c.Role.Alliance.Rallies)
				{
					if (march.rallyId == march.marchId)
					{
						ServerRole leader = _roles[march.roleId];
						march.curTime = Elapsed(leader, march);
						S2CAirCraftCarrier carrier = LeadingCarrier(leader, march);
						march.command = carrier != null ? CarrierValue(carrier, "Command") : 0;
						reply.rally_marches.Add(march);
					}
					else
					{
						reply.rally_troops.Add(Troop(march.rallyId, MarchTroopCount(march)));
					}
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_MARCHES, reply, reply.rally_marches.Count + " rallies");
		}

		/// <summary>
		/// The carrier that leads a rally (the one of its formation, or else its leader's first; none if it has none),
		/// which its leading march carries (WarMassUI shows it as the leader's).
		/// </summary>
		private static S2CAirCraftCarrier LeadingCarrier(ServerRole leader, PBMarchInfo rally)
		{
			S2CAirCraftCarrier carrier = leader.Carriers.Find(cv => cv.formationId == rally.formationId) ?? (leader.Carriers.Count > 0 ? leader.Carriers[0] : null);
			if (carrier != null)
			{
				rally.airCraftId = carrier.infoId;
				rally.level = carrier.level;
				rally.currentHp = carrier.currentHp;
			}
			return carrier;
		}

		private void RallyMarches(ServerConnection c, PBInt msg)
		{
			List<PBMarchInfo> list = new List<PBMarchInfo>();
			if (c.Role.Alliance != null)
			{
				foreach (PBMarchInfo rally in c.Role.Alliance.Rallies)
				{
					if (rally.rallyId == msg.value)
					{
						list.Add(rally);
					}
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_RALLY_MARCHES, list, list.Count + " marches of rally " + msg.value);
		}

		/// <summary>
		/// A member asks to lead a rally's largest slot: the answer gives the rally's point, id, count and type.
		/// </summary>
		private void PlayerMaxRally(ServerConnection c, PBInt msg)
		{
			PBMarchInfo rally = null;
			if (c.Role.Alliance != null)
			{
				foreach (PBMarchInfo r in c.Role.Alliance.Rallies)
				{
					if (r.rallyId == msg.value)
					{
						rally = r;
					}
				}
			}
			if (rally == null)
			{
				AllianceRefuse(c, ErrorNotAllowed, "no such rally " + msg.value);
				return;
			}
			PBArg3 reply = new PBArg3();
			reply.arg1 = rally.target.x;
			reply.arg2 = rally.target.y;
			reply.arg3 = rally.rallyId;
			reply.arg4 = rally.rallyTroopCapacity;
			reply.arg5 = rally.marchType;
			c.Send(S2C_ActionEnumEnum.S2C_PLAYER_MAX_RALLY, reply, "rally " + rally.rallyId);
		}

		private void PlayerReinforces(ServerConnection c, PBPoint msg)
		{
			// the fleets stationed in the city at the point (EmbassyUI's own, WarMassUI's defended member's)
			ServerRole role = RoleAt(msg.x, msg.y);
			List<PBMarchInfo> reinforces = role != null ? role.Reinforces : new List<PBMarchInfo>();
			c.Send(S2C_ActionEnumEnum.S2C_PLAYER_REINFORCES, reinforces, reinforces.Count + " reinforcements");
		}

		private void SendReinforceHome(ServerConnection c, PBInt msg)
		{
			List<PBMarchInfo> sent = c.Role.Reinforces.FindAll(m => m.marchId == msg.value);
			if (sent.Count == 0)
			{
				AllianceRefuse(c, ErrorNotAllowed, "no reinforcement " + msg.value);
				return;
			}
			SendHome(c.Role, sent);
			c.Send(S2C_ActionEnumEnum.S2C_SEND_REINFORCE_HOME, msg, "march " + msg.value + " sent home");
		}

		private void SendAllReinforcesHome(ServerConnection c)
		{
			SendHome(c.Role, new List<PBMarchInfo>(c.Role.Reinforces));
			c.SendEmpty(S2C_ActionEnumEnum.S2C_SEND_ALL_REINFORCES_HOME, "all sent home");
		}

		/// <summary>
		/// Allies' fleets sent home from a city's embassy leave it and come home with what is left of them.
		/// </summary>
		private void SendHome(ServerRole city, List<PBMarchInfo> marches)
		{
			foreach (PBMarchInfo march in marches)
			{
				city.Reinforces.Remove(march);
				ServerRole owner = _roles[march.roleId];
				if (march.state != MarchReturning)
				{
					Return(owner.SocialConnection, march, WayBack(owner, march));
				}
			}
		}

		/// <summary>
		/// How many ships a member's city (or wonder garrison) takes (500, from 5 fleets), what is
		/// stationed there by march, and the asker's ships that could go.
		/// </summary>
		private void WonderMaxReinforce(ServerConnection c, C2SWorldPlayer msg)
		{
			ServerRole role = AllianceRoleById(msg.roleId);
			if (role == null)
			{
				AllianceRefuse(c, ErrorNotAllowed, "no such role");
				return;
			}
			S2CPlayerMaxReinforces reply = new S2CPlayerMaxReinforces();
			reply.point = role.Info.point;
			reply.curNum = new PBIntMap();
			foreach (PBMarchInfo march in role.Reinforces)
			{
				PBIntKeyValue num = new PBIntKeyValue();
				num.key = march.marchId;
				num.value = MarchTroopCount(march);
				reply.curNum.entry.Add(num);
			}
			reply.maxNum = EmbassyRoom;
			reply.userId = role.Account.UserId;
			reply.roldId = role.RoleId;
			reply.maxDefend = 5;
			reply.role_name = role.Info.city_name;
			// the asker's ships that can go (WorldUIMain tells the player when there are none)
			int grid = FirstShipGrid;
			foreach (S2CTroopInfo troop in c.Role.Troops.troops)
			{
				S2CGridWarShip ships = new S2CGridWarShip();
				ships.gridId = grid++;
				ships.warShipId = troop.id;
				ships.num = troop.count;
				reply.grids.Add(ships);
			}
			c.Send(S2C_ActionEnumEnum.S2C_PLAYER_MAX_REINFORCE, reply, "role " + role.RoleId);
		}

		/// <summary>
		/// What defends a member's city (WorldResInfo's ship-help button): the ships in its barracks by grid (ship id
		/// and count, as WorldSupportArmyUI's slots take them), its carrier and the room left for
		/// reinforcements; then the fleets stationed there (the WorldAllianceArmyUI it opens lists them).
		/// </summary>
		private void MemberDefend(ServerConnection c, PBLong msg)
		{
			ServerRole role = AllianceRoleById(msg.value);
			if (role == null)
			{
				AllianceRefuse(c, ErrorNotAllowed, "no such role");
				return;
			}
			S2CDefendWarshipFormation reply = new S2CDefendWarshipFormation();
			reply.roleId = role.RoleId;
			reply.defendWarShipFormation = new S2CWarShipFormation();
			int grid = FirstShipGrid;
			foreach (S2CTroopInfo troop in role.Troops.troops)
			{
				S2CGridWarShip ships = new S2CGridWarShip();
				ships.gridId = grid++;
				ships.warShipId = troop.id;
				ships.num = troop.count;
				reply.defendWarShipFormation.ship.Add(ships);
			}
			reply.aircraftCarrier = DefenceCarrier(role);
			reply.reinforceCapacity = EmbassyRoom - Stationed(role);
			reply.defendPoint = role.Info.point;
			c.Send(S2C_ActionEnumEnum.S2C_DEFEND_WARSHIP_INFOMATION, reply, "role " + role.RoleId + " " + reply.defendWarShipFormation.ship.Count + " ship types, room " + reply.reinforceCapacity);
			c.Send(S2C_ActionEnumEnum.S2C_PLAYER_REINFORCES, role.Reinforces, role.Reinforces.Count + " reinforcements in the city of role " + role.RoleId);
		}

		/// <summary>
		/// The carrier that guards a city (its first; none: a blank one) as its defence shows it: its planes
		/// aboard by their slot (grid 1 on).
		/// </summary>
		private static S2CAirCraftCarrier DefenceCarrier(ServerRole role)
		{
			S2CAirCraftCarrier shown = new S2CAirCraftCarrier();
			if (role.Carriers.Count == 0)
			{
				return shown;
			}
			S2CAirCraftCarrier carrier = role.Carriers[0];
			shown.produceId = carrier.produceId;
			shown.infoId = carrier.infoId;
			shown.level = carrier.level;
			shown.currentHp = carrier.currentHp;
			shown.state = carrier.state;
			for (int i = 0; i < carrier.battlePlane.Count; i++)
			{
				if (carrier.battlePlane[i].info != null)
				{
					PBIntPlaneInfo grid = new PBIntPlaneInfo();
					grid.gridId = i + 1;
					grid.info = carrier.battlePlane[i].info;
					shown.battlePlane.Add(grid);
				}
			}
			return shown;
		}

		#endregion

		#region state

		private ServerRole NewPartner(string name)
		{
			ServerAccount account = new ServerAccount();
			account.UserId = ++_nextUserId;
			account.Name = "partner-" + _nextPartner++;
			account.LastServerId = ServerId;
			ServerRole role = NewRole(account, ServerId);
			role.Partner = true;
			role.Info.city_name = name;
			// the carrier that guards its city (WorldAllianceArmyUI shows it): the first of CVData
			foreach (int infoId in ServerTables.Rows("CVData").Keys)
			{
				NewCarrier(role, infoId);
				break;
			}
			return role;
		}

		private ServerAlliance NewAlliance(ServerRole leader, string name, string tag, string symbol)
		{
			ServerAlliance alliance = new ServerAlliance();
			alliance.Info = new PBAlliance();
			alliance.Info.id = ++_nextAllianceId;
			alliance.Info.name = name;
			alliance.Info.tag = tag;
			alliance.Info.symbol = symbol;
			alliance.Info.country_id = ServerId;
			alliance.Info.gift_level = 1;
			alliance.Info.recruit_state = 1;
			alliance.Info.role_id = leader.RoleId;
			alliance.Info.role_name = leader.Info.city_name;
			_alliances.Add(alliance);
			AddMember(alliance, leader, 5);
			return alliance;
		}

		private void JoinAlliance(ServerConnection c, ServerAlliance alliance)
		{
			alliance.Applicants.Remove(c.Role);
			alliance.Invited.Remove(c.Role);
			Joined(c);
			AddMember(alliance, c.Role, 1);
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_INIT_RESP, AllianceFull(alliance, c.Role), "joined " + alliance.Info.id);
			SendAllianceParts(c);
		}

		private void Joined(ServerConnection c)
		{
			if (RoleData(c.Role, AllianceJoinedKey) == 0)
			{
				SetRoleData(c, AllianceJoinedKey, 1);
			}
		}

		/// <summary>
		/// A player's new role, in no alliance, is invited (the join screen's invitations tab lists it).
		/// </summary>
		private void InviteNewRole(ServerRole role)
		{
			_inviting.Invited.Add(role);
		}

		/// <summary>
		/// A member entering the game gets its alliance as on joining (ServerWorld.cs calls this).
		/// </summary>
		private void EnterGameAlliance(ServerConnection c)
		{
			if (c.Role.Alliance != null)
			{
				c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_INIT_RESP, AllianceFull(c.Role.Alliance, c.Role), "member of " + c.Role.Alliance.Info.id);
				SendAllianceParts(c);
			}
		}

		/// <summary>
		/// The lists a member's client loads after the alliance's info (AllianceMgr's MemberListInit,
		/// InitGiftsList, HelpsListInit, GetTowerResOptInit): the stronghold's stores come only so.
		/// </summary>
		private void SendAllianceParts(ServerConnection c)
		{
			foreach (int part in new int[] { PartMembers, PartGifts, PartHelps, PartTowerStores })
			{
				PBInt msg = new PBInt();
				msg.value = part;
				AlliancePartList(c, msg);
			}
		}

		private void AddMember(ServerAlliance alliance, ServerRole role, int rank)
		{
			role.Alliance = alliance;
			role.Rank = rank;
			role.JoinTime = AllianceNow();
			alliance.Members.Add(role);
			alliance.Info.members.Add(AllianceMember(role));
			alliance.Info.members_num = alliance.Members.Count;
			alliance.Info.power += MemberPower(role);
			// the welcome gift of a new member
			PBAllianceGift gift = new PBAllianceGift();
			gift.index = role.Gifts.Count == 0 ? 1 : role.Gifts[role.Gifts.Count - 1].index + 1;
			gift.type = 1;
			gift.level = 1;
			gift.got_item_id = GiftItem;
			gift.num = 1;
			gift.expire_time = AllianceNow() + 86400;
			role.Gifts.Add(gift);
			alliance.Events.Add(AllianceEvent(EventJoin, role.Info.city_name));
			PartnerActivity(alliance);
		}

		private void RemoveMember(ServerAlliance alliance, ServerRole role, int eventId)
		{
			// its store ends, and the march that kept it comes home with the resources
			foreach (PBTowerStore store in alliance.Stores.FindAll(s => s.roleId == role.RoleId))
			{
				PBMarchInfo march = EndStore(alliance, store);
				if (march != null && role.SocialConnection != null)
				{
					Return(role.SocialConnection, march, WayBack(role, march));
				}
			}
			alliance.Members.Remove(role);
			alliance.Info.members.RemoveAll(m => m.role_id == role.RoleId);
			alliance.Info.members_num = alliance.Members.Count;
			alliance.Info.power -= MemberPower(role);
			alliance.Rallies.RemoveAll(m => m.roleId == role.RoleId);
			foreach (ServerRole member in alliance.Members)
			{
				SendHome(member, member.Reinforces.FindAll(m => m.roleId == role.RoleId));
			}
			SendHome(role, new List<PBMarchInfo>(role.Reinforces));
			role.Alliance = null;
			role.Rank = 0;
			alliance.Events.Add(AllianceEvent(eventId, role.Info.city_name));
			if (alliance.Info.role_id == role.RoleId && alliance.Members.Count > 0)
			{
				// a leaving leader hands over to the highest-ranked member
				ServerRole next = alliance.Members[0];
				foreach (ServerRole member in alliance.Members)
				{
					if (member.Rank > next.Rank)
					{
						next = member;
					}
				}
				next.Rank = 5;
				alliance.Info.role_id = next.RoleId;
				alliance.Info.role_name = next.Info.city_name;
				UpdateAllianceMember(alliance, next);
			}
		}

		/// <summary>
		/// What the partner members do on their own: the first leads a rally (war hall) against a pirate
		/// base by its city (PirateData row 1, on the ring of range 1 of GetRangePirates), which sets out at
		/// its time with the fleets that joined it (ServerWorld.World's RallyOut), keeps a store at the
		/// stronghold and a building going up on the help list (ServerWorld.City.cs), and each garrisons a
		/// fleet in every other member's city (embassy).
		/// </summary>
		private void PartnerActivity(ServerAlliance alliance)
		{
			foreach (ServerRole partner in alliance.Members)
			{
				if (!partner.Partner)
				{
					continue;
				}
				if (!alliance.Rallies.Exists(r => r.rallyId == r.marchId && _roles[r.roleId].Partner))
				{
					PBMarchInfo rally = PartnerMarch(partner, 8, Point(partner.Info.point.x - 1, partner.Info.point.y - 1), 20);
					rally.rallyId = rally.marchId;
					rally.pirateId = 1;
					rally.state = MarchWaiting;
					rally.rallyTroopCapacity = 300;
					rally.curTime = 0f;
					rally.targetTime = ActivitySeconds;
					LeadingCarrier(partner, rally);
					alliance.Rallies.Add(rally);
					NextStep(null, rally, ActivitySeconds, () => RallyOut(null, partner, rally));
				}
				if (alliance.Stores.Count == 0)
				{
					PBTowerStore store = new PBTowerStore();
					store.roleId = partner.RoleId;
					store.roleName = partner.Info.city_name;
					store.marchId = ++_nextAllianceMarchId;
					store.state = (int)BuildResOptionType.BuildInit;
					// 10000 oil (ResourceType.OIL)
					PBReward oil = new PBReward();
					oil.type = 4;
					oil.arg1 = 10000;
					store.res.Add(oil);
					store.beginTime = AllianceNow();
					store.endTime = AllianceNow() + StoreSeconds(oil.arg1);
					alliance.Stores.Add(store);
					StoreEndsAt(null, alliance, store);
				}
				if (!alliance.Members.Exists(m => m.Partner && m.Queues.Exists(q => q.type == QueueBuilding)))
				{
					PartnerBuilds(alliance, partner);
				}
				foreach (ServerRole member in alliance.Members)
				{
					if (member == partner || member.Reinforces.Exists(m => m.roleId == partner.RoleId))
					{
						continue;
					}
					PBMarchInfo reinforce = PartnerMarch(partner, 7, member.Info.point, 20);
					reinforce.targetRoleId = member.RoleId;
					reinforce.targetUserId = member.Account.UserId;
					reinforce.targetRoleName = member.Info.city_name;
					reinforce.state = 3;
					member.Reinforces.Add(reinforce);
				}
			}
		}

		/// <summary>
		/// A march of a partner's fleet from its city to target, of WorldMarchEnum type: so many ships (or
		/// fewer when it has fewer) of the kind its barracks hold most of, which leave them until it is home.
		/// </summary>
		private PBMarchInfo PartnerMarch(ServerRole from, int type, PBPoint target, int ships)
		{
			PBMarchInfo march = new PBMarchInfo();
			march.marchId = ++_nextAllianceMarchId;
			march.marchType = type;
			march.origin = from.Info.point;
			march.target = target;
			march.roleId = from.RoleId;
			march.heroName = from.Info.city_name;
			march.heroLevel = from.Info.level;
			march.avatar = from.Info.avatar;
			march.originAllianceTag = from.Alliance.Info.tag;
			march.curTime = AllianceNow();
			S2CTroopInfo most = from.Troops.troops[0];
			foreach (S2CTroopInfo troop in from.Troops.troops)
			{
				most = troop.count > most.count ? troop : most;
			}
			// its fleet's grids (grid: ship id, which RallyDefendInfo's slots take): the kinds it holds, the
			// one it sends first
			march.ship.Add(GridShip(FirstShipGrid, most.id));
			foreach (S2CTroopInfo troop in from.Troops.troops)
			{
				if (troop != most && troop.count > 0)
				{
					march.ship.Add(GridShip(FirstShipGrid + march.ship.Count, troop.id));
				}
			}
			march.troop.Add(Troop(FirstShipGrid, Math.Min(ships, most.count)));
			AddTroops(from.Troops, most.id, -Math.Min(ships, most.count));
			from.Marches[march.marchId] = march;
			from.MarchStart[march.marchId] = DateTime.UtcNow;
			from.MarchLoads[march.marchId] = new Dictionary<int, long>();
			return march;
		}

		/// <summary>The ships the allies have stationed in a member's city.</summary>
		private static int Stationed(ServerRole role)
		{
			int stationed = 0;
			foreach (PBMarchInfo march in role.Reinforces)
			{
				stationed += MarchTroopCount(march);
			}
			return stationed;
		}

		private static int MarchTroopCount(PBMarchInfo march)
		{
			int count = 0;
			foreach (PBIntKeyValue troop in march.troop)
			{
				count += troop.value;
			}
			return count;
		}

		private void UpdateAllianceMember(ServerAlliance alliance, ServerRole role)
		{
			foreach (PBAllianceMember member in alliance.Info.members)
			{
				if (member.role_id == role.RoleId)
				{
					member.rank = role.Rank;
				}
			}
		}

		private S2CAllianceRankChange AllianceRankChange(ServerAlliance alliance, ServerRole role, int step)
		{
			UpdateAllianceMember(alliance, role);
			S2CAllianceRankChange change = new S2CAllianceRankChange();
			change.role_id = role.RoleId;
			change.rank = role.Rank;
			if (step > 0)
			{
				change.last_up_time = AllianceNow();
			}
			else
			{
				change.last_down_time = AllianceNow();
			}
			return change;
		}

		private ServerAlliance FindAlliance(long id)
		{
			foreach (ServerAlliance alliance in _alliances)
			{
				if (alliance.Info.id == id)
				{
					return alliance;
				}
			}
			return null;
		}

		private ServerAlliance FindAllianceByName(string name)
		{
			foreach (ServerAlliance alliance in _alliances)
			{
				if (string.Equals(alliance.Info.name, name, StringComparison.OrdinalIgnoreCase))
				{
					return alliance;
				}
			}
			return null;
		}

		private ServerRole AllianceRoleById(long roleId)
		{
			ServerRole role;
			_roles.TryGetValue(roleId, out role);
			return role;
		}

		/// <summary>
		/// What a list shows of an alliance: no members, gifts or helps.
		/// </summary>
		private static PBAlliance AllianceSummary(ServerAlliance alliance)
		{
			PBAlliance info = AllianceCopy(alliance.Info);
			info.members.Clear();
			info.gifts.Clear();
			info.helps.Clear();
			return info;
		}

		/// <summary>
		/// The alliance as a member gets it: members, and the member's own gifts.
		/// </summary>
		private static PBAlliance AllianceFull(ServerAlliance alliance, ServerRole role)
		{
			PBAlliance info = AllianceCopy(alliance.Info);
			info.gifts.Clear();
			info.gifts.AddRange(role.Gifts);
			info.apply_list_count = alliance.Applicants.Count;
			return info;
		}

		private static PBAlliance AllianceCopy(PBAlliance info)
		{
			System.IO.MemoryStream stream = new System.IO.MemoryStream();
			ProtoBuf.Serializer.Serialize(stream, info);
			stream.Position = 0;
			return ProtoBuf.Serializer.Deserialize<PBAlliance>(stream);
		}

		private static PBAllianceMember AllianceMember(ServerRole role)
		{
			PBAllianceMember member = new PBAllianceMember();
			member.role_id = role.RoleId;
			member.user_id = role.Account.UserId;
			member.rank = role.Rank;
			member.power = MemberPower(role);
			member.role_name = role.Info.city_name;
			member.role_avatar = role.Info.avatar;
			member.point = role.Info.point;
			member.join_time = role.JoinTime;
			// a partner has been offline a day; a player is online (0)
			member.logout_time = role.Partner ? AllianceNow() - 86400 : 0;
			return member;
		}

		private static PBPlayerInfo AlliancePlayer(ServerRole role)
		{
			PBPlayerInfo player = new PBPlayerInfo();
			player.user_id = role.Account.UserId;
			player.role_id = role.RoleId;
			player.role_name = role.Info.city_name;
			player.avatar = role.Info.avatar;
			player.power = MemberPower(role);
			if (role.Alliance != null)
			{
				player.alliance_id = role.Alliance.Info.id;
				player.alliance_name = role.Alliance.Info.name;
				player.alliance_tag = role.Alliance.Info.tag;
			}
			player.apply_time = AllianceNow();
			return player;
		}

		private static long MemberPower(ServerRole role)
		{
			return (role.Troops.troopsNum + FormationShips(role, 0)) * 100L;
		}

		private static PBAllianceEvent AllianceEvent(int eventId, string name)
		{
			PBAllianceEvent e = new PBAllianceEvent();
			e.event_id = eventId;
			e.create_time = AllianceNow();
			e.@params.Add(name);
			return e;
		}

		private static PBRoleData StatData(int type, long data)
		{
			PBRoleData d = new PBRoleData();
			d.type = type;
			d.data = data;
			return d;
		}

		private static PBString AllianceText(string value)
		{
			PBString s = new PBString();
			s.value = value;
			return s;
		}

		private static int TileDistance(PBPoint a, PBPoint b)
		{
			return Math.Max(Math.Abs(a.x - b.x), Math.Abs(a.y - b.y));
		}

		private static int AllianceNow()
		{
			return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		private void SendAllianceOptResp(ServerConnection c, int optType, long beOperated, string extend, string extend1)
		{
			S2CAllianceOperate reply = new S2CAllianceOperate();
			reply.opt_type = optType;
			reply.be_opt_role_id = beOperated;
			reply.extend = extend;
			reply.extend1 = extend1;
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_OPT_RESP, reply, "opt " + optType + " on " + beOperated + " (" + extend + "," + extend1 + ")");
		}

		private void AllianceRefuse(ServerConnection c, int msgId, string why)
		{
			S2CMessage reply = new S2CMessage();
			reply.msg_id = msgId;
			c.Send(S2C_ActionEnumEnum.S2C_ERROR_CODE, reply, "refused: " + why);
		}

		#endregion
	}
}
