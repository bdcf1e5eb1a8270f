/*
 * Drives a column of five queue buttons on the city screen and a slide-in detail panel for each. A
 * click passes a numeric tag from 1 to 5 through ClickBtn. ShowQueueTimeData first logs the click,
 * refreshes panel contents from Game.QueTimeMgr and may send an instant-finish request through
 * CheckTypeFinish. Only if no such request went out does ShowSliderPanel pop the button out and
 * slide its panel in. Open state is shared with QueueTimeUI.Instance through its isClick1 to
 * isClick5 flags, and tag N drives element N-1 of the 0-based cityTimeBtn and cityTimePan arrays.
 */
using UnityEngine;
using System.Collections.Generic;
using net_mine = net_pb;
public class CityTimeBt : MonoBehaviour {
    public UIScrollView CityScrollView;
    public CityTimeBtn[] cityTimeBtn;
    public CityTimeInfoControl cityTimeInfoControl;
    public QueuePanelClose[] PanelClose;
    public UISprite _LineSpr;
    public UILabel _Text;
    /// <summary>
    /// Static handle to this component, assigned in Awake; if several instances exist it refers to
    /// whichever woke last.
    /// </summary>
    public static CityTimeBt CB;
    private bool _isOpen = false;
    private GameObject timeMarchPrefab;
    /// <summary>
    /// Resting x of every button. ShowSliderPanel treats a button at exactly this x as collapsed
    /// and allowed to pop out.
    /// </summary>
    private float AixX = 20;
    /// <summary>
    /// The x a button is tweened to when its queue is opened.
    /// </summary>
    private float PopAixX = -39;
    public int NextBtStrct = -1;
    private List<net_pb.PBQueueTimeInfo> buildTemp = new List<net_pb.PBQueueTimeInfo>();
    /// <summary>
    /// Largest remaining time at which a building entry is finished at once instead of opened. It
    /// starts at 30 and is replaced by the VIP limit each time CheckTypeFinish scans a non-empty
    /// queue list.
    /// </summary>
    private int FreeTimess = 30;
    /// <summary>
    /// Target x of an opened panel. Hidden panels sit at x 600, and every open tween starts from
    /// there.
    /// </summary>
    private float PanelAix = -307.0f;
    private void Awake()
    {
        CB = this;
    }
    /// <summary>
    /// Closes every QueueTimeUI panel whenever this component is disabled, if that UI currently
    /// exists.
    /// </summary>
    void OnDisable()
    {
        if (QueueTimeUI.Instance != null) {
            QueueTimeUI.Instance.AllClose();
        }
    }
    /// <summary>
    /// The fill methods below forward to cityTimeInfoControl; passing null to one of the control's
    /// methods clears that queue's panel, which is all each *FreetTime method does.
    /// </summary>
    public void InitBuilding(List<net_pb.PBQueueTimeInfo> BuildInfo)
    {
        cityTimeInfoControl.BuildInfos(BuildInfo);
    }
    public void FreetTime()
    {
        cityTimeInfoControl.BuildInfos(null);
    }
    public void InitResearch(net_pb.PBQueueTimeInfo Info)
    {
        cityTimeInfoControl.ResearchsInfo(Info);
    }
    public void ResearchFreetTime()
    {
        cityTimeInfoControl.ResearchsInfo(null);
    }
    public void QueustFreetTime()
    {
        cityTimeInfoControl.TaskInfo(null);
    }
    public void InitQuestion(List<net_pb.PBQueueTimeInfo> Info)
    {
        cityTimeInfoControl.TaskInfo(Info);
    }
    public void MakingFreetTime()
    {
        cityTimeInfoControl.RepairOrMakingsInfo(null);
    }
    public void InitRepairOrMaking(List<net_pb.PBQueueTimeInfo> makingTemp)
    {
        cityTimeInfoControl.RepairOrMakingsInfo(makingTemp);
    }
    /// <summary>
    /// The tag must parse as an integer, or int.Parse throws. ShowQueueTimeData runs first because
    /// it is what sets IsJustFinish; when a finish request was just sent, the panel is not opened.
    /// </summary>
    public void ClickBtn(string tag)
    {
        AjustQuest.Instance.CloseQuestFinger();
        int val = int.Parse(tag);
        ShowQueueTimeData(val);
        if (Game.QueTimeMgr.IsJustFinish)
            return;
        ShowSliderPanel(val);
    }
    /// <summary>
    /// Decides whether a click finishes a queue at once, leaving Game.QueTimeMgr.IsJustFinish true
    /// if a request went out. The flag is cleared first so a result from an earlier click never
    /// carries over.
    /// </summary>
    void CheckTypeFinish(int _tag)
    {
        Game.QueTimeMgr.IsJustFinish = false;
        // Tag 9, which the equipment click passes in, first checks planeInfo.opt. Any non-zero
        // value sends C2SGetPlane and ends the check before the queue list is scanned.
        if (_tag == 9)
        {
            if (Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt != 0)
            {
                GameSendMsg.C2SGetPlane();
                Game.QueTimeMgr.IsJustFinish = true;
                return;
            }
        }
        if (Game.QueTimeMgr.QueueTimeList.Count > 0)
        {
            // The VIP limit is fetched here, just before FreeTimess is compared, so a changed VIP
            // level takes effect on the next click.
            QueueFreeTime();
            // Only the first entry that is a building entry and whose type also equals _tag can
            // trigger a request. For any _tag other than the building value, the loop sends
            // nothing.
            for (int iKey = 0; iKey < Game.QueTimeMgr.QueueTimeList.Count; iKey++)
            {
                if (Game.QueTimeMgr.QueueTimeList[iKey].type == (int)QueueTimeType.QUEUE_BUILDING)
                {
                    // Remaining time is endTime minus the server time value divided by 1000. For
                    // example, endTime 5000 with a server value of 4980000 gives 5000 - 4980 = 20,
                    // which is within the default 30, so a finish request is sent.
                    float _curTime = Game.QueTimeMgr.QueueTimeList[iKey].endTime - Game.GetServerTimeSeconds() / 1000;
                    if (Game.QueTimeMgr.QueueTimeList[iKey].type == _tag)
                    {
                        if (_curTime <= FreeTimess)
                        {
                            // The entry's first args value goes with the request when args exist;
                            // otherwise the string "0" is sent in its place.
                            if (Game.QueTimeMgr.QueueTimeList[iKey].args != null && Game.QueTimeMgr.QueueTimeList[iKey].type == (int)QueueTimeType.QUEUE_BUILDING)
                            {
                                GameSendMsg.C2SQueueTimeSpeedUp((int)OperationalType.SU_FINISH, Game.QueTimeMgr.QueueTimeList[iKey].type, Game.QueTimeMgr.QueueTimeList[iKey].index, 0, Game.QueTimeMgr.QueueTimeList[iKey].args.values[0], 1);
                            }
                            else
                            {
                                GameSendMsg.C2SQueueTimeSpeedUp((int)OperationalType.SU_FINISH, Game.QueTimeMgr.QueueTimeList[iKey].type, Game.QueTimeMgr.QueueTimeList[iKey].index, 0, "0", 1);
                            }

                            // Set before returning so that ClickBtn skips ShowSliderPanel for this
                            // click.
                            Game.QueTimeMgr.IsJustFinish = true;
                            return;
                        }
                    }
                }
            }
        }
    }
    void QueueFreeTime() {
        FreeTimess = Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);
    }
    /// <summary>
    /// Toggles the panel for tags 1 to 5; any other tag does nothing. A click proceeds only if the
    /// button sits at AixX or isWeup holds, and otherwise all panels and buttons are reset. When it
    /// proceeds, the queue's isClick flag chooses between sliding the panel in (flag false) and
    /// closing it (flag true).
    /// </summary>
    void ShowSliderPanel(int tag = 0)
    {
        bool isTout = false;
        bool isWeup = false;
        if (QueueTimeUI.Instance != null)
        {
            // isWeup is true only when QueueTimeUI exists and its queueTimeTween flag equals 1.
            // While it holds, buttons are neither popped out nor reset.
            isWeup = QueueTimeUI.Instance.queueTimeTween.flag == 1 ? true : false;
        }
        switch (tag)
        {
            case 1:
                {
                    // Button rows sit at y -35, -115, -195, -275 and -355, 80 apart.
                    // ResetBtPostion returns buttons to the same rows.
                    Vector3 cactiveQuestTran1 = cityTimeBtn[0].gameObject.transform.localPosition;
                    if (cactiveQuestTran1.x == AixX || isWeup)
                        isTout = true;
                    if (isTout)
                    {
                        if (!isWeup)
                        {
                            // All buttons go back to rest before this one pops out, so at most one
                            // button is out at a time.
                            AllResetBtPostion();
                            TweenPosition activeQuestTween = TweenPosition.Begin(cityTimeBtn[0].gameObject, 0.1f, Vector3.zero);
                            activeQuestTween.from = new Vector3(AixX, -35, 0);
                            activeQuestTween.to = new Vector3(PopAixX, -35, 90);
                            activeQuestTween.style = UITweener.Style.Once;
                        }
                        if (QueueTimeUI.Instance != null && QueueTimeUI.Instance.isClick1 == false)
                        {
                            // AllResetPostion must run before this panel is activated. It
                            // deactivates every panel and clears every isClick flag, so reversing
                            // the order would leave the panel hidden and its flag cleared.
                            AllResetPostion();
                            cityTimeBtn[0].SetClick(true);
                            QueueTimeUI.Instance.isClick1 = true;
                            if (!cityTimeInfoControl.cityTimePan[0].gameObject.activeSelf)
                                cityTimeInfoControl.cityTimePan[0].gameObject.SetActive(true);

                            TweenPosition queueTween1 = cityTimeInfoControl.cityTimePan[0].GetComponent<TweenPosition>();
                            // Panel 1 slides from the hidden x 600 to PanelAix at y -281 over 0.2
                            // seconds.
                            queueTween1.from = new Vector3(600, -281, 0);
                            queueTween1.to = new Vector3(PanelAix, -281, 0);
                            queueTween1.duration = 0.2f;
                            queueTween1.style = UITweener.Style.Once;
                        }
                        else
                        {
                            // isClick1 was already true, meaning this panel is open, so resetting
                            // all panels closes it: a second click toggles it shut.
                            AllResetPostion();
                        }
                    }
                    else
                    {
                        // The button was not at AixX, so it was already popped out; the click
                        // closes every panel and, unless isWeup holds, returns the buttons to
                        // rest.
                        AllResetPostion();
                        if (!isWeup)
                        {
                            AllResetBtPostion();
                        }
                    }
                    break;
                }
            case 2:
                {
                    Vector3 cactiveQuestTran2 = cityTimeBtn[1].gameObject.transform.localPosition;
                    if (cactiveQuestTran2.x == AixX || isWeup)
                        isTout = true;
                    if (isTout)
                    {
                        if (!isWeup)
                        {
                            AllResetBtPostion();
                            cityTimeInfoControl.cityTimePan[1].gameObject.SetActive(true);
                            TweenPosition activeTween = TweenPosition.Begin(cityTimeBtn[1].gameObject, 0.1f, Vector3.zero);
                            activeTween.from = new Vector3(-AixX, -115, 0);
                            activeTween.to = new Vector3(PopAixX, -115, 90);
                            activeTween.style = UITweener.Style.Once;
                        }
                        // Same toggle as tag 1, for the second panel at y -325.
                        if (QueueTimeUI.Instance != null && QueueTimeUI.Instance.isClick2 == false)
                        {
                            AllResetPostion();
                            cityTimeInfoControl.cityTimePan[1].gameObject.SetActive(true);
                            TweenPosition queueTween2 = cityTimeInfoControl.cityTimePan[1].GetComponent<TweenPosition>();
                            queueTween2.from = new Vector3(600, -325, 0);
                            queueTween2.to = new Vector3(PanelAix, -325, 0);
                            queueTween2.duration = 0.2f;
                            queueTween2.style = UITweener.Style.Once;
                            cityTimeBtn[1].SetClick(true);
                            QueueTimeUI.Instance.isClick2 = true;
                        }
                        else
                        {
                            AllResetPostion();
                        }
                    }
                    else
                    {
                        AllResetPostion();
                        if (!isWeup)
                        {
                            AllResetBtPostion();
                        }
                    }

                    break;
                }
            case 3:
                {
                    Vector3 cactiveQuestTran3 = cityTimeBtn[2].gameObject.transform.localPosition;
                    if (cactiveQuestTran3.x == AixX || isWeup)
                        isTout = true;
                    if (isTout)
                    {
                        if (!isWeup)
                        {
                            AllResetBtPostion();
                            TweenPosition activeTween = TweenPosition.Begin(cityTimeBtn[2].gameObject, 0.1f, Vector3.zero);
                            activeTween.from = new Vector3(AixX, -195, 0);
                            activeTween.to = new Vector3(PopAixX, -195, 90);
                            activeTween.style = UITweener.Style.Once;
                        }
                        if (QueueTimeUI.Instance != null && QueueTimeUI.Instance.isClick3 == false)
                        {
                            AllResetPostion();
                            cityTimeBtn[2].SetClick(true);

                            cityTimeInfoControl.cityTimePan[2].gameObject.SetActive(true);
                            TweenPosition queueTween3 = cityTimeInfoControl.cityTimePan[2].GetComponent<TweenPosition>();
                            // Panel 3 is moved to its start point before the tween so it begins
                            // off to the right. Its target x of -307 equals PanelAix.
                            cityTimeInfoControl.cityTimePan[2].gameObject.transform.localPosition = new Vector3(600, -297, 0);
                            queueTween3.from = new Vector3(600, -297, 0);
                            queueTween3.to = new Vector3(-307, -297, 0);
                            queueTween3.duration = 0.2f;
                            QueueTimeUI.Instance.isClick3 = true;
                        }
                        else
                        {
                            AllResetPostion();
                        }
                    }
                    else
                    {
                        if (!isWeup)
                        {
                            AllResetBtPostion();
                        }
                        AllResetPostion();
                    }
                    break;
                }
            case 4:
                {
                    Vector3 cactiveQuestTran4 = cityTimeBtn[3].gameObject.transform.localPosition;
                    if (cactiveQuestTran4.x == AixX || isWeup)
                        isTout = true;
                    if (isTout)
                    {
                        if (!isWeup)
                        {
                            AllResetBtPostion();
                            TweenPosition activeTween = TweenPosition.Begin(cityTimeBtn[3].gameObject, 0.1f, Vector3.zero);
                            activeTween.from = new Vector3(AixX, -275, 0);
                            activeTween.to = new Vector3(PopAixX, -275, 90);
                            activeTween.style = UITweener.Style.Once;
                        }
                        if (QueueTimeUI.Instance != null && QueueTimeUI.Instance.isClick4 == false)
                        {
                            AllResetPostion();
                            cityTimeBtn[3].SetClick(true);
                            QueueTimeUI.Instance.isClick4 = true;
                            cityTimeInfoControl.cityTimePan[3].gameObject.SetActive(true);
                            TweenPosition activeQuestQueueTween = cityTimeInfoControl.cityTimePan[3].GetComponent<TweenPosition>();
                            activeQuestQueueTween.from = new Vector3(600, 0, 0);
                            activeQuestQueueTween.to = new Vector3(0, 0, 0);

                            activeQuestQueueTween.from = new Vector3(600, -311, 0);
                            // Panel 4 slides to PanelAix at y -311.
                            activeQuestQueueTween.to = new Vector3(PanelAix, -311, 0);
                            activeQuestQueueTween.duration = 0.2f;
                            activeQuestQueueTween.style = UITweener.Style.Once;
                        }
                        else
                        {
                            AllResetPostion();
                        }
                    }
                    else
                    {
                        if (!isWeup)
                        {
                            AllResetBtPostion();
                        }
                        AllResetPostion();
                    }
                    break;
                }
            case 5:
                Vector3 cactiveQuestTran5 = cityTimeBtn[4].gameObject.transform.localPosition;
                if (cactiveQuestTran5.x == AixX || isWeup)
                    isTout = true;
                if (isTout)
                {
                    if (!isWeup)
                    {
                        AllResetBtPostion();
                        TweenPosition activeTween = TweenPosition.Begin(cityTimeBtn[4].gameObject, 0.1f, Vector3.zero);
                        activeTween.from = new Vector3(AixX, -355, 0);
                        activeTween.to = new Vector3(PopAixX, -355, 90);
                        activeTween.style = UITweener.Style.Once;
                    }
                    if (QueueTimeUI.Instance != null && QueueTimeUI.Instance.isClick5 == false)
                    {
                        AllResetPostion();
                        cityTimeBtn[4].SetClick(true);
                        QueueTimeUI.Instance.isClick5 = true;
                        cityTimeInfoControl.cityTimePan[4].gameObject.SetActive(true);
                        TweenPosition activeMarChTween = cityTimeInfoControl.cityTimePan[4].GetComponent<TweenPosition>();
                        activeMarChTween.from = new Vector3(600, -326, 0);
                        // Target x -307 equals PanelAix; the march panel rests at y -326 when
                        // open.
                        activeMarChTween.to = new Vector3(-307, -326, 0);
                        activeMarChTween.duration = 0.2f;
                        activeMarChTween.style = UITweener.Style.Once;
                    }
                    else
                    {
                        AllResetPostion();
                    }
                }
                else
                {
                    if (!isWeup)
                    {
                        AllResetBtPostion();
                    }
                    AllResetPostion();
                }

                break;
        }
    }

    /// <summary>
    /// Resets tags 1 through the panel count in order. Each ResetPosition(i) deactivates every
    /// panel except i, and no reset reactivates a panel. With five panels, all five end inactive,
    /// every isClick flag is false and no button is highlighted.
    /// </summary>
    public void AllResetPostion()
    {
        for (int i = 1; i <= cityTimeInfoControl.cityTimePan.Length; i++)
        {
            ResetPosition(i);
        }
    }
    /// <summary>
    /// Returns every button to its rest position at AixX on its own row.
    /// </summary>
    public void AllResetBtPostion()
    {
        for (int i = 1; i <= cityTimeBtn.Length; i++)
        {
            ResetBtPostion(i);
        }
    }


    /// <summary>
    /// Whatever the tag, this clears all five isClick flags on QueueTimeUI and all five button
    /// highlights, so it expects at least five buttons. Tags 1 to 5 then send that panel to x 600
    /// and deactivate the other four; tag 0, the default, or any other value stops after clearing.
    /// </summary>
    public void ResetPosition(int tag = 0)
    {
        if (QueueTimeUI.Instance != null)
        {
            QueueTimeUI.Instance.isClick1 = false;
            QueueTimeUI.Instance.isClick2 = false;
            QueueTimeUI.Instance.isClick3 = false;
            QueueTimeUI.Instance.isClick4 = false;
            QueueTimeUI.Instance.isClick5 = false;
        }
        cityTimeBtn[0].SetClick(false);
        cityTimeBtn[1].SetClick(false);
        cityTimeBtn[2].SetClick(false);
        cityTimeBtn[3].SetClick(false);
        cityTimeBtn[4].SetClick(false);
        if (tag == 1)
        {
            // The from and to set here replace the values given to Begin. The panel's
            // localPosition is also set straight to the end point, so it is at x 600 as soon as
            // this returns.
            TweenPosition queueTween1 = TweenPosition.Begin(cityTimeInfoControl.cityTimePan[0].gameObject, 0.5f, Vector3.zero);
            queueTween1.to = new Vector3(600, 32, 0);
            queueTween1.from = new Vector3(10, 32, 0);
            queueTween1.duration = 0.2f;
            queueTween1.style = UITweener.Style.Once;
            cityTimeInfoControl.cityTimePan[0].gameObject.transform.localPosition = queueTween1.to;

            cityTimeInfoControl.cityTimePan[1].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[2].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[3].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[4].gameObject.SetActive(false);
        }
        if (tag == 2)
        {
            TweenPosition queueTween2 = TweenPosition.Begin(cityTimeInfoControl.cityTimePan[1].gameObject, 0.5f, Vector3.zero);
            queueTween2.from = new Vector3(12, -32, 0);
            queueTween2.to = new Vector3(600, -32, 0);
            queueTween2.style = UITweener.Style.Once;
            cityTimeInfoControl.cityTimePan[1].gameObject.transform.localPosition = queueTween2.to;

            cityTimeInfoControl.cityTimePan[0].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[2].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[3].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[4].gameObject.SetActive(false);
        }
        if (tag == 3)
        {
            TweenPosition queueTween3 = TweenPosition.Begin(cityTimeInfoControl.cityTimePan[2].gameObject, 0.5f, Vector3.zero);
            queueTween3.from = new Vector3(13, -105, 0);
            queueTween3.to = new Vector3(600, -105, 0);
            queueTween3.style = UITweener.Style.Once;
            cityTimeInfoControl.cityTimePan[2].gameObject.transform.localPosition = queueTween3.to;

            cityTimeInfoControl.cityTimePan[1].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[0].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[3].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[4].gameObject.SetActive(false);
        }
        if (tag == 4)
        {
            TweenPosition queueTween4 = TweenPosition.Begin(cityTimeInfoControl.cityTimePan[3].gameObject, 0.5f, Vector3.zero);
            queueTween4.from = new Vector3(0, 0, 0);
            queueTween4.to = new Vector3(600, 0, 0);
            queueTween4.style = UITweener.Style.Once;
            cityTimeInfoControl.cityTimePan[3].gameObject.transform.localPosition = queueTween4.to;

            cityTimeInfoControl.cityTimePan[1].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[0].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[2].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[4].gameObject.SetActive(false);
        }
        if (tag == 5)
        {
            TweenPosition ActiveMarCh = TweenPosition.Begin(cityTimeInfoControl.cityTimePan[4].gameObject, 0.5f, Vector3.zero);
            ActiveMarCh.from = new Vector3(0, -318.5f, 0);
            ActiveMarCh.to = new Vector3(600, -318.5f, 0);
            ActiveMarCh.style = UITweener.Style.Once;
            cityTimeInfoControl.cityTimePan[4].gameObject.transform.localPosition = ActiveMarCh.to;

            cityTimeInfoControl.cityTimePan[1].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[0].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[2].gameObject.SetActive(false);
            cityTimeInfoControl.cityTimePan[3].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Tweens the tagged button from its current x and y back to AixX on its row and also snaps its
    /// position there at once. The z of the start point is 90 for tags 1 to 3 and 0 for tags 4 and
    /// 5. Tags outside 1 to 5 do nothing.
    /// </summary>
    void ResetBtPostion(int tag)
    {
        if (tag == 1)
        {
            TweenPosition queueBtTween1 = TweenPosition.Begin(cityTimeBtn[0].gameObject, 0.1f, Vector3.zero);
            queueBtTween1.from = new Vector3(cityTimeBtn[0].gameObject.transform.localPosition.x, cityTimeBtn[0].gameObject.transform.localPosition.y, 90);
            queueBtTween1.to = new Vector3(AixX, -35, 0);
            cityTimeBtn[0].gameObject.transform.localPosition = queueBtTween1.to;
        }
        if (tag == 2)
        {
            TweenPosition queueBtTween2 = TweenPosition.Begin(cityTimeBtn[1].gameObject, 0.1f, Vector3.zero);
            queueBtTween2.from = new Vector3(cityTimeBtn[1].gameObject.transform.localPosition.x, cityTimeBtn[1].gameObject.transform.localPosition.y, 90);
            queueBtTween2.to = new Vector3(AixX, -115, 0);
            queueBtTween2.duration = 0.2f;
            queueBtTween2.style = UITweener.Style.Once;
            cityTimeBtn[1].gameObject.transform.localPosition = queueBtTween2.to;
        }
        if (tag == 3)
        {
            TweenPosition queueBtTween3 = TweenPosition.Begin(cityTimeBtn[2].gameObject, 0.1f, Vector3.zero);
            queueBtTween3.from = new Vector3(cityTimeBtn[2].gameObject.transform.localPosition.x, cityTimeBtn[2].gameObject.transform.localPosition.y, 90);
            queueBtTween3.to = new Vector3(AixX, -195, 0);
            queueBtTween3.duration = 0.2f;
            queueBtTween3.style = UITweener.Style.Once;
            cityTimeBtn[2].gameObject.transform.localPosition = queueBtTween3.to;
        }
        if (tag == 4)
        {
            TweenPosition queueBtTween4 = TweenPosition.Begin(cityTimeBtn[3].gameObject, 0.1f, Vector3.zero);
            queueBtTween4.from = new Vector3(cityTimeBtn[3].gameObject.transform.localPosition.x, cityTimeBtn[3].gameObject.transform.localPosition.y, 0);
            queueBtTween4.to = new Vector3(AixX, -275, 0);
            queueBtTween4.style = UITweener.Style.Once;
            cityTimeBtn[3].gameObject.transform.localPosition = queueBtTween4.to;
        }
        if (tag == 5)
        {
            TweenPosition queueBtTween5 = TweenPosition.Begin(cityTimeBtn[4].gameObject, 0.1f, Vector3.zero);
            queueBtTween5.from = new Vector3(cityTimeBtn[4].gameObject.transform.localPosition.x, cityTimeBtn[4].gameObject.transform.localPosition.y, 0);
            queueBtTween5.to = new Vector3(AixX, -355, 0);
            queueBtTween5.style = UITweener.Style.Once;
            cityTimeBtn[4].gameObject.transform.localPosition = queueBtTween5.to;
        }
    }

    /// <summary>
    /// Refreshes queue data for the clicked tag before any panel moves. The click is first logged
    /// through GameFps with the role id, the tag and the server time whenever that instance exists.
    /// </summary>
    void ShowQueueTimeData(int tagIndex)
    {
        if (GameFps.GetInstance() != null)
        {
            GameFps.GetInstance().logPost(Singleton<Game>.Instance.ClientRoleInfo.role_id.ToString(), tagIndex.ToString(), Game.GetServerTimeSeconds().ToString());
        }
        // Tag 5 is the march queue. It only refreshes march times through QueueTimeUI and skips
        // everything below.
        if (tagIndex == 5)
        {
            QueueTimeUI.Instance.InitMarchInfoTime();
        }
        else
        {
            // For building and equipment an instant finish may be sent first. For building,
            // equipment, science and task alike, an empty queue list clears only the clicked
            // type's panel.
            if (tagIndex == (int)QueueTimeType.QUEUE_BUILDING)
            {
                CheckTypeFinish((int)QueueTimeType.QUEUE_BUILDING);
                if (Game.QueTimeMgr.QueueTimeList.Count == 0)
                {
                    FreetTime();
                }
            }
            if (tagIndex == (int)QueueTimeType.QUEUE_EQUIPMENT)
            {
                // Equipment passes 9 rather than its own enum value, which routes CheckTypeFinish
                // through the planeInfo check.
                CheckTypeFinish(9);
                if (Game.QueTimeMgr.QueueTimeList.Count == 0)
                {
                    MakingFreetTime();
                }
            }
            if (tagIndex == (int)QueueTimeType.QUEUE_SCIENCE)
            {
                if (Game.QueTimeMgr.QueueTimeList.Count == 0)
                {
                    ResearchFreetTime();
                }
            }
            if (tagIndex == (int)QueueTimeType.QUEUE_TASK)
            {
                if (Game.QueTimeMgr.QueueTimeList.Count == 0)
                {
                    QueustFreetTime();
                }
            }
            // With no queue entries at all, nothing more is loaded beyond the clearing done above.
            if (Game.QueTimeMgr.QueueTimeList.Count == 0)
            {
                return;
            }
            QueueTimeType _type = QueueTimeType.QUEUE_NULL;
            // Building entries are reloaded when at least one exists; otherwise the building
            // list is cleared.
            buildTemp = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING);
            if (buildTemp.Count != 0)
            {
                InitBuilding(buildTemp);
            }
            else
            {
                FreetTime();
            }
            // Each science entry is passed to InitResearch in list order. The first QUEUE_NULL
            // entry ends the method, so science entries after it are not loaded.
            foreach (net_pb.PBQueueTimeInfo build in Game.QueTimeMgr.QueueTimeList)
            {
                _type = (QueueTimeType)build.type;
                if (_type == QueueTimeType.QUEUE_NULL)
                    return;
                if (_type == QueueTimeType.QUEUE_SCIENCE)
                {
                    InitResearch(build);
                }
            }
        }
    }
}
