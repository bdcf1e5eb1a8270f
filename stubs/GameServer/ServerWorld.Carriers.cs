// Stand-in for the game server's aircraft carriers and planes: claiming (as often as the carrier's
// row allows), buying, exchanging blueprint pieces for and dismantling carriers, their skills (a
// reset takes the reset item) and repair, the premium carrier's offers and its gold upgrade, making
// planes from chips (at once for gold or on the plane queue, then collected), selling and scrapping
// planes and chips, levelling and promoting planes and putting them on a carrier's grids. Prices,
// requirements and the ids a carrier, chip or plane turns into come from the design tables the
// screens read (CVData, CVLevel, CVSkill, CVSkillType, PlaneData, PlaneLevel, PlaneMake, Item,
// Material, GameConfig, InstantCost).
using System;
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
		// the plane on the plane queue, until it is made
		public PBPlaneInfo MakingPlane;
		// blueprint pieces (bag 7): enough of the first carrier's pieces for two exchanges
		public List<PBItem> CarrierPieces = new List<PBItem> { new PBItem { item_id = 70001, num = 20 } };
		// carrier id -> how often it was claimed
		public Dictionary<int, int> CarrierClaims = new Dictionary<int, int>();
		// the premium carrier's buy offer (open for a day from the role's start) and, once it is had, its upgrade offer
		// (times in s since 1970; 0 when none is open)
		public S2CQualityInfo CarrierOffer = new S2CQualityInfo { type = 1, num = 1 };
		// when the repair of each carrier damaged in a fight ends (produce id -> s since 1970)
		public Dictionary<int, long> CarrierRepairs = new Dictionary<int, long>();
	}

	public partial class ServerWorld
	{
		// bag types of the item updates (Game.BackPackStaple): 6 plane chips, 7 blueprint pieces
		private const int BagPlaneChip = 6;
		private const int BagCarrierPiece = 7;
		// the plane and forging queue (QueueTimeType.QUEUE_FORGING); its args[0] "1" a plane made from a
		// chip, "3" a plane promoted (QueueTimeUI.PlaneQueueArg), otherwise the gear forged (EquipmentComBinUI)
		private const int QueueForging = 9;
		// the item that resets a carrier's skills (CVSkillPanel.ClickResetBtn)
		private const int CarrierSkillResetItem = 14;
		// how long an upgrade offer stays open
		private const int CarrierOfferSeconds = 86400;
		// grids of a carrier, 1 to 3 (CVMgr.CVPlaneUpdate reads three; DockSelectAC and CVList draw grids 1 to 3)
		private const int CarrierGrids = 3;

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

		/// <summary>
		/// What a new role holds for the carrier and plane screens: a few skill resets, plane exp items and chips of
		/// each plane the factory makes (PlaneMake), which its chip tab lists.
		/// </summary>
		private static void NewRoleCarriers(ServerRole role)
		{
			role.Items[CarrierSkillResetItem] = 5;
			role.Items[PlaneExpItem] = 5;
			foreach (int chip in ServerTables.Rows("PlaneMake").Keys)
			{
				role.PlaneChips[chip] = 3;
			}
			role.CarrierOffer.buyTime = NowSeconds() + CarrierOfferSeconds;
		}

		/// <summary>
		/// The login-time claim counts (CVMgr.CVReceiveInit keeps only the carriers listed here, so every
		/// carrier that can be claimed is) and the premium carrier's offers (S2C_AIRCRAFTCARRIER_UP_INIT).
		/// </summary>
		private void AfterEnterCarriers(ServerConnection c, S2CAfterEnterGame reply)
		{
			foreach (KeyValuePair<int, Dictionary<string, string>> row in ServerTables.Rows("CVData"))
			{
				if (ServerTables.Int("CVData", row.Key, "GetNum") > 0)
				{
					PBIntKeyValue claims = new PBIntKeyValue();
					claims.key = row.Key;
					c.Role.CarrierClaims.TryGetValue(row.Key, out int claimed);
					claims.value = claimed;
					reply.cv_receives.Add(claims);
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_UP_INIT, c.Role.CarrierOffer, "buy offer until " + c.Role.CarrierOffer.buyTime + ", upgrade offer until " + c.Role.CarrierOffer.qualityTime);
		}

		#region carriers

		/// <summary>
		/// A free claim: as often as the row's GetNum, the n-th at the base (building 1) level the n-th
		/// number of its BaseLevel asks.
		/// </summary>
		private void ReceiveCarrier(ServerConnection c, PBInt msg)
		{
			int getNum = ServerTables.Int("CVData", msg.value, "GetNum");
			c.Role.CarrierClaims.TryGetValue(msg.value, out int claimed);
			if (ServerTables.Row("CVData", msg.value) == null || claimed >= getNum)
			{
				Error(c, ErrorClaim, "carrier " + msg.value + " claimed " + claimed + " of " + getNum + ": not claimed");
				return;
			}
			string[] levels = ServerTables.Row("CVData", msg.value)["BaseLevel"].Split(',');
			int need = int.Parse(levels[Math.Min(claimed, levels.Length - 1)]);
			S2CBuildingInfo baseBuilding = Building(c.Role, 1);
			if (baseBuilding == null || baseBuilding.level < need)
			{
				Error(c, ErrorNotAllowed, "carrier " + msg.value + " needs base level " + need + ": not claimed");
				return;
			}
			AddCarrier(c, msg.value);
			c.Role.CarrierClaims[msg.value] = claimed + 1;
			PBIntKeyValue received = new PBIntKeyValue();
			received.key = msg.value;
			received.value = claimed + 1;
			c.Send(S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_DELIVER, received, "carrier " + msg.value + " claimed " + received.value + " of " + getNum);
		}

		/// <summary>
		/// A carrier of buy way 1 for its GoldPrice; one of buy way 2 is bought only through the store.
		/// </summary>
		private void BuyCarrier(ServerConnection c, PBInt msg)
		{
			if (ServerTables.Int("CVData", msg.value, "BuyWay") != 1)
			{
				Error(c, ErrorNotAllowed, "carrier " + msg.value + " is not sold for gold");
				return;
			}
			if (!PayCarrierGold(c, ServerTables.Int("CVData", msg.value, "GoldPrice")))
			{
				return;
			}
			AddCarrier(c, msg.value);
		}

		/// <summary>
		/// PieceNum blueprint pieces PieceID (bag 7) for the carrier.
		/// </summary>
		private void ExchangeCarrier(ServerConnection c, PBInt msg)
		{
			Dictionary<string, string> row = ServerTables.Row("CVData", msg.value);
			if (row == null)
			{
				Error(c, ErrorNotFound, "no carrier " + msg.value);
				return;
			}
			int piece = int.Parse(row["PieceID"]);
			int need = int.Parse(row["PieceNum"]);
			int owned = BagCount(c.Role.CarrierPieces, piece);
			if (owned < need)
			{
				Error(c, ErrorNotEnough, "pieces " + piece + " x" + owned + " of " + need + ": not exchanged");
				return;
			}
			SetBagCount(c, c.Role.CarrierPieces, BagCarrierPiece, piece, owned - need);
			AddCarrier(c, msg.value);
		}

		/// <summary>
		/// A new carrier (NewCarrier) to the role; a premium carrier (BuyWay 3 or 4, which the harbour offers) with a next
		/// carrier closes its buy offer and opens the upgrade offer.
		/// </summary>
		private void AddCarrier(ServerConnection c, int infoId)
		{
			S2CAirCraftCarrier carrier = NewCarrier(c.Role, infoId);
			c.Send(S2C_ActionEnumEnum.S2C_ADD_AIRCRAFTCARRIER_RESP, carrier, "carrier " + carrier.produceId + " (" + infoId + ")");
			if (c.Role.CarrierOffer.qualityTime == 0 && ServerTables.Int("CVData", infoId, "BuyWay") >= 3 && ServerTables.Int("CVData", infoId, "NextCVID") != 0)
			{
				c.Role.CarrierOffer.buyTime = 0;
				c.Role.CarrierOffer.qualityTime = NowSeconds() + CarrierOfferSeconds;
				c.Send(S2C_ActionEnumEnum.S2C_BUY_UP_TIME_UPDATE, c.Role.CarrierOffer, "upgrade offer open until " + c.Role.CarrierOffer.qualityTime);
			}
		}

		/// <summary>
		/// A carrier of the role's at level 1 with the health its row gives that level, the skill points of
		/// CVLevel 1 and empty grids.
		/// </summary>
		private static S2CAirCraftCarrier NewCarrier(ServerRole role, int infoId)
		{
			S2CAirCraftCarrier carrier = new S2CAirCraftCarrier();
			carrier.produceId = role.NextProduceId++;
			carrier.infoId = infoId;
			carrier.level = 1;
			carrier.lastLoginLevel = 1;
			carrier.currentHp = CarrierMaxHp(carrier);
			carrier.skillPoint = ServerTables.Int("CVLevel", carrier.level, "SkillPoint");
			// not under repair (CVMgr.Update counts a needTime of 0 or more down)
			carrier.needTime = -1;
			// grids 1 to 3, as CVList and DockFormationInfo draw and send them
			for (int i = 1; i <= CarrierGrids; i++)
			{
				PBIntPlaneInfo grid = new PBIntPlaneInfo();
				grid.gridId = i;
				carrier.battlePlane.Add(grid);
			}
			role.Carriers.Add(carrier);
			return carrier;
		}

		/// <summary>
		/// CV_HP_A * lv * lv - CV_HP_B * lv + CV_HP_C (ExlField_CVData.GetHpRealValue).
		/// </summary>
		private static int CarrierMaxHp(S2CAirCraftCarrier carrier)
		{
			Dictionary<string, string> row = ServerTables.Row("CVData", carrier.infoId);
			int lv = carrier.level;
			return int.Parse(row["CV_HP_A"]) * lv * lv - int.Parse(row["CV_HP_B"]) * lv + int.Parse(row["CV_HP_C"]);
		}

		/// <summary>
		/// An idle carrier with no plane aboard is dismantled for its row's CVSale.
		/// </summary>
		private void SellCarrier(ServerConnection c, PBInt msg)
		{
			S2CAirCraftCarrier carrier = Carrier(c, msg.value);
			if (carrier == null)
			{
				return;
			}
			if (carrier.state != 0 || carrier.battlePlane.Exists(grid => grid.info != null))
			{
				Error(c, ErrorNotAllowed, "carrier " + carrier.produceId + " in use or with planes: not dismantled");
				return;
			}
			c.Role.Carriers.Remove(carrier);
			GiveCarrierGold(c, ServerTables.Int("CVData", carrier.infoId, "CVSale"));
			c.Send(S2C_ActionEnumEnum.S2C_DELETE_AIRCRAFTCARRIER_RESP, carrier, "carrier " + carrier.produceId + " dismantled");
		}

		/// <summary>
		/// key = the carrier, value = a skill of its CVSkill rows: a skill point for the next level, up
		/// to the skill's Skill_Lv, once the skill it links to has reached its Unlock_Lv.
		/// </summary>
		private void CarrierSkillUp(ServerConnection c, PBIntKeyValue msg)
		{
			S2CAirCraftCarrier carrier = Carrier(c, msg.key);
			if (carrier == null)
			{
				return;
			}
			Dictionary<string, string> skillRow = null;
			foreach (Dictionary<string, string> row in ServerTables.Rows("CVSkill").Values)
			{
				if (row["CVImageID"] == carrier.infoId.ToString() && row["SkillID"] == msg.value.ToString())
				{
					skillRow = row;
				}
			}
			if (skillRow == null)
			{
				Error(c, ErrorNotFound, "carrier " + carrier.infoId + " has no skill " + msg.value);
				return;
			}
			if (carrier.skillPoint <= 0)
			{
				Error(c, ErrorNotEnough, "carrier " + carrier.produceId + " has no skill point: not raised");
				return;
			}
			int link = int.Parse(skillRow["LinkSkillID"].Split(',')[0]);
			if (CarrierSkill(carrier, msg.value).value >= ServerTables.Int("CVSkillType", msg.value, "Skill_Lv")
				|| (link != 0 && CarrierSkill(carrier, link).value < int.Parse(skillRow["Unlock_Lv"])))
			{
				Error(c, ErrorNotAllowed, "skill " + msg.value + " at its top or locked: not raised");
				return;
			}
			PBIntKeyValue skill = CarrierSkill(carrier, msg.value);
			if (!carrier.skill.Contains(skill))
			{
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

		private static PBIntKeyValue CarrierSkill(S2CAirCraftCarrier carrier, int skillId)
		{
			PBIntKeyValue skill = carrier.skill.Find(each => each.key == skillId);
			if (skill == null)
			{
				skill = new PBIntKeyValue();
				skill.key = skillId;
			}
			return skill;
		}

		/// <summary>
		/// One skill reset item gives back every skill point spent.
		/// </summary>
		private void CarrierSkillReset(ServerConnection c, PBInt msg)
		{
			S2CAirCraftCarrier carrier = Carrier(c, msg.value);
			if (carrier == null)
			{
				return;
			}
			if (ItemCount(c.Role, CarrierSkillResetItem) < 1)
			{
				Error(c, ErrorItem, "no skill reset item: carrier " + carrier.produceId + " not reset");
				return;
			}
			AddItem(c, CarrierSkillResetItem, -1);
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

		/// <summary>
		/// The client's repair countdown has ended (CVMgr.Update).
		/// </summary>
		private void CarrierCured(ServerConnection c, PBInt msg)
		{
			S2CAirCraftCarrier carrier = Carrier(c, msg.value);
			if (carrier == null)
			{
				return;
			}
			CureCarrier(c, carrier, S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_STATE_UPDATE);
		}

		/// <summary>
		/// A damaged carrier is repaired at once for GameConfig 73's Arg2 gold a started minute of what
		/// is left of its repair time (DockSelectAC.ClickAddExpBtn).
		/// </summary>
		private void CarrierCureByMoney(ServerConnection c, PBInt msg)
		{
			S2CAirCraftCarrier carrier = Carrier(c, msg.value);
			if (carrier == null)
			{
				return;
			}
			if (carrier.currentHp >= CarrierMaxHp(carrier))
			{
				Error(c, ErrorNotAllowed, "carrier " + carrier.produceId + " is not damaged: not repaired");
				return;
			}
			long end;
			long left = c.Role.CarrierRepairs.TryGetValue(carrier.produceId, out end) ? Math.Max(0, end - NowSeconds()) : carrier.needTime;
			int minutes = (int)Math.Max(1, (left + 59) / 60);
			if (!PayCarrierGold(c, minutes * int.Parse(ServerTables.Row("GameConfig", 73)["Arg2"])))
			{
				return;
			}
			CureCarrier(c, carrier, S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_HP_UPDATE);
		}

		private void CureCarrier(ServerConnection c, S2CAirCraftCarrier carrier, int action)
		{
			carrier.currentHp = CarrierMaxHp(carrier);
			carrier.needTime = -1;
			c.Role.CarrierRepairs.Remove(carrier.produceId);
			c.Send(action, CarrierState(carrier), "carrier " + carrier.produceId + " repaired");
		}

		/// <summary>
		/// A carrier's health after a fight (ServerWorld.World.cs): what it lost takes the repair time
		/// CVMgr counts down, at GameConfig 73's Arg1 health a second.
		/// </summary>
		private static void CarrierHit(ServerRole role, S2CAirCraftCarrier carrier, int hp)
		{
			int perSecond = ServerTables.Int("GameConfig", 73, "Arg1");
			carrier.currentHp = hp;
			carrier.needTime = (CarrierMaxHp(carrier) - hp + perSecond - 1) / perSecond;
			role.CarrierRepairs[carrier.produceId] = NowSeconds() + carrier.needTime;
			SocialSend(role, S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_HP_UPDATE, CarrierState(carrier), "carrier " + carrier.produceId + " health " + hp + ", repaired in " + carrier.needTime + " s");
		}

		private static S2CAirCraftCarrierState CarrierState(S2CAirCraftCarrier carrier)
		{
			S2CAirCraftCarrierState state = new S2CAirCraftCarrierState();
			state.produceId = carrier.produceId;
			state.state = carrier.state;
			state.formationId = carrier.formationId;
			state.currentHp = carrier.currentHp;
			state.exp = carrier.exp;
			state.needTime = carrier.needTime;
			return state;
		}

		/// <summary>
		/// The gold upgrade of a carrier (BuyType 1) while its offer is open: it becomes its row's
		/// NextCVID for the next row's GoldPrice (times GameConfig 103's discount on the offer's second
		/// round) and its NextCVItemID materials, and the offer is used up. The store purchase of a
		/// premium carrier goes through the shop's C2S_GET_CHARGE_THROUGH_CARGO and is never paid here.
		/// </summary>
		private void CarrierUpgrade(ServerConnection c, PBInt msg)
		{
			S2CAirCraftCarrier carrier = Carrier(c, msg.value);
			if (carrier == null)
			{
				return;
			}
			S2CQualityInfo offer = c.Role.CarrierOffer;
			int next = ServerTables.Int("CVData", carrier.infoId, "NextCVID");
			if (offer.type != 1 || offer.qualityTime <= NowSeconds() || ServerTables.Row("CVData", next) == null)
			{
				Error(c, ErrorNotAllowed, "no upgrade offer open for carrier " + carrier.produceId);
				return;
			}
			string[] ids = ServerTables.Row("CVData", next)["NextCVItemID"].Split(',');
			string[] nums = ServerTables.Row("CVData", next)["NextCVItemNum"].Split(',');
			if (!HasMaterials(c, ids, nums))
			{
				Error(c, ErrorNotEnough, "materials short: carrier " + carrier.produceId + " not upgraded");
				return;
			}
			int price = ServerTables.Int("CVData", next, "GoldPrice");
			if (offer.num == 2)
			{
				price = (int)(price * float.Parse(ServerTables.Row("GameConfig", 103)["Arg1"], System.Globalization.CultureInfo.InvariantCulture));
			}
			if (!PayCarrierGold(c, price))
			{
				return;
			}
			TakeMaterials(c, ids, nums);
			carrier.infoId = next;
			c.Send(S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_UPDATE, carrier, "carrier " + carrier.produceId + " is now " + carrier.infoId);
			c.Send(S2C_ActionEnumEnum.S2C_AIRCRAFTCARRIER_UP_UPDATE, carrier, "upgraded");
			offer.qualityTime = -1;
			c.Send(S2C_ActionEnumEnum.S2C_BUY_UP_TIME_UPDATE, offer, "offer used");
		}

		/// <summary>
		/// Whether the material bag (4) holds nums[i] of each ids[i].
		/// </summary>
		private static bool HasMaterials(ServerConnection c, string[] ids, string[] nums)
		{
			Dictionary<int, int> need = new Dictionary<int, int>();
			for (int i = 0; i < ids.Length; i++)
			{
				need.TryGetValue(int.Parse(ids[i]), out int sum);
				need[int.Parse(ids[i])] = sum + int.Parse(nums[i]);
			}
			foreach (KeyValuePair<int, int> each in need)
			{
				if (BagCount(c.Role.Materials, each.Key) < each.Value)
				{
					return false;
				}
			}
			return true;
		}

		private void TakeMaterials(ServerConnection c, string[] ids, string[] nums)
		{
			for (int i = 0; i < ids.Length; i++)
			{
				int id = int.Parse(ids[i]);
				SetBagCount(c, c.Role.Materials, BagMaterial, id, BagCount(c.Role.Materials, id) - int.Parse(nums[i]));
			}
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
			Error(c, ErrorNotFound, "no carrier " + produceId);
			return null;
		}

		private bool PayCarrierGold(ServerConnection c, int gold)
		{
			if (c.Role.Info.gold < gold)
			{
				Error(c, ErrorGold, "not enough gold: " + c.Role.Info.gold + " of " + gold);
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

		/// <summary>
		/// Takes the uranium; a role short of it pays the shortfall's gold instead (the InstantCost
		/// price the screens offer, AirUpgrade.BuyRes).
		/// </summary>
		private bool PayUranium(ServerConnection c, int uranium)
		{
			long shortfall = uranium - c.Role.Info.uranium;
			if (shortfall > 0 && !PayCarrierGold(c, InstantGold(2, (int)shortfall)))
			{
				return false;
			}
			c.Role.Info.uranium = Math.Max(0, c.Role.Info.uranium - uranium);
			PBLongIntKeyValue reply = new PBLongIntKeyValue();
			reply.key = c.Role.Info.uranium;
			c.Send(S2C_ActionEnumEnum.S2C_URANIUM_RESP, reply, "uranium " + reply.key);
			return true;
		}

		/// <summary>
		/// The gold price of an amount of a cost type (ExlField_ItemInstantCost.GetCostGold: InstantCost's
		/// items, by their Arg1 amount and Cost).
		/// </summary>
		private static int InstantGold(int costType, int amount)
		{
			Dictionary<string, string> row = ServerTables.Row("InstantCost", costType);
			if (amount <= 0 || row == null)
			{
				return 0;
			}
			string[] items = row["CostItem"].Split(',');
			int last = int.Parse(items[items.Length - 1]);
			int gold = 0;
			while (amount > 0)
			{
				foreach (string item in items)
				{
					if (ServerTables.Int("Item", int.Parse(item), "Arg1") >= amount)
					{
						return gold + ServerTables.Int("Item", int.Parse(item), "Cost");
					}
				}
				if (ServerTables.Int("Item", last, "Arg1") <= 0)
				{
					return gold;
				}
				gold += ServerTables.Int("Item", last, "Cost");
				amount -= ServerTables.Int("Item", last, "Arg1");
			}
			return gold;
		}

		#endregion

		#region planes

		// the plane exp item (Item.tsv: its Arg1 is the experience one gives)
		private const int PlaneExpItem = 40001;

		/// <summary>
		/// key = the chip (PlaneMake), value = 1 for gold at once, 0 on the plane queue. Either way the
		/// chip's materials are taken; at once costs the chip's Item Cost in gold, the queue a chip and
		/// the row's NeedUranium, and its plane waits to be collected when the queue ends.
		/// </summary>
		private void MakePlane(ServerConnection c, PBIntKeyValue msg)
		{
			Dictionary<string, string> row = ServerTables.Row("PlaneMake", msg.key);
			if (row == null)
			{
				Error(c, ErrorNotFound, "no chip " + msg.key);
				return;
			}
			if (c.Role.Queues.Exists(queue => queue.type == QueueForging) || c.Role.Info.planeInfo.opt != 0)
			{
				Error(c, ErrorNotAllowed, "a plane or forge is under way: chip " + msg.key + " not made");
				return;
			}
			string[] ids = row["Need_Material"].Split(',');
			string[] nums = row["Material_Num"].Split(',');
			c.Role.PlaneChips.TryGetValue(msg.key, out int chips);
			if (!HasMaterials(c, ids, nums) || (msg.value != 1 && chips < 1))
			{
				Error(c, ErrorNotEnough, "chip or materials short: chip " + msg.key + " not made");
				return;
			}
			if (msg.value == 1 ? !PayCarrierGold(c, ServerTables.Int("Item", msg.key, "Cost")) : !PayUranium(c, int.Parse(row["NeedUranium"])))
			{
				return;
			}
			TakeMaterials(c, ids, nums);
			PBPlaneInfo plane = new PBPlaneInfo();
			plane.plane_id = int.Parse(row["MakePlaneID"]);
			plane.produce_id = c.Role.NextProduceId++;
			plane.level = 1;
			if (msg.value == 1)
			{
				AddHangarPlane(c, plane);
				return;
			}
			SetPlaneChips(c, msg.key, chips - 1);
			c.Role.Info.planeInfo = new PBHavePlaneInfo();
			c.Role.Info.planeInfo.opt = 1;
			c.Role.MakingPlane = plane;
			AddQueue(c, QueueForging, int.Parse(row["OriginalTime"]), "1", msg.key.ToString());
		}

		private static void AddHangarPlane(ServerConnection c, PBPlaneInfo plane)
		{
			PBItem item = new PBItem();
			item.item_id = plane.produce_id;
			item.num = 1;
			item.is_new = true;
			item.plane = plane;
			c.Role.Planes.Add(item);
			c.Send(S2C_ActionEnumEnum.S2C_BATTLE_PLANE_ADD, item, "plane " + item.item_id + " (" + plane.plane_id + ") in the hangar");
		}

		/// <summary>
		/// The end of a plane-queue or forging-queue entry (FinishQueue): a made plane waits to be
		/// collected (planeInfo with the plane, opt 1), a promoted plane becomes its row's NextID, forged
		/// or advanced gear is handed over.
		/// </summary>
		private void FinishForgingQueue(ServerConnection c, PBQueueTimeInfo queue)
		{
			List<string> args = queue.args.values;
			if (args[0] == "1" && c.Role.MakingPlane != null)
			{
				c.Role.Info.planeInfo.info = c.Role.MakingPlane;
				c.Send(S2C_ActionEnumEnum.S2C_DELIVER_PLANE, c.Role.Info.planeInfo, "plane " + c.Role.MakingPlane.produce_id + " made: to be collected");
				c.Role.MakingPlane = null;
			}
			else if (args[0] == "3")
			{
				PBPlaneInfo plane = AnyPlane(c, int.Parse(args[1]));
				if (plane != null)
				{
					plane.plane_id = ServerTables.Int("PlaneData", plane.plane_id, "NextID");
					PlaneChanged(c, plane);
				}
			}
			else
			{
				FinishGear(c, args);
			}
		}

		/// <summary>
		/// Collects the made plane (AirPlaneUI.ClickGetPlane): it joins the hangar, and the plane info
		/// (the plane, opt 0) comes back as S2C_DELIVER_PLANE for Game.S2CGetPlane.
		/// </summary>
		private void DeliverPlane(ServerConnection c)
		{
			PBHavePlaneInfo waiting = c.Role.Info.planeInfo;
			if (waiting.info == null)
			{
				Error(c, ErrorClaim, "no plane waiting to be collected");
				return;
			}
			AddHangarPlane(c, waiting.info);
			PBHavePlaneInfo collected = new PBHavePlaneInfo();
			collected.info = waiting.info;
			c.Role.Info.planeInfo = new PBHavePlaneInfo();
			c.Send(S2C_ActionEnumEnum.S2C_DELIVER_PLANE, collected, "plane " + collected.info.produce_id + " collected");
		}

		/// <summary>
		/// The chip that makes this plane (PlaneMake's MakePlaneID), or 0.
		/// </summary>
		private static int PlaneChip(int planeId)
		{
			foreach (KeyValuePair<int, Dictionary<string, string>> row in ServerTables.Rows("PlaneMake"))
			{
				if (row.Value["MakePlaneID"] == planeId.ToString())
				{
					return row.Key;
				}
			}
			return 0;
		}

		/// <summary>
		/// A hangar plane is sold for its chip's Sell in chip money.
		/// </summary>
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
			GiveChip(c, ServerTables.Int("PlaneMake", PlaneChip(plane.plane.plane_id), "Sell"));
		}

		/// <summary>
		/// key = the chip, value = how many: each for its row's Sell in chip money.
		/// </summary>
		private void SellChip(ServerConnection c, PBIntKeyValue msg)
		{
			c.Role.PlaneChips.TryGetValue(msg.key, out int chips);
			if (msg.value <= 0 || chips < msg.value)
			{
				Error(c, ErrorNotEnough, "chip " + msg.key + " x" + chips + " of " + msg.value + ": not sold");
				return;
			}
			SetPlaneChips(c, msg.key, chips - msg.value);
			GiveChip(c, msg.value * ServerTables.Int("PlaneMake", msg.key, "Sell"));
		}

		/// <summary>
		/// A scrapped hangar plane gives back the chip that makes it.
		/// </summary>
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
			int chip = PlaneChip(plane.plane.plane_id);
			if (chip != 0)
			{
				c.Role.PlaneChips.TryGetValue(chip, out int chips);
				SetPlaneChips(c, chip, chips + 1);
			}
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

		/// <summary>
		/// One use of the materials of the plane's PlaneLevel row (its level and type) and its
		/// NeedUranium: the materials' Exp goes to the plane (AirUpgrade).
		/// </summary>
		private void PlaneLevelUp(ServerConnection c, PBInt msg)
		{
			PBPlaneInfo plane = AnyPlane(c, msg.value);
			if (plane == null)
			{
				return;
			}
			Dictionary<string, string> level = null;
			foreach (Dictionary<string, string> row in ServerTables.Rows("PlaneLevel").Values)
			{
				if (row["PlaneLevel"] == plane.level.ToString() && row["PlaneType"] == ServerTables.Row("PlaneData", plane.plane_id)?["PlaneType"])
				{
					level = row;
				}
			}
			if (level == null || plane.level >= ServerTables.Int("PlaneData", plane.plane_id, "Level_Max"))
			{
				Error(c, ErrorNotAllowed, "plane " + plane.produce_id + " at its top level: not levelled");
				return;
			}
			string[] ids = level["Need_Material"].Split(',');
			string[] nums = level["Material_Num"].Split(',');
			if (!HasMaterials(c, ids, nums))
			{
				Error(c, ErrorNotEnough, "materials short: plane " + plane.produce_id + " not levelled");
				return;
			}
			if (!PayUranium(c, int.Parse(level["NeedUranium"])))
			{
				return;
			}
			TakeMaterials(c, ids, nums);
			int exp = 0;
			for (int i = 0; i < ids.Length; i++)
			{
				exp += ServerTables.Int("Material", int.Parse(ids[i]), "Exp") * int.Parse(nums[i]);
			}
			AddPlaneExp(c, plane, exp);
		}

		/// <summary>
		/// The experience, and a level each time it reaches the level's Exp times the plane's PlaneLevel
		/// (AirUpgrade's MaxExp), up to Level_Max.
		/// </summary>
		private void AddPlaneExp(ServerConnection c, PBPlaneInfo plane, int exp)
		{
			plane.exp += exp;
			int max = ServerTables.Int("PlaneData", plane.plane_id, "Level_Max");
			int toNext = ServerTables.Int("PlaneLevel", plane.level, "Exp") * ServerTables.Int("PlaneData", plane.plane_id, "PlaneLevel");
			while (plane.level < max && toNext > 0 && plane.exp >= toNext)
			{
				plane.exp -= toNext;
				plane.level++;
				toNext = ServerTables.Int("PlaneLevel", plane.level, "Exp") * ServerTables.Int("PlaneData", plane.plane_id, "PlaneLevel");
			}
			PlaneChanged(c, plane);
		}

		/// <summary>
		/// Promotion (AirQuality): the row's Item_Num of its Need_Item (a material) and NeedUranium, then
		/// Need_Time on the plane queue, at whose end the plane becomes its NextID.
		/// </summary>
		private void PlaneQualityUp(ServerConnection c, PBInt msg)
		{
			PBPlaneInfo plane = AnyPlane(c, msg.value);
			if (plane == null)
			{
				return;
			}
			Dictionary<string, string> row = ServerTables.Row("PlaneData", plane.plane_id);
			if (row == null || ServerTables.Row("PlaneData", int.Parse(row["NextID"])) == null || c.Role.Queues.Exists(queue => queue.type == QueueForging))
			{
				Error(c, ErrorNotAllowed, "plane " + plane.produce_id + " has no next grade or the queue is busy");
				return;
			}
			string[] ids = { row["Need_Item"] };
			string[] nums = { row["Item_Num"] };
			if (!HasMaterials(c, ids, nums))
			{
				Error(c, ErrorNotEnough, "items short: plane " + plane.produce_id + " not promoted");
				return;
			}
			if (!PayUranium(c, int.Parse(row["NeedUranium"])))
			{
				return;
			}
			TakeMaterials(c, ids, nums);
			AddQueue(c, QueueForging, int.Parse(row["Need_Time"]), "3", plane.produce_id.ToString());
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
		/// arg1 = the plane, arg2 = the plane exp item, arg3 = how many: each gives the plane its Item
		/// Arg1 in experience.
		/// </summary>
		private void PlaneExpItemUse(ServerConnection c, PBArg3 msg)
		{
			PBPlaneInfo plane = AnyPlane(c, msg.arg1);
			if (plane == null)
			{
				return;
			}
			int exp = ServerTables.Int("Item", msg.arg2, "Arg1");
			if (msg.arg2 != PlaneExpItem || msg.arg3 <= 0 || ItemCount(c.Role, msg.arg2) < msg.arg3)
			{
				Error(c, ErrorItem, "item " + msg.arg2 + " x" + ItemCount(c.Role, msg.arg2) + " of " + msg.arg3 + ": no plane experience");
				return;
			}
			AddItem(c, msg.arg2, -msg.arg3);
			AddPlaneExp(c, plane, exp * msg.arg3);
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
		/// Puts a hangar plane, or one from another grid (that grid emptied), on a carrier's grid (a plane already
		/// there goes back to the hangar), or with plane 0 takes the grid's plane back to the hangar.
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
			S2CBattlePlaneArrange from = null;
			if (msg.battlePlaneId != 0)
			{
				from = PlaneGrid(c, msg.battlePlaneId);
				plane = from == null ? HangarPlane(c, msg.battlePlaneId) : null;
				if (plane == null && from == null)
				{
					return;
				}
			}
			if (grid == null)
			{
				Error(c, ErrorNotFound, "carrier " + carrier.produceId + " has no grid " + msg.gridId);
				return;
			}
			PBPlaneInfo moved = null;
			if (from != null)
			{
				moved = from.info.info;
				from.info.info = null;
				c.Send(S2C_ActionEnumEnum.S2C_ARRANGE_BATTLEPLANE_CANCEL_RESP, from, "plane " + moved.produce_id + " leaves carrier " + from.airCraftCarrierId + " grid " + from.info.gridId);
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
			grid.info = moved;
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
			c.Send(grid.info != null ? S2C_ActionEnumEnum.S2C_ARRANGE_BATTLEPLANE_RESP : S2C_ActionEnumEnum.S2C_ARRANGE_BATTLEPLANE_CANCEL_RESP, reply,
				"carrier " + carrier.produceId + " grid " + grid.gridId + " plane " + msg.battlePlaneId);
		}

		/// <summary>
		/// The grid a plane is on, as the reply that empties it; null for a plane not on a carrier.
		/// </summary>
		private static S2CBattlePlaneArrange PlaneGrid(ServerConnection c, int produceId)
		{
			foreach (S2CAirCraftCarrier carrier in c.Role.Carriers)
			{
				foreach (PBIntPlaneInfo grid in carrier.battlePlane)
				{
					if (grid.info != null && grid.info.produce_id == produceId)
					{
						S2CBattlePlaneArrange reply = new S2CBattlePlaneArrange();
						reply.airCraftCarrierId = carrier.produceId;
						reply.info = grid;
						return reply;
					}
				}
			}
			return null;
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
			Error(c, ErrorNotFound, "no plane " + produceId + " in the hangar");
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
			Error(c, ErrorNotFound, "no plane " + produceId);
			return null;
		}

		#endregion
	}
}
