/// <summary>
/// Building types of the resource buildings, as GetResourceNumEffect reads them (10, 11, 12).
/// TYPE_MILITARYOFFICE, whose level CityOutSortMgr.GetNumRatio reads (levels 1-21 of SHIPSCALEPARA), is the troop
/// details centre that every city has.
/// </summary>
public enum EBuildType
{
	EBT_URANIUM_FACTORY = (int)BuildingType.NuclearReactor,
	EBT_OIL_FACTORY = (int)BuildingType.OilRig,
	EBT_POWER_STATION = (int)BuildingType.PowerPlant,
	TYPE_MILITARYOFFICE = (int)BuildingType.TropDetailsBuild
}
