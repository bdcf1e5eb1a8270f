/*
 * Resolves the column keys of the CVData table once, then offers lookups that fetch a row by id
 * and turn its cells into text, resource ids, prices and level-scaled stats. The static
 * constructor fills the keys from ExlDataMgr.CVData. Every getter later fetches the row again
 * through ExlDataMgr.CVData.GetRowById and reads cells with those keys, so the table must be
 * loaded before the class is first used. An id with no row gives a neutral result (empty string,
 * 0, or -1 for quality). Most cells are read by parsing their text, so a cell whose text doesn't
 * fit int or float throws. Flag textures are loaded from GameAssetCache by country code.
 */
using UnityEngine;

/// <summary>
/// Static only. The readonly int fields are column keys, not cell values; the getters pass them to
/// ExlRow.GetRowField to read one cell of a row.
/// </summary>
public class ExlField_CVData
{
    /// <summary>
    /// The members carry explicit, non-contiguous numbers. Anything that stores or compares them as
    /// ints depends on those exact numbers, so members may be reordered but never renumbered.
    /// </summary>
    public enum CVBuffer
    {
        SpeedBuffer = 4,
        LoadBuffer = 5,
        GatherBuffer = 12,
        DefendBuffer = 2,
        HealthBuffer = 3,
        Commondbuffer = 11,
    }

    /// <summary>
    /// Some fields read a column with another name in the constructor (PieceID, SquareRes,
    /// Description, Special, Num_n, PlaneCountry), so trace a table header by the string, not by
    /// the field name.
    /// </summary>
    public static readonly int CVImageID;
    public static readonly int NextCVID;
    public static readonly int CVPieceID;
    public static readonly int CVPieceNum;
    public static readonly int CVSale;
    public static readonly int HeadRes;
    public static readonly int BodyRes;
    public static readonly int SquareResId;
    public static readonly int CVName;
    public static readonly int CVDescription;
    public static readonly int CVSpecial;        // 特色
    public static readonly int SpecialBoostID_1;        //特色ID_1
    public static readonly int SpecialBoostVal_1;        //值
    public static readonly int SpecialBoostID_2;        //特色ID_2
    public static readonly int SpecialBoostVal_2;        //值
    public static readonly int SpecialBoostID_3;        //特色ID_3
    public static readonly int SpecialBoostVal_3;
    public static readonly int CVQuality;        // 品质
    public static readonly int CVCountry;        // 国家
    public static readonly int QualityPre;
    /// <summary>
    /// HP uses the A, B and C columns in a quadratic in GetHpRealValue. Defence, command, speed,
    /// cargo and gather use their X and J columns together with QualityPre.
    /// </summary>
    public static readonly int CV_HP_A;
    public static readonly int CV_HP_B;
    public static readonly int CV_HP_C;
    public static readonly int CV_HP_Z;
    public static readonly int CVDef_X;
    public static readonly int CVDef_J;
    public static readonly int CVDef_Z;
    public static readonly int Command_X;
    public static readonly int Command_J;
    public static readonly int Command_Z;
    public static readonly int Speed_X;
    public static readonly int Speed_J;
    public static readonly int Speed_Z;
    public static readonly int Cargo_X;
    public static readonly int Cargo_J;
    public static readonly int Cargo_Z;
    public static readonly int Gather_X;
    public static readonly int Gather_J;
    public static readonly int Gather_Z;
    public static readonly int AnimResMaked;
    public static readonly int AnimResArgs;
    public static readonly int BuyWay;
    public static readonly int GoldPrice;
    public static readonly int Goods_ID;
    public static readonly int GetNum;
    public static readonly int BaseLevel;
    public static readonly int NextCVItemID;
    public static readonly int NextCVItemNum;
    public static readonly int sort;

