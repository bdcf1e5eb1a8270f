/*
 * Shows one running queue timer as a list row. QueueTimeInit or QueueTimeStudyInfo looks up the
 * queue of the given type, keeps its type, index, arguments and help flag, and works out the
 * seconds left and total length. Update counts down locally, fills the slider, tells the server
 * when time runs out and destroys the row, and every three seconds swaps the label between the
 * slot type name and its formatted details. Clicks open the QueueTimeSpeedUp window, send a help
 * or speed-up request, or delete the queue.
 */
using UnityEngine;
using net_pb;
using System;

public class QueueTimeStudyList : MonoBehaviour
{
    public GameObject deleteBtn;

    public UISlider queueSlider;
    public UILabel labName,
                    timeLab;
    public UISprite sliderBack,
                    sliderForeg,
                    sliderThumb;
    public UILabel timeListBtnLab;
    public UISprite timeListBtnSpr;
    public UIButton timeListBtn;

    /// <summary>
    /// Fixed by the first successful init and reused when the row is re-enabled.
    /// </summary>
    QueueTimeType StudyTimeType = QueueTimeType.QUEUE_NULL;
    PBQueueTimeInfo TimeInfo = new PBQueueTimeInfo();


    int type;                               // 建筑类型
    int index;                              // 排序位置
    PBStrings args;
    int IsHelp;
    private bool bol;
    private int AllTime;
    private int QueueTState;
    /// <summary>
    /// Seconds left, counted down by real frame time between server updates.
    /// </summary>
    private double d_delta;
    private bool changebol;
    /// <summary>
    /// Seconds until the label next switches between name and details.
    /// </summary>
    private float TICKT_TIME = 3f;

    void OnEnable()
    {
        Singleton<Game>.Instance.QueueTimeUpdate += QueueListUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += QueueTimeFinish;
        // A re-enabled row reloads its queue from the manager, so time spent disabled is not lost.
        if (StudyTimeType != QueueTimeType.QUEUE_NULL)
        {
            QueueTimeInit(StudyTimeType);
        }
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueListUpdate;
        Singleton<Game>.Instance.QueueTimeFinish -= QueueTimeFinish;
    }

    void QueueTimeFinish(QueueTimeType qType)
    {
        // Matches on type alone, so a finished queue of this type removes the row whatever its
        // index.
        if (type == (int)qType)
        {
            DestroyImmediate(gameObject);
        }
    }

    void QueueListUpdate(PBQueueTimeInfo qInfo)
    {
        if (type == qInfo.type && index == qInfo.index)
        {
            QueueTimeInit(StudyTimeType);
        }
    }

    void ClickDeleteQueueTimeBtn()
    {
        // Deleting these four queue types asks for confirmation first; the box calls
        // Queuetimeover, which sends the same delete.
        if (StudyTimeType == QueueTimeType.QUEUE_FORGING || StudyTimeType == QueueTimeType.QUEUE_BBSHIP || StudyTimeType == QueueTimeType.QUEUE_SCIENCE || StudyTimeType == QueueTimeType.QUEUE_CITYDEFENSE)
        {
            MessageCase mCase = new MessageCase();
            mCase.Show(ExlDataMgr.GetText((int)LanguageText.TECH_LOST),WorldUIMain.Instance.CenterCityUI, Queuetimeover);
        }
        else
        {
            GameSendMsg.C2SQueueTimeDelete(TimeInfo);//点击删除科技正在升级按钮
        }
    }

    void Queuetimeover(object obj)
    {
        GameSendMsg.C2SQueueTimeDelete(TimeInfo);//点击删除科技正在升级按钮
    }

