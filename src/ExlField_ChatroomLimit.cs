/// <summary>
/// Resolves the ChatroomLimit table's column indices once, then maps a job code onto one of four
/// columns of the row chosen by limitsId and returns that cell as an int.
/// </summary>
public class ExlField_ChatroomLimit
{
	public static readonly int Limits;
	public static readonly int Owner;
	public static readonly int Admins;
	public static readonly int Users;
	public static readonly int Banned;

	static ExlField_ChatroomLimit()
	{
		ExlData _data = ExlDataMgr.ChatroomLimit;
		
		 if(_data != null)
		 {
			_data.GetFieldByName("Limits" , out Limits);
			_data.GetFieldByName("Owner" , out Owner);
			_data.GetFieldByName("Admins" , out Admins);
			_data.GetFieldByName("Users" , out Users);
			_data.GetFieldByName("Banned" , out Banned);
		 }
	}
	public static int GetChatRoomLimit(int job, int limitsId)
	{
		ExlRow _row = ExlDataMgr.ChatroomLimit.GetRowById(limitsId);
		
		if(_row != null)
		{
			// Job 1 reads Owner, 2 Admins, 3 Users and 4 Banned; any other job, or an id with no
			// row, falls through to 0. Each cell is unboxed straight to int, so it must hold a
			// boxed int.
			switch(job)
			{
			   case 1:
				return (int)_row.GetRowField(Owner);
			   case 2:
				return (int)_row.GetRowField(Admins);
			    case 3:
				return (int)_row.GetRowField(Users);
			    case 4:
				return (int)_row.GetRowField(Banned);
			}
		}
		return 0;
	}
}
