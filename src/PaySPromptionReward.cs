/*
 * Drives a sale-promotion button with a countdown to the end of the current day. Each server
 * promotion event stores the promotion id and rebuilds the state. Ids 0 and -1 hide the button;
 * any other id computes the seconds left until 23:59:59 and starts the countdown, which Update
 * runs down, hiding the button at zero. The last instance to wake is reachable through Instance,
 * and its button click opens the promotion window for the stored id.
 */
using UnityEngine;

public class PaySPromptionReward : MonoBehaviour
{
    public GameObject SalePromotionBtn;
    public UILabel TimeLabel;
    public UITable PayTable;

    private int curPromotionId;

    private bool bol;

    private static PaySPromptionReward _instance;
    /// <summary>
    /// Points at whichever instance ran Awake last.
    /// </summary>
    public static PaySPromptionReward Instance { get { return _instance; } }

    void Awake()
    {
        _instance = this;

        // The button stays hidden until a promotion event shows it.
        SalePromotionBtn.SetActive(false);
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.S2CPromotionEvent += S2CPromotionUpdate;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.S2CPromotionEvent -= S2CPromotionUpdate;
    }

    private double times;
    void Update()
    {
        if (bol)
        {
            times -= RealTime.deltaTime;
            TimeLabel.text = DateTimeExtend.ToHourMinuteSecondString((int)times);
            if (times <= 0)
            {
                bol = false;
                if (SalePromotionBtn != null)
                    SalePromotionBtn.SetActive(false);
            }
        }
    }

    private void S2CPromotionUpdate(int promotionId)
    {
        // Clearing the flag first leaves the countdown stopped when the new id is 0 or -1, since
        // only the normal path in InitPromotionInfo sets it again.
        bol = false;

        curPromotionId = promotionId;
        InitPromotionInfo(promotionId);
    }

    private void InitPromotionInfo(int promotionId)
    {
        TableReset();

        if (promotionId == 0 || promotionId == -1)
        {
            SalePromotionBtn.SetActive(false);
            return;
        }

        // Outside the world view the button is shown; inside it, the button keeps its current
        // state.
        if (!WorldUIMain.Instance.isInWorld)
        {
            SalePromotionBtn.SetActive(true);
        }

        // The server time value is divided by 1000 before being used as seconds.
        long curTime = Game.GetServerTimeSeconds() / 1000;
        GameDebug.Log("SPromotionReward=====11===== curTime"+curTime,"MyDebug=");
        string curDate = DateTimeExtend.ToTimeFormatStringByQuan((int)curTime, 1);
        GameDebug.Log("SPromotionReward====222===== curDate" + curDate, "MyDebug=");
        string targetTime = curDate + " 23:59:59";
        GameDebug.Log("SPromotionReward====333===== targetTime=== " + targetTime, "MyDebug=");
        double endTime = double.Parse(PayAcvitityList.endDateSeconds(targetTime));
        // Gives the seconds until the day's end; for example, a current time of 23:00:00 gives
        // 3599.
        times = endTime - curTime;
        GameDebug.Log("SPromotionReward====444===== times=== " + times, "MyDebug=");

        bol = true;
    }

    public void SetBtnActive(bool isActive)
    {
        TableReset();

        // While no countdown runs, requests to show or hide the button are ignored, but the table
        // is still refreshed.
        if (!bol)
        {
            return;
        }

        if (SalePromotionBtn != null)
        {
            SalePromotionBtn.SetActive(isActive);
        }

    }
    //刷新table并重新定位
    public void TableReset()
    {
        if (PayTable != null)
        {
            PayTable.Reposition();
            // Besides the immediate layout, repositionNow asks the table to lay out again on its
            // next update.
            PayTable.repositionNow = true;
        }

    }

    private void OnClickRewardBtn()
    {
        // The promotion window does not open while the popup manager is open with any popup
        // queued.
        if (Game.PopupControlMgr.IsOpen && Game.PopupControlMgr.PopupDic != null && Game.PopupControlMgr.PopupDic.Count > 0)
            return;

        ComponentBase tempComponentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PaySalePromotionUI", false);

        PaySalePromotionUI tempPanel = tempComponentBase as PaySalePromotionUI;
        tempPanel.InitSPromotion(curPromotionId);
    }
}
