/*
 * Holds column indices for the marketplace upgrade table, resolved by name from
 * ExlDataMgr.MarketPlaceUP in the static constructor the first time the class is touched. Callers
 * pass these indices to ExlRow.GetRowField; only the Res column has a getter here. If the table is
 * not loaded at that moment, every index keeps its default of 0. Being static readonly, the
 * indices cannot be refreshed later.
 */
#region Using Libraries


#endregion

public class ExlField_MarketplaceUP
{
    public static readonly int ID;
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
	    public static readonly int ResourcesHelpCapacity;
		  public static readonly int ResourcesHelpCapacityText;
    public static readonly int MarketTax;
    public static readonly int Extra;

    static ExlField_MarketplaceUP()
    {
        ExlData d = ExlDataMgr.MarketPlaceUP;
        if (d != null)
        {
            // Each lookup is by column name, so every string must match the table header exactly.
            d.GetFieldByName("ID", out ID);
            d.GetFieldByName("NeedBuilding_1", out NeedBuilding_1);
            d.GetFieldByName("NeedBuilding_1_lv", out NeedBuilding_1_lv);
            d.GetFieldByName("NeedBuilding_2", out NeedBuilding_2);
            d.GetFieldByName("NeedBuilding_2_lv", out NeedBuilding_2_lv);
            d.GetFieldByName("NeedStone", out NeedStone);
            d.GetFieldByName("NeedWood", out NeedWood);
            d.GetFieldByName("NeedOre", out NeedOre);
            d.GetFieldByName("NeedFood", out NeedFood);
            d.GetFieldByName("HeroXp", out HeroXp);
            d.GetFieldByName("Power", out Power);
            d.GetFieldByName("OriginalTime", out OriginalTime);
            d.GetFieldByName("Res", out Res);
            d.GetFieldByName("ResourcesHelpCapacity", out ResourcesHelpCapacity);
            d.GetFieldByName("ResourcesHelpCapacityText", out ResourcesHelpCapacityText);
            d.GetFieldByName("MarketTax", out MarketTax);
            d.GetFieldByName("Extra", out Extra);


        }
    }


    //通过ID 获取该当前的资源
    public static string GetRes(int Id)
    {
        // The Id is the row key passed straight to GetRowById, with no offset or scan.
        ExlRow tR_Table_Row = ExlDataMgr.MarketPlaceUP.GetRowById(Id);
        if (tR_Table_Row != null)
        {
            return tR_Table_Row.GetRowField(Res).ToString();
        }
        // A missing row gives the string "0" rather than null or empty.
        return "0";
    }
}
