/// <summary>
/// Resolves the ID, Title, Context, Res, ButtonName and JumpPrefab column handles of the PowerUp
/// table once, in its static constructor; if the table is null, all six stay 0.
/// </summary>
public class ExlField_PowerUp
{
	public static readonly int ID;
	public static readonly int Title;
	public static readonly int Context;
	public static readonly int Res;
	public static readonly int ButtonName;
	public static readonly int JumpPrefab;
	
	static ExlField_PowerUp()
	{
		ExlData _data = ExlDataMgr.PowerUp;
		
		if (_data != null)
		{
			_data.GetFieldByName("ID", out ExlField_PowerUp.ID);
			_data.GetFieldByName("Title", out ExlField_PowerUp.Title);
			_data.GetFieldByName("Context", out ExlField_PowerUp.Context);
			_data.GetFieldByName("Res", out ExlField_PowerUp.Res);
			_data.GetFieldByName("ButtonName", out ExlField_PowerUp.ButtonName);
			_data.GetFieldByName("JumpPrefab", out ExlField_PowerUp.JumpPrefab);
		}
	}
}
