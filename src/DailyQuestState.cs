/// <summary>
/// Four quest states with default numbering, Common at 0 through Collected at 3.
/// </summary>
public enum DailyQuestState  {
	Common,
	Doing,//试玩中(存档已经有,但未结束)
	Finished,
	Collected,
}
