/*
 * Shows a building's hero XP bonus for its current level, read from the GymnosUP table, and opens
 * an info window listing every level's bonus. Init stores the building record, creates the title
 * bar once, writes the bonus label and finds the tip text through the Building table. While the
 * object is enabled, RefreshUI runs on each main-city data event. It swaps the stored record for
 * the city's entry with the same id and redraws the bonus, so it only has an effect after Init has
 * supplied a non-empty record.
 */
using UnityEngine;
using net_pb;

public class GymnosUI : MonoBehaviour
{
    public UILabel heroLabel;
    public UILabel lblValue;
    public UILabel lblTip;
    public GameObject grid;
    /// <summary>
    /// Set by Init and then replaced by RefreshUI with the city's entry that has the same id, so
    /// later lookups match by that id.
    /// </summary>
    S2CBuildingInfo info;
    CommonUITitle uiTitle;

    void OnEnable()
    {
        RefreshUI();
        Game.Instance.MainCityDataEvt += RefreshUI;
        Game.Instance.MainCityDataEvt += BuildUpdate;
    }
    void OnDisable()
    {
        Game.Instance.MainCityDataEvt -= RefreshUI;
        Game.Instance.MainCityDataEvt -= BuildUpdate;
    }

    void RefreshUI()
    {
        if (info != null && !info.is_empty)
        {
            // The loop variable hides the field, so "this.info" is the stored record and "info" is
            // the city entry being checked.
            foreach (S2CBuildingInfo info in Game.CityMgr.MainCityInfo.building_info)
            {
                if (info.id == this.info.id)
                {
                    // The row is fetched by id equal to the level, and the modifier is divided by
                    // 100 with integer division, so 1550 shows as "15%".
                    lblValue.text = ((int)ExlDataMgr.GymnosUP.GetRowById(info.level).GetRowField(ExlField_Gymnos.HeroXpModifier)) / 100 + "%";
                    this.info = info;
                    break;
                }
            }
        }
    }

    void BuildUpdate()
    {

    }

    public void Init(S2CBuildingInfo info)
    {
        this.info = info;
        // The title bar is created on the first Init only; later calls re-initialise the same
        // instance.
        if (uiTitle == null)
        {
            GameObject child = GameAssetCache.LoadPrefab(@"Prefabs/CommonPrefab/CommonUITitle", false, true) as GameObject;
            uiTitle = NGUITools.AddChild(gameObject, child).GetComponent<CommonUITitle>();
        }

        uiTitle.Init(info, null, null);
        uiTitle.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("GymnosUI"));

        SetSliderVauel(info);

        heroLabel.text = ExlDataMgr.GetText(2507);
        ExlData tempE = ExlDataMgr.Building;
        // Every Building row is checked against text 2500 by translated name, and the last match
        // sets the tip; with no match the tip keeps its previous text.
        for (int i = 0; i < tempE.GetRowCount(); i++)
        {
            ExlRow temp = tempE.GetRowByIndex(i);
            if (ExlDataMgr.GetTranslation(temp.GetRowField(ExlField_Building.BuildingName).ToString()) == ExlDataMgr.GetText(2500))
            {
                lblTip.text = ExlDataMgr.GetText(((int)temp.GetRowField(ExlField_Building.Tip)));
            }
        }
    }

    /// <summary>
    /// Writes the bonus label by scanning for the row whose ID equals the level. If several rows
    /// match, the last one wins; with none, the label is left unchanged.
    /// </summary>
    void SetSliderVauel(S2CBuildingInfo info)
    {
        ExlRow temp = null;
        for (int i = 0; i < ExlDataMgr.GymnosUP.GetRowCount(); i++)
        {
            temp = ExlDataMgr.GymnosUP.GetRowByIndex(i);
            if ((int)temp.GetRowField(ExlField_Gymnos.ID) == info.level)
            {
                lblValue.text = ((int)temp.GetRowField(ExlField_Gymnos.HeroXpModifier)) / 100 + "%";
            }
        }
    }

    public void MoreInformation()
    {
        ComponentBase ui = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/InformationUI/InfoUI");
        if (ui == null) { return; }

        InformationUI infoUI = (InformationUI)ui;
        infoUI.SetInfoHeading(ExlDataMgr.GetText(1042));
        infoUI.SetInfoTitle(ExlDataMgr.GetText(2506));
        infoUI.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(2501));
        infoUI.SetInfoValueLabelTwoCenter(ExlDataMgr.GetText(1328), ExlDataMgr.GetText(2504));
        ExlRow temp = null;
        // Adds one line per table row, and the row for the current level gets true as its last
        // argument.
        for (int i = 0; i < ExlDataMgr.GymnosUP.GetRowCount(); i++)
        {
            temp = ExlDataMgr.GymnosUP.GetRowByIndex(i);
            if ((int)temp.GetRowField(ExlField_Gymnos.ID) == info.level)
            {
                infoUI.SetInfoValueLabelTwoCenter(temp.GetRowField(ExlField_Gymnos.ID).ToString(), ((int)temp.GetRowField(ExlField_Gymnos.HeroXpModifier)) / 100 + "%", true);
            }
            else
            {
                infoUI.SetInfoValueLabelTwoCenter(temp.GetRowField(ExlField_Gymnos.ID).ToString(), ((int)temp.GetRowField(ExlField_Gymnos.HeroXpModifier)) / 100 + "%", false);
            }
        }

        infoUI.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(2502));
        infoUI.SetInfoValueLabelTwoLevel(ExlDataMgr.GetText(1328), ExlDataMgr.GetText(1335));
        for (int i = 0; i < ExlDataMgr.GymnosUP.GetRowCount(); i++)
        {
            ExlRow temp1 = ExlDataMgr.GymnosUP.GetRowByIndex(i);
            // The second section lists only rows whose Extra field is non-empty and not "0".
            if (!string.IsNullOrEmpty(temp1.GetRowField(ExlField_Gymnos.Extra).ToString()) && temp1.GetRowField(ExlField_Gymnos.Extra).ToString() != "0")
            {
                infoUI.SetInfoValueLabelTwoLevel(temp1.GetRowField(ExlField_Gymnos.ID).ToString(), temp1.GetRowField(ExlField_Gymnos.Extra).ToString());
            }
        }
    }
}  
