/*
 * Runs a single-item popup that uses an owned item, buys a missing one, or recalls a marching
 * army. InitItemSingle or InitItemSingleByRecall fills the labels and icon, registers an optional
 * use callback and calls InitItemCount. That call sets ItemState to 0 for owned items, or to 1
 * with a gold cost for missing ones. When a march is supplied, Update keeps interpolating its
 * current map position so ClickUseItem can send a recall from there. ClickUseItem branches on
 * recall mode, on whether a callback exists and on buy state, while item and march events from the
 * Game singleton close the window once a matching change arrives.
 */
using UnityEngine;
using System;

public class ItemSingle : ComponentBase
{
    /// <summary>
    /// Taken from the item table row in the init methods; compared against ItemUpdate ids and the
    /// ids that close the window after use.
    /// </summary>
    public int ItemId;
    public GameObject Bg;
    public UILabel Title;
    public UILabel ItemName;
    public UILabel ItemDec;
    public UILabel ItemNum;
    public UILabel ItemBtnLab;
    public UILabel CostNum;
    public UITexture ItemIcon;
    public UITexture IconBack;
    public GameObject ItemPanel;
    public UIButton ItemBtn;
    public UISprite ItemBtnBgSpr;
    public bool _CloseBtnVis = true;
    /// <summary>
    /// Price read from the table's Cost field when the item is not owned, checked against the
    /// player's gold before buying.
    /// </summary>
    private int GoldCost;
    /// <summary>
    /// True only in recall mode; it turns on per-frame position tracking in Update and makes
    /// ClickUseItem send a recall.
    /// </summary>
    private bool isUpdate;
    private net_pb.PBMarchInfo march;
    private WorldUnit landPos;
    private Vector3 pixelPos;
    private WorldMarchMgr marchMgr;
    private WorldUnit start;
    private WorldUnit end;
    private Vector3 position1;
    private Vector3 position2;
    private float per;
    /// <summary>
    /// Holds the last callback passed to an init method so OnDisable can unsubscribe it from
    /// ItemFunctionEvt.
    /// </summary>
    private ItemUseFunction functions; //Item使用后的回调函数

    private int ItemState;  //0代表非购买状态     1代表购买状态

    //物品使用后发送的自定义消息
    public delegate void ItemUseFunction(object msg);

    /// <summary>
    /// Multicast event invoked on click; when non-null, a caller has supplied its own use handling
    /// in place of the default use or buy request.
    /// </summary>
    private ItemUseFunction ItemFunctionEvt;

    private object UserDatas;

    void Start()
    {

    }

    void Update()
    {
        //行军中的兵逆转路线
        if (isUpdate)
        {
            // A null march or a zero targetTime ends tracking; the latter check keeps the progress
            // ratio below from dividing by zero.
            if (march == null)
            {
                isUpdate = false;
                return;
            }

            // Endpoints are converted from land to pixel space; the origin is raised 64 pixels,
            // and the target too for the listed march types.
            start = World.TransformLandToPixel(march.origin.x, march.origin.y);
            end = World.TransformLandToPixel(march.target.x, march.target.y);
            start.y = start.y + 64;

            if (march.marchType == 3 || march.marchType == 25 || march.marchType == 6 ||
                march.marchType == 7 || march.marchType == 9 ||
                march.marchType == 10 || march.marchType == 12 ||
                march.marchType == 22)
            {
                end.y = end.y + 64;
            }
            if (march.targetTime == 0)
            {
                isUpdate = false;
                return;
            }

            position1 = new Vector3(start.x, start.y, -200);
            position2 = new Vector3(end.x, end.y, -200);
            // per is the elapsed share of the march, and Vector3.Lerp clamps it to 0..1; with
            // start (0,64), end (400,64) and per 0.25 the point is (100,64), which is then mapped
            // back to land coordinates for the recall.
            per = march.curTime / march.targetTime;
            pixelPos = Vector3.Lerp(position1, position2, per);
            landPos = World.TransformPixelToLand((int)pixelPos.x, (int)pixelPos.y);
        }
    }

