using UnityEngine;

/// <summary>
/// Floating plane name of the battle screen: Begin fills it in, it slides from FromPos to ToPos,
/// stays ShowTime seconds, slides back and hides. State is the step it is in.
/// </summary>
public class UITweenPosLabel : MonoBehaviour
{
    public UILabel NameLabel = null;
    public UILabel NumLabel = null;
    public UITexture IconTexture = null;
    public UISprite SideSprite = null;

    public Vector3 FromPos = Vector3.zero;
    public Vector3 ToPos = Vector3.zero;
    public float TweenTime = 0.3f;
    public float ShowTime = 1.5f;

    public ETweenPosLabel State = ETweenPosLabel.None;

    private float _Time = 0f;

    /// <summary>
    /// Shows plane name, picture, count and the side's sprite; side is 0 for the top lane and 1 for
    /// the bottom one.
    /// </summary>
    public void Begin(int planeID, string name, string icon, int num, string spriteIcon, int side)
    {
        if (NameLabel != null)
        {
            NameLabel.text = name;
        }
        if (NumLabel != null)
        {
            NumLabel.text = num.ToString();
        }
        if (IconTexture != null && !string.IsNullOrEmpty(icon))
        {
            IconTexture.mainTexture = GameAssetCache.LoadTexture(icon, true);
        }
        if (SideSprite != null)
        {
            SideSprite.spriteName = spriteIcon;
        }
        gameObject.SetActive(true);
        transform.localPosition = FromPos;
        _Time = 0f;
        State = ETweenPosLabel.To;
    }

    void Update()
    {
        if (State == ETweenPosLabel.None)
        {
            return;
        }
        _Time += Time.deltaTime;
        switch (State)
        {
            case ETweenPosLabel.To:
                transform.localPosition = Vector3.Lerp(FromPos, ToPos, TweenTime > 0f ? _Time / TweenTime : 1f);
                if (_Time >= TweenTime)
                {
                    NextState(ETweenPosLabel.PlayContext);
                }
                break;
            case ETweenPosLabel.PlayContext:
                if (_Time >= ShowTime)
                {
                    NextState(ETweenPosLabel.Back);
                }
                break;
            case ETweenPosLabel.Back:
                transform.localPosition = Vector3.Lerp(ToPos, FromPos, TweenTime > 0f ? _Time / TweenTime : 1f);
                if (_Time >= TweenTime)
                {
                    NextState(ETweenPosLabel.None);
                    gameObject.SetActive(false);
                }
                break;
        }
    }

    void NextState(ETweenPosLabel state)
    {
        State = state;
        _Time = 0f;
    }
}
