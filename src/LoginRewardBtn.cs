/*
 * Drives the login reward button. Whenever the reward manager reports new state, Init decides
 * whether the button is shown and which upcoming reward it previews: an item icon, the item 73
 * gold effect, or a day badge. Init also decides whether the highlight effect and countdown label
 * appear, and reschedules local push reminders for the remaining days. Update counts the manager's
 * countdown down in real time and calls Game.S2CLoginReward once when it passes -0.5. Init runs
 * from Start and again on each LoginRewardResp event, subscribed from Awake to OnDestroy.
 */
using UnityEngine;

public class LoginRewardBtn : MonoBehaviour {

    public GameObject Effectobj;

    public UILabel Timecountdown;
    public UITexture AirIcon;
    public GameObject GoldEffect;
    public GameObject GoldEffectBg;
    public GameObject SevenDay;
    public TweenScale Ts;
    public GameObject WeakGuideFinger;

    /// <summary>
    /// Update writes the countdown text only while this is true. JudgeifShowAir clears it, and it
    /// is set again for type 1 rewards or by JudgeShowEffect.
    /// </summary>
    private bool ShowCountDownLabel=false;

    /// <summary>
    /// BigBox is used as the collider size when the previewed reward has item type 1, SmallBox
    /// otherwise.
    /// </summary>
    private Vector3 BigBox = new Vector3(160, 85, 0);
    private Vector3 SmallBox = new Vector3(100, 85, 0);

    /// <summary>
    /// Static copies of this button and its effect object are set in Awake. As with Instance, the
    /// last Awake to run wins.
    /// </summary>
    private static GameObject ThisLoginRewardBtn;
    private static GameObject ThisEffectobj;

    private bool StartCountDown = false;
    //这个时间的浮点计数
    private float CountDown=0;

    private float WeakGuideCountDown = 0f;

    private float AllTime;
    private float ShowTime;

    [HideInInspector]
    public bool ShowWeakGuide = false;

    public static LoginRewardBtn Instance;

    private int itemID;
    private int itemType;

    private bool IfShowFinger = false;

    void Awake()
    {
        // Both values are parsed from game config row 100. float.Parse throws a FormatException if
        // the text there is not a number.
        AllTime = float.Parse(ExlField_GameConfig.GetArg2(100));
        ShowTime = float.Parse(ExlField_GameConfig.GetArg3(100));
        
        Instance = this;
        ThisLoginRewardBtn = gameObject;
        ThisEffectobj = Effectobj;

        Ts.enabled = false;
        // Subscribed in Awake and removed in OnDestroy rather than in OnEnable/OnDisable, so Init
        // also reruns while the button is inactive, which is how a hidden button can be shown
        // again.
        Singleton<Game>.Instance.LoginRewardResp += Init;

    }
    void OnDestroy()
    {
        Singleton<Game>.Instance.LoginRewardResp -= Init;
    }
	// Use this for initialization
	void Start () {
        
		Init();
	}

    void Update()
    {
        if (StartCountDown)
        {
            // RealTime.deltaTime is NGUI's unscaled frame time, so the countdown keeps running
            // when Time.timeScale changes.
            CountDown -= RealTime.deltaTime;
            if (ShowCountDownLabel)
            {
                // Between 0 and -0.5 the label is not written and keeps its last value.
                if (CountDown >= 0)
                {
                    Timecountdown.text = DateTimeExtend.ToSmartTimeFormatString((int)CountDown);
                }

            }
            // Clamping and clearing StartCountDown make the server call happen once per countdown.
            // A new countdown only starts when Init runs again.
            if (CountDown < -0.5)
            {
                CountDown = -0.5f;
                StartCountDown = false;
                Game.S2CLoginReward();
            }
        }
    }

    

