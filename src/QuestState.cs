public enum QuestState
{
	Doing,
	Rewarded
}
