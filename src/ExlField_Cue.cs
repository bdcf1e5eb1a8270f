/// <summary>
/// Resolves the twelve column indices of the Cue table once in a static constructor, leaving them
/// at 0 if the table is null. It also provides a lookup that returns a row's CueText after passing
/// it through ExlDataMgr.GetTranslation.
/// </summary>
public class ExlField_Cue
{
	public static readonly int CueID;
	public static readonly int Priority;
	public static readonly int CueTitle;
	public static readonly int CueText;
	public static readonly int ResType;
	public static readonly int Res;
	public static readonly int CueType;
	public static readonly int Push;
	public static readonly int IconType;
	public static readonly int Music;
	public static readonly int LevelLimit;
	public static readonly int IconQuality;

	static ExlField_Cue()
	{
		ExlData _data = ExlDataMgr.Cue;
		
		 if(_data != null)
		 {
			_data.GetFieldByName("CueID" , out CueID);
			_data.GetFieldByName("Priority" , out Priority);
			_data.GetFieldByName("CueTitle" , out CueTitle);
			_data.GetFieldByName("CueText" , out CueText);
			_data.GetFieldByName("ResType" , out ResType);
			_data.GetFieldByName("Res" , out Res);
			_data.GetFieldByName("CueType" , out CueType);
			_data.GetFieldByName("Push" , out Push);
			_data.GetFieldByName("IconType" , out IconType);
			_data.GetFieldByName("Music" , out Music);
			_data.GetFieldByName("LevelLimit" , out LevelLimit);
			_data.GetFieldByName("IconQuality" , out IconQuality);
		 }
	}

	/// <summary>
	/// 根据Id获取公告信息
	/// </summary>
	/// <returns>公告内容</returns>
	public static string GetMessageById(int messageid)
	{
		// Starting from string.Empty means an id with no row returns an empty string rather than
		// null.
		string _messgae = string.Empty;
		ExlRow _row = ExlDataMgr.Cue.GetRowById(messageid);
		if (_row != null)
		{
			// The cell's raw text serves as the translation key, and only CueText is read here.
			_messgae = ExlDataMgr.GetTranslation(_row.GetRowField(CueText).ToString());
		}
		return _messgae;
	}
	
	
	
}
