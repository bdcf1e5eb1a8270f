using System.Linq;
using net_pb;
using UnityEngine;
using Xunit;

/// <summary>
/// The world map's requests through GameSendMsg to the GameServer stand-in and back
/// through the dispatcher to the Game events and the managers the world screens read. The stand-in's
/// sea holds the roles' cities and the great wonder; nobody is king.
/// </summary>
public class WorldJobsTests
{
	private static PBPoint MyCity
	{
		get { return Game.Instance.ClientRoleInfo.point; }
	}

	/// <summary>
	/// Fills a formation with the barracks' idle ships, as DockFormationInfo's auto button does, once the other
	/// formations at home have given theirs back (their auto buttons' cut).
	/// </summary>
	internal static void FillFormation(int formationId)
	{
		GiveBack(formationId);
		Formation(formationId, () => GameSendMsg.C2SAutoAddFormation(formationId));
	}

	/// <summary>The formations at home but this one give back their ships (their auto buttons' cut).</summary>
	internal static void GiveBack(int formationId)
	{
		foreach (S2CWarShipFormation other in Game.DockMgr.WarShipFormation.Where(f => f.formationId != formationId && f.state != WarshipFormationState.WFS_OUTGOING && f.state != WarshipFormationState.WFS_RALLY && f.ship.Exists(s => s.num > 0)).ToList())
		{
			Formation(other.formationId, () => GameSendMsg.C2SAutoCutFormation(other.formationId));
		}
	}

	/// <summary>Sends a formation's request and steps the game until the formation comes back.</summary>
	internal static S2CWarShipFormation Formation(int formationId, System.Action send)
	{
		S2CWarShipFormation updated = null;
		Game.OnS2COneFormation onFormation = f => updated = f.formationId == formationId ? f : updated;
		Game.Instance.OneFormation += onFormation;
		try
		{
			send();
			Client.Pump(() => updated != null);
		}
		finally
		{
			Game.Instance.OneFormation -= onFormation;
		}
		return updated;
	}

	/// <summary>
	/// Sends the fleet of a formation to a land point, as DockFormationInfo does, and returns the
	/// march the server reported.
	/// </summary>
	public static PBMarchInfo SendFleet(WorldMarchEnum type, int formationId, int landX, int landY, int pirateId = 0)
	{
		FillFormation(formationId);
		WorldUnit target = World.TransformLandToUnit(landX, landY);
		return March(() => GameSendMsg.C2SMarch(type, target.x, target.y, -1, -1, formationId, pirateId));
	}

	/// <summary>
	/// Steps the game until the march reported is in this state (100: home).
	/// </summary>
	public static PBMarchInfo Until(int marchId, int state)
	{
		PBMarchInfo changed = null;
		Game.OnS2CPlayerMarchChange onChange = m => changed = m.marchId == marchId && m.state == state ? m : changed;
		Game.Instance.S2CPlayerMarchChangeEvt += onChange;
		try
		{
			Client.Pump(() => changed != null);
		}
		finally
		{
			Game.Instance.S2CPlayerMarchChangeEvt -= onChange;
		}
		return changed;
	}

	/// <summary>
	/// Earns the rewards of landmark 9 (MinWonder: a tracking item 150 and two speed-ups 151) with the
	/// fleet of formation 7, which then comes home.
	/// </summary>
	private static void EarnLandmarkRewards()
	{
		PBMarchInfo march = SendFleet(WorldMarchEnum.LittleWonder, 7, 250, 1000);
		Until(march.marchId, 8);
		GameSendMsg.C2SMarchGoHome(march.marchId);
		Until(march.marchId, (int)MarchState.MILITARY_STATE_RETREAT_FINISH);
	}

	internal static PBMarchInfo March(System.Action send)
	{
		PBMarchInfo sent = null;
		// the march the send makes, not one under way before (a scout coming home)
		System.Collections.Generic.HashSet<int> before = new System.Collections.Generic.HashSet<int>(Game.MyMarchListMgr.MyBattleMarchInfoList.Keys);
		Game.OnS2CPlayerMarchChange onChange = m => sent = before.Contains(m.marchId) ? sent : m;
		Game.Instance.S2CPlayerMarchChangeEvt += onChange;
		try
		{
			send();
			Client.Pump(() => sent != null);
		}
		finally
		{
			Game.Instance.S2CPlayerMarchChangeEvt -= onChange;
		}
		return sent;
	}

	[Fact]
	public void InTheWorldTheMapAroundTheCityShowsTheCityOnItsTile()
	{
		Client.LogIn();
		WorldUnit tile = World.TransformLandToUnit(MyCity.x, MyCity.y);
		bool kingAsked = false;
		PBRss city = null;
		PBRss oil = null;
		Game.OnS2CWorldKingID onKing = id => kingAsked = true;
		Game.OnS2CWorldLandResDataDel onData = r =>
		{
			city = r.rsses.Find(rss => rss.roleId == Game.Instance.ClientRoleInfo.role_id && rss.type == (int)PBResType.RES_CITY) ?? city;
			oil = r.rsses.Find(rss => rss.point.x == MyCity.x && rss.point.y == MyCity.y - 4) ?? oil;
		};
		Game.Instance.S2CWorldKingIDEvt += onKing;
		Game.Instance.S2CWorldLandResDataEvt += onData;
		try
		{
			CitySceneTests.KeepingTheMap(() =>
			{
				// from the city with no panel open (the main button would first close one), the main button takes the player
				// to the world at the city; away from it, the arrow to the city (the bottom bar's DisPosition) back to it
				WorldUIMain.Instance.CloseAllUIPanel();
				Client.PressMain();
				Assert.True(WorldUIMain.Instance.isInWorld);
				World.Instance.GotoPositionByLand(MyCity.x + 20, MyCity.y);
				Client.Pump(() => WorldUIMain.Instance.BottomUI.DisPosition.activeInHierarchy);
				Client.Press(WorldUIMain.Instance.BottomUI.DisPosition);
				Client.Pump(() => kingAsked && city != null && oil != null && World.Instance.GetCurrentUnitX() == tile.x && World.Instance.GetCurrentUnitY() == tile.y);
				// every tile around the camera has its land object (Prefabs/World/WorldLandPrefab), drawn for its land
				for (int x = tile.x - World.Instance.DisplayRangeX; x <= tile.x + World.Instance.DisplayRangeX; x++)
				{
					for (int y = tile.y - World.Instance.DisplayRangeY; y <= tile.y + World.Instance.DisplayRangeY; y++)
					{
						Assert.True(((x ^ y) & 1) != 0 || World.Instance.GetWorldLandData(x, y).worldLandObj != null);
					}
				}
				WorldLandObj cityTile = World.Instance.GetWorldLandData(tile.x, tile.y).worldLandObj;
				Assert.True(cityTile.isMyCity);
				Assert.Equal("land:1pos : " + MyCity.x + "#" + MyCity.y, cityTile.name);
				// the oil field's circle, as a tap on it opens it: its amount and the two buttons of a free field (ShowRes: occupy, 7,
				// and 16) with their arrows (0, 1)
				WorldResInfo oilInfo = CityJobsTests.TapTile(MyCity.x, MyCity.y - 4);
				Assert.Equal("4,000", oilInfo.ResNum.text);
				Assert.Equal(new[] { 0, 1, 7, 16 }, Enumerable.Range(0, oilInfo.ButtonTP.Length).Where(i => oilInfo.ButtonTP[i].gameObject.activeSelf));
				World.Instance.CloseLandInfoCircle();
				// the minimap (the world's minimap button) marks the player's city; its close button, once it has faded in
				Client.Press(CitySceneTests.TopWorldButton("MinimapBtn"));
				Client.Pump(() => WorldLittleDiTuUI.Instance != null && !WorldLittleDiTuUI.Instance.TA.enabled && WorldLittleDiTuUI.Instance._BiaoJiParent.GetComponentsInChildren<UISprite>().Any(s => s.spriteName == WorldLittleDiTuUI.YourselfSprite));
				WorldLittleDiTuUI.Instance.Close();
				Client.Pump(() => WorldLittleDiTuUI.Instance == null);
				// and back to the city (the server is told)
				Client.PressMain();
				Client.Settle();
			});
		}
		finally
		{
			Game.Instance.S2CWorldKingIDEvt -= onKing;
			Game.Instance.S2CWorldLandResDataEvt -= onData;
		}
		Assert.False(WorldUIMain.Instance.isInWorld);
		Assert.Equal(0, World.Instance.KingRoleId);
		Assert.Equal((int)PBResType.RES_CITY, city.type);
		Assert.Equal(Game.Instance.ClientRoleInfo.city_name, city.roleName);
		// the map has put the city on its tile
		Assert.Equal(city.roleId, World.Instance.GetWorldLandData(tile.x, tile.y).res.roleId);
		// and the oil field of RssData row 2 south of it, a resource tile to gather (WorldResInfo.ShowRes)
		Assert.Equal((int)RssType.RES, oil.type);
		Assert.Equal(4000f, oil.leftCount);
	}

