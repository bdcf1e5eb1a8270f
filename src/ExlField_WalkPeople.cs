/// <summary>
/// Resolves WalkPeople column positions and finds which people entry belongs to a walk id.
/// GetWalkPeopleId scans every row in index order rather than looking up by id, because the match
/// is on the WalkID column.
/// </summary>
public class ExlField_WalkPeople {
    public static readonly int PeopleId;
    public static readonly int PeopleType;
    public static readonly int WalkID;
    public static readonly int Speed;
    public static readonly int StandPro;
    public static readonly int StandTime1;
    public static readonly int StandTime2;
    public static readonly int ResId1;
    public static readonly int ResId2;
    public static readonly int ResId3;
    public static readonly int ResId4;
    public static readonly int ResId5;
    public static readonly int ResId6;

    static ExlField_WalkPeople() 
    {
        ExlData tabel = ExlDataMgr.WalkPeople;
        if (tabel != null) {
            tabel.GetFieldByName("PeopleId",out PeopleId);
            tabel.GetFieldByName("WalkID", out WalkID);
            tabel.GetFieldByName("PeopleType",out PeopleType);
            tabel.GetFieldByName("Speed",out Speed);
            tabel.GetFieldByName("StandPro",out StandPro);   
            tabel.GetFieldByName("StandTime1",out StandTime1);
            tabel.GetFieldByName("StandTime2",out StandTime2);
            tabel.GetFieldByName("ResId1",out ResId1);
            tabel.GetFieldByName("ResId2",out ResId2);
            tabel.GetFieldByName("ResId3",out ResId3);
            tabel.GetFieldByName("ResId4",out ResId4);
            tabel.GetFieldByName("ResId5",out ResId5);
            tabel.GetFieldByName("ResId6",out ResId6);
        }
    }

    public static int GetWalkPeopleId(int walkId)
    {
        int id = 0;
        // The loop does not stop at a match, so when several rows share the walk id the last one
        // in table order wins; with rows for walk 3 holding PeopleId 4 and then 9, the result is
        // 9.
        for (int i = 0; i < ExlDataMgr.WalkPeople.GetRowCount(); i++) {
            ExlRow row = ExlDataMgr.WalkPeople.GetRowByIndex(i);
            if ((int)row.GetRowField(WalkID) == walkId)
              id =  (int)row.GetRowField(PeopleId);
        }
        // 0 means no row carried the walk id.
        return id;
    }
    
}
