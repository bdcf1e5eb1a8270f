/// <summary>
/// Button keys counting up from 8173: STATIONED, SCOUT 8174, ATTACK 8175.
/// </summary>
public enum EWorldResButton
{
	STATIONED = 8173,
	SCOUT,
	ATTACK
}
