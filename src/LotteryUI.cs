/*
 * Runs a lottery wheel of 16 cells laid out as a square ring, with a power slider that charges
 * while a draw button is held. Releasing the button sends a wish request with the slider strength,
 * and Update steps a highlight around the ring. Once the server's target index arrives, Update
 * switches to a slowing phase that lands on that cell, then shows the reward or opens a box panel.
 * The ring is built only after both lottery info and box info have arrived, tracked by two flags.
 * Game singleton events are subscribed in OnEnable and removed in OnDisable.
 */
using net_pb;
using System.Collections.Generic;
using UnityEngine;

public class LotteryUI : ComponentBase
{
    public UILabel Title;
    public GameObject ItemParent;
    public GameObject ThumbEffect;

    public UITexture CurrectIcon;
    public UITexture CurrectBox;
    public UISprite CurrectIconBg;

    public UILabel MyLotteryCoins;

    public UIButton DrawBtn;
    public UIButton Draw10Btn;
    public UIButton FreeBtn;

    public UILabel DrawBtnLabel;
    public UILabel Draw10BtnLabel;

    public UISlider RewardSlider;
    public GameObject ArrowsEffect;
    public GameObject NoArrowsEffect;

    /// <summary>
    /// Static, so it keeps the mode of the last sent draw: false before a type 1 wish, true before
    /// a type 2 wish.
    /// </summary>
    public static bool TenTimes = false;

    private GameObject ItemPrefab = null;
    private GameObject LotteryRewardObj = null;

    /// <summary>
    /// AddChild multiplies grid offsets of -2..2 by this value, so with 120 the ring spans from
    /// -240 to 240 on each axis.
    /// </summary>
    private int Distance = 120;//单位容器间距离
    private float SliderSpeed = 3f;//光图标在Slider上的滑动速度
    private int Frames = 0; //帧数
    /// <summary>
    /// Number of Update frames per highlight step, counted by Frames. It starts at
    /// StartCountFrames, so the moving phase steps every frame; the stop phase raises it by
    /// AddCountFrames after each step.
    /// </summary>
    private int CountFrames = 0;//控制转动速度变化
    private bool AddSliderValue = true; //增加滑块值（拖动滑块）
    private bool Move = false;//开始滚动
    private bool Stop = false;//停止
    /// <summary>
    /// Highlighted cell, 0 to 15, wrapping back to 0 after 15; the ring starts on cell 2.
    /// </summary>
    private int CurrentReward = 0;//当前第几个位置
    /// <summary>
    /// Stays -1 (set in Init) until GetReward stores the server's 1-based location minus one; the
    /// moving phase keeps spinning until then.
    /// </summary>
    private int RewardIndex = 0;//返回给客户端的抽奖索引
    private int StartCountFrames = 1;
    private int AddCountFrames = 1;

    private int FreeCount = 0;
    private int OneRewardCost = 0;
    private int TenRewardsCost = 0;
    private long MyCoins = 0;
    private bool PressDown = false;

    private GameObject ItemReward = null;//奖励表现

    private List<LotteryItem> Items = new List<LotteryItem>();
    /// <summary>
    /// Keyed by ring position i; AddChild advances i with the list index, so keys run 0 to count-1.
    /// </summary>
    private Dictionary<int, LotteryItem> ItemDic = new Dictionary<int, LotteryItem>();//第几个物品，对应ui物品

    /// <summary>
    /// Both flags must be true before GetList builds the ring. Each response sets its own flag, and
    /// a cached list sets both at once.
    /// </summary>
    private bool GetLottery = false;
    private bool GetLotteryBox = false;

    private Color RedColor = new Color(1, 0.3254902f, 0.3254902f, 1);

    private PBReward Reward = new PBReward();

    /// <summary>
    /// The four cells behind CurrentReward, wrapped past 0 to 15, used to draw a fading trail.
    /// </summary>
    private int Last = 0;
    private int Last2 = 0;
    private int Last3 = 0;
    private int Last4 = 0;

