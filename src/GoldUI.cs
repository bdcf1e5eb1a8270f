/*
 * Shows the player's gold in a label and refreshes it on Game's GoldUpdate event. When gold rises,
 * Update counts the label up from the old value in about fifty steps, one every 0.1 s, and a coin
 * particle effect plays and is hidden after 3 s. When gold falls, the label jumps to the new
 * value. A click runs an optional callback, then opens the pay panel with a sound.
 */
using UnityEngine;

public class GoldUI : MonoBehaviour {

    public UILabel MyGoldCount;
    public UILabel GoldUpdateLab;
    public UISprite GoldUpdateStateSpr;
    /// <summary>
    /// Set by RefreshGold and polled by Update, which clears it once the shown value reaches the
    /// target.
    /// </summary>
    private bool goldInChange = false;
    private long oldGoldNum;
    private long nowGoldNum;

    GameObject effectPrefab;  
    GameObject effectGo;

    ParticleSystem parSys;
    /// <summary>
    /// Total rise captured at refresh; Update steps by a fiftieth of it.
    /// </summary>
    long temp;
	
	float nextGoldUpTime;

    float delayGoldUpTime = 0.1f; //100毫秒更新一次
    /// <summary>
    /// Lets only one hide be scheduled at a time, so gold gains within those 3 s do not extend the
    /// effect.
    /// </summary>
    bool canInvoke = true;

    public System.Action onOpenAction; 
    void OnEnable()
    {
         Singleton<Game>.Instance.GoldUpdate += RefreshGold;
         InitGold();

    }
    void OnDisable()
    {
        Singleton<Game>.Instance.GoldUpdate -= RefreshGold;

    }

    void InitGold()
    {
        MyGoldCount.text = GameCoinUtil.CoinFormat_new(Singleton<Game>.Instance.ClientRoleInfo.gold);
    }

    void Awake()
    {
        effectPrefab = (GameObject)GameAssetCache.LoadPrefab("WSParticleEffect/t_jinbixuanzhuan", false, true, true);
    }

    void RefreshGold()
    {
        oldGoldNum = Game.LocalResMgr.OldGoldNum;//起始值
        nowGoldNum = Singleton<Game>.Instance.ClientRoleInfo.gold;//最终值
        temp = (nowGoldNum - oldGoldNum);//需要变化的值  
        goldInChange = true; ;
        //策划修改现金变化只有增加时才有做动画处理
        MyGoldCount.text = GameCoinUtil.CoinFormat_new(Singleton<Game>.Instance.ClientRoleInfo.gold);

        if (temp>0)
        {
            if (effectGo == null)
            {
                effectGo = NGUITools.AddChild(gameObject, effectPrefab);
            }
            else
            {
                effectGo.SetActive(true);
            }

            if (parSys == null)
            {
                parSys = effectGo.GetComponent<ParticleSystem>();
            }


            if (parSys != null)
            {
                parSys.Play();

                if(canInvoke)
                {
                   Invoke("SetEffectUnactive", 3);
                   canInvoke=false;
                } 
            }
        }
    }

    void SetEffectUnactive()
    {
        if (effectGo.activeSelf == true)
        {
            effectGo.SetActive(false);
        }
        canInvoke = true;
    }


    void Update()
    {
        if (goldInChange && Time.realtimeSinceStartup > nextGoldUpTime)
        {
            nextGoldUpTime = Time.realtimeSinceStartup + delayGoldUpTime;

            if (oldGoldNum < nowGoldNum)
            {
                // Example: from 1000 to 1500, temp is 500 and delta is 10, so about 50 ticks
                // (about 5 s). A rise under 50 gives a delta of 0, and the label jumps straight to
                // the final value.
                long delta = temp / 50;
                if (delta <= 0)
                {
                    goldInChange = false;
                    MyGoldCount.text = GameCoinUtil.CoinFormat_new(nowGoldNum);
                }
                else
                {
                    oldGoldNum = oldGoldNum + delta;
                    // Clamps the last step, e.g. temp 525 gives delta 10; after 52 steps the value
                    // is 1520, and the 53rd step would reach 1530, so it is set to 1525.
                    if (oldGoldNum > nowGoldNum)
                    {
                        oldGoldNum = nowGoldNum;
                        goldInChange = false;
                    }
                    MyGoldCount.text = GameCoinUtil.CoinFormat_new(oldGoldNum);
                }
            }
            else
            {
                // Reached when the counted value has caught up or gold went down; the label shows
                // the current gold.
                goldInChange = false;
                MyGoldCount.text = GameCoinUtil.CoinFormat_new(Singleton<Game>.Instance.ClientRoleInfo.gold);
            }
        }
    }

    //代理接口应用参考  （从自个地界面跳往充值界面，关闭自个界面时会执行，）
    void OnClick()
    {
        if (onOpenAction != null)
        {
            onOpenAction();
        }
    
        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Pay/PayUIS");
        AudioClip audioClip;
        audioClip = GameAssetCache.LoadAudioClip("Musics/gnmusic/fsmail", false, true, true);

        BackSoundMgr.Instance.SoundRes.PlayOneShot(audioClip);
    }

}
