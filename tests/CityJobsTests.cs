using System.Collections.Generic;
using net_pb;
using Xunit;

/// <summary>
/// Jobs 4-14: the city's buildings, plots and resources, the timed queues and the alliance's help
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
	// plots no building of the new city stands on
	const int FreeLand = 201;
	const int DemolishLand = 202;
	const int LockedLand = 203;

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

	/// <summary>Cancels a queue (CommQueueTime's cancel) and pumps until it has gone.</summary>
	static void CancelQueue(PBQueueTimeInfo queue)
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

	static void BuildForGold(int landId, int type)
	{
		C2SBuild build = new C2SBuild();
		build.land_id = landId;
		build.build_id = type;
		build.opt_type = (int)GameCMD.EBuildFuncType.BUILD_FUNC_SPEED_GOLD;
		GameSendMsg.SendC2SBuild(build);
		Client.Pump(() => Land(landId) != null && Land(landId).level == 1 && Land(landId).type == type);
	}

	[Fact]
	public void Job4_BuildingForGoldPutsTheBuildingOnItsPlotAtOnce()
	{
		Client.LogIn();
		Game game = Game.Instance;
		long gold = game.ClientRoleInfo.gold;
		bool updated = false;
		Game.OnS2CMainCityDel handler = () => updated = true;
		game.MainCityDataEvt += handler;
		try
		{
			C2SBuild build = new C2SBuild();
			build.land_id = FreeLand;
			build.build_id = OilRig;
			build.opt_type = (int)GameCMD.EBuildFuncType.BUILD_FUNC_SPEED_GOLD;
			GameSendMsg.SendC2SBuild(build);
			Client.Pump(() => updated && Land(FreeLand) != null && Land(FreeLand).level == 1);
		}
		finally
		{
			game.MainCityDataEvt -= handler;
		}
		Assert.Equal(OilRig, Land(FreeLand).type);
		Client.Settle();
		Assert.Equal(gold - 10, game.ClientRoleInfo.gold);
	}

	[Fact]
	public void Job4_UpgradingABuildingRunsItsBuildingQueueToTheNextLevel()
	{
		Client.LogIn();
		int level = Land(Radar).level;
		C2SUpgrade upgrade = new C2SUpgrade();
		upgrade.land_id = Radar;
		upgrade.opt_type = (int)E_UPGRADE_OPT_TYPE.E_UPGRADE_OPT_TYPE_UPGRADE;
		PBQueueTimeInfo queue = StartQueue(() => GameSendMsg.SendC2SUpgrade(upgrade), (int)QueueTimeType.QUEUE_BUILDING);
		try
		{
			// args: land, building type, target level, building slot (CommQueueTime, QueueTimeMgr)
			Assert.Equal(Radar.ToString(), queue.args.values[0]);
			Assert.Equal((level + 1).ToString(), queue.args.values[2]);
			Assert.Same(queue, Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BUILDING));
			Assert.True(queue.endTime > Game.GetServerTimeSeconds() / 1000);
			Assert.Equal(level, Land(Radar).level);
		}
		finally
		{
			CancelQueue(queue);
		}
	}

	[Fact]
	public void Job4_DemolishingABuildingFreesItsPlot()
	{
		Client.LogIn();
		BuildForGold(DemolishLand, OilRig);
		bool updated = false;
		Game.OnS2CMainCityDel handler = () => updated = true;
		Game.Instance.MainCityDataEvt += handler;
		try
		{
			// BuildingDeconstructUI: opt_type 0 demolishes for gold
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
	}

	[Fact]
	public void Job4_UnlockingAPlotMakesItAFreeUnlockedPlot()
	{
		Client.LogIn();
		bool updated = false;
		Game.OnS2CMainCityDel handler = () => updated = true;
		Game.Instance.MainCityDataEvt += handler;
		try
		{
			GameSendMsg.C2SUnlockLand(LockedLand);
			Client.Pump(() => updated && Land(LockedLand) != null);
		}
		finally
		{
			Game.Instance.MainCityDataEvt -= handler;
		}
		Assert.Equal(1, Land(LockedLand).unlock);
		Assert.True(Land(LockedLand).is_empty);
	}

	[Fact]
	public void Job5_TheTopBarShowsTheResourcesTheServerSendsAndWhatTheyWereBefore()
	{
		Client.LogIn();
		Game game = Game.Instance;
		long oil = game.ClientRoleInfo.oil;
		long electric = game.ClientRoleInfo.electric;
		int level = Land(Storehouse).level;
		int updates = 0;
		Game.ResourceUpdate handler = type => updates++;
		game.OnResourceUpdate += handler;
		PBQueueTimeInfo queue = null;
		try
		{
			C2SUpgrade upgrade = new C2SUpgrade();
			upgrade.land_id = Storehouse;
			upgrade.opt_type = (int)E_UPGRADE_OPT_TYPE.E_UPGRADE_OPT_TYPE_UPGRADE;
			queue = StartQueue(() => GameSendMsg.SendC2SUpgrade(upgrade), (int)QueueTimeType.QUEUE_BUILDING);
			Client.Pump(() => updates >= 2);
		}
		finally
		{
			game.OnResourceUpdate -= handler;
		}
		try
		{
			// the stand-in's cost: 100 oil and 100 electricity a level
			long cost = 100 * (level + 1);
			Assert.Equal(oil - cost, game.ClientRoleInfo.oil);
			Assert.Equal(oil - cost, Game.LocalResMgr.GetLocalStone());
			// the gain effect's base: each update keeps every amount from before it (oil came first)
			Assert.Equal(electric, Game.LocalResMgr.OldElectricNum);
			Assert.Equal(oil - cost, Game.LocalResMgr.OldOilNum);
		}
		finally
		{
			CancelQueue(queue);
		}
	}

	[Fact]
	public void Job6_SpeedingUpAQueueShortensItAndFinishingItGivesItsEffect()
	{
		Client.LogIn();
		const int skill = 301;
		PBQueueTimeInfo queue = StartQueue(() => GameSendMsg.C2SSkillUp(0, skill), (int)QueueTimeType.QUEUE_SCIENCE);
		int endTime = queue.endTime;

		// QueueTimeSpeedUp: a speed-up item (the stand-in takes 60 s off each)
		PBQueueTimeInfo spedUp = StartQueue(() => GameSendMsg.C2SQueueTimeSpeedUp(1, queue.type, queue.index, 1, "0", 1), queue.type);
		Assert.Equal(endTime - 60, spedUp.endTime);
		Assert.Equal(endTime - 60, Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_SCIENCE).endTime);

		// the free finish (speed type 2)
		QueueTimeType finished = QueueTimeType.QUEUE_NULL;
		int researched = 0;
		Game.OnQueueTimeFinish onFinish = t => { if (t == QueueTimeType.QUEUE_SCIENCE) finished = t; };
		Game.OnS2CAcademySkillUpdate onSkill = id => researched = id;
		Game.Instance.QueueTimeFinish += onFinish;
		Game.Instance.AcademySkillUpdate += onSkill;
		try
		{
			GameSendMsg.C2SQueueTimeSpeedUp(2, queue.type, queue.index, 0, "0", 1);
			Client.Pump(() => finished != QueueTimeType.QUEUE_NULL && researched != 0);
		}
		finally
		{
			Game.Instance.QueueTimeFinish -= onFinish;
			Game.Instance.AcademySkillUpdate -= onSkill;
		}
		Assert.Equal(skill, researched);
		Assert.Equal(1, Game.AcademyMgr.GetLevel(skill));
		Assert.Null(Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_SCIENCE));
	}

	[Fact]
	public void Job6_CancellingABuildingQueueGivesItsCostBackAndLeavesTheLevel()
	{
		Client.LogIn();
		Game game = Game.Instance;
		long oil = game.ClientRoleInfo.oil;
		int level = Land(Radar).level;
		C2SUpgrade upgrade = new C2SUpgrade();
		upgrade.land_id = Radar;
		upgrade.opt_type = (int)E_UPGRADE_OPT_TYPE.E_UPGRADE_OPT_TYPE_UPGRADE;
		PBQueueTimeInfo queue = StartQueue(() => GameSendMsg.SendC2SUpgrade(upgrade), (int)QueueTimeType.QUEUE_BUILDING);
		CancelQueue(queue);
		Client.Pump(() => game.ClientRoleInfo.oil == oil);
		Assert.Null(Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BUILDING));
		Assert.Equal(level, Land(Radar).level);
	}

	[Fact]
	public void Job7_AskingTheAllianceForHelpPutsTheQueueOnTheHelpList()
	{
		Client.LogIn();
		JoinAnAlliance();
		C2SUpgrade upgrade = new C2SUpgrade();
		upgrade.land_id = Radar;
		upgrade.opt_type = (int)E_UPGRADE_OPT_TYPE.E_UPGRADE_OPT_TYPE_UPGRADE;
		PBQueueTimeInfo queue = StartQueue(() => GameSendMsg.SendC2SUpgrade(upgrade), (int)QueueTimeType.QUEUE_BUILDING);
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
				Client.Pump(() => listed != null);
			}
			finally
			{
				Game.Instance.AllianceHelpTimeNew -= handler;
			}
			Assert.Equal(1, helped.is_helped);
			Assert.Equal(Game.Instance.ClientRoleInfo.role_id, listed.role_id);
			Assert.Equal(queue.index, listed.queue_index);
			Assert.Contains(listed, Game.AlliancesMgr.AllianceInfo.helps);
		}
		finally
		{
			CancelQueue(queue);
		}
	}

	/// <summary>AllianceJoinUI's recommended list and its open alliance.</summary>
	static void JoinAnAlliance()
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

	[Fact]
	public void Job8_TeleportingMovesTheCityToTheChosenPoint()
	{
		Client.LogIn();
		S2CTeleport moved = null;
		Game.OnS2CTeleport handler = t => moved = t;
		Game.Instance.S2CTeleportEvt += handler;
		try
		{
			GameSendMsg.C2STeleport(150, 160);
			Client.Pump(() => moved != null);
		}
		finally
		{
			Game.Instance.S2CTeleportEvt -= handler;
		}
		Assert.Equal(150, moved.rss.point.x);
		Assert.Equal(160, Game.Instance.ClientRoleInfo.point.y);
		Assert.Equal(150, Game.Instance.ClientRoleInfo.point.x);
	}

	[Fact]
	public void Job9_BuildingWarshipsForGoldPutsThemInTheBarracks()
	{
		Client.LogIn();
		const int battleship = 1;
		int ships = Game.BarrackMgr.GetShipNumById(battleship);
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
	}

	[Fact]
	public void Job9_UpgradingWarshipsMakesThemTheNextRankOfTheirClass()
	{
		Client.LogIn();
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
	}

	[Fact]
	public void Job10_ActivatingAWeaponUnlocksIt()
	{
		Client.LogIn();
		const int weapon = 4001;
		int unlocked = 0;
		Game.OnS2CUnlockOk handler = id => unlocked = id;
		Game.Instance.UnlockOK += handler;
		try
		{
			// WarShipWeaponDetail.ClickActive
			GameSendMsg.C2SUnlockSkill(1, weapon);
			Client.Pump(() => unlocked != 0);
		}
		finally
		{
			Game.Instance.UnlockOK -= handler;
		}
		Assert.Equal(weapon, unlocked);
		Assert.Contains(weapon, Game.WarshipAcademyMgr.UnlockShipWeaponList);
	}

	[Fact]
	public void Job11_ResearchingAtOnceRaisesTheSkillsLevel()
	{
		Client.LogIn();
		const int skill = 302;
		int level = Game.AcademyMgr.GetLevel(skill);
		int researched = 0;
		Game.OnS2CAcademySkillUpdate handler = id => researched = id;
		Game.Instance.AcademySkillUpdate += handler;
		try
		{
			// StrengthenOneSkill.ClickImmediatelyBtn2
			GameSendMsg.C2SSkillUp(1, skill);
			Client.Pump(() => researched != 0);
		}
		finally
		{
			Game.Instance.AcademySkillUpdate -= handler;
		}
		Assert.Equal(skill, researched);
		Assert.Equal(level + 1, Game.AcademyMgr.GetLevel(skill));
	}

	[Fact]
	public void Job12_RepairingDamagedShipsTakesThemOffTheDamagedListIntoTheRepairQueue()
	{
		Client.LogIn();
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

		// the repaired ship joins the barracks when the queue ends
		int ships = Game.BarrackMgr.GetShipNumById(shipId);
		bool finished = false;
		Game.OnQueueTimeFinish onFinish = t => finished = true;
		Game.Instance.QueueTimeFinish += onFinish;
		try
		{
			GameSendMsg.C2SQueueTimeSpeedUp(2, queue.type, queue.index, 0, "0", 1);
			Client.Pump(() => finished);
		}
		finally
		{
			Game.Instance.QueueTimeFinish -= onFinish;
		}
		Assert.Equal(ships + 1, Game.BarrackMgr.GetShipNumById(shipId));
	}

	[Fact]
	public void Job13_ArrangingShipsAndTogglingAFormationUpdatesTheDocksFormation()
	{
		Client.LogIn();
		const int formationId = 1;
		S2CWarShipFormation arranged = null;
		Game.OnS2COneFormation handler = f => arranged = f;
		Game.Instance.OneFormation += handler;
		try
		{
			// DockFormationInfo.ChangeShipInPrepareFormation: the edited grids
			C2SFormationWarshipArrange grid = new C2SFormationWarshipArrange();
			grid.gridId = 1;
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
		Assert.Equal(4, formation.ship.Find(s => s.gridId == 1).num);
		Assert.Equal(1, formation.ship.Find(s => s.gridId == 1).warShipId);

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
	public void Job14_TheDefencePostureTogglesAreWhatTheServerKeeps()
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
		}
		finally
		{
			Game.Instance.GetGoAllOut -= onAllOut;
			Game.Instance.GetAutoDefence -= onAutoDefence;
		}
	}
}
