/*
 * Resolves the factory upgrade table's column indexes by name and uses them to find a capacity
 * amount for a row. Each row has three boost slots, Boosts_n with its amount Num_n, plus
 * unlocked-skill and info columns. GetAllNumber fetches a row by position and returns the amount
 * of the first slot whose boost type is EnumRewardsType.FactoryMax.
 */
using UnityEngine;

public class ExlField_FactoryUP : MonoBehaviour
{
	public static readonly	int		ID;
	public static readonly  int 	BuildingID;
	public static readonly  int 	Level;
	public static readonly  int 	Power;
	public static readonly  int 	OriginalTime;
	public static readonly  int 	Boosts_1;
	public static readonly  int 	Num_1;
	public static readonly  int 	Boosts_2;
	public static readonly  int 	Num_2;
	public static readonly  int 	Boosts_3;
	public static readonly  int 	Num_3;
	public static readonly  int 	UnlockSkill_1;
	public static readonly  int 	UnlockSkill_2;
	public static readonly  int 	UnlockSkill_3;
	public static readonly  int 	Info_1;
	public static readonly  int 	Info_2;
	public static readonly  int 	Info_3;

	static ExlField_FactoryUP()
	{
		ExlData data = ExlDataMgr.FactoryUP;
		if (data != null)
		{
			data.GetFieldByName ( "ID", out  ID );
			data.GetFieldByName ( "BuildingID", out  BuildingID );
			data.GetFieldByName ( "Level", out  Level );
			data.GetFieldByName ( "Power", out  Power );
			data.GetFieldByName ( "OriginalTime", out  OriginalTime );
			data.GetFieldByName ( "Boosts_1", out  Boosts_1 );
			data.GetFieldByName ( "Num_1", out  Num_1 );
			data.GetFieldByName ( "Boosts_2", out  Boosts_2 );
			data.GetFieldByName ( "Num_2", out  Num_2 );
			data.GetFieldByName ( "Boosts_3", out  Boosts_3 );
			data.GetFieldByName ( "Num_3", out  Num_3 );
			data.GetFieldByName ( "UnlockSkill_1", out  UnlockSkill_1 );
			data.GetFieldByName ( "UnlockSkill_2", out  UnlockSkill_2 );
			data.GetFieldByName ( "UnlockSkill_3", out  UnlockSkill_3 );
			data.GetFieldByName ( "Info_1", out  Info_1 );
			data.GetFieldByName ( "Info_2", out  Info_2 );
			data.GetFieldByName ( "Info_3", out  Info_3 );
		}
	}

    /// <summary>
    /// Slots are checked in order 1, 2, 3, and the first match wins. For a row with Boosts_1 of
    /// another type, Boosts_2 equal to FactoryMax and Num_2 of 20, the result is 20 and slot 3 is
    /// never read.
    /// </summary>
    public static int GetAllNumber(int docklevel)
    {
        int allnumber = 0;
        // The row is taken by its position through GetRowByIndex, not by its ID column, so the
        // argument has to line up with the table's row order.
        ExlRow line = ExlDataMgr.FactoryUP.GetRowByIndex(docklevel);
        if (line != null)
        {
            // Column indexes come from the factory upgrade table and are applied to a factory row.
            if ((int)line.GetRowField(ExlField_FactoryUP.Boosts_1) == (int)EnumRewardsType.FactoryMax)
            {
                return (int)line.GetRowField(ExlField_FactoryUP.Num_1);
            }
            if ((int)line.GetRowField(ExlField_FactoryUP.Boosts_2) == (int)EnumRewardsType.FactoryMax)
            {
                return (int)line.GetRowField(ExlField_FactoryUP.Num_2);
            }
            if ((int)line.GetRowField(ExlField_FactoryUP.Boosts_3) == (int)EnumRewardsType.FactoryMax)
            {
                return (int)line.GetRowField(ExlField_FactoryUP.Num_3);
            }
        }
        // Reached when the row is missing or no slot holds FactoryMax, giving 0.
        return allnumber;
    }
}
