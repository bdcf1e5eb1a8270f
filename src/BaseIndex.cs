/// <summary>
/// CITY_BUILDING_UI is the sole member, with the implicit value zero.
/// </summary>
public enum BaseIndex
{
	CITY_BUILDING_UI
}
