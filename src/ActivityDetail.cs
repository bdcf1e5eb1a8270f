/*
 * Drives an event detail panel with two tabs: a detail tab showing how points are earned, rank
 * rewards, a countdown, the player's or alliance's points and three target rewards, and a ranking
 * tab listing rankers sent by the server. Init is the entry point; it reads the event's config
 * rows, uses FindExlrow to pick the EventData row matching the current game day and power, and
 * then either fills the detail tab or shows the power requirement. Server replies arrive through
 * Game events subscribed in OnEnable: EventInfo sets the points, S2CEventRewards sets the targets
 * and the slider from those points, S2CEventRank fills the ranking, and EventRecord opens the
 * history window. A shared state number (1 after Init, 2 power requirement not met, 3 details
 * shown, 4 empty ranking reply) decides what both tab handlers show. List rows come from three
 * pools that reuse inactive children before instantiating prefabs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class ActivityDetail : ComponentBase
{
    /// <summary>
    /// Message area whose UILabel text is rewritten by Init, PowerNotEnough and both tab handlers
    /// according to state; it is hidden when details or a ranking are on screen.
    /// </summary>
    public GameObject None;
    public UIScrollView Eventscrollview;
    public UIScrollView Rankscrollview;
    public UIRadioButton EventDetailBtn;
    public UIRadioButton EventRankingBtn;
    public GameObject EventDetailPanel;
    public UILabel EventDetailTitle;
    public GameObject EventtableOb;
    public GameObject EventRankingPanel;
    public GameObject RanktableOb;
    public GameObject EventRankTitleObj;
    public GameObject EventRankTitleBtn;
    public UILabel EventRankTitle;
    public UILabel MyRankLab;
    public UILabel TimeLab;
    public GameObject EventTypeDesBtn;
    public GameObject EventGetWayDesBtn;
    public GameObject EventRankDesBtn;
    public GameObject EventRankTotalDesBtn;

    public UILabel TargetLabel1;
    public UILabel TargetLabel2;
    public UILabel TargetLabel3;
    public UISlider slider;

    public UILabel CountDownLable;
    public UILabel CountDownLable2;
    public UILabel MyPointTitle;
    public UILabel MyPointLable;
    public UILabel prize1;
    public UITexture prizeIcon1;
    public UILabel prize2;
    public UITexture prizeIcon2;
    public UILabel prize3;
    public UITexture prizeIcon3;

    public GameObject GetWayTable;
    public GameObject RewardTable;
    public GameObject RewardTableTitle;
    public GameObject RewardTableAnchor;

    public GameObject EventBtn;
    public UILabel EventBtnLab;
    public GameObject RankBtn;
    public UILabel RankBtnLab;

    private string DesLabel;
    private string prizeDes;
    private string prizeTip;
    private string leadersDes;
    private string leadersTip;
    private string EventTitle;
    /// <summary>
    /// Filled in Init from the EventInfo config row and read by the tip handlers; if no EventInfo
    /// row matches, they keep whatever values they held before.
    /// </summary>
    private string EventDes;
    private string EventGetWayDes;
    private string EventRankDes;
    private string histroydetail;

    /// <summary>
    /// Prefabs loaded once in Awake; the pools and Init instantiate from them, so Awake must run
    /// before anything else.
    /// </summary>
    private GameObject titlePrefab;
    private GameObject GetWayListPrefab;
    private GameObject RewardListPrefab;
    private GameObject RankListPrefab;

    private UITable Eventtable;
    private UITable Ranktable;

    /// <summary>
    /// Cache of history records; while it is non-empty, the history button reopens the window from
    /// curInfo instead of sending a request. OnEnable empties it.
    /// </summary>
    private List<S2CEventRecord> recordinfo = new List<S2CEventRecord>();
    private GameObject histroyitem;
    private GameObject histroyitemtitle;
    private GameObject GetPointsOb;
    /// <summary>
    /// Format string with the remaining time as its argument; Init chooses it by whether the event
    /// has started.
    /// </summary>
    private string timeAfterStr = string.Empty;
    /// <summary>
    /// Countdown labels use red when the event has started and green when it has not.
    /// </summary>
    private Color red = new Color(0.827451f, 0.3372549f, 0.20784314f);
    private Color green = new Color(0.29411766f, 0.72156864f, 0.18039216f);
    /// <summary>
    /// Seconds left, set by Init and decreased every frame in Update.
    /// </summary>
    private double CountDown;
    /// <summary>
    /// Naming counter for pooled get-way rows. It starts at 201 and is never reset, so a reused row
    /// gets a new name on each refresh.
    /// </summary>
    private int GetWatIndex = 201;
    private List<ActivityGetWayList> totalWay = new List<ActivityGetWayList>();
    /// <summary>
    /// Naming counter for pooled reward rows, starting at 101 and only ever increased.
    /// </summary>
    private int rankRewardIndex = 101;
    private List<ActivityRewardItemList> totalItem = new List<ActivityRewardItemList>();
    /// <summary>
    /// Ranking rows from S2CEventRank; ShowRankList draws from this list, and ClickEventRank
    /// requests from the server only while it is empty.
    /// </summary>
    private List<PBRanker> rankList = new List<PBRanker>();
    private List<ActivityRankList> templist = new List<ActivityRankList>();
    private int AllPoints;
    private long Mypoints;

    /// <summary>
    /// Object value of the matched EventData row, set in ShowAll. It stays 0 until a row is found,
    /// which keeps OnClickAllPrizesBtn from opening the window.
    /// </summary>
    private int ob;
    /// <summary>
    /// Type passed to Init. The value 3 selects alliance power, alliance texts and alliance points,
    /// and any other value selects the player's.
    /// </summary>
    private int EventObjType;
    private int eventId;
    private int eventType;
    private bool isalliance;
    /// <summary>
    /// Written only by PowerNotEnough (the lower bound of the power range) and shown by the tab
    /// handlers in state 2; FindExlrow uses its own local of the same name.
    /// </summary>
    private long power;
    /// <summary>
    /// 1 set by Init, 2 set when the power requirement is not met, 3 set when details or event info
    /// are shown, 4 set when the ranking reply is empty.
    /// </summary>
    private int state;
    private ActivityDetail _instance;

    public List<S2CEventRecord> Recordinfo
    {
        get
        {
            return recordinfo;
        }
    }

    public ActivityDetail Instance
    {
        get
        {
            return _instance;
        }
    }

    private GameObject GetPointParent;

    /// <summary>
    /// Loads every prefab and caches both UITable components. Later calls to Init, the pools and
    /// the Reposition calls depend on these being set.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        titlePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true, true);
        histroyitem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityHistroyItem", false, true, true);
        histroyitemtitle = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityHistroyitemTitle", false, true, true);
        GetPointsOb = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityGetPoints", false, true, true);
        GetWayListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityGetWayList", false, true, true);
        RewardListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityRewardList", false, true, true);
        RankListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityRankList", false, true, true);
        Eventtable = EventtableOb.GetComponent<UITable>();
        Ranktable = RanktableOb.GetComponent<UITable>();
    }

    private void Start()
    {
    }

    private void OnEnable()
    {
        // Each handler added here is removed in OnDisable, so replies only reach this panel while
        // it is enabled.
        Singleton<Game>.Instance.EventInfo += EventInfo;
        Singleton<Game>.Instance.EventRecord += EventRecord;
        Singleton<Game>.Instance.S2CEventRankHandle += S2CEventRank;
        Singleton<Game>.Instance.S2CEventRewardsHandle += S2CEventRewards;

        // Resets the panel to the detail tab on every enable, using whatever state the last Init
        // left.
        ClickEvent();

        // Dropping the cached ranking and history means the next ranking or history click asks the
        // server again instead of showing stale data.
        if (rankList != null && rankList.Count > 0)
        {
            rankList.Clear();
        }
        if (recordinfo != null && recordinfo.Count > 0)
        {
            recordinfo.Clear();
        }
        Eventscrollview.ResetPosition();
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.EventInfo -= EventInfo;
        Singleton<Game>.Instance.EventRecord -= EventRecord;
        Singleton<Game>.Instance.S2CEventRankHandle -= S2CEventRank;
        Singleton<Game>.Instance.S2CEventRewardsHandle -= S2CEventRewards;
    }

    /// <summary>
    /// Counts the countdown down in real time and writes it into both labels with the same format.
    /// </summary>
    private void Update()
    {
        if (CountDown > 0)
        {
            CountDown = CountDown - RealTime.deltaTime;
            // Adds 1 to the truncated seconds so the label rounds up: 4.3 seconds left shows as 5,
            // and the last fraction of a second shows as 1 rather than 0.
            CountDownLable.text = string.Format(timeAfterStr, DateTimeExtend.ToSmartTimeFormatString((int)CountDown + 1));
            CountDownLable2.text = string.Format(timeAfterStr, DateTimeExtend.ToSmartTimeFormatString((int)CountDown + 1));
        }
        else if (CountDown < 0)
        {
            CountDownLable.text = string.Format(timeAfterStr, DateTimeExtend.ToSmartTimeFormatString((int)CountDown));
            CountDownLable2.text = string.Format(timeAfterStr, DateTimeExtend.ToSmartTimeFormatString((int)CountDown));
        }
    }

    /// <summary>
    /// Event config row passed to Init; every later lookup of object and event type reads from it.
    /// </summary>
    private ExlRow myEvent;
    private ExlRow myEventInfo;
    private bool isHavaHistory;
    /// <summary>
    /// Created on the first Init only and reused afterward, so repeated Init calls do not stack
    /// title objects.
    /// </summary>
    private CommonUITitleSmall uiTitle;
    private bool myStart;
    private Texture myAvater;

    /// <summary>
    /// Resets to state 1, shows the title and the message text, stores the countdown, and then
    /// fills details from config. With a null line, only the title, the message and the countdown
    /// are set up.
    /// </summary>
    public void Init(ExlRow line, bool started, double Countdown, int type, string title = null, Texture avater = null)
    {
        state = 1;
        if (uiTitle == null)
        {
            uiTitle = NGUITools.AddChild(gameObject, titlePrefab).GetComponent<CommonUITitleSmall>();
        }
        if (uiTitle != null)
        {
            uiTitle.Init(RankTypeTitle(type), 0, false);
        }

        EventDetailTitle.text = title;
        // The ranking title is the event title followed by a space and text 2000038.
        EventRankTitle.text = title + " " + ExlDataMgr.GetText(2000038);
        EventtableOb.SetActive(false);
        None.SetActive(true);
        None.GetComponent<UILabel>().text = ExlDataMgr.GetText(2737);
        myEvent = line;
        myStart = started;
        CountDown = Countdown;
        if (myStart)
        {
            timeAfterStr = ExlDataMgr.GetText(2745);
        }
        else
        {
            timeAfterStr = ExlDataMgr.GetText(2746);
        }
        EventObjType = type;
        myAvater = avater;

        // Called while state is still 1, so the detail tab opens showing the message text until
        // ShowAll or PowerNotEnough changes the state.
        ClickEvent();
        if (myEvent != null)
        {
            eventId = (int)myEvent.GetRowField(ExlField_Event.ID);
            eventType = (int)myEvent.GetRowField(ExlField_Event.EventType);
            // The EventInfo row is keyed by both the panel type and the event type.
            myEventInfo = ExlField_EventInfo.GetEventInfoLine(type, eventType);
            if (myEventInfo != null)
            {
                EventDes = ExlDataMgr.GetTranslation(myEventInfo.GetRowField(ExlField_EventInfo.Description).ToString());
                EventTitle = ExlDataMgr.GetTranslation(myEventInfo.GetRowField(ExlField_EventInfo.Name).ToString());
                EventGetWayDes = ExlDataMgr.GetText((int)myEventInfo.GetRowField(ExlField_EventInfo.Information));
                EventRankDes = ExlDataMgr.GetText((int)myEventInfo.GetRowField(ExlField_EventInfo.RankText));
            }

            // A null result means no EventData row fits the current day and power. PowerNotEnough
            // then works out the power needed and shows it.
            ExlRow dataline = FindExlrow();
            if (dataline != null)
            {
                EventtableOb.SetActive(true);
                ShowAll(dataline);
            }
            else
            {
                PowerNotEnough();
            }
        }
        // Repositions the table again 0.05 seconds later, after the rows activated during Init are
        // in place.
        Invoke("RefreshTable", 0.05f);
    }

    private void RefreshTable()
    {
        Eventtable.Reposition();
    }

    /// <summary>
    /// Rebuilds the list of ways to earn points: every child of the table is hidden, then one
    /// pooled row is shown for each PtData row of this event type, with its translated way text and
    /// point value.
    /// </summary>
    private void SetGetWatList()
    {
        for (int i = 0; i < GetWayTable.transform.childCount; ++i)
        {
            GetWayTable.transform.GetChild(i).gameObject.SetActive(false);
        }

        int type = (int)myEvent.GetRowField(ExlField_Event.EventType);
        List<ExlRow> list = ExlField_PtData.GetPtDataLines(type);
        for (int i = 0; i < list.Count; i++)
        {
            string way = ExlDataMgr.GetTranslation(list[i].GetRowField(ExlField_PtData.GetWay).ToString());
            string point = list[i].GetRowField(ExlField_PtData.GetPt).ToString();
            ActivityGetWayList item = GetFreeWayList();
            item.gameObject.name = "EventItem" + GetWatIndex;
            item.Init(way, point);
            ++GetWatIndex;
        }
        GetWayTable.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Returns the first pooled row that is not null and is inactive, and reactivates it. When no
    /// such row exists it instantiates a new one under GetWayTable and adds it to the pool.
    /// </summary>
    private ActivityGetWayList GetFreeWayList()
    {
        for (int i = 0; i < totalWay.Count; ++i)
        {
            if (totalWay[i] != null && !totalWay[i].gameObject.activeSelf)
            {
                totalWay[i].gameObject.SetActive(true);
                return totalWay[i];
            }
        }
        GameObject obj = NGUITools.AddChild(GetWayTable, GetWayListPrefab);
        ActivityGetWayList item = obj.GetComponent<ActivityGetWayList>();
        totalWay.Add(item);
        return item;
    }

    /// <summary>
    /// Hides every reward row, then builds up to three rows from the rank-1 RankReward line of this
    /// panel type.
    /// </summary>
    private void SetRankRewardList()
    {
        for (int i = 0; i < RewardTable.transform.childCount; ++i)
        {
            RewardTable.transform.GetChild(i).gameObject.SetActive(false);
        }

        RewardTableAnchor.gameObject.SetActive(true);
        RewardTableTitle.gameObject.SetActive(true);
        // The config row holds a 3x3 grid: RewardArgN_1, RewardArgN_2 and RewardArgN_3 become the
        // three arguments of the Nth reward row.
        ExlRow line = ExlField_RankReward.GetActivityRankRewardLine(EventObjType, 1);
        if (line != null)
        {
            int rankReward11 = -1;
            rankReward11 = (int)line.GetRowField(ExlField_RankReward.RewardArg1_1);
            int rankReward12 = -1;
            rankReward12 = (int)line.GetRowField(ExlField_RankReward.RewardArg2_1);
            int rankReward13 = -1;
            rankReward13 = (int)line.GetRowField(ExlField_RankReward.RewardArg3_1);
            int rankReward21 = -1;
            // The _2 column is read through ToString and int.Parse rather than a cast, so a
            // non-numeric cell throws a FormatException.
            rankReward21 = int.Parse(line.GetRowField(ExlField_RankReward.RewardArg1_2).ToString());
            int rankReward22 = -1;
            rankReward22 = int.Parse(line.GetRowField(ExlField_RankReward.RewardArg2_2).ToString());
            int rankReward23 = -1;
            rankReward23 = int.Parse(line.GetRowField(ExlField_RankReward.RewardArg3_2).ToString());
            int rankReward31 = -1;
            rankReward31 = (int)line.GetRowField(ExlField_RankReward.RewardArg1_3);
            int rankReward32 = -1;
            rankReward32 = (int)line.GetRowField(ExlField_RankReward.RewardArg2_3);
            int rankReward33 = -1;
            rankReward33 = (int)line.GetRowField(ExlField_RankReward.RewardArg3_3);

            // A row is built only when its first two arguments are not -1. The -1 initial values
            // above are overwritten, so only -1 stored in the table skips a row. For example, with
            // RewardArg1_2 = -1, the first reward row is skipped.
            if (rankReward11 != -1 && rankReward21 != -1)
            {
                ActivityRewardItemList item = GetFreeItemList();
                item.gameObject.name = "Reward" + rankRewardIndex;
                item.InitById(rankReward11, rankReward21, rankReward31);
                ++rankRewardIndex;
            }
            if (rankReward12 != -1 && rankReward22 != -1)
            {
                ActivityRewardItemList item1 = GetFreeItemList();
                item1.gameObject.name = "Reward" + rankRewardIndex;
                item1.InitById(rankReward12, rankReward22, rankReward32);
                ++rankRewardIndex;
            }

            if (rankReward13 != -1 && rankReward23 != -1)
            {
                ActivityRewardItemList item2 = GetFreeItemList();
                item2.gameObject.name = "Reward" + rankRewardIndex;
                item2.InitById(rankReward13, rankReward23, rankReward33);
                ++rankRewardIndex;
            }
            RewardTable.GetComponent<UITable>().Reposition();
        }
    }

    /// <summary>
    /// Same pooling as GetFreeWayList, for reward rows under RewardTable.
    /// </summary>
    private ActivityRewardItemList GetFreeItemList()
    {
        for (int i = 0; i < totalItem.Count; ++i)
        {
            if (totalItem[i] != null && !totalItem[i].gameObject.activeSelf)
            {
                totalItem[i].gameObject.SetActive(true);
                return totalItem[i];
            }
        }
        GameObject obj = NGUITools.AddChild(RewardTable, RewardListPrefab);
        ActivityRewardItemList item = obj.GetComponent<ActivityRewardItemList>();
        totalItem.Add(item);
        return item;
    }

    /// <summary>
    /// Picks the first EventData row with the same object and event type as myEvent whose AreaStart
    /// day range and PowerRange both contain the current values. Power means alliance power for
    /// type 3 and the player's total power otherwise.
    /// </summary>
    private ExlRow FindExlrow()
    {
        long power = 0;
        if (EventObjType != 3)
        {
            power = Singleton<Game>.Instance.GetTotalPower();
        }
        else
        {
            power = Game.AlliancesMgr.AllianceInfo.power;
        }
        int day = Singleton<Game>.Instance.GameStartDays;
        ExlRow line = null;
        for (int i = 0; i <= ExlDataMgr.EventData.GetRowCount(); ++i)
        {
            line = ExlDataMgr.EventData.GetRowByIndex(i);
            if (line != null && (int)myEvent.GetRowField(ExlField_Event.Object) == (int)line.GetRowField(ExlField_EventData.Object) && (int)myEvent.GetRowField(ExlField_Event.EventType) == (int)line.GetRowField(ExlField_EventData.EventType))
            {
                // Both fields must be "low,high" pairs; rows that do not split into exactly two
                // parts are skipped, and non-numeric parts make int.Parse or long.Parse throw.
                string[] areaStartList = line.GetRowField(ExlField_EventData.AreaStart).ToString().Split(',');
                string[] powerRangeList = line.GetRowField(ExlField_EventData.PowerRange).ToString().Split(',');
                if (areaStartList.Length == 2 && powerRangeList.Length == 2)
                {
                    // An upper bound of -1 means no upper limit. For example, with PowerRange
                    // "5000,-1", power 8000 and day 3 inside AreaStart "1,7", the first test fails
                    // (8000 > -1) and the second branch returns the row.
                    if (day >= int.Parse(areaStartList[0]) && day <= int.Parse(areaStartList[1]) && power >= long.Parse(powerRangeList[0]) && power <= long.Parse(powerRangeList[1]))
                    {
                        return line;
                    }
                    else if (long.Parse(powerRangeList[1]) == -1 && power >= long.Parse(powerRangeList[0]) && day >= int.Parse(areaStartList[0]) && day <= int.Parse(areaStartList[1]))
                    {
                        return line;
                    }
                    else if (int.Parse(areaStartList[1]) == -1 && day >= int.Parse(areaStartList[0]) && power >= long.Parse(powerRangeList[0]) && power <= long.Parse(powerRangeList[1]))
                    {
                        return line;
                    }
                    else if (long.Parse(powerRangeList[1]) == -1 && int.Parse(areaStartList[1]) == -1 && power >= long.Parse(powerRangeList[0]) && day >= int.Parse(areaStartList[0]))
                    {
                        return line;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Runs when a matching EventData row exists. It sets the countdown colour, moves to state 3,
    /// resets the detail fields, and then builds the get-way and rank-reward lists before laying
    /// out the table.
    /// </summary>
    private void ShowAll(ExlRow dataline)
    {
        if (myStart)
        {
            CountDownLable.color = red;
            CountDownLable2.color = red;
        }
        else
        {
            CountDownLable.color = green;
            CountDownLable2.color = green;
        }
        state = 3;
        InitEventDetail();
        // Stored for OnClickAllPrizesBtn, which passes it to the reward information window.
        ob = (int)dataline.GetRowField(ExlField_EventData.Object);
        SetGetWatList();
        SetRankRewardList();
        Eventtable.Reposition();
        Eventscrollview.RepositionLate();
    }

    S2CEventRecords curInfo;

    private void EventRank()
    {
        if (recordinfo.Count == 0)
        {
            LittleLoading.Open(10.0f);
            GameSendMsg.C2SEventrecord(EventObjType);
        }
        else
        {
            ComponentBase component = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityHistroyDetail", false);
            ((ActivityHistroyDetai)component).InitHistroyDetail(curInfo.activityType, curInfo);
        }
    }

    /// <summary>
    /// Maps panel types 1 to 4 to their title texts. Any other value gives an empty title.
    /// </summary>
    private string RankTypeTitle(int type)
    {
        switch (type)
        {
            case 1: return ExlDataMgr.GetText(2704);
            case 2: return ExlDataMgr.GetText(2701);
            case 3: return ExlDataMgr.GetText(2702);
            case 4: return ExlDataMgr.GetText(2703);
            default: return string.Empty;
        }
    }

    /// <summary>
    /// Finds an EventData row of this event's object and event type whose day condition holds. It
    /// stores the lower bound of its PowerRange in the power field and shows that requirement
    /// formatted with thousands separators.
    /// </summary>
    private void PowerNotEnough()
    {
        int Object = (int)myEvent.GetRowField(ExlField_Event.Object);
        int EventType = (int)myEvent.GetRowField(ExlField_Event.EventType);
        for (int i = 0; i <= ExlDataMgr.EventData.GetRowCount(); ++i)
        {
            ExlRow line = ExlDataMgr.EventData.GetRowByIndex(i);
            if (line != null)
            {
                string[] areaStartList = line.GetRowField(ExlField_EventData.AreaStart).ToString().Split(',');
                if (((areaStartList.Length == 2 && Singleton<Game>.Instance.GameStartDays >= int.Parse(areaStartList[0]) && areaStartList[1] == "-1") || Singleton<Game>.Instance.GameStartDays <= int.Parse(areaStartList[1])) && (int)line.GetRowField(ExlField_EventData.Object) == Object && (int)line.GetRowField(ExlField_EventData.EventType) == EventType)
                {
                    string powerRange = line.GetRowField(ExlField_EventData.PowerRange).ToString();
                    string[] powerRangeList = powerRange.Split(',');
                    // Only the lower bound is shown; the upper bound in PowerRange is not read
                    // here.
                    power = long.Parse(powerRangeList[0]);
                    if (EventObjType != 3)
                    {
                        None.GetComponent<UILabel>().text = string.Format(ExlDataMgr.GetText(2738), GameCoinUtil.ToQianFenHaoString(power));
                        PowerNotEnough2();
                    }
                    else
                    {
                        None.GetComponent<UILabel>().text = string.Format(ExlDataMgr.GetText(2739), GameCoinUtil.ToQianFenHaoString(power));
                        PowerNotEnough2();
                    }
                    // Stops at the first matching row. If no row matches, state stays 1 and the
                    // message text from Init remains.
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Moves to state 2 and keeps the message visible. The countdown colour follows the same
    /// started/not-started rule as ShowAll.
    /// </summary>
    private void PowerNotEnough2()
    {
        state = 2;
        None.SetActive(true);
        if (myStart)
        {
            CountDownLable.color = red;
            CountDownLable2.color = red;
        }
        else
        {
            CountDownLable.color = green;
            CountDownLable2.color = green;
        }
        Eventtable.Reposition();
        Eventscrollview.RepositionLate();
    }

    /// <summary>
    /// Switches the detail area from the message to the table and loads the alliance or personal
    /// texts by type. isalliance set here decides which point field EventInfo reads.
    /// </summary>
    private void InitEventDetail()
    {
        if (myEvent == null)
        {
            return;
        }
        EventtableOb.SetActive(true);
        None.SetActive(false);
        if (EventObjType != 3)
        {
            isalliance = false;
            prizeDes = ExlDataMgr.GetText(2711);
            prizeTip = ExlDataMgr.GetText(2713);
            leadersDes = ExlDataMgr.GetText(2718);
            leadersTip = ExlDataMgr.GetText(2719);
        }
        else
        {
            isalliance = true;
            prizeDes = ExlDataMgr.GetText(2726);
            prizeTip = ExlDataMgr.GetText(2727);
            leadersDes = ExlDataMgr.GetText(2728);
            leadersTip = ExlDataMgr.GetText(2729);
        }
        // Clears points, targets, slider and prize slots, so stale values from a previous event
        // are not shown before the server replies.
        SetRewardNull();
    }

    /// <summary>
    /// Takes the alliance point total or the player's point total from the reply, depending on
    /// isalliance, and moves to state 3.
    /// </summary>
    private void EventInfo(S2CEventInfo info)
    {
        state = 3;
        if (isalliance)
        {
            Mypoints = info.alliance_point;
        }
        else
        {
            Mypoints = info.user_point;
        }
        showPointsByInfo(Mypoints);
    }

    long _myPoints = 0;
    /// <summary>
    /// Stores the points in _myPoints, which S2CEventRewards uses for the slider. An EventInfo
    /// reply must therefore arrive before the rewards reply for the slider to reflect the current
    /// points.
    /// </summary>
    private void showPointsByInfo(long myPoints)
    {
        _myPoints = myPoints;
        if (EventObjType != 3)
        {
            MyPointTitle.text = ExlDataMgr.GetText(2707) + " ";
        }
        else
        {
            MyPointTitle.text = ExlDataMgr.GetText(2770) + " ";
        }
        MyPointLable.text = GameCoinUtil.ToQianFenHaoString(Mypoints);
    }

    /// <summary>
    /// Shows up to three target point values; targets missing from the reply count as 0. It then
    /// places the slider and fills the prize slots.
    /// </summary>
    private void S2CEventRewards(S2CEventRewards rewards)
    {
        if (rewards == null)
        {
            return;
        }
        long target1 = 0;
        long target2 = 0;
        long target3 = 0;
        if (rewards.rewards != null && rewards.rewards.Count > 0 && rewards.rewards[0] != null)
        {
            target1 = rewards.rewards[0].target_point;
        }
        if (rewards.rewards != null && rewards.rewards.Count > 1 && rewards.rewards[1] != null)
        {
            target2 = rewards.rewards[1].target_point;
        }
        if (rewards.rewards != null && rewards.rewards.Count > 2 && rewards.rewards[2] != null)
        {
            target3 = rewards.rewards[2].target_point;
        }
        TargetLabel1.text = GameCoinUtil.ToQianFenHaoString(target1);
        TargetLabel2.text = GameCoinUtil.ToQianFenHaoString(target2);
        TargetLabel3.text = GameCoinUtil.ToQianFenHaoString(target3);
        // The slider is split into equal thirds, one per target. With targets 100, 300 and 600: 50
        // points gives 50/300 = 0.167, and 200 points gives (200-100)/(300-100)/3 + 0.333 = 0.5.
        // Any value at or above the third target gives 1.
        if (_myPoints < target1)
        {
            slider.value = (float)_myPoints / (float)(target1 * 3);
        }
        else if (_myPoints < target2)
        {
            slider.value = (_myPoints - target1) / ((float)target2 - (float)target1) / 3 + 0.33333334f;
        }
        else if (_myPoints < target3)
        {
            slider.value = (_myPoints - target2) / ((float)target3 - (float)target2) / 3 + 0.6666667f;
        }
        else
        {
            slider.value = 1;
        }
        showtargetReward(rewards);
    }

    /// <summary>
    /// Fills each of the three prize slots from the matching reply entry. An entry with a
    /// target_reward shows its name, count and icon. An entry without one shows the alliance gift
    /// found through GetgiftID.
    /// </summary>
    private void showtargetReward(S2CEventRewards rewards)
    {
        if (rewards == null)
        {
            return;
        }
        int type1 = -1;
        long arg11 = -1;
        int arg21 = -1;
        int type2 = -1;
        long arg12 = -1;
        int arg22 = -1;
        int type3 = -1;
        long arg13 = -1;
        int arg23 = -1;
        // type stays -1 when the entry or its target_reward is absent, which sends that slot to
        // the alliance gift branch below.
        if (rewards.rewards != null && rewards.rewards.Count > 0 && rewards.rewards[0] != null && rewards.rewards[0].target_reward != null)
        {
            type1 = rewards.rewards[0].target_reward.type;
            arg11 = rewards.rewards[0].target_reward.arg1;
            arg21 = rewards.rewards[0].target_reward.arg2;
        }
        if (rewards.rewards != null && rewards.rewards.Count > 1 && rewards.rewards[1] != null && rewards.rewards[1].target_reward != null)
        {
            type2 = rewards.rewards[1].target_reward.type;
            arg12 = rewards.rewards[1].target_reward.arg1;
            arg22 = rewards.rewards[1].target_reward.arg2;
        }
        if (rewards.rewards != null && rewards.rewards.Count > 2 && rewards.rewards[2] != null && rewards.rewards[2].target_reward != null)
        {
            type3 = rewards.rewards[2].target_reward.type;
            arg13 = rewards.rewards[2].target_reward.arg1;
            arg23 = rewards.rewards[2].target_reward.arg2;
        }
        if (type1 != -1)
        {
            // For arg1 values 10001 through 10009 the count is fixed at 1; all other values,
            // including 10010, show arg2 as the count.
            if (arg11 > 10000 && arg11 < 10011 && arg11 != 10010)
            {
                prize1.text = RewardText(type1, arg11, arg21) + " *1";
            }
            else
            {
                prize1.text = RewardText(type1, arg11, arg21) + " *" + arg21;
            }
            prizeIcon1.mainTexture = GameAssetCache.LoadTexture(RewardIcon(type1, arg11, arg21), true, true, true);
        }
        else if (rewards.rewards != null && rewards.rewards.Count > 0 && rewards.rewards[0] != null)
        {
            // The alliance_gift value is matched against the QualityID column to get the gift ID
            // used for the icon and name.
            int giftid = rewards.rewards[0].alliance_gift;
            prizeIcon1.mainTexture = Resources.Load(ExlField_AllianceGift.GetGiftIcon(GetgiftID(giftid))) as Texture;
            prize1.text = ExlField_AllianceGift.GetGiftName(GetgiftID(giftid));
        }

        if (type2 != -1)
        {
            if (arg12 > 10000 && arg12 < 10011 && arg12 != 10010)
            {
                prize2.text = RewardText(type2, arg12, arg22) + " *1";
            }
            else
            {
                prize2.text = RewardText(type2, arg12, arg22) + " *" + arg22;
            }
            prizeIcon2.mainTexture = GameAssetCache.LoadTexture(RewardIcon(type2, arg12, arg22), true, true, true);
        }
        else if (rewards.rewards != null && rewards.rewards.Count > 1 && rewards.rewards[1] != null)
        {
            int giftid = rewards.rewards[1].alliance_gift;
            prizeIcon2.mainTexture = Resources.Load(ExlField_AllianceGift.GetGiftIcon(GetgiftID(giftid))) as Texture;
            prize2.text = ExlField_AllianceGift.GetGiftName(GetgiftID(giftid));
        }

        if (type3 != -1)
        {
            if (arg13 > 10000 && arg13 < 10011 && arg13 != 10010)
            {
                prize3.text = RewardText(type3, arg13, arg23) + " *1";
            }
            else
            {
                prize3.text = RewardText(type3, arg13, arg23) + " *" + arg23;
            }
            prizeIcon3.mainTexture = GameAssetCache.LoadTexture(RewardIcon(type3, arg13, arg23), true, true, true);
        }
        else if (rewards.rewards != null && rewards.rewards.Count > 2 && rewards.rewards[2] != null)
        {
            int giftid = rewards.rewards[2].alliance_gift;
            prizeIcon3.mainTexture = Resources.Load(ExlField_AllianceGift.GetGiftIcon(GetgiftID(giftid))) as Texture;
            prize3.text = ExlField_AllianceGift.GetGiftName(GetgiftID(giftid));
        }
    }

    /// <summary>
    /// Blanks the point, target and prize widgets and puts texture "a0" in each prize icon.
    /// </summary>
    private void SetRewardNull()
    {
        MyPointLable.text = "0";
        TargetLabel1.text = string.Empty;
        TargetLabel2.text = string.Empty;
        TargetLabel3.text = string.Empty;
        slider.value = 0;
        prize1.text = string.Empty;
        prize2.text = string.Empty;
        prize3.text = string.Empty;
        prizeIcon1.mainTexture = GameAssetCache.LoadTexture("a0", true, true, true);
        prizeIcon2.mainTexture = GameAssetCache.LoadTexture("a0", true, true, true);
        prizeIcon3.mainTexture = GameAssetCache.LoadTexture("a0", true, true, true);
    }

    /// <summary>
    /// Linear search of AllianceGift rows for the first row whose QualityID equals the argument. It
    /// returns that row's GiftID, or 0 when none matches.
    /// </summary>
    private int GetgiftID(int type)
    {
        for (int i = 0; i <= ExlDataMgr.AllianceGift.GetRowCount(); ++i)
        {
            ExlRow line = ExlDataMgr.AllianceGift.GetRowByIndex(i);
            if (line != null && (int)line.GetRowField(ExlField_AllianceGift.QualityID) == type)
            {
                return (int)line.GetRowField(ExlField_AllianceGift.GiftID);
            }
        }
        return 0;
    }

    /// <summary>
    /// Wraps the three values in a PBReward so RewardTools can resolve the display name; RewardIcon
    /// does the same for the icon path.
    /// </summary>
    private string RewardText(int type, long arg1, int arg2)
    {
        PBReward reward = new PBReward();
        reward.type = type;
        reward.arg1 = arg1;
        reward.arg2 = arg2;
        return RewardTools.GetRewardNameLab(reward);
    }

    private string RewardIcon(int type, long arg1, int arg2)
    {
        PBReward reward = new PBReward();
        reward.type = type;
        reward.arg1 = arg1;
        reward.arg2 = arg2;
        return RewardTools.GetRewardIconPath(reward);
    }

    /// <summary>
    /// Shows the detail tab: it selects the detail radio button, sets the message by state (text in
    /// states 1 and 2, hidden otherwise) and swaps the panels.
    /// </summary>
    public void ClickEvent()
    {
        EventDetailBtn.Set(true);
        EventRankingBtn.Set(false);
        if (state == 1)
        {
            None.SetActive(true);
            None.GetComponent<UILabel>().text = ExlDataMgr.GetText(2737);
        }
        else if (state == 2)
        {
            None.SetActive(true);
            if (EventObjType != 3)
            {
                None.GetComponent<UILabel>().text = string.Format(ExlDataMgr.GetText(2738), GameCoinUtil.ToQianFenHaoString(power));
            }
            else
            {
                None.GetComponent<UILabel>().text = string.Format(ExlDataMgr.GetText(2739), GameCoinUtil.ToQianFenHaoString(power));
            }
        }
        else
        {
            None.SetActive(false);
        }
        // The first argument is 0 for the selected tab button and 1 for the other; ClickEventRank
        // uses the opposite values.
        Singleton<Game>.Instance.ChangeRadioButton(0, EventBtn, 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, RankBtn, 120);
        EventDetailPanel.SetActive(true);
        EventRankingPanel.SetActive(false);
        Eventtable.Reposition();
        Eventscrollview.RepositionLate();
    }

    /// <summary>
    /// Shows the ranking tab. The message text follows state, with state 4 meaning an empty ranking
    /// reply. Ranking data is only requested or shown while the event has started.
    /// </summary>
    public void ClickEventRank()
    {
        EventDetailBtn.Set(false);
        EventRankingBtn.Set(true);
        None.SetActive(true);
        if (state == 1)
        {
            None.GetComponent<UILabel>().text = ExlDataMgr.GetText(2737);
        }
        else if (state == 2)
        {
            if (EventObjType != 3)
            {
                None.GetComponent<UILabel>().text = string.Format(ExlDataMgr.GetText(2738), GameCoinUtil.ToQianFenHaoString(power));
            }
            else
            {
                None.GetComponent<UILabel>().text = string.Format(ExlDataMgr.GetText(2739), GameCoinUtil.ToQianFenHaoString(power));
            }
        }
        else if (state == 4)
        {
            None.GetComponent<UILabel>().text = ExlDataMgr.GetText(2747);
        }
        else
        {
            None.SetActive(false);
        }

        Singleton<Game>.Instance.ChangeRadioButton(1, EventBtn, 120);
        Singleton<Game>.Instance.ChangeRadioButton(0, RankBtn, 120);
        EventDetailPanel.SetActive(false);
        EventRankingPanel.SetActive(true);
        // The ranking header is hidden until details are available (state 3 or 4).
        if (state == 2 || state == 1)
        {
            EventRankTitleObj.SetActive(false);
        }
        else
        {
            EventRankTitleObj.SetActive(true);
        }

        // Sends a request only when nothing is cached and the state is neither 1 nor 2, which
        // includes state 4 after an empty reply. Otherwise the cached rows are drawn. A loading
        // overlay of up to 10 seconds covers the request.
        if (myStart)
        {
            if (rankList.Count == 0 && state != 2 && state != 1)
            {
                LittleLoading.Open(10.0f);
                GameSendMsg.C2SEventRank(eventId);
            }
            else
            {
                None.SetActive(false);
                ShowRankList();
            }
        }
    }

    S2CEventRanking curRankInfo;

    /// <summary>
    /// This appends to rankList without clearing it, so cached entries plus a new reply would
    /// produce duplicates. Ranks are 1-based and follow the server's order. Your own row takes
    /// priority, and otherwise a row from your alliance sets the rank label; a later alliance row
    /// overwrites an earlier one until your own row has been found.
    /// </summary>
    private void S2CEventRank(S2CEventRanking info)
    {
        // Closes the loading overlay opened by ClickEventRank before the reply is processed.
        LittleLoading.Close();
        curRankInfo = info;
        int num = 1;
        bool foundMe = false;
        foreach (PBRanker temp in info.ranking)
        {
            rankList.Add(temp);
            if (temp.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                MyRankLab.text = ExlDataMgr.GetText(3403) + ":" + num;
                foundMe = true;
            }
            else if (!foundMe && Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo.id == temp.allianceId)
            {
                MyRankLab.text = ExlDataMgr.GetText(3404) + ":" +  num;
            }
           
            num++;
        }
        // An empty reply sets state 4, so the next ranking click shows text 2747 and, because
        // rankList is still empty, requests again.
        if (rankList.Count == 0)
        {
            state = 4;
            EventRankTitleBtn.SetActive(true);
            EventRankTitleObj.SetActive(false);
            Ranktable.Reposition();
        }
        else
        {
            None.SetActive(false);
            ShowRankList();
        }
    }

    /// <summary>
    /// Hides every ranking row, then shows one pooled row per cached ranker, numbered from 1 in
    /// list order and flagged when it is the current player.
    /// </summary>
    private void ShowRankList()
    {
        int index = 101;
        for (int j = 0; j < RanktableOb.transform.childCount; ++j)
        {
            RanktableOb.transform.GetChild(j).gameObject.SetActive(false);
        }
        if (state == 2 || state == 1)
        {
            EventRankTitleObj.SetActive(false);
        }
        else
        {
            EventRankTitleObj.SetActive(true);
        }
        EventRankTitleBtn.SetActive(true);
        int num = 1;
        for (int i = 0; i < rankList.Count; i++)
        {
            ActivityRankList item = GetFreeRankList();
            item.gameObject.name = "RankItem" + index;
            bool isMe = Singleton<Game>.Instance.ClientRoleInfo.role_id == rankList[i].role_id;
            item.Init(EventObjType, num, rankList[i], isMe);
            index++;
            num++;
        }
        Ranktable.Reposition();
    }

    /// <summary>
    /// Same pooling as GetFreeWayList, for ranking rows under RanktableOb.
    /// </summary>
    private ActivityRankList GetFreeRankList()
    {
        for (int i = 0; i < templist.Count; ++i)
        {
            if (templist[i] != null && !templist[i].gameObject.activeSelf)
            {
                templist[i].gameObject.SetActive(true);
                return templist[i];
            }
        }
        GameObject obj = NGUITools.AddChild(RanktableOb, RankListPrefab);
        ActivityRankList item = obj.GetComponent<ActivityRankList>();
        templist.Add(item);
        return item;
    }

    /// <summary>
    /// The first click requests history, and the window opens when EventRecord handles the reply.
    /// Later clicks reuse curInfo. If the reply held no records, recordinfo stays empty and the
    /// next click requests again.
    /// </summary>
    public void OnClickHistroyBtn()
    {
        if (recordinfo.Count == 0)
        {
            LittleLoading.Open(10.0f);
            GameSendMsg.C2SEventrecord(EventObjType);
        }
        else
        {
            ComponentBase component = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityHistroyDetail", false);
            ((ActivityHistroyDetai)component).InitHistroyDetail(curInfo.activityType, curInfo);
        }
    }

    /// <summary>
    /// Appends the records to the cache, keeps the whole reply in curInfo for later clicks, and
    /// opens the history window from this reply.
    /// </summary>
    private void EventRecord(S2CEventRecords info)
    {
        LittleLoading.Close();
        curInfo = info;
        foreach (S2CEventRecord temp in info.record)
        {
            recordinfo.Add(temp);
        }
        ComponentBase component = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityHistroyDetail", false);
        ((ActivityHistroyDetai)component).InitHistroyDetail(info.activityType, info);
    }

    /// <summary>
    /// Does nothing until ShowAll has stored a non-zero object value.
    /// </summary>
    public void OnClickAllPrizesBtn()
    {
        if (ob != 0)
        {
            ComponentBase component = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityRewardInformation", false);
            ((ActivityRewardInformation)component).InitEventRewardInformation(ob);
        }
    }

    /// <summary>
    /// Each Down handler opens a tip anchored to its button at a fixed offset, and the matching Up
    /// handler closes it.
    /// </summary>
    public void OnClickEventTypeDesDown()
    {
        DesTipMgr.OnenTip(string.Empty, EventDes, EventTypeDesBtn, new Vector3(-250, -70, 0), false, true);
    }

    public void OnClickEventTypeDesUp()
    {
        DesTipMgr.CloseTip();
    }

    public void OnClickEventRankDesDown()
    {
        DesTipMgr.OnenTip(string.Empty, EventDes, EventRankTotalDesBtn, new Vector3(-325, -75, 0), false, true);
    }

    public void OnClickEventRankDesUp()
    {
        DesTipMgr.CloseTip();
    }

    public void OnClickGetWayDesDown()
    {
        DesTipMgr.OnenTip(string.Empty, EventGetWayDes, EventGetWayDesBtn, new Vector3(-325, -60, 0), false, true);
    }

    public void OnClickGetWayUp()
    {
        DesTipMgr.CloseTip();
    }

    public void OnClickRankDesDown()
    {
        DesTipMgr.OnenTip(string.Empty, EventRankDes, EventRankDesBtn, new Vector3(-325, -70, 0), false, true);
    }

    public void OnClickRankDesUp()
    {
        DesTipMgr.CloseTip();
    }
}
