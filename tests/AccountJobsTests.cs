using System;
using System.Linq;
using Funplus;
using net_pb;
using UnityEngine;
using Xunit;

/// <summary>
/// The session's clock, the server list, the account screen, the pay
/// flow (always unpaid), the offers and monthly card, settings, language, the guide, the offline
/// helpers and the GM console, each through the client's own code and the GameServer stand-in.
/// </summary>
public class AccountJobsTests
{
	[Fact]
	public void TheClockSyncGivesTheServerTimeTheCountdownsCountFrom()
	{
		Client.LogIn();
		long serverTime = 0;
		Game.OnS2CGetServerTimes handler = t => serverTime = t;
		Game.Instance.ServerTimes += handler;
		try
		{
			GameSendMsg.GetServerTime(DateTime.UtcNow.Ticks);
			Client.Pump(() => serverTime != 0);
		}
		finally
		{
			Game.Instance.ServerTimes -= handler;
		}
		long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		Assert.InRange(serverTime, now - 5000, now);
		Assert.InRange(Game.GetServerTimeSeconds(), serverTime, now + 5000);
	}

	[Fact]
	public void TheServerListShowsTheServerThePlayersRoleIsOn()
	{
		Client.LogIn();
		PBRoleInfo me = Game.Instance.ClientRoleInfo;
		long roleId = me.role_id;
		int serverId = me.serverId;
		S2CServerList list = null;
		Game.OnS2CGetServer handler = l => list = l;
		Game.Instance.OnS2CGetServerEvent += handler;
		SwitchServerPanel panel;
		try
		{
			panel = OpenServerList();
		}
		finally
		{
			Game.Instance.OnS2CGetServerEvent -= handler;
		}
		Assert.Contains(list.servers, s => s.server_id == me.serverId && s.state == 1);
		Assert.Contains(list.roles, r => r.server_id == me.serverId && r.role_id == me.role_id);

		// the panel's rows: "S" + (id - 1000), the player's own server marked current and named at the top
		PBServerInfo home = list.servers.Find(s => s.server_id == serverId);
		PBServerInfo other = list.servers.Find(s => s.server_id != serverId);
		Assert.Equal(new[] { "S1", "S2" }, Array.ConvertAll(panel.ListParemt.GetComponentsInChildren<SwitchServerList>(), r => r.ServerIdLab.text).OrderBy(t => t));
		Assert.True(ServerRow(panel, home).curServerFlagSpr.gameObject.activeSelf);
		Assert.Equal(home.server_name, panel.CurServerNameLab.text);
		// the "has a role" marker only on the servers where the player has a role (the other one once a test entered it)
		Assert.True(ServerRow(panel, home).ServerHaveRoleBg.activeSelf);
		Assert.Equal(list.roles.Exists(r => r.server_id == other.server_id), ServerRow(panel, other).ServerHaveRoleBg.activeSelf);

		// the other server's row asks in the box: Cancel stays, OK logs in again on it; then back the same way
		try
		{
			ServerRow(panel, other).SendMessage("OnClick");
			LoginTests.MessageBox(string.Format(ExlDataMgr.GetText(2000167), other.server_name)).m_CancelBtn.SendMessage("OnClick");
			Client.Pump(() => LoginTests.MessageBox() == null);
			Client.Settle();
			Assert.Equal(GamePlayerConfig.CitySceneName, Application.loadedLevelName);
			Assert.Equal(roleId, Game.Instance.ClientRoleInfo.role_id);
			SwitchTo(ServerRow(panel, other), other);
			Assert.NotEqual(roleId, Game.Instance.ClientRoleInfo.role_id);
			SwitchTo(ServerRow(OpenServerList(), home), home);
		}
		finally
		{
			// Game keeps the switch's mark for the process: the other tests' logins wait on the enter button as before
			Game.Instance.IsOnClickSwtichServer = false;
		}
		Assert.Equal(roleId, Game.Instance.ClientRoleInfo.role_id);
	}

	/// <summary>
	/// Plays on the other server's role, a new role as no other test changes it, logged in there and back as the server
	/// list's row (its "S" + (id - 1000)) and its box's OK do.
	/// </summary>
	internal static void OnTheOtherServer(Action play)
	{
		long roleId = Game.Instance.ClientRoleInfo.role_id;
		SwitchToTheOther();
		try
		{
			play();
		}
		finally
		{
			SwitchToTheOther();
			Game.Instance.IsOnClickSwtichServer = false;
		}
		Assert.Equal(roleId, Game.Instance.ClientRoleInfo.role_id);
	}

	private static void SwitchToTheOther()
	{
		string current = "S" + (Game.Instance.ClientRoleInfo.serverId - 1000);
		SwitchServerList row = OpenServerList().ListParemt.GetComponentsInChildren<SwitchServerList>().First(r => r.ServerIdLab.text != current);
		row.SendMessage("OnClick");
		LoginTests.MessageBox(string.Format(ExlDataMgr.GetText(2000167), row.ServerNameLab.text)).m_OkBtn.SendMessage("OnClick");
		InTheCityAgain();
	}

	/// <summary>
	/// The login again into the city; the game's clock the server's again from the login's answers, as after the first
	/// login (the offers' times).
	/// </summary>
	private static void InTheCityAgain()
	{
		Client.Pump(() => Application.loadedLevelName == "Login");
		Client.Pump(() => Application.loadedLevelName == GamePlayerConfig.CitySceneName && Game.Instance.EnterGameState);
		Client.Pump(() => Game.GetServerTimeSeconds() > 1000000000000L);
		Client.Settle();
		OneGlobalKeptAndTheOfferShown();
		// the new city's map stands on the role's city, which the world's first entry shows
		WorldUnit city = World.TransformLandToUnit(Game.Instance.ClientRoleInfo.point.x, Game.Instance.ClientRoleInfo.point.y);
		Assert.Equal(city.x, World.Instance.GetCurrentUnitX());
		Assert.Equal(city.y, World.Instance.GetCurrentUnitY());
	}