    //遥杆特效相关：
    Vector3 pro1 = Vector3.one;
    /// <summary>
    /// Thumb effect scales picked by GetScale in bands of 0.1 of the folded slider value, from 1 up
    /// to 2.7.
    /// </summary>
    Vector3 pro2 = new Vector3(1.1f, 1.1f, 1.1f);
    Vector3 pro3 = new Vector3(1.3f, 1.3f, 1.3f);
    Vector3 pro4 = new Vector3(1.5f, 1.5f, 1.5f);
    Vector3 pro5 = new Vector3(1.7f, 1.7f, 1.7f);
    Vector3 pro6 = new Vector3(1.9f, 1.9f, 1.9f);
    Vector3 pro7 = new Vector3(2.1f, 2.1f, 2.1f);
    Vector3 pro8 = new Vector3(2.3f, 2.3f, 2.3f);
    Vector3 pro9 = new Vector3(2.5f, 2.5f, 2.5f);
    Vector3 pro10 = new Vector3(2.7f, 2.7f, 2.7f);

    AudioClip audio = null;

    //遥杆音效
    bool IfPlayPowerSound = false;
    AudioClip PoweraudioPress = null;
      
    void Awake()
    {
        CurrentReward = 2;
    }

    /// <summary>
    /// Called when returning to the hall: removes a leftover reward effect and restores the start
    /// cell and tuning values. It does not rebuild the ring or clear Move and Stop.
    /// </summary>
    public void InitLottery()
    {//返回大厅时 重置
        if (ItemReward != null)
        {
            Destroy(ItemReward);
        }

        CurrentReward = 2;
        //单位容器间距离：		
        Distance = 120;
        //光图标在Slider上的滑动速度：
        SliderSpeed = 3;
        //增加滑块值（拖动滑块）
        AddSliderValue = true;
        //控制转动速度变化：
        StartCountFrames = 1;
        AddCountFrames = 1;
    }

    void InitAwake()
    {
        // Prefabs are kept in fields, so enabling the panel again does not reload them.
        if (ItemPrefab == null)
        {
            ItemPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Lottery/LotteryItem");
        }

        if (LotteryRewardObj == null)
        {
            LotteryRewardObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Lottery/LotteryReward");
        }

        // InitCost runs first because UpdateCoins compares MyCoins with both costs to colour the
        // labels.
        InitCost();
        UpdateCoins();
        UpdateFreeCount();
    }

    void OnEnable()
    {
        InitAwake();

        Singleton<Game>.Instance.WishingResp += GetReward;

        Singleton<Game>.Instance.VIPTime += InitCost;

        Singleton<Game>.Instance.ChipUpdate += UpdateCoins;

        Singleton<Game>.Instance.RoleDataUpdateTo += UpdateFreeCount;

        Singleton<Game>.Instance.LotteryInfoResp += LotteryInfo;
        Singleton<Game>.Instance.LotteryBoxInfoResp += LotteryBoxInfo;

        // The slider and thumb return to their resting state on each enable.
        RewardSlider.value = 0;
        ThumbEffect.transform.localScale = Vector3.one;
        ShowArrowsEffect(false);

        InitStart();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.WishingResp -= GetReward;

        Singleton<Game>.Instance.VIPTime -= InitCost;

        Singleton<Game>.Instance.ChipUpdate -= UpdateCoins;

        Singleton<Game>.Instance.RoleDataUpdateTo -= UpdateFreeCount;

        Singleton<Game>.Instance.LotteryInfoResp -= LotteryInfo;
        Singleton<Game>.Instance.LotteryBoxInfoResp -= LotteryBoxInfo;
    }

    void UpdateFreeCount()
    {
        // A positive count shows FreeBtn in place of DrawBtn.
        FreeCount = (int)Singleton<Game>.Instance.RoleData[(int)eRoleAttr.LotteryFreeCount];
        if (FreeCount > 0)
        {
            ShowFreeBtn(true);
        }
        else
        {
            ShowFreeBtn(false);
        }
    }

    void UpdateCoins()
    {
        MyCoins = Singleton<Game>.Instance.ClientRoleInfo.chip;
        MyLotteryCoins.text = GameCoinUtil.ToQianFenHaoString(MyCoins);

        // Only the label turns red; the buttons stay usable, and the press handlers send a short
        // player to the coin window instead.
        if (MyCoins < OneRewardCost)
        {
            DrawBtnLabel.color = RedColor;
        }
        else
        {
            DrawBtnLabel.color = Color.white;
        }

        if (MyCoins < TenRewardsCost)
        {
            Draw10BtnLabel.color = RedColor;
        }
        else
        {
            Draw10BtnLabel.color = Color.white;
        }
    }

    void GetReward(S2CNewWishInfo info)
    {
        LittleLoading.Close();
        BackPanel.Open();

        // The server location is 1-based, so location 5 gives cell 4.
        RewardIndex = info.location - 1;
        Reward = info.reward;//获得的物品

        GameDebug.Log("抽到的奖品是：" + RewardIndex, "MyDebug=");
    }

