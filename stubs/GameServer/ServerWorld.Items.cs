// Stand-in for the game server: items and boosts, the free rewards (daily login, online gift, gift
// codes), the wishing well, empire and daily quests with the daily-activity chests (a started daily
// mission runs for its quality's Time in QuestType, in a time queue that ends it on its own), timed
// events and VIP. Prices, amounts, requirements, times and rewards come from the client's tables
// (Item, Chest, LoginReward, WishingWell, GameConfig, EmpireQuest, QuestType, LevelupReward,
// PointsCorrespondingReward, BehaviorAndScore, Event, EventData, PtData, VIPLimit); what each item
// does, from the small catalogue below.
using System;
using System.Collections.Generic;
using net_pb;

namespace GameServerStandIn
{
	public partial class ServerRole
	{
		// item id -> count (the bag of type 1)
		public Dictionary<int, int> Items = new Dictionary<int, int>();
		// boost id -> the running boost bought or used through an item
		public Dictionary<int, PBBoostsLimitCount> Boosts = new Dictionary<int, PBBoostsLimitCount>();
		// the login reward last claimed (0: none yet) and when the first was claimed (s)
		public int LoginRewardId;
		public int LoginRewardBegin;
		// when the online gift is due (ms since 1970)
		public long OnlineGiftAt;
		public HashSet<string> UsedSerials = new HashSet<string>();
		public HashSet<int> CollectedQuests = new HashSet<int>();
		public List<S2CDailyMissionInfo> DailyMissions;
		public int ActiveScore;
		public HashSet<int> ActiveBoxes = new HashSet<int>();
		public bool LotteryUnlocked;
		// Event.tsv id -> the points the role has earned in it
		public Dictionary<int, long> EventPoints = new Dictionary<int, long>();
		// the day (days since 1970) the role bought its deal of the day (ServerWorld.Account)
		public int PromotionBoughtDay = -1;
	}

	public partial class ServerWorld
	{
		// what an item does when used
		private enum ItemEffect
		{
			Oil,
			Electricity,
			Uranium,
			VipPoint,
			VipTime,
			Boost,
			Chip,
			Chest,
			// spent by the request that needs it (demolishing a building, moving the city, recalling, tracking, a march's speed-up,
			// renaming, a queue's speed-up, a plane's experience)
			Spent,
			// bought into the plane materials' bag (ServerWorld.Equipment) or the weapon parts' (ServerWorld.Military)
			Material,
			Part,
			// the second building queue's time (role data ITEM_TIME, s since 1970), Arg1 seconds from now or from its end
			QueueTime
		}

		// item id -> effect (the rows of Assets/Resources/Data/Item.tsv with these ids; the amount is Arg1)
		private static readonly Dictionary<int, ItemEffect> Catalogue = new Dictionary<int, ItemEffect>
		{
			{ 20001, ItemEffect.Oil },
			{ 20501, ItemEffect.Electricity },
			{ 20601, ItemEffect.Uranium },
			{ 20101, ItemEffect.VipPoint },
			{ 20102, ItemEffect.VipTime },
			{ 20201, ItemEffect.Boost },
			{ 20301, ItemEffect.Chip },
			{ 20401, ItemEffect.Chest },
			{ 21901, ItemEffect.Spent },
			{ 34, ItemEffect.Spent },
			{ 108, ItemEffect.Spent },
			{ 150, ItemEffect.Spent },
			{ 151, ItemEffect.Spent },
			{ 19, ItemEffect.Spent },
			{ 20, ItemEffect.Spent },
			{ 21911, ItemEffect.Spent },
			{ 21912, ItemEffect.Spent },
			{ 40001, ItemEffect.Spent },
			{ 30101, ItemEffect.Material },
			{ 30102, ItemEffect.Material },
			{ 4101, ItemEffect.Part },
			{ 4102, ItemEffect.Part },
			{ 195, ItemEffect.QueueTime }
		};

		// the item the online gift, the gift codes and the daily missions hand out
		private const int RewardItem = 20001;
		private const int OnlineGiftSeconds = 600;
		// GameConfig.tsv rows of the draws' prices in wishing coins (GameConfigType.LotteryCost, LotteryTenCost)
		private const int LotteryCost = 64;
		private const int LotteryTenCost = 65;
		private const int EmpireMission = 1;
		// mission type -> the time queue a running mission counts down in (QuestItemMgr: 2 daily
		// QUEUE_QUESTDAILY, 4 alliance QUEUE_ALLIANCE, 3 VIP QUEUE_VIP)
		private static readonly Dictionary<int, int> MissionQueues = new Dictionary<int, int> { { 2, 13 }, { 4, 14 }, { 3, 15 } };
		// EmpireQuestType of a quest that asks a building (Arg1: its type) at a level (Arg2)
		private const int QuestBuild = 1002;
		// gift codes the stand-in accepts
		private static readonly string[] Serials = { "STANDIN" };

		private readonly Random _random = new Random();

