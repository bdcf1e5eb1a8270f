/*
 * Resolves the equipment-making table's column indexes by name into static fields. These cover
 * equipment identity and quality, four material id/amount pairs, a silver cost and a time. The
 * static constructor runs once, on first use of the type, so ExlDataMgr.EquipmentMake has to be
 * loaded by then or every index stays 0. The two getters read from ExlDataMgr.Equipment, applying
 * the indexes resolved here to an equipment row.
 */
using UnityEngine;

public class ExlField_EquipMentMaking : MonoBehaviour
{
	public static readonly	int		EquipID;
	public static readonly  int 	EquipType;
	public static readonly  int 	EquipTypeName;
	public static readonly  int 	EquipName;
	public static readonly  int 	Quality;
	public static readonly  int 	MaterialID_1;
	public static readonly  int 	MaterialsNUM_1;
	public static readonly  int 	MaterialID_2;
	public static readonly  int 	MaterialsNUM_2;
	public static readonly  int 	MaterialID_3;
	public static readonly  int 	MaterialsNUM_3;
	public static readonly  int 	MaterialID_4;
	public static readonly  int 	MaterialsNUM_4;
	public static readonly  int 	NeedSilver;
	public static readonly  int 	OriginalTime;

	static ExlField_EquipMentMaking()
	{
		ExlData data = ExlDataMgr.EquipmentMake;
		if (data != null)
		{
			data.GetFieldByName ( "EquipID", out  EquipID );
			data.GetFieldByName ( "EquipType", out  EquipType );
			data.GetFieldByName ( "EquipTypeName", out  EquipTypeName );
			data.GetFieldByName ( "EquipName", out  EquipName );
			data.GetFieldByName ( "Quality", out  Quality );
			// Material slots come in pairs, MaterialID_n beside MaterialsNUM_n, numbered 1 to 4.
			data.GetFieldByName ( "MaterialID_1", out  MaterialID_1 );
			data.GetFieldByName ( "MaterialsNUM_1", out  MaterialsNUM_1 );
			data.GetFieldByName ( "MaterialID_2", out  MaterialID_2 );
			data.GetFieldByName ( "MaterialsNUM_2", out  MaterialsNUM_2 );
			data.GetFieldByName ( "MaterialID_3", out  MaterialID_3 );
			data.GetFieldByName ( "MaterialsNUM_3", out  MaterialsNUM_3 );
			data.GetFieldByName ( "MaterialID_4", out  MaterialID_4 );
			data.GetFieldByName ( "MaterialsNUM_4", out  MaterialsNUM_4 );
			data.GetFieldByName ( "NeedSilver", out  NeedSilver );
			data.GetFieldByName ( "OriginalTime", out  OriginalTime );
			data.GetFieldByName ( "MaterialsNUM_1", out  MaterialsNUM_1 );
			data.GetFieldByName ( "EquipTypeName", out  EquipTypeName );
			data.GetFieldByName ( "EquipName", out  EquipName );
			data.GetFieldByName ( "Quality", out  Quality );
		}
	}

    /// <summary>
    /// Returns the cell cast to int, or 0 when ExlDataMgr.Equipment has no row with this id.
    /// </summary>
    public static int GetEquipType(int equipId)
    {
        ExlRow row = ExlDataMgr.Equipment.GetRowById(equipId);
        if (row != null)
        {
            return (int)row.GetRowField(EquipType);
        }
        return 0;
    }
    /// <summary>
    /// An unknown id yields the string "null" rather than a null reference.
    /// </summary>
    public static string GetEquipName(int equipId)
    {
        ExlRow row = ExlDataMgr.Equipment.GetRowById(equipId);
        if (row != null)
        {
            return row.GetRowField(EquipName).ToString();
        }
        return "null";
    }

}
