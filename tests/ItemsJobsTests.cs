using System.Collections.Generic;
using System.Linq;
using net_pb;
using Xunit;

/// <summary>
/// Items and boosts, free rewards, the wishing well, empire and daily quests with the
/// activity chests, timed events and VIP, each through GameSendMsg, the GameServer stand-in and the
/// dispatcher to the Game event and the manager state the screens read.
/// </summary>
public class ItemsJobsTests
{
	// the stand-in's catalogue: an oil pack, VIP points, VIP time, a boost
	const int OilPack = 20001;
	const int VipPoints = 20101;
	const int VipTime = 20102;
	const int Boost = 20201;

	/// <summary>The S2C_ERROR_CODE id that answers what send sends (the dispatcher's own path, watched).</summary>
	public static int Refusal(System.Action send)
	{
		Client.LogIn();
		RefusalWatch watch = new RefusalWatch();
		Game.ClientNetWork.SetGameProcessMsgHandle(watch);
		try
		{
			send();
			Client.Pump(() => watch.Error != 0);
		}
		finally
		{
			Game.ClientNetWork.SetGameProcessMsgHandle(watch.Next);
		}
		return watch.Error;
	}

	class RefusalWatch : IGameProcess
	{
		public readonly GameProcessMsg Next = new GameProcessMsg();
		public int Error;

		public void GameMessageProcess(MessageStruct msg)
		{
			if (msg.action == S2C_ActionEnumEnum.S2C_ERROR_CODE)
			{
				Error = ProtoBuf.Serializer.Deserialize<S2CMessage>(new System.IO.MemoryStream(msg.data)).msg_id;
			}
			Next.GameMessageProcess(msg);
		}
	}

	[Fact]
	public void BuyingAnItemTakesItsGoldAndPutsItInTheBag()
	{
		Client.LogIn();
		Game game = Game.Instance;
		// the oil pack for 10 gold, the store's alliance rename card (ItemUI's tab of group 1) for 200, refused when short
		CitySceneTests.WithNoGoldOnTheServer(() => Assert.Equal(-10100, Refusal(() => GameSendMsg.C2SItemBuy(20))));
		foreach ((int item, int price) in new[] { (OilPack, 10), (20, 200) })
		{
			long gold = game.ClientRoleInfo.gold;
			int owned = Game.ItemsMgr.ItemOwnCount(item);
			int bought = 0;
			Game.OnItemBuySuccess handler = id => bought = id;
			game.ItemBuySuccess += handler;
			try
			{
				GameSendMsg.C2SItemBuy(item);
				Client.Pump(() => bought != 0);
			}
			finally
			{
				game.ItemBuySuccess -= handler;
			}
			Assert.Equal(item, bought);
			Assert.Equal(owned + 1, Game.ItemsMgr.ItemOwnCount(item));
			Assert.Equal(gold - price, game.ClientRoleInfo.gold);
		}
		// the bar's items tab opens the bag (ItemUI) on its special tab (ItemGroup 1 in Item.tsv), with the rename card,
		// and its resources tab (ItemGroup 2) with the oil pack: each of the role's items of the tab, with its count
		ItemUI bag = (ItemUI)Client.PressBar("Prefabs/Items/ItemUI");
		Shows(bag, Game.ItemsMgr.SpecialItem, 20);
		bag.SendMessage("ClickResourItemBtn");
		Shows(bag, Game.ItemsMgr.ResourcesItem, OilPack);

		// closed by its close button (UICloseButton), the tab takes a tap again (RadioBtnState), which opens the bag again
		WorldUIMain.Instance.CloseLastUIPanel();
		UnityEngine.BoxCollider tab = Client.BarButton("Prefabs/Items/ItemUI").GetComponent<UnityEngine.BoxCollider>();
		Client.Pump(() => tab.enabled);
		tab.SendMessage("OnClick");
		Assert.Same(bag, WorldUIMain.Instance.uiPanelStack.Peek().MyComp);
		Assert.False(tab.enabled);
		Shows(bag, Game.ItemsMgr.SpecialItem, 20);
		WorldUIMain.Instance.CloseAllUIPanel();
	}

	/// <summary>The bag's tiles, once filled: a tile for each of the items, the item's with its count.</summary>
	private static void Shows(ItemUI bag, List<PBItem> items, int item)
	{
		Client.Pump(() => bag.ItemParents.GetComponentsInChildren<ItemInfoItem>().Length == items.Count);
		ItemInfoItem[] tiles = bag.ItemParents.GetComponentsInChildren<ItemInfoItem>();
		Assert.Equal(items.Select(i => i.item_id).OrderBy(id => id), tiles.Select(t => t.ItemId).OrderBy(id => id));
		Assert.Equal(Game.ItemsMgr.ItemOwnCount(item).ToString(), tiles.Single(t => t.ItemId == item).OwnNum.text);
	}

