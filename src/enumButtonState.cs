/// <summary>
/// AllianceChatButton is 0 and KingdomChatButton is 1.
/// </summary>
public enum enumButtonState
{
	AllianceChatButton,
	KingdomChatButton
}
