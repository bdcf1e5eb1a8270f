/// <summary>
/// Single member REMOVE, with value 0.
/// </summary>
public enum WarehouseMessageType
{
	REMOVE
}
