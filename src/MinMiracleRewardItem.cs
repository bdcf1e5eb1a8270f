// miracleRewardItem通用的奖励道具Item
using UnityEngine;
public class MinMiracleRewardItem : MonoBehaviour
{
    #region Unity

    public UITexture ItemIcon;                     //物品图标
    public UISprite ItemBg;                       //物品成色
    public UILabel ItemInfo;                      //物品信息
    string Dec;                                  //说明
    int _itemNum;                               //获得物品的数量
    string namedes = string.Empty;
    string namedesLab = string.Empty;

    /// <summary>
    /// When the item id has no row, nothing here changes and the labels keep their previous
    /// content. The count is stored for the tooltip and shown as "X" plus the number, e.g. "X5", in
    /// both modes.
    /// </summary>
    public void InitReward(int itemId, int itemNum,bool isMinItem = true)
    {
        _itemNum = itemNum;
        ExlRow irow = ExlDataMgr.Item.GetRowById(itemId);
        if (irow != null)
        {
            Dec = ExlDataMgr.GetTranslation((irow.GetRowField(ExlField_Item.ItemDescription)).ToString());
            // A translated description of "0" counts as no description, which changes the tooltip
            // style in ClickPhotoDown.
            if (Dec == "0")
            {
                Dec = string.Empty;
            }
            namedes = ExlDataMgr.GetTranslation(irow.GetRowField(ExlField_Item.ItemDescription).ToString());
            namedesLab = ExlDataMgr.GetTranslation(irow.GetRowField(ExlField_Item.ItemName).ToString());
            if (isMinItem)
            {
                ItemInfo.text = "X" + itemNum;
            }
            else
            {
                ItemInfo.text = "X" + itemNum;
            
            }
            // The item's quality value, cast to int, selects the background sprite.
            ItemBg.spriteName = GameAssetCache.GetQualityTipBg((int)irow.GetRowField(ExlField_Item.ItemQuality));
            ItemIcon.mainTexture = GameAssetCache.LoadTexture(irow.GetRowField(ExlField_Item.Res).ToString());
        }
       
    }

    /// <summary>
    /// 点击说明
    /// </summary>
    public void ClickPhotoDown()
    {
        // Without a description, the item name is used as a format string with the count as {0};
        // e.g. "{0} Gold" with 5 gives "5 Gold". The result is stored back into namedesLab. With a
        // description, the name becomes the tip title.
        if (Dec == string.Empty)
        {
            namedesLab = string.Format(namedesLab,_itemNum);
            DesTipMgr.OnenTip(string.Empty, namedesLab, gameObject, new Vector3(10f, -30f, 0f), false, true);
        }
        else
        {
            DesTipMgr.OnenTip(namedesLab, Dec, gameObject, new Vector3(0f, -50f, 0f), true, true);
        }
    }

    /// <summary>
    /// Releasing the item closes whichever tip ClickPhotoDown opened.
    /// </summary>
    public void ClickPhotoUp()
    {
        DesTipMgr.CloseTip();
    }
    #endregion
}
