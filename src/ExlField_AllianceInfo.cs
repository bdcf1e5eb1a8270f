/*
 * Exposes the AllianceInfo table's column indices and two text lookups by info id. Both getters
 * start from string.Empty, so an unknown id yields an empty string rather than null.
 */
using System.Xml.Serialization;

    public class ExlField_AllianceInfo
    {
        static ExlField_AllianceInfo()
        {
            ExlData exlData = ExlDataMgr.AllianceInfo;
            if (exlData != null)
            {
                exlData.GetFieldByName("InfoID", out InfoID );
                exlData.GetFieldByName("Text", out Text );
                exlData.GetFieldByName("ChatroomID", out ChatroomID );
                // The Icon column's index is stored under the name Res.
                exlData.GetFieldByName("Icon", out Res );
            }
        }

        public static string GetText(int infoId){
            string text = string.Empty;
            ExlRow exlRow = ExlDataMgr.AllianceInfo.GetRowById(infoId);
            if (exlRow != null)
            {
                text = ExlDataMgr.GetTranslation (exlRow.GetRowField (Text).ToString ());
            }
            return text;
        }

        /// <summary>
        /// Reads the Icon cell through Res and passes it through GetTranslation, just as GetText
        /// does with the Text cell.
        /// </summary>
        public static string GetRes(int infoId){
            string res = string.Empty;
            ExlRow exlRow = ExlDataMgr.AllianceInfo.GetRowById(infoId);
            if (exlRow != null)
            {
                res = ExlDataMgr.GetTranslation (exlRow.GetRowField (Res).ToString ());
            }
            return res;
        }
        public static readonly int InfoID;
        public static readonly int Text;
        public static readonly int ChatroomID;
        public static readonly int Res;
    }
