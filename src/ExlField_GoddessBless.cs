using UnityEngine;

/// <summary>
/// Column indexes for the goddess blessing table.
/// </summary>
public class ExlField_GoddessBless : MonoBehaviour
{
	public static readonly	int		ID;
	public static readonly  int 	Ifchest;
	public static readonly  int 	ItemID;
    public static readonly  int 	GodnessNum;
    public static readonly  int 	IfUseParameter;
	public static readonly  int 	Weight;

	static ExlField_GoddessBless()
	{
		ExlData data = ExlDataMgr.GolddessBless;
		if (data != null)
		{
			data.GetFieldByName ( "ID", out  ID );
			data.GetFieldByName ( "Ifchest", out  Ifchest );
			data.GetFieldByName ( "ItemID", out  ItemID );
			data.GetFieldByName ( "GodnessNum", out  GodnessNum );
			data.GetFieldByName ( "IfUseParameter", out  IfUseParameter );
			data.GetFieldByName ( "Weight", out  Weight );
		}
	}

    /// <summary>
    /// Row lookup uses the goddess blessing table with this table's column index, so the value is read
    /// from the blessing column at that position.
    /// </summary>
    public static int GetGodnessNum(int Id)
    {
        ExlRow row = ExlDataMgr.GolddessBless.GetRowById(Id);
        if (row != null)
        {
            return (int)row.GetRowField(GodnessNum);
        }
        return 0;
    }

	public static int GetUseParameter(int Id)
	{
		ExlRow row = ExlDataMgr.GolddessBless.GetRowById(Id);
		if (row != null)
		{
			return (int)row.GetRowField(IfUseParameter);
		}
		return 0;
	}

	/// <summary>
	/// Reads Ifchest the same way, from a goddess blessing row; returns 0 when no row is found.
	/// </summary>
	public static int GetChest(int Id)
	{
		ExlRow row = ExlDataMgr.GolddessBless.GetRowById(Id);
		if (row != null)
		{
			return (int)row.GetRowField(Ifchest);
		}
		return 0;
	}
}
