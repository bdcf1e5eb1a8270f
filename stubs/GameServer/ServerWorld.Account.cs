// Stand-in for the game server's account, payment and settings services: the server switch, the
// account's bind state, the pay flow (every purchase stays unpaid: nothing is ever credited), the
// offers and monthly card on sale, the deal of the day (sold for gold or resources), the push
// switches, the language, the guide's resource tile and the GM console (the commands on what this
// world keeps run, the others are logged).
using System;
using System.Collections.Generic;
using net_pb;

namespace GameServerStandIn
{
	public partial class ServerRole
	{
		public string Language = "";
		public int NextThroughCargo = 1;
		// the guide's resource tile next to the city, once asked for (RoleCreateRss)
		public PBPoint GuideTile;
		// when the condition of each conditional offer was first met (PayReward id -> s since 1970)
		public Dictionary<int, int> OfferConditionsMet = new Dictionary<int, int>();
	}

	public partial class ServerWorld
	{
		// S2CPayReward.specialGoods of a monthly card (PayMgr)
		private const int MonthCard = 3;
		// the offers on sale (their PayReward rows, numbered 2000 above the Pay rows' ids as ExlField_PayReward reads them):
		// a limited-time offer and a monthly card
		private const int LimitedOffer = 2001;
		private const int MonthCardOffer = 2002;
		// the RssData row of the tile the guide's first gathering finds next to the city
		private const int GuideTileRow = 1;
		// the GM commands (GMCommon's list) that change what this world keeps, with the numbers each needs
		private static readonly Dictionary<string, int> GmCommands = new Dictionary<string, int>
		{
			{ "addgold", 1 }, { "adde", 1 }, { "getitem", 2 }, { "addmaterial", 2 }, { "addgem", 2 }, { "addchip", 1 },
			{ "addloyalty", 1 }, { "addvippoint", 1 }, { "addviptime", 1 }, { "buildlevel", 1 }, { "addu", 2 },
			{ "addwound", 2 }, { "addplane", 2 }, { "addcv", 1 }
		};
		// user id -> the account type bound to it (0: none; 1 Google, 2 Facebook, 3 e-mail, 99 other)
		private readonly Dictionary<long, int> _binds = new Dictionary<long, int>();

		partial void RegisterAccount()
		{
			On(C2S_ActionEnumEnum.C2S_CHANGE_SERVER, ChangeServer);
			On(C2S_ActionEnumEnum.C2S_GET_BIND_ID, GetBindId);
			On<PBInt>(C2S_ActionEnumEnum.C2S_UPDATE_BIND_ID, UpdateBindId);
			On(C2S_ActionEnumEnum.C2S_GET_CHARGE_THROUGH_CARGO, ThroughCargo);
			On<PBStringKeyValue>(C2S_ActionEnumEnum.C2S_CHARGE_TEST, ChargeTest);
			On(C2S_ActionEnumEnum.C2S_CHARGE_INFO, ChargeInfo);
			On(C2S_ActionEnumEnum.C2S_FULL_SCREEN_REWARD, FullScreenReward);
			On<PBInt>(C2S_ActionEnumEnum.C2S_PROMOTION_BUY, PromotionBuy);
			On<C2SPushControlSwitch>(C2S_ActionEnumEnum.C2S_PUSH_CONTROL_SWITCH, PushControlSwitch);
			On<PBString>(C2S_ActionEnumEnum.C2S_UPDATE_LANGUAGE, UpdateLanguage);
			On(C2S_ActionEnumEnum.C2S_ROLE_CREATE_RSS, RoleCreateRss);
			On(C2S_ActionEnumEnum.C2S_OPEN_STRATEGY, OpenStrategy);
			On<C2SGM>(C2S_ActionEnumEnum.C2S_GM_COMMAND, GmCommand);
		}

		#region account

		private void ChangeServer(ServerConnection c)
		{
			// the client reloads Login and logs in again to the server it chose: this session ends
			c.Authed = false;
		}

