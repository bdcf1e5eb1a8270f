/// <summary>
/// Resolves the column keys of the CCShipyardUP table once, from ExlDataMgr.CCShipyardUP, writing
/// each key into a readonly static through GetFieldByName's out argument. If the table is null when
/// the class is first touched, every key stays 0 for the rest of the run. Several fields read
/// columns whose names differ from the field names, so the string literal is what has to match the
/// table header.
/// </summary>
public class ExlField_CCShipyardUP
{
	public  static readonly int ID;
	public  static readonly int BuildingId;
	public  static readonly int Level;
	public  static readonly int NeedBuilding_1;
	public  static readonly int NeedBuilding_1_lv;
	public  static readonly int NeedItem;
	public  static readonly int NeedItemNum;
	public  static readonly int NeedRes_1;
	public  static readonly int NeedRes_1Num;
	public  static readonly int NeedRes_2;
	public  static readonly int NeedRes_2Num;
	public  static readonly int NeedRes_3;
	public  static readonly int NeedRes_3Num;
	public  static readonly int Power;
	public  static readonly int OriginalTime;
	public  static readonly int Boosts_1;
	public  static readonly int Boosts_1Num;
	public  static readonly int Boosts_2;
	public  static readonly int Boosts_2Num;
	public  static readonly int Boosts_3;
	public  static readonly int Boosts_3Num;
    public static readonly int UnlockSkill_1;
    public static readonly int UnlockSkill_2;
    public static readonly int UnlockSkill_3;
    public static readonly int Info_1;
    public static readonly int Info_2;
    public static readonly int Info_3;
    static ExlField_CCShipyardUP()
    {
        ExlData meta = ExlDataMgr.CCShipyardUP;
        if (meta != null)
        {
            meta.GetFieldByName("ID", out ID);
            // The column is spelled BuildingID while the field is BuildingId; renaming the field
            // changes nothing in the lookup.
            meta.GetFieldByName("BuildingID", out BuildingId);
            meta.GetFieldByName("Level", out Level);
            // The NeedBuilding and NeedBuildingLv columns feed the _1 fields, and no second
            // required-building column is read.
            meta.GetFieldByName("NeedBuilding", out NeedBuilding_1);
            meta.GetFieldByName("NeedBuildingLv", out NeedBuilding_1_lv);
            meta.GetFieldByName("NeedItem", out NeedItem);
            meta.GetFieldByName("NeedItemNum", out NeedItemNum);
            meta.GetFieldByName("NeedRes_1", out NeedRes_1);
            // Resource amounts come from columns named NeedNum_n rather than NeedRes_nNum.
            meta.GetFieldByName("NeedNum_1", out NeedRes_1Num);
            meta.GetFieldByName("NeedRes_2", out NeedRes_2);
            meta.GetFieldByName("NeedNum_2", out NeedRes_2Num);
            meta.GetFieldByName("NeedRes_3", out NeedRes_3);
            meta.GetFieldByName("NeedNum_3", out NeedRes_3Num);
            meta.GetFieldByName("Power", out Power);
            meta.GetFieldByName("OriginalTime", out OriginalTime);
            meta.GetFieldByName("Boosts_1", out Boosts_1);
            // Boost amounts likewise come from plain Num_n columns, so Num_1 belongs to Boosts_1
            // only by the order of these calls.
            meta.GetFieldByName("Num_1", out Boosts_1Num);
            meta.GetFieldByName("Boosts_2", out Boosts_2);
            meta.GetFieldByName("Num_2", out Boosts_2Num);
            meta.GetFieldByName("Boosts_3", out Boosts_3);
            meta.GetFieldByName("Num_3", out Boosts_3Num);
            meta.GetFieldByName("UnlockSkill_1", out UnlockSkill_1);
            meta.GetFieldByName("UnlockSkill_2", out UnlockSkill_2);
            meta.GetFieldByName("UnlockSkill_3", out UnlockSkill_3);
            meta.GetFieldByName("Info_1", out Info_1);
            meta.GetFieldByName("Info_2", out Info_2);
            meta.GetFieldByName("Info_3", out Info_3);
        }
    }
}
