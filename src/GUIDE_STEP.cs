/// <summary>
/// Guide steps; MAIN_INVADE is the only one, with value zero.
/// </summary>
public enum GUIDE_STEP
{
	MAIN_INVADE
}
