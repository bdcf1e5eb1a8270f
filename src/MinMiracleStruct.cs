/// <summary>
/// Plain integer states 0 to 3; MiracleOpen and MiracleOpen2 are separate values.
/// </summary>
public static class MinMiracleStruct
{
	public const int TimeChuFa = 0;
	public const int MiracleClose = 1;
	public const int MiracleOpen = 2;
	public const int MiracleOpen2 = 3;
}
