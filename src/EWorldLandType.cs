/// <summary>
/// World land types; TOWER is the only one, with value zero.
/// </summary>
public enum EWorldLandType
{
	TOWER
}
