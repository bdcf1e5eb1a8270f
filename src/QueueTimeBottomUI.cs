/*
 * Shows a countdown bar for one queue of a chosen type, redrawn each frame from the server clock.
 * InitQueueTimeBottomUI stores the type and building ID, then FindAQueue takes the first entry of
 * that type from the queue manager's list and passes it to QueueTimeUpdate. Later server updates
 * arrive through the same handler, which starts InitQueueTime for a matching queue. Update flips
 * the title every 3 seconds. When the time runs out, Update reports the queue as over and destroys
 * the object.
 */
using System;
using UnityEngine;
using net_pb;

// 队列倒计时
public class QueueTimeBottomUI : MonoBehaviour
{
    // 队列名
    public UILabel labName;

    // 进度条
    public UISlider slider;

    // 加速状态
    // 1.自己加速
    // 2.VIP免费
    // 3.联盟帮助
    public UILabel SpeedUpLabel;

    // 倒计时
    public UILabel LeftTime;
    /// <summary>
    /// Seconds left, capped at AllTime; ShowQueueTime recomputes it from the server clock every
    /// frame instead of counting down locally.
    /// </summary>
    private double lefttime;
    /// <summary>
    /// Sent as the first argument of the speed-up request. InitQueueTime sets 1 or 3, and
    /// ShowQueueTime can later move a type 1 queue to 2.
    /// </summary>
    private int queuestate;
    /// <summary>
    /// VIP free-time limit compared with lefttime; reread in Awake, about once a second in Update,
    /// on VIP events and when lefttime drops below it.
    /// </summary>
    private int FreeTime;
    private long AllTime;

