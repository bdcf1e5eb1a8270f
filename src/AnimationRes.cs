using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 动画资源管理类
/// </summary>
public class AnimationRes : ComponentBase
{
    public AnimationRes()
    {
    }

    /// <summary>
    /// Subscriptions are made once per component instance, and OnDestroy removes the same handlers.
    /// Removing a freshly constructed delegate works because C# delegate removal matches on target
    /// and method, not on the delegate instance.
    /// </summary>
    private void Awake()
    {
        // Running queues start production effects and finished queues stop them; both handlers
        // return early while no item has been loaded.
        Singleton<Game>.Instance.QueueTimeUpdate += new Game.OnS2CQueueTimeUpdate(QueueTimeUpdate);
        Singleton<Game>.Instance.QueueTimeFinish += new Game.OnQueueTimeFinish(MakingPlaneQueueFinish);

        // Entering the game re-checks running queues, and the three watch-tower events each
        // re-evaluate the radar effects from the full watch-tower list.
        Singleton<Game>.Instance.OnS2CEnterGameEvt += new Game.OnS2CEnterGameDel(OnS2CEnterGame);
        Singleton<Game>.Instance.OnReloadWatchTowerEvt += new Game.OnReloadWatchTowerDel(OnReloadWatchTower);
        Singleton<Game>.Instance.OnUpdateWatchTowerInfoListEvt += new Game.OnUpdateWatchTowerInfoListDel(OnUpdateCityEffectByWatchTowerState);
        Singleton<Game>.Instance.OnWatchTowerInfoRmEvt += new Game.OnWatchTowerInfoRmDel(OnUpdateCityEffectByWatchTowerState);
        Singleton<Game>.Instance.AllianceJoinOrCreate += new Game.OnS2CAllianceJoinOrCreate(JoinAlliance);
        Singleton<Game>.Instance.AllianceLeave += new Game.OnAllianceLeave(LeaveAlliance);

        // Gift availability starts the GiftsGetting effect, and each online reward info message
        // may stop it again.
        CityMainManager.Instance.OnCanGetGiftEvent += new CityMainManager.OnCanGetGift(GiftsGetting);
        Singleton<Game>.Instance.OnlineRewardInfo += new Game.OnS2COnlineRewardInfo(StopGiftsGetting);
    }

    private void OnDestroy()
    {
        Singleton<Game>.Instance.QueueTimeUpdate -= new Game.OnS2CQueueTimeUpdate(QueueTimeUpdate);
        Singleton<Game>.Instance.QueueTimeFinish -= new Game.OnQueueTimeFinish(MakingPlaneQueueFinish);

        Singleton<Game>.Instance.OnS2CEnterGameEvt -= new Game.OnS2CEnterGameDel(OnS2CEnterGame);
        Singleton<Game>.Instance.OnReloadWatchTowerEvt -= new Game.OnReloadWatchTowerDel(OnReloadWatchTower);
        Singleton<Game>.Instance.OnUpdateWatchTowerInfoListEvt -= new Game.OnUpdateWatchTowerInfoListDel(OnUpdateCityEffectByWatchTowerState);
        Singleton<Game>.Instance.OnWatchTowerInfoRmEvt -= new Game.OnWatchTowerInfoRmDel(OnUpdateCityEffectByWatchTowerState);

        CityMainManager.Instance.OnCanGetGiftEvent -= new CityMainManager.OnCanGetGift(GiftsGetting);
        Singleton<Game>.Instance.OnlineRewardInfo -= new Game.OnS2COnlineRewardInfo(StopGiftsGetting);
        Singleton<Game>.Instance.AllianceJoinOrCreate -= new Game.OnS2CAllianceJoinOrCreate(JoinAlliance);
        Singleton<Game>.Instance.AllianceLeave -= new Game.OnAllianceLeave(LeaveAlliance);
    }

    private void OnEnable()
    {
    }

