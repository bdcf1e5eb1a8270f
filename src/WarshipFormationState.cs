/// <summary>
/// Formation states, in the order InitFormation lists them; 4 is outgoing as in FormationState.
/// </summary>
public static class WarshipFormationState
{
	public const int WFS_FREE = 0;
	public const int WFS_READY = 1;
	public const int WFS_GUARD = 2;
	public const int WFS_REPAIR = 3;
	public const int WFS_OUTGOING = 4;
	public const int WFS_RALLY = 5;
}

/// <summary>
/// Value not known: 6 is the next number after the formation states 0 to 5.
/// </summary>
public enum WarShipFormationState
{
	WARSHIP_FORMATION_STATE_INCOMBAT = 6
}
