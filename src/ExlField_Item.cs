/*
 * Wraps the Item table. The static constructor resolves each column name to a handle once, and
 * every getter fetches a row by item id through GetRowById and reads one column through that
 * handle. The getters differ mainly in their fallback for an unknown id (0, -1, false, the literal
 * string "null" or an empty string), so callers must test for the right sentinel. GetItemTypeState
 * and GetItemName share one set of ItemType codes. GetItemName also calls
 * ExlDataMgr.GetTranslation and GameCoinUtil.ToQianFenHaoString to build its text.
 */
using UnityEngine;

public class ExlField_Item {    
	public static readonly int ItemID;
	public static readonly int Rank;
	public static readonly int ItemType;
	public static readonly int ItemName;
	public static readonly int ItemDescription;
	public static readonly int ItemGroup;
	public static readonly int ItemColor;
	public static readonly int IFSell;
	public static readonly int ItemQuality;
	public static readonly int Cost;
	public static readonly int SellLimite;
	public static readonly int SellTime;
	public static readonly int IFAllianceSell;
	public static readonly int CostAlliance;
	public static readonly int Arg1;
	public static readonly int Arg2;
	public static readonly int Arg3;
	public static readonly int IFStar;
	public static readonly int IFUse;
	public static readonly int ItemBoxUse;
	public static readonly int Use_Lv;
	public static readonly int Res;
	public static readonly int ShowNum;
	public static readonly int Format;
	public static readonly int QuickUse;
	public ExlField_Item () {}
	
	static ExlField_Item () {
		ExlData data = ExlDataMgr.Item;
		if (data != null) {
			data.GetFieldByName ("ItemID", out ItemID);
			data.GetFieldByName ("Rank", out Rank);
			data.GetFieldByName ("ItemType", out ItemType);
			data.GetFieldByName ("ItemName", out ItemName);
			data.GetFieldByName ("ItemDescription", out ItemDescription);
			data.GetFieldByName ("ItemGroup", out ItemGroup);
			data.GetFieldByName ("ItemColor", out ItemColor);
			data.GetFieldByName ("IFSell", out IFSell);
			data.GetFieldByName ("ItemQuality", out ItemQuality);
			data.GetFieldByName ("Cost", out Cost);
			data.GetFieldByName ("SellLimite", out SellLimite);
			data.GetFieldByName ("SellTime", out SellTime);
			data.GetFieldByName ("IFAllianceSell", out IFAllianceSell);
			data.GetFieldByName ("CostAlliance", out CostAlliance);
			data.GetFieldByName ("Arg1", out Arg1);
			data.GetFieldByName ("Arg2", out Arg2);
			data.GetFieldByName ("Arg3", out Arg3);
			data.GetFieldByName ("IFStar", out IFStar);
			data.GetFieldByName ("IFUse", out IFUse);
			data.GetFieldByName ("ItemBoxUse", out ItemBoxUse);
			data.GetFieldByName ("Use_Lv", out Use_Lv);
			data.GetFieldByName ("Res", out Res);
			data.GetFieldByName ("ShowNum", out ShowNum);
			data.GetFieldByName ("Format", out Format);
			data.GetFieldByName ("QuickUse", out QuickUse);
		}
	}

	/// <summary>
	/// True only when the row exists and its ItemType is one of 101, 102, 103, 104, 105, 106, 108,
	/// 109 or 111. Codes 107 and 110 are not in the set, and a missing row gives false.
	/// </summary>
	public static bool GetItemTypeState(int itemId)
	{
		ExlRow row = ExlDataMgr.Item.GetRowById (itemId);
		if (row != null) {
			int itemType = (int)row.GetRowField (ItemType);
			if(itemType==101 || itemType==102 || itemType==103 || itemType==104 || itemType==105 || itemType==106 || itemType==108 || itemType==109 || itemType==111)
			{
				return true;
			}
		}
		return false;
	}

	public static int GetItemRank(int itemId)
	{
		ExlRow row = ExlDataMgr.Item.GetRowById (itemId);
		if (row != null) {
			return (int)row.GetRowField (Rank);
		}
		return 0;
	}
	
	public static int GetItemType(int itemId)
	{
		ExlRow row = ExlDataMgr.Item.GetRowById (itemId);
		if (row != null) {
			return (int)row.GetRowField (ItemType);
		}
		return 0;
	}

	public static int GetItemCost(int itemId)
	{
		ExlRow row = ExlDataMgr.Item.GetRowById (itemId);
		if (row != null) {
			return (int)row.GetRowField (Cost);
		}
		return 0;
	}
	
	/// <summary>
	/// Arg1 is the same column that GetItemTime reads. GetCostGold in ExlField_ItemInstantCost
	/// compares it against the amount still to be paid.
	/// </summary>
	public static int GetItemArg1(int itemId)
	{
		ExlRow row = ExlDataMgr.Item.GetRowById (itemId);
		if (row != null) {
			return (int)row.GetRowField (Arg1);
		}
		return 0;
	}

