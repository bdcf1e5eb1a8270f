/// <summary>
/// One id, OPEN_UI_MESSAGE_WORLD_TIP, fixed at 71; the default value 0 matches no member.
/// </summary>
public enum MessageTotalID
{
	OPEN_UI_MESSAGE_WORLD_TIP = 71
}
