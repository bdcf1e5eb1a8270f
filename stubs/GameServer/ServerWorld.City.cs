// Stand-in for the game server's city: building, upgrading and demolishing buildings, unlocking
// plots, the timed queues (each ends on its own at its time; speed up with items, finish, cancel, ask
// the alliance for help, which a partner member gives, help allies: a partner member keeps a building
// going up on the help list, and helping earns loyalty up to a day's cap), what the resource buildings
// produce over time (their upgrade tables' HourlyIncome), the boosts the buildings' levels give (Boosts_n
// of Num_n) and the research levels' (BonusID of BonusNum), and moving the city on the world map. A level
// takes what the building's upgrade table shows for it (BuildingUpItemList: the building required, the
// item, electricity, oil, uranium and time, or all of it in gold as CityBuildNeedChecker prices it);
// demolishing and moving take the items the screens show (Item.tsv), or the demolition item's price in gold.
using System;
using System.Collections.Generic;
using System.Threading;
using net_pb;

namespace GameServerStandIn
{
	public partial class ServerRole
	{
		public int QueueIndex;
		// what the resource buildings have made and not yet handed over (oil, electricity, uranium)
		public double[] Produced = new double[3];
		public Timer Production;
		// the timers that end the queues at their time
		public Dictionary<PBQueueTimeInfo, Timer> QueueEnds = new Dictionary<PBQueueTimeInfo, Timer>();
		// the building and ship make queues the client runs itself (its own, index below 0): the stand-in's of them are not sent to it
		public HashSet<PBQueueTimeInfo> ClientRuns = new HashSet<PBQueueTimeInfo>();
		// the loyalty helping allies' queues has earned on the day HelpDay (days since 1970)
		public int HelpLoyaltyToday;
		public int HelpDay;
		// the allies' help requests it has helped (each once)
		public HashSet<PBAllianceHelpInfo> Helped = new HashSet<PBAllianceHelpInfo>();
	}

	public partial class ServerWorld
	{
		// queue types (QueueTimeType): 1 building, 2 research, 6 repair; 7, 11, 12 the shipyards
		private const int QueueBuilding = 1;
		private const int QueueResearch = 2;
		private const int QueueHealing = 6;
		// the speed-up items' ItemType (QueueTimeSpeedUp)
		private const int SpeedUpItemType = 23;
		// an alliance help request takes this many helps, each AllianceHelpSeconds off the queue
		private const int AllianceHelpMax = 5;
		private const int AllianceHelpSeconds = 60;
		// the resource buildings (BuildingType: OilRig, PowerPlant, NuclearReactor) hand over what they
		// make every ProductionSeconds
		private static readonly int[] ResourceBuildings = { 11, 12, 10 };
		private const int ProductionSeconds = 2;
		// a building's state (E_BuildLandType, CityBuildingMgr): at rest, or being built or upgraded
		private const int BuildingAtRest = 3;
		private const int BuildingGoingUp = 2;
		// the refusal of a building queue when the role's are all busy
		private const int ErrorQueueBusy = 9114;

