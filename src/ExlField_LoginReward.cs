/*
 * Resolves the LoginReward table's handles. Each row is treated as a time window from
 * CollectionTime to EndTime, and the two methods find either the latest EndTime or the row whose
 * window holds a given time.
 */
using UnityEngine;

public class ExlField_LoginReward {    
	public static readonly int ID;
	public static readonly int CollectionTime;
	public static readonly int EndTime;
	public static readonly int ItemId;
	public static readonly int ItemNumber;
	public static readonly int ItemType;
	public static readonly int MessageId;
	public static readonly int Push;
	public ExlField_LoginReward () {}
	
	static ExlField_LoginReward () {
		ExlData data = ExlDataMgr.LoginReward;
		if (data != null) {
			data.GetFieldByName ("ID", out ID);
			data.GetFieldByName ("CollectionTime", out CollectionTime);
			data.GetFieldByName ("EndTime", out EndTime);
			data.GetFieldByName ("ItemId", out ItemId);
			data.GetFieldByName ("ItemNumber", out ItemNumber);
			data.GetFieldByName ("ItemType", out ItemType);
			data.GetFieldByName ("MessageId", out MessageId);
			data.GetFieldByName ("Push", out Push);
		}
	}
	
	/// <summary>
	/// Returns the largest EndTime across all rows, starting from 0. No rows, only non-positive end
	/// times, or a null table all give 0.
	/// </summary>
	public static int GetRewardEndTime()
	{
		ExlData data = ExlDataMgr.LoginReward;
		if (data == null) {
			return 0;
		}
		ExlRow row = null;
		int ctime = 0;
		int etime = 0;
		for(int i = 0; i < data.GetRowCount(); i++)
		{
			row = data.GetRowByIndex(i);
			if(row != null)
			{
				etime = (int)row.GetRowField(EndTime);
				if(etime > ctime)
				{
					ctime = etime;
				}
			}
		}
		return ctime;
	}

	/// <summary>
	/// A negative time returns id 1 without a lookup. Windows are half-open: with rows [0,60) and
	/// [60,120), time 60 matches the second row. The first matching row in index order wins, and no
	/// match gives -1.
	/// </summary>
	public static int GetRewardIdByTime(float thistime)
	{
		if(thistime < 0)
		{
			return 1;
		}
		ExlData data = ExlDataMgr.LoginReward;
		ExlRow row = null;
		int ctime = 0;
		int etime = 0;
		for(int i = 0; i < data.GetRowCount(); i++)
		{
			row = data.GetRowByIndex(i);
			if(row != null)
			{
				ctime = (int)row.GetRowField(CollectionTime);
				etime = (int)row.GetRowField(EndTime);
				if(thistime >= ctime && thistime < etime)
				{
					return (int)row.GetRowField(ID);
				}
			}
		}
		return -1;
	}
}
