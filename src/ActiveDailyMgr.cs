/*
 * Keeps the daily activity state sent by the server: per-task scores, reward box states and a
 * countdown to the next daily reset. InitActiveDaily replaces both lists and restarts the
 * countdown, while ChangeScoreList and AddActiveDailyBox apply single updates, re-sort and notify
 * Game. Update runs the countdown down and sends one refresh request when it reaches zero. The
 * isSend flag blocks further requests until the next InitActiveDaily.
 */
using System;
using System.Collections.Generic;
public class ActiveDailyMgr
{
    public ActiveDailyMgr() { }

    /// <summary>
    /// Seconds left until the daily refresh; Update lowers it by frame time.
    /// </summary>
    private float _CountDowm = 0f;
    public float CountDown
    {
        get { return _CountDowm; }
        set { _CountDowm = value; }
    }
    //每日活跃度达成得分情况列表
    private List<net_pb.PBIntKeyValue> _ScoreList = new List<net_pb.PBIntKeyValue>();
    public List<net_pb.PBIntKeyValue> ScoreList
    {
        get { return _ScoreList; }
        set { _ScoreList = value; }
    }
    private List<net_pb.PBIntKeyValue> _BoxList = new List<net_pb.PBIntKeyValue>();
    public List<net_pb.PBIntKeyValue> BoxList
    {
        get { return _BoxList; }
        set { _BoxList = value; }
    }

