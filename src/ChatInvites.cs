using UnityEngine;


public class ChatInvites : ComponentBase
{
    public GameObject chattitle;
    public GameObject ListParent;
    public UIScrollView ParentParent;
    public UIInput input;
    public GameObject NoResult;
    private GameObject chatroom;
    private GameObject SearchResult;
    // Use this for initialization
    void Start()
    {
        SearchResult= (GameObject)GameAssetCache.LoadPrefab("Prefabs/Chat/ChatSearchResult", false, true, true);
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.SearchFriend += new Game.OnS2CSearchFriend(ShowPlayer);
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.SearchFriend -= new Game.OnS2CSearchFriend(ShowPlayer);
    }
    // Update is called once per frame

    void Update()
    {
    
    }

    public void Init(GameObject obj)
    {
        chatroom = obj;
        if (chattitle != null)
        {
            chattitle.GetComponent<ChatTitle>().InitTitle(chatroom);
        }
    }

    private void ShowPlayer(net_pb.S2CPlayerInfoList info)
    {
        NGUITools.ClearChildren(ListParent.transform, false);
        if (info.players.Count == 0)
        {
            NoResult.SetActive(true);
        }
        else
        {
            NoResult.SetActive(false);
            foreach (net_pb.PBPlayerInfo player in info.players)
            {
                GameObject item = NGUITools.AddChild(ListParent, SearchResult);
                UIDragScrollView yy = item.GetComponent<UIDragScrollView>();
                yy.scrollView = ParentParent;
                ChatSearchResult Ci = item.GetComponent<ChatSearchResult>();
                Ci.InitChatsearchresult(player);
            }
            ListParent.GetComponent<UITable>().Reposition();
            ParentParent.RepositionLate();
        }
    }

    void ClickSearch()
    {
        GameSendMsg.GetPlayerListInfo(input.value);
    }
}
