/*
 * Gives column indices and per-level lookups for the AllianceGiftLv table, whose rows are fetched
 * using the gift level as the id. The static constructor resolves the indices once from
 * ExlDataMgr.AllianceGiftLv. Each getter looks up a row and reads one cell, returning 0 or an
 * empty string when the level has no row.
 */
using System.Xml.Serialization;

    public class ExlField_AllianceGiftLv
    {
        static ExlField_AllianceGiftLv()
        {
            ExlData exlData = ExlDataMgr.AllianceGiftLv;
            if (exlData != null)
            {
                exlData.GetFieldByName("Gift_Lv", out Gift_Lv );
                exlData.GetFieldByName("GiftExp", out GiftExp );
                // The GeneralQua column is stored under GiftGeneralQua.
                exlData.GetFieldByName("GeneralQua", out GiftGeneralQua );
                exlData.GetFieldByName("General", out General );
                exlData.GetFieldByName("General_Info", out General_Info );
                exlData.GetFieldByName("AllianceRange", out AllianceRange );
                exlData.GetFieldByName("AllianceRepair", out AllianceRepair );
            }
        }

        /// <summary>
        /// Returns the experience cell for the given level, unboxed as int.
        /// </summary>
        public static int GetGiftUpExp(int giftLv)
        {
            ExlRow exlRow = ExlDataMgr.AllianceGiftLv.GetRowById(giftLv);
            if (exlRow != null)
            {
                return (int)exlRow.GetRowField(GiftExp);
            }
            return 0;
        }

        /// <summary>
        /// The General and General_Info cells both go through GetTranslation before being returned.
        /// </summary>
        public static string GetGiftGeneral(int giftlv)
        {
            ExlRow exlRow = ExlDataMgr.AllianceGiftLv.GetRowById(giftlv);
            if (exlRow != null)
            {
                return ExlDataMgr.GetTranslation(exlRow.GetRowField(General).ToString());
            }
            return string.Empty;
        }

        public static string GetGiftGeneralDes(int giftlv){
            ExlRow exlRow = ExlDataMgr.AllianceGiftLv.GetRowById(giftlv);
            if (exlRow != null)
            {
                return ExlDataMgr.GetTranslation(exlRow.GetRowField(General_Info).ToString());
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns a quality only when the found row's own Gift_Lv equals the requested level; a
        /// mismatch or a missing row gives 0. The cell is parsed from its text, so any type that
        /// prints as an integer works. Example: level 4 finds a row with Gift_Lv 4 and GeneralQua
        /// "2", and returns 2.
        /// </summary>
        public static int GetGiftGeneralQua(int level)
        {
            ExlRow exlRow = ExlDataMgr.AllianceGiftLv.GetRowById(level);
            if (exlRow != null)
            {
                int giftLv = (int)exlRow.GetRowField(Gift_Lv);
                if (level == giftLv)
                {
                    return int.Parse(exlRow.GetRowField(GiftGeneralQua).ToString());
                }
            }
            return 0;
        }

        /// <summary>
        /// Range and repair are parsed with int.Parse, which throws FormatException on non-numeric
        /// text. Both return 0 for an unknown id.
        /// </summary>
        public static int GetAllianceTowerRange(int id) {
            ExlRow exlRow = ExlDataMgr.AllianceGiftLv.GetRowById(id);
            if (exlRow != null) {
                return int.Parse(exlRow.GetRowField(AllianceRange).ToString());
            }
            return 0;
        }

        public static int GetAllianceTowerRepair(int id) {
            ExlRow exlRow = ExlDataMgr.AllianceGiftLv.GetRowById(id);
            if (exlRow != null)
            {
                return int.Parse(exlRow.GetRowField(AllianceRepair).ToString());
            }
            return 0;
        }

        public static readonly int Gift_Lv;
        public static readonly int GiftExp;
        public static readonly int GiftGeneralQua;
        public static readonly int General;
        public static readonly int General_Info;
        public static readonly int AllianceRange;
        public static readonly int AllianceRepair;
    }
