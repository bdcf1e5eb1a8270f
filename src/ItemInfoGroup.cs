/*
 * Fills one of two ItemInfoItem slots: slot 0 while it is inactive, otherwise slot 1, storing the
 * id in ItemId and passing allianceItemQua to InitItemList as its third argument.
 */
using UnityEngine;

public class ItemInfoGroup : MonoBehaviour
{
	public ItemInfoItem[] Iteminfo;

	public int[] ItemId;

	public ItemInfoGroup()
	{
		ItemId = new int[2];
	}

	public void InitItemInfo(int itemid, int itemstate, int allianceItemQua = 1)
	{
		int num = 0;
		if (!Iteminfo[num].gameObject.activeSelf)
		{
			Iteminfo[num].gameObject.SetActive(true);
		}
		else
		{
			num = 1;
		}
		ItemId[num] = itemid;
		if (!Iteminfo[num].gameObject.activeSelf)
		{
			Iteminfo[num].gameObject.SetActive(true);
		}
		Iteminfo[num].InitItemList(itemid, itemstate, allianceItemQua);
	}
}
