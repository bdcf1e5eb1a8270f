/// <summary>
/// Static holder of a single integer constant, _AUTH_NONE, equal to zero.
/// </summary>
public static class AUTH_TYPE
{
	public const int _AUTH_NONE = 0;
}
