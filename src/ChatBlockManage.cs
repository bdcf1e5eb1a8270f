/*
 * Keeps the blocked-players panel in step with Game.FriendMgr.BlockList. Init hides every child
 * row, then activates or creates one pooled ChatBlockList per block entry, so rows are reused
 * rather than destroyed. FriendBlockAdd and FriendBlockDelete both trigger a full rebuild. Delete
 * also closes the loading overlay opened by the unblock request and repositions the table.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatBlockManage : ComponentBase
{
    public GameObject ListPatent;
    public UIScrollView ParentParent;
    private GameObject ChatBlockListPrefab;
    public GameObject NoPlayerTipLab;
    /// <summary>
    /// Maps roleId to its row object and is cleared on each Init. A roleId listed twice in
    /// BlockList would make Add throw.
    /// </summary>
    private Dictionary<long, GameObject> BlocksList = new Dictionary<long, GameObject>();
    /// <summary>
    /// Every row ever created. Inactive ones are free for reuse.
    /// </summary>
    private List<ChatBlockList> totalList = new List<ChatBlockList>();
    private void Awake()
    {
        ChatBlockListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Chat/ChatBlockList");
    }
    void OnEnable()
    {
        Singleton<Game>.Instance.FriendBlockAdd += AddBlock;
        Singleton<Game>.Instance.FriendBlockDelete += DeleteBlock;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.FriendBlockAdd -= AddBlock;
        Singleton<Game>.Instance.FriendBlockDelete -= DeleteBlock;
    }

    void Start()
    {
    }

    private void AddBlock(net_pb.S2CFriendBlock friend)
    {
        Init();
    }

    private void DeleteBlock(long info)
    {
        LittleLoading.Close();
        Init();
        ListPatent.GetComponent<UITable>().Reposition();
        ParentParent.ResetPosition();
        if (Game.FriendMgr.BlockList.Count == 0)
        {
            NoPlayerTipLab.SetActive(true);
        }
    }

    public void Init()
    {
        if (Game.FriendMgr.BlockList.Count == 0)
        {
            NoPlayerTipLab.SetActive(true);
        }
        else
        {
            NoPlayerTipLab.SetActive(false);
        }

        if (null != BlocksList && BlocksList.Count > 0)
        {
            BlocksList.Clear();
        }

        // Hiding every child first keeps rows for removed players hidden, since only rows handed
        // out below are reactivated.
        if (ListPatent.transform.childCount > 0)
        {
            for (int i = 0; i < ListPatent.transform.childCount; i++)
            {
                ListPatent.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        foreach (net_pb.S2CFriendBlock item in Game.FriendMgr.BlockList)
        {
            ChatBlockList chatBlock = GetFreeBlockList();
            BlocksList.Add(item.roleId, chatBlock.gameObject);
            chatBlock.Init(item);
        }
        ListPatent.GetComponent<UITable>().Reposition();
        ParentParent.ResetPosition();
    }
    /// <summary>
    /// 获取空闲的UI对象
    /// </summary>
    /// <returns></returns>
    private ChatBlockList GetFreeBlockList()
    {
        // Returns the first inactive pooled row after activating it, skipping destroyed entries. A
        // new prefab instance is added under ListPatent only when none is free.
        for (int i = 0; i < totalList.Count; ++i)
        {
            if (null != totalList[i] && totalList[i].gameObject != null && (!totalList[i].gameObject.activeSelf))
            {
                totalList[i].gameObject.SetActive(true);
                return totalList[i];
            }
        }
        GameObject go = NGUITools.AddChild(ListPatent, ChatBlockListPrefab);
        ChatBlockList list = go.GetComponent<ChatBlockList>();
        totalList.Add(list);
        return list;
    }
}
