/*
 * Runs a three-tab carrier base window: a base tab that pages through the player's carriers, a
 * research tab with one entry per CVData row whose BuyWay is 1 or 2, and an upgrade tab that hosts
 * a building upgrade list. Awake registers the instance and loads prefabs. OnEnable and OnDisable
 * subscribe to, and unsubscribe from, game events for count changes, piece updates, acquisitions
 * and building data. InitStrongholdUI is the entry point: it selects the base tab, stores the
 * building info and fills Children, a 1-based position-to-carrier map that paging reads through
 * GetIndex.
 */
using net_pb;
using System.Collections.Generic;
using UnityEngine;

public class CVBaseUI : ComponentBase
{
    public GameObject CVBaseBtn;
    public GameObject CVResearchBtn;
    public GameObject CVUpdateBtn;
    public GameObject CVBasePanel;
    public GameObject CVBaseSpritePanel;
    public GameObject CVResearchPanel;
    public GameObject CVUpdatePanel;
    public UICenterOnChild CVListParent;
    /// <summary>
    /// Two views used for paging: OnClickLeft and OnClickRight load the neighbouring carrier into
    /// CVListObj2 and move both views; InitCV loads only key 1 into CVListObj1.
    /// </summary>
    public CVList CVListObj1;
    public CVList CVListObj2;
    public GameObject CVResearchListParent;
    public GameObject LeftCVBtn;
    public GameObject RightCVBtn;
    public GameObject UpdatePanel;
    public GameObject InfoPanel;
    public UISprite CVPinZhiDi;
    public CVSortSpColor CVPinZhiDiFun;
    public UISprite CVPinZhiBgXiao1;
    public UISprite CVPinZhiBgXiao2;
    public UILabel StrengthenBtnLabel;
    public GameObject BaseBottomBtn;
    public GameObject BaseBottomBg;
    public UIButton BottomDockBtn;
    public UILabel BottomDockBtnLabel;
    public UILabel ResearchBottomLab;
    public CVDesPanel CVDesObj;
    public GameObject GuideFingerObj;
    private bool isClickResearchBtn;
    private int curCVInfoId;
    private int curCVQuality;
    private int curCVFormatinoId;
    private int curSellPriceStr;
    /// <summary>
    /// Stays -1 until SetInfoShow runs; GetIndex and UpdateCV match list views and server updates
    /// against it.
    /// </summary>
    private int curCVProduceId = -1;
    private string curCVNameStr = string.Empty;
    /// <summary>
    /// Copied from CVInfoList.Count; LaterInitCVInfo compares the current 1-based index with it to
    /// decide whether the right arrow shows.
    /// </summary>
    private int maxCount;
    private GameObject cvlistPrefab;
    private GameObject cvResearchlistPrefab;
    /// <summary>
    /// Cleared in OnDisable. Because OnEnable sets isFrist back to true, the next research tab
    /// click rebuilds the list through InitCVResearch, which first removes the old child objects.
    /// </summary>
    private List<CVResearchList> thisCVRList = new List<CVResearchList>();
    private ExlRow curCVLine;
    [HideInInspector]
    public int exchangeCVId = -1;
    /// <summary>
    /// Pool used by GetFreeCVList; views deactivated by ClearCVList stay here and can be reused.
    /// </summary>
    private List<CVList> totalCVList = new List<CVList>();
    private GameObject InfoUIPrefab;
    private BuildingUpItemList buildingUpdateMgr;
    private S2CBuildingInfo BuildInfo;
    private GameObject BuildingUpdatePrefab;
    /// <summary>
    /// Key is the 1-based position in CVMgr.CVInfoList, so the first carrier is key 1. InitCV
    /// rebuilds the map from scratch each time.
    /// </summary>
    private Dictionary<int, S2CAirCraftCarrier> Children = new Dictionary<int, S2CAirCraftCarrier>();
    private static CVBaseUI _instance;
    /// <summary>
    /// Set to true only on the InitStrongholdUI path, which resets both list views to their start
    /// positions. Refreshes after count changes set it to false and keep the views where they are.
    /// </summary>
    private bool isInit;
    private CVList curCVlist;
    private bool isClickBaseBtn;
    private bool isClickUpdateBtn;
    private int _level;
    /// <summary>
    /// Stays true until the research list is first built after each enable.
    /// </summary>
    private bool isFrist = true;
    public bool IsClickResearchBtn { get { return isClickResearchBtn; } }
    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one returned.
    /// </summary>
    public static CVBaseUI Instane { get { return _instance; } }
    /// <summary>
    /// These subscriptions are paired with removals in OnDisable, so a hidden window gets none of
    /// these events. S2CCVInfoUpdateEvent is instead tied to Awake and OnDestroy.
    /// </summary>
    private void OnEnable()
    {


        isFrist = true;


        Singleton<Game>.Instance.CVAddDeleteEvent += CVNumChange;
        Singleton<Game>.Instance.MainCityDataEvt += BuildUpdate;
        Singleton<Game>.Instance.S2CCVPieceUpdateEvent += CVPieceRefreach;
        Singleton<Game>.Instance.S2CGetCVEvent += GetCV;
        Singleton<Game>.Instance.ShowWindowEffect += CancleGuide;
    }
    private void OnDisable()
    {
        Singleton<Game>.Instance.CVAddDeleteEvent -= CVNumChange;
        Singleton<Game>.Instance.MainCityDataEvt -= BuildUpdate;
        Singleton<Game>.Instance.S2CCVPieceUpdateEvent -= CVPieceRefreach;
        Singleton<Game>.Instance.S2CGetCVEvent -= GetCV;
        Singleton<Game>.Instance.ShowWindowEffect -= CancleGuide;
        HideDes();
        if (thisCVRList != null && thisCVRList.Count>0)
        {
            thisCVRList.Clear();
        }

    }


