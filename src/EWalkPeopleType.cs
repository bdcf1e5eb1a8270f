/// <summary>
/// Walking people actions: move is one, attack two, enter door three, win four.
/// </summary>
public enum EWalkPeopleType
{
	EMOVE = 1,
	EATTACK,
	EENTER_DOOR,
	EWIN
}
