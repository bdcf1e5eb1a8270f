// Stand-in for the game server's equipment: forging gear from a recipe and advancing it (their
// materials and silver from EquipmentMake and EquipmentPromote, gold from InstantCost; the forging
// queue or at once), wearing and taking off gear on the grids of the loadout in use, switching
// loadouts, socketing gems from the gem bag and removing them, decomposing gear for its recipe's
// materials, combining gems and materials.
using System.Collections.Generic;
using net_pb;

namespace GameServerStandIn
{
	public partial class ServerRole
	{
		public List<PBItem> Equipment = new List<PBItem>();
		public S2CRoleEquip EquipPanels = NewEquipPanels();
		// the gem bag (3) and the material bag (4) of S2C_ITEM_REFRESH_RESP: a few of the lowest level
		public List<PBItem> Gems = NewBagItems(ServerWorld.Gem, 10);
		public List<PBItem> Materials = NewBagItems(ServerWorld.Material, 100);

		private static List<PBItem> NewBagItems(int itemId, int num)
		{
			PBItem item = new PBItem();
			item.item_id = itemId;
			item.num = num;
			return new List<PBItem> { item };
		}

		/// <summary>
		/// Two loadouts, the first in use, each with six empty grids, all grids open.
		/// </summary>
		private static S2CRoleEquip NewEquipPanels()
		{
			S2CRoleEquip panels = new S2CRoleEquip();
			panels.openGrid = new PBInts();
			for (int id = 1; id <= 2; id++)
			{
				S2CEquipPanel panel = new S2CEquipPanel();
				panel.id = id;
				panel.isUse = id == 1;
				for (int grid = 1; grid <= 6; grid++)
				{
					PBIntKeyValue slot = new PBIntKeyValue();
					slot.key = grid;
					panel.equip.Add(slot);
					if (id == 1)
					{
						panels.openGrid.ids.Add(grid);
					}
				}
				panels.equipPanel.Add(panel);
			}
			return panels;
		}
	}

	public partial class ServerWorld
	{
		private const int BagGem = 3;
		private const int BagMaterial = 4;
		// the rows of Assets/Resources/Data: Gem 50101 (GemID 501, GemLv 1) and 50102 (GemLv 2);
		// Material 30101 (CombineID 30102) and 30102. Two of a kind make one of the next.
		public const int Gem = 50101;
		public const int Material = 30101;
		private static readonly Dictionary<int, int> CombineInto = new Dictionary<int, int> { { Gem, 50102 }, { Material, 30102 } };