	[Fact]
	public void UsingABoostItemStartsTheBoostThePanelCountsDown()
	{
		Client.LogIn();
		Game game = Game.Instance;
		bool bought = false;
		int used = 0;
		bool updated = false;
		Game.OnItemBuySuccess buy = id => bought = true;
		Game.OnS2CItemUseSuccess use = id => used = id;
		Game.OnBuffUpdate buff = () => updated = true;
		game.ItemBuySuccess += buy;
		game.ItemUseSuccess += use;
		game.BuffUpdate += buff;
		try
		{
			// the city's boosts button opens the boosts window, whose attack boost's row (BufferItem.OnClick) opens the items
			// of its box, whose row's button buys the boost when none is owned, then uses it
			string title = ExlDataMgr.GetTranslation(ExlDataMgr.Buff.GetRowById(1).GetRowField(ExlField_Buff.Title).ToString());
			BufferItem attack = Client.PressBoosts().BufferUIRoot.GetComponentsInChildren<BufferItem>().Single(b => b.title.text == title);
			attack.SendMessage("OnClick");
			ItemInfo row = UnityEngine.Object.FindObjectOfType<ItemCommon>().GetComponentInChildren<ItemInfo>();
			if (Game.ItemsMgr.ItemOwnCount(Boost) == 0)
			{
				row.SendMessage("ClickItemBtn");
				Client.Pump(() => bought);
				Client.Settle();
			}
			int owned = Game.ItemsMgr.ItemOwnCount(Boost);
			row.SendMessage("ClickItemBtn");
			Client.Pump(() => used != 0 && updated);
			Assert.Equal(owned - 1, Game.ItemsMgr.ItemOwnCount(Boost));
			WorldUIMain.Instance.CloseUIWindow(0);
			// the boosts window's row counts the running boost down
			string boostLabel = ExlDataMgr.GetText(1036);
			Client.Pump(() => attack.slider.activeSelf && attack.ProBarLbl.text.StartsWith(boostLabel) && attack.ProBarLbl.text != boostLabel + DateTimeExtend.ToSmartTimeFormatString(0));
		}
		finally
		{
			game.ItemBuySuccess -= buy;
			game.ItemUseSuccess -= use;
			game.BuffUpdate -= buff;
			WorldUIMain.Instance.CloseAllUIPanel();
		}
		Assert.Equal(Boost, used);
		PBBoostsLimitCount running = BufferMgr.itemUserBuff[Boost];
		Assert.True(running.end_time > Game.GetServerTimeSeconds() / 1000);
	}

