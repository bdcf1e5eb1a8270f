/// <summary>
/// Maps the pay reward table's columns and answers reward queries for a purchase. Most getters
/// shift the incoming PayID by 2000 before calling GetRowById. GetPay(string) and GetPayIdByGroupId
/// instead scan rows in order and return the first match, without any offset. Missing rows yield
/// the literal "null" for string results and 0 for numeric ones.
/// </summary>
public class ExlField_PayReward
{
    public static readonly int PayID;
    public static readonly int PayGroupID;
    public static readonly int Goods_ID;
    public static readonly int DealType;
    public static readonly int Pay;
    public static readonly int Effect;
    public static readonly int Heading;
    public static readonly int Pay_Should;
    public static readonly int Getgold;
    public static readonly int GetGift;
    public static readonly int Reward;
    public static readonly int Starting_time;
    public static readonly int Reward_ts;
    public static readonly int Res;
    public static readonly int CarrierR;
    public static readonly int Reward_cnd;
    public static readonly int Reward_cndnum;
    public static readonly int Reward_hour;
    public static readonly int Reward_limit;
    public static readonly int Reward_status;
    public static readonly int Reward_text;

    public static readonly int Reward_special;
    public static readonly int Reward_order;
    public static readonly int Reward_bonus;

    static ExlField_PayReward()
    {
        ExlData d = ExlDataMgr.PayReward;
        if (d != null)
        {
            d.GetFieldByName("PayID", out PayID);
            // PayGroupID is bound to the column named "PayGroup", the same header ExlField_Pay
            // uses.
            d.GetFieldByName("PayGroup", out PayGroupID);
            d.GetFieldByName("Goods_ID", out Goods_ID);
            d.GetFieldByName("DealType", out DealType);
            d.GetFieldByName("Pay", out Pay);
            d.GetFieldByName("Effect", out Effect);
            d.GetFieldByName("Heading", out Heading);
            d.GetFieldByName("Pay_Should", out Pay_Should);
            d.GetFieldByName("Getgold", out Getgold);
            d.GetFieldByName("GetGift", out GetGift);
            d.GetFieldByName("Reward", out Reward);
            d.GetFieldByName("Starting_time", out Starting_time);
            d.GetFieldByName("Reward_ts", out Reward_ts);
            d.GetFieldByName("Res", out Res);
            d.GetFieldByName("CarrierR", out CarrierR);
            d.GetFieldByName("Reward_cnd", out Reward_cnd);
            d.GetFieldByName("Reward_cndnum", out Reward_cndnum);
            d.GetFieldByName("Reward_hour", out Reward_hour);
            d.GetFieldByName("Reward_limit", out Reward_limit);
            d.GetFieldByName("Reward_status", out Reward_status);
            d.GetFieldByName("Reward_text", out Reward_text);

            d.GetFieldByName("Reward_special", out Reward_special);
            d.GetFieldByName("Reward_order", out Reward_order);
            d.GetFieldByName("Reward_bonus", out Reward_bonus);
        }
    }

    /// <summary>
    /// Returns the Pay column as an int: PayID 15, for example, becomes row ID 2015, and a missing
    /// row gives 0.
    /// </summary>
    public static int GetPay(int PayID)
    {
        //PayReward中ID规则：编辑器中PayID 加2000
        PayID += 2000;
        ExlRow r = ExlDataMgr.PayReward.GetRowById(PayID);
        if (r != null)
        {
            return (int)r.GetRowField(Pay);
        }

        return 0;
    }

    /// <summary>
    /// The same first-match text comparison on Goods_ID as the payment table's version, with no ID
    /// offset; string.Empty means no match.
    /// </summary>
    public static string GetPay(string GoodsID)
    {
        for (int i = 0; i < ExlDataMgr.PayReward.GetRowCount(); ++i)
        {
            ExlRow r = ExlDataMgr.PayReward.GetRowByIndex(i);
            if (r != null && r.GetRowField(Goods_ID).ToString() == GoodsID)
            {
                return r.GetRowField(Pay).ToString();
            }
        }
        return string.Empty;

    }

    public static string GetPay_GetGift(int PayID)
    {
        // The += changes only the method's local copy of the int parameter, so the caller's value
        // is untouched.
        PayID += 2000;
        ExlRow r = ExlDataMgr.PayReward.GetRowById(PayID);
        if (r != null)
        {
            return r.GetRowField(GetGift).ToString();
        }

        return "null";
    }

    public static string GetPay_GetGold(int PayID)
    {
        PayID += 2000;
        ExlRow r = ExlDataMgr.PayReward.GetRowById(PayID);
        if (r != null)
        {
            return r.GetRowField(Getgold).ToString();
        }

        return "null";
    }

    public static string GetHeading(int PayID)
    {
        PayID += 2000;
        ExlRow r = ExlDataMgr.PayReward.GetRowById(PayID);
        if (r != null)
        {
            return r.GetRowField(Heading).ToString();
        }

        return "null";
    }

    /// <summary>
    /// The end time comes from the Reward_ts column and is returned as text with no parsing.
    /// </summary>
    public static string GetEndTime(int PayID)
    {
        PayID += 2000;
        ExlRow r = ExlDataMgr.PayReward.GetRowById(PayID);
        if (r != null)
        {
            return r.GetRowField(Reward_ts).ToString();
        }

        return "null";
    }

    public static string Get_Res(int PayID)
    {
        PayID += 2000;
        ExlRow r = ExlDataMgr.PayReward.GetRowById(PayID);
        if (r != null)
        {
            return r.GetRowField(Res).ToString();
        }

        return "null";
    }

    /// <summary>
    /// Returns the Reward column as unparsed text; interpreting its format is left to the caller.
    /// </summary>
    public static string Get_Reward(int PayID)
    {
        PayID += 2000;
        ExlRow r = ExlDataMgr.PayReward.GetRowById(PayID);
        if (r != null)
        {
            return r.GetRowField(Reward).ToString();
        }

        return "null";
    }

    /// <summary>
    /// Returns the PayID column of the first row in the group as stored, or 0 when no row matches;
    /// no 2000 offset is added or removed here.
    /// </summary>
    public static int GetPayIdByGroupId(int groupId)
    {
        for (int i = 0; i < ExlDataMgr.PayReward.GetRowCount(); ++i)
        {
            ExlRow r = ExlDataMgr.PayReward.GetRowByIndex(i);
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
}
