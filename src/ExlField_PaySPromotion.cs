/// <summary>
/// Maps the sale promotion table, whose headers are lower-case names such as "promotion_id" and
/// "item_count", onto SP_ indices, and reads one column of a promotion row per call. Each getter
/// fetches the row by promotion ID and returns 0 when it is missing, which cannot be told apart
/// from a stored 0.
/// </summary>
public class ExlField_PaySPromotion
{
    public static readonly int ID;
    public static readonly int SP_Currency;
    public static readonly int SP_ItemId;
    public static readonly int SP_ItemCount;
    public static readonly int SP_OrginalAmount;
    public static readonly int SP_Amount;

    static ExlField_PaySPromotion()
    {
        // The data comes from ExlDataMgr.SalePromotion, even though the class name says
        // PaySPromotion.
        ExlData d = ExlDataMgr.SalePromotion;
        if (d != null)
        {
            // ID holds the index of the "promotion_id" column, which is also the key that
            // GetRowById uses below.
            d.GetFieldByName("promotion_id", out ID);
            d.GetFieldByName("currency", out SP_Currency);
            d.GetFieldByName("item_id", out SP_ItemId);
            d.GetFieldByName("item_count", out SP_ItemCount);
            d.GetFieldByName("orginal_amount", out SP_OrginalAmount);
            d.GetFieldByName("amount", out SP_Amount);
        }
    }

    public static int GetSPCurrency(int promotionId)
    {
        ExlRow r = ExlDataMgr.SalePromotion.GetRowById(promotionId);
        if (r != null)
        {
            return (int)r.GetRowField(SP_Currency);
        }

        return 0;
    }

    public static int GetSPItemId(int promotionId)
    {
        ExlRow r = ExlDataMgr.SalePromotion.GetRowById(promotionId);
        if (r != null)
        {
            return (int)r.GetRowField(SP_ItemId);
        }

        return 0;
    }

    public static int GetSPItemCount(int promotionId)
    {
        ExlRow r = ExlDataMgr.SalePromotion.GetRowById(promotionId);
        if (r != null)
        {
            return (int)r.GetRowField(SP_ItemCount);
        }

        return 0;
    }

    /// <summary>
    /// Returns float, unlike the other getters here, which all return int.
    /// </summary>
    public static float GetSPOrginalAmount(int promotionId)
    {
        ExlRow r = ExlDataMgr.SalePromotion.GetRowById(promotionId);
        if (r != null)
        {
            return (float)r.GetRowField(SP_OrginalAmount);
        }

        return 0;
    }

    public static int GetSPAmount(int promotionId)
    {
        ExlRow r = ExlDataMgr.SalePromotion.GetRowById(promotionId);
        if (r != null)
        {
            return (int)r.GetRowField(SP_Amount);
        }

        return 0;
    }
}
