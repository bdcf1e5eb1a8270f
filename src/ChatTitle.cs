using UnityEngine;

/// <summary>
/// Title bar of a chat sub-window opened from the chat room screen: back closes the sub-window and
/// shows the chat room again, close shuts every panel.
/// </summary>
public class ChatTitle : MonoBehaviour
{
    GameObject chatroom;

    public void InitTitle(GameObject obj)
    {
        chatroom = obj;
    }

    void ClickBack()
    {
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
        if (chatroom != null && !chatroom.activeSelf)
        {
            chatroom.SetActive(true);
        }
    }

    void ClickClose()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
    }
}
