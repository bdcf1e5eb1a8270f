public enum ItemUseAction
{
	SPEED_BUILDING
}
