/*
 * Drives one timed-queue row. QueueTimeInfo or QuestQueueTimeInfo set the queue type, then
 * InitQueueTimeList fetches the matching record from QueTimeMgr, stores its type, index and args,
 * and derives the seconds left in d_delta. Update counts d_delta down each frame, fills the
 * slider, alternates the label every three seconds and reports the end to the server once.
 * QueueTimeStateInit sets the button state, which ClickQueueSpeedUp reads to either open the
 * speed-up window or send a request. OnEnable and OnDisable add and remove the Game event handlers
 * that refresh the row and the VIP free-time limit.
 */
using System;
using UnityEngine;
using net_pb;
using Object=UnityEngine.Object;

public class QueueTimeList : MonoBehaviour
{
	public UISprite sliderForeg;
	public UITexture Ditu;
	public UISlider queueSlider;
	private net_pb.PBQueueTimeInfo TimeInfo;
	private net_pb.PBStrings args;
	private int _ags = 0;
	private  int IsHelp = 0;
	public UILabel labName;
	public UILabel timeLab;
	
	public UISprite TouMingDiSpr;
	public UITexture sprIcon;
	public UISprite sprIconBg;
	public UIButton timeListBtn;
	public UILabel timeListBtnLab;
	public UISprite timeListBtnSpr;
	
	[HideInInspector]
	public int type;
	[HideInInspector]
	public int index;
	
	/// <summary>
	/// Gates Update: it is set once a record is loaded and cleared when the countdown ends.
	/// </summary>
	private bool bol=false;
	/// <summary>
	/// Full duration (finalTime minus beginTime), used as the slider's denominator.
	/// </summary>
	private int AllTime=0;
	/// <summary>
	/// Seconds until the label next alternates.
	/// </summary>
	private float TICKT_TIME = 3f;
	private bool Iconbol = true;
	/// <summary>
	/// Lets Update refresh the button once when the time left first drops under FreeTime. It is
	/// re-armed in OnEnable.
	/// </summary>
	private bool ifRefreshFreeTime = false;
	
	
	//获取队列状态
	private int QueueTState = 0;
	public int QState
	{
		get {
			return QueueTState;}
	}
	//获取队列类型
	private QueueTimeType QTimeType = QueueTimeType.QUEUE_NULL;
	public QueueTimeType QType
	{
		get {
			return QTimeType;}
	}
	
	void Awake()
	{
		
	}
	
	void Start()
	{
		
	}
	
	/// <summary>
	/// Threshold below which a type 1 queue enters state 2. It is replaced by the VIP limit on
	/// enable and on each VIP event.
	/// </summary>
	private int FreeTime = 30;
	void OnEnable()
	{
		queueSlider.value = 0;
		ifRefreshFreeTime = true;
		FreeTime = Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);
		
