/*
 * Resolves the LoadingInfo table's handles and finds loading text by matching the Name column.
 */
using UnityEngine;

public class ExlField_LoadingInfo {    
	public static readonly int ID;
	public static readonly int Info;
	public static readonly int Name;
	public static readonly int Info_2;
	
	public ExlField_LoadingInfo () {}
	
	static ExlField_LoadingInfo () {
		ExlData data = ExlDataMgr.LoadingInfo;
		if (data != null) {
			// The ID handle comes from the column named LoadingID, not ID.
			data.GetFieldByName ("LoadingID", out ID);
			data.GetFieldByName ("Info", out Info);
			data.GetFieldByName ("Name", out Name);
			data.GetFieldByName ("Info_2", out Info_2);
		}
	}
	/// <summary>
	/// An instance method, unlike the other getters. It walks the rows by index and returns the
	/// Info_2 text of the first row whose Name equals name, passed through GetTranslation; no match
	/// gives an empty string.
	/// </summary>
	public string getStr(string name)
	{
		string str = string.Empty;
		ExlRow row = null;
		for(int i=0;i<ExlDataMgr.LoadingInfo.GetRowCount();i++)
		{
			row = ExlDataMgr.LoadingInfo.GetRowByIndex(i);
			if(row !=null)
			{
				if(row.GetRowField (Name).ToString() == name)
				{
					return ExlDataMgr.GetTranslation ( row.GetRowField (Info_2).ToString());
				}
			}
		}
		return str;
	}
}
