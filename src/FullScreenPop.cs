/*
 * Full-screen purchase offer popup. InitData looks up a pay reward by id and its store product,
 * then fills in the prices, texts, countdown, feature art and up to eight reward items, and starts
 * the countdown. Update ticks the countdown each frame and closes the popup once it reaches zero.
 * It also re-enables the pay button after a cooldown. Btn_Pay sends a pay check to the server. The
 * reply arrives through S2CPayCheck, which is subscribed only while enabled, and either shows a
 * can't-buy message or starts the purchase with a product id.
 */
using UnityEngine;
using net_pb;

public class FullScreenPop : ComponentBase
{
    /// <summary>
    /// 自身的预制件
    /// </summary>
    public GameObject FullScreenPopPrefab;


    public GameObject pace; //速

    public GameObject fight; //战
    public GameObject cv;
    public GameObject aircraft; //战机
    public GameObject power; //电力

    public UILabel goldText;
    public UILabel oldPriceText;//原来的价格
    public UILabel PriceText;//打折后的价格
    public UILabel BonusText;//赠送礼券
    public UILabel timeText;
    public UILabel CallToActionText;//购买的文本提示
    public UILabel titleText;//标题
    public UILabel saleText;//折扣描述

    //订单信息
    public Product_Pay payItemInfo;

    public GameObject ItemParents;//礼包父节点
    public UITexture specialShow;

    public UIButton PayBtn;

    /// <summary>
    /// Set on every InitData call, so Btn_Pay always sends the last requested id.
    /// </summary>
    private int curPayId;

    /// <summary>
    /// Set true only at the end of a full InitData run. While it is true, Update counts Times down
    /// in seconds and rewrites timeText.
    /// </summary>
    bool bol;
    double Times;//剩余时间
    string TimeStr;//剩余时间String


    private GameObject ItemListPrefab;

    /// <summary>
    /// Null until InitData finds a reward. S2CPayCheck and Btn_PayToPopuForWindow read it when no
    /// store product was found.
    /// </summary>
    net_pb.S2CPayReward fullScreenPayReward = null;

    /// <summary>
    /// The price string shown in PriceText, kept for Btn_PayToPopuForWindow to use when there is no
    /// store product.
    /// </summary>
    string priceStr;

    /// <summary>
    /// Seconds left on the pay-button cooldown. Btn_Pay sets it together with isClickBuy, and
    /// Update counts it down.
    /// </summary>
    float delatTime;

    bool isClickBuy;

    void OnEnable()
    {
        Singleton<Game>.Instance.S2CPayCheckEvent += S2CPayCheck;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.S2CPayCheckEvent -= S2CPayCheck;
    }

    void Awake()
    {
        // Loaded once per instance; CreateGoldPackage instantiates it for each reward item.
        ItemListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/PayPopupPayUIFullScreenList", false, true, true);
    }

    void Start()
    {
    }

    void Update()
    {
        if (bol)
        {
            Times -= RealTime.deltaTime;
            // Times is truncated to whole seconds for display, so 59.9 shows and checks as 59.
            TimeStr = DateTimeExtend.ToDayHourMinuteSecondString((int)Times);
            timeText.text = string.Format(ExlDataMgr.GetText(2905), TimeStr);
            // Closes once the whole-second value reaches 0 or below, so an offer already over
            // closes too.
            if ((int)Times <= 0)
            {
                Btn_ClickClosePayToPopup();
            }
        }

        if (isClickBuy)
        {
            // Cooldown from Btn_Pay: once 40 seconds pass, the pay button is enabled again whether
            // or not the server replied.
            delatTime -= RealTime.deltaTime;
            if (delatTime <= 0) 
            {
                isClickBuy = false;
                PayBtn.isEnabled = true;
            }
        }
    }

