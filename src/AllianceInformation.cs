/*
 * Shows one alliance's details: name, tag, icon, introduction, power, member count, leader and
 * gift level. InitAllianceInfo must be called to fill the panel. Its Type argument decides whether
 * the member, leader and stats actions use local alliance data (0) or go through other windows and
 * server requests (1). Join, apply and member-list replies arrive through events, which are
 * attached only while the panel is enabled. The join or apply reply closes the loading indicator
 * that ClickJoinBtn opens.
 */
using UnityEngine;
using net_pb;

/// <summary> 
/// 军团—军团详细情况 
/// </summary> 
public class AllianceInformation : ComponentBase {
    public UILabel DescriptionLab;          //军团描述标签
    public UILabel AllianceNameLab;         //军团名称
    public UILabel PowerLab;                //战力
    public UILabel LeaderLab;               //领袖名称
    public UILabel MomberLab;               //军团成员数量
    public UILabel GiftLevelLab;            //礼物等级名称

    public UIButton JoinBtn;                //加入按钮，申请按钮，为自己军团的时候禁用
    public UILabel JoinBtnLab;

    public GameObject AllianceTrueObj;      //自己的军团
    public GameObject AllianceFlaseObj;     //其他军团

    public UITexture Icon;                  //军团头像

    public UIScrollView ScrollView;
    string iconStr = "Textures/AllianceIcon/";

    private PBAlliance AInfo;               //军团信息
    /// <summary>
    /// 0 makes actions use Game.AlliancesMgr data; 1 makes them request or open the "Other"
    /// windows; other values make ClickStats do nothing.
    /// </summary>
    private int MyOROtherType;              //来源类型
    private int CityId;
    private long Id;
    private int AddORApply;
    private AllianceMember MemberInfo;      //请求的成员信息
    private ComponentBase MemberObj;

    void Awake() {
    }

    void OnEnable() {
        Singleton<Game>.Instance.OtherAllianceMemberInfo += S2CAllianceOtherMemberList;
        Singleton<Game>.Instance.AllianceApplySuccess += AllianceApplySuccess;
        Singleton<Game>.Instance.AllianceJoinOrCreate += AllianceJoinOrCreatSucc;
    }

    void OnDisable() {
        Singleton<Game>.Instance.OtherAllianceMemberInfo -= S2CAllianceOtherMemberList;
        Singleton<Game>.Instance.AllianceApplySuccess -= AllianceApplySuccess;
        Singleton<Game>.Instance.AllianceJoinOrCreate -= AllianceJoinOrCreatSucc;
    }


    /// <summary>
    /// 申请和加入按钮的状态和显示
    /// </summary>
    /// <param name="RecruitState"></param>
    void BtnState(int RecruitState) {
        if (RecruitState == 0) {//如果0为是加入军团
            JoinBtnLab.text = ExlDataMgr.GetText(30);
        }
        else {//为申请军团
            JoinBtnLab.text = ExlDataMgr.GetText(1833);
            JoinBtn.isEnabled = true;
        }
    }

    /// <summary>
    /// 军团信息初始化
    /// </summary>
    public void InitAllianceInfo(PBAlliance allianceInfo, int Type = 0) {
        MyOROtherType = Type;                   //0代表的自己的军团，1代表其他军团,
        CityId = allianceInfo.country_id;
        AInfo = allianceInfo;
        Id = allianceInfo.id;                   //请求军团id
        AddORApply = allianceInfo.recruit_state;//研究申请加入状态
        // The join button is disabled when this alliance's id is already in
        // AllianceJoinUI.AllicesApplyLists.
        foreach (PBAlliance pb in AllianceJoinUI.AllicesApplyLists) {
            if (pb.id == Id) JoinBtn.isEnabled = false;
        }

        // A local alliance id above 0 shows AllianceFlaseObj; otherwise AllianceTrueObj is shown
        // and the join button label is set from recruit_state.
        if (Game.AlliancesMgr.AllianceInfo.id > 0) {
            AllianceFlaseObj.SetActive(true);
            AllianceTrueObj.SetActive(false);
        }
        else {
            AllianceFlaseObj.SetActive(false);
            AllianceTrueObj.SetActive(true);
            BtnState(allianceInfo.recruit_state);
        }

        // An empty introduction is replaced by a default text, so the label is never blank.
        if (allianceInfo.introduction == string.Empty) {
            DescriptionLab.text = ExlDataMgr.GetText(131);
        }
        else {
            DescriptionLab.text = allianceInfo.introduction;
        }

        string img = iconStr + allianceInfo.symbol;
        // The icon is loaded from Resources under iconStr plus the symbol, e.g. symbol 3 gives
        // "Textures/AllianceIcon/3".
        Icon.mainTexture = Resources.Load(img) as Texture;
        AllianceNameLab.text = "(" + allianceInfo.tag + ")" + allianceInfo.name;
        // Runs after AInfo and MyOROtherType are set, because ChangeLeaderSuccess reads both.
        ChangeLeaderSuccess();
        MomberLab.text = allianceInfo.members_num.ToString();
        PowerLab.text = GameCoinUtil.ToQianFenHaoString(allianceInfo.power);

        int generalLevel = allianceInfo.gift_level;
        GiftLevelLab.text = ExlField_AllianceGiftLv.GetGiftGeneral(generalLevel);

        int quaName = ExlField_AllianceGiftLv.GetGiftGeneralQua(generalLevel);
        GiftLevelLab.color = Game.DockMgr.GetQualityColor(quaName);
    }

