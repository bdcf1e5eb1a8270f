/*
 * Resolves the material table's column indexes once, by column name, into static fields. It also
 * offers lookups that fetch a row by id and read one of those columns. The static constructor runs
 * once, the first time any static member is touched, so ExlDataMgr.Material must be loaded by
 * then; otherwise the lookup block is skipped and every index stays 0 for the rest of the run.
 * Each getter reads through these shared indexes.
 */
using UnityEngine;

public class ExlField_EquipMaterial : MonoBehaviour
{
	public static readonly	int		ID;
	public static readonly  int 	MaterialID;
	public static readonly  int 	MaterialLevel;
	public static readonly  int 	Name;
	public static readonly  int 	Describe;
	public static readonly  int 	Res;
    /// <summary>
    /// Columns come in pairs, GetItem_n beside DecomposeGet_n, numbered 1 to 5.
    /// </summary>
    public static readonly  int     GetItem_1;
    public static readonly  int     DecomposeGet_1;
    public static readonly  int     GetItem_2;
    public static readonly  int     DecomposeGet_2;
    public static readonly  int     GetItem_3;
    public static readonly  int     DecomposeGet_3;
    public static readonly  int     GetItem_4;
    public static readonly  int     DecomposeGet_4;
    public static readonly  int     GetItem_5;
    public static readonly  int     DecomposeGet_5;

	static ExlField_EquipMaterial()
	{
		ExlData data = ExlDataMgr.Material;
		if (data != null)
		{
			// Lookups go by column name, so their order here need not follow the table's column
			// order; Res being resolved last changes nothing.
			data.GetFieldByName ( "ID", out  ID );
			data.GetFieldByName ( "MaterialID", out  MaterialID );
			data.GetFieldByName ( "MaterialLevel", out  MaterialLevel );
			data.GetFieldByName ( "Name", out  Name );
			data.GetFieldByName ( "Describe", out  Describe );
            data.GetFieldByName("GetItem_1", out GetItem_1);
            data.GetFieldByName("DecomposeGet_1", out DecomposeGet_1);
            data.GetFieldByName("GetItem_2", out GetItem_2);
            data.GetFieldByName("DecomposeGet_2", out DecomposeGet_2);
            data.GetFieldByName("GetItem_3", out GetItem_3);
            data.GetFieldByName("DecomposeGet_3", out DecomposeGet_3);
            data.GetFieldByName("GetItem_4", out GetItem_4);
            data.GetFieldByName("DecomposeGet_4", out DecomposeGet_4);
            data.GetFieldByName("GetItem_5", out GetItem_5);
            data.GetFieldByName("DecomposeGet_5", out DecomposeGet_5);
            data.GetFieldByName ( "Res", out  Res );
		}
	}

    /// <summary>
    /// Reads the Describe column of the material row and casts it to int; an unknown id gives 0.
    /// </summary>
    public static int GetEquipType(int equipId)
    {
        ExlRow row = ExlDataMgr.Material.GetRowById(equipId);
        if (row != null)
        {
            return (int)row.GetRowField(Describe);
        }
        return 0;
    }
    public static string GetEquipName(int equipId)
    {
        ExlRow row = ExlDataMgr.Material.GetRowById(equipId);
        if (row != null)
        {
            return row.GetRowField(Name).ToString();
        }
        // An unknown id yields the literal text "null", not a null reference, so callers have to
        // test for that string.
        return "null";
    }
    public static string GetRes(int equipId)
    {
        ExlRow row = ExlDataMgr.Material.GetRowById(equipId);
        if (row != null)
        {
            return row.GetRowField(Res).ToString();
        }
        return "null";
    }
}
