/*
 * Resolves seven column indices for the AttackType table from ExlDataMgr.AttackType on first use.
 * They include separate enemy and friend effect columns and enemy and friend show columns.
 */
using System.Xml.Serialization;

    public class ExlField_AttackType
    {
        static ExlField_AttackType()
        {
            ExlData exlData = ExlDataMgr.AttackType;
            if (exlData != null)
            {
                // The AttackID column is read into the field spelled AttackId.
                exlData.GetFieldByName("AttackID", out AttackId );
                exlData.GetFieldByName("AttackType", out AttackType );
                exlData.GetFieldByName("Enemy_Eff", out Enemy_Eff );
                exlData.GetFieldByName("Friend_Eff", out Friend_Eff );
                exlData.GetFieldByName("Enemy_Show", out Enemy_Show );
                exlData.GetFieldByName("Friend_Show", out Friend_Show );
                exlData.GetFieldByName("Info", out Info );
            }
        }
        public static readonly int AttackId;
        public static readonly int AttackType;
        public static readonly int Enemy_Eff;
        public static readonly int Friend_Eff;
        public static readonly int Enemy_Show;
        public static readonly int Friend_Show;
        public static readonly int Info;
    }
