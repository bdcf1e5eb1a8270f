/// <summary>
/// Window show styles; ECenterWindow is the only one, with value zero.
/// </summary>
public enum EWorldUIWindowShowStyle
{
	ECenterWindow
}
