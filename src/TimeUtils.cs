/// <summary>
/// Milliseconds in one second, 1000, for converting between the two units.
/// </summary>
public static class TimeUtils
{
	public const int MSEC_PER_SEC = 1000;
}