    /// <summary>
    /// 传过来的payid
    /// </summary>
    /// <param name="payID"></param>
    public void InitData(int payID)
    {
        // Stored before the early returns, so Btn_Pay uses this id even when the lookup fails and
        // the popup keeps whatever it showed before.
        curPayId = payID;

        // With no reward list or no matching reward, nothing else is set and bol is left as it
        // was.
        if (Game.PayMsg.PayRewardList == null) return;

        fullScreenPayReward = Game.PayMsg.GetPayRewardById(payID);
        if (fullScreenPayReward == null)
        {
            return;
        }

        //订单信息 
        payItemInfo = Game.PayMsg.getProductItem(fullScreenPayReward.goodsId);

        //设置充值金额分割
        string priceNum = string.Empty;
        string strPrice = string.Empty;
        if (payItemInfo != null)
        {
            // The loop keeps only characters that are neither digits nor '.', which leaves the
            // currency marks. For example, "US$4.99" gives "US$".
            strPrice = payItemInfo.GetPrice_amount_micros();
            for (int i = 0; i < strPrice.Length; i++)
            {
                int chs = strPrice[i];
                if ((chs >= '0' && chs <= '9') || chs == '.')
                {
                    continue;
                }
                priceNum += strPrice[i];
            }
            // Original price = product price × payShould / 1,000,000, shown to two decimals. For
            // example, price 4.99 with payShould "2000000" gives "US$9.98". float.Parse throws if
            // payShould is not numeric.
            oldPriceText.text = priceNum + string.Format("{0:f2}", payItemInfo.GetPrice() * float.Parse(fullScreenPayReward.payShould) / 1000000);
        }else{
            // Without a store product, the price string is built from the reward's pay field with
            // a fixed US$ prefix. Here payShould multiplies directly, with no division. For
            // example, pay "4.99" and payShould "2" give "US$9.98".
            strPrice = string.Format("US${0}",fullScreenPayReward.pay);
            for (int i = 0; i < strPrice.Length; i++)
            {
                int chs = strPrice[i];
                if ((chs >= '0' && chs <= '9') || chs == '.')
                {
                    continue;
                }
                priceNum += strPrice[i];
            }
            float price = float.Parse(fullScreenPayReward.pay);
            float payShould = float.Parse(fullScreenPayReward.payShould);
            oldPriceText.text = priceNum + string.Format("{0:f2}",price * payShould);
        }
        PriceText.text = strPrice;
        priceStr = strPrice;

        titleText.text = ExlDataMgr.GetTranslation(fullScreenPayReward.heading);
        // rewardText and rewardStatus hold numeric text ids, and 0 means none. The call-to-action
        // text is then blanked and the sale label hidden.
        if (int.Parse(fullScreenPayReward.rewardText) == 0)
        {
            CallToActionText.text = string.Empty;
        }
        else
        {
            CallToActionText.text = ExlDataMgr.GetText(int.Parse(fullScreenPayReward.rewardText));
        }

        if (int.Parse(fullScreenPayReward.rewardStatus) == 0)
        {
            saleText.gameObject.SetActive(false);
        }
        else
        {
            saleText.text = ExlDataMgr.GetText(int.Parse(fullScreenPayReward.rewardStatus));
        }
        //续期
        int isRenew = fullScreenPayReward.rewardCnd;

        GUIDebugger.AddDebugString("--fullScreenPop InitData() ---fullScreenPayReward.id===" + fullScreenPayReward.id + ",,fullScreenPayReward.startingTime===" + fullScreenPayReward.startingTime + ",,fullScreenPayReward.rewardTs===" + fullScreenPayReward.rewardTs);

        // Seconds value returned by endDateSeconds for rewardTs. It serves as the latest possible
        // end of any renewal.
        long paystarttime = long.Parse(PayAcvitityList.endDateSeconds(fullScreenPayReward.rewardTs));//活动开始时间
        // For example, rewardHour 48 gives 172800 seconds.
        long renewend = fullScreenPayReward.rewardHour * 3600;   //续期结束时长（配置表数据）

        //计算倒计时
        if (isRenew == 0)
        {
            // Without renewal, the countdown is simply those end seconds minus the current
            // seconds.
            Times = double.Parse(PayAcvitityList.endDateSeconds(fullScreenPayReward.rewardTs)) - double.Parse(PayAcvitityList.xDateSeconds());
        }
        else
        {
            // With renewal, the countdown is min(start + renewend, paystarttime) − current. For
            // example, start 1000, renewend 7200 and paystarttime 5000 give end 8200, which is
            // past the cap, so Times = 5000 − current.
            long current_time = long.Parse(PayAcvitityList.xDateSeconds());
            if (SdkforWin.isTestBuy)
            {
                // In test-buy mode, the start timestamp comes from SdkforWin's test record for
                // this reward id.
                int timeStamp = SdkforWin.testRewardGetItem(fullScreenPayReward.id);
                long end_time = timeStamp + renewend;//活动开始时间+充值后续期时长 得出活动续期结束时间
                if (end_time > paystarttime)
                {
                    Times = paystarttime - current_time;
                }
                else if (end_time <= paystarttime)
                {
                    Times = end_time - current_time;//倒计时=当时续期时间-当前时间
                }
            }
            else //正式sdk
            {
                GUIDebugger.AddDebugString("=======FullScreenPop=====");
                Product_Pay product_pay = Game.PayMsg.getProductItem(fullScreenPayReward.goodsId);
                // With no product, the start falls back to paystarttime. Any positive renewend
                // then pushes end_time past it, so the cap applies.
                int timeStamp = product_pay != null ? product_pay.GetCND_Start_time() : (int)paystarttime;
                long end_time = timeStamp + renewend;//活动开始时间+充值后续期时长 得出活动续期结束时间
                if (end_time > paystarttime)
                {
                    Times = paystarttime - current_time;
                }
                else if (end_time <= paystarttime)
                {
                    Times = end_time - current_time;//倒计时=当时续期时间-当前时间
                }
            }
        }
        goldText.text = GameCoinUtil.ToQianFenHaoString(fullScreenPayReward.getgold);

        int BonusTextVal = fullScreenPayReward.rewardBonus;
        if (BonusTextVal > 0)
        {
            // A positive bonus shows as "+ ", the formatted amount and text 10407. Zero or a
            // negative value clears the label.
            BonusText.text = "+ " + GameCoinUtil.ToQianFenHaoString(BonusTextVal) + " " + ExlDataMgr.GetText(10407);
        }
        else
        {
            BonusText.text = string.Empty;
        }

        int res = int.Parse(fullScreenPayReward.res);
        // All feature art is hidden first, so a reused popup shows only the piece picked by res. A
        // res outside 1–5 leaves everything hidden. int.Parse throws on non-numeric res.
        aircraft.SetActive(false);
        cv.SetActive(false);
        fight.SetActive(false);
        power.SetActive(false);
        pace.SetActive(false);
        specialShow.gameObject.SetActive(false);
        switch (res)
        {

            case 1: //战斗
                fight.SetActive(true);
                break;
            case 2: //电力
                power.SetActive(true);
                break;
            case 3: //航母
                cv.SetActive(true);
                // Only res 3 also shows specialShow, with a texture loaded from the reward's
                // carrierR path.
                specialShow.gameObject.SetActive(true);
                specialShow.mainTexture = GameAssetCache.LoadTexture(fullScreenPayReward.carrierR, true, true, true);
                break;
            case 4: //飞机
                aircraft.SetActive(true);
                break;
            case 5: //速度
                pace.SetActive(true);
                break;
            default:
                break;
        }
        // Reward items are created only while the container is empty, so a later InitData on the
        // same popup keeps the first list.
        if (ItemParents.transform.childCount == 0)
        {
            CreateGoldPackage(fullScreenPayReward.reward);
        }

        //重新计时
        bol = true;
    }

