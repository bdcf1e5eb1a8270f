/// <summary>
/// Column positions for the WorldLand table. A field stays 0 when the table is null.
/// </summary>
public class ExlField_WorldLand {
    /// <summary>
    /// Land type of the pirate stronghold: 11, as PirateMgr, PirateFindUI and MyMarchListMgr read a pirate base's
    /// land and WorldBuilding type 11 draws it.
    /// </summary>
    public const int Stronghold = 11;


    public static readonly int ID;
    public static readonly int LandType;
    public static readonly int LandName;
    public static readonly int Res;
    public static readonly int Rotation;
    public static readonly int X;
    public static readonly int Y;
    public static readonly int WaterScale;
    public static readonly int LandScale;
    public static readonly int ClickSound;

    static ExlField_WorldLand() 
    {
        ExlData tabel = ExlDataMgr.WorldLand;
        if (tabel != null) {
            tabel.GetFieldByName("ID",out ID); 
            tabel.GetFieldByName("LandType",out LandType);
            tabel.GetFieldByName("LandName",out LandName);
            tabel.GetFieldByName("Res",out Res);
            tabel.GetFieldByName("Rotation",out Rotation);
            tabel.GetFieldByName("X",out X);
            tabel.GetFieldByName("Y",out Y);  
            tabel.GetFieldByName("WaterScale",out WaterScale); 
            tabel.GetFieldByName("LandScale",out LandScale); 
            tabel.GetFieldByName("ClickSound",out ClickSound); 
        }
    }

    /// <summary>
    /// Walks ExlDataMgr.WorldLand rows using WorldLand column positions, and the first match
    /// wins. Returns an empty string when nothing matches.
    /// </summary>
    public static string GetClickSound(int type)
    {
        string res = string.Empty;
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.WorldLand.GetRowCount(); i++) {
            row = ExlDataMgr.WorldLand.GetRowByIndex(i);
            if (row != null && (int)row.GetRowField(LandType) == type) {
                return row.GetRowField(ClickSound).ToString();
            }
        }
        return res;
    }
}
