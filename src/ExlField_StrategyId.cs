/*
 * Maps entries of the StrategyID table to their names and to the UI screens they open. The static
 * constructor resolves the StrategyID and StrategyName columns and six OpenUI_n columns, stored in
 * StrategyOpenUI_1 to StrategyOpenUI_6. GetStrategyName reads a row by id. GetUIToStrategyId goes
 * the other way, searching every row for a screen name in any of the six OpenUI columns.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class ExlField_StrategyId : MonoBehaviour
{
    /// <summary>
    /// Each constant's value equals its identifier, so passing HeroUI to GetUIToStrategyId searches
    /// for the text "HeroUI".
    /// </summary>
    public const string RoleAttrbute = "RoleAttrbute";
    public const string CityResourceBuildingUI = "CityResourceBuildingUI";//资源建筑
    public const string QuestMainUI = "QuestMainUI";
    public const string VIPUI = "VIPUI";
    public const string HospitalUI = "HospitalUI";
    public const string AcademyUI = "AcademyUI";
    public const string HeroEquipment = "HeroEquipment";
    public const string HeroUI = "HeroUI";
    public const string ItemUI = "ItemUI";
    public const string PayUI = "PayUI";
    public const string AllianceMainUI = "AllianceMainUI";
    public const string ActivityUI = "ActivityUI";
    public const string BufferUI = "BufferUI";
    public const string WishingUI = "WishingUI";//许愿池
    public const string WatchtowerUI = "WatchtowerUI";
    public const string WorldWonderUI = "WorldWonderUI";
    public const string MarketPlaceUI = "MarketPlaceUI";
    public const string WallsUI = "WallsUI";
    public const string ForgeUI = "ForgeUI";
    public const string GymnosUI = "GymnosUI";
    public const string HallOfWarUI = "HallOfWarUI";
    public const string ShipyardUI = "ShipyardUI";
    public const string EmbassyUI = "EmbassyUI";

    public static readonly int StrategyID;
    public static readonly int StrategyName;
    public static readonly int StrategyOpenUI_1;
    public static readonly int StrategyOpenUI_2;
    public static readonly int StrategyOpenUI_3;
    public static readonly int StrategyOpenUI_4;
    public static readonly int StrategyOpenUI_5;
    public static readonly int StrategyOpenUI_6;

    static ExlField_StrategyId()
    {
        ExlData table = ExlDataMgr.StrategyID;
        if (table != null)
        {
            table.GetFieldByName("StrategyID", out StrategyID);
            table.GetFieldByName("StrategyName", out StrategyName);
            // The table's column names lack the Strategy prefix the fields carry: OpenUI_1 is
            // stored in StrategyOpenUI_1, and so on up to 6.
            table.GetFieldByName("OpenUI_1", out StrategyOpenUI_1);
            table.GetFieldByName("OpenUI_2", out StrategyOpenUI_2);            
            table.GetFieldByName("OpenUI_3", out StrategyOpenUI_3);
            table.GetFieldByName("OpenUI_4", out StrategyOpenUI_4);
            table.GetFieldByName("OpenUI_5", out StrategyOpenUI_5);
            table.GetFieldByName("OpenUI_6", out StrategyOpenUI_6);
        }
    }

    static public string GetStrategyName(int id)
    {
        ExlRow row = ExlDataMgr.StrategyID.GetRowById(id);
        if (null != row)
        {
            return row.GetRowField(StrategyName).ToString();
        }
        // A missing row returns null here, not the "null" string other getters use.
        return null;
    }

    /// <summary>
    /// Rows are checked in index order, and the first row with uiName in any of its six OpenUI
    /// columns decides the result; 0 means no row matched. Matching calls Equals on the cell value,
    /// so it is exact and case-sensitive when the cell holds a string.
    /// </summary>
    static public int GetUIToStrategyId(string uiName) {                
        for (int i = 0, count = ExlDataMgr.StrategyID.GetRowCount(); i < count; i++){
            ExlRow row = ExlDataMgr.StrategyID.GetRowByIndex(i);
            if (null != row){
                 if (row.GetRowField(StrategyOpenUI_1).Equals(uiName) ||
                     row.GetRowField(StrategyOpenUI_2).Equals(uiName) ||
                     row.GetRowField(StrategyOpenUI_3).Equals(uiName) ||
                     row.GetRowField(StrategyOpenUI_4).Equals(uiName) ||
                     row.GetRowField(StrategyOpenUI_5).Equals(uiName) ||
                     row.GetRowField(StrategyOpenUI_6).Equals(uiName)) {
                     
                         return int.Parse(row.GetRowField(StrategyID).ToString());                     
                 }
            }           
        }       
       
        return 0;       
    }
}
