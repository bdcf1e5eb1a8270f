// The prefabs the boot path instantiates and then drives, as the prefab files would hold them: the project's
// components and only the children and references their code reads. Any other
// prefab is left to the stand-in.
using UnityEngine;

namespace GameStart
{
	public static class Prefabs
	{
		public const string LoginMain = "Prefabs/LoginPrefab/LoginMain";

		public const string LittleLoading = "Prefabs/CommonPrefab/LittleLoading";

		public const string EffectObj = "Prefabs/CommonPrefab/EffectObj";

		public const string WorldMainUIObj = "Prefabs/WorldUI/WorldMainUIObj";

		public const string GetResourceNumEffect = "Prefabs/GetResourceEffect/GetResourceNumEffect";

		public const string GetResNumItem = "Prefabs/GetResourceEffect/GetResNumItem";

		public const string GetResEffectControl = "Prefabs/GetResourceEffect/GetResEffectControl";

		public const string GetResEffectItem = "Prefabs/GetResourceEffect/GetResEffectItem";

		public const string TipBox = "Prefabs/TipBox/TipBox";

		public const string ErrorBox = "Prefabs/TipBox/ErrorBox";

		public const string ErrorTipMild = "Prefabs/TipBox/ErrorTipMild";

		public const string MessageBox = "Prefabs/TipBox/MessageBox";

		public const string Notice = "Prefabs/TipBox/Notice";

		public const string WorldSearchUI = "Prefabs/WorldUI/WorldSearchUI";

		public const string DJHuode = "Cartoon/Daojuhuode/DJ_huode";

		public const string ItemEffects = "Prefabs/Items/ItemEffects";

		public const string WorldMarchAni = "Prefabs/Animation/WorldMarchAni";

		public const string LineAniPrefab = "Prefabs/Animation/LineAniPrefab";

		public const string ItemSingle = "Prefabs/Items/ItemSingle";

		public const string GuideFreshman = "Prefabs/FreshmanGuide/GuideFreshman";

		public const string CityOutPlane = "Prefabs/CityPrefab/CityOutPlane";

		public const string ResourceMgr = "Prefabs/ResourceMgr/ResourceMgr";

		public const string QueueTimeCity = "Prefabs/QueueTimePrefab/QueueTimeCity";

		public const string MarchQueueTimeList = "Prefabs/QueueTimePrefab/MarchQueueTimeList";

		public const string CityBuildingText = "Prefabs/CityPrefab/CityBuildingText";

		public const string ComBuildingTimeList = "Prefabs/QueueTimePrefab/ComBuildingTimeList";

		public const string CityBuildingPrefab = "Prefabs/CityPrefab/CityBuildingPrefab";

		public const string CityOutCityPrefab = "Prefabs/CityPrefab/CityOutCityPrefab";

		public const string CloudTween = "Prefabs/CommonPrefab/CloudTweenUI";

		public const string WorldLandPrefab = "Prefabs/World/WorldLandPrefab";

		public const string DockFormationlist = "Prefabs/Dock/DockFormationlist";

		public const string DockFormationInfo = "Prefabs/Dock/DockFormationInfo";

		public const string WorldLandAddtive = "Prefabs/World/WorldLandAddtive";

		public const string WorldCollectUI = "Prefabs/WorldUI/WorldCollectUI";

		public const string WorldLittleDiTuMarkSpriteUI = "Prefabs/WorldUI/WorldLittleDiTuMarkSpriteUI";

		public const string AllianceJoinUI = "Prefabs/Alliance/AllianceJoinUI";

		public const string AllianceJoinRecommendUI = "Prefabs/Alliance/AllianceJoinRecommendUI";

		public const string AllianceJoinRecommendList = "Prefabs/Alliance/AllianceJoinRecommendList";

		public const string AllianceGifts = "Prefabs/Alliance/AllianceGifts";

		public const string AllianceLeaveMessage = "Prefabs/Alliance/AllianceLeaveMessage";

		public const string AllianceLimit = "Prefabs/Alliance/AllianceLimit";

		public const string AllianceManageApplicants = "Prefabs/Alliance/AllianceManageApplicants";

		public const string AllianceManageMember = "Prefabs/Alliance/AllianceManageMember";

		public const string AllianceStore = "Prefabs/Alliance/AllianceStore";

		public const string ItemTwoList = "Prefabs/Items/ItemTwoList";

		public const string AllianceTimeHelp = "Prefabs/Alliance/AllianceTimeHelp";

		public const string AllianceTowerUI = "Prefabs/Alliance/AllianceTowerUI";

		public const string ChatPendingInvites = "Prefabs/Chat/ChatPendingInvites";

		public const string AllianceLimitList = "Prefabs/Alliance/AllianceLimitList";

		public const string AllianceManageApplicantList = "Prefabs/Alliance/AllianceManageApplicantList";

		public const string AllianceManageInvite = "Prefabs/Alliance/AllianceManageInvite";

		public const string AllianceBlackManage = "Prefabs/Alliance/AllianceBlackManage";

		public const string AllianceTowerRepairList = "Prefabs/Alliance/AllianceTowerRepairList";

		public const string AllianceMainUI = "Prefabs/Alliance/AllianceMainUI";

		public const string AllianceLeaveMessageInput = "Prefabs/Alliance/AllianceLeaveMessageInput";

		public const string AllianceManageMemberList = "Prefabs/Alliance/AllianceManageMemberList";

		public const string AllianceResourceHelp = "Prefabs/Alliance/AllianceResourceHelp";

		public const string MarketplaceList = "Prefabs/DockArti/MarketplaceList";

		public const string CityGiftBuildPrefab = "Prefabs/CityPrefab/CityGiftBuildPrefab";

		public const string CityActivityPrefab = "Prefabs/CityPrefab/CityActivityPrefab";

		public const string FleetCardUI = "Prefabs/FleetCard/FleetCardUI";

		public const string FleetCardAircraftItem = "Prefabs/FleetCard/FleetCardAircraftItem";

		public const string FleetCardFlyItem = "Prefabs/FleetCard/FleetCardFlyItem";

		public const string ActivityUI = "Prefabs/Activity/ActivityUI";

		public const string ActivityDetail = "Prefabs/Activity/ActivityDetail";

		public const string OnlineRewardGet = "Prefabs/OnlineReward/OnlineRewardGet";

		public const string ActivityRewardList = "Prefabs/Activity/ActivityRewardList";

		public const string LotteryUI = "Prefabs/Lottery/LotteryUI";

		public const string UnlockEffect = "WSParticleEffect/t_jiesuo_02";

		// The wishing well's lottery effects (AnimationRes rows 1 and 2 of its land): free draw, paid draw.
		public const string LotteryPurpleEffect = "WSParticleEffect/t_choujiang_zi";

		public const string LotteryBlueEffect = "WSParticleEffect/t_choujiang_lan";

		public const string AllianceWar = "Prefabs/Alliance/AllianceWar";

		public const string WarMassUI = "Prefabs/DockArti/WarMassUI";

		public const string RallyDefendInfo = "Prefabs/DockArti/RallyDefendInfo";

		public const string WorldAllianceArmyUI = "Prefabs/WorldUI/WorldAllianceArmyUI";

		public const string WorldSupportArmyUI = "Prefabs/WorldUI/WorldSupportArmyUI";

		public const string HallRallyItemList = "Prefabs/DockArti/HallRallyItemList";
		public const string CommonUITitle = "Prefabs/CommonPrefab/CommonUITitle";

		public const string ChatRoom = "Prefabs/Chat/ChatRoom";
		public const string PayUIS = "Prefabs/Pay/PayUIS";

		public const string PayList = "Prefabs/Pay/payList";

		public const string WorldMarchsUI = "Prefabs/WorldUI/WorldMarchsUI";
		public const string WorldMarchItem = "Prefabs/WorldUI/WorldMarchItem";
		public const string WatchTowerMain = "Prefabs/Radar/WatchTowerMain";
		public const string WorldResInfo = "Prefabs/WorldUI/WorldResInfo";
		public const string Worldteleport = "Prefabs/World/Worldteleport";

		public const string ChatCreatRoom = "Prefabs/Chat/ChatCreatRoom";

		public const string MailUI = "Prefabs/Mail/MailUI";

		public const string MailPlayerInboxPlayer = "Prefabs/Mail/MailPlayerInboxPlayer";

		public const string MailPlayerInbox = "Prefabs/Mail/MailPlayerInbox";

		public const string MailInfoWar = "Prefabs/Mail/MailInfoWar";

		public const string RoleOtherAttrbute = "Prefabs/RoleAttrbutePrefab/RoleOtherAttrbute";

		public const string RoleTitlePanel = "Prefabs/RoleAttrbutePrefab/RoleTitlePanel";

		public const string MiracleNameUI = "Prefabs/Miracle/MiracleNameUI";

