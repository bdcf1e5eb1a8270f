/// <summary>
/// Server march type numbers, as WorldMarchEnum.
/// </summary>
public static class MarchTypeDefine
{
	/// <summary>
	/// Each value shares its number with a WorldMarchEnum member; for example, 11 is Scout there
	/// too.
	/// </summary>
	public const int MARCH_TYPE_ATTACK = 4;
	public const int MARCH_TYPE_STATIONED = 5;
	public const int MARCH_TYPE_ALLIANCE_HELP = 7;
	public const int MARCH_TYPE_RESOURCE = 10;
	public const int MARCH_TYPE_SCOUT = 11;
	public const int MARCH_TYPE_GATHER = 12;
	/// <summary>
	/// 22 and 23 have no WorldMarchEnum member with the same number.
	/// </summary>
	public const int MARCH_TYPE_OCCUPATION_OTHER = 22;
	public const int MARCH_TYPE_RECYCLE = 23;
}
