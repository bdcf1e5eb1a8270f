/*
 * Keeps the client's quest state built from server messages: per-requirement progress counters,
 * the daily, club and alliance mission lists, and empire quests split into five unfinished group
 * lists plus finished and collected lists. Server updates replace or append entries by matching
 * type and arguments. GetQuestProgress turns those counters into a slider value and a
 * "current/target" label. Clear must run before InitEmpireQuestList, because the unfinished lists
 * start null; the list is then filled from the config table in Sort order. Entries move to
 * finished and then collected as state updates arrive. The recommendation methods pick the quest
 * with the lowest Sort value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using net_pb;

public class QuestMgr
{
    /// <summary>
    /// Can hold several entries of one requirement type, told apart by arg1, arg2 or both.
    /// </summary>
    private List<S2CMissionRequire> _QuestProgress = new List<S2CMissionRequire>();

    public int                          RefreshTime;
    public S2CDailyMission              dailyMission;

    public List<S2CDailyMissionInfo>    dailyMissionList    = new List<S2CDailyMissionInfo>();
    public List<S2CDailyMissionInfo>    VIPMissionList      = new List<S2CDailyMissionInfo>();
    public List<S2CDailyMissionInfo>    AllianceMissionList = new List<S2CDailyMissionInfo>();

    /// <summary>
    /// Five group lists, indexed by EmpireQuestGroup minus 1. Each element stays null until Clear
    /// runs.
    /// </summary>
    public List<EmpireQuest>[] EmpireQuestUnfinished = new List<EmpireQuest>[5];
    public List<EmpireQuest> EmpireQuestFinished = new List<EmpireQuest>();
    public List<EmpireQuest> CollectedQuests = new List<EmpireQuest>();

    public List<S2CMissionRequire> QuestProgress
    {
        get
        {
            return _QuestProgress;
        }
        set
        {
            _QuestProgress = value;
        }
    }

    /// <summary>
    /// Appends without clearing, so a second call duplicates every entry.
    /// </summary>
    public void InitQuestProgress(S2CMissionTypeRequireList list)
    {
        foreach (S2CMissionTypeRequire var in list.requires)
        {
            foreach (S2CMissionRequire info in var.require)
            {
                _QuestProgress.Add(info);
            }
        }
    }

    /// <summary>
    /// Looks for stored entries of the same type, then handles the update by group. Level-reach
    /// types always append, keeping the older entry. Count types replace the first entry of the
    /// type. The arg1-keyed types replace only an entry with equal arg1. PVE types need both arg1
    /// and arg2 to match. Anything unmatched is appended. Every path ends with
    /// Game.UpdateQuestProgress for the type.
    /// </summary>
    public void UpdateQuestProgress(S2CMissionRequire info)
    {
        foreach (S2CMissionRequire progress in _QuestProgress)
        {
            if (progress.type == info.type)
            {
                switch (info.type)
                {
                    case (int)RemoteEventType.REACH_BUILDING_LEVEL:
                    case (int)RemoteEventType.REACH_PLAYER_LEVEL:
                        // Keeps earlier entries of this type, so entries for several different
                        // arg1 values accumulate and GetQuestProgress can match any of them.
                        _QuestProgress.Add(info);
                        Game.UpdateQuestProgress(info.type);
                        return;
                    
                    case (int)RemoteEventType.FINISH_UNIT_COLLECTION:
                    case (int)RemoteEventType.FINISH_UNIT_PROMOTE:
                    case (int)RemoteEventType.FINISH_UNIT_TRAINING:
                    case (int)RemoteEventType.FINISH_UNIT_TRAINING_PAY:
                    case (int)RemoteEventType.FINISH_UNIT_TRAINING_SUMMON:
                    case (int)RemoteEventType.OWN_EQUIPMENT_INTENSIFY:
                    case (int)RemoteEventType.OWN_EQUIPMENT_UPGRADE:
                    case (int)RemoteEventType.FINISH_EQUIPMENT_COLLECTION:
                    case (int)RemoteEventType.OWN_UNIT_PROMOTE:
                    case (int)RemoteEventType.OWN_UNIT_TRAINING:
                    case (int)RemoteEventType.USE_EQUIPMENT_INTENSIFY:
                    case (int)RemoteEventType.USE_EQUIPMENT_UPGRADE:
                        // The method returns straight after changing the list. Continuing the
                        // foreach over a modified List would throw InvalidOperationException.
                        _QuestProgress.Remove(progress);
                        _QuestProgress.Add(info);
                        Game.UpdateQuestProgress(info.type);
                        return;

                    case (int)RemoteEventType.FINISH_BUILDING_UPGRADE:
                    case (int)RemoteEventType.FINISH_BATTLE:
                    case (int)RemoteEventType.FINISH_TECNO_STUDY:
                    case (int)RemoteEventType.FINISH_EQUIPMENT_COMPOSITE:
                    case (int)RemoteEventType.FINISH_EQUIPMENT_UPGRADE:
                    case (int)RemoteEventType.FINISH_UNIT_TRAINING_OTHER:
                    case (int)RemoteEventType.GOT_EQUIPMENT_COMPOSITE:
                    case (int)RemoteEventType.GOT_EQUIPMENT_UPGRADE:
                    case (int)RemoteEventType.FINISH_HERO_TRAINING:
                    case (int)RemoteEventType.FINISH_SKYARENA_BATTLE_TIME:
                    case (int)RemoteEventType.USE_UNIT_PROMOTE:
                        if (progress.arg1 == info.arg1) {
                            _QuestProgress.Remove(progress);
                            _QuestProgress.Add(info);
                            Game.UpdateQuestProgress(info.type);
                            return;
                        }
                        else
                        {
                            // This break leaves only the switch, so the loop goes on to the next
                            // stored entry. Types with no case do the same.
                            break;
                        }

                    case (int)RemoteEventType.FINISH_PVE_BATTLE_STAR:
                    case (int)RemoteEventType.FINISH_PVE_BATTLE_LEVEL:
                        if (progress.arg1 == info.arg1 && progress.arg2 == info.arg2) {
                            _QuestProgress.Remove(progress);
                            _QuestProgress.Add(info);
                            Game.UpdateQuestProgress(info.type);
                            return;
                        }
                        else
                        {
                            break;
                        }
                }
            }
        }
        // Reached when no stored entry matched, including the case of an empty list.
        _QuestProgress.Add(info);
        Game.UpdateQuestProgress(info.type);
    }

    /// <summary>
    /// Fills a quest row's progress bar from the stored entries. The first entry whose type and key
    /// arguments match sets a ratio and a "current/target" label, and Finish forces the bar full.
    /// With no match, the defaults after the loop apply. arg1 is a string: it is compared by string
    /// equality as a key, or parsed where it holds a count.
    /// </summary>
    public void GetQuestProgress(int type, string arg1, int arg2, int arg3, UILabel label, UISlider slider, bool Finish = false)
    {
        if (label == null || slider == null) return;
        foreach (S2CMissionRequire progress in _QuestProgress)
        {
            if (progress.type == type)
            {
                switch (type)
                {

                    case (int)RemoteEventType.REACH_BUILDING_LEVEL:
                    case (int)RemoteEventType.REACH_PLAYER_LEVEL:
                    case (int)RemoteEventType.FINISH_EQUIPMENT_COLLECTION:
                    case (int)RemoteEventType.FINISH_HERO_TRAINING:
                        // These requirements are yes/no: any entry with a matching arg1 (or
                        // Finish) shows 1/1.
                        if (progress.arg1 == arg1 || Finish)
                        {
                            slider.value = 1f;
                            label.text = "1/1";
                            return;
                        }
                        else
                        {
                            break;
                        }

                    case (int)RemoteEventType.FINISH_UNIT_COLLECTION:
                    case (int)RemoteEventType.FINISH_UNIT_PROMOTE:
                    case (int)RemoteEventType.FINISH_UNIT_TRAINING:
                    case (int)RemoteEventType.FINISH_UNIT_TRAINING_PAY:
                    case (int)RemoteEventType.FINISH_UNIT_TRAINING_SUMMON:
                    case (int)RemoteEventType.OWN_EQUIPMENT_INTENSIFY:
                    case (int)RemoteEventType.OWN_EQUIPMENT_UPGRADE:
                    case (int)RemoteEventType.OWN_UNIT_PROMOTE:
                    case (int)RemoteEventType.OWN_UNIT_TRAINING:
                    case (int)RemoteEventType.USE_EQUIPMENT_INTENSIFY:
                    case (int)RemoteEventType.USE_EQUIPMENT_UPGRADE:
                        // arg1 holds the count here. Example: stored "3" against target "5" gives
                        // slider 0.6 and label "3/5". An equal count takes the else branch but
                        // still yields 1.0 and "5/5". int.Parse throws on non-numeric strings.
                        if (int.Parse(progress.arg1) > int.Parse(arg1) || Finish)
                        {
                            slider.value = 1f;
                            label.text = arg1 + "/" + arg1;
                        }
                        else
                        {
                            float value = (float)int.Parse(progress.arg1)/(float)int.Parse(arg1);
                            slider.value = value;
                            label.text = progress.arg1 + "/" + arg1;
                        }
                        return;
                                   // arg1 names the technology and arg2 is the target. When the
                                   // boost's value type is non-zero, the label uses integer
                                   // division by 100. Example: progress 120 and target 250 give
                                   // slider 0.48 but label "1/2". The continue moves on to the
                                   // next stored entry, the same as break would here.
                                   case (int)RemoteEventType.FINISH_TECNO_STUDY:
                        if (progress.arg1 == arg1)
                        {
                            if (ExlField_RoleBoosts.GetValueType(int.Parse(arg1)) == 0) {
                                if (progress.arg2 > arg2 || Finish)
                                {
                                    slider.value = 1f;
                                    label.text = arg2 + "/" + arg2;
                                }
                                else
                                {
                                    float value = (float)progress.arg2 / (float)arg2;
                                    slider.value = value;
                                    label.text = progress.arg2 + "/" + arg2;
                                }
                            }else{
                                if (progress.arg2 > arg2 || Finish)
                                {
                                    slider.value = 1f;
                                    label.text = arg2/100 + "/" + arg2/100;
                                }
                                else
                                {
                                    float value = (float)progress.arg2 / (float)arg2;
                                    slider.value = value;
                                    label.text = progress.arg2/100 + "/" + arg2/100;
                                }
                            }
                            return;
                        }
                        else
                        {
                            continue;
                        }
                    case (int)RemoteEventType.FINISH_BUILDING_UPGRADE:
                    case (int)RemoteEventType.FINISH_BATTLE:
                    case (int)RemoteEventType.FINISH_EQUIPMENT_COMPOSITE:
                    case (int)RemoteEventType.FINISH_EQUIPMENT_UPGRADE:
                    case (int)RemoteEventType.FINISH_UNIT_TRAINING_OTHER:
                    case (int)RemoteEventType.GOT_EQUIPMENT_COMPOSITE:
                    case (int)RemoteEventType.GOT_EQUIPMENT_UPGRADE:
                    case (int)RemoteEventType.FINISH_SKYARENA_BATTLE_TIME:
                    case (int)RemoteEventType.USE_UNIT_PROMOTE:
                        // arg1 keys the entry and arg2 is the count compared against the target.
                        if (progress.arg1 == arg1)
                        {
                            if (progress.arg2 > arg2 || Finish)
                            {
                                slider.value = 1f;
                                label.text = arg2 + "/" + arg2;
                            }
                            else
                            {
                                float value = (float)progress.arg2 / (float)arg2;
                                slider.value = value;
                                label.text = progress.arg2 + "/" + arg2;
                            }
                            return;
                        }
                        else
                        {
                            continue;
                        }

                    case (int)RemoteEventType.FINISH_PVE_BATTLE_STAR:
                    case (int)RemoteEventType.FINISH_PVE_BATTLE_LEVEL:
                        // arg1 and arg2 together key the entry, and arg3 is the count.
                        if (progress.arg1 == arg1 && progress.arg2 == arg2)
                        {
                            if (progress.arg3 > arg3 || Finish)
                            {
                                slider.value = 1f;
                                label.text = arg3 + "/" + arg3;
                            }
                            else
                            {
                                float value = (float)progress.arg3 / (float)arg3;
                                slider.value = value;
                                label.text = progress.arg3 + "/" + arg3;
                            }
                            return;
                        }
                        else
                        {
                            break;
                        }
                }
            }
        }
        // No stored entry matched. The slider is reset, and Finish changes only the label, except
        // for building upgrades, which set the slider themselves.
        slider.value = 0f;
        switch (type)
        {
            case (int)RemoteEventType.REACH_BUILDING_LEVEL:
            case (int)RemoteEventType.REACH_PLAYER_LEVEL:
            case (int)RemoteEventType.FINISH_EQUIPMENT_COLLECTION:
            case (int)RemoteEventType.FINISH_HERO_TRAINING:
                if (Finish) {
                    label.text = "1/1";
                }
                else {
                    label.text = "0/1";
                }
                break;

            case (int)RemoteEventType.FINISH_UNIT_COLLECTION:
            case (int)RemoteEventType.FINISH_UNIT_PROMOTE:
            case (int)RemoteEventType.FINISH_UNIT_TRAINING:
            case (int)RemoteEventType.FINISH_UNIT_TRAINING_PAY:
            case (int)RemoteEventType.FINISH_UNIT_TRAINING_SUMMON:
            case (int)RemoteEventType.OWN_EQUIPMENT_INTENSIFY:
            case (int)RemoteEventType.OWN_EQUIPMENT_UPGRADE:
            case (int)RemoteEventType.OWN_UNIT_PROMOTE:
            case (int)RemoteEventType.OWN_UNIT_TRAINING:
            case (int)RemoteEventType.USE_EQUIPMENT_INTENSIFY:
            case (int)RemoteEventType.USE_EQUIPMENT_UPGRADE:
                if (Finish)
                {
                    label.text = arg1 + "/" + arg1;
                }
                else
                {
                    label.text = "0/" + arg1;
                }
                break;


            // Building upgrades read the live building level, not stored progress. A non-numeric
            // arg1 becomes 0 and shows "0/target". Example: level 3 against target 5 gives "3/5"
            // and 0.6. Level 7 against target 5 gives "5/5" and 1.
            case (int)RemoteEventType.FINISH_BUILDING_UPGRADE:
                int buildingType = 0;
                try
                {
                    buildingType = int.Parse(arg1);
                }
                catch
                {
                    buildingType = 0;
                }
                if (buildingType != 0 && Game.CityMgr.IfUnlock((BuildingType)buildingType))
                {
                    int lv = Game.CityMgr.BuildLevel((BuildingType)buildingType);
                    if (lv < arg2)
                    {
                        label.text = lv + "/" + arg2;
                        slider.value = (float)lv / (float)arg2;
                    }
                    else
                    {
                        label.text = arg2 + "/" + arg2;
                        slider.value = 1f;
                    }
                }
                else
                {
                    label.text = "0/" + arg2;
                }
                break;
            case (int)RemoteEventType.FINISH_TECNO_STUDY:
                if (ExlField_RoleBoosts.GetValueType(int.Parse(arg1)) == 0) {
                    label.text = "0/" + arg2;
                }else{
                    label.text = "0/" + arg2/100;
                }
                break;

            case (int)RemoteEventType.FINISH_BATTLE:
            case (int)RemoteEventType.FINISH_EQUIPMENT_COMPOSITE:
            case (int)RemoteEventType.FINISH_EQUIPMENT_UPGRADE:
            case (int)RemoteEventType.FINISH_UNIT_TRAINING_OTHER:
            case (int)RemoteEventType.GOT_EQUIPMENT_COMPOSITE:
            case (int)RemoteEventType.GOT_EQUIPMENT_UPGRADE:
            case (int)RemoteEventType.FINISH_SKYARENA_BATTLE_TIME:
            case (int)RemoteEventType.USE_UNIT_PROMOTE:
                if (Finish)
                {
                    label.text = arg2 + "/" + arg2;
                }
                else
                {
                    label.text = "0/" + arg2;
                }
                break;

            case (int)RemoteEventType.FINISH_PVE_BATTLE_STAR:
            case (int)RemoteEventType.FINISH_PVE_BATTLE_LEVEL:
                if (Finish)
                {
                    label.text = arg3 + "/" + arg3;
                }
                else
                {
                    label.text = "0/" + arg3;
                }
                break;
        }
    }

    /// <summary>
    /// Maps a column type to its list, and returns null for any other type.
    /// </summary>
    static public List<S2CDailyMissionInfo> GetQuestListByType(int type)
    {
        List<S2CDailyMissionInfo> infolist = null;
        if (type == QuestColumnType.Daily)
        {
            infolist = Game.QuestMgr.dailyMissionList;
        }
        if (type == QuestColumnType.Collaborate)
        {
            infolist = Game.QuestMgr.AllianceMissionList;
        }
        if (type == QuestColumnType.Club)
        {
            infolist = Game.QuestMgr.VIPMissionList;
        }
        return infolist;
    }

    /// <summary>
    /// True when at least one quest in the chosen column is in the Doing state. Unknown or empty
    /// columns give false.
    /// </summary>
    static public bool IsQuestDoingByType(int type)
    {
        
        List<S2CDailyMissionInfo> infolist = null;
        if (type == QuestColumnType.Daily)
        {
            infolist = Game.QuestMgr.dailyMissionList;
        }
        if (type == QuestColumnType.Collaborate)
        {
            infolist = Game.QuestMgr.AllianceMissionList;
        }
        if (type == QuestColumnType.Club)
        {
            infolist = Game.QuestMgr.VIPMissionList;
        }
        if (infolist == null || infolist.Count == 0)
        {
            return false;
        }
        foreach (S2CDailyMissionInfo quest in infolist)
        {
            if (quest.state == (int)QuestState.Doing)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// newInfo.info must hold at least one entry, and the first entry's type picks the list that is
    /// cleared. Each entry is then merged through UpdateQuestInfo, so entries whose ids are no
    /// longer present are appended.
    /// </summary>
    public void RefreshDailyMission(S2CRefreshMission newInfo)
    {
        List<S2CDailyMissionInfo> missionList = GetQuestListByType(newInfo.info[0].type);
        missionList.Clear();
        foreach (S2CDailyMissionInfo info in newInfo.info)
        {
            UpdateQuestInfo(info);
        }
        
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.FINISH_QUEST);
    }

    /// <summary>
    /// Limits each refresh period to a single refresh request. UpdateDailyMission clears it when
    /// new data with a new RefreshTime arrives.
    /// </summary>
    private bool isDelegate = false;
    
    public void Update()
    {
        // RefreshTime is compared with GetServerTimeSeconds() divided by 1000. Once that
        // difference reaches 0, one refresh request is sent, and isDelegate blocks repeats.
        if (RefreshTime - Game.GetServerTimeSeconds() / 1000 <= 0 && isDelegate == false)
        {
            GameSendMsg.C2SDailyMissionRefresh(0, 0);
            isDelegate = true;
        }
    }
    
    /// <summary>
    /// Rebuilds all three column lists from a full snapshot. Entries whose type matches no column
    /// are dropped.
    /// </summary>
    public void UpdateDailyMission(S2CDailyMission mission)
    {
        dailyMissionList.Clear();
        VIPMissionList.Clear();
        AllianceMissionList.Clear();
        RefreshTime = mission.refreshTime;
        isDelegate = false;
        foreach (S2CDailyMissionInfo info in mission.info)
        {
            if (info.type == QuestColumnType.Daily)
            {
                dailyMissionList.Add(info);
            }
            if (info.type == QuestColumnType.Club)
            {
                VIPMissionList.Add(info);
            }
            if (info.type == QuestColumnType.Collaborate)
            {
                AllianceMissionList.Add(info);
            }
        }
    }

    /// <summary>
    /// Replaces the entry with the same id, removes it when its state is Rewarded, and appends it
    /// when new. The guide check runs only on the append path. The method returns straight after
    /// changing the list, so the foreach never continues over a modified list.
    /// </summary>
    public void UpdateQuestInfo(S2CDailyMissionInfo newInfo)
    {
        List<S2CDailyMissionInfo> infolist = null;
        if (newInfo.type == QuestColumnType.Daily)
        {
            infolist = dailyMissionList;
        }
        if (newInfo.type == QuestColumnType.Club)
        {
            infolist = VIPMissionList;
        }
        if (newInfo.type == QuestColumnType.Collaborate)
        {
            infolist = AllianceMissionList;
        }
        if (infolist == null) return;
        foreach (S2CDailyMissionInfo info in infolist)
        {
            if (info.id == newInfo.id)
            {
                // IndexOf returns the first equal element, which is the one just found.
                int index = infolist.IndexOf(info);
                if (newInfo.state == (int)QuestState.Rewarded)
                {
                    infolist.RemoveAt(index);
                }
                else
                {
                    infolist[index] = newInfo;
                }
                return;
            }
        }
        infolist.Add(newInfo);
        
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.FINISH_QUEST);
    }

    /// <summary>
    /// Returns 1 for a finished quest and 2 plus the group index (2 to 6) for an unfinished one.
    /// Quests that appear only in CollectedQuests, or nowhere, give -1.
    /// </summary>
    public int GetEmpireQuestType(int questId)
    {
        foreach (EmpireQuest quest in EmpireQuestFinished)
        {
            if (quest.id == questId)
            {
                //已完成的任务返回 Finished 状态
                return 1;
            }
        }


        int i = 0;
        foreach (List<EmpireQuest> infolist in EmpireQuestUnfinished)
        {
            foreach (EmpireQuest quest in infolist)
            {
                if (quest.id == questId)
                {
                    return i + 2;
                }
            }
            i++;
        }
        return -1;
    }

    // 建筑问号的任务推荐
    public int GetBuildingRecommonedQuestId()
    {


        // Walks group 0's unfinished list in order and skips each quest whose Referralguide
        // building is already in the building upgrade queue. A reference of 0 also matches queue
        // references 10, 11 and 12. It then returns the ID of the first config row that shares the
        // chosen quest's Sort value.
        int SortMax = 999999;       //最高排序值
        // An empty group 0 list returns -1. The list must already exist, which means Clear has
        // run.
        if (!Game.QuestMgr.EmpireQuestUnfinished[0].Count.Equals(0))      //排除已为空的进度表，防止越界
        {
            int i = 0;
            EmpireQuest tempQua = Game.QuestMgr.EmpireQuestUnfinished[0][i++];      //默认最高表的第一位数

            List<net_pb.PBQueueTimeInfo> tempList = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING);    //获取正在升级队列中的建筑

            bool isInQueue = true;
            while (isInQueue)   //寻找最高排序的值
            {
                isInQueue = false;

                foreach (var temp in tempList)  //跳过引导建筑已在升级队列中的任务
                {
                    // The second argument of each queued building entry is parsed as the building
                    // reference compared below.
                    int refId = int.Parse(temp.args.values[1]);
                    int tmpUpId = 0;
                    ExlRow tRow = ExlDataMgr.EmpireQuest.GetRowById(tempQua.id);
                    if (tRow != null)
                    {
                        tmpUpId = int.Parse(tRow.GetRowField(ExlField_EmpireQuest.Referralguide).ToString());
                    }
                    if (refId == tmpUpId || (tmpUpId == 0 && (refId == 10 || refId == 11 || refId == 12)))
                    {
                        isInQueue = true;
                        // Moves to the next quest and rescans the whole queue. If every quest is
                        // skipped, no quest is recommended.
                        if (i >= Game.QuestMgr.EmpireQuestUnfinished[0].Count) return -1;
                        tempQua = Game.QuestMgr.EmpireQuestUnfinished[0][i++];      //取下一个任务
                    }
                }
            }
                //获取最高排序


            ExlRow Row = ExlDataMgr.EmpireQuest.GetRowById(tempQua.id);





            // If the chosen quest has no config row, SortMax keeps 999999 and the lookup below
            // searches for that value.
            if (Row != null && (int)Row.GetRowField(ExlField_EmpireQuest.Sort) < SortMax)
            {
                SortMax = (int)Row.GetRowField(ExlField_EmpireQuest.Sort);
            }
        }
        else
        {
            return -1;
        }


        //查询表中排序等于这个的EmpireID返回
        for (int j = 0; j < ExlDataMgr.EmpireQuest.GetRowCount(); j++)
        {
            ExlRow Row = ExlDataMgr.EmpireQuest.GetRowByIndex(j);
            if (Row == null) continue;
            if ((int)Row.GetRowField(ExlField_EmpireQuest.Sort) == SortMax)
            {
                return (int)Row.GetRowField(ExlField_EmpireQuest.EmpireQuestID);
            }
        }

        return -1;
    }

    public bool GetFinnishedForPirate()
    {
        return false;
    }

    /// <summary>
    /// 业务逻辑：
    /// 1 在各任务系列的第一个未完成任务中推荐排序值最小的任务
    /// 2 海盗线任务只有等级达到最低要求时才参与推荐
    /// </summary>
    /// <returns></returns>
    public int GetRecommonedQuestId()
    {

        if (Game.QuestMgr == null || Game.QuestMgr.EmpireQuestUnfinished == null)
        {
            return -1;
        }
        int SortMax = 999999;       //排序为 999999
        foreach (List<EmpireQuest> infolist in Game.QuestMgr.EmpireQuestUnfinished)      //任务系列类型
        {
            if(infolist.Count.Equals(0))
            {
                continue;
            }

            // Each group list is kept in Sort order by InitEmpireQuestList, so its head is the
            // group's next quest.
            EmpireQuest quest = infolist[0];      //默认最高表的第一位数（获取最新任务）
            ExlRow Row = ExlDataMgr.EmpireQuest.GetRowById(quest.id);//获取当前未完成任务的配置表

            // Non-pirate quests compete on Sort directly. The lowest Sort across all group heads
            // wins.
            if (Row != null && (int)Row.GetRowField(ExlField_EmpireQuest.Sort) < SortMax && (int)Row.GetRowField(ExlField_EmpireQuest.EmpireQuestType) != (int)QuestCategory.f_PirateRnd && (int)Row.GetRowField(ExlField_EmpireQuest.EmpireQuestType) != (int)QuestCategory.ubsFindPirate)
            {
                SortMax = (int)Row.GetRowField(ExlField_EmpireQuest.Sort);
            }
            else if ((int)Row.GetRowField(ExlField_EmpireQuest.EmpireQuestType) == (int)QuestCategory.f_PirateRnd
                        || (int)Row.GetRowField(ExlField_EmpireQuest.EmpireQuestType) == (int)QuestCategory.ubsFindPirate)
            {
                if( (int)Row.GetRowField(ExlField_EmpireQuest.Sort) < SortMax)
                {
                    // Arg1 is reduced modulo 21, and 0 is mapped to 21, giving a value from 1 to
                    // 21. Example: Arg1 25 gives 4, and Arg1 42 gives 21. A pirate quest competes
                    // only when this value reaches GetMinLevel.
                    int level = int.Parse(Row.GetRowField(ExlField_EmpireQuest.Arg1).ToString())%21;
                    if(level==0)
                    {
                        level=21;
                    }
                    if( level>=ExlField_PirateRnd.GetMinLevel())
                    {
                        SortMax = (int)Row.GetRowField(ExlField_EmpireQuest.Sort);
                    }
                }
            }
        }
        //查询表中排序等于这个的EmpireID返回
        for (int i = 0; i < ExlDataMgr.EmpireQuest.GetRowCount(); i++)
        {
            ExlRow Row = ExlDataMgr.EmpireQuest.GetRowByIndex(i);
            if (Row == null) continue;
            if ((int)Row.GetRowField(ExlField_EmpireQuest.Sort) == SortMax)
            {
                return (int)Row.GetRowField(ExlField_EmpireQuest.EmpireQuestID);
            }
        }

        return -1;
    }
    /// <summary>
    /// 获得最新的一个尚未领取的主线任务
    /// </summary>
    /// <returns>The theearliest uncollected quest.</returns>
    public int GetTheLatestUncollectedQuestID()
    {
        int ql = -1;
        if (Game.QuestMgr.EmpireQuestFinished.Count >= 1)
        {
            // UpdateEmpireQuest sorts EmpireQuestFinished by Sort after every change, so the first
            // entry not excluded is the one with the smallest Sort. The method returns -1 when
            // every entry is excluded or the list is empty.
            for (int i = 0; i < Game.QuestMgr.EmpireQuestFinished.Count; i++)
            {
                EmpireQuest quest = Game.QuestMgr.EmpireQuestFinished[i];
                if (!ExlField_GameConfig.IsNotInFinishQuest(quest.id))
                {
                    // This returns the first finished quest that is not excluded by
                    // IsNotInFinishQuest.
                    return quest.id;
                }
            }
        }
        return ql;
    }

    public void InitEmpireQuestList()
    {
        // Appends to the existing group lists without clearing them, so Clear must run first, both
        // to create the lists and to avoid duplicates.
        List<ExlRow> templist = new List<ExlRow>();   //定义一个可排序结合
        for (int i = 0; i < ExlDataMgr.EmpireQuest.GetRowCount(); i++)    //任务表行数获取
        {
            ExlRow row = ExlDataMgr.EmpireQuest.GetRowByIndex(i);     //获取表一行数据
            templist.Add(row);      //赋值给结合
        }
        // OrderBy is stable, so rows with equal Sort keep their table order.
        IEnumerable<ExlRow> tempa = templist.OrderBy(items => int.Parse(items.GetRowField(ExlField_EmpireQuest.Sort).ToString()));        //按Sort字段排序


        foreach (ExlRow row in tempa)
        {
            // EmpireQuestGroup must be between 1 and 5, or indexing the five-element array throws.
            int type = int.Parse(row.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup).ToString()) - 1;        //任务组从1开始，转为下标
            List<EmpireQuest> list = EmpireQuestUnfinished[type];     //该任务组的未完成任务集合

            // EmpireQuest is a struct, since its fields are assigned on an unassigned local. The
            // lists therefore hold copies, and a state change means replacing the element.
            EmpireQuest temp;
            temp.id = int.Parse(row.GetRowField(ExlField_EmpireQuest.EmpireQuestID).ToString());
            temp.state = EmpireQuestState.Common;
            list.Add(temp);
        }
    }

    /// <summary>
    /// The first call creates the five group lists. Later calls empty them. CollectedQuests is left
    /// untouched.
    /// </summary>
    public void Clear()   //清空全部未完成和已完成任务集合
    {
        for (int i = 0; i < EmpireQuestUnfinished.Length; i++)
        {
            if (EmpireQuestUnfinished[i] == null)
            {
                EmpireQuestUnfinished[i] = new List<EmpireQuest>();
                continue;
            }
            EmpireQuestUnfinished[i].Clear();
        }
        EmpireQuestFinished.Clear();
    }

    /// <summary>
    /// 从未完成任务集合中移除任务
    /// </summary>
    /// <param name="questId">Quest identifier.</param>
    private void RemoveQuestInUnfinished(int questId)
    {
        // Removes the first quest with this id across the groups and returns at once, so no
        // enumeration continues over a changed list.
        for (int i = 0; i < EmpireQuestUnfinished.Length; i++)
        {
            List<EmpireQuest> infolist = EmpireQuestUnfinished[i];
            foreach (EmpireQuest quest in infolist)
            {
                if (quest.id == questId)
                {
                    infolist.Remove(quest);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// State 1 adds the quest to the finished list if it is not already there, removes it from the
    /// unfinished lists and runs the guide checks. State 2 removes it from finished and unfinished
    /// and appends it to the collected list, without a duplicate check. Any other state only
    /// re-sorts the finished list.
    /// </summary>
    public void UpdateEmpireQuest(S2CMissionInfo info)
    {
        //UnFinished = 0,
        //Finished = 1,
        //Collected = 2
        if (info.state == 1)
        {
            // true here means the id is not yet in the finished list, so it should be added.
            bool found = true;
            foreach (EmpireQuest quest in EmpireQuestFinished)
            {
                if (quest.id == info.id)
                {
                    found = false;
                    break;
                }
            }
            if (found)
            {
                EmpireQuest tmp;
                tmp.id = info.id;
                tmp.state = (EmpireQuestState)info.state;

                EmpireQuestFinished.Add(tmp);
            }
            RemoveQuestInUnfinished(info.id);

            // Ends guide step 9 when quest 20010101 finishes while that guide is active.
            if (info.id == 20010101 && UIGuideMgr.gettype() && UIGuideMgr.Instance.GuideId == 9)
            {
                Game.FreshmanGuideMgr.EndGuide(UIGuideMgr.Instance.GuideId);
            }
            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.FINISH_QUEST);
            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.ACCEPT_QUEST);
        }
        if (info.state == 2)
        {
            foreach (EmpireQuest quest in EmpireQuestFinished)
            {
                if (quest.id == info.id)
                {
                    // The loop breaks straight after Remove, so the foreach never continues over
                    // the changed list.
                    EmpireQuestFinished.Remove(quest);
                    break;
                }
            }
            RemoveQuestInUnfinished(info.id);

            EmpireQuest tmp;
            tmp.id = info.id;
            tmp.state = (EmpireQuestState)info.state;
            CollectedQuests.Add(tmp);

            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.Get_Quest);
        }
        
        // Keeps the finished list in Sort order, which GetTheLatestUncollectedQuestID relies on.
        EmpireQuestFinished.Sort(SortByOrder);
    }

    static public int SortByOrder(EmpireQuest a, EmpireQuest b)
    {
        ExlRow Rowa = ExlDataMgr.EmpireQuest.GetRowById(a.id);
        ExlRow Rowb = ExlDataMgr.EmpireQuest.GetRowById(b.id);
        // When either quest has no config row, the pair compares equal.
        if (Rowa != null && Rowb != null)
        {
            int pa = (int)Rowa.GetRowField(ExlField_EmpireQuest.Sort);
            int pb = (int)Rowb.GetRowField(ExlField_EmpireQuest.Sort);
            if (pa > pb) return 1;
            if (pa < pb) return -1;
        }

        return 0;
    }

    public bool IfUnlockFindPirateBtn()
    {
        // Returns true when quest 26068 is the current recommendation or is no longer pending in
        // group index 3. Returns false while it is still pending there without being recommended.
        if (GetRecommonedQuestId() == 26068)
        {
            return true;
        }
        for (int i = 0; i < EmpireQuestUnfinished[3].Count; i++)
        {
            if (EmpireQuestUnfinished[3][i].id == 26068)
            {
                return false;
            }
        }

        return true;
    }

    public bool IfFinishQuestById(int id)
    {
        // Returns true for any id that is absent from every unfinished list, which includes ids
        // that were never loaded.
        for (int i = 0; i < EmpireQuestUnfinished.Length; i++)
        {
            for (int j = 0; j < EmpireQuestUnfinished[i].Count; j++)
            {
                if (EmpireQuestUnfinished[i][j].id == id)
                {
                    return false;
                }
            }
        }
        return true;
    }

}
