/*
 * Counts the ships of one type, or of all types, across the barracks, the dock formations, the
 * hospital and the production queue, and builds per-class lists of the ship IDs the player has any
 * of. GetAllCount stores the requested ID in TypeId and then runs four private counters that all
 * read it, so TypeId and IdAllCount are shared state overwritten on each call, including the calls
 * made by GetMaxLock. The class also gathers plane info from loose planes and carrier battle
 * planes and sorts planes and carriers for display.
 */
using net_pb;
using System.Collections.Generic;
using System.Linq;
using System;

public class FleetCardMgr
{

    public int IdAllCount;

    public int TypeId;

    /// <summary>
    /// Leaves the sort lists null; they are created only when fleetCardMgr or GetMaxLock runs.
    /// </summary>
    public FleetCardMgr()
    {

    }

    public void fleetCardMgr()
    {
        GetMaxLock();
    }


    int _barrackCount;

    int _shipsCount;

    int _woundCount;

    int _prepareCount;
    List<int> _battlesSort;

    List<int> _cruiserSort;

    List<int> _destroyerSort;

    int _zhanliejianMax;

    /// <summary>
    /// 战列舰的开放序列
    /// </summary>
    public List<int> BattlesSort
    {
        get { return _battlesSort; }
    }

    /// <summary>
    /// 巡洋舰的开放序列
    /// </summary>
    public List<int> CruiserSort
    {
        get { return _cruiserSort; }
    }

    /// <summary>
    /// 驱逐舰的开放序列
    /// </summary>
    public List<int> DestroyerSort
    {
        get { return _destroyerSort; }
    }

    List<string> _cvSort;

    public List<string> CvSort
    {
        get { return _cvSort; }
    }


    /// <summary>
    /// 兵营里空闲的数量
    /// </summary>
    public int BarrackCount
    {
        get { return _barrackCount; }
    }

    /// <summary>
    /// 舰船中空闲的数量
    /// </summary>
    public int ShipsCount
    {
        get { return _shipsCount; }
    }
    /// <summary>
    /// 伤兵营中伤兵的数量
    /// </summary>
    public int WoundCount
    {
        get { return _woundCount; }
    }
    /// <summary>
    /// 生产中的数量
    /// </summary>
    public int PrepareCount
    {
        get { return _prepareCount; }
    }


    /// <summary>
    /// 返回一个舰船的总数
    /// </summary>
    /// <param name="shipId"></param>
    /// <returns></returns>
    public int GetAllCount(int shipId)
    {
        // Example: 3 in barracks, 5 across formations, 1 wounded and 2 in production give 11,
        // which is also stored in IdAllCount. TypeId 0 adds up every type.
        IdAllCount = 0;
        TypeId = shipId;
        GetBarrackInfoCount();
        GetShipsCount();
        GetWoundCount();
        GetPrepareCount();
        return IdAllCount = _woundCount + _shipsCount + _barrackCount + _prepareCount;
    }

    /// <summary>
    /// 获得兵营里一个具体值的数量
    /// </summary>
    private void GetBarrackInfoCount()
    {
        // For a specific TypeId, the first barrack entry with that id sets the count and the loop
        // stops, so entries with a repeated id are not summed; for TypeId 0 all counts are summed.
        _barrackCount = 0;
        foreach (S2CTroopInfo item in Game.BarrackMgr.BarrackInfo)
        {
            //id为0的话表示总数
            if (TypeId == 0)
            {
                _barrackCount += item.count;
            }
            else
            {
                if (TypeId == item.id)
                {
                    _barrackCount = item.count;
                    break;
                }
            }

        }
    }

