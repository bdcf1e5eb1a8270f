/*
 * Resolves column indices for the AllianceLimit table and reads per-limit values by id. Each row
 * holds three generic Arg columns and five Rank columns. The getters select a row with GetRowById
 * and return a single cell, using 0 or the text "null" as the not-found result.
 */
using System.Xml.Serialization;

    public class ExlField_AllianceLimit
    {
        static ExlField_AllianceLimit()
        {
            ExlData exlData = ExlDataMgr.AllianceLimit;
            if (exlData != null)
            {
                exlData.GetFieldByName("Limits", out Limits );
                exlData.GetFieldByName("LimitsName", out LimitsName );
                // Three columns are stored under differently spelled fields: ButtonName as
                // LimitsBtnName, and Show_1 and Show_2 as show_1 and show_2.
                exlData.GetFieldByName("ButtonName", out LimitsBtnName );
                exlData.GetFieldByName("Show_1", out show_1 );
                exlData.GetFieldByName("Show_2", out show_2 );
                exlData.GetFieldByName("CostType", out CostType );
                exlData.GetFieldByName("Arg1", out Arg1 );
                exlData.GetFieldByName("Arg2", out Arg2 );
                exlData.GetFieldByName("Arg3", out Arg3 );
                exlData.GetFieldByName("Rank1", out Rank1 );
                exlData.GetFieldByName("Rank2", out Rank2 );
                exlData.GetFieldByName("Rank3", out Rank3 );
                exlData.GetFieldByName("Rank4", out Rank4 );
                exlData.GetFieldByName("Rank5", out Rank5 );
                exlData.GetFieldByName("Res", out Res );
            }
        }

        /// <summary>
        /// Returns Arg1 as raw text; a missing row gives the literal text "null".
        /// </summary>
        public static string GetAllianceLimitArg1(int limitsId){
            ExlRow exlRow = ExlDataMgr.AllianceLimit.GetRowById(limitsId);
            if (exlRow != null)
            {
                return exlRow.GetRowField(Arg1).ToString();
            }
            return "null";
        }

        /// <summary>
        /// Maps rankLevel 1 to 5 onto columns Rank1 to Rank5 and unboxes the cell as int; for
        /// example, rankLevel 3 reads Rank3. Any other rankLevel, or an unknown limit id, falls
        /// through to 0, so 0 also signals an out-of-range request.
        /// </summary>
        public static int GetAllianceLimitRank(int limitsId,int rankLevel){
            ExlRow exlRow = ExlDataMgr.AllianceLimit.GetRowById(limitsId);
            if (exlRow != null)
            {
                int level = rankLevel;
                switch (level)
                {
                    case 1:
                        return (int)exlRow.GetRowField(Rank1);
                    case 2:
                        return (int)exlRow.GetRowField(Rank2);
                    case 3:
                        return (int)exlRow.GetRowField(Rank3);
                    case 4:
                        return (int)exlRow.GetRowField(Rank4);
                    case 5:
                        return (int)exlRow.GetRowField(Rank5);
                }
            }
            return 0;
        }

        /// <summary>
        /// Uses row 18 when called without an id, and parses that row's Arg1 text as an integer.
        /// int.Parse throws if the cell isn't numeric, and an unknown row gives 0.
        /// </summary>
        public static int GetAllianceBuildingCost(int id = 18) {
            ExlRow exlRow = ExlDataMgr.AllianceLimit.GetRowById(id);
            if (exlRow != null){
                return int.Parse(exlRow.GetRowField(Arg1).ToString());
            }
            return 0;
        }
        public static readonly int Limits;
        public static readonly int LimitsName;
        public static readonly int LimitsBtnName;
        public static readonly int show_1;
        public static readonly int show_2;
        public static readonly int CostType;
        public static readonly int Arg1;
        public static readonly int Arg2;
        public static readonly int Arg3;
        public static readonly int Rank1;
        public static readonly int Rank2;
        public static readonly int Rank3;
        public static readonly int Rank4;
        public static readonly int Rank5;
        public static readonly int Res;
    }
