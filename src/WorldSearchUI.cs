/*
 * Dialog where the player types map coordinates and confirms an action on them. `Init` adds the
 * handler to call and sets the button text. `OnGoto` validates the input, converts the view
 * coordinates to unit coordinates, calls the handler and closes the window. Every rejection pushes
 * its own message id instead.
 */
using UnityEngine;

public class WorldSearchUI : ComponentBase
{
    public UIInput xInput;
    public UIInput yInput;
    public UILabel BtnLabel;


    private WorldSearchDel WorldSearchEvt;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="del">点击执行的委托</param>
    /// <param name="btnName">按钮的描述</param>
    public void Init(WorldSearchDel del, string btnName)
    {
        // Uses `+=`, so each `Init` call adds one more handler to those already attached.
        WorldSearchEvt += del;
        BtnLabel.text = btnName;
    }

    void OnEnable()
    {
        // The fields are cleared each time the window is shown.
        xInput.value = string.Empty;
        yInput.value = string.Empty;
    }

    void OnGoto()
    {
        if (!string.IsNullOrEmpty(xInput.value) && !string.IsNullOrEmpty(yInput.value))
        {
            int x = -1;
            int y = -1;
            if (!int.TryParse(xInput.value,out x) || !int.TryParse(yInput.value,out y))
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127015, false);
                return;
            }

            // Accepted view ranges are x 1–1024 and y 1–2048.
            if (x <= 0 || x>1024 || y<=0 || y>2048)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127016, false);
                return;
            }

            // The player's own city tile is rejected, except when the button shows text 1072.
            if(BtnLabel.text != ExlDataMgr.GetText(1072) && GetSelfPostion(x, y))
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127017, false);
                return;
            }

            // Handlers receive unit coordinates, not the typed view coordinates. The window closes
            // even when no handler is attached.
            if (WorldSearchEvt != null)
            {
                WorldUnit un = World.TransformViewUnitToUnit(x, y);
                WorldSearchEvt(un.x, un.y);
            }

            WorldUIMain.Instance.CloseWindowsBase(null);
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127018, false);
        }
    }

    /// <summary>
    /// Converts view → unit → land and compares the result with the player's city point. It returns
    /// true only when both coordinates match.
    /// </summary>
    private bool GetSelfPostion(int x,int y)
    {
        WorldUnit unit = World.TransformViewUnitToUnit(x, y);
        WorldUnit landUnit = World.TransformUnitToLand(unit.x, unit.y);
        if (landUnit.x.Equals(Singleton<Game>.Instance.ClientRoleInfo.point.x) && landUnit.y.Equals(Singleton<Game>.Instance.ClientRoleInfo.point.y))
        {
            return true;
        }
        return false;
    }

    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }


    public delegate void WorldSearchDel(int x, int y);

}
