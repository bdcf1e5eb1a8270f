/*
 * Drives a ship yard window. Init stores the building record, builds the title bar, switches to
 * the ship tab and fills a centred scroll list with one pooled ShipFactoryList entry per Ship
 * table row whose ship id is at most 15 and whose ship type matches the building: type 31 takes
 * ship type 1, 32 takes 2 and 33 takes 3. Entries are kept twice, in the same order: WarShipList
 * is zero-based and Children is keyed from 1, so Children[k] is the object of WarShipList[k-1].
 * When the centring settles on an entry, InitPlane asks that entry for its info and updates the
 * arrow buttons, and SetInfoShow switches the right side between the unlocked and locked panels.
 * Game events added in OnEnable and removed in OnDisable refresh the entries, the building data
 * and the guide finger, which JudgeGuide and StartGuide tie to one quest per building type.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;


public class ShipFactoryUI : ComponentBase
{
    /// <summary>
    /// Guide finger, shown or hidden only through SetGuide; if it is unassigned, every guide call
    /// does nothing.
    /// </summary>
    public GameObject GuideFingerObj;

    /// <summary>
    /// Ship id of the entry last passed to SetInfoShow; it is handed to whichever right-side panel
    /// is shown.
    /// </summary>
    private int curShipId = 0;
    public GameObject WarShipListParents;
    public UICenterOnChild uiCenterOnChild;
    public GameObject ShipFactoryPanel;
    public GameObject ShipFactoryPanelBg;
    public GameObject ShipFactoryArrowPanel;
    public GameObject UpdatePanel;
    public GameObject LeftShipBtn;
    public GameObject RightShipBtn;
    public UISprite ShipListBg;//端分背景色
    public CVSortSpColor ShipListBgColor;//上边分割线颜色
    public UITexture ShipListQuan;//泉水颜色
    public ShipFactoryWarShipUnLock ShipUnLockPanel;//已经解锁的飞机显示
    public ShipFactoryWarShipLock ShipLockPanel;//没有解锁的飞机显示
    public GameObject ShipBottomAnchor;//把撤消升级按钮加到要初始化的按钮界面
    public GameObject UnlockBottomParent;//已经解锁升级界面的按钮位置
    public GameObject LockBottomParent;//没有解锁升级界面的按钮位置
    /// <summary>
    /// Whether the entry last passed to SetInfoShow was unlocked.
    /// </summary>
    bool curIsUnlock = false;
    private GameObject ListPrefab;
    /// <summary>
    /// Active list entries in table order, rebuilt by InitWarShip; GetInitIndex and
    /// GetInitIndexById count positions in this list.
    /// </summary>
    private List<ShipFactoryList> WarShipList = new List<ShipFactoryList>();
    /// <summary>
    /// The same entries keyed from 1 in table order. GetIndex, the arrow buttons and InitPosition
    /// use these keys, so a key is one more than the entry's WarShipList position.
    /// </summary>
    private Dictionary<int, GameObject> Children = new Dictionary<int, GameObject>();
    private BuildingUpItemList buildingUpdateMgr;
    private GameObject BuildingUpdatePrefab;
    /// <summary>
    /// Building record given to Init and refreshed by Instance_MainCityDataEvt; its type decides
    /// which ships are listed and which guide quest applies.
    /// </summary>
    private S2CBuildingInfo info;
    public GameObject CenterWarShipAtt;//中间飞机的简介
    public UIRadioButton[] Buttons;
    private GameObject NeedItem;
    [HideInInspector]
    public bool shipRefresh = true;
    /// <summary>
    /// Seconds left on a countdown that Update lowers in unscaled real time and clamps at zero.
    /// </summary>
    float springCountDown = 0;
    [HideInInspector]
    public bool isSpringFinish = false;
    private GameObject titlePrefab;
    private CommonUITitle uiTitle;

    [HideInInspector]
    public QueueTimeBuildList QueueTimeBottom;
    public GameObject ShipDesPanel;

    /// <summary>
    /// Set by JudgeGuide and cleared by CancleEffect; while it is false, StartGuide does nothing.
    /// </summary>
    bool CanGuide = false;

    #region System

    void Awake()
    {
        // The prefabs and the list background texture are loaded once here, before anything built
        // later in Init uses them.
        ListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Shipyard/ShipFactoryList", false, true, true);
        BuildingUpdatePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList", false, true, true);
        NeedItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingRequirementItem", false, true, true);
        ShipListQuan.mainTexture = GameAssetCache.LoadTexture("Textures/City/CreateBuild/TY-gaizaochuanditu", true, true, true);
    }

    void OnEnable()
    {
        // Each handler added here is removed in OnDisable with the same delegate, so re-enabling
        // the window does not stack duplicate handlers.
        Singleton<Game>.Instance.AllTroopUpdate += InitWarShip2;
        Singleton<Game>.Instance.BarracksTroopUpdate += WarShipUpdate;
        Singleton<Game>.Instance.BarrackRealCount += ShowRealCount;
        Singleton<Game>.Instance.MainCityDataEvt += Instance_MainCityDataEvt;
        Singleton<Game>.Instance.MainCityDataEvt += BuildUpdate;
        uiCenterOnChild.onCenter += InitPlane;
        Singleton<Game>.Instance.MainMissionRespEvt += Refresh;
        Singleton<Game>.Instance.Guide += StartGuide;
        Singleton<Game>.Instance.CancleEffect += CancleEffect;
        Singleton<Game>.Instance.ShowWindowEffect += CloseEffect;
        // Refreshes the entries already in WarShipList; on the first enable the list is still
        // empty, so this has no effect until Init has run.
        InitWarShip2();
    }

    void Instance_MainCityDataEvt()
    {
        // Replaces the held building record with the current one that has the same id in the main
        // city data, so later upgrade panels use fresh values. Nothing happens before Init has set
        // info.
        if (info != null)
        {
            foreach (var item in Game.CityMgr.MainCityInfo.building_info)
            {
                if (item.id == info.id)
                {
                    info = item;
                    break;
                }
            }
        }
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.AllTroopUpdate -= InitWarShip2;
        Singleton<Game>.Instance.BarracksTroopUpdate -= WarShipUpdate;
        Singleton<Game>.Instance.BarrackRealCount -= ShowRealCount;
        Singleton<Game>.Instance.MainCityDataEvt -= Instance_MainCityDataEvt;
        Singleton<Game>.Instance.MainCityDataEvt -= BuildUpdate;
        uiCenterOnChild.onCenter -= InitPlane;
        Singleton<Game>.Instance.MainMissionRespEvt -= Refresh;
        Singleton<Game>.Instance.Guide -= StartGuide;
        Singleton<Game>.Instance.CancleEffect -= CancleEffect;
        Singleton<Game>.Instance.ShowWindowEffect -= CloseEffect;

        // Hides the guide finger so it is not left showing when the window opens again.
        SetGuide(false);
    }
    #endregion
    #region Logic
    void InitPlane(GameObject obj)
    {
        isSpringFinish = false;
        // Runs each time the centring settles; it resets isSpringFinish and lets the centred entry
        // load its info.
        uiCenterOnChild.centeredObject.GetComponent<ShipFactoryList>().GetInfo();
        LeftShipBtn.SetActive(true);
        RightShipBtn.SetActive(true);
        int index = 0;
        index = GetIndex();
        // Keys start at 1, so the left arrow is hidden on the first entry; the right arrow is
        // hidden only when the centred key is 5. If GetIndex finds no match it returns -100 and
        // both arrows stay visible.
        if (index == 1)
        {
            LeftShipBtn.SetActive(false);
        }
        if (index == 5)
        {
            RightShipBtn.SetActive(false);
        }
    }

    public void Init(S2CBuildingInfo info)
    {
        this.info = info;

        // JudgeGuide must run after info is set, because it reads info.type.
        JudgeGuide();

        // The title prefab and its instance are created only once and reused on later Init calls;
        // only their contents are reset.
        if (titlePrefab == null)
        {
            titlePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle", false, true, true);
        }
        if (uiTitle == null)
        {
            uiTitle = NGUITools.AddChild(this.gameObject, titlePrefab).GetComponent<CommonUITitle>();
        }
        uiTitle.Init(info, null, null, -1, true);

        uiTitle.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("ShipyardUI"));

        // The window always opens on the ship tab, which also cancels any upgrade state in the
        // centre panel.
        ClickBattleShipBtn();

        // With isSetPos true, centring is delayed by 0.05 seconds unless UIGuideMgr.gettype()
        // returns true.
        InitWarShip(true, 0);

        // 新手引导
        WorldUIMain.WeakGuideBuildingID = info.type;
        WorldUIMain.Instance.OpenWeakGuide();
    }

    /// <summary>
    /// Same setup as Init(info) without the guide checks or the weak guide, and the caller chooses
    /// whether centring is delayed.
    /// </summary>
    public void Init(S2CBuildingInfo info, bool isSetPos, int shipId)
    {
        this.info = info;

        if (titlePrefab == null)
        {
            titlePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle", false, true, true);
        }
        if (uiTitle == null)
        {
            uiTitle = NGUITools.AddChild(this.gameObject, titlePrefab).GetComponent<CommonUITitle>();
        }

        uiTitle.Init(info, null, null, -1, true);

        uiTitle.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("ShipyardUI"));

        ClickBattleShipBtn();

        InitWarShip(isSetPos, shipId);
    }

    public void OpenUpgrade(int shipId, S2CBuildingInfo buildInfo)
    {
        // Returns without doing anything when the id is not positive, the building record is
        // missing, no troop record is found or the unlocked panel is unassigned.
        if (shipId <= 0 || buildInfo == null)
        {
            return;
        }
        S2CTroopInfo infoById = Game.BarrackMgr.GetS2CTroopInfoById(shipId);
        if (infoById == null)
        {
            return;
        }
        if (ShipUnLockPanel == null)
        {
            return;
        }

        // isSetPos false makes InitWarShip centre at once, before the unlocked panel is set up for
        // the requested ship.
        Init(buildInfo, false, shipId);
        ShipUnLockPanel.Init(infoById.id, infoById, true, true);
        ShipUnLockPanel.OnClickUpgrade();

        // Invoke finds the method by name, so OpenUpgradeOnclick must keep exactly that name. It
        // calls OnClickUpgrade once more after 2 seconds.
        Invoke("OpenUpgradeOnclick", 2.0f);
    }

    void OpenUpgradeOnclick()
    {
        ShipUnLockPanel.OnClickUpgrade();
    }

    #region 设置飞机的信息
    private void InitWarShip(bool isSetPos, int shipId)
    {
        // Both collections are emptied and every existing child is deactivated first, so
        // GetFreeList can reuse pooled entries instead of adding new ones.
        if (Children != null && Children.Count > 0)
        {
            Children.Clear();
        }
        if (WarShipList != null && WarShipList.Count > 0)
        {
            WarShipList.Clear();
        }
        for (int j = 0; j < WarShipListParents.transform.childCount; j++)
        {
            WarShipListParents.transform.GetChild(j).gameObject.SetActive(false);
        }
        // index goes up before each Add, so the keys run 1, 2, 3 and never repeat.
        int index = 0;//已经做过We战舰数量的计数
        //循环显示所有可以做的兵种
        for (int i = 0; i <= ExlDataMgr.Ship.GetRowCount(); i++)
        {
            // Rows that come back null are skipped, and only rows with a ship id of at most 15 are
            // considered.
            ExlRow row = ExlDataMgr.Ship.GetRowByIndex(i);
            if (row != null)
            {
                if ((int)row.GetRowField(ExlField_Ship.ShipId) <= 15)
                {
                    // Each branch lists the row only when its ship type matches the building. For
                    // example, a row of ship type 2 is shown in a building of type 32 and skipped
                    // in types 31 and 33. The entry name uses the table index i, not the key.
                    if (int.Parse(row.GetRowField(ExlField_Ship.ShipType).ToString()) == 1)//战列舰
                    {
                        if (info.type == 31)
                        {
                            index++;
                            ShipFactoryList fl = GetFreeList();
                            fl.name = "ship" + i;
                            WarShipList.Add(fl);
                            fl.InitWarShipList(row, this);
                            Children.Add(index, fl.gameObject);
                        }
                    }
                    else if (int.Parse(row.GetRowField(ExlField_Ship.ShipType).ToString()) == 2)//斩击舰
                    {
                        if (info.type == 32)
                        {
                            index++;
                            ShipFactoryList fl = GetFreeList();
                            fl.name = "ship" + i;
                            WarShipList.Add(fl);
                            fl.InitWarShipList(row, this);
                            Children.Add(index, fl.gameObject);
                        }
                    }
                    else if (int.Parse(row.GetRowField(ExlField_Ship.ShipType).ToString()) == 3)//穿刺舰
                    {
                        if (info.type == 33)
                        {
                            index++;
                            ShipFactoryList fl = GetFreeList();
                            fl.name = "ship" + i;
                            WarShipList.Add(fl);
                            fl.InitWarShipList(row, this);
                            Children.Add(index, fl.gameObject);
                        }
                    }
                }
            }
        }
        // When delayed, InitPosition runs through Invoke after 0.05 seconds; otherwise it runs at
        // once, inside this call.
        if (isSetPos && !UIGuideMgr.gettype())
        {
            Invoke("InitPosition", 0.05f);
        }
        else
        {
            InitPosition();
        }
    }
    /// <summary>
    /// Pool of every entry ever created. Entries are never removed, and inactive ones are handed
    /// out again.
    /// </summary>
    List<ShipFactoryList> total = new List<ShipFactoryList>();
    private ShipFactoryList GetFreeList()
    {
        // Returns the first inactive pooled entry after reactivating it. Only when none is free is
        // a new one created under WarShipListParents and added to the pool.
        for (int i = 0; i < total.Count; i++)
        {
            if (total[i] != null && !total[i].gameObject.activeSelf)
            {
                total[i].gameObject.SetActive(true);
                return total[i];
            }
        }
        GameObject go = NGUITools.AddChild(WarShipListParents, ListPrefab);
        ShipFactoryList sf = go.GetComponent<ShipFactoryList>();
        total.Add(sf);

        return sf;
    }

    /// <summary>
    /// 显示升级所需
    /// </summary>
    private void InitUpdateRequirement()
    {
        // The requirement list is created under UpdatePanel on first use and set up again from the
        // current building record on every call.
        if (buildingUpdateMgr == null)
        {
            buildingUpdateMgr = NGUITools.AddChild(UpdatePanel, BuildingUpdatePrefab).GetComponent<BuildingUpItemList>();
        }

        buildingUpdateMgr.Init(info, BuildingCreateOrUpgradeState.EUpgrade);
    }
    #endregion

    //每个小飞机会触发修改右面信息
    public void SetInfoShow(ExlRow line, S2CTroopInfo info, bool isUnlock, bool nextIsUnLock)
    {
        // The info parameter here is troop data and hides the building field of the same name.
        curIsUnlock = isUnlock;
        if (line != null)
        {
            int shipId = (int)line.GetRowField(ExlField_Ship.ShipId);
            curShipId = shipId;

            // Unlocked ships get the colour set of their ship type and the unlocked panel. Locked
            // ships get the grey set (type 0) and the locked panel, and the making effect is
            // turned off.
            if (isUnlock)
            {
                int type = int.Parse(line.GetRowField(ExlField_Ship.ShipType).ToString());
                SetBgColor(type);
                ShipUnLockPanel.gameObject.SetActive(true);
                ShipLockPanel.gameObject.SetActive(false);
                UnlockBottomParent.SetActive(true);
                LockBottomParent.SetActive(false);

                ShipUnLockPanel.Init(curShipId, line, info,nextIsUnLock);
            }
            else
            {
                SetBgColor(0);
                ShipUnLockPanel.gameObject.SetActive(false);
                ShipUnLockPanel.SetMakingEffect(false);
                ShipLockPanel.gameObject.SetActive(true);
                UnlockBottomParent.SetActive(false);
                LockBottomParent.SetActive(true);
                ShipLockPanel.Init(curShipId, line,nextIsUnLock);
            }
        }
        // isSpringFinish becomes true here and false again in InitPlane, so it shows whether the
        // centred entry has reported its info.
        shipRefresh = false;
        isSpringFinish = true;
        // The table is repositioned 0.2 seconds later through Invoke, which also depends on the
        // method name TableReset.
        Invoke("TableReset", 0.2f);
    }

    void TableReset()
    {
        WarShipListParents.gameObject.GetComponent<UITable>().Reposition();
    }

    //设置标题背景色
    public void SetBgColor(int type)
    {
        // Type 0 is the grey set used for locked ships, and 1, 2 and 3 match the ship types; any
        // other value leaves every colour unchanged.
        if (type == 0) //海军
        {
            ShipListBg.color = new Color(141 / 255f, 141 / 255f, 141 / 255f);
            ShipListBgColor.SetPinColor(new Color(99 / 255f, 99 / 255f, 99 / 255f));
            ShipListBgColor.SetDiColor(new Color(109 / 255f, 109 / 255f, 109 / 255f));
            ShipListQuan.color = Color.black;
        }
        else if (type == 1)//战列舰
        {
            ShipListBg.color = new Color(144 / 255f, 0 / 255f, 0 / 255f);
            ShipListBgColor.SetPinColor(new Color(255 / 255f, 84 / 255f, 60 / 255f));
            ShipListBgColor.SetDiColor(new Color(188 / 255f, 30 / 255f, 30 / 255f));
            ShipListQuan.color = new Color(249 / 255f, 22 / 255f, 7 / 255f);
        }
        else if (type == 2) //斩击舰
        {
            ShipListBg.color = new Color(57 / 255f, 158 / 255f, 0 / 255f);
            ShipListBgColor.SetPinColor(new Color(135 / 255f, 255 / 255f, 88 / 255f));
            ShipListBgColor.SetDiColor(new Color(90 / 255f, 190 / 255f, 0 / 255f));
            ShipListQuan.color = new Color(40 / 255f, 227 / 255f, 5 / 255f);
        }
        else if (type == 3)//穿刺舰
        {
            ShipListBg.color = new Color(170 / 255f, 110 / 255f, 0 / 255f);
            ShipListBgColor.SetPinColor(new Color(248 / 255f, 156 / 255f, 20 / 255f));
            ShipListBgColor.SetDiColor(new Color(210 / 255f, 140 / 255f, 0 / 255f));
            ShipListQuan.color = new Color(232 / 255f, 209 / 255f, 32 / 255f);
        }
    }

    #region 属性的简介
    /// <summary>
    /// 设置武器说明的面板
    /// </summary>
    public void SetDesPanel(bool isActive, string shipName = "", string shipDes = "")
    {
        if (isActive)
        {
            // When isActive is false, the name and description are ignored and the tip is closed.
            DesTipMgr.OnenTip(shipName, shipDes, ShipDesPanel, new Vector3(-41, 20, 0), true, true);
        }
        else
        {
            DesTipMgr.CloseTip();
        }
    }
    /// <summary>
    /// Same pattern for the second tip, placed on ShipDesPanel at y 137.5 instead of 20.
    /// </summary>
    public void SetDesPanel_kezhi(bool isActive)
    {
        if (isActive)
        {
            DesTipMgr.OpenKezhiTip(ShipDesPanel, new Vector3(-41, 137.5f, 0));
        }
        else
        {
            DesTipMgr.CloseTip_kezhi();
        }
    }
    #endregion
    #region 设置阵型点击
    public void OnClickLeftBtn()
    {
        // Moves to the previous key, or skips one key if that one is missing. When nothing is
        // centred, GetIndex returns -100, no key matches and the click does nothing.
        int index = GetIndex();
        if (Children.ContainsKey(index - 1))
        {
            uiCenterOnChild.CenterOn(Children[index - 1].transform);
        }
        else if (Children.ContainsKey(index - 2))
        {
            uiCenterOnChild.CenterOn(Children[index - 2].transform);
        }
    }
    public void OnClickRightBtn()
    {
        // Mirror of OnClickLeftBtn toward higher keys; on the last entry neither key exists and
        // nothing moves.
        int index = GetIndex();
        if (Children.ContainsKey(index + 1))
        {
            uiCenterOnChild.CenterOn(Children[index + 1].transform);
        }
        else if (Children.ContainsKey(index + 2))
        {
            uiCenterOnChild.CenterOn(Children[index + 2].transform);
        }
    }
    #endregion
    private void InitPosition()
    {
        //第一个解锁但是没有生成的兵种
        if (Children.ContainsKey(1))
        {
            // Runs only when at least one entry exists, which also keeps GetInitIndex from
            // returning 0 for an empty list.
            int index = GetInitIndex();
            ShipFactoryList liteList = Children[index].GetComponent<ShipFactoryList>();
            if (liteList != null)
            {
                // Highlights the chosen entry before centring on it.
                liteList.SetBgColor();
            }
            uiCenterOnChild.CenterOn(Children[index].transform);
        }
    }
    //获取初始化位置
    private int GetInitIndex()
    {
        // Returns a Children key, counted from 1. At the first locked entry, at position i, the
        // result is i + 1 (that entry itself) if its prerequisite is met. Otherwise it is i (the
        // unlocked entry before it), or 1 when i is 0. Example: unlocked, unlocked, then locked
        // with an unmet prerequisite gives i = 2 and key 2. If every entry is unlocked, the loop
        // ends with i equal to the count, which is the last key.
        int i = 0;

        for (; i < WarShipList.Count; i++)
        {
            //判断兵种是否解锁
            if (!ShipFactoryList.JudgeIsUnLock(WarShipList[i].warShipId))//没有解锁
            {
                if (ShipFactoryWarShipLock.CheckLevelIsOk(WarShipList[i].curShipUnlockId, WarShipList[i].warShipType))//判断前置建筑是否已经达到要求
                {
                    return i + 1;
                }
                else
                {
                    if (i == 0)
                    {
                        return i + 1;
                    }
                    else
                    {
                        return i;
                    }
                }
            }
        }
        return i;
    }

    //根据飞机id查找在滚动条上面的第几个页面
    private int GetInitIndexById(int shipId)
    {
        // Returns a zero-based WarShipList position, not a Children key, and returns 0 when the id
        // is not listed.
        for (int i = 0; i < WarShipList.Count; i++)
        {
            if (WarShipList[i].warShipId == shipId)
            {
                return i;
            }
        }
        return 0;
    }

    public void SetInitPosition(int index)
    {
        // Expects a Children key; an unknown key is ignored.
        if (Children.ContainsKey(index))
        {
            uiCenterOnChild.CenterOn(Children[index].transform);
        }
    }

    int GetIndex()
    {
        // Checks keys 0 through childCount. childCount also counts pooled inactive children, so
        // every key in Children is covered. Returns -100 when the centred object is not a listed
        // entry.
        for (int i = 0; i <= WarShipListParents.transform.childCount; i++)
        {
            if (Children.ContainsKey(i))
            {
                if (Children[i] == uiCenterOnChild.centeredObject)
                {
                    return i;
                }
            }
        }
        return -100;
    }
    #region 动画效果
    void Update()
    {
        if (springCountDown > 0)
            springCountDown -= RealTime.deltaTime;
        if (springCountDown < 0)
            springCountDown = 0;
    }
    #endregion
    #region  兵种改造和更新属性的逻辑
    #region 点击战舰按钮
    public void ClickBattleShipBtn()
    {
        Buttons[0].Set(true);
        Buttons[1].Set(false);
        ShipBottomAnchor.SetActive(true);
        CenterWarShipAtt.SetActive(true);
        // If the centre panel holds an unlocked-ship component, its upgrade is cancelled before
        // the ship panels are shown again.
        ShipFactoryWarShipUnLock ll = null;
        ll = CenterWarShipAtt.GetComponentInChildren<ShipFactoryWarShipUnLock>();
        if (ll != null)
        {
            CenterWarShipAtt.GetComponentInChildren<ShipFactoryWarShipUnLock>().OnClickCancelUpgrade();
        }

        ShipFactoryPanel.gameObject.SetActive(true);
        ShipFactoryPanelBg.gameObject.SetActive(true);
        ShipFactoryArrowPanel.gameObject.SetActive(true);
        UpdatePanel.gameObject.SetActive(false);
        // ClickUpGradeBtn swaps these first arguments, so each pair follows the selected tab.
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[0].gameObject, 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1].gameObject, 120);
    }
    #endregion
    #region 点击改造按钮
    public void ClickUpGradeBtn()
    {
        Buttons[0].Set(false);
        Buttons[1].Set(true);
        // The requirements are rebuilt from the current info each time the upgrade tab opens.
        InitUpdateRequirement();
        ShipBottomAnchor.SetActive(false);
        CenterWarShipAtt.SetActive(false);

        ShipFactoryPanel.gameObject.SetActive(false);
        ShipFactoryPanelBg.gameObject.SetActive(false);
        ShipFactoryArrowPanel.gameObject.SetActive(false);
        UpdatePanel.gameObject.SetActive(true);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0].gameObject, 120);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[1].gameObject, 120);

        // Switching to the upgrade tab moves the weak guide on to its second step.
        WorldUIMain.Instance.HideWeakGuide();
        WorldUIMain.Instance.OpenSecondWeakGuide();
    }
    #endregion

    #region 协议
    void WarShipUpdate(S2CTroopInfo bInfo)
    {
        // Closes the loading indicator and has each listed entry reload its barrack data.
        LittleLoading.Close();
        InitWarShip2();
    }
    void ShowRealCount(PBInt info)//可用数量使用
    {
        MessageCase mc = new MessageCase();
        string count = string.Empty;
        // A nonzero value is shown in a single-button message built from text 1345 and formatted
        // by GameCoinUtil.ToQianFenHaoString, but only when CenterCityUI exists. Zero pushes
        // message -11006 instead.
        if (info.value != 0)
        {
            count = string.Format(ExlDataMgr.GetText(1345), GameCoinUtil.ToQianFenHaoString(info.value));
            GameObject obj = WorldUIMain.Instance.CenterCityUI;
            if (obj != null)
            {
                mc.ShowSingleBtn(count, obj);
            }
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-11006);
        }
    }
    void InitWarShip2()
    {
        foreach (var item in WarShipList)
        {
            item.InitS2CBarrackListInfo();
        }
    }
    void BuildUpdate()
    {
    }
    #endregion
    #endregion
    public void SendToGuide()
    {
        Game.C2CGuide();
    }

    void SetButton()
    {
    }

    void JudgeGuide()
    {
        // CanGuide is true only while the quest tied to the building type is unfinished: 4001 for
        // 31, 4003 for 32 and 4005 for 33. Other types never guide.
        CanGuide = false;
        if (info.type == 31 && !Game.QuestMgr.IfFinishQuestById(4001))
        {
            CanGuide = true;
        }
        if (info.type == 32 && !Game.QuestMgr.IfFinishQuestById(4003))
        {
            CanGuide = true;
        }
        if (info.type == 33 && !Game.QuestMgr.IfFinishQuestById(4005))
        {
            CanGuide = true;
        }
    }

    public void Refresh(S2CMissionInfo info)
    {
        StartGuide();
    }

    void StartGuide()
    {
        // The finger is hidden while a guide is exiting, while the requirement detail window is
        // open, or while any window is open or stacked.
        if (!CanGuide) return;
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit())
        {
            SetGuide(false);
            return;
        }
        if (buildingUpdateMgr != null && buildingUpdateMgr.DetailWindow != null && buildingUpdateMgr.DetailWindow.activeSelf)
        {
            SetGuide(false);
            return;
        }
        if (WorldUIMain.Instance.winObj != null || WorldUIMain.Instance.uiWindowsStack.Count > 0)
        {
            SetGuide(false);
            return;
        }

        // The finger shows only when the quest is now finished. Because CanGuide needed that quest
        // unfinished at Init, the finger appears only if the quest is completed while the window
        // is open, for example when MainMissionRespEvt reaches Refresh.
        if (info.type == 31 && Game.QuestMgr.IfFinishQuestById(4001))
        {
            SetGuide(true);
        }

        if (info.type == 32 && Game.QuestMgr.IfFinishQuestById(4003))
        {
            SetGuide(true);
        }

        if (info.type == 33 && Game.QuestMgr.IfFinishQuestById(4005))
        {
            SetGuide(true);
        }
    }

    void CancleEffect()
    {
        // Stops all guiding until the next Init runs JudgeGuide again.
        CanGuide = false;
        SetGuide(false);
    }
    void CloseEffect(bool temp)
    {
        SetGuide(false);
    }
    void SetGuide(bool temp)
    {
        if (GuideFingerObj == null)
            return;
        GuideFingerObj.SetActive(temp);
    }
    #endregion
}
