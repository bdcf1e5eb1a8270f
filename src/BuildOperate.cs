/// <summary>
/// Values are explicit, Item 0 and Gold 1, so reordering members changes nothing; Item is the
/// default.
/// </summary>
public enum BuildOperate
{
	Gold = 1,
	Item = 0
}
