/// <summary>
/// Table cells equal to ZERO or ONE_NAGETIVE are shown blank; F_100 turns a fraction into a percent.
/// </summary>
public static class CommonData
{
	public const string ZERO = "0";
	public const string ONE_NAGETIVE = "-1";
	public const float F_100 = 100f;
}