    void Awake()
    {
        _instance = this;
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent += UpdateCV;
        cvlistPrefab = GameAssetCache.LoadPrefab("Prefabs/Base/CVList") as GameObject;
        cvResearchlistPrefab = GameAssetCache.LoadPrefab("Prefabs/Base/CVResearchList") as GameObject;

        BuildingUpdatePrefab = GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList") as GameObject;


        InfoUIPrefab = GameAssetCache.LoadPrefab("Prefabs/InformationUI/InfoUI") as GameObject;

    }



    private void OnDestroy()
    {
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= UpdateCV;
    }



    /// <summary>
    /// Rebuilds Children while keeping the list view positions (isInit is false), then closes the
    /// loading indicator. The overload below does the same and does not read its argument.
    /// </summary>
    private void ForMationUpdate()
    {


        maxCount = Game.CVMgr.CVInfoList.Count;

        isInit = false;

        InitCV();
        LittleLoading.Close();
    }


    private void ForMationUpdate(S2CWarShipFormation info)
    {
        maxCount = Game.CVMgr.CVInfoList.Count;

        isInit = false;
        InitCV();
        LittleLoading.Close();

    }

    private void Start()
    {

    }

    /// <summary>
    /// Shows both arrows, then hides the left arrow at index 1 and the right arrow at maxCount.
    /// Example: with three carriers and the current one at key 3, only the right arrow hides. If
    /// GetIndex returns -100, neither end matches and both arrows stay visible.
    /// </summary>
    public void LaterInitCVInfo(GameObject obj)
    {
        maxCount = Game.CVMgr.CVInfoList.Count;

        LeftCVBtn.SetActive(true);
        RightCVBtn.SetActive(true);
        int startX = 0;
        startX = GetIndex();

        if (startX == 1)
        {
            LeftCVBtn.SetActive(false);
        }

        if (startX == maxCount)
        {
            RightCVBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Reads each building of type 2. A locked one (unlock 0) disables the dock button and greys
    /// its label; otherwise the button is enabled with a white label. If several type-2 buildings
    /// exist, the last one decides.
    /// </summary>
    private void BuildUpdate()
    {

        foreach (var tem in Game.CityMgr.MainCityInfo.building_info)
        {
            if (tem.type == 2)
            {
                if (tem.unlock == 0)
                {
                    BottomDockBtn.isEnabled = false;
                    BottomDockBtnLabel.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
                }
                else
                {
                    BottomDockBtn.isEnabled = true;
                    BottomDockBtnLabel.color = new Color(1, 1, 1, 1);
                }
            }
        }
    }


    /// <summary>
    /// Order matters here. The base tab is selected first and the guide finger hidden. BuildInfo is
    /// stored before SetGuide, whose delayed SetGuide2 reads BuildInfo.level, and before any later
    /// InitUpgrade call.
    /// </summary>
    public void InitStrongholdUI(S2CBuildingInfo info)
    {
        OnClickBaseBtn();
        SetGuide(false);
        BuildInfo = info;
        CommonUITitle CommonInfo = base.gameObject.GetComponentInChildren<CommonUITitle>();
        if (CommonInfo != null)
        {
            CommonInfo.Init(info, null, null, 1, false);
        }
        BaseBottomBtn.SetActive(true);
        ResearchBottomLab.gameObject.SetActive(false);

        BuildUpdate();
        isInit = true;
        InitCV();

        SetGuide();


    }

    /// <summary>
    /// Keys count up from 1 in list order. With an empty CVInfoList, Children stays empty and no
    /// view is initialized. Only key 1 goes to CVListObj1; other keys reach CVListObj2 through
    /// paging.
    /// </summary>
    private void InitCV()
    {
        if (Children != null && Children.Count > 0)
            Children.Clear();

        int childIndex = 0;
        for (int i = 0; i < Game.CVMgr.CVInfoList.Count; i++)
        {
            ++childIndex;
            if (!Children.ContainsKey(childIndex))
            {
                Children.Add(childIndex, Game.CVMgr.CVInfoList[i]);
            }

        }
        if (isInit)
            ListObjReSet();
        if (Children.ContainsKey(1))
            CVListObj1.Init(Children[1], 1);
    }
    /// <summary>
    /// Returns the first inactive pooled view after activating it. Otherwise it instantiates the
    /// prefab under CVListParent, reloading the prefab first if it is null, and adds the new view
    /// to the pool.
    /// </summary>
    private CVList GetFreeCVList()
    {
        foreach (var item in totalCVList)
        {
            if (item != null)
            {
                if (!item.gameObject.activeSelf)
                {
                    item.gameObject.SetActive(true);
                    return item;
                }
            }
        }

        if (cvlistPrefab == null)
        {
            cvlistPrefab = GameAssetCache.LoadPrefab("Prefabs/Base/CVList") as GameObject;
        }
        GameObject item2 = NGUITools.AddChild(CVListParent.gameObject, cvlistPrefab);

        if (item2 == null)
        {
            Debug.LogError("Load CV List is null...");
        }
        item2.name = "CVList";
        CVList ll = item2.GetComponent<CVList>();
        totalCVList.Add(ll);

        return ll;
    }

    /// <summary>
    /// Handles a single carrier update. The stored curCVlist view is refreshed only when the update
    /// belongs to the carrier being shown. The info panel is then redrawn with isList false, so
    /// curCVlist is kept.
    /// </summary>
    private void UpdateCV(S2CAirCraftCarrier info)
    {
        LittleLoading.Close();
        S2CAirCraftCarrier outInfo = new S2CAirCraftCarrier();
        foreach (var item in Children.Keys)
        {
            Children.TryGetValue(item, out outInfo);
            if (info.produceId == outInfo.produceId)
            {
                outInfo = info;
                if (curCVlist != null && curCVProduceId == info.produceId)
                {
                    curCVlist.UpdateCV(info);
                }
            }
        }

        if (curCVProduceId == info.produceId)
        {
            SetInfoShow(info, false);

        }
    }

    /// <summary>
    /// Rebuilds Children after carriers are added or removed, keeping view positions. When CVMgr
    /// reports a deletion, it also re-initializes CityOutSortMgr's carrier data and pushes a
    /// message.
    /// </summary>
    private void CVNumChange(int cvInfoId)
    {
        Children.Clear();
        maxCount = Game.CVMgr.CVInfoList.Count;

        isInit = false;
        InitCV();
        LittleLoading.Close();

        if (Game.CVMgr.IsDeleteCV)
        {
            CityOutSortMgr.Instance.InitCV();
            Singleton<MessageTotalMgr>.Instance.PushMessage(221);
        }
    }
    /// <summary>
    /// Deactivates the child views rather than destroying them, so GetFreeCVList can reuse them.
    /// </summary>
    private void ClearCVList()
    {
        for (int i = 0; i < CVListParent.transform.childCount; i++)
        {
            CVListParent.transform.GetChild(i).gameObject.SetActive(false);

        }

        Children.Clear();
    }

    /// <summary>
    /// Walks CVData from the highest index down, so entries appear in reverse table order. Null
    /// rows and rows with image id 10010 are skipped. Each GuideTarget is renamed with its piece
    /// id; for example, piece id 5 gives "CVResearchList5". Layout runs 0.1 s later through Invoke.
    /// </summary>
    private void InitCVResearch()
    {
        NGUITools.ClearChildren(CVResearchListParent.transform, false);

        for (int i = ExlDataMgr.CVData.GetRowCount(); i >= 0; --i)
        {
            ExlRow cvLine = ExlDataMgr.CVData.GetRowByIndex(i);

            if (cvLine != null)
            {
                if ((int)cvLine.GetRowField(ExlField_CVData.CVImageID) != 10010)
                {
                    int buyWay = 0;
                    buyWay = (int)cvLine.GetRowField(ExlField_CVData.BuyWay);

                    if (buyWay == 1 || buyWay == 2)
                    {
                        GameObject go = NGUITools.AddChild(CVResearchListParent, cvResearchlistPrefab);
                        CVResearchList comp = go.GetComponent<CVResearchList>();
                        comp.Init(cvLine, this);
                        comp.GuideTarget.name = "CVResearchList" + cvLine.GetRowField(ExlField_CVData.CVPieceID).ToString();
                        thisCVRList.Add(comp);
                    }
                }
            }
        }

        Invoke("RefreshCVPiece", 0.1f);
    }

    /// <summary>
    /// Repositions the UITable, then the UIScrollView that must sit on the parent of
    /// CVResearchListParent. Invoke calls this by its name string, so renaming the method silently
    /// breaks those calls.
    /// </summary>
    private void RefreshCVPiece()
    {
        CVResearchListParent.GetComponent<UITable>().Reposition();
        CVResearchListParent.transform.parent.GetComponent<UIScrollView>().RepositionLate();
    }

    /// <summary>
    /// Resets the research scroll to its start only while UIGuideMgr.gettype() is true and guide id
    /// 27 is active.
    /// </summary>
    private void SetDragAmount()
    {
        if (UIGuideMgr.Instance != null && UIGuideMgr.gettype() && UIGuideMgr.Instance.GuideId == 27)
        {
            CVResearchListParent.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);
        }

    }

    private void SendToGuide()
    {
        Game.C2CGuide();
    }

    /// <summary>
    /// Refreshes every research entry after a piece update, then closes the loading indicator.
    /// </summary>
    private void CVPieceRefreach()
    {
        for (int i = 0; i < thisCVRList.Count; i++)
        {
            thisCVRList[i].Refresh();

        }
        LittleLoading.Close();
    }

    /// <summary>
    /// Calls OnClickCVUp on every non-null research entry. The base tab and repeat visits to the
    /// research tab call this when switching.
    /// </summary>
    public void SetCVRTipsClose()
    {
        for (int i = 0; i < thisCVRList.Count; i++)
        {
            if (thisCVRList[i] != null)
            {
                thisCVRList[i].OnClickCVUp();
            }
        }
    }


    /// <summary>
    /// Creates the upgrade list under UpdatePanel only once, then re-initializes it from BuildInfo
    /// on every call.
    /// </summary>
    void InitUpgrade()
    {
        if (buildingUpdateMgr == null)
        {
            buildingUpdateMgr = NGUITools.AddChild(UpdatePanel, BuildingUpdatePrefab).GetComponent<BuildingUpItemList>();
        }

        buildingUpdateMgr.Init(BuildInfo, BuildingCreateOrUpgradeState.EUpgrade);
    }

    /// <summary>
    /// curCVlist changes only when isList is true and a view is passed. The id fields are set
    /// before the table lookup, so a missing row leaves the ids updated while the name, price,
    /// colours and description stay from the previous carrier. Example: 3 skill points gives text
    /// 5011 followed by " 3".
    /// </summary>
    public void SetInfoShow(S2CAirCraftCarrier cvInfo, bool isList, CVList cvList = null)
    {
        if (isList)
        {
            if (cvList != null)
            {
                curCVlist = cvList;
            }
        }
       
        curCVProduceId = cvInfo.produceId;
        curCVInfoId = cvInfo.infoId;
        curCVFormatinoId = cvInfo.formationId;
        curCVLine = ExlDataMgr.CVData.GetRowById(cvInfo.infoId);

        if (curCVLine == null)
        {
            return;
        }
        else {
            curCVNameStr = ExlDataMgr.GetTranslation(curCVLine.GetRowField(ExlField_CVData.CVName).ToString());
            curSellPriceStr = (int)curCVLine.GetRowField(ExlField_CVData.CVSale);
            curCVQuality = (int)curCVLine.GetRowField(ExlField_CVData.CVQuality);
            SetLv(curCVQuality);
            StrengthenBtnLabel.text = ExlDataMgr.GetText(5011) + " " + cvInfo.skillPoint.ToString();
            CVDesObj.Init(cvInfo);
        }
    }

    /// <summary>
    /// Qualities 2 to 5 each apply a fixed palette to the backdrop, the CVSortSpColor pin and base,
    /// and both small backgrounds. Any other value leaves the colours unchanged.
    /// </summary>
    private void SetLv(int lv)
    {
        if (lv == 2)
        {
            CVPinZhiDi.color = new Color32(24, 141, 4, 255);
            CVPinZhiDiFun.SetPinColor(new Color32(109, 246, 60, 255));
            CVPinZhiDiFun.SetDiColor(new Color32(99, 219, 52, 255));
            CVPinZhiBgXiao1.color = new Color32(58, 255, 87, 255);
            CVPinZhiBgXiao2.color = new Color32(58, 255, 87, 255);
        }
        if (lv == 3)
        {
            CVPinZhiDi.color = new Color32(16, 97, 173, 255);
            CVPinZhiDiFun.SetPinColor(new Color32(105, 200, 246, 255));
            CVPinZhiDiFun.SetDiColor(new Color32(15, 146, 255, 255));
            CVPinZhiBgXiao1.color = new Color32(96, 222, 255, 255);
            CVPinZhiBgXiao2.color = new Color32(96, 222, 255, 255);
        }
        if (lv == 4)
        {
            CVPinZhiDi.color = new Color32(137, 31, 130, 255);
            CVPinZhiDiFun.SetPinColor(new Color32(243, 105, 246, 255));
            CVPinZhiDiFun.SetDiColor(new Color32(255, 68, 250, 255));
            CVPinZhiBgXiao1.color = new Color32(255, 0, 237, 255);
            CVPinZhiBgXiao2.color = new Color32(255, 0, 237, 255);
        }
        if (lv == 5)
        {
            CVPinZhiDi.color = new Color32(212, 75, 0, 255);
            CVPinZhiDiFun.SetPinColor(new Color32(255, 142, 0, 255));
            CVPinZhiDiFun.SetDiColor(new Color32(214, 66, 0, 255));
            CVPinZhiBgXiao1.color = new Color32(255, 181, 49, 255);
            CVPinZhiBgXiao2.color = new Color32(255, 181, 49, 255);
        }
    }



    public void ShowDes()
    {
        if (CVDesObj != null)
        {
            CVDesObj.SetDesActive(true);
        }
    }
    public void HideDes()
    {
        if (CVDesObj != null)
        {
            CVDesObj.SetDesActive(false);
        }
    }

    /// <summary>
    /// Each tab handler sets together the radio states, ChangeRadioButton (0 for the selected tab,
    /// 1 for the others), panel visibility and the three isClick flags. OnClickResearchBtn reads
    /// those flags to restore the previous tab.
    /// </summary>
    public void OnClickBaseBtn()
    {
        CVBaseBtn.GetComponent<UIRadioButton>().Set(true);
        CVResearchBtn.GetComponent<UIRadioButton>().Set(false);
        CVUpdateBtn.GetComponent<UIRadioButton>().Set(false);
        SetCVRTipsClose();

        BaseBottomBtn.SetActive(true);
        BaseBottomBg.SetActive(false);
        ResearchBottomLab.gameObject.SetActive(false);

        Singleton<Game>.Instance.ChangeRadioButton(0, CVBaseBtn);
        Singleton<Game>.Instance.ChangeRadioButton(1, CVResearchBtn);
        Singleton<Game>.Instance.ChangeRadioButton(1, CVUpdateBtn);

        CVBasePanel.SetActive(true);
        CVBaseSpritePanel.SetActive(true);
        CVResearchPanel.SetActive(false);
        CVUpdatePanel.SetActive(false);

        isClickBaseBtn = true;
        isClickResearchBtn = false;
        isClickUpdateBtn = false;

    }
    /// <summary>
    /// Opens only when CheckBuildOpen(89) passes. Otherwise it pushes a message and restores the
    /// radio states from the flags, leaving the panels as they were.
    /// </summary>
    public void OnClickResearchBtn()
    {
        if (!CheckBuildOpen(89))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127006);
            if (isClickBaseBtn)
            {
                CVBaseBtn.GetComponent<UIRadioButton>().Set(true);
            }
            CVResearchBtn.GetComponent<UIRadioButton>().Set(false);
            if (isClickUpdateBtn)
            {
                CVUpdateBtn.GetComponent<UIRadioButton>().Set(true);
            }

            return;
        }
        OnClickResearchBtn1();
    }

    /// <summary>
    /// Builds the list on the first visit after each enable; later visits close tips and
    /// reposition. It then schedules relayout at 0.22 s, the scroll reset at 0.3 s and the guide
    /// notification at 0.5 s, in that order.
    /// </summary>
    private void OnClickResearchBtn1()
    {
        CVBaseBtn.GetComponent<UIRadioButton>().Set(false);
        CVResearchBtn.GetComponent<UIRadioButton>().Set(true);
        CVUpdateBtn.GetComponent<UIRadioButton>().Set(false);
        if (isFrist)
        {
            InitCVResearch();
            isFrist = false;
        }
        else
        {
            SetCVRTipsClose();
            RefreshCVPiece();
        }

        BaseBottomBtn.SetActive(false);
        BaseBottomBg.SetActive(true);
        ResearchBottomLab.gameObject.SetActive(true);

        CVBasePanel.SetActive(false);
        CVBaseSpritePanel.SetActive(false);
        CVResearchPanel.SetActive(true);
        CVUpdatePanel.SetActive(false);

        isClickBaseBtn = false;
        isClickResearchBtn = true;
        isClickUpdateBtn = false;

        Singleton<Game>.Instance.ChangeRadioButton(1, CVBaseBtn);
        Singleton<Game>.Instance.ChangeRadioButton(0, CVResearchBtn);
        Singleton<Game>.Instance.ChangeRadioButton(1, CVUpdateBtn);

        Invoke("RefreshCVPiece", 0.22f);
        Invoke("SetDragAmount", 0.3f);
        Invoke("SendToGuide", 0.5f);

    }



    /// <summary>
    /// Returns true when building id 1 has a level at least equal to the config row's Arg2 and is
    /// unlocked. A missing config row gives false. Example: Arg2 "5" with an unlocked level-5
    /// building gives true. int.Parse throws on non-numeric Arg2. The threshold is kept in _level.
    /// </summary>
    private bool CheckBuildOpen(int configId)
    {
        S2CBuildingInfo buildInfo = null;
        bool isOpen = false;
        ExlRow GameConfigLine = ExlDataMgr.GameConfig.GetRowById(configId);
        if (GameConfigLine != null)
        {
            _level = int.Parse(GameConfigLine.GetRowField(ExlField_GameConfig.Arg2).ToString());
            buildInfo = Game.CityMgr.GetBuildingInfoById(1);
            if (buildInfo.level >= _level && buildInfo.unlock > 0)
            {
                isOpen = true;
            }
        }
        return isOpen;
    }


    /// <summary>
    /// Apart from switching tabs, this hides the description and guide finger, tells the guide
    /// system, and swaps the first weak guide for the second.
    /// </summary>
    public void OnClickUpdateBtn()
    {
        CVBaseBtn.GetComponent<UIRadioButton>().Set(false);
        CVResearchBtn.GetComponent<UIRadioButton>().Set(false);
        CVUpdateBtn.GetComponent<UIRadioButton>().Set(true);

        InitUpgrade();

        if (CVDesObj != null)
        {
            CVDesObj.SetDesActive(false);
        }

        BaseBottomBtn.SetActive(false);
        BaseBottomBg.SetActive(true);
        ResearchBottomLab.gameObject.SetActive(false);

        Singleton<Game>.Instance.ChangeRadioButton(1, CVBaseBtn);
        Singleton<Game>.Instance.ChangeRadioButton(1, CVResearchBtn);
        Singleton<Game>.Instance.ChangeRadioButton(0, CVUpdateBtn);

        isClickBaseBtn = false;
        isClickResearchBtn = false;
        isClickUpdateBtn = true;

        CVBasePanel.SetActive(false);
        CVBaseSpritePanel.SetActive(false);
        CVResearchPanel.SetActive(false);
        CVUpdatePanel.SetActive(true);
        Game.C2CGuide();
        CVBaseBtn.GetComponent<UIRadioButton>().Set(false);
        SetGuide(false);
        WorldUIMain.Instance.HideWeakGuide();
        WorldUIMain.Instance.OpenSecondWeakGuide();
    }

    /// <summary>
    /// Loads the carrier at key-1 into CVListObj2 and moves both views with codes 1 and 2. If that
    /// key is missing, it tries key-2 with the codes swapped. With -100 from GetIndex, neither key
    /// exists and nothing moves.
    /// </summary>
    public void OnClickLeft()
    {
        int tIndex = GetIndex();

        if (Children.ContainsKey(tIndex - 1))
        {
            if (CVListObj2.transform.localPosition.x > -340 || CVListObj2.transform.localPosition.x < 340)
            {
                CVListObj2.Init(Children[tIndex - 1], tIndex - 1);
                CVListObj2.Move(1);
                CVListObj1.Move(2);
            }
        }
        else if (Children.ContainsKey(tIndex - 2))
        {
            if (CVListObj2.transform.localPosition.x > -340 || CVListObj2.transform.localPosition.x < 340)
            {
                CVListObj2.Init(Children[tIndex - 2], tIndex - 2);
                CVListObj2.Move(2);
                CVListObj1.Move(1);
            }
        }
    }

    /// <summary>
    /// Mirrors OnClickLeft with key+1, then key+2. Both branches use move codes 4 and 3.
    /// </summary>
    public void OnClickRight()
    {
        int tIndex = GetIndex();

        if (Children.ContainsKey(tIndex + 1))
        {
            if (CVListObj2.transform.localPosition.x > -340 || CVListObj2.transform.localPosition.x < 340)
            {
                CVListObj2.Init(Children[tIndex + 1], tIndex + 1);
                CVListObj2.Move(4);
                CVListObj1.Move(3);
            }
        }
        else if (Children.ContainsKey(tIndex + 2))
        {
            if (CVListObj2.transform.localPosition.x > -340 || CVListObj2.transform.localPosition.x < 340)
            {
                CVListObj2.Init(Children[tIndex + 2], tIndex + 2);
                CVListObj2.Move(4);
                CVListObj1.Move(3);
            }
        }
    }


    /// <summary>
    /// Moves both views to their start positions with codes 101 and 102 before key 1 is shown
    /// again.
    /// </summary>
    private void ListObjReSet()
    {
        CVListObj1.Move(101);
        CVListObj2.Move(102);
    }

    private void InitPosition()
    {
        if (Children.ContainsKey(1))
        {
        }

    }

    /// <summary>
    /// Returns curIndex of the view whose CVProduceId equals curCVProduceId, checking CVListObj1
    /// first. It returns -100 when neither matches, a value below every Children key.
    /// </summary>
    private int GetIndex()
    {
        if (CVListObj1 != null && CVListObj1.CVProduceId == curCVProduceId)
        {

            return CVListObj1.curIndex;
        }

        if (CVListObj2 != null && CVListObj2.CVProduceId == curCVProduceId)
        {

            return CVListObj2.curIndex;
        }
        return -100;

    }

    /// <summary>
    /// Opens the skill window and passes the current carrier's produce and info ids. The window
    /// must be a CVSkillPanel, because the "as" cast yields null otherwise.
    /// </summary>
    public void OnClickStrengthBtn()
    {
        ComponentBase comp = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVSkillPanel", false);
        CVSkillPanel CVSkillComp = comp as CVSkillPanel;
        CVSkillComp.InitCVSkillTree(curCVProduceId, curCVInfoId);
    }

    /// <summary>
    /// For a known infoId, closes all panels and windows, shows the success panel under
    /// CenterCityUI and pushes a message with the image id. An unknown id only closes the loading
    /// indicator.
    /// </summary>
    private void GetCV(int infoId)
    {
        LittleLoading.Close();
        ExlRow CVLine = ExlDataMgr.CVData.GetRowById(infoId);
        if (CVLine != null)
        {
            WorldUIMain.Instance.CloseAllUIPanel();
            WorldUIMain.Instance.CloseAllWindows();
            GameObject go = GameAssetCache.LoadPrefab("Prefabs/Base/CVGetSuccessPanel") as GameObject;
            GameObject tempGo = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, go);
            tempGo.GetComponent<CVGetSuccessUI>().Init(CVLine);
            Singleton<MessageTotalMgr>.Instance.PushMessage(222, false, CVLine.GetRowField(ExlField_CVData.CVImageID));
        }
    }
    /// <summary>
    /// Waits 0.5 s before deciding; SetGuide2 is called by its name string.
    /// </summary>
    private void SetGuide()
    {
        Invoke("SetGuide2", 0.5f);
    }
    /// <summary>
    /// Shows the finger only when the building level is exactly 2 and UIGuideMgr does not report
    /// ISGuideforExit.
    /// </summary>
    private void SetGuide2()
    {
        int buildLv = BuildInfo.level;
        if (buildLv != 2)
        {
            SetGuide(false);
            return;
        }

        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit())
        {
            SetGuide(false);
            return;
        }
        SetGuide(true);
    }
    /// <summary>
    /// Does nothing when no finger object is assigned.
    /// </summary>
    private void SetGuide(bool temp)
    {
        if (GuideFingerObj == null)
            return;
        GuideFingerObj.SetActive(temp);
    }
    /// <summary>
    /// Ignores the flag and always hides the finger.
    /// </summary>
    private void CancleGuide(bool temp)
    {
        SetGuide(false);
    }
}
