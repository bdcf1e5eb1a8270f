/// <summary>
/// Boost ids of BoostsEnum. Wood is the power plant's energy, stone the oil rig's oil and silver
/// the reactor's uranium. POPULARITY_INC has no known id and takes 300, past the ids BoostsEnum
/// names.
/// </summary>
public enum BoostType
{
	BOOST_REINFORCE_LIMIT = (int)BoostsEnum.OTHER_REINFORCEMENT_CAPACITY,
	BOOST_RALLY_CAPACITY = (int)BoostsEnum.OTHER_RALLY_CAPACITY,
	SHIP_BUILD_TIME = (int)BoostsEnum.ECONOMICS_TRAINING_SPEED,
	eBoostType_WoodHour = (int)BoostsEnum.OTHER_ENGRY_HOURLYINCOME,
	eBoostType_StoneHour = (int)BoostsEnum.OTHER_OIL_HOURLYINCOME,
	eBoostType_SilverHour = (int)BoostsEnum.OTHER_URANIUM_HOURLYINCOME,
	eBoostType_WoodCapacity = (int)BoostsEnum.OTHER_ENGRY_CAPACITY,
	eBoostType_StoneCapacity = (int)BoostsEnum.OTHER_OIL_CAPACITY,
	eBoostType_SilverCapacity = (int)BoostsEnum.OTHER_URANIUM_CAPACITY,
	eBoostType_WoodMax = (int)BoostsEnum.ECONOMICS_ENGRY_OUTPUT,
	eBoostType_StoneMax = (int)BoostsEnum.ECONOMICS_OIL_OUTPUT,
	eBoostType_SilverMax = (int)BoostsEnum.ECONOMICS_URANIUM_OUTPUT,
	POPULARITY_INC = 300
}