	// the item windows the screens' buttons open list their ItemBox row's items, and a row's button
	// takes one: a plate into the plane materials, a part into the weapon parts, a resource pack bought and used at once;
	// the resources' window marks its box's tab and switches tabs (ItemCommon's tab buttons), with no exception logged
	[Fact]
	public void EachItemBoxListsItsItemsAndARowsButtonTakesOne()
	{
		Client.LogIn();
		// a requirement row of the upgrade and unlock screens, whose get-more button opens the box
		CityBUildingRequireItemMgr need = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, (UnityEngine.GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingRequirementItem")).GetComponent<CityBUildingRequireItemMgr>();
		(ItemBox Box, System.Action Open, int Item, System.Func<long> Count, long Gain)[] boxes =
		{
			// the plane screen's item button (as the plane window's level-up and promotion tabs with too few materials)
			(ItemBox.PlaneItem, () => { CityMainManager.Instance.BuildingList[(int)BuildingType.AircraftFactory].SendMessage("OnBuildingClicked"); Client.Pump(() => WorldUIMain.Instance.uiPanelStack.Count > 0); ((AirPlaneUI)WorldUIMain.Instance.uiPanelStack.Peek().MyComp).BuyItems(); }, 30101, () => Game.AirPlaneMgr.GetAirMaterialNum(30101), 1),
			(ItemBox.ResourcesWood, () => { need.InitResoureceRequire(ResourceType.EWood, 1); need.SendMessage("GetMoreRes"); }, 20501, () => Game.Instance.ClientRoleInfo.electric, 10000),
			(ItemBox.ResourcesSilver, () => { need.InitResoureceRequire(ResourceType.ESilver, 1); need.SendMessage("GetMoreRes"); }, 20601, () => Game.Instance.ClientRoleInfo.uranium, 10000),
			(ItemBox.RallyBooks, () => { need.InitItemRequire(4102, 5, ResourceType.RallyBook); need.SendMessage("GetMoreRes"); }, 4102, () => Game.BarrackMgr.ItemOwnCount(4102), 1),
			// the building speed-up window's button: listed only
			(ItemBox.SpeedUpBuilding, () => WorldUIMain.Instance.OpenUIWindowBase("Prefabs/CityUI/BuildingSpeedUpUI", ActiveHideType.EAllHide).SendMessage("OnSpeedUp"), 0, null, 0)
		};
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.IO.TextWriter console = System.Console.Error;
		System.Console.SetError(log);
		try
		{
			foreach ((ItemBox box, System.Action open, int item, System.Func<long> count, long gain) in boxes)
			{
				open();
				Client.Settle();
				ItemCommon window = UnityEngine.Object.FindObjectOfType<ItemCommon>();
				if (box == ItemBox.ResourcesWood)
				{
					// the marked tab's label is white (Game.ChangResItemRadioButton), the others' not
					System.Func<int> marked = () => System.Array.FindIndex(window.RadionBtn, b => b.GetComponentInChildren<UILabel>().color == UnityEngine.Color.white);
					Assert.Equal(1, marked());
					window.SendMessage("ClickSilverBtn");
					Assert.Equal(2, marked());
					window.SendMessage("ClickWoodBtn");
					Assert.Equal(1, marked());
				}
				ExlRow row = ExlDataMgr.ItemBox.GetRowById((int)box);
				Assert.Equal(ExlField_ItemBox.GetItemBoxName((int)box), window.Title.text);
				Assert.Equal(row.GetRowField(ExlField_ItemBox.TypeOrID).ToString().Split(',').Select(int.Parse), window.ItemParents.GetComponentsInChildren<ItemInfo>().Select(i => i.ItemId));
				if (count != null)
				{
					long before = count();
					window.ItemParents.GetComponentsInChildren<ItemInfo>().Single(i => i.ItemId == item).SendMessage("ClickItemBtn");
					// the resources' mines and plants may add theirs meanwhile
					Client.Pump(() => count() >= before + gain);
					Assert.InRange(count(), before + gain, before + gain + gain / 2);
				}
				WorldUIMain.Instance.CloseAllUIPanel();
				Client.Settle();
			}
		}
		finally
		{
			System.Console.SetError(console);
			UnityEngine.Object.Destroy(need.gameObject);
		}
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void ASupplyChestBoughtAndUsedOpensIntoItsChestRow()
	{
		const int chest = 20401;
		Client.LogIn();
		Game game = Game.Instance;
		ExlRow row = ExlDataMgr.Chest.GetRowById(chest);
		Dictionary<int, int> expected = new Dictionary<int, int>();
		for (int i = 0; i < 20; i++)
		{
			int item = (int)row.GetRowField(ExlField_Chest.GetItem[i]);
			if (item != -1)
			{
				expected[item] = Game.ItemsMgr.ItemOwnCount(item) + (int)row.GetRowField(ExlField_Chest.GetNum[i]);
			}
		}
		long gold = game.ClientRoleInfo.gold;
		int used = 0;
		Game.OnS2CItemUseSuccess use = id => used = id;
		game.ItemUseSuccess += use;
		try
		{
			GameSendMsg.C2SItemBuyAndUse(chest, 0);
			Client.Pump(() => used == chest);
		}
		finally
		{
			game.ItemUseSuccess -= use;
		}
		Assert.Equal(3, expected.Count);
		foreach (KeyValuePair<int, int> item in expected)
		{
			Assert.Equal(item.Value, Game.ItemsMgr.ItemOwnCount(item.Key));
		}
		Assert.Equal(gold - ExlField_Item.GetItemCost(chest), game.ClientRoleInfo.gold);
	}

	[Fact]
	public void ClaimingTheDaysLoginRewardMarksItClaimedAndGivesItsItem()
	{
		Client.LogIn();
		Game game = Game.Instance;
		int id = Game.LoginRewardMgr.LastRewardDay + 1;
		int owned = Game.ItemsMgr.ItemOwnCount(OilPack);
		PBReward got = null;
		Game.OnGetLoginRewardRespDelagate handler = reward => got = reward;
		game.GetLoginRewardResp += handler;
		try
		{
			GameSendMsg.C2SGetLoginReward(id);
			Client.Pump(() => got != null);
		}
		finally
		{
			game.GetLoginRewardResp -= handler;
		}
		Assert.Equal(id, Game.LoginRewardMgr.LastRewardDay);
		Assert.True(Game.LoginRewardMgr.UnlockRewardBtn);
		Assert.Equal(owned + got.arg2, Game.ItemsMgr.ItemOwnCount((int)got.arg1));
		// a day claimed is not claimed again, nor the next one before its time (LoginReward's CollectionTime)
		Assert.Equal(9005, Refusal(() => GameSendMsg.C2SGetLoginReward(id)));
		Assert.Equal(9005, Refusal(() => GameSendMsg.C2SGetLoginReward(id + 1)));
	}

	[Fact]
	public void AGiftCodeGivesItsRewardsOnceOnly()
	{
		Client.LogIn();
		Game game = Game.Instance;
		List<PBReward> got = null;
		Game.OnS2CUseExchange handler = rewards => got = rewards;
		game.UseExchangeEvent += handler;
		try
		{
			GameSendMsg.C2S_USE_SERIAL("STANDIN", 1);
			Client.Pump(() => got != null);
			Assert.NotEmpty(got);
			got = null;
			Assert.Equal(9006, Refusal(() => GameSendMsg.C2S_USE_SERIAL("STANDIN", 1)));
			// a code that does not exist is not found, not used
			Assert.Equal(9007, Refusal(() => GameSendMsg.C2S_USE_SERIAL("NOSUCHCODE", 1)));
		}
		finally
		{
			game.UseExchangeEvent -= handler;
		}
		Assert.Null(got);
	}

	[Fact]
	public void AnOnlineGiftAskedForEarlyTellsTheTimeLeft()
	{
		Client.LogIn();
		Game game = Game.Instance;
		S2COnlineRewardInfo got = null;
		Game.OnS2COnlineRewardInfo handler = info => got = info;
		game.OnlineRewardInfo += handler;
		try
		{
			GameSendMsg.C2SOnlineRewardEnd();
			Client.Pump(() => got != null);
		}
		finally
		{
			game.OnlineRewardInfo -= handler;
		}
		Assert.False(Game.RewardMgr.CanGetReward);
		Assert.True(Game.RewardMgr.CountDown > 0);
	}

	[Fact]
	public void TheWishingWellOpensAtItsBaseLevelAndItsScreenDrawsACellsReward()
	{
		Client.LogIn();
		Game game = Game.Instance;
		CityBuildingMgr well = CityMainManager.Instance.BuildingList[(int)BuildingType.LottoReplace];
		// GameConfig 64's Arg2: the base level the well opens at, above the new city's
		int level = int.Parse(ExlField_GameConfig.GetArg2(64));
		S2CBuildingInfo clientBase = Game.CityMgr.GetBuildingInfoById(1);
		S2CBuildingInfo serverBase = CitySceneTests.Role().City.building_info.Find(b => b.id == 1);
		int was = clientBase.level;
		Assert.True(was < level);
		// below it the tap shows the level the well needs and asks nothing (which the stand-in would refuse)
		ErrorSpy errors = ErrorSpy.Start();
		try
		{
			well.SendMessage("OnBuildingClicked");
			Client.Pump(() => UnityEngine.Object.FindObjectsOfType<ErrorBox>().Any(box => box.ErrorLab.text != null && box.ErrorLab.text.StartsWith("Wishing Well needs")));
			Client.Settle();
		}
		finally
		{
			errors.Stop();
		}
		Assert.Empty(errors.Ids);
		Assert.Equal(0, game.RoleData[GameRoleValue.LotteryTicket]);
		// the settings menu's well entry (More row 20) tells that level too
		AccountJobsTests.MoreEntry(20).SendMessage("OnClick");
		Client.Pump(() => UnityEngine.Object.FindObjectsOfType<ErrorBox>().Any(box => box.ErrorLab.text == "The wishing well opens at carrier base level " + level + "."));
		WorldUIMain.Instance.CloseAllUIPanel();

		// at the level the tap unlocks it: its ticket (role data 107) arrives with a free draw
		clientBase.level = serverBase.level = level;
		try
		{
			well.SendMessage("OnBuildingClicked");
			Client.Pump(() => game.RoleData[GameRoleValue.LotteryTicket] == 1);
		}
		finally
		{
			clientBase.level = serverBase.level = was;
		}
		// the next opens the well's screen with a cell for each WishingWell row, and draws free: pressed and let go
		well.SendMessage("OnBuildingClicked");
		LotteryUI ui = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<LotteryUI>();
		Client.Pump(() => ui.FreeBtn.isEnabled && ui.FreeBtn.gameObject.activeSelf);
		Assert.Equal(ExlDataMgr.WishingWell.GetRowCount(), ui.ItemParent.GetComponentsInChildren<LotteryItem>().Length);
		S2CNewWishInfo got = null;
		Game.OnWishRespDelagate handler = info => got = info;
		game.WishingResp += handler;
		try
		{
			int owned = Game.ItemsMgr.ItemOwnCount(OilPack);
			ui.PressFreeBtnDown();
			ui.ClickFreeDrawLotteryBtn();
			Client.Pump(() => got != null && ui.DrawBtn.isEnabled);
			Assert.Equal(owned + got.reward.arg2, Game.ItemsMgr.ItemOwnCount((int)got.reward.arg1));
			Assert.InRange(got.location, 1, Game.LotteryMgr.LotteryList.Count);
			Assert.False(ui.FreeBtn.gameObject.activeSelf);

			// the free draw used, a draw costs GameConfig's LotteryCost in wishing coins
			const int coins = 20301;
			int cost = int.Parse(ExlField_GameConfig.GetArg1((int)GameConfigType.LotteryCost).ToString());
			Assert.True(game.ClientRoleInfo.chip < cost);
			Assert.Equal(9003, Refusal(() => GameSendMsg.C2SWish(1, 0.5f)));
			GameSendMsg.C2SItemBuyAndUse(coins, 0);
			Client.Pump(() => game.ClientRoleInfo.chip >= cost);
			long chip = game.ClientRoleInfo.chip;
			got = null;
			ui.PressBtnDown();
			ui.ClickDrawLotteryBtn();
			Client.Pump(() => got != null && ui.DrawBtn.isEnabled);
			Assert.Equal(chip - cost, game.ClientRoleInfo.chip);
		}
		finally
		{
			game.WishingResp -= handler;
			WorldUIMain.Instance.CloseAllUIPanel();
		}
	}

	[Fact]
	public void AnEmpireQuestIsDoneWhenTheCityMeetsItsRowAndIsCollectedOnce()
	{
		// EmpireQuest.tsv: report in (asks nothing), the shipyard (8) at level 2, the reactor (10) at level 2, then each other
		// building of the city at level 2
		const int reportIn = 20010102;
		const int shipyard = 20010103;
		const int reactor = 20010104;
		Client.LogIn();
		Client.Pump(() => Game.QuestMgr.EmpireQuestFinished.Exists(q => q.id == reportIn));
		Collect(reportIn);
		Assert.Equal(9005, Refusal(() => GameSendMsg.C2SDeliverMission(1, reportIn)));
		Assert.Equal(9005, Refusal(() => GameSendMsg.C2SDeliverMission(1, shipyard)));

		// the quest bar, as the tutorial's step shows it (UIGuideMgr)
		WorldUIMain.Instance.ShowQuestGameObject();
		AjustQuest bar = AjustQuest.Instance;
		// the shipyard raised for gold (SendC2SUpgrade's request, without its camera move to the land)
		C2SUpgrade upgrade = new C2SUpgrade();
		upgrade.land_id = 8;
		upgrade.opt_type = 1;
		Game.ClientNetWork.SendNetMessage<C2SUpgrade>(C2S_ActionEnumEnum.C2S_UPGRADE, upgrade);
		// the quest bar offers to collect it, and its tap collects it
		string offered = ExlDataMgr.GetTranslation((string)ExlDataMgr.EmpireQuest.GetRowById(shipyard).GetRowField(ExlField_EmpireQuest.EmpireQuestDescription));
		Client.Pump(() => bar.Collection.activeSelf && bar.QuestLab.text == offered);
		Collect(shipyard, () => Client.Press(bar.gameObject));
		Assert.Equal(9005, Refusal(() => GameSendMsg.C2SDeliverMission(1, reactor)));
		Assert.DoesNotContain(Game.QuestMgr.EmpireQuestFinished, q => q.id == reactor);

		// the reactor raised, its quest collected from its row of the quests' panel, which the bottom bar's Quests button
		// opens on its empire tab (the reply names the quest's group, whose row the panel refreshes); the bar goes on to
		// the chain's next quest
		upgrade.land_id = 10;
		Game.ClientNetWork.SendNetMessage<C2SUpgrade>(C2S_ActionEnumEnum.C2S_UPGRADE, upgrade);
		Client.Pump(() => Game.QuestMgr.EmpireQuestFinished.Exists(q => q.id == reactor));
		QuestMainUIMgr quests = (QuestMainUIMgr)Client.PressBar("Prefabs/Quest/QuestMainPanel");
		Client.Opened();
		try
		{
			Assert.True(quests.EmpireQuest.gameObject.activeSelf && !quests.DailyQuest.gameObject.activeSelf);
			Client.Pump(() => quests.EmpireQuest.GetComponentsInChildren<EmpireQuestItemMgr>().Any(row => row.mQuest.id == reactor));
			Collect(reactor, quests.EmpireQuest.GetComponentsInChildren<EmpireQuestItemMgr>().First(row => row.mQuest.id == reactor).OnCollectBtnClick);
		}
		finally
		{
			WorldUIMain.Instance.CloseAllUIPanel();
		}
		string fourth = ExlDataMgr.GetTranslation((string)ExlDataMgr.EmpireQuest.GetRowById(reactor + 1).GetRowField(ExlField_EmpireQuest.EmpireQuestDescription));
		Client.Pump(() => bar.QuestLab.text == fourth);
		// each building quest names its building as the city does (its Building row's name)
		for (int i = 0; i <= ExlDataMgr.EmpireQuest.GetRowCount(); i++)
		{
			ExlRow row = ExlDataMgr.EmpireQuest.GetRowByIndex(i);
			if (row != null && (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestType) == 1002)
			{
				Assert.Contains(ExlField_Building.GetBuildingName(int.Parse(row.GetRowField(ExlField_EmpireQuest.Arg1).ToString())), ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_EmpireQuest.EmpireQuestDescription)));
			}
		}
	}

