/*
 * Drives the quest bar on the main screen: it picks either the recommended quest or the latest
 * uncollected one, shows its translated description and colours, and on click either delivers the
 * finished quest or guides the player to where the quest is done. Awake publishes the component in
 * Instance and reads timing and level limits from game config. OnEnable subscribes to mission and
 * city updates and refreshes, and Update blinks ThisFinger on a timed cycle while the base level
 * is below ShowLv. Guidance either places a QuestFinger instance on a UI object found by name, or
 * tweens the city background to a building and, when that tween finishes, places a LandFinger over
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using net_pb;

public class AjustQuest : MonoBehaviour 
{
	public GameObject ScaleObj;
	public TweenScale Ts;
	public UILabel QuestLab;
	public BoxCollider QuestBox;
	public GameObject ThisFinger;
	public GameObject Effect;
	public GameObject EffectScale;
	public GameObject Collection;
	public GameObject ExclamationMark;
	public UISprite TanHaoBack;
	public UISprite Tao; 
	public TweenScale AllTs;
	public UISprite BackEffect;
	public GameObject LiziEffect;

	private EmpireQuest quest;
	private GameObject Target;
	[HideInInspector]
	public int RecommonedFinishedID, RecommonedID;
	/// <summary>
	/// Id of the row actually displayed: RecommonedID in normal mode, RecommonedFinishedID when
	/// ShowCollect is set; RefreshLanguage re-reads its text from this id.
	/// </summary>
	private int ShowQuestID;
	/// <summary>
	/// Whether the bar is in collect mode; OldShowCollect keeps the previous value across a
	/// server-driven Refresh so a mode change can trigger the collapse-and-grow tween.
	/// </summary>
	private  bool ShowCollect = false;
	private bool OldShowCollect = false;
	/// <summary>
	/// Scale given to LandFinger when it is first created.
	/// </summary>
	private Vector3 Smaller = new Vector3(0.3f,0.3f,0.3f);
	private GameObject AddChild;
	private GameObject QuestFinger;
	public GameObject QuestEffect;
	private GameObject LandFinger;
	public static AjustQuest Instance;
	/// <summary>
	/// Local positions for ThisFinger: Guide restores position 1 and SetBoxFalse moves it to
	/// position 2.
	/// </summary>
	private Vector3 FingerPositon1 = new Vector3(28,-4,0.2f);
	private Vector3 FingerPositon2 = new Vector3(-216,-4,0.2f);
	/// <summary>
	/// Cleared by SetBoxFalse and set again by ShowQuest; while false, SetQuest plays no refresh
	/// effect and SetAjustGuideEffect returns false.
	/// </summary>
	private bool ShowQuestBar = true;
    /// <summary>
    /// Scale for EffectScale when the label wraps past 30 high; only y is stretched, by 1.36.
    /// </summary>
    private Vector3 TwoLineHeight = new Vector3(1f,1.36f,1f);
    private Vector3 Vone = Vector3.one;
    /// <summary>
    /// Not a zero vector: y is flattened to 0 while x and z stay 1, so AllTs collapses the bar
    /// vertically.
    /// </summary>
    private Vector3 Vzero = new Vector3(1f,0,1f);
    private bool Twoline = false;
    /// <summary>
    /// Colour pairs applied by SetCollection: Green and Green2 in collect mode, Yellow and Brown
    /// otherwise.
    /// </summary>
    private Color Yellow = new Color(146/255f,46/255f,1/255f,1f); 
    private Color Green = new Color(51/255f,197/255f,32/255f,1f); 
	private Color Green2 = new Color(51/255f,197/255f,32/255f,1f); 
	private Color Brown = new Color(178/255f,80/255f,63/255f,1f); 

    /// <summary>
    /// Blink timer: ThisFinger stays visible for ShowTime seconds, then hidden for AllTime minus
    /// ShowTime, so one cycle lasts AllTime; AllTime 10 and ShowTime 3 give 3 s on and 7 s off.
    /// </summary>
    private float CountDown = 0;
    private float AllTime =0f;
	private float ShowTime = 0f;
	/// <summary>
	/// Cleared at the start of Refresh and set again by SetQuest or ResetQuestLater, so ClickQuest
	/// is ignored while a refresh has not redrawn the bar.
	/// </summary>
	private bool CanClick = true;
	
    /// <summary>
    /// The blinking hint only runs while the base building level BaceLv is below ShowLv.
    /// </summary>
    private int ShowLv = 0;
    private  int BaceLv = 0;
    private bool IfShowFinger = true;

	private bool IFShowQuest = true;
	
    /// <summary>
    /// Set by Guide from the chosen row and read by GotoBuilding, which starts the level-up flow on
    /// a building only when it equals 1002.
    /// </summary>
    int EmpireQuestType;
	/// <summary>
	/// False when the background lookup returned the zero vector; MoveFinish then keeps an existing
	/// LandFinger hidden.
	/// </summary>
	bool FindedLand = true;

	public CityBuildingMgr TargetMgr
	{
		get { return targetMgr; }
		set { targetMgr = value; }
	}
	
	private CityBuildingMgr targetMgr;
	/// <summary>
	/// Last message passed to Refresh, replayed later by ResetQuestLater and PlayAllTween2.
	/// </summary>
	private S2CMissionInfo Info;
	private List<EventDelegate> AlltweenEvtList;
	/// <summary>
	/// TweenPosition on the city background, fetched or added on first use and shared by both
	/// camera-move paths.
	/// </summary>
	private TweenPosition CityTP;
	private List<EventDelegate> tweenEvtList;
	/// <summary>
	/// Hides the finger at once and schedules ShowThisFinger one second later; AddChild holds the
	/// finger prefab later instantiated as QuestFinger and LandFinger. Config row 100 supplies the
	/// blink total time, visible time and level limit, and the Parse calls throw if those fields do
	/// not parse.
	/// </summary>
	void Awake()
    {
        Instance = this;
        HideThisFinger();
        Invoke("ShowThisFinger", 1f);
        AddChild = GameAssetCache.LoadPrefab(("Prefabs/FreshmanGuide/QuestFinger"),false,true,true) as GameObject;
        QuestBox.enabled = true;
        Effect.SetActive(false);
		AllTime = float.Parse(ExlField_GameConfig.GetArg2(100));
		ShowTime = float.Parse(ExlField_GameConfig.GetArg3(100));
		ShowLv = int.Parse(ExlField_GameConfig.GetArg1(100));
	  	IfShowFinger = true;
	  	CountDown = ShowTime;
	}
	
	void Start () 
	{
		Singleton<Game>.Instance.ChangeLanguageEvt += RefreshLanguage;
		JudgeIfShowQuest();
	}



	/// <summary>
	/// Hides the whole bar while the base is at level 1 and guide step 5 has not happened, but only
	/// when GamePlayerConfig.Guide equals 1; any other Guide value forces the bar visible.
	/// ShowQuestGameObject can re-enable it later.
	/// </summary>
	void JudgeIfShowQuest()
	{
		if(Game.CityMgr.BuildLevel(BuildingType.CVBase) == 1 && !Game.FreshmanGuideMgr.ifHappendByID(5))
		{
			IFShowQuest = false;
		}
		else
		{
			IFShowQuest = true;
		}

		if(GamePlayerConfig.Guide != 1)
		{
			IFShowQuest = true;
		}

		gameObject.SetActive(IFShowQuest);
	}

	public void ShowQuestGameObject()
	{
		if(IFShowQuest == false)
		{
			IFShowQuest =true;
			gameObject.SetActive(IFShowQuest);
		}
	}

	/// <summary>
	/// Subscriptions are paired with OnDisable so a hidden bar gets no mission or city updates;
	/// Refresh(null) redraws at once without playing the change effect or tween.
	/// </summary>
	void OnEnable()
	{
		BaceLv = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        Singleton<Game>.Instance.MainMissionRespEvt += Refresh;
        Singleton<Game>.Instance.MainCityDataEvt += BuildUpdate;
        Refresh(null);
        if (QuestEffect != null)
        {
            QuestEffect.SetActive(SetAjustGuideEffect());
        }		
		LiziEffect.SetActive(false);
	}
    void OnDisable()
    {
        Singleton<Game>.Instance.MainMissionRespEvt -= Refresh;
        Singleton<Game>.Instance.MainCityDataEvt -= BuildUpdate;
        Effect.SetActive(false);
    }

	/// <summary>
	/// The language subscription is made in Start and kept while the bar is disabled, so it is
	/// removed only here.
	/// </summary>
	void OnDestroy()
	{
		Singleton<Game>.Instance.ChangeLanguageEvt -= RefreshLanguage;
	}

	/// <summary>
	/// Runs on city data changes; once ShowLv is reached the hint stays off, because Update and
	/// ShowThisFinger both require BaceLv below ShowLv.
	/// </summary>
	void BuildUpdate()
	{
		BaceLv = Game.CityMgr.BuildLevel(BuildingType.CVBase);
		if(BaceLv >= ShowLv)
		{
			HideThisFinger();
		}

        if (QuestEffect != null)
        {
            QuestEffect.SetActive(SetAjustGuideEffect());
        }
	}
    /// <summary>
    /// Keeps QuestFinger pinned to its target every frame, then advances the blink timer when
    /// UIGuideMgr exists and reports no exit guide.
    /// </summary>
    void Update()
    {
        MoveToBtn();
        if (UIGuideMgr.Instance != null)
		{
			if (UIGuideMgr.Instance.ISGuideforExit() == false && ThisFinger != null)
			{
				if (BaceLv < ShowLv)
				{
					CountDown -= RealTime.deltaTime;
					if (CountDown < 0)
					{
						// Each expiry flips visibility and reloads the timer with the length of
						// the new phase.
						IfShowFinger = !IfShowFinger;
						if (IfShowFinger)
						{
							CountDown = ShowTime;
						}
						else
						{
							CountDown = AllTime-ShowTime;
						}

						if(!UIGuideMgr.gettype())
						{
							// The blink shows only when no other guide finger is visible:
							// QuestFinger and LandFinger must each be missing or inactive. The
							// early return below skips the SetActive, but the timer was already
							// reloaded, so the phase still advances.
							if(QuestFinger == null && LandFinger == null || QuestFinger != null && !QuestFinger.activeSelf && LandFinger == null 
								|| QuestFinger == null && LandFinger != null && !LandFinger.activeSelf ||QuestFinger != null && !QuestFinger.activeSelf && LandFinger != null && !LandFinger.activeSelf)
							{
								if(LoginRewardBtn.Instance != null && LoginRewardBtn.Instance.ShowWeakGuide == true)
								{
									return;
								}

								ThisFinger.SetActive(IfShowFinger);
							}
						}
					}
				}
			}
		}
    }


    /// <summary>
    /// While the login-reward weak guide is showing and no guide type is set, this hint is hidden
    /// and the weak guide is handed back to LoginRewardBtn. Otherwise the finger is shown and a
    /// visible phase restarts, but only below ShowLv and when UIGuideMgr exists with no exit guide.
    /// </summary>
    public void ShowThisFinger()
    {
		if(LoginRewardBtn.Instance != null && LoginRewardBtn.Instance.ShowWeakGuide == true && !UIGuideMgr.gettype())
		{
			HideThisFinger();
			CloseQuestFinger();
			LoginRewardBtn.Instance.SetWeakGuide(true);
			return;
		}
		
        if (BaceLv < ShowLv)
		{
			if(UIGuideMgr.Instance != null)
			{
				if(UIGuideMgr.Instance.ISGuideforExit() == false)
				{
					CloseQuestFinger();
					ThisFinger.SetActive(true);
					CountDown = ShowTime;
					IfShowFinger = true;
				}
			}
        }
    }


    /// <summary>
    /// With the default times of 0 the hidden phase lasts AllTime minus ShowTime; any other value
    /// sets the hidden delay directly, so a caller cannot request exactly zero seconds.
    /// </summary>
    public void HideThisFinger(float times = 0)
    {
        if(ThisFinger != null)
        {
            ThisFinger.SetActive(false);
        }
        if (times == 0f)
        {
            CountDown = AllTime - ShowTime;
        }
        else
        {
            CountDown = times;
        }
        IfShowFinger = false;

    }
    /// <summary>
    /// Disables clicks on the bar and its guide effect; ShowQuest re-enables both when ScaleObj is
    /// reopened.
    /// </summary>
    public void SetBoxFalse()
    {
        QuestBox.enabled = false;
        ThisFinger.transform.localPosition = FingerPositon2;
        if (QuestEffect != null)
        {
            QuestEffect.SetActive(false);
        }
        ShowQuestBar = false;
    }

	/// <summary>
	/// Forces normal mode on the recommended quest, ignoring any uncollected one, and redraws
	/// without an effect.
	/// </summary>
	public void RefreshForGuide()
	{
		RecommonedID = Game.QuestMgr.GetRecommonedQuestId();
        RecommonedFinishedID = Game.QuestMgr.GetTheLatestUncollectedQuestID();
        ShowCollect = false;
        OldShowCollect = false;
		ShowQuestID = RecommonedID;
        SetQuest();
	}

	/// <summary>
	/// Collect mode is chosen when an uncollected quest exists and GetShowRecommond says the
	/// recommended one does not come first. A server message (info not null) that changes the mode
	/// plays the collapse tween, which redraws midway; otherwise SetQuest redraws directly.
	/// </summary>
	public void Refresh(S2CMissionInfo info)
	{
		Info = info;
		CanClick = false;
        RecommonedID = Game.QuestMgr.GetRecommonedQuestId();
        RecommonedFinishedID = Game.QuestMgr.GetTheLatestUncollectedQuestID();

		if (info != null)
		{
			// OldShowCollect is only updated for server messages, so local Refresh(null) calls
			// never count as a mode change.
			OldShowCollect = ShowCollect;
		}

		bool ifShow = GetShowRecommond(RecommonedID,RecommonedFinishedID);
		if (RecommonedFinishedID == -1 || ifShow)
		{
			ShowCollect = false;
			ShowQuestID = RecommonedID;
		}
		else
        {
			ShowCollect = true;
			ShowQuestID = RecommonedFinishedID;
		}
		// When the bar was already in collect mode, ResetQuestLater does the redraw, comparing the
		// same two flags.
		if (OldShowCollect && info != null)
		{
			ResetQuestLater();
			return;
		}

		if(OldShowCollect != ShowCollect && info != null)
		{
			PlayAllTween();
		}
		else
		{
			SetQuest(info);
		}
	}

	/// <summary>
	/// Re-enables clicks, then either tweens on a mode change or redraws from the stored Info.
	/// </summary>
	void ResetQuestLater()
	{
		CanClick = true;
		if(OldShowCollect != ShowCollect)
		{
			PlayAllTween();
		}
		else
		{
			if(Info != null)
			{
				SetQuest(Info);
			}
		}
	}

	/// <summary>
	/// Returns true when the recommended quest's Sort is strictly smaller than the finished one's:
	/// Sort 4 against 7 gives true, while 7 against 4 or equal values give false. If either row is
	/// missing, including id -1, it returns true.
	/// </summary>
	public static bool GetShowRecommond(int recommonedid,int recommonedfinishedid)
	{
		ExlRow RecommonRow = ExlDataMgr.EmpireQuest.GetRowById(recommonedid);
		ExlRow FinishedRow = ExlDataMgr.EmpireQuest.GetRowById(recommonedfinishedid);
		if (RecommonRow != null && FinishedRow != null)
		{
			int i = (int) RecommonRow.GetRowField(ExlField_EmpireQuest.Sort);
			int j = (int) FinishedRow.GetRowField(ExlField_EmpireQuest.Sort);
			if(i < j)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			return true;
		}
	}

	/// <summary>
	/// Flattens the bar to zero height; the finish callback PlayAllTween2 redraws while it is
	/// invisible and then grows it back. The delegate is kept in AlltweenEvtList so that same
	/// instance can be removed afterwards.
	/// </summary>
	void PlayAllTween()
	{
		if (AllTs != null)
		{
			AlltweenEvtList = new List<EventDelegate>();
			AlltweenEvtList.Add(new EventDelegate(PlayAllTween2));
            AllTs.from = Vone;
            AllTs.to = Vzero;
            AllTs.SetOnFinished(AlltweenEvtList[0]);
            AllTs.ResetToBeginning();
			AllTs.PlayForward();
		}
	}
	void PlayAllTween2()
	{
		if (Info != null)
		{
			SetQuest(Info);
		}
		if (AllTs != null)
		{
            // Removing the callback first keeps the grow-back tween from calling PlayAllTween2
            // again when it ends.
            AllTs.RemoveOnFinished(AlltweenEvtList[0]);
            AllTs.from = Vzero;
            AllTs.to = Vone;
            AllTs.ResetToBeginning();
            AllTs.PlayForward();
		}
	}
	
	
	
	

    /// <summary>
    /// Mode styling is applied before the row lookup, so colours change even when ShowQuestID has
    /// no row, in which case the old text stays. Toggling Effect off and on restarts it, and it
    /// plays only for server-driven refreshes while the bar is shown.
    /// </summary>
    void SetQuest(S2CMissionInfo info = null)
    {
		CanClick = true;
		SetCollection();
		ExlRow dataRow = ExlDataMgr.EmpireQuest.GetRowById(ShowQuestID);
        if (dataRow == null)
        {
            return;
        }
        QuestLab.text = ExlDataMgr.GetTranslation((string)dataRow.GetRowField(ExlField_EmpireQuest.EmpireQuestDescription));
        // Must follow the text assignment, because ChangeHeight reads the label height.
        ChangeHeight();
       
        quest.id = ShowQuestID;
        quest.state = EmpireQuestState.Common;
        if (info != null)
        {
            if (ShowQuestBar)
            {
                Effect.SetActive(false);
                Effect.SetActive(true);
            }

        }
        // Each redraw restarts the blinking hint when its conditions allow.
        ShowThisFinger();
    }

	void SetCollection()
    {
		if (Collection != null)
		{
			Collection.SetActive(ShowCollect);
		}
		if (ExclamationMark != null)
		{
			ExclamationMark.SetActive(!ShowCollect);
		}

		if (ShowCollect)
		{
			TanHaoBack.spriteName = "ZJM-renwuxinxidi_wancheng";
			BackEffect.color = Green;
			Tao.color = Green2;
		}
		else
		{
			TanHaoBack.spriteName = "ZJM-renwuxinxidi";
			BackEffect.color = Yellow;
			Tao.color = Brown;
		}
	}
    /// <summary>
    /// Stretches EffectScale for a label taller than 30 and restores it for one shorter than 30; a
    /// height of exactly 30 leaves the current scale. Twoline stops the same scale being reapplied.
    /// </summary>
    void ChangeHeight()
    {
        if(QuestLab.height > 30)
        {
            if (Twoline)
            {
                return;
            }
            EffectScale.transform.localScale = TwoLineHeight;
            Twoline = true;
        }
        else if (QuestLab.height < 30)
        {
            if (!Twoline)
            {
                return;
            }
            EffectScale.transform.localScale = Vector3.one;
            Twoline = false;
        }
    }
    /// <summary>
    /// Re-translates the current quest text after a language change without touching mode colours
    /// or effects.
    /// </summary>
    public void RefreshLanguage()
    {
		ExlRow dataRow = ExlDataMgr.EmpireQuest.GetRowById(ShowQuestID);
        if (dataRow == null)
        {
            return;
        }
        QuestLab.text = ExlDataMgr.GetTranslation((string)dataRow.GetRowField(ExlField_EmpireQuest.EmpireQuestDescription));
        ChangeHeight();
        quest.id = ShowQuestID;
        quest.state = EmpireQuestState.Common;
    }

    /// <summary>
    /// Shows quest 1002's text only if that id is in the first unfinished-quest list, and returns
    /// whether it was found; ShowQuestID is not changed, so a later refresh replaces the text.
    /// </summary>
    public bool SetContentForGuide()
    {
		bool haveQuest = false;
		if(!Game.QuestMgr.EmpireQuestUnfinished[0].Count.Equals(0))
		{
        Game.QuestMgr.EmpireQuestUnfinished[0].ForEach(q =>
        {
			if (q.id == 1002){
                haveQuest = true;				
			}
        });
		}

		if(haveQuest)
		{
			ExlRow ajustRow = ExlDataMgr.EmpireQuest.GetRowById(1002);
			if(ajustRow != null)
			{
				QuestLab.text =  ExlDataMgr.GetTranslation((string)ajustRow.GetRowField(ExlField_EmpireQuest.EmpireQuestDescription));
				ChangeHeight();
			}
		}

        return haveQuest;
    }

	/// <summary>
	/// Plays a click sound and reopens the bar if collapsed, then either sends a deliver request
	/// for the shown quest with reward effects, or guides to the recommended quest through
	/// Guide(-1).
	/// </summary>
	public void ClickQuest()
	{
		if(CanClick == false)
		{
			return;
		}
		AudioClip audioClip2 = GameAssetCache.LoadAudioClip("Musics/gnmusic/GongNeng/Produce Ship",false,true,true);
		if(audioClip2 != null)
		{
			BackSoundMgr.Instance.SoundRes.PlayOneShot(audioClip2);
		}
		ShowQuest();
		if (ShowCollect)
		{
			GameSendMsg.C2SDeliverMission(1, ShowQuestID);
			GetResourceNumEffect.Instance.InitClickQuest(3);
			LiziEffect.SetActive(false);
			LiziEffect.SetActive(true);
		}
		else
		{
			Guide(-1);
		}
	}

	public void ShowQuest()
    {
        if (ScaleObj.activeSelf == false)
        {
			ShowQuestBar = true;
            ScaleObj.SetActive(true);
            Ts.from = new Vector3(0, 1, 1);
            Ts.to = Vector3.one;
            Ts.callWhenFinished = "TSFinish";
            Ts.eventReceiver = gameObject;
            Ts.ResetToBeginning();
            Ts.PlayForward();
            QuestBox.enabled = true;
            if (QuestEffect != null)
            {
                QuestEffect.SetActive(SetAjustGuideEffect());
            }
        }

    }
    /// <summary>
    /// A negative id means the recommended quest. Groups 1 to 3 treat Referralguide as a building
    /// type when it parses as an integer and as a GameObject name otherwise; groups 4 and 5 always
    /// use it as a name. Other groups do nothing beyond hiding the fingers.
    /// </summary>
    public void Guide(int id)//前往
    {
		CloseQuestFinger();
		HideThisFinger();
		
		if(LoginRewardBtn.Instance != null)
		{
			LoginRewardBtn.Instance.SetWeakGuide(false);
		}
		
        ThisFinger.transform.localPosition = FingerPositon1;

        ExlRow dataRow = null;
        if (id < 0)
        {
            dataRow = ExlDataMgr.EmpireQuest.GetRowById(RecommonedID);
        }
        else
        {
            dataRow = ExlDataMgr.EmpireQuest.GetRowById(id);
        }

        if (dataRow != null)
        {
			EmpireQuestType = (int) dataRow.GetRowField(ExlField_EmpireQuest.EmpireQuestType);
			int EmpireQuestGroup =(int) dataRow.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup);
            switch(EmpireQuestGroup)
			{
			case 1:case 2:case 3:
				int BuildingType = -1;
				// A parse failure leaves BuildingType at -1 and so selects the name lookup; a
				// field that parses as -1 does the same.
				try
				{BuildingType= int.Parse( dataRow.GetRowField(ExlField_EmpireQuest.Referralguide).ToString());}
				catch{}
				if(BuildingType == -1)
				{
					Target = GameObject.Find(dataRow.GetRowField(ExlField_EmpireQuest.Referralguide).ToString());
					FindBtn();
				}
				else
				{
					GotoBuilding(BuildingType);
				}
				break;
			case 4:
				Target =  GameObject.Find(dataRow.GetRowField(ExlField_EmpireQuest.Referralguide).ToString());
				FindBtn();
				break;
			case 5:
				Target =  GameObject.Find(dataRow.GetRowField(ExlField_EmpireQuest.Referralguide).ToString());
				FindBtn();
				break;
			default:
				break;
			}
        }
    }
    /// <summary>
    /// Below the base level given in config row 121, the main city's level-up process is started.
    /// The first building of the wanted type is taken, for type 0 only an unlocked one, and the
    /// view scrolls to it. With no match, type 0 pushes a message and may end the running guide,
    /// while other types scroll through GetOtherBuilding.
    /// </summary>
    public void GotoBuilding(int buildingType)//寻找
	{
	    bool ifmaincity = false;
		if(Game.CityMgr.MainCityInfo != null  && BaceLv < int.Parse(ExlField_GameConfig.GetArg3(121)))
		{
			ifmaincity = true;
		}
		
		if(ifmaincity && CityMainManager.Instance != null)
		{
			CityMainManager.Instance.LevelUpProcess(false);
		}
		
        foreach (var building in CityMainManager.Instance.BuildingList.Values)
        {
            if (building.BuildingInfo.type == buildingType)
            {
				if(building.GetIfUnlock()  && buildingType == 0)
				{
					targetMgr = building;
					if(ifmaincity && EmpireQuestType == 1002 && building!= null)
					{
						building.LevelUpProcess(true);
					}
		
					Target = building.gameObject;
					FindInWorld();
					return;
				}
               else if(buildingType != 0)
				{
					targetMgr = building;
					if(ifmaincity && EmpireQuestType == 1002 && building!= null)
					{
						building.LevelUpProcess(true);
					}
		
					Target = building.gameObject;
					FindInWorld();
					return;
				}
            }
        }
		if(buildingType == 0)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127002);
			if(UIGuideMgr.Instance != null)
			{
				if(UIGuideMgr.Instance.GuideId != 0)
				{
					if(UIGuideMgr.Instance.ISGuideforExit() == true)
					{
						Game.FreshmanGuideMgr.EndGuide(UIGuideMgr.Instance.GuideId);
					}
				}
			}
		}
		else
		{
			GetOtherBuilding(buildingType);
		}
	}

    public void SetTarget(GameObject obj)
    {
        Target = obj;

    }
    /// <summary>
    /// While a guide type is set, it only notifies the guide and does not move; otherwise it tweens
    /// the background to the position returned for the building type.
    /// </summary>
    void GetOtherBuilding(int type)
	{
        CloseQuestFinger();
        HideThisFinger();
        if(LoginRewardBtn.Instance != null)
		{
			LoginRewardBtn.Instance.SetWeakGuide(false);
		}
		CityMainBackgroupMgr.Instance.StopMove();
		if(UIGuideMgr.gettype())
		{
			Game.C2CGuide();
			return;
		}
		
		float Bacely = 0.1f;
		Vector3 MoveTop = CityMainBackgroupMgr.Instance.GetLocalPos(type,out Bacely);
		tweenEvtList = new List<EventDelegate>();
        tweenEvtList.Add(new EventDelegate(MoveFinish));
        if (CityTP == null)
        {
            CityTP = CityMainBackgroupMgr.Instance.gameObject.GetComponent<TweenPosition>();
        }
        if (CityTP == null)
        {
            CityTP = CityMainBackgroupMgr.Instance.gameObject.AddComponent<TweenPosition>();
        }
        CityTP.SetOnFinished(tweenEvtList[0]);
        CityTP.from = CityMainBackgroupMgr.Instance.gameObject.transform.localPosition;
		// A zero position means nothing was found: the tween then stays in place and FindedLand
		// keeps LandFinger hidden.
		if(MoveTop.x == 0 && MoveTop.y == 0 && MoveTop.z == 0)
		{
			FindedLand = false;
			MoveTop = CityMainBackgroupMgr.Instance.gameObject.transform.localPosition;
		}
		else
		{
			FindedLand = true;
		}
		CityTP.to = MoveTop;
		// Durations below 0.3 are lengthened by 0.2, so 0.1 becomes 0.3 and 0.25 becomes 0.45.
		if(Bacely < 0.3f)
		{
			Bacely = Bacely + 0.2f;
		}
        CityTP.duration = Bacely;
        CityTP.ResetToBeginning();
        CityTP.PlayForward();
    }
    /// <summary>
    /// Same scroll as GetOtherBuilding but keyed by building id; during a guide with an id other
    /// than 43 it only notifies the guide.
    /// </summary>
    void FindInWorld()
    {
        CloseQuestFinger();
        HideThisFinger();
        if(LoginRewardBtn.Instance != null)
		{
			LoginRewardBtn.Instance.SetWeakGuide(false);
		}
        CityMainBackgroupMgr.Instance.StopMove();

		if(UIGuideMgr.gettype())
		{
			if(UIGuideMgr.Instance != null)
			{
				if(UIGuideMgr.Instance.GuideId != 43)
				{
					Game.C2CGuide();
					return;
				}
			}
		}

        // The id is the text between the first and second 'g' of the target name, so a name such
        // as "Building12" splits into "Buildin" and "12" and gives 12; a name without a 'g' or
        // with non-numeric text there throws.
        string str = Target.name;
        string[] strArray = str.Split('g');
        int id = int.Parse(strArray[1]);
		float Bacely = 0.1f;
        Vector3 MoveTop = CityMainBackgroupMgr.Instance.GetBackgroupLocalPosByBuildingId(id,out Bacely);
        tweenEvtList = new List<EventDelegate>();
     tweenEvtList.Add(new EventDelegate(MoveFinish));
        if (CityTP == null)
        {
            CityTP = CityMainBackgroupMgr.Instance.gameObject.GetComponent<TweenPosition>();
        }
        if (CityTP == null)
        {
            CityTP = CityMainBackgroupMgr.Instance.gameObject.AddComponent<TweenPosition>();
        }
        CityTP.SetOnFinished(tweenEvtList[0]);

        CityTP.from = CityMainBackgroupMgr.Instance.gameObject.transform.localPosition;
		if(MoveTop.x == 0 && MoveTop.y == 0 && MoveTop.z == 0)
		{
			FindedLand = false;
			MoveTop = CityMainBackgroupMgr.Instance.gameObject.transform.localPosition;
		}
		else
		{
			FindedLand = true;
		}
        CityTP.to = MoveTop;
		
		if(Bacely < 0.3f)
		{
			Bacely = Bacely + 0.2f;
		}
        CityTP.duration = Bacely;
        CityTP.ResetToBeginning();
        CityTP.PlayForward();
    }
	
	public void GotoGuideForActiveDaily(string str)
	{
		Target = GameObject.Find(str);
		FindBtn();
	}
	
    /// <summary>
    /// Creates QuestFinger from the prefab under this object on first use and otherwise reactivates
    /// it at normal scale; MoveToBtn(true) then places it and notifies the guide.
    /// </summary>
    void FindBtn()
    {
		if(Target == null)
		{
			return ;
		}
		
		CloseQuestFinger();
		HideThisFinger();
		
		if(LoginRewardBtn.Instance != null)
		{
			LoginRewardBtn.Instance.SetWeakGuide(false);
		}
		
        if (QuestFinger == null)
        {
            QuestFinger = NGUITools.AddChild(gameObject, AddChild);
        }
        else
        {
			QuestFinger.transform.localScale = Vector3.one;
            QuestFinger.SetActive(true);
        }
        MoveToBtn(true);
    }

	
    /// <summary>
    /// Copies the target's world position, then zeroes the local z. Named buttons get mirrored
    /// finger scales: 1BuildingBtn flips x and moves 20 down, and the listed bar buttons flip y.
    /// Update calls this every frame without notifying the guide.
    /// </summary>
    void MoveToBtn(bool SendForGuide = false)
    {
        if (Target == null || QuestFinger == null || !QuestFinger.activeSelf)
        {
            return;
        }
        QuestFinger.transform.position = Target.transform.position;

        if (Target.name == "1BuildingBtn")
        {
            QuestFinger.transform.localScale = new Vector3(-1f, 1f,1f);
            QuestFinger.transform.localPosition = new Vector3(QuestFinger.transform.localPosition.x,QuestFinger.transform.localPosition.y - 20,0);
        }
		else
		{
            QuestFinger.transform.localPosition = new Vector3(QuestFinger.transform.localPosition.x,QuestFinger.transform.localPosition.y ,0);
			if(Target.name == "2bagBtn" || Target.name == "worldBtn" || Target.name == "3MailBtn" || Target.name == "4AllianceBtn"|| Target.name == "1questBtn")
			{
            	QuestFinger.transform.localScale = new Vector3(1f,-1f,1f);
			}
			else
			{
				QuestFinger.transform.localScale = Vector3.one;
			}
        }
		
		if(SendForGuide)
		{
			Game.C2CGuide();
		}
    }

    /// <summary>
    /// Runs after the background tween. On first use LandFinger is created under the target's
    /// parent at reduced scale and shown even when FindedLand is false; on later uses FindedLand
    /// decides. The guide is notified whenever Target exists.
    /// </summary>
    void MoveFinish()
    {
        CityTP.RemoveOnFinished(tweenEvtList[0]);
        if (Target == null)
        {
            return;
        }
        if (LandFinger == null)
        {
            LandFinger = NGUITools.AddChild(Target.transform.parent.gameObject, AddChild);
            LandFinger.transform.localScale = Smaller;
        }
        else

        {
            LandFinger.SetActive(FindedLand);
            HideThisFinger();
        }
        LandFinger.transform.position = Target.transform.position;
        LandFinger.transform.localPosition = new Vector3(LandFinger.transform.localPosition.x,LandFinger.transform.localPosition.y, 0);
		
		Game.C2CGuide();
    }

	/// <summary>
	/// Marks a guide type as active, places LandFinger over the target and plays its land
	/// animation, then hides the gaipian1 renderer, which ShowGaiPian turns back on.
	/// </summary>
	public void ShowGuideFinger(GameObject target)
	{	
		if(UIGuideMgr.Instance != null)
		{
			UIGuideMgr.Instance.settype(true);
		}

		if (LandFinger == null)
        {
            LandFinger = NGUITools.AddChild(target.transform.parent.gameObject, AddChild);

            LandFinger.transform.localScale = Smaller;
        }
        else

        {
            LandFinger.SetActive(true);
            HideThisFinger();
        }
        LandFinger.transform.position = target.transform.position;

        LandFinger.transform.localPosition = new Vector3(LandFinger.transform.localPosition.x,LandFinger.transform.localPosition.y, 0);

        LandFinger.GetComponent<QuestFinger>().ShowLandAnimation();


        GameObject gaipian1 = GameObject.Find("gaipian1");
            
                if(gaipian1 != null)
                {
                   gaipian1Meshrenderer = gaipian1.GetComponent<MeshRenderer>();
                }

                if(gaipian1Meshrenderer != null)
                {
                    gaipian1Meshrenderer.enabled = false;
                }
		}

    private MeshRenderer gaipian1Meshrenderer;
		
		public void ShowGaiPian()
        {
            if (gaipian1Meshrenderer != null)
            {
                gaipian1Meshrenderer.enabled = true;
            }
        }

	/// <summary>
	/// Hides both guide fingers without destroying them, so later calls reactivate the same
	/// instances.
	/// </summary>
	public void CloseQuestFinger()
	{
		if (QuestFinger != null)
        {
            QuestFinger.SetActive(false);
        }
        if (LandFinger != null)
        {
            LandFinger.SetActive(false);
        }
	}
	
	/// <summary>
	/// True when either guide finger is active on its own, regardless of its parents' state.
	/// </summary>
	public bool HaveGuideFinger()
	{
		if (QuestFinger != null && QuestFinger.activeSelf)
        {
			return true;
        }
        if (LandFinger != null && LandFinger.activeSelf)
        {
            return true;
        }
		return false;
	}


    /// <summary>
    /// Called by name through Ts.eventReceiver when the open tween ends; it reverses from and to
    /// and resets, leaving a closing tween ready but not played.
    /// </summary>
    void TSFinish()
    {
        Ts.from = Vector3.one;
        Ts.to = new Vector3(0, 1, 1);
        Ts.ResetToBeginning();
    }


    /// <summary>
    /// True only when the bar is shown and BaceLv lies in the half-open range from Arg1 to Arg2 of
    /// config row 111; values 3 and 6 give true for levels 3 to 5.
    /// </summary>
    bool SetAjustGuideEffect()
    {
        if (!ShowQuestBar)
        {
            return false;
        }
        int MaxLevel = int.Parse(ExlField_GameConfig.GetArg1(111));
        int MinLevel = int.Parse(ExlField_GameConfig.GetArg2(111));


        if (BaceLv >= MaxLevel && BaceLv < MinLevel)
        {
            return true;
        }
        return false;

    }

    /// <summary>
    /// Static variant that reads the base level live and returns false during an exit guide,
    /// instead of checking ShowQuestBar.
    /// </summary>
    public static bool SetEffect()
    {
		if(UIGuideMgr.Instance != null)
		{
			if(UIGuideMgr.Instance.ISGuideforExit() == true)
			{
				return false;
			}
		}
		
        int MaxLevel = int.Parse(ExlField_GameConfig.GetArg1(111));
        int MinLevel = int.Parse(ExlField_GameConfig.GetArg2(111));
        int Bacele = Game.CityMgr.BuildLevel(BuildingType.CVBase);

        if (Bacele >= MaxLevel && Bacele < MinLevel)
        {
            return true;
        }

        return false;
    }
}