    /// <summary>
    /// 获取舰船里某一个舰船的数量
    /// </summary>
    private void GetShipsCount()
    {
        // Unlike the barrack and hospital counters, matching ships are summed over every grid of
        // every formation.
        _shipsCount = 0;
        foreach (S2CWarShipFormation itemGrids in Game.DockMgr.WarShipFormation)
        {
            //->战船格子
            foreach (S2CGridWarShip item in itemGrids.ship)
            {
                if (TypeId == 0)
                {
                    _shipsCount += item.num;
                }
                else
                {
                    if (item.warShipId == TypeId)
                    {
                        _shipsCount += item.num;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获得伤兵营里的一个具体数量
    /// </summary>
    private void GetWoundCount()
    {
        // Same rule as the barrack counter: the first matching entry wins for a specific TypeId,
        // and 0 sums every entry.
        _woundCount = 0;
        foreach (S2CTroopInfo item in Game.HospitalMgr.WoundTroopInfo)
        {
            if (TypeId == 0)
            {
                _woundCount += item.count;
            }
            else
            {
                if (TypeId == item.id)
                {
                    _woundCount = item.count;
                    break;
                }
            }

        }
    }

    /// <summary>
    /// 获得生产中的具体数量
    /// </summary>
    private void GetPrepareCount()
    {
        // Passes the same TypeId to DockMgr.GetAllPrepare, so the queue count follows whatever ID
        // GetAllCount set.
        _prepareCount = 0;
        //获得总数
        _prepareCount = Game.DockMgr.GetAllPrepare(TypeId);
    }



    /// <summary>
    /// 已经解锁的舰船排序
    /// </summary>
    public void GetMaxLock()
    {
        // The lists are created once and kept, so IDs build up across calls. Contains prevents
        // duplicates, and an ID once added stays even if its count later drops to zero.
        if (_battlesSort == null)
        {
            _battlesSort = new List<int>();
        }

        if (_cruiserSort == null)
        {
            _cruiserSort = new List<int>();
        }

        if (_destroyerSort == null)
        {
            _destroyerSort = new List<int>();
        }

        foreach (S2CTroopInfo item in Game.BarrackMgr.BarrackInfo)
        {
            // Barrack IDs are split into fixed sets: 1, 4, 7, 10 and 13 go to the battleship list,
            // 2 to 14 in steps of 3 to cruisers, and 3 to 15 in steps of 3 to destroyers; any
            // other ID is ignored.
            if (item.id == 1 || item.id == 4 || item.id == 7 || item.id == 10 || item.id == 13)
            {
                // Short-circuit && runs GetAllCount only for IDs not yet listed, and each such
                // call overwrites TypeId and IdAllCount.
                if ((!_battlesSort.Contains(item.id)) && GetAllCount(item.id) != 0)
                {
                    _battlesSort.Add(item.id);
                }
            }
            if (item.id == 2 || item.id == 5 || item.id == 8 || item.id == 11 || item.id == 14)
            {
                if ((!_cruiserSort.Contains(item.id)) && GetAllCount(item.id) != 0)
                {
                    _cruiserSort.Add(item.id);
                }
            }
            if (item.id == 3 || item.id == 6 || item.id == 9 || item.id == 12 || item.id == 15)
            {
                if ((!_destroyerSort.Contains(item.id)) && GetAllCount(item.id) != 0)
                {
                    _destroyerSort.Add(item.id);
                }
            }
        }

        // Each list is sorted in ascending ID order, whatever order the barrack entries came in.
        _battlesSort.Sort();
        _cruiserSort.Sort();
        _destroyerSort.Sort();
    }


    /// <summary>
    /// 获取所有的飞机的总数
    /// </summary>
    /// <returns></returns>
    public List<PBPlaneInfo> GetAllPlaneCount()
    {
        // Loose planes are added as they are, while carrier planes are added only when info exists
        // and plane_id is not 0. A null or empty source list is skipped.
        List<PBPlaneInfo> infoList = new List<PBPlaneInfo>();
        if (Game.AirPlaneMgr.AirPlaneList != null && Game.AirPlaneMgr.AirPlaneList.Count > 0)
        {
            for (int i = 0; i < Game.AirPlaneMgr.AirPlaneList.Count; i++)
            {
                PBPlaneInfo info = Game.AirPlaneMgr.AirPlaneList[i].plane;

                infoList.Add(info);
            }

        }

        if (Game.CVMgr.CVInfoList != null && Game.CVMgr.CVInfoList.Count > 0)
        {
            for (int j = 0; j < Game.CVMgr.CVInfoList.Count; j++)
            {
                if (Game.CVMgr.CVInfoList[j].battlePlane != null && Game.CVMgr.CVInfoList[j].battlePlane.Count > 0)
                {
                    for (int m = 0; m < Game.CVMgr.CVInfoList[j].battlePlane.Count; m++)
                    {
                        if (Game.CVMgr.CVInfoList[j].battlePlane[m].info != null && Game.CVMgr.CVInfoList[j].battlePlane[m].info.plane_id != 0)
                        {
                            PBPlaneInfo info = Game.CVMgr.CVInfoList[j].battlePlane[m].info;

                            infoList.Add(info);
                        }
                    }
                }
            }
        }

        return infoList;
    }


    public List<PBPlaneInfo> GetNewAllPlane()
    {
        List<PBPlaneInfo> AllPlaneList = GetAllPlaneCount();
        // Sorts a freshly built list, so the source lists keep their own order.
        AllPlaneList.Sort(SortAllPlane);
        return AllPlaneList;
    }

    /// <summary>
    /// Orders by higher PlaneQuality first, then by higher plane_id. Example: qualities 3 and 2 put
    /// the quality-3 plane first, and equal quality with IDs 105 and 101 puts 105 first. A plane
    /// with no AirPlane row compares equal to every other plane.
    /// </summary>
    private int SortAllPlane(PBPlaneInfo X, PBPlaneInfo Y)
    {
        ExlData _airplane = ExlDataMgr.AirPlane;
        ExlRow xrow = _airplane.GetRowById(X.plane_id);
        ExlRow yrow = _airplane.GetRowById(Y.plane_id);
        if (xrow == null || yrow == null)
        {
            return 0;
        }
        int xQuality = (int)xrow.GetRowField(ExlField_AirPlane.PlaneQuality);
        int yQuality = (int)yrow.GetRowField(ExlField_AirPlane.PlaneQuality);
        int xType = (int)xrow.GetRowField(ExlField_AirPlane.AttackType);
        int yType = (int)yrow.GetRowField(ExlField_AirPlane.AttackType);
        if (xQuality > yQuality)
        {
            return -1;
        }
        else if (xQuality < yQuality)
        {
            return 1;
        }
        else if (xQuality == yQuality)
        {
            if (X.plane_id > Y.plane_id)
            {
                return -1;
            }
            else if (X.plane_id < Y.plane_id)
            {
                return 1;
            }
            else if (X == Y)
            {
                if (xType > yType)
                {
                    return -1;
                }
                else if (xType < yType)
                {
                    return 1;
                }
            }
        }
        return 0;

    }


    public List<S2CAirCraftCarrier> GetCVSort()
    {
        // Sorts CVMgr's own list in place and returns that same list, so every holder of
        // CVInfoList sees the new order.
        List<S2CAirCraftCarrier> CVList = Game.CVMgr.CVInfoList;
        CVList.Sort(GetCvSort);
        return CVList;
    }





    /// <summary>
    /// 获得伤兵营里的战船的数量
    /// </summary>
    /// <returns></returns>
    public int GetShipWound(int Type)
    {
        // Returns the count of the first hospital entry with that id, or 0 when there is none.
        int shipWound = 0;
        foreach (S2CTroopInfo item in Game.HospitalMgr.WoundTroopInfo)
        {
            if (Type == item.id)
            {
                shipWound = item.count;
                break;
            }
        }
        return shipWound;
    }


    /// <summary>
    /// Ascending by level, then by CVQuality when levels are equal; for example, levels 5 and 3 put
    /// the level-3 carrier first.
    /// </summary>
    private int GetCvSort(S2CAirCraftCarrier x, S2CAirCraftCarrier y)
    {
        ExlRow rowX = ExlDataMgr.CVData.GetRowById(x.infoId);
        int qualityX = (int)rowX.GetRowField(ExlField_CVData.CVQuality);

        ExlRow rowY = ExlDataMgr.CVData.GetRowById(y.infoId);
        int qualityY = (int)rowY.GetRowField(ExlField_CVData.CVQuality);

        if (x.level > y.level)
        {
            return 1;
        }
        else if (x.level < y.level)
        {
            return -1;
        }
        else if (x.level == y.level)
        {
            if (qualityX > qualityY)
            {
                return 1;
            }
            else if (qualityX < qualityY)
            {
                return -1;
            }
        }
        return 0;

    }


    public int GetAllShipsCount()
    {
        int AllCount = 0;
        // TypeId 0 makes every counter sum all types, so this is the player's total ship count.
        AllCount = GetAllCount(0);
        return AllCount;
    }
}
