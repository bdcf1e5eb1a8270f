/// <summary>
/// Two city-out kinds: SHIP is 0 and CV is 1.
/// </summary>
public enum ELIST_CityOutType
{
	SHIP,
	CV
}
