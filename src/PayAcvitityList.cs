/// <summary>
/// UIPayAcvitityList.cs
/// Function: 控制充值活动类表的实例化和描述
/// </summary>
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Builds the carousel of pay-activity pages. GetActivityCount filters and sorts server rewards
/// into Activity_exl_List, and InitPayAcvitityList instantiates one PayActivity per entry under
/// actPranet. Centering events and a 7-second timer move between pages, while page dots track the
/// current one. The class also provides the static server-time helpers PayActivity uses for its
/// window checks.
/// </summary>
public class PayAcvitityList : MonoBehaviour
{
    public UIScrollView _UIScrollView;//滚动条

    public GameObject Activity_changeList;//控制图片的滚动

    public GameObject actPranet;

    public UICenterOnChild uiCenterOnChild;


    /// <summary>
    /// Page objects keyed by their index in Activity_exl_List. Null entries are skipped when
    /// building, so keys can have gaps; the left and right buttons step over a gap by also trying
    /// ±2.
    /// </summary>
    public Dictionary<int, GameObject> Children = new Dictionary<int, GameObject>();

    /// <summary>
    /// Rewards that passed GetActivityCount's filters, sorted by rewardOrder; each non-null entry
    /// gets one page.
    /// </summary>
    public List<net_pb.S2CPayReward> Activity_exl_List = new List<net_pb.S2CPayReward>();

    /// <summary>
    /// Page-dot objects in list order, built by ListPointRefresh and recoloured by setChangeList.
    /// </summary>
    public List<GameObject> Activity_change_List = new List<GameObject>();

    /// <summary>
    /// Index of the page last seen centered, compared with the newly centered page to recolour the
    /// dots.
    /// </summary>
    int PayIndex = 0;
    GameObject ObjNow;
    GameObject ObjNext;

    /// <summary>
    /// setChangeList gives change_lan_ad to the current page's dot and change_hui_ad to the
    /// previous one; Start loads both.
    /// </summary>
    public Texture change_hui_ad;
    public Texture change_lan_ad;


    GameObject prefab;
    UIScrollView scrollView;

    private int bgp;


    void OnEnable()
    {
        scrollView = transform.GetComponent<UIScrollView>();
        // Centering results arrive in OnDragFinished, which updates the dots and rearms the
        // auto-advance timer.
        uiCenterOnChild.onFinished += OnDragFinished;
        Game.Instance.OnsetRewardCNDSingle += Refresh;
    }
    void OnDisable()
    {
        Game.Instance.OnsetRewardCNDSingle -= Refresh;
    }
    void OnDestroy()
    {
        uiCenterOnChild.onFinished -= OnDragFinished;
    }
    void OnDragFinished()
    {

        // The centered object must carry a PayActivity; its indexNum identifies the page.
        int index = uiCenterOnChild.centeredObject.GetComponent<PayActivity>().indexNum;
        GUIDebugger.AddDebugString(index.ToString());
        // Both directions recolour the dots the same way. An unchanged index leaves the dots as
        // they are, but the timer is rearmed in every case.
        if (PayIndex == index)
        {

        }
        else if (PayIndex < index)//加速度向左拖动
        {
            setChangeList(index, PayIndex);
        }
        else//加速度向右拖动
        {
            setChangeList(index, PayIndex);
        }



        PayIndex = index;

        TweenPositionFinish();

    }

    void Start()
    {
        change_hui_ad = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-hui");
        change_lan_ad = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-lan");
    }

    /// <summary>
    /// Auto-advance timer, separate from PayActivity's fields of the same names. When it runs out,
    /// Update moves one page right once; the finished centering then rearms it through
    /// TweenPositionFinish, giving a 7-second cycle.
    /// </summary>
    private float times = 0;
    private bool bol = false;
    void Update()
    {
        if (bol)
        {
            times -= RealTime.deltaTime;
            if (times <= 0)
            {
                OnClickRightBtn();
                bol = false;
            }
        }

    }

    /// <summary>
    /// The key-value argument is not read; the event only triggers a relayout of the dot grid.
    /// </summary>
    private void Refresh(net_pb.PBIntKeyValue info)
    {
        if (Activity_changeList != null)
        {
            Activity_changeList.GetComponent<UIGrid>().Reposition();
        }
    }

    //列表渲染
    private void ListPointRefresh()
    {

        // Creates one dot per list entry, including null entries that get no page. The first dot
        // starts with the lan texture, matching PayIndex 0.
        for (int i = 0; i < Activity_exl_List.Count; i++)
        {
            GameObject pagChanger = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/Pay_change");
            GameObject objPagChange = NGUITools.AddChild(Activity_changeList, pagChanger);

            if (i == 0)
            {
                objPagChange.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-lan");
            }
            else
            {
                objPagChange.GetComponent<UITexture>().mainTexture = GameAssetCache.LoadTexture("Textures/Pay/TY-qiehuanxiaodian-hui");
            }

            Activity_change_List.Add(objPagChange);
            Activity_changeList.GetComponent<UIGrid>().Reposition();
        }

    }



