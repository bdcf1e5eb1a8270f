/// <summary>
/// A client-side error code, -10100, for gold not being enough.
/// </summary>
public static class ExClientErrorCode
{
	public const int GOLD_IS_NOT_ENOUGH = -10100;
}
