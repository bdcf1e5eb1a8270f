/*
 * A MonoBehaviour whose members are all static: it resolves the Gem table's column indices once
 * and offers lookups by row id. The five boost id/amount columns are resolved twice, as numbered
 * fields and as two parallel five-slot arrays. The lookups return the Describe cell as an int, and
 * the Name, Res and RGB cells as raw text, with fixed fallbacks when no row matches.
 */
using UnityEngine;

public class ExlField_EquipGem : MonoBehaviour
{
    public static readonly int ID;
    public static readonly int GemID;
    public static readonly int GemLv;
    public static readonly int Name;
    public static readonly int Describe;
    public static readonly int BoostsID_1;
    public static readonly int BoostsNUM_1;
    public static readonly int BoostsID_2;
    public static readonly int BoostsNUM_2;
    public static readonly int BoostsID_3;
    public static readonly int BoostsNUM_3;
    public static readonly int BoostsID_4;
    public static readonly int BoostsNUM_4;
    public static readonly int BoostsID_5;
    public static readonly int BoostsNUM_5;
    public static readonly int RGB;
    public static readonly int Res;
    public static readonly int RemoveItem;
    /// <summary>
    /// Num has to precede the arrays, since static initializers run in declaration order and the
    /// arrays are sized from it.
    /// </summary>
    public static readonly int Num =5;
    public static readonly int[] BoostsID= new int[Num];
    public static readonly int[] BoostsNUM= new int[Num];

    static ExlField_EquipGem()
	{
		ExlData _data = ExlDataMgr.Gem;
		
		 if(_data != null)
		 {
			_data.GetFieldByName("ID" , out ID);
			_data.GetFieldByName("GemID" , out GemID);
			_data.GetFieldByName("GemLv" , out GemLv);
			_data.GetFieldByName("Name" , out Name);
			_data.GetFieldByName("Describe" , out Describe);

			_data.GetFieldByName("BoostsID_1" , out BoostsID_1);
			_data.GetFieldByName("BoostsNUM_1" , out BoostsNUM_1);
			_data.GetFieldByName("BoostsID_2" , out BoostsID_2);
			_data.GetFieldByName("BoostsNUM_2" , out BoostsNUM_2);
			_data.GetFieldByName("BoostsID_3" , out BoostsID_3);
			_data.GetFieldByName("BoostsNUM_3" , out BoostsNUM_3);
			_data.GetFieldByName("BoostsID_4" , out BoostsID_4);
			_data.GetFieldByName("BoostsNUM_4" , out BoostsNUM_4);
			_data.GetFieldByName("BoostsID_5" , out BoostsID_5);
			_data.GetFieldByName("BoostsNUM_5" , out BoostsNUM_5);
			_data.GetFieldByName("RGB" , out RGB);
			_data.GetFieldByName("Res" , out Res);
			_data.GetFieldByName("RemoveItem" , out RemoveItem);
			// Slot i looks up the column suffixed i+1, so BoostsID[0] reads BoostsID_1 and
			// BoostsNUM[4] reads BoostsNUM_5, the same columns as the numbered fields above.
			for(int i = 0; i < Num; i++)
			{
			_data.GetFieldByName(string.Format("BoostsID_{0}",i+1) , out BoostsID[i]);
			_data.GetFieldByName(string.Format("BoostsNUM_{0}",i+1) , out BoostsNUM[i]);
			}
		 }
	}
	
	public static int GetEquipType(int equipId)
    {
        ExlRow tempRow = ExlDataMgr.Gem.GetRowById(equipId);
        if (tempRow != null)
        {
            // The Describe cell is unboxed straight to int, so it must hold a boxed int; a missing
            // row gives 0.
            return (int)tempRow.GetRowField(Describe);
        }
        return 0;
    }

    public static string GetEquipName(int equipId)
    {
        ExlRow tempRow = ExlDataMgr.Gem.GetRowById(equipId);
        if (tempRow != null)
        {
            // Name is returned raw, without GetTranslation. A missing row yields the text "null".
            return tempRow.GetRowField(Name).ToString();
        }
        return "null";
    }

    public static string GetRes(int equipId)
	{
		ExlRow tempRow = ExlDataMgr.Gem.GetRowById(equipId);
        if (tempRow != null)
        {
            // The cell's text is returned as stored, with the text "null" when the id has no row.
            return tempRow.GetRowField(Res).ToString();
        }
        return "null";
	}
	
	public static string GetRGB(int equipId)
	{
		ExlRow tempRow = ExlDataMgr.Gem.GetRowById(equipId);
        if (tempRow != null)
        {
            // Returns the RGB cell's string form unparsed; callers get the text "null" for an
            // unknown id.
            return tempRow.GetRowField(RGB).ToString();
        }
        return "null";
	}
}
