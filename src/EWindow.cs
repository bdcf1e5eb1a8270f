/// <summary>
/// Window close style: 0 slides the window out, any other value closes it at once.
/// </summary>
public static class EWindow
{
	public const int BaseWindow = 0;
	public const int ChildWindow = 1;
}
