/*
 * Resolves column indices for the AllianceGift table and looks up name, experience and icon by
 * gift id. The static constructor fills the indices once from ExlDataMgr.AllianceGift. Each getter
 * then fetches a row and reads one cell through them.
 */
using System.Xml.Serialization;

    public class ExlField_AllianceGift
    {
        static ExlField_AllianceGift()
        {
            ExlData exlData = ExlDataMgr.AllianceGift;
            if (exlData != null)
            {
                exlData.GetFieldByName("GiftID", out GiftID );
                exlData.GetFieldByName("GiftQuality", out GiftQuality );
                exlData.GetFieldByName("QualityID", out QualityID );
                exlData.GetFieldByName("GiftExp", out GiftExp );
                exlData.GetFieldByName("Gift_Lv", out Gift_Lv );
                exlData.GetFieldByName("GeneralQua", out GeneralQua );
                // The table column is named General, but its index is stored in GeneralName.
                exlData.GetFieldByName("General", out GeneralName );
                exlData.GetFieldByName("Icon", out Icon );
            }
        }

        /// <summary>
        /// Passes the GiftQuality cell through GetTranslation as the name. An unknown id returns
        /// the four-letter text "null", not a null reference.
        /// </summary>
        public static string GetGiftName(int giftId)
        {
            ExlRow exlRow = ExlDataMgr.AllianceGift.GetRowById(giftId);
            if (exlRow != null)
            {
                return ExlDataMgr.GetTranslation(exlRow.GetRowField(GiftQuality).ToString());
            }
            return "null";
        }

        /// <summary>
        /// Unboxes the GiftExp cell as int, and returns 0 for an unknown gift.
        /// </summary>
        public static int GetGiftExp(int giftId)
        {
            ExlRow exlRow = ExlDataMgr.AllianceGift.GetRowById(giftId);
            if (exlRow != null)
            {
                return (int)exlRow.GetRowField(GiftExp);
            }
            return 0;
        }
        
        /// <summary>
        /// Returns the Icon text untranslated; an unknown id also gives the text "null".
        /// </summary>
        public static string GetGiftIcon(int giftId)
        {
            ExlRow exlRow = ExlDataMgr.AllianceGift.GetRowById(giftId);
            if (exlRow != null)
            {
                return exlRow.GetRowField(Icon).ToString();
            }
            return "null";
        }

        public static readonly int GiftID;
        public static readonly int GiftQuality;
        public static readonly int QualityID;
        public static readonly int GiftExp;
        public static readonly int Gift_Lv;
        public static readonly int GeneralQua;
        public static readonly int GeneralName;
        public static readonly int Icon;
    }
