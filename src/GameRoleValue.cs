/// <summary>
/// Role data keys 107 and 110, as CityBuildingMgr reads them for the lottery badge.
/// </summary>
public static class GameRoleValue
{
	public const int LotteryTicket = 107;
	public const int MyLottery = 110;
}
