/*
 * Runs a per-minute check of the Event table against the server clock and pushes event notices at
 * fixed minutes around each event's start and end hours. InitActivityMgr subscribes
 * SetCountDownTime to Game's ServerTimes and sets the first countdown to the seconds left in the
 * current minute. Update counts it down and, when the recount lands at second 0 or 1, calls
 * showActivityMessage. The remaining methods pass event messages straight on to Game.
 */
using System;
using net_pb;
public class ActivityMgr
{
    /// <summary>
    /// Seconds until the next minute boundary of the server clock.
    /// </summary>
    private double CountDown = 0;

    public void InitActivityMgr()
    {
        Singleton<Game>.Instance.ServerTimes += SetCountDownTime;
        SetCountDownTime(0);
    }

    public void Reset()
    {
        // Subscribes SetCountDownTime again without recomputing the countdown.
        Singleton<Game>.Instance.ServerTimes += SetCountDownTime;
    }

    private void SetCountDownTime(long times)
    {
        // The times argument is not used; the countdown is recomputed from the server clock's
        // current second.
        CountDown = 60 - GetTime(3);
    }

    public void Update()
    {
        CountDown -= RealTime.deltaTime;
        if (CountDown <= 0)
        {
            CountDown = 60 - GetTime(3);
            // After a recount, 60 or 59 means the clock is at second 0 or 1, so the notices still
            // run in that minute when the recount happens one second after the boundary.
            if (CountDown == 60 || CountDown == 59)
            {
                showActivityMessage();
            }
        }
    }

    private void showActivityMessage()
    {
        Game.OnActivityRefresh();
        // GameConfig row 39 supplies two times that are divided by 60 below, giving the minutes of
        // lead before the start and before the end.
        int beforeTime = int.Parse(ExlField_GameConfig.GetArg1(39).ToString());
        int afterTime = int.Parse(ExlField_GameConfig.GetArg2(39).ToString());
        int currentHour = GetTime(1);
        int currentMin = GetTime(2);
        for (int i = 0; i <= ExlDataMgr.Event.GetRowCount(); i++)
        {
            var line = ExlDataMgr.Event.GetRowByIndex(i);
            if (line != null)
            {
                int _object = (int)line.GetRowField(ExlField_Event.Object);
                int eventType = (int)line.GetRowField(ExlField_Event.EventType);
                var infoLine = ExlField_EventInfo.GetEventInfoLine(_object, eventType);
                string name = string.Empty;
                if (infoLine != null)
                {
                    name = ExlDataMgr.GetTranslation(infoLine.GetRowField(ExlField_EventInfo.Name).ToString());
                }

                // StartHour and OverHour are compared with GetTime(1), the hour counted from the
                // start of the week, so an event is active from startHour up to but not including
                // overHour.
                int startHour = (int)line.GetRowField(ExlField_Event.StartHour);
                int overHour = (int)line.GetRowField(ExlField_Event.OverHour);
                // With beforeTime 600 the lead is 10 minutes, so notice 1003 is pushed at minute
                // 50 of the hour before startHour.
                if (currentMin == 60 - beforeTime / 60 && currentHour == startHour - 1)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(1003, false, name);
                }

                //进行中;
                if (currentHour >= startHour && currentHour < overHour)
                {
                    // ActivityEnter hides the event for the first beforeTime / 60 minutes of its
                    // start hour, so its entry is refreshed when that delay ends.
                    if (currentMin == beforeTime / 60 && currentHour == startHour)
                    {
                        Game.UpdateActivityOK();
                    }

                    if (currentMin == 0 && currentHour == startHour)
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage(1002, false, name);
                    }

                    // With afterTime 300, notice 1007 goes out at minute 55 of the last active
                    // hour.
                    if (currentMin == 60 - afterTime / 60 && currentHour == overHour - 1)
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage(1007, false, name);
                    }
                }
                else if (currentHour == overHour && currentMin == 0)
                {
                    // At minute 0 of overHour the event has ended, and notice 1005 is pushed.
                    Singleton<MessageTotalMgr>.Instance.PushMessage(1005, false, name);
                }
            }
        }
    }

    /// <summary>
    /// 参数返回类型： 时间（0）、小时（1）、分钟（2）、秒（3）
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetTime(int type = 0)
    {
        // Hour, minute and second are parsed from the formatted server time string rather than
        // computed.
        string time = Game.FormatTime(Game.GetServerTimeSeconds(), "yy/MM/dd HH:mm:ss");
        string[] time1 = time.Split('/');
        string[] time2 = time1[2].Split(' ');
        string[] time_2 = time2[1].Split(':');

        int weekNum = Game.FormatTimeWeek(Game.GetServerTimeSeconds());
        // A week number of 0 is mapped to 7 so that it counts as the last day of the week.
        if (weekNum == 0)
        {
            weekNum = 7;
        }

        int _hour = int.Parse(time_2[0]);
        int _min = int.Parse(time_2[1]);
        int _Sec = int.Parse(time_2[2]);
        if (type == 0)
        {
            // For week number 2 at 14:05:30, type 0 gives 86400 + 50400 + 300 + 30 = 137130 and
            // type 1 gives 24 + 14 = 38.
            return ((weekNum - 1) * 24 * 60 * 60 + _hour * 3600 + _min * 60 + _Sec);
        }
        else if (type == 1)
        {
            return ((weekNum - 1) * 24 + _hour);
        }
        else if (type == 2)
        {
            return (_min);
        }
        else if (type == 3)
        {
            return (_Sec);
        }
        // Any other type returns 0.
        return 0;
    }

    public void EventInfo(S2CEventInfo info)
    {
        // This and the handlers below only forward the server messages to Game.
        Game.S2CEventInfo(info);
    }

    public void EventMemberPoint(PBLongIntMap info)
    {
        Game.S2CEventMemberPoint(info);
    }

    public void EventRecord(S2CEventRecords info)
    {
        Game.S2CEventRecord(info);
    }

    public void S2CEventRank(S2CEventRanking info)
    {
        Game.S2CEventRank(info);
    }

    public void S2CEventRewards(S2CEventRewards info)
    {
        Game.S2CEventRewards(info);
    }
}
