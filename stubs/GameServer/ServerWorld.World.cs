// Stand-in for the game server's world map: the cities of its roles, the resource tiles around them
// (RssData), the great wonder and the landmarks (MinWonder) on the sea; the roles' marches, which
// arrive at their time and do what their type does (gather, occupy, fight, scout, station, deliver),
// report by mail and come home; bookmarks, tracking, pirates and the wonders' wars.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using net_pb;

namespace GameServerStandIn
{
	public partial class ServerRole
	{
		public Dictionary<int, PBMarchInfo> Marches = new Dictionary<int, PBMarchInfo>();
		// when each march set out on its present leg (curTime counts from it)
		public Dictionary<int, DateTime> MarchStart = new Dictionary<int, DateTime>();
		// the timer of each march's next step: its arrival, the end of its gathering or rally wait, its home-coming
		public Dictionary<int, Timer> MarchTimers = new Dictionary<int, Timer>();
		// what each march carries home (resource id → amount)
		public Dictionary<int, Dictionary<int, long>> MarchLoads = new Dictionary<int, Dictionary<int, long>>();
		// the state each formation that is out had before its fleet set out
		public Dictionary<int, int> FormationStatesBefore = new Dictionary<int, int>();
		public List<S2CBookMarkInfo> BookMarks = new List<S2CBookMarkInfo>();
		public int NextBookMarkId = 1;
		public List<S2CWatchInfo> Tracks = new List<S2CWatchInfo>();
		// the pirate bases this role beat, and when each is back (unix seconds)
		public Dictionary<long, int> PirateCds = new Dictionary<long, int>();
		// the wonder war points the role earned (C2S_WONDER_SEE_SCORE)
		public int WonderScore;
	}

	/// <summary>
	/// A wonder's war: the marches that hold it and the battles fought there.
	/// </summary>
	public class ServerWonder
	{
		public int Id;
		public PBRss Rss;
		public List<PBMarchInfo> Guards = new List<PBMarchInfo>();
		public List<PBAttackVideo> Videos = new List<PBAttackVideo>();
	}

	public partial class ServerWorld
	{
		// the client's march states as MarchQueueMore reads them for each march type: 1 marching, 2 scouting, 4 camped
		// (types 1 and 4: a resource attack holds the tile it won), 5 occupying (types 2 and 5: stationed on land, gathering),
		// 6 returning, 8 stationed with an ally or at a wonder, 11 a rally on its way
		private const int MarchMarching = 1;
		private const int MarchScouting = 2;
		private const int MarchCamped = (int)MarchState.MILITARY_STATE_CAMP;
		private const int MarchStationed = 5;
		private const int MarchReturning = 6;
		private const int MarchGarrison = (int)MarchState.MILITARY_STATE_GARRISON;
		private const int MarchRallyMarch = (int)MarchState.MILITARY_STATE_RALLY_MARCH;
		// home: the client drops the march from its list (MyMarchListMgr.UpdateMyBattleMarchInfo)
		private const int MarchHomeState = (int)MarchState.MILITARY_STATE_RETREAT_FINISH;
		// 7 idle: a rally waiting for its time (WorldMarchItemUI offers to cancel it)
		private const int MarchWaiting = (int)MarchState.MILITARY_STATE_RALLY_WAIT;
		// WorldMarchEnum.CityRally, PVERally, QijiRally: a march that starts a rally
		private static readonly int[] RallyTypes = { (int)WorldMarchEnum.CityRally, (int)WorldMarchEnum.PVERally, (int)WorldMarchEnum.QijiRally };
		// a formation out with one of these is rallying (WFS_RALLY, as QueueTimeBattleUI.GoRally pairs them), else out
		private static readonly int[] RallyingTypes = { (int)WorldMarchEnum.CityRally, (int)WorldMarchEnum.Reinforce, (int)WorldMarchEnum.PVERally, (int)WorldMarchEnum.QijiRally, (int)WorldMarchEnum.PVERallyJoin };
		// a march with one of these goes to the ally (or rally leader) it names, at its city
		private static readonly int[] AllyTypes = { (int)WorldMarchEnum.ResourceHelp, (int)WorldMarchEnum.Reinforce, (int)WorldMarchEnum.CityRallyJoin, (int)WorldMarchEnum.PVERallyJoin };
		// a scout's uranium: base + per level of what it scouts (GameConfig row 67 Arg1, Arg2: WorldScoutUI), Arg3 for the
		// wonder (WorldLandWonderUI)
		private const int ScoutConfig = 67;
		// the seconds a march takes at least
		private const float MarchMinSeconds = 1f;
		// GameConfig row 17: Arg1 a scout's speed (WorldScoutUI), Arg2 the factor of a fleet's (DockFormationInfo.GetSendTime)
		private const int MarchSpeedConfig = 17;
		// the great wonder: unit cell (513, 1025) of the client (World.QijiPositionUnit) as a land point;
		// PBRss type 4 is what the client reads as the wonder (WorldUIMain.InitWonder, MiracleMgr.UpDateMiracle)
		private const int WonderX = 256;
		private const int WonderY = 1025;
		private const int WonderType = (int)RssType.QIJI;
		private const int LandmarkType = (int)PBResType.RES_LITTLE_WONDER;
		private const int CityType = (int)PBResType.RES_CITY;
		private const int CampType = (int)PBResType.RES_STATIONED;
		// the resource tiles around each city: the RssData rows in turn at these land offsets
		private static readonly int[,] TileOffsets = { { 0, 4 }, { 0, -4 }, { 0, 8 }, { 0, -8 } };
		// the resource (PBNeedResource.resource_id, MarketplaceHelp) a tile type yields: 7 oil, 8 electric, 9 uranium, 10 gold
		private static readonly int[] TileResources = { 4, 3, 2, 1 };
		// the items the actions spend (or their Cost in gold when the role has none): a recall
		// (ItemSingle.InitItemSingleByRecall, ItemID.ITEM_RECALL_ID) and a track (WorldUIMain.OnAddTrackingPositon); a
		// speed-up spends the item the player chose from the speed-up box (ItemBox 7, ItemID.ITEM_SPEED_ID), which cuts Arg1
		// percent of the time left
		private const int RecallItem = ItemID.ITEM_RECALL_ID;
		private const int TrackItem = 150;
		private const int SpeedUpBox = ItemID.ITEM_SPEED_ID;
		// how long a track lasts
		private const double TrackSeconds = 24 * 3600;
		// the great wonder's id in the war requests (they come empty for it)
		private const int GreatWonder = 0;
		// the IntegralData row of the points for each enemy ship beaten at a wonder (MiracleReward lists it)
		private const int WonderShipPoints = 1;
		// how long a beaten pirate base stays beaten
		private const int PirateCdSeconds = 60;

		private int _nextMarchId = 1;
		private long _nextTrackId = 1;
		// resource tiles gathered from: point key → what is left
		private readonly Dictionary<long, long> _tileLeft = new Dictionary<long, long>();
		// resource tiles occupied: point key → the march gathering there
		private readonly Dictionary<long, PBMarchInfo> _tileMarch = new Dictionary<long, PBMarchInfo>();
		private Dictionary<int, ServerWonder> _wonders;

