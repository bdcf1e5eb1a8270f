/// <summary>
/// Resolves the ID, Function, ResStateType, Level, Depth and SoundRes column handles of the table
/// in ExlDataMgr.ResourcesData once, in the static constructor. If that table is null, all six stay
/// 0.
/// </summary>
public class ExlField_Resources
{
	public static readonly int ID;
	public static readonly int Function;
	public static readonly int ResStateType;
	public static readonly int Level;
	public static readonly int Depth;
	public static readonly int SoundRes;
	
	static ExlField_Resources()
	{
		ExlData _data = ExlDataMgr.ResourcesData;

		if (_data != null)
		{
			_data.GetFieldByName("ID", out ExlField_Resources.ID);
			_data.GetFieldByName("Function", out ExlField_Resources.Function);
			_data.GetFieldByName("ResStateType", out ExlField_Resources.ResStateType);
			_data.GetFieldByName("Level", out ExlField_Resources.Level);
			_data.GetFieldByName("Depth", out ExlField_Resources.Depth);
			_data.GetFieldByName("SoundRes", out ExlField_Resources.SoundRes);
		}
	}
}
