/// <summary>
/// Boost ids of BoostsEnum shown on the dock screen. WarShipTroopReliefTime has no known id and
/// takes 300, past the ids BoostsEnum names.
/// </summary>
public enum RoleBoosts
{
	TroopPreparationInDock = (int)BoostsEnum.ECONOMICS_TRAIN_CAPACITY,
	TroopBroadcastInDock = (int)BoostsEnum.OTHER_REINFORCEMENT_CAPACITY,
	HurtedTroopLimitInDockMax = (int)BoostsEnum.OTHER_HOSPITAL_CAPACITY,
	WarShipTroopReliefTime = 300
}
