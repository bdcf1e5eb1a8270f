/*
 * Opens every screen in the Screens table the way its caller does, steps a few frames, closes it
 * the matching way, then taps each city building that names a screen, and fails if anything logged
 * or threw an exception along the way. Each table entry pairs a path with one of the open
 * delegates and an init action, and Close picks the close call by comparing that same delegate.
 * The helpers get server data by one pattern: subscribe to a Game event, send the request, pump
 * until the handler has set a local, unsubscribe. Login and the alliance with a stronghold must
 * come first, since many entries read Game.AlliancesMgr.AllianceInfo and its members.
 */
using System;
using System.IO;
using System.Linq;
using GameServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Each job's screens, from the city: opened by a press of their placed button, or the way their button opens them
/// (the WorldUIMain call with its caller's path and arguments, then the init its caller calls), a few frames stepped,
/// closed the way the game closes them; no exception logged (the Unity stand-in logs those of Awake, Update and coroutines with
/// Debug.LogException, to the error console).
/// </summary>
public class ScreensTests
{
	/// <summary>
	/// Read afresh from WorldUIMain.Instance on every use, so each entry and each close acts on
	/// whichever main UI instance exists at that moment.
	/// </summary>
	static WorldUIMain Ui
	{
		// No caching: if the instance is replaced during a switch of views, later calls follow the
		// new one.
		get { return WorldUIMain.Instance; }
	}

	// the four ways a button opens a screen; the way each is closed is in Close
	static readonly Func<string, int, ComponentBase> Window = (path, type) => Ui.OpenUIWindowBase(path, type);
	/// <summary>
	/// The int is the effect argument of OpenCommonUIPanelBase; the table passes 0 or
	/// (int)ClosePanelEnum.HideBottomPanel here.
	/// </summary>
	static readonly Func<string, int, ComponentBase> Panel = (path, effect) => Ui.OpenCommonUIPanelBase(path, effect);
	/// <summary>
	/// OpenMainFuncUIPanelBase takes only the path, so the table's Arg column is ignored for these
	/// entries.
	/// </summary>
	static readonly Func<string, int, ComponentBase> MainPanel = (path, none) => Ui.OpenMainFuncUIPanelBase(path);
	/// <summary>
	/// The int becomes OpenWindowsBase's bool: 0 gives false, any other value true.
	/// </summary>
	static readonly Func<string, int, ComponentBase> Windows = (path, upShow) => Ui.OpenWindowsBase(path, upShow != 0);
	// the placed buttons that open their screens: the bottom bar's tab of path and its events button, the city's boosts
	// button, the world's marches button (in the world view, and back)
	static readonly Func<string, int, ComponentBase> Bar = (path, none) => Client.PressBar(path);
	/// <summary>
	/// The path is ignored; the press of the placed events button decides what opens, and its
	/// result is what Init receives.
	/// </summary>
	static readonly Func<string, int, ComponentBase> Events = (path, none) => Client.PressEvents();
	/// <summary>
	/// Like Events, the path is unused and the boosts button's press returns the screen; Close
	/// treats it like Windows and calls CloseWindowsBase.
	/// </summary>
	static readonly Func<string, int, ComponentBase> Boosts = (path, none) => Client.PressBoosts();
	/// <summary>
	/// Goes into the marches list and back inside Client.InTheMarchesList, settling while the list
	/// is shown, so the screen is already gone when this returns.
	/// </summary>
	static readonly Func<string, int, ComponentBase> Marches = (path, none) =>
	{
		// The callback only steps frames; any exception from the list's Update or coroutines is
		// logged during this call and caught by Try.
		Client.InTheMarchesList(list => Client.Settle());
		// Returns null, so the entry's Init must not touch its argument, and Close does nothing
		// for Marches.
		return null;
	};
	// the settings menu's entry of a More row (SetItemValue.OnClick), which opens and inits the screen
	static readonly Func<string, int, ComponentBase> More = (path, row) => { AccountJobsTests.MoreEntry(row).SendMessage("OnClick"); return null; };

	/// <summary>
	/// Chooses the close call by delegate identity, so an entry must use one of the static fields
	/// to get its matching close; any other delegate, such as the inline one for the task slot's
	/// quests, falls to CloseLastUIPanel.
	/// </summary>
	static void Close(Func<string, int, ComponentBase> open)
	{
		// A window opened by OpenUIWindowBase is closed through CloseUIWindow with 0, whatever
		// type argument it was opened with.
		if (open == Window)
		{
			// Closes only one window; entries that open a second window in their Init close the
			// first themselves, as the land info entries do.
			Ui.CloseUIWindow(0);
		}
		else if (open == More)
		{
			// The settings menu path leaves the More panel open under the entry's screen, so every
			// panel is closed rather than only the last.
			Ui.CloseAllUIPanel();
		}
		else if (open == Windows || open == Boosts)
		{
			// Both OpenWindowsBase screens and the boosts button's screen go through
			// CloseWindowsBase.
			Ui.CloseWindowsBase();
		}
		else if (open != Marches)
		{
			// Covers Panel, MainPanel, Bar, Events and any inline delegate; Marches is excluded
			// because it has already closed itself.
			Ui.CloseLastUIPanel();
		}
	}

	// the city's building of a type, as its button hands it to the screen
	static net_pb.S2CBuildingInfo Building(BuildingType type)
	{
		// Scans the city's building managers in dictionary order and returns the first whose info
		// has the type, so with two buildings of a type which one comes back depends on that
		// order.
		foreach (CityBuildingMgr building in CityMainManager.Instance.BuildingList.Values)
		{
			// Managers with no BuildingInfo yet are skipped rather than dereferenced.
			if (building.BuildingInfo != null && building.BuildingInfo.type == (int)type)
			{
				return building.BuildingInfo;
			}
		}
		// Null when the city has no building of the type; callers pass that straight into a
		// screen's init.
		return null;
	}

	// the role's first carrier and plane, bought and made as the research list and the factory do when it has none
	static net_pb.S2CAirCraftCarrier Carrier()
	{
		// Reuses the first carrier when the role owns one; otherwise buys one, which stays owned
		// for every later entry that calls Carrier.
		return Game.CVMgr.CVInfoList.Count > 0 ? Game.CVMgr.CVInfoList[0] : CarriersJobsTests.BuyCarrier();
	}

	/// <summary>
	/// Same rule as Carrier for planes: the first owned plane, or a newly made one that later calls
	/// then find in AirPlaneList.
	/// </summary>
	static net_pb.PBItem Plane()
	{
		// Entries call Plane() more than once in one init; after the first call the list is
		// non-empty, so the same plane comes back each time.
		return Game.AirPlaneMgr.AirPlaneList.Count > 0 ? Game.AirPlaneMgr.AirPlaneList[0] : CarriersJobsTests.MakePlane();
	}