    void InitCost()
    {
        // The config argument goes through ToString and int.Parse, so a non-numeric value throws
        // here.
        OneRewardCost = int.Parse(ExlField_GameConfig.GetArg1((int)GameConfigType.LotteryCost).ToString());
        DrawBtnLabel.text = GameCoinUtil.ToQianFenHaoString(OneRewardCost);
        //计算10倍价格
        if (Game.VIPMgr.GetifActive())
        {
            // The VIP limit is read in ten-thousandths: a limit of 8000 turns a base of 10000 into
            // 8000. The int cast truncates.
            TenRewardsCost = (int)(int.Parse(ExlField_GameConfig.GetArg1((int)GameConfigType.LotteryTenCost).ToString()) * (Game.VIPMgr.GetVIPLimit(VIPEnum.DrawLotteryCost) / 10000f));
        }
        else
        {
            TenRewardsCost = int.Parse(ExlField_GameConfig.GetArg1((int)GameConfigType.LotteryTenCost).ToString());
        }
        Draw10BtnLabel.text = GameCoinUtil.ToQianFenHaoString(TenRewardsCost);
    }

    void JudgeIfStartSop()
    {
        // RewardIndex is -1 until the server answers, so no stop can start before then.
        if (CurrentReward >= 0 && RewardIndex >= 0)
        {
            // Stop phase starts when the target is six cells ahead, adding 16 for wrap. With
            // CurrentReward 12 and RewardIndex 2: 2+16 = 18 = 12+6. The six remaining steps then
            // take 1, 2, 3, 4, 5 and 6 frames.
            if (RewardIndex == CurrentReward + 6 || RewardIndex + 16 == CurrentReward + 6)//转过头了，外圈圈开始转和内圈转的一样了
            {
                Move = false;
                Stop = true;
                GameDebug.Log("减速：", "MyDebug=");
            }
        }
    }

    void InitStart()
    {
        Title.text = ExlField_Building.GetBuildingName((int)eBuilding.Lottery);

        // Buttons stay disabled until GetList finds both lists ready.
        SetBtns(false);

        Init();

        // A cached list skips the server request and marks both parts as received.
        if (Game.LotteryMgr.LotteryList != null && Game.LotteryMgr.LotteryList.Count > 0)
        {
            GetLottery = true;
            GetLotteryBox = true;

            GetList();
        }
        else
        {
            LittleLoading.Open(3);

            GameSendMsg.C2SGetLotteryInfo();
        }
    }

    void LotteryInfo()
    {
        GetLottery = true;
        GetList();
    }

    void LotteryBoxInfo()
    {
        GetLotteryBox = true;
        GetList();
    }

    void GetList()
    {
        if (GetLottery == true && GetLotteryBox == true)
        {
            AddChild();
            SetBtns(true);
            LittleLoading.Close();
        }
    }

    void AddChild()
    {
        // Old children and both collections are cleared before rebuilding; otherwise ItemDic.Add
        // would throw on a repeated key.
        if (ItemParent.transform.childCount != 0)
        {
            NGUITools.ClearChildren(ItemParent.transform);
            Items.Clear();
            ItemDic.Clear();
        }

        GameObject GrOne = null;
        LotteryItem Item = null;
        int cI = 0;
        int i = 0;
        // i / 4 picks a side and i % 4 a slot on it: top row left to right, right column downward,
        // bottom row right to left, left column upward. For example, i = 5 lands at (240, 120)
        // with Distance 120. Items past 15 get no position.
        for (int k = 0; k < Game.LotteryMgr.LotteryList.Count; i++, k++)
        {
            GrOne = NGUITools.AddChild(ItemParent, ItemPrefab);
            GrOne.name = "Reward" + k;
            Item = GrOne.GetComponent<LotteryItem>();
            Item.Init(i / 4, Game.LotteryMgr.LotteryList[k]);
            Items.Add(Item);
            ItemDic.Add(i, Item);

            cI = i % 4;

            switch (i / 4)
            {
                case 0:
                    GrOne.transform.localPosition = new Vector3((cI - 2) * Distance, 2 * Distance, 0);
                    break;

                case 1:
                    GrOne.transform.localPosition = new Vector3(2 * Distance, (2 - cI) * Distance, 0);
                    break;

                case 2:
                    GrOne.transform.localPosition = new Vector3((2 - cI) * Distance, -2 * Distance, 0);
                    break;

                case 3:
                    GrOne.transform.localPosition = new Vector3(-2 * Distance, (cI - 2) * Distance, 0);
                    break;

                default:

                    break;
            }
        }

        //开始时 初始化
        InitRewardByIndex(true, false);
    }

