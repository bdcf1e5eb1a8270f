/*
 * Runs the online-reward gift button from the countdown in RewardMgr. While enabled it listens to
 * the reward info and deliver events on Game and to the gift event on CityMainManager. Update
 * shows the remaining time, starts the helicopter once HelicopterActiveTime seconds remain, and at
 * zero, if not done yet, places it at its stand spot and shows GiftObject. isCanInit lets each
 * helicopter start happen once per reward cycle, and OnlineRewardResp sets it again. GetReward
 * asks the server to deliver when the reward is ready and otherwise opens the reward popup.
 */
using UnityEngine;
using net_pb;

public class RewardUI : MonoBehaviour
{
    public GameObject GiftObject;
    private CityBuildingText CountDownLabel;
    private float CountDown;
    private bool IsCanGetRew;
    private bool otherTimeGet = false;
    private bool _Isreward = false;
    private float HelicopterActiveTime = 11f;

    public bool isCanInit = true;
    void Awake()
    {

    }
    void Start()
    {
        // The label may be absent, so Update null-checks it.
        CountDownLabel = transform.parent.GetComponentInChildren<CityBuildingText>();
    }
    void OnEnable()
    {
        Game.Instance.OnlineRewardInfo += new Game.OnS2COnlineRewardInfo(OnlineReward);
        Game.Instance.OnlineRewardDeliverResp += new Game.OnS2COnlineRewardDeliverResp(OnlineRewardResp);
        CityMainManager.Instance.OnCanGetGiftEvent += new CityMainManager.OnCanGetGift(PlayAnimation);
        CountDown = Game.RewardMgr.CountDown;

        Init();
    }
    void OnDisable()
    {
        // Unsubscribing with new delegate instances works because delegate equality compares
        // target and method.
        Game.Instance.OnlineRewardInfo -= new Game.OnS2COnlineRewardInfo(OnlineReward);
        Game.Instance.OnlineRewardDeliverResp -= new Game.OnS2COnlineRewardDeliverResp(OnlineRewardResp);
        CityMainManager.Instance.OnCanGetGiftEvent -= new CityMainManager.OnCanGetGift(PlayAnimation);
    }
    // Update is called once per frame
    void Update()
    {
        if (CountDownLabel != null)
        {
            CountDownLabel.InitGiftTime(15, ((int)Game.RewardMgr.CountDown).ToSmartTimeFormatString());
        }

        if (Game.RewardMgr.CountDown <= 0)
        {
            // If the countdown is already over while no gift shows, as after enabling late, the
            // helicopter is placed at its stand spot instead of flying in.
            if (!GiftObject.activeSelf && isCanInit)
            {
                CityMainManager.Instance.rewardHelicopter.Init();
                CityMainManager.Instance.rewardHelicopter.setToStandPos();
                PlayAnimation();
                isCanInit = false;
            }
            if (!GiftObject.activeSelf)
                GiftObject.SetActive(true);
        }
        else
        {
            // Example: with 10.5 seconds left, 10.5 - 11 is below zero, so the helicopter starts
            // once; CanGetGift then lets its UpdateMove advance.
            if (Game.RewardMgr.CountDown - HelicopterActiveTime <= 0 && isCanInit)
            {
                CityMainManager.Instance.rewardHelicopter.Init();
                isCanInit = false;
            }
            if (Game.RewardMgr.CountDown <= HelicopterActiveTime)
                CityMainManager.Instance.CanGetGift = true;
        }
    }
    /// <summary>
    /// Flags a late check-in: under 8 seconds left with nothing collectable makes OnlineReward play
    /// the animation when the reward turns deliverable.
    /// </summary>
    void OnEnRest()
    {
        if (!Game.RewardMgr.CanGetReward && Game.RewardMgr.CountDown < 8)
        {
            otherTimeGet = true;
        }
        else
        {
            otherTimeGet = false;
        }
    }
    void Init()
    {

        if (Game.RewardMgr.CountDown - HelicopterActiveTime <= 0)
        {
            if (isCanInit)
            {
                PlayAnimation();
                isCanInit = false;
            }
        }
        else
        {
            StopPlayAnimation();
        }
    }
    //在线奖励信息
    void OnlineReward(S2COnlineRewardInfo info)
    {
        if (info.can_deliver)
        {
            IsCanGetRew = true;
            if (otherTimeGet)
            {
                PlayAnimation();
                otherTimeGet = false;
            }
        }
        else
        {
            IsCanGetRew = false;
            CountDown = info.lef_time;
        }
    }
    //在线奖励领取返回
    void OnlineRewardResp(PBRewardList info)
    {
        isCanInit = true;
        // The popup opens only for a delivery this client asked for through GetReward, which set
        // IsMoreGet to 1.
        if(Game.RewardMgr.IsMoreGet == 1)
        {
            RewardGet get = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, GameAssetCache.LoadPrefab("Prefabs/OnlineReward/OnlineRewardGet",false, true) as GameObject).GetComponent<RewardGet>();
            get.ShowReward(info);
            Game.RewardMgr.IsMoreGet = 0;
        }
        
        StopPlayAnimation();
        IsCanGetRew = false;
        _Isreward = false;
    }
    public void PlayAnimation()
    {
        _Isreward = true;
        {
            if (GiftObject != null && !GiftObject.gameObject.activeSelf)
                GiftObject.gameObject.SetActive(true);
        }
    }
    void StopPlayAnimation()
    {
        _Isreward = false;
        {
            if (GiftObject != null && GiftObject.gameObject.activeSelf)
                GiftObject.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Ready and animating: requests delivery behind LittleLoading. Countdown over but not
    /// animating, with RewardMgr.isStop set: starts the animation and recurses once into the first
    /// branch. Otherwise the popup opens in its Init state.
    /// </summary>
    public void GetReward()
    {
        if (Game.RewardMgr.CountDown <= 0 && _Isreward)
        {
            Game.RewardMgr.IsMoreGet = 1;
            {
                LittleLoading.Open(10);
                GameSendMsg.C2SOnlineRewardDeliver();
            }
        }
        else if (Game.RewardMgr.CountDown <= 0 && Game.RewardMgr.isStop)
        {
            PlayAnimation();
            _Isreward = true;
            GetReward();
        }
        else
        {
            RewardGet get = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, GameAssetCache.LoadPrefab("Prefabs/OnlineReward/OnlineRewardGet", false, true) as GameObject).GetComponent<RewardGet>();
            get.Init();
        }
    }
}
