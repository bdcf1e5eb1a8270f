/*
 * Shows a popup for one owned plane, filled from the AirPlane table, and runs it through a timed
 * open-and-close cycle driven by NGUI tweens. OnEnable resets state and points the scale tween's
 * finish callback at PlayClose. InitAirEffect's opening tween scales and fades the popup in over
 * 0.5 s, then hands off to PlayClose. PlayClose queues a fade-out after 5 s, and the end of that
 * fade calls Close, which destroys the object. PressDown lets the player cut this short, and the
 * Scale and closing flags decide when a press is honored.
 */
using UnityEngine;
using net_pb;


public class AirEffect : MonoBehaviour
{
    public UITexture PlaneIcon;
    public TweenAlpha Ta;
    public TweenAlpha Ta2;
    public TweenScale Ts;

    public UISprite Bg;
    public UILabel Level;
    public UISprite Class;
    public UILabel PlaneName;
    public UIPanel Back;
    public GameObject Light;
    /// <summary>
    /// True while presses should be ignored. It is set during the opening tween, cleared by
    /// PlayClose, and set again by CloseLight once the light is hidden.
    /// </summary>
    bool Scale;
    /// <summary>
    /// Set by PressDown2 so that a second press cannot restart the close tweens.
    /// </summary>
    bool closing = false;
   
    /// <summary>
    /// Holds the most recently enabled instance; InitAwake overwrites it on every enable.
    /// </summary>
    public static AirEffect Instance;
    
	/// <summary>
	/// Runs on each enable, so a reused popup starts from the opening state. NGUI sends the
	/// callWhenFinished message by name to eventReceiver, which is how the end of the opening scale
	/// tween reaches PlayClose.
	/// </summary>
	void InitAwake() 
	{
        Instance = this;
        closing = false;
        Scale = true;
        Ts.callWhenFinished = "PlayClose";
        Ts.eventReceiver = gameObject;
    }
    void OnEnable() 
    {
        InitAwake();
    }

    /// <summary>
    /// Fills the labels, icon and star row from the AirPlane row for air.info.plane_id. If that row
    /// is missing, the widgets keep their previous content, but the tweens still run. During guide
    /// steps 24 or 25 the popup is destroyed before any tween starts.
    /// </summary>
    public void InitAirEffect(PBHavePlaneInfo air)
    {
        ExlRow row = ExlDataMgr.AirPlane.GetRowById(air.info.plane_id);
        if (row != null)
        {
            PlaneIcon.mainTexture = GameAssetCache.LoadTexture(ExlField_AirPlane.GetRes(air.info.plane_id), true, true, true);
            // These four plane ids get a fixed icon offset.
            if (air.info.plane_id == 23022 || air.info.plane_id == 23023 || air.info.plane_id == 23024 || air.info.plane_id == 23025)
            {
                PlaneIcon.gameObject.transform.localPosition = new Vector3(60f, 40f, 0f);
            }
            PlaneName.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_AirPlane.PlaneName).ToString());
            Level.text = ExlDataMgr.GetText(2147) + air.info.level;

            Level.color = AirItemList.GetqualityLineIcon((int)row.GetRowField(ExlField_AirPlane.PlaneQuality));
            Class.spriteName = Game.DockMgr.GetqualityIcon((int)row.GetRowField(ExlField_AirPlane.PlaneQuality));
            Class.gameObject.SetActive(false);

