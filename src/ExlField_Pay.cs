/// <summary>
/// Maps the payment table's columns and answers purchase queries either by row ID or by scanning
/// rows. The ID-based getters pass the PayID straight to GetRowById and return the literal "null"
/// or -1 when the row is missing. The scan-based ones walk the rows from index 0 and stop at the
/// first match, so row order decides ties. All of them read through the column indices set once in
/// the static constructor.
/// </summary>
public class ExlField_Pay
{
    public static readonly int PayID;
    public static readonly int PayGroupID;
    public static readonly int Goods_ID;
    public static readonly int DealType;
    public static readonly int Pay;
    public static readonly int Getgold;
    public static readonly int GetGift;
    public static readonly int Bouns_f;
    public static readonly int Limit;
    public static readonly int Hot;

    public static readonly int bouns_d;
    public static readonly int bouns_d_ts;
    public static readonly int Res;

    static ExlField_Pay()
    {
        ExlData d = ExlDataMgr.Pay;
        if (d != null)
        {
            d.GetFieldByName("PayID", out PayID);
            // The PayGroupID field takes the index of the column named "PayGroup".
            d.GetFieldByName("PayGroup", out PayGroupID);
            d.GetFieldByName("Goods_ID", out Goods_ID);
            d.GetFieldByName("DealType", out DealType);
            d.GetFieldByName("Pay", out Pay);
            d.GetFieldByName("Getgold", out Getgold);
            d.GetFieldByName("GetGift", out GetGift);
            d.GetFieldByName("Bouns_f", out Bouns_f);
            d.GetFieldByName("Limit", out Limit);
            d.GetFieldByName("Hot", out Hot);

            d.GetFieldByName("bouns_d", out bouns_d);
            d.GetFieldByName("bouns_d_ts", out bouns_d_ts);
            d.GetFieldByName("Res", out Res);
        }
    }

    public static string GetPay(string GoodsID)
    {
        // Linear search in which Goods_ID is compared as text with ordinal, case-sensitive string
        // equality; the first matching row's Pay value is returned, and string.Empty means no row
        // matched.
        for (int i = 0; i < ExlDataMgr.Pay.GetRowCount(); ++i)
        {
            ExlRow r = ExlDataMgr.Pay.GetRowByIndex(i);
            if (r != null && r.GetRowField(Goods_ID).ToString() == GoodsID)
            {
                return r.GetRowField(Pay).ToString();
            }
        }
        return string.Empty;

    }

    public static string GetPay_GetGift(int PayID)
    {
        ExlRow r = ExlDataMgr.Pay.GetRowById(PayID);
        if (r != null)
        {
            return r.GetRowField(GetGift).ToString();
        }

        return "null";
    }

    public static string GetPay_GetGold(int PayID)
    {
        ExlRow r = ExlDataMgr.Pay.GetRowById(PayID);
        if (r != null)
        {
            return r.GetRowField(Getgold).ToString();
        }

        return "null";
    }

    public static string Get_Res(int PayID)
    {
        ExlRow r = ExlDataMgr.Pay.GetRowById(PayID);
        if (r != null)
        {
            return r.GetRowField(Res).ToString();
        }

        return "null";
    }

    /// <summary>
    /// Returns the PayID of the first row in the given group, or 0 when none is found, so a 0
    /// result cannot be told apart from a stored PayID of 0.
    /// </summary>
    public static int GetPayIdByGroupId(int groupId)
    {
        for (int i = 0; i < ExlDataMgr.Pay.GetRowCount(); ++i)
        {
            ExlRow r = ExlDataMgr.Pay.GetRowByIndex(i);
            if (r != null)
            {
                if ((int)r.GetRowField(PayGroupID) == groupId)
                {
                    return (int)r.GetRowField(PayID);
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Both the group and the deal type must match; the first such row is returned, and null
    /// otherwise.
    /// </summary>
    public static ExlRow GetPayRowByGroupIdAndType(int groupId, int dealType)
    {
        for (int i = 0; i < ExlDataMgr.Pay.GetRowCount(); ++i)
        {
            ExlRow r = ExlDataMgr.Pay.GetRowByIndex(i);
            if (r != null)
            {
                if ((int)r.GetRowField(PayGroupID) == groupId && (int)r.GetRowField(DealType) == dealType)
                {
                    return r;
                }
            }
        }

        return null;
    }

    public static int GetLimit(int PayID)
    {
        ExlRow r = ExlDataMgr.Pay.GetRowById(PayID);
        if (r != null)
        {
            return (int)r.GetRowField(Limit);
        }
        // -1 marks a missing row and keeps it distinct from a stored limit of 0.
        return -1;
    }
}
