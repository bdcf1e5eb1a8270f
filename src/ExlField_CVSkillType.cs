/// <summary>
/// Resolves the column keys of the CVSkillType table and reads a skill's translated name or its Res
/// cell by row id. When no row has the id, both lookups return the four-letter string "null", not a
/// null reference, so callers must compare against that text. Several columns have names that
/// differ from their fields (SkillQua, Skill_Lv, BonusID, ValueID).
/// </summary>
public class ExlField_CVSkillType
{
    public static readonly int SkillID;
    public static readonly int SkillName;
    public static readonly int SkillQuality;
    public static readonly int SkillMaxLv;
    public static readonly int BonusId;
    public static readonly int ValueId;
    public static readonly int Res;

    static ExlField_CVSkillType()
    {
        ExlData meta = ExlDataMgr.CVSkillType;

        if (meta != null)
        {
            meta.GetFieldByName("SkillID", out SkillID);
            meta.GetFieldByName("SkillName", out SkillName);
            meta.GetFieldByName("SkillQua", out SkillQuality);
            meta.GetFieldByName("Skill_Lv", out SkillMaxLv);
            meta.GetFieldByName("BonusID", out BonusId);
            meta.GetFieldByName("ValueID", out ValueId);
            meta.GetFieldByName("Res", out Res);
        }
    }

    public static string GetHeroSkillName(int id)
    {
        ExlRow rd = ExlDataMgr.CVSkillType.GetRowById(id);
        if (rd != null)
        {
            return (ExlDataMgr.GetTranslation(rd.GetRowField(SkillName).ToString()));
        }
        return "null";
    }

    public static string GetHeroSkillIcon(int id)
    {
        ExlRow rd = ExlDataMgr.CVSkillType.GetRowById(id);
        if (rd != null)
        {
            return (rd.GetRowField(Res).ToString());
        }
        return "null";
    }
}
