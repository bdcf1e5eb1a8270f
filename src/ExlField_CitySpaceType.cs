/// <summary>
/// Resolves the ID, SpaceType and CanBuildingID column indices of the CitySpaceType table once,
/// leaving all three at 0 when the table is null.
/// </summary>
public class ExlField_CitySpaceType
{
	public static readonly int ID;
	public static readonly int SpaceType;
	public static readonly int CanBuildingID;

	static ExlField_CitySpaceType()
	{
		ExlData _data = ExlDataMgr.CitySpaceType;
		
		 if(_data != null)
		 {
			_data.GetFieldByName("ID" , out ID);
			_data.GetFieldByName("SpaceType" , out SpaceType);
			_data.GetFieldByName("CanBuildingID" , out CanBuildingID);
		 }
	}
}
