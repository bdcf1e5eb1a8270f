// Stand-in for the game server's equipment: forging gear from a recipe and advancing it, wearing and
// taking off gear on the grids of the loadout in use, switching loadouts, socketing and removing
// gems and decomposing gear, combining gems and materials. The stand-in has no data tables and keeps
// no forging materials: the client checks them before it asks; costs are its own plain numbers.
using System.Collections.Generic;
using net_pb;

namespace GameServerStandIn
{
	public partial class ServerRole
	{
		public List<PBItem> Equipment = new List<PBItem>();
		public S2CRoleEquip EquipPanels = NewEquipPanels();
		// the gems socketed in a piece of gear: gear item id -> (gem grid -> gem id)
		public Dictionary<int, Dictionary<int, int>> EquipGems = new Dictionary<int, Dictionary<int, int>>();
		// the gem bag (3) and the material bag (4) of S2C_ITEM_REFRESH_RESP: a few of the lowest level
		public List<PBItem> Gems = NewBagItems(ServerWorld.Gem, 6);
		public List<PBItem> Materials = NewBagItems(ServerWorld.Material, 6);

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
		private const int EquipGold = 10;
		private const int EquipUranium = 100;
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
		/// key = the recipe (EquipmentMake id, the gear's equip_id), value = 1 for gold at once, 0 for
		/// uranium. The stand-in forges at once either way.
		/// </summary>
		private void ForgeEquipment(ServerConnection c, PBIntKeyValue msg)
		{
			if (!PayEquipment(c, msg.value))
			{
				return;
			}
			PBItem gear = new PBItem();
			gear.item_id = c.Role.NextProduceId++;
			gear.num = 1;
			gear.is_new = true;
			gear.equip_info = new PBEquipInfo();
			gear.equip_info.equip_id = msg.key;
			gear.equip_info.quality = 1;
			gear.equip_info.level = 1;
			c.Role.Equipment.Add(gear);
			c.Send(S2C_ActionEnumEnum.S2C_EQUIP_ADD, gear, "gear " + gear.item_id + " (" + msg.key + ")");
		}

		/// <summary>
		/// key = the gear, value = 1 for gold at once, 0 for uranium: the next quality.
		/// </summary>
		private void AdvanceEquipment(ServerConnection c, PBIntKeyValue msg)
		{
			PBItem gear = Gear(c, msg.key);
			if (gear == null || !PayEquipment(c, msg.value))
			{
				return;
			}
			gear.equip_info.quality++;
			c.Send(S2C_ActionEnumEnum.S2C_EQUIP_UPDATE, gear, "gear " + gear.item_id + " quality " + gear.equip_info.quality);
		}

		private bool PayEquipment(ServerConnection c, int atOnce)
		{
			if (atOnce == 1)
			{
				return PayCarrierGold(c, EquipGold);
			}
			if (c.Role.Info.uranium < EquipUranium)
			{
				GameServer.Log(c, "not enough uranium: " + c.Role.Info.uranium + " of " + EquipUranium + ": not made");
				return false;
			}
			c.Role.Info.uranium -= EquipUranium;
			PBLongIntKeyValue uranium = new PBLongIntKeyValue();
			uranium.key = c.Role.Info.uranium;
			c.Send(S2C_ActionEnumEnum.S2C_URANIUM_RESP, uranium, "uranium " + uranium.key);
			return true;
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
			GameServer.Log(c, "no grid " + grid + " in the loadout in use: not answered");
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
				GameServer.Log(c, "no loadout " + msg.value + ": not switched");
				return;
			}
			foreach (S2CEquipPanel panel in c.Role.EquipPanels.equipPanel)
			{
				panel.isUse = panel.id == msg.value;
			}
			c.Send(S2C_ActionEnumEnum.S2C_EQUIP_PANEL_EXCHANGE_RESP, msg, "loadout " + msg.value + " in use");
		}

		private void EmbedGem(ServerConnection c, C2SInlayGem msg)
		{
			PBItem gear = Gear(c, msg.equipItemId);
			if (gear == null)
			{
				return;
			}
			Dictionary<int, int> gems;
			if (!c.Role.EquipGems.TryGetValue(gear.item_id, out gems))
			{
				gems = new Dictionary<int, int>();
				c.Role.EquipGems.Add(gear.item_id, gems);
			}
			gems[msg.gemGridId] = msg.gemId;
			c.Send(S2C_ActionEnumEnum.S2C_EQUIP_UPDATE, gear, "gear " + gear.item_id + " gem " + msg.gemId + " in hole " + msg.gemGridId);
		}

		/// <summary>
		/// key = the gear, value = the gem's hole.
		/// </summary>
		private void RemoveGem(ServerConnection c, PBIntKeyValue msg)
		{
			PBItem gear = Gear(c, msg.key);
			Dictionary<int, int> gems;
			if (gear == null || !c.Role.EquipGems.TryGetValue(gear.item_id, out gems) || !gems.Remove(msg.value))
			{
				GameServer.Log(c, "no gem in hole " + msg.value + ": not removed");
				return;
			}
			c.Send(S2C_ActionEnumEnum.S2C_EQUIP_UPDATE, gear, "gear " + gear.item_id + " hole " + msg.value + " emptied");
		}

		private void DecomposeEquipment(ServerConnection c, PBInt msg)
		{
			PBItem gear = Gear(c, msg.value);
			if (gear == null)
			{
				return;
			}
			c.Role.Equipment.Remove(gear);
			c.Role.EquipGems.Remove(gear.item_id);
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
				GameServer.Log(c, "not " + count * 2 + " of " + itemId + " to combine: not combined");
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
			GameServer.Log(c, "no gear " + itemId + ": not answered");
			return null;
		}
	}
}
