using UnityEngine;

/// <summary>
/// Plays the UIAnimation components under this object together over TotalTime seconds, looped or
/// once, and makes the calls of CallbackList as the play time passes their times.
/// </summary>
public class UIAnimationCtrl : ComponentBase
{
    public float TotalTime = 1f;

    public bool IsLoop = true;

    /// <summary>
    /// Plays on Start. A caller that drives playback itself clears it first.
    /// </summary>
    public bool StartPlay = true;

    public UIAnimationCallback[] CallbackList = null;

    /// <summary>
    /// Base depth added to the depth of each key.
    /// </summary>
    public int depth = 0;

    public int id = 0;

    public UIAnimation[] _UIAnimations = null;

    private bool _NoSetStruct = false;
    private bool _IsPlaying = false;
    private float _CurrTime = 0f;
    private bool[] _Called = null;

    /// <summary>
    /// When set, the animations keep their own sprite or label and only move, scale and colour it.
    /// </summary>
    public bool NoSetStruct
    {
        get
        {
            return _NoSetStruct;
        }
        set
        {
            _NoSetStruct = value;
            InitUIAnimations();
            for (int i = 0; i < _UIAnimations.Length; i++)
            {
                _UIAnimations[i].NoSetStruct = value;
            }
        }
    }

    public bool isPlaying
    {
        get
        {
            return _IsPlaying;
        }
    }

    void Start()
    {
        InitUIAnimations();
        if (StartPlay)
        {
            Play();
        }
    }

    /// <summary>
    /// Collects the animations under this object once.
    /// </summary>
    public void InitUIAnimations()
    {
        if (_UIAnimations == null || _UIAnimations.Length == 0)
        {
            _UIAnimations = GetComponentsInChildren<UIAnimation>(true);
        }
    }

    /// <summary>
    /// Plays on from the current time (from the start after Stop).
    /// </summary>
    public void Play()
    {
        InitUIAnimations();
        _IsPlaying = true;
        _Called = null;
        OnUpdate(_CurrTime);
    }

    public void Stop()
    {
        _IsPlaying = false;
        _CurrTime = 0f;
        _Called = null;
        OnUpdate(_CurrTime);
    }

    public void Pause()
    {
        _IsPlaying = false;
    }

    /// <summary>
    /// Resumes after Pause from where it stopped.
    /// </summary>
    public void PausePlay()
    {
        _IsPlaying = true;
    }

    public void SetDepth(int depth)
    {
        this.depth = depth;
        InitUIAnimations();
        for (int i = 0; i < _UIAnimations.Length; i++)
        {
            _UIAnimations[i].SetDepth(depth);
        }
    }

    /// <summary>
    /// Puts the text, colour, font size and depth on the labels that are animated.
    /// </summary>
    public void SetLabelContext(string context, Color color, int size, int depth)
    {
        InitUIAnimations();
        for (int i = 0; i < _UIAnimations.Length; i++)
        {
            UILabel label = _UIAnimations[i].UIAnimLabel;
            if (label == null)
            {
                continue;
            }
            label.text = context;
            label.color = color;
            label.fontSize = size;
            label.depth = depth;
        }
    }

    void Update()
    {
        if (!_IsPlaying)
        {
            return;
        }
        _CurrTime += Time.deltaTime;
        bool end = _CurrTime >= TotalTime;
        if (end)
        {
            _CurrTime = TotalTime;
        }
        OnUpdate(_CurrTime);
        DoCallback(_CurrTime);
        if (end)
        {
            if (IsLoop)
            {
                _CurrTime = 0f;
                _Called = null;
            }
            else
            {
                _IsPlaying = false;
            }
        }
    }

    void OnUpdate(float time)
    {
        if (_UIAnimations == null)
        {
            return;
        }
        for (int i = 0; i < _UIAnimations.Length; i++)
        {
            if (_UIAnimations[i] != null)
            {
                _UIAnimations[i].OnUpdate(time);
            }
        }
    }

    /// <summary>
    /// Each callback is made once per pass, on the first frame at or after its time.
    /// </summary>
    void DoCallback(float time)
    {
        if (CallbackList == null)
        {
            return;
        }
        if (_Called == null || _Called.Length != CallbackList.Length)
        {
            _Called = new bool[CallbackList.Length];
        }
        for (int i = 0; i < CallbackList.Length; i++)
        {
            UIAnimationCallback callback = CallbackList[i];
            if (_Called[i] || callback == null || time < callback._CallbackTime)
            {
                continue;
            }
            _Called[i] = true;
            if (callback._CallbackTarget != null && !string.IsNullOrEmpty(callback._CallbackFunction))
            {
                callback._CallbackTarget.SendMessage(callback._CallbackFunction, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
