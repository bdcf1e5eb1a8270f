/*
 * Drives the city-view top bar: the three resource counters with their gain effects, the player's
 * head image, hero level, VIP badge, skill-point effect and total power with a rise or fall
 * indicator. OnEnable subscribes each handler to its Game event and draws the static parts once
 * through PlayVIPEffect and InitTopCity; OnDisable removes the same handlers. Resource handling
 * follows the same steps as WorldTop: deltas against LocalResMgr's Old values start lazily created
 * effects and go to GetResourceNumEffect. PowerUpdate records the old and new power and sets
 * powerInChange, which Update then uses to count the power label up in steps every 0.1 seconds of
 * real time.
 */
using UnityEngine;

public class WorldTopCity : MonoBehaviour {

    public UITexture MyHeadImg;

    public GameObject OilObj;
    public UILabel MyOil;
    public UILabel OilUpdateLab;
    public UISprite OilUpdateStateSpr;
    
    public GameObject ElectricObj;
    public UILabel MyElectric;
    public UILabel ElectricUpdateLab;
    public UISprite ElectricUpdateStateSpr;

    public GameObject UraniumObj;
    public UILabel MyUranium;
    public UILabel UraniumUpdateLab;
    public UISprite UraniumUpdateStateSpr;

    /// <summary>
    /// 综合实力label
    /// </summary>
    public UILabel PowerUpdateLab;
    public UISprite PowerUpdateStateSpr;
    //英雄等级
    public UILabel HeroLevel;
	//VIP等级
    public UISprite VipLevel;
	public UISprite VipTitle;
	public UISprite VipBg1;
	public UISprite VipBg2;
	//综合战力
    public UILabel PowerLab;

    public GameObject AnchorCenterCity;
    /// <summary>
    /// vip头像动画
    /// </summary>
    public GameObject VIPEffect;
    /// <summary>
    /// 有技能点时可升级特效
    /// </summary>
    public GameObject HeroSkillEffect;

    /// <summary>
    /// Set by PowerUpdate and cleared by Update once the count-up reaches nowPowerNum; while set,
    /// the one-second refresh leaves PowerLab to the count-up.
    /// </summary>
    bool powerInChange = false;
    /// <summary>
    /// Holds the value currently shown during the count-up and grows toward nowPowerNum.
    /// </summary>
    long oldPowerNum;
    long nowPowerNum;

    private GameObject ElectricityEffect;
    private UIAnimationCtrl ElectricityEffectCtrl;
    private GameObject OilEffect;
    private UIAnimationCtrl OilEffectCtrl;
    private GameObject UraniumEffect;
    private UIAnimationCtrl UraniumEffectCtrl;

    /// <summary>
    /// Assigned in Start, so it stays null until this component's first Start, which Unity runs
    /// after its first OnEnable.
    /// </summary>
    private static WorldTopCity _instance;
    public static WorldTopCity Instance { get { return _instance; } }

    void OnEnable()
    {
		// InitTopCity serves both level and exp events, redrawing the whole static part each time.
		Singleton<Game>.Instance.HeroLevelUpdate += InitTopCity;
		Singleton<Game>.Instance.HeroExpUpdate += InitTopCity;
		Singleton<Game>.Instance.VIPLevel += VipLevelUpdate;
		Singleton<Game>.Instance.VIPTime += PlayVIPEffect;
		Singleton<Game>.Instance.PowerUpdateEvent += PowerUpdate;

        Singleton<Game>.Instance.OnResourceUpdate += ResUpdate;
        Singleton<Game>.Instance.GoldUpdate += RefreshGold;
		Singleton<Game>.Instance.ChipUpdate += ChipUpdate;
		Singleton<Game>.Instance.HeadChange += HeadIconInit;        
		// PlayVIPEffect runs before InitTopCity, which tints the badge and sets its sprite again
		// through VipLevelUpdate; only PlayVIPEffect toggles VIPEffect.
		PlayVIPEffect();
		InitTopCity();
    }

    void OnDisable()
    {
		Singleton<Game>.Instance.HeroLevelUpdate -= InitTopCity;
		Singleton<Game>.Instance.HeroExpUpdate -= InitTopCity;
		Singleton<Game>.Instance.VIPLevel -= VipLevelUpdate;
		Singleton<Game>.Instance.VIPTime -= PlayVIPEffect;
		Singleton<Game>.Instance.PowerUpdateEvent -= PowerUpdate;

        Singleton<Game>.Instance.OnResourceUpdate -= ResUpdate;
        Singleton<Game>.Instance.GoldUpdate -= RefreshGold;
        Singleton<Game>.Instance.ChipUpdate -= ChipUpdate;
		Singleton<Game>.Instance.HeadChange -= HeadIconInit;
    }