	// job: path, open call, its argument, the init the caller calls
	static readonly (int Job, string Path, Func<string, int, ComponentBase> Open, int Arg, Action<ComponentBase> Init)[] Screens =
	{
		(3, "Prefabs/Pay/AccountUI_bing", Windows, 0, c => { }),
		(4, "Prefabs/CityUI/BuildingListUI", Window, 0, c => ((CityBuildingListUIMgr)c).Initial((int)ExlDataMgr.CitySpace.GetRowById(201).GetRowField(ExlField_CitySpace.SpaceType), 201)),
		(6, "Prefabs/CityUI/BuildingSpeedUpUI", Window, 0, c => c.SendMessage("OnSpeedUp")),
		(24, "Prefabs/Quest/QuestDetailPrefab", Window, 0, c => ((QuestDetailMgr)c).Init(Game.QuestMgr.EmpireQuestUnfinished[0][0])),
		(46, "Prefabs/InformationUI/InfoUI", Window, 0, c => { Ui.CloseUIWindow(1); ComponentBase hall = Panel("Prefabs/Alliance/AllianceWar", 0); ((HallOfWarUI)hall).InitHallWarUI(Building(BuildingType.ArmTower)); hall.SendMessage("ClickInformation"); Ui.CloseLastUIPanel(); }),
		(14, "Prefabs/Dock/DockAlertLayOut", Window, 0, c => { }),
		(14, "Prefabs/Dock/DockRedLightAlert", Windows, 0, c => ((DockRedLightAlert)c).InitDockRedLightAlert()),
		(16, "Prefabs/Base/CvGoldBuyItem", Windows, 0, c => ((CvGoldBuyItem)c).CvGoldInit(Game.CVMgr.nowID, Game.CVMgr.isUPdate)),
		(19, "Prefabs/EquipMentUI/EquipMentMakingUI", Panel, 0, c => ((EquipMentMakingUI)c).InitEquipMentMaking((string)ExlDataMgr.EquipmentMake.GetRowByIndex(0).GetRowField(ExlField_EquipMentMaking.EquipTypeName))),
		(22, "Prefabs/ExchangeCode/ExchangeCodeUI", More, 17, c => { }),
		(31, "Prefabs/Chat/ChatManage", Panel, 0, c => ((ChatManage)c).InitChatManage(null)),
		(31, "Prefabs/Chat/ChatBlockManage", More, 11, c => { }),
		(36, "Prefabs/Ranking/RankingPanel", More, 2, c => { }),
		(34, "Prefabs/PlayerAddAllianceSearchPanel/PlayerAddAllianceSearchPanel", More, 9, c => { }),
		(35, "Prefabs/Base/StrongholdChangeName", Window, 0, c => { }),
		(40, "Prefabs/Alliance/AllianceManageInvite", Panel, 0, c => { }),
		(41, "Prefabs/Alliance/AllianceChangeName", Windows, 0, c => { }),
		(41, "Prefabs/Alliance/AllianceLeaveOrDismissS", Windows, 0, c => { }),
		(41, "Prefabs/Alliance/AllianceDescription", Windows, 0, c => { }),
		(39, "Prefabs/Alliance/AllianceInformation", Windows, 0, c => ((AllianceInformation)c).InitAllianceInfo(Game.AlliancesMgr.AllianceInfo)),
		(39, "Prefabs/Alliance/AllianceMember", Panel, 0, c => ((AllianceMember)c).InitMemberList(Game.AlliancesMgr.AllianceInfo.members, 0L, string.Empty, true)),
		(39, "Prefabs/Alliance/AllianceMemberMore", Windows, 0, c => ((AllianceMemberMore)c).InitMemberMoreUI(Game.AlliancesMgr.AllianceInfo.members.Find(m => m.role_id != Game.Instance.ClientRoleInfo.role_id), true)),
		(41, "Prefabs/Alliance/AllianceSelectIcon", Windows, 0, c => ((AllianceSelectIcon)c).InitAIcon(null, 1)),
		(42, "Prefabs/Alliance/AllianceStoreBuyItem", Window, 0, c => ((AllianceStoreBuyItem)c).InitStoreBuyItem(System.Linq.Enumerable.First(System.Linq.Enumerable.Select(System.Linq.Enumerable.Range(0, ExlDataMgr.Item.GetRowCount()), ExlDataMgr.Item.GetRowByIndex), r => (int)r.GetRowField(ExlField_Item.IFAllianceSell) != 0))),
		(39, "Prefabs/Alliance/AllianceSummaryStats", Panel, 0, c => ((AllianceSummaryStats)c).InitAllianceStatInfo(Game.AlliancesMgr.AllianceInfo.id, Game.AlliancesMgr.AllianceInfo.country_id)),
		(41, "Prefabs/Alliance/AllianceViewPerTotal", Windows, 0, c => ((AllianceViewPerTotal)c).InitViewPer()),
		(31, "Prefabs/Chat/ChatFriendManage", Windows, 0, c => { net_pb.PBPlayerInfo p = SocialJobsTests.Partner(); ((ChatFriendManage)c).Init(p.role_id, p.user_id, p.role_name, p.avatar, (int)p.power, p.alliance_tag); }),
		(31, "Prefabs/Chat/ChatInvites", Panel, 0, c => { }),
		(31, "Prefabs/Chat/ChatRoomChat", Panel, 0, c => ((ChatRoomChat)c).InitChatRoom(null, 4, ServerWorld.PartnerName, SocialJobsTests.Partner().role_id, string.Empty, 1, string.Empty)),
		(46, "Prefabs/DockArti/WarMassUI", Window, 0, c => { net_pb.S2CAllianceMarches hall = WarHall(); ((WarMassUI)c).InitRallyInfo(hall.rally_marches[0], 0, hall.rally_marches[0].troop, hall.rally_troops, null, null); }),
		(46, "Prefabs/HallOfWar/HallOfWarRally", Panel, 0, c => { net_pb.S2CAllianceMarches hall = WarHall(); c.GetComponent<HallOfWarRally>().InitRallyInfo(hall.rally_marches[0], 0, hall.rally_marches[0].targetTime - hall.rally_marches[0].curTime, hall.rally_troops); }),
		(49, "Prefabs/WorldUI/WorldScoutUI", Windows, 0, c => ((WorldScoutUI)c).Init(ExlDataMgr.GetText(1002), 10, 10, 1, false, 0)),
		(51, "Prefabs/WorldUI/WorldCollectEditUI", Windows, 0, c => ((WorldCollectEditUI)c).Init(10, 10, "", -1)),
		(53, "Prefabs/Pirate/PirateFindUI", Windows, 0, c => ((PirateFindUI)c).InitPirateFindUI()),
		(54, "Prefabs/Miracle/MiracleActioningUI", Panel, 0, c => ((MiracleActioningUI)c).InitMiracleRss(null)),
		(54, "Prefabs/Miracle/MiracleRewardUI", Panel, 0, c => { ((MiracleReward)c).MiracleStrct = true; ((MiracleReward)c).StartInit(); }),
		(55, "Prefabs/MusicVolumeControl/MusicVolumeControlPanel", Windows, 0, c => { }),
		(41, "Prefabs/Alliance/AllianceChangeColor", Panel, (int)ClosePanelEnum.HideBottomPanel, c => { }),
		(7, "Prefabs/Alliance/AllianceTimeHelpInfo", Window, 0, c => { }),
		(40, "Prefabs/Alliance/AllianceOpenRecruitment", Panel, (int)ClosePanelEnum.HideBottomPanel, c => { }),
		(46, "Prefabs/Alliance/AllianceWar2", Panel, 0, c => ((HallOfWarUI)c).InitAllianceWar(true)),
		(39, "Prefabs/Alliance/AllianceMemberOther", Windows, 0, c => { net_pb.S2CAllianceMemberList ays = OtherMembers(); ((AllianceMember)c).InitMemberList(ays.allianceMemberList, ays.alliance_role_id, ays.alliance_role_name, false); }),
		(39, "Prefabs/Alliance/AllianceSummaryStatsOther", Windows, 0, c => ((AllianceSummaryStats)c).InitAllianceStatInfo(AllianceJobsTests.FindInList("CLS").id, AllianceJobsTests.FindInList("CLS").country_id, 1)),
		(34, "Prefabs/RoleAttrbutePrefab/RoleOtherAttrbuteAlliacne", Windows, 0, c => ((RoleOtherAttrbute)c).InitOtherAttrbute(SocialJobsTests.Partner().role_id, SocialJobsTests.Partner().user_id, false, true)),
		(56, "Prefabs/Language/Language", Panel, 0, c => { }),
		(15, "Prefabs/Base/CVCureBox", Windows, 0, c => ((CVCureBox)c).Init(Carrier().produceId, int.Parse(ExlField_GameConfig.GetArg2(73)), ExlDataMgr.CVData.GetRowById(Carrier().infoId))),
		(16, "Prefabs/Base/CVMainCityPanel", Windows, 0, c => ((CVMainCityPanel)c).Init(Carrier())),
		(15, "Prefabs/Base/CVSkillBox", Windows, 0, c => ((CVSkillBox)c).InitRefresh(Carrier().produceId, 101, 0, SKILLSTATE.UNLOCK_UNMAX)),
		(19, "Prefabs/CommonPrefab/CommonMoreInfoUI", Window, 0, c => ((CommonMoreInfoUI)c).InitCommonMoreInfoUI(ExlDataMgr.GetText(3218), ExlDataMgr.GetText(3215))),
		(4, "Prefabs/CommonPrefab/LevelUpRewardUI", Windows, 0, c => ((LevelUpRewardUI)c).InitLevelUpReward(Building(BuildingType.CVBase).type, Building(BuildingType.CVBase).level)),
		(48, "Prefabs/CommonPrefab/RescouseInfoUI", Window, (int)EUIWINDOWSTYPE.TYPE_CHILD, c => { net_pb.PBRss res = WorldJobsTests.FindAround().rsses.Find(r => r.type == (int)RssType.RES); ((RescouseInfoUI)c).InitRescouse(res.type, res.level, ""); }),
		(13, "Prefabs/Dock/DockChooseShipNew", Windows, 0, c => ((DockChooseShipNew)c).InitDockChooseShip(1, Formation(), 0, 10, 0)),
		(14, "Prefabs/Dock/DockRedLightTip", Windows, 0, c => ((DockRedLightTip)c).InitDockRedLightTip()),
		(13, "Prefabs/Dock/DockSelectAC", Windows, 0, c => ((DockSelectAC)c).InitSelectAC(Formation(), Game.DockMgr.WarShipFormation[0], Game.DockMgr.WarShipFormation[0].airCraft)),
		(17, "Prefabs/Factory/AirChipMakeUI", Window, 0, c => ((AirChipMakeUI)c).Init(new net_pb.PBItem { item_id = 30001 }, ExlDataMgr.AirPlaneMake.GetRowById(30001), 0, 30001, 1)),
		(17, "Prefabs/Factory/AirChipSellUI", Windows, 0, c => ((AirChipSellUI)c).Init(30001, ExlDataMgr.AirPlaneMake.GetRowById(30001))),
		(18, "Prefabs/Factory/AirInfo", Window, 0, c => ((AirInfo)c).Init(Plane(), Plane().plane, ExlDataMgr.AirPlane.GetRowById(Plane().plane.plane_id), false)),
		(17, "Prefabs/Factory/AirMaterialInfo", Window, 0, c => { AirPlaneUI factory = Under<AirPlaneUI>(Panel, "Prefabs/Factory/FactoryUI", f => f.Init(Building(BuildingType.AircraftFactory))); ((AirMaterialInfo)Window("Prefabs/Factory/AirMaterialInfo", 0)).Init(factory, ExlDataMgr.Material.GetRowById(30101), 30101, (Game.AirPlaneMgr.AirMaterialList.Find(i => i.item_id == 30101) ?? new net_pb.PBItem()).num); }),
		(18, "Prefabs/Factory/AirRemakeUI", Windows, 0, c => ((AirRemakeUI)c).InitAirRemakeUI(null, ExlDataMgr.AirPlane.GetRowById(20002), false)),
		(35, "Prefabs/Factory/PowerInfo", Window, 0, c => ((PowerInfo)c).Init()),
		(11, "Prefabs/LabImproved/StrengthenFullSkill", Window, (int)EUIWidthType.EUIWIDTH_STANDARD, c => ((StrengthenFullSkill)c).InitFullSkill(ExlDataMgr.GetTranslation(ExlDataMgr.SkillType.GetRowById(302).GetRowField(ExlField_SkillType.SkillName).ToString()), 302, Game.AcademyMgr.GetLevel(302), null, "", "")),
		(11, "Prefabs/LabImproved/StrengthenOneSkill", Window, (int)EUIWidthType.EUIWIDTH_STANDARD, c => { StrengthenAcademyUI academy = Under<StrengthenAcademyUI>(Panel, "Prefabs/LabImproved/LabImprovedUI", a => a.Init(Building(BuildingType.ImprovedLab))); ((StrengthenOneSkill)Window("Prefabs/LabImproved/StrengthenOneSkill", (int)EUIWidthType.EUIWIDTH_STANDARD)).InitOneSkill(academy, ExlDataMgr.GetTranslation(ExlDataMgr.SkillType.GetRowById(302).GetRowField(ExlField_SkillType.SkillName).ToString()), 302, Game.AcademyMgr.GetLevel(302), null); }),
		(10, "Prefabs/Shipyard/WarShipWeaponDetailActive", Windows, 0, c => ((WarShipWeaponDetail)c).InitOneSkill(true, ExlDataMgr.Unlock.GetRowById(4001), ExlDataMgr.ShipWeapon.GetRowById(4001), ExlDataMgr.Ship.GetRowById(10), 0)),
		(52, "Prefabs/Radar/RadarLevelDiffPanel", Window, 0, c => ((RadarLevelDiffPanel)c).RadarLevelDiffPanelInit(Track(), 5, "")),
		(26, "Prefabs/Activity/ActivityUI", Events, 0, c => { }),
		(2, "Prefabs/SwitchServer/SwitchServerPanel", Panel, 0, c => Client.Pump(() => ((SwitchServerPanel)c).ListParemt.transform.childCount > 0)),
		(7, "Prefabs/Alliance/AllianceTimeHelp", Panel, 0, c => { }),
		(21, "Prefabs/BufferUI/BufferUI", Boosts, 0, c => { }),
		(23, "Prefabs/Lottery/LotteryUI", Panel, 0, c => ((LotteryUI)c).InitLottery()),
		(28, "Prefabs/Pay/PayUIS", Panel, 0, c => { }),
		(31, "Prefabs/Chat/ChatPendingInvites", Panel, 0, c => { }),
		(35, "Prefabs/RoleAttrbutePrefab/RoleAttrbute", More, 1, c => { }),
		(35, "Prefabs/PowerUp/PowerUI", Panel, 0, c => { }),
		(38, "Prefabs/Alliance/AllianceJoinUI", MainPanel, 0, c => { }),
		(39, "Prefabs/Alliance/AllianceMainUI", MainPanel, 0, c => { }),
		(40, "Prefabs/Alliance/AllianceManageApplicants", Panel, 0, c => { }),
		(41, "Prefabs/Alliance/AllianceLimit", Panel, 0, c => { }),
		(42, "Prefabs/Alliance/AllianceGifts", Panel, 0, c => { }),
		(25, "Prefabs/ActiveDaily/ActiveDailyGetDetail", Windows, 0, c => ((ActiveDailyGetDetail)c).InitActiveDailyGetDetail(ExlDataMgr.BehaviorAndScore.GetRowByIndex(0), 0)),
		(25, "Prefabs/ActiveDaily/ActiveDailyReward", Windows, 0, c => ((ActiveDailyReward)c).InitActiveDailyReward(false, ExlDataMgr.PointsCorrespondingReward.GetRowByIndex(0))),
		(26, "Prefabs/Activity/ActivityRewardInformation", Windows, 0, c => ((ActivityRewardInformation)c).InitEventRewardInformation((int)ExlDataMgr.EventData.GetRowById(1).GetRowField(ExlField_EventData.Object))),
		(19, "Prefabs/GemMaterial/GemMateralInformation", Window, 0, c => ((GemMateralInformation)c).Init(30101, ExlDataMgr.GetText(3233), ExlDataMgr.Material.GetRowById(30101).GetRowField(ExlField_EquipMaterial.Name).ToString(), ExlDataMgr.Material.GetRowById(30101).GetRowField(ExlField_EquipMaterial.Describe).ToString(), Game.EquipmentMgr._MaterialQualityId)),
		(25, "Prefabs/Items/ItemSingle", Window, 0, c => ((ItemSingle)c).InitItemSingle(15, m => GameSendMsg.C2SDailyMissionRefresh(1, 2), null, "Use Item", 0, "Target")),
		(21, "Prefabs/Items/ItemUseMoreUI", Windows, 0, c => ((ItemUseMoreUI)c).Init(1, 2, 15, (a, b) => { })),
		(23, "Prefabs/Lottery/LotteryBoxUI", Panel, 0, c => ((LotteryBoxUI)c).InitLotteryBoxUI()),
		(33, "Prefabs/Mail/MailInfoWarProfileUI", Windows, 0, c => { net_pb.S2CFightMail war = NewMail(() => GameSendMsg.C2SPointAndType(Game.Instance.ClientRoleInfo.point.x + 3, Game.Instance.ClientRoleInfo.point.y + 3, Game.Instance.ClientRoleInfo.point.x, Game.Instance.ClientRoleInfo.point.y, (int)(Game.GetServerTimeSeconds() / 1000), 1, 0, 1)).accessory.fightMail; ((MailInfoWarProfileUI)c).Init(war.attacker.leader.boosts.entry, war.defenser.leader.boosts.entry); }),
		(55, "Prefabs/More/ReconfirmControlPanel", Windows, 0, c => { }),
		(28, "Prefabs/Pay/Pay_Information", Window, 0, c => { }),
		(25, "Prefabs/Quest/QuestInformation", Window, 0, c => ((QuestInformation)c).Init(ExlDataMgr.GetText(2323), ExlDataMgr.GetText(2326), ExlDataMgr.GetText(2329))),
		(25, "Prefabs/VIP/VIPQuests", Window, 0, c => { }),
		(42, "Prefabs/Alliance/AllianceStore", Panel, 0, c => { }),
		(43, "Prefabs/Alliance/AllianceLeaveMessage", Panel, 0, c => ((AllianceLeaveMessage)c).C2SGetCommrnList(Game.AlliancesMgr.AllianceInfo.id)),
		(43, "Prefabs/Alliance/AllianceLeaveMessageInput", Panel, (int)ClosePanelEnum.HideBottomPanel, c => ((AllianceLeaveMessageInput)c).InitInfo(Game.AlliancesMgr.AllianceInfo.id, Ui.gameObject)),
		(41, "Prefabs/Alliance/AllianceLeaveOrDismissB", Windows, 0, c => { }),
		(45, "Prefabs/DockArti/TrafficResouHelp", Window, 0, c => ((TrafficResouHelp)c).InitMarket(SocialJobsTests.Partner().user_id, SocialJobsTests.Partner().role_id, true)),
		(44, "Prefabs/Alliance/AllianceTowerUI", Panel, 0, c => { }),
		(51, "Prefabs/WorldUI/WorldCollectUI", Window, 0, c => { }),
		(55, "Prefabs/PushNotificationPrefab/PushNotificationPanel", Windows, 0, c => { }),
		(48, "Prefabs/WorldUI/WorldLandResUIInfo", Window, 0, c => { Ui.CloseUIWindow(0); Ui.WorldResInfoLocal(new WorldLandData { res = WorldJobsTests.FindAround().rsses.Find(r => r.type == (int)RssType.RES) }); }),
		(46, "Prefabs/WorldUI/WorldRallyDefenceDetail", Window, 0, c => (c as HallOfWarUI).InitRallyDefence()),
		(33, "Prefabs/Mail/MailInfoWarDetalis", Window, 0, c => c.GetComponent<MailInfoWarDetalis>()),
		(37, "Prefabs/Miracle/MiracleChangeUI", Windows, 0, c => { Game.MiracleMgr.IsOtherInfo = 1; Game.MiracleMgr.OtherInfoRoleId = SocialJobsTests.Partner().role_id; }),
		(37, "Prefabs/Miracle/MiracleDesNameUI", Panel, 0, c => Game.MiracleMgr.IsOtherInfo = 0),
		(31, "Prefabs/Chat/ChatBlockUser", Window, 0, c => c.GetComponent<ChatBlockUser>()),
		(26, "Prefabs/Activity/ActivityHistroyDetail", Windows, 0, c => { net_pb.S2CEventRecords past = null; Game.OnS2CEventRecord got = r => past = r; Game.Instance.EventRecord += got; GameSendMsg.C2SEventrecord(1); Client.Pump(() => past != null); Game.Instance.EventRecord -= got; ((ActivityHistroyDetai)c).InitHistroyDetail(past.activityType, past); }),
		(59, "Prefabs/CommonWindowPrefab/CmWinMainUI", Window, 0, c => ((CmWinMainUI)c).SetTitle(ExlDataMgr.GetText((int)TextForMatType.GlobalTextID_1041))),
		(26, "Prefabs/Activity/ActivityDetail", Panel, 0, c => ((ActivityDetail)c).Init(ExlDataMgr.Event.GetRowById(1), true, 0, 1, "", null)),
		(46, "Prefabs/Alliance/AllianceWar", Panel, 0, c => ((HallOfWarUI)c).InitAllianceWar(false)),
		(13, "Prefabs/FleetCard/FleetCardUI", Window, 0, c => { }),
		(49, "Prefabs/WorldUI/WorldArmSendFormationUI", Windows, 0, c => ((WorldArmSendFormationUI)c).Init(null, 10, 10, 0, true)),
		(32, "Prefabs/Mail/MailSend", Panel, 0, c => ((MailSend)c).AddresseeChangeName()),
		(57, "Prefabs/Strategy/StrategyPanel", Panel, 0, c => c.GetComponent<StrategyUI>().Init(1, false)),
		(55, "Prefabs/More/MorePanel", MainPanel, 0, c => c.InitUI()),
		(55, "Prefabs/More/BattleVolumeControlPanel", Windows, 0, c => { }),
		(38, "Prefabs/Alliance/AllianceJoinRecommendUI", Windows, 0, c => { }),
		(39, "Prefabs/Alliance/AllianceManageMember", Panel, (int)ClosePanelEnum.HideBottomPanel, c => ((AllianceManageMember)c).InitAllianceManageMember(1)),
		(40, "Prefabs/Alliance/AllianceBlackManage", Panel, (int)ClosePanelEnum.HideBottomPanel, c => { }),
		(45, "Prefabs/Alliance/AllianceResourceHelp", Panel, 0, c => ((MarketplaceUI)c).InitAllianceResourceHelp()),
		(30, "Prefabs/Chat/ChatRoom", Panel, 0, c => { ((ChatRoom)c).ClickKingdom(); ((ChatRoom)c).input.value = "Ahoy"; c.SendMessage("ClickSend"); }),
		(30, "Prefabs/Chat/ChatCreatRoom", Panel, 0, c => { ((ChatCreatRoom)c).Init(null); ((ChatCreatRoom)c).input1.value = "Harbour"; c.SendMessage("ClickCreat"); }),
		(32, "Prefabs/Mail/MailPlayerInboxPlayer", Panel, 0, c => { ((MailPlayerInboxPlayer)c).InitSendPlayer(ServerWorld.PartnerName, "", SocialJobsTests.Partner().role_id); ((MailPlayerInboxPlayer)c).MailSendInput.value = "Ahoy"; ((MailPlayerInboxPlayer)c).OnClickMailSendBtn(); }),
		(32, "Prefabs/Mail/MailPlayerInbox", Panel, 0, c => ((MailPlayerInbox)c).InitMailPlayerInbox(NewMail(() => GameSendMsg.MailSend((int)ChatChannel.CHAT_CHANNEL_PRIVATE, SocialJobsTests.Partner().role_id, "", "Ahoy")))),
		(33, "Prefabs/Mail/MailInfoWar", Panel, 0, c => ((MailInfoWar)c).InitMailInfoWar(NewMail(() => GameSendMsg.C2SPointAndType(Game.Instance.ClientRoleInfo.point.x + 3, Game.Instance.ClientRoleInfo.point.y + 3, Game.Instance.ClientRoleInfo.point.x, Game.Instance.ClientRoleInfo.point.y, (int)(Game.GetServerTimeSeconds() / 1000), 1, 0, 1)))),
		(32, "Prefabs/Mail/MailUI", Panel, 0, c => ((MailUI)c).Init((int)MailEnum.ReportsMail, ExlField_Mail.GetMailGroupId(11), 0)),
		(34, "Prefabs/RoleAttrbutePrefab/RoleOtherAttrbute", Windows, 0, c => ((RoleOtherAttrbute)c).InitOtherAttrbute(SocialJobsTests.Partner().role_id, SocialJobsTests.Partner().user_id, true)),
		(3, "Prefabs/LoginPrefab/LoginWarning", Window, 0, c => { }),
		(3, "Prefabs/LoginPrefab/LoginSignIn", Window, 0, c => { }),
		(3, "Prefabs/LoginPrefab/LoginSubmit", Window, 0, c => { }),
		(28, "Prefabs/Pay/PayPopupPayUI", Window, 0, c => { }),
		(29, "Prefabs/Pay/PayPopupPayUI", Windows, 0, c => ((Pay_ToPopup)c).PayGetChargeActivityResp(Game.PayMsg.GetPayRewardById(FullScreenReward._instance.payID), "US$" + Game.PayMsg.GetPayRewardById(FullScreenReward._instance.payID).pay)),
		// the full-screen offer (the month card opens its own window, FullScreenReward.OnClickRewardBtn)
		(29, "Prefabs/Pay/PayPopupPayUIFullScreen", Panel, 0, c => ((FullScreenPop)c).InitData(2001)),
		(37, "Prefabs/RoleAttrbutePrefab/RoleTitlePanel", Panel, 0, c => ((RoleTitlePanel)c).InitRoleTitlePanel(null, 0, SocialJobsTests.Partner().user_id, SocialJobsTests.Partner().role_id, ServerWorld.PartnerName)),
		(37, "Prefabs/Miracle/MiracleNameUI", Panel, 0, c => { }),
		(4, "Prefabs/CityUI/BuildingDeconstructUI", Window, 0, c => ((BuildingDeconstructUI)c).Init(Building(BuildingType.Radar))),
		(6, "Prefabs/QueueTimePrefab/QueueTimeSpeedUp", Window, 0, c => ((QueueTimeSpeedUp)c).InitQueueSpeedUp((int)QueueTimeType.QUEUE_BUILDING, 0)),
		(13, "Prefabs/Dock/DockFormationInfo", Windows, 0, c => ((DockFormationInfo)c).InitFormationInfo(Game.DockMgr.WarShipFormation[0], Game.DockMgr.WarShipFormation[0].formationId, false)),
		(15, "Prefabs/Base/CVSkillPanel", Windows, 0, c => ((CVSkillPanel)c).InitCVSkillTree(Carrier().produceId, Carrier().infoId)),
		(15, "Prefabs/Base/CVBaseUI", Panel, 0, c => { ((CVBaseUI)c).InitStrongholdUI(Building(BuildingType.CVBase)); ((CVBaseUI)c).OnClickResearchBtn(); }),
		(18, "Prefabs/Base/CVAirDeployPanel", Windows, 0, c => ((CVPlaneDeployUI)c).Init(1, Carrier().produceId, Plane().plane)),
		(18, "Prefabs/Factory/AirInfoUI", Windows, 0, c => ((AirInfoUI)c).InitAirInfoState(Plane(), ExlDataMgr.AirPlane.GetRowById(Plane().plane.plane_id), 1)),
		(9, "Prefabs/Shipyard/BBShipyardUI", Panel, 0, c => ((ShipFactoryUI)c).Init(Building(BuildingType.BattleshipFactory))),
		(9, "Prefabs/Shipyard/CCShipyardUI", Panel, 0, c => ((ShipFactoryUI)c).Init(Building(BuildingType.CruiserShipFactory))),
		(9, "Prefabs/Shipyard/DDShipyardUI", Panel, 0, c => ((ShipFactoryUI)c).Init(Building(BuildingType.DestoryShipFactory))),
		(11, "Prefabs/LabImproved/LabImprovedUI", Panel, 0, c => ((StrengthenAcademyUI)c).Init(Building(BuildingType.ImprovedLab))),
		(12, "Prefabs/Dock/DockUI", Panel, 0, c => ((DockUI)c).Init(Building(BuildingType.Dock))),
		(17, "Prefabs/Factory/FactoryUI", Panel, 0, c => { ((AirPlaneUI)c).Init(Building(BuildingType.AircraftFactory)); c.SendMessage("ClickAirMaterial"); }),
		(10, "Prefabs/Shipyard/WarShipWeaponDetail", Windows, 0, c => ((WarShipWeaponDetail)c).InitOneSkill(false, ExlDataMgr.Unlock.GetRowById(4001), ExlDataMgr.ShipWeapon.GetRowById(4001), ExlDataMgr.Ship.GetRowById(10), 0)),
		(4, "Prefabs/CityUI/BuildingRequirementUI ", Window, 0, c => ((BuildRequirementUI)c).Init(Building(BuildingType.Radar), BuildingCreateOrUpgradeState.ENormal, new BuildingInfo { BuildingType = (int)BuildingType.Radar })),
		(44, "Prefabs/Alliance/AllianceTowerResOpt", Windows, 0, c => ((AllianceTowerResOpt)c).InitMarket()),
		(54, "Prefabs/MinMiracle/MinMiracleReward", Panel, 0, c => ((MinMiracleReward)c).InitMiracleRewardRss(Tile(250, 1000))),
		(54, "Prefabs/Miracle/MiracleHistoryUI", Window, 0, c => ((MiracleHistoryUI)c).InitVideoRss(Tile(250, 1000))),
		(48, "Prefabs/WorldUI/WorldLandCityUIInfo", Window, 0, c => { Ui.CloseUIWindow(0); Ui.WorldCityInfoLocal(new WorldLandData { res = CityOf(ServerWorld.PartnerName) }); }),
		(48, "Prefabs/WorldUI/WorldLandUIInfo", Window, 0, c => { Ui.CloseUIWindow(0); Ui.ViewLandInfo(new WorldLandData { xIndex = 10, yIndex = 10 }); }),
		(46, "Prefabs/WorldUI/WorldRallyUI", Windows, 0, c => ((WorldRallyUI)c).Init(CityOf(ServerWorld.PartnerName))),
		(50, "Prefabs/WorldUI/WorldSupportArmy", Window, 0, c => WithAMarch(m => ((WorldSupportArmy)c).InitSupportArmy(m))),
		(50, "Prefabs/WorldUI/WorldSupportRes", Window, 0, c => WithAMarch(m => ((WorldSupportRes)c).InitSupportRes(m))),
		(47, "Prefabs/WorldUI/WorldSupportShipDetail", Windows, 0, c => { WorldSupportArmyUI ui = SupportArmy(); WorldsupportShip ship = ui.Ships[0]; ((WorldSupportShipDetail)c).InitSupportArmy(ui, ship, ship.ShipId, ship.All, ship.Count, ship.GridID); Ui.CloseUIWindow(0); }),
		(54, "Prefabs/WorldUI/WorldWonderUI", Panel, 0, c => ((WorldWonder)c).InitRoleTitlePanel(Ui.gameObject)),
		(54, "Prefabs/WorldUI/WorldWonderViewArmyUI", Window, 0, c => { Ui.CloseUIWindow(0); net_pb.S2CMarches got = null; Game.OnS2CWonderMarchsDel on = m => got = m; Game.Instance.OnS2CWonderMarchsEvt += on; GameSendMsg.C2SGetWonderMarchs(); Client.Pump(() => got != null); Game.Instance.OnS2CWonderMarchsEvt -= on; }),
		(50, "Prefabs/WorldUI/WorldMarchsUI", Marches, 0, c => { }),
		(52, "Prefabs/Radar/WatchTowerMain", Panel, 0, c => ((WatchTowerMain)c).Init(Game.CityMgr.BuildingInfoWithType(BuildingType.Radar)[0])),
		(21, "Prefabs/Items/ItemCommon", Window, 0, c => ((ItemCommon)c).InitItemCommon((int)ExlDataMgr.Buff.GetRowById(1).GetRowField(ExlField_Buff.ItemBox), null, null)),
		(21, "Prefabs/Items/ItemUI", MainPanel, 0, c => c.InitUI()),
		(22, "Prefabs/LoginReward/LoginRewardUI", Windows, 0, c => ((LoginRewardUI)c).InitLoginRewardUI()),
		(24, "Prefabs/Quest/QuestMainPanel", Bar, 0, c => { }),
		(25, "Prefabs/Quest/QuestMainPanel", (path, type) => ItemsJobsTests.QuestsFromTheTaskSlot(type), 3, c => { }),
		(27, "Prefabs/VIP/VIPUI", Panel, 0, c => ((VIPUI)c).InitVIP()),
		(29, "Prefabs/Pay/PaySalePromotionUI", Windows, 0, c => ((PaySalePromotionUI)c).InitSPromotion((int)ExlDataMgr.SalePromotion.GetRowByIndex(0).GetRowField(ExlField_PaySPromotion.ID))),
		(29, "Prefabs/Pay/PayMonthRewardUI", Windows, 0, c => ((PayMonthRewardUI)c).InitData(Game.PayMsg.PayMonthRewardList[0])),
	};

