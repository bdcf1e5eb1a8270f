/*
 * Builds and maintains a shipyard panel: a grid of ship rows, a building-upgrade requirement list,
 * and an information panel with troop totals, upkeep, training speed per level, boost values and
 * defense-bonus steps. Awake loads the prefabs and creates the info widget, so Init(building info)
 * has to run after Awake to fill the title, rows and info sections. OnEnable subscribes handlers
 * to the Game singleton's events, and OnDisable removes the same handlers. Troop events make every
 * existing row re-read barrack data through InitWarShip2. City-data events replace the stored
 * building info with the entry of the same id.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class DockyardUI : ComponentBase
{
    /// <summary>
    /// Ship rows are added under this object, and InitWarShip relies on it having a UIGrid
    /// component so it can call Reposition.
    /// </summary>
    public GameObject WarShipListParents;

    public GameObject UpdatePanel;
    public GameObject InfoPanel;
    /// <summary>
    /// Loaded in Awake; InitWarShip instantiates one copy of it for each qualifying ship row.
    /// </summary>
    private GameObject ListPrefab;

    public UILabel ToggleLabel_1;
    public UILabel ToggleLabel_2;
    public UILabel ToggleLabel_3;

    public UILabel XiangkeLabel;

    string totaltroops;
    private UIScrollView scrollview;

    /// <summary>
    /// Filled only by InitWarShip, which appends without clearing. InitWarShip2 walks this list, so
    /// it does nothing until Init has run.
    /// </summary>
    private List<GameObject> WarShipList = new List<GameObject>();

    /// <summary>
    /// Null until Init runs. After that, Instance_MainCityDataEvt replaces it with the city's
    /// building entry that has the same id.
    /// </summary>
    private S2CBuildingInfo info;

    private bool _HaveQueueTime = false;

    private void Awake()
    {
        // The info widget is created here and not in Init because InitDockyardInfo writes into
        // infoUI, so Awake must run first.
        ListPrefab = GameAssetCache.LoadPrefab("Prefabs/Shipyard/ShipFactoryList", false, true, true) as GameObject;
        InfoUIPrefab = GameAssetCache.LoadPrefab("Prefabs/InformationUI/InfoUI", false, true, true) as GameObject;
        BuildingUpdatePrefab = GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList", false, true, true) as GameObject;

        infoUI = NGUITools.AddChild(InfoPanel, InfoUIPrefab).GetComponent<InformationUI>();
    }

    void Start()
    {

    }

    void OnEnable()
    {
        // Each subscription here has a matching removal in OnDisable. Without those removals, the
        // singleton would keep calling this component after it is disabled.
        Singleton<Game>.Instance.AllTroopUpdate += InitWarShip2;
        Singleton<Game>.Instance.BarracksTroopUpdate += WarShipUpdate;
        Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Singleton<Game>.Instance.BarrackRealCount += ShowRealCount;
        Singleton<Game>.Instance.MainCityDataEvt += Instance_MainCityDataEvt;
        Singleton<Game>.Instance.QueueTimeFinish += OnQueueTimeFinish;

        //刷新building
        Singleton<Game>.Instance.MainCityDataEvt += BuildUpdate;

        // Refreshes counts on every enable; before Init the row list is empty and this has no
        // effect.
        InitWarShip2();
    }

    void Instance_MainCityDataEvt()
    {
        // Runs only once Init has stored a building. If no city entry has a matching id, the
        // previous info is kept.
        if (info != null)
            foreach (var bInfo in Game.CityMgr.MainCityInfo.building_info)
            {
                if (bInfo.id == info.id)
                {
                    info = bInfo;
                    break;
                }
            }
    }

    void OnDisable()
    {
        // These removals must mirror OnEnable exactly, including both MainCityDataEvt handlers.
        Singleton<Game>.Instance.AllTroopUpdate -= InitWarShip2;
        Singleton<Game>.Instance.BarracksTroopUpdate -= WarShipUpdate;
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Singleton<Game>.Instance.BarrackRealCount -= ShowRealCount;
        Singleton<Game>.Instance.MainCityDataEvt -= Instance_MainCityDataEvt;
        Singleton<Game>.Instance.QueueTimeFinish -= OnQueueTimeFinish;

        Singleton<Game>.Instance.MainCityDataEvt -= BuildUpdate;
    }

    void BuildUpdate()
    {

    }

    private CommonUITitle uiTitle;
    private GameObject titlePrefab;
    /// <summary>
    /// The title prefab and the title instance are created on the first call only and reused
    /// afterwards. The rows, requirements and info sections are then built in that order from the
    /// given building.
    /// </summary>
    public void Init(S2CBuildingInfo info)
    {
        this.info = info;

        if (titlePrefab == null)
        {
            titlePrefab = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle", false, true, true) as GameObject;
        }

        if (uiTitle == null)
        {
            uiTitle = NGUITools.AddChild(this.gameObject, titlePrefab).GetComponent<CommonUITitle>();
        }

        uiTitle.Init(info, null, null);
        // The strategy id is looked up by the key "ShipyardUI".
        uiTitle.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("ShipyardUI"));

        InitWarShip();
        InitUpdateRequirement();
        InitDockyardInfo();
    }

    /// <summary>
    /// The loop runs from 0 up to and including the row count and skips null rows. With 20 rows it
    /// tries indexes 0 to 20. Only ships whose ShipId is 15 or less get a row, and each row object
    /// is named after its table index.
    /// </summary>
    private void InitWarShip()
    {
        // 战列1
        for (int i = 0; i <= ExlDataMgr.Ship.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.Ship.GetRowByIndex(i);
            if (line == null)
            {
                continue;
            }
            int id = (int)line.GetRowField(ExlField_Ship.ShipId);
            if (id <= 15)
            {
                GameObject ListGo = NGUITools.AddChild(WarShipListParents, ListPrefab);
                ListGo.name = i.ToString();
                WarShipList.Add(ListGo);
                ShipFactoryList shipList = ListGo.GetComponent<ShipFactoryList>();
                shipList.InitWarShipList(line);
            }
        }

        // The grid lays out the newly added children only when Reposition is called.
        WarShipListParents.gameObject.GetComponent<UIGrid>().Reposition();
    }

    GameObject InfoUIPrefab;
    InformationUI infoUI;

    GameObject BuildingUpdatePrefab;
    BuildingUpItemList buildingUpdateMgr;

    // 更新需求
    private void InitUpdateRequirement()
    {
        // Created on the first call only; later calls re-initialise the same list for the upgrade
        // state.
        if (buildingUpdateMgr == null)
        {
            buildingUpdateMgr = NGUITools.AddChild(UpdatePanel, BuildingUpdatePrefab).GetComponent<BuildingUpItemList>();
        }

        buildingUpdateMgr.Init(info, BuildingCreateOrUpgradeState.EUpgrade);
    }

    /// <summary>
    /// Appends sections to infoUI in this order: totals, per-troop upkeep, a training-speed table
    /// by level, boost values, and defense-bonus steps.
    /// </summary>
    private void InitDockyardInfo()
    {
        infoUI.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(1321));
        int Upkeep = 0;
        int ToatalUPKeep = 0;
        int ToatalTroopsNum = 0;
        for (int i = 0; i <= ExlDataMgr.Troop.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.Troop.GetRowByIndex(i);
            if (line == null)
            {
                continue;
            }
            // For each troop row, every barrack entry with that id and a positive count adds its
            // count to the total. It also adds count × upkeep to the total upkeep. For example,
            // 200 ships with upkeep 3 add 200 and 600.
            Upkeep = (int)line.GetRowField(ExlField_Troop.Upkeep);
            int troopid = (int)line.GetRowField(ExlField_Troop.TroopID);
            foreach (S2CTroopInfo infoT in Game.BarrackMgr.BarrackInfo)
            {
                if (infoT.id == troopid && infoT.count > 0)
                {
                    ToatalTroopsNum += infoT.count;
                    ToatalUPKeep = ToatalUPKeep + (infoT.count * Upkeep);
                }
            }
        }

        infoUI.SetInfoValueLabelOneLeft(ExlDataMgr.GetText(1322) + GameCoinUtil.ToQianFenHaoString(ToatalTroopsNum));
        infoUI.SetInfoValueLabelOneLeft(ExlDataMgr.GetText(1323) + GameCoinUtil.ToQianFenHaoString(ToatalUPKeep));

        infoUI.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(1324));

        infoUI.SetInfoValueLableTwoBgTwoLevel(ExlDataMgr.GetText(1325), ExlDataMgr.GetText(1326));
        // This second pass walks the same rows and matches and prints one line per owned troop
        // type: the name with its count, and count × upkeep.
        for (int i = 0; i <= ExlDataMgr.Troop.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.Troop.GetRowByIndex(i);
            if (line == null)
            {
                continue;
            }
            Upkeep = (int)line.GetRowField(ExlField_Troop.Upkeep);
            string troopName = line.GetRowField(ExlField_Troop.TroopName).ToString();
            int troopid = (int)line.GetRowField(ExlField_Troop.TroopID);
            foreach (S2CTroopInfo infoT in Game.BarrackMgr.BarrackInfo)
            {
                if (infoT.id == troopid && infoT.count > 0)
                {
                    infoUI.SetInfoValueLableTwoBgTwoLevel(troopName + ":(" + GameCoinUtil.ToQianFenHaoString(infoT.count) + ")", GameCoinUtil.ToQianFenHaoString(infoT.count * Upkeep));
                }
            }
        }

        //level details:
        infoUI.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(1327));
        infoUI.SetInfoValueLabelTwoCenter(ExlDataMgr.GetText(1328), ExlDataMgr.GetText(1329));
        // This loop stops before the row count and has no null check. The row whose ID equals the
        // building's level is passed the extra true flag.
        for (int i = 0; i < ExlDataMgr.BarracksUP.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.BarracksUP.GetRowByIndex(i);
            int level = (int)line.GetRowField(ExlField_BarracksUP.ID);
            // The training speed is read through its string form and parsed as a long.
            long speed = long.Parse(line.GetRowField(ExlField_BarracksUP.TrainingSpeed).ToString());
            if (level == info.level)
            {
                infoUI.SetInfoValueLabelTwoCenter(level.ToString(), GameCoinUtil.ToQianFenHaoString(speed), true);
            }
            else
            {
                infoUI.SetInfoValueLabelTwoCenter(level.ToString(), GameCoinUtil.ToQianFenHaoString(speed));
            }
        }

        //auxiliary facility bonus

        infoUI.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(1330));
        long speedinc = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostType.SHIP_BUILD_TIME);
        long speedinc2 = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostType.POPULARITY_INC);

        // The boost value is divided by 100 and rounded to one decimal. For example, 1500 is shown
        // as 15%.
        infoUI.SetInfoValueLabelOneLeft(ExlDataMgr.GetText(1331) + System.Math.Round(speedinc2 / 100d, 1) + "%");
        // The same boost is shown as value × 100 / (10000 + value). For example, 1500 gives 150000
        // / 11500 = 13.04, shown as 13%.
        infoUI.SetInfoValueLabelOneLeft(ExlDataMgr.GetText(1332) + System.Math.Round(speedinc2 * 100d / (10000 + speedinc2), 1) + "%");
        infoUI.SetInfoValueLabelOneLeft(ExlDataMgr.GetText(1333) + GameCoinUtil.ToQianFenHaoString(speedinc));

        // defence bonus
        infoUI.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(1334));
        infoUI.SetInfoValueLabelTwoCenter(ExlDataMgr.GetText(1328), ExlDataMgr.GetText(1342));
        // Each row is compared with the next one, and a line is emitted only when the defense
        // bonus changes. The line shows the next row's ID and the bonus divided by 100 using
        // integer division. For example, bonuses 500, 500, 850 emit one line, "+8%", at the third
        // row's ID. On the last row the next row is null, so it is skipped.
        for (int i = 0; i < ExlDataMgr.BarracksUP.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.BarracksUP.GetRowByIndex(i);
            ExlRow last = ExlDataMgr.BarracksUP.GetRowByIndex(i + 1);
            if (line == null || last == null)
            {
                continue;
            }
            int level = (int)line.GetRowField(ExlField_BarracksUP.TroopDefense_Bonus);
            long speed = (int)last.GetRowField(ExlField_BarracksUP.TroopDefense_Bonus);
            if (level != speed)
            {
                int new_level = (int)last.GetRowField(ExlField_BarracksUP.ID);
                infoUI.SetInfoValueLabelTwoCenter(new_level.ToString(), "+" + speed / 100 + "%");
            }
        }
    }

    private void QueueTimeUpdate(PBQueueTimeInfo qInfo)
    {
    }

    /// <summary>
    /// 创建队列时间对象
    /// </summary>
    private void CreatQueueTime()
    {
        // For each queue entry of the battleship type, this repositions the scroll view and sets
        // the flag. It dereferences scrollview without a null check.
        foreach (PBQueueTimeInfo info in Game.QueTimeMgr.QueueTimeList)
        {
            if (info.type == (int)QueueTimeType.QUEUE_BBSHIP)
            {
                // 刷新位置
                scrollview.RepositionLate();
                _HaveQueueTime = true;
            }
        }
    }

    /// <summary>
    /// 倒计时完成回调
    /// </summary>
    /// <param name="type"></param>
    private void OnQueueTimeFinish(QueueTimeType type)
    {
        // Only the battleship queue clears the flag. The reposition is skipped when there is no
        // scroll view.
        if (type == QueueTimeType.QUEUE_BBSHIP)
        {
            _HaveQueueTime = false;
            if (scrollview != null)
                scrollview.RepositionLate();
        }
    }

    // 战舰建造
    private void WarShipUpdate(S2CTroopInfo bInfo)
    {
        // The troop argument is ignored; every row is refreshed.
        InitWarShip2();
    }

    /// <summary>
    /// 显示barrack真实数
    /// </summary>
    /// <param name="info"></param>
    private void ShowRealCount(PBInt info)
    {
        // A nonzero value is formatted into text 1345, and zero shows text -11006 instead. The
        // dialog appears only when CenterCityUI exists.
        MessageCase arg = new MessageCase();
        string text = string.Empty;
        if (info.value != 0)
        {
            text = string.Format(ExlDataMgr.GetText(1345), GameCoinUtil.ToQianFenHaoString(info.value));
        }
        else
        {
            text = ExlDataMgr.GetText(-11006);
        }
        GameObject parent = WorldUIMain.Instance.CenterCityUI;
        if (parent != null)
        {
            arg.ShowSingleBtn(text, parent);
        }
    }

    private void InitWarShip2()
    {
        // Each row re-reads barrack data and updates its own counts and unlock state.
        foreach (GameObject gameObj in WarShipList)
        {
            ShipFactoryList shipList = gameObj.GetComponent<ShipFactoryList>();
            shipList.InitS2CBarrackListInfo();
        }
    }

    #region UI controller function
    /// <summary>
    /// Destroying the panel also triggers OnDisable, which removes the event handlers.
    /// </summary>
    private void CloseBarracks()
    {
        Destroy(gameObject);
    }

    public void Setamount()
    {
    }
    #endregion
}
