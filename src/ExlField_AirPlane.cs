/*
 * Maps the AirPlane table's columns to static indices and offers lookups by plane id. The static
 * constructor resolves every index once from ExlDataMgr.AirPlane. Each getter then fetches the row
 * with GetRowById and reads one column through the stored index. Name and tip getters pass the
 * cell through ExlDataMgr.GetTranslation, while resource and type getters return it raw. An
 * unknown id gives null, an empty string, 0 or 50, depending on the getter.
 */
using System.Xml.Serialization;

    public class ExlField_AirPlane
    {
        static ExlField_AirPlane()
        {
            ExlData exlData = ExlDataMgr.AirPlane;
            // A null table here leaves every index at 0 permanently, because readonly statics can
            // be assigned only in this constructor. ExlDataMgr.AirPlane must be loaded before any
            // member of this class is touched.
            if (exlData != null)
            {
                exlData.GetFieldByName("PlaneID", out PlaneID);
                exlData.GetFieldByName("NextID", out NextID);
                exlData.GetFieldByName("PlaneTypeID", out PlaneTypeID);
                exlData.GetFieldByName("PlaneType", out PlaneType);
                exlData.GetFieldByName("PlaneTypeName", out PlaneTypeName);
                exlData.GetFieldByName("PlaneName", out PlaneName);
                exlData.GetFieldByName("EquipTip", out EquipTip);
                exlData.GetFieldByName("PlaneQuality", out PlaneQuality);
                exlData.GetFieldByName("PlaneStart", out PlaneStart);
                exlData.GetFieldByName("Level_Max", out Level_Max);
                exlData.GetFieldByName("PlaneLevel", out PlaneLevel);
                exlData.GetFieldByName("PlaneNum_1", out PlaneNum_1);
                exlData.GetFieldByName("PlaneNum_2", out PlaneNum_2);
                exlData.GetFieldByName("AttackNum_1", out AttackNum_1);
                exlData.GetFieldByName("AttackNum_2", out AttackNum_2);
                exlData.GetFieldByName("AttackType", out AttackType);
                exlData.GetFieldByName("MaxNum", out MaxNum);
                exlData.GetFieldByName("AttackWay", out AttackWay);
                exlData.GetFieldByName("Buff_DataID", out Buff_DataID);
                exlData.GetFieldByName("Buff_Activate", out Buff_Activate);
                exlData.GetFieldByName("Buff_Quality", out Buff_Quality);
                exlData.GetFieldByName("Need_Material", out Need_Material);
                exlData.GetFieldByName("Material_Num", out Material_Num);
                exlData.GetFieldByName("Need_Item", out Need_Item);
                exlData.GetFieldByName("Item_Num", out Item_Num);
                exlData.GetFieldByName("Need_Time", out Need_Time);
                exlData.GetFieldByName("Res", out Res);
                exlData.GetFieldByName("WorldMarchAnimation", out WorldMarchAnimation);
                exlData.GetFieldByName("BeginTime", out BeginTime);
                exlData.GetFieldByName("IntervalTime", out IntervalTime);
                exlData.GetFieldByName("AnimResType", out AnimResType);
                exlData.GetFieldByName("AnimResPut", out AnimResPut);
                exlData.GetFieldByName("AnimResMaking", out AnimResMaking);
                exlData.GetFieldByName("AnimResMaked", out AnimResMaked);
                exlData.GetFieldByName("AnimResArgs", out AnimResArgs);
                exlData.GetFieldByName("ItemBoxID", out ItemBoxID);
                exlData.GetFieldByName("NeedUranium", out NeedUranium);
            }
        }

        /// <summary>
        /// Returns the PlaneType cell as untranslated text, or null for an unknown id.
        /// </summary>
        public static string GetAirPlaneType(int Id)
        {
            ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(Id);
            if (exlRow != null)
            {
                return exlRow.GetRowField(PlaneType).ToString();
            }
            return null;
        }

        /// <summary>
        /// The EquipTip cell goes through ExlDataMgr.GetTranslation and that result is returned. An
        /// unknown id gives null.
        /// </summary>
        public static string GetAirTip(int Id)
        {
            ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(Id);
            if (exlRow != null)
            {
                return ExlDataMgr.GetTranslation(exlRow.GetRowField(EquipTip).ToString());
            }
            return null;
        }

        /// <summary>
        /// Unlike the other string getters here, an unknown id yields string.Empty rather than
        /// null.
        /// </summary>
        public static string GetRes(int id)
        {
            ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById (id);
            if (exlRow != null){
                return exlRow.GetRowField(Res).ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads the WorldMarchAnimation column, not Res, and returns its text untranslated.
        /// </summary>
        public static string GetBattleRes(int id)
        {
            ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(id);
            if (exlRow != null)
            { 
                return exlRow.GetRowField(WorldMarchAnimation).ToString();
            }
            return null;
        }

        /// <summary>
        /// Returns the PlaneName cell after GetTranslation, or null when no row has this id.
        /// </summary>
        public static string GetPlaneName(int id) 
        {
            ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(id);
            if (exlRow != null)
            {
                return ExlDataMgr.GetTranslation(exlRow.GetRowField(PlaneName).ToString());
            }
            return null;
        }

        /// <summary>
        /// Linear growth: base AttackNum_1 plus AttackNum_2 per level, truncated toward zero by the
        /// outer int cast. The cells must be boxed exactly as int and float, or the unboxing casts
        /// throw. Example: base 100, growth 2.5, level 3 gives 100 + 7.5 = 107.5, returned as 107.
        /// </summary>
        public static int GetAirPlaneAttack(int id, int level) 
        {
            ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(id);
            if (exlRow != null)
            {
                return (int)((int)exlRow.GetRowField(AttackNum_1) + (float)exlRow.GetRowField(AttackNum_2) * level);
            }
            return 0;
        }
        
        /// <summary>
        /// Uses the same formula as GetAirPlaneAttack on the PlaneNum columns. Example: base 20,
        /// growth 1.5, level 5 gives 27.5, returned as 27; level 0 returns the base alone. An
        /// unknown id gives 0.
        /// </summary>
        public static int GetAirPlaneNum(int id, int level) 
        {
            ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(id);
            if (exlRow != null)
            {
                return (int)((int)exlRow.GetRowField(PlaneNum_1) + (float)exlRow.GetRowField(PlaneNum_2) * level);
            }
            return 0;
        }

        /// <summary>
        /// Returns 50 instead of 0 when the id is unknown. Otherwise it unboxes Level_Max, which
        /// must be a boxed int.
        /// </summary>
        public static int GetLevelMax(int id)
        {
            ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(id);
            if (exlRow != null)
            {
                return (int)exlRow.GetRowField(Level_Max);
            }
            return 50;
        }

        
        /// <summary>
        /// These are column indices to pass to ExlRow.GetRowField. AnimResMaked and AnimResMaking
        /// are declared in the reverse order of their assignment, which has no effect because each
        /// is set by its column name.
        /// </summary>
        public static readonly int PlaneID;
        public static readonly int NextID;
        public static readonly int PlaneTypeID;
        public static readonly int PlaneType;
        public static readonly int PlaneTypeName;
        public static readonly int PlaneName;
        public static readonly int EquipTip;
        public static readonly int PlaneQuality;
        public static readonly int PlaneStart;
        public static readonly int Level_Max;
        public static readonly int PlaneLevel;
        public static readonly int PlaneNum_1;
        public static readonly int PlaneNum_2;
        public static readonly int AttackNum_1;
        public static readonly int AttackNum_2;
        public static readonly int AttackType;
        public static readonly int MaxNum;
        public static readonly int AttackWay;
        public static readonly int Buff_DataID;
        public static readonly int Buff_Activate;
        public static readonly int Buff_Quality;
        public static readonly int Need_Material;
        public static readonly int Material_Num;
        public static readonly int Need_Item;
        public static readonly int Item_Num;
        public static readonly int Need_Time;
        public static readonly int Res;
        public static readonly int WorldMarchAnimation;
        public static readonly int BeginTime;
        public static readonly int IntervalTime;
        public static readonly int AnimResType;
        public static readonly int AnimResPut;
        public static readonly int AnimResMaked;
        public static readonly int AnimResMaking;
        public static readonly int AnimResArgs;
        public static readonly int ItemBoxID;
        public static readonly int NeedUranium;
    }
