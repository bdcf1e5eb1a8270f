/*
 * Title bar for building windows. Init stores the building, picks a background texture by building
 * type, writes "name + text 2000051 + level" into the title, and can re-anchor a given panel.
 * While enabled, the bar listens for main-city data and rewrites the title from the city's record
 * that has the same id. CB points to the most recently awakened instance. OnUpgrade and OnRemove
 * open the requirement or deconstruct window only when the building's state equals
 * E_BUILDLAND_TYPE_STATIC.
 */
using UnityEngine;

using net_pb;

public class CommonUITitle : MonoBehaviour
{
    public UILabel TitleLab;
    public GameObject ClostBtn;
    const float TitleHeight = -250.0f;
    const float Offset = 15.0f;

    public UISprite BuildSpr;
    public UITexture BuildingTex;
    public GameObject BottomBg;
    // 二级界面，一级界面 背景图
    public GameObject bg;
    public GameObject topSpr;
    public GameObject bian1;
    public GameObject bian2;

    [HideInInspector]
    public int StrategyId;

    /// <summary>
    /// Overwritten in every Awake, so it refers to the last title bar that woke up.
    /// </summary>
    public static CommonUITitle CB;
    S2CBuildingInfo info;

	void Awake()
	{
		CB=this;
	}

    void OnEnable()
    {
        // Both handlers run once on enable, before subscribing. Until Init sets info they return
        // at once.
        QueueTimeRefresh(QueueTimeType.QUEUE_BUILDING);
        RefreshBuildLevel();
        Singleton<Game>.Instance.QueueTimeFinish += QueueTimeRefresh;
        Singleton<Game>.Instance.MainCityDataEvt += RefreshBuildLevel;

    }
    void OnDisable()
    {

        Singleton<Game>.Instance.QueueTimeFinish -= QueueTimeRefresh;
        Singleton<Game>.Instance.MainCityDataEvt -= RefreshBuildLevel;
    }
    /// <summary>
    /// 刷新等级显示
    /// </summary>
    void RefreshBuildLevel()
    {
        if (info == null)
            return;
        // Finds the city's record with the same id and replaces info with it, so OnUpgrade and
        // OnRemove later see the fresh state. The loop stops at the first match. A type with no
        // Building row is skipped, and the title is left as it was.
        foreach (S2CBuildingInfo _info in Game.CityMgr.MainCityInfo.building_info)
        {
            if (_info.id == info.id)
            {
                ExlRow RowTime = ExlDataMgr.Building.GetRowById(_info.type);
	            if (RowTime == null)
	                continue;
                string buildType = (string)RowTime.GetRowField(ExlField_Building.Upgrade);
	            ExlData Data = ExlDataMgr.GetDataByName(buildType);
    	        int allCount = Data.GetRowCount();
	            int curLevel = _info.level;
                info = _info;
                TitleLab.text = ExlDataMgr.GetTranslation(ExlDataMgr.Building.GetField(_info.type, ExlField_Building.BuildingName).ToString())
                    + " " + ExlDataMgr.GetText(2000051) + _info.level;
                break;
            }
        }
        RefreshBuildOrRemoveBtnState();
    }
    /// <summary>
    /// 队列时间刷新
    /// </summary>
    void QueueTimeRefresh(QueueTimeType type)
    {
        if (info == null)
            return;
    }
    void RefreshBuildOrRemoveBtnState()
    {

    }

    public void InitPowerUI()
    {
        // Power variant: raises the panel depth to 115, hides the building art and frame pieces,
        // and uses title text 6108.
        GetComponent<UIPanel>().depth = 115;
        BuildingTex.gameObject.SetActive(false);
        topSpr.SetActive(false);
        bg.SetActive(false);
        bian2.SetActive(false);
        bian1.SetActive(false);
        TitleLab.text = ExlDataMgr.GetText(6108);
    }


    public void Init(S2CBuildingInfo info, 
        GameObject Gird = null, 
        GameObject panelObj = null,
        int panelBottomType = -1,
	    bool needDes=true
        )
    {
        this.info=info;
        ShowBuildIcon(info.type);
        BuildSpr.gameObject.SetActive(false);

        // The title is written before the Building row lookup, so it is set even when the method
        // returns early below.
        TitleLab.text = ExlDataMgr.GetTranslation(ExlDataMgr.Building.GetField(info.type, ExlField_Building.BuildingName).ToString())
            + " " + ExlDataMgr.GetText(2000051) + info.level;

        ExlRow RowTime = ExlDataMgr.Building.GetRowById(info.type);
        if (RowTime == null)
        {
            return;
        }

        string buildType = (string)RowTime.GetRowField(ExlField_Building.Upgrade);
		ExlData Data = ExlDataMgr.GetDataByName(buildType);
        int allCount = Data.GetRowCount();

		int curLevel = info.level;

        int Description = (int)RowTime.GetRowField(ExlField_Building.Description);


        string BuildingIconRes = RowTime.GetRowField(ExlField_Building.BuildingIcon).ToString();
        Texture BuildingIconTexture = (Texture)GameAssetCache.LoadTexture(BuildingIconRes, true, true, true);
        int tWidth = 146;
        int tHeight = tWidth * BuildingIconTexture.height / BuildingIconTexture.width;

        if (info.state != (int)E_BuildLandType.E_BUILDLAND_TYPE_STATIC)
        {
            PBQueueTimeInfo queueInfo = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BUILDING,-1);
        }
        else
        {
           RefreshBuildOrRemoveBtnState();
        }

