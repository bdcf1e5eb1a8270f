/*
 * Fills one row of the war profile comparison. The profile's name and value format come from
 * ExlField_RoleBoosts. The two values are shown either as formatted whole numbers or as
 * percentages, and both labels are colored by which side is higher. WarProfileInfo carries the id
 * and the two values; MailInfoWarProfileUI merges these entries and calls InitList once per shown
 * row.
 */
using UnityEngine;
using net_pb;

/// <summary>
/// 战争数据详情单个条目。
/// </summary>
public class MailInfoWarProfileList : MonoBehaviour
{
    #region 成员变量

    /// <summary>
    /// Profile的名字。
    /// </summary>
    public UILabel ProfileTypeName;

    /// <summary>
    /// 我方数值。
    /// </summary>
    public UILabel MyProfileLab;

    /// <summary>
    /// 敌方数值。
    /// </summary>
    public UILabel EnemyProfileLab;

    /// <summary>
    /// 用于奇偶变色。
    /// </summary>
    public GameObject BgTiao;
    /// <summary>
    /// Shown in place of BgTiao on even rows; InitList keeps exactly one of the two active.
    /// </summary>
    public GameObject BgTiaoNull;

    /// <summary>
    /// The format read for the current profile: 0 gives formatted numbers and 1 gives a percentage
    /// taken from a value over 10000. It stays -1 until InitList reads it.
    /// </summary>
    private int valueType = -1;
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
    /// 创建单个条目。
    /// </summary>
    /// <param name="info">详细信息</param>
    /// <param name="index">列表中的条目序号。</param>
    public void InitList(WarProfileInfo info, int index)
    {
        // An id of 0 returns early, leaving the labels, colors and backgrounds as they were.
        if (info.ProfildId == 0)
        {
            return;
        }

        // Rows 0, 2, 4 show BgTiaoNull and rows 1, 3, 5 show BgTiao, so the backgrounds alternate.
        if (index % 2 == 0)
        {
            BgTiao.SetActive(false);
            BgTiaoNull.SetActive(true);
        }
        else
        {
            BgTiao.SetActive(true);
            BgTiaoNull.SetActive(false);
        }

        ProfileTypeName.text = ExlField_RoleBoosts.GetBoostsName(info.ProfildId);
        valueType = ExlField_RoleBoosts.GetValueType(info.ProfildId);
        if (valueType == 0)
        {
            MyProfileLab.text = GameCoinUtil.ToQianFenHaoString(info.MyValue);
            EnemyProfileLab.text = GameCoinUtil.ToQianFenHaoString(info.EnemyValue);
        }
        else if (valueType == 1)
        {
            // Example: 2500 gives 2500 / 10000 * 100 = 25, shown as "25%". For any valueType other
            // than 0 or 1, both labels keep their earlier text.
            MyProfileLab.text = ((info.MyValue * 1f / 10000f)*100) + "%";
            EnemyProfileLab.text = ((info.EnemyValue * 1f / 10000f) * 100) + "%";
        }

        // The comparison uses the raw values, so the colors do not depend on valueType. The higher
        // side gets the first color and the lower side the second, and equal values share a third
        // color.
        if (info.MyValue > info.EnemyValue)
        {
            MyProfileLab.color = new Color(155f / 255f, 1f, 124f / 255f);
            EnemyProfileLab.color = new Color(1f, 83f / 255f, 83f / 255f);
        }
        else if (info.MyValue == info.EnemyValue)
        {
            MyProfileLab.color = new Color(142f / 255f, 232f / 255f, 1f);
            EnemyProfileLab.color = new Color(142f / 255f, 232f / 255f, 1f);
        }
        else if (info.MyValue < info.EnemyValue)
        {
            MyProfileLab.color = new Color(1f, 83f / 255f, 83f / 255f);
            EnemyProfileLab.color = new Color(155f / 255f, 1f, 124f / 255f);
        }
    }

    #endregion
}


/// <summary>
/// 战争里单个Profile详情。
/// </summary>
public class WarProfileInfo
{
    /// <summary>
    /// profileID。
    /// </summary>
    private int _profildId;
    /// <summary>
    /// A plain property over _profildId; the class only carries the id and the two values between
    /// MailInfoWarProfileUI and the row.
    /// </summary>
    public int ProfildId
    {
        get { return _profildId; }
        set { _profildId = value; }
    }

    /// <summary>
    /// 自己的相应值。
    /// </summary>
    private int _myValue;
    public int MyValue
    {
        get { return _myValue; }
        set { _myValue = value; }
    }

    /// <summary>
    /// 敌人的相应值。
    /// </summary>
    private int _enemyValue;
    public int EnemyValue
    {
        get { return _enemyValue; }
        set { _enemyValue = value; }
    }
}
