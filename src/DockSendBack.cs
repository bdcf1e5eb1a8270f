/*
 * Popup that stores a march id through InitSendBack and, when its button is pressed, sends a
 * request to bring that march home and closes itself.
 */
using UnityEngine;

public class DockSendBack : MonoBehaviour
{
    private int MarchID;

    public void InitSendBack(int id)
    {
        MarchID = id;
    }

    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseUIWindow((int)WorldUIMain.ModuleName.DockSendBack);
    }
    /// <summary>
    /// 返回按钮
    /// </summary>
    public void ClickSendBackBtn()
    {
        GameSendMsg.EmbassySendOneHome(MarchID);
        WorldUIMain.Instance.CloseUIWindow((int)WorldUIMain.ModuleName.DockSendBack);
    }
}
