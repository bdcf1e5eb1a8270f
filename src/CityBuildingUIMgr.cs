/*
 * Drives the header and action buttons of the build/upgrade window. Init shows the building's
 * name, icon, level progress, base and boosted build times and gold for the next level, and
 * enables the left and right buttons from an action state. The buttons send a build or upgrade
 * request with opt_type 1 (left) or 0 (right), chosen by the mode Init stored. Init also reads the
 * static CityBUildingRequireItemMgr.RewardCount and then resets it to 0. UpgradeState is a
 * separate static check of whether a building can upgrade now.
 */
using UnityEngine;
using net_pb;

public class CityBuildingUIMgr : MonoBehaviour
{
    public UIImageButton leftBtnObj;
    public UIImageButton rightBtnObj;

    public UITexture Icon;
    public UISlider Slider;
    public UILabel LevelLab;
    public UILabel OriginalTime;
    public UILabel RealTime;
    public UILabel GoldLab;

    private int golds;

    private S2CBuildingInfo mInfo;
    private BuildingCreateOrUpgradeState mState;

    private CommonUITitleSmall CommonSmall;

    /// <summary>
    /// Adds the small title prefab as a child once. Init later changes that title's text.
    /// </summary>
    void Awake()
    {
        GameObject tmp = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true);
        CommonSmall = NGUITools.AddChild(gameObject, tmp).GetComponent<CommonUITitleSmall>();
        CommonSmall.Init("Building");
    }

    /// <summary>
    /// Only state 3 acts, enabling both buttons. Any other value leaves them unchanged.
    /// </summary>
    public void SetActiveState(int state)
    {
        if (state == 3)
        {
            leftBtnObj.isEnabled = true;
            rightBtnObj.isEnabled = true;
        }
    }

    public void Init(S2CBuildingInfo info, BuildingCreateOrUpgradeState uiState, int state, int gold)
    {
        mState = uiState;
        mInfo = info;
        ExlRow Buildline = ExlDataMgr.Building.GetRowById(info.type);
        string building_name = ExlDataMgr.GetTranslation((string)Buildline.GetRowField(ExlField_Building.BuildingName));
        CommonSmall.ChangeTitle(building_name);
        string upgradeDataName = (string)Buildline.GetRowField(ExlField_Building.Upgrade);

        ExlData data = ExlDataMgr.GetDataByName(upgradeDataName);
        ExlRow line = data.GetRowById(info.level + 1);
        // At the last level this returns early and leaves the time, icon, level and gold labels
        // untouched.
        if (line == null)
        {
            return;
        }
        int original_time = (int)line.GetRowField(ExlField_UpgradeCommon.OriginalTime);
        OriginalTime.text = DateTimeExtend.ToSmartTimeFormatString(original_time);
        int speedup = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(1);
        // The boost is counted in ten-thousandths: 2500 gives a divisor of 1.25, so 600 s becomes
        // 480 s, and the cast truncates any fraction.
        int real_time = (int)(original_time * 1f / (1f + speedup / 10000f));
        RealTime.text = DateTimeExtend.ToSmartTimeFormatString(real_time);

        string iconname = Buildline.GetRowField(ExlField_Building.BuildingIcon).ToString();
        Texture texture = GameAssetCache.LoadTexture(iconname, true, true);
        int width = 146;
        // Height follows the texture's aspect ratio with integer division: 256x128 gives
        // 146*128/256 = 73.
        int height = width * texture.height / texture.width;
        Icon.width = width;
        Icon.height = height;
        Icon.mainTexture = texture;

        int rowCount = data.GetRowCount();
        int level = info.level;
        // Shows the next level against the table's row count: level 4 with 20 rows gives 5/20 and
        // a slider value of 0.25.
        Slider.value = (level + 1f) / (rowCount);
        LevelLab.text = (level + 1).ToString() + "/" + rowCount.ToString();

        // Link disables both buttons, Build and Upgrade enable only the left one, and All enables
        // both. Other states keep the previous setting.
        if (state == (int)ActionState.Link)
        {
            leftBtnObj.isEnabled = false;
            rightBtnObj.isEnabled = false;
        }
        else if (state == (int)ActionState.Build)
        {
            leftBtnObj.isEnabled = true;
            rightBtnObj.isEnabled = false;
        }
        else if (state == (int)ActionState.Upgrade)
        {
            leftBtnObj.isEnabled = true;
            rightBtnObj.isEnabled = false;
        }
        else if (state == (int)ActionState.All)
        {
            leftBtnObj.isEnabled = true;
            rightBtnObj.isEnabled = true;
        }

        // RewardCount 1 enables the right button only under All. RewardCount 2 disables it
        // whatever the state.
        if (CityBUildingRequireItemMgr.RewardCount == 1)
        {
            if (state == (int)ActionState.All)
            {
                rightBtnObj.isEnabled = true;
            }
        }
        else if (CityBUildingRequireItemMgr.RewardCount == 2)
        {
            rightBtnObj.isEnabled = false;
        }
        // Reset so the next window starts its count from zero.
        CityBUildingRequireItemMgr.RewardCount = 0;

        // Only an active right button gets its label, with a different text entry for build and
        // for upgrade.
        if (mState == BuildingCreateOrUpgradeState.ENormal)
        {
            if (rightBtnObj.gameObject.activeSelf == true)
                rightBtnObj.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(2009);
        }
        else
        {
            if (rightBtnObj.gameObject.activeSelf == true)
                rightBtnObj.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(1113);
        }
        golds = gold;
        GoldLab.text = GameCoinUtil.ToQianFenHaoString(gold);
    }

    /// <summary>
    /// 探索加速点击，打开加速UI
    /// </summary>
    void OnSpeedUp()
    {
        WorldUIMain.Instance.OpenUIWindowBase("Prefabs/CityUI/BuildingSpeedUpUI", ActiveHideType.EAllHide);
    }

    public void OnLeftButtonClick()
    {
        // Left sends opt_type 1 and shows a 5-second loading overlay. Right sends opt_type 0 with
        // no overlay.
        if (mState == BuildingCreateOrUpgradeState.ENormal)
        {
            C2SBuild req = new C2SBuild();
            req.build_id = mInfo.type;
            req.land_id = mInfo.id;
            req.opt_type = 1;
            GameSendMsg.SendC2SBuild(req);
            LittleLoading.Open(5f);
        }
        else if (mState == BuildingCreateOrUpgradeState.EUpgrade)
        {
            C2SUpgrade req = new C2SUpgrade();
            req.land_id = mInfo.id;
            req.opt_type = 1;
            GameSendMsg.SendC2SUpgrade(req);
            LittleLoading.Open(5f);
        }
    }

    public void OnRightButtonClick()
    {
        if (mState == BuildingCreateOrUpgradeState.ENormal)
        {
            C2SBuild req = new C2SBuild();
            req.build_id = mInfo.type;
            req.land_id = mInfo.id;
            req.opt_type = 0;
            GameSendMsg.SendC2SBuild(req);
        }
        else if (mState == BuildingCreateOrUpgradeState.EUpgrade)
        {
            C2SUpgrade req = new C2SUpgrade();
            req.land_id = mInfo.id;
            req.opt_type = 0;
            GameSendMsg.SendC2SUpgrade(req);
        }
    }

    /// <summary>
    /// True only when CheckBuildUpState returns All for the next-level row. It returns false first
    /// when the building row is missing, when the upgrade table name is "0", or when the level has
    /// reached the configured maximum (e.g. maximum 25 and level 25).
    /// </summary>
    public static bool UpgradeState(S2CBuildingInfo info)
    {
        ExlRow row = ExlDataMgr.Building.GetRowById(info.type);
        if (row == null)
        {
            return false;
        }
        string uplevelname = (string)row.GetRowField(ExlField_Building.Upgrade);
        if (uplevelname == "0")
        {
            return false;
        }
        ExlData data = ExlDataMgr.GetDataByName(uplevelname);
        string level_limit = ExlField_GameConfig.GetArg1((int)GameConfigType.BuildLevelMax);
        if (info.level >= int.Parse(level_limit))
        {
            return false;
        }
        ExlRow line = data.GetRowById(info.level + 1);
        // Sets up the upgrade column indices for this table before CheckBuildUpState reads line.
        ExlField_BuildingUpgradeCommon.Init(uplevelname);
        int ret = CityBuildNeedChecker.CheckBuildUpState(line, uplevelname);
        if (ret == (int)ActionState.All)
        {
            return true;
        }
        return false;
    }
}
