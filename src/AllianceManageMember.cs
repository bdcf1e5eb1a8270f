/*
 * Member-management window. InitAllianceManageMember builds one AllianceManageMemberList row per
 * alliance member other than the local player, and sets each row up for the chosen action using
 * the local player's rank. While enabled it listens for member changes, rank changes and leader
 * changes. A member change rebuilds the whole list, a rank change re-initialises only the affected
 * rows, and a successful leader change closes the window.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class AllianceManageMember : ComponentBase
{

    //MyRank 为 Game.AlliancesMgr.AllianceInfo.members 中我的所属小至
    public int MyRank;

    // 管理列表父
    public GameObject ManageParents;

    //无人信息
    public UILabel LabelNoMember;

    //判断是那种类型
    int ManageType;

    /// <summary>
    /// Rows of the current build, searched by role id in AllianceInfoMemberUpdate.
    /// </summary>
    List<AllianceManageMemberList> ManageMemberLis = new List<AllianceManageMemberList>();

    void Awake()
    {
        // Sets the title to text 161.
        gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(161), 0, false);
    }

    void OnEnable()
    {

        Singleton<Game>.Instance.AllianceChangeMember += AllianceChangeMemberRefresh;
        Singleton<Game>.Instance.AllianceChangeLeaderSuccess += ChangeLeaderSuccess;
        Singleton<Game>.Instance.AllianceChangeRank += AllianceChangeRankSuccess;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.AllianceChangeMember -= AllianceChangeMemberRefresh;
        Singleton<Game>.Instance.AllianceChangeLeaderSuccess -= ChangeLeaderSuccess;
        Singleton<Game>.Instance.AllianceChangeRank -= AllianceChangeRankSuccess;
    }
    void Update()
    {

    }

    /// <summary>
    /// 刷新官职
    /// </summary>
    void AllianceChangeRankSuccess(List<S2CAllianceRankChange> changeRank)
    {
        LittleLoading.Close();
        // Each changed role is refreshed on its own.
        foreach (S2CAllianceRankChange change in changeRank)
        {
            AllianceInfoMemberUpdate(change.role_id);
        }
    }

    /// <summary>
    /// Needs both the member's data and its existing row; if either is missing, nothing happens.
    /// The row is re-initialised with the stored ManageType and the MyRank read at the last build.
    /// </summary>
    void AllianceInfoMemberUpdate(long roleId)
    {
        PBAllianceMember memberTemp = null;
        AllianceManageMemberList manageMemberList = null;
        foreach (PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (member.role_id == roleId)
            {
                memberTemp = member;
                break;
            }
        }
        foreach (AllianceManageMemberList temp in ManageMemberLis)
        {
            if (temp.RoleId == roleId)
            {
                manageMemberList = temp;
                break;
            }
        }
        if (memberTemp != null && manageMemberList != null)
        {
            OptManageType(manageMemberList, memberTemp);
        }
    }

    void AllianceChangeMemberRefresh()
    {
        LittleLoading.Close();
        if (ManageParents.transform.childCount > 0)
        {
            // Destroys the old rows, then rebuilds them with the previous ManageType.
            NGUITools.ClearChildren(ManageParents.transform);
        }
        InitAllianceManageMember(ManageType);
    }

    void ChangeLeaderSuccess()
    {
        LittleLoading.Close();
        // Closes the topmost panel without the close effect.
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
    }

    #region init 列表

    /// <summary>
    /// 初始化自己的联盟等级
    /// </summary>
    void InitMyRank()
    {
        // If the local player is not found, MyRank keeps its previous value.
        foreach (PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (member.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                MyRank = member.rank;
                return;
            }
        }
    }

    /// <summary>
    /// 初始化 指定管理列表
    /// </summary>
    public void InitAllianceManageMember(int type)
    {
        ManageType = type;
        NGUITools.ClearChildren(ManageParents.transform);

        InitMyRank();

        // Members are sorted before building, so row order follows the sorted member list.
        Game.AlliancesMgr.MemberRankSort();

        ManageMemberLis = new List<AllianceManageMemberList>();
        GameObject ListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceManageMemberList");
        int i = 0;

        foreach (PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
        {
            // The local player is skipped, so an alliance with only the local player shows no rows
            // and the no-member label.
            if (member.role_id != Singleton<Game>.Instance.ClientRoleInfo.role_id) // 自己不参与
            {
                GameObject obj = NGUITools.AddChild(ManageParents, ListPrefab);
                UIDragScrollView dra = obj.GetComponent<UIDragScrollView>();
                // Rows drag the scroll view found on ManageParents' parent, so ManageParents must
                // sit directly under the UIScrollView object.
                dra.scrollView = ManageParents.transform.parent.gameObject.GetComponent<UIScrollView>();
                AllianceManageMemberList list = obj.GetComponent<AllianceManageMemberList>();
                ManageMemberLis.Add(list);
                OptManageType(list, member);
                ++i;
            }
        }

        ManageParents.GetComponent<UITable>().Reposition();
        if (LabelNoMember != null)
            LabelNoMember.text = ExlDataMgr.GetText(196);
        if (ManageParents.transform.childCount > 0)
        {
            LabelNoMember.gameObject.SetActive(false);
        }
        else
        {
            LabelNoMember.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 控制List操作类型
    /// </summary>
    /// <param name="list"></param>
    /// <param name="member"></param>
    void OptManageType(AllianceManageMemberList list, PBAllianceMember member)
    {
        // A ManageType outside these four leaves the new row as the prefab made it.
        if (ManageType == (int)RoleClick.DeleteRow)
        {
            list.InitDeleteRole(member, MyRank);
        }
        else if (ManageType == (int)RoleClick.DownRank)
        {
            list.InitDownRank(member, MyRank);
        }
        else if (ManageType == (int)RoleClick.UpRank)
        {
            list.InitUpRank(member, MyRank);
        }
        else if (ManageType == (int)RoleClick.ChangeLeader)
        {
            list.InitTransterLeader(member, MyRank);
        }
    }

    #endregion
}