    /// <summary>
    /// Inits the pay acvitity list.
    /// </summary>
    public void InitPayAcvitityList()
    {
        // Rebuilds the pages, then arms auto-advance only when there is more than one activity, so
        // a single page never moves.
        initActivityForScroll();
        bol = false;
        if (Activity_exl_List.Count > 1)
        {
            //2014、4、30 客户端产品要求更改为快速切换方式
            times = 7f;
            bol = true;
        }
    }

    private GameObject activityPrefab;

    #region view
    /// <summary>
    /// init
    /// </summary>
    private void initActivityForScroll()
    {
        // Clears the index map and removes the existing pages before rebuilding, so new pages are
        // not stacked on old ones.
        if (Children != null && Children.Count > 0)
        {

            Children.Clear();
        }
        if (actPranet.transform == null)
        {
            return;
        }
        if (actPranet.transform.childCount > 0)   // 清除child 物体
        {
            UnActiveChildren(actPranet.transform);
        }

        for (int i = 0; i < Activity_exl_List.Count; i++)
        {
            var info = Activity_exl_List[i];
            if (info == null) continue;

            PayActivity activity = GetFreePayActive();

            // Pages are named "PayList" plus the index padded to two digits, e.g. "PayList03".
            activity.gameObject.name = "PayList" + string.Format("{0:d2}", i);
            // indexNum is set before InitData so the page can be identified once it is centered.
            activity.indexNum = i;
            activity.InitData(info);


            Children.Add(i, activity.gameObject);

            if (i == 0)
            {
                ObjNow = activity.gameObject;
            }
        }

        // A rebuild always returns to the first page and resets the scroll view and clipping.
        PayIndex = 0;

        actPranet.GetComponent<UITable>().Reposition();
        _UIScrollView.ResetPosition();
        _UIScrollView.ResetClipping();
    }

    private PayActivity GetFreePayActive()
    {

        // Loads the prefab once and caches it, but every call still instantiates a new page under
        // actPranet.
        if (activityPrefab == null)
        {
            activityPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/PayActivity");
        }
        GameObject child = NGUITools.AddChild(actPranet, activityPrefab);
        PayActivity activity = child.GetComponent<PayActivity>();
        return activity;

    }

    /// <summary>
    /// Unactives the children.
    /// </summary>
    /// <param name="parent">Parent object.</param>
    private void UnActiveChildren(Transform parent)
    {
        if (parent != null && parent.childCount > 0)
        {
            NGUITools.ClearChildren(parent.transform);
        }

    }

    private void setChangeList(int indexNum, int lastNum)
    {

        // With one dot or none, nothing is recoloured and only the grid is repositioned.
        if (Activity_change_List.Count > 1)
        {
            // An index past the last dot wraps to 0; with three dots, index 3 lights dot 0.
            if (indexNum > Activity_change_List.Count - 1)
            {
                indexNum = 0;
            }
            if (indexNum < Activity_change_List.Count && Activity_change_List[indexNum] != null) { 
            Activity_change_List[indexNum].GetComponent<UITexture>().mainTexture = change_lan_ad;
            }
            // Moving from page 2 to page 0 lights dot 0 and greys dot 2. lastNum must be a valid
            // dot index.
            if (Activity_change_List[lastNum] != null)
            {
                Activity_change_List[lastNum].GetComponent<UITexture>().mainTexture = change_hui_ad;
            }




        }




        if (Activity_changeList != null)
        {
            Activity_changeList.GetComponent<UIGrid>().Reposition();
        }



    }

    void AvtivityNext(GameObject objNow, GameObject objNext)
    {
        // Re-runs InitData on the target page with its stored record to refresh prices and
        // countdown. objNow is not read, and the page's existing reward items are not rebuilt.
        if (objNext == null)
        {

            return;
        }
        PayActivity actNextDate = objNext.GetComponent<PayActivity>();
        if (actNextDate == null)
        {
            return;
        }

        actNextDate.InitData(actNextDate.CurPayReward);


        if (Activity_changeList != null)
        {
            Activity_changeList.GetComponent<UIGrid>().Reposition();

        }


    }

    void AvtivityLast(GameObject objNow, GameObject objNext)
    {
        // Same refresh as AvtivityNext.
        if (objNext == null)
        {
            return;
        }
        PayActivity actNextDate = objNext.GetComponent<PayActivity>();
        if (actNextDate == null)
        {
            return;
        }

        actNextDate.InitData(actNextDate.CurPayReward);


        if (Activity_changeList != null)
        {
            Activity_changeList.GetComponent<UIGrid>().Reposition();

        }


    }

