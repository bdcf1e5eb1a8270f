/// <summary>
/// UIPayActivity.cs
/// Function: 每个充值活动的实例化
/// </summary>
using UnityEngine;
using System;


/// <summary>
/// One page of the pay-activity carousel. InitData fills prices, gold and bonus labels, the
/// category panel and the reward items from one server reward record, then starts a countdown that
/// Update ticks down. The pay button sends a check request, and S2CPayCheck hands the product ID to
/// the SDK wrapper.
/// </summary>
public class PayActivity : MonoBehaviour
{
    /// <summary>
    /// Seconds left in the countdown. InitData sets it and Update reduces it each frame; the label
    /// shows it truncated to whole seconds.
    /// </summary>
    public double times = 0;             //时间
    string timeStr=string.Empty;             //时间

    /// <summary>
    /// Static, so every PayActivity shares it. Each instance also keeps its own countdown flag,
    /// which it clears when its own countdown reaches zero.
    /// </summary>
    public static bool bol = false;      //控制开始计时
    /// <summary>
    /// Per-instance half of the countdown gate. Update ticks only while both this and the shared
    /// bol are true, and at zero it clears only this one.
    /// </summary>
    private bool isCounting = false;

    private UIScrollView sView;           //滚动控件 

    public Product_Pay payItemInfo;       //活动商品配表信息 
    public GameObject[] _ActivityPanel;//一类特殊的

    public UILabel CurPriceLabel;  //现价
    public UILabel oldPriceTxt;    // 原价
    public UILabel TimeLabel;    // 活动剩余总时间(启动活动剩余倒计时)


    public UILabel TotalGetGoldLab;//积分标签    获得总游戏币
    public UILabel DayGetGoldLab; //周积分标签  获得每天游戏币

    int _PayIndex = 0;
    int _bgp = 0;//控制背景图片
    private net_pb.PBChargeActivity _chargeActivity;      //充值活动数据(来自服务器)
    public UITexture mainTxt; //(按钮上图) 活动指定限购物品图片
    public string itenCost = string.Empty;         //活动指定商品价格
    /// <summary>
    /// Position of this page in the list's Activity_exl_List. PayAcvitityList sets it before
    /// InitData and reads it back when a drag centers this page.
    /// </summary>
    public int indexNum = 0; //当前活动得ID

    private GameObject ItemListPrefab; //礼包商品显示		
    /// <summary>
    /// 礼包商品显示
    /// </summary>
    public GameObject ItemListPanel;
    /// <summary>
    /// 礼包商品显示
    /// </summary>
    public GameObject ItemParents;

    /// <summary>
    /// 经费类活动
    /// </summary>
    public GameObject pace;
    /// <summary>
    /// 里程类活动
    /// </summary>
    public GameObject power;
    /// <summary>
    /// 机体类活动
    /// </summary>
    public GameObject airCraft;
    /// <summary>
    /// 航母类活动
    /// </summary>
    public GameObject CV;
    /// <summary>
    /// 军衔战功类活动
    /// </summary>
    public GameObject fight;


    /// <summary>
    /// 月卡类活动
    /// </summary>
    public GameObject MonthReward;


    /// <summary>
    /// 积分奖励文本
    /// </summary>
    public UILabel bonusCount;

    private string priceStr = "";

    public UITexture specialShow;
    public UILabel LabelSaleTitle; // 特价显示
    public UIButton PayBtn;

    private net_pb.S2CPayReward _curPayReward;

    /// <summary>
    /// Lets the list re-run InitData on this page with the record it was last given. It holds null
    /// if InitData was last called with null.
    /// </summary>
    public net_pb.S2CPayReward CurPayReward
    {
        get { return _curPayReward; }
        set { _curPayReward = value; }
    }

    /// <summary>
    /// Every enabled page subscribes, so each one receives every update and pay-check event and
    /// filters them by curPayId itself.
    /// </summary>
    void OnEnable()
    {
        Game.Instance.OnUpdatePayActivityEvt += Refresh;
        Game.Instance.S2CPayCheckEvent += S2CPayCheck;
    }

    void OnDisable()
    {
        Game.Instance.OnUpdatePayActivityEvt -= Refresh;
        Game.Instance.S2CPayCheckEvent -= S2CPayCheck;
    }

    void Awake()
    {
        // Loaded in Awake so the prefab is ready before InitData reaches CreateGoldPackage on a
        // newly instantiated page.
        ItemListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/Pay_Package");
    }

