/// <summary>
/// EmpireQuestType values of the pirate quests: 1020 and 1026, whose Arg1 is folded into a level 1
/// to 21.
/// </summary>
public enum QuestCategory
{
	f_PirateRnd = 1020,
	ubsFindPirate = 1026
}
