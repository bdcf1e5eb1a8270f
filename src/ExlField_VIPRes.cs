/// <summary>
/// Resolves VipRes column positions and offers two lookups by row id: GetRes returns the Res cell
/// as raw text, and GetTips passes the Text cell through ExlDataMgr.GetTranslation before returning
/// it.
/// </summary>
public class ExlField_VIPRes {
    public static readonly int ID;
    public static readonly int Res;
    public static readonly int Text;

    static ExlField_VIPRes() 
    {
        ExlData tabel = ExlDataMgr.VipRes;
        if (tabel != null) {
            tabel.GetFieldByName("ID",out ID); 
            tabel.GetFieldByName("Res",out Res);
            tabel.GetFieldByName("Text",out Text);
        }
    }

    public static string GetRes(int id)
    {
        ExlRow row = ExlDataMgr.VipRes.GetRowById(id);
        // An unknown id gives an empty string rather than null.
        if (row == null) {
            return string.Empty;
        }
        return row.GetRowField(Res).ToString();
    }

    /// <summary>
    /// Like GetRes, this returns an empty string for an unknown id.
    /// </summary>
    public static string GetTips(int id)
    {
        ExlRow row = ExlDataMgr.VipRes.GetRowById(id);
        if (row == null) {
            return string.Empty;
        }
        return ExlDataMgr.GetTranslation(row.GetRowField(Text).ToString());
    }
}
