using UnityEngine;

/// <summary>
/// 进入城市界面扫雷车动作脚本
/// </summary>
public class EnterCityGameUI : MonoBehaviour
{
    /// <summary>
    /// Delays the fade-in colour tween so it starts 0.2 s after the object wakes.
    /// </summary>
    public TweenColor tweenColor;

    // Use this for initialization
    void Awake()
    {
        if (tweenColor != null)
        {
            tweenColor.enabled = false;
        }
        base.Invoke("BeginTweenColor", 0.2f);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void BeginTweenColor()
    {
        if (tweenColor != null)
        {
            tweenColor.enabled = true;
        }
    }

    public void TweenScaleCallbackDestory()
    {
        // Destroys immediately so the effect object is gone within the same frame as the tween
        // callback.
        DestroyImmediate(this.gameObject);
    }
}
