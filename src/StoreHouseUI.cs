/*
 * Shows a storehouse window with two tabs, a resource view and an upgrade view. ClickStore and
 * ClickUpgrade switch the radio buttons, panels and rotating texture together. InitStoreHouse
 * stores the building info, adds a shared title once and opens the upgrade tab, whose list is
 * created on first use and re-initialised each time. While the window is enabled, the resource
 * labels are refreshed on boost and main-city data events.
 */
using UnityEngine;

public class StoreHouseUI : ComponentBase
{
    //按钮选中sprite
    public UIRadioButton[] Buttons; 

    //仓库界面及升级界面

    public GameObject StoreHousePanel;
    public GameObject UpgradePanel;
    public UILabel[] ResourceNum;

    public GameObject InfoBottom;
    public UITexture StoreTex;

    //UI预设
    GameObject buildPrefab;

    net_pb.S2CBuildingInfo info;

    GameObject cityprefab;

    GameObject titlePrefab;
    CommonUITitle uiTitle;



    //界面实例
    BuildingUpItemList buildingUpdateMgr;



    int statestore;
    int stateup;

    void Awake()
    {
        // Both prefabs are loaded once; UpgradeByStoreHouse instantiates cityprefab into
        // UpgradePanel.
        cityprefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList", false, true, true);

        buildPrefab = GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingRequirementItem", false, true, true) as GameObject;

    }

    void Start()
    {
     
    }

    void Update()
    {
        // Spins the texture 20 degrees per second, only while the store tab shows it.
        if (StoreTex.gameObject.activeSelf)
        {
            StoreTex.gameObject.transform.Rotate(Vector3.forward, 20 * Time.deltaTime);
        }
    }

    void OnEnable()
    {
        // Each subscription is mirrored in OnDisable, so a disabled window stops receiving these
        // events.
        Game.Instance.RoleBoostsUpdateTo += StoreHouseResource;
        Game.Instance.MainCityDataEvt += StoreHouseResource;

        Game.Instance.MainCityDataEvt += BuildUpdate;
    }

    void OnDisable()
    {
        Game.Instance.RoleBoostsUpdateTo -= StoreHouseResource;
        Game.Instance.MainCityDataEvt -= StoreHouseResource;

        Game.Instance.MainCityDataEvt -= BuildUpdate;
    }

    void BuildUpdate()
    {
    }

    public void InitStoreHouse(net_pb.S2CBuildingInfo info)
    {
        this.info = info;

        // The title prefab and its instance are created once and reused across repeated
        // InitStoreHouse calls; only Init is rerun with the new info.
        if (titlePrefab == null)
        {
            titlePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle", false, true, true);
        }

        if (uiTitle == null)
        {
            uiTitle = NGUITools.AddChild(this.gameObject, titlePrefab).GetComponent<CommonUITitle>();
        }

        uiTitle.Init(info);
        
        uiTitle.InitStrategyId(false, 0);    // 策略

        ClickUpgrade();


    }

    void UpgradeByStoreHouse()
    {
        if (buildingUpdateMgr == null)
        {
            buildingUpdateMgr = NGUITools.AddChild(UpgradePanel, cityprefab).GetComponent<BuildingUpItemList>();
        }

        buildingUpdateMgr.Init(info, BuildingCreateOrUpgradeState.EUpgrade);

    }

    void ClickStore()
    {
        Buttons[0].Set(true);
        Buttons[1].Set(false);

        StoreHousePanel.SetActive(true);
        UpgradePanel.SetActive(false);
        InfoBottom.SetActive(true);

        StoreTex.gameObject.SetActive(true);


        // statestore is 0 only before the store tab is first opened; after that, the subscribed
        // events keep the labels current.
        if (statestore == 0)
        {
            StoreHouseResource();
        }

        Game.Instance.ChangeRadioButton(0, Buttons[0].gameObject, 120);
        Game.Instance.ChangeRadioButton(1, Buttons[1].gameObject, 120);

        statestore = 1;
    }

    void StoreHouseResource()
    {
        ResourceNum[0].text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts(53));
        ResourceNum[1].text = GameCoinUtil.ToQianFenHaoString(Game.RoleBoostsBufferMgr.CommonBufferBoosts(53));

        int sLevel = Game.CityMgr.BuildLevel(BuildingType.Storehouse);
        string sNeed = ExlField_GameConfig.GetArg1(11);

        // Below the level from config arg 11, the third label shows 0. Otherwise it shows the
        // boost value divided by 1000 with integer division, so 25999 shows 25.
        if (sLevel < int.Parse(sNeed))
        {
            ResourceNum[2].text = "0";
        }
        else
        {
            int gainRasidual = Game.RoleBoostsBufferMgr.CommonBufferBoosts(53) / 1000;
            ResourceNum[2].text = GameCoinUtil.ToQianFenHaoString(gainRasidual);
        }
    }

    void ClickUpgrade()
    {
        Buttons[0].Set(false);
        Buttons[1].Set(true);
        UpgradeByStoreHouse();
        StoreTex.gameObject.SetActive(false);

        StoreHousePanel.SetActive(false);
        InfoBottom.SetActive(false);
        UpgradePanel.SetActive(true);

        // Indices 0 and 1 are passed in the reverse order from ClickStore.
        Game.Instance.ChangeRadioButton(1, Buttons[0].gameObject, 120);
        Game.Instance.ChangeRadioButton(0, Buttons[1].gameObject, 120);

        stateup = 1;
    }
    
}
