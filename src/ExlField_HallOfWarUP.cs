/*
 * Maps the column names of the ExlDataMgr.HallofWarUP table to the int handles that
 * ExlRow.GetRowField takes, and offers two lookups that read one column from the row with a given
 * id. The static constructor fills the static fields once, the first time the class is touched.
 * Each getter then passes a row id to GetRowById and a stored handle to GetRowField. The handles
 * are shared, read-only state, so every caller reads the same column positions.
 */
using UnityEngine;

public class ExlField_HallOfWarUP {    
	public static readonly int ID;
	public static readonly int NeedBuilding_1;
	public static readonly int NeedBuilding_1_lv;
	public static readonly int NeedBuilding_2;
	public static readonly int NeedBuilding_2_lv;
	public static readonly int NeedStone;
	public static readonly int NeedWood;
	public static readonly int NeedOre;
	public static readonly int NeedFood;
	public static readonly int HeroXp;
	public static readonly int Power;
	public static readonly int OriginalTime;
	public static readonly int Res;
	public static readonly int BookOfWarNum;
	public static readonly int RallyCapacity;
	public static readonly int RallyCapacityText;
	public static readonly int Extra;
	public static readonly int NeedItemID_1;
	public static readonly int NeedItemNum_1;
	public static readonly int NeedItemID_2;
	public static readonly int NeedItemNum_2;
	public static readonly int NeedItemID_3;
	public static readonly int NeedItemNum_3;
	public ExlField_HallOfWarUP () {}
	
	/// <summary>
	/// Runs once, on first use of the class. If the table is still null at that moment, every
	/// handle keeps its default of 0 for the rest of the run, because a static constructor is not
	/// run again.
	/// </summary>
	static ExlField_HallOfWarUP () {
		ExlData data = ExlDataMgr.HallofWarUP;
		if (data != null) {
			data.GetFieldByName ("ID", out ID);
			data.GetFieldByName ("NeedBuilding_1", out NeedBuilding_1);
			data.GetFieldByName ("NeedBuilding_1_lv", out NeedBuilding_1_lv);
			data.GetFieldByName ("NeedBuilding_2", out NeedBuilding_2);
			data.GetFieldByName ("NeedBuilding_2_lv", out NeedBuilding_2_lv);
			data.GetFieldByName ("NeedStone", out NeedStone);
			data.GetFieldByName ("NeedWood", out NeedWood);
			data.GetFieldByName ("NeedOre", out NeedOre);
			data.GetFieldByName ("NeedFood", out NeedFood);
			data.GetFieldByName ("HeroXp", out HeroXp);
			data.GetFieldByName ("Power", out Power);
			data.GetFieldByName ("OriginalTime", out OriginalTime);
			data.GetFieldByName ("Res", out Res);
			data.GetFieldByName ("BookOfWarNum", out BookOfWarNum);
			data.GetFieldByName ("RallyCapacity", out RallyCapacity);
			data.GetFieldByName ("RallyCapacityText", out RallyCapacityText);
			data.GetFieldByName ("Extra", out Extra);
			data.GetFieldByName ("NeedItemID_1", out NeedItemID_1);
			data.GetFieldByName ("NeedItemNum_1", out NeedItemNum_1);
			data.GetFieldByName ("NeedItemID_2", out NeedItemID_2);
			data.GetFieldByName ("NeedItemNum_2", out NeedItemNum_2);
			data.GetFieldByName ("NeedItemID_3", out NeedItemID_3);
			data.GetFieldByName ("NeedItemNum_3", out NeedItemNum_3);
		}
	}
	
	/// <summary>
	/// Reads the Res column of row Id as text. An unknown id yields the string "0", not null or an
	/// empty string.
	/// </summary>
	public static string GetRes (int Id) {
		ExlRow row = ExlDataMgr.HallofWarUP.GetRowById(Id);
		if (row != null) {
			return row.GetRowField(Res).ToString();
		}
		return "0";
	}
	
	/// <summary>
	/// Reads the RallyCapacity column of row Id, cast to int; an unknown id yields 0.
	/// </summary>
	public static int GetRallyCapacity (int Id) {
		ExlRow row = ExlDataMgr.HallofWarUP.GetRowById(Id);
		if (row != null) {
			return (int)row.GetRowField (RallyCapacity);
		}
		return 0;
	}
}