    static ExlField_CVData()
    {
        ExlData meta = ExlDataMgr.CVData;

        // With a null table, every key stays 0 for the life of the process, because this
        // constructor never runs a second time.
        if (meta != null)
        {
            meta.GetFieldByName("CVImageID", out CVImageID);
            meta.GetFieldByName("NextCVID", out NextCVID);
            // The PieceID column fills CVPieceID, and the Num_1 to Num_3 columns below fill the
            // SpecialBoostVal fields that pair with the SpecialBoostID of the same number.
            meta.GetFieldByName("PieceID", out CVPieceID);
            meta.GetFieldByName("PieceNum", out CVPieceNum);
            meta.GetFieldByName("CVSale", out CVSale);
            meta.GetFieldByName("HeadRes", out HeadRes);
            meta.GetFieldByName("BodyRes", out BodyRes);
            meta.GetFieldByName("SquareRes", out SquareResId);
            meta.GetFieldByName("CVName", out CVName);
            meta.GetFieldByName("Description", out CVDescription);
            meta.GetFieldByName("Special", out CVSpecial);
            meta.GetFieldByName("SpecialBoostID_1", out SpecialBoostID_1);
            meta.GetFieldByName("Num_1", out SpecialBoostVal_1);
            meta.GetFieldByName("SpecialBoostID_2", out SpecialBoostID_2);
            meta.GetFieldByName("Num_2", out SpecialBoostVal_2);
            meta.GetFieldByName("SpecialBoostID_3", out SpecialBoostID_3);
            meta.GetFieldByName("Num_3", out SpecialBoostVal_3);
            meta.GetFieldByName("CVQuality", out CVQuality);
            meta.GetFieldByName("PlaneCountry", out CVCountry);
            meta.GetFieldByName("QualityPre", out QualityPre);
            meta.GetFieldByName("CV_HP_A", out CV_HP_A);
            meta.GetFieldByName("CV_HP_B", out CV_HP_B);
            meta.GetFieldByName("CV_HP_C", out CV_HP_C);
            meta.GetFieldByName("CV_HP_Z", out CV_HP_Z);
            meta.GetFieldByName("CVDef_X", out CVDef_X);
            meta.GetFieldByName("CVDef_J", out CVDef_J);
            meta.GetFieldByName("CVDef_Z", out CVDef_Z);
            meta.GetFieldByName("Command_X", out Command_X);
            meta.GetFieldByName("Command_J", out Command_J);
            meta.GetFieldByName("Command_Z", out Command_Z);
            meta.GetFieldByName("Speed_X", out Speed_X);
            meta.GetFieldByName("Speed_J", out Speed_J);
            meta.GetFieldByName("Speed_Z", out Speed_Z);
            meta.GetFieldByName("Cargo_X", out Cargo_X);
            meta.GetFieldByName("Cargo_J", out Cargo_J);
            meta.GetFieldByName("Cargo_Z", out Cargo_Z);
            meta.GetFieldByName("Gather_X", out Gather_X);
            meta.GetFieldByName("Gather_J", out Gather_J);
            meta.GetFieldByName("Gather_Z", out Gather_Z);
            meta.GetFieldByName("AnimResMaked", out AnimResMaked);
            meta.GetFieldByName("AnimResArgs", out AnimResArgs);
            meta.GetFieldByName("BuyWay", out BuyWay);
            meta.GetFieldByName("GoldPrice", out GoldPrice);
            meta.GetFieldByName("Goods_ID", out Goods_ID);
            meta.GetFieldByName("GetNum", out GetNum);
            meta.GetFieldByName("BaseLevel", out BaseLevel);
            meta.GetFieldByName("NextCVItemID", out NextCVItemID);
            meta.GetFieldByName("NextCVItemNum", out NextCVItemNum);
            meta.GetFieldByName("sort", out sort);
        }
    }

    /// <summary>
    /// Returns the HeadRes cell's text as stored, or an empty string when the id has no row.
    /// </summary>
    public static string GetHeadRes(int CVid)
    {
        string HeadResStr = string.Empty;

        ExlRow rd = ExlDataMgr.CVData.GetRowById(CVid);
        if (rd != null)
        {
            HeadResStr = rd.GetRowField(HeadRes).ToString();
        }

        return HeadResStr;
    }

    /// <summary>
    /// Same pattern as GetHeadRes, reading the BodyRes column.
    /// </summary>
    public static string GetBodyRes(int CVid)
    {
        string bodyResStr = string.Empty;

        ExlRow rd = ExlDataMgr.CVData.GetRowById(CVid);
        if (rd != null)
        {
            bodyResStr = rd.GetRowField(BodyRes).ToString();
        }

        return bodyResStr;
    }

