using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using net_pb;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 30-37: chat, friends, mail, other players, own profile, rankings and titles, each through
/// the request its screen sends and the Game event its screen subscribes to.
/// </summary>
public class SocialJobsTests
{
	/// <summary>The server's second role, found as ChatInvites finds a player (GetPlayerListInfo).</summary>
	static PBPlayerInfo Partner()
	{
		S2CPlayerInfoList found = null;
		Game.OnS2CSearchFriend handler = info => found = info;
		Game.Instance.SearchFriend += handler;
		try
		{
			GameSendMsg.GetPlayerListInfo(ServerWorld.PartnerName);
			Client.Pump(() => found != null);
		}
		finally
		{
			Game.Instance.SearchFriend -= handler;
		}
		return found.players.Single(p => p.role_name == ServerWorld.PartnerName);
	}

	[Fact]
	public void Job30_KingdomChatSentReachesTheKingdomChannelUnderTheSendersName()
	{
		Client.LogIn();
		PBChatMessage got = null;
		Game.OnS2CChatUpdate handler = info => got = info;
		Game.Instance.ChatUpdate += handler;
		try
		{
			GameSendMsg.C2SChatSend((int)EPBChatType.PBType_Kingdom, "Fair winds to the kingdom");
			Client.Pump(() => got != null);
		}
		finally
		{
			Game.Instance.ChatUpdate -= handler;
		}
		PBChatMessage last = Game.ChatMgr.KingdomChatList.Last();
		Assert.Equal("Fair winds to the kingdom", last.content);
		Assert.Equal(Game.Instance.ClientRoleInfo.role_id, last.role_id);
		Assert.Equal(Game.Instance.ClientRoleInfo.city_name, last.role_name);
	}

	[Fact]
	public void Job31_AFriendInvitationIsListedAsSentUntilRevoked()
	{
		Client.LogIn();
		PBPlayerInfo partner = Partner();
		bool updated = false;
		Game.OnS2CFriendYaoqingUpdate handler = () => updated = true;
		Game.Instance.FriendYaoqingUpdate += handler;
		try
		{
			GameSendMsg.C2SFriendInvite(partner.role_id, partner.user_id, partner.role_name, string.Empty, partner.avatar);
			Client.Pump(() => updated);
			Assert.Contains(Game.FriendMgr.YaoqingList, a => a.invite_id == partner.role_id && a.name == ServerWorld.PartnerName);

			updated = false;
			GameSendMsg.C2SFriendRevoke(partner.role_id);
			Client.Pump(() => updated);
			Assert.DoesNotContain(Game.FriendMgr.YaoqingList, a => a.invite_id == partner.role_id);
		}
		finally
		{
			Game.Instance.FriendYaoqingUpdate -= handler;
		}
	}

	[Fact]
	public void Job31_BlockingAPlayerDropsTheInvitationToHimAndUnblockingTakesHimOffTheList()
	{
		Client.LogIn();
		PBPlayerInfo partner = Partner();
		bool invited = false;
		S2CFriendBlock blocked = null;
		long unblocked = 0;
		Game.OnS2CFriendYaoqingUpdate invite = () => invited = true;
		Game.OnS2CFriendBlockAdd block = info => blocked = info;
		Game.OnS2CFriendBlockDelete unblock = id => unblocked = id;
		Game.Instance.FriendYaoqingUpdate += invite;
		Game.Instance.FriendBlockAdd += block;
		Game.Instance.FriendBlockDelete += unblock;
		try
		{
			GameSendMsg.C2SFriendInvite(partner.role_id);
			Client.Pump(() => invited);
			GameSendMsg.C2SFriendBlock(partner.role_id, partner.role_name, string.Empty, partner.avatar, (int)partner.power);
			Client.Pump(() => blocked != null);
			Assert.Equal(partner.role_id, blocked.roleId);
			Assert.Contains(Game.FriendMgr.BlockList, b => b.roleId == partner.role_id);
			Assert.DoesNotContain(Game.FriendMgr.YaoqingList, a => a.invite_id == partner.role_id);

			GameSendMsg.C2SFriendUnblock(partner.role_id);
			Client.Pump(() => unblocked != 0);
			Assert.Equal(partner.role_id, unblocked);
			Assert.DoesNotContain(Game.FriendMgr.BlockList, b => b.roleId == partner.role_id);
		}
		finally
		{
			Game.Instance.FriendYaoqingUpdate -= invite;
			Game.Instance.FriendBlockAdd -= block;
			Game.Instance.FriendBlockDelete -= unblock;
		}
	}

