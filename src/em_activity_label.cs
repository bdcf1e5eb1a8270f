/// <summary>
/// Single member ActivityName, with value 0.
/// </summary>
public enum em_activity_label
{
	ActivityName
}
