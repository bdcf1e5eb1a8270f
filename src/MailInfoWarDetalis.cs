/*
 * Builds the battle detail panel. For each attacking troop record, and then for each defending
 * one, it adds a row from the MailInfoWarDetalisList prefab under DetalisParents, names the row
 * and passes the record to that row's component, which fills its own troop lines. The table is
 * repositioned only once, after every row exists.
 */
using UnityEngine;
using net_pb;

/// <summary>
/// 战争战斗详情。
/// </summary>
public class MailInfoWarDetalis : MonoBehaviour
{
    #region 成员变量

    public GameObject DetalisParents;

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
    /// The parent object is passed on so the row can link its drag areas to the UIScrollView on
    /// that parent.
    /// </summary>
    private void CreatDetalisList(GameObject obj, S2CFightTroops Troops)
    {
        MailInfoWarDetalisList mwdl = obj.GetComponent<MailInfoWarDetalisList>();
        mwdl.InitDetalisList(Troops,DetalisParents);
    }

    /// <summary>
    /// 详情界面启动函数。
    /// </summary>
    /// <param name="details">战斗详情。</param>
    public void InitMailInfoWarDetalis(S2CFightDetails details)
    {
        GameObject detalisList = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Mail/MailInfoWarDetalisList", false, true, true);
        int attackIndex = 1;
        foreach (var Troops in details.attacker)
        {
            GameObject goj = NGUITools.AddChild(DetalisParents, detalisList);
            // Names look like bAttackDetalisList01. Because of the 'b' and 'd' prefixes and the
            // two-digit padding, the names compare as text with attackers before defenders and 02
            // before 10.
            goj.name = "bAttackDetalisList" + string.Format( "{0:d2}", attackIndex);
            CreatDetalisList(goj, Troops);
            attackIndex++;
        }

        int defenserIndex = 1;
        foreach (var Troops in details.defenser)
        {

            GameObject goj = NGUITools.AddChild(DetalisParents, detalisList);
            goj.name = "dDefenderDetalisList" + string.Format("{0:d2}", defenserIndex); ;
            CreatDetalisList(goj, Troops);
            defenserIndex++;
        }

        // Runs after both loops, so the table lays out all attacker and defender rows together;
        // DetalisParents must carry a UITable.
        DetalisParents.GetComponent<UITable>().Reposition();
    }

    #endregion
}
