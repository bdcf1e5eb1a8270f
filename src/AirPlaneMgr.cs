/*
 * Keeps the player's aircraft inventory in three backing lists (planes, blueprints and crafting
 * materials) and derives per-category views from each of them. The Init methods replace a backing
 * list with the bag contents from the server. The add, change, delete and update methods edit a
 * list in place. After a change the list is re-sorted and its category lists are rebuilt, so the
 * views follow the latest sort order. Planes mounted on carriers are read from Game.CVMgr. They
 * are merged in only by GetPlaneOnAC and BasePlaneSort, and BasePlaneSort also orders them by
 * formation and slot.
 */
using net_pb;
using System.Collections.Generic;

public class AirPlaneMgr
{
    /// <summary>
    /// Warehouse planes, kept sorted by SortTemp; GetAirByType, IsExistPlane, GetPlaneLvByID and
    /// BasePlaneSort all read from this list.
    /// </summary>
    private List<PBItem> _AirPlaneList = new List<PBItem>();
    public List<PBItem> AirPlaneList
    {
        get {return _AirPlaneList;}
        set { _AirPlaneList = value;}
    }
    /// <summary>
    /// Crafting materials, kept sorted by SortMaterialTemp; GetAirMaterialNum reads counts from
    /// this list.
    /// </summary>
    private List<PBItem> _AirMaterialList = new List<PBItem>();
    public List<PBItem> AirMaterialList
    {
        get { return _AirMaterialList; }
        set { _AirMaterialList = value; }
    }

    /// <summary>
    /// Blueprints, kept sorted by SortChipTemp (highest item_id first); GetAirChipByType and
    /// IfCanMakeAir read from it.
    /// </summary>
    private List<PBItem> _AirChipList = new List<PBItem>();
    public List<PBItem> AirChipList
    {
        get { return _AirChipList; }
        set { _AirChipList = value; }
    }

    /// <summary>
    /// Plane views built by GetAirByType; they are null until that method first runs and are
    /// replaced by new instances on each run.
    /// </summary>
    public List<PBItem> allAirList;
    public List<PBItem> fightAirList;
    public List<PBItem> copterAirList;
    public List<PBItem> bombAirList;
    public List<PBItem> dirigeAirList;

    /// <summary>
    /// Material views built by GetAirMaterialList; they follow the same null-until-built and
    /// replace-on-rebuild rule as the plane views.
    /// </summary>
    public List<PBItem> allAirMaterialList;
    public List<PBItem> metalAirMaterialList;
    public List<PBItem> energyAirMaterialList;
    public List<PBItem> specialAirMaterialList;

    /// <summary>
    /// Blueprint views built by GetAirChipByType; they follow the same null-until-built and
    /// replace-on-rebuild rule.
    /// </summary>
    public List<PBItem> AllAirChipList;
    public List<PBItem> fightAirChipList;
    public List<PBItem> copterAirChipList;
    public List<PBItem> bombAirChipList;
    public List<PBItem> dirigeChipAirList;
    /// <summary>
    /// Scratch list of carrier-mounted planes collected during one BasePlaneSort call; CheckCanAdd
    /// reads it to skip a produce_id that is already collected.
    /// </summary>
    List<PBItem> tempCVAirList = new List<PBItem>();

    /// <summary>
    /// Result of BasePlaneSort; the same instance is cleared and refilled on each call, so a list
    /// handed out earlier changes its contents.
    /// </summary>
    private List<PBItem> BaseAirList = new List<PBItem>();
    /// <summary>
    /// Split buffers for SortAirList: planes found in a carrier formation and planes that are not.
    /// </summary>
    private List<PBItem> planeForamationList = new List<PBItem>();
    private List<PBItem> planeNoForamationList = new List<PBItem>();
    /// <summary>
    /// 仓库中飞机
    /// </summary>
    /// <param name="allBags"></param>
    public void InitAirPlane(PBAllBags allBags)
    {
        // Clearing first makes this a full replace of the warehouse rather than an append.
        if (_AirPlaneList.Count != 0)
        {
            _AirPlaneList.Clear();
        }
        if (allBags.items.Count != 0)
        {
            _AirPlaneList.AddRange(allBags.items);
            _AirPlaneList.Sort(SortTemp);
        }
        // This runs even for an empty bag, so the category lists are reset to empty instead of
        // keeping stale entries.
        GetAirByType(_AirPlaneList);
    }

