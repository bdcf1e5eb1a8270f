/*
 * Drives an item window with two modes: a store list built from the Item table (ItemState 0) and
 * the player's owned items taken from Game.ItemsMgr (ItemState 1). Each mode is split into five
 * group tabs. Mode and tab clicks hide the current rows and fill the TempItemList queue with item
 * ids; Update then turns that queue into rows over several frames, taking two-slot ItemInfoGroup
 * rows from a reusable pool and placing them by FrameNum. Item events from the Game singleton
 * either play a gain effect, rebuild the owned list, or refresh the matching slot in place.
 * OnEnable must find the scroll view before Init runs, because the first tab click resets its
 * position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemUI : ComponentBase
{
    public GameObject ItemParents;

    /// <summary>
    /// Pool of row objects, each with two slots (Iteminfo[0] and [1], ids in ItemId[0] and [1]);
    /// rows are hidden and reused rather than destroyed, so the list only grows.
    /// </summary>
    private readonly List<ItemInfoGroup> ItemGroupList = new List<ItemInfoGroup>();

    public UILabel ItemDec;

    public GameObject StoreBtn;

    public UILabel StoreBtnLab;

    public GameObject MyItemsBtn;

    public UILabel MyItemsBtnLab;

    public UILabel[] LabName;

    public UIRadioButton[] radioBtn;

    /// <summary>
    /// Set in Awake and set back to null in OnDestroy.
    /// </summary>
    public static ItemUI Instance;

    /// <summary>
    /// Loaded once by Init, then shared by every new row and by ItemGuidInterface.
    /// </summary>
    private GameObject ItemListPrefab;

    /// <summary>
    /// 0 after ClickStoreBtn, 1 after ClickMyItemBtn; most handlers branch on it to choose between
    /// the table-driven list and the ItemsMgr lists.
    /// </summary>
    public int ItemState;

    /// <summary>
    /// Selected group tab, 1 to 5; both mode buttons replay the handler for this value, so the tab
    /// survives a mode change.
    /// </summary>
    private int ItemGroups = 1;

    /// <summary>
    /// True only while the fifth tab is selected; changeItem requires it.
    /// </summary>
    private bool ifTreasures;

    private UIScrollView sView;

    private UIPanel _SoftClipPanel;

    public ItemUI()
    {
    }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
        // Leaving the window in owned-items mode sends the same request that is sent when an
        // owned-items tab is left or the window is closed.
        if (ItemState == 1)
        {
            Game.ItemsMgr.C2S_OPEN_ITEM_GROUP();
        }
    }

    private void Start()
    {
        // Fills the tab label texts once per component; Init does not touch the labels.
        InitItemGrop();
    }

    /// <summary>
    /// Runs on every OnEnable, so reopening always lands on the first group in owned-items mode.
    /// </summary>
    public void Init()
    {
        ItemGroups = 1;
        ifTreasures = false;
        AddByFrame = false;
        if (ItemListPrefab == null)
        {
            ItemListPrefab =
                (GameObject)GameAssetCache.LoadPrefab("Prefabs/Items/ItemTwoList", false, true, true);
        }

        radioBtn[0].Set(true);
        radioBtn[1].Set(false);
        radioBtn[2].Set(false);
        radioBtn[3].Set(false);
        radioBtn[4].Set(false);
        MyItemsBtn.GetComponent<UIRadioButton>()
            .Set(true);
        StoreBtn.GetComponent<UIRadioButton>()
            .Set(false);
        // ClickMyItemBtn reads ItemGroups, which was just reset to 1, so it runs
        // ClickSpecialItemBtn.
        ClickMyItemBtn();
        ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>().RepositionLate();
    }

    /// <summary>
    /// With 25 queued ids, the first call builds indexes 0 to 9 in the loop and index 10 below it,
    /// leaving FrameNum at 11. Each later frame builds one more row, so index 24 is built on the
    /// fifteenth frame, where FrameNum reaches 25 and the layout is finalised.
    /// </summary>
    private void Update()
    {
        if (!AddByFrame)
        {
            return;
        }

        // This loop only runs while FrameNum is below AddFristNum, which is the first frame after
        // a queue is set. A queue of ten or fewer ids, including an empty one, finishes inside it.
        while (FrameNum < AddFristNum)
        {
            if (FrameNum < TempItemList.Count)
            {
                CreatMyItemList(TempItemList[FrameNum]);
                FrameNum++;
            }

            if (FrameNum != TempItemList.Count)
            {
                continue;
            }

            AddByFrame = false;
            ItemParents.GetComponent<UITable>()
                .Reposition();
            sView.ResetPosition();

            return;
        }

        if (FrameNum < AddFristNum)
        {
            return;
        }

        // One id per frame from here; FrameNum advances on every call so that the equality check
        // stops exactly at the queue length.
        if (FrameNum < TempItemList.Count)
        {
            CreatMyItemList(TempItemList[FrameNum]);
        }

        FrameNum++;
        if (FrameNum != TempItemList.Count)
        {
            return;
        }

        AddByFrame = false;
        ItemParents.GetComponent<UITable>()
            .Reposition();
        sView.ResetPosition();
    }

    /// <summary>
    /// Replaces the queue with the ids of a PBItem list, in list order. Rows appear only on later
    /// Update calls, so callers hide the old rows first with SetItemInfo(false).
    /// </summary>
    private void InitAddByFrame(List<net_pb.PBItem> ItemList)
    {
        AddByFrame = true;
        if (TempItemList.Count != 0)
        {
            TempItemList.Clear();
        }

        for (var i = 0; i < ItemList.Count; i++)
        {
            TempItemList.Add(ItemList[i].item_id);
        }

        FrameNum = 0;
    }

    /// <summary>
    /// Subscribed here and removed in OnDisable, so a hidden window receives no item events.
    /// </summary>
    private void OnEnable()
    {
        Singleton<Game>.Instance.ItemBuySuccess += ItemBuySuccess;
        Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
        if (ItemParents != null)
        {
            sView = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
        }

        if (sView != null && _SoftClipPanel == null)
        {
            _SoftClipPanel = sView.GetComponent<UIPanel>();
        }

        // Init comes last because ClickMyItemBtn calls sView.ResetPosition, which needs the lookup
        // above.
        Init();
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
        Singleton<Game>.Instance.ItemBuySuccess -= ItemBuySuccess;
    }

    /// <summary>
    /// Reacts only when the bought id matches ItemsMgr.UpdataItem; the effect starts at that item's
    /// ItemParent and ItemPos transforms.
    /// </summary>
    private void ItemBuySuccess(int successID)
    {
        if (Game.ItemsMgr.UpdataItem == null ||
            Game.ItemsMgr.UpdataItem.ItemID != successID)
        {
            return;
        }

        Singleton<GetResAndGoosMgr>.Instance.ShowItemEffect(Game.ItemsMgr.UpdataItem.ItemParent.transform,
            Game.ItemsMgr.UpdataItem.ItemPos.transform, Game.ItemsMgr.UpdataItem.ItemID, 1, null);
    }

    private void ItemDestroyTabel()
    {
        // Unity's Invoke calls ItemTabel by name after 0.1 seconds, so renaming that method
        // without changing this string breaks the call.
        Invoke("ItemTabel", 0.1f);
    }

    private void ItemTabel()
    {
        ItemParents.GetComponent<UITable>()
            .Reposition();
        if (sView != null)
        {
            sView.ResetPosition();
        }
    }

    /// <summary>
    /// When the id matches ItemsMgr.UpdataItem, a normal item plays the gain effect and a chest
    /// rebuilds the list. Apart from that, owned-items mode rebuilds the list for any other id, and
    /// store mode refreshes the slots showing that id.
    /// </summary>
    private void ItemS2CUpdate(int itemId)
    {
        if (Game.ItemsMgr.UpdataItem != null &&
            Game.ItemsMgr.UpdataItem.ItemID == itemId)
        {
            if (!Game.ItemsMgr.UpdataItem.TreasureChests)
            {
                if (Game.ItemsMgr.UpdataItem == null ||
                    Game.ItemsMgr.UpdataItem.ItemParent == null ||
                    Game.ItemsMgr.UpdataItem.ItemPos == null)
                {
                    return;
                }

                Singleton<GetResAndGoosMgr>.Instance.ShowItemEffect(Game.ItemsMgr.UpdataItem.ItemParent.transform,
                    Game.ItemsMgr.UpdataItem.ItemPos.transform, Game.ItemsMgr.UpdataItem.ItemID, 1, gameObject);
            }
            else
            {
                UpdateItemList();
            }
        }

        if (ItemState == 1)
        {
            if (Game.ItemsMgr.UpdataItem != null &&
                Game.ItemsMgr.UpdataItem.ItemID == itemId)
            {
                // The tracked item was already handled above.
                return;
            }

            GameDebug.Log("ItemS2CUpdate itemId:" + itemId, "MyDebug=");
            changeItem(itemId);
            LoadItemRecource();
        }
        else
        {
            // Store mode refreshes in place. Slot 0 is checked before slot 1, so a row holding the
            // id in both slots refreshes only slot 0.
            foreach (var itemInfoGroup in ItemGroupList)
            {
                if (itemInfoGroup == null)
                {
                    continue;
                }

                if (itemInfoGroup.Iteminfo[0] != null &&
                    itemInfoGroup.Iteminfo[0].ItemId == itemId)
                {
                    itemInfoGroup.Iteminfo[0].InitItemList(itemId, ItemState, 1);
                }
                else if (itemInfoGroup.Iteminfo[1] != null &&
                         itemInfoGroup.Iteminfo[1].ItemId == itemId)
                {
                    itemInfoGroup.Iteminfo[1].InitItemList(itemId, ItemState, 1);
                }
            }
        }
    }

    /// <summary>
    /// Reached for chest updates; it does nothing in store mode.
    /// </summary>
    private void UpdateItemList()
    {
        if (ItemState == 1)
        {
            changeItem(Game.ItemsMgr.UpdataItem.ItemID);
            LoadItemRecource();
        }
    }

    /// <summary>
    /// Maps TagIndex 1 to 5 onto the ItemsMgr lists. Any other value keeps the new empty list,
    /// which hides every row and queues nothing. The ids are copied into TempItemList, so the
    /// ItemsMgr list itself is not changed.
    /// </summary>
    private void LoadItemRecource()
    {
        var list = new List<net_pb.PBItem>();
        list.Clear();
        if (Game.ItemsMgr.TagIndex == 1)
        {
            list = Game.ItemsMgr.SpecialItem;
        }

        if (Game.ItemsMgr.TagIndex == 2)
        {
            list = Game.ItemsMgr.ResourcesItem;
        }

        if (Game.ItemsMgr.TagIndex == 3)
        {
            list = Game.ItemsMgr.SpeedUpItem;
        }

        if (Game.ItemsMgr.TagIndex == 4)
        {
            list = Game.ItemsMgr.WarItem;
        }

        if (Game.ItemsMgr.TagIndex == 5)
        {
            list = Game.ItemsMgr.TreasuresItem;
        }

        SetItemInfo(false);
        InitAddByFrame(list);
    }

    /// <summary>
    /// Rebuilds the treasure list only in owned-items mode on the fifth tab, and only for ids 124
    /// through 144 inclusive: id 130 rebuilds it, while id 145 or any id on another tab does
    /// nothing.
    /// </summary>
    private void changeItem(int id)
    {
        if (ItemState != 1 ||
            !ifTreasures ||
            id < 124 ||
            id > 144)
        {
            return;
        }

        SetItemInfo(false);
        InitAddByFrame(Game.ItemsMgr.TreasuresItem);
    }

    private void InitItemGrop()
    {
        // Runs up to GetRowCount inclusive; null rows and indexes of 5 and above are skipped, so
        // only LabName[0] to LabName[4] are written.
        for (var i = 0; i <= ExlDataMgr.ItemGroup.GetRowCount(); i++)
        {
            var rowByIndex = ExlDataMgr.ItemGroup.GetRowByIndex(i);
            if (rowByIndex == null ||
                i >= 5)
            {
                continue;
            }

            LabName[i].text =
                ExlDataMgr.GetTranslation(rowByIndex.GetRowField(ExlField_ItemGroup.GroupName)
                    .ToString());
        }
    }

    /// <summary>
    /// Opens the loading indicator for up to 10 seconds, then asks to use one item, or the whole
    /// owned count when GetItemTypeState is true. Its name is stored as a string in
    /// ItemGuidInterface.
    /// </summary>
    private void ClickUseItem(int itemId)
    {
        LittleLoading.Open(10f);
        var count = 1;
        if (ExlField_Item.GetItemTypeState(itemId))
        {
            count = Game.ItemsMgr.ItemOwnCount(itemId);
        }

        // At this position, item types 25, 26 and 29 are refused with text 1720 and nothing is
        // sent; other types are still sent after the indicator closes.
        if (World.Instance.IsMyWorldLandInSenLin(Singleton<Game>.Instance.ClientRoleInfo.point.x,
            Singleton<Game>.Instance.ClientRoleInfo.point.y))
        {
            LittleLoading.Close();
            if (ExlField_Item.GetItemType(itemId) == 25 ||
                ExlField_Item.GetItemType(itemId) == 26 ||
                ExlField_Item.GetItemType(itemId) == 29)
            {
                var s2CErrorBox = ExlDataMgr.GetText(1720);
                Game.S2CErrorBox(s2CErrorBox);
                return;
            }
        }

        GameSendMsg.C2SItemUSe(itemId, count);
    }

    /// <summary>
    /// Sends only the id; the count is not part of the buy request. Its name is stored as a string
    /// in ItemGuidInterface.
    /// </summary>
    private void ClickBuyItem(int itemId)
    {
        LittleLoading.Open(10f);
        GameSendMsg.C2SItemBuy(itemId);
    }

    /// <summary>
    /// Ids waiting to become rows; FrameNum indexes the next one.
    /// </summary>
    private readonly List<int> TempItemList = new List<int>();
    private ItemInfoGroup TempItemInfoGroup;
    private string Tempfunctionname = string.Empty;
    /// <summary>
    /// Number of rows the first frame's loop in Update may build at once.
    /// </summary>
    private int AddFristNum = 10;
    private float LastPositionY;
    private float CurrentPositionY;
    private float Y;
    /// <summary>
    /// True while Update is still draining TempItemList.
    /// </summary>
    private bool AddByFrame;
    /// <summary>
    /// Index of the next queued id; its parity also decides whether CreatMyItemList starts and
    /// positions a new row.
    /// </summary>
    private int FrameNum;

    /// <summary>
    /// Set when switching from store to owned items, so the tab handler run inside ClickMyItemBtn
    /// skips the group request; ClickMyItemBtn clears it at the end.
    /// </summary>
    private bool ifFirstShow = true;

    /// <summary>
    /// Queues the store list: it scans the Item table from 0 to GetRowCount inclusive and keeps, in
    /// table order, the ids whose ItemGroup equals groupId and whose IFSell is 1.
    /// </summary>
    private void InitItem(int groupId)
    {
        ItemGroups = groupId;
        SetItemInfo(false);
        if (TempItemList.Count != 0)
        {
            TempItemList.Clear();
        }

        for (var i = 0; i <= ExlDataMgr.Item.GetRowCount(); i++)
        {
            var rowByIndex = ExlDataMgr.Item.GetRowByIndex(i);
            if (rowByIndex == null)
            {
                continue;
            }

            var itemId = (int)rowByIndex.GetRowField(ExlField_Item.ItemID);
            if ((int)rowByIndex.GetRowField(ExlField_Item.ItemGroup) != groupId ||
                (int)rowByIndex.GetRowField(ExlField_Item.IFSell) != 1)
            {
                continue;
            }

            TempItemList.Add(itemId);
        }

        AddByFrame = true;
        FrameNum = 0;
    }

    /// <summary>
    /// Returns the first pooled row that is hidden or has a slot id of 0, otherwise instantiates
    /// the prefab under ItemParents and adds it to the pool. A half-filled row can therefore be
    /// returned again for the next id.
    /// </summary>
    private ItemInfoGroup GetFreeItemInfo()
    {
        foreach (var itemInfoGroup in ItemGroupList)
        {
            if (itemInfoGroup == null)
            {
                continue;
            }

            if (!itemInfoGroup.gameObject.activeSelf)
            {
                return itemInfoGroup;
            }

            if (itemInfoGroup.ItemId[0] == 0 ||
                itemInfoGroup.ItemId[1] == 0)
            {
                return itemInfoGroup;
            }
        }

        var gameObject = NGUITools.AddChild(ItemParents, ItemListPrefab);
        var component = gameObject.GetComponent<ItemInfoGroup>();
        ItemGroupList.Add(component);
        return component;
    }

    /// <summary>
    /// Only rows whose active state differs from the argument are touched. Hiding a row clears both
    /// slot ids and hides both slot objects, which lets GetFreeItemInfo reuse it.
    /// </summary>
    private void SetItemInfo(bool active)
    {
        foreach (var itemInfoGroup in ItemGroupList)
        {
            if (itemInfoGroup == null)
            {
                continue;
            }

            if (itemInfoGroup.gameObject.activeSelf == active)
            {
                continue;
            }

            if (!active)
            {
                itemInfoGroup.ItemId[0] = 0;
                itemInfoGroup.ItemId[1] = 0;
                if (itemInfoGroup.Iteminfo[0].gameObject.activeSelf)
                {
                    itemInfoGroup.Iteminfo[0].gameObject.SetActive(false);
                }

                if (itemInfoGroup.Iteminfo[1].gameObject.activeSelf)
                {
                    itemInfoGroup.Iteminfo[1].gameObject.SetActive(false);
                }
            }

            itemInfoGroup.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Ids of 0 or below build nothing, but Update still advances FrameNum, so they use up an index
    /// and shift the row parity.
    /// </summary>
    private void CreatMyItemList(int itemId)
    {
        if (itemId <= 0)
        {
            return;
        }

        TempItemInfoGroup = GetFreeItemInfo();
        if (!TempItemInfoGroup.gameObject.activeSelf)
        {
            TempItemInfoGroup.gameObject.SetActive(true);
        }

        // An even index starts a new row at y = -(FrameNum / 2) * 145 - 77 with integer division:
        // FrameNum 0 gives -77 and 4 gives -367, while 5 leaves the row placed at 4 where it is.
        if (FrameNum % 2 == 0)
        {
            TempItemInfoGroup.gameObject.transform.localPosition = new Vector3(
                308.5f,
                -FrameNum / 2 * 145f - 77f,
                0f);
        }

        var itemRank = ExlField_Item.GetItemRank(itemId);
        // The rank is padded to three digits, so rank 7 gives "Item007".
        TempItemInfoGroup.gameObject.name = "Item" + string.Format("{0:d3}", itemRank);
        // Points each drag handler in the row at the cached scroll view, so dragging a row scrolls
        // the list.
        foreach (var uidragScrollView in TempItemInfoGroup.GetComponentsInChildren<UIDragScrollView>())
        {
            uidragScrollView.scrollView = sView;
        }

        TempItemInfoGroup.InitItemInfo(itemId, ItemState, 1);
    }

    /// <summary>
    /// Index 0 clears both mode buttons; any other index clears all five group buttons.
    /// </summary>
    public void RaidBtnSetFalse(int index)
    {
        if (index == 0)
        {
            StoreBtn.GetComponent<UIRadioButton>()
                .Set(false);
            MyItemsBtn.GetComponent<UIRadioButton>()
                .Set(false);
        }
        else
        {
            for (var i = 0; i < radioBtn.Length; i++)
            {
                radioBtn[i].Set(false);
            }
        }
    }

    /// <summary>
    /// Switching to store mode sends the group request if owned items were showing, then replays
    /// the current tab, which builds the list from the table because ItemState is now 0.
    /// </summary>
    public void ClickStoreBtn()
    {
        Singleton<Game>.Instance.ChangResItemRadioButton(1, MyItemsBtn, null, null);
        StoreBtnLab.color = Color.white;
        if (ItemState == 1)
        {
            Game.ItemsMgr.C2S_OPEN_ITEM_GROUP();
        }

        ItemState = 0;
        Game.ItemsMgr.TagIndex = 0;
        switch (ItemGroups)
        {
            case 1:
                ClickSpecialItemBtn();
                break;
            case 2:
                ClickResourItemBtn();
                break;
            case 3:
                ClickSpeedUpItemBtn();
                break;
            case 4:
                ClickWarItemBtn();
                break;
            case 5:
                ClickTreasuresItemBtn();
                break;
        }

        RefrushLabRedDot();
    }

    /// <summary>
    /// Switches to owned-items mode. It passes 0 for the chosen button, as each tab handler does
    /// for its own tab, and sets ifFirstShow only when coming from store mode.
    /// </summary>
    private void ClickMyItemBtn()
    {
        Singleton<Game>.Instance.ChangResItemRadioButton(0, MyItemsBtn, null, null);
        StoreBtnLab.color = new Color(0.5647059f, 0.47843137f, 0.2784314f);
        if (ItemState == 0)
        {
            ifFirstShow = true;
        }

        ItemState = 1;
        Game.ItemsMgr.TagIndex = 1;
        switch (ItemGroups)
        {
            case 1:
                ClickSpecialItemBtn();
                break;
            case 2:
                ClickResourItemBtn();
                break;
            case 3:
                ClickSpeedUpItemBtn();
                break;
            case 4:
                ClickWarItemBtn();
                break;
            case 5:
                ClickTreasuresItemBtn();
                break;
        }

        ifFirstShow = false;
        RefrushLabRedDot();
        ItemParents.GetComponent<UITable>()
            .Reposition();
        sView.ResetPosition();
        Game.C2CGuide();
    }

    /// <summary>
    /// Each tab handler follows the same order: send the group request when leaving an owned-items
    /// tab, select its TagIndex and button, then either queue the table list (store mode) or hide
    /// the rows and queue the matching ItemsMgr list.
    /// </summary>
    private void ClickSpecialItemBtn()
    {
        if (ItemState == 1 &&
            !ifFirstShow)
        {
            Game.ItemsMgr.C2S_OPEN_ITEM_GROUP();
        }

        Game.ItemsMgr.TagIndex = 1;
        ifTreasures = false;
        Singleton<Game>.Instance.ChangResItemRadioButton(0, radioBtn[0].gameObject, null, null);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[1].gameObject, null, null);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[2].gameObject, null, null);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[3].gameObject, null, null);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[4].gameObject, null, null);
        ItemGroups = 1;
        if (ItemState == 0)
        {
            InitItem(1);
            return;
        }

        SetItemInfo(false);
        InitAddByFrame(Game.ItemsMgr.SpecialItem);
    }

    /// <summary>
    /// Second tab; same order as ClickSpecialItemBtn, using ResourcesItem.
    /// </summary>
    private void ClickResourItemBtn()
    {
        if (ItemState == 1 &&
            !ifFirstShow)
        {
            Game.ItemsMgr.C2S_OPEN_ITEM_GROUP();
        }

        Game.ItemsMgr.TagIndex = 2;
        ifTreasures = false;
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[0].gameObject, null, null);
        Singleton<Game>.Instance.ChangResItemRadioButton(0, radioBtn[1].gameObject, null, null);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[2].gameObject, null, null);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[3].gameObject, null, null);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[4].gameObject, null, null);
        ItemGroups = 2;
        if (ItemState == 0)
        {
            InitItem(2);
            return;
        }

        SetItemInfo(false);
        InitAddByFrame(Game.ItemsMgr.ResourcesItem);
    }

    /// <summary>
    /// Third tab; same order, using SpeedUpItem.
    /// </summary>
    private void ClickSpeedUpItemBtn()
    {
        if (ItemState == 1 &&
            !ifFirstShow)
        {
            Game.ItemsMgr.C2S_OPEN_ITEM_GROUP();
        }

        Game.ItemsMgr.TagIndex = 3;
        ifTreasures = false;
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[0].gameObject, null, null);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[1].gameObject, null, null);
        Singleton<Game>.Instance.ChangResItemRadioButton(0, radioBtn[2].gameObject, null, null);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[3].gameObject, null, null);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[4].gameObject, null, null);
        ItemGroups = 3;
        if (ItemState == 0)
        {
            InitItem(3);
            return;
        }

        SetItemInfo(false);
        InitAddByFrame(Game.ItemsMgr.SpeedUpItem);
    }

    /// <summary>
    /// Fourth tab; same order, using WarItem.
    /// </summary>
    private void ClickWarItemBtn()
    {
        if (ItemState == 1 &&
            !ifFirstShow)
        {
            Game.ItemsMgr.C2S_OPEN_ITEM_GROUP();
        }

        Game.ItemsMgr.TagIndex = 4;
        ifTreasures = false;
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[0].gameObject, null, null);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[1].gameObject, null, null);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[2].gameObject, null, null);
        Singleton<Game>.Instance.ChangResItemRadioButton(0, radioBtn[3].gameObject, null, null);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[4].gameObject, null, null);
        ItemGroups = 4;
        if (ItemState == 0)
        {
            InitItem(4);
            return;
        }

        SetItemInfo(false);
        InitAddByFrame(Game.ItemsMgr.WarItem);
    }

    /// <summary>
    /// Fifth tab; it also sets ifTreasures, which changeItem requires, and calls Game.C2CGuide in
    /// both modes.
    /// </summary>
    private void ClickTreasuresItemBtn()
    {
        if (ItemState == 1 &&
            !ifFirstShow)
        {
            Game.ItemsMgr.C2S_OPEN_ITEM_GROUP();
        }

        ifTreasures = true;
        Game.ItemsMgr.TagIndex = 5;
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[0].gameObject, null, null);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[1].gameObject, null, null);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[2].gameObject, null, null);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[3].gameObject, null, null);
        Singleton<Game>.Instance.ChangResItemRadioButton(0, radioBtn[4].gameObject, null, null);
        ItemGroups = 5;
        if (ItemState == 0)
        {
            InitItem(5);
        }
        else
        {
            SetItemInfo(false);
            InitAddByFrame(Game.ItemsMgr.TreasuresItem);
        }

        Game.C2CGuide();
    }

    public void OnClickClose()
    {
        // Closing from owned-items mode sends the same group request as leaving a tab.
        if (ItemState == 1)
        {
            Game.ItemsMgr.C2S_OPEN_ITEM_GROUP();
        }

        Game.ItemsMgr.ItemAllList.FindAll(
            item =>
            {
                var rowById = ExlDataMgr.Item.GetRowById(item.item_id);
                var num = (int)rowById.GetRowField(ExlField_Item.ItemGroup);
                return item.is_new && num >= 1 &&
                       num <= 5;
            });
    }

    /// <summary>
    /// Asks each tab label's parent ItemNewController, if one exists, to recheck its marker,
    /// passing -1.
    /// </summary>
    public void RefrushLabRedDot()
    {
        for (var i = 0; i < LabName.Length; i++)
        {
            var component = LabName[i].transform.parent.gameObject.GetComponent<ItemNewController>();
            if (component != null)
            {
                component.CheckNewItem(-1);
            }
        }
    }

    /// <summary>
    /// Builds a separate row straight from the prefab, named "aItem000". It is not added to
    /// ItemGroupList, so SetItemInfo and GetFreeItemInfo never hide or reuse it; its click handler
    /// name depends on the current mode.
    /// </summary>
    public void ItemGuidInterface(int itemId, int index)
    {
        var gameObject = NGUITools.AddChild(ItemParents, ItemListPrefab);
        gameObject.name = "aItem000";
        var component = gameObject.GetComponent<ItemInfo>();
        component.FunctionSendMessage = base.gameObject;
        component.ItemUIObj = base.gameObject;
        if (ItemState == 0)
        {
            component.FunctionName = "ClickBuyItem";
        }
        else
        {
            component.FunctionName = "ClickUseItem";
        }

        component.InitItemList(itemId, ItemState, 0);
        component.Index = index;
        // Lays out the table again 0.1 seconds later through Invoke.
        ItemDestroyTabel();
    }
}
