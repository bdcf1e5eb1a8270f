/// <summary>
/// One constant, MODE_CENTER, equal to 0.
/// </summary>
public static class OpenPanelMode
{
	public const int MODE_CENTER = 0;
}
