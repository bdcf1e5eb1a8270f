using System;
using System.Collections.Generic;
using System.Linq;
using net_pb;
using UnityEngine;
using GameServerStandIn;
using Xunit;

/// <summary>
/// The city scene holds what the city's code reads (CityMainManager, UIGuideMgr, the world's followers), and every
/// refusal, the server's or the client's own, reaches the box the player reads.
/// </summary>
public class CitySceneTests
{
	// BuildingType of a building the new city has at level 1, on the land of its number
	// BuildingType: buildings of the new city at level 1 that no other test raises (level 2 is the highest the
	// new city's base lets them reach)
	const int WarshipAcademy = 5;
	const int ResearchAcademy = 6;
	const int Gym = 13;
	// a speed-up item of a minute (ItemType 23), bought with its use when not in the bag
	const int SpeedUpItem = 21911;

	static S2CBuildingInfo Land(int landId)
	{
		return Game.CityMgr.MainCityInfo.building_info.Find(b => b.id == landId);
	}

	/// <summary>The refusal box under the UI camera (ErrorBox.InitErrorBox), if one is open.</summary>
	static ErrorBox Box()
	{
		ErrorBox[] boxes = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).GetComponentsInChildren<ErrorBox>();
		return boxes.Length > 0 ? boxes[0] : null;
	}

	/// <summary>The text of the Cue row of an id, as MessageTotalMgr shows it.</summary>
	static string CueText(int id)
	{
		ExlRow row = ExlDataMgr.Cue.GetRowById(id);
		Assert.NotNull(row);
		return ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Cue.CueText).ToString());
	}

	/// <summary>Does what refuses, pumps until the box shows the text of the id, and closes the box as its tap does.</summary>
	static void Refused(Action refuse, int id)
	{
		string text = CueText(id);
		Assert.False(string.IsNullOrEmpty(text));
		refuse();
		Client.Pump(() => Box() != null && Box().gameObject.activeInHierarchy && Box().ErrorLab.text == text);
		ErrorBox box = Box();
		box.ClickOther();
		Client.Pump(() => box == null || !box.gameObject.activeInHierarchy || Box() == null);
	}

	/// <summary>
	/// Runs what moves the world map or enters the world, then puts the map back where it was and leaves the world
	/// as unvisited as it found it (WorldUIMain asks for the king only on the first entry), for the tests that follow.
	/// </summary>
	internal static void KeepingTheMap(Action move)
	{
		Vector3 pos = World.Instance.ColliderObj.transform.localPosition;
		System.Reflection.FieldInfo kingAsked = typeof(WorldUIMain).GetField("SendForKingID", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		object asked = kingAsked.GetValue(WorldUIMain.Instance);
		bool inWorld = WorldUIMain.Instance.isInWorld;
		try
		{
			move();
		}
		finally
		{
			// back in the city, as the main button takes a player there (its first press only closes what is open)
			if (WorldUIMain.Instance.isInWorld && !inWorld)
			{
				WorldUIMain.Instance.CloseAllUIPanel();
				WorldUIMain.Instance.OnSceneChange();
			}
			World.Instance.GotoPixelPosition(-pos.x, -pos.y);
			kingAsked.SetValue(WorldUIMain.Instance, asked);
			Client.Settle();
		}
	}

	[Fact]
	public void AGoldUpgradeAndTheFreeFinishOfABuildingQueueGoFromTheCity()
	{
		Client.LogIn();
		Assert.NotNull(CityMainManager.Instance);
		Game game = Game.Instance;

		// the gold upgrade (opt_type QueueType.BUILD): the city view moves to the building, the next level at once
		int level = Land(WarshipAcademy).level;
		long gold = game.ClientRoleInfo.gold;
		// BuildingUpItemList's price, read from the building's own upgrade table
		ExlField_BuildingUpgradeCommon.Init((string)ExlDataMgr.Building.GetRowById(WarshipAcademy).GetRowField(ExlField_Building.Upgrade));
		long price = CityBuildNeedChecker.GetNeedQueueTimeGold(Land(WarshipAcademy));
		C2SUpgrade upgrade = new C2SUpgrade();
		upgrade.land_id = WarshipAcademy;
		upgrade.opt_type = (int)QueueType.BUILD;
		Assert.True(GameSendMsg.SendC2SUpgrade(upgrade));
		Client.Pump(() => Land(WarshipAcademy).level == level + 1);
		Client.Settle();
		Assert.Equal(gold - price, game.ClientRoleInfo.gold);

		// an upgrade in time (the building's upgrade button), an item's speed-up of its queue, then its free finish
		level = Land(ResearchAcademy).level;
		PBQueueTimeInfo queue = null;
		QueueTimeType finished = QueueTimeType.QUEUE_NULL;
		Game.OnS2CQueueTimeUpdate onQueue = q => { if (q.type == (int)QueueTimeType.QUEUE_BUILDING) queue = q; };
		Game.OnQueueTimeFinish onFinish = t => { if (t == QueueTimeType.QUEUE_BUILDING) finished = t; };
		game.QueueTimeUpdate += onQueue;
		game.QueueTimeFinish += onFinish;
		try
		{
			// no building queue runs (another test's may still end): the client numbers its queue's slot 2 while one
			// does, whatever slot that one holds
			Client.Pump(() => !Game.QueTimeMgr.QueueTimeList.Exists(q => q.type == (int)QueueTimeType.QUEUE_BUILDING));
			PBQueueTimeInfo started = CityJobsTests.UpgradeInTime(ResearchAcademy);
			int endTime = started.endTime;
			QueueShowsInThePanel(started);
			queue = null;
			// (QueueTimeSpeedUp's buttons: a building queue's land with it)
			Assert.True(GameSendMsg.C2SQueueTimeSpeedUp(1, started.type, started.index, SpeedUpItem, started.args.values[0], 1));
			Client.Pump(() => queue != null);
			Assert.Equal(endTime - ExlField_Item.GetItemArg1(SpeedUpItem), queue.endTime);

			Assert.True(GameSendMsg.C2SQueueTimeSpeedUp(2, queue.type, queue.index, 0, queue.args.values[0], 1));
			Client.Pump(() => finished == QueueTimeType.QUEUE_BUILDING && Land(ResearchAcademy).level == level + 1);
		}
		finally
		{
			game.QueueTimeUpdate -= onQueue;
			game.QueueTimeFinish -= onFinish;
		}
		// its queue is gone once the server's delete is in (the client may have deleted its own copy first; another
		// test's building queue may still run)
		Client.Pump(() => !Game.QueTimeMgr.QueueTimeList.Exists(q => q.type == (int)QueueTimeType.QUEUE_BUILDING && q.args.values[0] == ResearchAcademy.ToString()));
	}

	/// <summary>
	/// The building queue button of the city's time queues (CityTimeBt tag 1), tapped by a role without VIP (whose
	/// free time would finish the queue instead): its panel slides in with the queue's row, its name and time left, and
	/// the button counts the building queues running: one row for the build, whose queue the client runs itself while
	/// the base is below GameConfig row 104's level (the server keeps its own to itself).
	/// </summary>
	static void QueueShowsInThePanel(PBQueueTimeInfo started)
	{
		QueueTimeUI ui = QueueTimeUI.Instance;
		Assert.NotNull(ui);
		PBRoleInfo role = Game.Instance.ClientRoleInfo;
		long vip = role.vip_expire_time;
		role.vip_expire_time = 0;
		try
		{
			Client.Press(ui.CityTimeBT.cityTimeBtn[0].gameObject);
			Client.Pump(() => ui.isClick1);
			Assert.True(ui.CityTimeBT.cityTimeInfoControl.cityTimePan[0].gameObject.activeSelf);
			QueueTimeCity row = null;
			foreach (QueueTimeCity slot in ui.CityTimeBT.cityTimeInfoControl._Obj[0].GetComponentsInChildren<QueueTimeCity>())
			{
				if (slot.TypeInfo.ToString() == started.args.values[3])
				{
					row = slot;
				}
			}
			Assert.True(row.commQueue.gameObject.activeSelf);
			// the row takes the queue (the slot's row may still show an earlier queue), then counts its time down from
			// its end (in frames' time, which runs faster or slower than the clock as the machine is busy)
			System.Reflection.FieldInfo shown = typeof(CommQueueTime).GetField("TimeInfo", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			Client.Pump(() => shown.GetValue(row.commQueue) is PBQueueTimeInfo info && info.type == started.type && info.args.values[0] == started.args.values[0]);
			Client.Settle();
			Assert.Contains(row.commQueue.timeLab.text, Enumerable.Range(0, started.endTime - started.beginTime + 1).Select(t => t.ToSmartTimeFormatString()));
			Assert.Equal(ExlField_SlotsType.GetSlotsShowType(started.type), row.commQueue.labName.text);
			// every three seconds it turns to the building and its level (SlotsType 1's ShowInfo)
			Client.Pump(() => row.commQueue.labName.text == ExlField_Building.GetBuildingName(int.Parse(started.args.values[1])) + " to level " + started.args.values[2]);
			Client.Settle();
			Assert.Single(Game.QueTimeMgr.QueueTimeList, q => q.type == started.type && q.args.values[0] == started.args.values[0]);
			int running = Game.QueTimeMgr.QueueTimeList.FindAll(q => q.type == (int)QueueTimeType.QUEUE_BUILDING).Count;
			Assert.Equal(running + "/2", ui.CityTimeBT.cityTimeBtn[0]._Text.text);
			Assert.True(ui.CityTimeBT.cityTimeBtn[0].IsShow);
			// a second tap folds it
			Client.Press(ui.CityTimeBT.cityTimeBtn[0].gameObject);
			Assert.False(ui.isClick1);
		}
		finally
		{
			role.vip_expire_time = vip;
		}
	}

	[Fact]
	public void CityMainManager_HoldsTheBuildingOfEachLandAtItsPlace()
	{
		Client.LogIn();
		foreach (S2CBuildingInfo info in Game.CityMgr.MainCityInfo.building_info)
		{
			CityBuildingMgr building;
			Assert.True(CityMainManager.Instance.BuildingList.TryGetValue(info.id, out building));
			Assert.Equal(info.type, building.Type);
			ExlRow land = ExlDataMgr.CitySpace.GetRowById(info.id);
			Assert.Equal((float)land.GetRowField(ExlField_CitySpace.CoordinateX), building.transform.localPosition.x);
			Assert.Equal((float)land.GetRowField(ExlField_CitySpace.CoordinateY), building.transform.localPosition.y);
		}
		// the stronghold whose level the tips' rows are limited by (MessageTotalMgr)
		Assert.Equal((int)BuildingType.Stronghold, CityMainManager.Instance.GetBuildingInfoByType(BuildingType.Stronghold).Type);
	}

	[Fact]
	public void TheCitysTopBarShowsTheResourcesTheServerSends()
	{
		Client.LogIn();
		WorldTopCity top = WorldTopCity.Instance;
		Assert.NotNull(top);
		long oil = Game.LocalResMgr.GetLocalStone();
		// the rigs' oil the server sends as it comes in (S2C_OIL_RESP)
		Client.Pump(() => Game.LocalResMgr.GetLocalStone() != oil);
		// the bar redraws the amounts each second
		Client.Pump(() => top.MyOil.text == GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone())
			&& top.MyElectric.text == GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood())
			&& top.MyUranium.text == GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()));
		Assert.Equal(Game.Instance.ClientRoleInfo.level.ToString(), top.HeroLevel.text);
	}

	/// <summary>The march queue's row of the march to this tile, if it shows one (MarchQueueMore's target point).</summary>
	static MarchQueueMore MarchRow(QueueTimeBattleUI queue, WorldUnit tile)
	{
		WorldUnit view = World.TransformUnitToViewUnit(tile.x, tile.y);
		foreach (MarchQueueMore row in queue.queueTimeCpanel.GridBttleArr[0].GetComponentsInChildren<MarchQueueMore>(true))
		{
			if (row.gameObject.activeSelf && row.transform.parent.gameObject.activeSelf && row.TargetPoint.text == "X:" + view.x + " Y:" + view.y)
			{
				return row;
			}
		}
		return null;
	}

	[Fact]
	public void AMarchShowsInTheMarchQueueWithItsTimeWhileItRunsAndLeavesItWhenHome()
	{
		Client.LogIn();
		QueueTimeBattleUI queue = QueueTimeBattleUI.Instance;
		Assert.Same(queue, QueueTimeUI.Instance.queueTimeBattleUi);
		PBPoint city = Game.Instance.ClientRoleInfo.point;
		WorldUnit tile = World.TransformLandToUnit(city.x + 2, city.y + 298);
		PBMarchInfo march = null;
		Game.OnS2CPlayerMarchChange onMarch = m => march = m.marchType == (int)WorldMarchEnum.Scout && m.target.x == city.x + 2 && m.target.y == city.y + 298 ? m : march;
		Game.Instance.S2CPlayerMarchChangeEvt += onMarch;
		try
		{
			// a scout from its window (WorldUIMain.DoWorldScout), whose time is the march's: the queue's first button holds
			// the marches out of a formation
			WorldScoutUI scout = (WorldScoutUI)WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldScoutUI");
			scout.Init(ExlDataMgr.GetText(1002), tile.x, tile.y, 0, false, 0);
			string time = scout.TimeLab.text;
			scout.OnScout();
			Client.Pump(() => march != null);
			Assert.Equal(time, DateTimeExtend.ToMinuteSecondString((int)march.targetTime));
			// the city queues' march button (CityTimeBt tag 5) lays the player's marches out in the march queue anew
			// (QueueTimeUI.InitMarchInfoTime), the city queues' panels folded
			Client.Press(QueueTimeUI.Instance.CityTimeBT.cityTimeBtn[4].gameObject);
			Assert.False(QueueTimeUI.Instance.CityTimeBT.cityTimeInfoControl.cityTimePan[4].gameObject.activeSelf);
			QueueTimeBattleButtonUI button = queue.BattleButtonUIList[0];
			Assert.True(button.gameObject.activeSelf);
			MarchQueueMore row = MarchRow(queue, tile);
			Assert.Equal(ExlDataMgr.GetText(1027), row.labName.text);
			// its tap (the button's own press) opens the button's panel, the row's time counting down; a second tap closes it
			Client.Press(button.gameObject);
			Assert.True(queue.queueTimeCpanel.battlePanel[0].gameObject.activeSelf);
			Client.Pump(() => march.curTime > 0 && row.timeLab.text == DateTimeExtend.ToSmartTimeFormatString((int)(march.targetTime - march.curTime)));
			Client.Press(button.gameObject);
			Assert.False(queue.queueTimeCpanel.battlePanel[0].gameObject.activeSelf);
			Client.Pump(() => march.state == (int)MarchState.MILITARY_STATE_RETREAT_FINISH);
		}
		finally
		{
			Game.Instance.S2CPlayerMarchChangeEvt -= onMarch;
		}
		Assert.True(!queue.BattleButtonUIList[0].gameObject.activeSelf || MarchRow(queue, tile) == null);
	}

	[Fact]
	public void TheWorldsTopBarShowsTheResourcesTheServerSends()
	{
		Client.LogIn();
		KeepingTheMap(() =>
		{
			Client.PressMain();
			Client.Pump(() => WorldTop.Instance != null && WorldTop.Instance.gameObject.activeInHierarchy);
			WorldTop top = WorldTop.Instance;
			long oil = Game.LocalResMgr.GetLocalStone();
			// the rigs' oil the server sends as it comes in (S2C_OIL_RESP), that the bar redraws each second
			Client.Pump(() => Game.LocalResMgr.GetLocalStone() != oil);
			Client.Pump(() => top.MyOil.text == GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone())
				&& top.MyElectricity.text == GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood())
				&& top.MyUrainum.text == GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()));
			Client.PressMain();
		});
		Assert.False(WorldUIMain.Instance.isInWorld);
		Assert.False(WorldTop.Instance.gameObject.activeInHierarchy);
	}

	[Fact]
	public void TheWorldButtonSwitchesToTheWorldBehindTheCloudsAndBack()
	{
		Client.LogIn();
		KeepingTheMap(() =>
		{
			Client.PressMain();
			Client.PressMain();
			Assert.False(WorldUIMain.Instance.isInWorld);
		});
	}

	[Fact]
	public void CityOutSortMgr_StartsAndLaysOutTheCitysBattleshipsStrongestFirst()
	{
		Client.LogIn();
		CityOutSortMgr fleet = CityOutSortMgr.Instance;
		Assert.NotNull(fleet);
		// each class's 48 places laid out (GetNumRatio read the troop centre's level, 1 ship a place at level 1)
		Assert.Equal(48, fleet.BBShipParent.transform.childCount);
		Assert.Equal(48, fleet.CCShipParent.transform.childCount);
		Assert.Equal(48, fleet.DDShipParent.transform.childCount);
		// earlier tests' fights leave battleships wounded, which the layout takes off those at home: as many more and
		// three come home, as the GM console gives them
		int ships = Game.BarrackMgr.GetShipNumById(1);
		int more = Game.HospitalMgr.WoundTroopInfo.Where(w => w.id == 1).Sum(w => w.count) + 3;
		GMCommon.Execute("addu 1 " + more);
		Client.Pump(() => Game.BarrackMgr.GetShipNumById(1) == ships + more);
		// laid out again as the shipyard does when ships are built: the battleships at home, by rank from the strongest
		fleet.InitShip((int)ELIST_ShipType.BAT);
		List<int> shown = new List<int>();
		foreach (CityOutControl place in fleet.BBShipParent.GetComponentsInChildren<CityOutControl>(true))
		{
			if (place.ResID != 0)
			{
				shown.Add(place.ResID);
			}
		}
		Assert.InRange(shown.Count, 1, 48);
		List<int> ranks = shown.ConvertAll(id => (int)ExlDataMgr.Ship.GetRowById(id).GetRowField(ExlField_Ship.ShipRank));
		Assert.All(shown, id => Assert.Equal((int)ELIST_ShipType.BAT, (int)ExlDataMgr.Ship.GetRowById(id).GetRowField(ExlField_Ship.ShipType)));
		Assert.Equal(ranks.OrderByDescending(r => r), ranks);
	}

	/// <summary>Runs a step while the server and the client hold the role as not yet having claimed a login reward.</summary>
	static void AsANewPlayersLoginRewards(Action step)
	{
		System.Collections.IDictionary roles = (System.Collections.IDictionary)typeof(ServerWorld).GetField("_roles", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Client.Server.World);
		ServerRole role = (ServerRole)roles[Game.Instance.ClientRoleInfo.role_id];
		int claimed = role.LoginRewardId;
		int begin = role.LoginRewardBegin;
		S2CContinueRewardInfo info = new S2CContinueRewardInfo();
		info.isUnlock = true;
		role.LoginRewardId = 0;
		role.LoginRewardBegin = 0;
		Game.LoginRewardMgr.InitRewardTime(info);
		try
		{
			step();
		}
		finally
		{
			role.LoginRewardId = claimed;
			role.LoginRewardBegin = begin;
			info.receiveId = claimed;
			info.beginTime = begin;
			Game.LoginRewardMgr.InitRewardTime(info);
		}
	}

	[Fact]
	public void TheLoginRewardButtonShowsTheDayToClaimAndItsWindowsClaimIsAnswered()
	{
		Client.LogIn();
		AsANewPlayersLoginRewards(() =>
		{
			// the button shows the first day's reward (an item: the days' sign) with the effect of a reward to claim
			LoginRewardBtn button = LoginRewardBtn.Instance;
			Assert.NotNull(button);
			Assert.True(button.gameObject.activeInHierarchy);
			Assert.True(button.Effectobj.activeSelf);
			Assert.True(button.SevenDay.activeSelf);

			// its tap opens the window with a row a day, the first to claim; the row's tap claims it
			Client.Press(button.gameObject);
			Client.Settle();
			LoginRewardUI window = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<LoginRewardUI>();
			LoginRewardItem[] days = window.table.GetComponentsInChildren<LoginRewardItem>();
			Assert.Equal(ExlDataMgr.LoginReward.GetRowCount(), days.Length);
			Assert.True(days[0].CanGetRewardSprs.activeSelf);
			Assert.True(days[1].NoGetRewardSprs.activeSelf);
			// a day not yet due shows its item's tip
			days[1].SendMessage("OnClick");
			DesTipCtrl tip = UnityEngine.Object.FindObjectOfType<DesTipCtrl>();
			Assert.True(tip.IsActiveSelf);
			ExlRow item = ExlDataMgr.Item.GetRowById((int)ExlDataMgr.LoginReward.GetRowById(2).GetRowField(ExlField_LoginReward.ItemId));
			Assert.Equal(ExlDataMgr.GetTranslation(item.GetRowField(ExlField_Item.ItemDescription).ToString()), tip.LabelDes.text);
			Client.Settle();
			DesTipMgr.CloseTip();
			PBReward got = null;
			Game.OnGetLoginRewardRespDelagate onGot = reward => got = reward;
			Game.Instance.GetLoginRewardResp += onGot;
			try
			{
				days[0].SendMessage("OnClick");
				Client.Pump(() => got != null);
			}
			finally
			{
				Game.Instance.GetLoginRewardResp -= onGot;
			}
			Assert.Equal(1, Game.LoginRewardMgr.LastRewardDay);
			Assert.Equal((int)ExlDataMgr.LoginReward.GetRowById(1).GetRowField(ExlField_LoginReward.ItemId), got.arg1);
			// the day claimed, the button counts down to the next one
			Assert.True(days[0].GotRewardSprs.activeSelf);
			Assert.False(button.Effectobj.activeSelf);
			Assert.True(button.Timecountdown.gameObject.activeSelf);
			window.Close();
			Client.Settle();
		});
	}

	/// <summary>The stand-in's role of the client.</summary>
	internal static ServerRole Role()
	{
		System.Collections.IDictionary roles = (System.Collections.IDictionary)typeof(ServerWorld).GetField("_roles", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Client.Server.World);
		return (ServerRole)roles[Game.Instance.ClientRoleInfo.role_id];
	}

	[Fact]
	public void TheOnlineGiftsBuildingClaimsItOnlyWhenTheHelicopterHasBroughtIt()
	{
		Client.LogIn();
		ServerRole role = Role();
		long due = role.OnlineGiftAt;
		// the gift's building (BuildingType.Trigger) with its RewardUI
		CityBuildingMgr building = CityMainManager.Instance.BuildingList[(int)BuildingType.Trigger];
		RewardUI gift = building.GetComponentInChildren<RewardUI>();
		RewardHelicopter helicopter = CityMainManager.Instance.rewardHelicopter;
		PBRewardList got = null;
		Game.OnS2COnlineRewardDeliverResp onGot = rewards => got = rewards;
		Game.Instance.OnlineRewardDeliverResp += onGot;
		try
		{
			// before its time the tap shows the time left (OnlineRewardGet, for 1.6 s) and claims nothing
			Assert.True(Game.RewardMgr.CountDown > 0);
			building.SendMessage("OnBuildingClicked");
			Assert.NotNull(WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<RewardGet>());
			Client.Settle();
			Assert.Null(got);

			// the gift's time comes: the client's countdown ends and asks, the server has it due
			// the gift as RewardUI starts with it before its time: hidden, the helicopter not yet sent
			gift.isCanInit = true;
			gift.GiftObject.SetActive(false);
			role.OnlineGiftAt = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			Game.RewardMgr.CountDown = 0.01f;
			Client.Pump(() => Game.RewardMgr.CanGetReward && gift.GiftObject.activeSelf);
			// the helicopter waits over the city at its stand spot (Walk 4202)
			Assert.True(helicopter.gameObject.activeSelf);
			Assert.Equal(new Vector2(0, 100), new Vector2(helicopter.transform.localPosition.x, helicopter.transform.localPosition.y));
			Assert.True(CityMainManager.Instance.CanGetGift);

			int owned = Game.ItemsMgr.ItemOwnCount((int)Game.RewardMgr.RewardInfo[0].arg1);
			building.SendMessage("OnBuildingClicked");
			Client.Pump(() => got != null && Game.RewardMgr.CountDown > 0);
			Assert.Equal(owned + got.reward[0].arg2, Game.ItemsMgr.ItemOwnCount((int)got.reward[0].arg1));
		}
		finally
		{
			Game.Instance.OnlineRewardDeliverResp -= onGot;
			if (got == null)
			{
				role.OnlineGiftAt = due;
			}
		}
		Assert.Equal(Game.RewardMgr.RewardInfo[0].arg1, got.reward[0].arg1);
		Assert.False(gift.GiftObject.activeSelf);
		Assert.False(Game.RewardMgr.CanGetReward);
	}

	[Fact]
	public void EnteringTheWorldInTheTutorialAsksForThePiratesAroundTheCity()
	{
		Client.LogIn();
		Assert.NotNull(UIGuideMgr.Instance);
		Game.PirateMgr.PirateList = new List<PBPoint>();
		// a tutorial step is showing (UIGuideMgr.settype, as FreshmanGuideMgr starts one), as the adviser's welcome may be
		bool showing = UIGuideMgr.gettype();
		UIGuideMgr.Instance.settype(true);
		try
		{
			KeepingTheMap(() =>
			{
				Client.PressMain();
				Client.Pump(() => Game.PirateMgr.PirateList.Count > 0);
				Client.PressMain();
			});
		}
		finally
		{
			UIGuideMgr.Instance.settype(showing);
		}
		Assert.False(WorldUIMain.Instance.isInWorld);
		// the first ring asked for: bases 6 tiles from the city
		PBPoint city = Game.Instance.ClientRoleInfo.point;
		Assert.All(Game.PirateMgr.PirateList, p => Assert.Equal(6, Math.Max(Math.Abs(p.x - city.x), Math.Abs(p.y - city.y))));
	}

	/// <summary>A button of the world view's top UI (WorldUIMain.TopWorldUI): SearchBtn, BookmarksBtn, WonderBtn, HomeBtn, MinimapBtn.</summary>
	internal static GameObject TopWorldButton(string name)
	{
		return WorldUIMain.Instance.TopWorldUI.transform.Find(name).gameObject;
	}

	[Fact]
	public void ASearchJumpMovesTheMapToThePointAndHomeAndTheWonderButtonsToTheirs()
	{
		Client.LogIn();
		KeepingTheMap(() =>
		{
			Client.PressMain();
			Client.Press(TopWorldButton("SearchBtn"));
			WorldSearchUI search = WorldUIMain.Instance.GetComponentInChildren<WorldSearchUI>();
			Assert.NotNull(search);
			// the window's own refusals: not a number, out of the map
			search.xInput.value = "x";
			search.yInput.value = "1";
			Refused(() => search.SendMessage("OnGoto"), -127015);
			search.xInput.value = "0";
			Refused(() => search.SendMessage("OnGoto"), -127016);
			Assert.True(search.gameObject.activeSelf);

			search.xInput.value = "300";
			search.yInput.value = "400";
			search.SendMessage("OnGoto");
			Client.Settle();
			Assert.False(search.gameObject.activeSelf);
			Assert.True(WorldUIMain.Instance.isInWorld);
			WorldUnit unit = World.TransformViewUnitToUnit(300, 400);
			Assert.Equal(unit.x, World.Instance.GetCurrentUnitX());
			Assert.Equal(unit.y, World.Instance.GetCurrentUnitY());
			// the point's blink at the move's end opens its circle: open sea, whose buttons offer the move there
			WorldResInfo circle = null;
			Client.Pump(() => (circle = UnityEngine.Object.FindObjectOfType<WorldResInfo>()) != null && circle.LocationLabel.text == "(300,400)");
			Assert.True(circle.ButtonTP[15].gameObject.activeSelf);
			// another's city searched: the circle of the city, once the server has told what stands there
			PBRss city = WorldJobsTests.FindAround().rsses.Find(r => r.type == (int)PBResType.RES_CITY && r.roleId != Game.Instance.ClientRoleInfo.role_id);
			WorldUnit at = World.TransformLandToViewUnit(city.point.x, city.point.y);
			Client.Press(TopWorldButton("SearchBtn"));
			search.xInput.value = at.x.ToString();
			search.yInput.value = at.y.ToString();
			search.SendMessage("OnGoto");
			Client.Pump(() => World.Instance.data.res != null && World.Instance.data.res.roleId == city.roleId);
			Assert.Equal("(" + at.x + "," + at.y + ")", circle.LocationLabel.text);
			Assert.False(circle.ButtonTP[15].gameObject.activeSelf);
			World.Instance.CloseLandInfoCircle();
			// the home button: the map back at the player's city; the wonder's: at the wonder
			WorldUnit home = World.TransformLandToUnit(Game.Instance.ClientRoleInfo.point.x, Game.Instance.ClientRoleInfo.point.y);
			Client.Press(TopWorldButton("HomeBtn"));
			Client.Pump(() => World.Instance.GetCurrentUnitX() == home.x && World.Instance.GetCurrentUnitY() == home.y);
			Client.Press(TopWorldButton("WonderBtn"));
			Client.Pump(() => World.Instance.GetCurrentUnitX() == World.QijiPositionUnit.x && World.Instance.GetCurrentUnitY() == World.QijiPositionUnit.y);
			Client.PressMain();
		});
		Assert.False(WorldUIMain.Instance.isInWorld);
	}


	/// <summary>Runs a request while the server holds the role with no gold (the client still shows what it had).</summary>
	internal static void WithNoGoldOnTheServer(Action send)
	{
		System.Collections.IDictionary roles = (System.Collections.IDictionary)typeof(ServerWorld).GetField("_roles", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Client.Server.World);
		ServerRole role = (ServerRole)roles[Game.Instance.ClientRoleInfo.role_id];
		var gold = role.Info.gold;
		role.Info.gold = 0;
		try
		{
			send();
		}
		finally
		{
			role.Info.gold = gold;
		}
	}

	[Fact]
	public void Refusals_OfEachFeatureShowTheirCueText()
	{
		Client.LogIn();
		// city: a gold upgrade without the gold, the building stays as it was
		int level = Land(Gym).level;
		C2SUpgrade upgrade = new C2SUpgrade();
		upgrade.land_id = Gym;
		upgrade.opt_type = (int)QueueType.BUILD;
		WithNoGoldOnTheServer(() => Refused(() => GameSendMsg.SendC2SUpgrade(upgrade), -10100));
		Assert.Equal(level, Land(Gym).level);
		// carriers: a carrier bought without the gold
		int carriers = Game.CVMgr.CVInfoList.Count;
		WithNoGoldOnTheServer(() => Refused(() => GameSendMsg.C2SBuyCV(10001), -10100));
		Assert.Equal(carriers, Game.CVMgr.CVInfoList.Count);
		// items: an item the player has none of
		Refused(() => GameSendMsg.C2SItemUSe(999999), 9004);
		// alliance: no such alliance to join, from the join screen that covers itself while it waits
		Refused(() =>
		{
			LittleLoading.Open();
			GameSendMsg.C2SAllianceJoin(-1);
		}, 9001);
		LittleLoading cover = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).GetComponentInChildren<LittleLoading>(true);
		Assert.False(cover.gameObject.activeSelf);
	}

	[Fact]
	public void TipsOfEachPriorityGoThroughMessageTotalMgr()
	{
		Client.LogIn();
		// a notice-priority row reads the city's stronghold (CityMainManager) and shows nothing
		Singleton<MessageTotalMgr>.Instance.PushMessage(160);
		// a mild one names its quest from the quest's row, in the box that closes on its own
		const int quest = 20010102;
		string name = ExlDataMgr.GetTranslation((string)ExlDataMgr.EmpireQuest.GetRowById(quest).GetRowField(ExlField_EmpireQuest.EmpireQuestDescription));
		string text = string.Format(CueText(-11021), name);
		Singleton<MessageTotalMgr>.Instance.PushMessage(-11021, false, quest);
		Client.Pump(() => Box() != null && Box().ErrorLab.text == text);
		Client.Pump(() => Box() == null || !Box().gameObject.activeInHierarchy);
		// a notice scrolls its text across the banner, which closes when its pass ends
		Singleton<TipMessageMgr>.Instance.ShowNotice("Maintenance at noon");
		Client.Pump(() => Banner() == "Maintenance at noon");
		Client.Pump(() => !Singleton<TipMessageMgr>.Instance.NoticeObj.activeSelf);
		// a message cue shows in the tip, which hides when its time is up and then shows the one queued behind it
		TipMessageMgr tips = Singleton<TipMessageMgr>.Instance;
		Client.Pump(() => !TipMessageMgr.SingleAddValue);
		Singleton<MessageTotalMgr>.Instance.PushMessage(-13115, false);
		Singleton<MessageTotalMgr>.Instance.PushMessage(-13115, false);
		Assert.True(tips.SingleTipMUI.gameObject.activeSelf);
		Assert.Equal(CueText(-13115), tips.SingleTipMUI.DescLab.text);
		Assert.Equal(2, tips.tipList.Count);
		Client.Pump(() => tips.tipList.Count == 1 && tips.SingleTipMUI.gameObject.activeSelf);
		Client.Pump(() => !TipMessageMgr.SingleAddValue);
		Assert.Empty(tips.tipList);
		Assert.False(tips.SingleTipMUI.gameObject.activeSelf);
		// texts of several values (the Cue row names a Translation row holding {0}, {1}, {2}), pushed as the code
		// pushes them: CityBuildingMgr's locked plot and locked building, DockMgr's formation, AllianceJoinUI's base level
		foreach ((string shown, int id, object[] values) in new[] { ("Dock needs Carrier Base at level 3.", -20012, new object[] { 2, 1, 3 }), ("Requires Nuclear Reactor at level 4.", -120035, new object[] { 10, 4 }), ("Ships have left formation 2.", 240, new object[] { -1, 2, 101 }), ("Your carrier base must reach level 5 first.", -128006, new object[] { 19, 5 }) })
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(id, false, values);
			Client.Pump(() => Box() != null && Box().gameObject.activeInHierarchy && Box().ErrorLab.text == shown);
			ErrorBox box = Box();
			box.ClickOther();
			Client.Pump(() => box == null || !box.gameObject.activeInHierarchy || Box() == null);
		}
	}

	/// <summary>The text the notice banner (TipMessageMgr.ShowNotice) shows, if it is open.</summary>
	internal static string Banner()
	{
		GameObject banner = Singleton<TipMessageMgr>.Instance.NoticeObj;
		if (banner == null || !banner.activeInHierarchy || !banner.GetComponent<Notice>().Des.gameObject.activeInHierarchy)
		{
			return null;
		}
		return banner.GetComponent<Notice>().Des.text;
	}

	[Fact]
	public void EveryIdTheClientPushesHasItsCueRow()
	{
		Client.LogIn();
		// the ids written in src (PushMessage(-127015...)), the enums that name ids, and the server's refusal ids
		string src = System.IO.Path.Combine(StandInRoot(), "src");
		List<int> ids = new List<int> { -10100, 9001, 9002, 9003, 9004, 9005, 9006, 9007, 9008, 9009, 9010 };
		foreach (string file in System.IO.Directory.GetFiles(src, "*.cs", System.IO.SearchOption.AllDirectories))
		{
			foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(System.IO.File.ReadAllText(file), @"PushMessage\((-?\d+)[,)]"))
			{
				ids.Add(int.Parse(m.Groups[1].Value));
			}
		}
		foreach (Type e in new Type[] { typeof(MessageTotalMgr.TipMessageTotal), typeof(MessageTotalMgr.MessagePushType), typeof(Message.MsgID), typeof(PopMessageType), typeof(MessageType), typeof(MessageTotalID), typeof(CommonMessageEnum), typeof(TipStringInfo), typeof(BehaviorTipType) })
		{
			foreach (object v in Enum.GetValues(e))
			{
				ids.Add((int)v);
			}
		}
		ids.Add(ExClientErrorCode.GOLD_IS_NOT_ENOUGH);
		Assert.Contains(-127015, ids);
		Assert.All(ids, id => Assert.True(ExlDataMgr.Cue.GetRowById(id) != null, "no Cue row " + id));
	}

	static string StandInRoot([System.Runtime.CompilerServices.CallerFilePath] string file = "")
	{
		return System.IO.Path.GetFullPath(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(file), ".."));
	}
}
