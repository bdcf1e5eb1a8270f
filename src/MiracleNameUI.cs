/*
 * Builds and runs a panel of title slots: a king entry (title 1), official titles (101–199) and
 * prisoner titles (above 200). The slots are read from the Title table and then overlaid with the
 * holders in the shared Game.MiracleMgr.MiracleNameList. OnEnable subscribes to two Game events
 * and requests the title list. The first list event after each enable builds the slots through
 * SingleInfo, SetInfoStract and SetOftenData. A slot click goes through changerName and SetName to
 * a confirm box whose callback, onClicks, checks the cooldown and sends C2SSetTitle, and the
 * SetTitleSuccess reply lands in SetChangeInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class MiracleNameUI : ComponentBase {

    public UILabel OfficialTitle;
    public UILabel PrisonerTitle;

    /// <summary>
    /// Holds the king (title 1) entry, which SingleInfo activates and fills only when IsOtherInfo
    /// is 0.
    /// </summary>
    public MiracleNameKing miracleKing;

    private int _playerType = 0;

    /// <summary>
    /// Anchor slots for official titles, used in Title-table order. SingleInfo indexes this array
    /// without a bound check, so it needs at least as many entries as there are rows with titles
    /// 101–199.
    /// </summary>
    [SerializeField]
    public GameObject[] OfficialArrPos;

    /// <summary>
    /// Anchor slots for prisoner titles, used in table order. It needs at least as many entries as
    /// there are rows with titles above 200.
    /// </summary>
    [SerializeField]
    public GameObject[] PrisonerArrPos;

    /// <summary>
    /// Large slot prefab, used when IsOtherInfo is not 1; miracleMinSingPre is the small one, used
    /// when it is 1. Both are reloaded on every OnEnable.
    /// </summary>
    private GameObject miracleSingPre;
    private GameObject miracleMinSingPre;

    /// <summary>
    /// SingleInfo appends to these in table order, and GetChangeInfo searches them to find the slot
    /// for a title ID.
    /// </summary>
    public List<MiracleSinglePre> OfficialInfoList;
    public List<MiracleSinglePre> PrisonerInfoList;

    private MiracleSinglePre _oldMiracleSingle;
    private MiracleSinglePre _newMiracleSingle;

    private Vector3 _Offical;
    private Vector3 _Prisoner;

    /// <summary>
    /// Popup prefabs loaded in OnEnable. Their instances, noPlayerInfo and PlayerInfo, are created
    /// under parent by SingleInfo only when null, and CloseBtn destroys them.
    /// </summary>
    public GameObject noPlayerInfoPre;
    public GameObject PlayerInfoPre;
    public GameObject parent;
    public MiracleChangeInfo noPlayerInfo;
    public MiracleChangeInfo PlayerInfo;

    /// <summary>
    /// The slot data last passed to changerName; the confirm text and the request fields are taken
    /// from it.
    /// </summary>
    private MiracleSingInfo _nowChangeNameInfo;

    /// <summary>
    /// Reset to true in OnEnable, so only the first title-list event after each enable builds the
    /// slots; later events only reset the scroll view.
    /// </summary>
    private bool IsOnce = true;

    /// <summary>
    /// Set in Start, which Unity calls after the first OnEnable, so it is still null while that
    /// first OnEnable runs.
    /// </summary>
    public static MiracleNameUI Single;

    public UIScrollView scrollView;

    void Start()
    {
        Single = this;
    }

    /// <summary>
    /// Loads the four prefabs and falls back to CenterCityUI as the popup parent. It then reads
    /// NameCD and subscribes to both events before C2SGetTitles is sent, so the reply can reach
    /// InitMiracleNameInfo. The loading indicator opened here is closed by the first list event.
    /// </summary>
    void OnEnable()
    {
        IsOnce = true;
        miracleSingPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleSingleBig");
        miracleMinSingPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleSingleMin");

        if(parent == null)
        {
            parent = WorldUIMain.Instance.CenterCityUI;
        }
        noPlayerInfoPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleNoPlayerInfoPop");
        PlayerInfoPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Miracle/MiraclePlayerInfoPop");

        ExlRow gameRow = ExlDataMgr.GameConfig.GetRowById(85);
        // NameCD comes from Arg1 of GameConfig row 85, and int.Parse throws if that field is not
        // an integer. Later it is added to the server time divided by 1000 to stamp cooldown ends.
        NameCD = int.Parse(gameRow.GetRowField(ExlField_GameConfig.Arg1).ToString());
        Singleton<Game>.Instance.OnMiracleTitleListEvt += InitMiracleNameInfo;
        Singleton<Game>.Instance.SetTitleSuccess += SetChangeInfo;

        GameSendMsg.C2SGetTitles();

        LittleLoading.Open(3f);
    }
    /// <summary>
    /// Removes both handlers so a disabled panel no longer reacts; OnEnable adds them again.
    /// </summary>
    void OnDisable()
    {
        Singleton<Game>.Instance.OnMiracleTitleListEvt -= InitMiracleNameInfo;
        Singleton<Game>.Instance.SetTitleSuccess -= SetChangeInfo;
    }

    /// <summary>
    /// Builds the slots only on the first event after each enable. The scroll view reset is passed
    /// to CallDelay with a zero delay on every event, and the null check covers a panel that has no
    /// scroll view.
    /// </summary>
    void InitMiracleNameInfo()
    {
        if(IsOnce)
        {
            IsOnce = false;
            LittleLoading.Close();
            SingleInfo();
        }

        CallDelay(() =>
        {
            if(scrollView != null)
                scrollView.ResetPosition();
        }, 0);

    }

    /// <summary>
    /// Hides the five king widgets first, then shows only those the data needs. With king data, the
    /// name gets the alliance tag in parentheses whenever the tag is not null: tag ABC and role X
    /// give "(ABC)X". Without king data, IsOpenName is false and SetKing handles the empty state.
    /// </summary>
    void InitKingInfo(ExlRow line)
    {
        miracleKing.UiTitle.text = ExlDataMgr.GetText(7012);

        if(miracleKing.ServeName.gameObject.activeSelf)
        {
            miracleKing.ServeName.gameObject.SetActive(false);
        }

        if(miracleKing.PlayerName.gameObject.activeSelf)
        {
            miracleKing.PlayerName.gameObject.SetActive(false);
        }
        if(miracleKing.AillName.gameObject.activeSelf)
        {
            miracleKing.AillName.gameObject.SetActive(false);
        }
        if(miracleKing.Search.gameObject.activeSelf)
        {
            miracleKing.Search.gameObject.SetActive(false);
        }
        if(miracleKing.State.gameObject.activeSelf)
        {
            miracleKing.State.gameObject.SetActive(false);
        }


        if (Game.MiracleMgr.MiracleKingInfo != null)
        {
            miracleKing.miracleSingInfo.IsOpenName = true;

            if (!miracleKing.PlayerName.gameObject.activeSelf)
            {
                miracleKing.PlayerName.gameObject.SetActive(true);
            }
            if (Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.allianceTag != null)
            {
                miracleKing.PlayerName.text = "(" + Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.allianceTag + ")" +
                    Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.roleName;
            }
            else
            {
                miracleKing.PlayerName.text = Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.roleName;
            }

            if (!miracleKing.AillName.gameObject.activeSelf)
            {
                miracleKing.AillName.gameObject.SetActive(true);
            }
            miracleKing.AillName.text = Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.allianceName;

            miracleKing.IconHead.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/" + 
                Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.avatar, true);
            // Only a viewer whose own role title is 1 sees State and Search; everyone else keeps
            // them hidden by the reset above.
            if (Singleton<Game>.Instance.ClientRoleInfo.title == 1)
            {
                if (!miracleKing.State.gameObject.activeSelf)
                {
                    miracleKing.State.gameObject.SetActive(true);
                }
                if (!miracleKing.Search.gameObject.activeSelf)
                {
                    miracleKing.Search.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            miracleKing.miracleSingInfo.IsOpenName = false;
            miracleKing.SetKing();
        }
    }

    /// <summary>
    /// Walks the Title table by index and routes each row by TitleID. Title 1 goes to the king
    /// entry (only when IsOtherInfo is 0), 101–199 to the next OfficialArrPos slot and above 200 to
    /// the next PrisonerArrPos slot; IDs 2–100 and 200 match no branch. An existing
    /// MiracleSinglePre under an anchor is reused before a prefab is added. Afterwards each popup
    /// is created and hidden if it does not exist yet.
    /// </summary>
    void SingleInfo()
    {
        int officialIndex = 0;
        int prisonerIndex = 0;
        int num = ExlDataMgr.Title.GetRowCount();
        for (int i = 0; i < num; i++)
        {
            ExlRow line = ExlDataMgr.Title.GetRowByIndex(i);
            // A missing row ends the whole method, skipping the remaining rows and the popup
            // creation below, not just this iteration.
            if (line == null)
            {
                return;
            }
            int titleID = (int)line.GetRowField(ExlField_Title.TitleID);
            if (titleID == 1 && Game.MiracleMgr.IsOtherInfo == 0)
            {
                miracleKing.gameObject.SetActive(true);
                miracleKing.miracleSingInfo = SetInfoStract(1, line);
                InitKingInfo(line);
            }

            if (titleID > 100 && titleID < 200)
            {
                MiracleSingInfo _miracleSingInfo = SetInfoStract(titleID, line);
                // Every slot starts with playerID 0; isOff is true for official slots and false
                // for prisoner slots.
                _miracleSingInfo.playerID = 0;
                _miracleSingInfo.isOff = true;

                MiracleSinglePre miracleSinglePre;
                // IsOtherInfo 1 picks the small prefab and any other value the large one.
                if (Game.MiracleMgr.IsOtherInfo == 1)
                {
                    miracleSinglePre = OfficialArrPos[officialIndex].GetComponentInChildren<MiracleSinglePre>();
                    if (miracleSinglePre == null)
                    {
                        miracleSinglePre = NGUITools.AddChild(OfficialArrPos[officialIndex].gameObject, miracleMinSingPre).GetComponent<MiracleSinglePre>();
                    }
                }
                else
                {
                    miracleSinglePre = OfficialArrPos[officialIndex].GetComponentInChildren<MiracleSinglePre>();
                    if (miracleSinglePre == null)
                    {
                        miracleSinglePre = NGUITools.AddChild(OfficialArrPos[officialIndex].gameObject, miracleSingPre).GetComponent<MiracleSinglePre>();
                    }
                }
                // Zeroing localPosition places the slot on its anchor object.
                miracleSinglePre.gameObject.transform.localPosition = Vector3.zero;
                SetNameInfo(miracleSinglePre, _miracleSingInfo);
                OfficialInfoList.Add(miracleSinglePre);
                officialIndex++;
            }
            if (titleID > 200)
            {
                MiracleSingInfo _miracleSingInfo = SetInfoStract(titleID, line);
                _miracleSingInfo.playerID = 0;
                _miracleSingInfo.isOff = false;

                MiracleSinglePre miracleSinglePre;
                if (Game.MiracleMgr.IsOtherInfo == 1)
                {
                    miracleSinglePre = PrisonerArrPos[prisonerIndex].GetComponentInChildren<MiracleSinglePre>();
                    if (miracleSinglePre == null)
                    {
                        miracleSinglePre = NGUITools.AddChild(PrisonerArrPos[prisonerIndex].gameObject, miracleMinSingPre).GetComponent<MiracleSinglePre>();
                    }
                }
                else
                {
                    miracleSinglePre = PrisonerArrPos[prisonerIndex].GetComponentInChildren<MiracleSinglePre>();
                    if (miracleSinglePre == null)
                    {
                        miracleSinglePre = NGUITools.AddChild(PrisonerArrPos[prisonerIndex].gameObject, miracleSingPre).GetComponent<MiracleSinglePre>();
                    }
                }
                miracleSinglePre.gameObject.transform.localPosition = Vector3.zero;
                SetNameInfo(miracleSinglePre, _miracleSingInfo);
                PrisonerInfoList.Add(miracleSinglePre);
                prisonerIndex++;
            }
        }

        // The popups survive rebuilds; only CloseBtn nulls them, so they are recreated on the next
        // build.
        if (noPlayerInfo == null)
        {
            noPlayerInfo = NGUITools.AddChild(parent, noPlayerInfoPre).GetComponent<MiracleChangeInfo>();
            noPlayerInfo.gameObject.SetActive(false);
        }
        if (PlayerInfo == null)
        {
            PlayerInfo = NGUITools.AddChild(parent, PlayerInfoPre).GetComponent<MiracleChangeInfo>();
            PlayerInfo.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Assigns the data before SetInfo so the slot draws from the new values.
    /// </summary>
    void SetNameInfo(MiracleSinglePre singleObj, MiracleSingInfo singleInfo)
    {
        singleObj.miracleSingInfo = singleInfo;
        singleObj.SetInfo();
    }

    /// <summary>
    /// Fills the static part from the Title row: translated name and info, Array as titleSort and
    /// Res as the picture path, with the slot marked closed. SetOftenData then overlays the
    /// server's holder and cooldown for that title.
    /// </summary>
    MiracleSingInfo SetInfoStract(int titleID, ExlRow line =null)
    {
        MiracleSingInfo miracleSingInfo = new MiracleSingInfo();
        miracleSingInfo.line = line;
        miracleSingInfo.titleId = titleID;
        miracleSingInfo.playerName = null;
        miracleSingInfo.titleName = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Title.TitleName).ToString());
        miracleSingInfo.titleInfo = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Title.TitleInfo).ToString());
        miracleSingInfo.titleSort = line.GetRowField(ExlField_Title.Array).ToString();
        miracleSingInfo.Res = line.GetRowField(ExlField_Title.Res).ToString();
        miracleSingInfo.IsOpenName = false;
        SetOftenData(titleID, miracleSingInfo);
        return miracleSingInfo;
    }

    /// <summary>
    /// Scans the whole MiracleNameList without stopping, so when several entries share the title
    /// the last one decides. roleId 0 means the title is vacant, and only the cooldown is copied.
    /// Otherwise the holder ID, name and a Textures/HeadIcons/ avatar path replace the defaults. In
    /// both cases cd is also written into the shared entry's MiracleSingleTime, which onClicks
    /// compares with the server time.
    /// </summary>
    void SetOftenData(int titleID, MiracleSingInfo singleInfo)
    {
        if (Game.MiracleMgr.MiracleNameList != null)
        {
            for (int i = 0; i < Game.MiracleMgr.MiracleNameList.Count; i++)
            {
                if (titleID == Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.title)
                {
                    if (Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.roleId == 0)
                    {
                        singleInfo.IsOpenName = false;
                        singleInfo.nameCD = Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.cd;
                        Game.MiracleMgr.MiracleNameList[i].MiracleSingleTime = Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.cd;
                    }
                    else
                    {
                        singleInfo.IsOpenName = true;
                        singleInfo.roleId = Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.roleId;
                        singleInfo.Res = "Textures/HeadIcons/" + Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.avatar;
                        // The alliance prefix is added only for a non-null, non-empty tag: tag ABC
                        // with role X gives "(ABC)X", while an empty tag gives "X".
                        if (Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.allianceTag != null && Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.allianceTag != string.Empty)
                        {
                            singleInfo.playerName = "(" + Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.allianceTag + ")" + Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.roleName;
                        }
                        else
                        {
                            singleInfo.playerName = Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.roleName;
                        }
                        // playerID gets the roleId cast to int, while roleId above keeps the full
                        // value.
                        singleInfo.playerID = (int)Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.roleId;
                        singleInfo.nameCD = Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.cd;
                        Game.MiracleMgr.MiracleNameList[i].MiracleSingleTime = Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.cd;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles the SetTitleSuccess reply against the pending change in Game.MiracleMgr.changName.
    /// NameId 0 with handle 0 is a removal: the title's list entry gets a new cooldown end and its
    /// slot reverts to normal. A non-zero NameId equal to newTitleID with handle 1 or 2 puts the
    /// player from OtherInfo into the new slot and replaces that title's list entry with a fresh
    /// one. It then resets the old title's slot and restarts its cooldown. Any other combination
    /// changes nothing.
    /// </summary>
    void SetChangeInfo(int NameId)
    {
        if (NameId == 0 && Game.MiracleMgr.changName.handle == 0)
        {
            // Worked example: with the server time divided by 1000 equal to 5000 and NameCD 600,
            // the entry's MiracleSingleTime becomes 5600.
            GetMircaleName(Game.MiracleMgr.changName.newTitleID, true, Game.GetServerTimeSeconds() / 1000 + NameCD);
            MiracleSinglePre infoPanle = GetChangeInfo(Game.MiracleMgr.changName.newTitleID);
            infoPanle.SetNormalInfo();
        }
        else if (NameId != 0 && Game.MiracleMgr.changName.handle != 0)
        {
            if (Game.MiracleMgr.changName.handle == 1 && NameId == Game.MiracleMgr.changName.newTitleID)
            {
                _newMiracleSingle = GetChangeInfo(Game.MiracleMgr.changName.newTitleID);
                if (_newMiracleSingle != null)
                {
                    // OtherInfo.title is updated to the new title so a later changerName treats
                    // the player as holding it.
                    Game.MiracleMgr.OtherInfo.title = NameId;
                    _newMiracleSingle.miracleSingInfo.roleId = Game.MiracleMgr.OtherInfoRoleId;
                    _newMiracleSingle.miracleSingInfo.playerID = Game.MiracleMgr.OtherInfoRoleId;
                    if (Game.MiracleMgr.OtherInfo.allianceTag != null)
                    {
                        _newMiracleSingle.miracleSingInfo.playerName = "(" + Game.MiracleMgr.OtherInfo.allianceTag + ")" + Game.MiracleMgr.OtherInfo.name;
                    }
                    else
                    {
                        _newMiracleSingle.miracleSingInfo.playerName = Game.MiracleMgr.OtherInfo.name;
                    }

                    _newMiracleSingle.miracleSingInfo.IsOpenName = true;
                    _newMiracleSingle.miracleSingInfo.Res = "Textures/HeadIcons/" + Game.MiracleMgr.OtherInfo.avatar;
                    // The new entry's PBTitle carries only title and avatar, and roleId is not set
                    // here. MiracleSingleTime holds the cooldown end that onClicks checks.
                    IMiracleName _miracleSingle = new MiracleNameData();

                    _miracleSingle.MiracleSingleTime = Game.GetServerTimeSeconds() / 1000 + NameCD;
                    _miracleSingle.MiracleNameInfo = new PBTitle();

                    _newMiracleSingle.miracleSingInfo.nameCD = Game.GetServerTimeSeconds() + (NameCD * 1000);

                    _miracleSingle.MiracleNameInfo.title = Game.MiracleMgr.changName.newTitleID;
                    _miracleSingle.MiracleNameInfo.avatar = Game.MiracleMgr.OtherInfo.avatar;
                    UpDataTimeList(Game.MiracleMgr.changName.newTitleID);
                    Game.MiracleMgr.MiracleNameList.Add(_miracleSingle);
                    _newMiracleSingle.SetChangeInfo();

                    // The same field is reused for the old title's slot. When oldTitleID is 0, no
                    // slot has ID 0, GetChangeInfo returns null and this step is skipped.
                    _newMiracleSingle = GetChangeInfo(Game.MiracleMgr.changName.oldTitleID);
                    if (_newMiracleSingle != null)
                    {
                        _newMiracleSingle.SetNormalInfo();
                        GetMircaleName(Game.MiracleMgr.changName.oldTitleID, true, (Game.GetServerTimeSeconds() / 1000 + NameCD));
                    }
                }
            }
            else if (Game.MiracleMgr.changName.handle == 2 && NameId == Game.MiracleMgr.changName.newTitleID)
            {
                // Unlike the handle 1 branch, OtherInfo.title is set before the slot lookup, so it
                // changes even when no slot is found.
                Game.MiracleMgr.OtherInfo.title = NameId;
                _newMiracleSingle = GetChangeInfo(Game.MiracleMgr.changName.newTitleID);
                if (_newMiracleSingle != null)
                {
                    _newMiracleSingle.miracleSingInfo.roleId = Game.MiracleMgr.OtherInfoRoleId;
                    _newMiracleSingle.miracleSingInfo.playerID = Game.MiracleMgr.OtherInfoRoleId;
                    if (Game.MiracleMgr.OtherInfo.allianceTag != null)
                    {
                        _newMiracleSingle.miracleSingInfo.playerName = "(" + Game.MiracleMgr.OtherInfo.allianceTag + ")" + Game.MiracleMgr.OtherInfo.name;
                    }
                    else
                    {
                        _newMiracleSingle.miracleSingInfo.playerName = Game.MiracleMgr.OtherInfo.name;
                    }

                    _newMiracleSingle.miracleSingInfo.IsOpenName = true;
                    _newMiracleSingle.miracleSingInfo.Res = "Textures/HeadIcons/" + Game.MiracleMgr.OtherInfo.avatar;
                    IMiracleName _miracleSingle = new MiracleNameData();

                    _miracleSingle.MiracleNameInfo = new PBTitle();
                    _miracleSingle.MiracleSingleTime = Game.GetServerTimeSeconds() / 1000 + NameCD;
                    _miracleSingle.MiracleNameInfo.title = Game.MiracleMgr.changName.newTitleID;
                    _miracleSingle.MiracleNameInfo.avatar = Game.MiracleMgr.OtherInfo.avatar;
                    UpDataTimeList(Game.MiracleMgr.changName.newTitleID);
                    Game.MiracleMgr.MiracleNameList.Add(_miracleSingle);
                    // Any earlier entry for the new title is removed first. The old title's entry
                    // stays, so the lookup below restarts its cooldown.
                    _newMiracleSingle.SetChangeInfo();

                    _newMiracleSingle = GetChangeInfo(Game.MiracleMgr.changName.oldTitleID);
                    if (_newMiracleSingle != null)
                    {
                        _newMiracleSingle.SetNormalInfo();
                        GetMircaleName(Game.MiracleMgr.changName.oldTitleID, true, (Game.GetServerTimeSeconds() / 1000 + NameCD));
                    }
                }
            }
        }
    }

    /// <summary>
    /// IDs of 200 and above are looked up among prisoner slots, all lower IDs among official slots.
    /// The loop does not stop at a match, so the last slot with that ID wins. Null comes back when
    /// nothing matches, for example for ID 0 or 1, since the king is in neither list.
    /// </summary>
    private MiracleSinglePre GetChangeInfo(int _NameId)
    {
        int nameId = _NameId;
        MiracleSinglePre miracleSingle = null;
        if (nameId >= 200)
        {
            for (int z = 0; z < PrisonerInfoList.Count; z++)
            {
                if (PrisonerInfoList[z].miracleSingInfo.titleId == nameId)
                {
                    miracleSingle = PrisonerInfoList[z];
                }
            }
        }
        else
        {
            for (int i = 0; i < OfficialInfoList.Count; i++)
            {
                if (OfficialInfoList[i].miracleSingInfo.titleId == nameId)
                {
                    miracleSingle = OfficialInfoList[i];
                }
            }
        }
        return miracleSingle;
    }

    /// <summary>
    /// Button handler that opens the search panel prefab through WorldUIMain.
    /// </summary>
    public void SearchBt()
    {
        WorldUIMain.Instance.OpenWindowsBase("Prefabs/PlayerAddAllianceSearchPanel/PlayerAddAllianceSearchPanel", false);
    }

    /// <summary>
    /// Shows text 7017 as a tip anchored to this panel at offset (-250, 240); RelaseIcon closes it
    /// again.
    /// </summary>
    public void PressIcon()
    {
        DesTipMgr.OnenTip(string.Empty, ExlDataMgr.GetText(7017), this.gameObject,
                            new Vector3(-250f, 240f, 0), false, true);
    }

    public void RelaseIcon()
    {
        DesTipMgr.CloseTip();
    }

    /// <summary>
    /// Request state shared by changerName, SetName and onClicks. changerName fills it, SetName
    /// formats ShowUiText with arg1 to arg3, and onClicks sends titleID, roleId and changName.
    /// NameCD is set in OnEnable.
    /// </summary>
    private int NameCD;
    private int titleID = 0;
    private long roleId = 0;
    private string ShowUiText, arg1, arg2, arg3;
    private string changName;

    /// <summary>
    /// Confirm templates reloaded from texts 7013–7016 on each changerName call; each is formatted
    /// with the argument count passed to SetName.
    /// </summary>
    string ReplaceName, UnloadName, AwardNullName, AwardReName;

    /// <summary>
    /// 1 marks a removal, which onClicks sends without the cooldown check.
    /// </summary>
    private int _changeType = 0;

    /// <summary>
    /// Picks one of four confirm cases from the clicked slot and the viewed player. With
    /// IsOtherInfo 1 and an open slot, a player with no title gets the 3-argument template and
    /// handle 1. A player already holding this title gets a removal (titleID 0, handle 0,
    /// _changeType 1). A player holding another title gets handle 2 with both title names. A closed
    /// slot gets handle 1 and one argument. With any other IsOtherInfo value, the slot's holder is
    /// removed.
    /// </summary>
    public void changerName(MiracleSingInfo miracleSingInfo)
    {
        ReplaceName = ExlDataMgr.GetText(7013);
        UnloadName = ExlDataMgr.GetText(7014);
        AwardNullName = ExlDataMgr.GetText(7015);
        AwardReName = ExlDataMgr.GetText(7016);
        int _nums = 0;
        _nowChangeNameInfo = miracleSingInfo;
        _changeType = 0;
        if (Game.MiracleMgr.IsOtherInfo == 1)
        {
            if (_nowChangeNameInfo.IsOpenName)
            {
                if (Game.MiracleMgr.OtherInfo.title == 0)
                {
                    ShowUiText = AwardReName;
                    arg1 = _nowChangeNameInfo.playerName;
                    arg2 = ExlField_Title.GetTitleName(_nowChangeNameInfo.titleId);
                    arg3 = Game.MiracleMgr.OtherInfo.name;
                    roleId = Game.MiracleMgr.OtherInfoRoleId;
                    titleID = _nowChangeNameInfo.titleId;
                    changName = Game.MiracleMgr.OtherInfo.name;
                    Game.MiracleMgr.changName.handle = 1;
                    Game.MiracleMgr.changName.newTitleID = _nowChangeNameInfo.titleId;
                    Game.MiracleMgr.changName.oldTitleID = Game.MiracleMgr.OtherInfo.title;
                    Game.MiracleMgr.changName.roleID = Game.MiracleMgr.OtherInfoRoleId;
                    SetName(3);
                }
                else if (Game.MiracleMgr.OtherInfo.title == _nowChangeNameInfo.titleId)
                {
                    ShowUiText = UnloadName;
                    arg1 = _nowChangeNameInfo.titleName;
                    roleId = Game.MiracleMgr.OtherInfoRoleId;
                    // titleID 0 in the request clears the title, while newTitleID still names the
                    // slot so SetChangeInfo's removal case can find its list entry.
                    titleID = 0;
                    Game.MiracleMgr.changName.handle = 0;
                    Game.MiracleMgr.changName.newTitleID = _nowChangeNameInfo.titleId;
                    Game.MiracleMgr.changName.oldTitleID = _nowChangeNameInfo.titleId;
                    Game.MiracleMgr.changName.roleID = Game.MiracleMgr.OtherInfoRoleId;
                    changName = Game.MiracleMgr.OtherInfo.name;
                    _changeType = 1;
                    SetName(1);
                }
                else if (Game.MiracleMgr.OtherInfo.title != 0 && Game.MiracleMgr.OtherInfo.title != _nowChangeNameInfo.titleId)
                {
                    ShowUiText = ReplaceName;
                    arg1 = ExlField_Title.GetTitleName(Game.MiracleMgr.OtherInfo.title);
                    arg2 = ExlField_Title.GetTitleName(_nowChangeNameInfo.titleId);
                    roleId = Game.MiracleMgr.OtherInfoRoleId;
                    titleID = _nowChangeNameInfo.titleId;
                    Game.MiracleMgr.changName.handle = 2;
                    Game.MiracleMgr.changName.newTitleID = _nowChangeNameInfo.titleId;
                    Game.MiracleMgr.changName.oldTitleID = Game.MiracleMgr.OtherInfo.title;
                    Game.MiracleMgr.changName.roleID = Game.MiracleMgr.OtherInfoRoleId;
                    changName = Game.MiracleMgr.OtherInfo.name;
                    SetName(2);
                }
            }
            else
            {
                ShowUiText = AwardNullName;
                arg1 = _nowChangeNameInfo.titleName;
                roleId = Game.MiracleMgr.OtherInfoRoleId;
                titleID = _nowChangeNameInfo.titleId;
                Game.MiracleMgr.changName.handle = 1;
                Game.MiracleMgr.changName.newTitleID = _nowChangeNameInfo.titleId;
                Game.MiracleMgr.changName.oldTitleID = Game.MiracleMgr.OtherInfo.title;
                Game.MiracleMgr.changName.roleID = Game.MiracleMgr.OtherInfoRoleId;
                changName = Game.MiracleMgr.OtherInfo.name;
                SetName(1);
            }
        }
        else
        {
            ShowUiText = UnloadName;
            arg1 = _nowChangeNameInfo.titleName;
            titleID = 0;
            roleId = _nowChangeNameInfo.roleId;
            Game.MiracleMgr.changName.handle = 0;
            Game.MiracleMgr.changName.newTitleID = _nowChangeNameInfo.titleId;
            // changName is set to the title name here, not to a player name as in the other cases.
            changName = _nowChangeNameInfo.titleName;
            _changeType = 1;
            SetName(1);
        }
    }

    /// <summary>
    /// argnums decides how many of arg1 to arg3 go to string.Format; any value other than 1, 2 or 3
    /// shows nothing. Every confirm box calls onClicks.
    /// </summary>
    public void SetName(int argnums)
    {
        if(argnums == 1)
        {
            MessageCase msgCase = new MessageCase();
            msgCase.Show(string.Format(ShowUiText, arg1), WorldUIMain.Instance.CenterCityUI, (obj) => { onClicks(obj); });
        }
        else if(argnums == 2)
        {
            MessageCase msgCase = new MessageCase();
            msgCase.Show(string.Format(ShowUiText, arg1, arg2), WorldUIMain.Instance.CenterCityUI, (obj) => { onClicks(obj); });
        }
        else if(argnums == 3)
        {
            MessageCase msgCase = new MessageCase();
            msgCase.Show(string.Format(ShowUiText, arg1, arg2, arg3), WorldUIMain.Instance.CenterCityUI, (obj) => { onClicks(obj); });
        }
    }

    /// <summary>
    /// Hides both popups, then looks up the list entry for the pending new title. The request goes
    /// out when there is no entry, when its MiracleSingleTime is not later than now, or when the
    /// change is a removal; otherwise a message with the remaining time is pushed. Example:
    /// MiracleSingleTime 5600 and a server time divided by 1000 of 5300 give times 300, so a
    /// non-removal shows 300 formatted by ToSmartTimeFormatString.
    /// </summary>
    void onClicks(object obj)
    {
        if (noPlayerInfo != null && noPlayerInfo.gameObject.activeSelf)
        {
            noPlayerInfo.gameObject.SetActive(false);
        }
        if (PlayerInfo != null && PlayerInfo.gameObject.activeSelf)
        {
            PlayerInfo.gameObject.SetActive(false);
        }

        long times = 0;
        IMiracleName _checkNameData = null;
        _checkNameData = GetMircaleName(Game.MiracleMgr.changName.newTitleID);
        if(_checkNameData == null)
        {
            times = 0;
        }
        else
        {
            long nowTimes = Game.GetServerTimeSeconds() / 1000;
            times = _checkNameData.MiracleSingleTime - nowTimes;
        }
        

        if (_checkNameData == null || times <= 0 || _changeType == 1)
        {
            // The first argument is always 0 here; titleID 0 together with the holder's roleId is
            // the removal case.
            GameSendMsg.C2SSetTitle(0, roleId, changName, titleID);
            // _changeType is reset when a request is sent and again at the start of changerName,
            // so a cancelled removal does not carry over.
            _changeType = 0;
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-16026, false, DateTimeExtend.ToSmartTimeFormatString(Mathf.Abs((int)times)));
        }
    }

    /// <summary>
    /// Destroys both popups immediately and clears the references, so the next SingleInfo creates
    /// fresh ones, then closes the window through WorldUIMain.
    /// </summary>
    public void CloseBtn()
    {
        if(noPlayerInfo != null)
        {
            DestroyImmediate(noPlayerInfo.gameObject);
            noPlayerInfo = null;
        }
        if(PlayerInfo != null)
        {
            DestroyImmediate(PlayerInfo.gameObject);
            PlayerInfo = null;
        }
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    /// <summary>
    /// Removes only the first entry whose title matches, then returns. SetChangeInfo calls it right
    /// before adding the fresh entry, so a title with at most one entry still has exactly one
    /// afterwards.
    /// </summary>
    void UpDataTimeList(int indexID)
    {
        if (Game.MiracleMgr.MiracleNameList != null)
        {
            for (int i = 0; i < Game.MiracleMgr.MiracleNameList.Count; i++)
            {
                if (Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.title == indexID)
                {
                    Game.MiracleMgr.MiracleNameList.RemoveAt(i);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Returns the first entry for the title, or null for a null or empty list or when nothing
    /// matches. With isUpdateTime set, it also overwrites that entry's MiracleSingleTime with time,
    /// which is how SetChangeInfo restarts a cooldown; onClicks calls it only to read.
    /// </summary>
    IMiracleName GetMircaleName(int IndexID, bool isUpdateTime = false, long time = 0)
    {
        IMiracleName _checkNameData = null;
        if (Game.MiracleMgr.MiracleNameList != null && Game.MiracleMgr.MiracleNameList.Count > 0)
        {
            for (int i = 0; i < Game.MiracleMgr.MiracleNameList.Count; i++)
            {
                if (Game.MiracleMgr.MiracleNameList[i].MiracleNameInfo.title == IndexID)
                {
                    if (isUpdateTime)
                    {
                        Game.MiracleMgr.MiracleNameList[i].MiracleSingleTime = time;
                    }
                    _checkNameData = Game.MiracleMgr.MiracleNameList[i];
                    return _checkNameData;
                }
            }
        }
        return _checkNameData;
    }
}

/// <summary>
/// Holds serialized references for a player display; its Start and Update have no body, so the
/// class adds no behaviour of its own.
/// </summary>
public class MiraclePlayerInfo : MonoBehaviour
{
    public IMiracle MiracleInfo;

    public UITexture LodTex;
    public UITexture HeadIcon;
    public UISprite headKuang;
    public UISprite MiracleQuIcon;
    public UISprite MiracleIcon;
    public UISprite MiracleIconBg;
    public UILabel AcitonName;
    public UILabel AcitonNum;
    public UILabel ActionShip;
    public UILabel PlayerName;
    public GameObject EmptyKuang;
    public GameObject EmptyInfo;

	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}
}
