/*
 * Runs the academy window with three tabs: war skills, develop skills and building upgrade. Init
 * opens the develop tab at once; after 0.1 s, InitStart adds the research queue bar, applies any
 * pending focus skill and refreshes queue effects. Opening a skill tab gathers the SkillType rows
 * of that kind and builds or re-initialises one item per row, a few at once and the rest one per
 * frame from Update. Game events, subscribed only while enabled, re-check every item, show or hide
 * the bottom bar as the science queue starts and ends, and toggle the special effects.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class StrengthenAcademyUI : ComponentBase
{
    public UIScrollView WarSkillPanel;//战争技能列表
    public UIScrollView DevelopSkillPanel;//插件列表
    public GameObject UpPanel;//升级界面

    public GameObject BottomPanel;//队列条状态
    public GameObject WarSkillParent;//战争技能列表
    public GameObject DevelopSkillParent;//插件列表　
    public GameObject WarSkillPic;//战争图片
    public GameObject DevelopPic;//插件图片
    public GameObject SkillBottom;//state = 1 的时候的底下图片
    public GameObject[] Buttons;//Button
    public GameObject AllBg;//全体背景
    public GameObject BoxPanel;//光效时的blockui
    public GameObject Effect;//聚焦效果
    public GameObject ParitcleEffect;//粒子效果

    private net_pb.S2CBuildingInfo info;

    private GameObject AcademySkillListPrefab;

    /// <summary>
    /// Holds every item created under either tab parent. GetSkill searches it by SkillId, so
    /// switching tabs re-initialises existing items instead of instantiating new ones.
    /// </summary>
    List<StrengthenSkillList> SkillsList = new List<StrengthenSkillList>();

    /// <summary>
    /// The SkillType rows of the tab being built, consumed in order by AddOneChild.
    /// </summary>
    List<ExlRow> Lines = new List<ExlRow>();

    QueueTimeBuildList QueueTimeBottom;
    BuildingUpItemList UpGarade;

    private CommonUITitle uiTitle;

    /// <summary>
    /// Set by InitPosition and consumed once by InitPosition2. While it is non-zero, Addchild does
    /// not reset the panel position.
    /// </summary>
    private Int32 NeedBlinkID = 0;//需要聚焦的技能ID

    /// <summary>
    /// How many items Addchild builds at once, when the tab has at least this many rows.
    /// </summary>
    int AddFristNum = 5;

    GameObject Parent;

    /// <summary>
    /// The kind of list currently built (0 none, 1 war, 2 develop). Addchild skips the rebuild for
    /// the same kind, and Init resets it to 0 to force one.
    /// </summary>
    int SkillType = 0;


    bool ShowSpecialEffect = false;

    int State = 0;//1 为战争 2 为开发 3为升级

    /// <summary>
    /// AddByFrame keeps Update calling AddOneChild. FrameNum is the next index into Lines and
    /// AllNum is its size, so adding stops when the two meet.
    /// </summary>
    bool AddByFrame = false;
    int FrameNum = 0;
    int AllNum = 0;

    /// <summary>
    /// Lets the first tab built after Init return the panel to position zero, even if the parent
    /// already has children.
    /// </summary>
    bool MustRefreshPosition = true;

    void Awake()
    {
        Effect.SetActive(false);
        // Loaded once; every skill item is cloned from this prefab.
        AcademySkillListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/LabImproved/StrengthenSkillList", false, true, true);
    }

    /// <summary>
    /// Raised through Game.Instance.ShowEffect while the window is enabled. The flag decides, in
    /// SetSpecialEffect, whether skills with an active research queue show their special effect.
    /// </summary>
    void ShowEffect(bool ifshow)
    {
        ShowSpecialEffect = ifshow;
        if (Effect != null)
        {
            Effect.SetActive(ifshow);
        }
        SetSpecialEffect();
    }

    void Start()
    {
    }

    /// <summary>
    /// Invoked by name 0.1 s after Init, so renaming this method breaks that call without a compile
    /// error.
    /// </summary>
    void InitStart()
    {
        AddQueueTime();

        InitPosition2();
        SetSpecialEffect();
    }

    void AddQueueTime()
    {
        // The bar prefab is instantiated once under this window; later calls only re-initialise it
        // for the science queue.
        if (QueueTimeBottom == null)
        {
            GameObject mGameObject = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeBottomUI", false, true, true);
            GameObject inBottom = NGUITools.AddChild(gameObject, mGameObject);
            QueueTimeBottom = inBottom.GetComponent<QueueTimeBuildList>();
            QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_SCIENCE, 0);
        }
        else
        {
            QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_SCIENCE, 0);
        }
    }

    void OnEnable()
    {
        // Every handler added here is removed in OnDisable. Keep the two lists matched so a hidden
        // window gets no callbacks.
        Game.Instance.AcademySkillUpdate += AcademySkillUpdate;
        Game.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Game.Instance.QueueTimeFinish += OnQueueTimeFinish;
        Game.Instance.ShowEffect += ShowEffect;
        Game.Instance.OnResourceUpdate += ResourceUpdate;

        // Called with no id, this clears any highlight left from an earlier showing.
        SetLightEffect();
    }

    void OnDisable()
    {
        Game.Instance.AcademySkillUpdate -= AcademySkillUpdate;
        Game.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Game.Instance.QueueTimeFinish -= OnQueueTimeFinish;
        Game.Instance.ShowEffect -= ShowEffect;
        Game.Instance.OnResourceUpdate -= ResourceUpdate;
    }

    void QueueTimeUpdate(net_pb.PBQueueTimeInfo qInfo)
    {
        if (qInfo.type == (int)QueueTimeType.QUEUE_SCIENCE)
        {
            // Queue events only affect the two skill tabs; on the upgrade tab (State 3) they are
            // ignored here.
            if (State == 2 || State == 1)
            {
                // SkillBottom stays hidden while a science queue runs and is shown again in
                // OnQueueTimeFinish. This matches the check at the end of both tab methods.
                SkillBottom.SetActive(false);
                AddQueueTime();
                Game.C2CGuide();
                SetSpecialEffect();
            }
        }
    }

    /// <summary>
    /// Resource and skill updates both re-run panduanjiesuo on every created item, including the
    /// items of the hidden tab.
    /// </summary>
    void ResourceUpdate(int type)
    {
        for (int i = 0; i < SkillsList.Count; i++)
        {
            SkillsList[i].panduanjiesuo();
        }
    }

    void OnQueueTimeFinish(QueueTimeType type)
    {
        if (type == QueueTimeType.QUEUE_SCIENCE)
        {
            if (State == 2 || State == 1)
            {
                SkillBottom.SetActive(true);
                if (QueueTimeBottom != null)
                {
                    QueueTimeBottom.Close();
                }
                SetSpecialEffect();
            }
        }
    }

    void AcademySkillUpdate(Int32 id)
    {
        for (int i = 0; i < SkillsList.Count; i++)
        {
            SkillsList[i].panduanjiesuo();
        }
    }

    void Update()
    {
        if (AddByFrame)
        {
            AddOneChild();
        }
    }

    public void Init(net_pb.S2CBuildingInfo info)
    {
        // Resetting these makes the first tab opened below rebuild its list and return to the top.
        MustRefreshPosition = true;
        SkillType = 0;
        this.info = info;

        // The title bar is created once and re-initialised with each building info.
        if (uiTitle == null)
        {
            GameObject m_TilePerfab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle", false, true, true);
            uiTitle = NGUITools.AddChild(gameObject, m_TilePerfab).GetComponent<CommonUITitle>();
        }


        uiTitle.Init(info);
        uiTitle.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("AcademyUI"));

        WorldUIMain.WeakGuideBuildingID = info.type;
        WorldUIMain.Instance.OpenWeakGuide();
        // The develop tab opens immediately. InitStart later switches to the focus skill's tab if
        // InitPosition set one.
        ClickDevelopSkill();
        Invoke("InitStart", 0.1f);
    }

    /// <summary>
    /// Takes effect only when InitPosition2 next runs, which happens from InitStart after Init.
    /// </summary>
    public void InitPosition(int skillID)
    {
        NeedBlinkID = skillID;
        Game.C2CShowEffect(true);
    }

    public void InitPosition2()
    {
        // SkillType 1 picks the war tab and any other value picks the develop tab. The list is
        // then scrolled to the row's SkillPlace and the skill is highlighted; clearing the id
        // makes this run once.
        if (NeedBlinkID != 0)
        {
            ExlRow mAcademy = ExlDataMgr.SkillType.GetRowById(NeedBlinkID);
            if (mAcademy != null)
            {
                if ((int)mAcademy.GetRowField(ExlField_SkillType.SkillType) == 1)//SkillType 1 战争 类型，其他 解锁类型
                {
                    ClickWarSkill();
                }
                else
                {
                    ClickDevelopSkill();
                }

                string mAcademyPlace = mAcademy.GetRowField(ExlField_SkillType.SkillPlace).ToString();
                string[] mAcademy1 = mAcademyPlace.Split(',');
                float PositionY = float.Parse(mAcademy1[1]);
                ChangDragAmount(PositionY);
            }
            SetLightEffect(NeedBlinkID);
            NeedBlinkID = 0;
        }
    }

    //战斗技能列表
    public void ClickWarSkill()
    {
        ParitcleEffect.SetActive(true);
        State = 1;
        WarSkillPanel.gameObject.SetActive(true);
        DevelopSkillPanel.gameObject.SetActive(false);
        UpPanel.SetActive(false);
        BottomPanel.SetActive(true);
        WarSkillPic.SetActive(true);
        DevelopPic.SetActive(false);
        SkillBottom.SetActive(true);
        AddQueueTime();
        // ChangeRadioButton gets 0 for the selected tab and 1 for the others. Buttons needs at
        // least three entries, the third being the upgrade tab.
        Game.Instance.ChangeRadioButton(0, Buttons[0], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Buttons[0].GetComponent<UIRadioButton>().Set(true);
        Buttons[1].GetComponent<UIRadioButton>().Set(false);

        Addchild(WarSkillParent, 1);
        AllBg.SetActive(true);
        WorldUIMain.Instance.OpenSecondWeakGuide();

        // Any running science queue hides SkillBottom; the return only ends the search.
        foreach (net_pb.PBQueueTimeInfo temp in Game.QueTimeMgr.QueueTimeList)
        {
            if (temp.type == (int)QueueTimeType.QUEUE_SCIENCE)
            {
                SkillBottom.SetActive(false);
                return;
            }
        }
    }

    //开发技能列表
    public void ClickDevelopSkill()
    {
        ParitcleEffect.SetActive(true);
        State = 2;
        WarSkillPanel.gameObject.SetActive(false);
        DevelopSkillPanel.gameObject.SetActive(true);
        UpPanel.SetActive(false);
        BottomPanel.SetActive(true);
        WarSkillPic.SetActive(false);
        DevelopPic.SetActive(true);
        SkillBottom.SetActive(true);
        AddQueueTime();
        Game.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Game.Instance.ChangeRadioButton(0, Buttons[1], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Buttons[0].GetComponent<UIRadioButton>().Set(false);
        Buttons[1].GetComponent<UIRadioButton>().Set(true);

        Addchild(DevelopSkillParent, 2);
        AllBg.SetActive(true);
        foreach (net_pb.PBQueueTimeInfo temp in Game.QueTimeMgr.QueueTimeList)
        {
            if (temp.type == (int)QueueTimeType.QUEUE_SCIENCE)
            {
                SkillBottom.SetActive(false);
                return;
            }
        }
    }

    void InitPosition()
    {
        SetSpecialEffect();
    }

    void ReFreshSkill()
    {

        for (int i = 0; i < SkillsList.Count; i++)
        {
            SkillsList[i].panduanjiesuo();
        }
    }

    //升级页面
    public void ClickUpBtn()
    {
        ParitcleEffect.SetActive(false);
        State = 3;

        WarSkillPanel.gameObject.SetActive(false);
        DevelopSkillPanel.gameObject.SetActive(false);
        UpPanel.SetActive(true);
        BottomPanel.SetActive(false);
        WarSkillPic.SetActive(false);
        DevelopPic.SetActive(false);
        SkillBottom.SetActive(false);
        // The upgrade list is created and initialised only while UpPanel is empty, so later visits
        // show it as it was first filled.
        if (UpPanel.transform.childCount == 0)
        {
            AddUpGride();
        }
        if (QueueTimeBottom != null)
        {
            QueueTimeBottom.Close();
        }
        Game.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Game.Instance.ChangeRadioButton(0, Buttons[2], 120);

        AllBg.SetActive(false);
        SetLightEffect();
        WorldUIMain.Instance.HideWeakGuide();
        WorldUIMain.Instance.OpenSecondWeakGuide();
    }

    void Addchild(GameObject parent, int skilltype)
    {
        // Parent is set before the early return, so later AddOneChild calls target the tab being
        // shown.
        Parent = parent;
        if (SkillType == skilltype)
        {
            return;
        }
        SkillType = skilltype;
        if (Lines.Count != 0)
        {
            Lines.Clear();
        }


        FrameNum = 0;

        AddByFrame = true;

        // Rows are scanned from index 0 through GetRowCount inclusive. Null rows are skipped, and
        // only rows whose SkillType equals skilltype are kept.
        for (int i = 0; i <= ExlDataMgr.SkillType.GetRowCount(); i++)
        {
            ExlRow mRace = ExlDataMgr.SkillType.GetRowByIndex(i);
            if (mRace != null && (int)mRace.GetRowField(ExlField_SkillType.SkillType) == skilltype)
            {
                Lines.Add(mRace);
            }
        }
        bool First = true;
        if (Parent.transform.childCount > 0)
        {
            First = false;
        }
        AllNum = Lines.Count;
        // With 12 rows, 5 items are built here and the other 7 one per frame. With 3 rows, none
        // are built here and all come from Update.
        if (AllNum >= AddFristNum)
        {
            for (int i = 0; i < AddFristNum; i++)
            {
                AddOneChild();
            }
        }
        // With a pending focus skill, positioning is left to InitPosition2 and only the war
        // panel's clipping is reset.
        if (NeedBlinkID == 0)
        {
            if (First || MustRefreshPosition)
            {
                MustRefreshPosition = false;
                RefreshPosition();
            }
        }
        else
        {
            WarSkillPanel.ResetClipping();
        }
    }

    void RefreshPosition()
    {
        // Deactivating and reactivating the active panel re-runs its OnDisable and OnEnable before
        // its local position is zeroed.
        if (WarSkillPanel.gameObject.activeSelf)
        {
            WarSkillPanel.gameObject.SetActive(false);
            WarSkillPanel.gameObject.SetActive(true);
            WarSkillPanel.gameObject.transform.localPosition = Vector3.zero;
        }
        if (DevelopSkillPanel.gameObject.activeSelf)
        {
            DevelopSkillPanel.gameObject.SetActive(false);
            DevelopSkillPanel.gameObject.SetActive(true);
            DevelopSkillPanel.gameObject.transform.localPosition = Vector3.zero;
        }
    }

    void AddOneChild()
    {
        // Called once more after the last row; that call stops frame adding and applies the
        // special effects.
        if (FrameNum == AllNum)
        {
            AddByFrame = false;
            InitPosition();
            return;
        }
        ExlRow mRace = Lines[FrameNum];
        Int32 RaceName = (int)mRace.GetRowField(ExlField_SkillType.SkillID);
        // An existing item with the same skill ID is re-initialised rather than duplicated.
        StrengthenSkillList mRaceList = GetSkill(RaceName);
        if (mRaceList == null)
        {
            GameObject mAcademySkillGameObject = NGUITools.AddChild(Parent, AcademySkillListPrefab);
            mAcademySkillGameObject.name = "AcademySkill" + mRace.GetRowField(ExlField_SkillType.SkillID).ToString();

            UIDragScrollView mDragScrollView = mAcademySkillGameObject.GetComponent<UIDragScrollView>();
            StrengthenSkillList mAcademySkill = mAcademySkillGameObject.GetComponent<StrengthenSkillList>();
            SkillsList.Add(mAcademySkill);
            mAcademySkill.InitAcademySkillList(this, mRace);
        }
        else
        {
            mRaceList.InitAcademySkillList(this, mRace);
        }
        FrameNum++;
    }

    void AddUpGride()
    {
        if (UpGarade == null)
        {
            GameObject mUpgradeGameObject = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList", false, true, true);
            GameObject upgrade = NGUITools.AddChild(UpPanel, mUpgradeGameObject);
            UpGarade = upgrade.GetComponent<BuildingUpItemList>();
        }

        // Init runs on every call, using the info stored by the window's Init.
        UpGarade.Init(info, BuildingCreateOrUpgradeState.EUpgrade);

    }

    /// <summary>
    /// Linear search over all created items; returns null when no item has the id.
    /// </summary>
    public StrengthenSkillList GetSkill(int id)
    {
        for (int i = 0; i < SkillsList.Count; i++)
        {
            if (SkillsList[i].SkillId == id)
            {
                return SkillsList[i];
            }
        }
        return null;
    }

    public void ChangDragAmount(float PositionY)
    {
        if (State == 1)
        {
            // War rows step 180 units per place, so PositionY 5 gives 720. Values below 1 give 0,
            // and large values are capped.
            float addAmout = (PositionY - 1) * 180;
            if (addAmout < 0)
            {
                addAmout = 0;
            }
            if (addAmout > 3215)
            {
                addAmout = 3125;
            }

            WarSkillPanel.gameObject.transform.localPosition = new Vector3(0, addAmout, 0);
        }
        else
        {
            // Develop rows step 100 units per place, so PositionY 5 gives 400.
            float addAmout = (PositionY - 1) * 100;
            if (addAmout < 0)
            {
                addAmout = 0;
            }
            if (addAmout > 625)
            {
                addAmout = 615;
            }
            DevelopSkillPanel.gameObject.transform.localPosition = new Vector3(0, addAmout, 0);
        }
    }

    /// <summary>
    /// BoxPanel is shown only while a skill is highlighted, and pressing it clears the highlight.
    /// </summary>
    public void PressBoxPanel()
    {
        SetLightEffect();
    }

    /// <summary>
    /// Highlights the item whose SkillId equals id and turns all others off. The default 0 turns
    /// off every highlight and BoxPanel, unless an item has id 0.
    /// </summary>
    public void SetLightEffect(int id = 0)
    {
        BoxPanel.SetActive(false);
        for (int i = 0; i < SkillsList.Count; i++)
        {
            if (SkillsList[i].SkillId == id)
            {
                SkillsList[i].Effect.SetActive(true);
                BoxPanel.SetActive(true);
            }
            else
            {
                SkillsList[i].Effect.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A skill's special effect is on only while QueueTimeAcademyState reports it and
    /// ShowSpecialEffect is set. A null entry ends the loop and leaves later items unchanged.
    /// </summary>
    void SetSpecialEffect()
    {
        for (int i = 0; i < SkillsList.Count; i++)
        {
            if (SkillsList[i] == null)
            {
                return;
            }
            if (QueueTimeUI.QueueTimeAcademyState(SkillsList[i].SkillId))
            {
                if (ShowSpecialEffect)
                {
                    SkillsList[i].SpecialEffect.SetActive(true);
                }
                else
                {
                    SkillsList[i].SpecialEffect.SetActive(false);
                }
            }
            else
            {
                SkillsList[i].SpecialEffect.SetActive(false);
            }
        }
    }
}
