/*
 * Fills one stat row of the resource building panel, a name label, a number and an icon, from the
 * building record and player boosts. Init picks the row kind: 0 is hourly income, 1 is capacity, 2
 * is the overall cap, 3 is upkeep. TagIndex decides whether the number previews the next level.
 * The preview rows read the building's upgrade sheet and add the player's boost share on top of
 * the next level's table value.
 */
using UnityEngine;
using net_pb;

public class ResourceBuildingUIItem : MonoBehaviour
{
    public UILabel NameLab;
    public UILabel NumLab;
    public UISprite Icon;

    /// <summary>
    /// Tab index of the row; 3 makes income preview the next level, 1 and 2 make capacity and
    /// overall cap go through BuildingBuff.
    /// </summary>
    private int TagIndex = 0;
    private S2CBuildingInfo info;

    /// <summary>
    /// An itemType outside 0 to 3 sets no text, but SetIcon still runs.
    /// </summary>
    public void Init(S2CBuildingInfo info, int itemType,int tagindex =0)
    {
        TagIndex = tagindex;
        this.info = info;
        if (itemType == 0)
        {
            NameLab.text = ExlDataMgr.GetText(1098);
            SetIncome();
        }
        else if (itemType == 1)
        {
            // Only these three types fill the name template; other types leave the label
            // unchanged.
            switch ((BuildingType)info.type)
            {
                case BuildingType.PowerPlant:
                    NameLab.text = string.Format(ExlDataMgr.GetText(1099), ExlDataMgr.GetText(13));
                    break;
                case BuildingType.OilRig:
                    NameLab.text = string.Format(ExlDataMgr.GetText(1099), ExlDataMgr.GetText(10));
                    break;
                case BuildingType.NuclearReactor:
                    NameLab.text = string.Format(ExlDataMgr.GetText(1099), ExlDataMgr.GetText(14));
                    break;
            }
            SetCapacity();
        }
        else if (itemType == 2)
        {
            NameLab.text = ExlDataMgr.GetText(1100);
            SetOverallIncome();
        }
        else if(itemType == 3)
        {
            NameLab.text = ExlDataMgr.GetText(1101);
            SetUpkeep();
        }
        SetIcon(itemType);
    }

    //维护费用
    private void SetUpkeep()
    {
        // Upkeep is always shown as a negative zero in red.
        NumLab.text = "-" + GameCoinUtil.ToQianFenHaoString(0L);
        NumLab.color = Color.red ;
    }

