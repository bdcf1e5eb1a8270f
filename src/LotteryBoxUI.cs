using UnityEngine;
using System.Collections.Generic;
using net_pb;

/// <summary>
/// Treasure boxes won on the lottery wheel: one per box the server offers, picked by a click, which
/// asks the server for that box in the mode of the last draw (1 single, 2 ten). The panel closes
/// when the server answers.
/// </summary>
public class LotteryBoxUI : ComponentBase
{
    public GameObject BoxParent;
    public GameObject BoxItem;

    Dictionary<GameObject, int> boxIds = new Dictionary<GameObject, int>();

    void OnEnable()
    {
        Singleton<Game>.Instance.WishBoxResp += WishBoxResp;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.WishBoxResp -= WishBoxResp;
    }

    public void InitLotteryBoxUI()
    {
        if (BoxParent == null || BoxItem == null)
        {
            return;
        }
        NGUITools.ClearChildren(BoxParent.transform, false);
        boxIds.Clear();
        foreach (S2CTurnChest chest in Game.LotteryMgr.LotteryBoxList)
        {
            GameObject item = NGUITools.AddChild(BoxParent, BoxItem);
            item.SetActive(true);
            UITexture icon = item.GetComponentInChildren<UITexture>();
            if (icon != null)
            {
                icon.mainTexture = GameAssetCache.LoadTexture(chest.chestRes);
            }
            UISprite bg = item.GetComponentInChildren<UISprite>();
            if (bg != null)
            {
                bg.spriteName = GameAssetCache.GetQualityBgItem(chest.quality);
            }
            boxIds.Add(item, chest.id);
            UIEventListener.Get(item).onClick = ClickBox;
        }
        UIGrid grid = BoxParent.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
        }
    }

    void ClickBox(GameObject go)
    {
        int id = 0;
        if (!boxIds.TryGetValue(go, out id))
        {
            return;
        }
        LittleLoading.Open(3);
        GameSendMsg.C2SWishBox(LotteryUI.TenTimes ? 2 : 1, id);
    }

    void WishBoxResp(S2CNewWishInfo info)
    {
        LittleLoading.Close();
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
    }
}
