/*
 * Fills one row of the building picker list from a BuildingInfo. It shows the name and description
 * with per-type colors, and per-type icons scaled to a fixed width. It shows a requirement label
 * only when the level-1 upgrade row asks for wood, stone or silver that CityBuildNeedChecker
 * reports as not available. Init calls ExlField_BuildingUpgradeCommon.Init for the building's
 * upgrade table before CheckNeeds reads the NeedNum columns from row 1. BuildingInfo is the plain
 * data the list passes to each row.
 */
using UnityEngine;
using net_pb;

public class CityBuildingItemUIMgr : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel detailLabel;
    public UILabel requirementLabel;
    public UITexture Icon;
    public UITexture TypeIcon;
    /// <summary>
    /// Every icon gets this width, and its height follows the texture's aspect ratio.
    /// </summary>
    private const int logoWidth = 130;

    public void Init(BuildingInfo info)
    {
        nameLabel.text = info.BuildingName;
        detailLabel.text = info.DetailString;
        ShowTextColor(info.BuildingType);

        int type = info.BuildingType;
        ExlData data = ExlDataMgr.Building;
        ExlRow rowData = data.GetRowById(type);
        string upgrade = string.Empty;
        if (rowData != null)
        {
            upgrade = (string)rowData.GetRowField(ExlField_Building.Upgrade);
        }
        ExlData upgradeData = ExlDataMgr.GetDataByName(upgrade);
        ExlField_BuildingUpgradeCommon.Init(upgrade);
        // Row 1 holds the cost of building level 1.
        ExlRow line = upgradeData.GetRowById(1);
        bool flag = CheckNeeds(line);
        // When a need is unmet, name and description move up 5 units to make room for the
        // requirement label.
        if (!flag)
        {
            nameLabel.transform.localPosition = new Vector3(-90,35,0);
            detailLabel.transform.localPosition = new Vector3(-90,18,0);
            requirementLabel.gameObject.SetActive(true);
        }
        else
        {
            nameLabel.transform.localPosition = new Vector3(-90, 30, 0);
            detailLabel.transform.localPosition = new Vector3(-90, 13, 0);
            requirementLabel.gameObject.SetActive(false);
        }

        // Only these three types get textures here. Other types keep whatever textures the row
        // already holds.
        if (info.BuildingType == (int)CityBuildingType.EUranium)
        {
            Icon.mainTexture = GameAssetCache.LoadTexture("Textures/City/BuildingIcon/Nuclear", true, true);
            TypeIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/ZY-uranium", true, true);
        }
        else if (info.BuildingType == (int)CityBuildingType.EOil)
        {
            Icon.mainTexture = GameAssetCache.LoadTexture("Textures/City/BuildingIcon/Oil", true, true);
            TypeIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/ZY-oil", true, true);
        }
        else if (info.BuildingType == (int)CityBuildingType.EElectricity)
        {
            Icon.mainTexture = GameAssetCache.LoadTexture("Textures/City/BuildingIcon/Electricity", true, true);
            TypeIcon.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/ZY-electric", true, true);
        }
        SetLogoSize(Icon);
    }

    private void ShowTextColor(int type)
    {
        switch (type)
        {
            case ((int)CityBuildingType.EUranium):
                nameLabel.color = new Color(0xe2 / 255.0f, 0xc2 / 255.0f, 0x61 / 255.0f);
                detailLabel.color = new Color(0x9c / 255.0f, 0x7f / 255.0f, 0x48 / 255.0f);
                break;
            case ((int)CityBuildingType.EOil):
                nameLabel.color = new Color(0x4b / 255.0f, 0xb6 / 255.0f, 0xf1 / 255.0f);
                detailLabel.color = new Color(0x46 / 255.0f, 0x71 / 255.0f, 0x7d / 255.0f);
                break;
            case ((int)CityBuildingType.EElectricity):
                nameLabel.color = new Color(0x8e / 255.0f, 0xe8 / 255.0f, 0xff / 255.0f);
                detailLabel.color = new Color(0xce / 255.0f, 0xfc / 255.0f, 0xff / 255.0f);
                break;
            default:
                break;
        }
    }

    private void SetLogoSize(UITexture logo)
    {
        // The product and division are integer math before the float conversion: a 200x300 texture
        // gives 130*300/200 = 195, and a 300x100 texture gives 43, truncated.
        float height = logoWidth * logo.mainTexture.height / logo.mainTexture.width;
        logo.height = (int)height;
        logo.width = logoWidth;
    }

    /// <summary>
    /// Returns false at the first unmet need. A need of 0 is skipped, so a row of all zeros returns
    /// true.
    /// </summary>
    public static bool CheckNeeds(ExlRow line)
    {
        int needNum1 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_1);
        if (needNum1 != 0)
        {
            if (!CityBuildNeedChecker.CheckNeedResource(ResourceType.EWood, needNum1))
            {
                return false;
            }
        }
        int needNum2 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_2);
        if (needNum2 != 0)
        {
            if (!CityBuildNeedChecker.CheckNeedResource(ResourceType.EStone, needNum2))
            {
                return false;
            }
        }
        int needNum3 = (int)line.GetRowField(ExlField_BuildingUpgradeCommon.NeedNum_3);
        if (needNum3 != 0)
        {
            if (!CityBuildNeedChecker.CheckNeedResource(ResourceType.ESilver, needNum3))
            {
                return false;
            }
        }
        return true;
    }
}

public class BuildingInfo
{
    public int BuildingType;
    public string BuildingName;
    public string DetailString;
    /// <summary>
    /// Allowed count minus the number already built. The list only shows entries where this is
    /// above zero.
    /// </summary>
    public int BuildingNumLeft;
}
