/*
 * Shows the server switch panel. Start loads the row prefab, opens a loading indicator and
 * requests the server list. GetServerSuccess, subscribed only while the panel is enabled, fills
 * rows from the response. Rows are pooled in totlaList and reused when inactive, and the static
 * Instance set in Awake lets rows write the current server name back.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwitchServerPanel : ComponentBase {

    public UILabel CurServerNameLab;//当前服务器名字
    public GameObject ListParemt;//列表父节点

    private GameObject serverListPrefab;//服务器列表预置体

    List<SwitchServerList> totlaList = new List<SwitchServerList>();

    static SwitchServerPanel _instance;
    public static SwitchServerPanel Instance
    {
        get
        {
            return _instance;
        }
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.OnS2CGetServerEvent += new Game.OnS2CGetServer(GetServerSuccess);
    }

    void OnDisable()
    {
        // Unsubscribing with a new delegate works because delegate equality compares target and
        // method, so this undoes the OnEnable subscription.
        Singleton<Game>.Instance.OnS2CGetServerEvent -= new Game.OnS2CGetServer(GetServerSuccess);
    }

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(2000166),0);

        serverListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/SwitchServer/SwitchServerList", false,true);
                    
        LittleLoading.Open(20f);
        GameSendMsg.C2S_GETSERVERLIST();
    }

    void GetServerSuccess(net_pb.S2CServerList list)
    {
        LittleLoading.Close();
        int index = 0;

        if (list == null)
        {
            return;  
        }
     
        List<net_pb.PBServerInfo> mList = list.servers;
        // Sorts the response list in place by is_recommend ascending, so values 1,0,1 become
        // 0,1,1; List.Sort is not stable, so servers with equal values may change order.
        mList.Sort(ListSort);
        for (int i = 0; i < mList.Count; i++)
        {
            SwitchServerList serverItem = GetFreeList();
            serverItem.Init(mList[i], list.roles);
            serverItem.gameObject.name = "list" + index;
            index++;
        }
        ListParemt.GetComponent<UITable>().Reposition();
        // After the table is laid out, ResetPosition moves the scroll view back to the start of
        // the new content.
        ListParemt.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    int ListSort(net_pb.PBServerInfo a, net_pb.PBServerInfo b) 
    {
        if (a.is_recommend > b.is_recommend)
        {
            return 1;
        }
        else if (a.is_recommend == b.is_recommend)
        {
            return 0;
        }
        else
        {
            return -1;
        }
    }

    private SwitchServerList GetFreeList()
    {
        for (int i = 0; i < totlaList.Count; i++)
        {
            if (totlaList[i] != null && !totlaList[i].gameObject.activeSelf)//获得未被使用的ITEM
            {
                totlaList[i].gameObject.SetActive(true);
                return totlaList[i];
            }
        }

        //没找到就实例一个
        GameObject obj = NGUITools.AddChild(ListParemt, serverListPrefab);
        SwitchServerList item = obj.GetComponent<SwitchServerList>();
        totlaList.Add(item);

        return item;
    }

    /// <summary>
    /// 设置当前服名字
    /// </summary>
    public void SetCurServerName(string name)
    {
        if (CurServerNameLab != null)
        {
            CurServerNameLab.text = name;
        }
    }
}