    /// <summary>
    /// Parses the cell's text as an int, so the SquareRes column must hold a whole number. A return
    /// of 0 means the id has no row.
    /// </summary>
    public static int GetSquareResId(int CVid)
    {
        int sResId = 0;

        ExlRow rd = ExlDataMgr.CVData.GetRowById(CVid);
        if (rd != null)
        {
            sResId = int.Parse(rd.GetRowField(SquareResId).ToString());
        }

        return sResId;
    }

    /// <summary>
    /// The cell's text goes through ExlDataMgr.GetTranslation, so the result is the translated
    /// form, not the raw cell. An unknown id gives an empty string.
    /// </summary>
    public static string GetName(int CVID)
    {
        string cvName = string.Empty;

        ExlRow rd = ExlDataMgr.CVData.GetRowById(CVID);
        if (rd != null)
        {
            cvName = ExlDataMgr.GetTranslation(rd.GetRowField(CVName).ToString());
        }
        return cvName;
    }

    /// <summary>
    /// Returns -1 for an unknown id so it can't be confused with a real quality. The cell is read
    /// with a direct cast rather than by parsing its text, as most other getters do.
    /// </summary>
    public static int GetQuality(int CVID)
    {
        int Quality = -1;
        ExlRow rd = ExlDataMgr.CVData.GetRowById(CVID);
        if (rd != null)
        {
            Quality = (int)(rd.GetRowField(CVQuality));
        }
        return Quality;
    }

    /// <summary>
    /// Maps country codes 1 to 12 each to one fixed texture path and returns null for any other
    /// code, including 0 and negatives. Every branch passes the same three true flags to
    /// GameAssetCache.LoadTexture, so a new code only needs another branch with its path.
    /// </summary>
    public static Texture GetCountryBanner(int country)
    {
        Texture tex = null;

        if (country == 1)
        {
            tex = GameAssetCache.LoadTexture("Textures/Flag/TY-guoqi_meiguo", true, true, true);
        }
        else if (country == 2)
        {
            tex = GameAssetCache.LoadTexture("Textures/Flag/TY_yingguo_01", true, true, true);
        }
        else if (country == 3)
        {
            tex = GameAssetCache.LoadTexture("Textures/Flag/TY_deguo_01", true, true, true);
        }
        else if (country == 4)
        {
            tex = GameAssetCache.LoadTexture("Textures/Flag/TY_faguo_01", true, true, true);
        }
        else if (country == 5)
        {
            tex = GameAssetCache.LoadTexture("Textures/Flag/TY_yidali_01", true, true, true);
        }
        else if (country == 6)
        {
            tex = GameAssetCache.LoadTexture("Textures/Flag/TY_riben_01", true, true, true);
        }
        else if (country == 7)
        {
            tex = GameAssetCache.LoadTexture("Textures/Flag/TY_zhongguo_01", true, true, true);
        }
        else if (country == 8)
        {
            tex = GameAssetCache.LoadTexture("Textures/Flag/TY_eluosi_01", true, true, true);
        }
        else if (country == 9)
        {
            tex = GameAssetCache.LoadTexture("Textures/Flag/TY_yindu_01", true, true, true);
        }
        else if (country == 10)
        {
            tex = GameAssetCache.LoadTexture("Textures/Flag/TY_baxi_01", true, true, true);
        }
        else if (country == 11)
        {
            tex = GameAssetCache.LoadTexture("Textures/Flag/TY_taiguo_01", true, true, true);
        }
        else if (country == 12)
        {
            tex = GameAssetCache.LoadTexture("Textures/Flag/TY_nanfei_01", true, true, true);
        }

        return tex;
    }

