using UnityEngine;
using net_pb;

/// <summary>
/// 详情单个玩家兵种信息。
/// </summary>
public class MailInfoWarDetalisTroopsList : MonoBehaviour
{
    #region 成员变量

    /// <summary>
    /// 兵种的名字。
    /// </summary>
    public UILabel TroopsName;

    /// <summary>
    /// 兵种的出征数。
    /// </summary>
    public UILabel OriginTotalLab;

    /// <summary>
    /// 伤兵数量。
    /// </summary>
    public UILabel InjuredLab;

    /// <summary>
    /// 阵亡数量。
    /// </summary>
    public UILabel KilledLab;

    #endregion

    #region 系统函数

    /// <summary>
    /// 使用于初始化，在Update之前做。
    /// </summary>
    private void Start()
    {

    }

    #endregion

    #region 成员函数

    /// <summary>
    /// 详情玩家兵种信息。
    /// </summary>
    /// <param name="troopInfo"></param>
    public void InitDetalisTroopsList(S2CFightTroopsInfo troopInfo)
    {
        TroopsName.text = ExlField_Troop.GetTroopName(troopInfo.troopId);
        OriginTotalLab.text = GameCoinUtil.ToQianFenHaoString(troopInfo.origin);
        InjuredLab.text = GameCoinUtil.ToQianFenHaoString(troopInfo.wounded);
        KilledLab.text = GameCoinUtil.ToQianFenHaoString(troopInfo.killed);


    }

    #endregion
}
