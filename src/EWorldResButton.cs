public enum EWorldResButton
{
	STATIONED,
	SCOUT,
	ATTACK
}
