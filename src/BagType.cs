/// <summary>
/// Bag 0 is the item bag (CityBuildNeedChecker); the other bags have no known number and count on
/// from 1.
/// </summary>
public enum BagType
{
	equip_gem = 1,
	equip_material,
	BarrackBag
}
