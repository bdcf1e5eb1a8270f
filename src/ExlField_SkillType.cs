/// <summary>
/// Resolves column indexes for the SkillType table and looks up per-type display data by row id.
/// Names and tips pass through ExlDataMgr.GetTranslation before they are returned, while the icon
/// comes straight from the Res column as text. A missing row gives the empty string for the text
/// getters and 0 for quality.
/// </summary>
public class ExlField_SkillType
{
    public static readonly int SkillID;
    public static readonly int SkillName;
    public static readonly int SkillTip;
    public static readonly int SkillQua;
    public static readonly int Skill_LvMax;
    public static readonly int LinkSkillID;
    public static readonly int SkillPlace;
    public static readonly int SkillType;
    public static readonly int SkillTypeName;
    public static readonly int Res;

    static ExlField_SkillType()
    {
        ExlData exlTable = ExlDataMgr.SkillType;
        if (exlTable != null) {
            exlTable.GetFieldByName ("SkillID", out SkillID);
            exlTable.GetFieldByName ("SkillName", out SkillName);
            exlTable.GetFieldByName ("SkillTip", out SkillTip);
            exlTable.GetFieldByName ("SkillQua", out SkillQua);
            exlTable.GetFieldByName ("Skill_LvMax", out Skill_LvMax);
            exlTable.GetFieldByName ("LinkSkillID", out LinkSkillID);
            exlTable.GetFieldByName ("SkillPlace", out SkillPlace);
            exlTable.GetFieldByName ("SkillType", out SkillType);
            exlTable.GetFieldByName ("SkillTypeName", out SkillTypeName);
            exlTable.GetFieldByName ("Res", out Res);
        }
    }

    /// <summary>
    /// ExlField_Skill calls this with the value of a Skill row's SkillID column, so index is a
    /// SkillType row id, not a Skill row id.
    /// </summary>
    static public string GetSkillName(int index)
    {
        ExlRow row = ExlDataMgr.SkillType.GetRowById(index); 
        if (null != row)
        {
            return ExlDataMgr.GetTranslation(row.GetRowField(SkillName).ToString());
        }
        return(string.Empty);       
    }

    static public string GetSkillIcon(int index)
    {
    
        ExlRow row = ExlDataMgr.SkillType.GetRowById(index);
        if (null != row)
        {
            return row.GetRowField(Res).ToString();
        }
        return (string.Empty);
        
    }

    static public string GetTips(int index)
    {
        ExlRow row = ExlDataMgr.SkillType.GetRowById(index);
        if (null != row)
        {
            return ExlDataMgr.GetTranslation(row.GetRowField(SkillTip).ToString());
        }
        return (string.Empty);
    }

    static public int GetQuality(int index)
    {
        ExlRow row = ExlDataMgr.SkillType.GetRowById(index);
        if (null != row)
        {
            // The quality cell is cast to int rather than parsed. Because a missing row also
            // returns 0, callers cannot tell it apart from a stored quality of 0.
            return (int)row.GetRowField(SkillQua);
        }
        return 0;
    }
}
