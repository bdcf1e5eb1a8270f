/*
 * Resolves column indexes for the Title table and returns translated names and infos, or raw Res
 * text, for a title id, with the string "null" for a missing row. Num fixes six bonus slots, and
 * BonusID and BonusNum are arrays of column indexes, not values.
 */
using System;
using UnityEngine;

public class ExlField_Title:MonoBehaviour
{
    public static readonly int TitleID;
    public static readonly int TitleName;
    public static readonly int TitleInfo;
    public static readonly int Res;
    public static readonly int Array;
    public static readonly int Num; 
    public static readonly int[] BonusID;
    public static readonly int[] BonusNum;

    static ExlField_Title()
    {
        // The arrays are created before the table check, so they are never null; when the table is
        // missing, all six entries of each stay 0.
        Num = 6;   
        BonusID = new int[Num];
        BonusNum = new int[Num];
        ExlData exlTable = ExlDataMgr.Title;
        if (exlTable != null)
        {
            exlTable.GetFieldByName("TitleID", out TitleID);
            exlTable.GetFieldByName("TitleName", out TitleName);
            exlTable.GetFieldByName("TitleInfo", out TitleInfo);
            exlTable.GetFieldByName("Res", out Res);
            exlTable.GetFieldByName("Array", out Array);
            for (int i = 0; i < Num; i++)
            { 
                // Column names are 1-based while the arrays are 0-based. For example, i = 0
                // resolves BonusID_1 and BonusNum_1 into slot 0, and i = 5 resolves BonusID_6 and
                // BonusNum_6 into slot 5.
                exlTable.GetFieldByName(string.Format("BonusID_{0}",i+1) , out BonusID[i]);
                exlTable.GetFieldByName(string.Format("BonusNum_{0}", i + 1), out BonusNum[i]);
            }
        }
    }

    static public string GetTitleName(int titleId)
    {
        ExlRow row = ExlDataMgr.Title.GetRowById(titleId);
        if (null != row)
        {
            return ExlDataMgr.GetTranslation(row.GetRowField(TitleName).ToString());
        }
        return "null";   
    }

    static public string GetTitleInfo(int titleId)
    {
        ExlRow row = ExlDataMgr.Title.GetRowById(titleId);
        if (null != row)
        {
            return ExlDataMgr.GetTranslation(row.GetRowField(TitleInfo).ToString());
        }
        return "null";   
    }

    static public string GetRes(int titleId)
    {
        ExlRow row = ExlDataMgr.Title.GetRowById(titleId);
        if (null != row)
        {
            return row.GetRowField(Res).ToString();
        }
        return "null";   
    }     
}
