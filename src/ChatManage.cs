using UnityEngine;
using System.Collections.Generic;


public class ChatManage : ComponentBase
{

    public GameObject ContactsParent;
    public GameObject Message;
    public UITable table;
    public UILabel MessageLable;
    public UISprite image;

    public UILabel Onlinelable;
    public UILabel Rank;
    public UIScrollView scrollview;
    private GameObject ChatContactPrefab;
    GameObject chatroom;

    int online = 0;
    int AllFriend = 0;
    int rankNum = 0;
    int MessageCount = 0;
    List<GameObject> FriendList = new List<GameObject>();
    bool StartInit=false;
    // Use this for initialization
    void Awake()
    {
        ChatContactPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Chat/ChatContact", false, true, true);
        Game.FriendMgr.changAnllianceName();
    }
    void Start()
    {
        StartInit = true;
    }
    void OnEnable()
    {
        Singleton<Game>.Instance.OnlineUpdate += new Game.OnS2COnlineUpdate(Online);
        Singleton<Game>.Instance.FriendDelete += new Game.OnS2CFriendDelete(DeleteFriend);
        Singleton<Game>.Instance.FriendUpdate += new Game.OnS2CFriendUpdate(FriendUpdate);
        Singleton<Game>.Instance.FriendChangeNameNotice += new Game.OnS2CFriendChangeNameNotice(this.ChangeName);
        Singleton<Game>.Instance.FriendChangePowerNotice += new Game.OnS2CFriendChangePowerNotice(ChangePower);
        Singleton<Game>.Instance.FriendBeiyaoqingUpdate += new Game.OnS2CFriendBeiyaoqingUpdate(ShowMessage);
        ShowMessage();
        RankAgin();
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.OnlineUpdate -= new Game.OnS2COnlineUpdate(Online);
        Singleton<Game>.Instance.FriendDelete -= new Game.OnS2CFriendDelete(DeleteFriend);
        Singleton<Game>.Instance.FriendUpdate -= new Game.OnS2CFriendUpdate(FriendUpdate);
        Singleton<Game>.Instance.FriendChangeNameNotice -= new Game.OnS2CFriendChangeNameNotice(this.ChangeName);
        Singleton<Game>.Instance.FriendChangePowerNotice -= new Game.OnS2CFriendChangePowerNotice(ChangePower);
        Singleton<Game>.Instance.FriendBeiyaoqingUpdate -= new Game.OnS2CFriendBeiyaoqingUpdate(ShowMessage);
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void InitChatManage(GameObject cr = null)
    {
        // The panel is kept between openings: the last opening's rows go before the friends are listed again.
        foreach (GameObject row in FriendList)
        {
            NGUITools.Destroy(row);
        }
        FriendList.Clear();
        online = 0;
        AllFriend = 0;
        if (cr != null)
        {
            chatroom = cr;
        }
        if (ContactsParent != null)
        {
            rankNum = 1;
            foreach (net_pb.S2CFriendInfo value in Game.FriendMgr.FriendList)
            {
                if (value.power > Singleton<Game>.Instance.GetTotalPower())
                {
                    rankNum++;
                }
                GameObject newChild = NGUITools.AddChild(ContactsParent, ChatContactPrefab);

                UIDragScrollView yy = newChild.GetComponent<UIDragScrollView>();

                yy.scrollView = scrollview;

                FriendList.Add(newChild);
                if (value.online)
                {
                    online++;
                }
                AllFriend++;
                ChatContact Ci = newChild.GetComponent<ChatContact>();

                Ci.Init(chatroom, value, Game.FriendMgr.FriendList.IndexOf(value));
            }
            Onlinelable.text = "(" + (online - 1) + "/" + (AllFriend - 1)+")";
            Rank.text = rankNum.ToString();
        }
        ContactsParent.GetComponent<UIGrid>().Reposition();
    }
    void RankAgin()
    {
        if(StartInit)
        { 
            online = 0;
            rankNum = 1;
            AllFriend = Game.FriendMgr.FriendList.Count;
            Dictionary<long, GameObject> test = new Dictionary<long, GameObject>();
            test.Clear();
            foreach (var value in FriendList)
            {
                ChatContact bb = value.GetComponent<ChatContact>();
                test.Add(bb.id, value);
            }
            Dictionary<long, net_pb.S2CFriendInfo> test2 = new Dictionary<long, net_pb.S2CFriendInfo>();
            test2.Clear();
            foreach (net_pb.S2CFriendInfo value in Game.FriendMgr.FriendList)
            {
                if (test2.ContainsKey(value.role_id))
                {
                    continue;
                }
                else
                {
                    test2.Add(value.role_id, value);
                }
                
            }
            foreach (net_pb.S2CFriendInfo value in Game.FriendMgr.FriendList)
            {
                if (value.power > Singleton<Game>.Instance.GetTotalPower())
                {
                    rankNum++;
                }
                if (value.online)
                {
                    online++;
                }

                if (test.ContainsKey(value.role_id))//找自己的数据
                {
                    test[value.role_id].GetComponent<ChatContact>().Init(chatroom, value, Game.FriendMgr.FriendList.IndexOf(value));
                }
                else
                {
                    GameObject newChild = NGUITools.AddChild(ContactsParent, ChatContactPrefab);
                    UIDragScrollView yy = newChild.GetComponent<UIDragScrollView>();
                    yy.scrollView = scrollview;
                    FriendList.Add(newChild);
                    ChatContact Ci = newChild.GetComponent<ChatContact>();
                    Ci.Init(chatroom, value, Game.FriendMgr.FriendList.IndexOf(value));
                }

            }
            Onlinelable.text = "(" + (online - 1) + "/" + (AllFriend - 1) + ")";
            Rank.text = rankNum.ToString();
            ContactsParent.GetComponent<UIGrid>().Reposition();
            for (int i = 0; i < FriendList.Count; i++)
            {
                foreach (GameObject value in FriendList)
                {
                    ChatContact TheObject = value.GetComponent<ChatContact>();

                    if (test2.ContainsKey(TheObject.id))
                    {
                        continue;
                    }
                    else
                    {
                        Destroy(value);
                        FriendList.Remove(value);
                        break;
                    }
                }
            }
            ContactsParent.GetComponent<UIGrid>().repositionNow=true;
            table.RepositionLate();
        }
    }
    private void Online(long id)
    {
        foreach (net_pb.S2CFriendInfo value in Game.FriendMgr.FriendList)
        {
            foreach (GameObject obj in FriendList)
            {
                ChatContact Script = obj.GetComponent<ChatContact>();
                if (Script.id == id && value.role_id == id)
                {
                    if (value.online)
                    {
                        online++;
                    }
                    else
                    {
                        online--;
                    }
                    Onlinelable.text = "(" + (online - 1) + "/" + (AllFriend - 1) + ")";
                    Script.ShowOnline(value, Game.FriendMgr.FriendList.IndexOf(value));
                }
            }
        }
    }

    private void DeleteFriend(long id)
    {

        AllFriend--;
        foreach (GameObject obj in FriendList)
        {
            ChatContact Script = obj.GetComponent<ChatContact>();
            if (Script.id == id)
            {
                if (obj.GetComponent<ChatContact>().OnLine.spriteName == "LT-haoyouzaixian")
                {
                    online--;
                    Onlinelable.text = "(" + (online - 1) + "/" + (AllFriend - 1) + ")";
                }
                Destroy(obj);
                FriendList.Remove(obj);
                break;

            }
        }
        rankNum = 1;
        foreach (net_pb.S2CFriendInfo friend in Game.FriendMgr.FriendList)
        {
            if (friend.power > Singleton<Game>.Instance.GetTotalPower())
            {
                rankNum++;
            }
            foreach (GameObject value in FriendList)
            {
                ChatContact Script = value.GetComponent<ChatContact>();
                if (friend.role_id == Script.id)
                {
                    Script.PaiMing(Game.FriendMgr.FriendList.IndexOf(friend));
                }

            }
        }
        Rank.text = rankNum.ToString();
        ContactsParent.GetComponent<UIGrid>().repositionNow=true;
        table.RepositionLate();
    }
    private void FriendUpdate(net_pb.S2CFriendInfo info)
    {
        GameObject newChild = NGUITools.AddChild(ContactsParent, ChatContactPrefab);
        UIDragScrollView yy = newChild.GetComponent<UIDragScrollView>();
        yy.scrollView = scrollview;
        FriendList.Add(newChild);

        if (info.power > Singleton<Game>.Instance.GetTotalPower())
        {
            rankNum++;
            Rank.text = rankNum.ToString();
        }

        if (info.online)
        {
            online++;
        }
        AllFriend++;

        Onlinelable.text = "(" + (online - 1) + "/" + (AllFriend - 1) + ")";

        ChatContact Ci = newChild.GetComponent<ChatContact>();
        Ci.Init(chatroom, info, Game.FriendMgr.FriendList.IndexOf(info));

        foreach (net_pb.S2CFriendInfo friend in Game.FriendMgr.FriendList)
        {
            foreach (GameObject value in FriendList)
            {
                ChatContact Script = value.GetComponent<ChatContact>();
                if (friend.role_id == Script.id)
                {
                    Script.ShowOnline(friend, Game.FriendMgr.FriendList.IndexOf(friend));
                }
            }
        }


        ContactsParent.GetComponent<UIGrid>().Reposition();
        table.RepositionLate();
    }
    private void ChangeName(net_pb.PBLongStringKeyValue info)//名称修改了
    {
        foreach (GameObject friend in FriendList)
        {
            ChatContact Script = friend.GetComponent<ChatContact>();
            if (Script.id == info.key)
            {
                Script._name.text = info.value;
            }
        }
    }
    private void ChangePower(net_pb.PBLongIntKeyValue info)//战力修改
    {
        foreach (GameObject friend in FriendList)
        {
            ChatContact Script = friend.GetComponent<ChatContact>();
            foreach (net_pb.S2CFriendInfo value in Game.FriendMgr.FriendList)
            {
                if (value.role_id == Script.id)
                {
                    Script.ShowOnline(value, Game.FriendMgr.FriendList.IndexOf(value));
                }
            }
        }
        ContactsParent.GetComponent<UIGrid>().Reposition();
    }
    private void ShowMessage()
    {
        MessageCount = Game.FriendMgr.BeiyaoqingList.Count;
        MessageLable.text = MessageCount.ToString();
        if (MessageCount <= 0)
        {
            Message.SetActive(false);
        }
        else
        {
            Message.SetActive(true);
        }

    }
    void ClickImage()
    {
        if (image.spriteName == "AN-fenzu01")
        {
            image.spriteName = "AN-fenzu02";
            ContactsParent.GetComponent<UIGrid>().Reposition();

        }
        else
        {
            image.spriteName = "AN-fenzu01";
            ContactsParent.GetComponent<UIGrid>().Reposition();
        }
    }
    void ClickInvite()
    {
        var UIObj = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatInvites",0);
        if (UIObj == null)
        {
            return;
        }
        ChatInvites Script = (ChatInvites)UIObj;
        if (chatroom != null)
        {
            Script.Init(chatroom);
        }
    }
    void ClickPendingInvites()
    {
        var UIObj = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatPendingInvites",0);
        if (UIObj == null)
        {
            return;
        }
        ChatPendingInvites Script = (ChatPendingInvites)UIObj;
        if (chatroom != null)
        {
            Script.Init(chatroom);
        }
    }
    void ClickManageBlock()
    {
        var UIObj = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatBlockManage",0);
        if (UIObj == null)
        {
            return;
        }
        ChatBlockManage Script = (ChatBlockManage)UIObj;
        Script.Init();
    }
    public void ResetTable()
    {
        ContactsParent.GetComponent<UIGrid>().Reposition();
        table.RepositionLate();
        scrollview.ResetClipping();
        if (scrollview.shouldMoveVertically == false)
        {
            scrollview.RepositionLate();
        }
    }
}
