/// <summary>
/// Land and point types: 2 abyss, 4 the wonder (the king's city, RssType.QIJI), 11 open land.
/// GUIJIAO starts the land types up to 60, after the sea types 12 to 25 (its own number is not
/// known). The others have no known number and count on from 102.
/// </summary>
public enum WorldLandTypeEnum
{
	DAYUAN = 2,
	CITY = 4,
	BASE_LAND = 11,
	GUIJIAO = 26,
	BASE_CITY = 102,
	Alliance_FT,
	Alliance_Small_Wonder,
	SHENGYUAN
}
