/// <summary>
/// Warship boost kinds count from ATTACK at one up to COMMAND_POWER at eleven.
/// </summary>
public enum EWarShipBoostsEnum
{
	ATTACK = 1,
	DEFENSE,
	HEALTH,
	SPEED,
	LOAD,
	CRITRATE,
	HITRATE,
	DODGERATE,
	CRITMULTIPLIE,
	CURRNET_HEALTH,
	COMMAND_POWER
}
