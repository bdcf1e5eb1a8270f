/// <summary>
/// Single-use item ids are each set explicitly, and their order does not follow value.
/// </summary>
public enum ItemOnce
{
	CastleTrack = 150,
	DestroyBuilding = 33,
	Teleport = 34,
	ChangeName = 19,
	VIPBuild = 195,
	HeroSkillReset = 14,
	DailyQuestRefresh = 15,
	AllianceQuestRefresh = 16,
	VIPQuestRefresh = 17,
	ReCall = 108
}
