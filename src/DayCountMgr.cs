/*
 * Keeps a map from daily counter id to its count, filled in bulk by DayCountDictionary and changed
 * one entry at a time by DayCountUpdate; counter id 4 also seeds Game.PopupControlMgr.
 */
using System.Collections.Generic;
using net_pb;

/// <summary>
/// 每日计数
/// </summary>
public class DayCountMgr
{
    
    public DayCountMgr() { }
    private Dictionary<int, int> _DayCount = new Dictionary<int, int>();
    public Dictionary<int, int> DayCount
    {
        get { return _DayCount; }
        set { _DayCount = value; }
    }
    /// <summary>
    /// 每日计数初始化
    /// </summary>
    /// <param name="DCount"></param>
    public void DayCountDictionary(List<PBCount> DCount)
    {
        if (DayCount != null)
        {
            DayCount.Clear();
        }
        foreach (PBCount Count in DCount)
        {
            // Dictionary.Add throws if the list repeats an id.
            DayCount.Add(Count.id, Count.count);
            #region 大喇叭剩余次数
            if (Count.id == 4)//大喇叭剩余次数
            {
                Game.PopupControlMgr.InitWork(Count.count);
            }
            #endregion
        }
    }
    /// <summary>
    /// 每日计数更新
    /// </summary>
    /// <param name="DayCountOne"></param>
    public void DayCountUpdate(PBCount DayCountOne)
    {
        // Remove then Add acts as insert-or-replace; removing an id that is absent does nothing.
        DayCount.Remove(DayCountOne.id);
        DayCount.Add(DayCountOne.id, DayCountOne.count);
    }
}
