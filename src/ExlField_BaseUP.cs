/*
 * Finds the BaseUP table's column keys once, in the static constructor, and keeps them in
 * read-only static fields that callers pass to ExlRow.GetRowField. The two helper methods read the
 * Res and MarchSlots cells of a row looked up by ID. They look that row up in the StrongholdUP
 * table while using keys found in BaseUP, so both tables need the same column layout for the right
 * cells to be read.
 */
using UnityEngine;

public class ExlField_BaseUP
{
    public static readonly int ID;
    public static readonly int Level;
    public static readonly int NeedBuilding_1;
    public static readonly int NeedBuilding_1_lv;
    public static readonly int NeedBuilding_2;
    public static readonly int NeedBuilding_2_lv;
    public static readonly int NeedStone;
    public static readonly int NeedWood;
    public static readonly int NeedOre;
    public static readonly int NeedFood;
    public static readonly int HeroXp;
    public static readonly int Power;
    public static readonly int OriginalTime;
    public static readonly int Res;
    public static readonly int MarchCapacity;
    public static readonly int MarchCapacityText;
    public static readonly int MarchSlots;
    public static readonly int AllianceHelpMax;
    public static readonly int AdditionalBenefits;
    public static readonly int Info_1;
    public static readonly int Info_2;
    public static readonly int Info_3;

    /// <summary>
    /// The runtime runs this once, on first use of any member. If ExlDataMgr.BaseUP is still null
    /// at that point, every key stays 0 for the rest of the run, because readonly statics cannot be
    /// assigned again. The table therefore has to be loaded before this class is first touched.
    /// </summary>
    static ExlField_BaseUP()
    {
        ExlData temp = ExlDataMgr.BaseUP;
        if (temp != null) {
            temp.GetFieldByName("ID", out ID);
            temp.GetFieldByName("Level", out Level);
            temp.GetFieldByName("NeedBuilding_1", out NeedBuilding_1);
            temp.GetFieldByName("NeedBuilding_1_lv", out NeedBuilding_1_lv);
            temp.GetFieldByName("NeedBuilding_2", out NeedBuilding_2);
            temp.GetFieldByName("NeedBuilding_2_lv", out NeedBuilding_2_lv);
            temp.GetFieldByName("NeedStone", out NeedStone);
            temp.GetFieldByName("NeedWood", out NeedWood);
            temp.GetFieldByName("NeedOre", out NeedOre);
            temp.GetFieldByName("NeedFood", out NeedFood);
            temp.GetFieldByName("HeroXp", out HeroXp);
            temp.GetFieldByName("Power", out Power);
            temp.GetFieldByName("OriginalTime", out OriginalTime);
            temp.GetFieldByName("Res", out Res);
            temp.GetFieldByName("MarchCapacity", out MarchCapacity);
            temp.GetFieldByName("MarchCapacityText", out MarchCapacityText);
            temp.GetFieldByName("MarchSlots", out MarchSlots);
            temp.GetFieldByName("AllianceHelpMax", out AllianceHelpMax);
            temp.GetFieldByName("AdditionalBenefits", out AdditionalBenefits);
            temp.GetFieldByName("Info_1", out Info_1);
            temp.GetFieldByName("Info_2", out Info_2);
            temp.GetFieldByName("Info_3", out Info_3);
        }
    }

    /// <summary>
    /// Returns the Res cell of the StrongholdUP row with this ID as text, or the string "0" when no
    /// row has that ID.
    /// </summary>
    public static string GetRes(int Id)
    {
        ExlRow temp = ExlDataMgr.StrongholdUP.GetRowById(Id);
        if (temp != null) {
            return temp.GetRowField(Res).ToString();
        }
        return "0";
    }
    /// <summary>
    /// Returns the MarchSlots cell cast to int, or 1 when the ID has no row in StrongholdUP.
    /// </summary>
    public static int GetMaxMarchSlots(int Id)
    {
        ExlRow temp = ExlDataMgr.StrongholdUP.GetRowById(Id);
        if (temp != null) {
            return (int)temp.GetRowField(MarchSlots);
        }
        return 1;
    }
}
