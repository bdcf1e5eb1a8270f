/*
 * Keeps the wounded troops received from the server, sorted by rank and then by type, highest
 * first, together with a heal selection in TroopToHeal and a heal countdown. Init replaces the
 * troop data and clears the selection. Update must be called each frame to run the countdown,
 * which sends an end message once it runs out. Listeners registered through OnTroopHealChangeEvt
 * are invoked by MonitorTroopHealChange.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class HospitalMgr
{
    List<S2CTroopInfo> _WoundTroopInfo = new List<S2CTroopInfo>();
    public List<S2CTroopInfo> WoundTroopInfo
    {
        set { _WoundTroopInfo = value; }
        get { return _WoundTroopInfo; }
    }

    public List<C2SCureTroop> TroopToHeal = new List<C2SCureTroop>();
    public HospitalMgr()
    {
        
    }

    public int WoundNum = 0;//伤兵数量

    private float CutDownTime = 0;//治疗倒计时

    /// <summary>
    /// 士兵治疗数改变事件
    /// </summary>
    public delegate void OnTroopHealChangeDelegate();
    /// <summary>
    /// Backing delegate for the event; add and remove lock on this instance.
    /// </summary>
    private event OnTroopHealChangeDelegate ex;
    public event OnTroopHealChangeDelegate OnTroopHealChangeEvt
    {
        add
        {
            lock (this)
            {
                ex += value;
            }
        }
        remove
        {
            lock (this)
            {
                ex -= value;
            }
        }
    }

    public void MonitorTroopHealChange()
    {
        if (ex != null)
        {
            ex();
        }
    }
   

    /// <summary>
    /// Returns the summed counts of the heal selection, or WoundNum when nothing is selected.
    /// Selections of 30 and 20 give 50.
    /// </summary>
    public int GetAllWound()
    {
        if(TroopToHeal == null || TroopToHeal.Count == 0)
        {
            return WoundNum;
        }

        int ts = 0;
        for (int i = 0; i < TroopToHeal.Count; i++)
        {
            ts += TroopToHeal[i].count;
        }

        return ts;
    }

    /// <summary>
    /// 0 clears the timer. Otherwise the value is treated as an end time and the server time
    /// divided by 1000 is subtracted, so 10,500 against a server value of 10,000,000 leaves 500.
    /// </summary>
    public void SetCutDownTime(int countdown)
    {
        LocalPushManager.instance.SetHospitalExpire(countdown);
        if (countdown == 0)
        {
            CutDownTime = 0;
        }
        else
        {
            CutDownTime = countdown - Game.GetServerTimeSeconds()/1000;
        }
    }

    /// <summary>
    /// If the computed remaining time is already negative, the end message is sent on the next
    /// call. After sending, the timer is 0 and stays idle until set again.
    /// </summary>
    public void Update()
    {
        if (CutDownTime > 0)
        {
            CutDownTime -= RealTime.deltaTime;
        }
        if (CutDownTime < 0)
        { 
            GameSendMsg.C2SWoundCutDownTimeEnd();
            CutDownTime = 0;
        }
    }

    public float GetCountDown()
    {
        return CutDownTime;
    }

    public void Init(S2CTroop Info)
    {
        _WoundTroopInfo.Clear();
        _WoundTroopInfo.AddRange(Info.troops);
        _WoundTroopInfo.Sort(TroopCamparator);
        // Clearing the selection makes GetAllWound fall back to the new total until something is
        // selected again.
        TroopToHeal.Clear();
        WoundNum = GetNum();
        Game.MonitorS2CWound();
    }

    int GetNum()
    {
        int Count = 0;
        for (int i = 0; i < _WoundTroopInfo.Count; i++)
        {
            Count += _WoundTroopInfo[i].count;
        }
        return Count;
    }

    /// <summary>
    /// Returns the count of the first entry with that id, or 0 when there is none.
    /// </summary>
    public int GetCountByShipId(int id)
    {
        for (int i = 0; i < _WoundTroopInfo.Count; i++)
        {
            if (_WoundTroopInfo[i].id == id)
            {
                return _WoundTroopInfo[i].count;
            }
        }
        return 0;
    }

    /// <summary>
    /// Higher rank sorts first, then higher type; rank 5 sorts before rank 3. A pair with a missing
    /// table row compares as equal.
    /// </summary>
    public static int TroopCamparator(S2CTroopInfo troop1,S2CTroopInfo troop2)
    {
        ExlData Exl = ExlDataMgr.Troop;
        ExlRow info1 = Exl.GetRowById(troop1.id);
        ExlRow info2 = Exl.GetRowById(troop2.id);
        if(info1 == null || info2 == null)
        {
            return 0;
        }
        int t1level = (int)info1.GetRowField(ExlField_Troop.TroopRank);
        int t2level = (int)info2.GetRowField(ExlField_Troop.TroopRank);
        int t1Type = (int)info1.GetRowField(ExlField_Troop.TroopType);
        int t2Type = (int)info2.GetRowField(ExlField_Troop.TroopType);

        if(t1level > t2level)
        {
            return -1;
        }
        else if(t1level < t2level)
        {
            return 1;
        }
        else
        {
            if (t1Type > t2Type)
            {
                return -1;
            }
            else if (t1Type < t2Type)
            {
                return 1;
            }
        }

        return 0;
    }
}