		partial void RegisterCity()
		{
			On<C2SBuild>(C2S_ActionEnumEnum.C2S_BUILD, Build);
			On<C2SUpgrade>(C2S_ActionEnumEnum.C2S_UPGRADE, Upgrade);
			On<C2SDestroy>(C2S_ActionEnumEnum.C2S_DESTROY, Destroy);
			On<PBInt>(C2S_ActionEnumEnum.C2S_UNLOCK_LAND, UnlockLand);
			On<C2SSpeedUpTimeQueue>(C2S_ActionEnumEnum.C2S_TIME_QUEUE_SPEED_UP, QueueSpeedUp);
			On<PBQueueTimeInfo>(C2S_ActionEnumEnum.C2S_TIME_QUEUE_OVER, QueueOver);
			On<PBQueueTimeInfo>(C2S_ActionEnumEnum.C2S_TIME_QUEUE_DELETE, QueueDelete);
			On(C2S_ActionEnumEnum.C2S_RELOAD_TIME_QUEUE, ReloadQueues);
			On<C2SSpeedUpTimeQueue>(C2S_ActionEnumEnum.C2S_TIME_QUEUE_SPEED_UP_FAKE, FakeQueueSpeedUp);
			On<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_TIME_QUEUE_OVER_FAKE, FakeQueueOver);
			On<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_TIME_QUEUE_DELETE_FAKE, FakeQueueDelete);
			On<C2SAllianceHelpTime>(C2S_ActionEnumEnum.C2S_ALLIANCE_HELP_TIME, AllianceHelpTime);
			On<C2STeleport>(C2S_ActionEnumEnum.C2S_TELEPORT, Teleport);
			On(C2S_ActionEnumEnum.C2S_GUIDE_TELEPORT, GuideTeleport);
		}

		#region buildings

		private void Build(ServerConnection c, C2SBuild msg)
		{
			S2CBuildingInfo building = Building(c.Role, msg.land_id);
			if (building != null && (building.unlock == 0 || !building.is_empty && building.type != 0))
			{
				Error(c, ErrorNotAllowed, "land " + msg.land_id + " is locked or taken: not built");
				return;
			}
			// CityBuildingListUIMgr offers what the plot's space type (cityspace, cityspacetype) takes,
			// while the city has fewer than Building.BuildingNum of it
			Dictionary<string, string> space = ServerTables.Row("cityspace", msg.land_id);
			Dictionary<string, string> spaceType = space != null ? ServerTables.Row("cityspacetype", int.Parse(space["SpaceType"])) : null;
			int count = c.Role.City.building_info.FindAll(b => b.type == msg.build_id && !b.is_empty).Count;
			if (spaceType == null || Array.IndexOf(spaceType["CanBuildingID"].Split(','), msg.build_id.ToString()) < 0 || count >= ServerTables.Int("Building", msg.build_id, "BuildingNum"))
			{
				Error(c, ErrorNotAllowed, "building type " + msg.build_id + " not for land " + msg.land_id + ", or " + count + " of it already");
				return;
			}
			bool added = building == null;
			if (added)
			{
				building = new S2CBuildingInfo();
				building.id = msg.land_id;
				building.unlock = 1;
				c.Role.City.building_info.Add(building);
			}
			building.type = msg.build_id;
			building.level = 0;
			building.is_empty = false;
			if (!LevelUp(c, building, msg.opt_type == 1))
			{
				building.type = 0;
				building.is_empty = true;
				if (added)
				{
					c.Role.City.building_info.Remove(building);
				}
			}
		}

		private void Upgrade(ServerConnection c, C2SUpgrade msg)
		{
			S2CBuildingInfo building = Building(c.Role, msg.land_id);
			if (building == null || building.is_empty || FakeQueue(c.Role, QueueBuilding, msg.land_id) != null)
			{
				Error(c, ErrorNotAllowed, "no building on land " + msg.land_id + ", or one going up: not upgraded");
				return;
			}
			LevelUp(c, building, msg.opt_type == 1);
		}

		/// <summary>
		/// The building type's upgrade table (Building.Upgrade; the client finds it whatever its case).
		/// </summary>
		private static string UpgradeTable(int type)
		{
			Dictionary<string, string> row = ServerTables.Row("Building", type);
			return row != null ? row["Upgrade"] : "";
		}

		/// <summary>
		/// Gold: the next level at once, for the gold of the missing item, resources and time
		/// (CityBuildNeedChecker). Otherwise: the item and resources now, the level when the building
		/// queue ends (args: land, building type, target level, building slot). Either needs the
		/// level's row and its required building (NeedBuilding at NeedBuildingLv; -1 none).
		/// </summary>
		private bool LevelUp(ServerConnection c, S2CBuildingInfo building, bool gold)
		{
			int level = building.level + 1;
			string table = UpgradeTable(building.type);
			if (ServerTables.Row(table, level) == null)
			{
				Error(c, ErrorNotAllowed, "building type " + building.type + " has no level " + level);
				return false;
			}
			int needed = ServerTables.Int(table, level, "NeedBuilding");
			if (needed != -1 && !c.Role.City.building_info.Exists(b => b.type == needed && b.level >= ServerTables.Int(table, level, "NeedBuildingLv")))
			{
				Error(c, ErrorNotAllowed, "building type " + needed + " below level " + ServerTables.Int(table, level, "NeedBuildingLv") + ": land " + building.id + " stays");
				return false;
			}
			int item = ServerTables.Int(table, level, "NeedItem");
			int items = item > 0 ? ServerTables.Int(table, level, "NeedItemNum") : 0;
			int owned = Math.Min(items, ItemCount(c.Role, item));
			int seconds = ServerTables.Int(table, level, "OriginalTime");
			int electric = ServerTables.Int(table, level, "NeedNum_1");
			int oil = ServerTables.Int(table, level, "NeedNum_2");
			int uranium = ServerTables.Int(table, level, "NeedNum_3");
			if (gold)
			{
				PBRoleInfo info = c.Role.Info;
				int price = (items - owned) * ServerTables.Int("Item", item, "Cost") + InstantGold(CostTypes.STONE, oil - info.oil) + InstantGold(CostTypes.WOOD, electric - info.electric) + InstantGold(CostTypes.SILVER, uranium - info.uranium) + QueueGold(c.Role, seconds);
				if (!PayGold(c, price) || !TakeRes(c, (int)Math.Min(oil, info.oil), (int)Math.Min(electric, info.electric), (int)Math.Min(uranium, info.uranium)))
				{
					return false;
				}
				if (owned > 0)
				{
					AddItem(c, item, -owned);
				}
				building.level = level;
				building.state = BuildingAtRest;
				c.Send(S2C_ActionEnumEnum.S2C_BUILDING_INFO, building, "land " + building.id + " type " + building.type + " level " + level);
				BuildingLevelled(c, building);
				return true;
			}
			// the building slot (args[3]) as the client counts them (CityBuildNeedChecker.CheckNeedQueueTime): 1 the role's
			// own, 2 a second only while bought queue time (role data ITEM_TIME, s since 1970) runs
			int slot = c.Role.Queues.Exists(q => q.type == QueueBuilding && q.args.values[3] == "1") ? 2 : 1;
			if (slot == 2 && (RoleData(c.Role, (int)net_pb.RoleData.ITEM_TIME) <= Now() || c.Role.Queues.Exists(q => q.type == QueueBuilding && q.args.values[3] == "2")))
			{
				Error(c, ErrorQueueBusy, "the building queues are busy: land " + building.id + " waits");
				return false;
			}
			if (owned < items)
			{
				Error(c, ErrorItem, "item " + item + ": " + owned + " of " + items);
				return false;
			}
			if (!TakeRes(c, oil, electric, uranium))
			{
				return false;
			}
			if (items > 0)
			{
				AddItem(c, item, -items);
			}
			// a new building is level 1 while its queue runs
			building.level = Math.Max(building.level, 1);
			building.state = BuildingGoingUp;
			c.Send(S2C_ActionEnumEnum.S2C_BUILDING_INFO, building, "land " + building.id + " type " + building.type + " building");
			AddQueue(c, QueueBuilding, seconds, building.id.ToString(), building.type.ToString(), level.ToString(), slot.ToString());
			return true;
		}

		/// <summary>
		/// The gold of a building's time at once (CityBuildNeedChecker.GetNeedQueueTimeGold): 1 within
		/// the free time, else 1 and the time beyond it.
		/// </summary>
		private static int QueueGold(ServerRole role, int seconds)
		{
			int free = FreeTime(role);
			return seconds <= free ? 1 : InstantGold(CostTypes.TIME, seconds - free) + 1;
		}

		/// <summary>
		/// A queue the client runs itself while the base is below GameConfig row 104's Arg1
		/// (ClientControlMgr: building 1, the shipyards 7, 11 and 12): it finishes it for free whenever it
		/// likes.
		/// </summary>
		private static bool SelfControlled(ServerRole role, int type)
		{
			S2CBuildingInfo bas = role.City.building_info.Find(b => b.type == (int)BuildingType.CVBase);
			return (type == 1 || Array.IndexOf(ShipyardQueues, type) >= 0) && bas != null && bas.level < ServerTables.Int("GameConfig", 104, "Arg1");
		}

		/// <summary>
		/// The seconds a queue may be finished for free (VIPMgr.GetVIPLimit: VIPLimit FreeTime of the
		/// role's VIP level while it lasts, else of level 0).
		/// </summary>
		private static int FreeTime(ServerRole role)
		{
			int vip = role.Info.vip_expire_time > Now() ? role.Info.vip_level : 0;
			return ServerTables.Int("VIPLimit", vip, "FreeTime");
		}

		private void Destroy(ServerConnection c, C2SDestroy msg)
		{
			// opt_type 0 for the demolition item's price in gold (BuildingDeconstructUI shows its Cost),
			// 1 with the item itself
			S2CBuildingInfo building = Building(c.Role, msg.land_id);
			if (building == null || building.is_empty)
			{
				Error(c, ErrorNotFound, "no building on land " + msg.land_id + ": nothing demolished");
				return;
			}
			int item = (int)ItemType.ELEMOVE;
			if (msg.opt_type == 1)
			{
				if (ItemCount(c.Role, item) < 1)
				{
					Error(c, ErrorItem, "no demolition item " + item + ": land " + msg.land_id + " kept");
					return;
				}
				AddItem(c, item, -1);
			}
			else if (!PayGold(c, ServerTables.Int("Item", item, "Cost")))
			{
				return;
			}
			building.type = 0;
			building.level = 0;
			building.is_empty = true;
			c.Send(S2C_ActionEnumEnum.S2C_BUILDING_INFO, building, "land " + building.id + " free");
			SendBoosts(c);
		}

		private void UnlockLand(ServerConnection c, PBInt msg)
		{
			// a plot the role has not used yet is a free one
			S2CBuildingInfo building = Building(c.Role, msg.value);
			if (building == null)
			{
				building = new S2CBuildingInfo();
				building.id = msg.value;
				building.is_empty = true;
				c.Role.City.building_info.Add(building);
			}
			building.unlock = 1;
			c.Send(S2C_ActionEnumEnum.S2C_BUILDING_INFO, building, "land " + building.id + " unlocked");
		}

		/// <summary>
		/// The level a building stands at: a new one (level 1 while its first queue runs) has none yet.
		/// </summary>
		private static int BuiltLevel(ServerRole role, S2CBuildingInfo building)
		{
			PBQueueTimeInfo queue = FakeQueue(role, QueueBuilding, building.id);
			return queue != null && queue.args.values[2] == "1" ? 0 : building.level;
		}

		private static S2CBuildingInfo Building(ServerRole role, int landId)
		{
			foreach (S2CBuildingInfo building in role.City.building_info)
			{
				if (building.id == landId)
				{
					return building;
				}
			}
			return null;
		}

		#endregion

		#region resources

		/// <summary>
		/// A role that enters the game: its weapon parts (bag 8), and its resource buildings start
		/// producing for it (ServerWorld.EnterGame calls it).
		/// </summary>
		partial void EnterGameCity(ServerConnection c);

		partial void EnterGameCity(ServerConnection c)
		{
			foreach (KeyValuePair<int, int> part in c.Role.WeaponParts)
			{
				AddWeaponParts(c, part.Key, 0);
			}
			ServerRole role = c.Role;
			if (role.Production != null)
			{
				role.Production.Dispose();
			}
			role.Production = new Timer(state => Produce(c, role), null, ProductionSeconds * 1000, ProductionSeconds * 1000);
			SendBoosts(c);
		}

		/// <summary>
		/// The role's boosts (S2C_BOOST_RESP, its COMMON ones): what its buildings' levels give, each
		/// level's Boosts_1..3 of Num_1..3 in the building's upgrade table, summed (the storehouse's
		/// protected resources, boost 53, which StoreHouseUI and RoleRecourceList show), and what its
		/// research gives, each learned skill's Skill row at its level's BonusID of BonusNum.
		/// </summary>
		private void SendBoosts(ServerConnection c)
		{
			Dictionary<int, int> sums = BuildingBoosts(c.Role);
			foreach (Dictionary<string, string> row in ServerTables.Rows("Skill").Values)
			{
				if (row["Skill_Lv"] == SkillLevel(c.Role, int.Parse(row["SkillID"])).ToString())
				{
					int id = int.Parse(row["BonusID"]);
					int sum;
					sums.TryGetValue(id, out sum);
					sums[id] = sum + int.Parse(row["BonusNum"]);
				}
			}
			S2CBoosts common = new S2CBoosts();
			common.type = (int)RoleBoostsType.COMMON;
			foreach (KeyValuePair<int, int> sum in sums)
			{
				PBBoostsCount boost = new PBBoostsCount();
				boost.id = sum.Key;
				boost.count = sum.Value;
				common.boosts_count.Add(boost);
			}
			c.Send(S2C_ActionEnumEnum.S2C_BOOST_RESP, new List<S2CBoosts> { common }, sums.Count + " boosts of the buildings and research");
		}

		/// <summary>
		/// What a role's buildings' levels give, by boost id (its COMMON boosts; a battle report's leader's).
		/// </summary>
		private static Dictionary<int, int> BuildingBoosts(ServerRole role)
		{
			Dictionary<int, int> sums = new Dictionary<int, int>();
			foreach (S2CBuildingInfo building in role.City.building_info)
			{
				string table = UpgradeTable(building.type);
				for (int i = 1; BuiltLevel(role, building) > 0 && i <= 3; i++)
				{
					int id = ServerTables.Int(table, building.level, "Boosts_" + i);
					if (id > 0)
					{
						int sum;
						sums.TryGetValue(id, out sum);
						sums[id] = sum + ServerTables.Int(table, building.level, "Num_" + i);
					}
				}
			}
			return sums;
		}

		/// <summary>
		/// Each resource building makes its upgrade table's HourlyIncome at its level (the rates the
		/// city screens show: RoleAttrbute, BuildingUpItemList); whole units go to the role.
		/// </summary>
		private void Produce(ServerConnection c, ServerRole role)
		{
			lock (_lock)
			{
				if (c.Closed || c.Role != role)
				{
					role.Production.Dispose();
					return;
				}
				long[] made = new long[ResourceBuildings.Length];
				for (int i = 0; i < ResourceBuildings.Length; i++)
				{
					string table = ServerTables.Row("Building", ResourceBuildings[i])["Upgrade"];
					foreach (S2CBuildingInfo building in role.City.building_info)
					{
						if (building.type == ResourceBuildings[i] && BuiltLevel(role, building) > 0)
						{
							role.Produced[i] += ServerTables.Int(table, building.level, "HourlyIncome") * ProductionSeconds / 3600.0;
						}
					}
					made[i] = (long)role.Produced[i];
					role.Produced[i] -= made[i];
				}
				AddRes(c, made[0], made[1], made[2], 0);
			}
		}

		private bool PayGold(ServerConnection c, int gold)
		{
			if (c.Role.Info.gold < gold)
			{
				Error(c, ErrorGold, "not enough gold: " + c.Role.Info.gold + " of " + gold);
				return false;
			}
			AddGold(c, -gold);
			return true;
		}

		private void AddGold(ServerConnection c, int gold)
		{
			c.Role.Info.gold += gold;
			PBLong reply = new PBLong();
			reply.value = c.Role.Info.gold;
			c.Send(S2C_ActionEnumEnum.S2C_GOLD_RESP, reply, "gold " + reply.value);
		}

		/// <summary>
		/// Takes oil, electricity and uranium; a role short of any is refused and pays nothing.
		/// </summary>
		private bool TakeRes(ServerConnection c, int oil, int electric, int uranium)
		{
			PBRoleInfo info = c.Role.Info;
			if (info.oil < oil || info.electric < electric || info.uranium < uranium)
			{
				Error(c, ErrorNotEnough, "not enough resources: " + info.oil + ", " + info.electric + ", " + info.uranium + " of " + oil + ", " + electric + ", " + uranium);
				return false;
			}
			AddRes(c, -oil, -electric, -uranium, 0);
			return true;
		}

		/// <summary>
		/// Adds to each resource that changes and sends its update (value: the update type, 0 none).
		/// </summary>
		private void AddRes(ServerConnection c, long oil, long electric, long uranium, int type)
		{
			PBRoleInfo info = c.Role.Info;
			info.oil += oil;
			info.electric += electric;
			info.uranium += uranium;
			if (oil != 0)
			{
				SendRes(c, S2C_ActionEnumEnum.S2C_OIL_RESP, info.oil, type);
			}
			if (electric != 0)
			{
				SendRes(c, S2C_ActionEnumEnum.S2C_ELECTRIC_RESP, info.electric, type);
			}
			if (uranium != 0)
			{
				SendRes(c, S2C_ActionEnumEnum.S2C_URANIUM_RESP, info.uranium, type);
			}
		}

		private static void SendRes(ServerConnection c, int action, long amount, int type)
		{
			PBLongIntKeyValue update = new PBLongIntKeyValue();
			update.key = amount;
			update.value = type;
			c.Send(action, update, GameServer.S2CName(action) + " " + amount);
		}

		#endregion

		#region time queues

		private static int Now()
		{
			return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		private PBQueueTimeInfo AddQueue(ServerConnection c, int type, int seconds, params string[] args)
		{
			PBQueueTimeInfo queue = new PBQueueTimeInfo();
			queue.type = type;
			queue.index = ++c.Role.QueueIndex;
			queue.beginTime = Now();
			queue.endTime = queue.beginTime + seconds;
			queue.finalTime = queue.endTime;
			queue.args = new PBStrings();
			queue.args.values.AddRange(args);
			c.Role.Queues.Add(queue);
			// a building or upgrade in time, or a ship make (args 2), while the base is below GameConfig row 104's Arg1:
			// the client has put its own queue for it (ClientControlMgr.AddBuildingQueue, AddMakeShipsQueue) and tells
			// its speed-ups and end (the _FAKE messages)
			if ((type == QueueBuilding || args[0] == "2") && SelfControlled(c.Role, type))
			{
				c.Role.ClientRuns.Add(queue);
			}
			else
			{
				c.Send(S2C_ActionEnumEnum.S2C_TIME_QUEUE_INFO, queue, QueueName(queue) + " ends in " + seconds + " s");
			}
			EndAt(c, queue);
			return queue;
		}

		/// <summary>
		/// The queue ends on its own at its endTime (FinishQueue), if it is still there by then.
		/// </summary>
		private void EndAt(ServerConnection c, PBQueueTimeInfo queue)
		{
			ServerRole role = c.Role;
			StopQueueEnd(role, queue);
			long ms = Math.Max(0, (queue.endTime - Now()) * 1000L);
			role.QueueEnds[queue] = new Timer(state => QueueEnded(c, role, queue), null, ms, Timeout.Infinite);
		}

		private void QueueEnded(ServerConnection c, ServerRole role, PBQueueTimeInfo queue)
		{
			lock (_lock)
			{
				if (role.Queues.Contains(queue) && queue.endTime <= Now())
				{
					FinishQueue(c, queue);
				}
			}
		}

		private static void StopQueueEnd(ServerRole role, PBQueueTimeInfo queue)
		{
			Timer timer;
			if (role.QueueEnds.TryGetValue(queue, out timer))
			{
				timer.Dispose();
				role.QueueEnds.Remove(queue);
			}
		}

		private static PBQueueTimeInfo FindQueue(ServerRole role, int type, int index)
		{
			foreach (PBQueueTimeInfo queue in role.Queues)
			{
				if (queue.type == type && queue.index == index)
				{
					return queue;
				}
			}
			return null;
		}

		private static string QueueName(PBQueueTimeInfo queue)
		{
			return "queue " + queue.type + "/" + queue.index + " [" + string.Join(",", queue.args.values) + "]";
		}

		private void QueueSpeedUp(ServerConnection c, C2SSpeedUpTimeQueue msg)
		{
			PBQueueTimeInfo queue = FindQueue(c.Role, msg.queue_type, msg.queue_index);
			if (queue == null)
			{
				Error(c, ErrorNotFound, "no queue " + msg.queue_type + "/" + msg.queue_index + ": not sped up");
				return;
			}
			// speed_type 1 items, 2 finish (free window), 3 ask the alliance for help
			if (msg.speed_type == 3)
			{
				AskAllianceHelp(c, queue);
				return;
			}
			if (msg.speed_type == 2)
			{
				if (queue.endTime - Now() > FreeTime(c.Role) && !SelfControlled(c.Role, queue.type))
				{
					Error(c, ErrorNotAllowed, QueueName(queue) + ": " + (queue.endTime - Now()) + " s left, beyond the free time");
					return;
				}
				FinishQueue(c, queue);
				return;
			}
			// a speed-up item (QueueTimeSpeedUp: Item rows of ItemType 23, each its Arg1 seconds); those
			// not in the bag are bought with it for their Cost
			int count = Math.Max(1, msg.item_num);
			if (ServerTables.Int("Item", msg.item_id, "ItemType") != SpeedUpItemType)
			{
				Error(c, ErrorNoSpeedUp, "item " + msg.item_id + " speeds nothing up");
				return;
			}
			int owned = Math.Min(count, ItemCount(c.Role, msg.item_id));
			if (owned < count && !PayGold(c, (count - owned) * ServerTables.Int("Item", msg.item_id, "Cost")))
			{
				return;
			}
			if (owned > 0)
			{
				AddItem(c, msg.item_id, -owned);
			}
			queue.endTime -= ServerTables.Int("Item", msg.item_id, "Arg1") * count;
			if (queue.endTime <= Now())
			{
				FinishQueue(c, queue);
				return;
			}
			EndAt(c, queue);
			if (!c.Role.ClientRuns.Contains(queue))
			{
				c.Send(S2C_ActionEnumEnum.S2C_TIME_QUEUE_UPDATE, queue, QueueName(queue) + " ends in " + (queue.endTime - Now()) + " s");
			}
		}

		private void QueueOver(ServerConnection c, PBQueueTimeInfo msg)
		{
			PBQueueTimeInfo queue = FindQueue(c.Role, msg.type, msg.index);
			if (queue == null)
			{
				// the client's countdown asks every second until the queue is gone
				c.Send(S2C_ActionEnumEnum.S2C_TIME_QUEUE_DELETE, msg, "queue " + msg.type + "/" + msg.index + " unknown: gone");
				return;
			}
			if (queue.endTime > Now())
			{
				c.Send(S2C_ActionEnumEnum.S2C_TIME_QUEUE_UPDATE, queue, QueueName(queue) + " not over yet");
				return;
			}
			FinishQueue(c, queue);
		}

		/// <summary>
		/// The queue's effect, then its end (S2C_TIME_QUEUE_DELETE).
		/// </summary>
		private void FinishQueue(ServerConnection c, PBQueueTimeInfo queue)
		{
			List<string> args = queue.args.values;
			if (queue.type == QueueBuilding)
			{
				S2CBuildingInfo building = Building(c.Role, int.Parse(args[0]));
				if (building != null)
				{
					building.level = int.Parse(args[2]);
					building.state = BuildingAtRest;
					c.Send(S2C_ActionEnumEnum.S2C_BUILDING_INFO, building, "land " + building.id + " type " + building.type + " level " + building.level);
					BuildingLevelled(c, building);
				}
			}
			else if (queue.type == QueueForging)
			{
				FinishForgingQueue(c, queue);
			}
			else if (IsMissionQueue(queue.type))
			{
				MissionDone(c, queue);
			}
			else
			{
				FinishMilitaryQueue(c, queue);
			}
			c.Role.Queues.Remove(queue);
			StopQueueEnd(c.Role, queue);
			EndAllianceHelp(c, queue);
			queue.endTime = Now();
			if (!c.Role.ClientRuns.Remove(queue))
			{
				c.Send(S2C_ActionEnumEnum.S2C_TIME_QUEUE_DELETE, queue, QueueName(queue) + " finished");
			}
		}

		private void QueueDelete(ServerConnection c, PBQueueTimeInfo msg)
		{
			PBQueueTimeInfo queue = FindQueue(c.Role, msg.type, msg.index);
			if (queue == null)
			{
				c.Send(S2C_ActionEnumEnum.S2C_TIME_QUEUE_DELETE, msg, "queue " + msg.type + "/" + msg.index + " unknown: gone");
				return;
			}
			// a cancelled building queue gives its resources back; a building never finished frees its plot
			if (queue.type == QueueBuilding)
			{
				int level = int.Parse(queue.args.values[2]);
				string table = UpgradeTable(int.Parse(queue.args.values[1]));
				AddRes(c, ServerTables.Int(table, level, "NeedNum_2"), ServerTables.Int(table, level, "NeedNum_1"), ServerTables.Int(table, level, "NeedNum_3"), 0);
				S2CBuildingInfo building = Building(c.Role, int.Parse(queue.args.values[0]));
				if (building != null)
				{
					building.state = BuildingAtRest;
					if (level == 1)
					{
						building.type = 0;
						building.level = 0;
						building.is_empty = true;
					}
					c.Send(S2C_ActionEnumEnum.S2C_BUILDING_INFO, building, "land " + building.id + (building.is_empty ? " free again" : " at rest"));
				}
			}
			c.Role.Queues.Remove(queue);
			StopQueueEnd(c.Role, queue);
			EndAllianceHelp(c, queue);
			if (!c.Role.ClientRuns.Remove(queue))
			{
				c.Send(S2C_ActionEnumEnum.S2C_TIME_QUEUE_DELETE, queue, QueueName(queue) + " cancelled");
			}
		}

		/// <summary>
		/// A queue the client keeps itself (index below 0, ClientControlMgr) is told by type and,
		/// for a building, by its land: the stand-in's own queue of that kind, if it has one.
		/// </summary>
		private static PBQueueTimeInfo FakeQueue(ServerRole role, int type, int land)
		{
			foreach (PBQueueTimeInfo queue in role.Queues)
			{
				if (queue.type == type && (type != QueueBuilding || queue.args.values[0] == land.ToString()))
				{
					return queue;
				}
			}
			return null;
		}

		private void FakeQueueSpeedUp(ServerConnection c, C2SSpeedUpTimeQueue msg)
		{
			PBQueueTimeInfo queue = FakeQueue(c.Role, msg.queue_type, msg.queue_index);
			if (queue == null)
			{
				Error(c, ErrorNotFound, "no queue of type " + msg.queue_type + ": not sped up");
				return;
			}
			msg.queue_index = queue.index;
			QueueSpeedUp(c, msg);
		}

		private void FakeQueueOver(ServerConnection c, PBIntKeyValue msg)
		{
			PBQueueTimeInfo queue = FakeQueue(c.Role, msg.key, msg.value);
			if (queue != null)
			{
				FinishQueue(c, queue);
			}
		}

		private void FakeQueueDelete(ServerConnection c, PBIntKeyValue msg)
		{
			PBQueueTimeInfo queue = FakeQueue(c.Role, msg.key, msg.value);
			if (queue != null)
			{
				QueueDelete(c, queue);
			}
		}

		private void ReloadQueues(ServerConnection c)
		{
			PBQueueTimeInfoList reply = new PBQueueTimeInfoList();
			reply.queueTimeList.AddRange(c.Role.Queues);
			// the client's list is now the server's
			c.Role.ClientRuns.Clear();
			c.Send(S2C_ActionEnumEnum.S2C_RELOAD_TIME_QUEUE, reply, reply.queueTimeList.Count + " queues");
		}

		/// <summary>
		/// The queue's help button: the queue goes on the alliance's help list, once.
		/// </summary>
		private void AskAllianceHelp(ServerConnection c, PBQueueTimeInfo queue)
		{
			if (c.Role.Alliance == null || queue.is_helped == 1)
			{
				Error(c, ErrorNotAllowed, "no alliance, or help asked already: " + QueueName(queue) + " not on the help list");
				return;
			}
			queue.is_helped = 1;
			PBAllianceHelpInfo help = HelpRequest(c.Role, queue);
			c.Role.Alliance.Info.helps.Add(help);
			c.Send(S2C_ActionEnumEnum.S2C_TIME_QUEUE_UPDATE, queue, QueueName(queue) + " help asked");
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_NEW_HELP_RESP, help, "help " + help.queue_type + "/" + help.queue_index + " on the list");
			// a partner member of the alliance helps at once
			ServerRole partner = c.Role.Alliance.Members.Find(m => m.Partner);
			if (partner != null)
			{
				HelpAlly(partner, c.Role.Alliance, help);
			}
		}

		/// <summary>
		/// A queue's request on the help list, as AllianceTimeHelp lists it (until its end_time) and
		/// AllianceTimeHelpList describes it: a building's "land;type;level;slot", a research's "skill#level".
		/// </summary>
		private static PBAllianceHelpInfo HelpRequest(ServerRole role, PBQueueTimeInfo queue)
		{
			PBAllianceHelpInfo help = new PBAllianceHelpInfo();
			help.queue_type = queue.type;
			help.queue_index = queue.index;
			help.role_id = role.RoleId;
			help.user_id = role.Account.UserId;
			help.help_max = AllianceHelpMax;
			help.create_time = Now();
			help.end_time = queue.endTime;
			help.info = string.Join(queue.type == QueueBuilding ? ";" : "#", queue.args.values);
			return help;
		}

		/// <summary>
		/// A partner member keeps a building going up (the first of its buildings with a next level, for
		/// the upgrade table's time) and asks its alliance for help on it; when it is up, the next.
		/// </summary>
		private void PartnerBuilds(ServerAlliance alliance, ServerRole partner)
		{
			S2CBuildingInfo building = partner.City.building_info.Find(b => !b.is_empty && ServerTables.Row(UpgradeTable(b.type), b.level + 1) != null);
			if (building == null)
			{
				return;
			}
			PBQueueTimeInfo queue = new PBQueueTimeInfo();
			queue.type = QueueBuilding;
			queue.index = ++partner.QueueIndex;
			queue.beginTime = Now();
			queue.endTime = queue.beginTime + ServerTables.Int(UpgradeTable(building.type), building.level + 1, "OriginalTime");
			queue.finalTime = queue.endTime;
			queue.is_helped = 1;
			queue.args = new PBStrings();
			queue.args.values.AddRange(new string[] { building.id.ToString(), building.type.ToString(), (building.level + 1).ToString(), "1" });
			partner.Queues.Add(queue);
			PBAllianceHelpInfo help = HelpRequest(partner, queue);
			alliance.Info.helps.Add(help);
			foreach (ServerRole member in alliance.Members)
			{
				SocialSend(member, S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_NEW_HELP_RESP, help, "help " + help.queue_type + "/" + help.queue_index + " of role " + help.role_id + " on the list");
			}
			PartnerQueueEndsAt(alliance, partner, queue);
		}

		private void PartnerQueueEndsAt(ServerAlliance alliance, ServerRole partner, PBQueueTimeInfo queue)
		{
			StopQueueEnd(partner, queue);
			long ms = Math.Max(0, (queue.endTime - Now()) * 1000L);
			partner.QueueEnds[queue] = new Timer(state => PartnerQueueEnded(alliance, partner, queue), null, ms, Timeout.Infinite);
		}

		private void PartnerQueueEnded(ServerAlliance alliance, ServerRole partner, PBQueueTimeInfo queue)
		{
			lock (_lock)
			{
				if (!partner.Queues.Remove(queue))
				{
					return;
				}
				StopQueueEnd(partner, queue);
				Building(partner, int.Parse(queue.args.values[0])).level = int.Parse(queue.args.values[2]);
				PBAllianceHelpInfo help = alliance.Info.helps.Find(h => h.role_id == partner.RoleId && h.queue_type == queue.type && h.queue_index == queue.index);
				if (help != null)
				{
					alliance.Info.helps.Remove(help);
					S2CAllianceHelpTime notice = new S2CAllianceHelpTime();
					notice.role_id = help.role_id;
					notice.queue_type = help.queue_type;
					notice.index = help.queue_index;
					foreach (ServerRole member in alliance.Members)
					{
						SocialSend(member, S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_DEL_TIME_QUEUE_RESP, notice, "help " + notice.queue_type + "/" + notice.index + " off the list");
					}
				}
				if (partner.Alliance == alliance)
				{
					PartnerBuilds(alliance, partner);
				}
			}
		}

		/// <summary>
		/// A queue that ends leaves the alliance's help list.
		/// </summary>
		private void EndAllianceHelp(ServerConnection c, PBQueueTimeInfo queue)
		{
			if (c.Role.Alliance == null || queue.is_helped != 1)
			{
				return;
			}
			c.Role.Alliance.Info.helps.RemoveAll(h => h.role_id == c.Role.RoleId && h.queue_type == queue.type && h.queue_index == queue.index);
			S2CAllianceHelpTime reply = new S2CAllianceHelpTime();
			reply.role_id = c.Role.RoleId;
			reply.queue_type = queue.type;
			reply.index = queue.index;
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_DEL_TIME_QUEUE_RESP, reply, "help " + queue.type + "/" + queue.index + " off the list");
		}

		/// <summary>
		/// Helping an ally's queue, or (optType 1) all of them, never one's own nor one helped already: each help takes
		/// AllianceHelpSeconds off the ally's queue. The reply goes to the helper: role 0 for
		/// help-all, else the queue helped.
		/// </summary>
		private void AllianceHelpTime(ServerConnection c, C2SAllianceHelpTime msg)
		{
			if (c.Role.Alliance == null)
			{
				Error(c, ErrorNotAllowed, "no alliance: nobody to help");
				return;
			}
			int helped = 0;
			foreach (PBAllianceHelpInfo help in c.Role.Alliance.Info.helps.ToArray())
			{
				bool all = msg.opt_type == 1;
				if (help.role_id != c.Role.RoleId && (all || (help.role_id == msg.role_id && help.queue_type == msg.queue_type && help.queue_index == msg.index)) && c.Role.Helped.Add(help))
				{
					HelpAlly(c.Role, c.Role.Alliance, help);
					helped++;
				}
			}
			if (helped == 0)
			{
				Error(c, ErrorNotFound, "no ally's help request of role " + msg.role_id + " queue " + msg.queue_type + "/" + msg.index);
				return;
			}
			EarnHelpLoyalty(c, helped);
			S2CAllianceHelpTime reply = new S2CAllianceHelpTime();
			reply.role_id = msg.opt_type == 1 ? 0 : msg.role_id;
			reply.queue_type = msg.queue_type;
			reply.index = msg.index;
			c.Send(S2C_ActionEnumEnum.S2C_ALLIANCE_HELP_TIME_RESP, reply, "helped role " + reply.role_id + " queue " + reply.queue_type + "/" + reply.index);
		}

		/// <summary>
		/// One help: AllianceHelpSeconds off the ally's queue (its S2C_TIME_QUEUE_UPDATE), the help
		/// count up on every other member's list, the request off the list when it has all its helps.
		/// </summary>
		private void HelpAlly(ServerRole helper, ServerAlliance alliance, PBAllianceHelpInfo help)
		{
			help.cur_help++;
			ServerRole ally;
			PBQueueTimeInfo queue = _roles.TryGetValue(help.role_id, out ally) ? FindQueue(ally, help.queue_type, help.queue_index) : null;
			if (queue != null)
			{
				queue.endTime -= AllianceHelpSeconds;
				help.end_time = queue.endTime;
				SocialSend(ally, S2C_ActionEnumEnum.S2C_TIME_QUEUE_UPDATE, queue, QueueName(queue) + " helped by " + helper.RoleId);
				if (ally.SocialConnection != null && ally.SocialConnection.Role == ally)
				{
					EndAt(ally.SocialConnection, queue);
				}
				else if (ally.Partner)
				{
					PartnerQueueEndsAt(alliance, ally, queue);
				}
			}
			S2CAllianceHelpTime notice = new S2CAllianceHelpTime();
			notice.role_id = help.role_id;
			notice.queue_type = help.queue_type;
			notice.index = help.queue_index;
			bool done = help.cur_help >= help.help_max;
			if (done)
			{
				alliance.Info.helps.Remove(help);
			}
			foreach (ServerRole member in alliance.Members)
			{
				if (member != helper)
				{
					SocialSend(member, S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_HELP_NUM_ADD, notice, "help " + notice.queue_type + "/" + notice.index + " of role " + notice.role_id + ": " + help.cur_help);
				}
				if (done)
				{
					SocialSend(member, S2C_ActionEnumEnum.S2C_ALLIANCE_NOTICE_DEL_TIME_QUEUE_RESP, notice, "help " + notice.queue_type + "/" + notice.index + " off the list");
				}
			}
		}

		/// <summary>
		/// Helping allies earns HelpLoyalty loyalty a help while the day's (the daily count
		/// AllianceHelpLoyalty, which AllianceTimeHelp shows against GameConfig row 12's Arg3) is below that cap.
		/// </summary>
		private void EarnHelpLoyalty(ServerConnection c, int helps)
		{
			int loyalty = Math.Min(HelpLoyalty * helps, ServerTables.Int("GameConfig", 12, "Arg3") - HelpLoyaltyCount(c.Role).count);
			if (loyalty > 0)
			{
				c.Role.HelpLoyaltyToday += loyalty;
				AddLoyalty(c, loyalty);
				c.Send(S2C_ActionEnumEnum.S2C_DAILY_COUNT_RESP, HelpLoyaltyCount(c.Role), "help loyalty today " + c.Role.HelpLoyaltyToday);
			}
		}

		private static PBCount HelpLoyaltyCount(ServerRole role)
		{
			if (role.HelpDay != Now() / 86400)
			{
				role.HelpDay = Now() / 86400;
				role.HelpLoyaltyToday = 0;
			}
			PBCount count = new PBCount();
			count.id = (int)DayCountEnum.AllianceHelpLoyalty;
			count.count = role.HelpLoyaltyToday;
			return count;
		}

		#endregion

		#region teleport

		/// <summary>
		/// A move to a point of the sea (land x 0..World.UnitWidth / 2, y 0..World.UnitHeight) where
		/// nothing stands, for one relocation item (EITEMID.SCROLLTELEPORT) or, with none (Worldteleport's buy view), its
		/// Item row's Cost in gold.
		/// </summary>
		private void Teleport(ServerConnection c, C2STeleport msg)
		{
			int x = msg.target.x;
			int y = msg.target.y;
			if (x < 0 || x > World.UnitWidth / 2 || y < 0 || y > World.UnitHeight || RssAt(x, y) != null)
			{
				Error(c, ErrorNotAllowed, "point " + x + "," + y + " off the sea or taken: the city stays");
				return;
			}
			int item = (int)EITEMID.SCROLLTELEPORT;
			if (ItemCount(c.Role, item) > 0)
			{
				AddItem(c, item, -1);
			}
			else if (!PayGold(c, ServerTables.Int("Item", item, "Cost")))
			{
				return;
			}
			MoveCity(c, x, y);
		}

		/// <summary>
		/// The guide's move (UIGuideMgr.SendGoToCVPMsg, of the guide FreshmanGuideMgr.JodgeGoToCVP starts):
		/// the city goes next to its alliance's stronghold (CVP).
		/// </summary>
		private void GuideTeleport(ServerConnection c)
		{
			if (c.Role.Alliance == null || c.Role.Alliance.Info.towerPoint == null)
			{
				Error(c, ErrorNotFound, "no alliance stronghold: the city stays");
				return;
			}
			MoveCity(c, c.Role.Alliance.Info.towerPoint.x + 2, c.Role.Alliance.Info.towerPoint.y);
		}

		private void MoveCity(ServerConnection c, int x, int y)
		{
			PBPoint point = new PBPoint();
			point.x = x;
			point.y = y;
			c.Role.Info.point = point;
			c.Send(S2C_ActionEnumEnum.S2C_CITY_POINT_CHANGE, point, "city at " + x + "," + y);
			S2CTeleport reply = new S2CTeleport();
			reply.type = 0;
			reply.rss = new PBRss();
			reply.rss.point = point;
			reply.rss.roleId = c.Role.RoleId;
			reply.rss.userId = c.Role.Account.UserId;
			reply.rss.level = c.Role.Info.level;
			c.Send(S2C_ActionEnumEnum.S2C_TELEPORT, reply, "city at " + x + "," + y);
		}

		#endregion
	}
}
