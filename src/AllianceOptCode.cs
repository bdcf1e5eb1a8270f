/// <summary>
/// The single member T_ACCEPT_INVITE is fixed at 11; no member is zero.
/// </summary>
public enum AllianceOptCode
{
	T_ACCEPT_INVITE = 11
}
