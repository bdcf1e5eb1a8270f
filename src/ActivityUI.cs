/*
 * Drives the activity screen's four event panels. On each build, every panel is disabled first.
 * Each Event table row whose hour window contains the current hour is then passed, with a
 * countdown end time, to the panel matching its Object value. Awake adds the small title header
 * and caches the UITable. While enabled, the screen rebuilds its panels whenever the game raises
 * OnActivityRefreshEvt.
 */
using UnityEngine;
public class ActivityUI : ComponentBase
{
    public GameObject tableOb;
    public UIScrollView scrollview;
    public GameObject Activity1;
    public GameObject Activity2;
    public GameObject Activity3;
    public GameObject Activity4;

    UITable table;
    // 标题头
    GameObject titlePrefab;
  
    bool isStart = false;
    private bool fristLog;
    void Awake()
    {
        titlePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true);
        CommonUITitleSmall obj = NGUITools.AddChild(gameObject, titlePrefab).GetComponent<CommonUITitleSmall>();
        obj.Init(ExlDataMgr.GetText(2700), ExlField_StrategyId.GetUIToStrategyId("ActivityUI"));
        table = tableOb.GetComponent<UITable>();
  
    }

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        Singleton<Game>.Instance.OnActivityRefreshEvt += refresh;
        if (fristLog)
        {
            refresh();
        }
        else
        {
            fristLog = true;
        }
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.OnActivityRefreshEvt -= refresh;
        fristLog = false;
    }
    public void InitEvent()
    {
        AddEvent();
    }
    void AddEvent()
    {
        ActivityItem Acti1 = Activity1.GetComponent<ActivityItem>();
        Acti1.SetDisable();
        ActivityItem Acti2 = Activity2.GetComponent<ActivityItem>();
        Acti2.SetDisable();
        ActivityItem Acti3 = Activity3.GetComponent<ActivityItem>();
        Acti3.SetDisable();
        ActivityItem Acti4 = Activity4.GetComponent<ActivityItem>();
        Acti4.SetDisable();
        // GetTime(1) is compared with the table's whole hours and GetTime(2) with openTime / 60.
        // openTime is added to a product of hours and 3600, so it is used as seconds.
        int nowtime = Game.ActivityMgr.GetTime(1);
        int ec = Game.ActivityMgr.GetTime(2);
        int openTime =int.Parse(ExlField_GameConfig.GetArg1((int)ConfigType.EventMapOpenTime).ToString());
        for (int i = 0; i <= ExlDataMgr.Event.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.Event.GetRowByIndex(i);
            if (line != null)
            {
                int type = (int)line.GetRowField(ExlField_Event.Object);
                int startHour = (int)line.GetRowField(ExlField_Event.StartHour);
                int overHour = (int)line.GetRowField(ExlField_Event.OverHour);

                // The hour window is half-open: a row with hours 10 and 12 shows at 10 and 11 but
                // not at 12.
                if (nowtime >= startHour && nowtime < overHour)
                {
                    int etype = (int)line.GetRowField(ExlField_Event.EventType);
                    // During the first openTime seconds of its starting hour, a row is shown as
                    // not yet started and counts down to startHour * 3600 + openTime. For example,
                    // start hour 20 with openTime 300 gives 72300 while GetTime(2) is below 5.
                    // Otherwise the row counts down to overHour * 3600.
                    if (ec < openTime / 60 && nowtime == startHour)
                    {
                        ShowActivity(type, line, false, startHour * 3600 + openTime, etype);
                    }
                    else
                    {
                        ShowActivity(type, line, true, overHour * 3600, etype);
                    }
                }
            }
        }
        table.RepositionLate();
        scrollview.RepositionLate();
       
        
      
    }
    void RepositionLate()
    {
        table.RepositionLate();
        scrollview.RepositionLate();
    }
    /// <summary>
    /// Routes the row to the panel for Object values 1 to 4 and ignores any other value. When
    /// several active rows share a type, each one overwrites the panel, so the last in table order
    /// wins.
    /// </summary>
    void ShowActivity(int type, ExlRow line, bool started, int endtime, int eventType)
    {
     
        switch (type)
        {
            case 1:
                Activity1.GetComponent<ActivityItem>().InitActivityItem(line, type, started, endtime, eventType);
               
                break;
            case 2:
                Activity2.GetComponent<ActivityItem>().InitActivityItem(line, type, started, endtime, eventType);
              
                break;
            case 3:
                Activity3.GetComponent<ActivityItem>().InitActivityItem(line, type, started, endtime, eventType);
               
                break;
            case 4:
                Activity4.GetComponent<ActivityItem>().InitActivityItem(line, type, started, endtime, eventType);
                
                break;
        }
       
    }
    /// <summary>
    /// Handler for OnActivityRefreshEvt; rebuilds all four panels from the current time.
    /// </summary>
    public void refresh()
    {
        AddEvent();

    }

}
