/// <summary>
/// Starts at 1, so TreasureItems is 5 and 0 matches nothing.
/// </summary>
public enum enum_itemgroup
{
	Specialitems = 1,
	ResourcesItems,
	SpeedUpItems,
	WarIsItems,
	TreasureItems
}
