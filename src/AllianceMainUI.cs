/*
 * Drives the alliance main screen. Each time it is enabled it fills the header (name, tag, icon,
 * leader, member count, power, introduction and gift level) from Game.AlliancesMgr.AllianceInfo
 * and refreshes the badge counters for applicants, war activity, gifts, time help and resource
 * help. Awake subscribes handlers to Game events so that later server updates redraw only the
 * affected part, and OnDestroy removes the same handlers. The event message area switches between
 * a collapsed and an expanded height by tweens. Its open or closed state lives in
 * AlliancesMgr.IsOpenEventPanel, which the tween-finish callback reads to pick which introduction
 * label shows. The other click handlers open sub-panels through WorldUIMain and, where a panel
 * comes back, cast it and pass alliance data in.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class AllianceMainUI : ComponentBase
{
	public UILabel AllianceNameLab;
	public UILabel PowerLab;
	public UILabel LeaderLab;
	public UILabel MomberLab;

	public UILabel GiftLevelLab;

	public UITexture Icon;
	public UILabel AllianceInfoLabel;
	public UILabel AllianceSimpleInfoLab;
	public UILabel CommTishiLab;
	public GameObject CommTishiSpr;
	public UIButton ApplicantBtn;
	public UILabel ApplicantTishiLab;

	public GameObject WarCountSpr;
	public UILabel WarCountLab;

	public GameObject GiftTishiSpr;
	public UILabel GiftTishiLab;

	public UILabel TimeHelpCountLabel;
	public UILabel CVPCountLabel;

	public UIWidget EventMsgBg;
	public UISprite EventMsgAnchorBg;
	public UIWidget EventMsgBg_bg;
	public AllianceEvent AllianceEventPanel;
    public GameObject UpDownArrow;

    public UIPlayTween uiPlayTween;

    /// <summary>
    /// Resource folder prefix; AChangeSymbolSuccess appends the alliance symbol to it to build the
    /// icon texture path.
    /// </summary>
    string iconStr = "Textures/AllianceIcon/";

    /// <summary>
    /// Expanded height for the event area, read from EventMsgAnchorBg each time
    /// OnClickAllianceEvent runs; it stays 0 if that sprite is null.
    /// </summary>
    float EventMsgAnchorBgHeight;
    /// <summary>
    /// Limit looked up for the local player's rank, or -1 when the local role is not in the member
    /// list; the applicant button is enabled only when it is above 0.
    /// </summary>
    int MyLimit;
    /// <summary>
    /// Collapsed height for the event area, reset from EventMsgBgOldHeight on every enable before
    /// any tween reads it.
    /// </summary>
    float bg_height;
    const float EventMsgBgOldHeight = 60;

    /// <summary>
    /// Subscriptions are made once per component lifetime and stay active while the panel is
    /// disabled, so handlers read the shared AlliancesMgr state rather than relying on their
    /// arguments.
    /// </summary>
    void Awake()
    {
        // Sets up the title bar with a localized text and a strategy id looked up by this panel's
        // name.
        base.gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(1013), ExlField_StrategyId.GetUIToStrategyId("AllianceMainUI"), true);
        Singleton<Game>.Instance.AllianceChangeNameSuccess += ChangeNameSuccess;
        Singleton<Game>.Instance.AllianceChangeSymbolSuccess += AChangeSymbolSuccess;
        Singleton<Game>.Instance.AllianceChangeMember += AllianceChangeMemberSuccess;
        Game.Instance.AllianceChangeLeaderSuccess += ChangeLeaderSuccess;
        Singleton<Game>.Instance.ACommentAddResp += PostCommentUpdate;
        Singleton<Game>.Instance.AllianceApplianceCountUpdate += PromptCount;
        Singleton<Game>.Instance.AllianceWarCountUpdate += AllianceWarTishiCount;
        Singleton<Game>.Instance.AllianceNoticeNewGift += AllianceGiftTexState;
        Singleton<Game>.Instance.AllianceHelpTimeDeleteInfo += TimeHelpCount;
        Singleton<Game>.Instance.S2CGetHelpsLaterEvent += TimeHelpCount;
        Singleton<Game>.Instance.AllianceTowerResHelpEvent += CVPCountUpdate;
        Singleton<Game>.Instance.S2CGetTowerResLaterEvent += CVPCountUpdate2;
        Singleton<Game>.Instance.AllianceTowerResOptUpdateEvent += CVPCountUpdate2;
        Singleton<Game>.Instance.AllianceHelpTimeNew += HandleAllianceHelpTimeNew;
        Singleton<Game>.Instance.AllianceApplyCountRespEvent += PromptCount;

        Singleton<Game>.Instance.S2CGetMemebersLaterEvent += s2cClickMebmers; 
    }

    /// <summary>
    /// Flags the alliance screen as open in AlliancesMgr and redraws every section from current
    /// manager state each time the panel is shown.
    /// </summary>
    void OnEnable()
    {
        Game.AlliancesMgr.AllianceOpenState = true;
        bg_height = EventMsgBgOldHeight;
        InitAllianceMainUI();
        PromptCount();
        AllianceWarTishiCount();
        AllianceGiftTexState();
        TimeHelpCount();
        CVPCountUpdate2();
    }

    /// <summary>
    /// If the event area was left expanded, running the toggle collapses it and clears
    /// IsOpenEventPanel, so the next enable starts collapsed.
    /// </summary>
    void OnDisable()
    {
        if (Game.AlliancesMgr.IsOpenEventPanel)
        { 
            OnClickAllianceEvent();
        }
    }

    /// <summary>
    /// Removes exactly the handlers added in Awake, then clears the open flag. CheckEventPanelClose
    /// resets IsOpenEventPanel and plays the tween group backwards if the area was still expanded.
    /// </summary>
    void OnDestroy()
	{
        Singleton<Game>.Instance.AllianceChangeNameSuccess -= ChangeNameSuccess;
        Singleton<Game>.Instance.AllianceChangeSymbolSuccess -= AChangeSymbolSuccess;
        Singleton<Game>.Instance.AllianceChangeMember -= AllianceChangeMemberSuccess;
        Game.Instance.AllianceChangeLeaderSuccess -= ChangeLeaderSuccess;
        Singleton<Game>.Instance.ACommentAddResp -= PostCommentUpdate;
        Singleton<Game>.Instance.AllianceApplianceCountUpdate -= PromptCount;
        Singleton<Game>.Instance.AllianceWarCountUpdate -= AllianceWarTishiCount;
        Singleton<Game>.Instance.AllianceNoticeNewGift -= AllianceGiftTexState;
        Singleton<Game>.Instance.AllianceHelpTimeDeleteInfo -= TimeHelpCount;
        Singleton<Game>.Instance.S2CGetHelpsLaterEvent -= TimeHelpCount;
        Singleton<Game>.Instance.AllianceTowerResHelpEvent -= CVPCountUpdate;
        Singleton<Game>.Instance.AllianceTowerResOptUpdateEvent -= CVPCountUpdate2;
        Singleton<Game>.Instance.S2CGetTowerResLaterEvent -= CVPCountUpdate2;
        Singleton<Game>.Instance.AllianceHelpTimeNew -= HandleAllianceHelpTimeNew;
        Singleton<Game>.Instance.AllianceApplyCountRespEvent -= PromptCount;
        Singleton<Game>.Instance.S2CGetMemebersLaterEvent -= s2cClickMebmers;

        Game.AlliancesMgr.AllianceOpenState = false;
        CheckEventPanelClose();
    }

    /// <summary>
    /// The help info argument is ignored; the count is recomputed from the full help list.
    /// </summary>
    void HandleAllianceHelpTimeNew(PBAllianceHelpInfo helpInfo)
    {
        TimeHelpCount();
    }

	// Use this for initialization
	void Start ()
	{
        
	}

    /// <summary>
    /// Counts gifts with state 0 whose expire_time is later than the server time divided by 1000.
    /// The badge appears only for a positive count, capped at 99+, so 3 such gifts show "3" and 120
    /// show "99+".
    /// </summary>
    void AllianceGiftTexState()
    {
        GiftTishiSpr.SetActive(false);
        int count = 0;
        foreach (PBAllianceGift item in Game.AlliancesMgr.AllianceInfo.gifts)
        {
            if (item.state == 0 && item.expire_time > Game.GetServerTimeSeconds() / 1000)
            {
                count++;
            }   
        }
        if (count > 0)
        {
            GiftTishiSpr.SetActive(true);
            if (count > 99)
            {
                GiftTishiLab.text = "99+";
            }
            else
            {
                GiftTishiLab.text = count.ToString();
            }
        }
    }

    /// <summary>
    /// The badge shows the sum of the key and value of AllianceWarCount. For example, key 2 and
    /// value 1 show 3, while a sum of 0 or less leaves it hidden; this badge has no 99+ cap.
    /// </summary>
    void AllianceWarTishiCount()
    {
        WarCountSpr.SetActive(false);
        int allCount = 0; // all in/out count
        allCount += Game.AlliancesMgr.AllianceWarCount.key;
        allCount += Game.AlliancesMgr.AllianceWarCount.value;
        if (allCount > 0)
        {
            WarCountSpr.SetActive(true);
            WarCountLab.text = allCount.ToString();
        }
    }

    /// <summary>
    /// Hides both badges first so a count that dropped to 0 clears the old value, then recomputes
    /// the applicant button state from the local player's rank and the applicant badge from
    /// apply_list_count (capped at 99+).
    /// </summary>
    void PromptCount()
    {
        CommTishiSpr.SetActive(false);
        ApplicantTishiLab.gameObject.SetActive(false);
        MyLimit = -1;
        foreach (PBAllianceMember item in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (item.role_id == Game.Instance.ClientRoleInfo.role_id)
            {
                // First argument 2 is passed as given; a result of 0 or less disables the
                // applicant button below.
                MyLimit = ExlField_AllianceLimit.GetAllianceLimitRank(2, item.rank);
                break;
            }
        }
        if (MyLimit > 0)
        {
            ApplicantBtn.isEnabled = true;
        }
        else
        {
            ApplicantBtn.isEnabled = false;
        }
        if (Game.AlliancesMgr.AllianceInfo.apply_list_count > 0)
        {
            ApplicantTishiLab.gameObject.SetActive(true);
            if (Game.AlliancesMgr.AllianceInfo.apply_list_count > 99)
            {
                ApplicantTishiLab.text = "99+";
            }
            else
            {
                ApplicantTishiLab.text = Game.AlliancesMgr.AllianceInfo.apply_list_count.ToString();
            }
        }
    }
    /// <summary>
    /// Counts help entries posted by other players whose end_time is later than the server time
    /// divided by 1000, skipping the local player's own entries. The label is hidden in the else
    /// branch because it is not reset at the start.
    /// </summary>
    void TimeHelpCount()
    {
        int count = 0;
        foreach (PBAllianceHelpInfo item in Game.AlliancesMgr.AllianceInfo.helps)
        {
            if (item.role_id != Game.Instance.ClientRoleInfo.role_id && item.end_time > Game.GetServerTimeSeconds() / 1000)
            {
                count++;
            }
        }
        if (count > 0)
        {
            TimeHelpCountLabel.gameObject.SetActive(true);
            if (count > 99)
            {
                TimeHelpCountLabel.text = "99+";
            }
            else
            {
                TimeHelpCountLabel.text = count.ToString();
            }
        }
        else
        {
            TimeHelpCountLabel.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The list argument is ignored; the count comes from AlliancesMgr.AllianceResOptInfoList.
    /// </summary>
    void CVPCountUpdate(List<PBIntLongKeyValue> helps)
    {
        CVPCountUpdate2();
    }
    /// <summary>
    /// An entry counts only when all five conditions hold: it was posted by someone else, it has
    /// not ended, it has fewer helpers than MaxResHelpCount, the local player has not helped yet,
    /// and its state is 0. With MaxResHelpCount 5, an entry with 5 helpers is skipped.
    /// </summary>
    void CVPCountUpdate2()
    {
        int count = 0;
        for (int i = 0; i < Game.AlliancesMgr.AllianceResOptInfoList.Count; i++)
        {
            if (Game.AlliancesMgr.AllianceResOptInfoList[i].roleId !=
                Game.Instance.ClientRoleInfo.role_id
                && Game.AlliancesMgr.AllianceResOptInfoList[i].endTime > Game.GetServerTimeSeconds() / 1000
                && Game.AlliancesMgr.AllianceResOptInfoList[i].helpedRoles.Count < Game.AlliancesMgr.MaxResHelpCount
                && !Game.AlliancesMgr.AllianceResOptInfoList[i].helpedRoles.Contains(Game.Instance.ClientRoleInfo.role_id)
                && Game.AlliancesMgr.AllianceResOptInfoList[i].state == 0)
            {
                count++;
            }
        }
        if (count > 0)
        {
            CVPCountLabel.gameObject.SetActive(true);
            if (count > 99)
            {
                CVPCountLabel.text = "99+";
            }
            else
            {
                CVPCountLabel.text = count.ToString();
            }
        }
        else
        {
            CVPCountLabel.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The comment argument is not used; only the applicant state and badge are refreshed.
    /// </summary>
    void PostCommentUpdate(PBAllianceComment comment)
    {
        PromptCount();
    }

	/// <summary>
	/// A leader id of 0 falls back to the role_name stored on the alliance itself; otherwise the
	/// name comes from the matching member, and with no match the label keeps its previous text.
	/// </summary>
	void ChangeLeaderSuccess()
    {
		long leaderId = Game.AlliancesMgr.AllianceInfo.role_id;
		
		if (leaderId == 0) {
			LeaderLab.text = Game.AlliancesMgr.AllianceInfo.role_name;
			return;
		}
		
		foreach (PBAllianceMember item in Game.AlliancesMgr.AllianceInfo.members)
        {
			if (item.role_id == leaderId) {
            	LeaderLab.text = item.role_name;
				break;
			}
        }	
	}
	/// <summary>
	/// Member count is the length of the members list, and power is formatted through
	/// GameCoinUtil.ToQianFenHaoString.
	/// </summary>
	void AllianceChangeMemberSuccess()
	{
		MomberLab.text = Game.AlliancesMgr.AllianceInfo.members.Count.ToString();
		PowerLab.text = GameCoinUtil.ToQianFenHaoString(Game.AlliancesMgr.AllianceInfo.power);
	}
    /// <summary>
    /// Also closes the loading indicator. The label is the tag in parentheses followed by the name,
    /// so tag ABC and name Foo give "(ABC)Foo".
    /// </summary>
    void ChangeNameSuccess()
    {
        LittleLoading.Close();
        AllianceNameLab.text = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + Game.AlliancesMgr.AllianceInfo.name;
    }

    /// <summary>
    /// Both introduction labels get the same text; a null or empty introduction is replaced by a
    /// localized default.
    /// </summary>
    void ChangeAInfoSuccess()
    {
        if (string.IsNullOrEmpty(Game.AlliancesMgr.AllianceInfo.introduction))
        {
            AllianceInfoLabel.text = ExlDataMgr.GetText(5012);
            AllianceSimpleInfoLab.text = ExlDataMgr.GetText(5012);
        }
        else
        {
            AllianceInfoLabel.text = Game.AlliancesMgr.AllianceInfo.introduction;
            AllianceSimpleInfoLab.text = Game.AlliancesMgr.AllianceInfo.introduction;
        }
    }
    /// <summary>
    /// The path is iconStr plus the symbol, so a symbol of 7 loads "Textures/AllianceIcon/7".
    /// </summary>
    void AChangeSymbolSuccess()
    {
        string iconPath = iconStr + Game.AlliancesMgr.AllianceInfo.symbol;
        Icon.mainTexture = GameAssetCache.LoadTexture(iconPath, true, true, true);
    }
    /// <summary>
    /// Full redraw used on enable. It sets the applicant button, then reuses each single-field
    /// update handler, so the first draw and later event updates share one path. Finally it colors
    /// the gift level label by the quality looked up for that level.
    /// </summary>
    void InitAllianceMainUI()
    {
        MyLimit = -1;
        foreach (PBAllianceMember item in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (item.role_id == Game.Instance.ClientRoleInfo.role_id)
            {
                MyLimit = ExlField_AllianceLimit.GetAllianceLimitRank(2, item.rank);
                break;
            }
        }
        if (MyLimit > 0)
        {
            ApplicantBtn.isEnabled = true;
        }
        else
        {
            ApplicantBtn.isEnabled = false;
        }

        AChangeSymbolSuccess();
        ChangeNameSuccess();
        ChangeAInfoSuccess();
        ChangeLeaderSuccess();
        AllianceChangeMemberSuccess();

        int iAllianceGifLv = Game.AlliancesMgr.AllianceInfo.gift_level;
        GiftLevelLab.text = ExlField_AllianceGiftLv.GetGiftGeneral(iAllianceGifLv);
        int quality = ExlField_AllianceGiftLv.GetGiftGeneralQua(iAllianceGifLv);
        GiftLevelLab.color = Game.DockMgr.GetQualityColor(quality);
    }

    #region Debris

    /// <summary>
    /// Toggles the event message area. Opening sets the flag, clears the unread count and its
    /// indicators, requests the comment list, and tweens both backgrounds up over 0.2 s while
    /// rotating the arrow 180 degrees. Closing runs the same tweens in reverse. The flag changes
    /// before the tweens start, so OnTweenHeightFinish sees the new state.
    /// </summary>
    void OnClickAllianceEvent()
    {
        if (EventMsgAnchorBg != null)
        {
            // The expanded target is read at click time so it follows the anchor sprite's current
            // size.
            EventMsgAnchorBgHeight = EventMsgAnchorBg.height;
        }
        
        if (!Game.AlliancesMgr.IsOpenEventPanel)
        {
            Game.AlliancesMgr.IsOpenEventPanel = true;
            Game.AlliancesMgr.EventMsgNoReadCount = 0;
            if (AllianceEvent.Instance != null)
            {
                AllianceEvent.Instance.NoReadNumLabel.gameObject.SetActive(false);
            }
            if (WorldBottomCity.Instance != null)
            {
                WorldBottomCity.Instance.AllianceNoMySendCount();
            }
            
            AllianceEventPanel.InitC2SGetCommrnList(Game.AlliancesMgr.AllianceInfo.id, this);
            // The target passed to Begin is replaced by from and to below; with bg_height 60 and
            // an anchor height of 400, the outer background goes from 60 to 400.
            TweenHeight tw = TweenHeight.Begin(EventMsgBg, 0.2f, 0);
            tw.from = (int)bg_height;
            tw.to = (int)EventMsgAnchorBgHeight;
            // Added with oneShot true, so each tween calls OnTweenHeightFinish once and then drops
            // it.
            EventDelegate.Add(tw.onFinished, OnTweenHeightFinish, true);
            tw.style = UITweener.Style.Once;
            EventMsgBg_bg.enabled = true;
            TweenHeight tw2 = TweenHeight.Begin(EventMsgBg_bg, 0.2f, 0);
            // The inner background is kept 4 below the collapsed height and 6 below the expanded
            // one, so with the heights above it goes from 56 to 394.
            tw2.from = (int)bg_height - 4;
            tw2.to = (int)EventMsgAnchorBgHeight - 6;
            EventDelegate.Add(tw2.onFinished, OnTweenHeightFinish, true);
            tw2.style = UITweener.Style.Once;
            TweenRotation twr = TweenRotation.Begin(UpDownArrow.gameObject, 0.2f, Quaternion.identity);
            twr.from = new Vector3(0f, 0f, 90f);
            twr.to = new Vector3(180f, 0f, 90f);
            uiPlayTween.Play(true);
        }
        else
        {
            // Closing disables the inner background before tweening it back down.
            Game.AlliancesMgr.IsOpenEventPanel = false;
            TweenHeight tw = TweenHeight.Begin(EventMsgBg, 0.2f, 0);
            tw.from = (int)EventMsgAnchorBgHeight;
            tw.to = (int)bg_height;
            tw.style = UITweener.Style.Once;
            EventDelegate.Add(tw.onFinished, OnTweenHeightFinish, true);
            EventMsgBg_bg.enabled = false;
            TweenHeight tw2 = TweenHeight.Begin(EventMsgBg_bg, 0.2f, 0);
            tw2.from = (int)EventMsgAnchorBgHeight - 6;
            tw2.to = (int)bg_height - 4;
            EventDelegate.Add(tw2.onFinished, OnTweenHeightFinish, true);
            tw2.style = UITweener.Style.Once;
            TweenRotation twr = TweenRotation.Begin(UpDownArrow.gameObject, 0.2f, Quaternion.identity);
            twr.from = new Vector3(180f, 0f, 90f);
            twr.to = new Vector3(0f, 0f, 90f);
            uiPlayTween.Play(true);
        }
    }

    /// <summary>
    /// Used on destroy. It clears the flag and plays the tween group backwards without the height
    /// tweens, so AlliancesMgr does not keep reporting an open event area after this screen is
    /// gone.
    /// </summary>
    void CheckEventPanelClose()
    {
        if (Game.AlliancesMgr.IsOpenEventPanel)
        {
            Game.AlliancesMgr.IsOpenEventPanel = false;
            if (uiPlayTween != null)
            {
                uiPlayTween.Play(false);
            }
        }
    }

    /// <summary>
    /// Runs once per finished height tween, so twice per toggle; it shows the full introduction
    /// when expanded and the short one when collapsed.
    /// </summary>
    void OnTweenHeightFinish()
    {
        if (Game.AlliancesMgr.IsOpenEventPanel)
        {
            AllianceSimpleInfoLab.gameObject.SetActive(false);
            AllianceInfoLabel.gameObject.SetActive(true);
        }
        else
        {
            AllianceSimpleInfoLab.gameObject.SetActive(true);
            AllianceInfoLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the war hall only if the ArtiDock building level is at least the minimum parsed from
    /// game config entry 118; otherwise it pushes a message carrying that minimum level.
    /// </summary>
    void ClickAllianceWar()
    {
        int artiLv = Game.CityMgr.BuildLevel(BuildingType.ArtiDock);
        int minlv = int.Parse(ExlField_GameConfig.GetArg1(118));
        if (artiLv >= minlv)
        {
            ComponentBase CBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceWar", 0);
            if (CBase == null)
            {
                return;
	        }
	        HallOfWarUI HallWar = (HallOfWarUI)CBase;
            HallWar.InitAllianceWar(false);
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120001, false, minlv);
        }
    }

    void ClickReinforce()
    {
        ComponentBase CBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceReinforce", 0);
    }

    /// <summary>
    /// A null towerPoint blocks the tower panel and pushes a message instead.
    /// </summary>
    void ClickAllianceTower()
    {
        if (Game.AlliancesMgr.AllianceInfo.towerPoint != null)
        {
            ComponentBase CBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceTowerUI", 0);
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-19319);
        }
    }
    /// <summary>
    /// Only closes the loading indicator.
    /// </summary>
    void s2cClickTowerRes()
    {
        LittleLoading.Close();
    }
    /// <summary>
    /// Opens the information window and hands it the whole AllianceInfo object.
    /// </summary>
    public void ClickPublicProfile()
    {
        ComponentBase CBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceInformation");
		AllianceInformation AllianceInformationUI = (AllianceInformation)CBase;
        AllianceInformationUI.InitAllianceInfo(Game.AlliancesMgr.AllianceInfo);
			 
    }

    void ClickTimeHelp()
    {
        ComponentBase CBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceTimeHelp", 0);
    }
    void s2cClickTimeHelp()
    {
        LittleLoading.Close();
    }
	
	/// <summary>
	/// The mail panel receives the displayed name label text, tag included, together with the
	/// alliance id.
	/// </summary>
	void ClickMailAllBtn()
	{
		ComponentBase CBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Mail/MailPlayerInboxPlayer", 0);
        if (CBase == null)
        {
            return;
        }
        MailPlayerInboxPlayer MPIP = (MailPlayerInboxPlayer)CBase;
        MPIP.InitSendAlliance(AllianceNameLab.text, Game.AlliancesMgr.AllianceInfo.id);
	}

    void OnClickInviteBtn()
    {
        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceManageInvite", 0);
    }
	/// <summary>
	/// Opening the applicant list requires SelfRank 3 or higher; this check is separate from the
	/// MyLimit test that enables the button.
	/// </summary>
	void ClickApplicantBtn()
	{
        if (Game.AlliancesMgr.SelfRank >= 3)
        {
            WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceManageApplicants", 0);
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120002);
        }
	}
	void ClickSummaryState()
	{
		ComponentBase CBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceSummaryStats", 0);
        if (CBase == null)
        {
            return;
	    }
        AllianceSummaryStats AAS = (AllianceSummaryStats)CBase;
        AAS.InitAllianceStatInfo(Game.AlliancesMgr.AllianceInfo.id,Game.AlliancesMgr.AllianceInfo.country_id);
	}
	
	/// <summary>
	/// Asks the new panel to request this alliance's comment list, then calls
	/// Game.LocalOpenAllianceComments.
	/// </summary>
	void ClickComments()
	{
        ComponentBase CBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceLeaveMessage", 0);
        if (CBase == null)
        {
            return;
	    }
        AllianceLeaveMessage ALM = (AllianceLeaveMessage)CBase;
	    ALM.C2SGetCommrnList(Game.AlliancesMgr.AllianceInfo.id);
        Game.LocalOpenAllianceComments();
	}
	/// <summary>
	/// Fills the member panel straight from the cached members list.
	/// </summary>
	void ClickMembers()
	{
        ComponentBase CBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceMember", 0);
        if (CBase == null)
        {
            return;
	    }
        AllianceMember AM = (AllianceMember)CBase;
        AM.InitMemberList(Game.AlliancesMgr.AllianceInfo.members, 0L, string.Empty, true);
	}

    /// <summary>
    /// Closes the loading indicator and redraws member count, power and leader, which all depend on
    /// the members list.
    /// </summary>
    void s2cClickMebmers()
    {
        LittleLoading.Close();
        AllianceChangeMemberSuccess();
        ChangeLeaderSuccess();
    }

    /// <summary>
    /// The component on the AllianceResourceHelp prefab is cast to MarketplaceUI and then set up
    /// for alliance resource help.
    /// </summary>
    void ClickResourceHelp()
    {
        ComponentBase CBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceResourceHelp", 0);
        if (CBase == null)
        {
            return;
        }
        MarketplaceUI MUI = (MarketplaceUI)CBase;
        MUI.InitAllianceResourceHelp();
    }

    void ClickAGiftBtn()
    {
        ComponentBase CBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceGifts", 0);
    }
    void s2cClickGifts()
    {
        LittleLoading.Close();
    }
    void ClickViewRank()
	{
        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceViewRank", 0);
    }
    void ClickAllianceStore()
    {
        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceStore", 0);
    }
	void ClickAllianceManage()
	{
        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceLimit", 0);
	}
    public void ClickRally()
    {
        ComponentBase CBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceWar", 0);
        if (CBase == null)
        {
            return;
        }
        HallOfWarUI HallWar = (HallOfWarUI)CBase;
        HallWar.InitAllianceWar(false);
    }
    /// <summary>
    /// Same as ClickRally, but loads the AllianceWar2 prefab and passes true to InitAllianceWar.
    /// </summary>
    public void clickDefence()
    {
        ComponentBase CBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceWar2", 0);
        if (CBase == null)
        {
            return;
        }
        HallOfWarUI HallWar = (HallOfWarUI)CBase;
        HallWar.InitAllianceWar(true);
    }

    #endregion
}