	/// <summary>The mail the server sends on what send asks for (a letter's own copy, a battle's report).</summary>
	static net_pb.S2CMaillInfo NewMail(Action send)
	{
		// Set by the handler; the pump below waits on it leaving null.
		net_pb.S2CMaillInfo mail = null;
		// Takes whatever mail the MailNewEvent delivers, so if another mail arrives during the
		// pump it can be the one returned.
		Game.OnMailNew got = m => mail = m;
		// Subscribed before send so the reply cannot be dispatched before a handler is listening.
		Game.Instance.MailNewEvent += got;
		// The action decides what mail comes back: a private letter's copy or a battle report from
		// a point-and-type attack.
		send();
		// Pumping drives the client's dispatch; it returns once the first mail has set the local.
		Client.Pump(() => mail != null);
		// Unsubscribed so later mail does not keep writing into this call's closed-over local.
		Game.Instance.MailNewEvent -= got;
		return mail;
	}

	/// <summary>Another alliance's members, as the server answers AllianceInformation's members button.</summary>
	static net_pb.S2CAllianceMemberList OtherMembers()
	{
		// Filled by the OtherAllianceMemberInfo handler with the server's member list for the
		// asked alliance.
		net_pb.S2CAllianceMemberList members = null;
		Game.OnOtherAllianceMemberInfo got = m => members = m;
		// Subscribed before the request, following the file's request pattern.
		Game.Instance.OtherAllianceMemberInfo += got;
		// The alliance found by the tag "CLS" in the alliance list; its id and country id form the
		// request, as AllianceInformation's button sends them.
		net_pb.PBAlliance other = AllianceJobsTests.FindInList("CLS");
		GameSendMsg.AllianceOtherMemberInfo(other.id, other.country_id);
		// Waits for the answer; the list's alliance_role_id and name feed the members screen's
		// init.
		Client.Pump(() => members != null);
		Game.Instance.OtherAllianceMemberInfo -= got;
		return members;
	}

