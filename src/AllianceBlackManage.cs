/*
 * Runs the alliance blacklist screen, with one tab for blocked players and one for blocked
 * alliances. While enabled it listens to five Game events, and enabling it selects the player tab,
 * which requests the blocked-player list. Blacklist replies are cached in BlocPlayerkList and
 * S2CBlockAllianceList. Every drawn row is marked BLOCK if its id is in the matching cache and
 * BLOCK_REQ otherwise. After a block, an operation reply disables one row's button; after an
 * unblock, it removes the entry from the cache and redraws the list. Each request opens
 * LittleLoading with a 10-second limit, and each reply handler closes it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AllianceBlackManage : MonoBehaviour
{
    public UIInput PlayerInput;                                   //玩家输入
    public UIInput AllianceInput;                                 //联盟输入
    public GameObject BlackPlayerParents;                         //玩家黑名单父物体
    public GameObject BlackAllianceParents;                       //联盟黑名单父物体
    public GameObject BlackPlayerBtn;                             //玩家黑名单按钮
    public UILabel BlackPlayerBtnLab;
    public GameObject BlackAllianceBtn;
    public UILabel BlackAllianceBtnLab;
    List<net_pb.PBPlayerInfo> BlocPlayerkList;
    List<AllianceManageInvitesList> BlockList;
    static readonly int MinInputNum = 3;
    List<net_pb.PBAlliance> S2CBlockAllianceList;
    List<AllianceJoinList> BlockAllianceList;
    /// <summary>
    /// Static, so all instances share it. While true, a blocked-player reply is drawn as the
    /// blacklist itself; otherwise the reply redraws Game.AlliancesMgr.SendInvites against the new
    /// cache.
    /// </summary>
    public static bool ShowPlayerBlack = true;
    void Awake()
    {
        gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(24), 0, false);
    }
    void OnEnable()
    {
        Singleton<Game>.Instance.AllicesList += GetS2CAllicesList;
        Singleton<Game>.Instance.GetPlayerInfo += InitABlackPlayer;
        Singleton<Game>.Instance.AllianceOptResp += S2CBlockPlayerSuccess;
        Singleton<Game>.Instance.AllianceBlockPlayerResp += S2CAllianceBlockPlayerList;
        Singleton<Game>.Instance.AllianceBlockListResp += S2CAllianceBlockList;
        ClickBlackPlayer();
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.AllicesList -= GetS2CAllicesList;
        Singleton<Game>.Instance.GetPlayerInfo -= InitABlackPlayer;
        Singleton<Game>.Instance.AllianceOptResp -= S2CBlockPlayerSuccess;
        Singleton<Game>.Instance.AllianceBlockPlayerResp -= S2CAllianceBlockPlayerList;
        Singleton<Game>.Instance.AllianceBlockListResp -= S2CAllianceBlockList;
    }
    void Update()
    {

    }
    /// <summary>
    /// 按下查找玩家按钮 申请  接受修复功能
    /// </summary>
    void ClickFindPlayerBtn()
    {
        // Empty input sends nothing. One or two characters show text 1143 in a one-button box.
        // Three or more open the loading overlay and send the player search.
        if (PlayerInput.value != string.Empty)
        {
            if (PlayerInput.value.Length < MinInputNum)
            {
                MessageCase messageCase = new MessageCase();
                messageCase.ShowSingleBtn(ExlDataMgr.GetText(1143), null);
                return;
            }
            LittleLoading.Open(10f);
            GameSendMsg.GetPlayerListInfo(PlayerInput.value);
        }
    }
    /// <summary>
    /// 按下查找联盟按钮  加入修复功能
    /// </summary>
    void ClickFindAllianceBtn()
    {
        // Follows the same length rule as the player search, then sends the typed alliance text
        // with GameSendMsg.C2SAllianceCancel.
        if (AllianceInput.value != string.Empty)
        {
            if (AllianceInput.value.Length < MinInputNum)
            {
                MessageCase messageCase = new MessageCase();
                messageCase.ShowSingleBtn(ExlDataMgr.GetText(1143), null);
                return;
            }
            LittleLoading.Open(10f);
            GameSendMsg.C2SAllianceCancel(AllianceInput.value);
        }
    }
    void ClickBlackPlayer()
    {
        // Index 0 and index 1 put the two tab buttons in opposite states, and ClickBlackAlliance
        // swaps them.
        Singleton<Game>.Instance.ChangeRaidoBtnState(0, BlackPlayerBtn, BlackPlayerBtnLab);
        Singleton<Game>.Instance.ChangeRaidoBtnState(1, BlackAllianceBtn, BlackAllianceBtnLab);
        LittleLoading.Open(10f);
        GameSendMsg.AllianceBlockedPlayerList();
        ShowPlayerBlack = true;
    }
    void ClickBlackAlliance()
    {
        Singleton<Game>.Instance.ChangeRaidoBtnState(1, BlackPlayerBtn, BlackPlayerBtnLab);
        Singleton<Game>.Instance.ChangeRaidoBtnState(0, BlackAllianceBtn, BlackAllianceBtnLab);
        LittleLoading.Open(10f);
        GameSendMsg.AllianceBlockedList();
    }
    /// <summary>
    /// 联盟设置解除黑名单拒绝状态
    /// </summary>
    /// <param name="ays"></param>
    void UnBlockAllianceState(net_pb.S2CAllianceOperate ays)
    {
        // The entry is removed inside the foreach, and the method returns right away so
        // enumeration never continues over the changed list. The shortened cache is redrawn
        // through the same handler as a server reply.
        foreach (net_pb.PBAlliance al in S2CBlockAllianceList)
        {
            if (al.id == ays.be_opt_role_id)
            {
                S2CBlockAllianceList.Remove(al);
                S2CAllianceBlockList(S2CBlockAllianceList);
                return;
            }
        }
    }
    /// <summary>
    /// 联盟设置拉黑拒绝状态
    /// </summary>
    /// <param name="ays"></param>
    void BlockAllianceState(net_pb.S2CAllianceOperate ays)
    {
        // A block leaves the alliance row in place and disables its join button. The row is found
        // by matching its Id against be_opt_role_id.
        foreach (AllianceJoinList al in BlockAllianceList)
        {
            if (al.Id == ays.be_opt_role_id)
            {
                al.JoinBtn.isEnabled = false;
                return;
            }
        }
    }
    /// <summary>
    /// 玩家设置拉黑拒绝状态
    /// </summary>
    void BlockPlayerState(net_pb.S2CAllianceOperate ays)
    {
        // A block leaves the player row in place and disables its OK button. The row is found by
        // matching its RoleId against be_opt_role_id.
        foreach (AllianceManageInvitesList al in BlockList)
        {
            if (al.RoleId == ays.be_opt_role_id)
            {
                al.OkBtn.isEnabled = false;
                return;
            }
        }
    }
    /// <summary>
    /// 玩家设置 解除黑名单  拒绝状态
    /// </summary>
    void UnBlockPlayerState(net_pb.S2CAllianceOperate ays)
    {
        foreach (net_pb.PBPlayerInfo i in BlocPlayerkList)
        {
            if (i.role_id == ays.be_opt_role_id)
            {
                BlocPlayerkList.Remove(i);
                S2CAllianceBlockPlayerList(BlocPlayerkList);
                return;
            }
        }
    }
    /// <summary>
    /// 设置拒绝 接受成功
    /// </summary>
    /// <param name="ays"></param>
    void S2CBlockPlayerSuccess(net_pb.S2CAllianceOperate ays)
    {
        LittleLoading.Close();
        // Only ALLIANCE_OPT_BLOCKED replies are handled. extend "0" selects the player list and
        // any other value the alliance list. Within each list, extend1 "0" is a block and anything
        // else is an unblock.
        if (ays.opt_type == (int)OptType.ALLIANCE_OPT_BLOCKED)
        {
            if (ays.extend == "0")
            {
                if (ays.extend1 == "0")         //玩家列表 拉黑
                {
                    BlockPlayerState(ays);
                }
                else                             //玩家列表解除黑名单
                {
                    UnBlockPlayerState(ays);
                }
            }
            else
            {
                if (ays.extend1 == "0")             //联盟列表拉黑
                {
                    BlockAllianceState(ays);
                }
                else
                {
                    UnBlockAllianceState(ays);       //联盟列表解除黑名单
                }

            }
        }
    }
    void ClearTransform(GameObject obj)
    {
        if (obj.transform.childCount > 0)
        {
            NGUITools.ClearChildren(obj.transform, false);
        }
    }
    /// <summary>
    /// 玩家黑名单列表
    /// </summary>
    /// <param name="BlockPlayerList"></param>
    void S2CAllianceBlockPlayerList(List<net_pb.PBPlayerInfo> BlockPlayerList)
    {
        LittleLoading.Close();
        // The cache holds the reply's own list object, so later unblock removals change that same
        // list. When ShowPlayerBlack is true, every row matches the cache and shows BLOCK.
        BlocPlayerkList = new List<net_pb.PBPlayerInfo>();
        BlocPlayerkList = BlockPlayerList;
        if (ShowPlayerBlack)
        {
            CreatAllianceBlackPlayer(BlockPlayerList, (int)AlliancBlocktType.BLOCK);
        }
        else
        {
            CreatAllianceBlackPlayer(Game.AlliancesMgr.SendInvites, (int)AlliancBlocktType.BLOCK_REQ);
        }
    }
    /// <summary>
    /// Reply to a player search: the found players are drawn against the cached blacklist.
    /// </summary>
    void InitABlackPlayer()
    {
        LittleLoading.Close();
        CreatAllianceBlackPlayer(Game.AlliancesMgr.SendInvites, (int)AlliancBlocktType.BLOCK_REQ);
    }
    /// <summary>
    /// Clears the player parent and adds one row per player, wiring each row's drag to the scroll
    /// view on the parent's parent. Row state comes from membership in BlocPlayerkList. For
    /// example, with cache [A, B] and input [B, C], B gets BLOCK and C gets BLOCK_REQ.
    /// </summary>
    void CreatAllianceBlackPlayer(List<net_pb.PBPlayerInfo> AllianceBlockPlayerList, int Type)
    {
        ClearTransform(BlackPlayerParents);
        // Rebuilt alongside the rows so that BlockPlayerState can find a drawn row by RoleId.
        BlockList = new List<AllianceManageInvitesList>();
        //list预制件
        GameObject AllianceManageInvitesListObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceManageInvitesList", false, true);
        UIScrollView sv = BlackPlayerParents.transform.parent.gameObject.GetComponent<UIScrollView>();
        int Lab = 0;
        foreach (net_pb.PBPlayerInfo playerData in AllianceBlockPlayerList)
        {
            GameObject objchild = NGUITools.AddChild(BlackPlayerParents, AllianceManageInvitesListObj);
            UIDragScrollView Dscill = objchild.GetComponent<UIDragScrollView>();
            Dscill.scrollView = sv;
            AllianceManageInvitesList AllianceInvitesobj = objchild.GetComponent<AllianceManageInvitesList>();
            BlockList.Add(AllianceInvitesobj);
            bool blone = false;//标记黑名单删除状态
            foreach (net_pb.PBPlayerInfo clock in BlocPlayerkList)
            {
                if (clock.role_id == playerData.role_id)
                {
                    blone = true;
                }
            }
            if (blone)
            {
                AllianceInvitesobj.InitManageInvitesList(playerData, (int)AlliancBlocktType.BLOCK, null);
            }
            else
            {
                AllianceInvitesobj.InitManageInvitesList(playerData, (int)AlliancBlocktType.BLOCK_REQ, null);
            }
            Lab++;
        }
        BlackPlayerParents.GetComponent<UITable>().RepositionLate();
        sv.RepositionLate();
    }

    /// <summary>
    /// Caches the reply for later alliance-search rows and unblock removals. Drawing the reply
    /// against itself marks every row BLOCK.
    /// </summary>
    void S2CAllianceBlockList(List<net_pb.PBAlliance> AllianceBlockList)
    {
        LittleLoading.Close();
        S2CBlockAllianceList = new List<net_pb.PBAlliance>();
        S2CBlockAllianceList = AllianceBlockList;
        CreatAllicesList(AllianceBlockList, (int)AlliancBlocktType.BLOCK);
    }
    /// <summary>
    /// Reply to an alliance search: Game.AlliancesMgr.AllianceList is drawn against the cached
    /// alliance blacklist.
    /// </summary>
    void GetS2CAllicesList()
    {
        LittleLoading.Close();
        CreatAllicesList(Game.AlliancesMgr.AllianceList, (int)AlliancBlocktType.BLOCK_REQ);
    }
    /// <summary>
    /// Clears the alliance parent and adds one row per alliance. Membership in S2CBlockAllianceList
    /// is checked by role_id, and BlockAllianceList is rebuilt so that BlockAllianceState can find
    /// rows by Id.
    /// </summary>
    void CreatAllicesList(List<net_pb.PBAlliance> AllianceList, int Type)
    {
        ClearTransform(BlackAllianceParents);
        BlockAllianceList = new List<AllianceJoinList>();
        int Rinkling = 0;
        //list预制件
        GameObject Alliance = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinList", false, true);
        UIScrollView sv = BlackAllianceParents.transform.parent.gameObject.GetComponent<UIScrollView>();
        foreach (net_pb.PBAlliance AlliData in AllianceList)
        {
            GameObject objchild = NGUITools.AddChild(BlackAllianceParents, Alliance);
            UIDragScrollView Dscill = objchild.GetComponent<UIDragScrollView>();
            Dscill.scrollView = sv;
            AllianceJoinList AllianceOb = objchild.GetComponent<AllianceJoinList>();
            BlockAllianceList.Add(AllianceOb);
            bool alone = false;//标记黑名单删除状态
            foreach (net_pb.PBAlliance aliance in S2CBlockAllianceList)
            {
                if (aliance.role_id == AlliData.role_id)
                {
                    alone = true;
                }
            }
            if (alone)
            {
                AllianceOb.InitAllianceRecommend(AlliData, (int)AlliancBlocktType.BLOCK, 0);
            }
            else
            {
                AllianceOb.InitAllianceRecommend(AlliData, (int)AlliancBlocktType.BLOCK_REQ, 0);
            }
            Rinkling++;
        }
        BlackAllianceParents.GetComponent<UITable>().RepositionLate();
        sv.RepositionLate();
    }

}
