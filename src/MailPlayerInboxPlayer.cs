/*
 * Shows a chat-style mail thread with one player or with the alliance, and lets the user send to
 * it. A caller must first use Init, InitSendPlayer or InitSendAlliance to set curGroupId, curArgId
 * and the receiver. The first two request the thread from the server unless the user is muted,
 * while InitSendAlliance builds straight from cache. The list, new-mail and sent events rebuild
 * the whole list from Game.MailMgr.MailGroupList through InitPlayerMail, while load-more appends
 * to it. List rows are pooled under PlayerMailTable, and SetIsGag swaps the list and input for a
 * muted panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using net_pb;
using Random = UnityEngine.Random;

public class MailPlayerInboxPlayer : ComponentBase {
    //Label
    public UILabel MailTypeLabel;

    //Input
    public UIInput MailSendInput;
    /// <summary>
    /// Rows currently shown, in display order; its Count is the offset sent when loading more.
    /// </summary>
    List<MailPlayerInboxPlayerList> PlayerMInfoList = new List<MailPlayerInboxPlayerList>();
    public UIScrollView MailListPanelScroll;
    private UITable _playerMailTable;
    public GameObject PlayerMailTable;

    private bool isSendSuccess = true;
    /// <summary>
    /// Receiver of private sends and the role checked by SetIsGag; it is 0 for the alliance thread.
    /// </summary>
    long curSendRoleID;
    private int curGroupId;
    private long curArgId;
    private bool isAllianceMail;
    /// <summary>
    /// Set by the Init methods and cleared by every server event before the rebuild.
    /// </summary>
    private bool isInit;

    public GameObject ListPanel, GagPanel;
    public UIButton SendBtn;
    public UILabel SendBtnLab;
    public UIInput InputObj;

    /// <summary>
    /// The row prefab and the UITable are fetched once here; InitPlayerMail calls Reposition on
    /// _playerMailTable without a null check.
    /// </summary>
    private void Awake() {
        playerMailPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Mail/MailPlayerInboxPlayerList", false, true, true);
        if (PlayerMailTable != null) {
            _playerMailTable = PlayerMailTable.GetComponent<UITable>();
        }
    }

    /// <summary>
    /// Clears any leftover draft and sets Down, so the next RefreshTable scrolls to the newest
    /// rows.
    /// </summary>
    private void OnEnable() {
        Game.Instance.MailNewEvent += S2CNewMailList;
        Game.Instance.MailList += S2CPlayerMailList;
        Game.Instance.MailSend += S2CMailSendSuccess;
        Game.Instance.MailListLoadMore += S2CMailLoadMore;
        ResetInput();
        
        Down = true;
    }

    private void OnDisable() {
        Game.Instance.MailNewEvent -= S2CNewMailList;
        Game.Instance.MailList -= S2CPlayerMailList;
        Game.Instance.MailSend -= S2CMailSendSuccess;
        Game.Instance.MailListLoadMore -= S2CMailLoadMore;
    }

    void Start() {

    }

    /// <summary>
    /// 重置填写邮件
    /// </summary>
    private void ResetInput() {
        if (MailSendInput != null && MailSendInput.value != string.Empty) {
            MailSendInput.value = string.Empty;
        }
    }

    /// <summary>
    /// 发送邮件成功
    /// </summary>
    /// <param name="ays"></param>
    private void S2CMailSendSuccess(S2CMaillInfo ays) {
        // The input is cleared for any send reply, but the list is rebuilt only when the reply
        // belongs to the thread on screen.
        if (MailSendInput != null) {
            MailSendInput.value = string.Empty;
        }
        isInit = false;
        LittleLoading.Close();
        if (ays.group == curGroupId && ays.arg == curArgId) {
            isSendSuccess = true;
            InitPlayerMail();
        }
    }

    /// <summary>
    /// Only player or alliance group mail triggers a reaction, whatever thread it belongs to; the
    /// current thread is requested again and rebuilt at once from the cache.
    /// </summary>
    private void S2CNewMailList(S2CMaillInfo info) {
        if (info.group == (int)MailGroupType.PLAYER_GROUP || info.group == (int)MailGroupType.PLAYER_ALLIANCE_GROUP) {
            isInit = false;
            LittleLoading.Open(10);
            GameSendMsg.C2S_MailOpenAll2(curGroupId, curArgId);
            InitPlayerMail();
        }
    }
	
    /// <summary>
    /// 此处调用接口尽量给初始化curgruopId、curAgrIdd
    /// </summary>
    private void S2CPlayerMailList() {
        // Rebuilds from the cache that the list event has just filled, using the group and arg
        // already stored.
        isInit = false;
        LittleLoading.Close();
        InitPlayerMail();
    }

    /// <summary>
    /// 外部调用，一定要初始化curGroupId curArgId
    /// </summary>
    /// <param name="mailInfo"></param>
    /// <param name="groupId"></param>
    /// <param name="argId"></param>
    public void Init(S2CMaillInfo mailInfo, int groupId, long argId) {
        // curSendRoleID must be set before SetIsGag, because the mute check reads it; the alliance
        // group uses receiver 0.
        curGroupId = groupId;
        curArgId = argId;
		
		if(curGroupId == (int)MailGroupType.PLAYER_ALLIANCE_GROUP) {
            curSendRoleID = 0;
			
			isAllianceMail = true;
			Game.MailMgr.IsOpenAllianceMail = true;
		} else{
			curSendRoleID = argId;
			
			isAllianceMail = false;
			Game.MailMgr.IsOpenAllianceMail = false;
		}

        SetIsGag();
		// For a mail sent by the local player, the recipient is shown; otherwise the sender is
		// shown with its alliance tag, e.g. alliance "A" and sender "B" give "(A)B".
		if(Game.Instance.ClientRoleInfo.role_id == mailInfo.fromer_id){
			MailTypeLabel.text = mailInfo.to;
		}else{
			if(mailInfo.from_alliance != string.Empty){
				MailTypeLabel.text = "(" + mailInfo.from_alliance + ")" + mailInfo.from;
			} else {
				MailTypeLabel.text = mailInfo.from;
			}
		}
		isInit = true;
		Game.MailMgr.IsOpenPlayerMail = true;
        // When muted, the thread is not requested, and SetIsGag has already hidden the list.
        if (isGag) {
            return;
        }
        this.sendmessage();

    }

    void sendmessage() {
        LittleLoading.Open(10);
        GameSendMsg.MailGroupOpen(curGroupId, curArgId);
    }

    /// <summary>
    /// Opens a private thread by role id. The label is kept when sendName is empty, and a tag "T"
    /// with name "N" shows "(T)N".
    /// </summary>
    public void InitSendPlayer(string sendName, string sendTag, long roleId) {
        curSendRoleID = roleId;
        this.SetIsGag();
        isAllianceMail = false;
        isInit = true;
        curGroupId = (int)MailGroupType.PLAYER_GROUP;
        curArgId = roleId;
        if (sendName != string.Empty) {
            string name = (!string.IsNullOrEmpty(sendTag) ? "(" + sendTag + ")" : string.Empty) + sendName;
            MailTypeLabel.text = name;
        }
		Game.MailMgr.IsOpenPlayerMail = true;
        Game.MailMgr.IsOpenAllianceMail = false;
        if (isGag) {
            return;
        }
        sendmessage();
    }

    /// <summary>
    /// Builds from the cache with no server request; with a receiver of 0, SetIsGag never mutes
    /// this thread.
    /// </summary>
    public void InitSendAlliance(string allianceName, long argId) {
        isAllianceMail = true;
        isInit = true;
        curGroupId = (int)MailGroupType.PLAYER_ALLIANCE_GROUP;
        curArgId = argId;
        curSendRoleID = 0;
        SetIsGag();
        if (allianceName != string.Empty) {
            MailTypeLabel.text = allianceName;
        }
		Game.MailMgr.IsOpenPlayerMail = true;
		Game.MailMgr.IsOpenAllianceMail = true;
        InitPlayerMail();
    }


	
	/// <summary>
    /// 读取更多邮件 
    /// </summary>
    private void ClickLoadMore() {
        // Only asks for more when at least 10 rows are shown and the group holds more, e.g. 10
        // shown of 25 gives a request from offset 10.
        if (PlayerMInfoList.Count >= 10 && PlayerMInfoList.Count < Game.MailMgr.
            GetGroupCountByType(curGroupId, curArgId)) {
            LittleLoading.Open(10);
            GameSendMsg.C2SLoadMoreGroup(curGroupId, curArgId, PlayerMInfoList.Count);
        }
    }

    /// <summary>
    /// Appends the received mails after the existing rows without clearing them, then re-lays out
    /// the table.
    /// </summary>
    private void S2CMailLoadMore(S2CGroupMail ays) {
        LittleLoading.Close();
        int index = PlayerMInfoList.Count + 1;
        foreach (S2CMaillInfo mail in ays.mails) {
            MailPlayerInboxPlayerList _temp = GetFreePlayerMailList();
            _temp.InitPlayerMail(mail, isAllianceMail);
            PlayerMInfoList.Add(_temp);
            index++;
        }                        
        PlayerMailTable.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public void OnClickCloseBtn() {
        // A non-empty draft needs confirmation first, and both paths clear the open-mail flags the
        // same way.
        if (MailSendInput.value != string.Empty) {
            MessageCase msgcase = new MessageCase();
            msgcase.Show(ExlDataMgr.GetText(1442), WorldUIMain.Instance.CenterCityUI, OnClickCloseBtn2);
        } else {
			Game.MailMgr.IsOpenPlayerMail = false;
            if (curGroupId == (int)MailGroupType.PLAYER_ALLIANCE_GROUP) {
                Game.MailMgr.IsOpenAllianceMail = false;
            }
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
        }
    }

    private void OnClickCloseBtn2(System.Object obj) {
		Game.MailMgr.IsOpenPlayerMail = false;
		if(curGroupId == (int)MailGroupType.PLAYER_ALLIANCE_GROUP){
			Game.MailMgr.IsOpenAllianceMail = false;
		}
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
    }

    /// <summary>
    /// 初始化邮件界面
    /// </summary>
    private void InitPlayerMail() {
        // Hides all rows and empties the shown list, then takes the mail list of the last key in
        // MailGroupList that matches group and arg. With no match, the list stays empty.
        ClearTransformParents();
        PlayerMInfoList.Clear();
        int index = 1;
        List<S2CMaillInfo> DataList = null;
        foreach (KeyValuePair<MailGroupKey, MailGroupInfo> _key in Game.MailMgr.MailGroupList) {
            if (curGroupId == _key.Key.GroupId && curArgId == _key.Key.ArgId) {
                DataList = _key.Value.GroupMail.mails;
            }
        }
        if (DataList != null) {
            // index is still 1 at this check, so this branch also lists every cached mail, the
            // same as the else branch.
            if (isInit) {
                if (index < 10) {
                    foreach (S2CMaillInfo mail in DataList) {
                        MailPlayerInboxPlayerList _temp = GetFreePlayerMailList();
                        _temp.InitPlayerMail(mail, isAllianceMail);
                        PlayerMInfoList.Add(_temp);
                        index++;
                    }
                }
            } else {
                foreach (S2CMaillInfo mail in DataList) {
                    MailPlayerInboxPlayerList _temp = GetFreePlayerMailList();
                    _temp.InitPlayerMail(mail, isAllianceMail);
                    PlayerMInfoList.Add(_temp);
                    index++;
                }
            }
        }
        
        // Down makes the delayed RefreshTable scroll to the bottom; Invoke finds RefreshTable by
        // name after 0.1 s.
        Down = true;
        _playerMailTable.Reposition();
        Invoke("RefreshTable", 0.1f);
    }

    private bool Down = false;

    /// <summary>
    /// SetDragAmount(0, 1) moves to the bottom when the content is taller than the view; otherwise
    /// the view simply resets.
    /// </summary>
    private void RefreshTable() {
        if (Down) {
            if (MailListPanelScroll.shouldMoveVertically) {
                MailListPanelScroll.SetDragAmount(0, 1, false);
            } else {
                MailListPanelScroll.ResetPosition();
            }
        } else {
            MailListPanelScroll.ResetPosition();
        }
    }

    /// <summary>
    /// Deactivates every child of the table, pooled or not, so GetFreePlayerMailList can reuse
    /// them.
    /// </summary>
    private void ClearTransformParents() {
        if (PlayerMailTable.transform.childCount > 0) {
            for (int i = 0; i < PlayerMailTable.transform.childCount; i++) {
                PlayerMailTable.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    GameObject playerMailPrefab;
    List<MailPlayerInboxPlayerList> totalList = new List<MailPlayerInboxPlayerList>();
    /// <summary>
    /// Returns the first inactive pooled row after activating it, or creates a new row under
    /// PlayerMailTable.
    /// </summary>
    private MailPlayerInboxPlayerList GetFreePlayerMailList() {
        foreach (MailPlayerInboxPlayerList _t in totalList) {
            if (_t != null && !_t.gameObject.activeSelf) {
                _t.gameObject.SetActive(true);
                return _t;
            }
        }
        GameObject go = NGUITools.AddChild(PlayerMailTable, playerMailPrefab);
        MailPlayerInboxPlayerList mpi = go.GetComponent<MailPlayerInboxPlayerList>();
        totalList.Add(mpi);
        return mpi;
    }

 
    /// <summary>
    /// An empty draft only shows a message. Private mail goes to curSendRoleID, and alliance mail
    /// uses receiver 0 on the alliance channel.
    /// </summary>
    public void OnClickMailSendBtn() {
        if (MailSendInput.value == string.Empty) {
            MessageTotalMgr.Instance.PushMessage(-20013);
            return;
        }
        if (!isAllianceMail) {
            LittleLoading.Open(10);
            GameSendMsg.MailSend((int)ChatChannel.CHAT_CHANNEL_PRIVATE, curSendRoleID, string.Empty, MailSendInput.value);
        } else {
            LittleLoading.Open(10);
            GameSendMsg.MailSend((int)ChatChannel.CHAT_CHANNEL_ALLIANCE, 0, string.Empty, MailSendInput.value);
        }

    }

    /// <summary>
    /// 输入信纸的字数不能超出预设范围
    /// </summary>
    public void CheckInputFinishLength() {
        // Newlines are stripped. Text over 120 characters only raises a message and is neither cut
        // nor blocked, e.g. 130 characters stay as they are.
        if (MailSendInput.value == string.Empty) {
            return;
        }
        MailSendInput.value = MailSendInput.value.Replace("\n", string.Empty);
        if (MailSendInput.value.Length > 120) {
            MessageTotalMgr.Instance.PushMessage(-11216);
        }
    }

    private bool isGag;

    private void SetIsGag() {
        // next_talking_time is in seconds, so server milliseconds are divided by 1000. The alliance's
        // thread (receiver 0) and someone in the player's alliance can always be written to even
        // while muted.
        if (curSendRoleID != 0 && Game.Instance.ClientRoleInfo.next_talking_time > 0
           && Game.Instance.ClientRoleInfo.next_talking_time > Game.GetServerTimeSeconds() / 1000
           && !Game.AlliancesMgr.isInMyAlliance(curSendRoleID)) {
            isGag = true;
        } else {
            isGag = false;
        }
        // GagPanel, ListPanel, SendBtn, SendBtnLab and InputObj must all be assigned, because both
        // branches use them.
        if (isGag) {
            GagPanel.SetActive(true);
            ListPanel.SetActive(false);
            SendBtn.isEnabled = false;
            SendBtnLab.color = Color.gray;
            InputObj.enabled = false;
        } else {
            GagPanel.SetActive(false);
            ListPanel.SetActive(true);
            SendBtn.isEnabled = true;
            SendBtnLab.color = Color.white;
            InputObj.enabled = true;
        }
    }
}
