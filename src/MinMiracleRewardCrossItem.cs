/*
 * Shows one row of up to four small reward items. InItRewardCross puts the j-th id and count into
 * the j-th entry of ParentArr through MinMiracleReward.InstanceSObj, using the small-item prefab
 * loaded in OnEnable. MinMiracleReward.SetCommonReward creates one of these per row.
 */
using UnityEngine;
/// <summary>
/// 悲催！实在没有别的办法可以实例化4个上来
/// </summary>

public class MinMiracleRewardCrossItem : MonoBehaviour
{
    #region Unity
    public GameObject OneParent;
    public GameObject TwoParent;
    public GameObject ThreeParent;
    public GameObject FourParent;
    public GameObject[] ParentArr;

    GameObject minRewardObj;

    void OnEnable()
    {
        minRewardObj = GameAssetCache.LoadPrefab("Prefabs/MinMiracle/MinMiracleRewardMinItem") as GameObject;
    }


    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="RewardStrArr">ID</param>
    /// <param name="RewardNumArr">对应ID的数量</param>
    public void InItRewardCross(string[] RewardStrArr, string[] RewardNumArr)
    {
        string[] ItemStrId = RewardStrArr;
        string[] ItemNumStr = RewardNumArr;
        // Only the first RewardStrArr.Length entries of ParentArr are filled, so ParentArr needs
        // at least that many slots.
        for (int i = RewardStrArr.Length, j = 0; j < i; j++)
        {
            MinMiracleReward.InstanceSObj(ParentArr[j], minRewardObj, int.Parse(ItemStrId[j]), int.Parse(ItemNumStr[j]),true);
        }
    }

    #endregion
}