    void ClickQueueSpeedUp()
    {
        //点击加速按钮
        if (QueueTState == (int)QueueTimeState.QUEUE_SPEED_UP)
        {
            //点击免费加速弹出界面
            ComponentBase coj = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/QueueTimePrefab/QueueTimeSpeedUp", 0);
            if (coj == null)
                return;
            QueueTimeSpeedUp queueObj = (QueueTimeSpeedUp)coj;
            // In speed-up mode the window opens for this row's type and index with no extra
            // argument.
            queueObj.InitQueueSpeedUp(type, index);

        }
        else        //向好友求助点击发送求助信息
        {
            // Otherwise the state value itself is sent as the request kind, and help mode also
            // pushes message 71 first. Game.C2CGuide runs after either path unless the window
            // failed to open.
            if (QueueTState == (int)QueueTimeState.QUEUE_HELP_FRIEND)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(71, false, new object[0]);
            }
            if (TimeInfo.args != null && TimeInfo.type == 1)
            {
                GameSendMsg.C2SQueueTimeSpeedUp(QueueTState, type, index, 0, TimeInfo.args.values[0], 1);
            }
            else
            {
                GameSendMsg.C2SQueueTimeSpeedUp(QueueTState, type, index, 0, "0", 1);
            }
        }
        Game.C2CGuide();
    }

    /// <summary>
    /// 初始化完成时间和时间
    /// </summary>
    /// <param name="queueType"></param>
    public void QueueTimeStudyInfo(QueueTimeType queueType)
    {
        if (queueType == QueueTimeType.QUEUE_FORGING ||
            queueType == QueueTimeType.QUEUE_BBSHIP ||
            queueType == QueueTimeType.QUEUE_SCIENCE ||
            queueType == QueueTimeType.QUEUE_CITYDEFENSE)
        {
            if (deleteBtn != null)
            {
                deleteBtn.SetActive(true);
            }
        }
        // Looked up with index -1; if the queue is gone the row destroys itself at once.
        PBQueueTimeInfo pqi = Game.QueTimeMgr.GetQueueTimeInfo(queueType, -1);
        if (pqi == null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        if (StudyTimeType == QueueTimeType.QUEUE_NULL)
        {
            StudyTimeType = queueType;
        }

        TimeInfo = pqi;
        type = pqi.type;
        index = pqi.index;
        args = pqi.args;
        IsHelp = pqi.is_helped;
        // The server clock value is divided by 1000 before comparing with endTime: a clock value
        // of 940000 gives 940, and with endTime 1000 leaves 60 seconds.
        long worldTime = Game.GetServerTimeSeconds()/1000;
        d_delta = pqi.endTime - worldTime;
        // Total length for the slider, from beginTime to finalTime.
        AllTime = pqi.finalTime - pqi.beginTime;
        QueueTimeStateInit();
        bol = true;
        

    }

    /// <summary>
    /// 初始化对象的队列时间
    /// </summary>
    public void QueueTimeInit(QueueTimeType queueType)
    {
        if (queueType == QueueTimeType.QUEUE_FORGING ||
            queueType == QueueTimeType.QUEUE_BBSHIP ||
            queueType == QueueTimeType.QUEUE_SCIENCE ||
            queueType == QueueTimeType.QUEUE_CITYDEFENSE)
        {
            if (deleteBtn != null)
            {
                deleteBtn.SetActive(true);
            }
        }
        PBQueueTimeInfo pqi = Game.QueTimeMgr.GetQueueTimeInfo(queueType, -1);
        if (pqi == null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        if (StudyTimeType == QueueTimeType.QUEUE_NULL)
        {
            StudyTimeType = queueType;
        }

        TimeInfo = pqi;
        type = pqi.type;
        index = pqi.index;
        args = pqi.args;
        IsHelp = pqi.is_helped;
        long worldTime = Game.GetServerTimeSeconds()/1000;
        d_delta = pqi.endTime - worldTime;
        AllTime = pqi.finalTime - pqi.beginTime;

        //首次初始化加速道具按钮
        QueueTimeStateInit2();

        bol = true;
    }

    void QueueTimeStateInit2()
    {
        //建筑类型声明
        labName.text = ExlField_SlotsType.GetSlotsShowType(type);
        QueueTimeStateInit();
    }

    /// <summary>
    /// 初始化orther显示
    /// </summary>
    void InitShowInfo()
    {
        string slotss = ExlField_SlotsType.GetSlotsShowInfo(type);
        // Forging queues with three or more arguments show only the third; other queues pass all
        // arguments to the format string, and with none the text is used as is.
        if (args != null && args.values.Count != 0)
        {
			if (StudyTimeType == QueueTimeType.QUEUE_FORGING)
			{
				//新装备队列只显示装备名字
				if(args.values.Count >= 3) {
					labName.text = string.Format(slotss, args.values.ToArray()[2]);
				}else{
					labName.text = string.Format(slotss, args.values.ToArray());
				}
			}
			else
			{
				labName.text = string.Format(slotss, args.values.ToArray());
			}
        }
        else
        {
            labName.text = slotss;
        }
    }

    void QueueTimeStateInit()
    {
        //建筑类型声明
        labName.text = ExlField_SlotsType.GetSlotsShowType(type);

        //是否支持向好友求助,1支持求助，0不支持求助
        int SupportHelp = ExlField_SlotsType.GetSlotsSupportHelp(type);
        // Help mode needs slot help support, no help yet asked for this queue, and an alliance;
        // anything else falls back to speed-up mode with white text.
        if (SupportHelp == 1 && IsHelp == 0 && Game.AlliancesMgr.AllianceState)//可求助并且没有求助并且有联盟
        {
            QueueTState = (int)QueueTimeState.QUEUE_HELP_FRIEND;
            timeListBtnLab.gameObject.SetActive(true);
            timeListBtnLab.text = ExlDataMgr.GetText((int)LanguageText.NOT_ALLIANCE_PERSON);
        }
        else
        {
            QueueTState = (int)QueueTimeState.QUEUE_SPEED_UP;
            timeListBtnLab.text = timeListBtnLab.text = ExlDataMgr.GetText((int)LanguageText.QUEUETIME_SPEEDUP);
			timeListBtnLab.color = new Color(1,1,1,1);
        }
    }

    void Update()
    {
        if (bol)
        {
            // The text shows the time before this frame's decrement. Example: 300 total and 60
            // left puts the slider at 0.8.
            timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)d_delta);
            d_delta -= RealTime.deltaTime;
            double durTime = AllTime - d_delta;
            queueSlider.value = (float)(durTime / (double)AllTime);

            // At zero the countdown stops, the server is told with the current UTC ticks and the
            // first argument for queue type 1, and the row is destroyed.
            if (d_delta <= 0)
            {
                d_delta = 0.1;
                bol = false;
                if (TimeInfo.type == 1 && TimeInfo.args != null)
                {
                    GameSendMsg.C2SQueueTimeOver(type, index, DateTime.UtcNow.Ticks, TimeInfo.args.values[0]);
                }
                else
                {
                    GameSendMsg.C2SQueueTimeOver(type, index, DateTime.UtcNow.Ticks, "0");
                }
                DestroyImmediate(gameObject);

            }
            TICKT_TIME -= RealTime.deltaTime;
            // The first tick shows the type name, the next the formatted details, and so on,
            // resetting the three-second timer each time.
            if (TICKT_TIME <= 0)
            {
                if (changebol)
                {
                    InitShowInfo();
                    TICKT_TIME = 3f;
                    changebol = false;
                }
                else
                {
                    QueueTimeStateInit2();
                    TICKT_TIME = 3f;
                    changebol = true;
                }
            }
        }
    }
}
