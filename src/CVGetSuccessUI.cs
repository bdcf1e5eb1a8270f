/*
 * Shows a newly obtained carrier captain from its CVData row and runs an open, hold, close
 * sequence of tweens. Enabling plays a fade and scale-in; when the scale tween ends it calls
 * PlayClose by name, which either hands control to the guide or schedules a 5 second hold before
 * fading and scaling out, after which the scale tween calls Close to destroy the object. The Scale
 * field blocks OnClickClose while opening and once closing has begun; otherwise a click starts the
 * fade-out at once.
 */
using UnityEngine;

/// <summary>
/// 舰长获得成功界面
/// </summary>
public class CVGetSuccessUI : MonoBehaviour {

    public UILabel CVName;
    public UISprite CVPinZhiSpr;
    public UISprite CVPinZhiBg;
    public UITexture CVHeadTexture;
    public MeshRenderer CVHeadMesh;
    public UITexture CVCountryIcon;

    public TweenAlpha Ta;
    public TweenAlpha Ta2;
    public TweenAlpha Ta3;

    public TweenScale Ts;

    public GameObject TxAnimation;

    bool Scale;
    //大头像路径
    private string headpath;


    /// <summary>
    /// Set in Awake to the most recently awakened instance, giving other code a static handle.
    /// </summary>
    public static CVGetSuccessUI Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 当物体启动时调用
    /// </summary>
    void OnEnable()
    {
        // The opening animation runs on every enable, not only the first.
        PlayTween();
    }

	void Start () {
	}

    public void Init(ExlRow line)
    {
        if (line != null)
        {
            CVName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_CVData.CVName).ToString());

            // Quality drives the sprite, the name color and the background color together.
            int lv = (int)line.GetRowField(ExlField_CVData.CVQuality);
            SetLv(lv);
            CVName.color = Game.DockMgr.GetQualityColor(lv);
            CVPinZhiBg.color = AirItemList.GetqualityLineIcon(lv);
            headpath = line.GetRowField(ExlField_CVData.BodyRes).ToString();
            CVHeadTexture.mainTexture = GameAssetCache.LoadTexture(headpath,true,true,true);
            // The mesh uses the same body image through a material built with the named shader.
            CVHeadMesh.material = Singleton<MaterialMgr>.Instance.ObtainTextureMaterial(headpath, true, "Unlit/Transparent Colored Hui");
            int countryID = (int)line.GetRowField(ExlField_CVData.CVCountry);
            CVCountryIcon.mainTexture = ExlField_CVData.GetCountryBanner(countryID);
        }
    }

    /// <summary>
    /// 提交成功关闭按钮
    /// </summary>
    public void OnClickClose()
    {
        // Ignored while Scale is set: during the opening and after closing has started.
        if (Scale)
        {
            return;
        }
        // CloseLight hides the effect object and sets Scale, so repeated clicks do nothing.
        CloseLight();
        // When the scale-out ends, Close is called on this object by name.
        Ts.callWhenFinished = "Close";
        Ts.eventReceiver = gameObject;
        Ta.from = 1f;
        Ta.to = 0f;
        Ta.duration = 0.5f;
        Ta.delay = 0f;
        Ta.ResetToBeginning();
        Ta.PlayForward();

        Ta2.from = 1f;
        Ta2.to = 0f;
        Ta2.duration = 0.5f;
        Ta2.delay = 0f;
        Ta2.ResetToBeginning();
        Ta2.PlayForward();

        Ta3.from = 1f;
        Ta3.to = 0f;
        Ta3.duration = 0.5f;
        Ta3.delay = 0f;
        Ta3.ResetToBeginning();
        Ta3.PlayForward();

        Ts.delay = 0f;
        Ts.from = Vector3.one;
        Ts.to = Vector3.zero;
        Ts.duration = 0.5f;
        Ts.ResetToBeginning();
        Ts.PlayForward();
    }
    /// <summary>
    /// 根据舰长品质获取相应的质量麦星图
    /// </summary>
    /// <param name="lv"></param>
    private void SetLv(int lv)
    {
        // Only qualities 2 to 5 set a sprite; any other value leaves the current sprite name.
        if (lv == 2)
        {
            CVPinZhiSpr.spriteName = "TY-pinzhi_C";
        }
        if (lv == 3)
        {
            CVPinZhiSpr.spriteName = "TY-pinzhi_B";
        }
        if (lv == 4)
        {
            CVPinZhiSpr.spriteName = "TY-pinzhi_A";
        }
        if (lv == 5)
        {
            CVPinZhiSpr.spriteName = "TY-pinzhi_S";
        }
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    private void PlayTween()
    {
        Scale = true;
        Ta.from = 0f;
        Ta.to = 1f;
        Ta.duration = 0.5f;
        Ts.from = Vector3.zero;
        Ts.to = Vector3.one;
        Ts.duration = 0.5f;
        // The opening scale tween ends by calling PlayClose by name on this object.
        Ts.callWhenFinished = "PlayClose";
        Ts.eventReceiver = gameObject;


        Ta.ResetToBeginning();
        Ts.ResetToBeginning();
        Ta.PlayForward();
        Ts.PlayForward();

        Ta2.from = 0f;
        Ta2.to = 1f;
        Ta2.duration = 0.3f;
        Ta2.delay = 0f;
        Ta2.ResetToBeginning();
        Ta2.PlayForward();

        Ta3.from = 0f;
        Ta3.to = 1f;
        Ta3.duration = 0.3f;
        Ta3.delay = 0f;
        Ta3.ResetToBeginning();
        Ta3.PlayForward();
    }

    /// <summary>
    /// 播放关闭
    /// </summary>
    private void PlayClose()
    {
        // While UIGuideMgr.gettype() is true, the panel stays open and control passes to
        // Game.C2CGuide; closing then waits for OnClickClose.
        if (UIGuideMgr.gettype()) 
        {
            Scale = false;
            Game.C2CGuide();
            return;
        }
        Scale = false;
        Ts.callWhenFinished = "Close";
        Ts.eventReceiver = gameObject;


        Ta.from = 1f;
        Ta.to = 0f;
        Ta.duration = 0.5f;
        // The five second delay holds the panel before fading; only Ta and Ta2 fade here, and Ta3
        // is faded only by OnClickClose.
        Ta.delay = 5f;
        Ta.ResetToBeginning();
        Ta.PlayForward();

        Ta2.from = 1f;
        Ta2.to = 0f;
        Ta2.duration = 0.5f;
        Ta2.delay = 5f;
        Ta2.ResetToBeginning();
        Ta2.PlayForward();

        Ts.delay = 5f;
        Ts.from = Vector3.one;
        Ts.to = Vector3.zero;
        Ts.duration = 0.5f;
        Ts.ResetToBeginning();
        Ts.PlayForward();

        // CloseLight runs when the fade starts, blocking clicks for the rest of the close.
        Invoke("CloseLight", 5f);
    }

    private void CloseLight()
    {
        Scale = true;
        TxAnimation.SetActive(false);
    }
    
    private void Close()
    {
        // Destroy takes effect at the end of the frame, so C2CGuide still runs after it.
        Destroy(gameObject);
        Game.C2CGuide();
    }
}