		private void GetBindId(ServerConnection c)
		{
			if (c.Account == null)
			{
				return;
			}
			int bind;
			_binds.TryGetValue(c.Account.UserId, out bind);
			PBInt reply = new PBInt();
			reply.value = bind;
			c.Send(S2C_ActionEnumEnum.S2C_GET_BIND_ID, reply, "bind " + reply.value);
		}

		private void UpdateBindId(ServerConnection c, PBInt msg)
		{
			if (c.Account == null)
			{
				return;
			}
			_binds[c.Account.UserId] = msg.value;
			GetBindId(c);
		}

		#endregion

		#region pay

		private void ThroughCargo(ServerConnection c)
		{
			if (c.Role == null)
			{
				return;
			}
			PBString reply = new PBString();
			reply.value = "cargo-" + c.Role.RoleId + "-" + c.Role.NextThroughCargo++;
			c.Send(S2C_ActionEnumEnum.S2C_CHARGE_THROUGH_CARGO, reply, reply.value);
		}

		private void ChargeTest(ServerConnection c, PBStringKeyValue msg)
		{
			GameServer.Log(c, "test charge of " + msg.key + " (" + msg.value + "): unpaid, nothing credited");
		}

		private void ChargeInfo(ServerConnection c)
		{
			S2CPayRewards reply = new S2CPayRewards();
			// S2C_CHARGE_TIME_INIT: when each conditional offer's condition was met, from which its Reward_hour runs
			// (FullScreenReward.isAvailable)
			List<PBIntKeyValue> met = new List<PBIntKeyValue>();
			foreach (KeyValuePair<int, Dictionary<string, string>> row in ServerTables.Rows("PayReward"))
			{
				reply.payReward.Add(PayReward(row.Key, row.Value, row.Key == MonthCardOffer ? MonthCard : 1));
				if (!c.Role.OfferConditionsMet.ContainsKey(row.Key) && OfferCondition(c.Role, int.Parse(row.Value["Reward_cnd"])) >= int.Parse(row.Value["Reward_cndnum"]))
				{
					c.Role.OfferConditionsMet[row.Key] = NowSeconds();
				}
			}
			foreach (KeyValuePair<int, int> time in c.Role.OfferConditionsMet)
			{
				PBIntKeyValue offer = new PBIntKeyValue();
				offer.key = time.Key;
				offer.value = time.Value;
				met.Add(offer);
			}
			c.Send(S2C_ActionEnumEnum.S2C_CHARGE_TIME_INIT, met, met.Count + " offers' conditions met");
			c.Send(S2C_ActionEnumEnum.S2C_CHARGE_PAY_REWARD, reply, reply.payReward.Count + " offers");
			SendPromotion(c);
		}

		/// <summary>
		/// What an offer's condition (Reward_cnd, as FullScreenReward.CheckCND reads it) measures against its Reward_cndnum:
		/// 1 the power, 2 the base's level, 3-5 role data 39, 38, 35; -1 for no condition.
		/// </summary>
		private static long OfferCondition(ServerRole role, int condition)
		{
			switch (condition)
			{
				case 1:
					return SocialPower(role);
				case 2:
					return Building(role, 1).level;
				case 3:
				case 4:
				case 5:
					return RoleData(role, new[] { 39, 38, 35 }[condition - 3]);
				default:
					return -1;
			}
		}

