using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GameServerStandIn;
using net_pb;
using UnityEngine;
using Xunit;

/// <summary>
/// The city's buildings, plots and resources, the timed queues and the alliance's help
/// on them, moving the city, the shipyards, the warship academy and the research academy, ship
/// repair, fleet formations and the defence posture, each through GameSendMsg, the GameServer
/// stand-in and the dispatcher to the Game event and the manager state the screens read.
/// </summary>
public class CityJobsTests
{
	// BuildingType: buildings the new city has at level 1
	const int Radar = 4;
	const int Storehouse = 7;
	const int OilRig = 11;
	const int Villa = 24;
	const int Marketplace = 30;
	// plots no building of the new city stands on
	const int FreeLand = 201;
	const int DemolishLand = 202;
	const int LockedLand = 203;
	// a one-minute and a one-hour speed-up (Item.tsv, ItemType 23)
	const int SpeedUpItem = 21911;
	const int HourSpeedUpItem = 21912;

	static S2CBuildingInfo Land(int landId)
	{
		return Game.CityMgr.MainCityInfo.building_info.Find(b => b.id == landId);
	}

	/// <summary>Sends a request and pumps until the queue it starts has come.</summary>
	static PBQueueTimeInfo StartQueue(System.Action send, int type)
	{
		PBQueueTimeInfo started = null;
		Game.OnS2CQueueTimeUpdate handler = q => { if (q.type == type) started = q; };
		Game.Instance.QueueTimeUpdate += handler;
		try
		{
			send();
			Client.Pump(() => started != null);
		}
		finally
		{
			Game.Instance.QueueTimeUpdate -= handler;
		}
		return started;
	}

	/// <summary>
	/// The upgrade button (CommonBuildingUpUIMgr.OnRightButtonClick) of a building's upgrade list, as the building's
	/// screen adds it (BuildingUpItemList): the upgrade in time, whose queue the client runs itself while the base is
	/// below GameConfig row 104's level; pumps until the building queue of its land is there.
	/// </summary>
	internal static PBQueueTimeInfo UpgradeInTime(int landId)
	{
		BuildingUpItemList list = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList")).GetComponent<BuildingUpItemList>();
		System.Predicate<PBQueueTimeInfo> ofLand = q => q.type == (int)QueueTimeType.QUEUE_BUILDING && q.args.values[0] == landId.ToString();
		try
		{
			list.Init(Land(landId), BuildingCreateOrUpgradeState.EUpgrade);
			list.BuildingUI.OnRightButtonClick();
			Client.Pump(() => Game.QueTimeMgr.QueueTimeList.Exists(ofLand));
		}
		finally
		{
			Object.DestroyImmediate(list.gameObject);
		}
		return Game.QueTimeMgr.QueueTimeList.Find(ofLand);
	}

	/// <summary>The GameServer stand-in's own record of a role.</summary>
	internal static ServerRole OnTheServer(long roleId)
	{
		System.Collections.IDictionary roles = (System.Collections.IDictionary)typeof(ServerWorld).GetField("_roles", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Client.Server.World);
		return (ServerRole)roles[roleId];
	}

	/// <summary>Cancels a queue (CommQueueTime's cancel) and pumps until it has gone.</summary>
	internal static void CancelQueue(PBQueueTimeInfo queue)
	{
		bool gone = false;
		Game.OnQueueTimeFinish handler = t => gone |= (int)t == queue.type;
		Game.Instance.QueueTimeFinish += handler;
		try
		{
			GameSendMsg.C2SQueueTimeDelete(queue);
			Client.Pump(() => gone);
		}
		finally
		{
			Game.Instance.QueueTimeFinish -= handler;
		}
	}

	/// <summary>ItemSingle's buy button: one of the item into the bag.</summary>
	static void BuyItem(int itemId)
	{
		int owned = Game.ItemsMgr.ItemOwnCount(itemId);
		GameSendMsg.C2SItemBuy(itemId);
		Client.Pump(() => Game.ItemsMgr.ItemOwnCount(itemId) == owned + 1);
	}

	static void BuildForGold(int landId, int type)
	{
		C2SBuild build = new C2SBuild();
		build.land_id = landId;
		build.build_id = type;
		build.opt_type = (int)BuildOperate.Gold;
		GameSendMsg.SendC2SBuild(build);
		Client.Pump(() => Land(landId) != null && Land(landId).level == 1 && Land(landId).type == type);
	}

	[Fact]
	public void BuildingForGoldPutsTheBuildingOnItsPlotAtOnce()
	{
		Client.LogIn();
		Game game = Game.Instance;
		long gold = game.ClientRoleInfo.gold;
		bool updated = false;
		Game.OnS2CMainCityDel handler = () => updated = true;
		game.MainCityDataEvt += handler;
		try
		{
			// BuildingRequirementUpUI.OnLeftButtonClick2: the gold build
			C2SBuild build = new C2SBuild();
			build.land_id = FreeLand;
			build.build_id = OilRig;
			build.opt_type = (int)BuildOperate.Gold;
			GameSendMsg.SendC2SBuild(build);
			Client.Pump(() => updated && Land(FreeLand) != null && Land(FreeLand).level == 1);
		}
		finally
		{
			game.MainCityDataEvt -= handler;
		}
		Assert.Equal(OilRig, Land(FreeLand).type);
		// the city shows it on its land
		Assert.Equal(OilRig, CityMainManager.Instance.BuildingList[FreeLand].Type);
		// BuildingUpItemList's price, read from the building's own upgrade table: the gold of level 1's time (the resources are there)
		// (its columns are those of the table last given to Init, which the city's screens give theirs in their frames)
		Client.Settle();
		ExlField_BuildingUpgradeCommon.Init((string)ExlDataMgr.Building.GetRowById(OilRig).GetRowField(ExlField_Building.Upgrade));
		S2CBuildingInfo planned = new S2CBuildingInfo();
		planned.type = OilRig;
		Assert.Equal(gold - CityBuildNeedChecker.GetNeedQueueTimeGold(planned), game.ClientRoleInfo.gold);

	}

	[Fact]
	public void BuildingIsRefusedUntilTheRequiredBuildingHasItsLevelOrWhenTheCityHasAllItMay()
	{
		Client.LogIn();
		// WallUP's level 1 needs the base (NeedBuilding 1) at NeedBuildingLv 2; the new city's base is at 1
		const int wall = 34;
		const int land = 204;
		Assert.True(Game.CityMgr.BuildLevel(BuildingType.CVBase) < 2);
		long gold = Game.Instance.ClientRoleInfo.gold;
		C2SBuild build = new C2SBuild();
		build.land_id = land;
		build.build_id = wall;
		build.opt_type = (int)BuildOperate.Gold;
		GameSendMsg.SendC2SBuild(build);
		// a second radar: Building.BuildingNum is 1 (CityBuildingListUIMgr offers none)
		build.build_id = Radar;
		GameSendMsg.SendC2SBuild(build);
		Client.Settle();
		Assert.True(Land(land).is_empty);
		Assert.Equal(gold, Game.Instance.ClientRoleInfo.gold);
	}

	/// <summary>Cancels the building queues of a land (CommQueueTime's cancel) and pumps until they have gone and the
	/// land is at rest (state 3).</summary>
	static void CancelBuilding(int landId)
	{
		System.Predicate<PBQueueTimeInfo> ofLand = q => q.type == (int)QueueTimeType.QUEUE_BUILDING && q.args.values[0] == landId.ToString();
		foreach (PBQueueTimeInfo queue in Game.QueTimeMgr.QueueTimeList.FindAll(ofLand))
		{
			GameSendMsg.C2SQueueTimeDelete(queue);
		}
		Client.Pump(() => !Game.QueTimeMgr.QueueTimeList.Exists(ofLand) && Land(landId).state == 3);
	}

	[Fact]
	public void TheIdleQueueSlotsSayWhetherTheirBuildingStandsAndTheirButtonsOpenIt()
	{
		Client.LogIn();
		CityTimeBt queues = QueueTimeUI.Instance.CityTimeBT;
		// the slots of the making queues (the yards and the plane factory, listed in CityTimeInfoControl._Obj[1] by
		// CityTimeBt tag 3, QUEUE_EQUIPMENT) and of the research queue (_Obj[2], tag 2, QUEUE_SCIENCE), listed while no
		// queue runs
		System.Func<string, int, CityFreeTime> slot = (tag, type) =>
		{
			Client.Pump(() => Game.QueTimeMgr.QueueTimeList.Count == 0);
			Client.Press(queues.cityTimeBtn[int.Parse(tag) - 1].gameObject);
			CityFreeTime free = queues.cityTimeInfoControl._Obj[tag == "3" ? 1 : 2].GetComponentsInChildren<QueueTimeCity>(true).Single(s => s.TypeInfo == type).cityFree;
			QueueTimeUI.Instance.AllClose();
			return free;
		};
		foreach ((string tag, int type, string idle, System.Func<ComponentBase, bool> opened) in new (string, int, string, System.Func<ComponentBase, bool>)[]
		{
			("3", 7, "The battleship yard is idle.", c => c is ShipFactoryUI),
			("3", 11, "The cruiser yard is idle.", c => c is ShipFactoryUI),
			("3", 12, "The destroyer yard is idle.", c => c is ShipFactoryUI),
			("3", 9, "The plane factory is idle.", c => c is AirPlaneUI),
			("2", 2, "The research lab is idle.", c => c is StrengthenAcademyUI),
		})
		{
			CityFreeTime free = slot(tag, type);
			Assert.Equal(idle, free._BuildingText.text);
			Assert.Equal("Go", free._BtnLab.text);
			Assert.True(free.BtnSpeed.gameObject.activeSelf);
			free.GotoClick();
			Client.Pump(() => WorldUIMain.Instance.uiPanelStack.Count > 0 && opened(WorldUIMain.Instance.uiPanelStack.Peek().MyComp));
			Client.Opened();
			WorldUIMain.Instance.CloseAllUIPanel();
		}
		// before the destroyer yard stands, its slot says so and offers no button
		S2CBuildingInfo yard = Game.CityMgr.MainCityInfo.building_info.Single(b => b.type == (int)BuildingType.DestoryShipFactory);
		yard.unlock = 0;
		try
		{
			CityFreeTime free = slot("3", 12);
			Assert.Equal("Build the destroyer yard first.", free._BuildingText.text);
			Assert.False(free.BtnSpeed.gameObject.activeSelf);
		}
		finally
		{
			yard.unlock = 1;
		}
	}

	/// <summary>
	/// Presses on the second building queue's slot (SlotsCount group 1's 2) while the building queue button of the city's
	/// time queues (CityTimeBt tag 1) lists it, then folds it with a second tap; the taps by a role without VIP (whose
	/// free time would finish the running queue instead).
	/// </summary>
	static void OnTheSecondBuildingSlot(System.Action<CityFreeTime> press)
	{
		QueueTimeUI ui = QueueTimeUI.Instance;
		PBRoleInfo role = Game.Instance.ClientRoleInfo;
		long vip = role.vip_expire_time;
		role.vip_expire_time = 0;
		try
		{
			// each tap once the button's tween is over (a tap at its place slides the panel in, one out of it folds it)
			System.Func<bool> still = () => ui.CityTimeBT.cityTimeBtn[0].GetComponent<TweenPosition>()?.enabled != true;
			Client.Pump(still);
			Client.Press(ui.CityTimeBT.cityTimeBtn[0].gameObject);
			Assert.True(ui.isClick1);
			Client.Pump(still);
			press(ui.CityTimeBT.cityTimeInfoControl._Obj[0].GetComponentsInChildren<QueueTimeCity>().Single(s => s.TypeInfo == 2).cityFree);
			Client.Pump(still);
			Client.Press(ui.CityTimeBT.cityTimeBtn[0].gameObject);
		}
		finally
		{
			role.vip_expire_time = vip;
		}
	}

