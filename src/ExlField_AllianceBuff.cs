/*
 * Provides static column indices for the AllianceBuff table, resolved once by the static
 * constructor from ExlDataMgr.AllianceBuff. Each row carries up to three boost slots, each pairing
 * an id column with an amount column. Name, description, resource, buff id and level columns sit
 * alongside them.
 */
using System.Xml.Serialization;

    public class ExlField_AllianceBuff
    {
        static ExlField_AllianceBuff()
        {
            ExlData exlData = ExlDataMgr.AllianceBuff;
            if (exlData != null)
            {
                exlData.GetFieldByName("ID", out ID );
                exlData.GetFieldByName("AllianceBuffName", out AllianceBuffName );
                exlData.GetFieldByName("BoostsDes", out BoostsDes );
                exlData.GetFieldByName("Res", out Res );
                exlData.GetFieldByName("AllianceBuff_ID", out AllianceBuff_ID );
                exlData.GetFieldByName("AllianceBuff_LV", out AllianceBuff_LV );
                // Boost slots come in ID/NUM pairs: BoostsID_n and BoostsNUM_n index the same slot
                // n, so read both for each slot.
                exlData.GetFieldByName("BoostsID_1", out BoostsID_1 );
                exlData.GetFieldByName("BoostsNUM_1", out BoostsNUM_1 );
                exlData.GetFieldByName("BoostsID_2", out BoostsID_2 );
                exlData.GetFieldByName("BoostsNUM_2", out BoostsNUM_2 );
                exlData.GetFieldByName("BoostsID_3", out BoostsID_3 );
                exlData.GetFieldByName("BoostsNUM_3", out BoostsNUM_3 );
            }
        }
        /// <summary>
        /// These hold 0 until the constructor assigns them, and a null table at first use fixes
        /// them at 0.
        /// </summary>
        public static readonly int ID;
        public static readonly int AllianceBuffName;
        public static readonly int BoostsDes;
        public static readonly int Res;
        public static readonly int AllianceBuff_ID;
        public static readonly int AllianceBuff_LV;
        public static readonly int BoostsID_1;
        public static readonly int BoostsNUM_1;
        public static readonly int BoostsID_2;
        public static readonly int BoostsNUM_2;
        public static readonly int BoostsID_3;
        public static readonly int BoostsNUM_3;
    }
