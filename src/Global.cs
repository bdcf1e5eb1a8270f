/*
 * Persistent bootstrap component for the game. Start fixes the frame rate and screen sleep, starts
 * the SDK hooks, then loads game data and texts and prepares the login scene. Once _Inited is set,
 * Update drives the Game singleton every frame and also runs a ping watchdog: GamePing arms a
 * two-stage timer, and if no new ping restarts it in time, a disconnect dialog offers a relogin.
 * Every relogin path clears local data, re-inits the game and loads the "Login" scene. Battle
 * rewards are queued and shown after a short delay.
 */
using UnityEngine;
using System.Collections;
using net_pb;
using System;
using System.Collections.Generic; 

public class Global : MonoBehaviour {
    /// <summary>
    /// Seconds spent in state 2 before a missed reply is counted; SEND_TICKT_TIME is the wait in
    /// state 1 before server time is requested.
    /// </summary>
    const float ACCEPT_TICKT_TIME = 18;
    const float SEND_TICKT_TIME = 5;
    /// <summary>
    /// Number of missed waits before the disconnect dialog appears; with 1, the first miss triggers
    /// it.
    /// </summary>
    const int COUNT_MAX = 1;

	[HideInInspector]
	public BundleDownLoadControl bundleDownLoadControl;
	BundleConfig bundleConfig;
	LocalBundleControl localBundleControl;
    public bool _Inited = false;
    bool PingState = false;
    public bool SendPing = true;
    /// <summary>
    /// Watchdog stage: 1 means waiting to send the time request and 2 means waiting for a reply;
    /// Update acts on no other value.
    /// </summary>
    int state = 0;
    float currTime = 23f;
    int Count = 0;
    int count;
    bool isPausd = true;
    float time = Game.GetServerTimeSeconds();
	/// <summary>
	/// Assigned in Awake, so Instance stays null until a Global has awakened and then points at the
	/// latest one.
	/// </summary>
	static Global _instance;//必须是static变量
	public static bool Bi_data_Log = true;//bi数据上报控制，读服务器记录
	public static Global Instance {
		get {
            return _instance;
		}
	}
	
	void Awake ()
	{
		_instance = this;
	}
	
	void OnEnable ()
	{
		Singleton<Game>.Instance.GamePing += GamePing;
		// Arms the watchdog at once on enable, instead of waiting for the first GamePing event.
		GamePing ();
		Game.ClientNetWork._SocketNetWork.OnSocketDidConnectError += OnDidConnectError;
		Singleton<Game>.Instance.ReLoginAfterUpdateEvent += ReLoginAfterUpdateDate; //热更新增加
		Singleton<Game>.Instance.ReAccountLoginAfterUpdateEvent += ReAccountLoginAfterUpdate; //热更新增加
	}
	void OnDisable ()
	{
		Singleton<Game>.Instance.GamePing -= GamePing;
		Game.ClientNetWork._SocketNetWork.OnSocketDidConnectError -= OnDidConnectError;
		Singleton<Game>.Instance.ReLoginAfterUpdateEvent -= ReLoginAfterUpdateDate; //热更新增加
		Singleton<Game>.Instance.ReAccountLoginAfterUpdateEvent -= ReAccountLoginAfterUpdate; //热更新增加
	}
	// Use this for initialization
	void Start ()
	{ 
		Application.targetFrameRate = 45;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		DontDestroyOnLoad (gameObject);
		
		bundleDownLoadControl = gameObject.GetComponent<BundleDownLoadControl> ();  
		FunPlus_SDK funPlus = FunPlus_SDK.Instance;
		if (funPlus == null) {
			funPlus = gameObject.GetComponent<FunPlus_SDK>();
		}
		if (funPlus != null) {
			funPlus.InitSdk();
		}
		// the pay bridge's handlers of the charge counts and the offers' condition times
		SdkforWin.init();
		
		
		BeginInitGame();

	} 
	
	void BeginInitGame()
	{
		// 进来就检测系统语言，如果是中文直接设置中文语言
		string oldName = PlayerPrefs.GetString("SystemLanguage");
		// Runs only when no language is stored yet, so a saved choice is never replaced by the
		// system language.
		if (oldName == null || oldName == string.Empty) {
			PlayerPrefs.SetString("SystemLanguage", checkLanguage(Application.systemLanguage.ToString()));
		}
		
		Singleton<Game>.Instance.InitGameClient();
		
		GameObject loginMainObj = GameObject.Find ("LoginMain"); 
		LoginMain loginMain = null;
		if ( loginMainObj != null )
		{ 
			loginMain = loginMainObj.GetComponent<LoginMain> ();
			if ( loginMain != null )
			{ 
				loginMain.LoginUI.InitState ();
			}
		}
		
		bundleDownLoadControl = gameObject.GetComponent<BundleDownLoadControl> ();
		Singleton<Game>.Instance.InitBaseData();
		Singleton<Game>.Instance.InitBaseGame ();
		
		Singleton<GameTexts>.Instance.Init ("");		
		Singleton<LoginTipsText>.Instance.InitTipsText();
		
		if (loginMain != null && Singleton<GameTexts>.Instance.IsExistsLanguage)
		{
		    loginMain.TipTextLabel.transform.parent.gameObject.SetActive(true);
		}
		   
		// Set before the LoginMain checks below, so Update starts driving the game even when no
		// LoginMain object exists.
		_Inited = true;
		
		if (loginMainObj == null)
		{ 
			return;
		}
		
		// Retries the component lookup when the earlier attempt found the object but no LoginMain
		// on it.
		if ( loginMain == null )
		{ 
			loginMain = loginMainObj.GetComponent<LoginMain> ();
		}
		
		if ( loginMain != null )
		{
			loginMain.InitGameLoginMain();
		}
		
	}
	