	// the alliance screens' buttons are a member's, the stronghold's need one: the open alliance has one, an alliance
	// the player leads builds one by the city
	static void InAnAllianceWithAStronghold()
	{
		// Joins first, so AllianceInfo is set before its towerPoint is read.
		CityJobsTests.JoinAnAlliance();
		// An alliance that already has a stronghold needs nothing more; the build request is sent
		// only when towerPoint is null.
		if (Game.AlliancesMgr.AllianceInfo.towerPoint == null)
		{
			// The build site is three tiles east of the city on the same row, for example a city
			// at (100, 200) builds at (103, 200).
			net_pb.PBPoint tile = new net_pb.PBPoint();
			tile.x = Game.Instance.ClientRoleInfo.point.x + 3;
			tile.y = Game.Instance.ClientRoleInfo.point.y;
			// The build operation takes only the tile here; the other arguments are left zero,
			// empty or null.
			GameSendMsg.C2SAllianceOperate((int)AllianceOperate.ALLIANCE_OPERATE_BUILD, 0, string.Empty, string.Empty, null, string.Empty, tile);
			// Returns once the alliance info shows a tower point, so callers can open the
			// stronghold screens right away.
			Client.Pump(() => Game.AlliancesMgr.AllianceInfo.towerPoint != null);
		}
	}

