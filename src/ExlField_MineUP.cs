/*
 * Resolves the mine upgrade table's column indices and reads the hourly ore income for a row ID,
 * returning 0 when the row is missing.
 */
#region Using Libraries


#endregion

public class ExlField_MineUP
{
    public static readonly int ID;
    public static readonly int HourlyIncome;
    public static readonly int OreCapacity;
    public static readonly int Extra;

    static ExlField_MineUP()
    {
        ExlData d = ExlDataMgr.MineUP;
        if (d != null)
        {
            d.GetFieldByName("ID", out ID);
            d.GetFieldByName("HourlyIncome", out HourlyIncome);
            // The table column is named "Capacity"; its index is stored in the field OreCapacity.
            d.GetFieldByName("Capacity", out OreCapacity);
            d.GetFieldByName("Extra", out Extra);
        }
    }

    public static int GetOreHourlyIncome(int id)
    {
        ExlRow r = ExlDataMgr.MineUP.GetRowById(id);
        if (r != null)
        {
            return (int)r.GetRowField(HourlyIncome);
        }
        return 0;
    }
}
