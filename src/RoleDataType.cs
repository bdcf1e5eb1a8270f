/// <summary>
/// Role data key 209: when it is nonzero the player is asked before gold is spent. 208 is the battle
/// tip switch (BattleVolumeControl). The other keys have no known number and count on from 210,
/// past the keys the code names by number.
/// </summary>
public enum RoleDataType
{
	IS_NOTIFY_COST_GOLD = 209,
	USE_GOLD_ALERT_TAG = 209,
	ROLE_DATA_CBTIP = 208,
	ROLE_DATA_QUEUE_END_TIME = 210,
	ROLE_DATA_CV_COUNT,
	ROLE_DATA_SS_COUNT,
	ROLE_DATA_CA_COUNT,
	ROLE_DATA_CL_COUNT,
	ROLE_DATA_DD_COUNT
}
