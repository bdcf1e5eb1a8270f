/*
 * Shows one item as a list row and handles its use and buy buttons. InitItemList reads the item's
 * table row to set the icon, name colour and text, count label, description and gold cost, and
 * sets the button according to the state argument. It then calls InitItemCount, which looks for
 * the item in the player's item list and in AirPlaneMgr's material list to show how many are
 * owned. For states 2 and 3, InitItemCount also switches the row between use and buy.
 * ItemBtnBgSprChange sets BuyItem, which ClickItemBtn reads to decide whether to check gold before
 * forwarding ItemId to FunctionSendMessage. GetItem and GetItem2 send a direct purchase request,
 * with a confirmation step first when role data flag 209 is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemInfo : MonoBehaviour
{
	public int ItemStyle;

	public int ItemExt;

	public UITexture IconSpr;

	public UILabel NameLab;

	public UILabel RewardCount;

	public UILabel DecLab;

	public UILabel BtnLab;

	public UILabel UseGold;

	public UILabel OwnUnm;

	public UIButton UseItemBtn;

	public GameObject CostGold;

	public GameObject ItemUIObj;

	public GameObject FunctionSendMessage;

	public string FunctionName;

	public int ItemId;

	public int ItemRank;

	public int Index;

	public UISprite Bg;

	public GameObject FreeBtn;

	private int GoldCost;

	/// <summary>
	/// Set only by ItemBtnBgSprChange: false for state 1 and true for any other state.
	/// </summary>
	private bool BuyItem;

	/// <summary>
	/// Colour of OwnUnm when the owned count is not zero.
	/// </summary>
	private Color Green = new Color(0.23921569f, 0.85882354f, 0.16078432f, 1f);

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Sends "ClickUseItem" whatever FunctionName holds.
	/// </summary>
	private void ClickItemUseBtn()
	{
		if (FunctionSendMessage != null)
		{
			FunctionSendMessage.SendMessage("ClickUseItem", ItemId, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// The gold check applies only when BuyItem is true: with GoldCost 500 and gold 300 it pushes
	/// message -10100 and stops, but with BuyItem false the same numbers go through.
	/// ItemCommon.GoldCost is written before SendMessage so the receiver can read it, and
	/// "ClickUseSpeedItem" also passes BuyItem to QueueTimeSpeedUp.UseGold.
	/// </summary>
	private void ClickItemBtn()
	{
		if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold && BuyItem)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false);
			return;
		}
		if (FunctionSendMessage != null)
		{
			ItemCommon.GoldCost = GoldCost;
			if (FunctionName == "ClickUseSpeedItem")
			{
				QueueTimeSpeedUp.UseGold = BuyItem;
			}
			FunctionSendMessage.SendMessage(FunctionName, ItemId, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// State 1 gives the use-style sprites and clears BuyItem; every other value gives the
	/// buy-style sprites and sets BuyItem.
	/// </summary>
	private void ItemBtnBgSprChange(int state)
	{
		if (state == 1)
		{
			UseItemBtn.normalSprite = "TY-ANlv-xiao";
			UseItemBtn.hoverSprite = "TY-ANlv-xiao";
			UseItemBtn.pressedSprite = "TY-ANlv-xiao-01";
			BuyItem = false;
		}
		else
		{
			UseItemBtn.normalSprite = "TY-ANhuang-xiao";
			UseItemBtn.hoverSprite = "TY-ANhuang-xiao";
			UseItemBtn.pressedSprite = "TY-ANhuang-xiao-01";
			BuyItem = true;
		}
	}

	/// <summary>
	/// ItemState picks the button setup (0, 1 and 3 here; 2 and 3 also in InitItemCount), and an
	/// ext of 1 forces the use button visible.
	/// </summary>
	public void InitItemList(int itemId, int ItemState = 0, int ext = 0)
	{
		ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
		if (row != null)
		{
			// The quality background is set only when IFSell is 1 and the quality is 1 to 5;
			// otherwise Bg is not touched and keeps its earlier state.
			int num = (int)row.GetRowField(ExlField_Item.ItemQuality);
			if ((int)row.GetRowField(ExlField_Item.IFSell) == 1 && num != -1)
			{
				switch (num)
				{
				case 1:
					Bg.gameObject.SetActive(true);
					Bg.spriteName = "FJ-tongyong_bai";
					break;
				case 2:
					Bg.gameObject.SetActive(true);
					Bg.spriteName = "FJ-tongyong_lv";
					break;
				case 3:
					Bg.gameObject.SetActive(true);
					Bg.spriteName = "FJ-tongyong_lan";
					break;
				case 4:
					Bg.gameObject.SetActive(true);
					Bg.spriteName = "FJ-tongyong_zi";
					break;
				case 5:
					Bg.gameObject.SetActive(true);
					Bg.spriteName = "FJ-tongyong_jin";
					break;
				}
			}
		}
		if (UseItemBtn != null)
		{
			// Gives each row's button a unique name, for example item 1001 gives "UseItemBtn1001".
			UseItemBtn.gameObject.name = "UseItemBtn" + itemId;
		}
		ItemId = itemId;
		ItemStyle = ItemState;
		ItemExt = ext;
		ItemRank = ExlField_Item.GetItemRank(ItemId);
		// These defaults stay only if InitItemCount finds no matching entry.
		OwnUnm.text = "0";
		OwnUnm.color = Color.white;
		ExlRow row2 = ExlDataMgr.Item.GetRowById(ItemId);
		if (row2 != null)
		{
			string itemRes = ExlField_Item.GetItemRes(ItemId);
			IconSpr.mainTexture = GameAssetCache.LoadTexture(itemRes, true, true, true);
			// For these items the translated name is a format string that takes the owned count,
			// and RewardCount shows the same count.
			if (ExlField_Item.GetItemTypeState(ItemId))
			{
				// ItemColor holds 0–255 channels separated by '|': "255|128|0" gives (1, 0.502,
				// 0).
				string[] array = row2.GetRowField(ExlField_Item.ItemColor).ToString().Split('|');
				NameLab.color = new Color(float.Parse(array[0]) / 255f, float.Parse(array[1]) / 255f, float.Parse(array[2]) / 255f);
				NameLab.text = string.Format(ExlDataMgr.GetTranslation(row2.GetRowField(ExlField_Item.ItemName).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(ItemId)));
				LayoutFormat((int)row2.GetRowField(ExlField_Item.Format));
				RewardCount.text = GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(ItemId));
			}
			else
			{
				string[] array2 = row2.GetRowField(ExlField_Item.ItemColor).ToString().Split('|');
				NameLab.color = new Color(float.Parse(array2[0]) / 255f, float.Parse(array2[1]) / 255f, float.Parse(array2[2]) / 255f);
				NameLab.text = ExlDataMgr.GetTranslation(row2.GetRowField(ExlField_Item.ItemName).ToString());
				// A ShowNum of "-1" hides the count. Text without '%' is translated first. A
				// result that parses as an int is formatted with ToQianFenHaoString, and anything
				// else is shown as it is.
				string text = row2.GetRowField(ExlField_Item.ShowNum).ToString();
				if (text == "-1")
				{
					RewardCount.gameObject.SetActive(false);
				}
				else
				{
					if (!text.Contains("%"))
					{
						text = ExlDataMgr.GetTranslation(text);
					}
					int result = -1;
					RewardCount.gameObject.SetActive(true);
					LayoutFormat((int)row2.GetRowField(ExlField_Item.Format));
					if (int.TryParse(text, out result))
					{
						RewardCount.text = GameCoinUtil.ToQianFenHaoString(result);
					}
					else
					{
						RewardCount.text = text;
					}
				}
			}
			string translation = ExlDataMgr.GetTranslation(row2.GetRowField(ExlField_Item.ItemDescription).ToString());
			// A translated description of "0" means there is no description.
			if (translation == "0")
			{
				DecLab.text = string.Empty;
			}
			else
			{
				DecLab.text = translation;
			}
			GoldCost = (int)row2.GetRowField(ExlField_Item.Cost);
			UseGold.text = GameCoinUtil.ToQianFenHaoString(GoldCost);
			// In state 1 the cost and free button are hidden, the button gets the use look with
			// text 8, and under TagIndex 5 GetMainCityLevel may show FreeBtn again based on the
			// count text.
			if (ItemState == 1)
			{
				if (CostGold != null)
				{
					CostGold.SetActive(false);
				}
				if (FreeBtn != null)
				{
					FreeBtn.SetActive(false);
				}
				if (Game.ItemsMgr.TagIndex == 5)
				{
					GetMainCityLevel(RewardCount.text);
				}
				ItemBtnBgSprChange(1);
				if (BtnLab != null)
				{
					BtnLab.text = ExlDataMgr.GetText(8);
				}
			}
			else if (ItemState == 0)
			{
				if (FreeBtn != null)
				{
					FreeBtn.SetActive(false);
				}
				if (CostGold != null)
				{
					CostGold.SetActive(true);
				}
				// In state 0 the cost is shown, the button gets the buy look and its label is
				// cleared.
				ItemBtnBgSprChange(0);
				if (BtnLab != null)
				{
					BtnLab.text = string.Empty;
				}
			}
			else if (ItemState == 3)
			{
				if (BtnLab != null)
				{
					BtnLab.text = string.Empty;
				}
			}
			// IFUse 0 hides the button only in state 1, and the ext check comes after it, so an
			// ext of 1 overrides that hiding.
			int num4 = (int)row2.GetRowField(ExlField_Item.IFUse);
			UseItemBtn.gameObject.SetActive(true);
			if (num4 == 0 && ItemState == 1)
			{
				UseItemBtn.gameObject.SetActive(false);
			}
			if (ext == 1)
			{
				UseItemBtn.gameObject.SetActive(true);
			}
		}
		// Runs even when the item has no table row.
		InitItemCount(ItemState);
	}

	/// <summary>
	/// -1 or any value outside 0–8 leaves the label as it is. 0 centres it. 1–8 place it around the
	/// centre at ±30 in x and ±25 in y, with the pivot on the matching side, for example 2 gives a
	/// right pivot at (30, 25).
	/// </summary>
	public void LayoutFormat(int Index)
	{
		if (Index == -1)
		{
			return;
		}
		switch (Index)
		{
		case 0:
			RewardCount.pivot = UIWidget.Pivot.Center;
			RewardCount.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
			break;
		case 1:
			RewardCount.pivot = UIWidget.Pivot.Center;
			RewardCount.gameObject.transform.localPosition = new Vector3(0f, 25f, 0f);
			break;
		case 2:
			RewardCount.pivot = UIWidget.Pivot.Right;
			RewardCount.gameObject.transform.localPosition = new Vector3(30f, 25f, 0f);
			break;
		case 3:
			RewardCount.pivot = UIWidget.Pivot.Right;
			RewardCount.gameObject.transform.localPosition = new Vector3(30f, 0f, 0f);
			break;
		case 4:
			RewardCount.pivot = UIWidget.Pivot.Right;
			RewardCount.gameObject.transform.localPosition = new Vector3(30f, -25f, 0f);
			break;
		case 5:
			RewardCount.pivot = UIWidget.Pivot.Center;
			RewardCount.gameObject.transform.localPosition = new Vector3(0f, -25f, 0f);
			break;
		case 6:
			RewardCount.pivot = UIWidget.Pivot.Left;
			RewardCount.gameObject.transform.localPosition = new Vector3(-30f, -25f, 0f);
			break;
		case 7:
			RewardCount.pivot = UIWidget.Pivot.Left;
			RewardCount.gameObject.transform.localPosition = new Vector3(-30f, 0f, 0f);
			break;
		case 8:
			RewardCount.pivot = UIWidget.Pivot.Left;
			RewardCount.gameObject.transform.localPosition = new Vector3(-30f, 25f, 0f);
			break;
		}
	}

	/// <summary>
	/// If the item is owned and CanUse passes, the row is set to use mode with FunctionName
	/// "ClickUseItem"; otherwise it is set to buy mode with "ClickBuyItem". ClickItemBtn later
	/// sends that name.
	/// </summary>
	private void ItemCommonState(int itemNum)
	{
		if (itemNum > 0 && CanUse(ItemId))
		{
			CostGold.SetActive(false);
			ItemBtnBgSprChange(1);
			BtnLab.text = ExlDataMgr.GetText(8);
			FunctionName = "ClickUseItem";
		}
		else
		{
			CostGold.SetActive(true);
			ItemBtnBgSprChange(0);
			BtnLab.text = string.Empty;
			FunctionName = "ClickBuyItem";
		}
	}

	/// <summary>
	/// Ids 30–32 are never usable here; any other id needs ItemBoxUse of at least 1.
	/// </summary>
	private bool CanUse(int ItemId)
	{
		if (ItemId >= 30 && ItemId <= 32)
		{
			return false;
		}
		ExlRow row = ExlDataMgr.Item.GetRowById(ItemId);
		int num = (int)row.GetRowField(ExlField_Item.ItemBoxUse);
		if (num < 1)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Same use/buy switch as ItemCommonState, but FunctionName is left unchanged.
	/// </summary>
	private void ItemQueueTimeUpdate(int itemNum)
	{
		if (itemNum > 0)
		{
			CostGold.SetActive(false);
			ItemBtnBgSprChange(1);
			BtnLab.text = ExlDataMgr.GetText(8);
		}
		else
		{
			CostGold.SetActive(true);
			ItemBtnBgSprChange(0);
			BtnLab.text = string.Empty;
		}
	}

	/// <summary>
	/// Turns the row on first so that the not-found branch can turn it off again. Neither loop
	/// breaks, so every match in either list is applied and the last one decides the label and
	/// state. Items where GetItemTypeState is true show "1" instead of the real count.
	/// </summary>
	private void InitItemCount(int ItemState)
	{
		base.gameObject.SetActive(true);
		bool flag = false;
		using (List<net_pb.PBItem>.Enumerator enumerator = Game.ItemsMgr.ItemAllList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				net_pb.PBItem current = enumerator.Current;
				if (current.item_id != ItemId)
				{
					continue;
				}
				flag = true;
				if (ExlField_Item.GetItemTypeState(ItemId))
				{
					OwnUnm.text = "1";
					OwnUnm.color = Green;
				}
				else
				{
					OwnUnm.text = current.num.ToString();
					if (current.num == 0)
					{
						OwnUnm.color = Color.white;
					}
					else
					{
						OwnUnm.color = Green;
					}
				}
				if (ItemState == 2)
				{
					ItemCommonState(current.num);
				}
				if (ItemState == 3)
				{
					ItemQueueTimeUpdate(current.num);
				}
			}
		}
		using (List<net_pb.PBItem>.Enumerator enumerator2 = Game.AirPlaneMgr.AirMaterialList.GetEnumerator())
		{
			while (enumerator2.MoveNext())
			{
				net_pb.PBItem current2 = enumerator2.Current;
				if (current2.item_id != ItemId)
				{
					continue;
				}
				flag = true;
				if (ExlField_Item.GetItemTypeState(ItemId))
				{
					OwnUnm.text = "1";
					OwnUnm.color = Green;
				}
				else
				{
					OwnUnm.text = current2.num.ToString();
					if (current2.num == 0)
					{
						OwnUnm.color = Color.white;
					}
					else
					{
						OwnUnm.color = Green;
					}
				}
				if (ItemState == 2)
				{
					ItemCommonState(current2.num);
				}
				if (ItemState == 3)
				{
					ItemQueueTimeUpdate(current2.num);
				}
			}
		}
		// When no entry matches: state 1 hides the row and reports ItemDestroyTabel to ItemUIObj.
		// State 2 hides the row only if the item exists and IFSell is not 1, and otherwise shows
		// it in buy mode. State 3 shows the buy look.
		if (!flag)
		{
			if (ItemState == 1)
			{
				base.gameObject.SetActive(false);
				ItemUIObj.SendMessage("ItemDestroyTabel", ItemId, SendMessageOptions.DontRequireReceiver);
			}
			if (ItemState == 2)
			{
				ExlRow rowById = ExlDataMgr.Item.GetRowById(ItemId);
				if (rowById != null && (int)rowById.GetRowField(ExlField_Item.IFSell) != 1)
				{
					base.gameObject.SetActive(false);
				}
				else
				{
					ItemCommonState(0);
				}
			}
			if (ItemState == 3)
			{
				ItemQueueTimeUpdate(0);
			}
		}
	}

	public void LockClick()
	{
	}

	/// <summary>
	/// Applies only if Str contains text 2000173 or 2000051. It parses Str from index 3 onward as a
	/// level and shows FreeBtn when the CVBase building is below that level, for example parsed 12
	/// with building level 10 shows it.
	/// </summary>
	private void GetMainCityLevel(string Str)
	{
		if (Str.Contains(ExlDataMgr.GetText(2000173)) || Str.Contains(ExlDataMgr.GetText(2000051)))
		{
			CityBuildingMgr buildingInfoByType = CityMainManager.Instance.GetBuildingInfoByType(BuildingType.CVBase);
			int num = int.Parse(Str.Substring(3));
			if (buildingInfoByType.BuildingInfo.level < num)
			{
				FreeBtn.SetActive(true);
			}
			else
			{
				FreeBtn.SetActive(false);
			}
		}
		else
		{
			FreeBtn.SetActive(false);
		}
	}

	/// <summary>
	/// A reduced setup covering icon, name, description and cost, with no background, layout or
	/// button state.
	/// </summary>
	public void InitSingleItem(int itemid)
	{
		ItemId = itemid;
		ExlRow row = ExlDataMgr.Item.GetRowById(ItemId);
		if (row != null)
		{
			string itemRes = ExlField_Item.GetItemRes(ItemId);
			IconSpr.mainTexture = GameAssetCache.LoadTexture(itemRes, true, true, true);
			string[] array = row.GetRowField(ExlField_Item.ItemColor).ToString().Split('|');
			NameLab.color = new Color(float.Parse(array[0]) / 255f, float.Parse(array[1]) / 255f, float.Parse(array[2]) / 255f);
			NameLab.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString());
			string translation = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString());
			if (translation == "0")
			{
				DecLab.text = string.Empty;
			}
			else
			{
				DecLab.text = translation;
			}
			GoldCost = (int)row.GetRowField(ExlField_Item.Cost);
			UseGold.text = GameCoinUtil.ToQianFenHaoString(GoldCost);
		}
		InitSingleNum();
	}

	/// <summary>
	/// Checks ItemAllList only and stops at the first match; with no match OwnUnm is left
	/// unchanged.
	/// </summary>
	public void InitSingleNum()
	{
		using (List<net_pb.PBItem>.Enumerator enumerator = Game.ItemsMgr.ItemAllList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				net_pb.PBItem current = enumerator.Current;
				if (current.item_id == ItemId)
				{
					OwnUnm.text = current.num.ToString();
					if (current.num == 0)
					{
						OwnUnm.color = Color.white;
						break;
					}
					OwnUnm.color = Green;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Unlike ClickItemBtn, this checks gold against GoldCost without regard to BuyItem. When
	/// RoleData[209] is nonzero, it shows confirmation text 222 formatted with the cost, with
	/// GetItem2 as its callback.
	/// </summary>
	public void GetItem()
	{
		if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false);
		}
		else if (Singleton<Game>.Instance.RoleData[209] != 0L)
		{
			new MessageCase().Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)), WorldUIMain.Instance.CenterCityUI, GetItem2, null, null, null, string.Empty, 0);
		}
		else
		{
			GetItem2(null);
		}
	}

	/// <summary>
	/// Opens LittleLoading with 10f before sending the buy request for ItemId; obj is not used.
	/// </summary>
	public void GetItem2(object obj)
	{
		LittleLoading.Open(10f);
		GameSendMsg.C2SItemBuy(ItemId);
	}
}
