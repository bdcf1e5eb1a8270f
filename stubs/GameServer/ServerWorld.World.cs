// Stand-in for the game server's world map: the cities of its roles and the great wonder on the
// sea, the roles' marches, bookmarks, tracking, pirates and the wonder war.
using System;
using System.Collections.Generic;
using System.Threading;
using net_pb;

namespace GameServerStandIn
{
	public partial class ServerRole
	{
		public Dictionary<int, PBMarchInfo> Marches = new Dictionary<int, PBMarchInfo>();
		// when each march set out on its present leg (curTime counts from it)
		public Dictionary<int, DateTime> MarchStart = new Dictionary<int, DateTime>();
		// the timers that bring the returning marches home
		public Dictionary<int, Timer> MarchHome = new Dictionary<int, Timer>();
		public List<S2CBookMarkInfo> BookMarks = new List<S2CBookMarkInfo>();
		public int NextBookMarkId = 1;
		public List<S2CWatchInfo> Tracks = new List<S2CWatchInfo>();
	}

	public partial class ServerWorld
	{
		// the client's march states (WorldMarchMgr.WorldMarchExecute): 1 marching, 2 scouting, 6 returning
		private const int MarchMarching = 1;
		private const int MarchScouting = 2;
		private const int MarchReturning = 6;
		// home: the client drops the march from its list (MyMarchListMgr.UpdateMyBattleMarchInfo)
		private const int MarchHomeState = (int)MarchState.MILITARY_STATE_RETREAT_FINISH;
		// 7 idle: a rally waiting for its time (WorldMarchItemUI offers to cancel it)
		private const int MarchWaiting = 7;
		// WorldMarchEnum.CityRally, PVERally, QijiRally: a march that starts a rally
		private static readonly int[] RallyTypes = { 6, 8, 9 };
		// WorldMarchEnum.Scout
		private const int MarchTypeScout = 11;
		// a scout's uranium: base + per level of what it scouts (GameConfig row 67 Arg1, Arg2: WorldScoutUI)
		private const int ScoutUranium = 100;
		private const int ScoutUraniumPerLevel = 10;
		// seconds a march takes per land unit of distance, and at least
		private const float MarchSecondsPerUnit = 2f;
		private const float MarchMinSeconds = 10f;
		// the great wonder: unit cell (513, 1025) of the client (World.QijiPositionUnit) as a land point;
		// PBRss type 4 is what the client reads as the wonder (WorldUIMain.InitWonder, MiracleMgr.UpDateMiracle)
		private const int WonderX = 256;
		private const int WonderY = 1025;
		private const int WonderType = 4;
		private const int CityType = (int)PBResType.RES_CITY;
		// the items the actions spend: a recall (ItemSingle.InitItemSingleByRecall, ItemID.ITEM_RECALL_ID) and a
		// track (WorldUIMain.OnAddTrackingPositon); a speed-up spends the item the player chose
		private const int RecallItem = 108;
		private const int TrackItem = 150;
		// how long a track lasts
		private const double TrackSeconds = 24 * 3600;

		private int _nextMarchId = 1;
		private long _nextTrackId = 1;