		/// <summary>An offer of its PayReward row: its store id, price, old price factor, gold, items, texts and condition.</summary>
		private static S2CPayReward PayReward(int id, Dictionary<string, string> row, int specialGoods)
		{
			S2CPayReward reward = new S2CPayReward();
			reward.id = id;
			reward.payGroup = int.Parse(row["PayGroup"]);
			reward.goodsId = row["Goods_ID"];
			reward.heading = row["Heading"];
			reward.pay = row["Pay"];
			reward.payShould = row["Pay_Should"];
			reward.specialGoods = specialGoods;
			reward.getgold = int.Parse(row["Getgold"]);
			// the items it gives besides the gold (id:count, comma-separated)
			reward.reward = row["Reward"];
			reward.rewardLimit = 1;
			// the condition that offers it (Reward_cnd 0 none) and for how many hours from when it was met; Reward_special 1
			// marks a monthly card the offer button may show (FullScreenReward.CheckSpecial)
			reward.rewardCnd = int.Parse(row["Reward_cnd"]);
			reward.rewardCndnum = int.Parse(row["Reward_cndnum"]);
			reward.rewardHour = int.Parse(row["Reward_hour"]);
			reward.rewardSpecial = int.Parse(row["Reward_special"]);
			// the sale and call-to-action texts the offer screens show (Texts ids, 0 for none)
			reward.rewardStatus = row["Reward_status"];
			reward.rewardText = row["Reward_text"];
			// on sale from a day ago for a week (read as the UTC wall clock, as Game.FormatTime gives it), with the
			// first of the offer button's pictures (res 1-5)
			reward.startingTime = DateTime.UtcNow.AddDays(-1).ToString("yyyy/MM/dd HH:mm:ss");
			reward.rewardTs = DateTime.UtcNow.AddDays(7).ToString("yyyy/MM/dd HH:mm:ss");
			reward.res = row["Res"];
			return reward;
		}

		private void FullScreenReward(ServerConnection c)
		{
			// the offer the full-screen window shows
			PBInt reply = new PBInt();
			reply.value = LimitedOffer;
			c.Send(S2C_ActionEnumEnum.S2C_FULL_SCREEN_REWARD, reply, "offer " + reply.value);
		}

		/// <summary>
		/// The role's deal of the day (a Sale.tsv row, by the day and the role), 0 once bought that day.
		/// </summary>
		private static int TodaysPromotion(ServerRole role)
		{
			int day = NowSeconds() / 86400;
			List<int> deals = new List<int>(ServerTables.Rows("Sale").Keys);
			if (deals.Count == 0 || role.PromotionBoughtDay == day)
			{
				return 0;
			}
			deals.Sort();
			return deals[(int)((day + role.RoleId) % deals.Count)];
		}

		/// <summary>
		/// S2C_PROMOTION: the role's deal of the day (with the offers, which a deal for money names, that the city's main
		/// UI asks for as it starts; and after each buy).
		/// </summary>
		private void SendPromotion(ServerConnection c)
		{
			PBInt reply = new PBInt();
			reply.value = TodaysPromotion(c.Role);
			c.Send(S2C_ActionEnumEnum.S2C_PROMOTION, reply, "deal of the day " + reply.value);
		}

		/// <summary>
		/// The deal of the day for its price (Sale.tsv currency 1 gold, 2 uranium, 3 electricity, 4 oil,
		/// as PaySalePromotionUI checks them); one for money (100, 101) goes through the store and ends
		/// unpaid, so it is not sold here.
		/// </summary>
		private void PromotionBuy(ServerConnection c, PBInt msg)
		{
			int deal = TodaysPromotion(c.Role);
			int currency = ServerTables.Int("Sale", deal, "currency");
			int amount = ServerTables.Int("Sale", deal, "amount");
			PBRoleInfo info = c.Role.Info;
			if (deal == 0 || msg.value != deal || currency >= 100)
			{
				Error(c, ErrorNotAllowed, "promotion " + msg.value + " not on sale for gold or resources (today's: " + deal + ")");
			}
			else if ((currency == 1 ? info.gold : currency == 2 ? info.uranium : currency == 3 ? info.electric : info.oil) < amount)
			{
				Error(c, currency == 1 ? ErrorGold : ErrorNotEnough, "promotion " + deal + " costs " + amount + " of currency " + currency);
			}
			else
			{
				switch (currency)
				{
					case 1:
						info.gold -= amount;
						PBLong gold = new PBLong();
						gold.value = info.gold;
						c.Send(S2C_ActionEnumEnum.S2C_GOLD_RESP, gold, "gold " + gold.value);
						break;
					case 2:
						info.uranium -= amount;
						PBLongIntKeyValue uranium = new PBLongIntKeyValue();
						uranium.key = info.uranium;
						c.Send(S2C_ActionEnumEnum.S2C_URANIUM_RESP, uranium, "uranium " + uranium.key);
						break;
					case 3:
						info.electric -= amount;
						PBLongIntKeyValue electric = new PBLongIntKeyValue();
						electric.key = info.electric;
						c.Send(S2C_ActionEnumEnum.S2C_ELECTRIC_RESP, electric, "electric " + electric.key);
						break;
					default:
						info.oil -= amount;
						PBLongIntKeyValue oil = new PBLongIntKeyValue();
						oil.key = info.oil;
						c.Send(S2C_ActionEnumEnum.S2C_OIL_RESP, oil, "oil " + oil.key);
						break;
				}
				int item = ServerTables.Int("Sale", deal, "item_id");
				AddItem(c, item, ServerTables.Int("Sale", deal, "item_count"));
				PBInt bought = new PBInt();
				bought.value = item;
				c.Send(S2C_ActionEnumEnum.S2C_BUY_MALL_RESP, bought, "deal " + deal + " bought");
				c.Role.PromotionBoughtDay = NowSeconds() / 86400;
			}
			SendPromotion(c);
		}

