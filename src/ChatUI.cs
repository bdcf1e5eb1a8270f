using UnityEngine;
using System;
using System.Collections.Generic;
using net_pb;

/// <summary>
/// Chat bar of the main screen: keeps the last two world and alliance lines, flashes new ones, and
/// shows the online-friend and unread-message badges. Start publishes the static Instance.
/// </summary>
public class ChatUI : MonoBehaviour
{

    public GameObject Chattips;
    public GameObject ListParent;
    public UICenterOnChild uiCenterOnChild;
    public GameObject KingdomPanel;
    public UILabel KingdomMessage1;
    public UILabel KingdomMessage2;
    public UISprite KingdomFlag;
    public GameObject AlliancePanel;
    public UILabel AllianceMessage1;
    public UILabel AllianceMessage2;
    public UISprite AllianceFlag;
    public UILabel BtnLabel;
    public UILabel MessageNum;
    public UILabel OnLineNum;
    public GameObject MessageAnimation;
    public GameObject Messageicon;
    public GameObject ContactAnimation;
    public GameObject ContactIcon;

    /// <summary>
    /// Set only by InitChatUI; ClickAlliance uses it to choose between opening the chat room and
    /// showing the join tip.
    /// </summary>
    bool JoinAlliance = false;
    Vector3 Gridposition;

    /// <summary>
    /// The two colours alternate every half second while a label's flash timer runs down from 3
    /// seconds.
    /// </summary>
    Color ShanShuo = new Color(0.80784315f, 0.99607843f, 0.9647059f, 1f);
    Color Colored = new Color(0.105882354f, 0.8235294f, 0.8862745f, 1f);
    /// <summary>
    /// Flash timers in seconds: 1 and 3 are the newest and older world lines, 2 and 4 the newest
    /// and older alliance lines. A value of zero or less means no flash.
    /// </summary>
    float ShanTime1 = 0f;
    float ShanTime2 = 0f;
    float ShanTime3 = 0f;
    float ShanTime4 = 0f;
    int curBtnState = (int)enumButtonState.AllianceChatButton;//表示点击的是哪个按钮

    /// <summary>
    /// Online friends in the friend list, including the player's own entry, so the badge shows this
    /// count minus one.
    /// </summary>
    int online = 0;

    CommonUITitleSmall uiTitle;

    static ChatUI _instance = null;

    public static ChatUI Instance
    {
        get
        {
            return _instance;
        }
    }


    /// <summary>
    /// Subscribed in Awake and removed in OnDestroy; the two lists must stay matched, or Game keeps
    /// calling a destroyed object.
    /// </summary>
    void Awake()
    {
        Game.Instance.ChatUpdate += ChatUpdate;
        Game.Instance.AllianceJoinOrCreate += InitChatUI;
        Game.Instance.KingdomChatUpdate += KingdomChatUpdate;
        Game.Instance.OnlineUpdate += Online;
        Game.Instance.FriendDelete += DeleteFriend;
        Game.Instance.FriendUpdate += FriendUpdate;
        Game.Instance.ChangeMessageNum += ShowMessageNum;
        Game.Instance.ChangeRoomMessageNum += ShowRoomMessageNum;
        Game.Instance.ChangeOnlineNum += ShowOnline;
        Game.Instance.FriendBeiyaoqingUpdate += ShowAccept;
        Game.Instance.AllianceMessageClear += AlliancemessageClear;
        Game.Instance.AllianceChatUpdate += AllianceChatUpdate;
        Game.Instance.AllianceDisMiss += AllianceDisMiss;
        Game.Instance.AllianceLeave += AllianceDisMiss;
        Game.Instance.ChangeLanguageEvt += chatChangeLanguage;
    }

    void OnEnable()
    {

    }

    // Use this for initialization
    void Start()
    {
        _instance = this;
        // Removed again in OnDestroy together with the Game events.
        uiCenterOnChild.onFinished += GetPanelType;
        // Fills the panels before GetKingdomChat and before InitBtns sets the button label.
        InitChatUI();
        GetKingdomChat();
        InitBtns();
    }

    /// <summary>
    /// Centres the panel for the player's channel: the alliance panel when AllianceState is true,
    /// otherwise the world panel. Does nothing until Start has set Instance.
    /// </summary>
    void SetPoaition()
    {
        if (ChatUI.Instance != null)
        {
            if (Game.AlliancesMgr.AllianceState)
            {
                Instance.ChangeChatTable((int)enumChatKingdomAlliance.AllianceChat);
            }
            else
            {
                Instance.ChangeChatTable((int)enumChatKingdomAlliance.KingdomChat);
            }
        }
    }

