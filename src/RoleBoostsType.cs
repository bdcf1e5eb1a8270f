/// <summary>
/// COMMON to ALLIANCE are the boost sources the server sends in PBRoleBoosts.type. The ROLEBOOST*
/// members are boost ids of BoostsEnum; PRODUCTION_YIELD_ARTILLERY_DOCK has no known id and takes
/// 300, past them. ROLEBOOSTS_TYPE_GOLD_COST_OFF is read as role data key 209, the ask-before-
/// spending-gold flag.
/// </summary>
public enum RoleBoostsType
{
	COMMON,
	HERO,
	SEXY_GIRL,
	EQUIPMENT,
	ALLIANCE,
	ROLEBOOSTTYPE_RALLY_MCAP = (int)BoostsEnum.OTHER_RALLY_CAPACITY,
	ROLEBOOSTTYPE_CARRY_CAP = (int)BoostsEnum.OTHER_RESOURCES_HELP_CAPACITY,
	ROLEBOOSTS_TYPE_SHORT_SCIENCE_BUILD_TIME = (int)BoostsEnum.ECONOMICS_RESEARCH_SPEED,
	ROLEBOOSTS_TYPE_GOLD_COST_OFF = 209,
	ROLEBOOSTTYPE_PRODUCTION_YIELD_ARTILLERY_DOCK = 300
}