		public static void Register()
		{
			StandIn.RegisterPrefab(CloudTween, BuildCloudTween);
			StandIn.RegisterPrefab(WorldMarchAni, BuildWorldMarchAni);
			StandIn.RegisterPrefab(LineAniPrefab, BuildLineAniPrefab);
			StandIn.RegisterPrefab(ItemSingle, BuildItemSingle);
			StandIn.RegisterPrefab(LoginMain, BuildLoginMain);
			StandIn.RegisterPrefab(LittleLoading, BuildLittleLoading);
			StandIn.RegisterPrefab(EffectObj, BuildEffectObj);
			StandIn.RegisterPrefab(WorldMainUIObj, BuildWorldMainUIObj);
			StandIn.RegisterPrefab(GetResourceNumEffect, BuildGetResourceNumEffect);
			StandIn.RegisterPrefab(GetResNumItem, BuildGetResNumItem);
			StandIn.RegisterPrefab(GetResEffectControl, BuildGetResEffectControl);
			StandIn.RegisterPrefab(GetResEffectItem, BuildGetResEffectItem);
			StandIn.RegisterPrefab("Prefabs/LabWarship/WarshipAcademyUI", BuildWarshipAcademyUI);
			StandIn.RegisterPrefab("Prefabs/LabWarship/WarshipSkillList", () => Dragged(Build.Form("WarshipSkillList"), true));
			StandIn.RegisterPrefab("Prefabs/Shipyard/DockyardUI", BuildDockyardUI);
			StandIn.RegisterPrefab(TipBox, BuildTipBox);
			StandIn.RegisterPrefab(ErrorBox, BuildErrorBox);
			StandIn.RegisterPrefab(ErrorTipMild, BuildErrorTipMild);
			StandIn.RegisterPrefab(MessageBox, BuildMessageBox);
			StandIn.RegisterPrefab(Notice, BuildNotice);
			StandIn.RegisterPrefab("Prefabs/TipBox/TipMessageUI", BuildTipMessageUI);
			StandIn.RegisterPrefab("Prefabs/Alliance/AllianceMember", BuildAllianceMember);
			StandIn.RegisterPrefab("Prefabs/Alliance/AllianceSummaryStats", BuildAllianceSummaryStats);
			StandIn.RegisterPrefab("Prefabs/Alliance/AllianceSelectIcon", BuildAllianceSelectIcon);
			StandIn.RegisterPrefab("Prefabs/Chat/ChatRoomChat", BuildChatRoomChat);
			StandIn.RegisterPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbuteListAlliance", () => Row("RoleAttrbuteListAlliance", "RoleAttrbuteList"));
			StandIn.RegisterPrefab("Prefabs/HallOfWar/HallOfWarRally", BuildHallOfWarRally);
			StandIn.RegisterPrefab(WorldSearchUI, BuildWorldSearchUI);
			StandIn.RegisterPrefab(DJHuode, BuildDJHuode);
			StandIn.RegisterPrefab(ItemEffects, BuildItemEffects);
			StandIn.RegisterPrefab(GuideFreshman, BuildGuideFreshman);
			StandIn.RegisterPrefab(CityOutPlane, BuildCityOutPlane);
			StandIn.RegisterPrefab(ResourceMgr, BuildResourceMgr);
			StandIn.RegisterPrefab(QueueTimeCity, BuildQueueTimeCity);
			StandIn.RegisterPrefab("Prefabs/CityUI/BuildingListUI", BuildBuildingListUI);
			StandIn.RegisterPrefab("Prefabs/CityUI/BuildingItem", BuildBuildingItem);
			StandIn.RegisterPrefab("Prefabs/CityUI/BuildingSpeedUpUI", BuildBuildingSpeedUpUI);
			StandIn.RegisterPrefab("Prefabs/Quest/QuestDetailPrefab", BuildQuestDetailPrefab);
			StandIn.RegisterPrefab("Prefabs/InformationUI/InfoUI", BuildInfoUI);
			foreach (string[] row in InfoRows)
			{
				string path = row[0];
				int labels = int.Parse(row[1]);
				bool list = row[2] == "list";
				StandIn.RegisterPrefab(path, () => InfoRow(path.Substring(path.LastIndexOf('/') + 1), labels, list));
			}
			StandIn.RegisterPrefab(InformationUI.InfoValueLabelTwoColumn, BuildInfoValueLabelTwoColumn);
			StandIn.RegisterPrefab(MarchQueueTimeList, BuildMarchQueueTimeList);
			StandIn.RegisterPrefab(CityBuildingText, BuildCityBuildingText);
			StandIn.RegisterPrefab(ComBuildingTimeList, BuildComBuildingTimeList);
			StandIn.RegisterPrefab(CityBuildingPrefab, () => BuildingBody("CityBuildingPrefab"));
			StandIn.RegisterPrefab(CityOutCityPrefab, () => BuildingBody("CityOutCityPrefab"));
			foreach (string[] screen in ScreensOfOtherNames)
			{
				string path = screen[0], component = screen[1];
				StandIn.RegisterPrefab(path, () => Row(path.Substring(path.LastIndexOf('/') + 1), component));
			}
			StandIn.RegisterPrefab("Prefabs/Quest/EmpireQuestItem", () => BuildQuestItem("EmpireQuestItem"));
			StandIn.RegisterPrefab("Prefabs/Quest/RecommendQuestItem", () => BuildQuestItem("RecommendQuestItem"));
			StandIn.RegisterPrefab(MiracleRewardUI, BuildMiracleRewardUI);
			StandIn.RegisterPrefab(RankingPanel, BuildRankingPanel);
			StandIn.RegisterPrefab("Prefabs/Ranking/RankingItemMsgPanel", BuildRankingItemMsgPanel);
			StandIn.RegisterPrefab(ChatContact, BuildChatContact);
			StandIn.RegisterPrefab(ChatBlockManage, BuildChatBlockManage);
			StandIn.RegisterPrefab(ChatManage, BuildChatManage);
			StandIn.RegisterPrefab(ChatRoom, BuildChatRoom);
			StandIn.RegisterPrefab("Prefabs/WorldUI/WorldLandResUIInfo", BuildWorldLandResUIInfo);
			StandIn.RegisterPrefab("Prefabs/WorldUI/WorldRallyDefenceDetail", BuildWorldRallyDefenceDetail);
			StandIn.RegisterPrefab("Prefabs/Mail/MailInfoWarDetalis", () => BesideComponentBase("MailInfoWarDetalis"));
			StandIn.RegisterPrefab("Prefabs/Miracle/MiracleChangeUI", () => BuildMiracleNameUIAs("MiracleChangeUI"));
			StandIn.RegisterPrefab("Prefabs/Miracle/MiracleDesNameUI", () => BuildMiracleNameUIAs("MiracleDesNameUI"));
			StandIn.RegisterPrefab("Prefabs/Chat/ChatBlockUser", () => BesideComponentBase("ChatBlockUser"));
			StandIn.RegisterPrefab("Prefabs/Activity/ActivityHistroyDetail", BuildActivityHistroyDetail);
			StandIn.RegisterPrefab(PirateFindUI, BuildPirateFindUI);
			StandIn.RegisterPrefab(PirateUI, BuildPirateUI);
			StandIn.RegisterPrefab(QuestMainPanel, BuildQuestMainPanel);
			StandIn.RegisterPrefab(WorldLandPrefab, BuildWorldLandPrefab);
			StandIn.RegisterPrefab(DockFormationlist, BuildDockFormationlist);
			StandIn.RegisterPrefab(DockFormationInfo, BuildDockFormationInfo);
			StandIn.RegisterPrefab(WorldLandAddtive, BuildWorldLandAddtive);
			StandIn.RegisterPrefab(WorldCollectUI, BuildWorldCollectUI);
			StandIn.RegisterPrefab(WorldLittleDiTuMarkSpriteUI, BuildWorldLittleDiTuMarkSpriteUI);
			StandIn.RegisterPrefab(AllianceJoinUI, BuildAllianceJoinUI);
			StandIn.RegisterPrefab(AllianceJoinRecommendUI, BuildAllianceJoinRecommendUI);
			StandIn.RegisterPrefab(AllianceJoinRecommendList, () => Row("AllianceJoinRecommendList", "AllianceJoinList"));
			StandIn.RegisterPrefab(AllianceGifts, BuildAllianceGifts);
			StandIn.RegisterPrefab(AllianceLeaveMessage, BuildAllianceLeaveMessage);
			StandIn.RegisterPrefab(AllianceLimit, BuildAllianceLimit);
			StandIn.RegisterPrefab(AllianceManageApplicants, BuildAllianceManageApplicants);
			StandIn.RegisterPrefab(AllianceManageMember, BuildAllianceManageMember);
			StandIn.RegisterPrefab(AllianceStore, BuildAllianceStore);
			StandIn.RegisterPrefab(ItemTwoList, BuildItemTwoList);
			StandIn.RegisterPrefab(AllianceTimeHelp, BuildAllianceTimeHelp);
			StandIn.RegisterPrefab(AllianceTowerUI, BuildAllianceTowerUI);
			StandIn.RegisterPrefab(ChatPendingInvites, BuildChatPendingInvites);
			StandIn.RegisterPrefab("Prefabs/Chat/ChatInvites", BuildChatInvites);
			StandIn.RegisterPrefab("Prefabs/Chat/ChatSearchResult", () => Dragged(Build.Form("Prefabs/Chat/ChatSearchResult"), false));
			StandIn.RegisterPrefab(AllianceLimitList, BuildAllianceLimitList);
			StandIn.RegisterPrefab(AllianceManageApplicantList, () => Row("AllianceManageApplicantList", "AllianceManageInvitesList"));
			StandIn.RegisterPrefab(AllianceManageInvite, BuildAllianceManageInvite);
			StandIn.RegisterPrefab("Prefabs/Alliance/AllianceChangeColor", BuildAllianceChangeColor);
			StandIn.RegisterPrefab("Prefabs/Alliance/AllianceChangeColorSingle", () => Dragged(Row("AllianceChangeColorSingle", "AllianceSelectIconSingle"), false));
			StandIn.RegisterPrefab("Prefabs/Alliance/AllianceOpenRecruitment", () => Renamed(BuildAllianceManageApplicants(), "AllianceOpenRecruitment"));
			StandIn.RegisterPrefab("Prefabs/Alliance/AllianceWar2", () => Renamed(BuildAllianceWar(), "AllianceWar2"));
			StandIn.RegisterPrefab("Prefabs/Alliance/AllianceMemberOther", BuildAllianceMemberOther);
			StandIn.RegisterPrefab("Prefabs/Alliance/AllianceMemberListOther", () => Row("AllianceMemberListOther", "AllianceMemberList"));
			StandIn.RegisterPrefab("Prefabs/Alliance/AllianceSummaryStatsOther", BuildAllianceSummaryStatsOther);
			StandIn.RegisterPrefab("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbuteAlliacne", () => Renamed(BuildRoleOtherAttrbute(), "RoleOtherAttrbuteAlliacne"));
			StandIn.RegisterPrefab("Prefabs/Alliance/AllianceTimeHelpInfo", BuildAllianceTimeHelpInfo);
			StandIn.RegisterPrefab(AllianceBlackManage, BuildAllianceBlackManage);
			StandIn.RegisterPrefab(AllianceTowerRepairList, BuildAllianceTowerRepairList);
			StandIn.RegisterPrefab(AllianceMainUI, BuildAllianceMainUI);
			StandIn.RegisterPrefab(AllianceLeaveMessageInput, BuildAllianceLeaveMessageInput);
			StandIn.RegisterPrefab(AllianceManageMemberList, BuildAllianceManageMemberList);
			StandIn.RegisterPrefab("Prefabs/Alliance/AllianceManageInvitesList", () => Dragged(Build.Form("AllianceManageInvitesList"), false));
			StandIn.RegisterPrefab("Prefabs/Alliance/AllianceJoinList", () => Dragged(Build.Form("AllianceJoinList"), false));
			StandIn.RegisterPrefab(AllianceResourceHelp, BuildAllianceResourceHelp);
			StandIn.RegisterPrefab(MarketplaceList, BuildMarketplaceList);
			StandIn.RegisterPrefab(CityGiftBuildPrefab, BuildCityGiftBuildPrefab);
			StandIn.RegisterPrefab(CityActivityPrefab, BuildCityActivityPrefab);
			StandIn.RegisterPrefab(FleetCardUI, BuildFleetCardUI);
			StandIn.RegisterPrefab(FleetCardAircraftItem, () => Row("FleetCardAircraftItem", "FleetCradCvItem"));
			StandIn.RegisterPrefab(FleetCardFlyItem, () => Row("FleetCardFlyItem", "FleetCradFlyItem"));
			StandIn.RegisterPrefab("Prefabs/CityUI/StoreHouseUI", BuildStoreHouseUI);
			StandIn.RegisterPrefab("Prefabs/CityUI/ResourceBuildingMgr", BuildResourceBuildingMgr);
			StandIn.RegisterPrefab(ActivityUI, BuildActivityUI);
			StandIn.RegisterPrefab(ActivityDetail, BuildActivityDetail);
			StandIn.RegisterPrefab("Prefabs/CommonPrefab/LevelUpRewardUI", BuildLevelUpRewardUI);
			StandIn.RegisterPrefab("Prefabs/Dock/DockChooseShipNew", BuildDockChooseShipNew);
			StandIn.RegisterPrefab("Prefabs/Factory/AirBufferItem", BuildAirBufferItem);
			StandIn.RegisterPrefab("Prefabs/Factory/AirMaterialInfo", BuildAirMaterialInfo);
			StandIn.RegisterPrefab("Prefabs/Factory/AirRemakeUI", BuildAirRemakeUI);
			StandIn.RegisterPrefab("Prefabs/Factory/PowerInfo", BuildPowerInfo);
			StandIn.RegisterPrefab("Prefabs/RoleAttrbutePrefab/HeroRoleAttrbuteList", () => Row("HeroRoleAttrbuteList", "RoleAttrbuteList"));
			StandIn.RegisterPrefab(OnlineRewardGet, () => Row("OnlineRewardGet", "RewardGet"));
			StandIn.RegisterPrefab(ActivityRewardList, () => Row("ActivityRewardList", "ActivityRewardItemList"));
			StandIn.RegisterPrefab(LotteryUI, BuildLotteryUI);
			StandIn.RegisterPrefab(UnlockEffect, () => ParticleEffect("t_jiesuo_02"));
			StandIn.RegisterPrefab(LotteryPurpleEffect, () => ParticleEffect("t_choujiang_zi"));
			StandIn.RegisterPrefab(LotteryBlueEffect, () => ParticleEffect("t_choujiang_lan"));
			StandIn.RegisterPrefab("Prefabs/BufferUI/BufferUI", BuildBufferUI);
			StandIn.RegisterPrefab("Prefabs/BufferUI/BufferUIItem", BuildBufferUIItem);
			StandIn.RegisterPrefab("Prefabs/CommonWindowPrefab/CmWinMainUI", BuildCmWinMainUI);
			StandIn.RegisterPrefab(CmWinMainUI.CmWinKeyOneCt, () => CmWinRow("CmWinKeyOneCt", 1));
			StandIn.RegisterPrefab(CmWinMainUI.CmWinKeyTwoCt, () => CmWinRow("CmWinKeyTwoCt", 2));
			StandIn.RegisterPrefab(CmWinMainUI.CmWinValOneCt, () => CmWinRow("CmWinValOneCt", 1));
			StandIn.RegisterPrefab(CmWinMainUI.CmWinValTwoCt, () => CmWinRow("CmWinValTwoCt", 2));
			StandIn.RegisterPrefab(CmWinMainUI.CmWinValTwoCtLineD, () => CmWinRow("CmWinValTwoCtLineD", 2));
			StandIn.RegisterPrefab(CmWinMainUI.CmWinValTwoCtLineU, () => CmWinRow("CmWinValTwoCtLineU", 2));
			StandIn.RegisterPrefab("Prefabs/Mail/MailLinkMan", BuildMailLinkMan);
			StandIn.RegisterPrefab("Prefabs/PowerUp/PowerUpItemUI", () => Dragged(Build.Form("PowerUpItemUI"), true));
			StandIn.RegisterPrefab("Prefabs/PushNotificationPrefab/PushNotificationPanel", BuildPushNotificationPanel);
			StandIn.RegisterPrefab("Prefabs/PushNotificationPrefab/PushNotificationItem", () => Dragged(Build.Form("PushNotificationItem"), false));
			StandIn.RegisterPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbute", BuildRoleAttrbute);
			StandIn.RegisterPrefab("Prefabs/RoleAttrbutePrefab/RecourceList", BuildRecourceList);
			StandIn.RegisterPrefab("Prefabs/RoleAttrbutePrefab/RecourceAttrbutrList", () => Row("RecourceAttrbutrList", "RoleAttrbuteList"));
			StandIn.RegisterPrefab("Prefabs/SwitchServer/SwitchServerPanel", BuildSwitchServerPanel);
			StandIn.RegisterPrefab("Prefabs/SwitchServer/SwitchServerList", BuildSwitchServerList);
			StandIn.RegisterPrefab("Prefabs/More/BattleVolumeControlPanel", () => OnPanel(Row("BattleVolumeControlPanel", "BattleVolumeControl")));
			StandIn.RegisterPrefab("Prefabs/Pay/PayPopupPayUI", BuildPayPopupPayUI);
			StandIn.RegisterPrefab("Prefabs/Pay/PayRewardUISuccessList", () => Dragged(Row("PayRewardUISuccessList", "Paypackage_info"), false));
			StandIn.RegisterPrefab("Prefabs/Pay/PayPopupPayUIFullScreen", BuildPayPopupPayUIFullScreen);
			StandIn.RegisterPrefab("Prefabs/Pay/PayPopupPayUIFullScreenList", () => Row("PayPopupPayUIFullScreenList", "Paypackage_info"));
			foreach (string login in new[] { "LoginWarning", "LoginSignIn", "LoginSubmit" })
			{
				StandIn.RegisterPrefab("Prefabs/LoginPrefab/" + login, () => BuildLoginWindow(login));
			}
			StandIn.RegisterPrefab("Prefabs/More/MorePanel", BuildMorePanel);
			StandIn.RegisterPrefab("Prefabs/More/FunctionItem", () => Row("FunctionItem", "SetItemValue"));
			StandIn.RegisterPrefab("Prefabs/PlayerAddAllianceSearchPanel/PlayerAddAllianceSearchPanel", BuildPlayerAddAllianceSearchPanel);
			StandIn.RegisterPrefab("Prefabs/Language/Language", () => OnPanel(Row("Language", "LanguageUI")));
			StandIn.RegisterPrefab("Prefabs/Language/LanguageFunctionItem", () => Row("LanguageFunctionItem", "SetItemValue_Language"));
			StandIn.RegisterPrefab("Prefabs/Strategy/StrategyPanel", BuildStrategyPanel);
			StandIn.RegisterPrefab("Prefabs/Strategy/StrategyDetailLabel", BuildStrategyDetailLabel);
			StandIn.RegisterPrefab(AllianceWar, BuildAllianceWar);
			StandIn.RegisterPrefab(WarMassUI, BuildWarMassUI);
			StandIn.RegisterPrefab(RallyDefendInfo, BuildRallyDefendInfo);
			StandIn.RegisterPrefab(WorldAllianceArmyUI, BuildWorldAllianceArmyUI);
			StandIn.RegisterPrefab(WorldSupportArmyUI, BuildWorldSupportArmyUI);
			StandIn.RegisterPrefab(HallRallyItemList, BuildHallRallyItemList);
			StandIn.RegisterPrefab("Prefabs/DockArti/WarItemList", BuildWarItemList);
			StandIn.RegisterPrefab("Prefabs/DockArti/MarketplaceUI", BuildMarketplaceUI);
			StandIn.RegisterPrefab(CommonUITitle, BuildCommonUITitle);
			StandIn.RegisterPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", BuildCommonUITitleSmall);
			StandIn.RegisterPrefab("Prefabs/Dock/DockSelectAC", BuildDockSelectAC);
			StandIn.RegisterPrefab("Prefabs/FleetCard/FleetCardShipItem", BuildFleetCardShipItem);
			StandIn.RegisterPrefab(PayUIS, BuildPayUIS);
			StandIn.RegisterPrefab(PayList, BuildPayList);
			// the shop's offer pages (PayAcvitityList): a page (PayActivity) with its rewards' table and a row per reward, and
			// a dot for each page (PayUIS.GetFreePayChange), whose texture marks the page shown
			StandIn.RegisterPrefab("Prefabs/Pay/PayActivity", BuildPayActivity);
			StandIn.RegisterPrefab("Prefabs/Pay/Pay_Package", () => Row("Pay_Package", "Paypackage_info"));
			StandIn.RegisterPrefab("Prefabs/Pay/Pay_change", () => Build.Child<UITexture>(null, "Pay_change").gameObject);
			StandIn.RegisterPrefab("Prefabs/Pay/PaySalePromotionUI", BuildPaySalePromotionUI);
			StandIn.RegisterPrefab(ItemCommon, BuildItemCommon);
			StandIn.RegisterPrefab(ItemUI, BuildItemUI);
			StandIn.RegisterPrefab(LoginRewardItem, BuildLoginRewardItem);
			StandIn.RegisterPrefab("Prefabs/DesTips/DesTitleTip", BuildDesTitleTip);
			StandIn.RegisterPrefab(QuestCategory, BuildQuestCategory);
			StandIn.RegisterPrefab(QuestRewardItem, BuildQuestRewardItem);
			StandIn.RegisterPrefab("Prefabs/Mail/MailInfoWarProfileUI", BuildMailInfoWarProfileUI);
			StandIn.RegisterPrefab("Prefabs/Activity/ActivityRewardInformation", BuildActivityRewardInformation);
			StandIn.RegisterPrefab(DailyQuestItem, BuildDailyQuestItem);
			StandIn.RegisterPrefab("Prefabs/VIP/VIPItem", () => Dragged(Build.Form("VIPItem"), false));
			StandIn.RegisterPrefab(WorldMarchsUI, BuildWorldMarchsUI);
			StandIn.RegisterPrefab(WorldMarchItem, BuildWorldMarchItem);
			StandIn.RegisterPrefab(WatchTowerMain, BuildWatchTowerMain);
			StandIn.RegisterPrefab(WorldResInfo, BuildWorldResInfo);
			StandIn.RegisterPrefab(Worldteleport, BuildWorldteleport);
			foreach (string shipyard in new[] { "BBShipyardUI", "CCShipyardUI", "DDShipyardUI" })
			{
				StandIn.RegisterPrefab("Prefabs/Shipyard/" + shipyard, () => BuildShipyardUI(shipyard));
			}
			StandIn.RegisterPrefab(ShipFactoryList, BuildShipFactoryList);
			StandIn.RegisterPrefab("Prefabs/QueueTimePrefab/QueueTimeBottomUI", () => Row("QueueTimeBottomUI", "QueueTimeBuildList"));
			StandIn.RegisterPrefab("Prefabs/QueueTimePrefab/CreateBuildTimeUI", () => Row("CreateBuildTimeUI", "QueueTimeBuildList"));
			StandIn.RegisterPrefab("Prefabs/LabImproved/LabImprovedUI", BuildLabImprovedUI);
			StandIn.RegisterPrefab(StrengthenSkillList, BuildStrengthenSkillList);
			StandIn.RegisterPrefab("Prefabs/LabImproved/StrengthenOneSkill", BuildStrengthenOneSkill);
			StandIn.RegisterPrefab("Prefabs/Factory/FactoryUI", BuildFactoryUI);
			StandIn.RegisterPrefab(DockUI, BuildDockUI);
			StandIn.RegisterPrefab("Prefabs/CityUI/BuildingRequirementItem", () => Row("BuildingRequirementItem", "CityBUildingRequireItemMgr"));
			StandIn.RegisterPrefab("Prefabs/CityUI/BuildingRequirementList", BuildBuildingRequirementList);
			StandIn.RegisterPrefab(BuildingUpItemList, BuildBuildingUpItemList);
			StandIn.RegisterPrefab(DockRepairList, BuildDockRepairList);
			StandIn.RegisterPrefab("Prefabs/Factory/AirPlaneStarsPrefab", BuildAirPlaneStarsPrefab);
			StandIn.RegisterPrefab("Prefabs/Factory/AirItemList", () => Dragged(Build.Form("Prefabs/Factory/AirItemList"), false));
			StandIn.RegisterPrefab("Prefabs/Factory/AirMaterialList", BuildAirMaterialList);
			StandIn.RegisterPrefab("Prefabs/EquipMentUI/EquipItemList", () => Dragged(Build.Form("EquipItemList"), false));
			StandIn.RegisterPrefab("Prefabs/EquipMentUI/EquipMentMakingItemListUI", () => Row("EquipMentMakingItemListUI", "EquipMentMakingListUI"));
			StandIn.RegisterPrefab("Prefabs/Pay/AccountUI_bing", BuildAccountUIBing);
			StandIn.RegisterPrefab("Prefabs/Shipyard/WarShipWeaponDetail", () => BuildWarShipWeaponDetail("WarShipWeaponDetail"));
			StandIn.RegisterPrefab("Prefabs/Shipyard/WarShipWeaponDetailActive", () => BuildWarShipWeaponDetail("WarShipWeaponDetailActive"));
			StandIn.RegisterPrefab("Prefabs/Shipyard/ShipWeaponReqItem", () => Row("ShipWeaponReqItem", "CityBUildingRequireItemMgr"));
			StandIn.RegisterPrefab("Prefabs/Shipyard/WarShipWeaponDetailItemNew", BuildWarShipWeaponDetailItemNew);
			StandIn.RegisterPrefab("WSParticleEffect/t_huangseguangyun", () => ParticleEffect("t_huangseguangyun"));
			StandIn.RegisterPrefab("Prefabs/Base/CVBaseUI", BuildCVBaseUI);
			StandIn.RegisterPrefab("Prefabs/DockArti/DockArtiUI", BuildDockArtiUI);
			StandIn.RegisterPrefab("Prefabs/DockArti/TrafficItem", BuildTrafficItem);
			StandIn.RegisterPrefab("Prefabs/HallOfWar/HallOfWarUI", BuildHallOfWarUI);
			StandIn.RegisterPrefab("Prefabs/QueueTimePrefab/QueueTimeSpeedUp", BuildQueueTimeSpeedUp);
			StandIn.RegisterPrefab("Prefabs/Items/ItemList", () => Dragged(Row("ItemList", "ItemInfo"), true));
			StandIn.RegisterPrefab("Prefabs/Base/CVSkillList", BuildCVSkillList);
			StandIn.RegisterPrefab("Prefabs/Base/CVSkillPanel", BuildCVSkillPanel);
			StandIn.RegisterPrefab("Prefabs/Factory/AttackAreaGrid", BuildAttackAreaGrid);
			StandIn.RegisterPrefab("Prefabs/Factory/AirInfoUI", BuildAirInfoUI);
			StandIn.RegisterPrefab("Prefabs/Base/CVAirDeployPanel", BuildCVAirDeployPanel);
			StandIn.RegisterPrefab("Prefabs/CityUI/BuildingRequirementUI ", BuildBuildingRequirementUI);
			StandIn.RegisterPrefab(ChatCreatRoom, BuildChatCreatRoom);
			StandIn.RegisterPrefab("Prefabs/Chat/ChatJoinRoom", BuildChatJoinRoom);
			StandIn.RegisterPrefab("Prefabs/Chat/ChatEditWelcome", BuildChatEditWelcome);
			StandIn.RegisterPrefab(MailUI, BuildMailUI);
			StandIn.RegisterPrefab(MailPlayerInboxPlayer, BuildMailPlayerInboxPlayer);
			StandIn.RegisterPrefab(MailPlayerInbox, BuildMailPlayerInbox);
			StandIn.RegisterPrefab("Prefabs/Mail/MailPlayerInboxGetList", () => Row("MailPlayerInboxGetList", "MailRewardItem"));
			StandIn.RegisterPrefab(MailInfoWar, BuildMailInfoWar);
			StandIn.RegisterPrefab("Prefabs/Mail/MailInfoWarReward", () => Row("MailInfoWarReward", "MailRewardItem"));
			StandIn.RegisterPrefab("Prefabs/Mail/MailInfoWarShipList", () => Row("MailInfoWarShipList", "MailInfoSpyOnShipInfoList"));
			StandIn.RegisterPrefab("Prefabs/Mail/MailInfoSpyOnSuccess", BuildMailInfoSpyOnSuccess);
			StandIn.RegisterPrefab("Prefabs/Mail/MailPlayerInboxMinMiracle", BuildMailPlayerInboxMinMiracle);
			StandIn.RegisterPrefab("Prefabs/Mail/MailInfoOccupySuccess", BuildMailInfoOccupySuccess);
			StandIn.RegisterPrefab(RoleOtherAttrbute, BuildRoleOtherAttrbute);
			StandIn.RegisterPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbuteListOther", () => Row("RoleAttrbuteListOther", "RoleAttrbuteList"));
			StandIn.RegisterPrefab(RoleTitlePanel, BuildRoleTitlePanel);
			StandIn.RegisterPrefab("Prefabs/WorldUI/WorldLandCityUIInfo", BuildWorldLandCityUIInfo);
			StandIn.RegisterPrefab("Prefabs/WorldUI/WorldWonderUI", BuildWorldWonderUI);
			StandIn.RegisterPrefab("Prefabs/WorldUI/WorldWonderItem", () => Dragged(Build.Form("WorldWonderItem"), false));
			StandIn.RegisterPrefab("Prefabs/MinMiracle/MinMiracleReward", BuildMinMiracleReward);
			StandIn.RegisterPrefab("Prefabs/MinMiracle/MinMiracleRewardCrossItem", BuildMinMiracleRewardCrossItem);
			StandIn.RegisterPrefab("Prefabs/MinMiracle/MinMiracleRewardBigItem", () => Row("MinMiracleRewardBigItem", "MinMiracleRewardItem"));
			StandIn.RegisterPrefab("Prefabs/MinMiracle/MinMiracleRewardMinItem", () => Row("MinMiracleRewardMinItem", "MinMiracleRewardItem"));
			StandIn.RegisterPrefab("Prefabs/WorldUI/WorldWonderViewArmyUI", BuildWorldWonderViewArmyUI);
			StandIn.RegisterPrefab("Prefabs/Embassy/WorldWonderList", BuildWorldWonderList);
			StandIn.RegisterPrefab(MiracleNameUI, BuildMiracleNameUI);
			StandIn.RegisterPrefab("Prefabs/Miracle/MiracleSingleBig", () => Row("MiracleSingleBig", "MiracleSinglePre"));
			StandIn.RegisterPrefab("Prefabs/Miracle/MiracleSingleMin", () => Row("MiracleSingleMin", "MiracleSinglePre"));
			StandIn.RegisterPrefab("Prefabs/Miracle/MiracleNoPlayerInfoPop", () => Row("MiracleNoPlayerInfoPop", "MiracleChangeInfo"));
			StandIn.RegisterPrefab("Prefabs/Miracle/MiraclePlayerInfoPop", () => Row("MiraclePlayerInfoPop", "MiracleChangeInfo"));
		}

		// The login screen: LoginMain (background tween, progress bar and text, tips, effects, loading panel) and its
		// LoginUI with the panels that InitState, the login replies and the buttons switch.
		private static GameObject BuildLoginMain()
		{
			GameObject root = new GameObject("LoginMain");
			root.layer = Build.UILayer;
			LoginMain main = root.AddComponent<LoginMain>();

			main.BgSpr = Build.Child(root, "BgSpr");
			main.BgSpr.AddComponent<UISprite>();
			TweenColor fade = main.BgSpr.AddComponent<TweenColor>();
			fade.from = Color.black;
			fade.to = Color.white;
			fade.duration = 1f;

			main.EffectPanel = Build.Child<EffectUI>(root, "EffectPanel");
			main.EffectPanel.AncherTopObj = Build.Child(main.EffectPanel.gameObject, "AncherTop");
			main.EffectPanel.AncherCenterObj = Build.Child(main.EffectPanel.gameObject, "AncherCenter");
			main.EffectPanel.AncherBottomObj = Build.Child(main.EffectPanel.gameObject, "AncherBottom");

			main.slider = Build.Child<UISlider>(root, "Slider");
			main.ProgressText = Build.Child<UILabel>(root, "ProgressText");
			main.TipTextLabel = Build.Child<UILabel>(Build.Hidden(root, "Tips"), "TipTextLabel");
			main.LoginLoadingUI = Build.Hidden(root, "LoginLoadingUI");
			main.LoginLoadingUI.AddComponent<LoginLoadingUI>();
			main.InputSendLogin = Build.Child<UIInput>(root, "InputSendLogin");
			Build.Child<UILabel>(main.InputSendLogin.gameObject, "Label");

			LoginUI login = Build.Child<LoginUI>(root, "LoginUI");
			main.LoginUI = login;
			login.MainLogin = main;
			login.LoginSwitchRegisterUI = Build.Hidden(login.gameObject, "LoginSwitchRegisterUI");
			login.UserNameValue = Input(login.LoginSwitchRegisterUI, "UserNameValue");
			login.PasswordValue = Input(login.LoginSwitchRegisterUI, "PasswordValue");
			login.LoginEnterGameUI = Build.Hidden(login.gameObject, "LoginEnterGameUI");
			login.UserNameLabValue = Input(login.LoginEnterGameUI, "UserNameLabValue");
			login.ServerLabValue = Input(login.LoginEnterGameUI, "ServerLabValue");
			login.LoginSelectServerUI = Build.Hidden(login.gameObject, "LoginSelectServerUI");
			login.LoginDeviceTestUI = Build.Hidden(login.gameObject, "LoginDeviceTestUI");
			login.DeviceTestValue = Input(login.LoginDeviceTestUI, "DeviceTestValue");
			login.IpPortInput = Input(login.LoginDeviceTestUI, "IpPortInput");
			login.EnterGameBtn = Build.Child(login.LoginDeviceTestUI, "EnterGameBtn");
			login.EnterGameByInputBtn = Build.Child(login.LoginDeviceTestUI, "EnterGameByInputBtn");
			return Build.Serialized(root);
		}

		// An input with the label that shows its value.
		private static UIInput Input(GameObject parent, string name)
		{
			UIInput input = Build.Child<UIInput>(parent, name);
			Build.Child<UILabel>(input.gameObject, "Label");
			return input;
		}

		// The busy indicator of LittleLoading.Open: a panel with LittleLoading and the ring it shows late.
		private static GameObject BuildLittleLoading()
		{
			GameObject root = new GameObject("LittleLoading");
			root.AddComponent<UIPanel>();
			LittleLoading little = root.AddComponent<LittleLoading>();
			little.loadingObj = Build.Child(root, "loadingObj");
			return Build.Serialized(root);
		}

		// One login effect of EffectUI.InitEffectUI: EffectPanel with its texture and the tweens that OnTexture plays.
		private static GameObject BuildEffectObj()
		{
			GameObject root = new GameObject("EffectObj");
			EffectPanel effect = root.AddComponent<EffectPanel>();
			effect.TextureObj = root.AddComponent<UITexture>();
			effect.ScaleObj = Stopped(root.AddComponent<TweenScale>());
			effect.PositionObj = Stopped(root.AddComponent<TweenPosition>());
			effect.RotationObj = Stopped(root.AddComponent<TweenRotation>());
			return Build.Serialized(root);
		}

		// A tween the prefab saves disabled: it runs when the code plays it.
		private static T Stopped<T>(T tween) where T : UITweener
		{
			tween.enabled = false;
			return tween;
		}

