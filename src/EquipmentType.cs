/// <summary>
/// Equipment slots count from weapon at one up to finger ring at five.
/// </summary>
public enum EquipmentType
{
	EQUIPMENT_WEAPON = 1,
	EQUIPMENT_PLASTRON,
	EQUIPMENT_PANTS,
	EQUIPMENT_SHOES,
	EQUIPMENT_FINGERRING
}
