/*
 * Shows the detail view of a single mini-wonder mail. InitMailPlayerInbox must run first: it
 * copies the mail's id, group, arg and state into fields, fills the labels, and builds either the
 * point list or the reward list from pooled child rows. Pooled rows are hidden rather than
 * destroyed, then reused through GetFreeMinList and GetFreeItem. The claim button sends a reward
 * request, and MailGetRewardEvent later greys the button and sets mailState to 1. Delete needs
 * that nonzero state and a confirmation, and the panel closes when MailDeleteOnce fires.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class MailPlayerInboxMinMiracle : ComponentBase {


    /// <summary>
    /// Copied from info.id in InitMailPlayerInbox and used as the target of both the reward request
    /// and the single-mail delete.
    /// </summary>
    public long MailId;

    //Label
    public UILabel MailTypeLabel;
    public UILabel MailTitleLabel;
    public UILabel MailSubtTitleLab;
    public UILabel MailTimeLabel;
    public UILabel MailTimeLabel2;
    public UILabel MailDecLabel;


    public GameObject ObjTableParent;
    public GameObject LabelTableParent;
    public GameObject LabelTableParentDes;

    public GameObject GetTableParent;
    public GameObject GetTableParentBtn;
    public GameObject PrizeObj;

    //Icon
    public UITexture FromHeadIcon;

    //按钮
    public UIButton GetRewardBtn;
    public UILabel GetRewardBtnLab;

    //信息
    private S2CMaillInfo MailInfo = new S2CMaillInfo();
    /// <summary>
    /// curGroupId and curArgId identify the mail group in Game.MailMgr and are passed back on
    /// reward update and delete.
    /// </summary>
    private int curGroupId;
    private long curArgId;
    /// <summary>
    /// Starts from info.state; S2CMailGetReward sets it to 1, and OnClickDeleteBtn refuses to
    /// delete while it is 0.
    /// </summary>
    private int mailState;
    private int MailMark;
    private int MailChildType;
    private GameObject labelListPrefab;
    /// <summary>
    /// Pool of point rows under LabelTableParent; rows are only deactivated, never removed, so the
    /// list only grows.
    /// </summary>
    private List<MailPlayerInboxMMLabList> totalList = new List<MailPlayerInboxMMLabList>();

    /// <summary>
    /// View coordinates of the first point, stored only for fight mails so OnClickPoint can jump
    /// there later.
    /// </summary>
    private int MinMiracleUnitX;
    private int MinMiracleUnitY;

    /// <summary>
    /// The reward event is subscribed here rather than in OnEnable, so it stays attached while the
    /// panel is inactive and is removed only on destroy.
    /// </summary>
    private void Awake() {
        Game.Instance.MailGetRewardEvent += S2CMailGetReward;
        labelListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Mail/MailPlayerInboxMMLabList", false, true, true);
    }

    private void OnDestroy() {
        Game.Instance.MailGetRewardEvent -= S2CMailGetReward;
    }

    /// <summary>
    /// The delete handler is attached only while the panel is active, in contrast to the reward
    /// handler.
    /// </summary>
    private void OnEnable() {
        Game.Instance.MailDeleteOnce += S2CMailDeleteOnceSuccess;
    }

    private void OnDisable() {
        Game.Instance.MailDeleteOnce -= S2CMailDeleteOnceSuccess;
    }

    /// <summary>
    /// Uses the fields set by InitMailPlayerInbox, so it must not fire before that call; it gives
    /// the button the same disabled grey look that InitMailPlayerInbox uses for state 1.
    /// </summary>
    private void S2CMailGetReward() {
        LittleLoading.Close();
        Game.MailMgr.GetRewardUpdateState(curGroupId, curArgId, MailId);
        mailState = 1;
        if (GetRewardBtn != null) {
            GetRewardBtn.isEnabled = false;
        }
        if (GetRewardBtnLab != null) {
            GetRewardBtnLab.color = new Color(142 / 255f, 142 / 255f, 142 / 255f);
            GetRewardBtnLab.text = ExlDataMgr.GetText(4812);
        }
    }

    /// <summary>
    /// 调用方法，必须初始化
    /// </summary>
    /// <param name="info">Info.</param>
    public void InitMailPlayerInbox(S2CMaillInfo info) {
        // Closes any loading overlay still open from the request that opened this mail.
        LittleLoading.Close();
        MailInfo = info;
        MailTypeLabel.text = ExlField_Mail.GetMailTypeName(MailInfo.branch_type);
        MailInfo = info;
        MailId = MailInfo.id;
        MailChildType = MailInfo.branch_type;
        mailState = MailInfo.state;
        curGroupId = MailInfo.group;
        curArgId = MailInfo.arg;

        string headPath = ExlField_Mail.GetMailIcon(MailInfo.branch_type);
        FromHeadIcon.mainTexture = Resources.Load(headPath) as Texture;

        if (MailTitleLabel != null) {
            MailTitleLabel.text = ExlField_Mail.GetMailTitle(MailChildType);
        }

        // info.time is treated as seconds and scaled to milliseconds for FormatTime, e.g. 1500
        // becomes 1500000.
        Int64 time = Convert.ToInt64(info.time) * 1000;
        MailTimeLabel.text = Game.FormatTime(time, "HH:mm:ss");
        MailTimeLabel2.text = Game.FormatTime(time, "yy/MM/dd");

        // The point list area is hidden up front; only the OCCUPY_PLAYER branch shows it again,
        // through initMinMiraclePointList.
        if (LabelTableParentDes != null) {
            LabelTableParentDes.SetActive(false);
        }
        if (LabelTableParent != null) {
            for (int i = 0; i < LabelTableParent.transform.childCount; ++i) {
                LabelTableParent.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        // Fight mails read only idPoint[0], so at least one point must be present. arg1 is looked
        // up as a building name, arg2 and arg3 are the coordinates, and the result goes into the
        // template as one underlined "name X:.. Y:.." argument.
        if (MailChildType == (int)MailType.MAIL_TYPE_MINDERFUL_POINT_FIGHT) {
            string userName = ExlField_WorldBuilding.GetBuildingNameById(info.accessory.miniWonder.idPoint[0].arg1);
            MinMiracleUnitX = info.accessory.miniWonder.idPoint[0].arg2;
            MinMiracleUnitY = info.accessory.miniWonder.idPoint[0].arg3;
            MailDecLabel.text = string.Format(
				ExlField_Mail.GetMailText(MailChildType), userName + " [u]X:" + MinMiracleUnitX + " Y:" +
			                                          MinMiracleUnitY + "[/u]");
		} else if (MailChildType == (int)MailType.MAIL_TYPE_MINDERFUL_POINT_OCCUPY_PLAYER) {
			// An empty argument array means the template text is used without substitutions.
			MailDecLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType), new object[]{});
			initMinMiraclePointList(info.accessory.miniWonder.idPoint);
		} else {
			MailDecLabel.text = string.Format(ExlField_Mail.GetMailText(MailChildType), new object[]{});
		}

        MailMark = MailInfo.mark;

        if (PrizeObj != null) {
            PrizeObj.SetActive(false);
        }
        if (GetTableParent != null) {
            GetTableParent.SetActive(false);
        }
        // Runs after PrizeObj and GetTableParent are hidden, so they stay hidden unless
        // MailRewardList shows them for a fight or occupy mail.
        MailRewardList();
        if (GetRewardBtn != null) {
            GetRewardBtn.gameObject.SetActive(true);
        }
        // State 1 is the value S2CMailGetReward sets after a claim, so the button starts disabled.
        // Any other state leaves it enabled with white text.
        if (info.state == 1) {
            if (GetRewardBtn != null) {
                GetRewardBtn.isEnabled = false;
            }
            if (GetRewardBtnLab != null) {
                GetRewardBtnLab.color = new Color(142 / 255f, 142 / 255f, 142 / 255f);
                GetRewardBtnLab.text = ExlDataMgr.GetText(4812);
            }
        } else {
            if (GetRewardBtn != null) {
                GetRewardBtn.isEnabled = true;
            }
            if (GetRewardBtnLab != null) {
                GetRewardBtnLab.color = Color.white;
                GetRewardBtnLab.text = ExlDataMgr.GetText(211);
            }
        }

        // The call is deferred by 0.1 s through Invoke, which finds the method by name, so
        // renaming ResetPos would break it without a compile error.
        Invoke("ResetPos", 0.1f);
    }

    /// <summary>
    /// Needs LabelTableParent and LabelTableParentDes to be assigned. It hides every row first so
    /// GetFreeMinList reuses them from the start, then names the rows label1, label2 and so on in
    /// point order.
    /// </summary>
    private void initMinMiraclePointList(List<PBArg3> minMirackes) {
		if (LabelTableParent.transform.childCount>0) {
			for(int i=0;i<LabelTableParent.transform.childCount;++i){
				LabelTableParent.transform.GetChild (i).gameObject.SetActive(false);
			}
		}
        LabelTableParentDes.SetActive(true);
        for (int i=0;i<minMirackes.Count;++i) {
            MailPlayerInboxMMLabList mpi = GetFreeMinList();
            mpi.gameObject.name = "label"+(i+1);
            mpi.InitLabel(minMirackes[i]);
        }
        if (LabelTableParent != null) {
            LabelTableParent.GetComponent<UITable>().Reposition();
        }
    }

    /// <summary>
    /// Reactivates the first inactive pooled row, or otherwise creates one under LabelTableParent.
    /// For example, with 3 pooled rows and 2 points, rows 0 and 1 are reused and row 2 stays
    /// hidden.
    /// </summary>
    private MailPlayerInboxMMLabList GetFreeMinList() {
        for (int i = 0; i < totalList.Count; i++) {
            if (totalList[i] != null && !totalList[i].gameObject.activeSelf) {
                totalList[i].gameObject.SetActive(true);
                return totalList[i];
            }
        }
        GameObject go = NGUITools.AddChild(LabelTableParent, labelListPrefab);
        MailPlayerInboxMMLabList mpi = go.GetComponent<MailPlayerInboxMMLabList>();
        totalList.Add(mpi);
        return mpi;
    }

    /// <summary>
    /// Only fight mails respond. The scene is switched with arguments [1, 0], then the stored view
    /// coordinates are converted to a world unit before navigating.
    /// </summary>
    public void OnClickPoint() {
        if (MailChildType == (int)MailType.MAIL_TYPE_MINDERFUL_POINT_FIGHT) {
            WorldUIMain.Instance.CloseAllUIPanel();
            List<int> sceneArgs = new List<int>();
            sceneArgs.Add(1);
            sceneArgs.Add(0);
            WorldUIMain.Instance.OnSceneChange(sceneArgs, true);
            WorldUnit u2 = World.TransformViewUnitToUnit(MinMiracleUnitX, MinMiracleUnitY);
            WorldUIMain.Instance.GotoPositionByUnit(u2.x, u2.y);
        }
    }

    /// <summary>
    /// Works on the UIScrollView of ObjTableParent's parent, so that parent must carry one.
    /// Repositioning comes first so that reset, bounds restriction and clipping see the final
    /// layout.
    /// </summary>
    private void ResetPos() {
        if (ObjTableParent == null) {
            return;
        }
        ObjTableParent.GetComponent<UITable>().Reposition();
        ObjTableParent.transform.parent.gameObject.
            GetComponent<UIScrollView>().ResetPosition();
        ObjTableParent.transform.parent.gameObject.
            GetComponent<UIScrollView>().RestrictWithinBounds(true);
        ObjTableParent.transform.parent.gameObject.
            GetComponent<UIScrollView>().ResetClipping();
    }

    //奖励列表区
    private void MailRewardList() {
        // Only fight and occupy mails get a reward area; index gives the items the names item0,
        // item1 and so on in reward order.
        int index = 0;
        if (MailChildType == (int)MailType.MAIL_TYPE_MINDERFUL_POINT_FIGHT || MailChildType == (int)MailType.MAIL_TYPE_MINDERFUL_POINT_OCCUPY) {
            if (PrizeObj != null) {
                PrizeObj.SetActive(true);
            }
            if (GetTableParent != null) {
                GetTableParent.SetActive(true);
            }
            if (GetTableParent == null) {
                return;
            }
            // Hides every pooled item so GetFreeItem reuses them from the start and leftovers from
            // a previous mail stay hidden.
            if (GetTableParent.transform.childCount > 0) {
                for(int i = 0; i < GetTableParent.transform.childCount; ++i){
					GetTableParent.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
			
			if(GetTableParentBtn != null) {
				GetTableParentBtn.SetActive(true);
			}
            // Without mini-wonder data or rewards, the area stays visible but empty, and
            // RefreshTable is skipped.
            if (MailInfo.accessory.miniWonder == null) {
                return;
            }
            if (MailInfo.accessory.miniWonder.rewards == null) {
                return;
            }

			foreach (PBReward reward in MailInfo.accessory.miniWonder.rewards) {
				MailRewardItem rewordItem = GetFreeItem();
			
				string icon = ExlField_Item.GetItemRes((int)reward.arg1);
				rewordItem.SetIcon(icon);
				
				int diTuID = ExlField_Item.GetDiTu((int)reward.arg1);
				rewordItem.SetBgIcon(diTuID);
				
				int itemType = ExlField_Item.GetItemType((int)reward.arg1);
				// For these item types, arg2 is passed to GetItemName as an extra name argument
				// and the count is shown as 1. For any other type, arg2 is shown as the quantity.
				if( itemType == (int)ItemType.ITEM_TYPE_LEGION_BADGE ||
				   itemType == (int)ItemType.ITEM_TYPE_EQUIP_CALCULATE ||
				   itemType == (int)ItemType.ITEM_TYPE_ARMS ||
				   itemType == (int)ItemType.ITEM_TYPE_MOUNT ||
				   itemType == (int)ItemType.ITEM_TYPE_PHALANX ||
				   itemType == (int)ItemType.ITEM_TYPE_SWORD_SOUL ||
				   itemType == (int)ItemType.ITEM_TYPE_MILITARYFORCE ||
				   itemType == (int)ItemType.ITEM_TYPE_RESOLVE ||
				   itemType == (int)ItemType.ITEM_TYPE_COMMANDER_POTENTIALITY)
				{
					rewordItem.SetName(ExlField_Item.GetItemName((int)reward.arg1, reward.arg2),ExlField_Item.GetItemQua((int)reward.arg1));
					rewordItem.SetCount(1);
				}
				else
				{
					rewordItem.SetName(ExlField_Item.GetItemName((int)reward.arg1, 0),ExlField_Item.GetItemQua((int)reward.arg1));
					rewordItem.SetCount(reward.arg2);
				}
				rewordItem.gameObject.name = "item"+index;
				index++;
			}
			RefreshTable();
        }
    }

    /// <summary>
    /// The reward item prefab is loaded lazily on the first call to GetFreeItem and then kept.
    /// </summary>
    private GameObject perfabs;
    private List<MailRewardItem> totalItem = new List<MailRewardItem>();
    /// <summary>
    /// Same pooling rule as GetFreeMinList, but new items are created under GetTableParent.
    /// </summary>
    private MailRewardItem GetFreeItem() {
        if (perfabs == null) {
            perfabs = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Mail/MailPlayerInboxGetList", false, true, true);
        }
        for (int i = 0; i < totalItem.Count; i++) {
            if (totalItem[i] != null && !totalItem[i].gameObject.activeSelf) {
                totalItem[i].gameObject.SetActive(true);
                return totalItem[i];
            }
        }
        GameObject go = NGUITools.AddChild(GetTableParent, perfabs);
        MailRewardItem ri = go.GetComponent<MailRewardItem>();
        totalItem.Add(ri);
        return ri;
    }
	
	private void RefreshTable(){
		if(GetTableParent != null) {
			GetTableParent.GetComponent<UITable>().Reposition();
		}
	}

    /// <summary>
    /// 删除按钮方法
    /// </summary>
    public void OnClickDeleteBtn() {
        // While mailState is still 0, a message is pushed instead of the confirmation dialog.
        if (mailState == 0) {
            MessageTotalMgr.Instance.PushMessage(-11215);
        } else {
            MessageCase msgcase = new MessageCase();
            msgcase.Show(ExlDataMgr.GetText(1466), WorldUIMain.Instance.CenterCityUI, ClickDelete2);
        }
    }

    /// <summary>
    /// Tells the group UI about the removal first, then sends the delete request; the panel closes
    /// later in S2CMailDeleteOnceSuccess.
    /// </summary>
    private void ClickDelete2(System.Object obj) {
        if (MailGroupUI.Instance != null) {
            MailGroupUI.Instance.DeleteClickAfter(curGroupId, curArgId);
        }
        Game.MailMgr.MailOnceDelete(MailId);
    }

    /// <summary>
    /// Closes the top panel without checking the ids in ays.
    /// </summary>
    private void S2CMailDeleteOnceSuccess(PBLongs ays) {
        LittleLoading.Close();
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
    }

    /// <summary>
    /// 邮件领奖按钮方法
    /// </summary>
    public void OnClickGetBtn() {
        // The loading overlay is closed by S2CMailGetReward. The reward list is handed to
        // GetResAndGoosMgr right away, without waiting for the server reply.
        LittleLoading.Open(20);
        GameSendMsg.MailDeliverReward(MailId);
        if (MailInfo.accessory.miniWonder.rewards != null && MailInfo.accessory.miniWonder.rewards.Count > 0) {
            Game.Instance.IsOpenByLevelUp = false;
            GetResAndGoosMgr.Instance.ItemUpDate(MailInfo.accessory.miniWonder.rewards);
        }
    }
	
	
}
