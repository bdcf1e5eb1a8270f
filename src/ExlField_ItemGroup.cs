/*
 * Resolves the ItemGroup table's column handles once and reads the GroupTip text of a row.
 */
using UnityEngine;

public class ExlField_ItemGroup {    
	public static readonly int ItemGroup;
	public static readonly int GroupName;
	public static readonly int GroupTip;
	public ExlField_ItemGroup () {}
	
	static ExlField_ItemGroup () {
		ExlData data = ExlDataMgr.ItemGroup;
		if (data != null) {
			data.GetFieldByName ("ItemGroup", out ItemGroup);
			data.GetFieldByName ("GroupName", out GroupName);
			data.GetFieldByName ("GroupTip", out GroupTip);
		}
	}

	/// <summary>
	/// index is used as a row id passed to GetRowById, not as a position; an unknown id yields the
	/// literal "null".
	/// </summary>
	public static string GetItemGroupTip(int index)
	{
		ExlRow row = ExlDataMgr.ItemGroup.GetRowById (index);
		if (row != null) {
			return row.GetRowField (GroupTip).ToString();
		}
		return "null";
	}
}