    void Start()
    {
        _instance = this;
    }

	/// <summary>
	/// 点击VIP按钮
	/// </summary>
	public void ClickVIPBtn()
	{
		// Null when the panel was not opened; then the VIP UI is not initialised and no sound
		// plays. Otherwise the result is cast straight to VIPUI, so the panel's component must be
		// one.
		ComponentBase cb = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/VIP/VIPUI", 0);
		if (cb == null)
			return;
		
		VIPUI ui = (VIPUI)cb;
		ui.InitVIP();
			
		//声音
		AudioClip clip = GameAssetCache.LoadAudioClip("Musics/gnmusic/fsmail",false);
		BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
	}

    private void ResUpdate(int type)
    {
		// Type 0 is ignored; other types run the same delta and effect steps as
		// WorldTop.ResUpdate.
		if(type == 0)
			return;

        //本地的资源和旧资源差 -> 增加的资源
        long electricNum = 0;
        // Deltas may be zero or negative; only positive ones start an effect below.
        electricNum = Game.LocalResMgr.GetLocalWood() - Game.LocalResMgr.OldElectricNum;
        long oilNum = 0;
        oilNum = Game.LocalResMgr.GetLocalStone() - Game.LocalResMgr.OldOilNum;
        long uraniumNum = 0;
        uraniumNum = Game.LocalResMgr.GetLocalSilver() - Game.LocalResMgr.OldUraniumNum;

        if (electricNum > 0)
        {
            if (ElectricityEffect == null)
            {
                GameObject effectPrefab = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Zhujiemian/Electricity_dh_01", false);
                if (effectPrefab != null)
                {
                    ElectricityEffect = NGUITools.AddChild(ElectricObj, effectPrefab);
                }
            }

            // First rise: the effect is activated and its controller fetched without Play; later
            // rises call Play only when it is not already playing.
            if (ElectricityEffect != null)
            {
                ElectricityEffect.SetActive(true);
                if (ElectricityEffectCtrl == null)
                {
                    ElectricityEffectCtrl = ElectricityEffect.GetComponent<UIAnimationCtrl>();
                }
                else
                {
                    if (!ElectricityEffectCtrl.isPlaying)
                    {
                        ElectricityEffectCtrl.Play();
                    }
                }
            }
        }

        if (oilNum > 0)
        {
            if (OilEffect == null)
            {
                GameObject effectPrefab = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Zhujiemian/Oil_dh_01", false);
                if (effectPrefab != null)
                {
                    OilEffect = NGUITools.AddChild(OilObj, effectPrefab);
                }
            }

            if (OilEffect != null)
            {
                OilEffect.SetActive(true);
                if (OilEffectCtrl == null)
                {
                    OilEffectCtrl = OilEffect.GetComponent<UIAnimationCtrl>();
                }
                else
                {
                    if (!OilEffectCtrl.isPlaying)
                    {
                        OilEffectCtrl.Play();
                    }
                }
            }
        }

        if (uraniumNum > 0)
        {
            if (UraniumEffect == null)
            {
                GameObject effectPrefab = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Zhujiemian/Uranium_dh_01", false);
                if (effectPrefab != null)
                {
                    UraniumEffect = NGUITools.AddChild(UraniumObj, effectPrefab);
                }
            }

            if (UraniumEffect != null)
            {
                UraniumEffect.SetActive(true);
                if (UraniumEffectCtrl == null)
                {
                    UraniumEffectCtrl = UraniumEffect.GetComponent<UIAnimationCtrl>();
                }
                else
                {
                    if (!UraniumEffectCtrl.isPlaying)
                    {
						UraniumEffectCtrl.Play();
                    }
                }
            }
        }
        // All three deltas are passed, including zero or negative ones.
        GetResourceNumEffect.Instance.InitRes(0, electricNum, oilNum, uraniumNum, 0, 0);
    }

