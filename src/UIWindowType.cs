/// <summary>
/// One constant, AllianceStoreBuyItem, set to 0.
/// </summary>
public static class UIWindowType
{
	public const int AllianceStoreBuyItem = 0;
}
