/// <summary>
/// World building kinds numbered 0 to 6, from WALL to GOLD.
/// </summary>
public enum EWorldBuildingType
{
	WALL,
	FOOD,
	WOOD,
	STONE,
	IRON,
	SILVER,
	GOLD
}