    private void SetIncome()
    {
        int level = info.level;
        // On tag 3, shows the next level's income while the level is below the level cap in
        // config 11. For example, level 4 reads row 5, and level 0 reads row 1 instead of showing
        // "0".
        if (TagIndex == 3 && level < int.Parse(ExlField_GameConfig.GetArg1(11)))
        {
            level = info.level + 1;
        }
        if (level == 0)
        {
            NumLab.text = "0";
        }
        else
        {
            // The sheet name comes from the building type's row, and the level is the row id
            // within that sheet.
            ExlRow buildingRow = ExlDataMgr.Building.GetRowById(info.type);
            string SheetName = string.Empty;
            if (buildingRow != null)
            {
                SheetName = (string)buildingRow.GetRowField(ExlField_Building.Upgrade);
            }
            ExlData upgradeData = ExlDataMgr.GetDataByName(SheetName);
            ExlRow upgradeLine = upgradeData.GetRowById(level);

            int value = 0;
            int boost = 1;
            switch ((BuildingType)info.type)
            {
                case BuildingType.PowerPlant:
                    value = (int)upgradeLine.GetRowField(ExlField_FarmUP.HourlyIncome);
                    boost = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostType.eBoostType_WoodHour);
                    break;
                case BuildingType.OilRig:
                    value = (int)upgradeLine.GetRowField(ExlField_QuarryUP.HourlyIncome);
                    boost = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostType.eBoostType_StoneHour);
                    break;
                case BuildingType.NuclearReactor:
                    value = (int)upgradeLine.GetRowField(ExlField_VillaUP.HourlyIncome);
                    boost = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostType.eBoostType_SilverHour);
                    break;
            }

            // The boost is integer-divided by 10000 before adding 1, for example 800 with boost
            // 10000 shows 1600.
            NumLab.text = GameCoinUtil.ToQianFenHaoString(value * (boost / 10000 + 1));
        }
    }

    /// <summary>
    /// The capacity comes only from the player's boost totals for the type; other types show 0.
    /// </summary>
    private void SetCapacity()
    {
        int value = 0;
        switch ((BuildingType)info.type)
        {
            case BuildingType.PowerPlant:
                value = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostType.eBoostType_WoodCapacity);
                break;
            case BuildingType.OilRig:
                value = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostType.eBoostType_StoneCapacity);
                break;
            case BuildingType.NuclearReactor:
                value = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostType.eBoostType_SilverCapacity);
                break;
        }

        NumLab.text = GameCoinUtil.ToQianFenHaoString(value);

        if (TagIndex == 1)
        {
            BuildingBuff(value);
        }
    }

    /// <summary>
    /// 建筑升级增益
    /// </summary>
    private void BuildingBuff(int value)
    {
        // The boost share is taken as the shown total minus the table value at the current level.
        // It is then added to the table value at the next level, capped at the config 11 level.
        int curValue = value;
        int level = info.level;
        ExlRow buildingRow = ExlDataMgr.Building.GetRowById(info.type);
        string SheetName = string.Empty;
        if (buildingRow != null)
        {
            SheetName = (string)buildingRow.GetRowField(ExlField_Building.Upgrade);
        }
        ExlData upgradeData = ExlDataMgr.GetDataByName(SheetName);
        ExlRow upgradeLine = upgradeData.GetRowById(level);

        int valueLine = GetBuildingTypeValue(upgradeLine);
        // For example, a shown 1200 against a table 1000 gives 200, and a next row of 1500 then
        // displays 1700.
        int byBuff = curValue - valueLine;

        // At or above the cap, the row read is the cap level itself, so no higher row is looked
        // up.
        if (level >= int.Parse(ExlField_GameConfig.GetArg1(11)))
        {
            level = int.Parse(ExlField_GameConfig.GetArg1(11));
        }
        else
        {
            level += 1;
        }
        ExlRow nextLine = upgradeData.GetRowById(level);
        // If the sheet lacks that row, the label keeps the value set before this call.
        if (nextLine != null)
        {
            int nextValue = GetBuildingTypeValue(nextLine);
            NumLab.text = GameCoinUtil.ToQianFenHaoString(nextValue + byBuff);
        }
    }

    /// <summary>
    /// 获取建筑类型的数值
    /// </summary>
    /// <param name="upgradeLine">升级表中的一行数据</param>
    /// <returns></returns>
    private int GetBuildingTypeValue(ExlRow upgradeLine)
    {
        // Quarry and any unlisted type return 0.
        int value = 0;
        switch ((BuildingType)info.type)
        {
            case BuildingType.PowerPlant:
                value = (int)upgradeLine.GetRowField(ExlField_FarmUP.HourlyIncome);
                break;
            case BuildingType.Loggingcamp:
                value = (int)upgradeLine.GetRowField(ExlField_LoggingCampUP.HourlyIncome);
                break;
            case BuildingType.OilRig:
                value = (int)upgradeLine.GetRowField(ExlField_QuarryUP.HourlyIncome);
                break;
            case BuildingType.Mine:
                value = (int)upgradeLine.GetRowField(ExlField_MineUP.HourlyIncome);
                break;
            case BuildingType.NuclearReactor:
                value = (int)upgradeLine.GetRowField(ExlField_VillaUP.HourlyIncome);
                break;
            case BuildingType.Quarry: //采石场
                break;
        }

        return value;
    }

    /// <summary>
    /// The cap comes only from the player's boost totals; TagIndex 2 turns it into a next-level
    /// preview.
    /// </summary>
    private void SetOverallIncome()
    {
        int value = 0;
        switch ((BuildingType)info.type)
        {
            case BuildingType.PowerPlant:
                value = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostType.eBoostType_WoodMax);
                break;
            case BuildingType.OilRig: 
                value = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostType.eBoostType_StoneMax);
                break;
            case BuildingType.NuclearReactor:
                value = Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)BoostType.eBoostType_SilverMax);
                break;
        }

        NumLab.text = GameCoinUtil.ToQianFenHaoString(value);

        if (TagIndex == 2)
        {
            BuildingBuff(value);
        }
    }

    private void SetIcon(int itemType)
    {
        // Capacity rows hide the icon; every other row uses a sprite chosen by building type, and
        // Quarry or unlisted types keep the current sprite.
        if (itemType == 1)
        {
            this.Icon.transform.gameObject.SetActive(false);
        }
        else
        {
            switch ((BuildingType)info.type)
            {
                case BuildingType.PowerPlant:
                    this.Icon.spriteName = "TY-liangshi";
                    break;
                case BuildingType.Loggingcamp:
                    this.Icon.spriteName = "TY-mutou";
                    break;
                case BuildingType.OilRig:
                    this.Icon.spriteName = "TY-shitou";
                    break;
                case BuildingType.Mine:
                    this.Icon.spriteName = "TY-tiekuang";
                    break;
                case BuildingType.NuclearReactor:
                    this.Icon.spriteName = "TY-yinbi";
                    break;
                case BuildingType.Quarry:
                    break;
            }
        }
    }
}
