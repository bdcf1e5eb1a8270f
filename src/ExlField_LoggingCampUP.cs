/*
 * Resolves the LoggingCampUP table's handles and reads the hourly income of a row by id.
 */
using UnityEngine;

public class ExlField_LoggingCampUP {    
	public static readonly int ID;
	public static readonly int HourlyIncome;
	public static readonly int WoodCapacity;
	public ExlField_LoggingCampUP () {}
	
	static ExlField_LoggingCampUP () {
		ExlData data = ExlDataMgr.LoggingCampUP;
		if (data != null) {
			data.GetFieldByName ("ID", out ID);
			data.GetFieldByName ("HourlyIncome", out HourlyIncome);
			// WoodCapacity is bound to the column named Capacity.
			data.GetFieldByName ("Capacity", out WoodCapacity);
		}
	}
	
	/// <summary>
	/// An unknown id returns 0.
	/// </summary>
	public static int GetWoodHourlyIncome(int id)
	{
		ExlRow row = ExlDataMgr.LoggingCampUP.GetRowById(id);
		if (row != null) {
			return (int)row.GetRowField (HourlyIncome);
		}
		return 0;
	}
}
