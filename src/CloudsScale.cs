/*
 * Keeps this sprite at twice Target's scale and fades it out as Target grows. Update returns early
 * when the scale already matches, so color is only rewritten when Target's scale changes.
 */
using UnityEngine;


/// <summary>
/// Clouds scale.云背景朵缩放
/// </summary>
public class CloudsScale : MonoBehaviour
{
    public GameObject Target;
    UISprite A0;
    private float Scale;

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {
        A0 = this.gameObject.GetComponent<UISprite>();
        Scale = 2f;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    private void Update()
    {
        if (Target.transform.localScale.x * Scale == this.gameObject.transform.localScale.x)
        {
            return;
        }
        this.gameObject.transform.localScale = Target.transform.localScale * Scale;
        // Alpha is 6 − 5x, clamped to 0..1. A Target x of 1 or less gives full opacity, 1.1 gives
        // 0.5, and 1.2 or more hides the sprite.
        float Alph = 6f - Target.transform.localScale.x * 5f;
        if (Alph < 0f)
        {
            Alph = 0f;
        }
        if (Alph > 1f)
        {
            Alph = 1f;
        }
        A0.color = new Color(1f, 1f, 1f, Alph);
    }
}
