using Xunit;

public class LoginTests
{
	[Fact]
	public void TheStartBootsThroughLoginIntoTheCityWithTheRoleAndCityTheServerSent()
	{
		Client.LogIn();
		Game game = Game.Instance;
		Assert.True(game.EnterGameServerState);
		Assert.Equal(game.HavaRoleId[game.LastLoginServerId], game.ClientRoleInfo.role_id);
		Assert.True(game.ClientRoleInfo.oil > 0);
		Assert.NotEmpty(Game.CityMgr.MainCityInfo.building_info);
		Assert.Equal(1, Game.CityMgr.BuildLevel(BuildingType.CVBase));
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