	// Update is called once per frame
	void Update () {
        if(!_Inited)
        {
            return;
        } 
        time = Game.GetServerTimeSeconds();
        Game.UpdateLocalServerTime(Time.deltaTime);
		Singleton<Game>.Instance.Update ();
        // Trace: GamePing sets state 1 with currTime 0. After more than 5 s, GetServerTimes is
        // sent and the state becomes 2. After more than 18 s more, Count reaches 1, the dialog
        // opens if SendPing is set, and PingState turns false, which stops the timer. A fresh
        // GamePing before then restarts at state 1. While SendPing is false, Count keeps rising
        // every 18 s and no dialog appears.
        if (PingState && Singleton<Game>.Instance.EnterGameServerState)
        {
            currTime += Time.deltaTime;
            switch(state)
            {
                case 1:
                    if (currTime > SEND_TICKT_TIME)
                    {
                        
                        Singleton<Game>.Instance.GetServerTimes();
                         
                        currTime = 0; 
                        state = 2;
                    }
                    break;
                case 2:
                    if (currTime > ACCEPT_TICKT_TIME)
                    {
                        Count++;
                        if (Count >= COUNT_MAX && SendPing == true)
                        {
                            CreatMessageCase();
                            PingState = false;
                        }
                        currTime = 0;
                    }
                    break;
            }

           
        }
		// Escape is routed to the Android back-button handler; it is also handled in the Windows
		// editor and player.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor ||  Application.platform == RuntimePlatform.WindowsPlayer)
		{ 
			if (Input.GetKeyDown(KeyCode.Escape))
			{
			   Game.AndroidBackBtnMgr.OnAndroidBtnBackClicked();
			}
		}
	}
	
	/// <summary>
	/// Works first-in, first-out with Invoke: each ShowRewardForBattle call enqueues one list and
	/// schedules one dequeue 1.5 s later, so rewards are shown in the order they arrived.
	/// </summary>
	public Queue<net_pb.PBRewardList> RewardForBattleStack = new Queue<net_pb.PBRewardList>(); //资源 和 船的奖励
	public void ShowRewardForBattle(net_pb.PBRewardList pbRewardList)
	{
		if(null == RewardForBattleStack)
		{
			RewardForBattleStack = new Queue<PBRewardList>();
		}
		RewardForBattleStack.Enqueue(pbRewardList);
		
		Invoke("ShowGetRewardUI", 1.5f);
	}
	
	void ShowGetRewardUI()
	{
		Singleton<GetResAndGoosMgr>.Instance.ItemUpDateForBattle(RewardForBattleStack.Dequeue().reward);
	}
	
	void OnApplicationFocus()
	{
	}
	
	void OnApplicationPause()
	{
	} 
	
	
	public void GamePing()
	{ 
		currTime = 0;
		PingState = true;
		Count = 0; 
        state = 1;    
	}
	
	
	/// <summary>
	/// Puts the watchdog straight into the missed state: state 2, the timer already at the
	/// threshold and Count at the maximum. The dialog then opens on the next Update where PingState
	/// is set and the game server has been entered.
	/// </summary>
	void OnDidConnectError(string error){ 
		state = 2;
		currTime = ACCEPT_TICKT_TIME; 
		Count = COUNT_MAX;
        
        try
        {
        GUIDebugger.AddDebugString("WarshipSocketConnect   NotConnect:" + Singleton<Game>.Instance.CurrUrl);
        }
        catch(Exception ex)
        {
            Debug.Log("Socket Connect Error Send RUM Error : " + ex.ToString());
        }
	} 
	
	public void CreatMessageCase()
	{
		MessageCase messageCase = new MessageCase();
		// The dialog is parented to the camera that renders the "MyUI" layer.
		GameObject cam = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
        if (cam != null)
        {
            // Both callbacks relogin, so closing the dialog either way restarts from the login
            // scene.
            messageCase.ShowSingleBtnDisConnect(ExlDataMgr.GetText(1), cam, delegate(object obj)
            {
                ReLogin();
            }, delegate(object obj)
            {
                ReLogin();
            }, null, null, true, false);
        }
	}
	
	/// <summary>
	/// Resets the entered flag, clears local data, forces a garbage collection, re-inits the game
	/// and loads the "Login" scene.
	/// </summary>
	void ReLogin()
	{ 
		Singleton<Game>.Instance._EnterGamed = false;
		Singleton<Game>.Instance.ClearLocalData();
		GC.Collect();
		Singleton<Game>.Instance.InitGame ();
		Application.LoadLevel("Login");
	}
	
	void ReLoginAfterUpdateDate ()
	{ 
		GameDebug.Log("更新版本后进入游戏", "MyDebug=");
		Singleton<Game>.Instance._EnterGamed = false;
		Singleton<Game>.Instance.ClearLocalData();
		GC.Collect();
		Singleton<Game>.Instance.InitGame ();
		Application.LoadLevel("Login");
	}
	//切换账号热更新后，重新登陆
	void ReAccountLoginAfterUpdate() {
		// Clears the auth type, then runs the same relogin sequence as after an update.
		Singleton<Game>.Instance.AuthType = AUTH_TYPE._AUTH_NONE;
		GameDebug.Log("切换账号后进入游戏", "MyDebug=");
		this.ReLoginAfterUpdateDate();
	}
	/// <summary>
	/// Empty or null gives "English", both Chinese variants give "Chinese", and any other name
	/// passes through, e.g. "French" stays "French".
	/// </summary>
	public static string checkLanguage(string name) {
		if (string.IsNullOrEmpty(name)) {
			return "English";
		}
		if (name == "Chinese" || name == "ChineseSimplified") {
			return "Chinese";
		}
		return name;
	}
}