	/// <summary>
	/// After a login again: one Global kept (the start builds it at the first login), so the game's clock, which each
	/// Global's Update advances, runs at the server's pace: a frame stepped adds its own time once (the countdowns read
	/// it), save in a frame where the heartbeat's answer set the clock anew; and the city's timed offer button shows an
	/// offer the stand-in holds, judged on that clock from the login's answers on, with no one asking for the offers again.
	/// </summary>
	private static void OneGlobalKeptAndTheOfferShown()
	{
		Assert.Single(UnityEngine.Object.FindObjectsOfType<Global>());
		bool synced = false;
		int paced = 0;
		Game.OnS2CGetServerTimes handler = t => synced = true;
		Game.Instance.ServerTimes += handler;
		try
		{
			for (int frame = 0; frame < 10; frame++)
			{
				synced = false;
				long before = Game.GetServerTimeSeconds();
				StandIn.Step(0.1f);
				if (!synced)
				{
					Assert.Equal((long)(Time.deltaTime * 1000), Game.GetServerTimeSeconds() - before);
					paced++;
				}
			}
		}
		finally
		{
			Game.Instance.ServerTimes -= handler;
		}
		Assert.True(paced >= 9);
		Client.Pump(() => FullScreenReward._instance != null && FullScreenReward._instance.rewardBtn.activeSelf);
		Assert.NotNull(Game.PayMsg.GetPayRewardById(FullScreenReward._instance.payID));
	}

	/// <summary>The settings' server entry (More row 19): the panel asks for the list and shows a row for each server.</summary>
	private static SwitchServerPanel OpenServerList()
	{
		MoreEntry(19).SendMessage("OnClick");
		SwitchServerPanel panel = (SwitchServerPanel)WorldUIMain.Instance.uiPanelStack.Peek().MyComp;
		Client.Pump(() => panel.ListParemt.transform.childCount > 0);
		return panel;
	}

	private static SwitchServerList ServerRow(SwitchServerPanel panel, PBServerInfo server)
	{
		return Array.Find(panel.ListParemt.GetComponentsInChildren<SwitchServerList>(), r => r.ServerNameLab.text == server.server_name);
	}

	/// <summary>A server row's tap, OK in its box, and the login again into the city on that server.</summary>
	private static void SwitchTo(SwitchServerList row, PBServerInfo server)
	{
		row.SendMessage("OnClick");
		LoginTests.MessageBox(string.Format(ExlDataMgr.GetText(2000167), server.server_name)).m_OkBtn.SendMessage("OnClick");
		InTheCityAgain();
		Assert.Equal(server.server_id, Game.Instance.ClientRoleInfo.serverId);
	}

	[Fact]
	public void TheAccountScreenShowsTheBindStateAndItsBindWindowBindsThroughTheSdk()
	{
		Client.LogIn();
		// the state the login gave (bound once an account was bound or switched to)
		int bound = Game.Instance.IsBind;
		int bind = -1;
		Game.OnBindAccount handler = b => bind = b;
		Game.Instance.OnBindAccountEvent += handler;
		AccountUI screen = null;
		try
		{
			// opening the screen asks the server for the bind state
			screen = Opened<AccountUI>("Prefabs/Pay/AccountUI");
			screen.bindBtn.isEnabled = bound != 0;
			Client.Pump(() => bind != -1);
			Assert.Equal(bound, bind);
			Assert.Equal(bound == 0, screen.bindBtn.isEnabled);

			// its bind window's Facebook button binds through the SDK, which tells the server (2), whose answer reaches the screen
			screen.ClickBindAccount();
			BindAccountUI window = UnityEngine.Object.FindObjectOfType<BindAccountUI>();
			bind = -1;
			screen.bindBtn.isEnabled = true;
			window.ClickFacebook();
			Client.Pump(() => bind != -1);
			window.ClickCloseBtn();
			screen.ClickNewGame();
		}
		finally
		{
			Game.Instance.OnBindAccountEvent -= handler;
			if (screen != null)
			{
				UnityEngine.Object.DestroyImmediate(screen.gameObject);
			}
		}
		Assert.Equal(2, bind);
		Assert.False(screen.bindBtn.isEnabled);
	}