    private void RefreshGold()
    {
        // Gold delta against OldGoldNum goes in the fifth slot of InitRes.
        long goldNum = Singleton<Game>.Instance.ClientRoleInfo.gold - Game.LocalResMgr.OldGoldNum;
        GetResourceNumEffect.Instance.InitRes(1, 0, 0, 0, goldNum, 0);
    }

    private void ChipUpdate()
    {
        // Chip delta against OldChipNum goes in the last slot of InitRes.
        long chipNum = Singleton<Game>.Instance.ClientRoleInfo.chip - Game.LocalResMgr.OldChipNum;
        GetResourceNumEffect.Instance.InitRes(1, 0, 0, 0, 0, chipNum);
    }

    /// <summary>
    /// 战力变化
    /// </summary>
    private void PowerUpdate()
    {
        // Delta from Game.OldTotaPower; for example old 1000 and now 1200 gives 200, shown on
        // PowerUpdateLab with the rise colour and sprite.
        long _delatPower = Singleton<Game>.Instance.GetTotalPower() - Singleton<Game>.Instance.OldTotaPower;

		if (_delatPower == 0)
		{
			// No change only hides the delta label; the count-up state below is still set.
			PowerUpdateLab.gameObject.SetActive(false);
		}
		else if (_delatPower > 0)
		{
			PowerUpdateLab.gameObject.SetActive(true);
			PowerUpdateLab.text = GameCoinUtil.ToQianFenHaoString(_delatPower);
            
			PowerUpdateLab.color = new Color(61.0f / 255, 219.0f / 255, 41.0f / 255);
			PowerUpdateStateSpr.spriteName = "TY-xiaolvjiantou";
            // Moves the label from (43,-4) up to (43,30) over 2 seconds, once; the target given to
            // Begin is replaced by the from and to set next, and ResetToBeginning restarts from
            // the from point. The alpha fades from 1 to 0 over 1.5 seconds, so the label is gone
            // before it stops moving.
            TweenPosition _tweenPosition = TweenPosition.Begin(PowerUpdateLab.gameObject, 2f, Vector3.zero);
            _tweenPosition.from = new Vector3(43, -4, 0f);
            _tweenPosition.to = new Vector3(43, 30, 0f);
            _tweenPosition.style = UITweener.Style.Once;
            _tweenPosition.ResetToBeginning();

            TweenAlpha _tweenAlpha = TweenAlpha.Begin(PowerUpdateLab.gameObject, 1.5f, 0f);
            _tweenAlpha.from = 1;
            _tweenAlpha.to = 0;
            _tweenAlpha.style = UITweener.Style.Once;
		}
		else if (_delatPower < 0)
		{
			// A fall uses the other colour and sprite and moves the label down to (43,-25)
			// instead.
			PowerUpdateLab.gameObject.SetActive(true);
            PowerUpdateLab.text = GameCoinUtil.ToQianFenHaoString(_delatPower);
            
			PowerUpdateLab.color = new Color(194.0f / 255, 14.0f / 255, 16.0f / 255);
			PowerUpdateStateSpr.spriteName = "TY-xiaohongjiantou";

            TweenPosition _tweenPosition = TweenPosition.Begin(PowerUpdateLab.gameObject, 2f, Vector3.zero);
            _tweenPosition.from = new Vector3(43, -4, 0f);
            _tweenPosition.to = new Vector3(43, -25, 0f);
            _tweenPosition.style = UITweener.Style.Once;
            _tweenPosition.ResetToBeginning();

            TweenAlpha _tweenAlpha = TweenAlpha.Begin(PowerUpdateLab.gameObject, 1.5f, 0f);
            _tweenAlpha.from = 1;
            _tweenAlpha.to = 0;
            _tweenAlpha.style = UITweener.Style.Once;
        }
        // Stored for Update's count-up. On a fall or no change oldPowerNum is not below
        // nowPowerNum, so the next tick just clears powerInChange and the one-second refresh shows
        // the new total.
        powerInChange = true;
        oldPowerNum = Singleton<Game>.Instance.OldTotaPower;
        nowPowerNum = Singleton<Game>.Instance.GetTotalPower();
    }

