/// <summary>
/// EGT_GOLD to EGT_COUPON is a range of currencies.
/// </summary>
public enum EGetType
{
	EGT_ITEM_GOODS = 7,
	EGT_GOLD = 1,
	EGT_COUPON
}
