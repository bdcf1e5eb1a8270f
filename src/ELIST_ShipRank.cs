/// <summary>
/// Ranks count from A = 1 to E = 5.
/// </summary>
public enum ELIST_ShipRank
{
	A = 1,
	B = 2,
	C = 3,
	D = 4,
	E = 5
}
