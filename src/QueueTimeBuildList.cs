/*
 * Drives one row of running timers, either a queue identified by numeric type and index or a fleet
 * march. QueueTimeInfo, reached through InitQueueTimeBottomUI, InitQueueTimeType or matching
 * update events, loads a PBQueueTimeInfo. It builds two title texts in SetQueueTimeShowInfo and
 * sets bol, which starts the local countdown in Update. InitMarchTimeBottomUI instead switches the
 * row to march mode, where SetMarchInfo draws progress from the march's own times and button
 * clicks go to the march handlers. QueueTimeStateInit chooses the action button's mode and skin,
 * and it runs on every counting frame and on alliance events. When the countdown ends, the row
 * reports the queue as over and hides itself.
 */
using System;
using UnityEngine;
using net_pb;

public class QueueTimeBuildList : MonoBehaviour
{
    /// <summary>
    /// Set to this object in OnEnable; Queuetimeover hides it right after sending the delete.
    /// </summary>
    public GameObject thisgame;

    /// <summary>
    /// 进度度
    /// </summary>
    public UISlider queueSlider;
    /// <summary>
    /// 名称
    /// </summary>
    public UILabel labName;
    /// <summary>
    /// 剩余时间
    /// </summary>
    public UILabel timeLab;

    /// <summary>
    /// 进度条
    /// </summary>
    public UISprite sliderForeg;
    /// <summary>
    /// 进度条背景
    /// </summary>
    public UISprite sliderBack;
    /// <summary>
    /// 进度条滑块
    /// </summary>
    public UISprite sliderThumb;
    /// <summary>
    /// 行军路线按钮
    /// </summary>
    public UIButton timeListBtn;

    /// <summary>
    /// 取消按钮
    /// </summary>
    public UIButton timeCancelBtn;
    /// <summary>
    /// 取消按钮上的文字
    /// </summary>
    public UILabel timeCancelBtnLab;

    /// <summary>
    /// 行军路线按钮上的文字
    /// </summary>
    public UILabel timeListBtnLab;
    /// <summary>
    /// 行军路线按钮上的“铅笔标记”
    /// </summary>
    public UISprite timeListBtnSpr;

    // 队列类型
    int type;
    // 队列ID
    int index;
    // 附带信息
    PBStrings args;
    // 0.联盟帮助1.已协助2.免费
    int IsHelp;
    /// <summary>
    /// True while a queue countdown runs. QueueTimeInfo sets it; Close, the end of the countdown
    /// and a march reaching its target time clear it.
    /// </summary>
    bool bol;
    /// <summary>
    /// Full queue length, finalTime minus beginTime, used as the slider's divisor.
    /// </summary>
    int AllTime;
    // 加速按钮状态 1.立即完成 2.免费 3.联盟帮助
    [HideInInspector]
    public int QueueTState;
    /// <summary>
    /// For type 1 queues this holds args.values[3] (the building ID) and is passed to the speed-up
    /// window; other types hold -1.
    /// </summary>
    int _agrs = -1;
    /// <summary>
    /// Detail title text, shown by InitShowInfo.
    /// </summary>
    string _LableShowInfoTwo;
    /// <summary>
    /// Format string from the slot table that SetQueueTimeShowInfo fills with names and counts.
    /// </summary>
    string ChangShowInfo;
    /// <summary>
    /// Short title text, shown by InitInfo.
    /// </summary>
    string _LableShowInfoOne;

    /// <summary>
    /// Set only by InitMarchTimeBottomUI; it routes both buttons to the march branches.
    /// </summary>
    bool IsOpenMarchInfo = false;
    PBMarchInfo _marchInfo;

    double refreshCountTime;
    /// <summary>
    /// "OnSpeed" opens the march speed-up item window and "OnSpeedErr" pushes an error message; any
    /// other value makes the speed-up click do nothing.
    /// </summary>
    string _SpeedType;
    //深空奇迹需要增加的准备时间
    float startNextFrame;
    /// <summary>
    /// Seconds left. It is seeded from server time, then decreased by frame time in Update.
    /// </summary>
    private double d_delta;
    /// <summary>
    /// Starts false, so the first 3-second switch calls InitInfo. Because QueueTimeInfo already
    /// showed the short text, the detail text first appears after 6 seconds.
    /// </summary>
    private bool changebol;
    private float TICKT_TIME = 3;
    /// <summary>
    /// Used until QueueFreeTime reads the VIP limit in OnEnable.
    /// </summary>
    private int FreeTime = 30;
    /// <summary>
    /// Starts as an empty instance rather than null, so the null checks in OnEnable and
    /// QueueListUpdate pass before any queue is loaded.
    /// </summary>
    private PBQueueTimeInfo TimeInfo = new PBQueueTimeInfo();