	/// <summary>A role's city around the city, as the map shows it.</summary>
	static net_pb.PBRss CityOf(string roleName)
	{
		// Searches the tiles FindAround returns around the city for a city tile owned by that role
		// name; null if none is in range.
		return WorldJobsTests.FindAround().rsses.Find(r => r.type == (int)net_pb.PBResType.RES_CITY && r.roleName == roleName);
	}

	/// <summary>What stands at a point of the sea, as a tap of its tile asks the server.</summary>
	static net_pb.PBRss Tile(int x, int y)
	{
		// Stays null until a land change for exactly this point arrives.
		net_pb.PBRss tile = null;
		// Changes for other points keep the current value, so unrelated tile updates during the
		// pump do not end the wait; for Tile(250, 1000) an update for (10, 10) is ignored.
		Game.OnS2CLandResChange got = r => tile = r.point.x == x && r.point.y == y ? r : tile;
		Game.Instance.S2CLandResChangeEvt += got;
		// The same request a tile tap sends; the answer comes back through S2CLandResChangeEvt.
		GameSendMsg.GetWorldBuildLandInfo(x, y);
		// Pumps until a matching tile arrives and returns it.
		Client.Pump(() => tile != null);
		Game.Instance.S2CLandResChangeEvt -= got;
		return tile;
	}

