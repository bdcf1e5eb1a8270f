/// <summary>
/// Width type constants; only the standard width, 0, is defined.
/// </summary>
public static class EUIWidthType
{
	public const int EUIWIDTH_STANDARD = 0;
}
