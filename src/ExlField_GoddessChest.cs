/*
 * Resolves the goddess chest table's column indexes by name into static fields, once, on first use
 * of the type; if ExlDataMgr.GoddessChest is null, they all stay 0. Each row carries a Type plus
 * three reward slots. Each slot is an item id, an amount and a probability column sharing the same
 * suffix. GetWishingType fetches a row by id and reads its Type cell through these indexes.
 */
using UnityEngine;

public class ExlField_GoddessChest : MonoBehaviour
{
	public static readonly	int		ID;
	public static readonly  int 	Type;
	public static readonly  int 	ItemID_1;
	public static readonly  int 	ItemNum_1;
	public static readonly  int 	Probability_1;
	public static readonly  int 	ItemID_2;
	public static readonly  int 	ItemNum_2;
	public static readonly  int 	Probability_2;
	public static readonly  int 	ItemID_3;
	public static readonly  int 	ItemNum_3;
	public static readonly  int 	Probability_3;

	static ExlField_GoddessChest()
	{
		ExlData data = ExlDataMgr.GoddessChest;
		if (data != null)
		{
			data.GetFieldByName ( "ID", out  ID );
			data.GetFieldByName ( "Type", out  Type );
			// Slot n is ItemID_n, ItemNum_n and Probability_n; this block resolves slot 1.
			data.GetFieldByName ( "ItemID_1", out  ItemID_1 );
			data.GetFieldByName ( "ItemNum_1", out  ItemNum_1 );
			data.GetFieldByName ( "Probability_1", out  Probability_1 );
			data.GetFieldByName ( "ItemID_2", out  ItemID_2 );
			data.GetFieldByName ( "ItemNum_2", out  ItemNum_2 );
			data.GetFieldByName ( "Probability_2", out  Probability_2 );
			data.GetFieldByName ( "ItemID_3", out  ItemID_3 );
			data.GetFieldByName ( "ItemNum_3", out  ItemNum_3 );
			data.GetFieldByName ( "Probability_3", out  Probability_3 );
		}
	}

    /// <summary>
    /// Reads the Type index from a goddess chest row; an unknown id gives
    /// 0.
    /// </summary>
    public static int GetWishingType(int Id)
    {
        ExlRow row = ExlDataMgr.GoddessChest.GetRowById(Id);
        if (row != null)
        {
            return (int)row.GetRowField(Type);
        }
        return 0;
    }
}