    #region 游戏初始化
    //<summary>
    //初始化
    //</summary>
    void Awake()
    {
    }

    //<summary>
    //初始化
    //</summary>
    void OnEnable()
    {
        // Refreshing the limit before QueueTimeStateInit lets the button mode use the current VIP
        // value.
        QueueFreeTime();
        Singleton<Game>.Instance.QueueTimeUpdate += QueueListUpdate;
        Singleton<Game>.Instance.QueueTimeFinshInMgr += QueueTimeFinish;
        Singleton<Game>.Instance.VIPLevel += QueueFreeTime;
        Singleton<Game>.Instance.AllianceJoinOrCreate += AllianceJoinOrCreat;
        Singleton<Game>.Instance.AllianceDisMiss += AllianceDisMiss;
        Singleton<Game>.Instance.AllianceLeave += AllianceDisMiss;

        thisgame = this.gameObject;
        if (TimeInfo != null)
        {
            // Update's local countdown stops while the object is disabled, so re-enabling reseeds
            // the remaining time from the server clock; e.g. endTime 5000 and a server value of
            // 4970000 give 30.
            float delta = TimeInfo.endTime - (Game.GetServerTimeSeconds() / 1000);

            d_delta = delta;
            AllTime = TimeInfo.finalTime - TimeInfo.beginTime;
        }
        QueueTimeStateInit();
    }
    #endregion

    #region 消息监听
    void OnDisable()
    {
        // 消息监听
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueListUpdate;
        Singleton<Game>.Instance.QueueTimeFinshInMgr -= QueueTimeFinish;
        Singleton<Game>.Instance.VIPLevel -= QueueFreeTime;
        Singleton<Game>.Instance.AllianceJoinOrCreate -= AllianceJoinOrCreat;
        Singleton<Game>.Instance.AllianceDisMiss -= AllianceDisMiss;
        Singleton<Game>.Instance.AllianceLeave -= AllianceDisMiss;
    }

    /// <summary>
    /// Alliance help mode depends on AllianceState, so joining, creating, leaving or dismissal
    /// re-evaluate the button.
    /// </summary>
    void AllianceJoinOrCreat()
    {
        QueueTimeStateInit();
    }
    void AllianceDisMiss()
    {
        QueueTimeStateInit();
    }

