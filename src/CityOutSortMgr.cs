/*
 * Lays out the city's idle ships and aircraft carriers as sprite slots. Battleships, cruisers and
 * destroyers each get a fixed 48-slot grid under their own parent, and carriers get up to 12 slots
 * plus one separate gold-bought carrier. Game events for wounds, formations, marches, enlistment
 * and carrier purchases all lead to the same refresh: ChangeBuyAndUpFun updates the gold carrier
 * and rebuilds the carrier slots, and InitShip rebuilds each ship grid. Ship counts come from
 * GetRealShipCount and GetRankShipByType, which add barrack, enlisted and formation ships,
 * subtract wounded and marching ones, and scale the result down by a ratio tied to the military
 * office level. Slot controls are kept in per-type pools and are hidden and reused, not destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class CityOutSortMgr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it holds the most recently awakened instance.
    /// </summary>
    public static CityOutSortMgr Instance
    {
        get { return _instance; }
    }

    //三个排布位置
    public ShipWalkControl BBShipWalkControl;
    public ShipWalkControl CCShipWalkControl;
    public ShipWalkControl DDShipWalkControl;
    public ShipWalkControl CVWalkControl;

    public GameObject BBShipParent;
    public GameObject CCShipParent;
    public GameObject DDShipParent;
    public GameObject CVParent;

    /// <summary>
    /// Origin of the battleship grid in the parent's local space; the CC and DD origins below do
    /// the same for their grids.
    /// </summary>
    public float InitBB_X = 70;
    public float InitBB_Y = -65;

    public float InitCC_X = 125;
    public float InitCC_Y = -105;

    public float InitDD_X = 205;
    public float InitDD_Y = -142;

    /// <summary>
    /// Step between the four ships of a row, subtracted from x and y as k grows in SetBBShip,
    /// SetCCShip and SetDDShip.
    /// </summary>
    public float OffetX = 10;
    public float OffetY = 5;

    /// <summary>
    /// Step between the three rows of a group, added to x and subtracted from y as j grows.
    /// </summary>
    public float RowDelayX = 15;
    public float RowDelayY = 10;

    /// <summary>
    /// Step between the four groups, subtracted from both x and y as i grows.
    /// </summary>
    public float LineDelayX = 15;
    public float LineDelayY = 10;

    public float InitCV_X = 175;
    public float InitCV_Y = -10;

    /// <summary>
    /// Step between the four carriers of a CV row, added to both x and y.
    /// </summary>
    public float CV_OffsetX = 15;
    public float CV_OffsetY = 10;

    /// <summary>
    /// Step between the three CV rows, added to x and subtracted from y.
    /// </summary>
    public float CV_LineDelayX = 40;
    public float CV_LineDelayY = 20;

    private int curBBShipCount = 0;
    private int curCCShipCount = 0;
    private int curDDShipCount = 0;
    private int curBBShipId = 0;
    private int curCCShipId = 0;
    private int curDDShipId = 0;
    /// <summary>
    /// GetRealShipCount overwrites this with the ship ids of the type it is counting.
    /// </summary>
    List<int> curShipIdList = new List<int>();		//存在的 编制和入伍的舰船ID 

    //CV结构图
    int cvResId = 0;//CVID

    //飞机prefab
    GameObject planePrefab;

    //船容器
    List<CityOutControl> cityBBOutShipCotrolList = new List<CityOutControl>();
    List<CityOutControl> cityCCOutShipCotrolList = new List<CityOutControl>();
    List<CityOutControl> cityDDOutShipCotrolList = new List<CityOutControl>();
    /// <summary>
    /// Carrier pool; unlike the ship pools, it grows inside GetFreeCVControl, and ClearCV hides
    /// only its members.
    /// </summary>
    List<CityOutControl> cityOutCVCotrolList = new List<CityOutControl>();

    static private CityOutSortMgr _instance;

    private bool isBiandui = false;
    /// <summary>
    /// The first SetBBShip, SetCCShip or SetDDShip run while its flag is true is the only run that
    /// adds slot controls to that pool.
    /// </summary>
    bool bbIsFirst = true;
    bool ccIsFirst = true;
    bool ddIsFirst = true;
    /// <summary>
    /// Loads the one prefab used for every ship and carrier slot, then subscribes the refresh
    /// handlers. OnDestroy removes the same seven handlers so the Game singleton stops calling into
    /// this component once it is destroyed.
    /// </summary>
    void Awake()
    {
        _instance = this;
        planePrefab = GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityOutPlane", false, true, true) as GameObject;

        Singleton<Game>.Instance.S2CWoundEvt += WoundUpdate;    //受伤
        Singleton<Game>.Instance.OneFormation += FormationUpdate;   //编制
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += MarchUpdate;    //出征
        Singleton<Game>.Instance.GetPrepareFormation += PrepareFormation;    //入伍
        Singleton<Game>.Instance.S2CCVBuyAndUpTimeEvt += ChangeBuyAndUpFun; //gold cv倒计时
        Singleton<Game>.Instance.S2CCVBuyAndUpEvt += GetCV; //gold购买成功
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent += ChangeBuyAndUpCVFun;
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.S2CWoundEvt -= WoundUpdate;    //受伤
        Singleton<Game>.Instance.OneFormation -= FormationUpdate;   //编制
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= MarchUpdate;    //出征
        Singleton<Game>.Instance.GetPrepareFormation -= PrepareFormation;    //入伍
        Singleton<Game>.Instance.S2CCVBuyAndUpTimeEvt -= ChangeBuyAndUpFun; //gold cv倒计时
        Singleton<Game>.Instance.S2CCVBuyAndUpEvt -= GetCV; //gold购买成功
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= ChangeBuyAndUpCVFun;
    }

    #region gold购买cv购买成功
    /// <summary>
    /// Handles a carrier purchase result, and a null message is treated as id 0. The loading
    /// overlay is closed in every case. The panel and message are shown only when CheckIsBuyCv
    /// accepts the id and the CV table has a row for it, and a rejected id returns before the
    /// refresh at the end.
    /// </summary>
    private void GetCV(S2CAirCraftCarrier info)
    {

        int infoId = 0;
        LittleLoading.Close();
        if (info != null)
        {
            infoId = info.infoId;
        }
        if (!CheckIsBuyCv(infoId))
        {
            return;
        }
        ExlRow rd = ExlDataMgr.CVData.GetRowById(infoId);
        if (rd != null)
        {
            // Closes every open panel and window before adding the success panel under the center
            // city UI.
            WorldUIMain.Instance.CloseAllUIPanel();
            WorldUIMain.Instance.CloseAllWindows();
            GameObject gobj = GameAssetCache.LoadPrefab("Prefabs/Base/CVGetSuccessPanel", false, true, true) as GameObject;
            GameObject preBuildChild = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, gobj);
            preBuildChild.GetComponent<CVGetSuccessUI>().Init(rd);
            // Message 222 gets the row's CVImageID as its only argument.
            Singleton<MessageTotalMgr>.Instance.PushMessage(222, false, new object[] { rd.GetRowField(ExlField_CVData.CVImageID) });
        }

        // Refreshes the gold carrier and carrier slots even when the table has no row for the id.
        ChangeBuyAndUpFun();
    }
    #endregion
    #region 检测后端推送数据是否是gold购买的CV
    /// <summary>
    /// 检测后端推送数据的CV购买方式，购买方式不是1或2时返回true，否则返回false
    /// </summary>
    private bool CheckIsBuyCv(int CVid)
    {
        // Returns true for any buy way other than 1 or 2: for example, 3 gives true and 2 gives
        // false. isHave is never changed, so the else branch always gives false.
        bool isHave = false;
        int buyWay = ExlField_CVData.GetCvBuyWay(CVid);
        if (buyWay != 1 && buyWay != 2)
        {
            return true;
        }
        else
        {
            return isHave;
        }
    }
    #endregion
    #region 各种刷新
    /// <summary>
    /// Each refresh handler below first updates the gold carrier and the carrier slots, then
    /// rebuilds the three ship grids; none of them reads its event payload.
    /// </summary>
    void MarchUpdate(net_pb.PBMarchInfo info)
    {
        ChangeBuyAndUpFun();
        InitShip((int)ELIST_ShipType.BAT);
        InitShip((int)ELIST_ShipType.CRU);
        InitShip((int)ELIST_ShipType.DES);
    }

    void PrepareFormation()
    {
        ChangeBuyAndUpFun();
        InitShip((int)ELIST_ShipType.BAT);
        InitShip((int)ELIST_ShipType.CRU);
        InitShip((int)ELIST_ShipType.DES);
    }

    void FormationUpdate(S2CWarShipFormation info)
    {
        ChangeBuyAndUpFun();
        InitShip((int)ELIST_ShipType.BAT);
        InitShip((int)ELIST_ShipType.CRU);
        InitShip((int)ELIST_ShipType.DES);
    }

    void WoundUpdate()
    {
        ChangeBuyAndUpFun();
        InitShip((int)ELIST_ShipType.BAT);
        InitShip((int)ELIST_ShipType.CRU);
        InitShip((int)ELIST_ShipType.DES);
        // Runs the carrier refresh a second time, after the ship grids.
        ChangeBuyAndUpFun();
    }
    #endregion
    // Use this for initialization
    void Start()
    {
        // Setting the flags again makes the following SetXShip calls the ones that register their
        // controls in the pools; everything is then drawn once.
        bbIsFirst = true; 
        ccIsFirst = true; 
        ddIsFirst = true; 
        ChangeBuyAndUpFun();
        InitShip((int)ELIST_ShipType.BAT);
        InitShip((int)ELIST_ShipType.CRU);
        InitShip((int)ELIST_ShipType.DES);
    }

    #region 生产结束刷新
    public void FinishMake(int type, int id)
    {
    }
    #endregion

    #region 整体刷新
    /// <summary>
    /// Order matters here. The SetXShip call hides every slot and lays out 48 empty positions, and
    /// the InitXShip call then shows the first N of them with ship ids. For any type other than
    /// BAT, CRU or DES, only the count is computed.
    /// </summary>
    public void InitShip(int shipType)
    {
        int RealShipCount = GetRealShipCount(shipType);//总数量
        if (shipType == (int)ELIST_ShipType.BAT)
        {
            SetBBShip();
            InitBBShip(RealShipCount);
        }
        else if (shipType == (int)ELIST_ShipType.CRU)
        {
            SetCCShip();
            InitCCShip(RealShipCount);
        }
        else if (shipType == (int)ELIST_ShipType.DES)
        {
            SetDDShip();
            InitDDShip(RealShipCount);
        }
    }
    List<int> tempBBIdList = new List<int>();
    /// <summary>
    /// Splits num ships into groups of 12 (three rows of four) and gives each slot a ship id.
    /// Example with num 17: rowNum is 2, and the first group fills 3 rows (12 ships). The remainder
    /// is 5, so the last group has 5/4+1 = 2 rows, and its last row holds 5%4 = 1 ship, for 12+4+1
    /// = 17 slots.
    /// </summary>
    private void InitBBShip(int num)
    {
        int rowNum = 0;
        int lieNum = 0;

        int curShipNum = 0;
        int shipNum = num;
        // The list is a field reused between calls, so it is emptied before new ids are collected.
        if (tempBBIdList != null && tempBBIdList.Count > 0)
        {
            tempBBIdList.Clear();
        }
        //存储节点
        int Count5 = GetRankShipByType((int)ELIST_ShipType.BAT, (int)ELIST_ShipRank.E);
        int Count4 = GetRankShipByType((int)ELIST_ShipType.BAT, (int)ELIST_ShipRank.D);
        int Count3 = GetRankShipByType((int)ELIST_ShipType.BAT, (int)ELIST_ShipRank.C);
        int Count2 = GetRankShipByType((int)ELIST_ShipType.BAT, (int)ELIST_ShipRank.B);
        int Count1 = GetRankShipByType((int)ELIST_ShipType.BAT, (int)ELIST_ShipRank.A);

        // Ceiling of shipNum/12: 12 gives 1, 13 gives 2, and 0 gives 0, which draws nothing.
        rowNum = shipNum / 12 + (shipNum % 12 == 0 ? 0 : 1);

        for (int h = 0; h < rowNum; h++)
        {
            if (h == rowNum - 1)
            {
                // Rows in the last group are the ceiling of the remainder over 4; earlier groups
                // always have 3.
                lieNum = (shipNum - 12 * h) / 4 + (((shipNum - 12 * h) % 4 == 0) ? 0 : 1);
            }
            else
            {
                lieNum = 3;
            }

            for (int l = 0; l < lieNum; l++)
            {
                // Only the last row of the last group can be partial; a remainder divisible by 4
                // fills it with 4.
                if (h == rowNum - 1 && l == lieNum - 1)
                {
                    int a = (shipNum - 12 * h) % 4;
                    if (a != 0)
                    {
                        curShipNum = (shipNum - 12 * h) % 4;
                    }
                    else
                    {
                        curShipNum = 4;
                    }
                }
                else
                {
                    curShipNum = 4;
                }
                // Each slot takes the id of the highest rank whose count is still positive. For
                // example, counts E=1, D=2 give E, D, D and then lower ranks. Once every count is
                // used up, a slot adds no id, so tempBBIdList can be shorter than num.
                for (int col = 0; col < curShipNum; col++)
                {
                    if (Count5 > 0)
                    {
                        curBBShipId = ExlField_Ship.GetIdByTypeRank((int)ELIST_ShipType.BAT, (int)ELIST_ShipRank.E);
                        Count5--;
                        tempBBIdList.Add(curBBShipId);
                    }
                    else if (Count5 <= 0 && Count4 > 0)
                    {
                        curBBShipId = ExlField_Ship.GetIdByTypeRank((int)ELIST_ShipType.BAT, (int)ELIST_ShipRank.D);
                        Count4--;
                        tempBBIdList.Add(curBBShipId);
                    }
                    else if (Count5 <= 0 && Count4 <= 0 && Count3 > 0)
                    {
                        curBBShipId = ExlField_Ship.GetIdByTypeRank((int)ELIST_ShipType.BAT, (int)ELIST_ShipRank.C);
                        Count3--;
                        tempBBIdList.Add(curBBShipId);
                    }
                    else if (Count5 <= 0 && Count4 <= 0 && Count3 <= 0 && Count2 > 0)
                    {
                        curBBShipId = ExlField_Ship.GetIdByTypeRank((int)ELIST_ShipType.BAT, (int)ELIST_ShipRank.B);
                        Count2--;
                        tempBBIdList.Add(curBBShipId);
                    }
                    else if (Count5 <= 0 && Count4 <= 0 && Count3 <= 0 && Count2 <= 0 && Count1 > 0)
                    {
                        curBBShipId = ExlField_Ship.GetIdByTypeRank((int)ELIST_ShipType.BAT, (int)ELIST_ShipRank.A);
                        Count1--;
                        tempBBIdList.Add(curBBShipId);
                    }
                    curBBShipId = 0;
                }
            }
        }

        // Ids map by index onto the pool in the order SetBBShip built it. Ids beyond the pool size
        // are not shown, and slots past tempBBIdList.Count stay hidden as SetBBShip left them.
        for (int i = 0; i < tempBBIdList.Count; i++)
        {
            if (i < cityBBOutShipCotrolList.Count && cityBBOutShipCotrolList[i] != null)
            {
                cityBBOutShipCotrolList[i].SetResActive(true);
                cityBBOutShipCotrolList[i].SetRes((int)ELIST_CityOutType.SHIP, tempBBIdList[i]);
            }
        }
    }

    List<int> tempCCIdList = new List<int>();
    /// <summary>
    /// Same grouping, rank order and slot mapping as InitBBShip, applied to cruisers and the CC
    /// pool.
    /// </summary>
    private void InitCCShip(int num)
    {
        int rowNum = 0;
        int lieNum = 0;

        int curShipNum = 0;
        int shipNum = num;

        if (tempCCIdList != null && tempCCIdList.Count > 0)
        {
            tempCCIdList.Clear();
        }
        //存储节点
        int Count5 = GetRankShipByType((int)ELIST_ShipType.CRU, (int)ELIST_ShipRank.E);
        int Count4 = GetRankShipByType((int)ELIST_ShipType.CRU, (int)ELIST_ShipRank.D);
        int Count3 = GetRankShipByType((int)ELIST_ShipType.CRU, (int)ELIST_ShipRank.C);
        int Count2 = GetRankShipByType((int)ELIST_ShipType.CRU, (int)ELIST_ShipRank.B);
        int Count1 = GetRankShipByType((int)ELIST_ShipType.CRU, (int)ELIST_ShipRank.A);

        rowNum = shipNum / 12 + (shipNum % 12 == 0 ? 0 : 1);

        for (int h = 0; h < rowNum; h++)
        {
            if (h == rowNum - 1)
            {
                lieNum = (shipNum - 12 * h) / 4 + (((shipNum - 12 * h) % 4 == 0) ? 0 : 1);
            }
            else
            {
                lieNum = 3;
            }

            for (int l = 0; l < lieNum; l++)
            {
                if (h == rowNum - 1 && l == lieNum - 1)
                {
                    int a = (shipNum - 12 * h) % 4;
                    if (a != 0)
                    {
                        curShipNum = (shipNum - 12 * h) % 4;
                    }
                    else
                    {
                        curShipNum = 4;
                    }
                }
                else
                {
                    curShipNum = 4;
                }
                for (int col = 0; col < curShipNum; col++)
                {
                    if (Count5 > 0)
                    {
                        curCCShipId = ExlField_Ship.GetIdByTypeRank((int)ELIST_ShipType.CRU, (int)ELIST_ShipRank.E);
                        Count5--;
                        tempCCIdList.Add(curCCShipId);
                    }
                    else if (Count5 <= 0 && Count4 > 0)
                    {
                        curCCShipId = ExlField_Ship.GetIdByTypeRank((int)ELIST_ShipType.CRU, (int)ELIST_ShipRank.D);
                        Count4--;
                        tempCCIdList.Add(curCCShipId);
                    }
                    else if (Count5 <= 0 && Count4 <= 0 && Count3 > 0)
                    {
                        curCCShipId = ExlField_Ship.GetIdByTypeRank((int)ELIST_ShipType.CRU, (int)ELIST_ShipRank.C);
                        Count3--;
                        tempCCIdList.Add(curCCShipId);
                    }
                    else if (Count5 <= 0 && Count4 <= 0 && Count3 <= 0 && Count2 > 0)
                    {
                        curCCShipId = ExlField_Ship.GetIdByTypeRank((int)ELIST_ShipType.CRU, (int)ELIST_ShipRank.B);
                        Count2--;
                        tempCCIdList.Add(curCCShipId);
                    }
                    else if (Count5 <= 0 && Count4 <= 0 && Count3 <= 0 && Count2 <= 0 && Count1 > 0)
                    {
                        curCCShipId = ExlField_Ship.GetIdByTypeRank((int)ELIST_ShipType.CRU, (int)ELIST_ShipRank.A);
                        Count1--;
                        tempCCIdList.Add(curCCShipId);
                    }
                    curCCShipId = 0;
                }
            }
        }

        for (int i = 0; i < tempCCIdList.Count; i++)
        {
            if (i < cityCCOutShipCotrolList.Count && cityCCOutShipCotrolList[i] != null)
            {
                cityCCOutShipCotrolList[i].SetResActive(true);
                cityCCOutShipCotrolList[i].SetRes((int)ELIST_CityOutType.SHIP, tempCCIdList[i]);
            }
        }
    }

    List<int> tempDDIdList = new List<int>();
    /// <summary>
    /// Same grouping, rank order and slot mapping as InitBBShip, applied to destroyers and the DD
    /// pool.
    /// </summary>
    private void InitDDShip(int num)
    {
        int rowNum = 0;
        int lieNum = 0;

        int curShipNum = 0;
        int shipNum = num;

        if (tempDDIdList != null && tempDDIdList.Count > 0)
        {
            tempDDIdList.Clear();
        }
        //存储节点
        int Count5 = GetRankShipByType((int)ELIST_ShipType.DES, (int)ELIST_ShipRank.E);
        int Count4 = GetRankShipByType((int)ELIST_ShipType.DES, (int)ELIST_ShipRank.D);
        int Count3 = GetRankShipByType((int)ELIST_ShipType.DES, (int)ELIST_ShipRank.C);
        int Count2 = GetRankShipByType((int)ELIST_ShipType.DES, (int)ELIST_ShipRank.B);
        int Count1 = GetRankShipByType((int)ELIST_ShipType.DES, (int)ELIST_ShipRank.A);

        rowNum = shipNum / 12 + (shipNum % 12 == 0 ? 0 : 1);

        for (int h = 0; h < rowNum; h++)
        {
            if (h == rowNum - 1)
            {
                lieNum = (shipNum - 12 * h) / 4 + (((shipNum - 12 * h) % 4 == 0) ? 0 : 1);
            }
            else
            {
                lieNum = 3;
            }

            for (int l = 0; l < lieNum; l++)
            {
                if (h == rowNum - 1 && l == lieNum - 1)
                {
                    int a = (shipNum - 12 * h) % 4;
                    if (a != 0)
                    {
                        curShipNum = (shipNum - 12 * h) % 4;
                    }
                    else
                    {
                        curShipNum = 4;
                    }
                }
                else
                {
                    curShipNum = 4;
                }
                for (int col = 0; col < curShipNum; col++)
                {
                    if (Count5 > 0)
                    {
                        curDDShipId = ExlField_Ship.GetIdByTypeRank((int)ELIST_ShipType.DES, (int)ELIST_ShipRank.E);
                        Count5--;
                        tempDDIdList.Add(curDDShipId);
                    }
                    else if (Count5 <= 0 && Count4 > 0)
                    {
                        curDDShipId = ExlField_Ship.GetIdByTypeRank((int)ELIST_ShipType.DES, (int)ELIST_ShipRank.D);
                        Count4--;
                        tempDDIdList.Add(curDDShipId);
                    }
                    else if (Count5 <= 0 && Count4 <= 0 && Count3 > 0)
                    {
                        curDDShipId = ExlField_Ship.GetIdByTypeRank((int)ELIST_ShipType.DES, (int)ELIST_ShipRank.C);
                        Count3--;
                        tempDDIdList.Add(curDDShipId);
                    }
                    else if (Count5 <= 0 && Count4 <= 0 && Count3 <= 0 && Count2 > 0)
                    {
                        curDDShipId = ExlField_Ship.GetIdByTypeRank((int)ELIST_ShipType.DES, (int)ELIST_ShipRank.B);
                        Count2--;
                        tempDDIdList.Add(curDDShipId);
                    }
                    else if (Count5 <= 0 && Count4 <= 0 && Count3 <= 0 && Count2 <= 0 && Count1 > 0)
                    {
                        curDDShipId = ExlField_Ship.GetIdByTypeRank((int)ELIST_ShipType.DES, (int)ELIST_ShipRank.A);
                        Count1--;
                        tempDDIdList.Add(curDDShipId);
                    }
                    curDDShipId = 0;
                }
            }
        }
        for (int i = 0; i < tempDDIdList.Count; i++)
        {
            if (i < cityDDOutShipCotrolList.Count && cityDDOutShipCotrolList[i] != null)
            {
                cityDDOutShipCotrolList[i].SetResActive(true);
                cityDDOutShipCotrolList[i].SetRes((int)ELIST_CityOutType.SHIP, tempDDIdList[i]);
            }
        }
    }

    /// <summary>
    /// Rebuilds only the carrier slots and leaves the gold carrier untouched.
    /// </summary>
    public void InitCV()
    {
        SetCV();
    }

    //获取存在的数量
    private int GetRealShipCount(int shipType)
    {
        // Counts usable ships of one type. It starts from the barrack stock of the type's five
        // hard-coded ids (1,4,7,10,13 for BAT; 2,5,8,11,14 for CRU; 3,6,9,12,15 for DES). For each
        // id from ExlField_Ship.GetIdByType it adds enlisted and formation ships and subtracts
        // wounded and marching ones, then divides by GetNumRatio.
        int count = 0;

        List<S2CTroopInfo> barrask = Game.BarrackMgr.BarrackInfo;
        foreach (S2CTroopInfo info in barrask)
        {
            if (shipType == (int)ELIST_ShipType.BAT &&
                (info.id == 1 || info.id == 4 || info.id == 7 || info.id == 10 || info.id == 13))
            {
                count += info.count;
            }
            else if (shipType == (int)ELIST_ShipType.CRU &&
                (info.id == 2 || info.id == 5 || info.id == 8 || info.id == 11 || info.id == 14))
            {
                count += info.count;
            }
            else if (shipType == (int)ELIST_ShipType.DES &&
                (info.id == 3 || info.id == 6 || info.id == 9 || info.id == 12 || info.id == 15))
            {
                count += info.count;
            }
        }

        curShipIdList = ExlField_Ship.GetIdByType(shipType);

        for (int i = 0; i < curShipIdList.Count; i++)
        {
            //入伍
            count += Game.DockMgr.GetAllPrepare(curShipIdList[i]);
            //编制
            count += Game.DockMgr.GetAllWarShipFormationByID(curShipIdList[i], false);
            //受伤
            foreach (S2CTroopInfo warinfo in Game.HospitalMgr.WoundTroopInfo)
            {
                // Only the first wound entry with this id is subtracted, because of the break.
                if (warinfo.id == curShipIdList[i])
                {
                    count -= warinfo.count;
                    break;
                }
            }
            //出征
            count -= Game.MyMarchListMgr.GetMarchShipNumById(curShipIdList[i]);
        }

        // Integer division drops the remainder: for example, 57 ships with a ratio of 10 give 5
        // slots.
        count = count / GetNumRatio();

        return count;
    }

    /// <summary>
    /// 获取某种类型某个级别舰船的实时信息数量
    /// </summary>
    /// <param name="shipType"></param>
    /// <param name="rank"></param>
    /// <returns></returns>
    private int GetRankShipByType(int shipType, int rank)
    {
        // Same tally as GetRealShipCount, but for the single id of this type and rank. The barrack
        // count is assigned rather than added, so the last barrack entry with the id wins, and
        // every matching wound entry is subtracted.
        int count = 0;
        int shipId = ExlField_Ship.GetIdByTypeRank(shipType, rank);

        List<S2CTroopInfo> barrask = Game.BarrackMgr.BarrackInfo;
        foreach (S2CTroopInfo info in barrask)
        {
            if (info.id == shipId)
            {
                count = info.count;
            }
        }
        //入伍
        count += Game.DockMgr.GetAllPrepare(shipId);
        //编制
        count += Game.DockMgr.GetAllWarShipFormationByID(shipId, false);
        //出征
        count -= Game.MyMarchListMgr.GetMarchShipNumById(shipId);
        //受伤
        foreach (S2CTroopInfo warinfo in Game.HospitalMgr.WoundTroopInfo)
        {
            if (warinfo.id == shipId)
            {
                count -= warinfo.count;
            }
        }

        // Each rank is divided separately, so the ranks can sum to less than GetRealShipCount's
        // result. For example, two ranks of 15 ships with ratio 10 give 1+1 = 2, while the total
        // gives 30/10 = 3, and the extra slot gets no id in InitBBShip.
        count = count / GetNumRatio();
        return count;
    }

    int GetNumRatio()
    {
        // Reads the military office level (the last matching building wins, and it stays 0 if
        // there is none). It then picks the comma-separated config entry at index level-1, so
        // level 1 uses the first entry. The entry is used only when the config has exactly 21
        // values; otherwise the method returns 0.
        int shipRatio = 0;
        int bureanLv = 0;
        foreach (S2CBuildingInfo val in Game.CityMgr.MainCityInfo.building_info)
        {
            if (val.type == (int)EBuildType.TYPE_MILITARYOFFICE)
            {
                bureanLv = val.level;
            }
        }

        string[] ratio = ExlField_GameConfig.GetArg1((int)EGAMECFGID.SHIPSCALEPARA).Split(',');//缩小规则
        if (ratio.Length == 21)
        {
            shipRatio = int.Parse(ratio[bureanLv - 1]);
        }
        return shipRatio;
    }


    //清空
    void ClearBBShip()
    {
        // Hides every child of the parent, pooled or not, and restarts the counter used to name
        // slots.
        for (int i = 0; i < BBShipParent.transform.childCount; i++)
        {
            BBShipParent.transform.GetChild(i).gameObject.SetActive(false);
        }
        indexBB = 0;
    }

    void ClearCCShip()
    {
        for (int i = 0; i < CCShipParent.transform.childCount; i++)
        {
            CCShipParent.transform.GetChild(i).gameObject.SetActive(false);
        }
        indexCC = 0;
    }

    void ClearDDShip()
    {
        for (int i = 0; i < DDShipParent.transform.childCount; i++)
        {
            DDShipParent.transform.GetChild(i).gameObject.SetActive(false);
        }
        indexDD = 0;
    }

    void ClearCV()
    {
        // Hides only pooled carrier controls; the gold carrier is created outside this pool, so it
        // keeps its state.
        for (int i = 0; i < cityOutCVCotrolList.Count; i++)
        {
            cityOutCVCotrolList[i].gameObject.SetActive(false);
        }
        index2 = 0;
    }
    #endregion
    /// <summary>
    /// Running counters used only to name slot objects; the Clear methods reset them.
    /// </summary>
    int indexBB = 0;
    int indexCC = 0;
    int indexDD = 0;
    int index2 = 0;
    int tempIndex = 0;//temp占位符
    int cvIndex = 0;
    #region 设置船
    /// <summary>
    /// Lays out 4 groups × 3 rows × 4 ships = 48 slots, each reset to id 0 and hidden. Example for
    /// i=1, j=2, k=3 with the default values: x = 70 - 15 + 30 - 30 = 55 and y = -65 - 10 - 20 - 15
    /// = -110.
    /// </summary>
    public void SetBBShip()   //SetShip
    {
        ClearBBShip();
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                for (int k = 0; k < 4; k++)
                {
                    // ClearBBShip has hidden every child, so this reuses pooled controls; on the
                    // first run the pool is empty, so every call creates a new one.
                    CityOutControl control = GetFreeBBShipControl();
                    control.gameObject.name = "out" + indexBB;
                    control.transform.localPosition = new Vector3(InitBB_X - LineDelayX * i + RowDelayX * j - k * OffetX,
                        InitBB_Y - LineDelayY * i - RowDelayY * j - k * OffetY, 0);

                    control.SetRes((int)ELIST_CityOutType.SHIP, 0);
                    control.SetResActive(false);
                    // Only the first run adds to the pool. Later runs reuse the same entries in
                    // the same order, and InitBBShip depends on that order for its index mapping.
                    if (bbIsFirst)
                    {
                        cityBBOutShipCotrolList.Add(control);
                    }
                    indexBB++;
                }
            }
        }
        bbIsFirst = false;
    }

    /// <summary>
    /// Same 48-slot layout as SetBBShip, from the CC origin, using the CC pool and flag.
    /// </summary>
    public void SetCCShip()
    {
        ClearCCShip();
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                for (int k = 0; k < 4; k++)
                {
                    CityOutControl control = GetFreeCCShipControl();
                    control.gameObject.name = "out" + indexCC;
                    control.transform.localPosition = new Vector3(InitCC_X - LineDelayX * i + RowDelayX * j - k * OffetX,
                        InitCC_Y - LineDelayY * i - RowDelayY * j - k * OffetY, 0);

                    control.SetRes((int)ELIST_CityOutType.SHIP, 0);
                    control.SetResActive(false);
                    if (ccIsFirst)
                    {
                        cityCCOutShipCotrolList.Add(control);
                    }
                    indexCC++;
                }
            }
        }
        ccIsFirst = false;
    }

    /// <summary>
    /// Same 48-slot layout as SetBBShip, from the DD origin, using the DD pool and flag.
    /// </summary>
    public void SetDDShip()
    {
        ClearDDShip();
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                for (int k = 0; k < 4; k++)
                {
                    CityOutControl control = GetFreeDDShipControl();
                    control.gameObject.name = "out" + indexDD;
                    control.transform.localPosition = new Vector3(InitDD_X - LineDelayX * i + RowDelayX * j - k * OffetX,
                        InitDD_Y - LineDelayY * i - RowDelayY * j - k * OffetY, 0);

                    control.SetRes((int)ELIST_CityOutType.SHIP, 0);
                    control.SetResActive(false);
                    if (ddIsFirst)
                    {
                        cityDDOutShipCotrolList.Add(control);
                    }
                    indexDD++;
                }
            }
        }
        ddIsFirst = false;
    }
    #endregion

    #region 设置CV
    /// <summary>
    /// Rebuilds the carrier slots from CVMgr entries whose state is at most ON_GOLD, keeping one
    /// entry per infoId. It then places up to 12 of them in 3 rows of 4, and entries past the
    /// twelfth are not drawn.
    /// </summary>
    public void SetCV()
    {
        ClearCV();

        CV_xian_id.Clear();
        for (int b = 0; b < Game.CVMgr.CVInfoList.Count; b++)
        {
            if (Game.CVMgr.CVInfoList[b].state <= (int)ECVState.ON_GOLD)
            {
                CheckHaveId(Game.CVMgr.CVInfoList[b]);
            }
        }

        int index = 0;
        //cv
        for (int j = 0; j < 3; j++)
        {
            for (int k = 0; k < 4; k++)
            {
                // Only as many slots as there are deduplicated carriers are filled. index counts
                // carriers and index2 counts slots since ClearCV, so the two advance together.
                if (CV_xian_id.Count > index)
                {
                    int cvId = CV_xian_id[index].infoId;
                    CityOutControl control2 = GetFreeCVControl();
                    control2.gameObject.name = "out_X" + index2;
                    // Example for j=1, k=2 with the defaults: x = 175 + 40 + 30 = 245 and y = -10
                    // - 20 + 20 = -10.
                    control2.transform.localPosition = new Vector3(InitCV_X + j * CV_LineDelayX + CV_OffsetX * k,
                        InitCV_Y - j * CV_LineDelayY + CV_OffsetY * k, 0);
                    // Slots 3 and 11 are left empty, but index still advances past them, so the
                    // carriers at those list positions are not shown.
                    if (index2 == 3 || index2 == 11)
                    {
                        control2.SetResActive(false);
                    }
                    else
                    {
                        control2.SetRes((int)ELIST_CityOutType.CV, cvId, CV_xian_id[index]);
                        control2.SetResActive(true);
                    }
                    index++;
                    index2++;
                }
            }
        }
    }
    List<S2CAirCraftCarrier> CV_xian_id = new List<S2CAirCraftCarrier>();
    /// <summary>
    /// Adds a carrier to CV_xian_id, or replaces an existing entry with the same infoId by
    /// whichever one FreeCVSort prefers. The old entry is removed and the winner is appended, so a
    /// replaced carrier moves to the last slot position.
    /// </summary>
    private void CheckHaveId(S2CAirCraftCarrier info)
    {
        bool isHave = false;
        S2CAirCraftCarrier BestInfo = new S2CAirCraftCarrier();
        for (int i = 0; i < CV_xian_id.Count; ++i)
        {
            if (info.infoId == CV_xian_id[i].infoId)
            {
                BestInfo = FreeCVSort(CV_xian_id[i], info);
                isHave = true;
                CV_xian_id.Remove(CV_xian_id[i]);
            }
        }

        if (!isHave)
        {
            BestInfo = info;
        }
        if (BestInfo != null)
        {
            CV_xian_id.Add(BestInfo);
        }

    }

    /// <summary>
    /// 当两条cv相同时，进行排序
    /// </summary>
    private S2CAirCraftCarrier FreeCVSort(S2CAirCraftCarrier oldInfo, S2CAirCraftCarrier newInfo)
    {
        // The higher level wins. On equal level, the carrier with more battle planes wins, and a
        // tie there goes to newInfo.
        if (oldInfo.level > newInfo.level)
        {
            return oldInfo;
        }
        else if (oldInfo.level < newInfo.level)
        {
            return newInfo;
        }
        else
        {
            if (CheckPlaneCount(oldInfo.battlePlane) > CheckPlaneCount(newInfo.battlePlane))        //只比较战斗机数量
            {
                return oldInfo;
            }
            else
            {
                return newInfo;
            }
        }
    }

    private int CheckPlaneCount(List<PBIntPlaneInfo> planeInfos)
    {

        // Counts only entries that are non-null and have non-null info; a null list counts as 0.
        int a = 0;
        if (planeInfos != null)
        {
            for (int i = 0; i < planeInfos.Count; ++i)
            {
                if (planeInfos[i] != null && planeInfos[i].info != null)
                {
                    ++a;
                }
            }
        }
        return a;
    }

    #endregion


    //获得一个船控制器
    private CityOutControl GetFreeBBShipControl()
    {
        // Activates and returns the first inactive pooled control, or otherwise instantiates the
        // slot prefab under BBShipParent. A new control is not added to the pool here; SetBBShip
        // does that on its first run.
        foreach (CityOutControl item in cityBBOutShipCotrolList)
        {
            if (item != null && !item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);
                return item;
            }
        }

        GameObject childObj = NGUITools.AddChild(BBShipParent, planePrefab);
        CityOutControl control = childObj.GetComponent<CityOutControl>();
        return control;
    }

    private CityOutControl GetFreeCCShipControl()
    {
        // Same reuse-or-create rule as GetFreeBBShipControl, for the CC pool and parent.
        foreach (CityOutControl item in cityCCOutShipCotrolList)
        {
            if (item != null && !item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);
                return item;
            }
        }

        GameObject childObj = NGUITools.AddChild(CCShipParent, planePrefab);
        CityOutControl control = childObj.GetComponent<CityOutControl>();
        return control;
    }

    private CityOutControl GetFreeDDShipControl()
    {
        // Same reuse-or-create rule as GetFreeBBShipControl, for the DD pool and parent.
        foreach (CityOutControl item in cityDDOutShipCotrolList)
        {
            if (item != null && !item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);
                return item;
            }
        }

        GameObject childObj = NGUITools.AddChild(DDShipParent, planePrefab);
        CityOutControl control = childObj.GetComponent<CityOutControl>();
        return control;
    }
    /// <summary>
    /// 游离，可能会增加cv 
    /// </summary>
    /// <returns></returns>
    private CityOutControl GetFreeCVControl(bool isAdd = true)
    {
        // With isAdd false, returns the goldCV field when it is set. Otherwise it creates a
        // control under CVParent that stays out of the pool, so ClearCV and pool lookups never
        // touch it. With isAdd true, it reuses an inactive pooled control or creates one and adds
        // it to the pool.
        if (!isAdd)
        {
            if (goldCV == null)
            {
                GameObject childObj = NGUITools.AddChild(CVParent, planePrefab);
                CityOutControl control = childObj.GetComponent<CityOutControl>();
                return control;
            }
            else
            {
                return goldCV;
            }
        }

        foreach (CityOutControl item in cityOutCVCotrolList)
        {
            if (item != null && !item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);

                return item;
            }
        }

        GameObject childObj2 = NGUITools.AddChild(CVParent, planePrefab);
        CityOutControl control2 = childObj2.GetComponent<CityOutControl>();
        cityOutCVCotrolList.Add(control2);
        return control2;
    }

    #region 刷新gold购买CV的倒计时
    /// <summary>
    /// 刷新Gold购买CV的倒计时，如果倒计时结束，gold购买的cv消失
    /// </summary>
    private void ChangeBuyAndUpCVFun(S2CAirCraftCarrier info)
    {
        // Refreshes only for carriers whose table buy way is GoldBuy or GoldUpGrade; a null
        // message is ignored.
        if (info != null)
        {
            int buyWay = ExlField_CVData.GetCvBuyWay(info.infoId);
            if (buyWay == (int)ECVBUYWAY.GoldBuy || buyWay == (int)ECVBUYWAY.GoldUpGrade)
            {
                ChangeBuyAndUpFun();
            }
        }

    }
    /// <summary>
    /// 刷新Gold购买CV的倒计时，如果倒计时结束，gold购买的cv消失
    /// </summary>
    private void ChangeBuyAndUpFun()
    {
        // When both the gold buy and upgrade countdowns are at 0 or below, hides the gold carrier.
        // While either countdown runs, it calls SetGoldCv for each CV table row whose buy way is
        // GoldBuy, so with several such rows the last one sets the image. SetCV runs afterwards in
        // every case.
        if (Game.CVMgr.GoldCvStrctInfoC.GoldBuyTime <= 0)
        {
            if (Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime <= 0)
            {
                if (GoldCV != null && GoldCV.gameObject.activeSelf)
                {
                    GoldCV.gameObject.SetActive(false);
                }
            }
            else
            {
                int rows = ExlDataMgr.CVData.GetRowCount();
                for (int i = 0; i < rows; i++)
                {
                    ExlRow BuyLine = ExlDataMgr.CVData.GetRowByIndex(i);
                    if (BuyLine != null && (int)BuyLine.GetRowField(ExlField_CVData.BuyWay) == (int)ECVBUYWAY.GoldBuy)
                    {
                        int CvId = (int)BuyLine.GetRowField(ExlField_CVData.CVImageID);
                        SetGoldCv(CvId, BuyLine);
                    }
                }
            }
        }
        else
        {
            int rows = ExlDataMgr.CVData.GetRowCount();
            for (int i = 0; i < rows; i++)
            {
                ExlRow BuyLine = ExlDataMgr.CVData.GetRowByIndex(i);
                if (BuyLine != null && (int)BuyLine.GetRowField(ExlField_CVData.BuyWay) == (int)ECVBUYWAY.GoldBuy)
                {
                    int CvId = (int)BuyLine.GetRowField(ExlField_CVData.CVImageID);
                    SetGoldCv(CvId, BuyLine);
                }
            }
        }
        SetCV();
    }

    /// <summary>
    /// goldCV is what GetFreeCVControl(false) returns when it is set; GoldCV is the control that
    /// SetGoldCv creates and drives.
    /// </summary>
    private CityOutControl goldCV;
    CityOutControl GoldCV;
    /// <summary>
    /// 设置购买cv有倒计时时显示的gold购买cv
    /// </summary>
    private void SetGoldCv(int CvId = 0, ExlRow BuyLine = null)
    {
        // Creates the gold carrier control once and keeps it in GoldCV; later calls only update
        // its image and visibility.
        if (GoldCV == null)
        {
            GoldCV = GetFreeCVControl(false);
        }
        if (GoldCV == null)
        {
            return;
        }
        GoldCV.gameObject.name = "GoldCVPrant";
        // Fixed spot under CVParent, apart from the 12-slot grid.
        GoldCV.transform.localPosition = new Vector3(211, 17, 0);
        GoldCV.SetRes((int)ELIST_CityOutType.CV, CvId);
        // When IsBuy is set, the buy countdown decides visibility; otherwise the upgrade countdown
        // does. A countdown at 0 or below hides the carrier and clears its gold state.
        if (Game.CVMgr.GoldCvStrctInfoC.IsBuy)
        {
            if (Game.CVMgr.GoldCvStrctInfoC.GoldBuyTime > 0)
            {
                GoldCV.SetGoldCV(true);
                GoldCV.SetResActive(true);
            }
            else
            {
                GoldCV.SetGoldCV(false);
                GoldCV.SetResActive(false);
            }
        }
        else
        {
            if (Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime > 0)
            {
                GoldCV.SetGoldCV(true);
                GoldCV.SetResActive(true);
            }
            else
            {
                GoldCV.SetGoldCV(false);
                GoldCV.SetResActive(false);
            }
        }

    }
    #endregion
}
