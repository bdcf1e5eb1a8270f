/*
 * A prompt that opens the rename window on OK and hands it this prompt's object through
 * StrongholdUI, or closes through CloseUIWindow.
 */
using UnityEngine;

public class ChatChangeNameTips : ComponentBase
{
    public void ClickOk()
    {
        ComponentBase cb = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Base/StrongholdChangeName", 0);
        if (cb == null)
        {
            return;
        }
        ((StrongholdChangeName)cb).StrongholdUI = gameObject;
    }
    public void ClickClose()
    {
        WorldUIMain.Instance.CloseUIWindow();
    }
}