    /// <summary>
    /// These resets run on every enable, so the init methods must be called after the object is
    /// active, or recall mode and buy state would be cleared.
    /// </summary>
    void OnEnable()
    {
        isUpdate = false;
        ItemState = 0;
        _CloseBtnVis = true;
        Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += Instance_S2CPlayerMarchChangeEvt;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
		Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= Instance_S2CPlayerMarchChangeEvt;
        // Unsubscribes the callback registered by the most recent init call.
        DisFunction(functions);
    }

	void Instance_S2CPlayerMarchChangeEvt (net_pb.PBMarchInfo info)
    {
        // Ignores marches that belong to other players.
        if (info.roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            return;
        }

        panduan(info);
    }

    /// <summary>
    /// The window stays open while the march is in state 1 with a type other than 7 or 999, or in
    /// state 2 or 3; any other change to the march shown in WorldMarchItemUI closes it.
    /// </summary>
    void panduan(net_pb.PBMarchInfo march)
    {
        if ((march.state == 1 && march.marchType != 7 && march.marchType != 999)
            || (march.state == 2 || march.state == 3))
        {

        }
        else
        {
            if (WorldMarchItemUI.MarchID == march.marchId)
            {
                WorldUIMain.Instance.CloseUIWindow();
            }
        }
    }

    void ItemS2CUpdate(int itemUpdateId)
    {
        // An update for this item, such as the server result of a use or buy, closes the popup.
        if (itemUpdateId == ItemId)
        {
            WorldUIMain.Instance.CloseUIWindow();
        }
    }

    //初始化道具后目标点击使用的处理函数
    private void InitFunction(ItemUseFunction function)
    {
        if (function != null) ItemFunctionEvt += function;
    }

    private void DisFunction(ItemUseFunction function)
    {
        if (function != null) ItemFunctionEvt -= function;
    }

