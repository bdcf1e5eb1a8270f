/*
 * Resolves the twelve column handles of the RoleStats table once, in the static constructor, and
 * offers no lookups of its own. A null table leaves every handle at 0.
 */
using System;


public class ExlField_RoleStats
{
	public static readonly int ID;
	public static readonly int StatsID;
	public static readonly int StatsName;
	/// <summary>
	/// If_Show and If_Show_1 are separate columns, each read by its exact header name.
	/// </summary>
	public static readonly int If_Show;
	public static readonly int If_Show_1;
	public static readonly int StatsType;
	public static readonly int OtherType;
	public static readonly int StatsTypeName;
	public static readonly int If_Rank;
	public static readonly int ValueType;
	public static readonly int Show_Alliance;
	public static readonly int Alliance_Rank;
	
	/// <summary>
	/// Runs once, before the first use of any static member; the out arguments are how the readonly
	/// statics get their values.
	/// </summary>
	static ExlField_RoleStats()
	{
		ExlData _data = ExlDataMgr.RoleStats;
		
		if (_data != null)
		{
			_data.GetFieldByName("ID", out ExlField_RoleStats.ID);
			_data.GetFieldByName("StatsID", out ExlField_RoleStats.StatsID);
			_data.GetFieldByName("StatsName", out ExlField_RoleStats.StatsName);
			_data.GetFieldByName("If_Show", out ExlField_RoleStats.If_Show);
			_data.GetFieldByName("If_Show_1", out ExlField_RoleStats.If_Show_1);
			_data.GetFieldByName("StatsType", out ExlField_RoleStats.StatsType);
			_data.GetFieldByName("OtherType", out ExlField_RoleStats.OtherType);
			_data.GetFieldByName("StatsTypeName", out ExlField_RoleStats.StatsTypeName);
			_data.GetFieldByName("If_Rank", out ExlField_RoleStats.If_Rank);
			_data.GetFieldByName("ValueType", out ExlField_RoleStats.ValueType);
			_data.GetFieldByName("Show_Alliance", out ExlField_RoleStats.Show_Alliance);
			_data.GetFieldByName("Alliance_Rank", out ExlField_RoleStats.Alliance_Rank);
		}
	}
}
