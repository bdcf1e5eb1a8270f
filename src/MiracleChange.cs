/// <summary>
/// Miracle state changes count from one, while the list change kinds count from zero.
/// </summary>
public enum EMiracleChange
{
	NormalState = 1,
	OccupiedState,
	FightingState,
	DefeatState,
	LoseDef,
	SafeGuardState,
	SoonCloseState,
	YetCloseState
}

public enum EMiracleList
{
	miracleAdd,
	mirackeUpda
}
