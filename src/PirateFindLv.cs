/*
 * Holds one row of the level picker, storing its level and showing it in the label.
 */
using UnityEngine;

public class PirateFindLv : MonoBehaviour 
{
    public UILabel LvLabel;

    [HideInInspector]
    public int Level;

    public void InitPirateFindLv(int lv)
    {
        this.Level = lv;
        LvLabel.text = ExlDataMgr.GetText(2147) + lv;
    }
}
