/*
 * Resolves WishingWell column positions and offers three getters that each look up a row by id and
 * return one integer cell: commonNum, IfUseParameter or Ifchest.
 */
using UnityEngine;


/// <summary>
/// All members are static, so no component instance is needed to call them.
/// </summary>
public class ExlField_WishingWell : MonoBehaviour {
    public static readonly int ID;
    public static readonly int Ifchest;
    public static readonly int ItemID;
    public static readonly int commonNum;
    public static readonly int IfUseParameter;
    public static readonly int Weight;

    static ExlField_WishingWell() 
    {
        ExlData tabel = ExlDataMgr.WishingWell;
        if (tabel != null) {
            tabel.GetFieldByName("ID",out ID);
            tabel.GetFieldByName("Ifchest",out Ifchest);
            tabel.GetFieldByName("ItemID",out ItemID);
            tabel.GetFieldByName("commonNum",out commonNum);
            tabel.GetFieldByName("IfUseParameter",out IfUseParameter);
            tabel.GetFieldByName("Weight", out Weight);
        }
    }

    /// <summary>
    /// These getters read rows from ExlDataMgr.WishingWell using WishingWell column positions. Each
    /// returns 0 when no row matches.
    /// </summary>
    public static int GetCommonNum(int Id){
        ExlRow row = ExlDataMgr.WishingWell.GetRowById(Id);
        if (row != null){
            return (int)row.GetRowField(commonNum);
        }
        return 0;
    }

    /// <summary>
    /// Each getter makes its own GetRowById call, so reading all three values for one id costs
    /// three lookups.
    /// </summary>
    public static int GetUseParameter(int Id){
        ExlRow row = ExlDataMgr.WishingWell.GetRowById(Id);
        if (row != null){
            return (int)row.GetRowField(IfUseParameter);
        }
        return 0;
    }

    /// <summary>
    /// Returns the raw Ifchest cell as an integer; no conversion to a boolean is done.
    /// </summary>
    public static int GetChest(int Id){
        ExlRow row = ExlDataMgr.WishingWell.GetRowById(Id);
        if (row != null){
            return (int)row.GetRowField(Ifchest);
        }
        return 0;
    }
}
