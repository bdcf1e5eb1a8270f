/*
 * Lists the buildings that can go on one city land slot. Initial reads the comma-separated
 * building ids allowed for the slot's space type, counts how many of each type the main city
 * already has, and keeps one BuildingInfo per id with the remaining count. CreateUI hides every
 * row under grid, then reuses hidden pooled rows or instantiates new ones for entries that have
 * some left. childrenList is kept parallel to BuildingNumberList, so a clicked row maps back to
 * its entry. That entry opens the requirement window with an empty level-0 building on this land.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class CityBuildingListUIMgr : ComponentBase
{
    public int LandID;
    public int SpaceType;
    public List<BuildingInfo> BuildingNumberList = new List<BuildingInfo>();
    /// <summary>
    /// Maps a building type to how many of that type the main city holds. It is rebuilt on every
    /// Initial.
    /// </summary>
    private Dictionary<int, int> CurrentBuildingNumberDict = new Dictionary<int, int>();

    public GameObject grid;
    private GameObject prefab;

    private List<GameObject> childrenList = new List<GameObject>();
    private List<CityBuildingItemUIMgr> totalMgr = new List<CityBuildingItemUIMgr>();
    /// <summary>
    /// Suffix for row names. It resets only on OnEnable, so names keep growing across Initial calls
    /// while the list stays enabled.
    /// </summary>
    private int index = 0;

    private void Start()
    {
    }

    void OnEnable()
    {
        index = 0;
    }

    /// <summary>
    /// 计算当前地块上已经存在的当个，如果和可建造的相等则不显示该建筑
    /// 统计类型 type不同，数量
    /// </summary>
    private void CalculateCurrentBuildingNumber()
    {
        CurrentBuildingNumberDict.Clear();
        S2CMainCityInfo info = Game.CityMgr.MainCityInfo;
        if (info != null)
        {
            for (int i = 0; i < info.building_info.Count; i++)
            {
                S2CBuildingInfo building = info.building_info[i];
                int num = 0;
                // Remove then Add with num+1 works as an increment. For a type not yet present,
                // TryGetValue leaves num at 0, so the first building stores 1.
                if (CurrentBuildingNumberDict.TryGetValue(building.type, out num))
                {
                    CurrentBuildingNumberDict.Remove(building.type);

                }
                CurrentBuildingNumberDict.Add(building.type, num+1);
            }
        }
    }

    public void Initial(int type, int landID)
    {
        SpaceType = type;
        LandID = landID;

        CalculateCurrentBuildingNumber();

        BuildingNumberList.Clear();
        ExlData data = ExlDataMgr.CitySpaceType;
        ExlRow row = data.GetRowById(SpaceType);
        object obj = string.Empty;
        if (row != null)
        {
            obj = row.GetRowField(ExlField_CitySpaceType.CanBuildingID);
        }
        string buildingList = (string)obj;
        // For example, "3,5,12" gives three building ids, kept in the table's order.
        string[] list = buildingList.Split(',');
        ExlData buildingdata = ExlDataMgr.Building;
        for (int i = 0; i < list.Length; i++)
        {
            int BuildingNum = int.Parse(list[i]);
            ExlRow info = buildingdata.GetRowById(BuildingNum);
            BuildingInfo itemInfo = new BuildingInfo();
            itemInfo.BuildingType = BuildingNum;
            int BuildingTip = (int)info.GetRowField(ExlField_Building.BuildingTip);
            if (BuildingTip != -1)
            {
                itemInfo.DetailString = ExlDataMgr.GetText(BuildingTip);
            }
            else
            {
                itemInfo.DetailString = string.Empty;
            }
            itemInfo.BuildingName = ExlDataMgr.GetTranslation((string)info.GetRowField(ExlField_Building.BuildingName));

            int buildingTotalNum = (int)info.GetRowField(ExlField_Building.BuildingNum);
            int currentNum = 0;
            CurrentBuildingNumberDict.TryGetValue(BuildingNum, out currentNum);
            // Allowed 2 and built 1 leaves 1. A type that has never been built finds no entry,
            // uses 0 and keeps the full allowed count.
            int tmp = buildingTotalNum - currentNum;
            itemInfo.BuildingNumLeft = tmp;
            BuildingNumberList.Add(itemInfo);
        }
        CreateUI();
    }

    /// <summary>
    /// True when the building's level-1 upgrade row passes CityBuildNeedChecker.CheckNeeds; false
    /// when the building row is missing.
    /// </summary>
    private bool IsCanBuild(BuildingInfo info)
    {
        ExlRow row = ExlDataMgr.Building.GetRowById(info.BuildingType);
        if (row == null)
        {
            return false;
        }
        string uplevelname = (string)row.GetRowField(ExlField_Building.Upgrade);
        ExlData data = ExlDataMgr.GetDataByName(uplevelname);
        ExlRow line = data.GetRowById(1);
        return CityBuildNeedChecker.CheckNeeds(line);
    }

    // Building Id排序
    private int SortList(BuildingInfo info1, BuildingInfo info2)
    {
        if (info1.BuildingType > info2.BuildingType)
        {
            return -1;
        }
        if (info1.BuildingType < info2.BuildingType)
        {
            return 1;
        }
        return 0;
    }

    private void CreateUI()
    {
        // Cleared so its indices line up with BuildingNumberList again for this pass.
        if (childrenList != null && childrenList.Count > 0)
        {
            childrenList.Clear();
        }
        // Hides every row first, so only rows handed out by GetFreeMgr during this pass remain
        // visible.
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            grid.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < BuildingNumberList.Count; i++)
        {
            BuildingInfo info = BuildingNumberList[i];
            if (info.BuildingNumLeft > 0)
            {
                CityBuildingItemUIMgr item = GetFreeMgr();
                item.gameObject.name = prefab.name + index;
                item.Init(info);
                // Routes the row's click to BuildingItemSelected on this object.
                item.gameObject.GetComponent<UIButtonMessage>().target = gameObject;
                item.gameObject.GetComponent<UIButtonMessage>().functionName = "BuildingItemSelected";
                childrenList.Add(item.gameObject);
                index++;
            }
            else
            {
                // A null slot keeps the index alignment for entries with none left.
                childrenList.Add(null);
            }
        }
    }

    /// <summary>
    /// Loads the row prefab once, then returns the first hidden pooled row after activating it. If
    /// there is none, it adds a new child under grid to the pool.
    /// </summary>
    private CityBuildingItemUIMgr GetFreeMgr()
    {
        if (prefab == null)
        {
            prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingItem", false, true);
        }
        for (int i = 0; i < totalMgr.Count; i++)
        {
            if (totalMgr[i] != null && !totalMgr[i].gameObject.activeSelf)
            {
                totalMgr[i].gameObject.SetActive(true);
                return totalMgr[i];
            }
        }
        GameObject tmp = NGUITools.AddChild(grid, prefab);
        CityBuildingItemUIMgr mgr = tmp.GetComponent<CityBuildingItemUIMgr>();
        totalMgr.Add(mgr);
        return mgr;
    }

    private void BuildingItemSelected(GameObject sender)
    {
        for (int i = 0; i < childrenList.Count; i++)
        {
            // The index i found here is also the entry's index in BuildingNumberList, because both
            // lists were filled in the same loop.
            if (childrenList[i] == sender)
            {
                BuildingInfo info = BuildingNumberList[i];
                S2CBuildingInfo building = new S2CBuildingInfo();
                building.id = LandID;
                building.level = 0;
                building.type = info.BuildingType;
                building.is_empty = true;
                building.state = 1;
                 ComponentBase ui = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/CityUI/BuildingRequirementUI ", ActiveHideType.EAllHide);
                if (ui == null)
                {
                    return;
                }
                (ui as BuildRequirementUI).Init(building, BuildingCreateOrUpgradeState.ENormal, info);
                break;
            }
        }
    }

    public void CloseWindow()
    {
        WorldUIMain.Instance.CloseUIWindow(ActiveHideType.EAllHide);
    }
}
