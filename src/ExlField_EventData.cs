/*
 * Resolves the event data table's column indexes by name into static fields and has no lookup
 * helpers of its own. Callers pass these indexes to GetRowField on rows they fetch. Besides the
 * id, object, event type, area start and power limit, each row holds three target groups. The
 * static constructor runs once, on first use, so ExlDataMgr.EventData must be loaded by then or
 * every index remains 0.
 */
using System;

public class ExlField_EventData 
{
     public static readonly int ID;
     public static readonly int Object;		//对象
     public static readonly int EventType;		//事件类型
     public static readonly int AreaStart;		//分区启动
     public static readonly int PowerRange;		//战力限制
     public static readonly int Target_1;		//目标1
     public static readonly int Arg1_1;		//数值1
     public static readonly int Arg1_2;		//数值2
     public static readonly int Arg1_3;		//数值3
     public static readonly int AllianceGift_1;		//盟军奖励
     public static readonly int Target_2;		//目标2
     public static readonly int Arg2_1;		//数值1
     public static readonly int Arg2_2;		//数值2
     public static readonly int Arg2_3;		//数值3
     public static readonly int AllianceGift_2;		//盟军奖励
     public static readonly int Target_3;		//目标3
     public static readonly int Arg3_1;		//数值1
     public static readonly int Arg3_2;		//数值2
     public static readonly int Arg3_3;		//数值3
     public static readonly int AllianceGift_3;//盟军奖励



	static ExlField_EventData()
	{
		ExlData data = ExlDataMgr.EventData;
		if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Object", out Object);
            data.GetFieldByName("EventType", out EventType);
            data.GetFieldByName("AreaStart", out AreaStart);
            data.GetFieldByName("PowerRange", out PowerRange);

            // Every group n has Target_n, three values named Argn_1 to Argn_3 (group number first,
            // slot second) and AllianceGift_n; this block resolves group 1.
            data.GetFieldByName("Target_1", out Target_1);
            data.GetFieldByName("Arg1_1", out Arg1_1);
            data.GetFieldByName("Arg1_2", out Arg1_2);
            data.GetFieldByName("Arg1_3", out Arg1_3);
            data.GetFieldByName("AllianceGift_1", out AllianceGift_1);

            // Group 2 repeats that pattern with Arg2_1 to Arg2_3.
            data.GetFieldByName("Target_2", out Target_2);
            data.GetFieldByName("Arg2_1", out Arg2_1);
            data.GetFieldByName("Arg2_2", out Arg2_2);
            data.GetFieldByName("Arg2_3", out Arg2_3);
            data.GetFieldByName("AllianceGift_2", out AllianceGift_2);

            data.GetFieldByName("Target_3", out Target_3);
            data.GetFieldByName("Arg3_1", out Arg3_1);
            data.GetFieldByName("Arg3_2", out Arg3_2);
            data.GetFieldByName("Arg3_3", out Arg3_3);
            data.GetFieldByName("AllianceGift_3", out AllianceGift_3);
		}
	}
}