    void SetAndroidBackBtnEnabled(bool ifOpen)
    {
        if(Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.ifOpen = ifOpen;
        }
    }  

    void Update()
    {
        //先开始，达到一定速度，然后收到服务器返回的索引，然后在这里等待，当索引到来时结束滚动
        if (Move == true)
        {
            // The back button stays off for the whole spin; GetAReward turns it back on.
            SetAndroidBackBtnEnabled(false);

            Frames++;
            if (Frames == CountFrames)
            {
                Frames = 0;
                // Each step advances one cell and redraws the trail; the stop check runs after the
                // redraw.
                CurrentReward++;

                if (CurrentReward == 16)
                {
                    CurrentReward = 0;
                }

                InitRewardByIndex();

                JudgeIfStartSop();
            }
        }

        //玩家收到服务器返回的索引时停止
        if (Stop == true)
        {
            Frames++;
            if (Frames == CountFrames)
            {
                // Raising CountFrames after each step makes every later step slower, which gives
                // the slowing effect.
                CountFrames += AddCountFrames;
                Frames = 0;
                CurrentReward++;

                if (CurrentReward == 16)
                {
                    CurrentReward = 0;
                }

                // On landing the trail is dropped (over = true), and GetAReward runs 0.6 s later.
                if (RewardIndex == CurrentReward)//选择好了
                {
                    Stop = false;
                    InitRewardByIndex(true);

                    Invoke("GetAReward", 0.6f);
                }
                else
                {
                    InitRewardByIndex();
                }
            }
        }

        // While idle, a held button moves the slider back and forth between 0 and 1. At
        // SliderSpeed 3 one sweep takes about a third of a second.
        if (Move == false && Stop == false)
        {
            if (RewardSlider.value <= 0)
            {
                AddSliderValue = true;
            }

            if (RewardSlider.value >= 1)
            {
                AddSliderValue = false;
            }

            if (PressDown == true)
            {
                if (AddSliderValue == true)
                {//增加small
                    RewardSlider.value += SliderSpeed * Time.deltaTime;
                }
                else
                {//减小small
                    RewardSlider.value -= SliderSpeed * Time.deltaTime;
                }
            }

            // The thumb scale follows the folded value, which is also sent as the draw strength.
            ThumbEffect.transform.localScale = GetScale(GetTransformSliderValue());
        }
    }

    /// <summary>
    /// For example, 0.05 gives 1, 0.45 gives 1.7, and anything from 0.9 up, including 1, gives 2.7.
    /// </summary>
    Vector3 GetScale(float scale)
    {
        if (scale < 0.1)
        {
            return pro1;
        }
        else if (scale >= 0.1 && scale < 0.2)
        {
            return pro2;
        }
        else if (scale >= 0.2 && scale < 0.3)
        {
            return pro3;
        }
        else if (scale >= 0.3 && scale < 0.4)
        {
            return pro4;
        }
        else if (scale >= 0.4 && scale < 0.5)
        {
            return pro5;
        }
        else if (scale >= 0.5 && scale < 0.6)
        {
            return pro6;
        }
        else if (scale >= 0.6 && scale < 0.7)
        {
            return pro7;
        }
        else if (scale >= 0.7 && scale < 0.8)
        {
            return pro8;
        }
        else if (scale >= 0.8 && scale < 0.9)
        {
            return pro9;
        }
        else
        {
            return pro10;
        }
    }
    /// <summary>
    /// 变换适配之后的scale
    /// 转换范围新的
    /// </summary>
    /// <returns></returns>
    float GetTransformSliderValue()
    {
        if (RewardSlider.value <= 0.5)
        {
            return 2 * RewardSlider.value;
        }
        else
        {
            return 2 * (1 - RewardSlider.value);
        }
    }

    void Init()
    {
        // -1 marks "no result yet", and CountFrames is reset so the next spin starts at full
        // speed.
        RewardIndex = -1;
        CountFrames = StartCountFrames;
        Move = false;
        Stop = false;

        ShowArrowsEffect(false);
    }

