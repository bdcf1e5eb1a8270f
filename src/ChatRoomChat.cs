/*
 * Shows one conversation chosen by InitChatRoom, which stores the type and id that later filter
 * events and address sends. For type 4 it draws the messages kept in Game.FriendMgr.FriendChatList
 * under the id. For the peer type it clears the list and asks the server for the record, and
 * ChatRoomMessageUpdate then replaces the rows with it. ChatUpdate appends live messages that
 * belong to this conversation, and room updates refresh only the welcome text.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

/// <summary>
/// Conversation with one friend (type 4) or one chat room (type 3): the title shows the name and online
/// state, the list the messages kept for the friend or the room's record asked of the server, and the input
/// sends to it; a room's welcome is shown as it changes and is edited from it.
/// </summary>
public class ChatRoomChat : ComponentBase
{
    public GameObject chattitle;
    public UILabel NameLabel;
    public UISprite OnLine;
    public UILabel WelcomeLabel;
    public GameObject ListParent;
    public UIScrollView scrollview;
    public GameObject ChatingItem;
    public UIInput input;

    GameObject chatroom;
    /// <summary>
    /// Type 4 and id 0 are used until InitChatRoom sets the conversation.
    /// </summary>
    int type = 4;
    long id = 0;

    void OnEnable()
    {
        Game.Instance.ChatUpdate += ChatUpdate;
        Game.Instance.ChatRoomMessageUpdate += ChatRoomMessageUpdate;
        // Unlike ChatRoom, enabling redraws nothing; the rows come only from InitChatRoom and the
        // events.
        Game.Instance.ChatRoomUpdate += ChatRoomUpdate;
    }

    void OnDisable()
    {
        Game.Instance.ChatUpdate -= ChatUpdate;
        Game.Instance.ChatRoomMessageUpdate -= ChatRoomMessageUpdate;
        Game.Instance.ChatRoomUpdate -= ChatRoomUpdate;
    }

    /// <summary>
    /// online is 1 for a friend who is on line; welcome is a room's welcome text, photo the head.
    /// </summary>
    public void InitChatRoom(GameObject obj, int chatType, string name, long chatId, string welcome, int online, string photo)
    {
        chatroom = obj;
        type = chatType;
        id = chatId;
        if (chattitle != null)
        {
            chattitle.GetComponent<ChatTitle>().InitTitle(chatroom);
        }
        if (NameLabel != null)
        {
            NameLabel.text = name;
        }
        if (OnLine != null)
        {
            // The online marker shows only when online is exactly 1.
            OnLine.gameObject.SetActive(online == 1);
        }
        if (WelcomeLabel != null)
        {
            WelcomeLabel.text = welcome;
        }
        if (ListParent == null)
        {
            return;
        }
        // Old rows are cleared so a reused panel does not keep the previous conversation.
        NGUITools.ClearChildren(ListParent.transform, false);
        List<PBChatMessage> list = null;
        // A friend with no stored entry makes TryGetValue return false, so the loop is skipped and
        // the list stays empty.
        if (type == 4 && Game.FriendMgr.FriendChatList.TryGetValue(id, out list))
        {
            foreach (PBChatMessage info in list)
            {
                AddChating(info);
            }
        }
        Reposition();
        // The record is requested after the local clear, and its reply replaces the rows in
        // ChatRoomMessageUpdate.
        if (type == (int)EPBChatType.PBType_Peer)
        {
            GameSendMsg.C2SChatRoomRecord(id, 50);//the last lines, as many as ChatMgr keeps of a channel
        }
    }

    void ChatUpdate(PBChatMessage info)
    {
        // For a friend conversation with id 7, a type 4 message counts if 7 sent it (role_id) or
        // received it (chatToRole), so both sides appear; a room message counts only if its
        // chatRoomId is 7.
        if ((type == 4 && info.type == type && (info.role_id == id || info.chatToRole == id)) || (type == (int)EPBChatType.PBType_Peer && info.type == type && info.chatRoomId == id))
        {
            AddChating(info);
            Reposition();
        }
    }

    void ChatRoomMessageUpdate(S2CChatRoomRecord info)
    {
        // Records for another room, records arriving in a friend conversation and records with no
        // list parent are ignored.
        if (type != (int)EPBChatType.PBType_Peer || info.chatRoom_id != id || ListParent == null)
        {
            return;
        }
        // The record replaces every row rather than being appended, so a repeated reply does not
        // duplicate messages.
        NGUITools.ClearChildren(ListParent.transform, false);
        foreach (PBChatMessage message in info.message)
        {
            AddChating(message);
        }
        Reposition();
    }

    void ChatRoomUpdate(S2CChatRoomInfo info)
    {
        // Only the welcome text changes; the name and online state keep what InitChatRoom set.
        if (type == (int)EPBChatType.PBType_Peer && info.chatRoom_id == id && WelcomeLabel != null)
        {
            WelcomeLabel.text = info.welcome;
        }
    }

    void AddChating(PBChatMessage info)
    {
        // The template and the parent are both checked here, so the event handlers can call this
        // safely even when no list exists.
        if (ChatingItem == null || ListParent == null)
        {
            return;
        }
        GameObject item = NGUITools.AddChild(ListParent, ChatingItem);
        item.SetActive(true);
        Chating chating = item.GetComponent<Chating>();
        if (chating.dragscrollview != null)
        {
            chating.dragscrollview.scrollView = scrollview;
        }
        chating.InitChating(info);
    }

    void Reposition()
    {
        if (ListParent == null)
        {
            return;
        }
        UITable table = ListParent.GetComponent<UITable>();
        if (table != null)
        {
            table.Reposition();
        }
    }

    void ClickEditWelcome()
    {
        // The editor receives the screen object given to InitChatRoom along with this room's id.
        var UIObj = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatEditWelcome", 0);
        if (UIObj == null)
        {
            return;
        }
        ((ChatEditWelcome)UIObj).InitEditWelcome(chatroom, id);
    }

    void ClickSend()
    {
        if (input == null || string.IsNullOrEmpty(input.value))
        {
            return;
        }
        // A friend is addressed through the fourth argument with -1 as the third, and a room
        // through the third; for id 7 that gives C2SChatSend(4, text, -1, 7) or C2SChatSend(type,
        // text, 7).
        if (type == 4)
        {
            GameSendMsg.C2SChatSend(type, input.value, -1, id);
        }
        else
        {
            GameSendMsg.C2SChatSend(type, input.value, id);
        }
        input.value = string.Empty;
    }
}
