/*
 * Fills a scrollable table with one PushNotificationItem per PushType table row each time the
 * panel is enabled.
 */
using UnityEngine;

public class PushNotificationPanel : ComponentBase
{
	public UITable PushItemParent;

	/// <summary>
	/// Items are rebuilt on every enable; old ones are removed first, so showing the panel again
	/// replaces the previous set of items.
	/// </summary>
	private void OnEnable()
	{
		this.ShowItems();
	}

	private void ShowItems()
	{
		// Walks from the last child down and destroys only children that carry a
		// PushNotificationItem. Any other children stay in place.
		for (int j = this.PushItemParent.transform.childCount - 1; j >= 0; j--)
		{
			Transform child = this.PushItemParent.transform.GetChild(j);
			if (child.GetComponent<PushNotificationItem>() != null)
			{
				NGUITools.Destroy(child.gameObject);
			}
		}
		ExlData pushType = ExlDataMgr.PushType;
		GameObject original = GameAssetCache.LoadPrefab("Prefabs/PushNotificationPrefab/PushNotificationItem", false, true, true) as GameObject;
		UIScrollView component = this.PushItemParent.transform.parent.GetComponent<UIScrollView>();
		for (int i = 0; i < pushType.GetRowCount(); i++)
		{
			ExlRow rowByIndex = pushType.GetRowByIndex(i);
			if (rowByIndex != null)
			{
				GameObject gameObject = NGUITools.AddChild(this.PushItemParent.gameObject, original);
				// Names use the row index, so skipped null rows leave gaps such as
				// PushNotificationItem0 followed by PushNotificationItem2.
				gameObject.name = "PushNotificationItem" + i;
				gameObject.GetComponent<UIDragScrollView>().scrollView = component;
				PushNotificationItem component2 = gameObject.GetComponent<PushNotificationItem>();
				component2.InitPushData(rowByIndex);
			}
		}
		// Both layouts are deferred until after the new items are set up.
		this.PushItemParent.RepositionLate();
		component.RepositionLate();
	}
}