		partial void RegisterItems()
		{
			On<PBInt>(C2S_ActionEnumEnum.C2S_BUY_MALL, ItemBuy);
			On<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_ITEM_USE, ItemUse);
			On<PBIntKeyValue>(C2S_ActionEnumEnum.C2S_ITEM_BUY_AND_USE, ItemBuyAndUse);
			On<PBInt>(C2S_ActionEnumEnum.C2S_OPEN_ITEM_GROUP, OpenItemGroup);
			On(C2S_ActionEnumEnum.C2S_ITEM_BUFF_END, BuffEnd);
			On<PBInt>(C2S_ActionEnumEnum.C2S_RECEIVE_CONTINUE_REWARD, LoginReward);
			On(C2S_ActionEnumEnum.C2S_ONLINE_REWARD_END, OnlineRewardEnd);
			On(C2S_ActionEnumEnum.C2S_ONLINE_REWARD_DELIVER, OnlineRewardDeliver);
			On<C2SUseSerial>(C2S_ActionEnumEnum.C2S_USE_SERIAL, UseSerial);
			On(C2S_ActionEnumEnum.C2S_WISH_UNLOCK, WishUnlock);
			On(C2S_ActionEnumEnum.C2S_WISH_INFO, WishInfo);
			On<C2SWish>(C2S_ActionEnumEnum.C2S_WISH, Wish);
			On<C2SGainWishBox>(C2S_ActionEnumEnum.C2S_WISH_BOX, WishBox);
			On<C2SMissionReward>(C2S_ActionEnumEnum.C2S_DELIVER_MISSION, DeliverMission);
			On<C2SDoMission>(C2S_ActionEnumEnum.C2S_DO_DAILY_MISSION, DoDailyMission);
			On<C2SMissionRefresh>(C2S_ActionEnumEnum.C2S_DAILY_MISSION_REFRESH, DailyMissionRefresh);
			On(C2S_ActionEnumEnum.C2S_ANIMATE_PANE, ActiveDaily);
			On<PBInt>(C2S_ActionEnumEnum.C2S_ANIMATE_RECEIVE, ActiveDailyBox);
			On<PBInt>(C2S_ActionEnumEnum.C2S_EVENT_INFO, EventInfo);
			On<PBInt>(C2S_ActionEnumEnum.C2S_EVENT_MEMBER_POINT, EventMemberPoint);
			On<PBInt>(C2S_ActionEnumEnum.C2S_EVENT_RECORD, EventRecord);
			On<PBInt>(C2S_ActionEnumEnum.C2S_EVENT_RANKING, EventRanking);
			On(C2S_ActionEnumEnum.C2S_VIP_TIME_END, VipTimeEnd);
		}

		#region login

		/// <summary>
		/// What the item, reward and boost screens read from the login, sent before S2C_ENTER_GAME
		/// (ServerWorld.Auth calls it).
		/// </summary>
		partial void AuthItems(ServerConnection c, ServerRole role);

		partial void AuthItems(ServerConnection c, ServerRole role)
		{
			S2CContinueRewardInfo reward = new S2CContinueRewardInfo();
			reward.isUnlock = true;
			reward.beginTime = role.LoginRewardBegin;
			reward.receiveId = role.LoginRewardId;
			c.Send(S2C_ActionEnumEnum.S2C_CONTINUE_REWARD_INFO, reward, "login rewards claimed up to " + reward.receiveId);
			c.Send(S2C_ActionEnumEnum.S2C_LIMIT_BOOSTS_RESP, new List<PBBoostsLimitCount>(role.Boosts.Values), role.Boosts.Count + " boosts");
		}

		/// <summary>
		/// After loading (LoginMain has built the quest lists from the table): the empire quests done
		/// and not yet collected and the day's activity (ServerWorld.LoadEnd calls it).
		/// </summary>
		partial void LoadEndItems(ServerConnection c, ServerRole role);

		partial void LoadEndItems(ServerConnection c, ServerRole role)
		{
			QuestsDone(c);
			ActiveDaily(c);
		}

		/// <summary>The item bag (type 1) of S2C_ITEM_REFRESH_RESP.</summary>
		private static PBAllBags ItemBag(ServerRole role)
		{
			PBAllBags bag = new PBAllBags();
			bag.type = 1;
			foreach (KeyValuePair<int, int> item in role.Items)
			{
				if (item.Value > 0)
				{
					PBItem pbItem = new PBItem();
					pbItem.item_id = item.Key;
					pbItem.num = item.Value;
					bag.items.Add(pbItem);
				}
			}
			return bag;
		}

		#endregion

		#region items

		private void ItemBuy(ServerConnection c, PBInt msg)
		{
			if (Buy(c, msg.value))
			{
				if (Catalogue[msg.value] == ItemEffect.Material)
				{
					SetBagCount(c, c.Role.Materials, BagMaterial, msg.value, BagCount(c.Role.Materials, msg.value) + 1);
				}
				else if (Catalogue[msg.value] == ItemEffect.Part)
				{
					AddWeaponParts(c, msg.value, 1);
				}
				else
				{
					AddItem(c, msg.value, 1);
				}
				PBInt reply = new PBInt();
				reply.value = msg.value;
				c.Send(S2C_ActionEnumEnum.S2C_BUY_MALL_RESP, reply, "bought " + msg.value);
			}
		}

		/// <summary>key = item id, value = count</summary>
		private void ItemUse(ServerConnection c, PBIntKeyValue msg)
		{
			int count = msg.value > 0 ? msg.value : 1;
			ItemEffect item;
			if (!Catalogue.TryGetValue(msg.key, out item) || ItemCount(c.Role, msg.key) < count)
			{
				Error(c, ErrorItem, "item " + msg.key + " x" + count + " not owned");
				return;
			}
			AddItem(c, msg.key, -count);
			Apply(c, msg.key, item, count);
			AddEventPoints(c, PtItemUse, count);
			PBInt reply = new PBInt();
			reply.value = msg.key;
			c.Send(S2C_ActionEnumEnum.S2C_ITEM_USE_RESP, reply, "used " + msg.key + " x" + count);
		}

		/// <summary>key = produce id (0: none), value = item id</summary>
		private void ItemBuyAndUse(ServerConnection c, PBIntKeyValue msg)
		{
			if (!Buy(c, msg.value))
			{
				return;
			}
			Apply(c, msg.value, Catalogue[msg.value], 1);
			AddEventPoints(c, PtItemUse, 1);
			PBInt reply = new PBInt();
			reply.value = msg.value;
			c.Send(S2C_ActionEnumEnum.S2C_ITEM_USE_RESP, reply, "bought and used " + msg.value);
		}

		private void OpenItemGroup(ServerConnection c, PBInt msg)
		{
			// the client has cleared the new flags of that tab itself: nothing to answer
		}

