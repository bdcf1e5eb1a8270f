/// <summary>
/// Doing is 1 and Rewarded is 3; 0 and 2 match no member.
/// </summary>
public enum QuestState
{
	Doing = 1,
	Rewarded = 3
}
