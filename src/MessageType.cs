/// <summary>
/// Fixed ids; NOT_ENOUGH_MONEY_1 is -10100, the same number as PopMessageType.GoldShortage.
/// </summary>
public enum MessageType
{
	MsgVipStart = 2101,
	MsgVipEnd = 2102,
	NOT_ENOUGH_MONEY_1 = -10100
}