		private void BuffEnd(ServerConnection c)
		{
			// the boosts that have run out go back with end_time 0 (removal)
			int now = NowSeconds();
			List<int> ended = new List<int>();
			foreach (PBBoostsLimitCount boost in c.Role.Boosts.Values)
			{
				if (boost.end_time <= now)
				{
					ended.Add(boost.id);
				}
			}
			foreach (int id in ended)
			{
				PBBoostsLimitCount boost = c.Role.Boosts[id];
				c.Role.Boosts.Remove(id);
				boost.end_time = 0;
				SendBoost(c, boost);
			}
		}

		private bool Buy(ServerConnection c, int itemId)
		{
			int cost = ServerTables.Int("Item", itemId, "Cost");
			if (!Catalogue.ContainsKey(itemId) || ServerTables.Int("Item", itemId, "IFSell") != 1)
			{
				Error(c, ErrorNotSold, "item " + itemId + " not sold");
				return false;
			}
			if (c.Role.Info.gold < cost)
			{
				Error(c, ErrorGold, "gold " + c.Role.Info.gold + " < " + cost);
				return false;
			}
			c.Role.Info.gold -= cost;
			PBLong gold = new PBLong();
			gold.value = c.Role.Info.gold;
			c.Send(S2C_ActionEnumEnum.S2C_GOLD_RESP, gold, "gold " + gold.value);
			return true;
		}

		/// <summary>A boost item starts (or lengthens) the boost of its own id (its Arg2 in Item.tsv).</summary>
		private void Apply(ServerConnection c, int itemId, ItemEffect effect, int count)
		{
			PBRoleInfo info = c.Role.Info;
			int amount = ServerTables.Int("Item", itemId, "Arg1") * count;
			switch (effect)
			{
				case ItemEffect.Oil:
					info.oil += amount;
					PBLongIntKeyValue oil = new PBLongIntKeyValue();
					oil.key = info.oil;
					oil.value = 1;
					c.Send(S2C_ActionEnumEnum.S2C_OIL_RESP, oil, "oil " + info.oil);
					break;
				case ItemEffect.Electricity:
					AddRes(c, 0, amount, 0, 1);
					break;
				case ItemEffect.Uranium:
					AddRes(c, 0, 0, amount, 1);
					break;
				case ItemEffect.Chip:
					info.chip += amount;
					PBLong chip = new PBLong();
					chip.value = info.chip;
					c.Send(S2C_ActionEnumEnum.S2C_CHIP_RESP, chip, "chip " + info.chip);
					break;
				case ItemEffect.VipPoint:
					AddVipPoints(c, amount);
					break;
				case ItemEffect.VipTime:
					long now = NowSeconds();
					info.vip_expire_time = Math.Max(info.vip_expire_time, now) + amount;
					PBLong time = new PBLong();
					time.value = info.vip_expire_time;
					c.Send(S2C_ActionEnumEnum.S2C_VIP_TIME_RESP, time, "vip until " + time.value);
					break;
				case ItemEffect.Chest:
					// the chest's items (its row of Chest.tsv; an item -1 is an empty slot)
					for (int i = 1; i <= 20; i++)
					{
						int content = ServerTables.Int("Chest", itemId, "GetItem_" + i);
						if (content > 0)
						{
							AddItem(c, content, ServerTables.Int("Chest", itemId, "GetNum_" + i) * count);
						}
					}
					break;
				case ItemEffect.Boost:
					PBBoostsLimitCount boost;
					int start = NowSeconds();
					if (!c.Role.Boosts.TryGetValue(itemId, out boost))
					{
						boost = new PBBoostsLimitCount();
						boost.id = itemId;
						boost.type = (int)BufferEnums.ITEM_USE;
						boost.begin_time = start;
						boost.end_time = start;
						c.Role.Boosts.Add(boost.id, boost);
					}
					boost.end_time = Math.Max(boost.end_time, start) + amount;
					boost.count = 1;
					SendBoost(c, boost);
					break;
				case ItemEffect.QueueTime:
					SetRoleData(c, (int)net_pb.RoleData.ITEM_TIME, Math.Max(RoleData(c.Role, (int)net_pb.RoleData.ITEM_TIME), NowSeconds()) + amount);
					break;
			}
		}

		private void SendBoost(ServerConnection c, PBBoostsLimitCount boost)
		{
			S2CTypeBoostsLimitCount reply = new S2CTypeBoostsLimitCount();
			reply.type = boost.type;
			reply.boosts.Add(boost);
			c.Send(S2C_ActionEnumEnum.S2C_TYPE_LIMIT_BOOSTS_RESP, reply, "boost " + boost.id + " until " + boost.end_time);
		}

		private static int ItemCount(ServerRole role, int itemId)
		{
			int count;
			role.Items.TryGetValue(itemId, out count);
			return count;
		}

		private void AddItem(ServerConnection c, int itemId, int count)
		{
			int num = ItemCount(c.Role, itemId) + count;
			c.Role.Items[itemId] = num;
			S2CItemUpdate update = new S2CItemUpdate();
			update.type = 1;
			update.item_id = itemId;
			update.num = num;
			update.is_new = count > 0;
			c.Send(S2C_ActionEnumEnum.S2C_ITEM_UPDATE_RESP, update, "item " + itemId + " now " + num);
		}

		/// <summary>
		/// Hands out rewards of type 7 (arg1 = item id, arg2 = count), as the client's reward
		/// pop-ups read them.
		/// </summary>
		private void Give(ServerConnection c, List<PBReward> rewards)
		{
			foreach (PBReward reward in rewards)
			{
				AddItem(c, (int)reward.arg1, reward.arg2);
			}
		}

		private static PBReward Reward(int itemId, int count)
		{
			PBReward reward = new PBReward();
			reward.type = 7;
			reward.arg1 = itemId;
			reward.arg2 = count;
			return reward;
		}

		private static void Error(ServerConnection c, int msgId, string note)
		{
			S2CMessage error = new S2CMessage();
			error.msg_id = msgId;
			c.Send(S2C_ActionEnumEnum.S2C_ERROR_CODE, error, note);
		}

