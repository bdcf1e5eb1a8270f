/// <summary>
/// Pairs a time stamp held as a string with one frames-per-second reading.
/// </summary>
public struct FpsItem
{
	public string time;

	public float fps;
}
