/*
 * Fills one reward row: icon, name label, count label and an optional overlay label. The three
 * InitItemList overloads apply the same display rules and differ only in where the item id and
 * count come from. The two string overloads take "id:count" text, and the PBReward overload reads
 * arg1 and arg2 and takes its icon from RewardTools. SetItemNameLabPosition places the overlay
 * label at one of nine spots chosen by the item table.
 */
using System;
using net_pb;
using UnityEngine;

public class Paypackage_info : MonoBehaviour
{
	public UITexture IconSpr;

	public UILabel Goldpackage_DescLabel;

	public UILabel GoldPackage_Count;

	public GameObject fangkuang;

	public UILabel ItemNameLab;

	private void Start()
	{
	}

	public void InitItemList(string itemStr)
	{
		string[] parts = itemStr.Split(new char[]
		{
			':'
		});
		int itemId = 0;
		int itemCount = 0;
		// Text that does not split into exactly two parts leaves id and count at 0, so item 0 is
		// looked up. Two parts that are not integers make int.Parse throw.
		if (parts.Length == 2)
		{
			itemId = int.Parse(parts[0]);
			itemCount = int.Parse(parts[1]);
		}
		string itemRes = ExlField_Item.GetItemRes(itemId);
		this.IconSpr.mainTexture = GameAssetCache.LoadTexture(itemRes, true, true, true);
		// For items whose type state is true, the count goes into the name and the count label
		// shows x1. Otherwise the name gets count 0 and the label shows the real count, for
		// example "x5".
		if (ExlField_Item.GetItemTypeState(itemId))
		{
			this.Goldpackage_DescLabel.text = ExlField_Item.GetItemName(itemId, itemCount);
			this.GoldPackage_Count.text = string.Format("x{0}", "1");
		}
		else
		{
			this.Goldpackage_DescLabel.text = ExlField_Item.GetItemName(itemId, 0);
			this.GoldPackage_Count.text = string.Format("x{0}", itemCount);
		}
		// A show-num of "-1" hides the overlay. An integer value is formatted by
		// GameCoinUtil.ToQianFenHaoString, and any other text is shown unchanged.
		string itemShowNum = ExlField_Item.GetItemShowNum(itemId);
		if (itemShowNum == "-1")
		{
			this.ItemNameLab.gameObject.SetActive(false);
		}
		else
		{
			int showNum = -1;
			this.SetItemNameLabPosition(ExlField_Item.GetItemFormat(itemId));
			this.ItemNameLab.gameObject.SetActive(true);
			if (int.TryParse(itemShowNum, out showNum))
			{
				this.ItemNameLab.text = GameCoinUtil.ToQianFenHaoString(showNum);
			}
			else
			{
				this.ItemNameLab.text = itemShowNum;
			}
		}
	}

	/// <summary>
	/// Same result as the single-argument overload; depth is not read.
	/// </summary>
	public void InitItemList(string itemStr, int depth)
	{
		string[] parts = itemStr.Split(new char[]
		{
			':'
		});
		int itemId = 0;
		int itemCount = 0;
		if (parts.Length == 2)
		{
			itemId = int.Parse(parts[0]);
			itemCount = int.Parse(parts[1]);
		}
		string itemRes = ExlField_Item.GetItemRes(itemId);
		this.IconSpr.mainTexture = GameAssetCache.LoadTexture(itemRes, true, true, true);
		if (ExlField_Item.GetItemTypeState(itemId))
		{
			this.Goldpackage_DescLabel.text = ExlField_Item.GetItemName(itemId, itemCount);
			this.GoldPackage_Count.text = string.Format("x{0}", "1");
		}
		else
		{
			this.Goldpackage_DescLabel.text = ExlField_Item.GetItemName(itemId, 0);
			this.GoldPackage_Count.text = string.Format("x{0}", itemCount);
		}
		string itemShowNum = ExlField_Item.GetItemShowNum(itemId);
		if (itemShowNum == "-1")
		{
			this.ItemNameLab.gameObject.SetActive(false);
		}
		else
		{
			int showNum = -1;
			this.SetItemNameLabPosition(ExlField_Item.GetItemFormat(itemId));
			this.ItemNameLab.gameObject.SetActive(true);
			if (int.TryParse(itemShowNum, out showNum))
			{
				this.ItemNameLab.text = GameCoinUtil.ToQianFenHaoString(showNum);
			}
			else
			{
				this.ItemNameLab.text = itemShowNum;
			}
		}
	}

	/// <summary>
	/// Takes the icon path from RewardTools; arg1 is cast to int as the item id and arg2 is the
	/// count.
	/// </summary>
	public void InitItemList(PBReward reward)
	{
		string rewardIconPath = RewardTools.GetRewardIconPath(reward).ToString();
		this.IconSpr.mainTexture = GameAssetCache.LoadTexture(rewardIconPath, true, true, true);
		int itemId = (int)reward.arg1;
		int itemCount = reward.arg2;
		if (ExlField_Item.GetItemTypeState(itemId))
		{
			this.Goldpackage_DescLabel.text = ExlField_Item.GetItemName(itemId, itemCount);
			this.GoldPackage_Count.text = string.Format("x{0}", "1");
		}
		else
		{
			this.Goldpackage_DescLabel.text = ExlField_Item.GetItemName(itemId, 0);
			this.GoldPackage_Count.text = string.Format("x{0}", itemCount);
		}
		string itemShowNum = ExlField_Item.GetItemShowNum(itemId);
		if (itemShowNum == "-1")
		{
			this.ItemNameLab.gameObject.SetActive(false);
		}
		else
		{
			int showNum = -1;
			this.SetItemNameLabPosition(ExlField_Item.GetItemFormat(itemId));
			this.ItemNameLab.gameObject.SetActive(true);
			if (int.TryParse(itemShowNum, out showNum))
			{
				this.ItemNameLab.text = GameCoinUtil.ToQianFenHaoString(showNum);
			}
			else
			{
				this.ItemNameLab.text = itemShowNum;
			}
		}
	}

	/// <summary>
	/// Fixed chest icon and text with an empty count label, used for the extra ZZZZPayPackage row.
	/// </summary>
	public void showfaerie()
	{
		this.IconSpr.mainTexture = GameAssetCache.LoadTexture("Textures/Item/GoldChest", true, true, true);
		this.Goldpackage_DescLabel.text = ExlDataMgr.GetText(2915);
		this.GoldPackage_Count.text = string.Empty;
	}

	/// <summary>
	/// Value 0 centres the label. Values 1 to 8 go clockwise from top-centre, at 15 units
	/// vertically and 18 horizontally. Right-pivoted spots sit on the right side and left-pivoted
	/// spots on the left. Values outside 0–8 keep the previous pivot and position.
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
