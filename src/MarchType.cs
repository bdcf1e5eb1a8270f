/// <summary>
/// Server march type numbers, as WorldMarchEnum. Members from CopyPirate on have no known number
/// and count on from 30.
/// </summary>
public enum MarchType
{
	MARCH_TYPE_RALLY = 6,
	RALLY_ATTACK = 6,
	REINFORCE = 7,
	MarchTypeReinforce = 7,
	MARCH_TYPE_TRANSFER = 10,
	MARCH_TYPE_ATTACK_PIRATE = 20,
	CopyPirate = 30,
	RALLY_DEFENCE,
	RALLY_DEFENCE_KING_CITY,
	MARCH_TYPE_ATTACK_QUEST_PIRATE,
	MARCH_TYPE_QUEST_PIRATE,
	MARCH_TYPE_QUEST_BUFF_BUILD,
	MARCH_TYPE_LEAGUE_DEFEND_LAND,
	REINFORCE_COITY_WALL,
	ATTACK_ALLIANCE_BUILD,
	ATTACK_ALLIANCE_COUNTRY
}
