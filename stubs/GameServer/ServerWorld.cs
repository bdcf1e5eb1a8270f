// Stand-in for the game server: its one in-memory world (accounts made on first login by device
// code or by user name and password, a role per server with its city) and the answer to each request
// the client sends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using net_pb;

namespace GameServerStandIn
{
	public class ServerAccount
	{
		public long UserId;
		public string Name;
		public string Token;
		// the password of an account made by an account login (auth_type 2); other accounts have none
		public string Password = "";
		public int LastServerId;
		public Dictionary<int, ServerRole> Roles = new Dictionary<int, ServerRole>();
	}

	public partial class ServerRole
	{
		public long RoleId;
		public int ServerId;
		public ServerAccount Account;
		public PBRoleInfo Info;
		public S2CMainCityInfo City;
		public List<PBRoleData> Data = new List<PBRoleData>();
		public List<PBQueueTimeInfo> Queues = new List<PBQueueTimeInfo>();
		public S2CTroop Troops;
		public S2CTroop Wound;
		public PBIntMap Guide = new PBIntMap();
	}

	public partial class ServerWorld
	{
		public const string Ip = "127.0.0.1";
		// the first game server's id: SwitchServerList shows a server as "S" + (id - 1000)
		public const int ServerId = 1001;

		// building types of the new city (BuildingType), one building each, its id = its type; the last four are the special
		// ones: the online gift (Trigger), the events boat (PvpActivity), the fleet card and the wishing well (LottoReplace)
		private static readonly int[] CityBuildings = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 22, 23, 24, 28, 29, 30, 31, 32, 33, 34, 35, 41, 42, 43, 44 };
		// the new role's carrier (CVData), in its first formation
		private const int FirstCarrier = 10001;
		// the enums whose values the client reads as keys of Game.RoleData
		private static readonly string[] RoleDataKeys = { "RoleDataType", "AttrIndex", "eRoleAttr", "ERoleAttr", "net_pb.E_DataKey", "net_pb.RoleData", "BooleanField", "m_PlayerProperty" };

		private readonly GameServer _server;
		private readonly object _lock = new object();
		private readonly Dictionary<string, ServerAccount> _accounts = new Dictionary<string, ServerAccount>();
		private readonly Dictionary<long, ServerRole> _roles = new Dictionary<long, ServerRole>();
		// roles given a game-server address and not yet connected: the next connection serves them
		private readonly Queue<ServerRole> _pending = new Queue<ServerRole>();
		private readonly Dictionary<int, Action<ServerConnection, byte[]>> _handlers = new Dictionary<int, Action<ServerConnection, byte[]>>();
		private long _nextUserId = 10000;
		private long _nextRoleId = 100000000;
		private long _nextSession = 1;
		// the role that last got this server's address or entered the game
		private ServerRole _lastRole;
		private const int SilenceMs = 1000;
		// S2C_ERROR_CODE ids of the refusals (MessageTotalMgr), each with its row in Assets/Resources/Data/Cue.tsv, apart
		// from the client's own ids (MessagePushType 0-2, ...); -10100, -10110 and -120000 are the client's own "not enough
		// gold", "not enough loyalty" and "enter an alliance name or tag"
		private const int ErrorNotAllowed = 9001;
		private const int ErrorNameTaken = 9002;
		private const int ErrorNotEnough = 9003;
		private const int ErrorItem = 9004;
		private const int ErrorClaim = 9005;
		private const int ErrorSerial = 9006;
		private const int ErrorNotFound = 9007;
		private const int ErrorNoName = 9008;
		private const int ErrorNotSold = 9009;
		private const int ErrorNoSpeedUp = 9010;
		private const int ErrorNoShips = 9020;
		private const int ErrorGold = -10100;
		private const int ErrorLoyalty = -10110;
		private const int ErrorNoAllianceName = -120000;