	[Fact]
	public void UpgradingABuildingRunsItsBuildingQueueToTheNextLevel()
	{
		Client.LogIn();
		int level = Land(Radar).level;
		// no building queue runs (another test's may still end)
		Client.Pump(() => !Game.QueTimeMgr.QueueTimeList.Exists(q => q.type == (int)QueueTimeType.QUEUE_BUILDING));
		PBQueueTimeInfo queue = null;
		try
		{
			// the radar's screen (its tap), its upgrade tab: with a queue free and the resources there, its gold upgrade
			// and its upgrade both on; the upgrade is pressed, and the tab shows the queue's timer
			Assert.DoesNotContain("Exception", Tapped<WatchTowerMain>(Radar, radar =>
			{
				radar.OnUpdateShow();
				BuildingUpItemList list = radar.GetComponentInChildren<BuildingUpItemList>();
				Assert.True(list.BuildingUI.leftBtnObj.isEnabled);
				Assert.True(list.BuildingUI.rightBtnObj.isEnabled);
				queue = StartQueue(list.BuildingUI.OnRightButtonClick, (int)QueueTimeType.QUEUE_BUILDING);
				Client.Pump(() => list.GetComponentInChildren<QueueTimeBuildList>() != null);
			}));
			// args: land, building type, target level, building slot (CommQueueTime, QueueTimeMgr)
			Assert.Equal(Radar.ToString(), queue.args.values[0]);
			Assert.Equal((level + 1).ToString(), queue.args.values[2]);
			Assert.True(queue.endTime > Game.GetServerTimeSeconds() / 1000);
			// being upgraded (state 2) at its level until the queue ends
			Client.Pump(() => Land(Radar).state == 2);
			Assert.Equal(level, Land(Radar).level);
			// with no queue time bought, no second: the storehouse's upgrade tab shows the queue busy with its upgrade
			// off, and the upgrade sent anyway is refused as busy
			Assert.DoesNotContain("Exception", Tapped<StoreHouseUI>(Storehouse, screen =>
			{
				screen.SendMessage("ClickUpgrade");
				BuildingUpItemList list = screen.GetComponentInChildren<BuildingUpItemList>();
				Assert.False(list.BuildingUI.rightBtnObj.isEnabled);
				Assert.Contains(list.GetComponentsInChildren<CityBUildingRequireItemMgr>(), row => row.nameLabel.text == ExlDataMgr.GetText(1114));
			}));
			C2SUpgrade upgrade = new C2SUpgrade();
			upgrade.land_id = Storehouse;
			upgrade.opt_type = (int)E_UPGRADE_OPT_TYPE.E_UPGRADE_OPT_TYPE_UPGRADE;
			Assert.Equal(CarriersJobsTests.Cue(9114), CarriersJobsTests.Refusal(() => GameSendMsg.SendC2SUpgrade(upgrade)));
			// the second building queue's slot offers item 195 ("Use"), whose window buys and uses it for its Cost: the
			// queue time it gives (Arg1 s) counts down in the slot, and while it runs the storehouse's upgrade goes up too
			long gold = Game.Instance.ClientRoleInfo.gold;
			OnTheSecondBuildingSlot(slot =>
			{
				Assert.Equal(ExlDataMgr.GetText(6003), slot._BtnLab.text);
				slot.GotoClick();
			});
			UnityEngine.Object.FindObjectOfType<ItemSingle>().SendMessage("ClickUseItem");
			Client.Pump(() => Game.QueTimeMgr.ItemTime > Game.GetServerTimeSeconds() / 1000);
			Assert.Equal(gold - (int)ExlDataMgr.Item.GetField(195, ExlField_Item.Cost), Game.Instance.ClientRoleInfo.gold);
			OnTheSecondBuildingSlot(slot =>
			{
				Client.Pump(() => slot._BuildingText.text.StartsWith("[7BCFFF]"));
				Assert.Contains(slot._BuildingText.text, Enumerable.Range(0, ExlField_Item.GetItemArg1(195) + 1).Select(t => "[7BCFFF]" + ExlDataMgr.GetText(6004) + " [-]" + t.ToDayHourMinuteSecondString()));
			});
			Assert.DoesNotContain("Exception", Tapped<StoreHouseUI>(Storehouse, screen =>
			{
				screen.SendMessage("ClickUpgrade");
				BuildingUpItemList list = screen.GetComponentInChildren<BuildingUpItemList>();
				Assert.True(list.BuildingUI.rightBtnObj.isEnabled);
				list.BuildingUI.OnRightButtonClick();
				Client.Pump(() => Land(Storehouse).state == 2);
			}));
			Assert.Equal(2, Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING).Count);
		}
		finally
		{
			CancelBuilding(Radar);
			CancelBuilding(Storehouse);
		}
		// a login again (to the other server and back) reads the queue time from the role data its use set
		long end = Game.QueTimeMgr.ItemTime;
		AccountJobsTests.OnTheOtherServer(() => { });
		Assert.Equal(end, Game.QueTimeMgr.ItemTime);

