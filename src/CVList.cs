/*
 * Shows one carrier as a card: name, head texture, quality badge, level, HP bar with a cure
 * button, state label, and three plane slots, each with a level label, a quality-colored frame and
 * a row of star sprites. Init reads the carrier's table row, fills the static parts and places the
 * panels, then calls UpdateCV, which is public and can also run on its own. UpdateCV refreshes the
 * live values, rebuilds the command total with the row's boosts, redraws the plane slots and
 * schedules LaterCVInfo. While auto-health is on, Update redraws the HP text and bar once a
 * second. Move slides the card with a tween, and the slot and cure buttons open windows fed with
 * the state kept here.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class CVList : MonoBehaviour
{
    [HideInInspector]
    public int CVId;
    [HideInInspector]
    public int CVProduceId;
    [HideInInspector]
    public int CVBianduiId = -1;
    [HideInInspector]
    public int curIndex = -1;

    public UILabel CVNameLabel;
    public UITexture CVHeadTexture;
    public UISprite CVPinZhiSpr;
    public UISprite CVPinZhiDi;
    public UISprite CVBianduiSpr;
    public UILabel CVStateLabel;

    public UILabel CurLvLabel;
    public UILabel CurHpValueLab;
    public UISlider CurHpSlider;
    public UISprite CurHpSliderBgSpr;
    public UIButton CureAddHpBtn;

    public GameObject CVPanel;
    public GameObject CVHPPanel;
    public GameObject PlaneLineObj;
    public GameObject PlaneInfoObj;

    public UITexture Plane1_Head;
    public UILabel Plane1_Lv;
    public GameObject Plane1_Null;
    public UISprite Plane1_Kuang;
    public GameObject Plane1StarLv;

    public UITexture Plane2_Head;
    public UILabel Plane2_Lv;
    public GameObject Plane2_Null;
    public UISprite Plane2_Kuang;
    public GameObject Plane2StarLv;

    public UITexture Plane3_Head;
    public UILabel Plane3_Lv;
    public GameObject Plane3_Null;
    public UISprite Plane3_Kuang;
    public GameObject Plane3StarLv;

    public TweenPosition Tp;
    public UIScrollView ScrollViewPanel;

    /// <summary>
    /// Horizontal offsets of ±640 that Move uses as the start and end points of the slide tween.
    /// </summary>
    private Vector3 Left = new Vector3(-640, 0, 0);
    private Vector3 Center = new Vector3(0, 0, 0);
    private Vector3 Right = new Vector3(640, 0, 0);

    /// <summary>
    /// Set only by Init and handed to CVBaseUI; tempCVInfo below is the object from the latest
    /// UpdateCV, which Update reads every tick.
    /// </summary>
    private S2CAirCraftCarrier tempCV;
    private S2CAirCraftCarrier tempCVInfo;
    private ExlRow templine;
    private GameObject starSprPrefab;
    private int quality;
    /// <summary>
    /// Set from Init's openType: 1 lets Init move the panels with SortTable and makes ShowDes go to
    /// CVBaseUI, while 2 makes ShowDes go to CVMainCityPanel.
    /// </summary>
    private int curOpenType;
    private int _level;

    private int curCVLv;
    private long curCVExp;
    private int curPinZhi = -1;
    private int curCVProduceId = -1;
    private string detailStr;
    private Texture bannerTexture;

    //CV血量的相关
    private int maxHp;
    private int curCVHealth;
    /// <summary>
    /// Seconds of real time between two HP redraws in Update.
    /// </summary>
    private float delayFormatTime = 1f;

    private int curCVState = -1;
    private int curCVTotalZhiHuiLi;
    /// <summary>
    /// Turned on or off by UpdateCV from the carrier state and turned off by Update once HP is full
    /// and needTime is -1.
    /// </summary>
    private bool isInAutoHealth = false;
    private int curRecoverHP;
    private float nextFormatTime;

    //飞机信息的相关
    private Dictionary<int, PBPlaneInfo> currentPlaneDic = new Dictionary<int, PBPlaneInfo>();
    private PBPlaneInfo plane1_Info = new PBPlaneInfo();
    private PBPlaneInfo plane2_Info = new PBPlaneInfo();
    private PBPlaneInfo plane3_Info = new PBPlaneInfo();
    /// <summary>
    /// Pool of star sprites shared by all three slot holders; GetFreeStarSpr reuses inactive
    /// entries before instantiating new ones.
    /// </summary>
    private List<GameObject> totalSpr = new List<GameObject>();

    /// <summary>
    /// Adds empty entries for grids 1 to 3 only if they are missing, so slots that SetPlaneGrid
    /// already filled in an earlier Init are kept, and the button handlers can index grids 1 to 3
    /// directly.
    /// </summary>
    void Start()
    {
        if (!currentPlaneDic.ContainsKey(1))
            currentPlaneDic.Add(1, plane1_Info);

        if (!currentPlaneDic.ContainsKey(2))
            currentPlaneDic.Add(2, plane2_Info);

        if (!currentPlaneDic.ContainsKey(3))
            currentPlaneDic.Add(3, plane3_Info);
    }

    /// <summary>
    /// Must run before the card is used, since it sets templine, which SetAddProfileValue needs for
    /// the boosts, and the quality that SetLv reads. Fields are filled before UpdateCV, and the
    /// layout step comes after it.
    /// </summary>
    public void Init(S2CAirCraftCarrier cv, int index = -1, int openType = 1)
    {
        curOpenType = openType;
        curIndex = index;
        tempCV = cv;
        ExlRow line = ExlDataMgr.CVData.GetRowById(cv.infoId);
        templine = line;

        if(starSprPrefab == null)
            starSprPrefab = GameAssetCache.LoadPrefab("Prefabs/Factory/AirPlaneStarspr", false, true) as GameObject;

        CVId = cv.infoId;
        CVProduceId = cv.produceId;
        // Reset to white first, so a quality outside 2 to 5 leaves a plain background instead of
        // the color from an earlier carrier.
        CVPinZhiDi.color = Color.white;

        if (line != null)
        {
            CVNameLabel.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_CVData.CVName).ToString());

            string BodyRes = line.GetRowField(ExlField_CVData.BodyRes).ToString();
            CVHeadTexture.mainTexture = GameAssetCache.LoadTexture(BodyRes);

            detailStr = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_CVData.CVDescription).ToString());
            
            quality = int.Parse(line.GetRowField(ExlField_CVData.CVQuality).ToString());

            // SetLv chooses its branch from the quality field set on the line above.
            SetLv(quality);

            CVNameLabel.color = Game.DockMgr.GetQualityColor(quality);
        }

        UpdateCV(cv);

        //如果机场解锁的话默认显示飞机信息+CV信息 如果没有解锁的话默认显示CV信息
        if (Game.CityMgr.ChechUnlockByType(BuildingType.AircraftFactory))
        {
            PlaneLineObj.SetActive(true);
            PlaneInfoObj.SetActive(true);

            if(curOpenType == 1)
                SortTable(true);
        }
        else
        {
            PlaneLineObj.SetActive(false);
            PlaneInfoObj.SetActive(false);

            if (curOpenType == 1)
                SortTable(false);
        }

        if (CVBaseUI.Instane != null)
            CVBaseUI.Instane.SetInfoShow(tempCV, true, this);

        // Turning the object off and on again makes Unity run OnDisable and OnEnable on its
        // components, so they pick up the new values.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Refreshes every live value from newCV. It is also the only place that turns auto-health on,
    /// so a card stays static after HP fills until this runs again.
    /// </summary>
    public void UpdateCV(S2CAirCraftCarrier newCV)
    {
        tempCVInfo = newCV;
        curCVProduceId = newCV.produceId;
        curCVLv = newCV.level;
        CurLvLabel.text = ExlDataMgr.GetText(2000173) + curCVLv;

        CurHpSliderBgSpr.spriteName = "MT-hangmuxuetiao_lv";
        curCVHealth = newCV.currentHp;
        // maxHp comes from the table for this infoId and level, not from the message. The slider
        // is current over max, so 1500 of 2000 gives 0.75.
        maxHp = ExlField_CVData.GetHpRealValue(newCV.infoId, curCVLv);
        CurHpValueLab.text = ExlDataMgr.GetText(4906) + ": " + GameCoinUtil.ToQianFenHaoString(curCVHealth) + " / " + GameCoinUtil.ToQianFenHaoString(maxHp);
        CurHpSlider.value = curCVHealth * 1f / (maxHp * 1f);
        curCVState = newCV.state;

        // States 2, 4 and 5 stop the per-second HP redraw and states 0, 1 and 3 start it; any
        // other value keeps the flag from the last call.
        if (curCVState == 2 || curCVState == 4 || curCVState == 5)
            isInAutoHealth = false;
        else if(curCVState == 0 || curCVState == 1 || curCVState == 3)
            isInAutoHealth = true;

        // The cure button shows only while HP is below max and the state is not 4. The bar
        // background keeps its default sprite unless the state is also 3.
        CureAddHpBtn.gameObject.SetActive(false);
        if (curCVHealth < maxHp && curCVState != 4)
        {
            CureAddHpBtn.gameObject.SetActive(true);
            if(curCVState == 3)
                CurHpSliderBgSpr.spriteName = "MT-hangmuxuetiao";
        }

        //指挥数
        int tempZhiHuiLV = ExlField_CVData.GetCommandRealValue(newCV.infoId, newCV.level);
        // This replaces the stored total with the base command value, and the boosts are then
        // added once, so the total passed to the deploy window is the same on every call.
        this.curCVTotalZhiHuiLi = tempZhiHuiLV;
        SetAddProfileValue();

        curCVExp = newCV.exp;

        CVBianduiId = newCV.formationId;
        if (CVStateLabel != null)
        {
            CVStateLabel.gameObject.SetActive(true);
            CVStateLabel.text = Game.CVMgr.GetStateLabelText(newCV.state);
            CVStateLabel.color = Game.CVMgr.GetStateLabelColor(newCV.state);
        }

        SetPlaneGrid(newCV.battlePlane);

        // Each call schedules one more delayed LaterCVInfo, so several calls within 0.3 seconds
        // produce several callbacks.
        Invoke("LaterCVInfo", 0.3f);
    }

    void LaterCVInfo()
    {
        if (CVBaseUI.Instane != null)
        {
            CVBaseUI.Instane.LaterInitCVInfo(gameObject);
        }
    }

    /// <summary>
    /// Uses realtimeSinceStartup, so the one-second throttle runs at the same speed whatever
    /// Time.timeScale is.
    /// </summary>
    void Update()
    {
        if (isInAutoHealth && Time.realtimeSinceStartup > nextFormatTime)
        {
            nextFormatTime = Time.realtimeSinceStartup + delayFormatTime;

            // Re-reads currentHp from the object stored by the last UpdateCV; maxHp is not
            // recomputed here.
            curRecoverHP = tempCVInfo.currentHp;

            // Only when HP has reached max and needTime is -1 does the loop stop and reset the
            // button and bar sprite. At full HP with any other needTime, the redraw goes on.
            if (maxHp - curRecoverHP <= 0 && tempCVInfo.needTime == -1)
            {
                CureAddHpBtn.gameObject.SetActive(false);
                CurHpValueLab.text = ExlDataMgr.GetText(4906) + ": " + GameCoinUtil.ToQianFenHaoString(curRecoverHP) + " / " + GameCoinUtil.ToQianFenHaoString(maxHp);
                CurHpSliderBgSpr.spriteName = "MT-hangmuxuetiao_lv";
                isInAutoHealth = false;
                return;
            }

            //这里加上如果是治疗中的状态的话 显示的时间
            if (curCVState == 3)
            {
                // Remaining time is the missing HP divided by Arg1 of config row 73, using integer
                // division: max 2000, current 1500 and an Arg1 of 10 give 50, which goes to the
                // time formatter.
                int tempTime = (maxHp - curRecoverHP) / int.Parse(ExlField_GameConfig.GetArg1(73));
                CurHpValueLab.text = string.Format(ExlDataMgr.GetText(5019), DateTimeExtend.ToSmartTimeFormatString(tempTime));
            }
            else
            {
                CurHpValueLab.text = ExlDataMgr.GetText(4906) + ": " + GameCoinUtil.ToQianFenHaoString(curRecoverHP) + " / " + GameCoinUtil.ToQianFenHaoString(maxHp);
            }
            CurHpSlider.value = curRecoverHP * 1f / (maxHp * 1f);
        }
    }

    /// <summary>
    /// Sets only the local y of the three panels and keeps x and z. With isActive the values are
    /// -226, -380 and -240; without it they are -270, -300 and -269.
    /// </summary>
    void SortTable(bool isActive)
    {
        if (isActive)
        {
            if (CVPanel != null)
            {
                Vector3 tempVector3 = CVPanel.transform.localPosition;
                Vector3 tempNewVector3 = new Vector3(tempVector3.x, -226, CVPanel.transform.localPosition.z);
                CVPanel.transform.localPosition = tempNewVector3;
            }

            if (CVHPPanel != null)
            {
                Vector3 tempVector3 = CVHPPanel.transform.localPosition;
                Vector3 tempNewVector3 = new Vector3(tempVector3.x, -380, CVHPPanel.transform.localPosition.z);
                CVHPPanel.transform.localPosition = tempNewVector3;
            }

            if(PlaneInfoObj != null)
            {
                Vector3 tempVector3 = PlaneInfoObj.transform.localPosition;
                Vector3 tempNewVector3 = new Vector3(tempVector3.x, -240, PlaneInfoObj.transform.localPosition.z);
                PlaneInfoObj.transform.localPosition = tempNewVector3;
            }
        }
        else
        {
            if (CVPanel != null)
            {
                Vector3 tempVector3 = CVPanel.transform.localPosition;
                Vector3 tempNewVector3 = new Vector3(tempVector3.x, -270, CVPanel.transform.localPosition.z);
                CVPanel.transform.localPosition = tempNewVector3;
            }

            if (CVHPPanel != null)
            {
                Vector3 tempVector3 = CVHPPanel.transform.localPosition;
                Vector3 tempNewVector3 = new Vector3(tempVector3.x, -300, CVHPPanel.transform.localPosition.z);
                CVHPPanel.transform.localPosition = tempNewVector3;
            }

            if (PlaneInfoObj != null)
            {
                Vector3 tempVector3 = PlaneInfoObj.transform.localPosition;
                Vector3 tempNewVector3 = new Vector3(tempVector3.x, -269, PlaneInfoObj.transform.localPosition.z);
                PlaneInfoObj.transform.localPosition = tempNewVector3;
            }
        }
    }

    //计算技能产生额外加成的数值
    void SetAddProfileValue()
    {
        if (templine != null)
        {
            int tempSpecialBoostId_1 = (int)(templine.GetRowField(ExlField_CVData.SpecialBoostID_1));
            // A slot id of -1 or of 200 and above is skipped. A missing RoleBoosts row leaves the
            // attribute id at 0, which AddValueByAttId ignores.
            if (tempSpecialBoostId_1 != -1 && tempSpecialBoostId_1 < 200)
            {
                ExlRow tempExlRow = ExlDataMgr.RoleBoosts.GetRowById(tempSpecialBoostId_1);
                int tempId = 0;
                if (tempExlRow != null)
                {
                    tempId = (int)(tempExlRow.GetRowField(ExlField_RoleBoosts.AttributeID));
                }
                int tempBoost = (int)(templine.GetRowField(ExlField_CVData.SpecialBoostVal_1));

                AddValueByAttId(tempId, tempBoost);
            }

            int tempSpecialBoostId_2 = (int)(templine.GetRowField(ExlField_CVData.SpecialBoostID_2));
            if (tempSpecialBoostId_2 != -1 && tempSpecialBoostId_2 < 200)
            {
                ExlRow tempExlRow = ExlDataMgr.RoleBoosts.GetRowById(tempSpecialBoostId_2);
                int tempId = 0;
                if (tempExlRow != null)
                {
                    tempId = (int)(tempExlRow.GetRowField(ExlField_RoleBoosts.AttributeID));
                }
                int tempBoost = (int)(templine.GetRowField(ExlField_CVData.SpecialBoostVal_2));

                AddValueByAttId(tempId, tempBoost);
            }

            int tempSpecialBoostId_3 = (int)(templine.GetRowField(ExlField_CVData.SpecialBoostID_3));
            if (tempSpecialBoostId_3 != -1 && tempSpecialBoostId_3 < 200)
            {
                ExlRow tempExlRow = ExlDataMgr.RoleBoosts.GetRowById(tempSpecialBoostId_3);
                int tempId = 0;
                if (tempExlRow != null)
                {
                    tempId = (int)(tempExlRow.GetRowField(ExlField_RoleBoosts.AttributeID));
                }
                int tempBoost = (int)(templine.GetRowField(ExlField_CVData.SpecialBoostVal_3));

                AddValueByAttId(tempId, tempBoost);
            }
        }
    }
    
    //动画移动
    public void Move(int state)
    {
        if (Tp == null)
            return;

        switch (state)
        {
            case 1:
                Tp.from = Left;
                Tp.to = Center;
                Tp.callWhenFinished = "MoveOver";
                break;
            case 2:
                Tp.from = Center;
                Tp.to = Right;
                Tp.callWhenFinished = "MoveOverOther";
                break;
            case 3:
                Tp.from = Center;
                Tp.to = Left;
                Tp.callWhenFinished = "MoveOverOther";
                break;
            case 4:
                Tp.from = Right;
                Tp.to = Center;
                Tp.callWhenFinished = "MoveOver";
                break;
            case 101:
                Tp.from = Center;
                Tp.to = Center;
                Tp.callWhenFinished = "MoveOver";
                break;
            case 102:
                Tp.from = Right;
                Tp.to = Right;
                Tp.callWhenFinished = "MoveOver";
                break;
        }

        // Any state outside the switch keeps the from, to and callback values of the last call.
        // BackPanel is opened here and closed again in both finish callbacks.
        BackPanel.Open();
        // The tween finds the callback by name on this object, so MoveOver and MoveOverOther must
        // keep their names.
        Tp.eventReceiver = gameObject;
        Tp.ResetToBeginning();
        Tp.PlayForward();
    }

    void MoveOver()
    {
        BackPanel.Close();
        // Turning the object off and on again re-runs OnDisable and OnEnable after the slide-in.
        gameObject.SetActive(false);
        gameObject.SetActive(true);

        if (!gameObject.activeSelf)
            gameObject.SetActive(true);
    }

    void MoveOverOther()
    {
        BackPanel.Close();
        if (gameObject.activeSelf)
            gameObject.SetActive(false);
    }

    /// <summary>
    /// Only attribute 11 changes the total. For example, a base of 100 with two boosts of attribute
    /// 11 worth 20 and 5 ends at 125, and boosts of any other attribute add nothing.
    /// </summary>
    void AddValueByAttId(int attributeId, int val)
    {
        switch (attributeId)
        {
            case 11:
                curCVTotalZhiHuiLi += val;
                break;
        }
    }

    /// <summary>
    /// Merges the list into currentPlaneDic by gridId. A null info is stored as a new entry with
    /// plane_id 0, and grids missing from the list keep their earlier entries.
    /// </summary>
    void SetPlaneGrid(List<PBIntPlaneInfo> planegrid)
    {
        foreach (PBIntPlaneInfo temp in planegrid)
        {
            if (temp.info != null)
            {
                if (currentPlaneDic.ContainsKey(temp.gridId))
                {
                    currentPlaneDic[temp.gridId] = temp.info;
                }
                else
                {
                    currentPlaneDic.Add(temp.gridId, temp.info);
                }
            }
            else
            {
                PBPlaneInfo tempNullPlaneInfo = new PBPlaneInfo();
                tempNullPlaneInfo.plane_id = 0;
                currentPlaneDic[temp.gridId] = tempNullPlaneInfo;
            }
        }

        // All three slots are first reset to the empty look, and each slot is then filled in only
        // if its grid holds a plane that has an AirPlane row.
        Plane1_Lv.gameObject.SetActive(false);
        Plane2_Lv.gameObject.SetActive(false);
        Plane3_Lv.gameObject.SetActive(false);

        
        Plane1_Head.mainTexture = GameAssetCache.LoadTexture("a0");
        Plane2_Head.mainTexture = GameAssetCache.LoadTexture("a0");
        Plane3_Head.mainTexture = GameAssetCache.LoadTexture("a0");

        Plane1_Kuang.color = Color.white;
        Plane1_Null.SetActive(true);

        Plane2_Kuang.color = Color.white;
        Plane2_Null.SetActive(true);

        Plane3_Kuang.color = Color.white;
        Plane3_Null.SetActive(true);

        if (currentPlaneDic.ContainsKey(1))
        {
            if (currentPlaneDic[1].plane_id != 0)
            {
                // The slot info now points to the dictionary entry, so the deploy button gets the
                // same data for this slot.
                plane1_Info = currentPlaneDic[1];
                ExlRow tempExlRow = ExlDataMgr.AirPlane.GetRowById(plane1_Info.plane_id);
                if (tempExlRow != null)
                {
                    int quality = (int)(tempExlRow.GetRowField(ExlField_AirPlane.PlaneQuality));

                    Plane1_Head.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetRes(plane1_Info.plane_id));
                    Plane1_Lv.gameObject.SetActive(true);
                    Plane1_Lv.text = ExlDataMgr.GetText(2000173) + currentPlaneDic[1].level;
                    Plane1_Lv.color = AirItemList.GetqualityLineIcon(quality);
                    Plane1_Kuang.color = AirItemList.GetqualityLineIcon((int)(tempExlRow.GetRowField(ExlField_AirPlane.PlaneQuality)));
                    Plane1_Null.SetActive(false);

                    int tempQuality = (int)(tempExlRow.GetRowField(ExlField_AirPlane.PlaneStart));
                    SetPlaneStar(1, tempQuality);
                }
            }
            else
            {
                // An empty slot gets a new blank info, which the deploy button passes on when the
                // dictionary entry has plane_id 0.
                plane1_Info = new PBPlaneInfo();
                Plane1_Null.SetActive(true);
                Plane1_Lv.gameObject.SetActive(false);
                Plane1_Head.mainTexture = GameAssetCache.LoadTexture("null");
                Plane1_Kuang.color = Color.white;

                if (Plane1StarLv.transform.childCount > 0)
                {
                    NGUITools.ClearChildren(Plane1StarLv.transform);
                }
            }
        }

        if (currentPlaneDic.ContainsKey(2))
        {
            if (currentPlaneDic[2].plane_id != 0)
            {
                plane2_Info = currentPlaneDic[2];
                ExlRow tempExlRow = ExlDataMgr.AirPlane.GetRowById(plane2_Info.plane_id);
                if (tempExlRow != null)
                {
                    int quality = (int)(tempExlRow.GetRowField(ExlField_AirPlane.PlaneQuality));

                    Plane2_Head.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetRes(plane2_Info.plane_id));
                    Plane2_Lv.gameObject.SetActive(true);
                    Plane2_Lv.text = ExlDataMgr.GetText(2000173) + currentPlaneDic[2].level;
                    Plane2_Lv.color = AirItemList.GetqualityLineIcon(quality);
                    Plane2_Kuang.color = AirItemList.GetqualityLineIcon((int)(tempExlRow.GetRowField(ExlField_AirPlane.PlaneQuality)));
                    Plane2_Null.SetActive(false);

                    int tempQuality = (int)(tempExlRow.GetRowField(ExlField_AirPlane.PlaneStart));
                    SetPlaneStar(2, tempQuality);
                }
            }
            else
            {
                plane2_Info = new PBPlaneInfo();
                Plane2_Null.SetActive(true);
                Plane2_Lv.gameObject.SetActive(false);
                Plane2_Head.mainTexture = GameAssetCache.LoadTexture("null");
                Plane2_Kuang.color = Color.white;

                if (Plane2StarLv.transform.childCount > 0)
                {
                    NGUITools.ClearChildren(Plane2StarLv.transform);
                }
            }
        }

        if(currentPlaneDic.ContainsKey(3))
        {
            if (currentPlaneDic[3].plane_id != 0)
            {
                plane3_Info = currentPlaneDic[3];
                ExlRow tempExlRow = ExlDataMgr.AirPlane.GetRowById(plane3_Info.plane_id);
                if (tempExlRow != null)
                {
                    int quality = (int)(tempExlRow.GetRowField(ExlField_AirPlane.PlaneQuality));

                    Plane3_Head.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetRes(plane3_Info.plane_id));
                    Plane3_Lv.gameObject.SetActive(true);
                    Plane3_Lv.text = ExlDataMgr.GetText(2000173) + currentPlaneDic[3].level;
                    Plane3_Lv.color = AirItemList.GetqualityLineIcon(quality);
                    Plane3_Kuang.color = AirItemList.GetqualityLineIcon((int)(tempExlRow.GetRowField(ExlField_AirPlane.PlaneQuality)));
                    Plane3_Null.SetActive(false);

                    int tempQuality = (int)(tempExlRow.GetRowField(ExlField_AirPlane.PlaneStart));
                    SetPlaneStar(3, tempQuality);
                }
            }
            else
            {
                plane3_Info = new PBPlaneInfo();
                Plane3_Null.SetActive(true);
                Plane3_Lv.gameObject.SetActive(false);
                Plane3_Head.mainTexture = GameAssetCache.LoadTexture("null");
                Plane3_Kuang.color = Color.white;

                if (Plane3StarLv.transform.childCount > 0)
                {
                    NGUITools.ClearChildren(Plane3StarLv.transform);
                }
            }
        }
    }

    /// <summary>
    /// Hides the holder's current stars, then places qua stars centered on the holder 32 units
    /// apart: x = -16*(qua-1) + j*32, so a qua of 3 gives -32, 0 and 32.
    /// </summary>
    void SetPlaneStar(int grid, int qua)
    {
        if (grid == 1)
        {
            ClearChild(Plane1StarLv);
        }
        else if (grid == 2)
        {
            ClearChild(Plane2StarLv);
        }
        else if (grid == 3)
        {
            ClearChild(Plane3StarLv);
        }

        int j = 0;
        for (int i = 0; i < qua; i++)
        {
            GameObject tempStar = null;
            if (grid == 1)
            {
                tempStar = GetFreeStarSpr(Plane1StarLv);
            }
            else if (grid == 2)
            {
                tempStar = GetFreeStarSpr(Plane2StarLv);
            }
            else if (grid == 3)
            {
                tempStar = GetFreeStarSpr(Plane3StarLv);
            }

            // The local position is set after GetFreeStarSpr reparents the star, so the position
            // kept by the reparent does not matter.
            Vector3 tempvector3 = new Vector3(-16 * (qua - 1) + j * 32, 0, 0);
            tempStar.transform.localPosition = tempvector3;
            j++;
        }
    }

    /// <summary>
    /// Only deactivates the children, which leaves them in totalSpr to be reused by GetFreeStarSpr.
    /// </summary>
    void ClearChild(GameObject parent)
    {
        if (parent == null)
        {
            return;
        }

        for (int i = 0; i < parent.transform.childCount; i++)
        {
            parent.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Looks for any inactive pooled star, whichever holder it is under, and moves it to parent.
    /// Destroyed entries compare equal to null and are skipped. If none is free, it instantiates
    /// the prefab under parent and adds it to the pool.
    /// </summary>
    GameObject GetFreeStarSpr(GameObject parent)
    {
        for (int i = 0; i < totalSpr.Count; i++)
        {
            if (totalSpr[i] != null)
            {
                if (!totalSpr[i].activeSelf)
                {
                    totalSpr[i].SetActive(true);
                    totalSpr[i].transform.parent = parent.transform;
                    return totalSpr[i];
                }
            }
        }

        GameObject mygameobject = NGUITools.AddChild(parent, starSprPrefab);

        totalSpr.Add(mygameobject);

        return mygameobject;
    }

    #region 飞机按钮时间

    /// <summary>
    /// Checks run in order: the factory must be open, and an empty slot also needs
    /// CheckCanDeployPlane. The deploy window then gets grid 1, this carrier's produceId, the slot
    /// data and the command total with boosts.
    /// </summary>
    public void OnClickDeplayPlaneBtn1()
    {
        if (!CheckPlaneFatoryBuildOpen())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127007, false);
            return;
        }

        // A slot that already holds a plane skips the CanDeployPlane check, so it can always be
        // opened once the factory is open.
        if (Plane1_Null.activeSelf && !Game.AirPlaneMgr.CheckCanDeployPlane())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120020, false);
            return;
        }

        ComponentBase CVAirDeployPanel = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVAirDeployPanel");

        // Indexing grid 1 directly relies on Start or SetPlaneGrid having added that key.
        if (currentPlaneDic[1].plane_id != 0)
            (CVAirDeployPanel as CVPlaneDeployUI).Init(1, curCVProduceId, currentPlaneDic[1], curCVTotalZhiHuiLi);
        else
            (CVAirDeployPanel as CVPlaneDeployUI).Init(1, curCVProduceId, plane1_Info, curCVTotalZhiHuiLi);
    }

    /// <summary>
    /// Same flow as the grid 1 handler, for grid 2.
    /// </summary>
    public void OnClickDeplayPlaneBtn2()
    {
        if (!CheckPlaneFatoryBuildOpen())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127007, false);
            return;
        }

        if (Plane2_Null.activeSelf && !Game.AirPlaneMgr.CheckCanDeployPlane())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120020, false);
            return;
        }

        ComponentBase CVAirDeployPanel = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVAirDeployPanel");

        if (currentPlaneDic[2].plane_id != 0)
            (CVAirDeployPanel as CVPlaneDeployUI).Init(2, curCVProduceId, currentPlaneDic[2], curCVTotalZhiHuiLi);
        else
            (CVAirDeployPanel as CVPlaneDeployUI).Init(2, curCVProduceId, plane2_Info, curCVTotalZhiHuiLi);
    }

    /// <summary>
    /// Same flow as the grid 1 handler, for grid 3.
    /// </summary>
    public void OnClickDeplayPlaneBtn3()
    {
        if (!CheckPlaneFatoryBuildOpen())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127007, false);
            return;
        }

        if (Plane3_Null.activeSelf && !Game.AirPlaneMgr.CheckCanDeployPlane())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120020, false);
            return;
        }

        ComponentBase CVAirDeployPanel = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVAirDeployPanel");

        if (currentPlaneDic[3].plane_id != 0)
            (CVAirDeployPanel as CVPlaneDeployUI).Init(3, curCVProduceId, currentPlaneDic[3], curCVTotalZhiHuiLi);
        else
            (CVAirDeployPanel as CVPlaneDeployUI).Init(3, curCVProduceId, plane3_Info, curCVTotalZhiHuiLi);
    }

    /// <summary>
    /// Returns true only when config row 90 exists, building 9 has a level of at least that row's
    /// Arg2 and its unlock is above 0. It also stores the required level in _level.
    /// </summary>
    bool CheckPlaneFatoryBuildOpen()
    {
        S2CBuildingInfo bi = null;
        bool isBuildActive = false;

        ExlRow temprow = ExlDataMgr.GameConfig.GetRowById(90);
        if (temprow != null)
        {
            _level = int.Parse(temprow.GetRowField(ExlField_GameConfig.Arg2).ToString());
            bi = Game.CityMgr.GetBuildingInfoById(9);
            if (bi.level >= _level && bi.unlock > 0)
            {
                isBuildActive = true;
            }
        }

        return isBuildActive;
    }

    #endregion

    /// <summary>
    /// Ids of 0 or less hide the badge, and 1 to 5 choose a sprite. Above 5 the badge is shown with
    /// whatever sprite name it already had.
    /// </summary>
    void setBianDui(int bianduiId)
    {
        if (CVBianduiSpr != null)
            CVBianduiSpr.gameObject.SetActive(true);

        if (bianduiId <= 0)
        {
            if (CVBianduiSpr != null)
                CVBianduiSpr.gameObject.SetActive(false);
        }
        else if (bianduiId == 1)
        {
            if (CVBianduiSpr != null)
                CVBianduiSpr.spriteName = "TY-biandui_1";
        }
        else if (bianduiId == 2)
        {
            if (CVBianduiSpr != null)
                CVBianduiSpr.spriteName = "TY-biandui_2";
        }
        else if (bianduiId == 3)
        {
            if (CVBianduiSpr != null)
                CVBianduiSpr.spriteName = "TY-biandui_3";
        }
        else if (bianduiId == 4)
        {
            if (CVBianduiSpr != null)
                CVBianduiSpr.spriteName = "TY-biandui_4";
        }
        else if (bianduiId == 5)
        {
            if (CVBianduiSpr != null)
                CVBianduiSpr.spriteName = "TY-biandui_5";
        }
    }

    /// <summary>
    /// The branch depends on the quality field, not on lv. Each of qualities 2 to 5 sets a badge
    /// sprite and a background color with alpha 180/255.
    /// </summary>
    void SetLv(int lv)
    {
        if (quality == 2)
        {
            CVPinZhiSpr.spriteName = "TY-pinzhi_C";
            CVPinZhiDi.color = new Color(33.0f / 255.0f, 150.0f / 255.0f, 41.0f / 255.0f, 180.0f / 255.0f); ;
        }

        if (quality == 3)
        {
            CVPinZhiSpr.spriteName = "TY-pinzhi_B";
            CVPinZhiDi.color = new Color(35.0f / 255.0f, 99.0f / 255.0f, 163.0f / 255.0f, 180.0f / 255.0f); ;
        }

        if (quality == 4)
        {
            CVPinZhiSpr.spriteName = "TY-pinzhi_A";
            CVPinZhiDi.color = new Color(185.0f / 255.0f, 55.0f / 255.0f, 188.0f / 255.0f, 180.0f / 255.0f); ;
        }

        if (quality == 5)
        {
            CVPinZhiSpr.spriteName = "TY-pinzhi_S";
            CVPinZhiDi.color = new Color(255.0f / 255.0f, 142.0f / 255.0f, 0.0f / 255.0f, 180.0f / 255.0f); ;
        }
    }

    /// <summary>
    /// The cost is counted in started 60-unit blocks of cure time, at least one, times Arg2 of
    /// config row 73. A time of 150 gives 2 + 1 = 3 blocks, 120 gives 2 and 30 gives 1.
    /// </summary>
    public void OnClickAddHpBtn()
    {
        ComponentBase upCost = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVCureBox");
        int tempCureRate = int.Parse(ExlField_GameConfig.GetArg2(73));
        float tempNeedTime = Game.CVMgr.GetCureTimeById(curCVProduceId);
        int tempNeedCost = 0;
        if (tempNeedTime >= 60)
        {
            int tempCount = (int)(tempNeedTime / 60);
            int tempOff = tempNeedTime % 60 == 0 ? 0 : 1;
            int tempTotalCount = tempCount + tempOff;

            tempNeedCost = tempTotalCount * tempCureRate;
        }
        else
        {
            tempNeedCost = 1 * tempCureRate;
        }

        (upCost as CVCureBox).Init(curCVProduceId, tempNeedCost, templine);
        return;
    }

    /// <summary>
    /// While guide 5 is waiting to exit, only the guide step runs. Otherwise the description goes
    /// to the panel chosen by curOpenType, and an openType other than 1 or 2 shows nothing but
    /// still runs the guide step.
    /// </summary>
    public void ShowDes()
    {
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 5 && UIGuideMgr.Instance.ISGuideforExit())
        {
            Game.C2CGuide();
            return;
        }

        if (curOpenType == 1)
        {
            if (CVBaseUI.Instane != null)
            {
                CVBaseUI.Instane.ShowDes();
            }
        }
        else if (curOpenType == 2)
        {
            if (CVMainCityPanel.Instance != null)
                CVMainCityPanel.Instance.ShowDes();
        }

        Game.C2CGuide();
    }
}
