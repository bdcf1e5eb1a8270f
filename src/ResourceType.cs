/// <summary>
/// Resource ids as the server sends them: 2 uranium (silver), 3 electricity (wood), 4 oil (stone).
/// RallyBook has no known number and takes the next one.
/// </summary>
public enum ResourceType
{
	ENull = 0,
	ESilver = 2,
	UARNIUM = 2,
	EWood = 3,
	COAL = 3,
	EStone = 4,
	OIL = 4,
	RallyBook = 5
}
