using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using net_pb;
using UnityEngine;
using Xunit;

/// <summary>
/// Chat, friends, mail, other players, own profile, rankings and titles, each through
/// the request its screen sends and the Game event its screen subscribes to.
/// </summary>
public class SocialJobsTests
{
	// the fleet that takes the great wonder (the world tests send formations 1-11)
	const int KingsFormation = 12;

	/// <summary>The server's second role, found as ChatInvites finds a player (GetPlayerListInfo).</summary>
	internal static PBPlayerInfo Partner(string name = ServerWorld.PartnerName)
	{
		S2CPlayerInfoList found = null;
		Game.OnS2CSearchFriend handler = info => found = info;
		Game.Instance.SearchFriend += handler;
		try
		{
			GameSendMsg.GetPlayerListInfo(name);
			Client.Pump(() => found != null);
		}
		finally
		{
			Game.Instance.SearchFriend -= handler;
		}
		return found.players.Single(p => p.role_name == name);
	}

	/// <summary>A button of the main screen's chat bar (ChatUI) by its name: the channel button, the chat rooms' button.</summary>
	static GameObject ChatBarButton(string name)
	{
		return ChatUI.Instance.transform.Find(name).gameObject;
	}

	/// <summary>
	/// A press of the chat bar's panel of a channel (KingdomPanel, AlliancePanel), which opens the chat on that channel; a
	/// panel that the channel button hid is shown again by pressing it.
	/// </summary>
	static void PressChatPanel(GameObject panel)
	{
		for (int press = 0; press < 2 && !panel.activeInHierarchy; press++)
		{
			Client.Press(ChatBarButton("ChannelBtn"));
		}
		Client.Press(panel);
	}

	/// <summary>The main screen's chat bar opens the chat on a channel (a press of its panel); the chat's send button sends the line.</summary>
	static void SendFromTheChat(GameObject panel, string line)
	{
		PBChatMessage got = null;
		Game.OnS2CChatUpdate handler = info => got = info;
		Game.Instance.ChatUpdate += handler;
		try
		{
			PressChatPanel(panel);
			ChatRoom chat = Object.FindObjectOfType<ChatRoom>();
			chat.input.value = line;
			chat.SendMessage("ClickSend");
			Client.Pump(() => got != null);
		}
		finally
		{
			Game.Instance.ChatUpdate -= handler;
		}
	}

	[Fact]
	public void KingdomChatSentReachesTheKingdomChannelUnderTheSendersName()
	{
		AllianceJobsTests.BeLeader();
		string name = Game.Instance.ClientRoleInfo.city_name;
		// each line shows as its channel's last in the main screen's chat bar
		SendFromTheChat(ChatUI.Instance.KingdomPanel, "Fair winds to the kingdom");
		Assert.EndsWith(name + ": Fair winds to the kingdom", ChatUI.Instance.KingdomMessage2.text);
		SendFromTheChat(ChatUI.Instance.AlliancePanel, "All hands on deck");
		Assert.EndsWith(name + ": All hands on deck", ChatUI.Instance.AllianceMessage2.text);
		WorldUIMain.Instance.CloseAllUIPanel();
		// the channel button shows one channel's panel, then the other's, its label naming the channel shown
		GameObject channel = ChatBarButton("ChannelBtn");
		Client.Press(channel);
		bool kingdom = ChatUI.Instance.KingdomPanel.activeSelf;
		Assert.NotEqual(kingdom, ChatUI.Instance.AlliancePanel.activeSelf);
		Assert.Equal(ExlDataMgr.GetText(kingdom ? 1844 : 1845), ChatUI.Instance.BtnLabel.text);
		Client.Press(channel);
		Assert.Equal(!kingdom, ChatUI.Instance.KingdomPanel.activeSelf);
		Assert.Equal(kingdom, ChatUI.Instance.AlliancePanel.activeSelf);
		Assert.Equal(ExlDataMgr.GetText(kingdom ? 1845 : 1844), ChatUI.Instance.BtnLabel.text);
		PBChatMessage last = Game.ChatMgr.KingdomChatList.Last();
		Assert.Equal("Fair winds to the kingdom", last.content);
		Assert.Equal(Game.Instance.ClientRoleInfo.role_id, last.role_id);
		Assert.Equal(Game.Instance.ClientRoleInfo.city_name, last.role_name);
		// a player's line is shown as its text, not rebuilt as an announcement (Chating, ChatUI)
		Assert.NotEqual(1, last.display_type);
		Assert.Equal((int)EPBChatDisplayType.Text, last.display_type);
	}

