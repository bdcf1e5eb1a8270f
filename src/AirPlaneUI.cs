/*
 * Drives a tabbed aircraft factory window with a hangar list of planes (tab 0), owned chips (tab
 * 1), materials with a combine action (tab 2), a building upgrade panel (tab 3) and a chip shop
 * (tab 5), each with up to four filter buttons. HideAll switches tabs by setting TagIn and
 * toggling the GameObjs, BottomObjs and title objects. The per-tab Show methods rebuild their
 * lists from pooled row objects, which are hidden and reused instead of destroyed. OnEnable loads
 * the row prefabs, resets the remembered filters and subscribes to Game events that refresh the
 * current list, and OnDisable removes exactly those handlers. TagIn, isQueueTime and the player's
 * planeInfo.opt together decide which bottom bar, timer bar or get-plane object is visible.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class AirPlaneUI : ComponentBase
{
    /// <summary>
    /// Holds the list most recently passed to ShowMaterial, null included; the reference is
    /// replaced on every material refresh.
    /// </summary>
    public List<PBItem> CheckItemIs = new List<PBItem>();

    public UILabel AirMaterialName;
    public UILabel pathways;
    public UIButton ComBineBnt;
    public UILabel ComBineLab;

    public GameObject GetPlaneObj = null;
    public UILabel GetPlaneLab;

    /// <summary>
    /// Set to the enabled instance in OnEnable so other code can reach the open window; it is not
    /// cleared on disable, so it can still refer to a closed window.
    /// </summary>
    public static AirPlaneUI CB = null;

    [HideInInspector]
    public S2CBuildingInfo info;

    /// <summary>
    /// True while a queue entry of type 9 exists. CheakQueueTime sets it, and only QueueFinish for
    /// the forging queue clears it; while it is true the tab's bottom action bar stays hidden in
    /// favour of TimeBottomObj.
    /// </summary>
    [HideInInspector]
    public bool isQueueTime = false;

    private GameObject itemObj;
    private GameObject buildinfoPrefab;
    private GameObject cityprefab;

    private GameObject AirMaterialObi;
    private GameObject AirChipObj;

    public GameObject[] Buttons;
    public GameObject[] GameObjs;
    public UIScrollView[] SVPanel;
    public GameObject[] Arrrows;
    public GameObject[] GameGrids;
    public GameObject[] BottomObjs;
    public GameObject TimeBottomObj;
    public GameObject[] UILabObjs;
    public int TagIn = 0;
    public GameObject CommTitle;
    public GameObject[] GuangLiangObjs;
    public UISprite[] IconSpr;
    public UISprite[] biaoqianxzSpr;
    public UISprite BtnSpr1;
    public UISprite BtnSpr2;
    public UISprite BtnSpr3;
    public UILabel BtnLab0;
    public UILabel BtnLab1;
    public UILabel BtnLab2;
    public UILabel BtnLab3;
    public UILabel BottomInfoLa;
    public UILabel BottomCompound;
    public GameObject AirPortPic;
    public GameObject AirChipPic;
    public GameObject AirMaterialPic;
    public GameObject AirShopPic;

    public UIButton BuyChipBt;
    /// <summary>
    /// Remembered filter index per tab, where 0 means no filter. They are static, so every instance
    /// shares them. OnEnable resets all four to 0, SelectAirTypeItem writes them, and the Click and
    /// Init methods read them back.
    /// </summary>
    private static int AirBtnState = 0;
    private static int ChipBtnState = 0;
    private static int MaterialBtnState = 0;
    private static int AirShopBtnState = 0;

    /// <summary>
    /// Chip id whose making effect SetChipEffect suppresses; OnEnable resets it to 0.
    /// </summary>
    public int cancelChipItem = 0;
    public int AirCombleId = 0;

    private CommonUITitle uiTitle;
    private int stateAirChip;
    private int stateAirMaterial;
    private int MaterialID;
    private ExlRow MaterialRow;
    private int airmatid;
    private int airmatnum;
    private int materiLevel;
    private int stateAirShop;
    private int stateup;
    private BuildingUpItemList upList;
    private int clickTag;

    private float heights = 240f, widths = 150f;
    private float chipheights = 115f, chipwidths = 120f;
    private int maxLevel = 5;

    /// <summary>
    /// Every bottom bar starts hidden; OnEnable, HideAll and the queue handlers decide later which
    /// one to show.
    /// </summary>
    void Awake()
    {
        for (int j = 0; j < BottomObjs.Length; j++) 
        {
            BottomObjs[j].SetActive(false);
        }
    }

    void Start()
    {

    }

    void SetEmpty()
    {
        if (AirMaterialName != null) AirMaterialName.text = string.Empty;
        if (pathways != null) pathways.text = string.Empty;
    }
    /// <summary>
    /// Shows the get-plane object whenever opt is neither 0 nor 1, whatever the current tab, while
    /// InitGetPlane also requires tab 0, 1 or 5. OnEnable calls this after InitGetPlane, so its
    /// rule decides the visibility left after enabling.
    /// </summary>
    void SetGetPlane()
    {
        if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt != 0 && Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt != 1)
        {
            GetPlaneObj.SetActive(true);
        }
        else 
        {
            GetPlaneObj.SetActive(false);
        }
        
        SetGetPlaneLabel();
    }
    /// <summary>
    /// Sets the label from text ids for opt 1 and 3; for opt 2 or any other value the label keeps
    /// its previous text.
    /// </summary>
    void SetGetPlaneLabel()
    {
        if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 1)
        {
            GetPlaneLab.text = ExlDataMgr.GetText(3267);
        }
        else if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 2)
        {
            
        }
        else if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 3)
        {
            GetPlaneLab.text = ExlDataMgr.GetText(3281);
        }
    }

    void OnEnable()
    {
        CB = this;
        cancelChipItem = 0;
        // The row prefabs are loaded on every enable; the pool getters reload them if they are
        // still null when a row is needed.
        buildinfoPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/InformationUI/BuildingInfoUI");
        cityprefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList");
        itemObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirItemList");
        AirMaterialObi = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirMaterialList");
        AirChipObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirChipItemList");
        
        // The first argument is 0 for the selected tab button and 1 for the others, the same
        // pattern every Click method uses; here the hangar button is marked selected.
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[4], 120);
        // Clearing the remembered material selection and the four filter states makes each opening
        // start on unfiltered lists with the first material selected.
        AirMaterialList.MateraiID = 0;
        AirBtnState = 0;
        ChipBtnState = 0;
        MaterialBtnState = 0;
        AirShopBtnState = 0;
        // Each handler added here is removed in OnDisable; a handler left attached would keep the
        // disabled window reacting to events.
        Singleton<Game>.Instance.AirItemAdd += AirItemAdd;
        Singleton<Game>.Instance.AirOnACChanged += AirOnACChanged;
        Singleton<Game>.Instance.AirItemDelete += AirItemDelete;
        Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
        Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += QueueFinish;
        Singleton<Game>.Instance.GetPlane += InitGetPlane;
        // Without an argument CheakQueueTime shows the timer bar on tabs 0, 1 and 5 and rebuilds
        // it from the queue list, which can set isQueueTime before InitGetPlane reads it.
        CheakQueueTime();
        InitGetPlane();
       
        SetGetPlane();
        SetChipEffect();
    }

    void OnDisable()
    {
        // Only the first tab button is left selected, matching the hangar tab that Init opens.
        ResetRadioButtonSp();
        Singleton<Game>.Instance.AirItemAdd -= AirItemAdd;
        Singleton<Game>.Instance.AirOnACChanged -= AirOnACChanged;
        Singleton<Game>.Instance.AirItemDelete -= AirItemDelete;
        Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish -= QueueFinish;
        Singleton<Game>.Instance.GetPlane -= InitGetPlane;
    }

    private void ResetRadioButtonSp()
    {
        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].GetComponent<UIRadioButton>().Set(i == 0 ? true : false);
        }
    }

    /// <summary>
    /// Looks only at the first scroll panel whose own GameObject is inactive, showing both arrows
    /// if it can scroll vertically and hiding both otherwise; if every panel is active the arrows
    /// stay as they are.
    /// </summary>
    public void Setarrows()
    {
        for (int i = 0; i < SVPanel.Length;i++ )
        {
            if (!SVPanel[i].gameObject.activeSelf)
            {
                if (SVPanel[i].canMoveVertically == false)
                {
                    Arrrows[0].SetActive(false);
                    Arrrows[1].SetActive(false);
                }
                else
                {
                    Arrrows[0].SetActive(true);
                    Arrrows[1].SetActive(true);
                }
                break;
            }
        }
    }

    void InitGetPlane()
    { 
        // The get-plane object takes the bottom slot only on tabs 0, 1 and 5 and only when opt is
        // neither 0 nor 1, for example opt 3 on tab 1; in that case the timer bar is hidden.
        if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt != 0 && (TagIn <= 1 || TagIn == 5) && Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt != 1)
        {
            GetPlaneObj.SetActive(true);
            TimeBottomObj.SetActive(false);
        }
        else 
        {
            GetPlaneObj.SetActive(false);

            // Tabs 0 and 1 use BottomObjs with the same index, while shop tab 5 uses
            // BottomObjs[3]; tabs 2 to 4 are left unchanged, and a running queue keeps every bar
            // hidden.
            if (TagIn < 2 && !isQueueTime)
            {
                BottomObjs[TagIn].SetActive(true);
            }
            else if (TagIn == 5 && !isQueueTime)
            {
                BottomObjs[3].SetActive(true);
            }
        }

        SetGetPlaneLabel();
    }
    
    /// <summary>
    /// The three plane handlers reset the filter highlight to the first button and redraw. With
    /// clickTag 0 the hangar is rebuilt directly; otherwise Freshcount repeats the last filter
    /// click so the list stays filtered.
    /// </summary>
    void AirItemDelete(int EquipId)
    {
        LucencyActive();
        if (clickTag == 0)
        {
            AirPortInit();
        }
        else
        {
            Freshcount();
        }
    }

    void AirItemAdd(PBItem Equip)
    {
        LucencyActive();
        AirPortInit();
        if (clickTag == 0)
        {
            AirPortInit();
        }
        else
        {
            Freshcount();
        }
    }

    void AirOnACChanged(PBPlaneInfo info)
    {
        LucencyActive();
        AirPortInit();
        if (clickTag == 0)
        {
            AirPortInit();
        }
        else
        {
            Freshcount();
        }
    }

    /// <summary>
    /// On any queue change the timer bar is rebuilt, the chip and hangar highlight effects are
    /// recomputed from the current queue, and the guide system is notified.
    /// </summary>
    void QueueTimeUpdate(PBQueueTimeInfo qInfo)
    {
        CheakQueueTime(qInfo);
        SetChipEffect();
        SetEffect();

        Game.C2CGuide();
    }

    /// <summary>
    /// On tabs 0, 1 and 5 the timer bar is shown unless the update's first argument equals "1".
    /// Each queue entry of type 9 then sets isQueueTime, hides the current tab's bottom bar
    /// (BottomObjs[TagIn] for tabs 0 to 2, BottomObjs[3] for tab 5) and adds one timer row.
    /// </summary>
    void CheakQueueTime(PBQueueTimeInfo qInfo = null)
    {
        if (TagIn < 2 || TagIn == 5)
        {
            if (qInfo == null) TimeBottomObj.SetActive(true);
            else TimeBottomObj.SetActive(!qInfo.args.values[0].Equals("1"));
        }
        
        // Clearing first stops timer rows from piling up over repeated updates.
        NGUITools.ClearChildren(TimeBottomObj.transform, false);
        foreach (PBQueueTimeInfo pInfo in Game.QueTimeMgr.QueueTimeList)
        {
            if (pInfo.type == 9)
            {
                isQueueTime = true;
                if (TagIn < 3)
                {
                    BottomObjs[TagIn].SetActive(false);
                }
                else if (TagIn == 5)
                {
                    BottomObjs[3].SetActive(false);
                }
                GameObject prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeBottomUI");
                GameObject grid = NGUITools.AddChild(TimeBottomObj, prefab);
                QueueTimeBuildList ctb = grid.GetComponent<QueueTimeBuildList>();
                ctb.QueueTimeInfo(pInfo);
            }
            
        }
    }

    /// <summary>
    /// Only the forging queue restores a bottom bar and clears isQueueTime. The first branch
    /// matches only tab 2, where the bar returns even when opt is not 0. Tabs 0 to 2 and 5 get
    /// theirs back only with opt 0, so tab 1 with opt 3 stays bare because the get-plane object
    /// owns that slot. Effects are refreshed for every queue type.
    /// </summary>
    void QueueFinish(QueueTimeType type)
    {
        if (type == QueueTimeType.QUEUE_FORGING)
        {
            if (TagIn > 1 && TagIn < 3 && Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt != 0)
            {
                BottomObjs[TagIn].SetActive(true);
            }
            else if (TagIn < 3 && Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 0)
            {
                BottomObjs[TagIn].SetActive(true);
            }
            else if (TagIn == 5 && Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 0)
            {
                BottomObjs[3].SetActive(true);
            }
            isQueueTime = false;
        }
        SetChipEffect();
        SetEffect();
    }

    /// <summary>
    /// Chip row pools: totalReward sits under GameGrids[1] for the chip tab and shop under
    /// GameGrids[3] for the shop tab. Rows are hidden, never destroyed, and reused in list order.
    /// </summary>
    List<AirChipItemList> totalReward = new List<AirChipItemList>();
    List<AirChipItemList> shop = new List<AirChipItemList>();
    /// <summary>
    /// Reactivates and returns the first hidden pooled row, or instantiates a new one under the
    /// chip grid and adds it to the pool. Callers hide the pool first with SetAllFalse; otherwise
    /// every row is still active and each refresh adds new rows.
    /// </summary>
    private AirChipItemList GetFreeRewardObj()
    {
        foreach (AirChipItemList rInfo in totalReward)
        {
            if (rInfo != null && rInfo.gameObject.activeSelf == false)
            {
                rInfo.gameObject.SetActive(true);
                return rInfo;
            }
        }
        if (AirChipObj == null)
        {
            AirChipObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirChipItemList");
        }

        GameObject scrollperfab = NGUITools.AddChild(GameGrids[1], AirChipObj);
        AirChipItemList ctb = scrollperfab.GetComponent<AirChipItemList>();
        totalReward.Add(ctb);
        return ctb;
    }

    /// <summary>
    /// Hides each visible chip row together with its special effect so the next refresh can reuse
    /// it; null entries are skipped.
    /// </summary>
    private void SetAllFalse()
    {
        foreach (AirChipItemList logList in totalReward)
        {
            if (logList != null && logList.gameObject.activeSelf)
            {
                if (logList.SpecialEffect.activeSelf)
                    logList.SpecialEffect.SetActive(false);
                logList.gameObject.SetActive(false);
            }
        }
    }



    /// <summary>
    /// Same pooling as GetFreeRewardObj, but under the shop grid GameGrids[3] and with its own
    /// list.
    /// </summary>
    private AirChipItemList GetShoplist()
    {
        foreach (AirChipItemList rInfo in shop)
        {
            if (rInfo != null && rInfo.gameObject.activeSelf == false)
            {
                rInfo.gameObject.SetActive(true);
                return rInfo;
            }
        }
        if (AirChipObj == null)
        {
            AirChipObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirChipItemList");
        }

        GameObject scrollperfab = NGUITools.AddChild(GameGrids[3], AirChipObj);
        AirChipItemList ctb = scrollperfab.GetComponent<AirChipItemList>();
        shop.Add(ctb);
        return ctb;
    }

    private void SetShopAllFalse()
    {
        foreach (AirChipItemList logList in shop)
        {
            if (logList != null && logList.gameObject.activeSelf)
            {
                if (logList.SpecialEffect.activeSelf)
                    logList.SpecialEffect.SetActive(false);
                logList.gameObject.SetActive(false);
            }
        }
    }



    List<AirItemList> airItemTotal = new List<AirItemList>();
    /// <summary>
    /// Pool getter for hangar rows under GameGrids[0]; airItemTotal keeps every row ever created.
    /// </summary>
    private AirItemList GetAirItemList()
    {
        foreach (AirItemList rInfo in airItemTotal)
        {
            if (rInfo != null && rInfo.gameObject.activeSelf == false)
            {
                rInfo.gameObject.SetActive(true);
                return rInfo;
            }
        }
        if (itemObj == null)
        {
            itemObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirItemList");
        }
        GameObject scrollperfab = NGUITools.AddChild(GameGrids[0], itemObj);
        AirItemList ctb = scrollperfab.GetComponent<AirItemList>();
        airItemTotal.Add(ctb);
        return ctb;
    }

    private void SetAirItemAllFalse()
    {
        foreach (AirItemList logList in airItemTotal)
        {
            if (logList != null && logList.gameObject.activeSelf)
            {
                logList.gameObject.SetActive(false);
            }
        }
    }

    List<AirMaterialList> materialTotal = new List<AirMaterialList>();
    /// <summary>
    /// Pool getter for material rows under GameGrids[2].
    /// </summary>
    private AirMaterialList GetMaterialList()
    {
        foreach (AirMaterialList rInfo in materialTotal)
        {
            if (rInfo != null && rInfo.gameObject.activeSelf == false)
            {
                rInfo.gameObject.SetActive(true);
                return rInfo;
            }
        }
        if (AirMaterialObi == null)
        {
            AirMaterialObi = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirMaterialList");
        }
        GameObject scrollperfab = NGUITools.AddChild(GameGrids[2], AirMaterialObi);
        AirMaterialList ctb = scrollperfab.GetComponent<AirMaterialList>();
        materialTotal.Add(ctb);
        return ctb;
    }

    private void SetAirMaterialAllFalse()
    {
        foreach (AirMaterialList logList in materialTotal)
        {
            if (logList != null && logList.gameObject.activeSelf)
            {
                logList.gameObject.SetActive(false);
            }
        }
    }



    /// <summary>
    /// Ids from 20110 up to but not including 29000 count as chips, so 20110 is a chip and 29000 is
    /// not. A chip whose count reached 0 is removed from the manager's chip list before the redraw.
    /// </summary>
    void ItemS2CUpdate(int itemId)
    {
        int startItemId = 20110;
        bool isChip = false;
        if (itemId >= startItemId && itemId < 29000)
        {
            isChip = true;
        }
        else
        {
            isChip = false;
        }

        if (isChip)
        {
            foreach (PBItem item in Game.AirPlaneMgr.AirChipList)
            {
                if (itemId == item.item_id && item.num == 0)
                {
                    Game.AirPlaneMgr.AirChipList.Remove(item);
                    // Leaving the loop right after Remove matters, because continuing a foreach
                    // over a List after changing it throws InvalidOperationException. Only the
                    // first matching zero-count entry is removed.
                    break;
                }
            }
            LucencyActive();
            if (clickTag == 0)
            {
                AirChipInit();
            }
            else
            {
                Freshcount();
            }
        }
        else
        {
            // A non-chip item can change both the chip and material lists, so with clickTag 0 both
            // are rebuilt; unlike the chip branch, the filter highlight is not reset here.
            if (clickTag == 0)
            {
                AirChipInit();
                AirMaterialInit();
            }
            else
            {
                Freshcount();
            }
        }
    }

    /// <summary>
    /// Repeats the click for the remembered filter, so SelectAirTypeItem redraws whichever tab
    /// TagIn names with that same filter.
    /// </summary>
    private void Freshcount()
    {
        switch (clickTag)
        {
            case 0:
                OnClick1("0");
                break;
            case 1:
                OnClick2("1");
                break;
            case 2:
                OnClick3("2");
                break;
            case 3:
                OnClick4("3");
                break;
        }
    }

    /// <summary>
    /// InitBaseInfo
    /// </summary>
    public void Init(S2CBuildingInfo info)
    {
        // The building info is kept for UpgradeByAir, which hands it to the upgrade list.
        this.info = info;

        // The title is created once and reinitialised on every call; the window then always opens
        // on the hangar tab.
        if (uiTitle == null)
        {
            GameObject prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle");
            uiTitle = NGUITools.AddChild(gameObject, prefab).GetComponent<CommonUITitle>();
        }

        uiTitle.Init(info, null, null);
        uiTitle.InitStrategyId(false);
        HideAll();
        AirPortPic.SetActive(true);
        AirPortInit();
    }

    /// <summary>
    /// Switches to the chip tab and marks its button selected; GoToAirChip does the same but also
    /// sets the other four buttons explicitly.
    /// </summary>
    public void OpenChipPanel()
    {
        ClickAirChip();
        Buttons[1].GetComponent<UIRadioButton>().Set(true);
    }

    #region Port defined 0
    /// <summary>
    /// Opens the hangar tab with the remembered filter highlighted and applied.
    /// </summary>
    private void ClickAirPort()
    {
        HideAll();
        AirPortPic.SetActive(true);
        LucencyActive(AirBtnState);
        AirPortInit();
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[4], 120);
    }

    /// <summary>
    /// The list shows the hangar aircraft, filtered by the remembered aircraft
    /// type.
    /// </summary>
    void AirPortInit()
    {
        List<PBItem> ItemList = Game.AirPlaneMgr.ShowAirByType(0, AirBtnState);
        ShowPort(ItemList, AirBtnState);
    }

    /// <summary>
    /// Builds the hangar list from the given items plus the planes sitting on carriers, sorts the
    /// merged list with AirPlaneMgr.SortTemp, fills pooled rows and refreshes the upgrade effect.
    /// </summary>
    void ShowPort(List<PBItem> ItemList, int index = 0)
    {
        SetAirItemAllFalse();
        int id = 0;

        List<PBItem> fleetData = new List<PBItem>();
        fleetData.AddRange(ItemList);

        // Only carrier slots with a plane id above 0 and a known AirPlane row are added. Filter 0
        // takes every type; any other index keeps rows whose PlaneType equals it.
        foreach (var cvInfo in Game.CVMgr.CVInfoList)
        {
            if (cvInfo.battlePlane != null)
            {
                foreach (var plane in cvInfo.battlePlane)
                {
                    if (plane.info != null && plane.info.plane_id > 0)
                    {
                        ExlRow row = ExlDataMgr.AirPlane.GetRowById(plane.info.plane_id);
                        if (row == null)
                            continue;

                        if (index == 0 || (int)row.GetRowField(ExlField_AirPlane.PlaneType) == index)
                        {
                            // item_id -1 marks a carrier plane; the fill loop below passes true to
                            // Init for these rows and false for hangar items.
                            PBItem item = new PBItem();
                            item.item_id = -1;
                            item.num = 1;
                            item.plane = plane.info;
                            fleetData.Add(item);
                        }

                    }
                }
            }
        }

        fleetData.Sort(AirPlaneMgr.SortTemp);

        foreach (PBItem pItem in fleetData)
        {
            ExlRow rw = ExlDataMgr.AirPlane.GetRowById(pItem.plane.plane_id);
            // Entries with an unknown plane id are skipped here, so no pooled row is taken for
            // them.
            if (rw == null)
            {
                continue;
            }
                

            AirItemList perfab = GetAirItemList();
            if (pItem.item_id == -1)
            {
                perfab.Init(pItem, pItem.plane, rw, true);
            }
            else
            {
                perfab.Init(pItem, pItem.plane, rw,false);
            }
            // Names are zero-padded to three digits, so id 7 gives Index007 and string order
            // matches list order up to 999.
            perfab.name = "Index" + string.Format("{0:d3}",id);
            UIDragScrollView ctb = perfab.GetComponent<UIDragScrollView>();
            ctb.scrollView = GameObjs[0].GetComponent<UIScrollView>();
            id++;
        }
        GameGrids[0].GetComponent<UIGrid>().Reposition();
        UIScrollView scrollView = GameObjs[0].GetComponent<UIScrollView>();
        // SetEffect runs after the fill so it checks the current set of visible rows.
        SetEffect();
        if (scrollView != null)
        {
            scrollView.RepositionLate();
        }

    }

    /// <summary>
    /// Turns the effect on for each visible hangar row whose ProduceId equals the plane id
    /// QueueTimeUI reports for the upgrade queue, and off for every other visible row; hidden rows
    /// are left alone.
    /// </summary>
    void SetEffect()
    {
        int id = QueueTimeUI.AirIdOfQueueTimeUpPlane();
        foreach (AirItemList list in airItemTotal)
        {
            if (list != null && list.gameObject.activeSelf == true)
            {
                if (id == list.ProduceId)
                {
                    list.Effect.SetActive(true);
                }
                else
                {
                    list.Effect.SetActive(false);
                }
            }
        }
    }
    #endregion

    //gotochip
    public void GoToAirChip()
    {
        ClickAirChip();
        Buttons[0].GetComponent<UIRadioButton>().Set(false);
        Buttons[1].GetComponent<UIRadioButton>().Set(true);
        Buttons[2].GetComponent<UIRadioButton>().Set(false);
        Buttons[3].GetComponent<UIRadioButton>().Set(false);
        Buttons[4].GetComponent<UIRadioButton>().Set(false);
    }
    UIRadioButton btn = null;
    #region Chip defined 1
    /// <summary>
    /// Opens the chip tab. The hangar radio button is cached and deselected, and the chip list is
    /// rebuilt while stateAirChip is 0. Invoke finds SendToGuide by its name string, so renaming
    /// that method silently breaks the delayed guide call.
    /// </summary>
    public void ClickAirChip()
    {
        if (!btn) btn = Buttons[0].GetComponent<UIRadioButton>();
        if (btn != null)
        {
            btn.Set(false);
        }
        HideAll(1);
        AirChipPic.SetActive(true);
        LucencyActive(ChipBtnState);
        if (stateAirChip == 0)
        {
            AirChipInit();
        }
        
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[1], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[4], 120);

        Invoke("SendToGuide", 0.1f);
        WorldUIMain.Instance.HideForChip();
    }

    private void SendToGuide()
    {
        Game.C2CGuide();
    }

    void AirChipInit()
    {
        ShowChip(Game.AirPlaneMgr.AirChipList,ChipBtnState);
    }

    /// <summary>
    /// Lists chips in AirPlaneMake table order, not ItemList order. For each row whose ChipType
    /// matches tag, or every row when tag is 0, the owned entry with the same ChipID replaces a
    /// fresh PBItem. Only entries with num above 0 are kept, so a recipe row with no owned entry
    /// appears only if that fresh object reports a positive num. The result is sorted with
    /// SortChipTemp.
    /// </summary>
    void ShowChip(List<PBItem> ItemList, int tag = 0)
    {
        SetAllFalse();
        int id = 0;

        List<PBItem> tempItemList = new List<PBItem>();
       
        for (int i = 0; i < ExlDataMgr.AirPlaneMake.GetRowCount(); i++)
        {
            ExlRow chipRw = ExlDataMgr.AirPlaneMake.GetRowByIndex(i);
            if (chipRw != null)
            {
                int type = (int)chipRw.GetRowField(ExlField_AirPlaneMake.ChipType);
                int chipId = (int)chipRw.GetRowField(ExlField_AirPlaneMake.ChipID);
                PBItem item = new PBItem();
                item.item_id = chipId;
                
                if (tag == 0 ||  tag == (int)chipRw.GetRowField(ExlField_AirPlaneMake.ChipType))
                {
                    foreach (var itemId in ItemList)
                    {
                        if (itemId.item_id == chipId)
                        {
                            item = itemId;
                            break;
                        }
                    }
                    if (item.num > 0)
                        tempItemList.Add(item);
                }
                
            }
        }
        tempItemList.Sort(Game.AirPlaneMgr.SortChipTemp);
        foreach (var tempitem in tempItemList)
        {
            AirChipItemList ctb = GetFreeRewardObj();
            ExlRow row = ExlDataMgr.AirPlaneMake.GetRowById(tempitem.item_id);
            ctb.Init(tempitem, row, tempitem.item_id, false);
            id++;
        }

        UIScrollView scrollView = GameObjs[1].GetComponent<UIScrollView>();
        if (scrollView != null)
        {
            scrollView.RepositionLate();
        }
        // The grid reposition goes through CallDelay instead of running straight away as on the
        // other tabs.
        CallDelay(() =>
        {
            GameGrids[1].GetComponent<UIGrid>().Reposition();
        }, 0.2f);
        SetChipEffect();
    }
    #endregion

    #region Material defind 2
    private void ClickAirMaterial()
    {
        HideAll(2);
        AirMaterialPic.SetActive(true);
        LucencyActive(MaterialBtnState);
        if (stateAirMaterial == 0)
        {
            AirMaterialInit();
        }

        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[2], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[4], 120);
    }

    /// <summary>
    /// The list is sorted by item rank; the combine button is disabled for an empty filtered list
    /// and re-enabled otherwise.
    /// </summary>
    void AirMaterialInit()
    {
        List<PBItem> ItemList = Game.AirPlaneMgr.ShowAirByType(2, MaterialBtnState);
        ItemList.Sort(SortAirMaterialList);
        if (ItemList.Count <= 0)
        {
            ComBineBnt.isEnabled = false;
            ComBineLab.color = Color.gray;
        }
        else
        {
            ComBineBnt.isEnabled = true;
            ComBineLab.color = new Color(1f, 1f, 1f);
        }
        ShowMaterial(ItemList);
    }
    /// <summary>
    /// Orders materials by ascending rank from ExlField_Item.GetRankById. Equal ranks return 0, and
    /// List.Sort is not stable, so ties have no guaranteed order.
    /// </summary>
    public int SortAirMaterialList(PBItem x,PBItem y)
    {
        int rankx = ExlField_Item.GetRankById(x.item_id);
        int ranky = ExlField_Item.GetRankById(y.item_id);
        if(rankx > ranky)
        {
            return 1;
        }else if(rankx < ranky)
        {
            return -1;
        }
        return 0;
    }
    /// <summary>
    /// Fills the material rows. The first row with a known Material entry becomes the fallback and
    /// its details show at once, and a later row whose id equals AirMaterialList.MateraiID is
    /// selected instead. With items A, B, C and MateraiID set to C's id, C ends selected; with
    /// MateraiID 0, A is.
    /// </summary>
    void ShowMaterial(List<PBItem> ItemList)
    {
        SetAirMaterialAllFalse();
        CheckItemIs = ItemList;
        int id = 0;
        bool materai = false;
        AirMaterialList airMater = null;
        // The check follows the pool hide and the CheckItemIs assignment, so a null list leaves
        // every row hidden and CheckItemIs null.
        if (ItemList == null)
        {
            return;
        }

        foreach (var item in ItemList)
        {
            ExlRow wRow = ExlDataMgr.Material.GetRowById(item.item_id);
            if (wRow == null)
            {
                continue;
            }
            AirMaterialList airList = GetMaterialList();
            airList.Init(item,wRow);
            if (id == 0)
            {
                airMater = airList;
                ShowMaterial(wRow, item);
            }
            else
            {
                if(item.item_id == AirMaterialList.MateraiID)
                {
                    airList.RadioButton.Set(true);
                    airList.RadionBtn();
                    materai = true;
                }
                else
                {
                    airList.RadioButton.Set(false);
                }
            }
            airList.name = "Index" + string.Format("{0:d3}",id);
            UIDragScrollView ctb = airList.GetComponent<UIDragScrollView>();
            ctb.scrollView = GameObjs[2].GetComponent<UIScrollView>();
            id++;
        }

        // With no row shown, the name and source labels are cleared.
        if (id == 0)
        {
            SetEmpty();
        }

        GameGrids[2].GetComponent<UIGrid>().Reposition();
        UIScrollView scrollView = GameObjs[2].GetComponent<UIScrollView>();
        if (scrollView != null)
        {
            scrollView.RepositionLate();
        }
        if (!materai && airMater != null)
        {
            airMater.RadioButton.Set(true);
            airMater.RadionBtn();
        }
    }

    /// <summary>
    /// Opens the material info window with the row, id and count ShowMaterial(row, item) last
    /// stored; if the window cannot be opened nothing else happens.
    /// </summary>
    public void CombineClick()
    {
        ComponentBase com = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Factory/AirMaterialInfo");
        if (com == null) return;
        ((AirMaterialInfo)com).Init(this,MaterialRow,airmatid,airmatnum);
    }

    /// <summary>
    /// Stores the selected material's row, id and count for CombineClick and fills the name and
    /// source labels through the translation table. MaterialRow is assigned before
    /// SetComBineBtnState because that method reads it.
    /// </summary>
    public void ShowMaterial(ExlRow AirMat_Row,PBItem airitem)
    {
        MaterialRow = AirMat_Row;
        airmatid = airitem.item_id;
        airmatnum = airitem.num;
        SetComBineBtnState(airmatnum);
        MaterialID = (int)AirMat_Row.GetRowField(ExlField_Material.ID);
        AirMaterialName.text = ExlDataMgr.GetTranslation(AirMat_Row.GetRowField(ExlField_Material.Name).ToString());
        pathways.text = ExlDataMgr.GetTranslation(AirMat_Row.GetRowField(ExlField_Material.GetWay).ToString());        
    }

    /// <summary>
    /// Returns the translated source text of a material row, or an empty string for a null row.
    /// </summary>
    public static string GetPathWays(ExlRow line)
    {
        if (line == null)
            return string.Empty;
        return ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Material.GetWay).ToString());
    }

    /// <summary>
    /// Splits a comma-separated number list and appends one line for each entry equal to needNum,
    /// with a text id picked by type 1 to 4; other types add nothing. Nums "3,5,3" with needNum 3
    /// and type 1 give two identical lines. int.Parse throws on any entry that is not a whole
    /// number.
    /// </summary>
    static string GetPathWays2(string nums, int needNum, int type)
    {
        string pathways = string.Empty;
        string[] num = nums.Split(',');
        foreach (string str in num)
        {
            if (int.Parse(str) == needNum)
            {
                switch (type)
                {
                    case 1:
                        pathways += ExlDataMgr.GetText(3283) + needNum + "\n";
                        break;
                    case 2:
                        pathways += ExlDataMgr.GetText(3284) + needNum + "\n";
                        break;
                    case 3:
                        pathways += ExlDataMgr.GetText(3285) + needNum + "\n";
                        break;
                    case 4:
                        pathways += ExlDataMgr.GetText(3286) + needNum + "\n";
                        break;
                }
            }
        }
        return pathways;
    }
    /// <summary>
    /// Reads the material level from MaterialRow and enables the combine button for a count of 1 or
    /// more; a count of 0 leaves the button as it was.
    /// </summary>
    private void SetComBineBtnState(int num)
    {
        materiLevel = (int)MaterialRow.GetRowField(ExlField_Material.MaterialLevel);
        if (num >= 1 )
        {
            ComBineBnt.isEnabled = true;
            ComBineLab.color = new Color(1f, 1f, 1f);
        }
    }

    #endregion

    #region AirShop

    /// <summary>
    /// Opens the shop tab, which is tab index 5 but tab button 4.
    /// </summary>
    private void ClickAirShop()
    {
        HideAll(5);
        AirShopPic.SetActive(true);
        LucencyActive(AirShopBtnState);
        if (stateAirShop == 0)
        {
            AirShopInit();
        }

        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[4], 120);
    }

    void AirShopInit()
    {
        ShowShop(AirShopBtnState);
    }

    /// <summary>
    /// Hides both the chip-tab pool and the shop pool, then lists time-limited offers first and
    /// permanent ones after, with each group sorted by rank.
    /// </summary>
    void ShowShop(int tag = 0)
    {
        SetAllFalse();
        int id = 0;
        SetShopAllFalse();

        List<PBItem> itemList = GetShopList(false, tag);
        itemList.AddRange(GetShopList(true,tag));

        foreach (var item in itemList)
        {
            var itemList1 = GetShoplist();

            ExlRow row = ExlDataMgr.AirPlaneMake.GetRowById(item.item_id);
            itemList1.Init(item, row, item.item_id,true);
            id++;
        }

        GameGrids[3].GetComponent<UIGrid>().Reposition();
        // The shop's scroll view is taken from the grid's parent, not from GameObjs.
        UIScrollView scrollView = GameGrids[3].transform.parent.gameObject.GetComponent<UIScrollView>();
        if (scrollView != null)
        {
            scrollView.RepositionLate();
        }
    }


    /// <summary>
    /// Collects sellable chips for one pass from AirPlaneMake rows that match tag and whose Item
    /// row has IFSell 1. A SellTime of "-1" is a permanent offer, kept only when isForever is true.
    /// Any other SellTime becomes an end time kept only when isForever is false and it lies ahead,
    /// so end 1000 and now 900 give 100 and the offer is listed.
    /// </summary>
    List<PBItem> GetShopList(bool isForever, int tag = 0)
    {
        List<PBItem> shopList = new List<PBItem>();
        for (int i = 0; i < ExlDataMgr.AirPlaneMake.GetRowCount(); i++)
        {
            ExlRow chipRw = ExlDataMgr.AirPlaneMake.GetRowByIndex(i);
            if (chipRw != null)
            {
                int type = (int)chipRw.GetRowField(ExlField_AirPlaneMake.ChipType);
                int chipId = (int)chipRw.GetRowField(ExlField_AirPlaneMake.ChipID);
                PBItem item = new PBItem();
                item.item_id = chipId;

                if (tag == 0 || tag == (int)chipRw.GetRowField(ExlField_AirPlaneMake.ChipType))
                {
                    ExlRow shopRow = ExlDataMgr.Item.GetRowById(item.item_id);
                    bool isTemp = false;
                    if ((int)shopRow.GetRowField(ExlField_Item.IFSell) == 1)
                    {
                        
                        if (shopRow.GetRowField(ExlField_Item.SellTime).ToString() == "-1")
                        {
                            if (isForever)
                            {
                                isTemp = true;
                            }
                        }
                        else
                        {
                            // Both times arrive as strings of seconds and go through double.Parse,
                            // which throws on a non-numeric value.
                            double endTime = double.Parse(PayAcvitityList.endDateSeconds(shopRow.GetRowField(ExlField_Item.SellTime).ToString()));
                            double xTime = double.Parse(PayAcvitityList.xDateSeconds());
                            if ((endTime - xTime) > 0 && !isForever)
                            {
                                isTemp = true;
                            }

                        }
                    }
                    // Both passes also require SellLimite to be at or below the current level of
                    // the CVBase building.
                    if (isTemp && (int)shopRow.GetRowField(ExlField_Item.SellLimite) <= Game.CityMgr.BuildLevel(BuildingType.CVBase))
                    {
                        shopList.Add(item);
                    }
                }
            }
        }
        shopList.Sort(SortShopTemp);
        return shopList;
    }

    public int SortShopTemp(PBItem x, PBItem y)
    {
        int rankx = ExlField_Item.GetRankById(x.item_id);
        int ranky = ExlField_Item.GetRankById(y.item_id);
        if (rankx > ranky)
        {
            return 1;
        }
        else if (rankx < ranky)
        {
            return -1;
        }
        return 0;
    }
    #endregion

    #region Upgrade defined 3
    /// <summary>
    /// Opens the upgrade tab. The upgrade list is built only on the first visit, because stateup is
    /// set to 1 here and this class never resets it.
    /// </summary>
    private void ClickUpgrade()
    {
        HideAll(3);
        if (stateup == 0)
        {
            UpgradeByAir();
        }

        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[3], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[4], 120);
        stateup = 1;

        Game.C2CGuide();
        WorldUIMain.Instance.HideForUpAirFactury();
        WorldUIMain.Instance.OpenSecondWeakGuide();
    }

    /// <summary>
    /// Creates the BuildingUpItemList once under GameObjs[3] and fills it with the building info
    /// from Init, so Init must run before this tab opens.
    /// </summary>
    private void UpgradeByAir()
    {
        if (upList == null)
        {
            GameObject scrollperfab = NGUITools.AddChild(GameObjs[3], cityprefab);
            upList = scrollperfab.GetComponent<BuildingUpItemList>();
        }

        upList.Init(info, BuildingCreateOrUpgradeState.EUpgrade);
    }
    #endregion
    #region HideAll
    /// <summary>
    /// Switches the visible tab; afterwards only GameObjs[index] is active. For index 3 the case
    /// hides 4 and 5 and the final loop hides 0 to 2, while index 2 hides 0 to 5 apart from itself.
    /// GameObjs needs at least six entries and UILabObjs at least as many as BottomObjs.
    /// </summary>
    private void HideAll(int index = 0)
    {
        AirPortPic.SetActive(false);
        AirChipPic.SetActive(false);
        AirShopPic.SetActive(false);
        AirMaterialPic.SetActive(false);

        // A running queue shows the timer bar on every tab but upgrade, and the material and
        // upgrade tabs always hide it.
        if (index != 3 && isQueueTime)
        {
            TimeBottomObj.SetActive(true);
        }
        if (index == 3 || index == 2)
        {
            TimeBottomObj.SetActive(false);
        }

        // TagIn is written before InitGetPlane and ShowBtnIcon, which both read it.
        TagIn = index;
       
        InitGetPlane();
        ShowBtnIcon();
        BottomObjs[2].SetActive(false);
        CommTitle.SetActive(false);
        // The common title appears only on tabs 0, 1, 2 and 5.
        if (index <= 2 || index == 5)
        {
            CommTitle.SetActive(true);
        }

        for (int i = 0; i < BottomObjs.Length; i++)
        {
            // Bars stay as they are only while a queue is running and opt is 0 or below; in every
            // other case all of them are hidden here.
            if (!isQueueTime || Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt > 0)
            {
                BottomObjs[i].SetActive(false);
            }
            UILabObjs[i].SetActive(false);
        }
        GameObjs[index].SetActive(true);
        int startI = 0;
        int endI = 0;
        // Each case sets the range the last loop hides and shows the tab's own bar and label: tab
        // 0 uses BottomObjs[0], tab 1 BottomObjs[1], tab 2 BottomObjs[2] even during a queue, and
        // tab 5 BottomObjs[3].
        switch (index)
        {
            case 0:  
                startI = 1;
                endI = 5;
                GameObjs[5].SetActive(false);
                if (!isQueueTime && Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 0)
                {
                    BottomObjs[0].SetActive(true);
                }
                UILabObjs[0].SetActive(true);
                break;
            case 1:
                startI = 2;
                endI = 5;
                GameObjs[index - 1].SetActive(false);
                GameObjs[5].SetActive(false);
                if (!isQueueTime && Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 0)
                {
                    BottomObjs[1].SetActive(true);
                }
                UILabObjs[1].SetActive(true);
                break;
            case 2:
                startI = 0;
                endI = 5;
                GameObjs[5].SetActive(false);
                BottomObjs[2].SetActive(true);
                UILabObjs[2].SetActive(true);
                break;
            case 3:
                startI = 0;
                endI = 2;
                GameObjs[index + 1].SetActive(false);
                GameObjs[5].SetActive(false);
                break;
            case 4:
                startI = 0;
                endI = 3;
                GameObjs[5].SetActive(false);
                break;
            case 5:
                startI = 0;
                endI = 4;
                if (!isQueueTime && Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 0)
                {
                    BottomObjs[3].SetActive(true);
                }
                UILabObjs[3].SetActive(true);
                break;
        }
        for (int i = startI; i <= endI; i++)
        {
             if (i == 2 && index == 2)
             {
                 continue;
             }
            GameObjs[i].SetActive(false);
        }
    }

    /// <summary>
    /// Sets the filter icons and labels for the current tab. Tabs 0, 1 and 5 share one icon set,
    /// tab 2 uses another, and tabs 3 and 4 leave them unchanged.
    /// </summary>
    void ShowBtnIcon()
    { 
        switch(TagIn)
        {
            case 0:
                BtnSpr1.spriteName = "TY-zhandouji";
                BtnSpr2.spriteName = "TY-zhishengji";
                BtnSpr3.spriteName = "TY-hongzhaji";
                BtnLab0.text = ExlDataMgr.GetText(2000015);
                BtnLab1.text = ExlDataMgr.GetText(3287);
                BtnLab2.text = ExlDataMgr.GetText(3288);
                BtnLab3.text = ExlDataMgr.GetText(3289);
                BottomInfoLa.text = ExlDataMgr.GetText(2000018);
                BottomCompound.text = ExlDataMgr.GetText(2000017);
                break;
            case 1:
            case 5:
                BtnSpr1.spriteName = "TY-zhandouji";
                BtnSpr2.spriteName = "TY-zhishengji";
                BtnSpr3.spriteName = "TY-hongzhaji";
                BtnLab0.text = ExlDataMgr.GetText(2000015);
                BtnLab1.text = ExlDataMgr.GetText(3287);
                BtnLab2.text = ExlDataMgr.GetText(3288);
                BtnLab3.text = ExlDataMgr.GetText(3289);
                BottomInfoLa.text = ExlDataMgr.GetText(2000018);
                BottomCompound.text = ExlDataMgr.GetText(2000017);
                break;
            case 2:
                BtnSpr1.spriteName = "TY-jinshu";
                BtnSpr2.spriteName = "TY-nengyuan";
                BtnSpr3.spriteName = "TY-teshu";
                BtnLab0.text = ExlDataMgr.GetText(2000015);
                BtnLab1.text = ExlDataMgr.GetText(3290);
                BtnLab2.text = ExlDataMgr.GetText(3291);
                BtnLab3.text = ExlDataMgr.GetText(3292);
                BottomInfoLa.text = ExlDataMgr.GetText(2000018);
                BottomCompound.text = ExlDataMgr.GetText(2000017);
                break;
        }
    }
    #endregion

    #region LucencyActive
    /// <summary>
    /// Highlights one filter button. Every highlight object is hidden, every icon dimmed to alpha
    /// 200/255 (about 0.78) and every tab sprite set unselected, then the entry at index gets full
    /// alpha, the selected sprite and its highlight. An index outside the array leaves all of them
    /// dimmed. IconSpr and biaoqianxzSpr need at least as many entries as GuangLiangObjs.
    /// </summary>
    void LucencyActive(int index = 0)
    {
        for (int i = 0; i < GuangLiangObjs.Length; i++)
        {
            GuangLiangObjs[i].SetActive(false);
            if (IconSpr[i] != null)
            {
                IconSpr[i].alpha = 200f / 255;
            }
            if (biaoqianxzSpr[i] != null)
            {
                biaoqianxzSpr[i].spriteName = "TY-biaoqian_shu_weixuanzhong";
            }
            if (i == index)
            {
                if (biaoqianxzSpr[i] != null)
                {
                    biaoqianxzSpr[index].spriteName = "TY-biaoqian_shu_xuanzhong";
                }
                if (IconSpr[i] != null)
                {
                    IconSpr[i].alpha = 255f / 255;
                }
                GuangLiangObjs[index].SetActive(true);
            }
        }
    }
    /// <summary>
    /// The tag string is parsed as the filter index, kept in clickTag for Freshcount, highlighted
    /// and applied to the current tab. OnClick1 always records and highlights 0 but still passes
    /// its parsed tag on, and int.Parse throws on a non-numeric tag.
    /// </summary>
    public void OnClick1(string tag)
    {
        clickTag = 0;
        LucencyActive(0);
        SelectAirTypeItem(int.Parse(tag));
    }
    public void OnClick2(string tag)
    {
        clickTag = int.Parse(tag);
        LucencyActive(int.Parse(tag));
        SelectAirTypeItem(int.Parse(tag));
    }
    public void OnClick3(string tag)
    {
        clickTag = int.Parse(tag);
        LucencyActive(int.Parse(tag));
        SelectAirTypeItem(int.Parse(tag));
    }
    public void OnClick4(string tag)
    {
        clickTag = int.Parse(tag);
        LucencyActive(int.Parse(tag));
        SelectAirTypeItem(int.Parse(tag));
    }
    #endregion

    /// <summary>
    /// Fetches the manager's list for the current tab and filter, stores the filter in that tab's
    /// static state and redraws. The shop tab ignores the fetched list and builds its own, and tabs
    /// 3 and 4 only fetch.
    /// </summary>
    void SelectAirTypeItem(int index)
    {
        List<PBItem> ItemList = Game.AirPlaneMgr.ShowAirByType(TagIn, index);
        switch (TagIn)
        {
            case 0:
                AirBtnState = index;
                ShowPort(ItemList, index);
                break;
            case 1:
                ChipBtnState = index;
                ShowChip(ItemList, index);
                break;
            case 2:
                MaterialBtnState = index;
                ShowMaterial(ItemList);
                break;
            case 5:
                AirShopBtnState = index;
                ShowShop(index);
                break;
        }
    }

    
    
    /// <summary>
    /// Plays the effect on every visible material row.
    /// </summary>
    public void PlayEffect()
    {
        foreach (AirMaterialList rInfo in materialTotal)
        {
            if (rInfo != null && rInfo.gameObject.activeSelf)
            {
                rInfo.ShowEffect();
            }
        }
    }

    /// <summary>
    /// Sends the get-plane request and closes all panels without waiting for a reply; while this
    /// window is enabled, the GetPlane event reaches InitGetPlane.
    /// </summary>
    public void ClickGetPlane()
    {
        GameSendMsg.C2SGetPlane();
        WorldUIMain.Instance.CloseAllUIPanel();
    }

    public void CloseAllUIPanel()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
    }

    /// <summary>
    /// Shows the special effect on each visible chip row whose ItemId equals the chip QueueTimeUI
    /// reports for the make queue, unless cancelChipItem holds that same id; every other visible
    /// row has it hidden.
    /// </summary>
    public void SetChipEffect()
    {
        int id = QueueTimeUI.ChipIdOfQueueTimeMakePlane();
        foreach (AirChipItemList list in totalReward)
        {
            if (list != null && list.gameObject.activeSelf == true)
            {
                
                if (list.ItemId == id && cancelChipItem != list.ItemId)
                {
                    list.SpecialEffect.SetActive(true);
                }
                else
                {
                    list.SpecialEffect.SetActive(false);

                }
            }
            
        }
    }

    /// <summary>
    /// Returns false when an entry from ShowAirByType(0, 0) already has the plane this chip's
    /// recipe makes, and true otherwise, including for an empty list or a chip with no AirPlaneMake
    /// row. MakePlaneID 12 with a listed plane_id 12 gives false. Carrier planes that ShowPort adds
    /// on its own are not consulted here.
    /// </summary>
    public bool CheckCanBeMade(PBItem itemId)
    {
        List<PBItem> ItemList = null;

        ItemList = Game.AirPlaneMgr.ShowAirByType(0, 0);
        
        if (ItemList == null || ItemList.Count <= 0)
        {
            return true;
        }

        ExlRow row = ExlDataMgr.AirPlaneMake.GetRowById(itemId.item_id);
        if (row != null)
        {
            // The cell goes through ToString and int.Parse, so a non-numeric value throws.
            int makeIntPlaneId = int.Parse(row.GetRowField(ExlField_AirPlaneMake.MakePlaneID).ToString());
            for (int i = 0; i < ItemList.Count; i ++)
            {
                if (makeIntPlaneId == ItemList[i].plane.plane_id)
                {
                    return false;
                }
            }
            return true;
        }
        return true;
    }

    /// <summary>
    /// Opens the common item window with 40 as its first argument, returning early if the window
    /// could not be opened.
    /// </summary>
    public void BuyItems()
    {
        ComponentBase com = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon");
        if (com == null) return;
        ((ItemCommon)com).InitItemCommon(40,null,null);
    }
    /// <summary>
    /// Runs the action one frame later through a coroutine, which Unity stops if this GameObject is
    /// deactivated before then.
    /// </summary>
    private void CallDelay(System.Action action)
    {
        StartCoroutine(callDelayIEnumerator(action));
    }
    private IEnumerator callDelayIEnumerator(System.Action action)
    {
        // Yielding an ordinary value such as 1 makes Unity resume the coroutine on the next frame;
        // a null action is skipped.
        yield return 1;

        if (action != null)
            action();
    }
}
