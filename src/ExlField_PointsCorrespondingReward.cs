/// <summary>
/// Resolves the six column handles of the PointsCorrespondingReward table once, in its static
/// constructor, and exposes them as read-only fields. A null table leaves them all at 0.
/// </summary>
public class ExlField_PointsCorrespondingReward
{
	public static readonly int ID;
	public static readonly int MinimumLevel;
	public static readonly int MaximumRating;
	public static readonly int Target_1;
	public static readonly int Arg1_1;
	public static readonly int Arg1_2;
	
	
	static ExlField_PointsCorrespondingReward()
	{
		ExlData _data = ExlDataMgr.PointsCorrespondingReward;
		
		if (_data != null)
		{
			_data.GetFieldByName("ID", out ExlField_PointsCorrespondingReward.ID);
			_data.GetFieldByName("MinimumLevel", out ExlField_PointsCorrespondingReward.MinimumLevel);
			_data.GetFieldByName("MaximumRating", out ExlField_PointsCorrespondingReward.MaximumRating);
			// Target_1 with Arg1_1 and Arg1_2 form one group of columns, each read under its own
			// field name.
			_data.GetFieldByName("Target_1", out ExlField_PointsCorrespondingReward.Target_1);
			_data.GetFieldByName("Arg1_1", out ExlField_PointsCorrespondingReward.Arg1_1);
			_data.GetFieldByName("Arg1_2", out ExlField_PointsCorrespondingReward.Arg1_2);
		}
	}
}
