// Stand-in for the game server: items and boosts, the free rewards (daily login, online gift, gift
// codes), the wishing well, empire and daily quests with the daily-activity chests, timed events
// and VIP. Prices and effects come from the small catalogue below, not from the client's tables.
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
	}

	public partial class ServerWorld
	{
		// what an item does when used
		private enum ItemEffect
		{
			Oil,
			VipPoint,
			VipTime,
			Boost,
			Chip,
			// spent by the request that needs it (demolishing a building, moving the city)
			Spent
		}

		private class CatalogueItem
		{
			public int Cost;
			public ItemEffect Effect;
			public int Amount;

			public CatalogueItem(int cost, ItemEffect effect, int amount)
			{
				Cost = cost;
				Effect = effect;
				Amount = amount;
			}
		}

		// item id -> gold price and effect (the rows of Assets/Resources/Data/Item.tsv with these ids)
		private static readonly Dictionary<int, CatalogueItem> Catalogue = new Dictionary<int, CatalogueItem>
		{
			{ 20001, new CatalogueItem(10, ItemEffect.Oil, 10000) },
			{ 20101, new CatalogueItem(20, ItemEffect.VipPoint, 500) },
			{ 20102, new CatalogueItem(30, ItemEffect.VipTime, 86400) },
			{ 20201, new CatalogueItem(25, ItemEffect.Boost, 3600) },
			{ 20301, new CatalogueItem(10, ItemEffect.Chip, 10) },
			{ 21901, new CatalogueItem(50, ItemEffect.Spent, 0) },
			{ 21902, new CatalogueItem(100, ItemEffect.Spent, 0) }
		};

		// the item each reward below hands out
		private const int RewardItem = 20001;
		private const int OnlineGiftSeconds = 600;
		private const int LotteryCells = 12;
		private const int LotteryCost = 10;
		private const int LotteryTenCost = 90;
		private const int VipPointsPerLevel = 1000;
		private const int EmpireMission = 1;
		// the empire quests the stand-in's player has done (rows of EmpireQuest.tsv); the stand-in
		// follows no quest's progress
		private static readonly int[] FinishedQuests = { 20010102 };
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
		/// and not yet collected (ServerWorld.LoadEnd calls it).
		/// </summary>
		partial void LoadEndItems(ServerConnection c, ServerRole role);

		partial void LoadEndItems(ServerConnection c, ServerRole role)
		{
			S2CMission missions = new S2CMission();
			foreach (int id in FinishedQuests)
			{
				if (!role.CollectedQuests.Contains(id))
				{
					S2CMissionInfo info = new S2CMissionInfo();
					info.id = id;
					info.group = 1;
					info.state = 1;
					missions.infos.Add(info);
				}
			}
			c.Send(S2C_ActionEnumEnum.S2C_MAIN_MISSION_INFO, missions, missions.infos.Count + " quests done");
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
				AddItem(c, msg.value, 1);
				PBInt reply = new PBInt();
				reply.value = msg.value;
				c.Send(S2C_ActionEnumEnum.S2C_BUY_MALL_RESP, reply, "bought " + msg.value);
			}
		}

		/// <summary>key = item id, value = count</summary>
		private void ItemUse(ServerConnection c, PBIntKeyValue msg)
		{
			int count = msg.value > 0 ? msg.value : 1;
			CatalogueItem item;
			if (!Catalogue.TryGetValue(msg.key, out item) || ItemCount(c.Role, msg.key) < count)
			{
				Error(c, ErrorItem, "item " + msg.key + " x" + count + " not owned");
				return;
			}
			AddItem(c, msg.key, -count);
			Apply(c, msg.key, item, count);
			PBInt reply = new PBInt();
			reply.value = msg.key;
			c.Send(S2C_ActionEnumEnum.S2C_ITEM_USE_RESP, reply, "used " + msg.key + " x" + count);
		}

		/// <summary>key = produce id (0: none), value = item id</summary>
		private void ItemBuyAndUse(ServerConnection c, PBIntKeyValue msg)
		{
			CatalogueItem item;
			if (!Catalogue.TryGetValue(msg.value, out item) || !Buy(c, msg.value))
			{
				return;
			}
			Apply(c, msg.value, item, 1);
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
			CatalogueItem item;
			if (!Catalogue.TryGetValue(itemId, out item))
			{
				Error(c, ErrorItem, "item " + itemId + " not sold");
				return false;
			}
			if (c.Role.Info.gold < item.Cost)
			{
				Error(c, ErrorGold, "gold " + c.Role.Info.gold + " < " + item.Cost);
				return false;
			}
			c.Role.Info.gold -= item.Cost;
			PBLong gold = new PBLong();
			gold.value = c.Role.Info.gold;
			c.Send(S2C_ActionEnumEnum.S2C_GOLD_RESP, gold, "gold " + gold.value);
			return true;
		}

		/// <summary>A boost item starts (or lengthens) the boost of its own id (its Arg2 in Item.tsv).</summary>
		private void Apply(ServerConnection c, int itemId, CatalogueItem item, int count)
		{
			PBRoleInfo info = c.Role.Info;
			int amount = item.Amount * count;
			switch (item.Effect)
			{
				case ItemEffect.Oil:
					info.oil += amount;
					PBLongIntKeyValue oil = new PBLongIntKeyValue();
					oil.key = info.oil;
					oil.value = 1;
					c.Send(S2C_ActionEnumEnum.S2C_OIL_RESP, oil, "oil " + info.oil);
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

		/// <summary>value = the login reward id the client claims</summary>
		private void LoginReward(ServerConnection c, PBInt msg)
		{
			ServerRole role = c.Role;
			if (msg.value <= role.LoginRewardId)
			{
				Error(c, ErrorClaim, "login reward " + msg.value + " already claimed");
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

			PBReward reward = Reward(RewardItem, msg.value);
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
			if (Array.IndexOf(Serials, msg.serial) < 0 || c.Role.UsedSerials.Contains(msg.serial))
			{
				Error(c, ErrorSerial, "code \"" + msg.serial + "\" refused");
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
			if (!c.Role.LotteryUnlocked)
			{
				// a free draw comes with the well
				c.Role.LotteryUnlocked = true;
				SetRoleData(c, (int)eRoleAttr.LotteryFreeCount, 1);
			}
			WishInfo(c);
		}

		private void WishInfo(ServerConnection c)
		{
			S2CTunTables cells = new S2CTunTables();
			for (int id = 1; id <= LotteryCells; id++)
			{
				S2CTunTable cell = new S2CTunTable();
				cell.id = id;
				cell.itemId = RewardItem;
				cell.commonNum = id;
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
				int cost = draws == 1 ? LotteryCost : LotteryTenCost;
				if (role.Info.chip < cost)
				{
					Error(c, ErrorGold, "chip " + role.Info.chip + " < " + cost);
					return;
				}
				role.Info.chip -= cost;
				PBLong chip = new PBLong();
				chip.value = role.Info.chip;
				c.Send(S2C_ActionEnumEnum.S2C_CHIP_RESP, chip, "chip " + chip.value);
			}
			int location = _random.Next(1, LotteryCells + 1);
			S2CNewWishInfo reply = new S2CNewWishInfo();
			reply.location = location;
			reply.reward = Reward(RewardItem, location * draws);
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
				if (Array.IndexOf(FinishedQuests, msg.missionId) < 0 || !c.Role.CollectedQuests.Add(msg.missionId))
				{
					Error(c, ErrorClaim, "empire quest " + msg.missionId + " not done or already collected");
					return;
				}
				Give(c, new List<PBReward> { Reward(RewardItem, 1) });
				S2CMissionInfo info = new S2CMissionInfo();
				info.id = msg.missionId;
				info.state = 2;
				c.Send(S2C_ActionEnumEnum.S2C_MAIN_MISSION_RESP, info, "empire quest " + info.id + " collected");
				c.SendEmpty(S2C_ActionEnumEnum.S2C_MISSION_REWARD_RESP, null);
				return;
			}
			S2CDailyMissionInfo mission = DailyMission(c.Role, msg.missionId);
			if (mission == null || mission.state == 0)
			{
				Error(c, ErrorClaim, "mission " + msg.missionId + " not started");
				return;
			}
			// a running mission is completed at once (the VIP auto-complete), then collected
			Give(c, mission.rewards);
			mission.state = 3;
			c.Role.DailyMissions.Remove(mission);
			c.Send(S2C_ActionEnumEnum.S2C_DAILY_MISSION_RESP, mission, "mission " + mission.id + " collected");
			c.SendEmpty(S2C_ActionEnumEnum.S2C_MISSION_REWARD_RESP, null);
			AddActiveScore(c, 1, 10);
		}

		private void DoDailyMission(ServerConnection c, C2SDoMission msg)
		{
			S2CDailyMission all = DailyMissions(c.Role);
			S2CDailyMissionInfo mission = DailyMission(c.Role, msg.missionId);
			if (mission == null || mission.state != 0)
			{
				Error(c, ErrorClaim, "mission " + msg.missionId + " cannot start");
				return;
			}
			foreach (S2CDailyMissionInfo other in all.info)
			{
				if (other.type == mission.type && other.state == 1)
				{
					Error(c, ErrorClaim, "a mission of type " + mission.type + " is running");
					return;
				}
			}
			// the stand-in's missions take no time: started, they are finished
			mission.state = 2;
			c.Send(S2C_ActionEnumEnum.S2C_DAILY_MISSION_RESP, mission, "mission " + mission.id + " done");
		}

		/// <summary>opt_type 0: the whole list (at reset), 1: a new list of one mission type</summary>
		private void DailyMissionRefresh(ServerConnection c, C2SMissionRefresh msg)
		{
			if (msg.opt_type == 0)
			{
				S2CDailyMission all = DailyMissions(c.Role);
				c.Send(S2C_ActionEnumEnum.S2C_DAILY_MISSION_INFO, all, all.info.Count + " missions");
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
			mission.time = 600;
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

		// the activity points each chest needs (chest id -> points)
		private static readonly int[] ActiveBoxPoints = { 0, 10, 50, 100 };

		private void ActiveDaily(ServerConnection c)
		{
			S2CAnimateInfo info = new S2CAnimateInfo();
			info.beginTime = (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400 * 86400);
			PBIntKeyValue score = new PBIntKeyValue();
			score.key = 1;
			score.value = c.Role.ActiveScore;
			info.idAndScore.Add(score);
			foreach (int box in c.Role.ActiveBoxes)
			{
				PBIntKeyValue received = new PBIntKeyValue();
				received.key = box;
				received.value = 1;
				info.receive.Add(received);
			}
			c.Send(S2C_ActionEnumEnum.S2C_ANIMATE_PANE, info, "score " + c.Role.ActiveScore);
		}

		private void ActiveDailyBox(ServerConnection c, PBInt msg)
		{
			if (msg.value <= 0 || msg.value >= ActiveBoxPoints.Length || c.Role.ActiveScore < ActiveBoxPoints[msg.value] || !c.Role.ActiveBoxes.Add(msg.value))
			{
				Error(c, ErrorClaim, "chest " + msg.value + " not open to score " + c.Role.ActiveScore);
				return;
			}
			Give(c, new List<PBReward> { Reward(RewardItem, msg.value) });
			c.Send(S2C_ActionEnumEnum.S2C_ANIMATE_RECEIVE, msg, "chest " + msg.value);
		}

		/// <summary>key = the behaviour id, value = the points it has earned today</summary>
		private void AddActiveScore(ServerConnection c, int behaviour, int points)
		{
			c.Role.ActiveScore += points;
			PBIntKeyValue score = new PBIntKeyValue();
			score.key = behaviour;
			score.value = c.Role.ActiveScore;
			c.Send(S2C_ActionEnumEnum.S2C_ANIMATE_SINGLE, score, "score " + score.value);
		}

		#endregion

		#region events

		// the points the stand-in's player has in every event, and the three targets of its rewards
		private const long EventPoints = 1500;
		private static readonly long[] EventTargets = { 1000, 3000, 6000 };

		/// <summary>value = the event id; the points go first, the reward targets after them</summary>
		private void EventInfo(ServerConnection c, PBInt msg)
		{
			S2CEventInfo info = new S2CEventInfo();
			info.event_id = msg.value;
			info.user_point = EventPoints;
			info.alliance_point = 0;
			c.Send(S2C_ActionEnumEnum.S2C_EVENT_INFO, info, "event " + msg.value + " points " + info.user_point);
			S2CEventRewards rewards = new S2CEventRewards();
			for (int i = 0; i < EventTargets.Length; i++)
			{
				S2CEventReward target = new S2CEventReward();
				target.target_level = i + 1;
				target.target_point = EventTargets[i];
				target.target_reward = Reward(RewardItem, i + 1);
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

		/// <summary>the stand-in's only ranker is the player</summary>
		private void EventRanking(ServerConnection c, PBInt msg)
		{
			S2CEventRanking ranking = new S2CEventRanking();
			ranking.eventId = msg.value;
			PBRanker ranker = new PBRanker();
			ranker.user_id = c.Role.Account.UserId;
			ranker.role_id = c.Role.RoleId;
			ranker.role_name = c.Role.Info.city_name;
			ranker.value = EventPoints;
			ranking.ranking.Add(ranker);
			c.Send(S2C_ActionEnumEnum.S2C_EVENT_RANKING, ranking, "1 ranker");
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
			int level = 1 + info.vip_point / VipPointsPerLevel;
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