		// The city's main UI: WorldUIMain with the bars, panels, lights and anchors that its Awake, OnEnable, Start and
		// OnSceneChange read, the boosts button it shows (BufferBtns), and the bottom bar (WorldBottomCity) with what its
		// OnEnable refreshes, its quest bar and its buttons.
		private static GameObject BuildWorldMainUIObj()
		{
			GameObject root = new GameObject("WorldMainUIObj");
			root.layer = Build.UILayer;
			WorldUIMain ui = root.AddComponent<WorldUIMain>();

			ui.TopWorldPanel = Build.Child(root, "TopWorldPanel");
			Stopped(ui.TopWorldPanel.AddComponent<TweenPosition>());
			ui.TopWorldUI = Build.Child(ui.TopWorldPanel, "TopWorldUI");
			// the world view's top buttons: the search for a point, the bookmarks, the wonder, home (the player's city) and
			// the minimap
			Build.Pressed(Build.Child(ui.TopWorldUI, "SearchBtn"), root, "OnSearch");
			Build.Pressed(Build.Child(ui.TopWorldUI, "BookmarksBtn"), root, "OnCollectList");
			Build.Pressed(Build.Child(ui.TopWorldUI, "WonderBtn"), root, "OnGotoQiji");
			Build.Pressed(Build.Child(ui.TopWorldUI, "HomeBtn"), root, "OnGotoMyPositionInWorld");
			Build.Pressed(Build.Child(ui.TopWorldUI, "MinimapBtn"), root, "OnLittleDiTu");
			ui.TopCityUI = Build.Child(root, "TopCityUI");
			ui.BufferBtns = new[] { BoostsButton(ui.TopCityUI) };
			ui.TopRight = Build.Child(root, "TopRight");
			ui.TopRightTimeQueueObj = Build.Child(ui.TopRight, "TimeQueue");
			ui.ServerTimeLabel = Build.Child<UILabel>(ui.TopRight, "ServerTimeLabel");
			ui.CenterCityUI = Build.Child(root, "AnchorCenterCity");
			ui.MenuView = Build.Child(root, "MenuView");
			Stopped(ui.MenuView.AddComponent<TweenPosition>());
			ui.MainBtnSprite = Build.Child<UISprite>(root, "MainBtnSprite");
			// the main button: to the world behind the clouds and back
			Build.Pressed(ui.MainBtnSprite.gameObject, root, "MoveCloud");
			// the radar's red light, shown while the city is threatened: its press opens the alert or the tip
			ui.RedLight = Build.Pressed(Build.Child(root, "RedLight"), root, "ClickRedLight");
			ui.RedLight.AddComponent<UIAnimationCtrl>();
			ui.GreenLight = Build.Child(root, "GreenLight");
			ui.GreenLight.AddComponent<UIAnimationCtrl>();
			ui.RedEffect = Build.Child<UITexture>(root, "RedEffect");
			ui.RedEffect.gameObject.SetActive(false);
			ui.RedKuang = Build.Child<UITexture>(root, "RedKuang");
			ui.RedKuang.gameObject.SetActive(false);
			ui.chatui = ChatBar(Build.Child(root, "ChatPanel"));

			ui.BottomCityPanel = Build.Child(root, "BottomCityPanel");
			Stopped(ui.BottomCityPanel.AddComponent<TweenPosition>());
			WorldBottomCity bottom = Build.Child<WorldBottomCity>(ui.BottomCityPanel, "BottomUI");
			ui.BottomUI = bottom;
			bottom.AllianceSpr = Build.Child(bottom.gameObject, "AllianceSpr");
			bottom.ACountLab = Build.Child<UILabel>(bottom.AllianceSpr, "ACountLab");
			bottom.AllianceGiftTex = Build.Child<UISprite>(bottom.gameObject, "AllianceGiftTex");
			bottom.MoreSpr = Build.Child(bottom.gameObject, "MoreSpr");
			bottom.MailSpr = Build.Child(bottom.gameObject, "MailSpr");
			bottom.MCountLab = Build.Child<UILabel>(bottom.MailSpr, "MCountLab");
			bottom.QuestFinishSpr = Build.Child(bottom.gameObject, "QuestFinishSpr");
			bottom.QuestAcceptSpr = Build.Child(bottom.gameObject, "QuestAcceptSpr");
			bottom.QuestCountLab = Build.Child<UILabel>(bottom.QuestAcceptSpr, "QuestCountLab");
			bottom.AjustQuest = Build.Child(bottom.gameObject, "AjustQuest");
			QuestBar(bottom.AjustQuest);
			// the quest bar that the tutorial's step shows (UIGuideMgr, WorldUIMain.ShowQuestGameObject)
			ui.QuestGameObject = bottom.AjustQuest;
			bottom.WorldPosition = Build.Child(bottom.gameObject, "WorldPosition");
			bottom.WorldPositionLabX = Build.Child<UILabel>(bottom.WorldPosition, "WorldPositionLabX");
			bottom.WorldPositionLabY = Build.Child<UILabel>(bottom.WorldPosition, "WorldPositionLabY");
			bottom.PositionBg = Build.Child<UISprite>(bottom.WorldPosition, "PositionBg");
			bottom.ChatTips = Build.Child(bottom.gameObject, "ChatTips");
			// the arrow to the player's city, shown in the world view away from it: its press takes the map there
			bottom.DisPosition = Build.Pressed(Build.Child(bottom.gameObject, "DisPosition"), bottom.gameObject, "ClickDistance");
			bottom.DisLabel = Build.Child<UILabel>(bottom.DisPosition, "DisLabel");
			// the bar's buttons (FunctionBtn) in FuntionLabel's order: the quests' and the items tabs, the alliance button,
			// the mail groups' and the settings' tabs, the events button
			UIRadioButton alliance = BarButton(bottom, "AllianceBtn", 2);
			alliance.gameObject.AddComponent<AllianceClickUI>();
			UIRadioButton events = BarButton(bottom, "EventsBtn", 5);
			events.gameObject.AddComponent<ActivityEnterUI>();
			bottom.FunctionBtn = new[]
			{
				BarTab(bottom, "QuestBtn", 0, QuestMainPanel), BarTab(bottom, "ItemBtn", 1, ItemUI), alliance,
				BarTab(bottom, "MailBtn", 3, "Prefabs/Mail/MailGroupUI"), BarTab(bottom, "MoreBtn", 4, "Prefabs/More/MorePanel"), events
			};
			return Build.Serialized(root);
		}

		// The boosts button of the city's top UI (BufferBtnState), shown by WorldUIMain from the base level of GameConfig
		// 116: the shown boost's icon with the fade that swaps it, its frame and countdown, the plain sprite of none.
		private static GameObject BoostsButton(GameObject parent)
		{
			BufferBtnState button = Build.Child<BufferBtnState>(parent, "BufferBtn");
			button.gameObject.AddComponent<BoxCollider>();
			button.Tex = Build.Child<UITexture>(button.gameObject, "Tex");
			button.TColor = Stopped(button.Tex.gameObject.AddComponent<TweenColor>());
			button.NormolSp = Build.Child<UISprite>(button.gameObject, "NormolSp");
			button.KuangSpr = Build.Child<UISprite>(button.gameObject, "KuangSpr");
			button.ProBarLbl = Build.Child<UILabel>(button.gameObject, "ProBarLbl");
			return button.gameObject;
		}

		// A button of the bottom bar: a radio button with its sprite and label (FuntionLabel[label]), and the collider that
		// its click turns off and RadioBtnState on again.
		private static UIRadioButton BarButton(WorldBottomCity bottom, string name, int label)
		{
			UIRadioButton button = Build.Child<UIRadioButton>(bottom.gameObject, name);
			button.target = button.gameObject.AddComponent<UISprite>();
			button.gameObject.AddComponent<BoxCollider>();
			bottom.FuntionLabel[label] = Build.Child<UILabel>(button.gameObject, "Label");
			return button;
		}

		// A tab of the bottom bar, whose TabBarController opens the screen of path.
		private static UIRadioButton BarTab(WorldBottomCity bottom, string name, int label, string path)
		{
			UIRadioButton tab = BarButton(bottom, name, label);
			tab.gameObject.AddComponent<TabBarController>().UIPrefabPath = path;
			return tab;
		}

		// The main screen's chat bar, active (ChatUI: its Awake subscribes to the chat, its Start fills it): the world
		// and alliance panels its centring moves between (in a scroll view, each marked with its channel) with their
		// last two lines, the channels' flags, the button's label, and the unread and on-line counters with their icons.
		// Its presses go to ChatUI: a panel's opens the chat on its channel, the channel button (with its label) switches
		// the panel shown, the chat rooms' button opens the rooms, the contacts' icon the friends.
		private static ChatUI ChatBar(GameObject parent)
		{
			ChatUI chat = Build.Child<ChatUI>(parent, "ChatUI");
			GameObject view = Build.Child<UIPanel>(chat.gameObject, "ScrollView").gameObject;
			view.AddComponent<UIScrollView>().movement = UIScrollView.Movement.Horizontal;
			chat.uiCenterOnChild = Build.Child<UICenterOnChild>(view, "Grid");
			chat.KingdomPanel = Build.Child(chat.uiCenterOnChild.gameObject, "KingdomPanel");
			chat.KingdomPanel.AddComponent<ChatMsgPanelType>().PanelType = 1;
			Build.Pressed(chat.KingdomPanel, chat.gameObject, "ClickWorld");
			chat.KingdomMessage1 = Build.Child<UILabel>(chat.KingdomPanel, "KingdomMessage1");
			chat.KingdomMessage2 = Build.Child<UILabel>(chat.KingdomPanel, "KingdomMessage2");
			chat.AlliancePanel = Build.Child(chat.uiCenterOnChild.gameObject, "AlliancePanel");
			chat.AlliancePanel.AddComponent<ChatMsgPanelType>().PanelType = 2;
			Build.Pressed(chat.AlliancePanel, chat.gameObject, "ClickAlliance");
			chat.AllianceMessage1 = Build.Child<UILabel>(chat.AlliancePanel, "AllianceMessage1");
			chat.AllianceMessage2 = Build.Child<UILabel>(chat.AlliancePanel, "AllianceMessage2");
			chat.KingdomFlag = Build.Child<UISprite>(chat.gameObject, "KingdomFlag");
			chat.AllianceFlag = Build.Child<UISprite>(chat.gameObject, "AllianceFlag");
			GameObject channel = Build.Pressed(Build.Child(chat.gameObject, "ChannelBtn"), chat.gameObject, "ClickAllianceOrWorldBtn");
			chat.BtnLabel = Build.Child<UILabel>(channel, "BtnLabel");
			Build.Pressed(Build.Child(chat.gameObject, "ChatRoomBtn"), chat.gameObject, "ClickChatroom");
			chat.MessageNum = Build.Child<UILabel>(chat.gameObject, "MessageNum");
			chat.Messageicon = Build.Child(chat.gameObject, "Messageicon");
			chat.MessageAnimation = Build.Hidden(chat.gameObject, "MessageAnimation");
			chat.OnLineNum = Build.Child<UILabel>(chat.gameObject, "OnLineNum");
			chat.ContactIcon = Build.Pressed(Build.Child(chat.gameObject, "ContactIcon"), chat.gameObject, "ClickContact");
			// the contacts' icon while a friend is on line, in the icon's place
			chat.ContactAnimation = Build.Pressed(Build.Hidden(chat.gameObject, "ContactAnimation"), chat.gameObject, "ClickContact");
			return chat;
		}

		// The quest bar of the bottom bar (AjustQuest.Instance): the recommended quest's text and box, its finger, the
		// marks and colours of a quest to collect, and the tweens that flip it; its box takes the press (ClickQuest).
		private static void QuestBar(GameObject bar)
		{
			AjustQuest quest = bar.AddComponent<AjustQuest>();
			quest.ScaleObj = Build.Child(bar, "ScaleObj");
			quest.Ts = Stopped(quest.ScaleObj.AddComponent<TweenScale>());
			quest.AllTs = Stopped(bar.AddComponent<TweenScale>());
			quest.QuestLab = Build.Child<UILabel>(quest.ScaleObj, "QuestLab");
			quest.QuestBox = bar.AddComponent<BoxCollider>();
			Build.Pressed(bar, null, "ClickQuest");
			quest.ThisFinger = Build.Child(bar, "ThisFinger");
			quest.Effect = Build.Child(bar, "Effect");
			quest.EffectScale = Build.Child(quest.Effect, "EffectScale");
			quest.QuestEffect = Build.Hidden(bar, "QuestEffect");
			quest.LiziEffect = Build.Hidden(bar, "LiziEffect");
			quest.Collection = Build.Child(quest.ScaleObj, "Collection");
			quest.ExclamationMark = Build.Child(quest.ScaleObj, "ExclamationMark");
			quest.TanHaoBack = Build.Child<UISprite>(quest.ScaleObj, "TanHaoBack");
			quest.Tao = Build.Child<UISprite>(quest.ScaleObj, "Tao");
			quest.BackEffect = Build.Child<UISprite>(quest.ScaleObj, "BackEffect");
		}

		// The resource gain numbers of GetResourceNumEffect.Instance: the parents and fly points its code reads.
		private static GameObject BuildGetResourceNumEffect()
		{
			GameObject root = new GameObject("GetResourceNumEffect");
			GetResourceNumEffect effect = root.AddComponent<GetResourceNumEffect>();
			effect.ItemParent = Build.Child(root, "ItemParent");
			effect.ItemParentGold = Build.Child(root, "ItemParentGold");
			effect.effectParent = Build.Child(root, "effectParent");
			effect.CenterPoint = Build.Child(root, "CenterPoint");
			effect.LeftPoint = Build.Child(root, "LeftPoint");
			effect.RightPoint = Build.Child(root, "RightPoint");
			effect.QuestGetPoint = Build.Child(root, "QuestGetPoint");
			return Build.Serialized(root);
		}

		// One resource gain number: GetResNumItem with its rows, labels, icon, arrow and tweens.
		private static GameObject BuildGetResNumItem()
		{
			GameObject root = new GameObject("GetResNumItem");
			GetResNumItem item = root.AddComponent<GetResNumItem>();
			item.ResObj = Build.Child(root, "ResObj");
			item.ResCount = Build.Child<UILabel>(item.ResObj, "ResCount");
			item.ResIcon = Build.Child<UITexture>(item.ResObj, "ResIcon");
			item.ResArrow = Build.Child<UISprite>(item.ResObj, "ResArrow");
			item.GoldDouboObj = Build.Child(root, "GoldDouboObj");
			item.GoldDouboCount = Build.Child<UILabel>(item.GoldDouboObj, "GoldDouboCount");
			item.TA = Stopped(root.AddComponent<TweenAlpha>());
			item.TP = Stopped(root.AddComponent<TweenPosition>());
			return Build.Serialized(root);
		}

		// One resource gain's flight of GetResourceNumEffect: GetResEffectControl with the anchors of the uranium, oil and
		// electricity it flies to.
		private static GameObject BuildGetResEffectControl()
		{
			GameObject root = new GameObject("GetResEffectControl");
			GetResEffectControl control = root.AddComponent<GetResEffectControl>();
			control.UraniumEffectAnchor = Build.Child(root, "UraniumEffectAnchor");
			control.OilEffectAnchor = Build.Child(root, "OilEffectAnchor");
			control.ElectEffectAnchor = Build.Child(root, "ElectEffectAnchor");
			return Build.Serialized(root);
		}

		// One flying piece of a resource gain: GetResEffectItem with its move and scale tweens and its sprite animation.
		private static GameObject BuildGetResEffectItem()
		{
			GameObject root = new GameObject("GetResEffectItem");
			GetResEffectItem item = root.AddComponent<GetResEffectItem>();
			item.TP = Stopped(root.AddComponent<TweenPosition>());
			item.TS = Stopped(root.AddComponent<TweenScale>());
			GameObject sprite = Build.Child(root, "spriteAnim");
			sprite.AddComponent<UISprite>();
			item.spriteAnim = sprite.AddComponent<UISpriteAnimation>();
			return Build.Serialized(root);
		}

		// The prompt of UIMainMgr.OnTipBox: a panel with TipsMgr (its text and background), the box tween that
		// MakeBoxPretty switches and the UIFade that shows it.
		private static GameObject BuildTipBox()
		{
			GameObject root = new GameObject("TipBox");
			root.AddComponent<UIPanel>();
			TipsMgr tips = root.AddComponent<TipsMgr>();
			root.AddComponent<UIFade>();
			GameObject box = Build.Child(root, "Box");
			Stopped(box.AddComponent<TweenTransform>());
			tips._bgSprite = Build.Child<UITexture>(box, "Bg");
			tips._text = Build.Child<UILabel>(box, "Label");
			return Build.Serialized(root);
		}

		// The box of a refusal that waits for a tap (ErrorBox.InitErrorBox): ErrorBox on its panel, with the text, the
		// panel behind it and the tween that opens and closes it.
		private static GameObject BuildErrorBox()
		{
			return ErrorPopUp("ErrorBox");
		}

		// The same box in its mild form (ErrorBox.InitErrorBoxMild), that closes on its own.
		private static GameObject BuildErrorTipMild()
		{
			return ErrorPopUp("ErrorTipMild");
		}

		private static GameObject ErrorPopUp(string name)
		{
			GameObject root = new GameObject(name);
			root.layer = Build.UILayer;
			root.AddComponent<UIPanel>();
			ErrorBox box = root.AddComponent<ErrorBox>();
			Stopped(root.AddComponent<TweenScale>());
			box.ErrorLab = Build.Child<UILabel>(root, "ErrorLab");
			box.BackPanel = Build.Child<UIPanel>(root, "BackPanel");
			return Build.Serialized(root);
		}

		// The confirmation box of MessageCase: MessageBoxMgr with its back area (the press trigger, and the collider and
		// message that a reconnect box sends OK by), the box it hides until Start, its text and its OK, Cancel and gold
		// OK buttons (saved hidden), each sending its click to the box.
		private static GameObject BuildMessageBox()
		{
			GameObject root = new GameObject("MessageBox");
			root.layer = Build.UILayer;
			MessageBoxMgr box = root.AddComponent<MessageBoxMgr>();
			GameObject back = Build.Child(root, "Back");
			box.BackEventT = back.AddComponent<UIEventTrigger>();
			box.CollderBox = back.AddComponent<BoxCollider>();
			box.CollderBtMes = back.AddComponent<UIButtonMessage>();
			box.Box = Build.Child(root, "Box");
			box.m_LabelMessage = Build.Child<UILabel>(box.Box, "LabelMessage");
			box.m_OkBtn = BoxButton(box.Box, "OkBtn", "OnClickOK");
			Build.Child<UILabel>(box.m_OkBtn.gameObject, "Label");
			box.m_CancelBtn = BoxButton(box.Box, "CancelBtn", "OnClickCancel");
			box.m_GoldOKBtn = BoxButton(box.Box, "GoldOKBtn", "OnClickOK");
			box.m_GoldOKBtn.gameObject.SetActive(false);
			box.GoldLabel = Build.Child<UILabel>(box.m_GoldOKBtn.gameObject, "GoldLabel");
			return Build.Serialized(root);
		}

		// A button of the message box, whose click sends its function to the box.
		private static UIButton BoxButton(GameObject parent, string name, string function)
		{
			UIButton button = Build.Child<UIButton>(parent, name);
			UIButtonMessage message = button.gameObject.AddComponent<UIButtonMessage>();
			message.target = parent.transform.parent.gameObject;
			message.functionName = function;
			return button;
		}

		// The scrolling notice banner of TipMessageMgr.ShowNotice: Notice with the tween that opens it (then begins the
		// notice) and closes it, its text and the tween that moves the text across (then tells the banner).
		private static GameObject BuildNotice()
		{
			GameObject root = new GameObject("Notice");
			root.layer = Build.UILayer;
			Notice notice = root.AddComponent<Notice>();
			TweenScale open = root.AddComponent<TweenScale>();
			open.from = new Vector3(0f, 1f, 1f);
			open.duration = 0.2f;
			open.callWhenFinished = "BeginNotice";
			open.eventReceiver = root;
			notice.Des = Build.Child<UILabel>(root, "Des");
			notice.Tp = Stopped(notice.Des.gameObject.AddComponent<TweenPosition>());
			notice.Tp.callWhenFinished = "TweenFinish";
			notice.Tp.eventReceiver = root;
			return Build.Serialized(root);
		}

		// The tip of TipMessageMgr (a MessageCue row): TipMessageUI in its plain form with the TweenAlpha that fades it in
		// and out.
		private static GameObject BuildTipMessageUI()
		{
			GameObject root = Build.Form("TipMessageUI");
			Stopped(root.AddComponent<TweenAlpha>());
			return root;
		}

		// The tutorial adviser's panel (UIGuideMgr.ShowGuideMM): FreshmanGuide with its portrait, title, paged text and
		// the tweens and marks it shows and hides.
		private static GameObject BuildGuideFreshman()
		{
			GameObject root = new GameObject("GuideFreshman");
			root.layer = Build.UILayer;
			FreshmanGuide adviser = root.AddComponent<FreshmanGuide>();
			adviser.TA = root.AddComponent<TweenAlpha>();
			adviser.TS = root.AddComponent<TweenScale>();
			adviser.photo = Build.Child<UITexture>(root, "photo");
			adviser.title = Build.Child<UILabel>(root, "title");
			adviser.Des = Build.Child<UILabel>(root, "Des");
			adviser.Des.gameObject.AddComponent<TypewriterEffect>();
			adviser.Bg = Build.Child<UISprite>(root, "Bg");
			adviser.SpriteAll = Build.Child(root, "SpriteAll");
			adviser.AnimationCtrl = Build.Child<UIAnimationCtrl>(root, "AnimationCtrl");
			adviser.MoreText = Build.Child(root, "MoreText");
			adviser.Marker = Build.Child<UISprite>(root, "Marker");
			adviser.Heidi = Build.Child(root, "Heidi");
			return Build.Serialized(root);
		}

		// The mobile dock's screen (DockArtiUI, the ArtiDock's tap): its plain form with its four tabs (Buttons: war,
		// resource help, upgrade, daily activity; toggles on their panels with their labels), a panel for each (GameObjs),
		// the war's and resource help's descriptions (GameDesc), the war list's table in its scroll view and the resource
		// help's place (GameGrid), and the daily activity (ActivityDaiyUI) in its panel, its chests' bar and its missions'
		// grid in their scroll views.
		private static GameObject BuildDockArtiUI()
		{
			GameObject root = Build.Form("Prefabs/DockArti/DockArtiUI");
			DockArtiUI ui = root.GetComponent<DockArtiUI>();
			ui.Buttons = new GameObject[4];
			ui.GameObjs = new GameObject[4];
			for (int i = 0; i < ui.Buttons.Length; i++)
			{
				ui.Buttons[i] = Build.Child<UIToggle>(root, "Button" + i).gameObject;
				ui.Buttons[i].AddComponent<UIPanel>();
				Build.Child<UILabel>(ui.Buttons[i], "Label");
				ui.GameObjs[i] = Build.Child(root, "GameObj" + i);
			}
			ui.GameDesc = new[] { Build.Child(root, "GameDesc0"), Build.Child(root, "GameDesc1") };
			ui.GameGrid = new[] { Table(ui.GameObjs[0], Build.Child(ui.GameObjs[0], "GameGrid0")).gameObject, Build.Child(ui.GameObjs[1], "GameGrid1") };
			ActiveDailyUI daily = ui.ActivityDaiyUI;
			daily.transform.SetParent(ui.GameObjs[3].transform, false);
			daily.ScoreParent.transform.SetParent(daily.ScoreSV.transform, false);
			daily.DetailTable.transform.SetParent(daily.DetailSV.transform, false);
			return root;
		}

		// The dock's resource help (TrafficItem, its second tab): its plain form, the members' rows a table in a scroll view.
		private static GameObject BuildTrafficItem()
		{
			GameObject root = Build.Form("Prefabs/DockArti/TrafficItem");
			Table(root, root.GetComponent<TrafficItem>().MarketListParents);
			return root;
		}

		// The war hall's screen (HallOfWarUI, the war hall's tap): its plain form, the rallies' and defences' rows
		// (WarItemList) a table in a scroll view.
		private static GameObject BuildHallOfWarUI()
		{
			GameObject root = Build.Form("Prefabs/HallOfWar/HallOfWarUI");
			Table(root, root.GetComponent<HallOfWarUI>().HallWarListParents);
			return root;
		}

		// The world search window (WorldUIMain.OnSearch): the two coordinates and the label of its button.
		private static GameObject BuildWorldSearchUI()
		{
			GameObject root = new GameObject("WorldSearchUI");
			root.layer = Build.UILayer;
			root.AddComponent<UIPanel>();
			WorldSearchUI search = root.AddComponent<WorldSearchUI>();
			search.xInput = Input(root, "xInput");
			search.yInput = Input(root, "yInput");
			search.BtnLabel = Build.Child<UILabel>(root, "BtnLabel");
			return Build.Serialized(root);
		}

		// The reward pop-up of GetResAndGoosMgr.ItemUpDateList: the pop-up (PrentGameObject) with ItemMores, the
		// anchors of its nine layouts (layout n holds n), the object its opening animation moves and that animation,
		// and its times (the file's values are not known: these show the items within the animation's time).
		private static GameObject BuildDJHuode()
		{
			GameObject root = new GameObject("DJ_huode");
			root.layer = Build.UILayer;
			ItemMores more = Build.Child<ItemMores>(root, "ItemMores");
			more.PrentGameObject = root;
			more.InitVecObje = Build.Child(more.gameObject, "InitVecObje");
			more.uiAnimationCtrl = more.InitVecObje.AddComponent<UIAnimationCtrl>();
			more.ItemEffectPosArr = new ItemStruct[9];
			for (int n = 1; n <= 9; n++)
			{
				GameObject layout = Build.Child(more.gameObject, "Pos" + n);
				more.ItemEffectPosArr[n - 1] = new ItemStruct();
				more.ItemEffectPosArr[n - 1].PosArr = new GameObject[n];
				for (int k = 0; k < n; k++)
				{
					more.ItemEffectPosArr[n - 1].PosArr[k] = Build.Child(layout, "Pos" + (k + 1));
				}
			}
			more.effPlayStart = 0.2f;
			more.effPlayEnd = 1f;
			more.chindSurvive = 1f;
			return Build.Serialized(root);
		}

		// The player's alliance's members (AllianceMainUI's members button): the form of another alliance's with the small
		// title that the own alliance's list sets.
		private static GameObject BuildAllianceMember()
		{
			GameObject root = BuildAllianceMemberOther();
			root.name = "AllianceMember";
			Build.Form("CommonUITitleSmall").transform.SetParent(root.transform, false);
			return root;
		}

