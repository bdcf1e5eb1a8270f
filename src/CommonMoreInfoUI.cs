/*
 * Opens a window through WorldUIMain that shows a description text, and closes it through
 * CloseUIWindow(0).
 */
using UnityEngine;

public class CommonMoreInfoUI : ComponentBase {
	public	UILabel ContentLab;

	#region 初始化
	public void InitCommonMoreInfoUI(string desc,string title=""){
		ContentLab.text = desc;
	}
	/// <summary>
	/// 打开窗体
	/// </summary>
	public static void OpenCommonMoreInfoUI(string desc, string title = "Information")
	{
		ComponentBase ui = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/CommonPrefab/CommonMoreInfoUI");
		// A failed open leaves nothing to fill; otherwise the opened component must be a
		// CommonMoreInfoUI for the cast to succeed.
		if (ui == null) { return; }
		
		((CommonMoreInfoUI)ui).InitCommonMoreInfoUI(desc,title);
	}

	/// <summary>
	/// 关闭窗体。
	/// </summary>
	public void CloseUIWindow()
	{
		WorldUIMain.Instance.CloseUIWindow(0);
	}
	#endregion
}
