/*
 * Resolves WishingChest column positions, covering a type and three item slots each with an id, a
 * count and a probability, and reads a row's type by id.
 */
using System;
using UnityEngine;


/// <summary>
/// The class derives from MonoBehaviour, yet all its members are static and are reached without any
/// component instance.
/// </summary>
public class ExlField_WishingChest : MonoBehaviour {
    public static readonly int ID;
    public static readonly int Type;
    /// <summary>
    /// Slot columns follow the pattern ItemID_n, ItemNum_n, Probability_n for n from 1 to 3, and
    /// each slot's three positions belong together.
    /// </summary>
    public static readonly int ItemID_1;
    public static readonly int ItemNum_1;
    public static readonly int Probability_1;
    public static readonly int ItemID_2;
    public static readonly int ItemNum_2;
    public static readonly int Probability_2;
    public static readonly int ItemID_3;
    public static readonly int ItemNum_3;
    public static readonly int Probability_3;

    static ExlField_WishingChest() 
    {
        ExlData tabel = ExlDataMgr.WishingChest;
        if (tabel != null) {
            tabel.GetFieldByName("ID",out ID);
            tabel.GetFieldByName("Type",out Type);
            tabel.GetFieldByName("ItemID_1", out ItemID_1);
            tabel.GetFieldByName("ItemNum_1",out ItemNum_1);
            tabel.GetFieldByName("Probability_1",out Probability_1);
            tabel.GetFieldByName("ItemID_2",out ItemID_2);
            tabel.GetFieldByName("ItemNum_2",out ItemNum_2);
            tabel.GetFieldByName("Probability_2",out Probability_2);
            tabel.GetFieldByName("ItemID_3",out ItemID_3);
            tabel.GetFieldByName("ItemNum_3", out ItemNum_3);
            tabel.GetFieldByName("Probability_3", out Probability_3);
        }
    }

    /// <summary>
    /// Reads the row from ExlDataMgr.WishingChest using the Type column position. Returns 0 when no
    /// row matches.
    /// </summary>
    public static int GetWishingType(int Id){
        ExlRow row = ExlDataMgr.WishingChest.GetRowById(Id);
        if (row != null){
            return (int)row.GetRowField(Type);
        }
        return 0;
    }


}