	/// <summary>The reinforce screen on the city, as WorldAllianceArmyUI's reinforce button opens it with its defence.</summary>
	static WorldSupportArmyUI SupportArmy()
	{
		// The city's own defence, fetched as WorldAllianceArmyUI's reinforce button does before
		// opening this screen.
		net_pb.S2CDefendWarshipFormation defence = null;
		Game.OnDefendWarshipFormation got = d => defence = d;
		Game.Instance.DefendWarshipFormation += got;
		// Asks for the detail of the player's own role, so the defence is the player's city.
		GameSendMsg.AllianceReinforceDetail(Game.Instance.ClientRoleInfo.role_id);
		// Waits for the reply before the screen is opened, since its init needs the defence's role
		// and point.
		Client.Pump(() => defence != null);
		Game.Instance.DefendWarshipFormation -= got;
		// Opened with the path alone, then inited directly, so this window stays open; the entry
		// that uses it closes one window itself after taking a ship.
		WorldSupportArmyUI ui = (WorldSupportArmyUI)Ui.OpenUIWindowBase("Prefabs/WorldUI/WorldSupportArmyUI");
		// The march list is empty, so the screen lists only the city's own ships from the defence
		// reply.
		ui.InitSupportArmyUI(defence, new System.Collections.Generic.List<net_pb.PBMarchInfo>(), Game.Instance.ClientRoleInfo.city_name, defence.roleId, Game.Instance._UserID, defence.defendPoint);
		return ui;
	}

