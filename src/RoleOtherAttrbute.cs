/*
 * Shows another player's profile window. InitOtherAttrbute stores the role and user ids, opens a
 * loading indicator and requests that role's data. The reply comes back through the
 * OtherRoleDateInfo event, and OtherRoleAttbrInfo then fills in the name, avatar, power, kills,
 * VIP badge, title, alliance line and block buttons. It merges the reply's role data and rankings
 * into two dictionaries and builds a stats table from the RoleStats and Stats config rows, reusing
 * pooled row objects that are hidden and reactivated on each rebuild. Button handlers send
 * follow-up requests whose replies arrive through the other events, which are subscribed only
 * while the component is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class RoleOtherAttrbute : ComponentBase
{
	public UILabel roleName;
	public UITexture RoleImg;
	public UILabel allianceName;
	public UILabel powerLab;
	public UILabel killsLab;
	public UISprite VipLvOneLab;
	public UISprite VipLvTwoLab;
	public UIButton SetTitleBtn;
	public UITexture TitleIcon;
	public UIButton TrackBtn;
	public UIButton goAllianceBtn;
	public UIButton InviteAllianceBtn;
    public UIButton BlockBtn;
    public UIButton CancelBlockBtn;
	public GameObject RoleOtherStatsParents;
    public GameObject StateTitle;
    public GameObject RankTitle;
    private bool isBlock;
	private string AllianceTag = string.Empty;
	private long AllianceId;
	/// <summary>
	/// Taken from the reply's countryId and sent together with AllianceId by ClickAlliance.
	/// </summary>
	private int CityId;
	/// <summary>
	/// The last profile reply. Block, invite, mail and title handlers read the name, avatar and
	/// alliance fields from it, so they depend on a reply having arrived.
	/// </summary>
	private S2COtherAttbrInfo otherInfo;
	/// <summary>
	/// Loaded once in Awake and used as the template by both row pools.
	/// </summary>
	private GameObject Prefab;
	/// <summary>
	/// Kept from the reply so it can be sent with the block request and passed to the
	/// friend-management window.
	/// </summary>
	private int power;
	/// <summary>
	/// Set by InitOtherAttrbute but read only when the reply arrives, so each call's flags apply to
	/// the next reply.
	/// </summary>
	private bool _isActiveAllianceBtn = true;
	private bool _isShowTrackBtn = true;
		
	/// <summary>
	/// Role data keyed by stat type. Entries are merged and never cleared, so a type that a newer
	/// reply omits keeps its earlier value. InitRoleAttrbuteList reads this through the indexer, so
	/// every StatsID it shows (and types 1, 2, 9 to 12 for the derived stats) must be present.
	/// </summary>
	private Dictionary<int,long> _OtherRoleData = new Dictionary<int, long>();
	public Dictionary<int,long> OtherRoleData
	{
		get {return _OtherRoleData;}
		set { _OtherRoleData = value;}
	}
	
	/// <summary>
	/// Ranking per stats id. The stored value is shown plus one, so 0 displays as rank 1.
	/// </summary>
	private Dictionary<int,int> _OtherRolePower = new Dictionary<int, int> ();
	public Dictionary<int,int> OtherRolePower
	{
		get {return _OtherRolePower;}
		set { _OtherRolePower = value;}
	}
		
	/// <summary>
	/// Two separate pools of table rows, one for attribute rows and one for rank rows. Both are
	/// parented under RoleOtherStatsParents and are freed by deactivation.
	/// </summary>
	private List<RoleAttrbuteList> totalAttlist = new List<RoleAttrbuteList> ();
	private List<RoleAttrbuteList> totalRanklist = new List<RoleAttrbuteList> ();
    private long UserId;
    private long RoleId;
    private string RoleAvatar;
    private PBRss _curRes;
    private int TitleId;
    private string titleName;
    private string titleInfo;
    /// <summary>
    /// Only records the request. The screen is filled later by OtherRoleAttbrInfo, which runs only
    /// while this component is enabled because OnEnable subscribes it. That handler also closes the
    /// loading indicator opened here.
    /// </summary>
    public void InitOtherAttrbute(long roleId, long userId, bool isActiveAllianceBtn = true, bool isShowTrackBtn = true)
    {
        _isActiveAllianceBtn = isActiveAllianceBtn;
        _isShowTrackBtn = isShowTrackBtn;
		UserId = userId;
		RoleId = roleId;
		LittleLoading.Open (10);
		GameSendMsg.GetOtherRoleBoosts (userId, roleId);
    }

	void Awake()
	{
		Prefab = GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbuteListOther"
		                                   ,false, true,true) as GameObject;
	}

    /// <summary>
    /// Every handler added here is removed in OnDisable, so no events reach this component while it
    /// is inactive.
    /// </summary>
    void OnEnable()
    {
		Singleton<Game>.Instance.OtherRoleDateInfo += OtherRoleAttbrInfo;
		Singleton<Game>.Instance.OtherRoleHeroInfo += HeroInfo;
		Singleton<Game>.Instance.OtherAllianceInfo += OtherAllianceInfo;
		Singleton<Game>.Instance.AllianceSentListResp += SendInviteCallback;
        Singleton<Game>.Instance.FriendBlockAdd += AddBlockSuccess;
        Singleton<Game>.Instance.FriendBlockDelete += DeleteBlockSuccess;
        Singleton<Game>.Instance.SetTitleSuccess += TitleChangeSuccess;
    }

	void OnDisable()
	{
		Singleton<Game>.Instance.OtherRoleDateInfo -= OtherRoleAttbrInfo;
		Singleton<Game>.Instance.OtherRoleHeroInfo -= HeroInfo;
		Singleton<Game>.Instance.OtherAllianceInfo -= OtherAllianceInfo;
		Singleton<Game>.Instance.AllianceSentListResp -= SendInviteCallback;
        Singleton<Game>.Instance.FriendBlockAdd -= AddBlockSuccess;
        Singleton<Game>.Instance.FriendBlockDelete -= DeleteBlockSuccess;
        Singleton<Game>.Instance.SetTitleSuccess -= TitleChangeSuccess;
    }

    /// <summary>
    /// Reply to the block request sent from ClickOK. It swaps the button pair without reading the
    /// info argument.
    /// </summary>
    private void AddBlockSuccess(S2CFriendBlock info)
    {
        BlockBtn.gameObject.SetActive(false);
        CancelBlockBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Reply to the unblock request sent from ClickOK2. It restores the block button.
    /// </summary>
    private void DeleteBlockSuccess(long roleId)
    {
        BlockBtn.gameObject.SetActive(true);
        CancelBlockBtn.gameObject.SetActive(false);
    }

    private void SendInviteCallback()
	{
	}

	/// <summary>
	/// Adds or overwrites each entry. If a type appears twice in one list, the later value wins.
	/// </summary>
	private void RoleDataDictionary(List<PBRoleData> otherRoleData)
	{
		foreach (PBRoleData data in otherRoleData)
		{
			if(_OtherRoleData.ContainsKey(data.type))
			{
				_OtherRoleData[data.type] = data.data;
			}
			else
			{
				_OtherRoleData.Add(data.type, data.data);
			}
		}
	}

	/// <summary>
	/// Replaces the previous rankings, so a key missing from this reply has no entry.
	/// </summary>
	private void RolePowerDictionary(List<PBIntKeyValue> OPower)
	{
		_OtherRolePower.Clear();
		foreach (PBIntKeyValue data in OPower)
		{
			// Within a single reply, a repeated key keeps its last value.
			if(_OtherRolePower.ContainsKey(data.key))
			{
				_OtherRolePower[data.key] = data.value;
			}
			else
			{
				_OtherRolePower.Add(data.key, data.value);
			}
		}
	}
	
	/// <summary>
	/// Hides the set-title button and icon first; TitleChangeSuccess then shows them again as
	/// needed. A zero id with a viewer title flag other than 1 leaves both hidden. A zero id with
	/// flag 1 shows only the set-title button.
	/// </summary>
	private void InitTitle(int titleId)
	{
		TitleId = titleId;
		SetTitleBtn.gameObject.SetActive(false);
		if (TitleIcon != null)
		{
			TitleIcon.gameObject.SetActive(false);
		}
		if ((titleId == 0) && (Singleton<Game>.Instance.ClientRoleInfo.title == 1))
		{
			TitleChangeSuccess(0);
		}
		else if ((titleId != 0) && (Singleton<Game>.Instance.ClientRoleInfo.title == 1))
		{
			TitleChangeSuccess(titleId);
		}
		else if (titleId != 0)
		{
			TitleChangeSuccess(titleId);
		}
	}

    /// <summary>
    /// Also runs on the SetTitleSuccess event. If the viewer's title flag is 1, the set-title
    /// button is shown and the icon hidden. A non-zero id then shows the icon and loads its name,
    /// info and texture from the Title config, so with flag 1 and a non-zero id both end up
    /// visible. titleName and titleInfo feed the tooltip in OnClickDown.
    /// </summary>
    private void TitleChangeSuccess(int titleId)
    {
        if (Singleton<Game>.Instance.ClientRoleInfo.title == 1)
        {
            SetTitleBtn.gameObject.SetActive(true);
            if (TitleIcon != null)
            {
                TitleIcon.gameObject.SetActive(false);
            }
        }
        if (titleId != 0)
        {
            if (TitleIcon != null)
            {
                TitleIcon.gameObject.SetActive(true);
            }
            titleName = ExlField_Title.GetTitleName(titleId);
            titleInfo = ExlField_Title.GetTitleInfo(titleId);
            string res = ExlField_Title.GetRes(titleId);
            if (TitleIcon != null)
            {
                TitleIcon.mainTexture = GameAssetCache.LoadTexture(res);
            }
        }
    }

	/// <summary>
	/// Reply to ClickAlliance. It closes the loading indicator opened there before opening the
	/// alliance information window.
	/// </summary>
	private void OtherAllianceInfo(PBAlliance otherAInfo)
	{
		LittleLoading.Close();
		ComponentBase comAllianceInformation = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceInformation",false);
		(comAllianceInformation as AllianceInformation).InitAllianceInfo(otherAInfo, 1);
	}
	/// <summary>
	/// Reply to ClickHeroBtn. The loading indicator is closed even when the hero panel fails to
	/// open.
	/// </summary>
	private void HeroInfo(S2CHeroInfo OHeroInfo)
	{
		LittleLoading.Close();
		ComponentBase RoleOtherHeroui = WorldUIMain.Instance.OpenCommonUIPanelBase
            ("Prefabs/RoleAttrbutePrefab/RoleOtherHero", 0);
		if(RoleOtherHeroui == null)
		{
			return;
		}
		(RoleOtherHeroui as RoleOtherHero).InitHero(OHeroInfo);
	}

	private void OtherRoleAttbrInfo(S2COtherAttbrInfo otherInfo)
	{
		this.otherInfo = otherInfo;
		// Title state, role data and rankings are stored first because InitRoleAttrbute, called
		// near the end of this method, reads both dictionaries.
		InitTitle(otherInfo.title);
		RoleDataDictionary(otherInfo.role_datas);
		RolePowerDictionary(otherInfo.rankings);
		RoleAvatar = otherInfo.avatar;
		string resPath = "Textures/HeadIcons/" + otherInfo.avatar;
		
		RoleImg.mainTexture = GameAssetCache.LoadTexture(resPath);	
		roleName.text = otherInfo.name;
		power = otherInfo.power;
		powerLab.text = GameCoinUtil.ToQianFenHaoString(otherInfo.power);
		killsLab.text = GameCoinUtil.ToQianFenHaoString(otherInfo.kills);
		SetVipLv(otherInfo.vip_level);
		CityId = otherInfo.countryId;
		AllianceId = otherInfo.allianceInd;
        
        // Block state comes from the local friend manager's block list, matched on RoleId, not
        // from the reply.
        isBlock = false;
        foreach (S2CFriendBlock ss in Game.FriendMgr.BlockList)
        {
            if (ss.roleId == RoleId)
            {
                isBlock = true;
                break;
            }
        }

        if (isBlock)
        {
            BlockBtn.gameObject.SetActive(false);
            CancelBlockBtn.gameObject.SetActive(true);
        }
        else
        {
            BlockBtn.gameObject.SetActive(true);
            CancelBlockBtn.gameObject.SetActive(false);
        }

        if (_isShowTrackBtn)
		{
			TrackBtn.gameObject.SetActive(true);
		}
		else
		{
			TrackBtn.gameObject.SetActive(false);
		}

		// An alliance id of 0 means no alliance, so the invite button is shown instead. Otherwise
		// the tag and name are shown as "(TAG)Name".
		if(AllianceId != 0)
		{
			InviteAllianceBtn.gameObject.SetActive(false);
			AllianceTag = otherInfo.allianceTag;
			allianceName.text = "(" + AllianceTag + ")" + otherInfo.allianceName;
			if (_isActiveAllianceBtn)
			{
				goAllianceBtn.gameObject.SetActive(true);
			}
			else
			{
				goAllianceBtn.gameObject.SetActive(false);
			}
		}
		else
		{
			allianceName.text = string.Empty;
			goAllianceBtn.gameObject.SetActive(false);
			InviteAllianceBtn.gameObject.SetActive(true);
		}
		InitRoleAttrbute();
		// The table and scroll view are reset 0.1 seconds later instead of here, after the rows
		// have been activated and filled.
		this.Invoke("ResetTable",0.1f);
		LittleLoading.Close();
	}

	/// <summary>
	/// Requires RoleOtherStatsParents to carry a UITable and its parent to carry a UIScrollView.
	/// </summary>
	private void ResetTable()
	{
        RoleOtherStatsParents.GetComponent<UITable>().Reposition();
		RoleOtherStatsParents.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	
	/// <summary>
	/// Levels below 10 use the one-digit sprite, and levels 1 to 9 set its sprite name (lv 7 gives
	/// "VIP-7"). Level 10 or above shows the second sprite unchanged and returns. Level 0 or below
	/// shows the one-digit sprite without changing its sprite name.
	/// </summary>
	private void SetVipLv(int lv)
	{
		if(lv < 10)
		{
			VipLvOneLab.gameObject.SetActive(true);
			VipLvTwoLab.gameObject.SetActive(false);
		}
		else
		{
			VipLvOneLab.gameObject.SetActive(false);
			VipLvTwoLab.gameObject.SetActive(true);
			return;
		}
		int tmpVip = lv;
		switch(tmpVip)
		{
		case 1:
			VipLvOneLab.spriteName = "VIP-1";
			break;
		case 2:
			VipLvOneLab.spriteName = "VIP-2";
			break;
		case 3:
			VipLvOneLab.spriteName = "VIP-3";
			break;
		case 4:
			VipLvOneLab.spriteName = "VIP-4";
			break;
		case 5:
			VipLvOneLab.spriteName = "VIP-5";
			break;
		case 6:
			VipLvOneLab.spriteName = "VIP-6";
			break;
		case 7:
			VipLvOneLab.spriteName = "VIP-7";
			break;
		case 8:
			VipLvOneLab.spriteName = "VIP-8";
			break;
		case 9:
			VipLvOneLab.spriteName = "VIP-9";
			break;
		}
	}

	/// <summary>
	/// The miracle manager fields are filled before the window opens so that the window can read
	/// which profile it is for.
	/// </summary>
	public void SetTitleName()
	{
        Game.MiracleMgr.IsOtherInfo = 1;
        Game.MiracleMgr.OtherInfo = otherInfo;
        Game.MiracleMgr.OtherInfoRoleId = RoleId;
        WorldUIMain.Instance.OpenWindowsBase("Prefabs/Miracle/MiracleChangeUI", false);
	}

	/// <summary>
	/// A press shows the title tooltip anchored 75 units below the icon. OnClickUp closes it on
	/// release.
	/// </summary>
	public void OnClickDown()
	{
		DesTipMgr.OnenTip(titleName, titleInfo, TitleIcon.gameObject, new Vector3(0, -75, 0), true, true);
	}

	public void OnClickUp()
	{
		DesTipMgr.CloseTip();
	}

    /// <summary>
    /// Nothing is sent unless building id 4 is unlocked; otherwise a message is pushed. The
    /// tracking request passes RoleId with the fixed arguments 2, 0, 0.
    /// </summary>
    public void OnTrack()
    {
        S2CBuildingInfo info = Game.CityMgr.GetBuildingInfoById(4);
        if (info.unlock == 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120036,false);
            return;
        }
        GameSendMsg.C2SAddTrackingPosRoleId(2, 0, 0, RoleId);
    }

    /// <summary>
    /// The reply is handled by OtherAllianceInfo, which closes this loading indicator.
    /// </summary>
    public void ClickAlliance()
	{
		GameSendMsg.AllianceShowOtherInfo(AllianceId, CityId);
		LittleLoading.Open(10);
	}

	/// <summary>
	/// The viewer must be in an alliance and have SelfRank of at least 3. The invite's player info
	/// is then built from the stored reply, with apply_time 0.
	/// </summary>
	public void OnClickInviteAllianceBtn()
	{
		if(!Game.AlliancesMgr.AllianceState)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-15024,false);
			return;
		}
		else if(Game.AlliancesMgr.SelfRank<3)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-15010,false);
			return;
		}
		else
		{
			PBPlayerInfo info = new PBPlayerInfo();
			info.user_id = UserId;
			info.role_id = RoleId;
			info.role_name = otherInfo.name;
			info.avatar = otherInfo.avatar;
			info.alliance_id = otherInfo.allianceInd;
			info.alliance_name = otherInfo.allianceName;
			info.alliance_tag = otherInfo.allianceTag;
			info.kills = otherInfo.kills;
			info.apply_time = 0;
			GameSendMsg.C2SAllianceOperate(2,RoleId, "0", string.Empty, info, otherInfo.name, null);
		}
	}

	/// <summary>
	/// Asks for confirmation using text 1801 formatted with the player's name. OK calls ClickOK,
	/// and the server's answer arrives through FriendBlockAdd.
	/// </summary>
	public void ClickBlock()
	{
		MessageCase blockMessage = new MessageCase();
		blockMessage.Show(string.Format(ExlDataMgr.GetText(1801),otherInfo.name), WorldUIMain.Instance.CenterCityUI,
            new MessageCase.OnOK(ClickOK), null, null, null, string.Empty, 0);
	}

	/// <summary>
	/// Confirms with text 1870. OK calls ClickOK2, and the answer arrives through
	/// FriendBlockDelete.
	/// </summary>
	public void ClickCancelBlock()
	{
		MessageCase blockMessage = new MessageCase();
		blockMessage.Show(string.Format(ExlDataMgr.GetText(1870),otherInfo.name), WorldUIMain.Instance.CenterCityUI,
            new MessageCase.OnOK(ClickOK2), null, null, null, string.Empty, 0);
	}

    private void ClickOK(object obj)
    {
        GameSendMsg.C2SFriendBlock(RoleId, otherInfo.name, otherInfo.allianceTag, otherInfo.avatar, power);
    }

    private void ClickOK2(object obj)
    {
        GameSendMsg.C2SFriendUnblock(RoleId);
    }
	
	/// <summary>
	/// Your own role is refused with a single-button message. Otherwise the friend-management
	/// window opens with the cached name, avatar, power and alliance tag.
	/// </summary>
	private void ClickManageBtn()
	{
        if (RoleId.Equals(Singleton<Game>.Instance.ClientRoleInfo.role_id))
        {
            MessageCase noSelf = new MessageCase();
            noSelf.ShowSingleBtn(ExlDataMgr.GetText(1581), null);
            return;
        }

		ComponentBase msg = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Chat/ChatFriendManage",false);
		(msg as ChatFriendManage).Init(RoleId, UserId, roleName.text, RoleAvatar, power, AllianceTag);
	}

	/// <summary>
	/// Works only when the profile is the viewer's own. The rename window is given this window's
	/// GameObject.
	/// </summary>
	public void OnClickEditNaBtn()
	{
		if(RoleId != Singleton<Game>.Instance.ClientRoleInfo.role_id)
		{
			return;
		}
		ComponentBase StrongholdChangeNameui = WorldUIMain.Instance.OpenUIWindowBase
            ("Prefabs/Base/StrongholdChangeName",0);
		if(StrongholdChangeNameui == null)
		{
			return;
		}
		(StrongholdChangeNameui as StrongholdChangeName).StrongholdUI = this.gameObject;
	}

	/// <summary>
	/// The reply arrives through OtherRoleHeroInfo and is handled by HeroInfo.
	/// </summary>
	private void ClickHeroBtn()
	{
		LittleLoading.Open(10);
		GameSendMsg.GetOtherRoleHeroInfo(UserId, RoleId);
	}

	/// <summary>
	/// If player mail is open and alliance mail is not, closing all windows is enough. Otherwise
	/// the method closes windows, also closes the last panel when alliance mail is open, and opens
	/// a player inbox addressed to this role.
	/// </summary>
	private void ClickMailBtn()
	{
		if(Game.MailMgr.IsOpenPlayerMail && !Game.MailMgr.IsOpenAllianceMail)
		{
			WorldUIMain.Instance.CloseAllWindows();
		}
		else
		{
			WorldUIMain.Instance.CloseAllWindows();
			if (Game.MailMgr.IsOpenAllianceMail)
			{
				WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
			}
			ComponentBase MailPlayerInboxPlayerui = WorldUIMain.Instance.OpenCommonUIPanelBase
                ("Prefabs/Mail/MailPlayerInboxPlayer", 0);
			if(MailPlayerInboxPlayerui == null)
			{
				return;
			}
			(MailPlayerInboxPlayerui as MailPlayerInboxPlayer).InitSendPlayer
            (roleName.text, otherInfo.allianceTag, RoleId);
		}
	}
	
	public void StatisticsBtn()
	{
		InitRoleStats();
	}
	
	private void InitRoleAttrbute()
	{
		LittleLoading.Close();
		InitRoleStats();
	}
	
	/// <summary>
	/// Hiding every child frees all pooled rows from both pools before the rebuild. Each RoleStats
	/// row with If_Show_1 equal to 1 and StatsType not equal to 2 gets a row named "Stats1" plus
	/// its two-digit ID (ID 7 gives "Stats107"). The rank rows are added afterwards.
	/// </summary>
	private void InitRoleStats()
	{
		for(int i=0;i<RoleOtherStatsParents.transform.childCount;i++)
		{
			RoleOtherStatsParents.transform.GetChild(i).gameObject.SetActive(false);
		}
		SetTitleActive(true);
		int num = 1;
		for(int j=0;j<=ExlDataMgr.RoleStats.GetRowCount();j++)
		{
			ExlRow row = ExlDataMgr.RoleStats.GetRowByIndex(j);
			if(row != null)
			{
				if((int)row.GetRowField(ExlField_RoleStats.If_Show_1) == 1&&(int)row.GetRowField(ExlField_RoleStats.StatsType) != 2)
				{
					RoleAttrbuteList lists = GetFreeAttributeList();
					lists.gameObject.name = ("Stats1"+string.Format("{0:d2}",(int)row.GetRowField(ExlField_RoleStats.ID)));
					InitRoleAttrbuteList(lists,row,num,1);	
					num++;		
				}
			}
		}
		InitOtherRanking();
	}
	
	/// <summary>
	/// Reuses the first inactive, non-null pooled row. If there is none, it instantiates Prefab
	/// under the table and adds it to the pool, so the pool only grows.
	/// </summary>
	private RoleAttrbuteList GetFreeAttributeList()
	{
		foreach (RoleAttrbuteList list in totalAttlist)
		{
			if (list != null)
			{
				if (!list.gameObject.activeSelf)
				{
					list.gameObject.SetActive(true);
					return list;
				}
			}
		}
		
		GameObject go = NGUITools.AddChild(RoleOtherStatsParents, Prefab);
		if (go == null)
		{
			Debug.LogError("atttibute list is null");
		}
		
		RoleAttrbuteList list01 = go.GetComponent<RoleAttrbuteList>();
		
		totalAttlist.Add(list01);
		return list01;
	}

    private void SetTitleActive(bool isavtive)
    {
        StateTitle.SetActive(isavtive);
        RankTitle.SetActive(isavtive);
    }
	
	/// <summary>
	/// The index starts at 60 so that the background stripes continue from it: 60 is even, so the
	/// first rank row gets the dark sprite. Rows flagged If_Rank show the ranking if the reply had
	/// one, and placeholder text otherwise.
	/// </summary>
	private void InitOtherRanking()
	{
		GameObject Prefab = GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbuteListOther",false, true,true) as GameObject;
		int num = 60;
		for(int i=0;i<ExlDataMgr.Stats.GetRowCount();i++)
		{
			ExlRow row = ExlDataMgr.Stats.GetRowByIndex(i);
			if(int.Parse(row.GetRowField(ExlField_Stats.If_Rank).ToString()) == 1)
			{
				RoleAttrbuteList lists = GetFreeRankList();
				lists.gameObject.name = ("Stats2"+string.Format("{0:d2}",(int)row.GetRowField(ExlField_RoleStats.ID)));
				int key = int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString());
				if(_OtherRolePower.ContainsKey(key))
				{
					InitOtherRank(lists,row,num,key,_OtherRolePower[key],true);
				}
				else
				{
					InitOtherRank(lists,row,num,0,0,false);
				}
				num ++;
			}
		}
	}

	/// <summary>
	/// Same reuse-or-create rule as GetFreeAttributeList, but with its own pool.
	/// </summary>
	private RoleAttrbuteList GetFreeRankList()
	{
		for (int i = 0; i < totalRanklist.Count; i++)
		{
			if (totalRanklist[i] != null)
			{
				if (!totalRanklist[i].gameObject.activeSelf)
				{
					totalRanklist[i].gameObject.SetActive(true);
					return totalRanklist[i];
				}
			}
		}
		
		GameObject go = NGUITools.AddChild(RoleOtherStatsParents, Prefab);
		if (go == null)
		{
			Debug.LogError("atttibute list is null");
		}
		
		RoleAttrbuteList list01 = go.GetComponent<RoleAttrbuteList>();
		
		totalRanklist.Add(list01);
		return list01;
	}
	
	/// <summary>
	/// Even indexes get the dark background and odd indexes "a0", which alternates the rows. Stat 7
	/// is data[1] as a percentage of data[1]+data[2]: 30 and 10 give "75%", and a zero sum gives
	/// "0". Stat 13 is (data[9]+data[10])/(data[11]+data[12]) rounded to two decimals:
	/// (50+25)/(20+10) gives "2.5", and a zero denominator gives "1". Other stats show the raw
	/// value with thousands separators.
	/// </summary>
	private void InitRoleAttrbuteList(RoleAttrbuteList list, ExlRow line, int index, int Type)
	{
		list.AttrbuteName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_RoleStats.StatsName).ToString());
		if(index%2 == 0)
		{
			list.AttrbuteBg.spriteName = "TY-xinxishensedi";
		}
		else
		{
			list.AttrbuteBg.spriteName = "a0";
		}
		int Key = (int)line.GetRowField(ExlField_RoleStats.StatsID);
		if(Key == 7)
		{
			if(OtherRoleData[1]+OtherRoleData[2] == 0)
			{
				list.AttrbuteNum.text = "0";
			}
			else
			{
				list.AttrbuteNum.text = Mathf.Round(1f*OtherRoleData[1]/(1f*(OtherRoleData[1]+OtherRoleData[2]))*100f).ToString();
				list.AttrbuteNum.text += "%";
			}
		}
		else if(Key == 13)
		{
			if(OtherRoleData[11]+OtherRoleData[12] == 0)
			{
				list.AttrbuteNum.text = "1";
			}
			else
			{
				list.AttrbuteNum.text = Math.Round(1.0f*(OtherRoleData[9]+OtherRoleData[10])/(OtherRoleData[11]+OtherRoleData[12]),2).ToString();
			}
			
		}
		else
		{
			list.AttrbuteNum.text = GameCoinUtil.ToQianFenHaoString(OtherRoleData[Key]);
		}
	}

	/// <summary>
	/// The title panel opens only when the viewer's title flag is 1.
	/// </summary>
	private void ClickTitlePanel()
	{
		if (Singleton<Game>.Instance.ClientRoleInfo.title == 1)
		{
            ComponentBase cb = WorldUIMain.Instance.OpenCommonUIPanelBase
                ("Prefabs/RoleAttrbutePrefab/RoleTitlePanel", 0);
	        if (cb == null)
	        {
	            return;
	        }
            (cb as RoleTitlePanel).InitRoleTitlePanel(this.gameObject, TitleId,
	            UserId,RoleId, roleName.text);
		}
	}

	/// <summary>
	/// With flag set, the name comes from the key and the rank is value+1. Without it, the name
	/// comes from the row's StatsID and text 3405 replaces the number.
	/// </summary>
	private void InitOtherRank(RoleAttrbuteList list,ExlRow row,int index, int key, int value, bool flag = false)
	{
		if(index%2 == 0)
		{
			list.AttrbuteBg.spriteName = "TY-xinxishensedi";
		}
		else
		{
			list.AttrbuteBg.spriteName = "a0";
		}
		if (flag)
		{
			list.AttrbuteName.text = ExlField_Stats.GetNameByStatsID(key);
			list.AttrbuteNum.text = GameCoinUtil.ToQianFenHaoString(value + 1);
		}
		else
		{
			list.AttrbuteName.text = ExlField_Stats.GetNameByStatsID(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()));
			list.AttrbuteNum.text = ExlDataMgr.GetText(3405);
		}
	}

    public void CloseBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }
}
