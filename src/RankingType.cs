public enum RankingType
{
	PLAYERTYPE
}
