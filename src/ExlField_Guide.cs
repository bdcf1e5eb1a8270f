/// <summary>
/// Resolves the guide table's trigger and condition column indexes by name and reads one setting
/// from a fixed guide row.
/// </summary>
public class ExlField_Guide
{
	public static readonly int	ID;
	public static readonly int	TouchType;
	public static readonly int	TouchParam_1;
	public static readonly int	TouchParam_2;
	public static readonly int	TouchCondition;
	public static readonly int	TouchConditionParam_1;
	public static readonly int	TouchConditionParam_2;
	public static readonly int	EnterCity;

	static ExlField_Guide()
	{
		ExlData data = ExlDataMgr.Guide;
		if (data != null)
		{
			data.GetFieldByName ( "ID", out  ID );
			data.GetFieldByName ( "TouchType", out  TouchType );
			data.GetFieldByName ( "TouchParam_1", out  TouchParam_1 );
			data.GetFieldByName ( "TouchParam_2", out  TouchParam_2 );
			data.GetFieldByName ( "TouchCondition", out  TouchCondition );
			data.GetFieldByName ( "TouchConditionParam_1", out  TouchConditionParam_1 );
			data.GetFieldByName ( "TouchConditionParam_2", out  TouchConditionParam_2 );
			data.GetFieldByName ( "EnterCity", out  EnterCity );
		}
	}
    /// <summary>
    /// Fetches the row with id 33 and parses its TouchParam_1 cell through its text form, so any
    /// stored type works as long as the text is an integer. A missing row gives 0, while
    /// non-integer text makes int.Parse throw.
    /// </summary>
    public static int GetWoundNum()
    {
        ExlRow line = ExlDataMgr.Guide.GetRowById(33); //伤兵引导
        if (line != null)
        {
            return int.Parse(line.GetRowField(TouchParam_1).ToString());
        }
        return 0;
    }
}
