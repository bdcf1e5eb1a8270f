/// <summary>
/// Five alliance player categories, numbered 0 to 4, from sending invites to unblacklisting.
/// </summary>
public enum AllianceInvitesPlayerType
{
	SendInvitesPlayer = 0,
	SentInvitesPlayer = 1,
	ApplicancePlayer  = 2,
	BlackPlayer       = 3,
	CancelBlackPlayer = 4,
}
