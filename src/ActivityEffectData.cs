/// <summary>
/// Holds one active event's display name, text ID and end time in seconds.
/// </summary>
public class ActivityEffectData
{
	public string activityname;
	public double time;
	public int textID;
}