		partial void RegisterWorld()
		{
			// the map and its tiles
			On<C2SLoadWorldRss>(C2S_ActionEnumEnum.C2S_LOAD_WORLD_RSSES, LoadWorldRsses);
			On<PBPoint>(C2S_ActionEnumEnum.C2S_SHOW_WORLD_RSS_INFO, ShowWorldRssInfo);
			On<PBInt>(C2S_ActionEnumEnum.C2S_GET_KING_ID, GetKingId);
			On(C2S_ActionEnumEnum.C2S_OUT_WORLD, OutWorld);
			// marches
			On<C2SMarch>(C2S_ActionEnumEnum.C2S_MARCH, March);
			On<PBInt>(C2S_ActionEnumEnum.C2S_MARCH_RALLY_CANCEL, RallyCancel);
			On<PBInt>(C2S_ActionEnumEnum.C2S_GET_RALLY_TROOPS, GetRallyTroops);
			On<PBInt>(C2S_ActionEnumEnum.C2S_GET_RALLY_ORIGIN, GetRallyOrigin);
			On<PBInt>(C2S_ActionEnumEnum.C2S_MARCH_GO_HOME, MarchGoHome);
			On<C2SMarchRecall>(C2S_ActionEnumEnum.C2S_MARCH_RECALL, MarchRecall);
			On<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_MARCH_SPEED_UP, MarchSpeedUp);
			On<PBStringKeyValue>(C2S_ActionEnumEnum.C2S_SET_MARCH_ICON, SetMarchIcon);
			On(C2S_ActionEnumEnum.C2S_RELOAD_MARCHES, ReloadMarches);
			// bookmarks and sharing
			On(C2S_ActionEnumEnum.C2S_BOOKMARK_INFOS, BookMarkInfos);
			On<C2SBookMarkInfo>(C2S_ActionEnumEnum.C2S_BOOKMARK_ADD, BookMarkAdd);
			On<C2SBookMarkInfo>(C2S_ActionEnumEnum.C2S_BOOKMARK_EDIT, BookMarkEdit);
			On<PBInt>(C2S_ActionEnumEnum.C2S_BOOKMARK_DELETE, BookMarkDelete);
			On<C2SSharePoint>(C2S_ActionEnumEnum.C2S_SHARE_POINT, SharePoint);
			// tracking
			On<C2STrackByPointOrRoleId>(C2S_ActionEnumEnum.C2S_TRACK_LOCAL, TrackLocal);
			On<C2STrack>(C2S_ActionEnumEnum.C2S_TRACK, Track);
			On(C2S_ActionEnumEnum.C2S_RELOAD_TRACK, ReloadTrack);
			// pirates
			On<PBInt>(C2S_ActionEnumEnum.C2S_GET_RANGE_PIRATES, GetRangePirates);
			On<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_PIRATE_WANTED_UPDATE, PirateWantedUpdate);
			On<C2SPirate>(C2S_ActionEnumEnum.C2S_PIRATE_ATTACK, PirateAttack);
			On<PBPoint>(C2S_ActionEnumEnum.C2S_PIRATE_CD, PirateCd);
			On<PBPoint>(C2S_ActionEnumEnum.C2S_PIRATE_FINISH_CD, PirateFinishCd);
			On<C2SPirateStateCDs>(C2S_ActionEnumEnum.C2S_PIRATES_FINISH_CDS, PiratesFinishCds);
			// the wonder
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
			// the king is the role whose march holds the great wonder
			PBLong reply = new PBLong();
			ServerWonder wonder = Wonder(GreatWonder);
			reply.value = wonder.Guards.Count > 0 ? wonder.Guards[0].roleId : 0;
			c.Send(S2C_ActionEnumEnum.S2C_KING_ID, reply, "king " + reply.value);
		}

		private void OutWorld(ServerConnection c)
		{
			// the client left the map: nothing to answer
		}

		/// <summary>
		/// What stands on the sea: every role's city, each alliance's stronghold, the roles' resource
		/// tiles and camps, the great wonder and the landmarks.
		/// </summary>
		private List<PBRss> WorldRsses()
		{
			Dictionary<int, ServerWonder> wonders = Wonders();
			List<PBRss> rsses = new List<PBRss>();
			foreach (ServerRole role in _roles.Values)
			{
				rsses.Add(CityRss(role));
			}
			foreach (ServerAlliance alliance in _alliances)
			{
				if (alliance.Info.towerPoint != null)
				{
					rsses.Add(TowerRss(alliance));
				}
			}
			foreach (ServerRole role in _roles.Values)
			{
				rsses.AddRange(Tiles(role, rsses));
				foreach (PBMarchInfo march in role.Marches.Values)
				{
					if (march.state == MarchStationed && march.marchType == (int)WorldMarchEnum.OccupyLand)
					{
						rsses.Add(CampRss(role, march));
					}
				}
			}
			foreach (ServerWonder wonder in wonders.Values)
			{
				rsses.Add(WonderRss(wonder));
			}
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

		private static long Key(int x, int y)
		{
			return (long)x * 100000 + y;
		}

		/// <summary>
		/// The resource tiles of a role's city: the RssData rows in turn at the TileOffsets, and the
		/// guide's tile (RoleCreateRss), where no city stands; a march gathering there shows as its holder.
		/// </summary>
		private List<PBRss> Tiles(ServerRole role, List<PBRss> taken)
		{
			List<PBRss> tiles = new List<PBRss>();
			List<int> rows = new List<int>(ServerTables.Rows("RssData").Keys);
			rows.Sort();
			// x, y and RssData row of each tile
			List<int[]> spots = new List<int[]>();
			for (int i = 0; i < rows.Count && i < TileOffsets.GetLength(0); i++)
			{
				spots.Add(new int[] { role.Info.point.x + TileOffsets[i, 0], role.Info.point.y + TileOffsets[i, 1], rows[i] });
			}
			if (role.GuideTile != null)
			{
				spots.Add(new int[] { role.GuideTile.x, role.GuideTile.y, GuideTileRow });
			}
			foreach (int[] spot in spots)
			{
				int x = spot[0];
				int y = spot[1];
				if (taken.Exists(r => r.point.x == x && r.point.y == y))
				{
					continue;
				}
				PBRss rss = new PBRss();
				rss.point = Point(x, y);
				rss.type = ServerTables.Int("RssData", spot[2], "WorldBuildingType");
				rss.level = ServerTables.Int("RssData", spot[2], "WorldBuilding_Lv");
				long left;
				rss.leftCount = _tileLeft.TryGetValue(Key(x, y), out left) ? left : ServerTables.Int("RssData", spot[2], "RssNum");
				PBMarchInfo holder;
				if (_tileMarch.TryGetValue(Key(x, y), out holder))
				{
					ServerRole owner = _roles[holder.roleId];
					rss.state = (int)PBRssState.STATE_OCCUPY;
					rss.roleId = owner.RoleId;
					rss.userId = owner.Account.UserId;
					rss.roleName = owner.Info.city_name;
				}
				tiles.Add(rss);
			}
			return tiles;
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
			rss.power = SocialPower(role);
			rss.kills = (int)SocialData(role, (int)AttrIndex.Stat_KILL_POWER);
			if (role.Alliance != null)
			{
				rss.allianceId = role.Alliance.Info.id;
				rss.allianceName = role.Alliance.Info.name;
				rss.allianceTag = role.Alliance.Info.tag;
			}
			return rss;
		}

		/// <summary>
		/// An alliance's stronghold: WorldLandObj names it by the alliance's tag and name at its gift level,
		/// WorldResInfo gives the alliance's own members its buttons.
		/// </summary>
		private static PBRss TowerRss(ServerAlliance alliance)
		{
			PBRss rss = new PBRss();
			rss.point = Point(alliance.Info.towerPoint.x, alliance.Info.towerPoint.y);
			rss.type = (int)PBResType.RES_ALLIANCE_BUILDING;
			rss.level = alliance.Info.gift_level;
			rss.allianceId = alliance.Info.id;
			rss.allianceName = alliance.Info.name;
			rss.allianceTag = alliance.Info.tag;
			return rss;
		}

		private static PBRss CampRss(ServerRole role, PBMarchInfo march)
		{
			PBRss rss = CityRss(role);
			rss.point = Point(march.target.x, march.target.y);
			rss.type = CampType;
			rss.level = 1;
			return rss;
		}

		/// <summary>
		/// The great wonder (id 0) and the landmarks (MinWonder rows, at their coordinates as land points);
		/// made on first use, when the Partner also takes its landmark and its camp.
		/// </summary>
		private Dictionary<int, ServerWonder> Wonders()
		{
			if (_wonders == null)
			{
				_wonders = new Dictionary<int, ServerWonder>();
				ServerWonder great = new ServerWonder();
				great.Rss = new PBRss();
				great.Rss.point = Point(WonderX, WonderY);
				great.Rss.type = WonderType;
				great.Rss.level = 1;
				_wonders.Add(GreatWonder, great);
				foreach (KeyValuePair<int, Dictionary<string, string>> row in ServerTables.Rows("MinWonder"))
				{
					ServerWonder landmark = new ServerWonder();
					landmark.Id = row.Key;
					landmark.Rss = new PBRss();
					landmark.Rss.point = Point(int.Parse(row.Value["Coordinate_X"]), int.Parse(row.Value["Coordinate_Y"]));
					landmark.Rss.type = LandmarkType;
					landmark.Rss.level = 1;
					landmark.Rss.wonderId = row.Key;
					_wonders.Add(row.Key, landmark);
				}
				PartnerHoldsLandmark();
				PartnerCamps();
			}
			return _wonders;
		}

		/// <summary>
		/// Another role of the world (the Partner) holds the last landmark with a guard of 10 of its
		/// battleships, for a fleet to fight for it.
		/// </summary>
		private void PartnerHoldsLandmark()
		{
			ServerRole partner = null;
			foreach (ServerRole role in _roles.Values)
			{
				if (role.Info.city_name == PartnerName)
				{
					partner = role;
				}
			}
			ServerWonder last = null;
			foreach (ServerWonder wonder in _wonders.Values)
			{
				if (last == null || wonder.Id > last.Id)
				{
					last = wonder;
				}
			}
			if (partner == null || last.Id == GreatWonder)
			{
				return;
			}
			PBMarchInfo guard = new PBMarchInfo();
			guard.marchId = _nextMarchId++;
			guard.marchType = (int)WorldMarchEnum.LittleWonder;
			guard.roleId = partner.RoleId;
			guard.origin = Point(partner.Info.point.x, partner.Info.point.y);
			guard.target = Point(last.Rss.point.x, last.Rss.point.y);
			guard.state = MarchGarrison;
			guard.ship.Add(GridShip(FirstShipGrid, 1));
			guard.troop.Add(Troop(FirstShipGrid, 10));
			AddTroops(partner.Troops, 1, -10);
			partner.Marches[guard.marchId] = guard;
			partner.MarchStart[guard.marchId] = DateTime.UtcNow;
			partner.MarchLoads[guard.marchId] = new Dictionary<int, long>();
			last.Guards.Add(guard);
		}

		/// <summary>
		/// The Partner's fleet of 10 of its battleships camps on the land two units north of its city, for
		/// a fleet to attack.
		/// </summary>
		private void PartnerCamps()
		{
			foreach (ServerRole partner in _roles.Values)
			{
				if (partner.Info.city_name != PartnerName)
				{
					continue;
				}
				PBMarchInfo camp = new PBMarchInfo();
				camp.marchId = _nextMarchId++;
				camp.marchType = (int)WorldMarchEnum.OccupyLand;
				camp.roleId = partner.RoleId;
				camp.origin = Point(partner.Info.point.x, partner.Info.point.y);
				camp.target = Point(partner.Info.point.x, partner.Info.point.y + 2);
				camp.state = MarchStationed;
				camp.targetTime = WayTime(camp);
				camp.ship.Add(GridShip(FirstShipGrid, 1));
				camp.troop.Add(Troop(FirstShipGrid, 10));
				AddTroops(partner.Troops, 1, -10);
				partner.Marches[camp.marchId] = camp;
				partner.MarchStart[camp.marchId] = DateTime.UtcNow;
				partner.MarchLoads[camp.marchId] = new Dictionary<int, long>();
			}
		}

		private ServerWonder Wonder(int id)
		{
			ServerWonder wonder;
			Wonders().TryGetValue(id, out wonder);
			return wonder;
		}

		private ServerWonder WonderAt(PBPoint point)
		{
			foreach (ServerWonder wonder in Wonders().Values)
			{
				if (wonder.Rss.point.x == point.x && wonder.Rss.point.y == point.y)
				{
					return wonder;
				}
			}
			return null;
		}

		/// <summary>
		/// The wonder with its holder: the alliance (or role) of the first march that garrisons it.
		/// </summary>
		private PBRss WonderRss(ServerWonder wonder)
		{
			PBRss rss = ProtoBuf.Serializer.DeepClone(wonder.Rss);
			if (wonder.Guards.Count > 0)
			{
				ServerRole holder = _roles[wonder.Guards[0].roleId];
				rss.roleId = holder.RoleId;
				rss.userId = holder.Account.UserId;
				rss.roleName = holder.Info.city_name;
				if (holder.Alliance != null)
				{
					rss.allianceId = holder.Alliance.Info.id;
					rss.allianceName = holder.Alliance.Info.name;
					rss.allianceTag = holder.Alliance.Info.tag;
				}
			}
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
			S2CWarShipFormation formation = null;
			if (msg.formationId > 0)
			{
				// a fleet of the dock: a formation of the role's with ships in it, not out already
				formation = role.Formations.Find(f => f.formationId == msg.formationId);
				if (formation == null || !formation.ship.Exists(s => s.num > 0))
				{
					Error(c, ErrorNoShips, "no ships in formation " + msg.formationId + ": not sent");
					return;
				}
				foreach (PBMarchInfo other in role.Marches.Values)
				{
					if (other.formationId == msg.formationId)
					{
						Error(c, ErrorNotAllowed, "formation " + msg.formationId + " is out with march " + other.marchId + ": not sent");
						return;
					}
				}
			}
			if ((msg.marchType == (int)WorldMarchEnum.PVEAttack || msg.marchType == (int)WorldMarchEnum.PVERally) && ServerTables.Row("PirateData", msg.pirateId) == null)
			{
				Error(c, ErrorNotFound, "no pirate " + msg.pirateId + ": not sent");
				return;
			}
			// its ships by grid (troop: grid → count, ship: grid → ship id, as the screens read them): the formation's or
			// the ones chosen (ship: arg1 grid, arg2 id, arg3 count), within the room of the rally it joins or the city it
			// reinforces; the ones chosen leave the barracks now and what is left of them comes back when it is home (a
			// formation's stay in it)
			PBMarchInfo march = new PBMarchInfo();
			if (formation != null)
			{
				foreach (S2CGridWarShip ship in formation.ship)
				{
					if (ship.num > 0)
					{
						march.troop.Add(Troop(ship.gridId, ship.num));
						march.ship.Add(GridShip(ship.gridId, ship.warShipId));
					}
				}
			}
			foreach (PBArg3 ship in msg.ship)
			{
				if (msg.troop.Count == 0 && ship.arg3 > 0)
				{
					march.troop.Add(Troop(ship.arg1, ship.arg3));
					march.ship.Add(GridShip(ship.arg1, ship.arg2));
				}
			}
			Dictionary<int, int> counts = ShipCounts(formation == null ? ShipsById(march) : new List<PBIntKeyValue>());
			if (!MayJoin(c, msg, MarchTroopCount(march)))
			{
				return;
			}
			foreach (KeyValuePair<int, int> count in counts)
			{
				if (count.Value < 0 || count.Value > TroopCount(role.Troops, count.Key))
				{
					Error(c, ErrorNotEnough, count.Value + " ships " + count.Key + " of " + TroopCount(role.Troops, count.Key) + " in the barracks: not sent");
					return;
				}
			}
			if (msg.marchType == (int)WorldMarchEnum.Scout)
			{
				PBRss scouted = RssAt(msg.target.x, msg.target.y);
				int cost = ServerTables.Int("GameConfig", ScoutConfig, "Arg1") + ServerTables.Int("GameConfig", ScoutConfig, "Arg2") * (scouted != null ? scouted.level : 0);
				if (scouted != null && scouted.type == WonderType)
				{
					cost = ServerTables.Int("GameConfig", ScoutConfig, "Arg3");
				}
				if (role.Info.uranium < cost)
				{
					Error(c, ErrorNotEnough, "not enough uranium to scout: " + role.Info.uranium + " of " + cost + ": not sent");
					return;
				}
				role.Info.uranium -= cost;
				PBLongIntKeyValue uranium = new PBLongIntKeyValue();
				uranium.key = role.Info.uranium;
				c.Send(S2C_ActionEnumEnum.S2C_URANIUM_RESP, uranium, "uranium " + uranium.key + " after scouting for " + cost);
			}
			// the resources it carries (a help to an ally, a store in the stronghold) leave the city now
			foreach (PBNeedResource res in msg.res)
			{
				if (Resource(role, res.resource_id) < res.value)
				{
					Error(c, ErrorNotEnough, "not enough of resource " + res.resource_id + " to carry " + res.value + ": not sent");
					return;
				}
			}
			if (msg.marchType == (int)WorldMarchEnum.CVPResOptTo && !MayStore(c, msg.res))
			{
				return;
			}
			Dictionary<int, long> load = new Dictionary<int, long>();
			foreach (PBNeedResource res in msg.res)
			{
				AddResource(role, res.resource_id, -res.value);
				load[res.resource_id] = res.value;
			}
			foreach (KeyValuePair<int, int> count in counts)
			{
				AddTroops(role.Troops, count.Key, -count.Value);
				SendTroops(role, count.Key);
			}
			march.marchId = _nextMarchId++;
			march.marchType = msg.marchType;
			march.origin = Point(role.Info.point.x, role.Info.point.y);
			march.target = Point(msg.target.x, msg.target.y);
			march.roleId = role.RoleId;
			march.heroName = role.Info.city_name;
			march.originAllianceTag = role.Alliance != null ? role.Alliance.Info.tag : string.Empty;
			march.heroLevel = msg.heroLevel;
			march.formationId = msg.formationId;
			march.pirateId = msg.pirateId;
			march.rallyId = msg.rallyId;
			// a repair's troop: the damaged ships it takes to the stronghold, by ship id (AllianceTowerUI)
			march.troop.AddRange(msg.troop);
			march.targetUserId = msg.targetUserId;
			march.targetRoleId = msg.targetRoleId;
			ServerRole target = RoleAt(msg.target.x, msg.target.y);
			if (target == null && msg.targetRoleId > 0 && Array.IndexOf(AllyTypes, msg.marchType) >= 0)
			{
				// a help sent to an ally goes to its city
				_roles.TryGetValue(msg.targetRoleId, out target);
				if (target != null)
				{
					march.target = Point(target.Info.point.x, target.Info.point.y);
				}
			}
			if (target != null)
			{
				march.targetRoleId = target.RoleId;
				march.targetUserId = target.Account.UserId;
				march.targetRoleName = target.Info.city_name;
			}
			// the tile the march queue names as its target, with its level (MarchQueueMore.SetTargetLabel)
			PBRss targetRss = RssAt(march.target.x, march.target.y);
			if (targetRss != null)
			{
				march.targetRssType = targetRss.type;
				march.targetRssLevel = targetRss.level;
			}
			march.curTime = 0f;
			march.createTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			role.Marches[march.marchId] = march;
			role.MarchLoads[march.marchId] = load;
			role.MarchStart[march.marchId] = DateTime.UtcNow;
			if (Array.IndexOf(RallyTypes, msg.marchType) >= 0)
			{
				// a new rally, named after its first march, waits its rally time and then sets out; its room for
				// the fleets that join it is the RallyCapacity of its war hall's level (HallOfWarUI shows it)
				march.rallyId = march.marchId;
				march.rallyTroopCapacity = ServerTables.Int("HallOfWarUP", role.City.building_info.Find(b => b.type == (int)BuildingType.HallofWar).level, "RallyCapacity");
				march.state = MarchWaiting;
				march.targetTime = Math.Max(1f, msg.rallyTime);
				NextStep(c, march, march.targetTime, () => RallyOut(c, role, march));
			}
			else
			{
				march.state = msg.marchType == (int)WorldMarchEnum.Scout ? MarchScouting : MarchMarching;
				march.targetTime = WayTime(march);
				NextStep(c, march, march.targetTime, () => Arrive(c, role, march));
			}
			AllianceMarch(c, msg, march);
			if (formation != null)
			{
				role.FormationStatesBefore[formation.formationId] = formation.state;
				SendFormationState(c, formation, Array.IndexOf(RallyingTypes, msg.marchType) >= 0 ? WarshipFormationState.WFS_RALLY : WarshipFormationState.WFS_OUTGOING);
			}
			SendMarch(c, march);
		}

		private static void SendFormationState(ServerConnection c, S2CWarShipFormation formation, int state)
		{
			formation.state = state;
			PBIntKeyValue reply = new PBIntKeyValue();
			reply.key = formation.formationId;
			reply.value = state;
			c.Send(S2C_ActionEnumEnum.S2C_FORMATION_UPDATE_STATE, reply, "formation " + reply.key + " state " + reply.value);
		}

		/// <summary>
		/// The alliance's part of a march (ServerWorld.Alliance.cs): reinforcements, rallies, stores.
		/// </summary>
		partial void AllianceMarch(ServerConnection c, C2SMarch msg, PBMarchInfo march);

		/// <summary>So many ships of a grid (a march's troop) or of a ship id (a fight's).</summary>
		private static PBIntKeyValue Troop(int key, int count)
		{
			PBIntKeyValue troop = new PBIntKeyValue();
			troop.key = key;
			troop.value = count;
			return troop;
		}

		/// <summary>A grid of a march's fleet (PBMarchInfo.ship): key the grid, value its ship id.</summary>
		private static PBIntKeyValue GridShip(int gridId, int shipId)
		{
			PBIntKeyValue grid = new PBIntKeyValue();
			grid.key = gridId;
			grid.value = shipId;
			return grid;
		}

		/// <summary>
		/// The time of a march's way from its origin to its target at its speed, which it is given.
		/// </summary>
		private float WayTime(PBMarchInfo march)
		{
			march.speed = MarchSpeed(_roles[march.roleId], march);
			return WayTime(march.origin, march.target, march.speed);
		}

		/// <summary>
		/// As the client times a way (WorldMarchMgr.GetMoveTotalTime2): its whole units (World.TransformLandToUnit)
		/// over the speed.
		/// </summary>
		private static float WayTime(PBPoint from, PBPoint to, float speed)
		{
			int x = to.x * 2 + (to.y & 1) - from.x * 2 - (from.y & 1);
			int y = to.y - from.y;
			return Math.Max(MarchMinSeconds, (int)Math.Sqrt(x * x + y * y) / speed);
		}

		/// <summary>
		/// A march's speed as its screen times it: its formation's carrier's (DockFormationInfo), else its slowest
		/// ship's (WorldSupportArmyUI), times GameConfig 17's Arg2; with no ships a scout's (WorldScoutUI).
		/// </summary>
		private static float MarchSpeed(ServerRole role, PBMarchInfo march)
		{
			S2CWarShipFormation formation = role.Formations.Find(f => f.formationId == march.formationId && f.airCraft > 0);
			S2CAirCraftCarrier carrier = formation != null ? role.Carriers.Find(cv => cv.produceId == formation.airCraft) : null;
			int speed = carrier != null ? CarrierValue(carrier, "Speed") : 0;
			foreach (PBIntKeyValue ship in ShipsById(march))
			{
				int shipSpeed = ServerTables.Int("Ship", ship.key, "Speed");
				if (carrier == null && ship.value > 0 && (speed == 0 || shipSpeed < speed))
				{
					speed = shipSpeed;
				}
			}
			if (speed == 0)
			{
				return ServerTables.Int("GameConfig", MarchSpeedConfig, "Arg1");
			}
			return speed * float.Parse(ServerTables.Row("GameConfig", MarchSpeedConfig)["Arg2"], System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The rally's time is up: it sets out for its target with the fleets that joined it.
		/// </summary>
		private void RallyOut(ServerConnection c, ServerRole role, PBMarchInfo march)
		{
			march.state = MarchRallyMarch;
			march.curTime = 0f;
			march.targetTime = WayTime(march);
			role.MarchStart[march.marchId] = DateTime.UtcNow;
			NextStep(c, march, march.targetTime, () => Arrive(c, role, march));
			SendMarch(c, march);
		}

		/// <summary>
		/// The march is at its target and does what its type does; those that stay (gathering, camps,
		/// garrisons) stay until called home or done, the others turn home at once.
		/// </summary>
		private void Arrive(ServerConnection c, ServerRole role, PBMarchInfo march)
		{
			march.curTime = march.targetTime;
			ServerWonder wonder = WonderAt(march.target);
			ServerRole target = RoleAt(march.target.x, march.target.y);
			switch ((WorldMarchEnum)march.marchType)
			{
				case WorldMarchEnum.Scout:
					ScoutReport(c, role, march, target, wonder);
					break;
				case WorldMarchEnum.AttackRes:
				case WorldMarchEnum.AttackLand:
					// another's fleet gathering or camped there is fought; a winner gathers what it came for
					if (HolderBattle(c, role, march) && march.marchType == (int)WorldMarchEnum.AttackRes && Gather(c, role, march))
					{
						return;
					}
					break;
				case WorldMarchEnum.OccupyRes:
					if (Gather(c, role, march))
					{
						return;
					}
					break;
				case WorldMarchEnum.OccupyLand:
					if (RssAt(march.target.x, march.target.y) == null)
					{
						Stay(c, march, MarchStationed);
						return;
					}
					break;
				case WorldMarchEnum.PVEAttack:
				case WorldMarchEnum.PVERally:
					PirateBattle(c, role, march);
					break;
				case WorldMarchEnum.Reinforce:
				case WorldMarchEnum.CityRallyJoin:
				case WorldMarchEnum.PVERallyJoin:
					if (target != null && target != role)
					{
						// it stays with the ally, or waits with the rally it joined
						Stay(c, march, march.marchType == (int)WorldMarchEnum.Reinforce ? MarchGarrison : MarchWaiting);
						ArriveAtAlly(c, march, target);
						return;
					}
					break;
				case WorldMarchEnum.ResourceHelp:
					if (target != null)
					{
						Deliver(role, march, target);
					}
					break;
				case WorldMarchEnum.CVPResOptTo:
					// its resources stay in the stronghold's store (ServerWorld.Alliance.cs), and it garrisons
					// there with them until the store ends
					if (role.Alliance != null && role.Alliance.Stores.Exists(s => s.marchId == march.marchId))
					{
						role.MarchLoads[march.marchId].Clear();
						Stay(c, march, MarchGarrison);
						return;
					}
					break;
				case WorldMarchEnum.AllianceTowerRepair:
					Repair(role, march);
					// repaired at the stronghold (AllianceTowerUI's repair state, which Return tells from a call back on the way), it turns home
					Stay(c, march, (int)MarchState.MARCH_BATTLE);
					break;
				default:
					if (wonder != null)
					{
						WonderBattle(c, role, march, wonder);
					}
					else if (target != null && target != role)
					{
						CityBattle(role, march, target);
					}
					break;
			}
			// a rally's joined fleets, of every role, come home with it (also when it holds a wonder)
			foreach (PBMarchInfo joined in Joined(march))
			{
				Return(c, joined, WayBack(_roles[joined.roleId], joined));
			}
			if (wonder == null || !wonder.Guards.Contains(march))
			{
				Return(c, march, WayTime(march));
			}
		}

		/// <summary>
		/// A repair at the stronghold: the damaged ships it took leave the damaged list (S2C_WOUND), repaired, as many as
		/// the alliance's gift level's room (GiftLv AllianceRepair, AllianceTowerUI's RepairNumLab); its troop is what it
		/// repaired, which joins the barracks when it is home (the rest stays damaged).
		/// </summary>
		private void Repair(ServerRole role, PBMarchInfo march)
		{
			int room = role.Alliance != null ? ServerTables.Int("GiftLv", role.Alliance.Info.gift_level, "AllianceRepair") : 0;
			foreach (PBIntKeyValue ship in march.troop)
			{
				ship.value = Math.Min(Math.Min(ship.value, TroopCount(role.Wound, ship.key)), room);
				room -= ship.value;
				AddTroops(role.Wound, ship.key, -ship.value);
			}
			role.Wound.troops.RemoveAll(t => t.count == 0);
			SocialSend(role, S2C_ActionEnumEnum.S2C_WOUND, role.Wound, role.Wound.troopsNum + " damaged ships after the stronghold's repair");
		}

		/// <summary>
		/// The fleets of every role that joined a rally and are not on their way home (none for a march
		/// that leads no rally).
		/// </summary>
		private List<PBMarchInfo> Joined(PBMarchInfo rally)
		{
			List<PBMarchInfo> joined = new List<PBMarchInfo>();
			foreach (ServerRole role in _roles.Values)
			{
				foreach (PBMarchInfo march in role.Marches.Values)
				{
					if (march != rally && rally.rallyId == rally.marchId && march.rallyId == rally.rallyId && march.state != MarchReturning)
					{
						joined.Add(march);
					}
				}
			}
			return joined;
		}

		/// <summary>
		/// Arrivals at an ally's city (ServerWorld.Alliance.cs may take them on).
		/// </summary>
		partial void ArriveAtAlly(ServerConnection c, PBMarchInfo march, ServerRole ally);

		private void Stay(ServerConnection c, PBMarchInfo march, int state)
		{
			march.state = state;
			SendMarch(c, march);
		}

		/// <summary>
		/// Gathering a resource tile nobody else holds: all that is left, at the GatherSpeed of its
		/// RssData row (a second); then the march goes home with it and a new deposit fills the tile.
		/// </summary>
		private bool Gather(ServerConnection c, ServerRole role, PBMarchInfo march)
		{
			PBRss tile = RssAt(march.target.x, march.target.y);
			if (tile == null || tile.type < (int)RssType.RES || tile.type > (int)RssType.GOLD || tile.state == (int)PBRssState.STATE_OCCUPY)
			{
				return false;
			}
			long key = Key(tile.point.x, tile.point.y);
			int row = TileRow(tile);
			long amount = (long)tile.leftCount;
			float seconds = Math.Max(1f, amount / (float)ServerTables.Int("RssData", row, "GatherSpeed"));
			_tileMarch[key] = march;
			march.state = march.marchType == (int)WorldMarchEnum.OccupyRes ? MarchStationed : MarchCamped;
			march.getCount = amount;
			march.curTime = 0f;
			march.targetTime = seconds;
			role.MarchStart[march.marchId] = DateTime.UtcNow;
			NextStep(c, march, seconds, () =>
			{
				_tileMarch.Remove(key);
				_tileLeft.Remove(key);
				role.MarchLoads[march.marchId][TileResources[tile.type - (int)RssType.RES]] = amount;
				GatherReport(c, role, march, tile, amount);
				Return(c, march, WayTime(march));
			});
			SendMarch(c, march);
			return true;
		}

		private static int TileRow(PBRss tile)
		{
			foreach (KeyValuePair<int, Dictionary<string, string>> row in ServerTables.Rows("RssData"))
			{
				if (row.Value["WorldBuildingType"] == tile.type.ToString() && row.Value["WorldBuilding_Lv"] == tile.level.ToString())
				{
					return row.Key;
				}
			}
			return 0;
		}

		/// <summary>
		/// A help's resources go to the ally.
		/// </summary>
		private void Deliver(ServerRole role, PBMarchInfo march, ServerRole ally)
		{
			foreach (KeyValuePair<int, long> res in role.MarchLoads[march.marchId])
			{
				AddResource(ally, res.Key, res.Value);
			}
			role.MarchLoads[march.marchId].Clear();
		}

		private void RallyCancel(ServerConnection c, PBInt msg)
		{
			// the role's rally (or its fleet waiting with one) turns home with the fleets of every role that
			// joined it, and the rally is gone from the war hall
			PBMarchInfo rally;
			if (!c.Role.Marches.TryGetValue(msg.value, out rally) || rally.rallyId <= 0 || rally.state == MarchReturning)
			{
				Error(c, ErrorNotFound, "no rally " + msg.value + " of this role");
				return;
			}
			foreach (PBMarchInfo joined in Joined(rally))
			{
				Return(c, joined, WayBack(_roles[joined.roleId], joined));
			}
			Return(c, rally, WayBack(c.Role, rally));
			if (c.Role.Alliance != null)
			{
				c.Role.Alliance.Rallies.RemoveAll(r => r.rallyId == msg.value);
			}
		}

		/// <summary>
		/// How long a march takes home from where it is: back as far as it went, at once from a rally
		/// still gathering in the city, the whole way from its target.
		/// </summary>
		private float WayBack(ServerRole role, PBMarchInfo march)
		{
			if (march.state == MarchMarching || march.state == MarchScouting || march.state == MarchRallyMarch)
			{
				return Elapsed(role, march);
			}
			if (march.state == MarchWaiting && march.rallyId == march.marchId)
			{
				return 0f;
			}
			return WayTime(march);
		}

		private void GetRallyTroops(ServerConnection c, PBInt msg)
		{
			List<PBMarchInfo> rally = RallyMarches(c, msg.value);
			if (rally.Count == 0)
			{
				Error(c, ErrorNotFound, "no rally " + msg.value);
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
		/// The marches of a rally: the war hall's of the role's alliance (its leader's first, then those of every
		/// role that joined it), or else the role's own.
		/// </summary>
		private static List<PBMarchInfo> RallyMarches(ServerConnection c, int rallyId)
		{
			List<PBMarchInfo> marches = new List<PBMarchInfo>();
			if (c.Role.Alliance != null)
			{
				marches.AddRange(c.Role.Alliance.Rallies.FindAll(r => r.rallyId == rallyId));
			}
			if (marches.Count > 0)
			{
				return marches;
			}
			foreach (PBMarchInfo march in c.Role.Marches.Values)
			{
				if (march.rallyId == rallyId)
				{
					marches.Add(march);
				}
			}
			return marches;
		}

		private void MarchGoHome(ServerConnection c, PBInt msg)
		{
			PBMarchInfo march = OwnMarch(c, msg.value);
			if (march == null)
			{
				return;
			}
			if (march.state == MarchReturning)
			{
				Error(c, ErrorNotAllowed, "march " + march.marchId + " is on its way home already");
				return;
			}
			LeaveTile(c.Role, march);
			Unguard(march);
			AllianceMarchHome(c, march);
			Return(c, march, WayBack(c.Role, march));
		}

		/// <summary>
		/// A march gathering leaves its tile with what it gathered so far.
		/// </summary>
		private void LeaveTile(ServerRole role, PBMarchInfo march)
		{
			long key = Key(march.target.x, march.target.y);
			PBMarchInfo gathering;
			if (!_tileMarch.TryGetValue(key, out gathering) || gathering != march)
			{
				return;
			}
			PBRss tile = RssAt(march.target.x, march.target.y);
			float part = Elapsed(role, march) / march.targetTime;
			long amount = (long)(tile.leftCount * part);
			_tileMarch.Remove(key);
			_tileLeft[key] = (long)tile.leftCount - amount;
			role.MarchLoads[march.marchId][TileResources[tile.type - (int)RssType.RES]] = amount;
		}

		/// <summary>
		/// Another role's fleet that holds the march's target (gathering there or camped), if any.
		/// </summary>
		private PBMarchInfo Holder(ServerRole role, PBPoint point)
		{
			foreach (ServerRole other in _roles.Values)
			{
				if (other == role)
				{
					continue;
				}
				foreach (PBMarchInfo march in other.Marches.Values)
				{
					if ((march.state == MarchCamped || march.state == MarchStationed) && march.target.x == point.x && march.target.y == point.y)
					{
						return march;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The march fights the fleet that holds its target: a beaten holder goes home. True when the
		/// target is free after it.
		/// </summary>
		private bool HolderBattle(ServerConnection c, ServerRole role, PBMarchInfo march)
		{
			PBMarchInfo holder = Holder(role, march.target);
			if (holder == null)
			{
				return true;
			}
			ServerRole owner = _roles[holder.roleId];
			bool won;
			Battle(FleetSide(role, march, march.origin), FleetSide(owner, holder, march.target), out won);
			if (won)
			{
				LeaveTile(owner, holder);
				Return(c, holder, WayBack(owner, holder));
			}
			return won;
		}

		private void MarchRecall(ServerConnection c, C2SMarchRecall msg)
		{
			PBMarchInfo march = OwnMarch(c, msg.marchId);
			if (march == null)
			{
				return;
			}
			if (march.state != MarchMarching && march.state != MarchScouting)
			{
				Error(c, ErrorNotAllowed, "march " + march.marchId + " is not on its way out: no recall");
				return;
			}
			if (!SpendItem(c, RecallItem))
			{
				return;
			}
			// it turns where it is now
			march.pixelX = msg.pixelX;
			march.pixelY = msg.pixelY;
			march.target = Point(msg.curX, msg.curY);
			Return(c, march, Elapsed(c.Role, march));
		}

		private void MarchSpeedUp(ServerConnection c, PBIntKeyValue msg)
		{
			// key = item id, value = march id: the rest of the way takes Arg1 percent less time
			PBMarchInfo march = OwnMarch(c, msg.value);
			if (march == null)
			{
				return;
			}
			if (march.state != MarchMarching && march.state != MarchScouting && march.state != MarchReturning && march.state != MarchRallyMarch)
			{
				Error(c, ErrorNotAllowed, "march " + march.marchId + " in state " + march.state + " is not moving");
				return;
			}
			if (!SpeedUpItems().Contains(msg.key))
			{
				Error(c, ErrorNoSpeedUp, "item " + msg.key + " does not speed up marches");
				return;
			}
			if (!SpendItem(c, msg.key))
			{
				return;
			}
			int percent = ServerTables.Int("Item", msg.key, "Arg1");
			march.curTime = Elapsed(c.Role, march);
			float left = (march.targetTime - march.curTime) * (100 - percent) / 100f;
			march.targetTime = march.curTime + left;
			// the leg's start moves so that the time passed stays the same
			c.Role.MarchStart[march.marchId] = DateTime.UtcNow.AddSeconds(-march.curTime / _server.Clock);
			Action next = march.state == MarchReturning ? (Action)(() => Home(c, c.Role, march)) : () => Arrive(c, c.Role, march);
			NextStep(c, march, left, next);
			SendMarch(c, march);
		}

		/// <summary>
		/// The items of the speed-up box the screens offer (ItemBox 7: item ids when BoxRule is 1, else item types: ItemCommon.InitItem).
		/// </summary>
		private static List<int> SpeedUpItems()
		{
			List<int> items = new List<int>();
			Dictionary<string, string> box = ServerTables.Row("ItemBox", SpeedUpBox);
			if (box == null)
			{
				return items;
			}
			foreach (string value in box["TypeOrID"].Split(','))
			{
				int id = int.Parse(value);
				if (box["BoxRule"] == "1")
				{
					items.Add(id);
					continue;
				}
				foreach (KeyValuePair<int, Dictionary<string, string>> item in ServerTables.Rows("Item"))
				{
					if (item.Value["ItemType"] == value)
					{
						items.Add(item.Key);
					}
				}
			}
			return items;
		}

		/// <summary>
		/// One of the role's items for the action (ServerWorld.Items.cs keeps them), or, when it has none, the item's Cost
		/// in gold that ItemSingle's buy mode shows: refused when the gold is short.
		/// </summary>
		private bool SpendItem(ServerConnection c, int itemId)
		{
			if (ItemCount(c.Role, itemId) <= 0)
			{
				return PayGold(c, ServerTables.Int("Item", itemId, "Cost"));
			}
			AddItem(c, itemId, -1);
			return true;
		}

		private void SetMarchIcon(ServerConnection c, PBStringKeyValue msg)
		{
			int marchId;
			PBMarchInfo march = int.TryParse(msg.key, out marchId) ? OwnMarch(c, marchId) : null;
			if (march == null)
			{
				return;
			}
			int icon;
			if (!int.TryParse(msg.value, out icon) || ServerTables.Row("MarchIcon", icon) == null)
			{
				Error(c, ErrorNotFound, "no march icon " + msg.value);
				return;
			}
			march.icon = msg.value;
			SendMarch(c, march);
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
				Error(c, ErrorNotFound, "no march " + marchId + " of this role");
				return null;
			}
			return march;
		}

		private void Return(ServerConnection c, PBMarchInfo march, float seconds)
		{
			ServerRole role = _roles[march.roleId];
			if (march.marchType == (int)WorldMarchEnum.AllianceTowerRepair && march.state == MarchMarching)
			{
				// called back before the stronghold: nothing repaired, its ships stay damaged
				march.troop.Clear();
			}
			march.state = MarchReturning;
			march.curTime = 0f;
			march.targetTime = Math.Max(1f, seconds);
			role.MarchStart[march.marchId] = DateTime.UtcNow;
			SendMarch(c, march);
			NextStep(c, march, march.targetTime, () => Home(c, role, march));
		}

		/// <summary>
		/// Runs the march's next step after so many seconds of the marches' clock, in place of the one it had; on a
		/// faster clock a step still lasts its first second, so that the screens see it (a tile nearby is a second or
		/// two away, the wonder more than a minute: no one clock serves both).
		/// </summary>
		private void NextStep(ServerConnection c, PBMarchInfo march, float seconds, Action step)
		{
			ServerRole role = _roles[march.roleId];
			Timer timer;
			if (role.MarchTimers.TryGetValue(march.marchId, out timer))
			{
				timer.Dispose();
			}
			timer = null;
			timer = new Timer(state =>
			{
				lock (_lock)
				{
					Timer current;
					if (role.MarchTimers.TryGetValue(march.marchId, out current) && current == timer && role.Marches.ContainsKey(march.marchId))
					{
						Run(c, "march " + march.marchId, step);
					}
				}
			}, null, Timeout.Infinite, Timeout.Infinite);
			role.MarchTimers[march.marchId] = timer;
			timer.Change(Math.Max(0, (int)(Math.Max(seconds / _server.Clock, Math.Min(seconds, MarchMinSeconds)) * 1000)), Timeout.Infinite);
		}

		/// <summary>
		/// A timed step; a fault in it is logged rather than let loose on the timer's thread.
		/// </summary>
		private static void Run(ServerConnection c, string what, Action step)
		{
			try
			{
				step();
			}
			catch (Exception e)
			{
				GameServer.Log(c, what + " failed: " + e);
			}
		}

		/// <summary>
		/// When the way back is done the march is home with what it carries: the role no longer has
		/// it, and the client is told.
		/// </summary>
		private void Home(ServerConnection c, ServerRole role, PBMarchInfo march)
		{
			if (!role.Marches.Remove(march.marchId))
			{
				return;
			}
			role.MarchStart.Remove(march.marchId);
			role.MarchTimers[march.marchId].Dispose();
			role.MarchTimers.Remove(march.marchId);
			foreach (KeyValuePair<int, long> res in role.MarchLoads[march.marchId])
			{
				AddResource(role, res.Key, res.Value);
			}
			role.MarchLoads.Remove(march.marchId);
			// what is left of its ships is back in the barracks (a repair's: the ships it repaired), or in its formation
			S2CWarShipFormation formation = march.formationId > 0 ? role.Formations.Find(f => f.formationId == march.formationId) : null;
			if (formation == null)
			{
				foreach (KeyValuePair<int, int> ships in ShipCounts(ShipsById(march)))
				{
					AddTroops(role.Troops, ships.Key, ships.Value);
					SendTroops(role, ships.Key);
				}
			}
			// it no longer stands in an ally's embassy or the war hall
			foreach (ServerRole ally in _roles.Values)
			{
				ally.Reinforces.Remove(march);
			}
			if (role.Alliance != null)
			{
				role.Alliance.Rallies.Remove(march);
				if (role.Partner && march.rallyId == march.marchId)
				{
					// a partner's rally home: it lists a new one (ServerWorld.Alliance.cs)
					PartnerActivity(role.Alliance);
				}
			}
			march.state = MarchHomeState;
			march.curTime = march.targetTime;
			int before;
			if (role.FormationStatesBefore.TryGetValue(march.formationId, out before))
			{
				role.FormationStatesBefore.Remove(march.formationId);
				FleetHome(c, role, formation, march);
				SendFormationState(c, formation, before);
			}
			SendMarch(c, march);
		}

		/// <summary>
		/// A formation home holds what is left of its fleet: the ships its march lost are gone from its grids, and the
		/// dock is told of the loss (mark 1), the role data of its ships (SendTroops) too.
		/// </summary>
		private void FleetHome(ServerConnection c, ServerRole role, S2CWarShipFormation formation, PBMarchInfo march)
		{
			bool lost = false;
			foreach (PBIntKeyValue troop in march.troop)
			{
				S2CGridWarShip grid = Grid(formation, troop.key);
				lost |= troop.value < grid.num;
				grid.num = troop.value;
			}
			if (lost)
			{
				formation.mark = 1;
				SendFormation(c, formation);
				formation.mark = 0;
				foreach (PBIntKeyValue ship in march.ship)
				{
					SendTroops(role, ship.value);
				}
			}
		}

		/// <summary>
		/// A march's ships by ship id: its troop is by grid, the grid's ship id its ship's (a repair's, of no grid, by ship
		/// id already).
		/// </summary>
		private static List<PBIntKeyValue> ShipsById(PBMarchInfo march)
		{
			List<PBIntKeyValue> ships = new List<PBIntKeyValue>();
			foreach (PBIntKeyValue troop in march.troop)
			{
				PBIntKeyValue grid = march.ship.Find(s => s.key == troop.key);
				ships.Add(Troop(grid != null ? grid.value : troop.key, troop.value));
			}
			return ships;
		}

		/// <summary>
		/// Ships by id (a fleet may hold one kind in several grids).
		/// </summary>
		private static Dictionary<int, int> ShipCounts(List<PBIntKeyValue> ships)
		{
			Dictionary<int, int> counts = new Dictionary<int, int>();
			foreach (PBIntKeyValue ship in ships)
			{
				int count;
				counts.TryGetValue(ship.key, out count);
				counts[ship.key] = count + ship.value;
			}
			return counts;
		}

		private float Elapsed(ServerRole role, PBMarchInfo march)
		{
			float seconds = (float)(DateTime.UtcNow - role.MarchStart[march.marchId]).TotalSeconds * _server.Clock;
			return Math.Min(seconds, march.targetTime);
		}

		/// <summary>
		/// The march's role is told of it when on line, whoever's request or timer moved it (a rally it joined).
		/// </summary>
		private void SendMarch(ServerConnection c, PBMarchInfo march)
		{
			SocialSend(_roles[march.roleId], S2C_ActionEnumEnum.S2C_PLAYER_MARCHE_CHANGE, march, "march " + march.marchId + " type " + march.marchType + " to " + march.target.x + "," + march.target.y + " state " + march.state + " " + march.curTime + "/" + march.targetTime + " s");
		}

		#endregion

		#region resources

		/// <summary>
		/// A role's resource by its PBNeedResource id: 1 gold, 2 uranium, 3 electric, 4 oil.
		/// </summary>
		private static long Resource(ServerRole role, int resourceId)
		{
			switch (resourceId)
			{
				case 1:
					return role.Info.gold;
				case 2:
					return role.Info.uranium;
				case 3:
					return role.Info.electric;
				default:
					return role.Info.oil;
			}
		}

		/// <summary>
		/// Adds (or takes, when negative) a resource and tells the role when it is on line.
		/// </summary>
		private void AddResource(ServerRole role, int resourceId, long amount)
		{
			PBLongIntKeyValue update = new PBLongIntKeyValue();
			switch (resourceId)
			{
				case 1:
					role.Info.gold += amount;
					PBLong gold = new PBLong();
					gold.value = role.Info.gold;
					SocialSend(role, S2C_ActionEnumEnum.S2C_GOLD_RESP, gold, "gold " + gold.value);
					return;
				case 2:
					role.Info.uranium += amount;
					update.key = role.Info.uranium;
					SocialSend(role, S2C_ActionEnumEnum.S2C_URANIUM_RESP, update, "uranium " + update.key);
					return;
				case 3:
					role.Info.electric += amount;
					update.key = role.Info.electric;
					SocialSend(role, S2C_ActionEnumEnum.S2C_ELECTRIC_RESP, update, "electric " + update.key);
					return;
				default:
					role.Info.oil += amount;
					update.key = role.Info.oil;
					SocialSend(role, S2C_ActionEnumEnum.S2C_OIL_RESP, update, "oil " + update.key);
					return;
			}
		}

		#endregion

		#region battles and reports

		/// <summary>
		/// One side of a fight: its role (none for a pirate) and where it stands, its ship groups by ship id
		/// (whose counts the fight lowers to what is left: its marches' troop by grid behind them, or a city's
		/// barracks), its fleet's carrier and its helpers (the allies' fleets that fight with it, a side of
		/// each role); the groups that fight (its own, then its helpers'), the health of each in the fight,
		/// the ships it had and those sunk by id, and its team in the fight's record.
		/// </summary>
		private class BattleSide
		{
			public ServerRole Role;
			public int PirateId;
			public PBPoint At;
			public List<PBIntKeyValue> Ships;
			public List<PBIntKeyValue> Troop = new List<PBIntKeyValue>();
			public bool City;
			public S2CAirCraftCarrier Carrier;
			public List<BattleSide> Helpers = new List<BattleSide>();
			public List<PBIntKeyValue> Groups;
			public long[] Hp;
			public long CarrierHp;
			public Dictionary<int, int> Total;
			public Dictionary<int, int> Sunk = new Dictionary<int, int>();
			// the side (or helper) of each group, and the enemy's ships by id that its own groups sank
			public List<BattleSide> Owners;
			public Dictionary<int, int> Sank = new Dictionary<int, int>();
			public S2CFightTeam Team = new S2CFightTeam();
		}

		// where the replay (BattleSceneCtl) places a side's carrier and its first ship group
		private const int CarrierPos = 0;
		private const int FirstGroupPos = 4;

		private static BattleSide Side(ServerRole role, int pirateId, PBPoint at, List<PBIntKeyValue> ships)
		{
			BattleSide side = new BattleSide();
			side.Role = role;
			side.PirateId = pirateId;
			side.At = at;
			side.Ships = ships;
			side.Team.prieId = pirateId;
			if (role != null)
			{
				side.Team.roleId.Add(role.RoleId);
				side.Team.level = role.Info.level;
			}
			return side;
		}

		/// <summary>
		/// A fleet's side: its march's ships and its formation's carrier, if it has one; a rally's helped by
		/// the fleets waiting with it.
		/// </summary>
		private BattleSide FleetSide(ServerRole role, PBMarchInfo march, PBPoint at)
		{
			BattleSide side = Side(role, 0, at, new List<PBIntKeyValue>());
			Muster(side, march);
			S2CWarShipFormation formation = role.Formations.Find(f => f.formationId == march.formationId && f.airCraft > 0);
			side.Carrier = formation != null ? role.Carriers.Find(cv => cv.produceId == formation.airCraft) : null;
			foreach (PBMarchInfo joined in Joined(march))
			{
				if (joined.state == MarchWaiting)
				{
					Help(side, joined);
				}
			}
			return side;
		}

		/// <summary>
		/// A city's side: the ships in its barracks, helped by the allies' fleets stationed there.
		/// </summary>
		private BattleSide CitySide(ServerRole role, PBPoint at)
		{
			BattleSide side = Side(role, 0, at, Defence(role));
			side.City = true;
			foreach (PBMarchInfo reinforce in role.Reinforces)
			{
				if (reinforce.state != MarchMarching && reinforce.state != MarchReturning)
				{
					Help(side, reinforce);
				}
			}
			return side;
		}

		/// <summary>
		/// Another fleet fights with a side: its march's ships join those of its role's helper, and its role the side's team.
		/// </summary>
		private void Help(BattleSide side, PBMarchInfo march)
		{
			ServerRole role = _roles[march.roleId];
			BattleSide helper = side.Helpers.Find(h => h.Role == role);
			if (helper == null)
			{
				helper = Side(role, 0, side.At, new List<PBIntKeyValue>());
				side.Helpers.Add(helper);
				side.Team.roleId.Add(role.RoleId);
			}
			Muster(helper, march);
		}

		/// <summary>A march's ships join a side's groups, by ship id, its troop behind them.</summary>
		private static void Muster(BattleSide side, PBMarchInfo march)
		{
			side.Ships.AddRange(ShipsById(march));
			side.Troop.AddRange(march.troop);
		}

		/// <summary>
		/// A pirate's side: CV_Command ships of the class of Cell5, as PirateMgr reads its PirateData row.
		/// </summary>
		private static BattleSide PirateSide(int pirateId, Dictionary<string, string> pirate, PBPoint at)
		{
			List<PBIntKeyValue> ships = new List<PBIntKeyValue>();
			ships.Add(Troop(int.Parse(pirate["Cell5"]), int.Parse(pirate["CV_Command"])));
			return Side(null, pirateId, at, ships);
		}

		/// <summary>
		/// A fight between two sides (Fight), recorded for its replay: each side with a role, and
		/// each helper, bears its losses (FightLosses) and gets its report mail with the fight's id, which
		/// this returns (the attacker's, or a pirate's target's).
		/// </summary>
		private int Battle(BattleSide attack, BattleSide defend, out bool won)
		{
			S2CFightResult fight = new S2CFightResult();
			fight.attaker = attack.Team;
			fight.defender = defend.Team;
			won = Fight(fight, attack, defend);
			fight.result = new PBFightResult();
			fight.result.result = won;
			FightLosses(attack, won);
			FightLosses(defend, !won);

			S2CFightMail report = new S2CFightMail();
			report.attacker = Team(attack);
			report.defenser = Team(defend);
			List<BattleSide> helpers = new List<BattleSide>(attack.Helpers);
			helpers.AddRange(defend.Helpers);
			foreach (BattleSide helper in helpers)
			{
				if (helper.Role != attack.Role && helper.Role != defend.Role)
				{
					SendFightReport(helper.Role.RoleId, fight, ProtoBuf.Serializer.DeepClone(report));
				}
			}
			int fightId = 0;
			if (defend.Role != null && defend.Role != attack.Role)
			{
				fightId = SendFightReport(defend.Role.RoleId, fight, ProtoBuf.Serializer.DeepClone(report)).accessory.fightMail.fightId;
			}
			if (attack.Role != null)
			{
				fightId = SendFightReport(attack.Role.RoleId, fight, report).accessory.fightMail.fightId;
			}
			return fightId;
		}

		/// <summary>
		/// The fight by one rule, round by round: each ship group of each side fires its ships' Attack
		/// (their Ship row) for as many ships as it had when the round began; the hits go to the other
		/// side's carrier while it has health, then to its groups in turn, each losing a ship for every
		/// Health spent. It goes on while both sides have ships and hit; the attacker wins when it has
		/// ships left and the defender none. The script holds the hits as the replay plays them
		/// (BattleSceneCtl: the carrier at pos 0, the groups from pos 4; a hit of type 1 on attribute 10,
		/// the ships it sank its numChange).
		/// </summary>
		private static bool Fight(S2CFightResult fight, BattleSide attack, BattleSide defend)
		{
			BattleSide[] sides = { attack, defend };
			foreach (BattleSide side in sides)
			{
				side.Total = ShipCounts(side.Ships);
				side.Groups = new List<PBIntKeyValue>(side.Ships);
				side.Owners = side.Ships.ConvertAll(ships => side);
				foreach (BattleSide helper in side.Helpers)
				{
					helper.Total = ShipCounts(helper.Ships);
					side.Groups.AddRange(helper.Ships);
					side.Owners.AddRange(helper.Ships.ConvertAll(ships => helper));
				}
				side.Hp = new long[side.Groups.Count];
				if (side.Carrier != null)
				{
					side.CarrierHp = side.Carrier.currentHp;
					side.Team.hp = CarrierMaxHp(side.Carrier);
					side.Team.currentHp = side.CarrierHp;
					side.Team.member.Add(Member(side.Carrier.infoId, CarrierPos, 0, side.Carrier.level));
				}
				for (int g = 0; g < side.Groups.Count; g++)
				{
					side.Hp[g] = (long)side.Groups[g].value * ServerTables.Int("Ship", side.Groups[g].key, "Health");
					side.Team.member.Add(Member(side.Groups[g].key, FirstGroupPos + g, side.Groups[g].value, 1));
				}
			}
			while (Afloat(attack) > 0 && Afloat(defend) > 0)
			{
				int[][] firing = { AfloatByGroup(attack), AfloatByGroup(defend) };
				S2CFightScript round = new S2CFightScript();
				round.round = fight.script.Count + 1;
				for (int s = 0; s < sides.Length; s++)
				{
					for (int g = 0; g < firing[s].Length; g++)
					{
						S2COneFightScript one = new S2COneFightScript();
						one.attaker = Change(s == 0, FirstGroupPos + g);
						Hit(one, sides[1 - s], s == 1, (long)firing[s][g] * ServerTables.Int("Ship", sides[s].Groups[g].key, "Attack"), sides[s].Owners[g]);
						if (one.defender.Count > 0)
						{
							round.oneScript.Add(one);
						}
					}
				}
				if (round.oneScript.Count == 0)
				{
					break;
				}
				fight.script.Add(round);
			}
			foreach (BattleSide side in sides)
			{
				int[] left = AfloatByGroup(side);
				for (int g = 0; g < side.Groups.Count; g++)
				{
					side.Groups[g].value = left[g];
				}
				CountSunk(side);
				side.Helpers.ForEach(CountSunk);
			}
			return Afloat(attack) > 0 && Afloat(defend) == 0;
		}

		/// <summary>
		/// The ships of a side's own (or a helper's) sunk by id: those it had less those afloat.
		/// </summary>
		private static void CountSunk(BattleSide side)
		{
			Dictionary<int, int> left = ShipCounts(side.Ships);
			foreach (KeyValuePair<int, int> ships in side.Total)
			{
				side.Sunk[ships.Key] = ships.Value - left[ships.Key];
			}
		}

		/// <summary>
		/// One group's fire at a side: its carrier first, then its groups in turn; the ships it sinks count for the
		/// side (or helper) whose group fired.
		/// </summary>
		private static void Hit(S2COneFightScript one, BattleSide target, bool isAttacker, long damage, BattleSide shooter)
		{
			if (target.CarrierHp > 0 && damage > 0)
			{
				long taken = Math.Min(damage, target.CarrierHp);
				target.CarrierHp -= taken;
				damage -= taken;
				one.defender.Add(Hurt(isAttacker, CarrierPos, taken, 0));
			}
			for (int g = 0; g < target.Groups.Count && damage > 0; g++)
			{
				if (target.Hp[g] > 0)
				{
					int before = Afloat(target, g);
					long taken = Math.Min(damage, target.Hp[g]);
					target.Hp[g] -= taken;
					damage -= taken;
					int sunk = before - Afloat(target, g);
					int sank;
					shooter.Sank.TryGetValue(target.Groups[g].key, out sank);
					shooter.Sank[target.Groups[g].key] = sank + sunk;
					one.defender.Add(Hurt(isAttacker, FirstGroupPos + g, taken, sunk));
				}
			}
		}

		/// <summary>
		/// The ships of a side's group still afloat: one for each Health (or part of it) left.
		/// </summary>
		private static int Afloat(BattleSide side, int g)
		{
			long health = ServerTables.Int("Ship", side.Groups[g].key, "Health");
			return side.Hp[g] > 0 ? (int)((side.Hp[g] + health - 1) / health) : 0;
		}

		private static int[] AfloatByGroup(BattleSide side)
		{
			int[] afloat = new int[side.Groups.Count];
			for (int g = 0; g < afloat.Length; g++)
			{
				afloat[g] = Afloat(side, g);
			}
			return afloat;
		}

		private static int Afloat(BattleSide side)
		{
			int ships = 0;
			foreach (int afloat in AfloatByGroup(side))
			{
				ships += afloat;
			}
			return ships;
		}

		private static S2CFightMember Member(int troopId, int pos, int num, int level)
		{
			S2CFightMember member = new S2CFightMember();
			member.troopId = troopId;
			member.pos = pos;
			member.num = num;
			member.level = level;
			return member;
		}

		private static S2CFightMemberChange Change(bool isAttacker, int pos)
		{
			S2CFightMemberChange change = new S2CFightMemberChange();
			change.isAttacker = isAttacker;
			change.pos = pos;
			return change;
		}

		/// <summary>
		/// A member hit: its health down by the damage (type 1 on attribute 10) and its ships by those sunk.
		/// </summary>
		private static S2CFightMemberChange Hurt(bool isAttacker, int pos, long damage, int sunk)
		{
			S2CFightMemberChange change = Change(isAttacker, pos);
			S2CFightMemberAttribChange hit = new S2CFightMemberAttribChange();
			hit.type = 1;
			hit.attribId = 10;
			hit.attribValue = (int)-damage;
			hit.numChange = -sunk;
			change.attChange.Add(hit);
			return change;
		}

		/// <summary>
		/// What a fight leaves a side with a role, and each of its helpers: of each kind of its ships sunk,
		/// half (rounded up) are damaged and go to the dock's repair list and the rest are lost (a city's
		/// leave its barracks, a fleet's its marches' troop); its carrier keeps the health left
		/// and gets its repair time (ServerWorld.Carriers' CarrierHit); and its role data that the Stats rows
		/// rank (AttrIndex) counts the fight: won or lost, the ships and power its own groups sank and the ships it lost.
		/// </summary>
		private void FightLosses(BattleSide side, bool won)
		{
			foreach (BattleSide helper in side.Helpers)
			{
				FightLosses(helper, won);
			}
			for (int i = 0; i < side.Troop.Count; i++)
			{
				side.Troop[i].value = side.Ships[i].value;
			}
			ServerRole role = side.Role;
			if (role == null)
			{
				return;
			}
			int sunk = 0;
			foreach (KeyValuePair<int, int> ships in side.Sunk)
			{
				if (ships.Value > 0)
				{
					sunk += ships.Value;
					AddTroops(role.Wound, ships.Key, (ships.Value + 1) / 2);
					if (side.City)
					{
						AddTroops(role.Troops, ships.Key, -ships.Value);
						SendTroops(role, ships.Key);
					}
				}
			}
			if (sunk > 0)
			{
				SocialSend(role, S2C_ActionEnumEnum.S2C_WOUND, role.Wound, role.Wound.troopsNum + " damaged ships");
			}
			if (side.Carrier != null && side.CarrierHp < side.Carrier.currentHp)
			{
				CarrierHit(role, side.Carrier, (int)side.CarrierHp);
			}
			long destroyed = 0;
			long power = 0;
			foreach (KeyValuePair<int, int> ships in side.Sank)
			{
				destroyed += ships.Value;
				power += (long)ships.Value * ServerTables.Int("Ship", ships.Key, "Power");
			}
			AddStat(role, won ? AttrIndex.Stat_NEW_KILL : AttrIndex.Stat_NEW_LOST, 1);
			AddStat(role, AttrIndex.Stat_KILL_NUM, destroyed);
			AddStat(role, AttrIndex.Stat_KILL_POWER, power);
			AddStat(role, AttrIndex.Stat_DIE_NUM, sunk);
		}

		private static void AddStat(ServerRole role, AttrIndex stat, long amount)
		{
			PBRoleData data = role.Data.Find(d => d.type == (int)stat);
			if (data != null && amount != 0)
			{
				data.data += amount;
				SocialSend(role, S2C_ActionEnumEnum.S2C_KILL_CHANGE_RESP, data, "role data " + data.type + " = " + data.data);
			}
		}

		/// <summary>
		/// A side in its report: its leader and its helpers (MailInfoWar adds their losses), each with its ships
		/// by id at the start and those sunk.
		/// </summary>
		private static S2CTeam Team(BattleSide side)
		{
			S2CTeam team = new S2CTeam();
			team.leader = Fighter(side);
			foreach (BattleSide ally in side.Helpers)
			{
				S2CFightHelper helper = new S2CFightHelper();
				helper.roleId = ally.Role.RoleId;
				foreach (KeyValuePair<int, int> ships in ally.Total)
				{
					helper.total.Add(Troop(ships.Key, ships.Value));
					helper.lost.Add(Troop(ships.Key, ally.Sunk[ships.Key]));
				}
				team.helper.Add(helper);
			}
			return team;
		}

		/// <summary>
		/// A side's leader in its report: its ships by id at the start and those sunk, its carrier's health left, a role's
		/// boosts (MailInfoWarProfileUI compares them).
		/// </summary>
		private static S2CFightFighter Fighter(BattleSide side)
		{
			S2CFightFighter fighter = new S2CFightFighter();
			fighter.point = Point(side.At.x, side.At.y);
			fighter.pirateId = side.PirateId;
			fighter.boosts = new PBIntMap();
			foreach (KeyValuePair<int, int> ships in side.Total)
			{
				fighter.total.Add(Troop(ships.Key, ships.Value));
				fighter.lost.Add(Troop(ships.Key, side.Sunk[ships.Key]));
			}
			if (side.Carrier != null)
			{
				fighter.airCraftId = side.Carrier.infoId;
				fighter.currentHp = side.CarrierHp;
			}
			if (side.Role != null)
			{
				fighter.roleId = side.Role.RoleId;
				fighter.name = side.Role.Info.city_name;
				fighter.level = side.Role.Info.level;
				fighter.allanceTag = side.Role.Alliance != null ? side.Role.Alliance.Info.tag : string.Empty;
				foreach (KeyValuePair<int, int> sum in BuildingBoosts(side.Role))
				{
					PBIntKeyValue boost = new PBIntKeyValue();
					boost.key = sum.Key;
					boost.value = sum.Value;
					fighter.boosts.entry.Add(boost);
				}
			}
			return fighter;
		}

		/// <summary>
		/// A scout or gathering report as a new mail of the role's report groups (a battle's: SendFightReport);
		/// a gathering's title is "name;building type" (MailInfoResourceCollection, MailList).
		/// </summary>
		private void ReportMail(ServerConnection c, ServerRole role, S2CWatchMail watch, S2CResourceGath gath, string title)
		{
			S2CMaillInfo mail = new S2CMaillInfo();
			mail.id = _nextMailId++;
			mail.title = title;
			mail.group = gath != null ? (int)MailGroupType.GATH_GROUP : (int)MailGroupType.MARCH_GROUP;
			mail.time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			mail.from = role.Info.city_name;
			mail.fromer_id = role.RoleId;
			mail.accessory = new S2CAccessory();
			mail.accessory.watchMail = watch;
			mail.accessory.gath = gath;
			role.MailBox.Insert(0, mail);
			SocialSend(role, S2C_ActionEnumEnum.S2C_MAIL_NEW_INFO, mail, "report mail " + mail.id);
		}

		/// <summary>
		/// A scout's report: who holds the point, its level and the ships that guard it.
		/// </summary>
		private void ScoutReport(ServerConnection c, ServerRole role, PBMarchInfo march, ServerRole target, ServerWonder wonder)
		{
			S2CWatchMail watch = new S2CWatchMail();
			watch.point = Point(march.target.x, march.target.y);
			watch.watch_level = 1;
			watch.is_wonder = wonder != null && wonder.Id == GreatWonder;
			PBRss rss = RssAt(march.target.x, march.target.y);
			if (rss != null)
			{
				watch.name = rss.roleName;
				watch.aliance_tag = rss.allianceTag;
			}
			if (target != null)
			{
				foreach (PBIntKeyValue troop in Defence(target))
				{
					S2CGridWarShip ship = new S2CGridWarShip();
					ship.gridId = FirstShipGrid + watch.ship.Count;
					ship.warShipId = troop.key;
					ship.num = troop.value;
					watch.ship.Add(ship);
				}
			}
			ReportMail(c, role, watch, null, string.Empty);
		}

		private void GatherReport(ServerConnection c, ServerRole role, PBMarchInfo march, PBRss tile, long amount)
		{
			S2CResourceGath gath = new S2CResourceGath();
			gath.level = tile.level;
			gath.rssType = tile.type.ToString();
			gath.point = Point(tile.point.x, tile.point.y);
			gath.rewards = new PBRewardList();
			PBReward reward = new PBReward();
			reward.type = TileResources[tile.type - (int)RssType.RES];
			reward.arg1 = (int)amount;
			gath.rewards.reward.Add(reward);
			ReportMail(c, role, null, gath, ServerTables.Row("RssData", TileRow(tile))["Info"] + ";" + tile.type);
		}

		/// <summary>
		/// What guards a city: the ships in its barracks.
		/// </summary>
		private static List<PBIntKeyValue> Defence(ServerRole role)
		{
			List<PBIntKeyValue> ships = new List<PBIntKeyValue>();
			foreach (S2CTroopInfo troop in role.Troops.troops)
			{
				if (troop.count > 0)
				{
					ships.Add(Troop(troop.id, troop.count));
				}
			}
			return ships;
		}

		private void CityBattle(ServerRole role, PBMarchInfo march, ServerRole target)
		{
			bool won;
			Battle(FleetSide(role, march, march.origin), CitySide(target, march.target), out won);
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
		/// parameter is "kind|value|level" for a kind the chat names (Chating.getContent: 1 pirate,
		/// 2 resource, 3 land, 4 alliance building) and the value alone otherwise (a city, the wonder),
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
			reply.display_param.Add(msg.type == 0 ? msg.value : msg.type + "|" + msg.value + "|" + msg.level);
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
			if (!SpendItem(c, TrackItem))
			{
				return;
			}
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
			// the free bases on the ring of this range around the city: the map's bases stand on every land point
			// whose x + y is a multiple of 6 (the client's layout, Start's Prefabs.WorldLandLayout)
			S2CRangePirate reply = new S2CRangePirate();
			reply.range = msg.value;
			int cx = c.Role.Info.point.x;
			int cy = c.Role.Info.point.y;
			int r = msg.value;
			for (int x = cx - r; x <= cx + r; x++)
			{
				for (int y = cy - r; y <= cy + r; y += Math.Abs(x - cx) == r ? 1 : 2 * r)
				{
					if (x >= 0 && y >= 0 && (x + y) % 6 == 0 && RssAt(x, y) == null)
					{
						reply.point.Add(Point(x, y));
					}
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_GET_RANGE_PIRATES, reply, reply.point.Count + " bases in range " + r);
		}

		private void PirateWantedUpdate(ServerConnection c, PBIntKeyValue msg)
		{
			// key = the fleet's slot, value = the wanted pirate id (a PirateData row)
			if (ServerTables.Row("PirateData", msg.value) == null)
			{
				Error(c, ErrorNotFound, "no pirate " + msg.value);
				return;
			}
			c.Send(S2C_ActionEnumEnum.S2C_PIRATE_WANTED_UPDATE, msg, "slot " + msg.key + " wants pirate " + msg.value);
		}

		private void PirateAttack(ServerConnection c, C2SPirate msg)
		{
			// the base the client found sets out for the city: the raid as the client reported it, which
			// strikes at its end time (it sets out by the server's clock at the latest: the client's may run ahead)
			S2CPirate reply = new S2CPirate();
			reply.type = msg.type;
			reply.origin = msg.origin;
			reply.targe = msg.targe;
			reply.startTime = Math.Min(msg.startTime, (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
			reply.level = msg.level;
			reply.num = msg.num;
			reply.endTime = reply.startTime + (int)WayTime(msg.origin, msg.targe, ServerTables.Int("GameConfig", MarchSpeedConfig, "Arg1"));
			c.Send(S2C_ActionEnumEnum.S2C_PIRATE_ATTACK, reply, "pirate raid type " + reply.type + " from " + msg.origin.x + "," + msg.origin.y);
			if (msg.type != 1)
			{
				// the raid's later steps as WorldPveScript reports them (2 striking, 3 going back, 4 over): it strikes once
				return;
			}
			ServerRole role = c.Role;
			int seconds = Math.Max(1, reply.endTime - (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
			Timer timer = null;
			timer = new Timer(state =>
			{
				lock (_lock)
				{
					timer.Dispose();
					Run(c, "pirate raid", () => Raid(c, role, reply));
				}
			}, null, Timeout.Infinite, Timeout.Infinite);
			timer.Change(seconds * 1000, Timeout.Infinite);
		}

		/// <summary>
		/// A pirate raid at the city at its end time: the pirate of PirateData row level + num x 21
		/// (as the client numbers pirates) against the city's ships; a city that holds gets the
		/// pirate's drops (DropResN, ResNumN) and the report mail tells of the fight.
		/// </summary>
		private void Raid(ServerConnection c, ServerRole role, S2CPirate raid)
		{
			int pirateId = raid.level + raid.num * 21;
			Dictionary<string, string> pirate = ServerTables.Row("PirateData", pirateId);
			if (pirate == null)
			{
				return;
			}
			bool won;
			Battle(PirateSide(pirateId, pirate, raid.origin), CitySide(role, raid.targe), out won);
			if (won)
			{
				return;
			}
			PBRewardList rewards = new PBRewardList();
			for (int i = 1; i <= 3; i++)
			{
				PBReward reward = new PBReward();
				reward.type = int.Parse(pirate["DropRes" + i]);
				reward.arg1 = int.Parse(pirate["ResNum" + i]);
				if (reward.type > 0 && reward.arg1 > 0)
				{
					AddResource(role, reward.type, reward.arg1);
					rewards.reward.Add(reward);
				}
			}
			SocialSend(role, S2C_ActionEnumEnum.S2C_PIRATE_CITY_REWARDS, rewards, rewards.reward.Count + " drops of the pirate beaten at the city");
		}

		/// <summary>
		/// A fleet at a pirate base fights the pirate of its PirateData row; a beaten base is on cooldown
		/// for PirateCdSeconds, and its drops come by mail (Mail row 4) for the player to claim.
		/// </summary>
		private void PirateBattle(ServerConnection c, ServerRole role, PBMarchInfo march)
		{
			Dictionary<string, string> pirate = ServerTables.Row("PirateData", march.pirateId);
			if (pirate == null)
			{
				return;
			}
			bool won;
			Battle(FleetSide(role, march, march.origin), PirateSide(march.pirateId, pirate, march.target), out won);
			if (won)
			{
				int end = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + PirateCdSeconds;
				role.PirateCds[Key(march.target.x, march.target.y)] = end;
				S2CPirateCD cd = new S2CPirateCD();
				cd.point = Point(march.target.x, march.target.y);
				cd.time = end;
				SocialSend(role, S2C_ActionEnumEnum.S2C_GET_PIRATE_CD, cd, "pirate base at " + cd.point.x + "," + cd.point.y + " beaten until " + end);
				S2CActivityRewards drops = new S2CActivityRewards();
				drops.pirate = march.pirateId;
				drops.rewards.AddRange(PirateDrops(pirate));
				if (drops.rewards.Count > 0)
				{
					SendRewardMail(role, (int)MAIL_TYPE.PIRATE_REWARD_RESULT, drops);
				}
			}
		}

		/// <summary>
		/// The items a beaten pirate leaves, as PirateUI shows them (PirateData DropItemN, NumN, ProN,
		/// ',' lists): of each group whose chances (per mille) make 1000, its last item of a chance.
		/// </summary>
		private static List<PBReward> PirateDrops(Dictionary<string, string> pirate)
		{
			List<PBReward> drops = new List<PBReward>();
			for (int i = 1; pirate.ContainsKey("DropItem" + i); i++)
			{
				string[] items = pirate["DropItem" + i].Split(',');
				string[] nums = pirate["Num" + i].Split(',');
				int[] pros = Array.ConvertAll(pirate["Pro" + i].Split(','), int.Parse);
				int last = Array.FindLastIndex(pros, pro => pro != 0);
				if (pros.Sum() >= 1000 && int.Parse(items[last]) > 0)
				{
					drops.Add(Reward(int.Parse(items[last]), int.Parse(nums[last])));
				}
			}
			return drops;
		}

		private void PirateCd(ServerConnection c, PBPoint msg)
		{
			// when the base is back, or -1 when it is not beaten
			S2CPirateCD reply = new S2CPirateCD();
			reply.point = msg;
			int end;
			reply.time = c.Role.PirateCds.TryGetValue(Key(msg.x, msg.y), out end) && end > DateTimeOffset.UtcNow.ToUnixTimeSeconds() ? end : -1;
			c.Send(S2C_ActionEnumEnum.S2C_GET_PIRATE_CD, reply, "cooldown at " + msg.x + "," + msg.y + ": " + reply.time);
		}

		private void PirateFinishCd(ServerConnection c, PBPoint msg)
		{
			int end;
			if (c.Role.PirateCds.TryGetValue(Key(msg.x, msg.y), out end) && end > DateTimeOffset.UtcNow.ToUnixTimeSeconds())
			{
				Error(c, ErrorNotAllowed, "the base at " + msg.x + "," + msg.y + " is back only at " + end);
				return;
			}
			c.Role.PirateCds.Remove(Key(msg.x, msg.y));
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
			ServerWonder wonder = Wonder(GreatWonder);
			S2CWonderInfo reply = new S2CWonderInfo();
			reply.wonder = WonderRss(wonder);
			reply.king = reply.wonder.roleName;
			reply.kingAllianceName = reply.wonder.allianceName;
			reply.kingAllianceTag = reply.wonder.allianceTag;
			c.Send(S2C_ActionEnumEnum.S2C_SHOW_WONDER, reply, "wonder at " + WonderX + "," + WonderY + " held by \"" + reply.king + "\"");
		}

		private void GetWonderMarches(ServerConnection c)
		{
			S2CMarches reply = new S2CMarches();
			ServerWonder wonder = Wonder(GreatWonder);
			reply.marches.AddRange(WonderAttackers(wonder));
			reply.marches.AddRange(wonder.Guards);
			c.Send(S2C_ActionEnumEnum.S2C_WONDER_MARCHES, reply, reply.marches.Count + " marches at the wonder");
		}

		/// <summary>
		/// The fleets of every role on their way to fight at the wonder (scouts do not fight).
		/// </summary>
		private List<PBMarchInfo> WonderAttackers(ServerWonder wonder)
		{
			List<PBMarchInfo> marches = new List<PBMarchInfo>();
			foreach (ServerRole role in _roles.Values)
			{
				foreach (PBMarchInfo march in role.Marches.Values)
				{
					if (march.target.x == wonder.Rss.point.x && march.target.y == wonder.Rss.point.y && march.marchType != (int)WorldMarchEnum.Scout
						&& (march.state == MarchMarching || march.state == MarchRallyMarch || march.state == MarchWaiting))
					{
						marches.Add(march);
					}
				}
			}
			return marches;
		}

		/// <summary>
		/// The war requests come empty for the great wonder and with the landmark's id otherwise.
		/// </summary>
		private ServerWonder AskedWonder(ServerConnection c, PBInt msg)
		{
			ServerWonder wonder = Wonder(msg.value);
			if (wonder == null)
			{
				Error(c, ErrorNotFound, "no landmark " + msg.value);
			}
			return wonder;
		}

		private void OpenWonderWar(ServerConnection c, PBInt msg)
		{
			ServerWonder wonder = AskedWonder(c, msg);
			if (wonder == null)
			{
				return;
			}
			// the war view: the fleets on their way attack, the ones that hold it defend
			S2CWonderWarMarch marches = new S2CWonderWarMarch();
			marches.attack_marches.AddRange(WonderAttackers(wonder));
			marches.defend_marches.AddRange(wonder.Guards);
			c.Send(S2C_ActionEnumEnum.S2C_WONDER_WAR_MARCH, marches, marches.attack_marches.Count + " attackers, " + marches.defend_marches.Count + " defenders at wonder " + wonder.Id);
			S2CWonderWar war = new S2CWonderWar();
			war.waring_state = marches.attack_marches.Count > 0 ? (int)ProWarStage.WAR : (int)ProWarStage.NOT_WAR;
			war.attacker_march = marches.attack_marches.Count;
			war.defender_march = marches.defend_marches.Count;
			war.server_timer = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			c.Send(S2C_ActionEnumEnum.S2C_WONDER_WAR, war, "war state " + war.waring_state + " at wonder " + wonder.Id);
		}

		private void CloseWonderWar(ServerConnection c, PBInt msg)
		{
			// the war view closed: nothing to answer
		}

		private void GetWonderWarVideos(ServerConnection c, PBInt msg)
		{
			ServerWonder wonder = AskedWonder(c, msg);
			if (wonder != null)
			{
				c.Send(S2C_ActionEnumEnum.S2C_GET_WONDER_WAR_VIDEOS, wonder.Videos, wonder.Videos.Count + " battles at wonder " + wonder.Id);
			}
		}

		private void WonderSeeScore(ServerConnection c)
		{
			// key = the BermudaAward row of the role's tier (the first whose PowerRange holds its power, MemberPower), value = its points
			PBIntKeyValue reply = new PBIntKeyValue();
			List<int> rows = new List<int>(ServerTables.Rows("BermudaAward").Keys);
			rows.Sort();
			long power = MemberPower(c.Role);
			foreach (int row in rows)
			{
				string[] range = ServerTables.Row("BermudaAward", row)["PowerRange"].Split(',');
				if (power >= long.Parse(range[0]) && (range[1] == "-1" || power <= long.Parse(range[1])))
				{
					reply.key = row;
					break;
				}
			}
			reply.value = c.Role.WonderScore;
			c.Send(S2C_ActionEnumEnum.S2C_WONDER_SEE_SCORE, reply, "tier " + reply.key + ", " + reply.value + " points");
		}

		/// <summary>
		/// A fleet at a wonder: where another's fleets hold it, they fight (the battle is the wonder's
		/// video, the ships beaten the attacker's points); a winner, or a fleet at an empty wonder,
		/// holds it, and a landmark's holder gets its rewards.
		/// </summary>
		private void WonderBattle(ServerConnection c, ServerRole role, PBMarchInfo march, ServerWonder wonder)
		{
			List<PBMarchInfo> enemies = wonder.Guards.FindAll(g => g.roleId != role.RoleId && (role.Alliance == null || _roles[g.roleId].Alliance != role.Alliance));
			if (enemies.Count > 0)
			{
				ServerRole holder = _roles[enemies[0].roleId];
				BattleSide guards = Side(holder, 0, march.target, new List<PBIntKeyValue>());
				foreach (PBMarchInfo guard in enemies)
				{
					Muster(guards, guard);
				}
				bool won;
				int fightId = Battle(FleetSide(role, march, march.origin), guards, out won);
				PBAttackVideo video = new PBAttackVideo();
				video.fightId = fightId;
				video.attacker = role.Info.city_name;
				video.defender = holder.Info.city_name;
				video.attackAllianceId = role.Alliance != null ? role.Alliance.Info.id : 0;
				video.defendAllianceId = holder.Alliance != null ? holder.Alliance.Info.id : 0;
				wonder.Videos.Add(video);
				if (!won)
				{
					return;
				}
				foreach (int ships in guards.Sunk.Values)
				{
					role.WonderScore += ships * ServerTables.Int("IntegralData", WonderShipPoints, "GetPt");
				}
				foreach (PBMarchInfo guard in enemies)
				{
					Unguard(guard);
					Return(c, guard, WayTime(guard));
				}
			}
			wonder.Guards.Add(march);
			Stay(c, march, MarchGarrison);
			if (wonder.Id == GreatWonder && wonder.Guards[0] == march)
			{
				// the great wonder's new holder is the king (GetKingId)
				CrownKing(role.RoleId);
			}
			if (wonder.Id != GreatWonder && c.Role == role)
			{
				// a landmark taken gives its rewards (MinWonder: item ids and counts, '|' lists)
				Dictionary<string, string> row = ServerTables.Row("MinWonder", wonder.Id);
				LandmarkReward(c, row["SpecialReward_ID"], row["SpecialReward_Num"]);
				LandmarkReward(c, row["Reward_ID"], row["Reward_Num"]);
			}
		}

		private void LandmarkReward(ServerConnection c, string ids, string nums)
		{
			string[] items = ids.Split('|');
			string[] counts = nums.Split('|');
			for (int i = 0; i < items.Length; i++)
			{
				AddItem(c, int.Parse(items[i]), int.Parse(counts[i]));
			}
		}

		/// <summary>
		/// A march leaving a wonder it held.
		/// </summary>
		private void Unguard(PBMarchInfo march)
		{
			foreach (ServerWonder wonder in Wonders().Values)
			{
				wonder.Guards.Remove(march);
			}
		}

		#endregion
	}
}
