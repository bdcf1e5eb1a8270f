/*
 * Resolves the material table's column indices and offers lookups by material row ID for the
 * translated name, the resource and the experience value. The class derives from MonoBehaviour,
 * but every shown member is static, so callers never need a component instance. Each getter
 * fetches the row with GetRowById and reads one column through its index.
 */
using UnityEngine;

public class ExlField_Material : MonoBehaviour
{
    public static readonly int ID;
    public static readonly int CombineID;
    public static readonly int MaterialType;
    public static readonly int MaterialTypeName;
    public static readonly int MaterialID;
    public static readonly int MaterialLevel;
    public static readonly int Name;
    public static readonly int Describe;
    public static readonly int GetWay;
    public static readonly int GetWay_1;
    public static readonly int GetWay_2;
    public static readonly int GetWay_3;
    public static readonly int GetWay_4;
    public static readonly int Res;
    public static readonly int Exp;

    static ExlField_Material()
    {
        ExlData d = ExlDataMgr.Material;
        if (d != null)
        {
            d.GetFieldByName("ID", out ID);
            d.GetFieldByName("CombineID", out CombineID);
            d.GetFieldByName("MaterialType", out MaterialType);
            d.GetFieldByName("MaterialTypeName", out MaterialTypeName);
            d.GetFieldByName("MaterialID", out MaterialID);
            d.GetFieldByName("MaterialLevel", out MaterialLevel);
            d.GetFieldByName("Name", out Name);
            d.GetFieldByName("Describe", out Describe);
            d.GetFieldByName("GetWay", out GetWay);
            d.GetFieldByName("GetWay_1", out GetWay_1);
            d.GetFieldByName("GetWay_2", out GetWay_2);
            d.GetFieldByName("GetWay_3", out GetWay_3);
            d.GetFieldByName("GetWay_4", out GetWay_4);
            d.GetFieldByName("Res", out Res);
            d.GetFieldByName("Exp", out Exp);
        }
    }

    public static string GetName(int nameID)
    {
        ExlRow r = ExlDataMgr.Material.GetRowById(nameID);
        if (r != null)
        {
            // The Name column holds a translation key, which ExlDataMgr.GetTranslation turns into
            // display text.
            return ExlDataMgr.GetTranslation(r.GetRowField(Name).ToString());
        }
        // A missing row yields the literal "null" here, while GetRes yields a real null and GetExp
        // yields 0, so each caller must test for its own sentinel.
        return "null";
    }

    public static string GetRes(int id)
    {
        ExlRow r = ExlDataMgr.Material.GetRowById(id);
        if (r != null)
        {
            return r.GetRowField(Res).ToString();
        }
        return null;
    }

    public static int GetExp(int id)
    {
        ExlRow r = ExlDataMgr.Material.GetRowById(id);
        if (r != null)
        {
            // The Exp column is returned as an int, with 0 as the fallback below.
            return (int)r.GetRowField(Exp);
        }
        return 0;
    }
}
