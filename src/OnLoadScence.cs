/// <summary>
/// loading完成之后 需要做的事情
/// </summary>
public class OnLoadScence : UnityEngine.MonoBehaviour
{
    public UILabel label;

    public UIPanel panel;

    public TweenColor myTweenColor;

    private void Awake()
    {
        float standScreen = (float)4 / (float)6;
        float curScreen = (float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height;
        float desPosY = this.label.transform.localPosition.y;
        desPosY *= curScreen / standScreen;
    }

    private int animationCount = 0;

    public void OnAnimationPass()
    {
        // Hands the loading manager the city scene as its next target once every start-animation
        // row has played.
        Singleton<LoadingMgr>.Instance.NextScene = GamePlayerConfig.CitySceneName;
    }

    private void Start()
    {
        BackSoundMgr.Instance.PlaySound(UnityEngine.Resources.Load("Musics/backmusic/Loading") as UnityEngine.AudioClip, true);
        this.DoNext();
    }

    private void DoNext()
    {
        // StartAnimation rows play in table order, one per call; animationCount is the next row to
        // play.
        if (this.animationCount < ExlDataMgr.StartAnimation.GetRowCount())
        {
            ExlRow row = ExlDataMgr.StartAnimation.GetRowByIndex(this.animationCount);
            string s = row.GetRowField(ExlField_StartAnimation.Res).ToString();
            UnityEngine.Animation anim = this.GetComponent<UnityEngine.Animation>();
            if (anim != null)
            {
                anim.Play(s);
            }

            this.ReSetDesParam(row);
            this.PlayDesOneSectionSound();
            this.animationCount++;
        }
        else
        {
            // Update keeps calling DoNext while the animation is idle, so after the last row this
            // runs again on each such frame.
            OnAnimationPass();
        }
    }

    /// <summary>
    /// 重设去进度条相关的参数
    /// </summary>
    /// <param name="row"></param>
    private void ReSetDesParam(ExlRow row)
    {
        string desString = row.GetRowField(ExlField_StartAnimation.Des).ToString();
        this.chars = desString.ToCharArray();
        this.charIndex = 0;
        // DesSpeed is in milliseconds; for example, 50 becomes 0.05 s per character.
        this.desSpeed = (int)row.GetRowField(ExlField_StartAnimation.DesSpeed) / 1000f;
        this.currStr = string.Empty;
        this.currentDesTime = 0;
        this.currentSplitTime = 0;
        this.currentSplitTimeFlag = false;
        this.audioIndex = 0;
        // Audio is a base name, and sections load as base_0, base_1 and so on.
        this.currAudio = row.GetRowField(ExlField_StartAnimation.Audio).ToString();
    }

    /// <summary>
    /// Seconds since the last section sound, used only for the debug line.
    /// </summary>
    private float fff = 0;

    private void PlayDesOneSectionSound()
    {
        UnityEngine.AudioClip clip =
            GameAssetCache.LoadAudioClip(
                this.currAudio + "_" + this.audioIndex, false, true, true);
        // Logs that elapsed time and the clip length, then restarts the count.
        GUIDebugger.AddDebugString(fff.ToString() + "#" + (clip == null ? 0f : clip.length)); fff = 0;
        if (clip != null)
        {
            BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
        }

        this.audioIndex++;
    }

    public void OnLabelTweenColor()
    {
        // Restarts the color tween from its first frame each time it is triggered.
        this.myTweenColor.ResetToBeginning();
        this.myTweenColor.enabled = true;
    }

    private char[] chars;
    private float desSpeed;
    private int charIndex;
    /// <summary>
    /// 当前字符串的时间计数
    /// </summary>
    private float currentDesTime;

    private float currentSplitTime;

    private bool currentSplitTimeFlag;

    private string currStr = string.Empty;

    private string currAudio = string.Empty;

    private int audioIndex;

	private void Update()
    {
        fff += RealTime.deltaTime;
        // 如果动画播放完成， 则进入下一个动画
        if (this.GetComponent<UnityEngine.Animation>() != null)
        {
        // A finished clip moves straight on to the next row, and text advances only while a clip
        // plays; with no Animation component nothing here runs.
        if (!this.GetComponent<UnityEngine.Animation>().isPlaying)
        {
            this.DoNext();
            return;
        }

        HandleDes();
        }
    }

    private void HandleDes()
    {
        /*如果还没到下一个去进度条阶段 则继续只能刷新当前文本的时间 */
        if (this.currentSplitTime > 0)
        {
            // During a pause the text is frozen; when it ends the next sound section plays, and
            // the next character starts a fresh string in the label.
            this.currentSplitTime -= RealTime.deltaTime;

            if (this.currentSplitTime <= 0)
            {
                //连续两段文字之间的间隔
                this.PlayDesOneSectionSound();
                this.currStr = string.Empty;
            }

            return;
        }

        this.currentSplitTime = 0; 

        this.currentDesTime += RealTime.deltaTime;
        // Advances at most one character for each stretch longer than desSpeed.
        if (this.currentDesTime > this.desSpeed)
        {
            this.currentDesTime = 0;
        }
        else
        {
            return;
        }

        // Des text is read as a script: '#' followed by a digit pauses for that many seconds, so
        // "Hi#2ok" shows H, Hi, waits 2 s, then shows o, ok.
        if (this.charIndex < this.chars.Length)
        {
            char c = this.chars[this.charIndex];
            this.charIndex++;
            if (this.currentSplitTimeFlag)
            {
                // Only one character is parsed, so a pause lasts 0 to 9 seconds.
                this.currentSplitTime = float.Parse(c.ToString());
                this.currentSplitTimeFlag = false;
            }
            else
            {
                if (c.ToString() == "#")
                {
                    this.currentSplitTimeFlag = true;
                }
                else
                {
                    this.currStr += c;
                    this.label.text = this.currStr;
                }
            }
        }
    }
}
