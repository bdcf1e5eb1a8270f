/*
 * Builds and maintains queue timers on the client, and completes guide quests locally, by writing
 * into Game.QueTimeMgr and calling Game.MonitorMissionResp. AddBuildingQueue and AddMakeShipsQueue
 * both go through AddQueue, which gives each new entry a negative index from a shared counter. The
 * Find methods use that negative index to tell these client-made entries apart from others in
 * QueueTimeList. UpdateQueue then shortens or deletes such an entry. IsSelfControlByLv and
 * IsSelfControlByQueueType report whether the base building level and the queue type fall in the
 * range handled this way.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// 客户端控制UI
/// </summary>
public class ClientControlMgr
{
    /// <summary>
    /// Counter shared by every AddQueue call; it is decremented before use, so entries get -1, -2,
    /// -3 and so on and stay below zero, which is the mark FindSelfQueueByTypeAndArg checks.
    /// </summary>
    private int index; 
    public ClientControlMgr() { }

    /// <summary>
    /// 建筑升级到当前等级且低于某建筑等级，建筑队列由客户端控制
    /// </summary>
    /// <returns></returns>
    public bool IsSelfControlByLv()
    {
        // True while the CVBase building level is below the first argument of config row 104,
        // parsed as an int; at or above that value the result is false.
        if (Game.CityMgr.BuildLevel(BuildingType.CVBase) < int.Parse(ExlField_GameConfig.GetArg1(104).ToString()))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 队列类型本地控制才可操作
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool IsSelfControlByQueueType(int type)
    {
        switch (type)
        {
            // Only these four queue types return true; any other type falls through to false.
            case (int)PBQueueType.BuildingQueue: return true;//建筑队列
            case (int)PBQueueType.EquipQueue: return true;//研发队列
            case (int)PBQueueType.SpecialSoldierQueue: return true;//特种兵
            case (int)PBQueueType.CVMakeQueue: return true;//航母
        }
        return false;
    }
    /// <summary>
    /// 查找客户端控制的队列
    /// </summary>
    /// <param name="type"></param>
    /// <param name="arg"></param>
    /// <returns></returns>
    public PBQueueTimeInfo FindSelfQueueByTypeAndArg(int type, int arg = -1)
    {
        foreach (PBQueueTimeInfo ays in Game.QueTimeMgr.QueueTimeList)
        {
            // Building queues must also match on their first arg, the land id written by
            // AddBuildingQueue, and arg -1 accepts any land; other types return the first
            // client-made entry of that type in list order.
            if (type == (int)PBQueueType.BuildingQueue)
            {
                if (ays.type == type && ays.index < 0)
                {
                    // int.Parse runs before the -1 test, so a client-made building entry must
                    // carry a numeric first arg even when any land is accepted.
                    if (int.Parse(ays.args.values[0]) == arg || arg == -1)
                    {
                        return ays;
                    }
                }
            }
            else
            {
                if (ays.type == type && ays.index < 0)
                {
                    return ays;
                }
            }
        }
        // Null when no entry with a negative index matches.
        return null;
    }
    /// <summary>
    /// 根据序号查找队列
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public PBQueueTimeInfo FindSelfQueueByIndex(int index)
    {
        foreach (PBQueueTimeInfo ays in Game.QueTimeMgr.QueueTimeList)
        {
            // Matches on index alone, of any sign, and returns the first match in list order.
            if(ays.index==index)
            {
                return ays;
            }
        }
        return null;
    }
    /// <summary>
    /// 增加建筑建设队列
    /// </summary>
    /// <param name="usetime"></param>
    /// <param name="landid"></param>
    /// <param name="buildingid"></param>
    /// <param name="level"></param>
    public void AddBuildingQueue(int usetime, int landid, int buildingid, int level)
    {
        GameDebug.Log("自己增加时间队列","MyDebug=");
        // arg4 becomes 2 when any building queue, client-made or not, is already in the list, and
        // stays 1 otherwise.
        int arg4 = 1;
        foreach (PBQueueTimeInfo ays in Game.QueTimeMgr.QueueTimeList)
        {
            if (ays.type == (int)PBQueueType.BuildingQueue)
            {
                arg4 = 2;
                break;
            }
        }
        // Args go in as land, building, level, arg4, so args.values[0] holds the land id that the
        // building lookup compares.
        AddQueue((int)PBQueueType.BuildingQueue, usetime, landid.ToString(), buildingid.ToString(), level.ToString(), arg4.ToString());
    }
    /// <summary>
    /// 增加空母建设队列
    /// </summary>
    /// <param name="usetime"></param>
    /// <param name="ShipId"></param>
    /// <param name="ShipNum"></param>
    public void AddMakeShipsQueue(int usetime, int ShipId, int ShipNum)
    {
        int ProquequeTypeid = 0;
        // The remainder picks the queue type: ShipId 7 gives 1 and a SpecialSoldierQueue entry,
        // ShipId 9 gives 0 and a CVMakeQueue entry; a negative id gives a negative remainder and
        // leaves the type at 0.
        switch (ShipId % 3)
        {
            case 0: ProquequeTypeid = (int)PBQueueType.CVMakeQueue; break;//航母
            case 1: ProquequeTypeid = (int)PBQueueType.SpecialSoldierQueue; break;//要塞炮
            case 2: ProquequeTypeid = (int)PBQueueType.EquipQueue; break;//海防炮
        }
        AddQueue(ProquequeTypeid, usetime, "2", ShipId.ToString(), ShipNum.ToString());

    }
    /// <summary>
    /// 增加建设队列
    /// </summary>
    /// <param name="type"></param>
    /// <param name="usetime"></param>
    /// <param name="arg1"></param>
    /// <param name="arg2"></param>
    /// <param name="arg3"></param>
    /// <param name="arg4"></param>
    private void AddQueue(int type, int usetime, string arg1 = "", string arg2 = "", string arg3 = "", string arg4 = "")
    {
        PBQueueTimeInfo pbQueueTimeInfo = new PBQueueTimeInfo();
        pbQueueTimeInfo.type = type;
        pbQueueTimeInfo.subType = 0;
        // Decrementing before assignment means the first entry made gets -1, never 0.
        index--;
        pbQueueTimeInfo.index = index;
        pbQueueTimeInfo.is_helped = 1;
        pbQueueTimeInfo.info = string.Empty;
        // beginTime, endTime and finalTime share one base, the server time divided by 1000, with
        // usetime added to the last two.
        pbQueueTimeInfo.beginTime = (int)(Game.GetServerTimeSeconds() / 1000);
        pbQueueTimeInfo.endTime = (int)(Game.GetServerTimeSeconds() / 1000) + usetime;
        pbQueueTimeInfo.finalTime = (int)(Game.GetServerTimeSeconds() / 1000) + usetime;
        pbQueueTimeInfo.clientTime = 0;
        pbQueueTimeInfo.extend = string.Empty;
        List<string> s = new List<string>();
        // Empty strings are skipped, so any later arg shifts down into the freed position.
        if (arg1 != string.Empty) { s.Add(arg1); }
        if (arg2 != string.Empty) { s.Add(arg2); }
        if (arg3 != string.Empty) { s.Add(arg3); }
        if (arg4 != string.Empty) { s.Add(arg4); }
        PBStrings pbStrings = new PBStrings();
        pbStrings.values.AddRange(s);
        pbQueueTimeInfo.args = pbStrings;
        // The new entry goes to QueTimeMgr through the same QueueTimeUpdate call that UpdateQueue
        // uses for changes.
        Game.QueTimeMgr.QueueTimeUpdate(pbQueueTimeInfo);
        LittleLoading.Close();
    }
    /// <summary>
    /// 更新时队列
    /// </summary>
    /// <param name="ays"></param>
    public void UpdateQueue(PBQueueTimeInfo ays,int Speedtime=0)
    {
        // Deletes when Speedtime is zero or at least the time left; e.g. endTime 1000 and a
        // current value of 940 leave 60, so Speedtime 60 deletes while Speedtime 30 moves endTime
        // to 970.
        if ((double)Speedtime >= (double)(ays.endTime - Game.GetServerTimeSeconds() / 1000) || Speedtime == 0)//完成了
        {
            DeleteQueue(ays);
        }
        else
        {
            ays.endTime -= Speedtime;
            Game.QueTimeMgr.QueueTimeUpdate(ays);
            GameDebug.Log("自己控制时间队列","MyDebug=");
            LittleLoading.Close();
        }
    }
    /// <summary>
    /// 删除本地队列
    /// </summary>
    /// <param name="ays"></param>
   public void DeleteQueue(PBQueueTimeInfo ays)
    {
        Game.QueTimeMgr.QueueTimeDelete(ays);
        GameDebug.Log("自己删除时间队列","MyDebug=");
        LittleLoading.Close();
    }
    /// <summary>
    /// 当前引导是在大校场 且引导完成后推送  则完成任务
    /// </summary>
    public void FinishGuideQuest()
    {
        // Acts only for guide ids 1 to 9 while a guide manager instance exists.
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId > 0 && UIGuideMgr.Instance.GuideId < 10)
        {
            GameDebug.Log("当前引导：" + UIGuideMgr.Instance.GuideId,"MyDebug=");
            ExlRow row = ExlDataMgr.Guide.GetRowById(UIGuideMgr.Instance.GuideId);
            // Only a guide row whose TouchType is TASK_COMPLETE finishes a quest, using its
            // TouchParam_1 as the quest id.
            if (row != null && (int)row.GetRowField(ExlField_Guide.TouchType) == (int)TouchType.TASK_COMPLETE)//引导完成
            {
                FinshQuest(int.Parse(row.GetRowField(ExlField_Guide.TouchParam_1).ToString()));
            }
        }
    }
    /// <summary>
    /// 完成任务
    /// </summary>
    /// <param name="id"></param>
    /// <param name="state"></param>
    private void FinshQuest(int id, int state = 1)
    {
        GameDebug.Log("完成任务：" + id,"MyDebug=");
        // Quests flagged by IsNotAutoFinishQuest are left as they are and nothing is sent.
        if (ExlField_GameConfig.IsNotAutoFinishQuest(id))
        {
            return;
        }
        S2CMissionInfo pbQuestInfo = new S2CMissionInfo();
        pbQuestInfo.id = id;//任务
        // IsNotInFinishQuest forces state 2 whatever the state argument; otherwise the default
        // state 1 is used.
        if (ExlField_GameConfig.IsNotInFinishQuest(id))
        {
            pbQuestInfo.state = 2;//只可领取
        }
        else
        {
            pbQuestInfo.state = state;//1可完成2可领取
        }
        pbQuestInfo.group = ExlField_EmpireQuest.GetGroup(id);//类型  

        Game.MonitorMissionResp(pbQuestInfo);
        LittleLoading.Close();
    }
}
