// Stand-in for the game server's military: building and upgrading warships, unlocking warship
// types and weapons, academy research, repairing damaged ships, dismissing ships and damaged ships,
// fleet formations and the city's defence posture. Building, upgrading and repairing ships, unlocks
// and research take the resources, times, weapon parts and gold that their screens show (the Ship,
// Unlock and Skill tables; gold at once as InstantCost prices it).
using System;
using System.Collections.Generic;
using System.Globalization;
using net_pb;

namespace GameServerStandIn
{
	public partial class ServerRole
	{
		public List<S2CWarShipFormation> Formations = new List<S2CWarShipFormation>();
		public List<PBIntKeyValue> Skills = new List<PBIntKeyValue>();
		public List<int> Unlocks = new List<int>();
		public int GoAllOut;
		public int AutoDefence;
		// weapon parts (bag 8) by item id: a new role has the parts of its first weapon, as after a battle
		public Dictionary<int, int> WeaponParts = new Dictionary<int, int> { { 4101, 10 } };
		// a new role's first peace time (GameConfig row 79: Arg1 its days, Arg2 the dock level it ends at)
		public long FirstPeaceEnd = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 86400L * ServerTables.Int("GameConfig", 79, "Arg1");
	}

	public partial class ServerWorld
	{
		// the three ship classes repeat by rank: ids 1, 4, 7… battleships, 2, 5, 8… cruisers,
		// 3, 6, 9… destroyers; each class has its shipyard queue (QueueTimeType 7, 11, 12)
		private static readonly int[] ShipyardQueues = { 7, 11, 12 };
		private const int ShipClasses = 3;
		// a formation's ship grids, 4 to 9, after its carrier's plane grids 1 to 3 (DockFormationInfo counts grids 4 to 9,
		// ExlField_PirateData lays a fleet out on them)
		private const int FirstShipGrid = 4;
		private const int FormationGrids = 6;

