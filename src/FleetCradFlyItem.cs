/*
 * Fills one row of up to three plane slots from Game.FleetCardMgr.GetNewAllPlane(). Rows are
 * numbered from 1, and a row's first plane index is (rows - 1) * 3.
 */
using UnityEngine;

public class FleetCradFlyItem : MonoBehaviour
{

    public GameObject IsTitleShow;

    public FleetFlyItemElement FlyElement1;
    public FleetFlyItemElement FlyElement2;
    public FleetFlyItemElement FlyElement3;
    public GameObject Plane1StarLv;
    public GameObject Plane2StarLv;
    public GameObject Plane3StarLv;
    private int _Rows;

    public void FlyInit(int rows)
    {
        this._Rows = rows;
        // Counts the planes left after this row, where a negative result means the list ends
        // inside the row. Example: with 7 planes, row 3 gives 7 - 9 = -2 and a start index of 6,
        // so 3 + (-2) = 1 slot is filled, with plane 6. Row 0 returns without touching any slot.
        int num = Game.FleetCardMgr.GetNewAllPlane().Count - this._Rows * 3;
        int num2 = 0;
        if (this._Rows == 0)
        {
            return;
        }
        if (this._Rows == 1)
        {
            num2 = this._Rows * 3;
            num2 -= 3;
        }
        else
        {
            num2 = this._Rows * 3;
            num2 -= 3;
        }
        if (num >= 0)
        {
            for (int i = 0; i < 3; i++)
            {
                this.SetFlyInfo(num2 + i, i);
            }
        }
        else
        {
            for (int i = 0; i < num + 3; i++)
            {
                this.SetFlyInfo(num2 + i, i);
            }
        }
    }

    /// <summary>
    /// Maps slots 0, 1 and 2 to the three elements, activating each one before its Init; other
    /// index values do nothing. Slots that are not filled are never deactivated here.
    /// </summary>
    private void SetFlyInfo(int flyindex, int index)
    {
        if (index == 0)
        {
            FlyElement1.gameObject.SetActive(true);
            FlyElement1.Init(flyindex);
        }
        else if (index == 1)
        {
            FlyElement2.gameObject.SetActive(true);
            FlyElement2.Init(flyindex);
        }
        else if (index == 2)
        {
            FlyElement3.gameObject.SetActive(true);
            FlyElement3.Init(flyindex);
        }
    }

}