		partial void RegisterEquipment()
		{
			On<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_EQUIP_CONBINE, ForgeEquipment);
			On<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_EQUIP_ADVANCE, AdvanceEquipment);
			On<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_EQUIP_PUTON, PutOnEquipment);
			On<PBInt>(C2S_ActionEnumEnum.C2S_EQUIP_PUTOFF, PutOffEquipment);
			On<PBInt>(C2S_ActionEnumEnum.C2S_EQUIP_PANEL_EXCHANGE, SwitchEquipPanel);
			On<C2SInlayGem>(C2S_ActionEnumEnum.C2S_EQUIP_INLAY_GEM, EmbedGem);
			On<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_EQUIP_REMOVE_GEM, RemoveGem);
			On<PBInt>(C2S_ActionEnumEnum.C2S_EQUIP_DECOMPOSE, DecomposeEquipment);
			On<PBInt>(C2S_ActionEnumEnum.C2S_MATERIAL_GEM_COMBINE, (c, m) => Combine(c, c.Role.Gems, BagGem, m.value, 1));
			On<PBInt>(C2S_ActionEnumEnum.C2S_MATERIAL_GEM_COMBINE_All, (c, m) => Combine(c, c.Role.Gems, BagGem, m.value, BagCount(c.Role.Gems, m.value) / 2));
			// AirMaterialInfo.ClickOK: key = the material, value = the pairs to combine
			On<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_MATERIAL_COMBINE, (c, m) => Combine(c, c.Role.Materials, BagMaterial, m.key, m.value));
		}

		/// <summary>
		/// key = the recipe (EquipmentMake id, the gear's equip_id), value = 1 for gold at once, 0 on the
		/// forging queue (args: recipe, quality, 0, level), at whose end the gear is handed over.
		/// </summary>
		private void ForgeEquipment(ServerConnection c, PBIntKeyValue msg)
		{
			Dictionary<string, string> row = ServerTables.Row("EquipmentMake", msg.key);
			if (row == null)
			{
				Error(c, ErrorNotFound, "no recipe " + msg.key);
				return;
			}
			if (!PayGear(c, row, msg.value))
			{
				return;
			}
			string[] args = { msg.key.ToString(), row["Quality"], "0", "1" };
			if (msg.value == 1)
			{
				FinishGear(c, new List<string>(args));
				return;
			}
			AddQueue(c, QueueForging, int.Parse(row["OriginalTime"]), args);
		}

		/// <summary>
		/// key = the gear, value = 1 for gold at once, 0 on the forging queue (args: equip_id, the next
		/// quality, the gear, its level): the EquipmentPromote row of its equip_id and quality, once the
		/// gear has reached its quality's LevelLimit PromoteLevel.
		/// </summary>
		private void AdvanceEquipment(ServerConnection c, PBIntKeyValue msg)
		{
			PBItem gear = Gear(c, msg.key);
			if (gear == null)
			{
				return;
			}
			Dictionary<string, string> row = null;
			foreach (Dictionary<string, string> each in ServerTables.Rows("EquipmentPromote").Values)
			{
				if (each["EquipID"] == gear.equip_info.equip_id.ToString() && each["NeedQuality"] == gear.equip_info.quality.ToString())
				{
					row = each;
				}
			}
			int promoteLevel = ServerTables.Int("LevelLimit", gear.equip_info.quality, "PromoteLevel");
			if (row == null || promoteLevel < 0 || gear.equip_info.level < promoteLevel)
			{
				Error(c, ErrorNotAllowed, "gear " + gear.item_id + " cannot advance from quality " + gear.equip_info.quality);
				return;
			}
			if (!PayGear(c, row, msg.value))
			{
				return;
			}
			string[] args = { gear.equip_info.equip_id.ToString(), row["PromoteQuality"], gear.item_id.ToString(), gear.equip_info.level.ToString() };
			if (msg.value == 1)
			{
				FinishGear(c, new List<string>(args));
				return;
			}
			AddQueue(c, QueueForging, int.Parse(row["OriginalTime"]), args);
		}

		/// <summary>
		/// The four materials of a forging or advancing row and its NeedSilver (uranium); at once (1) also
		/// the gold of its OriginalTime, and of the silver when the role is short of it
		/// (EquipmentComBinUI.InitSilverGold).
		/// </summary>
		private bool PayGear(ServerConnection c, Dictionary<string, string> row, int atOnce)
		{
			if (c.Role.Queues.Exists(queue => queue.type == QueueForging) && atOnce != 1)
			{
				Error(c, ErrorNotAllowed, "the forging queue is busy");
				return false;
			}
			string[] ids = { row["MaterialID_1"], row["MaterialID_2"], row["MaterialID_3"], row["MaterialID_4"] };
			string[] nums = { row["MaterialsNUM_1"], row["MaterialsNUM_2"], row["MaterialsNUM_3"], row["MaterialsNUM_4"] };
			int silver = int.Parse(row["NeedSilver"]);
			if (!HasMaterials(c, ids, nums) || (atOnce != 1 && c.Role.Info.uranium < silver))
			{
				Error(c, ErrorNotEnough, "materials or silver short");
				return false;
			}
			if (atOnce == 1)
			{
				int gold = InstantGold(1, int.Parse(row["OriginalTime"]));
				if (c.Role.Info.uranium < silver)
				{
					gold += InstantGold(2, silver);
					silver = 0;
				}
				if (!PayCarrierGold(c, gold))
				{
					return false;
				}
			}
			TakeMaterials(c, ids, nums);
			return PayUranium(c, silver);
		}

		/// <summary>
		/// Forged gear (args[2] "0") joins the equipment; advanced gear (args[2] the gear) takes its new
		/// quality.
		/// </summary>
		private void FinishGear(ServerConnection c, List<string> args)
		{
			if (args[2] == "0")
			{
				PBItem forged = new PBItem();
				forged.item_id = c.Role.NextProduceId++;
				forged.num = 1;
				forged.is_new = true;
				forged.equip_info = new PBEquipInfo();
				forged.equip_info.equip_id = int.Parse(args[0]);
				forged.equip_info.quality = int.Parse(args[1]);
				forged.equip_info.level = int.Parse(args[3]);
				c.Role.Equipment.Add(forged);
				c.Send(S2C_ActionEnumEnum.S2C_EQUIP_ADD, forged, "gear " + forged.item_id + " (" + args[0] + ")");
				return;
			}
			PBItem gear = Gear(c, int.Parse(args[2]));
			if (gear != null)
			{
				gear.equip_info.quality = int.Parse(args[1]);
				c.Send(S2C_ActionEnumEnum.S2C_EQUIP_UPDATE, gear, "gear " + gear.item_id + " quality " + gear.equip_info.quality);
			}
		}

		/// <summary>
		/// key = the grid of the loadout in use, value = the gear.
		/// </summary>
		private void PutOnEquipment(ServerConnection c, PBIntKeyValue msg)
		{
			if (Gear(c, msg.value) == null)
			{
				return;
			}
			SetEquipGrid(c, msg.key, msg.value, S2C_ActionEnumEnum.S2C_EQUIP_PUTON_RESP);
		}

		private void PutOffEquipment(ServerConnection c, PBInt msg)
		{
			SetEquipGrid(c, msg.value, 0, S2C_ActionEnumEnum.S2C_EQUIP_PUTOFF_RESP);
		}

		/// <summary>
		/// arg1 = 1 worn or 0 taken off, arg2 = the grid, arg3 = the gear.
		/// </summary>
		private void SetEquipGrid(ServerConnection c, int grid, int gear, int action)
		{
			foreach (S2CEquipPanel panel in c.Role.EquipPanels.equipPanel)
			{
				if (!panel.isUse)
				{
					continue;
				}
				foreach (PBIntKeyValue slot in panel.equip)
				{
					if (slot.key == grid)
					{
						slot.value = gear;
						PBArg3 reply = new PBArg3();
						reply.arg1 = gear != 0 ? 1 : 0;
						reply.arg2 = grid;
						reply.arg3 = gear;
						c.Send(action, reply, "loadout " + panel.id + " grid " + grid + " gear " + gear);
						return;
					}
				}
			}
			Error(c, ErrorNotFound, "no grid " + grid + " in the loadout in use");
		}

		private void SwitchEquipPanel(ServerConnection c, PBInt msg)
		{
			bool found = false;
			foreach (S2CEquipPanel panel in c.Role.EquipPanels.equipPanel)
			{
				found |= panel.id == msg.value;
			}
			if (!found)
			{
				Error(c, ErrorNotFound, "no loadout " + msg.value + ": not switched");
				return;
			}
			foreach (S2CEquipPanel panel in c.Role.EquipPanels.equipPanel)
			{
				panel.isUse = panel.id == msg.value;
			}
			c.Send(S2C_ActionEnumEnum.S2C_EQUIP_PANEL_EXCHANGE_RESP, msg, "loadout " + msg.value + " in use");
		}

		/// <summary>
		/// A gem of the gem bag (3) goes into the gear's hole (a gem already there goes back to the bag);
		/// the gear shows its gems (equip_info.gems: hole, gem).
		/// </summary>
		private void EmbedGem(ServerConnection c, C2SInlayGem msg)
		{
			PBItem gear = Gear(c, msg.equipItemId);
			if (gear == null)
			{
				return;
			}
			if (ServerTables.Row("Gem", msg.gemId) == null || BagCount(c.Role.Gems, msg.gemId) < 1)
			{
				Error(c, ErrorItem, "no gem " + msg.gemId + " in the bag: not socketed");
				return;
			}
			SetBagCount(c, c.Role.Gems, BagGem, msg.gemId, BagCount(c.Role.Gems, msg.gemId) - 1);
			TakeGem(c, gear, msg.gemGridId);
			PBIntKeyValue gem = new PBIntKeyValue();
			gem.key = msg.gemGridId;
			gem.value = msg.gemId;
			gear.equip_info.gems.Add(gem);
			c.Send(S2C_ActionEnumEnum.S2C_EQUIP_UPDATE, gear, "gear " + gear.item_id + " gem " + msg.gemId + " in hole " + msg.gemGridId);
		}

		/// <summary>
		/// Takes the gem in a hole of the gear back to the gem bag; false when the hole is empty.
		/// </summary>
		private bool TakeGem(ServerConnection c, PBItem gear, int hole)
		{
			PBIntKeyValue gem = gear.equip_info.gems.Find(each => each.key == hole);
			if (gem == null)
			{
				return false;
			}
			gear.equip_info.gems.Remove(gem);
			SetBagCount(c, c.Role.Gems, BagGem, gem.value, BagCount(c.Role.Gems, gem.value) + 1);
			return true;
		}

		/// <summary>
		/// key = the gear, value = the gem's hole.
		/// </summary>
		private void RemoveGem(ServerConnection c, PBIntKeyValue msg)
		{
			PBItem gear = Gear(c, msg.key);
			if (gear == null)
			{
				return;
			}
			if (!TakeGem(c, gear, msg.value))
			{
				Error(c, ErrorNotFound, "no gem in hole " + msg.value + ": not removed");
				return;
			}
			c.Send(S2C_ActionEnumEnum.S2C_EQUIP_UPDATE, gear, "gear " + gear.item_id + " hole " + msg.value + " emptied");
		}

		/// <summary>
		/// Decomposed gear leaves the grids it is worn on, its gems go back to the gem bag and its
		/// recipe's materials to the material bag.
		/// </summary>
		private void DecomposeEquipment(ServerConnection c, PBInt msg)
		{
			PBItem gear = Gear(c, msg.value);
			if (gear == null)
			{
				return;
			}
			foreach (S2CEquipPanel panel in c.Role.EquipPanels.equipPanel)
			{
				foreach (PBIntKeyValue slot in panel.equip)
				{
					if (slot.value == gear.item_id)
					{
						if (panel.isUse)
						{
							SetEquipGrid(c, slot.key, 0, S2C_ActionEnumEnum.S2C_EQUIP_PUTOFF_RESP);
						}
						slot.value = 0;
					}
				}
			}
			while (gear.equip_info.gems.Count > 0)
			{
				TakeGem(c, gear, gear.equip_info.gems[0].key);
			}
			Dictionary<string, string> recipe = ServerTables.Row("EquipmentMake", gear.equip_info.equip_id);
			if (recipe != null)
			{
				for (int i = 1; i <= 4; i++)
				{
					int id = int.Parse(recipe["MaterialID_" + i]);
					SetBagCount(c, c.Role.Materials, BagMaterial, id, BagCount(c.Role.Materials, id) + int.Parse(recipe["MaterialsNUM_" + i]));
				}
			}
			c.Role.Equipment.Remove(gear);
			c.Send(S2C_ActionEnumEnum.S2C_EQUIP_DELETE, msg, "gear " + gear.item_id + " decomposed");
		}

		/// <summary>
		/// Two of itemId make one of the item it combines into, count times: both new counts go out as
		/// S2C_ITEM_UPDATE_RESP of the bag.
		/// </summary>
		private void Combine(ServerConnection c, List<PBItem> bag, int bagType, int itemId, int count)
		{
			int into;
			if (!CombineInto.TryGetValue(itemId, out into) || count <= 0 || BagCount(bag, itemId) < count * 2)
			{
				Error(c, ErrorNotEnough, "not " + count * 2 + " of " + itemId + " to combine: not combined");
				return;
			}
			SetBagCount(c, bag, bagType, itemId, BagCount(bag, itemId) - count * 2);
			SetBagCount(c, bag, bagType, into, BagCount(bag, into) + count);
		}

		private static int BagCount(List<PBItem> bag, int itemId)
		{
			PBItem item = bag.Find(i => i.item_id == itemId);
			return item != null ? item.num : 0;
		}

		private void SetBagCount(ServerConnection c, List<PBItem> bag, int bagType, int itemId, int num)
		{
			bag.RemoveAll(i => i.item_id == itemId);
			if (num > 0)
			{
				PBItem item = new PBItem();
				item.item_id = itemId;
				item.num = num;
				bag.Add(item);
			}
			S2CItemUpdate update = new S2CItemUpdate();
			update.type = bagType;
			update.item_id = itemId;
			update.num = num;
			c.Send(S2C_ActionEnumEnum.S2C_ITEM_UPDATE_RESP, update, "bag " + bagType + " item " + itemId + " x" + num);
		}

		private static PBItem Gear(ServerConnection c, int itemId)
		{
			foreach (PBItem gear in c.Role.Equipment)
			{
				if (gear.item_id == itemId)
				{
					return gear;
				}
			}
			Error(c, ErrorNotFound, "no gear " + itemId);
			return null;
		}
	}
}
