/*
 * Lets the player type a redeem code, send it to the server and see the rewards when the exchange
 * event returns. InputChangeUpdate cleans the typed value and enables the button once it reaches
 * MinInputNum characters. ClickExchangeName sends the code, opens a loading overlay and locks the
 * button for five seconds, which Update counts down. ExchangeSuccess, subscribed only while
 * enabled, closes the overlay and window and hands rewards on.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using net_pb;
using UnityEngine;

public class ExchangeCodeUI : ComponentBase
{
    public UIInput InputUserName;
    public UILabel ClueOnLab;
    public GameObject StrongholdUI;
    public UILabel ChangeNameInputLabel;
    public UIButton BtnAll;
    public UILabel ChangeBtnLabel;
    public GameObject CanUseFlagSpr;

    /// <summary>
    /// While canClickBtn is false, Update subtracts real time from delayTime and re-enables the
    /// button once it reaches 0.
    /// </summary>
    private bool canClickBtn = true;
    private float delayTime = 5;

    private static readonly int MinInputNum = 3;
    private static readonly int MaxInputNum = 20;
    private static readonly string CodeRuld = "^[A-Za-z0-9]+$";
    private string text = string.Empty;

    void Awake()
    {
        if(ChangeNameInputLabel != null)
        {
            ChangeNameInputLabel.text = ExlDataMgr.GetText(2000137);
        }
        BtnAll.isEnabled = false;
        // Grey at 142/255 per channel marks the button disabled; white marks it enabled.
        ChangeBtnLabel.color = new Color(142f / 255f, 142f / 255f, 142f / 255f);
        canClickBtn = true;
    }

    private void OnEnable()
    {
        ResetInput();
        Game.Instance.UseExchangeEvent += this.ExchangeSuccess;
    }

    private void OnDisable()
    {
        Game.Instance.UseExchangeEvent -= this.ExchangeSuccess;
    }

    void ResetInput()
    {
        if (InputUserName.value != string.Empty )
        {
            InputUserName.value = string.Empty;
        }
    }

    /// <summary>
    /// RealTime.deltaTime keeps the countdown running regardless of Time.timeScale.
    /// </summary>
    void Update()
    {
        if (!canClickBtn)
        {
            delayTime -= RealTime.deltaTime;
            if (delayTime <= 0)
            {
                canClickBtn = true;
                BtnAll.isEnabled = true;
                ChangeBtnLabel.color = Color.white;
            }
        }
    }

    /// <summary>
    /// Strips newlines, pipes and spaces, but measures length on the raw value; up to MaxInputNum
    /// the cleaned text is stored in text, while longer input is replaced by the last stored text.
    /// </summary>
    public void InputChangeUpdate()
    {
        string str = InputUserName.value;
        str = str.Replace("\n", string.Empty);
        str = str.Replace("|", string.Empty);
        str = str.Replace(" ", string.Empty);
        // Example: "AB 12" is 5 raw characters, stored as "AB12", enables the button and shows 20
        // - 5 = 15 remaining.
        float nameLength = InputUserName.value.Length;

        if (nameLength <= MaxInputNum)
        {
            text = str;
            InputUserName.value = text;
        }
        else
        {
            InputUserName.value = text;
        }
        if (nameLength < MinInputNum)
        {

            BtnAll.isEnabled = false;
            ChangeBtnLabel.color = new Color(142f / 255f, 142f / 255f, 142f / 255f);
            CanUseFlagSpr.SetActive(false);
            ClueOnLab.text = ExlDataMgr.GetText(2000138);
        }
        else
        {
            int ShengYuNums = MaxInputNum - (int)nameLength;
            if (ShengYuNums < 0)
            {
                ShengYuNums = 0;
            }

            BtnAll.isEnabled = true;
            ChangeBtnLabel.color = Color.white;
            CanUseFlagSpr.SetActive(true);
            ClueOnLab.text = string.Format(ExlDataMgr.GetText(1127), ShengYuNums);
        }
    }

    /// <summary>
    /// rewardList may be null; the overlay and window close in either case.
    /// </summary>
    void ExchangeSuccess(List<PBReward> rewardList)
    {
        LittleLoading.Close();
        WorldUIMain.Instance.CloseWindowsBase(null);
        if (rewardList != null)
        {
            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(rewardList);
        }
    }

    /// <summary>
    /// Only the minimum length is checked; after sending, the button stays disabled until Update's
    /// five-second countdown ends.
    /// </summary>
    void ClickExchangeName()
    {

        //表明已经符合邀请码要求
        if (InputUserName.value != null && InputUserName.value.Length >= MinInputNum)
        {
            LittleLoading.Open(20);
            GameSendMsg.C2S_USE_SERIAL(InputUserName.value, 1);

            canClickBtn = false;
            delayTime = 5;
            BtnAll.isEnabled = false;
            ChangeBtnLabel.color = new Color(142f / 255f, 142f / 255f, 142f / 255f);
        }
    }


    private bool CheckStringFormat()
    {
        Regex rx = new Regex(CodeRuld);
        bool bl = false;
        bl = rx.IsMatch(this.InputUserName.value);
        return bl;
    }

    public void ClickCloseBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
