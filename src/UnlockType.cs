/// <summary>
/// Plain int constants: SUBMIT is 0 and NOW is 1.
/// </summary>
public static class UnlockType
{
	public const int SUBMIT = 0;
	public const int NOW = 1;
}
