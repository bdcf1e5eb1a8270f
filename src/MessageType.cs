public enum MessageType
{
	MsgVipStart,
	MsgVipEnd,
	NOT_ENOUGH_MONEY_1
}
