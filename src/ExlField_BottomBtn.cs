/*
 * Holds the BottomBtn table's column keys in read-only static fields, which the static constructor
 * fills once from the columns with the same names. Row reads elsewhere pass these keys to
 * GetRowField.
 */
using UnityEngine;

public class ExlField_BottomBtn
{
    public static readonly int ID;
    public static readonly int Condition1;
    public static readonly int Condition2_1;
    public static readonly int Condition2_2;
    public static readonly int GuideID;
    public static readonly int Music;
    public static readonly int UpdateTask;
    public static readonly int Delay;

    /// <summary>
    /// If ExlDataMgr.BottomBtn is null on first access, the keys stay 0 permanently.
    /// </summary>
    static ExlField_BottomBtn()
    {
        ExlData temp = ExlDataMgr.BottomBtn;
        if (temp != null)
        {
            temp.GetFieldByName("ID", out ID);
            temp.GetFieldByName("Condition1", out Condition1);
            temp.GetFieldByName("Condition2_1", out Condition2_1);
            temp.GetFieldByName("Condition2_2", out Condition2_2);
            temp.GetFieldByName("GuideID", out GuideID);
            temp.GetFieldByName("Music", out Music);
            temp.GetFieldByName("UpdateTask", out UpdateTask);
            temp.GetFieldByName("Delay", out Delay);
        }
    }
}
