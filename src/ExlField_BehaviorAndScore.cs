/*
 * Holds the BehaviorAndScore table's column keys in read-only static fields, for code that reads
 * rows with GetRowField. The static constructor fills them once from the columns with the same
 * names. The class has no lookup methods of its own.
 */
using UnityEngine;

public class ExlField_BehaviorAndScore
{
    public static readonly int ID;
    public static readonly int MinimumLevel;
    public static readonly int MaximumRating;
    public static readonly int Referralguide;
    public static readonly int TaskType;
    public static readonly int Arg1;
    public static readonly int Arg2;
    public static readonly int Arg3;
    public static readonly int GetPoints;
    public static readonly int QuestIcon;
    public static readonly int BigPicture;
    public static readonly int ModuleTitle;
    public static readonly int SpecificDescription;
    public static readonly int ProbablyDescribe;
    public static readonly int atlas;

    /// <summary>
    /// Runs once on first access. If ExlDataMgr.BehaviorAndScore is null at that moment, all keys
    /// stay 0 and cannot be set again, so the table has to be loaded before any field here is read.
    /// </summary>
    static ExlField_BehaviorAndScore()
    {
        ExlData temp = ExlDataMgr.BehaviorAndScore;
        if (temp != null) {
            temp.GetFieldByName("ID", out ID);
            temp.GetFieldByName("MinimumLevel", out MinimumLevel);
            temp.GetFieldByName("MaximumRating", out MaximumRating);
            temp.GetFieldByName("Referralguide", out Referralguide);
            temp.GetFieldByName("TaskType", out TaskType);
            temp.GetFieldByName("Arg1", out Arg1);
            temp.GetFieldByName("Arg2", out Arg2);
            temp.GetFieldByName("Arg3", out Arg3);
            temp.GetFieldByName("GetPoints", out GetPoints);
            temp.GetFieldByName("QuestIcon", out QuestIcon);
            temp.GetFieldByName("BigPicture", out BigPicture);
            temp.GetFieldByName("ModuleTitle", out ModuleTitle);
            temp.GetFieldByName("SpecificDescription", out SpecificDescription);
            temp.GetFieldByName("ProbablyDescribe", out ProbablyDescribe);
            temp.GetFieldByName("atlas", out atlas);
        }
    }
}