	public static int GetItemQua(int itemId)
	{
		ExlRow row = ExlDataMgr.Item.GetRowById (itemId);
		if (row != null) {
			return (int)row.GetRowField (ItemQuality);
		}
		return 0;
	}
	
	/// <summary>
	/// For the type codes in GetItemTypeState's set, the translated name is used as a format string
	/// whose placeholder receives count through GameCoinUtil.ToQianFenHaoString, even when count is
	/// 0. For other types, a non-zero count is appended as " *" plus the count, so count 5 gives
	/// the name followed by " *5". An unknown id returns the literal "null".
	/// </summary>
	public static string GetItemName(int itemId,int count = 0)
	{
		ExlRow row = ExlDataMgr.Item.GetRowById (itemId);
		if (row != null) {
			int iType = (int)row.GetRowField(ItemType);
			if(iType==101 || iType==102 || iType==103 || iType==104 || iType==105 || iType==106 || iType==108 || iType==109 || iType==111)
			{
				return string.Format(ExlDataMgr.GetTranslation (row.GetRowField (ItemName).ToString()),GameCoinUtil.ToQianFenHaoString(count));
			}else{
				if(count!=0)
					return ExlDataMgr.GetTranslation (row.GetRowField (ItemName).ToString())+" *"+count;
				else
					return ExlDataMgr.GetTranslation (row.GetRowField (ItemName).ToString());
			}
		}
		return "null";
	}

	public static string GetItemRes(int itemId)
	{
		ExlRow row = ExlDataMgr.Item.GetRowById (itemId);
		if (row != null) {
			return row.GetRowField (Res).ToString();
		}
		return "null";
	}
	
	/// <summary>
	/// Returns the raw ItemDescription text without GetTranslation, unlike GetItemName.
	/// </summary>
	public static string GetItemDes(int itemId)
	{
		ExlRow row = ExlDataMgr.Item.GetRowById (itemId);
		if (row != null) {
			return row.GetRowField (ItemDescription).ToString();
		}
		return "null";
	}
	
	public static int GetItemFormat(int itemId)
	{
		ExlRow row = ExlDataMgr.Item.GetRowById (itemId);
		if (row != null) {
			return (int)row.GetRowField (Format);
		}
		return 0;
	}
	
	/// <summary>
	/// A ShowNum of "-1", or any value containing %, is returned unchanged; anything else goes
	/// through GetTranslation. An unknown id gives an empty string, unlike the "null" returned by
	/// the other string getters here.
	/// </summary>
	public static string GetItemShowNum(int itemId)
	{
		string num = string.Empty;
		ExlRow row = ExlDataMgr.Item.GetRowById (itemId);
		if (row != null) {
			num = row.GetRowField (ShowNum).ToString();
			if(num == "-1" || num.Contains("%"))
			{
				return num;
			}
			return ExlDataMgr.GetTranslation(num);
		}
		return string.Empty;
	}

	/// <summary>
	/// Reads Arg1, the same column as GetItemArg1, so both methods return the same value for a
	/// given id.
	/// </summary>
	public static int GetItemTime(int itemId)
	{
		ExlRow row = ExlDataMgr.Item.GetRowById (itemId);
		if (row != null) {
			return (int)row.GetRowField (Arg1);
		}
		return 0;
	}
	
	/// <summary>
	/// Reads ItemQuality like GetItemQua, but an unknown id yields -1 instead of 0.
	/// </summary>
	public static int GetDiTu(int itemId)
	{
		ExlRow row = ExlDataMgr.Item.GetRowById (itemId);
		if (row != null) {
			return (int)row.GetRowField(ItemQuality);
		}
		return -1;
	}
	
	/// <summary>
	/// Id 0 short-circuits to -1 without a table lookup, and an unknown id also gives -1.
	/// GetItemRank, by contrast, returns 0 for an unknown id.
	/// </summary>
	public static int GetRankById(int itemId)
	{
		if(itemId == 0)
		{
			return -1;
		}
		ExlRow row = ExlDataMgr.Item.GetRowById (itemId);
		if (row != null) {
			return (int)row.GetRowField (Rank);
		}
		return -1;
	}
	 /// <summary>
	 /// True only when the QuickUse column equals 1. Id 0 and unknown ids give false, and any other
	 /// value, such as 2, also gives false.
	 /// </summary>
	 public static bool GetQuickUseById(int itemId)
    {
        if (itemId == 0)
        {
            return false;
        }
		ExlRow row = ExlDataMgr.Item.GetRowById (itemId);
		if (row != null) {
			return (int)row.GetRowField (QuickUse) == 1;
		}
		return false;
	}
}
