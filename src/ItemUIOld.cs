/*
 * Shows an item panel in two modes: a store that lists sellable rows of the Item data table for
 * one item group, and an owned view that lists entries from one of Game.ItemsMgr's per-category
 * lists. Each tab sets ItemGroups and Game.ItemsMgr.TagIndex, then builds at most five rows
 * through CreatMyItemList, which reuses hidden ItemInfo rows from itemList before it creates new
 * ones. While five rows are filled, onPositionChange stays attached to the scroll view, and each
 * edge reached moves one off-screen row to the next or previous entry index. Server item updates
 * refresh matching rows or rebuild the owned view. Row clicks are routed by method name to
 * ClickBuyItem or ClickUseItem, which send the request.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;
using Object = UnityEngine.Object;

public class ItemUIOld : MonoBehaviour
{
    /// <summary>
    /// Number of rows each tab build creates. A build that yields fewer rows than this also
    /// detaches the scroll-edge handler, because there is nothing more to page in.
    /// </summary>
    private const int InitItemCount = 5;
    private const int AddItemCount = 2;

    public GameObject ItemParents;
    public UILabel ItemDec;
    public GameObject StoreBtn;
    public UILabel StoreBtnLab;
    public GameObject MyItemsBtn;
    public UILabel MyItemsBtnLab;

    public UILabel[] LabName;
    public UIRadioButton[] radioBtn;

    private GameObject ItemListPrefab;
    /// <summary>
    /// 0 for the store and 1 for owned items. It chooses the click method name and the paging
    /// source; the paging dispatchers also treat 2 like the store.
    /// </summary>
    private int ItemState = 0;
    /// <summary>
    /// Item group id from 1 to 5. In the owned view the paging code maps 1 to special, 2 to
    /// resources, 3 to speed-up, 4 to war and 5 to treasures, which is not the TagIndex numbering.
    /// </summary>
    private int ItemGroups = 1;
    /// <summary>
    /// Set only by the treasures tab and cleared by every other owned-view tab, so changeItem
    /// rebuilds only while treasures are shown.
    /// </summary>
    private bool ifTreasures = false;

    /// <summary>
    /// Pool of row components under ItemParents. Inactive entries count as free, and each entry's
    /// Index records its position in its source (a data-table row index or an owned-list index),
    /// which paging uses.
    /// </summary>
    private List<ItemInfo> itemList = new List<ItemInfo>();

    /// <summary>
    /// Points at the most recently awakened panel, so other code can reach it without a lookup.
    /// </summary>
    public static ItemUIOld Instance;

    private void Awake()
    {
        Instance = this;
        ifTreasures = false;
        // Adds the shared small title bar as a child once per panel instance, with title text 1715
        // and the strategy id registered for "ItemUI".
        GameObject commonUITitle = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall");
        GameObject go = NGUITools.AddChild(gameObject, commonUITitle);
        go.GetComponent<CommonUITitleSmall>().Init(ExlDataMgr.GetText(1715), ExlField_StrategyId.GetUIToStrategyId("ItemUI"));
    }

    // Use this for initialization
    private void Start()
    {
        // The row prefab must be loaded before ClickStoreBtn, because CreatMyItemList creates rows
        // from it through GetFreeItemInfo.
        ItemListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Items/ItemList");
        InitItemGrop();
        // Unity runs OnEnable before Start, so sView is already set when ClickStoreBtn attaches
        // the scroll handler.
        ClickStoreBtn();
        ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>().RepositionLate();
    }

    private void OnEnable()
    {
        // Subscribes to item updates only while enabled; OnDisable removes the handler, so a
        // hidden panel does not rebuild.
        Game.Instance.ItemUpdate += ItemS2CUpdate;

        if (ItemParents != null)
        {
            // sView is fetched again on every enable from the parent of ItemParents, which is
            // expected to hold the UIScrollView.
            sView = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
        }

        if (sView != null && _SoftClipPanel == null) 
        {
            // The clip panel is fetched only once, and the edge checks in TopMoveChangeLoad and
            // BottomMoveChangeLoad test rows against it.
            _SoftClipPanel = sView.GetComponent<UIPanel>();
        }

        // OnDisable removed the scroll handler but kept the flag; the tab still shown gets it back.
        if (sView != null && _IsAddedScrollViewPosChangeEvent)
        {
            sView.onPositionChange += onPositionChange;
        }
    }

    private void OnDisable()
    {
        Game.Instance.ItemUpdate -= ItemS2CUpdate;

        // The flag is kept, so OnEnable adds the handler back for the tab still shown.
        if (sView != null)
        {
            sView.onPositionChange -= onPositionChange;
        }
    }

    // Update is called once per frame
    private void Update()
    {

    }

    private UIScrollView sView;
    private UIPanel _SoftClipPanel;
    
    /// <summary>
    /// Reaching the top edge pages forward to higher entry indices; reaching the bottom edge pages
    /// back to lower ones. Any other direction is ignored.
    /// </summary>
    private void onPositionChange(UIScrollView.EPositionDir dir)
    {
        if (dir == UIScrollView.EPositionDir.Top)
        {
            TopMoveChangeLoad();
        }
        else if (dir == UIScrollView.EPositionDir.Bottom)
        {
            BottomMoveChangeLoad();
        }
    }

    /// <summary>
    /// True while onPositionChange should be attached to sView. Every attach checks it first, so
    /// the handler is never added twice, and every detach clears it.
    /// </summary>
    private bool _IsAddedScrollViewPosChangeEvent = false;

    /// <summary>
    /// Recycles at most one row per event: the first row in itemList that the panel reports as
    /// outside its top is handed to LoadNextItemUp, and the loop stops after that one row.
    /// </summary>
    void TopMoveChangeLoad()
    {
        if (null == itemList || null == sView)
        {
            return;
        }

        bool isloadover = false;
        foreach (ItemInfo child in itemList)
        {
            if (null == child)
            {
                continue;
            }

            if (_SoftClipPanel.NoContainTop(child.transform))
            {
                if (!isloadover)
                {
                    isloadover = LoadNextItemUp(child);
                }
                else
                {
                    LoadNextItemUp(child);
                }

                break;
            }
        }

        // Re-layout happens only when a row actually received new content. The view is then held
        // at the start of its drag range, and itemList is re-sorted so its order follows rank
        // again.
        if (isloadover)
        {
            ItemParents.GetComponent<UITable>().Reposition();
            sView.SetDragAmount(0f, 0f, false);
            SortItemList();            
        }
    }

    /// <summary>
    /// Sorts itemList by ItemRank in ascending order, swapping in place. For example, ranks [5,2,9]
    /// become [2,5,9] after the first pass. Rows with equal ranks are not swapped.
    /// </summary>
    void SortItemList()
    {
        ItemInfo tempInfo = null;
        for (int i = 0; i < itemList.Count - 1; i++)
        {
            for (int j = i + 1; j < itemList.Count; j++)
            {
                if (itemList[i].ItemRank > itemList[j].ItemRank)
                {
                    tempInfo = itemList[i];
                    itemList[i] = itemList[j];
                    itemList[j] = tempInfo;
                }
            }
        }
    }

    /// <summary>
    /// Mirror of TopMoveChangeLoad. The first row outside the panel's bottom edge is reloaded with
    /// an earlier entry, and the view is held at the end of its drag range.
    /// </summary>
    void BottomMoveChangeLoad()
    {
        if (null == itemList || null == sView)
        {
            return;
        }

        bool isloadover = false;
        foreach (ItemInfo child in itemList)
        {
            if (null == child)
            {
                continue;
            }

            if (_SoftClipPanel.NoContainBottom(child.transform))
            {
                if (!isloadover)
                {
                    isloadover = LoadNextItemBottom(child);
                }
                else
                {
                    LoadNextItemBottom(child);
                }

                break;
            }
        }

        if (isloadover)
        {
            ItemParents.GetComponent<UITable>().Reposition();
            sView.SetDragAmount(0f, 1f, false);
            SortItemList();            
        }
    }

    /// <summary>
    /// Schedules ItemTabel by name 0.1 seconds later, so the re-layout runs after the current call
    /// rather than inside it.
    /// </summary>
    private void ItemDestroyTabel()
    {
        Invoke("ItemTabel", 0.1f);
    }

    /// <summary>
    /// Re-lays out the row table and resets the scroll position. It is only called through the
    /// Invoke in ItemDestroyTabel.
    /// </summary>
    void ItemTabel() 
    {
        ItemParents.GetComponent<UITable>().Reposition();
        if (sView != null)
        {
            sView.ResetPosition();
        }
    } 

    /// <summary>
    /// In the owned view the whole list is rebuilt, because counts or membership may have changed.
    /// In the store view only rows showing this item id are re-initialised in place. changeItem
    /// then runs in both cases.
    /// </summary>
    private void ItemS2CUpdate(int itemId)
    {
        if (ItemState == 1) // 我的道具
        {
            LoadItemRecource();
        }
        else
        {
            foreach (ItemInfo child in itemList)
            {
                if (child != null && child.ItemId == itemId)
                {
                    // The last argument is 0 on every InitItemList call in this class.
                    child.InitItemList(itemId, ItemState, 0);
                }
            }
        }
        changeItem(itemId);
    }

    /// <summary>
    /// Rebuilds the owned view from the list chosen by TagIndex: 0 speed-up, 1 special, 2 resources,
    /// 4 war, 5 treasures. Any other value leaves the list empty.
    /// </summary>
    void LoadItemRecource() 
    {
        List<PBItem> myitemList = new List<PBItem>();

        if (myitemList.Count != 0)
        {
            myitemList = null;
        }
        myitemList.Clear();
        if (Game.ItemsMgr.TagIndex == 0)
        {
            myitemList = Game.ItemsMgr.SpeedUpItem;
        }
        if (Game.ItemsMgr.TagIndex == 1)
        {
            myitemList = Game.ItemsMgr.SpecialItem;
        }
        if (Game.ItemsMgr.TagIndex == 2)
        {
            myitemList = Game.ItemsMgr.ResourcesItem;
        }
        if (Game.ItemsMgr.TagIndex == 4)
        {
            myitemList = Game.ItemsMgr.WarItem;
        }
        if (Game.ItemsMgr.TagIndex == 5)
        {
            myitemList = Game.ItemsMgr.TreasuresItem;
        }

        // Attaches the edge handler before the build, then the check after the loop detaches it
        // again when fewer than five rows were created.
        if (!_IsAddedScrollViewPosChangeEvent)
        {
            sView.onPositionChange += onPositionChange;
            _IsAddedScrollViewPosChangeEvent = true;
        }
        
        // Destroys the old rows instead of hiding them, so this rebuild starts from an empty pool.
        ClearItemList();

        PBItem item;
        int i = 0;
        for (int da = 0; da < myitemList.Count; da++)
        {
            item = myitemList[da];
            if (i < InitItemCount)
            {
                // The owned-list position is used as the row's Index, so paging continues from
                // entry 5 onwards.
                CreatMyItemList(item.item_id, i);
            }
            else
            {
                break;
            }

            i++;
        }

        if (i < InitItemCount && _IsAddedScrollViewPosChangeEvent)
        {
            sView.onPositionChange -= onPositionChange;
            _IsAddedScrollViewPosChangeEvent = false;
        }

        ItemParents.GetComponent<UITable>().Reposition();
        sView.RepositionLate();
    }

    /// <summary>
    /// Applies only in the owned treasures view, and only for item ids 124 to 144 inclusive. It
    /// hides every row and re-creates one row for each treasure entry, with no five-row limit,
    /// using list positions as indices.
    /// </summary>
    void changeItem(int id) 
    {
        if (ItemState == 1 && ifTreasures == true && id >= 124 && id <= 144)
        {
            if (_IsAddedScrollViewPosChangeEvent == false)
            {
                sView.onPositionChange += onPositionChange;
                _IsAddedScrollViewPosChangeEvent = true;
            }

            SetItemInfo(false);
            int i = 0;
            foreach (PBItem child in Game.ItemsMgr.TreasuresItem)
            {
                CreatMyItemList(child.item_id, i);
                i++;
            }

            // Five or more rows keep paging on; fewer rows detach the handler, as in the other
            // builds.
            if (i < InitItemCount && _IsAddedScrollViewPosChangeEvent)
            {
                sView.onPositionChange -= onPositionChange;
                _IsAddedScrollViewPosChangeEvent = false;
            }

            ItemParents.GetComponent<UITable>().Reposition();
            sView.ResetPosition();
        }
    }

    private void InitItemGrop()
    {
        // Fills the tab labels from the ItemGroup table. Only indices 0 to 4 are written, because
        // LabName is filled for five tabs, and rows that come back null are skipped.
        for (int i = 0; i <= ExlDataMgr.ItemGroup.GetRowCount(); i++)
        {
            ExlRow R = ExlDataMgr.ItemGroup.GetRowByIndex(i);
            if (R != null)
            {
                if (i < 5)
                {
                    LabName[i].text = ExlDataMgr.GetTranslation(R.GetRowField(ExlField_ItemGroup.GroupName).ToString());
                }
            }
        }
        // The description starts with group 1's tip, which matches the store's default group set
        // by ClickStoreBtn.
        ItemDec.text = ExlField_ItemGroup.GetItemGroupTip(1);
    }

    /// <summary>
    /// Reached by name from a row's click. Items whose type state is true use the player's whole
    /// owned count; all others use 1.
    /// </summary>
    private void ClickUseItem(int itemId)
    {
        LittleLoading.Open(10);
        int itemNum;
        if (ExlField_Item.GetItemTypeState(itemId))
        {
            itemNum = Game.ItemsMgr.ItemOwnCount(itemId);
        }
        else
        {
            itemNum = 1;
        }

        // While the player's point is on land where IsMyWorldLandInSenLin is true, items of type
        // 25, 26 or 29 are refused with text 1720. The loading indicator is closed and no message
        // is sent. Other items still go through after the indicator is closed.
        if (World.Instance.IsMyWorldLandInSenLin(Singleton<Game>.Instance.ClientRoleInfo.point.x,
            Singleton<Game>.Instance.ClientRoleInfo.point.y))
        {
            LittleLoading.Close();
            if (ExlField_Item.GetItemType(itemId) == 25 || ExlField_Item.GetItemType(itemId) == 26 ||
                ExlField_Item.GetItemType(itemId) == 29)
            {
                string message = ExlDataMgr.GetText(1720);
                Game.S2CErrorBox(message);
                return;
            }
        }
        
        GameSendMsg.C2SItemUSe(itemId, itemNum);
    }

    /// <summary>
    /// Reached by name from a store row's click. It sends only the item id, and the loading
    /// indicator opens with the same 10 as the use path.
    /// </summary>
    private void ClickBuyItem(int itemId)
    {
        LittleLoading.Open(10);
        GameSendMsg.C2SItemBuy(itemId);
    }

    /// <summary>
    /// Destroys all children under ItemParents and empties the pool. Unlike SetItemInfo(false),
    /// which only hides rows, this forces new instances on the next build.
    /// </summary>
    private void ClearItemList()
    {
        if (ItemParents.transform.childCount > 0)
        {
            NGUITools.ClearChildren(ItemParents.transform, false);
        }
        itemList.Clear();
    }

    //获取最小的ID
    private int ItemListSelectSmallId()
    {
        // Returns the lowest ItemRank among the pooled rows, seeded from the first row read; an
        // empty list gives 0.
        int smallId = 0;
        for (int i = 0; i < itemList.Count; i++)
        {
            ItemInfo info = itemList[i];

            if (smallId == 0)
            {
                smallId = info.ItemRank;
            }

            if ((info != null) && info.ItemRank < smallId)
            {
                smallId = info.ItemRank;
            }
        }
        return smallId;
    }
    

    /// <summary>
    /// Dispatches by view: 0 and 2 page through the data table, 1 pages through the owned list, and
    /// any other state loads nothing and returns false.
    /// </summary>
    private bool LoadNextItemUp(ItemInfo info)
    {
        switch (ItemState)
        {
            case 0:
                {
                    return LoadNextItemUpStore(info);
                }
            case 1:
                {
                    return LoadNextItemUpMy(info);
                }
            case 2:
                {
                    return LoadNextItemUpStore(info);
                }
        }
        return false;
    }
    
    private bool LoadNextItemBottom(ItemInfo info)
    {
        switch (ItemState)
        {
            case 0:
                {
                    return LoadNextItemBottomStore(info);
                }
            case 1:
                {
                    return LoadNextItemBottomMy(info);
                }
            case 2:
                {
                    return LoadNextItemBottomStore(info);
                }
        }
        return false;
    }

    /// <summary>
    /// Returns one past the highest Index held by any row. For example, rows with indices 3 to 7
    /// give 8. An empty list gives 1, but the callers return before this when itemList is empty.
    /// </summary>
    private int GetNextUpItemIndex()
    {
        int nextIndex = 0;
        foreach (ItemInfo child in itemList)
        {
            if (null == child)
            {
                continue;
            }

            if (child.Index > nextIndex)
            {
                nextIndex = child.Index;
            }
        }

        nextIndex++;

        return nextIndex;
    }

    //加载下一个道具
    private bool LoadNextItemUpMy(ItemInfo info)
    {
        // With no rows there is nothing to recycle, so paging stops here.
        if (itemList.Count == 0)
            return false;

        List<PBItem> itemlst = null;
        if (ItemGroups == 1)
        {
            itemlst = Game.ItemsMgr.SpecialItem;
        }
        else if (ItemGroups == 2)
        {
            itemlst = Game.ItemsMgr.ResourcesItem;
        }
        else if (ItemGroups == 3)
        {
            itemlst = Game.ItemsMgr.SpeedUpItem;
        }
        else if (ItemGroups == 4)
        {
            itemlst = Game.ItemsMgr.WarItem;
        }
        else if (ItemGroups == 5)
        {
            itemlst = Game.ItemsMgr.TreasuresItem;
        }

        // The scan starts just after the furthest entry already shown. If that is past the end of
        // the owned list, there is nothing further to load.
        int smallItemId = GetNextUpItemIndex();

        if (smallItemId > itemlst.Count - 1)
            return false;

        ExlRow R = null;
        PBItem child = null;
        // Null entries and ids missing from the Item table are skipped. The first usable entry is
        // written into the recycled row, and its list position becomes the row's Index.
        for (int i = smallItemId; i < itemlst.Count; i++)
        {
            child = itemlst[i];
            if (child == null)
            {
                continue;
            }
            R = ExlDataMgr.Item.GetRowById(child.item_id);
            if (R != null)
            {
                int itemId = (int) R.GetRowField(ExlField_Item.ItemID);
                int itemRank = (int) R.GetRowField(ExlField_Item.Rank);

                if (info != null)
                {
                    // The name is the rank padded to three digits; for example, rank 7 gives
                    // "Item007". Name order therefore follows rank order for ranks up to 999.
                    info.gameObject.name = ("Item" + string.Format("{0:d3}", itemRank));
                    info.InitItemList(itemId, ItemState, 0);
                    info.Index = i;
                    return true;
                }
            }
        }
        return false;
    }

    //加载下一个商店道具
    private bool LoadNextItemUpStore(ItemInfo info)
    {
        if (itemList.Count == 0)
            return false;

        // Store indices are data-table row indices, so the bound is the table's row count and not
        // the length of any list.
        int smallItemId = GetNextUpItemIndex();

        if (smallItemId > ExlDataMgr.Item.GetRowCount() - 1)//判断Data里面的 ，不是list.count
            return false;

        ExlRow R = null;
        for (int i = smallItemId; i < ExlDataMgr.Item.GetRowCount(); i++)
        {
            R = ExlDataMgr.Item.GetRowByIndex(i);
            if (R != null)
            {
                int itemId = (int) R.GetRowField(ExlField_Item.ItemID);
                int itemRank = (int) R.GetRowField(ExlField_Item.Rank);

                // Only rows of the current group whose IFSell field is 1 are accepted. Other rows
                // are passed over, so the next shown entry may skip several table indices.
                if ((int) R.GetRowField(ExlField_Item.ItemGroup) == ItemGroups
                    && (int) R.GetRowField(ExlField_Item.IFSell) == 1)
                {
                    if (info != null)
                    {
                        info.gameObject.name = ("Item" + string.Format("{0:d3}", itemRank));
                        info.InitItemList(itemId, ItemState, 0);
                        info.Index = i;

                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns one below the lowest Index held by any row. For example, indices 10 to 14 give 9.
    /// The large start value is only returned, minus one, when no non-null row exists.
    /// </summary>
    private int GetNextBottomItemIndex()
    {
        int nextIndex = 999999999;
        foreach (ItemInfo child in itemList)
        {
            if (null == child)
            {
                continue;
            }

            if (child.Index < nextIndex)
            {
                nextIndex = child.Index;
            }
        }

        nextIndex--;

        return nextIndex;
    }

    //加载商店物品向下
    private bool LoadNextItemBottomStore(ItemInfo info)
    {
        if (itemList.Count == 0)
            return false;

        // A result of 0 or less ends store paging here, so the scan below only runs from index 1
        // upwards.
        int smallItemId = GetNextBottomItemIndex();

        if (smallItemId <= 0)
        {
            return false;
        }

        ExlRow R = null;
        // Walks back toward index 0 and takes the first sellable row of the current group.
        for (int i = smallItemId; i >= 0; i--)
        {
            R = ExlDataMgr.Item.GetRowByIndex(i);
            if (R != null)
            {
                int itemId = (int) R.GetRowField(ExlField_Item.ItemID);
                int itemRank = (int) R.GetRowField(ExlField_Item.Rank);

                if ((int) R.GetRowField(ExlField_Item.ItemGroup) == ItemGroups
                    && (int) R.GetRowField(ExlField_Item.IFSell) == 1)
                {
                    if (info != null)
                    {
                        info.gameObject.name = "Item" + string.Format("{0:d3}", itemRank);
                        info.InitItemList(itemId, ItemState, 0);
                        info.Index = i;

                        return true;
                    }
                }
            }
        }
        return false;
    }

    //向下加载我的道具
    private bool LoadNextItemBottomMy(ItemInfo info)
    {
        if (itemList.Count == 0)
            return false;

        List<PBItem> itemlst = null;
        if (ItemGroups == 1)
        {
            itemlst = Game.ItemsMgr.SpecialItem;
        }
        else if (ItemGroups == 2)
        {
            itemlst = Game.ItemsMgr.ResourcesItem;
        }
        else if (ItemGroups == 3)
        {
            itemlst = Game.ItemsMgr.SpeedUpItem;
        }
        else if (ItemGroups == 4)
        {
            itemlst = Game.ItemsMgr.WarItem;
        }
        else if (ItemGroups == 5)
        {
            itemlst = Game.ItemsMgr.TreasuresItem;
        }

        // Owned paging stops only when the result is negative, so entry 0 can still be loaded from
        // here.
        int smallItemId = GetNextBottomItemIndex();

        if (smallItemId < 0)
            return false;

        ExlRow R = null;
        PBItem child = null;
        for (int i = smallItemId; i >= 0; i--)
        {
            child = itemlst[i];
            if (child == null)
            {
                continue;
            }

            R = ExlDataMgr.Item.GetRowById(child.item_id);
            if (R != null)
            {
                // The id is taken from the owned entry itself, while the rank comes from its Item
                // table row.
                int itemId = child.item_id;
                int itemRank = (int) R.GetRowField(ExlField_Item.Rank);


                if (info != null)
                {
                    info.gameObject.name = ("Item" + string.Format("{0:d3}", itemRank));
                    info.InitItemList(itemId, ItemState, 0);
                    info.Index = i;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Builds the store view: existing rows are hidden rather than destroyed, so GetFreeItemInfo
    /// reuses them. The first five sellable rows of the group are shown, each tagged with its
    /// data-table row index.
    /// </summary>
    private void InitItem(int groupId)
    {
        ItemGroups = groupId;
        SetItemInfo(false);
        int tempIndex = 0;
        for (int i = 0; i <= ExlDataMgr.Item.GetRowCount(); i++)
        {
            ExlRow R = ExlDataMgr.Item.GetRowByIndex(i);
            if (R != null)
            {
                int itemId = (int) R.GetRowField(ExlField_Item.ItemID);
                if ((int) R.GetRowField(ExlField_Item.ItemGroup) == groupId &&
                    (int) R.GetRowField(ExlField_Item.IFSell) == 1)
                {
                    if (tempIndex < InitItemCount)
                    {
                        CreatMyItemList(itemId, i);
                        tempIndex++;
                    }
                    else
                    {
                        // Stops scanning once five rows exist; later matches are reached only
                        // through paging.
                        break;
                    }
                }
            }
        }

        // Fewer than five matches means the whole group is already visible, so the edge handler is
        // detached.
        if (tempIndex < InitItemCount && _IsAddedScrollViewPosChangeEvent)
        {
            sView.onPositionChange -= onPositionChange;
            _IsAddedScrollViewPosChangeEvent = false;
        }

        ItemParents.GetComponent<UITable>().Reposition();
        sView.ResetPosition();
    }

    /// <summary>
    /// A hidden row is treated as free and returned first. Only when none is hidden is a new row
    /// created under ItemParents and added to the pool.
    /// </summary>
    private ItemInfo GetFreeItemInfo()
    {
        foreach (ItemInfo child in itemList)
        {
            if (child != null && !child.gameObject.activeSelf)
                return child;
        }
        GameObject go = NGUITools.AddChild(ItemParents, ItemListPrefab);
        ItemInfo itemInfo = go.GetComponent<ItemInfo>();
        itemList.Add(itemInfo);
        return itemInfo;
    }


    /// <summary>
    /// Shows or hides every pooled row, calling SetActive only on rows whose state differs.
    /// </summary>
    private void SetItemInfo(bool active)
    {
        foreach (ItemInfo child in itemList)
        {
            if (child != null)
            {
                if (child.gameObject.activeSelf != active)
                {
                    child.gameObject.SetActive(active);
                }
            }
        }
    }

    //我的道具
    private void CreatMyItemList(int itemId, int index)
    {
        // Ids of zero or below are ignored, so no row is taken or shown for them.
        if (itemId <= 0)
            return;

        ItemInfo itemInfo = GetFreeItemInfo();
        int itemRank = ExlField_Item.GetItemRank(itemId);
        itemInfo.gameObject.name = ("Item" + string.Format("{0:d3}", itemRank));

        // Binds the row's drag to this panel's scroll view, so dragging a row scrolls the list.
        UIDragScrollView screw = itemInfo.GetComponent<UIDragScrollView>();
        screw.scrollView = sView;
        // Gives the row this object as its click target and a method name for the click:
        // ClickBuyItem in the store and ClickUseItem otherwise.
        itemInfo.FunctionSendMessage = gameObject;
        itemInfo.ItemUIObj = gameObject;

        if (ItemState == 0)
        {
            itemInfo.FunctionName = "ClickBuyItem";
        }
        else
        {
            itemInfo.FunctionName = "ClickUseItem";
        }

        itemInfo.InitItemList(itemId, ItemState, 0);

        itemInfo.Index = index;

        // Rows taken from the pool may be hidden, so the row is activated after its content is
        // set.
        if (!itemInfo.gameObject.activeSelf)
        {
            itemInfo.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// An index of 0 clears the two mode buttons; any other value clears every tab button in
    /// radioBtn.
    /// </summary>
    public void RaidBtnSetFalse(int index)
    {
        if (index == 0)
        {
            StoreBtn.GetComponent<UIRadioButton>().Set(false);
            MyItemsBtn.GetComponent<UIRadioButton>().Set(false);
        }
        else
        {
            for (int i = 0; i < radioBtn.Length; i++)
            {
                radioBtn[i].Set(false);
            }
        }
    }

    private void InitRaidBtnState()
    {
        for (int i = 0; i < radioBtn.Length; i++)
        {
            radioBtn[i].InitRaidBtn();
        }
    }

    #region 按钮点击

    /// <summary>
    /// Public entry to the store view. It passes state 0 to the store button and 1 to the owned
    /// button, and sets TagIndex to 0 while showing group 1.
    /// </summary>
    public void ClickStoreBtn()
    {
        Game.Instance.ChangeRaidoBtnState(0, StoreBtn, StoreBtnLab);
        Game.Instance.ChangeRaidoBtnState(1, MyItemsBtn, MyItemsBtnLab);
        ItemState = 0;

        if (!_IsAddedScrollViewPosChangeEvent)
        {
            sView.onPositionChange += onPositionChange;
            _IsAddedScrollViewPosChangeEvent = true;
        }

        // TagIndex 0 matches the speed-up list in LoadItemRecource, not the group 1 shown here.
        Game.ItemsMgr.TagIndex = 0;
        InitRaidBtnState();
        InitItem(1);
    }

    /// <summary>
    /// Switches to the owned view on the special-items tab, with TagIndex 1 and group 1. It
    /// destroys the old rows and builds up to five from SpecialItem.
    /// </summary>
    private void ClickMyItemBtn()
    {
        Game.Instance.ChangeRaidoBtnState(1, StoreBtn, StoreBtnLab);
        Game.Instance.ChangeRaidoBtnState(0, MyItemsBtn, MyItemsBtnLab);

        if (!_IsAddedScrollViewPosChangeEvent)
        {
            sView.onPositionChange += onPositionChange;
            _IsAddedScrollViewPosChangeEvent = true;
        }

        ItemState = 1;

        Game.ItemsMgr.TagIndex = 1;
        ItemGroups = 1;
        ifTreasures = false;
        InitRaidBtnState();
        ClearItemList();

        PBItem item;
        int i = 0;
        for (int da = 0; da < Game.ItemsMgr.SpecialItem.Count; da++)
        {
            item = Game.ItemsMgr.SpecialItem[da];
            if (i < InitItemCount)
            {
                CreatMyItemList(item.item_id, i);
            }
            else
            {
                break;
            }

            i++;
        }

        if (i < InitItemCount && _IsAddedScrollViewPosChangeEvent)
        {
            sView.onPositionChange -= onPositionChange;
            _IsAddedScrollViewPosChangeEvent = false;
        }

        ItemParents.GetComponent<UITable>().Reposition();
        sView.ResetPosition();
        // The guide call runs after the rows are laid out.
        Game.C2CGuide();
    }

    /// <summary>
    /// Selects the special tab (TagIndex 1, group 1). The store view delegates to InitItem. The
    /// owned view destroys the old rows and builds up to five from SpecialItem, tagging each with
    /// its list position.
    /// </summary>
    private void ClickSpecialItemBtn()
    {
        Game.ItemsMgr.TagIndex = 1;
        ifTreasures = false;
        ItemDec.text = ExlField_ItemGroup.GetItemGroupTip(1);

        if (!_IsAddedScrollViewPosChangeEvent)
        {
            sView.onPositionChange += onPositionChange;
            _IsAddedScrollViewPosChangeEvent = true;
        }

        ItemGroups = 1;
        if (ItemState == 0)
        {
            InitItem(1);
        }
        else
        {
            ClearItemList();

            PBItem item;
            int i = 0;
            for (int da = 0; da < Game.ItemsMgr.SpecialItem.Count; da++)
            {
                item = Game.ItemsMgr.SpecialItem[da];
                if (i < InitItemCount)
                {
                    CreatMyItemList(item.item_id, i);
                }
                else
                {
                    break;
                }

                i++;
            }

            if (i < InitItemCount && _IsAddedScrollViewPosChangeEvent)
            {
                sView.onPositionChange -= onPositionChange;
                _IsAddedScrollViewPosChangeEvent = false;
            }

            ItemParents.GetComponent<UITable>().Reposition();
            sView.ResetPosition();
        }
    }

    /// <summary>
    /// Same flow as ClickSpecialItemBtn, with TagIndex 2, group 2 and the resources list.
    /// </summary>
    private void ClickResourItemBtn()
    {
        Game.ItemsMgr.TagIndex = 2;
        ifTreasures = false;

        if (!_IsAddedScrollViewPosChangeEvent)
        {
            sView.onPositionChange += onPositionChange;
            _IsAddedScrollViewPosChangeEvent = true;
        }

        ItemDec.text = ExlField_ItemGroup.GetItemGroupTip(2);
        ItemGroups = 2;
        if (ItemState == 0)
        {
            InitItem(2);
        }
        else
        {
            ClearItemList();
            PBItem item;
            int i = 0;
            for (int da = 0; da < Game.ItemsMgr.ResourcesItem.Count; da++)
            {
                item = Game.ItemsMgr.ResourcesItem[da];
                if (i < InitItemCount)
                {
                    CreatMyItemList(item.item_id, i);
                }
                else
                {
                    break;
                }

                i++;
            }

            if (i < InitItemCount && _IsAddedScrollViewPosChangeEvent)
            {
                sView.onPositionChange -= onPositionChange;
                _IsAddedScrollViewPosChangeEvent = false;
            }

            ItemParents.GetComponent<UITable>().Reposition();
            sView.ResetPosition();
        }
    }

    private void ClickSpeedUpItemBtn()
    {
        // The speed-up tab sets TagIndex to 0, which LoadItemRecource maps to the speed-up list
        // in the owned view.
        Game.ItemsMgr.TagIndex = 0;
        ifTreasures = false;
        if (!_IsAddedScrollViewPosChangeEvent)
        {
            sView.onPositionChange += onPositionChange;
            _IsAddedScrollViewPosChangeEvent = true;
        }
        ItemDec.text = ExlField_ItemGroup.GetItemGroupTip(3);
        ItemGroups = 3;
        if (ItemState == 0)
        {
            InitItem(3);
        }
        else
        {
            ClearItemList();
            PBItem item;
            int i = 0;
            for (int da = 0; da < Game.ItemsMgr.SpeedUpItem.Count; da++)
            {
                item = Game.ItemsMgr.SpeedUpItem[da];
                if (i < InitItemCount)
                {
                    CreatMyItemList(item.item_id, i);
                }
                else
                {
                    break;
                }

                i++;
            }

            if (i < InitItemCount && _IsAddedScrollViewPosChangeEvent)
            {
                sView.onPositionChange -= onPositionChange;
                _IsAddedScrollViewPosChangeEvent = false;
            }

            ItemParents.GetComponent<UITable>().Reposition();
            sView.ResetPosition();
        }
    }

    /// <summary>
    /// Same flow as ClickSpecialItemBtn, with TagIndex 4, group 4 and the war list. TagIndex 3 is
    /// not set by any tab here.
    /// </summary>
    private void ClickWarItemBtn()
    {
        Game.ItemsMgr.TagIndex = 4;
        ifTreasures = false;
        if (!_IsAddedScrollViewPosChangeEvent)
        {
            sView.onPositionChange += onPositionChange;
            _IsAddedScrollViewPosChangeEvent = true;
        }
        ItemDec.text = ExlField_ItemGroup.GetItemGroupTip(4);
        ItemGroups = 4;
        if (ItemState == 0)
        {
            InitItem(4);
        }
        else
        {
            ClearItemList();
            PBItem item;
            int i = 0;
            for (int da = 0; da < Game.ItemsMgr.WarItem.Count; da++)
            {
                item = Game.ItemsMgr.WarItem[da];
                if (i < InitItemCount)
                {
                    CreatMyItemList(item.item_id, i);
                }
                else
                {
                    break;
                }

                i++;
            }

            if (i < InitItemCount && _IsAddedScrollViewPosChangeEvent)
            {
                sView.onPositionChange -= onPositionChange;
                _IsAddedScrollViewPosChangeEvent = false;
            }

            ItemParents.GetComponent<UITable>().Reposition();
            sView.ResetPosition();
        }
    }

    /// <summary>
    /// Same flow as ClickSpecialItemBtn, with TagIndex 5, group 5 and the treasures list. It also
    /// sets ifTreasures, so changeItem can rebuild this view, and calls the guide at the end in
    /// both modes.
    /// </summary>
    private void ClickTreasuresItemBtn()
    {
        ifTreasures = true;
        Game.ItemsMgr.TagIndex = 5;

        if (!_IsAddedScrollViewPosChangeEvent)
        {
            sView.onPositionChange += onPositionChange;
            _IsAddedScrollViewPosChangeEvent = true;
        }
        ItemDec.text = ExlField_ItemGroup.GetItemGroupTip(5);
        ItemGroups = 5;
        if (ItemState == 0)
        {
            InitItem(5);
        }
        else
        {
            ClearItemList();
            PBItem item;
            int i = 0;
            for (int da = 0; da < Game.ItemsMgr.TreasuresItem.Count; da++)
            {
                item = Game.ItemsMgr.TreasuresItem[da];
                if (i < InitItemCount)
                {
                    CreatMyItemList(item.item_id, i);
                }
                else
                {
                    break;
                }

                i++;
            }

            if (i < InitItemCount && _IsAddedScrollViewPosChangeEvent)
            {
                sView.onPositionChange -= onPositionChange;
                _IsAddedScrollViewPosChangeEvent = false;
            }

            ItemParents.GetComponent<UITable>().Reposition();
            sView.ResetPosition();
        }

        Game.C2CGuide();
    }

    /// <summary>
    /// Public hook that adds one row outside the pool, named "aItem000". It is not added to
    /// itemList, so paging and pooling never touch it; ClearItemList still destroys it as a child
    /// of ItemParents.
    /// </summary>
    public void ItemGuidInterface(int itemId, int index)
    {
        GameObject go = NGUITools.AddChild(ItemParents, ItemListPrefab);
        go.name = "aItem000";
        ItemInfo itemInfo = go.GetComponent<ItemInfo>();
        itemInfo.FunctionSendMessage = gameObject;
        itemInfo.ItemUIObj = gameObject;
        if (ItemState == 0)
        {
            itemInfo.FunctionName = "ClickBuyItem";
        }
        else
        {
            itemInfo.FunctionName = "ClickUseItem";
        }
        itemInfo.InitItemList(itemId, ItemState, 0);
        itemInfo.Index = index;
        // Lays the table out again after a short delay, so the added row is placed.
        ItemDestroyTabel();
    }
    #endregion
}
