/*
 * Shows a single mail in a detail panel. InitMailPlayerInbox copies the server record into fields,
 * then picks the sender icon, title and body text from the group and sub-type. It then builds the
 * reward list and sets the claim button from the mail state. Reward rows are pooled:
 * MailRewardList hides every existing row, and GetFreeItem reactivates a hidden one or
 * instantiates the row prefab. Buttons send share, claim, join-alliance and delete requests behind
 * a loading overlay. Replies arrive through Game events subscribed in Awake and OnEnable; they
 * close the overlay and update the button or close the panel, reusing the group, arg and mail ids
 * cached at init.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class MailPlayerInbox : ComponentBase
{
    // 上半部分的控件.
    public UITexture MainBgIcon; // 主界面背景贴图.
    /// <summary>
    /// Set from the server record in InitMailPlayerInbox; every request this panel sends (share,
    /// claim, delete, join) is keyed by it.
    /// </summary>
    public long MailId; // 邮件的 Id.
    public UILabel MailTypeLabel; // 邮件类型名称.
    public UILabel MailTitleLabel; // 邮件标题名称.
    public UILabel MailSubtTitleLab; // 邮件副标题名称.
    public UILabel MailTimeLabel; // 邮件时间.
    public UILabel MailTimeLabel2; // 邮件时间2.
    public UILabel MailDecLabel; // 邮件内容.

    // 全服邮件
    public UILabel AllServerMailDecLabel; // 全服邮件文字

    /// <summary>
    /// ResetPos needs a UITable on this object and a UIScrollView on its parent; server mails 9998
    /// and 9999 hide it when they carry no reward.
    /// </summary>
    public GameObject ObjTableParent; // 获得部分是否显示.
    public GameObject GetTableParent; // 获得列表父节点.
    public GameObject GetTableParentBtn; // 领取按钮.
    public GameObject PrizeObj; // 奖励界面.

    public GameObject InboxInfo; // 打开邮件.
    public UITexture FromHeadIcon; // 发件人头像.
    public UIButton JoinAllianceBtn; // 加入联盟
    public UIButton GetRewardBtn; // 领取奖励
    /// <summary>
    /// Only set by the alliance recruit branch when the mail has an Invite accessory;
    /// OnClickJoinAllianceBtn sends whatever value it holds.
    /// </summary>
    private long curAllianceId; // 联盟id.

    public UILabel GetRewardBtnLab; // 联盟奖励按钮文字.
    /// <summary>
    /// Group and arg ids are passed with MailId to the mail manager after a claim and to
    /// MailGroupUI before a delete.
    /// </summary>
    private int curGroupId; // 当前组 id,
    private long curArgId; // 当前组 id 对应的 ID.

    /// <summary>
    /// Replaced by the record passed to InitMailPlayerInbox; the reward list and the claim handler
    /// read its accessory rewards.
    /// </summary>
    net_pb.S2CMaillInfo MailInfo = new net_pb.S2CMaillInfo();
    /// <summary>
    /// Pool of every reward row instantiated under GetTableParent; rows are hidden and reactivated
    /// between mails, never removed from the list.
    /// </summary>
    List<MailRewardItem> totalItem = new List<MailRewardItem>();
    /// <summary>
    /// Copied from the server state; OnClickDeleteBtn refuses deletion while it is 0, and a
    /// successful claim sets it to 1, so a claimed mail becomes deletable without reopening.
    /// </summary>
    private int mailState; // 邮件的状态.
    private int MailMark; // 金色邮件标记.
    private int MailChildType; // 邮件子类型标记.
    /// <summary>
    /// Filled only for sub-type 79, which is also the only case in which OnClickTowerPoint reads
    /// these coordinates.
    /// </summary>
    private int TowerUnitX; // 塔的坐标X.
    private int TowerUnitY; // 塔的坐标Y.
    /// <summary>
    /// Reward row prefab, loaded lazily on the first GetFreeItem call and then reused.
    /// </summary>
    private GameObject perfabs;

    void Awake()
    {
        if (MainBgIcon != null)
            // 读取图片资源.
            MainBgIcon.mainTexture = GameAssetCache.LoadTexture("Textures/MailInfoImage/TY-daditu", true, true, true);

        // Claim-result and CV events stay subscribed for the whole life of the component, unlike
        // the delete and join events, which follow the enabled state.
        Singleton<Game>.Instance.MailGetRewardEvent += new Game.OnS2CGetRewardRet(S2CMailGetReward);
        Singleton<Game>.Instance.S2CGetCVEvent += GetCV;
    }

    void OnDestroy()
    {
        // A new delegate instance still detaches the Awake handler, because C# delegate equality
        // compares target and method.
        Singleton<Game>.Instance.MailGetRewardEvent -= new Game.OnS2CGetRewardRet(S2CMailGetReward);
        Singleton<Game>.Instance.S2CGetCVEvent -= GetCV;
    }

    void OnEnable()
    {
        // Delete and join replies only reach this instance while it is enabled; OnDisable removes
        // both handlers.
        Singleton<Game>.Instance.MailDeleteOnce += new Game.OnMailDeleteOnce(S2CMailDeleteOnceSuccess);
        Singleton<Game>.Instance.AllianceJoinOrCreate += new Game.OnS2CAllianceJoinOrCreate(AllianceJoin);
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.MailDeleteOnce -= new Game.OnMailDeleteOnce(S2CMailDeleteOnceSuccess);
        Singleton<Game>.Instance.AllianceJoinOrCreate -= new Game.OnS2CAllianceJoinOrCreate(AllianceJoin);
    }

    // 加入联盟.
    private void AllianceJoin()
    {
        // Closes the overlay opened by OnClickJoinAllianceBtn, then replaces all open panels with
        // the alliance main UI.
        LittleLoading.Close();
        WorldUIMain.Instance.CloseAllUIPanel();
        WorldUIMain.Instance.OpenMainFuncUIPanelBase("Prefabs/Alliance/AllianceMainUI");
    }

    /// <summary>
    /// 获得的圣卡是否能直接获得(由圣卡的购买方式决定)
    /// </summary>
    /// <param name="CVid">CVID</param>
    /// <returns>是否能获得</returns>
    bool CheckIsBuyCv(int CVid)
    {
        bool flag = false;
        int cvBuyWay = ExlField_CVData.GetCvBuyWay(CVid);
        // Returns false only when the card's buy way is LEVELUPMALL or SHOP; every other buy way
        // returns true.
        if (cvBuyWay != (int)CVBuyWay.LEVELUPMALL && cvBuyWay != (int)CVBuyWay.SHOP)
        {
            return true;
        }
        return flag;
    }


    private void GetCV(int infoId)
    {
        LittleLoading.Close();
        // For cards bought through LEVELUPMALL or SHOP only the overlay is closed and no success
        // panel appears.
        if (!CheckIsBuyCv(infoId))
        {
            return;
        }
        ExlRow row = ExlDataMgr.CVData.GetRowById(infoId);
        // An id with no CV table row shows nothing.
        if (row != null)
        {
            // All panels and windows are closed first, then the success panel is instantiated
            // under CenterCityUI and initialised with the CV row.
            WorldUIMain.Instance.CloseAllUIPanel();
            WorldUIMain.Instance.CloseAllWindows();
            GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/Base/CVGetSuccessPanel", false, true, true) as GameObject;
            GameObject obj1 = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI,
                    prefab);
            obj1.GetComponent<CVGetSuccessUI>().Init(row);
            Singleton<MessageTotalMgr>.Instance.PushMessage(222, false, row.GetRowField(ExlField_CVData.CVImageID));
        }
    }

    /// <summary>
    /// 领取邮件返回操作.
    /// </summary>
    void S2CMailGetReward()
    {
        LittleLoading.Close(); // 关闭转场动画.
        // Uses the ids cached at init, so the update refers to the mail last opened in this panel.
        Game.MailMgr.GetRewardUpdateState(curGroupId, curArgId, MailId); // 修改邮件状态.
        mailState = 1; // 已领取.

        if (GetRewardBtn != null)
            GetRewardBtn.isEnabled = false; // 按钮不显示.
        if (GetRewardBtnLab != null)
        {
            // Same grey and text as the already-claimed branch in InitMailPlayerInbox; the two
            // must stay in step.
            GetRewardBtnLab.color = new Color(0.5568628f, 0.5568628f, 0.5568628f, 1f);
            GetRewardBtnLab.text = ExlDataMgr.GetText(4812); // 已领取
        }
    }

    // 打开邮件.
    public void InitMailPlayerInbox(net_pb.S2CMaillInfo info)
    {
        LittleLoading.Close(); // 关闭转场动画.
        #region 获得某一封邮件的信息.
        MailInfo = info;
        MailTypeLabel.text = ExlField_Mail.GetMailTypeName(MailInfo.branch_type);
        MailInfo = info;
        // From here on, MailChildType equals branch_type, so the later branches may test either
        // one.
        MailId = MailInfo.id;
        MailChildType = MailInfo.branch_type;
        mailState = MailInfo.state;
        curGroupId = MailInfo.group;
        curArgId = MailInfo.arg;

        // Hidden by default; only the server mail branch without a reward shows it again.
        if (AllServerMailDecLabel != null)
            AllServerMailDecLabel.gameObject.SetActive(false);

        // 区分头像类型.
        if (curGroupId == 11 || curGroupId == 12)
        {
            // 玩家头像.
            string path = "Textures/HeadIcons/" + MailInfo.from_avatar;
            // Groups 11 and 12 load the icon named by the sender avatar under Textures/HeadIcons;
            // all other groups use the icon configured for the sub-type.
            FromHeadIcon.mainTexture = GameAssetCache.LoadTexture(path, true, true, true);
        }
        else
        {
            // 系统头像.（从表格中读取）
            string systemHeadName = ExlField_Mail.GetMailIcon(MailInfo.branch_type);
            FromHeadIcon.mainTexture = GameAssetCache.LoadTexture(systemHeadName, true, true, true);
        }

        // 读取标题.
        if (MailTitleLabel != null)
        {
            // Share mails and sub-types 9998 and 9999 show the server title; all others use the
            // table title, which the alliance rename branch overwrites later.
            if (MailInfo.branch_type == (int)MAIL_TYPE.SHARE || MailChildType == 9998 || MailChildType == 9999)
            {
                MailTitleLabel.text = MailInfo.title;
            }
            else
            {
                MailTitleLabel.text = ExlField_Mail.GetMailTitle(MailChildType);
            }
        }
        // The server value is scaled by 1000 before formatting, e.g. 1,700,000,000 becomes
        // 1,700,000,000,000; the 1000L operand keeps the product 64-bit.
        long dataTime = info.time * 1000L;
        MailTimeLabel.text = Game.FormatTime(dataTime, "HH:mm:ss");
        MailTimeLabel2.text = Game.FormatTime(dataTime, "yy/MM/dd");

        // Only the first matching branch sets the body; most fill the {0}/{1} placeholders of the
        // table text with accessory fields.
        if (MailChildType == (int)MAIL_TYPE.ALLIANCE_ROLE_LEAVE_ALLIANCE)
        {
            // The leaving member shows as (key)value, e.g. key TAG and value Name give (TAG)Name.
            string role_ = "(" + MailInfo.accessory.name.key + ")" + MailInfo.accessory.name.value;
            MailDecLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType), role_);
        }
        else if (MailInfo.branch_type == (int)MAIL_TYPE.SHARE) // 分享.
        {
            MailDecLabel.text = MailInfo.content;
        }

        // 资源采集（保持在资源容量的95%）
        else if (MailInfo.branch_type == (int)MAIL_TYPE.RESOURCE_STORAGE_NOTICE)
        {
            MailDecLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType), MailInfo.accessory.name.key, MailInfo.accessory.name.value);
        }
        // 联盟邀请.
        else if (MailChildType == (int)MAIL_TYPE.ALLIANCE_MEMBER_RECRUIT)
        {
            // Without an Invite accessory the body and curAllianceId stay as they were, but the
            // join button is still set from button_state.
            if (MailInfo.accessory.Invite != null)
            {
                curAllianceId = MailInfo.accessory.Invite.allianceId;
                string name2 = "(" + MailInfo.accessory.Invite.allianceTag + ")" + MailInfo.accessory.Invite.allianceName;
                MailDecLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType), MailInfo.accessory.Invite.roleName, name2);
            }

            // A false button_state enables the join button; true disables it.
            if (!MailInfo.button_state)
            {
                if (JoinAllianceBtn != null)
                    JoinAllianceBtn.isEnabled = true;
            }
            else
            {
                if (JoinAllianceBtn != null)
                    JoinAllianceBtn.isEnabled = false;
            }
        }
        // 确认悬赏，邮件内容
        else if (MailChildType == (int)MAIL_TYPE.PIRATE_REWARD_RESULT)
        {
            string pirateNpcName = ExlField_PirateData.GetPirateNameByID(MailInfo.accessory.rewards.pirate);

            string pirateName = ExlField_Mail.GetMailText(MailChildType);
            MailDecLabel.text = string.Format(pirateName, pirateNpcName);
        }
        else if (MailChildType == (int)MAIL_TYPE.ALLIANCE_EQUIP_SUCCESS)
        {
            // An empty key drops the parentheses, so an empty key with value Name gives just Name.
            string name = !string.IsNullOrEmpty(MailInfo.accessory.name.key) ?
                ("(" + MailInfo.accessory.name.key + ")" + MailInfo.accessory.name.value) :
                 MailInfo.accessory.name.value;

            string equipName = ExlField_Mail.GetMailText(MailChildType);
            MailDecLabel.text = string.Format(equipName, name);
        }
        else if (MailChildType == (int)MAIL_TYPE.RESEARCH_TEAM)
        {
            string titleName = ExlField_Title.GetTitleName(MailInfo.accessory.count.value);
            string language = ExlField_Mail.GetMailText(MailChildType);
            MailDecLabel.text = string.Format(language, titleName);
        }
        // 联盟改名字.
        else if (MailChildType == (int)MAIL_TYPE.ALLIANCE_CHANGE_NAME)
        {
            // Overrides the title set earlier, inserting the new alliance name into the table
            // title.
            MailTitleLabel.text = string.Format(ExlField_Mail.GetMailTitle(MailChildType), MailInfo.accessory.name.value);
            string language = ExlField_Mail.GetMailText(MailChildType);
            MailDecLabel.text = string.Format(language, MailInfo.accessory.name.key, MailInfo.accessory.name.value);
        }

        // 要显示坐标的邮件.
        else if (MailChildType == 79)
        {
            string language = ExlField_Mail.GetMailText(MailChildType);
            // Kept in fields so OnClickTowerPoint can move to the same point.
            this.TowerUnitX = MailInfo.accessory.point.x;
            this.TowerUnitY = MailInfo.accessory.point.y;
            MailDecLabel.text = string.Format(language, TowerUnitX, TowerUnitY);
        }
        // 盟友召唤 accept_num, enough_gold:false, 
        else if (MailChildType == (int)MAIL_TYPE.ALLIANCE_INVITE_NO_GOLD)
        {
            // Expects params to hold at least one entry; only the first is inserted.
            MailDecLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType), MailInfo.@params[0]);
        }
        // 服务器邮件，领取banner奖励
        else if (MailChildType == 9998 || MailChildType == 9999)
        {
            // With a reward, the table stays visible and the text goes in MailDecLabel; without
            // one, the table is hidden and the standalone label shows the text.
            if (MailInfo.have_reward)
            {
#region 有奖励
                if (ObjTableParent != null)
                    ObjTableParent.SetActive(true);

                if (AllServerMailDecLabel != null)
                    AllServerMailDecLabel.gameObject.SetActive(false);

                MailDecLabel.text = MailInfo.content;
#endregion
            }
            else
            {
                if (ObjTableParent != null)
                    ObjTableParent.SetActive(false);

                if (AllServerMailDecLabel != null)
                {
                    AllServerMailDecLabel.gameObject.SetActive(true);
                    AllServerMailDecLabel.text = MailInfo.content;
                }
            }
        }
        else if (MailChildType == 35 || MailChildType == 37 || MailChildType == 39)
        {
            string activityName = ExlField_EventInfo.GetEventTypeName(MailInfo.accessory.rewards.activityType, MailInfo.accessory.rewards.eventType);
            string rankType = string.Empty;
            // An arg of 1, 2 or 3 uses text 133, 134 or 135, any value above 3 uses 136, and 0 or
            // less leaves the rank empty; e.g. arg 5 formats text 136 with 5.
            if (MailInfo.accessory.rewards.arg == 1)
            {
                rankType = string.Format(ExlDataMgr.GetText(133), MailInfo.accessory.rewards.arg);
            }
            else if (MailInfo.accessory.rewards.arg == 2)
            {
                rankType = string.Format(ExlDataMgr.GetText(134), MailInfo.accessory.rewards.arg);
            }
            else if (MailInfo.accessory.rewards.arg == 3)
            {
                rankType = string.Format(ExlDataMgr.GetText(135), MailInfo.accessory.rewards.arg);
            }
            else if (MailInfo.accessory.rewards.arg > 3)
            {
                rankType = string.Format(ExlDataMgr.GetText(136), MailInfo.accessory.rewards.arg);
            }

            MailDecLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType), activityName, rankType);
        }
        else if (MailChildType == 45 || MailChildType == 87 || MailChildType == 86 || MailChildType == 88)
        {
            MailDecLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType), MailInfo.accessory.rewards.arg);
        }
        else if (MailChildType == 34 || MailChildType == 73 || MailChildType == 74 || MailChildType == 36 ||
            MailChildType == 75 || MailChildType == 76 || MailChildType == 38 || MailChildType == 77 ||
            MailChildType == 78 || MailChildType == 40 || MailChildType == 41 || MailChildType == 42 ||
            MailChildType == 43 || MailChildType == 44)
        {
            string activityName = ExlField_EventInfo.GetEventTypeName(MailInfo.accessory.rewards.activityType, MailInfo.accessory.rewards.eventType);
            MailDecLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType), activityName, MailInfo.accessory.rewards.arg);
        }
        // 其他类型，拿表格内容.
        else
        {
            // Any sub-type not matched above shows its table text with no placeholders filled.
            MailDecLabel.text = ExlField_Mail.GetMailText(MailChildType);
        }
#endregion
        #region 奖励界面.
        MailMark = MailInfo.mark; // 金色邮件.
        // Must run after the fields above are set, since it reads MailChildType and MailInfo.
        MailRewardList();

        // The claim button is shown for every mail type; its enabled state and text follow the
        // server state, with 1 meaning claimed.
        if (GetRewardBtn != null)
            GetRewardBtn.gameObject.SetActive(true); // 领取按钮显示.
        if (info.state == 1) // 已领取.
        {
            if (GetRewardBtn != null)
                GetRewardBtn.isEnabled = false;
            if (GetRewardBtnLab != null)
            {
                GetRewardBtnLab.color = new Color(0.5568628f, 0.5568628f, 0.5568628f, 1f);
                GetRewardBtnLab.text = ExlDataMgr.GetText(4812); // 已领取
            }
        }
        else
        {
            if (GetRewardBtn != null)
                GetRewardBtn.isEnabled = true;
            if (GetRewardBtnLab != null)
            {
                GetRewardBtnLab.color = Color.white;
                GetRewardBtnLab.text = ExlDataMgr.GetText(211); // 领取
            }
        }
        #endregion

        // Layout runs 0.1 s later, after the rows activated during this call are in place.
        Invoke("ResetPos", 0.1f);
    }

    // 点击坐标.
    public void OnClickTowerPoint()
    {
        // Only sub-type 79 stores a point, so clicks on other mails do nothing.
        if (MailChildType == 79)
        {
            WorldUIMain.Instance.CloseAllUIPanel();

            // The scene is changed with the list {1, 0} before moving; the mail's view coordinates
            // are converted to world units for GotoPositionByUnit.
            List<int> param = new List<int>();
            param.Add(1);
            param.Add(0);
            WorldUIMain.Instance.OnSceneChange(param, true);

            // 前往指定的点的坐标.
            WorldUnit wordUnit = World.TransformViewUnitToUnit(TowerUnitX, TowerUnitY);
            WorldUIMain.Instance.GotoPositionByUnit(wordUnit.x, wordUnit.y);
        }
    }

#region 表格显示.
    void ResetPos()
    {
        if (ObjTableParent != null)
        {
            // Repositions the table first, then resets the scroll position, bounds and clipping,
            // so the scroll view matches the new list.
            ObjTableParent.GetComponent<UITable>().Reposition();
            ObjTableParent.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
            ObjTableParent.transform.parent.gameObject.GetComponent<UIScrollView>().RestrictWithinBounds(true);
            ObjTableParent.transform.parent.gameObject.GetComponent<UIScrollView>().ResetClipping();
        }
    }

    // 列表收集道具.
    void MailRewardList()
    {
        int i = 0;
        // Only these sub-types have a reward panel; for any other type PrizeObj is left as it was
        // and no rows are built.
        if (MailChildType == 4 || MailChildType == 34 || MailChildType == 73 || MailChildType == 74
            || MailChildType == 35 || MailChildType == 36 || MailChildType == 75 || MailChildType == 76
            || MailChildType == 37 || MailChildType == 38 || MailChildType == 77 || MailChildType == 78
            || MailChildType == 39 || MailChildType == 40 || MailChildType == 41 || MailChildType == 42
            || MailChildType == 43 || MailChildType == 44 || MailChildType == 45 || MailChildType == 86
            || MailChildType == 87 || MailChildType == 63 || MailChildType == 88 || MailChildType == 64
            || MailChildType == 1001 || MailChildType == 1002 || MailChildType == 1003 || MailChildType == 1004
            || MailChildType == 1005 || MailChildType == 1006 || MailChildType == 1007 || MailChildType == 1008
            || MailChildType == 1009 || MailChildType == 1010 || MailChildType == 1011 || MailChildType == 57
            || MailChildType == 1012 || MailChildType == 9998 || MailChildType == 9999 || MailChildType == 82
            || MailChildType == 1013)
        {
            if (PrizeObj != null)
                PrizeObj.SetActive(true); // 奖励界面.
#region 如果列表父容器的位置为空则不更新界面.
            if (GetTableParent == null)
                return;

            int j;
            // Rows from a previous mail are hidden, not destroyed, so GetFreeItem can reuse them.
            if (GetTableParent.transform.childCount > 0)
            {
                // 如果父物体的子物体数量大于 0 就清空.
                for (j = 0; j < GetTableParent.transform.childCount; j++)
                {
                    GetTableParent.transform.GetChild(j).gameObject.SetActive(false);
                }
            }

            if (GetTableParentBtn != null)
                GetTableParentBtn.SetActive(true); // 领取按钮.

            // 邮件中的奖励为空.
            if (MailInfo.accessory.rewards == null)
                return;

            if (MailInfo.accessory.rewards.gifts == null && MailInfo.accessory.rewards.rewards == null)
                return;
#endregion
            #region 联盟礼包.
            // Gift ids are matched against the QualityID column of the alliance gift table, and a
            // 0 ends the list. The matched row's GiftID supplies the icon, name and quality, and
            // the count shown is 1.
            foreach (int iter in MailInfo.accessory.rewards.gifts)
            {
                int gift = iter; // 道具 id.
                if (gift == 0)
                    break;

                MailRewardItem mailItem = GetFreeItem();
                for (int j1 = 0; j1 <= ExlDataMgr.AllianceGift.GetRowCount(); ++j1)
                {
                    ExlRow row = ExlDataMgr.AllianceGift.GetRowByIndex(j1);
                    if (row != null && (int)row.GetRowField(ExlField_AllianceGift.QualityID) == gift)
                    {
                        int giftId = (int)row.GetRowField(ExlField_AllianceGift.GiftID);

                        string icon1 = ExlField_AllianceGift.GetGiftIcon(giftId);
                        mailItem.SetIcon(icon1);
                        mailItem.SetName(ExlField_AllianceGift.GetGiftName(giftId), ExlField_Item.GetItemQua(giftId));
                        mailItem.SetCount(1);          // 数量显示不到.
                        // i numbers rows across both loops, so names run item0, item1 and so on in
                        // the order added.
                        mailItem.gameObject.name = "item" + i++;
                        break;
                    }
                }
            }
            #endregion
            #region 奖励道具列表.
            // arg1 is the item id. For the listed item types, arg2 goes to the name lookup and the
            // count shows 1; for other types, the name gets 0 and arg2 is the count, e.g. arg2 500
            // shows 500.
            foreach (PBReward reward1 in MailInfo.accessory.rewards.rewards)
            {
                MailRewardItem mailItem1 = GetFreeItem();

                // 图标.
                string Icon = ExlField_Item.GetItemRes((int)reward1.arg1);
                mailItem1.SetIcon(Icon);

                int diTu = ExlField_Item.GetDiTu((int)reward1.arg1);
                mailItem1.SetBgIcon(diTu);

                int type = ExlField_Item.GetItemType((int)reward1.arg1);
                if (type == (int)ITEM_TYPE.GENERAL || type == (int)ITEM_TYPE.CV_PIECE
                    || type == (int)ITEM_TYPE.PLANE_PIECE || type == (int)ITEM_TYPE.PLANE_LUNHUI_PIECE
                    || type == (int)ITEM_TYPE.PLANE_JINHUAXINGHUAXING_PIECE || type == (int)ITEM_TYPE.TANK_PIECE
                    || type == (int)ITEM_TYPE.PLANE || type == (int)ITEM_TYPE.TANK_WITH_DURABILITY || type == (int)ITEM_TYPE.OFFICER)
                {
                    // 名称.
                    string name = ExlField_Item.GetItemName((int)reward1.arg1, reward1.arg2);
                    int quality = ExlField_Item.GetItemQua((int)reward1.arg1);
                    mailItem1.SetName(name, quality);
                    mailItem1.SetCount(1);
                }
                else
                {
                    // 名称.
                    string name = ExlField_Item.GetItemName((int)reward1.arg1, 0);
                    int quality = ExlField_Item.GetItemQua((int)reward1.arg1);
                    mailItem1.SetName(name, quality);

                    // 数量.
                    mailItem1.SetCount(reward1.arg2);
                }

                mailItem1.gameObject.name = "item" + i++;
            }
            #endregion

            // Lays the table out again once all rows are active.
            RefreshTable();
        }
    }

    // 列表父容器.
    MailRewardItem GetFreeItem()
    {
        // Loaded once and kept in perfabs for later calls.
        if (perfabs == null)
            perfabs = GameAssetCache.LoadPrefab("Prefabs/Mail/MailPlayerInboxGetList", false, true, true) as GameObject;

        // Returns the first pooled row whose object is inactive, reactivating it and skipping null
        // entries; if none is free, a new row is instantiated under GetTableParent and added to
        // the pool.
        int i;
        for (i = 0; i < totalItem.Count; i++)
        {
            if (totalItem[i] != null && !totalItem[i].gameObject.activeSelf)
            {
                //表格中克隆物体的显示.
                totalItem[i].gameObject.SetActive(true);
                return totalItem[i];
            }
        }
        GameObject obj = NGUITools.AddChild(GetTableParent, perfabs);
        MailRewardItem _item = obj.GetComponent<MailRewardItem>();
        totalItem.Add(_item);
        return _item;
    }

    // 刷新表格的信息.
    void RefreshTable()
    {
        if (GetTableParent != null)
            GetTableParent.GetComponent<UITable>().Reposition();
    }
#endregion

    // 删除邮件（单封）.
    public void OnClickDeleteBtn()
    {
        // Unclaimed mails (state 0) cannot be deleted and push a message instead; any other state
        // asks for confirmation with text 1466 and calls ClickDelete2 on confirm.
        if (mailState == 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-11215, false);
        }
        else
        {
            MessageCase messageCase = new MessageCase();
            messageCase.Show(ExlDataMgr.GetText(1466),
                WorldUIMain.Instance.CenterCityUI, ClickDelete2, null, null, null, string.Empty, 0);
        }
    }

    void ClickDelete2(object obj)
    {
        // The group list is updated first with the cached ids, then the delete request is sent;
        // the panel closes when S2CMailDeleteOnceSuccess arrives.
        if (MailGroupUI.Instance != null)
            MailGroupUI.Instance.DeleteClickAfter(curGroupId, curArgId);

        Game.MailMgr.MailOnceDelete(MailId);  // 删除邮件发包.
    }

    void S2CMailDeleteOnceSuccess(net_pb.PBLongs ays)
    {
        LittleLoading.Close(); // 关闭转场动画.

        // Closes the topmost panel without the closing effect once the server confirms the delete.
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT); // 关闭最后一界面.
    }

    // 邮件分享.
    public void OnClickShareBtn()
    {
        // Opens the loading overlay with 20.0f, as the other requests do, before sending the
        // share.
        LittleLoading.Open(20.0f);
        GameSendMsg.MailShare(MailId);
    }

    // 领取邮件.
    public void OnClickGetBtn()
    {
        LittleLoading.Open(20.0f); // 转场动画.
        // The local item update runs straight after sending, before the server reply; mails
        // carrying only gifts skip it.
        GameSendMsg.MailDeliverReward(MailId);
        if (MailInfo.accessory.rewards != null && MailInfo.accessory.rewards.rewards != null && MailInfo.accessory.rewards.rewards.Count > 0)
        {
            Singleton<Game>.Instance.IsOpenByLevelUp = false;
            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(MailInfo.accessory.rewards.rewards);
        }
    }

    // 联盟邮件加入联盟.
    public void OnClickJoinAllianceBtn()
    {
        LittleLoading.Open(20.0f);
#region 发包（加入联盟）
        // Sends the alliance id stored from the recruit mail; AllianceJoin handles the reply.
        GameSendMsg.C2S_MailJoinAlliance(MailId, curAllianceId);
#endregion
    }
}
