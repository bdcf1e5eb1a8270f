public enum PlaneOpt
{
	LEVEL_UP
}
