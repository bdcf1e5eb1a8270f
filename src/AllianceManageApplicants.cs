/*
 * Shows the alliance's applicant list and the recruitment on/off switch. Enabling the panel opens
 * a loading indicator, requests the list from the server and draws the switch. The
 * AllianceApplyListResp event then rebuilds the rows from AlliancesMgr.ApplicantsInvites, using a
 * pool of rows that are hidden and reused rather than destroyed. An AllianceOptResp with opt_type
 * 3 removes the matching applicant and redraws the list, and toggling recruitment sends an operate
 * request whose success event redraws the switch.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class AllianceManageApplicants : ComponentBase 
{
	public GameObject ApplicantsParents;
    public UILabel StateLabal;
    public GameObject StateFlag;
    public UISprite StateBgSpr;
    public UILabel TipLab;

    GameObject ApplicantsPrefab;
    /// <summary>
    /// True only until the first OnEnable finishes, so the switch is placed directly on the first
    /// draw and animated on every later one.
    /// </summary>
    bool isFirst = true;
    /// <summary>
    /// Pool of every row created so far; inactive rows are handed out again by GetFreeInviteList.
    /// </summary>
    List<AllianceManageInvitesList> totalInviteList = new List<AllianceManageInvitesList>();
    void OnEnable()
    {
        LittleLoading.Open(10f);
        GameSendMsg.AllianceGetApplyList();
        InitAllianceOpenRecruitment();
        isFirst = false;
    }
    void Awake()
    {
        base.gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(115), 0, false);
        ApplicantsPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceManageApplicantList", false , true, true);
        Singleton<Game>.Instance.AllianceApplyListResp += InitManageApplicants;
        Singleton<Game>.Instance.AllianceOptResp += S2CApplyResp; 
        Singleton<Game>.Instance.AllianceChangeRecruitSuccess += InitAllianceOpenRecruitment;
    }
    void OnDestroy()
    {
        Singleton<Game>.Instance.AllianceApplyListResp -= InitManageApplicants;
        Singleton<Game>.Instance.AllianceOptResp -= S2CApplyResp;
        Singleton<Game>.Instance.AllianceChangeRecruitSuccess -= InitAllianceOpenRecruitment;
    }

    /// <summary>
    /// Also closes the loading indicator. Recruit state 0 puts the flag at x -30 and any other
    /// state at x 35; after the first draw the move is a 0.1 s tween from the opposite end.
    /// </summary>
    void InitAllianceOpenRecruitment()
    {
        LittleLoading.Close();
        if (Game.AlliancesMgr.AllianceInfo.recruit_state == 0)
        {
            StateLabal.text = ExlDataMgr.GetText(163);
            if (isFirst)
            {
                StateFlag.transform.localPosition = new Vector3(-30, 0, 0);
            }
            else {
                TweenPosition tw = TweenPosition.Begin(StateFlag, 0.1f, Vector3.zero);
                tw.from = new Vector3(35, 0, 0);
                tw.to = new Vector3(-30, 0, 0);
                tw.style = UITweener.Style.Once;
            }
            StateBgSpr.spriteName = "LM-zhaomukaiguan_huidi";
        }
        else 
        {
            StateLabal.text = ExlDataMgr.GetText(164);
            if (isFirst)
            {
                StateFlag.transform.localPosition = new Vector3(35, 0, 0);
            }
            else
            {
                TweenPosition tw2 = TweenPosition.Begin(StateFlag, 0.1f, Vector3.zero);
                tw2.from = new Vector3(-30, 0, 0);
                tw2.to = new Vector3(35, 0, 0);
                tw2.style = UITweener.Style.Once;
            }
            StateBgSpr.spriteName = "LM-zhaomukaiguan_lvdi";
        }
        
    }
    /// <summary>
    /// The item is removed inside the foreach, so the loop breaks right after; only the first
    /// applicant whose role_id matches is removed.
    /// </summary>
    void S2CApplyResp(S2CAllianceOperate ays)
    {
        if (ays.opt_type == 3)
        {
            foreach (PBPlayerInfo item in Game.AlliancesMgr.ApplicantsInvites)
            {
                if (item.role_id == ays.be_opt_role_id)
                {
                    Game.AlliancesMgr.ApplicantsInvites.Remove(item);
                    InitManageApplicants();
                    break;
                }
            }

        }  
    }

    /// <summary>
    /// Rows are only deactivated, not destroyed, so GetFreeInviteList can reuse them.
    /// </summary>
    void ClearChild()
    {
        if (ApplicantsParents.transform.childCount > 0)
        {
            for (int i = 0; i < ApplicantsParents.transform.childCount; i++)
            {
                ApplicantsParents.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides all rows, then activates one pooled row per applicant in list order and repositions
    /// the table; the tip label shows only when the list is empty.
    /// </summary>
    void InitManageApplicants()
    {
        ClearChild();
        LittleLoading.Close();
        TipLab.gameObject.SetActive(false);
        if (Game.AlliancesMgr.ApplicantsInvites.Count == 0)
        {
            TipLab.gameObject.SetActive(true);
        }
        int count = 0;
        foreach (PBPlayerInfo item in Game.AlliancesMgr.ApplicantsInvites)
        {
			AllianceManageInvitesList invites = GetFreeInviteList();
            invites.InitManageInvitesList(item, 2, null);
            count++;
        }
        ApplicantsParents.GetComponent<UITable>().Reposition();
    }


    /// <summary>
    /// Returns the first inactive pooled row after activating it; if none is free, it creates a new
    /// row under ApplicantsParents and adds it to the pool.
    /// </summary>
    AllianceManageInvitesList GetFreeInviteList()
    {
        foreach (AllianceManageInvitesList item in totalInviteList)
        {
            if (item != null && !item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);
                return item;
            }
        }
        GameObject addObj = NGUITools.AddChild(ApplicantsParents, ApplicantsPrefab);
        AllianceManageInvitesList manageInvite = addObj.GetComponent<AllianceManageInvitesList>();
        totalInviteList.Add(manageInvite);
        return manageInvite;
    }

    /// <summary>
    /// Sends operate request type 8; the switch is redrawn when AllianceChangeRecruitSuccess fires,
    /// which also closes the loading indicator.
    /// </summary>
    public void OnClickChangeRecruitment()
    {
        LittleLoading.Open(10f);
        GameSendMsg.C2SAllianceOperate(8, 0L, string.Empty, string.Empty, null, string.Empty, null);
    }

    public void OnClickInvite()
    {
        WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceManageInvite", false);
    }
}
