using System.Collections.Generic;
using System.Linq;
using net_pb;
using Xunit;

/// <summary>
/// The alliance screens' requests through GameSendMsg to the GameServer stand-in and back
/// through the dispatcher to the Game events and AllianceMgr/DockMgr state the screens read. The server
/// holds an open alliance ("OPN") and one that takes applications ("CLS"), led by roles it plays; a new
/// alliance gets an application from a new such role.
/// </summary>
public class AllianceJobsTests
{
	// the stand-in's refusal ids (their Cue rows: Assets/Resources/Data/Cue.tsv)
	private const int ErrorNotAllowed = 9001;
	private const int ErrorNameTaken = 9002;
	private const int ErrorNotEnough = 9003;

	private static int _created;

	private static long MyRoleId
	{
		get { return Game.Instance.ClientRoleInfo.role_id; }
	}

	[Fact]
	public void TheRecommendedListLeadsToJoiningAnOpenAlliance()
	{
		LeaveAnyAlliance();
		PBAlliance open = FindInList("OPN");
		// the bar's alliance button opens AllianceJoinUI, which lists the alliances; the open one's row's join button
		AllianceJoinUI screen = JoinUI();
		AllianceJoinList row = null;
		Client.Pump(() => (row = screen.GetComponentsInChildren<AllianceJoinList>().FirstOrDefault(r => r.Id == open.id)) != null);
		PressJoin(row);
		// the role has joined an alliance (role data 101, that AllianceJoinUI and the building read)
		Assert.Equal(1, Game.Instance.RoleData[101]);
		Assert.True(Game.AlliancesMgr.AllianceState);
		Assert.Equal(open.id, Game.AlliancesMgr.AllianceInfo.id);
		Assert.True(Game.AlliancesMgr.isInMyAlliance(MyRoleId));
		// after the info the lists of the alliance: the member list gives the player's rank, the
		// stronghold's list the leader's store that AllianceTowerUI and AllianceMainUI show to help
		Client.Pump(() => Game.AlliancesMgr.SelfRank == 1);
		Client.Pump(() => Game.AlliancesMgr.AllianceResOptInfoList.Exists(st => st.roleId == open.role_id));
		// in an alliance, the bar's alliance button opens the alliance's screen
		Assert.IsType<AllianceMainUI>(Client.PressBar(null));
		WorldUIMain.Instance.CloseAllUIPanel();
	}

	[Fact]
	public void JoiningWhileInAnAllianceOrCreatingATakenOrEmptyNameIsRefused()
	{
		BeLeader();
		PBAlliance open = FindInList("OPN");
		Assert.Equal(ErrorNotAllowed, ItemsJobsTests.Refusal(() => GameSendMsg.C2SAllianceJoin(open.id)));
		LeaveAnyAlliance();
		Assert.Equal(ErrorNameTaken, ItemsJobsTests.Refusal(() => GameSendMsg.C2SCreatAlliance(open.name, "DUP", "1")));
		// no name is not a taken name: "Enter an alliance name or tag."
		Assert.Equal(-120000, ItemsJobsTests.Refusal(() => GameSendMsg.C2SCreatAlliance("", "NON", "1")));
		Assert.False(Game.AlliancesMgr.AllianceState);
	}

	[Fact]
	public void CreatingAnAllianceMakesThePlayerItsLeader()
	{
		LeaveAnyAlliance();
		string name = "Test Fleet " + (++_created);
		// AllianceJoinUI's create button, with the name and tag typed in
		AllianceJoinUI screen = JoinUI();
		screen.ChooseName.value = name;
		screen.AllianceTag.value = "T" + _created;
		bool created = false;
		Game.OnS2CAllianceJoinOrCreate onCreate = () => created = true;
		Game.Instance.AllianceJoinOrCreate += onCreate;
		try
		{
			screen.SendMessage("ClickCreateAlliance");
			Client.Pump(() => created);
		}
		finally
		{
			Game.Instance.AllianceJoinOrCreate -= onCreate;
		}
		Assert.True(Game.AlliancesMgr.AllianceState);
		Assert.Equal(name, Game.AlliancesMgr.AllianceInfo.name);
		Assert.Equal(MyRoleId, Game.AlliancesMgr.AllianceInfo.role_id);
		Assert.Equal(5, Game.AlliancesMgr.GetRankByRoleID(MyRoleId));
	}

	[Fact]
	public void AnAllianceThatTakesApplicationsOnlyRecordsTheApplication()
	{
		LeaveAnyAlliance();
		PBAlliance closed = FindInList("CLS");
		long applied = 0;
		List<PBAlliance> myApplications = null;
		Game.OnAllianceApplySuccess onApply = id => applied = id;
		Game.OnAllianceGetMyApplyResp onList = list => myApplications = list;
		Game.Instance.AllianceApplySuccess += onApply;
		Game.Instance.AllianceGetMyApplyResp += onList;
		try
		{
			GameSendMsg.C2SAllianceJoin(closed.id);
			Client.Pump(() => applied != 0);
			GameSendMsg.AllianceGetMyApplyList();
			Client.Pump(() => myApplications != null);
		}
		finally
		{
			Game.Instance.AllianceApplySuccess -= onApply;
			Game.Instance.AllianceGetMyApplyResp -= onList;
		}
		Assert.Equal(closed.id, applied);
		Assert.False(Game.AlliancesMgr.AllianceState);
		Assert.Contains(myApplications, a => a.id == closed.id);
	}

	[Fact]
	public void TheInvitationsTabListsTheInvitationAndAcceptingItJoins()
	{
		LeaveAnyAlliance();
		// AllianceJoinUI's invitations tab lists the alliance that invited the new role; its row's accept button
		AllianceJoinUI screen = JoinUI();
		screen.SendMessage("ClickInvitesBtn");
		AllianceJoinList row = null;
		Client.Pump(() => (row = screen.InviteParents.GetComponentsInChildren<AllianceJoinList>().FirstOrDefault()) != null);
		Assert.StartsWith("(CLS)", row.Name.text);
		try
		{
			PressJoin(row);
		}
		finally
		{
			WorldUIMain.Instance.CloseAllUIPanel();
		}
		Assert.Equal(row.Id, Game.AlliancesMgr.AllianceInfo.id);
		Assert.True(Game.AlliancesMgr.isInMyAlliance(MyRoleId));
	}

	/// <summary>An alliance row's join (or accept) button, until the role has joined.</summary>
	private static void PressJoin(AllianceJoinList row)
	{
		bool joined = false;
		Game.OnS2CAllianceJoinOrCreate onJoin = () => joined = true;
		Game.Instance.AllianceJoinOrCreate += onJoin;
		try
		{
			row.SendMessage("ClickJoinBtn");
			Client.Pump(() => joined);
		}
		finally
		{
			Game.Instance.AllianceJoinOrCreate -= onJoin;
		}
	}

	[Fact]
	public void PromotingDemotingRemovingAndMakingLeaderDoWhatTheirRowsSay()
	{
		PBPlayerInfo member = NewAllianceWithMember();
		List<S2CAllianceRankChange> changes = null;
		Game.OnAllianceChangeRank onRank = list => changes = list;
		Game.Instance.AllianceChangeRank += onRank;
		try
		{
			// promote, then demote, each from its own list
			ManageRow("ClickUpRoleRank").SendMessage("ClickChangeBtn");
			Client.Pump(() => changes != null);
			Assert.Equal(member.role_id, changes[0].role_id);
			Assert.Equal(2, Game.AlliancesMgr.GetRankByRoleID(member.role_id));
			changes = null;
			ManageRow("ClickDownRoleRank").SendMessage("ClickChangeBtn");
			Client.Pump(() => changes != null);
			Assert.Equal(1, Game.AlliancesMgr.GetRankByRoleID(member.role_id));
		}
		finally
		{
			Game.Instance.AllianceChangeRank -= onRank;
		}
		// the remove row, confirmed, expels the member, whose row leaves the list
		AllianceManageMemberList row = ManageRow("ClickDeleteRole");
		row.SendMessage("ClickChangeBtn");
		LoginTests.MessageBox(string.Format(ExlDataMgr.GetText(31), member.role_name)).m_OkBtn.SendMessage("OnClick");
		Client.Pump(() => row == null);
		Assert.False(Game.AlliancesMgr.isInMyAlliance(member.role_id));
		WorldUIMain.Instance.CloseAllUIPanel();
		// a new member: the make-leader row hands it the alliance, but a king's (as the wonder's test leaves the player)
		// it keeps, which the row's box says
		member = NewAllianceWithMember();
		bool handed = false;
		Game.OnAllianceChangeLeaderSuccess onLeader = () => handed = true;
		Game.Instance.AllianceChangeLeaderSuccess += onLeader;
		try
		{
			ManageRow("ClickTransterLeader").SendMessage("ClickChangeBtn");
			if (Game.Instance.ClientRoleInfo.title == (int)ProWorldTitle.KING)
			{
				LoginTests.MessageBox(ExlDataMgr.GetText(185)).m_OkBtn.SendMessage("OnClick");
				Client.Pump(() => LoginTests.MessageBox() == null);
				return;
			}
			Client.Pump(() => handed);
		}
		finally
		{
			Game.Instance.AllianceChangeLeaderSuccess -= onLeader;
			WorldUIMain.Instance.CloseAllUIPanel();
		}
		Assert.Equal(member.role_id, Game.AlliancesMgr.AllianceInfo.role_id);
	}

	/// <summary>
	/// AllianceMainUI's manage button, one of AllianceLimit's buttons, then the one row (the member's) of the
	/// AllianceManageMember list it opens.
	/// </summary>
	private static AllianceManageMemberList ManageRow(string button)
	{
		WorldUIMain.Instance.CloseAllUIPanel();
		FromMainUI<AllianceLimit>("ClickAllianceManage").SendMessage(button);
		return Assert.Single(UnityEngine.Object.FindObjectOfType<AllianceManageMember>().ManageParents.GetComponentsInChildren<AllianceManageMemberList>());
	}

	[Fact]
	public void DemotingAMemberBelowTheLowestRankIsRefused()
	{
		PBPlayerInfo member = NewAllianceWithMember();
		Assert.Equal(ErrorNotAllowed, ItemsJobsTests.Refusal(() => GameSendMsg.C2SAllianceOperate(5, member.role_id, string.Empty, string.Empty, null, string.Empty, null)));
		Assert.Equal(1, Game.AlliancesMgr.GetRankByRoleID(member.role_id));
	}

	[Fact]
	public void TheSummaryStatsShowWhatTheMembersFought()
	{
		NewAllianceWithMember();
		Dictionary<string, long> before = SummaryStats();
		// a pirate raid on the city, which it holds with the member's fleet stationed there: the
		// statistics screen's rows (Stats rows of Show_Alliance 1) add the player's and the member's, a battle
		// won each (row 1) and the ships each lost (row 4)
		PBPoint home = Game.Instance.ClientRoleInfo.point;
		S2CTeam defence = FightReport(0, () => GameSendMsg.C2SPointAndType(home.x + 3, home.y + 3, home.x, home.y, (int)(Game.GetServerTimeSeconds() / 1000), 1, 0, 1)).defenser;
		Dictionary<string, long> after = SummaryStats();
		Assert.Equal(before["AllianceStats001"] + 2, after["AllianceStats001"]);
		Assert.Equal(before["AllianceStats004"] + defence.leader.lost.Sum(l => l.value) + Assert.Single(defence.helper).lost.Sum(l => l.value), after["AllianceStats004"]);
		Assert.Equal(35, Game.AlliancesMgr.AllianceSummaryStats.Count);
		// the rank rows (Stats rows of Alliance_Rank 1: battles won, power destroyed) show the alliance's place in
		// the alliances' ranking of that statistic
		bool detail = false;
		Game.OnS2CRankingDetailDel onDetail = () => detail = true;
		Game.Instance.OnS2CRankingDetailEvt += onDetail;
		try
		{
			foreach ((string row, int stat) in new[] { ("AllianceStats101", 1), ("AllianceStats102", 9) })
			{
				detail = false;
				GameSendMsg.C2SSendRankingDetail(2, stat);
				Client.Pump(() => detail);
				Assert.Equal(Game.RankingMgr.rankDetail.myRanking, after[row]);
			}
		}
		finally
		{
			Game.Instance.OnS2CRankingDetailEvt -= onDetail;
		}
	}

