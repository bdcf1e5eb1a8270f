/*
 * Fills the requirement panel of the build/upgrade window for one building. Init reads the
 * building's table row and the upgrade row for the next level. For each requirement (queue time,
 * prerequisite buildings, items, stone, wood) and each reward (type-specific effect, hero XP,
 * power) it adds one child item under grid. Every child and the Des, Require and Reward blocks are
 * renamed through SetName from one rising counter, so their names follow the order in which Init
 * builds them. The next-level row and the needed item ids and counts stay in fields, so OnEnable
 * can re-price them through RefreshGold and write the total to BuildingUI.GoldLab each time the
 * panel is shown again.
 */
using net_pb;
using UnityEngine;

public class CityBuildingRequirementUIMgr : MonoBehaviour
{
    public GameObject grid;
    public CityBuildingUIMgr BuildingUI;
    public GameObject Des;
    public GameObject Require;
    public GameObject Reward;
    public UIScrollView ScrollView;

    /// <summary>
    /// Counter for child names. Starting at 100 keeps every name three digits long up to Item999,
    /// so the names also sort as text in creation order.
    /// </summary>
    private int index = 100;
    /// <summary>
    /// Upgrade row for the next level (info.level + 1). It is null before Init and when the table
    /// has no next level, and in both cases OnEnable and RefreshGold skip their gold work.
    /// </summary>
    private ExlRow line = null;
    /// <summary>
    /// Kept from Init so RefreshGold can add the queue-time gold for the same building later.
    /// </summary>
    private S2CBuildingInfo buildinginfo = null;
    private string upgradeDataName;
    /// <summary>
    /// Item id and count slots read from the next-level row. An id of -1 means the slot has no item
    /// requirement and is skipped both when building items and when summing gold.
    /// </summary>
    private int needItemId1;
    private int needItemNum1;
    private int needItemId2;
    private int needItemNum2;
    private int needItemId3;
    private int needItemNum3;

    /// <summary>
    /// Item prefab that Init loads before the first SetItem call. SetName on Des and Require does
    /// not need it.
    /// </summary>
    private GameObject item;

    /// <summary>
    /// Runs each time the panel becomes active: recomputes the gold label from the stored
    /// requirements, then asks the table and scroll view for a deferred reposition after any size
    /// changes.
    /// </summary>
    public void OnEnable()
    {
        RefreshGold();
        if (line != null)
        {
            // SetActiveState only acts on state 3, so passing 0 leaves both buttons as Init set
            // them.
            int ac_state = 0;
            BuildingUI.SetActiveState(ac_state);
        }
        grid.GetComponent<UITable>().RepositionLate();
        ScrollView.RepositionLate();
    }

    private void Start()
    {
       
    }

    /// <summary>
    /// Renames the object to Item&lt;index&gt; and advances the counter. Des, Require and Reward
    /// share this counter with the items, so each block sits among the items by when it was named.
    /// </summary>
    private void SetName(GameObject go)
    {
        go.name = "Item" + index;
        index++;
    }

    /// <summary>
    /// Instantiates the cached item prefab under grid and names it. item must already be loaded by
    /// Init.
    /// </summary>
    private GameObject SetItem()
    {
        GameObject obj = NGUITools.AddChild(grid, item);
        SetName(obj);
        return obj;
    }

    /// <summary>
    /// Builds the whole panel for one building. Blocks and items are created strictly in this
    /// order: description, Require, queue time, buildings, items, stone, wood, Reward, effect, hero
    /// XP, power.
    /// </summary>
    public void Init(S2CBuildingInfo info, BuildingCreateOrUpgradeState state)
    {
        buildinginfo = info;
        ExlRow row = ExlDataMgr.Building.GetRowById(info.type);
        // Stays -1 when the building row is missing or its Tip is -1. Either case collapses the
        // description block.
        int building_tip = -1;
        if (row != null)
        {
            building_tip = (int)row.GetRowField(ExlField_Building.Tip);
        }
        if (building_tip != -1)
        {
            Des.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(building_tip);
            SetName(Des);
        }
        else
        {
            // With no tip, the description sprite becomes fully transparent, is detached from all
            // four anchors and shrunk to 1 pixel high, and its label is hidden, so the block takes
            // almost no room.
            Des.GetComponentInChildren<UISprite>().color = new Color(0, 0, 0, 0);
            Des.GetComponentInChildren<UISprite>().topAnchor.target = null;
            Des.GetComponentInChildren<UISprite>().bottomAnchor.target = null;
            Des.GetComponentInChildren<UISprite>().leftAnchor.target = null;
            Des.GetComponentInChildren<UISprite>().rightAnchor.target = null;
            Des.GetComponentInChildren<UISprite>().ResetAnchors();
            Des.GetComponentInChildren<UISprite>().UpdateAnchors();
            Des.GetComponentInChildren<UISprite>().height = 1;
            Des.GetComponentInChildren<UILabel>().gameObject.SetActive(false);
        }
        // Named after Des, so Require comes before the requirement items created next.
        SetName(Require);
        item = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingRequirementItem", false, true);
        // When the building queue has an entry, it becomes the first requirement item.
        PBQueueTimeInfo queueinfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BUILDING, -1);
        if (queueinfo != null)
        {
            SetItem().GetComponent<CityBUildingRequireItemMgr>().InitQueueTimeRequire(queueinfo);
        }

