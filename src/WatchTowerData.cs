/// <summary>
/// SHIPBORN is 0 and the default; SHIPNUM is 1.
/// </summary>
public enum WatchTowerData
{
	SHIPBORN,
	SHIPNUM
}