    void TweenPositionFinish()
    {
        // Runs after every centering and rearms the 7-second auto-advance when there is more than
        // one activity.
        if (Activity_exl_List.Count > 1)
        {
            //2014、4、30 客户端产品要求更改为快速切换方式
            times = 7f;
            bol = true;
        }

    }


    public void OnClickLeftBtn()
    {

        // On the first page nothing happens; there is no wrap to the end. If nothing is centered,
        // GetIndex gives -100, neither -101 nor -102 is a key, and nothing moves.
        int number = GetIndex();

        if (Children.ContainsKey(number - 1))
        {
            uiCenterOnChild.CenterOn(Children[number - 1].transform);
        }
        else if (Children.ContainsKey(number - 2))
        {

            uiCenterOnChild.CenterOn(Children[number - 2].transform);
        }



    }

    public void OnClickRightBtn()
    {
        int number = GetIndex();
        // Tries the next page, then the one after it, then wraps to page 0. When GetIndex gives
        // -100, neither -99 nor -98 is a key, so it goes to page 0.
        if (Children.ContainsKey(number + 1))
        {
            uiCenterOnChild.CenterOn(Children[number + 1].transform);

        }
        else if (Children.ContainsKey(number + 2))
        {
            uiCenterOnChild.CenterOn(Children[number + 2].transform);
        }
        else if (Children.ContainsKey(0))
        {

            uiCenterOnChild.CenterOn(Children[0].transform);
        }





    }

    private int GetIndex()
    {

        // Scans keys 0 through childCount inclusive for the centered object. -100 means nothing
        // matched; its ±1 and ±2 neighbours are never keys.
        for (int i = 0; i <= actPranet.transform.childCount; i++)
        {
            if (Children.ContainsKey(i) && Children[i] == uiCenterOnChild.centeredObject)
            {
                return i;
            }
        }
        return -100;
    }

    #endregion
    /*计算当前服务器时间*/
    public static string xDateSeconds()
    {
        // Both helpers treat Game.GetServerTimeSeconds() as milliseconds: divided by 1000 here and
        // multiplied by 10000 into ticks below. Callers long.Parse the resulting whole seconds.
        long l = Game.GetServerTimeSeconds() / 1000;
        return l.ToString();
    }

    public static string endDateSeconds(string time)
    {

        // time must be a date string that Convert.ToDateTime can parse under the current culture,
        // or it throws FormatException.
        DateTime d = System.Convert.ToDateTime(time);
        long l = Game.GetServerTimeSeconds();
        // The current server time is formatted and parsed back so both dates are in the same form;
        // this drops fractions of a second.
        DateTime nowDate = System.Convert.ToDateTime(Game.FormatTime(Game.GetServerTimeSeconds(), "yyyy/MM/dd HH:mm:ss"));
        TimeSpan span = d.Subtract(nowDate);
        // Server milliseconds × 10000 gives ticks, the span to the target is added, and ÷ 10^7
        // converts to seconds. Example: 1,000,000 ms and a target 90 s later give (10,000,000,000
        // + 900,000,000) / 10,000,000 = 1090.
        long reta = l * 10000 + span.Ticks;

        return (reta / 10000000).ToString();
    }


    public void GetActivityCount()
    {
        for (int i = 0; i < Game.PayMsg.PayRewardList.Count; i++)
        {
            net_pb.S2CPayReward payreward = Game.PayMsg.PayRewardList[i];
            if (payreward == null) continue;

            int type = payreward.specialGoods;
            bool isbuy = isAvailable(payreward);
            // Both kinds need isAvailable and CheckLimitCount. Other rewards also need a res other
            // than "0", while month cards (specialGoods 3) must not already be bought.
            if ((type != 3 && isbuy == true && CheckLimitCount(payreward) == true && payreward.res != "0") || (type == 3 && isbuy == true && CheckLimitCount(payreward) == true && CheckMonthRewardCanBuy(payreward)))
            {
                //判断SDK是否 需要走ProductList 用于 验证ProduceID是否合规			
                if (FunPlus_SDK.isPayUsed == false)
                {
                    // When the SDK flag isPayUsed is false, a reward is kept only if its goodsId
                    // matches a product ID in payItemList.
                    for (int m = 0; m < Game.PayMsg.payItemList.Count; m++)
                    {
                        if (Game.PayMsg.payItemList[m].GetProductID() == payreward.goodsId)
                        {
                            Activity_exl_List.Add(payreward);
                            break;
                        }
                    }
                }
                else
                {
                    Activity_exl_List.Add(payreward);
                }

                // Rewards are appended to whatever the list already holds, and the list is
                // re-sorted after each addition. List.Sort is not stable, so rewards with equal
                // rewardOrder may end up in any order.
                Activity_exl_List.Sort(CompareLines);

            }
        }
    }

