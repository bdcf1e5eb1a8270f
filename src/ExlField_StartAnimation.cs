/// <summary>
/// Resolves the column indexes of the StartAnimation table once, in its static constructor, so they
/// can be passed to GetRowField; the class has no getters of its own. If ExlDataMgr.StartAnimation
/// is null, every index stays 0.
/// </summary>
public class ExlField_StartAnimation
{
    public static readonly int ID;
    public static readonly int Res;
    public static readonly int Speed;
    public static readonly int X;
    public static readonly int Y;
    public static readonly int Des;
    public static readonly int DesSpeed;
    public static readonly int Audio;

    static ExlField_StartAnimation()
    {
        ExlData exlTable = ExlDataMgr.StartAnimation;
        if (exlTable != null)
        {
            exlTable.GetFieldByName("ID", out ID);
            exlTable.GetFieldByName("Res", out Res);
            exlTable.GetFieldByName("Speed", out Speed);
            exlTable.GetFieldByName("X", out X);
            exlTable.GetFieldByName("Y", out Y);
            exlTable.GetFieldByName("Des", out Des);
            exlTable.GetFieldByName("DesSpeed", out DesSpeed);
            exlTable.GetFieldByName("Audio", out Audio);

        }
    }
}
