/// <summary>
/// Resolves column indexes for the Skill table once, in the static constructor, and keeps them in
/// static fields that later row reads pass to GetRowField. If ExlDataMgr.Skill is null at first
/// use, the constructor skips every lookup and all indexes keep their default of 0. The two getters
/// join two tables. They find a Skill row by id, read its SkillID column as a key into the
/// SkillType table, and let ExlField_SkillType supply the name or icon, which runs that class's
/// static constructor first.
/// </summary>
public class ExlField_Skill
{
    public static readonly int ID;
    public static readonly int SkillID;
    public static readonly int Skill_Lv;
    public static readonly int BonusID;
    public static readonly int BonusNum;
    public static readonly int Necessary1Type;
    public static readonly int Necessary1ID;
    public static readonly int Necessary1_Lv;
    public static readonly int Necessary2Type;
    public static readonly int Necessary2ID;
    public static readonly int Necessary2_Lv;
    public static readonly int Necessary3Type;
    public static readonly int Necessary3ID;
    public static readonly int Necessary3_Lv;
    public static readonly int NeedOil;
    public static readonly int NeedEnergy;
    public static readonly int NeedUranium;
    public static readonly int Power;
    public static readonly int OriginalTime;

    /// <summary>
    /// Runs once, before the first access to any member. GetFieldByName writes each index through
    /// out, which is allowed for static readonly fields only inside this constructor.
    /// </summary>
    static ExlField_Skill()
    {
        ExlData exlTable = ExlDataMgr.Skill;
        if (exlTable != null)
        {
            exlTable.GetFieldByName("ID", out ID);
            exlTable.GetFieldByName("SkillID", out SkillID);
            exlTable.GetFieldByName("Skill_Lv", out Skill_Lv);
            exlTable.GetFieldByName("BonusID", out BonusID);
            exlTable.GetFieldByName("BonusNum", out BonusNum);

            exlTable.GetFieldByName("Necessary1Type", out Necessary1Type);
            exlTable.GetFieldByName("Necessary1ID", out Necessary1ID);
            exlTable.GetFieldByName("Necessary1_Lv", out Necessary1_Lv);
            exlTable.GetFieldByName("Necessary2Type", out Necessary2Type);
            exlTable.GetFieldByName("Necessary2ID", out Necessary2ID);
            exlTable.GetFieldByName("Necessary2_Lv", out Necessary2_Lv);
            exlTable.GetFieldByName("Necessary3Type", out Necessary3Type);
            exlTable.GetFieldByName("Necessary3ID", out Necessary3ID);
            exlTable.GetFieldByName("Necessary3_Lv", out Necessary3_Lv);
            exlTable.GetFieldByName("NeedOil", out NeedOil);
            exlTable.GetFieldByName("NeedEnergy", out NeedEnergy);
            exlTable.GetFieldByName("NeedUranium", out NeedUranium);
            exlTable.GetFieldByName("Power", out Power);
            exlTable.GetFieldByName("OriginalTime", out OriginalTime);
        }
    }

    static public string GetSkillNameByID(int skillId)
    {
        string skillName = string.Empty;
        // Returns the empty string when no Skill row has this id. For example, a row found for id
        // 1001 whose SkillID column holds 3 resolves to ExlField_SkillType.GetSkillName(3).
        ExlRow row = ExlDataMgr.Skill.GetRowById(skillId);
        if (null != row)
        {
            int type = (int)row.GetRowField(SkillID);
            skillName = ExlField_SkillType.GetSkillName(type);
        }
        return skillName;
    }

    static public string GetSkillIconByID(int skillId)
    {
        string skillIcon = string.Empty;
        // Same two-step lookup as GetSkillNameByID, but the result is the SkillType Res cell as
        // text, with no translation.
        ExlRow row = ExlDataMgr.Skill.GetRowById(skillId);
        if (null != row)
        {
            int type = (int)row.GetRowField(SkillID);
            skillIcon = ExlField_SkillType.GetSkillIcon(type);
        }
        return skillIcon;
    }
}