    public void SetWeakGuide(bool temp)
    {
        // true shows the weak guide finger only when no other guide finger is up, either because
        // AjustQuest is absent or because it reports none; in that case AjustQuest's finger 0 is
        // hidden first. false hides it.
        if (temp)
        {
            //是否正在上引导
            if (AjustQuest.Instance != null)
            {

                //木有引导
                if (!AjustQuest.Instance.HaveGuideFinger())
                {
                    AjustQuest.Instance.HideThisFinger(0);
                    if (WeakGuideFinger != null)
                    {
                        WeakGuideFinger.SetActive(temp);
                    }
                }
                else
                {
                    if (WeakGuideFinger != null)
                    {
                        WeakGuideFinger.SetActive(false);
                    }
                }
            }
            else
            {
                if (WeakGuideFinger != null)
                {
                    WeakGuideFinger.SetActive(temp);
                }
            }
        }
        else
        {
            if (WeakGuideFinger != null)
            {
                WeakGuideFinger.SetActive(temp);
            }
        }
        
    }
	

	private void Init () {
        // A FristRewardTime of 0 leaves CountDown and StartCountDown as they were. Otherwise a
        // non-positive countdown from the manager stops the timer.
        if (Game.LoginRewardMgr.FristRewardTime != 0)
        {
            CountDown = Game.LoginRewardMgr.GetCountDown();
            if (CountDown > 0)
            {
                StartCountDown = true;
            }
            else
            {
                StartCountDown = false;
            }

        }

        //是否这个按钮显示
        if (Game.LoginRewardMgr.GetIfShow())
        {
            if (ThisLoginRewardBtn != null)
            {
                ThisLoginRewardBtn.SetActive(true);
            }

            // Order matters: JudgeifShowAir resets the visuals and sets itemID, then
            // JudgeShowEffect reads that itemID and may turn the label or effect back on.
            JudgeifShowAir();
            //判断是否显示特效
            JudgeShowEffect();

            JudgeIfWeakGuide();
            SetTipsWhenOffLine();
        }
        else
        {
            if (ThisLoginRewardBtn != null)
            {
                ThisLoginRewardBtn.SetActive(false);
            }
        }
       
        
	}

    private void SetTipsWhenOffLine()
    {

        if (LocalPushManager.instance != null)
        {
            // All six reminders are removed first, so rescheduling on every Init leaves no stale
            // ones.
            LocalPushManager.instance.RemovePushMsg(LocalPushManager.PushMsgKey.LoginReward2);
            LocalPushManager.instance.RemovePushMsg(LocalPushManager.PushMsgKey.LoginReward3);
            LocalPushManager.instance.RemovePushMsg(LocalPushManager.PushMsgKey.LoginReward4);
            LocalPushManager.instance.RemovePushMsg(LocalPushManager.PushMsgKey.LoginReward5);
            LocalPushManager.instance.RemovePushMsg(LocalPushManager.PushMsgKey.LoginReward6);
            LocalPushManager.instance.RemovePushMsg(LocalPushManager.PushMsgKey.LoginReward7);

            // Nothing is rescheduled before the first reward has been claimed (LastRewardDay 0).
            if (Game.LoginRewardMgr.LastRewardDay > 0)
            {

                long time = 0;
                // Walks the days after the current claimable one up to day 7. For example, with
                // ShoudGetRewardID 3 it handles days 4 to 7 and passes 2 to 5 as the first
                // AddPushMsg argument.
                for (int i = Game.LoginRewardMgr.ShoudGetRewardID() + 1; i <= 7; i++)
                {
                    //对每天循环判断 是否推送 和倒计时
                    time = Game.LoginRewardMgr.GetCountDownTimeByID(i);
                    //判断表中推送开关是否为开
                    ExlRow line = ExlDataMgr.LoginReward.GetRowById(i);
                    // A day is scheduled only when its Push field equals 1. Its MessageId field
                    // picks the message, and GetCountDownTimeByID supplies the time.
                    bool push = ((int)line.GetRowField(ExlField_LoginReward.Push) == 1);
                    if (push)
                    {
                        //如果开 取出消息ID
                        int key = (int)line.GetRowField(ExlField_LoginReward.MessageId);
                        LocalPushManager.instance.AddPushMsg(i - 2, key, time, true);
                    }
                }
            }
        }
    }

