/*
 * Fills one row of the owned list. Each of the three init methods covers one kind of row: a troop
 * with its count and upkeep, a wounded troop with its count, or a building with its level, name
 * and hourly income.
 */
using UnityEngine;
using net_pb;

public class StrongholdListInfoOwned : MonoBehaviour
{
  public UILabel BuildName;
  public UILabel BuildHourlyIncome;
  public UILabel BuildLevel;
  void Start()
  {

  }

  public void InitMyTroopCount(S2CTroopInfo myTroopsInfo)
  {
    BuildName.text = ExlField_Troop.GetTroopName(myTroopsInfo.id) + " : " + GameCoinUtil.ToQianFenHaoString(myTroopsInfo.count);
    // Upkeep is the per-unit value times the count, shown with a minus sign; an upkeep of 2 and a
    // count of 1500 give "-" followed by the formatted 3000.
    BuildLevel.text = "-" + GameCoinUtil.ToQianFenHaoString(ExlField_Troop.GetUpkeep(myTroopsInfo.id) * myTroopsInfo.count) + ExlDataMgr.GetText(147);
    BuildHourlyIncome.text = string.Empty;
  }

  public void InitHospitalTroopCount(S2CTroopInfo hospitTroopsInfo)
  {
    BuildName.text = ExlField_Troop.GetTroopName(hospitTroopsInfo.id) + " : " + GameCoinUtil.ToQianFenHaoString(hospitTroopsInfo.count);
    BuildLevel.text = string.Empty;
    BuildHourlyIncome.text = string.Empty;
  }

  /// <summary>
  /// The level label is always set. For a building type outside the five handled here, the name and
  /// income labels keep their current text.
  /// </summary>
  public void InitInfoOwned(S2CBuildingInfo cityinfo)
  {
    BuildLevel.text = ExlDataMgr.GetText(159) + cityinfo.level;
    if (cityinfo.type == (int)BuildingType.Farm)
    {
      BuildName.text = ExlDataMgr.GetText(1117);
      BuildHourlyIncome.text = GameCoinUtil.ToQianFenHaoString(ExlField_FarmUP.GetFoodHourlyIncome(cityinfo.level)) + ExlDataMgr.GetText(147);
    }
    else if (cityinfo.type == (int)BuildingType.Quarry)
    {
      BuildName.text = ExlDataMgr.GetText(1118);
      BuildHourlyIncome.text = GameCoinUtil.ToQianFenHaoString(ExlField_QuarryUP.GetStoneHourlyIncome(cityinfo.level)) + ExlDataMgr.GetText(147);
    }
    else if (cityinfo.type == (int)BuildingType.Loggingcamp)
    {
      BuildName.text = ExlDataMgr.GetText(1119);
      BuildHourlyIncome.text = GameCoinUtil.ToQianFenHaoString(ExlField_LoggingCampUP.GetWoodHourlyIncome(cityinfo.level)) + ExlDataMgr.GetText(147);
    }
    else if (cityinfo.type == (int)BuildingType.Villa)
    {
      BuildName.text = ExlDataMgr.GetText(1120);
      BuildHourlyIncome.text = GameCoinUtil.ToQianFenHaoString(ExlField_VillaUP.GetSilverHourlyIncome(cityinfo.level)) + ExlDataMgr.GetText(147);
    }
    else if (cityinfo.type == (int)BuildingType.Mine)
    {
      BuildName.text = ExlDataMgr.GetText(1121);
      BuildHourlyIncome.text = GameCoinUtil.ToQianFenHaoString(ExlField_MineUP.GetOreHourlyIncome(cityinfo.level)) + ExlDataMgr.GetText(147);
    }
  }
}