    /// <summary>
    /// 获取航母中的飞机
    /// </summary>
    /// <returns></returns>
    public static List<PBItem> GetPlaneOnAC()
    {
        // Each occupied carrier slot (info not null and plane_id above zero) is wrapped in a new
        // PBItem so upgrade and quality checks can take it like a warehouse item; item_id is set
        // to -1 and num to 1, and an empty list comes back when no carrier holds a plane.
        List<PBItem> pbitemlist = new List<PBItem>();
        foreach (S2CAirCraftCarrier each in Game.CVMgr.CVInfoList)
        {
            if(each.battlePlane != null)
            {
                foreach (PBIntPlaneInfo eachPlane in each.battlePlane)
                {
                    if (eachPlane.info !=null && eachPlane.info.plane_id > 0)
                    {
                        PBItem temp = new PBItem();
                        temp.item_id = -1;
                        temp.num = 1;
                        temp.plane = eachPlane.info;
                        pbitemlist.Add(temp);
                    }
                }
            }
        }
        return pbitemlist;
    }

    /// <summary>
    /// Comparator that puts the higher level first, then the higher PlaneQuality from the AirPlane
    /// table, then the higher plane_id; for example, levels 5 and 3 give -1 (x first), and equal
    /// levels with qualities 4 and 2 also give -1. If either plane has no table row the pair
    /// compares as 0, and both x.plane and y.plane must be non-null.
    /// </summary>
    public static int SortTemp(PBItem x, PBItem y)
    {

        ExlData exlPlane = ExlDataMgr.AirPlane;
        ExlRow rowX = exlPlane.GetRowById(x.plane.plane_id);
        ExlRow rowY = exlPlane.GetRowById(y.plane.plane_id);
        if (rowY == null || rowX == null)
        {
            return 0;
        }
        int planeLV_x = x.plane.level;
        int planeLV_y = y.plane.level;
        int quality_x = (int)rowX.GetRowField(ExlField_AirPlane.PlaneQuality);
        int quality_y = (int)rowY.GetRowField(ExlField_AirPlane.PlaneQuality);
        if (planeLV_x > planeLV_y)
        {
            return -1;
        }
        if (planeLV_x < planeLV_y)
        {
            return 1;
        }
        if (planeLV_x == planeLV_y)
        {
            if (quality_x > quality_y)
            {
                return -1;
            }
            if (quality_x < quality_y)
            {
                return 1;
            }
            if (quality_x == quality_y)
            {
                if (x.plane.plane_id > y.plane.plane_id)
                {
                    return -1;
                }
                if (x.plane.plane_id < y.plane.plane_id)
                {
                    return 1;
                }
            }
        }
		return 0;
    }
    public void InitAirChipBags(PBAllBags allBags = null)
    {
        if (_AirChipList.Count != 0)
        {
            _AirChipList.Clear();
        }
        // A null bag is accepted here and simply leaves the blueprint list empty after the clear.
        if (allBags != null && allBags.items.Count != 0)
        {
            _AirChipList.AddRange(allBags.items);
            _AirChipList.Sort(SortChipTemp);
        }
        // Runs regardless of input so the blueprint views always match the backing list.
        GetAirChipByType();
    }


