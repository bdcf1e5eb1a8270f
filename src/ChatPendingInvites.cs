/*
 * Fills a scrolling list with the friend applications held by Game.FriendMgr. BeiyaoqingList rows
 * get ShowButtons and YaoqingList rows get ShowButtons2. ShowInvites throws away every row and
 * builds them again on enable, on Init and on each of the two update events. The handlers are
 * added in OnEnable and removed in OnDisable, so a hidden panel stops rebuilding. Init also stores
 * the chat screen object and passes it to the title.
 */
using UnityEngine;

/// <summary>
/// Friend invitations of the chat room screen: those received (accept or reject) above those sent
/// (revoke). The list is rebuilt whenever either list changes.
/// </summary>
public class ChatPendingInvites : ComponentBase
{
    public GameObject chattitle;
    public GameObject ListParent;
    public UIScrollView scrollview;
    public GameObject YaoqingItem;
    GameObject chatroom;

    void OnEnable()
    {
        Singleton<Game>.Instance.FriendBeiyaoqingUpdate += new Game.OnS2CFriendBeiyaoqingUpdate(ShowInvites);
        Singleton<Game>.Instance.FriendYaoqingUpdate += new Game.OnS2CFriendYaoqingUpdate(ShowInvites);
        ShowInvites();
    }

    void OnDisable()
    {
        // Removal works with new delegate objects because delegates are compared by target and
        // method; without it the disabled panel would stay subscribed.
        Singleton<Game>.Instance.FriendBeiyaoqingUpdate -= new Game.OnS2CFriendBeiyaoqingUpdate(ShowInvites);
        Singleton<Game>.Instance.FriendYaoqingUpdate -= new Game.OnS2CFriendYaoqingUpdate(ShowInvites);
    }

    public void Init(GameObject obj)
    {
        chatroom = obj;
        if (chattitle != null)
        {
            chattitle.GetComponent<ChatTitle>().InitTitle(chatroom);
        }
        ShowInvites();
    }

    void ShowInvites()
    {
        // Without a parent or a row template no rows can be built, so the existing rows are left
        // as they are.
        if (ListParent == null || YaoqingItem == null)
        {
            return;
        }
        // Clearing before adding keeps repeated rebuilds from stacking duplicate rows.
        NGUITools.ClearChildren(ListParent.transform, false);
        foreach (net_pb.S2CFriendApply friend in Game.FriendMgr.BeiyaoqingList)
        {
            AddItem(friend).ShowButtons();
        }
        foreach (net_pb.S2CFriendApply friend in Game.FriendMgr.YaoqingList)
        {
            AddItem(friend).ShowButtons2();
        }
        // The table is laid out once, after all rows of both lists have been added.
        UITable table = ListParent.GetComponent<UITable>();
        if (table != null)
        {
            table.Reposition();
        }
    }

    ChatYaoqing AddItem(net_pb.S2CFriendApply friend)
    {
        GameObject item = NGUITools.AddChild(ListParent, YaoqingItem);
        // Each copy is activated, so an inactive template still yields visible rows.
        item.SetActive(true);
        UIDragScrollView drag = item.GetComponent<UIDragScrollView>();
        if (drag != null)
        {
            // Tying the row to the shared scroll view lets a drag on the row scroll the list.
            drag.scrollView = scrollview;
        }
        ChatYaoqing yaoqing = item.GetComponent<ChatYaoqing>();
        yaoqing.Init(friend);
        return yaoqing;
    }
}
