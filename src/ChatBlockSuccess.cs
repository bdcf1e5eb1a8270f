/*
 * Shows the text confirming that a player was blocked, and closes the window on request.
 */
using UnityEngine;

public class ChatBlockSuccess : MonoBehaviour
{
    public UILabel Des;

    public void InitDes(string des)
    {
        Des.text = "您已成功屏蔽玩家 " + des;
    }

    public void Close()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
