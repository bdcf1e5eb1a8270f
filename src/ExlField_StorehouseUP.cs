/// <summary>
/// Resolves the column indexes of the StoreHouseUP table once, in the static constructor. The class
/// has no getters, so callers pass these indexes to GetRowField themselves. The numbered columns
/// come in groups sharing a suffix from 1 to 3: Boosts_n with Num_n, then UnlockSkill_n and Info_n.
/// If the table is null, every index keeps its default of 0.
/// </summary>
public class ExlField_StorehouseUP
{
    public static readonly int ID;
    public static readonly int BuildingID;
    public static readonly int Level;
    public static readonly int Power;
    public static readonly int OriginalTime;
    public static readonly int Boosts_1;
    public static readonly int Num_1;
    public static readonly int Boosts_2;
    public static readonly int Num_2;
    public static readonly int Boosts_3;
    public static readonly int Num_3;
    public static readonly int UnlockSkill_1;
    public static readonly int UnlockSkill_2;
    public static readonly int UnlockSkill_3;
    public static readonly int Info_1;
    public static readonly int Info_2;
    public static readonly int Info_3;

    static ExlField_StorehouseUP()
    {
        ExlData exlTable = ExlDataMgr.StoreHouseUP;
        if (exlTable != null)
        {
            exlTable.GetFieldByName("ID", out ID);
            exlTable.GetFieldByName("BuildingID", out BuildingID);
            exlTable.GetFieldByName("Level", out Level); 
            exlTable.GetFieldByName("Power", out Power); 
            exlTable.GetFieldByName("OriginalTime", out OriginalTime);                        
            // Boosts_n and Num_n are resolved as pairs with the same suffix, so reading the second
            // boost means using Boosts_2 together with Num_2.
            exlTable.GetFieldByName("Boosts_1", out Boosts_1);
            exlTable.GetFieldByName("Num_1", out Num_1);
            exlTable.GetFieldByName("Boosts_2", out Boosts_2);
            exlTable.GetFieldByName("Num_2", out Num_2);
            exlTable.GetFieldByName("Boosts_3", out Boosts_3);
            exlTable.GetFieldByName("Num_3", out Num_3);           
            exlTable.GetFieldByName("UnlockSkill_1", out UnlockSkill_1);
            exlTable.GetFieldByName("UnlockSkill_2", out UnlockSkill_2);
            exlTable.GetFieldByName("UnlockSkill_3", out UnlockSkill_3);
            exlTable.GetFieldByName("Info_1", out Info_1);
            exlTable.GetFieldByName("Info_2", out Info_2);
            exlTable.GetFieldByName("Info_3", out Info_3);
        }
    }


}
