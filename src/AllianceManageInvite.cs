/*
 * Runs the alliance invite panel. Enabling it subscribes to player-info and alliance-operation
 * replies and asks the server for the sent-invite list; disabling it removes both handlers. Search
 * results and sent invites each draw their AllianceManageInvitesList rows from a separate pool,
 * and rows are hidden and reused instead of destroyed. Search rows are rebuilt from
 * Game.AlliancesMgr.SendInvites, and a row's confirm button is disabled when that player is
 * already in an alliance or already invited. Rows call FreshSentInvitesBtn after a confirm click,
 * and a successful invite reply disables the matching row's button.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class AllianceManageInvite : ComponentBase
{

    // 主界面字
    public UILabel TipLab;

    public UIInput SendInvitesInput;

    // 发出邀请
    public GameObject SendInvitesParents;

    public GameObject SentInvitesParents;

    // 发出邀请按钮
    public GameObject SendInvitesBtn;

    // 发出邀请字体
    public UILabel SendInvitesBtnLab;

    // 已发出邀请按钮
    public GameObject SentInvitesBtn;

    // 已发出邀请字体
    public UILabel SentInvitesBtnLab;


    //预制体
    GameObject InvitesListPrefab;

    /// <summary>
    /// Tab marker: ClickSendInvitesBtn sets it to 1, and FreshSentInvitesBtn only re-requests the
    /// sent list when it holds 2.
    /// </summary>
    int state;

    public UILabel SearchBtnLabel;

    /// <summary>
    /// Pool of every row created under SentInvitesParents; inactive entries are handed out again by
    /// GetFreeSentList.
    /// </summary>
    List<AllianceManageInvitesList> totalSentList = new List<AllianceManageInvitesList>();
    /// <summary>
    /// Only the rows bound to the current search results, rebuilt by each InitASendInvite;
    /// SendInviteState searches it by role id when a reply arrives.
    /// </summary>
    List<AllianceManageInvitesList> SendInvitesList = new List<AllianceManageInvitesList>();
    /// <summary>
    /// Pool of every row created under SendInvitesParents, used the same way as totalSentList.
    /// </summary>
    List<AllianceManageInvitesList> totalSendList = new List<AllianceManageInvitesList>();

    void Awake()
    {
        // Loaded once and shared by both pools.
        InvitesListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceManageInvitesList");

        if (SearchBtnLabel != null)
        {
            SearchBtnLabel.text = ExlDataMgr.GetText(195);
        }
    }

    void OnEnable()
    {
        // Both handlers are removed in OnDisable, so replies only reach the panel while it is
        // enabled.
        Singleton<Game>.Instance.GetPlayerInfo += InitASendInvite;
        Singleton<Game>.Instance.AllianceOptResp += S2CSendInvite;
        GameSendMsg.AllianceGetSentInvitedList();
    }

    void Start()
    {

    }

    void OnDisable()
    {
        Singleton<Game>.Instance.GetPlayerInfo -= InitASendInvite;
        Singleton<Game>.Instance.AllianceOptResp -= S2CSendInvite;
    }

    #region S2C 请求回复

    void S2CSendInvite(S2CAllianceOperate ays)
    {
        LittleLoading.Close();
        // Only an invite operation (type 2) with extend "0" updates a row, which is what a row's
        // type-0 confirm and its invite button send. Every other reply only closes the loading
        // indicator.
        if (ays.opt_type == 2 && ays.extend == "0")
        {
            // 刷新发送按钮状态
            SendInviteState(ays);
        }
    }

    void SendInviteState(S2CAllianceOperate ays)
    {
        // Stops at the first row whose RoleId matches. If no row matches, nothing changes.
        foreach (AllianceManageInvitesList invites in SendInvitesList)
        {
            if (invites.RoleId == ays.be_opt_role_id)
            {
                invites.OkBtn.isEnabled = false;
                return;
            }
        }
    }

    void SentInviteState(S2CAllianceOperate ays)
    {
        foreach (PBPlayerInfo paly in Game.AlliancesMgr.SentInvites)
        {
            if (paly.role_id == ays.be_opt_role_id)
            {
                // Returning straight after Remove matters, because continuing the foreach over the
                // changed list would throw on the next step.
                Game.AlliancesMgr.SentInvites.Remove(paly);
                InitASentInvite();
                return;
            }
        }
    }



    #endregion

    #region 已邀请party

    void InitASentInvite()
    {
        LittleLoading.Close();
        TipLab.gameObject.SetActive(false);
        // With no sent invites, the old rows are hidden and the tip is shown.
        if (Game.AlliancesMgr.SentInvites.Count == 0)
        {
            ClearChild(SentInvitesParents);
            TipLab.gameObject.SetActive(true);
            // The tip is text 3802 filled with the current search input.
            TipLab.text = string.Format(ExlDataMgr.GetText(3802), SendInvitesInput.value);
            return;
        }
        // Every old row is hidden before rebinding, so rows left over from a longer earlier list
        // stay hidden.
        ClearChild(SentInvitesParents);
        foreach (PBPlayerInfo playerInfo in Game.AlliancesMgr.SentInvites)
        {
            AllianceManageInvitesList invites = GetFreeSentList();
            invites.InitManageInvitesList(playerInfo, 1, this);
        }
        SentInvitesParents.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Reactivates and returns the first inactive pooled row, skipping destroyed (null) entries.
    /// Only when none is free does it instantiate a new row under SentInvitesParents and add it to
    /// the pool.
    /// </summary>
    AllianceManageInvitesList GetFreeSentList()
    {
        foreach (AllianceManageInvitesList invite in totalSentList)
        {
            if (invite != null && invite.gameObject.activeSelf == false)
            {
                invite.gameObject.SetActive(true);
                return invite;
            }
        }

        GameObject obj = NGUITools.AddChild(SentInvitesParents, InvitesListPrefab);
        AllianceManageInvitesList invites = obj.GetComponent<AllianceManageInvitesList>();
        totalSentList.Add(invites);
        return invites;
    }
    #endregion

    #region 发出去邀请数据
    void InitASendInvite()
    {
        LittleLoading.Close();
        TipLab.gameObject.SetActive(false);
        // An empty result shows the tip but does not return, so old rows are still hidden and the
        // loop simply runs zero times.
        if (Game.AlliancesMgr.SendInvites.Count == 0)
        {
            TipLab.gameObject.SetActive(true);
            TipLab.text = string.Format(ExlDataMgr.GetText(3802), SendInvitesInput.value);
        }
        ClearChild(SendInvitesParents);
        // After clearing, the list holds only this build's rows; hidden rows remain pooled in
        // totalSendList.
        SendInvitesList.Clear();
        foreach (PBPlayerInfo playerInfo in Game.AlliancesMgr.SendInvites)
        {
            AllianceManageInvitesList invites = GetFreeSendList();
            SendInvitesList.Add(invites);
            invites.InitManageInvitesList(playerInfo, 0, this);
            // A positive alliance_id or a non-empty tag counts as already belonging to an
            // alliance.
            if (playerInfo.alliance_id > 0 || (playerInfo.alliance_tag != string.Empty && playerInfo.alliance_tag != null))
            {
                invites.OkBtn.isEnabled = false;
            }

            // The button is also disabled when the role id is already in SentInvites.
            SendInvitesBtnState(invites);

        }
        // The table is repositioned after all rows are active so the layout covers the new set.
        SendInvitesParents.GetComponent<UITable>().Reposition();
    }

    AllianceManageInvitesList GetFreeSendList()
    {
        foreach (AllianceManageInvitesList invite in totalSendList)
        {
            if (invite != null && invite.gameObject.activeSelf == false)
            {
                invite.gameObject.SetActive(true);
                return invite;
            }
        }

        GameObject obj = NGUITools.AddChild(SendInvitesParents, InvitesListPrefab);
        AllianceManageInvitesList invites = obj.GetComponent<AllianceManageInvitesList>();
        totalSendList.Add(invites);
        return invites;
    }

    /// <summary>
    /// Deactivates every child instead of destroying it, which returns the rows to their pool for
    /// GetFree*List.
    /// </summary>
    void ClearChild(GameObject obj)
    {
        // 将子类的物体关闭
        if (obj.transform.childCount > 0)
        {
            for (int i = 0; i < obj.transform.childCount; ++i)
            {
                obj.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
    void SendInvitesBtnState(AllianceManageInvitesList invitesList)
    {
        foreach (PBPlayerInfo info in Game.AlliancesMgr.SentInvites)
        {
            if (info.role_id == invitesList.RoleId)
            {
                invitesList.OkBtn.isEnabled = false;
                return;
            }
        }
    }

    #endregion

    #region 按钮操作

    void ClickSendInvitesBtn()
    {
        Singleton<Game>.Instance.ChangeRaidoBtnState(0, SendInvitesBtn, SendInvitesBtnLab);
        Singleton<Game>.Instance.ChangeRaidoBtnState(1, SentInvitesBtn, SentInvitesBtnLab);
        // Switching to the send tab resets the view: results hidden, input cleared, tip shown.
        state = 1;
        ClearChild(SendInvitesParents);
        SendInvitesInput.value = string.Empty;
        TipLab.gameObject.SetActive(true);
        TipLab.text = string.Format(ExlDataMgr.GetText(3802), SendInvitesInput.value);
    }

    void ClickSentInvitesBtn()
    {
    }

    /// <summary>
    /// 更新玩家状态
    /// </summary>
    public void FreshSentInvitesBtn()
    {
        // The loading indicator opens only when a request is actually sent; the handlers close it.
        if (state == 2)
        {
            LittleLoading.Open();
            GameSendMsg.AllianceGetSentInvitedList();
        }
    }

    void ClickCancelPlayerBtn()
    {
        if (SendInvitesInput.value != string.Empty)
        {
            // An empty input does nothing. A name shorter than three characters is rejected with
            // an error message before any request is made.
            if (SendInvitesInput.value.Length < 3)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage((int)Message.MsgID.ALLIANCE_MASTER_ASSIGN_CONDITION_ERROR);
                return;
            }
            LittleLoading.Open();
            GameSendMsg.GetPlayerListInfo(SendInvitesInput.value);
        }
    }

    public void OnClickChangeRecruitment()
    {
        LittleLoading.Open();
        // Sends operation 8 with role id 0 and no player info.
        GameSendMsg.C2SAllianceOperate(8, 0, string.Empty, string.Empty, null, string.Empty, null);
    }

    #endregion
}
