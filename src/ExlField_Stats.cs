/*
 * Resolves column indexes for the Stats table and turns stat rows into translated text. It uses
 * two kinds of lookup. GetStatsName, GetText and GetStatsTypeName find a row by its row id, while
 * GetNameByStatsID and GetRankTitleName scan every row and compare the StatsID column, parsed with
 * int.Parse, against the argument. A not-found result is the literal string "null", except in
 * GetRankTitleName, which returns the empty string.
 */
using System;
using UnityEngine;

public class ExlField_Stats
{
	public static readonly int ID;
	public static readonly int StatsID;
	public static readonly int StatsName;
	public static readonly int RankName;
	public static readonly int _Text;
	public static readonly int If_Show;
	public static readonly int StatsType;
	public static readonly int OtherType;
	public static readonly int StatsTypeName;
    public static readonly int If_Rank;
	public static readonly int ValueType;
	public static readonly int Show_Alliance;
	public static readonly int Alliance_Rank;

	static ExlField_Stats()
	{
        ExlData exlTable = ExlDataMgr.Stats;
		if (exlTable != null) {
			exlTable.GetFieldByName ("ID", out ID);
			exlTable.GetFieldByName ("StatsID", out StatsID);
			exlTable.GetFieldByName ("StatsName", out StatsName);
			exlTable.GetFieldByName ("RankName", out RankName);
			exlTable.GetFieldByName ("_Text", out _Text);
			exlTable.GetFieldByName ("If_Show", out If_Show);
			exlTable.GetFieldByName ("StatsType", out StatsType);
			exlTable.GetFieldByName ("OtherType", out OtherType);
			exlTable.GetFieldByName ("StatsTypeName", out StatsTypeName);
			exlTable.GetFieldByName ("If_Rank", out If_Rank);
			exlTable.GetFieldByName ("ValueType", out ValueType);
			exlTable.GetFieldByName ("Show_Alliance", out Show_Alliance);
			exlTable.GetFieldByName ("Alliance_Rank", out Alliance_Rank);
		}
	}

	static public string GetStatsName(int name){
        ExlRow row = ExlDataMgr.Stats.GetRowById(name);
		if (null != row) {
            return ExlDataMgr.GetTranslation(row.GetRowField(StatsName).ToString());
		}
		return "null";
	}

    static public string GetText(int text)
    {
        ExlRow row = ExlDataMgr.Stats.GetRowById(text);
        if (null != row)
        {
            return ExlDataMgr.GetTranslation(row.GetRowField(_Text).ToString());
        }
        return "null";
    }

    static public string GetStatsTypeName(int name)    
    {
        ExlRow row = ExlDataMgr.Stats.GetRowById(name);
        if (null != row)
        {
            return ExlDataMgr.GetTranslation(row.GetRowField(StatsTypeName).ToString());
        }
        return "null";
    }

	/// <summary>
	/// Linear scan that returns on the first row whose StatsID equals id. Its cost grows with the
	/// row count, and a duplicated StatsID only ever yields the first such row's name.
	/// </summary>
	static public string GetNameByStatsID(int id){
		ExlRow row = null;
        int rowCount = ExlDataMgr.Stats.GetRowCount();
		for(int i=0;i<rowCount;i++){
            row = ExlDataMgr.Stats.GetRowByIndex(i);
			if(null!=row && int.Parse(row.GetRowField(StatsID).ToString())==id){
                return ExlDataMgr.GetTranslation(row.GetRowField(StatsName).ToString());
			}
		}
		return "null";
	}    


    /// <summary>
    /// Unlike GetNameByStatsID, this scan never stops early. Each matching row whose translated
    /// RankName is not "0" overwrites name, so the last such row wins. For example, two rows with
    /// StatsID 7 and rank names "A" then "0" give "A", while "A" then "B" give "B".
    /// </summary>
    static public string GetRankTitleName(int stateId)    
    {
        string name = string.Empty;
        ExlRow row = null;                
        int rowCount = ExlDataMgr.Stats.GetRowCount();
        for (int i = 0; i < rowCount; i++)
        {
            row = ExlDataMgr.Stats.GetRowByIndex(i);
            if (null != row && int.Parse(row.GetRowField(StatsID).ToString()) == stateId)
            { 
               if(ExlDataMgr.GetTranslation(row.GetRowField(RankName).ToString())!= "0")
               {
                   name = ExlDataMgr.GetTranslation(row.GetRowField(RankName).ToString());               
               }
                
            }
        }
        return name;
    }
}