	/// <summary>The statistics screen's (AllianceMainUI's summary button) statistic rows, by name.</summary>
	private static Dictionary<string, long> SummaryStats()
	{
		bool got = false;
		Game.OnAllianceStatInfo onStats = () => got = true;
		Game.Instance.AllianceStatInfo += onStats;
		try
		{
			AllianceSummaryStats screen = FromMainUI<AllianceSummaryStats>("ClickSummaryState");
			Client.Pump(() => got);
			return screen.UIGrideObj.GetComponentsInChildren<RoleAttrbuteList>().Where(r => r.name.StartsWith("AllianceStats")).ToDictionary(r => r.name, r => long.Parse(r.AttrbuteNum.text.Replace(",", "")));
		}
		finally
		{
			Game.Instance.AllianceStatInfo -= onStats;
			WorldUIMain.Instance.CloseAllUIPanel();
		}
	}

	[Fact]
	public void AcceptingAnApplicantMakesItAMember()
	{
		LeaveAnyAlliance();
		CreateAlliance("Test Fleet " + (++_created));
		// AllianceMainUI's applicants button: AllianceManageApplicants asks for the applications and lists them
		bool listed = false;
		Game.OnAllianceApplyListResp onList = () => listed = true;
		Game.Instance.AllianceApplyListResp += onList;
		AllianceManageApplicants screen = FromMainUI<AllianceManageApplicants>("ClickApplicantBtn");
		AllianceManageInvitesList row = null;
		Client.Pump(() => listed && (row = screen.GetComponentsInChildren<AllianceManageInvitesList>().FirstOrDefault()) != null);
		Game.Instance.AllianceApplyListResp -= onList;
		PBPlayerInfo applicant = Game.AlliancesMgr.ApplicantsInvites.Find(a => a.role_id == row.RoleId);
		S2CAllianceOperate reply = null;
		bool memberChanged = false;
		Game.OnAllianceOptResp onOpt = r => reply = r;
		Game.OnAllianceChangeMember onMember = () => memberChanged = true;
		Game.Instance.AllianceOptResp += onOpt;
		Game.Instance.AllianceChangeMember += onMember;
		try
		{
			// the row's OK button
			row.SendMessage("ClickOkBtn");
			Client.Pump(() => reply != null && memberChanged);
		}
		finally
		{
			Game.Instance.AllianceOptResp -= onOpt;
			Game.Instance.AllianceChangeMember -= onMember;
		}
		Assert.Equal(3, reply.opt_type);
		Assert.Equal(applicant.role_id, reply.be_opt_role_id);
		Assert.True(Game.AlliancesMgr.isInMyAlliance(applicant.role_id));
		// its application is gone: accepting it again is refused
		Assert.Equal(ErrorNotAllowed, ItemsJobsTests.Refusal(() => GameSendMsg.C2SAllianceOperate(3, applicant.role_id, "1", string.Empty, null, applicant.role_name, null)));
	}

	[Fact]
	public void TheRecruitmentSwitchTurnsOpenRecruitmentOff()
	{
		LeaveAnyAlliance();
		CreateAlliance("Test Fleet " + (++_created));
		int before = Game.AlliancesMgr.AllianceInfo.recruit_state;
		bool changed = false;
		Game.OnAllianceChangeRecruitSuccess onRecruit = () => changed = true;
		Game.Instance.AllianceChangeRecruitSuccess += onRecruit;
		try
		{
			FromMainUI<AllianceManageApplicants>("ClickApplicantBtn").OnClickChangeRecruitment();
			Client.Pump(() => changed);
		}
		finally
		{
			Game.Instance.AllianceChangeRecruitSuccess -= onRecruit;
		}
		Assert.Equal(1, before);
		Assert.Equal(0, Game.AlliancesMgr.AllianceInfo.recruit_state);
	}

	[Fact]
	public void TheBlockManagersRowsBlockAndUnblockAPlayerAndAnAlliance()
	{
		BeLeader();
		// AllianceLimit's block list button (AllianceBlackManage asks for the blocked players), then its player search:
		// the found row's button blocks the player, whom the blocked players' tab then lists, and whose row there unblocks him
		FromMainUI<AllianceLimit>("ClickAllianceManage").SendMessage("ClickBlackManage");
		Client.Pump(() => UnityEngine.Object.FindObjectOfType<AllianceBlackManage>() != null);
		AllianceBlackManage screen = UnityEngine.Object.FindObjectOfType<AllianceBlackManage>();
		System.Func<AllianceManageInvitesList> player = () => screen.BlackPlayerParents.GetComponentsInChildren<AllianceManageInvitesList>().FirstOrDefault(r => r.RoleName.text.EndsWith(GameServerStandIn.ServerWorld.PartnerName));
		screen.PlayerInput.value = GameServerStandIn.ServerWorld.PartnerName;
		screen.SendMessage("ClickFindPlayerBtn");
		Client.Pump(() => player() != null);
		player().SendMessage("ClickOkBtn");
		Client.Pump(() => !player().OkBtn.isEnabled);
		screen.SendMessage("ClickBlackPlayer");
		Client.Pump(() => player() != null && player().InvitesType == (int)AlliancBlocktType.BLOCK);
		player().SendMessage("ClickOkBtn");
		Client.Pump(() => player() == null);
		// the same with its alliances' tab (the blocked alliances) and its alliance search
		screen.SendMessage("ClickBlackAlliance");
		Client.Settle();
		System.Func<AllianceJoinList> alliance = () => screen.BlackAllianceParents.GetComponentsInChildren<AllianceJoinList>().FirstOrDefault(r => r.Name.text.StartsWith("(OPN)"));
		screen.AllianceInput.value = "OPN";
		screen.SendMessage("ClickFindAllianceBtn");
		Client.Pump(() => alliance() != null);
		alliance().SendMessage("ClickJoinBtn");
		Client.Pump(() => !alliance().JoinBtn.isEnabled);
		screen.SendMessage("ClickBlackAlliance");
		Client.Pump(() => alliance() != null && alliance().AllianListType == (int)AlliancBlocktType.BLOCK);
		alliance().SendMessage("ClickJoinBtn");
		Client.Pump(() => alliance() == null);
		WorldUIMain.Instance.CloseAllUIPanel();
	}

	[Fact]
	public void TheSendInvitesTabFindsAPlayerAndInvitesIt()
	{
		LeaveAnyAlliance();
		CreateAlliance("Test Fleet " + (++_created));
		// the applicants screen's invite button, then AllianceManageInvite's send tab (its tip is text 3802)
		FromMainUI<AllianceManageApplicants>("ClickApplicantBtn").OnClickInvite();
		AllianceManageInvite screen = UnityEngine.Object.FindObjectOfType<AllianceManageInvite>();
		screen.SendMessage("ClickSendInvitesBtn");
		Assert.Equal(string.Format(ExlDataMgr.GetText(3802), string.Empty), screen.TipLab.text);
		S2CAllianceOperate reply = null;
		Game.OnAllianceOptResp onOpt = r => reply = r;
		Game.Instance.AllianceOptResp += onOpt;
		try
		{
			// the search box and button, then the found row's invite button
			screen.SendInvitesInput.value = GameServerStandIn.ServerWorld.PartnerName;
			screen.SendMessage("ClickCancelPlayerBtn");
			AllianceManageInvitesList row = null;
			Client.Pump(() => (row = screen.SendInvitesParents.GetComponentsInChildren<AllianceManageInvitesList>().FirstOrDefault()) != null);
			row.SendMessage("OnClickInviteBtn");
			Client.Pump(() => reply != null);
			Assert.Equal(2, reply.opt_type);
			Assert.Equal(row.RoleId, reply.be_opt_role_id);
		}
		finally
		{
			Game.Instance.AllianceOptResp -= onOpt;
			WorldUIMain.Instance.CloseWindowsBase(null);
		}
	}

	[Fact]
	public void RenamingTheAllianceChangesItsNameAndTag()
	{
		BeLeader();
		string name = "Renamed Fleet " + (++_created);
		// AllianceChangeName offers AllianceLimit row 9's item in ItemSingle: one owned is taken, or else its Cost in gold
		int item = int.Parse(ExlField_AllianceLimit.GetAllianceLimitArg1(9));
		int owned = Game.ItemsMgr.ItemOwnCount(item);
		long gold = Game.Instance.ClientRoleInfo.gold;
		bool renamed = false;
		Game.OnAllianceChangeNameSuccess onName = () => renamed = true;
		Game.Instance.AllianceChangeNameSuccess += onName;
		// AllianceLimit's rename button, AllianceChangeName's button, then ItemSingle's use button
		FromMainUI<AllianceLimit>("ClickAllianceManage").SendMessage("ClickChangeNameBtn");
		AllianceChangeName screen = UnityEngine.Object.FindObjectOfType<AllianceChangeName>();
		screen.ChangeName.value = name;
		screen.ChangeTag.value = "RNM";
		screen.SendMessage("ClickChangeNameBtn");
		try
		{
			UnityEngine.Object.FindObjectOfType<ItemSingle>().SendMessage("ClickUseItem");
			Client.Pump(() => renamed);
		}
		finally
		{
			Game.Instance.AllianceChangeNameSuccess -= onName;
		}
		Assert.Equal(name, Game.AlliancesMgr.AllianceInfo.name);
		Assert.Equal("RNM", Game.AlliancesMgr.AllianceInfo.tag);
		Client.Settle();
		Assert.Equal(owned > 0 ? gold : gold - ExlField_Item.GetItemCost(item), Game.Instance.ClientRoleInfo.gold);
		Assert.Equal(System.Math.Max(owned - 1, 0), Game.ItemsMgr.ItemOwnCount(item));
	}

	[Fact]
	public void ChangingTheColourTakesItsGoldAndAnUnknownColourIsRefused()
	{
		BeLeader();
		// AllianceChangeColor: a colour of the AllianceColor table, for AllianceLimit row 110's gold
		int price = int.Parse(ExlField_AllianceLimit.GetAllianceLimitArg1((int)OptType.ALLIANCE_OPT_MODIFY_COLOR));
		int color = Game.AlliancesMgr.AllianceInfo.color == 3 ? 4 : 3;
		Assert.NotNull(ExlDataMgr.AllianceColor.GetRowById(color));
		long gold = Game.Instance.ClientRoleInfo.gold;
		bool changed = false;
		Game.OnAllianceChangeColor onColor = () => changed = true;
		Game.Instance.AllianceChangeColor += onColor;
		try
		{
			// AllianceLimit's colour button, the colour's swatch (its label: "R,G,B,ColorID"), then AllianceChangeColor's button
			FromMainUI<AllianceLimit>("ClickAllianceManage").SendMessage("ClickChangeColor");
			Client.Pump(() => UnityEngine.Object.FindObjectsOfType<AllianceSelectIconSingle>().Any(s => s.Name.text.EndsWith("," + color)));
			AllianceChangeColor screen = UnityEngine.Object.FindObjectOfType<AllianceChangeColor>();
			screen.SendMessage("ClickSelectIcon", screen.GetComponentsInChildren<AllianceSelectIconSingle>().Select(s => s.Name.text).Single(n => n.EndsWith("," + color)));
			screen.SendMessage("ClickChangeColorBtn");
			Client.Pump(() => changed);
			Client.Settle();
		}
		finally
		{
			Game.Instance.AllianceChangeColor -= onColor;
		}
		Assert.Equal(color, Game.AlliancesMgr.AllianceInfo.color);
		Assert.Equal(gold - price, Game.Instance.ClientRoleInfo.gold);
		Assert.Equal(ErrorNotAllowed, ItemsJobsTests.Refusal(() => GameSendMsg.C2SAllianceOperate((int)OptType.ALLIANCE_OPT_MODIFY_COLOR, 0, "99", string.Empty, null, string.Empty, null)));
		Assert.Equal(color, Game.AlliancesMgr.AllianceInfo.color);
	}

