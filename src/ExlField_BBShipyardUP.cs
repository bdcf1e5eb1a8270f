/*
 * Provides column indices for the BBShipyardUP table, resolved once by the static constructor from
 * ExlDataMgr.BBShipyardUP. Besides ID it carries BuildingID and Level columns. It lists up to
 * three cost resources and three boosts as type/amount column pairs, and adds three skill-unlock
 * and three info columns. Several fields are named differently from their columns, so the
 * constructor is the place to check which column backs an index.
 */
using System.Xml.Serialization;

    public class ExlField_BBShipyardUP
    {
        static ExlField_BBShipyardUP()
        {
            ExlData exlData = ExlDataMgr.BBShipyardUP;
            if (exlData != null)
            {
                exlData.GetFieldByName("ID", out ID);
                exlData.GetFieldByName("BuildingID", out BuildingId);
                exlData.GetFieldByName("Level", out Level);
                // The table has a single prerequisite: columns NeedBuilding and NeedBuildingLv,
                // stored under NeedBuilding_1 and NeedBuilding_1_lv.
                exlData.GetFieldByName("NeedBuilding", out NeedBuilding_1);
                exlData.GetFieldByName("NeedBuildingLv", out NeedBuilding_1_lv);
                exlData.GetFieldByName("NeedItem", out NeedItem);
                exlData.GetFieldByName("NeedItemNum", out NeedItemNum);
                // Resource pairs: NeedRes_n holds the resource and column NeedNum_n, stored as
                // NeedRes_nNum, holds its amount for the same n.
                exlData.GetFieldByName("NeedRes_1", out NeedRes_1);
                exlData.GetFieldByName("NeedNum_1", out NeedRes_1Num);
                exlData.GetFieldByName("NeedRes_2", out NeedRes_2 );
                exlData.GetFieldByName("NeedNum_2", out NeedRes_2Num );
                exlData.GetFieldByName("NeedRes_3", out NeedRes_3 );
                exlData.GetFieldByName("NeedNum_3", out NeedRes_3Num );
                exlData.GetFieldByName("Power", out Power );
                exlData.GetFieldByName("OriginalTime", out OriginalTime );
                // Boost pairs follow the same pattern: Boosts_n pairs with column Num_n, stored as
                // Boosts_nNum.
                exlData.GetFieldByName("Boosts_1", out Boosts_1);
                exlData.GetFieldByName("Num_1", out Boosts_1Num);
                exlData.GetFieldByName("Boosts_2", out Boosts_2);
                exlData.GetFieldByName("Num_2", out Boosts_2Num);
                exlData.GetFieldByName("Boosts_3", out Boosts_3);
                exlData.GetFieldByName("Num_3", out Boosts_3Num);
                // The skill-unlock and info columns are numbered 1 to 3 in parallel with each
                // other.
                exlData.GetFieldByName("UnlockSkill_1", out UnlockSkill_1);
                exlData.GetFieldByName("UnlockSkill_2", out UnlockSkill_2);
                exlData.GetFieldByName("UnlockSkill_3", out UnlockSkill_3);
                exlData.GetFieldByName("Info_1", out Info_1);
                exlData.GetFieldByName("Info_2", out Info_2);
                exlData.GetFieldByName("Info_3", out Info_3);
            }
        }
        /// <summary>
        /// All indices keep 0 if ExlDataMgr.BBShipyardUP was null when the class was first used.
        /// </summary>
        public static readonly int ID;
        public static readonly int BuildingId;
        public static readonly int Level;
        public static readonly int NeedBuilding_1;
        public static readonly int NeedBuilding_1_lv;
        public static readonly int NeedItem;
        public static readonly int NeedItemNum;
        public static readonly int NeedRes_1;
        public static readonly int NeedRes_1Num;
        public static readonly int NeedRes_2;
        public static readonly int NeedRes_2Num;
        public static readonly int NeedRes_3;
        public static readonly int NeedRes_3Num;
        public static readonly int Power;
        public static readonly int OriginalTime;
        public static readonly int Boosts_1;
        public static readonly int Boosts_1Num;
        public static readonly int Boosts_2;
        public static readonly int Boosts_2Num;
        public static readonly int Boosts_3;
        public static readonly int Boosts_3Num;
        public static readonly int UnlockSkill_1;
        public static readonly int UnlockSkill_2;
        public static readonly int UnlockSkill_3;
        public static readonly int Info_1;
        public static readonly int Info_2;
        public static readonly int Info_3;
    }
