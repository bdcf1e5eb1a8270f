/*
 * Shows the items of one item box as a list of pooled rows. Owned, unsold items come first and
 * for-sale catalogue rows follow, and a click on a row either buys the item or uses it through
 * server messages. OnEnable resets all per-open state and subscribes to Game events, so callers
 * must configure the panel after it is enabled, by calling InitItemCommon, InitItemResources,
 * InitExpProduceId or isTwoLayerWindow. A registered ItemUseFunction replaces the server use
 * message with a local callback. Resource mode adds three tabs for stone, wood and silver, plus
 * counters that refresh about once per second.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemCommon : ComponentBase
{

    /// <summary>
    /// Shown only when the box is the queue-time box, and expected to hold a QueueTimeMarchInItem.
    /// OnDisable hides it.
    /// </summary>
    public GameObject QueuetimeObj;
    /// <summary>
    /// 父类节点
    /// </summary>
    public GameObject ItemParents;
    /// <summary>
    /// Resource tab strip. InitItemRes shows it and OnDisable hides it.
    /// </summary>
    public GameObject ItemTypeBtnPanel;


    /// <summary>
    /// Local stone, wood and silver counts, written by Update while bol is set.
    /// </summary>
    public UILabel MyStoreNum;
    public UILabel MyWoodNum;
    public UILabel MySilverNum;
    /// <summary>
    /// RadionBtn, NumBg and ResSpr are indexed 0 for stone, 1 for wood and 2 for silver. Each must
    /// hold at least three entries, because InitItemRes and the Click*Btn methods index 0 to 2.
    /// </summary>
    public UIRadioButton[] RadionBtn;
    public UISprite[] NumBg;
    public UISprite[] ResSpr;
    /// <summary>
    /// Empty-list marker, switched on or off from ItemParents' child count after a rebuild.
    /// </summary>
    public GameObject None;

    public UILabel Title;
	public UISprite BgSpr;
    //
    ItemCommonType Type = ItemCommonType.ItemCommonPanel;
    //
    ItemBox myResourcesType = ItemBox.ResourcesStone;
    /// <summary>
    /// Gates the counter refresh in Update. InitItemRes and LoadingOver2 set it, and OnEnable
    /// clears it.
    /// </summary>
    bool bol = false;
    //
    System.Collections.Generic.List<ItemInfo> itemList = new System.Collections.Generic.List<ItemInfo>();
    //
    UIScrollView sView;

    int loadPerNum = 1;// 限制 忽略此项

    int loadPerTimes = 2; //	每次加载个数
	int loadPerNumSwith = 6; //多少数据后即 分开显示

    bool isLoadPerZ;
    int boxRuleforLoadPer;
    int loadPerJS;
    int loadperIndex;

    /// <summary>
    /// Cost shown in the purchase confirmation in ClickBuyItem. Being static, it is shared by every
    /// instance, and this class only reads it.
    /// </summary>
    public static int GoldCost = 0; //购买需要消耗的东西

 
    public UILabel ElectricUpdateLab; //电力 剩余时间。。
    public UISprite ElectricUpdateStateSpr;
    public UILabel UraniumUpdateLab; //铀矿 剩余时间。。
    public UISprite UraniumUpdateStateSpr;
    public UILabel OilUpdateLab; //石油 剩余时间。。
    public UISprite OilUpdateStateSpr;

    /// <summary>
    /// Box id from the last InitItemCommon call. ClickBuyItem2 uses it to choose between
    /// buy-and-use and plain buy. OnEnable resets it to 0.
    /// </summary>
    int ThisItemBox = 0;
	/// <summary>
	/// Set by the first InitStart after enable. InitItemResources reads it to decide whether to
	/// rebuild the tabs itself.
	/// </summary>
	bool hasInit = false; //是否初始化。
	void Awake () {
	
	}
    //

    void InitStart()
    {
        // The unbraced outer if covers only the inner if, so the tabs are built on the first call
        // only. The reposition and the hasInit update run on every call.
        if (!hasInit)
            if (Type == ItemCommonType.ItemResourceCommonPanel)
            {
                InitItemRes(myResourcesType);
            }
        //
        UIScrollView tmpSclView = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
        tmpSclView.RepositionLate();
		hasInit = true;
    }


    #region 资源 道具 监听相关 头
    //
    void OnEnable()
    {
        // OnEnable clears every per-open setting, so a panel starts as a plain item panel with no
        // exchange id and a one-layer close. Any InitExpProduceId or isTwoLayerWindow call must
        // therefore come after enabling.
        ProduceId = -1;
        //
        Type = ItemCommonType.ItemCommonPanel;
        myResourcesType = ItemBox.ResourcesStone;
        bol = false;
		hasInit = false;
        IsTwoLaberWindow = false;
        ThisItemBox = 0;
        IsTwoLaberWindow = false;
        // ItemUpdate refreshes matching rows. The VIP and hero experience events close the loading
        // spinner. The resource event also closes it and turns on the counter refresh.
        Singleton<Game>.Instance.ItemUpdate += this.ItemS2CUpdate;

        //VIP  改变
        Singleton<Game>.Instance.VIPTime += this.LoadingOver;
        Singleton<Game>.Instance.VIPPoint += this.LoadingOver;
        Singleton<Game>.Instance.HeroExpUpdate += this.LoadingOver;
        //资源刷新
        Singleton<Game>.Instance.OnResourceUpdate += this.LoadingOver2;

    }

    void OnDisable()
    {
        // Removes exactly the handlers added in OnEnable, so a re-enabled panel never holds them
        // twice.
        Singleton<Game>.Instance.ItemUpdate -= this.ItemS2CUpdate;

        //VIP
        Singleton<Game>.Instance.VIPTime -= this.LoadingOver;
        Singleton<Game>.Instance.VIPPoint -= this.LoadingOver;
        Singleton<Game>.Instance.HeroExpUpdate -= this.LoadingOver;
        //资源刷新
        Singleton<Game>.Instance.OnResourceUpdate -= this.LoadingOver2;

        QueuetimeObj.SetActive(false);
        ItemTypeBtnPanel.SetActive(false);
        // Only Oldfunction is removed, which is the function passed to the most recent
        // InitItemCommon call.
        DisFunction(Oldfunction);
    }
    //

    int ThisItemId;
    /// <summary>
    /// Named by CreatMyItemList as the FunctionName of rows for items the player owns none of. The
    /// id is stored in ThisItemId because the confirmation callback receives only an object.
    /// </summary>
    void ClickBuyItem(int itemId)
    {
        ThisItemId = itemId;
        // With a nonzero gold value in RoleData, the player first confirms through text 222
        // formatted with GoldCost. With zero, the purchase goes straight to ClickBuyItem2.
        if (Singleton<Game>.Instance.RoleData[(int)PriType.Gold] != 0)
        {
            MessageCase tmpCase = new MessageCase();
            tmpCase.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)), WorldUIMain.Instance.CenterCityUI,new MessageCase.OnOK(ClickBuyItem2),null);
        }
        else
        {
            ClickBuyItem2(null);
        }

    }

    void ClickBuyItem2(object obj)
    {
        // The spinner times out after 10 seconds unless LoadingOver or LoadingOver2 closes it when
        // a server event arrives.
        LittleLoading.Open(10.0f);
        // The range test assumes the ItemBox values from ResourcesStone to ResourcesSilver are
        // contiguous. These boxes, and the other four listed, buy and use in one message, passing
        // ProduceId when one is set and 0 otherwise. All other boxes send a plain buy.
        if (ThisItemBox == (int)ItemBox.ResourcesClearingWood
         || ThisItemBox == (int)ItemBox.ResourcesGold
         || ThisItemBox == (int)ItemBox.techUp
         || ThisItemBox == (int)ItemBox.VIPPoint
         || (ThisItemBox <= (int)ItemBox.ResourcesSilver && ThisItemBox >= (int)ItemBox.ResourcesStone))
        {
            //当通过 兑换进行 购买操作时
            if (ProduceId != -1)
            {
                GameSendMsg.C2SItemBuyAndUse(ThisItemId, ProduceId);
            }
            else
            {
                GameSendMsg.C2SItemBuyAndUse(ThisItemId, 0);
            }
        }
        else
        {
            //通过正常购买进行购买道具
            GameSendMsg.C2SItemBuy(ThisItemId);
        }

    }

    void LoadingOver()
    {
        LittleLoading.Close();
        ShowTipMessage();
    }

    /// <summary>
    /// The type argument is ignored. Setting bol makes Update start refreshing the counters even on
    /// a plain item panel.
    /// </summary>
    void LoadingOver2(int type)
    {
        bol = true;
        LittleLoading.Close();
        ShowTipMessage();
        ResUpdate();
    }

    void ResUpdate()
    {
    }

    void ShowTipMessage()
    {
    }
    //
    void ItemS2CUpdate(int itemId)
    {
        foreach (ItemInfo it in itemList)
        {
            if (it != null)
            {
                if (it.ItemId == itemId)
                {
                    it.InitItemList(itemId, it.ItemStyle, it.ItemExt);
                }
            }
        }
    }

    #endregion

    //

    List<ItemInfo> totalItem = new List<ItemInfo>();

    //
    void ItemDestroyTabel()
    {
        // Runs ItemTabel 0.1 seconds later through a string name, so renaming ItemTabel silently
        // breaks this call.
        Invoke("ItemTabel", 0.1f);
    }
    void ItemTabel()
    {
        ItemParents.GetComponent<UITable>().Reposition();
        //
        if (sView != null)
        {
            sView.ResetPosition();
            if (ItemParents.transform.childCount != 0)
            {
                None.SetActive(false);
            }
            else
            {
                None.SetActive(true);
            }
        }
    }


    float currTime = 0;
    void Update()
    {
        //
        if (!bol)
        {
            return;
        }
        //资源更新
        currTime -= Time.deltaTime;
        if (currTime <= 0)
        {
            MyStoreNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone());
            MyWoodNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood());
            MySilverNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver());
            currTime = 1;
        }

    }


    //生成自己物品列表
    void CreatMyItemList(int itemId, int ItemState, int ext = 0)
    {
        ItemInfo itemInfo = GetFreeItemInfo();
        // Rows of item types for which GetItemTypeState is true are all named ItemList000. Other
        // rows carry a three-digit padded id, so item 7 becomes ItemList007 and item 1234 becomes
        // ItemList1234.
        if (ExlField_Item.GetItemTypeState(itemId))
        {
            itemInfo.gameObject.name = "ItemList" + "000";
        }
        else
        {
            itemInfo.gameObject.name = "ItemList" + string.Format("{0:d3}", itemId);
        }
        itemList.Add(itemInfo);
        itemInfo.ItemUIObj = gameObject;
        itemInfo.FunctionSendMessage = gameObject;
        // The click handler is fixed when the row is built. An owned count of 0 wires the row to
        // ClickBuyItem, and any other count wires it to ClickUseItem.
        if (Game.ItemsMgr.ItemOwnCount(itemId) == 0)
        {
            itemInfo.FunctionName = "ClickBuyItem";
        }
        else
        {
            itemInfo.FunctionName = "ClickUseItem";
        }
        itemInfo.InitItemList(itemId, ItemState, ext);
    }
    //
    GameObject ItemPrefab;
    /// <summary>
    /// Pools rows. It reactivates and returns the first inactive entry in totalItem, skipping null
    /// ones. Only when none is free does it instantiate the cached prefab under ItemParents and
    /// record the new row. InitItemCommon hides all children first, so a rebuild reuses earlier
    /// rows.
    /// </summary>
    ItemInfo GetFreeItemInfo()
    {
        if (ItemPrefab == null)
        {
            ItemPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Items/ItemList");
        }

        for (int i=0;i<totalItem.Count;i++)
        {
            if (totalItem[i]!=null)
            {
                if (!totalItem[i].gameObject.activeSelf)
                {
                    totalItem[i].gameObject.SetActive(true);
                    return totalItem[i];
                }
            }
        }

        GameObject gameObj = NGUITools.AddChild(ItemParents, ItemPrefab);
        ItemInfo itemInfo = gameObj.GetComponent<ItemInfo>();
        totalItem.Add(itemInfo);
        return itemInfo;
    }
    //
    void ClickUseItem(int itemId)
    {
        // Only quick-use items held more than once open the quantity window, which ranges from 1
        // to the owned count and submits to UseItem. Every other case uses a single item. If the
        // window fails to open, nothing is used.
        if (ExlField_Item.GetQuickUseById(itemId))
        {
            int myItemCount = Game.ItemsMgr.ItemOwnCount(itemId);
            if (myItemCount > 1)
            {
                ComponentBase tmpUI = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Items/ItemUseMoreUI");
                if (tmpUI == null)
                {
                    return;
                }
                ItemUseMoreUI itemUI = (ItemUseMoreUI)tmpUI;
                itemUI.Init(1, myItemCount, itemId, new ItemUseMoreUI.OnSubmit(this.UseItem));
                return;
            }
        }
        UseItem(1, itemId);
    }
    //
    object ObjFunction;
    /// <summary>
    /// Arguments arrive as objects to match ItemUseMoreUI.OnSubmit: obj1 is the count and obj2 is
    /// the item id. A count below 1 is raised to 1.
    /// </summary>
    void UseItem(object obj1, object obj2)
    {
        int itemCount = (int)obj1;
        if (itemCount < 1)
        {
            itemCount = 1;
        }
        int itemId = (int)obj2;
        //
        if (ItemFunctionEvt != null)
        {
            // For items 95 and 96, ObjFunction must be a boxed int march id. The march must be
            // battling, ending a battle or moving to battle. Otherwise message 3904 is shown and
            // the callback is not run.
            if (itemId == 95 || itemId == 96)
            {
                // In the world view the march comes from the world march manager. Elsewhere, the
                // player's own battle march list is searched for the same id and states.
                if (WorldUIMain.Instance.isInWorld)
                {
                    int idMarch = (int)ObjFunction;
                    var temp = World.Instance.GetWorldMarchMgr(idMarch);
                    if (temp == null || (temp.marchState != EnumMarchState.StateBattle && temp.marchState != EnumMarchState.StateBattleEnd && temp.marchState != EnumMarchState.StateMoveToBattle))
                    {
                        if (temp == null)
                        {
                            GUIDebugger.AddDebugString("MGR = NULL!");
                        }
                        else
                        {
                            GUIDebugger.AddDebugString("marchState = WRONG!");
                        }
                        MessageCase tmpCase = new MessageCase();
                        tmpCase.ShowSingleBtn(ExlDataMgr.GetText(3904), null);
                        return;
                    }
                    ItemFunctionEvt(ObjFunction, itemId);
                }
                else
                {
                    int idMarch = (int)ObjFunction;
                    foreach (var it in Game.MyMarchListMgr.MyBattleMarchInfoList)
                    {
                        if (it.Value.state == EnumMarchState.StateBattle || it.Value.state == EnumMarchState.StateBattleEnd || it.Value.state == EnumMarchState.StateMoveToBattle)
                        {
                            if (it.Value.marchId == idMarch)
                            {
                                ItemFunctionEvt(ObjFunction, itemId);
                                return;
                            }
                        }
                    }
                    MessageCase tmpCase = new MessageCase();
                    tmpCase.ShowSingleBtn(ExlDataMgr.GetText(3904), null);
                    return;
                }

            }
            else
            {
                ItemFunctionEvt(ObjFunction, itemId);
            }
        }
        else
        {
            LittleLoading.Open(10.0f);
            // For item types where GetItemTypeState is true, the whole owned count is used,
            // whatever quantity was chosen.
            if (ExlField_Item.GetItemTypeState(itemId))
            {
                itemCount = Game.ItemsMgr.ItemOwnCount(itemId);
            }
            //
            GameDebug.Log("发送了使用道具的消息：" + ProduceId + " " + itemId + " " + itemCount, "MyDebug=");
            // ProduceId -1 means an ordinary use. Any other value sends an exchange use that
            // carries that id.
            if (ProduceId == -1)//普通道具
            {
                GameSendMsg.C2SItemUSe(itemId, itemCount);
            }
            else//兑换道具
            {
                GameSendMsg.C2SExpItemUSe(ProduceId, itemId, itemCount);
            }

        }


    }
    //

    void InitItem(int boxId, int boxRule)
    {

        //全部道具盒
        if (boxRule == 0)
        {
            foreach (var itme in Game.ItemsMgr.ItemAllList)
            {
                if (ExlDataMgr.Item.GetRowById(itme.item_id) == null)
                {
                }
                else
                {
                    // Under rule 0, boxId is compared with the item's ItemType field, so one value
                    // can list many items.
                    if ((int)ExlDataMgr.Item.GetRowById(itme.item_id).GetRowField(ExlField_Item.ItemType) == boxId && (int)ExlDataMgr.Item.GetRowById(itme.item_id).GetRowField(ExlField_Item.IFSell) == 0 && itme.num > 0)
                    {
                        CreatMyItemList(itme.item_id, 1, 1);
                    }
                }
            }
            //
            for (int i = 0; i <= ExlDataMgr.Item.GetRowCount(); i++)
            {
                ExlRow temp_ExlRow = ExlDataMgr.Item.GetRowByIndex(i);
                if (temp_ExlRow != null)
                {
                    int tmpBoxId = (int)temp_ExlRow.GetRowField(ExlField_Item.ItemType);
                    int tmpItemId = (int)temp_ExlRow.GetRowField(ExlField_Item.ItemID);
                    if (tmpBoxId == boxId && (int)temp_ExlRow.GetRowField(ExlField_Item.IFSell) == 1)
                    {
                        CreatMyItemList(tmpItemId, 2, 0);
                    }
                }
            }



        }
        else
        {

            foreach (var item in Game.ItemsMgr.ItemAllList)
            {
                if (ExlDataMgr.Item.GetRowById(item.item_id) == null)
                {
                    continue;
                }
                // Under any other rule, boxId is compared with the item's own ItemID field, so
                // each value selects a single item.
                int boxNum = (int)ExlDataMgr.Item.GetRowById(item.item_id).GetRowField(ExlField_Item.ItemID);
                if (boxNum == boxId && (int)ExlDataMgr.Item.GetRowById(item.item_id).GetRowField(ExlField_Item.IFSell) == 0 && item.num > 0)
                {
                    CreatMyItemList(item.item_id, 1, 1);
                }
            }
            //
            for (int i = 0; i <= ExlDataMgr.Item.GetRowCount(); i++)
            {
                ExlRow temp_ExlRow = ExlDataMgr.Item.GetRowByIndex(i);
                if (temp_ExlRow != null)
                {
                    int tmpItemId = (int)temp_ExlRow.GetRowField(ExlField_Item.ItemID);
                    if (tmpItemId == boxId && (int)temp_ExlRow.GetRowField(ExlField_Item.IFSell) == 1)
                    {
                        CreatMyItemList(tmpItemId, 2, 0);
                    }
                }
            }
        }

        if (ItemParents.transform.childCount != 0)
        {
            None.SetActive(false);
        }
        else
        {
            None.SetActive(true);
        }
        ItemParents.GetComponent<UITable>().Reposition();
        //
        UIScrollView tmpSclView = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
        tmpSclView.RepositionLate();
    }

    #region Function
    /// <summary>
    /// 道具成功使用后回调的函数。
    /// </summary>
    public delegate void ItemUseFunction(object msg, int itemId);

    ItemUseFunction Oldfunction;
    /// <summary>
    /// The callback list that UseItem calls in place of a server message. InitFunction adds to it
    /// and DisFunction removes from it, and both ignore null.
    /// </summary>
    ItemUseFunction ItemFunctionEvt;
    void InitFunction(ItemUseFunction function)
    {
        if (function != null)
        {
            ItemFunctionEvt += function;
        }
    }

    void DisFunction(ItemUseFunction function)
    {
        if (function != null)
        {
            ItemFunctionEvt -= function;
        }
    }
    #endregion

    #region 设置为 资源初始化设置
    //
    void ResourcesNum()
    {
        MyStoreNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone());
        MyWoodNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood());
        MySilverNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver());
    }

    /// <summary>
    /// Switches the panel to resource mode. If the panel was already set up since enabling, the
    /// tabs are rebuilt here. Otherwise InitStart builds them on its first pass.
    /// </summary>
    public void InitItemResources(ItemBox resourcesType = ItemBox.ResourcesStone)
    {
        Type = ItemCommonType.ItemResourceCommonPanel;
        myResourcesType = resourcesType;
        if (hasInit)
        {
            InitItemRes(myResourcesType);
        }
        InitStart();
    }
    //
    bool IsTwoLaberWindow = false;
    //
    void InitItemRes(ItemBox resourcesType)
    {
        BgSpr.height = 625;
        ItemTypeBtnPanel.SetActive(true);
        bol = true;
        int othersNum = 0;
        // Types other than stone, wood and silver load no box and leave othersNum at 0, so the
        // stone tab ends up selected.
        if (resourcesType == ItemBox.ResourcesStone)
        {
            ClickStoneBtn();
            othersNum = 0;
        }
        else if (resourcesType == ItemBox.ResourcesWood)
        {
            ClickWoodBtn();
            othersNum = 1;

        }
        else if (resourcesType == ItemBox.ResourcesSilver)
        {
            ClickSilverBtn();
            othersNum = 2;
        }
        for (int i = 0; i < 3; i++)
        {
            if (i == othersNum)
            {
                RadionBtn[i].Set(true);
                Singleton<Game>.Instance.ChangResItemRadioButton(ResRadioState.Click_State, RadionBtn[i].gameObject, NumBg[i], ResSpr[i]);
            }
            else
            {
                RadionBtn[i].Set(false);
                Singleton<Game>.Instance.ChangResItemRadioButton(ResRadioState.Normal_State, RadionBtn[i].gameObject, NumBg[i], ResSpr[i]);
            }
        }

    }
    #endregion

    public void isTwoLayerWindow()
    {
        IsTwoLaberWindow = true;
    }

    /// <summary>
    /// Comma-separated ids read from the box's TypeOrID field.
    /// </summary>
    string[] values;

    /// <summary>
    /// 初始化物品
    /// </summary>
    public void InitItemCommon(int itemBox, ItemUseFunction function = null, System.Object msgObj = null)
    {
        ThisItemBox = itemBox;
        // For the queue-time box, msgObj must be a boxed int march id. The march with that id
        // fills the queue view. If none matches, the view is shown without march data.
        if (itemBox == (int)ItemBox.queueTime)
        {
            //如果道具盒ID是队列 时 
            QueuetimeObj.SetActive(true);
            QueueTimeMarchInItem QueueTimeMarch = QueuetimeObj.GetComponent<QueueTimeMarchInItem>();
            //取出服务器数据
            foreach (var item in Game.MyMarchListMgr.MyBattleMarchInfoList)
            {
                if (item.Value.marchId == (int)msgObj)
                {
                    UIPanel tmpPanel = ItemParents.transform.parent.gameObject.GetComponent<UIPanel>();
                    BgSpr.height = 625;

                    QueueTimeMarch.InitPBMarchInfo(item.Value);
                    break;
                }
            }
        }
        else
        {
            QueuetimeObj.SetActive(false);
        }

        // msgObj becomes the first argument of every callback call, and function is kept in
        // Oldfunction so OnDisable can unregister it.
        Type = ItemCommonType.ItemCommonPanel;
        ObjFunction = msgObj;
        Oldfunction = function;
        //
        InitFunction(function);
        Title.text = ExlField_ItemBox.GetItemBoxName(itemBox);
        ExlRow itemRow = ExlDataMgr.ItemBox.GetRowById(itemBox);
        // If the box has no row in the table, the rows already shown stay as they are.
        if (itemRow != null)
        {
            //值
            string tmpValue = itemRow.GetRowField(ExlField_ItemBox.TypeOrID).ToString();
			//
			values = tmpValue.Split(',');
            //
            ItemParents.GetComponent<UITable>().sorting = UITable.Sorting.None;
            //
            int boxRule = (int)itemRow.GetRowField(ExlField_ItemBox.BoxRule);
            // Hides every existing row so GetFreeItemInfo can reuse it during the rebuild.
            for (int i = 0; i < ItemParents.transform.childCount; i++)
            {
                ItemParents.transform.GetChild(i).gameObject.SetActive(false);
            }

            //-------------------------------
            for (int i=0;i<values.Length;i++)
            {
                int tmpInt= int.Parse(values[i]);
                //
                if (boxRule == 0)
                {
                    InitItem(tmpInt, 0);
                }
                else
                {
                    InitItem(tmpInt, 1);
                }
            }
        }

        InitStart();
    }

    /// <summary>
    /// 兑换礼包专用的（因为兑换完后的数据是变的）
    /// </summary>
    int ProduceId = -1;//需要重复使用的礼包
    public void InitExpProduceId(int ProduceId)
    {
        this.ProduceId = ProduceId;
    }


    //
    public void CloseUIWindow()
    {
        // A panel opened over another window closes only the top window. Otherwise the whole item
        // window is closed.
        if (IsTwoLaberWindow == true)
        {
            WorldUIMain.Instance.CloseWindowsBase(null);
        }
        else
        {
            WorldUIMain.Instance.CloseUIWindow((int)WindowID.Item);
        }

    }
    //
    void ClickStoneBtn()
    {

        // Each tab method loads its box and then highlights its own index among the three tabs,
        // setting the other two to normal. Wood uses index 1 and silver uses index 2.
        InitItemCommon((int)ItemBox.ResourcesStone);

        Singleton<Game>.Instance.ChangResItemRadioButton(ResRadioState.Click_State, RadionBtn[0].gameObject, NumBg[0], ResSpr[0]);
        Singleton<Game>.Instance.ChangResItemRadioButton(ResRadioState.Normal_State, RadionBtn[1].gameObject, NumBg[1], ResSpr[1]);
        Singleton<Game>.Instance.ChangResItemRadioButton(ResRadioState.Normal_State, RadionBtn[2].gameObject, NumBg[2], ResSpr[2]);
    }
    void ClickWoodBtn()
    {
        InitItemCommon((int)ItemBox.ResourcesWood);
        //
        Singleton<Game>.Instance.ChangResItemRadioButton(ResRadioState.Normal_State, RadionBtn[0].gameObject, NumBg[0], ResSpr[0]);
        Singleton<Game>.Instance.ChangResItemRadioButton(ResRadioState.Click_State, RadionBtn[1].gameObject, NumBg[1], ResSpr[1]);
        Singleton<Game>.Instance.ChangResItemRadioButton(ResRadioState.Normal_State, RadionBtn[2].gameObject, NumBg[2], ResSpr[2]);
    }
    void ClickSilverBtn()
    {
        InitItemCommon((int)ItemBox.ResourcesSilver);

        Singleton<Game>.Instance.ChangResItemRadioButton(ResRadioState.Normal_State, RadionBtn[0].gameObject, NumBg[0], ResSpr[0]);
        Singleton<Game>.Instance.ChangResItemRadioButton(ResRadioState.Normal_State, RadionBtn[1].gameObject, NumBg[1], ResSpr[1]);
        Singleton<Game>.Instance.ChangResItemRadioButton(ResRadioState.Click_State, RadionBtn[2].gameObject, NumBg[2], ResSpr[2]);
    }

}
