/// <summary>
/// Resolves the farm upgrade table's column indexes by name, then reads the hourly income of a row
/// by id, giving 0 when no such row exists.
/// </summary>
public class ExlField_FarmUP
{
	public static readonly int ID;
	public static readonly int HourlyIncome;
	public static readonly int HourlyIncomeText;
	public static readonly int FoodCapacity;
	public static readonly int Extra;
	static ExlField_FarmUP()
	{
		ExlData data = ExlDataMgr.FarmUP;
		if (data != null)
		{
			data.GetFieldByName ( "ID", out  ID );
			data.GetFieldByName ( "HourlyIncome", out  HourlyIncome );
			data.GetFieldByName ( "HourlyIncomeText", out  HourlyIncomeText );
			// The table column is named "Capacity", but its index is stored in FoodCapacity.
			data.GetFieldByName ( "Capacity", out  FoodCapacity );
			data.GetFieldByName ( "Extra", out  Extra );
		}
	}

    public static int GetFoodHourlyIncome(int id)
    {
        ExlRow row = ExlDataMgr.FarmUP.GetRowById(id);
        if (row != null)
        {
            return (int)row.GetRowField(HourlyIncome);
        }
        return 0;
    }
}
