/// <summary>
/// Resolves WantedPirate column positions and gives the minimum and maximum pirate level for a
/// pirate type at the stronghold level read from Game.PirateMgr.StrongHoldLevelForPirate. Both
/// getters scan rows in the same order with the same test, so for one type and level they read
/// Pirate_MIN and Pirate_MAX from the same row.
/// </summary>
public class ExlField_WantedPirate {
    public static readonly int ID;
    public static readonly int BaseLevel;
    public static readonly int PirateType;
    public static readonly int Pirate_MIN;
    public static readonly int Pirate_MAX;
    public static readonly int DetectionDistance;

    static ExlField_WantedPirate() 
    {
        ExlData tabel = ExlDataMgr.WantedPirate;
        if (tabel != null) {
            tabel.GetFieldByName("ID",out ID); 
            tabel.GetFieldByName("BaseLevel",out BaseLevel);
            tabel.GetFieldByName("PirateType",out PirateType);
            tabel.GetFieldByName("Pirate_MIN",out Pirate_MIN);
            tabel.GetFieldByName("Pirate_MAX", out Pirate_MAX);
            tabel.GetFieldByName("DetectionDistance", out DetectionDistance);
        }
    }

    public static int GetPirateMiniLv(int Piratetype)
    {
        int strongHoldLevel = Game.PirateMgr.StrongHoldLevelForPirate;
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.WantedPirate.GetRowCount(); i++) {
            row = ExlDataMgr.WantedPirate.GetRowByIndex(i);
            // First match wins; later rows with the same level and type are never read.
            if (row != null && (int)row.GetRowField(BaseLevel) == strongHoldLevel && (int)row.GetRowField(PirateType) == Piratetype){
                return (int)row.GetRowField(Pirate_MIN);
            }
        }            
        // With no matching row, the range falls back to 1 through 21, the values returned here and
        // by GetPirateMaxLv.
        return 1;
    }

    public static int GetPirateMaxLv(int Piratetype)
    {
        int strongHoldLevel = Game.PirateMgr.StrongHoldLevelForPirate;
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.WantedPirate.GetRowCount(); i++) {
            row = ExlDataMgr.WantedPirate.GetRowByIndex(i);
            if (row != null && (int)row.GetRowField(BaseLevel) == strongHoldLevel && (int)row.GetRowField(PirateType) == Piratetype){
                return (int)row.GetRowField(Pirate_MAX);
            }
        }        
        return 21;
    }     

}
