/// <summary> 
/// 军团礼物列表项 
/// </summary> 

using UnityEngine;
using net_pb;

public class AllianceGiftsList : MonoBehaviour {
    public UITexture ItemIcon;
    public UILabel ItemShowName;
    public UITexture ItemIconExpiredSpr;
    public UILabel GiftName;
    public UILabel ItemNameExp;
    public UILabel GiftFromLabel;

    public UIButton StateBtn;
    public UIButton CleanStateBtn;
    public UILabel CleanStateBtnLab;
    public UILabel TimeLabel;
    public GameObject itemPos;

    /// <summary>
    /// Row mode: 0 means unopened with time left, -1 means expired, and 1 means opened.
    /// ClickStateBtn sends extend "1" only in mode 0 and "2" otherwise.
    /// </summary>
    int GiftState = 0;
    private PBAllianceGift GiftInfo = new PBAllianceGift();
    /// <summary>
    /// True while the countdown in Update is running; overPlus holds the seconds left.
    /// </summary>
    bool bol = false;
    float overPlus = 0;
    /// <summary>
    /// GiftId and GiftIcon are filled in as a side effect of GetGiftName and keep the previous
    /// gift's values if no table row matches.
    /// </summary>
    int GiftId = 0;
    private string GiftIcon;


    void Start() {
    }

    /// <summary>
    /// 初始化GiftList&&
    /// </summary>
    /// <param name="gift"></param>
    public void InitAllianceGiftsList(PBAllianceGift gift) {
        GiftInfo = gift;
        // Must run first: it sets GiftId, used in the experience text below, and GiftIcon, used by
        // AllianceGiftState.
        GiftName.text = GetGiftName(gift.type, gift.level);//礼物属性

        string exp = "    [cee9ff]" + ExlDataMgr.GetText(4811) +
                    "[-][9bff7c]+" + GameCoinUtil.ToQianFenHaoString(ExlField_AllianceGift.GetGiftExp(GiftId)) + "[-]";
        
        string itemname = ExlField_Item.GetItemName(gift.got_item_id, 0);

        // Names starting with '0' are split on '0' and the text after the first '0' follows the
        // gift count, e.g. "0 Gold" with num 500 becomes the formatted 500 followed by " Gold".
        if (itemname.StartsWith("0")) {
            string[] splits = itemname.Split(new char[] { '0' });
            ItemNameExp.text = GameCoinUtil.ToQianFenHaoString(gift.num)
                               + splits[1] + "[-][9bff7c]*1[-]" + exp;
        }
        else {
            ItemNameExp.text = ExlField_Item.GetItemName(gift.got_item_id, 0) + "[-][9bff7c]*" +
                                     GameCoinUtil.ToQianFenHaoString(gift.num) + "[-]" + exp;
        }
        //礼物来源
        if (gift.source_args.Count == 1) {
            string from = !string.IsNullOrEmpty(gift.source_args[0]) ? gift.source_args[0] : string.Empty;
            if(from != string.Empty){
                from = ExlField_AllianceGift.GetGiftName(int.Parse(from));
                GiftFromLabel.text = string.Format(ExlField_AllianceInfo.GetText(gift.source), from);
            }
        }
        else if (gift.source_args.Count == 2) {
            string from = !string.IsNullOrEmpty(gift.source_args[1]) ? gift.source_args[1] : string.Empty;
            if(from != string.Empty){
                from = ExlField_AllianceGift.GetGiftName(int.Parse(from));             
                GiftFromLabel.text = string.Format(ExlField_AllianceInfo.GetText(gift.source), gift.source_args[0], from);
            }
        }
        //礼物状态
        AllianceGiftState(gift.state);
    }

