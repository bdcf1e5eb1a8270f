/*
 * Runs the main HUD that switches between the world map and the home city, and manages the panels
 * and windows opened over it. Full-screen panels go on uiPanelStack, windows stacked on top go on
 * uiWindowsStack, and a single pop-up is held in winObj. The close methods pop these and bring
 * back the scene background once the panel stack is empty. _OpenedPath remembers the last opened
 * path, so a path-based open of that same path returns null until a close method clears it. Most
 * opens wait two frames in a coroutine before a finish step closes BackPanel and fires the guide
 * events. OnEnable and OnDisable pair their Game event subscriptions, and the radar lights are
 * rebuilt from the pirate and watch-tower lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class WorldUIMain : MonoBehaviour
{
	/// <summary>
	/// Close styles of CloseUIWindow: 0 slides the window out, any other value closes it at once.
	/// </summary>
	public enum ModuleName
	{
		DockSendBack
	}

	public static class UI_WINDOW_TYPE
	{
		public const int UI_DOCK_WINDOW = 0;
	}

	public static class UIType
	{
		public const int MiracleHistoryUI = 0;
	}

	/// <summary>
	/// MainBtnSprite gets worldSpriteName after a switch into the world and citySpriteName after a
	/// switch into the city, or when OnSceneChange closes panels on the city side.
	/// </summary>
	private const string citySpriteName = "SJ-huicheng_01";
	private const string worldSpriteName = "ZJM-map";
	private const string worldViewSpriteName = "show";
	private const string worldUnViewSpriteName = "full";

	public GameObject[] UIObjects;
	public GameObject TopWorldUI;
	public WorldTop WorldTopUI;
	public GameObject TopCityUI;
	public WorldBottomCity BottomUI;
	public GameObject TopRight;
	public GameObject TopRightTimeQueueObj;

	public GameObject TopWorldPanel;
	public GameObject BottomCityPanel;
	public GameObject CenterCityUI;
	public ChatUI chatui;

	public UISprite MainBtnSprite;
	public GameObject MainBtnSpr2;
	public GameObject MainBtnEffect;

	public UITexture RedEffect;
	public UITexture RedKuang;

	/// <summary>
	/// Set by OnUpdateCityEffectByWatchTowerState only on its green path; OpenRedLight uses it to
	/// choose between the green and the red tip.
	/// </summary>
	public bool SomeoneHelpme = false;//是否有人支援我

	public GameObject MenuView;
	public GameObject Queuetime;

	/// <summary>
	/// Assigned in Awake; static helpers such as JudgeIfGuideFix and other scripts reach the HUD
	/// through it, so only the most recently awakened instance is reachable.
	/// </summary>
	public static WorldUIMain Instance;

	/// <summary>
	/// Cache of every ComponentBase made by AddComponentBase, searched by name in GetComponentBase;
	/// closed components are deactivated, not removed, so a path's prefab is instantiated once and
	/// re-shown after that.
	/// </summary>
	private List<ComponentBase> _windowList = new List<ComponentBase>();
	/// <summary>
	/// True while the top and bottom HUD bars are on screen; OnView tweens them out or back and
	/// flips this flag.
	/// </summary>
	public bool isWorldUIView;
	/// <summary>
	/// Tells which scene is showing; Awake seeds it and OnSceneChange flips it at the end of every
	/// completed switch.
	/// </summary>
	public bool isInWorld;
	/// <summary>
	/// When true, a switch back to the city also calls ShowCityWorldPanelActive.
	/// </summary>
	public bool isCityState = false;//是否城堡被覆盖

	public GameObject RedLight;
	public GameObject GreenLight;

	private Vector3 _BottomLocalPos = new Vector3(0, -700, 0);
	private Vector3 _zero = Vector3.zero;
	private Vector3 _TopLocalPos = new Vector3(0, 700, 0);
	private Vector3 _FromScale = new Vector3(0.1f, 0.1f, 0.1f);
	private Vector3 _ToScale = new Vector3(1.0f, 1.0f, 1.0f);
	private Vector3 _ToScaleEnd = new Vector3(0.9f, 0.9f, 0.9f);
	private Vector3 _CloseLocalPos = new Vector3(0, 3000, 0);
	private Vector3 _CloseBottomLocalPos = new Vector3(0, -3000, 0);

	/// <summary>
	/// Full-screen panels in open order; only the top one is kept active, the one below is
	/// deactivated when a panel is pushed and reactivated by CloseLastUIPanel when the top is
	/// popped.
	/// </summary>
	public System.Collections.Generic.Stack<BtnData> uiPanelStack = new System.Collections.Generic.Stack<BtnData>();
	/// <summary>
	/// Windows from OpenWindowsBase; they stay active over each other, and GetWindowCount adds one
	/// for a live winObj.
	/// </summary>
	public System.Collections.Generic.Stack<BtnData> uiWindowsStack = new System.Collections.Generic.Stack<BtnData>();

	[HideInInspector]
	public List<WorldBattleTip> BattleTips = new List<WorldBattleTip>();
	public UILabel ServerTimeLabel;
	/// <summary>
	/// Update rewrites ServerTimeLabel at most once per this many real seconds, using
	/// nextServerTime as the next due time.
	/// </summary>
	private float delayServerTime = 1f;
	private float nextServerTime;

	public GameObject ToMoveBottom;
	public GameObject ToMoveTop;
	public GameObject ToMoveRight;
	public GameObject BottomAll;
	public GameObject QuestGameObject;

	public UICamera _CurrUICamera;

	/// <summary>
	/// Y position of the first battle tip slot; each later slot sits BattleBt lower.
	/// </summary>
	private float BattlePos = -250f;
	private float BattleBt = 80f;

	/// <summary>
	/// Set the first time OnSceneChange arrives in the world, so GetKingID is sent once per
	/// instance.
	/// </summary>
	private bool SendForKingID;

	/// <summary>
	/// Windows popped from uiWindowsStack that wait for CloseWindowsOver, which deactivates and
	/// removes the oldest entry first.
	/// </summary>
	private List<ComponentBase> closeWindowsComp = new List<ComponentBase>();
	/// <summary>
	/// Path of the last panel or window opened; the path-based opens return null when asked for it
	/// again, and the close methods reset it to empty.
	/// </summary>
	private string _OpenedPath = string.Empty;

	void Awake()
	{
		RedLight.GetComponent<UIAnimationCtrl>().SetDepth(50);
		GreenLight.GetComponent<UIAnimationCtrl>().SetDepth(50);
		// OnRenderObject runs its one-time setup while index is 0, so resetting it here re-arms
		// that setup.
		index = 0;
		Instance = this;
		isWorldUIView = true;
		// Seeded as SceneType == ECity and flipped by the OnSceneChange call below, so a city
		// scene ends with isInWorld false.
		isInWorld = Singleton<Game>.Instance.SceneType == ESceneType.ECity;
		isUIPanelOpen = false;
		TopWorldUI.SetActive(false);
		FristIN = true;
		// With isUIPanelOpen false and no data, OnSceneChange runs its full switch; FristIN being
		// true keeps the city branch from sending C2SQuitWorld during this startup call.
		OnSceneChange(null, false);
		// Both checks compare the CVBase level with config thresholds; BuildUpdate runs them again
		// when city data changes.
		JudgeShowBufferBtn();
		JudgeShowTimeQueue();
	}



	void Start()
	{
		// From here on FristIN is false, so every later switch into the city sends C2SQuitWorld.
		FristIN = false;
		// OnView skips any tween it finds null, so the HUD bars cannot slide until Start has
		// fetched these three components.
		tempWorldTopTween = TopWorldPanel.GetComponent<TweenPosition>();
		tempBottomTween = BottomCityPanel.GetComponent<TweenPosition>();
		tempViewBtnTween = MenuView.GetComponent<TweenPosition>();
		GetResourceNumEffect.Instance.Init();
	}

	void OnEnable()
	{
		// Every handler added here is removed in OnDisable; the two lists must stay in step, or a
		// disabled HUD keeps getting callbacks.
		Singleton<Game>.Instance.S2CWorldLandBuildingInfoEvt += OnWorldCityInfo;
		Singleton<Game>.Instance.OnS2CShowWonderInfoEvt += InitWonder;
		Singleton<Game>.Instance.OnAddTrackingPositonEvt += OnAddTrackingPositon;
		Singleton<Game>.Instance.AllianceReinforceMax += OnReinForceCase;
		Singleton<Game>.Instance.S2CMaxRallyCountEvt += OnMaxRallyCount;
		Singleton<Game>.Instance.OnS2CWonderMarchsEvt += WorldWonderViewArmyInfo;
		Singleton<Game>.Instance.OnReloadWatchTowerEvt += OnReloadWatchTower;
		Singleton<Game>.Instance.OnUpdateWatchTowerInfoListEvt += OnUpdateCityEffectByWatchTowerState;
		Singleton<Game>.Instance.OnWatchTowerInfoRmEvt += OnUpdateCityEffectByWatchTowerState;
		// Runs once at enable time so the radar lights match the current watch-tower list without
		// waiting for an event.
		OnUpdateCityEffectByWatchTowerState();
		Singleton<Game>.Instance.QueueTimeFinish += QueueTimeRefresh;
		Singleton<Game>.Instance.S2CFightScriptID += ShowFightTips;
		Singleton<Game>.Instance.PirateAttackEve += PirateAttackMe;
		Singleton<Game>.Instance.ShowWindowEffect += JudgeGuide;
	if(Singleton<Game>.Instance.SocketState == 4 && Global.Instance != null)
            {
                Global.Instance.CreatMessageCase();
            }
		Singleton<Game>.Instance.MainCityDataEvt += BuildUpdate;
	}

	/// <summary>
	/// Shows a battle tip for a server fight event. arg1 passes through as the tip position value
	/// and arg3 as the show type. arg4 decides the slot: 1 maps formation arg5 to its queue order,
	/// 2 and 3 stack under the current outList, and any other value uses arg2 as the order.
	/// </summary>
	void ShowFightTips(net_pb.PBArg3 info)
	{
		// The go-home weak guide check runs first, for CVBase levels from config row 112's Arg1
		// (inclusive) up to its Arg2 (exclusive), except at level 3.
		if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= int.Parse(ExlField_GameConfig.GetArg1(112)) && Game.CityMgr.BuildLevel(BuildingType.CVBase) < int.Parse(ExlField_GameConfig.GetArg2(112)))
		{
			if (Game.CityMgr.BuildLevel(BuildingType.CVBase) != 3)
				JudgeWeakGuide();
		}

		//fightPos,上方最新战报消息 下方队列消息
		int fightPos = info.arg1;
		int order = info.arg2;
		int showType = info.arg3;

		// Tips are suppressed only after the guide check above, so the guide can still appear when
		// tips are off.
		if (!Singleton<Game>.Instance.IsShowBattaleTip)
		{
			return;
		}
		float localY = 0;

		if (info.arg4 == 1)
		{
			// The lookup result is shifted to a 1-based order; a result of -1 or less gives 0 or
			// below, and then arg5 itself is used as the order.
			order = QueueTimeBattleUI.GetOrderByShipFormationID(info.arg5) + 1;
			GameDebug.Log("从第 " + order + " 个出来   编队号： " + info.arg5, "MyDebug=");
			if (order <= 0)
			{
				order = info.arg5;
			}
		}
		if (info.arg4 == 3 || info.arg4 == 2)
		{
			// count is clamped to 1..6: an empty outList still uses slot 1, and more than six
			// entries share slot 6.
			int count = QueueTimeBattleUI.outList.Count;
			if (count == 0)
				count = 1;
			if (count > 6)
				count = 6;

			// Every case computes localY = BattlePos - (count - 1) * BattleBt; count 3 gives -250
			// - 2*80 = -410, and the cap of 6 gives -650.
			switch (count)
			{
				case 1:
					localY = BattlePos - (count - 1) * BattleBt;
					break;
				case 2:
					localY = BattlePos - (count - 1) * BattleBt;
					break;
				case 3:
					localY = BattlePos - (count - 1) * BattleBt;
					break;
				case 4:
					localY = BattlePos - (count - 1) * BattleBt;
					break;
				case 5:
					localY = BattlePos - (count - 1) * BattleBt;
					break;
				default:
					localY = BattlePos - (count - 1) * BattleBt;
					break;
			}

		}
		else
		{
			// Same formula on order with no clamp: order 2 gives -330, and order 0 gives -250 + 80
			// = -170.
			switch (order)
			{
				case 1:
					localY = BattlePos - (order - 1) * BattleBt;
					break;
				case 2:
					localY = BattlePos - (order - 1) * BattleBt;
					break;
				case 3:
					localY = BattlePos - (order - 1) * BattleBt;
					break;
				case 4:
					localY = BattlePos - (order - 1) * BattleBt;
					break;
				case 5:
					localY = BattlePos - (order - 1) * BattleBt;
					break;
				default:
					localY = BattlePos - (order - 1) * BattleBt;
					break;
			}
		}

		// Empty pool: load the prefab, add it under TopRight, keep it in BattleTips and initialise
		// it.
		if (BattleTips.Count == 0)
		{
			GameObject blt = (GameObject)GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldBattleTip", false, true);
			GameObject go = NGUITools.AddChild(TopRight, blt);
			WorldBattleTip temp = go.GetComponent<WorldBattleTip>();
			BattleTips.Add(temp);
			temp.InitBattleTip(fightPos, order, localY, showType);
		}
		else
		{
			// The first inactive tip is reactivated and reused; active tips are skipped, so tips
			// showing at the same time each get their own object.
			foreach (WorldBattleTip tempTip in BattleTips)
			{
				if (!tempTip.gameObject.activeSelf)
				{
					tempTip.gameObject.SetActive(true);
					tempTip.InitBattleTip(fightPos, order, localY, showType);
					return;
				}
			}
			// Every pooled tip is busy, so one more is instantiated and added to the pool.
			GameObject blt = (GameObject)GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldBattleTip", false, true);
			GameObject go = NGUITools.AddChild(TopRight, blt);
			WorldBattleTip temp = go.GetComponent<WorldBattleTip>();
			BattleTips.Add(temp);
			temp.InitBattleTip(fightPos, order, localY, showType);
		}
	}

	/// <summary>
	/// Handler for ShowWindowEffect: whatever the flag, a window effect hides the go-home finger,
	/// the weak guide and the pirate button finger.
	/// </summary>
	private void JudgeGuide(bool temp)
	{
		SetGoHomWeakGuide(false);
		HideWeakGuide();
		SetBattleGuideFalse();
	}


	/// <summary>
	/// Same CVBase range test as ShowFightTips, but without the level-3 exception.
	/// </summary>
	public void JudgeGohomeGuideWhenACLvUPClose()
	{
		if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= int.Parse(ExlField_GameConfig.GetArg1(112)) && Game.CityMgr.BuildLevel(BuildingType.CVBase) < int.Parse(ExlField_GameConfig.GetArg2(112)))
		{
			JudgeWeakGuide();
		}
	}

	/// <summary>
	/// The go-home finger shows only with no exit guide running, no pop-up in winObj, no stacked
	/// window, and the world on screen.
	/// </summary>
	public void JudgeWeakGuide()
	{
		if(UIGuideMgr.Instance!=null && UIGuideMgr.Instance.ISGuideforExit())
		{
			return;
		}
		if (Instance.winObj!=null)
		{
			return;
		}
		if (Instance.uiWindowsStack.Count!=0)
		{
			return;
		}
		if (Instance != null && Instance.isInWorld)
		{
			SetGoHomWeakGuide(true);
		}
	}

	/// <summary>
	/// Showing the finger also hides the pirate button finger, so the two never show together;
	/// hiding it leaves the pirate finger as it is.
	/// </summary>
	public void SetGoHomWeakGuide(bool temp)
	{
		if (GoHomeFinger == null)
		{
			return;
		}
		GoHomeFinger.SetActive(temp);
		if (temp)
		{
			SetBattleGuideFalse();
		}
	}

	public void SetBattleGuideFalse()
	{
		if (WorldTopUI != null)
		{
			WorldTopUI.FindPirateBtn.HideFingerAndEffect();
		}
	}

	/// <summary>
	/// True when the pool is empty or every pooled tip is inactive; a single active tip makes it
	/// false.
	/// </summary>
	public bool HaveNoBattleTips()
	{
		bool noTips = true;
		if (BattleTips.Count == 0)
		{
			return noTips;
		}
		for (int i = 0; i < BattleTips.Count; i++)
		{
			if (BattleTips[i].gameObject.activeSelf)
			{
				noTips = false;
			}
		}
		return noTips;
	}

	private void OnDisable()
	{
		Singleton<Game>.Instance.S2CWorldLandBuildingInfoEvt -= OnWorldCityInfo;
		Singleton<Game>.Instance.OnS2CShowWonderInfoEvt -= InitWonder;
		Singleton<Game>.Instance.OnAddTrackingPositonEvt -= OnAddTrackingPositon;
		Singleton<Game>.Instance.AllianceReinforceMax -= OnReinForceCase;
		Singleton<Game>.Instance.S2CMaxRallyCountEvt -= OnMaxRallyCount;
		Singleton<Game>.Instance.OnS2CWonderMarchsEvt -= WorldWonderViewArmyInfo;
		Singleton<Game>.Instance.OnReloadWatchTowerEvt -= OnReloadWatchTower;
		Singleton<Game>.Instance.OnUpdateWatchTowerInfoListEvt -= OnUpdateCityEffectByWatchTowerState;
		Singleton<Game>.Instance.OnWatchTowerInfoRmEvt -= OnUpdateCityEffectByWatchTowerState;
		Singleton<Game>.Instance.QueueTimeFinish -= QueueTimeRefresh;
		Singleton<Game>.Instance.S2CFightScriptID -= ShowFightTips;
		Singleton<Game>.Instance.PirateAttackEve -= PirateAttackMe;
		Singleton<Game>.Instance.ShowWindowEffect -= JudgeGuide;
	
		Singleton<Game>.Instance.MainCityDataEvt -= BuildUpdate;
	}

	void Update()
	{
		// Time.realtimeSinceStartup keeps counting while timeScale is 0, so the clock still ticks
		// during a pause; the label shows server time as HH:mm:ss.
		if (Time.realtimeSinceStartup > nextServerTime)
		{
			nextServerTime = Time.realtimeSinceStartup + delayServerTime;
			if (ServerTimeLabel!=null)
			{
				ServerTimeLabel.text = Game.FormatTime(Game.GetServerTimeSeconds(), "HH:mm:ss");
			}
		}
	}

	/// <summary>
	/// On the first render after Awake set index to 0, marks the game state and the freshman guide
	/// as entered; index stays above 0 afterwards, so this does not repeat unless Awake runs again.
	/// </summary>
	void OnRenderObject()
	{
		if (index == 0)
		{
			Singleton<Game>.Instance.EnterGameState = true;
			Game.FreshmanGuideMgr.EnteredGameScene = true;
			index++;
		}
	}

	private int index;
	private bool isUIPanelOpen;

	/// <summary>
	/// isUIPanelOpen turns true on any panel open and false in CloseAllUIPanel, in OnSceneChange,
	/// or when CloseOnLastUIPanel finds the panel stack empty.
	/// </summary>
	public bool getPanelOpen()
	{
		return isUIPanelOpen;
	}

	/// <summary>
	/// The single pop-up opened by OpenUIWindowBase; CloseOnUIWindow deactivates its object and
	/// sets this field to null.
	/// </summary>
	public BtnData winObj;

	#region 城市界面弱引导找手指

	public GameObject GoHomeFinger;

	private GameObject _MapLightPanel;

	/// <summary>
	/// Finds the scene object by name and caches it; Unity reports a destroyed object as null, so
	/// the search runs again after that.
	/// </summary>
	private GameObject MapLightPanel
	{
		get
		{
			if (_MapLightPanel == null)
			{
				_MapLightPanel = GameObject.Find("MapLightPanel");
			}
			return _MapLightPanel;
		}
	}

	/// <summary>
	/// Instantiates the prefab at path name under goParent, renames the ComponentBase found in its
	/// children to that path and caches it in _windowList, so later GetComponentBase(name) calls
	/// find it. An empty name returns null and instantiates nothing.
	/// </summary>
	private ComponentBase AddComponentBase(string name, GameObject goParent)
	{
		if (string.IsNullOrEmpty(name))
		{

			return null;
		}
		GameObject goPrefab = (GameObject)GameAssetCache.LoadPrefab(name);
		GameObject go = NGUITools.AddChild(goParent, goPrefab);
		ComponentBase temp = go.GetComponentInChildren<ComponentBase>();
		temp.name = name;
		_windowList.Add(temp);
		return temp;
	}

	/// <summary>
	/// Linear search of _windowList by object name, which AddComponentBase set to the prefab path;
	/// the first match is returned, or null for an empty name or no match.
	/// </summary>
	private ComponentBase GetComponentBase(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return null;
		}
		for (int i = 0; i < _windowList.Count; i++)
		{
			if (_windowList[i].name == name)
			{
				return _windowList[i];
			}
		}
		return null;
	}

	#endregion

	/// <summary>
	/// Plays the same completion sound for the building, alliance, daily quest, VIP, science and
	/// BBSHIP queues; other queue types make no sound.
	/// </summary>
	void QueueTimeRefresh(QueueTimeType type)
	{
		if (type == QueueTimeType.QUEUE_BUILDING)
		{
			BackSoundMgr.Instance.SoundRes.PlayOneShot(GameAssetCache.LoadAudioClip("Musics/gnmusic/jianzaoover"));
		}
		else if (type == QueueTimeType.QUEUE_ALLIANCE || type == QueueTimeType.QUEUE_QUESTDAILY || type == QueueTimeType.QUEUE_VIP)
		{
			BackSoundMgr.Instance.SoundRes.PlayOneShot(GameAssetCache.LoadAudioClip("Musics/gnmusic/jianzaoover"));
		}
		else if (type == QueueTimeType.QUEUE_SCIENCE || type == QueueTimeType.QUEUE_BBSHIP)
		{
			BackSoundMgr.Instance.SoundRes.PlayOneShot(GameAssetCache.LoadAudioClip("Musics/gnmusic/jianzaoover"));
		}
	}

	#region 打开，切换，关闭界面

	/// <summary>
	/// Resets the shared counter indexx and starts TweenSubBegin, which runs the finish step two
	/// frames later. Because indexx is a field, a second call while one coroutine is still waiting
	/// resets it, and both coroutines then advance the same counter.
	/// </summary>
	public void TweenState(ComponentBase comp, int type = 0)
	{
		if (comp == null)
		{
			return;
		}

		indexx = 0;
		StartCoroutine(TweenSubBegin(comp, type));
	}

	private int indexx;

	/// <summary>
	/// The wait lasts two frames: indexx 0 yields and becomes 1, 1 yields and becomes 2, and 2
	/// breaks out. Types 0 and 100 then finish as a pop-up with BackPanel reopened, type 2 without
	/// reopening it, and any other type as a panel.
	/// </summary>
	IEnumerator TweenSubBegin(ComponentBase comp, int type = 0)
	{
		while (true)
		{
			if (indexx < 2)
			{
				yield return 0;
			}
			else
			{
				break;
			}
			indexx++;
		}
		// The component can be destroyed during the wait; Unity's null check then ends the
		// coroutine without a finish step.
		if (comp == null)
		{
			yield break;
		}

		if (type == 0 || type == 100)
		{
			BackPanel.Open();
			TweenPositionOver();
		}
		else if (type == 2)
		{
			TweenPositionOver();
		}
		else//type=1
		{
			BackPanel.Open();

			// Only the common-panel opens leave _NewComponenBase set, and TweenScaleOver then
			// pushes it; OpenMainFuncUIPanelBase has already pushed and cleared it, so
			// CityMainTweenScaleOver only hides the scene.
			if (_NewComponenBase != null)
			{
				TweenScaleOver();
			}
			else
			{
				CityMainTweenScaleOver();
			}
		}
	}
	/// <summary>
	/// IsOpening acts as a one-second lock: the first call sets it and schedules EndOpen by name,
	/// and further calls within that second return at once. Renaming EndOpen would break the
	/// Invoke.
	/// </summary>
	public void BeginOpen()
	{
		if (IsOpening)
		{
			return;
		}
		IsOpening = true;
		Invoke("EndOpen", 1f);
	}

	//强制解锁
	public void EndOpen()
	{

		// Also reached through the Invoke in BeginOpen; clearing the flag early lets a new lock
		// start, and the earlier Invoke still fires later and clears that one.
		if (IsOpening)
			IsOpening = false;
	}
	/// <summary>
	/// Stores comp in _CloseComp for the finish step. Type 0 closes the pop-up through
	/// TweenPositionFinish; any other type reopens BackPanel and closes the last panel through
	/// TweenScaleFinish, which reads _CloseComp.
	/// </summary>
	public void CloseTweenState(ComponentBase comp, int type = 0)
	{
		_CloseComp = comp;
		if (type == 0)
		{
			TweenPositionFinish();
		}
		else
		{
			BackPanel.Open();
			TweenScaleFinish();
		}
	}
	private ComponentBase _CloseComp;
	/// <summary>
	/// Static cache: once the dock reads as unlocked it stays true, and IfUnlock is not called
	/// again.
	/// </summary>
	private static bool UnlockDock = false;

	/// <summary>
	/// Closes the pop-up at once, then sends C2CGuide only when a UIGuideMgr exists and its GuideId
	/// is not 35, and runs the city guide checks.
	/// </summary>
	private void TweenPositionFinish()
	{
		CloseOnUIWindow();

		if (UIGuideMgr.Instance!=null&& UIGuideMgr.Instance.GuideId != 35)
		{
			Game.C2CGuide();
		}
		JudgeIfGuideFix();
		if (uiPanelStack.Count > 0)
		{
			return;
		}
	}

	/// <summary>
	/// Fires the GoToCVP freshman guide check only in the city scene, with no panel, no window or
	/// pop-up, no guide type running, isShowMM off and no AirEffect present; the Fix check also
	/// needs the dock unlocked.
	/// </summary>
	private static void JudgeIfGuideFix()
	{
		if (!Singleton<Game>.Instance.IsCityScene)
		{
			return;
		}
		if (Instance.getPanelOpen())
		{
			return;
		}
		if (Instance.GetWindowCount() > 0)
		{
			return;
		}
		if (UIGuideMgr.gettype())
		{
			return;
		}
		if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.isShowMM)
		{
			return;
		}
		if (!Instance.isInWorld && AirEffect.Instance == null)
		{
			if (!UnlockDock)
			{
				UnlockDock = Game.CityMgr.IfUnlock(BuildingType.Dock);
			}
			if (UnlockDock)
			{
				Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.Fix);
			}
			Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.GoToCVP);
		}
	}

	private bool FristIN = true;
	private int FightId;
	/// <summary>
	/// Deactivates _CloseComp through CloseOnLastUIPanel and updates the panel state, then either
	/// clears a pending ClickGotoLand or, when it was not set, shows the quest finger again.
	/// </summary>
	private void TweenScaleFinish()
	{
		BackPanel.Close();
		CloseOnLastUIPanel();
		Game.C2CGuide();
		BackPanel.Close();
		JudgeIfGuideFix();
		if (ClickGotoLand)
		{
			ClickGotoLand = false;
		}
		else if (AjustQuest.Instance != null)
		{
			AjustQuest.Instance.ShowThisFinger();
		}

		if (uiPanelStack.Count > 0)
		{
			return;
		}

	}

	/// <summary>
	/// Static one-shot flag read by TweenScaleFinish: when set, the next scale close clears it
	/// instead of showing the quest finger.
	/// </summary>
	public static bool ClickGotoLand = false;

	/// <summary>
	/// Opens path as the only panel. CloseAllUIPanel first empties both stacks and the pop-up, then
	/// the cached or new component is pushed onto uiPanelStack and scale-tweened. When path equals
	/// _OpenedPath it returns null and nothing changes.
	/// </summary>
	public ComponentBase OpenMainFuncUIPanelBase(string path)
	{

		if(_OpenedPath == path) {
			return null;
		}

		Game.LocalResMgr.IsMainCityResUpdate = false;
		CloseAllUIPanel();



		if (AjustQuest.Instance != null)
		{
			AjustQuest.Instance.CloseQuestFinger();
		}

		// A path opened before reuses its cached instance; only the first open instantiates the
		// prefab under CenterCityUI.
		_CurrComponenBase = GetComponentBase(path);
		if (_CurrComponenBase == null)
		{
			_CurrComponenBase = AddComponentBase(path, CenterCityUI);

		}

		uiPanelStack.Push(new BtnData(_CurrComponenBase, BtnData.OpenUIType.TypePanel));
		// Clearing _NewComponenBase makes the finish step take CityMainTweenScaleOver, so the
		// component pushed above is not pushed a second time.
		_NewComponenBase = null;

		_OpenedPath = path;
		this.TweenState(_CurrComponenBase, 1);

		if (!isInWorld)
		{
			if (BottomUI != null)
			{
				BottomUI.AjustQuestView(true);
			}
		}
		else
		{
			if (BottomUI != null)
			{
				BottomUI.AjustQuestView(false);
			}
		}
		isUIPanelOpen = true;

		chatui.setchatips(false);

		if (_CurrComponenBase.gameObject.activeSelf == false)
		{
			_CurrComponenBase.gameObject.SetActive(true);
		}

		// GL.Clear(false, true, Color.clear) clears only the colour buffer and leaves depth
		// untouched; every open and close method ends with this call.
		GL.Clear(false, true, Color.clear);

		return _CurrComponenBase;
	}

	private bool _IsUPShow = false;
	private ComponentBase _NewComponenBase;
	private ComponentBase _CurrComponenBase;
	private GameObject NewObj;
	/// <summary>
	/// Opens path as the pop-up held in winObj, first replacing any current pop-up at once through
	/// CloseOnUIWindow; it does not go on a stack. Types 0 and 100 finish with BackPanel reopened,
	/// any other value uses tween type 2, and the one-second IsOpening lock is armed.
	/// </summary>
	public ComponentBase OpenUIWindowBase(string path, int type = 0)
	{
		if (_OpenedPath == path) {
			return null;
		}

		Game.LocalResMgr.IsMainCityResUpdate = false;
		CloseOnUIWindow();
		BackPanel.Open();

		if (AjustQuest.Instance != null)
		{
			AjustQuest.Instance.CloseQuestFinger();
		}

		_CurrComponenBase = GetComponentBase(path);
		if (_CurrComponenBase == null)
		{
			_CurrComponenBase = AddComponentBase(path, CenterCityUI);

		}
		winObj = new BtnData(_CurrComponenBase, BtnData.OpenUIType.TypeWinObj);
		AudioClip src = GameAssetCache.LoadAudioClip("Musics/gnmusic/tanchuang");
		BackSoundMgr.Instance.SoundRes.PlayOneShot(src);
		if (type == 100)
		{
			this.TweenState(winObj.MyComp, 100);
		}
		else if (type != 0)
		{
			this.TweenState(winObj.MyComp, 2);
		}
		else
		{
			this.TweenState(winObj.MyComp, 0);
		}

		BackPanel.Close();
		BeginOpen();


		_OpenedPath = path;
		if (_CurrComponenBase.gameObject.activeSelf == false)
		{
			_CurrComponenBase.gameObject.SetActive(true);
		}


		GL.Clear(false, true, Color.clear);
		
		return winObj.MyComp;
	}

	public GameObject[] BufferBtns;

	private void SetBufferBtn(bool temp)
	{
		for (int i = 0; i < BufferBtns.Length; i++)
		{
			if (BufferBtns[i] != null)
			{
				BufferBtns[i].SetActive(temp);
			}
		}
	}

	public bool IsOpening = false;

	/// <summary>
	/// Opens path as a window over whatever is open: nothing is closed, the component goes onto
	/// uiWindowsStack at once, and TweenWindowsBegin finishes it two frames later. IsUPShow is
	/// stored in _IsUPShow.
	/// </summary>
	public ComponentBase OpenWindowsBase(string path, bool IsUPShow = false)
	{
		if(_OpenedPath == path) {
			return null;
		}

		_IsUPShow = IsUPShow;

		Game.LocalResMgr.IsMainCityResUpdate = false;
		BackPanel.Open();
		if (AjustQuest.Instance != null)
		{
			AjustQuest.Instance.CloseQuestFinger();
		}




		// indexwindow is shared with TweenWindowsAlpheBegin; resetting it restarts the two-frame
		// wait for any coroutine still counting on it.
		indexwindow = 0;
		_CurrComponenBase = GetComponentBase(path);
		if (_CurrComponenBase == null)
		{
			_CurrComponenBase = AddComponentBase(path, CenterCityUI);
		}
		uiWindowsStack.Push(new BtnData(_CurrComponenBase, BtnData.OpenUIType.TypeWindow));

		StartCoroutine(TweenWindowsBegin(_CurrComponenBase));

		AudioClip src = GameAssetCache.LoadAudioClip("Musics/gnmusic/tanchuang");
		BackSoundMgr.Instance.SoundRes.PlayOneShot(src);

		_OpenedPath = path;
		if (_CurrComponenBase.gameObject.activeSelf == false)
		{
			_CurrComponenBase.gameObject.SetActive(true);
		}

		GL.Clear(false, true, Color.clear);
		
		return _CurrComponenBase;
	}

	/// <summary>
	/// Same two-frame wait as TweenSubBegin, on indexwindow; OpendWindows then closes BackPanel and
	/// sends the guide and window-effect events.
	/// </summary>
	IEnumerator TweenWindowsBegin(ComponentBase comp)
	{
		while (true)
		{
			if (indexwindow < 2)
			{
				yield return 0;
			}
			else
			{
				break;
			}
			indexwindow++;
		}
		if (comp == null)
		{
			yield break;
		}


		OpendWindows();
	}

	/// <summary>
	/// Used by OpenCommonUIPanelBase when a reused panel's alpha is below 1; after the wait,
	/// OnFinishedAlphaOpen does the push.
	/// </summary>
	IEnumerator TweenWindowsAlpheBegin(ComponentBase comp)
	{
		while (true)
		{
			if (indexwindow < 2)
			{
				yield return 0;
			}
			else
			{
				break;
			}
			indexwindow++;
		}
		if (comp == null)
		{
			yield break;
		}

		OnFinishedAlphaOpen();
	}
	/// <summary>
	/// Hides the current top panel and pushes _CurrComponenBase; it acts only on a non-empty stack
	/// and leaves BackPanel open otherwise.
	/// </summary>
	private void OnFinishedAlphaOpen()
	{
		if (uiPanelStack.Count > 0)
		{
			uiPanelStack.Peek().MyComp.gameObject.SetActive(false);
			uiPanelStack.Push(new BtnData(_CurrComponenBase, BtnData.OpenUIType.TypePanel));
			BackPanel.Close();
			_CurrComponenBase = null;
		}
	}

	private int indexwindow;

	private void OpendWindows()
	{
		BackPanel.Close();
		Game.C2CGuide();
		Game.C2CShowWindowEffect(true);
	}

	/// <summary>
	/// Stacked windows plus one for a live pop-up: two windows with winObj open gives 3.
	/// </summary>
	public int GetWindowCount()
	{
		if (winObj != null && winObj.MyComp != null)
		{
			return uiWindowsStack.Count + 1;
		}

		return uiWindowsStack.Count;
	}

	/// <summary>
	/// Pops the top window, queues it in closeWindowsComp and deactivates it through
	/// CloseWindowsOver in the same call. The window closed is always the top of uiWindowsStack.
	/// </summary>
	public void CloseWindowsBase(ComponentBase comp = null)
	{
		_OpenedPath = string.Empty;

		if (uiWindowsStack.Count <= 0)
		{
			return;
		}
		BtnData temp = uiWindowsStack.Pop();
		// Stack<T> accepts null entries, so a null pop is logged and nothing else happens.
		if (temp == null)
		{
			GameDebug.Log("windows Stack为空", "MyDebug=");
			return;
		}

		BackPanel.Open();
		// Main-city resource updates are turned back on here; CloseUPShowWindowsBase does the same
		// pop without this step.
		Game.LocalResMgr.IsMainCityResUpdate = true;

		closeWindowsComp.Add(temp.MyComp);
		CloseWindowsOver();

		GL.Clear(false, true, Color.clear); 
	}

	public void CloseUPShowWindowsBase(ComponentBase go = null)
	{
		_OpenedPath = string.Empty;

		if (uiWindowsStack.Count <= 0)
		{
			return;
		}
		BtnData temp = uiWindowsStack.Pop();
		if (temp == null)
		{
			GameDebug.Log("windows Stack为空", "MyDebug=");
			return;
		}

		BackPanel.Open();
		closeWindowsComp.Add(temp.MyComp);
		CloseWindowsOver();

		GL.Clear(false, true, Color.clear);
	}

	/// <summary>
	/// Deactivates every stacked window and clears the stack, leaving winObj, the panel stack and
	/// closeWindowsComp as they are.
	/// </summary>
	public void CloseAllWindows()
	{
		_OpenedPath = string.Empty;

		foreach (BtnData temp in uiWindowsStack)
		{
			temp.MyComp.gameObject.SetActive(false);
		}
		uiWindowsStack.Clear();
		BackPanel.Close();
		Game.LocalResMgr.IsMainCityResUpdate = true;

		JudgeIfGuideFix();
		DesTipMgr.CloseTip();
		GL.Clear(false, true, Color.clear);
	}

	/// <summary>
	/// Deactivates and removes the first queued entry in closeWindowsComp, the one the pop methods
	/// just added. C2CGuide is skipped while a UIGuideMgr exists with GuidetailID 174.
	/// </summary>
	private void CloseWindowsOver()
	{
		BackPanel.Close();

		if (closeWindowsComp != null && closeWindowsComp.Count > 0)
		{

			closeWindowsComp[0].gameObject.SetActive(false);
			closeWindowsComp.Remove(closeWindowsComp[0]);
		}

		if (UIGuideMgr.Instance == null || UIGuideMgr.Instance.GuidetailID != 174)
		{
			Game.C2CGuide();
		}
		JudgeIfGuideFix();

		_NewComponenBase = null;
		_CurrComponenBase = null;

	}


	/// <summary>
	/// Finish step for pop-ups: guide event, BackPanel closed, window effect on, and both working
	/// references cleared.
	/// </summary>
	public void TweenPositionOver()
	{
		Game.C2CGuide();
		BackPanel.Close();
		Game.C2CShowWindowEffect(true);

		_NewComponenBase = null;
		_CurrComponenBase = null;
	}

	/// <summary>
	/// Finish step for a main-function panel, which is already on the stack: hides the city or
	/// world scene and the HUD objects behind it.
	/// </summary>
	private void CityMainTweenScaleOver()
	{
		Game.C2CGuide();
		BackPanel.Close();

		CloseAllScenceBg();
		_NewComponenBase = null;
		_CurrComponenBase = null;
	}

	/// <summary>
	/// Finish step for a common panel: hides the current top, pushes _NewComponenBase and hides the
	/// scene. Because the push happens here, the panel is not on uiPanelStack during the two-frame
	/// wait.
	/// </summary>
	private void TweenScaleOver()
	{
		if (uiPanelStack.Count > 0)
		{
			uiPanelStack.Peek().MyComp.gameObject.SetActive(false);
		}
		uiPanelStack.Push(new BtnData(_NewComponenBase, BtnData.OpenUIType.TypePanel));
		Game.C2CShowEffect(true);
		BackPanel.Close();

		Game.C2CGuide();

		CloseAllScenceBg();

		_NewComponenBase = null;
		_CurrComponenBase = null;
	}



	/// <summary>
	/// Opens path as a panel on top of uiPanelStack after sliding out the pop-up and bringing back
	/// hidden HUD bars. The first panel, or openEffectType 1, is scale-tweened and pushed in
	/// TweenScaleOver. A reused panel with alpha below 1 waits in TweenWindowsAlpheBegin. Anything
	/// else hides the top and is pushed at once.
	/// </summary>
	public ComponentBase OpenCommonUIPanelBase(string name, int openEffectType = 0)
	{

		if(_OpenedPath == name) {
			return null;
		}

		Game.LocalResMgr.IsMainCityResUpdate = false;

		CloseUIWindow(0);

		// OnView is a toggle, so it is called only while the bars are hidden, bringing them back.
		if (!Instance.isWorldUIView) {
			Instance.OnView ();
		}



		BackPanel.Open();

		if (AjustQuest.Instance != null)
		{
			AjustQuest.Instance.CloseQuestFinger();
		}

		_CurrComponenBase = GetComponentBase(name);
		if (_CurrComponenBase == null)
		{
			_CurrComponenBase = AddComponentBase(name, CenterCityUI);
		}

		_NewComponenBase = _CurrComponenBase;
		if (uiPanelStack.Count == 0)
		{
			this.TweenState(_CurrComponenBase, 1);
		}
		else if (openEffectType == 1)
		{
			this.TweenState(_CurrComponenBase, 1);
		}
		else if (_CurrComponenBase != null && _CurrComponenBase.PanelUI.alpha < 1f)
			StartCoroutine(TweenWindowsAlpheBegin(_CurrComponenBase));
		else if (uiPanelStack.Count > 0)
		{
			uiPanelStack.Peek().MyComp.gameObject.SetActive(false);
			uiPanelStack.Push(new BtnData(_CurrComponenBase, BtnData.OpenUIType.TypePanel));
			BackPanel.Close();
		}

		if (!Instance.isInWorld)
		{
			BottomUI.AjustQuestView(true);
		}
		else
		{
			BottomUI.AjustQuestView(false);
		}
		isUIPanelOpen = true;

		chatui.setchatips(false);

		AudioClip src = GameAssetCache.LoadAudioClip("Musics/gnmusic/tanchuang");
		BackSoundMgr.Instance.SoundRes.PlayOneShot(src);
		if (_CurrComponenBase.gameObject.activeSelf == false)
		{
			_CurrComponenBase.gameObject.SetActive(true);
		}

		GL.Clear(false, true, Color.clear);

		return _CurrComponenBase;
	}

	/// <summary>
	/// Opens a new instance of the prefab as a common panel, the way OpenCommonUIPanelBase opens a
	/// path's, so CloseLastUIPanel closes it. The string overload has already done the path checks.
	/// </summary>
	public GameObject OpenCommonUIPanel(GameObject prefab, int openEffectType = 0)
	{
		CloseUIWindow(0);
		if (!Instance.isWorldUIView)
		{
			Instance.OnView();
		}
		BackPanel.Open();

		// A new instance is made on every call; it is not added to _windowList, so each call adds
		// another copy under CenterCityUI.
		GameObject go = NGUITools.AddChild(CenterCityUI, prefab);
		_CurrComponenBase = go.GetComponentInChildren<ComponentBase>();
		_NewComponenBase = _CurrComponenBase;
		// Same stacking rule as OpenCommonUIPanelBase without the alpha case; the empty-stack test
		// comes first because Stack.Peek throws on an empty stack.
		if (uiPanelStack.Count == 0 || openEffectType == 1)
		{
			this.TweenState(_CurrComponenBase, 1);
		}
		else
		{
			uiPanelStack.Peek().MyComp.gameObject.SetActive(false);
			uiPanelStack.Push(new BtnData(_CurrComponenBase, BtnData.OpenUIType.TypePanel));
			BackPanel.Close();
		}

		BottomUI.AjustQuestView(!isInWorld);
		isUIPanelOpen = true;
		chatui.setchatips(false);
		BackSoundMgr.Instance.SoundRes.PlayOneShot(GameAssetCache.LoadAudioClip("Musics/gnmusic/tanchuang"));

		GL.Clear(false, true, Color.clear);
		return go;
	}

	/// <summary>
	/// Path checks and quest-finger close come first, then the prefab is loaded and handed to the
	/// GameObject overload. _OpenedPath is set only after that returns, because that overload's
	/// CloseUIWindow clears it.
	/// </summary>
	public GameObject OpenCommonUIPanel(string path, int openEffectType = 0)
	{
		if(_OpenedPath == path) {
			return null;
		}

		Game.LocalResMgr.IsMainCityResUpdate = false;

		if (AjustQuest.Instance != null)
		{
			AjustQuest.Instance.CloseQuestFinger();
		}
		GameObject prefab = (GameObject)GameAssetCache.LoadPrefab(path);
		GameObject temp = OpenCommonUIPanel(prefab, openEffectType);

		_OpenedPath = path;
		return temp;
	}

	/// <summary>
	/// Closes the pop-up at once: deactivates winObj's object, sets winObj to null, then runs the
	/// city guide checks.
	/// </summary>
	public void CloseOnUIWindow()
	{
		_OpenedPath = string.Empty;
		BackPanel.Close();
		if (winObj != null && winObj.MyComp != null)
		{
			winObj.MyComp.gameObject.SetActive(false);
			winObj = null;
		}

		JudgeIfGuideFix();
		GL.Clear(false, true, Color.clear);
	}

	/// <summary>
	/// Entry point for closing the pop-up. Type 0 goes through CloseTweenState and
	/// TweenPositionFinish, any other type calls CloseOnUIWindow directly, and both paths end in
	/// CloseOnUIWindow. WorldMarchItemUI.MarchID is reset and the window effect turned off even
	/// when no pop-up is open.
	/// </summary>
	public void CloseUIWindow(int type = 0)
	{
		_OpenedPath = string.Empty;

		Game.LocalResMgr.IsMainCityResUpdate = true;
		Game.C2CShowWindowEffect(false);

		WorldMarchItemUI.MarchID = 0;
		if (winObj != null && winObj.MyComp != null)
		{
			if (type == 0)//平移效果
			{
				CloseTweenState(winObj.MyComp, 0);
			}
			else
			{
				CloseOnUIWindow();
			}
		}

		GL.Clear(false, true, Color.clear);
	}


	private GameObject SceneRoot;

	/// <summary>
	/// Finds "Scene Root" by name once and caches it; it is searched again only when the cached
	/// object reads as null.
	/// </summary>
	private GameObject GetSceneRoot()
	{
		if (SceneRoot == null)
		{
			SceneRoot = GameObject.Find("Scene Root");
		}
		return SceneRoot;
	}

	/// <summary>
	/// Deactivates _CloseComp, so the caller must set it first. When the panel stack is empty, chat
	/// tips come back and isUIPanelOpen turns false; in every case LocalWorldMianRadioBtnState then
	/// gets the remaining panel count.
	/// </summary>
	public void CloseOnLastUIPanel()
	{
		_OpenedPath = string.Empty;

		_CloseComp.gameObject.SetActive(false);
		if (uiPanelStack.Count <= 0)
		{
			if (!isInWorld)
			{
				BottomUI.AjustQuestView(true);
			}
			else
			{
				BottomUI.AjustQuestView(false);
			}
			isUIPanelOpen = false;

			chatui.setchatips(true);
		}
		Game.LocalResMgr.IsMainCityResUpdate = true;
		Game.LocalWorldMianRadioBtnState(uiPanelStack.Count);
	}

	/// <summary>
	/// Pops the top panel and reactivates the one below. With panels left, or with NO_CLOSE_EFFECT,
	/// the popped panel is deactivated at once. Closing the last panel with the effect restores the
	/// scene and closes through CloseTweenState type 1 and TweenScaleFinish. An empty stack only
	/// logs.
	/// </summary>
	public void CloseLastUIPanel(ClosePanelEnum CloseEnum = ClosePanelEnum.CLOSE_EFFECT)
	{
		_OpenedPath = string.Empty;

		Game.C2CShowEffect(false);

		if (uiPanelStack.Count == 0)
		{
			GameDebug.Log("关闭最后一个面板为0了", "MyDebug=");
			GUIDebugger.AddDebugString("关闭最后一个面板为0了");
			return;
		}

		if (Instance.isInWorld)
		{
			BottomUI.AjustQuestView(false);
		}
		else
		{
			BottomUI.AjustQuestView(true);
		}



		BtnData temp = uiPanelStack.Pop();

		if (temp == null)
		{
			GameDebug.Log("Go为空了", "MyDebug=");
			return;
		}

		if (uiPanelStack.Count > 0)
		{
			_CurrComponenBase = uiPanelStack.Peek().MyComp;

			if (_CurrComponenBase.gameObject.activeSelf == false)
			{
				_CurrComponenBase.gameObject.SetActive(true);
			}
		}
		else
		{
			// The last panel is gone, so the city or world scene and the HUD objects come back.
			ShowScenceBg();
		}

		if (CloseEnum == ClosePanelEnum.NO_CLOSE_EFFECT || (uiPanelStack.Count > 0))
		{
			_CloseComp = temp.MyComp;
			CloseOnLastUIPanel();
			JudgeIfGuideFix();
		}
		else
		{
			BackPanel.Open();
			ShowScenceBg();
			CloseTweenState(temp.MyComp, 1);
		}

		GL.Clear(false, true, Color.clear);
	}

	/// <summary>
	/// Full reset: slides the pop-up out, drops every stacked window, restores the scene, then
	/// deactivates and clears every panel, so LocalWorldMianRadioBtnState gets 0.
	/// </summary>
	public void CloseAllUIPanel()
	{
		_OpenedPath = string.Empty;

		Game.LocalResMgr.IsMainCityResUpdate = true;
		CloseUIWindow(0);
		Game.C2CShowEffect(false);
		CloseAllWindows();

		ShowScenceBg();

		foreach (BtnData temp in uiPanelStack)
		{
			temp.MyComp.gameObject.SetActive(false);
		}

		uiPanelStack.Clear();

		isUIPanelOpen = false;

		chatui.setchatips(true);

		Game.LocalWorldMianRadioBtnState(uiPanelStack.Count);

		JudgeIfGuideFix();

		GL.Clear(false, true, Color.clear); 
	}

	/// <summary>
	/// Hides the city scene object, obj_f1, obj_f2 and every UIObjects entry while a full-screen
	/// panel covers them.
	/// </summary>
	public void CloseAllScenceBg()
	{
		_OpenedPath = string.Empty;
		WorldInit.Instance.My2DCitySceneMainObj.SetActive(false);
		WorldInit.Instance.obj_f1.SetActive(false);
		WorldInit.Instance.obj_f2.SetActive(false);

		SetUIObjects(false);

		GL.Clear(false, true, Color.clear); 
	}

	/// <summary>
	/// In the world, shows the world scene with obj_f1 and obj_f2; in the city, shows the city
	/// scene. It then reactivates every UIObjects entry.
	/// </summary>
	public void ShowScenceBg()
	{
		if (isInWorld)
		{
			WorldInit.Instance.My2DCitySceneMainObj.SetActive(false);
			WorldInit.Instance.MyWorldSceneMainObj.SetActive(true);
			WorldInit.Instance.obj_f1.SetActive(true);
			WorldInit.Instance.obj_f2.SetActive(true);
		}
		else
		{
			WorldInit.Instance.My2DCitySceneMainObj.SetActive(true);
			WorldInit.Instance.MyWorldSceneMainObj.SetActive(false);
		}
		GameDebug.Log("显示出主界面的对象", "MyDebug=");
		SetUIObjects(true);


	}

	/// <summary>
	/// Null entries in the inspector array are skipped.
	/// </summary>
	private void SetUIObjects(bool visable)
	{
		for (int i = 0; i < UIObjects.Length; i++)
		{
			if (UIObjects[i] != null)
			{
				UIObjects[i].SetActive(visable);
			}
		}
	}

	#endregion

	#region 请求建造列表UI

	/// <summary>
	/// OpenCommonUIPanel returns null when this path is the last opened one, so a repeated request
	/// does nothing.
	/// </summary>
	public void OpenBuildRequireUI(net_pb.S2CBuildingInfo info, BuildingCreateOrUpgradeState state)
	{
		GameObject uiObj = Instance.OpenCommonUIPanel("Prefabs/CityUI/BuildingRequirementList");
		if (uiObj == null) return;

		CityBuildingRequirementUIMgr compBuildListUI = uiObj.GetComponent<CityBuildingRequirementUIMgr>();
		compBuildListUI.Init(info, state);
	}

	#endregion

	#region WOLRD打开数据更新

	/// <summary>
	/// Applies a land-building reply only when its point matches the land selected in
	/// World.Instance.data; replies for any other point are dropped after the loading indicator
	/// closes.
	/// </summary>
	private void OnWorldCityInfo(net_pb.PBRss info)
	{
		LittleLoading.Close();

		if ((World.Instance.data != null) && (World.Instance.data.res != null) && (info.point.x == World.Instance.data.res.point.x) &&
		(info.point.y == World.Instance.data.res.point.y))
			World.Instance.AddWorldRseInfoObj(World.Instance.data, info);
	}

	/// <summary>
	/// Accepts wonder info only while the selected land has type 4, either by its res or by its
	/// Data landType, and replaces res with the received wonder before building the info object.
	/// </summary>
	private void InitWonder(net_pb.S2CWonderInfo info)
	{
		LittleLoading.Close();
		if (World.Instance.data != null && ((World.Instance.data.res != null && World.Instance.data.res.type == 4) || (World.Instance.data.Data != null && World.Instance.data.Data.landType == 4)))
		{
			World.Instance.data.res = info.wonder;
			World.Instance.AddWorldRseInfoObj(World.Instance.data, info.wonder, info);
		}
	}

	#endregion

	#region 联盟相关数据请求

	private void OnMaxRallyCount(int x, int y, int rallyId, int count, int rallyType)
	{

	}

	/// <summary>
	/// A target of 0 returns without showing anything. Otherwise the label is the name, with the
	/// alliance name in parentheses when present, and the ItemSingle pop-up opens with AddTracking
	/// as its callback and ays as the data.
	/// </summary>
	private void OnAddTrackingPositon(net_pb.S2CTrackLocal ays)
	{
		if (ays.target == 0)
			return;
		string str = string.Empty;
		if (ays.allianceName == string.Empty)
		{
			str = ExlDataMgr.GetText((int)TextForMatType.AlianceTeamName1082) + ":" + ays.name;
		}
		else
		{
			str = ExlDataMgr.GetText((int)TextForMatType.AlianceTeamName1082) + ":(" + ays.allianceName + ")" + ays.name;
		}

		ComponentBase comp = OpenUIWindowBase("Prefabs/Items/ItemSingle");
		if (comp == null)
			return;
		ItemSingle compItemSingle = (ItemSingle)comp;

		compItemSingle.InitItemSingle(150, AddTracking, ays, str, 0, "Target");
	}

	/// <summary>
	/// Holds the request between the pop-up callback and the send; AddTracking2 sets it to null
	/// after sending.
	/// </summary>
	private net_pb.S2CTrackLocal trackPositionData = new net_pb.S2CTrackLocal();
	private void AddTracking(object data)
	{
		trackPositionData = (net_pb.S2CTrackLocal)data;
		AddTracking2(null);
	}

	/// <summary>
	/// Sends the add-tracking request from trackPositionData, then slides the pop-up out; it relies
	/// on AddTracking having filled that field first.
	/// </summary>
	private void AddTracking2(object obj)
	{
		GameSendMsg.C2SAddTracking(trackPositionData.track_role_id, trackPositionData.point, trackPositionData.name, trackPositionData.countryId, trackPositionData.allianceName, trackPositionData.allianceTag);

		trackPositionData = null;
		Instance.CloseUIWindow(0);
	}

	#endregion

	#region 雷达状态显示

	public void OnReloadWatchTower()
	{
		OnUpdateCityEffectByWatchTowerState();
	}

	/// <summary>
	/// Rebuilds the radar lights and does nothing until the radar is unlocked. Any pirate attack
	/// wins and shows red. Otherwise the first watch-tower value 1 or 3 shows red at once, while 2
	/// or 4 marks a green state that shows only when no red case is found.
	/// </summary>
	public void OnUpdateCityEffectByWatchTowerState(net_pb.S2CWatchInfo w = null)
	{
		if (!Game.CityMgr.IfUnlock(BuildingType.Radar))
		{
			return;
		}
	

		bool isTrack = false;

		SetRedLight(false);


		SomeoneHelpme = false;
		PirateAttacklist = Game.PirateMgr.GetPirateAttackList();
		if (PirateAttacklist.Count > 0)
		{
			RedKuang.gameObject.SetActive(true);
			RedKuang.color = Color.red;
			SetRedLight(true);
			return;
		}

		foreach (net_pb.S2CWatchInfo info in Game.MyMarchListMgr.WatchTowerInfoList)
		{
			// Type 1 takes the entry's target intent; type 2 gets 5 and other types -1, and
			// neither of those matches the tests below.
			int tempVal = -1;
			if (info.type == 1)
			{
				tempVal = info.hint.target.intent;
			}
			else if (info.type == 2)
			{
				tempVal = 5;
			}

			if (tempVal == 1 || tempVal == 3)		// 支援我的 援助我的
			{
				SetRedLight(true);
				return;
			}
			else if (tempVal == 2 || tempVal == 4)		//  我支援的 我援助的
			{
				isTrack = true;
			}
		}

        // SomeoneHelpme is set only on this green path; a red result returns earlier with it still
        // false from the reset above.
        if (isTrack)
        {
            SomeoneHelpme = true;
            RedKuang.color = Color.green;
            SetGreenLight();
        }
        else
            SetRedLight(false);
	}

	public void PirateAttackMe()
	{
		OnUpdateCityEffectByWatchTowerState();
	}

	/// <summary>
	/// True shows the red light, hides RedKuang and restarts RedEffect's colour tween from its
	/// start; false hides both textures. The green light is turned off in both cases.
	/// </summary>
	public void SetRedLight(bool temp)
	{
		RedLight.SetActive(temp);
		GreenLight.SetActive(false);
		if (temp)
		{

			if (RedKuang.gameObject.activeSelf)
			{
				RedKuang.gameObject.SetActive(false);
			}
			if (!RedEffect.gameObject.activeSelf)
			{
				RedEffect.gameObject.SetActive(true);
			}

			if (RedEffect.gameObject.activeSelf)
			{
				// Begin fetches the TweenColor on the object; ResetToBeginning before Play
				// restarts it from the start on every call.
				TweenColor col = UITweener.Begin<TweenColor>(RedEffect.gameObject);
				col.ResetToBeginning();
				col.Play();
			}
		}
		else
		{
			if (RedKuang.gameObject.activeSelf)
			{
				RedKuang.gameObject.SetActive(false);
			}
			if (RedEffect.gameObject.activeSelf)
			{
				RedEffect.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Swaps the red effect for RedKuang, restarts RedKuang's colour tween and shows the green
	/// light.
	/// </summary>
	private void SetGreenLight()
	{
		if (RedEffect.gameObject.activeSelf)
		{
			RedEffect.gameObject.SetActive(false);
		}
		if (!RedKuang.gameObject.activeSelf)
		{
			RedKuang.gameObject.SetActive(true);
		}

		if (RedKuang.gameObject.activeSelf)
		{
			TweenColor col = UITweener.Begin<TweenColor>(RedKuang.gameObject);
			col.ResetToBeginning();
			col.Play();
		}
		GreenLight.SetActive(true);
	}

	/// <summary>
	/// Opens the alert when any pirate attack is listed, or when a watch-tower entry has type 1
	/// with intent 1 and target 1; otherwise the tip window opens. PirateAttacklist is the list
	/// last fetched by OnUpdateCityEffectByWatchTowerState.
	/// </summary>
	public void ClickRedLight()
	{
		bool isTrack = false;

		if (PirateAttacklist.Count > 0)
		{
			isTrack = true;
			OpenRedLight(isTrack);
			return;
		}

		foreach (net_pb.S2CWatchInfo info in Game.MyMarchListMgr.WatchTowerInfoList)
		{
			if (info.type == 1 && info.hint.target.intent == 1 && info.hint.target.target == 1)		//我主动征求的联盟协助
			{
				isTrack = true;
				break;
			}
		}
		OpenRedLight(isTrack);
	}

	private void OpenRedLight(bool temp)
	{
		if (temp)
		{
			ComponentBase comp = Instance.OpenWindowsBase("Prefabs/Dock/DockRedLightAlert");
			((DockRedLightAlert)comp).InitDockRedLightAlert();
		}
		else
		{
			ComponentBase comp = Instance.OpenWindowsBase("Prefabs/Dock/DockRedLightTip");
			if (SomeoneHelpme)
			{
				((DockRedLightTip)comp).InitGreenLightTip();
			}
			else
			{
				((DockRedLightTip)comp).InitDockRedLightTip();
			}
		}
	}

	#endregion

	#region 选择队伍

	/// <summary>
	/// Packs the target and coordinates into WorldAttackData. With the city shield on, a message
	/// box runs first and passes data on to DoWorldAttack; targets of type 11 skip that prompt.
	/// </summary>
	public void OnWorldAttack(net_pb.PBRss rss, int x, int y)
	{
		WorldAttackData data = default(WorldAttackData);
		data.rss = rss;
		data.x = x;
		data.y = y;

		if (Game.BufferMgr.IsMyCityInProtect() && rss.type != 11/*攻击野蛮人不检查*/)
		{
			MessageCase compMessage = new MessageCase();
			compMessage.Show(ExlDataMgr.GetText(1225), Instance.CenterCityUI, DoWorldAttack, null, data);
			//请确保魔法盾状态已经解除!攻击后无法使用魔法盾保护!
		}
		else
		{
			DoWorldAttack(data);
		}
	}

	/// <summary>
	/// Slides out the pop-up, then opens the formation picker when there are several formations, or
	/// that formation's info directly when there is exactly one. With no formation, no window
	/// opens.
	/// </summary>
	private void DoWorldAttack(object obj)
	{
		WorldAttackData data = (WorldAttackData)obj;
		Instance.CloseUIWindow();
		if (Game.DockMgr.WarShipFormation.Count > 1)
		{
			ComponentBase comp = OpenWindowsBase("Prefabs/WorldUI/WorldArmSendFormationUI");
			WorldArmSendFormationUI component = (WorldArmSendFormationUI)comp;
			component.Init(data.rss, data.x, data.y, 0, true);
		}
		if (Game.DockMgr.WarShipFormation.Count == 1)
		{
			ComponentBase comp = Instance.OpenWindowsBase("Prefabs/Dock/DockFormationInfo");
			DockFormationInfo formation = (DockFormationInfo)comp;
			formation.InitSendArmy(data.rss, data.x, data.y, 0, true);
			formation.InitFormationInfo(Game.DockMgr.WarShipFormation[0], 1, true, false);
		}


	}

	/// <summary>
	/// flag and roleid go into fields rather than WorldScoutData, so DoWorldScout reads whatever
	/// the most recent OnWorldScout call stored.
	/// </summary>
	public void OnWorldScout(int x, int y, bool flag = false, int level = -1, long roleid = 0L)
	{
		this.flag = flag;
		this.rolleId = roleid;
		WorldScoutData data = default(WorldScoutData);
		data.x = x;
		data.y = y;
		data.level = level;

		if (Game.BufferMgr.IsMyCityInProtect())
		{
			MessageCase compMessage = new MessageCase();
			compMessage.Show(ExlDataMgr.GetText(1226), Instance.CenterCityUI, DoWorldScout, null, data);
			//请确保魔法盾状态已经解除!侦察后无法使用魔法盾保护!
		}
		else
		{
			DoWorldScout(data);
		}
	}

	private bool flag;
	long rolleId;
	private void DoWorldScout(object obj)
	{


		WorldScoutData data = (WorldScoutData)obj;

		ComponentBase comp = OpenWindowsBase("Prefabs/WorldUI/WorldScoutUI");
		WorldScoutUI component = (WorldScoutUI)comp;


		component.Init(ExlDataMgr.GetText(1002), data.x, data.y, data.level, flag , rolleId);
	}

	/// <summary>
	/// Opens the other-player profile window for roleId and userId, returning early when that path
	/// is already the last opened.
	/// </summary>
	public void OnProfile(long roleId, long userId = 0, net_pb.PBRss rss = null)
	{
		ComponentBase comp = OpenWindowsBase("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbute");
		if (comp == null)
			return;
		RoleOtherAttrbute component = (RoleOtherAttrbute)comp;
		component.InitOtherAttrbute(roleId, userId);
	}

	/// <summary>
	/// Only an empty grid list gets a response: a single-button message box.
	/// </summary>
	public void OnReinForceCase(net_pb.S2CPlayerMaxReinforces ays)
	{
		LittleLoading.Close();
		if (ays.grids.Count == 0)
		{
			MessageCase msgCase = new MessageCase();
			msgCase.ShowSingleBtn(ExlDataMgr.GetText(2000084), null);
			return;
		}
	}
	

	/// <summary>
	/// Plane info captured by GetAplane and passed to AirEffect when the camera move finishes.
	/// </summary>
	private net_pb.PBHavePlaneInfo air = new net_pb.PBHavePlaneInfo();

	/// <summary>
	/// Closes all panels, switches to the city if needed, then tweens the city background toward
	/// building 7 over the time that GetBackgroupLocalPosByBuildingId returns. While guide 23 runs
	/// with gettype true, the effect spawns at once instead of when the tween finishes.
	/// </summary>
	public void GetAplane()
	{
		CloseAllUIPanel();
		air = Singleton<Game>.Instance.ClientRoleInfo.planeInfo;
		if (isInWorld)
		{
			OnSceneChange();
		}
		float moveTime = 0.5f;
		Vector3 targetLocalPos = CityMainBackgroupMgr.Instance.GetBackgroupLocalPosByBuildingId(7, out moveTime);
		// CityTP is fetched, or added, on the background object once and then cached.
		if (CityTP == null)
		{
			CityTP = CityMainBackgroupMgr.Instance.gameObject.GetComponent<TweenPosition>();
		}
		if (CityTP == null)
		{
			CityTP = CityMainBackgroupMgr.Instance.gameObject.AddComponent<TweenPosition>();
		}

		GameDebug.Log("准备领取飞机", "MyDebug=");
		if (  UIGuideMgr.Instance!=null&&UIGuideMgr.Instance.GuideId == 23 && UIGuideMgr.gettype())
		{
			GetAplaneMoveFinish();
		}
		else
		{
			// A fresh delegate list is made on each call, so GetAplaneMoveFinish can remove
			// exactly the delegate it was registered with.
			tweenEvtList = new List<EventDelegate>();
			tweenEvtList.Add(new EventDelegate(this.GetAplaneMoveFinish));
			CityTP.SetOnFinished(tweenEvtList[0]);
		}
		CityTP.from = CityMainBackgroupMgr.Instance.gameObject.transform.localPosition;
		CityTP.to = targetLocalPos;
		CityTP.duration = moveTime;
		CityTP.ResetToBeginning();
		CityTP.PlayForward();
	}
	private List<EventDelegate> tweenEvtList;
	/// <summary>
	/// Removes the finish delegate only in the non-guide case, the same case in which GetAplane
	/// added it, then instantiates AirEffect under CenterCityUI with air.
	/// </summary>
	private void GetAplaneMoveFinish()
	{
		if (  UIGuideMgr.Instance!=null&&UIGuideMgr.Instance.GuideId == 23 && UIGuideMgr.gettype())
		{

		}
		else
		{
			CityTP.RemoveOnFinished(tweenEvtList[0]);
		}	
		GameObject go = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirEffect");
		GameObject effect = NGUITools.AddChild(Instance.CenterCityUI, go);
		effect.GetComponent<AirEffect>().InitAirEffect(air);
		GameDebug.Log("领取飞机", "MyDebug=");
	}

	/// <summary>
	/// Stops any running background move and tweens from the current position to landid's position
	/// over the returned duration.
	/// </summary>
	public void MoveToBuilding(int landid)
	{
		CityMainBackgroupMgr.Instance.StopMove();

		float moveTime = 0.5f;
		Vector3 targetLocalPos = CityMainBackgroupMgr.Instance.GetBackgroupLocalPosByBuildingId(landid, out moveTime);
		if (CityTP == null)
		{
			CityTP = CityMainBackgroupMgr.Instance.gameObject.GetComponent<TweenPosition>();
		}
		if (CityTP == null)
		{
			CityTP = CityMainBackgroupMgr.Instance.gameObject.AddComponent<TweenPosition>();
		}
		CityTP.from = CityMainBackgroupMgr.Instance.gameObject.transform.localPosition;
		CityTP.to = targetLocalPos;
		CityTP.duration = moveTime;
		CityTP.ResetToBeginning();
		CityTP.PlayForward();
	}

	private TweenPosition CityTP;

	#endregion

	#region 打开集结拿队伍

	/// <summary>
	/// A live Worldteleport is destroyed instead; only when none exists does the collect pop-up
	/// open.
	/// </summary>
	public void OnCollectList()
	{
		if (Worldteleport.Instance != null)
		{
			Destroy(Worldteleport.Instance.gameObject);
		}
		else
		{
			OpenUIWindowBase("Prefabs/WorldUI/WorldCollectUI");
		}
	}

	public void OnCollect(int x, int y, string name)
	{
		ComponentBase comp = Instance.OpenWindowsBase("Prefabs/WorldUI/WorldCollectEditUI");
		WorldCollectEditUI temp = (WorldCollectEditUI)comp;
		temp.Init(x, y, name, -1);
	}

	#endregion

	#region 拿队伍占领

	/// <summary>
	/// Same formation rule as DoWorldAttack: the picker for several formations, direct formation
	/// info for exactly one, and nothing for none.
	/// </summary>
	public void OnOccupy(WorldLandData data)
	{
		if (Game.DockMgr.WarShipFormation.Count > 1)
		{
			ComponentBase comp = OpenWindowsBase("Prefabs/WorldUI/WorldArmSendFormationUI");
			WorldArmSendFormationUI component = (WorldArmSendFormationUI)comp;
			component.Init(data.res, data.xIndex, data.yIndex, 0, false);
		}

		if (Game.DockMgr.WarShipFormation.Count == 1)
		{
			ComponentBase comp = Instance.OpenWindowsBase("Prefabs/Dock/DockFormationInfo");
			DockFormationInfo formation = (DockFormationInfo)comp;
			formation.InitSendArmy(data.res, data.xIndex, data.yIndex, 0, false);
			formation.InitFormationInfo(Game.DockMgr.WarShipFormation[0], 1, true, false);
		}
	}

	#endregion
	#region 城市按钮事件

	private void OnGotoMyPositionInWorld()
	{
		World.Instance.GotoMyPosition();
	}

	void OnGotoQiji()
	{
		if (Worldteleport.Instance != null)
		{
			Destroy(Worldteleport.Instance.gameObject);
			return;
		}
		World.Instance.OnGotoQiji();
	}

	private void OnSearch()
	{
		if (Worldteleport.Instance != null)
		{
			Destroy(Worldteleport.Instance.gameObject);
			return;
		}
		ComponentBase comp = OpenWindowsBase("Prefabs/WorldUI/WorldSearchUI");
		if (comp == null)
			return;
		WorldSearchUI worldSea = (WorldSearchUI)comp;
		worldSea.Init(GotoPositionByUnit, ExlDataMgr.GetText(1072));
	}
	/// <summary>
	/// Toggles the mini map, found by its instantiated name. When absent, it is created under
	/// CenterCityUI, the world view zooms out and the queue timer hides. When present,
	/// CloseUIWindow(0) runs and the queue timer returns. isLittleDimap is local, so the only state
	/// kept is whether the object exists.
	/// </summary>
	void OnLittleDiTu()
	{
		if (Worldteleport.Instance != null)
		{
			Destroy(Worldteleport.Instance.gameObject);
			return;
		}
		bool isLittleDimap = false;
		if (GameObject.Find("WorldLittleDiTuUI(Clone)") != null)
		{
			isLittleDimap = true;
		}

		if (!isLittleDimap)
		{
			GameObject go = (GameObject)GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldLittleDiTuUI");
			GameObject lit = NGUITools.AddChild(Instance.CenterCityUI, go);
			World.Instance.ScaleSmaller();
			isLittleDimap = true;
			if (Queuetime != null)
			{
				Queuetime.gameObject.SetActive(false);
			}

		}
		else
		{
			CloseUIWindow(0);
			isLittleDimap = false;
			if (Queuetime != null)
			{
				Queuetime.gameObject.SetActive(true);
			}
		}

	}

	/// <summary>
	/// Toggles the HUD bars. From shown, the top slides up 120, the bottom down 200 and the view
	/// button up 73, and the queue timer hides; from hidden, the reverse plays, and the queue timer
	/// returns only when no mini map exists. isWorldUIView flips last. A live Worldteleport is
	/// destroyed instead.
	/// </summary>
	public void OnView()
	{
		if (Worldteleport.Instance != null)
		{
			Destroy(Worldteleport.Instance.gameObject);
			return;
		}
		if (isWorldUIView)
		{
			if (tempWorldTopTween != null)
			{
				tempWorldTopTween.enabled = true;
				tempWorldTopTween.from = new Vector3(0, 0, 0);
				tempWorldTopTween.to = new Vector3(0, 120, 0);
				tempWorldTopTween.ResetToBeginning();
			}

			if (tempBottomTween != null)
			{
				tempBottomTween.enabled = true;
				tempBottomTween.from = new Vector3(0, 0, 0);
				tempBottomTween.to = new Vector3(0, -200, 0);
				tempBottomTween.ResetToBeginning();
			}

			if (tempViewBtnTween != null)
			{
				tempViewBtnTween.enabled = true;
				tempViewBtnTween.from = new Vector3(0, 0, 0);
				tempViewBtnTween.to = new Vector3(0, 73, 0);
				tempViewBtnTween.ResetToBeginning();
			}

			if (Queuetime != null)
			{
				Queuetime.SetActive(false);
			}
			SetLittleDiTuPos(false);
		}
		else
		{
			if (tempWorldTopTween != null)
			{
				tempWorldTopTween.enabled = true;
				tempWorldTopTween.from = new Vector3(0, 120, 0);
				tempWorldTopTween.to = new Vector3(0, 0, 0);
				tempWorldTopTween.ResetToBeginning();
			}

			if (tempBottomTween != null)
			{
				tempBottomTween.enabled = true;
				tempBottomTween.from = new Vector3(0, -200, 0);
				tempBottomTween.to = new Vector3(0, 0, 0);
				tempBottomTween.ResetToBeginning();
			}

			if (tempViewBtnTween != null)
			{
				tempViewBtnTween.enabled = true;
				tempViewBtnTween.from = new Vector3(0, 73, 0);
				tempViewBtnTween.to = new Vector3(0, 0, 0);
				tempViewBtnTween.ResetToBeginning();
			}

			if (GameObject.Find("WorldLittleDiTuUI(Clone)") != null)
			{
				if (Queuetime != null)
				{
					Queuetime.SetActive(false);
				}
			}
			else
			{
				if (Queuetime != null)
				{
					Queuetime.SetActive(true);
				}
			}
			SetLittleDiTuPos(true);
		}
		MenuView.SetActive(true);
		isWorldUIView = !isWorldUIView;
	}

	#endregion

	public void PanelTweenFinish()
	{
	}

	/// <summary>
	/// Snaps the bottom panel back to its rest position when the bars end up shown, removing any
	/// offset the tween left.
	/// </summary>
	public void BottomPanelTweenFinish()
	{
		if (tempBottomTween != null && isWorldUIView)
		{
			tempBottomTween.gameObject.transform.localPosition = new Vector3(0, 0, 0);
		}
	}

	/// <summary>
	/// 设置小地图的位置（地图视角）
	/// </summary>
	private void SetLittleDiTuPos(bool worldView)
	{
		// The map is looked up by name on each call; when it is absent nothing happens.
		GameObject obj = GameObject.Find("WorldLittleDiTuUI(Clone)");
		if (obj != null)
		{
			obj.GetComponent<WorldLittleDiTuUI>().UpdatePosByWorldView(worldView);
		}
	}

	private TweenPosition tempWorldTopTween;

	private TweenPosition tempBottomTween;
	private TweenPosition tempViewBtnTween;

	public void ViewWorldPosition(int x, int y)
	{
		BottomUI.SetWorldPosition(x, y);
	}

	/// <summary>
	/// Scene switch button: with a panel open, OnSceneChange runs at once; otherwise the cloud
	/// transition starts. A live Worldteleport is destroyed instead, after the go-home finger has
	/// already been hidden.
	/// </summary>
	public void MoveCloud()
	{
		SetGoHomWeakGuide(false);

		if (Worldteleport.Instance != null)
		{
			Destroy(Worldteleport.Instance.gameObject);
			return;
		}
		if (isUIPanelOpen)
		{
			OnSceneChange(null, false);
		}
		else
		{
			CloudTweenUI.CloudTweenBegin();
		}
		if (AjustQuest.Instance != null)
		{
			AjustQuest.Instance.CloseQuestFinger();
		}

	}

	/// <summary>
	/// Zooms the current view out; 0.4 s later PlayCloudAnimationOpen switches scenes and zooms the
	/// new one in. It is scheduled by name, so renaming it breaks the Invoke.
	/// </summary>
	void PlayCloudAnimationClose()
	{
		if (isInWorld)
		{
			World.Instance.ScaleSmaller();
		}
		else
		{
			CityMainBackgroupMgr.Instance.ScaleSmaller();
		}
		Invoke("PlayCloudAnimationOpen", 0.4f);
	}

	void PlayCloudAnimationOpen()
	{
		OnSceneChange(null, false);
		if (isInWorld)
		{
			World.Instance.ScaleBigger();
		}
		else
		{
			CityMainBackgroupMgr.Instance.ScaleBigger();
		}
	}
	#region 视角切换优化

	/// <summary>
	/// data ：SceneType=1是世界 ，SceneType=2是基地
	/// SetCameraSize ：只有当云彩出现时候(地图切换导致 世界-基地视角转换，值为true)才会调用，否则值为false
	/// </summary>
	public void OnSceneChange(object data = null, bool SetCameraSize = true)
	{
		// When given, data is a List<int>: [0] is the wanted scene, and the switch stops when that
		// scene is already shown; [1] nonzero lets the switch go on after open panels are closed.
		// A bad cast or a short list falls back to 0, 0.
		int temp = 0;
		int temp2 = 0;
		if (data != null)
		{
			try
			{
				List<int> newdata = (List<int>)data;
				temp = newdata[0];
				temp2 = newdata[1];
			}
			catch (System.Exception)
			{
				temp = 0;
				temp2 = 0;
			}
		}
		if (!isInWorld)
		{
			SetGoHomWeakGuide(false);
			// Open panels are closed first; with data[1] at 0 the call stops here and isInWorld
			// stays unchanged, so the first press only clears the panels.
			if (isUIPanelOpen)
			{
				CloseAllUIPanel();
				isUIPanelOpen = false;
				chatui.setchatips(true);
				MainBtnSprite.spriteName = citySpriteName;
				if (temp2 == 0)
					return;
			}
			if (temp == 2)
				return;
			if (WorldInit.Instance != null)
			{
				WorldInit.Instance.obj_f1.SetActive(true);
				WorldInit.Instance.obj_f2.SetActive(true);
			}
			CloseUIWindow(0);
			TopWorldUI.SetActive(true);
			TopCityUI.SetActive(false);
			WorldBattleManager.Instance.ShowCityWorldPanelActive();

			BottomUI.SetWorldPositionState(true);
			BottomUI.AjustQuestView(false);

			WorldInit.Instance.MyWorldSceneMainObj.SetActive(true);
			World.Instance.DisplayWorld();
			WorldInit.Instance.My2DCitySceneMainObj.SetActive(false);
			MainBtnSprite.spriteName = worldSpriteName;

			if (AjustQuest.Instance != null)
			{
				AjustQuest.Instance.HideThisFinger();
			}

			//显示世界背景音乐
			AudioClip src = Resources.Load("Musics/backmusic/worldbackmusic") as AudioClip;
			BackSoundMgr.Instance.PlaySound(src);

			if (SetCameraSize)
				World.Instance.SetCameraSize();

			//每日奖励UI刷新
			if (FullScreenReward._instance != null)
			{
				FullScreenReward._instance.SetRewardBtnActive(false);
				FullScreenReward._instance.TableReset();
			}
			//爆礼刷新
			if (PaySPromptionReward.Instance != null)
			{
				PaySPromptionReward.Instance.SetBtnActive(false);
				PaySPromptionReward.Instance.TableReset();
			}

			if (Game.PirateMgr != null)
			{
				Game.PirateMgr.SendToGetPirates();
			}
		}
		else
		{
			// Leaving the world for the city: same panel-first rule as above, stopping when
			// data[1] is 0.
			if (isUIPanelOpen)
			{
				CloseAllUIPanel();
				isUIPanelOpen = false;
				chatui.setchatips(true);
				MainBtnSprite.spriteName = worldSpriteName;
				BottomUI.AjustQuestView(false);
				BottomUI.SetWorldPositionState(true);
				if (temp2 == 0)
					return;
			}
			if (temp == 1)
				return;
			CloseUIWindow(0);
			TopCityUI.SetActive(true);
			TopWorldUI.SetActive(false);
			if (isCityState)
			{
				WorldBattleManager.Instance.ShowCityWorldPanelActive();
			}

			BottomUI.AjustQuestView(true);
			BottomUI.SetWorldPositionState(false);


			if (WorldInit.Instance != null)
			{
				WorldInit.Instance.My2DCitySceneMainObj.SetActive(true);
				WorldInit.Instance.MyWorldSceneMainObj.SetActive(false);
			}
			MainBtnSprite.spriteName = citySpriteName;

			if (AjustQuest.Instance != null)
			{
				AjustQuest.Instance.ShowThisFinger();
			}

			// FristIN is true only during Awake's initial call, so the startup switch into the
			// city does not send C2SQuitWorld.
			if (!FristIN)
			{
				GameSendMsg.C2SQuitWorld();
			}
			//显示基地背景音乐
			AudioClip src = Resources.Load("Musics/backmusic/citybackmusic") as AudioClip;
			BackSoundMgr.Instance.PlaySound(src);
			if (SetCameraSize)
			{
				CityMainBackgroupMgr.Instance.SetCameraSize();
			}


			//每日奖励UI刷新
			if (FullScreenReward._instance != null)
			{
				FullScreenReward._instance.SetRewardBtnActive(true);
				FullScreenReward._instance.TableReset();
			}
			//爆礼刷新
			if (PaySPromptionReward.Instance != null)
			{
				PaySPromptionReward.Instance.SetBtnActive(true);
				PaySPromptionReward.Instance.TableReset();
			}
		}
		// Every path that reaches this line has switched scenes; the early returns above leave
		// isInWorld as it was.
		isInWorld = !isInWorld;

		if (!isInWorld)
		{
			JudgeIfGuideFix();
		}

		Game.C2CGuide();

		// The King ID is requested on the first arrival in the world only, guarded by
		// SendForKingID.
		if (World.Instance != null && isInWorld && !SendForKingID)
		{
			SendForKingID = true;
			GameSendMsg.GetKingID(World.Instance.ServerId);
		}
	}

	#endregion

	#region 获取图片
	/// <summary>
	/// Maps watch-tower states 1 to 5 to their icon textures; any other value returns null.
	/// </summary>
	public static Texture GetWatchTowerTx(int state)
	{
		if (state == 1)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/Attacked");
		}
		else if (state == 2)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/RssHelped");
		}
		else if (state == 3)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/Scouted");
		}
		else if (state == 4)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/Reinforced");
		}
		else if (state == 5)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/Track");
		}
		return null;
	}

	/// <summary>
	/// States 1, 9 and 11 share one icon and 4 and 5 share another; states not tested here return
	/// null.
	/// </summary>
	public static Texture GetMarchTypeTx(int state)
	{
		if (state == 1 || state==9 || state == 11)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/marching");
		}
		else if (state == 6)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/returning");
		}
		else if (state == 2)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/scouting");
		}
		else if (state == 3)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/trading");
		}
		else if (state == 4)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/encamping");
		}
		else if (state == 5)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/encamping");
		}
		else if (state == 7)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/war");
		}
		else if (state == 8)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/reinfocing");
		}
		else if (state == 10)
		{
			return GameAssetCache.LoadTexture("Textures/CommonIcons/wonder");
		}
		return null;
	}

	/// <summary>
	/// Text exists only for states 1 to 8; states such as 9, 10 and 11, which have icons above,
	/// return an empty string.
	/// </summary>
	public static string GetMarchTypeName(int state)
	{
		if (state == 1)
		{
			return ExlDataMgr.GetText(1026);
		}
		else if (state == 6)
		{
			return ExlDataMgr.GetText(1031);
		}
		else if (state == 2)
		{
			return ExlDataMgr.GetText(1027);
		}
		else if (state == 3)
		{
			return ExlDataMgr.GetText(1028);
		}
		else if (state == 4)
		{
			return ExlDataMgr.GetText(1029);
		}
		else if (state == 5)
		{
			return ExlDataMgr.GetText(1030);
		}
		else if (state == 7)
		{
			return ExlDataMgr.GetText(1032);
		}
		else if (state == 8)
		{
			return ExlDataMgr.GetText(1033);
		}
		return string.Empty;
	}

	/// <summary>
	/// Sums every entry's value; an empty list gives 0, and because C# int addition is unchecked by
	/// default, a sum past int.MaxValue wraps around.
	/// </summary>
	public static int GetTroopsNum(List<net_pb.PBIntKeyValue> troops)
	{
		int num = 0;
		foreach (net_pb.PBIntKeyValue info in troops)
		{
			num += info.value;
		}
		return num;
	}

	/// <summary>
	/// data must box an int march id, otherwise the unboxing cast throws.
	/// </summary>
	public void MarchSpeenUpProcess(object data, int itemId)
	{
		int marchID = (int)data;
		GameSendMsg.C2SMarchSpeedUp(marchID, itemId);
	}

	/// <summary>
	/// Orders by TroopRank descending, then TroopID ascending: ranks 3 and 1 return -1, so rank 3
	/// comes first; equal ranks with IDs 5 and 7 return -1, so 5 comes first.
	/// </summary>
	private int SortTroopList(PBIntKeyValue info1, PBIntKeyValue info2)
	{
		ExlRow ex1 = ExlDataMgr.Troop.GetRowById(info1.key);
		ExlRow ex2 = ExlDataMgr.Troop.GetRowById(info2.key);

		int rank1 = (int)ex1.GetRowField(ExlField_Troop.TroopRank);
		int rank2 = (int)ex2.GetRowField(ExlField_Troop.TroopRank);
		if (rank1 < rank2)
		{
			return 1;
		}
		if (rank1 > rank2)
		{
			return -1;
		}

		int id1 = (int)ex1.GetRowField(ExlField_Troop.TroopID);
		int id2 = (int)ex2.GetRowField(ExlField_Troop.TroopID);
		if (id1 < id2)
		{
			return -1;
		}
		if (id1 > id2)
		{
			return 1;
		}

		return 0;
	}

	/// <summary>
	/// Fills the common pop-up with the hero row when heroLevel is above 0, then the troop total,
	/// then one line per troop. troops.Sort reorders the caller's list in place, using
	/// SortTroopList.
	/// </summary>
	public void ViewTroopInfo(List<net_pb.PBIntKeyValue> troops, int troopAction, int heroLevel, string heroName)
	{
		ComponentBase comp = Instance.OpenUIWindowBase("Prefabs/CommonWindowPrefab/CmWinMainUI");
		if (comp == null)
			return;
		CmWinMainUI compCmWinMainUI = (CmWinMainUI)comp;

		compCmWinMainUI.SetTitle(ExlDataMgr.GetText((int)TextForMatType.GlobalTextID_1041));
		if (heroLevel > 0)
		{
			compCmWinMainUI.SetCmWinKeyTwoCt(ExlDataMgr.GetText(1555), ExlDataMgr.GetText(1328));
			compCmWinMainUI.SetCmWinValTwoCt(heroName, heroLevel.ToString());
		}

		compCmWinMainUI.SetCmWinKeyOneCt(ExlDataMgr.GetText((int)TextForMatType.GlobalTextID_1041) + " " + GetMarchTypeName(troopAction));
		compCmWinMainUI.SetCmWinValOneCt(GameCoinUtil.ToQianFenHaoString(GetTroopsNum(troops)));

		if (troops != null && troops.Count > 0)
		{
			compCmWinMainUI.SetCmWinKeyTwoCt(ExlDataMgr.GetText(1083), ExlDataMgr.GetText((int)TextForMatType.GlobalTextID_1084));
			troops.Sort(SortTroopList);
			foreach (net_pb.PBIntKeyValue info in troops)
			{
				int id = info.key;
				string name = ExlDataMgr.Troop.GetField(id, ExlField_Troop.TroopName).ToString();
				compCmWinMainUI.SetCmWinValTwoCtLineD(name, GameCoinUtil.ToQianFenHaoString(info.value));
			}
		}
	}

	/// <summary>
	/// Land type 3 opens nothing; types 12 to 24 inclusive pass an extra true to Init; any other
	/// land, including one with no Data, uses the plain Init.
	/// </summary>
	public void ViewLandInfo(WorldLandData data)
	{
		if (data.Data != null && data.Data.landType == 3)
		{
			return;
		}
		else if (data.Data != null && data.Data.landType >= 12 && data.Data.landType <= 24)
		{
			ComponentBase comp = OpenUIWindowBase("Prefabs/WorldUI/WorldLandUIInfo");
			if (comp == null)
				return;
			WorldLandUIInfo component = (WorldLandUIInfo)comp;
			component.Init(data, base.gameObject, "King", true);
		}
		else
		{
			ComponentBase comp = OpenUIWindowBase("Prefabs/WorldUI/WorldLandUIInfo");
			if (comp == null)
				return;
			WorldLandUIInfo component = (WorldLandUIInfo)comp;
			component.Init(data, base.gameObject, "King");
		}
	}

	public void WorldWonderViewArmyInfo(net_pb.S2CMarches info)
	{
		ComponentBase comp = OpenUIWindowBase("Prefabs/WorldUI/WorldWonderViewArmyUI");
		if (comp == null)
			return;
		WorldWonderViewArmyUI worldViewArmy = (WorldWonderViewArmyUI)comp;
		worldViewArmy.PlayerReinforcesSuccess(info.marches);
	}

	public void WorldLandWonderInfo(net_pb.S2CWonderInfo info)
	{
		ComponentBase comp = OpenUIWindowBase("Prefabs/WorldUI/WorldLandWonderUIInfo");
		if (comp == null)
			return;
		WorldLandWonderUI worldWonder = (WorldLandWonderUI)comp;
		worldWonder.Init(info);
		GameDebug.Log("点击奇迹", "MyDebug=");
	}

	public void WorldCityInfoLocal(WorldLandData data)
	{
		ComponentBase comp = OpenUIWindowBase("Prefabs/WorldUI/WorldLandCityUIInfo");
		if (comp == null)
			return;
		WorldLandCityUIInfo worldCity = (WorldLandCityUIInfo)comp;
		worldCity.InitLocal(data);
	}

	public void WorldResInfoLocal(WorldLandData data)
	{
		ComponentBase comp = OpenUIWindowBase("Prefabs/WorldUI/WorldLandResUIInfo");
		if (comp == null)
			return;
		WorldLandResUIInfo temp = (WorldLandResUIInfo)comp;
		temp.Init(data);
	}

	/// <summary>
	/// Switches to the world first when in the city, moves the world view to (x, y), realigns the
	/// position follower and the water to the camera, then blinks the land at that spot if its
	/// object exists.
	/// </summary>
	public void GotoPositionByUnit(int x, int y)
	{
		if (!isInWorld)
		{
			OnSceneChange();
		}
		World.Instance.GotoPositionByUnit(x, y, false, false);
		WorldUnit data = World.TransformUnitToLand(x, y);
		WorldInit.Instance.WorldUpdatePosByTarget.UpdatePosByTarget();
		WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();

		WorldLandData worldData = World.Instance.GetWorldLandData(x, y);
		if (worldData != null && worldData.worldLandObj != null)
			worldData.worldLandObj.SetBlinkEffect(x, y);
	}
	#endregion

	#region 属性
	/// <summary>
	/// The setter calls SetActive only when the state actually changes.
	/// </summary>
	public bool RedEffectActive
	{
		get { return RedEffect.gameObject.activeSelf; }
		set
		{
			if (this.RedEffect.gameObject.activeSelf != value)
			{
				this.RedEffect.gameObject.SetActive(value);
			}
		}
	}
	#endregion

	#region 建筑升级回调

	/// <summary>
	/// Runs on main city data events: rechecks the buffer buttons and the time queue against their
	/// level thresholds, and refreshes the mail count once CVBase reaches config row 120's Arg1.
	/// </summary>
	void BuildUpdate()
	{
		JudgeShowBufferBtn();
		JudgeShowTimeQueue();

		//此处为表现邮件页 刷新红点 相关代码
		if (Game.CityMgr.MainCityInfo != null && Game.CityMgr.BuildLevel(BuildingType.CVBase) >= int.Parse(ExlField_GameConfig.GetArg1(120)))
		{
			if (WorldBottomCity.Instance != null)
			{
				WorldBottomCity.Instance.MailCount();
			}
		}
	}
	/// <summary>
	/// Every buffer button shows when CVBase is at or above config row 116's Arg1 and hides below
	/// it; int.Parse throws if the config text is not a number.
	/// </summary>
	private void JudgeShowBufferBtn()
	{
		int cvbase = Game.CityMgr.BuildLevel(BuildingType.CVBase);

		if (cvbase >= int.Parse(ExlField_GameConfig.GetArg1(116)))
		{
			SetBufferBtn(true);
		}
		else
		{
			SetBufferBtn(false);
		}
	}

	/// <summary>
	/// Same pattern, using config row 120's Arg3, for the top-right time queue object.
	/// </summary>
	private void JudgeShowTimeQueue()
	{
		int cvbase = Game.CityMgr.BuildLevel(BuildingType.CVBase);

		if (cvbase >= int.Parse(ExlField_GameConfig.GetArg3(120)))
		{
			if (TopRightTimeQueueObj != null)
				TopRightTimeQueueObj.SetActive(true);
		}
		else
		{
			if (TopRightTimeQueueObj != null)
				TopRightTimeQueueObj.SetActive(false);
		}
	}

	#endregion

	#region 对剧情战斗的处理

	public void ShowQuestGameObject()
	{
		if (QuestGameObject != null)
		{
			QuestGameObject.SetActive(true);
		}
	}


	#endregion

	#region 引导弱引导

	/// <summary>
	/// The three openers choose step 0, 1 or 2 and schedule StartWeakGuide by name after 0.2 s, 0.1
	/// s or 0.2 s; WeakGuideIndex is read when the call fires, so a later opener within the delay
	/// wins.
	/// </summary>
	public void OpenWeakGuide()
	{
		WeakGuideIndex = 0;
		Invoke("StartWeakGuide", 0.2f);
	}

	public void OpenSecondWeakGuide()
	{
		WeakGuideIndex = 1;
		GameDebug.Log("显示第2小步弱引导", "MyDebug=");
		Invoke("StartWeakGuide", 0.1f);
	}

	public void OpenThirdWeakGuide()
	{
		WeakGuideIndex = 2;
		GameDebug.Log("显示第3小步弱引导", "MyDebug=");
		Invoke("StartWeakGuide", 0.2f);
	}

	#region 弱引导建筑ID

	/// <summary>
	/// Static; StartWeakGuide shows nothing unless this equals the recommended quest's referral
	/// guide, and for step 0 it must also equal the row's BuildingID.
	/// </summary>
	public static int WeakGuideBuildingID = 0;

	private GameObject WeakGuideChild;
	private GameObject WeakGuideObj;

	private int WeakGuideIndex;
	/// <summary>
	/// Hides any current finger, then looks up the weak guide row for the recommended quest and
	/// step. The finger attaches to the GameObject named by the row's Target, and only when that
	/// object has an enabled BoxCollider.
	/// </summary>
	private void StartWeakGuide()
	{
		HideWeakGuide();

		if (AjustQuest.Instance == null)
		{
			return;
		}
		if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit())
		{
			return;

		}
		int id = ExlField_EmpireQuest.GetWeakGuideID(AjustQuest.Instance.RecommonedID, WeakGuideIndex);
		ExlRow row = ExlDataMgr.WeakGuide.GetRowById(id);
		if (row != null)
		{
			if (AjustQuest.Instance != null)
			{
				int referralguide = 0;
				string referstr = ExlField_EmpireQuest.GetReferralguide(AjustQuest.Instance.RecommonedID);
				// A non-numeric referral string leaves referralguide at 0, so only a
				// WeakGuideBuildingID of 0 passes the next check.
				try
				{
					referralguide = int.Parse(referstr);
				}
				catch
				{
				}

				if (WeakGuideBuildingID != referralguide)
				{
					return;
				}
				if(WeakGuideIndex == 0 && (int)row.GetRowField(ExlField_WeakGuide.BuildingID) != WeakGuideBuildingID)
				{
					return;
				}
			}
			string target = row.GetRowField(ExlField_WeakGuide.Target).ToString();
			GameObject go = GameObject.Find(target);
			if (go != null)
			{
				BoxCollider collider = go.GetComponent<BoxCollider>();
				if (collider == null)
				{
					return;
				}
				if (collider.enabled == false)
				{
					return;
				}
				// The finger prefab is loaded once and a single instance is reused, reparented
				// under each new target at local zero.
				if (WeakGuideObj == null)
				{
					if (WeakGuideChild == null)
					{
						WeakGuideChild = (GameObject)GameAssetCache.LoadPrefab("Prefabs/FreshmanGuide/WeakGuide");
					}
					if (WeakGuideChild != null)
						WeakGuideObj = NGUITools.AddChild(go, WeakGuideChild);
				}
				else
				{
					WeakGuideObj.SetActive(true);
					WeakGuideObj.transform.parent = go.transform;
					WeakGuideObj.transform.localPosition = Vector3.zero;
				}

				if (WeakGuideObj != null)
				{
					// The 5MakeBtn target gets the finger flipped upside down with y scale -1;
					// every other target resets to scale one.
					if (go.name == "5MakeBtn")
					{
						WeakGuideObj.transform.localScale = new Vector3(1, -1, 1);
					}
					else
					{
						WeakGuideObj.transform.localScale = Vector3.one;
					}

					WeakGuide temp = WeakGuideObj.GetComponent<WeakGuide>();
					if (temp != null)
					{
						temp.InitWeakGuide(row);
					}
				}
			}
		}
	}

	public void HideWeakGuide()
	{
		if (WeakGuideObj != null)
		{
			WeakGuideObj.SetActive(false);
		}
	}

	/// <summary>
	/// 弱引导被say替换后清除弱引导
	/// </summary>
	public void HideForUpAirFactury()
	{
		// Hides the finger only while it is parented to the object named 4UpBtn.
		if (WeakGuideObj != null && WeakGuideObj.transform.parent.gameObject.name == "4UpBtn")
		{
			HideWeakGuide();
		}
	}

	public void HideForChip()
	{
		// Hides the finger only while it is parented to the object named ArichipBtn.
		if (WeakGuideObj != null && WeakGuideObj.transform.parent.gameObject.name == "ArichipBtn")
		{
			HideWeakGuide();
		}
	}
	#endregion

	#endregion


	#region 海盗相关

	/// <summary>
	/// Replaced on each watch-tower refresh with the pirate manager's attack list; ClickRedLight
	/// reads the list last stored here.
	/// </summary>
	public List<PirateAnimationData> PirateAttacklist = new List<PirateAnimationData>();

	#endregion
}
