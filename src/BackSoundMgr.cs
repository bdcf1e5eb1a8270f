/*
 * Holds one scene-surviving pair of AudioSources, one for looping background music and one for
 * other sounds. Awake registers the instance, creates any source not set in the inspector, and
 * applies saved on/off states from PlayerPrefs. Where a PlayerPrefs key is missing, Awake writes a
 * default of 1 for it. Start marks the object to survive scene loads. Callers reach it through
 * Instance and control music with PlaySound and BackgroundSoundStop.
 */
using UnityEngine;

public class BackSoundMgr : MonoBehaviour
{
    //加载背景音乐
    public const string LoadingMusic = "Musics/backmusic/Loading";
    //城镇背景音乐
    public const string CityMusic = "Musics/backmusic/citybackmusic";
    //世界背景音乐
    public const string WorldMusic = "Musics/backmusic/worldbackmusic";


    public AudioSource SoundRes;
    public AudioSource BackgroudSoundRes;

    /// <summary>
    /// Set in Awake, so Instance is null for any caller that runs before this component's Awake.
    /// </summary>
    private static BackSoundMgr _Instance;


    //声音状态	1打开	0关闭	
    private int _musicState = 1;

    //背景音乐	1打开	0关闭			
    private int _bgState = 1;






    // Use this for initialization

     void Awake()
    {
        _Instance = this;
        if (SoundRes ==null)
        {
            SoundRes = gameObject.AddComponent<AudioSource>();
        }
        if (BackgroudSoundRes == null)
        {
            BackgroudSoundRes = gameObject.AddComponent<AudioSource>();
        }
       
      
        //把背景音乐状态读取出来

        if (PlayerPrefs.HasKey("BgSound"))
        {
            _bgState = PlayerPrefs.GetInt("BgSound");
            // The stored 1 or 0 becomes the volume directly, so 1 plays at full volume and 0
            // silences the music without stopping it.
            BackSoundMgr.Instance.BackgroudSoundRes .volume = _bgState ;
        }
        else
        {
            PlayerPrefs.SetInt("BgSound", 1);
        }

        //声音状态
        if (PlayerPrefs.HasKey("MusicSound"))
        {
            _musicState = PlayerPrefs.GetInt("MusicSound");
            // Effect sounds are muted rather than turned down, unlike the background music above.
            Instance.SoundStateChanged(_musicState);
        }
        else
        {
            PlayerPrefs.SetInt("MusicSound", 1);
        }
    }

    // Use this for initialization
    void Start()
    {
        if (_Instance == null)
        {
            _Instance = this;
        }
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {

    }

    /// <summary>
    /// Setting this property or BgState only stores the number; it doesn't change mute, volume or
    /// PlayerPrefs.
    /// </summary>
    public int MusicState
    {
        get { return _musicState; }
        set { _musicState = value; }
    }

    public int BgState
    {
        get { return _bgState; }
        set { _bgState = value; }
    }
    /// <summary>
    /// 单例模式
    /// </summary>
    public static BackSoundMgr Instance
    {
        get
        {
            return _Instance;
        }
        set
        {
            _Instance = value;
        }
    }
    /// <summary>
    /// 改变声音
    /// 
    /// </summary>
    /// <param name="state">0为关闭 1为开启</param>
    public void SoundStateChanged(int state)
    {
        // Any state other than 0 or 1 leaves the mute flag as it is.
        if(state==1)
        {
            SoundRes.mute = false;
        }
        if(state==0)
        {
            SoundRes.mute = true;
        }
    }

   
   
    /// <summary>
    /// 停止音乐
    /// </summary>
    public void BackgroundSoundStop()
    {
        if (null != BackgroudSoundRes)
        {
            BackgroudSoundRes.Stop();
            BackgroudSoundRes.clip = null;
        }
    }
    public void PlaySound(AudioClip clip, bool loop = true)
    {
        // A null clip acts as a stop request, matching BackgroundSoundStop.
        if (clip == null)
        {
            BackgroudSoundRes.Stop();
            BackgroudSoundRes.clip = null;
            return;
        }
        BackgroudSoundRes.clip = clip;
        BackgroudSoundRes.loop = loop;
        BackgroudSoundRes.Play();
    }
 
}
