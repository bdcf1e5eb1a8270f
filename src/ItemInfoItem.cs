/*
 * Fills one row of an item list from the item table: icon, quality background, name colour, count
 * labels, and which buttons show. The state passed to InitItemList picks the layout. State 0 shows
 * UseItemBtn with a gold price, state 1 shows an owned item with an optional use button, and state
 * 3 shows an alliance exchange priced in loyalty after a rank discount. The click handlers send
 * use or buy requests through GameSendMsg and then record the item in Game.ItemsMgr.UpdataItem via
 * GetRes. InitItemList must run before any handler, because the handlers read ItemId, the costs,
 * curItemState and OwnNum.
 */
using net_pb;
using System;
using UnityEngine;

public class ItemInfoItem : MonoBehaviour
{
    public UITexture IconSpr;

    public UISprite Bg;

    public UILabel NameLab;

    public UILabel RewardCount;

    public UILabel UseGold;

    public UILabel OwnNum;

    public GameObject CostGold;

    public UILabel CostAlliance;

    public UIButton OwnUseBtn;

    public UIButton UseItemBtn;

    public UIButton AllianceItemBtn;

    public UIButton AllianceNotRankBtn;

    public UISprite AllianceSpeSpr;

    public UITexture AllianceSpeSprNew;

    public UITexture AllianceSpeHuangBG;

    public UISprite AllianceSpeNameBG;

    public UISprite AllianceNorNameBG;

    public GameObject RedDot;

    /// <summary>
    /// Starts at -1 and is overwritten from the item row; UseItem plays the resource click effect
    /// only when it equals 2.
    /// </summary>
    public int ItemGroup = -1;

    public ItemInfoGroup Group;

    public int ItemId;

    public int ItemType;

    /// <summary>
    /// Translated description; a value of "0" is turned into an empty string, which makes
    /// ClickPhotoDown show namedes instead.
    /// </summary>
    private string Dec;

    /// <summary>
    /// Gate read by UseItem: when false, a use request stops right after Game.C2CGuide. Init sets
    /// it true and GetMainCityLevel may clear it.
    /// </summary>
    private bool Unlock;

    private int GoldCost;

    private int LoyaltyCost;

    /// <summary>
    /// Kept from InitItemList so ClickBuyItem2 can pick the alliance purchase request when it is 3.
    /// </summary>
    private int curItemState;

    /// <summary>
    /// RGB 61, 219, 41 scaled to 0–1, used for non-zero owned counts.
    /// </summary>
    private Color Green = new Color(61f / 255f, 219f / 255f, 41f / 255f, 1f);

    /// <summary>
    /// Required rank for alliance items; 2 or more switches to the special art and compares against
    /// Game.AlliancesMgr.SelfRank.
    /// </summary>
    private int _allianceItemQua = 1;

    /// <summary>
    /// Tip text used when Dec is empty. For items where GetItemTypeState is true, it is the name
    /// format filled with the owned count; otherwise it is the description format filled the same
    /// way.
    /// </summary>
    private string namedes = string.Empty;

    public GameObject ItemPos;

    public int AllianceItemQua
    {
        get
        {
            return this._allianceItemQua;
        }
        set
        {
            this._allianceItemQua = value;
        }
    }

    /// <summary>
    /// Resets the parts a recycled row could carry over from its previous item: owned label back to
    /// white "0", both use buttons hidden, and Unlock set true.
    /// </summary>
    private void Init()
    {
        this.OwnNum.text = "0";
        this.OwnNum.color = Color.white;
        this.OwnUseBtn.gameObject.SetActive(false);
        this.UseItemBtn.gameObject.SetActive(false);
        this.SetBtn(true);
    }