        upgradeDataName = (string)row.GetRowField(ExlField_Building.Upgrade);
        ExlData data = ExlDataMgr.GetDataByName(upgradeDataName);

        // For example, a level 3 building reads row 4. At the table's last level this is null, and
        // only the description, Require and queue item are shown.
        line = data.GetRowById(info.level + 1);
        int gold = 0;
        if (line != null)
        {
            // A prerequisite building id of -1 means the slot is empty. Up to two prerequisites
            // can appear.
            int need_building_1 = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_1);
            if (need_building_1 != -1)
            {
                int need_building_1_lv = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_1_lv);
                SetItem().GetComponent<CityBUildingRequireItemMgr>().InitBuildingRequire(need_building_1, need_building_1_lv);
            }

            int need_building_2 = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_2);
            if (need_building_2 != -1)
            {
                int need_building_2_lv = (int)line.GetRowField(ExlField_UpgradeCommon.NeedBuilding_2_lv);
                SetItem().GetComponent<CityBUildingRequireItemMgr>().InitBuildingRequire(need_building_2, need_building_2_lv);
            }

            int need_item_id_1 = 0;
            int need_item_num_1 = 0;
            int need_item_id_2 = 0;
            int need_item_num_2 = 0;
            int need_item_id_3 = 0;
            int need_item_num_3 = 0;

            // The item columns are looked up by name in this particular upgrade table, and the
            // resulting column indices are then read from line. This differs from the fixed
            // ExlField_UpgradeCommon indices used for the other columns.
            data.GetFieldByName("NeedItemID_1", out need_item_id_1);
            data.GetFieldByName("NeedItemNum_1", out need_item_num_1);
            data.GetFieldByName("NeedItemID_2", out need_item_id_2);
            data.GetFieldByName("NeedItemNum_2", out need_item_num_2);
            data.GetFieldByName("NeedItemID_3", out need_item_id_3);
            data.GetFieldByName("NeedItemNum_3", out need_item_num_3);

            needItemId1 = (int)line.GetRowField(need_item_id_1);
            needItemNum1 = (int)line.GetRowField(need_item_num_1);
            needItemId2 = (int)line.GetRowField(need_item_id_2);
            needItemNum2 = (int)line.GetRowField(need_item_num_2);
            needItemId3 = (int)line.GetRowField(need_item_id_3);
            needItemNum3 = (int)line.GetRowField(need_item_num_3);

            ResourceType resourceType = ResourceType.RallyBook;
            if (needItemId1 != -1)
            {
                // Only the first item slot passes the extra true argument. All three slots pass
                // RallyBook and 0.
                SetItem().GetComponent<CityBUildingRequireItemMgr>().InitItemRequire(needItemId1, needItemNum1, resourceType, 0, true);
                gold += CityBuildNeedChecker.GetNeedItemGold(needItemId1, needItemNum1);
            }
            if (needItemId2 != -1)
            {
                SetItem().GetComponent<CityBUildingRequireItemMgr>().InitItemRequire(needItemId2, needItemNum2, resourceType, 0);
                gold += CityBuildNeedChecker.GetNeedItemGold(needItemId2, needItemNum2);
            }
            if (needItemId3 != -1)
            {
                SetItem().GetComponent<CityBUildingRequireItemMgr>().InitItemRequire(needItemId3, needItemNum3, resourceType, 0);
                gold += CityBuildNeedChecker.GetNeedItemGold(needItemId3, needItemNum3);
            }

            // Stone and wood use 0, not -1, to mean no requirement.
            int need_stone = (int)line.GetRowField(ExlField_UpgradeCommon.NeedStone);
            if (need_stone != 0)
            {
                SetItem().GetComponent<CityBUildingRequireItemMgr>().InitResoureceRequire(ResourceType.EStone, need_stone);
                gold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone, need_stone);
            }

            int need_wood = (int)line.GetRowField(ExlField_UpgradeCommon.NeedWood);
            if (need_wood != 0)
            {
                SetItem().GetComponent<CityBUildingRequireItemMgr>().InitResoureceRequire(ResourceType.EWood, need_wood);
                gold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood, need_wood);
            }

            gold += CityBuildNeedChecker.GetNeedQueueTimeGold(info);
            // Reward is named after every requirement item, so reward items follow it.
            SetName(Reward);
            // The effect line depends on the building type. Eight branches show next level minus
            // current level via SetItemRewardPer. Resource buildings show the next level's hourly
            // income unchanged. The warehouse shows nothing. The watch tower shows its info text
            // unless that text is empty or "0".
            if (info.type == (int)CityBuildingType.ECounsel) //Academy 学院
            {
                SetItemRewardPer(0, ExlField_AcademyUP.ResearchSpeedText, ExlField_AcademyUP.ResearchSpeed, info.level, line, data);
            }
            else if (info.type == (int)CityBuildingType.EBarracks)//BarrackBuilding 军营
            {
                SetItemRewardPer(0, ExlField_BarracksUP.TrainingSpeedText, ExlField_BarracksUP.TrainingSpeed, info.level, line, data);
            }
            else if (info.type == (int)CityBuildingType.EFarmland || info.type == (int)CityBuildingType.ESawmill || info.type == (int)CityBuildingType.EQuarry || info.type == (int)CityBuildingType.EMine)//资源
            {
                SetItemReward(0, ExlField_FarmUP.HourlyIncomeText, ExlField_FarmUP.HourlyIncome, line);
            }
            else if (info.type == (int)CityBuildingType.ECommandCenter)//CommandCenterBuilding 作战室
            {
                SetItemRewardPer(0, ExlField_HallOfWarUP.RallyCapacityText, ExlField_HallOfWarUP.RallyCapacity, info.level, line, data, false);
            }
            else if (info.type == (int)CityBuildingType.EHospital)//HospitalBuilding 伤兵医院
            {
                SetItemRewardPer(0, ExlField_HospitalUP.HospitalCapacityText, ExlField_HospitalUP.HospitalCapacity, info.level, line, data, false);
            }
            else if (info.type == (int)CityBuildingType.EMarketplace)//MarketplaceBuilding 市集
            {
                SetItemRewardPer(0, ExlField_MarketplaceUP.ResourcesHelpCapacityText, ExlField_MarketplaceUP.ResourcesHelpCapacity, info.level, line, data, false);
            }
            else if (info.type == (int)CityBuildingType.EWareHouse)//仓库
            {
            }
            else if (info.type == (int)CityBuildingType.EBase)//BaseBuilding 基地
            {
                SetItemRewardPer(0, ExlField_BaseUP.MarchCapacityText, ExlField_BaseUP.MarchCapacity, info.level, line, data, false);
            }
            else if (info.type == (int)CityBuildingType.EMightyBui)
            {
                SetItemRewardPer(0, ExlField_VillaUP.TrainCapacityText, ExlField_VillaUP.TrainCapacity, info.level, line, data, false);
            }
            else if (info.type == (int)CityBuildingType.EWall)//Wall墙
            {
                SetItemRewardPer(0, ExlField_WallUp.MaxTrapCountText, ExlField_WallUp.MaxTrapCount, info.level, line, data, false);
            }
            else if (info.type == (int)CityBuildingType.EWatchTower)//WatchTower哨塔
            {
                string watchTower = line.GetRowField(ExlField_WatchTower.InfoText).ToString();
                if (!string.IsNullOrEmpty(watchTower) && watchTower !="0")
                    SetItem().GetComponent<CityBUildingRequireItemMgr>().InitReward(0, watchTower);
            }
           
            // Hero XP (type 1) always shows the next-level value. Power (type 2) shows the gain
            // over the current level except at level 0.
            SetItemPowerOrHeroXp(1, ExlField_UpgradeCommon.HeroXp, info.level, line, data);
            SetItemPowerOrHeroXp(2, ExlField_UpgradeCommon.Power, info.level, line, data);
        }
        Game.C2CGuide();
    }

    /// <summary>
    /// Repeats Init's gold sum using the stored item slots, the stone and wood columns of line, and
    /// the queue-time gold of buildinginfo, then writes the total to the gold label. For example,
    /// with no items, stone 0 and wood 500, the total is GetNeedResGold(EWood, 500) plus the
    /// queue-time gold.
    /// </summary>
    private void RefreshGold()
    {
        if (line != null)
        {
            int gold = 0;
            if (needItemId1 != -1)
            {
                gold += CityBuildNeedChecker.GetNeedItemGold(needItemId1, needItemNum1);
            }
            if (needItemId2 != -1)
            {
                gold += CityBuildNeedChecker.GetNeedItemGold(needItemId2, needItemNum2);
            }
            if (needItemId3 != -1)
            {
                gold += CityBuildNeedChecker.GetNeedItemGold(needItemId3, needItemNum3);
            }
            int need_stone = (int)line.GetRowField(ExlField_UpgradeCommon.NeedStone);
            if (need_stone != 0)
            {
                gold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EStone, need_stone);
            }
            int need_wood = (int)line.GetRowField(ExlField_UpgradeCommon.NeedWood);
            if (need_wood != 0)
            {
                gold += CityBuildNeedChecker.GetNeedResGold(ResourceType.EWood, need_wood);
            }
            int need_ore = (int)line.GetRowField(ExlField_UpgradeCommon.NeedOre);
            gold += CityBuildNeedChecker.GetNeedQueueTimeGold(buildinginfo);
            BuildingUI.GoldLab.text = GameCoinUtil.ToQianFenHaoString(gold);
        }
    }

    /// <summary>
    /// Builds a "+N" reward line. At level 0 it shows the next-level value unchanged. Otherwise
    /// type 1 shows the next-level value, and other types show next minus current: power 1200 next
    /// and 900 now gives "+300". Types 1 and 2 prepend different text entries.
    /// </summary>
    private void SetItemPowerOrHeroXp(int type, int vIndex, int level, ExlRow line, ExlData data)
    {
        int power_value = 0;
        if (level == 0)
        {
            power_value = (int)line.GetRowField(vIndex);
        }
        else
        {
            ExlRow temp_line = data.GetRowById(level);
            if (type == 1)
            {
                power_value = (int)line.GetRowField(vIndex);
            }
            else
            {
                int temp = (int)temp_line.GetRowField(vIndex);
                int power = (int)line.GetRowField(vIndex);
                power_value = power - temp;
            }
        }
        string power_content = "+" + GameCoinUtil.ToQianFenHaoString(power_value);
        if (type == 1)
        {
            power_content = ExlDataMgr.GetText(1124) + ":" + power_content;
        }
        else if (type == 2)
        {
            power_content = ExlDataMgr.GetText(1313) + power_content;
        }
        SetItem().GetComponent<CityBUildingRequireItemMgr>().InitReward(type, power_content);
    }


    /// <summary>
    /// Uses the row's text column as a format string and inserts the formatted value column at {0}.
    /// No level difference is taken.
    /// </summary>
    private void SetItemReward(int type, int tIndex, int vIndex, ExlRow line)
    {
        string line_content = line.GetRowField(tIndex).ToString();
        int content_value = (int)line.GetRowField(vIndex);
        string content = string.Format(line_content, GameCoinUtil.ToQianFenHaoString(content_value));
        SetItem().GetComponent<CityBUildingRequireItemMgr>().InitReward(type, content);
    }

    /// <summary>
    /// 获取相应建筑升级效果
    /// </summary>
    /// <param name="type"></param>
    /// <param name="tIndex"></param>
    /// <param name="vIndex"></param>
    /// <param name="line"></param>
    /// <param name="data"></param>
    private void SetItemRewardPer(int type, int tIndex, int vIndex, int level, ExlRow line, ExlData data, bool isPercent = true)
    {
        string line_content = line.GetRowField(tIndex).ToString();
        int content_value = 0;
        // At level 0 the next-level value is shown unchanged. Otherwise it is next minus current,
        // and it stays 0 if the current level's row is missing.
        if (level == 0)
        {
            content_value = (int)line.GetRowField(vIndex);
        }
        else
        {
            ExlRow temp_line = data.GetRowById(level);
            if (temp_line != null)
            {
                int temp = (int)temp_line.GetRowField(vIndex);
                int content2 = (int)line.GetRowField(vIndex);
                content_value = content2 - temp;
            }
        }
        string content = string.Empty;
        // Percent values are divided by 100 with integer division, so 1550 shows as 15 and the
        // fraction is dropped.
        if (isPercent)
            content = string.Format(line_content, GameCoinUtil.ToQianFenHaoString(content_value / 100));
        else
            content = string.Format(line_content, GameCoinUtil.ToQianFenHaoString(content_value));
        SetItem().GetComponent<CityBUildingRequireItemMgr>().InitReward(type, content);
    }
}
