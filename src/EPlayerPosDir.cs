/// <summary>
/// Both values are explicit, RightTop 1 and LeftBottom 2; None is 0.
/// </summary>
public enum EPlayerPosDir
{
	None = 0,
	RightTop = 1,
	LeftBottom = 2
}
