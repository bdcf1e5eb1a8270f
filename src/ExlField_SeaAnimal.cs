/// <summary>
/// Resolves the SeaAnimal column handles once and provides per-id getters for the resource, time,
/// direction, angle, cycle and speed columns. Each getter does its own GetRowById, so reading
/// several values of one animal repeats the lookup once per call. A missing row yields an empty
/// string or 0 rather than an exception, and that 0 cannot be told apart from a stored 0.
/// </summary>
public class ExlField_SeaAnimal
{
	public static readonly int ID;
	public static readonly int Res;
	public static readonly int MiniTime;
	public static readonly int MaxTime;
	public static readonly int MiniDirection;
	public static readonly int MaxDirection;
	public static readonly int Angle;
	public static readonly int Speed;
	public static readonly int Cycle;
	
	static ExlField_SeaAnimal()
	{
		ExlData _data = ExlDataMgr.SeaAnimal;
		
		if (_data != null)
		{
			_data.GetFieldByName("ID", out ExlField_SeaAnimal.ID);
			_data.GetFieldByName("Res", out ExlField_SeaAnimal.Res);
			_data.GetFieldByName("MiniTime", out ExlField_SeaAnimal.MiniTime);
			_data.GetFieldByName("MaxTime", out ExlField_SeaAnimal.MaxTime);
			_data.GetFieldByName("MiniDirection", out ExlField_SeaAnimal.MiniDirection);
			_data.GetFieldByName("MaxDirection", out ExlField_SeaAnimal.MaxDirection);
			_data.GetFieldByName("Angle", out ExlField_SeaAnimal.Angle);
			_data.GetFieldByName("Speed", out ExlField_SeaAnimal.Speed);
			_data.GetFieldByName("Cycle", out ExlField_SeaAnimal.Cycle);
		}
	}

	/// <summary>
	/// Returns the Res cell as text, or string.Empty when no row has this id; the initial value of
	/// res is never what gets returned.
	/// </summary>
	public static string GetResByID(int id)
	{
		string res = string.Empty;
		ExlRow _row = ExlDataMgr.SeaAnimal.GetRowById(id);
		if (_row == null)
		{
			return string.Empty;
		}
		res = _row.GetRowField(Res).ToString();
		return res;
	}

	/// <summary>
	/// GetMiniTimeByID and GetMaxTimeByID read the two ends of the time window independently, so a
	/// caller needing both makes two lookups.
	/// </summary>
	public static int GetMiniTimeByID(int id)
	{
		int miniTime = 0;
		ExlRow _row = ExlDataMgr.SeaAnimal.GetRowById(id);
		if (_row == null)
		{
			return 0;
		}
		miniTime = (int)_row.GetRowField(MiniTime);
		return miniTime;
	}

	public static int GetMaxTimeByID(int id)
	{
		int maxTime = 0;
		ExlRow _row = ExlDataMgr.SeaAnimal.GetRowById(id);
		if (_row == null)
		{
			return 0;
		}
		maxTime = (int)_row.GetRowField(MaxTime);
		return maxTime;
	}

	/// <summary>
	/// The direction, angle and cycle getters follow the same pattern: 0 for a missing row,
	/// otherwise the cell cast to int.
	/// </summary>
	public static int GetMiniDirectionByID(int id)
	{
		int miniDirection = 0;
		ExlRow _row = ExlDataMgr.SeaAnimal.GetRowById(id);
		if (_row == null)
		{
			return 0;
		}
		miniDirection = (int)_row.GetRowField(MiniDirection);
		return miniDirection;
	}

	public static int GetMaxDirectionByID(int id)
	{
		int maxDirection = 0;
		ExlRow _row = ExlDataMgr.SeaAnimal.GetRowById(id);
		if (_row == null)
		{
			return 0;
		}
		maxDirection = (int)_row.GetRowField(MaxDirection);
		return maxDirection;
	}

	public static int GetAngleByID(int id)
	{
		int angle = 0;
		ExlRow _row = ExlDataMgr.SeaAnimal.GetRowById(id);
		if (_row == null)
		{
			return 0;
		}
		angle = (int)_row.GetRowField(Angle);
		return angle;
	}

	public static int GetCycleByID(int id)
	{
		int cycle = 0;
		ExlRow _row = ExlDataMgr.SeaAnimal.GetRowById(id);
		if (_row == null)
		{
			return 0;
		}
		cycle = (int)_row.GetRowField(Cycle);
		return cycle;
	}

	/// <summary>
	/// This getter casts the cell to float. It also differs from the int getters: it has no early
	/// return and keeps the 0 default in the local when the row is missing.
	/// </summary>
	public static float GetSpeedByID(int id)
	{
		float speed = 0;
		ExlRow _row = ExlDataMgr.SeaAnimal.GetRowById(id);
		if (_row != null)
		{
			speed = (float)_row.GetRowField(Speed);
		}
		return speed;
	}
}
