/// <summary>
/// Six cost kinds, numbered 1 to 6: time first, then five resources.
/// </summary>
public enum CostTypes {
	TIME=1,
	SILVER,
	WOOD,
	STONE,
	ORE,
	FOOD,
}
