/// <summary>
/// GameConfig row ids; values not known, next ids free after GameConfigType.
/// </summary>
public enum GameConfigEnum
{
	CLIENT_MIN_OPEN_OTHER_COUNTRY = 136,
	TowerSpeed = 137,
	TowerMaxHelp = 138
}