    void InitRewardByIndex(bool over = false, bool PlaySound = true)
    {
        // The tick clip is loaded once and cached; it plays on every step unless PlaySound is
        // false.
        if (audio == null)
        {
            audio = GameAssetCache.LoadAudioClip("Musics/gnmusic/GongNeng/Ms_TS_WenZi");
        }

        if (audio != null)
        {
            if (PlaySound)
            {
                BackSoundMgr.Instance.SoundRes.PlayOneShot(audio);
            }
        }

        // For example, CurrentReward 1 gives Last 0, Last2 15, Last3 14 and Last4 13.
        Last = CurrentReward - 1;
        if (Last < 0)
        {
            Last = 15;
        }

        Last2 = Last - 1;
        if (Last2 < 0)
        {
            Last2 = 15;
        }

        Last3 = Last2 - 1;
        if (Last3 < 0)
        {
            Last3 = 15;
        }

        Last4 = Last3 - 1;
        if (Last4 < 0)
        {
            Last4 = 15;
        }

        // The oldest lights are cleared, and the check mark moves from Last to the current cell.
        // The trail is redrawn one cell further on only while spinning.
        if (ItemDic.ContainsKey(CurrentReward) && ItemDic.ContainsKey(Last))
        {
            ItemDic[Last4].SetLight3(false);
            ItemDic[Last3].SetLight2(false);
            ItemDic[Last2].SetLight(false);

            ItemDic[Last].SetCheck(false);
            ItemDic[CurrentReward].SetCheck(true);

            if (over == false)
            {
                ItemDic[Last].SetLight(true);
                ItemDic[Last2].SetLight2(true);
                ItemDic[Last3].SetLight3(true);
            }
        }

        // The centre preview mirrors the current cell: a box shows CurrectBox, and any other cell
        // shows its icon texture.
        if (ItemDic[CurrentReward].IsBox == true)
        {
            CurrectBox.gameObject.SetActive(true);
            CurrectIcon.enabled = false;
        }
        else
        {
            CurrectBox.gameObject.SetActive(false);
            CurrectIcon.enabled = true;

            CurrectIcon.mainTexture = ItemDic[CurrentReward].Icon.mainTexture;
        }

        CurrectIconBg.spriteName = ItemDic[CurrentReward].IconBg.spriteName;
    }

    void GetAReward()
    {
        bool otherbool = true;//一定要开放其他控件 不然死控件了

        SetAndroidBackBtnEnabled(true);

        // A box cell opens LotteryBoxUI and skips the reward effect below.
        if (ItemDic.ContainsKey(RewardIndex))
        {
            if (ItemDic[RewardIndex].IsBox == true)
            {
                OpenRewardBox();
                otherbool = false;
            }
        }

        // State is reset before the buttons are enabled, so the next draw starts from RewardIndex
        // -1 and the starting speed.
        Init();
        SetBtns(true);

        BackPanel.Close();

        if (otherbool == true)
        {
            // The effect is parented under CurrectIcon and kept in ItemReward, so the next press
            // or InitLottery destroys it.
            ItemReward = NGUITools.AddChild(CurrectIcon.gameObject, LotteryRewardObj);
            LotteryReward lr = ItemReward.GetComponent<LotteryReward>();
            lr.InitEffect(Reward, CurrectIconBg.spriteName, this);
        }
    }

    /// <summary>
    /// 打开奖励宝箱
    /// </summary>
    void OpenRewardBox()
    {
        ComponentBase component = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Lottery/LotteryBoxUI");
        if (component == null)
        {
            return;
        }

        LotteryBoxUI Ui = (LotteryBoxUI)component;
        Ui.InitLotteryBoxUI();

        // GetAReward has already turned the back button on, so this call turns it off again while
        // the box panel is open.
        SetAndroidBackBtnEnabled(false);
    }

    public void ClickDrawLotteryBtn()
    {
        // The paid single draw checks coins, then follows the same release path as the free draw.
        if (MyCoins < OneRewardCost)
        {
            GetLotteryCoins();
            return;
        }

        ClickFreeDrawLotteryBtn();
    }

    public void PressBtn10Down()
    {
        // PressDown is set first; if coins are short it is cleared again, so the following release
        // sends nothing.
        PressFreeBtnDown2();

        if (MyCoins < TenRewardsCost)
        {
            GetLotteryCoins();

            PressDown = false;
            return;
        }

        PlaySound();
    }

    public void PressBtnDown()
    {
        PressFreeBtnDown2();

        if (MyCoins < OneRewardCost)
        {
            GetLotteryCoins();

            PressDown = false;
            return;
        }

        PlaySound();
    }

    public void PressFreeBtnDown()
    {
        PressFreeBtnDown2();
        PlaySound();
    }

