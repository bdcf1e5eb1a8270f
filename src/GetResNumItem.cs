/*
 * Shows one floating "+amount" or "-amount" label for a resource type and slides it up or down
 * over one second. Init picks the layout for the type, sets the text and color from isUp, and
 * starts the tween. OnTPFinish then hides the item, sets CanUse and schedules FinishClose, which
 * destroys the object only if it is active again 3 s later.
 */
using UnityEngine;

public class GetResNumItem : MonoBehaviour {
    public GameObject ResObj;
    public UILabel ResCount;
    public GameObject GoldDouboObj;
    public UILabel GoldDouboCount;
    public UITexture ResIcon;
    public UISprite ResArrow;
    public TweenAlpha TA;
    public TweenPosition TP;
    /// <summary>
    /// Last type laid out. It starts at 0, so the first Init with a type from 1 to 5 always sets
    /// the layout.
    /// </summary>
    int _resType;
    string resIconPath = "Textures/CommonIcons/";
    string resChipIconPath = "Textures/Item/";
    /// <summary>
    /// Label colors for types 1–3; types 4 and 5 use Color.green and Color.red instead.
    /// </summary>
    Color curGreen = new Color(59f / 255f, 251f / 255f, 0f / 255f);
    Color curRed = new Color(255f / 255f, 58f / 255f, 58f / 255f);
    /// <summary>
    /// Tween x and the two y ends, set per type. The up tween runs from fromPosY to toPosY, and the
    /// down tween runs the reverse.
    /// </summary>
    float posX;
    float fromPosY;
    float toPosY;
    bool _canUse = false;
    public bool CanUse
    {
        get
        {
            return _canUse;
        }
    }
    void Start() {
       
    }
    public void InitNull() {
        SetGoActive(false);
    }
    public void Init(int type, long count, bool isUp)
    {
        // Drops any pending FinishClose from an earlier show, then hides the item and clears both
        // labels before reconfiguring it.
        _canUse = false;
        CancelInvoke("FinishClose");
        SetGoActive(false);
        ResCount.text = string.Empty;
        GoldDouboCount.text = string.Empty;
        // Layout is rebuilt only when the type changes. A type outside 1–5 keeps the previous
        // layout and icon.
        if (_resType != type)
        {
            _resType = type;
            // Types 1–3 share the resource row and differ only in x (-10, 78, 162), moving between
            // y -128 and -70. Types 4 and 5 use the coin panel with their own icon and move
            // between 0 and 100.
            if (_resType == 1)
            {
                ResObj.SetActive(true);
                GoldDouboObj.SetActive(false);
                posX = -10f;
                fromPosY = -128f;
                toPosY = -70f;
            }
            else if (_resType == 2)
            {
                ResObj.SetActive(true);
                GoldDouboObj.SetActive(false);
                posX = 78f;
                fromPosY = -128f;
                toPosY = -70f;
            }
            else if (_resType == 3)
            {
                ResObj.SetActive(true);
                GoldDouboObj.SetActive(false);
                posX = 162f;
                fromPosY = -128f;
                toPosY = -70f;
            }
            else if (_resType == 4)
            {
                ResObj.SetActive(false);
                GoldDouboObj.SetActive(true);
                ResIcon.mainTexture = GameAssetCache.LoadTexture(resIconPath + "ANicom-jinbi", true, true, true);
                posX = 0;
                fromPosY = 0f;
                toPosY = 100f;
            }
            else if (_resType == 5)
            {
                ResObj.SetActive(false);
                GoldDouboObj.SetActive(true);
                ResIcon.mainTexture = GameAssetCache.LoadTexture(resChipIconPath + "ICON-DJ-dubobi", true, true, true);
                posX = 0;
                fromPosY = 0f;
                toPosY = 100f;
            }
        }
        // The sign comes from isUp, not from count, because only the magnitude of count is shown.
        // Init(2, -500, false) shows "-" plus the formatted 500 in red and slides from (78, -70)
        // down to (78, -128).
        if (isUp)
        {
            SetGoActive(true);
            if (_resType == 4 || _resType == 5)
            {
                GoldDouboCount.text = "+" + GameCoinUtil.ToQianFenHaoString((long)Mathf.Abs(count));
                GoldDouboCount.color = Color.green;
                ResArrow.spriteName = "TY-xiaolvjiantou";
            }
            else
            {
                ResCount.text = "+" + GameCoinUtil.ToQianFenHaoString((long)Mathf.Abs(count));
                ResCount.color = curGreen;
            }
            AddTweenBegin();
        }
        else
        {
            SetGoActive(true);
            if (_resType == 4 || _resType == 5)
            {
                GoldDouboCount.text = "-" + GameCoinUtil.ToQianFenHaoString((long)Mathf.Abs(count));
                GoldDouboCount.color = Color.red;
                ResArrow.spriteName = "TY-xiaohongjiantou";
            }
            else
            {
                ResCount.text = "-" + GameCoinUtil.ToQianFenHaoString((long)Mathf.Abs(count));
                ResCount.color = curRed;
            }
            CutDownTweenBegin();
        }
    }

     /// <summary>
     /// Both tweens reuse TP: each sets the ends and a 1 s duration, registers OnTPFinish, rewinds
     /// and plays forward.
     /// </summary>
     void AddTweenBegin() {
        TP.from = new Vector3(posX, fromPosY, 0);
        TP.to = new Vector3(posX, toPosY, 0);
        TP.duration = 1.0f;
        TP.SetOnFinished(new EventDelegate(OnTPFinish));
        TP.ResetToBeginning ();
        TP.PlayForward();
    }
    /// <summary>
    /// Same setup in reverse: the tween starts at the high y and ends at the low y.
    /// </summary>
    void CutDownTweenBegin() {
        TP.from = new Vector3(posX, toPosY, 0);
        TP.to = new Vector3(posX, fromPosY, 0);
        TP.duration = 1.0f;
        TP.SetOnFinished(new EventDelegate(OnTPFinish));
        TP.ResetToBeginning();
        TP.PlayForward();
    }
    void OnTPFinish() {
        // CanUse becomes true only here, after the tween ends; Init sets it back to false. Only
        // ResCount is cleared here, and Init clears both labels.
        _canUse = true;
        SetGoActive(false);
        ResCount.text = string.Empty;
        // Destroy runs only if the item is still active after 3 s; Init cancels it when the item is
        // picked again, and an idle hidden item stays pooled.
        Invoke("FinishClose", 3.0f);
    }
    void FinishClose() {
        if (gameObject.activeSelf) {
            Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// Calls SetActive only when the state actually differs.
    /// </summary>
    public void SetGoActive(bool active) {
        if (gameObject.activeSelf != active) {
            gameObject.SetActive(active);
        }
    }
}