    /// <summary>
    /// Returns 0 both for an unknown id and when the formula itself gives 0, so callers can't tell
    /// the two apart.
    /// </summary>
    public static int GetHpRealValue(int id, int lv)
    {
        int r = 0;
        ExlRow rd = ExlDataMgr.CVData.GetRowById(id);
        if (rd == null)
        {
            return 0;
        }
        float propor = float.Parse(rd.GetRowField(QualityPre).ToString());
        int cvHpA = int.Parse(rd.GetRowField(CV_HP_A).ToString());
        int cvHpB = int.Parse(rd.GetRowField(CV_HP_B).ToString());
        int cvHpC = int.Parse(rd.GetRowField(CV_HP_C).ToString());
        // Integer quadratic in level. For example, with A=2, B=30, C=500 and lv=10: 2*100 - 30*10
        // + 500 = 400.
        r = cvHpA * lv * lv - cvHpB * lv + cvHpC;
        return r;
    }

    /// <summary>
    /// Base J plus X times the square of the level, scaled by QualityPre, with X and QualityPre
    /// parsed as floats.
    /// </summary>
    public static int GetDefRealValue(int id, int lv)
    {
        float r = 0;
        ExlRow rd = ExlDataMgr.CVData.GetRowById(id);
        if (rd == null)
        {
            return 0;
        }
        float propor = float.Parse(rd.GetRowField(QualityPre).ToString());
        float fDef = float.Parse(rd.GetRowField(CVDef_X).ToString());
        int iDef = int.Parse(rd.GetRowField(CVDef_J).ToString());
        // For example, J=50, X=0.5, lv=10 and QualityPre=1.2 give 50 + 0.5*10*10*1.2 = 110. The
        // int cast then truncates, so 110.9 would also give 110.
        r = iDef + fDef * lv * lv * propor;
        return (int)r;
    }

    /// <summary>
    /// Linear in level instead of quadratic: J plus X times level times QualityPre, truncated to
    /// int.
    /// </summary>
    public static int GetCommandRealValue(int id, int lv)
    {
        float r = 0;
        ExlRow rd = ExlDataMgr.CVData.GetRowById(id);
        if (rd == null)
        {
            return 0;
        }
        float propor = float.Parse(rd.GetRowField(QualityPre).ToString());
        float fcommand = float.Parse(rd.GetRowField(Command_X).ToString());
        int icommand = int.Parse(rd.GetRowField(Command_J).ToString());
        // For example, J=20, X=1.5, lv=10 and QualityPre=1.2 give 20 + 1.5*10*1.2 = 38.
        r = icommand + fcommand * lv * propor;
        return (int)r;
    }

    /// <summary>
    /// Same linear shape as GetCommandRealValue, but both Speed_X and Speed_J are parsed as ints,
    /// so a fractional value in either column throws. For example, J=100, X=2, lv=5 and
    /// QualityPre=1.5 give 100 + 2*5*1.5 = 115.
    /// </summary>
    public static int GetSpeedRealValue(int id, int lv)
    {
        float r = 0;
        ExlRow rd = ExlDataMgr.CVData.GetRowById(id);
        if (rd == null)
        {
            return 0;
        }
        float propor = float.Parse(rd.GetRowField(QualityPre).ToString());
        int SpeedX = int.Parse(rd.GetRowField(Speed_X).ToString());
        int SpeedJ = int.Parse(rd.GetRowField(Speed_J).ToString());
        r = SpeedJ + SpeedX * lv * propor;
        return (int)r;
    }

    /// <summary>
    /// Same linear shape as GetSpeedRealValue, reading the Cargo_X and Cargo_J columns; both must
    /// hold whole numbers.
    /// </summary>
    public static int GetLoadRealValue(int id, int lv)
    {
        float r = 0;
        ExlRow rd = ExlDataMgr.CVData.GetRowById(id);
        if (rd == null)
        {
            return 0;
        }
        float propor = float.Parse(rd.GetRowField(QualityPre).ToString());
        int LoadX = int.Parse(rd.GetRowField(Cargo_X).ToString());
        int LoadJ = int.Parse(rd.GetRowField(Cargo_J).ToString());
        r = LoadJ + LoadX * lv * propor;
        return (int)r;
    }

    /// <summary>
    /// Same linear shape again, reading the Gather_X and Gather_J columns.
    /// </summary>
    public static int GetGatherRealValue(int id, int lv)
    {
        float r = 0;
        ExlRow rd = ExlDataMgr.CVData.GetRowById(id);
        if (rd == null)
        {
            return 0;
        }
        float propor = float.Parse(rd.GetRowField(QualityPre).ToString());
        int GatherX = int.Parse(rd.GetRowField(Gather_X).ToString());
        int jGatherJ = int.Parse(rd.GetRowField(Gather_J).ToString());
        r = jGatherJ + GatherX * lv * propor;
        return (int)r;
    }

