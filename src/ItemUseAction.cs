public enum ItemUseAction
{
	// the building speed-up box (ItemBox.SpeedUpBuilding)
	SPEED_BUILDING = 3
}
