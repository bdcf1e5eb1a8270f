/// <summary>
/// Numbers 26 to 28; 26 and 27 equal WorldMarchEnum's AllianceTowerRepair and CVPResOptTo.
/// </summary>
public enum WorldMarchType
{
	ALLIANCE_TOWER_REPAIRSHIP = 26,
	TowerResOptCollect = 27,
	TowerResOptRetreat = 28
}
