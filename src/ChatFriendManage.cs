using UnityEngine;

public class ChatFriendManage : ComponentBase
{
    private long RoleID;
    private long userID;
    private string Role_name;
    private string Alliance_tag;
    private string avatar;
    private int power;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void  Init(long id,long userid,string rolename ,string photo,int powers,string allancetag )
    {
        RoleID = id;
        userID = userid;
        Role_name = rolename;
        Alliance_tag = allancetag;
        avatar = photo;
        power = powers;
    }

    void ClickAddContact()
    {
        GameSendMsg.C2SFriendInvite(RoleID, userID, Role_name, Alliance_tag, avatar);
        WorldUIMain.Instance.CloseUIWindow(0);
    }
    void ClickBlock()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
        var UIObj = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Chat/ChatBlockUser", 0);
        if (UIObj == null)
        {
            return;
        }
        ChatBlockUser Script = UIObj.GetComponent<ChatBlockUser>();
    }

    public void CloseBtn()
    {
        Destroy(this.gameObject);
    }
}
