/*
 * Shows the speed-up window for one running queue timer and lets the player shorten it with items,
 * gold or a free speed-up. InitQueueSpeedUp stores the queue type, index and optional argument,
 * loads the queue into the embedded QueueTimeList, decides whether the free button applies, and
 * gathers owned and purchasable speed-up rows into ItemInfoList in a sorted order. Update turns
 * that list into pooled row objects over several frames and, while bol is set, keeps the free-time
 * label and button current. Each row calls back into ClickUseSpeedItem, which asks to confirm gold
 * use, opens a bulk-use window or sends the request directly. The Game events hooked in OnEnable
 * refresh rows and close the window when the queue ends.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class QueueTimeSpeedUp : ComponentBase
{
    /// <summary>
    /// Queue type and index given to InitQueueSpeedUp; both go into every speed-up request and into
    /// the queue lookups.
    /// </summary>
    private int QType;
    private int QIndex;
    /// <summary>
    /// Set only for QUEUE_TYPECAL_LEVEUP queues; while true, Update keeps the free label and button
    /// in step with the queue list, and it is cleared once the list is hidden.
    /// </summary>
    private bool bol;
    private UIScrollView sView;
    /// <summary>
    /// Extra lookup argument; only values above zero reach the queue manager, anything else is
    /// looked up as -1.
    /// </summary>
    private int _ags = -1;
    /// <summary>
    /// Progressive build cursor: while AddByFrame is true, Update creates the row at index FrameNum
    /// of ItemInfoList and then advances it.
    /// </summary>
    private bool AddByFrame;
    private int FrameNum;
    /// <summary>
    /// Latches once free time is seen above zero, so the window auto-closes only when that time
    /// later drops to zero, not when it opens at zero.
    /// </summary>
    private bool CanAutoClose;
    public GameObject ItemParents;
    public GameObject QueueTimeListParents;
    public UIButton QueueTimeFreeBtn;
    public GameObject FreeObj;
    public UILabel Suo;
    public UILabel FreeTimeLab;
    public GameObject QueueListObj;
    public UITexture FreeIcon;
    int ThisItemId;

    public class ItemInfoItem
    {
        public ExlRow line;
        public int ItemState;
        public int Ext;
    }

    /// <summary>
    /// Pool of row components; ItemListClear hides them and GetfreeItemInfo reuses them instead of
    /// creating new ones.
    /// </summary>
    private List<ItemInfo> itemList = new List<ItemInfo>();
    private Color Purple = new Color(0.7372549f, 0.44705883f, 1f, 1f);

    public static bool UseGold;
    /// <summary>
    /// Queue info found by QueueTimeList; when it is null every request is sent with "0" as its
    /// argument string.
    /// </summary>
    PBQueueTimeInfo info;

    /// <summary>
    /// Number of rows the first frame's loop builds before Update falls back to one row per frame.
    /// </summary>
    private int AddFristNum = 6;
	/// <summary>
	/// Rows waiting to be built, filled and sorted by InitQueueSpeedUp and consumed in order by
	/// Update.
	/// </summary>
	List< ItemInfoItem> ItemInfoList = new List< ItemInfoItem>();

    private void Awake()
    {
        if (FreeIcon != null)
        {
            FreeIcon.mainTexture = GameAssetCache.LoadTexture("Textures/Item/FreeSpeedUp", true, true, true);
        }
    }

    void OnEnable()
    {
        // Nothing is built until InitQueueSpeedUp runs, and a reopened window can be closed again.
        AddByFrame = false;
        Closed = false;
        FreeObj.SetActive(true);
        // Removed again in OnDisable, so a disabled window receives no queue or item events.
        Singleton<Game>.Instance.QueueTimeUpdate += QueueListUpdate;
        Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += QueueTimeFinish;
    }

    void ItemListClear()
    {
        foreach (ItemInfo item in itemList)
        {
            if (item != null && item.gameObject != null)
            {
                item.gameObject.SetActive(false);
            }
        }
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueListUpdate;
        Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
        Singleton<Game>.Instance.QueueTimeFinish -= QueueTimeFinish;
    }

    void Update()
    {
        if (bol)
        {
            if (QueueListObj != null && QueueListObj.activeSelf)
            {
                int QT_Spare = QueueListObj.GetComponent<QueueTimeList>().QueueTimeSpare();
                FreeTimeLab.text = string.Format(ExlDataMgr.GetText((int)LanguageText.QUEUETIME_REMAIN_SPEEDUPTIME), DateTimeExtend.ToSmartTimeFormatString(QT_Spare));
                // Example: a spare time of 120 sets CanAutoClose; when it later reads 0 and the
                // queue info type is 1, the window closes once.
                if (QT_Spare > 0 && !CanAutoClose)
                {
                    CanAutoClose = true;
                }
                if (QT_Spare <= 0 && CanAutoClose)
                {
                    CanAutoClose = false;
                    if(info != null && info.type == 1)
                        CloseUiWindow();
                }
                // A button state of 0 from the queue list greys the lock label and disables the
                // free button.
                if (QueueListObj.GetComponent<QueueTimeList>().QueueBtnState() == 0)
                {
                    Suo.color = Color.gray;
                    QueueTimeFreeBtn.isEnabled = false;
                }
                else//免费加速按钮可用
                {
                    Suo.color = Color.white;
                    QueueTimeFreeBtn.isEnabled = true;
                }
            }
            else
            {
                // With the queue list hidden the free button cannot apply, so it is disabled and
                // this per-frame check stops.
                Suo.color = Color.gray;
                QueueTimeFreeBtn.isEnabled = false;
                bol = false;
            }
        }

        if (AddByFrame)
        {
            // Builds up to AddFristNum rows in one frame and returns early if the list ends inside
            // that batch; with three rows, all three are built and laid out at once.
            while (FrameNum < AddFristNum)
            {
                if (FrameNum < ItemInfoList.Count)
                {
                    CreatMyItemList(ItemInfoList[FrameNum]);
                }
                FrameNum++;
                if (FrameNum == ItemInfoList.Count)
                {
                    AddByFrame = false;
                    ItemParents.GetComponent<UITable>().Reposition();//生成一个物品列表
                    sView.ResetPosition();//调整UIScrollView的位置
                    return;//跳出Update函数  
                }
            }
            // The table is relaid after every row. With eight rows, the first frame builds rows 0
            // to 6 (the batch plus one from this block) and the second frame builds row 7 and ends
            // the build.
            if (FrameNum >= AddFristNum)//后面继续每帧创建一个物品
            {
                if (FrameNum < ItemInfoList.Count)
                {
                    CreatMyItemList(ItemInfoList[FrameNum]);
                }
                FrameNum++;
                if (FrameNum == ItemInfoList.Count)//判断创建的物品是否为最后一个
                {
                    AddByFrame = false;
                    ItemParents.GetComponent<UITable>().Reposition();
                    sView.ResetPosition();
                }
                else
                {
                    ItemParents.GetComponent<UITable>().Reposition();
                    sView.ResetPosition();
                }
            }
        }
    }

    private void ItemS2CUpdate(int itemId)
    {
        // Only the first row with the changed item ID is refreshed, keeping its current style and
        // extra value; a Unity exception from a row is logged and the loop moves on.
        foreach (ItemInfo item in itemList)
        {
            try
            {
                if (item != null && item.ItemId == itemId)
                {
                    item.InitItemList(itemId, item.ItemStyle, item.ItemExt);
                    break;
                }
            }
            catch (UnityEngine.UnityException e)
            {
                GameDebug.Log("Error:" + e.Message, "MyDebug=");
            }

        }
    }

    private void ClickUseSpeedItem(int itemId)
    {
        ThisItemId = itemId;
        if (UseGold)//使用金币
        {
            // A nonzero value in this role data slot shows the gold cost in a confirmation box,
            // whose confirm callback sends the request.
            if (Singleton<Game>.Instance.RoleData[209] != 0)//当天花费超过免费阈值
            {
                MessageCase mCase = new MessageCase();
                mCase.Show(string.Format(ExlDataMgr.GetText((int)LanguageText.COIN_CONSUME_WITH_ENOUGH), GameCoinUtil.ToQianFenHaoString(ItemCommon.GoldCost)), WorldUIMain.Instance.CenterCityUI, this.ClickUseSpeedItem2);
            }
            else//为当天免费加速
            {
                ClickUseSpeedItem2(null);
            }
        }
        else//使用道具
        {
            if (ExlField_Item.GetQuickUseById(itemId))
            {
                // For quick-use items the count is the remaining queue time divided by the time
                // one item removes (its Arg1), clamped between one and the number owned. Example:
                // 3600 left and Arg1 300 give 12; with 5 owned it becomes 5.
                int QueTimeLeft = QueueListObj.GetComponent<QueueTimeList>().GetQueueTimeLeft();
                int Num = 0;
                ExlRow line = ExlDataMgr.Item.GetRowById(ThisItemId);
                if (line != null)
                {
                    Num = int.Parse(line.GetRowField(ExlField_Item.Arg1).ToString());
                }
                int CountNum = Mathf.FloorToInt(QueTimeLeft / Num);
                int countInBag = Game.ItemsMgr.ItemOwnCount(ThisItemId);
                if (CountNum < 1)
                    CountNum = 1;
                if (CountNum > countInBag)
                    CountNum = countInBag;
                // Only a count above one opens the bulk-use window; a count of one, or zero when
                // none are owned, uses a single item through ClickUseSpeedItem2.
                if (CountNum > 1)
                {
                    ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Items/ItemUseMoreUI", false);//物品批量使用界面
                    if (cb == null)
                        return;
                    ItemUseMoreUI itemusemoreUI = (ItemUseMoreUI)cb;

                    // When more are owned than needed the window gets the computed count and that
                    // count plus one, e.g. 12 and 13 with 20 owned; otherwise both values are the
                    // bag count.
                    if (CountNum < countInBag)
                    {
                        itemusemoreUI.Init(CountNum, CountNum + 1, ThisItemId, this.ClickUseSpeedItemMore);
                    }
                    else
                    {
                        itemusemoreUI.Init(CountNum, countInBag, ThisItemId, this.ClickUseSpeedItemMore);
                    }
                    
                    return;
                }
            }
            ClickUseSpeedItem2(null);
        }
    }

    /// <summary>
    /// Callback from the bulk-use window; obj1 carries the chosen count as a boxed int. Item and
    /// gold requests send kind 1 and the free button sends 2; the first queue argument is sent only
    /// for queue info of type 1.
    /// </summary>
    private void ClickUseSpeedItemMore(object obj1, object obj2)
    {
		if(info != null && info.args != null && info.type == 1) {
			GameSendMsg.C2SQueueTimeSpeedUp(1, QType, QIndex, ThisItemId, info.args.values[0], (int)obj1);
		}else {
			GameSendMsg.C2SQueueTimeSpeedUp(1, QType, QIndex, ThisItemId, "0", (int)obj1);
		}
        AudioClip clip = GameAssetCache.LoadAudioClip("Musics/gnmusic/youli", false, true, true);
        BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
    }

    /// <summary>
    /// Sends a single-use request for ThisItemId; the object parameter lets it serve as the
    /// confirmation-box callback.
    /// </summary>
    private void ClickUseSpeedItem2(object obj)
    {
		if(info != null && info.args != null && info.type == 1) {
			GameSendMsg.C2SQueueTimeSpeedUp(1, QType, QIndex, ThisItemId, info.args.values[0], 1);
		}else {
			GameSendMsg.C2SQueueTimeSpeedUp(1, QType, QIndex, ThisItemId, "0", 1);
		}
        AudioClip clip = GameAssetCache.LoadAudioClip("Musics/gnmusic/youli", false, true, true);
        BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
    }

    /// <summary>
    /// Closes the window when the finished type matches the one shown; CloseUiWindow ignores repeat
    /// calls, so this and the auto-close in Update can both fire.
    /// </summary>
    private void QueueTimeFinish(QueueTimeType type)
    {
        if (info != null && info.type == (int)type)
        {
            CloseUiWindow();
        }
    }

    /// <summary>
    /// The incoming info is not used; the queue is looked up again by QType and _ags, and if it is
    /// gone, or the list is not showing, the top panel is closed.
    /// </summary>
    private void QueueListUpdate(PBQueueTimeInfo qInfo)
    {
        if (QueueListObj != null && QueueListObj.activeSelf)
        {
            PBQueueTimeInfo pqi = Game.QueTimeMgr.GetQueueTimeInfo((QueueTimeType)QType, _ags);
            if (pqi != null)
            {
                QueueListObj.GetComponent<QueueTimeList>().QueueTimeInfo((QueueTimeType)QType, false, false, (int)LanguageText.QUEUETIME_OVER, (int)LanguageText.QUEUETIME_USE_TANKER_DES, _ags);
            }
            else
            {
                QueueListObj.SetActive(false);
                WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
            }
        }
        else
        {
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
        }
    }

    /// <summary>
    /// When the queue is found the list is shown, the queue is looked up again and loaded into
    /// QueueTimeList with the same argument; otherwise info stays null and the list is left as it
    /// was.
    /// </summary>
    private void QueueTimeList()
    {
        if (_ags > 0)
        {
            info = Game.QueTimeMgr.GetQueueTimeInfo((QueueTimeType)QType, _ags);
        }
        else
        {
            info = Game.QueTimeMgr.GetQueueTimeInfo((QueueTimeType)QType, -1);
        }
        if (info != null)
        {
            QueueListObj.SetActive(true);
            if (_ags > 0)
            {
                info = Game.QueTimeMgr.GetQueueTimeInfo((QueueTimeType)QType, _ags);
                QueueListObj.GetComponent<QueueTimeList>().QueueTimeInfo((QueueTimeType)QType, false, false, (int)LanguageText.QUEUETIME_OVER, (int)LanguageText.QUEUETIME_USE_TANKER_DES, _ags);
            }
            else
            {
                info = Game.QueTimeMgr.GetQueueTimeInfo((QueueTimeType)QType, -1);
                QueueListObj.GetComponent<QueueTimeList>().QueueTimeInfo((QueueTimeType)QType, false, false, (int)LanguageText.QUEUETIME_OVER, (int)LanguageText.QUEUETIME_USE_TANKER_DES, -1);
            }

        }
    }

    /// <summary>
    /// Must run before rows are built, because CreatItemInfoObj places rows by whether FreeObj is
    /// active and this hides FreeObj for every other queue type.
    /// </summary>
    private void SpeedBtnState()
    {
        if (QType == (int)QueueTimeType.QUEUE_TYPECAL_LEVEUP)//城堡升级可免费加速
        {
            bol = true;
        }
        else//加速按钮不可用表现
        {
            Suo.color = Color.gray;
            QueueTimeFreeBtn.isEnabled = false;
            FreeObj.SetActive(false);
        }
    }

    /// <summary>
    /// The free request carries item ID 0.
    /// </summary>
    public void ClickSpeedFreeBtn()//点击免费加速按钮
    {
		if(info != null && info.args != null && info.type == 1) {
			GameSendMsg.C2SQueueTimeSpeedUp(2, QType, QIndex, 0, info.args.values[0], 1);	
		}else {
			GameSendMsg.C2SQueueTimeSpeedUp(2, QType, QIndex, 0, "0", 1);	
		}
    }

    void ItemDestroyTabel()
    {
        // Delays the relayout by 0.1 seconds; Invoke finds ItemTabel by name, so the two names
        // must stay in step.
        Invoke("ItemTabel", 0.1f);
    }
    void ItemTabel()
    {
        ItemParents.GetComponent<UITable>().Reposition();//生成一个物品列表
        ItemParents.transform.parent.GetComponent<UIScrollView>().RepositionLate();
        if (sView != null)
        {
            sView.ResetPosition();//调整UIScrollView的位置
        }
    }

    /// <summary>
    /// Call after the window opens. Info must be loaded before SpeedBtnState and the row build, and
    /// old rows are hidden before the new list is made so they can be reused.
    /// </summary>
    public void InitQueueSpeedUp(int QueueType, int Queueindex, int ags = -1)
    {
        Closed = false;
        _ags = ags;
        QType = QueueType;
        QIndex = Queueindex;
        QueueTimeList();
        SpeedBtnState();
        ItemListClear();
        if (ItemInfoList.Count != 0) { ItemInfoList.Clear(); }
        foreach (PBItem pbItem in Game.ItemsMgr.ItemAllList)
        {
            ExlRow line = ExlDataMgr.Item.GetRowById(pbItem.item_id);
            // Owned items of this type that are not for sale and have a count above zero become
            // state 1 rows with extra value 1.
            if ((int)line.GetRowField(ExlField_Item.ItemType) == 23 && (int)line.GetRowField(ExlField_Item.IFSell) == 0 && pbItem.num > 0)
            {
                ItemInfoItem Info = new ItemInfoItem();
                Info.line = line;
                Info.ItemState = 1;
                Info.Ext = 1;
                ItemInfoList.Add(Info);
            }
        }
        // Every table row of the same type marked for sale is added as a state 3 row with extra
        // value 0, so it appears even if none are owned.
        for (int i = 0; i <= ExlDataMgr.Item.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.Item.GetRowByIndex(i);
            if (line != null && (int)line.GetRowField(ExlField_Item.ItemType) == 23 && (int)line.GetRowField(ExlField_Item.IFSell) == 1)
            {
                ItemInfoItem Info = new ItemInfoItem();
                Info.line = line;
                Info.ItemState = 3;
                Info.Ext = 0;
                ItemInfoList.Add(Info);
            }
        }

        // During the matching guide step ID 87 sorts first; otherwise rows are in ascending item
        // ID order.
        if(UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == (int)UIGuideMgr.GuideID.消耗紫色加速晶体 && UIGuideMgr.Instance.ISGuideforExit() )
        {
            ItemInfoList.Sort(SortForGuide);//让紫色加速晶体排列在最前面
        }else
        {
            ItemInfoList.Sort(SortById);
        }
        // The build starts in the next Update from the first row.
        AddByFrame = true;
        FrameNum = 0;//重设createFrameNum
    }

    int SortById(ItemInfoItem a, ItemInfoItem b)
    {
        int aing = (int)a.line.GetRowField(ExlField_Item.ItemID);
        int bing = (int)b.line.GetRowField(ExlField_Item.ItemID);
        if (aing > bing)
            return 1;
        else if (aing < bing)
            return -1;
        else
            return 0;
    }

    //把87排到最前,排除重复冲突
    int SortForGuide(ItemInfoItem a, ItemInfoItem b)
    {
        // Example: IDs 12, 87 and 40 sort to 87, 12, 40.
        int aing = (int)a.line.GetRowField(ExlField_Item.ItemID);
        int bing = (int)b.line.GetRowField(ExlField_Item.ItemID);
        if (aing == 87)
            return -1;
        else if (bing == 87)
            return 1;
        else if (aing > bing)
            return 1;
        else if (aing < bing)
            return -1;
        else
            return 0;
    }

    void CreatMyItemList(ItemInfoItem iteminfo)//物品添加排序
    {
        CreatItemInfoObj(iteminfo.line, iteminfo.ItemState, iteminfo.Ext);
    }

    void CreatItemInfoObj(ExlRow line, int ItemState, int ext = 0)//生成物品信息对象
    {
        // A hidden pooled row is reused when there is one; the prefab is instantiated only
        // otherwise.
        GameObject objRes = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Items/ItemList", false, true, true);//加载资源
        int itemId = (int)line.GetRowField(ExlField_Item.ItemID);
        //检查是否有空闲位置：
        ItemInfo iteminfo = GetfreeItemInfo();
        if (iteminfo == null)
        {
            GameObject obj = NGUITools.AddChild(ItemParents, objRes);
            // The item ID is padded to three digits, e.g. ID 7 gives ItemList007.
            obj.name = "ItemList" + string.Format("{0:d3}", itemId);
            // Rows sit FrameNum steps of 150 below a top offset that is larger while the free
            // block shows: FrameNum 2 gives -523.6 with FreeObj active and -373.6 without.
            if (FreeObj != null && FreeObj.activeSelf)
                obj.transform.localPosition = new Vector3(0, -FrameNum * 150 - 223.6f, 0);
            else
                obj.transform.localPosition = new Vector3(0, -FrameNum * 150 - 73.6f, 0);
            UIDragScrollView tDragView = obj.GetComponent<UIDragScrollView>();
            // The scroll view is fetched only when a new row is instantiated; reused rows rely on
            // the reference stored earlier.
            sView = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();//获取UIScrollView
            tDragView.scrollView = sView;

            iteminfo = obj.GetComponent<ItemInfo>();
            itemList.Add(iteminfo);
        }
        else
        {
            iteminfo.gameObject.name = "ItemList" + string.Format("{0:d3}", itemId);
            if (FreeObj != null && FreeObj.activeSelf)
                iteminfo.gameObject.transform.localPosition = new Vector3(0, -FrameNum * 150 - 223.6f, 0);
            else
                iteminfo.gameObject.transform.localPosition = new Vector3(0, -FrameNum * 150 - 73.6f, 0);
        }
        // The row reports clicks to this object by the method name ClickUseSpeedItem, so that
        // method must keep its name.
        iteminfo.ItemUIObj = gameObject;
        iteminfo.FunctionSendMessage = gameObject;
        iteminfo.FunctionName = "ClickUseSpeedItem";
        iteminfo.InitItemList(itemId, ItemState, ext);
    }

    ItemInfo GetfreeItemInfo()
    {
        // Reactivates and returns the first inactive pooled row; null means a new row must be
        // made.
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i] != null && itemList[i].gameObject != null && !itemList[i].gameObject.activeSelf)
            {
                itemList[i].gameObject.SetActive(true);
                return itemList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Blocks a second close; cleared again by OnEnable and InitQueueSpeedUp.
    /// </summary>
    bool Closed = false;
    public void CloseUiWindow()
    {
        if (Closed)
            return;
        Closed = true;
        WorldUIMain.Instance.CloseUIWindow(0);
    }

    /// <summary>
    /// Renames each row for the item to ItemList001, relays the table at once and again 0.1 seconds
    /// later.
    /// </summary>
    public void ItemGuidInterface(int itemId)
    {
        foreach (ItemInfo item in itemList)
        {
            if (item.ItemId == itemId)
            {
                item.gameObject.name = "ItemList001";
                ItemParents.GetComponent<UITable>().Reposition();//生成一个物品列表
                ItemParents.transform.parent.GetComponent<UIScrollView>().RepositionLate();
            }

        }
        ItemDestroyTabel();
    }
}