	[Fact]
	public void TwoFleetsFilledByTheirAutoButtonsAreListedAsMarchingAtTheirSpeeds()
	{
		Client.LogIn();
		// the first fleet (with the new role's carrier) and the second (with the carrier its screen's picker gave it),
		// filled by their screens' auto buttons
		GiveBack(0);
		CityJobsTests.SecondFleet();
		CityJobsTests.AutoAdd(1);
		WorldUIMain.Instance.CloseWindowsBase();
		CityJobsTests.AutoAdd(2);
		WorldUIMain.Instance.CloseWindowsBase();
		int before = Game.DockMgr.WarShipFormation.Find(f => f.formationId == 1).state;
		WorldUnit city = World.TransformLandToUnit(MyCity.x, MyCity.y);
		WorldUnit target = World.TransformLandToUnit(MyCity.x + 2, MyCity.y + 16);
		PBMarchInfo march = March(() => GameSendMsg.C2SMarch(WorldMarchEnum.OccupyLand, target.x, target.y, -1, -1, 1));
		WorldUnit tile = World.TransformLandToUnit(MyCity.x + 4, MyCity.y + 14);
		PBMarchInfo second = March(() => GameSendMsg.C2SMarch(WorldMarchEnum.OccupyLand, tile.x, tile.y, -1, -1, 2));
		// its formation is out, and so in the march queue's list
		S2CWarShipFormation formation = Game.DockMgr.WarShipFormation.Find(f => f.formationId == 1);
		Assert.Equal(WarshipFormationState.WFS_OUTGOING, formation.state);
		Assert.Contains(formation, QueueTimeBattleUI.outList);
		PBMarchInfo listed = Game.MyMarchListMgr.GetBattleMarchById(march.marchId);
		Assert.NotNull(listed);
		Assert.Equal((int)WorldMarchEnum.OccupyLand, listed.marchType);
		Assert.Equal(1, listed.state);
		Assert.Equal(MyCity.x + 2, listed.target.x);
		Assert.Equal(MyCity.y + 16, listed.target.y);
		// at its carrier's speed (DockFormationInfo's, times GameConfig 17's Arg2), in the time the client gives its way
		S2CAirCraftCarrier carrier = Game.CVMgr.CVInfoList.Find(cv => cv.produceId == formation.airCraft);
		Assert.Equal(ExlField_CVData.GetSpeedRealValue(carrier.infoId, carrier.level) * float.Parse(ExlField_GameConfig.GetArg2(17)), listed.speed);
		Assert.Equal(WorldMarchMgr.GetMoveTotalTime(new Vector2(city.x, city.y), new Vector2(target.x, target.y), listed.speed), listed.targetTime);
		// the second at its own carrier's
		Assert.Equal(1, second.state);
		S2CAirCraftCarrier secondCarrier = Game.CVMgr.CVInfoList.Find(cv => cv.produceId == Game.DockMgr.WarShipFormation.Find(f => f.formationId == 2).airCraft);
		Assert.Equal(ExlField_CVData.GetSpeedRealValue(secondCarrier.infoId, secondCarrier.level) * float.Parse(ExlField_GameConfig.GetArg2(17)), second.speed);
		// and the map draws it
		Assert.Same(listed, World.Instance.GetCachedMarchByID(march.marchId));
		// called home, both leave the list
		GameSendMsg.C2SMarchGoHome(march.marchId);
		GameSendMsg.C2SMarchGoHome(second.marchId);
		Client.Pump(() => Game.MyMarchListMgr.GetBattleMarchById(march.marchId) == null && Game.MyMarchListMgr.GetBattleMarchById(second.marchId) == null);
		Assert.Equal(before, formation.state);
		Assert.DoesNotContain(formation, QueueTimeBattleUI.outList);
	}

	[Fact]
	public void AFleetGathersAResourceTileAndBringsItsLoadHome()
	{
		Client.LogIn();
		// the oil field south of the city (RssData row 2: 4000 oil)
		long oil = Game.Instance.ClientRoleInfo.oil;
		S2CMaillInfo report = null;
		Game.OnMailNew onMail = m => report = m.accessory != null && m.accessory.gath != null ? m : report;
		Game.Instance.MailNewEvent += onMail;
		try
		{
			PBMarchInfo march = SendFleet(WorldMarchEnum.OccupyRes, 2, MyCity.x, MyCity.y - 4);
			Assert.NotEmpty(march.troop);
			PBMarchInfo gathering = Until(march.marchId, 5);
			Assert.Equal(gathering, Game.MyMarchListMgr.GetBattleMarchById(march.marchId));
			// the march queue's row (MarchQueueMore reads a gather march's 5) names its state, its tile and what it gathers
			WorldUnit field = World.TransformLandToUnit(MyCity.x, MyCity.y - 4);
			field = World.TransformUnitToViewUnit(field.x, field.y);
			MarchQueueMore row = QueueTimeBattleUI.Instance.queueTimeCpanel.GetComponentsInChildren<MarchQueueMore>(true).Single(r => r.gameObject.activeSelf && r.TargetPoint.text == "X:" + field.x + " Y:" + field.y);
			Assert.Equal(("Occupying", "Oil Field Lv.1", 4000f), (row.labName.text, row.TargetLab.text, gathering.getCount));
			// the formation is out: it is not sent again
			PBMarchInfo other = null;
			Game.OnS2CPlayerMarchChange onOther = m => other = m.marchId != march.marchId && (m.formationId == 2 || m.formationId == 99) ? m : other;
			Game.Instance.S2CPlayerMarchChangeEvt += onOther;
			WorldUnit tile = World.TransformLandToUnit(MyCity.x, MyCity.y + 4);
			// nor is a formation never filled: "This fleet has no ships."
			Assert.Equal(9020, ItemsJobsTests.Refusal(() => GameSendMsg.C2SMarch(WorldMarchEnum.OccupyRes, tile.x, tile.y, -1, -1, 99)));
			GameSendMsg.C2SMarch(WorldMarchEnum.OccupyRes, tile.x, tile.y, -1, -1, 2);
			Client.Settle();
			Game.Instance.S2CPlayerMarchChangeEvt -= onOther;
			Assert.Null(other);
			Until(march.marchId, (int)MarchState.MILITARY_STATE_RETREAT_FINISH);
		}
		finally
		{
			Game.Instance.MailNewEvent -= onMail;
		}
		// the load, and what the oil rigs have made meanwhile
		Assert.InRange(Game.Instance.ClientRoleInfo.oil, oil + 4000, oil + 4000 + 20);
		Assert.Equal(4000, report.accessory.gath.rewards.reward[0].arg1);
		Assert.Equal(MyCity.y - 4, report.accessory.gath.point.y);
		// the report tapped in its group's list: its title (Mail row 5's heading), its point and its load
		MailInfoResourceCollection view = SocialJobsTests.Tap<MailInfoResourceCollection>(report);
		Assert.Equal("Gathered at Oil field", view.MailTitleLab.text);
		Assert.EndsWith("(" + MyCity.x + ", " + (MyCity.y - 4) + ").", view.MailDescLab.text);
		Assert.Equal("+4,000", view.ResNum.text);
		WorldUIMain.Instance.CloseAllUIPanel();
	}

