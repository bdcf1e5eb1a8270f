/// <summary>
/// Role stat ids, as RoleOtherAttrbute reads them: stat 7 is the win rate from keys 1 and 2, stat
/// 13 the ratio of keys 9 + 10 to 11 + 12.
/// </summary>
public enum AttrIndex
{
	Stat_NEW_KILL = 1,
	Stat_NEW_LOST = 2,
	Stat_MAIN_KILL = 7,
	Stat_KILL_POWER = 9,
	Stat_KILL_NUM = 10,
	Stat_DIE_NUM = 11,
	Stat_ATTACKER_NUM = 12,
	Stat_KD = 13
}
