/*
 * Shows one row of a daily, alliance or VIP mission list, built from a server mission info
 * message. Init chooses between two layouts. The auto-complete layout is used for alliance or
 * daily missions when the player's VIP level allows it and VIP is active. The normal layout picks
 * start, exclamation or collect from the mission state. QueueTimeState shows a countdown when the
 * server queue of the matching kind runs for this mission, and remembers that kind in qTime. When
 * a QueueTimeFinish event arrives for that kind, the row offers collect and asks the parent table
 * to relayout. The subscription lives from OnEnable to OnDisable.
 */
using UnityEngine;

public class QuestItemMgr : MonoBehaviour
{
    /// <summary>
    /// Id of the mission shown by this row; QueueTimeState compares server data against it.
    /// </summary>
    public int QuestId;
    public UILabel QuestName;
    public UILabel TimeLabel;
    public GameObject startBtn;
    public UILabel StartBtnLabel;
    public UILabel StartBtnTimeLabel;
    public UISprite StartBtnTimeBg;
    public GameObject collectBtn;
    public GameObject tanhaoSprite;
    public GameObject autoComplete;
    public UISprite BackSprite;
    public QuestReward Reward;
    public UISprite Bg;

    public QueueTimeStudyList Queuetime;

    /// <summary>
    /// Last mission info passed to Init. It is null until then, which RefreshQueueTime checks.
    /// </summary>
    private net_pb.S2CDailyMissionInfo mInfo;
    /// <summary>
    /// Queue kind whose timer this row started. It stays QUEUE_NULL when no timer belongs to the
    /// row, so finish events are then ignored.
    /// </summary>
    private QueueTimeType qTime = QueueTimeType.QUEUE_NULL;

    /// <summary>
    /// Quality tints for the name label and the background sprite. Quality 1 uses white for both;
    /// blue and yellow differ between label and sprite.
    /// </summary>
    Color Gray = Color.white;
    Color Green = new Color(61f / 255f, 219f / 255f, 41f / 255f, 255f / 255f);
    Color Blue = new Color(71f / 255f, 139f / 255f, 177f / 255f, 255f / 255f);
    Color Purple = new Color(213f / 255f, 000f / 255f, 235f / 255f, 255f / 255f);
    Color Yellow = new Color(255f / 255f, 129f / 255f, 006f / 255f, 255f / 255f);

    Color SpriteGray = Color.white;
    Color SpriteGreen = new Color(61f / 255f, 219f / 255f, 41f / 255f, 255f / 255f);
    Color SpriteBlue = new Color(30f / 255f, 175f / 255f, 255f / 255f, 255f / 255f);
    Color SpritePurple = new Color(213f / 255f, 000f / 255f, 235f / 255f, 255f / 255f);
    Color SpriteYellow = new Color(255f / 255f, 140f / 255f, 000f / 255f, 255f / 255f);

    Color BlueStartBtnLabel = new Color(75f / 255f, 182f / 255f, 241f / 255f, 255f / 255f);

    void OnEnable()
    {
        // The timer starts hidden each time the row is enabled and is shown again only by
        // QueueTimeState.
        Queuetime.gameObject.SetActive(false);
        RefreshQueueTime();
        Singleton<Game>.Instance.QueueTimeFinish += Instance_QueueTimeFinish;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.QueueTimeFinish -= Instance_QueueTimeFinish;
    }
    

    void Instance_QueueTimeFinish(QueueTimeType type)
    {
        // When this row's timer finishes, the reward moves to y -30, collect appears and the
        // exclamation hides. The parent UITable is then told to relayout, so the row's parent must
        // carry a UITable.
        if (qTime != QueueTimeType.QUEUE_NULL && type == qTime)
        {
            Reward.transform.localPosition = new Vector3(0, -30, 0);
            collectBtn.SetActive(true);
            tanhaoSprite.SetActive(false);
            transform.parent.GetComponent<UITable>().repositionNow = true;
        }
    }

	//开始
	public void OnStartBtnClick()
	{
        // Unlike collect, starting opens no loading indicator.
        GameSendMsg.C2SDoDailyMission(mInfo.id,mInfo.type);
    }

	//收获
	private void OnCollectBtnClick()
	{
        LittleLoading.Open(5);
        GameSendMsg.C2SDeliverMission(mInfo.type, mInfo.id);
    }

    private void OnAutoCompleteClick()
    {
        // With VIP active the mission is delivered at once; otherwise the VIP quests window opens
        // instead.
        if (Game.VIPMgr.GetifActive())
        {
            LittleLoading.Open(5);
            GameSendMsg.C2SDeliverMission(mInfo.type, mInfo.id);
        }
        else
            WorldUIMain.Instance.OpenUIWindowBase("Prefabs/VIP/VIPQuests");
    }

