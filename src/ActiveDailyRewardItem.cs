/*
 * Shows one reward item: its icon, name, count, quality frame and an optional small label.
 * InitActiveDailyRewardItem reads everything from the item table by id. Two private helpers pick
 * the frame sprite from the item's quality and place the small label according to the item's
 * format value.
 */
using UnityEngine;

public class ActiveDailyRewardItem : MonoBehaviour
{
	public UITexture IconSpr;
	public UILabel Goldpackage_DescLabel;
	public UILabel GoldPackage_Count;
	public GameObject fangkuang;
	public UISprite QualityBg;
	public UILabel ItemNameLab;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void InitActiveDailyRewardItem(int itemID = 0, int count = 0)
	{
		string itemRes = ExlField_Item.GetItemRes(itemID);
		this.IconSpr.mainTexture = GameAssetCache.LoadTexture(itemRes, true, true, true);
		// When the item's type state is true, the count goes into the name and the count label
		// shows x1. Otherwise the name gets 0 and the label shows the count, so 3 of such an item
		// reads x3.
		bool itemTypeState = ExlField_Item.GetItemTypeState(itemID);
		if (itemTypeState)
		{
			this.Goldpackage_DescLabel.text = ExlField_Item.GetItemName(itemID, count);
			this.GoldPackage_Count.text = string.Format("x{0}", "1");
		}
		else
		{
			this.Goldpackage_DescLabel.text = ExlField_Item.GetItemName(itemID, 0);
			this.GoldPackage_Count.text = string.Format("x{0}", count);
		}
		string itemShowNum = ExlField_Item.GetItemShowNum(itemID);
		// A show value of "-1" hides the label. A numeric value is formatted with
		// ToQianFenHaoString, and any other text is shown as is.
		bool flag = itemShowNum == "-1";
		if (flag)
		{
			this.ItemNameLab.gameObject.SetActive(false);
		}
		else
		{
			int num = -1;
			this.SetItemNameLabPosition(ExlField_Item.GetItemFormat(itemID));
			this.ItemNameLab.gameObject.SetActive(true);
			bool flag2 = int.TryParse(itemShowNum, out num);
			if (flag2)
			{
				this.ItemNameLab.text = GameCoinUtil.ToQianFenHaoString(num);
			}
			else
			{
				this.ItemNameLab.text = itemShowNum;
			}
		}
		bool flag3 = this.QualityBg != null;
		if (flag3)
		{
			this.QualityBg.spriteName = this.GetQuality(itemID);
		}
	}

	/// <summary>
	/// Qualities 1 to 5 each map to a frame sprite; any other quality gives an empty sprite name.
	/// </summary>
	private string GetQuality(int itemID)
	{
		string result = string.Empty;
		int itemQua = ExlField_Item.GetItemQua(itemID);
		switch (itemQua)
		{
		case 1:
			result = "FJ-tongyong_bai";
			break;
		case 2:
			result = "FJ-tongyong_lv";
			break;
		case 3:
			result = "FJ-tongyong_lan";
			break;
		case 4:
			result = "FJ-tongyong_zi";
			break;
		case 5:
			result = "FJ-tongyong_jin";
			break;
		}
		return result;
	}

	/// <summary>
	/// 0 centres the label. Values 1 to 8 step clockwise round the centre, starting directly above
	/// it. Values 1 and 5 are centre-pivoted, 2 to 4 are right-pivoted at x=18 and 6 to 8 are
	/// left-pivoted at x=-18, with y set to 15, 0 or -15. Any other value keeps the previous pivot
	/// and position.
	/// </summary>
	private void SetItemNameLabPosition(int position)
	{
		switch (position)
		{
		case 0:
			this.ItemNameLab.pivot = UIWidget.Pivot.Center;
			this.ItemNameLab.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
			break;
		case 1:
			this.ItemNameLab.pivot = UIWidget.Pivot.Center;
			this.ItemNameLab.gameObject.transform.localPosition = new Vector3(0f, 15f, 0f);
			break;
		case 2:
			this.ItemNameLab.pivot = UIWidget.Pivot.Right;
			this.ItemNameLab.gameObject.transform.localPosition = new Vector3(18f, 15f, 0f);
			break;
		case 3:
			this.ItemNameLab.pivot = UIWidget.Pivot.Right;
			this.ItemNameLab.gameObject.transform.localPosition = new Vector3(18f, 0f, 0f);
			break;
		case 4:
			this.ItemNameLab.pivot = UIWidget.Pivot.Right;
			this.ItemNameLab.gameObject.transform.localPosition = new Vector3(18f, -15f, 0f);
			break;
		case 5:
			this.ItemNameLab.pivot = UIWidget.Pivot.Center;
			this.ItemNameLab.gameObject.transform.localPosition = new Vector3(0f, -15f, 0f);
			break;
		case 6:
			this.ItemNameLab.pivot = UIWidget.Pivot.Left;
			this.ItemNameLab.gameObject.transform.localPosition = new Vector3(-18f, -15f, 0f);
			break;
		case 7:
			this.ItemNameLab.pivot = UIWidget.Pivot.Left;
			this.ItemNameLab.gameObject.transform.localPosition = new Vector3(-18f, 0f, 0f);
			break;
		case 8:
			this.ItemNameLab.pivot = UIWidget.Pivot.Left;
			this.ItemNameLab.gameObject.transform.localPosition = new Vector3(-18f, 15f, 0f);
			break;
		}
	}
}
