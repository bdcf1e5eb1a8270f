/// <summary>
/// Popup of actions for the sender of a chat message. Init stores the message and shows its name.
/// Details arrive separately through the Game.Instance.chaterInfo event, which OnEnable subscribes
/// and OnDisable removes, and GetChatInfo fills the labels only for a reply whose role_id matches.
/// The reply is kept in chatrole, and the friend, invite and mail handlers return early until it
/// arrives, while the view handler uses the stored message. The add, invite, mail and view handlers
/// close UI window 0 when they finish.
/// </summary>
public class ChatingManage : ComponentBase
{
    public UIButton Invite;
    public UIButton AddFriend;
    public UIButton Sendmail;
    public UIButton Block;
    public UIButton view;
    public UIButton CopyBtn;
    public UILabel InviteLable;
    public UILabel Title;
    public UILabel RoleName;
    public UILabel RolePower;
    public UILabel RoleKills;
    public UILabel RoleAlliance;
    public UITexture texture;
    private long RoleID;
    private net_pb.PBChatMessage role;
    private net_pb.S2CChaterInfo chatrole;
    /// <summary>
    /// Reused for each invite; ClickInvite overwrites its fields from chatrole before sending.
    /// </summary>
    net_pb.PBPlayerInfo PlayerInfo = new net_pb.PBPlayerInfo();
    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled popup stops handling chaterInfo
        // events.
        Game.Instance.chaterInfo += GetChatInfo;
    }
	 void Start ()
    {
	}
	 void Update ()
    {
	}
    private void OnDisable()
    {
        Game.Instance.chaterInfo -= GetChatInfo;
    }
    public void Init(net_pb.PBChatMessage info)
    {
        InviteLable.text = ExlDataMgr.GetText(1824);
        RoleID = info.role_id;
        role = info;
        if (info.aliance_tag == string.Empty)
        {
            Title.text = info.role_name;
        }
        else
        {
            Title.text = "(" + info.aliance_tag + ")" + info.role_name;
        }
    }
    public void InitCopy(bool temp)
    {
        // When disabled, the copy button's label turns gray; enabling it again does not restore
        // the label color here.
        CopyBtn.isEnabled = temp;
        if (!temp)
        {
            CopyBtn.gameObject.GetComponentInChildren<UILabel>().color = UnityEngine.Color.gray;
        }
    }
    private void GetChatInfo(net_pb.S2CChaterInfo info)
    {
        // Replies for any other role are ignored.
        if (RoleID == info.role_id)
        {
            chatrole = info;
            InviteLable.text = ExlDataMgr.GetText(1824);
            if (info.alliance_tag != string.Empty)
            {
                RoleName.text = "("+info.alliance_tag+")"+info.name;
            }
            else
            {
                RoleName.text = info.name;
            }
            // The rank icon is shown only for ranks 1 to 5; otherwise the texture object is
            // hidden.
            if (info.alliance_rank >0 && info.alliance_rank <= 5)
            {
                AllianceUI.SelectRankIcon(texture, info.alliance_rank);
            }
            else
            {
                texture.gameObject.SetActive(false);
            }
            RolePower.text = GameCoinUtil.ToQianFenHaoString(info.power);
            RoleKills.text = GameCoinUtil.ToQianFenHaoString(info.kill);
            if (info.alliance_name == string.Empty)
            {
                RoleAlliance.text = ExlDataMgr.GetText(1866);
            }
            else
            {
                RoleAlliance.text = "(" + info.alliance_tag + ")" + info.alliance_name;
            }
         
            // Viewing oneself disables and grays all five action buttons; nothing in this class
            // enables them again.
            if (RoleID == Game.Instance.ClientRoleInfo.role_id)
            {
                Invite.isEnabled = false;
                Invite.gameObject.GetComponentInChildren<UILabel>().color = UnityEngine.Color.gray;
                AddFriend.isEnabled = false;
                AddFriend.gameObject.GetComponentInChildren<UILabel>().color = UnityEngine.Color.gray;
                Sendmail.isEnabled = false;
                Sendmail.gameObject.GetComponentInChildren<UILabel>().color = UnityEngine.Color.gray;
                Block.isEnabled = false;
                Block.gameObject.GetComponentInChildren<UILabel>().color = UnityEngine.Color.gray;
                view.isEnabled = false;
                view.gameObject.GetComponentInChildren<UILabel>().color = UnityEngine.Color.gray;
            }
            else
            {
                // Invite rule: a player in an alliance can invite a sender without one; a player
                // without an alliance gets label 1867 for a sender who has one; any other pairing
                // disables the button.
                if (Game.AlliancesMgr.AllianceInfo.id != 0)
                {
                    if (info.alliance_id == 0)
                    {
                        InviteLable.text = ExlDataMgr.GetText(1824);
                    }
                    else
                    {
                        Invite.isEnabled = false;
                        Invite.gameObject.GetComponentInChildren<UILabel>().color = UnityEngine.Color.gray;
                    }
                }
                else
                {
                    if (info.alliance_id != 0)
                    {
                        InviteLable.text = ExlDataMgr.GetText(1867);
                    }
                    else
                    {
                        Invite.isEnabled = false;
                        Invite.gameObject.GetComponentInChildren<UILabel>().color = UnityEngine.Color.gray;    
                    }
                }
            }

        }
    
    }
    void ClickAddContact()
    {
        if (chatrole == null)
        {
            return;
        }
        // The avatar comes from the chat message, the other fields from the chatrole reply.
        GameSendMsg.C2SFriendInvite(RoleID, chatrole.user_id,chatrole.name,chatrole.alliance_tag,role.avatar);
        WorldUIMain.Instance.CloseUIWindow(0);
    }
  
    void ClickBlock() 
    {
        WorldUIMain.Instance.CloseUIWindow(0);
        // The popup is closed before the block window opens in slot 0.
        ComponentBase component = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Chat/ChatBlockUser", 0);
        if (component == null)
        {
            return;
        }
        var tempcomponent = component.GetComponent<ChatBlockUser>();
    }
    void ClickCopy() 
    {
       
    }
    void ClickInvite() 
    {
        if (chatrole == null)
        {
            return;
        }
        // Repeats the rules from GetChatInfo: an alliance member sends operation 2 for a sender
        // without an alliance, and a player without one sends a join request for the sender's
        // alliance; any other case only closes the window.
        if (Game.AlliancesMgr.AllianceInfo.id != 0)
        {
            if (chatrole.alliance_id == 0)
            {
                PlayerInfo.user_id = chatrole.user_id;
                PlayerInfo.role_id = chatrole.role_id;
                PlayerInfo.role_name = chatrole.name;
                PlayerInfo.avatar = role.avatar;
                PlayerInfo.power = chatrole.power;
                PlayerInfo.alliance_id = chatrole.alliance_id;
                PlayerInfo.alliance_name = chatrole.alliance_name;
                PlayerInfo.alliance_tag = chatrole.alliance_tag;
                PlayerInfo.kills = chatrole.kill;

                GameSendMsg.C2SAllianceOperate(2,chatrole.role_id, "0",string.Empty,PlayerInfo, PlayerInfo.role_name);
            }
        }
        else
        {
            if (chatrole.alliance_id != 0)
            {
                GameSendMsg.C2SAllianceJoin(chatrole.alliance_id);
            }
        }
       
        WorldUIMain.Instance.CloseUIWindow(0);
    }
    void ClickSendMail() 
    {
        if (chatrole == null)
        {
            return;
        }
        ComponentBase component = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Mail/MailSend");
        if (component == null)
        {
            return;
        }
        MailSend mail = (MailSend)component;
        // Opens the mail composer addressed to the sender's name.
        mail.InitMailSend(MailSendType.MailPlayerSend, chatrole.name,string.Empty);
        WorldUIMain.Instance.CloseUIWindow(0);
    }
    void ClickViewPlayer() 
    {
        // Works without a chatrole reply, using the ids from the message stored by Init.
        ComponentBase component = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbute", 0);
        if (component == null)
        {
            return;
        }
        var roleinfo = component.GetComponent<RoleOtherAttrbute>();
        roleinfo.InitOtherAttrbute(role.role_id,role.userId,true);
        WorldUIMain.Instance.CloseUIWindow(0);
    }
    public void ClickClose()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
    }
}
