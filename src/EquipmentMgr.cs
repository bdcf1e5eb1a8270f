/*
 * Keeps the client's equipment state: owned equipment items, the enhancement-material and gem
 * bags, the per-formation equipment panels and the opened slot IDs. Server data arrives through
 * EquipMentMakings, EquipMentGem, InitEquipment, EquipmentRoleInfo and OpenEquipGrid, and later
 * changes come through the update, add, delete, switch and change methods, most of which edit the
 * matching list and then notify Game through a success callback. Each change to the owned
 * equipment ends in Sort, which rebuilds EquipmentList in two groups based on the LevelLimit
 * table. Enhancement checks compare the EquipmentPromote and Material tables against the material
 * bag of Game.EquipmentMgr, which need not be this instance.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;


public class EquipmentMgr  {

    public int DeEquipID;
    public ExlRow LineRow;
    public string IconRes;
    public int EquipInfoID;
    public int EquipLevel;
    public int _EquipMaterialID2;
    public int _EquipMaterialID3;
    public int _EquipMaterialID4;
    public int _EquipMaterialID5;
    public int _MaterialQualityId;

    #region 装备
    /// <summary>
    /// 装备的对象集合
    /// </summary>
    private List<PBItem> _EquipmentList = new List<PBItem>();
    /// <summary>
    /// The setter swaps the whole list, so Sort and the add, update and delete methods then work on
    /// whatever list was assigned.
    /// </summary>
    public List<PBItem> EquipmentList
    {
        get { return _EquipmentList; }
        set { _EquipmentList = value; }
    }
    /// <summary>
    /// 装备中获取的数据，包含出使用那件以及那个栏位开了
    /// </summary>
    private List<S2CEquipPanel> _EquipRoleList = new List<S2CEquipPanel>();
    /// <summary>
    /// Each panel carries an id, an isUse flag and equip key/value pairs that map a slot key to an
    /// equipment ID; EquipmentSwitch leaves isUse true only on panels whose id matches, and
    /// EquipmentChange and EquipmentCheck read only in-use panels.
    /// </summary>
    public List<S2CEquipPanel> EquipRoleList
    {
        get { return _EquipRoleList; }
        set { _EquipRoleList = value; }
    }
    /// <summary>
    /// 已经开了的栏为ID集合
    /// </summary>
    private PBInts _openGrid;
    /// <summary>
    /// Holds the message passed to OpenEquipGrid; GridId is then set to its ids list, so both names
    /// refer to one list until OpenLockEquip replaces GridId.
    /// </summary>
    public PBInts openGrid
    {
        get { return _openGrid; }
        set { _openGrid = value; }
    }

    /// <summary>
    /// 已经开格的栏位ID集合
    /// </summary>
    private List<int> _GridId = new List<int>();
    public List<int> GridId
    {
        get { return _GridId; }
        set { _GridId = value; }
    }

    /// <summary>
    /// 当前选择人物的开启栏的ID
    /// </summary>
    private List<int> _OtherPlayGridId = new List<int>();
    public List<int> OtherPlayGridId
    {
        get { return _OtherPlayGridId; }
        set { _OtherPlayGridId = value; }
    }

    #endregion
    #region 装备强化

    /// <summary>
    /// 强化材料的对象的集合
    /// </summary>
    private List<PBItem> _EquipmentMakingList = new List<PBItem>();
    /// <summary>
    /// Material bag entries carry item_id, num and destroy_time; UpdateEquipMaterialItem adds an
    /// entry only when no entry with that item_id exists, and IsContentMaterial and GetMaterial
    /// read this bag for enhancement checks.
    /// </summary>
    public List<PBItem> EquipmentMakingList
    {
        get { return _EquipmentMakingList; }
        set { _EquipmentMakingList = value; }
    }

    #region 装备宝石

    private List<PBItem> _EquipmentGemList = new List<PBItem>();
    /// <summary>
    /// Gem bag, edited the same way as the material bag but through UpdateEquipGemItem and without
    /// the red-dot check afterwards.
    /// </summary>
    public List<PBItem> EquipmentGemList
    {
        get { return _EquipmentGemList; }
        set { _EquipmentGemList = value; }
    }

    #endregion

    #endregion

    #region 进度按钮
    /// <summary>
    /// 装备道具的添加,更新,删除（数量为0表示删除）
    /// </summary>
    /// <param name="bagType">背包类型</param>
    /// <param name="itemId">道具ID</param>
    /// <param name="num">道具数量</param>
    public void UpdateEquipItem(int bagType, int itemId, int num, int destroyTime)
    {
        // Non-positive IDs are ignored, and bag types other than equip_gem and equip_material fall
        // through both branches with no effect.
        if (itemId <= 0)
        {
            return;
        }

        if (bagType == (int)BagType.equip_gem)
        {
            //宝石
            UpdateEquipGemItem(itemId, num, destroyTime);
        }
        else if (bagType == (int)BagType.equip_material)
        {
            UpdateEquipMaterialItem(itemId, num, destroyTime);
        }
    }

    public void UpdateEquipGemItem(int itemId, int num, int destroyTime)
    {
        if (itemId <= 0)
        {
            return;
        }

        // A list set to null through the property is recreated here, so the add path below can
        // still append.
        if (EquipmentGemList == null)
        {
            EquipmentGemList = new List<PBItem>();
        }

        foreach (PBItem item in EquipmentGemList)
        {
            if (item.item_id == itemId)
            {
                // A count of 0 deletes the entry. Returning right after Remove keeps the foreach
                // from moving on over the changed list, which would throw.
                if (num == 0)
                {
                    EquipmentGemList.Remove(item);
                }
                else
                {
                    item.num = num;
                    item.destroy_time = destroyTime;
                }

                return;
            }
        }

        // No entry matched, so a new item is appended; this happens even when num is 0.
        PBItem _item = new PBItem();
        _item.item_id = itemId;
        _item.num = num;
        _item.destroy_time = destroyTime;

        EquipmentGemList.Add(_item);
    }

    public void UpdateEquipMaterialItem(int itemId, int num, int destroyTime)
    {
        if (itemId <= 0)
        {
            return;
        }

        // Same null guard as the gem bag, so a list set to null through the property is recreated
        // before it is searched.
        if (EquipmentMakingList == null)
        {
            EquipmentMakingList = new List<PBItem>();
        }

        foreach (PBItem item in EquipmentMakingList)
        {
            if (item.item_id == itemId)
            {
                if (num == 0)
                {
                    EquipmentMakingList.Remove(item);
                }
                else
                {
                    item.num = num;
                    item.destroy_time = destroyTime;
                }

                // The red-dot check runs with temp = true after every change to the material bag,
                // because whether equipment can be enhanced depends on the materials held.
                JudgeIfPushMessage(true);
                return;
            }
        }

        PBItem _item = new PBItem();
        _item.item_id = itemId;
        _item.num = num;
        _item.destroy_time = destroyTime;

        EquipmentMakingList.Add(_item);
        JudgeIfPushMessage(true);

    }

    /// <summary>
    /// 装备强化物数据初始化
    /// </summary>
    /// <param name="allBags"></param>
    public void EquipMentMakings(PBAllBags allBags)
    {
        // The old list is emptied before it is dropped, so any code still holding it sees an empty
        // list; from here on EquipmentMakingList is the same object as allBags.items.
        if (EquipmentMakingList.Count != 0)
        {
            EquipmentMakingList.Clear();
        }

        EquipmentMakingList = allBags.items;
        JudgeIfPushMessage(true);
    }


    public void EquipMentGem(PBAllBags allBags)
    {
        if (EquipmentGemList.Count != 0)
        {
            EquipmentGemList.Clear();
        }

        // Same replace pattern as the material bag, without the red-dot check.
        EquipmentGemList = allBags.items;
    }


    /// <summary>
    /// 装备零件的初始化
    /// </summary>
    /// <param name="allBags"></param>
    public void InitEquipment(PBAllBags allBags)
    {
        // Owned equipment is not stored in server order; it goes through Sort, which rebuilds
        // EquipmentList.
        Sort(allBags.items);
    }

    /// <summary>
    /// Rebuilds EquipmentList from item in two groups. For example, if the item's quality has a
    /// PromoteLevel of 20, an item at level 25 goes into the first group and one at level 10 into
    /// the second. A quality whose PromoteLevel is -1 goes into the second group. Items whose
    /// quality has no LevelLimit row are left out of EquipmentList.
    /// </summary>
    public void Sort(List<PBItem> item)
    {
        temp.Clear();

        // Items are copied into ListEquip first because item can be EquipmentList itself, as
        // passed by EquipmentAdd, EquipmentUpdate and EquipmentDelete, and that list is cleared
        // further down.
        ListEquip.Clear();
        foreach (PBItem all in item)
        {
            ListEquip.Add(all);
        }
        ListEquip.Sort(new System.Comparison<PBItem>(SortEquipByQuailityLevelIDTemp));


        // First pass: items whose level is at or above their quality's PromoteLevel, skipping
        // qualities whose PromoteLevel is -1.
        foreach (PBItem allRe in ListEquip)
        {
            PBEquipInfo info = allRe.equip_info;
            int quality = info.quality;
            int level = info.level;

            ExlRow data = ExlDataMgr.LevelLimit.GetRowById(quality);
            if (data != null)
            {

                int ultilLv = (int)data.GetRowField(ExlField_LevelLimit.PromoteLevel);
                if (ultilLv != -1 && level >= ultilLv)
                {
                    temp.Add(allRe);
                }
            }
        }

        // Second pass: items whose PromoteLevel is -1 or whose level is below it. Both passes walk
        // ListEquip in the same order, so each group keeps ListEquip's relative order.
        foreach (PBItem all in ListEquip)
        {
            PBEquipInfo info = all.equip_info;
            int quality = info.quality;
            int level = info.level;

            ExlRow data = ExlDataMgr.LevelLimit.GetRowById(quality);
            if (data != null)
            {
                int ultilLv = (int)data.GetRowField(ExlField_LevelLimit.PromoteLevel);
                if (ultilLv == -1)
                {
                    temp.Add(all);
                }

                if (level < ultilLv)
                {
                    temp.Add(all);
                }
            }





        }

        // temp is a reused field cleared at the start of Sort, so AddRange copies its items into
        // EquipmentList instead of sharing the temp list.
        if (EquipmentList.Count != 0)
        {
            EquipmentList.Clear();
        }
        EquipmentList.AddRange(temp);

    }

    /// <summary>
    /// Scratch lists kept as fields and cleared at the start of each Sort call.
    /// </summary>
    List<PBItem> temp = new List<PBItem>();


    List<PBItem> ListEquip = new List<PBItem>();



    private int SortEquipByQuailityLevelIDTemp(PBItem x, PBItem y)
    {


        return 0;
    }



    /// <summary>
    /// 判断是否能够强化
    /// </summary>
    /// <param name="ItemID"></param>
    /// <param name="quality"></param>
    /// <returns></returns>
    public bool IsContentMaterial(int ItemID, int quality)
    {
        // Collects the four MaterialID fields of every EquipmentPromote row whose column 1 equals
        // ItemID and whose column 2 equals quality, so two matching rows give eight required
        // entries. Each held material in Game.EquipmentMgr.EquipmentMakingList then removes one
        // equal entry and raises index. Example: required entries [A, B, C, D] with A and B held
        // give index 2 and leftover [C, D], which go to GetMaterial.
        int index = 0;
        int count = ExlDataMgr.EquipmentPromote.GetRowCount();
        List<int> materialList = new List<int>();
        for (int i = 0; i < count; i++)
        {
            ExlRow data = ExlDataMgr.EquipmentPromote.GetRowByIndex(i);
            if ((int)data.GetRowField(1) == ItemID && (int)data.GetRowField(2) == quality)
            {
                int MaterialID_1 =
                    (int)data.GetRowField(ExlField_EquipMentPromote.MaterialID_1);
                int MaterialID_2 =
                    (int)data.GetRowField(ExlField_EquipMentPromote.MaterialID_2);
                int MaterialID_3 =
                    (int)data.GetRowField(ExlField_EquipMentPromote.MaterialID_3);
                int MaterialID_4 =
                    (int)data.GetRowField(ExlField_EquipMentPromote.MaterialID_4);
                materialList.Add(MaterialID_1);
                materialList.Add(MaterialID_2);
                materialList.Add(MaterialID_3);
                materialList.Add(MaterialID_4);
            }
        }

        foreach (PBItem item in Game.EquipmentMgr.EquipmentMakingList)
        {
            if (materialList.Contains(item.item_id))
            {
                index++;
                // Remove drops only the first equal entry, so a material ID listed twice needs two
                // held entries with that item_id to clear both.
                materialList.Remove(item.item_id);
            }
        }


        // An empty leftover list means the materials are enough without the substitute check; this
        // includes the case where no promote row matched.
        return materialList.Count == 0 ? true : GetMaterial(materialList, index);
    }


    /// <summary>
    /// 返回是否能强化
    /// </summary>
    /// <param name="ItemList">强化物的ID集合</param>
    /// <param name="index">强化物已经符合要求的个数</param>
    /// <returns></returns>
    bool GetMaterial(List<int> ItemList, int index)
    {
        // Substitute pass: a held material covers a leftover entry when both Material rows share
        // the same MaterialID and the held one's MaterialLevel is strictly higher, with the levels
        // parsed from the field text. Continuing the example, index 2 plus substitutes for C and D
        // reaches 4 and returns true, while a substitute at an equal level does not count.
        foreach (PBItem item in Game.EquipmentMgr.EquipmentMakingList)
        {
            ExlRow data = ExlDataMgr.Material.GetRowById(item.item_id);
            string materialID =
                data.GetRowField(ExlField_EquipMaterial.MaterialID).ToString();
            string level =
                 data.GetRowField(ExlField_EquipMaterial.MaterialLevel).ToString();
            for (int i = 0; i < ItemList.Count; i++)
            {
                ExlRow data_temp = ExlDataMgr.Material.GetRowById(ItemList[i]);
                string materialID_temp =
                    data_temp.GetRowField(ExlField_EquipMaterial.MaterialID).ToString();
                string level_temp =
                 data_temp.GetRowField(ExlField_EquipMaterial.MaterialLevel).ToString();

                if (materialID == materialID_temp)
                {
                    if (int.Parse(level) > int.Parse(level_temp))
                    {
                        index++;
                        if (index <= 4)
                        {
                            ItemList.Remove(ItemList[i]);
                        }
                        // One held material covers one entry only, so the scan stops after this
                        // match.
                        break;
                    }
                }
            }
        }
        // The result is true only when index equals 4, which matches the four material fields read
        // from each promote row.
        if (index == 4)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// 获得装备中布阵界面展示的一列数据
    /// </summary>
    /// <param name="equipPanelList"></param>
    public void EquipmentRoleInfo(List<S2CEquipPanel> equipPanelList)
    {
        // Same replace pattern as EquipMentMakings. EquipRoleList becomes the caller's list, so
        // later edits by EquipmentSwitch and ChangeHeroEquipment change the caller's S2CEquipPanel
        // objects too.
        if (EquipRoleList.Count != 0)
        {
            EquipRoleList.Clear();
        }

        EquipRoleList = equipPanelList;
    }

    /// <summary>
    /// 获得已经开了的栏位
    /// </summary>
    /// <param name="openEquipGrid"></param>
    public void OpenEquipGrid(PBInts openEquipGrid)
    {
        // A null argument throws on the next read of openGrid.ids.
        openGrid = openEquipGrid;

        if (GridId.Count != 0)
        {
            GridId.Clear();
        }
        GridId = openGrid.ids;

    }

    public void OpenLockEquip(List<int> ids)
    {

        if (GridId.Count != 0)
        {
            GridId.Clear();
        }
        // Replaces the slot list with ids directly and leaves openGrid untouched, so openGrid.ids
        // and GridId can differ afterwards.
        GridId = ids;
    }


    /// <summary>
    /// 装备换装返回的值，更改人物的选择装备
    /// </summary>
    /// <param name="switchId"></param>
    public void EquipmentSwitch(int switchId)
    {
        // Every panel is reset before the match test. After the loop only panels whose id equals
        // switchId are in use; if none matches, no panel is in use and no success callback fires.
        foreach (S2CEquipPanel item in EquipRoleList)
        {
            item.isUse = false;
            if (item.id == switchId)
            {
                item.isUse = true;
                Game.EquipmentSwitchSuccess();
            }
        }
    }

    /// <summary>
    /// 装备更换进行修改
    /// </summary>
    /// <param name="State">更换装备状态值</param>
    /// <param name="grilleId">栏位ID</param>
    /// <param name="equipId">装备物品ID</param>
    public void EquipmentChange(int State, int grilleId, int equipId)
    {
        // Only the first in-use panel is edited; if no panel is in use, nothing changes and no
        // callback fires.
        foreach (S2CEquipPanel item in EquipRoleList)
        {
            if (item.isUse)
            {
                ChangeHeroEquipment(item, State, grilleId, equipId);
                break;
            }
        }
    }

    /// <summary>
    /// 更新人物的装备界面
    /// </summary>
    /// <param name="info"></param>
    /// <param name="State"></param>
    /// <param name="grilleId"></param>
    /// <param name="equipId"></param>
    private void ChangeHeroEquipment(S2CEquipPanel info, int State, int grilleId, int equipId)
    {
        // Slots are matched by key: State 0 empties the slot by storing 0, and any other State
        // stores equipId. The success callback runs even when no key equals grilleId.
        foreach (PBIntKeyValue item in info.equip)
        {
            if (item.key == grilleId)
            {
                if (State == 0)
                {
                    item.value = 0;
                }
                else
                {
                    item.value = equipId;
                }
                break;
            }
        }
        Game.EquipmentChangeSuccess(State, grilleId, equipId);
    }

    /// <summary>
    /// 装备更换的检查
    /// </summary>
    /// <param name="EquipId"></param>
    /// <returns></returns>
    public bool EquipmentCheck(int EquipId)
    {
        // Only panels marked in use are checked; returns true as soon as any of their slots holds
        // EquipId.
        foreach (S2CEquipPanel item in EquipRoleList)
        {
            if (item.isUse)
            {
                foreach (PBIntKeyValue equipment in item.equip)
                {
                    if (equipment.value == EquipId)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 通过装备ID去获取装备信息
    /// </summary>
    /// <param name="EquipId"></param>
    /// <returns></returns>
    public PBItem EquipmentFind(int EquipId)
    {
        // Linear search that returns the first item with that ID, or null if no item has it.
        foreach (PBItem item in EquipmentList)
        {
            if (item.item_id == EquipId)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// 装备添加,添加单数据不用排序
    /// </summary>
    /// <param name="Equip">装备的数据源</param>
    public void EquipmentAdd(PBItem Equip)
    {

        // An item whose item_id is already owned is not added again, but the list is still
        // re-sorted and the add callback still fires.
        if (EquipmentFind(Equip.item_id) == null)
        {
            EquipmentList.Add(Equip);
        }

        Sort(EquipmentList);

        Game.EquipmentAddSuccess(Equip);

        // Called with temp left at false, unlike the material-bag path, which passes true.
        JudgeIfPushMessage();
    }

    /// <summary>
    /// 装备更新
    /// </summary>
    /// <param name="Equip">更新的装备数据</param>
    public void EquipmentUpdate(PBItem Equip)
    {
        bool isTips = false;
        // Replaces the stored object with Equip by item_id and breaks right after editing the
        // list, so enumeration does not go on. If no item matches, Equip is not added, yet the
        // list is still re-sorted and the update callback still fires.
        foreach (PBItem item in EquipmentList)
        {
            if (item.item_id == Equip.item_id)
            {
                EquipmentList.Remove(item);
                EquipmentList.Add(Equip);
                break;
            }
        }

        Sort(EquipmentList);

        Game.EquipmentUpdateSuccess(Equip);

        if (isTips)
        {
            JudgeIfPushMessage();
        }
    }

    private void EquipOnceUpdate(PBItem EquipOld, PBItem EquipNew)
    {
        EquipmentList.Remove(EquipOld);
        EquipmentList.Add(EquipNew);

        Sort(EquipmentList);

        //装备单个更新的方法
        Game.EquipmentUpdateSuccess(EquipNew);


    }

    /// <summary>
    /// 装备删除
    /// </summary>
    /// <param name="EquipId">删除装备的ID</param>
    public void EquipmentDelete(int EquipId)
    {
        // Removes the first item with EquipId, re-sorts and notifies, then returns at once because
        // the list being enumerated has changed; an unknown ID leaves the list unchanged and fires
        // no callback.
        foreach (PBItem item in EquipmentList)
        {
            if (item.item_id == EquipId)
            {
                EquipmentList.Remove(item);

                Sort(EquipmentList);

                Game.EquipmentDeleteSuccess(EquipId);
                return;
            }
        }
    }

    /// <summary>
    /// 获取装备加成属性
    /// </summary>
    /// <param name="equipItem"></param>
    /// <returns></returns>
    public Dictionary<int, float> GetEquipBoostsById(PBItem equipItem)
    {
        // A null item returns null rather than an empty dictionary.
        if (equipItem == null)
        {
            return null;
        }

        Dictionary<int, float> BoostsList = new Dictionary<int, float>();
        int boltTop = 0;
        int emp_num = 0;
        int count = 5;

        ExlRow data = null;

        if (data == null)
        {
            return BoostsList;
        }

        for (int i = 0; i < count; i++)
        {
            int boostsId = (int)data.GetRowField(ExlField_EquipMent.BoostsID[i]);
            int boostsNum = (int)data.GetRowField(ExlField_EquipMent.BoostsNUM[i]);

            if (boostsId == -1 || BoostsList.ContainsKey(boostsId))
            {
                continue;
            }
            float boots = boostsNum * 1f * (boltTop + emp_num) / (10000) / (10000) * 100;

            if (BoostsList.ContainsKey(boostsId))
            {
                float old = BoostsList[boostsId];
                old += boots;
                BoostsList[boostsId] = old;
            }
            else
            {
                BoostsList.Add(boostsId, boots);
            }
        }
        return BoostsList;
    }


    /// <summary>
    /// 获取宝石的加成属性
    /// </summary>
    /// <param name="equipItem"></param>
    /// <returns></returns>
    public Dictionary<int, float> GetGemBoostsById(PBItem equipItem)
    {
        // A null item returns null rather than an empty dictionary.
        if (equipItem == null)
        {
            return null;
        }

        Dictionary<int, float> BoostsList = new Dictionary<int, float>();
        int count = 5;

        return BoostsList;
    }

    /// <summary>
    /// 是否推送红点信息
    /// </summary>
    public void JudgeIfPushMessage(bool temp = false)
    {
        // Walks the owned equipment and skips items that have no Equipment row; for the rest it
        // reads the quality's PromoteLevel and asks IsContentMaterial whether enough enhancement
        // materials are held.
        foreach (var item in EquipmentList)
        {
            PBEquipInfo pbItem = item.equip_info;

            ExlRow data = ExlDataMgr.Equipment.GetRowById(pbItem.equip_id);
            if (data == null)
            {
                continue;
            }
            string itemName = data.GetRowField(ExlField_EquipMent.EquipName).ToString();//名字
            int quality = pbItem.quality;//品质
            int lv = pbItem.level;//等级

            ExlRow dataTemp = ExlDataMgr.LevelLimit.GetRowById(quality);
            int UL = (int)dataTemp.GetRowField(ExlField_LevelLimit.PromoteLevel);//突破等级
            // A negative PromoteLevel ends the whole scan, not only this item, so later items are
            // not checked.
            if (UL < 0)
            {
                break;
            }

            bool judgeContent = IsContentMaterial(pbItem.equip_id, pbItem.quality);//强化材料是否足够

            if (lv >= UL && judgeContent != false)
            {
                continue;
            }
            else if (lv >= UL && temp == false)
            {
                //能强化
            }


        }
    }

    #endregion


}
