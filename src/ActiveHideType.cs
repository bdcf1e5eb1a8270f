/// <summary>
/// Static holder of a single integer constant, EAllHide, equal to zero.
/// </summary>
public static class ActiveHideType
{
	public const int EAllHide = 0;
}
