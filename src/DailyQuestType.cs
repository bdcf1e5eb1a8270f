/// <summary>
/// Four daily quest categories, numbered 1 to 4, from empire quests to alliance missions.
/// </summary>
public enum DailyQuestType
{
	EmpireQuest = 1,
	DailyMission = 2,
	VIPMission = 3,
	AllianceMission = 4,
}
