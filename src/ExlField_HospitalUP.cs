/*
 * Resolves the column handles of the HospitalUP table once, in the static constructor that runs on
 * first use of the class. It exposes them as read-only ints for callers to pass to GetRowField on
 * rows they fetch from ExlDataMgr.HospitalUP themselves. No lookup method is offered here.
 */
using UnityEngine;

public class ExlField_HospitalUP {    
	public static readonly int ID;
	public static readonly int NeedBuilding_1;
	public static readonly int NeedBuilding_1_1v;
	public static readonly int NeedBuilding_2;
	public static readonly int NeedBuilding_2_1v;
	public static readonly int NeedStone;
	public static readonly int NeedWood;
	public static readonly int NeedOre;
	public static readonly int NeedFood;
	public static readonly int HeroXp;
	public static readonly int Power;
	public static readonly int OriginalTime;
	public static readonly int Res;
	public static readonly int HospitalCapacity;
	public static readonly int HospitalCapacityText;
	public static readonly int Extra;
	public ExlField_HospitalUP () {}
	
	/// <summary>
	/// Each string must match a column name in the table exactly, including the _1v spelling of the
	/// level columns. A null table leaves every handle at 0 permanently.
	/// </summary>
	static ExlField_HospitalUP () {
		ExlData data = ExlDataMgr.HospitalUP;
		if (data != null) {
			data.GetFieldByName ("ID", out ID);
			data.GetFieldByName ("NeedBuilding_1", out NeedBuilding_1);
			data.GetFieldByName ("NeedBuilding_1_1v", out NeedBuilding_1_1v);
			data.GetFieldByName ("NeedBuilding_2", out NeedBuilding_2);
			data.GetFieldByName ("NeedBuilding_2_1v", out NeedBuilding_2_1v);
			data.GetFieldByName ("NeedStone", out NeedStone);
			data.GetFieldByName ("NeedWood", out NeedWood);
			data.GetFieldByName ("NeedOre", out NeedOre);
			data.GetFieldByName ("NeedFood", out NeedFood);
			data.GetFieldByName ("HeroXp", out HeroXp);
			data.GetFieldByName ("Power", out Power);
			data.GetFieldByName ("OriginalTime", out OriginalTime);
			data.GetFieldByName ("Res", out Res);
			data.GetFieldByName ("HospitalCapacity", out HospitalCapacity);
			data.GetFieldByName ("HospitalCapacityText", out HospitalCapacityText);
			data.GetFieldByName ("Extra", out Extra);
		}
	}
}
