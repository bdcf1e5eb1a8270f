/// <summary>
/// Two building states: normal is 1 and upgrade is 2.
/// </summary>
public enum BuildingCreateOrUpgradeState
{
	ENormal = 1,
	EUpgrade = 2,
}
