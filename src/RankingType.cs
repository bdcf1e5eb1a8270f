/// <summary>
/// PLAYERTYPE is 1; the default value 0 matches no member.
/// </summary>
public enum RankingType
{
	PLAYERTYPE = 1
}
