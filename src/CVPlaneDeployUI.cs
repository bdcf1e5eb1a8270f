/*
 * Runs the deployment window for placing a plane on one grid of a carrier. Init stores the
 * carrier, grid and current plane, then rebuilds the pooled row list from BasePlaneSort. The
 * grid's current plane, if any, goes first, and its copy in the sorted list is skipped. A delayed
 * call then selects the first row. Every row selection calls SetPlaneProductId, which records the
 * chosen produce id and AirPlane row, computes the attack bar target and switches between the OK
 * and discard buttons. OK and discard send C2SArrangePlane after setting isSetDown, and the next
 * carrier update closes the window according to that flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class CVPlaneDeployUI : ComponentBase
{
    #region Unity参数
    public GameObject PlaneParentTable;
    public UILabel PlaneAtkLabel;
    public UILabel PlaneAtkLabel2;
    public UISlider PlaneAtkSlider;
    public UISprite PlaneAtkSliderSpr;

    public GameObject AtkBufferParent;
    public GameObject AddBufferParent;

    public UIButton OkBtn;
    public UIButton DisBtn;

    public UILabel OKLabel;
    public UILabel DisPlaneLabel;

    public GameObject BgObj;
    #endregion

    #region Unity预制
    private GameObject CVPlaneDeployListPre;
    /// <summary>
    /// Rows shown for the current Init, in display order; index 0 is the one InitCenterOn selects.
    /// Cleared and refilled on every Init while the row objects themselves stay in totalList.
    /// </summary>
    public List<CVPlaneDeployList> sortPLaneList = new List<CVPlaneDeployList>();
    /// <summary>
    /// Every row ever created here; GetFreeItem reuses inactive entries before instantiating new
    /// ones.
    /// </summary>
    private List<CVPlaneDeployList> totalList = new List<CVPlaneDeployList>();

    #endregion

    #region 数据
    /// <summary> CV产品ID  </summary>
    private int curCVProduceId;
    /// <summary> 选择的飞机产品ID </summary>
    private int curPlaneProduceId;
    /// <summary> 选择的飞机ID  </summary>
    private int curPlaneId;
    /// <summary> 当前格子的ID  </summary>
    private int curGridId;
    /// <summary> 当前智慧力 </summary>
    private int curZhiHuili;
    /// <summary> curGrid表示当前格子用到的值为-99（等于curGridFlag） </summary>
    private readonly int curGridFlag = -99;

    private string detailStr;
    private GameObject BufferItemPrefab;
    /// <summary>
    /// Pool of buff icons; SetBuff deactivates them all and GetFreeBufferItem reactivates or adds
    /// as needed.
    /// </summary>
    private List<GameObject> BuffetItemList = new List<GameObject>();
    /// <summary>
    /// Update moves the slider only while this is true, and clears it once the slider reaches
    /// atkValue.
    /// </summary>
    private bool isChange = false;
    /// <summary>
    /// Slider target: attack value divided by the plane row's MaxNum.
    /// </summary>
    private float atkValue = 0;
    private float atkAddValue = 0; //加成攻击值
    /// <summary> buffID数据库里的ID，取的是disadvantage位置上的buffid </summary>
    private int buffId_DeBuff;
    /// <summary> buffID数据库里的ID，取的是advantage位置上的buffid </summary>
    private int buffId_Buff;
    /// <summary> 按键的状态 0表示初始开启，1表示选择零个的界面 </summary>
    private int curBtnIndex = 0;

    /// <summary> 当前选中 </summary>
    private GameObject _CurrCenteredObject;

    /// <summary> 表示点击的布阵按键还是放弃布阵 </summary>
    private int isSetDown = 0;//-1是放弃已布阵飞机

    private ExlRow AirInfo_Row;
    #endregion

    #region 系统
    private static CVPlaneDeployUI _instance;
    public static CVPlaneDeployUI Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// True when Init had no current plane (curPlaneId 0); makes OK visible and changes its label.
    /// </summary>
    private bool isNullPlane = false;

    /// <summary>
    /// Counts icons placed in the current SetBuff pass and gives each one its x offset.
    /// </summary>
    private int AtkBufferNum = 0;
    private int AddBufferNum = 0;

    void OnEnable()
    {
        Game.Instance.S2CCVInfoUpdateEvent += UpdateCV;

        if (UIGuideMgr.gettype())//新手引导相关(布阵界面的确定按钮出现)
	    {
            OkBtn.gameObject.SetActive(true);
	    }
    }

    void OnDisable()
    {
        Game.Instance.S2CCVInfoUpdateEvent -= UpdateCV;
    }

    /// <summary> C2S的回调:CV有Update，重启 </summary>
    private void UpdateCV(net_pb.S2CAirCraftCarrier info)
    {
        LittleLoading.Close();
        // Updates that arrive while isSetDown is still 0 leave the window open; the loading
        // indicator is closed either way.
        if (isSetDown < 0)//放弃布阵
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(210, false, new object[0]);//你已放弃这个飞机的布阵。
            CloseUiWindow();
        }
        else if (isSetDown > 0)
        {
            CloseUiWindow();
        }

    }

    private void Awake()
    {
        // Loaded once in Awake, before any Init; GetFreeItem and GetFreeBufferItem instantiate
        // from these.
        CVPlaneDeployListPre = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Base/CVPlaneDeployList", false, true, true);
        BufferItemPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirBufferItem", false, true, true);
    }
    #endregion

    #region 打开布阵
    /// <summary> 打开布阵界面 </summary>
    public void Init(int gridId, int CVProduceId, net_pb.PBPlaneInfo planeInfo, int zhihuili = 0)
    {
        // Replaced on every Init, so rows report to the most recently initialized window.
        _instance = this;
        curGridId = gridId;
        curCVProduceId = CVProduceId;
        curZhiHuili = zhihuili;
        // Reset so that a flag left over from an earlier session does not close the window on the
        // next unrelated update.
        isSetDown = 0;

        if (BgObj != null)
        {
            BgObj.SetActive(true);
        }

        // With a null planeInfo, curPlaneId is reset to 0.
        if (planeInfo != null)
        {
            curPlaneId = planeInfo.plane_id;
        }
        else
        {
            curPlaneId = 0;
        }
        //引导强制关闭，别的情况打开
        if (!UIGuideMgr.gettype())
        {
            OkBtn.gameObject.SetActive(false);
        }
        DisBtn.gameObject.SetActive(false);

        //清空表对象
        if (PlaneParentTable.transform.childCount > 0)
        {
            // Hides every row; GetFreeItem reactivates only as many as this Init needs.
            for (int i = 0; i < PlaneParentTable.transform.childCount; i++)
            {
                PlaneParentTable.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        //重做界面
        if (sortPLaneList != null && sortPLaneList.Count > 0)
        {
            sortPLaneList.Clear();
        }
        if (CVPlaneDeployListPre != null)
        {
            isNullPlane = false;
            // A plane_id of 0 counts as an empty grid just like a null planeInfo, so no -99 row is
            // added.
            if (curPlaneId == 0)
            {
                isNullPlane = true;
            }
            else
            {
                // Wraps planeInfo in a new PBItem because SetCurGridPlane reads only its plane
                // field and uses -99 as the produce id.
                net_pb.PBItem curPlane = new net_pb.PBItem();
                curPlane.plane = planeInfo;
                CVPlaneDeployList plane0 = GetFreeItem();
                plane0.gameObject.name = "plane0";
                sortPLaneList.Add(plane0);
                plane0.SetCurGridPlane(curPlane, this);
            }

            // planeInfo is only compared when it is present.
            List<net_pb.PBItem> itemList = Game.AirPlaneMgr.BasePlaneSort();
            for (int i = 0; i < itemList.Count; i++)
            {
                // Skips the sorted entry whose item_id equals the current plane's produce_id, so
                // the plane is not listed twice. Names still use i + 1, so skipping i = 2 gives
                // plane1, plane2, plane4.
                if (planeInfo != null && itemList[i].item_id == planeInfo.produce_id)
                {
                    continue;
                }
                CVPlaneDeployList item = GetFreeItem();
                item.gameObject.name = "plane" + (i + 1);
                sortPLaneList.Add(item);
                item.GetComponent<CVPlaneDeployList>().InitPlane(itemList[i], this);
            }

        }

        // Re-lays out the table after rows were toggled and scrolls back to the start; assumes the
        // table's parent carries a UIScrollView.
        PlaneParentTable.GetComponent<UITable>().Reposition();
        PlaneParentTable.transform.parent.GetComponent<UIScrollView>().ResetPosition();


        if (!isNullPlane)
        {
            OKLabel.text = ExlDataMgr.GetText(4916);//替换
        }
        else
        {
            OkBtn.gameObject.SetActive(true);
            OKLabel.text = ExlDataMgr.GetText(4917);//布阵
        }

        // Invoke finds InitCenterOn by this string 0.1 seconds later, so renaming the method
        // breaks the call without a compile error.
        Invoke("InitCenterOn", 0.1f);

    }

    private CVPlaneDeployList GetFreeItem()
    {
        for (int i = 0; i < totalList.Count; i++)
        {
            if (totalList[i] != null && !totalList[i].gameObject.activeSelf)
            {
                totalList[i].gameObject.SetActive(true);
                return totalList[i];
            }
        }
        GameObject item = NGUITools.AddChild(PlaneParentTable, CVPlaneDeployListPre);
        CVPlaneDeployList cp = item.GetComponent<CVPlaneDeployList>();
        totalList.Add(cp);
        return cp;
    }

    private void InitCenterOn()
    {
        // Clears all highlights and then selects the first row, which in turn calls
        // SetPlaneProductId.
        SetClickSprUnActive();
        if (sortPLaneList.Count > 0 && sortPLaneList[0] != null)
        {
            sortPLaneList[0].NormalChoose();
        }
        // Toggling the object fires OnDisable and OnEnable, which re-subscribe the update handler
        // and reapply the guidance OK rule.
        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);

    }

    /// <summary> 界面刷新完成的时候，将按键都置灰 </summary>
    public void SetBtnsFalse()
    {
        // During guidance OK stays enabled, while both labels are still greyed.
        if (!UIGuideMgr.gettype())
        {
            OkBtn.isEnabled = false;
        }
        DisBtn.isEnabled = false;
        OKLabel.color = Color.gray;
        DisPlaneLabel.color = Color.gray;
    }


    public void SetClickSprUnActive()
    {
        for (int i = 0; i < sortPLaneList.Count; i++)
        {
            if (sortPLaneList[i] != null)
            {
                sortPLaneList[i].SetClickSprUnActive();
            }
        }
    }

    void Update()
    {
        if (isChange)
        {
            // Moves 0.02 per frame toward the target and clamps on arrival, e.g. from 0.30 to 0.35
            // takes three frames with the last one clamped; the speed depends on the frame rate.
            if (PlaneAtkSlider.value < atkValue)
            {
                PlaneAtkSlider.value += 0.02f;
                if (PlaneAtkSlider.value >= atkValue)
                {
                    PlaneAtkSlider.value = atkValue;
                    isChange = false;
                }
            }
            else
            {
                PlaneAtkSlider.value -= 0.02f;
                if (PlaneAtkSlider.value <= atkValue)
                {
                    PlaneAtkSlider.value = atkValue;
                    isChange = false;
                }
            }
        }
    }


    /// <summary> 当排列事件UI点了飞机之后，就触发这个方法SetPlaneProductId </summary>
    public void SetPlaneProductId(int planeProduceID, ExlRow line, net_pb.PBPlaneInfo planeInfo)
    {
        // With a null line the attack display keeps the previous selection's values, but the
        // produce id and row are still replaced.
        AirInfo_Row = line;
        curPlaneProduceId = planeProduceID;
        if (line != null)
        {
            InitPlaneInfo(line, planeInfo.level);
        }
        //引导强制关闭，别的情况打开
        if (!UIGuideMgr.gettype())
        {
            OkBtn.gameObject.SetActive(false);
        }
        DisBtn.gameObject.SetActive(false);
        // Both buttons are hidden first; the current-grid plane (-99) then shows discard and any
        // other plane shows OK. During guidance OK is never hidden, so it can appear alongside
        // discard.
        if (planeProduceID == curGridFlag)
        {
            DisBtn.gameObject.SetActive(true);
        }
        else
        {
            OkBtn.gameObject.SetActive(true);
        }
    }

    /// <summary> 初始化飞机信息 </summary>
    private void InitPlaneInfo(ExlRow line, int level)
    {
        if (line != null)
        {
            int planeQua = int.Parse(line.GetRowField(ExlField_AirPlane.PlaneQuality).ToString());

            SetSldierSpr(planeQua);

            // Denominator for the slider: attack 450 with MaxNum 1000 gives atkValue 0.45.
            int maxvalue = (int)line.GetRowField(ExlField_AirPlane.MaxNum);
            string percentStr = string.Empty;
            string effectStr = string.Empty;

            //检查飞机类型
            int typeId = (int)line.GetRowField(ExlField_AirPlane.AttackWay);
            ExlRow typeRow = ExlDataMgr.AttackType.GetRowById(typeId);
            if (typeRow != null)
            {
                effectStr = typeRow.GetRowField(ExlField_AttackType.Enemy_Eff).ToString();// Enemy_Eff如果为-1，则双倍伤害全体；如果为其他，则特殊伤害
            }
            // A single "-1" means all targets and counts nothing; otherwise entries other than 11
            // are counted, e.g. "3,11,5" gives percentStr "2".
            string[] pEffectStr = effectStr.Split(',');
            if (pEffectStr.Length < 2 && int.Parse(pEffectStr[0]) == -1)//表示攻击方式为全体
            {
            }
            else
            {
                int isNotJuggerCount = 0;
                for (int i = 0; i < pEffectStr.Length; i++)
                {
                    if (int.Parse(pEffectStr[i]) != 11)//11代表主机直属炮台
                    {
                        isNotJuggerCount++;
                    }
                }
                if (isNotJuggerCount > 0)
                {
                    percentStr = isNotJuggerCount.ToString();
                }
            }
            // Attack comes from the plane's PlaneID and the level of the selected plane info.
            int tt = ExlField_AirPlane.GetAirPlaneAttack((int)line.GetRowField(ExlField_AirPlane.PlaneID), level);

            PlaneAtkLabel.text = tt.ToString();
            atkValue = (tt) / (float)maxvalue;
            detailStr = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_AirPlane.EquipTip).ToString());

        }
    }

    /// <summary>
    /// Reads three parallel comma lists from AirInfo_Row (buff ids, activate flags, qualities) with
    /// one shared index, so the id and quality lists need at least as many entries as the flag
    /// list. AirInfo_Row must already be set by a selection.
    /// </summary>
    private void SetBuff()
    {
        //所有的加成显示都设为false
        foreach (GameObject bufferItme in BuffetItemList)
        {
            bufferItme.SetActive(false);
        }

        AtkBufferNum = 0;
        AddBufferNum = 0;

        string buffStr = AirInfo_Row.GetRowField(ExlField_AirPlane.Buff_DataID).ToString();
        string[] buffaa = buffStr.Split(',');

        string buffIndex = AirInfo_Row.GetRowField(ExlField_AirPlane.Buff_Activate).ToString();
        string[] buffbb = buffIndex.Split(',');

        string buffQua = AirInfo_Row.GetRowField(ExlField_AirPlane.Buff_Quality).ToString();
        string[] buffcc = buffQua.Split(',');

        #region 第一次所有显示为灰框
        for (int i = 0; i < buffbb.Length; i++)
        {

            // Flag 1 passes quality 0 and picks frame 1 or 2 from GetBufferObjById; any other flag
            // passes the listed quality and uses frame 3.
            if (int.Parse(buffbb[i]) == 1)//1-增益，2-减益
            {
                if (ExlField_BuffData.GetBufferObjById(int.Parse(buffaa[i])) == 1)//1表示AC1，2表示AC2
                {
                    GameObject buff = GetFreeBufferItem(1);
                    // GetFreeBufferItem has already incremented AtkBufferNum, so icons land at x =
                    // 0, 70, 140 and so on.
                    buff.transform.localPosition = new Vector3(70 * (AtkBufferNum - 1), 0, 0);

                    AirBufferItem bf = buff.GetComponent<AirBufferItem>();
                    bf.InitAirBufferItem(int.Parse(buffaa[i]), true, 0, false, 0);
                    bf.showKuang(1);
                    bf.isInAC = true;
                }
                else
                {
                    GameObject buff = GetFreeBufferItem(2);
                    buff.transform.localPosition = new Vector3(70 * (AtkBufferNum - 1), 0, 0);

                    AirBufferItem bf = buff.GetComponent<AirBufferItem>();
                    bf.isInAC = true;
                    bf.InitAirBufferItem(int.Parse(buffaa[i]), true, 0, false, 0);
                    bf.showKuang(2);
                }
            }
            else
            {
                if (ExlField_BuffData.GetBufferObjById(int.Parse(buffaa[i])) == 1)//1表示AC1，2表示AC2
                {
                    GameObject buff = GetFreeBufferItem(1);
                    buff.transform.localPosition = new Vector3(70 * (AtkBufferNum - 1), 0, 0);

                    AirBufferItem bf = buff.GetComponent<AirBufferItem>();
                    bf.isInAC = true;
                    bf.InitAirBufferItem(int.Parse(buffaa[i]), false, int.Parse(buffcc[i]), false, 0);
                    bf.showKuang(3);
                }
                else
                {
                    GameObject buff = GetFreeBufferItem(2);
                    buff.transform.localPosition = new Vector3(70 * (AtkBufferNum - 1), 0, 0);

                    AirBufferItem bf = buff.GetComponent<AirBufferItem>();
                    bf.isInAC = true;
                    bf.InitAirBufferItem(int.Parse(buffaa[i]), false, int.Parse(buffcc[i]), false, 0);
                    bf.showKuang(3);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Reuses the first inactive icon or instantiates one; every path returns an icon under
    /// AtkBufferParent and adds one to AtkBufferNum.
    /// </summary>
    private GameObject GetFreeBufferItem(int type)
    {
        GameObject target = null;
        foreach (GameObject bufferItme in BuffetItemList)
        {
            if (!bufferItme.activeSelf)
            {
                bufferItme.SetActive(true);
                if (type == 1)
                {
                    // Reassigning the parent pulls a reused icon back under the attack parent
                    // wherever it was before.
                    bufferItme.transform.parent = AtkBufferParent.transform;
                    AtkBufferNum++;
                }
                else
                {
                    bufferItme.transform.parent = AtkBufferParent.transform;
                    AtkBufferNum++;
                }
                return bufferItme;
            }

        }
        if (type == 1)
        {
            target = NGUITools.AddChild(AtkBufferParent, BufferItemPrefab);
            AtkBufferNum++;
        }
        else
        {
            target = NGUITools.AddChild(AtkBufferParent, BufferItemPrefab);
            AtkBufferNum++;
        }

        BuffetItemList.Add(target);

        return target;
    }

    private void SetSldierSpr(int qua)
    {

    }
    #endregion

    #region UI相关
    /// <summary> 点击布阵 </summary>
    public void OnClickOkBtn()
    {
        // Set before sending, so the update that answers the request closes the window.
        isSetDown = 1;
        LittleLoading.Open(10f);
        GameSendMsg.C2SArrangePlane(curCVProduceId, curGridId, curPlaneProduceId);

    }

    /// <summary> 放弃该位置布阵 </summary>
    public void OnClickDisBtn()
    {
        // Only the dialog's confirm callback, OnClickDisBtn2, sends the request.
        MessageCase msg = new MessageCase();
        msg.Show(ExlDataMgr.GetText(5017), WorldUIMain.Instance.CenterCityUI, OnClickDisBtn2, null, null, null, "", 0);

    }

    void OnClickDisBtn2(object obj)
    {
        isSetDown = -1;
        LittleLoading.Open(10f);
        // Produce id 0 asks to clear the grid; with isSetDown at -1, UpdateCV shows message 210
        // before closing.
        GameSendMsg.C2SArrangePlane(curCVProduceId, curGridId, 0);
        
    }

    /// <summary> 点击关闭布阵界面 </summary>
    public void CloseUiWindow()
    {
        if (BgObj != null)
        {
            BgObj.SetActive(false);
        }

        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    public void OnClickPlaneNameDown()
    {
    }

    public void OnClickPlaneNameUp()
    {
        // The argument is not read; the shared description tip is simply closed.
        HidePlaneDes(1);
    }

    /// <summary> 描述信息显示 </summary>
    private void ShowPlaneDes(string name, string des)
    {
    }

    /// <summary> 描述信息隐藏 </summary>
    private void HidePlaneDes(int btnIndex)
    {
        DesTipMgr.CloseTip();
    }
    #endregion
}
