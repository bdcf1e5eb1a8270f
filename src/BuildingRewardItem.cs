/// <summary>
/// Desc    建筑激活奖励物品  
/// </summary>

using UnityEngine;
using net_pb;

public class BuildingRewardItem : MonoBehaviour
{
    public UILabel Title;

    public UILabel num;

    public UITexture typeIcon;

    public UISprite BgSpr;

    public void InitReward(string title, string value, string resPath, int index)
    {
        // A colon is always appended to the title.
        Title.text = title + ":";
        num.text = value.ToString();

        // The icon is loaded only when resPath is neither empty nor "0". Otherwise typeIcon keeps
        // whatever texture it already had.
        if (resPath != string.Empty && resPath != "0")
        {
            typeIcon.mainTexture = GameAssetCache.LoadTexture(resPath, true, true, true);
        }

        // The background sprite is set for every index, and both parity branches assign the same
        // name.
        if (index % 2 == 0)
        {
            BgSpr.spriteName = "a0";
        }
        else
        {
            BgSpr.spriteName = "a0";
        }

    }
}