    void ClickUseItem()
    {
        // Recall mode skips all use and buy handling and goes to the else branch.
        if (!isUpdate)
        {
            if (ItemFunctionEvt != null)
            {
                GameDebug.Log(ItemFunctionEvt, "MyDebug=");
                // Bg is visible only when InitItemCount found none owned, so this is the buy path
                // for callers with their own handling.
                if (Bg.activeSelf)   //购买状态
                {
                    // A nonzero RoleData[209] asks for confirmation, showing text 222 with the
                    // cost, before BuyAndUse; otherwise BuyAndUse runs at once.
                    if (Singleton<Game>.Instance.RoleData[209] != 0)
                    {
                        MessageCase messageCase = new MessageCase();
                        messageCase.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)),
                            WorldUIMain.Instance.CenterCityUI, BuyAndUse, null);
                    }
                    else
                    {
                        BuyAndUse(null);
                    }
                }
                else
                {
                    // For an owned item with custom handling the callback gets UserDatas, and only
                    // ids 14 to 17 close the window, because the return below skips the final
                    // close.
                    ItemFunctionEvt(UserDatas);
                    if (ItemId == 14 || ItemId == 15 || ItemId == 16 || ItemId == 17)
                    {
                        WorldUIMain.Instance.CloseUIWindow();
                    }
                }
                return;
            }
            else
            {
                // Without a callback, an owned item sends a use request for one unit and falls
                // through to the close at the end, while the buy path returns early.
                if (ItemState == 0)
                {
                    LittleLoading.Open();
                    GameDebug.Log("ItemId11111 " + ItemId, "MyDebug=");
                    GameSendMsg.C2SItemUSe(ItemId, 1);
                }
                else
                {
                    // With too little gold, message -10100 is pushed and the window closes without
                    // buying.
                    if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false);
                        WorldUIMain.Instance.CloseUIWindow();
                        return;
                    }
                    // The same confirmation rule as the callback path, leading to ClickBuyItem2.
                    if (Singleton<Game>.Instance.RoleData[209] != 0)
                    {
                        MessageCase messageCase = new MessageCase();
                        messageCase.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)),
                            WorldUIMain.Instance.CenterCityUI, ClickBuyItem2, null);
                    }
                    else
                    {
                        ClickBuyItem2(null);
                    }
                    return;
                }
            }
        }
        else
        {
            GameDebug.Log("C2SRecall " + march.marchId + " " + landPos.x + " " + landPos.y + " " + pixelPos.x + " " + pixelPos.y, "MyDebug=");
            // Sends the recall with both the land cell and the pixel position that Update tracks.
            GameSendMsg.C2SRecall(march.marchId, landPos.x, landPos.y, pixelPos.x, pixelPos.y);

            WorldUnit viewpos = World.TransformLandToUnit(landPos.x, landPos.y);
            WorldUnit vpos = World.TransformUnitToViewUnit(viewpos.x, viewpos.y);
        }
        WorldUIMain.Instance.CloseUIWindow();
    }

    #region 一并解决自动购买功能

    /// <summary>
    /// Sends a buy request for this item and closes the window; no use request is sent here.
    /// </summary>
    void ClickBuyItem2(object obj)
    {
        LittleLoading.Open();
        GameDebug.Log("ItemId " + ItemId, "MyDebug=");
        GameSendMsg.C2SItemBuy(ItemId);
        WorldUIMain.Instance.CloseUIWindow();
    }

    #endregion

    #region 购买并使用 的操作逻辑

    /// <summary>
    /// Reached only after ClickUseItem has checked that ItemFunctionEvt is non-null; it passes
    /// UserDatas to the callback, and ids 14 to 17 and 22 also close the window.
    /// </summary>
    void BuyAndUse(object obj)
    {
        ItemFunctionEvt(UserDatas);
        if (ItemId == 14 || ItemId == 15 || ItemId == 16 || ItemId == 17 || ItemId == 22)
        {
            WorldUIMain.Instance.CloseUIWindow();
        }
    }

    #endregion

    //统一物品的展示接口
    public void InitItemSingle(int itemId, ItemUseFunction function = null, object userData = null, string titleLab = "Use Item", int State = 0, string SiginDesc = "Target")
    {
        UserDatas = userData;
        functions = function;
        InitFunction(function);
        // The default title string selects localized text 1714; any other value is shown as given.
        if (titleLab.Equals("Use Item"))
        {
            Title.text = ExlDataMgr.GetText(1714);
        }
        else
        {
            Title.text = titleLab;
        }

        // Buy visuals are reset first so InitItemCount turns them on only for missing items; an
        // unknown itemId leaves the labels and ItemId unchanged.
        Bg.SetActive(false);
        SetBtn(false);
        ExlRow item = ExlDataMgr.Item.GetRowById(itemId);
        if (item != null)
        {
            ItemId = (int)item.GetRowField(ExlField_Item.ItemID);
            ItemName.text = ExlDataMgr.GetTranslation(item.GetRowField(ExlField_Item.ItemName).ToString());
            string desc = ExlDataMgr.GetTranslation(item.GetRowField(ExlField_Item.ItemDescription).ToString());
            // A translated description of "0" means there is none and blanks the label.
            if (desc == "0")
            {
                ItemDec.text = string.Empty;
            }
            else
            {
                ItemDec.text = desc;
            }

            string iteConName = ExlField_Item.GetItemRes(ItemId);

            ItemIcon.mainTexture = GameAssetCache.LoadPrefab(iteConName) as Texture;
            InitItemCount(item);
        }
    }

    /// <summary>
    /// Shows a quality background only for rows with IFSell 1 and a quality other than -1; quality
    /// minus 2 picks the texture, so quality 4 gives case 2, and values outside cases 1 to 5 leave
    /// IconBack visible with its previous texture.
    /// </summary>
    private void Showback(int itemId)
    {
        IconBack.gameObject.SetActive(false);
        ExlRow item = ExlDataMgr.Item.GetRowById(itemId);
        if (item != null)
        {
            int ItemQuality = (int)item.GetRowField(ExlField_Item.ItemQuality);
            if ((int)item.GetRowField(ExlField_Item.IFSell) == 1 && ItemQuality != -1)
            {
                int _Id = ItemQuality - 2;
                IconBack.gameObject.SetActive(true);
                switch (_Id)
                {
                    case 1:
                        IconBack.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/VIP-ditu(1)");
                        break;
                    case 2:
                        IconBack.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/VIP-ditu(3)");
                        break;
                    case 3:
                        IconBack.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/VIP-ditu(5)");
                        break;
                    case 4:
                        IconBack.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/VIP-ditu(7)");
                        break;
                    case 5:
                        IconBack.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/VIP-ditu(9)");
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Scans the owned list for ItemId: a match shows its count and the use label and sets
    /// ItemState 0, while no match shows 0, the buy background and button, ItemState 1 and the
    /// table cost.
    /// </summary>
    private void InitItemCount(ExlRow line)
    {
        foreach (net_pb.PBItem p in Game.ItemsMgr.ItemAllList)
        {
            if (p.item_id == ItemId)
            {
                int p1 = p.num;
                int Final = p1;

                ItemNum.text = Final.ToString();
                ItemNum.color = new Color(61f / 255, 219f / 255, 41f / 255);
                ItemBtnLab.gameObject.SetActive(true);
                ItemBtnLab.text = ExlDataMgr.GetText(8);
                ItemState = 0;
                return;
            }
        }
        ItemNum.text = "0";
        ItemNum.color = Color.white;
        ItemBtnLab.gameObject.SetActive(false);
        Bg.SetActive(true);
        SetBtn(true);
        ItemState = 1;
        GoldCost = ((int)line.GetRowField(ExlField_Item.Cost));
        CostNum.text = GameCoinUtil.ToQianFenHaoString(GoldCost);
    }

    //行军回退界面的统一显示接口
    public void InitItemSingleByRecall(int itemId, ItemUseFunction function = null, net_pb.PBMarchInfo march = null, object userData = null, string titleLab = "Use Item", int State = 0, string SiginDesc = "Target")
    {
        // Same setup as InitItemSingle; after it, a non-null march turns on recall mode, so Update
        // tracks the march and a click sends a recall.
        UserDatas = userData;
        functions = function;
        InitFunction(function);
        if (titleLab.Equals("Use Item"))
        {
            Title.text = ExlDataMgr.GetText(1714);
        }
        else
        {
            Title.text = titleLab;
        }

        Bg.SetActive(false);
        SetBtn(false);
        ExlRow item = ExlDataMgr.Item.GetRowById(itemId);
        if (item != null)
        {
            ItemId = (int)item.GetRowField(ExlField_Item.ItemID);
            ItemName.text = ExlDataMgr.GetTranslation(item.GetRowField(ExlField_Item.ItemName).ToString());
            string desc = ExlDataMgr.GetTranslation(item.GetRowField(ExlField_Item.ItemDescription).ToString());
            if (desc == "0")
            {
                ItemDec.text = string.Empty;
            }
            else
            {
                ItemDec.text = desc;
            }

            string itemconName1 = ExlField_Item.GetItemRes(ItemId);

            ItemIcon.mainTexture = GameAssetCache.LoadPrefab(itemconName1) as Texture;
            InitItemCount(item);
        }
        if (march != null)
        {
            this.march = march;
            isUpdate = true;
        }
    }

    /// <summary>
    /// Buy state and use state each get their own sprite set, and in both the pressed and disabled
    /// states share the second frame.
    /// </summary>
    private void SetBtn(bool Buy)
    {
        if (Buy)
        {
            ItemBtn.normalSprite = "TY-ANhuang_da_01";
            ItemBtn.hoverSprite = "TY-ANhuang_da_01";
            ItemBtn.pressedSprite = "TY-ANhuang_da_02";
            ItemBtn.disabledSprite = "TY-ANhuang_da_02";
        }
        else
        {
            ItemBtn.normalSprite = "TY-ANlv_da_01";
            ItemBtn.hoverSprite = "TY-ANlv_da_01";
            ItemBtn.pressedSprite = "TY-ANlv_da_02";
            ItemBtn.disabledSprite = "TY-ANlv_da_02";
        }
    }

    /// <summary>
    /// Public entry so UI events can close the popup through WorldUIMain.
    /// </summary>
    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseUIWindow();
    }
}
