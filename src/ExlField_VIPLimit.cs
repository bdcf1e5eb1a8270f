/// <summary>
/// Resolves VIPLimit column names to column positions once, in the static constructor, and reads
/// per-level VIP limits through those positions. The static initializers of All, BoostID and NUM
/// run before the constructor body even though they appear below it, so the loop can fill both
/// 20-slot arrays. If ExlDataMgr.VIPLimit is null when the class is first used, every position
/// stays 0 and both arrays stay all zero. GetVIPLimit looks up the row whose id is the VIP level
/// and returns the one integer cell that the VIPEnum value selects.
/// </summary>
public class ExlField_VIPLimit {
    public static readonly int VIP;
    public static readonly int NeedPt;
    public static readonly int FreeTime;
    public static readonly int FreeActive;
    public static readonly int DailyQuestNum;
    public static readonly int AllianceQuestNum;
    public static readonly int VIPQuestNum;
    public static readonly int Text_1;
    public static readonly int Text_2;
    public static readonly int Text_3;
    public static readonly int DailyQuestNoTime;
    public static readonly int AllianceQuestNoTime;
    public static readonly int DiscountPumpingTimes;

    static ExlField_VIPLimit() 
    {
        ExlData tabel = ExlDataMgr.VIPLimit;
        if (tabel != null) {
            tabel.GetFieldByName("VIP",out VIP); 
            tabel.GetFieldByName("NeedPt",out NeedPt); 
            tabel.GetFieldByName("FreeTime",out FreeTime); 
            tabel.GetFieldByName("FreeActive",out FreeActive); 
            tabel.GetFieldByName("DailyQuestNum",out DailyQuestNum);
            tabel.GetFieldByName("AllianceQuestNum",out AllianceQuestNum);
            tabel.GetFieldByName("VIPQuestNum",out VIPQuestNum);
            tabel.GetFieldByName("Text_1",out Text_1);
            tabel.GetFieldByName("Text_2",out Text_2);
            tabel.GetFieldByName("Text_3",out Text_3);
            tabel.GetFieldByName("DailyQuestNoTime",out DailyQuestNoTime);
            tabel.GetFieldByName("AllianceQuestNoTime",out AllianceQuestNoTime);
            tabel.GetFieldByName("DiscountPumpingTimes",out DiscountPumpingTimes);
            // Column names are numbered from 1 while array slots start at 0: i = 0 reads BoostID1
            // and NUM1 into slot 0, and i = 19 reads BoostID20 and NUM20 into slot 19.
            for(int i=0; i<All; i++){
                tabel.GetFieldByName(string.Format("BoostID{0}",i+1), out BoostID[i]);
                tabel.GetFieldByName(string.Format("NUM{0}",i+1), out NUM[i]);                
            }
            
            tabel.GetFieldByName("VIPIcon",out VIPIcon);
        }
    }

    public static readonly int All = 20;
    public static readonly int[] BoostID = new int[All];
    public static readonly int[] NUM = new int[All];
    public static readonly int VIPIcon;

    public static int GetVIPLimit(int VIPLevel, VIPEnum Type)
    {
        ExlRow row = ExlDataMgr.VIPLimit.GetRowById(VIPLevel);
        if (row != null) {
            switch(Type)
            {
                case VIPEnum.NEED_PT:
                    return (int)row.GetRowField(NeedPt);

                case VIPEnum.FREE_TIME:
                    return (int)row.GetRowField(FreeTime);

                case VIPEnum.FREE_ACTIVE:
                    return (int)row.GetRowField(FreeActive);

                case VIPEnum.DAILY_QUEST_NUM:
                    return (int)row.GetRowField(DailyQuestNum);

                case VIPEnum.ALLIANCE_QUEST_NUM:
                    return (int)row.GetRowField(AllianceQuestNum);

                case VIPEnum.VIP_QUEST_NUM:
                    return (int)row.GetRowField(VIPQuestNum);

                case VIPEnum.DAILY_QUEST_NO_TIME:
                    return (int)row.GetRowField(DailyQuestNoTime);

                case VIPEnum.ALLIANCE_QUEST_NO_TIME:
                    return (int)row.GetRowField(AllianceQuestNoTime);

                // The DrawLotteryCost enum value is served from the DiscountPumpingTimes column;
                // the names differ, but this is the pairing the lookup uses.
                case VIPEnum.DrawLotteryCost:
                    return (int)row.GetRowField(DiscountPumpingTimes);
            }
        }
        // Reached when the level has no row or when Type has no case above, so a caller cannot
        // tell a missing entry from a cell that holds 0.
        return 0;
    }
}
