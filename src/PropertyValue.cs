/// <summary>
/// TYPE_NORMAL is 0 and the default, and TYPE_INT is 1.
/// </summary>
public enum PropertyValue
{
	TYPE_NORMAL,
	TYPE_INT
}
