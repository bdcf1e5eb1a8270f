/// <summary>
/// Static holder of a single integer constant, ITEM, equal to zero.
/// </summary>
public static class BuyType
{
	public const int ITEM = 0;
}