		private static int NowSeconds()
		{
			return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		#endregion

		#region free rewards

		/// <summary>
		/// value = the login reward id the client claims: its LoginReward.tsv row, the first at once,
		/// the others CollectionTime hours after the first was claimed (LoginRewardMgr counts so)
		/// </summary>
		private void LoginReward(ServerConnection c, PBInt msg)
		{
			ServerRole role = c.Role;
			bool due = role.LoginRewardId == 0 ? msg.value == 1 : NowSeconds() - role.LoginRewardBegin >= ServerTables.Int("LoginReward", msg.value, "CollectionTime") * 3600;
			if (msg.value <= role.LoginRewardId || ServerTables.Row("LoginReward", msg.value) == null || !due)
			{
				Error(c, ErrorClaim, "login reward " + msg.value + " already claimed or not due");
				return;
			}
			if (role.LoginRewardId == 0)
			{
				role.LoginRewardBegin = NowSeconds();
			}
			role.LoginRewardId = msg.value;
			S2CContinueRewardInfo info = new S2CContinueRewardInfo();
			info.isUnlock = true;
			info.beginTime = role.LoginRewardBegin;
			info.receiveId = role.LoginRewardId;
			c.Send(S2C_ActionEnumEnum.S2C_CONTINUE_REWARD_INFO, info, "claimed up to " + info.receiveId);

			PBReward reward = Reward(ServerTables.Int("LoginReward", msg.value, "ItemId"), ServerTables.Int("LoginReward", msg.value, "ItemNumber"));
			Give(c, new List<PBReward> { reward });
			c.Send(S2C_ActionEnumEnum.S2C_CONTINUE_REWARD_REWARD, reward, "login reward " + msg.value);
		}

		private long OnlineGiftAt(ServerRole role)
		{
			if (role.OnlineGiftAt == 0)
			{
				// the gift's countdown starts with the role's first login (Auth's enter-game reply)
				role.OnlineGiftAt = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + OnlineGiftSeconds * 1000L;
			}
			return role.OnlineGiftAt;
		}

		/// <summary>The online gift's state (Auth puts it in S2CEnterGame.onlineReward).</summary>
		private S2COnlineRewardInfo OnlineGift(ServerRole role)
		{
			S2COnlineRewardInfo info = new S2COnlineRewardInfo();
			long left = OnlineGiftAt(role) - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			info.can_deliver = left <= 0;
			info.lef_time = left > 0 ? (int)((left + 999) / 1000) : 0;
			info.rewards = new PBRewardList();
			if (info.can_deliver)
			{
				info.rewards.reward.Add(Reward(RewardItem, 1));
			}
			return info;
		}

		private void OnlineRewardEnd(ServerConnection c)
		{
			S2COnlineRewardInfo info = OnlineGift(c.Role);
			c.Send(S2C_ActionEnumEnum.S2C_ONLINE_REWARD_INFO, info, info.can_deliver ? "gift due" : "gift in " + info.lef_time + " s");
		}

		private void OnlineRewardDeliver(ServerConnection c)
		{
			S2COnlineRewardInfo info = OnlineGift(c.Role);
			if (!info.can_deliver)
			{
				c.Send(S2C_ActionEnumEnum.S2C_ONLINE_REWARD_INFO, info, "gift in " + info.lef_time + " s");
				return;
			}
			Give(c, info.rewards.reward);
			c.Send(S2C_ActionEnumEnum.S2C_ONLINE_REWARD_DELIVER_RESP, info.rewards, "online gift");
			c.Role.OnlineGiftAt = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + OnlineGiftSeconds * 1000L;
			S2COnlineRewardInfo next = OnlineGift(c.Role);
			c.Send(S2C_ActionEnumEnum.S2C_ONLINE_REWARD_INFO, next, "next gift in " + next.lef_time + " s");
		}

		private void UseSerial(ServerConnection c, C2SUseSerial msg)
		{
			if (Array.IndexOf(Serials, msg.serial) < 0)
			{
				Error(c, ErrorNotFound, "code \"" + msg.serial + "\" unknown");
				return;
			}
			if (c.Role.UsedSerials.Contains(msg.serial))
			{
				Error(c, ErrorSerial, "code \"" + msg.serial + "\" used");
				return;
			}
			c.Role.UsedSerials.Add(msg.serial);
			List<PBReward> rewards = new List<PBReward> { Reward(RewardItem, 5) };
			Give(c, rewards);
			c.Send(S2C_ActionEnumEnum.S2C_USE_SERIAL, rewards, "code \"" + msg.serial + "\"");
		}

		#endregion

		#region wishing well

		private void WishUnlock(ServerConnection c)
		{
			// the well opens from the base level of GameConfig 64's Arg2 (the level the well's click checks)
			int level = ServerTables.Int("GameConfig", LotteryCost, "Arg2");
			S2CBuildingInfo bas = c.Role.City.building_info.Find(b => b.type == (int)BuildingType.CVBase);
			if (bas.level < level)
			{
				Error(c, ErrorNotAllowed, "base level " + bas.level + " < " + level + ": the well stays locked");
				return;
			}
			if (!c.Role.LotteryUnlocked)
			{
				// the well's ticket (GameRoleValue.LotteryTicket), and a free draw with it
				c.Role.LotteryUnlocked = true;
				SetRoleData(c, GameRoleValue.LotteryTicket, 1);
				SetRoleData(c, (int)eRoleAttr.LotteryFreeCount, 1);
			}
			WishInfo(c);
		}

		private void WishInfo(ServerConnection c)
		{
			// the cells: the rows of WishingWell.tsv
			S2CTunTables cells = new S2CTunTables();
			foreach (int id in ServerTables.Rows("WishingWell").Keys)
			{
				S2CTunTable cell = new S2CTunTable();
				cell.id = id;
				cell.itemId = ServerTables.Int("WishingWell", id, "ItemID");
				cell.commonNum = ServerTables.Int("WishingWell", id, "commonNum");
				cells.tunTable.Add(cell);
			}
			c.Send(S2C_ActionEnumEnum.S2C_WISH_TUNTABLE_INFO, cells, cells.tunTable.Count + " cells");
			c.Send(S2C_ActionEnumEnum.S2C_WISH_BOX_INFO, new S2CTurnChests(), "no chests");
		}

		/// <summary>mode 1: one draw (free while the free count lasts), 2: ten draws</summary>
		private void Wish(ServerConnection c, C2SWish msg)
		{
			ServerRole role = c.Role;
			int draws = msg.mode == 2 ? 10 : 1;
			long free = RoleData(role, (int)eRoleAttr.LotteryFreeCount);
			if (draws == 1 && free > 0)
			{
				SetRoleData(c, (int)eRoleAttr.LotteryFreeCount, free - 1);
			}
			else
			{
				// as LotteryUI prices them: ten draws at the VIP level's rate (VIPLimit DiscountPumpingTimes, in 1/10000) while VIP is on
				int cost = ServerTables.Int("GameConfig", draws == 1 ? LotteryCost : LotteryTenCost, "Arg1");
				if (draws == 10 && role.Info.vip_expire_time > NowSeconds())
				{
					cost = (int)(cost * (ServerTables.Int("VIPLimit", role.Info.vip_level, "DiscountPumpingTimes") / 10000f));
				}
				if (role.Info.chip < cost)
				{
					Error(c, ErrorNotEnough, "chip " + role.Info.chip + " < " + cost);
					return;
				}
				role.Info.chip -= cost;
				PBLong chip = new PBLong();
				chip.value = role.Info.chip;
				c.Send(S2C_ActionEnumEnum.S2C_CHIP_RESP, chip, "chip " + chip.value);
			}
			List<int> wells = new List<int>(ServerTables.Rows("WishingWell").Keys);
			int location = wells[_random.Next(wells.Count)];
			S2CNewWishInfo reply = new S2CNewWishInfo();
			reply.location = location;
			reply.reward = Reward(ServerTables.Int("WishingWell", location, "ItemID"), ServerTables.Int("WishingWell", location, "commonNum") * draws);
			Give(c, new List<PBReward> { reply.reward });
			c.Send(S2C_ActionEnumEnum.S2C_WISH_RESP, reply, "cell " + location);
		}

		private void WishBox(ServerConnection c, C2SGainWishBox msg)
		{
			// the stand-in's well has no chests
			Error(c, ErrorClaim, "no chest " + msg.location);
		}

		private static long RoleData(ServerRole role, int type)
		{
			foreach (PBRoleData data in role.Data)
			{
				if (data.type == type)
				{
					return data.data;
				}
			}
			return 0;
		}

		private static void SetRoleData(ServerConnection c, int type, long value)
		{
			PBRoleData changed = null;
			foreach (PBRoleData data in c.Role.Data)
			{
				if (data.type == type)
				{
					changed = data;
				}
			}
			if (changed == null)
			{
				changed = new PBRoleData();
				changed.type = type;
				c.Role.Data.Add(changed);
			}
			changed.data = value;
			c.Send(S2C_ActionEnumEnum.S2C_KILL_CHANGE_RESP, changed, "role data " + type + " = " + value);
		}

		#endregion

		#region quests

		/// <summary>mission_type 1: an empire quest; 2 daily, 3 VIP, 4 alliance mission</summary>
		private void DeliverMission(ServerConnection c, C2SMissionReward msg)
		{
			if (msg.mission_type == EmpireMission)
			{
				if (!QuestDone(c.Role, msg.missionId) || !c.Role.CollectedQuests.Add(msg.missionId))
				{
					Error(c, ErrorClaim, "empire quest " + msg.missionId + " not done or already collected");
					return;
				}
				// the row's rewards: its item, and its gold where it has some
				int item = ServerTables.Int("EmpireQuest", msg.missionId, "RewardItem");
				if (item > 0)
				{
					Give(c, new List<PBReward> { Reward(item, ServerTables.Int("EmpireQuest", msg.missionId, "Num")) });
				}
				int gold = ServerTables.Int("EmpireQuest", msg.missionId, "RewardGold");
				if (gold > 0)
				{
					c.Role.Info.gold += gold;
					PBLong total = new PBLong();
					total.value = c.Role.Info.gold;
					c.Send(S2C_ActionEnumEnum.S2C_GOLD_RESP, total, "gold " + total.value);
				}
				S2CMissionInfo info = new S2CMissionInfo();
				info.id = msg.missionId;
				info.group = ServerTables.Int("EmpireQuest", msg.missionId, "EmpireQuestGroup");
				info.state = 2;
				c.Send(S2C_ActionEnumEnum.S2C_MAIN_MISSION_RESP, info, "empire quest " + info.id + " collected");
				c.SendEmpty(S2C_ActionEnumEnum.S2C_MISSION_REWARD_RESP, null);
				AddEventPoints(c, PtEmpireQuest, 1);
				QuestsDone(c);
				return;
			}
			// a mission not started is completed at once by an active VIP whose level's row of VIPLimit.tsv
			// lets daily (type 2) or alliance (4) missions go without their time (QuestItemMgr's
			// auto-complete, not offered while it runs), then collected
			S2CDailyMissionInfo mission = DailyMission(c.Role, msg.missionId);
			PBRoleInfo role = c.Role.Info;
			string noTime = mission == null ? null : mission.type == 2 ? "DailyQuestNoTime" : mission.type == 4 ? "AllianceQuestNoTime" : null;
			bool autoComplete = noTime != null && role.vip_expire_time > NowSeconds() && ServerTables.Int("VIPLimit", role.vip_level, noTime) > 0;
			if (mission == null || (mission.state != 2 && (!autoComplete || mission.state != 0)))
			{
				Error(c, ErrorClaim, "mission " + msg.missionId + " not done");
				return;
			}
			Give(c, mission.rewards);
			mission.state = 3;
			c.Role.DailyMissions.Remove(mission);
			c.Send(S2C_ActionEnumEnum.S2C_DAILY_MISSION_RESP, mission, "mission " + mission.id + " collected");
			c.SendEmpty(S2C_ActionEnumEnum.S2C_MISSION_REWARD_RESP, null);
			AddActiveScore(c, DailyMissionBehaviour);
			AddEventPoints(c, PtDailyMission, 1);
		}

		/// <summary>Whether the role's state meets what the quest's row of EmpireQuest.tsv asks.</summary>
		private static bool QuestDone(ServerRole role, int id)
		{
			Dictionary<string, string> row = ServerTables.Row("EmpireQuest", id);
			if (row == null)
			{
				return false;
			}
			switch (ServerTables.Int("EmpireQuest", id, "EmpireQuestType"))
			{
				case 0:
					// a quest that asks nothing (reporting in)
					return true;
				case QuestBuild:
					int type = ServerTables.Int("EmpireQuest", id, "Arg1");
					int level = ServerTables.Int("EmpireQuest", id, "Arg2");
					return role.City.building_info.Exists(b => b.type == type && !b.is_empty && b.level >= level);
				default:
					return false;
			}
		}

		/// <summary>
		/// A building has reached a new level (ServerWorld.City calls it): its LevelupReward.tsv row's
		/// items (an item -1 is an empty slot), the boosts and formations its level gives, and the empire quests it
		/// may have done, each of those that ask this level of its type also as a changed quest (the quest bar,
		/// AjustQuest, refreshes on that).
		/// </summary>
		private void BuildingLevelled(ServerConnection c, S2CBuildingInfo building)
		{
			foreach (KeyValuePair<int, Dictionary<string, string>> row in ServerTables.Rows("LevelupReward"))
			{
				if (ServerTables.Int("LevelupReward", row.Key, "BuildID") == building.type && ServerTables.Int("LevelupReward", row.Key, "Level") == building.level)
				{
					for (int i = 1; i <= 10; i++)
					{
						int item = ServerTables.Int("LevelupReward", row.Key, "ItemID_" + i);
						if (item > 0)
						{
							AddItem(c, item, ServerTables.Int("LevelupReward", row.Key, "Count_" + i));
						}
					}
				}
			}
			SendBoosts(c);
			UnlockFormations(c);
			QuestsDone(c);
			foreach (int id in ServerTables.Rows("EmpireQuest").Keys)
			{
				if (ServerTables.Int("EmpireQuest", id, "EmpireQuestType") == QuestBuild && ServerTables.Int("EmpireQuest", id, "Arg1") == building.type
					&& ServerTables.Int("EmpireQuest", id, "Arg2") == building.level && !c.Role.CollectedQuests.Contains(id))
				{
					S2CMissionInfo info = new S2CMissionInfo();
					info.id = id;
					info.group = ServerTables.Int("EmpireQuest", id, "EmpireQuestGroup");
					info.state = 1;
					c.Send(S2C_ActionEnumEnum.S2C_MAIN_MISSION_RESP, info, "empire quest " + id + " done");
				}
			}
		}

		/// <summary>
		/// The empire quests done and not yet collected (at load end, after a collection, after a
		/// building's new level).
		/// </summary>
		private void QuestsDone(ServerConnection c)
		{
			S2CMission missions = new S2CMission();
			foreach (int id in ServerTables.Rows("EmpireQuest").Keys)
			{
				if (!c.Role.CollectedQuests.Contains(id) && QuestDone(c.Role, id))
				{
					S2CMissionInfo info = new S2CMissionInfo();
					info.id = id;
					info.group = ServerTables.Int("EmpireQuest", id, "EmpireQuestGroup");
					info.state = 1;
					missions.infos.Add(info);
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_MAIN_MISSION_INFO, missions, missions.infos.Count + " quests done");
		}

		private void DoDailyMission(ServerConnection c, C2SDoMission msg)
		{
			S2CDailyMission all = DailyMissions(c.Role);
			S2CDailyMissionInfo mission = DailyMission(c.Role, msg.missionId);
			if (mission == null || mission.state != 0)
			{
				Error(c, ErrorNotAllowed, "mission " + msg.missionId + " cannot start");
				return;
			}
			foreach (S2CDailyMissionInfo other in all.info)
			{
				if (other.type == mission.type && other.state == 1)
				{
					Error(c, ErrorNotAllowed, "a mission of type " + mission.type + " is running");
					return;
				}
			}
			// it runs for its time in the time queue of its type (args: the mission, its QuestArg row,
			// as QuestItemMgr and CommQueueTime read them), whose end finishes it (MissionDone)
			mission.state = 1;
			AddQueue(c, MissionQueues[mission.type], mission.time, mission.id.ToString(), mission.nameId.ToString());
			c.Send(S2C_ActionEnumEnum.S2C_DAILY_MISSION_RESP, mission, "mission " + mission.id + " started for " + mission.time + " s");
		}

		private static bool IsMissionQueue(int type)
		{
			return MissionQueues.ContainsValue(type);
		}

		/// <summary>The end of a running mission's queue: the mission is done, ready to be collected.</summary>
		private void MissionDone(ServerConnection c, PBQueueTimeInfo queue)
		{
			S2CDailyMissionInfo mission = DailyMission(c.Role, int.Parse(queue.args.values[0]));
			if (mission != null && mission.state == 1)
			{
				mission.state = 2;
				c.Send(S2C_ActionEnumEnum.S2C_DAILY_MISSION_RESP, mission, "mission " + mission.id + " done");
			}
		}

		/// <summary>
		/// opt_type 0: the whole list (at reset), 1: a new list of one mission type, for its refresh item
		/// (DailyQuestListMgr: 15 daily, 16 alliance, 17 VIP) or that item's Cost in gold
		/// </summary>
		private void DailyMissionRefresh(ServerConnection c, C2SMissionRefresh msg)
		{
			if (msg.opt_type == 0)
			{
				S2CDailyMission all = DailyMissions(c.Role);
				c.Send(S2C_ActionEnumEnum.S2C_DAILY_MISSION_INFO, all, all.info.Count + " missions");
				return;
			}
			if (!SpendItem(c, msg.mission_type == 2 ? 15 : msg.mission_type == 4 ? 16 : 17))
			{
				return;
			}
			S2CRefreshMission reply = new S2CRefreshMission();
			c.Role.DailyMissions.RemoveAll(m => m.type == msg.mission_type);
			for (int i = 1; i <= 3; i++)
			{
				S2CDailyMissionInfo mission = NewMission(msg.mission_type, i + 10);
				c.Role.DailyMissions.Add(mission);
				reply.info.Add(mission);
			}
			c.Send(S2C_ActionEnumEnum.S2C_DAILY_MISSION_REFRESH_RESP, reply, reply.info.Count + " new missions");
		}

		private S2CDailyMission DailyMissions(ServerRole role)
		{
			if (role.DailyMissions == null)
			{
				role.DailyMissions = new List<S2CDailyMissionInfo>();
				for (int type = 2; type <= 4; type++)
				{
					for (int i = 1; i <= 3; i++)
					{
						role.DailyMissions.Add(NewMission(type, i));
					}
				}
			}
			S2CDailyMission all = new S2CDailyMission();
			all.info.AddRange(role.DailyMissions);
			// the next reset: midnight UTC, in seconds
			all.refreshTime = (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400 * 86400 + 86400);
			return all;
		}

		private int _nextMission = 1;

		private S2CDailyMissionInfo NewMission(int type, int index)
		{
			S2CDailyMissionInfo mission = new S2CDailyMissionInfo();
			mission.id = _nextMission++;
			mission.type = type;
			mission.state = 0;
			mission.quality = 1;
			mission.nameId = index;
			mission.time = ServerTables.Int("QuestType", mission.quality, "Time");
			mission.rewards.Add(Reward(RewardItem, index));
			return mission;
		}

		private static S2CDailyMissionInfo DailyMission(ServerRole role, int id)
		{
			if (role.DailyMissions == null)
			{
				return null;
			}
			return role.DailyMissions.Find(m => m.id == id);
		}

		#endregion

		#region daily activity

		// BehaviorAndScore.tsv: a daily mission completed
		private const int DailyMissionBehaviour = 1;

		private void ActiveDaily(ServerConnection c)
		{
			S2CAnimateInfo info = new S2CAnimateInfo();
			info.beginTime = (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400 * 86400);
			PBIntKeyValue score = new PBIntKeyValue();
			score.key = 1;
			score.value = c.Role.ActiveScore;
			info.idAndScore.Add(score);
			// every chest of PointsCorrespondingReward.tsv, 1 when opened (the screen's bar shows them all)
			foreach (int box in ServerTables.Rows("PointsCorrespondingReward").Keys)
			{
				PBIntKeyValue received = new PBIntKeyValue();
				received.key = box;
				received.value = c.Role.ActiveBoxes.Contains(box) ? 1 : 0;
				info.receive.Add(received);
			}
			c.Send(S2C_ActionEnumEnum.S2C_ANIMATE_PANE, info, "score " + c.Role.ActiveScore);
		}

		private void ActiveDailyBox(ServerConnection c, PBInt msg)
		{
			// the chest's row of PointsCorrespondingReward.tsv: the points it needs (Target_1), its items
			// and their counts (Arg1_1, Arg1_2, '|' between them)
			Dictionary<string, string> row = ServerTables.Row("PointsCorrespondingReward", msg.value);
			if (row == null || c.Role.ActiveScore < ServerTables.Int("PointsCorrespondingReward", msg.value, "Target_1") || !c.Role.ActiveBoxes.Add(msg.value))
			{
				Error(c, ErrorClaim, "chest " + msg.value + " not open to score " + c.Role.ActiveScore);
				return;
			}
			string[] items = row["Arg1_1"].Split('|');
			string[] counts = row["Arg1_2"].Split('|');
			List<PBReward> rewards = new List<PBReward>();
			for (int i = 0; i < items.Length; i++)
			{
				rewards.Add(Reward(int.Parse(items[i]), int.Parse(counts[i])));
			}
			Give(c, rewards);
			c.Send(S2C_ActionEnumEnum.S2C_ANIMATE_RECEIVE, msg, "chest " + msg.value);
		}

		/// <summary>key = the behaviour id, value = the points it has earned today (GetPoints of its BehaviorAndScore row)</summary>
		private void AddActiveScore(ServerConnection c, int behaviour)
		{
			c.Role.ActiveScore += ServerTables.Int("BehaviorAndScore", behaviour, "GetPoints");
			PBIntKeyValue score = new PBIntKeyValue();
			score.key = behaviour;
			score.value = c.Role.ActiveScore;
			c.Send(S2C_ActionEnumEnum.S2C_ANIMATE_SINGLE, score, "score " + score.value);
		}

		#endregion

		#region events

		// PtData.tsv Arg1: the player's actions that earn event points
		private const int PtItemUse = 1;
		private const int PtEmpireQuest = 2;
		private const int PtDailyMission = 3;

		/// <summary>The running Event.tsv rows: the hour of the week (Sunday 0:00 = 0) within StartHour..OverHour.</summary>
		private static List<int> RunningEvents()
		{
			DateTime now = DateTime.UtcNow;
			int hour = (int)now.DayOfWeek * 24 + now.Hour;
			List<int> running = new List<int>();
			foreach (int id in ServerTables.Rows("Event").Keys)
			{
				if (hour >= ServerTables.Int("Event", id, "StartHour") && hour < ServerTables.Int("Event", id, "OverHour"))
				{
					running.Add(id);
				}
			}
			return running;
		}

		/// <summary>The EventData.tsv row of an event (same Object and EventType): its targets and their rewards.</summary>
		private static Dictionary<string, string> EventData(int eventId)
		{
			foreach (Dictionary<string, string> row in ServerTables.Rows("EventData").Values)
			{
				if (row["Object"] == ServerTables.Row("Event", eventId)["Object"] && row["EventType"] == ServerTables.Row("Event", eventId)["EventType"])
				{
					return row;
				}
			}
			return null;
		}

		/// <summary>
		/// The player did something (PtData's Arg1) times times: each running event whose PtData rows
		/// name it adds their GetPt, and a target of its EventData row passed gives its reward.
		/// </summary>
		private void AddEventPoints(ServerConnection c, int way, int times)
		{
			foreach (int eventId in RunningEvents())
			{
				int eventType = ServerTables.Int("Event", eventId, "EventType");
				long points = 0;
				foreach (KeyValuePair<int, Dictionary<string, string>> pt in ServerTables.Rows("PtData"))
				{
					if (ServerTables.Int("PtData", pt.Key, "EventType") == eventType && ServerTables.Int("PtData", pt.Key, "Arg1") == way)
					{
						points += ServerTables.Int("PtData", pt.Key, "GetPt") * (long)times;
					}
				}
				if (points == 0)
				{
					continue;
				}
				long before;
				c.Role.EventPoints.TryGetValue(eventId, out before);
				c.Role.EventPoints[eventId] = before + points;
				Dictionary<string, string> data = EventData(eventId);
				for (int i = 1; data != null && i <= 3; i++)
				{
					long target = long.Parse(data["Target_" + i]);
					if (before < target && before + points >= target)
					{
						Give(c, new List<PBReward> { Reward(int.Parse(data["Arg" + i + "_2"]), int.Parse(data["Arg" + i + "_3"])) });
					}
				}
				GameServer.Log(c, "event " + eventId + " points " + (before + points));
			}
		}

		/// <summary>value = the event's Object (1 the player's ...); its points go first, the reward targets after them</summary>
		private void EventInfo(ServerConnection c, PBInt msg)
		{
			int eventId = RunningEvents().Find(id => ServerTables.Int("Event", id, "Object") == msg.value);
			Dictionary<string, string> data = eventId != 0 ? EventData(eventId) : null;
			if (data == null)
			{
				Error(c, ErrorNotFound, "no event of object " + msg.value + " running");
				return;
			}
			long points;
			c.Role.EventPoints.TryGetValue(eventId, out points);
			S2CEventInfo info = new S2CEventInfo();
			info.event_id = eventId;
			info.user_point = points;
			info.alliance_point = 0;
			c.Send(S2C_ActionEnumEnum.S2C_EVENT_INFO, info, "event " + eventId + " points " + info.user_point);
			S2CEventRewards rewards = new S2CEventRewards();
			for (int i = 1; i <= 3; i++)
			{
				S2CEventReward target = new S2CEventReward();
				target.target_level = i;
				target.target_point = long.Parse(data["Target_" + i]);
				target.target_reward = Reward(int.Parse(data["Arg" + i + "_2"]), int.Parse(data["Arg" + i + "_3"]));
				rewards.rewards.Add(target);
			}
			c.Send(S2C_ActionEnumEnum.S2C_EVENT_REWARDS, rewards, rewards.rewards.Count + " targets");
		}

		private void EventMemberPoint(ServerConnection c, PBInt msg)
		{
			c.Send(S2C_ActionEnumEnum.S2C_EVENT_MEMBER_POINT, new PBLongIntMap(), "no alliance members");
		}

		private void EventRecord(ServerConnection c, PBInt msg)
		{
			S2CEventRecords records = new S2CEventRecords();
			records.activityType = msg.value;
			c.Send(S2C_ActionEnumEnum.S2C_EVENT_RECORD, records, "no past events");
		}

		/// <summary>value = the Event.tsv id: the roles with points in it, the most first</summary>
		private void EventRanking(ServerConnection c, PBInt msg)
		{
			if (ServerTables.Row("Event", msg.value) == null)
			{
				Error(c, ErrorNotFound, "no event " + msg.value);
				return;
			}
			S2CEventRanking ranking = new S2CEventRanking();
			ranking.eventId = msg.value;
			foreach (ServerRole role in _roles.Values)
			{
				long points;
				if (role.EventPoints.TryGetValue(msg.value, out points))
				{
					PBRanker ranker = new PBRanker();
					ranker.user_id = role.Account != null ? role.Account.UserId : 0;
					ranker.role_id = role.RoleId;
					ranker.role_name = role.Info.city_name;
					ranker.value = points;
					ranking.ranking.Add(ranker);
				}
			}
			ranking.ranking.Sort((a, b) => b.value.CompareTo(a.value));
			c.Send(S2C_ActionEnumEnum.S2C_EVENT_RANKING, ranking, ranking.ranking.Count + " rankers");
		}

		#endregion

		#region VIP

		private void AddVipPoints(ServerConnection c, int points)
		{
			PBRoleInfo info = c.Role.Info;
			info.vip_point += points;
			S2CVipInfo point = new S2CVipInfo();
			point.vip_point = info.vip_point;
			c.Send(S2C_ActionEnumEnum.S2C_VIP_POINT_RESP, point, "vip points " + info.vip_point);
			// the highest level of VIPLimit.tsv whose NeedPt the points reach
			int level = 0;
			foreach (KeyValuePair<int, Dictionary<string, string>> row in ServerTables.Rows("VIPLimit"))
			{
				if (row.Key > level && ServerTables.Int("VIPLimit", row.Key, "NeedPt") <= info.vip_point)
				{
					level = row.Key;
				}
			}
			if (level != info.vip_level)
			{
				info.vip_level = level;
				S2CVipInfo reply = new S2CVipInfo();
				reply.vip_level = level;
				c.Send(S2C_ActionEnumEnum.S2C_VIP_LEVEL_RESP, reply, "vip level " + level);
			}
		}

		/// <summary>The client's VIP countdown ran out: the end time it should hold.</summary>
		private void VipTimeEnd(ServerConnection c)
		{
			PBLong reply = new PBLong();
			reply.value = c.Role.Info.vip_expire_time;
			c.Send(S2C_ActionEnumEnum.S2C_VIP_TIME_END_RESP, reply, reply.value > NowSeconds() ? "vip still on" : "vip ended");
		}

		#endregion
	}
}
