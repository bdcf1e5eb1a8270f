/// <summary>
/// Resolves the column keys of the CVSkillValue table and reads a bonus number by row id, either
/// always or only when the row's HeroSkill column equals the level asked for.
/// </summary>
public class ExlField_CVSkillValue
{
    public static readonly int ValueID;
    public static readonly int HeroSkillLv;
    public static readonly int BonusNum;

    static ExlField_CVSkillValue()
    {
        ExlData meta = ExlDataMgr.CVSkillValue;

        if (meta != null)
        {
            meta.GetFieldByName("ValueID", out ValueID);
            meta.GetFieldByName("HeroSkill", out HeroSkillLv);
            meta.GetFieldByName("BonusNum", out BonusNum);
        }
    }

    /// <summary>
    /// The id already selects one row; lv only confirms it. For example, row 3001 with HeroSkill 2
    /// and BonusNum 15 gives 15 for (3001, 2) and 0 for (3001, 3).
    /// </summary>
    public static int GetBonusNum(int id, int lv)
    {
        int r = 0;
        ExlRow rd = ExlDataMgr.CVSkillValue.GetRowById(id);
        if (rd == null)
        {
            return 0;
        }

        if (int.Parse(rd.GetRowField(HeroSkillLv).ToString()) == lv)
        {
            r = int.Parse(rd.GetRowField(BonusNum).ToString());
        }

        return r;
    }

    public static int GetBonusNumById(int id)
    {
        int r = 0;

        ExlRow rd = ExlDataMgr.CVSkillValue.GetRowById(id);
        if (rd != null)
        {
            r = int.Parse(rd.GetRowField(BonusNum).ToString());
        }

        return r;
    }
}