    /// <summary>
    /// 图纸排序
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public int SortChipTemp(PBItem x, PBItem y)
    {
        // Descending item_id order: 21020 sorts before 21010, and equal ids compare as 0.
        int item_id_x = x.item_id;
        int item_id_y = y.item_id;
        if (item_id_x > item_id_y)
        {
            return -1;
        }
        if (item_id_x < item_id_y)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// 初始化制作材料
    /// </summary>
    /// <param name="allBags"></param>
    public void InitAirMaterialBags(PBAllBags allBags)
    {
        if (_AirMaterialList.Count != 0)
        {
            _AirMaterialList.Clear();
        }
        // Unlike InitAirChipBags, allBags must not be null here because items is read without a
        // check.
        if (allBags.items.Count != 0)
        {
            _AirMaterialList.AddRange(allBags.items);
            _AirMaterialList.Sort(SortMaterialTemp);
        }
        GetAirMaterialList(_AirMaterialList);
    }

    private int SortMaterialTemp(PBItem x, PBItem y)
    {
        
        // Quality comes from the Item table, while GetAirMaterialList classifies by the Material
        // table.
        ExlData exlItem = ExlDataMgr.Item;
        ExlRow rowX = exlItem.GetRowById(x.item_id);
        ExlRow rowY = exlItem.GetRowById(y.item_id);
        if (rowX == null || rowY == null)
        {
            return 0;
        }
        int quality_x = (int)rowX.GetRowField(ExlField_Item.ItemQuality);
        int quality_y = (int)rowY.GetRowField(ExlField_Item.ItemQuality);
        if (quality_x > quality_y)
        {
            return -1;
        }
        if (quality_x < quality_y)
        {
            return 1;
        }
        // Within one quality the lower item_id comes first, which is the opposite of the plane and
        // blueprint orders; for example, with equal quality 3, ids 500 and 400 give 1, so 400
        // sorts first.
        if (quality_x == quality_y)
        {
            if (x.item_id > y.item_id)
            {
                return 1;
            }
            if (x.item_id < y.item_id)
            {
                return -1;
            }
        }
        return 0;
    }

    /// <summary>
    /// 添加装备
    /// </summary>
    /// <param name="Equip"></param>
    public void AirItemAdd(PBItem Equip)
    {
        // An entry with the same item_id is replaced by the new object, otherwise it is appended;
        // the position does not matter because the list is re-sorted afterwards.
        bool isExist = false;
        foreach (PBItem everyItem in _AirPlaneList)
        {
            if (everyItem.item_id == Equip.item_id)
            {
                // Removing inside foreach works only because the break leaves the loop before the
                // enumerator advances; otherwise the next step would throw
                // InvalidOperationException.
                _AirPlaneList.Remove(everyItem);
                _AirPlaneList.Add(Equip);
                isExist = true;
                break;
            }
        }
        if (isExist == false)
        {
            _AirPlaneList.Add(Equip);
        }
        _AirPlaneList.Sort(SortTemp);
        GetAirByType(_AirPlaneList);
        // The notification fires after the sort and rebuild, so handlers read category lists that
        // already include Equip.
        Game.AirItemAddSuccess(Equip);
    }

    /// <summary>
    /// 删除装备
    /// </summary>
    /// <param name="AirId"></param>
    public void AirItemDelete(int AirId)
    {
        // Only the first entry with this item_id is removed; if none matches, nothing is re-sorted
        // and no delete notification is sent.
        foreach (PBItem everyItem in _AirPlaneList)
        {
            if (everyItem.item_id == AirId)
            {
                _AirPlaneList.Remove(everyItem);
                _AirPlaneList.Sort(SortTemp);
                GetAirByType(_AirPlaneList);
                Game.AirItemDeleteSuccess(AirId);
                break;
            }
        }
    }

    /// <summary>
    /// 更改装备-更新属性
    /// </summary>
    /// <param name="info"></param>
    public void AirItemChanged(PBItem info)
    {
        // The replace-or-append rule is the same as in AirItemAdd, and the change is also reported
        // through AirItemAddSuccess.
        bool isExist = false;
        foreach (PBItem everyItem in _AirPlaneList)
        {
            if (everyItem.item_id == info.item_id)
            {
                _AirPlaneList.Remove(everyItem);
                _AirPlaneList.Add(info);
                isExist = true;
                break;
            }
        }
        if (!isExist)
        {
            _AirPlaneList.Add(info);
        }
        _AirPlaneList.Sort(SortTemp);
        GetAirByType(_AirPlaneList);
        Game.AirItemAddSuccess(info);

    }

    /// <summary>
    /// 飞机物品更新
    /// </summary>
    /// <param name="bagType"></param>
    /// <param name="itemId"></param>
    /// <param name="num"></param>
    /// <param name="destroyTime"></param>
    public void UpdateAirChipItem(int bagType, int itemId, int num, int destroyTime)
    {
        // Non-positive ids and every bag type other than AirChip are ignored, so any bag update
        // can be routed through here.
        if (itemId <= 0)
        {
            return;
        }
        if (bagType == (int)PBBagTabType.AirChip)
        {
            UpdateChipItem(itemId, num, destroyTime);
        }
    }

    //飞机图纸
    public void UpdateChipItem(int itemId, int num, int destroyTime)
    {
        if (itemId <= 0)
        {
            return;
        }
        // For an existing entry, a num of 0 removes it and any other num overwrites its count and
        // expiry in place; returning right after the edit keeps the Remove from breaking the
        // foreach enumerator.
        foreach (PBItem items in _AirChipList)
        {
            if (items.item_id == itemId)
            {
                if (num == 0)
                {
                    _AirChipList.Remove(items);
                }
                else
                {
                    items.num = num;
                    items.destroy_time = destroyTime;
                }
                _AirChipList.Sort(SortChipTemp);
                GetAirChipByType();
                return;
            }
        }
        // With no match a new entry is appended with the given values, even when num is 0.
        PBItem item = new PBItem();
        item.item_id = itemId;
        item.num = num;
        item.destroy_time = destroyTime;
        _AirChipList.Add(item);
        _AirChipList.Sort(SortChipTemp);
        GetAirChipByType();
    }

    /// <summary>
    /// 制作材料更新
    /// </summary>
    /// <param name="bagType"></param>
    /// <param name="itemId"></param>
    /// <param name="num"></param>
    /// <param name="destroyTime"></param>
    public void UpdateAirMaterialItem(int bagType, int itemId, int num, int destroyTime)
    {
        if (itemId <= 0)
        {
            return;
        }
        // Only AirMakeMaterial updates get through; other bag types and non-positive ids are
        // dropped.
        if (bagType == (int)PBBagTabType.AirMakeMaterial)
        {
            UpdateMaterialItem(itemId, num, destroyTime);
        }
    }

    public void UpdateMaterialItem(int itemId, int num, int destroyTime)
    {
        if (itemId <= 0)
        {
            return;
        }
        // This uses the same remove-on-zero, update-in-place and append-if-missing rule as
        // UpdateChipItem, but keeps the SortMaterialTemp order.
        foreach (PBItem items in _AirMaterialList)
        {
            if (items.item_id == itemId)
            {
                if (num == 0)
                {
                    _AirMaterialList.Remove(items);
                }
                else
                {
                    items.num = num;
                    items.destroy_time = destroyTime;
                }
                _AirMaterialList.Sort(SortMaterialTemp);
                GetAirMaterialList(_AirMaterialList);
                return;
            }
        }
        PBItem item = new PBItem();
        item.item_id = itemId;
        item.num = num;
        item.destroy_time = destroyTime;
        _AirMaterialList.Add(item);
        _AirMaterialList.Sort(SortMaterialTemp);
        GetAirMaterialList(_AirMaterialList);
    }


    /// <summary>
    /// 分类
    /// </summary>
    /// <param name="item"></param>
    public void GetAirByType(List<PBItem> item)
    {
        //初始化各字段
        allAirList = new List<PBItem>();
        // New instances are created instead of clearing the old lists, so a reference taken
        // earlier keeps its old contents.
        fightAirList = new List<PBItem>();
        copterAirList = new List<PBItem>();
        bombAirList = new List<PBItem>();
        dirigeAirList = new List<PBItem>();

        //分类
        foreach (PBItem each in item)
        {
            // Every item goes into allAirList, even one without an AirPlane row; the typed lists
            // get only PlaneType 1 to 4, which line up with AirTypeIndex 1 to 4 in ShowAirByType.
            allAirList.Add(each);
            // each.plane must be non-null, because its plane_id is read before the row check.
            ExlRow AirRow = ExlDataMgr.AirPlane.GetRowById(each.plane.plane_id);
            if (AirRow == null) continue;
            int type = (int)AirRow.GetRowField(ExlField_AirPlane.PlaneType);
            switch (type)
            {
                case 1: fightAirList.Add(each); break;
                case 2: copterAirList.Add(each); break;
                case 3: bombAirList.Add(each); break;
                case 4: dirigeAirList.Add(each); break;
                default: break;
            }
        }
    }

    /// <summary>
    /// 飞机制作材料分类
    /// </summary>
    /// <param name="Item"></param>
    private void GetAirMaterialList(List<PBItem> Item)
    {
        allAirMaterialList = new List<PBItem>();
        metalAirMaterialList = new List<PBItem>();
        energyAirMaterialList = new List<PBItem>();
        specialAirMaterialList = new List<PBItem>();

        foreach (PBItem each in Item)
        {
            // As with planes, a material with no Material row still appears in the all-materials
            // list; only MaterialType 1 to 3 reach the typed lists.
            allAirMaterialList.Add(each);
            ExlRow itemRow = ExlDataMgr.Material.GetRowById(each.item_id);
            if (itemRow == null) continue;
            int type = (int)itemRow.GetRowField(ExlField_Material.MaterialType);
            switch (type)
            {
                case 1: metalAirMaterialList.Add(each); break;
                case 2: energyAirMaterialList.Add(each); break;
                case 3: specialAirMaterialList.Add(each); break;
                default: break;
            }
        }

    }

    /// <summary>
    /// 飞机图纸分类
    /// </summary>
    public void GetAirChipByType()
    {
        AllAirChipList = new List<PBItem>(); 
        fightAirChipList = new List<PBItem>();
        copterAirChipList = new List<PBItem>();
        bombAirChipList = new List<PBItem>();
        dirigeChipAirList = new List<PBItem>();

        foreach (PBItem each in _AirChipList)
        {
            // Unlike planes and materials, a blueprint with no AirPlaneMake row is left out of
            // AllAirChipList as well as out of the typed lists.
            ExlRow AirChiprow = ExlDataMgr.AirPlaneMake.GetRowById(each.item_id);
            if (AirChiprow != null)
            {
                AllAirChipList.Add(each);
                int type = (int)AirChiprow.GetRowField(ExlField_AirPlaneMake.ChipType);
                switch (type)
                {
                    case 1: fightAirChipList.Add(each); break;
                    case 2: copterAirChipList.Add(each); break;
                    case 3: bombAirChipList.Add(each); break;
                    case 4: dirigeChipAirList.Add(each); break;
                    default: break;
                }
            }
        }
    }

    /// <summary>
    /// 通过飞机ID，获取它的制作图纸ID
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    public int GetChipIDByAirID(int itemID)
    {
        int planeStartID = 21010;//策划规定，开始ID为21010
        int planeLastID = 23130;//策划规定，结束ID为23130
        // The scan checks every id from 21010 to 23130 inclusive, at most 2121 lookups, skipping
        // ids without a row. It returns the first blueprint id whose MakePlaneID equals itemID, or
        // 0 when none matches.
        for (int i = planeStartID; i <= planeLastID; i++)
        {
            ExlRow row = ExlDataMgr.AirPlaneMake.GetRowById(i);
            if (row == null)
            {
                continue;
            }
            int ID = (int)row.GetRowField(ExlField_AirPlaneMake.MakePlaneID);
            if (ID == itemID)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// 通过TabIndex和装备类型Index返回对应的装备列表
    /// </summary>
    public List<PBItem> ShowAirByType(int TagIndex, int AirTypeIndex)
    {
        // TagIndex 0 selects planes, 1 blueprints and 2 materials, and AirTypeIndex 0 is the
        // unfiltered list. Any other pair, such as material index 4, returns null, and a matched
        // list is itself null if its rebuild has never run.
        if (TagIndex == 0)//装备
        {
            switch (AirTypeIndex)
            {
                case 0: return allAirList;
                case 1: return fightAirList;
                case 2: return copterAirList;
                case 3: return bombAirList;
                case 4: return dirigeAirList;
                default: break;
            }
        }
        if (TagIndex == 1)//装备图纸
        {
            switch (AirTypeIndex)
            {
                case 0: return AllAirChipList;
                case 1: return fightAirChipList;
                case 2: return copterAirChipList;
                case 3: return bombAirChipList;
                case 4: return dirigeChipAirList;
                default: break;
            }
        }
        if (TagIndex == 2)//装备材料
        {
            switch (AirTypeIndex)
            {
                case 0: return allAirMaterialList;
                case 1: return metalAirMaterialList;
                case 2: return energyAirMaterialList;
                case 3: return specialAirMaterialList;
                default: break;
            }
        }
        return null;
    }

    /// <summary>
    /// 通过部队ID获取数量
    /// </summary>
    /// <param name="ItemID"></param>
    /// <returns></returns>
    public int GetAirMaterialNum(int ItemID)
    {
        // Returns the count of the first entry with this id, or 0 when the material is not held.
        foreach (PBItem each in _AirMaterialList)
        {
            if (each.item_id == ItemID)
            {
                return each.num;
            }
        }
        return 0;
    }

    public string ShowQualForegroundSpr(int qualityId)
    {
        string str = null;
        // Quality ids 1 to 5 map to a corner sprite name; any other id returns null.
        switch (qualityId)
        {
            case 1:
                str = "FJ-baisejiao_01";
                break;
            case 2:
                str = "FJ-lvsejiao_01";
                break;
            case 3:
                str = "FJ-lansejiao_01";
                break;
            case 4:
                str = "FJ-zisejiao_01";
                break;
            case 5:
                str = "FJ-jinsejiao_01";
                break;
        }
        return str;
    }

    public string ShowQualBackgroundSpr(int qualityId)
    {
        string str = null;
        // Quality ids 1 to 5 map to a background sprite name; any other id returns null.
        switch (qualityId)
        {
            case 1:
                str = "FJ-tongyong_bai";
                break;
            case 2:
                str = "FJ-tongyong_lv";
                break;
            case 3:
                str = "FJ-tongyong_lan";
                break;
            case 4:
                str = "FJ-tongyong_zi";
                break;
            case 5:
                str = "FJ-tongyong_jin";
                break;
        }
        return str;
    }

    /// <summary>
    /// 是否有可制造的飞机
    /// </summary>
    /// <returns></returns>
    public bool IfCanMakeAir()
    {
        foreach (PBItem pb in _AirChipList)
        {
            // True at the first blueprint that CanMakeAir accepts and whose plane type the
            // warehouse does not already hold.
            if (AirChipMakeUI.CanMakeAir(pb) == true && IsExistPlane(pb)== false)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 航空基地界面和军火库是否有飞机可以升级
    /// </summary>
    /// <returns></returns>
    public bool IfCanUpAir()
    {
        // Warehouse planes are checked first, then carrier planes; the first upgradable plane ends
        // the search.
        foreach (PBItem pb in _AirPlaneList)
        {
            if (AirUpgrade.CanUpgraade(pb,true) == true)
            {
                return true;
            }
        }

        // Each GetPlaneOnAC call builds a new wrapper list from the carriers, so the check, the
        // count and each indexed element come from separate builds.
        if (GetPlaneOnAC() == null || GetPlaneOnAC().Count <= 0)
        {
            return false;
        }
        for (int i = 0; i < GetPlaneOnAC().Count; i++) 
        {
            if (AirUpgrade.CanUpgraade(GetPlaneOnAC()[i],true) == true)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 军火库界面是否有飞机可以强化
    /// </summary>
    /// <returns></returns>
    public bool IfCanQualityAir()
    {
        // Warehouse planes are checked first, then carrier-mounted wrappers, and the first plane
        // that CanQualityUp accepts returns true.
        foreach (PBItem pb in _AirPlaneList)
        {
            if (AirQuality.CanQualityUp(pb,true) == true)
            {
                return true;
            }
        }

        if (GetPlaneOnAC() == null || GetPlaneOnAC().Count <= 0)
        {
            return false;
        }
        for (int i = 0; i < GetPlaneOnAC().Count; i++)
        {
            if (AirQuality.CanQualityUp(GetPlaneOnAC()[i],true) == true)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsExistPlane(PBItem chip)
    {
        // The chain is blueprint row, then its MakePlaneID, then that plane's PlaneTypeID, which
        // is compared against each warehouse plane's PlaneTypeID. A missing row at either step
        // gives false, and carrier-mounted planes are not considered.
        ExlRow rowChip = ExlDataMgr.AirPlaneMake.GetRowById(chip.item_id);
        if (rowChip == null)
        {
            return false;
        }
        int planeID = (int)rowChip.GetRowField(ExlField_AirPlaneMake.MakePlaneID);
        ExlRow rowItem = ExlDataMgr.AirPlane.GetRowById(planeID);
        if (rowItem == null)
        {
            return false;
        }
        int itemTypeID = (int)rowItem.GetRowField(ExlField_AirPlane.PlaneTypeID);

        for (int i = 0; i < _AirPlaneList.Count; i++)
        {
            rowItem = ExlDataMgr.AirPlane.GetRowById(_AirPlaneList[i].plane.plane_id);
            if (rowItem == null)
            {
                continue;
            }
            if ((int)rowItem.GetRowField(ExlField_AirPlane.PlaneTypeID) == itemTypeID)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 部队等级
    /// </summary>
    /// <param name="planeId"></param>
    /// <returns></returns>
    public int GetPlaneLvByID(int planeId)
    {
        int lv = 0;
        // The loop does not break, so if several planes share planeId the last one's level wins; 0
        // means no such plane.
        foreach (PBItem item in _AirPlaneList)
        {
            if (item.plane.plane_id == planeId)
            {
                lv = item.plane.level;
            }
        }
        return lv; 
    }

    public List<PBItem> BasePlaneSort()
    {
        if (BaseAirList.Count > 0)
        {
            BaseAirList.Clear();
        }

        if (tempCVAirList.Count > 0)
        {
            tempCVAirList.Clear();
        }
        // Warehouse planes are copied in first; carrier planes follow before sorting.
        BaseAirList.AddRange(_AirPlaneList);

        foreach (S2CAirCraftCarrier each in Game.CVMgr.CVInfoList)
        {
            if (each.battlePlane != null)
            {
                foreach (PBIntPlaneInfo eachplane in each.battlePlane)
                {
                     // Carrier planes are de-duplicated by produce_id only against planes
                     // collected in this call, not against warehouse entries.
                     if (eachplane.info != null && eachplane.info.plane_id > 0 && CheckCanAdd(eachplane.info.produce_id))
                    {
                        PBItem temp = new PBItem();
                        // The wrapper uses produce_id as item_id, unlike the -1 used by
                        // GetPlaneOnAC; num is left at its default.
                        temp.item_id = eachplane.info.produce_id;
                        temp.plane = eachplane.info;
                        tempCVAirList.Add(temp);
                    }
                }
            }
        }

        BaseAirList.AddRange(tempCVAirList);

        // After SortAirList, BaseAirList holds the unformed planes first and the formed ones after
        // them.
        SortAirList();
        return BaseAirList;
    }

    /// <summary>
    /// 检查是否需要添加
    /// </summary>
    /// <param name="produceid"></param>
    /// <returns></returns>

    bool CheckCanAdd(int produceid)
    {
        // An empty list means nothing is collected yet, so any produce_id is accepted.
        if (tempCVAirList.Count == 0)
        {
            return true;
        }

        for (int i = 0; i < tempCVAirList.Count; i++)
        {
            if (produceid == tempCVAirList[i].plane.produce_id)
            {
                return false;
            }
        }
        return true;
    }

    void SortAirList()
    {
        if (planeForamationList.Count > 0)
        {
            planeForamationList.Clear();
        }

        if (planeNoForamationList.Count > 0)
        {
            planeNoForamationList.Clear();
        }

        for (int i = 0; i < BaseAirList.Count; i++)
        {
   
            // A formation id of 0 means no carrier slot holds this produce_id. Warehouse entries
            // whose produce_id also sits on a carrier count as formed too.
            if (GetPlaneInCVForId(BaseAirList[i].plane.produce_id) == 0)
            {
                planeNoForamationList.Add(BaseAirList[i]);
            }
            else
            {
                planeForamationList.Add(BaseAirList[i]);
            }
        }

        // BaseAirList is cleared only after the split, because the split reads from it.
        if (BaseAirList.Count > 0)
        {
            BaseAirList.Clear();
        }

        // Formed planes sort by formation and slot, and unformed planes sort by level, quality and
        // id.
        planeForamationList.Sort(SortPlane);
        planeNoForamationList.Sort(SortPlaneNoFormation);

     
            BaseAirList.AddRange(planeNoForamationList);
            BaseAirList.AddRange(planeForamationList);

        
    }

    int GetPlaneInCVForId(int produce)
    {
        // Every carrier is scanned and the last match's formationId wins. A carrier whose
        // formationId is 0 makes its planes read as unformed.
        int formation = 0;
        foreach (S2CAirCraftCarrier each in Game.CVMgr.CVInfoList)
        {
            if (each.battlePlane != null)
            {
                foreach (PBIntPlaneInfo eachplane in each.battlePlane)
                {
                    if (eachplane.info != null && eachplane.info.plane_id > 0 && eachplane.info.produce_id == produce)
                    {
                        formation = each.formationId;
                    }
                }
            }
        }
        return formation;
    }

    int GetPlaneInCVGridId(int produce)
    {
        // Unlike GetPlaneInCVForId, this does not require plane_id above zero; the last matching
        // slot's gridId wins, and 0 means no match.
        int id = 0;
        foreach (S2CAirCraftCarrier each in Game.CVMgr.CVInfoList)
        {
            if (each.battlePlane != null)
            {
                foreach (PBIntPlaneInfo eachplane in each.battlePlane)
                {
                    if (eachplane.info != null && eachplane.info.produce_id == produce)
                    {
                        id = eachplane.gridId;
                    }
                }
            }
        }
        return id;
    }


    /// <summary>
    /// 排序
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    int SortPlane(PBItem x, PBItem y)
    {
        // Ascending formation id, then ascending grid id; for example, formation 1 grid 3 against
        // formation 1 grid 5 gives -1. Each comparison scans every carrier four times.
        int fromation_x = GetPlaneInCVForId(x.plane.produce_id);
        int fromation_y = GetPlaneInCVForId(y.plane.produce_id);

        if (fromation_x > fromation_y)
            return 1;
        if (fromation_x < fromation_y)
            return -1;
        if (fromation_x == fromation_y)
        {
            int id_x = GetPlaneInCVGridId(x.plane.produce_id);
            int id_y = GetPlaneInCVGridId(y.plane.produce_id);

            if (id_x > id_y)
            {
                return 1;
            }
            if (id_x < id_y)
            {
                return -1;
            }
        }

        return 0;
    }

    int SortPlaneNoFormation(PBItem x, PBItem y)
    {
        // This uses the same order as SortTemp: higher level, then higher quality, then higher
        // plane_id, with 0 when either table row is missing.
        ExlData exlPlane = ExlDataMgr.AirPlane;
        ExlRow rowX = exlPlane.GetRowById(x.plane.plane_id);
        ExlRow rowY = exlPlane.GetRowById(y.plane.plane_id);
        if (rowX == null || rowY == null)
        {
            return 0;
        }
        if (x.plane.level > y.plane.level)
        {
            return -1;
        }
        if (x.plane.level < y.plane.level)
        {
            return 1;
        }
        if (x.plane.level == y.plane.level)
        {
            int quality_x = (int)rowX.GetRowField(ExlField_AirPlane.PlaneQuality);
            int quality_y = (int)rowY.GetRowField(ExlField_AirPlane.PlaneQuality);
            if (quality_x > quality_y)
            {
                return -1;
            }
            if (quality_x < quality_y)
            {
                return 1;
            }
            if (quality_x == quality_y)
            {
                if (x.plane.plane_id > y.plane.plane_id)
                {
                    return -1;
                }
                if (x.plane.plane_id < y.plane.plane_id)
                {
                    return 1;
                }
            }
        }
        return 0;

    }

    //有未编队可出击的飞机
    public bool CheckCanDeployPlane()
    {
        // BasePlaneSort refreshes BaseAirList as a side effect. The result is true whenever the
        // merged warehouse and carrier list has any entry, whether or not that plane is in a
        // formation.
        BasePlaneSort();
        if (BaseAirList.Count > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