		// The player's alliance's stats (AllianceMainUI's stats button): the form of another alliance's with the small
		// title that the own alliance's stats set.
		private static GameObject BuildAllianceSummaryStats()
		{
			GameObject root = BuildAllianceSummaryStatsOther();
			root.name = "AllianceSummaryStats";
			Build.Form("CommonUITitleSmall").transform.SetParent(root.transform, false);
			return root;
		}

		// The emblem picker (AllianceLimit's, AllianceChangeSymbol's, AllianceJoinUI's emblem button): its plain form, the
		// emblems' grid in a scroll view and the emblem row it clones (IconItem, saved inactive) an AllianceSelectIconSingle.
		private static GameObject BuildAllianceSelectIcon()
		{
			GameObject root = OnPanel(Build.Form("Prefabs/Alliance/AllianceSelectIcon"));
			AllianceSelectIcon ui = root.GetComponent<AllianceSelectIcon>();
			AllianceTable(ui.IconParent);
			Object.DestroyImmediate(ui.IconItem);
			ui.IconItem = Dragged(Row("IconItem", "AllianceSelectIconSingle"), false);
			ui.IconItem.transform.SetParent(root.transform, false);
			ui.IconItem.SetActive(false);
			return root;
		}

		// A friend's conversation (ChatContact's tap): its plain form with the title bar (ChatTitle) it inits, the lines'
		// table in a scroll view and the row it clones for each line (ChatingItem, saved inactive) the plain form of a Chating.
		private static GameObject BuildChatRoomChat()
		{
			GameObject root = OnPanel(Build.Form("Prefabs/Chat/ChatRoomChat"));
			ChatRoomChat chat = root.GetComponent<ChatRoomChat>();
			chat.chattitle.AddComponent<ChatTitle>();
			Table(root, chat.ListParent);
			Object.DestroyImmediate(chat.ChatingItem);
			chat.ChatingItem = Build.Form("Prefabs/Chat/Chating");
			chat.ChatingItem.transform.SetParent(root.transform, false);
			chat.ChatingItem.SetActive(false);
			return root;
		}

		// A rally's detail (a rally march's row in the march queue, MarchQueueTimeList): its plain form, the table of the
		// rally's marches (EmbassyList rows) in a scroll view.
		private static GameObject BuildHallOfWarRally()
		{
			GameObject root = OnPanel(Build.Form("Prefabs/HallOfWar/HallOfWarRally"));
			Table(root, root.GetComponent<HallOfWarRally>().AllianceWarListParent);
			return root;
		}

		// One reward shown by ItemMores (and the item effect of ShowItemEffect): ItemEffects with its background, the
		// icon and IconMain that a looped showing scales, the number labels and the effect that ItemMores switches on.
		// The file saves it inactive, so that SinlgeInit sets its time before OnEnable reads it.
		private static GameObject BuildItemEffects()
		{
			GameObject root = new GameObject("ItemEffects");
			root.layer = Build.UILayer;
			ItemEffects effects = root.AddComponent<ItemEffects>();
			effects.BgSp = Build.Child<UISprite>(root, "BgSp");
			effects.IconMain = Build.Child(root, "IconMain");
			effects.IconTx = Build.Child<UITexture>(effects.IconMain, "IconTx");
			effects.numLabel = Build.Child<UILabel>(root, "numLabel");
			effects.MoreItemsNum = Build.Child<UILabel>(root, "MoreItemsNum");
			effects.EffectObj = Build.Hidden(root, "EffectObj");
			effects.BtendTime = 1f;
			root.SetActive(false);
			return Build.Serialized(root);
		}

		// A fleet on the world map (the Direction and MarchAnimation rows name it): its carrier, ships and owner's name.
		private static GameObject BuildWorldMarchAni()
		{
			GameObject root = new GameObject("WorldMarchAni");
			root.AddComponent<TweenPosition>().enabled = false;
			WorldMarchItem item = root.AddComponent<WorldMarchItem>();
			item.AC = Build.Child(root, "AC");
			item.AcSpr = Build.Child<UISprite>(item.AC, "AcSpr");
			item.Ships = new UISprite[0];
			item.image = Build.Child<UITexture>(item.AC, "image");
			item.roleName = Build.Child<UILabel>(root, "roleName");
			return root;
		}

		// A march's route line.
		private static GameObject BuildLineAniPrefab()
		{
			GameObject line = new GameObject("LineAniPrefab");
			line.AddComponent<UISprite>();
			return line;
		}

		// The item window the world screens open to spend an item on an action, with the widgets InitItemSingle fills.
		private static GameObject BuildItemSingle()
		{
			GameObject root = new GameObject("ItemSingle");
			root.layer = Build.UILayer;
			root.AddComponent<UIPanel>();
			ItemSingle item = root.AddComponent<ItemSingle>();
			item.Bg = Build.Child(root, "Bg");
			item.ItemPanel = item.Bg;
			item.Title = Build.Child<UILabel>(root, "Title");
			item.ItemName = Build.Child<UILabel>(root, "ItemName");
			item.ItemDec = Build.Child<UILabel>(root, "ItemDec");
			item.ItemNum = Build.Child<UILabel>(root, "ItemNum");
			item.ItemBtnLab = Build.Child<UILabel>(root, "ItemBtnLab");
			item.CostNum = Build.Child<UILabel>(root, "CostNum");
			item.ItemIcon = Build.Child<UITexture>(root, "ItemIcon");
			item.IconBack = Build.Child<UITexture>(root, "IconBack");
			item.ItemBtn = Build.Child<UIButton>(root, "ItemBtn");
			item.ItemBtnBgSpr = Build.Child<UISprite>(root, "ItemBtnBgSpr");
			return root;
		}

		// A ship or carrier of the fleet outside the city (CityOutSortMgr): CityOutControl and the collider its carriers
		// are clicked by.
		private static GameObject BuildCityOutPlane()
		{
			GameObject root = new GameObject("CityOutPlane");
			root.AddComponent<BoxCollider>();
			root.AddComponent<CityOutControl>();
			return Build.Serialized(root);
		}

		// The holder of a city model's art (ResourceAddMgr.AddRes).
		private static GameObject BuildResourceMgr()
		{
			GameObject root = new GameObject("ResourceMgr");
			root.AddComponent<ResourceMgr>();
			return Build.Serialized(root);
		}

		// One row of a city queue panel (CityTimeInfoControl): QueueTimeCity with the countdown of a running queue
		// (CommQueueTime: name, time, bar and its button) and the idle slot's hint and button (CityFreeTime), both
		// saved hidden until the row shows one.
		private static GameObject BuildQueueTimeCity()
		{
			GameObject root = new GameObject("QueueTimeCity");
			root.layer = Build.UILayer;
			QueueTimeCity row = root.AddComponent<QueueTimeCity>();
			row.commQueue = Build.Hidden(root, "commQueue").AddComponent<CommQueueTime>();
			row.commQueue.queueSlider = Build.Child<UISlider>(row.commQueue.gameObject, "queueSlider");
			row.commQueue.labName = Build.Child<UILabel>(row.commQueue.gameObject, "labName");
			row.commQueue.timeLab = Build.Child<UILabel>(row.commQueue.gameObject, "timeLab");
			row.commQueue.sliderForeg = Build.Child<UISprite>(row.commQueue.gameObject, "sliderForeg");
			row.commQueue.sliderBack = Build.Child<UISprite>(row.commQueue.gameObject, "sliderBack");
			row.commQueue.sliderThumb = Build.Child<UISprite>(row.commQueue.gameObject, "sliderThumb");
			row.commQueue.timeListBtn = Build.Child<UIButton>(row.commQueue.gameObject, "timeListBtn");
			row.commQueue.timeListBtnLab = Build.Child<UILabel>(row.commQueue.timeListBtn.gameObject, "timeListBtnLab");
			row.commQueue.timeListBtnSpr = Build.Child<UISprite>(row.commQueue.timeListBtn.gameObject, "timeListBtnSpr");
			row.cityFree = Build.Hidden(root, "cityFree").AddComponent<CityFreeTime>();
			row.cityFree._BuildingText = Build.Child<UILabel>(row.cityFree.gameObject, "_BuildingText");
			row.cityFree.BtnSpeed = Build.Child<UIButton>(row.cityFree.gameObject, "BtnSpeed");
			row.cityFree._BtnLab = Build.Child<UILabel>(row.cityFree.BtnSpeed.gameObject, "_BtnLab");
			return Build.Serialized(root);
		}

		// One row of the march queue (QueueTimeCPanel): MarchQueueTimeList with its views of a march on its way, on its
		// way home and staying (MarchQueueMore: state, time and its bar, target and its point, and the buttons the state
		// shows), saved hidden until the row shows one.
		private static GameObject BuildMarchQueueTimeList()
		{
			GameObject root = new GameObject("MarchQueueTimeList");
			root.layer = Build.UILayer;
			MarchQueueTimeList row = root.AddComponent<MarchQueueTimeList>();
			row.marchQueueRunning = MarchQueueMore(root, "marchQueueRunning");
			row.marchQueueReturn = MarchQueueMore(root, "marchQueueReturn");
			row.marchQueueSupport = MarchQueueMore(root, "marchQueueSupport");
			return Build.Serialized(root);
		}

		private static MarchQueueMore MarchQueueMore(GameObject parent, string name)
		{
			MarchQueueMore view = Build.Hidden(parent, name).AddComponent<MarchQueueMore>();
			view.queueSlider = Build.Child<UISlider>(view.gameObject, "queueSlider");
			view.labName = Build.Child<UILabel>(view.gameObject, "labName");
			view.timeLab = Build.Child<UILabel>(view.gameObject, "timeLab");
			view.TargetPoint = Build.Child<UILabel>(view.gameObject, "TargetPoint");
			view.TargetLab = Build.Child<UILabel>(view.gameObject, "TargetLab");
			view.BackBtn = Build.Child<UIButton>(view.gameObject, "BackBtn");
			view.SpeedItemBtn = Build.Child<UIButton>(view.gameObject, "SpeedItemBtn");
			view.ItemSpr = Build.Child<UIButton>(view.gameObject, "ItemSpr");
			return view;
		}

		// The clouds of the switch between the city and the world (CloudTweenUI, WorldUIMain.MoveCloud): two that close over
		// the screen and a third whose end changes the view, then two that open again, each done before the overlay's
		// half-second hiding.
		private static GameObject BuildCloudTween()
		{
			GameObject root = new GameObject("CloudTweenUI");
			root.layer = Build.UILayer;
			root.AddComponent<CloudTweenUI>();
			foreach (string name in new[] { "CloudLeft", "CloudRight", "CloudCover", "CloudLeftOpen", "CloudRightOpen" })
			{
				Build.Child<TweenPosition>(root, name).duration = 0.2f;
			}
			return Build.Serialized(root);
		}

		// The texts over a city building (CityBuildingMgr): level, name, time, the state button with its icon (and the
		// message the harbour's offer sends with it, CityOutControl), the upgrade mark and the box.
		private static GameObject BuildCityBuildingText()
		{
			GameObject root = new GameObject("CityBuildingText");
			CityBuildingText text = root.AddComponent<CityBuildingText>();
			text.LvText = Build.Child<UILabel>(root, "LvText");
			text.NameText = Build.Child<UILabel>(root, "NameText");
			text.TimeText = Build.Child<UILabel>(root, "TimeText");
			text.BuildingStateBtn = Build.Hidden(root, "BuildingStateBtn");
			text.BuildingStateBtn.AddComponent<BoxCollider>();
			text.BuildingStateBtn.AddComponent<UIButtonMessage>();
			text.BuildingStateIcon = Build.Child<UISprite>(text.BuildingStateBtn, "BuildingStateIcon");
			text.UpgradeObj = Build.Hidden(root, "UpgradeObj");
			text.Box = Build.Hidden(root, "Box");
			return Build.Serialized(root);
		}

		// The body of a city building, or of a building out of the city or an empty land (CityBuildingMgr): the collider
		// it is tapped by and the message the tap sends to the building.
		private static GameObject BuildingBody(string name)
		{
			GameObject root = new GameObject(name);
			root.AddComponent<BoxCollider>();
			root.AddComponent<UIButtonMessage>();
			return Build.Serialized(root);
		}

		// The time bar over a building with a running queue (CityBuildingMgr): its bar, time and icons.
		private static GameObject BuildComBuildingTimeList()
		{
			GameObject root = new GameObject("ComBuildingTimeList");
			ComBuildingTimeList time = root.AddComponent<ComBuildingTimeList>();
			time.queueSlider = Build.Child<UISlider>(root, "queueSlider");
			time.timeLab = Build.Child<UILabel>(root, "timeLab");
			time.ItemIcon = Build.Child<UISprite>(root, "ItemIcon");
			time.TitleIcon = Build.Child<UISprite>(root, "TitleIcon");
			return Build.Serialized(root);
		}

		// The war hall of the alliance screen (AllianceMainUI.ClickRally): HallOfWarUI in its plainest form, its title, and
		// the table of its rallies' rows (WarItemList) in a scroll view.
		private static GameObject BuildAllianceWar()
		{
			GameObject root = Build.Form("Prefabs/Alliance/HallOfWarUI");
			root.name = "AllianceWar";
			HallOfWarUI hall = root.GetComponent<HallOfWarUI>();
			Build.Form("Prefabs/CommonPrefab/CommonUITitleSmall").transform.SetParent(root.transform, false);
			hall.HallWarListParents.transform.SetParent(Build.Child<UIScrollView>(root, "ScrollView").transform, false);
			hall.HallWarListParents.AddComponent<UITable>();
			return root;
		}

		// A rally's window of the war hall (WarItemList's click): WarMassUI in its plainest form, the table of the fleets
		// that joined it, and its join button, which opens the join screen (ClickReinforceBtn).
		private static GameObject BuildWarMassUI()
		{
			GameObject root = Build.Form(WarMassUI);
			WarMassUI mass = root.GetComponent<WarMassUI>();
			mass.AllianceWarListParent.AddComponent<UITable>();
			UIButtonMessage join = mass.ReinforceBtn.gameObject.AddComponent<UIButtonMessage>();
			join.target = root;
			join.functionName = "ClickReinforceBtn";
			return root;
		}

		// A rally's or defence's row of the war hall (HallOfWarUI): WarItemList in its plainest form and the collider its
		// tap, which opens the rally's window (OnClick), comes by.
		private static GameObject BuildWarItemList()
		{
			GameObject root = Build.Form("Prefabs/DockArti/WarItemList");
			root.AddComponent<BoxCollider>();
			return root;
		}

		// The list of buildings an empty plot can hold (CityBuildingMgr.OnSpaceClickedProcess): CityBuildingListUIMgr's plain
		// form, whose grid its BuildingItem rows are added to.
		private static GameObject BuildBuildingListUI()
		{
			return Row("BuildingListUI", "CityBuildingListUIMgr");
		}

		// A row of that list (CityBuildingItemUIMgr), whose click its list sets, with its building's picture.
		private static GameObject BuildBuildingItem()
		{
			GameObject row = Dragged(Row("BuildingItem", "CityBuildingItemUIMgr"), true);
			row.GetComponent<CityBuildingItemUIMgr>().Icon.mainTexture = Resources.Load<Texture2D>("Textures/City/BuildingIcon/Building");
			return row;
		}

		// The building queue's speed-up window (the upgrade and requirement screens' speed-up button): CityBuildingSpeedUpUI
		// on its panel, beside the plain ComponentBase that WorldUIMain takes.
		private static GameObject BuildBuildingSpeedUpUI()
		{
			GameObject root = OnPanel(Row("BuildingSpeedUpUI", "CityBuildingSpeedUpUI"));
			root.AddComponent<ComponentBase>();
			return root;
		}

		// An empire quest's detail (EmpireQuestItemMgr.OnItemClick): QuestDetailMgr's plain form with its collect button.
		private static GameObject BuildQuestDetailPrefab()
		{
			GameObject root = Row("QuestDetailPrefab", "QuestDetailMgr");
			root.GetComponent<QuestDetailMgr>().collectBtn.AddComponent<UIButton>();
			return root;
		}

		// The info window of many building screens (InformationUI): its plain form, its rows a table in a scroll view.
		private static GameObject BuildInfoUI()
		{
			GameObject root = Row("InfoUI", "InformationUI");
			Table(root, root.GetComponent<InformationUI>().Grid);
			return root;
		}

		// InformationUI's rows: prefab path, its labels, and "list" where the row's CommonInfoList sets its background.
		private static readonly string[][] InfoRows =
		{
			new[] { InformationUI.InfoTitle, "1", "" },
			new[] { InformationUI.InfoKeyLabelOneCenter, "1", "" },
			new[] { InformationUI.InfoKeyLabelTwoCenter, "2", "list" },
			new[] { InformationUI.InfoValueLabelOneCenter, "1", "" },
			new[] { InformationUI.InfoValueLabelOneLeft, "1", "" },
			new[] { InformationUI.InfoValueLabelOneResizeHeight, "1", "" },
			new[] { InformationUI.InfoValueLabelTwoCenter, "2", "list" },
			new[] { InformationUI.InfoValueLableTwoBgTwoLevel, "2", "" },
			new[] { InformationUI.InfoValueLabelTwoLevel, "2", "" },
			new[] { InformationUI.InfoValueLabelTwoLevelAndDesResize, "2", "" },
			new[] { InformationUI.InfoValueLabelTwoLevelAndDesResizeHeight, "2", "" },
			new[] { InformationUI.InfoValueLabelThreeCenter, "3", "list" },
			new[] { InformationUI.InfoValueLabelRadarThreeCenter, "3", "list" },
			new[] { InformationUI.InfoValueLabelFourCenter, "4", "list" },
		};

		// One of InformationUI's rows: its labels, in order, and with list its CommonInfoList and the two backgrounds it switches
		// (the selected one saved hidden).
		private static GameObject InfoRow(string name, int labels, bool list)
		{
			GameObject row = CmWinRow(name, labels);
			if (list)
			{
				CommonInfoList background = row.AddComponent<CommonInfoList>();
				background.Bg = Build.Child<UISprite>(row, "Bg");
				background.ChangedBg = Build.Hidden(row, "ChangedBg");
			}
			return row;
		}

		// The level table's row (InformationUI.SetInfoValueTwoColumn): its frame's sprite, and its two labels each with
		// its cell's sprite.
		private static GameObject BuildInfoValueLabelTwoColumn()
		{
			GameObject row = new GameObject("InfoValueLabelTwoColumn");
			row.AddComponent<UIDragScrollView>();
			UISprite frame = Build.Child<UISprite>(row, "Frame");
			for (int i = 0; i < 2; i++)
			{
				Build.Child<UISprite>(Build.Child<UILabel>(frame.gameObject, "Label" + i).gameObject, "Sprite");
			}
			return row;
		}

		// The join screen of a rally (WarMassUI's join button): RallyDefendInfo in its plainest form with its six ship
		// slots and its OK button's label.
		private static GameObject BuildRallyDefendInfo()
		{
			GameObject root = Build.Form(RallyDefendInfo);
			RallyDefendInfo join = root.GetComponent<RallyDefendInfo>();
			join.Ships = ShipSlots(root);
			Build.Child<UILabel>(join.OkBtn.gameObject, "Label");
			return root;
		}

		// What defends an ally's city (WorldResInfo's ship help): WorldAllianceArmyUI in its plainest form with the table
		// of its defence and reinforcements.
		private static GameObject BuildWorldAllianceArmyUI()
		{
			GameObject root = Build.Form(WorldAllianceArmyUI);
			root.GetComponent<WorldAllianceArmyUI>().AllianceWarListParent.AddComponent<UITable>();
			return root;
		}

		// The reinforce screen (WorldAllianceArmyUI's reinforce button): WorldSupportArmyUI in its plainest form with its
		// six ship slots and its OK button's label.
		private static GameObject BuildWorldSupportArmyUI()
		{
			GameObject root = Build.Form(WorldSupportArmyUI);
			WorldSupportArmyUI support = root.GetComponent<WorldSupportArmyUI>();
			support.Ships = ShipSlots(root);
			Build.Child<UILabel>(support.OkBtn.gameObject, "Label");
			return root;
		}

		// The six ship slots of a fleet sent to a rally or an ally (grids 4 to 9, as the formations' grids), each with its
		// icon, its back and its count.
		private static WorldsupportShip[] ShipSlots(GameObject root)
		{
			WorldsupportShip[] slots = new WorldsupportShip[6];
			for (int i = 0; i < slots.Length; i++)
			{
				slots[i] = Build.Child<WorldsupportShip>(root, "Ship" + (i + 1));
				slots[i].GridID = i + 4;
				slots[i].Icon = Build.Child<UITexture>(slots[i].gameObject, "Icon");
				slots[i].IconBack = Build.Child<UISprite>(slots[i].gameObject, "IconBack");
				slots[i].Num = Build.Child<UILabel>(slots[i].gameObject, "Num");
			}
			return slots;
		}

		// A row of a defence or rally (WarMassUI, WorldAllianceArmyUI): HallRallyItemList in its plainest form with its six
		// grids (their number, 4 to 9, ship icon, back, name and count) and its carrier's three plane slots.
		private static GameObject BuildHallRallyItemList()
		{
			GameObject root = Build.Form(HallRallyItemList);
			HallRallyItemList row = root.GetComponent<HallRallyItemList>();
			row.GridID = new UILabel[6];
			row.GridNum = new UILabel[6];
			row.GridIcon = new UITexture[6];
			row.GridBG = new UISprite[6];
			row.ShipsDes = new ShiporAirDes[6];
			for (int i = 0; i < 6; i++)
			{
				GameObject grid = Build.Child(root, "Grid" + (i + 1));
				row.GridID[i] = Build.Child<UILabel>(grid, "GridID");
				row.GridID[i].text = (i + 4).ToString();
				row.GridNum[i] = Build.Child<UILabel>(grid, "GridNum");
				row.GridIcon[i] = Build.Child<UITexture>(grid, "GridIcon");
				row.GridBG[i] = Build.Child<UISprite>(grid, "GridBG");
				row.ShipsDes[i] = grid.AddComponent<ShiporAirDes>();
			}
			row.planeIcon = new UITexture[3];
			row.planeDes = new ShiporAirDes[3];
			row.NoplaneIcon = new GameObject[3];
			row.planeNum = new UILabel[3];
			row.QualityBg = new UISprite[3];
			row.NumBg = new GameObject[3];
			row.Quality = new UISprite[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject plane = Build.Child(row.BaseObj, "Plane" + (i + 1));
				row.planeIcon[i] = Build.Child<UITexture>(plane, "planeIcon");
				row.planeDes[i] = plane.AddComponent<ShiporAirDes>();
				row.NoplaneIcon[i] = Build.Child(plane, "NoplaneIcon");
				row.planeNum[i] = Build.Child<UILabel>(plane, "planeNum");
				row.QualityBg[i] = Build.Child<UISprite>(plane, "QualityBg");
				row.NumBg[i] = Build.Child(plane, "NumBg");
				row.Quality[i] = Build.Child<UISprite>(plane, "Quality");
			}
			return Build.Serialized(root);
		}

		// The text-pack loader a language choice instantiates (SetItemValue_Language): its Loadddd.
		public static GameObject BuildUpdateGD()
		{
			GameObject root = new GameObject("Update_GD");
			root.AddComponent<Loadddd>();
			return root;
		}

