/*
 * Shows one alliance as a list row and sends the request that fits the row's list type. A parent
 * list calls InitAllianceRecommend with a PBAlliance and a type. That call fills the labels and
 * icon, stores Id and CityId, and lets BtnState choose the join button text. The click handlers
 * later send Id to the server. While the row is enabled it listens to Game's OtherAllianceInfo,
 * and a reply carrying this Id opens the AllianceInformation window.
 */
using UnityEngine;
using net_pb;

public class AllianceJoinList : MonoBehaviour
{
    [HideInInspector]
    public long Id;
    [HideInInspector]
    public int CityId;
    public UILabel ViewBtnLabel;
    public GameObject ListBg;
    public UITexture Icon;
    public UILabel Name;
	public UILabel Leader;
	public UILabel RoleNum;
	public UILabel Power;
	public UILabel GiftLevel;
    public UILabel DenyInviteBtnLabel;
    
    public UILabel KillsNum;//联盟战功
    public UIButton JoinBtn;
	public UILabel JoinBtnLab;
	public UIButton DenyBtn;
	public UILabel DenyBtnLab;

	[HideInInspector]
	public int AllianListType = 0;
    private int allianceMemberCount;

    private string _allianceName = string.Empty;

    public string AllianceName
    {
        get { return _allianceName; }
    }
    void OnEnable()
    {
        // Every enabled row subscribes, so every row receives each OtherAllianceInfo reply. The Id
        // check in the handler leaves only the matching row acting on it.
        Singleton<Game>.Instance.OtherAllianceInfo += OtherAllianceInfo;
    }

    void OnDisable()
    {
		Singleton<Game>.Instance.OtherAllianceInfo -= OtherAllianceInfo;
    }
   
    public void InitAllianceRecommend(PBAlliance allianList, int Type, int index=0)
	{
        // Stripes the rows by index: even values such as 0, 2 and 4 show ListBg, and odd values
        // hide it.
        if (index % 2 == 0)
        {
            if (ListBg != null)
            {
                ListBg.SetActive(true);
            }
        }
        else
        {
            if (ListBg != null)
            {
                ListBg.SetActive(false);
            }
        }
		AllianListType = Type;
        // Must be set before BtnState runs, because BtnState compares it with the member cap.
        allianceMemberCount = allianList.members_num;
        BtnState(AllianListType, allianList.recruit_state);
        Id = allianList.id;
        CityId = allianList.country_id;
        // Puts the tag in brackets before the name, so tag ABC and name Wolves give "(ABC)Wolves".
        // AllianceName returns this same string.
        _allianceName = "(" + allianList.tag + ")" + allianList.name;
        Name.text = _allianceName;
        // The label text carries NGUI colour tags, with one colour for the caption text and
        // another for the leader's role_name.
        Leader.text = "[5e838d]" + ExlDataMgr.GetText(26) + " [cee9ff]" + allianList.role_name;
        RoleNum.text = allianList.members_num.ToString();
        Power.text = GameCoinUtil.ToQianFenHaoString(allianList.power);
        // gift_level is looked up twice in the gift table: once for the label text, and once for a
        // quality value that picks the label colour.
        int fateID = allianList.gift_level;
        GiftLevel.text = ExlField_AllianceGiftLv.GetGiftGeneral(fateID);
        int quality = ExlField_AllianceGiftLv.GetGiftGeneralQua(fateID);
        GiftLevel.color = Game.DockMgr.GetQualityColor(quality);
        KillsNum.text = GameCoinUtil.ToQianFenHaoString(allianList.kills);
		string path = "Textures/AllianceIcon/" + allianList.symbol;
		Icon.mainTexture = GameAssetCache.LoadTexture(path, true, true, true);
        //加本地化
        if (ViewBtnLabel != null)
        {
            ViewBtnLabel.text = ExlDataMgr.GetText(187);
        }

        if (DenyInviteBtnLabel != null)
        {
            DenyInviteBtnLabel.text = ExlDataMgr.GetText(197);
        }
    }

    private void BtnState(int Type, int RecruitState=1)
    {
        // Hidden first so that a reused row which last showed type 2 does not keep its deny
        // button.
        DenyBtn.gameObject.SetActive(false);
        if (Type == 0)
        {
            if (RecruitState == 0)
            {
                JoinBtnLab.text = ExlDataMgr.GetText(30);
            }
            else
            {
                // The member cap is config entry 9 read as text, and int.Parse throws if it is not
                // an integer. With a cap of 50, 49 members give text 1833 and an enabled button,
                // while 50 members give text 30.
                int maxNum = int.Parse(ExlField_GameConfig.GetArg1(9));
                if (allianceMemberCount < maxNum)
                {
                    JoinBtnLab.text = ExlDataMgr.GetText(1833);
                    if (JoinBtn != null)
                    {
                        JoinBtn.isEnabled = true;
                    }
                }
                else
                {
                    JoinBtnLab.text = ExlDataMgr.GetText(30); ;
                }
                
            }
        }
        else if (Type == 1)
        {
            JoinBtnLab.text = ExlDataMgr.GetText(29);
        }
        else if (Type == 2)
        {
            DenyBtn.gameObject.SetActive(true);
            JoinBtnLab.text = ExlDataMgr.GetText(1856);
        }
        else if (Type == 3)
        {
            JoinBtnLab.text = ExlDataMgr.GetText(28);
        }
        else
        {
            JoinBtnLab.text = ExlDataMgr.GetText(27);
        }
    }

	private void OtherAllianceInfo(PBAlliance otherAInfo)
	{
		// Closes the loading overlay opened by ClickViewBtn on every reply, including replies
		// meant for another row.
		LittleLoading.Close();
        if (otherAInfo.id == Id)
        {
            ComponentBase component = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceInformation");
            (component as AllianceInformation).InitAllianceInfo(otherAInfo, 1);
        }
	}

    private void ClickViewBtn()
    {
        LittleLoading.Open();
        GameSendMsg.AllianceGetMyApplyList();
        // The apply-list request goes out before the info request for this row's Id and CityId.
        GameSendMsg.AllianceShowOtherInfo(Id, CityId);
        
    }

    private void ClickDenyBtn()
    {
        LittleLoading.Open();
        GameSendMsg.AllianceNoPlayerOpt(2, Id);
    }

    private void ClickJoinBtn()
    {
        // Type 0 sends a join request. Types 1 and 2 go through AllianceNoPlayerOpt, with opt 1,
        // or with opt 2 plus "1". Type 3 and any other value accept through T_ACCEPT_INVITE and
        // differ only in the fourth argument, "0" or "1".
        if (AllianListType == 0)
        {
            GameSendMsg.C2SAllianceJoin(Id);
        }
        else if (AllianListType == 1)
        {
            GameSendMsg.AllianceNoPlayerOpt(1, Id);
        }
        else if (AllianListType == 2)
        {
            GameSendMsg.AllianceNoPlayerOpt(2, Id, "1");
        }
        else if (AllianListType == 3)
        {
            GameSendMsg.C2SAllianceOperate((int)AllianceOptCode.T_ACCEPT_INVITE, Id,"1","0",null,Name.text);
        }
        else
        {
            GameSendMsg.C2SAllianceOperate((int)AllianceOptCode.T_ACCEPT_INVITE, Id, "1", "1", null, Name.text);
        }
        // The loading overlay opens after whichever request was sent.
        LittleLoading.Open();
    }
}
