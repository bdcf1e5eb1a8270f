/// <summary>
/// Explicit numbers with gaps; 13, 14 and 16 to 19 match no member.
/// </summary>
public enum WorldMarchEnum
{
	AttackLand = 1,
	OccupyLand = 2,
	AttackCity = 3,
	AttackRes = 4,
	OccupyRes = 5,
	CityRally = 6,
	Reinforce = 7,
	PVERally = 8,
	QijiRally = 9,
	ResourceHelp = 10,
	Scout = 11,
	CityRallyJoin = 12,
	LittleWonder = 15,
	PVEAttack = 20,
	PVERallyJoin = 21,
	AllianceTowerRepair = 26,
	CVPResOptTo = 27
}
