/// <summary>
/// Resolves the QuestType and Name column indices of the QuestType table once; both stay 0 if the
/// table is null.
/// </summary>
public class ExlField_DailyQuestType
{
	public static readonly int QuestType;
	public static readonly int Name;

	static ExlField_DailyQuestType()
	{
		ExlData _data = ExlDataMgr.QuestType;
		
		 if(_data != null)
		 {
			_data.GetFieldByName("QuestType" , out QuestType);
			_data.GetFieldByName("Name" , out Name);
		 }
	}
}
