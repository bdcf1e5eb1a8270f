/// <summary>
/// Resolves WorldBuilding column positions and answers lookups for the names, art resources and
/// sounds of world-map buildings. Rows are reached by id, by WorldBuildingType alone, or by type
/// together with a level that must fall inside the row's inclusive WorldBuilding_Min to
/// WorldBuilding_Max range. Every lookup that scans by index walks the rows in table order, so its
/// answer depends on row order. Misses give an empty string.
/// </summary>
public class ExlField_WorldBuilding {
    /// <summary>
    /// Point types: 5 city, 101 little wonder. Fortress has no known number, as WorldLand.Fortress.
    /// </summary>
    public const int CityBuilding = 5;
    public const int MINMIRACLE = 101;
    public const int Fortress = 103;

    /// <summary>
    /// Each of the following holds the position of a column, found by its name in the static
    /// constructor, for use with GetRowField; all stay 0 if the table is not loaded.
    /// </summary>
    public static readonly int ID;
    public static readonly int WorldBuildingType;
    public static readonly int WorldBuilding_Min;
    public static readonly int WorldBuilding_Max;
    public static readonly int Res;
    public static readonly int WorldBuildingName;
    public static readonly int Description;
    public static readonly int Tip;
    public static readonly int Info;
    public static readonly int X;
    public static readonly int Y;

    public static readonly int EffectRes;
    public static readonly int EffectScale;
    public static readonly int EffectX;
    public static readonly int EffectY;
    public static readonly int EffectLayer;
    public static readonly int WaterScale;
    public static readonly int ClickSound;
    public static readonly int AttackSound;

    static ExlField_WorldBuilding() 
    {
        ExlData tabel = ExlDataMgr.WorldBuilding;
        if (tabel != null) {
            tabel.GetFieldByName("ID",out ID); 
            tabel.GetFieldByName("WorldBuildingType",out WorldBuildingType);
            tabel.GetFieldByName("WorldBuilding_Min",out WorldBuilding_Min);
            tabel.GetFieldByName("WorldBuilding_Max",out WorldBuilding_Max);
            tabel.GetFieldByName("Res",out Res);
            tabel.GetFieldByName("WorldBuildingName",out WorldBuildingName);
            tabel.GetFieldByName("Description",out Description);      
            tabel.GetFieldByName("Tip",out Tip);
            tabel.GetFieldByName("Info",out Info);
            tabel.GetFieldByName("X",out X);     
            tabel.GetFieldByName("Y",out Y);

            tabel.GetFieldByName("EffectRes",out EffectRes); 
            tabel.GetFieldByName("EffectScale",out EffectScale); 
            tabel.GetFieldByName("EffectX",out EffectX);
            tabel.GetFieldByName("EffectY",out EffectY);
            tabel.GetFieldByName("EffectLayer",out EffectLayer);     
            tabel.GetFieldByName("WaterScale",out WaterScale);
            tabel.GetFieldByName("ClickSound",out ClickSound);
            tabel.GetFieldByName("AttackSound",out AttackSound);

        }
    }

    public static string GetBuildingNameByType(int type)
    {
        string res = string.Empty;
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.WorldBuilding.GetRowCount(); i++) {
            row = ExlDataMgr.WorldBuilding.GetRowByIndex(i);
            // There is no early return, so with several rows of the same type the name from the
            // last one in table order is returned.
            if (row != null && (int)row.GetRowField(WorldBuildingType) == type) {
                // The name cell is treated as a translation key and passed through
                // ExlDataMgr.GetTranslation.
                res =  ExlDataMgr.GetTranslation(row.GetRowField(WorldBuildingName).ToString());
            }
        }
        return res;
    }

    public static string GetBuildingNameById(int id)
    {
        string res = string.Empty;
        // Unlike the name-by-type lookup, this goes straight to the row with the given id and
        // returns empty when there is none.
        ExlRow row = ExlDataMgr.WorldBuilding.GetRowById(id);
        if (row != null){
            res = ExlDataMgr.GetTranslation(row.GetRowField(WorldBuildingName).ToString());
        }
        return res;
    }

    public static string GetBuildingResByTypeAndLevel(int type,int level)
    {
        string res = string.Empty;
        ExlRow row = null;
        int minLv = 0;
        int maxLv = 0;
        for (int i = 0; i < ExlDataMgr.WorldBuilding.GetRowCount(); i++) {
            row = ExlDataMgr.WorldBuilding.GetRowByIndex(i);
            if (row != null){
                minLv = (int)row.GetRowField(WorldBuilding_Min);
                maxLv = (int)row.GetRowField(WorldBuilding_Max);
                // The level bounds are inclusive: with type 5 and level 3, a row with Min 1 and
                // Max 5 matches, and the first such row supplies its Res text.
                if ((int)row.GetRowField(WorldBuildingType) == type && minLv <= level && maxLv >= level){
                    return row.GetRowField(Res).ToString();
                }
            }
        }
        return res;
    }

    public static string GetPirateRes(int level,int num)
    {
        string res = string.Empty;
        ExlRow row = null;
        int minLv = 0;
        int maxLv = 0;
        for (int i = 0; i < ExlDataMgr.WorldBuilding.GetRowCount(); i++) {
            row = ExlDataMgr.WorldBuilding.GetRowByIndex(i);
            if (row != null){
                minLv = (int)row.GetRowField(WorldBuilding_Min);
                maxLv = (int)row.GetRowField(WorldBuilding_Max);
                // Type 11 is hard-coded here; it equals ExlField_WorldLand.Stronghold.
                if ((int)row.GetRowField(WorldBuildingType) == 11 && minLv <= level && maxLv >= level){
                    // num counts down over matching rows only: num 0 returns the first row of type
                    // 11 whose range holds the level, and num 2 returns the third; if fewer rows
                    // match, the empty string comes back.
                    if(num == 0){
                        return row.GetRowField(Res).ToString();
                    }else{
                        num --;
                    }
                }
            }
        }
        return res;
    }

    public static string GetAttackSound(int type)
    {
        string res = string.Empty;
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.WorldBuilding.GetRowCount(); i++) {
            row = ExlDataMgr.WorldBuilding.GetRowByIndex(i);
            // Only the type is compared, so level ranges are ignored and the first row of that
            // type supplies the attack sound.
            if (row != null && (int)row.GetRowField(WorldBuildingType) == type) {
                return row.GetRowField(AttackSound).ToString();
            }
        }
        return res;
    }

    public static string GetClickSound(int type,int level){
        string res = string.Empty;
        ExlRow row = null;
        int minLv = 0;
        int maxLv = 0;
        for (int i = 0; i < ExlDataMgr.WorldBuilding.GetRowCount(); i++) {
            row = ExlDataMgr.WorldBuilding.GetRowByIndex(i);
            if (row != null){
                minLv = (int)row.GetRowField(WorldBuilding_Min);
                maxLv = (int)row.GetRowField(WorldBuilding_Max);
                // Same type-and-range test as GetBuildingResByTypeAndLevel, but the ClickSound
                // cell is returned.
                if ((int)row.GetRowField(WorldBuildingType) == type && minLv <= level && maxLv >= level){
                    return row.GetRowField(ClickSound).ToString();
                }
            }
        }
        return res;
    }
}
