using System.Collections.Generic;
using System.Linq;
using net_pb;
using UnityEngine;
using Xunit;

/// <summary>
/// Carriers, planes and equipment, from the request the screen sends to the event it
/// subscribes to and the manager data it shows; prices and requirements from the rows the screens read.
/// </summary>
public class CarriersJobsTests
{
	// CVData: 10001 claimed twice or bought for gold, its pieces 70001 (the new role's bag 7), upgraded
	// into 10002; 10003 sold for real money only; the harbour's premium carrier 10010
	internal const int Carrier = 10001;
	const int NextCarrier = 10002;
	const int PaidCarrier = 10003;
	const int PremiumCarrier = 10010;
	// PlaneMake 30001 and 30002 make PlaneData 20001 (grade 2), promoted up to 20004 (grade 5); Material 30101 (the new
	// role's bag 4)
	const int Chip = 30001;
	const int OtherChip = 30002;
	const int Plane = 20001;
	const int Material = 30101;
	// EquipmentMake 20001 (net_pb.EquipInfoId.IEI_Weapond)
	const int Recipe = 20001;

	/// <summary>Sends a claim, purchase or exchange as CVResearchList does and returns the new carrier.</summary>
	internal static S2CAirCraftCarrier NewCarrier(System.Action send, int infoId)
	{
		int count = Game.CVMgr.CVInfoList.Count;
		int got = 0;
		Game.OnS2CGetCV getCV = id => got = id;
		Game.Instance.S2CGetCVEvent += getCV;
		try
		{
			send();
			Client.Pump(() => got == infoId && Game.CVMgr.CVInfoList.Count == count + 1);
			Client.Settle();
		}
		finally
		{
			Game.Instance.S2CGetCVEvent -= getCV;
		}
		return Game.CVMgr.CVInfoList.OrderBy(cv => cv.produceId).Last(cv => cv.infoId == infoId);
	}

	internal static S2CAirCraftCarrier BuyCarrier()
	{
		return NewCarrier(() => GameSendMsg.C2SBuyCV(Carrier), Carrier);
	}

	/// <summary>
	/// Sends a request the stand-in refuses and returns the text of the Cue row its error shows
	/// (MessageTotalMgr.PushMessage: the error box).
	/// </summary>
	internal static string Refusal(System.Action send)
	{
		foreach (ErrorBox shown in Object.FindObjectsOfType<ErrorBox>())
		{
			shown.ErrorLab.text = null;
		}
		send();
		Client.Pump(() => Object.FindObjectsOfType<ErrorBox>().Any(box => !string.IsNullOrEmpty(box.ErrorLab.text)));
		return Object.FindObjectsOfType<ErrorBox>().First(box => !string.IsNullOrEmpty(box.ErrorLab.text)).ErrorLab.text;
	}

	/// <summary>The text of a refusal's Cue row.</summary>
	internal static string Cue(int id)
	{
		return ExlDataMgr.GetTranslation(ExlDataMgr.Cue.GetRowById(id).GetRowField(ExlField_Cue.CueText).ToString());
	}

	static int Materials()
	{
		PBItem item = Game.AirPlaneMgr.AirMaterialList.Find(i => i.item_id == Material);
		return item != null ? item.num : 0;
	}

	/// <summary>Makes a plane from a chip of the factory's shop with gold, as AirChipMakeUI does, and returns it.</summary>
	internal static PBItem MakePlane(int chip = Chip)
	{
		PBItem made = null;
		Game.OnAirItemAdd add = item => made = item;
		Game.Instance.AirItemAdd += add;
		try
		{
			GameSendMsg.C2SSendComBinAirItem(chip, 1);
			Client.Pump(() => made != null);
			Client.Settle();
		}
		finally
		{
			Game.Instance.AirItemAdd -= add;
		}
		return made;
	}

