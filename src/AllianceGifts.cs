/*
 * Runs the alliance gift panel: it shows the gift level, the experience bar and one pooled
 * AllianceGiftsList row for each entry in Game.AlliancesMgr.AllianceInfo.gifts. InitAllianceGifts
 * rebuilds the whole view, and it runs on enable, on a new-gift notice and after each handled
 * operation reply. Rows send per-gift requests with operation code 120 and extend "1" or "2", and
 * the clear button sends extend "3". S2CGiftOptSuccess edits the shared gift list to match the
 * reply and then rebuilds. Rows call back through the static Instance to enable the clear button
 * when their countdown ends.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

/// <summary> 
/// 军团礼物 
/// </summary> 
public class AllianceGifts : ComponentBase {
    public UILabel GiftLevelLab;
    public UILabel GiftExp;
    public UISlider GiftSlider;
    public GameObject ClearGiftBtn;
    public UILabel ClearGiftLab;
    public UILabel GiftDec;
    public GameObject GiftParents;

    public GameObject DesTipsParents;

    /// <summary>
    /// Set in Awake so AllianceGiftsList rows can reach this panel; it holds the last panel that
    /// woke.
    /// </summary>
    public static AllianceGifts Instance;
    private GameObject giftListPrefab;
    /// <summary>
    /// Scratch list for the bulk clear branch: it collects the gifts to drop, and they are removed
    /// in a second pass.
    /// </summary>
    List<PBAllianceGift> giftList = new List<PBAllianceGift>();
    private string generalName = string.Empty;
    private string generalDes = string.Empty;
    /// <summary>
    /// Suffix for the names of newly created rows, starting at 100; UnActiveGiftTransform resets it
    /// on each rebuild.
    /// </summary>
    int index = 100;
    /// <summary>
    /// Pool of every row ever created; an inactive row is free to reuse, an active one is in use.
    /// </summary>
    private List<AllianceGiftsList> totalGift = new List<AllianceGiftsList>();

    void Awake() {
        Instance = this;
        gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(19));
        // The row prefab is loaded once here and instantiated on demand by GetFreeGiftList.
        giftListPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceGiftsList", false, true) as GameObject;

    }

    void OnEnable() {
        // The view is rebuilt before the handlers are attached, so it shows current data each time
        // the panel opens.
        InitAllianceGifts();//重新排序
        Singleton<Game>.Instance.AllianceOptResp += S2CGiftOptSuccess;
        Singleton<Game>.Instance.AllianceGiftExpLevelChange += ChangeGiftLevel;
        Singleton<Game>.Instance.AllianceNoticeNewGift += InitAllianceGifts;
        Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
    }
    void OnDisable() {
        // Each handler attached in OnEnable is detached here, so a hidden panel ignores replies
        // and reopening does not add duplicate handlers.
        Singleton<Game>.Instance.AllianceOptResp -= S2CGiftOptSuccess;
        Singleton<Game>.Instance.AllianceGiftExpLevelChange -= ChangeGiftLevel;
        Singleton<Game>.Instance.AllianceNoticeNewGift -= InitAllianceGifts;
        Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;

    }
    /// <summary>
    /// 点击清理礼物按钮
    /// </summary>
    void ClickClearGiftBtn() {
        // Requests the bulk clear; the reply lands in the final else branch of S2CGiftOptSuccess.
        GameSendMsg.C2SAllianceOperate(120, 0, "3");
    }

    /// <summary>
    /// 处理后服务端返回消息
    /// </summary>
    /// <param name="ays">Ays.</param>
    void S2CGiftOptSuccess(S2CAllianceOperate ays) {
        // Closes the loading indicator that AllianceGiftsList.ClickStateBtn opens before it sends
        // a request.
        LittleLoading.Close();
        if (ays.opt_type == 120) {
            //如果是打开礼物
            if (ays.extend == "1") {

                // For extend "1", the gift whose index equals be_opt_role_id is marked state 1,
                // and its row then shows as opened after the rebuild.
                foreach (PBAllianceGift gift in Game.AlliancesMgr.AllianceInfo.gifts) {
                    if (gift.index == ays.be_opt_role_id) {
                        gift.state = 1;
                        InitAllianceGifts();//重排列表
                        Game.S2CAllianceGiftOpen();
                        // Returning right after the change stops the loop over the list; in the
                        // "2" branch this matters because the list has just been modified.
                        return;
                    }
                }
            }//删除礼物
            else if (ays.extend == "2") {
                foreach (PBAllianceGift gift in Game.AlliancesMgr.AllianceInfo.gifts) {
                    if (gift.index == ays.be_opt_role_id) { //礼物位置
                        // Extend "2" removes the matching gift; if no gift matches, nothing
                        // changes and no rebuild happens.
                        Game.AlliancesMgr.AllianceInfo.gifts.Remove(gift);
                        InitAllianceGifts();//重排列表
                        Game.S2CAllianceGiftOpen();
                        return;
                    }
                }
            }//清理礼物
            else {
                //记录要删除的礼物
                foreach (PBAllianceGift gift in Game.AlliancesMgr.AllianceInfo.gifts) {
                    if (gift.state == 1) {
                        giftList.Add(gift);
                    }
                    else {
                        // Server time divided by 1000 is compared with expire_time; a difference
                        // of zero or less counts as expired, the same test that OpinionDescState
                        // uses.
                        long rTime = Game.GetServerTimeSeconds() / 1000;
                        if (gift.expire_time - rTime <= 0) {
                            giftList.Add(gift);
                        }
                    }
                }
                //删除
                foreach (PBAllianceGift gift in giftList) {
                    Game.AlliancesMgr.AllianceInfo.gifts.Remove(gift);
                }
                InitAllianceGifts();//重排列表
                Game.S2CAllianceGiftOpen();
            }
        }
    }

    /// <summary>
    /// 未激活的礼物隐藏
    /// </summary>
    void UnActiveGiftTransform() {
        // The counter is reset, so rows created after this rebuild are numbered from 100 again.
        index = 100;
        if (GiftParents.transform.childCount > 0) {
            for (int i = 0; i < GiftParents.transform.childCount; i++) {
                // Every row is hidden first; GetFreeGiftList then reactivates only as many as
                // there are gifts, so rows left over from removed gifts stay hidden.
                GiftParents.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 道具UI位置变化
    /// </summary>
    /// <param name="itemId"></param>
    void ItemS2CUpdate(int itemId) {
        ExlRow rItem = ExlDataMgr.Item.GetRowById(itemId);
        if (null == rItem) return;
        int itemType = (int)rItem.GetRowField(ExlField_Item.ItemType);
        // UpdataItem is filled in by AllianceGiftsList.GetRes just before a claim request; if it
        // is set, the item effect plays from that row's position.
        UpdataItem isUpdata = Game.ItemsMgr.UpdataItem;
        if (null != isUpdata) {
            Game.ItemsMgr.UpdataItem.ItemID = itemId;
            Singleton<GetResAndGoosMgr>.Instance.ShowItemEffect(isUpdata.ItemParent.transform, isUpdata.ItemPos.transform, isUpdata.ItemID, 1);
        }
    }


    /// <summary>
    /// 勇士军团礼物等级名称，数量，进度条变化
    /// </summary>
    void ChangeGiftLevel() {
        int generalLevel = Game.AlliancesMgr.AllianceInfo.gift_level;
        generalName = ExlField_AllianceGiftLv.GetGiftGeneral(generalLevel);
        GiftLevelLab.text = generalName;

        int quaName = ExlField_AllianceGiftLv.GetGiftGeneralQua(generalLevel);
        GiftLevelLab.color = Game.DockMgr.GetQualityColor(quaName);
        // The bar target is the experience needed for the next level, e.g. with gift_exp 1500 and
        // a next-level value of 3000, the label reads both numbers and the slider sits at 0.5.
        int totalExp = ExlField_AllianceGiftLv.GetGiftUpExp(generalLevel + 1);
        long exp = Game.AlliancesMgr.AllianceInfo.gift_exp;
        GiftExp.text = GameCoinUtil.ToQianFenHaoString(exp) + "/" + GameCoinUtil.ToQianFenHaoString(totalExp);
        // Casting totalExp to float makes this a float division, so the slider gets a fraction
        // instead of an integer result of 0 or 1.
        GiftSlider.value = exp / (float)totalExp;

        // Kept together with generalName for the tooltip that OnClickDown shows.
        generalDes = ExlField_AllianceGiftLv.GetGiftGeneralDes(generalLevel);

    }

    /// <summary>
    /// 礼物列表是否为空
    /// </summary>
    void OpinionDescState() {
        // With no gifts, the clear button is hidden and the empty-list description is shown at a
        // fixed local position.
        if (Game.AlliancesMgr.AllianceInfo.gifts.Count <= 0) {
            ClearGiftBtn.SetActive(false);
            GiftDec.gameObject.SetActive(true);
            GiftDec.transform.localPosition = new Vector3(0, -360, 0);
        }
        else {
            GiftDec.gameObject.SetActive(false);
            ClearGiftBtn.SetActive(true);
            // The button starts disabled and is enabled by the first gift that is opened or
            // expired, the same gifts the bulk clear removes; e.g. two unexpired unopened gifts
            // leave it disabled.
            SetClearBtnState(false);
            foreach (PBAllianceGift gift in Game.AlliancesMgr.AllianceInfo.gifts) {
                if (gift.state == 1) {
                    SetClearBtnState(true);
                    break;
                }
                else {
                    long rTime = Game.GetServerTimeSeconds() / 1000;
                    if (gift.expire_time - rTime <= 0) {
                        SetClearBtnState(true);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 清理按钮显示状态
    /// </summary>
    /// <param name="isenable"></param>
    public void SetClearBtnState(bool isenable) {
        if (isenable) {
            ClearGiftBtn.GetComponent<UIButton>().isEnabled = true;
            ClearGiftLab.color = Color.white;
        }
        else {
            ClearGiftBtn.GetComponent<UIButton>().isEnabled = false;
            // Disabled state uses a grey label colour; enabled state uses white.
            ClearGiftLab.color = new Color(142 / 255f, 142 / 255f, 142 / 255f);
        }
    }

    /// <summary>
    /// 勇士军团初始化
    /// </summary>
    void InitAllianceGifts() {
        // Order matters: the header and clear-button state come first, rows are hidden before
        // being handed out again, and the table is laid out last.
        ChangeGiftLevel();
        UnActiveGiftTransform();
        OpinionDescState();
        foreach (PBAllianceGift gift in Game.AlliancesMgr.AllianceInfo.gifts) {
            AllianceGiftsList giftList = GetFreeGiftList();
            giftList.InitAllianceGiftsList(gift);
        }
        // UITable positions the active children, so the rows reactivated above are laid out in
        // list order.
        GiftParents.GetComponent<UITable>().Reposition();
    }
    /// <summary>
    /// 获取空闲的礼物列表项
    /// </summary>
    /// <returns></returns>
    AllianceGiftsList GetFreeGiftList() {
        // The first inactive pooled row is reactivated and reused; a new child is created only
        // when all rows are in use.
        foreach (AllianceGiftsList gift in totalGift) {
            if (null != gift && !gift.gameObject.activeSelf) {
                gift.gameObject.SetActive(true);
                return gift;
            }
        }
        // New rows are parented under GiftParents and added to the pool, so later rebuilds can
        // reuse them.
        GameObject newObj = NGUITools.AddChild(GiftParents, giftListPrefab);
        newObj.name = "giftList" + index;
        index++;
        if (newObj == null) {
            Debug.LogError("gift list is null");
        }
        AllianceGiftsList giftobj = newObj.GetComponent<AllianceGiftsList>();
        totalGift.Add(giftobj);
        return giftobj;
    }

    /// <summary>
    /// 点击详细说明
    /// </summary>
    public void OnClickDown() {
        // Shown while the header is pressed and closed by OnClickUp; it uses the level name and
        // description cached by ChangeGiftLevel.
        DesTipMgr.OnenTip(generalName, generalDes, DesTipsParents, new Vector3(-45, -70, 0));
    }
    /// <summary>
    /// 结束点击详细说明
    /// </summary>
    public void OnClickUp() {
        DesTipMgr.CloseTip();
    }

}