	/// <summary>Shows a fleet on its way (sent to the sea by the city), then calls it home and waits for it.</summary>
	static void WithAMarch(Action<net_pb.PBMarchInfo> show)
	{
		// Sends three ships to attack the tile two east and four south of the city, for example
		// (102, 204) from a city at (100, 200); SendFleet returns the march.
		net_pb.PBMarchInfo march = WorldJobsTests.SendFleet(WorldMarchEnum.AttackLand, 3, Game.Instance.ClientRoleInfo.point.x + 2, Game.Instance.ClientRoleInfo.point.y + 4);
		// The screen is shown and inited while the march is still on its way.
		show(march);
		// Recalls the fleet at once so later entries start with it home.
		GameSendMsg.C2SMarchGoHome(march.marchId);
		// Blocks until the march reaches the retreat-finished state, so the fleet is back in port
		// before the next screen.
		WorldJobsTests.Until(march.marchId, (int)net_pb.MarchState.MILITARY_STATE_RETREAT_FINISH);
	}

	/// <summary>
	/// The war hall's marches (HallOfWarUI's rows, a rally's WarItemList): a partner member leads a rally; an alliance
	/// with none is left for a new one with a member, which gets its stronghold.
	/// </summary>
	static net_pb.S2CAllianceMarches WarHall()
	{
		// Set by HallWarAllianceMarches when the server answers the war hall request.
		net_pb.S2CAllianceMarches marches = null;
		Game.OnHallWarAllianceMarches got = m => marches = m;
		Game.Instance.HallWarAllianceMarches += got;
		GameSendMsg.HallOfWarAllianceMarches();
		// Waits for the answer before reading its rally list.
		Client.Pump(() => marches != null);
		Game.Instance.HallWarAllianceMarches -= got;
		// Screens that show a rally need rally_marches[0], so an empty list triggers the setup
		// below instead of returning.
		if (marches.rally_marches.Count == 0)
		{
			// Makes a new alliance with a member, then makes sure it has a stronghold, before
			// asking again.
			AllianceJobsTests.NewAllianceWithMember();
			InAnAllianceWithAStronghold();
			// Asks the server again after the setup and returns that answer, which the rally
			// screens then index.
			return WarHall();
		}
		return marches;
	}

