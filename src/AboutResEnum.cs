/// <summary>
/// GameConfig row id; value not known, 133 is the next id free after GameConfigType.
/// </summary>
public enum AboutResEnum
{
	MARCH_MAX_DISTANCE = 133
}