	[Fact]
	public void DisbandingTheAllianceLeavesThePlayerWithoutOne()
	{
		LeaveAnyAlliance();
		CreateAlliance("Test Fleet " + (++_created));
		// AllianceLimit's disband button, then the buttons of the two confirmations (as their UIButtonMessage name them)
		FromMainUI<AllianceLimit>("ClickAllianceManage").SendMessage("ClickDismissBtn");
		AllianceLeaveOrDismissB first = UnityEngine.Object.FindObjectOfType<AllianceLeaveOrDismissB>();
		first.SendMessage(first.BtnMess.functionName);
		AllianceLeaveOrDismissS second = UnityEngine.Object.FindObjectOfType<AllianceLeaveOrDismissS>();
		second.SendMessage(second.OkBtn.functionName);
		bool disbanded = false;
		Game.OnAllianceDisMiss onDismiss = () => disbanded = true;
		Game.Instance.AllianceDisMiss += onDismiss;
		try
		{
			second.SendMessage(second.OkBtn.functionName);
			Client.Pump(() => disbanded);
		}
		finally
		{
			Game.Instance.AllianceDisMiss -= onDismiss;
		}
		Assert.False(Game.AlliancesMgr.AllianceState);
		Assert.Equal(0, Game.AlliancesMgr.AllianceInfo.id);
	}

	[Fact]
	public void AMemberLeavingIsNoLongerInTheAlliance()
	{
		LeaveAnyAlliance();
		long open = FindInList("OPN").id;
		bool joined = false;
		Game.OnS2CAllianceJoinOrCreate onJoin = () => joined = true;
		Game.Instance.AllianceJoinOrCreate += onJoin;
		try
		{
			GameSendMsg.C2SAllianceJoin(open);
			Client.Pump(() => joined);
		}
		finally
		{
			Game.Instance.AllianceJoinOrCreate -= onJoin;
		}
		Leave();
		Assert.False(Game.AlliancesMgr.AllianceState);
		Assert.Equal(0, Game.AlliancesMgr.SelfRank);
		// the alliance goes on without the player
		Assert.Equal(open, FindInList("OPN").id);
	}

	[Fact]
	public void OpeningAGiftRaisesTheGiftExperience()
	{
		LeaveAnyAlliance();
		CreateAlliance("Test Fleet " + (++_created));
		PBAllianceGift gift = Game.AlliancesMgr.AllianceInfo.gifts.Find(g => g.state == 0);
		long expBefore = Game.AlliancesMgr.AllianceInfo.gift_exp;
		int items = Game.ItemsMgr.ItemOwnCount(gift.got_item_id);
		S2CAllianceOperate reply = null;
		Game.OnAllianceOptResp onOpt = r => reply = r;
		Game.Instance.AllianceOptResp += onOpt;
		AllianceGifts screen;
		try
		{
			// AllianceMainUI's gifts button, then the gift's row's open button
			screen = FromMainUI<AllianceGifts>("ClickAGiftBtn");
			screen.GetComponentInChildren<AllianceGiftsList>().SendMessage("ClickStateBtn");
			Client.Pump(() => reply != null);
		}
		finally
		{
			Game.Instance.AllianceOptResp -= onOpt;
		}
		// the opened gift's row names the item it gave, and the count, which the bag has got
		Assert.NotNull(ExlDataMgr.Item.GetRowById(gift.got_item_id));
		Assert.Contains(screen.GetComponentsInChildren<AllianceGiftsList>(), r => r.ItemNameExp.text.StartsWith(ExlField_Item.GetItemName(gift.got_item_id, 0) + "[-][9bff7c]*" + gift.num + "[-]"));
		Client.Pump(() => Game.ItemsMgr.ItemOwnCount(gift.got_item_id) == items + gift.num);
		Assert.Equal(120, reply.opt_type);
		Assert.Equal("1", reply.extend);
		Assert.Equal(gift.index, reply.be_opt_role_id);
		Assert.True(Game.AlliancesMgr.AllianceInfo.gift_exp > expBefore);
		Assert.Equal(ErrorNotAllowed, ItemsJobsTests.Refusal(() => GameSendMsg.C2SAllianceOperate(120, gift.index, "1", "", null, gift.type.ToString())));
	}

	[Fact]
	public void APostedCommentComesBackForTheBoard()
	{
		BeLeader();
		PBAllianceComment posted = null;
		Game.OnAlliancePostCommentSuccess onPost = c => posted = c;
		Game.Instance.AlliancePostCommentSuccess += onPost;
		// AllianceMainUI's comments button opens the board, its button the input screen, whose button posts
		AllianceLeaveMessage board = FromMainUI<AllianceLeaveMessage>("ClickComments");
		board.SendMessage("ClickInputLeaveMessage");
		Client.Pump(() => UnityEngine.Object.FindObjectOfType<AllianceLeaveMessageInput>() != null);
		AllianceLeaveMessageInput input = UnityEngine.Object.FindObjectOfType<AllianceLeaveMessageInput>();
		input.LeaveMessageInput.value = "Fair winds";
		try
		{
			input.SendMessage("ClickMessageBtnBtn");
			Client.Pump(() => posted != null);
		}
		finally
		{
			Game.Instance.AlliancePostCommentSuccess -= onPost;
		}
		Assert.Equal("Fair winds", posted.message);
		// the board under the input, shown again as the input closes, lists it
		Client.Pump(() => board.gameObject.activeInHierarchy && board.GetComponentsInChildren<AllianceLeaveMessageList>().Any(r => r.LeaveMessageDesc.text == "Fair winds"));
		// the board opened again lists it
		board = FromMainUI<AllianceLeaveMessage>("ClickComments");
		Client.Pump(() => board.GetComponentsInChildren<AllianceLeaveMessageList>().Any(r => r.LeaveMessageDesc.text == "Fair winds"));
		Assert.Equal(Game.Instance.ClientRoleInfo.city_name, posted.save_role_name);
		Assert.Equal(ErrorNotAllowed, ItemsJobsTests.Refusal(() => GameSendMsg.AlliancePostComment("" + Game.AlliancesMgr.AllianceInfo.id, string.Empty)));
	}

	[Fact]
	public void TheEventLogShowsTheMembersJoining()
	{
		BeLeader();
		List<PBAllianceEvent> events = null;
		Game.OnAllianceEvent onEvents = list => events = list;
		Game.Instance.OnGetAllianceEvent += onEvents;
		try
		{
			GameSendMsg.AllianceGetEvent(0);
			Client.Pump(() => events != null);
		}
		finally
		{
			Game.Instance.OnGetAllianceEvent -= onEvents;
		}
		PBAllianceEvent joined = events.Find(e => e.@params.Contains(Game.Instance.ClientRoleInfo.city_name));
		// AllianceEventMsgList's line: the event's AllianceInfo text with its parameters
		Assert.Equal(Game.Instance.ClientRoleInfo.city_name + " joined the alliance.", string.Format(ExlField_AllianceInfo.GetText(joined.event_id), joined.@params[0]));
	}

	[Fact]
	public void TheStoreSellsAnItemForLoyalty()
	{
		HelpAStore(NewAllianceWithMember());
		// the store's items (OldUI: IFAllianceSell 1, and 4 for rank 4 and up) for their CostAlliance at the leader's
		// discount (ItemInfoItem.GetDiscount), as its tiles show them; an item it does not list is refused
		AllianceStore store = FromMainUI<AllianceStore>("ClickAllianceStore");
		foreach (int item in new[] { 20001, 20102 })
		{
			ItemInfoItem tile = System.Array.Find(store.GetComponentsInChildren<ItemInfoItem>(), t => t.ItemId == item);
			int price = int.Parse(tile.CostAlliance.text);
			Assert.True(price < (int)ExlDataMgr.Item.GetField(item, ExlField_Item.CostAlliance));
			long loyalty = Game.Instance.ClientRoleInfo.loyalty;
			int bought = 0;
			Game.OnS2CAllianceStoreItemBuy onBuy = id => bought = id;
			Game.Instance.AllianceStoreItemBuy += onBuy;
			try
			{
				tile.ClickAllianceBtn();
				Client.Pump(() => bought != 0);
			}
			finally
			{
				Game.Instance.AllianceStoreItemBuy -= onBuy;
			}
			Assert.Equal(item, bought);
			Assert.Equal(loyalty - price, Game.Instance.ClientRoleInfo.loyalty);
			Assert.Contains(Game.ItemsMgr.ItemAllList, i => i.item_id == item);
		}
		Assert.Equal(9009, ItemsJobsTests.Refusal(() => GameSendMsg.C2SAllianceBuyItem(30101)));
	}

	/// <summary>
	/// AllianceJoinUI as the bottom bar's alliance button (AllianceClickUI) opens it for a player in no alliance, with
	/// the join tip on it, which its button closes.
	/// </summary>
	private static AllianceJoinUI JoinUI()
	{
		AllianceJoinUI screen = (AllianceJoinUI)Client.PressBar(null);
		Assert.Equal(ExlDataMgr.GetText(1072), AllianceJoinTipUI.Instance.JoinBtnLabel.text);
		AllianceJoinTipUI.Instance.OnClickJoinBtn();
		return screen;
	}