	static void Collect(int quest, System.Action deliver = null)
	{
		Game game = Game.Instance;
		int item = (int)ExlDataMgr.EmpireQuest.GetRowById(quest).GetRowField(ExlField_EmpireQuest.RewardItem);
		int owned = Game.ItemsMgr.ItemOwnCount(item);
		S2CMissionInfo got = null;
		Game.OnS2CMainMissionResp handler = info => got = info;
		game.MainMissionRespEvt += handler;
		try
		{
			(deliver ?? (() => GameSendMsg.C2SDeliverMission(1, quest)))();
			Client.Pump(() => got != null);
		}
		finally
		{
			game.MainMissionRespEvt -= handler;
		}
		Assert.Contains(Game.QuestMgr.CollectedQuests, q => q.id == quest && q.state == EmpireQuestState.Collected);
		Assert.DoesNotContain(Game.QuestMgr.EmpireQuestFinished, q => q.id == quest);
		Assert.Equal(owned + (int)ExlDataMgr.EmpireQuest.GetRowById(quest).GetRowField(ExlField_EmpireQuest.Num), Game.ItemsMgr.ItemOwnCount(item));
	}

	/// <summary>
	/// The quests' panel as the city's idle task slot of a type (SlotsCount group 4: 3 daily, 4 alliance, 5 VIP missions)
	/// opens it on that type's tab: the task queue button (CityTimeBt tag 4) lists the slots, which it does while no queue
	/// runs; the slot's button is CityFreeTime.GotoClick.
	/// </summary>
	internal static QuestMainUIMgr QuestsFromTheTaskSlot(int type)
	{
		CityTimeBt queues = QueueTimeUI.Instance.CityTimeBT;
		Client.Pump(() => Game.QueTimeMgr.QueueTimeList.Count == 0);
		Client.Press(queues.cityTimeBtn[3].gameObject);
		QueueTimeCity[] slots = queues.cityTimeInfoControl._Obj[3].GetComponentsInChildren<QueueTimeCity>(true);
		// each idle slot names its mission
		Assert.Equal(new[] { "No daily mission is running.", "No alliance mission is running.", "No VIP mission is running." }, slots.OrderBy(s => s.TypeInfo).Select(s => s.cityFree._BuildingText.text));
		CityFreeTime slot = slots.Single(s => s.TypeInfo == type).cityFree;
		QueueTimeUI.Instance.AllClose();
		slot.GotoClick();
		// once its opening has put it on the panels' stack
		Client.Pump(() => WorldUIMain.Instance.uiPanelStack.Count > 0 && WorldUIMain.Instance.uiPanelStack.Peek().MyComp is QuestMainUIMgr);
		return (QuestMainUIMgr)WorldUIMain.Instance.uiPanelStack.Peek().MyComp;
	}

