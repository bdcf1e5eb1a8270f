/// <summary>
/// Four kinds, EXP as 0 through ITEM as 3.
/// </summary>
public enum eMailItemType
{
	EXP,
	HONOR,
	GOLD,
	ITEM
}