		#endregion

		#region settings

		private void PushControlSwitch(ServerConnection c, C2SPushControlSwitch msg)
		{
			if (c.Role == null)
			{
				return;
			}
			// the switches are role data 201-209 (PushType's groups, the battle tip, the gold reminder): off 0, on 2
			if (msg.id < 201 || msg.id > 209 || msg.state != 0 && msg.state != 2)
			{
				Error(c, ErrorNotAllowed, "push " + msg.id + " = " + msg.state + ": no such switch or state");
				return;
			}
			PBRoleData data = c.Role.Data.Find(d => d.type == msg.id);
			if (data == null)
			{
				data = new PBRoleData();
				data.type = msg.id;
				c.Role.Data.Add(data);
			}
			data.data = msg.state;
			// the whole role data: the client keeps only the keys it was first given
			c.Send(S2C_ActionEnumEnum.S2C_DATA_COUNT_RESP, c.Role.Data, "push " + msg.id + " = " + msg.state);
		}

		/// <summary>
		/// The language chosen on the language screen, one of the Language table's SystemName values.
		/// </summary>
		private void UpdateLanguage(ServerConnection c, PBString msg)
		{
			if (c.Role == null)
			{
				return;
			}
			foreach (Dictionary<string, string> row in ServerTables.Rows("Language").Values)
			{
				if (row["SystemName"] == msg.value)
				{
					c.Role.Language = msg.value;
					GameServer.Log(c, "language " + msg.value);
					return;
				}
			}
			Error(c, ErrorNotFound, "language \"" + msg.value + "\" is not offered");
		}

		#endregion

		#region guide

		private void RoleCreateRss(ServerConnection c)
		{
			if (c.Role == null)
			{
				return;
			}
			// a resource tile two land units east of the city (three where that is a land point of the map's pirate bases,
			// whose x + y is a multiple of 6), among the world's tiles from now on, unless something else stands there
			int x = c.Role.Info.point.x + 2;
			if ((x + c.Role.Info.point.y) % 6 == 0)
			{
				x++;
			}
			c.Role.GuideTile = Point(x, c.Role.Info.point.y);
			S2CRoleCreateRss reply = new S2CRoleCreateRss();
			PBRss tile = RssAt(c.Role.GuideTile.x, c.Role.GuideTile.y);
			reply.isSuccess = tile != null && tile.type == ServerTables.Int("RssData", GuideTileRow, "WorldBuildingType");
			reply.rss = reply.isSuccess ? tile : null;
			c.Send(S2C_ActionEnumEnum.S2C_ROLE_CREATE_RSS, reply, "resource at " + c.Role.GuideTile.x + "," + c.Role.GuideTile.y + (reply.isSuccess ? "" : ": taken"));
		}

		private void OpenStrategy(ServerConnection c)
		{
			// only a click count: nothing to answer
		}

