/*
 * Tracks VIP state by comparing the role's vip_expire_time with the server time divided by 1000.
 * VIPTime starts a countdown to expiry, and Update asks the server to recompute the VIP level once
 * it runs out. GetVIPLimit looks up limits for the active level, or for level 0 when VIP has
 * expired.
 */
using net_pb;

public class VIPMgr
{
    public double CountDown;//倒计时

    public VIPMgr()
    {
    }

    public void Update()
    {
        if (CountDown > 0)
        {
            CountDown -= RealTime.deltaTime;
        }

        // Fires only after the value drops below zero, then resets to 0 so the request goes out
        // once; an exact 0 sends nothing.
        if (CountDown < 0)
        {
            //如果倒计时结束 则请求GM 计算当前VIP等级 
            GameSendMsg.C2SVIPTimeEnd();
            this.CountDown = 0;
        }
    }

    /// <summary>
    /// 根据等级和类型判断次数
    /// </summary>
    /// <param name="type"></param>
    public int GetVIPLimit(VIPEnum type)
    {
        int Param;
        bool IsVIP;
        long TimeCD = Singleton<Game>.Instance.ClientRoleInfo.vip_expire_time - Game.GetServerTimeSeconds() /1000;
        if (TimeCD <= 0)
        {
            IsVIP = false;
        }
        else
        {
            IsVIP = true;
        }
        // An expired or never-active VIP uses the level 0 row of the limit table.
        if (IsVIP)
        {
            Param = ExlField_VIPLimit.GetVIPLimit(Singleton<Game>.Instance.ClientRoleInfo.vip_level, type);//获得参数
        }
        else
        {
            Param = ExlField_VIPLimit.GetVIPLimit(0, type);//获得参数
        }
        return Param;

    }

    /// <summary>
    /// 判断VIP是否激活
    /// </summary>
    /// <returns></returns>
    public bool GetifActive()
    {
        bool flag;
        long TimeCD = Singleton<Game>.Instance.ClientRoleInfo.vip_expire_time - Game.GetServerTimeSeconds() /1000;
        if (TimeCD <= 0)
        {
            flag = false;
        }
        else
        {
            flag = true;
        }
        return flag;
    }


    /// <summary>
    /// VIP的倒计时
    /// </summary>
    public void VIPTime()
    {
        this.CountDown = Singleton<Game>.Instance.ClientRoleInfo.vip_expire_time - Game.GetServerTimeSeconds() /1000;

        // Clamped so an already expired VIP does not trigger a request from Update.
        if (CountDown < 0)
        {
            CountDown = 0;
        }
    }
}
