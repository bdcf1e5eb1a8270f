/*
 * Holds static column indices for the AcademyUP table held by ExlDataMgr. The static constructor
 * runs once, on first use of the class. It asks the table for each named column and stores the
 * result in a read-only field. Callers pass that field to a row's GetRowField.
 */
using System.Xml.Serialization;

    public class ExlField_AcademyUP
    {
        static ExlField_AcademyUP()
        {
            ExlData exlData = ExlDataMgr.AcademyUP;
            // If ExlDataMgr.AcademyUP is still null when the class is first touched, every index
            // keeps its default 0 for the rest of the run. Readonly statics can only be set here,
            // so the table must be loaded before this class is used.
            if (exlData != null)
            {
                exlData.GetFieldByName("ID", out ID);
                exlData.GetFieldByName("NeedBuilding_1", out NeedBuilding_1);
                exlData.GetFieldByName("NeedBuilding_1_1v", out NeedBuilding_1_1v);
                exlData.GetFieldByName("NeedBuilding_2", out NeedBuilding_2);
                exlData.GetFieldByName("NeedBuilding_2_1v", out NeedBuilding_2_1v);
                exlData.GetFieldByName("NeedStone", out NeedStone);
                exlData.GetFieldByName("NeedWood", out NeedWood);
                exlData.GetFieldByName("NeedOre", out NeedOre);
                exlData.GetFieldByName("NeedFood", out NeedFood);
                exlData.GetFieldByName("HeroXp", out HeroXp);
                exlData.GetFieldByName("Power", out Power);
                exlData.GetFieldByName("OriginalTime", out OriginalTime);
                exlData.GetFieldByName("Res", out Res);
                exlData.GetFieldByName("ResearchSpeed", out ResearchSpeed);
                exlData.GetFieldByName("ResearchSpeedText", out ResearchSpeedText);
            }
        }
        /// <summary>
        /// Each field is a lookup key into a row, not a cell value. Read a value with
        /// GetRowField(ExlField_AcademyUP.ID) and similar calls.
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
        public static readonly int ResearchSpeed;
        public static readonly int ResearchSpeedText;
    }
