/*
 * Creates or edits a bookmark for a world position. Init converts the given unit coordinates to
 * view coordinates, then shows them with the name. The radio buttons pick the category. OnConfirm
 * sends an add when id is -1, or an edit otherwise, with the stored view coordinates, then closes
 * the window.
 */
using UnityEngine;

public class WorldCollectEditUI : ComponentBase
{
    public UILabel Des;
    public UILabel Name;

    private int id;
    private int collectType = 1;
    private int x = -1;
    private int y = -1;

    public void Init(int x, int y, string name, int id = -1)
    {
        this.id = id;
        WorldUnit unit = World.TransformUnitToViewUnit(x, y);
        this.x = unit.x;
        this.y = unit.y;
        Des.text = " X:" + this.x + "    Y:" + this.y;
        Name.text = name;
    }

    void OnRadioBtnClick(int id)
    {
        collectType = id;
    }

    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }

    public void OnConfirm()
    {
        if (id == -1)
        {
            GameSendMsg.C2SBookMarkAdd(Name.text, collectType, x, y);
        }
        else
        {
            GameSendMsg.C2SBookMarkEdit(id,Name.text, collectType, x, y);
        }

        WorldUIMain.Instance.CloseWindowsBase();
    }
}
