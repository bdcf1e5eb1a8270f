/*
 * Resolves column indices for the AirPlaneMake table, whose rows are looked up by chip id. The
 * static constructor fills every index once from ExlDataMgr.AirPlaneMake. The two getters fetch a
 * row with GetRowById and read a single cell through those indices.
 */
using System.Xml.Serialization;

    public class ExlField_AirPlaneMake
    {
        static ExlField_AirPlaneMake()
        {
            ExlData exlData = ExlDataMgr.AirPlaneMake;
            // If the table is null at first access, all indices remain 0 for the whole run, and
            // the getters would read column 0.
            if (exlData != null)
            {
                exlData.GetFieldByName("ChipID", out ChipID);
                exlData.GetFieldByName("ChipType", out ChipType);
                exlData.GetFieldByName("UnlockBuildingID", out UnlockBuildingID);
                exlData.GetFieldByName("ChipName", out ChipName);
                exlData.GetFieldByName("ChipNum", out ChipNum);
                exlData.GetFieldByName("ChipQua", out ChipQua);
                exlData.GetFieldByName("ChipStart", out ChipStart);
                exlData.GetFieldByName("WayText", out WayText);
                exlData.GetFieldByName("MakePlaneID", out MakePlaneID);
                exlData.GetFieldByName("MakePlanePro", out MakePlanePro);
                exlData.GetFieldByName("OriginalTime", out OriginalTime);
                exlData.GetFieldByName("Sell", out Sell);
                exlData.GetFieldByName("Res", out Res);
                exlData.GetFieldByName("Need_Material", out Need_Material);
                exlData.GetFieldByName("Material_Num", out Material_Num);
                exlData.GetFieldByName("NeedUranium", out NeedUranium);
            }
        }

        /// <summary>
        /// Returns the plane id stored in this chip row's MakePlaneID cell, unboxed as int. It
        /// returns 0 when the chip id is unknown, so a real row holding 0 looks the same as a
        /// missing row.
        /// </summary>
        public static int GetMakePlaneID(int id)
        {
            ExlRow exlRow = ExlDataMgr.AirPlaneMake.GetRowById(id);
            if (exlRow != null)
            {
                return (int)exlRow.GetRowField(MakePlaneID);
            }
            return 0;
        }

        /// <summary>
        /// Returns the raw Res text, or null for an unknown id. ExlField_AirPlane.GetRes returns an
        /// empty string in that case instead.
        /// </summary>
        public static string GetRes(int id) 
        {
            ExlRow exlRow = ExlDataMgr.AirPlaneMake.GetRowById(id);
            if (exlRow != null)
            { 
                return exlRow.GetRowField(Res).ToString();
            }
            return null;
        }

        /// <summary>
        /// Read-only column indices, valid only for rows of the AirPlaneMake table.
        /// </summary>
        public static readonly int ChipID;
        public static readonly int ChipType;
        public static readonly int UnlockBuildingID;
        public static readonly int ChipName;
        public static readonly int ChipNum;
        public static readonly int ChipQua;
        public static readonly int ChipStart;
        public static readonly int WayText;
        public static readonly int MakePlaneID;
        public static readonly int MakePlanePro;
        public static readonly int OriginalTime;
        public static readonly int Sell;
        public static readonly int Res;
        public static readonly int Need_Material;
        public static readonly int Material_Num;
        public static readonly int NeedUranium;
    }
