/// <summary>
/// Single member Lottery, with value 0, which is also the default.
/// </summary>
public enum eBuilding
{
	Lottery
}
