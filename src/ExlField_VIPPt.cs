/// <summary>
/// Resolves the column positions of the VIPPt table once, when the class is first used; with no
/// table loaded, all three stay 0.
/// </summary>
public class ExlField_VIPPt {
    public static readonly int VIP;
    public static readonly int BasePt;
    public static readonly int ExtraAdd;

    static ExlField_VIPPt() 
    {
        ExlData tabel = ExlDataMgr.VIPPt;
        if (tabel != null) {
            tabel.GetFieldByName("VIP",out VIP); 
            tabel.GetFieldByName("BasePt",out BasePt); 
            tabel.GetFieldByName("ExtraAdd",out ExtraAdd); 
        }
    }
}