		partial void RegisterMilitary()
		{
			On<C2STroop>(C2S_ActionEnumEnum.C2S_TROOP_BUILD, TroopBuild);
			On<C2SUpgradeTroop>(C2S_ActionEnumEnum.C2S_UPGRADE_TROOP, TroopUpgrade);
			On<C2STroop>(C2S_ActionEnumEnum.C2S_TROOP_DESTROY, TroopDestroy);
			On<C2STroop>(C2S_ActionEnumEnum.C2S_WOUND_DESTROY, WoundDestroy);
			On<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_RESEARCH_UNLOCK, ResearchUnlock);
			On<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_RESEARCH_SKILL_UP, ResearchSkillUp);
			On<C2SCure>(C2S_ActionEnumEnum.C2S_CURE, Cure);
			On(C2S_ActionEnumEnum.C2S_CURE_OUT_TIME_END, CureOutTimeEnd);
			On<C2SWarshipArrange>(C2S_ActionEnumEnum.C2S_ARRANGE_FORMATION_WARSHIP, ArrangeWarships);
			On<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_ARRANGE_AIRCRAFTCARRIER, ArrangeCarrier);
			On<PBInt>(C2S_ActionEnumEnum.C2S_ARRANGE_AUTO_CREEPS, AutoAddFormation);
			On<PBInt>(C2S_ActionEnumEnum.C2S_CANCLE_WARSHIP, AutoCutFormation);
			On<PBInt>(C2S_ActionEnumEnum.C2S_FORMATION_UPDATE_STATE, FormationState);
			On(C2S_ActionEnumEnum.C2S_IS_FIRST_PEACE_TIME, FirstPeaceTime);
			On<PBInt>(C2S_ActionEnumEnum.C2S_CHANGE_ALL_OUT, ChangeAllOut);
			On<PBInt>(C2S_ActionEnumEnum.C2S_CHANGE_AUTO_DEFNED, ChangeAutoDefence);
		}

		#region shipyards

		private static int ShipyardQueue(int shipId)
		{
			return ShipyardQueues[(shipId - 1) % ShipClasses];
		}

		/// <summary>
		/// A ship's column of the Ship table, times count.
		/// </summary>
		private static int ShipCost(int shipId, string column, int count)
		{
			return ServerTables.Int("Ship", shipId, column) * count;
		}

		/// <summary>
		/// opt_type 0: a shipyard queue (args: 2, ship id, count); 1: the ships at once for gold
		/// (ShipFactoryWarShipUnLock: the Ship row's NeedOil, NeedEnergy, NeedUranium, MakeShipSpeed).
		/// </summary>
		private void TroopBuild(ServerConnection c, C2STroop msg)
		{
			if (msg.count <= 0 || ServerTables.Row("Ship", msg.id) == null)
			{
				Error(c, ErrorNotAllowed, "no ships " + msg.id + " to build: " + msg.count);
				return;
			}
			int seconds = ShipCost(msg.id, "MakeShipSpeed", msg.count);
			if (!Pay(c, msg.opt_type == 1, seconds, ShipCost(msg.id, "NeedOil", msg.count), ShipCost(msg.id, "NeedEnergy", msg.count), ShipCost(msg.id, "NeedUranium", msg.count)))
			{
				return;
			}
			if (msg.opt_type == 1)
			{
				DeliverShips(c, msg.id, msg.count);
				return;
			}
			AddQueue(c, ShipyardQueue(msg.id), seconds, "2", msg.id.ToString(), msg.count.ToString());
		}

		/// <summary>
		/// Ships of one rank become the next rank of their class (args: 3, ship id, count), for the
		/// difference of the two ranks' costs and times.
		/// </summary>
		private void TroopUpgrade(ServerConnection c, C2SUpgradeTroop msg)
		{
			int next = msg.troopId + ShipClasses;
			if (msg.num <= 0 || TroopCount(c.Role.Troops, msg.troopId) < msg.num || ServerTables.Row("Ship", next) == null)
			{
				Error(c, ErrorNotEnough, "not " + msg.num + " ships " + msg.troopId + ", or no rank above: not upgraded");
				return;
			}
			int seconds = ShipCost(next, "MakeShipSpeed", msg.num) - ShipCost(msg.troopId, "MakeShipSpeed", msg.num);
			if (!Pay(c, msg.optType == 1, seconds, ShipCost(next, "NeedOil", msg.num) - ShipCost(msg.troopId, "NeedOil", msg.num), ShipCost(next, "NeedEnergy", msg.num) - ShipCost(msg.troopId, "NeedEnergy", msg.num), ShipCost(next, "NeedUranium", msg.num) - ShipCost(msg.troopId, "NeedUranium", msg.num)))
			{
				return;
			}
			if (msg.optType == 1)
			{
				UpgradeShips(c, msg.troopId, msg.num);
				return;
			}
			AddTroops(c.Role.Troops, msg.troopId, -msg.num);
			SendTroops(c, msg.troopId);
			AddQueue(c, ShipyardQueue(msg.troopId), seconds, "3", msg.troopId.ToString(), msg.num.ToString());
		}

		/// <summary>
		/// Dismisses up to count ships of one id from the barracks (S2C_TROOP).
		/// </summary>
		private void TroopDestroy(ServerConnection c, C2STroop msg)
		{
			int count = Math.Min(msg.count, TroopCount(c.Role.Troops, msg.id));
			if (count <= 0)
			{
				Error(c, ErrorNotEnough, "no ships " + msg.id + ": none dismissed");
				return;
			}
			AddTroops(c.Role.Troops, msg.id, -count);
			SendTroops(c, msg.id);
		}

		/// <summary>
		/// Dismisses up to count damaged ships of one id: the damaged list as it is now (S2C_WOUND).
		/// </summary>
		private void WoundDestroy(ServerConnection c, C2STroop msg)
		{
			int count = Math.Min(msg.count, TroopCount(c.Role.Wound, msg.id));
			if (count <= 0)
			{
				Error(c, ErrorNotEnough, "no damaged ships " + msg.id + ": none dismissed");
				return;
			}
			AddTroops(c.Role.Wound, msg.id, -count);
			c.Role.Wound.troops.RemoveAll(t => t.count == 0);
			c.Send(S2C_ActionEnumEnum.S2C_WOUND, c.Role.Wound, c.Role.Wound.troopsNum + " damaged ships left");
		}

		private void DeliverShips(ServerConnection c, int shipId, int count)
		{
			AddTroops(c.Role.Troops, shipId, count);
			SendTroops(c, shipId);
			S2CTroopInfo delivered = new S2CTroopInfo();
			delivered.id = shipId;
			delivered.count = count;
			c.Send(S2C_ActionEnumEnum.S2C_DELIVER_SHIP_CHANGE, delivered, count + " ships " + shipId + " delivered");
		}

		private void UpgradeShips(ServerConnection c, int shipId, int count)
		{
			if (TroopCount(c.Role.Troops, shipId) >= count)
			{
				AddTroops(c.Role.Troops, shipId, -count);
				SendTroops(c, shipId);
			}
			DeliverShips(c, shipId + ShipClasses, count);
		}

		private static int TroopCount(S2CTroop troops, int id)
		{
			foreach (S2CTroopInfo troop in troops.troops)
			{
				if (troop.id == id)
				{
					return troop.count;
				}
			}
			return 0;
		}

		/// <summary>
		/// Adds (or takes, when negative) ships of one id, down to none.
		/// </summary>
		private static void AddTroops(S2CTroop troops, int id, int count)
		{
			foreach (S2CTroopInfo troop in troops.troops)
			{
				if (troop.id == id)
				{
					int added = Math.Max(-troop.count, count);
					troop.count += added;
					troops.troopsNum += added;
					return;
				}
			}
			if (count > 0)
			{
				S2CTroopInfo added = new S2CTroopInfo();
				added.id = id;
				added.count = count;
				troops.troops.Add(added);
				troops.troopsNum += count;
			}
		}

		/// <summary>
		/// One ship id's new count in the barracks (S2C_TROOP: the client replaces its count), and the ship counts of
		/// the role data that changed with it (ShipCounts).
		/// </summary>
		private void SendTroops(ServerConnection c, int id)
		{
			SendTroops(c.Role, id);
		}

		private static void SendTroops(ServerRole role, int id)
		{
			S2CTroop reply = new S2CTroop();
			S2CTroopInfo troop = new S2CTroopInfo();
			troop.id = id;
			troop.count = TroopCount(role.Troops, id);
			reply.troops.Add(troop);
			reply.troopsNum = role.Troops.troopsNum;
			SocialSend(role, S2C_ActionEnumEnum.S2C_TROOP, reply, "ships " + id + ": " + troop.count);
			foreach (PBRoleData data in ShipCounts(role))
			{
				SocialSend(role, S2C_ActionEnumEnum.S2C_KILL_CHANGE_RESP, data, "role data " + data.type + " = " + data.data);
			}
		}

		/// <summary>
		/// What a queue other than a building's does when it ends (see FinishQueue).
		/// </summary>
		private void FinishMilitaryQueue(ServerConnection c, PBQueueTimeInfo queue)
		{
			List<string> args = queue.args.values;
			if (queue.type == QueueResearch)
			{
				SetSkill(c, int.Parse(args[0]), int.Parse(args[1]));
			}
			else if (queue.type == QueueHealing)
			{
				for (int i = 0; i + 1 < args.Count; i += 2)
				{
					AddTroops(c.Role.Troops, int.Parse(args[i]), int.Parse(args[i + 1]));
					SendTroops(c, int.Parse(args[i]));
				}
			}
			else if (args[0] == "1")
			{
				Unlock(c, int.Parse(args[1]));
			}
			else if (args[0] == "2")
			{
				DeliverShips(c, int.Parse(args[1]), int.Parse(args[2]));
			}
			else if (args[0] == "3")
			{
				// the ships left the barracks when the upgrade began
				DeliverShips(c, int.Parse(args[1]) + ShipClasses, int.Parse(args[2]));
			}
		}

		#endregion

		#region academy

		/// <summary>
		/// The gold the screens show for what is bought at once (ExlField_ItemInstantCost.GetCostGold):
		/// the InstantCost row of the cost type lists items by size, each worth its Arg1 for its Cost.
		/// </summary>
		private static int InstantGold(CostTypes type, long value)
		{
			Dictionary<string, string> row = ServerTables.Row("InstantCost", (int)type);
			if (value <= 0 || row == null)
			{
				return 0;
			}
			string[] items = row["CostItem"].Split(',');
			int last = int.Parse(items[items.Length - 1]);
			int cost = 0;
			while (value > 0 && ServerTables.Int("Item", last, "Arg1") > 0)
			{
				foreach (string item in items)
				{
					if (ServerTables.Int("Item", int.Parse(item), "Arg1") >= value)
					{
						return cost + ServerTables.Int("Item", int.Parse(item), "Cost");
					}
				}
				cost += ServerTables.Int("Item", last, "Cost");
				value -= ServerTables.Int("Item", last, "Arg1");
			}
			return cost;
		}

		/// <summary>
		/// A price as the screens show it (oil, electricity, uranium, seconds). At once: the gold of
		/// the time and of the resources the role lacks (ShipFactoryWarShipLock, StrengthenOneSkill,
		/// ShipFactoryWarShipUnLock, DockUI), then what it has of them. Otherwise the resources,
		/// refused when short.
		/// </summary>
		private bool Pay(ServerConnection c, bool atOnce, int seconds, int oil, int electric, int uranium)
		{
			if (!atOnce)
			{
				return TakeRes(c, oil, electric, uranium);
			}
			PBRoleInfo info = c.Role.Info;
			int gold = InstantGold(CostTypes.TIME, seconds) + InstantGold(CostTypes.STONE, oil - info.oil) + InstantGold(CostTypes.WOOD, electric - info.electric) + InstantGold(CostTypes.SILVER, uranium - info.uranium);
			if (!PayGold(c, gold))
			{
				return false;
			}
			return TakeRes(c, (int)Math.Min(oil, info.oil), (int)Math.Min(electric, info.electric), (int)Math.Min(uranium, info.uranium));
		}

		/// <summary>
		/// The price of an Unlock or Skill row: NeedOil, NeedEnergy, NeedUranium, OriginalTime.
		/// </summary>
		private bool PayRow(ServerConnection c, bool atOnce, string table, int id)
		{
			return Pay(c, atOnce, ServerTables.Int(table, id, "OriginalTime"), ServerTables.Int(table, id, "NeedOil"), ServerTables.Int(table, id, "NeedEnergy"), ServerTables.Int(table, id, "NeedUranium"));
		}

		/// <summary>
		/// key UnlockType (0 a shipyard queue with args 1, unlock id; 1 at once), value the unlock
		/// (ship type or weapon) id: its Unlock row's resources and time, and its weapon parts
		/// (Necessary3ID, Necessary3_Lv; -1 none).
		/// </summary>
		private void ResearchUnlock(ServerConnection c, PBIntKeyValue msg)
		{
			Dictionary<string, string> row = ServerTables.Row("Unlock", msg.value);
			if (row == null || c.Role.Unlocks.Contains(msg.value))
			{
				Error(c, ErrorNotAllowed, "unlock " + msg.value + " unknown or done already");
				return;
			}
			int part;
			int parts = ServerTables.Int("Unlock", msg.value, "Necessary3_Lv");
			bool needsParts = int.TryParse(row["Necessary3ID"], out part) && part != -1 && part != 0;
			int owned;
			c.Role.WeaponParts.TryGetValue(part, out owned);
			if (needsParts && owned < parts)
			{
				Error(c, ErrorItem, "weapon parts " + part + ": " + owned + " of " + parts);
				return;
			}
			if (!PayRow(c, msg.key == 1, "Unlock", msg.value))
			{
				return;
			}
			if (needsParts)
			{
				AddWeaponParts(c, part, -parts);
			}
			if (msg.key == 1)
			{
				Unlock(c, msg.value);
				return;
			}
			AddQueue(c, ShipyardQueue(ServerTables.Int("Unlock", msg.value, "SorWID")), ServerTables.Int("Unlock", msg.value, "OriginalTime"), "1", msg.value.ToString());
		}

		/// <summary>
		/// A weapon part's new count (bag 8: BarrackMgr.WeaponDebrisUpdate).
		/// </summary>
		private void AddWeaponParts(ServerConnection c, int part, int count)
		{
			int owned;
			c.Role.WeaponParts.TryGetValue(part, out owned);
			c.Role.WeaponParts[part] = owned + count;
			S2CItemUpdate update = new S2CItemUpdate();
			update.type = 8;
			update.item_id = part;
			update.num = owned + count;
			c.Send(S2C_ActionEnumEnum.S2C_ITEM_UPDATE_RESP, update, "weapon part " + part + " now " + update.num);
		}

		/// <summary>
		/// A warship type (UnlockType 1) gets its barrack record, none of its ships yet: what the shipyard counts as
		/// unlocked (ShipFactoryList.UnlockOk, JudgeIsUnLock).
		/// </summary>
		private void Unlock(ServerConnection c, int id)
		{
			c.Role.Unlocks.Add(id);
			int ship = ServerTables.Int("Unlock", id, "SorWID");
			if (ServerTables.Int("Unlock", id, "UnlockType") == 1 && !c.Role.Troops.troops.Exists(t => t.id == ship))
			{
				S2CTroopInfo troop = new S2CTroopInfo();
				troop.id = ship;
				c.Role.Troops.troops.Add(troop);
				SendTroops(c, ship);
			}
			PBInt reply = new PBInt();
			reply.value = id;
			c.Send(S2C_ActionEnumEnum.S2C_RESEARCH_UNLOCK_UPDATE, reply, "unlocked " + id);
		}

		/// <summary>
		/// key 0: the research queue (args: skill type, next level); 1: the next level at once. The
		/// Skill row of the next level gives the resources and time.
		/// </summary>
		private void ResearchSkillUp(ServerConnection c, PBIntKeyValue msg)
		{
			int level = SkillLevel(c.Role, msg.value) + 1;
			int id = 0;
			foreach (KeyValuePair<int, Dictionary<string, string>> row in ServerTables.Rows("Skill"))
			{
				if (row.Value["SkillID"] == msg.value.ToString() && row.Value["Skill_Lv"] == level.ToString())
				{
					id = row.Key;
				}
			}
			if (id == 0)
			{
				Error(c, ErrorNotAllowed, "skill " + msg.value + " has no level " + level);
				return;
			}
			if (msg.key == 1)
			{
				if (PayRow(c, true, "Skill", id))
				{
					SetSkill(c, msg.value, level);
				}
				return;
			}
			foreach (PBQueueTimeInfo queue in c.Role.Queues)
			{
				if (queue.type == QueueResearch)
				{
					Error(c, ErrorNotAllowed, "research queue busy: skill " + msg.value + " not started");
					return;
				}
			}
			if (PayRow(c, false, "Skill", id))
			{
				AddQueue(c, QueueResearch, ServerTables.Int("Skill", id, "OriginalTime"), msg.value.ToString(), level.ToString());
			}
		}

		private static int SkillLevel(ServerRole role, int skill)
		{
			foreach (PBIntKeyValue kv in role.Skills)
			{
				if (kv.key == skill)
				{
					return kv.value;
				}
			}
			return 0;
		}

		private void SetSkill(ServerConnection c, int skill, int level)
		{
			PBIntKeyValue kv = null;
			foreach (PBIntKeyValue known in c.Role.Skills)
			{
				if (known.key == skill)
				{
					kv = known;
				}
			}
			if (kv == null)
			{
				kv = new PBIntKeyValue();
				kv.key = skill;
				c.Role.Skills.Add(kv);
			}
			kv.value = level;
			c.Send(S2C_ActionEnumEnum.S2C_RESEARCH_SKILL_UPDATE, kv, "skill " + skill + " level " + level);
			c.SendEmpty(S2C_ActionEnumEnum.S2C_RESEARCH_SKILL_UPDATE_OPT_OK, null);
			SendBoosts(c);
		}

		#endregion

		#region dock: repair

		/// <summary>
		/// type HealType (0 the repair queue, args: ship id, count pairs; 1 at once for gold), for the
		/// Ship rows' HealOil, HealEnergy, HealUranium and HealTime (DockUI). The damaged ships leave
		/// the list now (S2C_CURE) and join the barracks when repaired.
		/// </summary>
		private void Cure(ServerConnection c, C2SCure msg)
		{
			List<string> args = new List<string>();
			int count = 0;
			int seconds = 0;
			int oil = 0;
			int electric = 0;
			int uranium = 0;
			foreach (C2SCureTroop ship in msg.wound)
			{
				int repaired = Math.Min(ship.count, TroopCount(c.Role.Wound, ship.id));
				if (repaired > 0)
				{
					args.Add(ship.id.ToString());
					args.Add(repaired.ToString());
					count += repaired;
					seconds += ShipCost(ship.id, "HealTime", repaired);
					oil += ShipCost(ship.id, "HealOil", repaired);
					electric += ShipCost(ship.id, "HealEnergy", repaired);
					uranium += ShipCost(ship.id, "HealUranium", repaired);
				}
			}
			if (count == 0)
			{
				Error(c, ErrorNotEnough, "no such damaged ships: nothing repaired");
				return;
			}
			// at once, the gold of the missing resources only, as DockUI.CheckHealNum prices it
			if (!Pay(c, msg.type == 1, 0, oil, electric, uranium))
			{
				return;
			}
			for (int i = 0; i < args.Count; i += 2)
			{
				AddTroops(c.Role.Wound, int.Parse(args[i]), -int.Parse(args[i + 1]));
			}
			c.Role.Wound.troops.RemoveAll(t => t.count == 0);
			c.Send(S2C_ActionEnumEnum.S2C_CURE, c.Role.Wound, c.Role.Wound.troopsNum + " damaged ships left");
			if (msg.type == 1)
			{
				for (int i = 0; i < args.Count; i += 2)
				{
					AddTroops(c.Role.Troops, int.Parse(args[i]), int.Parse(args[i + 1]));
					SendTroops(c, int.Parse(args[i]));
				}
				return;
			}
			AddQueue(c, QueueHealing, seconds, args.ToArray());
		}

		/// <summary>
		/// The client's countdown to the damaged ships' end (shipcure_outtime) ran out: the stand-in
		/// keeps them, and the countdown is off.
		/// </summary>
		private void CureOutTimeEnd(ServerConnection c)
		{
			c.Role.Info.shipcure_outtime = 0;
			PBInt reply = new PBInt();
			reply.value = 0;
			c.Send(S2C_ActionEnumEnum.S2C_CURE_OUT_TIME_UPDATE, reply, "no countdown");
		}

		#endregion

		#region dock: formations

		private static S2CWarShipFormation Formation(ServerRole role, int id)
		{
			foreach (S2CWarShipFormation formation in role.Formations)
			{
				if (formation.formationId == id)
				{
					return formation;
				}
			}
			S2CWarShipFormation added = new S2CWarShipFormation();
			added.formationId = id;
			// laid out for the kinds of the barracks, empty: the auto button fills the kinds its grids hold (CanAdd)
			for (int grid = FirstShipGrid; grid < FirstShipGrid + FormationGrids; grid++)
			{
				S2CGridWarShip ship = new S2CGridWarShip();
				ship.gridId = grid;
				ship.warShipId = grid - FirstShipGrid < role.Troops.troops.Count ? role.Troops.troops[grid - FirstShipGrid].id : 0;
				added.ship.Add(ship);
			}
			role.Formations.Add(added);
			return added;
		}

		/// <summary>
		/// The formations the dock's level gives (its DockUP row's boost 55, the formations' count, which the dock's
		/// formation list reads): those the role lacks are added, empty. Whether any was.
		/// </summary>
		private static bool DockFormations(ServerRole role)
		{
			int count;
			BuildingBoosts(role).TryGetValue((int)BoostsEnum.OTHER_MARCH_SLOTS, out count);
			int had = role.Formations.Count;
			for (int id = 1; id <= count; id++)
			{
				Formation(role, id);
			}
			return role.Formations.Count > had;
		}

		/// <summary>
		/// A building's new level: the formations a dock's gives are added and all of them sent (S2C_FORMATION_UNLOCK,
		/// which the dock's list takes whole).
		/// </summary>
		private void UnlockFormations(ServerConnection c)
		{
			if (!DockFormations(c.Role))
			{
				return;
			}
			S2CRoleWarShipFormation formations = new S2CRoleWarShipFormation();
			formations.formation.AddRange(c.Role.Formations);
			c.Send(S2C_ActionEnumEnum.S2C_FORMATION_UNLOCK, formations, formations.formation.Count + " formations");
		}

		private static S2CGridWarShip Grid(S2CWarShipFormation formation, int gridId)
		{
			foreach (S2CGridWarShip ship in formation.ship)
			{
				if (ship.gridId == gridId)
				{
					return ship;
				}
			}
			S2CGridWarShip added = new S2CGridWarShip();
			added.gridId = gridId;
			formation.ship.Add(added);
			return added;
		}

		private void SendFormation(ServerConnection c, S2CWarShipFormation formation)
		{
			int ships = 0;
			foreach (S2CGridWarShip ship in formation.ship)
			{
				ships += ship.num;
			}
			c.Send(S2C_ActionEnumEnum.S2C_FORMATION_UPDATE, formation, "formation " + formation.formationId + ": " + ships + " ships, carrier " + formation.airCraft);
		}

		/// <summary>
		/// Only the grids sent change (DockFormationInfo sends the edited ones); the formation holds
		/// no more ships of a kind than the barracks and its own grids hold.
		/// </summary>
		private void ArrangeWarships(ServerConnection c, C2SWarshipArrange msg)
		{
			S2CWarShipFormation formation = Formation(c.Role, msg.id);
			// the grids as they would be: ship id and count by grid
			Dictionary<int, S2CGridWarShip> grids = new Dictionary<int, S2CGridWarShip>();
			foreach (S2CGridWarShip grid in formation.ship)
			{
				grids[grid.gridId] = grid;
			}
			List<S2CGridWarShip> arranged = new List<S2CGridWarShip>();
			foreach (C2SFormationWarshipArrange arrange in msg.warshipId)
			{
				arranged.Add(NewGrid(arrange.gridId, arrange.warshipId, arrange.num));
				grids[arrange.gridId] = arranged[arranged.Count - 1];
			}
			Dictionary<int, int> ships = new Dictionary<int, int>();
			foreach (S2CGridWarShip grid in grids.Values)
			{
				int count;
				ships.TryGetValue(grid.warShipId, out count);
				ships[grid.warShipId] = count + grid.num;
			}
			foreach (C2SFormationWarshipArrange arrange in msg.warshipId)
			{
				if (arrange.num < 0 || (arrange.num > 0 && ships[arrange.warshipId] > TroopCount(c.Role.Troops, arrange.warshipId) + Held(formation, arrange.warshipId)))
				{
					Error(c, ErrorNotEnough, "formation " + msg.id + ": more ships " + arrange.warshipId + " than the barracks and the formation hold");
					return;
				}
			}
			SetGrids(c.Role, formation, arranged);
			SendFormation(c, formation);
		}

		private static S2CGridWarShip NewGrid(int gridId, int shipId, int num)
		{
			S2CGridWarShip grid = new S2CGridWarShip();
			grid.gridId = gridId;
			grid.warShipId = shipId;
			grid.num = num;
			return grid;
		}

		/// <summary>
		/// A formation's grids take the ships given: the barracks hold the ships in no formation, so the ships the grids
		/// held go back to them and those they take leave them; the barracks' new counts are sent.
		/// </summary>
		private static void SetGrids(ServerRole role, S2CWarShipFormation formation, List<S2CGridWarShip> grids)
		{
			HashSet<int> kinds = new HashSet<int>();
			foreach (S2CGridWarShip set in grids)
			{
				S2CGridWarShip grid = Grid(formation, set.gridId);
				AddTroops(role.Troops, grid.warShipId, grid.num);
				kinds.Add(grid.warShipId);
				grid.warShipId = set.warShipId;
				grid.num = set.num;
			}
			foreach (S2CGridWarShip set in grids)
			{
				AddTroops(role.Troops, set.warShipId, -set.num);
				kinds.Add(set.warShipId);
			}
			kinds.Remove(0);
			foreach (int kind in kinds)
			{
				SendTroops(role, kind);
			}
		}

		/// <summary>The ships of a kind in a formation's grids.</summary>
		private static int Held(S2CWarShipFormation formation, int shipId)
		{
			int held = 0;
			foreach (S2CGridWarShip grid in formation.ship)
			{
				held += grid.warShipId == shipId ? grid.num : 0;
			}
			return held;
		}

		/// <summary>
		/// The ships of a kind (0: of every kind, as DockMgr.GetAllWarShipFormationByID counts them) in the role's
		/// formations, at home or out, which the barracks do not hold.
		/// </summary>
		private static int FormationShips(ServerRole role, int shipId)
		{
			int ships = 0;
			foreach (S2CWarShipFormation formation in role.Formations)
			{
				foreach (S2CGridWarShip grid in formation.ship)
				{
					ships += shipId == 0 || grid.warShipId == shipId ? grid.num : 0;
				}
			}
			return ships;
		}

		/// <summary>
		/// key the formation, value the carrier's produce id (-1: none). A formation with a carrier is ready (one with
		/// none free, DockFormationInfo's 0/0); the carrier is in use in it (DockSelectAC), the one it had and the
		/// formation it leaves free.
		/// </summary>
		private void ArrangeCarrier(ServerConnection c, PBIntKeyValue msg)
		{
			S2CWarShipFormation formation = Formation(c.Role, msg.key);
			S2CAirCraftCarrier carrier = c.Role.Carriers.Find(cv => cv.produceId == msg.value);
			foreach (S2CAirCraftCarrier held in c.Role.Carriers.FindAll(cv => cv.produceId == formation.airCraft || cv == carrier))
			{
				S2CWarShipFormation left = c.Role.Formations.Find(f => f.formationId == held.formationId && f != formation);
				if (left != null)
				{
					left.airCraft = -1;
					left.state = WarshipFormationState.WFS_FREE;
					SendFormation(c, left);
				}
				held.formationId = held == carrier ? formation.formationId : 0;
				held.state = held == carrier ? 1 : 0;
				c.Send(S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_STATE_UPDATE, CarrierState(held), "carrier " + held.produceId + " in formation " + held.formationId);
			}
			formation.airCraft = carrier != null ? carrier.produceId : -1;
			formation.state = carrier == null ? WarshipFormationState.WFS_FREE : Math.Max(formation.state, WarshipFormationState.WFS_READY);
			SendFormation(c, formation);
		}

		/// <summary>
		/// Fills the grids with the kinds of ships the barracks hold most of (with the formation's own back in them), one
		/// kind a grid, each grid within the room its carrier gives (DockFormationInfo.SetNumAll: its Command a grid).
		/// </summary>
		private void AutoAddFormation(ServerConnection c, PBInt msg)
		{
			S2CWarShipFormation formation = Formation(c.Role, msg.value);
			S2CAirCraftCarrier carrier = c.Role.Carriers.Find(cv => cv.produceId == formation.airCraft);
			List<S2CTroopInfo> troops = new List<S2CTroopInfo>();
			foreach (S2CTroopInfo troop in c.Role.Troops.troops)
			{
				S2CTroopInfo idle = new S2CTroopInfo();
				idle.id = troop.id;
				idle.count = Math.Min(troop.count + Held(formation, troop.id), carrier != null ? CarrierValue(carrier, "Command") : int.MaxValue);
				troops.Add(idle);
			}
			troops.RemoveAll(t => t.count <= 0);
			troops.Sort((a, b) => b.count.CompareTo(a.count));
			List<S2CGridWarShip> grids = new List<S2CGridWarShip>();
			for (int i = 0; i < formation.ship.Count; i++)
			{
				grids.Add(NewGrid(formation.ship[i].gridId, i < troops.Count ? troops[i].id : 0, i < troops.Count ? troops[i].count : 0));
			}
			SetGrids(c.Role, formation, grids);
			SendFormation(c, formation);
		}

		/// <summary>
		/// A carrier's Command, Speed or Cargo at its level: _J + _X x level x QualityPre of its CVData row
		/// (ExlField_CVData.GetCommandRealValue).
		/// </summary>
		private static int CarrierValue(S2CAirCraftCarrier carrier, string column)
		{
			Dictionary<string, string> row = ServerTables.Row("CVData", carrier.infoId);
			return (int)(int.Parse(row[column + "_J"]) + float.Parse(row[column + "_X"], CultureInfo.InvariantCulture) * carrier.level * float.Parse(row["QualityPre"], CultureInfo.InvariantCulture));
		}

		private void AutoCutFormation(ServerConnection c, PBInt msg)
		{
			S2CWarShipFormation formation = Formation(c.Role, msg.value);
			// its grids keep their kinds, their ships back in the barracks
			SetGrids(c.Role, formation, formation.ship.ConvertAll(ship => NewGrid(ship.gridId, ship.warShipId, 0)));
			SendFormation(c, formation);
		}

		/// <summary>
		/// Toggles a formation between ready (1) and guard (2, DockMgr.GetState); a formation with no carrier
		/// (0, whose button DockFormationInfo hides) goes on guard.
		/// </summary>
		private void FormationState(ServerConnection c, PBInt msg)
		{
			S2CWarShipFormation formation = Formation(c.Role, msg.value);
			SendFormationState(c, formation, formation.state == WarshipFormationState.WFS_GUARD ? WarshipFormationState.WFS_READY : WarshipFormationState.WFS_GUARD);
		}

		/// <summary>
		/// 1 while the role is in its first peace time: before FirstPeaceEnd and with its dock below
		/// GameConfig row 79's Arg2; 0 after.
		/// </summary>
		private void FirstPeaceTime(ServerConnection c)
		{
			S2CBuildingInfo dock = c.Role.City.building_info.Find(b => b.type == (int)BuildingType.Dock);
			PBInt reply = new PBInt();
			reply.value = Now() < c.Role.FirstPeaceEnd && (dock == null || dock.level < ServerTables.Int("GameConfig", 79, "Arg2")) ? 1 : 0;
			c.Send(S2C_ActionEnumEnum.S2C_IS_FIRST_PEACE_TIME, reply, "first peace time " + reply.value);
		}

		#endregion

		#region dock: defence

		// DockAlertLayOut's toggles send 0 (off) or 1 (on)
		private void ChangeAllOut(ServerConnection c, PBInt msg)
		{
			if (msg.value != 0 && msg.value != 1)
			{
				Error(c, ErrorNotAllowed, "all out " + msg.value + ": neither off nor on");
				return;
			}
			c.Role.GoAllOut = msg.value;
			PBInt reply = new PBInt();
			reply.value = msg.value;
			c.Send(S2C_ActionEnumEnum.S2C_CHANGE_ALL_OUT, reply, "all out " + reply.value);
		}

		private void ChangeAutoDefence(ServerConnection c, PBInt msg)
		{
			if (msg.value != 0 && msg.value != 1)
			{
				Error(c, ErrorNotAllowed, "auto defence " + msg.value + ": neither off nor on");
				return;
			}
			c.Role.AutoDefence = msg.value;
			PBInt reply = new PBInt();
			reply.value = msg.value;
			c.Send(S2C_ActionEnumEnum.S2C_CHANGE_AUTO_DEFNED, reply, "auto defence " + reply.value);
		}

		#endregion
	}
}
