/*
 * Sets the popup manager's open flag on start; on disable, clears it and calls OverCallNext with
 * CallType.
 */
using UnityEngine;
using net_pb;

public class PopupOverCall : MonoBehaviour {
    [SerializeField]
    public int CallType;
    void Start () {
        Game.PopupControlMgr.NowOpen = true;
    }

    void OnDisable()
    {
        Game.PopupControlMgr.NowOpen = false;
        Game.PopupControlMgr.OverCallNext(CallType);
    }
}
