/*
 * Tracks a timed login-reward period from S2CContinueRewardInfo: the start time in seconds, the
 * last received id and an unlock flag. The methods turn the server clock into seconds elapsed
 * since the start and compare that, in hours, with times from the LoginReward table.
 */
using net_pb;
using UnityEngine;

public class LoginRewardMgr
{
    private int _FristRewardTime;

    private int _LastRewardDay;

    private bool _UnlockRewardBtn;


	public int FristRewardTime
	{
		get
		{
			return _FristRewardTime;
		}
		set
		{
			_FristRewardTime = value;
		}
	}

	public int LastRewardDay
	{
		get
		{
			return _LastRewardDay;
		}
		set
		{
			_LastRewardDay = value;
		}
	}

	public bool UnlockRewardBtn
	{
		get
		{
			return _UnlockRewardBtn;
		}
		set
		{
			_UnlockRewardBtn = value;
		}
	}

    /// <summary>
    /// 是否显示入口
    /// </summary>
    public bool GetIfShow()
    {
        if (!_UnlockRewardBtn)
            return false;

        if (ShoudGetRewardID() == -1)
            return false;

        return true;
    }

	public void InitRewardTime(S2CContinueRewardInfo info)
	{
		_FristRewardTime = info.beginTime;
		_LastRewardDay = info.receiveId;
		_UnlockRewardBtn = info.isUnlock;

        GameDebug.Log("第一次 : " + _FristRewardTime + " 最后一次 : " + _LastRewardDay + " 是否解锁：" + _UnlockRewardBtn, "MyDebug=");

        Game.S2CLoginReward();
	}

    /// <summary>
    /// 当前可领取的奖励ID
    /// </summary>
    public int ShoudGetRewardID()
    {
        //有领取记录
        if (_LastRewardDay != 0)
        {
            // The server value is divided by 1000 to match the seconds in _FristRewardTime, and
            // the elapsed seconds become fractional hours. For example, a start of 1000 and a
            // server value of 4,600,000 give 4600 − 1000 = 3600 seconds, which is 1.0 hour.
            int time = (int)(Game.GetServerTimeSeconds() / 1000);

            int hour = time - _FristRewardTime;

            float countDown = hour / 3600.0f;

            return ExlField_LoginReward.GetRewardIdByTime(countDown);
        }
        else //无领取记录说明是新手期
        {
            return 1;
        }
    }

    /// <summary>
    /// 距当前段时间结束还有多久
    /// </summary>
    public float GetCountDown()
    {
        if (_LastRewardDay != 0)
        {
            int idNow = ShoudGetRewardID();
            ExlRow exlnow = ExlDataMgr.LoginReward.GetRowById(idNow);
            
            if (exlnow != null)
            {
                int EndTime = (int)exlnow.GetRowField(ExlField_LoginReward.EndTime);

                int hour = (int)(Game.GetServerTimeSeconds() / 1000);

                // EndTime is in hours, so the result is the seconds left in the current period.
                // For example, EndTime 24 with 3600 seconds elapsed gives 86400 − 3600 = 82800; a
                // result of zero or less returns 0.
                float countDown = (EndTime * 3600f) - (hour - _FristRewardTime);

                if(countDown>0)
                    return countDown;
            }
        }
       
        return 0;
    }
    /// <summary>
    /// 距结束还有多久
    /// </summary>
    /// <returns></returns>
    public float GetOverCountDown()
    {
        if (_FristRewardTime == 0)
            return 0;

        int restartime = ExlField_LoginReward.GetRewardEndTime();

        int hour = (int)(Game.GetServerTimeSeconds() / 1000);

        float countDown = (restartime * 3600f) - (hour - _FristRewardTime);

        return countDown;
    }

    /// <summary>
    /// 获取当前时间段的倒计时结束时间 单位毫秒
    /// </summary>
    public long GetCountDownTimeByID(int id)
    {
        if (_LastRewardDay != 0)
        {
            ExlRow exlnow = ExlDataMgr.LoginReward.GetRowById(id);

            if (exlnow != null)
            {
                int targentime = (int)exlnow.GetRowField(ExlField_LoginReward.CollectionTime);

                // The start time plus CollectionTime hours gives the period's end in seconds,
                // which is returned multiplied by 1000 as milliseconds. For example, a start of
                // 1000 with CollectionTime 2 gives 8200 s, so 8,200,000.
                long time = (long)targentime * 3600 + _FristRewardTime;

                return time * 1000;
            }
        }
        return 0;
    }
}
