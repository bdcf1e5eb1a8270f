/*
 * Search panel with a player tab and an alliance tab that sends name searches to the server and
 * lists the replies. The find buttons check input length, and for alliances two config regexes,
 * before sending. OnEnable subscribes to playerList and AllianceList, whose handlers read results
 * from the alliances manager into pooled row objects. Rows are never destroyed: ClearTransform
 * hides them, and GetFreePlayerItem or GetFreeAllianceItem reuse hidden rows before creating new
 * ones from the prefabs loaded in Awake.
 */
using UnityEngine;
using net_pb;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public class PlayerAddAllianceSearchPanel : ComponentBase {

    /// <summary>
    /// Inputs shorter than this are refused without contacting the server.
    /// </summary>
    private const  int MinInputNum = 3; // 最少输入字符个数
    public UIInput PlayerInput;
    public UIInput AllianceInput;

    public UILabel PlayerInputLabel;
    public UILabel AllianceInputLabel;
    public GameObject PlayerPanel;
    public GameObject PlayerParents;
    public GameObject AlliancePanel;
    public GameObject AllianceParents;
    public UIRadioButton PlayerBtn;
    public UILabel PlayerBtnLab;
    public UIRadioButton AllianceBtn;
    public UILabel AllianceBtnLab;

    public GameObject NoResult;
    public UILabel NoResultlabel;
    private GameObject InvitesListPrefab;
    private GameObject AllianceListPrefab;
    /// <summary>
    /// Stays true until the first player list is laid out, so the table is shifted left only once.
    /// </summary>
    private bool PlayerSearchFirst = true;
    /// <summary>
    /// Pool of every player row created; an inactive row counts as free.
    /// </summary>
    private List<playerItem> totalPlayerItem = new List<playerItem>();
    private bool AlliancesearchFirst = true;
    private List<AllianceItem> totalAllianceItem = new List<AllianceItem>();
    void Awake() {
        InvitesListPrefab = GameAssetCache.LoadPrefab("Prefabs/PlayerAddAllianceSearchPanel/PlayerItem") as GameObject;
        AllianceListPrefab = GameAssetCache.LoadPrefab("Prefabs/PlayerAddAllianceSearchPanel/AllianceItem") as GameObject;
    }
    // 初始化
    void OnEnable() {
        NoResult.SetActive(false);
        Game.Instance.AllianceList += GetS2CAllicesList;
        Game.Instance.playerList += InitPlayer;
        // Each enable resets to the player tab and clears both inputs and both lists.
        ClickPlayer();
        Init();
    }

    void OnDisable() {
        Game.Instance.AllianceList -= GetS2CAllicesList;
        Game.Instance.playerList -= InitPlayer;
    }

    void Init() {
        PlayerInput.value = string.Empty;
        AllianceInput.value = string.Empty;
        ClearTransform(PlayerParents);
        ClearTransform(AllianceParents);
    }

    void ClickFindPlayerBtn() {
        // Empty input sends nothing. "ab" is refused with message -120003 and the list is hidden,
        // while "abc" is sent.
        if (PlayerInput.value != string.Empty) {
            if (PlayerInput.value.Length < MinInputNum) {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120003);
                ClearTransform(PlayerParents);
            } else {
                LittleLoading.Open();
                GameSendMsg.C2SSearchPlayer(PlayerInput.value);
            }
        }
        NoResult.SetActive(false);
    }

    void ClickFindAllianceBtn() {
        if (AllianceInput.value != string.Empty) {
            if (AllianceInput.value.Length < MinInputNum) {
                MessageCase msg = new MessageCase();
                msg.ShowSingleBtn(ExlDataMgr.GetText (1143));
                ClearTransform(AllianceParents);
            } else {
                // Patterns are argument 1 of config entries 7 and 8, and a name matching either is
                // sent. Regex throws if a pattern is invalid.
                Regex rex = new Regex(ExlField_GameConfig.GetArg1(7));
                Regex rex1 = new Regex(ExlField_GameConfig.GetArg1(8));
                bool b = rex.IsMatch(AllianceInput.value);
                bool a = rex1.IsMatch(AllianceInput.value);
                if (b || a) {
                    LittleLoading.Open();
                    GameSendMsg.C2SSearchAlliance(AllianceInput.value);
                } else {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-120000);
                }

            }

        }
        NoResult.SetActive(false);
    }

    void ClickPlayer() {
        PlayerBtn.Set(true);
        AllianceBtn.Set(false);
        // The selected tab's button gets index 0 and the other gets 1; ClickAlliance swaps them.
        Game.Instance.ChangeRadioButton(0, PlayerBtn.gameObject, 120);
        Game.Instance.ChangeRadioButton(1, AllianceBtn.gameObject, 120);
        PlayerPanel.gameObject.SetActive(true);
        AlliancePanel.gameObject.SetActive(false);
        NoResult.SetActive(false);
    }

    void ClickAlliance() {
        PlayerBtn.Set(false);
        AllianceBtn.Set(true);
        Game.Instance.ChangeRadioButton(1, PlayerBtn.gameObject, 120);
        Game.Instance.ChangeRadioButton(0, AllianceBtn.gameObject, 120);
        PlayerPanel.gameObject.SetActive(false);
        AlliancePanel.gameObject.SetActive(true);
        NoResult.SetActive(false);
    }

    /// <summary>
    /// Only hides children; the pool treats inactive rows as free for reuse.
    /// </summary>
    void ClearTransform(GameObject obj) {
        if (obj.transform.childCount > 0) {
            for (int i = 0; i < obj.transform.childCount; i++) {
                obj.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    void InitPlayer() {
        LittleLoading.Close();
        CreatAllianceBlackPlayer(Game.AlliancesMgr.SendInvites, (int)AllianceInvitesType.PlayerList);
    }

    /// <summary>
    /// Hides every row, activates one pooled row for each result, then repositions the table.
    /// PlayerList must not be null.
    /// </summary>
    void CreatAllianceBlackPlayer(List<PBPlayerInfo> PlayerList, int Type) {
        ClearTransform(PlayerParents);
        UIScrollView scroll = PlayerParents.transform.parent.GetComponent<UIScrollView>();
        foreach (PBPlayerInfo pb in PlayerList) {
            playerItem item = GetFreePlayerItem();
            item.playerItems(pb);
        }
        PlayerParents.GetComponent<UITable>().Reposition();
        // One-time 8-unit left shift; later searches keep the shifted position.
        if (PlayerSearchFirst == true) {
            Vector3 position = PlayerParents.GetComponent<UITable>().transform.localPosition;
            position.x -= 8;
            PlayerSearchFirst = false;
            PlayerParents.GetComponent<UITable>().transform.localPosition = position;
        }

        scroll.RepositionLate();

        // No results shows text entry 3802 formatted with the player input label text.
        if (PlayerList.Count == 0) {
            NoResultlabel.text = FString.Format(ExlDataMgr.GetText(3802), PlayerInputLabel.text);
            NoResult.SetActive(true);

        }
    }
    /// <summary>
    /// Returns the first inactive row, or creates one under PlayerParents. The null check skips
    /// rows whose objects were destroyed, since a destroyed Unity object compares equal to null.
    /// </summary>
    playerItem GetFreePlayerItem() {
        foreach (var i in totalPlayerItem) {
            if (i != null && !i.gameObject.activeSelf) {
                i.gameObject.SetActive(true);
                return i;
            }
        }
        GameObject obj = NGUITools.AddChild(PlayerParents, InvitesListPrefab);
        playerItem item = obj.GetComponent<playerItem>();
        totalPlayerItem.Add(item);
        return item;
    }





    private void GetS2CAllicesList() {
        //接收联盟列表
        LittleLoading.Close();
        CreatAllicesList(Game.AlliancesMgr.AllianceList, (int)AllianceInvitesType.PlayerList);
    }

    /// <summary>
    /// Same steps as CreatAllianceBlackPlayer, with alliance rows and a 6-unit first-time shift.
    /// </summary>
    void CreatAllicesList(List<PBAlliance> AllianceList, int Type) {
        ClearTransform(AllianceParents);
        UIScrollView scroll = AllianceParents.transform.parent.GetComponent<UIScrollView>();
        foreach (PBAlliance pb in AllianceList) {
            AllianceItem item = GetFreeAllianceItem();
            item.AllianceItems(pb);
        }
        AllianceParents.GetComponent<UITable>().Reposition();

        if (AlliancesearchFirst == true) {
            Vector3 position = AllianceParents.GetComponent<UITable>().transform.localPosition;
            position.x -= 6;
            AlliancesearchFirst = false;
            AllianceParents.GetComponent<UITable>().transform.localPosition = position;
        }

        scroll.RepositionLate();

        // No results uses the same text entry 3802, formatted with the alliance input label text.
        if (AllianceList.Count == 0) {
            NoResultlabel.text = FString.Format(ExlDataMgr.GetText(3802), AllianceInputLabel.text);
            NoResult.SetActive(true);
        }
    }
    AllianceItem GetFreeAllianceItem() {
        foreach (var i in totalAllianceItem) {
            if (i != null && !i.gameObject.activeSelf) {
                i.gameObject.SetActive(true);
                return i;
            }
        }
        GameObject obj = NGUITools.AddChild(AllianceParents, AllianceListPrefab);
        AllianceItem item = obj.GetComponent<AllianceItem>();
        totalAllianceItem.Add(item);
        return item;
    }




    public void CloseWindow() {
        WorldUIMain.Instance.CloseUIWindow(0);
    }
}