		partial void RegisterWorld()
		{
			// job 48: the map and its tiles
			On<C2SLoadWorldRss>(C2S_ActionEnumEnum.C2S_LOAD_WORLD_RSSES, LoadWorldRsses);
			On<PBPoint>(C2S_ActionEnumEnum.C2S_SHOW_WORLD_RSS_INFO, ShowWorldRssInfo);
			On<PBInt>(C2S_ActionEnumEnum.C2S_GET_KING_ID, GetKingId);
			On(C2S_ActionEnumEnum.C2S_OUT_WORLD, OutWorld);
			// jobs 49 and 50: marches
			On<C2SMarch>(C2S_ActionEnumEnum.C2S_MARCH, March);
			On<PBInt>(C2S_ActionEnumEnum.C2S_MARCH_RALLY_CANCEL, RallyCancel);
			On<PBInt>(C2S_ActionEnumEnum.C2S_GET_RALLY_TROOPS, GetRallyTroops);
			On<PBInt>(C2S_ActionEnumEnum.C2S_GET_RALLY_ORIGIN, GetRallyOrigin);
			On<PBInt>(C2S_ActionEnumEnum.C2S_MARCH_GO_HOME, MarchGoHome);
			On<C2SMarchRecall>(C2S_ActionEnumEnum.C2S_MARCH_RECALL, MarchRecall);
			On<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_MARCH_SPEED_UP, MarchSpeedUp);
			On<PBStringKeyValue>(C2S_ActionEnumEnum.C2S_SET_MARCH_ICON, SetMarchIcon);
			On(C2S_ActionEnumEnum.C2S_RELOAD_MARCHES, ReloadMarches);
			// job 51: bookmarks and sharing
			On(C2S_ActionEnumEnum.C2S_BOOKMARK_INFOS, BookMarkInfos);
			On<C2SBookMarkInfo>(C2S_ActionEnumEnum.C2S_BOOKMARK_ADD, BookMarkAdd);
			On<C2SBookMarkInfo>(C2S_ActionEnumEnum.C2S_BOOKMARK_EDIT, BookMarkEdit);
			On<PBInt>(C2S_ActionEnumEnum.C2S_BOOKMARK_DELETE, BookMarkDelete);
			On<C2SSharePoint>(C2S_ActionEnumEnum.C2S_SHARE_POINT, SharePoint);
			// job 52: tracking
			On<C2STrackByPointOrRoleId>(C2S_ActionEnumEnum.C2S_TRACK_LOCAL, TrackLocal);
			On<C2STrack>(C2S_ActionEnumEnum.C2S_TRACK, Track);
			On(C2S_ActionEnumEnum.C2S_RELOAD_TRACK, ReloadTrack);
			// job 53: pirates
			On<PBInt>(C2S_ActionEnumEnum.C2S_GET_RANGE_PIRATES, GetRangePirates);
			On<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_PIRATE_WANTED_UPDATE, PirateWantedUpdate);
			On<C2SPirate>(C2S_ActionEnumEnum.C2S_PIRATE_ATTACK, PirateAttack);
			On<PBPoint>(C2S_ActionEnumEnum.C2S_PIRATE_CD, PirateCd);
			On<PBPoint>(C2S_ActionEnumEnum.C2S_PIRATE_FINISH_CD, PirateFinishCd);
			On<C2SPirateStateCDs>(C2S_ActionEnumEnum.C2S_PIRATES_FINISH_CDS, PiratesFinishCds);
			// job 54: the wonder
			On(C2S_ActionEnumEnum.C2S_SHOW_WONDER, ShowWonder);
			On(C2S_ActionEnumEnum.C2S_GET_WONDER_MARCHES, GetWonderMarches);
			// these come empty for the great wonder (a PBInt of 0) and with the landmark's id otherwise
			On<PBInt>(C2S_ActionEnumEnum.C2S_OPEN_WONDER_WAR, OpenWonderWar);
			On<PBInt>(C2S_ActionEnumEnum.C2S_CLOSE_WONDER_WAR, CloseWonderWar);
			On<PBInt>(C2S_ActionEnumEnum.C2S_GET_WONDER_WAR_VIDEOS, GetWonderWarVideos);
			On(C2S_ActionEnumEnum.C2S_WONDER_SEE_SCORE, WonderSeeScore);
			On<PBInt>(C2S_ActionEnumEnum.C2S_SEND_WONDER_REINFORCE_HOME, MarchGoHome);
		}

		#region map

		private void LoadWorldRsses(ServerConnection c, C2SLoadWorldRss msg)
		{
			S2CRsses reply = new S2CRsses();
			foreach (PBRss rss in WorldRsses())
			{
				if (Math.Abs(rss.point.x - msg.point.x) <= msg.x_offset && Math.Abs(rss.point.y - msg.point.y) <= msg.y_offset)
				{
					reply.rsses.Add(rss);
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_LOAD_WORLD_RSSES, reply, reply.rsses.Count + " around " + msg.point.x + "," + msg.point.y);
		}

		private void ShowWorldRssInfo(ServerConnection c, PBPoint msg)
		{
			PBRss reply = RssAt(msg.x, msg.y);
			if (reply == null)
			{
				// open sea: the point alone
				reply = new PBRss();
				reply.point = Point(msg.x, msg.y);
			}
			c.Send(S2C_ActionEnumEnum.S2C_SHOW_WORLD_RSS_INFO, reply, "type " + reply.type + " at " + msg.x + "," + msg.y);
		}

		private void GetKingId(ServerConnection c, PBInt msg)
		{
			// nobody holds the wonder: no king
			PBLong reply = new PBLong();
			reply.value = 0;
			c.Send(S2C_ActionEnumEnum.S2C_KING_ID, reply, "no king");
		}

		private void OutWorld(ServerConnection c)
		{
			// the client left the map: nothing to answer
		}

		/// <summary>
		/// What stands on the sea: every role's city and the great wonder.
		/// </summary>
		private List<PBRss> WorldRsses()
		{
			List<PBRss> rsses = new List<PBRss>();
			foreach (ServerRole role in _roles.Values)
			{
				rsses.Add(CityRss(role));
			}
			rsses.Add(WonderRss());
			return rsses;
		}

		private PBRss RssAt(int x, int y)
		{
			foreach (PBRss rss in WorldRsses())
			{
				if (rss.point.x == x && rss.point.y == y)
				{
					return rss;
				}
			}
			return null;
		}

		private static PBRss CityRss(ServerRole role)
		{
			PBRss rss = new PBRss();
			rss.point = Point(role.Info.point.x, role.Info.point.y);
			rss.type = CityType;
			rss.level = role.Info.level;
			rss.userId = role.Account.UserId;
			rss.roleId = role.RoleId;
			rss.roleName = role.Info.city_name;
			rss.avatar = role.Info.avatar;
			rss.title = role.Info.title;
			if (role.Alliance != null)
			{
				rss.allianceId = role.Alliance.Info.id;
				rss.allianceName = role.Alliance.Info.name;
				rss.allianceTag = role.Alliance.Info.tag;
			}
			return rss;
		}

		private static PBRss WonderRss()
		{
			PBRss rss = new PBRss();
			rss.point = Point(WonderX, WonderY);
			rss.type = WonderType;
			rss.level = 1;
			return rss;
		}

		private ServerRole RoleAt(int x, int y)
		{
			foreach (ServerRole role in _roles.Values)
			{
				if (role.Info.point.x == x && role.Info.point.y == y)
				{
					return role;
				}
			}
			return null;
		}

		private static PBPoint Point(int x, int y)
		{
			PBPoint p = new PBPoint();
			p.x = x;
			p.y = y;
			return p;
		}

		#endregion

		#region marches

		private void March(ServerConnection c, C2SMarch msg)
		{
			ServerRole role = c.Role;
			if (msg.marchType == MarchTypeScout)
			{
				PBRss scouted = RssAt(msg.target.x, msg.target.y);
				int cost = ScoutUranium + ScoutUraniumPerLevel * (scouted != null ? scouted.level : 0);
				if (role.Info.uranium < cost)
				{
					GameServer.Log(c, "not enough uranium to scout: " + role.Info.uranium + " of " + cost + ": not sent");
					return;
				}
				role.Info.uranium -= cost;
				PBLongIntKeyValue uranium = new PBLongIntKeyValue();
				uranium.key = role.Info.uranium;
				c.Send(S2C_ActionEnumEnum.S2C_URANIUM_RESP, uranium, "uranium " + uranium.key + " after scouting for " + cost);
			}
			PBMarchInfo march = new PBMarchInfo();
			march.marchId = _nextMarchId++;
			march.marchType = msg.marchType;
			march.origin = Point(role.Info.point.x, role.Info.point.y);
			march.target = Point(msg.target.x, msg.target.y);
			march.roleId = role.RoleId;
			march.heroLevel = msg.heroLevel;
			march.formationId = msg.formationId;
			march.pirateId = msg.pirateId;
			march.rallyId = msg.rallyId;
			march.troop.AddRange(msg.troop);
			march.targetUserId = msg.targetUserId;
			march.targetRoleId = msg.targetRoleId;
			ServerRole target = RoleAt(msg.target.x, msg.target.y);
			if (target != null)
			{
				march.targetRoleId = target.RoleId;
				march.targetUserId = target.Account.UserId;
				march.targetRoleName = target.Info.city_name;
			}
			march.speed = 1f;
			march.curTime = 0f;
			if (Array.IndexOf(RallyTypes, msg.marchType) >= 0)
			{
				// a new rally, named after its first march, waits its rally time
				march.rallyId = march.marchId;
				march.state = MarchWaiting;
				march.targetTime = Math.Max(1f, msg.rallyTime);
			}
			else
			{
				march.state = msg.marchType == MarchTypeScout ? MarchScouting : MarchMarching;
				float distance = (float)Math.Sqrt(Math.Pow(msg.target.x - role.Info.point.x, 2) + Math.Pow(msg.target.y - role.Info.point.y, 2));
				march.targetTime = Math.Max(MarchMinSeconds, distance * MarchSecondsPerUnit);
			}
			march.createTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			role.Marches[march.marchId] = march;
			role.MarchStart[march.marchId] = DateTime.UtcNow;
			AllianceMarch(c, msg, march);
			SendMarch(c, march);
		}

		/// <summary>
		/// The alliance's part of a march (ServerWorld.Alliance.cs): reinforcements, rallies, stores.
		/// </summary>
		partial void AllianceMarch(ServerConnection c, C2SMarch msg, PBMarchInfo march);

		private void RallyCancel(ServerConnection c, PBInt msg)
		{
			// the rally's own fleets turn home and the rally is gone from the war hall
			foreach (PBMarchInfo march in new List<PBMarchInfo>(c.Role.Marches.Values))
			{
				if (march.rallyId == msg.value)
				{
					Return(c, march, Elapsed(c.Role, march));
				}
			}
			if (c.Role.Alliance != null)
			{
				c.Role.Alliance.Rallies.RemoveAll(r => r.rallyId == msg.value);
			}
		}

		private void GetRallyTroops(ServerConnection c, PBInt msg)
		{
			List<PBMarchInfo> rally = RallyMarches(c, msg.value);
			if (rally.Count == 0)
			{
				GameServer.Log(c, "no rally " + msg.value + ": not answered");
				return;
			}
			// the rally's march with the troops of all who joined it
			PBMarchInfo reply = ProtoBuf.Serializer.DeepClone(rally[0]);
			for (int i = 1; i < rally.Count; i++)
			{
				reply.troop.AddRange(rally[i].troop);
			}
			c.Send(S2C_ActionEnumEnum.S2C_GET_RALLY_TROOPS, reply, "rally " + msg.value + " of " + rally.Count + " marches");
		}

		private void GetRallyOrigin(ServerConnection c, PBInt msg)
		{
			S2CAllianceMarches reply = new S2CAllianceMarches();
			reply.rally_marches.AddRange(RallyMarches(c, msg.value));
			c.Send(S2C_ActionEnumEnum.S2C_GET_RALLY_ORIGIN, reply, reply.rally_marches.Count + " marches of rally " + msg.value);
		}

		/// <summary>
		/// The marches of a rally: the role's own, or else the war hall's of its alliance.
		/// </summary>
		private static List<PBMarchInfo> RallyMarches(ServerConnection c, int rallyId)
		{
			List<PBMarchInfo> marches = new List<PBMarchInfo>();
			foreach (PBMarchInfo march in c.Role.Marches.Values)
			{
				if (march.rallyId == rallyId)
				{
					marches.Add(march);
				}
			}
			if (marches.Count == 0 && c.Role.Alliance != null)
			{
				marches.AddRange(c.Role.Alliance.Rallies.FindAll(r => r.rallyId == rallyId));
			}
			return marches;
		}

		private void MarchGoHome(ServerConnection c, PBInt msg)
		{
			PBMarchInfo march = OwnMarch(c, msg.value);
			if (march != null)
			{
				AllianceMarchHome(c, march);
				// back the way it came, as long as it has been out
				Return(c, march, Elapsed(c.Role, march));
			}
		}

		private void MarchRecall(ServerConnection c, C2SMarchRecall msg)
		{
			PBMarchInfo march = OwnMarch(c, msg.marchId);
			if (march != null)
			{
				// it turns where it is now
				march.pixelX = msg.pixelX;
				march.pixelY = msg.pixelY;
				march.target = Point(msg.curX, msg.curY);
				SpendItem(c, RecallItem);
				Return(c, march, Elapsed(c.Role, march));
			}
		}

		private void MarchSpeedUp(ServerConnection c, PBIntKeyValue msg)
		{
			// key = item id, value = march id: the rest of the way takes half the time
			PBMarchInfo march = OwnMarch(c, msg.value);
			if (march != null)
			{
				SpendItem(c, msg.key);
				march.curTime = Elapsed(c.Role, march);
				march.targetTime = march.curTime + (march.targetTime - march.curTime) / 2f;
				SendMarch(c, march);
				if (march.state == MarchReturning)
				{
					HomeAfter(c, march, march.targetTime - march.curTime);
				}
			}
		}

		/// <summary>
		/// The item the action uses, one of the role's own when it has one (ServerWorld.Items.cs keeps them).
		/// </summary>
		private void SpendItem(ServerConnection c, int itemId)
		{
			if (ItemCount(c.Role, itemId) > 0)
			{
				AddItem(c, itemId, -1);
			}
		}

		private void SetMarchIcon(ServerConnection c, PBStringKeyValue msg)
		{
			int marchId;
			PBMarchInfo march = int.TryParse(msg.key, out marchId) ? OwnMarch(c, marchId) : null;
			if (march != null)
			{
				march.icon = msg.value;
				SendMarch(c, march);
			}
		}

		private void ReloadMarches(ServerConnection c)
		{
			List<PBMarchInfo> reply = new List<PBMarchInfo>();
			foreach (PBMarchInfo march in c.Role.Marches.Values)
			{
				march.curTime = Elapsed(c.Role, march);
				reply.Add(march);
			}
			c.Send(S2C_ActionEnumEnum.S2C_PLAYER_MARCHES, reply, reply.Count + " marches");
		}

		private PBMarchInfo OwnMarch(ServerConnection c, int marchId)
		{
			PBMarchInfo march;
			if (!c.Role.Marches.TryGetValue(marchId, out march))
			{
				GameServer.Log(c, "no march " + marchId + " of this role: not answered");
				return null;
			}
			return march;
		}

		private void Return(ServerConnection c, PBMarchInfo march, float seconds)
		{
			march.state = MarchReturning;
			march.curTime = 0f;
			march.targetTime = Math.Max(1f, seconds);
			c.Role.MarchStart[march.marchId] = DateTime.UtcNow;
			SendMarch(c, march);
			HomeAfter(c, march, march.targetTime);
		}

		/// <summary>
		/// When the way back is done the march is home: the role no longer has it, and the client is told.
		/// </summary>
		private void HomeAfter(ServerConnection c, PBMarchInfo march, float seconds)
		{
			ServerRole role = c.Role;
			Timer timer;
			if (role.MarchHome.TryGetValue(march.marchId, out timer))
			{
				timer.Dispose();
			}
			role.MarchHome[march.marchId] = new Timer(state => Home(c, role, march), null, (int)(seconds * 1000), Timeout.Infinite);
		}

		private void Home(ServerConnection c, ServerRole role, PBMarchInfo march)
		{
			lock (_lock)
			{
				if (!role.Marches.Remove(march.marchId))
				{
					return;
				}
				role.MarchStart.Remove(march.marchId);
				role.MarchHome[march.marchId].Dispose();
				role.MarchHome.Remove(march.marchId);
				march.state = MarchHomeState;
				march.curTime = march.targetTime;
				SendMarch(c, march);
			}
		}

		private static float Elapsed(ServerRole role, PBMarchInfo march)
		{
			float seconds = (float)(DateTime.UtcNow - role.MarchStart[march.marchId]).TotalSeconds;
			return Math.Min(seconds, march.targetTime);
		}

		private void SendMarch(ServerConnection c, PBMarchInfo march)
		{
			c.Send(S2C_ActionEnumEnum.S2C_PLAYER_MARCHE_CHANGE, march, "march " + march.marchId + " type " + march.marchType + " state " + march.state + " " + march.curTime + "/" + march.targetTime + " s");
		}

		#endregion

		#region bookmarks

		private void BookMarkInfos(ServerConnection c)
		{
			c.Send(S2C_ActionEnumEnum.S2C_BOOKMARK_INFOS, c.Role.BookMarks, c.Role.BookMarks.Count + " bookmarks");
		}

		private void BookMarkAdd(ServerConnection c, C2SBookMarkInfo msg)
		{
			S2CBookMarkInfo mark = new S2CBookMarkInfo();
			mark.id = c.Role.NextBookMarkId++;
			c.Role.BookMarks.Add(mark);
			SetBookMark(mark, msg);
			c.Send(S2C_ActionEnumEnum.S2C_BOOKMARK_ADD_RESP, mark, "bookmark " + mark.id + " \"" + mark.name + "\"");
		}

		private void BookMarkEdit(ServerConnection c, C2SBookMarkInfo msg)
		{
			S2CBookMarkInfo mark = c.Role.BookMarks.Find(m => m.id == msg.id);
			if (mark == null)
			{
				GameServer.Log(c, "no bookmark " + msg.id + ": not answered");
				return;
			}
			SetBookMark(mark, msg);
			c.Send(S2C_ActionEnumEnum.S2C_BOOKMARK_EDIT_RESP, mark, "bookmark " + mark.id + " \"" + mark.name + "\"");
		}

		private static void SetBookMark(S2CBookMarkInfo mark, C2SBookMarkInfo msg)
		{
			mark.name = msg.name;
			mark.type = msg.type;
			mark.point = Point(msg.point.x, msg.point.y);
			mark.time = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		private void BookMarkDelete(ServerConnection c, PBInt msg)
		{
			if (c.Role.BookMarks.RemoveAll(m => m.id == msg.value) == 0)
			{
				GameServer.Log(c, "no bookmark " + msg.value + ": not answered");
				return;
			}
			c.Send(S2C_ActionEnumEnum.S2C_BOOKMARK_DELETE_RESP, msg, "bookmark " + msg.value + " deleted");
		}

		/// <summary>
		/// A shared point goes to the kingdom channel as an announcement of template 32, whose first
		/// parameter is "kind|value|level" (Chating.getContent: 1 alliance building, 2 resource, 3 land)
		/// and the others the coordinates.
		/// </summary>
		private void SharePoint(ServerConnection c, C2SSharePoint msg)
		{
			PBChatMessage reply = new PBChatMessage();
			reply.type = (int)EPBChatType.PBType_Kingdom;
			reply.role_id = c.Role.RoleId;
			reply.userId = c.Role.Account.UserId;
			reply.role_name = c.Role.Info.city_name;
			reply.avatar = c.Role.Info.avatar;
			reply.time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			reply.display_type = 1;
			reply.display_content.Add(32);
			reply.display_param.Add((msg.type + 1) + "|" + msg.value + "|" + msg.level);
			reply.display_param.Add(msg.point.x.ToString());
			reply.display_param.Add(msg.point.y.ToString());
			c.Send(S2C_ActionEnumEnum.S2C_CHAT_RESP, reply, "shared " + msg.point.x + "," + msg.point.y);
		}

		#endregion

		#region tracking

		private void TrackLocal(ServerConnection c, C2STrackByPointOrRoleId msg)
		{
			// who stands there (or the role asked for): target 1 with the role, target 0 when nobody
			ServerRole role = null;
			if (msg.roleId == 0 || !_roles.TryGetValue(msg.roleId, out role))
			{
				role = msg.point != null ? RoleAt(msg.point.x, msg.point.y) : null;
			}
			S2CTrackLocal reply = new S2CTrackLocal();
			if (role != null)
			{
				reply.target = 1;
				reply.track_role_id = role.RoleId;
				reply.name = role.Info.city_name;
				reply.point = Point(role.Info.point.x, role.Info.point.y);
				if (role.Alliance != null)
				{
					reply.allianceName = role.Alliance.Info.name;
					reply.allianceTag = role.Alliance.Info.tag;
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_TRACK_LOCAL_RESP, reply, "target " + reply.target + " role " + reply.track_role_id);
		}

		private void Track(ServerConnection c, C2STrack msg)
		{
			SpendItem(c, TrackItem);
			S2CWatchInfo watch = c.Role.Tracks.Find(w => w.track.trackRoleId == msg.track_role_id);
			if (watch == null)
			{
				watch = new S2CWatchInfo();
				watch.id = _nextTrackId++;
				watch.type = (int)WatchInfoType.WATCH_NPC_TRACK_INFO;
				c.Role.Tracks.Add(watch);
			}
			S2CTrackInfo track = new S2CTrackInfo();
			track.trackRoleId = msg.track_role_id;
			track.name = msg.name;
			track.allianceName = msg.allianceName;
			track.allianceTag = msg.allianceTag;
			track.countryId = msg.countryId;
			track.point = msg.point;
			track.totalTime = TrackSeconds;
			track.time = 0;
			watch.track = track;
			c.Send(S2C_ActionEnumEnum.S2C_WATCH_RESP, watch, "tracking role " + msg.track_role_id);
		}

		private void ReloadTrack(ServerConnection c)
		{
			S2CTrack reply = new S2CTrack();
			reply.watch.AddRange(c.Role.Tracks);
			c.Send(S2C_ActionEnumEnum.S2C_RELOAD_TRACK, reply, reply.watch.Count + " tracks");
		}

		#endregion

		#region pirates

		private void GetRangePirates(ServerConnection c, PBInt msg)
		{
			// the bases on the ring of this range around the city, at the corners and mid-sides
			S2CRangePirate reply = new S2CRangePirate();
			reply.range = msg.value;
			int cx = c.Role.Info.point.x;
			int cy = c.Role.Info.point.y;
			int r = msg.value;
			int[,] ring = { { -r, -r }, { 0, -r }, { r, -r }, { r, 0 }, { r, r }, { 0, r }, { -r, r }, { -r, 0 } };
			for (int i = 0; i < ring.GetLength(0); i++)
			{
				int x = cx + ring[i, 0];
				int y = cy + ring[i, 1];
				if (x >= 0 && y >= 0 && RssAt(x, y) == null)
				{
					reply.point.Add(Point(x, y));
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_GET_RANGE_PIRATES, reply, reply.point.Count + " bases in range " + r);
		}

		private void PirateWantedUpdate(ServerConnection c, PBIntKeyValue msg)
		{
			// key = the fleet's slot, value = the wanted pirate id
			c.Send(S2C_ActionEnumEnum.S2C_PIRATE_WANTED_UPDATE, msg, "slot " + msg.key + " wants pirate " + msg.value);
		}

		private void PirateAttack(ServerConnection c, C2SPirate msg)
		{
			// the base the client found sets out for the city: the raid as the client reported it
			S2CPirate reply = new S2CPirate();
			reply.type = msg.type;
			reply.origin = msg.origin;
			reply.targe = msg.targe;
			reply.startTime = msg.startTime;
			reply.level = msg.level;
			reply.num = msg.num;
			float distance = (float)Math.Sqrt(Math.Pow(msg.targe.x - msg.origin.x, 2) + Math.Pow(msg.targe.y - msg.origin.y, 2));
			reply.endTime = msg.startTime + (int)Math.Max(MarchMinSeconds, distance * MarchSecondsPerUnit);
			c.Send(S2C_ActionEnumEnum.S2C_PIRATE_ATTACK, reply, "pirate raid type " + reply.type + " from " + msg.origin.x + "," + msg.origin.y);
		}

		private void PirateCd(ServerConnection c, PBPoint msg)
		{
			// no base is on cooldown here: -1 clears it
			S2CPirateCD reply = new S2CPirateCD();
			reply.point = msg;
			reply.time = -1;
			c.Send(S2C_ActionEnumEnum.S2C_GET_PIRATE_CD, reply, "no cooldown at " + msg.x + "," + msg.y);
		}

		private void PirateFinishCd(ServerConnection c, PBPoint msg)
		{
			c.Send(S2C_ActionEnumEnum.S2C_PIRATE_FINISH_CD, msg, "cooldown over at " + msg.x + "," + msg.y);
		}

		private void PiratesFinishCds(ServerConnection c, C2SPirateStateCDs msg)
		{
			foreach (PBPoint point in msg.points)
			{
				PirateFinishCd(c, point);
			}
		}

		#endregion

		#region wonder

		private void ShowWonder(ServerConnection c)
		{
			// nobody holds it
			S2CWonderInfo reply = new S2CWonderInfo();
			reply.wonder = WonderRss();
			c.Send(S2C_ActionEnumEnum.S2C_SHOW_WONDER, reply, "wonder at " + WonderX + "," + WonderY);
		}

		private void GetWonderMarches(ServerConnection c)
		{
			S2CMarches reply = new S2CMarches();
			reply.marches.AddRange(WonderMarches(c.Role));
			c.Send(S2C_ActionEnumEnum.S2C_WONDER_MARCHES, reply, reply.marches.Count + " marches at the wonder");
		}

		private static List<PBMarchInfo> WonderMarches(ServerRole role)
		{
			List<PBMarchInfo> marches = new List<PBMarchInfo>();
			foreach (PBMarchInfo march in role.Marches.Values)
			{
				if (march.target.x == WonderX && march.target.y == WonderY && march.state != MarchReturning)
				{
					marches.Add(march);
				}
			}
			return marches;
		}

		private void OpenWonderWar(ServerConnection c, PBInt msg)
		{
			// the war view: the role's fleets on their way are the attackers, nobody defends, no war on
			S2CWonderWarMarch marches = new S2CWonderWarMarch();
			marches.attack_marches.AddRange(WonderMarches(c.Role));
			c.Send(S2C_ActionEnumEnum.S2C_WONDER_WAR_MARCH, marches, marches.attack_marches.Count + " attackers");
			S2CWonderWar war = new S2CWonderWar();
			war.waring_state = (int)ProWarStage.NOT_WAR;
			war.server_timer = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			c.Send(S2C_ActionEnumEnum.S2C_WONDER_WAR, war, "no war");
		}

		private void CloseWonderWar(ServerConnection c, PBInt msg)
		{
			// the war view closed: nothing to answer
		}

		private void GetWonderWarVideos(ServerConnection c, PBInt msg)
		{
			// no battle has been fought there
			c.Send(S2C_ActionEnumEnum.S2C_GET_WONDER_WAR_VIDEOS, new List<PBAttackVideo>(), "no videos");
		}

		private void WonderSeeScore(ServerConnection c)
		{
			// key = the BermudaAward row of the reward tier, value = the points (MiracleReward): none earned
			PBIntKeyValue reply = new PBIntKeyValue();
			c.Send(S2C_ActionEnumEnum.S2C_WONDER_SEE_SCORE, reply, "no score");
		}

		#endregion
	}
}
