/// <summary>
/// Resolves WantedByDefault column positions and picks a pirate id from the player's current CVBase
/// building level and a formation number.
/// </summary>
public class ExlField_WantedByDefault {
    public static readonly int ID;
    public static readonly int BaseLevel;
    public static readonly int Number;
    public static readonly int PirateID;

    static ExlField_WantedByDefault() 
    {
        ExlData tabel = ExlDataMgr.WantedByDefault;
        if (tabel != null) {
            tabel.GetFieldByName("ID",out ID); 
            tabel.GetFieldByName("BaseLevel",out BaseLevel);
            tabel.GetFieldByName("Number",out Number);
            tabel.GetFieldByName("PirateID",out PirateID);
        }
    }

    public static int GetPirateID(int formaiontNum)
    {
        int baseLv = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.WantedByDefault.GetRowCount(); i++) {
            row = ExlDataMgr.WantedByDefault.GetRowByIndex(i);
            // Both columns must match: with base level 7 and formaiontNum 2, the first row whose
            // BaseLevel is 7 and Number is 2 supplies its PirateID.
            if (row != null && (int)row.GetRowField(BaseLevel) == baseLv && (int)row.GetRowField(Number) == formaiontNum){
                return (int)row.GetRowField(PirateID);
            }
        }           
        // Fallback when no row matches.
        return 5;           
    }


}