	[Fact]
	public void AFleetThatBeatsAnothersCampSendsItHome()
	{
		Client.LogIn();
		// the map shows the Partner's camp (10 battleships) by its city
		PBRss camp = FindPartnersCamp();
		Assert.NotNull(camp);
		S2CMaillInfo report = null;
		Game.OnMailNew onMail = m => report = m.accessory != null && m.accessory.fightMail != null && m.accessory.fightMail.defenser.leader.roleId == camp.roleId ? m : report;
		Game.Instance.MailNewEvent += onMail;
		PBMarchInfo march;
		try
		{
			march = SendFleet(WorldMarchEnum.AttackLand, 11, camp.point.x, camp.point.y);
			Client.Pump(() => report != null);
		}
		finally
		{
			Game.Instance.MailNewEvent -= onMail;
		}
		Assert.Equal(1, report.accessory.fightMail.attackOrdefen);
		Assert.Equal(Game.Instance.ClientRoleInfo.role_id, report.accessory.fightMail.attacker.leader.roleId);
		Until(march.marchId, (int)MarchState.MILITARY_STATE_RETREAT_FINISH);
		// beaten, the camp has gone home
		Assert.Null(FindPartnersCamp());
	}

	private static PBRss FindPartnersCamp()
	{
		return FindAround().rsses.Find(r => r.type == (int)PBResType.RES_STATIONED && r.roleName == GameServerStandIn.ServerWorld.PartnerName);
	}

	internal static S2CRsses FindAround()
	{
		S2CRsses around = null;
		// (the reply around the city, not one the map asked for elsewhere)
		Game.OnS2CWorldLandResDataDel onData = r => around = r.rsses.Exists(rss => rss.roleId == Game.Instance.ClientRoleInfo.role_id && rss.type == (int)PBResType.RES_CITY) ? r : around;
		Game.Instance.S2CWorldLandResDataEvt += onData;
		try
		{
			GameSendMsg.GetWorldBuildLandData(MyCity.x, MyCity.y, 500, 500, Game.Instance.ClientRoleInfo.serverId);
			Client.Pump(() => around != null);
		}
		finally
		{
			Game.Instance.S2CWorldLandResDataEvt -= onData;
		}
		return around;
	}

	[Fact]
	public void EachScoutTakesThePriceItsScoutScreenShows()
	{
		Client.LogIn();
		// another's city (GameConfig 67: Arg1 + Arg2 x level) from the map city window's scout button, which a free march
		// slot lets through (the dock's boost 55), and from its tile's circle
		PBRss city = FindAround().rsses.Find(r => r.type == (int)PBResType.RES_CITY && r.roleId != Game.Instance.ClientRoleInfo.role_id && !Game.AlliancesMgr.isInMyAlliance(r.roleId));
		int arg1 = int.Parse(ExlField_GameConfig.GetArg1(67));
		int arg2 = int.Parse(ExlField_GameConfig.GetArg2(67));
		WorldUIMain.Instance.WorldCityInfoLocal(new WorldLandData { res = city });
		Assert.Equal(arg1 + arg2 * city.level, Scout(() => Object.FindObjectOfType<WorldLandCityUIInfo>().SendMessage("OnScout")));
		WorldUIMain.Instance.CloseUIWindow(0);
		// the own city's window, while the map tells of that city and then of the own one: it keeps the own city, to be
		// entered, not attacked
		PBRss own = FindAround().rsses.Find(r => r.type == (int)PBResType.RES_CITY && r.roleId == Game.Instance.ClientRoleInfo.role_id);
		WorldUIMain.Instance.WorldCityInfoLocal(new WorldLandData { res = own });
		WorldLandCityUIInfo window = Object.FindObjectOfType<WorldLandCityUIInfo>();
		bool told = false;
		Game.OnS2CLandResChange onTold = r => told |= r.point.x == MyCity.x && r.point.y == MyCity.y;
		Game.Instance.S2CLandResChangeEvt += onTold;
		try
		{
			GameSendMsg.GetWorldBuildLandInfo(city.point.x, city.point.y);
			GameSendMsg.GetWorldBuildLandInfo(MyCity.x, MyCity.y);
			Client.Pump(() => told);
		}
		finally
		{
			Game.Instance.S2CLandResChangeEvt -= onTold;
		}
		Assert.Equal(own.roleName, window.CityName.text);
		Assert.True(window.EnterCityBtn.activeSelf);
		Assert.False(window.AttackBtn.activeSelf || window.ScoutBtn.activeSelf);
		WorldUIMain.Instance.CloseUIWindow(0);
		S2CWonderInfo wonder = null;
		S2CMaillInfo report = null;
		S2CMaillInfo landmarkReport = null;
		Game.OnS2CShowWonderInfoDel onWonder = w => wonder = w;
		Game.OnMailNew onMail = m => report = m.accessory != null && m.accessory.watchMail != null && m.accessory.watchMail.is_wonder ? m : report;
		Game.OnMailNew onLandmark = m => landmarkReport = m.accessory != null && m.accessory.watchMail != null && m.accessory.watchMail.point.x == 250 && m.accessory.watchMail.point.y == 1000 ? m : landmarkReport;
		Game.Instance.OnS2CShowWonderInfoEvt += onWonder;
		Game.Instance.MailNewEvent += onMail;
		Game.Instance.MailNewEvent += onLandmark;
		try
		{
			CitySceneTests.KeepingTheMap(() =>
			{
				Client.PressMain();
				Assert.Equal(arg1 + arg2 * city.level, Scout(AllianceJobsTests.CityInfo(city).OnScout));
				// a landmark's circle (MinWonder 9 at (250, 1000)): by its level too
				WorldResInfo landmark = AllianceJobsTests.CityInfo(new PBRss { point = new PBPoint { x = 250, y = 1000 } });
				Assert.Equal((int)PBResType.RES_LITTLE_WONDER, World.Instance.data.res.type);
				Assert.Equal(arg1 + arg2 * World.Instance.data.res.level, Scout(landmark.OnScout));
				// the wonder's circle with its info (WorldUIMain.InitWonder): Arg3, and its scout reports the wonder
				WorldUnit at = World.TransformUnitToLand(World.QijiPositionUnit.x, World.QijiPositionUnit.y);
				WorldResInfo circle = AllianceJobsTests.CityInfo(new PBRss { point = new PBPoint { x = at.x, y = at.y } });
				Client.Pump(() => wonder != null);
				Assert.Equal(ExlField_GameConfig.GetArg3(67), Scout(circle.OnScout).ToString());
				Client.PressMain();
			});
			Client.Pump(() => report != null && landmarkReport != null);
		}
		finally
		{
			Game.Instance.OnS2CShowWonderInfoEvt -= onWonder;
			Game.Instance.MailNewEvent -= onMail;
			Game.Instance.MailNewEvent -= onLandmark;
		}
		// the landmark's report (not the great wonder's, which shows text 1399 for its point) tapped in its group's list
		Assert.Equal("At (250, 1000)", SocialJobsTests.Tap<MailInfoSpyOnSuccess>(landmarkReport).MailSubTitleLabel.text);
		WorldUIMain.Instance.CloseAllUIPanel();
		// the map tile reads its type as the screens compare it (WorldArmSendFormationUI: 7 to 10 resources)
		Assert.Equal((int)RssType.CITY, (int)PBResType.RES_CITY);
		Assert.InRange((int)PBResType.RES_ELECTRIC, (int)RssType.RES, (int)RssType.GOLD);
	}

