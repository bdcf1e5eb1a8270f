/*
 * Estimates server time as the last reported server milliseconds, plus half the measured round
 * trip, plus local time accumulated since then. GetServerTime sends the current UTC ticks,
 * GetServerTimeHandle takes the reply and restarts the accumulation, and UpdateLocalTime has to be
 * called repeatedly for the estimate to advance between replies.
 */
using UnityEngine;
using System;
using System.Collections;

public class SynchronousServerInfor
{
    private long _NetWorkTicks = 0;
    private ArrayList _ArrayDelta = new ArrayList(5);

    private long _UpdateLocalTime = 0;
    private long _UpdateServerTicks = 0;
    private long _ServerTicks = 0;

    public SynchronousServerInfor()
    {
        ClearGame();
    }

    public DateTime GetGameServerTime()
    {
        long ticks = GetServerTimeTicks();
        return new DateTime(ticks);
    }

    /// <summary>
    /// With msg.key taken as the ticks sent out, half of now minus key estimates the one-way delay;
    /// e.g. a 2,000,000-tick (200 ms) round trip adds 100 ms.
    /// </summary>
    public void GetServerTimeHandle(net_pb.PBLongKeyValue msg)
    {
        ClearGame();
        SetServerTimeMills(msg.value);
        _NetWorkTicks = (System.DateTime.UtcNow.Ticks - msg.key) / 2;
    }

    /// <summary>
    /// _NetWorkTicks is not reset here; it keeps the last delay until the next reply.
    /// </summary>
    public void ClearGame()
    {
        _UpdateLocalTime = 0;
        _ServerTicks = 0;
        _ArrayDelta.Clear();
    }

    public void SetServerTimeMills(long time)
    {
        _ServerTicks = time * System.TimeSpan.TicksPerMillisecond;
    }

    public long GetServerMilliseconds()
    {
        return GetServerTimeTicks() / System.TimeSpan.TicksPerMillisecond;
    }

    public void UpdateLocalTime(float deltaTime)
    {
        // Accumulates in ticks, so 16.7 ms adds 167,000 ticks and the fraction is kept.
        _UpdateLocalTime += (long)((double)deltaTime * System.TimeSpan.TicksPerSecond);
    }

    public long GetServerTimeTicks()
    {
        return _ServerTicks + _NetWorkTicks + _UpdateLocalTime;
    }

    public void GetServerTime()
    {
        GameSendMsg.GetServerTime(System.DateTime.UtcNow.Ticks);
    }

    public void GetActivityServerTime()
    {
        GameSendMsg.GetActivityServerTime(System.DateTime.UtcNow.Ticks);
    }
}
