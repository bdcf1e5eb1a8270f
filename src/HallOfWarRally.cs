/*
 * Panel detailing one rally or embassy reinforcement: owner, target, coordinates, troops over
 * capacity, a countdown and a list of joined marches. InitRallyInfo fills it, zeroes the shared
 * counters Game.Instance.RallyCount and DefenCount, seeds one of them and requests member marches.
 * Whenever EmbassyReinforcesSuccess delivers marches, the list is rebuilt. March change events add
 * or remove rows and adjust the shared counter. An alliance-war count update re-requests alliance
 * marches and closes the panel if its rally is gone. Handlers are subscribed in Awake and removed
 * in OnDestroy, so they also run while the panel is hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class HallOfWarRally : ComponentBase {

    public GameObject AllianceWarListParent;
    public  UISlider TimeSlider;

    public UILabel RallyOwnerLab;
    public UITexture RallyOwnerRankTex;

    public UITexture TargetRankTex;
    public UILabel TargetLab;
    public UILabel TarCoordinateLab;
    public UIButton ReinforceBtn;
    public UILabel ReinforceBtnLab;
    public UILabel RallyCountLab;
    public UILabel TimeLab;
    public UILabel MemLab;

    public UILabel RallyOwnerLabel;
    public UILabel GotoBtnLabel;
    public UILabel RallyTargetLabel;
    public UILabel TimeUnitlMarchLabel;
    public UILabel ReinforceSlotLabel;
    public UILabel ReinforceStatusLabel;

    int RallyType;
    int RallyId;
    bool bol;
    float TimeSecond;
    float AllTimeSecond;
    int RallyAddCount;
    int DefenAddCount;
    int currentCount;
    /// <summary>
    /// Ids of marches already shown as reinforcement rows, so a repeated ARRIVED event adds no
    /// second row.
    /// </summary>
    List<int> RallyaddId = new List<int>();
    /// <summary>
    /// Ids of attack marches already added as defenders for type 1, preventing duplicate rows.
    /// </summary>
    List<int> DefenAddId = new List<int>();
    /// <summary>
    /// Maps each listed march to its row, so a RETURNING event can find and destroy the row by
    /// march id.
    /// </summary>
    Dictionary<PBMarchInfo, EmbassyList> dict = new Dictionary<PBMarchInfo, EmbassyList>();
    CommonUITitleSmall titlesmall;
    /// <summary>
    /// A default instance, so rallyId comparisons in the event handler work before InitRallyInfo
    /// runs.
    /// </summary>
    PBMarchInfo MInfo = new PBMarchInfo();

    void Awake()
    {
        Game.Instance.S2CPlayerMarchChangeEvt += Instance_S2CPlayerMarchChangeEvt;
        Game.Instance.EmbassyReinforcesSuccess += PlayerReinforcesSuccess;
        Game.Instance.AllianceWarCountUpdate += AllianceWarChangeUpdate;
        Game.Instance.HallWarAllianceMarches += S2CAllianceMarches;
        InitUILabel();
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void Instance_S2CPlayerMarchChangeEvt(PBMarchInfo info)
    {
        // Events for any other rally are ignored.
        int rallyId = info.rallyId;
        if (rallyId.Equals(MInfo.rallyId))
        {
            int marchType = info.marchType;
            if (marchType.Equals(Convert.ToInt32(MarchType.REINFORCE))|| marchType.Equals(Convert.ToInt32(MarchType.REINFORCE_COITY_WALL)))
            {
                int state = info.state;
                // Only arrived reinforcements from the player's own alliance that are not listed
                // yet are added.
                if (state.Equals(Convert.ToInt32(PBMarchState.ARRIVED)) && !RallyaddId.Contains(info.marchId) && info.originAllianceTag.Equals(Game.AlliancesMgr.AllianceInfo.tag))
                {
                    GameObject AllianceListPrefabs = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Embassy/EmbassyList");			//联盟战列表条目预设
                    GameObject AllianceListGameObject = NGUITools.AddChild(AllianceWarListParent, AllianceListPrefabs);
                    ResetItemName(AllianceListGameObject);
                    EmbassyList AllianceListScript = AllianceListGameObject.GetComponent<EmbassyList>();
                    AllianceListScript.InitEmbassyList(info, 1);
                    RallyaddId.Add(info.marchId);
                    // The troops are summed into RallyAddCount, added to the shared total, and the
                    // field is reset to 0. A march of 300 + 200 raises RallyCount by 500.
                    foreach (var item in info.troop)
                    {
                        RallyAddCount += item.value;
                    }
                    Game.Instance.RallyCount += RallyAddCount;
                    RallyAddCount = 0;
                    // The capacity uses currentCount, which InitRallyInfo recounts from the
                    // rally's own troops.
                    RallyCountLab.text = GameCoinUtil.ToQianFenHaoString(Game.Instance.RallyCount) + "/" + GameCoinUtil.ToQianFenHaoString((RallyType == 0) ? (MInfo.rallyTroopCapacity + currentCount) : MInfo.targetReinforceTroopCapacity);
                    AllianceWarListParent.GetComponent<UITable>().RepositionLate();
                }
            }
            else
            {
                int marchType1 = info.marchType;
                int state1 = info.state;
                // Only for type 1, attack marches of the own alliance that are marching and not
                // yet listed count as defenders.
                if ((marchType1.Equals(Convert.ToInt32(MarchType.ATTACK_ALLIANCE_BUILD))|| marchType1.Equals(Convert.ToInt32(MarchType.ATTACK_ALLIANCE_COUNTRY)))
                    && state1.Equals(Convert.ToInt32(PBMarchState.MARCHING)) && !DefenAddId.Contains(info.marchId) && info.originAllianceTag.Equals(Game.AlliancesMgr.AllianceInfo.tag) && RallyType == 1)
                {
                    GameObject AllianceListPrefabs = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Embassy/EmbassyList");			//联盟战列表条目预设
                    GameObject AllianceListGameObject = NGUITools.AddChild(AllianceWarListParent, AllianceListPrefabs);
                    ResetItemName(AllianceListGameObject);
                    EmbassyList AllianceListScript = AllianceListGameObject.GetComponent<EmbassyList>();
                    AllianceListScript.InitEmbassyList(info, 1);
                    dict.Add(info, AllianceListScript);
                    DefenAddId.Add(info.marchId);
                    foreach (var item in info.troop)
                    {
                        DefenAddCount += item.value;
                    }
                    Game.Instance.DefenCount += DefenAddCount;
                    DefenAddCount = 0;
                    // Unlike the reinforcement branch, this capacity does not add currentCount.
                    RallyCountLab.text = GameCoinUtil.ToQianFenHaoString(Game.Instance.DefenCount) + "/" + GameCoinUtil.ToQianFenHaoString((RallyType == 0) ? MInfo.rallyTroopCapacity : MInfo.targetReinforceTroopCapacity);
                    AllianceWarListParent.GetComponent<UITable>().RepositionLate();
                }
                else
                {
                    int marchType2 = info.marchType;
                    int state2 = info.state;
                    if ((marchType2.Equals(Convert.ToInt32(MarchType.ATTACK_ALLIANCE_BUILD))|| marchType2.Equals(Convert.ToInt32(MarchType.ATTACK_ALLIANCE_COUNTRY)))
                       && state2.Equals(Convert.ToInt32(PBMarchState.RETURNING)) && info.originAllianceTag.Equals(Game.AlliancesMgr.AllianceInfo.tag) && RallyType == 1)
                    {
                        int RemoveCount = 0;
                        // The removed amount is summed from the troops in the event, for every row
                        // whose march id matches.
                        foreach (var item in dict)
                        {
                            if (info.marchId == item.Key.marchId)
                            {
                                foreach (var item1 in info.troop)
                                {
                                    RemoveCount += item1.value;
                                }
                                Destroy(item.Value.gameObject);
                            }
                        }

                        // The label shows the reduced value before it is stored, e.g. DefenCount
                        // 2000 with 500 returning shows 1500.
                        RallyCountLab.text = GameCoinUtil.ToQianFenHaoString(Game.Instance.DefenCount - RemoveCount) + "/" + GameCoinUtil.ToQianFenHaoString((RallyType == 0) ? MInfo.rallyTroopCapacity : MInfo.targetReinforceTroopCapacity);
                        Game.Instance.DefenCount -= RemoveCount;
                        AllianceWarListParent.GetComponent<UITable>().RepositionLate();
                    }
                }
            }
        }
    }

    void OnDestroy()
    {
        Game.Instance.S2CPlayerMarchChangeEvt -= Instance_S2CPlayerMarchChangeEvt;
        Game.Instance.EmbassyReinforcesSuccess -= PlayerReinforcesSuccess;
        Game.Instance.AllianceWarCountUpdate -= AllianceWarChangeUpdate;
        Game.Instance.HallWarAllianceMarches -= S2CAllianceMarches;
    }

    /// <summary>
    /// 初始化UILabel信息
    /// </summary>
    void InitUILabel()
    {
        if (RallyOwnerLabel != null) { RallyOwnerLabel.text = ExlDataMgr.GetText(2804); }
        if (RallyTargetLabel != null) { RallyTargetLabel.text = ExlDataMgr.GetText(2805); }
        if (GotoBtnLabel != null) { GotoBtnLabel.text = ExlDataMgr.GetText(2809); }
        if (ReinforceSlotLabel != null) { ReinforceSlotLabel.text = ExlDataMgr.GetText(2810); }
        if (ReinforceStatusLabel != null) { ReinforceStatusLabel.text = ExlDataMgr.GetText(2812); }

        if (TimeUnitlMarchLabel != null) { TimeUnitlMarchLabel.text = ExlDataMgr.GetText(2813); }
    }

    void Update()
    {
        if (bol)
        {
            // At zero the flag is cleared, so the label and slider stop at their last values.
            if(TimeSecond<=0)
            {
                bol=false;
                GameDebug.Log("时间到了网服务器同步消息","MyDebug=");
                return;
            }
            TimeLab.text=DateTimeExtend.ToSmartTimeFormatString ((int)TimeSecond);
            TimeSecond-=RealTime.deltaTime;
            // As in the list row, the fraction uses targetTime as its total.
            TimeSlider.value=TimeSecond/AllTimeSecond;
        }
    }

	void AllianceWarChangeUpdate()
	{
		// Shows a loading indicator that S2CAllianceMarches closes when the reply arrives.
		LittleLoading.Open(10);
		GameSendMsg.HallOfWarAllianceMarches();
	}

	/// <summary>
	/// Looks for RallyId among defend marches first, then rally marches, skipping null lists and
	/// entries.
	/// </summary>
	void S2CAllianceMarches(S2CAllianceMarches Marches)
	{
		LittleLoading.Close();

        // The indicator is closed before this check, so a null reply still clears it.
        if (Marches == null) return;
		bool hall = false;

		if (Marches.defend_marches != null)
        {
            foreach (PBMarchInfo item in Marches.defend_marches)
            {
                if (item == null)
                    continue;
                else
                {
                    if (this.RallyId == item.rallyId)
                    {
                        hall = true;
                        break;
                    }
                }
            }
        }
		if(hall == false)
		{
			if (Marches.rally_marches != null)
            {
                foreach (PBMarchInfo item in Marches.rally_marches)
                {
                    if (item == null)
                        continue;
                    else
                    {
                        if (this.RallyId == item.rallyId)
                        {
                            hall = true;
                            break;
                        }
                    }
                }
            }
		}
		// When the shown rally is no longer in either list, the panel closes itself (a hidden one has nothing to close).
		if(hall == false && gameObject.activeSelf)
		{
			WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
		}
	}

    void PlayerReinforcesSuccess(System.Collections.Generic.List<PBMarchInfo> MarchInfo)
    {
        CreatPlayerReinforces(MarchInfo);
    }

    /// <summary>
    /// 清空Transform
    /// </summary>
    void ClearTransform()
    {
        if (AllianceWarListParent.transform.childCount > 0)
        {
            NGUITools.ClearChildren(AllianceWarListParent.transform);
        }
    }

    /// <summary>
    /// Clears the map, the reinforcement ids and all child rows, then adds one row per march.
    /// DefenAddId is left as it is.
    /// </summary>
    void CreatPlayerReinforces(List<PBMarchInfo> MarchInfo)
    {
        dict.Clear();
        RallyaddId.Clear();
        GameObject AllianceListPrefabs = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Embassy/EmbassyList");			//联盟战列表条目预设
        ClearTransform();
        foreach (PBMarchInfo item in MarchInfo)
        {
            GameObject AllianceListGameObject = NGUITools.AddChild(AllianceWarListParent, AllianceListPrefabs);
            ResetItemName(AllianceListGameObject);
            EmbassyList AllianceListScript = AllianceListGameObject.GetComponent<EmbassyList>();
            AllianceListScript.InitEmbassyList(item, 1);
            dict.Add(item, AllianceListScript);
            RallyaddId.Add(item.marchId);
        }
        // Reposition runs immediately here, while single-row updates use RepositionLate.
        AllianceWarListParent.GetComponent<UITable>().Reposition();
    }

    //type = 0 联盟战集结  type = 1 大使馆支援
    public void InitRallyInfo(PBMarchInfo MarchInfo,int Type,float TimeSeconds, List<PBIntKeyValue> mCount)
    {
        MInfo = MarchInfo;
        RallyType = Type;
        GameObject title = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall");
        if (titlesmall == null)
        {
            titlesmall = NGUITools.AddChild(gameObject, title).GetComponent<CommonUITitleSmall>();
        }
        titlesmall.Init(ExlDataMgr.GetText(Type.Equals(0) ? 1087 : 146),0,false);
        // Both shared counters are zeroed first, and only the one for this type is then set to
        // count.
        Game.Instance.RallyCount = Game.Instance.DefenCount = 0;
        RallyAddCount = DefenAddCount = 0;
        RallyaddId.Clear();
        DefenAddId.Clear();
        RallyOwnerLab.text =  "(" + MarchInfo.originAllianceTag + ")" + MarchInfo.heroName;
        AllianceUI.SelectRankIcon(RallyOwnerRankTex, MarchInfo.originAllianceRank);
        TargetLab.text =  "(" + MarchInfo.targetAllianceTag + ")" + MarchInfo.targetRoleName;
        AllianceUI.SelectRankIcon(TargetRankTex, MarchInfo.targetAllianceRank);
        // The target is converted from land to unit to view coordinates for display.
        WorldUnit arr = World.TransformLandToUnit(MarchInfo.target.x, MarchInfo.target.y);
        WorldUnit worldUnit = World.TransformUnitToViewUnit(arr.x, arr.y);
        TarCoordinateLab.text = "X:" + worldUnit.x + " Y:" + worldUnit.y;
        
        int count=0;
        // Count of the mCount entry keyed by this rally id, with the last match winning and 0 if
        // none match.
        foreach (var item in mCount)
        {
            if (MarchInfo.rallyId == item.key)
            {
                count = item.value;
            }        
        }

        // Recomputed on each call from the march's troops; the reinforcement branch of the event
        // handler also uses it.
        currentCount = 0;
        foreach (var item in MarchInfo.troop)
        {
            currentCount += item.value;
        }

        RallyCountLab.text = GameCoinUtil.ToQianFenHaoString(count)+ "/" + GameCoinUtil.ToQianFenHaoString((RallyType == 0) ? (MarchInfo.rallyTroopCapacity + currentCount) : MarchInfo.targetReinforceTroopCapacity);
        AllTimeSecond = MarchInfo.targetTime;
        TimeSecond = TimeSeconds;
        bol = true;
        RallyId = MarchInfo.rallyId;
        // The button is enabled, then disabled if the player owns the rally (type 0) or is the
        // target (type 1).
        ReinforceBtn.isEnabled = true;
        if (RallyType == 0)
        {
            if (MarchInfo.roleId == Game.Instance.ClientRoleInfo.role_id) 
            { 
                ReinforceBtn.isEnabled = false;
            }
            Game.Instance.RallyCount = count;
            ReinforceBtnLab.text = ExlDataMgr.GetText(2814);
            MemLab.text = ExlDataMgr.GetText(2816);
            // Type 0 asks for the rally's marches, and type 1 asks for reinforcements at the
            // target coordinates.
            GameSendMsg.HallOfWarRallyMarches(RallyId);
        }
        else
        {
            if (MarchInfo.targetRoleId == Game.Instance.ClientRoleInfo.role_id) 
            { 
                ReinforceBtn.isEnabled = false; 
            }
            Game.Instance.DefenCount = count;
            ReinforceBtnLab.text = ExlDataMgr.GetText(2808);
            MemLab.text = ExlDataMgr.GetText(2815);
            GameSendMsg.EmbassyPlayerReinforces(MarchInfo.target.x, MarchInfo.target.y);
        }
    }

    /// <summary>
    /// Closes every panel and centres the map on the march origin, not the target.
    /// </summary>
    void ClickGoToBtn()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        WorldUnit unit = World.TransformLandToUnit(MInfo.origin.x, MInfo.origin.y);
        WorldUIMain.Instance.GotoPositionByUnit(unit.x, unit.y);
    }

    /// <summary>
    /// Type 0 requests the rally maximum; type 1 sends a request only for march type 15 and
    /// otherwise does nothing.
    /// </summary>
    void ClickReinforceBtn()
    {
        if (RallyType == 0)
        {
            GameSendMsg.HallOfWallPlayerMaxRally(RallyId);
        }
        else if(MInfo.marchType==15)//15是联盟奇观
        {
            GameSendMsg.AllianceWonderReinforceMax(MInfo.targetRoleId, MInfo.targetUserId);
        }
        
    }

    /// <summary>
    /// Suffix counter for row names, never reset, so rows created in later rebuilds keep getting
    /// new numbers.
    /// </summary>
    int index = 0;
    void ResetItemName(GameObject obj)
    {
        obj.name = obj.name + index;
        index++;
    }
}
