/*
 * Lists a chest item's contents as ItemChestList entries under this object. InitItemChestReward
 * hides every pooled entry, then checks the item's row in the Item table. CreatChestReward reads
 * up to 20 item and count slots from the Chest table. It fills entries from GetFreeChestReward,
 * which reuses inactive entries or creates new ones. Entries are never destroyed here, so later
 * calls reuse them.
 */
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;

		
public class ItemChestReward : MonoBehaviour
{

    private int ItemId;
    private GameObject RewardListObj;//升级奖励列表对象
    private GameObject RewardListPrefab;//升级奖励列表预制体对象
    /// <summary>
    /// Every entry created so far. An inactive one is free to reuse.
    /// </summary>
    private List<ItemChestList> _ItemChestList = new List<ItemChestList>();


    // Use this for initialization
    void Start()
    {

    }
    

    // Update is called once per frame
    void Update()
    {

    }

    //物品是宝箱的时候调用该方法
    public void InitItemChestReward(int itemId)
    {
        // Saved for CreatChestReward, which looks up the Chest row by this ID.
        ItemId = itemId;
        
        // Hiding comes before the lookup, so an item that is not a chest shows no stale entries.
        SetChestRewardActive(false);
        ExlRow rowInfo = ExlDataMgr.Item.GetRowById(itemId);//根据物品ID查表

        // Entries are built only when the row's ItemType is 0x1e and Arg1 is 1. A missing row or
        // any other values leave the pool hidden.
        if (rowInfo != null && (int)rowInfo.GetRowField(ExlField_Item.ItemType) == 0x1e && (int)rowInfo.GetRowField(ExlField_Item.Arg1) == 1)
        {
            CreatChestReward();
        }

    }

    private void CreatChestReward()
    {
        ExlRow rowInfo = ExlDataMgr.Chest.GetRowById(ItemId);

        if (rowInfo == null)
        {
            return;
        }

        // A Chest row holds 20 GetItem and GetNum slots, indexed 0 to 19. A slot whose item ID is
        // -1 is empty and skipped.
        int maxCount = 20;
        for (int i = 0; i < maxCount; i++)
        {
            int itemId = (int) rowInfo.GetRowField(ExlField_Chest.GetItem[i]);
            int itemCount = (int) rowInfo.GetRowField(ExlField_Chest.GetNum[i]);
            if (itemId != -1)
            {
                ItemChestList rewardUIList = GetFreeChestReward();
                rewardUIList.gameObject.name = "reward" + string.Format("{0:d2}", i);
                // The y position comes from the slot index, not from how many entries are shown,
                // so an empty slot leaves a gap. Slot 0 sits at y -15 and slot 2 at y -105.
                rewardUIList.gameObject.transform.localPosition = new Vector3(0, -15 - 45f * i, 0f);
                rewardUIList.InitLevelUpRewardUIList(itemId, itemCount);
                // Activating the entry stops GetFreeChestReward from handing it out again later in
                // this loop.
                rewardUIList.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Changes only entries whose active state differs and skips destroyed (null) ones.
    /// </summary>
    private void SetChestRewardActive(bool active)
    {
        foreach (ItemChestList list in _ItemChestList)
        {
            if (list != null)
            {
                if (list.gameObject.activeSelf != active)
                {
                    list.gameObject.SetActive(active);
                }
            }
        }
    }

    /// <summary>
    /// Returns the first inactive, non-null entry. If none is free, it instantiates the prefab
    /// under this object, loading the prefab only once. RewardListObj holds only the most recently
    /// created entry.
    /// </summary>
    private ItemChestList GetFreeChestReward()
    {
        foreach (ItemChestList list in _ItemChestList)
        {
            if (list != null)
            {
                if (!list.gameObject.activeSelf)
                {
                    return list;
                }
            }
        }

        if (RewardListPrefab == null)
            RewardListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Items/ItemChestList");
        RewardListObj = NGUITools.AddChild(gameObject, RewardListPrefab);
        var itemUIList = RewardListObj.GetComponent<ItemChestList>();
        _ItemChestList.Add(itemUIList);
        return itemUIList;
    }
}
