/// <summary>
/// By declaration order, LEVELUPMALL is 0 and the default, and SHOP is 1.
/// </summary>
public enum CVBuyWay
{
	LEVELUPMALL,
	SHOP
}