            int rankStar = (int)row.GetRowField(ExlField_AirPlane.PlaneStart);
            // Builds the star row under Bg, 74.5 units below its centre, at 0.8 scale.
            PlaneStarsManager.AddPlanStars(rankStar, 6, Bg.gameObject, new Vector2(0f, -74.5f),0.8f, PlaneStarsManager.AlignType.Center);
            Bg.color = AirItemList.GetqualityLineIcon((int)row.GetRowField(ExlField_AirPlane.PlaneQuality));
           
        }
        if (UIGuideMgr.gettype() && UIGuideMgr.Instance != null)
        {
            if (UIGuideMgr.Instance.GuideId == 24 || UIGuideMgr.Instance.GuideId == 25)
            {
                GameObject.Destroy(gameObject);
                return;
            }
        }

        PlayTween();
        // In guide step 23, before detail 120, the guide is moved on to detail 122.
        if  (UIGuideMgr.Instance!=null && UIGuideMgr.Instance.GuideId == 23 && UIGuideMgr.Instance.GuidetailID < 120)
        {
            UIGuideMgr.Instance.isShowMM = false;
            UIGuideMgr.Instance.judgeType(23, 122);
        }
    }

    /// <summary>
    /// Sets all three tweens back to their fade-in values before playing, because PlayClose and
    /// PressDown2 leave them configured for fading out.
    /// </summary>
    void PlayTween()
    {
        GameDebug.Log(Ts.callWhenFinished, "MyDebug=");
        GameDebug.Log("展开领取动画", "MyDebug=");
        Scale = true;
        Ta.from = 0;
        Ta.to = 1;
        Ta.duration = 0.5f;
        Ts.from = Vector3.zero;
        Ts.to = Vector3.one;
        Ts.duration = 0.5f;
        Ta.ResetToBeginning();
        Ts.ResetToBeginning();
        //展开时的动画
        Ta.PlayForward();
        Ts.PlayForward();

        Ta2.from = 0f;
        Ta2.to = 1.0f;
        Ta2.duration = 0.3f;
        Ta2.delay = 0f;
        Ta2.ResetToBeginning();
        Ta2.PlayForward();
        if (Ts.enabled == false)
        {
            Ts.enabled = true;
        }
    }
    public void waitForAsecond()
    {
        
    }
    public void PlayClose()
    {
        // The opening has finished, so presses are accepted from here on. In guide step 23 the
        // popup stays open with its panel depth raised, and no auto-close is scheduled.
        Scale = false;
        if (UIGuideMgr.gettype() && UIGuideMgr.Instance.GuideId == 23)
        {
            Back.depth = 334;
            return;
        }
        GameDebug.Log("自动关闭动画", "MyDebug=");
        Ta.from = 1;
        Ta.to = 0;
        Ta.duration = 0.5f;
        // All three tweens wait 5 s, and CloseLight is invoked at that same moment, so the popup
        // stays fully visible that long before fading for 0.5 s.
        Ta.delay = 5f;
        Ta.ResetToBeginning();
        Ta.PlayForward();

        Ta2.from = 1;
        Ta2.to = 0;
        Ta2.duration = 0.5f;
        Ta2.delay = 5f;
        Ta2.ResetToBeginning();
        Ta2.PlayForward();

        Ts.delay = 5f;
        // Swaps the finish callback from PlayClose to Close, so finishing this fade-out destroys
        // the popup instead of looping back.
        Ts.callWhenFinished = "Close";
        Ts.eventReceiver = gameObject;
        Ts.from = Vector3.one;
        Ts.to = Vector3.zero;
        Ts.duration = 0.5f;
        Ts.ResetToBeginning();
        Ts.PlayForward();
        Invoke("CloseLight", 5f);
    }
    private void CloseLight()
    {
        Scale = true;
        Light.SetActive(false);
    }
    /// <summary>
    /// Unity defers Destroy to the end of the frame, so the guide check and log below still run.
    /// </summary>
    public void Close()
    {
        if (UIGuideMgr.Instance != null)
        {
            UIGuideMgr.Instance.SetBoxFalse();
        }
        GameObject.Destroy(gameObject);
        if (UIGuideMgr.Instance != null&&UIGuideMgr.Instance.GuideId==23)
        {
            Game.C2CGuide();
        }
        GameDebug.Log("发送完毕消息", "MyDebug=");
    }
    public void PressDown()
    {
        // Presses are ignored during the opening tween and after CloseLight, which includes the
        // whole 5 s auto-close fade.
        if (Scale==true)
        {
            return;
        }
        PressDown2();
    }
    public void PressDown2()
    {
        if (closing)
        {
            return;
        }
        GameDebug.Log("按下关闭动画", "MyDebug=");
        // Hides the light at once and sets Scale, so PressDown rejects any later presses.
        CloseLight();
        Ta.from = 1;
        Ta.to = 0;
        Ta.duration = 0.5f;
        Ta.delay = 0f;
        Ta.ResetToBeginning();
        Ta.PlayForward();    

        Ta2.from = 1;
        Ta2.to = 0;
        Ta2.duration = 0.5f;
        Ta2.delay = 0f;
        Ta2.ResetToBeginning();
        Ta2.PlayForward();
       
        // Plays the same fade-out as PlayClose, but with no delay.
        Ts.delay = 0f;
        Ts.from = Vector3.one;
        Ts.to = Vector3.zero;
        Ts.duration = 0.5f;
        Ts.callWhenFinished = "Close";
        Ts.eventReceiver = gameObject;
        Ts.ResetToBeginning();
        Ts.PlayForward();
        closing = true;
    }
}
