/*
 * When OnSpeedUp is invoked, opens the common item window in building speed-up mode, and does
 * nothing if the window fails to open.
 */
using UnityEngine;
using net_pb;

public class CityBuildingSpeedUpUI : MonoBehaviour
{

    private void OnSpeedUp()
    {
        ComponentBase ui = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon", ActiveHideType.EAllHide);
        if (ui == null)
        {
            return;
        }
        (ui as ItemCommon).InitItemCommon((int)ItemUseAction.SPEED_BUILDING, null, null);
    }

}
