/*
 * Switches the chat screen between a message panel and a chat room panel. ShowChannel stores the
 * chosen channel in curType and in Game.ChatMgr.type, then rebuilds the message rows from the
 * manager's stored list. ChatUpdate appends a live message only when it is of curType and the
 * message panel is showing. Room rows are rebuilt from Game.ChatMgr.ChatRooms on every enable and
 * whenever a room is updated or deleted. Handlers are added in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

/// <summary>
/// Chat screen with three tabs: world (kingdom) and alliance show their channel's messages and send
/// into it; the chat room tab shows the contacts (ChatManage) and the player's rooms (a ChatContact row each, opening
/// the room's chat) and opens a room's creation and joining.
/// </summary>
public class ChatRoom : ComponentBase
{
    public GameObject MessagePanel;
    public GameObject ChatRoomPanel;
    public GameObject ListParent;
    public UIScrollView scrollview;
    public GameObject ChatingItem;
    public UIInput input;
    public GameObject RoomsParent;

    /// <summary>
    /// Starts on the kingdom channel, so text sent before any tab is clicked goes to kingdom chat.
    /// </summary>
    int curType = (int)EPBChatType.PBType_Kingdom;
    GameObject ChatContactPrefab;

    void Awake()
    {
        // Awake runs before OnEnable, so the prefab is loaded by the time ShowRooms uses it for
        // the room rows.
        ChatContactPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Chat/ChatContact", false, true, true);
    }

    void OnEnable()
    {
        Game.Instance.ChatUpdate += ChatUpdate;
        Game.Instance.ChatRoomUpdate += ChatRoomUpdate;
        Game.Instance.ChatRoomDeleteUpdate += ChatRoomDeleteUpdate;
        // Rooms are rebuilt on every enable because updates raised while the screen was disabled
        // were not received.
        ShowRooms();
    }

    void OnDisable()
    {
        Game.Instance.ChatUpdate -= ChatUpdate;
        Game.Instance.ChatRoomUpdate -= ChatRoomUpdate;
        Game.Instance.ChatRoomDeleteUpdate -= ChatRoomDeleteUpdate;
    }

    public void ClickKingdom()
    {
        ShowChannel((int)EPBChatType.PBType_Kingdom, Game.ChatMgr.KingdomChatList);
    }

    public void ClickAlliance()
    {
        ShowChannel((int)EPBChatType.PBType_Alliance, Game.ChatMgr.AllianceChatList);
    }

    public void ClickChatRoom()
    {
        SetActive(MessagePanel, false);
        SetActive(ChatRoomPanel, true);
        if (ChatRoomPanel != null)
        {
            // Passing true finds ChatManage even on an inactive child.
            ChatManage manage = ChatRoomPanel.GetComponentInChildren<ChatManage>(true);
            if (manage != null)
            {
                manage.InitChatManage(gameObject);
            }
        }
    }

    void ClickCreatRoom()
    {
        var UIObj = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatCreatRoom", 0);
        // Returning on null avoids calling Init on a null reference.
        if (UIObj == null)
        {
            return;
        }
        ((ChatCreatRoom)UIObj).Init(gameObject);
    }

    void ClickJoinRoom()
    {
        var UIObj = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Chat/ChatJoinRoom", 0);
        if (UIObj == null)
        {
            return;
        }
        ((ChatJoinRoom)UIObj).Init(gameObject);
    }

    void ShowChannel(int type, List<PBChatMessage> list)
    {
        curType = type;
        // The channel goes both to curType, which ChatUpdate and ClickSend read, and to
        // Game.ChatMgr.type.
        Game.ChatMgr.type = type;
        // The message panel must end up active, because ChatUpdate appends only while MessagePanel
        // is active.
        SetActive(ChatRoomPanel, false);
        SetActive(MessagePanel, true);
        if (ListParent == null)
        {
            return;
        }
        // Clearing and re-adding from the stored list means switching tabs never mixes rows from
        // two channels.
        NGUITools.ClearChildren(ListParent.transform, false);
        // A null list leaves the channel empty after the clear.
        if (list != null)
        {
            foreach (PBChatMessage info in list)
            {
                AddChating(info);
            }
        }
        Reposition();
    }

    void ChatRoomUpdate(S2CChatRoomInfo info)
    {
        ShowRooms();
    }

    void ChatRoomDeleteUpdate(PBLong info)
    {
        ShowRooms();
    }

    void ShowRooms()
    {
        if (RoomsParent == null)
        {
            return;
        }
        NGUITools.ClearChildren(RoomsParent.transform, false);
        foreach (S2CChatRoomInfo info in Game.ChatMgr.ChatRooms.Values)
        {
            GameObject item = NGUITools.AddChild(RoomsParent, ChatContactPrefab);
            // Each row is given this screen's object along with the room info.
            item.GetComponent<ChatContact>().InitRoom(gameObject, info);
        }
        // RoomsParent must carry a UIGrid, because the result is used without a null check.
        RoomsParent.GetComponent<UIGrid>().Reposition();
    }

    void ChatUpdate(PBChatMessage info)
    {
        // Messages of another channel, and any that arrive while the room panel is shown, are not
        // added.
        if (info.type == curType && MessagePanel != null && MessagePanel.activeSelf)
        {
            AddChating(info);
            Reposition();
        }
    }

    void AddChating(PBChatMessage info)
    {
        if (ChatingItem == null)
        {
            return;
        }
        // Each row is a copy of ChatingItem, activated and tied to the shared scroll view before
        // it is filled from the message.
        GameObject item = NGUITools.AddChild(ListParent, ChatingItem);
        item.SetActive(true);
        Chating chating = item.GetComponent<Chating>();
        if (chating.dragscrollview != null)
        {
            chating.dragscrollview.scrollView = scrollview;
        }
        chating.InitChating(info);
    }

    /// <summary>
    /// Called once after a batch of rows, so the layout runs once for each rebuild.
    /// </summary>
    void Reposition()
    {
        UITable table = ListParent.GetComponent<UITable>();
        if (table != null)
        {
            table.Reposition();
        }
    }

    void ClickSend()
    {
        // Empty or missing input sends nothing and leaves the field untouched.
        if (input == null || string.IsNullOrEmpty(input.value))
        {
            return;
        }
        // Only the channel type and text are passed; ChatRoomChat adds a room or friend id to the
        // same call.
        GameSendMsg.C2SChatSend(curType, input.value);
        input.value = string.Empty;
    }

    void SetActive(GameObject go, bool active)
    {
        // Skips null objects and objects already in the wanted state, so callers need no checks of
        // their own.
        if (go != null && go.activeSelf != active)
        {
            go.SetActive(active);
        }
    }
}
