using UnityEngine;


public class ChatContact : MonoBehaviour
{
    public UISprite OnLine;
    public UISprite rankIcon;

    public UILabel _name;    
    public UILabel rank;
    public UILabel power;
   
    public UILabel MessageNum;
    public GameObject messageAll;
    public long id;

    private int Weidu=0;    
    public UISprite weiduBG;
    GameObject chatroom;
    //4: a friend, 3: a chat room (id its id)
    int chatType = 4;
    string welcome = string.Empty;
    private int ZaiXian = 0;
    private Color zaixian = new Color(60 / 255f, 22 / 255f, 14 / 255f, 1f);
    private Color buzaixian = new Color(120 / 255f, 112 / 255f, 101 / 255f, 1f);

    // Use this for initialization
    void Start()
    {

    }
    void Awake()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnEnable()
    {
        Singleton<Game>.Instance.ChatUpdate += new Game.OnS2CChatUpdate(ChatUpdate);
        ShowWeidu();
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.ChatUpdate -= new Game.OnS2CChatUpdate(ChatUpdate);
    }
    public void Init(GameObject cr, net_pb.S2CFriendInfo info, int Paixu)
    {
        chatroom = cr;
        ShowOnline(info, Paixu);
        //判断军团名
        if (info.alliance_Tag == string.Empty || info.alliance_Tag==null)
        {
            _name.text = info.name;
        }
        else
        {
            _name.text = "(" + info.alliance_Tag + ")" + info.name;
        }
        id = info.role_id;
        power.text = GameCoinUtil.ToQianFenHaoString(info.power).ToString();
        ShowWeidu();
    }
    public void InitRoom(GameObject cr, net_pb.S2CChatRoomInfo info)
    {
        chatroom = cr;
        chatType = 3;
        id = info.chatRoom_id;
        _name.text = info.name;
        welcome = info.welcome;
    }
    void ChatUpdate(net_pb.PBChatMessage info)
    {
        ShowWeidu();
    }
    private void ShowWeidu()
    {
        if(Game.ChatMgr.Count.ContainsKey(id))
        {
            Weidu = Game.ChatMgr.Count[id];
            MessageNum.text = Weidu.ToString();
            if (Weidu <= 0)
            {
                messageAll.SetActive(false);
            }
            else
            {
                messageAll.SetActive(true);
            }

        }
    }
    public void ShowOnline(net_pb.S2CFriendInfo info,int Paixu)//是否在线显示
    {
      
        power.text = GameCoinUtil.ToQianFenHaoString(info.power).ToString();
        string s;
        if (Paixu < 10)
        {
            s = "0" + Paixu;
        }
        else
        {
            s = Paixu.ToString();
        }
        if (info.online)
        {
            weiduBG.spriteName = "TY-biaozhu";
            this.gameObject.name = "1" + s;
            OnLine.spriteName = "LT-haoyouzaixian";
            ZaiXian = 1;
            _name.color = zaixian;
            rank.color = zaixian;
            power.color = zaixian;
        }
        else
        {
            weiduBG.spriteName = "AN-xianshi01";
            this.gameObject.name = "2" + s;
            OnLine.spriteName = "LT-haoyouweizaixian";
            ZaiXian = 0;
            _name.color = buzaixian;
            rank.color = buzaixian;
            power.color = buzaixian;
        }
        PaiMing(Paixu);
    }
    public void PaiMing(int Paixu)
    {
        if (Paixu < 3)
        {
            this.rank.gameObject.SetActive(false);
            this.rankIcon.gameObject.SetActive(true);
            this.rankIcon.spriteName = "TY-paiming" + (Paixu + 1);
            this.rankIcon.MakePixelPerfect();
        }
        else
        {
            this.rankIcon.gameObject.SetActive(false);
            this.rank.gameObject.SetActive(true);
            this.rank.text = (Paixu + 1).ToString();
        }
    }
    void OnClick()
    {
        if (id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            return;
        }

        Game.ChatMgr.type = chatType;//设置聊天类型
        Game.ChatMgr.ID = id;//设置聊天对象Id
        if (Game.ChatMgr.Count.ContainsKey(id))
        {
            Game.ChatMgr.ContactChatCount -= Game.ChatMgr.Count[id];
            Game.ChatMgr.Count[id] = 0;
            Game.ChatMgr.ChangeMessageNum();
            Weidu = 0;
            MessageNum.text = Weidu.ToString();
            if (Weidu <= 0)
            {
                messageAll.SetActive(false);
            }
            GameSendMsg.C2SReadChating(4, id);
            Game.C2CChangeMessageNum(Game.ChatMgr.ContactChatCount);
        }
        var UIObj = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatRoomChat",0);
        if (UIObj == null)
        {
            return;
        }
        ChatRoomChat Script = (ChatRoomChat)UIObj;

        Script.InitChatRoom(chatroom, chatType, _name.text, id, welcome, ZaiXian, string.Empty);
    }
}