	/// <summary>
	/// VIP等级
	/// </summary>
    void VipLevelUpdate()
    {
		// An active VIP shows the badge parts in white, an inactive one in black; the sprite name
		// is built from vip_level, for example level 3 gives "VIP-3", and MakePixelPerfect resizes
		// the sprite to its native size.
		bool ifActive = Game.VIPMgr.GetifActive();
		if(ifActive == true)
		{
			VipBg1.color = Color.white;
			VipBg2.color = Color.white;
			VipLevel.color = Color.white;
			VipTitle.color = Color.white;	
		}
		else
		{
			VipBg1.color = Color.black;
			VipBg2.color = Color.black;
			VipLevel.color = Color.black;
			VipTitle.color = Color.black;	
		}
		VipLevel.spriteName = "VIP-" + Singleton<Game>.Instance.ClientRoleInfo.vip_level;
        VipLevel.MakePixelPerfect();
	}
    private void InitHeroSkillEffect()
    {
        // The skill effect shows only while skill_point is above zero; a missing HeroSkillEffect
        // is skipped.
        if (Singleton<Game>.Instance.ClientRoleInfo.skill_point > 0)
        {
            if (HeroSkillEffect != null)
                HeroSkillEffect.SetActive(true);
        }
        else
        {
            if (HeroSkillEffect != null)
                HeroSkillEffect.SetActive(false);
        }            
    }
    /// <summary>
    /// Redraws the parts that do not animate: skill effect, head image, VIP badge, power text and
    /// hero level.
    /// </summary>
    private void InitTopCity()
    {
        InitHeroSkillEffect();
        HeadIconInit(Singleton<Game>.Instance.ClientRoleInfo.avatar);
		VipLevelUpdate();

        PowerLab.text = GameCoinUtil.ToQianFenHaoString(Singleton<Game>.Instance.GetTotalPower());

        
        int level = Singleton<Game>.Instance.ClientRoleInfo.level;
        HeroLevel.text = level.ToString();
    }

    void HeadIconInit(string avatar)
    {
        //头像
        string tempStr = "Textures/HeadIcons/" + avatar;
        // avatar is appended to the folder path as is, so it must name a texture under
        // Textures/HeadIcons.
        MyHeadImg.mainTexture = GameAssetCache.LoadTexture(tempStr);
    }

    /// <summary>
    /// currTime drives the one-second label refresh; nextPowerUpTime and delayPowerUpTime pace the
    /// power count-up at one step per 0.1 seconds of Time.realtimeSinceStartup.
    /// </summary>
    private float currTime = 0f;
    private float nextPowerUpTime = 0f;
    private float delayPowerUpTime = 0.1f;

