/*
 * Keeps the client's copy of the server's timed queues and reacts to their changes and expiry.
 * InitQueueTimeList replaces the whole list, QueueTimeUpdate adds or replaces one entry matched by
 * type and index, and QueueTimeDelete removes one. Each of these paths also refreshes the local
 * push notifications for building slots 1 and 2. Update runs every frame: once a second it reports
 * every expired entry to the server, and every frame it copies building entries with at most
 * FreeTime seconds left into FinishQueueTimeList. FreeTime is reloaded from the VIP limits before
 * each such comparison, so it is not a constant.
 */
using System;
using System.Collections.Generic;
using net_pb;
using ProtoBuf;
using System.Linq;

public class QueueTimeMgr
{
    /// <summary>
    /// 时间数据
    /// </summary>
    private List<net_pb.PBQueueTimeInfo> _QueueTimeList = new List<net_pb.PBQueueTimeInfo>();
    public List<net_pb.PBQueueTimeInfo> QueueTimeList
    {
        get { return _QueueTimeList; }
        set { _QueueTimeList = value; }
    }

    /// <summary>
    /// 结束数据
    /// </summary>
    private List<net_pb.PBQueueTimeInfo> _FinishQueueTimeList = new List<net_pb.PBQueueTimeInfo>();
    public List<net_pb.PBQueueTimeInfo> FinishQueueTimeList
    {
        get { return _FinishQueueTimeList; }
        set { _FinishQueueTimeList = value; }
    }

    /// <summary>
    /// Seconds accumulated from RealTime.deltaTime since StartCountDown last reset it to zero.
    /// </summary>
    public float CountDown;
    private bool Start;
    /// <summary>
    /// Refreshed by RoleDataUpdateTo from the game's role data table.
    /// </summary>
    public long ItemTime;
    /// <summary>
    /// The entry matched in QueueTimeUpdate, stored just before UpdateQueue removes it from the
    /// list.
    /// </summary>
    private PBQueueTimeInfo QueueTimeInfo;
    /// <summary>
    /// 完成标志
    /// </summary>
    public bool IsJustFinish;

    /// <summary>
    /// Seconds left until the next expiry check. Because it starts at zero, the first Update runs
    /// that check at once.
    /// </summary>
    private double  d_delta;

    /// <summary>
    /// Threshold in seconds; the value 30 holds only until QueueFreeTime first loads the VIP value.
    /// </summary>
    int FreeTime = 30; //加速可减的时间

    private int AllTime;



    /// <summary>
    /// //角色数据更新
    /// </summary>
    /// <param name="pbdata"></param>
    public void RoleDataUpdateTo(net_pb.PBRoleData pbdata)
    {
        // Other role data types are ignored, and the value is read from Game's RoleData rather
        // than from pbdata.
        if (pbdata.type == (int)net_pb.RoleData.ITEM_TIME)
        {
            ItemTime = (int)Singleton<Game>.Instance.RoleData[(int)net_pb.RoleData.ITEM_TIME];
        }
    }

    /// <summary>
    /// 得到时间的数剩余数量(秒)
    /// </summary>
    /// <returns></returns>
    public long GetQueueTimeSurplusTimes(QueueTimeType Type)
    {
        // Returns the first entry of that type in list order. The result goes negative once
        // endTime has passed, and 0 also means no entry of that type exists. Example: endTime 9700
        // with server time 9,500,000 gives 9700 - 9500 = 200.
        foreach (PBQueueTimeInfo item in this.QueueTimeList)
        {
            if (item.type == (int)Type)
            {
                return item.endTime - (Game.GetServerTimeSeconds() / 1000);
            }
        }
        return 0;
    }

