/// <summary>
/// Resolves the Chatroom table's column indices once in a static constructor, then looks up a row's
/// Text cell by id and returns it through ExlDataMgr.GetTranslation, or string.Empty when no row
/// matches.
/// </summary>
public class ExlField_Chatroom
{
	public static readonly int ID;
	public static readonly int Text;

	static ExlField_Chatroom()
	{
		ExlData _data = ExlDataMgr.Chatroom;
		
		 if(_data != null)
		 {
			_data.GetFieldByName("ID" , out ID);
			_data.GetFieldByName("Text" , out Text);
		 }
	}
	public static string GetText(int id)
	{
		ExlRow _row = ExlDataMgr.Chatroom.GetRowById(id);
		
		if(_row != null)
		{
			return ExlDataMgr.GetTranslation(_row.GetRowField(Text).ToString());
		}
		return string.Empty;
	}
}
