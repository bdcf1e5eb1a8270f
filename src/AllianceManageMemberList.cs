/*
 * One row of the member-management window. Each Init method sets the action type and button text,
 * and asks ExlField_AllianceLimit for a value from the matching operation and the local rank.
 * MemberInfo then fills name, icon and rank icon and may disable the button. Clicking sends the
 * matching alliance operation: 6 for removal after confirmation, 4 to promote, 5 to demote and 7
 * to transfer leadership.
 */
using System;
using net_pb;
using UnityEngine;

public class AllianceManageMemberList : MonoBehaviour
{
    /// <summary>
    /// RoleClick value set by the Init methods. It picks the operation in ClickChangeBtn and the
    /// rank rule in MemberInfo.
    /// </summary>
    public int Type;

    public long RoleId;

    // 名字
    public UILabel Name;
    // 头像
    public UITexture RoleIcon;
    //官职icon
    public UITexture RoleRank;
    // 变更官职
    public UILabel BtnLab;
    // 变更官职
    public UIImageButton ChangeBtn;

    void Start()
    {

    }

    #region 变更官职
    void ClickChangeBtn()
    {
        // The loading indicator opens before every branch except the refused leadership transfer,
        // including the confirmation path.
        if (!(Type == (int)RoleClick.ChangeLeader && Singleton<Game>.Instance.ClientRoleInfo.title == 1))
        {
            LittleLoading.Open();
        }
        if (Type == (int)RoleClick.DeleteRow)
        {
            string Str = string.Format(ExlDataMgr.GetText(31), Name.text);
            MessageCase DeleteRowInfo = new MessageCase();
            // Operation 6 is sent only from the confirm callback.
            DeleteRowInfo.Show(Str, null,
               (object data) => {
                   GameSendMsg.C2SAllianceOperate(6, RoleId, string.Empty, string.Empty, null, string.Empty, null);
               }, null, null, null, string.Empty, 0);
        }
        else if (Type == (int)RoleClick.UpRank)
        {
            GameSendMsg.C2SAllianceOperate(4, RoleId, string.Empty, string.Empty, null, string.Empty, null);
        }
        else if (Type == (int)RoleClick.DownRank)
        {
            GameSendMsg.C2SAllianceOperate(5, RoleId, string.Empty, string.Empty, null, string.Empty, null);
        }
        else if (Type == (int)RoleClick.ChangeLeader)
        {
            // A local title of 1 stops the transfer with message 185, and no request is sent.
            if (Singleton<Game>.Instance.ClientRoleInfo.title == 1)
            {
                MessageCase isCase = new MessageCase();
                isCase.ShowSingleBtn(ExlDataMgr.GetText(185), null);
                return;
            }
            else
            {
                GameSendMsg.C2SAllianceOperate(7, RoleId, string.Empty, string.Empty, null, string.Empty, null);
            }
        }
    }
    #endregion

    /// <summary>
    /// 基础信息赋值
    /// </summary>
    /// <param name="member"></param>
    /// <param name="MyRank"></param>
    /// <param name="limState">限制条件 0：不限制 1：限制</param>
    void MemberInfo(PBAllianceMember member, int MyRank, int limState)
    {
        RoleId = member.role_id;
        Name.text = member.role_name;
        string icon = "Textures/HeadIcons/" + member.role_avatar;
        RoleIcon.mainTexture = Resources.Load(icon) as Texture;
        AllianceUI.SelectRankIcon(RoleRank, member.rank);
        // A limit value of 0 disables the button for every type; any other value lets the rank gap
        // decide. This method only ever turns the button off.
        if (limState == 0)
        {
            ChangeBtn.isEnabled = false;
        }
        else
        {
            // Example: with MyRank 4 and a member at rank 3, the gap is 1, so removal and demotion
            // stay enabled but promotion is disabled because it needs a gap of 2. A member at rank
            // 4 gives gap 0 and disables all three. Leadership transfer has no rank rule.
            if (Type == (int)RoleClick.DeleteRow)
            {
                if ((MyRank - member.rank) < 1)
                {
                    ChangeBtn.isEnabled = false;
                }
            }
            else if (Type == (int)RoleClick.UpRank)
            {
                if ((MyRank - member.rank) < 2)
                {
                    ChangeBtn.isEnabled = false;
                }
            }
            else if (Type == (int)RoleClick.DownRank)
            {
                if ((MyRank - member.rank) < 1)
                {
                    ChangeBtn.isEnabled = false;
                }
            }
            else if (Type == (int)RoleClick.ChangeLeader)
            {

            }
        }
    }

    public void InitUpRank(PBAllianceMember member, int MyRank)
    {
        Type = (int)RoleClick.UpRank;
        BtnLab.text = ExlDataMgr.GetText(102);
        int limTemp = ExlField_AllianceLimit.GetAllianceLimitRank((int)OperateType.OP_DESIGNATE_OFFICER, MyRank);
        MemberInfo(member, MyRank, limTemp);

        // Members at rank 4 or above cannot be promoted further.
        if (member.rank >= 4)
        {
            ChangeBtn.isEnabled = false;
        }
    }

    public void InitDownRank(PBAllianceMember member, int MyRank)
    {
        Type = (int)RoleClick.DownRank;
        BtnLab.text = ExlDataMgr.GetText(103);
        int limTemp = ExlField_AllianceLimit.GetAllianceLimitRank((int)OperateType.OP_REMOVE_OFFICER, MyRank);
        MemberInfo(member, MyRank, limTemp);

        // Members at rank 1 or below cannot be demoted further.
        if (member.rank <= 1)
        {
            ChangeBtn.isEnabled = false;
        }
    }

    public void InitDeleteRole(PBAllianceMember member, int MyRank)
    {
        Type = (int)RoleClick.DeleteRow;
        BtnLab.text = ExlDataMgr.GetText(104);
        int limTemp = ExlField_AllianceLimit.GetAllianceLimitRank((int)OperateType.OP_DEAL_OUT_MEMBER, MyRank);
        MemberInfo(member, MyRank, limTemp);

    }

    public void InitTransterLeader(PBAllianceMember member, int MyRank)
    {
        Type = (int)RoleClick.ChangeLeader;
        BtnLab.text = ExlDataMgr.GetText(105);
        int limTemp = ExlField_AllianceLimit.GetAllianceLimitRank((int)OperateType.OP_TRANSFER_LEADER, MyRank);
        MemberInfo(member, MyRank, limTemp);
    }


}
