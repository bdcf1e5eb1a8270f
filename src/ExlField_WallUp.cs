/// <summary>
/// Resolves the WallUP table's column positions, including two building prerequisites with levels,
/// four resource costs and trap limits, and reads a row's Res cell as text. Only Res is read by a
/// method here; the other positions are public static values that any code holding a WallUP row can
/// pass to GetRowField.
/// </summary>
public class ExlField_WallUp {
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
    public static readonly int MaxTrapCount;
    public static readonly int MaxTrapCountText;
    public static readonly int Extra;

    static ExlField_WallUp() 
    {
        // The data comes from ExlDataMgr.WallUP; if that is null, the positions all remain 0.
        ExlData tabel = ExlDataMgr.WallUP;
        if (tabel != null) {
            tabel.GetFieldByName("ID",out ID); 
            tabel.GetFieldByName("NeedBuilding_1",out NeedBuilding_1);
            tabel.GetFieldByName("NeedBuilding_1_lv",out NeedBuilding_1_lv);
            tabel.GetFieldByName("NeedBuilding_2",out NeedBuilding_2);
            tabel.GetFieldByName("NeedBuilding_2_lv",out NeedBuilding_2_lv);
            tabel.GetFieldByName("NeedStone", out NeedStone);
            tabel.GetFieldByName("NeedWood",out NeedWood);
            tabel.GetFieldByName("NeedOre",out NeedOre);
            tabel.GetFieldByName("NeedFood",out NeedFood);
            tabel.GetFieldByName("HeroXp",out HeroXp);
            tabel.GetFieldByName("Power",out Power);
            tabel.GetFieldByName("OriginalTime",out OriginalTime);
            tabel.GetFieldByName("Res",out Res);
            tabel.GetFieldByName("MaxTrapCount",out MaxTrapCount);
            tabel.GetFieldByName("MaxTrapCountText",out MaxTrapCountText);
            tabel.GetFieldByName("Extra",out Extra); 
        }
    }

    public static string GetRes(int Id)
    {
        ExlRow row = ExlDataMgr.WallUP.GetRowById(Id);
        if (row != null) {
            return row.GetRowField(Res).ToString();
        }
        // A missing row gives the string "0", not an empty string as ExlField_VIPRes.GetRes does,
        // so callers comparing against string.Empty will not see a miss.
        return "0";
    }
}