    /// <summary>
    /// 生成礼包（最多8个）
    /// </summary>
    void CreateGoldPackage(string Reward)
    {
        // Reward is a comma-separated list. maxNum stops the loop at the ninth entry, so at most 8
        // items are created; for example, 10 entries give 8.
        string[] RewardList = Reward.Split(new char[] { ',' });
        int maxNum = 0;
        foreach (string RewardStr in RewardList)
        {
            maxNum++;
            if (maxNum > 8)
            {
                break;
            }
            GameObject goldPackage = NGUITools.AddChild(ItemParents, ItemListPrefab);
            // The text before ':' names the object. {0:d3} has no effect on a string, so "7:100"
            // gives "PayPackage7", not "PayPackage007".
            goldPackage.name = "PayPackage" + string.Format("{0:d3}", RewardStr.Split(new char[] { ':' })[0]);
            Paypackage_info paypackage_info = goldPackage.GetComponent<Paypackage_info>();
            paypackage_info.InitItemList(RewardStr, 165);
        }
        // Lays out the newly added children in the table.
        ItemParents.GetComponent<UITable>().Reposition();
    }


    public void Btn_PayToPopuForWindow()
    {
        // If the pay window cannot be opened, nothing is passed. Otherwise it gets the reward plus
        // either the product's micros amount string or the stored priceStr.
        ComponentBase ToPopup = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayPopupPayUI", false);
        if (ToPopup == null) return;
        Pay_ToPopup toPopup = (Pay_ToPopup)ToPopup;

        if(payItemInfo != null)
        {
            toPopup.PayGetChargeActivityResp(fullScreenPayReward, payItemInfo.GetPrice_amount_micros());
        }
        else
        {
            toPopup.PayGetChargeActivityResp(fullScreenPayReward, priceStr);
        }
        
    }

    /// <summary>
    /// The button stays disabled for 40 s, longer than the 20 s loading overlay; Update enables it
    /// again.
    /// </summary>
    public void Btn_Pay()
    {
        delatTime = 40f;
        isClickBuy = true;
        PayBtn.isEnabled = false;
        LittleLoading.Open(20f);
        // The reply arrives in S2CPayCheck, but only while this popup is enabled.
        GameSendMsg.SendC2SPayCheck(curPayId);
    }

    void S2CPayCheck(net_pb.PBIntKeyValue info)
    {
        // The overlay is closed before the null check, so it clears on any reply.
        LittleLoading.Close();
        if (info == null) return;
        // A value of 1 means the server refuses the purchase. Any other value starts the purchase
        // with the store product id, or with the reward's goodsId when no product was found.
        // PayBtn stays disabled until Update's cooldown ends.
        if (info.value == 1)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.MessagePushType.CityCanNotBuy, false,
               new object[] { });
        }
        else
        {
            if(payItemInfo != null)
            {
                SdkforWin.ThroughArgs(payItemInfo.GetProductID());
            }else{
                SdkforWin.ThroughArgs(fullScreenPayReward.goodsId);
            }
        }
    }

    public void Btn_ClickClosePayToPopup()
    {
        // Closes every UI panel, not only this popup. With FullScreenPopPrefab unassigned, nothing
        // closes.
        if (FullScreenPopPrefab != null)
        {
            WorldUIMain.Instance.CloseAllUIPanel();  
        }
    }

}