    void QueueFreeTime()
    {
        FreeTime = Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);
    }
    void QueueTimeFinish(QueueTimeType qType, int Inindex, PBQueueTimeInfo info)
    {
        // Matched on both type and index, so finishing another queue of the same type leaves this
        // row alone.
        if (type == (int)qType && index == Inindex)
        {
            gameObject.SetActive(false);
        }
    }
    void QueueListUpdate(PBQueueTimeInfo qInfo)
    {
        // Applies an update only to the same type and index; a new index for the same type is
        // ignored.
        if (TimeInfo != null && TimeInfo.type == qInfo.type && TimeInfo.index == qInfo.index)
        {
            QueueTimeInfo(qInfo);
        }
    }
    #endregion

    public void InitQueueTimeType(int queueType)
    {
        // Takes whichever entry the manager returns for that type; a null result leaves the row
        // unchanged.
        PBQueueTimeInfo info = Game.QueTimeMgr.GetQueueTimeInfo((QueueTimeType)queueType);
        if (info == null)
            return;
        QueueTimeInfo(info);
    }
    void OnRecall()
    {
        ComponentBase collBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle");
        if (collBase == null)
        {
            return;
        }
        (collBase as ItemSingle).InitItemSingleByRecall(108, null, _marchInfo);
    }

    void JustGoHome(object obj)
    {
        GameSendMsg.C2SMarchGoHome(_marchInfo.marchId);
        return;
    }
    void ClickStopBtn()
    {
        MessageCase messageCase = new MessageCase();
        // In march mode a return is allowed only when MiracleMgr approves. State 1 opens the
        // recall item window, state 12 asks for confirmation first, and any other state goes home
        // at once.
        if (IsOpenMarchInfo)
        {
            if (Game.MiracleMgr.RetrunMarch(_marchInfo.marchId))
            {
                if (_marchInfo.state == 1)
                {
                    OnRecall();
                }
                else if (_marchInfo.state == 12)
                {
                    messageCase.Show(ExlDataMgr.GetText(6038), WorldUIMain.Instance.CenterCityUI, JustGoHome, null);
                }
                else
                {
                    JustGoHome(null);
                }
            }
            else
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127001, false);
            }
        }
        else
        {
            // Type 9 queues pick the confirmation text by whether the first arg is "1"; every
            // other type uses one shared text.
            if (TimeInfo.type == 9)
            {
                if (TimeInfo.args.values[0] == "1")
                {
                    messageCase.Show(ExlDataMgr.GetText(6036), WorldUIMain.Instance.CenterCityUI, Queuetimeover, null, null, null);
                }
                else
                {
                    messageCase.Show(ExlDataMgr.GetText(6037), WorldUIMain.Instance.CenterCityUI, Queuetimeover, null, null, null);
                }        
            }
            else
            {
                messageCase.Show(ExlDataMgr.GetText(6038), WorldUIMain.Instance.CenterCityUI, Queuetimeover, null, null, null);
            }
        }
    }
    //删除建造队列按钮回调
    private void Queuetimeover(object obj)
    {
        // For type 9 with first arg "1", the second arg is parsed as an int and stored before the
        // delete request is sent.
        if (TimeInfo.type == 9 && TimeInfo.args.values[0] == "1")//初始化道具ID
        {
            AirPlaneUI.CB.cancelChipItem = int.Parse(TimeInfo.args.values[1]);
        }
        GameSendMsg.C2SQueueTimeDelete(TimeInfo);
        // The row hides right away instead of waiting for a finish event.
        if (thisgame != null && thisgame.activeSelf)
        {
            thisgame.SetActive(false);
        }
    }
    /// <summary>
    /// 判断按钮触发
    /// </summary>
    void ClickQueueSpeedUp()
    {
        if (IsOpenMarchInfo)
        {
            // Other march speed types, such as "DontMove", do nothing here.
            if (_SpeedType == "OnSpeed")
            {
                ComponentBase itemBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon");
                if (itemBase == null)
                {
                    return;
                }
                (itemBase as ItemCommon).InitItemCommon(7, WorldUIMain.Instance.MarchSpeenUpProcess, _marchInfo.marchId);
            }
            else if (_SpeedType == "OnSpeedErr")
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-19406, false);
            }
        }
        else
        {
            // Mode 1 opens the speed-up window, and type 1 queues also pass the building ID held
            // in _agrs.
            if (QueueTState == 1)
            {
                ComponentBase itemBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
                if (itemBase == null)
                    return;
                if (type == 1)
                {
                    (itemBase as QueueTimeSpeedUp).InitQueueSpeedUp(type, index, _agrs);
                }
                else
                {
                    (itemBase as QueueTimeSpeedUp).InitQueueSpeedUp(type, index);
                }
                AudioClip item;
                item = GameAssetCache.LoadAudioClip("MusicClient/AnNiu/Ms_AN_01", false, true, true);
                BackSoundMgr.Instance.SoundRes.PlayOneShot(item);
            }
            else
            {
                // Modes 2 and 3 play their sounds; mode 3 also pushes message 71. Both then send
                // the speed-up request directly and hide the row.
                if (QueueTState == 2)
                {
                    AudioClip item;
                    item = GameAssetCache.LoadAudioClip("MusicClient/AnNiu/MusicClient/AnNiu/Ms_AN_LiJiWanCheng", false, true, true);
                    BackSoundMgr.Instance.SoundRes.PlayOneShot(item);
                }

                if (QueueTState == 3)
                {
                    AudioClip item;
                    item = GameAssetCache.LoadAudioClip("MusicClient/AnNiu/Ms_AN_QingQiuBangZhu", false, true, true);
                    BackSoundMgr.Instance.SoundRes.PlayOneShot(item);
                    Singleton<MessageTotalMgr>.Instance.PushMessage(71, false);//发送联盟邮件
                }
                // Type 1 queues with args send their first arg as the extra parameter; all others
                // send "0".
                if (TimeInfo.args != null && TimeInfo.type == 1)//建筑队列的额外参数设置
                {
                    if (QueueTState == 2 && type == 1 && int.Parse(TimeInfo.args.values[0]) == 2)
                    {
                        Game.C2CGuide();
                    }
                    GameSendMsg.C2SQueueTimeSpeedUp(QueueTState, TimeInfo.type, TimeInfo.index, 0, TimeInfo.args.values[0], 1);

                }
                else
                {
                    GameSendMsg.C2SQueueTimeSpeedUp(QueueTState, TimeInfo.type, TimeInfo.index, 0, "0", 1);
                }
                gameObject.SetActive(false);
            }
        }
    }
    public void InitQueueTimeBottomUI(QueueTimeType queuetype, int agss = 0)
    {
        _agrs = agss;
        // Uses the first entry of the type. For building queues, the entry also has to match agss
        // against args.values[3]; when nothing matches, the row closes.
        foreach (var item in Game.QueTimeMgr.QueueTimeList)
        {
            if (item.type == (int)queuetype)
            {
                if (queuetype == QueueTimeType.QUEUE_BUILDING)
                {
                    if (int.Parse(item.args.values[3]) == _agrs)
                    {
                        gameObject.SetActive(true);
                        QueueTimeInfo(item);
                        return;
                    }
                }
                else
                {
                    gameObject.SetActive(true);
                    QueueTimeInfo(item);
                    return;
                }
            }
        }
        Close();
    }

    public void InitMarchTimeBottomUI(PBMarchInfo marchInfo)
    {
        // A null march is ignored and leaves the row in its current mode.
        if (marchInfo != null)
        {
            _marchInfo = marchInfo;
            IsOpenMarchInfo = true;
            SetMarchLaInfo();
            QueueTimeStateInit();
        }
    }

    /// <summary>
    /// 设置行军UI的加速和取消显示
    /// </summary>
    void SetMarchLaInfo()
    {
        // Only states 1, 6, 9 and 12 are handled. State 9 changes only the label, and unlisted
        // states keep the previous label and _SpeedType.
        if (_marchInfo.state == 1)
        {
            _SpeedType = "OnSpeed";
            labName.text = ExlDataMgr.GetText(6039);//返回中
        }
        else if (_marchInfo.state == 6)
        {
            _SpeedType = "OnSpeed";
            labName.text = ExlDataMgr.GetText(6040);//攻击联盟要塞
        }
        else if (_marchInfo.state == 9)
        {
            labName.text = ExlDataMgr.GetText(6043);//铣矿中
        }
        else if (_marchInfo.state == 12)
        {
            _SpeedType = "DontMove";
            labName.text = ExlDataMgr.GetText(2126);
        }
    }

    public void Close()
    {
        bol = false;
        gameObject.SetActive(false);
    }

    public void QueueTimeInfo(PBQueueTimeInfo info)
    {
        // Order matters: the queue fields and countdown are set first, then the texts, then
        // InitInfo, which also runs QueueTimeStateInit. bol is set last, and that starts the
        // countdown.
        TimeInfo = info;
        type = info.type;
        index = info.index;
        args = info.args;
        if (info.type == 1)
        {
            // Type 1 queues need at least four args with a numeric fourth value, or int.Parse
            // throws.
            _agrs = int.Parse(info.args.values[3]);
        }
        else
        {
            _agrs = -1;
        }
        IsHelp = info.is_helped;
        float delta = info.endTime - (Game.GetServerTimeSeconds() / 1000);
        d_delta = delta;
        AllTime = info.finalTime - info.beginTime;
        SetQueueTimeShowInfo();
        InitInfo();
        bol = true;
    }
    void QueueTimeStateInit()
    {
        // The march branch for type 9 in state 12 disables the button and greys its label to
        // 142/255, about 0.557 per channel.
        if (_marchInfo != null && _marchInfo.marchType == 9 && _marchInfo.state == 12)
        {
            if (timeListBtn != null)
            {
                timeListBtn.isEnabled = false;
            }
            timeListBtnLab.color = new Color(142f / 255f, 142f / 255f, 142f / 255f);
        }
        else
        {
            if (timeListBtn != null)
            {
                timeListBtn.isEnabled = true;
            }

            // The cast truncates: with FreeTime 30, d_delta 29.7 becomes 29, which is below 30, so
            // free mode is chosen. Only type 1 queues can reach mode 2.
            if ((int)d_delta < FreeTime && type == 1)
            {
                QueueTState = 2;

                timeListBtnLab.text = ExlDataMgr.GetText(6033);//免费召回
                timeListBtnLab.color = new Color(1, 1, 1, 1);
                timeListBtn.normalSprite = "TY-ANzi_da_01";
                timeListBtn.hoverSprite = "TY-ANzi_da_02";
                timeListBtn.pressedSprite = "TY-ANzi_da_02";
                timeListBtnSpr.spriteName = "TY-ANzi_da_01";
                sliderForeg.spriteName = "JD-jindutiao_zi";
            }
            else
            {
                int SlotsSupportHelp = ExlField_SlotsType.GetSlotsSupportHelp(type);
                // Help mode needs a slot table value of 1, an unhelped queue and alliance
                // membership; anything else falls back to mode 1.
                if (SlotsSupportHelp == 1 && IsHelp == 0 && Game.AlliancesMgr.AllianceState)
                {
                    QueueTState = 3;
                    timeListBtnLab.text = ExlDataMgr.GetText(6034);//联盟帮助
                    timeListBtnLab.color = new Color(1, 1, 1, 1);
                    timeListBtn.normalSprite = "TY-ANlv_da_01";
                    timeListBtn.hoverSprite = "TY-ANlv_da_02";
                    timeListBtn.pressedSprite = "TY-ANlv_da_02";
                    timeListBtnSpr.spriteName = "TY-ANlv_da_01";
                    sliderForeg.spriteName = "TY-duilie_lansejindu_01";
                }
                else
                {
                    QueueTState = 1;
                    timeListBtnLab.text = ExlDataMgr.GetText(6035);//立即完成
                    timeListBtnLab.color = new Color(1, 1, 1, 1);
                    timeListBtn.normalSprite = "TY-ANlan_da_01";
                    timeListBtn.hoverSprite = "TY-ANlan_da_02";
                    timeListBtn.pressedSprite = "TY-ANlan_da_02";
                    timeListBtnSpr.spriteName = "TY-ANlan_da_01";
                    sliderForeg.spriteName = "TY-duilie_lansejindu_01";
                }
            }
        }
    }
    void Update()
    {
        if (IsOpenMarchInfo && _marchInfo != null)
        {
            SetMarchInfo();
        }
        if (bol)
        {
            // The label shows the value before this frame's decrease.
            timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)d_delta);

            d_delta -= UnityEngine.Time.deltaTime;
            double ltime = AllTime - d_delta;
            // Progress is elapsed over total; AllTime 120 and d_delta 30 give 90/120 = 0.75.
            queueSlider.value = (float)(ltime / AllTime);

            QueueTimeStateInit();

            if (d_delta <= 0)
            {
                // Setting d_delta to 0.1 and bol to false makes this block run once; the object is
                // hidden right after.
                d_delta = 0.1f;
                bol = false;
                if (TimeInfo.type == 1 && TimeInfo.args != null)
                {
                    if (TimeInfo.args != null)//训练队列的 驱动要 兵营阻断ID
                    {
                        GameSendMsg.C2SQueueTimeOver(type, index, System.DateTime.UtcNow.Ticks, TimeInfo.args.values[0]);
                    }
                }
                else
                {
                    GameSendMsg.C2SQueueTimeOver(type, index, System.DateTime.UtcNow.Ticks, "0");
                }
                gameObject.SetActive(false);

            }

            // The title alternates every 3 seconds between InitShowInfo and InitInfo.
            TICKT_TIME -= UnityEngine.Time.deltaTime;
            if (TICKT_TIME <= 0)
            {
                if (changebol)
                {
                    InitShowInfo();
                    TICKT_TIME = 3;
                    changebol = false;
                }
                else
                {
                    InitInfo();
                    TICKT_TIME = 3;
                    changebol = true;
                }
            }
        }
    }
    void SetMarchInfo()
    {
        if (_marchInfo.marchType == 9)//深空奇迹
        {
            float cur02 = _marchInfo.getCount / _marchInfo.targetTime * _marchInfo.curTime;
            if (Time.realtimeSinceStartup > startNextFrame)
            {
                startNextFrame = Time.realtimeSinceStartup + 3f;
            }
            // Remaining march time is targetTime minus curTime, truncated to an int for
            // formatting.
            timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)(_marchInfo.targetTime - _marchInfo.curTime));
        }
        else
        {
            timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)(_marchInfo.targetTime - _marchInfo.curTime));
        }
        queueSlider.value = _marchInfo.curTime / _marchInfo.targetTime;
        // Once the march reaches its target, bol is cleared so the queue countdown branch of
        // Update stops.
        if (_marchInfo.curTime >= _marchInfo.targetTime)
        {
            bol = false;
        }
        if (refreshCountTime > 0)
        {
            refreshCountTime -= RealTime.deltaTime;
        }
        else
        {
            refreshCountTime = 1;
        }
    }

    /// <summary>
    /// 具体展示的时候，要对显示进行控制
    /// </summary>
    void InitShowInfo()
    {
        Color currentColor;
        currentColor = new Color();
        // Only types 7, 11 and 12 get a colour; other types keep the label's current colour.
        if (type == 7)
        {
            currentColor.r = 234.0f / 255.0f;
            currentColor.g = 79.0f / 255.0f;
            currentColor.b = 72.0f / 255.0f;
            currentColor.a = 1.0f;
            labName.color = currentColor;
        }
        else if (type == 11)
        {
            currentColor.r = 83.0f / 255.0f;
            currentColor.g = 201.0f / 255.0f;
            currentColor.b = 88.0f / 255.0f;
            currentColor.a = 255.0f / 255.0f;
            labName.color = currentColor;
        }
        else if (type == 12)
        {
            currentColor.r = 226.0f / 255.0f;
            currentColor.g = 194.0f / 255.0f;
            currentColor.b = 97.0f / 255.0f;
            currentColor.a = 255.0f / 255.0f;
            labName.color = currentColor;
        }
        labName.text = _LableShowInfoTwo;
    }
    void InitInfo()
    {
        // Unlike InitShowInfo, this also re-evaluates the button mode before setting the short
        // text.
        QueueTimeStateInit();
        Color currentColor;
        currentColor = new Color();
        if (type == 7)
        {
            currentColor.r = 234.0f / 255.0f;
            currentColor.g = 79.0f / 255.0f;
            currentColor.b = 72.0f / 255.0f;
            currentColor.a = 1.0f;
            labName.color = currentColor;
        }
        else if (type == 11)
        {
            currentColor.r = 83.0f / 255.0f;
            currentColor.g = 201.0f / 255.0f;
            currentColor.b = 88.0f / 255.0f;
            currentColor.a = 1.0f;
            labName.color = currentColor;
        }
        else if (type == 12)
        {
            currentColor.r = 226.0f / 255.0f;
            currentColor.g = 194.0f / 255.0f;
            currentColor.b = 97.0f / 255.0f;
            currentColor.a = 255.0f / 255.0f;
            labName.color = currentColor;
        }

        labName.text = _LableShowInfoOne;
    }

    /// <summary>
    /// 将队列显示说明与参数拼接
    /// </summary>
    void SetQueueTimeShowInfo()
    {
        ExlRow ExlRow = null;
        // The slot show type is split on '&' into short texts; the first arg of the queue picks
        // index 0, 1 or 2.
        string[] TimeTypeShowInfo = ExlField_SlotsType.GetSlotsShowType(type).Split('&');
        ChangShowInfo = ExlField_SlotsType.GetSlotsShowInfo(type);
        string info = null;
        // Types not handled below leave both title texts from the previous queue.
        if (type == 1)
        {
            //建筑类型队列
            ExlRow = ExlDataMgr.Building.GetRowById(int.Parse(TimeInfo.args.values[1]));
            if (TimeTypeShowInfo != null && ExlRow != null)
            {
                _LableShowInfoOne = TimeTypeShowInfo[0];
                _LableShowInfoTwo = string.Format(ChangShowInfo, ExlDataMgr.GetTranslation(ExlRow.GetRowField(ExlField_Building.BuildingName).ToString()), TimeInfo.args.values[2].ToString());
            }
        }
        else if (type == 7 || type == 11 || type == 12)
        {
            //7研发队列 11部队制造队列 12造舰队列
            if (TimeTypeShowInfo != null)
            {
                // The first arg picks the kind: 1 unlock row, 2 and 3 ship row.
                if (int.Parse(TimeInfo.args.values[0]) == 1)
                {
                    // If the row lookup fails, only the short text is updated and the detail text
                    // keeps its old value.
                    ExlRow = ExlDataMgr.Unlock.GetRowById(int.Parse(TimeInfo.args.values[1]));
                    info = TimeTypeShowInfo[0];
                    if (ExlRow != null)
                    {
                        _LableShowInfoTwo = ExlDataMgr.GetTranslation(ExlRow.GetRowField(ExlField_Unlock.UnlockName).ToString());
                    }
                }
                else if (int.Parse(TimeInfo.args.values[0]) == 2)
                {
                    ExlRow = ExlDataMgr.Ship.GetRowById(int.Parse(TimeInfo.args.values[1]));
                    info = TimeTypeShowInfo[1];
                    if (ExlRow != null)
                    {
                        _LableShowInfoTwo = string.Format(ChangShowInfo, ExlDataMgr.GetTranslation(ExlRow.GetRowField(ExlField_Ship.ShipName).ToString()), TimeInfo.args.values[2]);
                    }
                }
                else if (int.Parse(TimeInfo.args.values[0]) == 3)
                {
                    ExlRow = ExlDataMgr.Ship.GetRowById(int.Parse(TimeInfo.args.values[1]));
                    info = TimeTypeShowInfo[2];
                    if (ExlRow != null)
                    {
                        _LableShowInfoTwo = string.Format(ChangShowInfo, ExlDataMgr.GetTranslation(ExlRow.GetRowField(ExlField_Ship.ShipName).ToString()), TimeInfo.args.values[2]);
                    }
                }
                _LableShowInfoOne = info;
            }
        }
        else if (type == 9)
        {
            //9战机制造队列
            string name = string.Empty;
            // Kind 2 leaves name empty, so its detail text is an empty string.
            if (int.Parse(TimeInfo.args.values[0]) == 1)
            {
                //生产战机
                ExlRow = ExlDataMgr.AirPlaneMake.GetRowById(int.Parse(TimeInfo.args.values[1]));
                if (ExlRow != null)
                {
                    int plane = (int)ExlRow.GetRowField(ExlField_AirPlaneMake.MakePlaneID);
                    ExlRow ExlPlaneRow = ExlDataMgr.AirPlane.GetRowById(plane);
                    if (ExlPlaneRow != null)
                    {
                        name = ExlDataMgr.GetTranslation(ExlPlaneRow.GetRowField(ExlField_AirPlane.PlaneName).ToString());
                    }
                }
            }
            else if (int.Parse(TimeInfo.args.values[0]) == 2)
            {
                //升级战机
            }
            else if (int.Parse(TimeInfo.args.values[0]) == 3)
            {
                //葫芦暴气
                ExlRow = ExlDataMgr.AirPlane.GetRowById(int.Parse(TimeInfo.args.values[1]));
                if (ExlRow != null)
                {
                    name = ExlDataMgr.GetTranslation(ExlRow.GetRowField(ExlField_AirPlane.PlaneName).ToString());
                }
            }
            if (TimeTypeShowInfo != null)
            {
                if (int.Parse(TimeInfo.args.values[0]) == 1)
                {
                    info = TimeTypeShowInfo[0];
                    _LableShowInfoTwo = name;
                }
                else if (int.Parse(TimeInfo.args.values[0]) == 2)
                {
                    info = TimeTypeShowInfo[1];
                    _LableShowInfoTwo = name;
                }
                else if (int.Parse(TimeInfo.args.values[0]) == 3)
                {
                    info = TimeTypeShowInfo[2];
                    _LableShowInfoTwo = string.Format(ChangShowInfo, name);
                }
                _LableShowInfoOne = info;
            }
        }
        else if (type == 10)
        {
            //巡航舰建造队列
            info = TimeTypeShowInfo[0];
            // Type 10 shows the format string as it is, with no arguments filled in.
            _LableShowInfoTwo = ChangShowInfo;
            _LableShowInfoOne = info;
        }
        else if (type == 2)
        {
            // Type 2 uses args.values[0] as the skill type row ID and args.values[1] as the second
            // format value.
            ExlRow = ExlDataMgr.SkillType.GetRowById(int.Parse(TimeInfo.args.values[0]));
            info = TimeTypeShowInfo[0];
            _LableShowInfoTwo = string.Format(ChangShowInfo, ExlDataMgr.GetTranslation(ExlRow.GetRowField(ExlField_SkillType.SkillName).ToString()), TimeInfo.args.values[1]);
            _LableShowInfoOne = info;
        }
    }
}
