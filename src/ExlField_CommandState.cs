/// <summary>
/// Command state values as ints: Fly 0, BattleFly 1, CommeBack 2.
/// </summary>
public static class ExlField_CommandState
{
	public const int Fly = 0;
	public const int BattleFly = 1;
	public const int CommeBack = 2;
}