    //--------------活动列表---是否有限定时间的活动---------------------
    public bool isAvailable(net_pb.S2CPayReward payreward)
    {
        if (payreward == null)
        {
            return false;
        }
        var secondInt = long.Parse(PayAcvitityList.xDateSeconds());
        GUIDebugger.AddDebugString("--payactivity isAvailable() ---payreward.id===" + payreward.id +
            ",,payreward.startingTime===" + payreward.startingTime +
             ",,payreward.rewardTs===" + payreward.rewardTs);
        long maxTime = long.Parse(PayAcvitityList.endDateSeconds(payreward.rewardTs));
        long minTime = long.Parse(PayAcvitityList.endDateSeconds(payreward.startingTime));

        // Outside [start, end] the reward is unavailable; with rewardCnd 0, nothing more is
        // needed.
        if (secondInt > maxTime || secondInt < minTime)
        {
            return false;
        }
        int cndType = payreward.rewardCnd;

        if (cndType == 0)
        {
            return true;
        }
        GUIDebugger.AddDebugString("----------------------Goods_ID = " + payreward.goodsId);
        if (SdkforWin.isTestBuy)
        {
            // In test-buy mode, a zero marker makes the reward unavailable. Otherwise it stays
            // available until marker + rewardHour hours; marker 10000 and 24 hours give 96400.
            int tmpTestGetTimes = SdkforWin.testRewardGetItem(payreward.id);
            if (tmpTestGetTimes == 0)
            {
                return false;
            }
            else
            {

                long end_time = tmpTestGetTimes + payreward.rewardHour * 3600;
                if (secondInt < end_time)
                {
                    return true;
                }
            }

        }
        else
        {

            // Otherwise, a missing product or a CND_Start_time of 0 makes it unavailable, and the
            // same end rule is applied to CND_Start_time.
            Product_Pay payInfo = Game.PayMsg.getProductItem(payreward.goodsId);
            if (payInfo == null)
            {
                GUIDebugger.AddDebugString("===================================payInfopayInfopayInfopayInfopayInfopayInfo------------");
                return false;
            }
            int pays = payInfo.GetCND_Start_time();  //记录剩余时间----秒为单位


            GUIDebugger.AddDebugString("===================================CND_Start_Time = " + pays);
            if (pays == 0)
            {
                return false;
            }
            else
            {


                long end_time = pays + payreward.rewardHour * 3600;
                if (secondInt < end_time)
                {
                    return true;
                }
                else
                {
                    GUIDebugger.AddDebugString("===================================SecondInt = " + secondInt + "    CND_END_TIME = " + end_time);
                }
            }
        }

        // Also reached when the current time is past the condition end in test-buy mode.
        return false;

    }
    //---------------是否有限制次数的活动----先通过合理时间判断-----------------------
    bool CheckLimitCount(net_pb.S2CPayReward payreward)
    {
        if (payreward == null)
        {
            return false;
        }
        // rewardLimit 0 means no limit; otherwise the reward fails once purchases reach the limit,
        // so limit 3 with 3 bought fails.
        int limit = payreward.rewardLimit;

        if (SdkforWin.isTestBuy)
        {

            int buyCount = SdkforWin.testGetItem(payreward.id).arg2;
            if (limit == 0)
            {
                return true;
            }
            else if (buyCount >= limit) //大于购买次数！
            {

                return false;

            }
        }
        else
        {
            // Without a product entry the check fails even for an unlimited reward, because the
            // lookup comes before the limit test.
            Product_Pay payInfo = Game.PayMsg.getProductItem(payreward.goodsId);
            if (payInfo == null) return false;

            if (limit == 0)
            {
                return true;
            }
            else if (payInfo.GetAllCount() >= limit) //购买次数
            {

                return false;

            }
        }



        return true;

    }

    private bool CheckMonthRewardCanBuy(net_pb.S2CPayReward payreward)
    {
        // False when the reward id is in the bought-month-card list; true when that list is null
        // or empty.
        if (Game.PayMsg.HavaBuyMonthRewardList != null && Game.PayMsg.HavaBuyMonthRewardList.Count > 0)
        {
            for (int i = 0; i < Game.PayMsg.HavaBuyMonthRewardList.Count; i++)
            {
                if (payreward.id == Game.PayMsg.HavaBuyMonthRewardList[i])
                {
                    return false;
                }
            }
        }
        return true;
    }

    // 比较两个对象
    public static int CompareLines(net_pb.S2CPayReward a, net_pb.S2CPayReward b)
    {
        // Sorts ascending by rewardOrder. Both arguments must be non-null, which GetActivityCount
        // ensures by skipping null records.
        int x1 = a.rewardOrder;
        int x2 = b.rewardOrder;
        if (x1 < x2)
        {
            return -1;
        }
        else if (x1 > x2)
        {
            return 1;
        }
        return 0;

    }

}