    // 队列类型 -- 建筑队列
    private QueueTimeType Queuetype;
    /// <summary>
    /// Null until InitQueueTime runs, and ShowQueueTime returns early while it is null.
    /// </summary>
    private PBQueueTimeInfo QueueTimeInfo;
    private int BuildingID;
    /// <summary>
    /// Stays true until the first OnDisable, so OnEnable rescans only on later enables; the first
    /// scan comes from InitQueueTimeBottomUI.
    /// </summary>
    private bool FirstIn;
    private double d_delta;
    private int type;
    private int index;
    float CutDown = 1;
    float TICKT_TIME = 3;
    /// <summary>
    /// True shows the slot's show type next, false the formatted detail text.
    /// </summary>
    bool changebol = true;
    void Awake()
    {
        FreeTime = Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);
        FirstIn = true;
    }

    void OnEnable()
    {
        // Each subscription is removed in OnDisable, so a hidden bar reacts to no queue or VIP
        // events.
        Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += OnQueueTimeFinish;
        Singleton<Game>.Instance.VIPLevel += this.GetVipFreeTime;
        Singleton<Game>.Instance.VIPTime += this.GetVipFreeTime;
        if (!FirstIn)
        {
            FindAQueue();
        }
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish -= OnQueueTimeFinish;
        Singleton<Game>.Instance.VIPLevel -= GetVipFreeTime;
        Singleton<Game>.Instance.VIPTime -= GetVipFreeTime;
        FirstIn = false;

    }

    void Update()
    {
        if (CutDown > 0)
        {
            CutDown -= RealTime.deltaTime;
        }
        else
        {
            CutDown = 1;
            FreeTime = Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);
        }
        // d_delta comes from the previous frame's ShowQueueTime at the end of Update, so the end
        // is seen one frame after the time runs out.
        if (d_delta <= 0)
        {
            if (QueueTimeInfo.type == 1 && QueueTimeInfo.args != null)//训练队列的 驱动要 兵营阻断ID
            {
                GameSendMsg.C2SQueueTimeOver(type,index,System.DateTime.UtcNow.Ticks,QueueTimeInfo.args.values[0]);
            }
			else
            {
                GameSendMsg.C2SQueueTimeOver(type,index,System.DateTime.UtcNow.Ticks,"0");
            }

            GameObject.DestroyImmediate(gameObject);
        }
        TICKT_TIME -= RealTime.deltaTime;
        if (TICKT_TIME <= 0)
        {
            if (changebol)
            {
                labName.text = ExlField_SlotsType.GetSlotsShowType(type);
                TICKT_TIME = 3;
                changebol = false;
            }
            else
            {
                TICKT_TIME = 3;
                string _LableShowInfoTwo = ExlField_SlotsType.GetSlotsShowInfo(type);
                // With no args the label keeps its old text, yet changebol still flips.
                if (QueueTimeInfo.args != null && QueueTimeInfo.args.values.Count != 0)
                {
                    if (QueueTimeInfo.type == 9)
                    {
                        // Type 9 queues with three or more args format only the third value;
                        // shorter lists pass every value.
                        if (QueueTimeInfo.args.values.Count >= 3)
                        {
                            labName.text = string.Format(_LableShowInfoTwo, QueueTimeInfo.args.values[2]);
                        }
                        else
                        {
                            labName.text = string.Format(_LableShowInfoTwo, QueueTimeInfo.args.values.ToArray());
                        }
                    }
                    else
                    {
                        labName.text = string.Format(_LableShowInfoTwo, QueueTimeInfo.args.values.ToArray());
                    }
                }
                changebol = true;
            }
        }
        ShowQueueTime();
    }
    #region 添加建筑队列UI
    /// <summary>
    /// 添加队列
    /// </summary>
    /// <param name="qInfo"></param>
    private void QueueTimeUpdate(PBQueueTimeInfo qInfo)
    {
        // The event fires for every queue, and a building update must carry at least four args for
        // the BuildingID test.
        if (qInfo.type == (int)Queuetype)//如果是建筑队列，根据建筑ID来判断，是否为同一队列
        {
            if (Queuetype == QueueTimeType.QUEUE_BUILDING)
            {
                if (int.Parse(qInfo.args.values[3]) == BuildingID)
                {
                    InitQueueTime(qInfo);
                }
            }
            else
            {
                InitQueueTime(qInfo);
            }
        }
    }
    /// <summary>
    /// 关闭对应队列
    /// </summary>
    /// <param name="type"></param>
    private void OnQueueTimeFinish(QueueTimeType type)
    {
        // Matched by type only, so the end of any queue of this type hides the bar.
        if (type == Queuetype)
        {
            slider.value = 0;
            gameObject.SetActive(false);
        }
    }

   #endregion
    #region 初始化建筑队列

    // 初始化队列
    private void InitQueueTime(PBQueueTimeInfo qInfo)
    {
        gameObject.SetActive(true);
        QueueTimeInfo = qInfo;

        AllTime = qInfo.finalTime - qInfo.beginTime;
        // State 3 needs an unhelped queue, a slot that supports help and alliance membership;
        // otherwise state 1.
        if (qInfo.is_helped == 0 && ExlField_SlotsType.GetSlotsSupportHelp(qInfo.type) == 1 && Game.AlliancesMgr.AllianceState)
        {
            queuestate = 3;
            SpeedUpLabel.text = ExlDataMgr.GetText(6034);
        }
        else
        {
            queuestate = 1;
            SpeedUpLabel.text = ExlDataMgr.GetText(6035);
        }
        ShowQueueTime();
    }

    //显示队列时间
    private void ShowQueueTime()
    {
        if (QueueTimeInfo == null)
        {
            return;
        }
        // The server time is divided by 1000 first; e.g. endTime 5000 and a server value of
        // 4970000 give 30.
        lefttime = QueueTimeInfo.endTime - (Game.GetServerTimeSeconds() / 1000);
        if (lefttime > AllTime)
        {
            lefttime = AllTime;
        }
        LeftTime.text = DateTimeExtend.ToSmartTimeFormatString((int)lefttime);
        d_delta = lefttime;
        // Progress is elapsed over total: AllTime 120 and lefttime 30 give 90/120 = 0.75.
        double ltime = AllTime - d_delta;
        slider.value = (float)(ltime / AllTime);
        if (lefttime < FreeTime)
        {
            FreeTime = Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);
            // The queuestate != 2 test sets state 2 and its label once; only InitQueueTime moves
            // it back.
            if (lefttime < FreeTime && queuestate != 2 && QueueTimeInfo.type == 1)
            {
                queuestate = 2;
                SpeedUpLabel.text = ExlDataMgr.GetText(6033);
            }
        }
    }
    private void GetVipFreeTime()
    {
        FreeTime = Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);
    }

    // 取消
    public void ClickCancle()
    {
        MessageCase messageCase = new MessageCase();
        if (Queuetype == QueueTimeType.QUEUE_FORGING)
        {
            messageCase.Show(ExlDataMgr.GetText(6028), WorldUIMain.Instance.CenterCityUI, Queuetimeover, null, null, null);
        }
        else
        {
            messageCase.Show(ExlDataMgr.GetText(6029), WorldUIMain.Instance.CenterCityUI, Queuetimeover, null, null, null);
        }
    }
    //删除建造队列按钮回调
    private void Queuetimeover(object obj)
    {
        GameSendMsg.C2SQueueTimeDelete(QueueTimeInfo);
    }
    //立即完成按钮回调
    public void ClickQueueSpeedUp()
    {
        // The speed-up window opens whenever alliance help is unavailable; otherwise the request
        // goes out directly with the current queuestate.
        if (QueueTimeInfo.is_helped == 1 || ExlField_SlotsType.GetSlotsSupportHelp(QueueTimeInfo.type) != 1 || !Game.AlliancesMgr.AllianceState)
        {
            ComponentBase component = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/QueueTimePrefab/QueueTimeSpeedUp", 0);
            if (component == null)
            {
                return;
            }
            (component as QueueTimeSpeedUp).InitQueueSpeedUp(QueueTimeInfo.type, QueueTimeInfo.index);
        }
        else if (QueueTimeInfo.args != null && QueueTimeInfo.type == 1)//建筑队列的额外参数设置
        {
            GameSendMsg.C2SQueueTimeSpeedUp(queuestate,QueueTimeInfo.type,QueueTimeInfo.index,0,QueueTimeInfo.args.values[0],1);
        }
		else
        {
            GameSendMsg.C2SQueueTimeSpeedUp(queuestate,QueueTimeInfo.type,QueueTimeInfo.index,0,"0",1);
        }
    }

    #endregion
    #region 添加建筑队列类型储存UI
    public void InitQueueTimeBottomUI(QueueTimeType queuetype,int builingid = 0)
    {
        Queuetype = queuetype;
        BuildingID = builingid;
        FindAQueue();
    }
    private void FindAQueue()
    {
        // Records type and index of the first entry of this type even if QueueTimeUpdate then
        // rejects it for another building.
        foreach (var item in Game.QueTimeMgr.QueueTimeList)
        {
            if (item.type == (int)Queuetype)
            {
                gameObject.SetActive(true);
                type = item.type;
                index = item.index;
                QueueTimeUpdate(item);
                return;
            }
        }
        // Closes only if no queue was ever shown; an earlier queue stays on screen.
        if (QueueTimeInfo == null)
        {
            Close();
        }
    }
	#endregion
    public void Close()
    {
        slider.value = 0;
        gameObject.SetActive(false);
    }
}
