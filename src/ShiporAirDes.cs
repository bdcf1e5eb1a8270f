/*
 * ClickPhotoDown shows des as a tooltip offset from this object and ClickPhotoUp closes it; an
 * empty des or the text "null" shows nothing.
 */
using UnityEngine;


public class ShiporAirDes : MonoBehaviour {
    [HideInInspector]
    public string des;

    public void ClickPhotoDown() {
        this.ShowDes(des);
    }

    public void ClickPhotoUp() {
        this.HideDes();
    }

    private void ShowDes(string des) {
        if (des == string.Empty || des == "null") {
            return;
        }
        DesTipMgr.OnenTip(string.Empty, des, this.gameObject, new Vector3(-50, 50, 0), false, true);
    }

    private void HideDes() {
        DesTipMgr.CloseTip();
    }
}