	[Fact]
	public void Job32_AMailSentToAPlayerStandsInTheThreadWithHim()
	{
		Client.LogIn();
		PBPlayerInfo partner = Partner();
		S2CMaillInfo sent = null;
		bool listed = false;
		Game.OnMailSend send = info => sent = info;
		Game.OnMailList list = () => listed = true;
		Game.Instance.MailSend += send;
		Game.Instance.MailList += list;
		try
		{
			GameSendMsg.MailSend((int)ChatChannel.CHAT_CHANNEL_PRIVATE, partner.role_id, string.Empty, "Meet at the strait");
			Client.Pump(() => sent != null);
			Assert.Equal((int)MailGroupType.PLAYER_GROUP, sent.group);
			Assert.Equal(partner.role_id, sent.arg);

			// MailPlayerInboxPlayer opens the thread with the player
			GameSendMsg.MailGroupOpen((int)MailGroupType.PLAYER_GROUP, partner.role_id);
			Client.Pump(() => listed);
		}
		finally
		{
			Game.Instance.MailSend -= send;
			Game.Instance.MailList -= list;
		}
		List<S2CMaillInfo> thread = Game.MailMgr.MailGroupList[new MailGroupKey((int)MailGroupType.PLAYER_GROUP, partner.role_id)].GroupMail.mails;
		Assert.Equal("Meet at the strait", thread[0].content);
		Assert.Equal(Game.Instance.ClientRoleInfo.role_id, thread[0].fromer_id);
		Assert.Equal(ServerWorld.PartnerName, thread[0].to);
	}

	[Fact]
	public void Job33_AFoughtBattleIsReplayedFromItsFightScript()
	{
		Client.LogIn();
		// a battle the world fought (no request of the client fights one): the role's 20 ships of type 1 won
		S2CFightResult fight = new S2CFightResult();
		fight.attaker = new S2CFightTeam();
		fight.attaker.roleId.Add(Game.Instance.ClientRoleInfo.role_id);
		S2CFightMember ships = new S2CFightMember();
		ships.troopId = 1;
		ships.pos = 1;
		ships.num = 20;
		ships.level = 1;
		fight.attaker.member.Add(ships);
		fight.defender = new S2CFightTeam();
		fight.result = new PBFightResult();
		fight.result.result = true;
		ServerWorld world = Client.Server.World;
		int fightId = world.RecordFight(fight);

		// MailInfoWar.ClickPlayBattleBtn / WorldBattleTip
		Game.S2CFightResult = null;
		GameSendMsg.C2SShowFight(fightId);
		Client.Pump(() => Game.S2CFightResult != null);
		Assert.Equal(Game.Instance.ClientRoleInfo.role_id, Game.S2CFightResult.attaker.roleId[0]);
		Assert.Equal(20, Game.S2CFightResult.attaker.member[0].num);
		Assert.True(Game.S2CFightResult.result.result);
		// the Loading scene takes the replay to the battle scene
		Client.Pump(() => Application.loadedLevelName == "BattleScene");

		// and back to the city, as BattleUICtl's close does
		Singleton<LoadingMgr>.Instance.NextScene = GamePlayerConfig.CitySceneName;
		Application.LoadLevel("Loading");
		Client.Pump(() => Application.loadedLevelName == GamePlayerConfig.CitySceneName);
		Client.Settle();
	}

	[Fact]
	public void Job34_APlayerFoundByNameShowsHisProfile()
	{
		Client.LogIn();
		bool found = false;
		S2COtherAttbrInfo profile = null;
		Game.OnS2CSearchPlayerList search = () => found = true;
		Game.OnOtherRoleDateInfo view = info => profile = info;
		Game.Instance.playerList += search;
		Game.Instance.OtherRoleDateInfo += view;
		try
		{
			GameSendMsg.C2SSearchPlayer(ServerWorld.PartnerName);
			Client.Pump(() => found);
			PBPlayerInfo partner = Game.AlliancesMgr.SendInvites.Single(p => p.role_name == ServerWorld.PartnerName);

			// RoleOtherAttrbute.InitOtherAttrbute
			GameSendMsg.GetOtherRoleBoosts(partner.user_id, partner.role_id);
			Client.Pump(() => profile != null);
		}
		finally
		{
			Game.Instance.playerList -= search;
			Game.Instance.OtherRoleDateInfo -= view;
		}
		Assert.Equal(ServerWorld.PartnerName, profile.name);
		Assert.NotEmpty(profile.role_datas);
	}

	[Fact]
	public void Job35_OwnRankingHoldsAPlaceForEachStatistic()
	{
		Client.LogIn();
		bool ranked = false;
		Game.OnS2CUserRankingDel handler = () => ranked = true;
		Game.Instance.OnS2CUserRankingEvt += handler;
		try
		{
			GameSendMsg.C2SSendUserRanking(Game.Instance.ClientRoleInfo.role_id);
			Client.Pump(() => ranked);
		}
		finally
		{
			Game.Instance.OnS2CUserRankingEvt -= handler;
		}
		Assert.NotEmpty(Game.RankingMgr.userRanking);
		Assert.All(Game.RankingMgr.userRanking, place => Assert.True(Game.Instance.RoleData.ContainsKey(place.Key) && place.Value >= 0));
	}

