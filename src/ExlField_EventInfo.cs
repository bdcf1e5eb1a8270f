/*
 * Resolves the event info table's column indexes and finds rows by the pair of Object and
 * EventType values. Both finders scan every row in table order and stop at the first match. Each
 * call therefore costs time in proportion to the row count. If two rows share a pair, only the
 * earlier one is ever reached.
 */
using System;

public class ExlField_EventInfo 
{
    public static readonly int ID; //活动索引
    public static readonly int Object; //事件类型
    public static readonly int EventType; //事件类型
    public static readonly int Name; //活动名字
    public static readonly int Description; //活动描述
    public static readonly int Information; //活动提示
    public static readonly int RankText; //联盟排行名
	static ExlField_EventInfo()
	{
		ExlData data = ExlDataMgr.EventInfo;
		if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Object", out Object);
            data.GetFieldByName("EventType", out EventType);
            data.GetFieldByName("Name", out  Name);
            data.GetFieldByName("Description", out  Description);
            data.GetFieldByName("Information", out  Information);
            // The table column is named "Rank_Text", while the field is RankText.
            data.GetFieldByName("Rank_Text", out  RankText);
		}
	}
    /// <summary>
    /// Returns the matching row itself, or null when no row has both values.
    /// </summary>
    public static ExlRow GetEventInfoLine(int objType, int eventType)
    {
        for (int i = 0; i < ExlDataMgr.EventInfo.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.EventInfo.GetRowByIndex(i);
            int Object = (int)line.GetRowField(ExlField_EventInfo.Object);
            int EventType = (int)line.GetRowField(ExlField_EventInfo.EventType);
            if (Object == objType && EventType == eventType)
            {
                return line;
            }
        }
        return null;
    }

    public static string GetEventTypeName(int objType, int eventType)
    {
        for (int i = 0; i < ExlDataMgr.EventInfo.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.EventInfo.GetRowByIndex(i);
            int Object = (int)line.GetRowField(ExlField_EventInfo.Object);
            int EventType = (int)line.GetRowField(ExlField_EventInfo.EventType);
            if (Object == objType && EventType == eventType)
            {
                // The Name cell is converted to a string and passed to ExlDataMgr.GetTranslation,
                // whose result is returned; no match gives string.Empty.
                return ExlDataMgr.GetTranslation( line.GetRowField(ExlField_EventInfo.Name).ToString());
            }
        }
        return string.Empty;
    }
}
