/*
 * Fills the fleet card window with three groups of rows in one grid: carriers, ship types and
 * plane rows. OnEnable subscribes to game events, loads the three row prefabs, writes the totals
 * and builds every group, and the event handlers later refresh one group each. Each group caches
 * its rows in a dictionary, reusing and renaming rows it already has and creating only missing
 * ones, so rows persist across OnDisable, which only hides them. Row names start with a group
 * letter followed by an inverted level or id, and the UITable is repositioned after every rebuild.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class FleetCardMain : ComponentBase
{
    public GameObject Grid;

    public UILabel CvAllCount;                  //航母总数量
    public UILabel PlaneAllCount;               //战机总数量
    public UILabel ShipsAllCount;               //舰船总数量
    public UILabel RepairAllCount;              //可维修数量
    public GameObject CvTitle;                       //航母标题
    public GameObject ShipTitle;                     //舰队标题
    public GameObject FlyTitle;                    //战机标题

    private GameObject _FleetAirPrefab;                     //航母预制
    private GameObject _FleetShipPrefab;                     //舰船预制
    private GameObject _FleetFlyPrefab;                     //战机预制

    private int _battlesSortMax;        //战舰最大队伍
    private int _battlesSortMin;        //战舰存在最小队伍
    private int _cruiserSortMax;        //巡航舰最大队伍
    private int _cruiserSortMin;        //巡航舰存最小队伍 
    private int _destroyerSortMax;      //驱逐舰最大队伍 
    private int _destroyerSortMin;      //驱逐舰存在最小队伍
    private int _fleetMax;              //队伍最大数量
    private int _CVCount;               //航母数量
    private int _flyCount;               //战机数量

    List<GameObject> CvInfo;
    List<GameObject> FleetInfo;
    List<GameObject> FlyInfo;

    UITable fleetGrid;

    /// <summary>
    /// Row caches: carriers keyed by produceId, ship-type rows by type id, and plane rows by row
    /// index counted from 0; once created, a row stays under Grid.
    /// </summary>
    Dictionary<int, GameObject> CvCache;
    Dictionary<int, GameObject> FleetCache;
    Dictionary<int, GameObject> FlyCache;
    /// <summary>
    /// Set in Awake, so Intance returns the most recently awakened window, or null before any has
    /// awakened.
    /// </summary>
    private static FleetCardMain _Intance;

    private int Num;
    private bool isShip = false;    //判断是不是船队标题UI没有初始化

    /// <summary>
    /// Plane row count from the last AddFlyList, at three planes per row; SetFlyPreName reads it to
    /// number a new row.
    /// </summary>
    private int Flyrow;

    private void Awake()
    {
        _Intance = this;
    }
    static public FleetCardMain Intance
    {
        get
        {
            return _Intance;
        }
    }
    private void OnEnable()
    {
        // Every handler added here is removed in OnDisable, so a hidden window does not react to
        // these events.
        Game.Instance.S2CWoundEvt += AddFleetList;   //受伤推送
        Game.Instance.GetPrepareFormation += AddFleetList;
        Game.Instance.AllTroopUpdate += AddFleetList;
        Game.Instance.S2CCVInfoUpdateEvent += AddCvList;
        Game.Instance.AirItemAdd += AirItemAdd;
        Game.Instance.AirItemDelete += AirItemDelete;
        Game.Instance.CancelUpgradeEvt += updateUpgradeBtns;

        Game.FleetCardMgr.GetMaxLock();
        // fleetGrid has to be assigned before InitData, because each Add method ends with
        // fleetGrid.Reposition.
        fleetGrid = Grid.GetComponent<UITable>();

        // Prefabs are loaded before InitData, since the row-creating methods instantiate from
        // them.
        InitStart();      //初始信息
        InitData();       //更新信息
    }

    private void OnDisable()
    {
        Game.Instance.S2CWoundEvt -= AddFleetList;
        Game.Instance.GetPrepareFormation -= AddFleetList;
        Game.Instance.AllTroopUpdate -= AddFleetList;
        Game.Instance.S2CCVInfoUpdateEvent -= AddCvList;
        Game.Instance.AirItemAdd -= AirItemAdd;
        Game.Instance.AirItemDelete -= AirItemDelete;
        Game.Instance.CancelUpgradeEvt -= updateUpgradeBtns;

        //关闭栈存属性
        if (CvCache != null)
        {
            // Rows are only deactivated, not destroyed; the next OnEnable reactivates the rows
            // whose keys are still listed.
            foreach (KeyValuePair<int, GameObject> item in CvCache)
            { item.Value.SetActive(false); }
        }
        if (FleetCache != null)
        {
            foreach (KeyValuePair<int, GameObject> item in FleetCache)
            { item.Value.SetActive(false); }
        }
        if (FlyCache != null && FlyCache.Count > 0)
        {
            foreach (KeyValuePair<int, GameObject> item in FlyCache)
            {
                item.Value.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 刷新升级按钮状况
    /// </summary>
    public void updateUpgradeBtns()
    {
        // GetComponentsInChildren without includeInactive skips deactivated rows, so only the ship
        // rows now shown are refreshed.
        foreach (FleetCardShipItem item in Grid.GetComponentsInChildren<FleetCardShipItem>())
        { item.updateUpgradeBtn(); }
    }
    /// <summary>
    /// Both air item events ignore their argument and rebuild the whole plane group.
    /// </summary>
    void AirItemDelete(int AriId)
    {
        AirItemChange();
    }
    void AirItemAdd(PBItem Equip)
    {
        AirItemChange();
    }
    void AirItemChange()
    {
        AddFlyList();

    }
    void MianTitle()
    {
        Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(49);
    }
    //加载预制
    private void InitStart()
    {
        _FleetAirPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/FleetCard/FleetCardAircraftItem");
        _FleetShipPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/FleetCard/FleetCardShipItem");
        _FleetFlyPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/FleetCard/FleetCardFlyItem");
    }
    //初始主界面信息
    private void InitData()
    {
        CvAllCount.text = Game.CVMgr.CVInfoList.Count.ToString();
        PlaneAllCount.text = Game.FleetCardMgr.GetNewAllPlane().Count.ToString();
        ShipsAllCount.text = Game.FleetCardMgr.GetAllShipsCount().ToString();
        RepairAllCount.text = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(49).ToString();

        AddCvList(null);
        AddFleetList();
        AddFlyList();
    }
    /// <summary>
    /// 添加航母数量
    /// </summary>
    void AddCvList(S2CAirCraftCarrier info = null)
    {
        if (CvCache == null)
        {
            CvCache = new Dictionary<int, GameObject>();
        }
        //进行航母排序
        List<S2CAirCraftCarrier> tempCv = Game.FleetCardMgr.GetCVSort();

        if (tempCv != null)
        {
            CvTitle.SetActive(true);
        }
        for (int i = tempCv.Count - 1; i >= 0; i--)
        {
            int infoId = tempCv[i].infoId;
            ExlRow row = ExlDataMgr.CVData.GetRowById(infoId);
            // Quality comes from the CVData row for the carrier's infoId.
            int cvQual = (int)row.GetRowField(ExlField_CVData.CVQuality);
            if (CvCache.ContainsKey(tempCv[i].produceId))
            {
                CvCache[tempCv[i].produceId].SetActive(true);
                // A reused row is renamed because its level may have changed; e.g. level 12 and
                // quality 3 give "A100" + 988 + 7 = "A1009887", so a higher level or quality
                // yields a smaller name.
                CvCache[tempCv[i].produceId].name = "A100" + (1000 - tempCv[i].level) + "" + (10 - cvQual);
            }
            else
            {
                SetCvPreName("A100" + (1000 - tempCv[i].level) + "" + (10 - cvQual), tempCv[i]);
            }
        }
        fleetGrid.Reposition();
    }
    /// <summary>
    /// 进行船队排序
    /// </summary>
    void AddFleetList()
    {
        if (FleetCache == null)
        {
            FleetCache = new Dictionary<int, GameObject>();
        }
        // The minimum fields are refreshed before the three lists are read.
        GetMinItem();
        if (Game.FleetCardMgr.BattlesSort != null && Game.FleetCardMgr.BattlesSort.Count > 0)
        {
            // The last element of each sorted list is taken as that group's max type id, and the
            // row with that id gets its type icon shown.
            _battlesSortMax = Game.FleetCardMgr.BattlesSort[Game.FleetCardMgr.BattlesSort.Count - 1];
            if (!ShipTitle.activeSelf)
            {
                ShipTitle.SetActive(true);
            }
            for (int i = 0; i < Game.FleetCardMgr.BattlesSort.Count; i++)
            {
                if (FleetCache.ContainsKey(Game.FleetCardMgr.BattlesSort[i]))
                {
                    FleetCache[Game.FleetCardMgr.BattlesSort[i]].SetActive(true);
                    FleetCache[Game.FleetCardMgr.BattlesSort[i]].name = "B200" + (100 - Game.FleetCardMgr.BattlesSort[i]);
                    // The icon is set here only when the max row already exists; a newly created
                    // max row gets it in SetShipPreName, which compares against the max fields set
                    // just above.
                    if (FleetCache.ContainsKey(_battlesSortMax))
                        FleetCache[_battlesSortMax].GetComponent<FleetCardShipItem>().SetTypeIconShow(true);
                }
                else
                {
                    // Names invert the type id, e.g. id 3 gives "B200" + 97 = "B20097", so a
                    // larger id gives a smaller name within the group.
                    SetShipPreName("B200" + (100 - Game.FleetCardMgr.BattlesSort[i]), Game.FleetCardMgr.BattlesSort[i]);
                }
            }
        }
        if (Game.FleetCardMgr.CruiserSort != null && Game.FleetCardMgr.CruiserSort.Count > 0)
        {
            _cruiserSortMax = Game.FleetCardMgr.CruiserSort[Game.FleetCardMgr.CruiserSort.Count - 1];
            ShipTitle.SetActive(true);
            for (int i = 0; i < Game.FleetCardMgr.CruiserSort.Count; i++)
            {
                if (FleetCache.ContainsKey(Game.FleetCardMgr.CruiserSort[i]))
                {
                    FleetCache[Game.FleetCardMgr.CruiserSort[i]].SetActive(true);
                    FleetCache[Game.FleetCardMgr.CruiserSort[i]].name = "C300" + (100 - Game.FleetCardMgr.CruiserSort[i]);
                    if (FleetCache.ContainsKey(_cruiserSortMax))
                        FleetCache[_cruiserSortMax].GetComponent<FleetCardShipItem>().SetTypeIconShow(true);
                }
                else
                {
                    SetShipPreName("C300" + (100 - Game.FleetCardMgr.CruiserSort[i]), Game.FleetCardMgr.CruiserSort[i]);
                }
            }

        }
        if (Game.FleetCardMgr.DestroyerSort != null && Game.FleetCardMgr.DestroyerSort.Count > 0)
        {
            _destroyerSortMax = Game.FleetCardMgr.DestroyerSort[Game.FleetCardMgr.DestroyerSort.Count - 1];
            ShipTitle.SetActive(true);
            for (int i = 0; i < Game.FleetCardMgr.DestroyerSort.Count; i++)
            {
                if (FleetCache.ContainsKey(Game.FleetCardMgr.DestroyerSort[i]))
                {
                    FleetCache[Game.FleetCardMgr.DestroyerSort[i]].SetActive(true);
                    FleetCache[Game.FleetCardMgr.DestroyerSort[i]].name = "D400" + (100 - Game.FleetCardMgr.DestroyerSort[i]);
                    if (FleetCache.ContainsKey(_destroyerSortMax))
                        FleetCache[_destroyerSortMax].GetComponent<FleetCardShipItem>().SetTypeIconShow(true);
                }
                else
                {
                    SetShipPreName("D400" + (100 - Game.FleetCardMgr.DestroyerSort[i]), Game.FleetCardMgr.DestroyerSort[i]);
                }
            }
        }
        fleetGrid.Reposition();
    }
    /// <summary>
    /// 进行战机数量排序
    /// </summary>
    void AddFlyList()
    {
        // Planes are laid out three per row, e.g. 7 planes give ceil(7/3) = 3 rows, 6 give 2, and
        // none give 0, which hides every cached row.
        int num = Game.FleetCardMgr.GetNewAllPlane().Count;
        Flyrow = (int)Mathf.Ceil((float)num / 3);
        if (FlyCache == null)
        {
            FlyCache = new Dictionary<int, GameObject>();
        }
        if (Game.AirPlaneMgr.AirPlaneList != null && Game.AirPlaneMgr.AirPlaneList.Count > 0)
        {
            // FlyTitle is only ever switched on in this class, never hidden again.
            FlyTitle.SetActive(true);
        }
        // Rows at or beyond the new row count are hidden but kept, so a later increase reactivates
        // them instead of creating new ones.
        foreach (KeyValuePair<int, GameObject> item in FlyCache)
        {
            if (item.Key >= Flyrow)
                item.Value.SetActive(false);
        }
        for (int i = 0; i < Flyrow; i++)
        {
            if (FlyCache.ContainsKey(i))
            {
                FlyCache[i].SetActive(true);
                // With Flyrow 3, row 0 is named "E1003" and gets FlyInit(3), and row 2 is named
                // "E1001" and gets FlyInit(1); the argument counts down from Flyrow to 1.
                FlyCache[i].name = "E" + (Flyrow + 1000 - i);
                FleetCradFlyItem flyItem = FlyCache[i].GetComponent<FleetCradFlyItem>();
                flyItem.FlyInit(Flyrow - i);
            }
            else
            {
                SetFlyPreName("E" + (Flyrow + 1000 - i), i);
            }
        }
        fleetGrid.Reposition();
    }
    /// <summary>
    /// 生成航空母舰对象
    /// </summary>
    private void SetCvPreName(string changeName, S2CAirCraftCarrier warInfo)
    {
        // NGUITools.AddChild instantiates the prefab under Grid, and the row is cached by
        // produceId so that the next AddCvList reuses it.
        GameObject newWarShips = NGUITools.AddChild(Grid, _FleetAirPrefab);
        newWarShips.name = changeName;
        FleetCradCvItem flyItem = newWarShips.GetComponent<FleetCradCvItem>();
        flyItem.SetCvinfo(warInfo);
        CvCache.Add(warInfo.produceId, newWarShips);      //将对象保存到栈存
    }
    /// <summary>
    /// 生成船只类型对象
    /// </summary>
    private void SetShipPreName(string changeName, int type = 0)
    {
        GameObject newWarShips = NGUITools.AddChild(Grid, _FleetShipPrefab);
        FleetCardShipItem fleetShipItem = newWarShips.GetComponent<FleetCardShipItem>();
        fleetShipItem.TypeId = type;
        // A new row shows its type icon when its type equals any of the group maxima; when
        // BattlesSort is null, only the cruiser and destroyer maxima are compared.
        if (Game.FleetCardMgr.BattlesSort != null)
        {
            if (_battlesSortMax == type)
                fleetShipItem.SetTypeIconShow(true);
            if (_cruiserSortMax == type)
                fleetShipItem.SetTypeIconShow(true);
            if (_destroyerSortMax == type)
                fleetShipItem.SetTypeIconShow(true);
        }
        else if (Game.FleetCardMgr.BattlesSort == null)
        {
            if (_cruiserSortMax == type)
                fleetShipItem.SetTypeIconShow(true);
            if (_destroyerSortMax == type)
                fleetShipItem.SetTypeIconShow(true);
        }

        newWarShips.name = changeName;


        fleetShipItem.SetFlags();
        // Callers reach this only after ContainsKey has failed, which keeps this Add from meeting
        // a key already in the cache.
        FleetCache.Add(type, newWarShips);
    }
    /// <summary>
    /// 生成战机对象
    /// </summary>
    private void SetFlyPreName(string changeName, int rows)
    {
        GameObject newWarShips = NGUITools.AddChild(Grid, _FleetFlyPrefab);
        newWarShips.name = changeName;
        FleetCradFlyItem flyItem = newWarShips.GetComponent<FleetCradFlyItem>();
        // FlyInit receives the same count-down number that AddFlyList passes to reused rows, so
        // new and reused rows are numbered alike.
        flyItem.FlyInit(Flyrow - rows);
        FlyCache.Add(rows, newWarShips);
    }
    /// <summary>
    /// 关闭窗口
    /// </summary>
    public void CloseWindow()
    {
        WorldUIMain.Instance.CloseUIWindow(EnumWorldFormWindow.FleetCard);
    }
    /// <summary>
    /// 找出船队最小等级角色
    /// </summary>
    private void GetMinItem()
    {
        // Each minimum is the first element of its sorted list, or 0 when the list is null or
        // empty.
        if (Game.FleetCardMgr.BattlesSort == null || Game.FleetCardMgr.BattlesSort.Count <= 0)
        {
            _battlesSortMin = 0;
        }
        else
        {
            _battlesSortMin = Game.FleetCardMgr.BattlesSort[0];
        }

        if (Game.FleetCardMgr.CruiserSort == null || Game.FleetCardMgr.CruiserSort.Count <= 0)
        {
            _cruiserSortMin = 0;
        }
        else
        {
            _cruiserSortMin = Game.FleetCardMgr.CruiserSort[0];
        }

        if (Game.FleetCardMgr.DestroyerSort == null || Game.FleetCardMgr.DestroyerSort.Count <= 0)
        {
            _destroyerSortMin = 0;
        }
        else
        {
            _destroyerSortMin = Game.FleetCardMgr.DestroyerSort[0];
        }
    }
}
