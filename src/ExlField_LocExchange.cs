public static class ExlField_LocExchange
{
	public const int SHARE_ALLIANCE_BUILDING = 0;
	public const int SHARE_RES = 1;
	public const int SHARE_LAND = 2;
}
