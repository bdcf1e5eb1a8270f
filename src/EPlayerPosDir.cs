/// <summary>
/// Both values are explicit, RightTop 1 and LeftBottom 2, so 0 is unnamed.
/// </summary>
public enum EPlayerPosDir
{
	RightTop = 1,
	LeftBottom = 2
}
