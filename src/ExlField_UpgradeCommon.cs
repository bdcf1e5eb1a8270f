/// <summary>
/// Resolves column indexes from the table held in ExlDataMgr.AcademyUP. These cover two building
/// requirements each with a level column, four resource costs, and HeroXp, Power, OriginalTime and
/// Res. There are no getters, so these indexes apply only when passed to GetRowField on rows of
/// that same table. If ExlDataMgr.AcademyUP is null at first use, every index keeps its default of
/// 0.
/// </summary>
public class ExlField_UpgradeCommon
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

    static ExlField_UpgradeCommon()
    {
        ExlData exlTable = ExlDataMgr.AcademyUP;
        if (exlTable != null)
        {
            exlTable.GetFieldByName("ID", out ID);
            // Each NeedBuilding_n index pairs with the NeedBuilding_n_lv index of the same n.
            exlTable.GetFieldByName("NeedBuilding_1", out NeedBuilding_1);
            exlTable.GetFieldByName("NeedBuilding_1_lv", out NeedBuilding_1_lv);
            exlTable.GetFieldByName("NeedBuilding_2", out NeedBuilding_2);
            exlTable.GetFieldByName("NeedBuilding_2_lv", out NeedBuilding_2_lv);
            exlTable.GetFieldByName("NeedStone", out NeedStone);
            exlTable.GetFieldByName("NeedWood", out NeedWood);
            exlTable.GetFieldByName("NeedOre", out NeedOre);
            exlTable.GetFieldByName("NeedFood", out NeedFood);
            exlTable.GetFieldByName("HeroXp", out HeroXp);
            exlTable.GetFieldByName("Power", out Power);
            exlTable.GetFieldByName("OriginalTime", out OriginalTime);
            exlTable.GetFieldByName("Res", out Res);

        }
    }
}