	[Fact]
	public void Job35_ACheckedNameBecomesTheCommandersName()
	{
		Client.LogIn();
		string name = "Renamed" + Game.Instance.ClientRoleInfo.role_id % 1000;
		bool checkedName = false;
		string renamed = null;
		Game.OnStrongholdCheckName check = () => checkedName = true;
		// StrongholdChangeName.ChangeNameSuccess keeps the new name
		Game.OnS2CStrongholdChangeName change = n => { renamed = n; Game.Instance.ClientRoleInfo.city_name = n; };
		Game.Instance.StrongholdCheckName += check;
		Game.Instance.StrongholdChangeName += change;
		try
		{
			GameSendMsg.C2SCheckName(name);
			Client.Pump(() => checkedName);
			GameSendMsg.C2SChangeName(name);
			Client.Pump(() => renamed != null);
		}
		finally
		{
			Game.Instance.StrongholdCheckName -= check;
			Game.Instance.StrongholdChangeName -= change;
		}
		Assert.Equal(name, renamed);
		Assert.Equal(name, Game.Instance.ClientRoleInfo.city_name);
	}

	[Fact]
	public void Job36_AStatisticsDetailListsTheRankersWithTheOwnPlace()
	{
		Client.LogIn();
		bool leaders = false;
		bool detail = false;
		int statistic = 0;
		Game.OnS2CPlayerRankingDel top = () => leaders = true;
		Game.OnS2CRankingDetailDel slice = () => detail = true;
		Game.Instance.OnS2CPlayerRankingEvt += top;
		Game.Instance.OnS2CRankingDetailEvt += slice;
		try
		{
			GameSendMsg.C2SSendRankings();
			Client.Pump(() => leaders);
			statistic = Game.RankingMgr.userDict.Keys.First();

			// RankingDetailClick: 1 = the players' ranking
			GameSendMsg.C2SSendRankingDetail(1, statistic);
			Client.Pump(() => detail);
		}
		finally
		{
			Game.Instance.OnS2CPlayerRankingEvt -= top;
			Game.Instance.OnS2CRankingDetailEvt -= slice;
		}
		S2CRankingDetail ranking = Game.RankingMgr.rankDetail;
		Assert.Contains(ranking.ranker, r => r.role_name == ServerWorld.PartnerName);
		Assert.Equal(Game.Instance.ClientRoleInfo.role_id, ranking.ranker[ranking.myRanking - 1].role_id);
		Assert.Equal(ranking.ranker[0].role_id, Game.RankingMgr.userDict[statistic].role_id);
	}

	[Fact]
	public void Job37_ATitleGrantedToAPlayerIsListedAsHisAndLeavesTheGrantersOwn()
	{
		Client.LogIn();
		PBPlayerInfo partner = Partner();
		int own = Game.Instance.ClientRoleInfo.title;
		int granted = -1;
		S2CTitles titles = null;
		Game.OnSetTitleSuccess set = id => granted = id;
		Game.OnGetTitleInfo get = info => titles = info;
		Game.Instance.SetTitleSuccess += set;
		Game.Instance.GetTitleInfo += get;
		try
		{
			// MiracleNameUI / RoleTitlePanelList
			GameSendMsg.C2SSetTitle(partner.user_id, partner.role_id, partner.role_name, 2);
			Client.Pump(() => granted != -1);
			GameSendMsg.C2SGetTitles();
			Client.Pump(() => titles != null);
		}
		finally
		{
			Game.Instance.SetTitleSuccess -= set;
			Game.Instance.GetTitleInfo -= get;
		}
		Assert.Equal(2, granted);
		Assert.Equal(own, Game.Instance.ClientRoleInfo.title);
		Assert.Contains(titles.titles, t => t.title == 2 && t.roleId == partner.role_id);
	}

	[Fact]
	public void Job33_AFleetThatBeatsAPirateIsReportedWithItsFightForTheReplay()
	{
		Client.LogIn();
		PBPoint city = Game.Instance.ClientRoleInfo.point;
		S2CMaillInfo report = null;
		Game.OnMailNew onMail = m => report = m.accessory != null && m.accessory.fightMail != null ? m : report;
		Game.Instance.MailNewEvent += onMail;
		PBMarchInfo march;
		try
		{
			// the fleet of formation 5 against the pirate of PirateData 1 (10 ships)
			march = WorldJobsTests.SendFleet(WorldMarchEnum.PVEAttack, 5, city.x + 3, city.y - 3, 1);
			Client.Pump(() => report != null);
		}
		finally
		{
			Game.Instance.MailNewEvent -= onMail;
		}
		Assert.Equal(1, report.accessory.fightMail.defenser.leader.pirateId);
		// MailInfoWar.ClickPlayBattleBtn
		Game.S2CFightResult = null;
		GameSendMsg.C2SShowFight(report.accessory.fightMail.fightId);
		Client.Pump(() => Game.S2CFightResult != null);
		Assert.True(Game.S2CFightResult.result.result);
		Assert.Equal(march.troop.Count, Game.S2CFightResult.attaker.member.Count);
		Assert.Equal(10, Game.S2CFightResult.defender.member[0].num);
		Client.Pump(() => Application.loadedLevelName == "BattleScene");
		Singleton<LoadingMgr>.Instance.NextScene = GamePlayerConfig.CitySceneName;
		Application.LoadLevel("Loading");
		Client.Pump(() => Application.loadedLevelName == GamePlayerConfig.CitySceneName);
		WorldJobsTests.Until(march.marchId, (int)MarchState.MILITARY_STATE_RETREAT_FINISH);
	}
}
