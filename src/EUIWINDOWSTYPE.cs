/// <summary>
/// Window type codes as int constants: panel 0, child 1, info 2.
/// </summary>
public static class EUIWINDOWSTYPE
{
	public const int TYPE_PANEL = 0;
	public const int TYPE_CHILD = 1;
	public const int TYPE_INFO = 2;
}