		public ServerWorld(GameServer server)
		{
			_server = server;
			On<PBString>(C2S_ActionEnumEnum.C2S_CHECK_VERSION, CheckVersion);
			On<C2SLogin>(C2S_ActionEnumEnum.C2S_LOGIN, Login);
			On<PBLong>(C2S_ActionEnumEnum.C2S_LOGIN_SERVER, LoginServer);
			On<C2SAuth>(C2S_ActionEnumEnum.C2S_AUTH, Auth);
			On(C2S_ActionEnumEnum.C2S_LOAD_END, LoadEnd);
			On<PBLong>(C2S_ActionEnumEnum.C2S_GET_SERVER_TIME, GetServerTime);
			On<PBLong>(C2S_ActionEnumEnum.C2S_GET_ACT_SERVER_TIME, GetActivityServerTime);
			On(C2S_ActionEnumEnum.C2S_PING_ALIVE, Ping);
			On(C2S_ActionEnumEnum.C2S_GET_SERVERS, GetServers);
			On<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_ADD_NEW_GUIDE, AddNewGuide);
			On<PBInt>(C2S_ActionEnumEnum.C2S_CHARGE_CHECK, ChargeCheck);
			On(C2S_ActionEnumEnum.C2S_LOGOUT, Logout);
			// each feature's requests, in its own ServerWorld.<Feature>.cs
			RegisterAccount();
			RegisterCity();
			RegisterMilitary();
			RegisterCarriers();
			RegisterEquipment();
			RegisterItems();
			RegisterSocial();
			RegisterAlliance();
			RegisterWorld();
		}

		partial void RegisterAccount();
		partial void RegisterCity();
		partial void RegisterMilitary();
		partial void RegisterCarriers();
		partial void RegisterEquipment();
		partial void RegisterItems();
		partial void RegisterSocial();
		partial void RegisterAlliance();
		partial void RegisterWorld();

		private void On<T>(int action, Action<ServerConnection, T> handler)
		{
			_handlers.Add(action, (c, body) =>
			{
				T msg = ProtoBuf.Serializer.Deserialize<T>(new MemoryStream(body));
				GameServer.Log(c, "<- " + GameServer.C2SName(action) + " (" + action + ") " + typeof(T).Name + " " + Describe(msg));
				handler(c, msg);
			});
		}

		private void On(int action, Action<ServerConnection> handler)
		{
			_handlers.Add(action, (c, body) =>
			{
				GameServer.Log(c, "<- " + GameServer.C2SName(action) + " (" + action + ")");
				handler(c);
			});
		}

		public void Handle(ServerConnection connection, int action, byte[] body)
		{
			Action<ServerConnection, byte[]> handler;
			lock (_lock)
			{
				connection.Received = true;
				if (_handlers.TryGetValue(action, out handler))
				{
					handler(connection, body);
				}
				else
				{
					GameServer.Log(connection, "<- " + GameServer.C2SName(action) + " (" + action + ") " + body.Length + "b: not answered");
				}
			}
		}

		/// <summary>
		/// A connection made after C2S_LOGIN_SERVER is the client coming to this game server: it
		/// gets its session at once (the client sends nothing there until S2C_SESSION_CREATED).
		/// </summary>
		public void Connected(ServerConnection connection)
		{
			lock (_lock)
			{
				if (_pending.Count == 0)
				{
					// a client that logs in again to the game server it knows (LoginMain step 3)
					// connects and waits: a connection that stays silent gets the last role's session
					connection.SilenceTimer = new Timer(state => Silent(connection), null, SilenceMs, Timeout.Infinite);
					return;
				}
				CreateSession(connection, _pending.Dequeue());
			}
		}

		private void Silent(ServerConnection connection)
		{
			lock (_lock)
			{
				if (connection.Received || connection.Closed || _lastRole == null)
				{
					return;
				}
				GameServer.Log(connection, "silent for " + SilenceMs + " ms: a game-server reconnect");
				CreateSession(connection, _lastRole);
			}
		}

		private void CreateSession(ServerConnection connection, ServerRole role)
		{
			connection.Account = role.Account;
			connection.Role = role;
			connection.Session = _nextSession++;
			S2CSessionCreated msg = new S2CSessionCreated();
			msg.session = connection.Session;
			msg.role_id = role.RoleId;
			msg.server_id = role.ServerId;
			connection.Send(S2C_ActionEnumEnum.S2C_SESSION_CREATED, msg, "session " + msg.session + " role " + msg.role_id);
		}

		public void Closed(ServerConnection connection)
		{
			lock (_lock)
			{
				connection.Closed = true;
				if (connection.SilenceTimer != null)
				{
					connection.SilenceTimer.Dispose();
				}
			}
		}

		#region login

		private void CheckVersion(ServerConnection c, PBString msg)
		{
			SendCdnVersion(c);
			c.SendEmpty(S2C_ActionEnumEnum.S2C_CHECK_VERSION, null);
		}

		/// <summary>
		/// Sent with the version check and with each login (a login after logging out follows no version check).
		/// The CDN stand-in is the folder stubs/Cdn read from disk: its address, the version of the resources it holds
		/// (this build's, as its GamePlayer config names it), and a language pack folder for each row of the Language
		/// table (the packs built by tools/TableImporter).
		/// </summary>
		private void SendCdnVersion(ServerConnection c)
		{
			S2CCDNVersion cdn = new S2CCDNVersion();
			string config = ServerTables.Find(Path.Combine("Assets", "Resources", "ClientConfig", "GamePlayer.txt"));
			foreach (string line in config == null ? new string[0] : File.ReadAllLines(config))
			{
				if (line.StartsWith("ClientVersion="))
				{
					cdn.mustVersion = cdn.canVersion = line.Substring("ClientVersion=".Length).Trim();
				}
			}
			string folder = ServerTables.Find(Path.Combine("stubs", "Cdn"));
			cdn.windowsDir = cdn.androidDir = cdn.iosDir = folder == null ? "" : new Uri(Path.GetFullPath(folder) + "/").AbsoluteUri;
			foreach (Dictionary<string, string> row in ServerTables.Rows("Language").Values)
			{
				S2CCDNLanguage language = new S2CCDNLanguage();
				language.language = row["SystemName"];
				language.dir = row["SystemName"].ToLower();
				cdn.languages.Add(language);
			}
			c.Send(S2C_ActionEnumEnum.S2C_CND_VERSION, cdn, "version " + cdn.canVersion + " at " + cdn.windowsDir);
		}

		private void Login(ServerConnection c, C2SLogin msg)
		{
			// device login (auth_type 1) by device code, account login (2) by user name, SDK login by its id
			string name = msg.devicecode;
			if (msg.auth_type == 2 && msg.username != "")
			{
				name = msg.username;
			}
			else if (name == "" && msg.other_id != "")
			{
				name = msg.other_id;
			}
			ServerAccount account;
			if (!_accounts.TryGetValue(name, out account))
			{
				account = new ServerAccount();
				account.UserId = ++_nextUserId;
				account.Name = name;
				account.LastServerId = ServerId;
				account.Password = msg.auth_type == 2 ? msg.password : "";
				_accounts.Add(name, account);
				InviteNewRole(NewRole(account, ServerId));
				GameServer.Log(c, "new account " + account.UserId + " for \"" + name + "\"");
			}
			else if (msg.auth_type == 2 && account.Password != msg.password)
			{
				S2CLogin refused = new S2CLogin();
				refused.result = 1;
				c.Send(S2C_ActionEnumEnum.S2C_LOGIN, refused, "wrong password for \"" + name + "\"");
				return;
			}
			account.Token = "token-" + account.UserId + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			c.Account = account;

			S2CLogin reply = new S2CLogin();
			reply.result = 0;
			reply.user_id = account.UserId;
			reply.token = account.Token;
			reply.other_id = msg.other_id;
			reply.auth_type = msg.auth_type;
			int bind;
			_binds.TryGetValue(account.UserId, out bind);
			reply.is_bind = bind;
			reply.last_server_id = account.LastServerId;
			reply.account = account.Name;
			reply.servers.AddRange(ServerList());
			foreach (ServerRole role in account.Roles.Values)
			{
				PBIntLongKeyValue kv = new PBIntLongKeyValue();
				kv.key = role.ServerId;
				kv.value = role.RoleId;
				reply.roles.Add(kv);
			}
			SendCdnVersion(c);
			c.Send(S2C_ActionEnumEnum.S2C_LOGIN, reply, "user " + reply.user_id + " roles " + reply.roles.Count);
		}

		private void LoginServer(ServerConnection c, PBLong msg)
		{
			// the client sends the role id of the last server, or a server id when it has no role there
			ServerRole role;
			if (!_roles.TryGetValue(msg.value, out role))
			{
				if (c.Account == null)
				{
					GameServer.Log(c, "C2S_LOGIN_SERVER before C2S_LOGIN: not answered");
					return;
				}
				int serverId = (int)msg.value;
				if (!c.Account.Roles.TryGetValue(serverId, out role))
				{
					role = NewRole(c.Account, serverId);
					InviteNewRole(role);
				}
			}
			role.Account.LastServerId = role.ServerId;
			_pending.Enqueue(role);
			_lastRole = role;

			S2CLoginServer reply = new S2CLoginServer();
			reply.ip = Ip + "|" + Ip;
			reply.port = _server.Port;
			reply.server_id = role.ServerId;
			reply.role_id = role.RoleId;
			c.Send(S2C_ActionEnumEnum.S2C_LOGIN_SERVER, reply, reply.ip + " " + reply.port + " role " + reply.role_id);
		}

		private void Auth(ServerConnection c, C2SAuth msg)
		{
			if (c.Authed)
			{
				GameServer.Log(c, "repeated C2S_AUTH on this connection: not answered again");
				return;
			}
			ServerRole role;
			if (!_roles.TryGetValue(msg.role_id, out role))
			{
				role = c.Role;
			}
			if (role == null || role.Account.UserId != msg.user_id || role.Account.Token != msg.token)
			{
				c.SendEmpty(S2C_ActionEnumEnum.S2C_INVALID_TOKEN, "unknown role, user or token");
				return;
			}
			c.Authed = true;
			c.Account = role.Account;
			c.Role = role;
			_lastRole = role;
			role.Language = msg.language;

			// the server's clock first, as the heartbeat's answer gives it (key: this machine's ticks at the send, which the
			// client shares), so that the city and the offers that come after read the server's time from the start
			c.Send(S2C_ActionEnumEnum.S2C_GET_SERVER_TIME_SERVER, ServerTime(DateTime.UtcNow.Ticks), "the server's clock with the login");
			// what the city reads, before the enter-game reply that takes the client to it
			c.Send(S2C_ActionEnumEnum.S2C_MAIN_CITY_INFO, role.City, role.City.building_info.Count + " buildings");
			RolePowers(role);
			c.Send(S2C_ActionEnumEnum.S2C_DATA_COUNT_RESP, role.Data, role.Data.Count + " role data");
			// the bags by Game.BackPackStaple's types: 1 items, 2 equipment, 3 gems, 4 materials, 5 planes, 6 plane chips, 7 blueprint pieces
			List<PBAllBags> bags = new List<PBAllBags>();
			bags.Add(ItemBag(role));
			bags.Add(Bag(2, role.Equipment));
			bags.Add(Bag(3, role.Gems));
			bags.Add(Bag(4, role.Materials));
			bags.Add(Bag(5, role.Planes));
			List<PBItem> chips = new List<PBItem>();
			foreach (KeyValuePair<int, int> chip in role.PlaneChips)
			{
				PBItem item = new PBItem();
				item.item_id = chip.Key;
				item.num = chip.Value;
				chips.Add(item);
			}
			bags.Add(Bag(6, chips));
			bags.Add(Bag(7, role.CarrierPieces));
			c.Send(S2C_ActionEnumEnum.S2C_ITEM_REFRESH_RESP, bags, bags.Count + " bags");
			c.Send(S2C_ActionEnumEnum.S2C_TROOP_INFO, role.Troops, role.Troops.troops.Count + " troops");
			S2CRoleAirCraftCarrier carriers = new S2CRoleAirCraftCarrier();
			carriers.airCraftCarrier.AddRange(role.Carriers);
			c.Send(S2C_ActionEnumEnum.S2C_ROLE_AIRCRAFTCARRIER, carriers, carriers.airCraftCarrier.Count + " carriers");
			c.Send(S2C_ActionEnumEnum.S2C_ROLE_EQUIP, role.EquipPanels, role.EquipPanels.equipPanel.Count + " loadouts");
			S2CRoleWarShipFormation formations = new S2CRoleWarShipFormation();
			formations.formation.AddRange(role.Formations);
			c.Send(S2C_ActionEnumEnum.S2C_FORMATION_UNLOCK, formations, formations.formation.Count + " formations");
			// the alert formation (DockMgr.AlertFormationID, never 0: the formation of a carrier in none): the dock's first
			PBInt alert = new PBInt();
			alert.value = 1;
			c.Send(S2C_ActionEnumEnum.S2C_DEFEND_UPDATE, alert, "alert formation 1");
			List<PBMarchInfo> marches = new List<PBMarchInfo>(role.Marches.Values);
			c.Send(S2C_ActionEnumEnum.S2C_PLAYER_MARCHES, marches, marches.Count + " marches");
			c.Send(S2C_ActionEnumEnum.S2C_BOOKMARK_INFOS, role.BookMarks, role.BookMarks.Count + " bookmarks");
			AuthItems(c, role);

			S2CEnterGame enter = new S2CEnterGame();
			enter.roleInfo = role.Info;
			enter.timeQueue = new PBQueueTimeInfoList();
			enter.timeQueue.queueTimeList.AddRange(role.Queues);
			// the client's list is now the server's
			role.ClientRuns.Clear();
			enter.onlineReward = OnlineGift(role);
			enter.wound = role.Wound;
			enter.new_guide = role.Guide;
			c.Send(S2C_ActionEnumEnum.S2C_ENTER_GAME, enter, "role " + role.RoleId + " server " + role.ServerId);
			EnterGameSocial(c);
			EnterGameCity(c);
		}

		private void LoadEnd(ServerConnection c)
		{
			// the login-time lists: of the daily counts the day's help loyalty (AllianceTimeHelp reads it), the warship
			// types and weapons unlocked, the academy's skills researched; a new role has no trained ships yet
			S2CAfterEnterGame reply = new S2CAfterEnterGame();
			reply.day_counts.Add(HelpLoyaltyCount(c.Role));
			reply.unlock_weapons.AddRange(c.Role.Unlocks);
			reply.academy_skills.AddRange(c.Role.Skills);
			reply.trained = new PBIntMap();
			AfterEnterCarriers(c, reply);
			c.Send(S2C_ActionEnumEnum.S2C_AFTER_ENTER_GAME, reply, null);
			LoadEndItems(c, c.Role);
			EnterGameAlliance(c);
		}

		private static PBAllBags Bag(int type, List<PBItem> items)
		{
			PBAllBags bag = new PBAllBags();
			bag.type = type;
			bag.items.AddRange(items);
			return bag;
		}

		private void Logout(ServerConnection c)
		{
			c.Authed = false;
		}

		private void GetServers(ServerConnection c)
		{
			S2CServerList reply = new S2CServerList();
			reply.servers.AddRange(ServerList());
			if (c.Account != null)
			{
				foreach (ServerRole role in c.Account.Roles.Values)
				{
					PBUserRole userRole = new PBUserRole();
					userRole.server_id = role.ServerId;
					userRole.role_id = role.RoleId;
					reply.roles.Add(userRole);
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_GET_SERVERS, reply, reply.servers.Count + " servers");
		}

		private List<PBServerInfo> ServerList()
		{
			// two game servers in one world, so that a player can switch to the other one (a role is made there on entry)
			List<PBServerInfo> servers = new List<PBServerInfo>();
			for (int id = ServerId; id <= ServerId + 1; id++)
			{
				PBServerInfo server = new PBServerInfo();
				server.server_id = id;
				server.server_name = "Stand-in " + id;
				server.is_recommend = id == ServerId ? 1 : 0;
				server.state = 1;
				servers.Add(server);
			}
			return servers;
		}

		#endregion

		#region time

		private void GetServerTime(ServerConnection c, PBLong msg)
		{
			c.Send(S2C_ActionEnumEnum.S2C_GET_SERVER_TIME_SERVER, ServerTime(msg.value), null);
		}

		private void GetActivityServerTime(ServerConnection c, PBLong msg)
		{
			c.Send(S2C_ActionEnumEnum.S2C_GET_ACT_SERVER_TIME_SERVER, ServerTime(msg.value), null);
		}

		private void Ping(ServerConnection c)
		{
			c.SendEmpty(S2C_ActionEnumEnum.S2C_PING_ALIVE, null);
		}

		/// <summary>
		/// key = the client's ticks sent back, value = server time in ms since 1970 (UTC).
		/// </summary>
		private static PBLongKeyValue ServerTime(long clientTicks)
		{
			PBLongKeyValue reply = new PBLongKeyValue();
			reply.key = clientTicks;
			reply.value = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			return reply;
		}

		#endregion

		#region role

		private void AddNewGuide(ServerConnection c, PBIntKeyValue msg)
		{
			// key -1 marks the loading steps (LoadingUI), not a guide
			if (c.Role == null || msg.key == -1)
			{
				return;
			}
			// a step of the guide (its GuideDetail row; the client sends the last one for the whole guide done)
			if (ServerTables.Int("GuideDetail", msg.value, "Guide") != msg.key)
			{
				Error(c, ErrorNotFound, "guide " + msg.key + " has no step " + msg.value);
				return;
			}
			foreach (PBIntKeyValue step in c.Role.Guide.entry)
			{
				if (step.key == msg.key)
				{
					step.value = msg.value;
					return;
				}
			}
			PBIntKeyValue added = new PBIntKeyValue();
			added.key = msg.key;
			added.value = msg.value;
			c.Role.Guide.entry.Add(added);
		}

		private void ChargeCheck(ServerConnection c, PBInt msg)
		{
			// a gold pack (Pay.tsv) or an offer (PayReward.tsv): the check lets the purchase go on, and
			// nothing is ever paid here
			if (ServerTables.Row("Pay", msg.value) == null && ServerTables.Row("PayReward", msg.value) == null)
			{
				Error(c, ErrorNotFound, "pay " + msg.value + " not sold");
				return;
			}
			PBIntKeyValue reply = new PBIntKeyValue();
			reply.key = msg.value;
			reply.value = 0;
			c.Send(S2C_ActionEnumEnum.S2C_CHARGE_CHECK, reply, "pay " + msg.value + " unpaid");
		}

		private ServerRole NewRole(ServerAccount account, int serverId)
		{
			ServerRole role = new ServerRole();
			role.RoleId = ++_nextRoleId;
			role.ServerId = serverId;
			role.Account = account;

			PBRoleInfo info = new PBRoleInfo();
			info.role_id = role.RoleId;
			info.serverId = serverId;
			info.city_name = "Commander" + role.RoleId % 100000;
			info.avatar = "1";
			info.level = 1;
			info.gold = 10000;
			info.chip = 0;
			info.oil = 50000;
			info.electric = 50000;
			info.uranium = 20000;
			info.loyalty = 0;
			info.point = new PBPoint();
			// four apart, so that the guide's tile (two east of a city) lies between two cities
			info.point.x = 100 + (int)(role.RoleId % 100) * 4;
			info.point.y = 100 + (int)(role.RoleId / 100 % 400);
			// no plane being made (AirPlane.AirPlaneOpt.INAC_NOTHING)
			info.planeInfo = new PBHavePlaneInfo();
			role.Info = info;
			NewRoleCarriers(role);
			role.City = new S2CMainCityInfo();
			foreach (int type in CityBuildings)
			{
				S2CBuildingInfo building = new S2CBuildingInfo();
				building.id = type;
				building.type = type;
				building.level = 1;
				building.unlock = 1;
				building.state = BuildingAtRest;
				role.City.building_info.Add(building);
			}
			// the other lands of the city (cityspace) are empty, locked where the land names a building it needs
			foreach (KeyValuePair<int, Dictionary<string, string>> land in ServerTables.Rows("cityspace"))
			{
				if (Array.IndexOf(CityBuildings, land.Key) < 0)
				{
					S2CBuildingInfo empty = new S2CBuildingInfo();
					empty.id = land.Key;
					empty.is_empty = true;
					empty.unlock = ServerTables.Int("cityspace", land.Key, "NeedBuildingId") > 0 ? 0 : 1;
					role.City.building_info.Add(empty);
				}
			}

			HashSet<int> keys = new HashSet<int>();
			foreach (string name in RoleDataKeys)
			{
				Type keyType = typeof(PBRoleInfo).Assembly.GetType(name);
				if (keyType == null || !keyType.IsEnum)
				{
					continue;
				}
				foreach (object value in Enum.GetValues(keyType))
				{
					int key = Convert.ToInt32(value);
					if (keys.Add(key))
					{
						PBRoleData data = new PBRoleData();
						data.type = key;
						data.data = 0;
						role.Data.Add(data);
					}
				}
			}
			// the push and battle-tip switches (PushNotificationItem 201-207, BattleVolumeControl 208): on
			foreach (PBRoleData data in role.Data)
			{
				if (data.type >= 201 && data.type <= 208)
				{
					data.data = 2;
				}
			}
			for (int key = 201; key <= 208; key++)
			{
				if (keys.Add(key))
				{
					PBRoleData data = new PBRoleData();
					data.type = key;
					data.data = 2;
					role.Data.Add(data);
				}
			}

			// the wishing well's ticket (GameRoleValue.LotteryTicket), none until the well is unlocked
			if (keys.Add(GameRoleValue.LotteryTicket))
			{
				PBRoleData data = new PBRoleData();
				data.type = GameRoleValue.LotteryTicket;
				role.Data.Add(data);
			}

			// whether the role has ever joined an alliance (AllianceJoinUI, CityBuildingMgr's join tip: role data 101)
			if (keys.Add(AllianceJoinedKey))
			{
				PBRoleData joined = new PBRoleData();
				joined.type = AllianceJoinedKey;
				role.Data.Add(joined);
			}

			// the first peace time's flag (role data 114, read by WorldArmSendFormationUI and DockFormationInfo): 1, so
			// that the client asks whether it still lasts (C2SIsFristPeaceTime, FirstPeaceTime)
			if (keys.Add(114))
			{
				PBRoleData peace = new PBRoleData();
				peace.type = 114;
				peace.data = 1;
				role.Data.Add(peace);
			}

			// the days in a row the role has logged in (role data 115, VIPUI's streak and its next login's VIP points): this
			// world starts with the server, so the first day
			if (keys.Add(115))
			{
				PBRoleData streak = new PBRoleData();
				streak.type = 115;
				streak.data = 1;
				role.Data.Add(streak);
			}

			// a few ships of each class: battleship 1, cruiser 2, destroyer 3 (CityOutSortMgr)
			role.Troops = new S2CTroop();
			for (int id = 1; id <= 3; id++)
			{
				S2CTroopInfo troop = new S2CTroopInfo();
				troop.id = id;
				troop.count = 20;
				role.Troops.troops.Add(troop);
				role.Troops.troopsNum += troop.count;
			}
			// the formations the dock's level gives, empty (laid out for its ships), the first ready with the role's carrier:
			// the dock lists the formations the server sends (S2C_FORMATION_UNLOCK)
			DockFormations(role);
			S2CWarShipFormation first = Formation(role, 1);
			S2CAirCraftCarrier carrier = NewCarrier(role, FirstCarrier);
			first.airCraft = carrier.produceId;
			carrier.formationId = first.formationId;
			// in use (CVSellMsgBox), as DockFormationInfo shows a formation's carrier
			carrier.state = 1;
			first.state = WarshipFormationState.WFS_READY;
			// a few damaged ships, as after a battle
			role.Wound = new S2CTroop();
			S2CTroopInfo wound = new S2CTroopInfo();
			wound.id = 1;
			wound.count = 5;
			role.Wound.troops.Add(wound);
			role.Wound.troopsNum = 5;

			account.Roles[serverId] = role;
			_roles.Add(role.RoleId, role);
			return role;
		}

		#endregion

		private static string Describe(object msg)
		{
			PBLong l = msg as PBLong;
			if (l != null)
			{
				return "value " + l.value;
			}
			PBString s = msg as PBString;
			if (s != null)
			{
				return "\"" + s.value + "\"";
			}
			PBInt i = msg as PBInt;
			if (i != null)
			{
				return "value " + i.value;
			}
			PBIntKeyValue kv = msg as PBIntKeyValue;
			if (kv != null)
			{
				return kv.key + "=" + kv.value;
			}
			C2SLogin login = msg as C2SLogin;
			if (login != null)
			{
				return "auth_type " + login.auth_type + " device \"" + login.devicecode + "\"";
			}
			C2SAuth auth = msg as C2SAuth;
			if (auth != null)
			{
				return "user " + auth.user_id + " role " + auth.role_id + " server " + auth.server_id;
			}
			return "";
		}
	}
}