	/// <summary>A scout button pressed, and the scout screen's (WorldScoutUI.OnScout): the price it shows, which the scout took.</summary>
	private static int Scout(System.Action press)
	{
		press();
		// the circle's closing tween ends before the screen (or the protection's confirmation) opens
		Client.Pump(() => Object.FindObjectOfType<WorldScoutUI>() != null || (LoginTests.MessageBox() != null && LoginTests.MessageBox().Box.activeInHierarchy));
		if (Game.BufferMgr.IsMyCityInProtect())
		{
			LoginTests.MessageBox(ExlDataMgr.GetText(1226)).m_OkBtn.SendMessage("OnClick");
		}
		WorldScoutUI scout = Object.FindObjectOfType<WorldScoutUI>();
		int cost = int.Parse(scout.Cost.text);
		long before = Game.Instance.ClientRoleInfo.uranium;
		Assert.Equal((int)WorldMarchEnum.Scout, March(scout.OnScout).marchType);
		// the price taken once (the reactor may have made a little since, less than a price)
		Assert.InRange(Game.Instance.ClientRoleInfo.uranium, before - cost, before - 1);
		return cost;
	}

	[Fact]
	public void AMarchCalledHomeTurnsBackAndEndsAtHome()
	{
		Client.LogIn();
		int marchId = SendFleet(WorldMarchEnum.AttackLand, 3, MyCity.x + 2, MyCity.y + 4).marchId;
		PBMarchInfo changed = null;
		int returning = 0;
		Game.OnS2CPlayerMarchChange onChange = m => changed = m.marchId == marchId ? m : changed;
		Game.Instance.S2CPlayerMarchChangeEvt += onChange;
		try
		{
			GameSendMsg.C2SMarchGoHome(marchId);
			Client.Pump(() => changed != null);
			// 6: returning (WorldMarchMgr, WorldUIMain.GetMarchTypeName)
			returning = Game.MyMarchListMgr.GetBattleMarchById(marchId).state;
			// back home, the march has ended and leaves the list
			Client.Pump(() => changed.state != returning);
		}
		finally
		{
			Game.Instance.S2CPlayerMarchChangeEvt -= onChange;
		}
		Assert.Equal(6, returning);
		Assert.Equal((int)MarchState.MILITARY_STATE_RETREAT_FINISH, changed.state);
		Assert.Null(Game.MyMarchListMgr.GetBattleMarchById(marchId));
	}

