/// <summary>
/// Item ids of battle rewards; SetItem ignores ids of 0 or less.
/// </summary>
public static class EnumItemID
{
	public const int ShipExp = 1;
	public const int Hornor = 2;
	public const int Gold = 3;
}
