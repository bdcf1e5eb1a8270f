/// <summary>
/// Building types of the resource buildings, as GetResourceNumEffect reads them (10, 11, 12).
/// TYPE_MILITARYOFFICE has no known number and takes 100.
/// </summary>
public enum EBuildType
{
	EBT_URANIUM_FACTORY = (int)BuildingType.NuclearReactor,
	EBT_OIL_FACTORY = (int)BuildingType.OilRig,
	EBT_POWER_STATION = (int)BuildingType.PowerPlant,
	TYPE_MILITARYOFFICE = 100
}
