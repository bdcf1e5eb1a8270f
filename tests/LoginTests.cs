using Xunit;

public class LoginTests
{
	[Fact]
	public void TheStartBootsThroughLoginIntoTheCityWithTheRoleAndCityTheServerSent()
	{
		Client.LogIn();
		Game game = Game.Instance;
		Assert.True(game.EnterGameServerState);
		// the account's role on the server it entered (the login's last server, or the one a server switch chose)
		Assert.Equal(game.HavaRoleId[game.ClientRoleInfo.serverId], game.ClientRoleInfo.role_id);
		Assert.True(game.ClientRoleInfo.oil > 0);
		Assert.NotEmpty(Game.CityMgr.MainCityInfo.building_info);
		Assert.Equal(1, Game.CityMgr.BuildLevel(BuildingType.CVBase));

		// the login screen's Enter with no name (its LoginUI from the start's prefab): the box says so, and nothing is
		// sent (the password is kept only on sending)
		LoginUI login = UnityEngine.Object.Instantiate(((UnityEngine.GameObject)UnityEngine.Resources.Load(GameStart.Prefabs.LoginMain)).GetComponentInChildren<LoginUI>(true));
		try
		{
			login.UserNameValue.value = string.Empty;
			login.PasswordValue.value = "not-sent";
			login.SendMessage("OnClickSwitchRegisterGameBtn");
			MessageBoxMgr box = MessageBox(ExlDataMgr.GetText(2));
			Assert.False(box.m_CancelBtn.gameObject.activeSelf);
			box.m_OkBtn.SendMessage("OnClick");
			Client.Pump(() => MessageBox() == null);
		}
		finally
		{
			UnityEngine.Object.Destroy(login.gameObject);
		}
		Assert.NotEqual("not-sent", game.Rolepwd);
	}

	/// <summary>The confirmation box (MessageCase) open under the UI camera, if any.</summary>
	internal static MessageBoxMgr MessageBox()
	{
		return NGUITools.FindCameraForLayer(UnityEngine.LayerMask.NameToLayer("MyUI")).GetComponentInChildren<MessageBoxMgr>();
	}

	/// <summary>Pumps until the confirmation box shows the text, and gives it.</summary>
	internal static MessageBoxMgr MessageBox(string text)
	{
		Client.Pump(() => MessageBox() != null && MessageBox().Box.activeInHierarchy && MessageBox().Message == text);
		return MessageBox();
	}

	[Fact]
	public void AnAccountLoginWithAWrongPasswordIsRefusedAndChangesNothing()
	{
		Client.LogIn();
		Game game = Game.Instance;
		long user = game._UserID;
		string token = game._TokenStr;
		string name = game.RoleName;
		string password = game.Rolepwd;
		bool refused = false;
		Game.OnS2CLoginFail handler = () => refused = true;
		game.OnS2CLoginFailEvent += handler;
		try
		{
			// LoginUI's account login: this account was made by the SDK's sign-in and has no password
			game.RoleName = game.User_Account;
			game.Rolepwd = "not-the-password";
			GameSendMsg.DeviceCodeGameLogin(2, game.RoleName, game.Rolepwd);
			Client.Pump(() => refused);
		}
		finally
		{
			game.OnS2CLoginFailEvent -= handler;
			game.RoleName = name;
			game.Rolepwd = password;
		}
		Assert.Equal(user, game._UserID);
		Assert.Equal(token, game._TokenStr);
	}
}