		// Screens whose prefab is named otherwise than their component (the class their opener casts it to): prefab path,
		// component.
		private static readonly string[][] ScreensOfOtherNames =
		{
			new[] { "Prefabs/WorldUI/WorldWonderUI", "WorldWonder" },
			new[] { "Prefabs/Ranking/RankingItem", "RankingDetailClick" },
			new[] { "Prefabs/Ranking/RankSingleItemPlayer", "RankingDetailItemMsg" },
			new[] { "Prefabs/Ranking/RankSingleItemAlliance", "RankingDetailItemMsg" },
			new[] { "Prefabs/PlayerAddAllianceSearchPanel/PlayerItem", "playerItem" },
			new[] { "Prefabs/Embassy/WorldWonderListInfo", "EmbassyListTropInfo" },
			new[] { "Prefabs/Base/CVGetSuccessPanel", "CVGetSuccessUI" },
			new[] { "Prefabs/CityUI/BuildingRequirementItemRes", "CityBUildingRequireItemMgr" },
			new[] { "Prefabs/CityUI/BuildingRewardItemRes", "BuildingRewardItem" },
		};

		public const string MiracleRewardUI = "Prefabs/Miracle/MiracleRewardUI";

		// The wonder's reward panel (WorldMiralceUI's reward button): MiracleReward on its UIPanel with its five point
		// tiers (pointItemList), each with its labels, sprites and item icon.
		private static GameObject BuildMiracleRewardUI()
		{
			GameObject root = Row("MiracleRewardUI", "MiracleReward");
			root.AddComponent<UIPanel>();
			MiracleReward reward = root.GetComponent<MiracleReward>();
			for (int i = 0; i < 5; i++)
			{
				GameObject tier = Build.Child(root, "PointItem" + i);
				MiracleReward.PoinItem item = new MiracleReward.PoinItem();
				foreach (System.Reflection.FieldInfo field in typeof(MiracleReward.PoinItem).GetFields())
				{
					field.SetValue(item, Build.Child(tier, field.Name).AddComponent(field.FieldType));
				}
				reward.pointItemList.Add(item);
			}
			return root;
		}

		public const string RankingPanel = "Prefabs/Ranking/RankingPanel";

		// The leaderboards (RankingUI) with the small title it finds among its children, its tables in scroll views.
		private static GameObject BuildRankingPanel()
		{
			GameObject root = Row("RankingPanel", "RankingUI");
			Build.Serialized(Build.Child(root, "CommonUITitleSmall").AddComponent<CommonUITitleSmall>().gameObject);
			RankingUI ranking = root.GetComponent<RankingUI>();
			foreach (GameObject table in new[] { ranking.worldTalbe, ranking.allianceTable })
			{
				table.AddComponent<UITable>();
				table.transform.SetParent(Build.Child<UIScrollView>(root, table.name + "Scroll").transform, false);
			}
			return root;
		}

		// A statistic's ranking (RankingDetailClick's tap): RankingDetailShow with the small title it finds among its
		// children and the table of its rows (RankSingleItemPlayer, RankSingleItemAlliance).
		private static GameObject BuildRankingItemMsgPanel()
		{
			GameObject root = Row("RankingItemMsgPanel", "RankingDetailShow");
			Build.Serialized(Build.Child(root, "CommonUITitleSmall").AddComponent<CommonUITitleSmall>().gameObject);
			return root;
		}

		public const string ChatContact = "Prefabs/Chat/ChatContact";

		// A contact row of the friends' screen (ChatManage), dragging its list.
		private static GameObject BuildChatContact()
		{
			GameObject root = Build.Form(ChatContact);
			root.AddComponent<UIDragScrollView>();
			return root;
		}

		public const string ChatBlockManage = "Prefabs/Chat/ChatBlockManage";

		// The carrier base's level-up window (LevelUpRewardMgr): its plain form, the table of its reward rows in a scroll
		// view.
		private static GameObject BuildLevelUpRewardUI()
		{
			GameObject root = Build.Form("LevelUpRewardUI");
			Table(root, root.GetComponent<LevelUpRewardUI>().RewardListParents);
			return root;
		}

		// The ship choice of a fleet's slot (DockFormationShip's tap): its plain form with its five rank rows of three
		// ship types (Ship rows' ShipRank and ShipType), each a button with its sprite and collider, its icon, its
		// selection mark and its count's label on its own parent.
		private static GameObject BuildDockChooseShipNew()
		{
			GameObject root = Build.Form("DockChooseShipNew");
			DockChooseShipNew choose = root.GetComponent<DockChooseShipNew>();
			for (int rank = 0; rank < choose.shipList.Length; rank++)
			{
				DockChooseShipNew.DockChooseShipListObj row = new DockChooseShipNew.DockChooseShipListObj();
				row.shipGroupObj = Build.Child(choose.table.gameObject, "Rank" + rank);
				for (int type = 0; type < row.shipItems.Length; type++)
				{
					DockChooseShipNew.ShipItem item = new DockChooseShipNew.ShipItem();
					item.shipBtn = Build.Child<UIButton>(row.shipGroupObj, "Ship" + type);
					item.shipBtn.gameObject.AddComponent<UISprite>();
					item.shipBtn.gameObject.AddComponent<BoxCollider>();
					item.ShipIcon = Build.Child<UITexture>(item.shipBtn.gameObject, "ShipIcon");
					item.SelectObj = Build.Child(item.shipBtn.gameObject, "SelectObj");
					item.AllShipLabel = Build.Child<UILabel>(Build.Child(item.shipBtn.gameObject, "AllShip"), "AllShipLabel");
					row.shipItems[type] = item;
				}
				choose.shipList[rank] = row;
			}
			return root;
		}

		// A plane's buff icon (AirInfo): AirBufferItem on the sprite it colours.
		private static GameObject BuildAirBufferItem()
		{
			GameObject root = Build.Form("AirBufferItem");
			root.AddComponent<UISprite>();
			return root;
		}

		// A plane material's combine window (AirPlaneUI.CombineClick): its plain form with the quality frames of the
		// material and of the one it makes.
		private static GameObject BuildAirMaterialInfo()
		{
			GameObject root = Build.Form("AirMaterialInfo");
			AirMaterialInfo info = root.GetComponent<AirMaterialInfo>();
			info.QualityKT = new[] { Build.Child<UISprite>(root, "QualityKT0"), Build.Child<UISprite>(root, "QualityKT1") };
			return root;
		}

		// A plane's rebuild window (AirInfo.AirRemakeClick): its plain form with the grade marks of planes of quality 2
		// to 5, saved hidden.
		private static GameObject BuildAirRemakeUI()
		{
			GameObject root = Build.Form("AirRemakeUI");
			AirRemakeUI remake = root.GetComponent<AirRemakeUI>();
			remake.State = new GameObject[4];
			for (int i = 0; i < remake.State.Length; i++)
			{
				remake.State[i] = Build.Hidden(root, "State" + i);
			}
			return root;
		}

		// The power window of the commander's profile (RoleAttrbute.PowerInfoBtn): its plain form, the table of its rows
		// in a scroll view.
		private static GameObject BuildPowerInfo()
		{
			GameObject root = Build.Form("PowerInfo");
			Table(root, root.GetComponent<PowerInfo>().Grid);
			return root;
		}

		// The block list (ChatBlockManage), its rows' parent a table.
		private static GameObject BuildChatBlockManage()
		{
			GameObject root = Build.Form(ChatBlockManage);
			root.GetComponent<global::ChatBlockManage>().ListPatent.AddComponent<UITable>();
			return root;
		}

		public const string ChatManage = "Prefabs/Chat/ChatManage";

		// The friends' screen (ChatManage), its contacts' parent a grid.
		private static GameObject BuildChatManage()
		{
			GameObject root = Build.Form(ChatManage);
			root.GetComponent<global::ChatManage>().ContactsParent.AddComponent<UIGrid>();
			return root;
		}

		public const string PirateFindUI = "Prefabs/Pirate/PirateFindUI";

		// The wanted pirates' screen (PirateFindUI) with a background for each two of its five rows (Back).
		private static GameObject BuildPirateFindUI()
		{
			GameObject root = Build.Form(PirateFindUI);
			global::PirateFindUI find = root.GetComponent<global::PirateFindUI>();
			find.Back = new GameObject[3];
			for (int i = 0; i < find.Back.Length; i++)
			{
				find.Back[i] = Build.Hidden(root, "Back" + i);
			}
			return root;
		}

		public const string PirateUI = "Prefabs/Pirate/PirateUI";

		// A pirate base's window (PirateUI): its plain form, each resource's amount on the plate that InitAwake hides.
		private static GameObject BuildPirateUI()
		{
			GameObject root = Build.Form(PirateUI);
			global::PirateUI pirate = root.GetComponent<global::PirateUI>();
			foreach (UILabel amount in new[] { pirate.OilLabel, pirate.EleLabel, pirate.ULabel })
			{
				amount.transform.SetParent(Build.Child(root, amount.name + "Plate").transform, false);
			}
			return root;
		}

		public const string QuestMainPanel = "Prefabs/Quest/QuestMainPanel";

		// The quests' panel (QuestMainUIMgr) with its four tabs (Buttons: empire, daily, alliance, VIP), each a radio
		// button on its panel with its label.
		private static GameObject BuildQuestMainPanel()
		{
			GameObject root = Row("QuestMainPanel", "QuestMainUIMgr");
			QuestMainUIMgr quests = root.GetComponent<QuestMainUIMgr>();
			quests.Buttons = new GameObject[4];
			for (int i = 0; i < quests.Buttons.Length; i++)
			{
				quests.Buttons[i] = Build.Child(root, "Button" + i);
				quests.Buttons[i].AddComponent<UIRadioButton>();
				quests.Buttons[i].AddComponent<UIPanel>();
				Build.Child<UILabel>(quests.Buttons[i], "Label");
			}
			Table(quests.EmpireQuest.gameObject, quests.EmpireQuest.Grid);
			Table(quests.DailyQuest.gameObject, quests.DailyQuest.grid);
			return root;
		}

		// A tile of the world map (World.GetFreeLandObj): the root World places, and under it the land's plane
		// (WorldLandObj with its renderer, and the collider a tap on it hits), its base and deep-sea planes and the plate
		// of its level.
		private static GameObject BuildWorldLandPrefab()
		{
			GameObject root = new GameObject("WorldLandPrefab");
			GameObject plane = Build.Child(root, "Land");
			plane.AddComponent<MeshRenderer>();
			plane.AddComponent<BoxCollider>();
			WorldLandObj land = plane.AddComponent<WorldLandObj>();
			land.BaseChild = Build.Hidden(plane, "BaseChild");
			land.BaseChild.AddComponent<MeshRenderer>();
			land.DeepSeaChild = Build.Hidden(plane, "DeepSeaChild");
			land.DeepSeaChild.AddComponent<MeshRenderer>();
			land.NamePlanObj = Build.Hidden(plane, "NamePlanObj");
			return Build.Serialized(root);
		}

		// The flash over a tile (WorldLandObj: a fight, the blink of a point gone to, a wonder's glow): its plane and the
		// WorldLightEffect that fades it.
		private static GameObject BuildWorldLandAddtive()
		{
			GameObject root = new GameObject("WorldLandAddtive");
			root.AddComponent<MeshRenderer>();
			root.AddComponent<WorldLightEffect>();
			return root;
		}

		// The world map's land layout (what WorldLandDataLoad holds, by unit cell): a pirate base (land type 11) on every
		// land point whose x + y is a multiple of 6, where the GameServer stand-in finds its bases, and open sea (the blank
		// land type 1 of a tile without data, WorldLand row 11's water) on the others.
		public static void WorldLandLayout()
		{
			SWorldLandData[,] layout = new SWorldLandData[World.UnitWidth + 1, World.UnitHeight + 1];
			SWorldLandData sea = new SWorldLandData();
			sea.landType = 1;
			sea.waterType = 11;
			for (int y = 0; y <= World.UnitHeight; y++)
			{
				for (int x = 0; 2 * x + (y & 1) <= World.UnitWidth; x++)
				{
					WorldUnit unit = World.TransformLandToUnit(x, y);
					layout[unit.x, unit.y] = sea;
					if ((x + y) % 6 != 0)
					{
						continue;
					}
					SWorldLandData land = new SWorldLandData();
					land.xIndex = (short)unit.x;
					land.yIndex = (short)unit.y;
					land.landType = ExlField_WorldLand.Stronghold;
					land.waterType = ExlField_WorldLand.Stronghold;
					layout[unit.x, unit.y] = land;
				}
			}
			Singleton<WorldLandDataLoad>.Instance.DWorldLandArray = layout;
		}

		// A fleet's row in the formation lists (WorldArmSendFormationUI, the dock): DockFormationlist with its button, its
		// number, lock (and its text), carrier's name, class and icon, health bar, state, and the speed, load and ship count
		// each on the plate it hides, dragged with the list.
		private static GameObject BuildDockFormationlist()
		{
			GameObject root = new GameObject("DockFormationlist");
			root.layer = Build.UILayer;
			root.AddComponent<UIDragScrollView>();
			DockFormationlist row = root.AddComponent<DockFormationlist>();
			row.FormationBtnObj = Build.Child(root, "FormationBtnObj");
			row.AlertGameobject = Build.Hidden(root, "AlertGameobject");
			row.NO = Build.Child<UISprite>(root, "NO");
			row.Suo = Build.Hidden(root, "Suo");
			Build.Child<UILabel>(row.Suo, "Label");
			row.CV = Build.Child(root, "CV");
			row.StateLabel = Build.Child<UILabel>(root, "StateLabel");
			row.ACName = Build.Child<UILabel>(row.CV, "ACName");
			row.ACClass = Build.Child<UISprite>(row.CV, "ACClass");
			row.ACIcon = Build.Child<UITexture>(row.CV, "ACIcon");
			row.NoAC = Build.Child(row.CV, "NoAC");
			row.BoodSider = Build.Child<UISlider>(root, "BoodSider");
			row.BloodColor = Build.Child<UISprite>(row.BoodSider.gameObject, "BloodColor");
			row.SpeedNum = Build.Child<UILabel>(Build.Child(root, "Speed"), "SpeedNum");
			row.LoadNum = Build.Child<UILabel>(Build.Child(root, "Load"), "LoadNum");
			row.FormationNum = Build.Child<UILabel>(Build.Child(root, "Ships"), "FormationNum");
			return Build.Serialized(root);
		}

		// The formation screen (DockFormationInfo): its plain form, with the carrier chooser as the file holds it: the
		// carriers' grid, centred by its UICenterOnChild, in the scroll view's panel; the title in its bar, which the alert
		// formation hides (AlertFormationID); the alert state's button; its six ship slots (grids 4 to 9, after the carrier's
		// plane grids 1 to 3, as the client counts them), each with its back, icon, count and empty mark.
		private static GameObject BuildDockFormationInfo()
		{
			GameObject root = Build.Form(DockFormationInfo);
			DockFormationInfo info = root.GetComponent<DockFormationInfo>();
			info.Title.transform.SetParent(Build.Child(root, "TitleBar").transform, false);
			info.ChangStateBtn.AddComponent<UIButton>();
			info.SV.gameObject.AddComponent<UIPanel>();
			info.ACPartent.transform.SetParent(info.SV.transform, false);
			Object.DestroyImmediate(info.CenterOnChild.gameObject);
			info.CenterOnChild = info.ACPartent.gameObject.AddComponent<UICenterOnChild>();
			info.FormationShips = new DockFormationShip[6];
			for (int i = 0; i < info.FormationShips.Length; i++)
			{
				DockFormationShip slot = Build.Child<UISprite>(root, "Ship" + (i + 1)).gameObject.AddComponent<DockFormationShip>();
				slot.GridID = i + 4;
				slot.FormatoinInfo = info;
				slot.Icon = Build.Child<UITexture>(slot.gameObject, "Icon");
				slot.Num = Build.Child<UILabel>(slot.gameObject, "Num");
				slot.NoShip = Build.Child(slot.gameObject, "NoShip");
				info.FormationShips[i] = slot;
			}
			return root;
		}

		// The warship academy's screen (WarshipAcademyUI): its plain form with its four tabs (Buttons: battleships,
		// cruisers, destroyers, upgrade), each class's rows in a grid under its scroll view, and the five weapon slots
		// (Weapons, WarshipWeapon) under AllWeapons.
		private static GameObject BuildWarshipAcademyUI()
		{
			GameObject root = Build.Form("Prefabs/LabWarship/WarshipAcademyUI");
			WarshipAcademyUI ui = root.GetComponent<WarshipAcademyUI>();
			ui.Buttons = new[] { Tab(root, "BattleshipBtn").gameObject, Tab(root, "CruiserBtn").gameObject, Tab(root, "DestroyerBtn").gameObject, Tab(root, "UpBtn").gameObject };
			ui.BattleshipParent.transform.SetParent(ui.BattleshipPanel.transform, false);
			ui.CruiserParent.transform.SetParent(ui.CruiserPanel.transform, false);
			ui.DestroyerParent.transform.SetParent(ui.DestroyerPanel.transform, false);
			foreach (GameObject parent in new[] { ui.BattleshipParent, ui.CruiserParent, ui.DestroyerParent })
			{
				parent.AddComponent<UIGrid>();
			}
			ui.Weapons = new GameObject[5];
			for (int i = 0; i < ui.Weapons.Length; i++)
			{
				ui.Weapons[i] = Row("Weapon" + i, "WarshipWeapon");
				ui.Weapons[i].transform.SetParent(ui.AllWeapons.transform, false);
			}
			return root;
		}

		// The dockyard's and barracks' screen (DockyardUI): its plain form with the ships' grid in a scroll view.
		private static GameObject BuildDockyardUI()
		{
			GameObject root = Build.Form("Prefabs/Shipyard/DockyardUI");
			DockyardUI ui = root.GetComponent<DockyardUI>();
			GameObject view = Build.Child(root, "WarShipListView");
			view.AddComponent<UIPanel>();
			view.AddComponent<UIScrollView>();
			ui.WarShipListParents.transform.SetParent(view.transform, false);
			ui.WarShipListParents.AddComponent<UIGrid>();
			return root;
		}

		// The bookmark list (WorldUIMain.OnCollectList): its plain form, with the table its rows are laid in and the
		// tabs of the bookmark types 0-3, each with its label.
		private static GameObject BuildWorldCollectUI()
		{
			GameObject root = Build.Form(WorldCollectUI);
			WorldCollectUI list = root.GetComponent<WorldCollectUI>();
			list.Grid.AddComponent<UITable>();
			list.RadionBtn = new UIRadioButton[4];
			for (int i = 0; i < list.RadionBtn.Length; i++)
			{
				list.RadionBtn[i] = Build.Child<UIRadioButton>(root, "RadionBtn" + i);
				Build.Child<UILabel>(list.RadionBtn[i].gameObject, "Label");
			}
			return root;
		}

		// A mark on the minimap (WorldLittleDiTuUI.CreateMark): the point it stands for, its widget, the message its
		// tap sends to the minimap and its icon.
		private static GameObject BuildWorldLittleDiTuMarkSpriteUI()
		{
			GameObject root = new GameObject("WorldLittleDiTuMarkSpriteUI");
			root.layer = Build.UILayer;
			root.AddComponent<UIWidget>();
			root.AddComponent<BoxCollider>();
			root.AddComponent<UIButtonMessage>();
			root.AddComponent<WorldLittleData>();
			Build.Child<UISprite>(root, "Icon");
			return Build.Serialized(root);
		}

		// An alliance screen in its plain form (Build.Form) with the panel that ComponentBase.PanelUI reads and the
		// title bar (CommonUITitleSmall) that its Awake finds among its children.
		private static GameObject AllianceForm(string path)
		{
			GameObject root = Build.Form(path);
			root.AddComponent<UIPanel>();
			CommonUITitleSmall title = Build.Child<CommonUITitleSmall>(root, "CommonUITitleSmall");
			title.TitleLab = Build.Child<UILabel>(title.gameObject, "TitleLab");
			title.CloseBtn = Build.Child(title.gameObject, "CloseBtn");
			return root;
		}

		// A list's rows object: a table in a scroll view.
		private static void AllianceTable(GameObject rows)
		{
			GameObject view = Build.Child(rows.transform.parent.gameObject, rows.name + "View");
			view.AddComponent<UIScrollView>();
			rows.transform.SetParent(view.transform, false);
			rows.AddComponent<UITable>();
		}

		private static GameObject BuildAllianceJoinUI()
		{
			GameObject root = AllianceForm(AllianceJoinUI);
			AllianceJoinUI ui = root.GetComponent<AllianceJoinUI>();
			AllianceTable(ui.JoinListParents);
			AllianceTable(ui.InviteParents);
			return Build.Serialized(root);
		}

		private static GameObject BuildAllianceJoinRecommendUI()
		{
			GameObject root = AllianceForm(AllianceJoinRecommendUI);
			AllianceTable(root.GetComponent<AllianceJoinRecommendUI>().JoinListParents);
			return Build.Serialized(root);
		}

		private static GameObject BuildAllianceGifts()
		{
			GameObject root = AllianceForm(AllianceGifts);
			AllianceGifts ui = root.GetComponent<AllianceGifts>();
			ui.ClearGiftBtn.AddComponent<UIButton>();
			AllianceTable(ui.GiftParents);
			return Build.Serialized(root);
		}

		private static GameObject BuildAllianceLeaveMessage()
		{
			GameObject root = AllianceForm(AllianceLeaveMessage);
			AllianceTable(root.GetComponent<AllianceLeaveMessage>().LeaveMessageParents);
			return Build.Serialized(root);
		}

		private static GameObject BuildAllianceLimit()
		{
			GameObject root = AllianceForm(AllianceLimit);
			AllianceTable(root.GetComponent<AllianceLimit>().ALimitParents);
			return Build.Serialized(root);
		}

		private static GameObject BuildAllianceManageApplicants()
		{
			GameObject root = AllianceForm(AllianceManageApplicants);
			AllianceTable(root.GetComponent<AllianceManageApplicants>().ApplicantsParents);
			return Build.Serialized(root);
		}

		private static GameObject BuildAllianceManageMember()
		{
			GameObject root = AllianceForm(AllianceManageMember);
			AllianceTable(root.GetComponent<AllianceManageMember>().ManageParents);
			return Build.Serialized(root);
		}

		private static GameObject BuildAllianceStore()
		{
			GameObject root = AllianceForm(AllianceStore);
			AllianceTable(root.GetComponent<AllianceStore>().StoreListParents);
			return Build.Serialized(root);
		}

		// The boosts of both sides of a battle (MailInfoWar's profile button): its plain form, the table of its rows in a
		// scroll view.
		private static GameObject BuildMailInfoWarProfileUI()
		{
			GameObject root = Build.Form("MailInfoWarProfileUI");
			UITable list = root.GetComponent<MailInfoWarProfileUI>().ListParent;
			list.transform.SetParent(Build.Child<UIScrollView>(root, "ListParentView").transform, false);
			return root;
		}

		// An event's rank rewards (ActivityDetail's all prizes button): its plain form, the table of its rows
		// (ActivityRewardItem) in its scroll view.
		private static GameObject BuildActivityRewardInformation()
		{
			GameObject root = Build.Form("ActivityRewardInformation");
			ActivityRewardInformation ui = root.GetComponent<ActivityRewardInformation>();
			ui.TableOb.transform.SetParent(ui.scrollview.transform, false);
			ui.TableOb.AddComponent<UITable>();
			return root;
		}

		// A row of two item tiles (AllianceStore, ItemUI): ItemInfoGroup's two slots.
		private static GameObject BuildItemTwoList()
		{
			GameObject root = new GameObject("ItemTwoList");
			ItemInfoGroup group = root.AddComponent<ItemInfoGroup>();
			group.Iteminfo = new ItemInfoItem[2];
			for (int i = 0; i < 2; i++)
			{
				GameObject tile = Build.Form("Prefabs/Items/ItemInfoItem");
				tile.name = "ItemInfoItem" + i;
				tile.transform.SetParent(root.transform, false);
				tile.SetActive(false);
				group.Iteminfo[i] = tile.GetComponent<ItemInfoItem>();
				group.Iteminfo[i].Group = group;
			}
			return Build.Serialized(root);
		}

