/*
 * List row for one rally or reinforcement, showing owner, target, troops filled over capacity and
 * a countdown. InitHallOfWarList fills the labels and starts the countdown. Update then ticks it
 * each frame, shows the effect in the last 900 seconds and stops at zero. Clicking the row opens
 * HallOfWarRally with the same march, type, remaining seconds and count list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class HallOfWarList : MonoBehaviour {
    public UILabel RallyOwnerLab;
    public UILabel TargetLab;
    public UILabel RallyCountLab;
    public UISlider TimeSlider;
    public UILabel TimeUntilLab;
    public UILabel TimeLab;
    public int MarchId;

    public GameObject Effect;
    public UILabel TimeUnitlMarchLabel;

    /// <summary>
    /// Countdown running flag; Init sets it and reaching zero clears it.
    /// </summary>
    bool bol=false;
    float TimeSecond;
    float AllTimeSecond;

    PBMarchInfo MarchInfos = new PBMarchInfo();
    List<PBIntKeyValue> mCount = new List<PBIntKeyValue>();

    int HallType;

    void Awake()
    {
        Effect.SetActive(false);
    }

    void OnEnable()
    {
        // Remaining time is targetTime minus curTime minus the queue offset, e.g. 1000 - 400 - 50
        // = 550. Before Init runs, this uses the empty default march.
        TimeSecond=MarchInfos.targetTime-MarchInfos.curTime-Game.QueTimeMgr.returnCountDowm();
    }

    void Start()
    {
    }
        
    void Update()
    {
        if(bol)
        {
            // Clearing the flag stops all label and slider updates until Init is called again.
            if(TimeSecond<=0)
            {
                bol=false;
                GameDebug.Log("时间到了网服务器同步消息","MyDebug=");
				
				return;
            }
            TimeLab.text=DateTimeExtend.ToSmartTimeFormatString((int)TimeSecond);
            // The effect appears once under 900 seconds, and nothing here turns it off again.
            if (TimeSecond < 900 && !Effect.activeSelf)
            {
                Effect.SetActive(true);
            }
            TimeSecond -= RealTime.deltaTime;
            // The fraction uses targetTime as the total, not the remaining time set at Init.
            TimeSlider.value=TimeSecond/AllTimeSecond;
        }
    }

    public void InitHallOfWarList(PBMarchInfo Info, int Type, List<PBIntKeyValue> marchCount)
    {
        HallType=Type;
        MarchInfos = Info;
        MarchId = Info.marchId;
        mCount = marchCount;
        RallyOwnerLab.text=ExlDataMgr.GetText(2804)+":("+Info.originAllianceTag+")"+Info.heroName;
        if(Info.targetAllianceId==0)
        {
            TargetLab.text=ExlDataMgr.GetText(2805) + ":" + Info.targetRoleName;
        }
        else
            TargetLab.text=ExlDataMgr.GetText(2805)+":("+Info.targetAllianceTag+")"+Info.targetRoleName;

		if(TimeUnitlMarchLabel != null)
		{
			TimeUnitlMarchLabel.text = ExlDataMgr.GetText(2813);
		}
        // Takes the count whose key equals this rally's id; the last match wins and 0 is used if
        // none match.
        int count=0;
        foreach (var item in marchCount)
        {
            if (Info.rallyId == item.key)
            {
                count = item.value;
            }
        }
        int troop = 0;
        foreach (var item in Info.troop)
        {
            troop += item.value;
        }

        // For type 0 the capacity is the rally capacity plus the leader's own troops, e.g. 5000 +
        // 1200 = 6200; other types show the target's reinforce capacity.
        RallyCountLab.text = GameCoinUtil.ToQianFenHaoString(count)+ "/" + GameCoinUtil.ToQianFenHaoString((Type == 0) ? (Info.rallyTroopCapacity + troop) : Info.targetReinforceTroopCapacity);
        
        AllTimeSecond = Info.targetTime;
        TimeSecond=MarchInfos.targetTime-MarchInfos.curTime-Game.QueTimeMgr.returnCountDowm();
        bol=true;
    }

    void OnClick()
    {
        ComponentBase cb = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/HallOfWar/HallOfWarRally");
        if (cb == null) { return; }

        HallOfWarRally HallOfWarrally=(HallOfWarRally)cb;
        HallOfWarrally.InitRallyInfo(MarchInfos,HallType,TimeSecond, mCount);
    }
}  
