public static class EnumMarchState
{
	public const int StateBattle = 0;
	public const int StateBattleEnd = 1;
	public const int StateMoveToBattle = 2;
}
