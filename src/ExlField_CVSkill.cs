/*
 * Resolves the column keys of the CVSkill table and searches it row by row. One search finds the
 * row pairing an image id with a skill id; the other collects the skill ids whose link list
 * contains a given skill at a given unlock level. Both scan every row through GetRowCount and
 * GetRowByIndex instead of looking up by id, so the cost of each call grows with the table size.
 * The keys are set once by the static constructor from ExlDataMgr.CVSkill, which must be loaded
 * before first use.
 */
using System;
using System.Collections.Generic;
public class ExlField_CVSkill
{
    public static readonly int ID;
    public static readonly int CVImageId;
    public static readonly int SkillId;
    public static readonly int LinkSkillId;
    public static readonly int LinkPoint;
    public static readonly int SkillPlace;
    public static readonly int UnlockLv;

    static ExlField_CVSkill()
    {
        ExlData meta = ExlDataMgr.CVSkill;

        if (meta != null)
        {
            meta.GetFieldByName("ID", out ID);
            // The CVImageID column is the one compared with the cvinfoId argument in GetSkillLine.
            meta.GetFieldByName("CVImageID", out CVImageId);
            meta.GetFieldByName("SkillID", out SkillId);
            meta.GetFieldByName("LinkSkillID", out LinkSkillId);
            meta.GetFieldByName("LinkPoint", out LinkPoint);
            meta.GetFieldByName("SkillPlace", out SkillPlace);
            meta.GetFieldByName("Unlock_Lv", out UnlockLv);
        }
    }

    /// <summary>
    /// Finds the first row matching both the ship image id and the skill id. If nothing matches, or
    /// skillid is -1, it returns null.
    /// </summary>
    public static ExlRow GetSkillLine(int cvinfoId, int skillid)
    {
        ExlRow er = null;
        if (skillid != -1)
        {
            for (int i = 0; i < ExlDataMgr.CVSkill.GetRowCount(); i++)
            {
                er = ExlDataMgr.CVSkill.GetRowByIndex(i);
                // Rows are checked in index order, so when several rows share the same pair, the
                // lowest index wins.
                if ((int)er.GetRowField(CVImageId) == cvinfoId)
                {
                    if ((int)er.GetRowField(SkillId) == skillid)
                    {
                        return er;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the SkillId of every row whose comma-separated LinkSkillID list contains skillId and
    /// whose Unlock_Lv equals skillLv. For example, a row with links "101,205", unlock level 3 and
    /// SkillID 310 adds 310 for (205, 3). No match gives an empty list, never null.
    /// </summary>
    public static List<int> GetSkillIdByLinkId(int skillId, int skillLv)
    {
        List<int> idlist = new List<int>();

        for (int i = 0; i < ExlDataMgr.CVSkill.GetRowCount(); i++)
        {
            ExlRow er = ExlDataMgr.CVSkill.GetRowByIndex(i);
            // int.Parse accepts surrounding spaces, so "101, 205" works, but an empty piece or
            // non-numeric text throws and ends the whole scan.
            string[] InputValueStr = er.GetRowField(LinkSkillId).ToString().Split(',');
            foreach (string s in InputValueStr)
            {
                // Each matching piece adds the row's SkillId once, so a skill listed twice in the
                // same row's links appears twice in the result.
                if (int.Parse(s) == skillId)
                {
                    if ((int)er.GetRowField(UnlockLv) == skillLv)
                    {
                        idlist.Add((int)er.GetRowField(SkillId));
                    }
                    
                }
            }
        }
        return idlist;
    }
}
