/*
 * Resolves the ItemBox table's column handles once, on first use of the class, and reads BoxName
 * for a row by box id.
 */
using UnityEngine;

public class ExlField_ItemBox {    
	public static readonly int ItemBox;
	public static readonly int BoxName;
	public static readonly int BoxTip;
	public static readonly int BoxRule;
	public static readonly int TypeOrID;
	public ExlField_ItemBox () {}
	
	static ExlField_ItemBox () {
		ExlData data = ExlDataMgr.ItemBox;
		if (data != null) {
			data.GetFieldByName ("ItemBox", out ItemBox);
			data.GetFieldByName ("BoxName", out BoxName);
			data.GetFieldByName ("BoxTip", out BoxTip);
			data.GetFieldByName ("BoxRule", out BoxRule);
			data.GetFieldByName ("TypeOrID", out TypeOrID);
		}
	}
	
	/// <summary>
	/// Returns the raw BoxName text, not passed through GetTranslation. An unknown id gives the
	/// literal string "null".
	/// </summary>
	public static string GetItemBoxName(int itemBoxId)
	{
		ExlRow row = ExlDataMgr.ItemBox.GetRowById (itemBoxId);
		if (row != null) {
			return row.GetRowField (BoxName).ToString();
		}
		return "null";
	}
}