		private static GameObject BuildAllianceTimeHelp()
		{
			GameObject root = AllianceForm(AllianceTimeHelp);
			AllianceTable(root.GetComponent<AllianceTimeHelp>().TimeHelpParents);
			return Build.Serialized(root);
		}

		private static GameObject BuildAllianceTowerUI()
		{
			GameObject root = AllianceForm(AllianceTowerUI);
			AllianceTowerUI ui = root.GetComponent<AllianceTowerUI>();
			AllianceTable(ui.AllianceTowerTable);
			ui.FreeRepairPanel.AddComponent<UIScrollView>();
			ui.FreeRepairTable.AddComponent<UITable>();
			ui.ResOptTable.AddComponent<UITable>();
			return Build.Serialized(root);
		}

		// The chat room's invitations: its title, and the hidden invitation row it copies.
		private static GameObject BuildChatPendingInvites()
		{
			GameObject root = AllianceForm(ChatPendingInvites);
			ChatPendingInvites ui = root.GetComponent<ChatPendingInvites>();
			ui.chattitle.AddComponent<ChatTitle>();
			ui.ListParent.AddComponent<UITable>();
			GameObject row = Row("YaoqingItem", "ChatYaoqing");
			row.transform.SetParent(root.transform, false);
			row.SetActive(false);
			Object.DestroyImmediate(ui.YaoqingItem);
			ui.YaoqingItem = row;
			return Build.Serialized(root);
		}

		// The friend search (ChatManage's invite button): its room's title and the table of its rows (ChatSearchResult) in
		// its scroll view.
		private static GameObject BuildChatInvites()
		{
			GameObject root = Build.Form("Prefabs/Chat/ChatInvites");
			ChatInvites ui = root.GetComponent<ChatInvites>();
			ui.chattitle.AddComponent<ChatTitle>();
			ui.ListParent.transform.SetParent(ui.ParentParent.transform, false);
			ui.ListParent.AddComponent<UITable>();
			return root;
		}

		// A cell of AllianceLimit's grid: the button whose message InitFunctionName sets.
		private static GameObject BuildAllianceLimitList()
		{
			GameObject root = Build.Form(AllianceLimitList);
			root.AddComponent<UIButtonMessage>();
			return root;
		}

		// The alliance's colour (AllianceLimit's colour button): AllianceChangeColor beside the plain ComponentBase that
		// WorldUIMain takes, its swatches' parent in a scroll view.
		private static GameObject BuildAllianceChangeColor()
		{
			GameObject root = AllianceForm("Prefabs/Alliance/AllianceChangeColor");
			root.AddComponent<ComponentBase>();
			AllianceTable(root.GetComponent<AllianceChangeColor>().ColorParents);
			return Build.Serialized(root);
		}

		// Another alliance's members (AllianceInformation's members button): AllianceMember with the tweens of its rank
		// groups' buttons and its groups' tables, the groups' table in a scroll view.
		private static GameObject BuildAllianceMemberOther()
		{
			GameObject root = Row("AllianceMemberOther", "AllianceMember");
			AllianceMember ui = root.GetComponent<AllianceMember>();
			foreach (GameObject more in new[] { ui.Rank5MoreMember, ui.Rank4MoreMember, ui.Rank3MoreMember, ui.Rank2MoreMember, ui.Rank1MoreMember })
			{
				more.AddComponent<UIPlayTween>();
			}
			foreach (GameObject rows in new[] { ui.MemberList4Parents, ui.MemberList3Parents, ui.MemberList2Parents, ui.MemberList1Parents })
			{
				rows.AddComponent<UITable>();
			}
			Table(root, ui.Grid);
			return root;
		}

		// Another alliance's stats (AllianceInformation's stats button): AllianceSummaryStats, its rows' table in a scroll
		// view.
		private static GameObject BuildAllianceSummaryStatsOther()
		{
			GameObject root = Row("AllianceSummaryStatsOther", "AllianceSummaryStats");
			Table(root, root.GetComponent<AllianceSummaryStats>().UIGrideObj);
			return root;
		}

		// The time help's information sheet (AllianceTimeHelp's information button): its opener sets nothing in it and no
		// class of the game draws it, so the plain ComponentBase that WorldUIMain takes, on its panel.
		private static GameObject BuildAllianceTimeHelpInfo()
		{
			GameObject root = new GameObject("AllianceTimeHelpInfo");
			root.layer = Build.UILayer;
			root.AddComponent<UIPanel>();
			root.AddComponent<ComponentBase>();
			return root;
		}

		// A screen built as another prefab's (its opener casts it to the same class), named like its own prefab.
		private static GameObject Renamed(GameObject root, string name)
		{
			root.name = name;
			return root;
		}

		private static GameObject BuildAllianceManageInvite()
		{
			GameObject root = AllianceForm(AllianceManageInvite);
			AllianceManageInvite ui = root.GetComponent<AllianceManageInvite>();
			AllianceTable(ui.SendInvitesParents);
			AllianceTable(ui.SentInvitesParents);
			return Build.Serialized(root);
		}

		private static GameObject BuildAllianceBlackManage()
		{
			GameObject root = AllianceForm(AllianceBlackManage);
			// the screen's class is no ComponentBase: WorldUIMain takes the plain one beside it
			root.AddComponent<ComponentBase>();
			AllianceBlackManage ui = root.GetComponent<AllianceBlackManage>();
			AllianceTable(ui.BlackPlayerParents);
			AllianceTable(ui.BlackAllianceParents);
			return Build.Serialized(root);
		}

		// A ship row of the stronghold's repair list: it and its photo drag the list.
		private static GameObject BuildAllianceTowerRepairList()
		{
			GameObject root = Build.Form(AllianceTowerRepairList);
			root.AddComponent<UIDragScrollView>();
			root.GetComponent<AllianceTowerRepairList>().Photo.gameObject.AddComponent<UIDragScrollView>();
			return root;
		}

		// The comment board's input screen (its Awake adds its own title): its panel.
		private static GameObject BuildAllianceLeaveMessageInput()
		{
			GameObject root = Build.Form(AllianceLeaveMessageInput);
			root.AddComponent<UIPanel>();
			return root;
		}

		// The alliance's main screen and its event log panel (AllianceEvent) with its table.
		private static GameObject BuildAllianceMainUI()
		{
			GameObject root = AllianceForm(AllianceMainUI);
			AllianceTable(root.GetComponent<AllianceMainUI>().AllianceEventPanel.EventMessageParent);
			return Build.Serialized(root);
		}

		// A member's row of AllianceManageMember: it drags the list.
		private static GameObject BuildAllianceManageMemberList()
		{
			GameObject root = Build.Form(AllianceManageMemberList);
			root.AddComponent<UIDragScrollView>();
			return root;
		}

		// The marketplace as AllianceMainUI's resource help opens it (MarketplaceUI, whose InitAllianceResourceHelp
		// adds its title): its panel and the members' table.
		private static GameObject BuildAllianceResourceHelp()
		{
			GameObject root = Row("AllianceResourceHelp", "MarketplaceUI");
			root.AddComponent<UIPanel>();
			AllianceTable(root.GetComponent<MarketplaceUI>().MarketListParents);
			return root;
		}

		// A member's row of the marketplace: it drags the list.
		private static GameObject BuildMarketplaceList()
		{
			GameObject root = Build.Form(MarketplaceList);
			root.AddComponent<UIDragScrollView>();
			return root;
		}

		// The online gift's building (CityBuildingMgr.CreateLiveGiftBuild): the body its tap is sent from, with RewardUI, whose
		// countdown is the building's label beside it, and the gift it shows when due (saved hidden).
		private static GameObject BuildCityGiftBuildPrefab()
		{
			GameObject root = BuildingBody("CityGiftBuildPrefab");
			root.AddComponent<RewardUI>().GiftObject = Build.Hidden(root, "GiftObject");
			return Build.Serialized(root);
		}

		// The events boat (CityBuildingMgr.CreateActivityBuild): the body its tap is sent from, with ActivityEnter, whose
		// countdown is the building's label beside it (the body's children give way to its art).
		private static GameObject BuildCityActivityPrefab()
		{
			GameObject root = BuildingBody("CityActivityPrefab");
			root.AddComponent<ActivityEnter>();
			return Build.Serialized(root);
		}

		// The fleet overview (FleetCardMain): its plainest form, with the table its rows are laid out in.
		private static GameObject BuildFleetCardUI()
		{
			GameObject root = Row("FleetCardUI", "FleetCardMain");
			root.GetComponent<FleetCardMain>().Grid.AddComponent<UITable>();
			return root;
		}

		// The events screen (ActivityUI) on its panel: the table and scroll view, and a slot (ActivityItem) for each event
		// Object 1-4.
		private static GameObject BuildActivityUI()
		{
			GameObject root = new GameObject("ActivityUI");
			root.layer = Build.UILayer;
			root.AddComponent<UIPanel>();
			ActivityUI ui = root.AddComponent<ActivityUI>();
			ui.scrollview = Build.Child<UIScrollView>(root, "scrollview");
			ui.tableOb = Build.Child(ui.scrollview.gameObject, "tableOb");
			ui.tableOb.AddComponent<UITable>();
			ui.Activity1 = ActivitySlot(ui, "Activity1");
			ui.Activity2 = ActivitySlot(ui, "Activity2");
			ui.Activity3 = ActivitySlot(ui, "Activity3");
			ui.Activity4 = ActivitySlot(ui, "Activity4");
			return Build.Serialized(root);
		}

		// An event's slot in the events screen's table: ActivityItem's plainest form, whose parent is the screen it refreshes.
		private static GameObject ActivitySlot(ActivityUI ui, string name)
		{
			GameObject slot = Row(name, "ActivityItem");
			slot.transform.SetParent(ui.tableOb.transform, false);
			slot.GetComponent<ActivityItem>().Parent = ui.gameObject;
			return slot;
		}

		// An event's detail (ActivityDetail): its plainest form on its panel, with the tables its rows are laid out in and
		// the label of its "none" note.
		private static GameObject BuildActivityDetail()
		{
			GameObject root = Build.Form(ActivityDetail);
			root.AddComponent<UIPanel>();
			ActivityDetail detail = root.GetComponent<ActivityDetail>();
			detail.EventtableOb.AddComponent<UITable>();
			detail.RanktableOb.AddComponent<UITable>();
			detail.GetWayTable.AddComponent<UITable>();
			detail.RewardTable.AddComponent<UITable>();
			detail.None.AddComponent<UILabel>();
			return root;
		}

		// The wishing well's screen (LotteryUI): its plainest form on its panel.
		private static GameObject BuildLotteryUI()
		{
			GameObject root = Build.Form(LotteryUI);
			root.AddComponent<UIPanel>();
			return root;
		}

		// A particle effect (an unlocked building's, CityBuildingMgr.PlayUnlockEffect2; the well's, AnimationRes.PlayParticle):
		// its particles under the effect's object.
		private static GameObject ParticleEffect(string name)
		{
			GameObject root = new GameObject(name);
			Build.Child<ParticleSystem>(root, "Particles");
			return root;
		}

		// A row prefab whose component is of another name (cls): the plain form of cls, named like the prefab.
		private static GameObject Row(string name, string cls)
		{
			GameObject row = Build.Form(cls);
			row.name = name;
			return row;
		}

		// A quest's row of the quests' panel (EmpireQuestListMgr): EmpireQuestItemMgr's plain form with its move tween saved
		// stopped (its collect button waits while the tween runs).
		private static GameObject BuildQuestItem(string name)
		{
			GameObject row = Row(name, "EmpireQuestItemMgr");
			Stopped(row.GetComponent<EmpireQuestItemMgr>().TP);
			return row;
		}

		// A screen's root is its panel (ComponentBase.PanelUI, read when it opens over another panel).
		private static GameObject OnPanel(GameObject root)
		{
			root.AddComponent<UIPanel>();
			return root;
		}

		// The bind window (AccountUI's bind button): BindAccountUI beside the plain ComponentBase that WorldUIMain takes.
		private static GameObject BuildAccountUIBing()
		{
			GameObject root = OnPanel(Row("AccountUI_bing", "BindAccountUI"));
			root.AddComponent<ComponentBase>();
			return root;
		}

		// A resource tile's window (WorldUIMain.WorldResInfoLocal): its plain form, the scout and attack buttons that another
		// player's tile disables.
		private static GameObject BuildWorldLandResUIInfo()
		{
			GameObject root = Build.Form("WorldLandResUIInfo");
			WorldLandResUIInfo ui = root.GetComponent<WorldLandResUIInfo>();
			ui.ScoutBtn.AddComponent<UIButton>();
			ui.AttackBtn.AddComponent<UIButton>();
			return root;
		}

		// The rallies on an ally's city (WorldRallyMark's tap): HallOfWarUI in its plainest form, the table of the rallies'
		// rows (WarItemList) in a scroll view.
		private static GameObject BuildWorldRallyDefenceDetail()
		{
			GameObject root = Row("WorldRallyDefenceDetail", "HallOfWarUI");
			Table(root, root.GetComponent<HallOfWarUI>().HallWarListParents);
			return root;
		}

		// A window whose class is a MonoBehaviour but no ComponentBase (a battle's details, the block window): its plain
		// form on its panel with the plain ComponentBase that WorldUIMain takes.
		private static GameObject BesideComponentBase(string name)
		{
			GameObject root = OnPanel(Build.Form(name));
			root.AddComponent<ComponentBase>();
			return root;
		}

		// The wonder's titles opened from another player's profile (MiracleChangeUI) or the wonder (MiracleDesNameUI):
		// the titles screen MiracleNameUI.
		private static GameObject BuildMiracleNameUIAs(string name)
		{
			GameObject root = BuildMiracleNameUI();
			root.name = name;
			return root;
		}

		// An event's past rankings (ActivityDetail's history button): ActivityHistroyDetai in its plainest form, the table
		// of its rows (ActivityHistroyItem) in a scroll view.
		private static GameObject BuildActivityHistroyDetail()
		{
			GameObject root = Row("ActivityHistroyDetail", "ActivityHistroyDetai");
			Table(root, root.GetComponent<ActivityHistroyDetai>().RanktableOb);
			return root;
		}

		// A boost's row (BufferItem) with the time bar that a running boost's Update fills (slider).
		private static GameObject BuildBufferUIItem()
		{
			GameObject row = Row("BufferUIItem", "BufferItem");
			row.GetComponent<BufferItem>().slider.AddComponent<UISlider>();
			return row;
		}

		// A row of a scroll view: dragging it drags the view; clickable: its click goes to the target its screen sets.
		private static GameObject Dragged(GameObject row, bool clickable)
		{
			row.AddComponent<UIDragScrollView>();
			if (clickable)
			{
				row.AddComponent<BoxCollider>();
				row.AddComponent<UIButtonMessage>();
			}
			return row;
		}

		// The table under its scroll view, and the view under parent.
		private static UITable Table(GameObject parent, GameObject table)
		{
			UIScrollView view = Build.Child<UIScrollView>(parent, table.name + "View");
			table.transform.SetParent(view.transform, false);
			return table.AddComponent<UITable>();
		}

		// The boosts window (BufferBtnState.OnClick): its table under the scroll view, whose first row is the pirate
		// raid's (saved hidden) and after which Init clones a BufferUIItem row for each boost.
		private static GameObject BuildBufferUI()
		{
			GameObject root = OnPanel(Build.Form("BufferUI"));
			BufferUI ui = root.GetComponent<BufferUI>();
			ui.BufferUIRoot.transform.SetParent(ui.view.transform, false);
			ui.BufferUIRoot.AddComponent<UITable>();
			ui.PirateItem.transform.SetParent(ui.BufferUIRoot.transform, false);
			ui.PirateItem.gameObject.SetActive(false);
			ui.PirateItem.slider.AddComponent<UISlider>();
			return root;
		}

		// The list window (WorldUIMain.ViewTroopInfo): its title and the table under the scroll view that each Set
		// call adds a row to.
		private static GameObject BuildCmWinMainUI()
		{
			GameObject root = OnPanel(Build.Form("CmWinMainUI"));
			Table(root, root.GetComponent<CmWinMainUI>().Grid);
			return root;
		}

		// One row of CmWinMainUI: its labels, in order.
		private static GameObject CmWinRow(string name, int labels)
		{
			GameObject row = new GameObject(name);
			row.AddComponent<UIDragScrollView>();
			for (int i = 0; i < labels; i++)
			{
				Build.Child<UILabel>(row, "Label" + i);
			}
			return row;
		}

		// The contacts under the mail's addressee (MailSend.AddresseeChangeName): three buttons, each with its label,
		// whose click chooses that contact.
		private static GameObject BuildMailLinkMan()
		{
			GameObject root = new GameObject("MailLinkMan");
			root.layer = Build.UILayer;
			MailLinkMan link = root.AddComponent<MailLinkMan>();
			link.BgSpr = Build.Child<UISprite>(root, "BgSpr");
			link.LinkBtnLab1 = LinkBtn(root, 1);
			link.LinkBtnLab2 = LinkBtn(root, 2);
			link.LinkBtnLab3 = LinkBtn(root, 3);
			return Build.Serialized(root);
		}

		private static UILabel LinkBtn(GameObject root, int n)
		{
			GameObject button = Build.Child(root, "LinkBtn" + n);
			button.AddComponent<BoxCollider>();
			UIButtonMessage message = button.AddComponent<UIButtonMessage>();
			message.target = root;
			message.functionName = "ClickLinkManBtn" + n;
			return Build.Child<UILabel>(button, "LinkBtnLab" + n);
		}

		// The push switches (SetItemValue, More row 12): the table under the scroll view that a PushNotificationItem
		// is added to for each PushType row.
		private static GameObject BuildPushNotificationPanel()
		{
			GameObject root = OnPanel(Build.Form("PushNotificationPanel"));
			PushNotificationPanel panel = root.GetComponent<PushNotificationPanel>();
			Table(root, panel.PushItemParent.gameObject);
			return root;
		}

		// The commander's profile (WorldTopCity, SetItemValue More row 1): the three tabs (radio buttons that send
		// their click to the screen), each tab's panel (a scroll view) with its table of rows.
		private static GameObject BuildRoleAttrbute()
		{
			GameObject root = OnPanel(Build.Form("RoleAttrbute"));
			RoleAttrbute role = root.GetComponent<RoleAttrbute>();
			role.Buttons = new[] { Tab(role, "ClickStatistics"), Tab(role, "ClickBoostsBtn"), Tab(role, "ClickBase") };
			Panel(role.AttributePanel, role.StatsParents);
			Panel(role.BoostAttributePanel, role.BootsParents);
			Panel(role.BaseAttributePanel, role.BaseStatsParents);
			return Build.Serialized(root);
		}

		private static UIRadioButton Tab(RoleAttrbute role, string function)
		{
			UIRadioButton tab = Build.Child<UIRadioButton>(role.AllButtons, function);
			tab.target = tab.gameObject.AddComponent<UISprite>();
			Build.Child<UILabel>(tab.gameObject, "Label");
			tab.gameObject.AddComponent<BoxCollider>();
			tab.FunctionSendMessage = role.gameObject;
			tab.FunctionName = function;
			return tab;
		}

		private static void Panel(GameObject panel, GameObject table)
		{
			panel.AddComponent<UIScrollView>();
			table.transform.SetParent(panel.transform, false);
			table.AddComponent<UITable>();
		}

		// One resource of the profile's base tab: RoleRecourceList, with the table of its buildings' rows.
		private static GameObject BuildRecourceList()
		{
			GameObject root = Row("RecourceList", "RoleRecourceList");
			root.GetComponent<RoleRecourceList>().StatParents.AddComponent<UITable>();
			return root;
		}

		// The server switch (SetItemValue, More row 19): its small title and the table of server rows under the
		// scroll view.
		private static GameObject BuildSwitchServerPanel()
		{
			GameObject root = OnPanel(Build.Form("SwitchServerPanel"));
			Build.Form("CommonUITitleSmall").transform.SetParent(root.transform, false);
			Table(root, root.GetComponent<SwitchServerPanel>().ListParemt);
			return root;
		}

		// A server's row (SwitchServerList): its plain form, the "has a role" marker saved hidden (Init shows it on a
		// server where the player has a role).
		private static GameObject BuildSwitchServerList()
		{
			GameObject root = Build.Form("SwitchServerList");
			root.GetComponent<SwitchServerList>().ServerHaveRoleBg.SetActive(false);
			return root;
		}

		// The settings menu (the bottom bar's More tab, TabBarController): its small title and the table of rows of
		// FunctionItem entries under its scroll view.
		private static GameObject BuildMorePanel()
		{
			GameObject root = OnPanel(Row("MorePanel", "MoreUI"));
			Build.Form("CommonUITitleSmall").transform.SetParent(root.transform, false);
			MoreUI more = root.GetComponent<MoreUI>();
			more.table.transform.SetParent(more.PanelScrollView.transform, false);
			return root;
		}

		// The player and alliance search (More's "add allies"): its plain form, the tables of its rows (PlayerItem,
		// AllianceItem) in scroll views on their tabs.
		private static GameObject BuildPlayerAddAllianceSearchPanel()
		{
			GameObject root = Build.Form("PlayerAddAllianceSearchPanel");
			PlayerAddAllianceSearchPanel ui = root.GetComponent<PlayerAddAllianceSearchPanel>();
			Table(ui.PlayerPanel, ui.PlayerParents);
			Table(ui.AlliancePanel, ui.AllianceParents);
			return root;
		}

		// The guide (HelpStrategy, a title's help button): the topic list and the detail pane, each table as deep as
		// its rows' code climbs to StrategyUI (five levels from the topics' table, six from a detail line).
		private static GameObject BuildStrategyPanel()
		{
			GameObject root = OnPanel(new GameObject("StrategyPanel"));
			root.layer = Build.UILayer;
			root.AddComponent<ComponentBase>();
			StrategyUI ui = root.AddComponent<StrategyUI>();
			ui.strategyItemMgr = Build.Child<StrategyItemMgr>(root, "StrategyItemMgr");
			GameObject list = Build.Child(Build.Child(ui.strategyItemMgr.gameObject, "Bg"), "Panel");
			ui.strategyItemMgr.StrategyTable = Build.Child(Build.Child<UIScrollView>(list, "ScrollView").gameObject, "StrategyTable");
			ui.strategyItemMgr.StrategyTable.AddComponent<UITable>();
			GameObject pane = Build.Child(Build.Child(Build.Child(root, "Details"), "Bg"), "Panel");
			ui.strategyDetailsMgr = Build.Child<StrategyDetailsMgr>(pane, "StrategyDetails");
			ui.strategyDetailsMgr.gameObject.AddComponent<UIScrollView>();
			ui.strategyDetailsMgr.DetailsNameLabel = Build.Child<UILabel>(pane, "DetailsNameLabel");
			ui.strategyDetailsMgr.DetailTable = Build.Child<UITable>(ui.strategyDetailsMgr.gameObject, "DetailTable");
			return Build.Serialized(root);
		}

		// A line of the guide's detail pane: its label and the collider sized to it.
		private static GameObject BuildStrategyDetailLabel()
		{
			GameObject line = new GameObject("StrategyDetailLabel");
			line.AddComponent<UILabel>();
			line.AddComponent<BoxCollider>();
			line.AddComponent<StrategyDetailLabel>();
			return Build.Serialized(line);
		}