    private void RefreshQueueTime()
    {
        // Called from OnEnable, which can run before Init has supplied mInfo.
        if (mInfo == null)
        {
            return;
        }
        // For daily (2), alliance (4) and VIP (3) missions with no queue of that kind, the reward
        // is moved to y -30. Other types, or an existing queue, leave the layout unchanged.
        if (mInfo.type == 2)//日常任务
        {
            net_pb.PBQueueTimeInfo info = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_QUESTDAILY);
            if (info == null)
            {
                Reward.transform.localPosition = new Vector3(0, -30, 0);
                return;
            }
        }
        else if (mInfo.type == 4)//联盟
        {
            net_pb.PBQueueTimeInfo info = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_ALLIANCE);
            if (info == null)
            {
                Reward.transform.localPosition = new Vector3(0, -30, 0);
                return;
            }
        }
        else if (mInfo.type == 3)//VIP
        {
            net_pb.PBQueueTimeInfo info = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_VIP);
            if (info == null)
            {
                Reward.transform.localPosition = new Vector3(0, -30, 0);
                return;
            }
        }
    }

    public void QueueTimeState(net_pb.S2CDailyMissionInfo dailyInfo)
    {
        // Acts only on info for this row's mission, but branches on mInfo.type, so Init sets mInfo
        // before calling it.
        if (dailyInfo.id != QuestId)
        {
            return;
        }
        if (mInfo.type == 2)//日常任务
        {
            net_pb.PBQueueTimeInfo info = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_QUESTDAILY);
            if (info == null)
            {
                Reward.transform.localPosition = new Vector3(0, -30, 0);
                return;
            }

            // The queue's first argument is compared with this row's id. For example, "12" on row
            // 12 shows the timer and records qTime, while "15" returns with the timer hidden. A
            // non-numeric or missing argument throws.
            int id = int.Parse(info.args.values[0]);

            if (id != QuestId)
            {
                return;
            }
            CreatQueueTime(QueueTimeType.QUEUE_QUESTDAILY);

            qTime = QueueTimeType.QUEUE_QUESTDAILY;
        }
        else if (mInfo.type == 4)//联盟
        {
            net_pb.PBQueueTimeInfo info = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_ALLIANCE);
            if (info == null)
            {
                Reward.transform.localPosition = new Vector3(0, -30, 0);
                return;
            }
            int id = int.Parse(info.args.values[0]);
            if (id != QuestId)
            {
                return ;
            }
            CreatQueueTime(QueueTimeType.QUEUE_ALLIANCE);

            qTime = QueueTimeType.QUEUE_ALLIANCE;
        }
        else if (mInfo.type == 3)//VIP
        {
            net_pb.PBQueueTimeInfo info = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_VIP);
            if (info == null)
            {
                Reward.transform.localPosition = new Vector3(0, -30, 0);
                return;
            }
            int id = int.Parse(info.args.values[0]);
            if (id != QuestId)
            {
                return ;
            }
            CreatQueueTime(QueueTimeType.QUEUE_VIP);
            qTime = QueueTimeType.QUEUE_VIP;
        }
    }

    private void CreatQueueTime(QueueTimeType queueType)
    {
        // Shows the countdown and has it follow the given queue kind.
        Queuetime.gameObject.SetActive(true);
        Queuetime.QueueTimeStudyInfo(queueType);
    }

    public void Init(net_pb.S2CDailyMissionInfo info)
    {
        // Gives each start button a per-mission name, such as "startBtn7" for id 7.
        startBtn.gameObject.name = "startBtn" + info.id;
        // VIP limits row for the player's current level; a null row falls through to the normal
        // layout.
        ExlRow VipRow = ExlDataMgr.VIPLimit.GetRowById(Singleton<Game>.Instance.ClientRoleInfo.vip_level);
        // Alliance missions (4) get the auto-complete layout when the level's alliance field is
        // positive and VIP is active. The branch below does the same for daily missions (2) with
        // the daily field.
        if (VipRow != null && (int)VipRow.GetRowField(ExlField_VIPLimit.AllianceQuestNoTime) > 0 && info.type == 4 && Game.VIPMgr.GetifActive())
        {
            mInfo = info;
            QuestId = mInfo.id;

            ExlRow RowType = ExlDataMgr.QuestType.GetRowById(mInfo.quality);
            SetQuality(RowType);

            ExlRow RowName = ExlDataMgr.QuestArg.GetRowById(mInfo.nameId);
            QuestName.text = ExlDataMgr.GetTranslation(RowName.GetRowField(ExlField_DailyQuestArg.Name).ToString());

            // State 1 shows the timer and the exclamation instead of auto-complete; any other
            // state offers auto-complete. Start and collect stay hidden either way, and TimeLabel
            // is not set in this layout.
            if (mInfo.state == 1)
            {
                QueueTimeState(info);
                tanhaoSprite.SetActive(true);
                autoComplete.SetActive(false);
            }
            else
            {
                tanhaoSprite.SetActive(false);
                autoComplete.SetActive(true);
            }
            startBtn.SetActive(false);
            collectBtn.SetActive(false);

            Reward.Init(info.rewards, Bg);
        }
        else if (VipRow != null && (int)VipRow.GetRowField(ExlField_VIPLimit.DailyQuestNoTime) > 0 && info.type == 2 && Game.VIPMgr.GetifActive())
        {
            mInfo = info;
            QuestId = mInfo.id;

            ExlRow RowType = ExlDataMgr.QuestType.GetRowById(mInfo.quality);
            SetQuality(RowType);

            ExlRow RowName = ExlDataMgr.QuestArg.GetRowById(mInfo.nameId);
            QuestName.text = ExlDataMgr.GetTranslation(RowName.GetRowField(ExlField_DailyQuestArg.Name).ToString());

            if (mInfo.state == 1)
            {
                QueueTimeState(info);
                tanhaoSprite.SetActive(true);
                autoComplete.SetActive(false);
            }
            else
            {
                tanhaoSprite.SetActive(false);
                autoComplete.SetActive(true);
            }
            startBtn.SetActive(false);
            collectBtn.SetActive(false);

            Reward.Init(info.rewards, Bg);
        }
        else
        {
            mInfo = info;
            QuestId = mInfo.id;
            // In the normal layout mInfo is already set here, so QueueTimeState can show a running
            // timer for this mission.
            QueueTimeState(info);
            Reward.Init(info.rewards, Bg);

            ExlRow RowType = ExlDataMgr.QuestType.GetRowById(mInfo.quality);
            SetQuality(RowType);

            ExlRow RowName = ExlDataMgr.QuestArg.GetRowById(mInfo.nameId);
            QuestName.text = ExlDataMgr.GetTranslation(RowName.GetRowField(ExlField_DailyQuestArg.Name).ToString());
            TimeLabel.text = DateTimeExtend.ToSmartTimeFormatString(mInfo.time);

            // True when another mission of the same type is in progress. The start button is then
            // shown but disabled and greyed.
            bool isDoing = QuestMgr.IsQuestDoingByType(mInfo.type);
            // State 0 shows start, 1 shows the exclamation, 2 shows collect and 3 shows none of
            // them. Any other value leaves those three objects as they were.
            if (mInfo.state == 0)
            {
                startBtn.SetActive(true);
                if (isDoing)
                {
                    startBtn.GetComponent<UIButton>().isEnabled = false;
                    StartBtnLabel.color = Color.gray;
                    StartBtnTimeLabel.color = Color.gray;
                    StartBtnTimeBg.color = Color.black;
                }
                else
                {
                    startBtn.GetComponent<UIButton>().isEnabled = true;
                    StartBtnLabel.color = Color.white;
                    StartBtnTimeLabel.color = Color.white;
                    StartBtnTimeBg.color = Color.white;
                }
                tanhaoSprite.SetActive(false);
                collectBtn.SetActive(false);
            }
            else if (mInfo.state == 1)
            {
                startBtn.SetActive(false);
                tanhaoSprite.SetActive(true);
                collectBtn.SetActive(false);
            }
            else if (mInfo.state == 2)
            {
                startBtn.SetActive(false);
                tanhaoSprite.SetActive(false);
                collectBtn.SetActive(true);
            }
            else if (mInfo.state == 3)
            {
                startBtn.SetActive(false);
                tanhaoSprite.SetActive(false);
                collectBtn.SetActive(false);
            }

            // The normal layout never offers auto-complete.
            autoComplete.SetActive(false);
        }
    }

    private void SetQuality(ExlRow row)
    {
        // Quality types 1 to 5 each pick a tint pair; any other value leaves the previous colors
        // in place.
        switch ((int)row.GetRowField(ExlField_DailyQuestType.QuestType))
        {
            case 1:
                QuestName.color = Gray;
                BackSprite.color = SpriteGray;
                break;

            case 2:
                QuestName.color = Green;
                BackSprite.color = SpriteGreen;
                break;

            case 3:
                QuestName.color = Blue;
                BackSprite.color = SpriteBlue;
                break;

            case 4:
                QuestName.color = Purple;
                BackSprite.color = SpritePurple;
                break;

            case 5:
                QuestName.color = Yellow;
                BackSprite.color = SpriteYellow;
                break;
        }
    }
}
