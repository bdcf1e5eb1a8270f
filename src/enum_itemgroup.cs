public enum enum_itemgroup
{
	Specialitems,
	ResourcesItems,
	SpeedUpItems,
	WarIsItems,
	TreasureItems
}
