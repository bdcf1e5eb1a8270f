/*
 * Runs the alliance panel with join, create and invitation tabs. OnEnable hooks Game's alliance
 * events, clears the search and requests the alliance list. Each list reply rebuilds the join rows
 * under JoinListParents and selects the join tab. Replies for applications and invitations rebuild
 * rows under InviteParents from AllicesApplyList, and ShowApply decides whether an apply-list
 * reply is drawn or only stored. Both row areas reuse pooled AllianceJoinList objects that are
 * hidden rather than destroyed.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class AllianceJoinUI : ComponentBase
{
	/// <summary>
	/// Search text shorter than this, such as two characters, is refused with message 1143 before
	/// any request is sent.
	/// </summary>
	private static readonly int MinInputNum = 3;
    public GameObject JoinListParents;
	public GameObject InviteParents;
	public UIInput ChooseName;
	public UIInput AllianceTag;
    public UIInput InputAllianceName;
    
    public UITexture AIcon;

	public GameObject HongDianSpr;
	public UILabel CountLab;
    public UILabel TipLab;
    public UILabel NoAlliacneTiplab;

	public UILabel BrowseSymbolBtnLabel;
	public UILabel CreateAliianceBtnLabel;

    public UIRadioButton CreateBtn;
    public UILabel CreateBtnLab;

    public UIRadioButton JoinBtn;
    public UILabel JoinBtnLab;

    public GameObject InvitesBtn;
    public UILabel InvitesBtnLab;

	/// <summary>
	/// SelectSentBtn also sets 4, and AllianceNoMySendCount uses 3 and 4 to pick which list to
	/// request again.
	/// </summary>
	private int state = 0; // 1 Create  2 Join  3 invites
	private int JoinState = 0; // 0 未加入联盟   1  已加入联盟
	/// <summary>
	/// Counter passed as the row index, which stripes the join rows by even and odd.
	/// </summary>
	private int index;

	private GameObject AllianceListPrefab;
	public List<AllianceJoinList> AllicesList = new List<AllianceJoinList>();
	/// <summary>
	/// Static, so the applied alliances survive closing and reopening this panel. GetS2CAllicesList
	/// checks each alliance id against it.
	/// </summary>
	public static List<PBAlliance> AllicesApplyLists = new List<PBAlliance>();
    /// <summary>
    /// Pool for rows under JoinListParents, filled by GetFreeAllianceJoinList.
    /// </summary>
    private List<AllianceJoinList> totalJoinList = new List<AllianceJoinList>();
	/// <summary>
	/// Holds the very list object that the last apply or invite reply passed in, because those
	/// handlers assign the reference.
	/// </summary>
	private List<PBAlliance> AllicesApplyList = new List<PBAlliance>();
    /// <summary>
    /// Pool for rows under InviteParents, filled by GetFreeJoinList.
    /// </summary>
    private List<AllianceJoinList> totalList = new List<AllianceJoinList>();
	private bool AtJoinPage = false;

	/// <summary>
	/// Sent with the create request unless AcceptIcon replaces it.
	/// </summary>
	private string sIconName = "AllianceSymbol0";
    /// <summary>
    /// True draws the next apply-list reply in the invite area; false only stores it.
    /// </summary>
    private bool ShowApply = true;

    void Awake()
    {
		// AllianceJoinOrCreatSucc uses this value to pick which panel to open.
		JoinState = (int)Singleton<Game>.Instance.RoleData[101];
		//此处添加俯视图标题初始化
		gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(1013), 0, false);

		if(BrowseSymbolBtnLabel != null)
		{
			BrowseSymbolBtnLabel.text = ExlDataMgr.GetText(188);
		}
		if(CreateAliianceBtnLabel != null)
		{
			CreateAliianceBtnLabel.text = ExlDataMgr.GetText(189);
		}

    }

	void Start()
	{
		// Hooked in Start and unhooked in OnDestroy, unlike the other events, so apply results
		// still arrive while the panel is disabled.
		Singleton<Game>.Instance.AllianceApplySuccess += AllianceApplySuccess;  
	}

    void OnEnable()
    {
        JoinState = (int)Singleton<Game>.Instance.RoleData[101];
        Singleton<Game>.Instance.AllicesList += GetS2CAllicesList;
        Singleton<Game>.Instance.AllianceGetMyApplyResp += AllianceGetMyApply;
        Singleton<Game>.Instance.AllianceGetInvitedMyApplyResp += AllianceGetInvitedMyApply;
        Singleton<Game>.Instance.AllianceNoInPlayerOpt += AllianceNoInPlayerOpt;
        Singleton<Game>.Instance.AllianceMyInviteSendCount += AllianceNoMySendCount;
        Singleton<Game>.Instance.AllianceJoinOrCreate += AllianceJoinOrCreatSucc;
        ResetSearch();
        LittleLoading.Open();
        GameSendMsg.C2SAllianceList();
        // ResetSearch has just emptied the input, so ClickCancelBtn takes its empty branch and
        // sends a second list request.
        if (AtJoinPage)
        {
            ClickCancelBtn();
        }
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.AllicesList -= GetS2CAllicesList;
        Singleton<Game>.Instance.AllianceGetMyApplyResp -= AllianceGetMyApply;
        Singleton<Game>.Instance.AllianceGetInvitedMyApplyResp -= AllianceGetInvitedMyApply;
        Singleton<Game>.Instance.AllianceNoInPlayerOpt -= AllianceNoInPlayerOpt;
        Singleton<Game>.Instance.AllianceMyInviteSendCount -= AllianceNoMySendCount;
        Singleton<Game>.Instance.AllianceJoinOrCreate -= AllianceJoinOrCreatSucc;
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.AllianceApplySuccess -= AllianceApplySuccess;
    }

	private void ResetSearch()
	{
		if (InputAllianceName.value != string.Empty)
		{
			InputAllianceName.value = string.Empty;
		}

		ClearTransform();
	}

	private void AllianceJoinOrCreatSucc()
	{
		LittleLoading.Close();
		// JoinState is not read again here; it holds the RoleData value from the last OnEnable.
		if(JoinState == 1)
		{
			WorldUIMain.Instance.OpenMainFuncUIPanelBase("Prefabs/Alliance/AllianceMainUI");
		}
		else
		{
			WorldUIMain.Instance.CloseAllUIPanel();
			BackPanel.Close();
		}
	}

    private void ClickCancelBtn()
    {

        // An empty input requests the full alliance list instead of sending the typed text.
        if (InputAllianceName.value == string.Empty)
        {
            LittleLoading.Open();
            GameSendMsg.C2SAllianceList();
        }
        else
        {
            if (InputAllianceName.value.Length < MinInputNum)
            {
                MessageCase msgbox = new MessageCase();
                msgbox.ShowSingleBtn(ExlDataMgr.GetText(1143), null);
                return;
            }
			// Both patterns come from config entries 7 and 8. The text is sent if either pattern
			// matches; otherwise the AllianceCannotEmpty tip is shown.
			Regex emojiShieldRex = new Regex(ExlField_GameConfig.GetArg1(7));
			
            Regex regex = new Regex(ExlField_GameConfig.GetArg1(8));

		
            bool bres = regex.IsMatch(InputAllianceName.value);
			bool bresEmoji = emojiShieldRex.IsMatch(InputAllianceName.value);

            if (bres|| bresEmoji) 
            {
                LittleLoading.Open();
		        // Refreshes the applied list first. ShowApply false makes that reply only update
		        // AllicesApplyLists, which GetS2CAllicesList checks when it builds rows.
		        GameSendMsg.AllianceGetMyApplyList();
		        GameSendMsg.C2SAllianceCancel(InputAllianceName.value);
		        ShowApply = false;
            }
            else
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage((int)TipStringInfo.AllianceCannotEmpty, false);
            }           
        }
    }

    private void AllianceNoMySendCount()
    {
        LittleLoading.Close();
        // The red dot can show only while AllianceState is false. A positive MySentInviteCount
        // then also requests the list for the open tab again: invitations for state 3, sent
        // applications for state 4.
        if (Game.AlliancesMgr.AllianceState == false)
        {
            if (Game.AlliancesMgr.MySentInviteCount > 0)
            {
                HongDianSpr.gameObject.SetActive(true);
                if (state == 3)
                {
                    LittleLoading.Open();
                    GameSendMsg.AllianceGetInvitedMyApplyList();
                }
                else if (state == 4)
                {
                    LittleLoading.Open();
                    GameSendMsg.AllianceGetMyApplyList();
                    ShowApply = true;
                }
                // Caps the badge text: 150 shows "99+", and 42 shows "42".
                if (Game.AlliancesMgr.MySentInviteCount > 99)
                {
                    CountLab.text = "99+";
                }
                else
                {
                    CountLab.text = Game.AlliancesMgr.MySentInviteCount.ToString();
                }

            }
            else
            {
                HongDianSpr.gameObject.SetActive(false);
            }
        }
        else
        {
            HongDianSpr.gameObject.SetActive(false);
        }
    }

    private void AllianceApplySuccess(long allianceId) 
	{
		LittleLoading.Close();
		// Only the first row with a matching id is changed. With no match, only the overlay
		// closes.
		foreach (AllianceJoinList join in AllicesList)
		{
            if (join.Id == allianceId)
			{
                join.JoinBtn.isEnabled = false;
				Singleton<MessageTotalMgr>.Instance.PushMessage((int)TipStringInfo.AllianceCreateJoinSendRequestTip, false, join.AllianceName);
				return;
			}
		}
	}

	private void ClearTransform()
	{
        // Rows are hidden, not destroyed, so GetFreeAllianceJoinList can reuse them.
        if (JoinListParents.transform.childCount > 0)
        {
            for (int i = 0; i < JoinListParents.transform.childCount; i++)
            {
                JoinListParents.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
	}

	private void GetS2CAllicesList()
	{
		ClearTransform();
		LittleLoading.Close();

		// Rebuilt on every reply, so AllianceApplySuccess only searches the current rows.
		AllicesList.Clear();

		// Every list reply selects the join tab and sets state 2 and AtJoinPage, which OnEnable
		// reads later.
		ClickJoinBtn();

        NoAlliacneTiplab.gameObject.SetActive(false);
        // With no alliances, the empty-list tip shows and the table is neither repositioned nor
        // reset.
        if (Game.AlliancesMgr.AllianceList.Count <= 0)
        {
            NoAlliacneTiplab.gameObject.SetActive(true);
            return;
        }

		foreach (PBAlliance allianList in Game.AlliancesMgr.AllianceList) 
		{
			AllianceJoinList allicaJoin = GetFreeAllianceJoinList();
            allicaJoin.JoinBtn.isEnabled = true;
            // JoinBtn is first enabled, then disabled if the alliance id appears in
            // AllicesApplyLists. InitAllianceRecommend runs afterwards and can set it once more
            // through BtnState.
            foreach (PBAlliance applyList in AllicesApplyLists)
            {
				if(allianList.id == applyList.id)
                {
                    allicaJoin.JoinBtn.isEnabled = false;
                }
            }
            AllicesList.Add(allicaJoin);
            allicaJoin.InitAllianceRecommend(allianList, 0, index);
            index++;
		}
        JoinListParents.GetComponent<UITable>().Reposition();
		JoinListParents.transform.parent.GetComponent<UIScrollView> ().ResetPosition ();
        JoinListParents.transform.parent.GetComponent<UIScrollView>().ResetClipping();
	}

	/// <summary>
	/// Loads the row prefab lazily; GetFreeJoinList also instantiates from it and loads it the
	/// same way.
	/// </summary>
	private AllianceJoinList GetFreeAllianceJoinList()
	{
        if (AllianceListPrefab == null)
        {
            AllianceListPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinList") as GameObject;
        }
		for(int i = 0; i< totalJoinList.Count; i++)
		{
			if(totalJoinList[i] != null && totalJoinList[i].gameObject.activeSelf == false)
			{
				totalJoinList[i].gameObject.SetActive(true);
				return totalJoinList[i];
			}
		}
		
		GameObject itemsInstance = NGUITools.AddChild (JoinListParents, AllianceListPrefab);
		AllianceJoinList newAllianceJoin = itemsInstance.GetComponent<AllianceJoinList> ();
        totalJoinList.Add(newAllianceJoin);
		return newAllianceJoin;
	}

	private void AllianceNoInPlayerOpt(S2CAllianceOperate NoOpt)
	{
		LittleLoading.Close();
		foreach(PBAlliance list in AllicesApplyList)
		{
			if(list.id == NoOpt.be_opt_role_id)
			{
				// The return right after Remove ends the foreach. Carrying on after changing the
				// list would throw InvalidOperationException.
				AllicesApplyList.Remove (list);
                ClearInvitesList();
				// opt_type 1 redraws the remaining entries as type-1 rows, and any other value
				// redraws them as type 2.
				if(NoOpt.opt_type == 1)
				{
                    CreatAllianceInvitesApply(1);
				}
				else
				{
                    CreatAllianceInvitesApply(2);
				}
                return;
            }
        }
	}
	
    /// <summary>
    /// With ShowApply false this reply only refreshes the stored lists; the static one gets its
    /// own copy.
    /// </summary>
    private void AllianceGetMyApply(List<PBAlliance> AllianceMyApplyList)
    {
        if (!ShowApply)
        {
            //此时是获取已申请列表的返回   不用显示
            if (AllicesApplyList.Count != 0)
            {
                AllicesApplyList.Clear();
            }

            if (AllicesApplyLists.Count != 0)
            {
                AllicesApplyLists.Clear();
            }
            // AllicesApplyLists gets its own copy, so later changes to AllicesApplyList, such as
            // the Remove in AllianceNoInPlayerOpt, do not reach it.
            AllicesApplyLists = new List<PBAlliance>(AllianceMyApplyList);
            AllicesApplyList = AllianceMyApplyList;
        }
        else
        {
            LittleLoading.Close();
            TipLab.gameObject.SetActive(false);
            // An empty reply shows text 46 but still clears and redraws the invite area, which
            // stays empty.
            if (AllianceMyApplyList.Count == 0)
            {
                TipLab.gameObject.SetActive(true);
                TipLab.text = ExlDataMgr.GetText(46);
            }
            if (AllicesApplyList.Count != 0)
            {
                AllicesApplyList.Clear();
            }
            AllicesApplyList = AllianceMyApplyList;
            ClearInvitesList();
            CreatAllianceInvitesApply(1);
        }
    }

    private void AllianceGetInvitedMyApply(List<PBAlliance> AllianceInvitedMyApplyList)
    {
        LittleLoading.Close();
        TipLab.gameObject.SetActive(false);
        // An empty reply shows text 47, and the invite area is still cleared and redrawn with no
        // rows.
        if (AllianceInvitedMyApplyList.Count == 0)
        {
            TipLab.gameObject.SetActive(true);
            TipLab.text = ExlDataMgr.GetText(47);
        }

        if (AllicesApplyList.Count != 0)
        {
            AllicesApplyList.Clear();
        }
        AllicesApplyList = AllianceInvitedMyApplyList;
        ClearInvitesList();
        CreatAllianceInvitesApply(2);
    }

    /// <summary>
    /// Type becomes each row's list type, which sets its button text and click request. The
    /// apply-list reply passes 1 and the invited reply passes 2. Rows get the default index 0, so
    /// each one shows its ListBg.
    /// </summary>
    private void CreatAllianceInvitesApply(int Type)
    {
        int index=0;
        foreach (var List in AllicesApplyList)
        {
            AllianceJoinList InviteList = GetFreeJoinList();
            InviteList.InitAllianceRecommend(List, Type);
            index++;
        }
        InviteParents.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Follows the same reuse rule as GetFreeAllianceJoinList, but works on InviteParents and
    /// totalList.
    /// </summary>
    private AllianceJoinList GetFreeJoinList()
    {
        if (AllianceListPrefab == null)
        {
            AllianceListPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinList") as GameObject;
        }
        foreach (var i in totalList)
        {
            if (i != null && i.gameObject.activeSelf == false)
            {
                i.gameObject.SetActive(true);
                return i;
            }
        }

        GameObject itemsInstance = NGUITools.AddChild(InviteParents, AllianceListPrefab);
        AllianceJoinList newAllianceJoin = itemsInstance.GetComponent<AllianceJoinList>();
        totalList.Add(newAllianceJoin);
        return newAllianceJoin;
    }

    private void ClearInvitesList()
    {
        if (InviteParents.transform.childCount > 0)
        {
            for (int i = 0; i < InviteParents.transform.childCount; i++)
            {
                InviteParents.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }


    private void ClickJoinBtn()
    {
        // Runs on each list reply as well as on a direct click, marking the join tab with state 2
        // and AtJoinPage true.
        JoinBtn.Set(true);
        CreateBtn.Set(false);
        AtJoinPage = true;
        state = 2;
		Singleton<Game>.Instance.ChangeRadioButton(0, JoinBtn.gameObject, 120);
		Singleton<Game>.Instance.ChangeRadioButton(1, CreateBtn.gameObject, 120);
	}
    
    private void ClickCreateBtn()
    {
		// Creating needs CVBase at level 5 or above. At level 4 the join tab stays selected, and a
		// LimitLev tip with the building type and 5 is pushed.
		if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= 5)
		{
            JoinBtn.GetComponent<UIRadioButton>().Set(false);
            CreateBtn.GetComponent<UIRadioButton>().Set(true);
            AtJoinPage = false;
			state = 1;
			Singleton<Game>.Instance.ChangeRadioButton(0, CreateBtn.gameObject, 120);
			Singleton<Game>.Instance.ChangeRadioButton(1, JoinBtn.gameObject, 120);
		}
		else
		{
			JoinBtn.GetComponent<UIRadioButton>().Set(true);
			CreateBtn.GetComponent<UIRadioButton>().Set(false);
            string str = ExlField_Building.GetBuildingName((int)BuildingType.CVBase);
			Singleton<MessageTotalMgr>.Instance.PushMessage((int)BehaviorTipType.LimitLev, false,(int)BuildingType.CVBase,5);

        }
    }

	private void ClickInvitesBtn()
    {
        // Leaves AtJoinPage false, so the next OnEnable does not request the list again through
        // ClickCancelBtn.
        AtJoinPage = false;
        state = 3;
        Singleton<Game>.Instance.ChangeRaidoBtnState(1, JoinBtn.gameObject, JoinBtnLab);
        Singleton<Game>.Instance.ChangeRaidoBtnState(1, CreateBtn.gameObject, CreateBtnLab);
        LittleLoading.Open();
        GameSendMsg.AllianceGetInvitedMyApplyList();
    }

    
    private void SelectSentBtn()
    {
        state = 4;
        LittleLoading.Open();
        GameSendMsg.AllianceGetMyApplyList();
        // Makes the coming reply draw the applied alliances in the invite area instead of only
        // storing them.
        ShowApply = true;
    }


    private void SelectInvitesBtn()
    {
        state = 3;
        LittleLoading.Open();
        GameSendMsg.AllianceGetInvitedMyApplyList();
    }

	private void AcceptIcon(string iconName)
	{
		sIconName = iconName;
		//根据名称填充图标
		string path = "Textures/AllianceIcon/" + sIconName;
		// Loaded with Resources.Load, while the rows load icons from the same folder through
		// GameAssetCache.
		AIcon.mainTexture = Resources.Load(path) as Texture;
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

	//点击联盟创建确认按钮
    private void ClickCreateAlliance()
    {
		// Sends the name and tag inputs as typed, together with sIconName.
		GameSendMsg.C2SCreatAlliance(ChooseName.value, AllianceTag.value, sIconName);
	}

	//点击选择图标
	private void ClickChooseSymbol()
	{
		// Passes this gameObject and 0 to the icon picker.
		ComponentBase component = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceSelectIcon");
		(component as AllianceSelectIcon).InitAIcon(gameObject, 0);
	}
}
