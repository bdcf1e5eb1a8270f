/// <summary>
/// Single member SHIELD with value 0, which is also the enum's default.
/// </summary>
public enum ItemTypeId
{
	SHIELD
}
