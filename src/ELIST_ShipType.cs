/// <summary>
/// Ship type 1 battleship, 2 cruiser, 3 destroyer.
/// </summary>
public enum ELIST_ShipType
{
	BAT = 1,
	CRU = 2,
	DES = 3
}
