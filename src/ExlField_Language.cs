/*
 * Resolves the Language table's column handles. Its two lookups find a row by comparing the row's
 * SystemName text with a given name, scanning RowList by position rather than fetching by id.
 */
using UnityEngine;

public class ExlField_Language{    
	public static readonly int ID;
	public static readonly int LanguageName;
	public static readonly int IconRes;
	public static readonly int Download;
	public static readonly int SystemName;
	public static readonly int DefaultName;
	public static readonly int SeverName;

	public ExlField_Language () {}
	
	static ExlField_Language () {
		ExlData data = ExlDataMgr.Language;
		if (data != null) {
			data.GetFieldByName ("ID", out ID);
			data.GetFieldByName ("LanguageName", out LanguageName);
			data.GetFieldByName ("IconRes", out IconRes);
			data.GetFieldByName ("Download", out Download);
			data.GetFieldByName ("SystemName", out SystemName);
			data.GetFieldByName ("DefaultName", out DefaultName);
			data.GetFieldByName ("SeverName", out SeverName);
		}	
	}
	/// <summary>
	/// The scan does not stop at a match, so if several rows share the SystemName, the last one
	/// wins. With no match, the fixed default texture path below is returned.
	/// </summary>
	public static string getResByLanguageName(string name)
	{
		ExlRow row = null;
		for(int i = 0;i<ExlDataMgr.Language.RowList.Length;i++)
		{
			if(ExlDataMgr.Language.RowList[i].GetRowField (SystemName).ToString() == name)
			{
				row = ExlDataMgr.Language.RowList[i];
			}
		}
		if (row != null) {
			return row.GetRowField (IconRes).ToString();
		}
		return "Textures/Language/GD-guoqi_en";
	}


	/// <summary>
	/// Uses the same scan as getResByLanguageName and returns the last matching row itself, or null
	/// when none matches.
	/// </summary>
	public static ExlRow getLanguageLine(string name)
	{
		ExlRow row = null;
		for(int i = 0;i<ExlDataMgr.Language.RowList.Length;i++)
		{
			if(ExlDataMgr.Language.RowList[i].GetRowField (SystemName).ToString() == name)
			{
				row = ExlDataMgr.Language.RowList[i];
			}
		}
		if (row != null) {
			return row;
		}
		return null;
	}
}
