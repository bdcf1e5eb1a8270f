/// <summary>
/// Pairs a quest id with its state; Unachieved equals Common, so both are zero.
/// </summary>
public enum EmpireQuestState
{
	Common = 0,
	Unachieved = Common,
	Finished = 1,
	Collected = 2
}

public struct EmpireQuest
{
	public int id;
	public EmpireQuestState state;
}
