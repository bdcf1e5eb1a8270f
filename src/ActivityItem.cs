/*
 * One slot in the activity list, showing an event's type name, its background and a countdown to
 * its end time. InitActivityItem fills the slot and starts the countdown. Update decrements it
 * and, on reaching zero, clears it and asks the parent ActivityUI to refresh. SetDisable darkens
 * an empty slot, and ClickItem opens the detail panel or, for union events when the player has no
 * alliance, the join prompt.
 */
using UnityEngine;
using net_pb;

public class ActivityItem : MonoBehaviour
{
	public GameObject Parent;
	public UILabel CountDownLable;
	public UILabel CountDownTitle;
	public UILabel ActivityTypeNameLab;
	public UILabel ActivityNameLab;
	public UITexture ActivityTypeBg;
	public UITexture ActivityBgTexture;
	public GameObject ArrowObj;

	private Color white = new Color(206.0f/255.0f, 233.0f/255.0f, 1.0f, 1);
	private Color green = new Color(45.0f/255.0f, 119.0f/255.0f, 20.0f/255.0f, 1);
	private Color red = new Color(1.0f, 83.0f/255.0f, 83.0f/255.0f, 1);

	[HideInInspector]
	public double CountDown = 0f;
	[HideInInspector] 
	public ExlRow line;
	public int  type;
	[HideInInspector]
	public bool hasInit;
	private bool isStart;
	private string titletext;
	
	void Awake()
	{
		ActivityTypeBg.mainTexture = GameAssetCache.LoadTexture("Textures/Event/HD-PVEhuodong", true, true, true);
	}

	void Start()
	{
		
	}

	void Update()
	{
		// hasInit gates the countdown; it is cleared at zero so the parent refresh runs once, and
		// SetDisable clears it so an empty slot never triggers one.
		if (!hasInit)
		{
			return;
		}
		
		if (CountDown > 0)
		{
			CountDown = CountDown - RealTime.deltaTime;
			ShouCountDown();
		}
		else if (CountDown <= 0)
		{
			CountDown = 0;
			CountDownLable.text = string.Empty;
			hasInit = false;
			Parent.GetComponent<ActivityUI>().refresh();
		}
	}

	public void InitActivityItem(ExlRow _line, int _type, bool Started, int endtime, int eventType)
	{
		string name = ExlField_EventInfo.GetEventTypeName(_type, eventType);
		titletext = name;
		hasInit = true;
		line = _line;
		type = _type;
		// Remaining seconds are the end time minus the ACT_TIME_START_TODAY time; a result at or
		// below zero makes the next Update refresh the parent at once.
		CountDown = endtime - Game.ActivityMgr.GetTime((int)net_activity_types.ACT_TIME_START_TODAY);
		string res = line.GetRowField(ExlField_Event.Res).ToString();
		ActivityTypeBg.mainTexture = GameAssetCache.LoadTexture(res, true,true, true);

		if (name == string.Empty)
		{
			ActivityTypeNameLab.text = ExlDataMgr.GetText(1725);
		}
		else
		{
			ActivityTypeNameLab.text = name;
		}

		ActivityTypeBg.color = Color.white;
		ActivityBgTexture.color = Color.white;
		 
		// Started picks the countdown title and, through isStart, the countdown colour: white once
		// the event has started, red before.
		if(!Started)
		{
			CountDownTitle.text = ExlDataMgr.GetText(2698);
		}
		else
		{
			CountDownTitle.text = ExlDataMgr.GetText(2699);
		}
		
		ArrowObj.SetActive(true);
		
		isStart = Started;
	}
	
	public void SetDisable()
	{
		line = null;
		CountDown = 0;
		hasInit = false;
		ActivityTypeNameLab.text = ExlDataMgr.GetText(1725);
		ActivityTypeBg.color = Color.black;
		ActivityBgTexture.color = Color.black;
		ArrowObj.SetActive(false);
		CountDownTitle.text = string.Empty;
		CountDownLable.text = string.Empty;
	}
	
	private void ShouCountDown()
	{
		if (isStart)
		{
			CountDownLable.text = ((int)CountDown).ToSmartTimeFormatString();
			CountDownLable.color = white;
		}
		else
		{
			CountDownLable.text = ((int)CountDown).ToSmartTimeFormatString();
			CountDownLable.color = red;
		}
	}
	
	public void ClickItem()
	{
		// Non-union events always open; union events open only while AllianceState is true, and
		// the event info request is sent after the detail panel is initialised.
		if(type != (int)objType.union || Game.AlliancesMgr.AllianceState)
		{
			ComponentBase lobbyUI = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Activity/ActivityDetail");
			if (lobbyUI == null)
			{
				return ;
			}
			
			(lobbyUI as ActivityDetail).Init(line, isStart, CountDown, type,titletext, null);

            GameSendMsg.C2SEventInfo(type); //点开发送信息
		}
		else if (!Game.AlliancesMgr.AllianceState)
		{
			GameObject go = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinTipUI");
			var m_gameObject = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, go);
		}
	}
}
