using UnityEngine;


public class ChatDeleteContact : ComponentBase
{
    public GameObject chattitle;
    GameObject chatroom;
    private long id;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void InitDelete(GameObject obj, long _id)
    {
        id = _id;
        chatroom = obj;
        if (chattitle != null)
        {
            chattitle.GetComponent<ChatTitle>().InitTitle(chatroom);
        }
    }
    void ClickDelete()
    {
        MessageCase MgrMessage = new MessageCase();
        foreach (net_pb.S2CFriendInfo value in Game.FriendMgr.FriendList)
        {
            if (value.role_id == id)
            {
                MgrMessage.Show(string.Format(ExlDataMgr.GetText(1870), value.name), gameObject, this.ClickDelete, null, null, null, string.Empty, 0);
            }
        }
    }

    void ClickDelete(object obj)
    {
        GameSendMsg.C2SFriendDelete(id);
        WorldUIMain.Instance.CloseAllUIPanel();
    }

    void ClickBlock()
    {
        var UIObj = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Chat/ChatBlockUser", 0);
        if (UIObj == null)
        {
            return;
        }
        ChatBlockUser Script = UIObj.GetComponent<ChatBlockUser>();
    }
}
