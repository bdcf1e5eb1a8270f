/*
 * Holds static column indices for the AnimRes table, assigned once by the static constructor from
 * ExlDataMgr.AnimRes. The columns include min/max pairs for play counts and stop times. Trigger,
 * type, depth, local scale and position, and resource columns sit alongside them.
 */
using System;

using System.Xml.Serialization;

    public class ExlField_AnimRes
    {
        static ExlField_AnimRes()
        {
            ExlData exlData = ExlDataMgr.AnimRes;
            // A null table at first access leaves every index at 0 for the whole run.
            if (exlData != null)
            {
                exlData.GetFieldByName("ID", out ID );
                exlData.GetFieldByName("TriggerCondition", out TriggerCondition );
                exlData.GetFieldByName("Type", out Type );
                exlData.GetFieldByName("Depth", out Depth );
                exlData.GetFieldByName("IsPlay1Frame", out IsPlay1Frame );
                exlData.GetFieldByName("StopedActive", out StopedActive );
                // The lookup strings use this exact spelling. Renaming the fields changes nothing,
                // but editing the strings changes which column is requested.
                exlData.GetFieldByName("LoacalScale", out LoacalScale );
                exlData.GetFieldByName("LoacalPosition", out LoacalPosition );
                exlData.GetFieldByName("PlayMaxCount", out PlayMaxCount );
                exlData.GetFieldByName("PlayMinCount", out PlayMinCount );
                exlData.GetFieldByName("StopMaxTime", out StopMaxTime );
                exlData.GetFieldByName("StopMinTime", out StopMinTime );
                exlData.GetFieldByName("Res", out Res );
            }
        }
        /// <summary>
        /// These are column indices for AnimRes rows, not the animation values themselves.
        /// </summary>
        public static readonly int ID;
        public static readonly int TriggerCondition;
        public static readonly int Type;
        public static readonly int Depth;
        public static readonly int IsPlay1Frame;
        public static readonly int StopedActive;
        public static readonly int LoacalScale;
        public static readonly int LoacalPosition;
        public static readonly int PlayMaxCount;
        public static readonly int PlayMinCount;
        public static readonly int StopMaxTime;
        public static readonly int StopMinTime;
        public static readonly int Res;
    }
