/*
 * Fills one reward row: the icon texture is loaded from the reward's icon path, and the
 * description and count labels come from RewardTools for the same reward.
 */
using UnityEngine;

public class PayRewardList : MonoBehaviour
{
    public UITexture IconSpr;
    public UILabel Goldpackage_DescLabel;
    public UILabel GoldPackage_Count;

    void Start()
    {

    }

    public void InitItemList(net_pb.PBReward reward)
    {
        string path = RewardTools.GetRewardIconPath(reward).ToString();
        IconSpr.mainTexture = GameAssetCache.LoadTexture(path, true, true, true);
        Goldpackage_DescLabel.text = RewardTools.GetRewardText(reward);
        GoldPackage_Count.text = RewardTools.GetRewardCount(reward).ToString();
    }
}
