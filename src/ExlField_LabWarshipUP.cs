/*
 * Resolves the column handles of the LabWarshipUP table once, on first use of the class, for
 * callers that read rows of ExlDataMgr.LabWarshipUP through GetRowField. No lookup method is
 * offered here.
 */
using UnityEngine;

public class ExlField_LabWarshipUP {    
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
	public static readonly int ResearchSpeed;
	public static readonly int ResearchSpeedText;
	public ExlField_LabWarshipUP () {}
	
	/// <summary>
	/// The strings must match column names exactly, including the _1v suffix. A null table leaves
	/// all fourteen handles at 0 permanently.
	/// </summary>
	static ExlField_LabWarshipUP () {
		ExlData data = ExlDataMgr.LabWarshipUP;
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
			data.GetFieldByName ("ResearchSpeed", out ResearchSpeed);
			data.GetFieldByName ("ResearchSpeedText", out ResearchSpeedText);
		}
	}
}