    /// <summary>
    /// Runs the idle cycle for Normal items only; other trigger conditions are driven solely by
    /// events. CurrTime accumulates per frame, and once it passes TotalTime the item flips: a
    /// playing item is stopped (StopItem loads a random rest length into TotalTime) and a resting
    /// item is played (PlayItem loads a new play length). Example: a rest ends, PlayItem picks a
    /// count of 3 on an animation lasting 1.5 s, so the item plays for 4.5 s and then rests again.
    /// </summary>
    private void Update()
    {
        // Nothing cycles until InitAnim has been called with isUnlock true.
        if (!isUnlock)
            return;
        if (this._ItemList == null)
            return;
        float deltaTime = Time.deltaTime;
        int key = -1;
        // Iterates the key list rather than the dictionary, so items are visited in the order they
        // were loaded.
        for (int i = 0; i < this._ItemKeyList.Count; i++)
        {
            key = this._ItemKeyList[i];

            if (!_ItemList.ContainsKey(key))
                continue;
            // _AimResItem is only a scratch reference reused across iterations; no other method
            // reads it.
            this._AimResItem = this._ItemList[key];
            if (this._AimResItem.ETriggerCondition != EAnimTriggerCondition.Normal)
                continue;
            this._AimResItem.CurrTime += deltaTime;
            if (this._AimResItem.Playing)
            {
                if (this._AimResItem.CurrTime > this._AimResItem.TotalTime)
                {
                    StopItem(this._AimResItem);
                }
            }
            else
            {
                if (this._AimResItem.CurrTime > this._AimResItem.TotalTime)
                {
                    PlayItem(this._AimResItem, false);
                }
            }
        }
    }

    /// <summary>
    /// 添加动画(不执行)
    /// </summary>
    /// <param name="sIds"></param>
    public void InitAnim(string sIds, bool isUnlock = false)
    {
        // Null, empty or the single id "0" means no animations. Otherwise each part goes through
        // int.Parse, so a non-numeric part throws and the ids after it are not loaded.
        if (string.IsNullOrEmpty(sIds) || sIds == "0")
            return;
        string[] ids = sIds.Split(idSplit);
        for (int i = 0; i < ids.Length; i++)
        {
            InitAnim(int.Parse(ids[i]));
        }
        // With a false argument the field is left as it is and only UnLock-trigger items are
        // played. Unlocking an object that was locked first stops and destroys its UnLock items
        // (StopItem with isDestroy), then sets the flag and runs InitPlay, which eventually starts
        // the Normal cycle and the event-driven effects.
        if (!isUnlock)
        {
            this.ProcessUnLock();
        }
        else
        {
            if (this.isUnlock != isUnlock)
            {
                this.StopUnLock();
            }
            this.isUnlock = isUnlock;
            InitPlay();
        }
    }

    /// <summary>
    /// 添加动画,不共建的动画不执行播放
    /// </summary>
    /// <param name="sIds"></param>
    public void InitAnimNoInitPlay(string sIds, bool isUnlock = false)
    {
        // Only loads and caches the items: nothing is played and the unlock state is untouched, so
        // a later InitAnim or event handler has to start them.
        if (string.IsNullOrEmpty(sIds) || sIds == "0")
            return;
        string[] ids = sIds.Split(idSplit);
        for (int i = 0; i < ids.Length; i++)
        {
            InitAnim(int.Parse(ids[i]));
        }
    }