	/// <summary>Ends the plane and forging queue with the free finish (QueueTimeSpeedUp, speed type 2).</summary>
	static void FinishForgingQueue()
	{
		PBQueueTimeInfo queue = null;
		Client.Pump(() => (queue = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_FORGING)) != null);
		bool finished = false;
		Game.OnQueueTimeFinish onFinish = t => finished |= t == QueueTimeType.QUEUE_FORGING;
		Game.Instance.QueueTimeFinish += onFinish;
		try
		{
			GameSendMsg.C2SQueueTimeSpeedUp(2, queue.type, queue.index, 0, "0", 1);
			Client.Pump(() => finished);
			Client.Settle();
		}
		finally
		{
			Game.Instance.QueueTimeFinish -= onFinish;
		}
	}

	/// <summary>Forges gear from a recipe with gold, as EquipmentComBinUI does, and returns it.</summary>
	static PBItem Forge()
	{
		PBItem forged = null;
		Game.OnEquipmentAdd add = item => forged = item;
		Game.Instance.EquipmentAdd += add;
		try
		{
			GameSendMsg.SendC2S_EQUIP_CONBINE(Recipe, 1);
			Client.Pump(() => forged != null);
			Client.Settle();
		}
		finally
		{
			Game.Instance.EquipmentAdd -= add;
		}
		return forged;
	}

	// claims counted (cv_receives at login, S2C_AIRCRAFTCARRIER_DELIVER) up to the row's GetNum
	[Fact]
	public void AClaimedCarrierIsCountedUntilItsRowsClaimsAreUsedUp()
	{
		Client.LogIn();
		int getNum = int.Parse(ExlDataMgr.CVData.GetRowById(Carrier).GetRowField(ExlField_CVData.GetNum).ToString());
		Assert.True(getNum >= 1);
		while (Game.CVMgr.GetCVReceiveCount(Carrier) < getNum)
		{
			int claimed = Game.CVMgr.GetCVReceiveCount(Carrier);
			S2CAirCraftCarrier carrier = NewCarrier(() => GameSendMsg.C2SGetCV(Carrier), Carrier);
			Client.Pump(() => Game.CVMgr.GetCVReceiveCount(Carrier) == claimed + 1);
			Assert.Equal(1, carrier.level);
			Assert.Equal(ExlField_CVData.GetHpRealValue(Carrier, 1), carrier.currentHp);
			Assert.Equal(-1, carrier.needTime);
			Assert.Equal(3, carrier.battlePlane.Count);
		}
		Assert.Equal(Cue(9005), Refusal(() => GameSendMsg.C2SGetCV(Carrier)));
	}

	// bought for the row's GoldPrice (CVResearchList's GoldCost); a real-money carrier is not sold for gold
	[Fact]
	public void BuyingACarrierTakesItsRowsGoldPrice()
	{
		Client.LogIn();
		long gold = Game.Instance.ClientRoleInfo.gold;
		BuyCarrier();
		Assert.Equal(gold - ExlField_CVData.GetReceiveCVPriceGold(Carrier), Game.Instance.ClientRoleInfo.gold);
		Assert.Equal(Cue(9001), Refusal(() => GameSendMsg.C2SBuyCV(PaidCarrier)));
	}

	// the row's PieceNum blueprint pieces (bag 7) for the carrier
	[Fact]
	public void ExchangingBlueprintPiecesTakesThemForTheCarrier()
	{
		Client.LogIn();
		ExlRow row = ExlDataMgr.CVData.GetRowById(Carrier);
		int piece = int.Parse(row.GetRowField(ExlField_CVData.CVPieceID).ToString());
		int need = int.Parse(row.GetRowField(ExlField_CVData.CVPieceNum).ToString());
		int pieces = Game.CVMgr.CVPieceList[piece];
		Assert.True(pieces >= need);
		NewCarrier(() => GameSendMsg.C2SExchangeCV(Carrier), Carrier);
		Client.Pump(() => Game.CVMgr.CVPieceList[piece] == pieces - need);
		// no pieces of the next carrier
		Assert.Equal(Cue(9003), Refusal(() => GameSendMsg.C2SExchangeCV(NextCarrier)));
	}

	// a skill point raises a skill whose link is met; the reset item gives the points back
	[Fact]
	public void CarrierSkillsTakeSkillPointsAndTheResetItemGivesThemBack()
	{
		Client.LogIn();
		S2CAirCraftCarrier carrier = BuyCarrier();
		int points = carrier.skillPoint;
		Assert.True(points >= 1);
		// 102 links to 101 at level 1
		Assert.Equal(Cue(9001), Refusal(() => GameSendMsg.C2SCVSkillUP(carrier.produceId, 102)));
		GameSendMsg.C2SCVSkillUP(carrier.produceId, 101);
		Client.Pump(() => Game.CVMgr.GetSkillLv(carrier.produceId, 101) == 1);
		Client.Pump(() => carrier.skillPoint == points - 1);

		int resets = Game.ItemsMgr.ItemOwnCount(14);
		bool reset = false;
		Game.OnCVSkillResetUpdate onReset = () => reset = true;
		Game.Instance.CVSkilResetUpdateEvent += onReset;
		try
		{
			// the skill screen's reset button (CVSkillPanel.ClickResetBtn, titled by text 1701), then ItemSingle's use button
			CVSkillPanel panel = (CVSkillPanel)WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVSkillPanel", false);
			panel.InitCVSkillTree(carrier.produceId, carrier.infoId);
			panel.ClickResetBtn();
			UnityEngine.Object.FindObjectOfType<ItemSingle>().SendMessage("ClickUseItem");
			Client.Pump(() => reset && carrier.skillPoint == points);
			WorldUIMain.Instance.CloseWindowsBase(null);
			Client.Settle();
		}
		finally
		{
			Game.Instance.CVSkilResetUpdateEvent -= onReset;
		}
		Assert.Equal(0, Game.CVMgr.GetSkillLv(carrier.produceId, 101));
		Assert.Equal(resets - 1, Game.ItemsMgr.ItemOwnCount(14));
	}

	/// <summary>The dock (as its building's tap opens it), the formation's window as its row's tap opens it
	/// (DockFormationlist.OpenFormationInfo; a dock kept from an earlier opening keeps its rows' formations where they
	/// stood) and its carrier button (DockFormationInfo.ClickCV): the carrier picker, centred on the carrier.</summary>
	static DockSelectAC Picker(int formationId, S2CAirCraftCarrier carrier)
	{
		DockUI dock = (DockUI)WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Dock/DockUI");
		dock.Init(CityMainManager.Instance.BuildingList[(int)BuildingType.Dock].BuildingInfo);
		Client.Settle();
		int index = Game.DockMgr.WarShipFormation.FindIndex(f => f.formationId == formationId);
		DockFormationInfo window = (DockFormationInfo)WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockFormationInfo");
		window.InitFormationInfo(Game.DockMgr.WarShipFormation[index], formationId, false, false, index + 1);
		window.ClickCV();
		return PickerOn(carrier);
	}

	/// <summary>
	/// The carrier picker a formation screen's carrier button opened, once its own centring (InitPosition) is over,
	/// dragged to the carrier's row until it shows that carrier (InitAC, when the centring ends).
	/// </summary>
	internal static DockSelectAC PickerOn(S2CAirCraftCarrier carrier)
	{
		DockSelectAC picker = null;
		Client.Pump(() => (picker = Object.FindObjectOfType<DockSelectAC>()) != null && !picker.IsInvoking("InitPosition"));
		picker.CenterOnChild.CenterOn(picker.ACParent.GetComponentsInChildren<DockSelectACList>().First(r => r.ThisInfo.produceId == carrier.produceId).transform);
		System.Reflection.FieldInfo shown = typeof(DockSelectAC).GetField("thisAirCraftCarrier", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		Client.Pump(() => shown.GetValue(picker) is S2CAirCraftCarrier cv && cv.produceId == carrier.produceId);
		return picker;
	}

	// dismantled for the row's CVSale; a carrier at full health is not repaired for gold, one
	// damaged in a fight is; the carrier picker opens again and follows the repair
	[Fact]
	public void DismantlingACarrierPaysItsRowsSalePrice()
	{
		Client.LogIn();
		S2CAirCraftCarrier carrier = BuyCarrier();
		Assert.Equal(Cue(9001), Refusal(() => GameSendMsg.C2SCureByMoney(carrier.produceId)));

		// DockSelectAC puts it in a fleet (formation 20) that fights the pirate of PirateData 1: it takes the
		// hits before the ships and gets the repair time CVMgr counts down (GameConfig 73: Arg1 health a second)
		// (the highest fleet the tests use, which the stand-in makes on its first use)
		int max = ExlField_CVData.GetHpRealValue(Carrier, 1);
		int perSecond = int.Parse(ExlField_GameConfig.GetArg1(73));
		WorldJobsTests.FillFormation(20);
		Picker(20, carrier).ClickOKBtn();
		Client.Pump(() => Game.DockMgr.WarShipFormation.Find(f => f.formationId == 20).airCraft == carrier.produceId);
		WorldUIMain.Instance.CloseAllUIPanel();
		PBPoint city = Game.Instance.ClientRoleInfo.point;
		PBMarchInfo march = WorldJobsTests.SendFleet(WorldMarchEnum.PVEAttack, 20, city.x + 3, city.y + 3, 1);
		Client.Pump(() => carrier.needTime > 0);
		Assert.InRange(carrier.currentHp, 1, max - 1);
		Assert.Equal((max - carrier.currentHp + perSecond - 1) / perSecond, carrier.needTime);
		// the picker opened again: its repair button's CVCureBox, at once for Arg2 gold a started minute of it;
		// the picker shows the carrier repaired
		DockSelectAC picker = Picker(20, carrier);
		long paid = Game.Instance.ClientRoleInfo.gold;
		picker.ClickAddExpBtn();
		Object.FindObjectOfType<CVCureBox>().OnClickOkBtn();
		Client.Pump(() => carrier.needTime == -1 && Game.Instance.ClientRoleInfo.gold != paid);
		Client.Settle();
		Assert.Equal(max, carrier.currentHp);
		Assert.Equal(paid - int.Parse(ExlField_GameConfig.GetArg2(73)), Game.Instance.ClientRoleInfo.gold);
		Assert.Equal(GameCoinUtil.ToQianFenHaoString(max) + "/" + GameCoinUtil.ToQianFenHaoString(max), picker.Exp.text);
		WorldUIMain.Instance.CloseAllUIPanel();
		WorldJobsTests.Until(march.marchId, (int)MarchState.MILITARY_STATE_RETREAT_FINISH);
		// in use in its fleet (CVSellMsgBox), taken out of it with the picker's OK on it
		Assert.Equal(1, carrier.state);
		Picker(20, carrier).ClickOKBtn();
		LoginTests.MessageBox(ExlDataMgr.GetText(2163)).m_OkBtn.SendMessage("OnClick");
		Client.Pump(() => carrier.state == 0 && Game.DockMgr.WarShipFormation.Find(f => f.formationId == 20).airCraft <= 0);
		WorldUIMain.Instance.CloseAllUIPanel();

		long gold = Game.Instance.ClientRoleInfo.gold;
		int removed = 0;
		Game.OnS2CCVAddDelete addDelete = id => removed = id;
		Game.Instance.CVAddDeleteEvent += addDelete;
		try
		{
			GameSendMsg.C2SSellCV(carrier.produceId);
			Client.Pump(() => removed == Carrier && Game.Instance.ClientRoleInfo.gold != gold);
		}
		finally
		{
			Game.Instance.CVAddDeleteEvent -= addDelete;
		}
		Assert.True(Game.CVMgr.IsDeleteCV);
		Assert.DoesNotContain(Game.CVMgr.CVInfoList, cv => cv.produceId == carrier.produceId);
		Assert.Equal(gold + int.Parse(ExlDataMgr.CVData.GetRowById(Carrier).GetRowField(ExlField_CVData.CVSale).ToString()), Game.Instance.ClientRoleInfo.gold);
	}

	// the premium carrier (the image of CVData's last gold row, 10011; BuyWay 3) stands in the harbour while its
	// buy offer is open (a day from the role's start); its tap opens the offer with its store price, whose purchase ends
	// unpaid; a plain carrier opens no upgrade offer, and its gold upgrade is refused
	[Fact]
	public void ThePremiumCarriersOfferStandsInTheHarbourAndItsStorePurchaseEndsUnpaid()
	{
		Client.LogIn();
		CityOutControl offer = null;
		Client.Pump(() => (offer = Object.FindObjectsOfType<CityOutControl>().FirstOrDefault(c => c.name == "GoldCVPrant" && c.ResID == PremiumCarrier)) != null);
		Assert.Equal("HM-fufeihangmu", offer.GetComponentInChildren<CityBuildingText>().BuildingStateIcon.spriteName);
		offer.GoldCv();
		CvGoldBuyItem window = Object.FindObjectOfType<CvGoldBuyItem>();
		Assert.Equal(ExlField_CVData.GetName(PremiumCarrier), window.CvNameTex.text);
		Assert.Equal("US$" + ExlDataMgr.PayReward.GetRowById(2003).GetRowField(ExlField_PayReward.Pay), window.BuyCvBtTex.text);
		long gold = Game.Instance.ClientRoleInfo.gold;
		string cargo = null;
		Game.OnS2CThroughArg onCargo = a => cargo = a;
		Game.Instance.S2CThroughArgEvent += onCargo;
		try
		{
			window.ClickBuyBt();
			Client.Pump(() => cargo != null);
			Client.Settle();
		}
		finally
		{
			Game.Instance.S2CThroughArgEvent -= onCargo;
		}
		Assert.DoesNotContain(Game.CVMgr.CVInfoList, cv => cv.infoId == PremiumCarrier);
		Assert.Equal(gold, Game.Instance.ClientRoleInfo.gold);

		S2CAirCraftCarrier carrier = BuyCarrier();
		Assert.True(Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime <= 0);
		Assert.Equal(Cue(9001), Refusal(() => GameSendMsg.C2SUpGradeCV(carrier.produceId)));

		// the premium carrier had (the GM console's addcv) closes its buy offer and opens its upgrade offer: the harbour's
		// window sends the gold upgrade into 10011 (BuyType 1), which takes its gold and materials (30101 x1 x3)
		NewCarrier(() => GMCommon.Execute("addcv " + PremiumCarrier), PremiumCarrier);
		Client.Pump(() => Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime > 0);
		Assert.True(Game.CVMgr.GoldCvStrctInfoC.GoldBuyTime <= 0);
		offer.GoldCv();
		gold = Game.Instance.ClientRoleInfo.gold;
		int materials = Materials();
		Object.FindObjectOfType<CvGoldBuyItem>().ClickBuyBt();
		Client.Pump(() => Game.CVMgr.CVInfoList.Exists(cv => cv.infoId == 10011));
		Assert.Equal(gold - 100, Game.Instance.ClientRoleInfo.gold);
		Assert.Equal(materials - 3, Materials());
	}

	// a chip of the factory's chip tab (its rows: the new role's chips of each PlaneMake row) made on the plane
	// queue for its uranium from the chip's window, then collected; each chip the factory's shop lists (its shop tab,
	// tapping the aircraft factory) at once for its gold, not without it; a scrapped plane gives its chip back
	[Fact]
	public void APlaneIsMadeAtOnceForGoldOrOnThePlaneQueueAndThenCollected()
	{
		Client.LogIn();
		CityMainManager.Instance.BuildingList[(int)BuildingType.AircraftFactory].SendMessage("OnBuildingClicked");
		Client.Settle();
		AirPlaneUI factory = (AirPlaneUI)WorldUIMain.Instance.uiPanelStack.Peek().MyComp;
		// the shop tab's button
		factory.SendMessage("ClickAirShop");
		int[] shop = factory.GameGrids[3].GetComponentsInChildren<AirChipItemList>().Select(chip => chip.ItemId).ToArray();
		Assert.Equal(new[] { Chip, OtherChip }, shop);
		// the chip tab's button; the chip's row opens its window, whose make button sends it to the plane queue (after
		// the question asked when the hangar has a plane of its type)
		factory.ClickAirChip();
		AirChipItemList row = factory.GameGrids[1].GetComponentsInChildren<AirChipItemList>().First(chip => chip.ItemId == Chip);
		System.Func<int> held = () => Game.AirPlaneMgr.AirChipList.Where(chip => chip.item_id == Chip).Sum(chip => chip.num);
		int chips = held();
		Assert.Equal(chips.ToString(), row.chipNum.text);
		long uranium = Game.Instance.ClientRoleInfo.uranium;
		row.SendMessage("OnClick");
		Object.FindObjectOfType<AirChipMakeUI>().AirMakeClick();
		System.Func<bool> queued = () => Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_FORGING) != null;
		Client.Pump(() => queued() || (LoginTests.MessageBox() != null && LoginTests.MessageBox().Box.activeInHierarchy));
		if (!queued())
		{
			LoginTests.MessageBox().m_OkBtn.SendMessage("OnClick");
		}
		Client.Pump(queued);
		WorldUIMain.Instance.CloseAllUIPanel();
		Client.Settle();
		Assert.Equal(Chip, QueueTimeUI.ChipIdOfQueueTimeMakePlane());
		// (the uranium mines' output meanwhile aside)
		long cost = (int)ExlDataMgr.AirPlaneMake.GetRowById(Chip).GetRowField(ExlField_AirPlaneMake.NeedUranium);
		Client.Pump(() => Game.Instance.ClientRoleInfo.uranium <= uranium - cost + cost / 2);
		Assert.InRange(Game.Instance.ClientRoleInfo.uranium, uranium - cost, uranium - cost + cost / 2);
		Client.Pump(() => held() == chips - 1);
		Assert.Equal(Cue(9001), Refusal(() => GameSendMsg.C2SSendComBinAirItem(Chip, 1)));

		int got = 0;
		Game.OnS2CGetPlane onGet = () => got++;
		Game.Instance.GetPlane += onGet;
		try
		{
			// the made plane is reported (opt 1), and Game.S2CGetPlane collects it (C2SGetPlane), with the factory's screen
			// open on its chip tab: its hangar list follows the new plane (it listed the chips as planes)
			Assert.DoesNotContain("Exception", CityJobsTests.Tapped<AirPlaneUI>((int)BuildingType.AircraftFactory, screen =>
			{
				screen.ClickAirChip();
				FinishForgingQueue();
				Client.Pump(() => got == 2);
			}));
		}
		finally
		{
			Game.Instance.GetPlane -= onGet;
		}
		int made = Game.Instance.ClientRoleInfo.planeInfo.info.produce_id;
		Assert.Equal(0, Game.Instance.ClientRoleInfo.planeInfo.opt);
		Assert.Contains(Game.AirPlaneMgr.AirPlaneList, item => item.item_id == made);
		// AirPlaneUI.ClickGetPlane with nothing left to collect
		Assert.Equal(Cue(9005), Refusal(() => GameSendMsg.C2SGetPlane()));

		long gold = Game.Instance.ClientRoleInfo.gold;
		int materials = Materials();
		PBItem plane = MakePlane();
		Assert.Equal(Plane, plane.plane.plane_id);
		Assert.Contains(Game.AirPlaneMgr.AirPlaneList, item => item.item_id == plane.item_id);
		Assert.Equal(gold - ExlField_Item.GetItemCost(Chip), Game.Instance.ClientRoleInfo.gold);
		Assert.Equal(materials - 3, Materials());
		gold = Game.Instance.ClientRoleInfo.gold;
		Assert.Equal(Plane, MakePlane(OtherChip).plane.plane_id);
		Assert.Equal(gold - ExlField_Item.GetItemCost(OtherChip), Game.Instance.ClientRoleInfo.gold);
		CitySceneTests.WithNoGoldOnTheServer(() => Assert.Equal(Cue(-10100), Refusal(() => GameSendMsg.C2SSendComBinAirItem(Chip, 1))));

		// scrapping gives the chip back
		chips = held();
		GameSendMsg.C2SSendBreakAirItem(plane.item_id);
		Client.Pump(() => held() == chips + 1);
	}

	// a level from the level-up tab's button (its three material slots, which held one before) for the PlaneLevel
	// row's materials and uranium; the plane exp item and no other
	[Fact]
	public void LevellingUpAPlaneFromItsScreenTakesItsLevelsMaterialsAndUranium()
	{
		Client.LogIn();
		PBItem plane = MakePlane();
		int materials = Materials();
		long uranium = Game.Instance.ClientRoleInfo.uranium;
		PBItem changed = null;
		Game.OnAirItemAdd add = item => changed = item;
		Game.Instance.AirItemAdd += add;
		// AirItemList.ClickRadioBtn
		AirInfoUI window = (AirInfoUI)WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirInfoUI", false);
		try
		{
			window.InitAirInfoState(plane, ExlDataMgr.AirPlane.GetRowById(plane.plane.plane_id), 0);
			window.ClickUpgradeBtn();
			window.Airupgrade.ClickUPBtn();
			Client.Pump(() => changed != null);
			Client.Settle();
			Assert.Equal(2, changed.plane.level);
			Assert.Equal(materials - 3, Materials());
			long cost = (int)ExlDataMgr.PlaneLevel.GetRowById(1).GetRowField(ExlField_PlaneLevel.NeedUranium);
			Assert.InRange(Game.Instance.ClientRoleInfo.uranium, uranium - cost, uranium - cost + cost / 2);

			// an oil pack is no exp item
			Assert.Equal(Cue(9004), Refusal(() => GameSendMsg.C2SExpItemUSe(plane.item_id, 20001)));
			changed = null;
			GameSendMsg.C2SExpItemUSe(plane.item_id, 40001, 3);
			Client.Pump(() => changed != null);
		}
		finally
		{
			Game.Instance.AirItemAdd -= add;
			WorldUIMain.Instance.CloseWindowsBase();
		}
		Assert.Equal(3, Game.AirPlaneMgr.AirPlaneList.First(item => item.item_id == plane.item_id).plane.level);
	}

	// the factory raised to level 6 for gold (the promotion tab's requirement); from the plane window's promotion
	// tab, each promotion takes the row's item and runs on the plane queue into its NextID, up to the top grade (5); the
	// kept rebuild window shows each grade's mark alone
	[Fact]
	public void PromotingAPlaneTurnsItIntoItsNextPlaneAtTheQueuesEndUpToTheTopGrade()
	{
		Client.LogIn();
		PBItem plane = MakePlane();
		// BuildingRequirementUpUI's gold upgrade, up to the level AirInfoUI.ClickQualityBtn asks of the factory
		while (Game.CityMgr.BuildLevel(BuildingType.AircraftFactory) < 6)
		{
			int level = Game.CityMgr.BuildLevel(BuildingType.AircraftFactory);
			C2SUpgrade upgrade = new C2SUpgrade();
			upgrade.land_id = (int)BuildingType.AircraftFactory;
			upgrade.opt_type = (int)BuildOperate.Gold;
			GameSendMsg.SendC2SUpgrade(upgrade);
			Client.Pump(() => Game.CityMgr.BuildLevel(BuildingType.AircraftFactory) == level + 1);
		}
		System.Func<PBItem> shown = () => Game.AirPlaneMgr.AirPlaneList.First(item => item.item_id == plane.item_id);
		System.Func<AirQuality> promotionTab = () =>
		{
			// AirItemList.ClickRadioBtn, then the window's promotion tab
			AirInfoUI window = (AirInfoUI)WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirInfoUI", false);
			window.InitAirInfoState(shown(), ExlDataMgr.AirPlane.GetRowById(shown().plane.plane_id), 0);
			window.ClickQualityBtn();
			Assert.True(window.QualityPanel.activeSelf);
			return window.Airquality;
		};
		// the info tab's rebuild button (AirInfo.AirRemakeClick): the kept rebuild window marks the plane's one grade
		System.Func<int[]> marks = () =>
		{
			AirInfoUI window = (AirInfoUI)WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirInfoUI", false);
			window.InitAirInfoState(shown(), ExlDataMgr.AirPlane.GetRowById(shown().plane.plane_id), 0);
			window.Airinfo.AirRemakeClick();
			AirRemakeUI remake = (AirRemakeUI)WorldUIMain.Instance.uiWindowsStack.Peek().MyComp;
			int[] on = Enumerable.Range(0, remake.State.Length).Where(i => remake.State[i].activeSelf).ToArray();
			remake.CloseBtn();
			WorldUIMain.Instance.CloseWindowsBase();
			return on;
		};
		Assert.Equal(new[] { 0 }, marks());
		for (int next = 3; next <= 5; next++)
		{
			int materials = Materials();
			// closes the window and sends the promotion
			promotionTab().ClickAdvanceBtn();
			Client.Pump(() => Materials() == materials - 1);
			if (next == 3)
			{
				// the factory's screen (its tap) shows the promotion's queue in its bottom row (SlotsType 9's third text),
				// closed once its opening has put it on the panels' stack
				CityMainManager.Instance.BuildingList[(int)BuildingType.AircraftFactory].SendMessage("OnBuildingClicked");
				Client.Pump(() => WorldUIMain.Instance.uiPanelStack.Count > 0 && WorldUIMain.Instance.uiPanelStack.Peek().MyComp is AirPlaneUI factory
					&& factory.TimeBottomObj.GetComponentInChildren<QueueTimeBuildList>() is QueueTimeBuildList row && row.labName.text == "Promoting");
				WorldUIMain.Instance.CloseAllUIPanel();
			}
			FinishForgingQueue();
			Client.Pump(() => (int)ExlDataMgr.AirPlane.GetRowById(shown().plane.plane_id).GetRowField(ExlField_AirPlane.PlaneQuality) == next);
			Assert.Equal(new[] { next - 2 }, marks());
		}
		// the top grade has no next grade: the tab's button is off, and the stand-in refuses
		try
		{
			Assert.False(promotionTab().QualityBtn.isEnabled);
		}
		finally
		{
			WorldUIMain.Instance.CloseWindowsBase();
		}
		Assert.Equal(Cue(9001), Refusal(() => GameSendMsg.C2SPlaneQualityUp(plane.item_id)));
	}

	// a new plane's rebuild window (AirInfo.AirRemakeClick from the plane window's info tab) opens and marks its
	// grade (State[grade - 2])
	[Fact]
	public void ANewPlanesRebuildWindowOpensAndMarksItsGrade()
	{
		Client.LogIn();
		PBItem plane = MakePlane();
		AirInfoUI window = (AirInfoUI)WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirInfoUI", false);
		try
		{
			window.InitAirInfoState(plane, ExlDataMgr.AirPlane.GetRowById(plane.plane.plane_id), 0);
			window.Airinfo.AirRemakeClick();
			AirRemakeUI remake = (AirRemakeUI)WorldUIMain.Instance.uiWindowsStack.Peek().MyComp;
			Assert.True(remake.State[0].activeSelf);
			Assert.Equal("Fighter", remake.Title.text);
			remake.CloseBtn();
		}
		finally
		{
			WorldUIMain.Instance.CloseWindowsBase();
		}
	}

	// a plane put on slot 1 of the carrier base's card (CVList's slot button, the deploy window's row and button)
	// leaves the hangar and shows in the slot (the stand-in numbered its grids otherwise and refused); picked for another
	// slot, it moves there (the stand-in had refused it as not in the hangar)
	[Fact]
	public void APlaneDeployedOnACarriersSlotLeavesTheHangarAndShowsThere()
	{
		Client.LogIn();
		if (Game.CVMgr.CVInfoList.Count == 0)
		{
			BuyCarrier();
		}
		PBItem plane = MakePlane();
		CityMainManager.Instance.BuildingList[(int)BuildingType.CVBase].SendMessage("OnBuildingClicked");
		Client.Pump(() => WorldUIMain.Instance.uiPanelStack.Count > 0);
		CVList card = ((CVBaseUI)WorldUIMain.Instance.uiPanelStack.Peek().MyComp).CVListObj1;
		try
		{
			card.OnClickDeplayPlaneBtn1();
			Client.Settle();
			// CVPlaneDeployUI.Init names the hangar's planes' rows by their place in BasePlaneSort
			int row = Game.AirPlaneMgr.BasePlaneSort().FindIndex(item => item.item_id == plane.item_id) + 1;
			CVPlaneDeployUI.Instance.PlaneParentTable.transform.Find("plane" + row).SendMessage("OnClick");
			CVPlaneDeployUI.Instance.OnClickOkBtn();
			Client.Pump(() => !card.Plane1_Null.activeSelf && Game.CVMgr.CVInfoList.First(cv => cv.produceId == card.CVProduceId).battlePlane.First(g => g.gridId == 1).info?.produce_id == plane.item_id);
			Assert.Equal(ExlDataMgr.GetText(2000173) + plane.plane.level, card.Plane1_Lv.text);
			Assert.DoesNotContain(Game.AirPlaneMgr.AirPlaneList, item => item.item_id == plane.item_id);
			Assert.Contains(AirPlaneMgr.GetPlaneOnAC(), item => item.plane.produce_id == plane.item_id);

			// slot 2's deploy list offers it too (BasePlaneSort)
			card.OnClickDeplayPlaneBtn2();
			Client.Pump(() => !CVPlaneDeployUI.Instance.IsInvoking("InitCenterOn"));
			row = Game.AirPlaneMgr.BasePlaneSort().FindIndex(item => item.item_id == plane.item_id) + 1;
			CVPlaneDeployUI.Instance.PlaneParentTable.transform.Find("plane" + row).SendMessage("OnClick");
			CVPlaneDeployUI.Instance.OnClickOkBtn();
			Client.Pump(() => card.Plane1_Null.activeSelf && !card.Plane2_Null.activeSelf && Game.CVMgr.CVInfoList.First(cv => cv.produceId == card.CVProduceId).battlePlane.First(g => g.gridId == 2).info?.produce_id == plane.item_id);
		}
		finally
		{
			WorldUIMain.Instance.CloseLastUIPanel();
		}
	}

	// the carrier picker's empty slot (DockSelectACPlaneList, no plane) opens the deploy window, which lists the
	// hangar's plane and offers Deploy (text 4917; Init read the missing plane's produce id)
	[Fact]
	public void ThePickersEmptySlotListsTheHangarsPlanesToDeploy()
	{
		Client.LogIn();
		S2CAirCraftCarrier carrier = BuyCarrier();
		PBItem plane = MakePlane();
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.IO.TextWriter console = System.Console.Error;
		System.Console.SetError(log);
		try
		{
			Client.Press(Picker(1, carrier).PlaneList[0].gameObject);
			Client.Opened();
			Assert.DoesNotContain("Exception", log.ToString());
			// its rows named by their place in BasePlaneSort
			int row = Game.AirPlaneMgr.BasePlaneSort().FindIndex(item => item.item_id == plane.item_id) + 1;
			Assert.True(CVPlaneDeployUI.Instance.PlaneParentTable.transform.Find("plane" + row).gameObject.activeSelf);
			Assert.Equal(ExlDataMgr.GetText(4917), CVPlaneDeployUI.Instance.OKLabel.text);
		}
		finally
		{
			System.Console.SetError(console);
			WorldUIMain.Instance.CloseAllUIPanel();
		}
	}

	// forged at once or on the forging queue for the recipe's materials; advanced gear stays listed
	[Fact]
	public void ForgingTakesTheRecipesMaterialsAndAdvancedGearStaysInTheList()
	{
		Client.LogIn();
		int materials = Materials();
		PBItem gear = Forge();
		Assert.Equal(Recipe, gear.equip_info.equip_id);
		Assert.Equal(materials - 4, Materials());
		Assert.Contains(Game.EquipmentMgr.EquipmentList, item => item.item_id == gear.item_id);

		PBItem queued = null;
		Game.OnEquipmentAdd add = item => queued = item;
		Game.Instance.EquipmentAdd += add;
		try
		{
			long uranium = Game.Instance.ClientRoleInfo.uranium;
			GameSendMsg.SendC2S_EQUIP_CONBINE(Recipe, 0);
			Client.Pump(() => Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_FORGING) != null);
			long cost = int.Parse(ExlDataMgr.EquipmentMake.GetRowById(Recipe).GetRowField(ExlField_EquipMentMaking.NeedSilver).ToString());
			Client.Pump(() => Game.Instance.ClientRoleInfo.uranium <= uranium - cost + cost / 2);
			Assert.InRange(Game.Instance.ClientRoleInfo.uranium, uranium - cost, uranium - cost + cost / 2);
			Assert.Null(queued);
			FinishForgingQueue();
			Client.Pump(() => queued != null);
		}
		finally
		{
			Game.Instance.EquipmentAdd -= add;
		}

		PBItem advanced = null;
		Game.OnEquipmentUpdate onUpdate = item => advanced = item;
		Game.Instance.EquipmentUpdate += onUpdate;
		try
		{
			GameSendMsg.C2SEquipmentAdvance(gear.item_id, 1);
			Client.Pump(() => advanced != null);
		}
		finally
		{
			Game.Instance.EquipmentUpdate -= onUpdate;
		}
		Assert.Equal(2, advanced.equip_info.quality);
		Assert.Contains(Game.EquipmentMgr.EquipmentList, item => item.item_id == gear.item_id);
		Assert.Equal(Cue(9007), Refusal(() => GameSendMsg.SendC2S_EQUIP_CONBINE(999, 1)));
	}

	// a category's recipe list (numbered as net_pb.EquipInfoId, which it listed none of before) lists its
	// recipe, whose button hands it to the forge, while a building is upgraded (only a forging queue stops it); the
	// forge's gold button forges it for the gold it shows, and the forge lists the owned gear (EquipmentComBinUI read
	// each piece's info as null)
	[Fact]
	public void TheForgeListsItsRecipesAndForgesTheChosenOne()
	{
		Client.LogIn();
		// a building upgraded meanwhile (its building queue)
		PBQueueTimeInfo upgrade = CityJobsTests.UpgradeInTime((int)BuildingType.Radar);
		try
		{
			// EquipMentRecipesListUI.EquipmentCombinItemUI
			// (the panel is kept between openings: opened for another type first, it lists only the chosen type's recipe)
			EquipMentMakingUI recipes = (EquipMentMakingUI)WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/EquipMentUI/EquipMentMakingUI", 0);
			recipes.InitEquipMentMaking(ExlDataMgr.EquipmentMake.GetRowById(Recipe + 1).GetRowField(ExlField_EquipMentMaking.EquipTypeName).ToString());
			recipes.grid.GetComponentsInChildren<EquipMentMakingListUI>()[0].ClickCraftBtn();
			Assert.Equal(Recipe + 1, Game.EquipmentMgr.EquipInfoID);
			recipes = (EquipMentMakingUI)WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/EquipMentUI/EquipMentMakingUI", 0);
			recipes.InitEquipMentMaking(ExlDataMgr.EquipmentMake.GetRowById(Recipe).GetRowField(ExlField_EquipMentMaking.EquipTypeName).ToString());
			EquipMentMakingListUI[] rows = recipes.grid.GetComponentsInChildren<EquipMentMakingListUI>();
			Assert.Single(rows);
			Assert.Single(recipes.GetComponentsInChildren<CommonUITitleSmall>());
			EquipMentMakingListUI recipe = rows[0];
			Assert.Equal(ExlDataMgr.EquipmentMake.GetRowById(Recipe).GetRowField(ExlField_EquipMentMaking.EquipName).ToString(), recipe.TypeNameLab.text);
			recipe.ClickCraftBtn();
			Assert.Equal(Recipe, Game.EquipmentMgr.EquipInfoID);
			// nothing in src opens the forge: its prefab's plain form, added to the city's UI as a screen is
			EquipmentComBinUI screen = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, (GameObject)GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipmentComBinUI")).GetComponent<EquipmentComBinUI>();
			PBItem forged = null;
			Game.OnEquipmentAdd add = item => forged = item;
			Game.Instance.EquipmentAdd += add;
			try
			{
				Assert.True(screen.LeftBtn.isEnabled);
				long gold = Game.Instance.ClientRoleInfo.gold - int.Parse(screen.JinBiMoneyLab.text);
				screen.ClickNowCraft();
				Client.Pump(() => forged != null);
				Client.Settle();
				Assert.Equal(Recipe, forged.equip_info.equip_id);
				Assert.Equal(gold, Game.Instance.ClientRoleInfo.gold);
				Assert.Equal(Game.EquipmentMgr.EquipmentList.Count, screen.grid.GetComponentsInChildren<EquipItemList>().Length);
			}
			finally
			{
				Game.Instance.EquipmentAdd -= add;
				Object.DestroyImmediate(screen.gameObject);
			}
		}
		finally
		{
			CityJobsTests.CancelQueue(upgrade);
		}
	}

	// a socketed gem leaves the bag and shows on the gear; removed, it comes back
	[Fact]
	public void ASocketedGemLeavesTheBagAndShowsOnTheGear()
	{
		Client.LogIn();
		PBItem gear = Forge();
		// a gem the bag holds (the combine tests may have turned the first level into the second)
		int gem = Game.EquipmentMgr.EquipmentGemList.First(i => i.num > 0).item_id;
		System.Func<int> gems = () => Game.EquipmentMgr.EquipmentGemList.Where(i => i.item_id == gem).Sum(i => i.num);
		int owned = gems();
		PBItem updated = null;
		Game.OnEquipmentUpdate onUpdate = item => updated = item;
		Game.Instance.EquipmentUpdate += onUpdate;
		try
		{
			GameSendMsg.C2SSendGemEmbed(gear.item_id, gem, 1);
			Client.Pump(() => updated != null);
			Client.Settle();
			Assert.Contains(Game.EquipmentMgr.EquipmentFind(gear.item_id).equip_info.gems, g => g.key == 1 && g.value == gem);
			Assert.Equal(owned - 1, gems());
			updated = null;
			GameSendMsg.C2SSendGemRemove(gear.item_id, 1);
			Client.Pump(() => updated != null);
			Client.Settle();
		}
		finally
		{
			Game.Instance.EquipmentUpdate -= onUpdate;
		}
		Assert.Empty(Game.EquipmentMgr.EquipmentFind(gear.item_id).equip_info.gems);
		Assert.Equal(owned, gems());
		Assert.Equal(Cue(9004), Refusal(() => GameSendMsg.C2SSendGemEmbed(gear.item_id, 50199, 1)));
	}

	// a tapped gem of the gem list (EquipGemMaterial) shows its boost by the boost's name (Gem.tsv: the rubies' fleet
	// attack), not the gem's own
	[Fact]
	public void ATappedGemShowsItsBoostByName()
	{
		Client.LogIn();
		Assert.Contains(Game.EquipmentMgr.EquipmentGemList, i => i.num > 0);
		// nothing in src opens the gem list: its prefab's plain form, added to the city's UI as a screen is
		EquipGemMaterial screen = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, (GameObject)GameAssetCache.LoadPrefab("Prefabs/GemMaterial/EquipGemMaterial")).GetComponent<EquipGemMaterial>();
		try
		{
			screen.grid.GetComponentsInChildren<GemList>()[0].SendMessage("OnClick");
			Assert.Matches("^Fleet attack  [0-9]+% \n$", Object.FindObjectOfType<GemMateralInformation>().Des.text);
		}
		finally
		{
			WorldUIMain.Instance.CloseAllWindows();
			Object.DestroyImmediate(screen.gameObject);
		}
	}

	// decomposed worn gear leaves its grid and the list and gives its recipe's materials back
	[Fact]
	public void DecomposedWornGearLeavesItsGridAndGivesItsMaterialsBack()
	{
		Client.LogIn();
		PBItem gear = Forge();
		GameSendMsg.C2SEquipmentPuton(2, gear.item_id);
		Client.Pump(() => Game.EquipmentMgr.EquipmentCheck(gear.item_id));
		int materials = Materials();
		int deleted = 0;
		Game.OnEquipmentDelete delete = id => deleted = id;
		Game.Instance.EquipmentDelete += delete;
		try
		{
			GameSendMsg.C2SSendBreakItem(gear.item_id);
			Client.Pump(() => deleted == gear.item_id);
			Client.Settle();
		}
		finally
		{
			Game.Instance.EquipmentDelete -= delete;
		}
		Assert.DoesNotContain(Game.EquipmentMgr.EquipmentList, item => item.item_id == gear.item_id);
		Assert.False(Game.EquipmentMgr.EquipmentCheck(gear.item_id));
		Assert.Equal(materials + 4, Materials());
	}
}
