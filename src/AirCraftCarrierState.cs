/// <summary>
/// NORMAL is lowest: states at or below it count as normal.
/// </summary>
public enum AirCraftCarrierState
{
	NORMAL,
	PRODUCTED,
	LOADING_PLANE,
	DAMAGE_NOT_UPDATE
}
