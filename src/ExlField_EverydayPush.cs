/// <summary>
/// Resolves the daily push table's ID, PushTime and PushID column indexes by name once; they stay 0
/// when ExlDataMgr.EverydayPush is null.
/// </summary>
public class ExlField_EverydayPush 
{
	public static readonly int ID; //唯一ID
	public static readonly int PushTime;//推送时间
	public static readonly int PushID;//推送文本

	static ExlField_EverydayPush()
	{
		ExlData data = ExlDataMgr.EverydayPush;
		if (data != null)
		{
			data.GetFieldByName ( "ID", out ID);
			data.GetFieldByName ( "PushTime", out PushTime);
			data.GetFieldByName ( "PushID", out PushID);
		}
	}
}
