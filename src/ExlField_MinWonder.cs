/// <summary>
/// 统一领地奖励 excel配置说明
/// </summary>
public class ExlField_MinWonder
{
    /// <summary>
    /// Column indices into ExlDataMgr.MinWonder, filled by name in the static constructor; each is
    /// meant to be passed to ExlRow.GetRowField for a row of this table.
    /// </summary>
    public static readonly int ID;
    public static readonly int Coordinate_X;
    public static readonly int Coordinate_Y;
    public static readonly int DAU;
    public static readonly int SpecialReward_ID;
    /// <summary>
    /// Reward columns come in sets of ID, Pro and Num, once for the special reward and again for
    /// the normal reward.
    /// </summary>
    public static readonly int SpecialReward_Pro;
    public static readonly int SpecialReward_Num;
    public static readonly int Reward_ID;
    public static readonly int Reward_Pro;
    public static readonly int Reward_Num;

    static ExlField_MinWonder()
    {
        // If the table is not loaded when the class is first touched, all indices remain 0 and
        // stay that way.
        ExlData data = ExlDataMgr.MinWonder;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Coordinate_X", out Coordinate_X);
            data.GetFieldByName("Coordinate_Y", out Coordinate_Y);
            data.GetFieldByName("DAU", out DAU);
            data.GetFieldByName("SpecialReward_ID", out SpecialReward_ID);
            data.GetFieldByName("SpecialReward_Pro", out SpecialReward_Pro);
            data.GetFieldByName("SpecialReward_Num", out SpecialReward_Num);
            data.GetFieldByName("Reward_ID", out Reward_ID);
            data.GetFieldByName("Reward_Pro", out Reward_Pro);
            data.GetFieldByName("Reward_Num", out Reward_Num);
        }
    }
}
