/*
 * Resolves the LevelLimit table's four column handles once, on first use of the class. A null
 * table leaves them at 0, and no lookup method is offered.
 */
using UnityEngine;

public class ExlField_LevelLimit {    
    public static readonly int Quality;
    public static readonly int PromoteLevel;
    public static readonly int MaxLevel;
    public static readonly int QualityPromote;
    public ExlField_LevelLimit () {}
	
    static ExlField_LevelLimit () {
        ExlData data = ExlDataMgr.LevelLimit;
        if (data != null) {
            data.GetFieldByName ("Quality", out Quality);
            data.GetFieldByName ("PromoteLevel", out PromoteLevel);
            data.GetFieldByName ("MaxLevel", out MaxLevel);
            data.GetFieldByName ("QualityPromote", out QualityPromote);
        }
    }
}
