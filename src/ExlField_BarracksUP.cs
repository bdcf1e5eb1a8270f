/*
 * Holds static column indices for the BarracksUP table, filled once from ExlDataMgr.BarracksUP
 * when the class is first used. Through Res its columns match the AcademyUP table's: two
 * prerequisite buildings with levels, four resource costs, hero xp, power and time. It then adds
 * training speed, its display text and a troop defense bonus.
 */
using System.Xml.Serialization;

    public class ExlField_BarracksUP
    {
        static ExlField_BarracksUP()
        {
            ExlData exlData = ExlDataMgr.BarracksUP;
            // If the table is missing at that moment, the indices stay 0 permanently, since the
            // static constructor never reruns.
            if (exlData != null)
            {
                exlData.GetFieldByName("ID", out ID );
                exlData.GetFieldByName("NeedBuilding_1", out NeedBuilding_1 );
                exlData.GetFieldByName("NeedBuilding_1_1v", out NeedBuilding_1_1v );
                exlData.GetFieldByName("NeedBuilding_2", out NeedBuilding_2 );
                exlData.GetFieldByName("NeedBuilding_2_1v", out NeedBuilding_2_1v );
                exlData.GetFieldByName("NeedStone", out NeedStone );
                exlData.GetFieldByName("NeedWood", out NeedWood );
                exlData.GetFieldByName("NeedOre", out NeedOre );
                exlData.GetFieldByName("NeedFood", out NeedFood );
                exlData.GetFieldByName("HeroXp", out HeroXp );
                exlData.GetFieldByName("Power", out Power );
                exlData.GetFieldByName("OriginalTime", out OriginalTime );
                exlData.GetFieldByName("Res", out Res );
                // These three columns belong only to this table. The shared names are resolved
                // against BarracksUP rather than AcademyUP, so use this class's fields only with
                // BarracksUP rows.
                exlData.GetFieldByName("TrainingSpeed", out TrainingSpeed);
                exlData.GetFieldByName("TroopDefense_Bonus", out TroopDefense_Bonus);
                exlData.GetFieldByName("TrainingSpeedText", out TrainingSpeedText);
            }
        }
        /// <summary>
        /// Read-only keys for GetRowField, not cell values.
        /// </summary>
        public static readonly int ID;
        public static readonly int NeedBuilding_1;
        public static readonly int NeedBuilding_1_1v;
        public static readonly int NeedBuilding_2;
        public static readonly int NeedBuilding_2_1v;
        public static readonly int NeedStone;
        public static readonly int NeedWood;
        public static readonly int NeedOre;
        public static readonly int NeedFood;
        public static readonly int HeroXp;
        public static readonly int Power;
        public static readonly int OriginalTime;
        public static readonly int Res;
        public static readonly int TrainingSpeed;
        public static readonly int TroopDefense_Bonus;
        public static readonly int TrainingSpeedText;
    }
