/*
 * Button handlers for the VIP quest panel.
 */
using UnityEngine;

public class VIPQuests : ComponentBase 
{
    // 点击详细信息按钮
    public void ClickInfoBtn()
    {
        // Opens the main VIP panel and initialises it. Nothing happens if it fails to open.
        ComponentBase compBase = WorldUIMain.Instance.OpenCommonUIPanelBase(@"Prefabs/VIP/VIPUI");
        if (compBase == null)
        {
            return;
        }
        VIPUI vipMainMenu = (VIPUI)compBase;
		vipMainMenu.InitVIP();
    }

    // 点击激活按钮
    public void ClickActivatebtn()
    {
        ComponentBase compBase = WorldUIMain.Instance.OpenUIWindowBase(@"Prefabs/Items/ItemCommon");
        if (compBase == null)
        {
            return;
        }
        ItemCommon itemCommon = (ItemCommon)compBase;
		// Uses the same item window mode 2 as VIPDetailItem.ClickActive.
		itemCommon.InitItemCommon(2,null,null);
    }
	
	public void CloseUIWindow()
	{
		WorldUIMain.Instance.CloseUIWindow(0);
	}
}
