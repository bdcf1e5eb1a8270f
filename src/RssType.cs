/// <summary>
/// Point types as the server sends them in PBRss.type: 4 wonder, 5 city, 7 to 10 resources, 11
/// pirate, 101 little wonder. LAND has no known number and takes the next one.
/// </summary>
public enum RssType
{
	QIJI = 4,
	CITY = 5,
	RES = 7,
	GOLD = 10,
	THRONE = 11,
	NEW_LW = 101,
	LAND
}
