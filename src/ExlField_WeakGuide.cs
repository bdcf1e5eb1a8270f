/*
 * Resolves the WeakGuide table's column positions, which include a building id, a target and X and
 * Y scale values, when the class is first used.
 */
using UnityEngine;



public class ExlField_WeakGuide{

    public static readonly int ID;
    public static readonly int BuildingID;
    public static readonly int Target;
    public static readonly int Xscale;
    public static readonly int Yscale;
    public static readonly int EffectNum;

    static ExlField_WeakGuide()
    {
        ExlData tabel = ExlDataMgr.WeakGuide;
        // Without a loaded table, every position keeps its default of 0.
        if (tabel != null) {
            tabel.GetFieldByName("ID",out ID);
            tabel.GetFieldByName("BuildingID", out BuildingID);
            tabel.GetFieldByName("Target", out Target);
            tabel.GetFieldByName("Xscale",out Xscale);
            tabel.GetFieldByName("Yscale",out Yscale);
            tabel.GetFieldByName("EffectNum",out EffectNum);
        }
    }

}