	/// <summary>
	/// Nothing in src opens the account screen or the login switch: the prefab's plain form, added to the city's UI
	/// as WorldUIMain adds a screen.
	/// </summary>
	private static T Opened<T>(string path) where T : Component
	{
		return NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, (GameObject)GameAssetCache.LoadPrefab(path)).GetComponent<T>();
	}

	[Fact]
	public void TheAccountRowsUserCentreBindsAnAccountAndSignsInWithAnotherAndTheBoundAccountCanLogOut()
	{
		Client.LogIn();
		Game game = Game.Instance;
		long roleId = game.ClientRoleInfo.role_id;
		int bind = -1;
		Game.OnBindAccount handler = b => bind = b;
		game.OnBindAccountEvent += handler;
		try
		{
			// the settings' Account row (More row 10) shows the SDK's user centre, whose bind tells the server (1)
			MoreEntry(10).SendMessage("OnClick");
			FunplusAccount.Instance.ChooseInUserCenter("Bind Google");
			Client.Pump(() => bind != -1);
		}
		finally
		{
			game.OnBindAccountEvent -= handler;
		}
		Assert.Equal(1, bind);
		// signing in with another kind closes it: the server is told the kind (3, e-mail) and the game logs in again
		FunplusAccount.Instance.ChooseInUserCenter("Sign in with e-mail");
		EnterAgain();
		Assert.Equal(3, game.IsBind);
		Assert.Equal(roleId, game.ClientRoleInfo.role_id);

		// a bound account's login screen offers to log out, which takes it through the login again
		LoginSwitch login = Opened<LoginSwitch>("Prefabs/LoginPrefab/LoginSwitch");
		StandIn.Step(0f);
		Assert.Equal(ExlDataMgr.GetText(3113), login.SignBtnLab.text);
		Assert.False(login.CreatAccountBtn.gameObject.activeSelf);
		login.ClickSignBtn();
		EnterAgain();
		Assert.Equal(roleId, game.ClientRoleInfo.role_id);
	}

	/// <summary>
	/// From the Login scene back to the city: a bound account's login waits on its enter button; then the game's clock
	/// is the server's again (the login's answers, as after the first login).
	/// </summary>
	private static void EnterAgain()
	{
		Client.Pump(() => Application.loadedLevelName == "Login");
		Client.Pump(() => UnityEngine.Object.FindObjectOfType<LoginUI>() != null && UnityEngine.Object.FindObjectOfType<LoginUI>().LoginEnterGameUI.activeSelf);
		UnityEngine.Object.FindObjectOfType<LoginUI>().OnClickEnterGame();
		Client.Pump(() => Application.loadedLevelName == GamePlayerConfig.CitySceneName && Game.Instance.EnterGameState);
		Client.Pump(() => Game.GetServerTimeSeconds() > 1000000000000L);
		Client.Settle();
		OneGlobalKeptAndTheOfferShown();
	}

	[Fact]
	public void BuyingAGoldPackEndsUnpaidAndCreditsNothing()
	{
		Client.LogIn();
		Game game = Game.Instance;
		long gold = game.ClientRoleInfo.gold;
		PBIntKeyValue check = null;
		string cargo = null;
		bool goldUpdated = false;
		Game.OnS2CPayCheck onCheck = c => check = c;
		Game.OnS2CThroughArg onCargo = a => cargo = a;
		Game.OnGoldUpdate onGold = () => goldUpdated = true;
		game.S2CPayCheckEvent += onCheck;
		game.S2CThroughArgEvent += onCargo;
		game.GoldUpdate += onGold;
		try
		{
			// (the offers the shop lists: the server's, asked for as the city's offer button shows, FullScreenReward.OnEnable)
			Client.Pump(() => Game.PayMsg.PayRewardList.Count == ExlDataMgr.PayReward.GetRowCount());
			// the shop as the gold button of a screen's title bar (the warship lab's) opens it (GoldUI.OnClick): an
			// entry for each pack of the Pay table
			CityMainManager.Instance.BuildingList[(int)BuildingType.WarshipLab].SendMessage("OnBuildingClicked");
			Client.Opened();
			GoldUI button = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<CommonUITitle>().GetComponentInChildren<GoldUI>();
			Assert.Equal(GameCoinUtil.CoinFormat_new(gold), button.MyGoldCount.text);
			button.SendMessage("OnClick");
			Client.Pump(() => PayUIS.Instance != null && PayUIS.Instance.ItemParents.GetComponentsInChildren<payInfo>().Length > 0);
			PayUIS shop = PayUIS.Instance;
			Assert.True(shop.gameObject.activeInHierarchy);
			payInfo[] packs = shop.ItemParents.GetComponentsInChildren<payInfo>();
			Assert.Equal(new[] { "500 G", "1,100 G" }, Array.ConvertAll(packs, p => p.moneyCount_Label.text));
			Assert.Equal(new[] { "US$4.99", "US$9.99" }, Array.ConvertAll(packs, p => p.payForMoney.text));
			// above them, a page for each offer the store sells (PayAcvitityList)
			Assert.Equal(ExlDataMgr.PayReward.GetRowCount(), shop.pal.actPranet.GetComponentsInChildren<PayActivity>().Length);
			// each pack's check lets the purchase go on to the store, which ends it unpaid
			for (int i = 0; i < packs.Length; i++)
			{
				cargo = null;
				packs[i].Btn_Pay();
				Client.Pump(() => cargo != null);
				Client.Settle();
				Assert.Equal(i + 1, check.key);
				Assert.Equal(0, check.value);
				Assert.Equal("standin.gold" + (i + 1), SdkforWin.GoodsID);
			}
		}
		finally
		{
			WorldUIMain.Instance.CloseAllUIPanel();
			game.S2CPayCheckEvent -= onCheck;
			game.S2CThroughArgEvent -= onCargo;
			game.GoldUpdate -= onGold;
		}
		Assert.False(goldUpdated);
		Assert.Equal(gold, game.ClientRoleInfo.gold);
	}

	[Fact]
	public void APayIdThePayTablesDoNotHoldIsRefused()
	{
		Assert.Equal(9007, ItemsJobsTests.Refusal(() => GameSendMsg.SendC2SPayCheck(999)));
	}

	[Fact]
	public void TheDealOfTheDayIsSoldOnceForItsPriceAndOneForMoneyIsNotSold()
	{
		Client.LogIn();
		Game game = Game.Instance;
		int deal = -1;
		int bought = 0;
		string cargo = null;
		Game.OnS2CPromotion onDeal = id => deal = id;
		Game.OnItemBuySuccess onBought = id => bought = id;
		Game.OnS2CThroughArg onCargo = a => cargo = a;
		game.S2CPromotionEvent += onDeal;
		game.ItemBuySuccess += onBought;
		game.S2CThroughArgEvent += onCargo;
		try
		{
			// the city's sale button, shown with the deal of the day (a Sale.tsv row) that came with the offers the city's
			// main UI asked for as it started, opens it with its buy button
			PaySPromptionReward button = PaySPromptionReward.Instance;
			Client.Pump(() => button.SalePromotionBtn.activeSelf);
			Client.Press(button.SalePromotionBtn);
			Client.Settle();
			PaySalePromotionUI sale = UnityEngine.Object.FindObjectOfType<PaySalePromotionUI>();
			Assert.Single(new[] { sale.PayBuyOneBtn, sale.PayBuyTwoBtn, sale.ResBuyBtnOnePriceBtn, sale.ResBuyBtnTwoPriceBtn }, b => b.activeSelf);
			// a deal that is not today's is refused, and today's is told again
			Assert.Equal(9001, ItemsJobsTests.Refusal(() => GameSendMsg.SendC2SPromotionBuy(-1)));
			Client.Pump(() => deal != -1);
			int today = deal;
			int currency = ExlField_PaySPromotion.GetSPCurrency(today);
			int item = ExlField_PaySPromotion.GetSPItemId(today);
			long gold = game.ClientRoleInfo.gold;
			long oil = game.ClientRoleInfo.oil;
			if (currency >= 100)
			{
				// sold for money: its button goes through the store, where it ends unpaid, and the server does not sell it
				sale.OnClickBuySPReward();
				Client.Pump(() => cargo != null);
				Client.Settle();
				Assert.Equal(gold, game.ClientRoleInfo.gold);
				Assert.Equal(9001, ItemsJobsTests.Refusal(() => GameSendMsg.SendC2SPromotionBuy(today)));
				return;
			}
			// sold for its price, then no deal is left today: the window closes and the city's button hides
			int owned = Game.ItemsMgr.ItemOwnCount(item);
			deal = -1;
			sale.OnClickBuySPReward();
			Client.Pump(() => deal == 0 && bought == item);
			Client.Settle();
			Assert.False(sale.gameObject.activeSelf);
			Assert.False(button.SalePromotionBtn.activeSelf);
			Assert.Equal(owned + ExlField_PaySPromotion.GetSPItemCount(today), Game.ItemsMgr.ItemOwnCount(item));
			int price = ExlField_PaySPromotion.GetSPAmount(today);
			Assert.Equal(currency == 1 ? gold - price : gold, game.ClientRoleInfo.gold);
			// (the oil rigs' output meanwhile aside: an oil price is taken, and no oil for another)
			Assert.InRange(game.ClientRoleInfo.oil, currency == 4 ? oil - price : oil, currency == 4 ? oil - price / 2 : long.MaxValue);
			Assert.Equal(9001, ItemsJobsTests.Refusal(() => GameSendMsg.SendC2SPromotionBuy(today)));
		}
		finally
		{
			WorldUIMain.Instance.CloseAllWindows();
			game.S2CPromotionEvent -= onDeal;
			game.ItemBuySuccess -= onBought;
			game.S2CThroughArgEvent -= onCargo;
		}
	}

	[Fact]
	public void ATestChargeInTheClientsTestModeIsNotCreditedByTheServer()
	{
		Client.LogIn();
		Game game = Game.Instance;
		long gold = game.ClientRoleInfo.gold;
		string cargo = null;
		bool goldUpdated = false;
		Game.OnS2CThroughArg onCargo = a => cargo = a;
		Game.OnGoldUpdate onGold = () => goldUpdated = true;
		game.S2CThroughArgEvent += onCargo;
		game.GoldUpdate += onGold;
		// SdkforWin.buyGold sends C2STestBuy in place of the store purchase
		SdkforWin.isTestBuy = true;
		try
		{
			SdkforWin.ThroughArgs("standin.gold1");
			Client.Pump(() => cargo != null);
			Client.Settle();
		}
		finally
		{
			SdkforWin.isTestBuy = false;
			game.S2CThroughArgEvent -= onCargo;
			game.GoldUpdate -= onGold;
		}
		Assert.False(goldUpdated);
		Assert.Equal(gold, game.ClientRoleInfo.gold);
	}

	[Fact]
	public void TheOffersListTheMonthlyCardWhichStaysUnboughtWhenItsPurchaseEndsUnpaid()
	{
		Client.LogIn();
		Game game = Game.Instance;
		long gold = game.ClientRoleInfo.gold;
		int fullScreen = -1;
		string cargo = null;
		// the city's timed offer button (FullScreenReward): the offers' arrival asks which one it shows
		Game.OnFullScreen onFull = id => fullScreen = id;
		Game.OnS2CThroughArg onCargo = a => cargo = a;
		game.FullScreenEvt += onFull;
		game.S2CThroughArgEvent += onCargo;
		try
		{
			// shown from the city's own asking at the login (FullScreenReward.OnEnable), the offers judged on the server's clock
			Client.Pump(() => FullScreenReward._instance.rewardBtn.activeSelf);
			GameSendMsg.C2SGetPayRewards();
			Client.Pump(() => fullScreen != -1);
			// each offer is its PayReward row: store id, price, old price factor (the screens show price times it) and gold
			Assert.Equal(ExlDataMgr.PayReward.GetRowCount(), Game.PayMsg.PayRewardList.Count);
			Assert.All(Game.PayMsg.PayRewardList, offer =>
			{
				ExlRow row = ExlDataMgr.PayReward.GetRowById(offer.id);
				Assert.Equal(row.GetRowField(ExlField_PayReward.Goods_ID).ToString(), offer.goodsId);
				Assert.Equal(row.GetRowField(ExlField_PayReward.Pay).ToString(), offer.pay);
				Assert.Equal(row.GetRowField(ExlField_PayReward.Pay_Should).ToString(), offer.payShould);
				Assert.Equal(row.GetRowField(ExlField_PayReward.Getgold).ToString(), offer.getgold.ToString());
				Assert.Equal(row.GetRowField(ExlField_PayReward.Reward_status).ToString(), offer.rewardStatus);
				Assert.Equal(row.GetRowField(ExlField_PayReward.Reward_text).ToString(), offer.rewardText);
			});
			Assert.Contains(Game.PayMsg.PayRewardList, r => r.id == fullScreen);
			S2CPayReward card = Assert.Single(Game.PayMsg.PayMonthRewardList);
			Assert.Equal(3, card.specialGoods);
			// the button offers the monthly card (its condition met, in its hours) in the full-screen offer's place
			Assert.Equal(card.id, FullScreenReward._instance.payID);
			Assert.True(FullScreenReward._instance.rewardBtn.activeSelf);

			// the button opens the card's window: its pay button sends the card to the store, which ends the purchase unpaid
			Client.Press(FullScreenReward._instance.rewardBtn);
			PayMonthRewardUI window = UnityEngine.Object.FindObjectOfType<PayMonthRewardUI>();
			window.OnClickPayBtn();
			Client.Pump(() => cargo != null);
			Client.Settle();
			Assert.DoesNotContain(card.id, Game.PayMsg.HavaBuyMonthRewardList);
			Assert.Contains(card, Game.PayMsg.PayMonthRewardList);
			window.OnClickClose();
		}
		finally
		{
			game.FullScreenEvt -= onFull;
			game.S2CThroughArgEvent -= onCargo;
		}
		Assert.Equal(gold, game.ClientRoleInfo.gold);
	}

	[Fact]
	public void TheBattleTipSwitchIsSavedOnTheServerAndRedrawnFromTheRoleData()
	{
		const int BattleTip = 208;
		Client.LogIn();
		Game game = Game.Instance;
		// as the switch does when it shows on (2): turn it off
		GameSendMsg.C2SPushNotification(BattleTip, 0, false);
		Client.Pump(() => game.RoleData.ContainsKey(BattleTip) && game.RoleData[BattleTip] == 0);

		// the settings' battle tip entry (More row 14) opens its window
		MoreEntry(14).SendMessage("OnClick");
		BattleVolumeControl control = UnityEngine.Object.FindObjectOfType<BattleVolumeControl>();
		try
		{
			Assert.Equal("LM-zhaomukaiguan_huidi", control.StateBgSpr.spriteName);
			Assert.False(game.IsShowBattaleTip);

			control.OnClickChange();
			Client.Pump(() => control.StateBgSpr.spriteName == "LM-zhaomukaiguan_lvdi");
		}
		finally
		{
			WorldUIMain.Instance.CloseAllUIPanel();
		}
		Assert.Equal(2, game.RoleData[BattleTip]);
		Assert.True(game.IsShowBattaleTip);
	}

	[Fact]
	public void ThePushPanelShowsASwitchForEachPushTypeAndSavesItWithoutTouchingTheBattleTip()
	{
		Client.LogIn();
		Game game = Game.Instance;
		ExlData types = ExlDataMgr.PushType;
		Assert.Equal(7, types.GetRowCount());
		ErrorSpy errors = ErrorSpy.Start();
		try
		{
			// the settings' push entry (More row 12), opened twice: one item per row, titled from it (each opening
			// replaces the set)
			MoreEntry(12).SendMessage("OnClick");
			Client.Opened();
			WorldUIMain.Instance.CloseAllUIPanel();
			MoreEntry(12).SendMessage("OnClick");
			Client.Opened();
			PushNotificationPanel panel = UnityEngine.Object.FindObjectOfType<PushNotificationPanel>();
			PushNotificationItem[] items = panel.PushItemParent.GetComponentsInChildren<PushNotificationItem>();
			Assert.Equal(types.GetRowCount(), items.Length);
			for (int i = 0; i < items.Length; i++)
			{
				Assert.Equal(types.GetRowByIndex(i).GetRowField(ExlField_PushType.GroupName).ToString(), items[i].TitleLabel.text);
				Assert.Equal("LM-zhaomukaiguan_lvdi", items[i].StateBgSpr.spriteName);
			}
			PushNotificationItem construction = items[0];
			Assert.Equal("Construction", construction.TitleLabel.text);

			// off, then on again: each click is saved and redrawn from the role data the server sends back
			construction.OnClickChange();
			Client.Pump(() => construction.StateBgSpr.spriteName == "LM-zhaomukaiguan_huidi");
			Assert.Equal(0, game.RoleData[201]);
			// the battle tip follows its own switch (208), whatever update brings the role data
			Assert.Equal(game.RoleData[208] != 0, game.IsShowBattaleTip);
			construction.OnClickChange();
			Client.Pump(() => construction.StateBgSpr.spriteName == "LM-zhaomukaiguan_lvdi");
			Assert.Equal(2, game.RoleData[201]);

			// a state that no switch has is refused
			GameSendMsg.C2SPushNotification(201, 1, false);
			Client.Pump(() => errors.Ids.Count > 0);
		}
		finally
		{
			errors.Stop();
			WorldUIMain.Instance.CloseAllUIPanel();
		}
		Assert.Equal(9001, Assert.Single(errors.Ids));
		Assert.Equal(2, game.RoleData[201]);
	}

	[Fact]
	public void TheMusicSwitchSilencesTheBackgroundMusicAndIsKept()
	{
		Client.LogIn();
		BackSoundMgr sound = BackSoundMgr.Instance;
		// the settings' music entry (More row 13) opens its window
		MoreEntry(13).SendMessage("OnClick");
		MusicVolumeControlPanel control = UnityEngine.Object.FindObjectOfType<MusicVolumeControlPanel>();
		try
		{
			int before = sound.BgState;
			control.OnClickChangeBg();
			if (before == 0)
			{
				// it was off: on first, then off
				control.OnClickChangeBg();
			}
			Assert.Equal(0, sound.BgState);
			Assert.Equal(0, PlayerPrefs.GetInt("BgSound"));
			Assert.Equal(0f, sound.BackgroudSoundRes.volume);
			Assert.Equal("LM-zhaomukaiguan_huidi", control.BgStateBgSpr.spriteName);

			control.OnClickChangeBg();
			Assert.Equal(1, PlayerPrefs.GetInt("BgSound"));
			Assert.Equal(1f, sound.BackgroudSoundRes.volume);
			Assert.Equal("LM-zhaomukaiguan_lvdi", control.BgStateBgSpr.spriteName);
		}
		finally
		{
			WorldUIMain.Instance.CloseAllUIPanel();
		}
	}

	[Fact]
	public void ALanguageChoiceIsSavedSentToTheServerAndItsTextPackShown()
	{
		Client.LogIn();
		Game game = Game.Instance;
		Assert.Equal(3, ExlDataMgr.Language.GetRowCount());
		string saved = PlayerPrefs.GetString("SystemLanguage");
		string current = game.languageStr;
		string dir = Game.CheckVersionMgr.LanguageDir;
		// a label of a screen that shows Texts row 1555 and follows the language
		GameObject text = new GameObject("AutoText");
		UnityEngine.Object.DontDestroyOnLoad(text);
		text.SetActive(false);
		UILabel label = text.AddComponent<UILabel>();
		text.AddComponent<AutoText>().index = 1555;
		text.SetActive(true);
		Assert.Equal("Commander", label.text);
		ErrorSpy errors = null;
		try
		{
			// the settings menu's language entry (More row 16) opens the language screen, an entry for each of the table's
			// rows; a click chooses one, and the Update_GD loader fetches its text pack from the download address the
			// server gave; the menu's entry then shows the chosen language's flag; the bottom bar shows the pack's words, and
			// the menu's title, which the pack does not translate, the game's own
			void Choose(int id, string commander, string headquarters, string mail)
			{
				ExlRow row = ExlDataMgr.Language.GetRowById(id);
				MoreEntry(16).SendMessage("OnClick");
				Client.Pump(() => UnityEngine.Object.FindObjectOfType<LanguageUI>() != null);
				SetItemValue_Language[] entries = UnityEngine.Object.FindObjectOfType<LanguageUI>().table.GetComponentsInChildren<SetItemValue_Language>();
				Assert.Equal(3, entries.Length);
				Array.Find(entries, e => e.desc.text == row.GetRowField(ExlField_Language.LanguageName).ToString()).SendMessage("OnClick");
				string chosen = row.GetRowField(ExlField_Language.SystemName).ToString();
				Assert.Equal(chosen, PlayerPrefs.GetString("SystemLanguage"));
				Assert.Equal(chosen, game.languageStr);
				Assert.Equal(chosen.ToLower(), Game.CheckVersionMgr.LanguageDir);
				Assert.NotNull(Loadddd.Instance);
				Client.Pump(() => Loadddd.Instance == null);
				Assert.Equal(commander, label.text);
				Assert.Equal(headquarters + " 3", ExlDataMgr.GetTranslation("{2} 3"));
				Assert.Equal(row.GetRowField(ExlField_Language.IconRes).ToString().Split('/')[2], MoreEntry(16).image.mainTexture.name);
				Assert.Equal(mail, WorldUIMain.Instance.BottomUI.FuntionLabel[3].text);
				Assert.Equal("More", UnityEngine.Object.FindObjectOfType<MoreUI>().GetComponentInChildren<CommonUITitleSmall>().TitleLab.text);
			}
			// the chosen language is the game's at each login, on the other server and back (each login's update check
			// applies the saved language's cached pack), and at the program's next start
			void Kept(string mail)
			{
				OnTheOtherServer(() => Assert.Equal(mail, WorldUIMain.Instance.BottomUI.FuntionLabel[3].text));
				Assert.Equal(mail, WorldUIMain.Instance.BottomUI.FuntionLabel[3].text);
				Assert.Equal(mail, Client.Restarted()[3]);
			}
			Choose(3, "Kommandant", "Hauptquartier", "Post");
			Kept("Post");
			Choose(2, "指挥官", "司令部", "邮件");
			Choose(1, "Commander", "Headquarters", "Mail");
			Kept("Mail");
			Client.Settle();

			// the server takes only the languages the table offers
			errors = ErrorSpy.Start();
			GameSendMsg.C2S_UPDATE_LANGUAGE("Klingon");
			Client.Pump(() => errors.Ids.Count > 0);
		}
		finally
		{
			errors?.Stop();
			WorldUIMain.Instance.CloseAllUIPanel();
			UnityEngine.Object.DestroyImmediate(text);
			PlayerPrefs.SetString("SystemLanguage", saved);
			game.languageStr = current;
			Game.CheckVersionMgr.LanguageDir = dir;
			GameSendMsg.C2S_UPDATE_LANGUAGE(ExlDataMgr.Language.GetRowById(1).GetRowField(ExlField_Language.SystemName).ToString());
		}
		Assert.Equal(9007, Assert.Single(errors.Ids));
	}

	/// <summary>The settings menu that the bottom bar's More tab opens (TabBarController), and its entry of a More row.</summary>
	internal static SetItemValue MoreEntry(int id)
	{
		MoreUI menu = (MoreUI)Client.PressBar("Prefabs/More/MorePanel");
		string name = ExlDataMgr.GetTranslation(ExlField_More.GetName(id));
		Client.Pump(() => Array.Exists(menu.table.GetComponentsInChildren<SetItemValue>(), e => e.desc.text == name));
		// its opening done
		Client.Opened();
		return Array.Find(menu.table.GetComponentsInChildren<SetItemValue>(), e => e.desc.text == name);
	}

	[Fact]
	public void TheTutorialShowsItsStepsInTheCityAndSavesThemOnTheServer()
	{
		// Guide.tsv's guide 7: on entering the city, the adviser's two steps (GuideDetail 701, 702), shown by the
		// city's guide layer in its adviser panel until the player clicks through them, then its first moves (703, 704)
		const int Welcome = 7;
		Client.LogIn();
		Assert.True(Game.FreshmanGuideMgr.EnteredGameScene);
		Client.Pump(() => UIGuideMgr.Instance.GuideMM != null && UIGuideMgr.Instance.GuideMM.activeSelf);
		GameObject panel = UIGuideMgr.Instance.GuideMM;
		FreshmanGuide adviser = panel.GetComponent<FreshmanGuide>();
		Assert.False(Game.FreshmanGuideMgr.ifHappendByID(Welcome));
		Assert.Equal("Welcome aboard, Commander.", adviser.Des.text);
		Assert.Equal("Adviser", adviser.title.text);
		Assert.True(UIGuideMgr.gettype());
		// of no alliance, as a new role
		AllianceJobsTests.LeaveAnyAlliance();
		S2CRoleCreateRss found = null;
		Game.OnS2CGetARes handler = info => found = info;
		Game.Instance.GetARes += handler;
		ErrorSpy errors = ErrorSpy.Start();
		try
		{
			// a click shows the next page, the next the next step
			adviser.ClickDown();
			Assert.Equal("This harbour is yours to build.", adviser.Des.text);
			adviser.ClickDown();
			Client.Pump(() => panel.activeSelf && adviser.Des.text == "Upgrade your Carrier Base to open new buildings.");
			CitySceneTests.KeepingTheMap(() =>
			{
				// its click: 703 (DetailType 17, UIGuideMgr.FindRes) asks for a resource (FindResForGuide), whose answer
				// (GetARes) puts the tile next to the city on the map, and the map on it
				adviser.ClickDown();
				Client.Pump(() => found != null && !UIGuideMgr.Instance.Box.activeSelf);
				PBPoint city = Game.Instance.ClientRoleInfo.point;
				Assert.True(found.isSuccess);
				Assert.InRange(found.rss.point.x, city.x + 2, city.x + 3);
				Assert.Equal(city.y, found.rss.point.y);
				WorldUnit unit = World.TransformLandToUnit(found.rss.point.x, found.rss.point.y);
				Assert.Equal(unit.x, World.Instance.GetCurrentUnitX());
				Assert.Equal(unit.y, World.Instance.GetCurrentUnitY());
				// the move's blink opens the tile's circle (WorldResInfo.ShowRes), which takes the guide to its last step 704
				// (18, OccupyRes), whose finger on the circle's occupy button shows once the circle has opened (its Delay); the
				// button's press opens the fleets' window, which ends the guide (UIGuideMgr.FreshmanGuide)
				Client.Pump(() => UIGuideMgr.Instance.GuidetailID == 704);
				Client.Pump(() => UnityEngine.Object.FindObjectOfType<PriateFinger>() != null);
				Assert.NotNull(UnityEngine.Object.FindObjectOfType<PriateFinger>());
				UnityEngine.Object.FindObjectOfType<WorldResInfo>().OnOccupy();
				Client.Pump(() => !UIGuideMgr.gettype());
				Assert.Equal(1, WorldUIMain.Instance.GetWindowCount());
				Assert.True(Game.FreshmanGuideMgr.ifHappendByID(Welcome));
				float ended = Time.time;
				Client.Pump(() => Time.time > ended + 2f);
				WorldUIMain.Instance.CloseAllWindows();
			});

			// the server takes only the steps its guides have
			int refused = errors.Ids.Count;
			GameSendMsg.C2SAddNewGuide(Welcome, 700);
			Client.Pump(() => errors.Ids.Count > refused);
		}
		finally
		{
			errors.Stop();
			Game.Instance.GetARes -= handler;
		}
		// no "Not found." box on the way (the move to a stronghold the role lacks): the one is the step's (an earlier
		// test's late refusal may come meanwhile)
		Assert.Single(errors.Ids, id => id == 9007);
		// the tile is the world's: a fleet sent there to occupy it (as the fleets' window sends one) gathers, then comes home
		PBMarchInfo march = WorldJobsTests.SendFleet(WorldMarchEnum.OccupyRes, 13, found.rss.point.x, found.rss.point.y);
		WorldJobsTests.Until(march.marchId, (int)PBMarchState.MARCH_GATHER);
		WorldJobsTests.Until(march.marchId, (int)MarchState.MILITARY_STATE_RETREAT_FINISH);

		// the tutorial over, a member of an alliance with a stronghold (OPN's) is moved next to it by guide 14 (TouchType
		// GoToCVP), whose check (FreshmanGuideMgr.JodgeGoToCVP) the city runs as its windows close (WorldUIMain.JudgeIfGuideFix)
		// (and no ally's ships stationed in the city: the embassy's list, then those earlier tests left sent home from it)
		CityJobsTests.JoinAnAlliance();
		PBPoint tower = Game.AlliancesMgr.AllianceInfo.towerPoint;
		PBPoint home = Game.Instance.ClientRoleInfo.point;
		bool listed = false;
		Game.OnS2CGetAllReinforcesArmy onList = () => listed = true;
		Game.Instance.GetReinforcesArmy += onList;
		GameSendMsg.EmbassyPlayerReinforces(home.x, home.y);
		// (the client takes the list once its dock has opened)
		Client.Pump(() => listed || DockUI.IsFristInDock);
		Game.Instance.GetReinforcesArmy -= onList;
		Game.DockMgr.TroopsListList.ForEach(m => GameSendMsg.EmbassySendOneHome(m.marchId));
		Client.Settle();
		GameSendMsg.EmbassyPlayerReinforces(home.x, home.y);
		Client.Pump(() => Game.DockMgr.GetAllReinforcesArmy(0) == 0);
		WorldUIMain.Instance.CloseAllUIPanel();
		Client.Pump(() => Game.Instance.ClientRoleInfo.point.x == tower.x + 2);
		Assert.Equal(tower.y, Game.Instance.ClientRoleInfo.point.y);
		Assert.True(Game.FreshmanGuideMgr.ifHappendByID(14));
	}

	[Fact]
	public void TheStrategyGuideShowsATopicsEntriesAndItsLinkToAnother()
	{
		Client.LogIn();
		// the oil rig's screen gives its title the topic of CityResourceBuildingUI (StrategyID.tsv: 1, Building) and shows
		// its help button (HelpStrategy), which opens the guide at that topic, each topic listed once however often it opens
		for (int opening = 0; opening < 2; opening++)
		{
			CityJobsTests.Tapped<ResourceBuildingMgr>(11, screen =>
			{
				screen.GetComponentInChildren<HelpStrategy>().SendMessage("OnClick");
				StrategyUI shown = UnityEngine.Object.FindObjectOfType<StrategyUI>();
				Client.Settle();
				Assert.Equal("Building", shown.strategyDetailsMgr.DetailsNameLabel.text);
				Assert.Equal(new[] { 1, 2 }, Array.ConvertAll(shown.strategyItemMgr.StrategyTable.GetComponentsInChildren<StrategyChildItem>(), t => t.StrategyChildItemID));
			});
		}
		StrategyUI guide = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Strategy/StrategyPanel").GetComponent<StrategyUI>();
		StrategyDetailsMgr details = guide.strategyDetailsMgr;
		try
		{
			guide.Init(1, false);
			Client.Settle();

			// topic 1 (StrategyID.tsv) from the list: its heading, its text and the link to topic 2
			Array.Find(guide.strategyItemMgr.StrategyTable.GetComponentsInChildren<StrategyChildItem>(), t => t.StrategyChildItemID == 1).SendMessage("OnClick");
			StandIn.Step(0f);
			Assert.Equal("Building", details.DetailsNameLabel.text);
			StrategyDetailLabel[] lines = details.DetailTable.GetComponentsInChildren<StrategyDetailLabel>();
			Assert.Equal(new[] { "Upgrading", "Each building gets stronger with its level; the Carrier Base sets the highest level the others can reach.\n", "[u]See how fleets sail out.[/u]\n\n" },
				Array.ConvertAll(lines, l => l.GetComponent<UILabel>().text));
			StrategyDetailLabel link = Array.Find(lines, l => l.isInterLink);
			Assert.Equal(2, link.LinkID);

			link.SendMessage("OnClick");
			StandIn.Step(0f);
			Assert.Equal("Fleets", details.DetailsNameLabel.text);
			Assert.Equal(2, details.DetailTable.GetComponentsInChildren<StrategyDetailLabel>().Length);
		}
		finally
		{
			WorldUIMain.Instance.CloseAllUIPanel();
		}
	}

	[Fact]
	public void CountdownsAndAmountsAreFormattedForTheScreens()
	{
		Client.LogIn();
		Assert.Equal("02:05", 125.ToMinuteSecondString());
		Assert.Equal("01:02:05", 3725.ToMinuteSecondString());
		Assert.Equal("24:00:00", 86400.ToDayHourMinuteSecondString());
		// over a day: the day mark from Translation 1211132
		Assert.Equal("1d 01:00:05", 90005.ToDayHourMinuteSecondString());
		Assert.Equal("01:02:05", 3725.ToSmartTimeFormatString());
		Assert.Equal("70/01/02 01:00:00", 90000.ToTimeFormatString());
		Assert.Equal("1970-01-02 00:00", Game.FormatTime(86400000, "yyyy-MM-dd HH:mm"));
		Assert.Equal(4, Game.FormatTimeWeek(0));
		Assert.Equal("1,002,003", 1002003.ToQianFenHaoString());
		Assert.Equal("-1500", (-1500).ToQianFenHaoString());
		Assert.Equal("999", GameCoinUtil.CoinFormat(999));
		Assert.Equal("1.5K", GameCoinUtil.CoinFormat(1500));
		Assert.Equal("2.5M", GameCoinUtil.CoinFormat(2500000));
		Assert.Equal("9,999,999", GameCoinUtil.CoinFormat_new(9999999));
		Assert.Equal("12.3M", GameCoinUtil.CoinFormat_new(12300000));
		// an amount that rounds up to the next unit takes that unit's suffix
		Assert.Equal("1M", GameCoinUtil.CoinFormat(999999));
		Assert.Equal("1B", GameCoinUtil.CoinFormat_new(999999999));
	}

	[Fact]
	public void GmCommandsChangeWhatTheServerKeepsAndRefuseWhatIsNotANumber()
	{
		const int OilPack = 20001;
		const int Battleship = 1;
		Client.LogIn();
		Game game = Game.Instance;
		long gold = game.ClientRoleInfo.gold;
		int packs = Game.ItemsMgr.ItemOwnCount(OilPack);
		int ships = Game.BarrackMgr.GetShipNumById(Battleship);
		ErrorSpy errors = ErrorSpy.Start();
		try
		{
			// the GM console (ChatWindow on Global): the backquote key opens it, and a line typed into its text field
			// with "!" before it runs as a command
			StandIn.Type("`");
			Client.Pump(() => Global.Instance.GetComponent<ChatWindow>().m_bShowInput);
			StandIn.Type("!addgold 250");
			Client.Pump(() => game.ClientRoleInfo.gold == gold + 250);
			StandIn.Type("!getitem " + OilPack + " 2");
			Client.Pump(() => Game.ItemsMgr.ItemOwnCount(OilPack) == packs + 2);
			StandIn.Type("!addu " + Battleship + " 3");
			Client.Pump(() => Game.BarrackMgr.GetShipNumById(Battleship) == ships + 3);
			int wounded = Game.HospitalMgr.WoundNum;
			long loyalty = game.ClientRoleInfo.loyalty;
			StandIn.Type("!addwound " + Battleship + " 2");
			Client.Pump(() => Game.HospitalMgr.WoundNum == wounded + 2);
			StandIn.Type("!addloyalty 40");
			Client.Pump(() => game.ClientRoleInfo.loyalty == loyalty + 40);

			// the broadcast notice runs in the client's banner
			StandIn.Type("!notice Restart 1 0.1");
			Client.Pump(() => CitySceneTests.Banner() == "Restart");

			StandIn.Type("!addgold lots");
			Client.Pump(() => errors.Ids.Count > 0);
		}
		finally
		{
			errors.Stop();
		}
		Assert.Equal(9001, Assert.Single(errors.Ids));
		Assert.Equal(gold + 250, game.ClientRoleInfo.gold);
	}

	[Fact]
	public void TheFullScreenOfferShowsItsItemsAndItAndItsPayWindowEndTheirPurchasesUnpaid()
	{
		Client.LogIn();
		Game game = Game.Instance;
		long gold = game.ClientRoleInfo.gold;
		string cargo = null;
		Game.OnS2CThroughArg onCargo = a => cargo = a;
		game.S2CThroughArgEvent += onCargo;
		try
		{
			// the city's offer button (FullScreenReward.OnClickRewardBtn) with the server's full-screen offer (PayReward 2001,
			// shown when no monthly card is offered): the offer with a row per item it gives
			FullScreenPop screen = (FullScreenPop)WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Pay/PayPopupPayUIFullScreen", 0);
			screen.InitData(2001);
			Assert.Equal(2, screen.ItemParents.GetComponentsInChildren<Paypackage_info>().Length);
			Assert.Equal("US$10.00", screen.oldPriceText.text);
			// its pay button: the server's check lets it go on to the store, which ends it unpaid
			screen.Btn_Pay();
			Client.Pump(() => cargo != null);
			Client.Settle();
			Assert.Equal("standin.offer", SdkforWin.GoodsID);

			// its pay window, at its price, and the window's pay button
			screen.Btn_PayToPopuForWindow();
			Pay_ToPopup window = UnityEngine.Object.FindObjectOfType<Pay_ToPopup>();
			Assert.Equal("US$5", window.PriceTxt.text);
			cargo = null;
			window.Btn_pay();
			Client.Pump(() => cargo != null);
			Client.Settle();
			window.Btn_ClickClosePayToPopup();
			screen.Btn_ClickClosePayToPopup();
		}
		finally
		{
			game.S2CThroughArgEvent -= onCargo;
		}
		Assert.Equal(gold, game.ClientRoleInfo.gold);
	}
}

/// <summary>
/// Stands between the socket and the client's dispatcher while a test runs, noting the ids of the
/// refusals (S2C_ERROR_CODE) the server sends; every message still goes on to the dispatcher.
/// </summary>
public class ErrorSpy : IGameProcess
{
	public System.Collections.Generic.List<int> Ids = new System.Collections.Generic.List<int>();
	private readonly GameProcessMsg _dispatcher = new GameProcessMsg();

	public static ErrorSpy Start()
	{
		ErrorSpy spy = new ErrorSpy();
		Game.ClientNetWork.SetGameProcessMsgHandle(spy);
		return spy;
	}

	public void Stop()
	{
		Game.ClientNetWork.SetGameProcessMsgHandle(_dispatcher);
	}

	public void GameMessageProcess(MessageStruct msg)
	{
		if (msg.action == S2C_ActionEnumEnum.S2C_ERROR_CODE)
		{
			Ids.Add(ProtoBuf.Serializer.Deserialize<S2CMessage>(new System.IO.MemoryStream(msg.data)).msg_id);
		}
		_dispatcher.GameMessageProcess(msg);
	}
}
