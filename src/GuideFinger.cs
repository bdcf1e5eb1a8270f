/*
 * Runs one step of a tutorial guide from a row of the guide-detail table. InitGuideFinger stores
 * the row, and InitGuideFinger2 dispatches on DetailType to one of several handlers: a UI button
 * located by name, an owned item, a running time queue, a pirate on the world map, or a city
 * building. For a button, FindTarget points Finger at it, moves it into a high-depth temporary
 * panel and hooks OnClick. For a building, FindInWorld tweens the city background, MoveFinish
 * starts per-frame tracking in Update, and OnClick2 handles the tap. The IfClickDown/ifInit pair
 * gates whether a row is processed, and many failure paths record the guide as done, hide the
 * UIGuideMgr boxes and ask FreshmanGuideMgr to judge the next guide.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideFinger : MonoBehaviour 
{
    private Color Normal = new Color(1f, 1f, 1f, 0.2941177f);
    private Color Transparent = new Color(1f, 1f, 1f, 0.03921569f);
    /// <summary>
    /// Its BoxCollider is enabled or disabled by Moveback: enabled while a UI button is guided,
    /// disabled once a city building is being tracked.
    /// </summary>
    public GameObject Back;
    /// <summary>
    /// The pointer. For UI targets it follows _TargetTrans through UpdatePosScaleByUITarget. For
    /// city buildings, _TargetTrans is cleared and UpdateFingerPosition moves it instead.
    /// </summary>
    public UpdatePosScaleByUITarget Finger;
    public GameObject FingerQuan;
    public GameObject FingerKuang;
    /// <summary>
    /// A UITexture whose width and height Moveback sets to the row's Xscale and Yscale times 100.
    /// </summary>
    public GameObject Toushi;
    public GameObject LandAnimation;
    public GameObject QuestEffect;
    /// <summary>
    /// A mask texture, handled only when HaveBlock is true. Its border is set to the negated mask
    /// extents taken from the row.
    /// </summary>
    public UITexture Heidi;
    /// <summary>
    /// Effects chosen by index: ShowEffect activates the entry at the given index and deactivates
    /// every other non-null entry.
    /// </summary>
    public GameObject[] Effect;
    private ExlRow thisline;
    private UIPanel Tempanel;
    /// <summary>
    /// The object the current step points at. FindTarget, the default case and FindInWorld each
    /// reassign it, and the click handlers, tracking and tips all read it.
    /// </summary>
    private GameObject target;
    /// <summary>
    /// Set just before MoveTarget reparents the target. OnClick checks it before moving the target
    /// out of the temporary panel.
    /// </summary>
    private GameObject TargetParent;
    /// <summary>
    /// Holds the target's own local position, taken before reparenting and written back in OnClick.
    /// </summary>
    private Vector3 targetParentLocalPosition;
    private UIEventProcess ep;
    /// <summary>
    /// Together with ifInit this forms the gate tested in InitGuideFinger2 and in both click
    /// handlers. The row is processed only when IfClickDown is true and ifInit is false, and a
    /// completed pass closes the gate by reversing both.
    /// </summary>
    private bool IfClickDown;
    private bool ifInit;
    /// <summary>
    /// Building id parsed from the target's name in FindInWorld. OnClick2 later passes it to
    /// RemoveOnClickBuildId. Case 4 of InitGuideFinger2 declares a local with the same name, so
    /// that case does not change this field.
    /// </summary>
    private int id;
    /// <summary>
    /// Queue type and expected state, both parsed from Param_2 for DetailType 6. OnClick resets
    /// both to 0.
    /// </summary>
    private int Timeid;
    private int TimeType;
    private GameObject camera;
    /// <summary>
    /// When true, UpdateFingerPosition moves Finger onto the tracked city building every frame.
    /// MoveFinish sets it, and OnClick2 and InitGuideFinger clear it.
    /// </summary>
    private bool IfUpdateFingerPosition;
    /// <summary>
    /// The last UI-space position computed for the tracked building. Finger is shown only after two
    /// consecutive frames produce the same value.
    /// </summary>
    private Vector3 uiWorldPos = new Vector3(0, 0, 0);
    /// <summary>
    /// Decides whether the mask texture is handled at all. InitAwake computes it from the CVBase
    /// building level.
    /// </summary>
    private bool HaveBlock;
    private CityBuildingText tt;
    /// <summary>
    /// A TweenPosition on the city background. It is looked up or added once and then reused by
    /// every later FindInWorld call.
    /// </summary>
    private TweenPosition CityTP;
    /// <summary>
    /// Holds the MoveFinish delegate, so that MoveFinish can remove the same instance from the
    /// tween's finish list.
    /// </summary>
    private List<EventDelegate> tweenEvtList;
    /// <summary>
    /// A copy of id that MoveFinish checks, so the CityBuildingText box of building 8 is hidden
    /// again after the tween ends.
    /// </summary>
    private int SetBoxId;
    private Camera CityCamera;
    private Camera UiCamera;

    /// <summary>
    /// Runs on every OnEnable, so each activation hides the mask, land animation and quest effect
    /// and opens the gate. HaveBlock is true while the CVBase level is below the integer in config
    /// arg 124. int.Parse throws if that arg is not an integer.
    /// </summary>
    private void InitAwake()
    {
        Heidi.gameObject.SetActive(false);
        LandAnimation.SetActive(false);
        IfUpdateFingerPosition = false;
        IfClickDown = true;
        ifInit = false;
        // The UIGuideMgr used throughout is fetched from this object by name. The branches that
        // use `camera` check it for null first.
        camera = GameObject.Find("UICamera");
        QuestEffect.SetActive(false);
        int cvAssemblyLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        if (cvAssemblyLevel < int.Parse(ExlField_GameConfig.GetArg1(124)))
        {
            HaveBlock = true;
        }
        else
        {
            HaveBlock = false;
        }
    }

    void OnEnable()
    {
        InitAwake();
    }

    void Update()
    {
        // Polls every frame. It does nothing until MoveFinish turns on IfUpdateFingerPosition.
        UpdateFingerPosition();
    }

    public void ShowLandAnimation()
    {
        LandAnimation.SetActive(true);

    }

    //--------------------------通过引导表实例化Finger----------------------
    public void InitGuideFinger(ExlRow line)
    {
        // The land animation and building tracking are stopped before the null check, so a null
        // row still clears them. In that case thisline keeps the previous row.
        LandAnimation.SetActive(false);
        IfUpdateFingerPosition = false;
        if (line == null)
        {
            return;
        }

        thisline = line;

        InitGuideFinger2();

    }

    private void InitGuideFinger2()
    {
        // 设置黑色遮罩区域
        if (HaveBlock == true)
        {
            // The mask is shown only when both extents are non-zero. For example, X=200 and Y=150
            // give a border of (-200,-150,-200,-150), while a 0 on either axis hides it. When
            // HaveBlock is false the mask's active state is left as it was.
            int blockX = (int)thisline.GetRowField(ExlField_GuideDetail.HalfBlackMask_X);
            int blockY = (int)thisline.GetRowField(ExlField_GuideDetail.HalfBlackMask_Y);
            if (blockX == 0 || blockY == 0)
            {
                Heidi.gameObject.SetActive(false);
            }
            else
            {
                Heidi.gameObject.SetActive(true);
                Heidi.border = new Vector4(-blockX, -blockY, -blockX, -blockY);
            }
        }

        //特殊引导关卡
        if ((int)thisline.GetRowField(ExlField_GuideDetail.ID) == 26 || (int)thisline.GetRowField(ExlField_GuideDetail.ID) == 42 || (int)thisline.GetRowField(ExlField_GuideDetail.ID) == 12
            || (int)thisline.GetRowField(ExlField_GuideDetail.ID) == 22 || (int)thisline.GetRowField(ExlField_GuideDetail.ID) == 51 || (int)thisline.GetRowField(ExlField_GuideDetail.ID) == 37 
            || (int)thisline.GetRowField(ExlField_GuideDetail.ID) == 121 || (int)thisline.GetRowField(ExlField_GuideDetail.ID) == 71 || (int)thisline.GetRowField(ExlField_GuideDetail.ID) == 49
            || (int)thisline.GetRowField(ExlField_GuideDetail.ID) == 77 || (int)thisline.GetRowField(ExlField_GuideDetail.ID) == 122 || (int)thisline.GetRowField(ExlField_GuideDetail.ID) == 161)
        {
            // For the listed row IDs the gate is forced open, so the row is processed even if an
            // earlier step left the gate closed.
            GameDebug.Log("进行了特殊处理！", "MyDebug=");

            IfClickDown = true;
            ifInit = false;
        }

        // When the gate is closed, the else branch only reopens it and processes nothing. A row
        // arriving at a closed gate is therefore skipped, and the next call goes through.
        if (IfClickDown == true && ifInit == false)
        {
            // DetailType values 2, 3, 5 and 7 go straight to FindTarget. Any value not listed
            // falls to the default case, which targets a city object.
            switch ((int)thisline.GetRowField(ExlField_GuideDetail.DetailType))
            {
                case 2:
                case 3:
                    FindTarget(thisline);
                    break;
                case 4:
                    // Param_1 is split on 'n', and the second piece is parsed as an item id. For
                    // example, "Xn5" gives id 5. If there is no 'n', the item check is skipped and
                    // only FindTarget runs.
                    string fff = thisline.GetRowField(ExlField_GuideDetail.Param_1).ToString();
                    string[] aa = fff.Split('n');
                    if (aa.Length >= 2)
                    {
                        int id = int.Parse(aa[1]);
                        if (Game.ItemsMgr.ItemOwnCount(id) > 0)
                        {
                            RepositionForItem(id);
                        }
                        else
                        {
                            // Ending the guide when the item is not owned returns early, so the
                            // gate update at the end of the method is also skipped.
                            Game.FreshmanGuideMgr.EndGuide(UIGuideMgr.Instance.GuideId);
                            GUIDebugger.AddDebugString("道具不足！");
                            return;
                        }
                    }
                    FindTarget(thisline);
                    break;
                case 5:
                    FindTarget(thisline);
                    break;
                case 6:
                    // Param_2 must hold two comma-separated integers: a queue type and an expected
                    // state. For example, "7,3" gives Timeid 7 and TimeType 3. Without a comma,
                    // bb[1] throws.
                    string aaaa = thisline.GetRowField(ExlField_GuideDetail.Param_2).ToString();
                    string[] bb = aaaa.Split(',');
                    Timeid = int.Parse(bb[0]);
                    TimeType = int.Parse(bb[1]);
                    bool IfHave = false;
                    GameDebug.Log("有 " + Game.QueTimeMgr.QueueTimeList.Count + " 个时间队列", "MyDebug=");
                    // Only the first queue whose type equals Timeid triggers JudgeQueueTime.
                    foreach (var item in Game.QueTimeMgr.QueueTimeList)
                    {
                        GameDebug.Log("真正有的类型是：" + item.type, "MyDebug=");
                        if (item.type == Timeid)
                        {
                            IfHave = true;
                            JudgeQueueTime();
                            break;
                        }
                    }
                    if (IfHave == false)
                    {
                        GameDebug.Log("表里的类型是：" + Timeid, "MyDebug=");
                        // No matching queue ends the guide named in the row's Guide column. The
                        // gate still closes afterwards.
                        Game.FreshmanGuideMgr.EndGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide));
                    }
                    break;
                case 7:
                    FindTarget(thisline);
                    break;
                case 11:
                    // Step 11 fills the object named "Input" with Param_2 before pointing at the
                    // target.
                    GameObject input = GameObject.Find("Input");
                    if (input != null)
                    {
                        input.GetComponent<UIInput>().value = thisline.GetRowField(ExlField_GuideDetail.Param_2).ToString();
                    }
                    FindTarget(thisline);
                    break;
                case 12: //远征，点击远征海盗
                    FindPirate(thisline);
                    break;
                default:
                    // The default case closes the quest finger and any open world panel, then
                    // looks for a city object.
                    AjustQuest.Instance.CloseQuestFinger();
                    ChangSecne();
                    // Param_2 other than -1 is matched against each building's type as a string.
                    // -1 means Param_1 is the name of the object to find. int.Parse throws if
                    // Param_2 is not numeric.
                    if (int.Parse(thisline.GetRowField(ExlField_GuideDetail.Param_2).ToString()) != -1)
                    {
                        target = null;
                        foreach (var item in CityMainManager.Instance.BuildingList.Values)
                        {
                            if (item.BuildingInfo.type.ToString() == thisline.GetRowField(ExlField_GuideDetail.Param_2).ToString())
                            {
                                target = item.gameObject;
                                FindInWorld();
                                break;
                            }
                        }
                        if (target == null)
                        {
                            // If no building has the requested type, the step is skipped. Skip
                            // deactivates this object, but the gate below is still closed.
                            Skip();                           
                        }
                    }
                    else
                    {
                        target = GameObject.Find(thisline.GetRowField(ExlField_GuideDetail.Param_1).ToString());
                        FindInWorld();
                    }
                    break;
            }
            // A completed pass closes the gate. OnClick or OnClick2 then reopens it, or a later
            // call with a closed gate does.
            IfClickDown = false;
            ifInit = true;
        }
        else
        {
            IfClickDown = true;
            ifInit = false;
            GameDebug.Log("需要特殊处理！" + (int)thisline.GetRowField(ExlField_GuideDetail.ID), "MyDebug=");
        }
    }

    private void RepositionForItem(int id)
    {
        // GameObject.Find only returns an active object, so nothing happens while the speed-up
        // prefab is not shown.
        GameObject queueTimePrefab = GameObject.Find("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
        if (queueTimePrefab != null)
        {
            QueueTimeSpeedUp speedUp = queueTimePrefab.GetComponent<QueueTimeSpeedUp>();
            speedUp.ItemGuidInterface(id);
        }
    }

    private void OnS2CQueueTimeUpdate(net_pb.PBQueueTimeInfo ays)
    {
        // Subscribed in JudgeQueueTime, so each server queue update re-evaluates the queue state
        // and may point at the target again.
        JudgeQueueTime();
        GUIDebugger.AddDebugString("时间队列更新哦！");
    }

    private void JudgeQueueTime()
    {
        // Without a QueueTimeUI the state stays 0, which is handled like an idle queue below.
        int queuetype = 0;
        if (QueueTimeUI.Instance != null)
        {
            queuetype = QueueTimeUI.Instance.QueueTimeStateGuidInterface(Timeid);
        }

        // State 2 finishes the step at once: the current guide is recorded as done, UIGuideMgr's
        // finger, row and Box are cleared, and the next guide is judged. No handlers are
        // registered on this path.
        if (queuetype == 2)
        {
            UIGuideMgr guidemgr = camera.GetComponent<UIGuideMgr>();
            if (guidemgr.thisline != null)
            {
                Game.FreshmanGuideMgr.AddGuide((int)guidemgr.thisline.GetRowField(ExlField_GuideDetail.Guide), -1);
            }

            guidemgr.CloseFinger();
            guidemgr.thisline = null;
            guidemgr.Box.SetActive(false);

            Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
        }
        else
        {
            // The finish handler is added on every call that is not state 2. JudgeQueueTime runs
            // again on each queue update, so both handlers are removed before being added, keeping
            // each registered at most once. QueueFinish removes its registration.
            Singleton<Game>.Instance.QueueTimeUpdate -= new Game.OnS2CQueueTimeUpdate(OnS2CQueueTimeUpdate);
            Singleton<Game>.Instance.QueueTimeUpdate += new Game.OnS2CQueueTimeUpdate(OnS2CQueueTimeUpdate);
            Singleton<Game>.Instance.QueueTimeFinish -= new Game.OnQueueTimeFinish(QueueFinish);
            Singleton<Game>.Instance.QueueTimeFinish += new Game.OnQueueTimeFinish(QueueFinish);

            //取消注册
            if (queuetype == 0)
            {
                // State 0 drops the update handler but keeps the finish handler, and still goes on
                // to point at the target.
                Singleton<Game>.Instance.QueueTimeUpdate -= new Game.OnS2CQueueTimeUpdate(OnS2CQueueTimeUpdate);
            }
            else
            {
                // When the row expects state 3, any other state (for example 1) unsubscribes the
                // update handler, calls C2CGuide and returns without pointing. State 3 falls
                // through to FindTarget.
                if (TimeType == 3)
                {
                    if (TimeType != queuetype)
                    {
                        Singleton<Game>.Instance.QueueTimeUpdate -= new Game.OnS2CQueueTimeUpdate(OnS2CQueueTimeUpdate);
                        Game.C2CGuide();
                        return;
                    }
                }
            }

            // Uses the stored thisline, because JudgeQueueTime is also reached from the update
            // event.
            FindTarget(thisline);
        }
    }

    private void QueueFinish(QueueTimeType type)
    {
        // Shows effect 0, and unsubscribes itself so each registration fires only once.
        GameDebug.Log("时间队列结束了哦！", "MyDebug=");
        GameDebug.Log("目前正在引导:" + UIGuideMgr.Instance.GuideId + " :　" + UIGuideMgr.Instance.GuidetailID, "MyDebug=");
        ShowEffect(0);

        Singleton<Game>.Instance.QueueTimeFinish -= new Game.OnQueueTimeFinish(QueueFinish);
        if (UIGuideMgr.Instance != null)
        {
            // For guide 23, detail ids from 117 up do nothing except 119, which moves to detail
            // 121 only when the forging queue finished. Guide 4 ends as soon as any queue
            // finishes.
            if (UIGuideMgr.Instance.GuideId == 23 && UIGuideMgr.Instance.GuidetailID >= 117)
            {
                if (UIGuideMgr.Instance.GuidetailID == 119)
                {
                    if (type == QueueTimeType.QUEUE_FORGING)
                    {
                        UIGuideMgr.Instance.judgeType(23, 121);
                    }
                }
            }
            else if (UIGuideMgr.Instance.GuideId == 4)
            {
                Game.FreshmanGuideMgr.EndGuide(UIGuideMgr.Instance.GuideId);
            }
        }
    }

    //查找按钮
    private void FindTarget(ExlRow line)
    {
        // Param_1 is the object name. GameObject.Find returns only active objects, so a hidden
        // button takes the not-found branch.
        string name = line.GetRowField(ExlField_GuideDetail.Param_1).ToString();

        target = GameObject.Find(name);

        GUIDebugger.AddDebugString("按钮目标名字是：" + name);

        // These guide/detail pairs send their server messages as soon as the step starts, whether
        // or not the target is found.
        if (UIGuideMgr.Instance.GuideId == 3 && UIGuideMgr.Instance.GuidetailID == 18)
        {
            GameSendMsg.C2SAddNewGuide(-1,22);
        }

        if (UIGuideMgr.Instance.GuideId == 5 && UIGuideMgr.Instance.GuidetailID == 31)
        {
            GameSendMsg.C2SAddNewGuide(-1,28);
        }

        if (UIGuideMgr.Instance.GuideId == 8  && UIGuideMgr.Instance.GuidetailID == 47)
        {
            GameSendMsg.C2SAddNewGuide(-1, 30);
        }

        if (UIGuideMgr.Instance.GuideId == 11 && UIGuideMgr.Instance.GuidetailID == 65)
        {
            GameSendMsg.C2SAddNewGuide(-1, 32);
        }

        if (name == "AirEffectBack")
        {
            GameSendMsg.C2SAddNewGuide(23, -1);
        }

        // The name "-1" reopens the gate. In the not-found branch it also only hides the finger,
        // without ending the guide.
        if (name == "-1")
        {
            IfClickDown = true;
            ifInit = false;
        }

        if (target != null)
        {
            UIImageButton uimin = target.GetComponent<UIImageButton>();
            // A disabled image button abandons the step: the guide is recorded as done and this
            // object is deactivated. Unlike the not-found branch, judge is not called here.
            if (uimin != null && !uimin.isEnabled && camera != null)
            {
                UIGuideMgr guidemgr = camera.GetComponent<UIGuideMgr>();
                guidemgr.thisline = null;
                guidemgr.settype(false);
                guidemgr.Box.SetActive(false);
                Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide), -1);

                GUIDebugger.AddDebugString("销毁了Finger");
                gameObject.SetActive(false);
                return;
            }

            UIButton but = target.GetComponent<UIButton>();
            // The same rule applies to disabled UIButtons, except for "AutoAdd".
            if (but != null && (target.name != "AutoAdd") && !but.isEnabled && camera != null)
            {
                UIGuideMgr guidemgr = camera.GetComponent<UIGuideMgr>();
                guidemgr.thisline = null;
                guidemgr.settype(false);
                guidemgr.Box.SetActive(false);
                Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide), -1);
                GUIDebugger.AddDebugString("销毁了Finger");
                gameObject.SetActive(false);
                return;
            }

            if (Finger != null)
            {
                // The formation step is skipped while that formation is in state 0, 4 or 5.
                if ((target.name == "FormationListBtn1") )
                {
                    foreach (var item in Game.DockMgr.WarShipFormation)
                    {
                        if (item.formationId == 1)
                        {
                            if (item.state == 4 || item.state == 5 || item.state == 0)
                            {
                                Skip();
                                return; 
                            }
                        }
                    }
                }

                if (target.name == "FormationListBtn2")
                {
                    foreach (var item in Game.DockMgr.WarShipFormation)
                    {
                        if (item.formationId == 2)
                        {
                            if (item.state == 4 || item.state == 5 || item.state == 0)
                            {
                                Skip();
                                return;
                            }
                        }
                    }
                }


                // The repair step is skipped if a ship-repair queue is already running.
                if (target.name == "RepairBtn")
                {
                    foreach (var item in Game.QueTimeMgr.QueueTimeList)
                    {
                        if (item.type == (int)QueueTimeType.QUEUE_SHIP_REPARA)
                        {
                            Skip();
                            return;
                        }
                    }
                }

                if (target.name == "QuestBG")
                {
                    WorldUIMain.Instance.CloseAllUIPanel();
                    if (AjustQuest.Instance != null)
                    {
                        AjustQuest.Instance.RefreshForGuide();
                    }
                }

                // The world button gets the circle marker and every other target gets the frame.
                // For guide 41, the step is skipped if the player is not currently in the world.
                if (target.name == "worldBtn")
                {
                    FingerQuan.SetActive(true);
                    FingerKuang.SetActive(false);

                    //在外面不走
                    if (UIGuideMgr.Instance != null)
                    {
                        if (UIGuideMgr.Instance.GuideId == 41 && !WorldUIMain.Instance.isInWorld)
                        {
                            Skip(); return;
                        }
                    }
                }
                else
                {
                    FingerQuan.SetActive(false);
                    FingerKuang.SetActive(true);
                }

                // Scale is reset first, so the flips below start from an unflipped finger on every
                // step.
                Finger.transform.localScale = Vector3.one;
                if (target.name == "1Btn")
                {
                    // "1Btn" is pointed at through a new child widget offset by (-37,-24). Each
                    // time this branch runs, another child is added.
                    UIWidget widget = NGUITools.AddChild<UIWidget>(target);
                    widget.transform.localPosition = new Vector3(-37, -24, 0);
                    Finger._TargetTrans = widget.gameObject.transform;
                }
                else
                {
                    Finger._TargetTrans = target.transform;
                }

                Finger._UpdatePosSameCamera = true;
                // Positions the finger immediately, so the localPosition checks below read the
                // position for this target.
                Finger.UpdatePosByTargetSameCamera();

                Finger.UpdateCallBackByTarget = new UpdatePosScaleByUITarget.UpdatedCallBack(CallBack);
                Finger.gameObject.SetActive(true);

                if ((target.name == "AutoAdd" && ((int)thisline.GetRowField(ExlField_GuideDetail.Guide) == 13)) || (target.name == "AirOkBtn" && ((int)thisline.GetRowField(ExlField_GuideDetail.Guide) == 25)))
                {
                    // For these two guide/button pairs, the guide ends if
                    // IfAlertFormationAtHome(0) is false. This returns before the button is moved
                    // into the temporary panel and before any click handler is attached.
                    if (!Game.DockMgr.IfAlertFormationAtHome(0))
                    {
                        Game.FreshmanGuideMgr.EndGuide((int)line.GetRowField(ExlField_GuideDetail.Guide));
                        return;
                    }
                }

                if (target.name == "QuestBG"
                    || target.name == "MakeChipBtn"
                    || (target.name == "CollectBtn" && UIGuideMgr.Instance.GuideId == 5))
                {
                    // These targets get a vertically flipped finger.
                    Finger.transform.localScale = new Vector3(1, -1, 1);
                }

                if (target.name == "worldBtn" && UIGuideMgr.Instance.GuideId == 11 && WorldUIMain.Instance.isInWorld)
                {
                    Game.FreshmanGuideMgr.EndGuide((int)line.GetRowField(ExlField_GuideDetail.Guide));
                    return;
                }

                // 当Y超出范围翻转箭头
                if (Finger.gameObject.transform.localPosition.y < -350)
                {
                    // The screen-edge checks come last. For example, y=-400 gives (1,-1,1). With y
                    // above -350 and x=300 the result is (-1,1,1), which replaces any vertical
                    // flip set above.
                    Finger.transform.localScale = new Vector3(1, -1, 1);
                }
                else if (Finger.gameObject.transform.localPosition.x > 240)
                {
                    Finger.transform.localScale = new Vector3(-1, 1, 1);
                }

                GameDebug.Log("箭头Y: " + Finger.gameObject.transform.localPosition.y, "MyDebug=");

                // Passing true enables the Back collider and hides Box2 for a UI-button step.
                Moveback(true);

                // The parent and position are captured before MoveTarget reparents the target,
                // because OnClick needs them to put it back.
                TargetParent = target.transform.parent.gameObject;
                targetParentLocalPosition = target.transform.localPosition;

                MoveTarget();

                ShowTips();
            }
        }
        else //没有找到指定的按钮
        {
            if (camera != null)
            {
                // If `camera` is null, the not-found branch only closes the tips.
                UIGuideMgr guidemgr = camera.GetComponent<UIGuideMgr>();
                if (name != "-1")
                {
                    // A missing button with a real name abandons the step: the guide is recorded
                    // as done, this object is deactivated, and the next guide is judged.
                    guidemgr.thisline = null;
                    guidemgr.settype(false);
                    guidemgr.Box.SetActive(false);
                    Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide), -1);
                    gameObject.SetActive(false);
                    Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
                    GUIDebugger.AddDebugString("没有找到按钮名称：" + name);
                    GuideTips.CloseGuideTips();
                }
                else
                {

                    GUIDebugger.AddDebugString("销毁了Finger");
                    gameObject.SetActive(false);
                    return;
                }
            }
            GuideTips.CloseGuideTips();
        }
    }

    //找海盗
    private void FindPirate(ExlRow line)
    {
        // Param_1 must be an integer pirate id. num is always 0 here.
        int id = int.Parse(line.GetRowField(ExlField_GuideDetail.Param_1).ToString());
        int num = 0;
        WorldUnit unit = Game.PirateMgr.GetPirateUnitForGuide(id, num);
        GUIDebugger.AddDebugString("找到海盗的坐标是：" + unit.x + " " + unit.y);
        if (WorldUIMain.Instance.isInWorld)
        {
            // In the world view, the land tile at the pirate's coordinates has its texture
            // refreshed.
            WorldLandData data = World.Instance.GetWorldLandData(unit.x, unit.y);
            if(data != null)
            {
                if (data != null && data.worldLandObj != null)
                {
                    if (WorldUIMain.Instance.isInWorld)
                    {
                        data.worldLandObj.SetTexture(data, null);
                    }
                }
            }
        }

        // Coordinates (0,0) mean no pirate was found, so the guide ends.
        if (unit.x == 0 && unit.y == 0)
        {
            Game.FreshmanGuideMgr.EndGuide((int)line.GetRowField(ExlField_GuideDetail.Guide));
        }

    }

    private void FindInWorld()
    {
        Heidi.gameObject.SetActive(false);
        GameDebug.Log("找地块", "MyDebug=");

        // A missing target abandons the step in the same way Skip does, but without deactivating
        // this object.
        if (target == null)
        {
            GuideTips.CloseGuideTips();
            UIGuideMgr.Instance.thisline = null;
            UIGuideMgr.Instance.settype(false);

            UIGuideMgr.Instance.Box.SetActive(false);
            UIGuideMgr.Instance.Box2.SetActive(false);

            Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide), -1);
            Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
            return;

        }
        // A new list is made on each call, and its single delegate is what the tween fires and
        // what MoveFinish later removes.
        tweenEvtList = new List<EventDelegate>();
        if (UIGuideMgr.Instance != null)
        {
            UIGuideMgr.Instance.Box.SetActive(true);
        }
        tweenEvtList.Add(new EventDelegate(MoveFinish));
        WorldUIMain.Instance.CloseAllUIPanel();

        // The click handler goes on the building's collider now, so OnClick2 can fire as soon as
        // the building is tapped.
        AddEvent2();
        // UI-target tracking stops here. UpdateFingerPosition takes over once MoveFinish runs.
        Finger._UpdatePosSameCamera = false;
        Finger._TargetTrans = null;

        string name = target.name;
        // The building id is the text after the first 'g' in the target's name. For example,
        // "Building8" splits into "Buildin" and "8", giving 8. A name without a 'g' makes aa[1]
        // throw.
        string[] aa = name.Split('g');
        id = int.Parse(aa[1]);
        SetBoxId = id;
        // Building 8's text box is hidden during the guide. MoveFinish hides it again, and
        // OnClick2 restores it.
        if (id ==8)
        {
            tt = target.GetComponentInChildren<CityBuildingText>();
            if (tt !=null)
            {
                tt.SetBox(false);
            }


        }
        // Registered here and removed in OnClick2.
        CityMainBackgroupMgr.Instance.AddOnClickBuildId(id);

        float tweenTime = 0.5f;
        // The 0.5 default is overwritten through the out parameter.
        Vector3 localpos = CityMainBackgroupMgr.Instance.GetBackgroupLocalPosByBuildingId(id,out tweenTime);

        if (CityTP == null)
        {
            CityTP = CityMainBackgroupMgr.Instance.gameObject.GetComponent<TweenPosition>();

        }
        if (CityTP == null)
        {
            CityTP = CityMainBackgroupMgr.Instance.gameObject.AddComponent<TweenPosition>();


        }
        // MoveFinish is registered as the tween's finish handler.
        CityTP.SetOnFinished(tweenEvtList[0]);
        CityTP.from = CityMainBackgroupMgr.Instance.gameObject.transform.localPosition;
        CityTP.to = localpos;
        CityTP.duration = tweenTime;

        // The tween restarts from the background's current position and moves to the position
        // returned for this building.
        CityTP.ResetToBeginning();
        CityTP.PlayForward();

        GameDebug.Log("运行tween" + tweenTime, "MyDebug=");
        GameDebug.Log("tween结束是运行列表" + tweenEvtList.Count, "MyDebug=");
    }

    private void CallBack()
    {

    }

    //设置提示板
    private void ShowTips()
    {
        // A translated text of "0" or empty means the step has no tip panel, and any open one is
        // closed.
        string tipText = ExlDataMgr.GetTranslation(thisline.GetRowField(ExlField_GuideDetail.Text).ToString());
        if (tipText != "0" && tipText != string.Empty)
        {
            // The tip opens at the target's world position, shifted by the row's TextPositionY.
            float tipOffset = (float)thisline.GetRowField(ExlField_GuideDetail.TextPositionY);
            GuideTips.OpenGuideTips(target.transform.position, tipOffset);

            GuideTips.Instance.InitGuideTips(thisline.GetRowField(ExlField_GuideDetail.BodyRes).ToString(),
                thisline.GetRowField(ExlField_GuideDetail.Title).ToString(),
                ExlDataMgr.GetTranslation(thisline.GetRowField(ExlField_GuideDetail.Text).ToString()),
                 false);
        }
        else
        {
            GuideTips.CloseGuideTips();
        }
    }

    //移动到了这个地块调用此方法
    private void MoveFinish()
    {
        // Called when the background tween ends.
        GUIDebugger.AddDebugString("移动到了这个地块调用此方法");

        if (SetBoxId == 8)
        {
            tt = target.GetComponentInChildren<CityBuildingText>();
            if (tt != null)
            {
                tt.SetBox(false);
            }
        }

        if (UIGuideMgr.Instance.GuideId == 4)
        {
            if (UIGuideMgr.Instance.GuidetailID == 25)
            {
                GameSendMsg.C2SAddNewGuide(-1, 26);
            }
        }

        // Camera scaling is turned off so the tracked building stays where the tween placed it.
        SetCantScale();
        // The delegate is removed so later tweens of the background do not fire MoveFinish again.
        CityTP.RemoveOnFinished(tweenEvtList[0]);
        WorldUIMain.Instance.CloseAllUIPanel();
        // When AjustQuest exists and the guide is not 1, it shows its own finger on the target.
        // Otherwise this object tracks the building every frame and plays the land animation.
        if (AjustQuest.Instance != null && UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId != 1)
        {
            AjustQuest.Instance.ShowGuideFinger(target);
        }
        else
        {
            IfUpdateFingerPosition = true;
            ShowLandAnimation();
        }

        // Passing false disables the Back collider, shows Box2 and hides Box.
        Moveback(false);
    }

    private void SetCantScale()
    {
        if (UIGuideMgr.Instance != null)
        {
            UIGuideMgr.Instance.Box.SetActive(false);
        }

        if (CityMainManager.Instance != null)
        {
            CityMainManager.Instance.ScaleCameraView.CanScale = false;
        }
    }

    private void UpdateFingerPosition()
    {
        if (IfUpdateFingerPosition)
        {
            // Both cameras are found by name once and then cached.
            if (CityCamera == null)
            {
                CityCamera = GameObject.Find("CityCamera").GetComponent<Camera>();
            }
            if (UiCamera == null)
            {
                UiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
            }

            // The building's world position goes to the screen through the city camera, then back
            // into UI world space through the UI camera.
            Vector3 outPut = CityCamera.WorldToScreenPoint(target.transform.position);
            Vector3 goal = UiCamera.ScreenToWorldPoint(outPut);
            // Finger is shown only when this frame's position equals the last one. While the
            // camera is still moving, the value is only stored.
            if (uiWorldPos.x == goal.x && uiWorldPos.y == goal.y && uiWorldPos.z == goal.z)
            {
                if (Finger.gameObject.activeSelf == false)
                {
                    Finger.gameObject.SetActive(true);
                }
            }
            else
            {
                uiWorldPos = goal;
            }
            Finger.transform.position = uiWorldPos;
            Vector3 localPos;
            // Local z is set to 0, keeping the finger on the UI plane.
            localPos = new Vector3(Finger.transform.localPosition.x, Finger.transform.localPosition.y, 0);
            Finger.transform.localPosition = localPos;
        }
    }

    //---------------------------把按钮移动到最前面以及事件注册--------------
    private void MoveTarget()
    {
        // A temporary panel with depth 333 is added under the target's parent, and the target is
        // moved into it so it draws above the guide overlay. ChangedPanel makes NGUI recompute the
        // widgets' panel.
        Tempanel = NGUITools.AddChild<UIPanel>(TargetParent);
        Tempanel.depth = 333;
        Tempanel.gameObject.name = "APanel";
        target.transform.parent = Tempanel.gameObject.transform;
        NGUITools.ChangedPanel(target);
        AddEvent();
    }

    private void Moveback(bool setbox)
    {
        // An Xscale or Yscale of 0 hides Toushi. -1 also hides the finger. Any other value shows
        // Toushi at scale times 100: for example, 1.5 and 0.8 give 150 by 80.
        if ((float)thisline.GetRowField(ExlField_GuideDetail.Xscale) == 0 || (float)thisline.GetRowField(ExlField_GuideDetail.Yscale) == 0)
        {
            Toushi.SetActive(false);
        }
        else if ((float)thisline.GetRowField(ExlField_GuideDetail.Xscale) == -1 || (float)thisline.GetRowField(ExlField_GuideDetail.Yscale) == -1)
        {
            Toushi.SetActive(false);
            Finger.gameObject.SetActive(false);
        }
        else
        {
            Toushi.SetActive(true);
        }
        ShowEffect((int)thisline.GetRowField(ExlField_GuideDetail.EffectNum));
        Toushi.GetComponent<UITexture>().width = (int)((float)thisline.GetRowField(ExlField_GuideDetail.Xscale) * 100);
        Toushi.GetComponent<UITexture>().height = (int)((float)thisline.GetRowField(ExlField_GuideDetail.Yscale) * 100);
        Back.GetComponent<BoxCollider>().enabled = setbox;

        // The quest effect appears only when the step targets "QuestWidget".
        if (thisline.GetRowField(ExlField_GuideDetail.Param_1).ToString() == "QuestWidget")
        {
            QuestEffect.SetActive(true);
        }
        else
        {
            QuestEffect.SetActive(false);
        }

        if (camera != null)
        {
            UIGuideMgr guidemgr = camera.GetComponent<UIGuideMgr>();
            // With setbox true Box2 is hidden. With false Box2 is shown and Box is hidden.
            if (setbox == true)
            {
                guidemgr.Box2.SetActive(false);
            }
            else
            {
                guidemgr.Box2.SetActive(true);
                guidemgr.Box.SetActive(false);
            }

        }

    }


    private void ShowEffect(int id)
    {
        // An id outside the array, such as -1, deactivates every non-null entry. Null entries are
        // skipped.
        for (int i = 0; i < Effect.LongLength; i++)
        {
            if (Effect[i] != null)
            {
                if (id == i)
                {
                    Effect[i].SetActive(true);
                }
                else
                {
                    Effect[i].SetActive(false);
                }
            }
        }
    }

    private void ChangSecne()
    {
        // World panels are closed, and OnSceneChange runs only while in the world view.
        WorldUIMain.Instance.CloseAllUIPanel();
        if (WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.OnSceneChange(null, true);
        }
    }
    //-----------添加点击事件------------
    private void AddEvent()
    {

        // The handler goes on the collider returned by GetMaxDepthBox, or on the target itself
        // when that returns null. The ep field holds it so OnClick can unsubscribe and destroy it.
        BoxCollider bc = NGUITools.GetMaxDepthBox(target);
        if (bc == null)
        {
            ep = target.AddComponent<UIEventProcess>();
            ep.OnClickEvent += OnClick;
        }
        else
        {
            ep = (bc).gameObject.AddComponent<UIEventProcess>();
            ep.OnClickEvent += OnClick;
        }


    }
    //-----------添加点击事件------------
    private void AddEvent2()
    {
        // Only the first child collider not named "4StateButton" gets the handler. If there is
        // none, nothing is added and ep keeps its old value.
        BoxCollider[] bcList = target.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < bcList.Length; i++)
        {
            if (bcList[i].gameObject.name != "4StateButton")
            {
                ep = bcList[i].gameObject.AddComponent<UIEventProcess>();
                ep.OnClickEvent += OnClick2;
                break;
            }
        }
    }

    //------------最终点击之后的处理---------------
    public void OnClick(object row)
    {
        GuideTips.CloseGuideTips();

        if (target == null)
        {
            return;
        }

        // The BuffBtn collider is resized before the button is restored.
        if (target.name == "BuffBtn")
        {
            target.GetComponent<BoxCollider>().size = new Vector3(100, 85, 0);
        }

        // Unsubscribes before the target is restored, so this handler runs once per step.
        ep.OnClickEvent -= OnClick;
        if (Finger != null)
        {
            Finger.gameObject.SetActive(false);
            Finger._UpdatePosSameCamera = false;
            Finger._TargetTrans = null;
        }

        if (TargetParent != null)
        {
            // The target returns to the temporary panel's parent, which is its original parent, at
            // its stored local position, and then the temporary panel is destroyed.
            target.transform.parent = Tempanel.gameObject.transform.parent;
            target.transform.localPosition = targetParentLocalPosition;
            if (target.name == "RepairBtn" || target.name == "AlertAgainstBtn")
            {
                Game.C2CResetDockBtns();
            }
            Destroy(Tempanel.gameObject);
        }

        if (target != null)
        {
            // After reparenting, NGUI must recompute which panel draws the target.
            NGUITools.ChangedPanel(target);
        }

        // An OverSound value of "0" means no sound.
        string str2 = thisline.GetRowField(ExlField_GuideDetail.OverSound).ToString();
        if (str2 != "0")
        {
            AudioClip music2 = GameAssetCache.LoadAudioClip(str2, false, true, true);
            if (music2 != null)
            {
                BackSoundMgr.Instance.SoundRes.PlayOneShot(music2);
            }
        }

        // Next == -1 ends the guide: it is recorded as done, the finger and Box are closed, and
        // the next guide is judged. Otherwise Box stays up for the next step.
        if ((int)thisline.GetRowField(ExlField_GuideDetail.Next) == -1)
        {
            Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide), -1);
            UIGuideMgr.Instance.CloseFinger();
            UIGuideMgr.Instance.Box.SetActive(false);
            UIGuideMgr.Instance.settype(false);
            Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
            Game.FreshmanGuideMgr.pushOutLevelup();

        }
        else if (camera != null)
        {
            UIGuideMgr guidemgr = camera.GetComponent<UIGuideMgr>();
            guidemgr.Box.SetActive(true);
            guidemgr.Box2.SetActive(false);
        }

        Destroy(ep);
        // The same row runs again only if the gate is open here. After a normal InitGuideFinger2
        // pass it is closed, so a click usually just reopens it.
        if (IfClickDown == true && ifInit == false)
        {
            InitGuideFinger(thisline);
        }
        else
        {
            IfClickDown = true;
            ifInit = false;
        }

        if (camera != null)
        {
            UIGuideMgr guidemgr = camera.GetComponent<UIGuideMgr>();
            guidemgr.Box2.SetActive(false);
        }

        // Queue parameters are cleared so they are not carried into the next row.
        Timeid = 0;
        TimeType = 0;
    }

    //------------最终点击之后的处理-------之后是地块---------
    public void OnClick2(object row)
    {
        GUIDebugger.AddDebugString("点击了地块2！");

        if (AjustQuest.Instance != null)
        {
            // Tapping a building first asks AjustQuest to show its panel, when AjustQuest exists.
            AjustQuest.Instance.ShowGaiPian();
        }

        string str2 = thisline.GetRowField(ExlField_GuideDetail.OverSound).ToString();
        if (str2 != "0")
        {
            AudioClip music2 = GameAssetCache.LoadAudioClip(str2, false, true, true);
            if (music2 != null)
            {
                BackSoundMgr.Instance.SoundRes.PlayOneShot(music2);
            }
        }

        // Restores the text box hidden for building 8.
        if (tt != null)
        {
            tt.SetBox(true);
            tt = null;
        }

        ep.OnClickEvent -= OnClick;
        // Without a finger, the step is skipped.
        if (Finger == null || Finger.gameObject == null)
        {
            GameDebug.Log("XXXXXXXXXXXXXXXXXXXXXXXXX", "MyDebug=");
            Skip();
            return;
        }

        Finger.gameObject.SetActive(false);
        // Stops per-frame tracking of the building.
        IfUpdateFingerPosition = false;
        // Next == -1 first closes UIGuideMgr's finger and boxes. Any other value shows Box and
        // hides Box2.
        if ((int)thisline.GetRowField(ExlField_GuideDetail.Next) == -1)
        {
            if (camera != null)
            {
                UIGuideMgr guidemgr = camera.GetComponent<UIGuideMgr>();
                guidemgr.CloseFinger();
                guidemgr.Box.SetActive(false);
                guidemgr.Box2.SetActive(false);
                guidemgr.settype(false);
            }
        }
        else if (camera != null)
        {
            UIGuideMgr guidemgr = camera.GetComponent<UIGuideMgr>();
            guidemgr.Box.SetActive(true);
            guidemgr.Box2.SetActive(false);
        }

        // For Next == -1 the guide is then recorded as done and the next guide is judged.
        if ((int)thisline.GetRowField(ExlField_GuideDetail.Next) == -1)
        {
            Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide), -1);
            if (camera != null)
            {
                UIGuideMgr guidemgr = camera.GetComponent<UIGuideMgr>();
                guidemgr.CloseFinger();
                guidemgr.Box.SetActive(false);
                guidemgr.settype(false);
            }
            Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
            Game.FreshmanGuideMgr.pushOutLevelup();

        }

        Destroy(ep);
        if (IfClickDown == true && ifInit == false)
        {
            InitGuideFinger(thisline);
        }
        else
        {
            IfClickDown = true;
            ifInit = false;
        }
        // Unregisters the building id added in FindInWorld, and leaves IfClickDown true.
        CityMainBackgroupMgr.Instance.RemoveOnClickBuildId(id);
        IfClickDown = true;
        GuideTips.CloseGuideTips();
    }

    //-----------强制跳过某个步骤--------------
    public void Skip()
    {
        // Abandons the current step. It reads thisline for the guide id, so a row must already be
        // set.
        GuideTips.CloseGuideTips();
        UIGuideMgr.Instance.thisline = null;
        UIGuideMgr.Instance.settype(false);
        UIGuideMgr.Instance.Box.SetActive(false);
        UIGuideMgr.Instance.Box2.SetActive(false);
        Game.FreshmanGuideMgr.AddGuide((int)thisline.GetRowField(ExlField_GuideDetail.Guide), -1);

        gameObject.SetActive(false);

        Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
    }

    public void NextBtn()
    {
        // Forwards to Game.C2CGuide.
        Game.C2CGuide();
    }
}
