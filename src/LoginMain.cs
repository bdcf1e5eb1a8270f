/*
 * Runs the login scene's startup as a state machine. Update drives it every frame, gated by bol
 * and keyed on _StepState: step 1 connects to the local server with timed retries, step 2 runs the
 * data and version check once, and step 3 connects to the login server. Game events move it
 * forward: the connect callback sends the version check, the version reply switches to step 2, and
 * version completion calls Login. A session or enter-game reply then stops it. Nothing runs until
 * the background color tween finishes and sets bol.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoginMain : MonoBehaviour
{
    public LoginUI LoginUI;
    public GameObject LoginLoadingUI;
    public GameObject BgSpr;

    public UISlider slider;
    public UILabel ProgressText;
    public EffectUI EffectPanel;

    [HideInInspector]
    public bool isClickAgain;

    const long _GetDownResTimeOunt = 3000;
    /// <summary>
    /// Seconds left before the next connect attempt in steps 1 and 3. It starts at 1, so the first
    /// attempt comes one second after the machine starts, and it is reset to 6 after each attempt.
    /// </summary>
    float _WaitTime = 1;
    /// <summary>
    /// Compared with _TryNum; when the two are equal, retrying stops and an error dialog offers to
    /// start over.
    /// </summary>
    int _MaxWaitTime = 5;
    /// <summary>
    /// Counts connect attempts plus one. Starting from 1, attempts at about 1, 7, 13 and 19 seconds
    /// raise it to 5, so four attempts are made before the dialog.
    /// </summary>
    int _TryNum = 1;

    /// <summary>
    /// Gates all step work in Update. OnFinished and the retry paths set it; running out of
    /// retries, showing the login UI or a session success clears it.
    /// </summary>
    bool bol;
    bool ChangTips;
    float DelayRandomTime = 5;
    float NextRandomTime;

    public UILabel TipTextLabel;

    int _platform;

    float index = 0;
    bool isUpdateSliderValue;
    /// <summary>
    /// 1 connects to the local server, 2 initializes data and checks the version, 3 connects to the
    /// login server.
    /// </summary>
    int _StepState;
    GameObject _CityGameGroup;
    public UIInput InputSendLogin;

    void Awake()
    {
        if (_CityGameGroup == null)
        {
            _CityGameGroup = GameObject.Find("CityGameGroup");
        }
        isClickAgain = false;
        slider.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        if (LoginUI != null)
        {
            LoginUI.gameObject.SetActive(false);
        }

        // Every handler added here is removed in OnDisable. Game holds the delegates, so an
        // unmatched += would leave Game calling into a disabled or destroyed component.
        Game.Instance.CheckGetLaterEvent += CheckGetListSuccess;
        Game.Instance.GetServerVersionEvent += GetServerVersion;
        Game.Instance.CheckVersionOverEvent += CheckVersionOver;

        Game.Instance.SetProgressEvent += SetProgress;
        Game.Instance.OnS2CEnterGameEvt += EnterGame;

        Game.Instance.ExlDataInitEndEvt += EndInitExlData;

        Game.Instance.ReLoginInvalidToken += ReLoginInvalidToken;
        Game.Instance.CreatSessionSuccess += SessionSuccess;
        AudioClip clip = Resources.Load("Musics/backmusic/Loading") as AudioClip;
        if (BackSoundMgr.Instance != null)
        {
            BackSoundMgr.Instance.PlaySound(clip, true);
        }
        if (Global.Instance._Inited)
        {
            if (!_InitGameLoginMain)
            {
                InitGameLoginMain();
            }
        }
    }

    void EnterGame()
    {
        Singleton<LoadingMgr>.Instance.NextScene = GamePlayerConfig.CitySceneName;
        if (GameFps.GetInstance() != null)
        {
            GameFps.GetInstance().logPost(15);
        }
        Loading();
    }

    void EndInitExlData()
    {
        if (!TipTextLabel.transform.parent.gameObject.activeSelf)
        {
            TipTextLabel.transform.parent.gameObject.SetActive(true);
        }
    }

    void OnDisable()
    {
        Game.Instance.CheckGetLaterEvent -= CheckGetListSuccess;
        Game.Instance.GetServerVersionEvent -= GetServerVersion;
        Game.Instance.CheckVersionOverEvent -= CheckVersionOver;

        Game.Instance.SetProgressEvent -= SetProgress;
        Game.Instance.OnS2CEnterGameEvt -= EnterGame;

        Game.Instance.ExlDataInitEndEvt -= EndInitExlData;

        Game.Instance.ReLoginInvalidToken -= ReLoginInvalidToken;
        Game.Instance.CreatSessionSuccess -= SessionSuccess;
    }

    bool _InitGameLoginMain = false;
    public void InitGameLoginMain()
    {
        Debug.Log("===============================InitGameLoginMain");
        _platform = Singleton<GamePlayerConfig>.Instance.GetInteger("Platform");

        slider.value = index;
        Game.Instance.EnterGameState = false;
        Game.Instance.CheckSocketServerIp = false;
        TweenColor tw = BgSpr.GetComponent<TweenColor>();
        // bol only becomes true when this tween finishes, so the state machine and the progress
        // slider wait for the background fade.
        EventDelegate.Add(tw.onFinished, OnFinished);
        this.EffectPanel.InitEffectUI();
        // Switching server always restarts from step 1 with a new local-server connection. Any
        // AuthType other than 0 goes straight to the data and version step.
        if (Singleton<Game>.Instance.IsOnClickSwtichServer)
        {
            Singleton<Game>.Instance.AuthType = 0;
        }
        if (Singleton<Game>.Instance.AuthType == 0)
        {
            _StepState = 1;
        }
        else
        {
            _StepState = 2;
        }
        _InitGameLoginMain = true;
    }
    public void OnFinished()
    {
        slider.gameObject.SetActive(true);
        this.LoginLoadingUI.gameObject.SetActive(true);
        bol = true;

        ChangTips = true;
    }

    void ReLoginInvalidToken()
    {
        // Resets to step 1 with _WaitTime and _TryNum at 0. A reconnect is tried on the next
        // frame, and five attempts are made before the dialog. Clearing StartCheckVersion lets
        // step 2 run again.
        Singleton<Game>.Instance.AuthType = 0;
        bol = true;
        _WaitTime = 0;
        _TryNum = 0;
        StartCheckVersion = false;
        Singleton<Game>.Instance.CheckSocketServerIp = false;
        _StepState = 1;
    }

    void SessionSuccess()
    {
        // AuthType 0 sessions are ignored here; for them the flow continues in LoginUI, which
        // subscribes to the same event.
        if (Singleton<Game>.Instance.AuthType == 0)
        {
            return;
        }

        InitQuest();

        bol = false;
        this.LoginUI.SessionSuccess();
    }

    void CheckVersionOver()
    {
        Login();
    }

    void Update()
    {
        // Runs regardless of bol: once OnFinished sets ChangTips and translations are ready, a new
        // tip is drawn every DelayRandomTime seconds (5).
        if (ChangTips && Time.time > NextRandomTime && GameTexts.InitedTranslation)
        {
            NextRandomTime = DelayRandomTime + Time.time;
            TipTextLabel.text = ExlDataMgr.GetTranslation(Singleton<LoginTipsText>.Instance.RandomText());
        }

        if (!bol)
        {
            return;
        }
        if (_StepState == 1)
        {
            Singleton<Game>.Instance.InitGame();
            OnProgress(GameTexts.ConnectServer);
            // ConnectCallBack sets CheckSocketServerIp, which ends the retries; the step itself
            // only changes when a version or server-list reply arrives.
            if (!Singleton<Game>.Instance.CheckSocketServerIp)
            {
                _WaitTime -= Time.deltaTime;
                if (_WaitTime <= 0)
                {
                    try
                    {
                        if (Game.ClientNetWork.IsConnected())
                        {
                            Game.ClientNetWork.SocketClose();
                        }
                        // Any open socket is closed first, so each attempt opens a new connection.
                        // Exceptions from closing or connecting are only logged and still count as
                        // an attempt.
                        Game.ClientNetWork.SocketConnect(GameIpConfig.LocalServerIp, GameIpConfig.LocalPort, ConnectCallBack);
                    }
                    catch (System.Exception ex)
                    {
                        Debug.Log("---client socket close error ==== " + ex);
                    }
                    _WaitTime = 6;
                    _TryNum = _TryNum + 1;
                }
                // bol is cleared in the same frame that _TryNum reaches the limit, so the equality
                // check cannot be skipped past.
                if (_TryNum == _MaxWaitTime)
                {
                    bol = false;
                    LittleLoading.Close();
                    MessageCase mc = new MessageCase();
                    GameObject mainGUI = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
                    if (mainGUI != null)
                    {
                        // OK calls TryConnectAgain, which resets the counters and sets bol,
                        // restarting the four-attempt cycle.
                        mc.ShowSingleBtn(ExlDataMgr.GetText(1), mainGUI, new MessageCase.OnOK(delegate(System.Object obj)
                        {
                            TryConnectAgain();
                        }
                        ));
                    }
                }
            }
        }
        if (_StepState == 2)
        {
            // StartCheckVersion makes InitGameInfo run once per entry into step 2.
            if (StartCheckVersion)
            {
                return;
            }
            StartCheckVersion = true;
            OnProgress(GameTexts.InitGame);
            InitGameInfo();
        }
        else if (_StepState == 3)
        {
            Singleton<Game>.Instance.InitGame();
            OnProgress(GameTexts.ConnectServer);
            // Unlike step 1, there is no connected flag here: attempts repeat every 6 seconds
            // until SessionSuccess clears bol or the try count hits the limit.
            _WaitTime -= Time.deltaTime;
            if (_WaitTime <= 0)
            {
                try
                {
                    if (Game.ClientNetWork.IsConnected())
                    {
                        Game.ClientNetWork.SocketClose();
                    }
                    Game.ClientNetWork.SocketConnect(GameIpConfig.LoginServerIp, GameIpConfig.LoginServerPort);
                }
                catch (System.Exception ex)
                {
                    Debug.Log("---client socket close error ==== " + ex);
                }
                _WaitTime = 6;
                _TryNum = _TryNum + 1;
            }
            if (_TryNum == _MaxWaitTime)
            {
                bol = false;
                LittleLoading.Close();
                MessageCase mc = new MessageCase();
                GameObject mainGUI = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
                if (mainGUI != null)
                {
                    mc.ShowSingleBtn(ExlDataMgr.GetText(1), mainGUI, new MessageCase.OnOK(delegate (System.Object obj)
                    {
                        TryConnectAgainGameServer();
                    }
                    ));
                }
            }
        }
    }

    void InitResCompute()
    {
        TotalResCount += 2;

        beforePeopleList = CityMainManager.GetPeopleDataByType(EWalkPeopleType.EMOVE);
        if (beforePeopleList != null)
        {
            TotalResCount += beforePeopleList.Count;
        }
        TotalResCount++;
        initedResState = 2;
    }

    bool initedRes;
    int TotalResCount = 0;
    int initedResState = 1;
    GameObject _oldprefab;
    List<int> beforePeopleList;
    bool StartCheckVersion;

    void InitGameInfo()
    {
        // DataLoaderFlag 1 loads table data at once. If ResLoaderFlag is also 1, the update check
        // is skipped and Login runs right away.
        if (GameDataLoaderConfig.DataLoaderFlag == 1)
        {
            Singleton<Game>.Instance.InitData();
        }

        if (GameDataLoaderConfig.DataLoaderFlag == 1 && GameDataLoaderConfig.ResLoaderFlag == 1)
        {
            Login();
            return;
        }
        GameDebug.Log("检查更新", "MyDebug=");
        if (Loadddd.Instance != null)
        {
            // IsHotUpdate is cleared before use, so after one hot update the next pass runs the
            // streaming-asset check instead.
            if (Game.CheckVersionMgr.IsHotUpdate)
            {
                Game.CheckVersionMgr.IsHotUpdate = false;
                Loadddd.Instance.InitEnterGame();
            }
            else
            {
                Loadddd.Instance.CheckIfMoveStreamingAsset();
            }
        }
        else
        {
            GameObject _oldprefab = GameAssetCache.LoadPrefab("Prefabs/Update_GD/Update_GD", false, true) as GameObject;
            GameObject _newprefab = GameObject.Instantiate(_oldprefab);
            Singleton<GameDataLoader>.Instance.flag = 2;
            Loadddd loadddd = _newprefab.GetComponent<Loadddd>();
            if (Game.CheckVersionMgr != null && Game.CheckVersionMgr.IsHotUpdate)
            {
                Game.CheckVersionMgr.IsHotUpdate = false;
                loadddd.InitEnterGame();
            }
            else
            {
                loadddd.CheckIfMoveStreamingAsset();
            }
        }
    }

    void SetProgress(float value, string text)
    {
        if (slider != null)
        {
            slider.value = value;
            
        }
        // An empty text updates only the slider and leaves the previous message on screen.
        if (text != string.Empty && ProgressText != null)
        {
            ProgressText.text = ExlDataMgr.GetTranslation(text);
        }
    }

    void OnProgress(string text)
    {
        if (ProgressText != null)
        {
            ProgressText.text = ExlDataMgr.GetTranslation(text);
        }
    }
   
    public void Loading()
    {
        slider.value = 0;
        slider.gameObject.SetActive(true);
        if (this.LoginUI != null)
        {
            this.LoginUI.gameObject.SetActive(false);
        }
        this.LoginLoadingUI.gameObject.SetActive(true);
        this.LoginLoadingUI.GetComponent<LoginLoadingUI>().Init();

        // Reads role and server ids from the enter-game reply, so Game.Instance.ays_EnterGame must
        // be filled before Loading is called.
        LocalPushManager.instance.SetAccountNameAndServiceName(Game.Instance.ays_EnterGame.roleInfo.role_id.ToString(), Game.Instance.ays_EnterGame.roleInfo.serverId.ToString());
        LocalPushManager.instance.SetOfflineTips();
    }

    private void TryConnectAgain()
    {
        LittleLoading.Open(-1);
        Game.Instance.CheckSocketServerIp = false;
        bol = true;
        _WaitTime = 1;
        _TryNum = 1;
    }

    void TryConnectAgainGameServer()
    {
        LittleLoading.Open(-1);
        Game.Instance.CheckSocketServerIp = false;
        bol = true;
        _WaitTime = 1;
        _TryNum = 1;
    }

    void ConnectCallBack()
    {
        // Marks the socket as connected so step 1 stops retrying, then asks the server to check
        // the client version; GetServerVersion later moves the machine to step 2.
        Game.Instance.CheckSocketServerIp = true;
        GameDebug.Log("发送版本验证信息" + GamePlayerConfig.ClientVersion, "MyDebug=");
        GameSendMsg.C2SCheckVersion(GamePlayerConfig.ClientVersion);
        Singleton<Game>.Instance.CurrTime = Game.GetServerTimeSeconds();
        Singleton<Game>.Instance.BeginGetResList = true;
    }

    void CheckGetListSuccess()
    {
        GameDebug.Log("收到服务器列表", "MyDebug=");
        // The server list advances to step 2 only when both loader flags are 1; otherwise the
        // version reply does it.
        if (GameDataLoaderConfig.DataLoaderFlag == 1 && GameDataLoaderConfig.ResLoaderFlag == 1)
        {
            _StepState = 2;
        }
    }

    void GetServerVersion()
    {
        GameDebug.Log("收到服务器版本", "MyDebug=");
        _StepState = 2;
    }


    void Login()
    {
        // Quests are rebuilt on every login path. AuthType 1 then goes to step 3 to connect to the
        // login server instead of showing UI.
        InitQuest();
        if (Singleton<Game>.Instance.AuthType == 1)
        {
            _StepState = 3;
            return;
        }
        if (!isClickAgain)
        {
            // TestLogin 1 hides the slider and loading UI for manual device login; TestLogin 0
            // starts the automatic SDK login.
            if (Singleton<GamePlayerConfig>.Instance.GetInteger("TestLogin") == 1)
            {
                slider.value = 1;
                slider.gameObject.SetActive(false);
                this.LoginLoadingUI.gameObject.SetActive(false);
            }

            if (_platform == 0)
            {
                this.LoginUI.gameObject.SetActive(true);
            }
            if (Singleton<GamePlayerConfig>.Instance.GetInteger("TestLogin") == 0)
            {
                this.LoginUI.AutoLogin();
            }
           
            
            bol = false;
        }
        else
        {
            // Reached after LoginUI's reconnect sets isClickAgain; it sends login type 1 with the
            // device code typed into InputSendLogin.
            GameSendMsg.DeviceCodeGameLogin(1, InputSendLogin.value);
        }
    }

    void InitQuest()
    {
        Game.QuestMgr.Clear();
        Game.QuestMgr.InitEmpireQuestList();
    }
}
