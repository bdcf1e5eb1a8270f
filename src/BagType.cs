public enum BagType
{
	equip_gem,
	equip_material,
	BarrackBag
}
