/// <summary>
/// Resolves the GroupID and SlotsNum column indexes of the SlotsCount table once; both stay 0 if
/// the table is null.
/// </summary>
public class ExlField_SlotsCount
{
	public static readonly int GroupID;
	public static readonly int SlotsNum;

	static ExlField_SlotsCount()
	{
        ExlData exlTable = ExlDataMgr.SlotsCount;
		if (exlTable != null) {
			exlTable.GetFieldByName ("GroupID", out GroupID);
			exlTable.GetFieldByName ("SlotsNum", out SlotsNum);
		}
	}
}
