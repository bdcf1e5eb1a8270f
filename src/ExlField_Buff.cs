/*
 * Reads the Buff table's column keys once and offers lookups by row ID. GetTitle gives the
 * translated Title and GetIcon gives the Icon text; both return the literal string "null" when the
 * ID is missing. GetRowByBoxId scans the table for a row whose ItemBox is -1.
 */
using UnityEngine;

public class ExlField_Buff
{
    public static readonly int ID;
    public static readonly int IfShow;
    public static readonly int ItemBox;
    public static readonly int Title;
    public static readonly int Tip;
    public static readonly int Icon;
    public static readonly int BoostsID;
    static ExlField_Buff()
    {
        ExlData temp = ExlDataMgr.Buff;
        if(temp != null)
        {
            temp.GetFieldByName("ID", out ID);
            temp.GetFieldByName("IfShow", out IfShow);
            temp.GetFieldByName("ItemBox", out ItemBox);
            temp.GetFieldByName("BoostsID", out BoostsID);
            temp.GetFieldByName("Title", out Title);
            temp.GetFieldByName("Tip", out Tip);
            temp.GetFieldByName("Icon", out Icon);
        }
    }

    /// <summary>
    /// Title holds a translation key, so its text is passed through ExlDataMgr.GetTranslation
    /// before it is returned.
    /// </summary>
    public static string GetTitle(int title)
    {
        ExlRow temp = ExlDataMgr.Buff.GetRowById(title);
        if (temp != null) {
            return ExlDataMgr.GetTranslation(temp.GetRowField(Title).ToString());
        }
        return "null";
    }

    public static string GetIcon(int icon)
    {
        ExlRow temp = ExlDataMgr.Buff.GetRowById(icon);
        if (temp != null) {
            return temp.GetRowField(Icon).ToString();
        }
        return "null";
    }

    /// <summary>
    /// Returns the first row, in index order, whose ItemBox cell casts to -1. If none matches, it
    /// returns the last row it read, or null when the table has no rows, so a non-null result does
    /// not prove a match.
    /// </summary>
    public static ExlRow GetRowByBoxId()
    {
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.Buff.GetRowCount(); i++) {
             row = ExlDataMgr.Buff.GetRowByIndex(i);
            if(row != null && (int)row.GetRowField(ItemBox) == -1){
                return row;
            }
        }
        return row;
    }
}