		// the academy's screen (its tap) with its upgrade tab open while the resources change (BuildingUpItemList marks
		// its building at rest): its title's Remove opens the demolition window
		Assert.DoesNotContain("Exception", Tapped<StrengthenAcademyUI>((int)BuildingType.ImprovedLab, academy =>
		{
			academy.ClickUpBtn();
			int changes = 0;
			Game.ResourceUpdate handler = t => changes++;
			Game.Instance.OnResourceUpdate += handler;
			try
			{
				Client.Pump(() => changes > 0);
			}
			finally
			{
				Game.Instance.OnResourceUpdate -= handler;
			}
			academy.GetComponentInChildren<CommonUITitle>().SendMessage("OnRemove");
			Assert.IsType<BuildingDeconstructUI>(WorldUIMain.Instance.winObj.MyComp);
		}));
		// its title's Upgrade opens the upgrade list (CityBuildingRequirementUIMgr) over the screen, with the next level's
		// rows read from LabImprovedUP at AcademyUP's columns (its oil among them), and closes back to the screen
		ExlField_BuildingUpgradeCommon.Init("LabImprovedUP");
		ExlRow next = ExlDataMgr.GetDataByName("LabImprovedUP").GetRowById(Land((int)BuildingType.ImprovedLab).level + 1);
		Assert.DoesNotContain("Exception", Tapped<StrengthenAcademyUI>((int)BuildingType.ImprovedLab, academy =>
		{
			academy.GetComponentInChildren<CommonUITitle>().SendMessage("OnUpgrade");
			Client.Pump(() => WorldUIMain.Instance.uiPanelStack.Count > 0 && WorldUIMain.Instance.uiPanelStack.Peek().MyComp.GetComponent<CityBuildingRequirementUIMgr>() != null);
			CityBuildingRequirementUIMgr list = WorldUIMain.Instance.uiPanelStack.Peek().MyComp.GetComponent<CityBuildingRequirementUIMgr>();
			Assert.Contains(list.grid.GetComponentsInChildren<CityBUildingRequireItemMgr>(), row => row.nameLabel.text.EndsWith("/" + GameCoinUtil.ToQianFenHaoString((int)next.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_2))));
			Assert.False(academy.gameObject.activeSelf);
			WorldUIMain.Instance.CloseLastUIPanel();
			Client.Settle();
			Assert.True(academy.gameObject.activeSelf);
		}));
	}

	[Fact]
	public void DemolishingABuildingFreesItsPlot()
	{
		Client.LogIn();
		BuildForGold(DemolishLand, OilRig);
		bool updated = false;
		Game.OnS2CMainCityDel handler = () => updated = true;
		Game.Instance.MainCityDataEvt += handler;
		long gold = Game.Instance.ClientRoleInfo.gold;
		try
		{
			// BuildingDeconstructUI: opt_type 0 demolishes for the demolition item's Cost in gold
			C2SDestroy destroy = new C2SDestroy();
			destroy.land_id = DemolishLand;
			destroy.opt_type = 0;
			GameSendMsg.SendC2SDestroy(destroy);
			Client.Pump(() => updated && Land(DemolishLand).is_empty);
		}
		finally
		{
			Game.Instance.MainCityDataEvt -= handler;
		}
		Assert.Equal(0, Land(DemolishLand).level);
		Assert.Equal(0, Land(DemolishLand).type);
		Client.Settle();
		Assert.Equal(gold - (int)ExlDataMgr.Item.GetField((int)ItemType.ELEMOVE, ExlField_Item.Cost), Game.Instance.ClientRoleInfo.gold);
	}

	[Fact]
	public void DemolishingWithTheItemTakesTheItemAndIsRefusedWithoutIt()
	{
		Client.LogIn();
		BuildForGold(DemolishLand, OilRig);
		int item = (int)ItemType.ELEMOVE;
		// BuildingDeconstructUI.OnBuildingDestroy: opt_type 1, with none of the item
		Assert.Equal(0, Game.ItemsMgr.ItemOwnCount(item));
		DemolishWithItem();
		Client.Settle();
		Assert.Equal(OilRig, Land(DemolishLand).type);

		BuyItem(item);
		DemolishWithItem();
		Client.Pump(() => Land(DemolishLand).is_empty);
		Client.Settle();
		Assert.Equal(0, Game.ItemsMgr.ItemOwnCount(item));
	}

	static void DemolishWithItem()
	{
		C2SDestroy destroy = new C2SDestroy();
		destroy.land_id = DemolishLand;
		destroy.opt_type = 1;
		GameSendMsg.SendC2SDestroy(destroy);
	}

	[Fact]
	public void UnlockingAPlotMakesItAFreeUnlockedPlot()
	{
		Client.LogIn();
		bool updated = false;
		Game.OnS2CMainCityDel handler = () => updated = true;
		Game.Instance.MainCityDataEvt += handler;
		try
		{
			Assert.Equal(0, Land(LockedLand).unlock);
			GameSendMsg.C2SUnlockLand(LockedLand);
			Client.Pump(() => updated && Land(LockedLand).unlock == 1);
		}
		finally
		{
			Game.Instance.MainCityDataEvt -= handler;
		}
		Assert.Equal(1, Land(LockedLand).unlock);
		Assert.True(Land(LockedLand).is_empty);
	}

	[Fact]
	public void SpendingShowsInTheTopBar()
	{
		Client.LogIn();
		Game game = Game.Instance;
		long oil = game.ClientRoleInfo.oil;
		int level = Land(Storehouse).level;
		int updates = 0;
		Game.ResourceUpdate handler = type => updates++;
		game.OnResourceUpdate += handler;
		try
		{
			UpgradeInTime(Storehouse);
			Client.Pump(() => updates >= 2);
		}
		finally
		{
			game.OnResourceUpdate -= handler;
		}
		try
		{
			// StorehouseUP's oil for the next level (NeedNum_2, as BuildingUpItemList shows it; the rigs may have made a little since)
			ExlField_BuildingUpgradeCommon.Init("StorehouseUP");
			long cost = (int)ExlDataMgr.StoreHouseUP.GetRowById(level + 1).GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_2);
			Assert.InRange(game.ClientRoleInfo.oil, oil - cost, oil - cost + 20);
			Assert.Equal(game.ClientRoleInfo.oil, Game.LocalResMgr.GetLocalStone());
		}
		finally
		{
			CancelBuilding(Storehouse);
		}
	}

	[Fact]
	public void TheOilRigsProduceAtTheirTablesRateAndTheTopBarKnowsWhatThereWasBefore()
	{
		Client.LogIn();
		Game game = Game.Instance;
		// what the rigs make an hour (OilRigUP HourlyIncome: column 16 as RoleAttrbuteList shows it), handed over every 2 s
		int hourly = 0;
		foreach (S2CBuildingInfo building in Game.CityMgr.MainCityInfo.building_info)
		{
			if (building.type == OilRig && building.level > 0)
			{
				hourly += int.Parse(ExlDataMgr.OilRigUP.GetRowById(building.level).GetRowField(16).ToString());
			}
		}
		long before = -1;
		long after = -1;
		Game.ResourceUpdate handler = type =>
		{
			if (after < 0 && game.ClientRoleInfo.oil > Game.LocalResMgr.OldOilNum)
			{
				before = Game.LocalResMgr.OldOilNum;
				after = game.ClientRoleInfo.oil;
			}
		};
		game.OnResourceUpdate += handler;
		try
		{
			// nothing asked: the oil comes on its own
			Client.Pump(() => after >= 0);
		}
		finally
		{
			game.OnResourceUpdate -= handler;
		}
		Assert.Equal(hourly * 2 / 3600, after - before);
		Assert.Equal(after, Game.LocalResMgr.GetLocalStone());
	}

	[Fact]
	public void SpeedingUpAQueueShortensItAndFinishingItGivesItsEffect()
	{
		Client.LogIn();
		const int skill = 301;
		int level = Game.AcademyMgr.GetLevel(skill);
		PBQueueTimeInfo queue = StartQueue(() => GameSendMsg.C2SSkillUp(0, skill), (int)QueueTimeType.QUEUE_SCIENCE);
		int endTime = queue.endTime;
		long gold = Game.Instance.ClientRoleInfo.gold;

		// QueueTimeSpeedUp: a speed-up item (ItemType 23) not in the bag, bought with it for its Cost
		PBQueueTimeInfo spedUp = StartQueue(() => GameSendMsg.C2SQueueTimeSpeedUp(1, queue.type, queue.index, SpeedUpItem, "0", 1), queue.type);
		int seconds = ExlField_Item.GetItemArg1(SpeedUpItem);
		Assert.Equal(endTime - seconds, spedUp.endTime);
		Assert.Equal(endTime - seconds, Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_SCIENCE).endTime);
		Client.Pump(() => Game.Instance.ClientRoleInfo.gold == gold - ExlField_Item.GetItemCost(SpeedUpItem));
		Assert.Equal(gold - ExlField_Item.GetItemCost(SpeedUpItem), Game.Instance.ClientRoleInfo.gold);

		// a second speed-up, of an hour, covers the rest: the research is done (the client runs no research queue itself)
		QueueTimeType finished = QueueTimeType.QUEUE_NULL;
		int researched = 0;
		Game.OnQueueTimeFinish onFinish = t => { if (t == QueueTimeType.QUEUE_SCIENCE) finished = t; };
		Game.OnS2CAcademySkillUpdate onSkill = id => researched = id;
		Game.Instance.QueueTimeFinish += onFinish;
		Game.Instance.AcademySkillUpdate += onSkill;
		try
		{
			GameSendMsg.C2SQueueTimeSpeedUp(1, queue.type, queue.index, HourSpeedUpItem, "0", 1);
			Client.Pump(() => finished != QueueTimeType.QUEUE_NULL && researched != 0 && Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_SCIENCE) == null);
		}
		finally
		{
			Game.Instance.QueueTimeFinish -= onFinish;
			Game.Instance.AcademySkillUpdate -= onSkill;
		}
		Assert.Equal(skill, researched);
		Assert.Equal(level + 1, Game.AcademyMgr.GetLevel(skill));
		Assert.Null(Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_SCIENCE));

		// two building queues finished in turn (one at a time: the role has bought no queue time for a second), by the
		// one-hour speed-up and by the free finish: the client runs its building queues itself, one a building, the
		// server's for the same buildings, and a third upgrade goes up
		int villa = Land(Villa).level;
		int marketplace = Land(Marketplace).level;
		PBQueueTimeInfo first = UpgradeInTime(Villa);
		GameSendMsg.C2SQueueTimeSpeedUp(1, first.type, first.index, HourSpeedUpItem, first.args.values[0], 1);
		Client.Pump(() => Land(Villa).level == villa + 1);
		PBQueueTimeInfo second = UpgradeInTime(Marketplace);
		GameSendMsg.C2SQueueTimeSpeedUp(2, second.type, second.index, 0, second.args.values[0], 1);
		Client.Pump(() => Land(Marketplace).level == marketplace + 1);
		PBQueueTimeInfo third = UpgradeInTime(Radar);
		System.Func<IEnumerable<PBQueueTimeInfo>, string> building = queues => string.Join(" ", queues.Where(q => q.type == (int)QueueTimeType.QUEUE_BUILDING).Select(q => q.args.values[0]).OrderBy(s => s));
		Client.Pump(() => building(OnTheServer(Game.Instance.ClientRoleInfo.role_id).Queues.ToArray()) == building(Game.QueTimeMgr.QueueTimeList));
		Assert.Equal(building(OnTheServer(Game.Instance.ClientRoleInfo.role_id).Queues.ToArray()), building(Game.QueTimeMgr.QueueTimeList));
		CancelQueue(third);
	}

	[Fact]
	public void CancellingABuildingQueueGivesItsCostBackAndLeavesTheLevel()
	{
		Client.LogIn();
		Game game = Game.Instance;
		long oil = game.ClientRoleInfo.oil;
		int level = Land(Radar).level;
		PBQueueTimeInfo queue = UpgradeInTime(Radar);
		CancelQueue(queue);
		Client.Pump(() => game.ClientRoleInfo.oil >= oil);
		Assert.Null(Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BUILDING));
		Assert.Equal(level, Land(Radar).level);
	}

	[Fact]
	public void AskingForHelpPutsTheQueueOnTheHelpListWhereAnAllyHelpsItAndHelpingAnAllyShortensTheirs()
	{
		Client.LogIn();
		// an alliance with an ally, who helps and builds (one the player leads alone has nobody to help)
		AllianceJobsTests.NewAllianceWithMember();
		// a research (the new city's building queues are the client's own, with no help)
		PBQueueTimeInfo queue = StartQueue(() => GameSendMsg.C2SSkillUp(0, 303), (int)QueueTimeType.QUEUE_SCIENCE);
		try
		{
			PBAllianceHelpInfo listed = null;
			Game.OnAllianceHelpTimeNew handler = help => listed = help;
			Game.Instance.AllianceHelpTimeNew += handler;
			PBQueueTimeInfo helped;
			try
			{
				// CommQueueTime's help button: speed type 3
				helped = StartQueue(() => GameSendMsg.C2SQueueTimeSpeedUp(3, queue.type, queue.index, 0, queue.args.values[0], 1), queue.type);
				// an ally helps: its help shows on the list, and the queue is a minute shorter
				Client.Pump(() => listed != null && listed.cur_help == 1 && Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_SCIENCE).endTime == queue.endTime - 60);
			}
			finally
			{
				Game.Instance.AllianceHelpTimeNew -= handler;
			}
			Assert.Equal(1, helped.is_helped);
			Assert.Equal(Game.Instance.ClientRoleInfo.role_id, listed.role_id);
			Assert.Equal(queue.index, listed.queue_index);
			Assert.Contains(listed, Game.AlliancesMgr.AllianceInfo.helps);

			// AllianceTimeHelpList's help on one's own request is refused, and so is asking again: the queue stays as
			// the server holds it
			GameSendMsg.AllianceHelpTime(listed.role_id, listed.queue_type, listed.queue_index, 0, 0);
			GameSendMsg.C2SQueueTimeSpeedUp(3, queue.type, queue.index, 0, queue.args.values[0], 1);
			Client.Settle();
			Assert.Equal(1, listed.cur_help);
			Assert.Equal(queue.endTime - 60, Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_SCIENCE).endTime);

			// a partner member's building going up is on the list: the help on it takes it off the list and counts in the
			// day's help loyalty, and the ally's queue is a minute shorter
			PBAllianceHelpInfo ally = Game.AlliancesMgr.AllianceInfo.helps.Find(h => h.role_id != listed.role_id);
			PBQueueTimeInfo allysQueue = OnTheServer(ally.role_id).Queues.Find(q => q.type == ally.queue_type && q.index == ally.queue_index);
			int allyEnd = allysQueue.endTime;
			long loyalty = Game.Instance.ClientRoleInfo.loyalty;
			int today = Game.DayCountMgr.DayCount[(int)DayCountEnum.AllianceHelpLoyalty];
			// AllianceMainUI's help button (the bar's alliance button opens it) opens the list (AllianceTimeHelp), whose
			// row of the ally names the building, and its help button sends the help
			ComponentBase main = Client.PressBar(null);
			Client.Opened();
			main.SendMessage("ClickTimeHelp");
			Client.Pump(() => Object.FindObjectOfType<AllianceTimeHelp>() != null);
			// (the ally has a row for each of its queues; a row the list takes again keeps the name of its first request)
			string building = ExlField_Building.GetBuildingName(int.Parse(ally.info.Split(';')[1]));
			string allyName = ")" + Game.AlliancesMgr.AllianceInfo.members.Find(m => m.role_id == ally.role_id).role_name;
			AllianceTimeHelpList helpRow = Object.FindObjectsOfType<AllianceTimeHelpList>().First(r => r.Name.text.EndsWith(allyName) && r.Desc.text.Contains(building));
			helpRow.SendMessage("ClickHelpBtn");
			WorldUIMain.Instance.CloseAllUIPanel();
			Client.Pump(() => !Game.AlliancesMgr.AllianceInfo.helps.Contains(ally) && Game.DayCountMgr.DayCount[(int)DayCountEnum.AllianceHelpLoyalty] > today);
			Assert.Equal(allyEnd - 60, allysQueue.endTime);
			Assert.Equal(today + Game.Instance.ClientRoleInfo.loyalty - loyalty, Game.DayCountMgr.DayCount[(int)DayCountEnum.AllianceHelpLoyalty]);

			// the list's help-all (AllianceTimeHelp) helps each request left once: a second, with nothing left to help, is
			// refused, and takes no more off the ally's queue nor gives loyalty
			main = Client.PressBar(null);
			Client.Opened();
			main.SendMessage("ClickTimeHelp");
			Client.Pump(() => Object.FindObjectOfType<AllianceTimeHelp>() != null);
			AllianceTimeHelp helpList = Object.FindObjectOfType<AllianceTimeHelp>();
			helpList.SendMessage("ClickHelpAll");
			Client.Settle();
			allyEnd = allysQueue.endTime;
			loyalty = Game.Instance.ClientRoleInfo.loyalty;
			Assert.Equal(9007, ItemsJobsTests.Refusal(() => helpList.SendMessage("ClickHelpAll")));
			WorldUIMain.Instance.CloseAllUIPanel();
			Assert.Equal(allyEnd, allysQueue.endTime);
			Assert.Equal(loyalty, Game.Instance.ClientRoleInfo.loyalty);
		}
		finally
		{
			CancelQueue(queue);
		}
	}

	/// <summary>AllianceJoinUI's recommended list and its open alliance.</summary>
	internal static void JoinAnAlliance()
	{
		if (Game.AlliancesMgr.AllianceState)
		{
			return;
		}
		bool listed = false;
		bool joined = false;
		Game.OnS2CGetAllicesList onList = () => listed = true;
		Game.OnS2CAllianceJoinOrCreate onJoin = () => joined = true;
		Game.Instance.AllicesList += onList;
		Game.Instance.AllianceJoinOrCreate += onJoin;
		try
		{
			GameSendMsg.C2SAllianceList();
			Client.Pump(() => listed);
			GameSendMsg.C2SAllianceJoin(Game.AlliancesMgr.AllianceList.Find(a => a.tag == "OPN").id);
			Client.Pump(() => joined);
		}
		finally
		{
			Game.Instance.AllicesList -= onList;
			Game.Instance.AllianceJoinOrCreate -= onJoin;
		}
	}

	/// <summary>
	/// A tap on the map's tile at a land point once the map shows it (the engine's tap on its collider: WorldLandObj.OnClick),
	/// and the frames until the map has gone to it and it has blinked, which opens its circle.
	/// </summary>
	internal static WorldResInfo TapTile(int x, int y)
	{
		World.Instance.GotoPositionByLand(x, y);
		Client.Settle();
		// an earlier tap's blink on bare land over (its Invoke would end this tap's blink before it shows)
		Client.Pump(() => !Object.FindObjectsOfType<WorldLandObj>().Any(o => o.IsInvoking("SetBlinkEffect")));
		WorldUnit tile = World.TransformLandToUnit(x, y);
		WorldLandObj land = World.Instance.GetWorldLandData(tile.x, tile.y).worldLandObj;
		Assert.NotNull(land.GetComponent<Collider>());
		GameObject blink = land.BlinkObj;
		land.SendMessage("OnClick");
		Client.Pump(() => (object)land.BlinkObj != blink);
		return Object.FindObjectOfType<WorldResInfo>();
	}

	/// <summary>An open-sea tile's window as a tap on it opens it, at the tile.</summary>
	internal static WorldResInfo OpenSea(int x, int y)
	{
		WorldResInfo info = TapTile(x, y);
		WorldUnit tile = World.TransformLandToUnit(x, y);
		WorldUnit view = World.TransformUnitToViewUnit(tile.x, tile.y);
		Assert.Equal("(" + view.x + "," + view.y + ")", info.LocationLabel.text);
		return info;
	}

	/// <summary>The open-sea tile's move-city button, and the move panel's (Worldteleport) button and confirmation.</summary>
	static S2CTeleport Relocate(int x, int y, System.Action<Worldteleport> shown)
	{
		S2CTeleport moved = null;
		Game.OnS2CTeleport handler = t => moved = t;
		Game.Instance.S2CTeleportEvt += handler;
		try
		{
			WorldResInfo info = OpenSea(x, y);
			Assert.True(info.ButtonTP[15].gameObject.activeSelf);
			info.OnTeleport();
			Client.Pump(() => Worldteleport.Instance != null);
			Worldteleport panel = Worldteleport.Instance;
			Assert.True(panel.OkBtn.isEnabled);
			shown(panel);
			panel.ClickTeleport();
			if (panel.BuyUseObj.activeSelf && Game.Instance.RoleData[209] != 0)
			{
				LoginTests.MessageBox(string.Format(ExlDataMgr.GetText(222), panel.BuyUseItemNum.text)).m_OkBtn.SendMessage("OnClick");
			}
			LoginTests.MessageBox(ExlDataMgr.GetText(3907)).m_OkBtn.SendMessage("OnClick");
			Client.Pump(() => moved != null);
		}
		finally
		{
			Game.Instance.S2CTeleportEvt -= handler;
		}
		return moved;
	}

	[Fact]
	public void TheOpenSeasMoveCityButtonMovesTheCityForTheRelocationItemOrForItsPrice()
	{
		Client.LogIn();
		PBPoint home = Game.Instance.ClientRoleInfo.point;
		int item = (int)EITEMID.SCROLLTELEPORT;
		// off the sea, onto a city (its own), without the item and the gold of its price: the city stays
		Assert.Equal(0, Game.ItemsMgr.ItemOwnCount(item));
		Assert.Equal(9001, ItemsJobsTests.Refusal(() => GameSendMsg.C2STeleport(-5, 99999)));
		Assert.Equal(9001, ItemsJobsTests.Refusal(() => GameSendMsg.C2STeleport(home.x, home.y)));
		CitySceneTests.WithNoGoldOnTheServer(() => Assert.Equal(-10100, ItemsJobsTests.Refusal(() => GameSendMsg.C2STeleport(150, 160))));
		Assert.Equal(home.x, Game.Instance.ClientRoleInfo.point.x);
		Assert.Equal(home.y, Game.Instance.ClientRoleInfo.point.y);

		long gold = Game.Instance.ClientRoleInfo.gold;
		int price = 0;
		CitySceneTests.KeepingTheMap(() =>
		{
			Client.PressMain();
			// without the item the panel offers it for its Item row's Cost, which the move takes
			Assert.Equal(150, Relocate(150, 160, panel =>
			{
				Assert.True(panel.BuyUseObj.activeSelf);
				price = int.Parse(panel.BuyUseItemNum.text, System.Globalization.NumberStyles.AllowThousands);
			}).rss.point.x);
			Client.Settle();
			Assert.Equal((int)ExlDataMgr.Item.GetRowById(item).GetRowField(ExlField_Item.Cost), price);
			Assert.Equal(gold - price, Game.Instance.ClientRoleInfo.gold);
			// with one (WorldResUI's ItemSingle), the move takes it
			BuyItem(item);
			gold = Game.Instance.ClientRoleInfo.gold;
			Assert.Equal(151, Relocate(151, 160, panel => Assert.True(panel.TransObj.activeSelf)).rss.point.x);
			Client.PressMain();
		});
		Assert.Equal(151, Game.Instance.ClientRoleInfo.point.x);
		Assert.Equal(160, Game.Instance.ClientRoleInfo.point.y);
		Client.Settle();
		Assert.Equal(0, Game.ItemsMgr.ItemOwnCount(item));
		Assert.Equal(gold, Game.Instance.ClientRoleInfo.gold);
	}

	[Fact]
	public void BuildingWarshipsForGoldPutsThemInTheBarracks()
	{
		Client.LogIn();
		const int battleship = 1;
		int ships = Game.BarrackMgr.GetShipNumById(battleship);
		long gold = Game.Instance.ClientRoleInfo.gold;
		S2CTroopInfo delivered = null;
		S2CTroopInfo updated = null;
		Game.OnS2CDeliverShip onDeliver = s => delivered = s;
		Game.OnS2CBarracksTroopUpdate onUpdate = s => updated = s;
		Game.Instance.S2CDeliverShipEvent += onDeliver;
		Game.Instance.BarracksTroopUpdate += onUpdate;
		try
		{
			// SoldierOK's instant build: the last argument 1
			GameSendMsg.C2STroopBuild(battleship, 5, 1);
			Client.Pump(() => delivered != null && updated != null);
		}
		finally
		{
			Game.Instance.S2CDeliverShipEvent -= onDeliver;
			Game.Instance.BarracksTroopUpdate -= onUpdate;
		}
		Assert.Equal(5, delivered.count);
		Assert.Equal(ships + 5, Game.BarrackMgr.GetShipNumById(battleship));
		// ShipFactoryWarShipUnLock's price: the gold of the Ship row's time for 5 (oil and electricity are enough)
		int seconds = 5 * (int)ExlDataMgr.Ship.GetRowById(battleship).GetRowField(ExlField_Ship.MakeShipSpeed);
		Client.Settle();
		Assert.Equal(gold - ExlField_ItemInstantCost.GetCostGold(CostTypes.TIME, seconds), Game.Instance.ClientRoleInfo.gold);
	}

	[Fact]
	public void BuildingWarshipsInTheShipyardTakesTheirResourcesAndRunsItsQueue()
	{
		Client.LogIn();
		const int cruiser = 2;
		ExlRow row = ExlDataMgr.Ship.GetRowById(cruiser);
		long electric = Game.Instance.ClientRoleInfo.electric;
		int ships = System.Math.Max(0, Game.BarrackMgr.GetShipNumById(cruiser));
		PBQueueTimeInfo queue = null;
		// the cruisers' yard's make of a tenth of its slider: below GameConfig 104's base level the client runs its queue
		// itself, the yard's (11), which the server keeps to itself
		Assert.True(Game.ClientControlMgr.IsSelfControlByLv());
		Assert.DoesNotContain("Exception", Tapped<ShipFactoryUI>((int)BuildingType.CruiserShipFactory, yard =>
		{
			yard.ShipUnLockPanel.MakeShipSlider.value = 0.1f;
			yard.ShipUnLockPanel.SliderChangeValue();
			queue = StartQueue(yard.ShipUnLockPanel.OnClickMakeBtn, (int)QueueTimeType.QUEUE_CCSHIP);
			Assert.True(yard.QueueTimeBottom.gameObject.activeSelf);
		}));
		int count = int.Parse(queue.args.values[2]);
		Assert.Equal(count * (int)row.GetRowField(ExlField_Ship.MakeShipSpeed), queue.endTime - queue.beginTime);
		Assert.Equal(cruiser.ToString(), queue.args.values[1]);
		long cost = count * (int)row.GetRowField(ExlField_Ship.NeedEnergy);
		Client.Pump(() => Game.Instance.ClientRoleInfo.electric <= electric - cost + 20);
		Assert.InRange(Game.Instance.ClientRoleInfo.electric, electric - cost, electric - cost + 20);

		// the lab and the queues' research tab open while it runs (no research row of it)
		Assert.DoesNotContain("Exception", Tapped<StrengthenAcademyUI>((int)BuildingType.ImprovedLab, academy => { }));
		Client.Press(QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1].gameObject);
		Client.Pump(() => QueueTimeUI.Instance.isClick2);
		Client.Press(QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[1].gameObject);
		Assert.Single(Game.QueTimeMgr.QueueTimeList, q => q.type == (int)QueueTimeType.QUEUE_CCSHIP);
		// its free finish puts the ships in the barracks, and no row of it is left
		GameSendMsg.C2SQueueTimeSpeedUp((int)OperationalType.SU_FINISH, queue.type, queue.index, 0, "0", 1);
		Client.Pump(() => Game.BarrackMgr.GetShipNumById(cruiser) == ships + count);
		Assert.Null(Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_CCSHIP));
	}

	[Fact]
	public void TheBattleshipYardBuildsTheBatchChosenOnItsSlider()
	{
		Client.LogIn();
		PBQueueTimeInfo queue = null;
		// the slider spans the batch its BBShipyardUP level gives (boost 35): a tenth of it, then the build button
		long batch = Game.RoleBoostsBufferMgr.CommonBufferBoosts(35) / 10;
		Assert.True(batch > 1);
		Assert.DoesNotContain("Exception", Tapped<ShipFactoryUI>((int)BuildingType.BattleshipFactory, yard =>
		{
			yard.ShipUnLockPanel.MakeShipSlider.value = 0.1f;
			yard.ShipUnLockPanel.SliderChangeValue();
			queue = StartQueue(yard.ShipUnLockPanel.OnClickMakeBtn, (int)QueueTimeType.QUEUE_BBSHIP);
		}));
		Assert.Equal(batch.ToString(), queue.args.values[2]);
		// its free finish while the shipyard's tap shows the dockyard (which hears of the queue's end): the batch joins
		// the barracks
		int ships = Game.BarrackMgr.GetShipNumById(1);
		Assert.DoesNotContain("Exception", Tapped<DockyardUI>((int)BuildingType.shipyard, dockyard =>
		{
			GameSendMsg.C2SQueueTimeSpeedUp((int)OperationalType.SU_FINISH, queue.type, queue.index, 0, "0", 1);
			Client.Pump(() => Game.BarrackMgr.GetShipNumById(1) == ships + batch);
		}));
	}

	[Fact]
	public void UpgradingWarshipsMakesThemTheNextRankOfTheirClass()
	{
		Client.LogIn();
		// the ships in the barracks: those in no formation
		WorldJobsTests.GiveBack(0);
		// the stand-in's ranks: cruiser 2, then 5
		const int cruiser = 2;
		const int nextCruiser = 5;
		int ships = Game.BarrackMgr.GetShipNumById(cruiser);
		// -1: none of them yet
		int next = System.Math.Max(0, Game.BarrackMgr.GetShipNumById(nextCruiser));
		S2CTroopInfo delivered = null;
		Game.OnS2CDeliverShip onDeliver = s => delivered = s;
		Game.Instance.S2CDeliverShipEvent += onDeliver;
		try
		{
			GameSendMsg.C2SUpdateTroop(cruiser, 3, 1);
			Client.Pump(() => delivered != null);
		}
		finally
		{
			Game.Instance.S2CDeliverShipEvent -= onDeliver;
		}
		Assert.Equal(nextCruiser, delivered.id);
		Assert.Equal(ships - 3, Game.BarrackMgr.GetShipNumById(cruiser));
		Assert.Equal(next + 3, Game.BarrackMgr.GetShipNumById(nextCruiser));
		// the barracks' total (the stronghold's list, StrongholdListInfo) counts the new rank's ships too
		Assert.Equal(Game.BarrackMgr.BarrackInfo.Sum(t => t.count), Game.BarrackMgr.BarracksNum);

		// more ships than the barracks hold: refused
		GameSendMsg.C2SUpdateTroop(cruiser, ships, 1);
		Client.Settle();
		Assert.Equal(ships - 3, Game.BarrackMgr.GetShipNumById(cruiser));

		// in time (the upgrade view's make button, ShipFactoryWarShipUnLock.OnClickMakeBtn): the cruisers' yard's queue
		// (args: 3, ship, count), whose bar in the yard (its tap) names the ships in turn with its kind (SlotsType 11's
		// ShowInfo, "{0} x{1}")
		PBQueueTimeInfo queue = StartQueue(() => GameSendMsg.C2SUpdateTroop(cruiser, 3, 0), (int)QueueTimeType.QUEUE_CCSHIP);
		string kind = ExlField_SlotsType.GetSlotsShowType(queue.type).Split('&')[2];
		string named = null;
		Assert.DoesNotContain("Exception", Tapped<ShipFactoryUI>((int)BuildingType.CruiserShipFactory, yard =>
		{
			UILabel label = yard.QueueTimeBottom.labName;
			Client.Pump(() => label.text != kind);
			named = label.text;
		}));
		Assert.Equal(ExlDataMgr.GetTranslation(ExlDataMgr.Ship.GetRowById(cruiser).GetRowField(ExlField_Ship.ShipName).ToString()) + " x3", named);
		// its free finish makes them the next rank
		GameSendMsg.C2SQueueTimeSpeedUp((int)OperationalType.SU_FINISH, queue.type, queue.index, 0, "0", 1);
		Client.Pump(() => Game.BarrackMgr.GetShipNumById(nextCruiser) == next + 6);
		Assert.Equal(ships - 6, Game.BarrackMgr.GetShipNumById(cruiser));
	}

	[Fact]
	public void AnInstantUpgradeOfMoreShipsThanTheOilCoversCostsTheGoldItsViewShows()
	{
		Client.LogIn();
		WorldJobsTests.GiveBack(0);
		const int cruiser = 2;
		// a full batch of cruisers (boost 36) in the barracks, the gold for their upgrade, and oil for one ship's upgrade
		// only (the next rank's NeedOil less theirs), on the server and in the client as an oil update leaves them
		long batch = Game.RoleBoostsBufferMgr.CommonBufferBoosts(36);
		int ships = System.Math.Max(0, Game.BarrackMgr.GetShipNumById(cruiser));
		int next = System.Math.Max(0, Game.BarrackMgr.GetShipNumById(5));
		GMCommon.Execute("addu " + cruiser + " " + batch);
		GMCommon.Execute("addgold 100");
		Client.Pump(() => Game.BarrackMgr.GetShipNumById(cruiser) >= ships + batch);
		Client.Settle();
		ServerRole role = OnTheServer(Game.Instance.ClientRoleInfo.role_id);
		long oil = role.Info.oil;
		role.Info.oil = Game.Instance.ClientRoleInfo.oil = (int)ExlDataMgr.Ship.GetRowById(5).GetRowField(ExlField_Ship.NeedOil) - (int)ExlDataMgr.Ship.GetRowById(cruiser).GetRowField(ExlField_Ship.NeedOil);
		string price = null;
		long gold = 0;
		try
		{
			// the cruisers' yard's upgrade view at the whole batch, then its upgrade for gold (OnClickMakeNowBtn2)
			Assert.DoesNotContain("Exception", Tapped<ShipFactoryUI>((int)BuildingType.CruiserShipFactory, yard =>
			{
				for (int i = 0; i < 5 && yard.uiCenterOnChild.centeredObject.GetComponent<ShipFactoryList>().warShipId != cruiser; i++)
				{
					yard.OnClickLeftBtn();
				}
				yard.ShipUnLockPanel.OnClickUpgradeBtn(true);
				yard.ShipUnLockPanel.MakeShipSlider.value = 1f;
				yard.ShipUnLockPanel.SliderChangeValue();
				price = yard.ShipUnLockPanel.MakeNowNeedGoldLabel.text;
				gold = Game.Instance.ClientRoleInfo.gold;
				yard.ShipUnLockPanel.OnClickMakeNowBtn2(null);
				Client.Pump(() => Game.BarrackMgr.GetShipNumById(cruiser) <= ships);
				// the view back in its build mode (its cancel button), as the player leaves it
				yard.ShipUnLockPanel.OnClickCancelUpgrade();
			}));
			Client.Settle();
			Assert.Equal(price, GameCoinUtil.ToQianFenHaoString(gold - Game.Instance.ClientRoleInfo.gold));
		}
		finally
		{
			role.Info.oil = Game.Instance.ClientRoleInfo.oil = oil;
			// the upgraded ships dismissed, leaving the barracks' classes as they were
			GameSendMsg.C2STroopDestroy(5, (int)batch);
			Client.Pump(() => Game.BarrackMgr.GetShipNumById(5) <= next);
		}
	}

	[Fact]
	public void ALockedWarshipUnlocksByItsRowForTheGoldShownAndItsWeaponForThePartsShown()
	{
		Client.LogIn();
		// the rank 4 battleship (Ship 10) in the battleship shipyard, locked: its row names its Unlock row (NeedSkill)
		const int ship = 10;
		const int weapon = 4001;
		const int otherWeapon = 4002;
		int unlocked = 0;
		bool partsUpdated = false;
		Game.OnS2CUnlockOk handler = id => unlocked = id;
		Game.OnS2CWeaponDebris onParts = () => partsUpdated = true;
		Game.Instance.UnlockOK += handler;
		Game.Instance.OnS2CWeaponDebrisEvent += onParts;
		string log;
		try
		{
			log = Tapped<ShipFactoryUI>((int)BuildingType.BattleshipFactory, yard =>
			{
				ShipFactoryList row = yard.uiCenterOnChild.centeredObject.GetComponent<ShipFactoryList>();
				for (int i = 0; i < 5 && row.warShipId != ship; i++)
				{
					yard.OnClickRightBtn();
					row = yard.uiCenterOnChild.centeredObject.GetComponent<ShipFactoryList>();
				}
				Assert.Equal(ExlDataMgr.Ship.GetRowById(ship).GetRowField(ExlField_Ship.NeedSkill), row.curShipUnlockId);
				Assert.True(yard.ShipLockPanel.gameObject.activeSelf);
				// ShipFactoryWarShipLock.OnClickUnlockNowBtn2: at once for the gold it shows (oil and electricity are enough)
				long gold = Game.Instance.ClientRoleInfo.gold;
				string price = yard.ShipLockPanel.UnlockNowNeedGoldLab.text;
				yard.ShipLockPanel.OnClickUnlockNowBtn2(null);
				Client.Pump(() => unlocked == row.curShipUnlockId && yard.ShipUnLockPanel.gameObject.activeSelf);
				Client.Settle();
				Assert.Equal(price, GameCoinUtil.ToQianFenHaoString(gold - Game.Instance.ClientRoleInfo.gold));

				// its row's weapon slots (Ship's WeaponID): the detail of the first shows its Unlock row; its activation
				// takes the parts it shows (Necessary3ID, Necessary3_Lv); the second's, with none of its parts, is refused
				ExlRow parts = ExlDataMgr.Unlock.GetRowById(weapon);
				int part = int.Parse(parts.GetRowField(ExlField_Unlock.Necessary3ID).ToString());
				int owned = Game.BarrackMgr.ItemOwnCount(part);
				row.Weapons[2].GetComponent<WarshipWeapon>().OnClick();
				WarShipWeaponDetail detail = UnityEngine.Object.FindObjectOfType<WarShipWeaponDetail>();
				Assert.False(detail.ActiveBtn.isEnabled);
				detail.ClickActive();
				Client.Settle();
				WorldUIMain.Instance.CloseWindowsBase(null);
				row.Weapons[1].GetComponent<WarshipWeapon>().OnClick();
				Assert.Equal(ExlDataMgr.GetTranslation(parts.GetRowField(ExlField_Unlock.UnlockName).ToString()), detail.NameTitleLabel.text);
				Assert.True(detail.ActiveBtn.isEnabled);
				detail.ClickActive();
				Client.Pump(() => unlocked == weapon && partsUpdated);
				Assert.Equal(owned - int.Parse(parts.GetRowField(ExlField_Unlock.Necessary3_Lv).ToString()), Game.BarrackMgr.ItemOwnCount(part));
			});
		}
		finally
		{
			Game.Instance.UnlockOK -= handler;
			Game.Instance.OnS2CWeaponDebrisEvent -= onParts;
		}
		Assert.DoesNotContain("Exception", log);
		Assert.Contains(weapon, Game.WarshipAcademyMgr.UnlockShipWeaponList);
		Assert.DoesNotContain(otherWeapon, Game.WarshipAcademyMgr.UnlockShipWeaponList);
	}

	[Fact]
	public void ResearchingAtOnceRaisesTheSkillsLevel()
	{
		Client.LogIn();
		const int skill = 301;
		int level = Game.AcademyMgr.GetLevel(skill);
		ExlRow next = Rows(ExlDataMgr.Skill).First(r => (int)r.GetRowField(ExlField_Skill.SkillID) == skill && (int)r.GetRowField(ExlField_Skill.Skill_Lv) == level + 1);
		ExlRow now = Rows(ExlDataMgr.Skill).FirstOrDefault(r => (int)r.GetRowField(ExlField_Skill.SkillID) == skill && (int)r.GetRowField(ExlField_Skill.Skill_Lv) == level);
		int time = (int)next.GetRowField(ExlField_Skill.OriginalTime);
		int boostId = (int)next.GetRowField(ExlField_Skill.BonusID);
		int gain = (int)next.GetRowField(ExlField_Skill.BonusNum) - (now == null ? 0 : (int)now.GetRowField(ExlField_Skill.BonusNum));
		int boost = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(boostId);
		long gold = Game.Instance.ClientRoleInfo.gold;
		int researched = 0;
		Game.OnS2CAcademySkillUpdate handler = id => researched = id;
		Game.Instance.AcademySkillUpdate += handler;
		try
		{
			// the academy's war skill 301: its research window names the boost the next level raises and by how much,
			// and its research-at-once button
			Assert.DoesNotContain("Exception", Tapped<StrengthenAcademyUI>((int)BuildingType.ImprovedLab, academy =>
			{
				academy.ClickWarSkill();
				Client.Pump(() => academy.GetComponentsInChildren<StrengthenSkillList>().Any(row => row.SkillId == skill));
				academy.GetComponentsInChildren<StrengthenSkillList>().First(row => row.SkillId == skill).SendMessage("OnClick");
				StrengthenOneSkill window = Object.FindObjectOfType<StrengthenOneSkill>();
				Assert.Equal("Fleet health", window.GetAddOnLabel.text);
				Assert.True(gain > 0);
				Assert.Equal("+" + gain / 100.0f + "%", window.GetAddOn.text);
				window.ClickImmediatelyBtn();
			}));
			Client.Pump(() => researched != 0);
			// the role's boosts come after the skill
			Client.Pump(() => Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(boostId) == boost + gain);
		}
		finally
		{
			Game.Instance.AcademySkillUpdate -= handler;
		}
		Assert.Equal(skill, researched);
		Assert.Equal(level + 1, Game.AcademyMgr.GetLevel(skill));
		// the role's boost (the role screen's boost tab, RoleAttrbuteList) rises by the level's bonus
		Assert.Equal(boost + gain, Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(boostId));
		// StrengthenOneSkill.SetNeedGold: the gold of the level's time (oil and electricity are enough)
		Assert.Equal(gold - ExlField_ItemInstantCost.GetCostGold(CostTypes.TIME, time), Game.Instance.ClientRoleInfo.gold);
		// the window, kept, opened on 301 and then on a level-0 skill (302, which no other test raises) shows no bonus now
		Assert.DoesNotContain("Exception", Tapped<StrengthenAcademyUI>((int)BuildingType.ImprovedLab, academy =>
		{
			academy.ClickWarSkill();
			Client.Pump(() => academy.GetComponentsInChildren<StrengthenSkillList>().Any(row => row.SkillId == skill));
			academy.GetComponentsInChildren<StrengthenSkillList>().First(row => row.SkillId == skill).SendMessage("OnClick");
			StrengthenOneSkill window = Object.FindObjectOfType<StrengthenOneSkill>();
			Client.Opened();
			window.Close();
			academy.GetComponentsInChildren<StrengthenSkillList>().First(row => Game.AcademyMgr.GetLevel(row.SkillId) == 0).SendMessage("OnClick");
			Assert.Same(window, Object.FindObjectOfType<StrengthenOneSkill>());
			Assert.Equal(ExlDataMgr.GetText(1620) + " 0%", window.ThisRank.text);
		}));
		// a login again (to the other server and back) keeps the level: the login-time lists hold the skills researched
		AccountJobsTests.OnTheOtherServer(() => { });
		Assert.Equal(level + 1, Game.AcademyMgr.GetLevel(skill));
	}

	static List<ExlRow> Rows(ExlData data)
	{
		List<ExlRow> rows = new List<ExlRow>();
		for (int i = 0; i < data.GetRowCount(); i++)
		{
			rows.Add(data.GetRowByIndex(i));
		}
		return rows;
	}

	[Fact]
	public void ResearchingWhileTheResearchQueueIsBusyIsRefused()
	{
		Client.LogIn();
		PBQueueTimeInfo queue = StartQueue(() => GameSendMsg.C2SSkillUp(0, 303), (int)QueueTimeType.QUEUE_SCIENCE);
		try
		{
			// the academy's war skill 301 (its tab and its row's tap): its research window opens, its first row the running
			// research (text 1611) and the others the next level's costs, its research button off
			ExlRow next = Rows(ExlDataMgr.Skill).First(r => (int)r.GetRowField(ExlField_Skill.SkillID) == 301 && (int)r.GetRowField(ExlField_Skill.Skill_Lv) == Game.AcademyMgr.GetLevel(301) + 1);
			Assert.DoesNotContain("Exception", Tapped<StrengthenAcademyUI>((int)BuildingType.ImprovedLab, academy =>
			{
				academy.ClickWarSkill();
				Client.Pump(() => academy.GetComponentsInChildren<StrengthenSkillList>().Any(row => row.SkillId == 301));
				academy.GetComponentsInChildren<StrengthenSkillList>().First(row => row.SkillId == 301).SendMessage("OnClick");
				StrengthenOneSkill window = Object.FindObjectOfType<StrengthenOneSkill>();
				string[] shown = window.Need.Where(row => row.gameObject.activeSelf).Select(row => row.nameLabel.text).ToArray();
				Assert.Equal(ExlDataMgr.GetText(1611), shown[0]);
				Assert.Contains(GameCoinUtil.ToQianFenHaoString(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.ToQianFenHaoString((int)next.GetRowField(ExlField_Skill.NeedOil)), shown);
				Assert.Contains(GameCoinUtil.ToQianFenHaoString(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.ToQianFenHaoString((int)next.GetRowField(ExlField_Skill.NeedEnergy)), shown);
				Assert.False(window.ResearchBtn.isEnabled);
				// its research button
				window.ClickResearch();
			}));
			Assert.Same(queue, Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_SCIENCE));
			Assert.Equal("303", queue.args.values[0]);
		}
		finally
		{
			CancelQueue(queue);
		}
	}

	[Fact]
	public void TheResearchWindowBuildsItsRowsAnewWhenTheResearchQueueEnds()
	{
		Client.LogIn();
		PBQueueTimeInfo queue = StartQueue(() => GameSendMsg.C2SSkillUp(0, 303), (int)QueueTimeType.QUEUE_SCIENCE);
		ExlRow next = Rows(ExlDataMgr.Skill).First(r => (int)r.GetRowField(ExlField_Skill.SkillID) == 301 && (int)r.GetRowField(ExlField_Skill.Skill_Lv) == Game.AcademyMgr.GetLevel(301) + 1);
		bool ended = false;
		try
		{
			// war skill 301's research window, opened while 303 is researched, shows the running research first (text 1611);
			// the research's end (its cancel, StrengthenOneSkill.OnQueueTimeFinish) builds its rows anew: no running
			// research, each row once
			Assert.DoesNotContain("Exception", Tapped<StrengthenAcademyUI>((int)BuildingType.ImprovedLab, academy =>
			{
				academy.ClickWarSkill();
				Client.Pump(() => academy.GetComponentsInChildren<StrengthenSkillList>().Any(row => row.SkillId == 301));
				academy.GetComponentsInChildren<StrengthenSkillList>().First(row => row.SkillId == 301).SendMessage("OnClick");
				StrengthenOneSkill window = Object.FindObjectOfType<StrengthenOneSkill>();
				Assert.Equal(ExlDataMgr.GetText(1611), window.Need.First(row => row.gameObject.activeSelf).nameLabel.text);
				CancelQueue(queue);
				ended = true;
				string[] shown = window.Need.Where(row => row.gameObject.activeSelf).Select(row => row.nameLabel.text).ToArray();
				Assert.DoesNotContain(ExlDataMgr.GetText(1611), shown);
				// the next level's building and skill rows (JudgeLevel), then its electricity, oil and uranium (JudgeRes)
				int needs = new[] { ExlField_Skill.Necessary1Type, ExlField_Skill.Necessary2Type, ExlField_Skill.Necessary3Type }.Count(t => (int)next.GetRowField(t) == 1 || (int)next.GetRowField(t) == 2);
				Assert.Equal(needs + 3, shown.Length);
				Assert.Equal(GameCoinUtil.ToQianFenHaoString(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.ToQianFenHaoString((int)next.GetRowField(ExlField_Skill.NeedUranium)), shown[needs + 2]);
			}));
		}
		finally
		{
			if (!ended)
			{
				CancelQueue(queue);
			}
		}
	}

	[Fact]
	public void RepairingDamagedShipsTakesThemOffTheDamagedListIntoTheRepairQueue()
	{
		Client.LogIn();
		// a fleet of 4 destroyers (formation 13) sent against the Partner's city (its 40 ships and more) is
		// sunk in the fight: half of them are damaged and on the dock's list, the rest lost, none come home
		const int destroyer = 3;
		PBRss partner = WorldJobsTests.FindAround().rsses.Find(r => r.type == (int)PBResType.RES_CITY && r.roleName == GameServerStandIn.ServerWorld.PartnerName);
		WorldJobsTests.GiveBack(0);
		int destroyers = Game.BarrackMgr.GetShipNumById(destroyer);
		int wounded = Game.HospitalMgr.GetCountByShipId(destroyer);
		C2SFormationWarshipArrange fleet = new C2SFormationWarshipArrange();
		fleet.gridId = 4;
		fleet.warshipId = destroyer;
		fleet.num = 4;
		List<C2SFormationWarshipArrange> grids = new List<C2SFormationWarshipArrange> { fleet };
		// the formation's other grids (another fleet sent with it) are emptied
		S2CWarShipFormation before = Game.DockMgr.WarShipFormation.Find(f => f.formationId == 13);
		foreach (S2CGridWarShip grid in before != null ? before.ship : new List<S2CGridWarShip>())
		{
			if (grid.gridId != fleet.gridId)
			{
				grids.Add(new C2SFormationWarshipArrange { gridId = grid.gridId, warshipId = grid.warShipId, num = 0 });
			}
		}
		GameSendMsg.C2SForMationWarShip(13, grids);
		Client.Pump(() => Game.DockMgr.WarShipFormation.Exists(f => f.formationId == 13));
		WorldUnit city = World.TransformLandToUnit(partner.point.x, partner.point.y);
		PBMarchInfo march = WorldJobsTests.March(() => GameSendMsg.C2SMarch(WorldMarchEnum.AttackCity, city.x, city.y, -1, -1, 13, 0));
		Assert.Equal(destroyers - 4, Game.BarrackMgr.GetShipNumById(destroyer));
		PBMarchInfo home = WorldJobsTests.Until(march.marchId, (int)MarchState.MILITARY_STATE_RETREAT_FINISH);
		Assert.Equal(0, home.troop[0].value);
		Assert.Equal(wounded + 2, Game.HospitalMgr.GetCountByShipId(destroyer));
		Assert.Equal(destroyers - 4, Game.BarrackMgr.GetShipNumById(destroyer));
		Assert.Equal(0, Game.DockMgr.WarShipFormation.Find(f => f.formationId == 13).ship.Find(g => g.gridId == 4).num);

		Assert.NotEmpty(Game.HospitalMgr.WoundTroopInfo);
		S2CTroopInfo damaged = Game.HospitalMgr.WoundTroopInfo[0];
		int shipId = damaged.id;
		int count = damaged.count;
		C2SCureTroop repair = new C2SCureTroop();
		repair.id = shipId;
		repair.count = 1;
		bool listed = false;
		Game.S2CWoundDelegate handler = () => listed = true;
		Game.Instance.S2CWoundEvt += handler;
		PBQueueTimeInfo queue;
		try
		{
			// DockUI.OnRepairBtn
			queue = StartQueue(() => GameSendMsg.C2SHeal((int)HealType.STANDARD, new List<C2SCureTroop> { repair }), (int)QueueTimeType.QUEUE_HEALING);
			Client.Pump(() => listed);
		}
		finally
		{
			Game.Instance.S2CWoundEvt -= handler;
		}
		Assert.Equal(count - 1, Game.HospitalMgr.GetCountByShipId(shipId));
		Assert.True(Game.QueTimeMgr.CheckHealingQueue());

		// the repaired ship joins the barracks when the queue ends, on its own at its time (Ship HealTime)
		Assert.Equal((int)ExlDataMgr.Ship.GetRowById(shipId).GetRowField(ExlField_Ship.HealTime), queue.endTime - queue.beginTime);
		int ships = Game.BarrackMgr.GetShipNumById(shipId);
		bool finished = false;
		Game.OnQueueTimeFinish onFinish = t => finished |= t == QueueTimeType.QUEUE_HEALING;
		Game.Instance.QueueTimeFinish += onFinish;
		try
		{
			Client.Pump(() => finished);
		}
		finally
		{
			Game.Instance.QueueTimeFinish -= onFinish;
		}
		Assert.Equal(ships + 1, Game.BarrackMgr.GetShipNumById(shipId));

		// a damaged ship dismissed leaves the damaged list
		int dismissed = Game.HospitalMgr.WoundTroopInfo.Find(t => t.count > 0).id;
		count = Game.HospitalMgr.GetCountByShipId(dismissed);
		listed = false;
		Game.Instance.S2CWoundEvt += handler;
		try
		{
			GameSendMsg.C2SWoundDestroy(dismissed, 1);
			Client.Pump(() => listed);
		}
		finally
		{
			Game.Instance.S2CWoundEvt -= handler;
		}
		Assert.Equal(count - 1, Game.HospitalMgr.GetCountByShipId(dismissed));

		// the dock's select-all and instant repair (DockUI): its confirmation shows the gold of what the stock lacks, which
		// is what it takes, and the damaged ships join the barracks at once
		DockUI dock = (DockUI)WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Dock/DockUI", 0);
		dock.Init(Game.CityMgr.BuildingInfoWithType(BuildingType.Dock)[0]);
		dock.ClickSelectAll();
		ships = Game.BarrackMgr.GetShipNumById(shipId) + Game.HospitalMgr.GetCountByShipId(shipId);
		long gold = Game.Instance.ClientRoleInfo.gold;
		string shown = dock.GoldSpend.text;
		dock.OnInstanceRepairBtn();
		LoginTests.MessageBox(string.Format(ExlDataMgr.GetText(222), shown)).m_OkBtn.SendMessage("OnClick");
		Client.Pump(() => Game.HospitalMgr.WoundNum == 0 && Game.BarrackMgr.GetShipNumById(shipId) == ships);
		WorldUIMain.Instance.CloseLastUIPanel();
		Client.Settle();
		Assert.Equal(gold - int.Parse(shown, System.Globalization.NumberStyles.AllowThousands), Game.Instance.ClientRoleInfo.gold);
	}

	/// <summary>
	/// Opens a formation's screen as its row in the dock does (DockFormationlist.OpenFormationInfo), once it has centred
	/// its carrier (DockFormationInfo.InitPosition), which sets the auto button.
	/// </summary>
	static DockFormationInfo FormationScreen(int formationId)
	{
		S2CWarShipFormation formation = Game.DockMgr.WarShipFormation.Find(f => f.formationId == formationId);
		DockFormationInfo screen = (DockFormationInfo)WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockFormationInfo");
		screen.InitFormationInfo(formation, formationId, false, false, Game.DockMgr.WarShipFormation.IndexOf(formation) + 1);
		Client.Pump(() => !screen.IsInvoking("InitPosition"));
		return screen;
	}

	/// <summary>Presses a formation's screen's auto button, which the server answers with the formation filled.</summary>
	internal static DockFormationInfo AutoAdd(int formationId)
	{
		DockFormationInfo screen = FormationScreen(formationId);
		Assert.True(screen.AutoBtn.isEnabled);
		WorldJobsTests.Formation(formationId, screen.ClickAutoAdd);
		return screen;
	}

	/// <summary>
	/// The second fleet: formation 2 (which its cut makes) takes a carrier once, an idle one of the player's or else one
	/// claimed, through its screen's carrier picker (DockFormationInfo.ClickCV, DockSelectAC's OK).
	/// </summary>
	internal static void SecondFleet()
	{
		WorldJobsTests.Formation(2, () => GameSendMsg.C2SAutoCutFormation(2));
		if (Game.DockMgr.WarShipFormation.Find(f => f.formationId == 2).airCraft > 0)
		{
			return;
		}
		S2CAirCraftCarrier idle = Game.CVMgr.CVInfoList.Find(cv => cv.formationId == 0) ?? CarriersJobsTests.NewCarrier(() => GameSendMsg.C2SGetCV(CarriersJobsTests.Carrier), CarriersJobsTests.Carrier);
		FormationScreen(2).ClickCV();
		CarriersJobsTests.PickerOn(idle).ClickOKBtn();
		Client.Pump(() => Game.DockMgr.WarShipFormation.Find(f => f.formationId == 2).state == WarshipFormationState.WFS_READY && idle.formationId == 2);
		WorldUIMain.Instance.CloseAllUIPanel();
	}

	[Fact]
	public void TwoFleetsFilledByTheirAutoButtonsArrangingShipsAndTogglingAFormationUpdateTheDocksFormations()
	{
		Client.LogIn();
		// the formations at home give back their ships, the second's cut as its auto button's second press does; it
		// takes a carrier from its screen's picker
		WorldJobsTests.GiveBack(0);
		SecondFleet();
		// the new role's first formation holds its carrier, whose Command is the room of each grid
		S2CAirCraftCarrier carrier = Game.CVMgr.CVInfoList.Find(cv => cv.produceId == Game.DockMgr.WarShipFormation.Find(f => f.formationId == 1).airCraft);
		int room = ExlField_CVData.GetCommandRealValue(carrier.infoId, carrier.level);
		int idle = Game.BarrackMgr.BarrackInfo.Sum(t => t.count);
		DockFormationInfo screen = AutoAdd(1);
		S2CWarShipFormation first = Game.DockMgr.WarShipFormation.Find(f => f.formationId == 1);
		int ships = first.ship.Sum(g => g.num);
		Assert.All(first.ship, g => Assert.InRange(g.num, 0, room));
		Assert.True(ships > 0);
		// the alert formation's count adds its standby (green) and garrison (blue) ships to its own
		Assert.Matches("^" + ships + @"(\+\d+)*/" + room * 6, Regex.Replace(screen.FormationNum.text, @"\[[0-9A-F]{6}\]|\[-\]", ""));
		Assert.Equal(ExlField_CVData.GetSpeedRealValue(carrier.infoId, carrier.level) + " " + ExlDataMgr.GetText(4901), screen.SpeedNum.text);
		int load = ExlField_CVData.GetLoadRealValue(carrier.infoId, carrier.level) + first.ship.Sum(g => g.num * ExlField_Ship.GetShipLoad(g.warShipId));
		Assert.Equal(load + " " + ExlDataMgr.GetText(4900), screen.LoadNum.text);
		WorldUIMain.Instance.CloseWindowsBase();
		// the second takes the idle ships the first left
		AutoAdd(2);
		WorldUIMain.Instance.CloseWindowsBase();
		S2CWarShipFormation second = Game.DockMgr.WarShipFormation.Find(f => f.formationId == 2);
		Assert.True(second.ship.Sum(g => g.num) > 0);
		// the barracks hold the ships in no formation
		Assert.Equal(idle - ships - second.ship.Sum(g => g.num), Game.BarrackMgr.BarrackInfo.Sum(t => t.count));

		const int formationId = 1;
		S2CWarShipFormation arranged = null;
		Game.OnS2COneFormation handler = f => arranged = f;
		Game.Instance.OneFormation += handler;
		try
		{
			// DockFormationInfo.ClickAutoAdd's cut: the formation starts empty whatever other tests put in it
			GameSendMsg.C2SAutoCutFormation(formationId);
			Client.Pump(() => arranged != null);
			arranged = null;
			// DockFormationInfo.ChangeShipInPrepareFormation: the edited grids
			C2SFormationWarshipArrange grid = new C2SFormationWarshipArrange();
			grid.gridId = 4;
			grid.warshipId = 1;
			grid.num = 4;
			GameSendMsg.C2SForMationWarShip(formationId, new List<C2SFormationWarshipArrange> { grid });
			Client.Pump(() => arranged != null);
		}
		finally
		{
			Game.Instance.OneFormation -= handler;
		}
		S2CWarShipFormation formation = Game.DockMgr.WarShipFormation.Find(f => f.formationId == formationId);
		Assert.Equal(4, formation.ship.Find(s => s.gridId == 4).num);
		Assert.Equal(1, formation.ship.Find(s => s.gridId == 4).warShipId);

		// more battleships than the barracks hold: refused, the formation stays
		C2SFormationWarshipArrange tooMany = new C2SFormationWarshipArrange();
		tooMany.gridId = 5;
		tooMany.warshipId = 1;
		tooMany.num = Game.BarrackMgr.GetShipNumById(1) + 1;
		GameSendMsg.C2SForMationWarShip(formationId, new List<C2SFormationWarshipArrange> { tooMany });
		Client.Settle();
		formation = Game.DockMgr.WarShipFormation.Find(f => f.formationId == formationId);
		Assert.Equal(0, formation.ship.Find(s => s.gridId == 5).num);

		int state = formation.state;
		PBIntKeyValue changed = null;
		Game.OnS2COneFormationState onState = s => changed = s;
		Game.Instance.OneFormationState += onState;
		try
		{
			GameSendMsg.C2SChangFormationState(formationId);
			Client.Pump(() => changed != null);
		}
		finally
		{
			Game.Instance.OneFormationState -= onState;
		}
		Assert.NotEqual(state, Game.DockMgr.WarShipFormation.Find(f => f.formationId == formationId).state);
	}

	[Fact]
	public void ANewRoleIsInItsFirstPeaceTime()
	{
		Client.LogIn();
		int peace = -1;
		Game.OnS2CIsFristPeaceTime handler = value => peace = value;
		Game.Instance.IsFristPeaceTime += handler;
		try
		{
			GameSendMsg.C2SIsFristPeaceTime();
			Client.Pump(() => peace >= 0);
		}
		finally
		{
			Game.Instance.IsFristPeaceTime -= handler;
		}
		// GameConfig row 79: Arg1 days of peace, and a dock below Arg2's level
		Assert.True(Game.CityMgr.BuildLevel(BuildingType.Dock) < int.Parse(ExlField_GameConfig.GetArg2(79).ToString()));
		Assert.Equal(1, peace);
	}

	[Fact]
	public void TheFleetCardOpensTheOverviewOfThePlayersCarriersAndShips()
	{
		Client.LogIn();
		// the welcome tutorial holds the fleet card shut while it shows (UIGuideMgr.ISGuideforExit): as after it
		UIGuideMgr guide = UIGuideMgr.Instance;
		bool guiding = UIGuideMgr.gettype();
		GameObject[] shown = new[] { guide.Box, guide.Box2, guide.GuideMM }.Where(g => g != null && g.activeSelf).ToArray();
		guide.settype(false);
		foreach (GameObject g in shown)
		{
			g.SetActive(false);
		}
		try
		{
			CityMainManager.Instance.BuildingList[(int)BuildingType.FleetCard].SendMessage("OnBuildingClicked");
			FleetCardMain overview = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<FleetCardMain>();
			// a row for each carrier (the new role's first, and those bought), and one for each class of ship the player has (the new
			// role's battleships, cruisers and destroyers)
			Assert.Equal(Game.CVMgr.CVInfoList.Count.ToString(), overview.CvAllCount.text);
			Assert.Equal(Game.CVMgr.CVInfoList.Count, overview.Grid.GetComponentsInChildren<FleetCradCvItem>().Length);
			Assert.Equal(Game.FleetCardMgr.GetAllShipsCount().ToString(), overview.ShipsAllCount.text);
			Assert.Equal(3, overview.Grid.GetComponentsInChildren<FleetCardShipItem>().Length);
			// the repair count: the damaged ships the dock's level keeps (its DockUP row's boost 49)
			ExlField_BuildingUpgradeCommon.Init("DockUP");
			Assert.Equal(ExlDataMgr.GetDataByName("DockUP").GetRowById(Game.CityMgr.BuildLevel(BuildingType.Dock)).GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_1).ToString(), overview.RepairAllCount.text);
			overview.CloseWindow();
		}
		finally
		{
			guide.settype(guiding);
			foreach (GameObject g in shown)
			{
				g.SetActive(true);
			}
		}
	}

	[Fact]
	public void TheDocksSecondFormationIsLockedUntilTheDockLevelThatGivesItAndThenOpens()
	{
		Client.LogIn();
		// a new role (this one's fleets make formations on their first use): its dock at level 1 gives one formation, and
		// level 2 two (DockUP's boost 55)
		AccountJobsTests.OnTheOtherServer(() =>
		{
			// the dock as its building's tap opens it
			DockUI dock = (DockUI)WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Dock/DockUI");
			dock.Init(CityMainManager.Instance.BuildingList[(int)BuildingType.Dock].BuildingInfo);
			Client.Settle();
			DockFormationlist row = dock.FormationParent.GetComponentsInChildren<DockFormationlist>()[1];
			Assert.True(row.Suo.activeSelf);
			Assert.Equal(string.Format(ExlDataMgr.GetText(2152), 2), row.Suo.GetComponentInChildren<UILabel>().text);
			// the dock's level 2 (the GM console's buildlevel, as its upgrade's end gives it) while it is open on its formations
			GMCommon.Execute("buildlevel " + (int)BuildingType.Dock + " 2");
			Client.Pump(() => Game.DockMgr.WarShipFormation.Count == 2);
			Assert.False(row.Suo.activeSelf);
			row.OpenDetail();
			Assert.Equal(2, Object.FindObjectOfType<DockFormationInfo>().FormationID);
			WorldUIMain.Instance.CloseAllUIPanel();
		});
	}

	[Fact]
	public void TheDefencePostureTogglesAreWhatTheServerKeeps()
	{
		Client.LogIn();
		bool allOut = false;
		bool autoDefence = false;
		Game.OnS2CGetGoAllOut onAllOut = () => allOut = true;
		Game.OnS2CGetAutoDefence onAutoDefence = () => autoDefence = true;
		Game.Instance.GetGoAllOut += onAllOut;
		Game.Instance.GetAutoDefence += onAutoDefence;
		try
		{
			// DockAlertLayOut's two toggles
			int allOutState = Game.DockMgr.GetGoAllOut() ? 0 : 1;
			int autoState = Game.DockMgr.GetAutoDrfence() ? 0 : 1;
			GameSendMsg.C2SGoAllOutState(allOutState);
			GameSendMsg.C2SAutoDefenceState(autoState);
			Client.Pump(() => allOut && autoDefence);
			Assert.Equal(allOutState == 1, Game.DockMgr.GetGoAllOut());
			Assert.Equal(autoState == 1, Game.DockMgr.GetAutoDrfence());

			// neither off (0) nor on (1): refused, the posture stays
			allOut = false;
			autoDefence = false;
			GameSendMsg.C2SGoAllOutState(7);
			GameSendMsg.C2SAutoDefenceState(7);
			Client.Settle();
			Assert.False(allOut || autoDefence);
			Assert.Equal(allOutState == 1, Game.DockMgr.GetGoAllOut());
		}
		finally
		{
			Game.Instance.GetGoAllOut -= onAllOut;
			Game.Instance.GetAutoDefence -= onAutoDefence;
		}
	}

	[Fact]
	public void TappingTheShipyardOrTheBarracksOpensTheDockyardWithTheBarracksShipsAndTheirUpkeep()
	{
		Client.LogIn();
		// the barracks hold the ships in no formation: 3 battleships arranged in a formation leave them
		WorldJobsTests.GiveBack(0);
		int battleships = Game.BarrackMgr.GetShipNumById(1);
		WorldJobsTests.Formation(17, () => GameSendMsg.C2SForMationWarShip(17, new List<C2SFormationWarshipArrange> { new C2SFormationWarshipArrange { gridId = 4, warshipId = 1, num = 3 } }));
		foreach (BuildingType building in new[] { BuildingType.shipyard, BuildingType.Barracks })
		{
			string[] shown = null;
			Assert.DoesNotContain("Exception", Tapped<DockyardUI>((int)building, dockyard => shown = dockyard.InfoPanel.GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray()));
			// the info panel: a row for each class the barracks hold, with its count and its Troop row's upkeep
			ExlRow troop = ExlDataMgr.Troop.GetRowById(1);
			Assert.Contains(troop.GetRowField(ExlField_Troop.TroopName) + ":(" + GameCoinUtil.ToQianFenHaoString(battleships - 3) + ")", shown);
			Assert.Contains(GameCoinUtil.ToQianFenHaoString((battleships - 3) * (int)troop.GetRowField(ExlField_Troop.Upkeep)), shown);
		}
	}

	[Fact]
	public void TappingTheWarshipLabListsEachClasssWarshipsAndBarsTheCentredOne()
	{
		Client.LogIn();
		string log = Tapped<WarshipAcademyUI>((int)BuildingType.WarshipLab, lab =>
		{
			// the bars follow the list's centred row from half a second on
			System.DateTime end = System.DateTime.UtcNow.AddSeconds(0.8);
			Client.Pump(() => System.DateTime.UtcNow > end);
			// the battleships' tab: Unlock's battleships (4, 7, 10, 13), the first centred, its ship's (Ship row 4) attack on the bars
			WarshipSkillList[] battleships = lab.BattleshipParent.GetComponentsInChildren<WarshipSkillList>();
			ExlRow first = ExlDataMgr.Unlock.GetRowById(4);
			Assert.Equal(4, battleships.Length);
			Assert.Equal(ExlDataMgr.GetTranslation(first.GetRowField(ExlField_Unlock.UnlockName).ToString()), battleships[0].WarshipName.text);
			Assert.Equal(ExlDataMgr.Ship.GetRowById(4).GetRowField(ExlField_Ship.Attack).ToString(), lab.AttackNum.text);
			// its detail (WarshipSkillList.OnClick) shows its Unlock row, and its activation unlocks that row
			int unlocked = 0;
			Game.OnS2CUnlockOk handler = id => unlocked = id;
			Game.Instance.UnlockOK += handler;
			try
			{
				battleships[0].OnClick();
				WarShipWeaponDetail detail = UnityEngine.Object.FindObjectOfType<WarShipWeaponDetail>();
				Assert.Equal(battleships[0].WarshipName.text, detail.NameTitleLabel.text);
				Assert.Equal(ExlDataMgr.GetTranslation(first.GetRowField(ExlField_Unlock.UnlockTip).ToString()), detail.WeaponDesLabel.text);
				detail.ClickActive();
				Client.Pump(() => unlocked == 4);
			}
			finally
			{
				Game.Instance.UnlockOK -= handler;
			}
			Assert.False(battleships[0].Suo.activeSelf);
			lab.ClickCruiserBtn();
			lab.ClickDestroyerBtn();
			Assert.Equal(4, lab.DestroyerParent.GetComponentsInChildren<WarshipSkillList>().Length);
			lab.ClickUpGradeBtn();
		});
		Assert.DoesNotContain("Exception", log);
	}

	/// <summary>Taps a city building (CityBuildingMgr.OnBuildingClicked), does what press does on its screen, and
	/// gives what the game logged to Console.Error meanwhile (the exceptions of Awake, Update, Invoke).</summary>
	internal static string Tapped<T>(int type, System.Action<T> press) where T : ComponentBase
	{
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.IO.TextWriter console = System.Console.Error;
		System.Console.SetError(log);
		try
		{
			CityMainManager.Instance.BuildingList[type].SendMessage("OnBuildingClicked");
			// its opening, and the screen's own timers (as the yard's centring), over, as before a player's tap
			Client.Opened();
			Client.Pump(() => !WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<T>().IsInvoking());
			press(WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<T>());
			Client.Settle();
		}
		finally
		{
			System.Console.SetError(console);
			WorldUIMain.Instance.CloseAllUIPanel();
		}
		return log.ToString();
	}

	[Fact]
	public void TheStorehousesScreenShowsTheResourcesItsLevelsProtect()
	{
		Client.LogIn();
		string shown = null;
		string log = Tapped<StoreHouseUI>(Storehouse, screen =>
		{
			screen.SendMessage("ClickStore");
			shown = screen.ResourceNum[0].text;
			screen.SendMessage("ClickUpgrade");
		});
		Assert.DoesNotContain("Exception", log);
		// boost 53 as the server sums it: StorehouseUP's Num_1 at the level of each of the two storehouses
		ExlField_BuildingUpgradeCommon.Init("StorehouseUP");
		int protect = Game.CityMgr.MainCityInfo.building_info.Where(b => b.type == Storehouse || b.type == (int)BuildingType.Storehouse1)
			.Sum(b => (int)ExlDataMgr.StoreHouseUP.GetRowById(b.level).GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_1));
		Assert.Equal(GameCoinUtil.ToQianFenHaoString(protect), shown);
	}

	[Fact]
	public void TheOilRigsScreenShowsWhatItMakesAnHour()
	{
		Client.LogIn();
		string shown = null;
		string log = Tapped<ResourceBuildingMgr>(OilRig, screen =>
		{
			screen.SendMessage("ClickResource");
			shown = screen.ProduLab.text;
			screen.SendMessage("ReUpgrade");
		});
		Assert.DoesNotContain("Exception", log);
		// OilRigUP's HourlyIncome at the rig's level, no boost
		Assert.Equal(GameCoinUtil.ToQianFenHaoString((int)ExlDataMgr.OilRigUP.GetRowById(Land(OilRig).level).GetRowField(16)) + "/h", shown);
	}

	[Fact]
	public void AnEmptyPlotsListLeadsToTheChosenBuildingsRequirementWindowWhoseBuildRunsItsQueueWithItsTimer()
	{
		Client.LogIn();
		// a free plot of the city's space type, tapped (CityBuildingMgr.OnSpaceClicked): the list of what it may hold
		CityBuildingMgr plot = CityMainManager.Instance.BuildingList.Values.First(p => p.BuildingInfo != null && p.BuildingInfo.is_empty && p.BuildingInfo.unlock == 1 && (int)ExlDataMgr.CitySpace.GetRowById(p.ID).GetRowField(ExlField_CitySpace.SpaceType) == 1);
		// no building queue runs (another test's may still end)
		Client.Pump(() => !Game.QueTimeMgr.QueueTimeList.Exists(q => q.type == (int)QueueTimeType.QUEUE_BUILDING));
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.IO.TextWriter console = System.Console.Error;
		System.Console.SetError(log);
		try
		{
			plot.SendMessage("OnSpaceClicked");
			CityBuildingListUIMgr list = (CityBuildingListUIMgr)WorldUIMain.Instance.winObj.MyComp;
			string oilRig = list.BuildingNumberList.Find(b => b.BuildingType == OilRig).BuildingName;
			// the oil rig's row, clicked: its requirement window, with a queue free and the resources there, its gold
			// build and its build both on; the build is pressed
			list.grid.GetComponentsInChildren<CityBuildingItemUIMgr>().First(r => r.nameLabel.text == oilRig).SendMessage("OnClick");
			BuildRequirementUI requirement = (BuildRequirementUI)WorldUIMain.Instance.winObj.MyComp;
			Assert.True(requirement.BuildingUI.leftBtnObj.isEnabled);
			Assert.True(requirement.BuildingUI.rightBtnObj.isEnabled);
			requirement.BuildingUI.OnRightButtonClick();
			// the new rig is level 1 being built (state 2) while its queue runs, and the window shows the queue's timer
			Client.Pump(() => Land(plot.ID).type == OilRig && Land(plot.ID).level == 1 && Land(plot.ID).state == 2 && requirement.GetComponentInChildren<QueueTimeBuildList>() != null);
			Client.Settle();
			Assert.Equal(OilRig, CityMainManager.Instance.BuildingList[plot.ID].Type);
		}
		finally
		{
			System.Console.SetError(console);
			WorldUIMain.Instance.CloseAllUIPanel();
			CancelBuilding(plot.ID);
		}
		// the city's buildings took each update with no exception (no upgrade row for a level 0 rig), and the plot is free again
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.True(Land(plot.ID).is_empty);
	}
}
