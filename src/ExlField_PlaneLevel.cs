/// <summary>
/// Maps the plane level table's columns and returns the Exp value for a level, using the level
/// number itself as the row ID.
/// </summary>
public class ExlField_PlaneLevel
{
    public static readonly int PlaneLevel;
    public static readonly int Exp;
    public static readonly int PlaneType;
    public static readonly int Need_Material;
    public static readonly int Material_Num;
    public static readonly int NeedUranium;

    static ExlField_PlaneLevel()
    {
        ExlData d = ExlDataMgr.PlaneLevel;

        if (d != null)
        {
            d.GetFieldByName("PlaneLevel", out PlaneLevel);
            d.GetFieldByName("Exp", out Exp);
            d.GetFieldByName("PlaneType", out PlaneType);
            d.GetFieldByName("Need_Material", out Need_Material);
            d.GetFieldByName("Material_Num", out Material_Num);
            d.GetFieldByName("NeedUranium", out NeedUranium);
        }
    }

    //通过等级 获取该当前的经验
    public static int GetPlaneExp(int planelevel)
    {
        ExlRow r = ExlDataMgr.PlaneLevel.GetRowById(planelevel);

        if (r != null)
        {
            return (int)r.GetRowField(Exp);
        }
        // A missing level returns 0, the same value as a level whose stored Exp is 0.
        return 0;

    }

}
