/*
 * Shows a month-card offer window. InitData fills the price, sale, gold and countdown labels from
 * a server reward record, and Update then counts the stored seconds down every frame until the
 * window closes itself. The countdown only runs once InitData has set the running flag. While the
 * component is enabled, the server month-reward event also closes the window. The pay handler buys
 * through the product configuration found in InitData, falling back to the record's goods id when
 * no product matched.
 */
using UnityEngine;

/// <summary>
/// 月卡
/// 日期显示--把时间格式转换成：天+小时+分钟+秒
/// </summary>
public class PayMonthRewardUI : ComponentBase
{
    public UILabel SaleLabel;
    public UILabel TimeLabel;
    public UILabel TotalGoldLabel;
    public UILabel DayGoldLabel;
    public UILabel OldPriceLabel;
    public UILabel CurPriceLabel;

    /// <summary>
    /// Seconds left on the countdown; InitData sets it and Update lowers it by real frame time.
    /// </summary>
    private double times;
    /// <summary>
    /// Set true only at the end of a completed InitData; Update does nothing while it is false.
    /// </summary>
    private bool bol;
    private Product_Pay payItemInfo;
    private net_pb.S2CPayReward curMothRewardInfo;

    void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps a disabled window from
        // reacting to the server event.
        Singleton<Game>.Instance.OnS2CMonthRewardEvt += S2CMonthRewardUpdate;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnS2CMonthRewardEvt -= S2CMonthRewardUpdate;
    }

    private void S2CMonthRewardUpdate()
    {
        OnClickClose();
    }

    void Start()
    {

    }

    void Update()
    {
        if (bol)
        {
            times -= RealTime.deltaTime;
            TimeLabel.text = string.Format(ExlDataMgr.GetText(2905), DateTimeExtend.ToDayHourMinuteSecondString((int)times));
            // The value is truncated before the test, so 0.6 seconds left already counts as zero.
            // The flag is cleared before closing, so the close call runs only once.
            if ((int)times <= 0)
            {
                bol = false;
                OnClickClose();
            }
        }
    }

    /// <summary>初始化月卡界面信息</summary>
    public void InitData(net_pb.S2CPayReward mothRewardInfo)
    {
        // Either null check returns before any field or label is touched, so the countdown stays
        // stopped on a fresh window.
        if (Game.PayMsg.PayRewardList == null)
        {
            return;
        }

        if (mothRewardInfo == null)
        {
            return;
        }

        curMothRewardInfo = mothRewardInfo;

        payItemInfo = Game.PayMsg.getProductItem(mothRewardInfo.goodsId);
        string coin = string.Empty;
        string priceTemp = string.Empty;
        if (payItemInfo != null)
        {
            priceTemp = payItemInfo.GetPrice_amount_micros();
            // Keeps every character that is not a digit or a dot as the currency prefix; for
            // example, "US$4.99" leaves "US$".
            for (int i = 0; i < priceTemp.Length; i++)
            {
                int _ascii = priceTemp[i];
                if ((_ascii >= 48 && _ascii <= 57) || _ascii == 46)
                    continue;
                coin += priceTemp[i];
            }
            // The old price is the product price times payShould, divided by one million and
            // printed with two decimals.
            OldPriceLabel.text = coin + string.Format("{0:f2}", payItemInfo.GetPrice() * float.Parse(mothRewardInfo.payShould) / 1000000);
        }
        else
        {
            // With no product configuration, the price is built from the record's pay string with
            // a fixed prefix, and the old price is pay times payShould without the million
            // divisor.
            priceTemp = string.Format("US${0}", mothRewardInfo.pay);
            for (int i = 0; i < priceTemp.Length; i++)
            {
                int _ascii = priceTemp[i];
                if ((_ascii >= 48 && _ascii <= 57) || _ascii == 46)
                    continue;
                coin += priceTemp[i];
            }

            float _pay = float.Parse(mothRewardInfo.pay);
            float _payShould = float.Parse(mothRewardInfo.payShould);
            OldPriceLabel.text = coin + string.Format("{0:f2}", _pay * _payShould);
        }

        CurPriceLabel.text = priceTemp;

        // A rewardStatus of 0 hides the sale label; any other value is used as the text id for it.
        if (int.Parse(mothRewardInfo.rewardStatus) == 0)
        {
            SaleLabel.gameObject.SetActive(false);
        }
        else
        {
            SaleLabel.text = ExlDataMgr.GetText(int.Parse(mothRewardInfo.rewardStatus));
        }

        int rewardCnd = mothRewardInfo.rewardCnd;
        GUIDebugger.AddDebugString("--PayMonthRewardUI InitData() ---mothRewardInfo.id==="
            + mothRewardInfo.id + ",,mothRewardInfo.startingTime==="
            + mothRewardInfo.startingTime + ",,mothRewardInfo.rewardTs==="
            + mothRewardInfo.rewardTs);

        long endDateSeconds = long.Parse(PayAcvitityList.endDateSeconds(mothRewardInfo.rewardTs));
        // Converts rewardHour to seconds; for example, 24 hours gives 86400.
        long timeSpace = mothRewardInfo.rewardHour * 3600;

        // When rewardCnd is 0, the countdown runs to the end date taken from rewardTs. Otherwise
        // it runs to the next claim time, start plus timeSpace, capped at that end date.
        if (rewardCnd == 0)
        {
            times = double.Parse(PayAcvitityList.endDateSeconds(mothRewardInfo.rewardTs)) -
                double.Parse(PayAcvitityList.xDateSeconds());
        }
        else      //购买时间
        {
            long sCurDate = long.Parse(PayAcvitityList.xDateSeconds());

            // In test-buy mode, the start time comes from SdkforWin instead of the product
            // configuration.
            if (SdkforWin.isTestBuy)
            {
                int t = SdkforWin.testRewardGetItem(mothRewardInfo.id);
                long nextGetItemTime = t + timeSpace;

                if (nextGetItemTime > endDateSeconds)
                {
                    times = endDateSeconds - sCurDate;
                }
                else if (nextGetItemTime <= endDateSeconds)
                {
                    times = nextGetItemTime - sCurDate;
                }
            }
            else
            {
                GUIDebugger.AddDebugString("=======FullScreenPop=====");
                Product_Pay cfg = Game.PayMsg.getProductItem(mothRewardInfo.goodsId);
                int startTime = cfg != null ? cfg.GetCND_Start_time() : 0;
                // Without a product configuration, the next claim time falls back to the end date,
                // so the countdown runs to the end date.
                long nextGetItemTime = cfg != null ? startTime + timeSpace : endDateSeconds;

                if (nextGetItemTime > endDateSeconds)
                {
                    times = endDateSeconds - sCurDate;
                }
                else if (nextGetItemTime <= endDateSeconds)
                {
                    times = nextGetItemTime - sCurDate;
                }
            }
        }

        DayGoldLabel.text = GameCoinUtil.ToQianFenHaoString(mothRewardInfo.getgold) + " " + ExlDataMgr.GetText(1081);
        // Total gold shown is the daily amount times 31; for example, 1000 a day shows 31000.
        TotalGoldLabel.text = GameCoinUtil.ToQianFenHaoString(mothRewardInfo.getgold * 31);

        bol = true;
    }

    /// <summary>
    /// Uses the product id when InitData found a product configuration, otherwise the record's
    /// goods id.
    /// </summary>
    public void OnClickPayBtn()
    {
        if (payItemInfo != null)
        {
            SdkforWin.ThroughArgs(payItemInfo.GetProductID());
        }
        else
        {
            SdkforWin.ThroughArgs(curMothRewardInfo.goodsId);
        }
    }

    private void OnClickPayBtn2()
    {
        if (payItemInfo != null)
        {
            SdkforWin.ThroughArgs(payItemInfo.GetProductID());
        }
        else
        {
            SdkforWin.ThroughArgs(curMothRewardInfo.goodsId);
        }
    }

    public void OnClickClose()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
