/*
 * Holds the latest main-city server message and answers lookups over its building_info list by
 * building type. Each lookup walks the list and returns the first matching entry, falling back to
 * 0, false, -1, null or an empty list when none matches. Only BuildLevel and GetBuildingInfoById
 * check for a missing message or list; the others read MainCityInfo.building_info directly, so
 * MainCityInfo must be set before they are called and not cleared by Clear. GoToBuilding closes
 * open UI panels and moves the world view to a land id.
 */
using System.Collections.Generic;

public class CityMgr
{
    #region param

    private net_pb.S2CMainCityInfo mainCityInfo;

    public net_pb.S2CMainCityInfo MainCityInfo
    {
        get { return mainCityInfo; }
        set { mainCityInfo = value; }
    }

    #endregion

    public void Clear()
    {
        mainCityInfo = null;
    }

    /// <summary>
    /// Logs and returns the state of the first entry of this type; returns 0 when the type is
    /// absent.
    /// </summary>
    public int BuildState(BuildingType type)
    {
        foreach (var buildingInfo in MainCityInfo.building_info)
        {
            if (buildingInfo.type == (int)type)
            {
                GameDebug.Log(type + " 建筑状态： " + buildingInfo.state, "MyDebug=");
                return buildingInfo.state;
            }
            
        }

        return 0;
    }

    public int BuildLevel(BuildingType type)
    {
        if (MainCityInfo == null || MainCityInfo.building_info == null || MainCityInfo.building_info.Count == 0)
        {
            return 0;
        }
        foreach (var buildingInfo in MainCityInfo.building_info)
        {
            if (buildingInfo.type == (int)type)
            {
                return buildingInfo.level;
            }

        }

        return 0;
    }

    /// <summary>
    /// Any nonzero unlock value counts as unlocked here, while ChechUnlockByType requires exactly
    /// 1; for unlock 2 this returns true and that one false.
    /// </summary>
    public bool IfUnlock(BuildingType type)
    {
        foreach (var buildingInfo in MainCityInfo.building_info)
        {
            if (buildingInfo.type == (int)type)
            {
                if (buildingInfo.unlock == 0)
                {
                    return false;
                }
                return true;
            }

        }
        return false;
    }

    public List<net_pb.S2CBuildingInfo> BuildingInfoWithType(BuildingType type)
    {
        List<net_pb.S2CBuildingInfo> tempBuildingInfo = new List<net_pb.S2CBuildingInfo>();
        foreach (var buildingInfo in MainCityInfo.building_info)
        {
            if (buildingInfo.type == (int)type)
            {
                tempBuildingInfo.Add(buildingInfo);
            }
        }
        return tempBuildingInfo;
    }
    

    /// <summary>
    /// The argument is compared with each entry's type field, so this returns the first entry of
    /// that type.
    /// </summary>
    public net_pb.S2CBuildingInfo GetBuildingInfoById(int id)
    {
        if (MainCityInfo == null || MainCityInfo.building_info == null)
        {
            return null;
        }

        foreach (var buildingInfo in MainCityInfo.building_info)
        {
            if (buildingInfo.type == id)
            {
                return buildingInfo;
            }
        }
        return null;
    }

    /// <summary>
    /// Matches entries of type 4; returns -1 when absent, unlike BuildLevel, which returns 0.
    /// </summary>
    public int GetWatchTowerLevel()
    {
        foreach (var buildingInfo in MainCityInfo.building_info)
        {
            if (buildingInfo.type == 4)
            {
                return buildingInfo.level;
            }
        }

        return -1;
    }

    public bool ChechUnlockByType(BuildingType type)
    {
        foreach (var buildingInfo in MainCityInfo.building_info)
        {
            if (buildingInfo.type == (int)type && buildingInfo.unlock == 1)
            {
                return true;
            }
        }
        return false;
    }
    public void GoToBuilding(int landID)
    {
        // Land id 1 only closes the panels; every other id also closes the guide message box,
        // moves the view and shows the quest finger.
        if (landID == 1)
        {
            WorldUIMain.Instance.CloseAllUIPanel();
            return;
        }
        WorldUIMain.Instance.CloseAllUIPanel();
        if(UIGuideMgr.Instance != null)
        {
            UIGuideMgr.Instance.CloseMessageBox();
        }

        WorldUIMain.Instance.MoveToBuilding(landID);

        if(AjustQuest.Instance != null)
        {
            AjustQuest.Instance.ShowThisFinger();
        }
    }
}