    private void Start()
    {
    }

    /// <summary>
    /// isFinish lets the finish event fire once per countdown until Refresh resets it. curPayId is
    /// the record id used to filter events and sent in the pay check. delatTime and isClickBuy hold
    /// the pay-button lock.
    /// </summary>
    private bool isFinish = false;
    private int curPayId = 0;
    private float delatTime = 0f;
    private bool isClickBuy = false;
    void Update()
    {
        // Re-enables the pay button 40 seconds after a click (the time set in Btn_Pay), whether or
        // not the pay check has answered.
        if (isClickBuy)
        {
            delatTime -= RealTime.deltaTime;
            if (delatTime <= 0f)
            {
                isClickBuy = false;
                PayBtn.isEnabled = true;
            }
        }
        //活动剩余倒计时
        if (bol && isCounting)
        {
            times -= RealTime.deltaTime;
            // The cast truncates, so the countdown ends once less than one second remains; for
            // example, times 0.7 ends it.
            if ((int)times <= 0)//倒计时结束
            {
                isCounting = false;
                if (!isFinish)
                {
                    isFinish = true;
                    // Raised only once; Refresh on the page with the matching id rebuilds the pay
                    // UI and clears isFinish.
                    Game.UpdatePayActivityEvent(curPayId);
                }
                return;
            }

            timeStr = DateTimeExtend.ToDayHourMinuteSecondString((int)times);
            TimeLabel.text = string.Format(ExlDataMgr.GetText(2905), timeStr);
        }

    }

    /// <summary>
    /// Only the page whose curPayId matches reacts. It then clears isFinish so a later countdown
    /// can raise the finish event again.
    /// </summary>
    private void Refresh(int id)
    {

        if (curPayId != id) { return; }
        PayUIS.Instance.Init();
        isFinish = false;
    }