	[Fact]
	public void AMarchUnderWayIsSpedUpAndRecalledFromTheMarchListAndNotWithoutTheirItems()
	{
		Client.LogIn();
		EarnLandmarkRewards();
		int speedUps = Game.ItemsMgr.ItemOwnCount(151);
		// the world's clock at its own pace (the tests' stand-in runs it 50 times as fast) while this march is out, so that
		// it is still on its way when the list acts on it, however fast the machine
		System.Reflection.FieldInfo clock = typeof(GameServerStandIn.GameServer).GetField("_clock", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		object pace = clock.GetValue(Client.Server);
		clock.SetValue(Client.Server, 1f);
		// a long way, to the open sea north of the landmarks
		PBMarchInfo march = SendFleet(WorldMarchEnum.AttackLand, 4, 240, 1490);
		float way = march.targetTime;
		PBMarchInfo changed = null;
		Game.OnS2CPlayerMarchChange onChange = m => changed = m.marchId == march.marchId ? m : changed;
		Game.Instance.S2CPlayerMarchChangeEvt += onChange;
		try
		{
			// ItemSingle.InitItemSingleByRecall: no recall item is owned, nor the gold of its Cost
			Assert.Equal(0, Game.ItemsMgr.ItemOwnCount(ItemID.ITEM_RECALL_ID));
			CitySceneTests.WithNoGoldOnTheServer(() => Assert.Equal(-10100, ItemsJobsTests.Refusal(() => GameSendMsg.C2SRecall(march.marchId, MyCity.x, MyCity.y, 0f, 0f))));
			// an item that is not of the speed-up box (ItemBox 7): "That item doesn't speed this up."
			Assert.Equal(9010, ItemsJobsTests.Refusal(() => GameSendMsg.C2SMarchSpeedUp(march.marchId, 150)));
			Client.Settle();
			Assert.Null(changed);
			// the marches' list (the world's marches button): the march's row, whose speed-up opens the box's items with the
			// march's time left, and the speed-up the box offers cuts it by its Arg1 (50 %)
			Client.InTheMarchesList(list =>
			{
				WorldMarchItemUI row = list.Grid.GetComponentsInChildren<WorldMarchItemUI>().Single(r => r.Btn1.GetComponent<UIButtonMessage>().functionName == "OnRecall");
				// the row names the march's state (WorldUIMain.GetMarchTypeName: 1 marching)
				Assert.Equal("Marching", row.Name.text);
				Client.Press(row.Btn4);
				ItemCommon items = Object.FindObjectOfType<ItemCommon>();
				PBMarchInfo listed = Game.MyMarchListMgr.GetBattleMarchById(march.marchId);
				UILabel left = items.QueuetimeObj.GetComponent<QueueTimeMarchInItem>().timeLab;
				Client.Pump(() => listed.curTime > 0 && left.text == DateTimeExtend.ToSmartTimeFormatString((int)(listed.targetTime - listed.curTime)));
				// it names the march and, in turn, where it goes (its queue's SlotsType row)
				UILabel name = items.QueuetimeObj.GetComponent<QueueTimeMarchInItem>().labName;
				WorldUnit to = World.TransformLandToViewUnit(listed.target.x, listed.target.y);
				Client.Pump(() => name.text == "Marching");
				Client.Pump(() => name.text == "To (" + to.x + ", " + to.y + ")");
				items.GetComponentsInChildren<ItemInfo>().Single(i => i.ItemId == 151).SendMessage("ClickItemBtn");
				Client.Pump(() => changed != null);
				WorldUIMain.Instance.CloseUIWindow(0);
				Assert.Equal(1, changed.state);
				// the rest of the way from where it was sped up takes half the time
				Assert.InRange(changed.targetTime - changed.curTime, (way - changed.curTime) / 2 - way / 100, (way - changed.curTime) / 2 + way / 100);
				Assert.Equal(speedUps - 1, Game.ItemsMgr.ItemOwnCount(151));
				// its recall, for the recall item's Cost in gold (ItemSingle's buy mode), turns it home from where it is
				changed = null;
				Client.Press(row.Btn1);
				ItemSingle recall = Object.FindObjectOfType<ItemSingle>();
				Client.Settle();
				recall.SendMessage("ClickUseItem");
				Client.Pump(() => changed != null);
				Assert.Equal(6, changed.state);
				Assert.Equal("Returning", row.Name.text);
				// its way to the march: the list closes and the map comes to where the march is on it
				Vector3 at = World.Instance.GetWorldMarchMgr(march.marchId).MarchGotoPosition;
				WorldUnit there = World.TransfromPixelToUnit(at.x, at.y);
				Client.Press(row.Btn3);
				Assert.Empty(WorldUIMain.Instance.uiPanelStack);
				Client.Pump(() => System.Math.Abs(World.Instance.GetCurrentUnitX() - there.x) <= 1 && System.Math.Abs(World.Instance.GetCurrentUnitY() - there.y) <= 1);
			});
			// home, its way ends
			Client.Pump(() => changed.state == (int)MarchState.MILITARY_STATE_RETREAT_FINISH);
		}
		finally
		{
			Game.Instance.S2CPlayerMarchChangeEvt -= onChange;
			clock.SetValue(Client.Server, pace);
		}
	}

	[Fact]
	public void ARallyWaitingItsTimeShowsItsTroopsTakesAnIconAndIsCancelled()
	{
		Client.LogIn();
		FillFormation(9);
		WorldUnit target = World.TransformLandToUnit(MyCity.x + 1, MyCity.y + 1);
		// WorldArmSendFormationUI: a city rally with a minute to gather
		PBMarchInfo rally = March(() => GameSendMsg.C2SMarch(WorldMarchEnum.CityRally, target.x, target.y, -1, -1, 9, 0, null, 60));
		// WorldMarchItemUI reads a waiting rally (7) of PBMarchType.marchCityRally: troops from the server, cancel button
		Assert.Equal((int)PBMarchType.marchCityRally, rally.marchType);
		Assert.Equal(7, rally.state);
		PBMarchInfo changed = null;
		Game.OnS2CPlayerMarchChange onChange = m => changed = m.marchId == rally.marchId ? m : changed;
		Game.Instance.S2CPlayerMarchChangeEvt += onChange;
		try
		{
			// WorldMyMarchSelectItem: a special icon of MarchIcon; one with no row is refused
			GameSendMsg.C2SSETMARCHICON(rally.marchId.ToString(), "99");
			Client.Settle();
			Assert.Null(changed);
			GameSendMsg.C2SSETMARCHICON(rally.marchId.ToString(), "2");
			Client.Pump(() => changed != null);
		}
		finally
		{
			Game.Instance.S2CPlayerMarchChangeEvt -= onChange;
		}
		Assert.Equal("2", Game.MyMarchListMgr.GetBattleMarchById(rally.marchId).icon);
		// the marches' list (the world's marches button): the rally's row, whose troops button shows the troops the server
		// tells for the rally, and its cancel button
		PBMarchInfo troops = null;
		Game.OnS2CGetRallyTroops onTroops = m => troops = m;
		Game.Instance.onS2CGetRallyTroops += onTroops;
		try
		{
			Client.InTheMarchesList(list =>
			{
				WorldMarchItemUI row = list.Grid.GetComponentsInChildren<WorldMarchItemUI>().Single(r => r.Btn1.GetComponent<UIButtonMessage>().functionName == "OnRallyCancel");
				Client.Press(row.Btn2);
				Client.Pump(() => troops != null && Object.FindObjectOfType<CmWinMainUI>() != null);
				WorldUIMain.Instance.CloseUIWindow(0);
				Client.Press(row.Btn1);
				Until(rally.marchId, (int)MarchState.MILITARY_STATE_RETREAT_FINISH);
			});
		}
		finally
		{
			Game.Instance.onS2CGetRallyTroops -= onTroops;
		}
		// the rally's own troops among them (a partner of the player's alliance may have joined it; the window sorts them
		// by ship)
		Assert.All(rally.troop, t => Assert.Contains(troops.troop, r => r.key == t.key && r.value == t.value));
	}

	[Fact]
	public void ABookmarkIsAddedRenamedAndDeleted()
	{
		Client.LogIn();
		S2CBookMarkInfo added = null;
		S2CBookMarkInfo edited = null;
		int deleted = 0;
		Game.BookMarkAddDelegate onAdd = m => added = m;
		Game.BookMarkEditDelegate onEdit = m => edited = m;
		Game.BookMarkDeleteDelegate onDelete = id => deleted = id;
		Game.Instance.BookMarkAddEvt += onAdd;
		Game.Instance.BookMarkEditEvt += onEdit;
		Game.Instance.BookMarkDeleteEvt += onDelete;
		try
		{
			GameSendMsg.C2SBookMarkAdd("Home", 1, MyCity.x, MyCity.y);
			Client.Pump(() => added != null);
			Assert.Contains(Game.BookMarkMgr.bookMarkInfoList, m => m.id == added.id && m.name == "Home" && m.point.x == MyCity.x);
			// the world view's bookmarks button lists it
			CitySceneTests.KeepingTheMap(() =>
			{
				Client.PressMain();
				Client.Press(CitySceneTests.TopWorldButton("BookmarksBtn"));
				Client.Pump(() => Object.FindObjectsOfType<WorldCollectItemUI>().Any(r => r.Name.text == "Home"));
				WorldUIMain.Instance.CloseUIWindow(0);
				Client.PressMain();
			});

			GameSendMsg.C2SBookMarkEdit(added.id, "Harbour", 2, MyCity.x, MyCity.y);
			Client.Pump(() => edited != null);
			S2CBookMarkInfo mark = Game.BookMarkMgr.bookMarkInfoList.Find(m => m.id == added.id);
			Assert.Equal("Harbour", mark.name);
			Assert.Equal(2, mark.type);

			GameSendMsg.C2SBookMarkDelete(added.id);
			Client.Pump(() => deleted == added.id);
			Assert.DoesNotContain(Game.BookMarkMgr.bookMarkInfoList, m => m.id == added.id);
		}
		finally
		{
			Game.Instance.BookMarkAddEvt -= onAdd;
			Game.Instance.BookMarkEditEvt -= onEdit;
			Game.Instance.BookMarkDeleteEvt -= onDelete;
		}
	}

	[Fact]
	public void SharedPointsShowInTheKingdomChatWithTheirNames()
	{
		Client.LogIn();
		PBChatMessage shared = null;
		Game.OnS2CChatUpdate onChat = m => shared = m.display_content.Count > 0 && m.display_content[0] == 32 ? m : shared;
		Game.Instance.ChatUpdate += onChat;
		try
		{
			// WorldResInfo.ShareLand: open sea (WorldLand 11) and the oil field (WorldBuilding type 7)
			GameSendMsg.C2SShareLand(ExlField_LocExchange.SHARE_LAND, "11", 0, MyCity.x + 1, MyCity.y + 1);
			Client.Pump(() => shared != null);
			Assert.Contains("Open Sea", Chating.getContent(shared));
			Assert.Contains("X:" + (MyCity.x + 1) + " Y:" + (MyCity.y + 1), Chating.getContent(shared));
			shared = null;
			GameSendMsg.C2SShareLand(ExlField_LocExchange.SHARE_RES, "7", 1, MyCity.x, MyCity.y - 4);
			Client.Pump(() => shared != null);
			Assert.Contains("Oil Field", Chating.getContent(shared));
			// a city by its name, and a pirate base as PirateUI.ShareBtn sends it (kind 1)
			shared = null;
			GameSendMsg.C2SShareLand(0, Game.Instance.ClientRoleInfo.city_name, 1, MyCity.x, MyCity.y);
			Client.Pump(() => shared != null);
			Assert.StartsWith(Game.Instance.ClientRoleInfo.city_name + " at X:", Chating.getContent(shared));
			shared = null;
			GameSendMsg.C2SShareLand(1, ExlDataMgr.GetText(3966), 1, MyCity.x + 5, MyCity.y + 5);
			Client.Pump(() => shared != null);
			Assert.StartsWith("Pirate Base at X:", Chating.getContent(shared));
		}
		finally
		{
			Game.Instance.ChatUpdate -= onChat;
		}
	}

	[Fact]
	public void ACityFoundAtItsTileIsTrackedOnTheWatchList()
	{
		Client.LogIn();
		S2CTrackLocal found = null;
		S2CWatchInfo watched = null;
		Game.OnAddTrackingPositonDel onFound = t => found = t;
		Game.OnUpdateWatchTowerInfoListDel onWatch = w => watched = w;
		// WorldLandCityUIInfo asks who is at the city's tile; WorldUIMain offers the tracking item for it in ItemSingle
		System.Func<ItemSingle> offer = () =>
		{
			found = null;
			GameSendMsg.C2SAddTrackingPosRoleId(TrackingType.City, MyCity.x, MyCity.y, 0);
			Client.Pump(() => found != null);
			return Object.FindObjectOfType<ItemSingle>();
		};
		Game.Instance.OnAddTrackingPositonEvt += onFound;
		Game.Instance.OnUpdateWatchTowerInfoListEvt += onWatch;
		// a tracking item, earned at a landmark
		EarnLandmarkRewards();
		int owned = Game.ItemsMgr.ItemOwnCount(150);
		int cost = ExlField_Item.GetItemCost(150);
		long gold;
		try
		{
			ItemSingle window = offer();
			Assert.Equal(1, found.target);
			Assert.Equal(Game.Instance.ClientRoleInfo.role_id, found.track_role_id);
			Assert.NotNull(window);
			Assert.Contains(found.name, window.Title.text);

			// the player uses the item: WorldUIMain.AddTracking sends the target found
			window.SendMessage("ClickUseItem");
			Client.Pump(() => watched != null);
			Assert.Equal(owned - 1, Game.ItemsMgr.ItemOwnCount(150));
			// with the tracking items all used (each use answered with its track), ItemSingle offers the item for its
			// Cost, which the track takes in gold
			while (Game.ItemsMgr.ItemOwnCount(150) > 0)
			{
				int left = Game.ItemsMgr.ItemOwnCount(150);
				watched = null;
				GameSendMsg.C2SAddTracking(found.track_role_id, found.point, found.name, found.countryId, found.allianceName, found.allianceTag);
				Client.Pump(() => Game.ItemsMgr.ItemOwnCount(150) < left && watched != null);
			}
			window = offer();
			Assert.True(window.Bg.activeSelf);
			Assert.Equal(GameCoinUtil.ToQianFenHaoString(cost), window.CostNum.text);
			gold = Game.Instance.ClientRoleInfo.gold;
			watched = null;
			window.SendMessage("ClickUseItem");
			Client.Pump(() => watched != null);
		}
		finally
		{
			Game.Instance.OnAddTrackingPositonEvt -= onFound;
			Game.Instance.OnUpdateWatchTowerInfoListEvt -= onWatch;
		}
		Assert.Equal(gold - cost, Game.Instance.ClientRoleInfo.gold);
		// and refused without the gold
		CitySceneTests.WithNoGoldOnTheServer(() => Assert.Equal(-10100, ItemsJobsTests.Refusal(() => GameSendMsg.C2SAddTracking(found.track_role_id, found.point, found.name, found.countryId, found.allianceName, found.allianceTag))));
		S2CWatchInfo track = Game.MyMarchListMgr.GetWatchTowerInfoByIdAndType(watched.id, (int)WatchInfoType.WATCH_NPC_TRACK_INFO);
		Assert.NotNull(track);
		Assert.Equal(found.track_role_id, track.track.trackRoleId);
		Assert.Equal(MyCity.x, track.track.point.x);
		// the radar's screen, opened as the radar's building opens it (its Building row's prefab), lists the track
		WatchTowerMain radar = (WatchTowerMain)WorldUIMain.Instance.OpenCommonUIPanelBase(ExlField_Building.GetBuildingPrefabsStr((int)BuildingType.Radar), 0);
		radar.Init(Game.CityMgr.BuildingInfoWithType(BuildingType.Radar)[0]);
		Client.Pump(() => radar.Grid.GetComponentsInChildren<WatchTowerItem>().Length > 0);
		Assert.NotEmpty(radar.Grid.GetComponentsInChildren<WatchTowerItem>());
		WorldUIMain.Instance.CloseLastUIPanel();
	}

	[Fact]
	public void AWantedPirateChosenForAFleetFillsItsSlot()
	{
		Client.LogIn();
		bool updated = false;
		Game.OnWantedPirateUpdate onUpdate = () => updated = true;
		Game.Instance.WantedPirateUpdateEve += onUpdate;
		try
		{
			// PirateFindEditUI.Close: formation 2 wants type 2 level 5, id (2 - 1) * 21 + 5
			GameSendMsg.C2SPirateWantedUpdate(2, 26);
			Client.Pump(() => updated);
		}
		finally
		{
			Game.Instance.WantedPirateUpdateEve -= onUpdate;
		}
		Assert.Equal(26, Game.PirateMgr.GetPirateIdByKey(2));
		// a base whose cooldown is over comes back (PirateMgr.OnePirateCDEnd draws a new pirate from PirateRnd)
		WorldUnit basePoint = World.TransformLandToUnit(MyCity.x + 5, MyCity.y + 5);
		GameSendMsg.C2SPirateTimeEnd(MyCity.x + 5, MyCity.y + 5);
		Client.Pump(() => Game.PirateMgr.GetADictionary("Pirate" + basePoint.x + basePoint.y) != null);
		// a pirate with no PirateData row is not wanted, nor attacked
		GameSendMsg.C2SPirateWantedUpdate(2, 999);
		FillFormation(10);
		PBMarchInfo sent = null;
		Game.OnS2CPlayerMarchChange onSent = m => sent = m.formationId == 10 || m.formationId == 20 ? m : sent;
		Game.Instance.S2CPlayerMarchChangeEvt += onSent;
		GameSendMsg.C2SMarch(WorldMarchEnum.PVEAttack, basePoint.x, basePoint.y, -1, -1, 10, 999);
		Client.Settle();
		Assert.Null(sent);
		Assert.Equal(26, Game.PirateMgr.GetPirateIdByKey(2));
		// in the world view a base's tile (Start's layout: x + y a multiple of 6) saves its pirate's level and count
		int bx = MyCity.x + 3, by = MyCity.y + 9 - (MyCity.x + MyCity.y + 12) % 6;
		WorldUnit bu = World.TransformLandToUnit(bx, by);
		S2CMaillInfo report = null;
		Game.OnMailNew onMail = m => report = m.accessory != null && m.accessory.fightMail != null && m.accessory.fightMail.defenser.leader.point.x == bx && m.accessory.fightMail.defenser.leader.point.y == by ? m : report;
		Game.Instance.MailNewEvent += onMail;
		PirateData pirate = null;
		try
		{
			CitySceneTests.KeepingTheMap(() =>
			{
				Client.PressMain();
				World.Instance.GotoPositionByLand(bx, by);
				Client.Settle();
				Assert.Equal("land:11pos : " + bx + "#" + by, World.Instance.GetWorldLandData(bu.x, bu.y).worldLandObj.name);
				// the wanted list (WorldTop's pirate search button): each row names its pirate (its PirateData name less the level)
				Client.Press(WorldTop.Instance.FindPirateBtn.gameObject);
				PirateFindItem[] wanted = Object.FindObjectsOfType<PirateFindItem>();
				Assert.NotEmpty(wanted);
				Assert.All(wanted, r => Assert.Equal(ExlField_PirateData.GetPirateNameByID(r.PirateFindId), r.Title.text + " Lv" + r.FindPirateLevel));
				WorldUIMain.Instance.CloseAllWindows();
				pirate = Game.PirateMgr.GetADictionary("Pirate" + bu.x + bu.y);
				// a tap on the base opens its window (PirateUI) at the base, whose attack button (its Res: type 11 at the base)
				// opens the fleets' list: formation 20's row, its formation screen's OK
				FillFormation(20);
				World.Instance.GetWorldLandData(bu.x, bu.y).worldLandObj.SendMessage("OnClick");
				PirateUI window = Object.FindObjectOfType<PirateUI>();
				WorldUnit view = World.TransformUnitToViewUnit(bu.x, bu.y);
				Assert.Equal("(" + view.x + "," + view.y + ")", window.PirateLocation.text);
				window.OnAttack();
				string row = "Formation" + (Game.DockMgr.WarShipFormation.FindIndex(f => f.formationId == 20) + 1);
				Object.FindObjectOfType<WorldArmSendFormationUI>().GetComponentsInChildren<DockFormationlist>().First(r => r.name == row).OpenDetail();
				Client.Pump(() => !Object.FindObjectOfType<DockFormationInfo>().IsInvoking("InitPosition"));
				Object.FindObjectOfType<DockFormationInfo>().IfSendArmy();
				// the fight's report comes, and the fleet home (what it lost leaves its formation)
				Client.Pump(() => report != null && sent != null && sent.state == (int)MarchState.MILITARY_STATE_RETREAT_FINISH);
				Client.PressMain();
			});
		}
		finally
		{
			Game.Instance.S2CPlayerMarchChangeEvt -= onSent;
			Game.Instance.MailNewEvent -= onMail;
		}
		Assert.InRange(pirate.Level, 1, 5);
		Assert.Equal((int)WorldMarchEnum.PVEAttack, sent.marchType);
		Assert.Equal(pirate.Level + pirate.num * 21, sent.pirateId);
		Assert.Equal(sent.pirateId, report.accessory.fightMail.defenser.leader.pirateId);
		// a won battle's report (Mail row 11)
		Assert.Equal(11, report.branch_type);
	}

	[Fact]
	public void TheWonderPopupShowsTheWonderAndTheWarViewNoWar()
	{
		Client.LogIn();
		S2CWonderInfo wonder = null;
		bool marches = false;
		S2CWonderWar war = null;
		S2CWonderWar told = null;
		Game.OnS2CShowWonderInfoDel onWonder = w => wonder = w;
		Game.OnS2CMiracleWarMarch onMarches = m => marches = true;
		Game.OnS2CMiracleWarMarchStateNoAction onNoWar = w => war = w;
		Game.OnS2CMiracleWar onWar = w => told = w;
		Game.Instance.OnS2CShowWonderInfoEvt += onWonder;
		Game.Instance.OnS2CMiracleWarMarchEvt += onMarches;
		Game.Instance.OnS2CMiracleWarMarchStateNoActionEvt += onNoWar;
		Game.Instance.OnS2CMiracleWarEvt += onWar;
		try
		{
			// a tap on the wonder's tile asks for its info, with which its circle shows its four buttons (ShowWonder: 11, 18, 19
			// and 20) with their arrows (0 to 3)
			CitySceneTests.KeepingTheMap(() =>
			{
				Client.PressMain();
				WorldUnit at = World.TransformUnitToLand(World.QijiPositionUnit.x, World.QijiPositionUnit.y);
				WorldResInfo circle = CityJobsTests.TapTile(at.x, at.y);
				Client.Pump(() => wonder != null);
				Assert.Equal(new[] { 0, 1, 2, 3, 11, 18, 19, 20 }, Enumerable.Range(0, circle.ButtonTP.Length).Where(i => circle.ButtonTP[i].gameObject.activeSelf));
				World.Instance.CloseLandInfoCircle();
				Client.PressMain();
			});
			// a scout on its way does not attack
			March(() => GameSendMsg.C2SMarch(WorldMarchEnum.Scout, World.QijiPositionUnit.x, World.QijiPositionUnit.y, 0, -1, 0, 0, null, 0, -1, null));
			GameSendMsg.C2S_OPEN_WONDER_WAR(0);
			Client.Pump(() => marches && war != null);
		}
		finally
		{
			Game.Instance.OnS2CShowWonderInfoEvt -= onWonder;
			Game.Instance.OnS2CMiracleWarMarchEvt -= onMarches;
			Game.Instance.OnS2CMiracleWarMarchStateNoActionEvt -= onNoWar;
			Game.Instance.OnS2CMiracleWarEvt -= onWar;
		}
		// the war state told to the global listeners is the one that came
		Assert.Same(war, told);
		// the wonder tile (WorldUIMain.InitWonder takes type 4) at the wonder's cell
		WorldUnit unit = World.TransformLandToUnit(wonder.wonder.point.x, wonder.wonder.point.y);
		Assert.Equal(4, wonder.wonder.type);
		Assert.Equal(World.QijiPositionUnit.x, unit.x);
		Assert.Equal(World.QijiPositionUnit.y, unit.y);
		Assert.Equal(string.Empty, wonder.king);
		Assert.Equal((int)ProWarStage.NOT_WAR, Game.MiracleMgr.MiracleTitle.waring_state);
		Assert.Empty(Game.MiracleMgr.GuardList);
		Assert.Empty(Game.MiracleMgr.ActionList);
	}

	[Fact]
	public void AFleetAtALandmarkHoldsItAndShowsInThatLandmarksWarOnly()
	{
		Client.LogIn();
		// MinWonder 9 stands at (250, 1000): its circle's rewards button (WorldResInfo.OnLittleWonder) opens its rewards, which
		// name it as WorldBuilding's row of its id does
		CitySceneTests.KeepingTheMap(() =>
		{
			Client.PressMain();
			CityJobsTests.TapTile(250, 1000).OnLittleWonder();
			Client.Pump(() => Object.FindObjectOfType<MinMiracleReward>() != null);
			Assert.Equal("Landmark", Object.FindObjectOfType<MinMiracleReward>().mirHeard.minMiracleName.text);
			// closed once its opening's tween has put it on the panels' stack (one still opening would go there after the close)
			Client.Pump(() => WorldUIMain.Instance.uiPanelStack.Count > 0);
			WorldUIMain.Instance.CloseAllUIPanel();
			Client.PressMain();
		});
		PBMarchInfo march = SendFleet(WorldMarchEnum.LittleWonder, 6, 250, 1000);
		Until(march.marchId, 8);
		bool marches = false;
		Game.OnS2CMiracleWarMarch onMarches = m => marches = true;
		Game.Instance.OnS2CMiracleWarMarchEvt += onMarches;
		try
		{
			GameSendMsg.C2S_OPEN_WONDER_WAR(9);
			Client.Pump(() => marches);
			Assert.Single(Game.MiracleMgr.GuardList);
			marches = false;
			GameSendMsg.C2S_OPEN_WONDER_WAR(11);
			Client.Pump(() => marches);
			Assert.DoesNotContain(Game.MiracleMgr.GuardList, g => g.MriacleMarch.marchId == march.marchId);
			// no landmark 10
			marches = false;
			GameSendMsg.C2S_OPEN_WONDER_WAR(10);
			Client.Settle();
			Assert.False(marches);
		}
		finally
		{
			Game.Instance.OnS2CMiracleWarMarchEvt -= onMarches;
		}
		GameSendMsg.C2SMarchGoHome(march.marchId);
		Until(march.marchId, (int)MarchState.MILITARY_STATE_RETREAT_FINISH);
	}

	[Fact]
	public void ALandmarkHeldByAnotherIsWonInABattleThatGivesAVideoAndPoints()
	{
		Client.LogIn();
		// the Partner's 10 battleships hold landmark 11 (MinWonder: 262, 1050): its circle's scout button, which names the
		// holder, sends the scout to the landmark
		PBMarchInfo scout = null;
		System.Collections.Generic.HashSet<int> before = new System.Collections.Generic.HashSet<int>(Game.MyMarchListMgr.MyBattleMarchInfoList.Keys);
		Game.OnS2CPlayerMarchChange onScout = m => scout = m.marchType == (int)WorldMarchEnum.Scout && !before.Contains(m.marchId) ? m : scout;
		Game.Instance.S2CPlayerMarchChangeEvt += onScout;
		try
		{
			CitySceneTests.KeepingTheMap(() =>
			{
				Client.PressMain();
				WorldResInfo landmark = AllianceJobsTests.CityInfo(new PBRss { point = new PBPoint { x = 262, y = 1050 } });
				Assert.Equal(GameServerStandIn.ServerWorld.PartnerName, World.Instance.data.res.roleName);
				Scout(landmark.OnScout);
				Client.PressMain();
			});
		}
		finally
		{
			Game.Instance.S2CPlayerMarchChangeEvt -= onScout;
		}
		Assert.Equal((262, 1050), (scout.target.x, scout.target.y));
		int points = 0;
		Game.OnS2CWONDER_SEE_SCORE onScore = s => points = s.value;
		Game.Instance.S2CWONDER_SEE_SCORE_Event += onScore;
		PBMarchInfo march = SendFleet(WorldMarchEnum.LittleWonder, 8, 262, 1050);
		try
		{
			// MiracleActioningUI: the fleet on its way attacks, the Partner's guard defends
			bool marches = false;
			Game.OnS2CMiracleWarMarch onMarches = m => marches = true;
			Game.Instance.OnS2CMiracleWarMarchEvt += onMarches;
			GameSendMsg.C2S_OPEN_WONDER_WAR(11);
			Client.Pump(() => marches);
			Game.Instance.OnS2CMiracleWarMarchEvt -= onMarches;
			Assert.Contains(Game.MiracleMgr.ActionList, a => a.MriacleMarch.marchId == march.marchId);
			Assert.NotEmpty(Game.MiracleMgr.GuardList);
			Until(march.marchId, 8);
			// MiracleHistoryUI: the battle is the landmark's video; MiracleReward: the ships beaten are points
			Game.MiracleMgr.AttackVideoList = null;
			GameSendMsg.C2S_GET_WONDER_WAR_VIDEOS(11);
			Client.Pump(() => Game.MiracleMgr.AttackVideoList != null);
			// the wonder's reward panel, as WorldMiralceUI's reward button opens it
			MiracleReward reward = (MiracleReward)WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Miracle/MiracleRewardUI", 0);
			reward.MiracleStrct = true;
			reward.StartInit();
			Client.Pump(() => points > 0);
			Client.Pump(() => reward.TablePointWay.GetComponentsInChildren<ActivityGetWayList>().Length > 0);
			// it lists the way to earn points (IntegralData) and the points: 10 ships beaten at 1 point each
			ActivityGetWayList way = Assert.Single(reward.TablePointWay.GetComponentsInChildren<ActivityGetWayList>());
			Assert.Equal("Beat an enemy ship at a wonder or landmark", way.TitleLabel.text);
			Assert.Equal("1", way.CountLabel.text);
			Assert.Equal("10", reward.labelPointNum.text);
			Assert.Equal("100", reward.pointItemList[4].labelTargetPoint.text);
			Client.Pump(() => WorldUIMain.Instance.uiPanelStack.Count > 0 && WorldUIMain.Instance.uiPanelStack.Peek().MyComp == reward);
			WorldUIMain.Instance.CloseLastUIPanel();
		}
		finally
		{
			Game.Instance.S2CWONDER_SEE_SCORE_Event -= onScore;
		}
		PBAttackVideo video = Assert.Single(Game.MiracleMgr.AttackVideoList);
		Assert.Equal(Game.Instance.ClientRoleInfo.city_name, video.attacker);
		Assert.Equal(GameServerStandIn.ServerWorld.PartnerName, video.defender);
		Assert.Equal(10, points);
		// landmark 9 has seen no battle
		Game.MiracleMgr.AttackVideoList = null;
		GameSendMsg.C2S_GET_WONDER_WAR_VIDEOS(9);
		Client.Pump(() => Game.MiracleMgr.AttackVideoList != null);
		Assert.Empty(Game.MiracleMgr.AttackVideoList);
		GameSendMsg.C2SMarchGoHome(march.marchId);
		Until(march.marchId, (int)MarchState.MILITARY_STATE_RETREAT_FINISH);
	}

	[Fact]
	public void APirateRaidStrikesTheCityAtItsTimeAndTheCityThatHoldsGetsItsDrops()
	{
		Client.LogIn();
		// the city's defence: the ships in its barracks, none in a formation
		GiveBack(0);
		// the oil when the report comes, before the drops (the oil rigs make more while the raid is on its way)
		long oil = 0;
		S2CMaillInfo report = null;
		Game.OnMailNew onMail = m =>
		{
			if (report == null && m.accessory != null && m.accessory.fightMail != null && m.accessory.fightMail.attackOrdefen == 0)
			{
				report = m;
				oil = Game.Instance.ClientRoleInfo.oil;
			}
		};
		// the bases around the city, which the client knows once the world's first entry in the tutorial asked for them
		// (PirateMgr.SendToGetPirates): a raid is shown only then
		if (Game.PirateMgr.PirateList.Count == 0)
		{
			GameSendMsg.C2SGetPirates(6);
			Client.Pump(() => Game.PirateMgr.PirateList.Count > 0);
		}
		Game.Instance.MailNewEvent += onMail;
		try
		{
			// PirateMgr: a level 1 base of the first faction (PirateData 1: 10 battleships) sets out
			GameSendMsg.C2SPointAndType(MyCity.x + 3, MyCity.y + 3, MyCity.x, MyCity.y, (int)(Game.GetServerTimeSeconds() / 1000), 1, 0, 1);
			// the radar's red light while it comes: its press opens the alert
			Client.Pump(() => WorldUIMain.Instance.RedLight.activeInHierarchy);
			Client.Press(WorldUIMain.Instance.RedLight);
			Assert.NotNull(Object.FindObjectOfType<DockRedLightAlert>());
			WorldUIMain.Instance.CloseAllWindows();
			Client.Pump(() => report != null);
		}
		finally
		{
			Game.Instance.MailNewEvent -= onMail;
		}
		Assert.Equal(1, report.accessory.fightMail.attacker.leader.pirateId);
		Assert.Equal(Game.Instance.ClientRoleInfo.role_id, report.accessory.fightMail.defenser.leader.roleId);
		// the city's 60 ships held: PirateData 1 drops 1000 oil
		Client.Pump(() => Game.Instance.ClientRoleInfo.oil >= oil + 1000);
		Assert.InRange(Game.Instance.ClientRoleInfo.oil, oil + 1000, oil + 1000 + 20);
	}
}