	// the screen whose button opens another (which it hands itself): opened and inited as its own entry does, then
	// closed once its opening has put it on the panels' stack, its object kept
	static T Under<T>(Func<string, int, ComponentBase> open, string path, Action<T> init) where T : ComponentBase
	{
		// Opens with argument 0, whatever the delegate reads it as.
		T screen = (T)open(path, 0);
		// The screen is inited as its own entry does before anything uses it.
		init(screen);
		// Waits until the screen's opening has put it on either the panel stack or the window
		// stack; closing earlier would act on the wrong stack entry.
		Client.Pump(() => Ui.uiPanelStack.Any(b => b.MyComp == screen) || Ui.uiWindowsStack.Any(b => b.MyComp == screen));
		// Closes through the same delegate, so the close matches how it was opened; the returned
		// object is kept for the caller's child screen.
		Close(open);
		return screen;
	}

	/// <summary>
	/// The formation screen the ship chooser and the aircraft picker receive as their parent,
	/// opened and closed through Under.
	/// </summary>
	static DockFormationInfo Formation()
	{
		// Uses the first formation of WarShipFormation, the same one the DockSelectAC entry passes
		// alongside it.
		return Under<DockFormationInfo>(Windows, "Prefabs/Dock/DockFormationInfo", f => f.InitFormationInfo(Game.DockMgr.WarShipFormation[0], Game.DockMgr.WarShipFormation[0].formationId, false));
	}

	// a track on the radar's list: the player's own, or one made with the tracking item as WorldUIMain.AddTracking sends it
	static net_pb.S2CWatchInfo Track()
	{
		// Reuses an NPC tracking entry already on the radar list when there is one.
		net_pb.S2CWatchInfo watch = Game.MyMarchListMgr.WatchTowerInfoList.Find(w => w.type == (int)WatchInfoType.WATCH_NPC_TRACK_INFO);
		if (watch == null)
		{
			// Takes the first watch update that the event delivers after the request, without
			// checking its type.
			Game.OnUpdateWatchTowerInfoListDel got = w => watch = w;
			Game.Instance.OnUpdateWatchTowerInfoListEvt += got;
			net_pb.PBRoleInfo me = Game.Instance.ClientRoleInfo;
			// Adds a track on the player's own city at its point, with no other details.
			GameSendMsg.C2SAddTracking(me.role_id, me.point, me.city_name, 0, "", "");
			Client.Pump(() => watch != null);
			Game.Instance.OnUpdateWatchTowerInfoListEvt -= got;
		}
		// Either the found entry or the one the server sent back.
		return watch;
	}

	/// <summary>
	/// One test for all screens, so a failure lists every screen that logged or threw rather than
	/// stopping at the first.
	/// </summary>
	[Fact]
	public void EachJobsScreensOpenFromTheirButtonsWithNoException()
	{
		// A logged-in role in the city is the starting state every entry opens from.
		Client.LogIn();
		// Alliance and stronghold screens need membership and a tower point, so both are set up
		// before the loop.
		InAnAllianceWithAStronghold();
		// The real error writer, restored after each attempt so output outside an attempt goes to
		// the console.
		TextWriter console = Console.Error;
		// Collects one description per failing attempt, with the captured log text.
		System.Collections.Generic.List<string> thrown = new System.Collections.Generic.List<string>();
		// Runs one attempt with the error stream captured, so only that attempt's logged
		// exceptions are attributed to it.
		void Try(string what, Action open)
		{
			// A fresh buffer per attempt keeps one screen's errors out of the next one's report.
			StringWriter log = new StringWriter();
			Console.SetError(log);
			try
			{
				open();
			}
			catch (Exception e)
			{
				// A thrown exception is written into the same buffer, so thrown and logged ones
				// are reported the same way; the rest of the attempt, including its close, is
				// skipped.
				log.WriteLine("Exception: " + e);
			}
			finally
			{
				// Restored even when open throws.
				Console.SetError(console);
			}
			// Any captured text containing "Exception" counts as a failure, whether it came from a
			// throw or a log line.
			if (log.ToString().Contains("Exception"))
			{
				thrown.Add(what + ": " + log);
			}
		}
		// Entries run in table order and share state: a carrier bought, a plane made or an
		// alliance set up by one entry is there for every later one.
		foreach (var screen in Screens)
		{
			Try("job " + screen.Job + ", " + screen.Path, () =>
			{
				// Open's result is handed to the entry's Init; for Marches and More it is null and
				// their inits ignore it.
				screen.Init(screen.Open(screen.Path, screen.Arg));
				// Steps frames so that errors from the screen's Awake, Update or coroutines
				// surface while the log is captured.
				Client.Settle();
				// Closes through the same delegate the entry opened with, so Close picks the
				// matching call.
				Close(screen.Open);
				// Steps frames again so errors raised while the screen is torn down are still
				// attributed to this entry.
				Client.Settle();
			});
		}
		// each city building whose row names a screen: its tap (CityBuildingMgr.OnBuildingClicked) opens it and inits it
		// with the building
		foreach (CityBuildingMgr building in new System.Collections.Generic.List<CityBuildingMgr>(CityMainManager.Instance.BuildingList.Values))
		{
			// Only buildings with info, a nonzero type and a prefab string in their row get
			// tapped; the others have no screen to open.
			if (building.BuildingInfo != null && building.BuildingInfo.type != 0 && !string.IsNullOrEmpty(ExlField_Building.GetBuildingPrefabsStr(building.BuildingInfo.type)))
			{
				Try("building " + building.BuildingInfo.type, () =>
				{
					// Calls the building's OnBuildingClicked by name through Unity's SendMessage,
					// as a tap does.
					building.SendMessage("OnBuildingClicked");
					Client.Settle();
					// Closes every panel, since a building tap can open a panel with others under
					// it.
					Ui.CloseAllUIPanel();
					Client.Settle();
				});
			}
		}
		// The message joins every recorded attempt with newlines, so a failing run names each
		// screen or building and its log.
		Assert.True(thrown.Count == 0, string.Join("\n", thrown));
	}
}
