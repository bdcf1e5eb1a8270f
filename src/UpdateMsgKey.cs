/// <summary>
/// Selects the PushMsg field that UpdatePushMsg changes; pushMsgIfOpen sets ifOpen.
/// </summary>
public enum UpdateMsgKey
{
	pushMsgIfOpen
}
