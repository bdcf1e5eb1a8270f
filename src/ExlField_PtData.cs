/*
 * Resolves the PtData column handles once in a static constructor and offers a filter that returns
 * every row whose EventType column equals a given value. The filter reads the EventType handle set
 * by that constructor.
 */
using System.Collections.Generic;


public class ExlField_PtData
{
	public static readonly int ID;
	public static readonly int EventType;
	public static readonly int Arg1;
	public static readonly int Arg2;
	public static readonly int Arg3;
	public static readonly int Arg4;
	public static readonly int _Text;
	public static readonly int _GetWay;
	public static readonly int GetPt;
	public static readonly int GetWay;
	
	
	static ExlField_PtData()
	{
		ExlData _data = ExlDataMgr.PtData;
		
		if (_data != null)
		{
			_data.GetFieldByName("ID", out ExlField_PtData.ID);
			_data.GetFieldByName("EventType", out ExlField_PtData.EventType);
			_data.GetFieldByName("Arg1", out ExlField_PtData.Arg1);
			_data.GetFieldByName("Arg2", out ExlField_PtData.Arg2);
			_data.GetFieldByName("Arg3", out ExlField_PtData.Arg3);
			_data.GetFieldByName("Arg4", out ExlField_PtData.Arg4);
			_data.GetFieldByName("_Text", out ExlField_PtData._Text);
			_data.GetFieldByName("_GetWay", out ExlField_PtData._GetWay);
			_data.GetFieldByName("GetPt", out ExlField_PtData.GetPt);
			_data.GetFieldByName("GetWay", out ExlField_PtData.GetWay);
		}
	}

	/// <summary>
	/// 获取pt列表
	/// </summary>
	/// <param name="_eventType"></param>
	/// <returns></returns>
	public static List<ExlRow> GetPtDataLines(int _eventType)
	{
		List<ExlRow> reward = new List<ExlRow>();
		// Scans every row in table order and keeps the matches in that order. A table with no rows
		// or no match returns an empty list, never null.
		for (int i = 0; i < ExlDataMgr.PtData.GetRowCount(); i++)
		{
			var eventType = ExlDataMgr.PtData.GetRowByIndex(i);

			// EventType here is this class's static handle, not the parameter. The cell is cast to
			// int before it is compared with _eventType.
			int rowEventType = (int)eventType.GetRowField(EventType);
			if (rowEventType == _eventType)
			{
				reward.Add(eventType);
			}
		}

		return reward;
	}
}
