/*
 * Drives the ship-factory panel for one warship, where the player builds copies of it or upgrades
 * them to the next rank. It shows the ship's stat bars with weapon bonuses, a count slider, the
 * resources, time and gold that count needs, and the build/upgrade buttons. Init reads the ship's
 * config row and the next-rank row, then initUnlockPanel, SetMakeNum, SliderChangeValue and
 * ClickChangeLabel derive counts and costs into shared fields; isUpdatePanel switches every one of
 * these calculations between build mode and upgrade mode. Handlers hooked on Game.Instance in
 * OnEnable refresh the panel when queue timers, resources, troops, formations or the factory level
 * change. While a build queue of the ship's type runs, the bottom controls are hidden and a queue
 * timer bar is shown.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 工厂 未解锁战船 界面
/// </summary>
public class ShipFactoryWarShipUnLock : MonoBehaviour
{
    /// <summary>
    /// Owning factory window; Init looks it up among the parents when it is not set, and it holds
    /// the queue timer bar that AddQueueTime creates once and reuses.
    /// </summary>
    [HideInInspector]
    public ShipFactoryUI ShipFactoryUIMain;

    /// <summary>
    /// Shown only while the build queue of this ship type is working on this exact ship id;
    /// SetMakingEffectActive decides this from the queue args.
    /// </summary>
    public GameObject MakingEffect;//制造中的流光

    /// <summary>
    /// Optional particle object turned on and replayed together with MakingEffect; null checks
    /// allow it to be left unassigned.
    /// </summary>
    public GameObject MakingEffectPari;

    #region 解锁
    //解锁界面上需要资源数量
    public UILabel NeedOilLabel; 
    public UILabel NeedElectricityLabel;
    public UILabel NeedUnrainumLabel;
    public UIButton UpgradeBtn;//升级按钮
    public UIButton CancelUpgradeBtn;//升级中 取消升级
    public GameObject UpgradePanel;
    /// <summary>
    /// Scratch values reused by SetWeaponValue for each stat bar: the first is the base fill
    /// (current/max), the second the weapon bonus fill, clipped so their sum never passes 1.
    /// </summary>
    float sliderValueTemp1;
    float sliderValueTemp2;
    //解锁界面 升级该战船的 属性历练条
    public UILabel AtkLabel;
    public UISlider AtkSlider;
    public UILabel AtkAddLabel;

    public UILabel DefLabel;
    public UISlider DefSlider;
    public UILabel DefAddLabel;

    public UILabel HealthLabel;
    public UISlider HealthSlider;
    public UILabel HealthAddLabel;

    public UILabel SpeedLabel;
    public UISlider SpeedSlider;
    public UILabel SpeedAddLabel;

    public UILabel LoadLabel;
    public UISlider LoadSlider;
    public UILabel LoadAddLabel;

    /// <summary>
    /// Build controls at the bottom of the panel; hidden together with lockBottomParent while this
    /// ship type's queue is busy and shown again when it finishes.
    /// </summary>
    public GameObject UnlockBottomParent;//解锁界面底部
    public GameObject lockBottomParent;
    //解锁界面 制造相关
    public UILabel BottomNeedTimeLabel;//底部显示 总时间

    /// <summary>
    /// Its value is always a ratio count/maximum: makeShipsNum/AllShipsNum in build mode,
    /// currUpgradeNum/erveryTotalUpgradeNum in upgrade mode.
    /// </summary>
    public UISlider MakeShipSlider;//解锁界面 制造船只拖动的slider

    public GameObject SliderThumb;
    public UILabel NumInputLabel;//slider的数量标签
    public UILabel MakeNeedTimeLabel;//顶部需要时间
    public UILabel MakeNeedTimeBottomLab;//同步显示的底部的时间
    public UIButton MakeBtn;//底部制造按钮
    public UILabel MakeBtnLabel;
    /// <summary>
    /// Instant build/upgrade; SetMakeButtonVis keeps it enabled in every branch, and
    /// OnClickMakeNowBtn checks gold before sending.
    /// </summary>
    public UIButton MakeNowBtn;//立即制造
    public UISprite MakeNowKuang;
    public UILabel MakeNowBtnLabel;//立即升级上面的label
    public UILabel MakeNowNeedGoldLabel;//立即制造需要的水晶

    #endregion

    #region 升级界面
    /// <summary>
    /// Upgrade view shows the current ship's head texture and name beside the next-rank ship's;
    /// filled by SetUpgradePanel.
    /// </summary>
    public UITexture UpgradeCurHead;
    public UILabel UpgradeCurNameLab;
    public UITexture UpgradeNextHead;
    public UILabel UpgradeNextNameLab;
    /// <summary>
    /// Shows canTotalUpgradeNum, the ships in barracks plus those at home, as set by
    /// CanUpgradeUpdate.
    /// </summary>
    public UILabel CanUpgradeNumLab;//还可以升级的数量
    #endregion

    /// <summary>
    /// Parent under which AddQueueTime instantiates the queue timer bar prefab.
    /// </summary>
    public GameObject QueueTimeParent;
    //当前战船信息
    int curWarShipId;//战船id
    int UnlockId;//该战船未解锁 又没有开发过的战船id
    int RealTimeNum;

    /// <summary>
    /// Config row of the shown ship; set by Init and read by initUnlockPanel and SetUpgradePanel,
    /// so those must not run before Init.
    /// </summary>
    ExlRow _line;
    /// <summary>
    /// Config row of the next rank; assigned in Init only when a next id other than -1 or 0 exists,
    /// and required by SetUpgradePanel.
    /// </summary>
    ExlRow nextline;

    net_pb.PBQueueTimeInfo ResearchQueueTimeinfo = null;

    /// <summary>
    /// Copied from the troop info count passed to Init.
    /// </summary>
    int allUpdateShipNum;//已开发的船 总共还可以进行的升级数量


    #region 战船建造所需
    /// <summary>
    /// Chosen build count; bounded to 1..AllShipsNum by the +/- buttons and floored at 1 by
    /// SliderChangeValue.
    /// </summary>
    long makeShipsNum;//要建造的战船数量
    int NeedOil;//建造所需油矿
    int NeedElectricity;//建造所需电力矿
    int NeedUranium;//建造所需铀矿
    /// <summary>
    /// Per-ship build seconds after the training boost, computed in initUnlockPanel.
    /// </summary>
    float NeedTrainingSpeed;//建造所需时间
    long makeAllTime;//要建造的战船数量的总时间
    /// <summary>
    /// Upper bound of one build batch, taken from troopMax in SetMakeNum; also the slider scale in
    /// build mode and the source of erveryTotalUpgradeNum.
    /// </summary>
    long AllShipsNum;//最大能建造的战船数量

    /// <summary>
    /// Gold covering the build resource shortfall; initUnlockPanel adds to it and SpendGold
    /// overwrites it in build mode.
    /// </summary>
    int needGoldNum;
    int upgredeNeedGoldNum;
    #endregion

    #region 战船升级所需
    /// <summary>
    /// Per-ship upgrade costs, each the next rank's value minus the current one; e.g. next oil 300
    /// and current oil 200 give 100 per ship.
    /// </summary>
    long UpdateNeedOil;//升级 升级后所需油矿
    long UpdateNeedElectricity;//升级 升级后所需电力矿
    long UpdateNeedUranium;//升级 升级后所需铀矿
    /// <summary>
    /// Extra per-ship seconds of the next rank over the current one, scaled by the same boost as
    /// NeedTrainingSpeed.
    /// </summary>
    float UpdateNeedTrainingSpeed;//升级时间
    #endregion





    #region 升级属性
    /// <summary>
    /// For each stat: base value and bar maximum from the config row, and the float bonus summed
    /// from held weapons by SetAddAtrributeValue.
    /// </summary>
    int curShipAtk;
    int maxShipAtk;
    float addShipAtk;

    int curShipDef;
    int maxShipDef;
    float addShipDef;

    int curShipHealth;
    int maxShipHealth;
    float addShipHealth;

    int curShipSpeed;
    int maxShipSpeed;
    float addShipSpeed;

    int curShipLoad;
    int maxShipLoad;
    float addShipLoad;
    #endregion

    /// <summary>
    /// Passed into Init; CheckUpgrade(bool) needs it true to show the upgrade button, and
    /// OnClickUpgradeBtn ignores clicks while it is false unless forced.
    /// </summary>
    bool isNextUnlock;

    /// <summary>
    /// False means build mode, true means upgrade mode; cost, count, time, gold and label logic all
    /// branch on it.
    /// </summary>
    bool isUpdatePanel = false;

    /// <summary>
    /// 1, 2 and 3 select the QUEUE_BBSHIP, QUEUE_CCSHIP and QUEUE_DDSHIP queues and the matching
    /// factory building; other values match no branch in most methods.
    /// </summary>
    int shiptype;
    int shipRank;
    List<long> resourceList;//资源数量列表
    long inputtemp;
    /// <summary>
    /// True when the stock covers the current cost; written by ListPaiXu and SliderChangeValue and
    /// read by SetMakeButtonVis.
    /// </summary>
    bool isResTrue = false;
    private bool LevelsOK = true;
    private bool ResOk = true;
    private bool TimeOk = true;
    //工厂等级改变的时候 判断界面是否是改装界面 如果是改装界面的话 就把界面自动拉到制造界面
    public int buildLevelNum = -1;
    bool isGaiZhuang;//是否是改装的标记

    /// <summary>
    /// Upgrade counts: currUpgradeNum is the chosen count, erveryTotalUpgradeNum the slider scale
    /// (equal to AllShipsNum), erveryCanMaxUpgradeNum the cap from ships owned and resources,
    /// canTotalUpgradeNum the ships available.
    /// </summary>
    long currUpgradeNum;//当前升级的数量
    long erveryTotalUpgradeNum;//该种族的总数量
    long erveryCanMaxUpgradeNum;//各种种族可以拥有的最大数量
    long canTotalUpgradeNum;//可以升级 数量   主要因为需要转移船 或者 成组的时候 船不好算

    /// <summary>
    /// Base build seconds per ship read from the config row before the boost is applied.
    /// </summary>
    int NeedTime;
    /// <summary>
    /// Gold price of the instant action, recomputed by SpendGold and checked against the player's
    /// gold on click.
    /// </summary>
    int GoldCost;
    /// <summary>
    /// SliderChangeValue does nothing while sliderChangebol is false; ClickChangeLabel and
    /// SliderFinish set it back to true.
    /// </summary>
    bool inputbol = true;
    bool sliderChangebol = true;

    /// <summary>
    /// Static handle to the instance that last ran Awake; there is no check for a second instance.
    /// </summary>
    static ShipFactoryWarShipUnLock _Intance;
    public static ShipFactoryWarShipUnLock Intance
    {
        get
        {
            return _Intance;
        }
    }

    void Awake()
    {
        _Intance = this;
    }

    void Start()
    {

    }

    /// <summary>
    /// Every handler added here is removed in OnDisable, so a hidden panel never reacts to game
    /// events and is not kept alive by them.
    /// </summary>
    void OnEnable()
    {
        MakeShipSlider.onDragFinished += SliderFinish;
        Game.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Game.Instance.QueueTimeFinish += OnQueueTimeFinish;
        Game.Instance.OneFormation += CanUpgradeUpdate;
        Game.Instance.BarracksTroopUpdate += UpdateUpgrade;
        Game.Instance.OnResourceUpdate += OnResUpdate;

        Game.Instance.MainCityDataEvt += UpdateLevelValue;

        Game.Instance.ShowEffect += SetMakingEffect;

    }

    void OnDisable()
    {
        MakeShipSlider.onDragFinished -= SliderFinish;
        Game.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Game.Instance.QueueTimeFinish -= OnQueueTimeFinish;
        Game.Instance.OneFormation -= CanUpgradeUpdate;
        Game.Instance.BarracksTroopUpdate -= UpdateUpgrade;
        Game.Instance.OnResourceUpdate -= OnResUpdate;

        Game.Instance.MainCityDataEvt -= UpdateLevelValue;

        Game.Instance.ShowEffect -= SetMakingEffect;
    }

    /// <summary>
    /// The resource type is ignored; any resource change reruns SliderChangeValue so counts,
    /// colours and gold follow the new stock.
    /// </summary>
    private void OnResUpdate(int type)
    {
        SliderChangeValue();
    }

    /// <summary>
    /// Closes the loading mask opened by a build/upgrade click, then refreshes the upgrade button,
    /// which CheckUpgrade hides while this type's queue exists.
    /// </summary>
    void QueueTimeUpdate(net_pb.PBQueueTimeInfo qInfo)
    {
        LittleLoading.Close(); 
        
        SetUpgradeBtnVis();
        // Only a queue of this panel's ship type is handled. The effect turns on when the first
        // arg is "2" and the second equals this ship's id, and off for another ship; the bottom
        // controls are then swapped for the timer bar.
        if (shiptype == 1 && qInfo.type == (int)QueueTimeType.QUEUE_BBSHIP)
        {
            if(null != qInfo.args.values[0] && qInfo.args.values[0] == "2")
            {
                if(null!= qInfo.args.values[1] && qInfo.args.values[1] == curWarShipId.ToString())
                {
                    SetMakingEffect(true);
                }
                else
                {
                    SetMakingEffect(false);
                }
            }
            UnlockBottomParent.SetActive(false);
            lockBottomParent.SetActive(false);
            AddQueueTime();
        }
        else if (shiptype == 2 && qInfo.type == (int)QueueTimeType.QUEUE_CCSHIP)
        {
            if (null != qInfo.args.values[0] && qInfo.args.values[0] == "2")
            {
                if (null != qInfo.args.values[1] && qInfo.args.values[1] == curWarShipId.ToString())
                {
                    SetMakingEffect(true);
                }
                else
                {
                    SetMakingEffect(false);
                }
            }
            UnlockBottomParent.SetActive(false);
            lockBottomParent.SetActive(false);
            AddQueueTime();
        }
        else if (shiptype == 3 && qInfo.type == (int)QueueTimeType.QUEUE_DDSHIP)
        {
            if (null != qInfo.args.values[0] && qInfo.args.values[0] == "2")
            {
                if (null != qInfo.args.values[1] && qInfo.args.values[1] == curWarShipId.ToString())
                {
                    SetMakingEffect(true);
                }
                else
                {
                    SetMakingEffect(false);
                }
            }
            UnlockBottomParent.SetActive(false);
            lockBottomParent.SetActive(false);
            AddQueueTime();
        }
    }

    /// <summary>
    /// Reacts to city data events; e.g. with buildLevelNum 5 and a live factory level of 6, the
    /// cache becomes 6 and SetMakeNum recomputes the maximum batch, while equal levels do nothing.
    /// </summary>
    void UpdateLevelValue()
    {
        switch (shiptype)
        {
            case 1:
                int Bsflv = Game.CityMgr.BuildLevel(BuildingType.BattleshipFactory);
                if (buildLevelNum != Bsflv)
                {
                    buildLevelNum = Bsflv;
                    SetMakeNum();
                }
                break;
            case 2:
                int Csflv = Game.CityMgr.BuildLevel(BuildingType.CruiserShipFactory);
                if (buildLevelNum != Csflv)
                {
                    buildLevelNum = Csflv;
                    SetMakeNum();
                }
                break;
            case 3:
                int Dsflv = Game.CityMgr.BuildLevel(BuildingType.DestoryShipFactory);
                if (buildLevelNum != Dsflv)
                {
                    buildLevelNum = Dsflv;
                    SetMakeNum();
                }
                break;
        }
    }

    /// <summary>
    /// Returns before Init has run, because initUnlockPanel reads _line. For a finished queue of
    /// this type it restores the build controls, rebinds the timer bar and recomputes the whole
    /// build panel.
    /// </summary>
    void OnQueueTimeFinish(QueueTimeType type)
    {
        if (_line == null)
        {
            return;
        }
        SetUpgradeBtnVis();
        SetMakingEffect(false);
        if (shiptype == 1 && type == QueueTimeType.QUEUE_BBSHIP)
        {
            UnlockBottomParent.SetActive(true);
            lockBottomParent.SetActive(false);
            AddQueueTime();
            initUnlockPanel();
        }
        else if (shiptype == 2 && type == QueueTimeType.QUEUE_CCSHIP)
        {
            UnlockBottomParent.SetActive(true);
            lockBottomParent.SetActive(false);
            AddQueueTime();
            initUnlockPanel();
        }
        else if (shiptype == 3 && type == QueueTimeType.QUEUE_DDSHIP)
        {
            UnlockBottomParent.SetActive(true);
            lockBottomParent.SetActive(false);
            AddQueueTime();
            initUnlockPanel();
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Creates the timer bar prefab only the first time and keeps it on ShipFactoryUIMain, so later
    /// calls just rebind it to this type's queue.
    /// </summary>
    void AddQueueTime()
    {
        if (ShipFactoryUIMain.QueueTimeBottom == null)
        {
            GameObject QueueTimePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeBottomUI");
            GameObject queueTimeHasChild = NGUITools.AddChild(QueueTimeParent, QueueTimePrefab);
            ShipFactoryUIMain.QueueTimeBottom = queueTimeHasChild.GetComponent<QueueTimeBuildList>();
        }
        if (shiptype == 1)
        {
            ShipFactoryUIMain.QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_BBSHIP, 0);
        }
        else if (shiptype == 2)
        {
            ShipFactoryUIMain.QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_CCSHIP, 0);
        }
        else if (shiptype == 3)
        {
            ShipFactoryUIMain.QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_DDSHIP, 0);
        }
    }
    public ExlRow CurrShipLine
    {
        get { return _line; }
    }
    bool _SsFleetActive;
    /// <summary>
    /// Non-positive ids are ignored. The fleet flag is kept for OnClickCancelUpgrade, and the row
    /// for the id is looked up before delegating to the main Init.
    /// </summary>
    public void Init(int shipId, net_pb.S2CTroopInfo shipInfo, bool nextIsUnLock, bool isFleetActive = false)
    {
        if (shipId <= 0)
        {
            return;
        }
        _SsFleetActive = isFleetActive;
        ExlRow line = ExlDataMgr.Ship.GetRowById(shipId);
        Init(shipId, line, shipInfo, nextIsUnLock);
    }
    /// <summary>
    /// 此界面有两种情况 1. 解锁界面 可以通过升级或者开发地图解锁该战船 2.升级状态 ， 改装暂不行
    /// 这个界面的战船未解锁未开发 下一级战船状态   
    /// </summary> 
    /// <param name="shipId">当前战船id</param>
    /// <param name="line">当前战船的配置行</param>
    /// <param name="shipInfo">该战船的信息</param>
    public void Init(int shipId, ExlRow line, net_pb.S2CTroopInfo shipInfo, bool nextIsUnLock)
    {
        // Order matters here: shiptype must be known before the queue check and AddQueueTime, and
        // _line, nextline and the stats must be set before initUnlockPanel.
        if (ShipFactoryUIMain == null)
        {
            ShipFactoryUIMain = NGUITools.FindInParents<ShipFactoryUI>(gameObject);
        }
        shiptype = (int)line.GetRowField(ExlField_Ship.ShipType);
        shipRank = (int)line.GetRowField(ExlField_Ship.ShipRank);
        // Shown first and then hidden again if any queue entry of this ship type exists, so a busy
        // factory starts with the timer bar instead of the build controls.
        UnlockBottomParent.SetActive(true);
        foreach (var item in Game.QueTimeMgr.QueueTimeList)
        {
            if (shiptype == 1 && item.type == (int)QueueTimeType.QUEUE_BBSHIP)
            {
                UnlockBottomParent.SetActive(false);
                lockBottomParent.SetActive(false);
            }
            else if (shiptype == 2 && item.type == (int)QueueTimeType.QUEUE_CCSHIP)
            {
                UnlockBottomParent.SetActive(false);
                lockBottomParent.SetActive(false);
            }
            else if (shiptype == 3 && item.type == (int)QueueTimeType.QUEUE_DDSHIP)
            {
                UnlockBottomParent.SetActive(false);
                lockBottomParent.SetActive(false);
            }
        }
        AddQueueTime();
        curWarShipId = shipId;
        _line = line;
        isNextUnlock = nextIsUnLock;
        allUpdateShipNum = shipInfo.count;
        #region 赋值 该战船当前各种属性属性
        // Each stat is read as text and parsed as int, giving the bar's current value and its
        // maximum; the label shows the value through GameCoinUtil.
        curShipAtk = int.Parse(line.GetRowField(ExlField_Ship.Attack).ToString());
        maxShipAtk = int.Parse(line.GetRowField(ExlField_Ship.Attack_Max).ToString());
        AtkLabel.text = GameCoinUtil.ToQianFenHaoString(curShipAtk);

        curShipDef = int.Parse(line.GetRowField(ExlField_Ship.Defense).ToString());
        maxShipDef = int.Parse(line.GetRowField(ExlField_Ship.Defense_Max).ToString());
        DefLabel.text = GameCoinUtil.ToQianFenHaoString(curShipDef);

        curShipHealth = int.Parse(line.GetRowField(ExlField_Ship.Health).ToString());
        maxShipHealth = int.Parse(line.GetRowField(ExlField_Ship.Health_Max).ToString());
        HealthLabel.text = GameCoinUtil.ToQianFenHaoString(curShipHealth);

        curShipSpeed = int.Parse(line.GetRowField(ExlField_Ship.Speed).ToString());
        maxShipSpeed = int.Parse(line.GetRowField(ExlField_Ship.Speed_Max).ToString());
        // Speed and load labels get a translated unit appended after a space.
        SpeedLabel.text = GameCoinUtil.ToQianFenHaoString(curShipSpeed) + " " + ExlDataMgr.GetText(4901);

        curShipLoad = int.Parse(line.GetRowField(ExlField_Ship.Load).ToString());
        maxShipLoad = int.Parse(line.GetRowField(ExlField_Ship.Load_Max).ToString());
        LoadLabel.text = GameCoinUtil.ToQianFenHaoString(curShipLoad) + " " + ExlDataMgr.GetText(4900);

        #endregion
        // Must run after the stat labels are written, because it appends the "+bonus" part to
        // their text.
        SetWeaponValue(line);//解锁界面  升级后增加的属性
        isUpdatePanel = false;
        // Each Init starts in build mode with the cancel-upgrade button hidden, whatever mode the
        // panel was in before.
        MakeBtnLabel.text = ExlDataMgr.GetText(4834);//制造
        CancelUpgradeBtn.gameObject.SetActive(false);
        // -1 and 0 mean no next rank, and then nextline is not reassigned.
        int nextShipId = ExlField_Ship.GetShipNextLvId(shipRank, shiptype);
        if (nextShipId != -1 && nextShipId != 0)
        {
            nextline = ExlDataMgr.Ship.GetRowById(nextShipId);
        }
        initUnlockPanel();//解锁界面 制造界面

        SetUpgradeBtnVis();
        // Caches the factory level so the first UpdateLevelValue after Init only recomputes on a
        // real change.
        switch (shiptype)
        {
            case 1:
                buildLevelNum = Game.CityMgr.BuildLevel(BuildingType.BattleshipFactory);
                break;
            case 2:
                buildLevelNum = Game.CityMgr.BuildLevel(BuildingType.CruiserShipFactory);
                break;
            case 3:
                buildLevelNum = Game.CityMgr.BuildLevel(BuildingType.DestoryShipFactory);
                break;
            default:
                break;
        }
        // Hidden first, then shown again right away only if the queue is currently building this
        // ship.
        MakingEffect.SetActive(false);
        SetMakingEffectActive();

    }

    /// <summary>
    /// 设置升级按钮状态
    /// </summary>
    void SetUpgradeBtnVis()
    {
        // The upgrade button is visible only when both the static upgrade rules and the next-rank
        // unlock flag pass.
        if (this.CheckUpgrade(isNextUnlock))
        {
            UpgradeBtn.gameObject.SetActive(true);
        }
        else
        {
            UpgradeBtn.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 解锁界面  升级后  增加战船属性
    /// </summary>
    public void SetWeaponValue(ExlRow line)
    {
        if (line == null)
        {
            return;
        }
        // Weapon ids come as a comma-separated list; only lists of one, two or three entries are
        // parsed into the three slots.
        string[] weaponNum = line.GetRowField(ExlField_Ship.ShipWeaponID).ToString().Split(',');
        int num = weaponNum.Length;
        // Bonuses are reset on every call, so repeated Init calls don't pile up weapon bonuses.
        addShipAtk = 0;
        addShipDef = 0;
        addShipHealth = 0;
        addShipLoad = 0;
        addShipSpeed = 0;

        int weapon1 = 0;
        int weapon2 = 0;
        int weapon3 = 0;

        if (num == 1)
        {
            weapon1 = int.Parse(weaponNum[0]);
        }
        if (num == 2)
        {
            weapon1 = int.Parse(weaponNum[0]);
            weapon2 = int.Parse(weaponNum[1]);
        }
        if (num == 3)
        {
            weapon1 = int.Parse(weaponNum[0]);
            weapon2 = int.Parse(weaponNum[1]);
            weapon3 = int.Parse(weaponNum[2]);
        }

        // A weapon the player does not hold is dropped to 0, which SetAddAttribute skips, so only
        // held weapons add to the stats.
        if (!Game.WarshipAcademyMgr.ContainsWeaponById(weapon1))
        {
            weapon1 = 0;
        }
        if (!Game.WarshipAcademyMgr.ContainsWeaponById(weapon2))
        {
            weapon2 = 0;
        }
        if (!Game.WarshipAcademyMgr.ContainsWeaponById(weapon3))
        {
            weapon3 = 0;
        }

        SetAddAttribute(weapon1);
        SetAddAttribute(weapon2);
        SetAddAttribute(weapon3);


        AtkAddLabel.text = "";
        if (addShipAtk >= 1)
        {
            // Splitting on '+' removes any earlier bonus suffix before the NGUI colour tag and
            // "+bonus" are appended, so the suffix never doubles; bonuses under 1 add nothing to
            // the text.
            AtkLabel.text = AtkLabel.text.Split('+')[0] + "[7eff60]+" + addShipAtk;
        }
        // Base fill plus bonus fill; e.g. attack 100 of max 400 gives 0.25, a 50 bonus gives
        // 50/400 = 0.125, and a sum over 1 trims the bonus to 1 minus the base.
        sliderValueTemp1 = curShipAtk * 1.0f / (maxShipAtk * 1.0f);
        sliderValueTemp2 = addShipAtk / (int)line.GetRowField(ExlField_Ship.Attack_Max);
        if (sliderValueTemp1 + sliderValueTemp2 > 1.0f)
        {
            sliderValueTemp2 = 1.0f - sliderValueTemp1;
        }
        AtkSlider.GetComponent<SliderValueAndAddValue>().Init(sliderValueTemp1,sliderValueTemp2, AtkLabel);


        DefAddLabel.text = "";
        if (addShipDef >= 1)
        {
            DefLabel.text = DefLabel.text.Split('+')[0] + "[7eff60]+" + addShipDef;
        }
        sliderValueTemp1 = curShipDef * 1.0f / (maxShipDef * 1.0f); 
        sliderValueTemp2 = addShipDef / (int)line.GetRowField(ExlField_Ship.Defense_Max);
        if (sliderValueTemp1 + sliderValueTemp2 > 1.0f)
        {
            sliderValueTemp2 = 1.0f - sliderValueTemp1;
        }
        DefSlider.GetComponent<SliderValueAndAddValue>().Init(sliderValueTemp1, sliderValueTemp2, DefLabel);


        HealthAddLabel.text = "";
        if (addShipHealth >= 1)
        {
            HealthLabel.text = HealthLabel.text.Split('+')[0] + "[7eff60]+" + addShipHealth;
        }
        sliderValueTemp1 = curShipHealth * 1.0f / (maxShipHealth * 1.0f); 
        sliderValueTemp2 = addShipHealth / (int)line.GetRowField(ExlField_Ship.Health_Max);
        if (sliderValueTemp1 + sliderValueTemp2 > 1.0f)
        {
            sliderValueTemp2 = 1.0f - sliderValueTemp1;
        }
        HealthSlider.GetComponent<SliderValueAndAddValue>().Init(sliderValueTemp1, sliderValueTemp2, HealthLabel);

        SpeedAddLabel.text = "";
        if (addShipSpeed >= 1)
        {
            SpeedLabel.text = SpeedLabel.text.Split('+')[0] + "[7eff60]+" + addShipSpeed;
        }
        sliderValueTemp1 = curShipSpeed * 1.0f / (maxShipSpeed * 1.0f); 
        sliderValueTemp2= addShipSpeed / (int)line.GetRowField(ExlField_Ship.Speed_Max);
        if (sliderValueTemp1 + sliderValueTemp2 > 1.0f)
        {
            sliderValueTemp2 = 1.0f - sliderValueTemp1;
        }
        SpeedSlider.GetComponent<SliderValueAndAddValue>().Init(sliderValueTemp1, sliderValueTemp2, SpeedLabel);

        LoadAddLabel.text = "";
        if (addShipLoad >= 1)
        {
            LoadLabel.text = LoadLabel.text.Split('+')[0] + "[7eff60]+" + addShipLoad;
        }
        sliderValueTemp1 = curShipLoad * 1.0f / (maxShipLoad * 1.0f); 
        sliderValueTemp2 = addShipLoad / (int)line.GetRowField(ExlField_Ship.Load_Max);
        if (sliderValueTemp1 + sliderValueTemp2 > 1.0f)
        {
            sliderValueTemp2 = 1.0f - sliderValueTemp1;
        }
        LoadSlider.GetComponent<SliderValueAndAddValue>().Init(sliderValueTemp1, sliderValueTemp2, LoadLabel);
    }

    /// <summary>
    /// Hiding happens at once; showing re-checks the queue after 0.3 s through Invoke, so the
    /// effect matches the queue state at that moment.
    /// </summary>
    public void SetMakingEffect(bool isActive)
    {
        if(false == isActive)
        {
            if(null != MakingEffect)
            {
                MakingEffect.SetActive(false);
            }
        }
        else
        {
            Invoke("SetMakingEffectActive", 0.3f);
        }
    }

    /// <summary>
    /// Only the first queue entry of this ship type decides, and the loop returns after it; with no
    /// such entry the effect is left as it is.
    /// </summary>
    public void SetMakingEffectActive()
    {
        foreach (var item in Game.QueTimeMgr.QueueTimeList)
        {
            if (shiptype == 1 && item.type == (int)QueueTimeType.QUEUE_BBSHIP)
            {
                if (null != item.args.values[0] && item.args.values[0] == "2")
                {
                    if(null != item.args.values[1] && item.args.values[1] == curWarShipId.ToString())
                    {
                        MakingEffect.SetActive(true);
                        if(null != MakingEffectPari)
                        {
                            MakingEffectPari.SetActive(true);

                            ParticleSystem pari = MakingEffectPari.GetComponent<ParticleSystem>();
                            if(null != pari)
                            {
                                pari.Play(true);
                            }
                        }
                    }
                    else
                    {
                        MakingEffect.SetActive(false);
                    }
                }
                return;
            }
            else if (shiptype == 2 && item.type == (int)QueueTimeType.QUEUE_CCSHIP)
            {
                if (null != item.args.values[0] && item.args.values[0] == "2")
                {
                    if (null != item.args.values[1] && item.args.values[1] == curWarShipId.ToString())
                    {
                        MakingEffect.SetActive(true);
                        if (null != MakingEffectPari)
                        {
                            MakingEffectPari.SetActive(true);
                            ParticleSystem pari = MakingEffectPari.GetComponent<ParticleSystem>();
                            if (null != pari)
                            {
                                pari.Play(true);
                            }
                        }
                    }
                    else
                    {
                        MakingEffect.SetActive(false);
                    }
                }
                return;
            }
            else if (shiptype == 3 && item.type == (int)QueueTimeType.QUEUE_DDSHIP)
            {
                if (null != item.args.values[0] && item.args.values[0] == "2")
                {
                    if (null != item.args.values[1] && item.args.values[1] == curWarShipId.ToString())
                    {
                        MakingEffect.SetActive(true);
                        if (null != MakingEffectPari)
                        {
                            MakingEffectPari.SetActive(true);
                            ParticleSystem pari = MakingEffectPari.GetComponent<ParticleSystem>();
                            if (null != pari)
                            {
                                pari.Play(true);
                            }
                        }
                    }
                    else
                    {
                        MakingEffect.SetActive(false);
                    }
                }
                return;
            }
            else
            {
                continue;
            }
        }
    }
    /// <summary>
    ///解锁界面  升级后  增加战船属性
    /// </summary>
    /// <param name="weaponId"></param>
    void  SetAddAttribute(int weaponId)
    {
        if (weaponId <= 0)
        {
            return;
        }
        ExlRow line = ExlDataMgr.ShipWeapon.GetRowById(weaponId);

        if (line == null)
        {
            return;
        }

        SetAddAtrributeValue(line.GetRowField(ExlField_ShipWeapon.AttributeId_1).ToString(), float.Parse(line.GetRowField(ExlField_ShipWeapon.AttributeNum_1).ToString()));
        SetAddAtrributeValue(line.GetRowField(ExlField_ShipWeapon.AttributeId_2).ToString(), float.Parse(line.GetRowField(ExlField_ShipWeapon.AttributeNum_2).ToString()));
        SetAddAtrributeValue(line.GetRowField(ExlField_ShipWeapon.AttributeId_3).ToString(), float.Parse(line.GetRowField(ExlField_ShipWeapon.AttributeNum_3).ToString()));
        SetAddAtrributeValue(line.GetRowField(ExlField_ShipWeapon.AttributeId_4).ToString(), float.Parse(line.GetRowField(ExlField_ShipWeapon.AttributeNum_4).ToString()));
        SetAddAtrributeValue(line.GetRowField(ExlField_ShipWeapon.AttributeId_5).ToString(), float.Parse(line.GetRowField(ExlField_ShipWeapon.AttributeNum_5).ToString()));
    }

    /// <summary>
    /// Attribute ids "1" to "5" add to attack, defense, health, speed and load; empty, "-1", "0"
    /// and any other id add nothing.
    /// </summary>
    void SetAddAtrributeValue(string attType, float addValue)
    {
        if (string.IsNullOrEmpty(attType) || attType == "-1" || attType == "0")
        {
            return;
        }
        if (attType == "1")
        {
            addShipAtk += addValue;
        }
        else if (attType == "2")
        {
            addShipDef += addValue;
        }
        else if (attType == "3")
        {
            addShipHealth += addValue;
        }
        else if (attType == "4")
        {
            addShipSpeed += addValue;
        }
        else if (attType == "5")
        {
            addShipLoad += addValue;
        }
    }

    /// <summary>
    /// 判断队列中是否存在
    /// </summary>
    /// <returns></returns>
    public static bool JudgeHaveQueueTimeList(int queueType)
    {
        foreach (var item in Game.QueTimeMgr.QueueTimeList)
        {
            if (item.type == queueType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Combines the static rules for this ship with the next-rank unlock flag given to Init.
    /// </summary>
    bool CheckUpgrade(bool isNextUnlock)
    {
        if (!CheckUpgrade(shiptype, curWarShipId, shipRank))
        {
            return false;
        }
        if (!isNextUnlock)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Rejects bad type or id and unknown ships, applies the rank/queue/count rules, and also needs
    /// the barracks count of the next-rank ship to be non-negative.
    /// </summary>
    public static bool CheckUpgrade(int warShipType, int shipId)
    {
        if (warShipType <= 0 || shipId <= 0)
        {
            return false;
        }
        ExlRow line = ExlDataMgr.Ship.GetRowById(shipId);
        if (line == null)
        {
            return false;
        }
        int shipRank = int.Parse(line.GetRowField(ExlField_Ship.ShipRank).ToString());
        if (!CheckUpgrade(warShipType, shipId, shipRank))
        {
            return false;
        }
        int nextShipId = ExlField_Ship.GetShipNextLvId(shipRank, warShipType);
        if (Game.BarrackMgr.GetShipNumById(nextShipId) < 0)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    ///队列中没有需要升级的战船类型
    ///当前战船建造队列中至少有一艘该类型战船
    ///当前战船未达到最高级
    /// </summary>
    /// <returns></returns>
    public static bool CheckUpgrade(int warShipType, int shipId, int warShipRank)
    {
        if (shipId <= 0)
        {
            return false;
        }
        QueueTimeType queueTimeType = QueueTimeType.QUEUE_BBSHIP;
        if (warShipType == 2)
        {
            queueTimeType = QueueTimeType.QUEUE_CCSHIP;
        }
        else if (warShipType == 3)
        {
            queueTimeType = QueueTimeType.QUEUE_DDSHIP;
        }
        if (JudgeHaveQueueTimeList((int)queueTimeType))
        {
            return false;
        }
        bool landNone = false;//是否开拓50%的地块
        bool isOpenWarShipKeji = false;//是否开启战船科技
        bool isTongZhuan = false;//是否进行过转职

        int currShipNum = Game.BarrackMgr.GetShipNumById(shipId);
        //当前战船数量为0时也不能升级
        if (currShipNum < 0)
        {
            return false;
        }
        currShipNum += Game.DockMgr.GetPrepareAndFormationAtHomeByID(shipId);
        if (currShipNum <= 0)
        {
            return false;
        }
        if (warShipRank >= 5)//到最高阶就无法继续升级
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Reads per-ship costs from _line, then derives upgrade costs from nextline, then recomputes
    /// counts and labels; needs Init to have set both rows.
    /// </summary>
    void initUnlockPanel()
    {
        NeedOil = (int)_line.GetRowField(ExlField_Ship.NeedOil);
        needGoldNum += CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone, NeedOil);
        NeedElectricity = (int)_line.GetRowField(ExlField_Ship.NeedEnergy);
        needGoldNum += CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood, NeedElectricity);
        NeedUranium = (int)_line.GetRowField(ExlField_Ship.NeedUranium);
        needGoldNum += CityBuildNeedChecker.GetNeedResGold(ResourceType.ESilver, NeedUranium);
        NeedTime = (int)_line.GetRowField(ExlField_Ship.MakeShipSpeed);
        //受训练所科技的影响
        NeedTrainingSpeed = (NeedTime * 10000.0f) / (10000 + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(4));

        upgredeNeedGoldNum = 0;
        if(null != nextline)
        {
            UpdateNeedOil = (int)nextline.GetRowField(ExlField_Ship.NeedOil) - NeedOil;
            upgredeNeedGoldNum += CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone, UpdateNeedOil);
            UpdateNeedElectricity = (int)nextline.GetRowField(ExlField_Ship.NeedEnergy) - NeedElectricity;
            upgredeNeedGoldNum += CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood, UpdateNeedElectricity);
            UpdateNeedUranium = (int)nextline.GetRowField(ExlField_Ship.NeedUranium) - NeedUranium;
            // Extra time of the next rank over the current, under the same boost; e.g. 900 - 600 =
            // 300 s at boost 2500 gives 240 s.
            UpdateNeedTrainingSpeed = (((int)nextline.GetRowField(ExlField_Ship.MakeShipSpeed) - NeedTime) * 10000.0f) / (10000 + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(4));
        }
        upgredeNeedGoldNum += CityBuildNeedChecker.GetNeedResGold(ResourceType.ESilver, UpdateNeedUranium);

        // ListPaiXu sets the batch maximum and isResTrue, SliderChangeValue turns the slider into
        // a count, ClickChangeLabel redraws count, time and gold from it.
        ListPaiXu();
        SliderChangeValue();
        ClickChangeLabel();


        if (false == isUpdatePanel)
        {
            // Labels show stock over the total for the chosen count; in upgrade mode the count is
            // currUpgradeNum.
            NeedOilLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(NeedOil * makeShipsNum);
            NeedElectricityLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(NeedElectricity * makeShipsNum);
            NeedUnrainumLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(NeedUranium  * makeShipsNum);

        }
        else
        {
            NeedOilLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(NeedOil * currUpgradeNum);
            NeedElectricityLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(NeedElectricity * currUpgradeNum);
            NeedUnrainumLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(NeedUranium * currUpgradeNum);

        }

        // The colour here compares the stock with the cost of one ship, not the whole batch.
        if (NeedOil <= Game.LocalResMgr.GetLocalStone())
        {
            NeedOilLabel.color = new Color(155.0f / 255.0f, 255.0f / 255.0f, 124.0f / 255.0f);
        }
        else
        {
            NeedOilLabel.color = new Color(255.0f / 255.0f, 83.0f / 255.0f, 83.0f / 255.0f);
        }

        if (NeedElectricity <= Game.LocalResMgr.GetLocalWood())
        {
            NeedElectricityLabel.color = new Color(155.0f / 255.0f, 255.0f / 255.0f, 124.0f / 255.0f);
        }
        else
        {
            NeedElectricityLabel.color = new Color(255.0f / 255.0f, 83.0f / 255.0f, 83.0f / 255.0f);
        }

        if (NeedUranium <= Game.LocalResMgr.GetLocalSilver())
        {
            NeedUnrainumLabel.color = new Color(155.0f / 255.0f, 255.0f / 255.0f, 124.0f / 255.0f);
        }
        else
        {
            NeedUnrainumLabel.color = new Color(255.0f / 255.0f, 83.0f / 255.0f, 83.0f / 255.0f);
        }
    }

    /// <summary>
    /// The loading mask opened here is closed by QueueTimeUpdate. Build mode sends the count with a
    /// last argument of 0 (OnClickMakeNowBtn2 sends 1) and, when the client controls by level, also
    /// records a local queue with the total seconds.
    /// </summary>
    public void OnClickMakeBtn()
    {
        LittleLoading.Open(10.0f);
        isGaiZhuang = true;
        Game.C2CGuide();
        if (false == isUpdatePanel)
        {
            //制造 
            GameSendMsg.C2STroopBuild(curWarShipId, (int)makeShipsNum, 0);
            if (Game.ClientControlMgr.IsSelfControlByLv())
            {
                Game.ClientControlMgr.AddMakeShipsQueue((int)makeAllTime, curWarShipId, (int)makeShipsNum);
            }

            BackSoundMgr.Instance.SoundRes.PlayOneShot(GameAssetCache.LoadAudioClip("Musics/gnmusic/xunlian"));
            Game.BarrackMgr.PlayShipAnim(shiptype);
        }
        else
        {
            // 升级
            GameSendMsg.C2SUpdateTroop(curWarShipId, (int)currUpgradeNum, 0);

            BackSoundMgr.Instance.SoundRes.PlayOneShot(GameAssetCache.LoadAudioClip("Musics/gnmusic/xunlian"));
        }
        WorldUIMain.Instance.OpenSecondWeakGuide();
    }
    /// <summary>
    /// Refuses with a gold-shortage message when GoldCost exceeds the player's gold; otherwise asks
    /// for confirmation when the gold-alert role flag is set, with OnClickMakeNowBtn2 as the
    /// callback, or calls it at once.
    /// </summary>
    public void OnClickMakeNowBtn()
    {
        if (GoldCost > Game.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)PopMessageType.GoldShortage);
        }
        else
        {
            if (Game.Instance.RoleData[(int)RoleDataType.USE_GOLD_ALERT_TAG] != 0)
            {
                MessageCase mcase = new MessageCase();
                mcase.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)), WorldUIMain.Instance.CenterCityUI, OnClickMakeNowBtn2);
            }
            else
            {
                OnClickMakeNowBtn2(null);
            }
        }
    }

    /// <summary>
    /// Sends the same request as the normal button with a last argument of 1, then closes the
    /// window; the object argument from the dialog is not used.
    /// </summary>
    public void OnClickMakeNowBtn2(object obj)
    {
        LittleLoading.Open(10.0f);
        if (false == isUpdatePanel)
        {
            Game.BarrackMgr.PlayShipAnim(shiptype);
            GameSendMsg.C2STroopBuild(curWarShipId, (int)makeShipsNum, 1);
            WorldUIMain.Instance.CloseUIWindow(0);
        }
        else
        {
            GameSendMsg.C2SUpdateTroop(curWarShipId, (int)currUpgradeNum, 1);

            BackSoundMgr.Instance.SoundRes.PlayOneShot(GameAssetCache.LoadAudioClip("Musics/gnmusic/xunlian"));
            WorldUIMain.Instance.CloseUIWindow(0);
        }


    }
    public void OnClickUpgrade()//本界面的升级按钮
    {
        OnClickUpgradeBtn();
    }
    /// <summary>
    /// The parameter forces upgrade mode even when the next rank is not unlocked. SetUpgradePanel
    /// must run first, since it computes currUpgradeNum, which the bars and the button state read.
    /// </summary>
    public void OnClickUpgradeBtn(bool OnClickUpgradeBtn = false)
    {
        if (!isNextUnlock && !OnClickUpgradeBtn)
        {
            return;
        }
        isUpdatePanel = true;
        MakeBtnLabel.text = ExlDataMgr.GetText(4835);
        UpgradePanel.SetActive(true);
        UpgradeBtn.gameObject.SetActive(false);
        CancelUpgradeBtn.gameObject.SetActive(true);
        SetUpgradePanel();
        UpdateAttrSlider();
        SetMakeButtonVis(currUpgradeNum, erveryTotalUpgradeNum, isResTrue);
    }
    /// <summary>
    /// Troop updates refresh the upgrade view only while upgrade mode is on.
    /// </summary>
    void UpdateUpgrade(net_pb.S2CTroopInfo bInfo)
    {
        if (!isUpdatePanel)
        {
            return;
        }
        MakeBtnLabel.text = ExlDataMgr.GetText(4835);
        SetUpgradePanel();
        UpdateAttrSlider();
    }
    /// <summary>
    /// Loads head textures and translated names of both ranks and then recounts upgradable ships;
    /// nextline must be set.
    /// </summary>
    void SetUpgradePanel()
    {
        string res = _line.GetRowField(ExlField_Ship.Res).ToString();
        UpgradeCurHead.mainTexture = GameAssetCache.LoadTexture(res);
        UpgradeCurNameLab.text = ExlDataMgr.GetTranslation(_line.GetRowField(ExlField_Ship.ShipName).ToString());
        string nextres = nextline.GetRowField(ExlField_Ship.Res).ToString();
        UpgradeNextHead.mainTexture = GameAssetCache.LoadTexture(nextres);
        UpgradeNextNameLab.text = ExlDataMgr.GetTranslation(nextline.GetRowField(ExlField_Ship.ShipName).ToString());
        CanUpgradeUpdate();
    }
    /// <summary>
    /// When opened from a fleet card, cancelling closes the window and returns to the card instead
    /// of going back to build mode.
    /// </summary>
    public void OnClickCancelUpgrade()
    {
        if (_SsFleetActive)
        {
            WorldUIMain.Instance.CloseWindowsBase();
            FleetCardMain.Intance.gameObject.SetActive(true);
            Game.OnCancelUpgradeEvt();
            return;
        }

        isUpdatePanel = false;
        MakeBtnLabel.text = ExlDataMgr.GetText(4834);
        SetUpgradeBtnVis();
        CancelUpgradeBtn.gameObject.SetActive(false);
        UpgradePanel.SetActive(false);
        // AddValue(0) clears the upgrade delta from each bar; the recompute after it follows the
        // same order as initUnlockPanel.
        AtkSlider.AddValue(0);
        DefSlider.AddValue(0);
        HealthSlider.AddValue(0);
        SpeedSlider.AddValue(0);
        LoadSlider.AddValue(0);
        ListPaiXu();
        SetMakeNum();
        SliderChangeValue();
        ClickChangeLabel();
    }
    /// <summary>
    /// Takes the barracks count for this ship (the last matching entry wins) and adds the ships at
    /// home in prepare or formation; e.g. 20 + 5 = 25.
    /// </summary>
    void CanUpgradeUpdate(net_pb.S2CWarShipFormation info = null)
    {
        int currNum = 0;//当前战船的总数量
        foreach (var item in Game.BarrackMgr.BarrackInfo)
        {
            if (item.id == curWarShipId)
            {
                currNum = item.count;
            }
        }
        //可以升级的数量 总战船数量 + 主场动态返回数量
        canTotalUpgradeNum = currNum + Game.DockMgr.GetPrepareAndFormationAtHomeByID(curWarShipId);
        CanUpgradeNumLab.text = canTotalUpgradeNum.ToString();
        SetUpgradeNum();
    }

    /// <summary>
    /// Caps the upgrade count by ships available and then by resources; e.g. AllShipsNum 100, 30
    /// ships and resources for 12 give 12 and a slider value of 0.12.
    /// </summary>
    void SetUpgradeNum()
    {
        //该战船的拥有数量  就是可以制造的数量
        erveryTotalUpgradeNum = AllShipsNum;
        //可以进行升级的数量 为该战船数量 和 该可以升级战船的比较 取最小的
        erveryCanMaxUpgradeNum = erveryTotalUpgradeNum;
        if (canTotalUpgradeNum < erveryTotalUpgradeNum)
        {
            erveryCanMaxUpgradeNum = canTotalUpgradeNum;
        }
        
        //升级的出来显示的当前数量
        currUpgradeNum = GetCurrCanMaxUpgradeNumByRes(erveryCanMaxUpgradeNum);
        
        //将滑块滑动到底部 
        MakeShipSlider.value = (float)currUpgradeNum / (float)erveryTotalUpgradeNum;
    }

    /// <summary>
    /// Each resource allows stock / per-ship upgrade cost by long division, and a cost of 0 or less
    /// divides by 1 so the stock itself is the limit; e.g. 1000 stone at 300 each gives 3, and the
    /// smallest of the three limits wins.
    /// </summary>
    long GetCurrCanMaxUpgradeNumByRes(long currNum)
    {
        long a = 0;
        if(UpdateNeedOil > 0)
        {
            a = (long)Mathf.Floor(Game.LocalResMgr.GetLocalStone() / UpdateNeedOil);
        }
        else
        {
            a = (long)Mathf.Floor(Game.LocalResMgr.GetLocalStone() / 1);
        }

        long b = 0;
        if (UpdateNeedElectricity > 0)
        {
            b = (long)Mathf.Floor(Game.LocalResMgr.GetLocalWood() / UpdateNeedElectricity);
        }
        else
        {
            b = (long)Mathf.Floor(Game.LocalResMgr.GetLocalWood() / 1);
        }

        long c = 0;
        if(UpdateNeedUranium > 0)
        {
            c = (long)Mathf.Floor(Game.LocalResMgr.GetLocalSilver() / UpdateNeedUranium);
        }
        else
        {
            c = (long)Mathf.Floor(Game.LocalResMgr.GetLocalSilver() / 1);
        }
        
        if(currNum > a)
        {
            currNum = a;
        }
        if(currNum > b)
        {
            currNum = b;
        }
        if(currNum > c)
        {
            currNum = c;
        }
        return currNum;
    }

    /// <summary>
    /// Same limit for building, except the uranium limit applies only when that cost is positive;
    /// e.g. 5000 oil at 100 each caps a batch of 200 at 50.
    /// </summary>
    long GetCurrCanMakeMaxNumByRes(long currNum)
    {
        long a = 0;
        if (NeedOil > 0)
        {
            a = (long)Mathf.Floor(Game.LocalResMgr.GetLocalStone() / NeedOil);
        }
        else
        {
            a = (long)Mathf.Floor(Game.LocalResMgr.GetLocalStone() / 1);
        }

        long b = 0;
        if (NeedElectricity > 0)
        {
            b = (long)Mathf.Floor(Game.LocalResMgr.GetLocalWood() / NeedElectricity);
        }
        else
        {
            b = (long)Mathf.Floor(Game.LocalResMgr.GetLocalWood() / 1);
        }

        long c = 0;
        if (NeedUranium > 0)
        {
            c = (long)Mathf.Floor(Game.LocalResMgr.GetLocalSilver() / NeedUranium);
        }
        else
        {
            c = (long)Mathf.Floor(Game.LocalResMgr.GetLocalSilver() / 1);
        }
        if (currNum > a)
        {
            currNum = a;
        }
        if (currNum > b)
        {
            currNum = b;
        }
        if (currNum > c && NeedUranium > 0)
        {
            currNum = c;
        }
        return currNum;
    }
    /// <summary>
    /// Each bar gains (next value - current value) / max; e.g. attack 100 to 150 with max 400 shows
    /// "+50" and 0.125.
    /// </summary>
    void UpdateAttrSlider()
    {
        //升级完毕该战船 属性的历练条滑动
        if (null != nextline)
        {
            int atkUpdate = int.Parse(nextline.GetRowField(ExlField_Ship.Attack).ToString());
            AtkAddLabel.text = "+" + (atkUpdate - curShipAtk).ToString();
            AtkSlider.AddValue((atkUpdate - curShipAtk) *1.0f / maxShipAtk * 1.0f);            

            int defUpdate = int.Parse(nextline.GetRowField(ExlField_Ship.Defense).ToString());
            DefAddLabel.text = "+" + (defUpdate - curShipDef).ToString();
            DefSlider.AddValue((defUpdate - curShipDef) *1.0f / maxShipDef * 1.0f);

            int healthUpdate = int.Parse(nextline.GetRowField(ExlField_Ship.Health).ToString());
            HealthAddLabel.text = "+" + (healthUpdate - curShipHealth).ToString();
            HealthSlider.AddValue((healthUpdate - curShipHealth) * 1.0f / maxShipHealth * 1.0f);

            int speedUpdate = int.Parse(nextline.GetRowField(ExlField_Ship.Speed).ToString());
            SpeedAddLabel.text = "+" + (speedUpdate - curShipSpeed).ToString();
            SpeedSlider.AddValue((speedUpdate - curShipSpeed) * 1.0f / maxShipSpeed * 1.0f);

            int loadUpdate = int.Parse(nextline.GetRowField(ExlField_Ship.Load).ToString());
            LoadAddLabel.text = "+" + (loadUpdate - curShipLoad).ToString();
            LoadSlider.AddValue((loadUpdate - curShipLoad) * 1.0f / maxShipLoad * 1.0f);
        }

        ListPaiXu();
        ClickChangeLabel();
        // Holds the count used for the resource colour checks: makeShipsNum in build mode,
        // currUpgradeNum in upgrade mode.
        long currNumTemp = 0;
        if (false == isUpdatePanel)
        {
            NeedOilLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(NeedOil * makeShipsNum);
            NeedElectricityLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(NeedElectricity * makeShipsNum);
            NeedUnrainumLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(NeedUranium * makeShipsNum);
            currNumTemp = makeShipsNum;

        }
        else
        {
            NeedOilLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedOil * currUpgradeNum);
            NeedElectricityLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedElectricity * currUpgradeNum);
            NeedUnrainumLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedUranium * currUpgradeNum);
            currNumTemp = currUpgradeNum;
        }

        if (UpdateNeedOil * currNumTemp <= Game.LocalResMgr.GetLocalStone())
        {
            NeedOilLabel.color = new Color(155.0f / 255.0f, 255.0f / 255.0f, 124.0f / 255.0f);
        }
        else
        {
            NeedOilLabel.color = new Color(255.0f / 255.0f, 83.0f / 255.0f, 83.0f / 255.0f);
        }

        if (UpdateNeedElectricity * currNumTemp <= Game.LocalResMgr.GetLocalWood())
        {
            NeedElectricityLabel.color = new Color(155.0f / 255.0f, 255.0f / 255.0f, 124.0f / 255.0f);
        }
        else
        {
            NeedElectricityLabel.color = new Color(255.0f / 255.0f, 83.0f / 255.0f, 83.0f / 255.0f);
        }
        if (UpdateNeedUranium * currNumTemp <= Game.LocalResMgr.GetLocalSilver())
        {
            NeedUnrainumLabel.color = new Color(155.0f / 255.0f, 255.0f / 255.0f, 124.0f / 255.0f);
        }
        else
        {
            NeedUnrainumLabel.color = new Color(255.0f / 255.0f, 83.0f / 255.0f, 83.0f / 255.0f);
        }
    }
    /// <summary>
    /// End of a slider drag lets SliderChangeValue react again.
    /// </summary>
    void SliderFinish()
    {
        inputbol = true;
        sliderChangebol = true;
    }

    /// <summary>
    /// Raises the count by one up to AllShipsNum in build mode, or up to erveryTotalUpgradeNum in
    /// upgrade mode, then redraws.
    /// </summary>
    public void OnClickNumAddBtn()
    {
        if (false == isUpdatePanel)
        {
            if (makeShipsNum < AllShipsNum)
            {
                makeShipsNum++;
                ClickChangeLabel();
            }
        }
        else
        {
            if (currUpgradeNum < erveryTotalUpgradeNum)
            {
                currUpgradeNum++;
                ClickChangeLabel();
            }
        }
    }
    /// <summary>
    /// Lowers the count by one but never below 1.
    /// </summary>
    public void OnClickNumDelete()
    {
        if (false == isUpdatePanel)
        {
            if (makeShipsNum > 1)
            {
                makeShipsNum--;
                ClickChangeLabel();
            }
        }
        else
        {
            if (currUpgradeNum > 1)
            {
                currUpgradeNum--;
                ClickChangeLabel();
            }
        }
    }

    /// <summary>
    /// First pass puts count, slider and time (count times per-ship build seconds) on screen; the
    /// second pass redraws resource labels and, in upgrade mode, recomputes time with the upgrade
    /// seconds, so e.g. 3 upgrades at 120 s show 06:00.
    /// </summary>
    void ClickChangeLabel()
    {
        long CurrTime1 = 0;
        long CurrTime2 = 0;
        if (false == isUpdatePanel)
        {
            NumInputLabel.text = makeShipsNum.ToString();
            MakeShipSlider.value = (float)makeShipsNum / (float)AllShipsNum;
            makeAllTime = (long)(makeShipsNum * NeedTrainingSpeed);
            CurrTime1 = makeShipsNum;
            CurrTime2 = AllShipsNum;
        }
        else
        {
            NumInputLabel.text = currUpgradeNum.ToString();
            MakeShipSlider.value = (float)currUpgradeNum / (float)erveryTotalUpgradeNum;
            makeAllTime = (long)(currUpgradeNum * NeedTrainingSpeed);
            CurrTime1 = currUpgradeNum;
            CurrTime2 = erveryTotalUpgradeNum;
        }
        // Setting the slider above may raise the slider's change handler; re-enabling the flag
        // keeps later slider moves handled.
        sliderChangebol = true;
        Timeformat(makeAllTime);
        SpendGold(makeAllTime);

        if (false == isUpdatePanel)
        {
            NeedOilLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone())  + "/" + GameCoinUtil.CoinFormat(NeedOil * makeShipsNum);
            NeedElectricityLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(NeedElectricity * makeShipsNum);
            NeedUnrainumLabel.text =  GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver())  + "/" + GameCoinUtil.CoinFormat(NeedUranium * makeShipsNum);
            makeAllTime = (long)(makeShipsNum * NeedTrainingSpeed);
        }
        else
        {
            NeedOilLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(UpdateNeedOil * currUpgradeNum);
            NeedElectricityLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood())  + "/" + GameCoinUtil.CoinFormat(UpdateNeedElectricity * currUpgradeNum);
            NeedUnrainumLabel.text =  GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver())  + "/" +  GameCoinUtil.CoinFormat(UpdateNeedUranium * currUpgradeNum);
            makeAllTime = (long)(currUpgradeNum * UpdateNeedTrainingSpeed);
        }

        SetMakeButtonVis(CurrTime1, CurrTime2, this.isResTrue);

        if (false == isUpdatePanel)
        {
            NumInputLabel.text = makeShipsNum.ToString();
        }
        else
        {
            NumInputLabel.text = currUpgradeNum.ToString();
        }
        Timeformat(makeAllTime);
        SpendGold(makeAllTime);
    }
    /// <summary>
    /// The instant button stays enabled. The normal button is enabled when resources suffice; with
    /// a count of 0 it also needs a positive maximum, and a disabled button gets a grey label.
    /// </summary>
    void SetMakeButtonVis(long makeNum, long allNum, bool resTrue)
    {
        if (makeNum <= 0)//数量为0 
        {
            if (allNum > 0 && resTrue != false)//看制造数量是0 就看总数量是否可以制造
            {
                MakeBtn.isEnabled = true;
                MakeNowBtn.isEnabled = true;
                MakeBtnLabel.color = Color.white;
                MakeNowBtnLabel.color = Color.white;
                MakeNowKuang.color = Color.white;
            }
            else
            {
                MakeBtn.isEnabled = false;
                MakeNowBtn.isEnabled = true;
                MakeBtnLabel.color = new Color(142f / 255f, 142f / 255f, 142f / 255f);
                MakeNowBtnLabel.color = Color.white;
                MakeNowKuang.color = Color.white;
            }
        }
        else
        {
            if (resTrue)
            {
                MakeBtn.isEnabled = true;
                MakeNowBtn.isEnabled = true;
                MakeBtnLabel.color = Color.white;
                MakeNowBtnLabel.color = Color.white;
                MakeNowKuang.color = Color.white;
            }
            else
            {
                MakeBtn.isEnabled = false;
                MakeNowBtn.isEnabled = true;
                MakeBtnLabel.color = new Color(142f / 255f, 142f / 255f, 142f / 255f);
                MakeNowBtnLabel.color = Color.white;
                MakeNowKuang.color = Color.white;
            }
        }
    }

    /// <summary>
    /// Turns the slider into a count, e.g. 0.35 with maximum 20 gives RoundToInt(7) = 7. Upgrade
    /// mode also clamps to erveryCanMaxUpgradeNum and snaps the slider back to the clamped ratio.
    /// </summary>
    public void SliderChangeValue()
    {
        if (false == sliderChangebol)
        {
            return;
        }
        inputbol = false;
        long currTime = 1;
        long allTime = 0;
        if (false == isUpdatePanel)
        {
            //制造

            makeShipsNum = Mathf.RoundToInt(MakeShipSlider.value * AllShipsNum);
            currTime = makeShipsNum;
            allTime = AllShipsNum;
        }
        else
        {
            //升级
            currUpgradeNum = Mathf.RoundToInt(MakeShipSlider.value * erveryTotalUpgradeNum);
            if (currUpgradeNum > erveryCanMaxUpgradeNum)
            {
                currUpgradeNum = erveryCanMaxUpgradeNum;
            }
            MakeShipSlider.value = (float)currUpgradeNum / (float)erveryTotalUpgradeNum;

            currTime = currUpgradeNum;
            allTime = erveryTotalUpgradeNum;
        }

        // A count of 0 is shown and priced as 1, and written back to the mode's count at the end.
        if (currTime < 1)
        {
            currTime = 1;
        }

        //数量标签的改变 输入 / 总数量
        NumInputLabel.text = currTime.ToString();
        long num1 = 0;
        long num2 = 0;
        long num3 = 0;
        if (false == isUpdatePanel)
        {
            num1 = NeedOil * currTime;
            num2 = NeedElectricity * currTime;
            num3 = NeedUranium * currTime;
            NeedOilLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(num1);
            NeedElectricityLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(num2);
            NeedUnrainumLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/" + GameCoinUtil.CoinFormat(num3);
            makeAllTime = (long)(currTime * NeedTrainingSpeed);
        }
        else
        {
            num1 = UpdateNeedOil * currTime;
            num2 = UpdateNeedElectricity * currTime;
            num3 = UpdateNeedUranium * currTime;
            NeedOilLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone()) + "/" + GameCoinUtil.CoinFormat(num1);
            NeedElectricityLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood()) + "/" + GameCoinUtil.CoinFormat(num2);
            NeedUnrainumLabel.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver()) + "/ " + GameCoinUtil.CoinFormat(num3);
            makeAllTime = (long)(currTime * UpdateNeedTrainingSpeed);
        }

        //资源标签 部分 油矿 电力矿 铀矿  红色-不够资源    绿色-足够资源
        if (num1 <= Game.LocalResMgr.GetLocalStone())
        {
            NeedOilLabel.color = new Color(155.0f / 255.0f, 255.0f / 255.0f, 124.0f / 255.0f);
        }
        else
        {
            NeedOilLabel.color = new Color(255.0f / 255.0f, 83.0f / 255.0f, 83.0f / 255.0f);
        }

        if (num2 <= Game.LocalResMgr.GetLocalWood())
        {
            NeedElectricityLabel.color = new Color(155.0f / 255.0f, 255.0f / 255.0f, 124.0f / 255.0f);
        }
        else
        {
            NeedElectricityLabel.color = new Color(255.0f / 255.0f, 83.0f / 255.0f, 83.0f / 255.0f);
        }

        if (num3 <= Game.LocalResMgr.GetLocalSilver())
        {
            NeedUnrainumLabel.color = new Color(155.0f / 255.0f, 255.0f / 255.0f, 124.0f / 255.0f);
        }
        else
        {
            NeedUnrainumLabel.color = new Color(255.0f / 255.0f, 83.0f / 255.0f, 83.0f / 255.0f);
        }
        // isResTrue becomes true only when all three totals for the count fit in the stock.
        if (num1 <= Game.LocalResMgr.GetLocalStone() && num2 <= Game.LocalResMgr.GetLocalWood() && num3 <= Game.LocalResMgr.GetLocalSilver())
        {
            isResTrue = true;
        }
        else
        {
            isResTrue = false;
        }

        //底部时间显示
        Timeformat(makeAllTime);

        SpendGold(makeAllTime);
        if (false == isUpdatePanel)
        {
            makeShipsNum = currTime;
        }
        else
        {
            currUpgradeNum = currTime;
        }
        SetMakeButtonVis(makeShipsNum,AllShipsNum, isResTrue);
    }

    /// <summary>
    /// Seconds are cut to int and split into days/hours/minutes/seconds; e.g. 90061 s shows 1, the
    /// translated day word, 01:01:01; 3725 s shows 01:02:05; 125 s shows 02:05.
    /// </summary>
    public void Timeformat(long _Time)
    {

        //时间格式 时：分：秒
        if ((int)_Time / 86400 > 0)//天 时间 时：分：秒
        {
            MakeNeedTimeLabel.text = string.Format("{0:d}" + ExlDataMgr.GetTranslation("{1211132}") + " {1:d2}:{2:d2}:{3:d2}", (int)_Time / 86400, ((int)_Time % 86400) / 3600, ((int)_Time % 3600) / 60, ((int)_Time) % 60);
            MakeNeedTimeBottomLab.text = string.Format("{0:d} " + ExlDataMgr.GetTranslation("{1211132}") + " {1:d2}:{2:d2}:{3:d2}", ((int)_Time / 86400), ((int)_Time % 86400) / 3600, ((int)_Time % 3600) / 60, ((int)_Time) % 60);
        }
        else if ((int)_Time / 3600 > 0)
        {
            //时:分:秒 
            MakeNeedTimeLabel.text = string.Format("{0:d2}:{1:d2}:{2:d2}", (int)_Time / 3600, ((int)_Time % 3600) / 60, ((int)_Time) % 60);
            MakeNeedTimeBottomLab.text = string.Format("{0:d2}:{1:d2}:{2:d2}", (int)_Time / 3600, ((int)_Time % 3600) / 60, ((int)_Time) % 60);
        }
        else
        {
            //分:秒 
            MakeNeedTimeLabel.text = string.Format("{0:d2}:{1:d2}", ((int)_Time % 3600) / 60, ((int)_Time) % 60);
            MakeNeedTimeBottomLab.text = string.Format("{0:d2}:{1:d2}", ((int)_Time % 3600) / 60, ((int)_Time) % 60);
        }
    }

    public void SpendGold(long AllTimeNum)
    {
        if (isUpdatePanel)
        {
            // When upgrading, the gold price is the time cost plus the gold of each resource that the
            // batch (the per-ship upgrade cost times the count) lacks.
            GoldCost = ExlField_ItemInstantCost.GetCostGold(CostTypes.TIME, (int)AllTimeNum) +
                CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone, UpdateNeedOil * currUpgradeNum) +
                CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood, UpdateNeedElectricity * currUpgradeNum) +
                CityBuildNeedChecker.GetNeedResGold(ResourceType.ESilver, UpdateNeedUranium * currUpgradeNum);
        }
        else
        {

            // Build price is gold for each resource's shortfall (the batch cost minus the stock)
            // plus the gold for the total time.
            needGoldNum =
                ExlField_ItemInstantCost.GetCostGold(CostTypes.STONE,(int)((NeedOil * makeShipsNum) - Game.LocalResMgr.GetLocalStone())) +
                ExlField_ItemInstantCost.GetCostGold(CostTypes.WOOD, (int)((NeedElectricity * makeShipsNum) - Game.LocalResMgr.GetLocalWood())) +
                ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, (int)((NeedUranium * makeShipsNum) - Game.LocalResMgr.GetLocalSilver()));
            GoldCost = ExlField_ItemInstantCost.GetCostGold(CostTypes.TIME, (int)AllTimeNum) + needGoldNum;
        }

        // Both modes write the price to the instant button's gold label.
        MakeNowNeedGoldLabel.text = GameCoinUtil.ToQianFenHaoString(GoldCost);
    }
    /// <summary>
    /// Batch limit from the role boost of this ship type; shared by SetMakeNum and ListPaiXu.
    /// </summary>
    long troopMax;
    /// <summary>
    /// Sets the batch maximum from the type's boost, then the default count to what resources allow
    /// within it, e.g. maximum 200 and oil for 50 give 50 and a slider value of 0.25.
    /// </summary>
    void SetMakeNum()
    {
        //开头一艘的船之后 是具体 的最大数量
        if (shiptype == 1)
        {
            troopMax = Game.RoleBoostsBufferMgr.CommonBufferBoosts(35);
        }
        else if (shiptype == 2)
        {
            troopMax = Game.RoleBoostsBufferMgr.CommonBufferBoosts(36);
        }
        else if (shiptype == 3)
        {
            troopMax = Game.RoleBoostsBufferMgr.CommonBufferBoosts(37);
        }
        AllShipsNum = troopMax;
        makeShipsNum = this.GetCurrCanMakeMaxNumByRes(AllShipsNum);
        if (AllShipsNum < makeShipsNum)
        {
            makeShipsNum = AllShipsNum;
        }
        MakeShipSlider.value = (float)makeShipsNum / (float)AllShipsNum;
    }
    /// <summary>
    /// In build mode it first refreshes the batch maximum. Its lasting effect is isResTrue: true
    /// when the stock covers one ship's build cost, or one ship's upgrade cost in upgrade mode.
    /// </summary>
    void ListPaiXu()
    {
        //可以做多少艘 
        if (false == isUpdatePanel)
        {
            SetMakeNum();
        }
        long num1 = troopMax;
        long num2 = troopMax;
        long num3 = troopMax;
        long num4 = troopMax;
        if (false == isUpdatePanel)
        {
            if (NeedOil > 0)
            {
                if (Game.LocalResMgr.GetLocalStone() >= NeedOil)
                {
                    num1 = Game.LocalResMgr.GetLocalStone() / NeedOil;
                }
                else
                {
                    num1 = troopMax;
                }
            }
            if (NeedElectricity > 0)
            {
                if (Game.LocalResMgr.GetLocalWood() >= NeedElectricity)
                {
                    num2 = Game.LocalResMgr.GetLocalWood() / NeedElectricity;
                }
                else
                {
                    num2 = troopMax;
                }
            }
            if (NeedUranium > 0)
            {
                if (Game.LocalResMgr.GetLocalSilver() >= NeedUranium)
                {
                    num3 = Game.LocalResMgr.GetLocalSilver() / NeedUranium;
                }
                else
                {
                    num3 = troopMax;
                }
            }
            if (Game.LocalResMgr.GetLocalStone() >= NeedOil && Game.LocalResMgr.GetLocalWood() >= NeedElectricity && Game.LocalResMgr.GetLocalSilver() >= NeedUranium)
            {
                isResTrue = true;
            }
            else
            {
                isResTrue = false;
            }
        }
        else
        {
            if (UpdateNeedOil > 0)
            {
                if (Game.LocalResMgr.GetLocalStone() >= UpdateNeedOil)
                {
                    num1 = Game.LocalResMgr.GetLocalStone() / UpdateNeedOil;
                }
                else
                {
                    num1 = troopMax;
                }
            }
            if (UpdateNeedElectricity > 0)
            {
                if (Game.LocalResMgr.GetLocalWood() >= UpdateNeedElectricity)
                {
                    num2 = Game.LocalResMgr.GetLocalWood() / UpdateNeedElectricity;
                }
                else
                {
                    num2 = troopMax;
                }
            }
            if (UpdateNeedUranium > 0)
            {
                if (Game.LocalResMgr.GetLocalSilver() >= UpdateNeedUranium)
                {
                    num3 = Game.LocalResMgr.GetLocalSilver() / UpdateNeedUranium;
                }
                else
                {
                    num3 = troopMax;
                }
            }
            if (Game.LocalResMgr.GetLocalStone() >= UpdateNeedOil && Game.LocalResMgr.GetLocalWood() >= UpdateNeedElectricity && Game.LocalResMgr.GetLocalSilver() >= UpdateNeedUranium)
            {
                isResTrue = true;
            }
            else
            {
                isResTrue = false;
            }
        }
    }
}
