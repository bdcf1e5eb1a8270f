/*
 * Resolves the event table's column indexes by name and turns an event row's Object value into
 * display text. GetActivityType maps each EnumEventObject member to a fixed text id that is handed
 * to ExlDataMgr.GetText.
 */
using System;

public class ExlField_Event 
{
    public static readonly int ID; //活动索引
    public static readonly int Object; //对象		    常数	            1~6
    public static readonly int EventType; //事件类型
    public static readonly int StartHour;	//开始时间
    public static readonly int OverHour;	//结束时间
    public static readonly int _text;		//文本
    public static readonly int Res;	//资源路径
	static ExlField_Event()
	{
		ExlData data = ExlDataMgr.Event;
		if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Object", out Object);
            data.GetFieldByName("EventType", out EventType);
            data.GetFieldByName("StartHour", out  StartHour);
            data.GetFieldByName("OverHour", out  OverHour);
            data.GetFieldByName("_text", out  _text);
            data.GetFieldByName("Res", out  Res);
		}
	}

    /// <summary>
    /// Takes a row the caller has already fetched from ExlDataMgr.Event. A null row, or an Object
    /// value outside the six enum cases, gives string.Empty.
    /// </summary>
    public static string GetActivityType(ExlRow line)
    {
        if (line != null )
        {
            // The local named Object shadows the static field throughout this block, so the column
            // index has to be qualified with the class name.
            int Object = (int)line.GetRowField(ExlField_Event.Object);
            switch (Object)
            {
                case (int)EnumEventObject.Resource:
                    return ExlDataMgr.GetText(2701);
                case (int)EnumEventObject.PK:
                    return ExlDataMgr.GetText(2702);
                case (int)EnumEventObject.Monster:
                    return ExlDataMgr.GetText(2703);
                case (int)EnumEventObject.Fight:
                    return ExlDataMgr.GetText(2704);
                case (int)EnumEventObject.Quest:
                    return ExlDataMgr.GetText(2705);
                case (int)EnumEventObject.Alliance:
                    return ExlDataMgr.GetText(2706);
                default:
                    return string.Empty;
            }
        }
        return string.Empty;
    }
}