        if (panelObj != null)
        {
            // The top edge is pinned to the parent's top at -5. The bottom offset is 200 for type
            // 0 and 260 for type 1, and any other value keeps the prefab's setting. ResetAnchors
            // followed by UpdateAnchors applies the change at once.
            panelObj.GetComponent<UIPanel>().topAnchor.relative = 0f;
            panelObj.GetComponent<UIPanel>().topAnchor.absolute = -5;

            if (panelBottomType == 0)
            {

                panelObj.GetComponent<UIPanel>().bottomAnchor.absolute = 200;
            }
            else if (panelBottomType == 1)
            {
                panelObj.GetComponent<UIPanel>().bottomAnchor.absolute = 260;
            	
            }
            panelObj.GetComponent<UIPanel>().ResetAnchors();
            panelObj.GetComponent<UIPanel>().UpdateAnchors();
        }


    }

    private void ShowBuildIcon(int type)
    {
        int BuildingType = type;
        // Types 1 and 3 share one background, and so do 10, 11 and 12. A type with no case keeps
        // whatever texture BuildingTex had before.
        switch (BuildingType)
        {
            //  城市大厅
            case 1:
                BuildingTex.mainTexture = (Texture)GameAssetCache.LoadTexture("Textures/NewCommonIcons/HMJD-beijingtu", true, true, true);
                break;
            //  地牢
            case 2:
                BuildingTex.mainTexture = (Texture)GameAssetCache.LoadTexture("Textures/NewCommonIcons/MT-beijingtu", true, true, true);
                break;
            // 华美酒店- 地图编辑器
            case 3:
                BuildingTex.mainTexture = (Texture)GameAssetCache.LoadTexture("Textures/NewCommonIcons/HMJD-beijingtu", true, true, true);
                break;
            //  斗兽场
            case 4:
                BuildingTex.mainTexture = (Texture)GameAssetCache.LoadTexture("Textures/NewCommonIcons/LD-beijingtu", true, true, true);
                break;
            //  酒馆
            case 6:
                BuildingTex.mainTexture = (Texture)GameAssetCache.LoadTexture("Textures/NewCommonIcons/QH-beijingtu", true, true, true);
                break;
            //  存库
            case 7:
                BuildingTex.mainTexture = (Texture)GameAssetCache.LoadTexture("Textures/NewCommonIcons/CK-beijingtu", true, true, true);
                break;
            //  繁荣度
            case 9:
                BuildingTex.mainTexture = (Texture)GameAssetCache.LoadTexture("Textures/NewCommonIcons/FJ-beijingtu", true, true, true);
                break;
            //  资源建筑 -五种
            case 10:
                BuildingTex.mainTexture = (Texture)GameAssetCache.LoadTexture("Textures/NewCommonIcons/ZYJZ-beijingtu", true, true, true);
                break;
            case 11:
                BuildingTex.mainTexture = (Texture)GameAssetCache.LoadTexture("Textures/NewCommonIcons/ZYJZ-beijingtu", true, true, true);                                
                break;
            case 12:
                BuildingTex.mainTexture = (Texture)GameAssetCache.LoadTexture("Textures/NewCommonIcons/ZYJZ-beijingtu", true, true, true);
                break;
            // 造船厂
            case 31:                                                    
                BuildingTex.mainTexture = (Texture)GameAssetCache.LoadTexture("Textures/NewCommonIcons/CC-zhanliejian-beijingtu", true, true, true);
                break;
            //训练舰
            case 32:
                BuildingTex.mainTexture = (Texture)GameAssetCache.LoadTexture("Textures/NewCommonIcons/CC-xunyangjian-beijingtu", true, true, true);
                break;
            //驱逐舰-旗舰
            case 33:
                BuildingTex.mainTexture = (Texture)GameAssetCache.LoadTexture("Textures/NewCommonIcons/CC-quzhujian-beijingtu", true, true, true);
                break;
        }

    }
    public void ChangeCloseName()
    {
        ClostBtn.name = "GuideCloseBtn";
    }

    void OnUpgrade()
    {
        // Cleared before opening the requirement window, because CommonBuildingUpUIMgr.Init reads
        // this value and then resets it.
        CityBUildingRequireItemMgr.RewardCount = 0;
        if (info.state == (int)E_BuildLandType.E_BUILDLAND_TYPE_STATIC)
        {
            WorldUIMain.Instance.OpenBuildRequireUI(info, BuildingCreateOrUpgradeState.EUpgrade);
        }
    }

    void OnRemove()
    {
        if (info.state == (int)E_BuildLandType.E_BUILDLAND_TYPE_STATIC)
        {
            // A null window stops here. Otherwise the window is given the current building.
            ComponentBase cb = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/CityUI/BuildingDeconstructUI", 0);
            if (cb == null)
            {
                return;
            }
            (cb as BuildingDeconstructUI).Init(info);
        }
    }
    public void InitStrategyId(bool isShowBtn = false, int strategyid = 0)
    {
        StrategyId = strategyid;
        // Passing true lets the search find an inactive HelpStrategy, so a hidden help button can
        // be shown again. A HelpStrategy must exist in the children.
        GetComponentInChildren<HelpStrategy>(true).gameObject.SetActive(isShowBtn);
    }
}
