/*
 * Holds the player's bag in _ItemAll, kept in ascending rank order from ExlField_Item, plus five
 * group lists that InitItemGroup derives from it using each item's ItemGroup table field. InitItem
 * inserts a full bag's items but does not build the groups, so the groups stay as they were until
 * InitItemGroup runs. ItemUpdate applies one server change, then regroups and notifies
 * Game.S2CItemUpdate itself. C2S_OPEN_ITEM_GROUP clears the new flags in the group chosen by
 * TagIndex and reports to the server when any flag was set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using net_pb;
using UnityEngine;

/// <summary>
/// Plain data holder; this code only stores one and returns it through the UpdataItem property.
/// </summary>
public class UpdataItem
{
    public int ItemID;
    public int addOrdel;
    public GameObject ItemPos;
    public GameObject ItemParent;
    public bool TreasureChests;
}
public class ItemMgr
{
    private List<PBItem> _ItemAll = new List<PBItem>();

	private List<PBItem> _SpecialItem = new List<PBItem>();

	private List<PBItem> _ResourcesItem = new List<PBItem>();

	private List<PBItem> _SpeedUpItem = new List<PBItem>();

	private List<PBItem> _WarItem = new List<PBItem>();

	private List<PBItem> _TreasuresItem = new List<PBItem>();

    /// <summary>
    /// Selects the group in C2S_OPEN_ITEM_GROUP. The values 1 to 5 map to the special, resources,
    /// speed-up, war and treasure lists, and any other value selects none.
    /// </summary>
    public int TagIndex;
    
    /// <summary>
    /// Built fresh by each ItemUpdate call and also read by UpdateItems for the count check and the
    /// notification.
    /// </summary>
    private PBItem NewItem;

    private UpdataItem _updataItem;

    public List<PBItem> ItemAllList
    {
        get
        {
            return _ItemAll;
        }
        set
        {
            _ItemAll = value;
        }
    }

    /// <summary>
    /// An id of zero or below returns false without a scan, and null entries are skipped.
    /// </summary>
    public bool ContainsItemById(int itemId)
    {
        if (itemId <= 0)
            return false;

        foreach (PBItem item in ItemAllList)
        {
            if (item != null && item.item_id == itemId)
            {
                return true;
            }
        }

        return false;
    }

	/// <summary>
	/// Returns the num of the first entry with this id, or 0 when the bag has none.
	/// </summary>
	public int ItemOwnCount(int ItemId)
	{
		foreach (PBItem item in ItemAllList)
		{
			if (item.item_id == ItemId)
			{
                return item.num;
			}
		}
		return 0;
	}

	public void ItemUpdate(S2CItemUpdate itemUpdate)
	{
        bool TsHave = false;

        NewItem = new PBItem();
        NewItem.item_id = itemUpdate.item_id;
        NewItem.num = itemUpdate.num;
        NewItem.destroy_time = itemUpdate.destroy_time;
        NewItem.is_new = itemUpdate.is_new;

		// At most one entry is updated, since the loop stops at the first matching id. Only an
		// unmatched id is inserted as a new entry.
		foreach (PBItem item in this._ItemAll)
		{
            if (item.item_id == NewItem.item_id)
			{
                TsHave = true;
                
                UpdateItems(item, NewItem);
                break;
			}
		}

        if (!TsHave)
        {
            AddItemAllList(NewItem);
            InitItemGroup();
            Game.S2CItemUpdate(NewItem.item_id);
        }
	}

    /// <summary>
    /// Inserts before the first entry of strictly higher rank, so equal ranks keep their arrival
    /// order. For example, with ranks 1, 3, 3, 5 a new rank-3 item lands at index 3, before the 5.
    /// Null entries are passed over.
    /// </summary>
    private void AddItemAllList(PBItem item)
    {
        if (item == null)
            return;

        int itemRank = ExlField_Item.GetRankById(item.item_id);

        PBItem item2 = null;

        for (int i = 0; i < ItemAllList.Count; i++)
        {
            item2 = ItemAllList[i];
            if (item2 == null)
                continue;

            int rankitem2 = ExlField_Item.GetRankById(item2.item_id);
            if (rankitem2 > itemRank)
            {
                ItemAllList.Insert(i, item);
                return;
            }
        }

        ItemAllList.Add(item);
    }

    private void UpdateItems(PBItem itemOne, PBItem newItem)
    {
        // A count of zero or less removes the entry, and any other count updates the existing
        // object in place. The removal happens inside ItemUpdate's foreach, which breaks right
        // after this call so the list is not enumerated further.
        if (NewItem.num <= 0)
        {
            ItemAllList.Remove(itemOne);
        }
        else
        {
            itemOne.destroy_time = newItem.destroy_time;
            itemOne.num = newItem.num;
            itemOne.is_new = newItem.is_new;
        }
        InitItemGroup();
        Game.S2CItemUpdate(NewItem.item_id);
    }

    public void ClearItemAllList()
    {
        if (this.ItemAllList.Count != 0)
            this.ItemAllList.Clear();
    }

	public void InitItem(PBAllBags allBags)
	{
		foreach (PBItem item in allBags.items)
		{
			AddItemAllList(item);
		}
	}

	/// <summary>
	/// Rebuilds all five groups from scratch in _ItemAll order. An item with no table row, or with
	/// a group outside the five, is left out of every group.
	/// </summary>
	public void InitItemGroup()
	{
		if (this.SpecialItem.Count != 0)
			this.SpecialItem.Clear();
		if (this.ResourcesItem.Count != 0)
			this.ResourcesItem.Clear();
		if (this.SpeedUpItem.Count != 0)
			this.SpeedUpItem.Clear();
		if (this.WarItem.Count != 0)
			this.WarItem.Clear();
        if (this.TreasuresItem.Count != 0)
            this.TreasuresItem.Clear();

		foreach (PBItem item in this.ItemAllList)
		{
			ExlRow itemrow = ExlDataMgr.Item.GetRowById(item.item_id);
			if (itemrow != null)
			{
				int group = (int)itemrow.GetRowField(ExlField_Item.ItemGroup);
                if (group == (int)enum_itemgroup.Specialitems)
				{
					this.SpecialItem.Add(item);
				}
                else if (group == (int)enum_itemgroup.ResourcesItems)
				{
					this.ResourcesItem.Add(item);
				}
                else if (group == (int)enum_itemgroup.SpeedUpItems)
				{
					this.SpeedUpItem.Add(item);
				}
                else if (group == (int)enum_itemgroup.WarIsItems)
				{
					this.WarItem.Add(item);
				}
                else if (group == (int)enum_itemgroup.TreasureItems)
                {
                    this.TreasuresItem.Add(item);
                }
			}
		}
        GameDebug.Log("ItemAllList:" + ItemAllList.Count, "MyDebug=");
        GameDebug.Log("SpecialItem:" + SpecialItem.Count, "MyDebug=");
        GameDebug.Log("ResourcesItem:" + ResourcesItem.Count, "MyDebug=");
        GameDebug.Log("SpeedUpItem:" + SpeedUpItem.Count, "MyDebug=");
        GameDebug.Log("WarItem:" + WarItem.Count, "MyDebug=");
        GameDebug.Log("TreasuresItem:" + TreasuresItem.Count, "MyDebug=");
	}

    public List<PBItem> SpecialItem
	{
		get
		{
			return _SpecialItem;
		}
		set
		{
			_SpecialItem = value;
		}
	}

    public List<PBItem> ResourcesItem
	{
		get
		{
			return _ResourcesItem;
		}
		set
		{
			_ResourcesItem = value;
		}
	}

    public List<PBItem> SpeedUpItem
	{
		get
		{
			return _SpeedUpItem;
		}
		set
		{
			_SpeedUpItem = value;
		}
	}

    public List<PBItem> WarItem
	{
		get
		{
			return _WarItem;
		}
		set
		{
			_WarItem = value;
		}
	}

    public List<PBItem> TreasuresItem
    {
        get
        {
            return _TreasuresItem;
        }
        set
        {
            _TreasuresItem = value;
        }
    }

    public UpdataItem UpdataItem
    {
        get
        {
            return _updataItem;
        }
        set
        {
            _updataItem = value;
        }
    }

    /// <summary>
    /// 打开了道具界面某组
    /// </summary>
    public void C2S_OPEN_ITEM_GROUP()
    {
        List<PBItem> list = null;

        if(Game.ItemsMgr.TagIndex == 1)
        {
            list = Game.ItemsMgr.SpecialItem;

        }
        else if (Game.ItemsMgr.TagIndex == 2)
        {
            list = Game.ItemsMgr.ResourcesItem;
        }
        else if (Game.ItemsMgr.TagIndex == 3)
        {
            list = Game.ItemsMgr.SpeedUpItem;
        }
        else if (Game.ItemsMgr.TagIndex == 4)
        {
            list = Game.ItemsMgr.WarItem;
        }
        else if (Game.ItemsMgr.TagIndex == 5)
        {
            list = Game.ItemsMgr.TreasuresItem;
        }

        bool ifHaveNew = false;
        if (list != null)
        {

            // Each item flagged new is cleared and reported to Game. The server message is sent
            // once, and only if at least one flag changed.
            list.ForEach(item =>
            {
                if (item.is_new == true)
                {
                    item.is_new = false;
                    Game.C2CItemUpdate(item.item_id);
                    ifHaveNew = true;
                }
            });
        }

        if (ifHaveNew == true)
        {
            GameSendMsg.C2S_OPEN_ITEM_GROUP(Game.ItemsMgr.TagIndex);
        }
    }
}
