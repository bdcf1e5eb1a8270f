/*
 * Drives a Unity NGUI panel that lists incoming watch-tower and pirate alerts and controls the
 * formation whose id is Game.DockMgr.AlertFormationID. While enabled it subscribes to Game events,
 * and each event rebuilds one part of the view: the alert rows, the item price and count, the
 * go-all-out toggle, or the buttons. InitBtns finds the alert formation, and InitFormationInfo
 * sets the panels from its state, looking up the player's matching march when the state is 4 or 5.
 * InitTimeDetail then chooses the send-back label and the item buttons from the march type and
 * state, and Update runs the return countdown. The click handlers send requests through
 * GameSendMsg or open other windows.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class DockRedLightAlert : ComponentBase
{
    public UIScrollView SV;

    public UITable Table;

    public UIToggle toggle;

    public UIButton FixBtn;

    public UIButton SendBackBtn;

    public UILabel SendBackLabel;

    public UIButton UseItemBtn;

    public UIButton BueItemBtn;

    public UILabel GoldNum;

    public UILabel ItemNum;

    public UILabel TimeLabe;

    public UISlider slider;

    public GameObject AlredyBack;

    public GameObject OnTheWay;


    public UILabel Sliderlabel;

    public GameObject CenterObj;

    /// <summary>
    /// Row prefab, loaded once in Awake and instantiated under Table by both AddList overloads.
    /// </summary>
    private GameObject Child;

    /// <summary>
    /// Item id used for the price lookup, the inventory count and the buy and use requests;
    /// ItemS2CUpdate compares incoming ids against it.
    /// </summary>
    private int itemid;

    /// <summary>
    /// The player's march for the alert formation, found by InitFormationInfo. It is null when the
    /// formation is not in state 4 or 5 or no march matches, and InitTimeDetail accepts updates
    /// only for the same marchId.
    /// </summary>
    private PBMarchInfo March;

    /// <summary>
    /// Seconds left, set by InitOnTheWay and decreased in Update; OnEnable resets it to 0, so
    /// OnTheWay is hidden on the first frame.
    /// </summary>
    private double CountDown;

    private long AllTime;

    /// <summary>
    /// Rows keyed by their 1-based display position; rebuilds hide and reuse them instead of
    /// destroying them.
    /// </summary>
    private Dictionary<int, WatchTowerItem> WatchTowerItemList = new Dictionary<int, WatchTowerItem>();

    private static GameObject ThisObj;


    /// <summary>
    /// Price of itemid from the item table, set by Inititem; it stays 0 until Inititem finds the
    /// row, and ClickBuyItem compares it with the player's gold.
    /// </summary>
    private int GoldCost;

    private void Awake()
    {
        itemid = 196;
        Child = (GameObject)GameAssetCache.LoadPrefab(
            "Prefabs/Radar/WatchTowerItem", false, true, true);
        ThisObj = gameObject;
    }

    /// <summary>
    /// Runs in order: toggle, item price and count, then buttons; InitBtns can reach
    /// InitTimeDetail, which calls Inititem again.
    /// </summary>
    private void Start()
    {
        InitGoAllOut();
        Inititem();
        InitBtns();
    }

    private void Update()
    {
        // The label follows the local CountDown, while the slider uses the stored march's own
        // curTime and targetTime.
        if (CountDown > 0)
        {
            CountDown -= RealTime.deltaTime;
            TimeLabe.text = DateTimeExtend.ToSmartTimeFormatString((int) CountDown);
            if (March != null)
            {
                slider.value = March.curTime/March.targetTime;
            }
        }
        else
        {
            // Once CountDown is zero or below, OnTheWay is hidden on every frame.
            OnTheWay.SetActive(false);
        }
    }

    /// <summary>
    /// Each subscription here has a matching removal in OnDisable, so a disabled panel receives no
    /// callbacks.
    /// </summary>
    private void OnEnable()
    {
        CountDown = 0;
        AllTime = 0;
        Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
        Singleton<Game>.Instance.GetGoAllOut += InitGoAllOut;
        Singleton<Game>.Instance.OnUpdateWatchTowerInfoListEvt += OnWatchTowerUpdate;
        Singleton<Game>.Instance.OnWatchTowerInfoRmEvt += RemoveWatchTowerItem;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += InitTimeDetail;
        Singleton<Game>.Instance.OneFormation += UpdateOneFormation;
        Singleton<Game>.Instance.OneFormationState += FormationChangState;
        Singleton<Game>.Instance.GetAlertFormation += InitBtns;
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
        Singleton<Game>.Instance.GetGoAllOut -= InitGoAllOut;

        Singleton<Game>.Instance.OnUpdateWatchTowerInfoListEvt -= OnWatchTowerUpdate;
        Singleton<Game>.Instance.OnWatchTowerInfoRmEvt -= RemoveWatchTowerItem;

        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= InitTimeDetail;

        Singleton<Game>.Instance.OneFormation -= UpdateOneFormation;
        Singleton<Game>.Instance.OneFormationState -= FormationChangState;
        Singleton<Game>.Instance.GetAlertFormation -= InitBtns;
    }

    private void ItemS2CUpdate(int itemId)
    {
        if (itemid == itemId)
        {
            Inititem();
        }
    }

    private void InitGoAllOut()
    {
        toggle.value = Game.DockMgr.GetGoAllOut();
    }

    /// <summary>
    /// The watch-tower handlers ignore their argument and rebuild the whole list.
    /// </summary>
    private void OnWatchTowerUpdate(S2CWatchInfo watch)
    {
        InitDockRedLightAlert();
    }

    private void RemoveWatchTowerItem(S2CWatchInfo watch)
    {
        InitDockRedLightAlert();
    }

    private void OnUpdateCityEffectByWatchTowerState(S2CWatchInfo w = null)
    {
        InitDockRedLightAlert();
    }

    /// <summary>
    /// Hides every existing row, then reactivates one row per qualifying entry in order:
    /// watch-tower entries with type 1, intent 1 and target 1 first, then every pirate attack.
    /// icount numbers rows from 1, so two watch entries and one pirate fill keys 1, 2 and 3, and
    /// any rows past that stay hidden.
    /// </summary>
    public void InitDockRedLightAlert()
    {
        var isShowRed = false;
        var index = -1;
        var icount = 0;

        foreach (var kvp in WatchTowerItemList)
        {
            WatchTowerItemList[kvp.Key].gameObject.SetActive(false);
        }

        foreach (var item in Game.MyMarchListMgr.WatchTowerInfoList)
        {
            if (item.type == 1)
            {
                index = item.hint.target.intent;
                if (index == 1)
                {
                    if (item.hint.target.target == 1)
                    {
                        icount++;
                        AddList(item, icount);
                        isShowRed = true;
                    }
                }
            }
        }

        if (WorldUIMain.Instance.PirateAttacklist.Count > 0)
        {
            isShowRed = true;
            foreach (var item in WorldUIMain.Instance.PirateAttacklist)
            {
                icount++;
                AddList(item, icount);
                isShowRed = true;
            }
        }

        // With nothing to show, every UI panel is closed instead of leaving an empty list.
        if (!isShowRed)
        {
            this.CloseUIWindow();
            return;
        }

        this.ReSetPosition();
        // RepositionLate defers the table layout, so a second pass 0.3 s later resets the scroll
        // view after the rows have settled.
        Invoke("ReSetPosition", 0.3f);
    }

    private void ReSetPosition()
    {
        Table.RepositionLate();
        SV.ResetPosition();
    }

    /// <summary>
    /// Reuses the row at this position and re-initialises it with the new data; otherwise it
    /// instantiates Child under Table and registers it. Both overloads share the dictionary, so one
    /// position can switch between watch and pirate data.
    /// </summary>
    private void AddList(S2CWatchInfo watch, int index)
    {
        if (WatchTowerItemList.ContainsKey(index))
        {
            WatchTowerItemList[index].gameObject.SetActive(true);
            WatchTowerItemList[index].Init(null, watch);
            return;
        }

        var obj = NGUITools.AddChild(Table.gameObject, Child);
        var item = obj.GetComponent<WatchTowerItem>();
        item.Init(null, watch);
        WatchTowerItemList.Add(index, item);
    }


    private void AddList(PirateAnimationData pirate, int index)
    {
        if (WatchTowerItemList.ContainsKey(index))
        {
            WatchTowerItemList[index].gameObject.SetActive(true);
            WatchTowerItemList[index].Init(null, pirate);
            return;
        }

        var obj = NGUITools.AddChild(Table.gameObject, Child);
        var item = obj.GetComponent<WatchTowerItem>();
        item.Init(null, pirate);
        WatchTowerItemList.Add(index, item);
    }



    private void UpdateOneFormation(S2CWarShipFormation info)
    {
        InitBtns();
    }

    private void FormationChangState(PBIntKeyValue info)
    {
        InitBtns();
    }

    /// <summary>
    /// Applies InitFormationInfo to each formation whose id equals AlertFormationID; if none
    /// matches, the buttons keep their earlier state.
    /// </summary>
    private void InitBtns()
    {
        foreach (var item in Game.DockMgr.WarShipFormation)
        {
            if (item.formationId == Game.DockMgr.AlertFormationID)
            {
                InitFormationInfo(item);
            }
        }
    }

    /// <summary>
    /// Clears March and hides SendBack before deciding, so a stale march never drives the buttons.
    /// </summary>
    private void InitFormationInfo(S2CWarShipFormation WarShipFormation)
    {
        March = null;
        SendBackBtn.gameObject.SetActive(false);

        CenterBtn(true);

        // In states 4 and 5 the button setup is left to InitTimeDetail through the player's
        // matching march; if no march matches, March stays null and neither OnTheWay nor
        // AlredyBack is shown.
        if (WarShipFormation.state == 4 || WarShipFormation.state == 5)
        {
            OnTheWay.SetActive(false);
            AlredyBack.SetActive(false);
            FixBtn.gameObject.SetActive(false);
            //找到对应March，取得显示详情
            foreach (var item in Game.MyMarchListMgr.MyBattleMarchInfoList)
            {
                if (item.Value.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                {
                    if (item.Value.formationId == Game.DockMgr.AlertFormationID)
                    {
                        March = item.Value;
                        InitTimeDetail(item.Value);
                    }
                }
            }
        } 
        else
        {
            SendBackBtn.gameObject.SetActive(false);
            OnTheWay.SetActive(false);
            AlredyBack.SetActive(true);

            // State 3 shows FixBtn and moves CenterObj to the right; any other state centres it.
            if (WarShipFormation.state == 3)
            {
                FixBtn.gameObject.SetActive(true);
                CenterBtn(false);
            }
            else
            {
                FixBtn.gameObject.SetActive(false);
                CenterBtn(true);
            }
            // Outside states 4 and 5, both item buttons are disabled.
            BueItemBtn.isEnabled = false;
            UseItemBtn.isEnabled = false;
        }
    }

    /// <summary>
    /// Also handles S2CPlayerMarchChangeEvt. It accepts only a march whose marchId equals the
    /// stored March's, and drops the stored March if its state is 100; otherwise the incoming march
    /// replaces it.
    /// </summary>
    private void InitTimeDetail(PBMarchInfo march)
    {
        if (March == null) return;

        if (March.marchId != march.marchId)
        {
            return;
        }


        // Closes the loading overlay opened by ClickSendBack's go-home request.
        LittleLoading.Close();

        if (March.state == 100)
        {
            March = null;
            return;
        }

        March = march;
        GameDebug.Log("March.marchType:" + March.marchType + " March.state:" + March.state, "MyDebug=");

        // These type and state pairs match ClickSendBack's rally-cancel branch, so the label text
        // and the action taken there must stay in step.
        if (((March.marchType == 6 || March.marchType == 21) && March.state == 7) || (March.marchType == 8 && March.state == 9))
        {
            SendBackBtn.gameObject.SetActive(true);
            CenterBtn(false);
            SendBackLabel.text = ExlDataMgr.GetText(2155); ;
            Inititem();
            BueItemBtn.isEnabled = true;
            UseItemBtn.isEnabled = true;
            
        }
        else if (March.state == 1)
        {
            // State 1 matches ClickSendBack's item-recall branch.
            SendBackBtn.gameObject.SetActive(true);
            CenterBtn(false);
            SendBackLabel.text = ExlDataMgr.GetText(2156); ;
            Inititem();
            BueItemBtn.isEnabled = true;
            UseItemBtn.isEnabled = true;
        }
        else if (March.state == 4 || March.state == 5)
        {
            // States 4 and 5 match ClickSendBack's go-home request.
            SendBackBtn.gameObject.SetActive(true);
            CenterBtn(false);
            SendBackLabel.text = ExlDataMgr.GetText(2157);
            Sliderlabel.text = ExlDataMgr.GetText(2158);
            Inititem();
            BueItemBtn.isEnabled = true;
            UseItemBtn.isEnabled = true;
        }
        else if (March.state == 6)
        {
            // State 6 hides SendBack and starts the countdown; the item buttons keep whatever
            // enabled state they had before.
            SendBackBtn.gameObject.SetActive(false);
            //添加回计时的数字
            InitOnTheWay();
            Sliderlabel.text = ExlDataMgr.GetText(2159);
            CenterBtn(true);
        }
    }   

    /// <summary>
    /// Example: targetTime 300 and curTime 120 give a CountDown of 180, which Update shows until it
    /// reaches 0.
    /// </summary>
    private void InitOnTheWay()
    {
        OnTheWay.SetActive(true);
        CountDown = March.targetTime - March.curTime;
    }

    /// <summary>
    /// Callers pass true when neither SendBack nor Fix is shown and false when one is shown beside
    /// CenterObj.
    /// </summary>
    private void CenterBtn(bool center)
    {
        if (center)
        {
            CenterObj.transform.localPosition = new Vector3(0, -250, 0);
        }
        else
        {
            CenterObj.transform.localPosition = new Vector3(125, -250, 0);
        }
    }

    /// <summary>
    /// If the item row is missing, nothing is updated and GoldCost keeps its old value. The count
    /// comes from the first inventory entry with itemid, and exactly one of Use or Buy is shown:
    /// Use when the count is above 0.
    /// </summary>
    private void Inititem()
    {
        LittleLoading.Close();
        var row = ExlDataMgr.Item.GetRowById(itemid);

        if (row != null)
        {
            GoldCost = (int) row.GetRowField(ExlField_Item.Cost);
            GoldNum.text = GameCoinUtil.ToQianFenHaoString(GoldCost);

            //取背包里的数量
            var total = 0;
            foreach (var item in Game.ItemsMgr.ItemAllList)
            {
                if (item.item_id == itemid)
                {
                    total = item.num;
                    break;
                }
            }
            ItemNum.text = ExlDataMgr.GetText(1312) + " " + GameCoinUtil.ToQianFenHaoString(total);

            if (total > 0)
            {
                this.UseItemBtn.gameObject.SetActive(true);
                this.BueItemBtn.gameObject.SetActive(false);
            }
            else
            {
                this.UseItemBtn.gameObject.SetActive(false);
                this.BueItemBtn.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Requests the inverse of the current flag, 0 when go-all-out is set and 1 otherwise; the
    /// toggle itself changes only in InitGoAllOut.
    /// </summary>
    public void ClickGoOutBtn()
    {
        var state = 1;
        if (Game.DockMgr.GetGoAllOut())
        {
            state = 0;
        }

        GameSendMsg.C2SGoAllOutState(state);
    }

    /// <summary>
    /// The branches mirror InitTimeDetail's cases; a march in any other state does nothing.
    /// </summary>
    public void ClickSendBack()
    {
        if (March == null)
        {
            return;
        }

        if (((March.marchType == 6 || March.marchType == 21) && March.state == 7) || (March.marchType == 8 && March.state == 9))
        {
            var msg = new MessageCase();
            // CancelRally is passed as the dialog's callback and sends the rally cancel for the
            // stored march.
            msg.Show(ExlDataMgr.GetText(2839), WorldUIMain.Instance.CenterCityUI, CancelRally, null, null, null);

            return;
        }

        if (March.state == 1)
        {
            ComponentBase thebase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle");
            if (thebase == null)
            {
                return;
            }
            var ItemSingle = (ItemSingle) thebase;
            ItemSingle.InitItemSingleByRecall(108, null, March, null, "Use Item", 0, "Target");
        }
        else if (March.state == 4 || March.state == 5)
        {
            GameSendMsg.C2SMarchGoHome(March.marchId);
            // Both InitTimeDetail and Inititem close this overlay.
            LittleLoading.Open(3.0f);
        }
    }

    private void CancelRally(object obj)
    {
        GameSendMsg.C2SRallyCancel(March.marchId);
    }

    /// <summary>
    /// Opens the cure window for the first CV entry in the alert formation, priced at alertCost for
    /// each started 60 units of cure time, with a minimum of one. Example: 150 gives 2.5 plus 1 for
    /// the remainder, which is 3.5 and truncates to 3; 120 gives 2; 30 gives 1.
    /// </summary>
    public void ClickFixBtn()
    {
        foreach (var item in Game.CVMgr.CVInfoList)
        {
            if (item.formationId == Game.DockMgr.AlertFormationID)
            {
                var thebase =
                    WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVCureBox", false);
                var alertCost = int.Parse(ExlField_GameConfig.GetArg2(73));
                float mintunes = Game.CVMgr.GetCureTimeById(item.produceId);
                var alertresult = 0;
                if (mintunes >= 60)
                {
                    var hasMinute = mintunes/ 60f;
                    int hasSecond;
                    if (mintunes % 60 == 0)
                    {
                        hasSecond = 0;
                    }
                    else
                    {
                        hasSecond = 1;
                    }
                    alertresult = (int)(hasMinute + hasSecond) * alertCost;
                }
                else
                {
                    alertresult = 1* alertCost;
                }
                
                var Data = ExlDataMgr.CVData.GetRowById(item.infoId);
                var CVCureBox = (CVCureBox) thebase;
                CVCureBox.Init(item.produceId, alertresult, Data);
                return;
            }
        }
    }

    /// <summary>
    /// When gold is short, pushes message -10100 and closes every panel. Otherwise a non-zero
    /// RoleData[209] shows a confirmation with the price before ClickBuyItem2 sends the purchase,
    /// and zero buys at once.
    /// </summary>
    public void ClickBuyItem()
    {
        //假如钱不够的话
        if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
            CloseUIWindow();
            return;
        }

        if (Singleton<Game>.Instance.RoleData[209] != 0)
        {
            var msg = new MessageCase();
            msg.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)),
                WorldUIMain.Instance.CenterCityUI, ClickBuyItem2);
        }
        else
        {
            ClickBuyItem2(null);
        }
    }

    public void ClickBuyItem2(object obj)
    {
        GameSendMsg.C2SItemBuy(itemid);
    }

    public void ClickUseItem()
    {
        GameSendMsg.C2SItemUSe(itemid, 1);
    }


    /// <summary>
    /// Closes every UI panel, not only this one.
    /// </summary>
    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
    }

    public static void CloseRedLight()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
