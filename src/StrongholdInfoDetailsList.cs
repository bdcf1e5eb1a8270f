/*
 * Fills one row of a stronghold detail table from an ExlRow. Backgrounds alternate by row index,
 * and one of three init methods writes the level and number labels for building, dock capacity or
 * added-benefit tables.
 */
using UnityEngine;

public class StrongholdInfoDetailsList : MonoBehaviour
{
  public UILabel LabelLevel;
  public UILabel LabelNum;
  public UISprite BgImg;
  void Start()
  {
  }

  /// <summary>
  /// Even indices get the first stripe and odd ones the second, so neighbouring rows differ.
  /// </summary>
  public void sprName(int index)
  {
    if (index % 2 == 0)
    {
      BgImg.spriteName = "TY-biaogetiao01";
    }
    else
    {
      BgImg.spriteName = "TY-biaogetiao02";
    }
  }

  public void InitCityBuildingInfo(ExlRow line, int cityLevel, int i)
  {
    sprName(i);
    LabelNum.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Building.BuildingName).ToString());
    // When the translated building name equals text 4107, the row shows a fixed level label
    // instead of cityLevel.
    if (ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Building.BuildingName).ToString()) == ExlDataMgr.GetText(4107))
    {
      LabelLevel.text = "一";
    }
    else
    {
      LabelLevel.text = cityLevel.ToString();
    }
  }

  public void InitCityMainDetailList(ExlRow line)
  {
    int id = (int)line.GetRowField(ExlField_BaseUP.ID);
    int num = (int)line.GetRowField(ExlField_BaseUP.MarchCapacity);
    // Highlights the row whose ID equals the dock's current build level.
    if (Game.CityMgr.BuildLevel(BuildingType.Dock) == id)
    {
      BgImg.spriteName = "TY-tanchu(biaoge)02";
    }
    LabelLevel.text = id.ToString();
    LabelNum.text = GameCoinUtil.ToQianFenHaoString(num);
  }

  public void InitAddbuffDetailList(ExlRow line)
  {
    int id = (int)line.GetRowField(ExlField_BaseUP.ID);
    string num = line.GetRowField(ExlField_BaseUP.AdditionalBenefits).ToString();  
    LabelLevel.text = id.ToString();
    LabelNum.text = num;
  }
}