    /// <summary>
    /// 赋值 数据
    /// </summary>
    /// <param name="payReward"></param>
    public void InitData(net_pb.S2CPayReward payReward)
    {

        // Stored before the null check, so CurPayReward becomes null for a null record while the
        // rest of the page keeps its old content.
        _curPayReward = payReward;
        if (payReward == null) return;
        curPayId = payReward.id;
        string str = string.Empty;
        payItemInfo = Game.PayMsg.getProductItem(payReward.goodsId);
        // This local shadows the priceStr field; the field gets the value only after the price
        // block.
        string priceStr = string.Empty;
        // rewardStatus must be numeric text or int.Parse throws. The text looked up from it
        // decides the label's visibility in SetLabelSaleTitle.
        SetLabelSaleTitle(ExlDataMgr.GetText(int.Parse(payReward.rewardStatus))); //来自配表的字段


        if (payItemInfo != null)
        {
            priceStr = payItemInfo.GetPrice_amount_micros();
        }
        else
        {
            // Without a product table entry, the display price is built from the raw pay field;
            // for example, pay "4.99" gives "US$4.99".
            priceStr = string.Format("US${0}", payReward.pay);
            //这样写是为了测试充值用的 
        }

        // Strips digits (ASCII 48 to 57) and '.' (46) to keep the currency text; "US$4.99" leaves
        // "US$". Any other character, such as a comma or a space, is kept.
        for (int i = 0; i < priceStr.Length; i++)
        {
            int ascii = priceStr[i];
            if ((ascii >= 48 && ascii <= 57) || ascii == 46)
            {
                continue;
            }
            str += priceStr[i];
        }

        if (payItemInfo != null)
        {
            // The original price is the table price scaled by pay read as millionths, with two
            // decimals; for example, price 10 and pay "1500000" give str + "15.00".
            oldPriceTxt.text = str + string.Format("{0:f2}", payItemInfo.GetPrice() * (float.Parse(payReward.pay) / 1000000f));
        }
        else
        {
            float useMoney = float.Parse(payReward.pay);
            float shouldUseMoney = float.Parse(payReward.payShould);
            // Without table data, the original price is pay times payShould; "2" and "2.5" give
            // "US$5.00".
            oldPriceTxt.text = str + string.Format("{0:f2}", (useMoney * shouldUseMoney));
        }

        CurPriceLabel.text = priceStr;
        this.priceStr = priceStr;
        int cndType = payReward.rewardCnd;

        // All three values are server-clock seconds from PayAcvitityList: en is the start of the
        // activity window and enrew its end.
        long xd = long.Parse(PayAcvitityList.xDateSeconds());
        long en = long.Parse(PayAcvitityList.endDateSeconds(payReward.startingTime));
        long enrew = long.Parse(PayAcvitityList.endDateSeconds(payReward.rewardTs));

        long timeAdd = payReward.rewardHour * 3600;

        // Outside the window the method stops here. Prices are shown, but the countdown, gold
        // labels, panels and reward items keep their old state, and counting does not start.
        if (xd > enrew || xd < en)
        {

            return;

        }
        // rewardCnd 0 counts down to the end of the window.
        if (cndType == 0)
        {

            times = double.Parse(PayAcvitityList.endDateSeconds(payReward.rewardTs)) - double.Parse(PayAcvitityList.xDateSeconds());

        }
        else if (SdkforWin.isTestBuy)
        {
            // For conditional rewards, the countdown ends at the earlier of the window end and the
            // condition start plus rewardHour hours. In test-buy mode the start comes from
            // testRewardGetItem. Example: start 1000 and rewardHour 2 give 8200; with enrew 9000
            // and xd 5000 that is 3200 s, while enrew 8000 gives 3000 s.
            int tmpTestGetTimes = SdkforWin.testRewardGetItem(payReward.id);
            long it = tmpTestGetTimes + timeAdd;

            if (it > enrew)
            {
                times = enrew - xd;
            }
            else
            {

                if (it <= enrew)
                {
                    times = it - xd;
                }
            }

        }
        else
        {

            // Otherwise the start is the product table's CND_Start_time. The product is looked up
            // again here, and GetCND_Start_time is called on it directly.
            Product_Pay productInfo = Game.PayMsg.getProductItem(payReward.goodsId);  //考虑整组活动中使用获取CND_Start_Time 漏掉bug

            int range = productInfo.GetCND_Start_time();
            long it = range + timeAdd;

            if (it > enrew)
            {
                times = enrew - xd;
            }
            else
            {

                if (it <= enrew)
                {
                    times = it - xd;
                }
            }

        }

        // specialGoods 3 is the month-card layout: a daily amount plus a total for 31 days, so
        // getgold 1000 shows 31000 as the total.
        if (payReward.specialGoods == 3)
        {
            bonusCount.text = ExlDataMgr.GetText(2000215);
            if (DayGetGoldLab != null)
                DayGetGoldLab.text = GameCoinUtil.ToQianFenHaoString(payReward.getgold);  //每天总共值

            TotalGetGoldLab.text = GameCoinUtil.ToQianFenHaoString(payReward.getgold * 31);//获得的总值

        }
        else
        {
            TotalGetGoldLab.text = GameCoinUtil.ToQianFenHaoString(payReward.getgold);   // 总价

            int total = payReward.rewardBonus;
            // The bonus line is emptied when rewardBonus is zero or negative, so a re-initialised
            // page shows no old bonus.
            if (total > 0)
            {
                bonusCount.text =  "+ " + GameCoinUtil.ToQianFenHaoString(total) + " " + ExlDataMgr.GetText(10407);

            }
            else
            {
                bonusCount.text = string.Empty;
            }
        }

        // res must be numeric; it picks the category panel in the switch below.
        int typename = int.Parse(payReward.res);


        // Every category panel is hidden first so only the one chosen below is visible. A res
        // outside 1 to 5 leaves all of them hidden.
        airCraft.SetActive(false);
        CV.SetActive(false);
        fight.SetActive(false);
        power.SetActive(false);
        pace.SetActive(false);
        MonthReward.SetActive(false);
        specialShow.gameObject.SetActive(false);

        if (payReward.specialGoods == 3)
        {
            ItemListPanel.SetActive(false);
            MonthReward.SetActive(true);
        }
        else
        {
            ItemListPanel.SetActive(true);
            MonthReward.SetActive(false);
        }

        switch (typename)
        {
            case 1://军衔战功类
                fight.SetActive(true);
                break;
            case 2://里程类
                power.SetActive(true);
                break;
            case 3://航母类
                CV.SetActive(true);
                specialShow.gameObject.SetActive(true);
                specialShow.mainTexture = GameAssetCache.LoadTexture(payReward.carrierR);

                break;
            case 4://机体类
                airCraft.SetActive(true);
                break;
            case 5://经费类可直接折换主货币的对象---------经费类
                pace.SetActive(true);
                break;

        }

        // Reward items are built only on the first InitData; later calls, such as the list
        // refreshing a page, keep the existing children.
        if (ItemParents.transform.childCount == 0)
        {
            CreateGoldPackage(payReward.reward);
        }

        // Counting starts only here, so pages outside their window never count down.
        bol = true;
        isCounting = true;

    }

