public enum AllianceOptCode
{
	T_ACCEPT_INVITE
}
