/*
 * Drives the artillery dock panel, which has four tabs: war (alliance marches), traffic (alliance
 * resource help), building upgrade and daily activity. State values 1 to 4 track the tabs and
 * match panel indices 0 to 3 in GameObjs and button indices 0 to 3 in Buttons. Init builds the
 * title and opens the activity tab; each tab handler sets state, calls HideAll to show one panel
 * and its descriptions, and marks the chosen button. The war tab requests marches from the server,
 * and the reply fills a pooled list of rows; it arrives through a Game event subscribed in
 * OnEnable. The war and traffic tabs are refused while the dock is below an unlock level read from
 * game config.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class DockArtiUI : ComponentBase
{
	[HideInInspector]
	public S2CBuildingInfo info;

	public UILabel RallBuff;
	public UILabel TrafficBuff;
	public UILabel RecourBuff;
    public UILabel NoHallWarLab;
    public UILabel TrafficDesc;

    public ActiveDailyUI ActivityDaiyUI;

	public GameObject Warpic;

    public GameObject[] GameDesc;
    public GameObject[] Buttons;
	public GameObject[] GameObjs;
	public GameObject[] GameGrid;

    GameObject CityBuildingUpPrefab;
    GameObject HallOfWarListPerfab;
 	CommonUITitle UITitle;
	
	/// <summary>
	/// Current tab: 1 war, 2 traffic, 3 upgrade, 4 activity. HideAll, CheckAllianceState and
	/// NoHallWarLabState read it to decide whether to request marches or show the empty-war label.
	/// </summary>
	int state;
    /// <summary>
    /// Per-tab visit flags, set to 1 when the tab opens. statetraffic and stateup make their panels
    /// build only on the first visit, and nothing here sets them back to 0.
    /// </summary>
    int statewar = 0;
    int statetraffic = 0;
    int stateup = 0;

	/// <summary>
	/// Upgrade panel, created under GameObjs[2] by UpByDockAirt on first use and reused afterwards.
	/// </summary>
	BuildingUpItemList com;

    /// <summary>
    /// Pool of war rows parented to GameGrid[0]. Rows are hidden rather than destroyed, and
    /// FindAWarlist hands them out again.
    /// </summary>
    List<GameObject> WarList = new List<GameObject>();




    /// <summary>
    /// Set to the most recently enabled instance; OnDisable does not clear it.
    /// </summary>
    public static DockArtiUI CB;
     
    /// <summary>
    /// Rally marches followed by defend marches from the latest server reply, rebuilt on every
    /// reply.
    /// </summary>
    List<PBMarchInfo> AllMarches = new List<PBMarchInfo>();
    /// <summary>
    /// Set false when the gold UI in the title opens, so a disable caused by that keeps the
    /// selected tab button. Otherwise OnDisable resets the buttons to the activity tab.
    /// </summary>
    bool ifResetRatioBtnSp=true;

    void Awake()
    {
    }

    void Start()
    {
        CommonUITitle uiTitle = GetComponentInChildren<CommonUITitle>();
        if (uiTitle != null)
        {
            GoldUI gui = uiTitle.GetComponentInChildren<GoldUI>();
            if (gui != null)
            {
                gui.onOpenAction = () =>
                {
                    ifResetRatioBtnSp = false;
                };
            }
        }
    }
    void OnEnable()
    {
        // Each enable starts in the activity tab state and re-arms the button reset done in
        // OnDisable.
        ifResetRatioBtnSp = true;
        state = 4;
        CB = this;
        
        // Both prefabs must be loaded before war rows or the upgrade panel are instantiated.
        HallOfWarListPerfab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/DockArti/WarItemList", false, true, true);
        CityBuildingUpPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList", false, true, true);
        CheckAllianceState();

        RallBuff.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)RoleBoostsType.ROLEBOOSTTYPE_RALLY_MCAP));
        TrafficBuff.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)RoleBoostsType.ROLEBOOSTTYPE_CARRY_CAP));
        RecourBuff.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)RoleBoostsType.ROLEBOOSTTYPE_PRODUCTION_YIELD_ARTILLERY_DOCK));

        // Each subscription here is removed in OnDisable. March replies reach S2CAllianceMarches
        // only through this first one.
        Game.Instance.HallWarAllianceMarches += S2CAllianceMarches;
	    Game.Instance.AllianceWarCountUpdate += AllianceWarChangeUpdate;
	    Game.Instance.OneFormation += UpdateOneFormation;
	    Game.Instance.MainCityDataEvt += BuildUpdate;
    }

    void OnDisable()
    {
        if (ifResetRatioBtnSp)
        {
            ResetRadioButtonSp();
        }
        Game.Instance.HallWarAllianceMarches -= S2CAllianceMarches;
	    Game.Instance.AllianceWarCountUpdate -= AllianceWarChangeUpdate;
	    Game.Instance.OneFormation -= UpdateOneFormation;
	    Game.Instance.MainCityDataEvt -= BuildUpdate;
    }

    private void ResetRadioButtonSp()
    {
        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].GetComponent<UIToggle>().Set(i == 3);
        }
    }

	void S2CAllianceMarches(S2CAllianceMarches Marches)
	{
        // Closes the loading overlay opened when the request was sent. The reply is kept in
        // marches for the click handlers and for building rows.
        LittleLoading.Close();
        marches=Marches;
        Game.QueTimeMgr.StartCountDown();
        // Cleared and refilled so that repeated replies do not accumulate marches.
        if (AllMarches.Count > 0)
        {
            AllMarches.Clear();
        }
        AllMarches.AddRange(Marches.rally_marches);
        AllMarches.AddRange(Marches.defend_marches);
        CreatHallOfWarList();
	    // The empty label is judged on rally and defend marches together, so it shows only when
	    // both are empty and the war tab is active.
	    NoHallWarLabState(AllMarches, 1);
	}
    
    /// <summary>
    /// Re-evaluates the empty label from the last reply's defend marches without sending a new
    /// request.
    /// </summary>
    void ClickWarDefenseBtn()
    {
        NoHallWarLabState(marches.defend_marches, 1);
    }

    void ClickWarRally()
    {
        NoHallWarLabState(marches.rally_marches, 0);
    }

	#region HalfItem创建列表

    S2CAllianceMarches marches = new S2CAllianceMarches();

    void CreatHallOfWarList()
    {
        // Every pooled row is hidden first, so FindAWarlist hands them out again in list order and
        // new rows are added only when marches outnumber the pool. With 3 pooled rows and 5
        // marches, 3 are reused and 2 created; with 2 marches, the third stays hidden.
        SetFalseWarList();
        Warpic.SetActive(false);
        // Defend marches are placed first and passed type 1 with the defend troops; rally marches
        // follow with type 0 and the rally troops.
        foreach (PBMarchInfo Minfo in marches.defend_marches)
        {
            GameObject EndListItem = null ;
            EndListItem =FindAWarlist();
            if (EndListItem == null)
            {
                EndListItem = NGUITools.AddChild(GameGrid[0], HallOfWarListPerfab);
                WarList.Add(EndListItem);
            }
            EndListItem.SetActive(true);
            WarItemList PerWar = EndListItem.GetComponent<WarItemList>();
            PerWar.InitHallOfWarList(Minfo, 1, marches.defend_troops, marches);
        }

        foreach (PBMarchInfo Minfo in marches.rally_marches)
        {
            GameObject EndListItem = null;
            EndListItem =FindAWarlist();

            if (EndListItem == null)
            {
                EndListItem = NGUITools.AddChild(GameGrid[0], HallOfWarListPerfab);
                WarList.Add(EndListItem);
            }
            EndListItem.SetActive(true);
            WarItemList PerWar = EndListItem.GetComponent<WarItemList>();
            PerWar.InitHallOfWarList(Minfo, 0, marches.rally_troops, marches);
        }

        // The table is repositioned after all rows are set so hidden rows leave no gaps, then the
        // scroll view is realigned.
        GameGrid[0].GetComponent<UITable>().Reposition();
        GameGrid[0].transform.parent.GetComponent<UIScrollView>().RepositionLate();
    }

    private void SetFalseWarList()
    {
        if(WarList == null || WarList.Count == 0)
        {
            return;
        }
        foreach(GameObject war in WarList)
        {
            if (war.activeSelf)
            {
                war.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns the first inactive pooled row, or null when every row is in use or the pool is
    /// empty.
    /// </summary>
    private GameObject FindAWarlist()
    {
        if(WarList == null || WarList.Count == 0)
        {
            return null;
        }

        foreach (GameObject war in WarList)
        {
            if (!war.activeSelf)
            {
                return war;
            }
        }
        return null;
    }

	/// <summary>
	/// 战争联盟信息改变更新UI
	/// </summary>
	void AllianceWarChangeUpdate()
	{
		// Any change in the alliance war count triggers a fresh march request. The reply arrives
		// through S2CAllianceMarches, which closes this overlay.
		LittleLoading.Open(10.0f);
		GameSendMsg.HallOfWarAllianceMarches();
	}

	#endregion
    /// <summary>
    /// Runs on main city data updates and refreshes only the production bonus; the rally and carry
    /// bonuses are set in OnEnable.
    /// </summary>
    void BuildUpdate()
    {
        //总产量加成
        RecourBuff.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)RoleBoostsType.ROLEBOOSTTYPE_PRODUCTION_YIELD_ARTILLERY_DOCK));
    }

    /// <summary>
    /// A formation reply only ends the loading overlay here.
    /// </summary>
    void UpdateOneFormation(S2CWarShipFormation info)
    {
        LittleLoading.Close();
    }

	#region BUTTON.CONTROL

	/// <summary>
	/// Must run before any tab handler, since they all use UITitle and UpByDockAirt uses info.
	/// </summary>
	public void Init (S2CBuildingInfo info)
	{
        UnityEngine.GameObject CommonUITitlePrefab = (UnityEngine.GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle", false, true, true);
        this.info = info;
        // An existing title child is reused, so repeated Init calls do not stack titles.
        UITitle = gameObject.GetComponentInChildren<CommonUITitle>();
        if (UITitle == null)
        {
            UITitle = NGUITools.AddChild(gameObject, CommonUITitlePrefab).GetComponent<CommonUITitle>();
        }
        UITitle.Init(info, null, null, -1, true);
        UITitle.InitStrategyId(false);
        // Panels and labels are reset before ActivityDaily switches to panel 3.
        HideAll();
        ActivityDaily();
	}

    void CheckAllianceState()
    {
        // Acts only on the war tab. Outside an alliance, no request is sent and the empty label is
        // set from the stored rally marches. Inside one, marches are requested and the reply
        // handler rebuilds the list.
        if (state == 1)
        {
            if (!Game.AlliancesMgr.AllianceState)
            {
                NoHallWarLabState(marches.rally_marches, 0);
            }
            else
            {
                LittleLoading.Open(10.0f);
                GameSendMsg.HallOfWarAllianceMarches();
            }
        }
    }

    /// <summary>
    /// Shows the empty label only when the given list is empty and state is 1; every other case
    /// hides it.
    /// </summary>
    void NoHallWarLabState(List<PBMarchInfo> MInfo,int index)
    {
        if (MInfo.Count <= 0 && state == 1)
        {
            NoHallWarLab.gameObject.SetActive(true);
        }
        else
        {
            NoHallWarLab.gameObject.SetActive(false);
        }
    }

    //活动日志
	void ActivityDaily()
	{
		// The bottom background is hidden only on this tab, and the other tabs turn it back on.
		state = 4;
		HideAll (3);
        UITitle.BottomBg.SetActive(false);
        // The selected tab's button gets 0 and the others get 1, a pattern repeated in every tab
        // handler.
        Game.Instance.ChangeRadioButton(1, Buttons[0], 120);  
        Game.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Game.Instance.ChangeRadioButton(0, Buttons[3], 120);
        ActivityDaiyUI.InitActivityDaily();
	}

	void WarBtn ()
	{
        int dockLevel = Game.CityMgr.BuildLevel(BuildingType.ArtiDock);
        int unlockLevel = int.Parse(ExlField_GameConfig.GetArg1(118));
        if (dockLevel < unlockLevel)
        {
            // When refused, the pressed toggle is moved back to the tab still showing, either
            // activity (state 4) or upgrade (state 3). A message carrying the unlock level is then
            // pushed.
            if (state == 4)
            {
                Game.Instance.ChangeRadioButton(1, Buttons[0], 120);
                Game.Instance.ChangeRadioButton(1, Buttons[1], 120);
                Game.Instance.ChangeRadioButton(1, Buttons[2], 120);
                Game.Instance.ChangeRadioButton(0, Buttons[3], 120);
                Buttons[0].GetComponent<UIToggle>().Set(false);
                Buttons[1].GetComponent<UIToggle>().Set(false);
                Buttons[2].GetComponent<UIToggle>().Set(false);
                Buttons[3].GetComponent<UIToggle>().Set(true);
            }
            else if (state == 3)
            {
                Game.Instance.ChangeRadioButton(1, Buttons[0], 120);
                Game.Instance.ChangeRadioButton(1, Buttons[1], 120);
                Game.Instance.ChangeRadioButton(0, Buttons[2], 120);
                Game.Instance.ChangeRadioButton(1, Buttons[3], 120);
                Buttons[0].GetComponent<UIToggle>().Set(false);
                Buttons[1].GetComponent<UIToggle>().Set(false);
                Buttons[2].GetComponent<UIToggle>().Set(true);
                Buttons[3].GetComponent<UIToggle>().Set(false);
            }
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120001, false, unlockLevel);
        }
        else
        {
            // state is set before CheckAllianceState because that method does nothing unless state
            // is 1. Warpic is shown after HideAll because HideAll turns it off.
            state = 1;
            CheckAllianceState();
            HideAll();
            UITitle.BottomBg.SetActive(true);
            Warpic.SetActive(true);
            Game.Instance.ChangeRadioButton(0, Buttons[0], 120);
            Game.Instance.ChangeRadioButton(1, Buttons[1], 120);
            Game.Instance.ChangeRadioButton(1, Buttons[2], 120);
            Game.Instance.ChangeRadioButton(1, Buttons[3], 120);
            statewar = 1;
        }
	}

    void ShowWarItemList()
    {
        if (!Game.AlliancesMgr.AllianceState)
        {
            NoHallWarLabState(AllMarches, 0);
        }
        else
        {
            LittleLoading.Open(10.0f);
            GameSendMsg.HallOfWarAllianceMarches();
        }
    }

    void TrafficBtn()
    {
        int dockLevel = Game.CityMgr.BuildLevel(BuildingType.ArtiDock);
        int unlockLevel = int.Parse(ExlField_GameConfig.GetArg1(118));
        // Same level gate and toggle restore as WarBtn.
        if (dockLevel < unlockLevel)
        {
            if (state == 4)
            {
                Game.Instance.ChangeRadioButton(1, Buttons[0], 120);
                Game.Instance.ChangeRadioButton(1, Buttons[1], 120);
                Game.Instance.ChangeRadioButton(1, Buttons[2], 120);
                Game.Instance.ChangeRadioButton(0, Buttons[3], 120);
                Buttons[0].GetComponent<UIToggle>().Set(false);
                Buttons[1].GetComponent<UIToggle>().Set(false);
                Buttons[2].GetComponent<UIToggle>().Set(false);
                Buttons[3].GetComponent<UIToggle>().Set(true);
            }
            else if (state == 3)
            {
                Game.Instance.ChangeRadioButton(1, Buttons[0], 120);
                Game.Instance.ChangeRadioButton(1, Buttons[1], 120);
                Game.Instance.ChangeRadioButton(0, Buttons[2], 120);
                Game.Instance.ChangeRadioButton(1, Buttons[3], 120);
                Buttons[0].GetComponent<UIToggle>().Set(false);
                Buttons[1].GetComponent<UIToggle>().Set(false);
                Buttons[2].GetComponent<UIToggle>().Set(true);
                Buttons[3].GetComponent<UIToggle>().Set(false);
            }
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120001, false, unlockLevel);
        }
        else
        {
            state = 2;
            HideAll(1);
            UITitle.BottomBg.SetActive(true);
            // The traffic item is built and initialised only on the first traffic visit.
            if (statetraffic == 0)
            {
                ShowTrafficItemList();
            }
            Game.Instance.ChangeRadioButton(1, Buttons[0], 120);
            Game.Instance.ChangeRadioButton(0, Buttons[1], 120);
            Game.Instance.ChangeRadioButton(1, Buttons[2], 120);
            Game.Instance.ChangeRadioButton(1, Buttons[3], 120);
            statetraffic = 1;
        }
    }

    void ShowTrafficItemList()
    {
		GameObject TrafficItemPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/DockArti/TrafficItem", false, true, true);
		// Reuses a TrafficItem already under GameGrid[1] before instantiating the prefab.
		TrafficItem trafficItem = GameGrid[1].GetComponentInChildren<TrafficItem>();
		if(trafficItem == null)
		{
			trafficItem = NGUITools.AddChild(GameGrid[1], TrafficItemPrefab).GetComponent<TrafficItem>();
		}
		trafficItem.InitAllianceResourceHelp();
    }

	/// <summary>
	/// No level gate here, so the upgrade tab opens at any dock level.
	/// </summary>
	void UpgradeBtn ()
	{
		state = 3;
		HideAll (2);
        UITitle.BottomBg.SetActive(true);
        // The upgrade panel is initialised only on the first visit; later visits show it as it was
        // left.
        if (stateup == 0)
        {
            UpByDockAirt();
        }
        Game.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Game.Instance.ChangeRadioButton(0, Buttons[2], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[3], 120);
        stateup = 1;
	}

	void UpByDockAirt()
	{
        if (com == null)
        {
            // Needs CityBuildingUpPrefab from OnEnable and info from Init.
            com = NGUITools.AddChild(GameObjs[2], CityBuildingUpPrefab).GetComponent<BuildingUpItemList>();
        }
		com.Init (info, BuildingCreateOrUpgradeState.EUpgrade);
	}

	/// <summary>
	/// Shows only GameObjs[index] and that tab's descriptions: GameDesc[0] for index 0, TrafficDesc
	/// and GameDesc[1] for index 1, and none for 2 or 3.
	/// </summary>
	void HideAll (int index = 0)
	{
		Warpic.SetActive(false);
        // The empty war label stays visible only in state 1 with index 0 and no children under
        // GameGrid[0]. childCount includes hidden pooled rows, so once any row exists the label
        // stays hidden here and NoHallWarLabState decides after a reply.
        if (state != 1)
        {
            NoHallWarLab.gameObject.SetActive(false);
        }
        else
        {
            NoHallWarLab.gameObject.SetActive(true);
            if (index != 0 || GameGrid[0].transform.childCount > 0)
            {
                NoHallWarLab.gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < GameObjs.Length; i++)
        {
            if (i == index)
            {
                GameObjs[i].SetActive(true);
            }
            else
            {
                GameObjs[i].SetActive(false);
            }
        }
        if (TrafficDesc.gameObject.activeSelf)
        {
            TrafficDesc.gameObject.SetActive(false);
        }
        if (GameDesc[0].gameObject.activeSelf)
        {
            GameDesc[0].gameObject.SetActive(false);
        }
        if (GameDesc[1].gameObject.activeSelf)
        {
            GameDesc[1].gameObject.SetActive(false);
        }

        if (index == 0)
        {
            GameDesc[0].SetActive(true);
        }
        else if (index == 1)
        {
            if (!TrafficDesc.gameObject.activeSelf)
            {
                TrafficDesc.gameObject.SetActive(true);
            }
            GameDesc[1].SetActive(true);
        }

	}
	#endregion
}
