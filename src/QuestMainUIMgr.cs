/*
 * Drives a quest window with four tabs (empire, daily, alliance and VIP), whose radio buttons are
 * held in Buttons and whose lists come from two managers: EmpireQuest serves the empire tab and
 * DailyQuest serves the other three by type. OnEnable resets to the empire tab and subscribes to
 * Game events, and OnDisable unsubscribes; each mission event recomputes the check markers from
 * Game.QuestMgr. State holds the tab last asked for and OldState the tab last actually shown.
 * Because of this, refused alliance or VIP clicks keep the old tab selected, and the tab can be
 * reopened when the join or VIP event arrives. SetEmpireDate picks the current empire quest row
 * and caches its arguments.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class QuestMainUIMgr : ComponentBase
{
    public GameObject EmpireCheck;
    public GameObject DailyCheck;
    public GameObject AllianceCheck;
    public GameObject VIPCheck;
    /// <summary>
    /// Tab buttons in the order empire, daily, alliance, VIP; the click handlers index all four, so
    /// the array needs at least four entries.
    /// </summary>
    public GameObject[] Buttons;
    public EmpireQuestListMgr EmpireQuest;
    public DailyQuestListMgr DailyQuest;
    /// <summary>
    /// QuestType and the three args are filled from the chosen row in SetEmpireDate and keep their
    /// earlier values when no quest qualifies.
    /// </summary>
    int QuestType;       //任务类型
    //属性
    string arg1;        //帝国任务重要参数1
    int arg2;         //帝国任务重要参数2
    int arg3;            //帝国任务重要参数3
    /// <summary>
    /// State takes 1 to 4 per tab, as set by the click handlers; OldState moves only when a tab is
    /// actually shown and stays put on a refused alliance or VIP click.
    /// </summary>
    int State;          //状态
    int OldState;        //先设前的状态
    void Awake()
    {
        //初始化标题栏
        GameObject CommonUITitleSmallPrefab = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true, true) as GameObject;
        CommonUITitleSmall titlesmall = NGUITools.AddChild(this.gameObject, CommonUITitleSmallPrefab).GetComponent<CommonUITitleSmall>();
        titlesmall.Init(ExlDataMgr.GetText(2300), ExlField_StrategyId.GetUIToStrategyId("QuestMainUI"), true);
        titlesmall.RenameCloseBtn();
    }
    //更新ScrollView
    void InitStart()
    {
        // The scroll view sits on the grid's parent; the click handlers call this last, after a
        // list has been rebuilt through InitByType.
        EmpireQuest.Grid.transform.parent.gameObject.GetComponent<UIScrollView>().RepositionLate();
    }
    /// <summary>
    /// Declared with new, so it hides ComponentBase's member of that name and does not call it;
    /// OnDisable below does the same.
    /// </summary>
    new void OnEnable()
    {
        // Every enable starts on the empire tab, with the same selection and ChangeRadioButton
        // calls as OnEmpireQuestBtnClick.
        Buttons[0].GetComponent<UIRadioButton>().Set(true);
        Buttons[1].GetComponent<UIRadioButton>().Set(false);
        Buttons[2].GetComponent<UIRadioButton>().Set(false);
        Buttons[3].GetComponent<UIRadioButton>().Set(false);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 123);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 122);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 121);
        EmpireQuest.gameObject.SetActive(true);
        DailyQuest.gameObject.SetActive(false);
        RefreshData();
        State = 1;
        OldState = 1;
        // Each handler added here is removed in OnDisable; a new subscription needs its matching
        // removal there, or the closed window keeps receiving Game events.
        Singleton<Game>.Instance.DailyMissionEvt += HandleDailyMissionEvt;
        Singleton<Game>.Instance.DailyMissionRespEvt += HandleDailyMissionRespEvt;
        Singleton<Game>.Instance.MainMissionRespEvt += HandleMainMissionRespEvt;
        Singleton<Game>.Instance.RefreshMissionEvt += HandleRefreshMissionEvt;
        Singleton<Game>.Instance.UpdateQuestProgressEvt += ReSetProgress;
        Singleton<Game>.Instance.AllianceJoinOrCreate += JoinAlliance;
        Singleton<Game>.Instance.VIPTime += InitVip;
        RefreshData();
        // Runs on every enable, so the cached empire quest arguments are recomputed each time the
        // window opens.
        SetEmpireDate();
    }
    new void OnDisable()
    {
        Singleton<Game>.Instance.MainMissionRespEvt -= HandleMainMissionRespEvt;
        Singleton<Game>.Instance.DailyMissionEvt -= HandleDailyMissionEvt;
        Singleton<Game>.Instance.DailyMissionRespEvt -= HandleDailyMissionRespEvt;
        Singleton<Game>.Instance.RefreshMissionEvt -= HandleRefreshMissionEvt;
        Singleton<Game>.Instance.UpdateQuestProgressEvt -= ReSetProgress;
        Singleton<Game>.Instance.AllianceJoinOrCreate -= JoinAlliance;
        Singleton<Game>.Instance.VIPTime -= InitVip;
    }
    /// <summary>
    /// 初始化帝国任务数据 
    /// </summary>
    void SetEmpireDate()
    {
        // 999999 acts as a sentinel: if no unfinished quest qualifies, sort keeps it and the
        // cached fields below are left unchanged.
        int sort = 999999;
        //获取最小的sort
        foreach (var item in Game.QuestMgr.EmpireQuestUnfinished)
        {
            if (!item.Count.Equals(0))
            {
                EmpireQuest temp = item[0];
                // Quests whose EmpireQuestType is neither 1020 nor 1026 qualify on Sort alone;
                // those two types go to the branch below, and any other quest whose Sort is not
                // below the current minimum is skipped.
                if ((int)ExlDataMgr.EmpireQuest.GetRowById(temp.id).GetRowField(ExlField_EmpireQuest.Sort) < sort && ((int)ExlDataMgr.EmpireQuest.GetRowById(temp.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) != 1020&&(int)ExlDataMgr.EmpireQuest.GetRowById(temp.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) != 1026))
                {
                    sort = (int)ExlDataMgr.EmpireQuest.GetRowById(temp.id).GetRowField(ExlField_EmpireQuest.Sort);
                }
                else if ((int)ExlDataMgr.EmpireQuest.GetRowById(temp.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == 1020 ||(int)ExlDataMgr.EmpireQuest.GetRowById(temp.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType) == 1026)
                {
                    if ((int)ExlDataMgr.EmpireQuest.GetRowById(temp.id).GetRowField(ExlField_EmpireQuest.Sort) < sort)
                    {
                        // Arg1 of these types is reduced modulo 21 into the range 1 to 21, with 0
                        // mapped to 21: Arg1 42 gives 0, then 21; Arg1 45 gives 3. The quest is
                        // taken only when that value is at least ExlField_PirateRnd.GetMinLevel().
                        int overrel = int.Parse(ExlDataMgr.EmpireQuest.GetRowById(temp.id).GetRowField(ExlField_EmpireQuest.Arg1).ToString()) % 21;
                        if (overrel == 0)
                        {
                            overrel = 21;
                        }

                        if (overrel >= ExlField_PirateRnd.GetMinLevel())
                        {
                            sort = (int)ExlDataMgr.EmpireQuest.GetRowById(temp.id).GetRowField(ExlField_EmpireQuest.Sort);
                        }
                    }
                }
            }
        }
        //获取对应的属性
        if (sort != 999999)
        {
            EmpireQuest tempquest = new EmpireQuest();
            // Maps the winning Sort back to a quest id by scanning every row; if several rows
            // share that Sort, the last one in table order sets the id.
            for (int i = 0; i < ExlDataMgr.EmpireQuest.GetRowCount(); i++)
            {
                if ((int)ExlDataMgr.EmpireQuest.GetRowByIndex(i).GetRowField(ExlField_EmpireQuest.Sort) == sort)
                {
                    tempquest.id = (int)ExlDataMgr.EmpireQuest.GetRowByIndex(i).GetRowField(ExlField_EmpireQuest.EmpireQuestID);
                }
            }
            tempquest.state = EmpireQuestState.Common;

            // Cached values come from the chosen row; QuestType holds its EmpireQuestType.
            ExlRow empi = ExlDataMgr.EmpireQuest.GetRowById(tempquest.id);
            arg1 = empi.GetRowField(ExlField_EmpireQuest.Arg1).ToString();
            arg2 = (int)empi.GetRowField(ExlField_EmpireQuest.Arg2);
            arg3 = (int)empi.GetRowField(ExlField_EmpireQuest.Arg3);
            string TargetIcon = (string)empi.GetRowField(ExlField_EmpireQuest.QuestIcon);
            QuestType = (int)empi.GetRowField(ExlField_EmpireQuest.EmpireQuestType);
        }
    }
    void ReSetProgress(int type)
    {
        // Any progress update, whatever its type argument, reruns the full selection.
        SetEmpireDate();
    }
    void JoinAlliance()
    {
        // State 3 here means an alliance click was refused for lack of an alliance; rerunning the
        // click now that one exists switches tabs. Example: from the daily tab, an alliance click
        // keeps button index 1 selected and opens the join tip; after joining, this call shows the
        // alliance list and sets OldState to 3.
        if (State == 3)
        {
            OnAllianceQuestBtnClick();
        }
    }
    void InitVip()
    {
        // Reopens the VIP tab only when VIP is now active and the last request was the VIP tab
        // (State 4).
        if (Game.VIPMgr.GetifActive())
        {
            if (State == 4)
            {
                OnVIPQuestBtnClick();
            }
        }
    }
    /// <summary>
    /// All four mission events ignore their payload and only refresh the check markers.
    /// </summary>
    void HandleRefreshMissionEvt(net_pb.S2CRefreshMission info)
    {
        RefreshData();
    }
    void HandleMainMissionRespEvt(net_pb.S2CMissionInfo info)
    {
        RefreshData();
    }
    void HandleDailyMissionRespEvt(net_pb.S2CDailyMissionInfo info)
    {

        RefreshData();

    }
    void HandleDailyMissionEvt(net_pb.S2CDailyMission info)
    {

        RefreshData();

    }

    void RefreshData()
    {
        ResetCheckSprite();
    }

    void ResetCheckSprite()
    {
        // The empire marker is on when any empire quest is in the finished list; the other three
        // come from ShouldSetTrue on their mission lists.
        if (Game.QuestMgr.EmpireQuestFinished.Count > 0)
        {
            EmpireCheck.SetActive(true);
        }
        else
        {
            EmpireCheck.SetActive(false);
        }
        if (ShouldSetTrue(Game.QuestMgr.dailyMissionList))
        {
            DailyCheck.SetActive(true);
        }
        else
        {
            DailyCheck.SetActive(false);
        }
        if (ShouldSetTrue(Game.QuestMgr.AllianceMissionList))
        {
            AllianceCheck.SetActive(true);
        }
        else
        {
            AllianceCheck.SetActive(false);
        }
        if (ShouldSetTrue(Game.QuestMgr.VIPMissionList))
        {
            VIPCheck.SetActive(true);
        }
        else
        {
            VIPCheck.SetActive(false);
        }
    }

    int countUnfinishedQuest(List<net_pb.S2CDailyMissionInfo> list)
    {
        // Counts entries whose state is 0; an empty list gives 0.
        int ans = 0;
        foreach (var info in list)
        {
            if (info.state == 0)
                ans++;
        }
        return ans;
    }

    bool ShouldSetTrue(List<net_pb.S2CDailyMissionInfo> list)
    {
        // Returns true at the first entry with state 2; an empty list gives false.
        foreach (var info in list)
        {
            if (info.state == 2)
                return true;
        }
        return false;
    }

    public void OnEmpireQuestBtnClick()
    {
        // Empire and daily tabs always open, so State and OldState move together here, unlike the
        // alliance and VIP handlers.
        State = 1;
        OldState = 1;
        Buttons[0].GetComponent<UIRadioButton>().Set(true);
        Buttons[1].GetComponent<UIRadioButton>().Set(false);
        Buttons[2].GetComponent<UIRadioButton>().Set(false);
        Buttons[3].GetComponent<UIRadioButton>().Set(false);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 123);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 122);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 121);
        EmpireQuest.gameObject.SetActive(true);
        DailyQuest.gameObject.SetActive(false);
    }
    public void OnDailyQuestBtnClick()
    {
        State = 2;
        OldState = 2;
        Buttons[0].GetComponent<UIRadioButton>().Set(false);
        Buttons[1].GetComponent<UIRadioButton>().Set(true);
        Buttons[2].GetComponent<UIRadioButton>().Set(false);
        Buttons[3].GetComponent<UIRadioButton>().Set(false);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], 124);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[1], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 122);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 121);
        EmpireQuest.gameObject.SetActive(false);
        DailyQuest.gameObject.SetActive(true);
        // DailyQuest is shared by three tabs, which pass 2 for daily, 4 for alliance and 3 for VIP
        // to InitByType.
        DailyQuest.InitByType(2);
        InitStart();
    }
    public void OnAllianceQuestBtnClick()
    {
        // First reselects the button of the tab last shown (index OldState - 1), so if the
        // alliance tab is refused below, the visible selection stays on the previous tab.
        for (int i = 0; i < Buttons.Length; i++)
        {
            if (i == OldState - 1)
            {
                Buttons[i].GetComponent<UIRadioButton>().Set(true);
                Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[i], 120);
            }
            else
            {
                Buttons[i].GetComponent<UIRadioButton>().Set(false);
                Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[i], 120);
            }
        }
        // State records the request even when refused, which lets JoinAlliance reopen the tab
        // later.
        State = 3;
        if (Game.AlliancesMgr.AllianceState)
        {
            OldState = 3;
            Buttons[0].GetComponent<UIRadioButton>().Set(false);
            Buttons[1].GetComponent<UIRadioButton>().Set(false);
            Buttons[2].GetComponent<UIRadioButton>().Set(true);
            Buttons[3].GetComponent<UIRadioButton>().Set(false);
            Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], 124);
            Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 123);
            Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[2], 120);
            Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 121);
            EmpireQuest.gameObject.SetActive(false);
            DailyQuest.gameObject.SetActive(true);
            DailyQuest.InitByType(4);
        }
        else if (!Game.AlliancesMgr.AllianceState)
        {
            //请求加入联盟UI
            GameObject allianceJoinPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinTipUI", false, true, true) as GameObject;
            var AllianceJoinTip = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, allianceJoinPrefab);
        }

        InitStart();
    }
    public void OnVIPQuestBtnClick()
    {
        for (int i = 0; i < Buttons.Length; i++)
        {
            if (i == OldState - 1)
            {
                Buttons[i].GetComponent<UIRadioButton>().Set(true);
                Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[i], 120);
            }
            else
            {
                Buttons[i].GetComponent<UIRadioButton>().Set(false);
                Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[i], 120);
            }
        }
        // State 4 is recorded even if VIP is inactive, so InitVip can reopen this tab once the
        // VIPTime event finds VIP active.
        State = 4;
        if (Game.VIPMgr.GetifActive())
        {
            OldState = 4;
            Buttons[0].GetComponent<UIRadioButton>().Set(false);
            Buttons[1].GetComponent<UIRadioButton>().Set(false);
            Buttons[2].GetComponent<UIRadioButton>().Set(false);
            Buttons[3].GetComponent<UIRadioButton>().Set(true);
            Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], 124);
            Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 123);
            Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 122);
            Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[3], 120);
            EmpireQuest.gameObject.SetActive(false);
            DailyQuest.gameObject.SetActive(true);
            DailyQuest.InitByType(3);
        }
        else
        {
            // When VIP is inactive, the VIPQuests window opens and OldState keeps the earlier tab.
            WorldUIMain.Instance.OpenUIWindowBase("Prefabs/VIP/VIPQuests", 0);
        }
        InitStart();
    }
}