    /// <summary>
    /// Resets first and then reads the table row. If the row is missing, only the reset, ItemId,
    /// the state, the required rank and the owned-count lookup take effect, and the costs keep
    /// their earlier values.
    /// </summary>
    public void InitItemList(int itemId, int ItemState = 0, int allianceItemQua = 1)
    {
        this.RedDot.gameObject.SetActive(false);
        this.Init();
        this.ItemId = itemId;
        this.curItemState = ItemState;
        this._allianceItemQua = allianceItemQua;

        // Only state 1 attaches (or reuses) an ItemNewController that drives RedDot. Other states
        // destroy it, so a reused row does not keep a stale dot.
        if (this.curItemState == 1)
        {
            ItemNewController itemNew = base.gameObject.GetComponent<ItemNewController>();
            if (itemNew == null)
            {
                itemNew = base.gameObject.AddComponent<ItemNewController>();
            }
            itemNew.ParentType = ItemNewController.RedDotParentType.ItemUI_Item;
            itemNew.redDot = this.RedDot;
            itemNew.CheckNewItem(this.ItemId);
        }
        else
        {
            ItemNewController itemNew = base.gameObject.GetComponent<ItemNewController>();
            if (itemNew != null)
            {
                UnityEngine.Object.Destroy(itemNew);
            }
        }

        ExlRow itemRow = ExlDataMgr.Item.GetRowById(this.ItemId);
        if (itemRow != null)
        {
            string IconName = ExlField_Item.GetItemRes(this.ItemId);
            this.ItemType = ((int)itemRow.GetRowField(ExlField_Item.ItemType));
            this.ItemGroup = (int)itemRow.GetRowField(ExlField_Item.ItemGroup);
            this.IconSpr.mainTexture = GameAssetCache.LoadTexture(IconName, true, true, true);
            this.SetItemBg((int)itemRow.GetRowField(ExlField_Item.ItemQuality));
            // When this is true, RewardCount always shows the owned count unless ShowNum is "-1".
            // The name format gets the count through GameCoinUtil.CoinFormat for the label and
            // GameCoinUtil.ToQianFenHaoString for namedes.
            if (ExlField_Item.GetItemTypeState(this.ItemId))
            {
                // ItemColor holds at least three '|'-separated 0–255 numbers; for example
                // "255|128|0" gives (1, 0.502, 0). Fewer parts or a non-number throws.
                string text = itemRow.GetRowField(ExlField_Item.ItemColor).ToString();
                this.NameLab.color = new Color(float.Parse(text.Split(new char[]
                    {
                        '|'
                    })[0]) / 255f, float.Parse(text.Split(new char[]
                    {
                        '|'
                    })[1]) / 255f, float.Parse(text.Split(new char[]
                    {
                        '|'
                    })[2]) / 255f);
                this.namedes = string.Format(ExlDataMgr.GetTranslation(itemRow.GetRowField(ExlField_Item.ItemName).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(this.ItemId)));
                this.NameLab.text = string.Format(ExlDataMgr.GetTranslation(itemRow.GetRowField(ExlField_Item.ItemName).ToString()), GameCoinUtil.CoinFormat(Game.ItemsMgr.ItemOwnCount(this.ItemId)));

                string ShowNum = itemRow.GetRowField(ExlField_Item.ShowNum).ToString();
                // "-1" in ShowNum hides the count label entirely.
                if (ShowNum == "-1")
                {
                    this.RewardCount.gameObject.SetActive(false);
                }
                else
                {
                    // Values containing '%' are kept as written; anything else is treated as a
                    // translation key.
                    if (!ShowNum.Contains("%"))
                    {
                        ShowNum = ExlDataMgr.GetTranslation(ShowNum);
                    }
                    this.SetRewardCountPosition((int)itemRow.GetRowField(ExlField_Item.Format));
                    this.RewardCount.gameObject.SetActive(true);
                    this.RewardCount.text = GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(this.ItemId));
                }
            }
            else
            {
                // Same colour parsing as above, but the name label gets the plain translated name
                // with no count filled in.
                string text = itemRow.GetRowField(ExlField_Item.ItemColor).ToString();
                this.NameLab.color = new Color(float.Parse(text.Split(new char[]
                    {
                        '|'
                    })[0]) / 255f, float.Parse(text.Split(new char[]
                    {
                        '|'
                    })[1]) / 255f, float.Parse(text.Split(new char[]
                    {
                        '|'
                    })[2]) / 255f);
                this.NameLab.text = ExlDataMgr.GetTranslation(itemRow.GetRowField(ExlField_Item.ItemName).ToString());
                this.namedes = string.Format(ExlDataMgr.GetTranslation(itemRow.GetRowField(ExlField_Item.ItemDescription).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(this.ItemId)));
                string ShowNum = itemRow.GetRowField(ExlField_Item.ShowNum).ToString();
                if (ShowNum == "-1")
                {
                    this.RewardCount.gameObject.SetActive(false);
                }
                else
                {
                    if (!ShowNum.Contains("%"))
                    {
                        ShowNum = ExlDataMgr.GetTranslation(ShowNum);
                    }

                    // If the translated ShowNum parses as an integer, it is shown through
                    // ToQianFenHaoString; otherwise the text itself is shown.
                    int showNum = -1;
                    this.SetRewardCountPosition((int)itemRow.GetRowField(ExlField_Item.Format));
                    this.RewardCount.gameObject.SetActive(true);
                    if (int.TryParse(ShowNum, out showNum))
                    {
                        this.RewardCount.text = GameCoinUtil.ToQianFenHaoString(showNum);
                    }
                    else
                    {
                        this.RewardCount.text = ShowNum;
                    }
                }
            }
            // Read after both branches so the tip in ClickPhotoDown always has this row's
            // description.
            this.Dec = ExlDataMgr.GetTranslation(itemRow.GetRowField(ExlField_Item.ItemDescription).ToString());
            if (this.Dec == "0")
            {
                this.Dec = string.Empty;
            }
            this.GoldCost = (int)itemRow.GetRowField(ExlField_Item.Cost);
            this.UseGold.text = GameCoinUtil.ToQianFenHaoString(this.GoldCost);
            // State 0 shows UseItemBtn and the gold cost and hides the own-use and alliance
            // buttons; AllianceNotRankBtn is optional and is null-checked.
            if (ItemState == 0)//商店购买
            {
                this.OwnUseBtn.gameObject.SetActive(false);
                this.AllianceItemBtn.gameObject.SetActive(false);
                if (this.AllianceNotRankBtn != null)
                {
                    this.AllianceNotRankBtn.gameObject.SetActive(false);
                }
                this.UseItemBtn.gameObject.SetActive(true);
                this.CostGold.SetActive(true);
                // Only on tab index 5 does GetMainCityLevel inspect RewardCount.text, which may
                // clear Unlock.
                if (Game.ItemsMgr.TagIndex == 5)
                {
                    this.GetMainCityLevel(this.RewardCount.text);
                }
            }
            else if (ItemState == 1)//自己物品
            {
                this.CostGold.SetActive(false);
                this.UseItemBtn.gameObject.SetActive(false);
                this.AllianceItemBtn.gameObject.SetActive(false);
                if (this.AllianceNotRankBtn != null)
                {
                    this.AllianceNotRankBtn.gameObject.SetActive(false);
                }

                // An IFUse of 0 hides the use button. Otherwise the button is renamed with the
                // item id, for example item 1001 becomes "OwnUseBtn1001", so each row's button has
                // its own name.
                int IsCanUse = (int)itemRow.GetRowField(ExlField_Item.IFUse);
                if (IsCanUse == 0)
                {
                    this.OwnUseBtn.gameObject.SetActive(false);
                }
                else
                {
                    this.OwnUseBtn.gameObject.SetActive(true);
                    this.OwnUseBtn.name = "OwnUseBtn" + this.ItemId;
                }
            }
            else if (ItemState == 3)//联盟兑换
            {
                this.OwnUseBtn.gameObject.SetActive(false);
                this.UseItemBtn.gameObject.SetActive(false);
                // Items needing rank 2 or more get the special art and a name colour of (255, 231,
                // 69). The exchange button appears only when SelfRank is at least the required
                // rank; for example, required 3 with rank 2 shows AllianceNotRankBtn instead.
                if (_allianceItemQua >= 2)
                {
                    this.AllianceSpeSpr.gameObject.SetActive(false);
                    this.AllianceSpeSprNew.gameObject.SetActive(true);
                    this.AllianceSpeHuangBG.gameObject.SetActive(true);
                    this.AllianceSpeNameBG.gameObject.SetActive(true);
                    this.AllianceNorNameBG.gameObject.SetActive(false);
                    this.NameLab.color = new Color(1, 231.00f / 255, 69.00f / 255);
                    if (Game.AlliancesMgr.SelfRank >= _allianceItemQua)
                    {
                        this.AllianceItemBtn.gameObject.SetActive(true);
                        if (this.AllianceNotRankBtn != null)
                        {
                            this.AllianceNotRankBtn.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        this.AllianceItemBtn.gameObject.SetActive(false);
                        if (this.AllianceNotRankBtn != null)
                        {
                            this.AllianceNotRankBtn.gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    this.AllianceItemBtn.gameObject.SetActive(true);
                    if (this.AllianceNotRankBtn != null)
                    {
                        this.AllianceNotRankBtn.gameObject.SetActive(false);
                    }
                }
                this.LoyaltyCost = (int)itemRow.GetRowField(ExlField_Item.CostAlliance);
                // The table cost is scaled by GetDiscount and rounded by Convert.ToInt32; for
                // example, 150 at 0.9 gives 135.
                this.LoyaltyCost = Convert.ToInt32(this.LoyaltyCost * this.GetDiscount());
                if (this.CostAlliance != null)
                {
                    this.CostAlliance.text = GameCoinUtil.ToQianFenHaoString(this.LoyaltyCost);
                }
            }
        }
        // Runs even when the table row is missing, so the owned count still reflects
        // Game.ItemsMgr.
        this.InitItemCount(ItemState);
    }

    /// <summary>
    /// Reads config entry 85's third argument as '|'-separated values and uses it only when there
    /// are exactly five parts. SelfRank 1–5 picks part rank-1; for example "1|0.95|0.9|0.85|0.8"
    /// with rank 3 gives 0.9. Any other rank or part count gives 1, and a non-number part throws.
    /// </summary>
    private float GetDiscount()
    {
        float discount = 1f;
        string[] InputArr = ExlField_GameConfig.GetArg3(85).Split(new char[]{'|'});
        if (InputArr.Length == 5)
        {
            int rank = Game.AlliancesMgr.SelfRank;
            switch (rank)
            {
                case 1:
                    discount = float.Parse(InputArr[0]);
                    break;
                case 2:
                    discount = float.Parse(InputArr[1]);
                    break;
                case 3:
                    discount = float.Parse(InputArr[2]);
                    break;
                case 4:
                    discount = float.Parse(InputArr[3]);
                    break;
                case 5:
                    discount = float.Parse(InputArr[4]);
                    break;
            }
        }
        return discount;
    }

    /// <summary>
    /// The table's Format value 0–8 picks a pivot and an offset of ±30 horizontally and ±25
    /// vertically around the centre; for example, 2 gives right pivot at (30, 25). Values outside
    /// 0–8 leave the label where it was.
    /// </summary>
    private void SetRewardCountPosition(int position)
    {
        int num = position;
        switch (num)
        {
            case 0:
                RewardCount.pivot = UIWidget.Pivot.Center;
                RewardCount.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
                break;
            case 1:
                RewardCount.pivot = UIWidget.Pivot.Center;
                RewardCount.gameObject.transform.localPosition = new Vector3(0f, 25f, 0f);
                break;
            case 2:
                RewardCount.pivot = UIWidget.Pivot.Right;
                RewardCount.gameObject.transform.localPosition = new Vector3(30, 25f, 0f);
                break;
            case 3:
                RewardCount.pivot = UIWidget.Pivot.Right;
                RewardCount.gameObject.transform.localPosition = new Vector3(30, 0f, 0f);
                break;
            case 4:
                RewardCount.pivot = UIWidget.Pivot.Right;
                RewardCount.gameObject.transform.localPosition = new Vector3(30, -25, 0f);
                break;
            case 5:
                RewardCount.pivot = UIWidget.Pivot.Center;
                RewardCount.gameObject.transform.localPosition = new Vector3(0f, -25f, 0f);
                break;
            case 6:
                RewardCount.pivot = UIWidget.Pivot.Left;
                RewardCount.gameObject.transform.localPosition = new Vector3(-30, -25, 0f);
                break;
            case 7:
                RewardCount.pivot = UIWidget.Pivot.Left;
                RewardCount.gameObject.transform.localPosition = new Vector3(-30, 0f, 0f);
                break;
            case 8:
                RewardCount.pivot = UIWidget.Pivot.Left;
                RewardCount.gameObject.transform.localPosition = new Vector3(-30, 25, 0f);
                break;
        }
    }

    /// <summary>
    /// Uses the first inventory entry with this ItemId. If none is found, Init's white "0" stays.
    /// </summary>
    private void InitItemCount(int ItemState)
    {
        foreach (PBItem item in Game.ItemsMgr.ItemAllList)
        {
            if (item.item_id == this.ItemId)
            {
                // These items always show a green "1" rather than the stored num.
                if (ExlField_Item.GetItemTypeState(this.ItemId))
                {
                    this.OwnNum.text = "1";
                    this.OwnNum.color = this.Green;
                }
                else
                {
                    this.OwnNum.text = item.num.ToString();
                    if (item.num == 0)
                    {
                        this.OwnNum.color = Color.white;
                    }
                    else
                    {
                        this.OwnNum.color = this.Green;
                    }
                }
                return;
            }
        }
    }

    /// <summary>
    /// Quality -1 hides the background and 1–5 select a sprite. Any other value only logs, leaving
    /// the previous sprite and visibility.
    /// </summary>
    private void SetItemBg(int itemquality)
    {
        int num = itemquality;
        switch (num)
        {
            case -1:
                this.Bg.gameObject.SetActive(false);
                break;
            case 1:
                this.Bg.gameObject.SetActive(true);
                this.Bg.spriteName = "FJ-tongyong_bai";
                break;
            case 2:
                this.Bg.gameObject.SetActive(true);
                this.Bg.spriteName = "FJ-tongyong_lv";
                break;
            case 3:
                this.Bg.gameObject.SetActive(true);
                this.Bg.spriteName = "FJ-tongyong_lan";
                break;
            case 4:
                this.Bg.gameObject.SetActive(true);
                this.Bg.spriteName = "FJ-tongyong_zi";
                break;
            case 5:
                this.Bg.gameObject.SetActive(true);
                this.Bg.spriteName = "FJ-tongyong_jin";
                break;
            default:
                UnityEngine.Debug.Log("出现了不同颜色的背景");
                break;
        }
    }

    /// <summary>
    /// When the label text contains either configured text, the part after its first three
    /// characters must parse as an integer level. Unlock becomes true while the base building's
    /// level is below it and false once reached; for example, level 10 against a required 10 gives
    /// false. Text without either match always gives true.
    /// </summary>
    private void GetMainCityLevel(string Str)
    {
        if (Str.Contains(ExlDataMgr.GetText(2000173)) ||
            Str.Contains(ExlDataMgr.GetText(2000051)))
        {
            CityBuildingMgr CityBase = CityMainManager.Instance.GetBuildingInfoByType(BuildingType.CVBase);
            int CurLev = int.Parse(Str.Substring(3));
            if (CityBase.BuildingInfo.level < CurLev)
            {
                this.SetBtn(true);
            }
            else
            {
                this.SetBtn(false);
            }
        }
        else
        {
            this.SetBtn(true);
        }
    }

    /// <summary>
    /// Quick-use items with more than one owned open the quantity window, with UseItem as its
    /// submit callback. All other cases use one item directly. OwnNum.text must hold an integer,
    /// which Init and InitItemCount guarantee.
    /// </summary>
    public void ClickItemUseBtn()
    {
        if (ExlField_Item.GetQuickUseById(this.ItemId))
        {
            int num = int.Parse(this.OwnNum.text);
            if (num > 1)
            {
                ComponentBase component = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Items/ItemUseMoreUI", false);
                if (component == null)
                {
                    return;
                }
                ItemUseMoreUI moreUI = (ItemUseMoreUI)component;
                moreUI.Init(1, num, 0, new ItemUseMoreUI.OnSubmit(this.UseItem));
                return;
            }
        }
        this.UseItem(1, 0);
    }

    /// <summary>
    /// obj1 must be a boxed int. Counts below 1 become 1, and items where GetItemTypeState is true
    /// always send their whole owned count.
    /// </summary>
    public void UseItem(object obj1, object obj2)
    {
        Game.C2CGuide();
        if (!this.Unlock)
        {
            return;
        }
        if (this.ItemGroup == 2)
        {
            GetResourceNumEffect.Instance.InitClickPos(this.IconSpr.gameObject.transform.position, 4, 0, 0);
        }
        // The loading overlay opens before the location check, which closes it again when the
        // player's point is on their own land in SenLin.
        LittleLoading.Open(10f);
        int num = (int)obj1;
        if (num < 1)
        {
            num = 1;
        }
        GUIDebugger.AddDebugString("===========================item count = " + num);
        if (ExlField_Item.GetItemTypeState(this.ItemId))
        {
            num = Game.ItemsMgr.ItemOwnCount(this.ItemId);
        }
        if (World.Instance.IsMyWorldLandInSenLin(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y))
        {
            LittleLoading.Close();
            // In that location, item types 25, 26 and 29 are refused with message -14104 and
            // nothing is sent.
            if (ExlField_Item.GetItemType(this.ItemId) == 25 || ExlField_Item.GetItemType(this.ItemId) == 26 || ExlField_Item.GetItemType(this.ItemId) == 29)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-14104, false);
                return;
            }
        }
        GUIDebugger.AddDebugString("======-------------------------======item count = " + num);
        GameSendMsg.C2SItemUSe(this.ItemId, num);
        // Only item type 30 is recorded as a treasure chest in UpdataItem.
        if (ExlField_Item.GetItemType(this.ItemId) == 30)
        {
            this.GetRes(1, true);
        }
        else
        {
            this.GetRes(1, false);
        }
    }