    void OnDestroy()
    {
        uiCenterOnChild.onFinished -= GetPanelType;
        Game.Instance.ChangeLanguageEvt -= chatChangeLanguage;
        Game.Instance.ChatUpdate -= ChatUpdate;
        Game.Instance.AllianceJoinOrCreate -= InitChatUI;
        Game.Instance.KingdomChatUpdate -= KingdomChatUpdate;
        Game.Instance.OnlineUpdate -= Online;
        Game.Instance.FriendDelete -= DeleteFriend;
        Game.Instance.FriendUpdate -= FriendUpdate;
        Game.Instance.ChangeMessageNum -= ShowMessageNum;
        Game.Instance.ChangeRoomMessageNum -= ShowRoomMessageNum;
        Game.Instance.ChangeOnlineNum -= ShowOnline;
        Game.Instance.FriendBeiyaoqingUpdate -= ShowAccept;
        Game.Instance.AllianceMessageClear -= AlliancemessageClear;
        Game.Instance.AllianceChatUpdate -= AllianceChatUpdate;
        Game.Instance.AllianceDisMiss -= AllianceDisMiss;
        Game.Instance.AllianceLeave -= AllianceDisMiss;
    }

    void OnDisable()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Each block steps through six half-second bands, for example 2.7 gives Colored, 2.3 gives
        // ShanShuo and 0.2 gives ShanShuo, so the label always ends in ShanShuo.
        if (ShanTime1 > 0)
        {
            ShanTime1 -= Time.deltaTime;
            if (ShanTime1 > 2.5f)
            {
                KingdomMessage2.color = Colored;
            }
            else if (ShanTime1 > 2f)
            {
                KingdomMessage2.color = ShanShuo;
            }
            else if (ShanTime1 > 1.5f)
            {
                KingdomMessage2.color = Colored;
            }
            else if (ShanTime1 > 1f)
            {
                KingdomMessage2.color = ShanShuo;
            }
            else if (ShanTime1 > 0.5f)
            {
                KingdomMessage2.color = Colored;
            }
            else if (ShanTime1 > 0f)
            {
                KingdomMessage2.color = ShanShuo;
            }
        }
        // The older world line continues the flash time the newest line had left when it was
        // pushed down.
        if (ShanTime3 > 0) { 
            ShanTime3 -= Time.deltaTime;
            if (ShanTime3 > 2.5f)
            {
                KingdomMessage1.color = Colored;
            }
            else if (ShanTime3 > 2f)
            {
                KingdomMessage1.color = ShanShuo;
            }
            else if (ShanTime3 > 1.5f)
            {
                KingdomMessage1.color = Colored;
            }
            else if (ShanTime3 > 1f)
            {
                KingdomMessage1.color = ShanShuo;
            }
            else if (ShanTime3 > 0.5f)
            {
                KingdomMessage1.color = Colored;
            }
            else if (ShanTime3 > 0f)
            {
                KingdomMessage1.color = ShanShuo;
            }
        }
        if (ShanTime2 > 0) { 
            ShanTime2 -= Time.deltaTime;
            if (ShanTime2 > 2.5f)
            {
                AllianceMessage2.color = Colored;
            }
            else if (ShanTime2 > 2f)
            {
                AllianceMessage2.color = ShanShuo;
            }
            else if (ShanTime2 > 1.5f)
            {
                AllianceMessage2.color = Colored;
            }
            else if (ShanTime2 > 1f)
            {
                AllianceMessage2.color = ShanShuo;
            }
            else if (ShanTime2 > 0.5f)
            {
                AllianceMessage2.color = Colored;
            }
            else if (ShanTime2 > 0f)
            {
                AllianceMessage2.color = ShanShuo;
            }

        }
        if (ShanTime4 > 0)
        {
            ShanTime4 -= Time.deltaTime;
            if (ShanTime4 > 2.5f)
            {
                AllianceMessage1.color = Colored;
            }
            else if (ShanTime4 > 2f)
            {
                AllianceMessage1.color = ShanShuo;
            }
            else if (ShanTime4 > 1.5f)
            {
                AllianceMessage1.color = Colored;
            }
            else if (ShanTime4 > 1f)
            {
                AllianceMessage1.color = ShanShuo;
            }
            else if (ShanTime4 > 0.5f)
            {
                AllianceMessage1.color = Colored;
            }
            else if (ShanTime4 > 0f)
            {
                AllianceMessage1.color = ShanShuo;
            }

        }
    }

    /// <summary>
    /// 进入游戏的时候，初始化聊天界面。。
    /// </summary>
    private void InitChatUI()
    {
        AllianceJoinOrCreatSucc();

        //联盟通知
        if (Game.AlliancesMgr.AllianceState!=true)
        {
            JoinAlliance = false;
            AllianceMessage1.text = ExlDataMgr.GetText(1873);
            AllianceMessage2.text = string.Empty;
        }
        else
        {
            JoinAlliance = true;
            AllianceMessage1.text = string.Empty;
            List<PBChatMessage> allianceChatList = Game.ChatMgr.AllianceChatList;
            // Each message moves the current bottom line up, so after the loop the labels hold the
            // last two messages. With an empty list the old bottom text stays, and with one
            // message the top line is the old bottom text.
            foreach (PBChatMessage msm in allianceChatList)
            {
                AllianceMessage1.text = AllianceMessage2.text;
                if (msm.aliance_tag == "")
                {
                    AllianceMessage2.text = "[" + ExlDataMgr.GetText(1013) + "]" + msm.role_name + ": " + GetContent(msm);
                }
                else {
                    AllianceMessage2.text = "[" + ExlDataMgr.GetText(1013) + "](" + msm.aliance_tag + ") " + msm.role_name + ": " + GetContent(msm);
                }
            }
        }


        ShowOnline();
        ShowAccept();
        // Delayed by 0.1 seconds, presumably so the panels are set up before CenterOn runs.
        Invoke("SetPoaition", 0.1f);
    }

    /// <summary>
    /// 联盟聊天
    /// </summary>
    /// <param name="messages"></param>
    void AllianceChatUpdate(PBChatRecord messages)
    {
        List<PBChatMessage> allianceChatList = Game.ChatMgr.AllianceChatList;
        foreach (PBChatMessage msm in allianceChatList)
        {
            AllianceMessage1.text = AllianceMessage2.text;
            if (msm.aliance_tag == "")
            {
                AllianceMessage2.text = "[" + ExlDataMgr.GetText(1013) + "]" + msm.role_name + ": " + GetContent(msm);
            }
            else
            {
                AllianceMessage2.text = "[" + ExlDataMgr.GetText(1013) + "](" + msm.aliance_tag + ") " + msm.role_name + ": " + GetContent(msm);
            }
        }
    }

    /// <summary>
    /// 世界聊天刷新
    /// </summary>
    /// <param name="info"></param>
    void KingdomChatUpdate(PBChatRecord info)
    {
        GetKingdomChat();
    }

    /// <summary>
    /// Same two-line shift as the alliance list, using the world channel text as the prefix.
    /// </summary>
    void GetKingdomChat()
    {
        List<PBChatMessage> chatList = Game.ChatMgr.KingdomChatList;
        foreach (PBChatMessage msm in chatList)
        {
            KingdomMessage1.text = KingdomMessage2.text;
            if ("" == msm.aliance_tag)
            {
                KingdomMessage2.text = "[" + ExlDataMgr.GetText(1844) + "]" + msm.role_name + ": " + GetContent(msm);
            }
            else
            {
                KingdomMessage2.text = "[" + ExlDataMgr.GetText(1844) + "](" + msm.aliance_tag + ") " + msm.role_name + ": " + GetContent(msm);
            }
        }
    }

    /// <summary>
    /// Redraws both channels so the translated channel prefixes use the new language.
    /// </summary>
    void chatChangeLanguage()
    {
        GetKingdomChat();

        List<PBChatMessage> allianceChatList = Game.ChatMgr.AllianceChatList;
        foreach (PBChatMessage msm in allianceChatList)
        {
            AllianceMessage1.text = AllianceMessage2.text;
            if (msm.aliance_tag == "")
            {
                AllianceMessage2.text = "[" + ExlDataMgr.GetText(1013) + "]" + msm.role_name + ": " + GetContent(msm);
            }
            else
            {
                AllianceMessage2.text = "[" + ExlDataMgr.GetText(1013) + "](" + msm.aliance_tag + ") " + msm.role_name + ": " + GetContent(msm);
            }
        }
    }

    private void ChatUpdate(net_pb.PBChatMessage info)
    {

        if (info.type == (int)EPBChatType.PBType_Kingdom)
        {
            // The previous newest line takes over the time left on its flash and becomes the older
            // line, and the new line starts a full 3-second flash.
            ShanTime3 = ShanTime1;
            ShanTime1 = 3f;
            KingdomMessage1.text = KingdomMessage2.text;
            if (info.aliance_tag == "")
            {
                KingdomMessage2.text = "[" + ExlDataMgr.GetText(1844) + "]" + info.role_name + ": " + GetContent(info);
            }
            else
            {
                KingdomMessage2.text = "[" + ExlDataMgr.GetText(1844) + "](" + info.aliance_tag + ") " + info.role_name + ": " + GetContent(info);
            }
        }
        else if (info.type == (int)EPBChatType.PBType_Alliance)
        {
            ShanTime4 = ShanTime2;
            ShanTime2 = 3f;
            AllianceMessage1.text = AllianceMessage2.text;
            if (info.aliance_tag == "")
            {
                AllianceMessage2.text = "[" + ExlDataMgr.GetText(1013) + "]" + info.role_name + ": " + GetContent(info);
            }
            else
            {
                AllianceMessage2.text = "[" + ExlDataMgr.GetText(1013) + "](" + info.aliance_tag + ") " + info.role_name + ": " + GetContent(info);
            }
        }
        else if (info.type == (int)EPBChatType.PBType_Peer)
        {
            // The unread badge sums private chats, pending friend invitations and chat-room
            // messages.
            MessageNum.text = (Game.ChatMgr.ContactChatCount + Game.FriendMgr.BeiyaoqingList.Count + Game.ChatMgr.ChatRoomChatCount).ToString();
            ShowMessageAnimation();
        }
    }

    /// <summary>
    /// 获取消息内容
    /// </summary>
    /// <param name="msm"></param>
    /// <returns></returns>
    private string GetContent(PBChatMessage msm) {
        // Only plain text is shown as is; other display types are turned into text by
        // Chating.getContent.
        if (msm.display_type == (int)EPBChatDisplayType.Text)
        {
            return msm.content;
        }
        return Chating.getContent(msm);
    }

    /// <summary>
    /// Counts changes in steps: each update for a friend in the list moves the count up or down by
    /// one, depending on the online flag the list now holds.
    /// </summary>
    private void Online(long id)
    {
        foreach (S2CFriendInfo temp in Game.FriendMgr.FriendList)
        {
            if (temp.role_id == id)
            {
                if (temp.online)
                {
                    online++;
                }
                else {
                    online--;
                }
                // Subtracts the player's own entry; a count of zero or one gives "0".
                if (online>=1)
                {
                    OnLineNum.text = (online - 1).ToString();
                    if (online - 1 > 0)
                    {
                        ContactAnimation.SetActive(true);
                        ContactIcon.SetActive(false);
                    }
                    else
                    {
                        ContactAnimation.SetActive(false);
                        ContactIcon.SetActive(true);
                    }
                    
                }
                else
                {
                    OnLineNum.text = "0";
                }
            }
        }
    }

    /// <summary>
    /// Full recount from the friend list; the other handlers only add or remove one from this
    /// count.
    /// </summary>
    private void ShowOnline() {
        online = 0;
        foreach (S2CFriendInfo temp in Game.FriendMgr.FriendList)
        {
            if (temp.online)
            {
                online++;
            }
        }
        if (online >= 1)
        {
            OnLineNum.text = (online - 1).ToString();
            if (online - 1 > 0)
            {
                ContactAnimation.SetActive(true);
                ContactIcon.SetActive(false);
            }
            else
            {
                ContactAnimation.SetActive(false);
                ContactIcon.SetActive(true);
            }
        }
        else
        {
            OnLineNum.text = "0";
        }
    }

    private void ShowAccept() {
        MessageNum.text = (Game.ChatMgr.ContactChatCount + Game.FriendMgr.BeiyaoqingList.Count + Game.ChatMgr.ChatRoomChatCount).ToString();
        ShowMessageAnimation();
    }

    /// <summary>
    /// num replaces the private chat count; the other two terms are read fresh.
    /// </summary>
    private void ShowMessageNum(int num)
    {
        MessageNum.text = (num+Game.FriendMgr.BeiyaoqingList.Count+Game.ChatMgr.ChatRoomChatCount).ToString();
        ShowMessageAnimation();
    }

    /// <summary>
    /// num replaces the chat-room count.
    /// </summary>
    private void ShowRoomMessageNum(int num)
    {
        MessageNum.text = (num + Game.FriendMgr.BeiyaoqingList.Count + Game.ChatMgr.ContactChatCount).ToString();
        ShowMessageAnimation();
    }

    void DeleteFriend(long id)
    {
        ShowOnline();
        MessageNum.text = (Game.ChatMgr.ContactChatCount + Game.FriendMgr.BeiyaoqingList.Count + Game.ChatMgr.ChatRoomChatCount).ToString();
        ShowMessageAnimation();
    }

    /// <summary>
    /// Parses the badge text, so the badge must hold a plain number when this runs. It is called
    /// only after a fresh sum has been written, never on the "99+" text.
    /// </summary>
    void ShowMessageAnimation() {
        int temp = int.Parse(MessageNum.text);
        if (temp>=1)
        {
            Messageicon.SetActive(false);
            MessageAnimation.SetActive(true);
        }
        else {
            Messageicon.SetActive(true);
            MessageAnimation.SetActive(false);
        }
        // Counts of 100 or more are shown as "99+", after the icon has been switched.
        if (temp>=100)
        {
            MessageNum.text = "99+";
        }
    }

    void FriendUpdate(S2CFriendInfo info)
    {
        // Only adds: a friend going offline here leaves the count unchanged until Online or
        // ShowOnline runs.
        if (info.online)
        {
            online++;
        }
        if (online >= 1)
        {
            OnLineNum.text = (online - 1).ToString();
            if (online - 1 > 0)
            {
                ContactAnimation.SetActive(true);
                ContactIcon.SetActive(false);
            }
            else
            {
                ContactAnimation.SetActive(false);
                ContactIcon.SetActive(true);
            }
        }
        else
        {
            OnLineNum.text = "0";
        }
    }

    /// <summary>
    /// The world flag is always shown at first; the label and state follow membership, with the
    /// alliance button when the player is in an alliance.
    /// </summary>
    void InitBtns()
    {
        AllianceFlag.gameObject.SetActive(false);
        KingdomFlag.gameObject.SetActive(true);
        if (Game.AlliancesMgr.AllianceState)
        {
            curBtnState = (int)enumButtonState.AllianceChatButton;
            BtnLabel.text = ExlDataMgr.GetText(1845);
        }
        else
        {
            curBtnState = (int)enumButtonState.KingdomChatButton;
            BtnLabel.text = ExlDataMgr.GetText(1844);
        }
    }

    void AllianceJoinOrCreatSucc()
    {
        InitBtns();
    }

    void AllianceDisMiss() {
        InitBtns();
        SetPoaition();
    }

    /// <summary>
    /// 切换联盟和世界频道按钮
    /// </summary>
    public void ClickAllianceOrWorldBtn()
    {
        // A click while Worldteleport is open only closes it, and the channel stays unchanged.
        if (Worldteleport.Instance != null)
        {
            Destroy(Worldteleport.Instance.gameObject);
            return;
        }
        if (curBtnState == (int)enumButtonState.AllianceChatButton)
        {
            curBtnState = (int)enumButtonState.KingdomChatButton;
            KingdomPanel.SetActive(true);
            AlliancePanel.SetActive(false);
            BtnLabel.text = ExlDataMgr.GetText(1844);
        }
        else if (curBtnState == (int)enumButtonState.KingdomChatButton)
        {
            curBtnState = (int)enumButtonState.AllianceChatButton;
            KingdomPanel.SetActive(false);
            AlliancePanel.SetActive(true);
            BtnLabel.text = ExlDataMgr.GetText(1845);
        }
    }


    /// <summary>
    /// 世界聊天
    /// </summary>
    void ClickWorld()
    {
        WorldUIMain.Instance.CloseAllUIPanel();

        if (Worldteleport.Instance != null)
        {
            Destroy(Worldteleport.Instance.gameObject);
            return;
        }
        ComponentBase component = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatRoom", 0);
        if (component == null)
        {
            return;
        }
        ChatRoom chatRoomUI = (ChatRoom)component;
        chatRoomUI.ClickKingdom();
    }

    /// <summary>
    /// 联盟聊天
    /// </summary>
    void ClickAlliance()
    {
        WorldUIMain.Instance.CloseAllUIPanel();

        if (Worldteleport.Instance != null)
        {
            Destroy(Worldteleport.Instance.gameObject);
            return;
        }
        // JoinAlliance can lag behind AllianceState, so both are checked before opening the
        // alliance tab.
        if (JoinAlliance)
        {
            ComponentBase component = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatRoom", 0);
            if (component == null)
            {
                return;
            }
            ChatRoom chatRoomUI = (ChatRoom)component;
            if (Game.AlliancesMgr.AllianceState)
            {
                chatRoomUI.ClickAlliance();
            }
        }
        else if (!Game.AlliancesMgr.AllianceState)
        {
            GameObject prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinTipUI", false, true, true);
            GameObject ui = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, prefab);
        }

    }

    /// <summary>
    /// 联盟聊室
    /// </summary>
    public void ClickChatroom()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        ComponentBase component = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatRoom", 0);
        if (component == null)
        {
            return;
        }
        ChatRoom chatRoomUI = (ChatRoom)component;
        chatRoomUI.ClickChatRoom();
    }

    /// <summary>
    /// 切换聊天版面
    /// </summary>
    /// <param name="index"></param>
    public void ChangeChatTable(int index)
    {
        if (index == (int)enumChatKingdomAlliance.KingdomChat)
        {
            uiCenterOnChild.CenterOn(KingdomPanel.transform);
        }
        else if (index == (int)enumChatKingdomAlliance.AllianceChat)
        {
            uiCenterOnChild.CenterOn(AlliancePanel.transform);
        }
    }


    void AlliancemessageClear()
    {
        InitChatUI();
    }

    /// <summary>
    /// 点击好友按钮
    /// </summary>
    public void ClickContact()
    {
        WorldUIMain.Instance.CloseAllUIPanel();

        // Updates the player's own friend entry with the current total power before sorting, so
        // the own entry ranks by live power.
        foreach (S2CFriendInfo temp in Game.FriendMgr.FriendList)
        {
            if (temp.role_id == Game.Instance.ClientRoleInfo.role_id)
            {
                temp.power = (int)Singleton<Game>.Instance.GetTotalPower();
            }
        }

        // Sorts by power, highest first.
        Game.FriendMgr.FriendList.Sort(ScoutByPower);

        ComponentBase component = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatManage", 0);
        if (component == null)
        {
            return;
        }
        ChatManage chatManageUI = (ChatManage)component;
        chatManageUI.InitChatManage(null);
        // The title is created once and then reused. Its reference is to a child of the first
        // opened panel.
        if (uiTitle == null)
        {
            GameObject uiTitleObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true, true);
            uiTitle = NGUITools.AddChild(component.gameObject, uiTitleObj).GetComponent<CommonUITitleSmall>();
        }
        uiTitle.Init(ExlDataMgr.GetText(1834), 0, false);
    }

    public void setchatips(bool temp)
    {
    }


    /// <summary>
    /// Comparison for List.Sort: higher power first. On equal power, 1 is returned when b is the
    /// player, so the player sorts after others with the same power. Two entries both belonging to
    /// the player compare as 1 in both directions, which is not a consistent order.
    /// </summary>
    public static int ScoutByPower(S2CFriendInfo a, S2CFriendInfo b)
    {
        if (a.power < b.power)
        {
            return 1;

        }
        else if (a.power == b.power)
        {
            if (b.role_id == Game.Instance.ClientRoleInfo.role_id)
            {
                return 1;
            }
            return 0;
        }
        else
        {
            return -1;
        }

    }

    /// <summary>
    /// 获取面板类型
    /// </summary>
    void GetPanelType()
    {
        // Called when centring finishes; the centred panel must carry a ChatMsgPanelType.
        uiCenterOnChild.centeredObject.GetComponent<ChatMsgPanelType>().GetPanelType();
    }

    /// <summary>
    /// 设置聊天界面header的背景图
    /// </summary>
    /// <param name="type">类型 </param>
    public void SetChatFlag(int type)
    {
        if (type == 1)
        {
            KingdomFlag.gameObject.SetActive(true);
            AllianceFlag.gameObject.SetActive(false);
        }
        else if (type == 2)
        {
            KingdomFlag.gameObject.SetActive(false);
            AllianceFlag.gameObject.SetActive(true);
        }
    }
}
