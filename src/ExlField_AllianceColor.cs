/*
 * Holds column indices for the AllianceColor table: a ColorID column plus separate red, green and
 * blue channel columns. They are resolved once from ExlDataMgr.AllianceColor on first use of the
 * class.
 */
using System.Xml.Serialization;

    public class ExlField_AllianceColor
    {
        static ExlField_AllianceColor()
        {
            ExlData exlData = ExlDataMgr.AllianceColor;
            if (exlData != null)
            {
                exlData.GetFieldByName("ColorID", out ColorID );
                exlData.GetFieldByName("RGB_R", out RGB_R );
                exlData.GetFieldByName("RGB_G", out RGB_G );
                exlData.GetFieldByName("RGB_B", out RGB_B );
            }
        }
        public static readonly int ColorID;
        public static readonly int RGB_R;
        public static readonly int RGB_G;
        public static readonly int RGB_B;
    }
