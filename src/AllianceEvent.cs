using UnityEngine;
using System.Collections.Generic;
using net_pb;

/// <summary>
/// Alliance event list with an unread badge; row objects are pooled and reused between loads.
/// </summary>
public class AllianceEvent : MonoBehaviour
{
    private bool IsFirstTime = true;
    public GameObject EventMessageParent;
    public UILabel NoReadNumLabel;
    private GameObject eventListPrefab;

    List<AllianceEventMsgList> allMessagelist = new List<AllianceEventMsgList>();
    private List<PBAllianceEvent> _allianceEventList = new List<PBAllianceEvent>();
    List<AllianceEventMsgList> totalEventsList = new List<AllianceEventMsgList>();
    long AllianceId;
    int index;
    AllianceMainUI allianceMainUI;
    static AllianceEvent _instance;
    private int i;
    public List<PBAllianceEvent> AllianceEventList
    {
        get
        {
            return _allianceEventList;
        }
        set
        {
            _allianceEventList = value;
        }
    }
    public static AllianceEvent Instance
    {
        get
        {
            return _instance;
        }
    }

    void OnEnable()
    {
        // The first load comes from InitC2SGetCommrnList; later re-enables refetch with the cached
        // count.
        if (!IsFirstTime)
        {
			// A count of 0 is sent when nothing has been loaded yet.
			if(Game.AlliancesMgr.EventMsgCount > 0)
            	GameSendMsg.AllianceGetEvent(Game.AlliancesMgr.EventMsgCount);
			else
			{
				GameSendMsg.AllianceGetEvent(0);
			}
        }
        RefreshTime();
    }

    void Awake()
    {
        _instance = this;
        // Handlers are added in Awake and removed in OnDestroy, so they stay live while the panel
        // is disabled.
        Game.Instance.OnGetAllianceEvent += new Game.OnAllianceEvent(GetAllianceEventSuccess);
        Game.Instance.AllianceEventNoreadUpdate += new Game.OnAllianceEventNoread(SetNoReadCount);
    }

    void OnDestroy()
    {
        Game.Instance.OnGetAllianceEvent -= new Game.OnAllianceEvent(GetAllianceEventSuccess);
        Game.Instance.AllianceEventNoreadUpdate -= new Game.OnAllianceEventNoread(SetNoReadCount);
    }

    void Start()
    {
        NoReadNumLabel.gameObject.SetActive(false);
        SetNoReadCount();
    }
    /// <summary>
    /// 事件未读数量
    /// </summary>
    void SetNoReadCount()
    {
        // While the event panel is open the badge is left as it is.
        if (Game.AlliancesMgr.IsOpenEventPanel)
        {
            return;
        }
        if (Game.AlliancesMgr.EventMsgNoReadCount == 0)
        {
            NoReadNumLabel.gameObject.SetActive(false);
        }
        else if (Game.AlliancesMgr.EventMsgNoReadCount > 0)
        {
            NoReadNumLabel.gameObject.SetActive(true);
            NoReadNumLabel.text = Game.AlliancesMgr.EventMsgNoReadCount + "";
        }
    }

    public void InitC2SGetCommrnList(long allianceId, AllianceMainUI mainUI)
    {
        allianceMainUI = mainUI;
        IsFirstTime = false;
        // index tracks the requested page for OnClickGetEventsList.
        index = 1;
        AllianceId = allianceId;
		if(Game.AlliancesMgr.EventMsgCount > 0)
        	GameSendMsg.AllianceGetEvent(Game.AlliancesMgr.EventMsgCount);
		else
		{
			GameSendMsg.AllianceGetEvent(0);
		}
    }

    void GetAllianceEventSuccess(List<PBAllianceEvent> events)
    {
        LittleLoading.Close();
        // The list is replaced rather than appended, so each reply must hold all events to show.
        if (AllianceEventList.Count != 0)
        {
            AllianceEventList.Clear();
        }
        foreach (var v in events)
        {
            AllianceEventList.Add(v);
        }
        // The stored count becomes the number received, which the next request sends.
        Game.AlliancesMgr.EventMsgCount = AllianceEventList.Count;
        ClearEventMessageParents();
        InitEventMessage();
    }

