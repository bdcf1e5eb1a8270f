/// <summary>
/// Resolves the QuarryUP column handles once and offers a lookup of the HourlyIncome value for a
/// row id.
/// </summary>
public class ExlField_QuarryUP
{
	public static readonly int ID;
	public static readonly int HourlyIncome;
	public static readonly int StoneCapacity;
	public static readonly int Extra;
	
	static ExlField_QuarryUP()
	{
		ExlData _data = ExlDataMgr.QuarryUP;
		
		if (_data != null)
		{
			_data.GetFieldByName("ID", out ExlField_QuarryUP.ID);
			_data.GetFieldByName("HourlyIncome", out ExlField_QuarryUP.HourlyIncome);
			// The StoneCapacity field is filled from the column named Capacity, so a header rename
			// must change this string, not the field.
			_data.GetFieldByName("Capacity", out ExlField_QuarryUP.StoneCapacity);
			_data.GetFieldByName("Extra", out ExlField_QuarryUP.Extra);
		}
	}

	/// <summary>
	/// Returns the HourlyIncome cell cast to int, or 0 when no row has this id; a stored 0 looks
	/// the same.
	/// </summary>
	public static int GetStoneHourlyIncome(int id)
	{
		var row = ExlDataMgr.QuarryUP.GetRowById(id);
		if (row != null)
			return (int)row.GetRowField(ExlField_QuarryUP.HourlyIncome);
		else
		{
			return 0;
		}
	}
}