    void Update() {
        if (bol) {
            // NGUI's RealTime.deltaTime drives the countdown, so each frame subtracts the real
            // seconds that have passed.
            overPlus -= RealTime.deltaTime;
            // On expiry, the row switches to the same look as the expired branch of
            // AllianceGiftState and enables the panel's clear button, because an expired gift can
            // now be cleared.
            if (overPlus <= 0) {
                bol = false;
                overPlus = 0;
                GiftState = -1;
                ItemIconExpiredSpr.gameObject.SetActive(true);
                ItemNameExp.gameObject.SetActive(true);
                StateBtn.gameObject.SetActive(false);
                CleanStateBtn.gameObject.SetActive(true);
                CleanStateBtnLab.text = ExlDataMgr.GetText(4813);
                CleanStateBtnLab.color = Color.red;
                if (null != AllianceGifts.Instance) {
                    AllianceGifts.Instance.SetClearBtnState(true);
                }
            }
            // Updated every frame, including the last one, where it shows 0; the cast truncates,
            // e.g. 59.7 seconds displays as 59.
            TimeLabel.text = DateTimeExtend.ToDayHourMinuteSecondString((int)overPlus);
        }
    }
    /// <summary>
    /// 点击领取||舍弃按钮
    /// </summary>
    void ClickStateBtn() {
        // The loading indicator stays open until AllianceGifts.S2CGiftOptSuccess closes it on the
        // reply.
        LittleLoading.Open();
        if (GiftState == 0) {
            // The effect anchor is registered before the request, so AllianceGifts.ItemS2CUpdate
            // can play the effect from this row when the item update arrives.
            GetRes();
            GameSendMsg.C2SAllianceOperate(120, GiftInfo.index, "1", "", null, GiftId.ToString());
        }
        else {
            GameSendMsg.C2SAllianceOperate(120, GiftInfo.index, "2");
        }
    }

    /// <summary>
    /// 获取道具的动画位置信息
    /// </summary>
    void GetRes() {
        // A fresh UpdataItem replaces any earlier one, so only the most recently clicked row is
        // used as the anchor.
        Game.ItemsMgr.UpdataItem = new UpdataItem();
        Game.ItemsMgr.UpdataItem.ItemParent = this.gameObject;
        Game.ItemsMgr.UpdataItem.ItemPos = itemPos.gameObject;
    }

