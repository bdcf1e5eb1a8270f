/*
 * Tracks the player's academy research levels as key/value pairs (skill id to level) and decides
 * whether any research can start. InitAcadmyList sets the list, AcadmyUpdate replaces single
 * entries and notifies Game, and GetLevel reads from it. GetIfCanResearch walks the SkillType
 * table and asks Judge about the next level of each skill. Judge reads the Skill table row for
 * that level, then checks resources and up to three building or academy prerequisites. Judge and
 * its helper methods share the CanResearch and TemCan fields, so the outcome depends on the order
 * in which the helpers run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;



public  class AcademyMgr
{
    /// <summary>
    /// Holds the entry most recently received by AcadmyUpdate; only that method writes it.
    /// </summary>
    private PBIntKeyValue academyinfo = null;
    private List<PBIntKeyValue> _AcademySkillList = new List<PBIntKeyValue>();
    public List<PBIntKeyValue> AcademySkillList
    {
        get { return _AcademySkillList; }
        set { _AcademySkillList = value; }
    }
    /// <summary>
    /// Stores the given list itself rather than a copy, so later changes made by AcadmyUpdate also
    /// change the caller's list.
    /// </summary>
    public void InitAcadmyList(List<PBIntKeyValue> AInfo) {
        AcademySkillList = AInfo;
    }
    /// <summary>
    /// Removes the entry whose key matches and then appends the new one, so an updated skill ends
    /// up at the end of the list; a key not yet present is simply added.
    /// </summary>
    public void AcadmyUpdate(PBIntKeyValue acadmyUp) {
        academyinfo = acadmyUp;
        foreach (PBIntKeyValue item in _AcademySkillList) {
            if (item.key == acadmyUp.key)
            {
                // Breaking right after Remove is required: continuing the foreach over a list that
                // was just changed would throw on the next step of the enumeration.
                _AcademySkillList.Remove(item);
                break;
            }
        }
        _AcademySkillList.Add(academyinfo);
        // Game receives the key of the changed skill only after the list already holds the new
        // level.
        Game.S2CAcademySkillUpdate(academyinfo.key);
    }
    public void AcademyUpdateOk() {
    }
    /// <summary>
    /// Returns the level of the first entry with this key, or 0 when the skill has no entry.
    /// </summary>
    public int  GetLevel(int id) {
        foreach (PBIntKeyValue item in _AcademySkillList)
        {
            if (item.key == id) {
                return item.value;
            }
        }
        return 0;
    }

    /// <summary>
    /// Answers false at once while any queue time entry has type 2, whatever the tables allow.
    /// </summary>
    public bool GetIfCanResearch() {
        foreach (var item in Game.QueTimeMgr.QueueTimeList)
        {
            if (item.type == 2) {
                return false;
            }
        }
        
        // Walks each SkillType row. A skill with no entry in the list is checked at level 0, so
        // Judge looks for its level 1 row. The first skill that passes ends the scan with true.
        for (int i = 0; i <= ExlDataMgr.SkillType.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.SkillType.GetRowByIndex(i);
            if (row != null)
            {
                int id = (int)row.GetRowField(ExlField_SkillType.SkillID);
                int level = 0;
                foreach (PBIntKeyValue item in _AcademySkillList) {
                    if (item.key == id) {
                        level = item.value;
                        break;
                    }
                }
                if (Judge(id, level))
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Shared result of Judge and its helpers: JudgeBuilding can only clear it, JudgeAcademy acts
    /// only while it is true, and each Judge call starts by setting it true.
    /// </summary>
    private bool CanResearch = false;
    /// <summary>
    /// Collects the either-of result for comma-separated academy lists; JudgeAcademy2 sets it true
    /// when any listed skill meets the level.
    /// </summary>
    private bool TemCan = false;

    /// <summary>
    /// Looks for the Skill row with this SkillID whose Skill_Lv is level + 1; for id 5 at level 2,
    /// that is the row for level 3. If no row matches, every pass ends in the else branch, so false
    /// is returned.
    /// </summary>
    public bool Judge(int id,int level) {
       
        CanResearch = true;
        for (int i = 0; i <= ExlDataMgr.Skill.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Skill.GetRowByIndex(i);
           
            if (row != null && (int)row.GetRowField(ExlField_Skill.SkillID) == id && (int)row.GetRowField(ExlField_Skill.Skill_Lv) == level + 1)
            {
                // Resources are checked first; any shortfall returns false before any prerequisite
                // is looked at.
                if (!JudgeByRes(row)) {
                    return false;
                }
                CanResearch = true;
                //necessary1Type
                if ((int)row.GetRowField(ExlField_Skill.Necessary1Type) == 1)
                {
                    
                    // Type 1 is a building prerequisite: every id in the comma list must be a
                    // building in the main city at Necessary1_Lv or higher, because each failing
                    // id clears CanResearch.
                    string building_ids = row.GetRowField(ExlField_Skill.Necessary1ID).ToString();
                    int level_b = (int)row.GetRowField(ExlField_Skill.Necessary1_Lv);
                    string[] buildingID = building_ids.Split(',');
                    foreach (string _id in buildingID)
                    {
                        int id_B = int.Parse(_id);
                        JudgeBuilding(id_B, level_b);
                    }
                    
                }
                else if ((int)row.GetRowField(ExlField_Skill.Necessary1Type) == 2)
                {
                   
                    // Type 2 is an academy prerequisite. It is skipped when an earlier check
                    // already failed, so the result cannot turn back to true.
                    if (CanResearch)
                    {
                        string academy_ids = row.GetRowField(ExlField_Skill.Necessary1ID).ToString();
                        int level_a = (int)row.GetRowField(ExlField_Skill.Necessary1_Lv);
                        string[] academyID = academy_ids.Split(',');
                        TemCan = false;
                        for (int i_a = 0; i_a < academyID.Length; i_a++)
                        {
                            // With one id, JudgeAcademy decides on its own. With several ids, any
                            // one of them at level_a or above is enough; for example, ids 112,110
                            // at level 3 pass if only 110 is at level 3.
                            if (academyID.Length > 1)
                            {
                                int id_A = int.Parse(academyID[i_a]);
                                JudgeAcademy2(id_A, level_a);
                            }
                            else
                            {
                                int id_A = int.Parse(academyID[i_a]);
                                JudgeAcademy(id_A, level_a);
                            }
                        }
                        if (academyID.Length > 1)
                        {
                            // Copying TemCan here is what applies the either-of rule. It runs only
                            // inside the CanResearch guard, so it never overrides an earlier
                            // failure.
                            CanResearch = TemCan;
                        }
                        
                    }
                }
                //necessary2Type
                if ((int)row.GetRowField(ExlField_Skill.Necessary2Type) == 1)
                {
                    //needbuilding
                    
                    string building_ids = row.GetRowField(ExlField_Skill.Necessary2ID).ToString();
                    // The second requirement repeats the same building and academy rules using the
                    // Necessary2 fields.
                    int level_b = (int)row.GetRowField(ExlField_Skill.Necessary2_Lv);
                    string[] buildingID = building_ids.Split(',');
                    foreach (string _id in buildingID)
                    {
                        int id_B = int.Parse(_id);
                        JudgeBuilding(id_B, level_b);
                    }
                    
                }
                else if ((int)row.GetRowField(ExlField_Skill.Necessary2Type) == 2)
                {
                    //needacademy

                    if (CanResearch)
                    {
                        string academy_ids = row.GetRowField(ExlField_Skill.Necessary2ID).ToString();
                        int level_a = (int)row.GetRowField(ExlField_Skill.Necessary2_Lv);
                        string[] academyID = academy_ids.Split(',');
                        TemCan = false;
                        for (int i_a = 0; i_a < academyID.Length; i_a++)
                        {
                            if (academyID.Length > 1)
                            {
                                int id_A = int.Parse(academyID[i_a]);
                                JudgeAcademy2(id_A, level_a);
                            }
                            else
                            {
                                int id_A = int.Parse(academyID[i_a]);
                                JudgeAcademy(id_A, level_a);
                            }
                        }
                        if (academyID.Length > 1)
                        {
                            CanResearch = TemCan;
                        }
                    }
                }
                if ((int)row.GetRowField(ExlField_Skill.Necessary3Type) == 1)
                {
                    //needbuilding

                    string building_ids = row.GetRowField(ExlField_Skill.Necessary3ID).ToString();
                    // The third requirement uses the Necessary3 fields the same way; all three
                    // must pass for the method to return true.
                    int level_b = (int)row.GetRowField(ExlField_Skill.Necessary3_Lv);
                    string[] buildingID = building_ids.Split(',');
                    foreach (string _id in buildingID)
                    {
                        int id_B = int.Parse(_id);
                        JudgeBuilding(id_B, level_b);
                    }
                    
                }
                else if ((int)row.GetRowField(ExlField_Skill.Necessary3Type) == 2)
                {
                    //needacademy
                    
                    if (CanResearch)
                    {
                        string academy_ids = row.GetRowField(ExlField_Skill.Necessary3ID).ToString();
                        int level_a = (int)row.GetRowField(ExlField_Skill.Necessary3_Lv);
                        string[] academyID = academy_ids.Split(',');
                        TemCan = false;
                        for (int i_a = 0; i_a < academyID.Length; i_a++)
                        {
                            if (academyID.Length > 1)
                            {
                                int id_A = int.Parse(academyID[i_a]);
                                JudgeAcademy2(id_A, level_a);
                            }
                            else
                            {
                                int id_A = int.Parse(academyID[i_a]);
                                JudgeAcademy(id_A, level_a);
                            }
                        }
                        if (academyID.Length > 1)
                        {
                            CanResearch = TemCan;
                        }
                    }
                }
                // Only the first matching row is judged; the loop stops here.
                return CanResearch;
            }
            else
            {
                CanResearch = false;
            }
        }
        return CanResearch;
    }
    /// <summary>
    /// 判断建筑需求
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_lv"></param>
    private void JudgeBuilding(int _id, int _lv) {
        //判断建筑需求
        bool found = false;
        // Every building in the main city's info is checked, so a building type listed more than
        // once fails if any copy is below the level.
        foreach (S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
        {
            // A building type the city does not have at all fails this check, as does a present
            // building below the level.
            if (item.type == _id)
            {
                found = true;
            }
            if (item.type == _id && item.level < _lv)
            {
                CanResearch = false;
            }
        }
        if (!found)
        {
            CanResearch = false;
        }
    }
    /// <summary>
    /// 判断学院需求
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_lv"></param>
    private void JudgeAcademy(int _id, int _lv) {
        // Does nothing once CanResearch is false. Otherwise it passes only if the academy list
        // held by Game.AcademyMgr has this key at _lv or above.
        if (CanResearch)
        {
            CanResearch = false;
            foreach (PBIntKeyValue item in Game.AcademyMgr.AcademySkillList)
            {
                if (item.key == _id && item.value >= _lv)
                {
                    CanResearch = true;
                }
            }
        }
    }
    //逗号分割的学院需求判断研究条件：id_112,110  110923,111
    private void JudgeAcademy2(int _id, int _lv) {
        // Reads the list held by Game.AcademyMgr and never clears TemCan, so callers reset TemCan
        // before checking a list of ids.
        foreach (PBIntKeyValue item in Game.AcademyMgr.AcademySkillList)
        {
            if (item.key == _id && item.value >= _lv)
            {
                TemCan = true;
            }
        }
    }

    /// <summary>
    /// Compares the row's NeedOil, NeedEnergy and NeedUranium with the amounts from LocalResMgr's
    /// stone, wood and silver getters, in that pairing; an equal amount passes. The values read are
    /// kept in the fields below.
    /// </summary>
    public bool JudgeByRes(ExlRow line)
    {
        needOil = (int)line.GetRowField(ExlField_Skill.NeedOil);
        needEnergy = (int)line.GetRowField(ExlField_Skill.NeedEnergy);
        needUranium = (int)line.GetRowField(ExlField_Skill.NeedUranium);

        haveOil = Game.LocalResMgr.GetLocalStone();
        haveEnergy = Game.LocalResMgr.GetLocalWood();
        haveAranium = Game.LocalResMgr.GetLocalSilver();
        if (needOil > haveOil)
        {
            return false;
        }
        if (needEnergy > haveEnergy)
        {
            return false;
        }
        if (needUranium > haveAranium)
        {
            return false;
        }
        return true;
    }
    private int needOil = 0;
    private int needEnergy = 0;
    private int needUranium = 0;
    private long haveOil = 0;
    private long haveEnergy =0;
    private long haveAranium = 0;
}
