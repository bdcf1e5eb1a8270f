/// <summary>
/// Bag 0 is the item bag (CityBuildNeedChecker); the others are the bag types of BagsType
/// (GEM_BAG 3, METRAIL_BAG 4, WARSHIP_DEBRIS_BAG 8: WarShipWeaponDetail asks for bag 8).
/// </summary>
public enum BagType
{
	equip_gem = 3,
	equip_material = 4,
	BarrackBag = 8
}