		sliderForeg.spriteName = "TY-duilie_lansejindu_01";
		ifRefreshFreeTime = true;
		// Every handler added here is removed in OnDisable, so a disabled row gets no updates.
		Singleton<Game>.Instance.QueueTimeUpdate += QueueListUpdate;
		Singleton<Game>.Instance.QueueTimeFinish += QueueTimeFinish;
		Singleton<Game>.Instance.VIPLevel += QueueFreeTime;
		Singleton<Game>.Instance.VIPTime += QueueFreeTime;
		Singleton<Game>.Instance.UpdateQueuetime += QueueTimeStateInit;
		QueueFreeTime();
	}
	void OnDisable()
	{
		
		Singleton<Game>.Instance.QueueTimeUpdate -= QueueListUpdate;
		Singleton<Game>.Instance.QueueTimeFinish -= QueueTimeFinish;
		Singleton<Game>.Instance.VIPLevel -= QueueFreeTime;
		Singleton<Game>.Instance.VIPTime -= QueueFreeTime;
		Singleton<Game>.Instance.UpdateQueuetime -= QueueTimeStateInit;
		
	}
	private void QueueFreeTime()
	{
		FreeTime = Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);
	}
	
	private void QueueTimeFinish(QueueTimeType qType)
	{
		if(this.type == (int)qType)
		{
		}
	}
	
	private void QueueListUpdate(PBQueueTimeInfo qInfo)
	{
		// Reloads only when the update is for this row's type and index.
		if(this.type == qInfo.type && this.index == qInfo.index)
		{
			InitQueueTimeList();
		}
	}
	
	/// <summary>
	/// 点加速按钮
	/// </summary>
	void ClickQueueSpeedUp()
	{
		// State 1 plays one clip; any other state plays the other.
		timeListBtn.GetComponent<UIPlaySound>().audioClip = GameAssetCache.LoadAudioClip(!QueueTState.Equals(1)?"Musics/gnmusic/jiangli":"MusicClient/anniu01");
		if(QueueTState == 1)
		{
			// State 1 opens the speed-up window and hides the queue panel. If the window does not
			// open, nothing else happens.
			ComponentBase component=WorldUIMain.Instance.OpenUIWindowBase("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
			if(component==null)
			{
				return;
			}
			QueueTimeSpeedUp qspu =(QueueTimeSpeedUp)component;
			// Parses args value 3 only for type 1, the only type that uses it.
			if(type == 1)
			{
				_ags = int.Parse(args.values[3]);
				qspu.InitQueueSpeedUp(type, index, int.Parse (args.values[3]));
			}
			else
			{
				qspu.InitQueueSpeedUp(type, index, -1);
			}
			
			if(QueueTimeUI.Instance != null)
			{
				QueueTimeUI.Instance.Panel.gameObject.SetActive(false);
			}
		}
		else
		{
			// Any other state sends the request directly, with the state as the first value, and
			// state 3 first pushes message 71. A type 1 record with args sends its first arg;
			// others send "0".
			if(QueueTState == 3)
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(71,false);
			}
			
			if(TimeInfo.args!=null && TimeInfo.type == 1)
			{
				GameSendMsg.C2SQueueTimeSpeedUp(QueueTState, type, index, 0, TimeInfo.args.values[0],1);
			}else
			{
				GameSendMsg.C2SQueueTimeSpeedUp(QueueTState, type, index, 0, "0",1);
			}
		}
		
	}
	
	/**
	 * 请求时间队列
	 */public void QuestQueueTimeInfo (QueueTimeType queueType)
	 {
		
		// Shows the bare row: the icon, background, button and transparent sprite are hidden and
		// the name moves to y = 8. _ags keeps its previous value for the lookup.
		QTimeType = queueType;
		Ditu.gameObject.SetActive(false);
		Iconbol = false;
		sprIcon.gameObject.SetActive(false);
		
		Ditu.gameObject.SetActive(false);
		sprIconBg.gameObject.SetActive(false);
		
		timeListBtn.gameObject.SetActive(false);
		
		TouMingDiSpr.gameObject.SetActive(false);
		
		labName.color = new Color(215 / 255F, 244 / 255F, 212 / 255F);
		labName.transform.localPosition = new Vector3((labName.transform.localPosition).x, 8, 0);
		
		
		
		InitQueueTimeList();
	}
	
	/**
	 * 初始化传递参数
	 */
	public void QueueTimeInfo(QueueTimeType queueType,bool sprIconStatebol=true,bool BtnStatebol=true,int backWidth= 0,int foregWidth=0,int _agss=-1)
	{
		
		// Kept for the record lookup, which uses it only for building queues.
		_ags = _agss;
		QTimeType = queueType;
		timeListBtn.name = ("queueTime"+(int)queueType);
		
		bol = false;
		
		Iconbol = sprIconStatebol;
		if(Iconbol == false)
		{
			sprIcon.gameObject.SetActive(false);
			
			sprIconBg.gameObject.SetActive(false);
			
			Ditu.gameObject.SetActive(false);
			
		}
		
		if(BtnStatebol == false)
		{
			timeListBtn.gameObject.SetActive(false);
		}
		InitQueueTimeList();
		GUIDebugger.AddDebugString("初始化时间队列");
	}

	
	/// <summary>
	/// 初始化队列
	/// </summary>
	private void InitQueueTimeList()
	{
		// Building queues look up by _ags; every other type passes -1.
		net_pb.PBQueueTimeInfo info  = null;
		if(QTimeType == QueueTimeType.QUEUE_BUILDING)
		{
			info = Game.QueTimeMgr.GetQueueTimeInfo(QTimeType,_ags);
		}
		else
		{
			info = Game.QueTimeMgr.GetQueueTimeInfo(QTimeType, -1);
		}
		
		
		
		if(info == null)
		{
			// With no record, the row detaches the guide panel and hides itself.
			StopShowGuidePanel();
			gameObject.SetActive(false);
			
			
			return;
		}
		
		this.type = info.type;
		
		this.TimeInfo = info;
		this.index = info.index;
		this.args = info.args;
		this.IsHelp = info.is_helped;
		
		
		// The server time value is divided by 1000 before the subtraction. For example, an endTime
		// of 1,000,500 against 1,000,000,000 leaves 500 seconds.
		d_delta = info.endTime - Game.GetServerTimeSeconds() /1000;
		
		AllTime = info.finalTime - info.beginTime;
		
		
		// An end time already passed shows zero.
		if(d_delta <= 0)
		{
			d_delta = 0;
		}
		
		
		
		
		string iconurl = ExlField_SlotsType.GetSlotsIcon(type);
		sprIcon.mainTexture = Resources.Load(iconurl) as Texture;
		
		string bkUrl = ExlField_SlotsType.GetBackground((int)QTimeType);
		Ditu.mainTexture = Resources.Load(bkUrl) as Texture;
		InitInfo();
		
		bol=true;
	}
	
	
	
	/// <summary>
	/// 显示详细信息
	/// </summary>
	private void InitShowInfo()
	{
		// Fills the detail format string with the args. Forging rows with three or more args use
		// only the third, and with no args the text is shown unformatted.
		string showString = ExlField_SlotsType.GetSlotsShowInfo(type);
		if(args == null || args.values.Count == 0)
		{
			labName.text = showString;
		}
		else
		{
			if(QTimeType == QueueTimeType.QUEUE_FORGING )
			{
				if(args.values.Count >=3)
				{
					labName.text = string.Format(showString,args.values[2]);
				}else
				{
					labName.text = string.Format(showString, args.values.ToArray());
				}
			}
			else
			{
				labName.text = string.Format(showString, args.values.ToArray());
			}
		}
	}
	
	/// <summary>
	/// 显示图片上面的信息
	/// </summary>
	private void InitInfo()
	{
		
		// Refreshes the button before the label switches back to the type text.
		QueueTimeStateInit();
		
		labName.text = ExlField_SlotsType.GetSlotsShowType(type);
		
	}
	
	
	/// <summary>
	/// 获取加速按钮状态
	/// </summary>
	/// <returns>The btn state.</returns>
	
	
	public int QueueBtnState()
	{
		// Returns 1 when the whole seconds left are under FreeTime. The cast truncates, so 299.9
		// counts as 299.
		if((int)d_delta<FreeTime)
		{
			return 1;
		}
		return 0;
	}
	//返回剩余时间
	public int QueueTimeSpare()
	{
		// Seconds left beyond the free window: with FreeTime 300, 420 left gives 120, and anything
		// under 300 gives 0.
		if((int)d_delta<FreeTime)
		{
			return 0;
		}
		return (int)d_delta-FreeTime;
	}
	//获得队列剩余时间(提示文字用)
	public int GetQueueTimeLeft()
	{
		// Only type 1 subtracts the free window; other types report the raw seconds left.
		if(TimeInfo!=null && TimeInfo.type == 1)
		{
			if((int)d_delta < FreeTime)
			{
				return 0;
			}
			else 
			{
				return (int)d_delta-FreeTime;
			}
		}
		return (int)d_delta;
	}
	
	/// <summary>
	/// 队列按钮状态设置.
	/// </summary>
	private void QueueTimeStateInit()
	{
		// The order matters. A type 1 queue inside the free window is state 2 even if help is
		// possible. State 3 needs a help-capable type, no help yet and alliance membership.
		// Anything else is state 1. State 3 leaves the slider sprite as the previous state set it.
		int helptime = ExlField_SlotsType.GetSlotsSupportHelp(type);
		if((int)d_delta < FreeTime && type == 1)
		{
			QueueTState = 2;
			timeListBtnLab.text = ExlDataMgr.GetText(1122);
			timeListBtnLab.color = new Color(1f, 1f, 1f, 1f);
			timeListBtn.normalSprite = "TY-ANhuang_01";
			timeListBtn.hoverSprite = "TY-ANhuang_01";
			timeListBtn.pressedSprite = "TY-ANhuang_02";
			timeListBtnSpr.spriteName = "TY-ANhuang_01";
			sliderForeg.spriteName = "JD-jindutiao_zi";
		}
		else if(helptime == 1 && IsHelp == 0 && Game.AlliancesMgr.AllianceState == true)
		{
			QueueTState = 3;
			
			timeListBtnLab.text = ExlDataMgr.GetText(4200);
			timeListBtnLab.color = new Color(1f, 1f, 1f, 1f);
			timeListBtn.normalSprite = "TY-ANlv_01";
			timeListBtn.hoverSprite = "TY-ANlv_01";
			timeListBtn.pressedSprite = "TY-ANlv_02";
			timeListBtnSpr.spriteName = "TY-ANlv_01";
		}
		else
		{
			QueueTState = 1;
			timeListBtnLab.text = ExlDataMgr.GetText(1086);
			
			timeListBtn.normalSprite = "TY-ANlan_01";
			timeListBtn.hoverSprite = "TY-ANlan_01";
			timeListBtn.pressedSprite = "TY-ANlan_02";
			timeListBtnSpr.spriteName = "TY-ANlan_01";
			sliderForeg.spriteName = "TY-duilie_lansejindu_01";
		}
		
	}
	
	
	private double d_delta = 0;   //计时器
	
    private bool changebol = false;
	
	private void Update()
	{
		if(bol)
		{
			// The label shows the value from before this frame's subtraction.
			timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)d_delta);
			d_delta -= Time.deltaTime;
			
			
			
			double curThingTime = AllTime - d_delta;
			// Filled share of the full duration: an AllTime of 600 with 150 left gives 0.75.
			queueSlider.value = (float)(curThingTime / AllTime);
			
			if(d_delta<=0)
			{
				GUIDebugger.AddDebugString("倒计时已经结束");
				StopShowGuidePanel();
				// Clearing bol stops all ticking, so the end is reported only once.
				d_delta = 0.1f;
				bol = false;
				
				if(TimeInfo.type == 1 && TimeInfo.args != null)//特殊处理建筑帮助
				{
					GameSendMsg.C2SQueueTimeOver(type,index,DateTime.UtcNow.Ticks,TimeInfo.args.values[0]);
				}
				else
				{
					GameSendMsg.C2SQueueTimeOver(type,index,DateTime.UtcNow.Ticks,"0");
				}
			}
			QueueTimeStateInit();
			
			// This timer uses NGUI's RealTime, so unlike the countdown above it ignores
			// Time.timeScale.
			TICKT_TIME -= RealTime.deltaTime;
			
			if(TICKT_TIME <= 0)
			{
				// Alternates the detail text from InitShowInfo with the type text from InitInfo,
				// three seconds each.
				if(changebol)
				{
					InitShowInfo();
					
					TICKT_TIME = 3;
					changebol = false;
				}
				else
				{
					
					InitInfo();
					
					TICKT_TIME = 3;
					changebol = true;
				}
			}
			
			//拯救按钮倒计时时间和刷新免费时间
			if((int)d_delta < FreeTime && ifRefreshFreeTime && ifRefreshFreeTime)
			{
				ifRefreshFreeTime = false;
				QueueTimeStateInit();
				
			}
		}
	}
	
	/// <summary>
	/// 引导界面被销毁的时候 结束滑动  与父级脱离
	/// </summary>
	public void StopShowGuidePanel()
	{
		// Acts only when the button's parent is named "Panel". The button moves up to that
		// object's parent and loses its UIEventProcess, then the "Panel" object is destroyed;
		// otherwise nothing changes.
		GameObject parentPare = timeListBtn.gameObject.transform.parent.gameObject;
		if(parentPare.name == "Panel")
		{
			timeListBtn.transform.parent = parentPare.transform.parent;
			
			UIEventProcess tempEven = timeListBtn.gameObject.GetComponent<UIEventProcess>();
			UnityEngine.Object.Destroy(tempEven);
			
			
			UnityEngine.Object.Destroy(parentPare);
		}
		
	}
}
