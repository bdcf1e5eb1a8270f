/*
 * Resolves column indexes for the Strategy table and reads single cells of a row found by id.
 * Numeric cells go through int.Parse on their text, and titles and details are returned
 * untranslated. The interlinkage flag is true only when the cell text is exactly "1". A missing
 * row gives 0 for numbers, the string "null" for text and false for the flag.
 */
using System;
using UnityEngine;

public class ExlField_Strategy : MonoBehaviour {
    public static readonly int ID;
    public static readonly int StrategyID;
    public static readonly int TextTitle;
    public static readonly int Text;
    public static readonly int IfInterlinkage;     
    public static readonly int InterlinkageStrategyID;

    static ExlField_Strategy() {
        ExlData table = ExlDataMgr.Strategy;
        if (table != null) {
            table.GetFieldByName("ID", out ID);
            table.GetFieldByName("StrategyID", out StrategyID);                     
            table.GetFieldByName("TextTitle", out TextTitle);
            table.GetFieldByName("Text", out Text);
            table.GetFieldByName("IfInterlinkage", out IfInterlinkage);
            table.GetFieldByName("InterlinkageStrategyID", out InterlinkageStrategyID);
        }
    }


    /// <summary>
    /// This is the only instance method here, so calling it needs an ExlField_Strategy component;
    /// every other getter is static.
    /// </summary>
    public int GetID(int id) {
        ExlRow row = ExlDataMgr.Strategy.GetRowById(id);
        if (null != row) {
            return int.Parse(row.GetRowField(ID).ToString());
        }
        return 0;
    }

    static public int GetStrategyID(int id) {
        ExlRow row = ExlDataMgr.Strategy.GetRowById(id);        
        if (null != row) {
            return int.Parse(row.GetRowField(StrategyID).ToString());
        }
        return 0;
    }

    static public string GetTextTitle(int id) {        
        ExlRow row = ExlDataMgr.Strategy.GetRowById(id);
        if (null != row) {
            return row.GetRowField(TextTitle).ToString();
        }
        return "null";
    }

    static public string GetTextDetail(int id) {
        ExlRow row = ExlDataMgr.Strategy.GetRowById(id);
        if (null != row) {
            return row.GetRowField(Text).ToString();
        }
        return "null";
    }

    static public bool GetIfInterlinkage(int id) {
        ExlRow row = ExlDataMgr.Strategy.GetRowById(id);
        if (null != row)
        {
            return (row.GetRowField(IfInterlinkage).ToString().Equals("1") ? true : false);
        }       
        return false;
    }

    /// <summary>
    /// Reads InterlinkageStrategyID whatever the flag says. int.Parse throws FormatException if the
    /// cell text is not an integer.
    /// </summary>
    static public int GetInterlinkageId(int id) {
        ExlRow row = ExlDataMgr.Strategy.GetRowById(id);
        if (null != row)
        {
            return int.Parse(row.GetRowField(InterlinkageStrategyID).ToString());
        }
        return 0;
    }
}
