/*
 * Resolves the equipment table's column indexes by name into static fields and exposes getters
 * that fetch a row by id and read one column. The five boost columns are held as parallel arrays:
 * BoostsID[i] and BoostsNUM[i] are the id and amount columns of the same slot. A missing table
 * leaves every index at 0, and the static constructor never runs again.
 */
using UnityEngine;

public class ExlField_EquipMent
{
	public static readonly	int		EquipID;
	public static readonly  int 	EquipType;
	public static readonly  int 	EquipTypeName;
	public static readonly  int 	EquipName;
    public static readonly  int     EquipTip;
	public static readonly  int 	Res;
	public static readonly	int		Num;
	public static readonly	int[]	BoostsID;
	public static readonly	int[]	BoostsNUM;

	static ExlField_EquipMent()
	{
		// Num has to be set before the arrays are sized. They are allocated ahead of the null
		// check, so they exist with zero entries even when the table is missing.
		Num = 5;
		BoostsID = new int[Num];
		BoostsNUM = new int[Num];

		ExlData data = ExlDataMgr.Equipment;
		if (data != null)
		{
			data.GetFieldByName ( "EquipID", out  EquipID );
			data.GetFieldByName ( "EquipType", out  EquipType );
			data.GetFieldByName ( "EquipTypeName", out  EquipTypeName );
			data.GetFieldByName ( "EquipName", out  EquipName );
            data.GetFieldByName("EquipTip", out EquipTip);
			data.GetFieldByName ( "Res", out  Res );

			for (int index = 0; index < Num; ++index)
			{
				// Column names are one-based while the arrays are zero-based: index 0 resolves
				// "BoostsID_1" and index 4 resolves "BoostsID_5".
				data.GetFieldByName ( string.Format("BoostsID_{0}", index + 1), out  BoostsID[index] );
				data.GetFieldByName ( string.Format("BoostsNUM_{0}", index + 1), out  BoostsNUM[index] );
			}
		}
	}

    public static int GetEquipType(int equipId)
    {
        ExlRow row = ExlDataMgr.Equipment.GetRowById(equipId);
        if (row != null)
        {
            return (int)row.GetRowField(EquipType);
        }
        return 0;
    }
    public static string GetEquipName(int equipId)
    {
        ExlRow row = ExlDataMgr.Equipment.GetRowById(equipId);
        if (row != null)
        {
            return row.GetRowField(EquipName).ToString();
        }
        return "null";
    }
    public static string GetEquipTip(int equipId)
    {
        ExlRow row = ExlDataMgr.Equipment.GetRowById(equipId);
        if (row != null)
        {
            return row.GetRowField(EquipTip).ToString();
        }
        return "null";
    }
    public static string GetRes(int equipId)
    {
        ExlRow row = ExlDataMgr.Equipment.GetRowById(equipId);
        if (row != null)
        {
            return row.GetRowField(Res).ToString();
        }
        return "null";
    }
}
