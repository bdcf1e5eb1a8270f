/*
 * Detail popup that registers ClickClose with the back-button stack while enabled, pops it when
 * disabled, and destroys its own object when closed.
 */
using UnityEngine;

public class WorldLittleDiTuUIDetail:ComponentBase
{ private void OnEnable()
    {
        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PushUI(this, ClickClose);
        }
    }

    void OnDisable()
    {
        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PopUI();
        }
    }

    public void ClickClose()
    {
        Destroy(this.gameObject);
    }
}