		/// <summary>
		/// The GM commands whose effect is on what this world keeps run, each sending the update the same
		/// change sends elsewhere: addgold / adde n (gold, the game's diamonds), getitem, addmaterial, addgem
		/// id n, addchip n, addloyalty n, addvippoint n, addviptime seconds, buildlevel level (the base) or
		/// buildlevel type level, addu / addwound / addplane id n (ships, damaged ships, planes), addcv id
		/// (a carrier). Arguments that are not whole numbers above 0 are refused; the other commands are
		/// logged and not run.
		/// </summary>
		private void GmCommand(ServerConnection c, C2SGM msg)
		{
			string line = msg.command + " " + string.Join(" ", msg.command_args);
			int needed;
			if (c.Role == null || !GmCommands.TryGetValue(msg.command, out needed))
			{
				GameServer.Log(c, "GM command \"" + line + "\": not run");
				return;
			}
			List<int> args = new List<int>();
			foreach (string arg in msg.command_args)
			{
				int value;
				if (!int.TryParse(arg, out value) || value <= 0)
				{
					Error(c, ErrorNotAllowed, "GM command \"" + line + "\": not a number above 0");
					return;
				}
				args.Add(value);
			}
			if (args.Count < needed)
			{
				Error(c, ErrorNotAllowed, "GM command \"" + line + "\": " + needed + " numbers needed");
				return;
			}
			ServerRole role = c.Role;
			switch (msg.command)
			{
				case "addgold":
				case "adde":
					AddGold(c, args[0]);
					break;
				case "getitem":
					AddItem(c, args[0], args[1]);
					break;
				case "addmaterial":
					SetBagCount(c, role.Materials, BagMaterial, args[0], BagCount(role.Materials, args[0]) + args[1]);
					break;
				case "addgem":
					SetBagCount(c, role.Gems, BagGem, args[0], BagCount(role.Gems, args[0]) + args[1]);
					break;
				case "addchip":
					GiveChip(c, args[0]);
					break;
				case "addloyalty":
					AddLoyalty(c, args[0]);
					break;
				case "addvippoint":
					AddVipPoints(c, args[0]);
					break;
				case "addviptime":
					role.Info.vip_expire_time = System.Math.Max(role.Info.vip_expire_time, NowSeconds()) + args[0];
					PBLong time = new PBLong();
					time.value = role.Info.vip_expire_time;
					c.Send(S2C_ActionEnumEnum.S2C_VIP_TIME_RESP, time, "vip until " + time.value);
					break;
				case "buildlevel":
					int type = args.Count > 1 ? args[0] : (int)BuildingType.CVBase;
					S2CBuildingInfo building = role.City.building_info.Find(b => b.type == type);
					if (building == null)
					{
						Error(c, ErrorNotFound, "GM command \"" + line + "\": no building of type " + type);
						return;
					}
					building.level = args[args.Count - 1];
					c.Send(S2C_ActionEnumEnum.S2C_BUILDING_INFO, building, "land " + building.id + " type " + building.type + " level " + building.level);
					BuildingLevelled(c, building);
					break;
				case "addu":
					AddTroops(role.Troops, args[0], args[1]);
					SendTroops(c, args[0]);
					break;
				case "addwound":
					AddTroops(role.Wound, args[0], args[1]);
					c.Send(S2C_ActionEnumEnum.S2C_WOUND, role.Wound, role.Wound.troopsNum + " damaged ships");
					break;
				case "addplane":
					for (int i = 0; i < args[1]; i++)
					{
						PBItem plane = new PBItem();
						plane.item_id = role.NextProduceId++;
						plane.num = 1;
						plane.is_new = true;
						plane.plane = new PBPlaneInfo();
						plane.plane.plane_id = args[0];
						plane.plane.produce_id = plane.item_id;
						plane.plane.level = 1;
						role.Planes.Add(plane);
						c.Send(S2C_ActionEnumEnum.S2C_BATTLE_PLANE_ADD, plane, "plane " + plane.item_id + " (" + args[0] + ")");
					}
					break;
				case "addcv":
					AddCarrier(c, args[0]);
					break;
			}
		}

		#endregion
	}
}