		// A screen's title bar (CommonUITitle): its plain form on the panel whose depth InitPowerUI sets, with the gold
		// button (GoldUI: the gold's count and change, the collider its tap needs to open the shop) and the help button,
		// hidden until InitStrategyId shows it.
		private static GameObject BuildCommonUITitle()
		{
			GameObject root = Build.Form(CommonUITitle);
			root.AddComponent<UIPanel>();
			HelpButton(root).SetActive(false);
			GoldUI gold = Build.Child<GoldUI>(root, "GoldUI");
			gold.gameObject.AddComponent<BoxCollider>();
			gold.MyGoldCount = Build.Child<UILabel>(gold.gameObject, "MyGoldCount");
			gold.GoldUpdateLab = Build.Child<UILabel>(gold.gameObject, "GoldUpdateLab");
			gold.GoldUpdateStateSpr = Build.Child<UISprite>(gold.gameObject, "GoldUpdateStateSpr");
			return root;
		}

		// The small title bar (CommonUITitleSmall): its plain form with the help button.
		private static GameObject BuildCommonUITitleSmall()
		{
			GameObject root = Build.Form("Prefabs/CommonPrefab/CommonUITitleSmall");
			HelpButton(root);
			return root;
		}

		// A title bar's help button: HelpStrategy, which opens the strategy guide at its title's topic, and the collider
		// its tap needs.
		private static GameObject HelpButton(GameObject title)
		{
			GameObject button = Build.Child<HelpStrategy>(title, "HelpBtn").gameObject;
			button.AddComponent<BoxCollider>();
			return button;
		}

		// The carrier picker (DockFormationInfo.ClickCV): its plain form, the carriers' grid in its horizontal scroll view
		// centring its rows, the OK button's label (BtnLabel, which InitAllLabel finds in it), the stat bars' sliders, and
		// a slot for each of a carrier's three plane grids.
		private static GameObject BuildDockSelectAC()
		{
			GameObject root = Build.Form("Prefabs/Dock/DockSelectAC");
			DockSelectAC picker = root.GetComponent<DockSelectAC>();
			picker.AcScrollView.gameObject.AddComponent<UIPanel>();
			picker.AcScrollView.movement = UIScrollView.Movement.Horizontal;
			picker.ACParent.transform.SetParent(picker.AcScrollView.transform, false);
			Object.DestroyImmediate(picker.CenterOnChild.gameObject);
			picker.CenterOnChild = picker.ACParent.gameObject.AddComponent<UICenterOnChild>();
			picker.BtnLabel.transform.SetParent(picker.OkBtn.transform, false);
			foreach (SliderValueAndAddValue slider in new[] { picker.HealthSlider, picker.DefencethSlider, picker.SpeedSlider, picker.GatherSlider, picker.CommondSlider, picker.LoadSlider })
			{
				slider.gameObject.AddComponent<UISlider>();
			}
			picker.PlaneList = new DockSelectACPlaneList[3];
			for (int i = 0; i < picker.PlaneList.Length; i++)
			{
				picker.PlaneList[i] = Row("PlaneList" + i, "DockSelectACPlaneList").GetComponent<DockSelectACPlaneList>();
				picker.PlaneList[i].transform.SetParent(root.transform, false);
				picker.PlaneList[i].gameObject.AddComponent<BoxCollider>();
			}
			return root;
		}

		// A ship class's card of the fleet overview (FleetCardShipItem): its plain form, the highlight and its shadow
		// that SetFlags anchors (widgets), and an icon in each of its three weapons (Ship's WeaponID) that it shows.
		private static GameObject BuildFleetCardShipItem()
		{
			GameObject root = Build.Form("Prefabs/FleetCard/FleetCardShipItem");
			FleetCardShipItem card = root.GetComponent<FleetCardShipItem>();
			card.UpChangeBG = Build.Child<UIWidget>(root, "UpChangeBG");
			card.UpChangeYinYing = Build.Child<UIWidget>(root, "UpChangeYinYing");
			foreach (GameObject weapon in new[] { card.weaponOne, card.weaponTwo, card.weaponThree })
			{
				Build.Child<UITexture>(weapon, "Icon");
			}
			return root;
		}

		// The chat screen (ChatRoom): its plain form, with the row it clones for each line (ChatingItem, saved inactive)
		// the plain form of a Chating, and the grid of the player's rooms (RoomsParent) in the room tab.
		private static GameObject BuildChatRoom()
		{
			GameObject root = Build.Form(ChatRoom);
			ChatRoom chat = root.GetComponent<ChatRoom>();
			chat.RoomsParent.transform.SetParent(chat.ChatRoomPanel.transform, false);
			chat.RoomsParent.AddComponent<UIGrid>();
			Object.DestroyImmediate(chat.ChatingItem);
			chat.ChatingItem = Build.Form("Prefabs/Chat/Chating");
			chat.ChatingItem.transform.SetParent(root.transform, false);
			chat.ChatingItem.SetActive(false);
			return root;
		}

		// The shop (GoldUI.OnClick): PayUIS with its title, the promotion pages (PayAcvitityList: their table, dots and
		// centring), and the list of gold packs, a table in a scroll view in the panel that PayUIS anchors.
		private static GameObject BuildPayUIS()
		{
			GameObject root = new GameObject("PayUIS");
			root.layer = Build.UILayer;
			root.AddComponent<UIPanel>();
			PayUIS pay = root.AddComponent<PayUIS>();
			CommonUITitleSmall title = Build.Child<CommonUITitleSmall>(root, "CommonUITitleSmall");
			title.TitleLab = Build.Child<UILabel>(title.gameObject, "TitleLab");
			title.CloseBtn = Build.Child(title.gameObject, "CloseBtn");
			pay.PayActicityPanpel = Build.Child(root, "PayActicityPanpel");
			PayAcvitityList pages = pay.PayActicityPanpel.AddComponent<PayAcvitityList>();
			pages._UIScrollView = pay.PayActicityPanpel.AddComponent<UIScrollView>();
			pages.actPranet = Build.Child(pay.PayActicityPanpel, "actPranet");
			pages.actPranet.AddComponent<UITable>();
			pages.uiCenterOnChild = pages.actPranet.AddComponent<UICenterOnChild>();
			pages.Activity_changeList = Build.Child(pay.PayActicityPanpel, "Activity_changeList");
			pages.Activity_changeList.AddComponent<UIGrid>();
			pay.PayListPrefabs = Build.Child(root, "PayListPrefabs");
			pay.PayListPrefabs.AddComponent<UIPanel>();
			GameObject view = Build.Child(pay.PayListPrefabs, "ScrollView");
			view.AddComponent<UIScrollView>();
			pay.ItemParents = Build.Child(view, "ItemParents");
			pay.ItemParents.AddComponent<UITable>();
			pay.textLabel = Build.Child<UILabel>(root, "textLabel");
			pay.slider = Build.Child<UISlider>(root, "slider");
			return Build.Serialized(root);
		}

		// One gold pack of the shop's list (PayUIS.CreatMyItemList): payInfo with the labels, icon, marks and button
		// that its InitItemList fills, dragging the list's scroll view.
		private static GameObject BuildPayList()
		{
			GameObject root = new GameObject("payList");
			root.AddComponent<UIDragScrollView>();
			payInfo pack = root.AddComponent<payInfo>();
			pack.moneyCount_Label = Build.Child<UILabel>(root, "moneyCount_Label");
			pack.payForMoney = Build.Child<UILabel>(root, "payForMoney");
			pack.IconSpr = Build.Child<UITexture>(root, "IconSpr");
			pack.moreMoney = Build.Child<UILabel>(root, "moreMoney");
			pack.xiangou = Build.Child<UILabel>(root, "xiangou");
			pack.remai = Build.Child(root, "remai");
			pack.button = Build.Child<UIButton>(root, "button");
			pack.topImg = Build.Child(root, "topImg");
			return Build.Serialized(root);
		}

		private static GameObject BuildPayActivity()
		{
			GameObject root = Build.Form("PayActivity");
			root.GetComponent<PayActivity>().ItemParents.AddComponent<UITable>();
			return root;
		}

		// The deal of the day (PaySPromptionReward's button): its plain form, the buy button that a limit reached disables.
		private static GameObject BuildPaySalePromotionUI()
		{
			GameObject root = Build.Form("PaySalePromotionUI");
			root.GetComponent<PaySalePromotionUI>().PayBuyOneBtn.AddComponent<UIButton>();
			return root;
		}

		public const string ItemCommon = "Prefabs/Items/ItemCommon";

		// The storehouse's screen (StoreHouseUI, the storehouse's building): its plain form with its two tabs (Buttons:
		// storage, upgrade) and the storage's three numbers (ResourceNum: the protected oil and electricity, and uranium).
		private static GameObject BuildStoreHouseUI()
		{
			GameObject root = Build.Form("Prefabs/CityUI/StoreHouseUI");
			StoreHouseUI ui = root.GetComponent<StoreHouseUI>();
			ui.Buttons = new[] { Tab(root, "StoreBtn"), Tab(root, "UpgradeBtn") };
			ui.ResourceNum = new UILabel[3];
			for (int i = 0; i < ui.ResourceNum.Length; i++)
			{
				ui.ResourceNum[i] = Build.Child<UILabel>(ui.StoreHousePanel, "ResourceNum" + i);
			}
			return root;
		}

		// A resource building's screen (ResourceBuildingMgr: the oil rigs, power plants, reactors and villas): its plain
		// form with its two tabs (Buttons: resource, upgrade), a panel for each (GameObjs) and the three hints (GuideObj:
		// upgrade, queue, collect), saved hidden.
		private static GameObject BuildResourceBuildingMgr()
		{
			GameObject root = Build.Form("Prefabs/CityUI/ResourceBuildingMgr");
			ResourceBuildingMgr ui = root.GetComponent<ResourceBuildingMgr>();
			ui.Buttons = new[] { Tab(root, "ResourceBtn"), Tab(root, "UpgradeBtn") };
			ui.GameObjs = new[] { Build.Child(root, "ResourcePanel"), Build.Child(root, "UpgradePanel") };
			ui.GuideObj = new[] { Build.Hidden(root, "Guide0"), Build.Hidden(root, "Guide1"), Build.Hidden(root, "Guide2") };
			return root;
		}

		// The items window of a box (ItemCommon.InitItemCommon, as a boost row's click opens it): the table of ItemList
		// rows under its scroll view, the three resource tabs (stone, wood, silver) each with its number's
		// background, resource sprite and label (Game.ChangResItemRadioButton colours it), and the speed-up box's march.
		private static GameObject BuildItemCommon()
		{
			GameObject root = Build.Form("ItemCommon");
			ItemCommon ui = root.GetComponent<ItemCommon>();
			Table(root, ui.ItemParents);
			ui.RadionBtn = new UIRadioButton[3];
			ui.NumBg = new UISprite[3];
			ui.ResSpr = new UISprite[3];
			for (int i = 0; i < 3; i++)
			{
				ui.RadionBtn[i] = Build.Child<UIRadioButton>(ui.ItemTypeBtnPanel, "RadionBtn" + i);
				ui.NumBg[i] = Build.Child<UISprite>(ui.RadionBtn[i].gameObject, "NumBg");
				ui.ResSpr[i] = Build.Child<UISprite>(ui.RadionBtn[i].gameObject, "ResSpr");
				Build.Child<UILabel>(ui.RadionBtn[i].gameObject, "Label");
			}
			QueueTimeMarchInItem march = ui.QueuetimeObj.AddComponent<QueueTimeMarchInItem>();
			march.queueSlider = Build.Child<UISlider>(ui.QueuetimeObj, "queueSlider");
			march.labName = Build.Child<UILabel>(ui.QueuetimeObj, "labName");
			march.timeLab = Build.Child<UILabel>(ui.QueuetimeObj, "timeLab");
			return root;
		}

		public const string ItemUI = "Prefabs/Items/ItemUI";

		// The items screen (the bottom bar's items tab): the table of ItemTwoList rows under its scroll view and panel,
		// the own items and store buttons with their labels, and the five item group tabs, each with its label.
		private static GameObject BuildItemUI()
		{
			GameObject root = Build.Form("ItemUI");
			ItemUI ui = root.GetComponent<ItemUI>();
			Table(root, ui.ItemParents).transform.parent.gameObject.AddComponent<UIPanel>();
			ui.MyItemsBtn.AddComponent<UIRadioButton>();
			ui.MyItemsBtnLab.transform.SetParent(ui.MyItemsBtn.transform, false);
			ui.StoreBtn.AddComponent<UIRadioButton>();
			ui.StoreBtnLab.transform.SetParent(ui.StoreBtn.transform, false);
			ui.radioBtn = new UIRadioButton[5];
			ui.LabName = new UILabel[5];
			for (int i = 0; i < 5; i++)
			{
				ui.radioBtn[i] = Build.Child<UIRadioButton>(root, "radioBtn" + i);
				ui.LabName[i] = Build.Child<UILabel>(ui.radioBtn[i].gameObject, "LabName");
			}
			return root;
		}

		public const string LoginRewardItem = "Prefabs/LoginReward/LoginRewardItem";

		// A day of the login rewards' window (LoginRewardUI): LoginRewardItem with the four digit sprites of its count.
		private static GameObject BuildLoginRewardItem()
		{
			GameObject root = Build.Form("LoginRewardItem");
			LoginRewardItem item = root.GetComponent<LoginRewardItem>();
			item.ItemNumSpr = new UISprite[4];
			for (int i = 0; i < 4; i++)
			{
				item.ItemNumSpr[i] = Build.Child<UISprite>(item.ItemAll, "ItemNumSpr" + i);
			}
			return root;
		}

		// The tip of an item (a login reward day not yet due, LoginRewardItem.OnClick): DesTipCtrl in its plain form, which
		// finds the UI camera itself.
		private static GameObject BuildDesTitleTip()
		{
			GameObject root = Row("DesTitleTip", "DesTipCtrl");
			DesTipCtrl tip = root.GetComponent<DesTipCtrl>();
			Object.DestroyImmediate(tip.camera.gameObject);
			tip.camera = null;
			return root;
		}

		public const string QuestCategory = "Prefabs/Quest/QuestCategory";

		// A heading of the empire quests' list (EmpireQuestListMgr): its label, icon and the widget QuestTypeUI hides.
		private static GameObject BuildQuestCategory()
		{
			GameObject root = Row("QuestCategory", "QuestTypeUI");
			Build.Child<UILabel>(root, "Label");
			Build.Child<UITexture>(root, "Icon");
			return root;
		}

		public const string QuestRewardItem = "Prefabs/Quest/QuestRewardItem";

		// A reward of a quest's row (QuestReward): its icon parts and the label of its count or item name.
		private static GameObject BuildQuestRewardItem()
		{
			GameObject root = Build.Form("QuestRewardItem");
			Build.Child<UILabel>(root, "Num");
			return root;
		}

		public const string DailyQuestItem = "Prefabs/Quest/DailyQuestItem";

		// A mission of the daily, alliance or VIP list (DailyQuestListMgr): QuestItemMgr with its start button.
		private static GameObject BuildDailyQuestItem()
		{
			GameObject root = Row("DailyQuestItem", "QuestItemMgr");
			root.GetComponent<QuestItemMgr>().startBtn.AddComponent<UIButton>();
			return root;
		}


		// The marches' list (WorldMarchTipsUI's button): WorldMarchsUI beside the plain ComponentBase that WorldUIMain
		// takes, its grid a table in a scroll view.
		private static GameObject BuildWorldMarchsUI()
		{
			GameObject root = OnPanel(Build.Form(WorldMarchsUI));
			root.AddComponent<ComponentBase>();
			Table(root, root.GetComponent<WorldMarchsUI>().Grid);
			return Build.Serialized(root);
		}

		// A march's row (WorldMarchItemUI): its first button sends what Init binds it to; the others its troops, the way to
		// the march on the map and its speed-up.
		private static GameObject BuildWorldMarchItem()
		{
			GameObject row = Dragged(Row("WorldMarchItem", "WorldMarchItemUI"), false);
			WorldMarchItemUI item = row.GetComponent<WorldMarchItemUI>();
			item.Btn1.AddComponent<BoxCollider>();
			item.Btn1.AddComponent<UIButtonMessage>();
			Build.Pressed(item.Btn2, row, "OnTroops");
			Build.Pressed(item.Btn3, row, "OnGoto");
			Build.Pressed(item.Btn4, row, "OnSpeedUp");
			return row;
		}

		// The radar's screen (the radar's building, CityBuildingMgr): its two tabs (Buttons: the watch list, the upgrade)
		// and the list's grid, a table in a scroll view in the list's layer.
		private static GameObject BuildWatchTowerMain()
		{
			GameObject root = Build.Form(WatchTowerMain);
			WatchTowerMain ui = root.GetComponent<WatchTowerMain>();
			GameObject tabs = Build.Child(root, "Buttons");
			ui.Buttons = new[] { Build.Child<UIRadioButton>(tabs, "IndexBtn"), Build.Child<UIRadioButton>(tabs, "UpdateBtn") };
			Table(ui.layerIndex.gameObject, ui.Grid);
			return Build.Serialized(root);
		}

		// The circle of a tile's buttons (World.AddWorldRseInfoObj): the 32 buttons that InitResInfo shows as the tile's
		// kind wants and whose tweens (ButtonTP) move them out.
		private static GameObject BuildWorldResInfo()
		{
			GameObject root = Build.Form(WorldResInfo);
			WorldResInfo info = root.GetComponent<WorldResInfo>();
			info.ButtonTP = new TweenPosition[32];
			for (int i = 0; i < info.ButtonTP.Length; i++)
			{
				info.ButtonTP[i] = Build.Child<TweenPosition>(info.OutCircle, "Button" + i);
			}
			return root;
		}

		// The relocation's preview (WorldResInfo's relocate button): the city and the four tiles around it drawn on the
		// map (a MeshRenderer each, tinted as the place is free or not).
		private static GameObject BuildWorldteleport()
		{
			GameObject root = Build.Form(Worldteleport);
			Worldteleport teleport = root.GetComponent<Worldteleport>();
			foreach (GameObject tile in new[] { teleport.Left, teleport.Right, teleport.Up, teleport.Down, teleport.MainCity })
			{
				tile.AddComponent<MeshRenderer>();
			}
			return root;
		}

		public const string ShipFactoryList = "Prefabs/Shipyard/ShipFactoryList";

		// A shipyard's screen (ShipFactoryUI, one prefab for each class of ship): its plain form, whose ship panels are the
		// screen's own (ShipFactoryUIMain), the ship's five bars that grow to its values, the table of a locked ship's
		// requirements, its two tabs (Buttons: ships, upgrade), and the ships' table, centred on its
		// rows, in a scroll view.
		private static GameObject BuildShipyardUI(string name)
		{
			GameObject root = Row(name, "ShipFactoryUI");
			ShipFactoryUI ui = root.GetComponent<ShipFactoryUI>();
			Object.DestroyImmediate(ui.ShipUnLockPanel.ShipFactoryUIMain.gameObject);
			Object.DestroyImmediate(ui.ShipLockPanel.ShipFactoryUIMain.gameObject);
			ui.ShipUnLockPanel.ShipFactoryUIMain = ui;
			ui.ShipLockPanel.ShipFactoryUIMain = ui;
			ShipFactoryWarShipUnLock ship = ui.ShipUnLockPanel;
			foreach (UISlider slider in new[] { ship.AtkSlider, ship.DefSlider, ship.HealthSlider, ship.SpeedSlider, ship.LoadSlider })
			{
				slider.gameObject.AddComponent<SliderValueAndAddValue>();
			}
			ui.ShipLockPanel.LockNeedParent.AddComponent<UITable>();
			ui.Buttons = new[] { Tab(root, "ShipBtn"), Tab(root, "UpgradeBtn") };
			Object.DestroyImmediate(ui.uiCenterOnChild.gameObject);
			GameObject view = Build.Child(root, "WarShipListView");
			view.AddComponent<UIPanel>();
			view.AddComponent<UIScrollView>().movement = UIScrollView.Movement.Horizontal;
			ui.WarShipListParents.transform.SetParent(view.transform, false);
			ui.WarShipListParents.AddComponent<UITable>();
			ui.uiCenterOnChild = ui.WarShipListParents.AddComponent<UICenterOnChild>();
			return root;
		}

		// A tab of a screen: a radio button on its panel, with its label.
		private static UIRadioButton Tab(GameObject parent, string name)
		{
			UIRadioButton tab = Build.Child<UIRadioButton>(parent, name);
			tab.gameObject.AddComponent<UIPanel>();
			Build.Child<UILabel>(tab.gameObject, "Label");
			return tab;
		}

		// A ship's row of a shipyard (ShipFactoryList) with its three weapon slots (Weapons, WarshipWeapon).
		private static GameObject BuildShipFactoryList()
		{
			GameObject root = Build.Form(ShipFactoryList);
			global::ShipFactoryList row = root.GetComponent<global::ShipFactoryList>();
			row.Weapons = new GameObject[3];
			for (int i = 0; i < row.Weapons.Length; i++)
			{
				row.Weapons[i] = Row("Weapon" + i, "WarshipWeapon");
				row.Weapons[i].transform.SetParent(row.AllWeaponsParent.transform, false);
			}
			return root;
		}

		// The academy's screen (StrengthenAcademyUI): its plain form with its three tabs (Buttons: war skills,
		// development skills, upgrade), each skill list's rows under its scroll view.
		private static GameObject BuildLabImprovedUI()
		{
			GameObject root = Row("LabImprovedUI", "StrengthenAcademyUI");
			StrengthenAcademyUI ui = root.GetComponent<StrengthenAcademyUI>();
			ui.Buttons = new[] { Tab(root, "WarSkillBtn").gameObject, Tab(root, "DevelopSkillBtn").gameObject, Tab(root, "UpBtn").gameObject };
			ui.WarSkillParent.transform.SetParent(ui.WarSkillPanel.transform, false);
			ui.DevelopSkillParent.transform.SetParent(ui.DevelopSkillPanel.transform, false);
			return root;
		}

		public const string StrengthenSkillList = "Prefabs/LabImproved/StrengthenSkillList";

		// A skill of the academy's tree (StrengthenSkillList), dragging its list, with the sprites of its four lights.
		private static GameObject BuildStrengthenSkillList()
		{
			GameObject root = Dragged(Build.Form(StrengthenSkillList), false);
			global::StrengthenSkillList skill = root.GetComponent<global::StrengthenSkillList>();
			foreach (GameObject light in new[] { skill.LightTop, skill.LightLeft, skill.LightRight, skill.LightBottom })
			{
				light.AddComponent<UISprite>();
			}
			return root;
		}

		// A skill's research window (StrengthenOneSkill): its plain form with its seven cost rows (Need: the research
		// queue's, three requirements, three resources), saved hidden as the window fills the first hidden one, each with its
		// name, mark, icon and "get more" button (a label, its tap ClickGoTo).
		private static GameObject BuildStrengthenOneSkill()
		{
			GameObject root = Build.Form("StrengthenOneSkill");
			global::StrengthenOneSkill window = root.GetComponent<global::StrengthenOneSkill>();
			window.Need = new LabRequireitem[7];
			for (int i = 0; i < window.Need.Length; i++)
			{
				LabRequireitem row = Build.Hidden(root, "Need" + i).AddComponent<LabRequireitem>();
				row.nameLabel = Build.Child<UILabel>(row.gameObject, "nameLabel");
				row.gouchaSprite = Build.Child<UISprite>(row.gameObject, "gouchaSprite");
				row.logo = Build.Child<UITexture>(row.gameObject, "logo");
				row.getMoreBtn = Build.Child(row.gameObject, "getMoreBtn");
				UIButtonMessage tap = row.getMoreBtn.AddComponent<UIButtonMessage>();
				tap.target = row.gameObject;
				tap.functionName = "ClickGoTo";
				Build.Child<UILabel>(row.getMoreBtn, "Label");
				row.OneSkill = window;
				window.Need[i] = row;
			}
			return root;
		}

