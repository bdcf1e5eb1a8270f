/*
 * Settings window with two toggles, one for background music and one for sound effects. OnEnable
 * reads the saved PlayerPrefs values, defaulting to 1, and then draws both toggles from
 * BackSoundMgr's state. Each click handler flips that state, saves it to PlayerPrefs, applies it
 * to the audio and redraws. The first draw of each toggle places the knob directly; later draws
 * slide it.
 */
using UnityEngine;

/// <summary>
/// 音乐和声音开关界面
/// </summary>
public class MusicVolumeControlPanel : ComponentBase
{
    public GameObject BgStateFlag;
    public UISprite BgStateBgSpr;
    public GameObject MusicStateFlag;
    public UISprite MusicStateBgSpr;

    /// <summary>
    /// 上次记录状态
    /// </summary>
    private int bgState = -1;
    private int musicState = -1;

    /// <summary>
    /// True until the first draw of each toggle. They are never reset, so reopening the same
    /// instance animates the knobs instead of placing them.
    /// </summary>
    private bool isBgFirst = true;
    private bool isMusicFirst = true;

    void OnEnable()
    {
        //读取上次数据
        if (PlayerPrefs.HasKey("BgSound"))
        {
            bgState = PlayerPrefs.GetInt("BgSound");
        }
        else 
        {
            // A missing key means on, so a fresh install starts with background sound enabled.
            bgState = 1;
        }
        if (PlayerPrefs.HasKey("MusicSound"))
        {
            musicState = PlayerPrefs.GetInt("MusicSound");
        }
        else
        {
            musicState = 1;
        }
        BgInit();
        MusicInit();
    }
    void Start() 
    { 
    }


    //初始化背景
    private void BgInit()
    {
        LittleLoading.Close();
        // State 0 puts the knob at x −30 with the off sprite, and state 1 puts it at x 35 with the
        // on sprite. Any other value leaves the toggle as it was.
        if (BackSoundMgr.Instance.BgState == 0)
        {
            if (isBgFirst)
            {
                BgStateFlag.transform.localPosition = new Vector3(-30, 0, 0);
                isBgFirst = false;
            }
            else
            {
                // Begin is given zero as its target, but from and to are then overwritten. The
                // knob therefore slides from the opposite end to its new place over 0.1 seconds.
                TweenPosition tp = TweenPosition.Begin(BgStateFlag, 0.1f, Vector3.zero);
                tp.from = new Vector3(35, 0, 0);
                tp.to = new Vector3(-30, 0, 0);
                tp.style = UITweener.Style.Once;
            }
            BgStateBgSpr.spriteName = "LM-zhaomukaiguan_huidi";
        }
        else if (BackSoundMgr.Instance.BgState == 1)
        {
            if (isBgFirst)
            {
                BgStateFlag.transform.localPosition = new Vector3(35, 0, 0);
                isBgFirst = false;
            }
            else
            {
                TweenPosition tp = TweenPosition.Begin(BgStateFlag, 0.1f, Vector3.zero);
                tp.from = new Vector3(-30, 0, 0);
                tp.to = new Vector3(35, 0, 0);
                tp.style = UITweener.Style.Once;
            }
            BgStateBgSpr.spriteName = "LM-zhaomukaiguan_lvdi";
        }
    }

    //初始化音乐
    private void MusicInit()
    {
        // Same layout and animation as BgInit, driven by MusicState and the sound-effect widgets.
        if (BackSoundMgr.Instance.MusicState == 0)
        {
            if (isMusicFirst)
            {
                MusicStateFlag.transform.localPosition = new Vector3(-30, 0, 0);
                isMusicFirst = false;
            }
            else
            {
                TweenPosition tp = TweenPosition.Begin(MusicStateFlag, 0.1f, Vector3.zero);
                tp.from = new Vector3(35, 0, 0);
                tp.to = new Vector3(-30, 0, 0);
                tp.style = UITweener.Style.Once;
            }
            MusicStateBgSpr.spriteName = "LM-zhaomukaiguan_huidi";
        }
        else if (BackSoundMgr.Instance.MusicState == 1)
        {
            if (isMusicFirst)
            {
                MusicStateFlag.transform.localPosition = new Vector3(35, 0, 0);
                isMusicFirst = false;
            }
            else
            {
                TweenPosition tp = TweenPosition.Begin(MusicStateFlag, 0.1f, Vector3.zero);
                tp.from = new Vector3(-30, 0, 0);
                tp.to = new Vector3(35, 0, 0);
                tp.style = UITweener.Style.Once;
            }
            MusicStateBgSpr.spriteName = "LM-zhaomukaiguan_lvdi";
        }
    }

    /// <summary>
    /// 切换背景音乐开关
    /// </summary>
    public void OnClickChangeBg()
    {
        // Only an exact 0 turns the sound on; any other state, including 1, turns it off. The new
        // value is saved under BgSound and applied straight to the background source's volume as 1
        // or 0.
        if (BackSoundMgr.Instance.BgState == 0)
        {
            BackSoundMgr.Instance.BgState = 1;
            PlayerPrefs.SetInt("BgSound", 1);
            BackSoundMgr.Instance.BackgroudSoundRes.volume = 1;
        }
        else
        {
            BackSoundMgr.Instance.BgState = 0;
            PlayerPrefs.SetInt("BgSound", 0);
            BackSoundMgr.Instance.BackgroudSoundRes.volume = 0;
        }
        BgInit();
    }

    /// <summary>
    /// 切换音效开关
    /// </summary>
    public void OnClickChangeMusic()
    {
        // Same flip for sound effects, saved under MusicSound. The change reaches the player
        // through SoundStateChanged rather than a volume.
        if (BackSoundMgr.Instance.MusicState == 0)
        {
            BackSoundMgr.Instance.MusicState = 1;
            PlayerPrefs.SetInt("MusicSound", 1);
            BackSoundMgr.Instance.SoundStateChanged(1);
        }
        else
        {
            BackSoundMgr.Instance.MusicState = 0;
            PlayerPrefs.SetInt("MusicSound", 0);
            BackSoundMgr.Instance.SoundStateChanged(0);
        }
        MusicInit();
    }
}