    /// <summary>
    /// 改变领袖名称
    /// </summary>
    void ChangeLeaderSuccess() {
        if (MyOROtherType == 0) {
            // With Type 0, the leader comes from local data: a role_id of 0 uses role_name
            // directly; otherwise the matching member's name is used, and with no match the label
            // keeps its old text.
            long arid = Game.AlliancesMgr.AllianceInfo.role_id;
            if (arid == 0) {
                LeaderLab.text = Game.AlliancesMgr.AllianceInfo.role_name;
                return;
            }

            foreach (PBAllianceMember pbm in Game.AlliancesMgr.AllianceInfo.members) {
                if (arid == pbm.role_id) {
                    LeaderLab.text = pbm.role_name;
                    break;
                }
            }
        }
        else {
            LeaderLab.text = AInfo.role_name;
        }
    }

    /// <summary>
    /// 军团申请成功之后
    /// </summary>
    /// <param name="allianceId"></param>
    void AllianceApplySuccess(long allianceId) {
        LittleLoading.Close();
        // The button is disabled regardless of which alliance id the reply carries.
        JoinBtn.isEnabled = false;
    }

    /// <summary>
    /// 加入军团成功
    /// </summary>
    void AllianceJoinOrCreatSucc() {
        LittleLoading.Close();
        // After joining, every window is closed and the alliance main UI opens in its place.
        WorldUIMain.Instance.CloseAllWindows();
        WorldUIMain.Instance.OpenMainFuncUIPanelBase("Prefabs/Alliance/AllianceMainUI");
    }

    /// <summary>
    /// 点击加入或者申请按钮
    /// </summary>
    void ClickJoinBtn() {
        LittleLoading.Open();
        GameSendMsg.C2SAllianceJoin(Id);
    }

    /// <summary>
    /// 点击查看留言
    /// </summary>
    void ClickComment() {
        ComponentBase UIBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceLeaveMessage");
        // The window can come back null; the cast and the comment request run only when it opened.
        if (UIBase == null) {
            return;
        }
        ((AllianceLeaveMessage) UIBase).C2SGetCommrnList(AInfo.id);
    }

    /// <summary>
    /// 请求其他军团成员信息
    /// </summary>
    /// <param name="ays"></param>
    void S2CAllianceOtherMemberList(S2CAllianceMemberList ays) {
        LittleLoading.Close();
        // Reply to the request sent from ClickMember when Type is not 0; the member window opens
        // only once the data has arrived.
        MemberObj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceMemberOther");
        MemberInfo = (AllianceMember)MemberObj;
        MemberInfo.InitMemberList(ays.allianceMemberList, ays.alliance_role_id, ays.alliance_role_name, false);
    }



    /// <summary>
    /// 点击成员
    /// </summary>
    void ClickMember() {
        if (MyOROtherType == 0) {
            WorldUIMain.Instance.CloseWindowsBase();
            MemberObj = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceMember");
            MemberInfo = (AllianceMember)MemberObj;
            // Own alliance: the list opens at once from local members, with 0 and an empty name as
            // the leader arguments.
            MemberInfo.InitMemberList(Game.AlliancesMgr.AllianceInfo.members, 0, string.Empty);
        }
        else {
            //从网络上请求    AInfo.id
            LittleLoading.Open();                                  // 加入loading
            // Another alliance: members are requested from the server, and
            // S2CAllianceOtherMemberList opens the window when the reply arrives.
            GameSendMsg.AllianceOtherMemberInfo(AInfo.id, CityId);
        }
    }

    /// <summary>
    /// 点击统计
    /// </summary>
    void ClickStats() {
        if (MyOROtherType == 0) {
            WorldUIMain.Instance.CloseWindowsBase();
            ComponentBase UIBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceSummaryStats");
            if (UIBase == null) {
                return;
            }
            ((AllianceSummaryStats) UIBase).InitAllianceStatInfo(AInfo.id, CityId, 0);
        }
        else if (MyOROtherType == 1) {
            // The stats window differs by Type, and so does the last argument passed (0 or 1).
            ComponentBase UIOtherBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceSummaryStatsOther");
            ((AllianceSummaryStats)UIOtherBase).InitAllianceStatInfo(AInfo.id, CityId, 1);
        }
    }

    void ClickLerder() {
        // Opens a player mail addressed to LeaderLab.text, so it relies on ChangeLeaderSuccess
        // having set the leader name.
        ComponentBase _baseUI = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Mail/MailSend");
        if (_baseUI == null) {
            return;
        }
        ((MailSend)_baseUI).InitMailSend(MailSendType.MailPlayerSend, LeaderLab.text);
    }
    /// <summary>
    /// 点击关闭
    /// </summary>
    public void OnClickClose() {
        WorldUIMain.Instance.CloseWindowsBase();
    }
}
