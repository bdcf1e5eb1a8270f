/*
 * Holds two click handlers for close buttons that route through WorldUIMain. UICloseButton either
 * replaces all open panels with a named panel or closes the last one, and then moves the
 * new-player guide forward. UICommonCloseButton closes the window and can notify a target object
 * by SendMessage.
 */
using UnityEngine;

#region 关闭窗口桥梁按钮
// 关闭窗口桥梁按钮
public class UICloseButton : MonoBehaviour 
{       
    public string NextCommonPanel = string.Empty;
    public string NextPanel = string.Empty;
    public ClosePanelEnum CloseEnum;

    //关闭当前窗口
    void OnClick()
    {
        DoClick();
    }

    /// <summary>
    /// NextPanel wins over NextCommonPanel, and if both are empty only the last panel is closed
    /// using CloseEnum; the weak guide is hidden first in every case.
    /// </summary>
    public void DoClick()
    {
        WorldUIMain.Instance.HideWeakGuide();
        if (!string.IsNullOrEmpty(NextPanel))
        {
            WorldUIMain.Instance.CloseAllUIPanel();
            WorldUIMain.Instance.OpenMainFuncUIPanelBase(NextPanel);
        }
        else if (!string.IsNullOrEmpty(NextCommonPanel))
        {
            WorldUIMain.Instance.CloseAllUIPanel();
            WorldUIMain.Instance.OpenCommonUIPanelBase(NextCommonPanel, 0);
        }
        else
        {
            WorldUIMain.Instance.CloseLastUIPanel(CloseEnum);
        }
        
        //新手引导.进入下一个引导
        Game.C2CGuide();
    }

    public delegate void OnClickCloseDelegate(UnityEngine.Object parma);
    public OnClickCloseDelegate OnClickCloseEvent;
}
#endregion 

#region 关闭桥梁按钮
//关闭桥梁按钮

public class UICommonCloseButton : MonoBehaviour
{
    public GameObject SendMsgTarget;
    public string SendMsgTargetFunction = "CloseUIWindow";

    //关闭当前窗口
    void OnClick()
    {
        // The window is closed first; DontRequireReceiver then keeps a target that lacks the named
        // method from raising an error.
        WorldUIMain.Instance.CloseWindowsBase(null);

        if (SendMsgTarget != null)
        {
            SendMsgTarget.SendMessage(SendMsgTargetFunction, SendMessageOptions.DontRequireReceiver);
        }
    }
}
#endregion
