public static class QuestColumnType
{
	public const int Daily = 0;
	public const int Collaborate = 1;
	public const int Club = 2;
}
