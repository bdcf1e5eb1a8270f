using UnityEngine;

public class PushNotificationPanel : ComponentBase
{
	public UITable PushItemParent;

	/// <summary>
	/// Items are added on every enable and old ones are never removed, so showing the panel again
	/// adds another full set of items.
	/// </summary>
	private void OnEnable()
	{
		this.ShowItems();
	}

	private void ShowItems()
	{
		ExlData pushType = ExlDataMgr.PushType;
		GameObject original = GameAssetCache.LoadPrefab("Prefabs/PushNotificationPrefab/PushNotificationItem", false, true, true) as GameObject;
		UIScrollView component = this.PushItemParent.transform.parent.GetComponent<UIScrollView>();
		for (int i = 0; i < pushType.GetRowCount(); i++)
		{
			ExlRow rowByIndex = pushType.GetRowByIndex(i);
			if (rowByIndex != null)
			{
				GameObject gameObject = NGUITools.AddChild(this.PushItemParent.gameObject, original);
				gameObject.name = "PushNotificationItem" + i;
				gameObject.GetComponent<UIDragScrollView>().scrollView = component;
				PushNotificationItem component2 = gameObject.GetComponent<PushNotificationItem>();
				component2.InitPushData(rowByIndex);
			}
		}
		this.PushItemParent.RepositionLate();
		component.RepositionLate();
	}
}
