/// <summary>
/// March states in which a speed-up item may be used (ItemCommon, items 95 and 96): moving to the
/// target is 1 and coming back after the fight is 6, as the march states number them (net_pb.MarchState).
/// StateBattle has no known number; 0 matches no march.
/// </summary>
public static class EnumMarchState
{
	public const int StateBattle = 0;
	public const int StateBattleEnd = 6;
	public const int StateMoveToBattle = 1;
}
