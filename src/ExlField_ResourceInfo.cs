/// <summary>
/// Resolves the column handles of the table held in ExlDataMgr.RescouseInfo once, in the static
/// constructor, leaving them at 0 when that table is null. Rows hold a resource id and level, three
/// MaterialID and Describe pairs, and text and tip columns. The class offers no lookups of its own.
/// </summary>
public class ExlField_ResourceInfo
{
	public static readonly int ID;
	public static readonly int ResourceID;
	public static readonly int ResourceLevel;
	public static readonly int MaterialID_1;
	public static readonly int Describe_1;
	public static readonly int MaterialID_2;
	public static readonly int Describe_2;
	public static readonly int MaterialID_3;
	public static readonly int Describe_3;
	public static readonly int text;
	public static readonly int tip;
	
	static ExlField_ResourceInfo()
	{
		// The table comes from the member spelled RescouseInfo, while the class and its columns
		// use Resource.
		ExlData _data = ExlDataMgr.RescouseInfo;

		if (_data != null)
		{
			_data.GetFieldByName("ID", out ExlField_ResourceInfo.ID);
			_data.GetFieldByName("ResourceID", out ExlField_ResourceInfo.ResourceID);
			_data.GetFieldByName("ResourceLevel", out ExlField_ResourceInfo.ResourceLevel);
			// MaterialID_n pairs with Describe_n by suffix, for n from 1 to 3.
			_data.GetFieldByName("MaterialID_1", out ExlField_ResourceInfo.MaterialID_1);
			_data.GetFieldByName("Describe_1", out ExlField_ResourceInfo.Describe_1);
			_data.GetFieldByName("MaterialID_2", out ExlField_ResourceInfo.MaterialID_2);
			_data.GetFieldByName("Describe_2", out ExlField_ResourceInfo.Describe_2);
			_data.GetFieldByName("MaterialID_3", out ExlField_ResourceInfo.MaterialID_3);
			_data.GetFieldByName("Describe_3", out ExlField_ResourceInfo.Describe_3);
			_data.GetFieldByName("text", out ExlField_ResourceInfo.text);
			_data.GetFieldByName("tip", out ExlField_ResourceInfo.tip);
		}
	}
}
