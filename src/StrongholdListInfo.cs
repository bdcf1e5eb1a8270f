/*
 * Fills the detail panel for one stronghold category. InitStrongholdListInfo sets the row captions
 * through InitInfoDec and fills the title, icon and value labels for the given ListId. It then
 * builds the owned list: troops and wounded troops for ListId 1, or the player's buildings of one
 * type for ListIds 3 to 5. BoostsStats splits a summary boost among four sources and stores each
 * share in a field, so the total row must be written after all four calls.
 */
using System;
using UnityEngine;
using net_pb;

public class StrongholdListInfo : MonoBehaviour
{
  public GameObject InfoListParents;
  public UITexture TexIcon;
  public UILabel LabName;
  public UILabel LabNameDec;
  public UILabel LabOwn;
  public UILabel OwnBuild;
  public UILabel OwnProduction;
  public UILabel OwnLevel;
  public UILabel OwnNone;
  public GameObject MyTroopsObj;
  public GameObject MyTroopsListObj;
  public UILabel MyTroopsNone;
  public UILabel[] LabDec;
  public UILabel[] LabNum;
  public GameObject[] InfoObj;
  /// <summary>
  /// Created in Awake and used by InitStrongholdListInfo, so it is null until Awake has run.
  /// </summary>
  CommonUITitleSmall CommonTitleSmall;
  /// <summary>
  /// These four shares are overwritten by each BoostsStats call and summed into the total row.
  /// </summary>
  int CommonBoostsNum;
  int HeroBoostsNum;
  int TitleBoostsNum;
  int GirlBoostsNum;
  void Awake()
  {
    GameObject BaseInfo = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true) as GameObject;
    CommonTitleSmall = NGUITools.AddChild(gameObject, BaseInfo).GetComponent<CommonUITitleSmall>();
    CommonTitleSmall.Init("Stronghold", 0);
  }

  void Start()
  {

  }

  void OnEnable()
  {
    // Re-lays the table and its scroll view each time the panel is shown.
    InfoListParents.GetComponent<UITable>().RepositionLate();
    var cms = InfoListParents.transform.parent.gameObject.GetComponent<UIScrollView>();
    cms.RepositionLate();
  }

  /// <summary>
  /// Hides or shows an info row by position; InitInfoDec uses positions up to 8, so InfoObj needs
  /// at least nine entries.
  /// </summary>
  void ObjState(int num, bool bol)
  {
    InfoObj [num].gameObject.SetActive(bol);
  }

  /// <summary>
  /// ListId 1 captions six rows and hides rows 6 to 8. ListId 2 captions nine rows and hides row 7.
  /// Any other id captions eight rows and hides rows 6 and 8. Nothing here shows a hidden row
  /// again.
  /// </summary>
  void InitInfoDec(int ListId)
  {
    if (ListId == 1)
    {
      LabDec [0].text = ExlDataMgr.GetText(2219);
      LabDec [1].text = ExlDataMgr.GetText(2220);
      LabDec [2].text = ExlDataMgr.GetText(2221);
      LabDec [3].text = ExlDataMgr.GetText(2222);
      LabDec [4].text = ExlDataMgr.GetText(2223);
      LabDec [5].text = ExlDataMgr.GetText(2250);
      ObjState(6, false);
      ObjState(7, false);
      ObjState(8, false);
    }
    else if (ListId == 2)
    {
      LabDec [0].text = ExlDataMgr.GetText(2225);
      LabDec [1].text = ExlDataMgr.GetText(2226);
      LabDec [2].text = ExlDataMgr.GetText(2227);
      LabDec [3].text = ExlDataMgr.GetText(2228);
      LabDec [4].text = ExlDataMgr.GetText(2229);
      LabDec [5].text = ExlDataMgr.GetText(2230);
      LabDec [6].text = ExlDataMgr.GetText(2231);
      LabDec [7].text = ExlDataMgr.GetText(2232);
      LabDec [8].text = ExlDataMgr.GetText(2233);
      ObjState(7, false);
    }
    else
    {
      LabDec [0].text = ExlDataMgr.GetText(2225);
      LabDec [1].text = ExlDataMgr.GetText(2226);
      LabDec [2].text = ExlDataMgr.GetText(2227);
      LabDec [3].text = ExlDataMgr.GetText(2229);
      LabDec [4].text = ExlDataMgr.GetText(2230);
      LabDec [5].text = ExlDataMgr.GetText(2231);
      LabDec [6].text = ExlDataMgr.GetText(2232);
      LabDec [7].text = ExlDataMgr.GetText(2233);
      ObjState(6, false);
      ObjState(8, false);
    }
  }

  /// <summary>
  /// Value type 0 is shown as a formatted number. Any other type is divided by 100 and given a
  /// percent sign, so 1500 shows as 15%.
  /// </summary>
  void BoostsValueType(UILabel label, int boostId)
  {
    var valueType = ExlField_RoleBoosts.GetValueType(boostId);
    if (valueType == 0)
    {
      label.text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts(boostId));
    }
    else
    {
      label.text = (Game.RoleBoostsBufferMgr.CommonBufferBoosts(boostId) / 100).ToString() + "%";
    }
  }

  /// <summary>
  /// Share of the summary boost coming from one source: index 1 is common, 2 hero, 3 buffer sum and
  /// 4 the SexyGirlBoosts table. For example, with a summary of 2000, a source value of 1500 and a
  /// buffered total of 5000, the share is 1500 / 15000 = 0.1 and the result is 200. Any other index
  /// leaves the source value at 0, so the result is 0 and no field is updated.
  /// </summary>
  void BoostsStats(UILabel label, int boostSummaryId, int index, int boostId)
  {
    int boostSummaryIdValue = Game.RoleBoostsMgr.CommonBoosts [boostSummaryId];
    int valueTypeScores = 0;
    int CommonBoostValue = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(boostId);
    switch (index)
    {
    case 1:
      valueTypeScores = Game.RoleBoostsMgr.CommonBoosts [boostId];
      break;
    case 2:
      valueTypeScores = Game.RoleBoostsMgr.HeroBoosts [boostId];
      break;
    case 3:
      valueTypeScores = BufferMgr.GetSumValueByID(boostId);
      break;
    case 4:
      valueTypeScores = Game.RoleBoostsMgr.SexyGirlBoosts [boostId];
      break;
    }
    // The 10000f makes this a float division; with integer division the share would truncate to 0
    // in most cases.
    float boost = valueTypeScores / (CommonBoostValue + 10000f);
    
    // The cast truncates toward zero, so shares below 1 show as 0.
    int num = (int)(boostSummaryIdValue * boost);
    switch (index)
    {
    case 1:
      CommonBoostsNum = num;
      break;
    case 2:
      HeroBoostsNum = num;
      break;
    case 3:
      TitleBoostsNum = num;
      break;
    case 4:
      GirlBoostsNum = num;
      break;
    }
    label.text = GameCoinUtil.ToQianFenHaoString(num);
  }

  public void InitStrongholdListInfo(int ListId, int TroopsCount)
  {
    InitInfoDec(ListId);
    // ListId 1 writes only LabNum 1, 4 and 5; the other value labels keep whatever they held
    // before.
    if (ListId == 1)
    {
      LabOwn.text = ExlDataMgr.GetText(2236);
      CommonTitleSmall.ChangeTitle(ExlDataMgr.GetText(1614));
      LabName.text = string.Format(ExlDataMgr.GetText(2234), ExlDataMgr.GetText(1614));
      LabNameDec.text = string.Format(ExlDataMgr.GetText(2235), ExlDataMgr.GetText(1614));
      TexIcon.mainTexture = Resources.Load("Textures/CommonIcons/combat") as Texture;
      BoostsValueType(LabNum [1], 55);
      LabNum [4].text = GameCoinUtil.ToQianFenHaoString(Game.BarrackMgr.BarracksNum);
      LabNum [5].text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(49));
      OwneCombat();
    }
    else if (ListId == 3)
    {
      LabOwn.text = ExlDataMgr.GetText(2238);
      CommonTitleSmall.ChangeTitle(ExlDataMgr.GetText(14));
      LabName.text = string.Format(ExlDataMgr.GetText(2234), ExlDataMgr.GetText(14));
      LabNameDec.text = string.Format(ExlDataMgr.GetText(2235), ExlDataMgr.GetText(14));
      TexIcon.mainTexture = Resources.Load("Textures/Item/ICON-DJ-you") as Texture;
      LabNum [0].text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts(32)) + ExlDataMgr.GetText(147);
      LabNum [1].text = GameCoinUtil.ToQianFenHaoString(Game.LocalResMgr.GetLocalSilver());
      // The storehouse level must reach the threshold read from config arg 11; below it, 0 is
      // shown.
      if (Game.CityMgr.BuildLevel(BuildingType.Storehouse) >= int.Parse(ExlField_GameConfig.GetArg1(11)))
      {
        BoostsValueType(LabNum [2], 53);
      }
      else
      {
        LabNum [2].text = 0.ToString();
      }
      
      BoostsStats(LabNum [3], 32, 1, 11);
      BoostsStats(LabNum [4], 32, 2, 11);
      BoostsStats(LabNum [5], 32, 3, 11);
      BoostsStats(LabNum [6], 32, 4, 11);
      // Valid only because the four BoostsStats calls just above have refreshed the share fields;
      // the same applies to the other resource branches.
      LabNum [7].text = GameCoinUtil.ToQianFenHaoString(CommonBoostsNum + HeroBoostsNum + TitleBoostsNum + GirlBoostsNum);
      OwnedBuilding(BuildingType.Villa);
    }
    else if (ListId == 4)
    {
      LabOwn.text = ExlDataMgr.GetText(2239);
      CommonTitleSmall.ChangeTitle(ExlDataMgr.GetText(11));
      LabName.text = string.Format(ExlDataMgr.GetText(2234), ExlDataMgr.GetText(11));
      LabNameDec.text = string.Format(ExlDataMgr.GetText(2235), ExlDataMgr.GetText(11));
      TexIcon.mainTexture = Resources.Load("Textures/Item/ICON-DJ-dianli") as Texture;
      LabNum [0].text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts(40)) + ExlDataMgr.GetText(147);
      LabNum [1].text = GameCoinUtil.ToQianFenHaoString(Game.LocalResMgr.GetLocalWood());
      BoostsValueType(LabNum [2], 53);
      BoostsStats(LabNum [3], 40, 1, 8);
      BoostsStats(LabNum [4], 40, 2, 8);
      BoostsStats(LabNum [5], 40, 3, 8);
      BoostsStats(LabNum [6], 40, 4, 8);
      LabNum [7].text = GameCoinUtil.ToQianFenHaoString(CommonBoostsNum + HeroBoostsNum + TitleBoostsNum + GirlBoostsNum);
      OwnedBuilding(BuildingType.Loggingcamp);
    }
    else if (ListId == 5)
    {
      LabOwn.text = ExlDataMgr.GetText(2240);
      CommonTitleSmall.ChangeTitle(ExlDataMgr.GetText(10));
      LabName.text = string.Format(ExlDataMgr.GetText(2234), ExlDataMgr.GetText(10));
      LabNameDec.text = string.Format(ExlDataMgr.GetText(2235), ExlDataMgr.GetText(10));
      TexIcon.mainTexture = Resources.Load("Textures/Item/ICON-DJ-shiyou") as Texture;
      LabNum [0].text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts(38)) + ExlDataMgr.GetText(147);
      LabNum [1].text = GameCoinUtil.ToQianFenHaoString(Game.LocalResMgr.GetLocalStone());
      BoostsValueType(LabNum [2], 53);
      BoostsStats(LabNum [3], 38, 1, 9);
      BoostsStats(LabNum [4], 38, 2, 9);
      BoostsStats(LabNum [5], 38, 3, 9);
      BoostsStats(LabNum [6], 38, 4, 9);
      LabNum [7].text = GameCoinUtil.ToQianFenHaoString(CommonBoostsNum + HeroBoostsNum + TitleBoostsNum + GirlBoostsNum);
      OwnedBuilding(BuildingType.Quarry);
    }
  }

  /// <summary>
  /// index 0 drives OwnNone and any other index drives MyTroopsNone; the label is shown only when
  /// count is 0 or less.
  /// </summary>
  void OwnNoneState(int count, int index)
  {
    if (count > 0)
    {
      if (index == 0)
      {
        OwnNone.gameObject.SetActive(false);
      }
      else
      {
        MyTroopsNone.gameObject.SetActive(false);
      }
    }
    else
    {
      if (index == 0)
      {
        OwnNone.gameObject.SetActive(true);
      }
      else
      {
        MyTroopsNone.gameObject.SetActive(true);
      }
    }
  }

  /// <summary>
  /// Shows the troop sections. Note that OwnNone is tied to the wounded count here, while
  /// MyTroopsNone is tied to the barracks count.
  /// </summary>
  void OwneCombat()
  {
    MyTroopsObj.SetActive(true);
    MyTroopsListObj.SetActive(true);
    OwnNoneState(Game.BarrackMgr.BarracksNum, 1);
    OwnBuild.text = ExlDataMgr.GetText(2245);
    OwnLevel.text = " ";
    OwnProduction.text = " ";
    OwnNoneState(Game.HospitalMgr.WoundTroopInfo.Count, 0);
    // Each list numbers its rows from 1. The different name prefixes keep troop and wounded rows
    // apart.
    int index = 1;
    foreach (var troop in Game.BarrackMgr.BarrackInfo)
    {
      CreateOwneBuildOnce(index, null, null, troop);
      index++;
    }
    int index1 = 1;
    foreach (var troop in Game.HospitalMgr.WoundTroopInfo)
    {
      CreateOwneBuildOnce(index1, null, troop, null);
      index1++;
    }
    InfoListParents.GetComponent<UITable>().Reposition();
  }

  /// <summary>
  /// Adds one row under InfoListParents and links its drag to the parent scroll view. A troop entry
  /// whose count is 0 or less is skipped, but the caller still advances its index, so the numbering
  /// can have gaps.
  /// </summary>
  void CreateOwneBuildOnce(int index, S2CBuildingInfo cityinfo = null, S2CTroopInfo hospitTroopsInfo = null, S2CTroopInfo myTroopsInfo = null)
  {
    if (myTroopsInfo != null && myTroopsInfo.count <= 0)
    {
      return;
    }
    GameObject ojb = GameAssetCache.LoadPrefab("Prefabs/Stronghold/StrongholdListInfoOwned") as GameObject;
    GameObject item = NGUITools.AddChild(InfoListParents, ojb);
    UIDragScrollView uiScrollView = item.GetComponent<UIDragScrollView>();
    uiScrollView.scrollView = InfoListParents.transform.parent.gameObject.GetComponent<UIScrollView>();
    var listOwned = item.GetComponent<StrongholdListInfoOwned>();
    if (cityinfo != null)
    {
      // The index is padded to two digits, so index 3 gives "fOwnBuild03".
      item.name = "fOwnBuild" + string.Format("{0:d2}", index);
      listOwned.InitInfoOwned(cityinfo);
    }
    if (myTroopsInfo != null)
    {
      item.name = "cMyTroops" + string.Format("{0:d2}", index);
      listOwned.InitMyTroopCount(myTroopsInfo);
    }
    if (hospitTroopsInfo != null)
    {
      item.name = "fHospitTroops" + string.Format("{0:d2}", index);
      listOwned.InitHospitalTroopCount(hospitTroopsInfo);
    }
  }

  /// <summary>
  /// Hides the troop sections and adds one row for each non-empty building of the given type.
  /// OwnNone stays hidden even when no building matches.
  /// </summary>
  void OwnedBuilding(BuildingType type)
  {
    MyTroopsObj.SetActive(false);
    MyTroopsListObj.SetActive(false);
    MyTroopsNone.gameObject.SetActive(false);
    OwnBuild.text = ExlDataMgr.GetText(2217);
    OwnLevel.text = ExlDataMgr.GetText(1328);
    OwnProduction.text = ExlDataMgr.GetText(2243);
    OwnNone.gameObject.SetActive(false);
    int index = 1;
    foreach (S2CBuildingInfo s2c in Game.CityMgr.MainCityInfo.building_info)
    {
      if (s2c.is_empty == false && s2c.type == (int)type)
      {
        CreateOwneBuildOnce(index, s2c, null, null);
        index++;
      }
    }
    InfoListParents.GetComponent<UITable>().Reposition();
  }
}
