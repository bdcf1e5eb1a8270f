/*
 * Keeps a top bar of three resource counters in step with the game's resource store and plays
 * effects when amounts grow. Update rewrites the three labels from Game.LocalResMgr about once a
 * second. The handlers hooked in OnEnable react to Game events: ResUpdate compares current amounts
 * with the Old values kept by LocalResMgr, starts an effect under each resource object whose
 * amount rose, and hands all deltas to GetResourceNumEffect. RefreshGold and ChipUpdate pass gold
 * and chip deltas the same way. The public PlayGet...Anim methods play a second set of effects,
 * each prefab instantiated on first use and reused after.
 */
using UnityEngine;

public class WorldTop : MonoBehaviour {

    public GameObject OilObj;
    public UILabel MyOil;
    public GameObject ElectricObj;
    public UILabel MyElectricity;
    public GameObject UraniumObj;
    public UILabel MyUrainum;
    public PirateFindBtn FindPirateBtn;

    private static WorldTop _instance;
    public static WorldTop Instance{ get {return _instance;} }

    /// <summary>
    /// Created by ResUpdate the first time that resource rises, parented under the matching *Obj,
    /// then kept and reused; each controller is looked up in that same call.
    /// </summary>
    private GameObject ElectricityEffect;
    private UIAnimationCtrl ElectricityEffectCtrl;
    private GameObject OilEffect;
    private UIAnimationCtrl OilEffectCtrl;
    private GameObject UraniumEffect;
    private UIAnimationCtrl UraniumEffectCtrl;


    /// <summary>
    /// Instance stays null until this component's first Start, which Unity runs after its first
    /// OnEnable.
    /// </summary>
    void Start()
    {
        _instance = this;        
    }

    void OnEnable()
    {
        // Every handler added here is removed in OnDisable, so re-enabling does not subscribe
        // twice and a disabled bar gets no Game events.
        Singleton<Game>.Instance.OnResourceUpdate += ResUpdate;
        Singleton<Game>.Instance.GoldUpdate += RefreshGold;
		Singleton<Game>.Instance.ChipUpdate += ChipUpdate;

        FindPirateBtn.JudgeIfShowBtn();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnResourceUpdate -= ResUpdate;
        Singleton<Game>.Instance.GoldUpdate -= RefreshGold;
        Singleton<Game>.Instance.ChipUpdate -= ChipUpdate;

        FindPirateBtn.SetPirateBtnFalse();
    }

    /// <summary>
    /// Starts at 0 so the first Update fills the labels at once; afterwards it is reset to 1 and
    /// counts down by RealTime.deltaTime, so the labels refresh about once a second.
    /// </summary>
    private float currTime = 0f;
    void Update()
    {
        currTime -= RealTime.deltaTime;
        if (currTime <= 0f)
        {
            // The oil label shows GetLocalStone, electricity GetLocalWood and uranium
            // GetLocalSilver; ResUpdate pairs the same getters with the Old values.
            MyOil.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone());
            MyElectricity.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood());
            MyUrainum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver());

            currTime = 1f;
        }
    }

    /// <summary>
    /// 资源更新
    /// </summary>
    void ResUpdate(int type)
    {
        // A type of 0 is ignored: no deltas, no effects and no InitRes call.
        if (type == 0)
            return;

        //本地的资源和旧资源差 -> 增加的资源
        long electricNum = 0;
        // Deltas can be zero or negative; for example wood 1200 with OldElectricNum 1000 gives
        // 200, which starts the electricity effect and is passed on to InitRes below.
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

            // On the first rise the controller is only looked up and the effect is just activated;
            // from the next rise on, Play runs only when the animation is not already playing, so
            // rapid updates do not restart it.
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
        // Called for every nonzero type with all three deltas, even zero or negative ones; the
        // first argument is 0 here and 1 in the gold and chip handlers.
        GetResourceNumEffect.Instance.InitRes(0, electricNum, oilNum, uraniumNum,0,0);
    }

    private void RefreshGold()
    {
        // The gold delta is measured against LocalResMgr.OldGoldNum and goes in the fifth slot,
        // with every other amount zero.
        long goldNum = Singleton<Game>.Instance.ClientRoleInfo.gold - Game.LocalResMgr.OldGoldNum;
        GetResourceNumEffect.Instance.InitRes(1, 0, 0, 0, goldNum,0);
    }

    private void ChipUpdate()
    {
		// The chip delta goes in the last slot of InitRes, the same way gold does in RefreshGold.
		long chipNum = Singleton<Game>.Instance.ClientRoleInfo.chip - Game.LocalResMgr.OldChipNum;
        GetResourceNumEffect.Instance.InitRes(1, 0, 0, 0, 0, chipNum);
    }

    #region 资源动画

    /// <summary>
    /// A second set of effects, separate from the ResUpdate ones, used only by the public
    /// PlayGet...Anim calls; created lazily under the same resource objects.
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
        // If the prefab fails to load nothing is shown and loading is tried again on the next
        // call.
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
                // Unlike ResUpdate there is no isPlaying check: every call after the first
                // restarts Play, while the first call only activates the effect and fetches its
                // controller.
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
