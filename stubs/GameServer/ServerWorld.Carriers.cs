// Stand-in for the game server's aircraft carriers and planes: claiming, buying, exchanging, selling
// carriers, their skills and repair, the gold upgrade of a carrier, making, collecting, selling and
// scrapping planes and chips, levelling and promoting planes and putting them on a carrier's grids.
// The stand-in has no data tables: costs are its own plain numbers, and where a table would name
// the next id (a carrier's upgrade, a plane's promotion, the plane a chip makes) it takes the next
// number or the same number.
using System.Collections.Generic;
using net_pb;

namespace GameServerStandIn
{
	public partial class ServerRole
	{
		public List<S2CAirCraftCarrier> Carriers = new List<S2CAirCraftCarrier>();
		// planes in the hangar (a plane on a carrier's grid is held by the carrier)
		public List<PBItem> Planes = new List<PBItem>();
		// chips (bag 6) by item id
		public Dictionary<int, int> PlaneChips = new Dictionary<int, int>();
		public int NextProduceId = 1;
	}

	public partial class ServerWorld
	{
		// bag types of the item updates (Game.BackPackStaple): 6 plane chips
		private const int BagPlaneChip = 6;
		private const int CarrierHp = 1000;
		// grids of a carrier (CVMgr.CVPlaneUpdate reads three)
		private const int CarrierGrids = 3;
		private const int CarrierSkillPoints = 1;
		private const int CarrierBuyGold = 100;
		private const int CarrierSellGold = 50;
		private const int CarrierCureGold = 10;
		private const int CarrierUpgradeGold = 100;
		private const int PlaneInstantGold = 10;
		private const int PlaneSellChip = 10;
		private const int ChipSellChip = 5;
		private const int PlaneExpPerItem = 100;
		// the client's own message for "not enough gold" (MessageTotalMgr)

