/// <summary>
/// Share kinds as ints: resource 2, land 3, alliance building 4.
/// </summary>
public static class ExlField_LocExchange
{
	public const int SHARE_ALLIANCE_BUILDING = 4;
	public const int SHARE_RES = 2;
	public const int SHARE_LAND = 3;
}
