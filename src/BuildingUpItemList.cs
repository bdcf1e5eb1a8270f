/*
 * Builds the upgrade panel for one city building. Init reads the building's config row and the
 * upgrade-table rows for its current and next level. From them it fills TopRequireGrid with pooled
 * requirement rows (a busy build queue, a required building, an item, three resources) and reward
 * rows (up to three info or boost lines plus a power line), then passes the summed gold cost to
 * BuildingUI. Awake subscribes five Game events, and each handler sets buildinginfo.state to 3 and
 * runs Init again, so every refresh clears the grid and rebuilds it. OnClickDetailInfoBtn opens a
 * separate window that lists per-level values for the listed building types.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;
using System;

/// <summary>
/// Scene wiring comes from the public GameObject fields set in the inspector. Init must run once
/// before any subscribed Game event fires, because every handler dereferences buildinginfo before
/// rebuilding.
/// </summary>
public class BuildingUpItemList : MonoBehaviour {

	/// <summary>
	/// BuildUpdate resets this to true when a build or upgrade completes. Inside this class it is
	/// otherwise only reached through CanClickUpgradeBtn.
	/// </summary>
	private bool canClickUpgradeBtn = true;

	public bool CanClickUpgradeBtn
	{
		get { return canClickUpgradeBtn; }
		set { canClickUpgradeBtn = value; }
	}
	
	/// <summary>
	/// Parent of every pooled requirement row and reward row. CleanChild hides all of its children,
	/// and Init ends by asking its UITable to lay them out again.
	/// </summary>
	public GameObject TopRequireGrid;
	/// <summary>
	/// CleanChild switches these three titles back on at the start of each Init.
	/// </summary>
	public GameObject UpItem1Title;
	public GameObject UpItem2Title;
	public GameObject UpItemFlagTitle;
	
	/// <summary>
	/// After Init, either MaxPanel is shown alone, or UnMaxPanel and UnMaxBgPanel are shown
	/// together.
	/// </summary>
	public GameObject MaxPanel;
	public GameObject UnMaxPanel;
	public GameObject UnMaxBgPanel;

	/// <summary>
	/// Receives the building info, the requested state, the button active state and the gold total
	/// from Init. OnEnable also pushes a recomputed active state to it.
	/// </summary>
	public CommonBuildingUpUIMgr BuildingUI;

	/// <summary>
	/// Hidden while the queue timer bar for this land is shown, and shown again when that bar is
	/// hidden or its queue finishes.
	/// </summary>
	public GameObject UpgradeBtnBottom;
	
	private GameObject Require;
    /// <summary>
    /// Reward-row prefab, loaded the first time a new reward row is needed and then reused for
    /// every later instantiation.
    /// </summary>
    private GameObject buildingrewarditem;

	/// <summary>
	/// Running counter used for row names and background titles. SetName is the only place it
	/// changes, always by incrementing it. Nothing in this class resets it, so it keeps rising
	/// across refreshes.
	/// </summary>
	private int index = 1;

    /// <summary>
    /// Upgrade-table row for the next level (level + 1). While it is null, Init shows no cost or
    /// reward rows, and OnEnable and RefreshGold do nothing with it.
    /// </summary>
    private ExlRow line;
    /// <summary>
    /// Upgrade-table row for the building's current level. It supplies the baseline that the next
    /// level's boost and power values are compared with.
    /// </summary>
    private ExlRow curLine;

    [HideInInspector]
    public S2CBuildingInfo buildinginfo;
    /// <summary>
    /// Name of the upgrade table, taken from the building row's Upgrade field. It selects the
    /// ExlData that line and curLine come from, and OnEnable passes it to CheckBuildUpState.
    /// </summary>
    private string upgradeDataName;
		
	/// <summary>
	/// Icon paths for the three reward lines, read with ToString from the building row's Res_1 to
	/// Res_3 fields.
	/// </summary>
	private string InfoRes1;
	private string InfoRes2;
	private string InfoRes3;
	/// <summary>
	/// Icon path used for the power reward line, assigned as a constant in Init.
	/// </summary>
	private string powerPlus;
	
	/// <summary>
	/// Per-line switch from the building row. A value of 1 builds the line from a RoleBoosts entry
	/// and a boost difference, 0 builds it from translated Info text, and any other value shows no
	/// line.
	/// </summary>
	private int InfoIf1;
	private int InfoIf2;
	private int InfoIf3;
	
	/// <summary>
	/// Boost values at the current level. They are refreshed only when curLine exists, so a missing
	/// current row leaves the values from an earlier Init in place (0 before the first).
	/// </summary>
	private int curInfo1Num=0;
	private int curInfo2Num=0;
	private int curInfo3Num=0;

    /// <summary>
    /// True only between OnEnable and OnDisable. It gates the delayed guide call in
    /// QueueTimeUpdate.
    /// </summary>
    private bool CanSendForGuide;
	
	/// <summary>
	/// Power at the current level. Like curInfo1Num, it is refreshed only when curLine is found.
	/// </summary>
	private int curPower=0;
	
	/// <summary>
	/// Item ids and counts read only by RefreshGold, where an id of -1 skips that item. This class
	/// never assigns them after their initial 0.
	/// </summary>
	private int needItemId1 = 0;
	private int needItemId2 = 0;
	private int needItemId3 = 0;
	
	private int needItemNum1 = 0;
	private int needItemNum2 = 0;
	private int needItemNum3 = 0;

	/// <summary>
	/// Static handle to the most recently awakened instance. OnDestroy leaves it in place.
	/// </summary>
	public static BuildingUpItemList CB;

    /// <summary>
    /// Subscribes here and unsubscribes in OnDestroy, not in OnEnable/OnDisable. Because of that,
    /// the panel keeps rebuilding on game events even while it is disabled.
    /// </summary>
    void Awake()
    {
        CB = this;
		Game.Instance.QueueTimeUpdate += QueueTimeUpdate;
		Game.Instance.QueueTimeFinshInMgr += QueueTimeFinish;
		Game.Instance.OnResourceUpdate += ResourceUpdate;
		Game.Instance.ItemUpdate += ItemUpdate;
		Game.Instance.MainCityDataEvt += BuildUpdate;
    }
	
	/// <summary>
	/// Removes exactly the five handlers that Awake added, so a destroyed panel is no longer
	/// rebuilt and Game.Instance drops its delegate references to it.
	/// </summary>
	void OnDestroy()
	{
		Game.Instance.QueueTimeUpdate-=QueueTimeUpdate;
		Game.Instance.QueueTimeFinshInMgr-=QueueTimeFinish;
		Game.Instance.OnResourceUpdate -= ResourceUpdate;
		Game.Instance.ItemUpdate -= ItemUpdate;
		Game.Instance.MainCityDataEvt -= BuildUpdate;
	}

    /// <summary>
    /// Also runs near the end of every Init that gets past the max-level and missing-row exits,
    /// because Init toggles the GameObject off and on.
    /// </summary>
    private void OnEnable()
    {
        CanSendForGuide = true;
		
        RefreshGold();

        if (line != null)
        {
            // Uses upgradeDataName as the second argument, whereas Init passes null. When OnEnable
            // runs after Init, this value replaces the active state Init gave BuildingUI.
            int enableState = CityBuildNeedChecker.CheckBuildUpState(line, upgradeDataName);
            BuildingUI.SetActiveState(enableState);
        }
    }

    /// <summary>
    /// Stops QueueTimeUpdate from scheduling further guide calls while the panel is disabled.
    /// </summary>
    private void OnDisable()
    {
        CanSendForGuide = false;
    }
	/// <summary>
	/// 建造或升级完成
	/// </summary>
	private void BuildUpdate()
	{
        // Only this handler re-enables the upgrade button flag. The other handlers go straight to
        // the shared state-3 rebuild.
        canClickUpgradeBtn = true;

        buildinginfo.state = 3;
        UpBuildingInit(buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);
	}

	/// <summary>
	/// The id argument plays no part: the panel is rebuilt from buildinginfo in the same way as in
	/// the event handlers.
	/// </summary>
	private void UnlockOk(int id)
    {
        buildinginfo.state = 3;
        UpBuildingInit(buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);
	}
	
	/// <summary>
	/// 物品变化
	/// </summary>
	/// <param name="id"></param>
	private void ItemUpdate(int id)
	{
        // The changed item id is ignored. Any item change rebuilds the whole panel, so the
        // requirement rows and gold cost are recomputed from current data.
        buildinginfo.state = 3;
        UpBuildingInit(buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);
	}
	
	/// <summary>
	/// 资源变化
	/// </summary>
	/// <param name="type"></param>
	private void ResourceUpdate(int type)
	{
        // The resource type is ignored. Every resource change triggers a full rebuild through
        // Init.
        buildinginfo.state = 3;
        UpBuildingInit(buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);
	}

    [HideInInspector]
	public bool QueueTimeState = false;

	/// <summary>
	/// Land id of the building currently shown, set from info.id at the top of Init. Queue entries
	/// are matched against it through their first argument parsed as an int.
	/// </summary>
	private int curLandId;

    /// <summary>
    /// Timer bar created lazily by AddQueueTime as a child of this object. It is then reused, shown
    /// and hidden across refreshes.
    /// </summary>
    private QueueTimeBuildList QueueTimeBottom;

    /// <summary>
    /// Building queue list fetched during the last Init. Its count decides whether a queue-busy
    /// requirement row is added.
    /// </summary>
    private List<PBQueueTimeInfo> buildQueueTimeInfo;
    /// <summary>
    /// Queue entry remembered by AddQueueTime, or the last non-null info from QueueTimeFinish.
    /// QueueTimeFinish compares finished queues against it.
    /// </summary>
    private PBQueueTimeInfo _queueTimeInfo;

    /// <summary>
    /// Requirement-row prefab, loaded once by GetFreeItem and reused for every later instantiation.
    /// </summary>
    private GameObject item;
    /// <summary>
    /// Position slot for SetObjPanel. Each call increments it and nothing in this class resets it.
    /// </summary>
    private int objIndex;
	/// <summary>
	/// 队列状态变化
	/// </summary>
	private void QueueTimeFinish(QueueTimeType type, int index, PBQueueTimeInfo info)
    {
        var listsAll = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING);

        if (info != null) _queueTimeInfo = info;

        // A match on both queue type and index means the queue for this building's timer bar has
        // ended, so the button returns and the bar closes before the rebuild. Other queues only
        // trigger the rebuild.
        if (_queueTimeInfo.type == (int)type && _queueTimeInfo.index == index)
        {
            UpgradeBtnBottom.SetActive(true);

            if (QueueTimeBottom != null) QueueTimeBottom.Close();

            buildinginfo.state = 3;
            UpBuildingInit(buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);
        }
        else
        {
            buildinginfo.state = 3;
            UpBuildingInit(buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);
        }
	}

	/// <summary>
	/// 队列刷新
	/// </summary>
	/// <param name="ays"></param>
	private void QueueTimeUpdate(PBQueueTimeInfo ays)
    {
        // 正在对我当前建筑进行升级
        if (ays.type == (int)QueueTimeType.QUEUE_BUILDING && int.Parse(ays.args.values[0]) == this.curLandId)
        {
            // The type test comes first, so entries from other queue types never have their first
            // argument parsed.
            UpgradeBtnBottom.SetActive(false);
            // Rebuilds the timer bar from the queue manager's current list. This hides the upgrade
            // button again if an entry for this land is found.
            AddQueueTime();
        }

        // The rebuild happens for every queue update, including ones that target other buildings.
        buildinginfo.state = 3;
		
        UpBuildingInit(buildinginfo, BuildingCreateOrUpgradeState.EUpgrade);

        if (CanSendForGuide)
		{
			// Invoke looks SendGuide up by name, so renaming that method breaks this call without
			// a compile error. Each update while enabled schedules another call 0.5 seconds later.
			Invoke("SendGuide",0.5f);
		}
	}
	
	void SendGuide()
	{
		// Runs half a second after a queue update so the guide step sees the rebuilt panel.
		Game.C2CGuide();
	}
	
	/// <summary>
	/// Picks the first building-queue entry whose first argument parses to curLandId and stores it
	/// in _queueTimeInfo. It first resets to the default view (bar hidden, button shown) and
	/// switches to the bar only if an entry was found. Entries of the building type must carry a
	/// numeric first argument, or int.Parse throws.
	/// </summary>
	private void AddQueueTime()
    {
		PBQueueTimeInfo curTimeInfo = null;
        foreach (PBQueueTimeInfo info in Game.QueTimeMgr.QueueTimeList)
        {
            if (info.type == (int)QueueTimeType.QUEUE_BUILDING && int.Parse(info.args.values[0]) == this.curLandId)
            {
                curTimeInfo = info;
                _queueTimeInfo = info;
                break;
            }
        }

        // Starting from the default view means a land whose queue has gone ends up with the button
        // visible and no bar.
        if (QueueTimeBottom != null)
        {
            QueueTimeBottom.gameObject.SetActive(false);
        }

		UpgradeBtnBottom.SetActive(true);

        // No matching entry leaves the default view from the two steps above.
        if (curTimeInfo == null) return;

        if (curTimeInfo.type == (int)QueueTimeType.QUEUE_BUILDING && int.Parse(curTimeInfo.args.values[0]) == this.curLandId)
        {
            if (QueueTimeBottom == null)
            {
                // The prefab is loaded and instantiated under this object only on the first match.
                // Later matches reuse the same QueueTimeBuildList.
                GameObject bottomObj = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeBottomUI") as GameObject;
                GameObject bottomUI = NGUITools.AddChild(this.gameObject, bottomObj);
                QueueTimeBottom = bottomUI.GetComponent<QueueTimeBuildList>();
            }
            QueueTimeBottom.QueueTimeInfo(curTimeInfo);
            QueueTimeBottom.gameObject.SetActive(true);
            UpgradeBtnBottom.SetActive(false);
        }
        else
        {
            UpgradeBtnBottom.SetActive(true);
        }
	}

    void Start()
    {
    }

    private void SetName(GameObject go, int type)
    {
        // Type 1 names the object "UpItem1" and type 2 "UpItem2", followed by index padded to at
        // least two digits. For example, index 7 gives "UpItem107" and index 123 gives
        // "UpItem1123". Any other type leaves the name unchanged. In every case index advances by
        // one.
        if (type == 1)
        {
            go.name = "UpItem1" + String.Format("{0:d2}", index);
        }
        else if (type == 2)
        {
            go.name = "UpItem2" + String.Format("{0:d2}", index);
        }
        index++;
    }

    /// <summary>
    /// Pool of requirement rows under TopRequireGrid. Rows are never removed, only hidden by
    /// CleanChild and reactivated here.
    /// </summary>
    private List<CityBUildingRequireItemMgr> totalItem = new List<CityBUildingRequireItemMgr>();

	/// <summary>
	/// Returns the first pooled row that is not null and is inactive, activating it first. Because
	/// CleanChild hides every grid child at the start of Init, each refresh can reuse the whole
	/// pool. A new row is created only when all pooled rows are in use, and it is added to the
	/// pool.
	/// </summary>
	private CityBUildingRequireItemMgr GetFreeItem()
    {
        foreach (var item in totalItem)
        {
            if (item != null && !item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);
                return item;
            }
        }
		
		if(this.item == null)
		{
			this.item = GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingRequirementItem") as GameObject;
		}
        // NGUITools.AddChild parents the new instance under the grid, so CleanChild will hide it
        // on the next refresh.
        GameObject obj = NGUITools.AddChild(TopRequireGrid, this.item);
        if (obj == null)
        {
            Debug.LogError("Load itemList is null...");
        }
        var curItem = obj.GetComponent<CityBUildingRequireItemMgr>();
        totalItem.Add(curItem);
        return curItem;
    }

    /// <summary>
    /// Pool of reward rows. It shares TopRequireGrid with the requirement pool, so one CleanChild
    /// pass frees both pools.
    /// </summary>
    private List<BuildingRewardItem> totalReward = new List<BuildingRewardItem>();

    /// <summary>
    /// Same reuse-then-create order as GetFreeItem, using the reward prefab and the reward pool.
    /// </summary>
    private BuildingRewardItem GetFreeRewardObj()
    {
        foreach (var item in totalReward)
        {
            if (item != null && !item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);
                return item;
            }
        }

        if (this.buildingrewarditem == null)
        {
            this.buildingrewarditem = GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingRewardItem") as GameObject;
        }

        GameObject obj = NGUITools.AddChild(TopRequireGrid, this.buildingrewarditem);
        var curItem = obj.GetComponent<BuildingRewardItem>();
        totalReward.Add(curItem);
        return curItem;
    }

	
	/// <summary>
	/// Unlike the pooled getters, this instantiates a fresh child on every call and names it
	/// through SetName, which also advances index.
	/// </summary>
	private GameObject SetRewardItem(GameObject item, int type)
	{
		GameObject obj=NGUITools.AddChild(TopRequireGrid,item);
		SetName(obj,type);
		return obj;
	}
	
	/// <summary>
	/// Public entry point used by every event handler. It forwards unchanged to Init.
	/// </summary>
	public void UpBuildingInit(S2CBuildingInfo info, BuildingCreateOrUpgradeState state)
	{
		Init(info, state);
	}
	
	
	private void CleanChild()
	{
		
		// Deactivating a child is what returns it to its pool. GetFreeItem and GetFreeRewardObj
		// treat inactive rows as free.
		for (int i = 0; i < TopRequireGrid.transform.childCount; i++)
		{
			TopRequireGrid.transform.GetChild(i).gameObject.SetActive(false);


        }
		
		UpItem1Title.SetActive(true);
		UpItem2Title.SetActive(true);
		UpItemFlagTitle.SetActive(true);
	}
	
	public void Init(S2CBuildingInfo info, BuildingCreateOrUpgradeState state)
	{
        // A null info leaves the previous rows and panels exactly as they were.
        if (info == null) return;

        // Clearing comes first so every pooled row is free before any requirement or reward is
        // added.
        CleanChild();

		// Set before AddQueueTime because that method matches queue entries against curLandId.
		this.curLandId = info.id;

        AddQueueTime();

		buildinginfo = info;
		
		// Arg1 of the BuildLevelMax game config holds the top level as text. At or above it the max
		// panel replaces the requirement list and nothing more is built.
		if (buildinginfo.level >= int.Parse(ExlField_GameConfig.GetArg1((int)GameConfigType.BuildLevelMax)))
		{
			// This branch returns before the active toggle at the end of Init, so OnEnable is not
			// re-run for a maxed building.
			BuildingUI.InitByBuildingMaxLev(info);
			MaxPanel.SetActive(true);
			UnMaxPanel.SetActive(false);
			UnMaxBgPanel.SetActive(false);
			return;
		}
		
		MaxPanel.SetActive(false);
		UnMaxPanel.SetActive(true);
		UnMaxBgPanel.SetActive(true);

        // Looked up before the queue checks. A missing row still lets the queue-busy requirement
        // be added before the return below.
        ExlRow row = ExlDataMgr.Building.GetRowById(info.type);
		
		//临时队列
		buildQueueTimeInfo = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING);
        // An empty list adds no queue row. Exactly one entry adds a row only under the condition
        // below, and two or more always add one.
        if (buildQueueTimeInfo != null)
		{
            if (buildQueueTimeInfo.Count == 1)
            {
				// 其他建筑占用了 CD，消耗道具的不扣道具
                if (CheckBuildQueueTime() == false && int.Parse(buildQueueTimeInfo[0].args.values[3]) != 2)
                {
                    // Each requirement row follows the same order: take a free row, name it (which
                    // advances index), initialise it, then pass the already-advanced index to
                    // SetBgTitle. For example, with index at 5 the row is named "UpItem105" and
                    // SetBgTitle receives 6. The condition above also parses the entry's fourth
                    // argument, so that entry must carry at least four values.
                    var freeItem = GetFreeItem().gameObject;
                    SetName(freeItem, 1);
                    freeItem.GetComponent<CityBUildingRequireItemMgr>().InitQueueTimeRequire(null, 1);
                    freeItem.GetComponent<CityBUildingRequireItemMgr>().SetBgTitle(index);
                }
            }
            else if (buildQueueTimeInfo.Count > 1)
            {
				// 所有的队列都被占用了
				var freeItem = GetFreeItem().gameObject;
				// With more than one queue entry, the queue-busy row is added without checking
				// item time or arguments.
				SetName(freeItem, 1);
				freeItem.GetComponent<CityBUildingRequireItemMgr>().InitQueueTimeRequire(null, 1);
				freeItem.GetComponent<CityBUildingRequireItemMgr>().SetBgTitle(index);
            }
		}

        // Without a building row nothing more is shown, and the active toggle at the end of Init
        // is skipped.
        if (row == null) return;

        // The table name is read from the building row and then used to fetch both upgrade rows
        // and to set up the field class.
        upgradeDataName = (string)row.GetRowField(ExlField_Building.Upgrade);

        InfoRes1 = row.GetRowField(ExlField_Building.Res_1).ToString();
        InfoRes2 = row.GetRowField(ExlField_Building.Res_2).ToString();
        InfoRes3 = row.GetRowField(ExlField_Building.Res_3).ToString();

        powerPlus = "Textures/Item/Get/TY-zaochuanshuliang";

        // These are cast directly to int, so the InfoIf fields must hold integers.
        InfoIf1 = (int)row.GetRowField(ExlField_Building.InfoIf_1);
        InfoIf2 = (int)row.GetRowField(ExlField_Building.InfoIf_2);
        InfoIf3 = (int)row.GetRowField(ExlField_Building.InfoIf_3);
		

        ExlData data = ExlDataMgr.GetDataByName(upgradeDataName);
        // Rows are looked up by level. For example, a building at level 4 reads row 5 as line and
        // row 4 as curLine. Either may be null when the table has no such id.
        line = data.GetRowById(info.level + 1);
        curLine = data.GetRowById(info.level);

        // Running gold total for everything the player lacks. It gets one contribution per shown
        // item, resource and queue need, and the total goes to BuildingUI.Init.
        int money = 0;

        // Called with this building's table name ahead of every ExlField_BuildingUpgradeCommon
        // field read below. RefreshGold repeats the same call before it reads line.
        ExlField_BuildingUpgradeCommon.Init(this.upgradeDataName);
        // Without a next-level row, only the queue row can appear, and BuildingUI.Init is not
        // called.
        if (line != null)
        {
            int building = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedBuilding);
            // A NeedBuilding value of -1 means no prerequisite building, so no row is added.
            if (building != -1)
            {
                int buildLvl = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedBuildingLv);
                var freeItem = GetFreeItem().gameObject;
                SetName(freeItem, 1);
                freeItem.GetComponent<CityBUildingRequireItemMgr>().InitBuildingRequire(building, buildLvl);
                freeItem.GetComponent<CityBUildingRequireItemMgr>().SetBgTitle(index);
            }

            int itemNeed1 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedItem);
            ResourceType type = ResourceType.RallyBook;
            // A NeedItem value of -1 means no item requirement. The RallyBook type set above is
            // passed with every item requirement.
            if (itemNeed1 != -1)
            {
                int itemNeedNum1 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedItemNum);
                var freeItem = GetFreeItem().gameObject;
                SetName(freeItem, 1);
                freeItem.GetComponent<CityBUildingRequireItemMgr>().InitItemRequire(itemNeed1, itemNeedNum1, type, 0, true);
                freeItem.GetComponent<CityBUildingRequireItemMgr>().SetBgTitle(index);
                money += CityBuildNeedChecker.GetNeedItemGold(itemNeed1, itemNeedNum1);
            }

            // NeedNum_1 is shown and priced as EWood, NeedNum_2 as EStone and NeedNum_3 as
            // ESilver. A zero amount adds neither a row nor gold.
            int stoneNum = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_1);
            if (stoneNum != 0)
            {
                var freeItem = GetFreeItem().gameObject;
                SetName(freeItem, 1);
                freeItem.GetComponent<CityBUildingRequireItemMgr>().InitResoureceRequire(ResourceType.EWood, stoneNum);
                freeItem.GetComponent<CityBUildingRequireItemMgr>().SetBgTitle(index);
                money += CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood, stoneNum);
            }

            int woodNum = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_2);
            if (woodNum != 0)
            {
                var freeItem = GetFreeItem().gameObject;
                SetName(freeItem, 1);
                freeItem.GetComponent<CityBUildingRequireItemMgr>().InitResoureceRequire(ResourceType.EStone, woodNum);
                freeItem.GetComponent<CityBUildingRequireItemMgr>().SetBgTitle(index);
                money += CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone, woodNum);
            }

            int coalNum = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_3);
            if (coalNum != 0)
            {
                var freeItem = GetFreeItem().gameObject;
                SetName(freeItem, 1);
                freeItem.GetComponent<CityBUildingRequireItemMgr>().InitResoureceRequire(ResourceType.ESilver, coalNum);
                freeItem.GetComponent<CityBUildingRequireItemMgr>().SetBgTitle(index);
                money += CityBuildNeedChecker.GetNeedResGold(ResourceType.ESilver, coalNum);
            }

            // Queue-time gold is added even when no resource rows were shown, so the total can be
            // non-zero with only a queue shortfall.
            money += CityBuildNeedChecker.GetNeedQueueTimeGold(info, null);

            if (BuildingUI != null)
            {
                // Computes the button state with a null second argument. OnEnable later recomputes
                // it with upgradeDataName after the active toggle at the end of Init.
                int activeState = CityBuildNeedChecker.CheckBuildUpState(line, null);
                BuildingUI.Init(info, state, activeState, money);
            }
			
			//收益部分
			int useItemBuffStrid = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.Boosts_1);
			// The Boosts_n fields hold RoleBoosts row ids, and the BoostsNum_n fields hold that
			// boost's value at the next level.
			int reSourceMoreStrid = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.Boosts_2);
			int fastUpStrid = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.Boosts_3);
			
			int useItemBuffNum = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_1);
			int reSourceMoreNum = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_2);
			int fastUpNum = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_3);
			
			// When the current-level row is missing, the baselines keep their earlier values
			// instead of being reset.
			if(curLine!=null)
			{
				curInfo1Num = (int)curLine.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_1);
				curInfo2Num = (int)curLine.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_2);
				curInfo3Num = (int)curLine.GetRowField(ExlField_BuildingUpgradeCommon.BoostsNum_3);
				
				curPower = (int)curLine.GetRowField(ExlField_BuildingUpgradeCommon.Power);
				
			}
			
			int SkillUnlock1 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.UnlockSkill_1);
			int SkillUnlock2 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.UnlockSkill_2);
			int SkillUnlock3 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.UnlockSkill_3);
			
			// Boost line one shows the gain from this level to the next. For example, a next value
			// of 1500 and a current value of 1000 give 500.
			if(InfoIf1 == 1)
			{
				ExlRow boostLine1 = ExlDataMgr.RoleBoosts.GetRowById(useItemBuffStrid);
				if(boostLine1!=null)
				{
					int valueType = (int)boostLine1.GetRowField(ExlField_RoleBoosts.ValueType);
					string rewardTitle1 = ExlDataMgr.GetTranslation((string)boostLine1.GetRowField(ExlField_RoleBoosts.BoostsName));
					
					int boost = useItemBuffNum - curInfo1Num;
					
					string bsNum = string.Empty;
					// ValueType 0 shows the raw difference through
					// GameCoinUtil.ToQianFenHaoString. Any other type treats the value in
					// ten-thousandths and shows a percentage, so 500 becomes 0.05 × 100, shown as
					// "5%".
					if(valueType == 0)
					{
						bsNum = GameCoinUtil.ToQianFenHaoString(boost);
					}
					else
					{
						bsNum = ((boost*1.0f/10000.0f)*100.0f)+"%";
					}
					
					// Only line one checks for a positive gain. Lines two and three below add
					// their rows whatever the difference is.
					if(boost>0)
					{
						SetRewardTitle(rewardTitle1,"+"+bsNum,InfoRes1,2);
					}
				}
			}
			else if(InfoIf1 == 0)
			{
				// The InfoIf 0 path takes its title from the building row and its text from the
				// next level's Info_1, both translated. The comparison runs on the translated
				// text, so the line is dropped only when translation leaves "-1" or "0" unchanged.
				string RewardTitle = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Building.InfoTitle_1).ToString());
				string RewardDesc = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_BuildingUpgradeCommon.Info_1).ToString());
				if(RewardDesc!="-1" && RewardDesc!="0")
				{
					SetRewardTitle(RewardTitle,RewardDesc,InfoRes1,2);
				}
			}
			
			
			// Same pattern as line one, using Boosts_2, BoostsNum_2 and the second icon, but
			// without the positive-gain check.
			if(InfoIf2 == 1)
			{
				ExlRow boostLine2 = ExlDataMgr.RoleBoosts.GetRowById(reSourceMoreStrid);
				if(boostLine2!=null)
				{
					int valueType = (int)boostLine2.GetRowField(ExlField_RoleBoosts.ValueType);
					string RewardTitle = ExlDataMgr.GetTranslation((string)boostLine2.GetRowField(ExlField_RoleBoosts.BoostsName));
					
					int boost = reSourceMoreNum - curInfo2Num;
					
					string bsNum = string.Empty;
					if(valueType == 0)
					{
						bsNum = GameCoinUtil.ToQianFenHaoString(boost);
					}
					else
					{
						bsNum = ((boost*1.0f/10000.0f)*100.0f)+"%";
					}
					
					SetRewardTitle(RewardTitle,"+"+bsNum,InfoRes2,2);
				}
			}
			else if(InfoIf2 == 0)
			{
				// Same as the InfoIf 0 path for line one, using InfoTitle_2 and Info_2.
				string RewardTitle = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Building.InfoTitle_2).ToString());
				string RewardDesc = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_BuildingUpgradeCommon.Info_2).ToString());
				if(RewardDesc!="-1" && RewardDesc!="0")
				{
					SetRewardTitle(RewardTitle,RewardDesc,InfoRes2,2);
				}
			}
			
			
			// Third line, built from Boosts_3 and BoostsNum_3. It also shows the row for a zero or
			// negative difference.
			if(InfoIf3 == 1)
			{
				ExlRow boostLine3 = ExlDataMgr.RoleBoosts.GetRowById(fastUpStrid);
				if(boostLine3!=null)
				{
					int valueType = (int)boostLine3.GetRowField(ExlField_RoleBoosts.ValueType);
					string RewardTitle = ExlDataMgr.GetTranslation((string)boostLine3.GetRowField(ExlField_RoleBoosts.BoostsName));
					int boost = fastUpNum - curInfo3Num;
					
					string bsNum = string.Empty;
					if(valueType == 0)
					{
						bsNum = GameCoinUtil.ToQianFenHaoString(boost);
					}
					else
					{
						bsNum = ((boost*1.0f/10000.0f)*100.0f)+"%";
					}
					
					SetRewardTitle(RewardTitle,"+"+bsNum,InfoRes3,2);
				}
			}
			else if(InfoIf3 == 0)
			{
				if(row != null)
				{
					// Same text path as the first two lines, using InfoTitle_3, Info_3 and the
					// third icon.
					string RewardTitle = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Building.InfoTitle_3).ToString());
					string RewardDesc = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_BuildingUpgradeCommon.Info_3).ToString());
					if(RewardDesc!="-1" && RewardDesc!="0")
					{
						SetRewardTitle(RewardTitle,RewardDesc,InfoRes3,2);
					}
				}
			}
			
			int LineNum = 0;
			if(line != null)
			{
				// Power gain is the next row's Power minus curPower. For example, 12000 against
				// 9500 shows "+" followed by 2500 formatted with GameCoinUtil.ToQianFenHaoString.
				// This row is added on every pass that reaches here.
				LineNum = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.Power);
			}
			
			int powerNum = LineNum - curPower;
			SetRewardTitle(ExlDataMgr.GetText(4840),"+" + GameCoinUtil.ToQianFenHaoString(powerNum),powerPlus,2);
			
			// Repositioning runs after all rows have been activated and named, so the table lays
			// out the final set.
			TopRequireGrid.GetComponent<UITable>().RepositionLate();
        }
		
		// Turning the object off and on fires OnDisable then OnEnable. That reruns RefreshGold,
		// re-arms guide sending and replaces BuildingUI's active state. It also leaves the panel
		// active even if it was inactive before Init.
		gameObject.SetActive(false);
		gameObject.SetActive(true);
	}

	/// <summary>
	/// 排队队列是否正在被使用
	/// </summary>
	/// <returns></returns>
	private bool CheckBuildQueueTime()
	{
		// Returns true while the queue manager's ItemTime is still later than the server time
		// value divided by 1000. For example, a server value of 5,000,000 gives 5,000, so an
		// ItemTime of 5,100 counts as in use.
		if (Game.QueTimeMgr.ItemTime > Game.GetServerTimeSeconds()/1000)
		{
			return true;
		}
		return false;
		
	}
	
	private void SetObjPanel(ResourceType type,int ResourceNum)
	{
		GameObject resObj=null;
        resObj.GetComponent<BuildingRecourcesItem>().InitResoureceRequire(type,ResourceNum);
		// Slots 0, 1 and 2 place the object at x = -200, 0 and 200. Higher slot values leave its
		// position unchanged, and the slot advances on every call.
		switch(objIndex)
		{
		case 0:
			resObj.transform.localPosition=new Vector3(-200,0,0);
			break;
		case 1:
			resObj.transform.localPosition=new Vector3(0,0,0);
			break;
		case 2:
			resObj.transform.localPosition=new Vector3(200,0,0);
			break;
		}
		objIndex++;
	}
	
	private void RefreshGold()
	{
        // Recomputes a gold total from the three stored item needs, the next row's stone and wood,
        // and the queue time. It does nothing while line is null.
        if (line != null)
        {
            ExlField_BuildingUpgradeCommon.Init(upgradeDataName);
            int money = 0;
            // An id of -1 skips that item's gold.
            if (needItemId1!=-1)
            {
                money += CityBuildNeedChecker.GetNeedItemGold(needItemId1,needItemNum1);
            }
            if (needItemId2!=-1)
            {
                money += CityBuildNeedChecker.GetNeedItemGold(needItemId2,needItemNum2);
            }
            if (needItemId3 != -1)
            {
                money += CityBuildNeedChecker.GetNeedItemGold(needItemId3,needItemNum3);
            }
            // Stone and wood are read here through ExlField_UpgradeCommon field ids, not through
            // the NeedNum fields that Init reads.
            int stoneNum = (int)line.GetRowField(ExlField_UpgradeCommon.NeedStone);
            if (stoneNum != 0)
            {
                money += CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone, stoneNum);
            }
            int woodNum = (int)line.GetRowField(ExlField_UpgradeCommon.NeedWood);
            if (woodNum != 0)
            {
                money += CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood, woodNum);
            }
            // 判定排队队列时间不足
			money += CityBuildNeedChecker.GetNeedQueueTimeGold(buildinginfo, line);
        }
	}
	
	/// <summary>
	/// At level 0 it shows line's raw value. At any other level, type 1 still shows line's raw
	/// value, and other types show line's value minus the value in the row with id level. For
	/// example, 800 against 600 gives "+200". The result goes into a requirement row, not a reward
	/// row.
	/// </summary>
	private void SetItemPowerOrHeroXp(int type, int vIndex, int level,ExlRow line,ExlData data)
    {
		if (line == null) return;
		
		int curNum =0;
		if(level == 0)
		{
			curNum = (int)line.GetRowField(vIndex);
		}
		else
		{
			ExlRow newline = data.GetRowById(level);
			if(type == 1)
			{
				 curNum = (int)line.GetRowField(vIndex); 
			}
			else
            {
                int lastNum =0;
                int currentNum = 0;
                lastNum = (int)newline.GetRowField(vIndex);
                currentNum = (int)line.GetRowField(vIndex);
				curNum = currentNum - lastNum;
			}
		}
		
		string title = "";
		// Type 1 adds a colon after its text, type 2 uses its text as is, and any other type gets
		// no title.
		if (type == 1)
		{
			title = ExlDataMgr.GetText(1124)+":";
		}
		else if (type == 2)
		{
			title = ExlDataMgr.GetText(1313);
		}
		
		string str = title + "+" + GameCoinUtil.ToQianFenHaoString(curNum);
		
		GetFreeItem().InitReward(type, str);
    }

    /// <summary>
    /// The reward row receives index after SetName has advanced it, the same order Init uses for
    /// requirement rows. Every call in this class passes type 2, so these rows are named
    /// "UpItem2…".
    /// </summary>
    private void SetRewardTitle(string title, string str, string respath, int type)
    {
        BuildingRewardItem rewardItem = GetFreeRewardObj();
        SetName(rewardItem.gameObject, type);
        rewardItem.InitReward(title, str, respath,index);
    }

	private void SetItemReward(int type, int tIndex, int vIndex, ExlRow line)
	{
		// The tIndex field must be a format string with a {0} slot, which receives the formatted
		// vIndex value.
		string sort = line.GetRowField(tIndex).ToString();
		int num = (int)line.GetRowField(vIndex);
		string str = string.Format(sort, GameCoinUtil.ToQianFenHaoString(num));
		
		GetFreeItem().InitReward(type, str);
	}

    /// <summary>
    /// Uses the same difference rule as SetItemPowerOrHeroXp. When isPercent is true, the
    /// difference is divided by 100 with integer division before formatting, so 1250 shows as 12.
    /// </summary>
    private void SetItemRewardPer(int type, int tIndex, int vIndex, int level, ExlRow line, ExlData data, bool isPercent = true)
    {
        if (line == null) return;

        string sort = line.GetRowField(tIndex).ToString();

        int curNum = 0;
        if (level == 0)
		{
            curNum = (int)line.GetRowField(vIndex);
		}
        else
		{
            ExlRow newline = data.GetRowById(level);
            int lastNum = (int)newline.GetRowField(vIndex);
            int currentNum = (int)line.GetRowField(vIndex);
            curNum = currentNum -lastNum;
        }

        string str = String.Empty;
        if (isPercent)
        {
            str = String.Format(sort, GameCoinUtil.ToQianFenHaoString(curNum / 100));
        }
        else
        {
            str = String.Format(sort, GameCoinUtil.ToQianFenHaoString(curNum));
        }

        GetFreeItem().InitReward(type, str);
	}

    /// <summary>
    /// Holds the detail window opened last, so other code can reach it.
    /// </summary>
    [HideInInspector]
    public GameObject DetailWindow = null;
  
    public void OnClickDetailInfoBtn()
	{
        // Nothing opens until Init has stored a building, and a failed window open returns before
        // anything is filled.
        if (buildinginfo == null) return;
        
        var comp = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/InformationUI/InfoUI");
        if (comp == null)
        {
            return;
        }
        DetailWindow = comp.gameObject;

        InformationUI bottom = (InformationUI)comp;
        // Clearing first means each click rebuilds the window's rows rather than adding to an
        // earlier list.
        bottom.ClearChild();
        int recoder = 0;

        // 标题
        string titleInfo1 = ExlField_Building.GetInfoTitle1(buildinginfo.type);
        // Radar always gets a three-column header with the extra flag set. Other buildings get 2,
        // 3 or 4 columns depending on how many leading info titles are not "0". Any other pattern,
        // such as a first title of "0", sets no header.
        string titleInfo2 = ExlField_Building.GetInfoTitle2(buildinginfo.type);
        string titleInfo3 = ExlField_Building.GetInfoTitle3(buildinginfo.type);

        // 特殊建筑最高级红色框
        if (buildinginfo.type == (int)BuildingType.Radar)
        {
            bottom.SetTitle(3, ExlDataMgr.GetText(1328), titleInfo1, titleInfo2, string.Empty, true);
        }
        // 其他普通建筑
        else if (titleInfo1 != "0" && titleInfo2 == "0" && titleInfo3 == "0")
        {
            bottom.SetTitle(2, ExlDataMgr.GetText(1328), titleInfo1, string.Empty, string.Empty);
        }
        else if (titleInfo1 != "0" && titleInfo2 != "0" && titleInfo3 == "0")
        {
            bottom.SetTitle(3, ExlDataMgr.GetText(1328), titleInfo1, titleInfo2, string.Empty);
        }
        else if (titleInfo1 != "0" && titleInfo2 != "0" && titleInfo3 != "0")
        {
            bottom.SetTitle(4, ExlDataMgr.GetText(1328), titleInfo1, titleInfo2, titleInfo3);
        }

        // Each listed case walks its own table from the first row to the last. It blanks values
        // equal to CommonData.ZERO or CommonData.ONE_NAGETIVE and flags the row whose level
        // matches the building's level as current. Building types without a case get only the
        // header.
        switch (buildinginfo.type)
        {
            // 大本
            case (int)BuildingType.BaseCommand:
                {
                    // The command building uses three columns: level, Info_1 as stored, and Info_2
                    // translated.
                    bottom.SetDesBottom(ExlDataMgr.GetText(5022));

                    ExlRow templeLine = null;
                    int level;
                    string number = string.Empty;
                    string num = string.Empty;
                    string conditions = string.Empty;
                    for (int i = 0; i < ExlDataMgr.BaseUP.GetRowCount(); i++)
                    {

                        templeLine = ExlDataMgr.BaseUP.GetRowByIndex(i);
                        level = (int)templeLine.GetRowField(ExlField_BaseUP.Level);
                        number = templeLine.GetRowField(ExlField_BaseUP.Info_1).ToString();
                        num = ExlDataMgr.GetTranslation(templeLine.GetRowField(ExlField_BaseUP.Info_2).ToString());
                        conditions = ExlDataMgr.GetTranslation(templeLine.GetRowField(ExlField_BaseUP.Info_3).ToString());
                        if (number == CommonData.ZERO || number == CommonData.ONE_NAGETIVE)
                        {
                            number = string.Empty;
                        }
                        if (num == CommonData.ZERO || num == CommonData.ONE_NAGETIVE)
                        {
                            num = string.Empty;
                        }
                        if (conditions == CommonData.ZERO || conditions == CommonData.ONE_NAGETIVE)
                        {
                            conditions = string.Empty;
                        }
                        if (level == buildinginfo.level)
                        {
                           bottom.SetInfoValueLabelThreeCenter(level.ToString(),number, num, true, false, level);
                        }
                        else
                        {
                            bottom.SetInfoValueLabelThreeCenter(level.ToString(), number,num, false, false, level);
                        }
                    }
                }
                break;
            case (int)BuildingType.Dockyard:
                {
                    // Info_2 is parsed as a float and multiplied by CommonData.F_100 before "%" is
                    // appended, so the blanking check on num compares text that already ends in
                    // "%".
                    bottom.SetDesBottom(ExlDataMgr.GetText(5022));

                    ExlRow templeLine = null;
                    int level;
                    string nums = string.Empty;
                    string num = string.Empty;
                    string conditions = string.Empty;
                    for (int i = 0; i < ExlDataMgr.DockUP.GetRowCount(); i++)
                    {
                        templeLine = ExlDataMgr.DockUP.GetRowByIndex(i);
                        level = (int)templeLine.GetRowField(ExlField_DockUP.Level);
                        nums = templeLine.GetRowField(ExlField_DockUP.Info_1).ToString();
                        num = (float.Parse(templeLine.GetRowField(ExlField_DockUP.Info_2).ToString()) * CommonData.F_100).ToString() + "%";
                        conditions = ExlDataMgr.GetTranslation(templeLine.GetRowField(ExlField_DockUP.Info_3).ToString());
                        if (nums == CommonData.ZERO || nums == CommonData.ONE_NAGETIVE)
                        {
                            nums = string.Empty;
                        }
                        if (num == CommonData.ZERO || num == CommonData.ONE_NAGETIVE)
                        {
                            num = string.Empty;
                        }
                        if (conditions == CommonData.ZERO || conditions == CommonData.ONE_NAGETIVE)
                        {
                            conditions = string.Empty;
                        }
                        if (level == buildinginfo.level)
                        {
                            bottom.SetInfoValueLabelFourCenter(level.ToString(),nums , num, conditions, true, false, level);
                        }
                        else
                        {
                            bottom.SetInfoValueLabelFourCenter(level.ToString(), nums, num, conditions, false, false, level);
                        }
                    }
                }
                break;
            case (int)BuildingType.HeavyDockyard:
                {
                    // This case sets no bottom description and fills four columns from the
                    // DockArtiUP table.
                    ExlRow templeLine = null;
                    int level;
                    string number = string.Empty;
                    string num = string.Empty;
                    string conditions = string.Empty;
                    for (int i = 0; i < ExlDataMgr.DockArtiUP.GetRowCount(); i++)
                    {
                        templeLine = ExlDataMgr.DockArtiUP.GetRowByIndex(i);
                        level = (int)templeLine.GetRowField(ExlField_DockArtiUP.Level);
                        number = templeLine.GetRowField(ExlField_DockArtiUP.Info_1).ToString();
                        num = ExlDataMgr.GetTranslation(templeLine.GetRowField(ExlField_DockArtiUP.Info_2).ToString());
                        conditions = ExlDataMgr.GetTranslation(templeLine.GetRowField(ExlField_DockArtiUP.Info_3).ToString());
                        if (number == CommonData.ZERO || number == CommonData.ONE_NAGETIVE)
                        {
                            number = string.Empty;
                        }
                        if (num == CommonData.ZERO || num == CommonData.ONE_NAGETIVE)
                        {
                            num = string.Empty;
                        }
                        if (conditions == CommonData.ZERO || conditions == CommonData.ONE_NAGETIVE)
                        {
                            conditions = string.Empty;
                        }
                        if (level == buildinginfo.level)
                        {
                            bottom.SetInfoValueLabelFourCenter(level.ToString(), number, num, conditions, true, false, level);
                        }
                        else
                        {
                            bottom.SetInfoValueLabelFourCenter(level.ToString(), number,num, conditions, false, false, level);
                        }
                    }
                }
                break;
            case (int)BuildingType.Radar:
                {
                    // Radar rows use their own three-column layout, with both Info values
                    // translated.
                    bottom.SetDesBottom(ExlDataMgr.GetText(5024));

                    ExlRow templeLine = null;
                    int level;
                    string dwByTime = string.Empty;
                    string bigWarning = string.Empty;
                    for (int i = 0; i < ExlDataMgr.RadarUP.GetRowCount(); i++)
                    {
                        templeLine = ExlDataMgr.RadarUP.GetRowByIndex(i);
                        level = (int)templeLine.GetRowField(ExlField_RadarUP.Level);
                        dwByTime = ExlDataMgr.GetTranslation(templeLine.GetRowField(ExlField_RadarUP.Info_1).ToString());
                        bigWarning = ExlDataMgr.GetTranslation(templeLine.GetRowField(ExlField_RadarUP.Info_2).ToString());
                        if (dwByTime == CommonData.ZERO || dwByTime == CommonData.ONE_NAGETIVE)
                        {
                            dwByTime = string.Empty;
                        }
                        if (bigWarning == CommonData.ZERO || bigWarning == CommonData.ONE_NAGETIVE)
                        {
                            bigWarning = string.Empty;
                        }
                        if (level == buildinginfo.level)
                        {
                            bottom.SetInfoValueLabelRadarThreeCenter(level.ToString(), dwByTime, bigWarning, true, false, level);
                        }
                        else
                        {
                            bottom.SetInfoValueLabelRadarThreeCenter(level.ToString(),dwByTime ,bigWarning , false, false, level);
                        }
                    }
                }
                break;
            case (int)BuildingType.ResearchInstitution:
                {
                    // Rows here take their level from the table's ID field, not from a Level
                    // field.
                    bottom.SetDesBottom(ExlDataMgr.GetText(2025));

                    ExlRow templeLine = null;
                    int level;
                    string information = string.Empty;
                    for (int i = 0; i < ExlDataMgr.LabImprovedUP.GetRowCount(); i++)
                    {
                        templeLine = ExlDataMgr.LabImprovedUP.GetRowByIndex(i);
                        level = (int)templeLine.GetRowField(ExlField_LabImprovedUP.ID);
                        information = templeLine.GetRowField(ExlField_LabImprovedUP.Info_1).ToString();
                        if (information == CommonData.ZERO || information == CommonData.ONE_NAGETIVE)
                        {
                            information = string.Empty;
                        }
                        if (level == buildinginfo.level)
                        {
                            bottom.SetInfoValueLabelTwoCenter(level.ToString(), information, true, false, level);
                        }
                        else
                        {
                            bottom.SetInfoValueLabelTwoCenter(level.ToString(), information, false, false, level);
                        }
                    }
                }
                break;
            case (int)BuildingType.Storehouse:
                {
                    // Storehouse values are translated and passed without the ZERO/ONE_NAGETIVE
                    // blanking that the other cases apply.
                    bottom.SetDesBottom(ExlDataMgr.GetText(2026));

                    ExlRow templeLine = null;
                    int level;
                    string info = string.Empty;
                    for (int i = 0; i < ExlDataMgr.StoreHouseUP.GetRowCount(); i++)
                    {
                        templeLine = ExlDataMgr.StoreHouseUP.GetRowByIndex(i);
                        level = (int)templeLine.GetRowField(ExlField_StorehouseUP.Level);
                        info = ExlDataMgr.GetTranslation(templeLine.GetRowField(ExlField_StorehouseUP.Info_1).ToString());
                        if (level == buildinginfo.level)
                        {
                            bottom.SetInfoValueLabelTwoCenter(level.ToString(), info, true, false, level);
                        }
                        else
                        {
                            bottom.SetInfoValueLabelTwoCenter(level.ToString(), info, false, false, level);
                        }
                    }
                }
                break;
            case (int)BuildingType.Factory:
                {
                    // Three values are read and blanked, but only Info_1 reaches the two-column
                    // row.
                    bottom.SetDesBottom(ExlDataMgr.GetText(5027));
                    ExlRow templeLine = null;
                    int level;
                    string info = string.Empty;
                    string info1 = string.Empty;
                    string info2 = string.Empty;
                    for (int i = 0; i < ExlDataMgr.FactoryUP.GetRowCount(); i++)
                    {
                        templeLine = ExlDataMgr.FactoryUP.GetRowByIndex(i);
                        level = (int)templeLine.GetRowField(ExlField_FactoryUP.Level);
                        info = templeLine.GetRowField(ExlField_FactoryUP.Info_1).ToString();
                        info1 = ExlDataMgr.GetTranslation(templeLine.GetRowField(ExlField_FactoryUP.Info_2).ToString());
                        info2 = ExlDataMgr.GetTranslation(templeLine.GetRowField(ExlField_FactoryUP.Info_3).ToString());

                        if (info == CommonData.ZERO || info == CommonData.ONE_NAGETIVE)
                        {
                            info = string.Empty;
                        }
                        if (info1 == CommonData.ZERO || info1 == CommonData.ONE_NAGETIVE)
                        {
                            info1 = string.Empty;
                        }
                        if (info2 == CommonData.ZERO || info2 == CommonData.ONE_NAGETIVE)
                        {
                            info2 = string.Empty;
                        }
                        if (level == buildinginfo.level)
                        {
                            bottom.SetInfoValueLabelTwoCenter(level.ToString(), info, true, false, level);
                        }
                        else
                        {
                            bottom.SetInfoValueLabelTwoCenter(level.ToString(), info, false, false, level);
                        }
                    }
                }
                break;
            case (int)BuildingType.NuclearReactor:
                {
                    // This table is read through ExlField_BuildingUpgradeCommon field ids, and
                    // none of its Info values is translated. Only the first two values reach the
                    // three-column row.
                    bottom.SetDesBottom(ExlDataMgr.GetText(5028));
                    ExlRow templeLine = null;
                    int level;
                    string info = string.Empty;
                    string info1 = string.Empty;
                    string info2 = string.Empty;
                    for (int i = 0; i < ExlDataMgr.NuclearReactorUP.GetRowCount(); i++)
                    {
                        templeLine = ExlDataMgr.NuclearReactorUP.GetRowByIndex(i);
                        level = (int)templeLine.GetRowField(ExlField_BuildingUpgradeCommon.Level);
                        info = templeLine.GetRowField(ExlField_BuildingUpgradeCommon.Info_1).ToString();
                        info1 = templeLine.GetRowField(ExlField_BuildingUpgradeCommon.Info_2).ToString();
                        info2 = templeLine.GetRowField(ExlField_BuildingUpgradeCommon.Info_3).ToString();
                        if (info == CommonData.ZERO || info == CommonData.ONE_NAGETIVE)
                        {
                            info = string.Empty;
                        }
                        if (info1 == CommonData.ZERO || info1 == CommonData.ONE_NAGETIVE)
                        {
                            info1 = string.Empty;
                        }
                        if (info2 == CommonData.ZERO || info2 == CommonData.ONE_NAGETIVE)
                        {
                            info2 = string.Empty;
                        }
                        if (level == buildinginfo.level)
                        {
                            bottom.SetInfoValueLabelThreeCenter(level.ToString(), info, info1, true, false, level);
                        }
                        else
                        {
                            bottom.SetInfoValueLabelThreeCenter(level.ToString(), info, info1, false, false, level);
                        }
                    }
                }
                break;
            case (int)BuildingType.ElectricPlant:
                {
                    // The rows for this building type come from the OilRigUP table, with Info_3
                    // translated and all three values shown in four columns.
                    bottom.SetDesBottom(ExlDataMgr.GetText(5029));

                    ExlRow templeLine = null;
                    int level;
                    string info = string.Empty;
                    string info1 = string.Empty;
                    string info2 = string.Empty;
                    for (int i = 0; i < ExlDataMgr.OilRigUP.GetRowCount(); i++)
                    {
                        templeLine = ExlDataMgr.OilRigUP.GetRowByIndex(i);
                        level = (int)templeLine.GetRowField(ExlField_BuildingUpgradeCommon.Level);
                        info = templeLine.GetRowField(ExlField_BuildingUpgradeCommon.Info_1).ToString();
                        info1 = templeLine.GetRowField(ExlField_BuildingUpgradeCommon.Info_2).ToString();
                        info2 = ExlDataMgr.GetTranslation(templeLine.GetRowField(ExlField_BuildingUpgradeCommon.Info_3).ToString());
                        if (info == CommonData.ZERO || info == CommonData.ONE_NAGETIVE)
                        {
                            info = string.Empty;
                        }
                        if (info1 == CommonData.ZERO || info1 == CommonData.ONE_NAGETIVE)
                        {
                            info1 = string.Empty;
                        }
                        if (info2 == CommonData.ZERO || info2 == CommonData.ONE_NAGETIVE)
                        {
                            info2 = string.Empty;
                        }
                        if (level == buildinginfo.level)
                        {
                            bottom.SetInfoValueLabelFourCenter(level.ToString(), info, info1, info2, true, false, level);
                        }
                        else
                        {
                            bottom.SetInfoValueLabelFourCenter(level.ToString(), info, info1, info2, false, false, level);
                        }
                    }
                }
                break;
            case (int)BuildingType.PowerPlant:
                {
                    // Same four-column layout as the previous case, read from PowerPlantUP.
                    bottom.SetDesBottom(ExlDataMgr.GetText(5030));

                    ExlRow templeLine = null;
                    int level;
                    string info = string.Empty;
                    string info1 = string.Empty;
                    string info2 = string.Empty;
                    for (int i = 0; i < ExlDataMgr.PowerPlantUP.GetRowCount(); i++)
                    {
                        templeLine = ExlDataMgr.PowerPlantUP.GetRowByIndex(i);
                        level = (int)templeLine.GetRowField(ExlField_BuildingUpgradeCommon.Level);
                        info = templeLine.GetRowField(ExlField_BuildingUpgradeCommon.Info_1).ToString();
                        info1 = templeLine.GetRowField(ExlField_BuildingUpgradeCommon.Info_2).ToString();
                        info2 = ExlDataMgr.GetTranslation(templeLine.GetRowField(ExlField_BuildingUpgradeCommon.Info_3).ToString());
                        if (info == CommonData.ZERO || info == CommonData.ONE_NAGETIVE)
                        {
                            info = string.Empty;
                        }
                        if (info1 == CommonData.ZERO || info1 == CommonData.ONE_NAGETIVE)
                        {
                            info1 = string.Empty;
                        }
                        if (info2 == CommonData.ZERO || info2 == CommonData.ONE_NAGETIVE)
                        {
                            info2 = string.Empty;
                        }
                        if (level == buildinginfo.level)
                        {
                            bottom.SetInfoValueLabelFourCenter(level.ToString(), info, info1, info2, true, false, level);
                        }
                        else
                        {
                            bottom.SetInfoValueLabelFourCenter(level.ToString(), info, info1, info2, false, false, level);
                        }
                    }
                }
                break;
            case (int)BuildingType.BBDockyard:
                {
                    // Ship-yard tables use the four-column layout with Info_3 translated. The next
                    // two cases repeat the pattern for their own tables and description texts.
                    bottom.SetDesBottom(ExlDataMgr.GetText(5031));
                    ExlRow templeLine = null;
                    int level;
                    string info = string.Empty;
                    string info1 = string.Empty;
                    string info2 = string.Empty;
                    for (int i = 0; i < ExlDataMgr.BBShipyardUP.GetRowCount(); i++)
                    {
                        templeLine = ExlDataMgr.BBShipyardUP.GetRowByIndex(i);
                        level = (int)templeLine.GetRowField(ExlField_BBShipyardUP.Level);
                        info = templeLine.GetRowField(ExlField_BBShipyardUP.Info_1).ToString();
                        info1 = templeLine.GetRowField(ExlField_BBShipyardUP.Info_2).ToString();
                        info2 = ExlDataMgr.GetTranslation(templeLine.GetRowField(ExlField_BBShipyardUP.Info_3).ToString());
                        if (info == CommonData.ZERO || info == CommonData.ONE_NAGETIVE)
                        {
                            info = string.Empty;
                        }
                        if (info1 == CommonData.ZERO || info1 == CommonData.ONE_NAGETIVE)
                        {
                            info1 = string.Empty;
                        }
                        if (info2 == CommonData.ZERO || info2 == CommonData.ONE_NAGETIVE)
                        {
                            info2 = string.Empty;
                        }
                        if (level == buildinginfo.level)
                        {
                            bottom.SetInfoValueLabelFourCenter(level.ToString(), info, info1, info2, true, false, level);
                        }
                        else
                        {
                            bottom.SetInfoValueLabelFourCenter(level.ToString(), info, info1, info2, false, false, level);
                        }
                    }
                }
                break;
            case (int)BuildingType.CCDockyard:
                {
                    bottom.SetDesBottom(ExlDataMgr.GetText(5032));
                    ExlRow templeLine = null;
                    int level;
                    string info = string.Empty;
                    string info1 = string.Empty;
                    string info2 = string.Empty;
                    for (int i = 0; i < ExlDataMgr.CCShipyardUP.GetRowCount(); i++)
                    {
                        templeLine = ExlDataMgr.CCShipyardUP.GetRowByIndex(i);
                        level = (int)templeLine.GetRowField(ExlField_CCShipyardUP.Level);
                        info = templeLine.GetRowField(ExlField_CCShipyardUP.Info_1).ToString();
                        info1 = templeLine.GetRowField(ExlField_CCShipyardUP.Info_2).ToString();
                        info2 = ExlDataMgr.GetTranslation(templeLine.GetRowField(ExlField_CCShipyardUP.Info_3).ToString());
                        if (info == CommonData.ZERO || info == CommonData.ONE_NAGETIVE)
                        {
                            info = string.Empty;
                        }
                        if (info1 == CommonData.ZERO || info1 == CommonData.ONE_NAGETIVE)
                        {
                            info1 = string.Empty;
                        }
                        if (info2 == CommonData.ZERO || info2 == CommonData.ONE_NAGETIVE)
                        {
                            info2 = string.Empty;
                        }
                        if (level == buildinginfo.level)
                        {
                            bottom.SetInfoValueLabelFourCenter(level.ToString(), info, info1, info2, true, false, level);
                        }
                        else
                        {
                            bottom.SetInfoValueLabelFourCenter(level.ToString(), info, info1, info2, false, false, level);
                        }
                    }
                }
                break;
            case (int)BuildingType.DDDockyard:
                {
                    bottom.SetDesBottom(ExlDataMgr.GetText(5033));
                    ExlRow templeLine = null;
                    int level;
                    string info = string.Empty;
                    string info1 = string.Empty;
                    string info2 = string.Empty;
                    for (int i = 0; i < ExlDataMgr.DDShipyardUP.GetRowCount(); i++)
                    {
                        templeLine = ExlDataMgr.DDShipyardUP.GetRowByIndex(i);
                        level = (int)templeLine.GetRowField(ExlField_DDShipyardUP.Level);
                        info = templeLine.GetRowField(ExlField_DDShipyardUP.Info_1).ToString();
                        info1 = templeLine.GetRowField(ExlField_DDShipyardUP.Info_2).ToString();
                        info2 = ExlDataMgr.GetTranslation(templeLine.GetRowField(ExlField_DDShipyardUP.Info_3).ToString());
                        if (info == CommonData.ZERO || info == CommonData.ONE_NAGETIVE)
                        {
                            info = string.Empty;
                        }
                        if (info1 == CommonData.ZERO || info1 == CommonData.ONE_NAGETIVE)
                        {
                            info1 = string.Empty;
                        }
                        if (info2 == CommonData.ZERO || info2 == CommonData.ONE_NAGETIVE)
                        {
                            info2 = string.Empty;
                        }
                        if (level == buildinginfo.level)
                        {
                            bottom.SetInfoValueLabelFourCenter(level.ToString(), info, info1, info2, true, false, level);
                        }
                        else
                        {
                            bottom.SetInfoValueLabelFourCenter(level.ToString(), info, info1, info2, false, false, level);
                        }
                    }
                }
                break;
        }

        // Repositioning runs once, after every row for the chosen building type has been added.
        bottom.Repositionlater();
    }

    public void ClickToGuide()
    {
        // Sends the guide call at once, unlike the half-second delay used after queue updates.
        Game.C2CGuide();
    }
}
