/*
 * Shows or hides a red dot that flags new items, either for one item cell, for a category bookmark
 * in the item UI, or for the main UI item entry, as chosen by ParentType. OnEnable subscribes
 * CheckNewItem to two item-update events on the Game singleton and OnDisable removes it, so the
 * dot only refreshes while enabled. CheckNewItem picks the matching list from ItemsMgr and turns
 * redDot on when any relevant item has is_new set.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 道具小红点
/// </summary>
public class ItemNewController : MonoBehaviour 
{
    public enum RedDotParentType
    {
        ItemUI_Item,

        ItemUI_BookMark_SpecialItem,

        ItemUI_BookMark_ResourcesItem,

        ItemUI_BookMark_SpeedUpItem,

        ItemUI_BookMark_WarItem,

        ItemUI_BookMark_TreasuresItem,

        MainUI_Item,
    }

    /// <summary>
    /// Selects which list CheckNewItem inspects; ItemUI_Item expects an ItemInfoItem on the same
    /// GameObject.
    /// </summary>
    public RedDotParentType ParentType = RedDotParentType.ItemUI_Item;

    public GameObject redDot;

	void OnEnable ()
	{
	    Singleton<Game>.Instance.ItemUpdate += CheckNewItem;
	    Singleton<Game>.Instance.ItemUpdateC2C += CheckNewItem;
        // Dots other than item cells are refreshed once on enable with -1, which their branches
        // ignore; a cell dot waits for an update carrying its own item id.
        if (ParentType != RedDotParentType.ItemUI_Item)
        {
            CheckNewItem(-1);
        }
        
	}

    void OnDisable()
    {
        Singleton<Game>.Instance.ItemUpdate -= CheckNewItem;
        Singleton<Game>.Instance.ItemUpdateC2C -= CheckNewItem;
    }

    public void CheckNewItem(int itemId)
    {
        if (ParentType == RedDotParentType.ItemUI_Item)
        {
            ItemInfoItem item = gameObject.GetComponent<ItemInfoItem>();
            if (item == null)
            {
                return;
            }

            // Cell dots react only to updates for their own item; other ids leave the dot as it
            // was.
            if (itemId != item.ItemId)
            {
                return;
            }

            var PbItem = Game.ItemsMgr.ItemAllList.Find(item1 => (item1.item_id == itemId));
            if (PbItem == null)
            {
                return;
            }

            redDot.SetActive(PbItem.is_new);
            return;
        }

        // Bookmark dots depend on the item UI: with no instance nothing changes, and ItemState 0
        // forces the dot off.
        if (ParentType != RedDotParentType.ItemUI_Item && ParentType != RedDotParentType.MainUI_Item)
        {
            if (ItemUI.Instance == null)
            {
                return;
            }

            if( ItemUI.Instance.ItemState == 0)
            {
                redDot.SetActive(false);
                return;
            }
        }

        List<net_pb.PBItem> TreasuresItem = null;

        if (ParentType == RedDotParentType.MainUI_Item)
        {
            // The main UI counts every owned item whose ItemGroup in the item table is 1 to 5;
            // items without a row are left out, so an item in group 7 never lights this dot.
            TreasuresItem = Game.ItemsMgr.ItemAllList.FindAll(item =>
                                                                  {
                                                                      var row = ExlDataMgr.Item.GetRowById(item.item_id);
                                                                      if (row == null)
                                                                      {
                                                                          return false;
                                                                      }
                                                                      int type = (int) row.GetRowField(ExlField_Item.ItemGroup);
                                                                      return type >= 1 &&
                                                                          type <= 5;

                                                                  });
        }

        // Each remaining bookmark type takes its prebuilt category list from ItemsMgr; every enum
        // value that reaches this point sets TreasuresItem.
        if (ParentType == RedDotParentType.ItemUI_BookMark_ResourcesItem)
        {
            TreasuresItem = Game.ItemsMgr.ResourcesItem;
        }

        if (ParentType == RedDotParentType.ItemUI_BookMark_SpecialItem)
        {
            TreasuresItem = Game.ItemsMgr.SpecialItem;
        }

        if (ParentType == RedDotParentType.ItemUI_BookMark_SpeedUpItem)
        {
            TreasuresItem = Game.ItemsMgr.SpeedUpItem;
        }

        if (ParentType == RedDotParentType.ItemUI_BookMark_TreasuresItem)
        {
            TreasuresItem = Game.ItemsMgr.TreasuresItem;
        }

        if (ParentType == RedDotParentType.ItemUI_BookMark_WarItem)
        {
            TreasuresItem = Game.ItemsMgr.WarItem;
        }

        // A single new item in the chosen list turns the dot on; an empty list or one with no new
        // items turns it off.
        var FindData = TreasuresItem.FindAll(item => (item.is_new));

        redDot.SetActive(FindData != null && FindData.Count > 0);
    }
}
