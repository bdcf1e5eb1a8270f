/*
 * Shows a description tip anchored to this object while it is pressed and closes it on release,
 * with index choosing which description is used.
 */
using UnityEngine;

public class DockClickTips : MonoBehaviour {
    public int index;

    public void ClickUP()
    {
        DesTipMgr.CloseTip();
    }

    void ShowDes()
    {
        string ransackDes = string.Empty;
        // An index outside 1 to 6 leaves ransackDes at its initial value.
        switch (index)
        {
            case 1:
                ransackDes = string.Empty;
            break;
            case 2:
                ransackDes = string.Empty;
                break;
            case 3:
                ransackDes = string.Empty;
                break;
            case 4:
                ransackDes = string.Empty;
                break;
            case 5:
                ransackDes = string.Empty;
                break;
            case 6:
                ransackDes = string.Empty;
            break;
        }
        DesTipMgr.OnenTip(string.Empty, ransackDes, gameObject, new Vector3(30f, 7f, 0f), false, true);
    }


    public void ClickDown()
    {
        ShowDes();
    }

}
