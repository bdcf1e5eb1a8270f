/// <summary>
/// GameConfig row id; value not known, next id free after GameConfigType.
/// </summary>
public enum GameParameter
{
	LottoryLevel = 139
}
