/// <summary>
/// Two standing poses for walking people, numbered one and two; zero names neither.
/// </summary>
public enum EWalkPeopleStand
{
	ESTAND1 = 1,
	ESTAND2
}
