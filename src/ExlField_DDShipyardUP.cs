/// <summary>
/// Resolves the column indices of the DDShipyardUP table, one per field, in a static constructor
/// that runs before the class is first used. Callers pass these indices to GetRowField to read a
/// row's cells. If the table is null, every index stays at its default of 0.
/// </summary>
public class ExlField_DDShipyardUP
{
    public static readonly int ID;
    public static readonly int BuildingId;
    public static readonly int Level;
    public static readonly int NeedBuilding_1;
    public static readonly int NeedBuilding_1_lv;
    public static readonly int NeedItem;
    public static readonly int NeedItemNum;
    public static readonly int NeedRes_1;
    public static readonly int NeedRes_1Num;
    public static readonly int NeedRes_2;
    public static readonly int NeedRes_2Num;
    public static readonly int NeedRes_3;
    public static readonly int NeedRes_3Num;
    public static readonly int Power;
    public static readonly int OriginalTime;
    public static readonly int Boosts_1;
    public static readonly int Boosts_1Num;
    public static readonly int Boosts_2;
    public static readonly int Boosts_2Num;
    public static readonly int Boosts_3;
    public static readonly int Boosts_3Num;
    public static readonly int UnlockSkill_1;
    public static readonly int UnlockSkill_2;
    public static readonly int UnlockSkill_3;
    public static readonly int Info_1;
    public static readonly int Info_2;
    public static readonly int Info_3;

    static ExlField_DDShipyardUP()
	{
		ExlData _data = ExlDataMgr.DDShipyardUP;
		
		 if(_data != null)
		 {
			_data.GetFieldByName("ID" , out ID);
			// Several field names differ from their column names. BuildingId reads BuildingID, and
			// NeedBuilding_1 and NeedBuilding_1_lv read NeedBuilding and NeedBuildingLv.
			_data.GetFieldByName("BuildingID" , out BuildingId);
			_data.GetFieldByName("Level" , out Level);
			_data.GetFieldByName("NeedBuilding" , out NeedBuilding_1);
			_data.GetFieldByName("NeedBuildingLv" , out NeedBuilding_1_lv);
			_data.GetFieldByName("NeedItem" , out NeedItem);
			_data.GetFieldByName("NeedItemNum" , out NeedItemNum);
			_data.GetFieldByName("NeedRes_1" , out NeedRes_1);
			// The resource amounts come from columns NeedNum_1 to NeedNum_3, not from names ending
			// in Num.
			_data.GetFieldByName("NeedNum_1" , out NeedRes_1Num);
			_data.GetFieldByName("NeedRes_2" , out NeedRes_2);
			_data.GetFieldByName("NeedNum_2" , out NeedRes_2Num);
			_data.GetFieldByName("NeedRes_3" , out NeedRes_3);
			_data.GetFieldByName("NeedNum_3" , out NeedRes_3Num);
			_data.GetFieldByName("Power" , out Power);
			_data.GetFieldByName("OriginalTime" , out OriginalTime);
			_data.GetFieldByName("Boosts_1" , out Boosts_1);
			// The boost amounts read the bare Num_1 to Num_3 columns into the fields ending in
			// Num.
			_data.GetFieldByName("Num_1" , out Boosts_1Num);
			_data.GetFieldByName("Boosts_2" , out Boosts_2);
			_data.GetFieldByName("Num_2" , out Boosts_2Num);
			_data.GetFieldByName("Boosts_3" , out Boosts_3);
			_data.GetFieldByName("Num_3" , out Boosts_3Num);
			_data.GetFieldByName("UnlockSkill_1" , out UnlockSkill_1);
            _data.GetFieldByName("UnlockSkill_2", out UnlockSkill_2);
            _data.GetFieldByName("UnlockSkill_3", out UnlockSkill_3);
            _data.GetFieldByName("Info_1", out Info_1);
            _data.GetFieldByName("Info_2", out Info_2);
            _data.GetFieldByName("Info_3", out Info_3);
        }
	}
}
