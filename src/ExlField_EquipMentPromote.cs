/*
 * Resolves the equipment-promotion table's column indexes by name into static fields and reads
 * rows of ExlDataMgr.EquipmentPromote through them. Each row holds the equipment it applies to,
 * the quality it needs and the quality it promotes to. It also holds four material id/amount
 * pairs, a silver cost and a time. The static constructor runs once, on first use of any member,
 * so the table must be loaded before then; if it is null, the indexes stay 0 for good.
 */
using UnityEngine;

public class ExlField_EquipMentPromote : MonoBehaviour
{
	public static readonly	int		ID;
	public static readonly  int 	EquipID;
	public static readonly  int 	NeedQuality;
	public static readonly  int 	EquipType;
	public static readonly  int 	EquipTypeName;
	public static readonly  int 	EquipName;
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
	public static readonly  int 	PromoteQuality;

	static ExlField_EquipMentPromote()
	{
		ExlData data = ExlDataMgr.EquipmentPromote;
		if (data != null)
		{
			data.GetFieldByName ( "ID", out  ID );
			data.GetFieldByName ( "EquipID", out  EquipID );
			data.GetFieldByName ( "NeedQuality", out  NeedQuality );
			data.GetFieldByName ( "EquipType", out  EquipType );
			data.GetFieldByName ( "EquipTypeName", out  EquipTypeName );
			data.GetFieldByName ( "EquipName", out  EquipName );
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
			data.GetFieldByName ( "PromoteQuality", out  PromoteQuality );
		}
	}

    /// <summary>
    /// The parameter goes to GetRowById of the promotion table as that table's row id; a missing
    /// row gives 0.
    /// </summary>
    public static int GetEquipType(int equipId)
    {
        ExlRow row = ExlDataMgr.EquipmentPromote.GetRowById(equipId);
        if (row != null)
        {
            return (int)row.GetRowField(EquipType);
        }
        return 0;
    }
    /// <summary>
    /// A missing row gives the literal string "null", the same sentinel the other lookup classes
    /// return.
    /// </summary>
    public static string GetEquipName(int equipId)
    {
        ExlRow row = ExlDataMgr.EquipmentPromote.GetRowById(equipId);
        if (row != null)
        {
            return row.GetRowField(EquipName).ToString();
        }
        return "null";
    }
}