    void ClearEventMessageParents()
    {
        // Rows are deactivated, not destroyed, so GetFreeEventList can reuse them.
        if (EventMessageParent.transform.childCount > 0)
        {
            for (int i = 0; i < EventMessageParent.transform.childCount; i++)
            {
                EventMessageParent.transform.GetChild(i).gameObject.SetActive(false);
            }
            allMessagelist.Clear();
        }
    }

    void InitEventMessage()
    {
        PBAllianceEvent allEvent = new PBAllianceEvent();
        // Bubble sort into descending create_time, newest first; equal times keep their order.
        for (int i = 0; i < AllianceEventList.Count; i++)
        {
            for (int j = AllianceEventList.Count - 1; j > i; j--)
            {
                if (AllianceEventList[j].create_time > AllianceEventList[j - 1].create_time)
                {
                    allEvent = AllianceEventList[j - 1];
                    AllianceEventList[j - 1] = AllianceEventList[j];
                    AllianceEventList[j] = allEvent;
                }
            }
        }
        for (int i = 0; i < AllianceEventList.Count; i++)
        {
            CreatEventMessageOnce(AllianceEventList[i]);
        }
        // RepositionLate defers layout until the rows have been filled in.
        EventMessageParent.GetComponent<UITable>().RepositionLate();
        EventMessageParent.transform.parent.gameObject.GetComponent<UIScrollView>().RepositionLate();
    }

    /// <summary>
    /// Creates one event message.
    /// </summary>
    /// <param name="allianceEvent">Alliance event.</param>
    void CreatEventMessageOnce(PBAllianceEvent allianceEvent)
    {
        AllianceEventMsgList allList = GetFreeEventList();
        allMessagelist.Add(allList);
        allList.Init(allianceEvent);
    }

    /// <summary>
    /// 创建事件列表
    /// </summary>
    /// <returns>A free event list item.</returns>
    private AllianceEventMsgList GetFreeEventList()
    {
        // An inactive pooled row is reused before a new one is instantiated.
        foreach (var v in totalEventsList)
        {
            if (v != null)
            {
                if (!v.gameObject.activeSelf)
                {
                    v.gameObject.SetActive(true);
                    return v;
                }
            }
        }
        if (eventListPrefab == null)
        {
            eventListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceEventMsgList", false, true, true);
        }
        GameObject obj = NGUITools.AddChild(EventMessageParent, eventListPrefab);
        // Rows are named with a two-digit running number, for example "EventMsg03".
        obj.gameObject.name = "EventMsg" + string.Format("{0:d2}", i);
        i++;
        if (obj == null)
        {
            Debug.LogError("event msglist is null");
        }
        AllianceEventMsgList ae = obj.GetComponent<AllianceEventMsgList>();
        totalEventsList.Add(ae);
        return ae;
    }

    void RefreshTime()
    {
        foreach (var v in allMessagelist)
        {
            v.InitTime();
        }
    }

    void OnClickGetEventsList()
    {
        // Whole pages loaded; with 45 events and 20 per page this is 2.
        int currentPage = Game.AlliancesMgr.EventMsgCount / Game.AlliancesMgr.CommentOnceCount;
        if (currentPage > 0 && currentPage < index)
        {
            index++;
			if(Game.AlliancesMgr.EventMsgCount > 0)
            	GameSendMsg.AllianceGetEvent(Game.AlliancesMgr.EventMsgCount);
			else
			{
				GameSendMsg.AllianceGetEvent(0);
			}
            LittleLoading.Open(10);
        }
    }

    public void PlayTweenFinish()
    {
        EventMessageParent.GetComponent<UITable>().Reposition();
        EventMessageParent.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }
}
