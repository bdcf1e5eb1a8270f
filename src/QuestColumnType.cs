/// <summary>
/// Column numbers; Club is 3 although it is declared after Collaborate, which is 4.
/// </summary>
public static class QuestColumnType
{
	public const int Daily = 2;
	public const int Collaborate = 4;
	public const int Club = 3;
}
