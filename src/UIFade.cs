/// <summary>
/// Fades every child UIWidget with alpha tweens. ShowUI makes the widgets visible and holds them
/// for m_KeepVisableInterval, after which Update starts a fade-out over m_FadeOutInterval; onClicks
/// hides them at once. When every tween of a batch has finished, TweenColorEnd is sent to this
/// object.
/// </summary>
public class UIFade : UnityEngine.MonoBehaviour
{
    private int m_AllWidgetCnt = 0;

    private int _CountShowWndNum = 0;

    public float m_FadeOutInterval = 3f;

    public float m_FadeInInterval = 1f;

    public float m_KeepVisableInterval = 2f;

    private float _VisiableTime = 0;

    private bool _Disvisiable = false;

    private void BeginAlphaObj(float sa, float ea, float duration)
    {
        UIWidget[] widgets = this.gameObject.GetComponentsInChildren<UIWidget>();
        // WndFinishTweenColor counts this down by one for each widget tween to detect the end of
        // the batch.
        this._CountShowWndNum = widgets.Length;
        foreach (UIWidget item in widgets)
        {
            UnityEngine.Color cl = item.color;
            cl.a = sa;
            item.color = cl;

            UnityEngine.Color clend = item.color;
            clend.a = ea;
            TweenColor tc = TweenColor.Begin(item.gameObject, duration, clend);
            tc.callWhenFinished = "WndFinishTweenColor";
            tc.eventReceiver = this.gameObject;
        }
    }

    private void WndFinishTweenColor(TweenColor tc)
    {
        this._CountShowWndNum--;
        if (this._CountShowWndNum <= 0)
        {
            this.gameObject.SendMessage("TweenColorEnd", UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
    }

    private void Update()
    {
        if (_Disvisiable)
        {
            _VisiableTime -= UnityEngine.Time.deltaTime;
            if (_VisiableTime <= 0)
            {
                BeginAlphaObj(1f, 0f, m_FadeOutInterval);
                _Disvisiable = false;
            }
        }
        
    }

    public void ShowUI()
    {
        if (!_Disvisiable)
        {
            // Start and end alpha are both 1, so the widgets become fully opaque; this is skipped
            // when they are already visible.
            BeginAlphaObj(1f, 1f, m_FadeInInterval);
        }
        _Disvisiable = true;
        // Each call restarts the hold; with the defaults the widgets stay for 2 s and then fade
        // over 3 s.
        _VisiableTime = m_KeepVisableInterval;
    }

    public void onClicks()
    {
        if (_Disvisiable)
        {
            BeginAlphaObj(0f, 0f, 0f);
            _Disvisiable = false;
        }
        
    }
}
