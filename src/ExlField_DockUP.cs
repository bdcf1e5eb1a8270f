/// <summary>
/// Resolves the DockUP table's column indices once, one per field. GetAllNumber reads the row whose
/// id is the given level and returns the amount of the first of its three boost slots whose type is
/// KProperyType.Propery_036.
/// </summary>
public class ExlField_DockUP
{
    public static readonly int ID;
    public static readonly int BuildingID;
    public static readonly int Level;
    public static readonly int Power;
    public static readonly int OriginalTime;
    public static readonly int Boosts_1;
    public static readonly int Num_1;
    public static readonly int Boosts_2;
    public static readonly int Num_2;
    public static readonly int Boosts_3;
    public static readonly int Num_3;
    public static readonly int UnlockSkill_1;
    public static readonly int UnlockSkill_2;
    public static readonly int UnlockSkill_3;
    public static readonly int Info_1;
    public static readonly int Info_2;
    public static readonly int Info_3;

    static ExlField_DockUP()
	{
		ExlData _data = ExlDataMgr.DockUP;
		
		 if(_data != null)
		 {
			// When ExlDataMgr.DockUP is null, these lookups are skipped and each index stays 0.
			_data.GetFieldByName("ID" , out ID);
			_data.GetFieldByName("BuildingID" , out BuildingID);
			_data.GetFieldByName("Level" , out Level);
			_data.GetFieldByName("Power" , out Power);
			_data.GetFieldByName("OriginalTime" , out OriginalTime);
			_data.GetFieldByName("Boosts_1" , out Boosts_1);
			_data.GetFieldByName("Num_1" , out Num_1);
			_data.GetFieldByName("Boosts_2", out Boosts_2);
            _data.GetFieldByName("Num_2", out Num_2);
            _data.GetFieldByName("Boosts_3", out Boosts_3);
            _data.GetFieldByName("Num_3", out Num_3);
            _data.GetFieldByName("UnlockSkill_1", out UnlockSkill_1);
            _data.GetFieldByName("UnlockSkill_2", out UnlockSkill_2);
            _data.GetFieldByName("UnlockSkill_3", out UnlockSkill_3);
            _data.GetFieldByName("Info_1", out Info_1);
            _data.GetFieldByName("Info_2", out Info_2);
            _data.GetFieldByName("Info_3", out Info_3);
        }
	}

    public static int GetAllNumber(int docklevel)
    {
        // The value stays 0 when the level has no row or when no slot holds Propery_036.
        int temp = 0;
        ExlRow _row = ExlDataMgr.DockUP.GetRowById(docklevel);
        if (_row != null)
        {
            // Slots are checked 1, 2, 3 in turn, and the first match returns its paired Num. For
            // example, Boosts_1 = Propery_036 with Num_1 = 30 returns 30 without looking at slots
            // 2 and 3. The direct unboxing casts require int cells.
            if ((int)_row.GetRowField(Boosts_1)
            == (int) KProperyType.Propery_036)
            {
                return (int)_row.GetRowField(Num_1);
            }
            else if ((int)_row.GetRowField(Boosts_2)
            == (int)KProperyType.Propery_036)
            {
                return (int)_row.GetRowField(Num_2);
            }
            else if ((int)_row.GetRowField(Boosts_3)
            == (int)KProperyType.Propery_036)
            {
                return (int)_row.GetRowField(Num_3);
            }
        }
        return temp;
    }
}