    /// <summary>
    /// Sums the values of every special boost slot whose id equals boostId. For example, with slots
    /// (4,10), (12,5) and (4,3): boostId 4 gives 13, 12 gives 5, and 7 gives 0.
    /// </summary>
    public static int GetAddBuffer(int id, int boostId)
    {
        int effect = 0;
        // This check comes before the row lookup, so a slot holding 0 or a negative id can never
        // contribute, even if its id would match.
        if (boostId <= 0)
        {
            return effect;
        }
        ExlRow rd = ExlDataMgr.CVData.GetRowById(id);
        if (rd == null)
        {
            return 0;
        }
        int boog1ID = (int)rd.GetRowField(SpecialBoostID_1);
        int boog2ID = (int)rd.GetRowField(SpecialBoostID_2);
        int boog3ID = (int)rd.GetRowField(SpecialBoostID_3);
        int boog1Val = (int)rd.GetRowField(SpecialBoostVal_1);
        int boog2Val = (int)rd.GetRowField(SpecialBoostVal_2);
        int boog3Val = (int)rd.GetRowField(SpecialBoostVal_3);
        // Three separate ifs, not else-if: when the same id appears in more than one slot, each
        // slot's value is added.
        if (boostId == boog1ID)
        {
            effect += boog1Val;
        }

        if (boostId == boog2ID)
        {
            effect += boog2Val;
        }

        if (boostId == boog3ID)
        {
            effect += boog3Val;
        }
        return effect;
    }

    /// <summary>
    /// BuyWay 1 gives the gold price formatted by GameCoinUtil.ToQianFenHaoString. BuyWay 2 passes
    /// the Goods_ID text to ExlField_PayReward.GetPay. Any other way, or an unknown id, gives an
    /// empty string.
    /// </summary>
    public static string GetReceiveCVPrice(int infoId)
    {
        string goldOrPayment = string.Empty;
        ExlRow current = ExlDataMgr.CVData.GetRowById(infoId);
        if (current != null)
        {
            int buyWay = int.Parse(current.GetRowField(BuyWay).ToString());
            if (buyWay == 1)
            {
                goldOrPayment = GameCoinUtil.ToQianFenHaoString(int.Parse(current.GetRowField(GoldPrice).ToString()));
            }
            else if (buyWay == 2)
            {
                string payid = current.GetRowField(Goods_ID).ToString();
                goldOrPayment = ExlField_PayReward.GetPay(payid);
            }
        }

        return goldOrPayment;
    }

    /// <summary>
    /// Returns the Goods_ID text whatever BuyWay is, or an empty string for an unknown id.
    /// </summary>
    public static string GetPayIDbyCVID(int infoId)
    {
        string pid = string.Empty;
        ExlRow current = ExlDataMgr.CVData.GetRowById(infoId);
        if (current != null)
        {
            pid = current.GetRowField(Goods_ID).ToString();
        }

        return pid;
    }

    /// <summary>
    /// Gives the raw GoldPrice number only when BuyWay is 1. An unknown id and a non-gold way both
    /// give 0.
    /// </summary>
    public static int GetReceiveCVPriceGold(int infoId)
    {
        int gold = 0;
        ExlRow current = ExlDataMgr.CVData.GetRowById(infoId);
        if (current != null)
        {
            int buyWay = int.Parse(current.GetRowField(BuyWay).ToString());
            if (buyWay == 1)
            {
                gold = int.Parse(current.GetRowField(GoldPrice).ToString());
            }
        }
        return gold;
    }

    /// <summary>
    /// Returns 0 for an unknown id, a value distinct from the 1 and 2 that the price getters act
    /// on.
    /// </summary>
    public static int GetCvBuyWay(int CVID)
    {
        int buyWay = 0;

        ExlRow current = ExlDataMgr.CVData.GetRowById(CVID);
        if (current != null)
        {
            buyWay = int.Parse(current.GetRowField(BuyWay).ToString());
        }
        return buyWay;
    }
}