		partial void RegisterCarriers()
		{
			On<PBInt>(C2S_ActionEnumEnum.C2S_RECEIVE_AIRCRAFTCARRIER, ReceiveCarrier);
			On<PBInt>(C2S_ActionEnumEnum.C2S_BUY_AIRCRAFTCARRIER, BuyCarrier);
			On<PBInt>(C2S_ActionEnumEnum.C2S_EXCHANGE_AIRCRAFTCARRIER, ExchangeCarrier);
			On<PBInt>(C2S_ActionEnumEnum.C2S_SELL_AIRCRAFTCARRIER, SellCarrier);
			On<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_SKILL_UP_AIRCRAFTCARRIER, CarrierSkillUp);
			On<PBInt>(C2S_ActionEnumEnum.C2S_RESET_AIRCRAFTCARRIER, CarrierSkillReset);
			On<PBInt>(C2S_ActionEnumEnum.C2S_CURED_AIRCRAFTCARRIER, CarrierCured);
			On<PBInt>(C2S_ActionEnumEnum.C2S_CURE_AIRCRAFTCARRIER_BY_MONEY, CarrierCureByMoney);
			On<PBInt>(C2S_ActionEnumEnum.C2S_QUALITY_UP_AIRCRAFTCARRIER, CarrierUpgrade);
			On<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_BATTLE_PLANE_COMBIM, MakePlane);
			On(C2S_ActionEnumEnum.C2S_DELIVER_PLANE, DeliverPlane);
			On<PBInt>(C2S_ActionEnumEnum.C2S_SELL_PLANE, SellPlane);
			On<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_SELL_CHIP, SellChip);
			On<PBInt>(C2S_ActionEnumEnum.C2S_BATTLE_PLANE_DECOMPOSE, ScrapPlane);
			On<PBInt>(C2S_ActionEnumEnum.C2S_LEVEL_UP_PLANE, PlaneLevelUp);
			On<PBInt>(C2S_ActionEnumEnum.C2S_QUALITY_UP_PLANE, PlaneQualityUp);
			On<PBInt>(C2S_ActionEnumEnum.C2S_REPACK_PLANE, RemakePlane);
			On<PBArg3>(C2S_ActionEnumEnum.C2S_AIR_ITEM_USE, PlaneExpItemUse);
			On<C2SBattlePlaneArrange>(C2S_ActionEnumEnum.C2S_ARRANGE_BATTLEPLANE, ArrangePlane);
		}

		#region carriers

		private void ReceiveCarrier(ServerConnection c, PBInt msg)
		{
			AddCarrier(c, msg.value);
			PBIntKeyValue received = new PBIntKeyValue();
			received.key = msg.value;
			received.value = 1;
			c.Send(S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_DELIVER, received, "carrier " + msg.value + " received");
		}

		private void BuyCarrier(ServerConnection c, PBInt msg)
		{
			if (!PayCarrierGold(c, CarrierBuyGold))
			{
				return;
			}
			AddCarrier(c, msg.value);
		}

		private void ExchangeCarrier(ServerConnection c, PBInt msg)
		{
			// the stand-in keeps no blueprint pieces: the client checks them before it asks
			AddCarrier(c, msg.value);
		}

		private void AddCarrier(ServerConnection c, int infoId)
		{
			S2CAirCraftCarrier carrier = new S2CAirCraftCarrier();
			carrier.produceId = c.Role.NextProduceId++;
			carrier.infoId = infoId;
			carrier.level = 1;
			carrier.lastLoginLevel = 1;
			carrier.currentHp = CarrierHp;
			carrier.skillPoint = CarrierSkillPoints;
			// not under repair (CVMgr.Update counts a needTime of 0 or more down)
			carrier.needTime = -1;
			for (int i = 1; i <= CarrierGrids; i++)
			{
				PBIntPlaneInfo grid = new PBIntPlaneInfo();
				grid.gridId = carrier.produceId * 10 + i;
				carrier.battlePlane.Add(grid);
			}
			c.Role.Carriers.Add(carrier);
			c.Send(S2C_ActionEnumEnum.S2C_ADD_AIRCRAFTCARRIER_RESP, carrier, "carrier " + carrier.produceId + " (" + infoId + ")");
		}

		private void SellCarrier(ServerConnection c, PBInt msg)
		{
			S2CAirCraftCarrier carrier = Carrier(c, msg.value);
			if (carrier == null)
			{
				return;
			}
			c.Role.Carriers.Remove(carrier);
			GiveCarrierGold(c, CarrierSellGold);
			c.Send(S2C_ActionEnumEnum.S2C_DELETE_AIRCRAFTCARRIER_RESP, carrier, "carrier " + carrier.produceId + " sold");
		}

		private void CarrierSkillUp(ServerConnection c, PBIntKeyValue msg)
		{
			S2CAirCraftCarrier carrier = Carrier(c, msg.key);
			if (carrier == null)
			{
				return;
			}
			if (carrier.skillPoint <= 0)
			{
				GameServer.Log(c, "carrier " + carrier.produceId + " has no skill point: not raised");
				return;
			}
			PBIntKeyValue skill = null;
			foreach (PBIntKeyValue each in carrier.skill)
			{
				if (each.key == msg.value)
				{
					skill = each;
				}
			}
			if (skill == null)
			{
				skill = new PBIntKeyValue();
				skill.key = msg.value;
				carrier.skill.Add(skill);
			}
			skill.value++;
			carrier.skillPoint--;
			PBArg3 reply = new PBArg3();
			reply.arg1 = carrier.produceId;
			reply.arg2 = skill.key;
			reply.arg3 = skill.value;
			c.Send(S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_SKILL_RESP, reply, "skill " + skill.key + " level " + skill.value);
			SendCarrierSkillPoint(c, carrier);
		}

		private void CarrierSkillReset(ServerConnection c, PBInt msg)
		{
			S2CAirCraftCarrier carrier = Carrier(c, msg.value);
			if (carrier == null)
			{
				return;
			}
			foreach (PBIntKeyValue skill in carrier.skill)
			{
				carrier.skillPoint += skill.value;
			}
			carrier.skill.Clear();
			c.Send(S2C_ActionEnumEnum.S2C_RESET_AIRCRAFTCARRIER_RESP, msg, "carrier " + carrier.produceId + " skills reset");
			SendCarrierSkillPoint(c, carrier);
		}

		private void SendCarrierSkillPoint(ServerConnection c, S2CAirCraftCarrier carrier)
		{
			PBIntKeyValue point = new PBIntKeyValue();
			point.key = carrier.produceId;
			point.value = carrier.skillPoint;
			c.Send(S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_SKILL_POINT_RESP, point, point.value + " skill points");
		}

		private void CarrierCured(ServerConnection c, PBInt msg)
		{
			S2CAirCraftCarrier carrier = Carrier(c, msg.value);
			if (carrier == null)
			{
				return;
			}
			CureCarrier(c, carrier, S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_STATE_UPDATE);
		}

		private void CarrierCureByMoney(ServerConnection c, PBInt msg)
		{
			S2CAirCraftCarrier carrier = Carrier(c, msg.value);
			if (carrier == null || !PayCarrierGold(c, CarrierCureGold))
			{
				return;
			}
			CureCarrier(c, carrier, S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_HP_UPDATE);
		}

		private void CureCarrier(ServerConnection c, S2CAirCraftCarrier carrier, int action)
		{
			carrier.currentHp = CarrierHp;
			carrier.needTime = -1;
			S2CAirCraftCarrierState state = new S2CAirCraftCarrierState();
			state.produceId = carrier.produceId;
			state.state = carrier.state;
			state.formationId = carrier.formationId;
			state.currentHp = carrier.currentHp;
			state.exp = carrier.exp;
			state.needTime = carrier.needTime;
			c.Send(action, state, "carrier " + carrier.produceId + " repaired");
		}

		/// <summary>
		/// The gold upgrade of a carrier (BuyType 1): it becomes the next carrier id, and the
		/// upgrade offer is used up. The store purchase of a premium carrier goes through the
		/// shop's C2S_GET_CHARGE_THROUGH_CARGO and is never paid here.
		/// </summary>
		private void CarrierUpgrade(ServerConnection c, PBInt msg)
		{
			S2CAirCraftCarrier carrier = Carrier(c, msg.value);
			if (carrier == null || !PayCarrierGold(c, CarrierUpgradeGold))
			{
				return;
			}
			carrier.infoId++;
			c.Send(S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_UPDATE, carrier, "carrier " + carrier.produceId + " is now " + carrier.infoId);
			c.Send(S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_UP_UPDATE, carrier, "upgraded");
			S2CQualityInfo offer = new S2CQualityInfo();
			offer.buyTime = -1;
			offer.qualityTime = -1;
			offer.num = 1;
			offer.type = 1;
			c.Send(S2C_ActionEnumEnum.S2C_BUY_UP_TIME_UPDATE, offer, "offer used");
		}

		private static S2CAirCraftCarrier Carrier(ServerConnection c, int produceId)
		{
			foreach (S2CAirCraftCarrier carrier in c.Role.Carriers)
			{
				if (carrier.produceId == produceId)
				{
					return carrier;
				}
			}
			GameServer.Log(c, "no carrier " + produceId + ": not answered");
			return null;
		}

		private bool PayCarrierGold(ServerConnection c, int gold)
		{
			if (c.Role.Info.gold < gold)
			{
				S2CMessage error = new S2CMessage();
				error.msg_id = ErrorGold;
				c.Send(S2C_ActionEnumEnum.S2C_ERROR_CODE, error, "not enough gold: " + c.Role.Info.gold + " of " + gold);
				return false;
			}
			GiveCarrierGold(c, -gold);
			return true;
		}

		private static void GiveCarrierGold(ServerConnection c, int gold)
		{
			c.Role.Info.gold += gold;
			PBLong reply = new PBLong();
			reply.value = c.Role.Info.gold;
			c.Send(S2C_ActionEnumEnum.S2C_GOLD_RESP, reply, "gold " + reply.value);
		}

		#endregion

		#region planes

		/// <summary>
		/// key = the chip, value = 1 for gold at once. The plane is made at once either way and goes
		/// to the hangar; the chip is used up when the role holds one.
		/// </summary>
		private void MakePlane(ServerConnection c, PBIntKeyValue msg)
		{
			if (msg.value == 1 && !PayCarrierGold(c, PlaneInstantGold))
			{
				return;
			}
			int chips;
			if (c.Role.PlaneChips.TryGetValue(msg.key, out chips) && chips > 0)
			{
				SetPlaneChips(c, msg.key, chips - 1);
			}
			PBItem plane = new PBItem();
			plane.item_id = c.Role.NextProduceId++;
			plane.num = 1;
			plane.is_new = true;
			plane.plane = new PBPlaneInfo();
			plane.plane.plane_id = msg.key;
			plane.plane.produce_id = plane.item_id;
			plane.plane.level = 1;
			c.Role.Planes.Add(plane);
			c.Send(S2C_ActionEnumEnum.S2C_BATTLE_PLANE_ADD, plane, "plane " + plane.item_id + " (" + msg.key + ")");
		}

		private void DeliverPlane(ServerConnection c)
		{
			// planes are made at once and go straight to the hangar: nothing waits to be collected
			GameServer.Log(c, "no plane waiting: nothing to deliver");
		}

		private void SellPlane(ServerConnection c, PBInt msg)
		{
			PBItem plane = HangarPlane(c, msg.value);
			if (plane == null)
			{
				return;
			}
			c.Role.Planes.Remove(plane);
			PBInt deleted = new PBInt();
			deleted.value = plane.item_id;
			c.Send(S2C_ActionEnumEnum.S2C_BATTLE_PLANE_DELETE, deleted, "plane " + plane.item_id + " sold");
			GiveChip(c, PlaneSellChip);
		}

		private void SellChip(ServerConnection c, PBIntKeyValue msg)
		{
			int chips;
			c.Role.PlaneChips.TryGetValue(msg.key, out chips);
			int sold = System.Math.Min(chips, msg.value);
			SetPlaneChips(c, msg.key, chips - sold);
			GiveChip(c, sold * ChipSellChip);
		}

		private void ScrapPlane(ServerConnection c, PBInt msg)
		{
			PBItem plane = HangarPlane(c, msg.value);
			if (plane == null)
			{
				return;
			}
			c.Role.Planes.Remove(plane);
			PBInt deleted = new PBInt();
			deleted.value = plane.item_id;
			c.Send(S2C_ActionEnumEnum.S2C_BATTLE_PLANE_DELETE, deleted, "plane " + plane.item_id + " scrapped");
			// the plane goes back to its chip
			int chips;
			c.Role.PlaneChips.TryGetValue(plane.plane.plane_id, out chips);
			SetPlaneChips(c, plane.plane.plane_id, chips + 1);
		}

		private void SetPlaneChips(ServerConnection c, int itemId, int num)
		{
			c.Role.PlaneChips[itemId] = num;
			S2CItemUpdate update = new S2CItemUpdate();
			update.type = BagPlaneChip;
			update.item_id = itemId;
			update.num = num;
			c.Send(S2C_ActionEnumEnum.S2C_ITEM_UPDATE_RESP, update, "chip " + itemId + " x" + num);
		}

		private static void GiveChip(ServerConnection c, int chip)
		{
			c.Role.Info.chip += chip;
			PBLong reply = new PBLong();
			reply.value = c.Role.Info.chip;
			c.Send(S2C_ActionEnumEnum.S2C_CHIP_RESP, reply, "chip " + reply.value);
		}

		private void PlaneLevelUp(ServerConnection c, PBInt msg)
		{
			PBPlaneInfo plane = AnyPlane(c, msg.value);
			if (plane != null)
			{
				plane.level++;
				PlaneChanged(c, plane);
			}
		}

		private void PlaneQualityUp(ServerConnection c, PBInt msg)
		{
			PBPlaneInfo plane = AnyPlane(c, msg.value);
			if (plane != null)
			{
				plane.plane_id++;
				PlaneChanged(c, plane);
			}
		}

		private void RemakePlane(ServerConnection c, PBInt msg)
		{
			PBPlaneInfo plane = AnyPlane(c, msg.value);
			if (plane != null)
			{
				plane.level = 1;
				plane.exp = 0;
				PlaneChanged(c, plane);
			}
		}

		/// <summary>
		/// arg1 = the plane, arg2 = the exp item, arg3 = how many.
		/// </summary>
		private void PlaneExpItemUse(ServerConnection c, PBArg3 msg)
		{
			PBPlaneInfo plane = AnyPlane(c, msg.arg1);
			int items;
			c.Role.Items.TryGetValue(msg.arg2, out items);
			if (plane == null || items < msg.arg3)
			{
				GameServer.Log(c, "item " + msg.arg2 + " x" + items + " of " + msg.arg3 + ": not used");
				return;
			}
			c.Role.Items[msg.arg2] = items - msg.arg3;
			S2CItemUpdate update = new S2CItemUpdate();
			update.type = 1;
			update.item_id = msg.arg2;
			update.num = items - msg.arg3;
			c.Send(S2C_ActionEnumEnum.S2C_ITEM_UPDATE_RESP, update, "item " + msg.arg2 + " now " + update.num);
			plane.exp += PlaneExpPerItem * msg.arg3;
			PlaneChanged(c, plane);
		}

		/// <summary>
		/// A plane in the hangar is updated as an item; a plane on a carrier through the carrier.
		/// </summary>
		private void PlaneChanged(ServerConnection c, PBPlaneInfo plane)
		{
			foreach (PBItem item in c.Role.Planes)
			{
				if (item.item_id == plane.produce_id)
				{
					c.Send(S2C_ActionEnumEnum.S2C_BATTLE_PLANE_UPDATE, item, "plane " + plane.produce_id + " " + plane.plane_id + " level " + plane.level + " exp " + plane.exp);
					return;
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_PLANE_AIRCRAFTCARRIER_REFRESH, plane, "plane " + plane.produce_id + " on a carrier " + plane.plane_id + " level " + plane.level + " exp " + plane.exp);
		}

		/// <summary>
		/// Puts a hangar plane on a carrier's grid (a plane already there goes back to the hangar),
		/// or with plane 0 takes the grid's plane back to the hangar.
		/// </summary>
		private void ArrangePlane(ServerConnection c, C2SBattlePlaneArrange msg)
		{
			S2CAirCraftCarrier carrier = Carrier(c, msg.airCraftCarrierId);
			if (carrier == null)
			{
				return;
			}
			PBIntPlaneInfo grid = null;
			foreach (PBIntPlaneInfo each in carrier.battlePlane)
			{
				if (each.gridId == msg.gridId)
				{
					grid = each;
				}
			}
			PBItem plane = null;
			if (msg.battlePlaneId != 0)
			{
				plane = HangarPlane(c, msg.battlePlaneId);
				if (plane == null)
				{
					return;
				}
			}
			if (grid == null)
			{
				GameServer.Log(c, "carrier " + carrier.produceId + " has no grid " + msg.gridId + ": not answered");
				return;
			}
			if (grid.info != null)
			{
				PBItem back = new PBItem();
				back.item_id = grid.info.produce_id;
				back.num = 1;
				back.plane = grid.info;
				c.Role.Planes.Add(back);
				c.Send(S2C_ActionEnumEnum.S2C_BATTLE_PLANE_ADD, back, "plane " + back.item_id + " back in the hangar");
			}
			grid.info = null;
			if (plane != null)
			{
				c.Role.Planes.Remove(plane);
				PBInt deleted = new PBInt();
				deleted.value = plane.item_id;
				c.Send(S2C_ActionEnumEnum.S2C_BATTLE_PLANE_DELETE, deleted, "plane " + plane.item_id + " leaves the hangar");
				grid.info = plane.plane;
			}
			S2CBattlePlaneArrange reply = new S2CBattlePlaneArrange();
			reply.airCraftCarrierId = carrier.produceId;
			reply.info = grid;
			c.Send(plane != null ? S2C_ActionEnumEnum.S2C_ARRANGE_BATTLEPLANE_RESP : S2C_ActionEnumEnum.S2C_ARRANGE_BATTLEPLANE_CANCEL_RESP, reply,
				"carrier " + carrier.produceId + " grid " + grid.gridId + " plane " + msg.battlePlaneId);
		}

		private static PBItem HangarPlane(ServerConnection c, int produceId)
		{
			foreach (PBItem plane in c.Role.Planes)
			{
				if (plane.item_id == produceId)
				{
					return plane;
				}
			}
			GameServer.Log(c, "no plane " + produceId + " in the hangar: not answered");
			return null;
		}

		private static PBPlaneInfo AnyPlane(ServerConnection c, int produceId)
		{
			foreach (PBItem plane in c.Role.Planes)
			{
				if (plane.item_id == produceId)
				{
					return plane.plane;
				}
			}
			foreach (S2CAirCraftCarrier carrier in c.Role.Carriers)
			{
				foreach (PBIntPlaneInfo grid in carrier.battlePlane)
				{
					if (grid.info != null && grid.info.produce_id == produceId)
					{
						return grid.info;
					}
				}
			}
			GameServer.Log(c, "no plane " + produceId + ": not answered");
			return null;
		}

		#endregion
	}
}
