/// <summary>
/// EGT_GOLD to EGT_COUPON is a range of currencies.
/// </summary>
public enum EGetType
{
	EGT_ITEM_GOODS,
	EGT_GOLD,
	EGT_COUPON
}