    /// <summary>
    /// Starts true so that no refresh request is sent before the first InitActiveDaily.
    /// </summary>
    private bool isSend = true;
    public void InitActiveDaily(net_pb.S2CAnimateInfo info)
    {
        GameDebug.Log("收到所有的活跃度任务初始化列表", "MyDebug=");
        isSend = false;
        // Seconds remaining until one day after beginTime, with the server time divided by 1000
        // first. For example, beginTime 1000 and a server value of 1,030,000 give 86400 - 1030 +
        // 1000 = 86370.
        _CountDowm = 60L * 60 * 24 - Game.GetServerTimeSeconds() / 1000L + info.beginTime;
        InitActiveDailyBoxes(info.receive);
        InitActiveDailyScoreList(info.idAndScore);
        Game.S2CActiveDailyScore();
    }
    private void InitActiveDailyBoxes(List<net_pb.PBIntKeyValue> info)
    {
        if (_BoxList.Count != 0)
        {
            _BoxList.Clear();
        }
        _BoxList.AddRange(info);
        _BoxList.Sort(Order);
    }
    private void InitActiveDailyScoreList(List<net_pb.PBIntKeyValue> info)
    {
        if (_ScoreList.Count != 0)
        {
            _ScoreList.Clear();

        }
        _ScoreList.AddRange(info);
        _ScoreList.Sort(OrderScore);
    }
    public void AddActiveDailyBox(int id)
    {
        GameDebug.Log("收到活跃度任务的奖励id: " + id, "MyDebug=");
        ExlRow reward_line = ExlDataMgr.PointsCorrespondingReward.GetRowById(id);
        if (reward_line != null)
        {
            List<net_pb.PBReward> listitems = new List<net_pb.PBReward>();
            string itemIdstr = reward_line.GetRowField(ExlField_PointsCorrespondingReward.Arg1_1).ToString();
            string itemCountstr = reward_line.GetRowField(ExlField_PointsCorrespondingReward.Arg1_2).ToString();
            // Arg1_1 and Arg1_2 are pipe-separated lists paired by index: ids 101|102 with counts
            // 5|3 give two rewards of type 7, (101, 5) and (102, 3). Ids without a matching count
            // are skipped.
            string[] itemIds = itemIdstr.Split('|');
            string[] itemCounts = itemCountstr.Split('|');
            for (int i = 0; i < itemIds.Length; i++)
            {
                if (i < itemCounts.Length)
                {
                    net_pb.PBReward itemtemp = new net_pb.PBReward();
                    itemtemp.type = 7;
                    itemtemp.arg1 = int.Parse(itemIds[i]);
                    itemtemp.arg2 = int.Parse(itemCounts[i]);
                    listitems.Add(itemtemp);
                }
            }
            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(listitems);

        }
        // The box is recorded with value 1 whether or not a reward row was found; value 1 is the
        // state that IfCanGetReward skips.
        net_pb.PBIntKeyValue pb = new net_pb.PBIntKeyValue();
        pb.key = id;
        pb.value = 1;
        // An existing entry for the id is replaced rather than duplicated; either way, the list is
        // re-sorted by key and Game is notified once.
        for (int i = 0; i < _BoxList.Count; i++)
        {
            if (_BoxList[i].key == id)
            {
                _BoxList.Remove(_BoxList[i]);
                _BoxList.Add(pb);
                _BoxList.Sort(Order);
                Game.S2CActiveDailyBox();
                return;
            }
        }
        _BoxList.Add(pb);
        _BoxList.Sort(Order);
        Game.S2CActiveDailyBox();
    }
    /// <summary>
    /// Ascending key order, used for the box list.
    /// </summary>
    public static int Order(net_pb.PBIntKeyValue a, net_pb.PBIntKeyValue b)
    {
        if (a.key > b.key)
        {
            return 1;
        }
        else if (b.key > a.key)
        {
            return -1;
        }
        return 0;
    }
    /// <summary>
    /// Orders score entries by progress, which is value divided by GetPoints times Arg3. Unfinished
    /// tasks come first, with higher progress earlier; tasks at exactly 1 come last; equal progress
    /// falls back to ascending key. For example, progress 0.8 comes before 0.5, and both come
    /// before 1. Pairs with a missing table row compare as equal.
    /// </summary>
    public static int OrderScore(net_pb.PBIntKeyValue a, net_pb.PBIntKeyValue b)
    {
        ExlRow line_a = ExlDataMgr.BehaviorAndScore.GetRowById(a.key);
        ExlRow line_b = ExlDataMgr.BehaviorAndScore.GetRowById(b.key);
        if (line_a == null || line_b == null)
        {
            return 0;
        }
        int maxscore_a = (int)line_a.GetRowField(ExlField_BehaviorAndScore.GetPoints) * (int)line_a.GetRowField(ExlField_BehaviorAndScore.Arg3);
        int maxscore_b = (int)line_b.GetRowField(ExlField_BehaviorAndScore.GetPoints) * (int)line_b.GetRowField(ExlField_BehaviorAndScore.Arg3);
        float bili_a = (float)a.value / (float)maxscore_a;
        float bili_b = (float)b.value / (float)maxscore_b;
        if (bili_a != bili_b)
        {
            if (bili_a == 1)
            {
                return 1;
            }
            else if (bili_b == 1)
            {
                return -1;
            }
            else if (bili_a > bili_b)
            {
                return -1;
            }
            else if (bili_b > bili_a)
            {
                return 1;
            }
        }
        if (a.key > b.key)
        {
            return 1;
        }
        else if (b.key > a.key)
        {
            return -1;
        }
        return 0;
    }
    public void ChangeScoreList(net_pb.PBIntKeyValue info)
    {
        GameDebug.Log("收到活跃度任务的id: " + info.key + " : " + info.value, "MyDebug=");
        // Replaces the entry with the same key or appends a new one, then re-sorts by progress and
        // notifies Game.
        for (int i = 0; i < _ScoreList.Count; i++)
        {
            if (_ScoreList[i].key == info.key)
            {
                _ScoreList.Remove(_ScoreList[i]);
                _ScoreList.Add(info);
                _ScoreList.Sort(OrderScore);
                Game.S2CActiveDailyScore();
                return;
            }
        }
        _ScoreList.Add(info);
        _ScoreList.Sort(OrderScore);
        Game.S2CActiveDailyScore();
    }
    //是否能够点击自己的按钮
    public bool IfCanGetReward()
    {
        int score = GetAllScore();
        // True when any box not at value 1 has a Target_1 at or below the summed score; boxes with
        // no table row never count.
        for (int i = 0; i < _BoxList.Count; i++)
        {
            if (_BoxList[i].value != 1)
            {
                ExlRow reward_line = ExlDataMgr.PointsCorrespondingReward.GetRowById(_BoxList[i].key);
                if (reward_line != null)
                {
                    if (score >= (int)reward_line.GetRowField(ExlField_PointsCorrespondingReward.Target_1))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    public int GetAllScore()
    {
        int score = 0;
        for (int i = 0; i < _ScoreList.Count; i++)
        {
            score += _ScoreList[i].value;
        }
        return score;
    }
    /// <summary>
    /// 发送每日刷新的请求
    /// </summary>
    public void Update()
    {
        // The request is sent only once per countdown: isSend stays true until InitActiveDaily
        // clears it, and meanwhile the countdown is held at 0.
        if (_CountDowm <= 0 && (!isSend))
        {
            _CountDowm = 0;
            GameSendMsg.C2SActiveDaily();
            isSend = true;
        }
        else if (_CountDowm > 0)
        {
            _CountDowm -= RealTime.deltaTime;
        }
    }
}
