/*
 * Drives a loading screen through numbered steps: Start frees memory, picks a tip and calls
 * Loading, which starts an async scene load held back from activating, then either prepares battle
 * resources or lets Update instantiate world prefabs and run game-manager setup one step per
 * frame, before step 4 reports the end of loading and lets the scene activate. The progress bar is
 * fed from _CurrNum over _TotalNum and from the async progress, and tips rotate every few seconds.
 * DataPro keeps a key=value text file in a dictionary that is read in its constructor and
 * rewritten by Output. LocalPushManager turns push keys and table rows into Cue texts and schedule
 * times and hands them to AddPushMsgBase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingUI : MonoBehaviour
{
    

    #region 2014.12.16 针对新模式新增的属性

    /// <summary>
    /// Denominator of the bar fraction: 4 for BattleScene and 16 otherwise, set in Start.
    /// </summary>
    private float _TotalNum;//加载过程所需等待时间的总和
    /// <summary>
    /// Numerator of the bar fraction, set to 3 when step 1 begins and raised by one for each
    /// InitCity call; it can pass _TotalNum, and Update then clamps the bar to 1.
    /// </summary>
    private float _CurrNum;

    /// <summary>
    /// Stage of the Loading state machine: 1 is the async scene load, 2 passes straight to 3, 3 is
    /// battle or city setup, and 4 finishes; Update moves 1 to 2 and InitCity moves the world path
    /// to 4.
    /// </summary>
    private int _LoadStep;//单步加载
    /// <summary>
    /// While true, Update calls InitCity once per frame; InitCity clears it once _LoadCityStep
    /// passes 8.
    /// </summary>
    private bool _InitCityLoading;//初始加载城池
    /// <summary>
    /// Sub-stage of InitCity: 1 instantiates loadList entries, 2 through 8 each run one manager
    /// setup, and any value above 8 ends city loading.
    /// </summary>
    private int _LoadCityStep;
    /// <summary>
    /// Read and advanced by LoadlandBaseData, which stops advancing it once it is above 63.
    /// </summary>
    private int _CurrLandBaseDataIndex;//加载大地图块，加载城池大地图信息使用

    private int _CurrLandBaseDataCount;

    #endregion

    /// <summary>
    /// Scene load started in loadScene with activation held back; AsyncLoadSceneEnd reads it only
    /// after step 4, which is reached only after Update has seen this load's progress reach 0.9.
    /// </summary>
    AsyncOperation async = null;

    private bool isAddOK;
    /// <summary>
    /// Set in step 4 so that each later Update adds 0.1 to the bar until the clamp holds it at 1.
    /// </summary>
    private bool _BeginAsyncLoadSceneEnd;

    //战斗专用
    public PlayerCtl[] _RightTopPlayer;
    public PlayerCtl[] _LeftBottomPlayer;
    private int _FightRoundIndex = -1;
    private int _FightIndex = -1;
    private uint _nowprocess;

    private bool _IsAttack = false;

    public const int Price = 0x40;
    public const int MaxLoadIEnumeratorCount = 3;
    private const int _OneLoadMaxCount = 6000;
    private float DelayRandomTime = 3f;
    public float _PlayerDepth = 20f;
    public float _DepthUnit = 2f;

    /// <summary>
    /// Pool of ResourceItem children created under this object; GetFreeResItem locks on this list
    /// while it searches and adds.
    /// </summary>
    private List<ResourceItem> _ResourceItemList = new List<ResourceItem>();
    /// <summary>
    /// Prefabs queued by loadScene for the world scene; InitCity instantiates one entry per frame,
    /// using loadIndex as the cursor.
    /// </summary>
    private List<object> loadList = new List<object>();

    public UISlider processBar;

    public UITexture mainTexture;

    /// <summary>
    /// 几行的进度条
    /// </summary>
    public int loadLaneIndex;

    private bool isfirst = true;
    private float NextRandomTime;
    private bool startLoad;

    public List<string> tips = new List<string>();
    public UILabel TipTextLabel;

    public Queue<int> landDataIndexs = new Queue<int>();
    private int loadIndex = 0;
    private uint toProcess;

    private void Start()
    {
        // On a first load a guide message is sent here, and step 4 sends the next one before
        // clearing isLoadingFirst.
        if (Singleton<Game>.Instance.isLoadingFirst)
        {
            GameSendMsg.C2SAddNewGuide(-1, 4);
        }
        // Unloads unused assets and forces a collection before loading begins; AsyncLoadSceneEnd
        // repeats this after the bundles are destroyed.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        
        tips = Singleton<LoginTipsText>.Instance.GetTipsByLevel();
        RandomTipsLabel(tips);

        // The first tip change in Update comes DelayRandomTime (3 seconds) after start.
        NextRandomTime = DelayRandomTime + Time.time;
        randomImg();

        // The battle path has no per-frame city setup, so it uses a total of 4, while the world
        // path, with up to fourteen per-frame InitCity increments, uses 16.
        if (Singleton<LoadingMgr>.Instance.NextScene == "BattleScene")
        {
            _TotalNum = 4f;
        }
        else
        {
            _TotalNum = 16f;
        }

        if (processBar != null)
        {
            processBar.value = 0.01f;
        }
        BeginLoading();
    }

    private void BeginLoading()
    {
        _LoadStep = 1;
        Loading();
    }

    private void RandomTipsLabel(List<string> tipsList)
    {
        if (tipsList == null)
            return;
        // With an empty list no index can pass the range check below, so the method returns before
        // indexing tips.
        int index = UnityEngine.Random.Range(0, tipsList.Count - 1);
        if (index < 0 || index > tipsList.Count - 1)
            return;

        if (TipTextLabel != null)
            TipTextLabel.text = tips[index];
        GameDebug.Log("Random is " + index, "MyDebug=");
    }

    /// <summary>
    /// Advances the land index and the bar numerator until _CurrLandBaseDataCount reaches
    /// MaxLoadIEnumeratorCount; once the index is above 63 and the count is zero or less, it moves
    /// the state machine to step 3. Example: from count 0 and index 10, one call leaves count 3,
    /// index 13 and _CurrNum three higher.
    /// </summary>
    private void LoadlandBaseData()
    {
        if (_CurrLandBaseDataIndex > 63)
        {
            if (_CurrLandBaseDataCount <= 0)
            {
                _LoadStep = 3;
                Loading();
            }

            return;
        }

        while (_CurrLandBaseDataCount < MaxLoadIEnumeratorCount)
        {
            _CurrLandBaseDataIndex++;
            _CurrNum++;

            if (processBar != null)
            {
                processBar.value = _CurrNum / _TotalNum;
            }
            _CurrLandBaseDataCount++;
        }
    }

    private void randomImg()
    {
        
        int randomValue = UnityEngine.Random.Range(0, 4);
        randomValue = 3;
        switch(randomValue)
        {
            case 0:
                mainTexture.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/XSYD-zhanshitu02", true, true, true);
                break;
            case 1:
                mainTexture.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/XSYD-zhanshitu03", true, true, true);
                break;
            case 2:
                mainTexture.mainTexture = GameAssetCache.LoadTexture("Textures/BattleScene/Battle/JS-shibaitu", true, true, true);
                break;
            case 3:
            default:
                break;

        }
    }


    /// <summary>
    /// Coroutine started by step 1: queues battle resources through InitPlayer or the six world
    /// prefabs, then starts the async load of NextScene unless SocketState is 4.
    /// </summary>
    private IEnumerator loadScene()
    {
        if (Singleton<LoadingMgr>.Instance.NextScene == "BattleScene")
        {
            InitPlayer();
            //玩家
        }
        else
        {
            loadList.Add(GameAssetCache.LoadPrefab("Prefabs/World/WorldMainObj", true, false, false));
            loadList.Add(GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldMainUIObj", true, false, false));
            loadList.Add(GameAssetCache.LoadPrefab("GameMap/CityBack", true, false, false));
            loadList.Add(GameAssetCache.LoadPrefab("GameWater/GameCityWarter", true, false, false));
            loadList.Add(GameAssetCache.LoadPrefab("Prefabs/CityPrefab/CityBuilding", true, false, false));
            loadList.Add(GameAssetCache.LoadPrefab("Prefabs/World/WorldLandPrefab", true, false, false));
        }

        if (Singleton<Game>.Instance.SocketState != 4)
        {
            async = Application.LoadLevelAsync(Singleton<LoadingMgr>.Instance.NextScene);
            // With activation held, async.progress stops at 0.9 until AsyncLoadSceneEnd sets this
            // to true, which is why Update treats 0.9 as the end of step 1.
            async.allowSceneActivation = false;
        }
        // When SocketState is 4 no load is started and async stays null; Update then holds at
        // step 1 without reading async.
        yield return async;
    }

    /// <summary>
    /// Runs the work for the current _LoadStep; steps 2 and battle step 3 set the next step and
    /// call Loading again, so a battle load goes from step 2 to step 4 inside one call.
    /// </summary>
    private void Loading()
    {
        if (_LoadStep == 1)
        {
            // Seeds the numerator, so during the async load Update shows progress × 3/16 on the
            // world path (at most 0.16875) and progress × 3/4 in battle (at most 0.675).
            _CurrNum = 3;
            StartCoroutine(loadScene());
        }
        else if (_LoadStep == 2)
        {
            _LoadStep = 3;
            Loading();
        }
        else if (_LoadStep == 3)
        {
            if (Singleton<LoadingMgr>.Instance.NextScene == "BattleScene")
            {
                // Battle resources are prepared here, and the bar jumps to 0.9 before step 4
                // finishes.
                InitPlayer();

                _LoadStep = 4;

                if (processBar != null)
                    processBar.value = 0.9f;
                Loading();
            }
            else
            {
                // World path: control passes to Update, which calls InitCity each frame until
                // InitCity sets _LoadStep to 4.
                _LoadCityStep = 1;
                _InitCityLoading = true;
            }
        }
        else if (_LoadStep == 4)
        {
            if (Singleton<Game>.Instance.isLoadingFirst)//教程加载
            {
                GameSendMsg.C2SAddNewGuide(-1, 5);
                //发送新手引导服务器

                //加载资源的系统日志
                if (GameFps.GetInstance() != null)
                    GameFps.GetInstance().logPost(18);
            }

            // The bar starts rising from here, and activation is delayed 0.1 seconds through
            // Invoke, which finds AsyncLoadSceneEnd by its name string, so renaming that method
            // stops the scene from activating.
            _BeginAsyncLoadSceneEnd = true;
            Invoke("AsyncLoadSceneEnd", 0.1f);

            TipMessageMgr.SingleAddValue = false;//设置记录战报管理器是否处理消息
            GameSendMsg.C2S_LOAD_END();

            // Cleared only after InitCity has finished, because InitCity reads both flags to
            // choose between running the manager steps and jumping to the end.
            Singleton<Game>.Instance.isLoadingFirst = false;
            Singleton<Game>.Instance.isNeedInitEnterGame = false;
        }
    }

    /// <summary>
    /// Lets the held scene activate, then destroys loaded bundles and frees unused assets and
    /// memory; async is set here because step 4 follows the async progress check in Update.
    /// </summary>
    private void AsyncLoadSceneEnd()
    {
        async.allowSceneActivation = true;
        Global.Instance.bundleDownLoadControl.DestoryAllBundle(false);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Called once per frame while _InitCityLoading is set, doing one unit of work per call. On the
    /// world path six prefabs take six calls and the seventh moves to step 2; on a first or
    /// init-enter load, steps 2 to 8 take seven more calls, so _CurrNum goes from 3 to 17 and the
    /// bar is clamped at 1; otherwise the eighth call jumps to 9 and the bar stands at 11/16 when
    /// step 4 starts raising it.
    /// </summary>
    private void InitCity()
    {
        if (Singleton<LoadingMgr>.Instance.NextScene == "BattleScene")
        {
            return;
        }

        if (_LoadCityStep == 1)
        {
            if (loadIndex > loadList.Count - 1)
            {
                _LoadCityStep++;
            }
            else
            {
                // Each prefab is created inactive; any exception, such as a null entry or one that
                // is not a GameObject, is swallowed and the cursor still moves on, so one bad
                // entry does not stall the loop.
                try
                {
                    GameObject obj = Instantiate((GameObject)loadList[loadIndex]);
                    obj.SetActive(false);
                }
                catch 
                {
                
                }

                loadIndex++;

            }
        }
        else if(Singleton<Game>.Instance.isLoadingFirst || Singleton<Game>.Instance.isNeedInitEnterGame )
        {
            if (GameFps.GetInstance() != null)
                GameFps.GetInstance().logPost(17);

            // Each frame runs one manager setup from the enter-game data, in order 2 through 8;
            // the increment after the switch turns step 8 into 9 for the end check below.
            switch (_LoadCityStep)
            {
                case 2:
                    Singleton<Game>.Instance.RolePowerDictionary(Singleton<Game>.Instance.ays_EnterGame.powers);
                    break;
                case 3:
						Game.QueTimeMgr.InitQueueTimeList(Singleton<Game>.Instance.ays_EnterGame.timeQueue.queueTimeList);
                    break;
				case 4:
					Game.RewardMgr.InitReward (Singleton<Game>.Instance.ays_EnterGame.onlineReward);
					break;
				case 5:
					Game.HospitalMgr.Init (Singleton<Game>.Instance.ays_EnterGame.wound);
					Game.AlliancesMgr.InitRepair ();
					break;
				case 6:
					Game.ActivityMgr.InitActivityMgr ();
					break;
				case 7:
					Game.FreshmanGuideMgr.InitGuide(Singleton<Game>.Instance.ays_EnterGame.new_guide);
					break;
				case 8:
					Game.VIPMgr.VIPTime ();
					Game.HospitalMgr.SetCutDownTime(Singleton<Game>.Instance.ClientRoleInfo.shipcure_outtime);
					break;
            }
            _LoadCityStep++;
        }
        else//批量加载
        {
            // Loads that are neither first nor init-enter skip the manager steps entirely.
            _LoadCityStep = 9;
           
        }

        if(_LoadCityStep > 8)
        {
            _InitCityLoading = false;//地图加载结束
            _LoadStep = 4;//加载建筑和部队

            Loading();
        }
    }

    /// <summary>
    /// Orders the teams so the local player's side comes first as the left-bottom list: only when
    /// JudgeMyselfIsType returns 2 is the defender passed first; for 1 and 3 the attacker comes
    /// first.
    /// </summary>
    private void InitPlayer()
    {
        if (Game.S2CFightResult == null)
        {
            return;
        }
        int type = JudgeMyselfIsType();

        _IsAttack = true;

        if (type == 2)
        {
            _IsAttack = false;
        }
        if (_IsAttack)
        {
            InitPlayerList(Game.S2CFightResult.attaker, Game.S2CFightResult.defender);
        }
        else
        {
            InitPlayerList(Game.S2CFightResult.defender, Game.S2CFightResult.attaker);
        }
    }

    /// <summary>
    /// 判断是否是进攻者
    /// </summary>
    /// <param name="attacker"></param>
    /// <returns></returns>
    public bool JudgeIsAttack(net_pb.S2CFightTeam attacker)
    {
        // A null team or a null member list counts as not holding the player; otherwise the team's
        // roleId collection decides by containing the local role_id.
        if (attacker == null || attacker.member == null)
            return false;
        return attacker.roleId.Contains(Singleton<Game>.Instance.ClientRoleInfo.role_id);
    }

    /// <summary>
    /// 判断自己在战斗中的类型
    /// </summary>
    /// <returns></returns>
    public int JudgeMyselfIsType()
    {
        // Returns 0 with no fight result, 1 when the local role is in the attacking team, 2 when
        // it is only in the defending team, and 3 when it is in neither; the attacker is checked
        // first, so a role in both teams counts as 1.
        if (Game.S2CFightResult == null)
        {
            return 0;
        }
        bool isAttack = JudgeIsAttack(Game.S2CFightResult.attaker);
        if (isAttack == false)
        {
            isAttack = JudgeIsAttack(Game.S2CFightResult.defender);
            if (isAttack == true)
            {
                return 2;
            }
            else
            {
                return 3;
            }
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// 在加载信息3中调用, 初始化战斗双方所需的资源
    /// </summary>
    /// <param name="leftBottomList"></param>
    /// <param name="rightTopList"></param>
    private void InitPlayerList(net_pb.S2CFightTeam leftBottomList, net_pb.S2CFightTeam rightTopList)
    {

        // Both teams must be present or nothing is prepared. For each member with a Players row,
        // the side's resource field is mapped through ResourcesData to a resource id, and the
        // whole ResourcesDetail table is scanned for rows with that id, so the cost is members
        // times table rows.
        if (leftBottomList == null || rightTopList == null)
            return;
        Vector3 tempLocalPosition = Vector3.zero;
        foreach (net_pb.S2CFightMember info in leftBottomList.member)
        {
            var excelrow = ExlDataMgr.Players.GetRowById(info.troopId);
            if (excelrow == null)
            {
                continue;
            }

            // Only a missing Players row is skipped; both parses expect numeric fields and a
            // ResourcesData row for the id.
            int cardResourceId = int.Parse(excelrow.GetRowField(ExlField_Players.ResourceLeftBottom).ToString());  //武将的资源
            cardResourceId = int.Parse(ExlDataMgr.ResourcesData.GetRowById(cardResourceId).GetRowField(ExlField_Resources.ID).ToString());  //武将的资源

            //遍历ResourcesDetail表
            int row_count = ExlDataMgr.ResourcesDetail.GetRowCount();
            List<SResourceDetail> resourcesDetailList = new List<SResourceDetail>();
            for (int i = 0; i < row_count; i++)
            {
                var r_Rs = ExlDataMgr.ResourcesDetail.GetRowByIndex(i);
                if (r_Rs == null)
                    continue;
                int _id = int.Parse(r_Rs.GetRowField(ExlField_ResourcesDetail.ResourcesId).ToString());
                if (_id == cardResourceId)
                {
                    ResourceItem ri = GetFreeResItem(r_Rs);
                    if (ri == null)
                        continue;
                    SResourceDetail s = new SResourceDetail();
                    s.Id = (int)r_Rs.GetRowField(ExlField_ResourcesDetail.ID);
                    s.ResourceType = (EResourceType)(int)r_Rs.GetRowField(ExlField_ResourcesDetail.ResourcesType);
                    // Each matching detail row claims a pooled item, marks it working and active,
                    // binds it to the detail id in the normal state and hides its GameObject, so
                    // the resource is loaded but not shown; particle-effect items also get
                    // ParticlePlay.
                    ri.Working = true;
                    ri.Active = true;
                    ri.SetResource(s.Id, 0, EResourceState.E_Normal);

                    ri.gameObject.SetActive(false);

                    if (ri.ResourceType == EResourceType.E_RES_PARTICLE_EFFECT)
                    {
                        ri.ParticlePlay();
                    }
                    ri.ResId = cardResourceId;
                    resourcesDetailList.Add(s);
                }
            }
        }

        // Same preparation for the right-top team, reading ResourceRightTop instead.
        foreach (net_pb.S2CFightMember info in rightTopList.member)
        {
            var excelrow = ExlDataMgr.Players.GetRowById(info.troopId);
            if (excelrow == null)
            {
                continue;
            }

            int cardResourceId = int.Parse(excelrow.GetRowField(ExlField_Players.ResourceRightTop).ToString());  //武将的资源
            cardResourceId = int.Parse(ExlDataMgr.ResourcesData.GetRowById(cardResourceId).GetRowField(ExlField_Resources.ID).ToString());  //武将的资源

            //遍历ResourcesDetail表
            int row_count = ExlDataMgr.ResourcesDetail.GetRowCount();
            List<SResourceDetail> resourcesDetailList = new List<SResourceDetail>();
            for (int i = 0; i < row_count; i++)
            {
                var r_Rs = ExlDataMgr.ResourcesDetail.GetRowByIndex(i);
                if (r_Rs == null)
                    continue;
                int _id = int.Parse(r_Rs.GetRowField(ExlField_ResourcesDetail.ResourcesId).ToString());
                if (_id == cardResourceId)
                {
                    ResourceItem ri = GetFreeResItem(r_Rs);
                    if (ri == null)
                        continue;
                    SResourceDetail s;
                    s = new SResourceDetail();
                    s.Id = (int)r_Rs.GetRowField(ExlField_ResourcesDetail.ID);
                    s.ResourceType = (EResourceType)(int)r_Rs.GetRowField(ExlField_ResourcesDetail.ResourcesType);
                    ri.Working = true;
                    ri.Active = true;
                    ri.SetResource(s.Id, 0, EResourceState.E_Normal);

                    ri.gameObject.SetActive(false);

                    if (ri.ResourceType == EResourceType.E_RES_PARTICLE_EFFECT)
                    {
                        ri.ParticlePlay();
                    }
                    ri.ResId = cardResourceId;
                    resourcesDetailList.Add(s);
                }
            }
        }
    }

    /// <summary>
    /// 获取一个空闲的ResourceItem
    /// </summary>
    /// <param name="row"></param>
    /// <returns></returns>
    private ResourceItem GetFreeResItem(ExlRow row)
    {
        // Reads the detail ID and resource type from the row and delegates to the overload below;
        // a null row yields null.
        if (row == null)
        {
            return null;
        }
        int detail_id = int.Parse(row.GetRowField(ExlField_ResourcesDetail.ID).ToString());
        EResourceType resType = (EResourceType)int.Parse(row.GetRowField(ExlField_ResourcesDetail.ResourcesType).ToString());
        return GetFreeResItem(detail_id, resType);
    }

    //线程限制
    private ResourceItem GetFreeResItem(int detailId, EResourceType type)
    {
        // Lookup order under the pool lock: an item already bound to detailId, whatever its state;
        // then an idle item of the same type whose non-empty ParticleName equals the atlas name
        // for detailId; then a new item appended to the pool. Ids below 1 return null, and the
        // caller skips that row.
        lock (_ResourceItemList)
        {
            if (detailId < 1)
            {
                return null;
            }

            ResourceItem item = GetResItem(detailId);
            if (item != null)
            {
                return item;
            }

            string particleName = string.Empty;
            foreach (ResourceItem temp in _ResourceItemList)
            {
                if (temp == null) continue;
                if (temp.Working == false)
                {
                    particleName = ExlField_ResourcesDetail.GetAtlasName(detailId);
                    if (temp.ResourceType == type)
                    {
                        if (temp.ParticleName == particleName && string.IsNullOrEmpty(temp.ParticleName) == false)
                        {
                            return temp;
                        }
                    }
                }
            }

            item = CreateResItem();
            if (item != null)
            {
                _ResourceItemList.Add(item);
            }

            return item;
        }
    }

    /// <summary>
    /// Loads the ResourceItem prefab, gives it this object's layer and instantiates it as a child
    /// of this object through NGUITools.AddChild, returning the child's ResourceItem component.
    /// </summary>
    private ResourceItem CreateResItem()
    {
        GameObject go = (GameObject)GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/ResourceItem", false, true, true);
        go.layer = gameObject.layer;
        GameObject rObj = NGUITools.AddChild(gameObject, go);
        return rObj.GetComponent<ResourceItem>();
    }

    /// <summary>
    /// Linear search that returns the first pooled item with that ResDetailId, skipping null
    /// entries; Working is not checked, so a busy item is returned too.
    /// </summary>
    public ResourceItem GetResItem(int detailId)
    {
        if (detailId < 1)
        {
            return null;
        }
        foreach (ResourceItem temp in _ResourceItemList)
        {
            if (temp != null)
            {
                if (temp.ResDetailId == detailId)
                {
                    return temp;
                }
            }
        }
        return null;
    }


    /// <summary>
    /// Each frame this rotates the tip every DelayRandomTime seconds, tracks async progress in step
    /// 1, runs InitCity while city loading is on, raises the bar by 0.1 after step 4, and finally
    /// clamps the bar to 1.
    /// </summary>
    private void Update()
    {
        if (Time.time > NextRandomTime)
        {
            NextRandomTime = DelayRandomTime + Time.time;
            // With one tip or none, the fixed text from ExlDataMgr.GetText(10008) is shown instead
            // of a random tip.
            if (tips.Count <= 1)
            {
                if (TipTextLabel != null)
                    TipTextLabel.text = ExlDataMgr.GetText(10008);
            }
            else
            {
                // The int overload of Random.Range excludes the upper bound, so each index from 0
                // to Count-1 can be picked.
                int randomIndex = UnityEngine.Random.Range(0, tips.Count);
                if (tips.Count > randomIndex)
                {
                    if (null != tips[randomIndex])
                    {
                        if (TipTextLabel != null)
                            TipTextLabel.text = tips[randomIndex];
                    }
                }
            }
        }
        if (_LoadStep == 1 && async != null)
        {
            if (processBar != null)
                processBar.value = async.progress * (_CurrNum / _TotalNum);
            if (async.progress >= 0.9f)
            {
                _LoadStep = 2;
                Loading();
            }
        }

        if (_InitCityLoading)
        {
            InitCity();

            // The numerator rises once per InitCity call, including the call that ends city
            // loading.
            _CurrNum++;
            if (processBar != null)
            {
                processBar.value = _CurrNum / _TotalNum;
            }
        }
        if (_BeginAsyncLoadSceneEnd)
        {
            if (processBar != null)
            {
                // After step 4 this reaches 1 within at most ten frames from any starting value,
                // and the clamp below holds it there.
                processBar.value += 0.1f;
            }
        }

        if (processBar != null)
        {
            if (processBar.value > 1)
            {
                processBar.value = 1;
            }
        }
    }
}



/// <summary>
/// In-memory key=value store bound to one file path: the constructor creates the file when it is
/// missing and loads it, the getters and setters change only the dictionary, and Output writes the
/// dictionary back.
/// </summary>
public class DataPro
{
    private const string DOT = "=";
    private const string IGNORE = "#";

    public Dictionary<string, string> keyAndValue;
    string mPath = string.Empty;

    public DataPro(string path)
    {
        keyAndValue = new Dictionary<string, string>();
        if (!System.IO.File.Exists(path))
        {
            // A missing file is created empty so that the reader below can open it.
            System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
            System.IO.StreamWriter sw = new System.IO.StreamWriter(fs);
            sw.Close();
            sw.Dispose();
            fs.Close();
            fs.Dispose();
        }
        mPath = path;
        System.IO.StreamReader r = new System.IO.StreamReader(path);
        string line = null;
        while ((line = r.ReadLine()) != null)
        {
            // Blank lines and lines starting with # are skipped, and so is any line without =.
            if (string.IsNullOrEmpty(line) || line.StartsWith(IGNORE))
            {
                Debug.Log("line 为空 continue.. " + (line != null ? " 空字符" : " null "));
                continue;
            }
            // Splits at the first =, so a value may contain more = signs; the key is not trimmed,
            // so "a =1" stores the key "a ". A repeated key keeps the last value read.
            int index = line.IndexOf(DOT);
            if (index == -1)
                continue;
            string key = line.Substring(0, index);
            string value = line.Substring(index + 1);
            if (keyAndValue.ContainsKey(key))
            {
                keyAndValue[key] = value;
            }
            else
            {
                keyAndValue.Add(key, value);
            }
        }
        r.Close();
        r.Dispose();
    }


    /// <summary>
    /// Logs each raw line of the bound file.
    /// </summary>
    private void DebugFile()
    {
        System.IO.StreamReader r = new System.IO.StreamReader(mPath);
        string line = null;
        while ((line = r.ReadLine()) != null)
        {
            Debug.Log(line);
        }
        r.Close();
        r.Dispose();
    }

    public bool HasString(string key)
    {
        return keyAndValue.ContainsKey(key);
    }

    public string GetString(string key)
    {
        // Missing keys read as an empty string, and the two characters backslash and n in a stored
        // value become a line break.
        return keyAndValue.ContainsKey(key) ? keyAndValue[key].Replace("\\n", "\n") : string.Empty;
    }

    public void SetString(string key, string value)
    {
        if (keyAndValue.ContainsKey(key))
        {
            keyAndValue[key] = value;
        }
        else
        {
            keyAndValue.Add(key, value);
        }
    }

    public void RemoveKey(string key)
    {
        if (keyAndValue.ContainsKey(key))
        {
            keyAndValue.Remove(key);
        }
    }

    public void ClearKey()
    {
        keyAndValue.Clear();
    }

    /// <summary>
    /// Opening a StreamWriter on the path replaces the whole file, so blank lines and # comments
    /// from the file are not kept; pairs are written as key=value in dictionary enumeration order.
    /// </summary>
    public void Output()
    {
        System.IO.StreamWriter w = new System.IO.StreamWriter(mPath);
        w.Write(string.Empty);
        foreach (KeyValuePair<string, string> kvp in keyAndValue)
        {
            w.WriteLine(kvp.Key + DOT + kvp.Value);

        }
        w.Close();
        w.Dispose();
    }

    public override string ToString()
    {
        // Produces the path followed by ",\n[key:value]" for each pair.
        string result = mPath;
        foreach (KeyValuePair<string, string> kvp in keyAndValue)
        {
            result += string.Format(",\n[{0}:{1}]", kvp.Key, kvp.Value);
        }
        return result;
    }
}

public class IosLocalPushDataManager
{
}

public class IosLocalPushNotificationManager
{
}

/// <summary>
/// Schedules local notifications: each request picks a Cue table row, translates its title and
/// text, and passes them with an adjusted time to AddPushMsgBase when the row's Push field is 1.
/// </summary>
public class LocalPushManager : PushBase
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null outside that span.
    /// </summary>
    public static LocalPushManager instance;

    /// <summary>
    /// Account creation time, multiplied by 1000 in SetOfflineTipsByRegistrationTime; -1 marks it
    /// unset and makes that method log an error and return.
    /// </summary>
    public int accountCreateTime = -1;

    /// <summary>
    /// Keys 0 to 13 follow declaration order and HospitalExpire is fixed at 50; the int AddPushMsg
    /// overload maps each key to a Cue row id.
    /// </summary>
    public enum PushMsgKey
    {
        LoginReward2=0,
        LoginReward3,
        LoginReward4,
        LoginReward5,
        LoginReward6,
        LoginReward7,
        BuildingFinish1,
        BuildingFinish2,
        OfflineDays3,
			OfflineDays5,
			OfflineDays7,
			OfflineDays9,
			OfflineDays12,
			OfflineDays15,

			HospitalExpire = 50,
    }

	public void SetOfflineTips()
	{
		// Each offset is N days in milliseconds, computed in long arithmetic: for 3 days, 3 × 24 ×
		// 60 × 60 × 1000 = 259,200,000. Each of the six keys is passed to RemovePushMsg before it
		// is added with its new time.
		long curServerTicks = Game.GetServerTimeSeconds ();
		Dictionary<PushMsgKey, long> pushs = new Dictionary<PushMsgKey,long>();
		pushs.Add(PushMsgKey.OfflineDays3, curServerTicks + (long)3 * 24 * 60 * 60 * 1000);//当前时间+3天
		pushs.Add(PushMsgKey.OfflineDays5, curServerTicks + (long)5 * 24 * 60 * 60 * 1000);
		pushs.Add(PushMsgKey.OfflineDays7, curServerTicks + (long)7 * 24 * 60 * 60 * 1000);
		pushs.Add(PushMsgKey.OfflineDays9, curServerTicks + (long)9 * 24 * 60 * 60 * 1000);
		pushs.Add(PushMsgKey.OfflineDays12, curServerTicks + (long)12 * 24 * 60 * 60 * 1000);
		pushs.Add(PushMsgKey.OfflineDays15, curServerTicks + (long)15 * 24 * 60 * 60 * 1000);
		foreach (PushMsgKey key in pushs.Keys)
		{
			//添加推送信息
			RemovePushMsg(key);
			AddPushMsg (key,pushs[key],true);

		}
	}
//1.6【功能】本地推送：玩家账户显示：
//固定：当前间隔三天，间隔五天，间隔七天，间隔九天，间隔十二天，间隔十五天
//玩家离线，则根据最后一次达到的时间推送文字，每项推送只能推送一次，无重复 
	public void SetOfflineTipsByRegistrationTime()//通过账号的注册时间,在离线时激活本地推送
	{
		if (accountCreateTime == -1) {
			Debug.LogError ("账号注册时间为 -1 报错 ");
			return;
		}
        // Each EverydayPush row gives the push key (ID), an hour offset from account creation
        // (PushTime) and the Cue row to show (PushID). Example: a creation value of 1,000,000 and
        // PushTime 72 give 1,000,000,000 + 259,200,000 = 1,259,200,000. The long cast keeps
        // accountCreateTime × 1000 from overflowing int.
        int rowCount = ExlDataMgr.EverydayPush.GetRowCount();
        for (int i = 0; i < rowCount; i++)
        {
            var row = ExlDataMgr.EverydayPush.GetRowByIndex(i);
			int pushMsgKey = (int)row.GetRowField(ExlField_EverydayPush.ID);
			int lineID = (int)row.GetRowField(ExlField_EverydayPush.PushTime);
            int pushMsgLineInCueExl = (int)row.GetRowField(ExlField_EverydayPush.PushID);
            long endLast1970  = ((long)accountCreateTime ) * 1000 + lineID * 3600L * 1000;
			AddPushMsg (pushMsgKey, pushMsgLineInCueExl ,endLast1970, true);
        }
	}
	public void SetHospitalExpire (long time)
	{
		// Subtracts 3600 before scaling by 1000; with time 10,000 the push time is 6,400,000.
		AddPushMsg (PushMsgKey.HospitalExpire, (time-3600)*1000, true);
	}

	void Awake ()
    {
		instance = this;
	}
	
	void OnDestroy ()
    {
		instance = null;
	}

	/// <summary>
	/// Enum overload that forwards to the int overload, which looks the Cue row up from the key.
	/// </summary>
	public void AddPushMsg(PushMsgKey pushMsgKey, long millisecondSince19700101, bool ifOpen = true)
	{
		AddPushMsg ((int)pushMsgKey, millisecondSince19700101, ifOpen);
	}

    /// <summary>
    /// Used for table-driven pushes: the Cue row comes from lineID rather than from the key, and
    /// nothing is scheduled when that row is missing or its Push field is not 1.
    /// </summary>
    public void AddPushMsg(int pushMsgKey, int lineID, long millisecondSince19700101, bool ifOpen = true)//离线推送
    {
        long curServerTicks_seconds = Game.GetServerTimeSeconds();
        long curUnityTime_seconds = ToUnixTime(System.DateTime.Now); 
        // Shifts the target by the gap between the server clock and ToUnixTime of the device
        // clock; with a server value 100 ahead of the device, 100 is subtracted from the target.
        long finalTime = millisecondSince19700101 - (curServerTicks_seconds - curUnityTime_seconds);
        var cueRow = ExlDataMgr.Cue.GetRowById(lineID);
        if (cueRow != null)
        {
            string title = ExlDataMgr.GetTranslation(cueRow.GetRowField(ExlField_Cue.CueTitle).ToString());
            // Title and caption both come from the CueTitle field.
            string caption = ExlDataMgr.GetTranslation(cueRow.GetRowField(ExlField_Cue.CueTitle).ToString());
            string msg = ExlDataMgr.GetTranslation(cueRow.GetRowField(ExlField_Cue.CueText).ToString());

            int push = (int)cueRow.GetRowField(ExlField_Cue.Push);
            if (push == 1)
            {
                AddPushMsgBase(pushMsgKey, title, caption, msg, finalTime, ifOpen);
            }
        }
    }

    public void AddPushMsg(int pushMsgKey, long millisecondSince19700101, bool ifOpen = true)//帐号推送
	{
		long curServerTicks_seconds = Game.GetServerTimeSeconds ();
		long curUnityTime_seconds = ToUnixTime (System.DateTime.Now);
		long finalTime = millisecondSince19700101 - (curServerTicks_seconds - curUnityTime_seconds);
		// lineID stays 0 for a key with no case below, and the GetRowById(0) lookup then decides
		// whether anything is scheduled.
		int lineID = 0;
        switch ((PushMsgKey)pushMsgKey)
        {
            
            case PushMsgKey.LoginReward2:
                lineID = 1027;//102 7
                break;
            case PushMsgKey.LoginReward3:
                lineID = 1024;//102 4
                break;
            case PushMsgKey.LoginReward4:
                lineID = 1025;//102 5
                break;
            case PushMsgKey.LoginReward5:
                lineID = 1026;//102 6
                break;
			case PushMsgKey.LoginReward6:
				lineID = 1028;//102 8
                break;
			case PushMsgKey.LoginReward7:
				lineID = 1027;//102 7
                break;
			case PushMsgKey.BuildingFinish1:
				lineID = 164;//16 4
                break;
			case PushMsgKey.BuildingFinish2:
				lineID = 164;//16 4
                break;
			case PushMsgKey.OfflineDays3:
				lineID = 160;//16 0
                break;
			case PushMsgKey.OfflineDays5:
				lineID = 162;//16 2
                break;
			case PushMsgKey.OfflineDays7:
				lineID = 161;//16 1
                break;
			case PushMsgKey.OfflineDays9:
				lineID = 160;//16 0
                break;
			case PushMsgKey.OfflineDays12:
				lineID = 162;//16 2
                break;
			case PushMsgKey.OfflineDays15:
				lineID = 161;//16 1
                break;
			case PushMsgKey.HospitalExpire:
				lineID = 2003;
				break;
        }
		var cueRow = ExlDataMgr.Cue.GetRowById (lineID);
		if (cueRow != null)
		{
			string title = ExlDataMgr.GetTranslation(cueRow.GetRowField(ExlField_Cue.CueTitle).ToString());
			string caption = ExlDataMgr.GetTranslation(cueRow.GetRowField(ExlField_Cue.CueTitle).ToString());
			string msg = ExlDataMgr.GetTranslation(cueRow.GetRowField(ExlField_Cue.CueText).ToString());
			
			int push = (int)cueRow.GetRowField(ExlField_Cue.Push);
			if (push == 1)
			{
				AddPushMsgBase(pushMsgKey, title, caption, msg, finalTime, ifOpen);
			}
		}
    }




    public void SetMsgIfOpen(PushMsgKey pushMsgKey, bool ifOpen)
	{
		// Passes the flag as the text "true" or "false" under UpdateMsgKey.pushMsgIfOpen.
		var ifOpenstr = ifOpen ? "true" : "false";
		UpdatePushMsg(pushMsgKey, UpdateMsgKey.pushMsgIfOpen, ifOpenstr);
	}

}