    void PressFreeBtnDown2()
    {
        // Charging always restarts from 0 and removes any reward effect still on screen.
        PressDown = true;
        RewardSlider.value = 0;
        ThumbEffect.transform.localScale = Vector3.one;

        if (ItemReward != null)
        {
            Destroy(ItemReward);
            ItemReward = null;
        }
    }

    void PlaySound()
    {
        // Plays the start sound, then starts the looping charge sound 0.22 s later; a release
        // before then clears IfPlayPowerSound and cancels it.
        AudioClip audio = GameAssetCache.LoadAudioClip("Musics/gnmusic/GongNeng/PowerSliderStart");
        if (audio != null)
        {
            BackSoundMgr.Instance.SoundRes.PlayOneShot(audio);
        }

        //遥杆
        IfPlayPowerSound = true;
        PoweraudioPress = GameAssetCache.LoadAudioClip("Musics/gnmusic/GongNeng/PowerSlider");
        Invoke("PlayPowerSound", 0.22f);
    }

    void PlayPowerSound()
    {
        // The flag lets PlaySendSound cancel the loop if the button is released before this
        // delayed call runs.
        if (IfPlayPowerSound)
        {
            BackSoundMgr.Instance.SoundRes.loop = true;
            if (PoweraudioPress == null)
            {
                PoweraudioPress = GameAssetCache.LoadAudioClip("Musics/gnmusic/GongNeng/PowerSlider");
            }
            if (PoweraudioPress != null)
            {
                BackSoundMgr.Instance.SoundRes.clip = PoweraudioPress;
                BackSoundMgr.Instance.SoundRes.Play();
            }
            IfPlayPowerSound = false;
        }
    }
    public void ClickFreeDrawLotteryBtn()
    {
        // A request is sent only if a press began and was not cancelled. PressDown is cleared and
        // the charge sound stopped in every case.
        if (PressDown == true)
        {
            Move = true;
            ShowArrowsEffect(true);
            SetBtns(false);

            LittleLoading.Open(3);

            TenTimes = false;

            // Type 1 is a single draw; strength is the folded slider value, 0 to 1.
            GameSendMsg.C2SWish(1, GetTransformSliderValue());
        }

        PressDown = false;

        PlaySendSound();
    }

    public void ClickDrawLottery10Btn()
    {
        if (PressDown == true)
        {
            // Coins are checked again on release, since the balance may have changed while
            // charging.
            if (MyCoins < TenRewardsCost)
            {
                GetLotteryCoins();

                PressDown = false;
                return;
            }

            Move = true;
            ShowArrowsEffect(true);
            SetBtns(false);

            LittleLoading.Open(3);

            TenTimes = true;

            // Type 2 is the ten-draw, with the same strength value.
            GameSendMsg.C2SWish(2, GetTransformSliderValue());
        }

        PressDown = false;

        PlaySendSound();
    }

    public void PlaySendSound()
    {
        // The looping charge clip is stopped and removed before the end sound is played as a
        // one-shot.
        IfPlayPowerSound = false;
        BackSoundMgr.Instance.SoundRes.loop = false;
        BackSoundMgr.Instance.SoundRes.Stop();
        BackSoundMgr.Instance.SoundRes.clip = null;
        AudioClip audio = GameAssetCache.LoadAudioClip("Musics/gnmusic/GongNeng/PowerSliderOver");
        if (audio != null)
        {
            BackSoundMgr.Instance.SoundRes.PlayOneShot(audio);
        }
    }

    void ShowFreeBtn(bool ShowFree)
    {
        // DrawBtn and FreeBtn take turns; exactly one is active.
        DrawBtn.gameObject.SetActive(!ShowFree);
        FreeBtn.gameObject.SetActive(ShowFree);
    }

    void SetBtns(bool useful)
    {
        DrawBtn.isEnabled = useful;
        Draw10Btn.isEnabled = useful;
        FreeBtn.isEnabled = useful;
    }

    void ShowArrowsEffect(bool Visabel)
    {
        ArrowsEffect.SetActive(true);
        NoArrowsEffect.SetActive(false);
    }

    void GetLotteryCoins()
    {
        // Opens the shared item window for coins; if the window fails to open, nothing else
        // happens.
        ComponentBase component = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon");
        if (component == null)
        {
            return;
        }

        ItemCommon Ui = (ItemCommon)component;
        Ui.InitItemCommon((int)eItemCommonType.Coin);
    }
}
