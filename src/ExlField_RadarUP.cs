/// <summary>
/// Resolves the Level, Info_1 and Info_2 column handles of the RadarUP table once, in its static
/// constructor.
/// </summary>
public class ExlField_RadarUP
{
	public static readonly int Level;
	public static readonly int Info_1;
	public static readonly int Info_2;
	
	static ExlField_RadarUP()
	{
		ExlData _data = ExlDataMgr.RadarUP;
		
		_data.GetFieldByName("Level", out ExlField_RadarUP.Level);
		_data.GetFieldByName("Info_1", out ExlField_RadarUP.Info_1);
		_data.GetFieldByName("Info_2", out ExlField_RadarUP.Info_2);
	}
}
