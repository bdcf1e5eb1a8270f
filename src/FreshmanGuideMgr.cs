/*
 * Decides when to start a tutorial guide while the player is in the city scene, and records which
 * guides have been finished. Game events call judge with a trigger type. judge returns early
 * unless the game scene has been entered, the guide setting is on and the city scene is active.
 * Otherwise it hands the type to a checker for that type. Each checker scans the Guide table for
 * rows with that TouchType and tests the row's own parameters. It then calls TouchCondition, which
 * tests the row's condition code and finally calls ifHappend. ifHappend skips guides already
 * finished according to _GuidedList and tells UIGuideMgr to show the guide. Triggers that cannot
 * run yet wait in a queue, and judge takes the next one from that queue when nothing fires.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


using net_pb;

/// <summary>
/// Holds per-session guide state. This is the guided and trained lists, the trigger queue, the
/// pending trigger type and a stored stronghold level-up. It is reached from other code through
/// Game.FreshmanGuideMgr, as EndGuide and TouchCondition show.
/// </summary>
public class FreshmanGuideMgr
{
    private GameObject GuideMM;
    private GameObject Finger;
    //有可能框内的类型，用于检查新开界面
    public GuideTouchTypeEnum Nexttype;
    //进入游戏
    public bool EnteredGameScene = false;
    /// <summary>
    /// Trigger types, stored as ints, that arrived while another guide was showing or another type
    /// was pending. They are served first in, first out. Nothing stops the same type from being
    /// queued more than once.
    /// </summary>
    private Queue<int> TouchTypeList = new Queue<int>();
    /// <summary>
    /// Guide progress. The key is the guide ID and the value is the step reached. A guide counts as
    /// finished when its value equals ExlField_GuideDetail.getLastGuideDetail for that key. Entries
    /// are only appended, so one key can appear more than once.
    /// </summary>
    private List<PBIntKeyValue> _GuidedList = new List<PBIntKeyValue>();
    //已训练兵种列表
    private List<PBIntKeyValue> Trainedlist = new List<PBIntKeyValue>();

    /// <summary>
    /// The int of the trigger type whose guide last fired, with 0 meaning none. While it is
    /// nonzero, judge queues every other type instead of checking it.
    /// </summary>
    private int currNexttype = 0;
    /// <summary>
    /// GuideID is written by ifHappend with the last guide ID it checked, even when that check
    /// returns false. StrongHoldId and StrongHoldLevel hold a pending reward that pushOutLevelup
    /// shows.
    /// </summary>
    private int StrongHoldId, StrongHoldLevel, GuideID;
    //引导记录（用于reset后和c#交互）
    public List<PBIntKeyValue> GuidedList
    {
        // Returns the live list, not a copy, so callers that change it change the progress that
        // ifHappend reads.
        get { return _GuidedList; }
        set { _GuidedList = value; }
    }
    //训练所有兵种
    public void InitTrained(PBIntMap info)
    {
        // Stores the same list object as info.entry. TroopTrained's updates and appends therefore
        // also show up in info.entry.
        Trainedlist = info.entry;
    }
    //训练某种兵后刷新兵数更改
    public void TroopTrained(PBIntKeyValue info)
    {
        // Keeps one entry per troop key: an existing entry is overwritten and a new key is
        // appended. For example, with {key 3, value 10} present, calling TroopTrained({key 3,
        // value 25}) leaves {key 3, value 25} and adds nothing.
        foreach (PBIntKeyValue item in Trainedlist)
        {
            if (item.key == info.key)
            {
                // The new value replaces the old count. It is not added to it.
                item.value = info.value;
                return;
            }
        }
        Trainedlist.Add(info);
    }



    private void PushTouchType(GuideTouchTypeEnum type)
    {
        TouchTypeList.Enqueue((int)type);
    }

    /// <summary>
    /// Removes and returns the oldest queued type, or 0 when the queue is empty. judge and
    /// pushOutLevelup both treat 0 as "nothing queued", so a call that returns a type also consumes
    /// it.
    /// </summary>
    private int GetTouchType()
    {
        if (TouchTypeList.Count > 0)
        {
            return TouchTypeList.Dequeue();
        }
        return 0;
    }


    /// <summary>
    /// 在进入城堡
    /// </summary>
    public void InitGuide(PBIntMap info)
    {
        // The existing list object is cleared and refilled instead of being replaced. References
        // handed out by GuidedList therefore stay current.
        if (_GuidedList.Count != 0)
        {
            _GuidedList.Clear();
        }
        _GuidedList.AddRange(info.entry);
    }
    /// <summary>
    /// 新手引导新增数据
    /// </summary>
    /// <param name="id">触发新手的ID</param>
    /// <param name="value">触发的steap</param>
    public void AddGuide(int id, int value = -1)
    {
        //前端先添加
        PBIntKeyValue info = new PBIntKeyValue();
        // Records progress locally first, so ifHappend sees it at once without waiting for the
        // server.
        info.key = id;
        // A value of -1 means "finished": it is resolved to the guide's last step. For example,
        // AddGuide(12) stores {12, last step of 12}, and IfGuideOver then reports guide 12 as
        // over.
        if (value == -1)
        {
            info.value = ExlField_GuideDetail.getLastGuideDetail(id);
        }
        else
        {
            info.value = value;
        }
        // Appends even if an entry for this id already exists. ifHappend treats the guide as over
        // if any entry for that key is finished.
        _GuidedList.Add(info);
        // The server receives the value exactly as passed, including -1, while the local entry
        // holds the resolved step.
        GameSendMsg.C2SAddNewGuide(id, value);
    }

    //新手判断
    //判断函数=开关，数量限制，先后顺序，条件满足，不满足后后面的也不判断
    public void judge(GuideTouchTypeEnum type)
    {
        // These three gates drop the trigger outright. It is not queued, so a type rejected here
        // is only checked again when an event calls judge with it.
        if (!EnteredGameScene)
        {
            return;
        }

        if (GamePlayerConfig.Guide != 1)
        {
            return;
        }

        if (!Game.Instance.IsCityScene)
        {
            return;
        }

        // While a fired type is pending, a different type is queued. The same type passes through,
        // which is how EndGuide re-checks Nexttype after a guide ends.
        if (currNexttype > 0)
        {
            if (currNexttype != (int)type)
            {
                PushTouchType(type);
                return;
            }
        }

        // A guide is already on screen. The type is queued so it is tried again once judge next
        // runs past this point.
        if (UIGuideMgr.gettype())
        {
            GUIDebugger.AddDebugString("引导中 没有触发" + type);
            PushTouchType(type);
            return;
        }

        // Set by the checker when a row fired. Types with no case here leave it false and fall
        // through to the queue.
        bool Upgrade = false;
        switch (type)
        {
            case GuideTouchTypeEnum.ENTER_HALL:
                Upgrade = EnterHall(type);
                break;
            case GuideTouchTypeEnum.IS_BUILDING:
                Upgrade = IsBUilding(type);
                break;
            case GuideTouchTypeEnum.IS_UPGRADING:
                Upgrade = IsUpgrade(type);
                break;
            case GuideTouchTypeEnum.REMOVE_BUILDING:
                Upgrade = RemoveBuild(type);
                break;
            case GuideTouchTypeEnum.AFTER_GRADE:
                Upgrade = AfterGrade(type);
                break;
            case GuideTouchTypeEnum.ACCEPT_QUEST:
                Upgrade = AcceptQuest(type);
                break;
            case GuideTouchTypeEnum.FINISH_QUEST:
                Upgrade = FinishQuest(type);
                break;
            case GuideTouchTypeEnum.FINISH_TRAIN:
                Upgrade = FinishTrain(type);
                break;
            case GuideTouchTypeEnum.JOINED_ALLIANCE:
                Upgrade = JoinAlliance(type);
                break;
            case GuideTouchTypeEnum.VIP_Level:
                Upgrade = VIPLevel(type);
                break;
            case GuideTouchTypeEnum.Special:
                Upgrade = Special(type);
                break;
            case GuideTouchTypeEnum.Fix:
                Upgrade = Fix(type);
                break;
            case GuideTouchTypeEnum.BattleTip:
                Upgrade = JodgeBattle(type);
                break;
            case GuideTouchTypeEnum.GoToCVP:
                Upgrade = JodgeGoToCVP(type);
                break;
            case GuideTouchTypeEnum.Get_Quest:
                Upgrade = GetQuest(type);
                break;
        }
        if (Upgrade)
        {
            // Remembers which type fired. Later triggers of other types wait in the queue until
            // this type is judged again without firing.
            Nexttype = type;
            currNexttype = (int)Nexttype;
        }
        else
        {
            // Nothing fired, so the pending type is replaced by the next queued one, or 0 when the
            // queue is empty.
            currNexttype = GetTouchType();
            if (currNexttype == 0)
            {
                return;
            }
            // Each recursive call consumes one queued entry. It stops as soon as one fires, the
            // queue is empty, or a gate above returns. For example, with the queue [FINISH_QUEST,
            // VIP_Level] and neither firing, both are dequeued in turn and currNexttype ends at 0.
            judge((GuideTouchTypeEnum)currNexttype);
        }
    }


    //进入主城触发
    private bool EnterHall(GuideTouchTypeEnum type)
    {
        // Rows are tested in table order. Earlier rows have priority when several of this type
        // would pass.
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow line;
            // Null rows are skipped instead of ending the scan.
            if ((line = ExlDataMgr.Guide.GetRowByIndex(i)) != null)
            {
                if ((GuideTouchTypeEnum)line.GetRowField(ExlField_Guide.TouchType) == type)
                {
                    if (TouchCondition(line))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    //建造中触发
    private bool IsBUilding(GuideTouchTypeEnum type)
    {
        return false;
    }

    //升级中触发
    private bool IsUpgrade(GuideTouchTypeEnum type)
    {
        // Rows of this type need three things. The building type in TouchParam_1 must exist, its
        // level must equal TouchParam_2, and its state must be 3. A queue entry of type 1 whose
        // second argument is "1" must also exist.
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow line;
            if ((line = ExlDataMgr.Guide.GetRowByIndex(i)) != null)
            {
                if ((GuideTouchTypeEnum)line.GetRowField(ExlField_Guide.TouchType) == type)
                {
                    //----------一定是这个类型的引导
                    //获取建筑信息
                    CityBuildingMgr mgr = CityMainManager.Instance.GetBuildingInfoByType((BuildingType)int.Parse(line.GetRowField(ExlField_Guide.TouchParam_1).ToString()));
                    //不存在这种建筑
                    if (mgr == null)
                    {
                        // If the player has no building of this type, the scan moves on to the
                        // next row instead of failing the trigger.
                        continue;
                    }
                    //-----------存在该种建筑
                    //升级到某级
                    if ((int)line.GetRowField(ExlField_Guide.TouchParam_2) == mgr.BuildingInfo.level)
                    {
                        //-------下一级时
                        //状态升级中
                        if (mgr.BuildingInfo.state == 3)
                        {
                            //-----------升级中
                            for (int j = 0; j < Game.QueTimeMgr.QueueTimeList.Count; j++)
                            {
                                //10秒倒计时
                                if (Game.QueTimeMgr.QueueTimeList[j].type == 1 && Game.QueTimeMgr.QueueTimeList[j].args.values.Count >= 2 && Game.QueTimeMgr.QueueTimeList[j].args.values[1] == "1")
                                {
                                    //判断通过
                                    if (TouchCondition(line))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    //拆除中触发
    private bool RemoveBuild(GuideTouchTypeEnum type)
    {
        return false;
    }

    //升级后触发

    private bool AfterGrade(GuideTouchTypeEnum type)
    {
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow line;
            if ((line = ExlDataMgr.Guide.GetRowByIndex(i)) != null)
            {
                if ((GuideTouchTypeEnum)line.GetRowField(ExlField_Guide.TouchType) == type)
                {
                    // Requires an exact level match. A row with TouchParam_2 = 5 fires when the
                    // building is at level 5, but not at 4 or 6.
                    if ((int)line.GetRowField(ExlField_Guide.TouchParam_2) == Game.CityMgr.BuildLevel((BuildingType)int.Parse(line.GetRowField(ExlField_Guide.TouchParam_1).ToString())))
                    {
                        if (TouchCondition(line))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
    //接受任务触发

    private bool AcceptQuest(GuideTouchTypeEnum type)
    {
        // The recommended quest ID is read once and compared against every row of this type.
        int RecQueId = Game.QuestMgr.GetRecommonedQuestId();
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow line;
            if ((line = ExlDataMgr.Guide.GetRowByIndex(i)) != null)
            {
                if ((GuideTouchTypeEnum)line.GetRowField(ExlField_Guide.TouchType) == type)
                {
                    if (int.Parse(line.GetRowField(ExlField_Guide.TouchParam_1).ToString()) == RecQueId)
                    {
                        if (TouchCondition(line))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
    //完成任务触发

    private bool FinishQuest(GuideTouchTypeEnum type)
    {
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow line;
            if ((line = ExlDataMgr.Guide.GetRowByIndex(i)) != null)
            {
                if ((GuideTouchTypeEnum)line.GetRowField(ExlField_Guide.TouchType) == type)
                {
                    string contents = line.GetRowField(ExlField_Guide.TouchParam_1).ToString();

                    // TouchParam_1 may list several quest IDs separated by '|'. The row passes if
                    // any of them is in the finished list with state Finished. Each piece must
                    // parse as an integer: an empty piece, such as one left by a trailing '|',
                    // makes int.Parse throw.
                    string[] str1 = contents.Split('|');
                    int questId = 0;
                    for (int j = 0; j < str1.Length; j++)
                    {
                        questId = int.Parse(str1[j]);
                        foreach (EmpireQuest item in Game.QuestMgr.EmpireQuestFinished)
                        {
                            // TouchCondition is checked after the quest match, so it only runs,
                            // and can only open a guide, for a quest that is actually finished.
                            if (item.id == questId && item.state == EmpireQuestState.Finished && TouchCondition(line))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    //完成训练触发
    private bool FinishTrain(GuideTouchTypeEnum type)
    {
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow line;
            if ((line = ExlDataMgr.Guide.GetRowByIndex(i)) != null)
            {
                // Returns true on the first row of this type whose condition passes, which opens
                // its guide UI.
                if ((GuideTouchTypeEnum)line.GetRowField(ExlField_Guide.TouchType) == type)
                {
                    if (TouchCondition(line))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    //加入联盟触发
    private bool JoinAlliance(GuideTouchTypeEnum type)
    {
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow line;
            if ((line = ExlDataMgr.Guide.GetRowByIndex(i)) != null)
            {
                if ((GuideTouchTypeEnum)line.GetRowField(ExlField_Guide.TouchType) == type)
                {
                    if (TouchCondition(line))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    //Vip等级触发
    private bool VIPLevel(GuideTouchTypeEnum type)
    {
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow line;
            if ((line = ExlDataMgr.Guide.GetRowByIndex(i)) != null)
            {
                if ((GuideTouchTypeEnum)line.GetRowField(ExlField_Guide.TouchType) == type)
                {
                    // The VIP level must equal TouchParam_1 exactly, so each row fires at a single
                    // VIP level.
                    int VIPLE = int.Parse(line.GetRowField(ExlField_Guide.TouchParam_1).ToString());
                    if (VIPLE == Game.Instance.ClientRoleInfo.vip_level)
                    {
                        if (TouchCondition(line))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Only the first row of this type is considered. Its TouchCondition result is returned
    /// directly, so later rows of the same type are never reached.
    /// </summary>
    private bool Special(GuideTouchTypeEnum type)
    {
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow line;
            if ((line = ExlDataMgr.Guide.GetRowByIndex(i)) != null)
            {
                if ((GuideTouchTypeEnum)line.GetRowField(ExlField_Guide.TouchType) == type)
                {
                    return TouchCondition(line);
                }
            }
        }
        return false;
    }
    private bool Fix(GuideTouchTypeEnum type)
    {
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow line;
            if ((line = ExlDataMgr.Guide.GetRowByIndex(i)) != null)
            {
                if ((GuideTouchTypeEnum)line.GetRowField(ExlField_Guide.TouchType) == type)
                {
                    if (Game.HospitalMgr.WoundNum > 0 && 
                        Game.HospitalMgr.WoundNum >= int.Parse(line.GetRowField(ExlField_Guide.TouchParam_1).ToString()))
                    {
                        if (TouchCondition(line))
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 判断弹出战斗贴士
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool JodgeBattle(GuideTouchTypeEnum type)
    {
        // The first row of this type decides the result. Any later rows of the same type are
        // ignored.
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow line;
            if ((line = ExlDataMgr.Guide.GetRowByIndex(i)) != null)
            {
                if ((GuideTouchTypeEnum)line.GetRowField(ExlField_Guide.TouchType) == type)
                {
                    return TouchCondition(line);
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 判断前往联盟塔
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool JodgeGoToCVP(GuideTouchTypeEnum type)
    {
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow line;
            if ((line = ExlDataMgr.Guide.GetRowByIndex(i)) != null)
            {
                if ((GuideTouchTypeEnum)line.GetRowField(ExlField_Guide.TouchType) == type)
                {
                    // Needs alliance state set, alliance info and a tower point, and both tower
                    // coordinates nonzero. A tower at x = 0 or y = 0 is treated as no tower.
                    if (Game.AlliancesMgr.AllianceState &&
                        Game.AlliancesMgr.AllianceInfo != null &&
                        Game.AlliancesMgr.AllianceInfo.towerPoint != null &&
                        Game.AlliancesMgr.AllianceInfo.towerPoint.x != 0 &&
                        Game.AlliancesMgr.AllianceInfo.towerPoint.y != 0)
                    {
                        // The guide also needs no battle marches in progress and a reinforcement
                        // count of 0 from GetAllReinforcesArmy(0).
                        if (Game.MyMarchListMgr.MyBattleMarchInfoList.Count == 0)
                        {
                            if (Game.DockMgr.GetAllReinforcesArmy(0) == 0)
                            {
                                if (TouchCondition(line))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }
        return false;
    }
    #region 任务领取

    /// <summary>
    /// 任务领取
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool GetQuest(GuideTouchTypeEnum type)
    {
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow line;
            if ((line = ExlDataMgr.Guide.GetRowByIndex(i)) != null)
            {
                if ((GuideTouchTypeEnum)line.GetRowField(ExlField_Guide.TouchType) == type)
                {
                    // TouchParam_1 is a quest ID. The row passes only if a collected quest has
                    // that ID.
                    int param1 = int.Parse(line.GetRowField(ExlField_Guide.TouchParam_1).ToString());

                    for (int j = 0; j < Game.QuestMgr.CollectedQuests.Count; j++)
                    {
                        if (param1 == Game.QuestMgr.CollectedQuests[j].id)
                        {
                            if (TouchCondition(line))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }
    #endregion
    /// <summary>
    /// Evaluates a Guide row's TouchCondition code with TouchConditionParam_1/2. Every path that
    /// returns true goes through ifHappend, which also starts the guide UI, so a true result means
    /// a guide was opened. A case that breaks without returning true gives false.
    /// </summary>
    private bool TouchCondition(ExlRow line)
    {
        //触发条件
        switch ((int)line.GetRowField(ExlField_Guide.TouchCondition))
        {
            case 1://建筑物达到某等级
                #region 建筑物达到某等级
                // Passes when the building in TouchConditionParam_1 is at exactly the level in
                // TouchConditionParam_2.
                if ((int)line.GetRowField(ExlField_Guide.TouchConditionParam_2) == Game.CityMgr.BuildLevel((BuildingType)(int)line.GetRowField(ExlField_Guide.TouchConditionParam_1)))
                {
                    if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                    {
                        return true;
                    }
                }
                else
                {
                    // A level parameter of -1 means "any level above 0". For example, param_2 = -1
                    // with the building at level 3 passes, while level 0 does not.
                    if ((int)line.GetRowField(ExlField_Guide.TouchConditionParam_2) == -1 && Game.CityMgr.BuildLevel((BuildingType)(int)line.GetRowField(ExlField_Guide.TouchConditionParam_1)) != 0)
                    {
                        if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                        {
                            return true;
                        }
                    }
                }
                #endregion
                break;
            case 2://兵种类型是某种，数量小于多少
                #region 兵种类型是某种，数量小于多少
                //兵营时
                if ((int)line.GetRowField(ExlField_Guide.TouchConditionParam_1) == -1)
                {
                    if (Game.BarrackMgr.BarracksNum < (int)line.GetRowField(ExlField_Guide.TouchConditionParam_2))
                    {
                        // Any queue entry of type 7 blocks this condition in both branches.
                        foreach(PBQueueTimeInfo item in Game.QueTimeMgr.QueueTimeList)
                        {
                            if(item.type == 7)
                            {
                                return false;
                            }
                        }
                        if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    //非兵营时
                    foreach (PBIntKeyValue info in Trainedlist)
                    {
                        if (info.key == (int)line.GetRowField(ExlField_Guide.TouchConditionParam_1))
                        {
                            if (info.value < (int)line.GetRowField(ExlField_Guide.TouchConditionParam_2))
                            {
                                foreach (PBQueueTimeInfo item in Game.QueTimeMgr.QueueTimeList)
                                {
                                    if (item.type == 7)
                                    {
                                        return false;
                                    }
                                }
                                //尝试触发
                                if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                                {
                                    return true;
                                }
                            }
                            return false;
                        }
                    }
                    //尝试触发
                    if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                    {
                        return true;
                    }
                }
                #endregion
                break;
            case 3://队列满
                #region 队列满
                //某队列特指
                if ((int)line.GetRowField(ExlField_Guide.TouchConditionParam_1) == -1)
                {
                    // Param_1 = -1 passes when any time queue entry exists.
                    if (Game.QueTimeMgr.QueueTimeList != null && Game.QueTimeMgr.QueueTimeList.Count > 0)
                    {
                        if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    //队列类型特指
                    foreach (PBQueueTimeInfo info in Game.QueTimeMgr.QueueTimeList)
                    {
                        //type索引
                        if (info.type == (int)line.GetRowField(ExlField_Guide.TouchConditionParam_1))
                        {
                            if (info.type == 1 && info.args.values.Count > 2 && info.args.values[2] == "1")
                            {
                                if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                            }
                        }
                    }
                }
                #endregion
                break;
            case 4://没改过名字
                #region 没改过名字
                if (Game.Instance.ClientRoleInfo.change_name_count == 0)
                {
                    if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                    {
                        return true;
                    }
                }
                #endregion
                break;
            case 5://没有联盟/未加入联盟（新手身份自动进入联盟）
                #region 联盟条件
                // Param_1 selects between two checks on RoleData[101]: -1 requires 0, and 1
                // requires 1 with AllianceState set. Other values never fire.
                if ((int)line.GetRowField(ExlField_Guide.TouchConditionParam_1) == -1)
                {
                    if (Singleton<Game>.Instance.RoleData[101] == 0)
                    {
                        if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                        {
                            return true;
                        }
                    }
                }
                else if ((int)line.GetRowField(ExlField_Guide.TouchConditionParam_1) == 1)
                {
                    if (Game.AlliancesMgr.AllianceState && Singleton<Game>.Instance.RoleData[101] == 1)
                    {
                        if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                        {
                            return true;
                        }
                    }
                }
                #endregion
                break;
            case 6://初始引导（特指第一次进入游戏的新手）
                #region 新手走开始引导
                if (Singleton<Game>.Instance.RoleData[8] == 0)
                {
                    if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                    {
                        return true;
                    }
                }
                #endregion
                break;
            case 7://无兵无伤无突破
                #region 无兵无伤无突破
                // Passes only when RoleData[3] and RoleData[4] add up to 0.
                if (Singleton<Game>.Instance.RoleData[3] + Singleton<Game>.Instance.RoleData[4] == 0)
                {
                    if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                    {
                        return true;
                    }
                }
                #endregion
                break;
            case 8://没有伤兵
                #region 没有伤兵 
                if (Singleton<Game>.Instance.RoleData[28] <= 0)
                {
                    if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                    {
                        return true;
                    }
                }
                #endregion
                break;
            case 9://还没有骰子
                #region 还没有骰子
                if (Singleton<Game>.Instance.RoleData[104] == 0)
                {
                    if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                    {
                        return true;
                    }
                }
                #endregion
                break;
            case 10://没有学习兵种
                #region 没有学习兵种
                // Fails if any academy skill exists or any type-2 queue entry is running.
                if (Game.AcademyMgr.AcademySkillList.Count > 0)
                {
                    return false;
                }
                foreach (PBQueueTimeInfo item in Game.QueTimeMgr.QueueTimeList)
                {
                    if (item.type == 2)
                    {
                        return false;
                    }
                }
                if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                {
                    return true;
                }
                #endregion
                break;
            case 11://没有设置舰队
                #region 没有设置舰队
                // The first carrier with formationId <= 0 decides the result. With no carriers, or
                // every formation set, this breaks and returns false.
                foreach (S2CAirCraftCarrier cvinfo in Game.CVMgr.CVInfoList)
                {
                    if (cvinfo.formationId <= 0)
                    {
                        return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                    }
                }
                #endregion
                break;
            case 12://空闲中
                #region 空闲中
                if ((int)line.GetRowField(ExlField_Guide.TouchConditionParam_1) == -1)
                {
                    // With param_1 = -1, any entry in the time queue blocks this condition.
                    if (Game.QueTimeMgr.QueueTimeList != null && Game.QueTimeMgr.QueueTimeList.Count > 0)
                    {
                        return false;
                    }
                }
                else
                {
                    foreach (PBQueueTimeInfo info in Game.QueTimeMgr.QueueTimeList)
                    {
                        //type索引
                        if (info.type == (int)line.GetRowField(ExlField_Guide.TouchConditionParam_1))
                        {
                            // The server time value is divided by 1000 before being subtracted
                            // from endTime. A matching entry with more than 1 left blocks the
                            // guide.
                            float SurplusTime = info.endTime - Game.GetServerTimeSeconds() / 1000;
                            GUIDebugger.AddDebugString("时间队列剩余时间：" + SurplusTime);
                            if (SurplusTime > 1)
                            {
                                return false;
                            }

                        }
                    }

                    // Param_1 = 9 has its own checks. planeInfo.opt must be 0, there must be air
                    // chips, guide 24 must not be finished, and NoAirInAC must be true.
                    if ((int)line.GetRowField(ExlField_Guide.TouchConditionParam_1) == 9 
                        && Game.Instance.ClientRoleInfo.planeInfo.opt == 0 
                        && Game.AirPlaneMgr.AirChipList.Count > 0 
                        && !Game.FreshmanGuideMgr.ifHappendByID(24))
                    {
                        if (Game.CVMgr.NoAirInAC())
                        {
                            if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                            {
                                return true;
                            }
                        }
                    }

                    // Param_1 = 9 never falls through to the generic trigger below. If the checks
                    // above did not fire, it fails here.
                    if ((int)line.GetRowField(ExlField_Guide.TouchConditionParam_1) == 9)
                    {
                        return false;
                    }
                    else if ((int)line.GetRowField(ExlField_Guide.ID) == 5)
                    {
                        // Row ID 5 additionally requires the CVBase building at level 1, and every
                        // building of type 1 in state 1.
                        if (Game.CityMgr.BuildLevel(BuildingType.CVBase) != 1)
                        {
                            return false;
                        }
                        foreach (S2CBuildingInfo item in Game.CityMgr.MainCityInfo.building_info)
                        {
                            if (item.type == 1)
                            {
                                if (item.state != 1)
                                {
                                    return false;
                                }
                            }
                        }
                        if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                        {
                            return true;
                        }
                    }


                }
                #endregion
                break;
            case 13://飞机中断开始检测航母状态并设置任务
                #region 飞机中断开始检测航母状态并设置任务
                if (Game.DockMgr.IfAlertFormationAtHome(0))
                {
                    if (!Game.QuestMgr.GetFinnishedForPirate())
                    {
                        if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                        {
                            return true;
                        }
                    }
                }
                #endregion
                break;
            case 14://小飞机对话剧情
                #region 小飞机对话剧情
                // These three logs evaluate the same checks as the condition below, so each of
                // them runs twice on this path.
                GameDebug.Log("飞机个数：" + Game.AirPlaneMgr.AirPlaneList.Count, "MyDebug=");
                GameDebug.Log("飞机个数：" + Game.CVMgr.NoAirInFristAC(), "MyDebug=");
                GameDebug.Log("飞机个数：" + Game.DockMgr.IsFristFormationAthome(), "MyDebug=");
                if (Game.AirPlaneMgr.AirPlaneList.Count > 0 && Game.CVMgr.NoAirInFristAC())
                {
                    if (Game.DockMgr.IsFristFormationAthome())
                    {
                        if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                            return true;
                    }
                }
                 
                #endregion
                break;
            case 15://可以拆C航母
                #region 可以拆C航母
                // Passes only with exactly one carrier, not zero or two.
                if (Game.CVMgr.CVInfoList.Count == 1)
                {
                    if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                    {
                        return true;
                    }
                }
                #endregion
                break;
            case 16://等级限制
                #region 没有打开等级限制
                // Passes while the building type in param_1 is still locked.
                if (!Game.CityMgr.IfUnlock((BuildingType)(int)line.GetRowField(ExlField_Guide.TouchConditionParam_1)))
                {
                    if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                    {
                        return true;
                    }
                }
                #endregion
                break;
            case 17:
                #region 没有升级建筑
                // A type-1 queue entry with more than two arguments and "1" as its second argument
                // blocks this condition.
                foreach (PBQueueTimeInfo item in Game.QueTimeMgr.QueueTimeList)
                {
                    if (item.type == 1 )
                    {
                        if (item.args.values.Count > 2)
                        {
                            if (item.args.values[1] == "1")
                            {
                                return false;
                            }
                        }
                    }
                }

                bool Not = false;
                // Param_1 is a quest ID. It must be among the unfinished quests in
                // EmpireQuestUnfinished[0] for the guide to fire.
                int NotId = (int)line.GetRowField(ExlField_Guide.TouchConditionParam_1);
                if (!Game.QuestMgr.EmpireQuestUnfinished[0].Count.Equals(0))
                {
                    foreach (EmpireQuest item in Game.QuestMgr.EmpireQuestUnfinished[0])
                    {
                        if (item.id == NotId)
                        {
                            Not = true;
                        }
                    }
                }
                if (Not)
                {
                    if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                    {
                        return true;
                    }
                }
                #endregion
                break;
            case 18:
                #region 战役
                // Any type-1 queue entry blocks this condition, whatever its arguments.
                foreach (PBQueueTimeInfo item in Game.QueTimeMgr.QueueTimeList)
                {
                    if (item.type == 1)
                    {
                        return false;
                    }
                }
                if (Game.CityMgr.BuildLevel(BuildingType.Dock) == 1 && WorldUIMain.Instance.HaveNoBattleTips())
                {
                    if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                    {
                        return true;
                    }
                }
                #endregion
                break;
            case 19:
                #region 雷达
                if ((int)line.GetRowField(ExlField_Guide.TouchConditionParam_2) == Game.CityMgr.BuildLevel((BuildingType)(int)line.GetRowField(ExlField_Guide.TouchConditionParam_1)))
                {
                    // With a type-2 queue entry running, the row is reported to the server with
                    // only the ID and then fails. _GuidedList is not updated here.
                    foreach (PBQueueTimeInfo item in Game.QueTimeMgr.QueueTimeList)
                    {
                        if (item.type == 2)
                        {
                            GameSendMsg.C2SAddNewGuide((int)line.GetRowField(ExlField_Guide.ID));
                            return false;
                        }
                    }
                    if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                    {
                        return true;
                    }
                }
                #endregion
                break;
            case 20:
                #region 出击
                if (Game.DockMgr.IsSecondFormationAthome())
                {
                    if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                        return true;
                }
                #endregion
                break;
            default:
                #region default
                // Condition codes with no case, including 0, depend only on whether the guide is
                // already finished.
                if (ifHappend((int)line.GetRowField(ExlField_Guide.ID)))
                {
                    return true;
                }
                break;
                #endregion
        }
        return false;
    }

    private bool ifHappend(int id)
    {
        //剧情造成的引导死锁，主城名称过后，引导失去对话，此时引导UI为null
        if(UIGuideMgr.Instance == null)
        {
            return false;
        }

        // GuideID is written before the finished check, so it holds the last ID tested even when
        // this returns false.
        GuideID = id;
        // Guide 37 is blocked by the finished state of guide 34, not by its own entries. For
        // example, with {34, last step} recorded, 37 returns false, while any entries for key 37
        // are ignored.
        if (id == 37)
        {
            foreach (PBIntKeyValue item in _GuidedList)
            {
                if (item.key == 34 && IfGuideOver(item))
                {
                    return false;
                }
            }
            // Starts the guide UI as a side effect. This is why the checkers' true results mean a
            // guide opened.
            UIGuideMgr.Instance.judgeType(GuideID);
            return true;
        }
        else
        {
            foreach (PBIntKeyValue item in _GuidedList)
            {
                if (item.key == id && IfGuideOver(item))
                {
                    return false;
                }
            }
            UIGuideMgr.Instance.judgeType(GuideID);
            return true;
        }
    }

    /// <summary>
    /// Public form of the finished test. It is true when any entry for id holds that guide's last
    /// step, and false when there is no entry.
    /// </summary>
    public bool ifHappendByID(int id)
    {
        foreach (PBIntKeyValue item in _GuidedList)
        {
            if (item.key == id && item.value == ExlField_GuideDetail.getLastGuideDetail(id))
            {
                return true;
            }
        }
        return false;
    }
    private bool IfGuideOver(PBIntKeyValue info)
    {
        // A guide is over only when its value equals the last step exactly, so partial progress
        // does not count.
        if (info.value == ExlField_GuideDetail.getLastGuideDetail(info.key))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only stores the values. pushOutLevelup decides later whether to show them.
    /// </summary>
    public void StrongHoldLevelUp(int id,int level)
    {
        StrongHoldId = id;
        StrongHoldLevel = level;
    }

    public void pushOutLevelup()
    {
        // The queue is read only when a level is stored. When the queue is not empty, the call
        // removes its oldest type and takes the else path, leaving the stored values for a later
        // call.
        if(StrongHoldLevel != 0 && GetTouchType() == 0)
        {
            Game.LevelUpRewardManger.OpenRewardPanel(StrongHoldId, StrongHoldLevel);
            // Cleared after showing, so the same reward panel is not opened again.
            StrongHoldId = 0;
            StrongHoldLevel = 0;
        }
        else
        {
            HeroLevelUpBox.ShowHeroLevelBox();
        }
    }
    /// <summary>
    /// 终止引导
    /// </summary>
    public void EndGuide(int GuideID)
    {
        GameDebug.Log("特殊情况结束本次引导", "MyDebug=");
        GuideTips.CloseGuideTips();
        // Clears the guide UI's current row, flag, boxes and finger before progress is recorded
        // and triggers are re-judged.
        if (UIGuideMgr.Instance != null)
        {
            UIGuideMgr.Instance.thisline = null;
            UIGuideMgr.Instance.settype(false);
            UIGuideMgr.Instance.Box.SetActive(false);
            UIGuideMgr.Instance.Box2.SetActive(false);
            UIGuideMgr.Instance.CloseFinger();
        }
        // Uses the parameter, which hides the GuideID field. With no value given, AddGuide marks
        // the guide finished at its last step and sends it to the server.
        AddGuide(GuideID);
        BackPanel.Close();

        // Re-judges the type that fired. currNexttype still equals it, so the pending check
        // passes. Now that the guide is recorded as finished, the row normally no longer fires and
        // judge moves on to the queued types.
        Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
    }
}