    void Update()
    {
        currTime -= RealTime.deltaTime;
        if (currTime <= 0f)
        {
            // Same getter-to-label pairing as WorldTop: stone to oil, wood to electricity, silver
            // to uranium.
            MyOil.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone());
            MyElectric.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood());
            MyUranium.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver());

            if (!powerInChange)
            {
                PowerLab.text = GameCoinUtil.ToQianFenHaoString(Singleton<Game>.Instance.GetTotalPower());
            }
            
            currTime = 1f;
        }

        // Runs on its own real-time schedule, independent of the one-second refresh above.
        if (Time.realtimeSinceStartup > nextPowerUpTime)
        {
            nextPowerUpTime = Time.realtimeSinceStartup + delayPowerUpTime;
            if (powerInChange)
            {                
                // Each step adds a fiftieth of the target: from 1000 to 2000 the step is 40,
                // reaching 2000 after 25 steps, about 2.5 seconds. With integer division the last
                // step can pass nowPowerNum (1000 to 2010 ends at 2040); after powerInChange
                // clears, the next one-second refresh writes the exact total.
                if (oldPowerNum < nowPowerNum)
                {
                    oldPowerNum = oldPowerNum + nowPowerNum / 50;
                    PowerLab.text = GameCoinUtil.ToQianFenHaoString(oldPowerNum);
                        }
                else
                {
                    powerInChange = false;
                }
            }
        }
    }


    /// <summary>
    /// 播放被vip动画
    /// </summary>
    private void PlayVIPEffect()
    {
		// Same tint and sprite steps as VipLevelUpdate, plus showing VIPEffect only while VIP is
		// active; runs on every VIPTime event and on each enable.
		if(Game.VIPMgr.GetifActive() == true)
		{
            VIPEffect.SetActive(true);
			VipBg1.color = Color.white;
			VipBg2.color = Color.white;
			VipLevel.color = Color.white;
			VipTitle.color = Color.white;	
		}
		else
		{
            VIPEffect.SetActive(false);
			VipBg1.color = Color.black;
			VipBg2.color = Color.black;
			VipLevel.color = Color.black;
			VipTitle.color = Color.black;	
		}
		VipLevel.spriteName = "VIP-" + Singleton<Game>.Instance.ClientRoleInfo.vip_level;
        VipLevel.MakePixelPerfect();
    }

    private void ClickHeroObj()
    {
        // Closes every open panel and clears IsAllianceToAttr before opening, so the flag is
        // already false when the attribute panel starts.
        WorldUIMain.Instance.CloseAllUIPanel();

        Singleton<Game>.Instance.IsAllianceToAttr = false;

        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/RoleAttrbutePrefab/RoleAttrbute", 0);

		//声音
		AudioClip clip = GameAssetCache.LoadAudioClip("Musics/gnmusic/fsmail",false);
		BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
    }

    net_pb.S2CBuildingInfo HasBuildInfo(BuildingType type)
    {
        // Linear search of the main city's building list; returns the first entry whose type
        // equals the enum's integer value, or null when none matches.
        foreach (net_pb.S2CBuildingInfo buildingInfo in Game.CityMgr.MainCityInfo.building_info)
        {
            if ((int)type == buildingInfo.type)
            {
                return buildingInfo;
            }
        }
        return null;
    }

    #region 资源动画
    /// <summary>
    /// Second effect set used only by the public PlayGet...Anim methods, created lazily under the
    /// resource objects and kept for reuse.
    /// </summary>
    private GameObject ElectricScaleEffect;
    private UIAnimationCtrl ElectricScaleEffectCtrl;
    private GameObject OilScaleEffect;
    private UIAnimationCtrl OilScaleEffectCtrl;
    private GameObject UraniumScaleEffect;
    private UIAnimationCtrl UraniumScaleEffectCtrl;

    /// <summary>
    /// 放大资源动画
    /// </summary>
    public void PlayGetElectricAnim()
    {
        // A failed prefab load leaves the field null, so the next call tries again.
        if (ElectricScaleEffect == null)
        {
            GameObject effectPrefab = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Zhujiemian/Electricity_dh_02", false);
            if (effectPrefab != null)
                ElectricScaleEffect = NGUITools.AddChild(ElectricObj, effectPrefab);
        }

        if (ElectricScaleEffect != null)
        {
            ElectricScaleEffect.SetActive(true);

            if (ElectricScaleEffectCtrl == null)
            {
                ElectricScaleEffectCtrl = ElectricScaleEffect.GetComponent<UIAnimationCtrl>();
            }
            else
            {
                // No isPlaying check here: each call after the first restarts Play, while the
                // first only activates the effect and fetches the controller.
                ElectricScaleEffectCtrl.Play();
            }
        }
    }

    /// <summary>
    /// Same steps as PlayGetElectricAnim, with the oil prefab under OilObj.
    /// </summary>
    public void PlayGetOilAnim()
    {
        if (OilScaleEffect == null)
        {
            GameObject effectPrefab = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Zhujiemian/Oil_dh_02", false);
            if (effectPrefab != null)
                OilScaleEffect = NGUITools.AddChild(OilObj, effectPrefab);
        }

        if (OilScaleEffect != null)
        {
            OilScaleEffect.SetActive(true);

            if (OilScaleEffectCtrl == null)
            {
                OilScaleEffectCtrl = OilScaleEffect.GetComponent<UIAnimationCtrl>();
            }
            else
            {
                OilScaleEffectCtrl.Play();
            }
        }
    }

    /// <summary>
    /// Same steps as PlayGetElectricAnim, with the uranium prefab under UraniumObj.
    /// </summary>
    public void PlayGetUraniumAnim()
    {
        if (UraniumScaleEffect == null)
        {
            GameObject effectPrefab = (GameObject)GameAssetCache.LoadPrefab("Cartoon/Zhujiemian/Uranium_dh_02", false);
            if (effectPrefab != null)
                UraniumScaleEffect = NGUITools.AddChild(UraniumObj, effectPrefab);
        }

        if (UraniumScaleEffect != null)
        {
            UraniumScaleEffect.SetActive(true);

            if (UraniumScaleEffectCtrl == null)
            {
                UraniumScaleEffectCtrl = UraniumScaleEffect.GetComponent<UIAnimationCtrl>();
            }
            else
            {
                UraniumScaleEffectCtrl.Play();
            }
        }
    }
    #endregion
}