    /// <summary>
    /// 设置礼物状态
    /// 0---已收到  其他---已打开
    /// </summary>
    /// <param name="State"></param>
    void AllianceGiftState(int State) {
        // The three optional elements are hidden first, so each branch shows only what it needs; a
        // reused row keeps nothing from its previous gift.
        ItemIconExpiredSpr.gameObject.SetActive(false);
        ItemNameExp.gameObject.SetActive(false);
        ItemShowName.gameObject.SetActive(false);
        if (State == 0) {
            long rTime = Game.GetServerTimeSeconds() / 1000;
            // A difference of zero or more starts the countdown; e.g. expire_time 1000 and a
            // divided server time of 940 give overPlus 60. Exactly zero gives a countdown that
            // ends on the next Update.
            if (GiftInfo.expire_time - rTime >= 0) {
                GiftState = 0;
                StateBtn.gameObject.SetActive(true);
                CleanStateBtn.gameObject.SetActive(false);
                overPlus = (GiftInfo.expire_time - Game.GetServerTimeSeconds() / 1000);
                ItemIcon.mainTexture = GameAssetCache.LoadTexture(GiftIcon);
                bol = true;
            }
            else {
                GiftState = -1;
                StateBtn.gameObject.SetActive(false);
                CleanStateBtn.gameObject.SetActive(true);
                CleanStateBtnLab.text = ExlDataMgr.GetText(4813);
                CleanStateBtnLab.color = Color.red;
                ItemIconExpiredSpr.gameObject.SetActive(true);
                ItemNameExp.gameObject.SetActive(true);
                string Icon = ExlField_Item.GetItemRes(GiftInfo.got_item_id);
                ItemIcon.mainTexture = GameAssetCache.LoadTexture(Icon);
                if (GiftInfo.got_item_id > 0) {
                    ExlRow rItem = ExlDataMgr.Item.GetRowById(GiftInfo.got_item_id);
                    if (null != rItem) {
                        string showNum = rItem.GetRowField(ExlField_Item.ShowNum).ToString();
                        // A ShowNum of "-1" falls back to showing the amount; any other value is
                        // shown, translated first unless it contains '%'.
                        if (showNum != "-1") {
                            if (!showNum.Contains("%")) {
                                showNum = ExlDataMgr.GetTranslation(showNum);
                            }
                            if (!ItemShowName.gameObject.activeSelf) { ItemShowName.gameObject.SetActive(true); }
                            ItemShowName.text = showNum;
                        }
                        else {
                            // These four item ids show the amount with "+" and the grouping
                            // helper; every other item shows "x" and the raw count.
                            if (GiftInfo.got_item_id == 10001 || GiftInfo.got_item_id == 10002 || GiftInfo.got_item_id == 10003 ||
                                GiftInfo.got_item_id == 10004) {
                                ItemShowName.text = "+" + GameCoinUtil.ToQianFenHaoString(GiftInfo.num);
                            }
                            else {
                                ItemShowName.text = "x" + GiftInfo.num.ToString();
                            }
                        }
                    }
                }
                bol = false;
            }
        }
        else {
            // Any nonzero state is treated as opened: a grey label and no countdown.
            GiftState = 1;
            StateBtn.gameObject.SetActive(false);
            CleanStateBtn.gameObject.SetActive(true);
            ItemIconExpiredSpr.gameObject.SetActive(true);
            ItemNameExp.gameObject.SetActive(true);
            CleanStateBtnLab.text = ExlDataMgr.GetText(4812);
            CleanStateBtnLab.color = new Color(100 / 255f, 100 / 255f, 100 / 255f);
            string Icon = ExlField_Item.GetItemRes(GiftInfo.got_item_id);
            ItemIcon.mainTexture = GameAssetCache.LoadPrefab(Icon, false, true) as Texture;
            if (GiftInfo.got_item_id > 0) {
                ExlRow rItem = ExlDataMgr.Item.GetRowById(GiftInfo.got_item_id);
                if (null != rItem) {
                    string showNum = rItem.GetRowField(ExlField_Item.ShowNum).ToString();
                    if (showNum != "-1") {
                        if (!showNum.Contains("%")) {
                            showNum = ExlDataMgr.GetTranslation(showNum);
                        }
                        if (!ItemShowName.gameObject.activeSelf) { ItemShowName.gameObject.SetActive(true); }
                        ItemShowName.text = showNum;
                    }
                    else {
                        if (GiftInfo.got_item_id == 10001 || GiftInfo.got_item_id == 10002 || GiftInfo.got_item_id == 10003 ||
                            GiftInfo.got_item_id == 10004) {
                            ItemShowName.text = "+" + GameCoinUtil.ToQianFenHaoString(GiftInfo.num);
                        }
                        else { ItemShowName.text = "x" + GiftInfo.num.ToString(); }
                    }
                }
            }
            bol = false;
        }

    }

    /// <summary>
    /// GetGiftName&& GiftIcon
    /// </summary>
    /// <param name="type"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    string GetGiftName(int type, int level) {
        // Linear scan of the gift table for the row whose QualityID equals type and whose Gift_Lv
        // equals level; rows that return null are skipped.
        for (int i = 0; i <= ExlDataMgr.AllianceGift.GetRowCount(); i++) {
            ExlRow rGift = ExlDataMgr.AllianceGift.GetRowByIndex(i);
            if (null != rGift) {
                int giftType = (int)rGift.GetRowField(ExlField_AllianceGift.QualityID);
                int giftLevel = (int)rGift.GetRowField(ExlField_AllianceGift.Gift_Lv);
                if (type == giftType && level == giftLevel) {
                    GiftId = (int)rGift.GetRowField(ExlField_AllianceGift.GiftID);
                    GiftIcon = rGift.GetRowField(ExlField_AllianceGift.Icon).ToString();
                    return ExlDataMgr.GetTranslation(rGift.GetRowField(ExlField_AllianceGift.GiftQuality).ToString());
                }
            }
        }
        // The literal string "null" is returned when no row matches, and GiftId and GiftIcon are
        // then left unchanged.
        return "null";
    }

}
