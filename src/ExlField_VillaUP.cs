/// <summary>
/// Resolves VillaUP column positions when the class is first used and reads a row's hourly income
/// by id; if the table is not loaded, every position stays 0.
/// </summary>
public class ExlField_VillaUP {
    public static readonly int ID;
    public static readonly int TrainCapacity;
    public static readonly int TrainCapacityText;
    public static readonly int HourlyIncome;
    public static readonly int SilverCapacity;
    public static readonly int Extra;

    static ExlField_VillaUP() 
    {
        ExlData tabel = ExlDataMgr.VillaUP;
        if (tabel != null) {
            tabel.GetFieldByName("ID",out ID); 
            tabel.GetFieldByName("TrainCapacity",out TrainCapacity);
            tabel.GetFieldByName("TrainCapacityText",out TrainCapacityText);
            tabel.GetFieldByName("HourlyIncome", out HourlyIncome);
            // The SilverCapacity position comes from the column named Capacity, not
            // SilverCapacity.
            tabel.GetFieldByName("Capacity", out SilverCapacity);
            tabel.GetFieldByName("Extra",out Extra); 
        }
    }
    public static int GetSilverHourlyIncome(int id)
    {
        ExlRow row = ExlDataMgr.VillaUP.GetRowById(id);
        if (row != null)
            return (int)row.GetRowField(HourlyIncome);

        // An id with no row yields 0 income instead of an error.
        return 0;
    }
}
