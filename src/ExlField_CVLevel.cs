/// <summary>
/// Resolves the column keys of the CVLevel table and reads experience values and skill points from
/// it, choosing the column by a quality number from 2 to 5. The experience lookups read the next
/// level's row below level 50 and the level's own row from 50 on, while skill points read the
/// level's own row at every level. Quality values outside 2 to 5, and levels with no row, give 0,
/// or an empty string for the text form. The keys are set once by the static constructor, so
/// ExlDataMgr.CVLevel must be loaded before the class is first used.
/// </summary>
public class ExlField_CVLevel
{
    public static readonly int CV_lv;
    public static readonly int CV_ReachExp_2;
    public static readonly int CV_ReachExp_3;
    public static readonly int CV_ReachExp_4;
    public static readonly int CV_ReachExp_5;
    public static readonly int CV_Power;
    public static readonly int CV_SkillPoint;
    public static readonly int SkillPoint_2;
    public static readonly int SkillPoint_3;
    public static readonly int SkillPoint_4;
    public static readonly int SkillPoint_5;

    static ExlField_CVLevel()
    {
        ExlData meta = ExlDataMgr.CVLevel;

        if (meta != null)
        {
            meta.GetFieldByName("CV_lv", out CV_lv);
            meta.GetFieldByName("ReachExp_2", out CV_ReachExp_2);
            meta.GetFieldByName("ReachExp_3", out CV_ReachExp_3);
            meta.GetFieldByName("ReachExp_4", out CV_ReachExp_4);
            meta.GetFieldByName("ReachExp_5", out CV_ReachExp_5);
            meta.GetFieldByName("Power", out CV_Power);
            meta.GetFieldByName("SkillPoint", out CV_SkillPoint);
            meta.GetFieldByName("SkillPoint_2", out SkillPoint_2);
            meta.GetFieldByName("SkillPoint_3", out SkillPoint_3);
            meta.GetFieldByName("SkillPoint_4", out SkillPoint_4);
            meta.GetFieldByName("SkillPoint_5", out SkillPoint_5);
        }
    }
    /// <summary>
    /// Row ids stand for levels here, and pinzhi picks one of the four ReachExp columns. Any other
    /// pinzhi, such as 1, returns 0 even when the row exists.
    /// </summary>
    public static long GetMaxExpByLv(int pinzhi, int lv)
    {
        long r = 0;
        ExlRow rd = null;
        // For example, lv 12 reads row 13, while lv 50 reads row 50 and lv 60 reads row 60, so
        // every level from 50 on reports its own row's value.
        if (lv < 50)
        {
            rd = ExlDataMgr.CVLevel.GetRowById(lv + 1);
        }
        else
        {
            rd = ExlDataMgr.CVLevel.GetRowById(lv);
        }

        if (rd != null)
        {
            if (pinzhi == 2)
            {
                // The cell's text is parsed as a long, so values beyond the int range are read
                // correctly.
                r = long.Parse(rd.GetRowField(CV_ReachExp_2).ToString());
            }
            else if (pinzhi == 3)
            {
                r = long.Parse(rd.GetRowField(CV_ReachExp_3).ToString());
            }
            else if (pinzhi == 4)
            {
                r = long.Parse(rd.GetRowField(CV_ReachExp_4).ToString());
            }
            else if (pinzhi == 5)
            {
                r = long.Parse(rd.GetRowField(CV_ReachExp_5).ToString());
            }
        }
        return r;
    }

    /// <summary>
    /// Picks the row and column the same way as GetMaxExpByLv, but returns the cell's text
    /// unparsed, or an empty string when nothing matches.
    /// </summary>
    public static string GetMaxExpToStringByLv(int pinzhi, int lv)
    {
        string r = string.Empty;
        ExlRow rd = null;
        if (lv < 50)
        {
            rd = ExlDataMgr.CVLevel.GetRowById(lv + 1);
        }
        else
        {
            rd = ExlDataMgr.CVLevel.GetRowById(lv);
        }

        if (rd != null)
        {
            if (pinzhi == 2)
            {
                r = rd.GetRowField(CV_ReachExp_2).ToString();
            }
            else if (pinzhi == 3)
            {
                r = rd.GetRowField(CV_ReachExp_3).ToString();
            }
            else if (pinzhi == 4)
            {
                r = rd.GetRowField(CV_ReachExp_4).ToString();
            }
            else if (pinzhi == 5)
            {
                r = rd.GetRowField(CV_ReachExp_5).ToString();
            }
        }
        return r;
    }

    /// <summary>
    /// Reads the row for level itself, with no +1 step, and casts the cell directly. An unknown
    /// level and a Quality outside 2 to 5 both give 0.
    /// </summary>
    public static int GetSkillPoint(int level, int Quality)
    {
        ExlRow current = ExlDataMgr.CVLevel.GetRowById(level);
        if (current != null)
        {
            switch (Quality)
            {
                case 2:
                    return (int)current.GetRowField(SkillPoint_2);
                case 3:
                    return (int)current.GetRowField(SkillPoint_3);
                case 4:
                    return (int)current.GetRowField(SkillPoint_4);
                case 5:
                    return (int)current.GetRowField(SkillPoint_5);
                default:
                    break;
            }
        }
        return 0;
    }

}
