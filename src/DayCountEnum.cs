/// <summary>
/// Four day-count keys, numbered 1 to 4, including the first-login key.
/// </summary>
public enum DayCountEnum {
	AllianceHelpLoyalty = 1,
	QUERY_ALLIANCE_BLOCK_PLAYER = 2,
	QUERY_ALLIANCE_BLOCK_ALLIANCE = 3,
	FIRST_LOGIN = 4,
}
