/// <summary>
/// Resolves column indexes for the Unlock table. These cover identity and naming columns, a group
/// and its name, three prerequisite triples of type, id and level, three resource costs, and Power,
/// OriginalTime and Res. Only the name has a getter: it translates the UnlockName cell and returns
/// the string "null" when no row has the id. Other columns are read by passing these indexes to
/// GetRowField. If the table is null when the class is first used, every index stays 0.
/// </summary>
public class ExlField_Unlock
{
	public static readonly int UnlockID;
	public static readonly int UnlockName;
	public static readonly int UnlockTip;
	public static readonly int UnlockType;
	public static readonly int SorWID;
    public static readonly int UnlockGroup;
	public static readonly int UnlockGroupName;
	public static readonly int Necessary1Type;
	public static readonly int Necessary1ID;
	public static readonly int Necessary1_Lv;
	public static readonly int Necessary2Type;
	public static readonly int Necessary2ID;
	public static readonly int Necessary2_Lv;
	public static readonly int Necessary3Type;
	public static readonly int Necessary3ID;
	public static readonly int Necessary3_Lv;
	public static readonly int NeedOil;
	public static readonly int NeedEnergy;
	public static readonly int NeedUranium;
	public static readonly int Power;
	public static readonly int OriginalTime;
	public static readonly int Res;

		/// <summary>
		/// The Necessary columns come as three numbered triples, such as Necessary1Type with
		/// Necessary1ID and Necessary1_Lv. Reading the second prerequisite means using all three
		/// index fields numbered 2.
		/// </summary>
		static ExlField_Unlock()
		{
        ExlData exlTable = ExlDataMgr.Unlock;
        if (exlTable != null)
		{
            exlTable.GetFieldByName("UnlockID", out UnlockID);
            exlTable.GetFieldByName("UnlockName", out UnlockName);
            exlTable.GetFieldByName("UnlockTip", out UnlockTip);
            exlTable.GetFieldByName("UnlockType", out UnlockType);
            exlTable.GetFieldByName("SorWID", out SorWID);
            exlTable.GetFieldByName("UnlockGroup", out UnlockGroup);           
            exlTable.GetFieldByName("UnlockGroupName", out UnlockGroupName);
				
            exlTable.GetFieldByName("Necessary1Type", out Necessary1Type);
            exlTable.GetFieldByName("Necessary1ID", out Necessary1ID);
            exlTable.GetFieldByName("Necessary1_Lv", out Necessary1_Lv);
            exlTable.GetFieldByName("Necessary2Type", out Necessary2Type);
            exlTable.GetFieldByName("Necessary2ID", out Necessary2ID);
            exlTable.GetFieldByName("Necessary2_Lv", out Necessary2_Lv);
            exlTable.GetFieldByName("Necessary3Type", out Necessary3Type);
            exlTable.GetFieldByName("Necessary3ID", out Necessary3ID);
            exlTable.GetFieldByName("Necessary3_Lv", out Necessary3_Lv);

            exlTable.GetFieldByName("NeedOil", out NeedOil);
            exlTable.GetFieldByName("NeedEnergy", out NeedEnergy);
            exlTable.GetFieldByName("NeedUranium", out NeedUranium);
            exlTable.GetFieldByName("Power", out Power);
            exlTable.GetFieldByName("OriginalTime", out OriginalTime);
            exlTable.GetFieldByName("Res", out Res);
		}
	}

	/// <summary>
	/// Shipid is a row id of the Unlock table, looked up with GetRowById.
	/// </summary>
	static public string GetName(int Shipid){
        ExlRow row = ExlDataMgr.Unlock.GetRowById(Shipid);
		if (null != row)
		{
            return ExlDataMgr.GetTranslation(row.GetRowField(UnlockName).ToString());
		}
		return "null";

	}
}