    /// <summary>
    /// 初始化播放的物体
    /// </summary>
    private void InitPlay()
    {
        // While index is 0, this guard returns when nothing has been loaded yet.
        if (this._ItemList == null || this.index > this._ItemList.Count - 1)
            return;
        // Each pass handles one event-triggered item flagged IsPlay1Frame that has not been shown
        // yet: it is played with isPause true and marked, then InitPlay reschedules itself 1 to 3
        // seconds later. Only when no such item remains does the method fall through to start the
        // Normal items and re-check queues and alliance.
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition == EAnimTriggerCondition.Normal)
                continue;
            if (!item.Value.IsPlay1Frame || item.Value.IsPlay1Frameing)
                continue;
            this.InitProcessPlay(item.Value);
            // Invoke finds the method by its string name, so renaming InitPlay breaks this chain
            // without a compile error.
            base.Invoke("InitPlay", UnityEngine.Random.Range(1f, 3f));
            return;
        }
        this.PlayNormal();
        
        this.QueueTimeUpdate();
        // JoinAlliance checks membership itself, so this only starts alliance effects for a player
        // who is in one.
        this.JoinAlliance();
    }

    /// <summary>
    /// Plays an IsPlay1Frame item once and sets IsPlay1Frameing so InitPlay does not pick it again.
    /// For AnimationType 1 the true isPause leaves the controller paused after PlayAnimCtrl;
    /// particle items ignore the flag and play normally.
    /// </summary>
    private void InitProcessPlay(AnimationResItem item)
    {
        if (item == null)
            return;
        if (!item.IsPlay1Frame)
            return;
        if (item.IsPlay1Frameing)
            return;
        this.PlayItem(item, item.IsPlay1Frame);
        item.IsPlay1Frameing = true;
    }

    /// <summary>
    /// 根据资源表读取出来
    /// </summary>
    /// <param name="id"></param>
    private void InitAnim(int id)
    {
        // Ids below 1 are ignored. A valid id is loaded and cached through GetResItem, whose
        // return value is not needed here.
        if (id < 1)
            return;
        GetResItem(id);
    }

    /// <summary>
    /// Returns the cached item when present, otherwise builds one from the AnimRes table row. Rows
    /// whose Res is empty, "-1" or "0" yield null and are not cached, so they are looked up again
    /// on every request.
    /// </summary>
    private AnimationResItem GetResItem(int id)
    {
        if (this._ItemList != null && this._ItemList.ContainsKey(id))
            return this._ItemList[id];
        if (id < 1)
            return null;
        if (this._ItemList != null && this._ItemList.ContainsKey(id))
            return this._ItemList[id];
        // A missing row also yields null without caching.
        ExlRow row = ExlDataMgr.AnimRes.GetRowById(id);
        if (row == null)
            return null;
        AnimationResItem item = new AnimationResItem();
        item.Res = row.GetRowField(ExlField_AnimRes.Res).ToString();
        if (string.IsNullOrEmpty(item.Res) || item.Res == "-1" || item.Res == "0")
            return null;
        item.Id = id;
        // Numeric columns go through int.Parse or float.Parse, so a malformed cell throws and the
        // item is never added.
        item.Depth = int.Parse(row.GetRowField(ExlField_AnimRes.Depth).ToString());
        item.ETriggerCondition = (EAnimTriggerCondition)int.Parse(row.GetRowField(ExlField_AnimRes.TriggerCondition).ToString());
        item.AnimationType = int.Parse(row.GetRowField(ExlField_AnimRes.Type).ToString());
        item.Depth = int.Parse(row.GetRowField(ExlField_AnimRes.Depth).ToString());
        // Flag columns count as true only for the exact string "1".
        item.IsPlay1Frame = row.GetRowField(ExlField_AnimRes.IsPlay1Frame).ToString() == "1";
        item.StopedActive = row.GetRowField(ExlField_AnimRes.StopedActive).ToString() == "1";
        item.LoacalScale = row.GetRowField(ExlField_AnimRes.LoacalScale).ToString();
        item.LoacalPosition = row.GetRowField(ExlField_AnimRes.LoacalPosition).ToString();
        // The play-count and stop-time ranges are stored raw; PlayItem and StopItem draw a fresh
        // random value from each pair on every cycle.
        item.PlayMaxCount = float.Parse(row.GetRowField(ExlField_AnimRes.PlayMaxCount).ToString());
        item.PlayMinCount = float.Parse(row.GetRowField(ExlField_AnimRes.PlayMinCount).ToString());
        item.StopMaxTime = float.Parse(row.GetRowField(ExlField_AnimRes.StopMaxTime).ToString());
        item.StopMinTime = float.Parse(row.GetRowField(ExlField_AnimRes.StopMinTime).ToString());
        // Both collections are created lazily on the first successful load, which is what the null
        // checks on _ItemList in many handlers test for.
        if (this._ItemList == null)
        {
            this._ItemList = new System.Collections.Generic.Dictionary<int, AnimationResItem>();
        }
        if (this._ItemKeyList == null)
            this._ItemKeyList = new List<int>();
        // Dictionary.Add throws on a duplicate key, but the cache check at the top returns first,
        // so an id repeated in the string is loaded only once.
        this._ItemList.Add(id, item);
        this._ItemKeyList.Add(id);
        return item;
    }

    /// <summary>
    /// Starts one idle Normal item and schedules itself 0.1 to 0.5 s later; the chain ends on the
    /// first call that finds no idle Normal item. Most Process and Stop methods below follow the
    /// same pattern of one item per call, rescheduled by string name.
    /// </summary>
    private void PlayNormal()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.Normal)
                continue;
            if (item.Value.Playing)
                continue;
            this.PlayItem(item.Value, false);
            base.Invoke("PlayNormal", UnityEngine.Random.Range(0.1f, 0.5f));
            return;
        }
    }

    /// <summary>
    /// Stops one playing Normal item per call, which also starts that item's rest timer through
    /// StopItem, and repeats until none is playing.
    /// </summary>
    private void StopNormal()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.Normal)
                continue;
            if (!item.Value.Playing)
                continue;
            this.StopItem(item.Value);
            base.Invoke("StopNormal", UnityEngine.Random.Range(0.1f, 0.5f));
            return;
        }
    }

    #region QueueTimeUpdate
    // <summary>
    /// 网络登入中心城OnS2CEnterGame
    /// </summary>
    private void OnS2CEnterGame()
    {
        // Passes no message; QueueTimeUpdate reads the queue list directly from Game.QueTimeMgr.
        QueueTimeUpdate();
    }

    // <summary>
    /// 加速队列函数
    /// </summary>
    private void QueueTimeUpdate(net_pb.PBQueueTimeInfo qInfo = null)
    {
        // The message argument is ignored: every entry in QueTimeMgr's list is scanned and mapped
        // by its numeric type to a start chain. This method only starts effects, stopping happens
        // in MakingPlaneQueueFinish, and types other than the five listed are ignored.
        if (this._ItemList == null)
            return;
        foreach (var item in Game.QueTimeMgr.QueueTimeList)
        {
            if (item.type == 9)
            {
                ProcessMakingPlane();
            }
            else if (item.type == 7)
            {
                ProcessMakingBBShip();
            }
            else if (item.type == 11)
            {
                ProcessMakingCCShip();
            }
            else if (item.type == 12)
            {
                ProcessMakingDDShip();
            }
            else if (item.type == 2)
            {
                ProcessResearching();
            }
        }
    }

    private void MakingPlaneQueueFinish(QueueTimeType type)
    {
        // Handles five finished queue types, not just one, mapping the QueueTimeType enum to the
        // matching stop chain; any other type does nothing.
        if (this._ItemList == null)
            return;
        if (type == QueueTimeType.QUEUE_FORGING)
        {
            StopMakingPlane();
        }
        else if (type == QueueTimeType.QUEUE_BBSHIP)
        {
            StopMakingBBShip();
        }
        else if (type == QueueTimeType.QUEUE_CCSHIP)
        {
            StopMakingCCShip();
        }
        else if (type == QueueTimeType.QUEUE_DDSHIP)
        {
            StopMakingDDShip();
        }
        else if (type == QueueTimeType.QUEUE_SCIENCE)
        {
            StopResearching();
        }
    }
    #endregion

    #region 雷达
    public void OnReloadWatchTower()
    {
        // Runs the same full re-evaluation as the list events, with no message.
        OnUpdateCityEffectByWatchTowerState();
    }

    /// <summary>
    /// Rebuilds radar state from the whole watch-tower list each time and ignores the message
    /// argument. Only entries of type 1 count: the first one with intent 1 or 3 starts the Rad
    /// effect and ends the scan, and any other type-1 entry starts Green. Example: entries with
    /// intents 2 then 3 first start Green, then Rad, and the checks below stop Green because isRad
    /// is true.
    /// </summary>
    public void OnUpdateCityEffectByWatchTowerState(net_pb.S2CWatchInfo w = null)
    {
        if (this._ItemList == null)
            return;
        bool isRad = false;
        bool isGreen = false;
        foreach (var item in Game.MyMarchListMgr.WatchTowerInfoList)
        {
            if (item.type != 1)
            continue;
            if (item.hint.target.intent == 1 || item.hint.target.intent == 3)
            {
                ProcessRadarRad();
                isRad = true;
                break;
            }
            else
            {
                ProcessRadarGreen();
                isGreen = true;
            }
        }

        //以下为保险
        if (!isRad)
        {
            StopRadarRad();
        }
        if (isRad || !isGreen)
        {
            StopRadarGreen();
        }
    }
    #endregion

    #region 建造飞机
    public void ProcessMakingPlane()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.MakingPlane)
                continue;
            if (item.Value.Playing)
                continue;
            this.PlayItem(item.Value, false);
            base.Invoke("ProcessMakingPlane", UnityEngine.Random.Range(0.1f, 0.5f));
            return;
        }
    }

    /// <summary>
    /// Stops both lottery variants with isDestroy true, so their particle items are instantiated
    /// again from the prefab on the next show.
    /// </summary>
    public void StopEffectLottery()
    {
        this.StopShowLotteryEffect();
        this.StopShowLotteryEffect2();
    }

    /// <summary>
    /// Only one variant is visible at a time: true shows LotteryPurple items and destroys
    /// LotteryBlue ones, and false does the reverse.
    /// </summary>
    public void ShowEffectLottery(bool visable)
    {
        if (visable)
        {
            this.ShowLotteryEffect();
            this.StopShowLotteryEffect2();
        }
        else
        {
            this.StopShowLotteryEffect();
            this.ShowLotteryEffect2();
        }
    }

    /// <summary>
    /// Unlike the staggered chains, the lottery helpers handle every matching item in one pass and
    /// do not check Playing, so showing twice restarts each item's timing.
    /// </summary>
    private void ShowLotteryEffect()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.LotteryPurple)
                continue;
            this.PlayItem(item.Value, false);
        }
    }

    private void StopShowLotteryEffect()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.LotteryPurple)
                continue;
            this.StopItem(item.Value, true);
        }
    }

    private void ShowLotteryEffect2()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.LotteryBlue)
                continue;
            this.PlayItem(item.Value, false);
        }
    }

    private void StopShowLotteryEffect2()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.LotteryBlue)
                continue;
            this.StopItem(item.Value,true);
        }
    }

    public void StopMakingPlane()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.MakingPlane)
                continue;
            if (!item.Value.Playing)
                continue;
            this.StopItem(item.Value);
            base.Invoke("StopMakingPlane", UnityEngine.Random.Range(0.1f, 0.5f));
            return;
        }
    }

    #endregion

    #region 建造战列
    public void ProcessMakingBBShip()
    {
        if (this._ItemList == null)
            return;
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.MakingBBShip)
                continue;
            if (item.Value.Playing)
                continue;
            this.PlayItem(item.Value, false);
            base.Invoke("ProcessMakingBBShip", UnityEngine.Random.Range(0.1f, 0.5f));
            return;
        }
    }

    public void StopMakingBBShip()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.MakingBBShip)
                continue;
            if (!item.Value.Playing)
                continue;
            this.StopItem(item.Value);
            base.Invoke("StopMakingBBShip", UnityEngine.Random.Range(0.1f, 0.5f));
            return;
        }
    }

    #endregion

    #region 建造航母

    public void ProcessMakingCCShip()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.MakingCCShip)
                continue;
            if (item.Value.Playing)
                continue;
            this.PlayItem(item.Value, false);
            base.Invoke("ProcessMakingCCShip", UnityEngine.Random.Range(0.1f, 0.5f));
            return;
        }
    }

    public void StopMakingCCShip()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.MakingCCShip)
                continue;
            if (!item.Value.Playing)
                continue;
            this.StopItem(item.Value);
            base.Invoke("StopMakingCCShip", UnityEngine.Random.Range(0.1f, 0.5f));
            return;
        }
    }

    #endregion

    #region 建造驱逐

    public void ProcessMakingDDShip()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.MakingDDShip)
                continue;
            if (item.Value.Playing)
                continue;
            this.PlayItem(item.Value, false);
            base.Invoke("ProcessMakingDDShip", UnityEngine.Random.Range(0.1f, 0.5f));
            return;
        }
    }

    public void StopMakingDDShip()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.MakingDDShip)
                continue;
            if (!item.Value.Playing)
                continue;
            this.StopItem(item.Value);
            base.Invoke("StopMakingDDShip", UnityEngine.Random.Range(0.1f, 0.5f));
            return;
        }
    }
    #endregion

    #region 科技研发
    public void ProcessResearching()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.Researching)
                continue;
            if (item.Value.Playing)
                continue;
            this.PlayItem(item.Value, false);
            base.Invoke("ProcessResearching", UnityEngine.Random.Range(0.1f, 0.5f));
            return;
        }
    }

    public void StopResearching()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.Researching)
                continue;
            if (!item.Value.Playing)
                continue;
            this.StopItem(item.Value);
            // Reschedules after a fixed 0.1 s rather than a random delay, as do the other stop
            // chains that use a literal.
            base.Invoke("StopResearching", 0.1f);
            return;
        }
    }

    #endregion

    #region 加入联盟
    // <summary>
    /// 加入联盟成功OnS2CAllianceJoinOrCreate
    /// </summary>
    private void JoinAlliance()
    {
        // Acts only when AllianceState reports membership, so the call from InitPlay does nothing
        // for a player outside an alliance.
        if (!Game.AlliancesMgr.AllianceState)
            return;
        ProcessJoinedAlliance();
    }
    // <summary>
    /// 退出联盟成功OnAllianceLeave
    /// </summary>
    private void LeaveAlliance()
    {
        // Stops the alliance effects without checking AllianceState.
        StopJoinedAlliance();
    }

    public void ProcessJoinedAlliance()
    {
        if (this._ItemList == null)
            return;
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.JoinedAlliance)
                continue;
            if (item.Value.Playing)
                continue;
            this.PlayItem(item.Value, false);
            base.Invoke("ProcessJoinedAlliance", UnityEngine.Random.Range(0.1f, 0.5f));
            return;
        }
    }

    public void StopJoinedAlliance()
    {
        if (this._ItemList == null)
            return;
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.JoinedAlliance)
                continue;
            if (!item.Value.Playing)
                continue;
            this.StopItem(item.Value);
            base.Invoke("StopJoinedAlliance", 0.1f);
            return;
        }
    }
    #endregion

    #region 可以领取礼物
    public void ProcessRadarRad()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.RadarRad)
                continue;
            if (item.Value.Playing)
                continue;
            this.PlayItem(item.Value, false);
            // isRadarRad is set only when a Rad item actually starts, and it blocks
            // ProcessRadarGreen until StopRadarRad clears it.
            isRadarRad = true;
            base.Invoke("ProcessRadarRad", UnityEngine.Random.Range(0.1f, 0.5f));
            return;
        }
    }

    public void StopRadarRad()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.RadarRad)
                continue;
            if (!item.Value.Playing)
                continue;
            this.StopItem(item.Value);
            // Cleared as soon as one Rad item stops, even if other Rad items are still playing
            // until the rescheduled calls reach them.
            isRadarRad = false;
            base.Invoke("StopRadarRad", 0.1f);
            return;
        }
    }

    public void ProcessRadarGreen()
    {
        // While Rad is showing, Green does not start, and this includes Green calls already
        // scheduled with Invoke.
        if (isRadarRad)
            return;
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.RadarGreen)
                continue;
            if (item.Value.Playing)
                continue;
            this.PlayItem(item.Value, false);
            base.Invoke("ProcessRadarGreen", UnityEngine.Random.Range(0.1f, 0.5f));
            return;
        }
    }

    public void StopRadarGreen()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.RadarGreen)
                continue;
            if (!item.Value.Playing)
                continue;
            this.StopItem(item.Value);
            base.Invoke("StopRadarGreen", 0.1f);
            return;
        }
    }

    public void ProcessGiftsGetBefore()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.GiftsGetBefore)
                continue;
            if (item.Value.Playing)
                continue;
            this.PlayItem(item.Value, false);
            base.Invoke("ProcessGiftsGetBefore", UnityEngine.Random.Range(0.1f, 0.5f));
            return;
        }
    }

    public void StopGiftsGetBefore()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.GiftsGetBefore)
                continue;
            if (!item.Value.Playing)
                continue;
            this.StopItem(item.Value);
            base.Invoke("StopGiftsGetBefore", UnityEngine.Random.Range(0.1f, 0.5f));
            return;
        }
    }

    public void GiftsGetting()
    {
        if (this._ItemList == null)
            return;
        // If a RewardUI on this object or below it already shows its gift object, the looping
        // effect is not started.
        RewardUI reward = base.gameObject.GetComponentInChildren<RewardUI>();
        if (reward != null && reward.GiftObject.activeSelf)
        {
            return;
        }
        ProcessGiftsGetting();
    }

    public void StopGiftsGetting(net_pb.S2COnlineRewardInfo info)
    {
        if (this._ItemList == null)
            return;
        // The message content is not read. The decision comes from RewardMgr: a running countdown
        // or no claimable reward stops the effect, otherwise it keeps running.
        if ((Game.RewardMgr.CountDown > 0 || !Game.RewardMgr.CanGetReward))
        {
            StopGiftsGetting();
        }
    }

    public void ProcessGiftsGetting()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.GiftsGetting)
                continue;
            if (item.Value.Playing)
                continue;
            this.PlayItem(item.Value, false);
            base.Invoke("ProcessGiftsGetting", UnityEngine.Random.Range(0.1f, 0.5f));
            return;
        }
    }

    public void StopGiftsGetting()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.GiftsGetting)
                continue;
            if (!item.Value.Playing)
                continue;
            this.StopItem(item.Value);
            base.Invoke("StopGiftsGetting", UnityEngine.Random.Range(0.1f, 0.5f));
            return;
        }
    }
    #endregion

    public void ProcessGetCarrier()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.GetCarrier)
                continue;
            if (item.Value.Playing)
                continue;
            this.PlayItem(item.Value, false);
            base.Invoke("ProcessGetCarrier", UnityEngine.Random.Range(0.1f, 0.5f));
            return;
        }
    }

    public void StopGetCarrier()
    {
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.GetCarrier)
                continue;
            if (!item.Value.Playing)
                continue;
            this.StopItem(item.Value);
            base.Invoke("StopGetCarrier", UnityEngine.Random.Range(0.1f, 0.5f));
            return;
        }
    }

    public void ProcessUnLock()
    {
        // Guarded because InitAnim calls it even when no id in the string loaded.
        if (this._ItemList == null)
            return;
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.UnLock)
                continue;
            if (item.Value.Playing)
                continue;
            this.PlayItem(item.Value, false);
            base.Invoke("ProcessUnLock", UnityEngine.Random.Range(0.1f, 0.5f));
            return;
        }
    }

    public void StopUnLock()
    {
        if (this._ItemList == null)
            return;
        foreach (var item in this._ItemList)
        {
            if (item.Value.ETriggerCondition != EAnimTriggerCondition.UnLock)
                continue;
            if (!item.Value.Playing)
                continue;
            // UnLock items are destroyed (isDestroy true) rather than hidden.
            this.StopItem(item.Value, true);
            base.Invoke("StopUnLock", UnityEngine.Random.Range(0.1f, 0.5f));
            return;
        }
    }

    #region BasicFun
    /// <summary>
    /// Picks a play length, starts the item, and resets CurrTime so Update measures from now.
    /// TotalTime is first a whole count, the Floor of a random value between PlayMinCount and
    /// PlayMaxCount, and is then multiplied by the length of one cycle. Example: counts 2 and 4
    /// draw 3.6, Floor gives 3, and an animation lasting 1.5 s gives TotalTime 4.5.
    /// </summary>
    public void PlayItem(AnimationResItem item, bool isPause)
    {
        if (item == null)
            return;
        item.TotalTime = Mathf.Floor(UnityEngine.Random.Range(item.PlayMaxCount, item.PlayMinCount));
        if (item.AnimationType == 1)
        {
            this.PlayAnimCtrl(item, isPause);
            // Playing copies the controller's own isPlaying; when that is false, Stop is called
            // and the item counts as resting.
            item.TotalTime = item.TotalTime * item.AnimCtrl.TotalTime;
            item.Playing = item.AnimCtrl.isPlaying;
            if (!item.AnimCtrl.isPlaying)
            {
                item.AnimCtrl.Stop();
            }
        }
        else
        {
            this.PlayParticle(item);
            // For particles the count is multiplied by the system's duration. PlayParticle has
            // already set Playing, so the Stop below only runs when prefab setup returned early.
            item.TotalTime = item.TotalTime * item.ParticleSys.duration;
            if (!item.Playing)
            {
                item.ParticleSys.Stop();
            }
        }
        item.CurrTime = 0f;
    }

    /// <summary>
    /// Separator for the id strings passed to InitAnim and InitAnimNoInitPlay.
    /// </summary>
    private char[] idSplit = new char[] { ',' };

    /// <summary>
    /// Pauses the item and either hides it or, with isDestroy, destroys its instance, then starts a
    /// rest period. TotalTime becomes a random value between StopMinTime and StopMaxTime and
    /// CurrTime restarts at 0, which is what Update uses to decide when a Normal item plays again.
    /// Example: stop times 5 and 10 give a rest somewhere in that range.
    /// </summary>
    public void StopItem(AnimationResItem item, bool isDestroy = false)
    {
        if (item == null)
            return;
        if (item.AnimationType == 1)
        {
            if (item.AnimCtrl != null)
            {
                item.AnimCtrl.Pause();
                // A StopedActive value of "1" keeps the paused object visible; otherwise it is
                // deactivated and removed from the in-view tracking.
                if (!item.StopedActive)
                {
                    item.AnimCtrl.gameObject.SetActive(false);
                    CityMainManager.Instance._JudgeIfInViewCtrl.RemoveJudegeIfInView(item.AnimCtrl.GetComponent<JudgeJfInView>());
                }
                if (isDestroy)
                {
                    CityMainManager.Instance._JudgeIfInViewCtrl.RemoveJudegeIfInView(item.AnimCtrl.GetComponent<JudgeJfInView>());
                    // DestroyImmediate removes the instance at once, and UnloadUnusedAssets then
                    // releases assets that are no longer referenced.
                    UnityEngine.Object.DestroyImmediate(item.AnimCtrl.gameObject);
                    Resources.UnloadUnusedAssets();
                }

            }
        }
        else
        {
            // A particle item that was never instantiated has nothing to stop, and its timer is
            // left unchanged.
            if (item.ParticleSys == null)
                return;
            item.ParticleSys.Pause();
            if (isDestroy)
            {
                CityMainManager.Instance._JudgeIfInViewCtrl.RemoveJudegeIfInView(item.ParticleSys.GetComponent<JudgeJfInView>());
                UnityEngine.Object.DestroyImmediate(item.ParticleSys.gameObject);
                // Clearing ParticleSys makes the next PlayParticle instantiate the prefab again;
                // the early return skips the rest-timer reset below.
                item.ParticleSys = null;
                item.Playing = false;
                Resources.UnloadUnusedAssets();
                return;
            }
            else
            {
                if (!item.StopedActive)
                {
                    item.ParticleSys.gameObject.SetActive(false);
                    CityMainManager.Instance._JudgeIfInViewCtrl.RemoveJudegeIfInView(item.ParticleSys.GetComponent<JudgeJfInView>());
                }
            }
        }
        item.Playing = false;
        item.TotalTime = UnityEngine.Random.Range(item.StopMaxTime, item.StopMinTime);
        item.CurrTime = 0f;
    }

    /// <summary>
    /// On first use it instantiates the prefab named by Res as a child on this object's layer and
    /// appends the id to the instance name. It then copies the prefab's local transform and lets
    /// LoacalScale and LoacalPosition override it when they are neither empty nor "0". A missing
    /// prefab returns before anything is assigned, so AnimCtrl stays null.
    /// </summary>
    private void PlayAnimCtrl(AnimationResItem item, bool isPause)
    {
        if (item == null)
            return;
        if (item.AnimCtrl == null)
        {
            GameObject prefab = GameAssetCache.LoadPrefab(item.Res) as GameObject;
            if (prefab == null)
                return;
            GameObject child = NGUITools.AddChild(this.gameObject, prefab);
            child.layer = this.gameObject.layer;
            GUIDebugger.AddDebugString("gameObject.layer = " + this.gameObject.layer + "   name = " + LayerMask.LayerToName(this.gameObject.layer));
            child.name = child.name + item.Id;
            child.transform.localPosition = prefab.transform.localPosition;
            child.transform.localRotation = prefab.transform.localRotation;
            child.transform.localScale = prefab.transform.localScale;
            if (!string.IsNullOrEmpty(item.LoacalScale) && item.LoacalScale != "0")
            {
                child.transform.localScale = FString.GetVector(item.LoacalScale);
            }
            if (!string.IsNullOrEmpty(item.LoacalPosition) && item.LoacalPosition != "0")
            {
                child.transform.localPosition = FString.GetVector(item.LoacalPosition);
            }
            item.AnimCtrl = GetComponentInChild<UIAnimationCtrl>(child);
            // One JudgeJfInView is attached per instance; StopItem removes it from
            // CityMainManager's in-view controller when hiding or destroying.
            item.JudgeInView = item.AnimCtrl.gameObject.AddComponent<JudgeJfInView>();
        }
        // These settings are reapplied on every play. The controller is always paused first, and
        // PausePlay follows only when isPause is false; InitProcessPlay relies on this to start
        // IsPlay1Frame items paused.
        item.AnimCtrl.StartPlay = false;
        item.AnimCtrl.id = item.Id;
        item.AnimCtrl.SetDepth(item.Depth);
        item.AnimCtrl.Pause();
        if (!isPause)
        {
            item.AnimCtrl.PausePlay();
        }
    }

    /// <summary>
    /// 粒子系统
    /// </summary>
    /// <param name="item"></param>
    private void PlayParticle(AnimationResItem item)
    {
        // Uses the same lazy instantiation as PlayAnimCtrl, but the particle system may sit
        // anywhere below the new child, and if none is found the method returns without playing.
        if (item == null)
            return;
        if (item.ParticleSys == null)
        {
            GameObject prefab = GameAssetCache.LoadPrefab(item.Res) as GameObject;
            GameObject child = NGUITools.AddChild(this.gameObject, prefab);
            child.layer = this.gameObject.layer;
            GUIDebugger.AddDebugString("gameObject.layer = " + this.gameObject.layer + "   name = " + LayerMask.LayerToName(this.gameObject.layer));
            child.name = child.name + item.Id;
            child.transform.localPosition = prefab.transform.localPosition;
            child.transform.localRotation = prefab.transform.localRotation;
            child.transform.localScale = prefab.transform.localScale;
            if (!string.IsNullOrEmpty(item.LoacalScale) && item.LoacalScale != "0")
            {
                child.transform.localScale = FString.GetVector(item.LoacalScale);
            }
            if (!string.IsNullOrEmpty(item.LoacalPosition) && item.LoacalPosition != "0")
            {
                child.transform.localPosition = FString.GetVector(item.LoacalPosition);
            }
            item.ParticleSys = GetComponentInChild<ParticleSystem>(child);
            if (item.ParticleSys == null)
                return;
        }
        item.ParticleSys.Play();
        item.Playing = true;
        Vector3 pos = item.ParticleSys.transform.localPosition;
        // Depth is added to the current z, not the prefab's, so each call moves the system again:
        // with Depth 2, three plays shift z by 6.
        pos.z += item.Depth;
        item.ParticleSys.transform.localPosition = pos;
        // Reactivates an object that StopItem deactivated.
        if (!item.ParticleSys.gameObject.activeSelf)
            item.ParticleSys.gameObject.SetActive(true);
    }

    #endregion

    /// <summary>
    /// Loaded items keyed by table id; null until the first successful load.
    /// </summary>
    private Dictionary<int, AnimationResItem> _ItemList;
    /// <summary>
    /// The same ids in load order, which gives Update a stable iteration order.
    /// </summary>
    private List<int> _ItemKeyList;
    private EAnimTriggerCondition[] StopNoDestroyItemType = new EAnimTriggerCondition[1];
    /// <summary>
    /// True while a Rad radar item has been started and not yet stopped; it suppresses the Green
    /// effect.
    /// </summary>
    private bool isRadarRad;
    private int index;
    /// <summary>
    /// Set only by InitAnim with isUnlock true; it gates the Normal cycle in Update.
    /// </summary>
    private bool isUnlock;
    private AnimationResItem _AimResItem;
}
