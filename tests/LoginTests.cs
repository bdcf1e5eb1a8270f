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
}
