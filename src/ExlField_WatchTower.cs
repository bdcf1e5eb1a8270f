/// <summary>
/// Resolves the ID, Extra and InfoText column positions of ExlDataMgr.WatchTowerUP when the class
/// is first used.
/// </summary>
public class ExlField_WatchTower {
    public static readonly int ID;
    public static readonly int Extra;
    public static readonly int InfoText;

    static ExlField_WatchTower() 
    {
        ExlData tabel = ExlDataMgr.WatchTowerUP;
        tabel.GetFieldByName("ID",out ID);
        tabel.GetFieldByName("Extra",out Extra);
        tabel.GetFieldByName("InfoText",out InfoText); 

    }
}