    //创建礼包		
    private void CreateGoldPackage(string Reward)
    {

        // Reward is a comma-separated list of entries, each with its id before the first ':'. Only
        // the first three entries get a child; for example, "101:5,102:3,103:1,104:2" builds three
        // and drops 104.
        string[] str_temp = Reward.Split(',');
        int _Count = 0;
        foreach (string _temp in str_temp)
        {
            _Count++;
            if(_Count>3)
            {
                break;
            }
            GameObject obj = NGUITools.AddChild(ItemParents, ItemListPrefab);
            // The child's name is "PayPackage" followed by the entry's id text.
            obj.name = "PayPackage" + string.Format("{0:d3}", _temp.Split(':')[0]);

            Paypackage_info info_pack = obj.GetComponent<Paypackage_info>();
            info_pack.InitItemList(_temp, 145);

        }
        // The table is repositioned once, after all children are added.
        ItemParents.GetComponent<UITable>().Reposition();


    }

    void SetActivePabel(int PayIndex)
    {
        // Treats _ActivityPanel as three exclusive panels: the requested one is shown and the
        // other two of indices 0 to 2 are hidden. The array therefore needs at least three
        // entries.
        _ActivityPanel[PayIndex].SetActive(true);
        if (PayIndex == 0)
        {
            _ActivityPanel[PayIndex + 1].SetActive(false);
            _ActivityPanel[PayIndex + 2].SetActive(false);
        }
        else if (PayIndex == 1)
        {

            _ActivityPanel[PayIndex - 1].SetActive(false);
            _ActivityPanel[PayIndex + 1].SetActive(false);
        }
        else if (PayIndex == 2)
        {

            _ActivityPanel[PayIndex - 1].SetActive(false);
            _ActivityPanel[PayIndex - 2].SetActive(false);
        }



    }




    
    /// <summary>
    /// 弹窗付费
    /// </summary>
    public void Btn_PayToPopuForWindow()
    {
      
          ComponentBase winObj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayPopupPayUI");
        if (winObj == null) return;
            Pay_ToPopup win = (Pay_ToPopup)winObj;
        
        // The popup gets the table's price string when product info exists; otherwise it gets the
        // fallback price that InitData stored in the field.
        if (payItemInfo != null)
        {
            win.PayGetChargeActivityResp(_curPayReward, payItemInfo.GetPrice_amount_micros());
        }
        else
        {
            win.PayGetChargeActivityResp(_curPayReward, priceStr);
        }
      
    }

    public void Btn_Pay()
    {
        // Locks the button for 40 s (Update re-enables it) and shows a 20 s loading indicator
        // while the server checks curPayId. S2CPayCheck continues the purchase.
        delatTime = 40f;
        isClickBuy = true;
        PayBtn.isEnabled = false;

        LittleLoading.Open(20f);

        GameSendMsg.SendC2SPayCheck(curPayId);

    }

    private void S2CPayCheck(net_pb.PBIntKeyValue info)
    {
        // Every enabled page receives every reply, so the loading indicator closes on any
        // pay-check reply, even one for another id.
        LittleLoading.Close();
        if (info == null)
        {
            return;
        }
        if (info.key == curPayId)
        {
            // value 1 blocks the purchase and shows message -10017. Any other value starts the
            // purchase with the table's product ID, or with goodsId when there is no table entry.
            if (info.value == 1)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-10017);
            }
            else
            {
                if (payItemInfo != null)
                {
                    SdkforWin.ThroughArgs(payItemInfo.GetProductID());
                }
                else
                {
                    SdkforWin.ThroughArgs(_curPayReward.goodsId);
                }

            }
        }

    }

    /// <summary>
    /// 设置活动显示标签
    /// </summary>
    /// <param name="label"></param>
    public void SetLabelSaleTitle(string label)
    {
        GUIDebugger.AddDebugString("Pay Activeity . SetLabelScaleTitle : " + label);
        if (LabelSaleTitle == null)
        {
            return;
        }
        LabelSaleTitle.text = label;
        // The text is assigned before this check, so a hidden label still holds it.
        if (string.IsNullOrEmpty(label) || label == "0" || label == "-1")
        {
            LabelSaleTitle.gameObject.SetActive(false);
        }
        else
        {
            LabelSaleTitle.gameObject.SetActive(true);
        }
    }
}