    /// <summary>
    /// The gold check comes first. If RoleData[209] is non-zero, a confirmation dialog with the
    /// formatted price calls ClickBuyItem2 on OK; otherwise the purchase goes straight through.
    /// </summary>
    public void ClickBuyItem()
    {
        if (this.GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false);
            return;
        }
        if (Singleton<Game>.Instance.RoleData[209] != (long)(0))
        {
            MessageCase MesCase = new MessageCase();
            MesCase.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(this.GoldCost)), 
                WorldUIMain.Instance.CenterCityUI, 
                new MessageCase.OnOK(this.ClickBuyItem2), null, null, null, string.Empty, 0);
        }
        else
        {
            this.ClickBuyItem2(null);
        }
    }

    /// <summary>
    /// Loyalty is compared with the discounted LoyaltyCost set in InitItemList.
    /// </summary>
    public void ClickAllianceBtn()
    {
        if (this.LoyaltyCost > Singleton<Game>.Instance.ClientRoleInfo.loyalty)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10110, false);
            return;
        }
        this.ClickBuyItem2(null);
    }

    /// <summary>
    /// State 3 sends the alliance purchase without opening the loading overlay; every other state
    /// opens it and sends a normal purchase. Both then record the item via GetRes.
    /// </summary>
    public void ClickBuyItem2(object obj)
    {
        if (this.curItemState == 3)
        {
            GameSendMsg.C2SAllianceBuyItem(this.ItemId);
            this.GetRes(0, false);
        }
        else
        {
			LittleLoading.Open(10f);
            GameSendMsg.C2SItemBuy(this.ItemId);
            this.GetRes(0, false);
        }
    }

    /// <summary>
    /// Replaces Game.ItemsMgr.UpdataItem with a fresh record of this item, this row's GameObject
    /// and ItemPos. It does nothing if the table row is missing.
    /// </summary>
    private void GetRes(int have = 0, bool isTreasureChests = false)
    {
        ExlRow itemRow = ExlDataMgr.Item.GetRowById(this.ItemId);
        if (itemRow == null)
        {
            return;
        }
        this.ItemType = (int)itemRow.GetRowField(ExlField_Item.ItemType);
        Game.ItemsMgr.UpdataItem = new UpdataItem();
        Game.ItemsMgr.UpdataItem.ItemID = this.ItemId;
        Game.ItemsMgr.UpdataItem.ItemParent = base.gameObject;
        Game.ItemsMgr.UpdataItem.ItemPos = ItemPos.gameObject;
        Game.ItemsMgr.UpdataItem.TreasureChests = isTreasureChests;
    }

    /// <summary>
    /// With no description, the tip shows namedes with no title at offset (10, -30); otherwise it
    /// shows the name and description at (0, -50).
    /// </summary>
    public void ClickPhotoDown()
    {
        if (this.Dec == string.Empty)
        {
            DesTipMgr.OnenTip(string.Empty, this.namedes, base.gameObject, new Vector3(10, -30, 0), false, true);
        }
        else
        {
            DesTipMgr.OnenTip(this.NameLab.text, this.Dec, base.gameObject, new Vector3(0f, -50f, 0f), true, true);
        }
    }

    /// <summary>
    /// Pairs with ClickPhotoDown so the tip lasts only while pressed.
    /// </summary>
    public void ClickPhotoUp()
    {
        DesTipMgr.CloseTip();
    }

    private void SetBtn(bool temp)
    {
        this.Unlock = temp;
    }
}
