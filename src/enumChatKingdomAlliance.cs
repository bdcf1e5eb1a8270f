/// <summary>
/// AllianceChat is 0 and KingdomChat is 1, the same order as enumButtonState.
/// </summary>
public enum enumChatKingdomAlliance
{
	AllianceChat,
	KingdomChat
}
