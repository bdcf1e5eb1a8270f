using UnityEngine;
using net_pb;

/// <summary>
/// Prize shown over the wheel's centre after a draw: the item's icon on the cell's background, its
/// name and count. LotteryUI removes it before the next draw.
/// </summary>
public class LotteryReward : MonoBehaviour
{
    public UITexture Icon;
    public UISprite IconBg;
    public UILabel Name;
    public UILabel Num;

    public void InitEffect(PBReward reward, string bgSprite, LotteryUI ui)
    {
        int itemId = (int)reward.arg1;
        if (Icon != null)
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(ExlField_Item.GetItemRes(itemId));
        }
        if (IconBg != null)
        {
            IconBg.spriteName = bgSprite;
        }
        if (Name != null)
        {
            Name.text = ExlField_Item.GetItemName(itemId, reward.arg2);
        }
        if (Num != null)
        {
            Num.text = "x" + reward.arg2;
        }
    }
}
