/// <summary>
/// Item groups count from special items at one up to other items at six.
/// </summary>
public enum ItemGroup
{
	SpecialItem = 1,
	ResourcesItem,
	SpeedUpsItem,
	WarItem,
	TreasuresItem,
	ElseItem
}