    /// <summary>
    /// 建筑是否有空余建筑队列
    /// </summary>
    /// <returns></returns>
    public bool CheckBuildingQueue()
    {
        if (QueueTimeList.Count <= 0)
        {
            return false;
        }

        // Returns true when any building entry has at most FreeTime seconds left, e.g. FreeTime
        // 300 and 250 seconds left. Entries already past their end also count, because their
        // remaining time is negative.
        for (int i = 0; i < QueueTimeList.Count; i++)
        {
            if (QueueTimeList[i].type == (int)QueueTimeType.BUILDING)
            {
                QueueFreeTime();

                float NeedTimes = QueueTimeList[i].endTime - (Game.GetServerTimeSeconds() / 1000);
                if (FreeTime >= NeedTimes)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 是否有人在治疗伤员
    /// </summary>
    /// <returns></returns>
    public bool CheckHealingQueue()
    {
        if (QueueTimeList.Count <= 0)
        {
            return false;
        }

        // Only the presence of an entry is checked; end times are not looked at.
        for (int i = 0; i < QueueTimeList.Count; i++)
        {
            if (QueueTimeList[i].type == (int)QueueTimeType.HEALING)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 获取建筑时间数据数据
    /// </summary>
    /// <returns></returns>
    public net_pb.PBQueueTimeInfo GetQueueTimeInfo(QueueTimeType Type, int ags = -1)
    {
        foreach (PBQueueTimeInfo item in this.QueueTimeList)
        {
            // When ags is above zero, the entry must also match args.values[3] parsed as an int.
            // Otherwise the first entry of the type in sorted order is returned, and null when
            // nothing matches.
            if (ags > 0)
            {
                if (item.type == (int)Type && ags == int.Parse(item.args.values[3]))
                {
                    return item;
                }
            }
            else
            {
                if (item.type == (int)Type)
                {
                    return item;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 得到time info 建筑的
    /// </summary>
    /// <returns></returns>
    public List<net_pb.PBQueueTimeInfo> GetBuildingTimeInfo(QueueTimeType Type)
    {
        // Returns a new list on every call, so callers can change it without touching
        // QueueTimeList; the entries themselves are shared.
        List<net_pb.PBQueueTimeInfo> QueueTimeInfo = new List<PBQueueTimeInfo>();
        foreach (PBQueueTimeInfo item in this.QueueTimeList)
        {
            if (item.type == (int)Type)
            {
                QueueTimeInfo.Add(item);
            }
        }
        return QueueTimeInfo;

    }

    /// <summary>
    /// 初始化时间数据
    /// </summary>
    /// <param name="info"></param>
    public void InitQueueTimeList(List<net_pb.PBQueueTimeInfo> info)
    {
        // The passed list becomes QueueTimeList itself and is sorted in place, so the caller's
        // list is reordered too.
        QueueTimeList = new List<PBQueueTimeInfo>();
        QueueTimeList = info;
        QueueTimeListSort();

        // Pushes are cleared before CheckIfPush adds them again for entries still far from their
        // end, so no push from a previous list remains.
        RemoveAllPushData();
        CheckIfOpenLocalPush();

        QueueTimeList.ForEach(item =>
        {
            CheckIfPush(item);
     
        });

    }

    /// <summary>
    /// 队列的信息更新(增加更新都走这里)
    /// </summary>
    /// <param name="ays"></param>
    public void QueueTimeUpdate(net_pb.PBQueueTimeInfo ays)
    {
        // Runs before the lookup, so a near-finished building entry enters FinishQueueTimeList
        // whether it is new or a replacement.
        CheckIsExists(ays);

        foreach (PBQueueTimeInfo time in this.QueueTimeList)
        {
            
            // The match key is type plus index; one type may hold several entries with different
            // index values.
            if (time.type == ays.type && time.index == ays.index)
            {

                QueueTimeInfo = time;
                // UpdateQueue changes the list being enumerated, so the return below is required;
                // continuing the foreach after that change would throw InvalidOperationException.
                // The replacement is appended at the end, and this path does not re-sort.
                UpdateQueue(ays);

                QueueTimeList.ForEach(item =>
                {
                    CheckIfPush(item);

                });
              

                return;
            }
        }

        // For a new entry, the list is re-sorted and pushes are rechecked, then the game is told
        // through S2CQueueTimeUpdate and ShipFactory.
        this.QueueTimeList.Add(ays);
        QueueTimeListSort();

        QueueTimeList.ForEach(item =>
        {
            CheckIfPush(item);

        });

        Game.S2CQueueTimeUpdate (ays); //添加了队列

        Game.ShipFactory(); //造船

    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="ays"></param>
    void UpdateQueue(net_pb.PBQueueTimeInfo ays)
    {
        this.QueueTimeList.Remove(QueueTimeInfo); //删除原来的 添加新的
        this.QueueTimeList.Add(ays);
        Game.S2CQueueTimeUpdate (ays); //添加了队列
    }

    /// <summary>
    /// 删除时间
    /// </summary>
    /// <param name="ays"></param>
    public void QueueTimeDelete(net_pb.PBQueueTimeInfo ays)
    {

        // Every finished entry of the same type is dropped, whatever its index. The i-- keeps the
        // loop on the element that shifts into the removed slot; e.g. two BUILDING entries are
        // both removed for a BUILDING ays.
        if (FinishQueueTimeList.Count > 0)
        {
            for (int i = 0; i < FinishQueueTimeList.Count; i++)
            {
                if (FinishQueueTimeList[i].type == ays.type)
                {
                    FinishQueueTimeList.RemoveAt(i);
                    i--;
                    IsJustFinish = false;
                }
            }
        }

        // When the list is empty, the finish notifications below are skipped as well.
        if (QueueTimeList == null || QueueTimeList.Count <= 0)
        {
            return;
        }

        foreach (PBQueueTimeInfo item in this.QueueTimeList)
        {
            if (item.type == ays.type && item.index == ays.index)
            {
                // DeleteTime removes item from the list being enumerated, so the break below is
                // what keeps the foreach from continuing over a changed list.
                DeleteTime(item);

                if (ays.type == (int)QueueTimeType.BUILDING)
                {
                    Game.S2CQueueTimeFinshInMgr((QueueTimeType)ays.type, ays.index, item); //队列结束通知
                }

                if (ays.type == (int)QueueTimeType.CABIN)//如果是指挥中心的
                {
                    // Reads args.values[0] and [1] as ints. The chip item held by AirPlaneUI.CB is
                    // cleared only when it equals values[1].
                    if (int.Parse(item.args.values[0]) == 1)//飞机
                    {
                        if (AirPlaneUI.CB != null && int.Parse(item.args.values[1]) == AirPlaneUI.CB.cancelChipItem)
                        {
                                AirPlaneUI.CB.cancelChipItem = 0;
                        }
                    }
                }
                break;
            }
        }
        // Sent even when no entry matched, as long as the list was not empty.
        Game.S2CQueueTimeFinish((QueueTimeType)ays.type); //队列结束通知

        Game.ShipFactory();//造船

    }

    /// <summary>
    /// 删除时间
    /// </summary>
    /// <param name="DeleTimeInfo"></param>
    private void DeleteTime(net_pb.PBQueueTimeInfo DeleTimeInfo)
    {
        // args.values[3] selects which building push to cancel; any value other than 1 or 2
        // cancels none.
        this.QueueTimeList.Remove(DeleTimeInfo);

        if (DeleTimeInfo.type == (int)QueueTimeType.BUILDING)
        {
            if (int.Parse(DeleTimeInfo.args.values[3]) == 1)
            {
                RemovePushData(LocalPushManager.PushMsgKey.BuildingFinish1);
            }
            if (int.Parse(DeleTimeInfo.args.values[3]) == 2)
            {
                RemovePushData(LocalPushManager.PushMsgKey.BuildingFinish2);
            }
        }

    }

    /// <summary>
    /// QueueTimeList 数据排序
    /// </summary>
    public void QueueTimeListSort()
    {
        if (QueueTimeList.Count > 0)
        {
            AllianceSummaryStatsSort SORT = new AllianceSummaryStatsSort();
            QueueTimeList.Sort(new Comparison<net_pb.PBQueueTimeInfo>(SORT.QueueTimeCompare));
        }
    }

    public float returnCountDowm()
    {
        return CountDown;
    }

    /// <summary>
    /// Sets the Start flag and restarts the elapsed-time counter that returnCountDowm reads.
    /// </summary>
    public void StartCountDown()
    {
        Start = true;
        CountDown = 0f;
    }

    public void Update()
    {
        CountDown += RealTime.deltaTime;


        // d_delta is reset to 1.0 rather than increased by it, so each tick comes at least one
        // second after the last.
        d_delta -= RealTime.deltaTime;

        if (d_delta <= 0)
        {
            d_delta = 1.0;

            QueueTimeCuuntDown();

        }

        SetQueueTimeInfo();
    }

    /// <summary>
    /// 建筑时间显示
    /// </summary>
    public void SetQueueTimeInfo()
    {
        if (QueueTimeList != null && QueueTimeList.Count > 0)
        {
            for (int i = 0; i < QueueTimeList.Count; i++)
            {
                // Each building entry with at most FreeTime seconds left is offered to
                // CheckIsExists. That method adds it to FinishQueueTimeList once and afterwards
                // only refreshes it.
                if (QueueTimeList[i].type == (int)QueueTimeType.BUILDING)
                {
                    QueueFreeTime();

                    float NeedTimes = QueueTimeList[i].endTime - (Game.GetServerTimeSeconds()/1000);
                    float Times = NeedTimes;
                    // After the loop, AllTime holds finalTime minus beginTime of the last building
                    // entry in list order.
                    AllTime = QueueTimeList[i].finalTime - QueueTimeList[i].beginTime;
                    if (Times <= FreeTime)
                    {
                        CheckIsExists(QueueTimeList[i]);
                    }

                    Times -= UnityEngine.Time.deltaTime;
                }
            }
        }
    }

    /// <summary>
    /// 建筑队列加速
    /// </summary>
    private void QueueFreeTime()
    {
        // Read from VIPMgr, so the threshold follows the current VIP level and expiry as
        // GetVIPLimit resolves them.
        FreeTime = Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);
    }

    /// <summary>
    /// 时间倒数
    /// </summary>
    private void QueueTimeCuuntDown()
    {
        for (int i = 0; i < QueueTimeList.Count; i++)
        {
            if (QueueTimeList[i] != null)
            {
                float NeedTimes = QueueTimeList[i].endTime - (Game.GetServerTimeSeconds()/1000);
             
                float Times = NeedTimes;

                // Entries at or past endTime are reported on every tick until the server deletes
                // them. Building entries with args send args.values[0] as the last argument; all
                // others send "0".
                if (Times <= 0)
                {
                    if (QueueTimeList[i].type == (int)QueueTimeType.BUILDING 
                        && QueueTimeList[i].args != null
                        )
                    {
                        GameSendMsg.C2SQueueTimeOver(QueueTimeList[i].type, QueueTimeList[i].index, System.DateTime.UtcNow.Ticks, QueueTimeList[i].args.values[0]);
                    }
                    else
                    {
                        GameSendMsg.C2SQueueTimeOver(QueueTimeList[i].type, QueueTimeList[i].index, System.DateTime.UtcNow.Ticks, "0");
                    }
                }
            }
        }
    }

    #region 本地推送

    void RemovePushData(LocalPushManager.PushMsgKey key)
    {
        // Does nothing when LocalPushManager.instance is null.
        if (LocalPushManager.instance != null)
        {
            LocalPushManager.instance.RemovePushMsg(key);
        }
    }

    void RemoveAllPushData()
    {
        RemovePushData(LocalPushManager.PushMsgKey.BuildingFinish1);
        RemovePushData(LocalPushManager.PushMsgKey.BuildingFinish2);
    }

    void CheckIfOpenLocalPush()
    {
        // When the Cue row 164 has Push equal to 0, both building pushes are removed; if the row
        // is absent, nothing changes.
        ExlRow row = ExlDataMgr.Cue.GetRowById(164);
        if (row != null)
        {
            int push = (int)row.GetRowField(ExlField_Cue.Push);
            if (push == 0)
            {
                LocalPushManager.instance.RemovePushMsg(LocalPushManager.PushMsgKey.BuildingFinish1);
                LocalPushManager.instance.RemovePushMsg(LocalPushManager.PushMsgKey.BuildingFinish2);
            }
        }
        
    }

    void CheckIfPush(net_pb.PBQueueTimeInfo info)
    {        
        bool isPush = false;
        // Only building entries with more than FreeTime seconds left get a push; all others are
        // skipped.
        if (info.type == (int)QueueTimeType.BUILDING)
        {
            QueueFreeTime();
            
            float NeedTimes = info.endTime - (Game.GetServerTimeSeconds() / 1000);
            isPush = NeedTimes > FreeTime;
        }

        if (isPush)
        {
            int pushType = 0;
            long time;
            // args.values[3] picks slot 1 or 2, and the push time is endTime minus FreeTime, times
            // 1000. Example: endTime 10000 and FreeTime 300 give 9,700,000.
            if (int.Parse(info.args.values[3]) == 1)
            {
                pushType = (int)LocalPushManager.PushMsgKey.BuildingFinish1;
                time = info.endTime;
                LocalPushManager.instance.AddPushMsg(pushType, (time - FreeTime) * 1000, true);
            }
            else if (int.Parse(info.args.values[3]) == 2)
            {
                pushType = (int)LocalPushManager.PushMsgKey.BuildingFinish2;
                time = info.endTime;
                LocalPushManager.instance.AddPushMsg(pushType, (time - FreeTime) * 1000, true);
            }
            else
            {
                return;
            }
        }
    }

    #endregion

    void CheckIsExists(net_pb.PBQueueTimeInfo info)
    {
        // A building entry within FreeTime is stored once per type and index. A repeat replaces
        // the stored object, and only the first insert raises OnFinishTimeUpdateEvt.
        if (info.type == (int)QueueTimeType.BUILDING)
        {
            QueueFreeTime();
            float NeedTimes = info.endTime - (Game.GetServerTimeSeconds()/1000);
            if (NeedTimes <= FreeTime)
            {
                bool isEixits = false;
                for (int i = 0; i < FinishQueueTimeList.Count; i++)
                {
                    if (FinishQueueTimeList[i].type == info.type && FinishQueueTimeList[i].index == info.index)
                    {
                        FinishQueueTimeList[i] = info;
                        isEixits = true;
                    }
                }

                if (isEixits == false)
                {
                    FinishQueueTimeList.Add(info);
                    Game.OnFinishTimeUpdateEvt();
                }
            }
        }
    }

}
