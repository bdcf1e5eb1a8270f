/// <summary>
/// Single member TYPE_COLLECTCARD, which has the value 0 and is the default.
/// </summary>
public enum Guide_Type
{
	TYPE_COLLECTCARD
}
