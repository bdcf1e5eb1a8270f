public enum TipStringInfo
{
	AllianceCannotEmpty,
	AllianceCreateJoinSendRequestTip
}