	[Fact]
	public void ADailyMissionRunsForItsTimeEndsOnItsOwnAndIsCollectedFromItsList()
	{
		Client.LogIn();
		Game game = Game.Instance;
		bool listed = false;
		S2CDailyMissionInfo changed = null;
		bool ended = false;
		Game.OnS2CDailyMission list = info => listed = true;
		Game.OnS2CDailyMissionResp resp = info => changed = info;
		Game.OnQueueTimeFinish finish = t => ended |= t == QueueTimeType.QUEUE_QUESTDAILY;
		game.DailyMissionEvt += list;
		game.DailyMissionRespEvt += resp;
		game.QueueTimeFinish += finish;
		try
		{
			GameSendMsg.C2SDailyMissionRefresh(0, 0);
			Client.Pump(() => listed);
			// the quests' panel's daily tab (the city's idle daily task slot's button), whose refresh button
			// (DailyQuestListMgr.OnChangeBtnClick) opens the window of its item (15), none owned, whose tap pays the item's
			// Cost in gold for a new list, refused when the gold is short
			List<int> old = Game.QuestMgr.dailyMissionList.ConvertAll(m => m.id);
			long gold = game.ClientRoleInfo.gold;
			CitySceneTests.WithNoGoldOnTheServer(() => Assert.Equal(-10100, Refusal(() => GameSendMsg.C2SDailyMissionRefresh(1, 2))));
			QuestMainUIMgr quests = QuestsFromTheTaskSlot(3);
			Assert.True(quests.DailyQuest.gameObject.activeSelf);
			quests.DailyQuest.OnChangeBtnClick();
			ItemSingle window = UnityEngine.Object.FindObjectOfType<ItemSingle>();
			Assert.Equal("Daily Mission Refresh", window.ItemName.text);
			window.SendMessage("ClickUseItem");
			Client.Pump(() => !Game.QuestMgr.dailyMissionList.Exists(m => old.Contains(m.id)));
			Assert.Equal(gold - 10, game.ClientRoleInfo.gold);
			WorldUIMain.Instance.CloseLastUIPanel();
			S2CDailyMissionInfo mission = Game.QuestMgr.dailyMissionList.Find(m => m.state == 0);
			System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
			GameSendMsg.C2SDoDailyMission(mission.id, mission.type);
			Client.Pump(() => changed != null);
			// it runs for its quality's time (QuestType), counted down in the daily quest queue that
			// QuestItemMgr finds by the mission's id; not done, it is not collected
			Assert.Equal(1, Game.QuestMgr.dailyMissionList.Find(m => m.id == mission.id).state);
			Assert.Equal((int)ExlDataMgr.QuestType.GetField(mission.quality, "Time"), changed.time);
			PBQueueTimeInfo queue = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_QUESTDAILY);
			Assert.Equal(mission.id.ToString(), queue.args.values[0]);
			Assert.Equal(changed.time, queue.endTime - queue.beginTime);
			Assert.Equal(9005, Refusal(() => GameSendMsg.C2SDeliverMission(mission.type, mission.id)));
			Client.Pump(() => ended && Game.QuestMgr.dailyMissionList.Find(m => m.id == mission.id).state == 2);
			Assert.True(watch.Elapsed.TotalSeconds >= changed.time - 1);
			// done, its row's start button (QuestItemMgr.OnStartBtnClick) is refused: "That can't be done now."
			QuestMainUIMgr panel = (QuestMainUIMgr)Client.PressBar("Prefabs/Quest/QuestMainPanel");
			panel.OnDailyQuestBtnClick();
			Client.Pump(() => panel.GetComponentsInChildren<QuestItemMgr>().Any(row => row.QuestId == mission.id));
			Assert.Equal(CarriersJobsTests.Cue(9001), CarriersJobsTests.Refusal(panel.GetComponentsInChildren<QuestItemMgr>().First(row => row.QuestId == mission.id).OnStartBtnClick));
			WorldUIMain.Instance.CloseLastUIPanel();
			changed = null;
			GameSendMsg.C2SDeliverMission(mission.type, mission.id);
			Client.Pump(() => changed != null);
			Assert.DoesNotContain(Game.QuestMgr.dailyMissionList, m => m.id == mission.id);
		}
		finally
		{
			game.DailyMissionEvt -= list;
			game.DailyMissionRespEvt -= resp;
			game.QueueTimeFinish -= finish;
		}
	}

	[Fact]
	public void AnActiveVipOfLevelTwoCompletesADailyMissionWithoutItsTime()
	{
		Client.LogIn();
		Game game = Game.Instance;
		// VIPLimit: daily missions go without their time from level 2, VIP missions never
		while (!Game.VIPMgr.GetifActive() || game.ClientRoleInfo.vip_level < 2)
		{
			long expire = game.ClientRoleInfo.vip_expire_time;
			int points = game.ClientRoleInfo.vip_point;
			bool timeNeeded = !Game.VIPMgr.GetifActive();
			GameSendMsg.C2SItemBuyAndUse(timeNeeded ? VipTime : VipPoints, 0);
			Client.Pump(() => timeNeeded ? game.ClientRoleInfo.vip_expire_time > expire : game.ClientRoleInfo.vip_point > points);
			Client.Settle();
		}
		bool listed = false;
		S2CDailyMissionInfo changed = null;
		Game.OnS2CDailyMission list = info => listed = true;
		Game.OnS2CDailyMissionResp resp = info => changed = info;
		game.DailyMissionEvt += list;
		game.DailyMissionRespEvt += resp;
		try
		{
			GameSendMsg.C2SDailyMissionRefresh(0, 0);
			Client.Pump(() => listed);
			// as QuestItemMgr.OnAutoCompleteClick on a mission not started
			S2CDailyMissionInfo mission = Game.QuestMgr.dailyMissionList.Find(m => m.state == 0);
			GameSendMsg.C2SDeliverMission(mission.type, mission.id);
			Client.Pump(() => changed != null);
			Assert.Equal(3, changed.state);
			Assert.DoesNotContain(Game.QuestMgr.dailyMissionList, m => m.id == mission.id);
			S2CDailyMissionInfo vipMission = Game.QuestMgr.VIPMissionList.Find(m => m.state == 0);
			Assert.Equal(9005, Refusal(() => GameSendMsg.C2SDeliverMission(vipMission.type, vipMission.id)));
		}
		finally
		{
			game.DailyMissionEvt -= list;
			game.DailyMissionRespEvt -= resp;
		}
	}

	[Fact]
	public void ACollectedMissionsActivityPointsOpenTheFirstChest()
	{
		Client.LogIn();
		Game game = Game.Instance;
		bool listed = false;
		S2CDailyMissionInfo changed = null;
		bool opened = false;
		Game.OnS2CDailyMission list = info => listed = true;
		Game.OnS2CDailyMissionResp resp = info => changed = info;
		Game.OnActiveDailyBox box = () => opened = true;
		game.DailyMissionEvt += list;
		game.DailyMissionRespEvt += resp;
		game.ActiveDailyBoxEve += box;
		try
		{
			GameSendMsg.C2SDailyMissionRefresh(0, 0);
			Client.Pump(() => listed);
			S2CDailyMissionInfo mission = Game.QuestMgr.VIPMissionList.Find(m => m.state == 0);
			GameSendMsg.C2SDoDailyMission(mission.id, mission.type);
			Client.Pump(() => changed != null && changed.state == 2);
			changed = null;
			GameSendMsg.C2SDeliverMission(mission.type, mission.id);
			Client.Pump(() => changed != null);
			GameSendMsg.C2SActiveDailyBox(1);
			Client.Pump(() => opened);
		}
		finally
		{
			game.DailyMissionEvt -= list;
			game.DailyMissionRespEvt -= resp;
			game.ActiveDailyBoxEve -= box;
		}
		Assert.Contains(Game.ActiveDailyMgr.ScoreList, s => s.value >= 10);
		Assert.Contains(Game.ActiveDailyMgr.BoxList, b => b.key == 1 && b.value == 1);
		// the last chest wants more points than two missions give (PointsCorrespondingReward 3), and
		// the first is not opened twice
		Assert.Equal(9005, Refusal(() => GameSendMsg.C2SActiveDailyBox(3)));
		Assert.Equal(9005, Refusal(() => GameSendMsg.C2SActiveDailyBox(1)));
		// the chest's oil pack shows in the reward pop-up under the city's centre anchor
		ItemMores popup = UnityEngine.GameObject.Find("UI Root/UICamera/WorldMainUIObj/AnchorCenterCity").GetComponentInChildren<ItemMores>();
		Assert.Contains(popup.GetComponentsInChildren<ItemEffects>(), e => e.ItemReward.arg1 == 20001);
	}

	[Fact]
	public void TheEventsButtonAndBoatOpenTheEventsWhoseDetailAndRankingShowThePointsAnItemEarns()
	{
		// Event.tsv 1: the player's (Object 1) Supply Drive; PtData 1: 10 points an item used
		Client.LogIn();
		Game game = Game.Instance;
		// the bottom bar's Events button opens the events at once, the player's in its slot
		Assert.Equal(1, (int)Client.PressEvents().Activity1.GetComponent<ActivityItem>().line.GetRowField(ExlField_Event.ID));
		WorldUIMain.Instance.CloseAllUIPanel();
		// the boat's tap asks the events' time and opens them too
		CityMainManager.Instance.BuildingList[(int)BuildingType.PvpActivity].SendMessage("OnBuildingClicked");
		Client.Pump(() => WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<ActivityUI>() != null);
		ActivityItem slot = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<ActivityUI>().Activity1.GetComponent<ActivityItem>();
		Assert.Equal(1, (int)slot.line.GetRowField(ExlField_Event.ID));
		try
		{
			long before = long.Parse(Detail(slot).MyPointLable.text);
			bool bought = false;
			Game.OnItemBuySuccess buy = id => bought = true;
			game.ItemBuySuccess += buy;
			try
			{
				GameSendMsg.C2SItemBuy(OilPack);
				Client.Pump(() => bought);
				GameSendMsg.C2SItemUSe(OilPack, 1);
			}
			finally
			{
				game.ItemBuySuccess -= buy;
			}
			// the detail closed and opened again shows the points the item earned, and its ranking tab the player's row
			WorldUIMain.Instance.CloseLastUIPanel();
			ActivityDetail detail = Detail(slot);
			long points = before + int.Parse(ExlDataMgr.PtData.GetRowById(1).GetRowField(ExlField_PtData.GetPt).ToString());
			Assert.Equal(points.ToString(), detail.MyPointLable.text);
			detail.ClickEventRank();
			Client.Pump(() => detail.RanktableOb.GetComponentsInChildren<ActivityRankList>().Any(r => r.RankMySpecialBg.gameObject.activeSelf && r.PlayerNum.text == points.ToString()));
		}
		finally
		{
			WorldUIMain.Instance.CloseAllUIPanel();
		}

		// no event of the alliance (Object 3) runs, and no event 99 exists
		Assert.Equal(9007, Refusal(() => GameSendMsg.C2SEventInfo(3)));
		Assert.Equal(9007, Refusal(() => GameSendMsg.C2SEventRank(99)));
	}

	/// <summary>The event's detail as its slot's tap opens it (ActivityItem.ClickItem), once its points and reward targets (EventData's row) have come.</summary>
	static ActivityDetail Detail(ActivityItem slot)
	{
		bool rewards = false;
		Game.OnS2CEventRewards handler = m => rewards = true;
		Game.Instance.S2CEventRewardsHandle += handler;
		try
		{
			slot.ClickItem();
			Client.Pump(() => rewards);
		}
		finally
		{
			Game.Instance.S2CEventRewardsHandle -= handler;
		}
		ActivityDetail detail = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<ActivityDetail>();
		ExlRow data = ExlDataMgr.EventData.GetRowById(1);
		Assert.Equal(long.Parse(data.GetRowField(ExlField_EventData.Target_1).ToString()).ToQianFenHaoString(), detail.TargetLabel1.text);
		return detail;
	}

	[Fact]
	public void UsingABoughtVipTimeItemActivatesVip()
	{
		Client.LogIn();
		Game game = Game.Instance;
		long before = game.ClientRoleInfo.vip_expire_time;
		bool bought = false;
		bool timed = false;
		Game.OnItemBuySuccess buy = id => bought = true;
		Game.OnS2CVIPTime handler = () => timed = true;
		game.ItemBuySuccess += buy;
		game.VIPTime += handler;
		try
		{
			GameSendMsg.C2SItemBuy(VipTime);
			Client.Pump(() => bought);
			GameSendMsg.C2SItemUSe(VipTime, 1);
			Client.Pump(() => timed);
		}
		finally
		{
			game.ItemBuySuccess -= buy;
			game.VIPTime -= handler;
		}
		Assert.True(game.ClientRoleInfo.vip_expire_time > before);
		Assert.True(Game.VIPMgr.GetifActive());
	}

	[Fact]
	public void VipPointsRaiseTheLevelAsTheVipTableSays()
	{
		Client.LogIn();
		Game game = Game.Instance;
		for (int i = 0; i < 2; i++)
		{
			int before = game.ClientRoleInfo.vip_point;
			bool pointed = false;
			Game.OnS2CVIPPoint handler = () => pointed = true;
			game.VIPPoint += handler;
			try
			{
				GameSendMsg.C2SItemBuyAndUse(VipPoints, 0);
				Client.Pump(() => pointed);
				Client.Pump(() => game.ClientRoleInfo.vip_level == VipLevel(game.ClientRoleInfo.vip_point));
			}
			finally
			{
				game.VIPPoint -= handler;
			}
			Assert.Equal(before + ExlField_Item.GetItemArg1(VipPoints), game.ClientRoleInfo.vip_point);
		}
		// 2000 points or more: VIPLimit's level 2 at least
		Assert.True(game.ClientRoleInfo.vip_level >= 2);
		// points not owned cannot be used
		Assert.Equal(9004, Refusal(() => GameSendMsg.C2SItemUSe(VipPoints, 1000)));
		// the city's top bar's VIP badge opens the VIP screen (WorldTopCity.ClickVIPBtn) on the level and its points
		Client.Press(WorldTopCity.Instance.VipLevel.gameObject);
		try
		{
			Client.Opened();
			VIPUI vip = UnityEngine.Object.FindObjectOfType<VIPUI>();
			Assert.Equal("VIP " + game.ClientRoleInfo.vip_level, vip.ThisLevelLabel.text);
			Assert.Equal("(" + GameCoinUtil.ToQianFenHaoString(game.ClientRoleInfo.vip_point) + ")", vip.ThisPointLable.text);
		}
		finally
		{
			WorldUIMain.Instance.CloseAllUIPanel();
		}
	}

	/// <summary>The highest row of VIPLimit whose NeedPt the points reach (VIPUI reads the rows so).</summary>
	static int VipLevel(int points)
	{
		int level = 0;
		for (int i = 0; i < ExlDataMgr.VIPLimit.GetRowCount(); i++)
		{
			ExlRow row = ExlDataMgr.VIPLimit.GetRowByIndex(i);
			if ((int)row.GetRowField(ExlField_VIPLimit.NeedPt) <= points)
			{
				level = System.Math.Max(level, (int)row.GetRowField(ExlField_VIPLimit.VIP));
			}
		}
		return level;
	}

	[Fact]
	public void AnItemThatIsNotSoldIsRefusedWhetherBoughtOrBoughtAndUsed()
	{
		// the ruby of Item.tsv is not sold (IFSell 0)
		const int NotSold = 50101;
		long gold = 0;
		// "The shop doesn't sell that item."
		Assert.Equal(9009, Refusal(() => { gold = Game.Instance.ClientRoleInfo.gold; GameSendMsg.C2SItemBuy(NotSold); }));
		Assert.Equal(9009, Refusal(() => GameSendMsg.C2SItemBuyAndUse(NotSold, 0)));
		Assert.Equal(gold, Game.Instance.ClientRoleInfo.gold);
	}

	[Fact]
	public void TheMobileDocksTapShowsTheDaysPointsAndChests()
	{
		Client.LogIn();
		int[] chests = null;
		string points = null;
		ActiveDailyReward window = null;
		string log = CityJobsTests.Tapped<DockArtiUI>((int)BuildingType.ArtiDock, dock =>
		{
			ActiveDailyUI daily = dock.ActivityDaiyUI;
			// the server's chests at their points after the bar's zero, and the day's points
			chests = daily.GetComponentsInChildren<ActiveDailyScoreItem>().Skip(1).Select(c => c.TargetScore).ToArray();
			points = daily.MyScoreLab.text;
			// the last chest (PointsCorrespondingReward 3) shows its items, not to be taken before its points
			daily.GetComponentsInChildren<ActiveDailyScoreItem>().Last().SendMessage("OnClick");
			window = UnityEngine.Object.FindObjectOfType<ActiveDailyReward>();
		});
		Assert.DoesNotContain("Exception", log);
		Assert.Equal(new[] { 10, 50, 100 }, chests);
		Assert.Equal(GameCoinUtil.ToQianFenHaoString(Game.ActiveDailyMgr.GetAllScore()), points);
		Assert.False(window.GetBtn.isEnabled);
	}
}
