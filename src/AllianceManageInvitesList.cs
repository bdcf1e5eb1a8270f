/*
 * One player row in an invite or application list. InitManageInvitesList binds a PBPlayerInfo and
 * a type. The type decides which buttons BtnState shows and which alliance operation ClickOkBtn
 * sends. After a confirm click, the row asks its owning AllianceManageInvite to refresh the sent
 * list.
 */
using System;
using net_pb;
using UnityEngine;

public class AllianceManageInvitesList : MonoBehaviour
{

    // 人物头像
    public UITexture RoleIcon;
    // 人物名称
    public UILabel RoleName;
    // 战力
    public UILabel RolePower;
    // 杀敌数
    public UILabel RoleKills;
    //确认按钮
    public UIButton OkBtn;
    // 确认字体
    public UILabel OkBtnLab;
    // 没有按钮
    public GameObject NoBtn;
    // 没有字体
    public UILabel NoBtnLab;

    //邀请
    public UIButton InviteBtn;

    public UILabel InviteBtnLabel;

    public UILabel RefuseBtnLabel;

    long UserId;

    /// <summary>
    /// Owner panel. It is replaced only when a non-null owner is passed, so a row re-initialised
    /// without one keeps its previous owner.
    /// </summary>
    AllianceManageInvite AllianceManageInvitetemp;

    /// <summary>
    /// Chooses both the BtnState layout and the operation ClickOkBtn sends.
    /// </summary>
    public int InvitesType;

    bool isSentInvite;

    public long RoleId;

    PBPlayerInfo PlayerInfo;
    void Start()
    {

    }
    private void ClickNoBtn()
    {
        // Operation 3 with extend "0" for this row's role.
        GameSendMsg.C2SAllianceOperate(3, RoleId, "0", string.Empty, null, string.Empty, null);
    }
    #region 确认、邀请 按钮操作
    void ClickOkBtn()
    {
        // Type 0 sends operation 2 with "0" and the full player; type 1 sends operation 2 with
        // "1"; type 2 sends operation 3 with "1"; type 3 sends operation 11 with "0","0" and the
        // player. Any other type sends 11 with "0","1". Every branch reads PlayerInfo, so the row
        // must be initialised first.
        if (InvitesType == 0)
        {
            GameSendMsg.C2SAllianceOperate(2, RoleId, "0", string.Empty, PlayerInfo, PlayerInfo.role_name, null);
        }
        else if (InvitesType == 1)
        {
            GameSendMsg.C2SAllianceOperate(2, RoleId, "1", string.Empty, null, PlayerInfo.role_name, null);
        }
        else if (InvitesType == 2)
        {
            GameSendMsg.C2SAllianceOperate(3, RoleId, "1", string.Empty, null, PlayerInfo.role_name, null);
        }
        else if (InvitesType == 3)
        {
            GameSendMsg.C2SAllianceOperate(11, RoleId, "0", "0", PlayerInfo, PlayerInfo.role_name, null);
        }
        else
        {
            GameSendMsg.C2SAllianceOperate(11, RoleId, "0", "1", null, PlayerInfo.role_name, null);
        }

        // 刷新按钮状态
        if (AllianceManageInvitetemp != null)
        {
            AllianceManageInvitetemp.FreshSentInvitesBtn();
        }
    }
    void OnClickInviteBtn()
    {
        GameSendMsg.C2SAllianceOperate(2, RoleId, "0", string.Empty, PlayerInfo, PlayerInfo.role_name, null);
        // The row hides itself at once, and its parent must carry a UITable for the reposition.
        gameObject.SetActive(false);
        transform.parent.GetComponent<UITable>().Reposition();
    }
    #endregion
    /// <summary>
    /// 0: 发送; 1.已发出 2.申请加入
    /// </summary>
    /// <param name="Type"></param>
    void BtnState(int Type)
    {
        // NoBtn is hidden for every type. Type 1 changes nothing else, so its Ok and Invite
        // buttons keep whatever state they already had.
        NoBtn.SetActive(false);
        if (Type == 0)
        {
            NoBtn.SetActive(false);
            OkBtn.gameObject.SetActive(false);
            InviteBtn.gameObject.SetActive(true);
        }
        else if (Type == 1)
        {
            
        }
        else if (Type == 2)
        {
            NoBtn.SetActive(true);
            OkBtn.gameObject.SetActive(true);
            InviteBtn.gameObject.SetActive(false);
            OkBtnLab.text = ExlDataMgr.GetText(1856);
        }
        else if (Type == 3)
        {
            // Type 3 also clears AllianceBlackManage.ShowPlayerBlack.
            AllianceBlackManage.ShowPlayerBlack = false;
            OkBtnLab.text = ExlDataMgr.GetText(28); // 拉黑
        }
        else
        {
            OkBtnLab.text = ExlDataMgr.GetText(27); // 再次申请
        }
    }

    public void InitManageInvitesList(PBPlayerInfo sendList, int Type, AllianceManageInvite temp = null)
    {
        if (temp != null)
        {
            AllianceManageInvitetemp = temp;
        }
        PlayerInfo = new PBPlayerInfo();
        PlayerInfo = sendList;
        InvitesType = Type;
        RoleId = PlayerInfo.role_id;
        UserId = PlayerInfo.user_id;

        isSentInvite = false;
        // Whether this role id is already in SentInvites decides the invite button's label and
        // enabled state.
        foreach (PBPlayerInfo info in Game.AlliancesMgr.SentInvites)
        {
            if (sendList.role_id == info.role_id)
            {
                isSentInvite = true;
                break;
            }
        }

        if (!isSentInvite)
        {
            if (InviteBtnLabel != null)
                InviteBtnLabel.text = ExlDataMgr.GetText(18);

            // For a player not yet invited, the button stays enabled only when alliance_id is 0 or
            // below.
            if (sendList.alliance_id > 0)
                InviteBtn.isEnabled = false;
            else
                InviteBtn.isEnabled = true;
        }
        else
        {   // 如果这个人已经被邀请了 
            InviteBtn.isEnabled = false;
            if (InviteBtnLabel != null)
                InviteBtnLabel.text = ExlDataMgr.GetText(209);  // 已邀请
        }

        BtnState(InvitesType);

        string icon = "Textures/HeadIcons/" + PlayerInfo.avatar;
        RoleIcon.mainTexture = Resources.Load(icon) as Texture;
        // The tag prefix is added only when alliance_id is positive and the tag is non-empty. For
        // example, tag "ABC" with name "Name" gives "(ABC)Name".
        if (PlayerInfo.alliance_id > 0)
        {
            if (PlayerInfo.alliance_tag == string.Empty)
            {
                RoleName.text = PlayerInfo.role_name;
            }
            else
            {
                RoleName.text = "(" + PlayerInfo.alliance_tag + ")" + PlayerInfo.role_name;
            }
        }
        else
        {
            RoleName.text = PlayerInfo.role_name;
        }
        RolePower.text = GameCoinUtil.ToQianFenHaoString(PlayerInfo.power);
        RoleKills.text = GameCoinUtil.ToQianFenHaoString(PlayerInfo.kills);
        if (RefuseBtnLabel != null)
            RefuseBtnLabel.text = ExlDataMgr.GetText(197);
    }

    public void ClickPhoto()
    {
        // Does nothing when the attribute window fails to open.
        ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbute");
        if (cb == null)
            return;

        ((RoleOtherAttrbute)cb).InitOtherAttrbute(RoleId, UserId, true, true);
    }
}
