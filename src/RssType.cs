/// <summary>
/// Point types as the server sends them in PBRss.type: 4 wonder, 5 city, 6 land held by a role
/// (WorldArmSendFormationUI attacks it as AttackLand), 7 to 10 resources, 11 pirate, 101 little wonder.
/// </summary>
public enum RssType
{
	QIJI = 4,
	CITY = 5,
	LAND = 6,
	RES = 7,
	GOLD = 10,
	THRONE = 11,
	NEW_LW = 101
}