	[Fact]
	public void AChatRoomIsCreatedJoinedAndWelcomedAsItsLimitsLet()
	{
		Client.LogIn();
		string name = "Room " + Game.Instance.ClientRoleInfo.role_id % 1000;
		S2CChatRoomInfo updated = null;
		Game.OnS2CChatRoomUpdate update = info => updated = info;
		Game.Instance.ChatRoomUpdate += update;
		// the chat bar's rooms' button lists the player's rooms in the room tab; a room's row opens its chat, which asks its lines
		ChatRoomChat OpenRoom(string room)
		{
			Client.Press(ChatBarButton("ChatRoomBtn"));
			Object.FindObjectOfType<ChatRoom>().RoomsParent.GetComponentsInChildren<ChatContact>().Single(x => x._name.text == room).SendMessage("OnClick");
			return Object.FindObjectOfType<ChatRoomChat>();
		}
		bool Shows(ChatRoomChat room, string line) => room.ListParent.GetComponentsInChildren<Chating>().Any(x => x.Message.text == line);
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.IO.TextWriter console = System.Console.Error;
		System.Console.SetError(log);
		try
		{
			// the chat bar's room button, the room tab's create button and ChatCreatRoom's: the player owns the new room
			Client.Press(ChatBarButton("ChatRoomBtn"));
			Object.FindObjectOfType<ChatRoom>().SendMessage("ClickCreatRoom");
			ChatCreatRoom create = Object.FindObjectOfType<ChatCreatRoom>();
			create.input1.value = name;
			create.input2.value = "Ahoy";
			create.SendMessage("ClickCreat");
			Client.Pump(() => updated != null);
			S2CChatRoomInfo own = Game.ChatMgr.ChatRooms[updated.chatRoom_id];
			Assert.Equal(name, own.name);
			Assert.Equal("Ahoy", own.welcome);
			// a room needs a name ("Enter a name."), and one not taken
			Assert.Equal(9008, ItemsJobsTests.Refusal(() => GameSendMsg.C2SChatCreatRoom("", "Ahoy")));
			Assert.Equal(9002, ItemsJobsTests.Refusal(() => GameSendMsg.C2SChatCreatRoom(name, "Ahoy")));

			// the room's chat from its row, its welcome button and ChatEditWelcome's: the chat shows the new welcome
			ChatRoomChat room = OpenRoom(name);
			Assert.Equal("Ahoy", room.WelcomeLabel.text);
			room.SendMessage("ClickEditWelcome");
			ChatEditWelcome welcome = Object.FindObjectOfType<ChatEditWelcome>();
			welcome.input.value = "Fair winds";
			welcome.SendMessage("ClickRename");
			Client.Pump(() => room.WelcomeLabel.text == "Fair winds");

			// the welcome of a room that does not exist is refused
			updated = null;
			GameSendMsg.C2SChatRoomWelcome(own.chatRoom_id + 1000, "Nobody hears");
			Client.Settle();
			Assert.Null(updated);

			// the room tab's join button and ChatJoinRoom's: another role's room, as a user
			Client.Press(ChatBarButton("ChatRoomBtn"));
			Object.FindObjectOfType<ChatRoom>().SendMessage("ClickJoinRoom");
			ChatJoinRoom join = Object.FindObjectOfType<ChatJoinRoom>();
			join.input.value = ServerWorld.PartnerRoomName;
			join.SendMessage("ClickJoin");
			Client.Pump(() => updated != null);
			S2CChatRoomInfo joined = Game.ChatMgr.ChatRooms[updated.chatRoom_id];
			Assert.Equal("Welcome aboard, sailors.", joined.welcome);

			// a user may not set its welcome (ChatroomLimit)
			updated = null;
			GameSendMsg.C2SChatRoomWelcome(joined.chatRoom_id, "Mine now");
			Client.Settle();
			Assert.Null(updated);
			Assert.Equal("Welcome aboard, sailors.", Game.ChatMgr.ChatRooms[joined.chatRoom_id].welcome);

			// the joined room's row opens its chat with its earlier lines (the join announcement); a line sent shows in it
			room = OpenRoom(ServerWorld.PartnerRoomName);
			Client.Pump(() => Shows(room, Game.Instance.ClientRoleInfo.city_name + " joined the chat room."));
			room.input.value = "Hello harbour";
			room.SendMessage("ClickSend");
			Client.Pump(() => Shows(room, "Hello harbour"));
			// the room created first is still listed
			Assert.Equal("Fair winds", OpenRoom(name).WelcomeLabel.text);
		}
		finally
		{
			System.Console.SetError(console);
			Game.Instance.ChatRoomUpdate -= update;
		}
		// the screens opened with no exception (their title bars, ChatTitle, inited)
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void AFriendInvitationIsListedAsSentUntilRevoked()
	{
		Client.LogIn();
		PBPlayerInfo partner = Partner();
		// the chat bar's friends button, the friends' invite button: the search lists the player found, whose row invites him
		// (the list is waited for itself: the friends' screen's own lists raise its update too)
		Client.Press(ChatUI.Instance.ContactIcon);
		Object.FindObjectOfType<ChatManage>().SendMessage("ClickInvite");
		ChatInvites search = Object.FindObjectOfType<ChatInvites>();
		search.input.value = ServerWorld.PartnerName;
		search.SendMessage("ClickSearch");
		ChatSearchResult row = null;
		Client.Pump(() => (row = search.ListParent.GetComponentsInChildren<ChatSearchResult>().FirstOrDefault(r => r.des.text.EndsWith(ServerWorld.PartnerName))) != null);
		row.SendMessage("ClickInvite");
		Client.Pump(() => Game.FriendMgr.YaoqingList.Exists(a => a.invite_id == partner.role_id && a.name == ServerWorld.PartnerName));
		WorldUIMain.Instance.CloseAllUIPanel();

		GameSendMsg.C2SFriendRevoke(partner.role_id);
		Client.Pump(() => !Game.FriendMgr.YaoqingList.Exists(a => a.invite_id == partner.role_id));
	}

	[Fact]
	public void InvitationsFromOtherRolesAreAcceptedOrRejectedAndAFriendDeleted()
	{
		Client.LogIn();
		// the roles the server plays invited the player as he entered the game (ChatYaoqing's list)
		Assert.True(Game.FriendMgr.BeiyaoqingList.Count >= 2);
		S2CFriendApply first = Game.FriendMgr.BeiyaoqingList[0];
		S2CFriendApply second = Game.FriendMgr.BeiyaoqingList[1];
		S2CFriendInfo befriended = null;
		long deleted = 0;
		bool listed = false;
		Game.OnS2CFriendUpdate update = info => befriended = info;
		Game.OnS2CFriendDelete delete = id => deleted = id;
		Game.OnS2CFriendBeiyaoqingUpdate invitations = () => listed = true;
		Game.Instance.FriendUpdate += update;
		Game.Instance.FriendDelete += delete;
		Game.Instance.FriendBeiyaoqingUpdate += invitations;
		try
		{
			// ChatYaoqing: accept the first, reject the second
			GameSendMsg.C2SFriendAccept(first.invite_id);
			Client.Pump(() => befriended != null);
			Assert.Equal(first.invite_id, befriended.role_id);
			Assert.Contains(Game.FriendMgr.FriendList, f => f.role_id == first.invite_id);
			GameSendMsg.C2SFriendReject(second.invite_id);
			Client.Pump(() => listed && !Game.FriendMgr.BeiyaoqingList.Contains(second));

			// an invitation no longer standing is refused
			befriended = null;
			GameSendMsg.C2SFriendAccept(second.invite_id);
			Client.Settle();
			Assert.Null(befriended);

			// ChatDeleteContact
			GameSendMsg.C2SFriendDelete(first.invite_id);
			Client.Pump(() => deleted != 0);
			Assert.Equal(first.invite_id, deleted);
			Assert.DoesNotContain(Game.FriendMgr.FriendList, f => f.role_id == first.invite_id);
		}
		finally
		{
			Game.Instance.FriendUpdate -= update;
			Game.Instance.FriendDelete -= delete;
			Game.Instance.FriendBeiyaoqingUpdate -= invitations;
		}
	}

	[Fact]
	public void AnInvitedPlayerAnswersByBecomingAFriend()
	{
		Client.LogIn();
		PBPlayerInfo partner = Partner();
		S2CFriendInfo befriended = null;
		long deleted = 0;
		Game.OnS2CFriendUpdate update = info => befriended = info;
		Game.OnS2CFriendDelete delete = id => deleted = id;
		Game.Instance.FriendUpdate += update;
		Game.Instance.FriendDelete += delete;
		try
		{
			GameSendMsg.C2SFriendInvite(partner.role_id, partner.user_id, partner.role_name, string.Empty, partner.avatar);
			Client.Pump(() => befriended != null);
			Assert.Equal(partner.role_id, befriended.role_id);
			Assert.DoesNotContain(Game.FriendMgr.YaoqingList, a => a.invite_id == partner.role_id);
			Assert.Contains(Game.FriendMgr.FriendList, f => f.role_id == partner.role_id);
			// the chat bar's friends button lists the friend, whose row opens the friend's chat: it shows the private lines
			// (one sent from it), not the friend's lines of other channels (one of the kingdom's); pressed a second and a
			// third time, its kept screen lists each friend once, from the grid's first cell on
			for (int press = 0; press < 3; press++)
			{
				Client.Press(ChatUI.Instance.ContactIcon);
				Client.Opened();
			}
			UIGrid grid = Object.FindObjectOfType<ChatManage>().ContactsParent.GetComponent<UIGrid>();
			Assert.Equal(Enumerable.Range(0, Game.FriendMgr.FriendList.Count).Select(cell => grid.cellWidth * cell),
				grid.GetComponentsInChildren<ChatContact>().Select(r => r.transform.localPosition.x).OrderBy(x => x));
			Assert.Equal(1, grid.GetComponentsInChildren<ChatContact>().Count(r => r.id == partner.role_id));
			Object.FindObjectOfType<ChatManage>().ContactsParent.GetComponentsInChildren<ChatContact>().First(r => r.id == partner.role_id).SendMessage("OnClick");
			ChatRoomChat chat = Object.FindObjectOfType<ChatRoomChat>();
			System.Func<string, bool> shows = line => chat.ListParent.GetComponentsInChildren<Chating>().Any(x => x.Message.text == line);
			chat.input.value = "Ahoy, friend";
			chat.SendMessage("ClickSend");
			Client.Pump(() => shows("Ahoy, friend"));
			PBChatMessage kingdom = new PBChatMessage { type = (int)EPBChatType.PBType_Kingdom, role_id = partner.role_id, role_name = partner.role_name, content = "Fair winds, all", display_type = (int)EPBChatDisplayType.Text };
			CitySceneTests.Role().SocialConnection.Send(S2C_ActionEnumEnum.S2C_CHAT_RESP, kingdom, "the friend's kingdom line");
			Client.Pump(() => Game.ChatMgr.KingdomChatList.Exists(m => m.content == kingdom.content));
			Assert.False(shows(kingdom.content));
		}
		finally
		{
			WorldUIMain.Instance.CloseAllUIPanel();
			if (befriended != null)
			{
				GameSendMsg.C2SFriendDelete(partner.role_id);
				Client.Pump(() => deleted != 0);
			}
			Game.Instance.FriendUpdate -= update;
			Game.Instance.FriendDelete -= delete;
		}
	}

	[Fact]
	public void BlockingAPlayerDropsTheInvitationToHimAndUnblockingTakesHimOffTheList()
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
	public void AMailSentToAPlayerStandsInTheThreadWithHim()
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
			// a mail to a role that is not there is refused
			GameSendMsg.MailSend((int)ChatChannel.CHAT_CHANNEL_PRIVATE, 1, string.Empty, "Nobody reads this");
			Client.Settle();
			Assert.Null(sent);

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
	public void AThreadRedrawnAfterASendLoadsItsOlderMailAfterTheRowsItShows()
	{
		Client.LogIn();
		PBPlayerInfo partner = Partner();
		int sent = 0;
		int listed = 0;
		S2CGroupMail more = null;
		Game.OnMailSend send = info => sent++;
		Game.OnMailList list = () => listed++;
		Game.OnMailListLoadMore load = m => more = m;
		Game.Instance.MailSend += send;
		Game.Instance.MailList += list;
		Game.Instance.MailListLoadMore += load;
		try
		{
			// a thread of more than a page (10)
			for (int i = 1; i <= 12; i++)
			{
				GameSendMsg.MailSend((int)ChatChannel.CHAT_CHANNEL_PRIVATE, partner.role_id, string.Empty, "Log " + i);
				Client.Pump(() => sent == i);
			}
			// opened as his profile's mail button opens it (RoleOtherAttrbute.ClickMailBtn); a mail sent from it redraws it,
			// then lists its first page again
			MailPlayerInboxPlayer thread = (MailPlayerInboxPlayer)WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Mail/MailPlayerInboxPlayer", 0);
			thread.InitSendPlayer(partner.role_name, string.Empty, partner.role_id);
			Client.Pump(() => listed == 1);
			thread.MailSendInput.value = "Log 13";
			thread.OnClickMailSendBtn();
			Client.Pump(() => listed == 2);
			// its load more (ClickLoadMore) asks for the mails after the 10 rows shown
			thread.SendMessage("ClickLoadMore");
			Client.Pump(() => more != null);
			List<S2CMaillInfo> cached = Game.MailMgr.MailGroupList[new MailGroupKey((int)MailGroupType.PLAYER_GROUP, partner.role_id)].GroupMail.mails;
			Assert.True(cached.Count > 10);
			Assert.Equal(cached.Select(m => m.content).OrderBy(c => c), thread.PlayerMailTable.GetComponentsInChildren<MailPlayerInboxPlayerList>().Select(r => r.DesLabel.text).OrderBy(c => c));
			thread.OnClickCloseBtn();
		}
		finally
		{
			Game.Instance.MailSend -= send;
			Game.Instance.MailList -= list;
			Game.Instance.MailListLoadMore -= load;
			WorldUIMain.Instance.CloseAllUIPanel();
		}
	}

	[Fact]
	public void TheAllianceButtonOpensTheAllianceThread()
	{
		Client.LogIn();
		bool created = false;
		bool own = !Game.AlliancesMgr.AllianceState;
		S2CMaillInfo sent = null;
		bool listed = false;
		Game.OnS2CAllianceJoinOrCreate create = () => created = true;
		Game.OnMailSend send = info => sent = info;
		Game.OnMailList list = () => listed = true;
		Game.Instance.AllianceJoinOrCreate += create;
		Game.Instance.MailSend += send;
		Game.Instance.MailList += list;
		try
		{
			if (own)
			{
				GameSendMsg.C2SCreatAlliance("Mail Fleet " + Game.Instance.ClientRoleInfo.role_id % 1000, "ML", "1");
				Client.Pump(() => created);
			}
			GameSendMsg.MailSend((int)ChatChannel.CHAT_CHANNEL_ALLIANCE, 0, string.Empty, "All hands to the harbour");
			Client.Pump(() => sent != null);

			// a muted player's thread with a player outside the alliance shows the mute panel in place of its list
			int mutedUntil = Game.Instance.ClientRoleInfo.next_talking_time;
			Game.Instance.ClientRoleInfo.next_talking_time = (int)(Game.GetServerTimeSeconds() / 1000) + 3600;
			try
			{
				PBPlayerInfo partner = Partner();
				MailPlayerInboxPlayer panel = (MailPlayerInboxPlayer)WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Mail/MailPlayerInboxPlayer", 0);
				panel.InitSendPlayer(partner.role_name, string.Empty, partner.role_id);
				Assert.True(panel.GagPanel.activeSelf);
				WorldUIMain.Instance.CloseAllUIPanel();

				// the bar's alliance button (AllianceClickUI) opens the alliance thread before the alliance screen
				AllianceMainUI alliance = Assert.IsType<AllianceMainUI>(Client.PressBar(null));
				Client.Pump(() => listed);
				// whose mail button (ClickMailAllBtn) shows the alliance's thread in the same panel, listed and open to him
				alliance.SendMessage("ClickMailAllBtn");
				Assert.True(panel.ListPanel.activeSelf);
				Assert.False(panel.GagPanel.activeSelf);
				Assert.True(panel.SendBtn.isEnabled);
			}
			finally
			{
				Game.Instance.ClientRoleInfo.next_talking_time = mutedUntil;
			}
			WorldUIMain.Instance.CloseAllUIPanel();
			List<S2CMaillInfo> thread = Game.MailMgr.MailGroupList[new MailGroupKey((int)MailGroupType.PLAYER_ALLIANCE_GROUP, Game.AlliancesMgr.AllianceInfo.id)].GroupMail.mails;
			Assert.Equal("All hands to the harbour", thread[0].content);
		}
		finally
		{
			if (own && created)
			{
				bool gone = false;
				Game.OnAllianceDisMiss dismiss = () => gone = true;
				Game.Instance.AllianceDisMiss += dismiss;
				GameSendMsg.C2SAllianceOperate((int)S2CAllianceAction.AA_DISMISS, 0, string.Empty, string.Empty, null, string.Empty, null);
				Client.Pump(() => gone);
				Game.Instance.AllianceDisMiss -= dismiss;
			}
			Game.Instance.AllianceJoinOrCreate -= create;
			Game.Instance.MailSend -= send;
			Game.Instance.MailList -= list;
		}
	}

	/// <summary>The mail that a request leaves, as the server sends it new.</summary>
	static S2CMaillInfo NewMail(System.Func<S2CMaillInfo, bool> which, System.Action send)
	{
		S2CMaillInfo mail = null;
		Game.OnMailNew onMail = m => mail = mail == null && which(m) ? m : mail;
		Game.Instance.MailNewEvent += onMail;
		try
		{
			send();
			Client.Pump(() => mail != null);
		}
		finally
		{
			Game.Instance.MailNewEvent -= onMail;
		}
		return mail;
	}

	/// <summary>
	/// The mail groups screen opened by the bar's mail tab (TabBarController.OnClick): its row of a group, once listed.
	/// </summary>
	internal static MailGroupItem GroupRow(int group, long arg)
	{
		MailGroupUI groups = (MailGroupUI)Client.PressBar("Prefabs/Mail/MailGroupUI");
		GameObject row = null;
		Client.Pump(() => groups.GroupItemList.TryGetValue(new MailGroupKey(group, arg), out row));
		// its opening over, as before a player's tap
		Client.Opened();
		return row.GetComponent<MailGroupItem>();
	}

	/// <summary>
	/// A mail's row tapped (MailList.OnClick) in its group's list (MailUI, opened by its group's row in the groups screen):
	/// the view that the opened mail opens.
	/// </summary>
	internal static T Tap<T>(S2CMaillInfo mail) where T : ComponentBase
	{
		GroupRow(mail.group, mail.arg).SendMessage("OnClick");
		MailList row = null;
		Client.Pump(() => (row = MailUI.Instance.MailListParents.GetComponentsInChildren<MailList>().FirstOrDefault(r => r.MailId == mail.id)) != null);
		bool opened = false;
		Game.OnMailOpen onOpen = m => opened = opened || m.id == mail.id;
		Game.Instance.MailOpen += onOpen;
		try
		{
			row.SendMessage("OnClick");
			Client.Pump(() => opened);
		}
		finally
		{
			Game.Instance.MailOpen -= onOpen;
		}
		// the view the reply opened (MailMgr.OpenMail), once its opening is over (an earlier view may still be shown)
		Client.Opened();
		return (T)WorldUIMain.Instance.uiPanelStack.Peek().MyComp;
	}

	[Fact]
	public void ATappedReportOrLetterOpensItsOwnViewFilledFromIt()
	{
		Client.LogIn();
		PBPoint city = Game.Instance.ClientRoleInfo.point;
		try
		{
			// a letter to the partner: the writer's copy, in the thread with him
			S2CMaillInfo letter = NewMail(m => m.content == "Bring the charts", () => GameSendMsg.MailSend((int)ChatChannel.CHAT_CHANNEL_PRIVATE, Partner().role_id, string.Empty, "Bring the charts"));
			// the mail tab's groups screen lists the thread by its group's name with its count, one more for a new letter
			MailGroupItem thread = GroupRow(letter.group, letter.arg);
			Assert.Equal("Players", thread.GroupNameLab.text);
			int letters = int.Parse(thread.CountLab.text);
			NewMail(m => m.content == "And the compass", () => GameSendMsg.MailSend((int)ChatChannel.CHAT_CHANNEL_PRIVATE, Partner().role_id, string.Empty, "And the compass"));
			Assert.Equal((letters + 1).ToString(), thread.CountLab.text);
			Assert.Equal("Bring the charts", Tap<MailPlayerInbox>(letter).MailDecLabel.text);
			WorldUIMain.Instance.CloseAllUIPanel();
			// a pirate's raid on the city (as ScreensTests raises one): the battle report names the pirate
			S2CMaillInfo war = NewMail(m => m.accessory != null && m.accessory.fightMail != null, () => GameSendMsg.C2SPointAndType(city.x + 3, city.y + 3, city.x, city.y, (int)(Game.GetServerTimeSeconds() / 1000), 1, 0, 1));
			Assert.Equal("Battle reports", GroupRow(war.group, war.arg).GroupNameLab.text);
			Assert.Equal(ExlField_PirateData.GetPirateNameByID(war.accessory.fightMail.attacker.leader.pirateId), Tap<MailInfoWar>(war).EnemyNameLabel.text);
			WorldUIMain.Instance.CloseAllUIPanel();
			// a scout of another's city (WorldScoutUI.OnScout): the scout report names its holder and point
			PBRss other = WorldJobsTests.FindAround().rsses.Find(r => r.type == (int)PBResType.RES_CITY && r.roleId != Game.Instance.ClientRoleInfo.role_id);
			WorldUnit at = World.TransformLandToUnit(other.point.x, other.point.y);
			S2CMaillInfo scout = NewMail(m => m.accessory != null && m.accessory.watchMail != null, () => GameSendMsg.C2SMarch(WorldMarchEnum.Scout, at.x, at.y, other.roleId, -1, 0, 0, null, 0, -1, null));
			MailInfoSpyOnSuccess spy = Tap<MailInfoSpyOnSuccess>(scout);
			Assert.EndsWith(other.roleName, spy.MailTitleLabel.text);
			Assert.Equal(string.Format("At ({0}, {1})", other.point.x, other.point.y), spy.MailSubTitleLabel.text);
		}
		finally
		{
			WorldUIMain.Instance.CloseAllUIPanel();
		}
	}

	// the report's power-up button (MailInfoWar.OnclickUpButton): its carriers row, as its other rows, closes the report
	// and itself in the city and points the quest bar's guide at the carrier base (AjustQuest.GotoBuilding)
	[Fact]
	public void TheReportsCarrierPowerUpPointsAtTheCarrierBase()
	{
		Client.LogIn();
		PBPoint city = Game.Instance.ClientRoleInfo.point;
		S2CMaillInfo war = NewMail(m => m.accessory != null && m.accessory.fightMail != null, () => GameSendMsg.C2SPointAndType(city.x + 3, city.y - 3, city.x, city.y, (int)(Game.GetServerTimeSeconds() / 1000), 1, 0, 1));
		System.Reflection.FieldInfo target = typeof(AjustQuest).GetField("Target", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		GameObject carrierBase = CityMainManager.Instance.BuildingList.Values.First(b => b.BuildingInfo.type == 1).gameObject;
		try
		{
			Tap<MailInfoWar>(war).OnclickUpButton();
			PowerUpItemUI carriers = null;
			Client.Pump(() => (carriers = Object.FindObjectsOfType<PowerUpItemUI>().FirstOrDefault(i => i.GetComponent<UIButtonMessage>().functionName == "clickCarrierBtn")) != null);
			AjustQuest.Instance.SetTarget(null);
			Client.Press(carriers.gameObject);
			Client.Pump(() => Object.FindObjectOfType<PowerUpUI>() == null && (GameObject)target.GetValue(AjustQuest.Instance) == carrierBase);
			Assert.False(WorldUIMain.Instance.isInWorld);
			Assert.Empty(WorldUIMain.Instance.uiPanelStack);
		}
		finally
		{
			WorldUIMain.Instance.CloseAllUIPanel();
		}
	}

	[Fact]
	public void ASharedReportShowsInAllianceChatAndItsButtonOpensIt()
	{
		AllianceJobsTests.BeLeader();
		PBPoint city = Game.Instance.ClientRoleInfo.point;
		S2CMaillInfo war = NewMail(m => m.accessory != null && m.accessory.fightMail != null, () => GameSendMsg.C2SPointAndType(city.x - 3, city.y + 3, city.x, city.y, (int)(Game.GetServerTimeSeconds() / 1000), 1, 0, 1));
		PBChatMessage line = null;
		Game.OnS2CChatUpdate onChat = m => line = m.mail_id == war.id ? m : line;
		Game.Instance.ChatUpdate += onChat;
		try
		{
			// the report's share button: a line of the alliance chat carrying the mail
			Tap<MailInfoWar>(war).OnClickShareBtn();
			Client.Pump(() => line != null);
			Assert.Equal((int)EPBChatType.PBType_Alliance, line.type);
			// the alliance chat (the chat bar's alliance panel, ChatUI.ClickAlliance, closes the report) shows the line with its mail button
			PressChatPanel(ChatUI.Instance.AlliancePanel);
			Client.Settle();
			Chating row = Object.FindObjectsOfType<Chating>().Single(c => c.MailBtn.activeSelf && c._time == line.time && c.Message.text == line.content);
			Assert.Null(Object.FindObjectOfType<MailInfoWar>());
			row.ClickMailBtn();
			MailInfoWar shared = null;
			Client.Pump(() => (shared = Object.FindObjectOfType<MailInfoWar>()) != null);
			// opened as shared: no delete or share buttons
			Assert.False(shared.BottomBtnPanel.activeSelf);
			Assert.Equal(ExlField_PirateData.GetPirateNameByID(war.accessory.fightMail.attacker.leader.pirateId), shared.EnemyNameLabel.text);
		}
		finally
		{
			Game.Instance.ChatUpdate -= onChat;
			WorldUIMain.Instance.CloseAllUIPanel();
		}
	}

	[Fact]
	public void ABeatenPiratesSpoilsMailIsClaimedOnceFromItsView()
	{
		Client.LogIn();
		PBPoint city = Game.Instance.ClientRoleInfo.point;
		// its way home is short: it may be home before the claims are over
		PBMarchInfo march = null, home = null;
		Game.OnS2CPlayerMarchChange onHome = m => home = march != null && m.marchId == march.marchId && m.state == (int)MarchState.MILITARY_STATE_RETREAT_FINISH ? m : home;
		Game.Instance.S2CPlayerMarchChangeEvt += onHome;
		try
		{
			// the fleet of formation 15 beats the pirate of PirateData 1, which leaves an oil pack (DropItem1)
			S2CMaillInfo spoils = NewMail(m => m.have_reward, () => march = WorldJobsTests.SendFleet(WorldMarchEnum.PVEAttack, 15, city.x - 3, city.y - 3, 1));
			PBReward pack = Assert.Single(spoils.accessory.rewards.rewards);
			Assert.Equal((20001, 1), ((int)pack.arg1, pack.arg2));
			MailPlayerInbox inbox = Tap<MailPlayerInbox>(spoils);
			Assert.Equal("Your fleet beat Raiders Lv1. Claim the spoils it left.", inbox.MailDecLabel.text);
			// its claim button, open after the tap, puts the oil pack in the bag once; a second claim is refused
			Assert.True(inbox.GetRewardBtn.isEnabled);
			int owned = Game.ItemsMgr.ItemOwnCount(20001);
			inbox.OnClickGetBtn();
			Client.Pump(() => !inbox.GetRewardBtn.isEnabled);
			Assert.Equal(owned + 1, Game.ItemsMgr.ItemOwnCount(20001));
			Assert.Equal(CarriersJobsTests.Cue(9005), CarriersJobsTests.Refusal(inbox.OnClickGetBtn));
			Assert.Equal(owned + 1, Game.ItemsMgr.ItemOwnCount(20001));
			WorldUIMain.Instance.CloseAllUIPanel();
			Client.Pump(() => home != null);
		}
		finally
		{
			Game.Instance.S2CPlayerMarchChangeEvt -= onHome;
		}
	}

	/// <summary>Back to the city, as BattleUICtl's close does.</summary>
	static void BackToTheCity()
	{
		Singleton<LoadingMgr>.Instance.NextScene = GamePlayerConfig.CitySceneName;
		Application.LoadLevel("Loading");
		Client.Pump(() => Application.loadedLevelName == GamePlayerConfig.CitySceneName);
		Client.Settle();
	}

	[Fact]
	public void APlayerFoundByNameShowsHisProfileAndHero()
	{
		Client.LogIn();
		bool found = false;
		S2COtherAttbrInfo profile = null;
		S2CHeroInfo hero = null;
		Game.OnS2CSearchPlayerList search = () => found = true;
		Game.OnOtherRoleDateInfo view = info => profile = info;
		Game.OnOtherRoleHeroInfo viewHero = info => hero = info;
		Game.Instance.playerList += search;
		Game.Instance.OtherRoleDateInfo += view;
		Game.Instance.OtherRoleHeroInfo += viewHero;
		// the map around the city (where the partner's fleets hold their posts from the map's first look on)
		S2CRsses map = WorldJobsTests.FindAround();
		try
		{
			// the settings menu's search (More 9, PlayerAddAllianceSearchPanel): a name that fits nobody finds nobody, which it
			// tells; his name finds him
			AccountJobsTests.MoreEntry(9).SendMessage("OnClick");
			PlayerAddAllianceSearchPanel panel = Object.FindObjectOfType<PlayerAddAllianceSearchPanel>();
			panel.PlayerInput.value = "No such captain";
			panel.SendMessage("ClickFindPlayerBtn");
			Client.Pump(() => found);
			Assert.Empty(Game.AlliancesMgr.SendInvites);
			Assert.True(panel.NoResult.activeSelf);
			found = false;
			panel.PlayerInput.value = ServerWorld.PartnerName;
			panel.SendMessage("ClickFindPlayerBtn");
			Client.Pump(() => found);
			PBPlayerInfo partner = Game.AlliancesMgr.SendInvites.Single(p => p.role_name == ServerWorld.PartnerName);

			// his row's tap opens his profile (RoleOtherAttrbute.InitOtherAttrbute), whose hero button shows his hero
			panel.PlayerParents.GetComponentsInChildren<playerItem>().Single(r => r.NameLabel.text.EndsWith(ServerWorld.PartnerName)).OnClick();
			Client.Pump(() => profile != null);
			Object.FindObjectOfType<RoleOtherAttrbute>().SendMessage("ClickHeroBtn");
			Client.Pump(() => hero != null);
			WorldUIMain.Instance.CloseAllWindows();
			Assert.Equal(ServerWorld.PartnerName, profile.name);
			Assert.NotEmpty(profile.role_datas);
			// power as Game.GetTotalPower sums it: the ship counts of the role data (211-215), those of the barracks
			// and formations by class, in the search, on the profile and in the own top bar
			long ships = profile.role_datas.Where(d => d.type >= (int)RoleDataType.ROLE_DATA_CV_COUNT && d.type <= (int)RoleDataType.ROLE_DATA_DD_COUNT).Sum(d => d.data);
			Assert.True(ships > 0);
			Assert.Equal(ships, partner.power);
			Assert.Equal(ships, profile.power);
			Assert.Equal(Game.BarrackMgr.BarrackInfo.Sum(t => (long)t.count) + Game.DockMgr.GetAllWarShipFormationByID(), Game.Instance.GetTotalPower());
			Client.Pump(() => WorldTopCity.Instance.PowerLab.text == GameCoinUtil.ToQianFenHaoString(Game.Instance.GetTotalPower()));
			// his profile screen (WorldUIMain.OnProfile) and the map's window of his city show that power and his kills, the
			// role data that the own profile shows (RoleAttrbute: AttrIndex.Stat_KILL_POWER)
			string kills = GameCoinUtil.ToQianFenHaoString(profile.role_datas.Single(d => d.type == (int)AttrIndex.Stat_KILL_POWER).data);
			Assert.Equal(kills, GameCoinUtil.ToQianFenHaoString(profile.kills));
			profile = null;
			WorldUIMain.Instance.OnProfile(partner.role_id, partner.user_id);
			RoleOtherAttrbute shown = Object.FindObjectOfType<RoleOtherAttrbute>();
			Client.Pump(() => profile != null && shown.powerLab.text == GameCoinUtil.ToQianFenHaoString(ships) && shown.killsLab.text == kills);
			WorldUIMain.Instance.CloseWindowsBase();
			WorldUIMain.Instance.WorldCityInfoLocal(new WorldLandData { res = map.rsses.Find(r => r.type == (int)PBResType.RES_CITY && r.roleId == partner.role_id) });
			WorldLandCityUIInfo city = Object.FindObjectOfType<WorldLandCityUIInfo>();
			Assert.Equal(GameCoinUtil.ToQianFenHaoString(ships), city.Power.text);
			Assert.Equal(kills, city.Kills.text);
			WorldUIMain.Instance.CloseUIWindow(0);

			// a role that is not there is refused
			profile = null;
			GameSendMsg.GetOtherRoleBoosts(0, 1);
			Client.Settle();
			Assert.Null(profile);
		}
		finally
		{
			Game.Instance.playerList -= search;
			Game.Instance.OtherRoleDateInfo -= view;
			Game.Instance.OtherRoleHeroInfo -= viewHero;
			WorldUIMain.Instance.CloseAllUIPanel();
		}
		Assert.Equal(ServerWorld.PartnerName, hero.name);
		Assert.True(hero.level >= 1);
		// RoleOtherHero shows the hero of the avatar's HeroImage row, and the level's experience from Hero
		Assert.Contains(Enumerable.Range(0, ExlDataMgr.HeroImage.GetRowCount()), i => ExlDataMgr.HeroImage.GetRowByIndex(i).GetRowField(ExlField_HeroImage.HeadRes).ToString() == hero.avatar);
		Assert.True(ExlField_Hero.GetHeroReachExp(hero.level + 1) > ExlField_Hero.GetHeroReachExp(hero.level));
	}

	[Fact]
	public void OwnRankingHoldsAPlaceForEachStatistic()
	{
		Client.LogIn();
		bool ranked = false;
		Game.OnS2CUserRankingDel handler = () => ranked = true;
		Game.Instance.OnS2CUserRankingEvt += handler;
		PowerUI screen;
		try
		{
			// the city's top bar's power button (PowerBtnUI.OnClick): the power screen asks for the role's places as it opens
			// (C2SSendUserRanking)
			WorldTopCity.Instance.GetComponentInChildren<PowerBtnUI>().SendMessage("OnClick");
			Client.Pump(() => Object.FindObjectOfType<PowerUI>() != null);
			screen = Object.FindObjectOfType<PowerUI>();
			Client.Pump(() => ranked);
		}
		finally
		{
			Game.Instance.OnS2CUserRankingEvt -= handler;
		}
		Assert.NotEmpty(Game.RankingMgr.userRanking);
		Assert.All(Game.RankingMgr.userRanking, place => Assert.True(Game.Instance.RoleData.ContainsKey(place.Key) && place.Value >= 0));
		// it shows the five powers (role data 35-39: buildings, research, ships, carriers, planes) and their places
		UILabel[] powers = { screen.buildingPower, screen.technologyPower, screen.shipPower, screen.carrierPower, screen.planePower };
		UILabel[] places = { screen.buildingPowerRanking, screen.technologyPowerRanking, screen.shipPowerRanking, screen.carrierPowerRanking, screen.planePowerRanking };
		for (int i = 0; i < powers.Length; i++)
		{
			Assert.Equal(GameCoinUtil.ToQianFenHaoString(Game.Instance.RoleData[35 + i]), powers[i].text);
			Assert.Equal((Game.RankingMgr.userRanking[35 + i] + 1).ToString(), places[i].text);
		}
		// the ships' power is the Power (Ship table) of those in the barracks and formations
		Assert.Equal(Game.BarrackMgr.BarrackInfo.Sum(t => (t.count + Game.DockMgr.GetAllWarShipFormationByID(t.id)) * long.Parse(ExlDataMgr.Ship.GetField(t.id, ExlField_Ship.Power).ToString())), Game.Instance.RoleData[37]);
		Assert.True(Game.Instance.RoleData[35] > 0);
		// its ship button guides to a shipyard, closing it (once its opening tween has put it on the panels' stack)
		Client.Pump(() => WorldUIMain.Instance.uiPanelStack.Count > 0);
		screen.clickShipBtn();
		Client.Pump(() => !screen.gameObject.activeInHierarchy);
	}

	[Fact]
	public void ACheckedNameBecomesTheCommandersName()
	{
		// the leader of an alliance, whose search row and info name its leader
		AllianceJobsTests.BeLeader();
		string name = "Renamed" + Game.Instance.ClientRoleInfo.role_id % 1000;
		int cost = ExlField_Item.GetItemCost(19);
		// the profile (the settings menu's More 1) and its edit button, the rename screen (StrongholdChangeName):
		// its button checks the name, then offers the rename item (19) in ItemSingle, whose use sends the rename; the
		// rename closes the profile
		RoleAttrbute profile = null;
		StrongholdChangeName Edit()
		{
			if (profile == null || !profile.gameObject.activeInHierarchy)
			{
				AccountJobsTests.MoreEntry(1).SendMessage("OnClick");
				profile = Object.FindObjectOfType<RoleAttrbute>();
				Client.Opened();
			}
			profile.EditNaBtn();
			return Object.FindObjectOfType<StrongholdChangeName>();
		}
		StrongholdChangeName screen = Edit();
		bool checkedName = false;
		Game.OnStrongholdCheckName check = () => checkedName = true;
		Game.Instance.StrongholdCheckName += check;
		System.Action<string> rename = newName =>
		{
			checkedName = false;
			screen = Edit();
			screen.InputUserName.value = newName;
			screen.SendMessage("ClickChangeName");
			Client.Pump(() => checkedName);
			Object.FindObjectOfType<ItemSingle>().SendMessage("ClickUseItem");
			Client.Pump(() => Game.Instance.ClientRoleInfo.city_name == newName);
			Client.Pump(() => profile.roleName.text == newName);
			Assert.Equal(newName, profile.roleName.text);
		};
		try
		{
			// another role's name is refused as taken, no name as none ("Enter a name.")
			screen.InputUserName.value = ServerWorld.PartnerName;
			Assert.Equal(9002, ItemsJobsTests.Refusal(() => screen.SendMessage("ClickChangeName")));
			Assert.Equal(9008, ItemsJobsTests.Refusal(() => GameSendMsg.C2SCheckName("")));
			Assert.False(checkedName);
			screen.ClickCloseBtn();

			// with the item bought in the store, the item is used
			int owned = Game.ItemsMgr.ItemOwnCount(19);
			GameSendMsg.C2SItemBuy(19);
			Client.Pump(() => Game.ItemsMgr.ItemOwnCount(19) == owned + 1);
			rename(name);
			Assert.Equal(owned, Game.ItemsMgr.ItemOwnCount(19));
			// with none, ItemSingle's buy mode takes its Cost in gold, and without the gold the rename is refused
			long gold = Game.Instance.ClientRoleInfo.gold;
			rename(name + "B");
			Assert.Equal(gold - cost, Game.Instance.ClientRoleInfo.gold);
			CitySceneTests.WithNoGoldOnTheServer(() => Assert.Equal(-10100, ItemsJobsTests.Refusal(() => GameSendMsg.C2SChangeName(name + "C"))));

			// the settings menu's search (More 9), its alliance tab: his alliance's row names him by his new name,
			// and so does its tap's info screen (AllianceInformation)
			PBAlliance mine = Game.AlliancesMgr.AllianceInfo;
			AccountJobsTests.MoreEntry(9).SendMessage("OnClick");
			PlayerAddAllianceSearchPanel search = Object.FindObjectOfType<PlayerAddAllianceSearchPanel>();
			search.SendMessage("ClickAlliance");
			search.AllianceInput.value = mine.name;
			search.SendMessage("ClickFindAllianceBtn");
			AllianceItem row = null;
			Client.Pump(() => (row = search.AllianceParents.GetComponentsInChildren<AllianceItem>().FirstOrDefault(r => r.AllianceName.text == "(" + mine.tag + ")" + mine.name)) != null);
			Assert.Equal(name + "B", row.AllianceLeader.text);
			row.SendMessage("OnClick");
			Client.Pump(() => Object.FindObjectOfType<AllianceInformation>()?.LeaderLab.text == name + "B");
		}
		finally
		{
			Game.Instance.StrongholdCheckName -= check;
			WorldUIMain.Instance.CloseAllUIPanel();
		}
		Assert.Equal(name + "B", Game.Instance.ClientRoleInfo.city_name);
		// the city's top bar's head opens the profile (WorldTopCity.ClickHeroObj) under the new name
		Client.Press(WorldTopCity.Instance.MyHeadImg.gameObject);
		try
		{
			Client.Opened();
			Assert.Equal(name + "B", Object.FindObjectOfType<RoleAttrbute>().roleName.text);
		}
		finally
		{
			WorldUIMain.Instance.CloseAllUIPanel();
		}
	}

	[Fact]
	public void EachTabListsTheLeadersOfItsStatisticsAndADetailRanksThem()
	{
		Client.LogIn();
		bool players = false;
		bool alliances = false;
		bool detail = false;
		Game.OnS2CPlayerRankingDel top = () => players = true;
		Game.OnS2CAllianceRankingDel topAlliances = () => alliances = true;
		Game.OnS2CRankingDetailDel slice = () => detail = true;
		Game.Instance.OnS2CPlayerRankingEvt += top;
		Game.Instance.OnS2CAllianceRankingEvt += topAlliances;
		Game.Instance.OnS2CRankingDetailEvt += slice;
		try
		{
			// a fleet that beats a pirate (PirateData 1: 10 ships) counts a battle won and 10 ships destroyed
			long won = Game.Instance.RoleData[(int)AttrIndex.Stat_NEW_KILL];
			long destroyed = Game.Instance.RoleData[(int)AttrIndex.Stat_KILL_NUM];
			PBPoint city = Game.Instance.ClientRoleInfo.point;
			PBMarchInfo march = WorldJobsTests.SendFleet(WorldMarchEnum.PVEAttack, 14, city.x - 3, city.y + 3, 1);
			WorldJobsTests.Until(march.marchId, (int)MarchState.MILITARY_STATE_RETREAT_FINISH);
			Assert.Equal(won + 1, Game.Instance.RoleData[(int)AttrIndex.Stat_NEW_KILL]);
			Assert.Equal(destroyed + 10, Game.Instance.RoleData[(int)AttrIndex.Stat_KILL_NUM]);

			// the settings menu's rankings (More 2, RankingUI.Init)
			AccountJobsTests.MoreEntry(2).SendMessage("OnClick");
			RankingUI board = Object.FindObjectOfType<RankingUI>();
			Client.Pump(() => players && alliances);
			Client.Settle();
			// the Stats rows ranked in each tab (If_Rank, Alliance_Rank): players, then alliances
			Assert.True(Game.RankingMgr.userDict.ContainsKey(10));
			Assert.False(Game.RankingMgr.allianceDict.ContainsKey(10));
			Assert.False(string.IsNullOrEmpty(Game.RankingMgr.allianceDict[9].aliance_name));

			// the statistic's row (RankingDetailClick, 1 = the players' ranking) opens its ranking, a row a ranker
			string stat = ExlField_Stats.GetNameByStatsID(10);
			board.worldTalbe.GetComponentsInChildren<RankingDetailClick>().Single(r => r.typeName.text == stat).SendMessage("OnClick");
			Client.Pump(() => detail);
			S2CRankingDetail ranking = Game.RankingMgr.rankDetail;
			RankingDetailItemMsg[] rows = Object.FindObjectOfType<RankingDetailShow>().table.GetComponentsInChildren<RankingDetailItemMsg>();
			Assert.Equal(Game.RankingMgr.RankerList.Count, rows.Length);
			// (the leader's row: the list shows the first twenty, which the allies' fleets that fought raids may fill)
			Assert.Contains(rows, r => r.propertyName.text.EndsWith(ranking.ranker[0].role_name));
			WorldUIMain.Instance.CloseAllUIPanel();
			Assert.Contains(ranking.ranker, r => r.role_name == ServerWorld.PartnerName);
			Assert.Equal(Game.Instance.ClientRoleInfo.role_id, ranking.ranker[ranking.myRanking - 1].role_id);
			Assert.Equal(ranking.ranker[0].role_id, Game.RankingMgr.userDict[10].role_id);
			// the fighter that destroyed most ships leads them (the Partner destroys a few defending its city)
			Assert.Equal(Game.Instance.ClientRoleInfo.role_id, Game.RankingMgr.userDict[10].role_id);
			Assert.Equal(Game.Instance.RoleData[(int)AttrIndex.Stat_KILL_NUM], Game.RankingMgr.userDict[10].value);
			Assert.True(ranking.ranker.Zip(ranking.ranker.Skip(1), (a, b) => a.value >= b.value).All(ordered => ordered));

			// 2 = the alliances' ranking
			detail = false;
			GameSendMsg.C2SSendRankingDetail(2, 9);
			Client.Pump(() => detail);
			Assert.Equal(Game.RankingMgr.allianceDict[9].allianceId, Game.RankingMgr.rankDetail.ranker[0].allianceId);
			Assert.All(Game.RankingMgr.rankDetail.ranker, r => Assert.NotEqual(0, r.allianceId));

			// a statistic the alliance tab does not rank is refused
			detail = false;
			GameSendMsg.C2SSendRankingDetail(2, 10);
			Client.Settle();
			Assert.False(detail);

			// a pirate raid on the city meets an ally's fleet stationed there: each fleet counts what
			// its own ships sank, so that the two add up to the pirate's ships sunk
			PBPlayerInfo ally = AllianceJobsTests.NewAllianceWithMember();
			System.Func<double> kills = () =>
			{
				detail = false;
				GameSendMsg.C2SSendRankingDetail((int)RankingType.PLAYERTYPE, 10);
				Client.Pump(() => detail);
				return Game.RankingMgr.rankDetail.ranker.Where(r => r.role_id == ally.role_id || r.role_id == Game.Instance.ClientRoleInfo.role_id).Sum(r => r.value);
			};
			double before = kills();
			S2CFightMail report = AllianceJobsTests.FightReport(0, () => GameSendMsg.C2SPointAndType(city.x + 3, city.y + 3, city.x, city.y, (int)(Game.GetServerTimeSeconds() / 1000), 1, 0, 1));
			Assert.Equal(ally.role_id, Assert.Single(report.defenser.helper).roleId);
			Assert.Equal(before + report.attacker.leader.lost.Sum(l => l.value), kills());
		}
		finally
		{
			Game.Instance.OnS2CPlayerRankingEvt -= top;
			Game.Instance.OnS2CAllianceRankingEvt -= topAlliances;
			Game.Instance.OnS2CRankingDetailEvt -= slice;
		}
	}

	[Fact]
	public void OnlyTheWondersKingGrantsATitleWhichIsListedAsTheHolders()
	{
		Client.LogIn();
		PBPlayerInfo partner = Partner();
		int granted = -1;
		S2CTitles titles = null;
		Game.OnSetTitleSuccess set = id => granted = id;
		Game.OnGetTitleInfo get = info => titles = info;
		PBMarchInfo march = null;
		Game.OnMiracleTitleList onList = null;
		Game.Instance.SetTitleSuccess += set;
		Game.Instance.GetTitleInfo += get;
		try
		{
			// the king's title is the wonder's, granted by nobody
			GameSendMsg.C2SSetTitle(partner.user_id, partner.role_id, partner.role_name, (int)ProWorldTitle.KING);
			Client.Settle();
			Assert.Equal(-1, granted);

			// the role whose fleet takes the great wonder is crowned and told its title: DockFormationInfo
			// on the wonder's tile (InitSendArmy: a QIJI tile, the wonder's rally of no rally time) and OnMarchGo
			WorldJobsTests.FillFormation(KingsFormation);
			GameSendMsg.C2SMarch(WorldMarchEnum.QijiRally, World.QijiPositionUnit.x, World.QijiPositionUnit.y, 0, 0, KingsFormation, 0, null, 0);
			Client.Pump(() => granted == (int)ProWorldTitle.KING);
			Assert.Equal((int)ProWorldTitle.KING, Game.Instance.ClientRoleInfo.title);
			march = Game.MyMarchListMgr.GetBattleMarchByMarchType((int)WorldMarchEnum.QijiRally);
			Assert.Equal((int)MarchState.MILITARY_STATE_GARRISON, march.state);
			// the wonder window's army button (WorldLandWonderUI.OnViewArmy) lists the fleet that holds it, with its ships
			GameSendMsg.C2SGetWonderMarchs();
			EmbassyList army = null;
			Client.Pump(() => (army = Object.FindObjectOfType<WorldWonderViewArmyUI>()?.TabelParent.GetComponentInChildren<EmbassyList>()) != null);
			Assert.True(army.SendHomeBtn.activeSelf);
			Assert.Equal(march.troop.Count, army.TweenParents.GetComponentsInChildren<EmbassyListTropInfo>().Length);
			WorldUIMain.Instance.CloseUIWindow(0);

			// the king grants a title of the table: a player's profile (OnProfile), its title button, the
			// title's row in RoleTitlePanel and the confirmation (text 1574 with the row's button word);
			// the panel is kept, opened first from Captain Hale's profile and then from the partner's
			RoleTitlePanel panel = null;
			foreach (PBPlayerInfo player in new[] { Partner("Captain Hale"), partner })
			{
				WorldUIMain.Instance.CloseAllUIPanel();
				WorldUIMain.Instance.OnProfile(player.role_id, player.user_id);
				RoleOtherAttrbute profile = UnityEngine.Object.FindObjectOfType<RoleOtherAttrbute>();
				Client.Pump(() => profile.roleName.text == player.role_name && profile.SetTitleBtn.gameObject.activeSelf);
				profile.SendMessage("ClickTitlePanel");
				panel = UnityEngine.Object.FindObjectOfType<RoleTitlePanel>();
			}
			RoleTitlePanelList[] rows = panel.RoleTitleListParents.GetComponentsInChildren<RoleTitlePanelList>();
			Assert.Equal(rows.Length, rows.Select(r => r.TitleId).Distinct().Count());
			RoleTitlePanelList row = rows.First(r => r.TitleId == 201);
			granted = -1;
			row.ClickSetTitleBtn();
			LoginTests.MessageBox(string.Format(ExlDataMgr.GetText(1574), row.TitleBtnLab.text)).m_OkBtn.SendMessage("OnClick");
			Client.Pump(() => granted != -1);
			Assert.Equal(201, granted);
			WorldUIMain.Instance.CloseAllUIPanel();
			granted = -1;
			GameSendMsg.C2SSetTitle(partner.user_id, partner.role_id, partner.role_name, 101);
			Client.Pump(() => granted != -1);
			titles = null;
			GameSendMsg.C2SGetTitles();
			Client.Pump(() => titles != null);

			// the king's confirmations from a player's profile (its title button, then a title's slot): the partner's own
			// title given to Captain Hale (7016), the partner's title removed (7014), a free title given (7015); each profile
			// after another player's, so that its name tells its answer has come
			PBPlayerInfo hale = Partner("Captain Hale");
			bool listed = false;
			onList = () => listed = true;
			Game.Instance.OnMiracleTitleListEvt += onList;
			string admiral = ExlField_Title.GetTitleName(101);
			foreach ((PBPlayerInfo player, int slot, string[] named) in new[] { (hale, 101, new[] { partner.role_name, admiral, hale.role_name }), (partner, 101, new[] { admiral }), (partner, 102, new[] { ExlField_Title.GetTitleName(102) }) })
			{
				WorldUIMain.Instance.CloseAllUIPanel();
				WorldUIMain.Instance.OnProfile(player.role_id, player.user_id);
				RoleOtherAttrbute profile = UnityEngine.Object.FindObjectOfType<RoleOtherAttrbute>();
				Client.Pump(() => profile.roleName.text == player.role_name);
				// its slots refilled from the titles' reply
				listed = false;
				profile.SetTitleName();
				Client.Pump(() => listed);
				UnityEngine.Object.FindObjectsOfType<MiracleSinglePre>().First(r => r.miracleSingInfo != null && r.miracleSingInfo.titleId == slot).OnClicks();
				MessageBoxMgr box = null;
				Client.Pump(() => (box = LoginTests.MessageBox()) != null && box.Box.activeInHierarchy && named.All(box.Message.Contains));
				box.m_CancelBtn.SendMessage("OnClick");
				Client.Pump(() => !box.Box.activeInHierarchy);
			}
			WorldUIMain.Instance.CloseAllUIPanel();
		}
		finally
		{
			Game.Instance.SetTitleSuccess -= set;
			Game.Instance.GetTitleInfo -= get;
			Game.Instance.OnMiracleTitleListEvt -= onList;
			// the fleet leaves the wonder empty again
			if (march != null)
			{
				GameSendMsg.C2SMarchGoHome(march.marchId);
				WorldJobsTests.Until(march.marchId, (int)MarchState.MILITARY_STATE_RETREAT_FINISH);
			}
		}
		Assert.Equal((int)ProWorldTitle.KING, Game.Instance.ClientRoleInfo.title);
		Assert.Contains(titles.titles, t => t.title == 101 && t.roleId == partner.role_id);
		Assert.DoesNotContain(titles.titles, t => t.title == 201);
		Assert.Contains(titles.titles, t => t.title == (int)ProWorldTitle.KING && t.roleId == Game.Instance.ClientRoleInfo.role_id);
		Assert.False(string.IsNullOrEmpty(ExlField_Title.GetTitleName(101)));
	}

	[Fact]
	public void AFleetThatBeatsAPirateIsReportedWithItsFightForTheReplay()
	{
		Client.LogIn();
		PBPoint city = Game.Instance.ClientRoleInfo.point;
		S2CMaillInfo report = null;
		Game.OnMailNew onMail = m => report = m.accessory != null && m.accessory.fightMail != null ? m : report;
		Game.Instance.MailNewEvent += onMail;
		// its way home is short: it may be home before the replay is over
		PBMarchInfo march = null, home = null;
		Game.OnS2CPlayerMarchChange onHome = m => home = march != null && m.marchId == march.marchId && m.state == (int)MarchState.MILITARY_STATE_RETREAT_FINISH ? m : home;
		Game.Instance.S2CPlayerMarchChangeEvt += onHome;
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
		// a won battle's report (Mail row 11), the attacker's side
		Assert.Equal(11, report.branch_type);
		Assert.Equal(ExlField_Mail.GetMailGroupId(11), report.group);
		Assert.Equal(1, report.accessory.fightMail.attackOrdefen);
		Assert.Equal(1, report.accessory.fightMail.defenser.leader.pirateId);
		// the report's screen names the player's side the attacker
		MailInfoWar war = Tap<MailInfoWar>(report);
		Assert.Equal(("Attacker", "Defender"), (war.MyFlagLabel.text, war.EnemyFlagLabel.text));
		WorldUIMain.Instance.CloseAllUIPanel();
		// MailInfoWar.ClickPlayBattleBtn
		Game.S2CFightResult = null;
		GameSendMsg.C2SShowFight(report.accessory.fightMail.fightId);
		Client.Pump(() => Game.S2CFightResult != null);
		S2CFightResult fight = Game.S2CFightResult;
		Assert.True(fight.result.result);
		Assert.Equal(march.troop.Count, fight.attaker.member.Count);
		Assert.Equal(10, fight.defender.member[0].num);
		// its rounds (BattleSceneCtl.GetNextFightRound), each group's ships firing their Attack at the other
		// side's Health: the hits on members of the teams sink the pirate's 10 ships, the last in the last
		// round, and as many of the fleet's as the report counts lost
		List<S2CFightMemberChange> hits = fight.script.SelectMany(r => r.oneScript).SelectMany(o => o.defender).ToList();
		Assert.All(hits, h => Assert.Contains((h.isAttacker ? fight.attaker : fight.defender).member, m => m.pos == h.pos));
		Assert.Equal(10, -hits.Where(h => !h.isAttacker).Sum(h => h.attChange[0].numChange));
		Assert.Contains(fight.script.Last().oneScript.SelectMany(o => o.defender), h => !h.isAttacker && h.attChange[0].numChange < 0);
		int lost = report.accessory.fightMail.attacker.leader.lost.Sum(l => l.value);
		Assert.Equal(lost, -hits.Where(h => h.isAttacker).Sum(h => h.attChange[0].numChange));
		// the Loading scene takes the replay to the battle scene
		Client.Pump(() => Application.loadedLevelName == "BattleScene");
		BackToTheCity();
		// the fleet comes home with what is left of it
		Client.Pump(() => home != null);
		Game.Instance.S2CPlayerMarchChangeEvt -= onHome;
		Assert.Equal(march.troop.Sum(t => t.value) - lost, home.troop.Sum(t => t.value));

		// a fight nobody recorded is refused
		Game.S2CFightResult = null;
		GameSendMsg.C2SShowFight(report.accessory.fightMail.fightId + 1000);
		Client.Settle();
		Assert.Null(Game.S2CFightResult);
	}
}
