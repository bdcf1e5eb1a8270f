/*
 * Static checks for whether a city building can be built or upgraded, reading requirement rows
 * from ExlDataMgr and live state from the city, item, resource, queue, barrack and academy
 * managers under Game. CheckNeeds gives a yes or no, while CheckBuildUpState and CheckBuildState
 * fold the building, item, resource and queue checks into a numeric state. All three are built on
 * the single requirement helpers CheckNeedBuilding, CheckNeedItem, CheckNeedResource and
 * CheckNeedQueueTime. The gold methods price a shortfall through ExlField_Item and
 * ExlField_ItemInstantCost, and no state is kept between calls.
 */
using System.Collections.Generic;

/// <summary>
/// Detection of whether the building can be upgraded
/// </summary>
public class CityBuildNeedChecker
{
    #region Public function

    /// <summary>
    /// Detection of whether the building can be upgraded
    /// </summary>
    /// <param name="line"></param>
    /// <returns></returns>
    public static bool CheckNeeds(ExlRow line)
    {
        //To detect whether the Building
        int buildingID = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedBuilding);
        // Every check stops at the first failure, and a requirement id of -1 means none. NeedNum_1
        // is read as wood here and in CheckBuildUpState.
        int buildingLv = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedBuildingLv);
        if (!CheckNeedBuilding(buildingID, buildingLv))
        {
            return false;
        }

        //Detect item
        int mailId = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedItem);
        int mailCount = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedItemNum);
        // The item check uses bag 0, the general item store.
        if (!CheckNeedItem(mailId, mailCount))
        {
            return false;
        }

        //Detect Resources
        int oil = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_2);
        // Stone is tested before wood here, the reverse of CheckBuildUpState; only the order
        // differs, since any failure returns false.
        if (!CheckNeedResource(ResourceType.EStone, oil))
        {
            return false;
        }

        int electric = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_1);
        if (!CheckNeedResource(ResourceType.EWood, electric))
        {
            return false;
        }

        int uranium = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_3);
        if (!CheckNeedResource(ResourceType.ESilver, uranium))
        {
            return false;
        }
        return true;

    }

    /// <summary>
    ///Detection of whether the building can be upgraded Returns1 Represents possible Returns2 Not enough resources Back3 The queue was not idle 
    /// </summary>
    /// <param name="line"></param>
    /// <param name="upgradeDataName"></param>
    /// <returns></returns>
    public static int CheckBuildUpState(ExlRow line, string upgradeDataName)
    {
        //To detect whether the Building
        if(line == null)
            return 0;
        
        // Returns 0 when a building or item is missing, 1 when no queue is free (gold only), 2 when
        // resources are short, and 3 when resources are enough and a queue is free. Building and
        // item failures return at once; all resources are checked before the queue result is used.
        int buildingID = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedBuilding);
        int buildingLv = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedBuildingLv);
        if (!CheckNeedBuilding(buildingID, buildingLv))
        {
            return 0;
        }
        
        //Detect item
        int mailId = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedItem);
        // Item requirements here use bag 0, the general store, like CheckNeeds.
        int mailCount = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedItemNum);
        if (!CheckNeedItem(mailId, mailCount))
        {
            return 0;
        }

        //Detect queue time
        bool isOpenQueueTimeFlag = CheckNeedQueueTime();

        //Detect Resources
        bool flag = true;//Whether the resource meets the requirements of
        // NeedNum_1 is tested against wood and NeedNum_2 against stone, the same as CheckNeeds.
        int electric = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_1);
        // All three resources are checked with no early return, so flag ends false if any single
        // one is short.
        if (!CheckNeedResource(ResourceType.EWood, electric))
        {
            flag = false;
        }
        int oil = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_2);
        if (!CheckNeedResource(ResourceType.EStone, oil))
        {
            flag = false;
        }
        int uranium = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_3);
        if (!CheckNeedResource(ResourceType.ESilver, uranium))
        {
            flag = false;
        }

        // Enough resources while CheckNeedQueueTime is false gives 1; for example, enough
        // resources while two building queue entries are running.
        if (flag && !isOpenQueueTimeFlag)
        {
            return 1;
        }

        if (!flag)
        {
            return 2;
        }
        // Reached only when resources are enough and a queue is free: both buttons on.
        return (int)BuildUpState.ENotIdleToOpenQueneTime;

    }
    // Detection of whether the building can be built
    public static int CheckBuildState(ExlRow line, string upgradeDataName)
    {
        // Two building requirements from the UpgradeCommon fields; either may be -1 for none, and
        // a missing building returns 0 at once.
        int buildingID = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_1);
        int buildingLv = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_1_lv);
        if (!CheckNeedBuilding(buildingID, buildingLv))
        {
            return 0;
        }

        int buildingID2 = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_2);
        int buildingLv2 = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_2_lv);
        if (!CheckNeedBuilding(buildingID2, buildingLv2))
        {
            return 0;
        }

        //Detect queue Whether to buy queue time
        bool isOpenQueueTimeFlag = CheckNeedQueueTime();

        //Detect Resources
        bool flag = true;//Whether the resource meets the requirements of
        bool puzhao_flag = true;//Whether the item meets the requirements


        // Only stone and wood are checked for a build; silver is not part of this result.
        int oil = (int)line.GetRowField(ExlField_UpgradeCommon.NeedStone);
        if (!CheckNeedResource(ResourceType.EStone, oil))
        {
            flag = false;
        }
        

        int electric = (int)line.GetRowField(ExlField_UpgradeCommon.NeedWood);
        if (!CheckNeedResource(ResourceType.EWood, electric))
        {
            flag = false;
        }

        //Detect the items needed by the upgrade table
        if (upgradeDataName != null)
        {
            // Field indices are looked up by column name in the named upgrade table and then read
            // from line, so line must carry those columns. A null upgradeDataName skips the item
            // check and leaves puzhao_flag true.
            ExlData upgradeExlData = ExlDataMgr.GetDataByName(upgradeDataName);
            int exlField_NeedItemID_1;
            int exlField_NeedItemNum_1;
            int exlField_NeedItemID_2;
            int exlField_NeedItemNum_2;
            int exlField_NeedItemID_3;
            int exlField_NeedItemNum_3;
            upgradeExlData.GetFieldByName("NeedItemID_1",out exlField_NeedItemID_1);
            upgradeExlData.GetFieldByName("NeedItemNum_1", out exlField_NeedItemNum_1);
            upgradeExlData.GetFieldByName("NeedItemID_2", out exlField_NeedItemID_2);
            upgradeExlData.GetFieldByName("NeedItemNum_2", out exlField_NeedItemNum_2);
            upgradeExlData.GetFieldByName("NeedItemID_3", out exlField_NeedItemID_3);
            upgradeExlData.GetFieldByName("NeedItemNum_3", out exlField_NeedItemNum_3);


            int needItemID_1 = (int) line.GetRowField(exlField_NeedItemID_1);
            int needItemNum_1 = (int) line.GetRowField(exlField_NeedItemNum_1);

            int needItemID_2 = (int)line.GetRowField(exlField_NeedItemID_2);
            int needItemNum_2 = (int)line.GetRowField(exlField_NeedItemNum_2);

            int needItemID_3 = (int)line.GetRowField(exlField_NeedItemID_3);
            int needItemNum_3 = (int)line.GetRowField(exlField_NeedItemNum_3);

            // A slot counts as short only when its id is not -1 and GetNeedItemGold returns a
            // positive price, that is owned is below needed and the item has a non-zero cost.
            if (GetNeedItemGold(needItemID_1, needItemNum_1) > 0 && needItemID_1 != -1)
            {
                puzhao_flag = false;
            }

            if (GetNeedItemGold(needItemID_2, needItemNum_2) > 0 && needItemID_2 != -1)
            {
                puzhao_flag = false;
            }

            if (GetNeedItemGold(needItemID_3, needItemNum_3) > 0 && needItemID_3 != -1)
            {
                puzhao_flag = false;
            }
        }

        // Return order matters. Enough resources with CheckNeedQueueTime false gives EReady,
        // whatever the items. Short resources give ENeedMoreRes. Only when resources are enough
        // and the queue check is true can a short item give ENoEnoughItem; otherwise
        // ENotIdleForQueneTime.
        if (flag && !isOpenQueueTimeFlag)
        {
            return (int)OpenUpgradeUIState.EReady;
        }

        if (!flag)
        {
            return (int)OpenUpgradeUIState.ENeedMoreRes;
        }

        if (!puzhao_flag)
        {
            return (int)OpenUpgradeUIState.ENoEnoughItem;
        }

        return (int)OpenUpgradeUIState.ENotIdleForQueneTime;
    }
  
   
 
    /// <summary>
    /// Gold to finish the next level's build time at once. The time comes from buildCommonLine when
    /// given, otherwise from the upgrade table named in the building row at level info.level + 1;
    /// with neither, needTime stays 0.
    /// </summary>
    static public int GetNeedQueueTimeGold(net_pb.S2CBuildingInfo info,ExlRow buildCommonLine = null)
    {
        ExlRow line = ExlDataMgr.Building.GetRowById(info.type);
        ExlRow upgradeLine = null;
        if (line != null)
        {
            string upgradeName = (string)line.GetRowField(ExlField_Building.Upgrade);
            ExlData upgradeData = ExlDataMgr.GetDataByName(upgradeName);
            upgradeLine = upgradeData.GetRowById(info.level + 1);
        }

        int needTime = 0;
        if (buildCommonLine != null)
        {
            needTime = (int)buildCommonLine.GetRowField(ExlField_BuildingUpgradeCommon.OriginalTime);
        }
        else if (upgradeLine != null)
        {
            needTime = (int) upgradeLine.GetRowField(ExlField_BuildingUpgradeCommon.OriginalTime);
        }

        int timePercent = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(1);
        // timePercent is in parts per 10000: 3600 seconds with 5000 becomes 3600 / 1.5 = 2400
        // seconds, truncated to int.
        needTime = (int) ((float)(needTime) / (1+((float) timePercent/10000)));
        int needGold = 0;
        // Within the VIP free time the price is 1; above it, it is the cost of the time beyond the
        // free limit plus 1. With a limit of 300, 2400 seconds costs GetCostGold for 2100 seconds,
        // plus 1.
        if (needTime <= Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME))
        {
            needGold = 1;
        }
        else
        {
            needGold = ExlField_ItemInstantCost.GetCostGold(CostTypes.TIME, needTime - Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME));
            needGold += 1;
        }
        return needGold;

    }
    /// <summary>
    /// Get the gold price of the missing items
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    static public int GetNeedItemGold(int itemId, int count)
    {
        // Owned 3 and needed 5 gives 2 × GetItemCost(itemId); owning at least the count gives 0.
        int count_own = Game.ItemsMgr.ItemOwnCount(itemId);
        if (count_own >= count)
        {
            return 0;
        }
        int needCount = count - count_own;
        int needGold = ExlField_Item.GetItemCost(itemId) * needCount;
        return needGold;
    }

    /// <summary>
    /// Reads stock from ClientRoleInfo (uranium for ESilver, electric for EWood, oil for EStone),
    /// not from LocalResMgr as CheckNeedResource does. The shortfall is cast to int before pricing,
    /// so 1000 owned of 2500 prices 1500. Enough stock or any other type returns 0.
    /// </summary>
    static public int GetNeedResGold(ResourceType type, long count)
    {
        long ownCount;
        switch (type)
        {
            case ResourceType.ESilver:
                ownCount = Singleton<Game>.Instance.ClientRoleInfo.uranium;
                if (ownCount < count)
                {
                    int needCout = (int)(count - ownCount);
                    int needGold = ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, needCout);
                    return needGold;
                }
                break;
            case ResourceType.EWood:
                ownCount = Singleton<Game>.Instance.ClientRoleInfo.electric;
                if (ownCount < count)
                {
                    int needCout = (int)(count - ownCount);
                    int needGold = ExlField_ItemInstantCost.GetCostGold(CostTypes.WOOD, needCout);
                    return needGold;
                }
                break;
            case ResourceType.EStone:
                ownCount = Singleton<Game>.Instance.ClientRoleInfo.oil;
                if (ownCount < count)
                {
                    int needCout = (int)(count - ownCount);
                    int needGold = ExlField_ItemInstantCost.GetCostGold(CostTypes.STONE, needCout);
                    return needGold;
                }
                break;
            default:
                ownCount = 0;
                break;
        }

        return 0;
    }

    /// <summary>
    /// Checks the building queue time
    /// </summary>
    /// <returns></returns>
    public static bool CheckNeedQueueTime()
    {
        // No building queue entry gives true and more than one gives false. With a single entry,
        // args.values[3] decides: Tem_upgrade gives true, Permanent_upgrade gives true only while
        // QueTimeMgr.ItemTime is greater than the server time divided by 1000, and any other value
        // gives true.
        List<net_pb.PBQueueTimeInfo> infolist = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING);
        if (infolist.Count == 1)
        {
            if (int.Parse(infolist[0].args.values[3]) == (int)QueueTimeSpeedUpType.Tem_upgrade)
            {
                return true;
            }
            if (int.Parse(infolist[0].args.values[3]) == (int)QueueTimeSpeedUpType.Permanent_upgrade)
            {
                long ServerTimeSeconds = Game.GetServerTimeSeconds() / 1000;       
                if (Game.QueTimeMgr.ItemTime > ServerTimeSeconds)
                {
                    return true;
                }
                else
                {
                    return false;
                }
               
            }
        }
        else if (infolist.Count > 1)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Detects whether the building exists at the needed level
    /// </summary>
    /// <param name="buildingID"></param>
    /// <param name="buildingLV"></param>
    /// <returns></returns>
    public static bool CheckNeedBuilding(int buildingID, int buildingLV)
    {
        if (buildingID == -1)
            return true;//Building not required
        // Any building of that type at or above the level passes; two of the type at levels 3 and
        // 7 with level 5 needed return true.
        foreach (var info in Game.CityMgr.MainCityInfo.building_info)
        {
            if (info.type == buildingID && info.level >= buildingLV)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    ///Detection Resources whether they meet the requirements
    /// </summary>
    /// <param name="type"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    public static bool CheckNeedResource(ResourceType type, long count)
    {
        // Stock comes from LocalResMgr. An unknown type counts as 0 owned, so it passes only for a
        // count of 0 or less, and an equal amount passes for every type.
        long ownCount;
        switch (type)
        {
            case ResourceType.ESilver:
                ownCount = Game.LocalResMgr.GetLocalSilver();
                break;
            case ResourceType.EWood:
                ownCount = Game.LocalResMgr.GetLocalWood();
                break;
            case ResourceType.EStone:
                ownCount = Game.LocalResMgr.GetLocalStone();
                break;

            default:
                ownCount = 0;
                break;
        }

        if (ownCount < count)
        {
            return false;
        }
        return true;
    }

    public static bool CheckNeedUnlock(int needId)
    {
        // A missing unlock row gives false. UnlockType "1" looks for SorWID among barrack troop
        // ids; any other unlock type looks among the unlocked ship weapons.
        ExlRow line = ExlDataMgr.Unlock.GetRowById(needId);
        if (line != null)
        {
            {
                if (line.GetRowField(ExlField_Unlock.UnlockType).ToString() == "1")
                {
                    int troopId = int.Parse(line.GetRowField(ExlField_Unlock.SorWID).ToString());
                    foreach (var troopinfo in Game.BarrackMgr.BarrackInfo)
                    {
                        if (troopinfo.id == troopId)
                            return true;
                    }
                }
                else
                {
                    int shipWeaponId = int.Parse(line.GetRowField(ExlField_Unlock.SorWID).ToString());
                    foreach (int unlockId in Game.WarshipAcademyMgr.UnlockShipWeaponList)
                    {
                        if (unlockId == shipWeaponId)
                            return true;
                    }
                }
            }
        }
        return false;
    }

    public static bool CheckNeedSkill(int needId, int needLv)
    {
        // Needs both the SkillType row and an academy entry with key needId and value at least
        // needLv; a missing row gives false even when the skill is learned.
        ExlRow line = ExlDataMgr.SkillType.GetRowById(needId);
        if (line != null)
        {
            {
                foreach (var skillinfo in Game.AcademyMgr.AcademySkillList)
                {
                    if (skillinfo.key == needId && skillinfo.value >= needLv)
                        return true;
                }
            }
        }
        return false;
    }

    public static bool CheckNeedItem(int needId, int count, int bagType = 0)
    {
        // Bag 0 reads the general item store and BarrackBag the barrack store; any other bag type
        // counts 0 owned, so only a count of 0 or less passes.
        int count_own = 0;
        if (bagType == 0)
        {
            count_own = Game.ItemsMgr.ItemOwnCount(needId);
        }
        else if (bagType == (int)BagType.BarrackBag)
        {
            count_own = Game.BarrackMgr.ItemOwnCount(needId);
        }
       
        if (count_own >= count)
        {
            return true;//Detect
        }
        return false;
    }
    #endregion
}
