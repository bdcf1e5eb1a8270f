/// <summary>
/// Resolves the EmbassyUP table's column indices once and offers two lookups by row id: the Res
/// cell as text and ReinforcementCapacity as an int.
/// </summary>
public class ExlField_EmbassyUP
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
    public static readonly int ReinforcementCapacity;
    public static readonly int ReinforcementCapacityText;
    public static readonly int Extra;

    static ExlField_EmbassyUP()
	{
		ExlData _data = ExlDataMgr.EmbassyUP;
		
		 // A null table skips every lookup, leaving all sixteen indices at 0.
		 if(_data != null)
		 {
            _data.GetFieldByName("ID", out ID);
            _data.GetFieldByName("NeedBuilding_1", out NeedBuilding_1);
            _data.GetFieldByName("NeedBuilding_1_lv", out NeedBuilding_1_lv);
            _data.GetFieldByName("NeedBuilding_2", out NeedBuilding_2);
            _data.GetFieldByName("NeedBuilding_2_lv", out NeedBuilding_2_lv);
            _data.GetFieldByName("NeedStone", out NeedStone);
            _data.GetFieldByName("NeedWood", out NeedWood);
            _data.GetFieldByName("NeedOre", out NeedOre);
            _data.GetFieldByName("NeedFood", out NeedFood);
            _data.GetFieldByName("HeroXp", out HeroXp);
            _data.GetFieldByName("Power", out Power);
            _data.GetFieldByName("OriginalTime", out OriginalTime);
            _data.GetFieldByName("Res", out Res);
            _data.GetFieldByName("ReinforcementCapacity", out ReinforcementCapacity);
            _data.GetFieldByName("ReinforcementCapacityText", out ReinforcementCapacityText);
            _data.GetFieldByName("Extra", out Extra);
	     }
	}

    /// <summary>
    /// Returns the cell's text. An id with no row returns the text "0" rather than null or an empty
    /// string.
    /// </summary>
    public static string GetRes(int Id)
    {
        ExlRow temp = ExlDataMgr.EmbassyUP.GetRowById(Id);
        if (temp != null)
        {
            return temp.GetRowField(Res).ToString();
        }
        return "0";
    }
    /// <summary>
    /// The cell is unboxed directly to int, so it must hold a boxed int; a missing row gives 0.
    /// </summary>
    public static int GetReinforcementCapacity(int Id)
    {   
        ExlRow temp = ExlDataMgr.EmbassyUP.GetRowById(Id);
        if (temp != null)
        {
            return (int)temp.GetRowField(ReinforcementCapacity);
        }
        return 0;
    }
}
