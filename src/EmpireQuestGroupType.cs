/// <summary>
/// Quest groups numbered 0 to 4 in declared order, Main first.
/// </summary>
public enum EmpireQuestGroupType
{
	Main,
	Special,
	Daily,
	Achi,
	System
}
