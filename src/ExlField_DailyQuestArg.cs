/// <summary>
/// Resolves column indices from the QuestArg table once and returns a row's translated Name, looked
/// up by id.
/// </summary>
public class ExlField_DailyQuestArg
{
	public static readonly int DailyQuestID;
	public static readonly int Name;
	public static readonly int Stone;
	public static readonly int Wood;
	public static readonly int Ore;
	public static readonly int Food;
	public static readonly int Silver;
	public static readonly int HeroXP;
	public static readonly int Loyalty;

	static ExlField_DailyQuestArg()
	{
		// The indices and GetDailyQuestName both use ExlDataMgr.QuestArg, so index and row share
		// one column layout.
		ExlData _data = ExlDataMgr.QuestArg;
		
		 if(_data != null)
		 {
			_data.GetFieldByName("DailyQuestID" , out DailyQuestID);
			_data.GetFieldByName("Name" , out Name);
			_data.GetFieldByName("Stone" , out Stone);
			_data.GetFieldByName("Wood" , out Wood);
			_data.GetFieldByName("Ore" , out Ore);
			_data.GetFieldByName("Food" , out Food);
			_data.GetFieldByName("Silver" , out Silver);
			_data.GetFieldByName("HeroXP" , out HeroXP);
			_data.GetFieldByName("Loyalty" , out Loyalty);
		 }
	}

	public static string GetDailyQuestName(int name)
	{
		ExlRow _row = ExlDataMgr.QuestArg.GetRowById(name);
		
		if(_row != null)
		{
			// The raw Name cell text is the key passed to GetTranslation.
			return ExlDataMgr.GetTranslation(_row.GetRowField(Name).ToString());
		}
		// An id with no row returns the four-letter text "null", not a null reference.
		return "null";
		
	}
}
