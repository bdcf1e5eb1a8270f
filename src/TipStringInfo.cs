/// <summary>
/// Two negative ids, -128004 and -128005, going down in declaration order.
/// </summary>
public enum TipStringInfo
{
	AllianceCannotEmpty = -128004,
	AllianceCreateJoinSendRequestTip = -128005
}
