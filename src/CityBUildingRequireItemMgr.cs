/*
 * Fills one row of an upgrade requirement list: an icon, a label, a check or cross sprite and a
 * get-more button, for a building, skill or unlock, queue, item or resource need, or for a plain
 * reward line. Each Init method except InitReward first calls ResetMoreBtnArg and then records the
 * kind of need the row shows in NeedBuidingID, isSkill, needQueueTimeType or resType. GetMoreRes
 * reads those fields in that fixed order to choose between jumping to a building, opening the
 * academy panel, opening a queue speed-up window or opening the item panel. The met or unmet state
 * comes from CityBuildNeedChecker and the managers under Game, and names and icons come from
 * ExlDataMgr rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CityBUildingRequireItemMgr : MonoBehaviour {
    /// <summary>
    /// Fixed logo height in pixels used by SetLogoSize, whose width then follows the texture's
    /// aspect ratio.
    /// </summary>
    private const float logoHeight = 50f;
    /// <summary>
    /// Sprite name set on gouchaSprite when a requirement is met; chaStr below is the one set when
    /// it is not.
    /// </summary>
    private const string gouStr = "TY-shengjitiaojia_lv";
    private const string chaStr = "TY-shengjitiaojia_hong";
    public UILabel nameLabel;
    public UISprite gouchaSprite;
    public UISprite SpriteBg1;
    public UISprite SpriteBg2;
    /// <summary>
    /// Not enough resource taps.now Open Building Panel
    /// </summary>
    public GameObject getMoreBtn;
    public UITexture logo;
    public UISprite BuildingKuang;
    public UISprite BgTitleSpr;
    
    /// <summary>
    /// Item id and count from the last InitItemRequire, kept so ItemUpdate can repeat the same
    /// call.
    /// </summary>
    private int resId;
    private int resCount;
    /// <summary>
    /// Queue type that GetMoreRes acts on; -1 means the row is not a queue requirement. Set by
    /// InitQueueTimeRequire and cleared by ResetMoreBtnArg.
    /// </summary>
    public int needQueueTimeType = -1;
    /// <summary>
    /// When true, GetMoreRes opens the academy panel at NeedSkiillID. Only InitNeedSkill sets it.
    /// </summary>
    public bool isSkill = false;

    /// <summary>
    /// Required amount last passed to InitResoureceRequire; -1 until that method runs.
    /// </summary>
    private int numCount = -1;
    /// <summary>
    /// Drives both ItemUpdate and the item-panel branch of GetMoreRes; ENull means neither applies.
    /// </summary>
    private ResourceType resType = ResourceType.ENull;
    /// <summary>
    /// Non-zero only after InitBuildingRequire found the building missing; GetMoreRes then goes to
    /// OpenBuilding ahead of every other branch.
    /// </summary>
    public int NeedBuidingID = 0;
    private int NeedSkiillID = 0;
    /// <summary>
    /// Bag type and build-item flag from the last InitItemRequire, replayed by ItemUpdate.
    /// </summary>
    private int _bagType = 0;
    bool _isBuildItem = true;
    #region MonoBehaviour functions


    void OnEnable()
    {
        
    }

    void OnDisable()
    {
           
    }

    /**
     * Refresh the item requirement when the item count changes
     **/
    void ItemUpdate(int itemid)
    {
        // Only a rally book requirement is refreshed.
        if (this.resType == ResourceType.RallyBook)
        {
            // Re-runs the whole init with the stored values, so the owned count, colour, sprite
            // and button all follow the new bag contents, whatever itemid holds.
            InitItemRequire(this.resId, this.resCount, resType, this._bagType,true);      
        }
    }

    void SetLogoSize(UITexture logo)
    {
        // Scales width by the same factor as height; a 128x64 texture gives 50 * 128 / 64 = 100
        // wide and 50 high. logo.mainTexture must already be set.
        float width = logoHeight * logo.mainTexture.width / logo.mainTexture.height;
        logo.height = (int)logoHeight;
        logo.width = (int)width;
    }
    #endregion
    // 初始化奖励的信息
    public void InitReward(int type, string text)
    {
        nameLabel.text = text;
        // Types 0, 1 and 2 each pick a fixed common icon; any other type keeps whatever texture
        // the logo already had.
        if (type == 0)
        {
            logo.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/BoostsUp");
        }
        else if (type == 1)
        {
            logo.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/HeroXP");
        }
        else if (type == 2)
        {
            logo.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/WJ-Powericom");
        }
        // Reward rows have no met state, so the check sprite, the get-more button and the building
        // frame are all hidden.
        gouchaSprite.gameObject.SetActive(false);
        getMoreBtn.SetActive(false);
        if (BuildingKuang != null)
            BuildingKuang.gameObject.SetActive(false);
    }

    public void InitBuildingRequire(int buildingID, int level)
    {
        // Clears what an earlier Init on this row recorded, so GetMoreRes sees only this building
        // need.
        ResetMoreBtnArg();
        ExlRow linecity = ExlDataMgr.Building.GetRowById(buildingID);
        string buildInngname = ExlDataMgr.GetTranslation((string)linecity.GetRowField(ExlField_Building.BuildingName));
        getMoreBtn.SetActive(false);
        // Passes when any city building of this type is at least at this level. The label text is
        // the same in both branches; only colour, sprite and the button differ.
        if (CityBuildNeedChecker.CheckNeedBuilding(buildingID, level))
        {
            gouchaSprite.spriteName = gouStr;
            nameLabel.color = new Color(155 / 255.0f, 1f, 124 / 255.0f); 
            nameLabel.text = buildInngname + " " + ExlDataMgr.GetText(2147) + level;
        }
        else
        {
            gouchaSprite.spriteName = chaStr;
            nameLabel.color = new Color(1f, 83 / 255.0f, 83 / 255.0f);
            nameLabel.text = buildInngname + " " + ExlDataMgr.GetText(2147) + level;
            getMoreBtn.SetActive(true);
            // Stored only on failure, so GetMoreRes goes to OpenBuilding only for an unmet
            // building.
            NeedBuidingID = buildingID;
        }
        string imgpath = linecity.GetRowField(ExlField_Building.BuildingIcon).ToString();
        logo.mainTexture = GameAssetCache.LoadTexture(imgpath);
        if (BuildingKuang != null)
            BuildingKuang.gameObject.SetActive(true);
    }

    public void InitNeedSkill(int needSkillId, int needSkillLv, int skillType)
    {
        ResetMoreBtnArg();
        // isSkill is set for both skill types, so a get-more request on this row opens the academy
        // panel even for type 1, whose button is hidden.
        isSkill = true;
        NeedSkiillID = needSkillId;
        // The row starts as a red cross; each branch below switches it to a green check only when
        // its condition is found. A skillType other than 1 or 2 leaves the label and logo as they
        // were.
        gouchaSprite.spriteName = chaStr;
        nameLabel.color = new Color(1f, 83 / 255.0f, 83 / 255.0f);
        if (BuildingKuang != null)
            BuildingKuang.gameObject.SetActive(false);
        // Type 1 is an unlock row: UnlockType "1" looks for SorWID among barrack troop ids, any
        // other unlock type among the unlocked ship weapons.
        if (skillType == 1)
        {
            getMoreBtn.gameObject.SetActive(false);
            ExlRow UnlockExlRow = ExlDataMgr.Unlock.GetRowById(needSkillId);
            string number = String.Empty; 
            // A level of 0 or less adds no number; level 3 appends "3" directly after the name.
            if (needSkillLv > 0)
                number = needSkillLv.ToString();
            if (UnlockExlRow != null)
            {
                nameLabel.text = ExlDataMgr.GetTranslation(UnlockExlRow.GetRowField(ExlField_Unlock.UnlockName).ToString()) + number;
                if (UnlockExlRow.GetRowField(ExlField_Unlock.UnlockType).ToString() == "1")
                {
                    int troopId = int.Parse(UnlockExlRow.GetRowField(ExlField_Unlock.SorWID).ToString());
                    foreach (net_pb.S2CTroopInfo troopinfo in Game.BarrackMgr.BarrackInfo)
                    {
                        if (troopinfo.id == troopId)
                        {
                            gouchaSprite.spriteName = gouStr;
                            nameLabel.color = new Color(155 / 255.0f, 1f, 124 / 255.0f);
                        }
                    }
                }
                else
                {
                    int shipWeaponId = int.Parse(UnlockExlRow.GetRowField(ExlField_Unlock.SorWID).ToString());
                    foreach (int unlockId in Game.WarshipAcademyMgr.UnlockShipWeaponList)
                    {
                        if (unlockId == shipWeaponId)
                        {
                            gouchaSprite.spriteName = gouStr;
                            nameLabel.color = new Color(155 / 255.0f, 1f, 124 / 255.0f);
                        }
                    }
                }
                logo.mainTexture = GameAssetCache.LoadTexture(UnlockExlRow.GetRowField(ExlField_Unlock.Res).ToString());
            }
        }

        // Type 2 is an academy skill; it passes when an entry has key needSkillId and value at
        // least needSkillLv, which also hides the get-more button. A level of -1 shows no number
        // but is still compared, so any entry for that skill with a value of -1 or more passes.
        if (skillType == 2)
        {
            ExlRow skillTypeExlRow = ExlDataMgr.SkillType.GetRowById(needSkillId);
            if (skillTypeExlRow != null)
            {
                string string1 = string.Empty;
                if (needSkillLv == -1)
                {
                    string1 = string.Empty;
                }
                else
                {
                    string1 = needSkillLv.ToString();
                }
                nameLabel.text = ExlDataMgr.GetTranslation(skillTypeExlRow.GetRowField(ExlField_SkillType.SkillName).ToString()) +
                     " " + ExlDataMgr.GetText(2147) + string1;
                getMoreBtn.gameObject.SetActive(true);
                foreach (var pbskillInfo  in Game.AcademyMgr.AcademySkillList)
                {
                    if (pbskillInfo.key == needSkillId && pbskillInfo.value >= needSkillLv)
                    {
                        gouchaSprite.spriteName = gouStr;
                        nameLabel.color = new Color(155 / 255.0f, 1f, 124 / 255.0f);
                        getMoreBtn.gameObject.SetActive(false);
                    }
                } 
                logo.mainTexture = GameAssetCache.LoadTexture(skillTypeExlRow.GetRowField(ExlField_SkillType.Res).ToString());
            }
        }
    }

    public void InitQueueTimeRequire(net_pb.PBQueueTimeInfo queueTimeInfo = null, int queuetimtType = (int)QueueTimeType.QUEUE_BUILDING)
    {
        ResetMoreBtnArg();
        // needQueueTimeType selects the GetMoreRes branch. The row is always drawn as unmet with a
        // red cross and text 1114; no queue state is checked here.
        needQueueTimeType = queuetimtType;
        getMoreBtn.gameObject.SetActive(true);
        gouchaSprite.spriteName = chaStr;
        logo.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/TY-jinzhi");
        nameLabel.text = ExlDataMgr.GetText(1114);
        nameLabel.color = new Color(1f, 83 / 255.0f, 83 / 255.0f);
        if (BuildingKuang != null)
            BuildingKuang.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows owned against needed for one item, colours the row and sets RewardCount. The arguments
    /// are stored before the row lookup, so ItemUpdate can repeat the call; a missing item row
    /// returns before the icon or label changes.
    /// </summary>
    public void InitItemRequire(int itemId, int count, ResourceType rType, int bagType = 0, bool isBuildItem = true)
    {
        ResetMoreBtnArg();
        resId = itemId;
        resCount = count;
        resType = rType;
        _bagType = bagType;
        _isBuildItem = isBuildItem;
        ExlRow line = ExlDataMgr.Item.GetRowById(itemId);
        if (line == null)
            return;
        string path = line.GetRowField(ExlField_Item.Res).ToString();
        Texture tex = GameAssetCache.LoadTexture(path);
        logo.mainTexture = tex;
        if (BuildingKuang != null)
            BuildingKuang.gameObject.SetActive(false);
        string itemname = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Item.ItemName).ToString());
        int count_own = 0;
        // Bag 0 counts general items through ItemsMgr, and both numbers go through
        // GameCoinUtil.ToQianFenHaoString. Any other bag type except BarrackBag leaves count_own
        // at 0 and the label text unchanged.
        if (bagType == 0)
        {
            count_own = Game.ItemsMgr.ItemOwnCount(itemId);
            nameLabel.text = itemname + " " + GameCoinUtil.ToQianFenHaoString(count_own) + "/" + GameCoinUtil.ToQianFenHaoString(count);
        }
        else if (bagType == (int)BagType.BarrackBag)
        {
            count_own = Game.BarrackMgr.ItemOwnCount(itemId);
            //If the number of least stored in Garrison. The number displayed displays the number that is consumed by the building.
            if (count_own >= count)
            {
                // E.g. 500 owned and 300 needed shows 300/300, not 500/300; with 200 owned it
                // shows 200/300.
                nameLabel.text = itemname + " " + GameCoinUtil.ToQianFenHaoString(count)+ "/" + GameCoinUtil.ToQianFenHaoString(count);
            }
            else
            {
                nameLabel.text = itemname + " " + GameCoinUtil.ToQianFenHaoString(count_own) + "/" + GameCoinUtil.ToQianFenHaoString(count);
            }
           
        }

        // Met when owned is at least needed; with count_own still 0 from another bag type, only a
        // count of 0 or less passes.
        if (count_own >= count)
        {
            
            nameLabel.color = new Color(155 / 255.0f, 1f, 124 / 255.0f); 
            gouchaSprite.spriteName = gouStr;
            gouchaSprite.gameObject.SetActive(true);
            getMoreBtn.gameObject.SetActive(false);
            // RewardCount is static, so every row writes the same value and the last
            // InitItemRequire call decides it: 1 when met, 2 when short.
            RewardCount = 1;
        }
        else
        {
            nameLabel.color = new Color(1f, 83 / 255.0f, 83 / 255.0f);
            gouchaSprite.spriteName = chaStr;
            gouchaSprite.gameObject.SetActive(true);
            // A shortage offers the get-more button only for a build item; otherwise the red cross
            // is shown with no way to get more.
            if (_isBuildItem)
            {
                getMoreBtn.gameObject.SetActive(true);
            }
            else
            {
                getMoreBtn.gameObject.SetActive(false);
            }
            RewardCount = 2;
        }
    }
    
    static public int RewardCount = 0;
    public void SetBgTitle(int index)
    {
        // Even indexes show SpriteBg2 and odd ones SpriteBg1, so rows built with consecutive
        // indexes alternate backgrounds.
        if (0 == index % 2)
        {
            SpriteBg1.gameObject.SetActive(false);
            SpriteBg2.gameObject.SetActive(true);
        }
        else
        {
            SpriteBg1.gameObject.SetActive(true);
            SpriteBg2.gameObject.SetActive(false);
        }
        ++index;
    }
    private void ResetMoreBtnArg()
    {
        // Resets every field GetMoreRes tests, so a reused row cannot fall into a branch left from
        // an earlier requirement.
        NeedBuidingID = 0;
        isSkill = false;
        needQueueTimeType = -1;
        resType = ResourceType.ENull;
    }
    /// <summary>
    /// Acts on the get-more request for this row. Exactly one branch runs, tried in order: missing
    /// building, skill, building queue, each ship queue, then the item panel keyed by resType.
    /// </summary>
    private void GetMoreRes()
    {
        // be necessary Building Building requirements
        if (NeedBuidingID != 0)
        {
            OpenBuilding();
        }
        else if (isSkill)
        {
            // Runs for each Scientific building in the city: a locked one pushes message -120014,
            // an unlocked one opens the lab panel, initialises it with that building and positions
            // it at NeedSkiillID.
            foreach (net_pb.S2CBuildingInfo buildingInfo in Game.CityMgr.MainCityInfo.building_info)
            {
                if (buildingInfo.type == (int)BuildingType.Scientific)
                {
                    if (buildingInfo.unlock == 0)
                    {
                        //* Scientific Research Center not unlocked!
                        Singleton<MessageTotalMgr>.Instance.PushMessage(-120014, false);
                    }
                    else
                    {
                        ComponentBase comBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/LabImproved/LabImprovedUI");
                        if (comBase == null)
                        {
                            return;
                        }
                        StrengthenAcademyUI uiComponent = (StrengthenAcademyUI)comBase;
                        uiComponent.Init(buildingInfo);
                        uiComponent.InitPosition(NeedSkiillID);
                    }
                }
            }
        }
        else if (this.needQueueTimeType == (int)QueueTimeType.QUEUE_BUILDING)
        {
            // A null list or any count other than 1 or 2 opens no window.
            List<net_pb.PBQueueTimeInfo> QueueTimeInfos = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING);
            if (QueueTimeInfos != null)
            {
                // One queue: open its speed-up directly
                if (QueueTimeInfos.Count == 1)
                {
                    ComponentBase comBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
                    if (comBase == null)
                    {
                        return;
                    }
                    QueueTimeSpeedUp uiComponent = (QueueTimeSpeedUp)comBase;
                    uiComponent.InitQueueSpeedUp(QueueTimeInfos[0].type, QueueTimeInfos[0].index);
                }
                else if (QueueTimeInfos.Count == 2)
                {
                    ComponentBase comBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
                    if (comBase == null)
                    {
                        return;
                    }
                    // Picks the queue with the shorter endTime - beginTime span, its full length
                    // rather than its remaining time; spans 600 and 300 pick the second, and a tie
                    // picks the first. args.values[3] is the same value CheckNeedQueueTime
                    // compares with QueueTimeSpeedUpType.
                    int lessTime1 = QueueTimeInfos[0].endTime - QueueTimeInfos[0].beginTime;
                    int lessTime2 = QueueTimeInfos[1].endTime - QueueTimeInfos[1].beginTime;
                    if (lessTime1 <= lessTime2)
                    {
                        QueueTimeSpeedUp spUpScript = comBase.GetComponent<QueueTimeSpeedUp>();
                        spUpScript.InitQueueSpeedUp(QueueTimeInfos[0].type, QueueTimeInfos[0].index, int.Parse(QueueTimeInfos[0].args.values[3]));
                    }
                    else
                    {
                        QueueTimeSpeedUp spUpScript = comBase.GetComponent<QueueTimeSpeedUp>();
                        spUpScript.InitQueueSpeedUp(QueueTimeInfos[1].type, QueueTimeInfos[1].index, int.Parse(QueueTimeInfos[1].args.values[3]));
                    }
                }
            }
        }
        else if (this.needQueueTimeType == (int)QueueTimeType.QUEUE_BBSHIP)
        {
            // Each ship queue is fetched as one entry by type and opened directly, with no choice
            // between queues.
            net_pb.PBQueueTimeInfo QueueTimeInfos = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BBSHIP);
            ComponentBase comBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
            if (comBase == null)
            {
                return;
            }
            QueueTimeSpeedUp uiComponent = (QueueTimeSpeedUp)comBase;
            uiComponent.InitQueueSpeedUp(QueueTimeInfos.type, QueueTimeInfos.index);
        }

        else if (this.needQueueTimeType == (int)QueueTimeType.QUEUE_CCSHIP)
        {
            net_pb.PBQueueTimeInfo QueueTimeInfos = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_CCSHIP);
            ComponentBase comBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
            if (comBase == null)
            {
                return;
            }
            QueueTimeSpeedUp uiComponent = (QueueTimeSpeedUp)comBase;
            uiComponent.InitQueueSpeedUp(QueueTimeInfos.type, QueueTimeInfos.index);
        }
        else if (this.needQueueTimeType == (int)QueueTimeType.QUEUE_DDSHIP)
        {
            net_pb.PBQueueTimeInfo QueueTimeInfos = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_DDSHIP);
            ComponentBase comBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
            if (comBase == null)
            {
                return;
            }
            QueueTimeSpeedUp uiComponent = (QueueTimeSpeedUp)comBase;
            uiComponent.InitQueueSpeedUp(QueueTimeInfos.type, QueueTimeInfos.index);
        }

        else
        {
            // Opens the item panel for the stored resType: each of the three resources shows its
            // resource box, RallyBook its item box, and any other type, ENull included, leaves the
            // opened panel uninitialised.
            ComponentBase comBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon");
            if (comBase == null)
            {
                return;
            }
          
            ItemCommon uiComponent = (ItemCommon)comBase;
            switch (resType)
            {
                case(ResourceType.ESilver)://uranium
                    uiComponent.InitItemResources(ItemBox.ResourcesSilver);
                    break;
                case(ResourceType.EStone)://oil
                    uiComponent.InitItemResources(ItemBox.ResourcesStone);
                    break;
                case(ResourceType.EWood)://electric
                    uiComponent.InitItemResources(ItemBox.ResourcesWood);
                    break;
                case(ResourceType.RallyBook):
                    uiComponent.InitItemCommon((int)ItemBox.RallyBook);
                    break;
            }
            
        }

    }

    private void OpenBuilding()
    {
        // Closes every panel and sets ClickGotoLand before navigating to the land view.
        WorldUIMain.Instance.CloseAllUIPanel();
        WorldUIMain.ClickGotoLand = true;
        if(AjustQuest.Instance != null)
        AjustQuest.Instance.HideThisFinger(0f);
        foreach (net_pb.S2CBuildingInfo buildingInfo in Game.CityMgr.MainCityInfo.building_info)
        {
            // Matches on building type, the same key CheckNeedBuilding uses; if no city building
            // has this type, GotoBuilding(0) runs instead.
            if (buildingInfo.type == NeedBuidingID)
            {
                AjustQuest.Instance.GotoBuilding(NeedBuidingID);
                return;
            }
        }
        AjustQuest.Instance.GotoBuilding(0);
    }

    /// <summary>
    /// Shows owned against needed for one of the three resources, read from LocalResMgr, the same
    /// source CityBuildNeedChecker.CheckNeedResource uses. Any other type keeps ownRes at 0 and an
    /// empty icon path.
    /// </summary>
    public void InitResoureceRequire(ResourceType type, int count)
    {
        ResetMoreBtnArg();
        numCount = count;
        long ownRes = 0;
        string path = string.Empty;
        resType = type;
        switch (type)
        {
            case ResourceType.ESilver:
                ownRes = Game.LocalResMgr.GetLocalSilver();
                path = "Textures/Item/ICON-DJ-you";
                break;
            case ResourceType.EStone:
                ownRes = Game.LocalResMgr.GetLocalStone();
                path = "Textures/Item/ICON-DJ-shiyou";
                break;
            case ResourceType.EWood:
                ownRes = Game.LocalResMgr.GetLocalWood();
                path = "Textures/Item/ICON-DJ-dianli";
                break;
                
        }

        // The label shows only the two numbers and no resource name; 1200 owned of 3000 needed is
        // drawn red with the button shown.
        nameLabel.text = GameCoinUtil.ToQianFenHaoString(ownRes) + "/" + GameCoinUtil.ToQianFenHaoString(count);

        if (ownRes >= count)
        {
            nameLabel.color = new Color(155 / 255.0f, 1f, 124 / 255.0f);
            gouchaSprite.transform.gameObject.SetActive(true);
            gouchaSprite.spriteName = gouStr;
            getMoreBtn.gameObject.SetActive(false);
        }
        else
        {
            nameLabel.color = new Color(1f, 83 / 255.0f, 83 / 255.0f);
            gouchaSprite.gameObject.SetActive(true);
            gouchaSprite.spriteName = chaStr;
            getMoreBtn.gameObject.SetActive(true);
        }
        logo.mainTexture = GameAssetCache.LoadTexture(path);
        if (BuildingKuang != null)
            BuildingKuang.gameObject.SetActive(false);
    }

}
