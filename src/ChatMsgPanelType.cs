using UnityEngine;

/// <summary>
/// Marks a panel of the chat bar with its channel (1 world, 2 alliance); when the bar centres the
/// panel, the bar shows that channel's flag.
/// </summary>
public class ChatMsgPanelType : MonoBehaviour
{
    public int PanelType = 1;

    public void GetPanelType()
    {
        if (ChatUI.Instance != null)
        {
            ChatUI.Instance.SetChatFlag(PanelType);
        }
    }
}
