/*
 * Turns a server S2CBuildingInfo into one city plot: a clickable building or empty-land object, a
 * floating label with markers, a queue timer and particle effects. Init is the central entry; it
 * compares the incoming type, level, state and unlock flag with the stored ones to decide whether
 * to rebuild the object, reload its art or play an upgrade effect. It then runs per-type state
 * methods that each act only for their own building type, and Game singleton events subscribed in
 * Awake re-run them. Clicks arrive through UIButtonMessage and end in a server unlock request or a
 * UI panel. Update throttles resource-collection checks and counts frames before an unlock effect
 * plays.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;
using System;
using Object = UnityEngine.Object;

public class CityBuildingMgr : ComponentBase
{
    /// <summary>
    /// Mirrors info.id. Init sets it before the CitySpace lookups, and CheckQueueTime and
    /// ShowBuildingTimeList match building-queue arguments against it.
    /// </summary>
    public int ID;
    /// <summary>
    /// Mirrors info.type. Init compares it with the incoming type before overwriting it, so a type
    /// change counts as a change.
    /// </summary>
    public int Type;
    
    /// <summary>
    /// Latest server record for this plot. Init, UpdateRoleDataAndInitGift and updateResStateButton
    /// replace it, and most state methods read it directly.
    /// </summary>
    private S2CBuildingInfo info;
    [HideInInspector]
    public float CurrentX;
    [HideInInspector]
    public float CurrentY;
    [HideInInspector]
    public float TexutrePlaneZ;
    /// <summary>
    /// Space type from the CitySpace row. Init stores it, and OnSpaceClickedProcess later hands it
    /// to the building list opened from an empty plot.
    /// </summary>
    private int spaceType;
    /// <summary>
    /// Empty flag of the object held in _BuildGo. Init compares it with each new info to decide
    /// whether that object must be rebuilt.
    /// </summary>
    private bool _is_empty;
    /// <summary>
    /// Stays -1 until the first Init, so the first call never counts as a level-up: _IsLevelUped
    /// needs a previous level above -1.
    /// </summary>
    private int _level = -1;
    private int _state = -1;
    private int _unlock;
    /// <summary>
    /// Unlock prerequisites read from the CitySpace row in Init; they stay -1 when the plot has no
    /// row. In the click handlers a NeedQuest of zero or below means no quest is required.
    /// </summary>
    private int needBuildingId = -1;
    private int needBuildingLv = -1;
    private int NeedQuest = -1;

    /// <summary>
    /// Resource manager for the building art. Init clears it whenever _BuildGo is rebuilt, so
    /// SetAnimationClip then adds a fresh one to the new object instead of swapping rows.
    /// </summary>
    private ResourceMgr _resMgr;
    private ResourceMgr _clickEffectResMgr;
    private ResourceMgr _UpgradeEffectResMgr;
    /// <summary>
    /// Makes the hospital-only S2CWoundEvt subscription in Init happen once, however often Init
    /// runs.
    /// </summary>
    private bool _IsAddS2CWoundEvt;
    private string _LevelMusicName;
    private ExlRow citySpaceline;
    private GameObject citybuildingTextPre;
    private GameObject cityTextobj;
    private GameObject citybuildingTimePre;
    private GameObject _BuildGo;
    /// <summary>
    /// Type that _BuildGo was built for. It is compared with the incoming type to decide on a
    /// rebuild.
    /// </summary>
    private int _Type;
    private JudgeJfInView _JudgeViewText;
    private JudgeJfInView _JudgeViewBuildRes;
    private ExlRow buildingLine;
    private ExlData upgradeData;
    private ExlRow upgradeLine;

    /// <summary>
    /// Shared by all instances: building type to UI prefab path. The first Awake fills it from the
    /// Building table, and CommonBuildingClickedProcess reads it when a building is clicked.
    /// </summary>
    public static Dictionary<BuildingType, string> cityBuildingDict;

    /// <summary>
    /// Subscribes this plot to the Game singleton events. OnDestroy removes each of them, along
    /// with the hospital and iTools handlers that Init adds.
    /// </summary>
    public void Awake()
    {
        Singleton<Game>.Instance.QueueTimeFinish += OnQueueTimeFinish;
        Singleton<Game>.Instance.QueueTimeUpdate += OnQueueTimeUpdate;
        Singleton<Game>.Instance.GetPlane += GetPlane;
        Singleton<Game>.Instance.AirItemAdd += AirItemAdd;
        Singleton<Game>.Instance.AirItemDelete += AirItemDelete;
        Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
        Singleton<Game>.Instance.AirOnACChanged += AirOnACChanged;
        Singleton<Game>.Instance.ShipFactoryEvt += shipUpdate;
        Singleton<Game>.Instance.QueueTimeFinshInMgr += BulidQueueUpdate;
        Singleton<Game>.Instance.ResUpdateEvt += updateResStateButton;
        Singleton<Game>.Instance.RoleDataUpdateTo += UpdateRoleData;
        Singleton<Game>.Instance.MainCityDataEvt += UpdateRoleDataAndInitGift;

        // Only the first instance builds the static map. Rows with an empty Prefabs field are left
        // out, so clicking those buildings opens no panel from the map. Dictionary.Add throws if
        // two rows share a BuildingID.
        if (cityBuildingDict == null)
        {
            cityBuildingDict = new Dictionary<BuildingType, string>();
            ExlData tempBuildingData = ExlDataMgr.Building;
            for (int i = 0; i < tempBuildingData.GetRowCount(); i++)
            {
                ExlRow tempBuildingRow = tempBuildingData.GetRowByIndex(i);
                int tempBuildingID = int.Parse(tempBuildingRow.GetRowField(ExlField_Building.BuildingID).ToString());
                string tempBuildingPrefab = (string)tempBuildingRow.GetRowField(ExlField_Building.Prefabs);
                if (!string.IsNullOrEmpty(tempBuildingPrefab))
                {
                    cityBuildingDict.Add((BuildingType)tempBuildingID, tempBuildingPrefab);
                }
            }
        }

        // The label and timer prefabs are loaded here; Init and SetBuildingTime instantiate them
        // lazily.
        citybuildingTextPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityBuildingText");
        citybuildingTimePre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/ComBuildingTimeList");
        
    }
    
    private void OnDestroy()
    {
        // Removes every handler. Removing one that Init never added, such as S2CWoundEvt on a plot
        // that is not a hospital, has no effect in C#.
        Singleton<Game>.Instance.QueueTimeFinish -= OnQueueTimeFinish;
        Singleton<Game>.Instance.QueueTimeUpdate -= OnQueueTimeUpdate;

        Singleton<Game>.Instance.S2CWoundEvt -= OnDockServiceProcess;
        Singleton<Game>.Instance.ActiveDailyScoreEve -= OnDockArtiState;
        Singleton<Game>.Instance.ActiveDailyBoxEve -= OnDockArtiState;

        Singleton<Game>.Instance.GetPlane -= GetPlane;
        Singleton<Game>.Instance.AirItemAdd -= AirItemAdd;
        Singleton<Game>.Instance.AirItemDelete -= AirItemDelete;
        Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
        Singleton<Game>.Instance.AirOnACChanged -= AirOnACChanged;

        Singleton<Game>.Instance.QueueTimeFinshInMgr -= BulidQueueUpdate;
        Singleton<Game>.Instance.ShipFactoryEvt -= shipUpdate;
        Singleton<Game>.Instance.RoleDataUpdateTo -= UpdateRoleData;

        Singleton<Game>.Instance.MainCityDataEvt -= UpdateRoleDataAndInitGift;
        Singleton<Game>.Instance.ResUpdateEvt -= updateResStateButton;
    }

    private void OnDisable()
    {
        // Hides the unlock and update effects whenever the component is disabled.
        UnDisplay();
    }

    void Start()
    {
        // UpdateRoleData returns while info is null, so this does nothing unless Init has already
        // run.
        UpdateRoleData();
    }

    public bool GetIfUnlock()
    {
        // True only when the server unlock flag is exactly 1. The ship-factory methods use it to
        // skip locked plots.
        if (_unlock == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }     

    public S2CBuildingInfo BuildingInfo
    {
        get
        {
            return info;
        }
    }

    public ResourceMgr ResMgr { get { return _resMgr; } }

    private void OnQueueTimeFinish(QueueTimeType type)
    {
        // A finished forging queue also re-evaluates the aircraft factory marker. Timer entries
        // whose type equals the finished queue type and is not 1 are removed; entries of type 1
        // are left to BulidQueueUpdate.
        if (cityBuildingTimeList == null || cityBuildingTimeList.TotalInfoList == null || cityBuildingTimeList.TotalInfoList.Count == 0)
            return;
        if (type == QueueTimeType.QUEUE_FORGING)
        {
            GetPlane();
        }
        
        for (int i = 0; i < cityBuildingTimeList.TotalInfoList.Count; i++)
        {
            if (cityBuildingTimeList.TotalInfoList[i].type == 1 || cityBuildingTimeList.TotalInfoList[i].type != (int)type)
                continue;
            cityBuildingTimeList.TotalInfoList.Remove(cityBuildingTimeList.TotalInfoList[i]);
        }
    }

    /// <summary>
    /// 自由科技建筑升级下显示队列处理
    /// </summary>
    private void BulidQueueUpdate(QueueTimeType type, int indId, PBQueueTimeInfo info)
    {
        // An entry is processed only when its type is 1, equals the reported type and its index
        // equals indId. Its fourth argument, 1 or 2, selects whether freeBtone or freeBttwo on
        // QueueTimeUI is cleared, and then the entry leaves the list.
        if (cityBuildingTimeList == null || cityBuildingTimeList.TotalInfoList == null || cityBuildingTimeList.TotalInfoList.Count == 0)
            return;
        for (int i = 0; i < cityBuildingTimeList.TotalInfoList.Count; i++)
        {
            if (cityBuildingTimeList.TotalInfoList[i].type != 1 || cityBuildingTimeList.TotalInfoList[i].type != (int)type || cityBuildingTimeList.TotalInfoList[i].index != indId)
                continue;
            if (int.Parse(cityBuildingTimeList.TotalInfoList[i].args.values[3]) == 1)
            {
                if(QueueTimeUI.Instance != null)
                {
                    QueueTimeUI.Instance.freeBtone = false;
                }
            }
            else if (int.Parse(cityBuildingTimeList.TotalInfoList[i].args.values[3]) == 2)
            {
                if (QueueTimeUI.Instance != null)
                {
                    QueueTimeUI.Instance.freeBttwo = false;
                }
            }
            cityBuildingTimeList.TotalInfoList.Remove(cityBuildingTimeList.TotalInfoList[i]);
        }
    }
    
    private void OnQueueTimeUpdate(PBQueueTimeInfo ays)
    {
        // The info is kept in tempTimeInfo and passed to ShowBuildingTimeList. GetPlane returns
        // early unless this plot is the aircraft factory, so the type 9 branch only matters for
        // that building.
        tempTimeInfo = ays;
        if (ays.type == 9)
        {
            GetPlane();
        }
        ShowBuildingTimeList(tempTimeInfo);
    }

    /// <summary>
    /// 造船需求刷新
    /// </summary>
    private void shipUpdate()
    {
        // Each ship method returns early unless this plot is its own factory type, so calling all
        // three lets one event serve every ship factory.
        GetCCShip();
        GetBBShip();
        GetDDShip();
    }

    public void Init(net_pb.S2CBuildingInfo buildingInfo)
    {
        #region 0619 以后的版本有这个条件
        // A Trigger plot below the base level from IfShow is hidden and only records the info,
        // skipping every visual step. UpdateRoleDataAndInitGift re-runs Init later so the plot can
        // appear once the level is reached.
        if (buildingInfo.type == (int)BuildingType.Trigger)
        {
            if (IfShow() == false)
            {
                this.gameObject.SetActive(false);
                info = buildingInfo;
                ID = buildingInfo.id;
                Type = buildingInfo.type;
                _state = buildingInfo.state;
                _level = buildingInfo.level;
                _unlock = buildingInfo.unlock;
                return;
            }
            else
            {
                this.gameObject.SetActive(true);
            }
        }
        #endregion

        info = buildingInfo;
        ID = buildingInfo.id;
        ExlRow row = ExlDataMgr.CitySpace.GetRowById(ID);
        if (row != null)
        {
            needBuildingId = (int)row.GetRowField(ExlField_CitySpace.NeedBuildingId);
            needBuildingLv = (int)row.GetRowField(ExlField_CitySpace.NeedBuildingLv);
            NeedQuest = (int)row.GetRowField(ExlField_CitySpace.NeedQuest);
        }

        // Change detection reads the old Type, _level, _state and _unlock before the lines below
        // overwrite them. Any difference makes the art refresh further down; a rebuild of _BuildGo
        // also forces it.
        bool changed = false;
        if (Type != buildingInfo.type ||  _level != buildingInfo.level ||
             _state!= buildingInfo.state ||_unlock!=buildingInfo.unlock)
        {
            changed = true;
        }

        _IsLevelUped = false;
        // Flags a real upgrade: level 3 to 4 sets it, but a first call (old level -1), a level of
        // 0 and type 0 do not. SetAnimationClip reads it to decide on the upgrade effect.
        if (_level > -1 && _level < buildingInfo.level && buildingInfo.level != 0 && buildingInfo.type != 0)     //建筑升级过了
        {
            _IsLevelUped = true;
        }
        Type = buildingInfo.type;
        _state = buildingInfo.state;
        _level = buildingInfo.level;
        _unlock = buildingInfo.unlock;


        citySpaceline = ExlDataMgr.CitySpace.GetRowById(buildingInfo.id);
        if (citySpaceline != null)
        {
            // BuildingTextPos is an "x,y" string. The label is created and placed only when it
            // splits into exactly two parts.
            string[] strtemp = citySpaceline.GetRowField(ExlField_CitySpace.BuildingTextPos).ToString().Split(',');
            
            if (Type == (int)BuildingType.LottoReplace)
            {
                AnimationResCtrl.InitAnimNoInitPlay(citySpaceline.GetRowField(ExlField_CitySpace.AnimIds).ToString(), buildingInfo.unlock==1);
            }
            else
            {
                AnimationResCtrl.InitAnim(citySpaceline.GetRowField(ExlField_CitySpace.AnimIds).ToString(), buildingInfo.unlock == 1);
            }

            float tempX, tempY;
            if (strtemp.Length == 2)
            {
                tempX = float.Parse(strtemp[0]);
                tempY = float.Parse(strtemp[1]);
                if (cityTextobj == null)
                {
                    cityTextobj = NGUITools.AddChild(this.gameObject, citybuildingTextPre);
                }
                if (cityTextobj != null)
                {
                    // The z value sets the label's depth and differs per type. PvpActivity and
                    // Trigger labels are also rotated, and the label of an empty plot sits 17
                    // units lower.
                    if (buildingInfo.type == (int)BuildingType.Alliance)
                    {
                        cityTextobj.transform.localPosition = new Vector3(tempX, tempY, 4);
                    }
                    else if(buildingInfo.type == (int)BuildingType.PvpActivity)
                    {
                        cityTextobj.transform.localPosition = new Vector3(tempX, tempY, 20);
                        cityTextobj.transform.localEulerAngles = new Vector3(25f, 45f, 26);
                        cityTextobj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    }
                    else if (buildingInfo.type == (int)BuildingType.Villa)
                    {
                        cityTextobj.transform.localPosition = new Vector3(tempX, tempY, 5);
                    }
                    else if (buildingInfo.type == (int)BuildingType.Marketplace)
                    {
                        cityTextobj.transform.localPosition = new Vector3(tempX, tempY, 8);
                    }
                    else if (buildingInfo.type == (int)BuildingType.Trigger)
                    {
                        cityTextobj.transform.localPosition = new Vector3(tempX, tempY, 20);
                        cityTextobj.transform.localEulerAngles = new Vector3(0f, 0f, 330f);
                    }
                    else if (buildingInfo.is_empty)
                    {
                        cityTextobj.transform.localPosition = new Vector3(tempX, tempY - 17f, 15);
                    }
                    else
                    {
                        cityTextobj.transform.localPosition = new Vector3(tempX, tempY, 15);
                    }
                    if (cityTextObjMesh == null)
                    {
                        cityTextObjMesh = cityTextobj.GetComponent<CityBuildingText>();
                    }
                    // Empty plots of space type 4 get the extra flag on the label. In every other
                    // case the label's building marker is cleared, and the state methods at the
                    // end of Init set it again where needed.
                    if (((int)citySpaceline.GetRowField(ExlField_CitySpace.SpaceType) == 4) && buildingInfo.is_empty)
                    {
                        cityTextObjMesh.Init(buildingInfo, buildingInfo.type, buildingInfo.level, buildingInfo.unlock,true);
                    }
                    else
                    {
                        cityTextObjMesh.Init(buildingInfo, buildingInfo.type, buildingInfo.level, buildingInfo.unlock);
                        cityTextObjMesh.InitBuildingState(false, info.type, info.id);
                    }

                    if (_JudgeViewText == null)
                    {
                        _JudgeViewText = cityTextobj.AddComponent<JudgeJfInView>();
                    }
                }
            }
            int spaceType = (int)citySpaceline.GetRowField(ExlField_CitySpace.SpaceType);
            // A space type of -1 and the listed special types get no queue timer. For the rest the
            // timer is created or reset hidden, and every current queue entry is replayed so that
            // a running timer reappears.
            if (spaceType != -1
                && Type != (int)BuildingType.PvpActivity
                && Type != (int)BuildingType.Trigger
                && Type != (int)BuildingType.Alliance
                && Type != (int)BuildingType.FleetCard
                && Type != (int)BuildingType.LottoReplace
                && Type != (int)BuildingType.UrgentRecruit)
            {
                SetBuildingTime();
                foreach (PBQueueTimeInfo queueInfo in Game.QueTimeMgr.QueueTimeList)
                {
                    ShowBuildingTimeList(queueInfo);
                }
            }

            this.spaceType = (int)citySpaceline.GetRowField(ExlField_CitySpace.SpaceType);
            if (citySpaceline == null)
            {
                return;
            }
            // Places the plot at its table coordinates with a fixed z of 90. CurrentY keeps the y
            // value.
            float x = (float)citySpaceline.GetRowField(ExlField_CitySpace.CoordinateX);
            float y = (float)citySpaceline.GetRowField(ExlField_CitySpace.CoordinateY);
            CurrentY = (float)citySpaceline.GetRowField(ExlField_CitySpace.CoordinateY);
            Vector3 pos = new Vector3(x, y, 90f);
            this.gameObject.transform.localPosition =pos;
        }

        // The building object is rebuilt on first use, when the plot switches between empty and
        // built, or when its type changes. Otherwise the existing object is kept and only its art
        // is refreshed.
        if (_BuildGo == null || buildingInfo.is_empty != _is_empty || _Type != buildingInfo.type)
        {
            if (_JudgeViewBuildRes != null)
            {
                CityMainManager.Instance._JudgeIfInViewCtrl.RemoveJudegeIfInView(_JudgeViewBuildRes);
                _JudgeViewBuildRes = null;
            }
            Object.Destroy(_BuildGo);
            // Dropping _resMgr makes SetAnimationClip add a new resource manager to the new
            // object. Forcing changed makes sure that call happens.
            _resMgr = null;
            changed = true;
            // Order of choice: empty plots first, then the activity boat, the gift trigger, the
            // three resource buildings, then the common prefab. Empty land and resource buildings
            // share one prefab but send different click messages.
            if (buildingInfo.is_empty)
            {
                _BuildGo = SetEmptyLand();
            }
            else if (Type == (int)BuildingType.PvpActivity)
            {
                _BuildGo = CreateActivityBuild();
            }
            else if(Type == (int)BuildingType.Trigger)
            {
                _BuildGo = CreateLiveGiftBuild();
            }
            else if (Type == (int)BuildingType.NuclearReactor || Type == (int)BuildingType.OilRig|| Type == (int)BuildingType.PowerPlant)
            {
                _BuildGo = CreateOutCityBuilding();
            }
            else
            {
                _BuildGo = CreateCommonBuilding();
            }
            
            _is_empty = buildingInfo.is_empty;
            _Type = buildingInfo.type;
        }

        _LevelMusicName = GetAudioClipName(Type);
        if (changed)
        {
            // On a change, the children of the building object are cleared (except for Trigger)
            // before the art for the new level and state is loaded.
            if (Type != (int)BuildingType.Trigger)
            {
                NGUITools.ClearChildren(_BuildGo.transform, true);
            }
            SetAnimationClip(_BuildGo, Type, _level, _state, _unlock);
        }

        // The hospital subscribes once, guarded by _IsAddS2CWoundEvt. iTools removes its handlers
        // and then re-adds them, so repeated Init calls leave one subscription each.
        if (!_IsAddS2CWoundEvt && info.type == (int)BuildingType.Hospital)
        {
            Singleton<Game>.Instance.S2CWoundEvt += OnDockServiceProcess;
            _IsAddS2CWoundEvt = true;
        }
        if (info.type == (int)BuildingType.iTools)
        {
            Singleton<Game>.Instance.ActiveDailyScoreEve -= OnDockArtiState;
            Singleton<Game>.Instance.ActiveDailyBoxEve -= OnDockArtiState;
            Singleton<Game>.Instance.ActiveDailyScoreEve += OnDockArtiState;
            Singleton<Game>.Instance.ActiveDailyBoxEve += OnDockArtiState;
        }
        // The upgrade marker is cleared first. Once the main city (building id 1) has reached the
        // level in argument 3 of config row 121, it is recomputed from the building queue and
        // UpgradeState. Below that level LevelUpProcess applies its own guide filter.
        LevelUpProcess(false);
        if (Game.CityMgr.MainCityInfo != null
            && Game.CityMgr.GetBuildingInfoById(1).level >= int.Parse(ExlField_GameConfig.GetArg3(121)))
        {
            LevelUpProcess(CheckQueueTime() && CityBuildingUIMgr.UpgradeState(this.info));
        }
        
        // Each call below acts only for its own building type and returns early for the others, so
        // the whole sequence can run for every plot.
        DockServiceProcess(true);
        DockArtiState();
        ReseachProcess(JugdeReseach());
        GetPlane();     //飞机
        CanUpgradeEffect();
        GetBBShip();  //战列舰
        GetCCShip();  //巡洋舰
        GetDDShip();  //驱逐舰
        
        //资源数量初始化生产时间计数器
        initResValueTime();


        //判断彩票是不是可以免费刷新，显示特效
        ShowCanFreeLotteryEffect();
    }

    public void SetResDetailVis(string resName, bool vis)
    {
        // Shows or hides one resource item by name on this building's art. It does nothing before
        // SetAnimationClip has created the resource manager, or when no item has that name.
        if (ResMgr == null)
        {
            return;
        }
        ResourceItem ri = ResMgr.GetResItemByResName(resName);
        if (ri == null)
        {
            return;
        }
        if (vis != ri.Active)
        {
            ri.Active = vis;
        }
    }

    /// <summary>
    /// The building factory methods share one pattern: instantiate a prefab under this plot and
    /// point its UIButtonMessage at this component, so a click reaches OnBuildingClicked or, for
    /// empty land, OnSpaceClicked.
    /// </summary>
    private GameObject CreateLiveGiftBuild()
    {
        GameObject preObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityGiftBuildPrefab");

        GameObject bulidgo = NGUITools.AddChild(this.gameObject, preObj);
        bulidgo.GetComponent<UIButtonMessage>().target = this.gameObject;
        bulidgo.GetComponent<UIButtonMessage>().functionName = "OnBuildingClicked";

        return bulidgo;
    }
    //活动小船
    private GameObject CreateActivityBuild()
    {

        GameObject preObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityActivityPrefab");

        GameObject bulidgo = NGUITools.AddChild(this.gameObject, preObj);
        bulidgo.GetComponent<UIButtonMessage>().target = this.gameObject;
        bulidgo.GetComponent<UIButtonMessage>().functionName = "OnBuildingClicked";

        return bulidgo;
    }

    //空地
    private GameObject SetEmptyLand()
    {
        // Uses the same prefab as CreateOutCityBuilding; only the message name differs, which
        // sends clicks to the land handler.
        GameObject preObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityOutCityPrefab");

        GameObject emptyObj = NGUITools.AddChild(this.gameObject, preObj);
        emptyObj.GetComponent<UIButtonMessage>().target = this.gameObject;
        emptyObj.GetComponent<UIButtonMessage>().functionName = "OnSpaceClicked";

        return emptyObj;
    }

    //建筑
    private GameObject CreateCommonBuilding()
    {
        GameObject preObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityBuildingPrefab");

        GameObject bulidgo = NGUITools.AddChild(this.gameObject, preObj);
        bulidgo.GetComponent<UIButtonMessage>().target = this.gameObject;
        bulidgo.GetComponent<UIButtonMessage>().functionName = "OnBuildingClicked";

        return bulidgo;
    }


    private GameObject CreateOutCityBuilding()
    {
        GameObject preObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityOutCityPrefab");
        
        GameObject bulidgo = NGUITools.AddChild(this.gameObject, preObj);
        bulidgo.GetComponent<UIButtonMessage>().target = this.gameObject;
        bulidgo.GetComponent<UIButtonMessage>().functionName = "OnBuildingClicked";
        
        return bulidgo;
    }

    private void SetAnimationClip(GameObject go,int buildingType ,int level, int state,int unlock)
    {
        // A level below 1 is raised by one, so a level 0 plot loads the level 1 art.
        if(level<1)
        {
            level++;
        }
        
        // With no resource manager a new one is added. Otherwise the row for the new level is
        // fetched and applied only when its resource id differs, so an unchanged row is not
        // reloaded. A null row leaves the current art and also skips the upgrade effect.
        if (_resMgr == null)
        {
            _resMgr = ResourceAddMgr.AddRes(go, (EReFunctionType)buildingType, level);
        }
        else
        {
            ExlRow newRow = ResourceAddMgr.GetResRow(go, (EReFunctionType)buildingType, level);
            if (newRow == null)
            {
                return;
            }
            int tempNewResId = int.Parse(newRow.GetRowField(ExlField_Resources.ID).ToString());

            if (tempNewResId != _resMgr.ResId)
            {
                _resMgr.SetRes(newRow);
            }
        }

        // The upgrade effect plays only after a detected level rise, and never for type 1.
        if (_IsLevelUped && Type != 1)
        {
            PlayUpdateEffect();
        }
    }

    /// <summary>
    /// Set again on every Init call. It is true only when the level rose since the previous call.
    /// </summary>
    private bool _IsLevelUped = false;
    private void PlayUpdateEffect()
    {
        // The particle object is created once and reused. Stop before Play restarts it from the
        // beginning if it is already running, and UnUpdateEffDisplay hides it three seconds later.
        if (UpdateEffect == null)
        {
            GameObject go = (GameObject)GameAssetCache.LoadPrefab("WSParticleEffect/t_jiesuo_02", true);
            GameObject childgo = NGUITools.AddChild(this.gameObject, go);
            UpdateEffect = childgo.GetComponentInChildren<ParticleSystem>();
        }

        if (UpdateEffect != null)
        {
            if (!UpdateEffect.transform.parent.gameObject.activeSelf)
            {
                UpdateEffect.transform.parent.gameObject.SetActive(true);
            }
            UpdateEffect.Stop();
            UpdateEffect.Play();
        }

        Invoke("UnUpdateEffDisplay", 3);
    }

    private void UnUpdateEffDisplay()
    {
        // UnDisplay also calls this, so the five-second unlock timer and OnDisable hide this
        // effect too.
        if (UpdateEffect != null)
        {
            UpdateEffect.Stop();

            if (UpdateEffect.transform.parent.gameObject.activeSelf)
            {
                UpdateEffect.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    #region 检测升级队列
    private bool CheckQueueTime()
    {
        // Returns false when any building-queue entry's first argument equals this plot's ID. It
        // returns true otherwise, including when the queue is empty.
        List<PBQueueTimeInfo> info = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING); 
        foreach (PBQueueTimeInfo it in info)
        {
            if (int.Parse(it.args.values[0]) == ID)
            {
                return false;
            }
        }

        return true;
    }
    #endregion

    private GameObject cityBuildingTimeObj;
    private ComBuildingTimeList cityBuildingTimeList;
    private PBQueueTimeInfo tempTimeInfo;
    public void SetBuildingTime()
    {
        // Creates the timer once and caches its component. The position comes from BuildingTimePos
        // and falls back to (0, -17) when that value does not split into two parts. The timer is
        // always left hidden here; ShowBuildingTimeList turns it on for a matching queue entry.
        if (cityBuildingTimeObj == null)
        {
            cityBuildingTimeObj = NGUITools.AddChild(this.gameObject, citybuildingTimePre);
        }

        float tempX = 0f;
        float tempY = -17f;
        string[] strtemp = citySpaceline.GetRowField(ExlField_CitySpace.BuildingTimePos).ToString().Split(',');
        if (strtemp.Length == 2)
        {
            tempX = float.Parse(strtemp[0]);
            tempY = float.Parse(strtemp[1]);
        }

        if (cityBuildingTimeObj != null)
        {
            cityBuildingTimeObj.transform.localPosition = new Vector3(tempX,tempY,20);
            if (cityBuildingTimeObj.gameObject.activeSelf)
            {
                cityBuildingTimeObj.gameObject.SetActive(false);
            }
            if (cityBuildingTimeList == null)
            {
                cityBuildingTimeList = cityBuildingTimeObj.GetComponent<ComBuildingTimeList>();
            }
        }
    }
    
    #region 雷达建筑升级处理
    private void OnDockServiceProcess()
    {
        // Event handler form of DockServiceProcess, with the marker allowed.
        DockServiceProcess(true);
    }

    public void DockServiceProcess(bool active)
    {
        if (info != null && info.type != (int)BuildingType.Hospital)
        {
            return;
        }
        if (info.unlock == 0)
        {
            return;
        }
        // Hospital marker rule: it shows when the wounded count exceeds the guide threshold, or
        // when guide step 33 has happened and anything is wounded. It also needs active to be true
        // and no healing queue running. Every other case clears it.
        if (Game.HospitalMgr.WoundNum > ExlField_Guide.GetWoundNum() || (Game.FreshmanGuideMgr.ifHappendByID(33) == true && Game.HospitalMgr.WoundNum > 0))
        {
            if (active && Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_HEALING) == null)
            {
                cityTextObjMesh.InitBuildingState(true, info.type, info.id);
            }
            else
            {
                cityTextObjMesh.InitBuildingState(false, info.type, info.id);
            }
        }
        else
        {
            cityTextObjMesh.InitBuildingState(false, info.type, info.id);
        }
    }
    #endregion 
    #region 资源建筑升级处理
    /// <summary>
    /// 中子
    /// </summary>
    private void OilResBuildState()
    {
        // Once the main city reaches the level in argument 2 of config row 121, the marker is on
        // when the time since summary_time has reached curLimiteTime_O and off before that. Below
        // that level the marker is left as it is.
        if (info == null || info.type != (int)BuildingType.OilRig)
        {
            return;
        }
        if (cityTextObjMesh == null)
        {
            return;
        }
        int baselevel = 0;
        if (Game.CityMgr.GetBuildingInfoById(1) != null)
        {
            baselevel = Game.CityMgr.GetBuildingInfoById(1).level;
        }
        if (baselevel < int.Parse(ExlField_GameConfig.GetArg2(121)))
        {
            return;
        }
        // nowtime uses the same expression that reSetInfoTime writes into summary_time, so right
        // after a reset the elapsed value is zero.
        int nowtime = (int)(Game.GetServerTimeSeconds() / 1000);
        if (nowtime - info.summary_time >= curLimiteTime_O)
        {
            cityTextObjMesh.InitBuildingState(true, info.type, info.id);
        }
        else
        {
            cityTextObjMesh.InitBuildingState(false, info.type, info.id);
        }
    }

    private void UraniumResBuildState()
    {
        // Same rule as OilResBuildState for the nuclear reactor, checked against curLimiteTime_N.
        if (info == null || info.type != (int)BuildingType.NuclearReactor)
        {
            return;
        }
        if (cityTextObjMesh == null)
        {
            return;
        }
        int baselevel = 0;
        if(Game.CityMgr.GetBuildingInfoById(1)!=null)
        {
            baselevel = Game.CityMgr.GetBuildingInfoById(1).level;
        }
        if (baselevel < int.Parse(ExlField_GameConfig.GetArg2(121)))
        {
            return;
        }
        int nowtime = (int)(Game.GetServerTimeSeconds() / 1000);
        if (nowtime - info.summary_time >= curLimiteTime_N)
        {
            cityTextObjMesh.InitBuildingState(true, info.type, info.id);
        }
        else
        {
            cityTextObjMesh.InitBuildingState(false, info.type, info.id);
        }
    }

    /// <summary>
    /// 矿石
    /// </summary>
    private void ElectricResBuildState()
    {
        // Same rule for the power plant, checked against curLimiteTime_P.
        if (info == null || info.type != (int)BuildingType.PowerPlant)
        {
            return;
        }
        if (cityTextObjMesh == null)
        {
            return;
        }
        int baselevel = 0;
        if (Game.CityMgr.GetBuildingInfoById(1) != null)
        {
            baselevel = Game.CityMgr.GetBuildingInfoById(1).level;
        }
        if (baselevel < int.Parse(ExlField_GameConfig.GetArg2(121)))
        {
            return;
        }
        int nowtime = (int)(Game.GetServerTimeSeconds() / 1000);
        if (nowtime - info.summary_time >= curLimiteTime_P)
        {
            cityTextObjMesh.InitBuildingState(true, info.type, info.id);
        }
        else
        {
            cityTextObjMesh.InitBuildingState(false, info.type, info.id);
        }
    }
    #endregion 

    #region iTools建筑升级处理
    private void OnDockArtiState()
    {
        // Handler for both daily-activity events.
        DockArtiState();
    }

    /// <summary>
    /// 玩具
    /// </summary>
    public void DockArtiState()
    {
        if (info != null && info.type != (int)BuildingType.iTools)
        {
            return;
        }
        if (info.unlock == 0)
        {
            return;
        }
        // For the iTools plot the marker follows whether the daily activity reward can be claimed.
        // Locked plots are left unchanged.
        cityTextObjMesh.InitBuildingState(Game.ActiveDailyMgr.IfCanGetReward(), info.type, info.id);
    }
    #endregion 
    /// <summary>
    /// Label component of cityTextobj, fetched once in Init. Every marker and upgrade call goes
    /// through it.
    /// </summary>
    CityBuildingText cityTextObjMesh;
    private ParticleSystem UpdateEffect;
    private ParticleSystem UnlockEffect;
    private void CanUpgradeEffect()
    {
        // While the plot is still locked but its required building is unlocked and at the required
        // level, the can-unlock effect is shown at the position configured for the type. The
        // battleship factory keeps it hidden until guide step 1 has happened.
        if (needBuildingId != -1 && info.unlock == 0 && Game.CityMgr.IfUnlock((BuildingType)needBuildingId) && Game.CityMgr.BuildLevel((BuildingType)needBuildingId) >= needBuildingLv && needBuildingLv != -1)
        {
            if (Type == (int)BuildingType.BattleshipFactory && !Game.FreshmanGuideMgr.ifHappendByID(1))
            {
                if (_UpgradeEffectResMgr != null)
                {
                    _UpgradeEffectResMgr.gameObject.SetActive(false);
                }
                return;
            }
            int effectId = ExlField_Building.GetBuildingUnlockEffectId(Type);
            if (_UpgradeEffectResMgr == null)
            {
                _UpgradeEffectResMgr = ResourceAddMgr.AddRes(base.gameObject, effectId);                
            }
            else
            {
                _UpgradeEffectResMgr.SetRes(effectId);
                _UpgradeEffectResMgr.gameObject.SetActive(true);
            }
            _UpgradeEffectResMgr.gameObject.transform.localPosition = ExlField_CitySpace.GetV3ForCanUnlockEffect(Type);
        }
        else if (_UpgradeEffectResMgr != null && _UpgradeEffectResMgr.gameObject.activeSelf)
        {
            _UpgradeEffectResMgr.gameObject.SetActive(false);
            PlayUnlockEffect();
        }
        else if (Type == (int)BuildingType.Hospital && info.level == 1 && info.unlock == 1 && !Game.QuestMgr.IfFinishQuestById(1006))
        {
            PlayUnlockEffect();
        }
        else if ((Type == (int)BuildingType.BattleshipFactory && info.level == 1 && info.unlock == 1 && !Game.QuestMgr.IfFinishQuestById(1005)))
        {
            PlayUnlockEffect();
        }
        else if (Type == (int)BuildingType.CruiserShipFactory && info.level == 1 && info.unlock == 1 && !Game.QuestMgr.IfFinishQuestById(1008))
        {
            PlayUnlockEffect();
        }
    }

    /// <summary>
    /// 战列舰建造完成
    /// </summary>
    public void UpgradeEffectForBattleshipFactory()
    {
        // Lets outside code re-run the can-unlock check.
        CanUpgradeEffect();
    }

    private bool IsLottery = false;
    private void PlayUnlockEffect(bool IsLottery=false)
    {
        // Only schedules the effect. Update counts Frame down from 4 and calls PlayUnlockEffect2
        // when it reaches 0, which is on the fourth Update after this call. A second request
        // before then restarts the count.
        Frame = 4;
        this.IsLottery = IsLottery;
        StartPlayUnlockEffect = true;
    }

    private int Frame = 4;
    private bool StartPlayUnlockEffect = false;

    private void PlayUnlockEffect2()
    {
        // The request flag is cleared first so that Update does not call this again.
        StartPlayUnlockEffect = false;

        if (UnlockEffect == null)
        {
            GameObject go = (GameObject)GameAssetCache.LoadPrefab("WSParticleEffect/t_jiesuo_02");
            GameObject childgo = NGUITools.AddChild(this.gameObject, go);
            if (childgo != null)
            {UnlockEffect = childgo.GetComponentInChildren<ParticleSystem>();} 
        }

        if (UnlockEffect != null)
        {
            if (!UnlockEffect.transform.parent.gameObject.activeSelf)
            {
                UnlockEffect.transform.parent.gameObject.SetActive(true);
            }
            UnlockEffect.Stop();
            UnlockEffect.Play();
        }

        // The lottery variant moves the effect to (10, 0, 0), the same offset as the lottery lock
        // effect.
        if (IsLottery)
        {
            UnlockEffect.transform.localPosition = new Vector3(10f,0f,0f);
        }

        Invoke("UnDisplay", 5);
    }

    private void UnDisplay()
    {
        // Hides both the unlock effect and the update effect.
        if (UnlockEffect != null)
        {
            UnlockEffect.Stop();

            if (UnlockEffect.transform.parent.gameObject.activeSelf)
            {
                UnlockEffect.transform.parent.gameObject.SetActive(false);
            }
        }

        UnUpdateEffDisplay();
    }
    private void ShowCanFreeLotteryEffect()
    {
        // Lottery effect from role data: key 107 missing or 0 stops the effect. Key 107 equal to 1
        // with key 110 at 1 or more shows the free variant; any other value shows the non-free
        // variant.
        if (info.type == (int)BuildingType.LottoReplace)
        {
            GameDebug.Log("判断显示不显示", "MyDebug=");
            if (Singleton<Game>.Instance != null)
            {
                if (Singleton<Game>.Instance.RoleData.ContainsKey(107) == false)
                {
                    AnimationResCtrl.StopEffectLottery();
                    GameDebug.Log("不显示","MyDebug=");
                    return;
                }
                if (Singleton<Game>.Instance.RoleData[107] == 0)
                {
                    AnimationResCtrl.StopEffectLottery();
                    GameDebug.Log("不显示", "MyDebug=");
                    return;
                }
                //免费金额是0的，可以免费
                if (Singleton<Game>.Instance.RoleData[107] == 1 && Singleton<Game>.Instance.RoleData[110] >= 1)
                {
                    AnimationResCtrl.ShowEffectLottery(true);
                    GameDebug.Log("免费", "MyDebug=");
                }
                else//显示特效+显示时间倒计时
                {
                    AnimationResCtrl.ShowEffectLottery(false);
                    GameDebug.Log("！免费", "MyDebug=");
                }
                
            }
        }

    }

    private void AirItemAdd(PBItem Equip)
    {
        GetPlane();
    }

    private void AirOnACChanged(PBPlaneInfo info)
    {
        GetPlane();
    }

    private void AirItemDelete(int EquipId)
    {
        GetPlane();
    }

    private void ItemS2CUpdate(int itemId)
    {
        GetPlane();
    }

    private void GetPlane()
    {
        if (info == null)
        {
            return;
        }
        if (info.type != (int)BuildingType.AircraftFactory)
        {
            return;
        }
        // Aircraft factory marker: when planeInfo.opt is 0 it shows only while no forging queue
        // runs. Any other opt value always shows it.
        if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 0)
        {
            if (Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_FORGING) == null)
            {
                cityTextObjMesh.InitBuildingState(true, info.type, info.id);
            }
            else
            {
                cityTextObjMesh.InitBuildingState(false, info.type, info.id);
            }
        }
        else
        {
            cityTextObjMesh.InitBuildingState(true, info.type, info.id);
        }
    }

    #region 彩票建筑显示事件处理
    private void UpdateRoleDataAndInitGift()
    {
        if(info==null)
        {
            return;
        }
        // Trigger plots re-run Init with their stored info, so the base-level check in IfShow can
        // reveal them once it passes.
        if (info.type == (int)BuildingType.Trigger)
        {
            Init(info);
        }
        //建筑物文本也需要更新
        
        UpdateRoleData();
    }

    //彩票建筑是否锁定
    private bool LotteryLocked = false;
    //当彩票店没有激活的时候显示锁定的那个特效
    private GameObject CanUnlockEffectForLottery = null; 
    
    private void UpdateRoleData()
    {
        if (info == null)
        {
            return;
        }
        // Tracks the lottery's lock transition. While key 107 is 0 the plot is marked locked, and
        // once the CVBase level reaches argument 2 of config row 64 the lock effect is shown. The
        // first update that finds the key non-zero after being locked swaps in the unlock effect;
        // later updates do not repeat it.
        if (info.type == (int)BuildingType.LottoReplace)
        {
            if (Singleton<Game>.Instance.RoleData.ContainsKey(107) == false)
            {
                return;
            }
            if (Singleton<Game>.Instance.RoleData[107] == 0)
            {
                //当前建筑为被锁定，等待激活状态
                LotteryLocked = true;
                if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= int.Parse(ExlField_GameConfig.GetArg2(64)))
                {
                    ShowCanUnlockEffectForLottery();
                }                
            }
            else 
            {
                //当前建筑为已激活状态
                //展示解锁彩票的另一种解锁特效
                if (LotteryLocked == true)
                {
                    LotteryLocked = false;
                    ShowUnlockEffectForLottery();
                }
            }
            ShowCanFreeLotteryEffect();//判断是否可免费刷新
        }
    }
    /// <summary>
    /// 个人彩票建筑 显示锁定的特效
    /// </summary>
    private void ShowCanUnlockEffectForLottery()
    {
        //1,找到显示的特效并Load出来
        //2,设置为this.gameObject的子节点
        GameObject go = (GameObject)GameAssetCache.LoadPrefab("WSParticleEffect/t_jiesuo");
        // The prefab is loaded on every call but instantiated only once, so repeated role-data
        // updates keep a single lock effect.
        if(CanUnlockEffectForLottery==null)
        {
            CanUnlockEffectForLottery = NGUITools.AddChild(this.gameObject, go);
            //设置特效的位置,和建筑的红点的位置同步。
            CanUnlockEffectForLottery.transform.localPosition = new Vector3(10, 0, 0);        
        }    
    }

    private void ShowUnlockEffectForLottery()
    {
        if (CanUnlockEffectForLottery != null)
        {
            // DestroyImmediate removes the lock effect in this frame, and
            // Resources.UnloadUnusedAssets then frees assets that are no longer referenced. The
            // unlock effect follows through the usual frame countdown.
            Object.DestroyImmediate(CanUnlockEffectForLottery);
            Resources.UnloadUnusedAssets();
        }

        PlayUnlockEffect(true);
    }
    #endregion

    #region 战舰
    /// <summary>
    /// 巡洋舰
    /// </summary>
    private void GetCCShip()
    {
        // Ship factory marker: it is on when the unlocked factory has no queue of its kind and the
        // label's CanGetFlag is not 1, and off otherwise. The two methods below apply the same
        // rule to their own queues.
        if (info != null && info.type != (int)BuildingType.CruiserShipFactory)
        {
            return;
        }
        if (!GetIfUnlock())
        {
            return;
        }

        if (Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_CCSHIP) == null && cityTextObjMesh.CanGetFlag != 1)
        {
            cityTextObjMesh.InitBuildingState(true, info.type, info.id);
        }
        else
        {
            cityTextObjMesh.InitBuildingState(false, info.type, info.id);
        }
    }

    /// <summary>
    /// 战列舰
    /// </summary>
    private void GetBBShip()
    {
        if (info != null && info.type != (int)BuildingType.BattleshipFactory)
        {
            return;
        }
        if (!GetIfUnlock())
        {
            return;
        }
        if (Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BBSHIP) == null && cityTextObjMesh.CanGetFlag != 1)
        {
            cityTextObjMesh.InitBuildingState(true, info.type, info.id);
        }
        else
        {
            cityTextObjMesh.InitBuildingState(false, info.type, info.id);
        }
    }

    /// <summary>
    /// 驱逐舰
    /// </summary>
    private void GetDDShip()
    {
        if (info != null && info.type != (int)BuildingType.DestoryShipFactory)
        {
            return;
        }
        if (!GetIfUnlock())
        {
            return;
        }
        if (Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_DDSHIP) == null && cityTextObjMesh.CanGetFlag != 1)
        {
            cityTextObjMesh.InitBuildingState(true, info.type, info.id);
        }
        else
        {
            cityTextObjMesh.InitBuildingState(false, info.type, info.id);
        }
    }
    #endregion

    /// <summary>
    /// Click lock: a click clears it when it starts, and it is restored once the click has been
    /// handled, so a second click during handling is ignored.
    /// </summary>
    private bool _canOnClicking = true;
    private float delayTime = 0.1f;
    private float nextTime=0;
    private void Update()
    {
        // The resource check runs at most once per 0.1 s of real time, which Time.timeScale does
        // not affect. It only turns the collect button on, and it is skipped while the button
        // already shows or summary_time is not positive.
        if (Time.realtimeSinceStartup > nextTime)
        {
            nextTime = Time.realtimeSinceStartup + delayTime;
            switch (info.type)
            {
                case (int)BuildingType.NuclearReactor:
                    if (cityTextObjMesh != null && cityTextObjMesh.BuildingStateBtn.activeSelf == false && info.summary_time > 0)
                    {
                        GetNstateButton();
                    }
                    break;
                case (int)BuildingType.OilRig:
                    if (cityTextObjMesh != null && cityTextObjMesh.BuildingStateBtn.activeSelf == false && info.summary_time > 0)
                    {
                        GetOstateButton();
                    }
                    break;
                case (int)BuildingType.PowerPlant:
                    if (cityTextObjMesh != null && cityTextObjMesh.BuildingStateBtn.activeSelf == false && info.summary_time > 0)
                    {
                        GetPstateButton();
                    }
                    break;
            }
        }
        // The unlock-effect countdown runs every frame, not on the 0.1 s throttle.
        if (StartPlayUnlockEffect == true)
        {
            Frame--;
            if (Frame <= 0)
            {
                PlayUnlockEffect2();
            }
        }
        
    }

    /// <summary>
    /// Defaults used until config row 99 is read. The curLimiteTime fields start at -1, so any
    /// non-negative elapsed time passes the checks before initResValueTime has run once.
    /// </summary>
    private float limiteTime = 300;
    private float N_limite = 1;
    private float O_limite = 1;
    private float P_limite = 1;
    private float curLimiteTime_N = -1;
    private float curLimiteTime_O = -1;
    private float curLimiteTime_P = -1;
    private void initResValueTime()
    {
        // Computes, per resource type, how long after summary_time the collect marker should
        // appear. Type 0 and the special plots listed below skip the computation and keep the
        // previous limits.
        if (info.type == 0)
        {
            return;
        }
        if (info.type == (int)BuildingType.Trigger || info.type == (int)BuildingType.PvpActivity || info.type == (int)BuildingType.Alliance
            || info.type == (int)BuildingType.FleetCard || info.type == (int)BuildingType.UniqueSteel
            || info.type == (int)BuildingType.LottoReplace || info.type == (int)BuildingType.UrgentRecruit)
        {
            return;
        }

        // Config row 99 gives the base time in Arg1 and the limits for N in Arg4, O in Arg3 and P
        // in Arg2.
        ExlRow limiteLine = ExlDataMgr.GameConfig.GetRowById(99);
        if (limiteLine != null)
        {
            limiteTime = float.Parse(limiteLine.GetRowField(ExlField_GameConfig.Arg1).ToString());
            N_limite = float.Parse(limiteLine.GetRowField(ExlField_GameConfig.Arg4).ToString());
            O_limite = float.Parse(limiteLine.GetRowField(ExlField_GameConfig.Arg3).ToString());
            P_limite = float.Parse(limiteLine.GetRowField(ExlField_GameConfig.Arg2).ToString());
        }
        // The building and upgrade table rows are looked up once and then kept. The level row is
        // looked up again on every call, so it follows the current level.
        if (buildingLine == null)
        {
            buildingLine = ExlDataMgr.Building.GetRowById(info.type);
        }
        string strUpgrade = string.Empty;
        if (buildingLine != null)
        {
            strUpgrade = (string)buildingLine.GetRowField(ExlField_Building.Upgrade);
        }
        if (upgradeData == null)
        {
            upgradeData = ExlDataMgr.GetDataByName(strUpgrade);
        }

        if (upgradeData != null)
        {
            upgradeLine = upgradeData.GetRowById(info.level);
        }
        
        
        // Only the three resource types read field 16 of the level row and a boost. For all other
        // types resNum stays 0.
        int resNum = 0;
        int boosts = 1;
        switch ((BuildingType)info.type)
        {
            case BuildingType.PowerPlant:

                resNum = (int)upgradeLine.GetRowField(16);
                boosts = Game.RoleBoostsBufferMgr.CommonBufferBoosts(8);
                break;
            case BuildingType.OilRig:

                resNum = (int)upgradeLine.GetRowField(16);
                boosts = Game.RoleBoostsBufferMgr.CommonBufferBoosts(9);
                break;
            case BuildingType.NuclearReactor:

                resNum = (int)upgradeLine.GetRowField(16);
                boosts = Game.RoleBoostsBufferMgr.CommonBufferBoosts(11);
                break;
        }
        // Per-second yield is the hourly table value scaled by the boost. `boosts / 10000f` is a
        // fraction, so a boost under 10000 still counts. For example, resNum 3600 with
        // boosts 10000 gives 3600 * 2 / 3600 = 2 per second.
        float O_value = (long)(resNum * ((boosts / 10000f) + 1)) / 3600f;
        // The cast to long drops the fraction before the division by 3600: resNum 100 with boosts
        // 2500 gives 125 / 3600. All three values use the same resNum and boosts, and each
        // building only uses the one for its own type.
        float P_value = (long)(resNum * ((boosts / 10000f) + 1)) / 3600f;
        float N_value = (long)(resNum * ((boosts / 10000f) + 1)) / 3600f;
        // When the yield over limiteTime exceeds the limit, the wait is limiteTime; otherwise it
        // is the time needed to reach the limit. For example, a yield of 0.5 with limiteTime 300
        // and limit 1000 gives 150, which is not above 1000, so the wait is 1000 / 0.5 = 2000.
        // With zero yield and a positive limit the division gives positive infinity, and the
        // marker never appears.
        if (P_value * limiteTime > P_limite)
        {
            curLimiteTime_P = limiteTime;
        }
        else
        {
            curLimiteTime_P = P_limite / P_value;
        }
        if (O_value * limiteTime > O_limite)
        {
            curLimiteTime_O = limiteTime;
        }
        else
        {
            curLimiteTime_O = O_limite / O_value;
        }
        if (N_value * limiteTime > N_limite)
        {
            curLimiteTime_N =limiteTime;
        }
        else
        {
            curLimiteTime_N =N_limite / N_value;
        }

    }

    public void updateResStateButton(S2CBuildingInfo info)
    {
        // Resource updates may carry another building's info, so the stored info is replaced only
        // when none is set or the types match. The limits are then recomputed.
        if (this.info == null)
        {
            this.info = info;
        }
        else if (info.type == this.info.type)
        {
            this.info = info;
        }
        initResValueTime();
        // Unless the label reports IsClickGet, a resource building's marker is refreshed while its
        // collect button is hidden and the incoming summary_time is positive.
        if (cityTextObjMesh != null && ((!cityTextObjMesh.IsClickGet)))
        {
            switch (this.info.type)
            {
                case (int)BuildingType.NuclearReactor:
                    if (cityTextObjMesh != null && cityTextObjMesh.BuildingStateBtn.activeSelf == false && info.summary_time > 0)
                    {
                        UraniumResBuildState();
                    }
                    break;
                case (int)BuildingType.OilRig:
                    if (cityTextObjMesh != null && cityTextObjMesh.BuildingStateBtn.activeSelf == false && info.summary_time > 0)
                    {
                        OilResBuildState();
                    }
                    break;
                case (int)BuildingType.PowerPlant:
                    if (cityTextObjMesh != null && cityTextObjMesh.BuildingStateBtn.activeSelf == false && info.summary_time > 0)
                    {
                        ElectricResBuildState();
                    }
                    break;
            }
        }
        
    }
    /// <summary>
    /// 在生活实验室被重置的时候，跟新参考时间
    /// </summary>
    public void reSetInfoTime()
    {
       
        // Stores the same server-time expression that the state checks compare against, which
        // restarts the countdown to the collect marker.
        info.summary_time = (int)(Game.GetServerTimeSeconds() / 1000);
       
    }

    /// <summary>
    /// 铀资源收取状态按钮
    /// </summary>
    private void GetNstateButton()
    {
        // Collect-button rule for the reactor: after the base-level check, once the elapsed time
        // reaches curLimiteTime_N and summary_time is positive, the label's resource button is
        // shown and GetResourceNumEffect's LastLandId is reset to 0. It never hides the button.
        // GetOstateButton and GetPstateButton repeat this for their own types.
        if (info == null || info.type != (int)BuildingType.NuclearReactor)
        {
            return;
        }
        if (cityTextObjMesh == null)
        {
            return;
        }
        int baselevel = 0;
        if (Game.CityMgr.GetBuildingInfoById(1) != null)
        {
            baselevel = Game.CityMgr.GetBuildingInfoById(1).level;
        }
        if (baselevel < int.Parse(ExlField_GameConfig.GetArg2(121)))
        {
            return;
        }
        int nowtime = (int)(Game.GetServerTimeSeconds() / 1000);
        if (nowtime - info.summary_time >= curLimiteTime_N&&info.summary_time>0)
        {
            if(GetResourceNumEffect.Instance != null)
            {GetResourceNumEffect.Instance.LastLandId = 0;}
            cityTextObjMesh.InitResState(true);
        }
    }
    /// <summary>
    /// 中子资源收取状态按钮
    /// </summary>
    private void GetOstateButton()
    {
        if (info == null || info.type != (int)BuildingType.OilRig)
        {
            return;
        }
        if (cityTextObjMesh == null)
        {
            return;
        }
        int baselevel = 0;
        if (Game.CityMgr.GetBuildingInfoById(1) != null)
        {
            baselevel = Game.CityMgr.GetBuildingInfoById(1).level;
        }
        if (baselevel < int.Parse(ExlField_GameConfig.GetArg2(121)))
        {
            return;
        }
        int nowtime = (int)(Game.GetServerTimeSeconds() / 1000);
        if (nowtime - info.summary_time >= curLimiteTime_O && info.summary_time > 0)
        {
            if(GetResourceNumEffect.Instance!=null)
            {GetResourceNumEffect.Instance.LastLandId = 0;}
            cityTextObjMesh.InitResState(true);
        }
    }

    /// <summary>
    /// 矿石资源收取状态按钮
    /// </summary>
    private void GetPstateButton()
    {   
        if(info == null || info.type != (int)BuildingType.PowerPlant)
        {
            return;
        }
        if (cityTextObjMesh == null)
        {
            return;
        }
        int baselevel = 0;
        if (Game.CityMgr.GetBuildingInfoById(1) != null)
        {
            baselevel = Game.CityMgr.GetBuildingInfoById(1).level;
        }
        if (baselevel < int.Parse(ExlField_GameConfig.GetArg2(121)))
        {
            return;
        }
        int nowtime = (int)(Game.GetServerTimeSeconds() / 1000);
        if (nowtime - info.summary_time >= curLimiteTime_P && info.summary_time > 0)
        {
            if(GetResourceNumEffect.Instance!=null)
            {GetResourceNumEffect.Instance.LastLandId = 0;}
            cityTextObjMesh.InitResState(true);
        }

    }

    //建筑升级
    public void LevelUpProcess(bool levelUp)
    {
        // Below the main-city level in argument 3 of config row 121, the upgrade marker is limited
        // to the building that AjustQuest currently targets, and its value is rechecked against
        // the queue and UpgradeState. When AjustQuest has no instance that filter is skipped. At
        // or above that level, levelUp is shown as passed. Locked or empty plots never show it.
        if (Game.CityMgr.MainCityInfo != null &&
            Game.CityMgr.GetBuildingInfoById(1).level < int.Parse(ExlField_GameConfig.GetArg3(121)))
        {
            if (_unlock == 0 || _is_empty)
            {
                cityTextObjMesh.InitUpgrede(false);
                return;
            }
            if (AjustQuest.Instance != null)
            {
                if (AjustQuest.Instance.TargetMgr == null || AjustQuest.Instance.TargetMgr.ID == -1 || AjustQuest.Instance.TargetMgr.ID != ID)
                {
                    cityTextObjMesh.InitUpgrede(false);
                    return;
                }
            }
            if (levelUp)
            {
                cityTextObjMesh.InitUpgrede(CheckQueueTime() && CityBuildingUIMgr.UpgradeState(info));
            }
            else
            {
                cityTextObjMesh.InitUpgrede(false);
            }
            
        }
        else
        {
            if (_unlock == 0 || _is_empty)
            {
                cityTextObjMesh.InitUpgrede(false);
                return;
            }
            cityTextObjMesh.InitUpgrede(levelUp);
        }
    }

    #region 科技建筑升级处理

    private bool JugdeReseach()
    {
        // Returns false while a science queue runs; otherwise the answer comes from AcademyMgr.
        if (Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_SCIENCE) != null)
        {
            return false;
        }
        return Game.AcademyMgr.GetIfCanResearch();
    }

    /// <summary>
    /// 升级研究处理
    /// </summary>
    /// <param name="researchProcess"></param>
    public void ReseachProcess(bool researchProcess)
    {
        // Academy only. Locked plots and the negative case call InitBuildingState with type 0
        // instead of the academy type.
        if (info.type != (int)BuildingType.Academy)
        {
            return;
        }
        if (info.unlock == 0)
        {
            cityTextObjMesh.InitBuildingState(false, 0, info.id);
            return;
        }
        if (researchProcess && Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_SCIENCE) == null)
        {
            cityTextObjMesh.InitBuildingState(true, info.type, info.id);
        }
        else
        {
            cityTextObjMesh.InitBuildingState(false, 0, info.id);
        }
    }
    #endregion
    #region 队列信息
    public void ShowBuildingTimeList(PBQueueTimeInfo info)
    {
        // Building queues are matched to this plot by their first argument and ID, and every other
        // queue kind by Type. A matching entry with zero or negative duration hides a visible
        // timer; otherwise the timer is shown and loaded with the entry. Unmatched kinds are
        // ignored, and nothing happens before SetBuildingTime has cached the list.
        if (cityBuildingTimeList != null)
        {
            switch ((QueueTimeType)info.type)
            {
                case QueueTimeType.QUEUE_BUILDING://建造
                    if (int.Parse(info.args.values[0]) == ID)
                    {
                        if (info.endTime - info.beginTime <= 0 && cityBuildingTimeList.gameObject.activeSelf)
                        {
                            cityBuildingTimeList.gameObject.SetActive(false);
                        }
                        else
                        {
                            cityBuildingTimeList.gameObject.SetActive(true);
                            cityBuildingTimeList.InitTimeInfo(info);
                        }
                    }
                    break;
                case QueueTimeType.QUEUE_SCIENCE://research
                    if (Type == (int)BuildingType.Academy)
                    {
                        if (info.endTime - info.beginTime <= 0 && cityBuildingTimeList.gameObject.activeSelf)
                        {
                            cityBuildingTimeList.gameObject.SetActive(false);
                        }
                        else
                        {
                            cityBuildingTimeList.gameObject.SetActive(true);
                            cityBuildingTimeList.InitTimeInfo(info);
                        }
                    }
                    break;
                case QueueTimeType.QUEUE_HEALING://healing
                    if (Type == (int)BuildingType.Hospital)
                    {
                        if (info.endTime - info.beginTime <= 0 && cityBuildingTimeList.gameObject.activeSelf)
                        {
                            cityBuildingTimeList.gameObject.SetActive(false);
                        }
                        else
                        {
                            cityBuildingTimeList.gameObject.SetActive(true);
                            cityBuildingTimeList.InitTimeInfo(info);
                        }
                    }
                    break;
                case QueueTimeType.QUEUE_FORGING://forging
                    if (Type == (int)BuildingType.AircraftFactory)
                    {
                        if (info.endTime - info.beginTime <= 0 && cityBuildingTimeList.gameObject.activeSelf)
                        {
                            cityBuildingTimeList.gameObject.SetActive(false);
                        }
                        else
                        {
                            cityBuildingTimeList.gameObject.SetActive(true);
                            cityBuildingTimeList.InitTimeInfo(info);
                        }
                    }
                    break;
                case QueueTimeType.QUEUE_CCSHIP://製造巡洋舰队列
                    if (Type == (int)BuildingType.CruiserShipFactory)
                    {
                        if (info.endTime - info.beginTime <= 0 && cityBuildingTimeList.gameObject.activeSelf)
                        {
                            cityBuildingTimeList.gameObject.SetActive(false);
                        }
                        else
                        {
                            cityBuildingTimeList.gameObject.SetActive(true);
                            cityBuildingTimeList.InitTimeInfo(info);
                        }
                    }
                    break;
                case QueueTimeType.QUEUE_BBSHIP://製造战列舰队列
                    if (Type == (int)BuildingType.BattleshipFactory)
                    {
                        if (info.endTime - info.beginTime <= 0 && cityBuildingTimeList.gameObject.activeSelf)
                        {
                            cityBuildingTimeList.gameObject.SetActive(false);
                        }
                        else
                        {
                            cityBuildingTimeList.gameObject.SetActive(true);
                            cityBuildingTimeList.InitTimeInfo(info);
                        }
                    }
                    break;
                case QueueTimeType.QUEUE_DDSHIP://製造驱逐舰队列
                    if (Type == (int)BuildingType.DestoryShipFactory)
                    {
                        if (info.endTime - info.beginTime <= 0 && cityBuildingTimeList.gameObject.activeSelf)
                        {
                            cityBuildingTimeList.gameObject.SetActive(false);
                        }
                        else
                        {
                            cityBuildingTimeList.gameObject.SetActive(true);
                            cityBuildingTimeList.InitTimeInfo(info);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }
    #endregion
    
    #region 城市建筑触发
    /// <summary>
    /// 判断显示不显示集结广播塔
    /// </summary>
    /// <returns></returns>
    private bool IfShow()
    {
        // True once the CVBase level reaches argument 1 of config row 121. It decides whether the
        // Trigger plot is shown and whether it reacts to clicks.
        int baseLV = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        if (baseLV < int.Parse(ExlField_GameConfig.GetArg1(121)))
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    private void OnBuildingClicked()
    {
        // Target of UIButtonMessage on the building object. FleetCard clicks are dropped while the
        // guide reports ISGuideforExit, hidden Trigger plots ignore clicks, and a click in
        // progress blocks new ones.
        if (Type == (int)BuildingType.FleetCard)
        {
            if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit())
            {
                return;
            }
        }
        if (Type == (int)BuildingType.Trigger && IfShow() == false)
        {
            return;
        }
        if (_canOnClicking == false)
        {
            return;
        }
        OnClickEffect();
    }

    private void OnClickEffect()
    {
        // Opens the back panel, locks clicks and sets _InvokeBegin before the callback runs.
        BackPanel.Open();
        _canOnClicking = false;
        _InvokeBegin = true;
        int clickEffectId = 0;
        // Resource buildings take their click effect from the building type, other plots from the
        // space ID.
        if (Type == (int)BuildingType.NuclearReactor || Type == (int)BuildingType.OilRig || Type == (int)BuildingType.PowerPlant)     //资源点
        {
            clickEffectId = ExlField_Building.GetClickEffectId(Type);
        }
        else
        {
            clickEffectId = ExlField_CitySpace.GetClickEffectId(ID);
        }
        // After a land click the cached effect object is destroyed and a new one is built;
        // otherwise the existing one is switched to the new id.
        if (isLastSpace)
        {
            if (_clickEffectResMgr != null)
            {
                Destroy(_clickEffectResMgr.gameObject);
                _clickEffectResMgr = null;
            }
            isLastSpace = false;
        }
        if (_clickEffectResMgr == null)
        {
            _clickEffectResMgr = ResourceAddMgr.AddRes(this.gameObject, clickEffectId);
        }
        else
        {
            _clickEffectResMgr.SetRes(clickEffectId);
            _clickEffectResMgr.gameObject.SetActive(true);
        }
        // The effect is hidden 0.15 s later, while the callback runs straight away.
        Invoke("ClickEffectShow", 0.15f);
        OnClickEffectCallback();
    }

    private void ClickEffectShow()
    {
        if (_clickEffectResMgr != null)
        {
            _clickEffectResMgr.gameObject.SetActive(false);
        }
    }

    private bool _InvokeBegin;
    private void OnClickEffectCallback()
    {
        // _InvokeBegin is cleared first, so on an unlocked plot reached from OnClickEffect the
        // check below passes and the building UI opens. It is set again while
        // CommonBuildingClicked runs.
        _InvokeBegin = false;

        if (info.unlock == 0)
        {
            BackPanel.Close();
            // A locked plot is unlocked through the server when the required building is unlocked
            // at the required level and the quest, if any, is finished. A missing building
            // prerequisite and a missing quest push different messages, and clicks are re-enabled
            // either way.
            if ((Game.CityMgr.BuildLevel((BuildingType)needBuildingId) >= needBuildingLv && Game.CityMgr.IfUnlock((BuildingType)needBuildingId)) && (NeedQuest <= 0 || Game.QuestMgr.IfFinishQuestById(NeedQuest)))
            {
                GameSendMsg.C2SUnlockLand(info.id);
                Game.C2CGuide();
            }
            else if (Game.CityMgr.BuildLevel((BuildingType)needBuildingId) < needBuildingLv || !Game.CityMgr.IfUnlock((BuildingType)needBuildingId))
            {
                //解锁文字提醒
                Singleton<MessageTotalMgr>.Instance.PushMessage(-20012, false, Type, needBuildingId, needBuildingLv);
            }
            else
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-11021, false, NeedQuest);
            }
            _canOnClicking = true;


        }
        else
        {
            if (!_canOnClicking && !_InvokeBegin)
            {
                _InvokeBegin = true;
                CommonBuildingClicked();
            }
            else
            {
                BackPanel.Close();
            }
        }
    }
    #endregion

    #region 共用的区域
    private AnimationRes _AnimationRes;
    /// <summary>
    /// Fetches the AnimationRes on this object, or adds one, on first use, so Init can call into it
    /// without setup.
    /// </summary>
    private AnimationRes AnimationResCtrl
    {
        get
        {
            if(_AnimationRes == null)
            {
                _AnimationRes = base.gameObject.GetComponent<AnimationRes>();
            }           
            if (_AnimationRes == null)
            {
                _AnimationRes = base.gameObject.AddComponent<AnimationRes>();
            }
            return _AnimationRes;
        }
    }
    #endregion
    
    /// <summary>
    /// 建筑物的基础点击群
    /// </summary>
    private void CommonBuildingClicked()
    {
        // Clicks are re-enabled only after the panel dispatch has returned.
        CommonBuildingClickedProcess();
        _canOnClicking = true;
        _InvokeBegin = false;
    }

    public void CommonBuildingClickedProcess()
    {
        // Marking the last click as a building makes the next land click rebuild its click effect.
        // The click sound comes from the Building table.
        isLastBuilding = true;
        string clickMusic = ExlDataMgr.Building.GetField(info.type, ExlField_Building.ClickMusic).ToString();
        AudioClip audio = GameAssetCache.LoadAudioClip(clickMusic);
        if (audio != null)
            BackSoundMgr.Instance.SoundRes.PlayOneShot(audio);
        if (info.type == (int)BuildingType.PvpActivity)
        {
            this.gameObject.GetComponentInChildren<ActivityEnter>().EnterEvent();
            BackPanel.Close();
        }
        else if (info.type == (int)BuildingType.Alliance)
        {
            // Without an alliance the join panel opens, plus the tip when role data key 101 is 0.
            // With an alliance the main alliance panel opens.
            if (!Game.AlliancesMgr.AllianceState)
            {
                WorldUIMain.Instance.OpenMainFuncUIPanelBase("Prefabs/Alliance/AllianceJoinUI");
                //需求：都没有军团的情况下，这个提示面板需要弹出。
                if (!Game.AlliancesMgr.AllianceState && Singleton<Game>.Instance.RoleData[101] == 0)
                {
                    //在NGUITools.AddChild里会实例化AllianceJoinTipUI预制体
                    GameObject obj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinTipUI");
                    GameObject bobj = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, obj);
                    bobj.GetComponent<AllianceJoinTipUI>().InitAllianceTipUI(true);
                }
            }
            else
            {
                WorldUIMain.Instance.OpenMainFuncUIPanelBase("Prefabs/Alliance/AllianceMainUI");
            }

            BackPanel.Close();
        }
        else if (info.type == (int)BuildingType.Trigger)
        {
            this.gameObject.GetComponentInChildren<RewardUI>().GetReward();
            BackPanel.Close();
        }
        else if (info.type == (int)BuildingType.FleetCard)
        {
            WorldUIMain.Instance.OpenUIWindowBase("Prefabs/FleetCard/FleetCardUI", 0);
        }
        else if (info.type == (int)BuildingType.LottoReplace)
        {
            BackPanel.Close();
            // Key 107 at 0 means the lottery plot is still locked. Once CVBase reaches argument 2
            // of config row 64 it asks the server to unlock it; before that it shows the level
            // requirement. Otherwise the lottery panel opens with its own sound.
            if (Singleton<Game>.Instance.RoleData[107] == 0)
            {
                int lv = int.Parse(ExlField_GameConfig.GetArg2(64));
                if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= lv)
                {
                    GameSendMsg.C2SUnlockLottery();
                }
                else
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-20012, false, Type, 1,lv);
                }
            }
            else
            {
                ComponentBase res = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Lottery/LotteryUI", 0);
                LotteryUI ui;
                if (res != null)
                {
                    ui = (LotteryUI)res;
                    ui.InitLottery();
                }
                AudioClip audio2 = GameAssetCache.LoadAudioClip("Musics/gnmusic/GongNeng/LotteryBuilding");
                if (audio2 != null)
                    BackSoundMgr.Instance.SoundRes.PlayOneShot(audio2);
            }
        }
        else if (info.type == (int)BuildingType.UrgentRecruit)
        {
            BackPanel.Close();
            Singleton<MessageTotalMgr>.Instance.PushMessage(-13115, false);
        }
         else
        {
            
            // A level 1 building in state 2 opens the requirement window instead of its own panel.
            if (info.level == 1 && info.state == 2)
            {
                //需求：点击建造中的建筑时不弹窗
                BackPanel.Close();
                BuildingInfo tempInfo = new BuildingInfo();
                tempInfo.BuildingName = ExlField_Building.GetBuildingName(info.type);
                tempInfo.BuildingType = info.type;

                ComponentBase res = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/CityUI/BuildingRequirementUI ", 0);
                if (res == null)
                {
                    return;
                }
                ((BuildRequirementUI)res).Init(info, BuildingCreateOrUpgradeState.ENormal, tempInfo);
                return;
            }
            else if (cityBuildingDict != null)
            {
                //点击部分建筑物体弹窗
                string openui = null;
                cityBuildingDict.TryGetValue((BuildingType)info.type, out openui);
                if (!string.IsNullOrEmpty(openui))
                {
                    int lv = int.Parse(ExlField_GameConfig.GetArg1(79));
                    int baseLV = Game.CityMgr.BuildLevel(BuildingType.CVBase);
                    // The dock shows the alliance join tip instead of its panel while the base
                    // level is at or below argument 1 of config row 79 and there is no alliance.
                    if (info.type == (int)BuildingType.Dock && baseLV <= lv && !Game.AlliancesMgr.AllianceState)
                    {
                        //在NGUITools.AddChild里会实例化AllianceJoinTipUI预制体
                        GameObject obj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinTipUI");
                        GameObject bobj = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, obj);
                        BackPanel.Close();
                        return;
                    }

                    ComponentBase res = WorldUIMain.Instance.OpenCommonUIPanelBase(openui, 0);

                    if (res == null)
                    {
                        return;
                    }
                    // Each type is cast to the panel type its prefab holds. An unlisted type opens
                    // the panel without an init call.
                    switch ((BuildingType)info.type)
                    {
                        case BuildingType.NuclearReactor:
                        case BuildingType.OilRig:
                        case BuildingType.PowerPlant:
                        case BuildingType.Villa:
                        case BuildingType.Quarry:
                            ((ResourceBuildingMgr)res).Init(info);
                            break;
                        case BuildingType.Radar:
                            ((WatchTowerMain)res).Init(info);
                            break;
                        case BuildingType.Barracks:
                        case BuildingType.shipyard:
                            ((DockyardUI)res).Init(info);
                            break;
                        case BuildingType.WarshipLab:
                            ((WarshipAcademyUI)res).Init(info);
                            break;
                        case BuildingType.ImprovedLab:
                            ((StrengthenAcademyUI)res).Init(info);
                            break;
                        case BuildingType.Dock:
                            ((DockUI)res).Init(info);
                            break;
                        case BuildingType.ArtiDock:
                            ((DockArtiUI)res).Init(info);
                            break;
                        case BuildingType.Storehouse:
                            ((StoreHouseUI)res).InitStoreHouse(info);
                            break;
                        case BuildingType.AircraftFactory:
                            ((AirPlaneUI)res).Init(info);
                            break;
                        case BuildingType.Marketplace:
                            ((MarketplaceUI)res).InitMarketplace(info);
                            break;
                        case BuildingType.ArmTower:
                            ((HallOfWarUI)res).InitHallWarUI(info);
                            break;
                        //战斗中心
                        case BuildingType.CVBase:
                            ((CVBaseUI)res).InitStrongholdUI(info);
                            break;
                        case BuildingType.BattleshipFactory:
                        case BuildingType.CruiserShipFactory:
                        case BuildingType.DestoryShipFactory:
                            ((ShipFactoryUI)res).Init(info);
                            break;
                        default:
                            break;
                    }
                }
            }

        }

        // The early returns above skip this, so the weak guide is not updated for the requirement
        // window, the dock tip or a missing panel.
        WorldUIMain.WeakGuideBuildingID = info.type;
        WorldUIMain.Instance.OpenWeakGuide();
    }


    bool isLastSpace = false;
    bool isLastBuilding = false;
    private void OnSpaceClicked()  //土地
    {
        // Follows the same steps as OnClickEffect: it locks clicks, rebuilds the click effect
        // after a building click, plays a fixed button sound and runs the callback immediately.
        if (info != null && _canOnClicking)
        {
            _canOnClicking = false;
            BackPanel.Open();
            int clickEffectId = ExlField_CitySpace.GetClickEffectId(ID);
            if (isLastBuilding)
            {
                if (_clickEffectResMgr != null)
                {
                    Destroy(_clickEffectResMgr.gameObject);
                    _clickEffectResMgr = null;
                }
                isLastBuilding = false;
            }
            if (_clickEffectResMgr == null)
            {
                _clickEffectResMgr = ResourceAddMgr.AddRes(this.gameObject, clickEffectId);
            }
            else
            {
                _clickEffectResMgr.SetRes(clickEffectId);
                _clickEffectResMgr.gameObject.SetActive(true);
            }
            AudioClip audio = GameAssetCache.LoadAudioClip("MusicClient/anniu01");
            BackSoundMgr.Instance.SoundRes.PlayOneShot(audio);
            OnSpaceClickedEffectCallback();

        }
    }
    private void OnSpaceClickedEffectCallback()
    {
        // Unlike the building path, the click effect is hidden at once.
        if (_clickEffectResMgr != null)
        {
            _clickEffectResMgr.gameObject.SetActive(false);
        }
        // A locked plot tries the same unlock as buildings and adds a 5 s loading overlay. A
        // missing building prerequisite is reported only when needBuildingId is set, and it may
        // advance the guide.
        if (info.unlock == 0)
        {
            BackPanel.Close();
            if ((Game.CityMgr.BuildLevel((BuildingType)needBuildingId) >= needBuildingLv && Game.CityMgr.IfUnlock((BuildingType)needBuildingId)) && (NeedQuest <= 0 || Game.QuestMgr.IfFinishQuestById(NeedQuest)))
            {
                GameSendMsg.C2SUnlockLand(info.id);
                LittleLoading.Open(5.0f);
                Game.C2CGuide();
            }
            else if (needBuildingId >= 0 && (Game.CityMgr.BuildLevel((BuildingType)needBuildingId) < needBuildingLv || !Game.CityMgr.IfUnlock((BuildingType)needBuildingId)))
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120035, false, needBuildingId, needBuildingLv);
                if (UIGuideMgr.gettype() && UIGuideMgr.Instance != null)
                {
                    Game.C2CGuide();
                }
            }
            else
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-11021, false, NeedQuest);
            }
            _canOnClicking = true;
        }
        else
        {
            // An unlocked plot opens the building list while the click lock is still held.
            if (!_canOnClicking)
            {
                OnSpaceClickedProcess();
            }
        }
        WorldUIMain.WeakGuideBuildingID = 0;
        WorldUIMain.Instance.OpenWeakGuide();
    }

    private void OnSpaceClickedProcessCallback()
    {

    }

    public void OnSpaceClickedProcess()
    {
        // Restores clicks, marks the last click as land, and opens the building list for this
        // space type and plot id.
        BackPanel.Close();
        _canOnClicking = true;
        isLastSpace = true;
        ComponentBase res = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/CityUI/BuildingListUI", 0);
        if (res == null)
        {
            return;
        }
        
        ((CityBuildingListUIMgr)res).Initial(spaceType, info.id);

    }

    #region 音乐
    public string GetAudioClipName(int buildType)
    {
        // Returns null when the Building table has no row for the type. Init stores the result as
        // the level music name.
        ExlRow row = ExlDataMgr.Building.GetRowById(buildType);
        if (row == null)
            return null;
        return row.GetRowField(ExlField_Building.LevelMusic).ToString();
    }

    public AudioClip GetAudioClip(string clipName)
    {
        // A null or empty name returns null without touching the asset cache.
        if (string.IsNullOrEmpty(clipName))
        {
            return null;
        }

        return GameAssetCache.LoadAudioClip(clipName);
    }
    #endregion

    #region 共用标示位
    private bool isCC = false;
    private bool isBB = false;
    private bool isDD = false;


    #endregion


    
    #region 建筑资源数量产出
    private float stoneAdd = 0;
    private float woodAdd = 0;
    private float silverAdd = 0;
    
    bool isInitResValue = false;  


    

    #endregion
}
