/// <summary>
/// Only member None, with value 0, which is also the default.
/// </summary>
public enum ScreenEffectType
{
	None
}
