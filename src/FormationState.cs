/// <summary>
/// Formation states as the server sends them: 0 at base, 4 and 5 away from the dock.
/// </summary>
public enum FormationState
{
	Standby = 0,
	Defence,
	Alert,
	Training,
	March = 4,
	ATKING = 4,
	Attacked = 5,
	ATKED = 5
}
