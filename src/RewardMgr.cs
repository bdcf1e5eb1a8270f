/*
 * Keeps online-reward state fed by server messages: a countdown, whether the reward can be
 * collected, and the latest reward list, forwarding each message to Game after updating. Update
 * ticks CountDown down by RealTime.deltaTime and sends C2SOnlineRewardEnd once when it reaches
 * zero while nothing is collectable; isSend blocks repeats until OnlineRewardInfo clears it.
 */
using System.Collections.Generic;
using net_pb;

public class RewardMgr
{
    public int IsMoreGet = 0;
    private List<PBReward> _RewardInfo = new List<PBReward>();
    public float CountDown = 0;
    public bool CanGetReward = false;
    public bool isStop = false;
    bool isSend = false;
    public List<PBReward> RewardInfo
    {
        get { return _RewardInfo; }
        set { _RewardInfo = value; }
    }
    
    public void Update()
    {
        if (CountDown <= 0 && !CanGetReward && !isSend)
        {
            isSend = true;
            GameSendMsg.C2SOnlineRewardEnd();
            CountDown = 0;
        }
        else if (CountDown > 0)
        {
            // Example: 0.5 left and a 0.6 s frame give -0.1, which sends the end message and
            // clamps the countdown to 0.
            CountDown -= RealTime.deltaTime;
            if (CountDown <= 0 && !CanGetReward && !isSend)
            {
                isSend = true;
                GameSendMsg.C2SOnlineRewardEnd();
                CountDown = 0;
            }
        }
    }
    public void InitReward(S2COnlineRewardInfo info)
    {
        OnlineRewardInfo(info);
    }
    public void OnlineRewardInfo(S2COnlineRewardInfo info)
    {
        if (info.can_deliver)
        {
            isSend = false;
            CanGetReward = info.can_deliver;
            CountDown = 0;
            // Replaces the list instead of appending to it.
            _RewardInfo.Clear();
            _RewardInfo.AddRange(info.rewards.reward);
        }
        else
        {
            CanGetReward = false;
            CountDown = info.lef_time;
            isSend = false;
        }
        Game.S2COnlineRewardInfo(info);
    }
    public void OnlineRewardDeliverResp(PBRewardList info)
    {
        _RewardInfo.Clear();
        _RewardInfo.AddRange(info.reward);
        Game.S2COnlineRewardDeliverResp(info);
    }
}
