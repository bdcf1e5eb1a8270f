/// <summary>
/// Resolves the march icon table's column indices once in the static constructor and looks up an
/// icon's Res path by row ID.
/// </summary>
public class ExlField_MarchIcon
{
    public static readonly int IconID;
    public static readonly int IfAlliance;
    public static readonly int IfResource;
    public static readonly int Res;

    static ExlField_MarchIcon()
    {
        ExlData d = ExlDataMgr.MarchIcon;
        if (d != null)
        {
            d.GetFieldByName("IconID", out IconID);
            d.GetFieldByName("IfAlliance", out IfAlliance);
            d.GetFieldByName("IfResource", out IfResource);
            d.GetFieldByName("Res", out Res);

        }
    }

    /// <summary>
    /// 通过编号 获取图标资源
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static string GetIconPath(int id)
    {
        ExlRow r = ExlDataMgr.MarchIcon.GetRowById(id);
        if (r != null)
        {
            return r.GetRowField(Res).ToString();
        }
        // A missing row gives the literal text "null", not a null reference, so callers must
        // compare against that string.
        return "null";
    }
}