		// The aircraft factory's screen (AirPlaneUI): its plain form with its five tabs (Buttons: planes, chips,
		// materials, parts, shop), a panel for each (GameObjs, the shop's the sixth; those of planes, chips and
		// materials are their scroll views), the grids of planes, chips, materials and shop in their scroll views (SVPanel), the two arrows, a bottom bar and its label for the planes,
		// chips, materials and shop, and the four filters (all and the three kinds) with their icons.
		private static GameObject BuildFactoryUI()
		{
			GameObject root = Row("FactoryUI", "AirPlaneUI");
			AirPlaneUI ui = root.GetComponent<AirPlaneUI>();
			ui.Buttons = new GameObject[5];
			for (int i = 0; i < ui.Buttons.Length; i++)
			{
				ui.Buttons[i] = Tab(root, "Button" + i).gameObject;
			}
			ui.GameObjs = new GameObject[6];
			for (int i = 0; i < ui.GameObjs.Length; i++)
			{
				ui.GameObjs[i] = Build.Child(root, "GameObj" + i);
			}
			ui.SVPanel = new UIScrollView[4];
			ui.GameGrids = new GameObject[4];
			for (int i = 0; i < ui.GameGrids.Length; i++)
			{
				ui.SVPanel[i] = i < 3 ? ui.GameObjs[i].AddComponent<UIScrollView>() : Build.Child<UIScrollView>(ui.GameObjs[5], "ShopView");
				ui.GameGrids[i] = Build.Child(ui.SVPanel[i].gameObject, "GameGrid" + i);
				ui.GameGrids[i].AddComponent<UIGrid>();
			}
			ui.Arrrows = new[] { Build.Child(root, "ArrowUp"), Build.Child(root, "ArrowDown") };
			ui.BottomObjs = new GameObject[4];
			ui.UILabObjs = new GameObject[4];
			for (int i = 0; i < ui.BottomObjs.Length; i++)
			{
				ui.BottomObjs[i] = Build.Child(root, "BottomObj" + i);
				ui.UILabObjs[i] = Build.Child(root, "UILabObj" + i);
			}
			ui.GuangLiangObjs = new GameObject[4];
			ui.IconSpr = new UISprite[4];
			ui.biaoqianxzSpr = new UISprite[4];
			for (int i = 0; i < ui.GuangLiangObjs.Length; i++)
			{
				GameObject filter = Build.Child(root, "Filter" + i);
				ui.GuangLiangObjs[i] = Build.Child(filter, "GuangLiang");
				ui.IconSpr[i] = Build.Child<UISprite>(filter, "Icon");
				ui.biaoqianxzSpr[i] = Build.Child<UISprite>(filter, "biaoqianxz");
			}
			return root;
		}

		public const string DockUI = "Prefabs/Dock/DockUI";

		// The timed offer's pay window (Pay_ToPopup; the pop-up pay button of the shop, the offer pages and the full-screen
		// offer): its rewards' table under the scroll view that their rows drag.
		private static GameObject BuildPayPopupPayUI()
		{
			GameObject root = Row("PayPopupPayUI", "Pay_ToPopup");
			Table(root, root.GetComponent<Pay_ToPopup>().ItemParents);
			return root;
		}

		// The full-screen timed offer (FullScreenPop; the city's offer button, FullScreenReward): its rewards' table.
		private static GameObject BuildPayPopupPayUIFullScreen()
		{
			GameObject root = Row("PayPopupPayUIFullScreen", "FullScreenPop");
			root.GetComponent<FullScreenPop>().ItemParents.AddComponent<UITable>();
			return root;
		}

		// A window of the login switch's chain for an unbound account (LoginSwitch, LoginWarning, LoginSignIn, LoginSubmit):
		// its plain form on its panel, with the plain ComponentBase that WorldUIMain takes beside its class (no ComponentBase).
		private static GameObject BuildLoginWindow(string name)
		{
			GameObject root = OnPanel(Build.Form(name));
			root.AddComponent<ComponentBase>();
			return Build.Serialized(root);
		}

		// The dock's screen (DockUI): its plain form with its four tabs (Buttons: fleets, alert, upgrade, repair), the
		// alert's and repair's rows under their scroll views.
		private static GameObject BuildDockUI()
		{
			GameObject root = Build.Form(DockUI);
			global::DockUI ui = root.GetComponent<global::DockUI>();
			ui.Buttons = new GameObject[4];
			for (int i = 0; i < ui.Buttons.Length; i++)
			{
				ui.Buttons[i] = Tab(root, "Button" + i).gameObject;
			}
			ui.AlertParent.transform.SetParent(ui.AlertPanel.transform, false);
			ui.AlertParent.AddComponent<UITable>();
			ui.RepairParent.transform.SetParent(ui.RepairPanel.transform, false);
			ui.RepairParent.AddComponent<UITable>();
			return root;
		}

		public const string DockRepairList = "Prefabs/Dock/DockRepairList";

		// A damaged ship's row of the dock's repair list (DockRepairList): dragging the list, as does its photo.
		private static GameObject BuildDockRepairList()
		{
			GameObject root = Dragged(Build.Form(DockRepairList), false);
			root.GetComponent<global::DockRepairList>().Photo.gameObject.AddComponent<UIDragScrollView>();
			return root;
		}

		public const string BuildingUpItemList = "Prefabs/CityUI/BuildingUpItemList";

		// A building's upgrade tab (BuildingUpItemList, in the dock's, the academy's and the shipyards' screens): its
		// plain form, the requirements and rewards laid out in a table.
		private static GameObject BuildBuildingUpItemList()
		{
			GameObject root = Build.Form(BuildingUpItemList);
			root.GetComponent<global::BuildingUpItemList>().TopRequireGrid.AddComponent<UITable>();
			return root;
		}

		// A building's upgrade list (its title's Upgrade, WorldUIMain.OpenBuildRequireUI): CityBuildingRequirementUIMgr beside
		// the plain ComponentBase that WorldUIMain takes, its grid a table in its scroll view, and the description's
		// background and label.
		private static GameObject BuildBuildingRequirementList()
		{
			GameObject root = OnPanel(Row("BuildingRequirementList", "CityBuildingRequirementUIMgr"));
			root.AddComponent<ComponentBase>();
			CityBuildingRequirementUIMgr list = root.GetComponent<CityBuildingRequirementUIMgr>();
			list.grid.transform.SetParent(list.ScrollView.transform, false);
			list.grid.AddComponent<UITable>();
			list.Des.AddComponent<UISprite>();
			Build.Child<UILabel>(list.Des, "Label");
			return root;
		}

		// A material's row of the factory (AirMaterialList): its plain form dragging the list, and the radio button it takes
		// from itself on Awake (AirPlaneUI.ShowMaterial selects one row), with the sprite that shows it selected.
		private static GameObject BuildAirMaterialList()
		{
			GameObject row = Dragged(Build.Form("Prefabs/Factory/AirMaterialList"), false);
			row.AddComponent<UIRadioButton>().target = Build.Child<UISprite>(row, "Selected");
			return row;
		}

		// A plane's or chip's stars (PlaneStarsManager.AddPlanStars): the object placed under the row (parentObj), the grid
		// of stars, and the star it clones (a sprite, saved inactive).
		private static GameObject BuildAirPlaneStarsPrefab()
		{
			GameObject root = Row("AirPlaneStarsPrefab", "PlaneStarsManager");
			PlaneStarsManager stars = root.GetComponent<PlaneStarsManager>();
			Object.DestroyImmediate(stars.parentObj);
			stars.parentObj = root;
			stars.stars.AddComponent<UISprite>();
			stars.stars.SetActive(false);
			return root;
		}

		// A ship weapon's detail (WarShipWeaponDetail, WarshipWeapon.OnClick; one prefab for a locked and one for an active
		// weapon): its plain form, its requirements and attributes laid out in a table.
		private static GameObject BuildWarShipWeaponDetail(string name)
		{
			GameObject root = Row(name, "WarShipWeaponDetail");
			root.GetComponent<WarShipWeaponDetail>().NeedItemParent.AddComponent<UITable>();
			return root;
		}

		// An attribute row of a weapon's detail (SliderAndValue): its bar that grows to the value, and the description
		// its press shows (CVAttributeDes).
		private static GameObject BuildWarShipWeaponDetailItemNew()
		{
			GameObject root = Row("WarShipWeaponDetailItemNew", "SliderAndValue");
			root.GetComponent<SliderAndValue>().SliderValue.gameObject.AddComponent<SliderValueAndAddValue>();
			root.AddComponent<CVAttributeDes>();
			return Build.Serialized(root);
		}
	
		// The carrier base (CVBaseUI, the base building's panel): its plain form, with its three tabs (base, research,
		// upgrade) radio buttons and the research list's table in its scroll view.
		private static GameObject BuildCVBaseUI()
		{
			GameObject root = Build.Form("Prefabs/Base/CVBaseUI");
			CVBaseUI cvBase = root.GetComponent<CVBaseUI>();
			cvBase.CVBaseBtn.AddComponent<UIRadioButton>();
			cvBase.CVResearchBtn.AddComponent<UIRadioButton>();
			cvBase.CVUpdateBtn.AddComponent<UIRadioButton>();
			GameObject view = Build.Child(root, "ScrollView");
			view.AddComponent<UIScrollView>();
			cvBase.CVResearchListParent.transform.SetParent(view.transform, false);
			cvBase.CVResearchListParent.AddComponent<UITable>();
			return root;
		}
	
		// The speed-up window (QueueTimeSpeedUp): its plain form, with the queue's row (QueueListObj) a QueueTimeList and
		// the item rows' parent in its scroll view.
		private static GameObject BuildQueueTimeSpeedUp()
		{
			GameObject root = Build.Form("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
			QueueTimeSpeedUp speedUp = root.GetComponent<QueueTimeSpeedUp>();
			Object.DestroyImmediate(speedUp.QueueListObj);
			speedUp.QueueListObj = Row("QueueListObj", "QueueTimeList");
			speedUp.QueueListObj.transform.SetParent(root.transform, false);
			GameObject view = Build.Child(root, "ScrollView");
			view.AddComponent<UIScrollView>();
			speedUp.ItemParents.transform.SetParent(view.transform, false);
			speedUp.ItemParents.AddComponent<UITable>();
			return root;
		}
	
		// A skill of the carrier's skill tree (CVSkillPanel): its plain form, with a line and a point to each of the
		// three skills it can follow (TopIconPoints, SkillTopXians).
		private static GameObject BuildCVSkillList()
		{
			GameObject root = Build.Form("Prefabs/Base/CVSkillList");
			CVSkillList skill = root.GetComponent<CVSkillList>();
			skill.TopIconPoints = new UISprite[3];
			skill.SkillTopXians = new UISprite[3];
			for (int i = 0; i < 3; i++)
			{
				skill.TopIconPoints[i] = Build.Child<UISprite>(root, "TopIconPoint" + i);
				skill.SkillTopXians[i] = Build.Child<UISprite>(root, "SkillTopXian" + i);
			}
			return root;
		}
	
		// The carrier's skill tree (CVSkillPanel): its plain form, with the skills' parent in its scroll view.
		private static GameObject BuildCVSkillPanel()
		{
			GameObject root = Build.Form("Prefabs/Base/CVSkillPanel");
			CVSkillPanel panel = root.GetComponent<CVSkillPanel>();
			GameObject view = Build.Child(root, "ScrollView");
			view.AddComponent<UIScrollView>();
			panel.SkillParent.transform.SetParent(view.transform, false);
			return root;
		}

		// A cell of a plane's attack area (AirInfo, CVPlaneDeployList): a sprite its screen colours.
		private static GameObject BuildAttackAreaGrid()
		{
			GameObject root = new GameObject("AttackAreaGrid");
			root.AddComponent<UISprite>();
			return root;
		}

		// A plane's window (AirInfoUI): its plain form, with its three tabs (info, level-up, promotion), each a radio
		// button on its panel with its label, each tab's part on the panel the tab shows (a hidden tab's part gets no
		// updates), and the level-up's three material slots (MaterItem).
		private static GameObject BuildAirInfoUI()
		{
			GameObject root = Build.Form("Prefabs/Factory/AirInfoUI");
			AirInfoUI air = root.GetComponent<AirInfoUI>();
			air.Airinfo.transform.SetParent(air.AirInfoPanel.transform, false);
			air.Airupgrade.transform.SetParent(air.UpgradePanel.transform, false);
			air.Airquality.transform.SetParent(air.QualityPanel.transform, false);
			air.Buttons = new GameObject[3];
			for (int i = 0; i < air.Buttons.Length; i++)
			{
				air.Buttons[i] = Build.Child(root, "Button" + i);
				air.Buttons[i].AddComponent<UIRadioButton>();
				air.Buttons[i].AddComponent<UIPanel>();
				Build.Child<UILabel>(air.Buttons[i], "Label");
			}
			air.Airupgrade.MaterItem = new AirUpgradeMaterItem[3];
			for (int i = 0; i < air.Airupgrade.MaterItem.Length; i++)
			{
				GameObject slot = Row("MaterItem" + i, "AirUpgradeMaterItem");
				slot.transform.SetParent(air.Airupgrade.transform, false);
				air.Airupgrade.MaterItem[i] = slot.GetComponent<AirUpgradeMaterItem>();
			}
			return root;
		}

		// The deploy window of a carrier's plane slot (CVPlaneDeployUI, opened as CVAirDeployPanel): its plain form,
		// with the planes' table in its scroll view.
		private static GameObject BuildCVAirDeployPanel()
		{
			GameObject root = Row("CVAirDeployPanel", "CVPlaneDeployUI");
			CVPlaneDeployUI deploy = root.GetComponent<CVPlaneDeployUI>();
			GameObject view = Build.Child(root, "ScrollView");
			view.AddComponent<UIScrollView>();
			deploy.PlaneParentTable.transform.SetParent(view.transform, false);
			deploy.PlaneParentTable.AddComponent<UITable>();
			return root;
		}
	
		// A building's requirement window (BuildRequirementUI, its path ends in a space): its plain form, with the
		// building's icon holding its art (the file's texture, which Init replaces for the resource buildings) and the
		// tables of its requirement and reward rows.
		private static GameObject BuildBuildingRequirementUI()
		{
			GameObject root = Row("BuildingRequirementUI ", "BuildRequirementUI");
			BuildRequirementUI requirement = root.GetComponent<BuildRequirementUI>();
			requirement.Icon.mainTexture = Resources.Load<Texture2D>("Textures/City/BuildingIcon/Building");
			requirement.TopRequireGrid.AddComponent<UITable>();
			requirement.CenterRewardGrid.AddComponent<UITable>();
			return root;
		}

		// The chat room's creation (ChatCreatRoom): its plain form with the title bar (ChatTitle) it inits.
		private static GameObject BuildChatCreatRoom()
		{
			GameObject root = Build.Form(ChatCreatRoom);
			root.GetComponent<ChatCreatRoom>().chattitle.AddComponent<ChatTitle>();
			return root;
		}

		// The chat room's joining (ChatJoinRoom): its plain form with the title bar (ChatTitle) it inits.
		private static GameObject BuildChatJoinRoom()
		{
			GameObject root = Build.Form("Prefabs/Chat/ChatJoinRoom");
			root.GetComponent<ChatJoinRoom>().chattitle.AddComponent<ChatTitle>();
			return root;
		}

		// A chat room's welcome (ChatEditWelcome): its plain form with the title bar (ChatTitle) it inits.
		private static GameObject BuildChatEditWelcome()
		{
			GameObject root = Build.Form("Prefabs/Chat/ChatEditWelcome");
			root.GetComponent<ChatEditWelcome>().chattitle.AddComponent<ChatTitle>();
			return root;
		}

		// A mail group's list (MailUI): its plain form, the mails' rows a table in a scroll view.
		private static GameObject BuildMailUI()
		{
			GameObject root = Build.Form(MailUI);
			Table(root, root.GetComponent<MailUI>().MailListParents);
			return root;
		}

		// The city's marketplace (building 30's tap, MarketplaceUI.InitMarketplace): its plain form, the members' rows a
		// table in a scroll view, whose panel its title (CommonUITitle) anchors.
		private static GameObject BuildMarketplaceUI()
		{
			GameObject root = Build.Form("Prefabs/DockArti/MarketplaceUI");
			GameObject rows = root.GetComponent<MarketplaceUI>().MarketListParents;
			AllianceTable(rows);
			rows.transform.parent.gameObject.AddComponent<UIPanel>();
			return root;
		}

		// A thread of letters (MailPlayerInboxPlayer): its plain form, the letters' rows a table.
		private static GameObject BuildMailPlayerInboxPlayer()
		{
			GameObject root = Build.Form(MailPlayerInboxPlayer);
			root.GetComponent<MailPlayerInboxPlayer>().PlayerMailTable.AddComponent<UITable>();
			return root;
		}

		// A letter (MailPlayerInbox): its plain form, its part a table in a scroll view, its rewards a table.
		private static GameObject BuildMailPlayerInbox()
		{
			GameObject root = Build.Form(MailPlayerInbox);
			MailPlayerInbox ui = root.GetComponent<MailPlayerInbox>();
			Table(root, ui.ObjTableParent);
			ui.GetTableParent.AddComponent<UITable>();
			return root;
		}

		// A city's window (WorldUIMain.WorldCityInfoLocal): its plain form, the buttons that another's city disables.
		private static GameObject BuildWorldLandCityUIInfo()
		{
			GameObject root = Build.Form("WorldLandCityUIInfo");
			WorldLandCityUIInfo ui = root.GetComponent<WorldLandCityUIInfo>();
			ui.ScoutBtn.AddComponent<UIButton>();
			ui.AttackBtn2.AddComponent<UIButton>();
			ui.RallyBtn.AddComponent<UIButton>();
			return root;
		}

		// The wonder's titles (WorldResInfo.OnWonder): WorldWonder in its plain form, the titles' rows (WorldWonderItem)
		// a table in a scroll view.
		private static GameObject BuildWorldWonderUI()
		{
			GameObject root = Row("WorldWonderUI", "WorldWonder");
			Table(root, root.GetComponent<WorldWonder>().RoleTitleListParents);
			return root;
		}

		// The fleets at the wonder (its marches' reply): its plain form, their rows a table.
		private static GameObject BuildWorldWonderViewArmyUI()
		{
			GameObject root = Build.Form("WorldWonderViewArmyUI");
			root.GetComponent<WorldWonderViewArmyUI>().TabelParent.AddComponent<UITable>();
			return root;
		}

		// A fleet's row at the wonder (WorldWonderViewArmyUI): EmbassyList's form, its send-home button sending the message
		// that InitWorldWonderList names to the row.
		private static GameObject BuildWorldWonderList()
		{
			GameObject root = Row("WorldWonderList", "EmbassyList");
			root.GetComponent<EmbassyList>().SendHomeBtn.AddComponent<UIButtonMessage>().target = root;
			return root;
		}

		// A landmark's rewards (WorldResInfo.OnLittleWonder): its plain form, the two slots of a pair of special rewards.
		private static GameObject BuildMinMiracleReward()
		{
			GameObject root = Build.Form("MinMiracleReward");
			MinMiracleReward ui = root.GetComponent<MinMiracleReward>();
			ui.TwoSpecialArr = new[] { Build.Child(ui.TwoSpecialObj, "Special1"), Build.Child(ui.TwoSpecialObj, "Special2") };
			return root;
		}

		// A row of the landmark's common rewards: its four slots.
		private static GameObject BuildMinMiracleRewardCrossItem()
		{
			GameObject root = Build.Form("MinMiracleRewardCrossItem");
			MinMiracleRewardCrossItem row = root.GetComponent<MinMiracleRewardCrossItem>();
			row.ParentArr = new[] { row.OneParent, row.TwoParent, row.ThreeParent, row.FourParent };
			return root;
		}

		// A battle report (MailInfoWar): its plain form, the report a table in a scroll view, the rewards (a table that
		// takes clicks) and the ships lost tables.
		private static GameObject BuildMailInfoWar()
		{
			GameObject root = Build.Form(MailInfoWar);
			MailInfoWar ui = root.GetComponent<MailInfoWar>();
			Table(root, ui.MailWarParents);
			ui.RewardItemParents.AddComponent<UITable>();
			ui.RewardItemParents.AddComponent<BoxCollider>();
			ui.MyLossParent.AddComponent<UITable>();
			ui.EnemyLossParent.AddComponent<UITable>();
			ui.BottomLossParent.AddComponent<UITable>();
			return root;
		}

		// A scout report (MailInfoSpyOnSuccess): its plain form, the report a table in a scroll view.
		private static GameObject BuildMailInfoSpyOnSuccess()
		{
			GameObject root = Build.Form("MailInfoSpyOnSuccess");
			Table(root, root.GetComponent<MailInfoSpyOnSuccess>().ObjParent);
			return root;
		}

		// A landmark's mail (MailPlayerInboxMinMiracle): its plain form, the mail a table in a scroll view, its lines a table.
		private static GameObject BuildMailPlayerInboxMinMiracle()
		{
			GameObject root = Build.Form("MailPlayerInboxMinMiracle");
			MailPlayerInboxMinMiracle ui = root.GetComponent<MailPlayerInboxMinMiracle>();
			Table(root, ui.ObjTableParent);
			ui.LabelTableParent.AddComponent<UITable>();
			return root;
		}

		// An occupation's report (MailInfoOccupySuccess): its plain form, the fleets a table.
		private static GameObject BuildMailInfoOccupySuccess()
		{
			GameObject root = Build.Form("MailInfoOccupySuccess");
			root.GetComponent<MailInfoOccupySuccess>().TroopsListParents.AddComponent<UITable>();
			return root;
		}

		// Another player's profile (RoleOtherAttrbute): its plain form, the statistics' rows a table in a scroll view.
		private static GameObject BuildRoleOtherAttrbute()
		{
			GameObject root = Build.Form(RoleOtherAttrbute);
			Table(root, root.GetComponent<RoleOtherAttrbute>().RoleOtherStatsParents);
			return root;
		}

		// The titles to grant (RoleTitlePanel): its plain form, the titles' rows a table in a scroll view.
		private static GameObject BuildRoleTitlePanel()
		{
			GameObject root = Build.Form(RoleTitlePanel);
			Table(root, root.GetComponent<RoleTitlePanel>().RoleTitleListParents);
			return root;
		}

		// The wonder's titles (MiracleNameUI): its plain form with a place for each official title (Title 101-199) and
		// each prisoner's (above 200).
		private static GameObject BuildMiracleNameUI()
		{
			GameObject root = Build.Form(MiracleNameUI);
			MiracleNameUI ui = root.GetComponent<MiracleNameUI>();
			System.Collections.Generic.List<GameObject> officials = new System.Collections.Generic.List<GameObject>();
			System.Collections.Generic.List<GameObject> prisoners = new System.Collections.Generic.List<GameObject>();
			for (int i = 0; i < ExlDataMgr.Title.GetRowCount(); i++)
			{
				int title = (int)ExlDataMgr.Title.GetRowByIndex(i).GetRowField(ExlField_Title.TitleID);
				if (title > 100 && title < 200)
				{
					officials.Add(Build.Child(root, "Official" + title));
				}
				else if (title > 200)
				{
					prisoners.Add(Build.Child(root, "Prisoner" + title));
				}
			}
			ui.OfficialArrPos = officials.ToArray();
			ui.PrisonerArrPos = prisoners.ToArray();
			return root;
		}
	}
}