	/// <summary>The screen that AllianceMainUI's button opens, the main screen that the bar's alliance button opens.</summary>
	private static T FromMainUI<T>(string button) where T : UnityEngine.Component
	{
		AllianceMainUI main = (AllianceMainUI)Client.PressBar(null);
		Client.Opened();
		main.SendMessage(button);
		Client.Pump(() => UnityEngine.Object.FindObjectOfType<T>() != null);
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	[Fact]
	public void HelpingAnAllysStrongholdStoreCountsTheHelp()
	{
		NewAllianceWithStronghold();
		Client.Pump(() => Game.AlliancesMgr.AllianceResOptInfoList.Exists(s => s.roleId != MyRoleId));
		long loyalty = Game.Instance.ClientRoleInfo.loyalty;
		// AllianceMainUI's stronghold button, AllianceTowerUI's stores tab, then the ally's store's help button
		AllianceTowerUI tower = FromMainUI<AllianceTowerUI>("ClickAllianceTower");
		tower.OnClickResOptBtn();
		AllianceTowerResOptList row = tower.GetComponentInChildren<AllianceTowerResOptList>();
		List<PBIntLongKeyValue> helps = null;
		Game.OnAllianceTowerResHelp onHelp = list => helps = list;
		Game.Instance.AllianceTowerResHelpEvent += onHelp;
		try
		{
			row.SendMessage("ClickHelpBtn");
			Client.Pump(() => helps != null);
		}
		finally
		{
			Game.Instance.AllianceTowerResHelpEvent -= onHelp;
		}
		Client.Settle();
		Assert.Contains(MyRoleId, Game.AlliancesMgr.AllianceResOptInfoList.Find(s => s.marchId == helps[0].key).helpedRoles);
		Assert.True(Game.Instance.ClientRoleInfo.loyalty > loyalty);
	}

	[Fact]
	public void ResourcesSentToTheNewStrongholdAreTakenAndStoredForThePlayer()
	{
		PBPoint tile = NewAllianceWithStronghold();
		// (the oil rigs make a little meanwhile: the amounts below are as sent, plus that)
		long oil = Game.Instance.ClientRoleInfo.oil;
		// more oil than the player has is refused and takes nothing
		Assert.Equal(ErrorNotEnough, ItemsJobsTests.Refusal(() => SendToStronghold(tile, oil + 1000)));
		Assert.InRange(Game.Instance.ClientRoleInfo.oil, oil, oil + 20);

		// AllianceTowerUI's store button, the stronghold within GameConfig 98's range (Arg2), opens AllianceTowerResOpt:
		// a fiftieth of the oil on its slider, its send button a CVPResOptTo march of that to the stronghold
		PBTowerStore stored = null;
		Game.OnAllianceTowerOptInfo onStore = st => stored = st;
		Game.Instance.AllianceTowerResOptEvent += onStore;
		int load = 0;
		try
		{
			FromMainUI<AllianceTowerUI>("ClickAllianceTower").OnClickResSaveOptBtn();
			Client.Settle();
			AllianceTowerResOpt screen = UnityEngine.Object.FindObjectOfType<AllianceTowerResOpt>();
			screen.StoneSlider.value = 0.02f;
			load = (int)(0.02f * Game.LocalResMgr.GetLocalStone());
			screen.SelectStoneSlider();
			CitySceneTests.KeepingTheMap(() =>
			{
				screen.SendMessage("OnClickHelpBtn");
				Client.Pump(() => stored != null);
				if (WorldUIMain.Instance.isInWorld)
				{
					WorldUIMain.Instance.OnSceneChange();
				}
			});
		}
		finally
		{
			Game.Instance.AllianceTowerResOptEvent -= onStore;
		}
		Assert.Equal(MyRoleId, Game.AlliancesMgr.SelfTowerResOptInfo.roleId);
		Assert.Equal(load, Game.AlliancesMgr.SelfTowerResOptInfo.res[0].arg1);
		Assert.InRange(Game.Instance.ClientRoleInfo.oil, oil - load, oil - load + 20);
		// one store a player: a second is refused
		Assert.Equal(ErrorNotAllowed, ItemsJobsTests.Refusal(() => SendToStronghold(tile, 500)));
		Assert.InRange(Game.Instance.ClientRoleInfo.oil, oil - load, oil - load + 20);

		// AllianceTowerUI's withdraw calls the store's march home before its time: the store goes, the
		// march brings the oil back
		Assert.Equal(stored.marchId, StoreEnds(() => GameSendMsg.C2SMarchGoHome(stored.marchId)));
		Assert.Equal(0, Game.AlliancesMgr.SelfTowerResOptInfo.marchId);
		Assert.InRange(Game.Instance.ClientRoleInfo.oil, oil, oil + 20);
	}

	[Fact]
	public void AStoreEndsOnItsOwnAtItsEndTimeAndItsMarchBringsItsResourcesHome()
	{
		PBPoint tile = NewAllianceWithStronghold();
		long oil = Game.Instance.ClientRoleInfo.oil;
		PBTowerStore stored = null;
		Game.OnAllianceTowerOptInfo onStore = st => stored = st;
		Game.Instance.AllianceTowerResOptEvent += onStore;
		System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
		try
		{
			SendToStronghold(tile, 100);
			Client.Pump(() => stored != null);
		}
		finally
		{
			Game.Instance.AllianceTowerResOptEvent -= onStore;
		}
		// kept for its load's time as AllianceTowerResOpt shows it (GameConfig 97: the load over Arg2),
		// running (BuildInit) as AllianceTowerUI counts it down
		Assert.Equal(100 / int.Parse(ExlField_GameConfig.GetArg2(97)), stored.endTime - stored.beginTime);
		Assert.Equal((int)BuildResOptionType.BuildInit, Game.AlliancesMgr.SelfTowerResOptInfo.state);
		Assert.Equal(stored.marchId, StoreEnds(() => { }));
		Assert.True(watch.Elapsed.TotalSeconds >= stored.endTime - stored.beginTime - 1);
		Assert.InRange(Game.Instance.ClientRoleInfo.oil, oil, oil + 20);

		// a store of 1000 oil ends with the alliance the player disbands: its march brings the oil home too
		stored = null;
		Game.Instance.AllianceTowerResOptEvent += onStore;
		try
		{
			SendToStronghold(tile, 1000);
			Client.Pump(() => stored != null);
		}
		finally
		{
			Game.Instance.AllianceTowerResOptEvent -= onStore;
		}
		Assert.Equal(stored.marchId, StoreEnds(LeaveAnyAlliance));
		Assert.InRange(Game.Instance.ClientRoleInfo.oil, oil, oil + 40);
	}

	/// <summary>
	/// Pumps until the player's store has ended (after what send sends) and its march, a retreat
	/// (TowerResOptRetreat), is home; the store's march id.
	/// </summary>
	private static int StoreEnds(System.Action send)
	{
		int removed = 0;
		bool home = false;
		Game.OnAllianceTowerOptInfoRemove onRemove = id => removed = id;
		Game.OnS2CPlayerMarchChange onMarch = m => home |= m.marchType == (int)WorldMarchType.TowerResOptRetreat && m.state == (int)MarchState.MILITARY_STATE_RETREAT_FINISH;
		Game.Instance.AllianceTowerResOptRemoveEvent += onRemove;
		Game.Instance.S2CPlayerMarchChangeEvt += onMarch;
		try
		{
			send();
			Client.Pump(() => removed != 0 && home);
			Client.Settle();
		}
		finally
		{
			Game.Instance.AllianceTowerResOptRemoveEvent -= onRemove;
			Game.Instance.S2CPlayerMarchChangeEvt -= onMarch;
		}
		return removed;
	}

	[Fact]
	public void AnIntruderInTheStrongholdsRangeIsExpelledButAnAllyIsNot()
	{
		PBPoint tile = NewAllianceWithStronghold();
		// WorldResInfo on the city two tiles from the stronghold: another force's, which it asks about
		PBRss city = null;
		// (the stronghold's own tile may still be told of)
		Game.OnS2CLandResChange onTile = r => city = r.point.x == tile.x && r.point.y == tile.y + 2 ? r : city;
		Game.Instance.S2CLandResChangeEvt += onTile;
		S2COtherForceTowerAttr attr = null;
		Game.OnJudgeKickOutFromTower onAttr = a => attr = a;
		Game.Instance.JudgeKickOutFromTowerEve += onAttr;
		try
		{
			GameSendMsg.GetWorldBuildLandInfo(tile.x, tile.y + 2);
			Client.Pump(() => city != null);
			Assert.NotEqual(0, city.roleId);
			GameSendMsg.JudgeKickOutFromAllianceTower(city.roleId);
			Client.Pump(() => attr != null);
			Assert.True(ExlField_GameConfig.CanKickOut((int)(Game.GetServerTimeSeconds() / 1000 - attr.last_logout_time) / 3600, attr.power));

			// its kick-out button: the city goes, its tile is empty
			long intruder = city.roleId;
			city = null;
			GameSendMsg.KickOutFromAllianceTower(intruder);
			Client.Pump(() => city != null);
		}
		finally
		{
			Game.Instance.S2CLandResChangeEvt -= onTile;
			Game.Instance.JudgeKickOutFromTowerEve -= onAttr;
		}
		Assert.Equal(tile.x, city.point.x);
		Assert.Equal(tile.y + 2, city.point.y);
		Assert.Equal(0, city.roleId);
		// an ally is not expelled
		long ally = Game.AlliancesMgr.AllianceInfo.members.Find(m => m.role_id != MyRoleId).role_id;
		Assert.Equal(ErrorNotAllowed, ItemsJobsTests.Refusal(() => GameSendMsg.KickOutFromAllianceTower(ally)));
	}

	[Fact]
	public void MovingTheStrongholdFromAnOpenSeaTileTakesThePriceItsConfirmationShows()
	{
		PBPoint placed = NewAllianceWithStronghold();
		// an open-sea tile by the city (no pirate base's: x + y no multiple of 6)
		PBPoint tile = new PBPoint();
		tile.x = Game.Instance.ClientRoleInfo.point.x + 5;
		tile.y = Game.Instance.ClientRoleInfo.point.y + 1;
		tile.x += (tile.x + tile.y) % 6 == 0 ? 1 : 0;
		CitySceneTests.WithNoGoldOnTheServer(() => Assert.Equal(-10100, ItemsJobsTests.Refusal(() => GameSendMsg.C2SAllianceOperate((int)AllianceOperate.ALLIANCE_OPERATE_MOVE, 0, string.Empty, string.Empty, null, string.Empty, tile))));
		Assert.Equal(placed.x, Game.AlliancesMgr.AllianceInfo.towerPoint.x);
		long gold = Game.Instance.ClientRoleInfo.gold;
		int cost = ExlField_AllianceLimit.GetAllianceBuildingCost((int)AllianceFunctionNum.AllianceBuildingCost);
		// the tile's window's stronghold button, and its confirmation's gold button
		CitySceneTests.KeepingTheMap(() =>
		{
			Client.PressMain();
			// the placed stronghold stands on its tile, drawn as the WorldBuilding row of its type, and its circle gives the owner its buttons
			WorldResInfo stronghold = CityInfo(new PBRss { point = placed });
			Assert.Equal((int)PBResType.RES_ALLIANCE_BUILDING, Land(placed).res.type);
			Assert.Equal(Game.AlliancesMgr.AllianceInfo.id, Land(placed).res.allianceId);
			Assert.Equal(ExlDataMgr.WorldBuilding.GetRowById(3).GetRowField(ExlField_WorldBuilding.Res), Land(placed).worldLandObj.ResTexture);
			Assert.True(new[] { 23, 24, 25 }.All(i => stronghold.ButtonTP[i].gameObject.activeSelf));
			Assert.False(stronghold.ButtonTP[22].gameObject.activeSelf);
			WorldResInfo info = CityJobsTests.OpenSea(tile.x, tile.y);
			Assert.True(info.ButtonTP[22].gameObject.activeSelf);
			info.ClickAllianceBuildingBtn();
			MessageBoxMgr box = LoginTests.MessageBox(ExlDataMgr.GetText((int)UIStringItemEnum.WORLD_ALLIANCE_BUILDING_NEWBUILD_TIPS));
			Assert.Equal(GameCoinUtil.ToQianFenHaoString(cost), box.GoldLabel.text);
			box.m_GoldOKBtn.SendMessage("OnClick");
			Client.Pump(() => Game.AlliancesMgr.AllianceInfo.towerPoint.x == tile.x);
			// the tile it left, told of as empty, is empty land: its circle offers the build and move-city buttons (tapped
			// once the blink of the tile tapped before has ended, whose end would end this one's too)
			Client.Pump(() => Land(placed).res == null && !UnityEngine.Object.FindObjectsOfType<WorldLandObj>().Any(o => o.IsInvoking("SetBlinkEffect")));
			WorldResInfo left = CityJobsTests.OpenSea(placed.x, placed.y);
			Assert.True(left.ButtonTP[22].gameObject.activeSelf && left.ButtonTP[15].gameObject.activeSelf);
			left.CloseWorldResAndFalse();
			Client.Pump(() => !left.gameObject.activeSelf);
			Client.PressMain();
		});
		// the map hears of the two tiles after the move
		Client.Pump(() => Land(tile).res != null && Land(tile).res.type == (int)PBResType.RES_ALLIANCE_BUILDING && Land(placed).res == null);
		Assert.Equal(tile.y, Game.AlliancesMgr.AllianceInfo.towerPoint.y);
		// its tile moved with it
		Assert.Equal((int)PBResType.RES_ALLIANCE_BUILDING, Land(tile).res.type);
		Assert.Equal(gold - cost, Game.Instance.ClientRoleInfo.gold);
	}

	[Fact]
	public void TheStrongholdsRepairBringsTheDamagedShipsItTookHomeWholeUpToItsRoom()
	{
		NewAllianceWithStronghold();
		// 20 more damaged ships of one kind than the alliance's gift level repairs (GiftLv AllianceRepair)
		const int ship = 2;
		int room = ExlField_AllianceGiftLv.GetAllianceTowerRepair(Game.AlliancesMgr.AllianceInfo.gift_level);
		int wounded = Game.AlliancesMgr.GetCountByShipId(ship);
		GMCommon.Execute("addwound " + ship + " " + (room + 20));
		Client.Pump(() => Game.AlliancesMgr.GetCountByShipId(ship) == wounded + room + 20);
		int ships = Game.BarrackMgr.GetShipNumById(ship);
		// AllianceTowerUI's repair tab: the ship's row adds as many as the room, the repair button sends them to the stronghold
		AllianceTowerUI tower = FromMainUI<AllianceTowerUI>("ClickAllianceTower");
		System.Array.Find(tower.GetComponentsInChildren<AllianceTowerRepairList>(), r => r.name == "RepairList" + (1000 - ship)).ClickAddToQueue();
		PBMarchInfo sent = null;
		bool home = false;
		Game.OnS2CPlayerMarchChange onMarch = m =>
		{
			if (m.marchType == (int)WorldMarchEnum.AllianceTowerRepair)
			{
				sent = sent ?? m;
				home |= m.state == (int)MarchState.MILITARY_STATE_RETREAT_FINISH;
			}
		};
		Game.Instance.S2CPlayerMarchChangeEvt += onMarch;
		try
		{
			CitySceneTests.KeepingTheMap(() =>
			{
				tower.OnClickToTower();
				Client.Pump(() => home);
				WorldUIMain.Instance.OnSceneChange();
			});
		}
		finally
		{
			Game.Instance.S2CPlayerMarchChangeEvt -= onMarch;
		}
		Client.Settle();
		Assert.Equal(ship, sent.troop.Single().key);
		Assert.Equal(room, sent.troop.Single().value);
		// home: those are whole in the barracks, the rest still damaged
		Assert.Equal(ships + room, Game.BarrackMgr.GetShipNumById(ship));
		Assert.Equal(wounded + 20, Game.AlliancesMgr.GetCountByShipId(ship));
	}

	/// <summary>A new alliance of the player's with a member, and its stronghold placed three tiles from the city.</summary>
	private static PBPoint NewAllianceWithStronghold()
	{
		NewAllianceWithMember();
		// WorldResInfo's build button on an empty tile
		PBPoint tile = new PBPoint();
		tile.x = Game.Instance.ClientRoleInfo.point.x + 3;
		tile.y = Game.Instance.ClientRoleInfo.point.y;
		GameSendMsg.C2SAllianceOperate((int)AllianceOperate.ALLIANCE_OPERATE_BUILD, 0, string.Empty, string.Empty, null, string.Empty, tile);
		Client.Pump(() => Game.AlliancesMgr.AllianceInfo.towerPoint != null);
		Assert.Equal(tile.x, Game.AlliancesMgr.AllianceInfo.towerPoint.x);
		return tile;
	}

	/// <summary>The world map's World (GameSendMsg.C2SMarch plays its march sound), held inactive.</summary>
	private static void EnsureWorld()
	{
		if (World.Instance == null)
		{
			UnityEngine.GameObject go = new UnityEngine.GameObject("World");
			go.AddComponent<World>();
			go.SetActive(false);
		}
	}

	/// <summary>The ships a send-fleet screen sends (grid, ship id, count): this many of ship 1 from grid 1.</summary>
	private static List<PBArg3> Ships(int count)
	{
		PBArg3 ships = new PBArg3();
		ships.arg1 = 4;
		ships.arg2 = 1;
		ships.arg3 = count;
		return new List<PBArg3> { ships };
	}

	/// <summary>AllianceTowerResOpt's march of this much oil to the stronghold.</summary>
	private static bool SendToStronghold(PBPoint tile, long oil)
	{
		EnsureWorld();
		PBNeedResource res = new PBNeedResource();
		res.resource_id = (int)ResourceType.OIL;
		res.value = oil;
		WorldUnit toUnit = World.TransformLandToUnit(tile.x, tile.y);
		return GameSendMsg.C2SMarch(WorldMarchEnum.CVPResOptTo, toUnit.x, toUnit.y, 0, 0, 0, 0, null, 0, -1, new List<PBNeedResource> { res });
	}

	/// <summary>The member's store at the stronghold (AllianceTowerUI's list, told when the member came), helped.</summary>
	private static PBTowerStore HelpAStore(PBPlayerInfo member)
	{
		Client.Pump(() => Game.AlliancesMgr.AllianceResOptInfoList.Exists(s => s.roleId == member.role_id));
		PBTowerStore store = Game.AlliancesMgr.AllianceResOptInfoList.Find(s => s.roleId == member.role_id);
		List<PBIntLongKeyValue> helps = null;
		Game.OnAllianceTowerResHelp onHelp = list => helps = list;
		Game.Instance.AllianceTowerResHelpEvent += onHelp;
		try
		{
			// AllianceTowerResOptList's help button sends the store owner's role id
			GameSendMsg.AllianceTowerResHelp(store.roleId);
			Client.Pump(() => helps != null);
		}
		finally
		{
			Game.Instance.AllianceTowerResHelpEvent -= onHelp;
		}
		Assert.Equal(store.marchId, helps[0].key);
		// the loyalty the help earns comes after it
		Client.Settle();
		return store;
	}

	[Fact]
	public void TheMarketplaceGivesTheMarchTimeToAMember()
	{
		PBPlayerInfo member = NewAllianceWithMember();
		int time = -1;
		Game.OnMarketHelpTime onTime = t => time = t;
		Game.Instance.MarketHelpTime += onTime;
		// AllianceMainUI's resource help button opens the marketplace; the member's row's button the sending window
		MarketplaceList row = FromMainUI<MarketplaceUI>("ClickResourceHelp").GetComponentsInChildren<MarketplaceList>().First(r => r.AroleId == member.role_id);
		try
		{
			row.SendMessage("ClickMarketHelpBtn");
			Client.Pump(() => time >= 0);
		}
		finally
		{
			Game.Instance.MarketHelpTime -= onTime;
		}
		Assert.True(time > 0);
		PBAlliance closed = FindInList("CLS");
		Assert.Equal(ErrorNotAllowed, ItemsJobsTests.Refusal(() => GameSendMsg.C2SMarketHelpTime(0, closed.role_id)));
	}

	[Fact]
	public void AMapCitysResourceHelpShipHelpAndRallyButtonsOpenTheirScreens()
	{
		PBPlayerInfo member = NewAllianceWithMember();
		List<PBRss> cities = WorldJobsTests.FindAround().rsses.FindAll(r => r.type == (int)RssType.CITY);
		PBRss ally = cities.Find(r => r.roleId == member.role_id);
		PBRss other = cities.Find(r => !string.IsNullOrEmpty(r.allianceName) && !Game.AlliancesMgr.isInMyAlliance(r.roleId));
		long oil = Game.Instance.ClientRoleInfo.oil;
		int load = 0;
		CitySceneTests.KeepingTheMap(() =>
		{
			Client.PressMain();
			// the ally's resource help opens TrafficResouHelp, whose sliders span the marketplaces' load (boost 50):
			// a twentieth of it in oil, sent
			CityInfo(ally).OnSuppotRes();
			Client.Pump(() => UnityEngine.Object.FindObjectOfType<TrafficResouHelp>() != null);
			TrafficResouHelp help = UnityEngine.Object.FindObjectOfType<TrafficResouHelp>();
			load = (int)(0.05f * System.Math.Min(Game.LocalResMgr.GetLocalStone(), Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(50)));
			// all the load in silver first: the stone then goes over the load and trims the silver (in whole pieces),
			// and the stone sent stays as dragged
			help.SilverSlider.value = 1f;
			help.SelectSilverSlider();
			help.StoneSlider.value = 0.05f;
			help.SelectStoneSlider();
			Assert.True(load > 0 && help.HelpBtn.isEnabled);
			Assert.Equal((int)WorldMarchEnum.ResourceHelp, WorldMarch(() => help.SendMessage("ClickHelpBtn")).marchType);
			// its ship help opens WorldAllianceArmyUI with the ally's defence, closed by its own button (which ends the
			// ship help, lest a later defence reply open it again)
			CityInfo(ally).OnSuppotArmy();
			Client.Pump(() => UnityEngine.Object.FindObjectOfType<WorldAllianceArmyUI>() != null);
			UnityEngine.Object.FindObjectOfType<WorldAllianceArmyUI>().CloseUIWindow();
			// another alliance's city's rally opens WorldRallyUI
			CityInfo(other).OnRally();
			Client.Pump(() => UnityEngine.Object.FindObjectOfType<WorldRallyUI>() != null);
			WorldUIMain.Instance.CloseAllUIPanel();
			if (WorldUIMain.Instance.isInWorld)
			{
				WorldUIMain.Instance.OnSceneChange();
			}
		});
		Assert.InRange(Game.Instance.ClientRoleInfo.oil, oil - load, oil - load + 20);
	}

	/// <summary>The map's tile at a land point.</summary>
	private static WorldLandData Land(PBPoint point)
	{
		WorldUnit tile = World.TransformLandToUnit(point.x, point.y);
		return World.Instance.GetWorldLandData(tile.x, tile.y);
	}

	/// <summary>The map's circle of buttons on a city's tile, as a tap on it opens it.</summary>
	internal static WorldResInfo CityInfo(PBRss city)
	{
		return CityJobsTests.TapTile(city.point.x, city.point.y);
	}

	[Fact]
	public void TheWarHallListsTheAlliancesRallies()
	{
		PBPlayerInfo member = NewAllianceWithMember();
		WorldJobsTests.GiveBack(0);
		S2CAllianceMarches marches = null;
		Game.OnHallWarAllianceMarches onMarches = m => marches = m;
		Game.Instance.HallWarAllianceMarches += onMarches;
		try
		{
			GameSendMsg.HallOfWarAllianceMarches();
			Client.Pump(() => marches != null);
		}
		finally
		{
			Game.Instance.HallWarAllianceMarches -= onMarches;
		}
		PBMarchInfo rally = Assert.Single(marches.rally_marches);
		Assert.Equal(member.role_id, rally.roleId);
		Assert.Equal((int)WorldMarchEnum.PVERally, rally.marchType);
		// HallOfWarRally asks to lead the rally's largest slot
		int rallyId = 0;
		Game.OnS2CMaxRallyCountDel onMax = (x, y, id, count, type) => rallyId = id;
		Game.Instance.S2CMaxRallyCountEvt += onMax;
		try
		{
			GameSendMsg.HallOfWallPlayerMaxRally(rally.rallyId);
			Client.Pump(() => rallyId != 0);
		}
		finally
		{
			Game.Instance.S2CMaxRallyCountEvt -= onMax;
		}
		Assert.Equal(rally.rallyId, rallyId);
		Assert.Equal(ErrorNotAllowed, ItemsJobsTests.Refusal(() => GameSendMsg.HallOfWallPlayerMaxRally(rally.rallyId + 1000)));

		// WarMassUI's join button on the war hall's rally opens RallyDefendInfo with the rally, its troops and its marches
		// (the list WarMassUI asks for): the slots take the rally's grids; counts chosen in two of them, its OK (and the
		// pirate's confirmation) sends a PVERallyJoin march with those ships to the rally's origin
		EnsureWorld();
		Assert.Equal(3, rally.ship.Count);
		List<PBMarchInfo> marchesOfRally = MarchList(() => GameSendMsg.HallOfWarRallyMarches(rally.rallyId), m => m.rallyId == rally.rallyId);
		// the rally's window (its row in the hall pressed) counts the leader's ships as its own, with its carrier
		RallyWindow(rally.rallyId, marchesOfRally, (row, window) =>
		{
			Assert.Equal(rally.troop.Sum(t => t.value) + "[-]/" + rally.command * 6, window.RallyCountLab.text);
			HallRallyItemList leader = window.GetComponentsInChildren<HallRallyItemList>()[0];
			Assert.True(leader.ContainAC && leader.BaseObj.activeSelf);
			// the rally still gathers (state 7): its join button is on and its window says so ("Marches in")
			Assert.True(window.ReinforceBtn.isEnabled);
			Assert.Equal(ExlDataMgr.GetText(2837), window.TimeUnitlMarchLabel.text);
		});
		// with no ship chosen, its OK is refused (9020), and the player reads why
		RallyDefendInfo screen = (RallyDefendInfo)WorldUIMain.Instance.OpenUIWindowBase("Prefabs/DockArti/RallyDefendInfo", 0);
		screen.Init(rally, null, rally.troop, 0, 0, marchesOfRally);
		CitySceneTests.KeepingTheMap(() =>
		{
			screen.ClickAddOK();
			LoginTests.MessageBox(ExlDataMgr.GetText(2834) + rally.pirateId % 21 + ExlDataMgr.GetText(2835)).m_OkBtn.SendMessage("OnClick");
			Client.Pump(() => UnityEngine.Object.FindObjectsOfType<ErrorBox>().Any(box => box.ErrorLab.text == CarriersJobsTests.Cue(9020)));
			if (WorldUIMain.Instance.isInWorld)
			{
				WorldUIMain.Instance.OnSceneChange();
			}
		});
		screen = (RallyDefendInfo)WorldUIMain.Instance.OpenUIWindowBase("Prefabs/DockArti/RallyDefendInfo", 0);
		screen.Init(rally, null, rally.troop, 0, 0, marchesOfRally);
		Assert.Equal(rally.ship.Select(g => g.value), screen.Ships.Take(3).Select(s => s.ShipId));
		Assert.False(screen.OkBtn.isEnabled);
		int[] ids = { screen.Ships[0].ShipId, screen.Ships[1].ShipId };
		// more ships than a grid's room (rallyTroopCapacity), in two grids, within the six grids': as many more of each
		// as the GM console gives
		int[] chosen = { rally.rallyTroopCapacity / 2 + 1, rally.rallyTroopCapacity / 2 };
		foreach (int id in ids)
		{
			int before = Game.BarrackMgr.GetShipNumById(id);
			GMCommon.Execute("addu " + id + " " + rally.rallyTroopCapacity);
			Client.Pump(() => Game.BarrackMgr.GetShipNumById(id) == before + rally.rallyTroopCapacity);
		}
		int[] ships = { Game.BarrackMgr.GetShipNumById(ids[0]), Game.BarrackMgr.GetShipNumById(ids[1]) };
		screen.Ships[0].SetNum(chosen[0]);
		screen.Ships[1].SetNum(chosen[1]);
		Assert.True(screen.OkBtn.isEnabled);
		PBMarchInfo joined = null;
		CitySceneTests.KeepingTheMap(() =>
		{
			joined = WorldMarch(() =>
			{
				screen.ClickAddOK();
				LoginTests.MessageBox(ExlDataMgr.GetText(2834) + rally.pirateId % 21 + ExlDataMgr.GetText(2835)).m_OkBtn.SendMessage("OnClick");
			});
			if (WorldUIMain.Instance.isInWorld)
			{
				WorldUIMain.Instance.OnSceneChange();
			}
		});
		Assert.Equal((int)WorldMarchEnum.PVERallyJoin, joined.marchType);
		Assert.Equal(ships[0] - chosen[0], Game.BarrackMgr.GetShipNumById(ids[0]));
		Assert.Equal(ships[1] - chosen[1], Game.BarrackMgr.GetShipNumById(ids[1]));
		// the war hall's row of the rally: its leader's ships and those joined, over its limit (its leader's room a grid,
		// 6 grids) and the hall's room; its window's count reads the same
		int sent = chosen.Sum();
		string count;
		float wait;
		rally = HallRally(out wait, out count);
		Assert.True(rally.command > 0);
		Assert.Equal(rally.troop.Sum(t => t.value) + "[0F87DA]+" + sent + "[FFFFFF]/" + rally.command * 6 + "[0F87DA]+" + rally.rallyTroopCapacity * 6, count);
		RallyWindow(rally.rallyId, MarchList(() => GameSendMsg.HallOfWarRallyMarches(rally.rallyId), m => m.marchId == joined.marchId), (row, window) =>
			Assert.Equal(rally.troop.Sum(t => t.value) + "[0F87DA]+" + sent + "[-]/" + rally.command * 6 + "[0F87DA]+" + rally.rallyTroopCapacity * 6, window.RallyCountLab.text));
		// past the rally's room (rallyTroopCapacity in each of 6 grids, less what joined) or past the ships in the city: refused
		WorldUnit origin = World.TransformLandToUnit(rally.origin.x, rally.origin.y);
		System.Action<int> join = count => GameSendMsg.C2SMarch(WorldMarchEnum.PVERallyJoin, origin.x, origin.y, rally.roleId, -1, 0, rally.pirateId, Ships(count), 0, rally.rallyId);
		Assert.Equal(ErrorNotAllowed, ItemsJobsTests.Refusal(() => join(rally.rallyTroopCapacity * 6 - sent + 1)));
		Assert.Equal(ErrorNotEnough, ItemsJobsTests.Refusal(() => join(Game.BarrackMgr.GetShipNumById(1) + 1)));
		// WarMassUI's list of the rally's marches; called home, the join brings its ships back
		Assert.Single(MarchList(() => GameSendMsg.HallOfWarRallyMarches(rally.rallyId), m => m.rallyId == rally.rallyId), m => m.roleId == MyRoleId && m.marchType == (int)WorldMarchEnum.PVERallyJoin);
		ComeHome(joined);
		Assert.Equal(ships[0], Game.BarrackMgr.GetShipNumById(ids[0]));

		// DockFormationInfo's rally of one battleship (formation 16) against the pirate of PirateData 1, with a
		// second to gather: the partner joins it within its room (the war hall's RallyCapacity), and when it
		// has set out the fight's attacking side holds both fleets, the partner's as a helper that takes its
		// share of the losses and comes home with what is left
		GameSendMsg.C2SForMationWarShip(16, new List<C2SFormationWarshipArrange> { new C2SFormationWarshipArrange { gridId = 4, warshipId = 1, num = 1 } });
		Client.Pump(() => Game.DockMgr.WarShipFormation.Exists(f => f.formationId == 16));
		int partnerShips = ShipsAtHome(member.role_id);
		WorldUnit pirate = World.TransformLandToUnit(Game.Instance.ClientRoleInfo.point.x - 3, Game.Instance.ClientRoleInfo.point.y - 3);
		S2CFightMail report = FightReport(1, () =>
		{
			PBMarchInfo mine = WorldJobsTests.March(() => GameSendMsg.C2SMarch(WorldMarchEnum.PVERally, pirate.x, pirate.y, 0, 0, 16, 1, null, 1));
			PBMarchInfo partnersJoin = Assert.Single(MarchList(() => GameSendMsg.HallOfWarRallyMarches(mine.rallyId), m => m.rallyId == mine.rallyId), m => m.roleId == member.role_id && m.marchType == (int)WorldMarchEnum.PVERallyJoin);
			// WorldMarchItemUI's troops of the rally: the leader's and the partner's
			PBMarchInfo troops = null;
			Game.OnS2CGetRallyTroops onTroops = t => troops = t;
			Game.Instance.onS2CGetRallyTroops += onTroops;
			try
			{
				GameSendMsg.SendGetRallyTroops(mine.rallyId);
				Client.Pump(() => troops != null);
			}
			finally
			{
				Game.Instance.onS2CGetRallyTroops -= onTroops;
			}
			Assert.Equal(mine.troop.Sum(t => t.value) + partnersJoin.troop.Sum(t => t.value), troops.troop.Sum(t => t.value));
		});
		Assert.Equal(MyRoleId, report.attacker.leader.roleId);
		Assert.Equal(1, report.attacker.leader.lost.Sum(l => l.value));
		S2CFightHelper partner = Assert.Single(report.attacker.helper);
		Assert.Equal(member.role_id, partner.roleId);
		int lost = partner.lost.Sum(l => l.value);
		Assert.InRange(lost, 1, partner.total.Sum(t => t.value) - 1);
		Client.Pump(() => ShipsAtHome(member.role_id) == partnerShips - lost);
	}

	[Fact]
	public void AnAllysReinforcementSentHomeLeavesTheEmbassy()
	{
		PBPlayerInfo member = NewAllianceWithMember();
		WorldJobsTests.GiveBack(0);
		PBPoint home = Game.Instance.ClientRoleInfo.point;
		PBMarchInfo reinforce = Assert.Single(MarchList(() => GameSendMsg.EmbassyPlayerReinforces(home.x, home.y), m => m.targetRoleId == MyRoleId));
		Assert.Equal(member.role_id, reinforce.roleId);
		// a pirate raid on the city (PirateMgr's) meets the ally's fleet stationed there too: the
		// report's defence holds it as a helper, what is left of it stays, and sent home it comes home with that
		S2CFightHelper helper = Assert.Single(FightReport(0, () => GameSendMsg.C2SPointAndType(home.x + 3, home.y + 3, home.x, home.y, (int)(Game.GetServerTimeSeconds() / 1000), 1, 0, 1)).defenser.helper);
		Assert.Equal(member.role_id, helper.roleId);
		Assert.Equal(reinforce.troop.Sum(t => t.value), helper.total.Sum(t => t.value));
		// (the ally's city's defence comes with that city's list, which the dock takes too: the player's city's is asked after it)
		int allyShips = ShipsAtHome(member.role_id);
		reinforce = Assert.Single(MarchList(() => GameSendMsg.EmbassyPlayerReinforces(home.x, home.y), m => m.targetRoleId == MyRoleId));
		Assert.Equal(helper.total.Sum(t => t.value) - helper.lost.Sum(l => l.value), reinforce.troop.Sum(t => t.value));
		int sentHome = 0;
		Game.OnEmbassySendOneSuccess onHome = id => sentHome = id;
		Game.Instance.EmbassySendOneSuccess += onHome;
		try
		{
			// the dock's support tab lists it; its row's send-back button, confirmed, sends it home, and the row goes at once
			Assert.DoesNotContain("Exception", CityJobsTests.Tapped<DockUI>((int)BuildingType.Dock, dock =>
			{
				dock.ClickAlertAgainst();
				Client.Pump(() => Supports(dock).Length == 1);
				Supports(dock)[0].ClickSendBack();
				LoginTests.MessageBox(ExlDataMgr.GetText(2188)).m_OkBtn.SendMessage("OnClick");
				Client.Pump(() => sentHome != 0);
				Assert.Empty(Supports(dock));
			}));
		}
		finally
		{
			Game.Instance.EmbassySendOneSuccess -= onHome;
		}
		Assert.Equal(reinforce.marchId, sentHome);
		Assert.Equal(ErrorNotAllowed, ItemsJobsTests.Refusal(() => GameSendMsg.EmbassySendOneHome(reinforce.marchId)));
		Client.Pump(() => ShipsAtHome(member.role_id) == allyShips + reinforce.troop.Sum(t => t.value));

		// WorldResInfo's ship help on the ally's city: its reply (the city's grids and carrier, then the fleets stationed
		// there) opens WorldAllianceArmyUI (as S2CShipHelpSuccess does), which shows the defence with its carrier; its
		// reinforce button opens WorldSupportArmyUI with the city's grids, whose OK, enabled once a count is chosen,
		// sends a Reinforce march with those ships, which the ally's embassy then lists
		EnsureWorld();
		PBAllianceMember ally = Game.AlliancesMgr.AllianceInfo.members.Find(m => m.role_id == member.role_id);
		// the ally's city within a reinforcement's reach of the player's (GameConfig 10), on the server and in the member
		// list, wherever the stand-in's count of roles so far put it
		PBPoint allyCity = CityJobsTests.OnTheServer(ally.role_id).Info.point;
		allyCity.x = ally.point.x = home.x + 2;
		allyCity.y = ally.point.y = home.y + 10;
		S2CDefendWarshipFormation defence = null;
		WorldAllianceArmyUI army = null;
		Game.OnDefendWarshipFormation onDefence = d =>
		{
			defence = d;
			army = (WorldAllianceArmyUI)WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldAllianceArmyUI");
			army.InitWorldAllianceArmy(ally.role_id, ally.user_id, "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + ally.role_name, d);
		};
		Game.Instance.DefendWarshipFormation += onDefence;
		try
		{
			GameSendMsg.AllianceReinforceDetail(ally.role_id);
			Client.Pump(() => army != null && army.GetComponentInChildren<HallRallyItemList>() != null);
		}
		finally
		{
			Game.Instance.DefendWarshipFormation -= onDefence;
		}
		HallRallyItemList defender = army.GetComponentInChildren<HallRallyItemList>();
		Assert.Equal(defence.defendWarShipFormation.ship.Sum(s => s.num), defender.AllShipsNum);
		Assert.True(defence.aircraftCarrier.infoId > 0 && defender.ContainAC);
		army.ClickReinForce();
		WorldSupportArmyUI support = UnityEngine.Object.FindObjectOfType<WorldSupportArmyUI>();
		Assert.Equal(defence.defendWarShipFormation.ship.Select(g => g.warShipId), support.Ships.Take(defence.defendWarShipFormation.ship.Count).Select(s => s.ShipId));
		Assert.False(support.OkBtn.isEnabled);
		int shipId = support.Ships[0].ShipId;
		int ships = Game.BarrackMgr.GetShipNumById(shipId);
		support.Ships[0].SetNum(4);
		Assert.True(support.OkBtn.isEnabled);
		PBMarchInfo sent = null;
		CitySceneTests.KeepingTheMap(() =>
		{
			sent = WorldMarch(support.ClickAddOK);
			if (WorldUIMain.Instance.isInWorld)
			{
				WorldUIMain.Instance.OnSceneChange();
			}
		});
		Assert.Equal(ships - 4, Game.BarrackMgr.GetShipNumById(shipId));
		Assert.Contains(MarchList(() => GameSendMsg.EmbassyPlayerReinforces(ally.point.x, ally.point.y), m => m.marchId == sent.marchId), m => m.marchId == sent.marchId);
		// the ally's defence screen again: the reinforcement's row shows its ship and count in the grid it was sent in
		int grid = support.Ships[0].GridID;
		army = null;
		Game.Instance.DefendWarshipFormation += onDefence;
		try
		{
			GameSendMsg.AllianceReinforceDetail(ally.role_id);
			Client.Pump(() => army != null && army.GetComponentsInChildren<HallRallyItemList>().Length > 2);
		}
		finally
		{
			Game.Instance.DefendWarshipFormation -= onDefence;
		}
		HallRallyItemList row = Assert.Single(army.GetComponentsInChildren<HallRallyItemList>().Skip(2));
		int slot = System.Array.FindIndex(row.GridID, g => g.text == grid.ToString());
		Assert.Equal("4", row.GridNum[slot].text);
		Assert.Equal(ExlField_Ship.GetShipName(shipId), row.ShipsDes[slot].des);
		// its reinforce again, its count taken back to none: its OK is refused (9020), and the player reads why
		army.ClickReinForce();
		support = UnityEngine.Object.FindObjectOfType<WorldSupportArmyUI>();
		support.Ships[0].SetNum(0);
		Assert.False(support.OkBtn.isEnabled);
		CitySceneTests.KeepingTheMap(() =>
		{
			Assert.Equal(CarriersJobsTests.Cue(9020), CarriersJobsTests.Refusal(support.ClickAddOK));
			if (WorldUIMain.Instance.isInWorld)
			{
				WorldUIMain.Instance.OnSceneChange();
			}
		});
		WorldUIMain.Instance.CloseAllUIPanel();
		// past the room (what is left with the 4 sent) or past the ships in the city: refused
		WorldUnit city = World.TransformLandToUnit(ally.point.x, ally.point.y);
		System.Action<int> send = count => GameSendMsg.C2SMarch(WorldMarchEnum.Reinforce, city.x, city.y, member.role_id, member.user_id, 0, 0, Ships(count), 0, -1, null);
		Assert.Equal(ErrorNotAllowed, ItemsJobsTests.Refusal(() => send(defence.reinforceCapacity + 1)));
		Assert.Equal(ErrorNotEnough, ItemsJobsTests.Refusal(() => send(Game.BarrackMgr.GetShipNumById(1) + 1)));
		// called home, it brings its ships back
		ComeHome(sent);
		Assert.Equal(ships, Game.BarrackMgr.GetShipNumById(shipId));
		// the ally's defence screen again: the reinforcement's row, gone, no longer counts in its ships (no blue "+")
		army = null;
		Game.Instance.DefendWarshipFormation += onDefence;
		try
		{
			GameSendMsg.AllianceReinforceDetail(ally.role_id);
			Client.Pump(() => army != null && army.GetComponentsInChildren<HallRallyItemList>().Length == 2);
		}
		finally
		{
			Game.Instance.DefendWarshipFormation -= onDefence;
		}
		Assert.DoesNotContain("[0F87DA]", army.RallyCountLab.text);
		WorldUIMain.Instance.CloseAllUIPanel();

		// a new ally's fleet stationed in the city: sent home with all the others, it leaves the dock's list at once
		NewAllianceWithMember();
		Assert.Single(MarchList(() => GameSendMsg.EmbassyPlayerReinforces(home.x, home.y), m => m.targetRoleId == MyRoleId));
		bool allHome = false;
		Game.OnEmbassySendAllSuccess onAll = () => allHome = true;
		Game.Instance.EmbassySendAllSuccess += onAll;
		try
		{
			GameSendMsg.EmbassySendAllHome();
			Client.Pump(() => allHome);
		}
		finally
		{
			Game.Instance.EmbassySendAllSuccess -= onAll;
		}
		Assert.Empty(Game.DockMgr.TroopsListList);
	}

	/// <summary>The dock's support tab's rows: the allies' fleets stationed in the city, each with its send-back button.</summary>
	private static DockAlertprepare[] Supports(DockUI dock)
	{
		return dock.AlertParent.GetComponentsInChildren<DockAlertprepare>().Where(r => r.SendBackBtn.gameObject.activeSelf).ToArray();
	}

	/// <summary>The marches of a list the screen asks for (WarMassUI's of a rally, EmbassyUI's of the city).</summary>
	private static List<PBMarchInfo> MarchList(System.Action send, System.Predicate<PBMarchInfo> ours = null)
	{
		List<PBMarchInfo> marches = null;
		// ours: the reply that holds such a march (the war hall's screens, alive while hidden, ask for their own
		// rally's marches on each march change); a copy, since WarMassUI clears the list it was given when the next comes
		Game.OnEmbassyReinforcesSuccess onList = list => marches = ours == null || list.Exists(ours) ? new List<PBMarchInfo>(list) : marches;
		Game.Instance.EmbassyReinforcesSuccess += onList;
		try
		{
			send();
			Client.Pump(() => marches != null);
		}
		finally
		{
			Game.Instance.EmbassyReinforcesSuccess -= onList;
		}
		return marches;
	}

	/// <summary>The ships at home in a member's city (WorldResInfo's ship help).</summary>
	private static int ShipsAtHome(long roleId)
	{
		S2CDefendWarshipFormation defence = null;
		Game.OnDefendWarshipFormation onDefence = d => defence = d;
		Game.Instance.DefendWarshipFormation += onDefence;
		try
		{
			GameSendMsg.AllianceReinforceDetail(roleId);
			Client.Pump(() => defence != null);
		}
		finally
		{
			Game.Instance.DefendWarshipFormation -= onDefence;
		}
		return defence.defendWarShipFormation.ship.Sum(s => s.num);
	}

	/// <summary>The report of the fight that what is sent brings on, to the player's side (1 attacking, 0 defending).</summary>
	internal static S2CFightMail FightReport(int side, System.Action send)
	{
		S2CFightMail report = null;
		Game.OnMailNew onMail = m => report = m.accessory != null && m.accessory.fightMail != null && m.accessory.fightMail.attackOrdefen == side ? m.accessory.fightMail : report;
		Game.Instance.MailNewEvent += onMail;
		try
		{
			send();
			Client.Pump(() => report != null);
		}
		finally
		{
			Game.Instance.MailNewEvent -= onMail;
		}
		return report;
	}

	/// <summary>Calls the marches home (MarchQueueMore's return) and waits until they are.</summary>
	private static void ComeHome(params PBMarchInfo[] marches)
	{
		foreach (PBMarchInfo march in marches)
		{
			GameSendMsg.C2SMarchGoHome(march.marchId);
			WorldJobsTests.Until(march.marchId, (int)MarchState.MILITARY_STATE_RETREAT_FINISH);
		}
	}

	/// <summary>The list's alliance with this tag (AllianceJoinUI's recommended list).</summary>
	internal static PBAlliance FindInList(string tag)
	{
		Client.LogIn();
		bool listed = false;
		Game.OnS2CGetAllicesList onList = () => listed = true;
		Game.Instance.AllicesList += onList;
		try
		{
			GameSendMsg.C2SAllianceList();
			Client.Pump(() => listed);
		}
		finally
		{
			Game.Instance.AllicesList -= onList;
		}
		return Game.AlliancesMgr.AllianceList.Find(a => a.tag == tag);
	}

	private static void CreateAlliance(string name)
	{
		bool created = false;
		Game.OnS2CAllianceJoinOrCreate onCreate = () => created = true;
		Game.Instance.AllianceJoinOrCreate += onCreate;
		try
		{
			GameSendMsg.C2SCreatAlliance(name, "T" + _created, "1");
			Client.Pump(() => created);
		}
		finally
		{
			Game.Instance.AllianceJoinOrCreate -= onCreate;
		}
	}

	private static List<PBPlayerInfo> GetApplicants()
	{
		bool listed = false;
		Game.OnAllianceApplyListResp onList = () => listed = true;
		Game.Instance.AllianceApplyListResp += onList;
		try
		{
			GameSendMsg.AllianceGetApplyList();
			Client.Pump(() => listed);
		}
		finally
		{
			Game.Instance.AllianceApplyListResp -= onList;
		}
		return Game.AlliancesMgr.ApplicantsInvites;
	}

	/// <summary>A new alliance of the player's, with its applicant taken in as a member.</summary>
	internal static PBPlayerInfo NewAllianceWithMember()
	{
		LeaveAnyAlliance();
		CreateAlliance("Test Fleet " + (++_created));
		PBPlayerInfo applicant = GetApplicants()[0];
		bool joined = false;
		Game.OnAllianceChangeMember onMember = () => joined = true;
		Game.Instance.AllianceChangeMember += onMember;
		try
		{
			GameSendMsg.C2SAllianceOperate(3, applicant.role_id, "1", string.Empty, null, applicant.role_name, null);
			Client.Pump(() => joined);
		}
		finally
		{
			Game.Instance.AllianceChangeMember -= onMember;
		}
		return applicant;
	}

	/// <summary>Leader of an alliance: the present one, or else a new one.</summary>
	internal static void BeLeader()
	{
		Client.LogIn();
		if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo.role_id == MyRoleId)
		{
			return;
		}
		LeaveAnyAlliance();
		CreateAlliance("Test Fleet " + (++_created));
	}

	/// <summary>
	/// Out of any alliance: the leader disbands it (AllianceLeaveOrDismissS's second confirmation), a
	/// member leaves it (its first).
	/// </summary>
	internal static void LeaveAnyAlliance()
	{
		Client.LogIn();
		if (!Game.AlliancesMgr.AllianceState)
		{
			return;
		}
		if (Game.AlliancesMgr.AllianceInfo.role_id == MyRoleId)
		{
			Disband();
			return;
		}
		Leave();
	}

	private static void Leave()
	{
		bool left = false;
		Game.OnAllianceLeave onLeave = () => left = true;
		Game.Instance.AllianceLeave += onLeave;
		try
		{
			GameSendMsg.C2SAllianceOperate((int)S2CAllianceAction.AA_LEAVE, 0, string.Empty, string.Empty, null, string.Empty, null);
			Client.Pump(() => left);
		}
		finally
		{
			Game.Instance.AllianceLeave -= onLeave;
		}
	}

	private static void Disband()
	{
		bool disbanded = false;
		Game.OnAllianceDisMiss onDismiss = () => disbanded = true;
		Game.Instance.AllianceDisMiss += onDismiss;
		try
		{
			GameSendMsg.C2SAllianceOperate((int)S2CAllianceAction.AA_DISMISS, 0, string.Empty, string.Empty, null, string.Empty, null);
			Client.Pump(() => disbanded);
		}
		finally
		{
			Game.Instance.AllianceDisMiss -= onDismiss;
		}
	}

	[Fact]
	public void MarchesToAMemberCarryTheirResourcesAndShips()
	{
		PBPlayerInfo member = NewAllianceWithMember();
		WorldJobsTests.GiveBack(0);
		long oil = Game.Instance.ClientRoleInfo.oil;
		// MarketplaceHelp: a ResourceHelp march of 500 oil to the member; the oil leaves now and stays with him (the rigs make a little meanwhile)
		PBNeedResource help = new PBNeedResource();
		help.resource_id = (int)ResourceType.OIL;
		help.value = 500;
		PBMarchInfo helping = WorldMarch(() => GameSendMsg.C2SMarch(WorldMarchEnum.ResourceHelp, 0, 1, member.role_id, member.user_id, 0, 0, null, 0, -1, new List<PBNeedResource> { help }));
		Assert.InRange(Game.Instance.ClientRoleInfo.oil, oil - 500, oil - 500 + 20);
		// more than the city holds is not sent
		help.value = oil * 10;
		Assert.Equal(ErrorNotEnough, ItemsJobsTests.Refusal(() => GameSendMsg.C2SMarch(WorldMarchEnum.ResourceHelp, 0, 1, member.role_id, member.user_id, 0, 0, null, 0, -1, new List<PBNeedResource> { help })));

		// RallyDefendInfo: the ships chosen join the member's rally (war hall) and reinforce his city (embassy)
		PBMarchInfo rally = null;
		Game.OnHallWarAllianceMarches onMarches = m => rally = m.rally_marches.Find(r => r.roleId == member.role_id);
		Game.Instance.HallWarAllianceMarches += onMarches;
		try
		{
			GameSendMsg.HallOfWarAllianceMarches();
			Client.Pump(() => rally != null);
		}
		finally
		{
			Game.Instance.HallWarAllianceMarches -= onMarches;
		}
		PBArg3 ships = new PBArg3();
		ships.arg1 = 4;
		ships.arg2 = 1;
		ships.arg3 = 5;
		WorldUnit rallyPoint = World.TransformLandToUnit(rally.origin.x, rally.origin.y);
		PBMarchInfo joined = WorldMarch(() => GameSendMsg.C2SMarch(WorldMarchEnum.PVERallyJoin, rallyPoint.x, rallyPoint.y, rally.roleId, -1, 0, rally.pirateId, new List<PBArg3> { ships }, 0, rally.rallyId));
		PBMarchInfo troops = null;
		Game.OnS2CGetRallyTroops onTroops = m => troops = m;
		Game.Instance.onS2CGetRallyTroops += onTroops;
		try
		{
			// WorldMarchItemUI.OnTroops
			GameSendMsg.SendGetRallyTroops(rally.rallyId);
			Client.Pump(() => troops != null);
		}
		finally
		{
			Game.Instance.onS2CGetRallyTroops -= onTroops;
		}
		Assert.Contains(troops.troop, t => t.key == 4 && t.value == 5);
		ships.arg3 = 4;
		PBMarchInfo reinforcing = WorldMarch(() => GameSendMsg.C2SMarch(WorldMarchEnum.Reinforce, 0, 1, member.role_id, member.user_id, 0, 0, new List<PBArg3> { ships }));
		PBMarchInfo stationed = WorldJobsTests.Until(reinforcing.marchId, 8);
		Assert.Equal(4, stationed.troop.Find(t => t.key == 4).value);

		WorldJobsTests.Until(helping.marchId, (int)MarchState.MILITARY_STATE_RETREAT_FINISH);
		Assert.InRange(Game.Instance.ClientRoleInfo.oil, oil - 500, oil - 500 + 20);
		ComeHome(joined, reinforcing);
	}

	/// <summary>The new march the server reports for a request.</summary>
	private static PBMarchInfo WorldMarch(System.Action send)
	{
		PBMarchInfo sent = null;
		Game.OnS2CPlayerMarchChange onChange = m => sent = m.state == 1 && m.curTime == 0f ? m : sent;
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
	public void TappingTheMarketplaceListsTheMembersAndMarksItsLevelsCapacity()
	{
		PBPlayerInfo member = NewAllianceWithMember();
		int level = Game.CityMgr.MainCityInfo.building_info.Find(b => b.id == (int)BuildingType.Marketplace).level;
		string log = CityJobsTests.Tapped<MarketplaceUI>((int)BuildingType.Marketplace, screen =>
		{
			Assert.Contains(screen.GetComponentsInChildren<MarketplaceList>(), r => r.AroleId == member.role_id);
			// its information button: a header, then a row of help capacity and tax per level, the building's own marked
			screen.SendMessage("ClickMarketplaceInformation");
			Client.Pump(() => UnityEngine.Object.FindObjectOfType<InformationUI>() != null);
			// (the window keeps the rows of its earlier fills: this one's are the last)
			CommonInfoList[] rows = UnityEngine.Object.FindObjectOfType<InformationUI>().GetComponentsInChildren<CommonInfoList>().Reverse().Take(ExlDataMgr.MarketPlaceUP.GetRowCount() + 1).ToArray();
			Assert.Equal(level.ToString(), rows.Single(r => r.ChangedBg.activeSelf).GetComponentInChildren<UILabel>().text);
		});
		Assert.DoesNotContain("Exception", log);
	}

	[Fact]
	public void TheWarHallsTapListsTheMembersRallyWithItsWaitAtEachOpening()
	{
		// a rally's detail (HallOfWarRally) seen and closed in an alliance before, its rally gone with it: hidden, it
		// closes nothing when the hall's list comes
		string count;
		float first;
		float wait;
		NewAllianceWithMember();
		PBMarchInfo gone = HallRally(out first, out count);
		ComponentBase detail = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/HallOfWar/HallOfWarRally");
		((HallOfWarRally)detail).InitRallyInfo(gone, 0, gone.targetTime - gone.curTime, new List<PBIntKeyValue>());
		Client.Opened();
		WorldUIMain.Instance.CloseAllUIPanel();
		PBPlayerInfo member = NewAllianceWithMember();
		WarItemList[] rows = null;
		int lists = 0;
		Game.OnHallWarAllianceMarches onMarches = m => lists++;
		string log = CityJobsTests.Tapped<HallOfWarUI>((int)BuildingType.ArmTower, hall =>
		{
			Client.Pump(() => hall.GetComponentInChildren<WarItemList>() != null);
			Game.Instance.HallWarAllianceMarches += onMarches;
			GameSendMsg.HallOfWarAllianceMarches();
			Client.Pump(() => lists > 0);
			Game.Instance.HallWarAllianceMarches -= onMarches;
			Assert.True(hall.gameObject.activeSelf);
			Client.Settle();
			rows = hall.GetComponentsInChildren<WarItemList>();
		});
		Assert.DoesNotContain("Exception", log);
		Assert.EndsWith(member.role_name, Assert.Single(rows).RallyOwnerLab.text);
		// opened again a minute of the server's time later, its row's wait is a minute shorter
		HallRally(out first, out count);
		Client.Pump(() =>
		{
			HallRally(out wait, out count);
			return wait <= first - 60;
		});
	}

	[Fact]
	public void ThePlayersRallyNamesThePlayerAndAPartnerWithNoShipFreeJoinsNone()
	{
		PBPlayerInfo member = NewAllianceWithMember();
		WorldJobsTests.GiveBack(0);
		EnsureWorld();
		// the partner's ships (its rally and its fleet in the player's city out) all join the player's first rally, on a
		// pirate by the city: none joins the second
		int partnerShips = ShipsAtHome(member.role_id);
		WorldUnit pirate = World.TransformLandToUnit(Game.Instance.ClientRoleInfo.point.x - 3, Game.Instance.ClientRoleInfo.point.y - 3);
		System.Func<PBMarchInfo> rally = () => WorldJobsTests.March(() => GameSendMsg.C2SMarch(WorldMarchEnum.PVERally, pirate.x, pirate.y, 0, 0, 0, 1, Ships(1), 3600));
		PBMarchInfo first = rally();
		List<PBMarchInfo> joined = MarchList(() => GameSendMsg.HallOfWarRallyMarches(first.rallyId), m => m.rallyId == first.rallyId);
		Assert.Equal(partnerShips, Assert.Single(joined, m => m.roleId == member.role_id).troop.Sum(t => t.value));
		Assert.Equal(0, ShipsAtHome(member.role_id));
		PBMarchInfo second = rally();
		Assert.Single(MarchList(() => GameSendMsg.HallOfWarRallyMarches(second.rallyId), m => m.rallyId == second.rallyId), m => m.rallyId == second.rallyId);
		// the first's row in the hall and its window name the player with the alliance's tag, and count its ship with
		// its carrier as its own
		string owner = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + Game.Instance.ClientRoleInfo.city_name;
		RallyWindow(first.rallyId, joined, (row, window) =>
		{
			Assert.Equal(owner, row.RallyOwnerLab.text);
			Assert.Equal(owner, window.RallyOwnerLab.text);
			Assert.StartsWith("1[0F87DA]+" + partnerShips + "[-]/", window.RallyCountLab.text);
		});
		GameSendMsg.C2SRallyCancel(first.marchId);
		GameSendMsg.C2SRallyCancel(second.marchId);
		WorldJobsTests.Until(second.marchId, (int)MarchState.MILITARY_STATE_RETREAT_FINISH);
	}

	/// <summary>
	/// The war hall opened by a tap on its building, a rally's row pressed: its window (WarMassUI) once it shows a row for
	/// each of the rally's marches, as the list it asks for holds them.
	/// </summary>
	private static void RallyWindow(int rallyId, List<PBMarchInfo> marches, System.Action<WarItemList, WarMassUI> read)
	{
		Assert.DoesNotContain("Exception", CityJobsTests.Tapped<HallOfWarUI>((int)BuildingType.ArmTower, hall =>
		{
			WarItemList row = null;
			Client.Pump(() => (row = hall.GetComponentsInChildren<WarItemList>().FirstOrDefault(r => r.MarchId == rallyId)) != null);
			Client.Press(row.gameObject);
			// its opening over, as before a player's next tap (one still opening at the close would stay open)
			Client.Opened();
			WarMassUI window = null;
			Client.Pump(() => (window = UnityEngine.Object.FindObjectOfType<WarMassUI>()) != null && window.GetComponentsInChildren<HallRallyItemList>().Select(r => r.AllShipsNum).Sum() == marches.Sum(m => m.troop.Sum(t => t.value))
				&& window.GetComponentsInChildren<HallRallyItemList>().Length == marches.Count);
			read(row, window);
		}));
	}

	/// <summary>
	/// The war hall opened by a tap on its building: its one rally as the hall's reply held it, and its row's wait
	/// (WarItemList's count down) and ships' count.
	/// </summary>
	private static PBMarchInfo HallRally(out float wait, out string count)
	{
		S2CAllianceMarches marches = null;
		float shown = 0;
		string label = null;
		Game.OnHallWarAllianceMarches onMarches = m => marches = m;
		Game.Instance.HallWarAllianceMarches += onMarches;
		try
		{
			Assert.DoesNotContain("Exception", CityJobsTests.Tapped<HallOfWarUI>((int)BuildingType.ArmTower, hall =>
			{
				Client.Pump(() => marches != null && hall.GetComponentInChildren<WarItemList>() != null);
				WarItemList row = Assert.Single(hall.GetComponentsInChildren<WarItemList>());
				shown = (float)typeof(WarItemList).GetField("TimeSecond", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(row);
				label = row.RallyCountLab.text;
			}));
		}
		finally
		{
			Game.Instance.HallWarAllianceMarches -= onMarches;
		}
		wait = shown;
		count = label;
		return Assert.Single(marches.rally_marches);
	}
}