    private void JudgeShowEffect()
    {
        // The effect is on when a newer day than the last claimed one is available and the
        // previewed item is not 73; for example, last 2 and should 3 turn it on. Otherwise the
        // countdown label is shown while fewer than 7 days have been claimed.
        if (Game.LoginRewardMgr.ShoudGetRewardID()-Game.LoginRewardMgr.LastRewardDay>0 && itemID!=73)
        {
            ThisEffectobj.SetActive(true);
        }
        else
        {
            ThisEffectobj.SetActive(false);
            if (Game.LoginRewardMgr.LastRewardDay < 7)
            {
                Timecountdown.gameObject.SetActive(true);
                ShowCountDownLabel = true;
            }
        }
    }


    private void JudgeifShowAir()
    { Timecountdown.gameObject.SetActive(false);

        ShowCountDownLabel = false;
        ThisEffectobj.transform.localPosition = Vector3.zero;

        Ts.enabled = false;

        GoldEffect.SetActive(false);
        GoldEffectBg.SetActive(false);
        SevenDay.SetActive(false);
        BoxCollider mycollider = gameObject.GetComponent<BoxCollider>();
        if (mycollider != null)
        {
            mycollider.size = SmallBox;
        }

        int ShouleGetRewardID = Game.LoginRewardMgr.ShoudGetRewardID();
        int lastRewardID = Game.LoginRewardMgr.LastRewardDay;

        //必须比上一个领取大一个 
        int ID = 0;
        // The previewed reward is the claimable day if it is newer than the last claimed one,
        // otherwise the next day. For example, last 3 with should 3 gives 4, and last 3 with
        // should 4 also gives 4.
        if (ShouleGetRewardID > lastRewardID)
        {
            ID = ShouleGetRewardID;
        }
        else
        {
            ID = ShouleGetRewardID + 1;
        }

        //显示满足点击的那个奖励
        ExlRow line = ExlDataMgr.LoginReward.GetRowById(ID);
        // With no row for ID, the visuals stay hidden and itemID keeps its previous value.
        if (line != null)
        {
            itemType = (int)line.GetRowField(ExlField_LoginReward.ItemType);
            // Item type 1 shows the item's icon with the tween, enlarges the collider and shows
            // the countdown below the icon.
            if (itemType == 1)
            {

                itemID = (int)line.GetRowField(ExlField_LoginReward.ItemId);

                AirIcon.mainTexture = GameAssetCache.LoadTexture(ExlField_Item.GetItemRes(itemID));

                //修改按钮大小
                if (mycollider != null)
                {
                    mycollider.size = BigBox;
                }


                AirIcon.gameObject.SetActive(true);
                SevenDay.SetActive(false);
                GoldEffect.SetActive(false);
                GoldEffectBg.SetActive(true);

                ThisEffectobj.SetActive(false);
                Timecountdown.gameObject.SetActive(true);
                Timecountdown.gameObject.transform.localPosition = new Vector3(15f, -33, 0);
                ShowCountDownLabel = true;


                Ts.enabled = true;
            }
            else
            {

                 itemID = (int)line.GetRowField(ExlField_LoginReward.ItemId);
                // Item 73 shows only the gold effect, with no countdown. Any other item shows the
                // day badge with the label moved to x 0.
                if (itemID == 73)
                {
                    Timecountdown.gameObject.SetActive(false);
                    AirIcon.gameObject.SetActive(false);
                    SevenDay.SetActive(false);
                    GoldEffect.SetActive(true);
                    GoldEffectBg.SetActive(false);
                }else
                {

                    Timecountdown.gameObject.transform.localPosition = new Vector3(0, -33f, 0f);
                    AirIcon.gameObject.SetActive(false);
                    SevenDay.SetActive(true);
                    GoldEffect.SetActive(false);
                    GoldEffectBg.SetActive(false);
                }
            }
        }
    }

    private void JudgeIfWeakGuide()
    {
        ShowWeakGuide = false;
        if (WeakGuideFinger != null)
        {
            WeakGuideFinger.SetActive(false);
        }
        
    }

    




    public void ClickLoginReward()
    {
        // The cast throws InvalidCastException if the opened window's component is not a
        // LoginRewardUI.
        ComponentBase ui = WorldUIMain.Instance.OpenWindowsBase("Prefabs/LoginReward/LoginRewardUI");
        ((LoginRewardUI)ui).InitLoginRewardUI();

    }
}
