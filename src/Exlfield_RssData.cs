/// <summary>
/// Resolves RssData column positions and returns translated tip text for a resource point chosen by
/// world building type and exact level.
/// </summary>
public class Exlfield_RssData {
    public static readonly int ID;
    public static readonly int WorldBuildingType;
    public static readonly int WorldBuilding_Lv;
    public static readonly int RssNum;
    public static readonly int GatherSpeed;
    public static readonly int Info;

    static Exlfield_RssData() 
    {
        ExlData tabel = ExlDataMgr.RssData;
        if (tabel != null) {
            tabel.GetFieldByName("ID",out ID); 
            tabel.GetFieldByName("WorldBuildingType",out WorldBuildingType);
            tabel.GetFieldByName("WorldBuilding_Lv",out WorldBuilding_Lv);
            tabel.GetFieldByName("RssNum",out RssNum);
            tabel.GetFieldByName("GatherSpeed",out GatherSpeed);
            tabel.GetFieldByName("Info",out Info); 
        }
    }

    public static string GetTips(int type,int level)
    {
        for (int i = 0; i < ExlDataMgr.RssData.GetRowCount(); i++) {
            ExlRow row = ExlDataMgr.RssData.GetRowByIndex(i); 
            // Level must equal WorldBuilding_Lv exactly, unlike the min-max ranges of
            // WorldBuilding; the first row matching both type and level wins, and its Info cell is
            // used as a translation key.
            if (row != null && (int)row.GetRowField(WorldBuildingType) == type && (int)row.GetRowField(WorldBuilding_Lv) == level) {                    
                return ExlDataMgr.GetTranslation(row.GetRowField(Info).ToString());
            }
        }
        return string.Empty;
    }
}
