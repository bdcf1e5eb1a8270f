/*
 * Shows a single error popup on the MyUI layer that scales open vertically, then scales shut and
 * destroys itself. Both entry points share the static ErrorObj. InitErrorBoxMild shows a
 * self-closing message that DisplayTweenOver closes after DisplayTime seconds. InitErrorBox shows
 * a box that stays until ClickOther runs, and registers it with the Android back-button stack
 * unless it is locked. Whichever prefab was instantiated first is reused by later calls until
 * TweenOver destroys it.
 */
using UnityEngine;

public class ErrorBox: ComponentBase
{
    public UILabel ErrorLab;

    public UIPanel BackPanel;

    private bool Clickothered;


    /// <summary>
    /// Seconds a self-clearing box stays open; Start replaces the 1.5 default with the second
    /// argument of game config row 86.
    /// </summary>
    private float DisplayTime = 1.5f;

    /// <summary>
    /// Static so the value set by an Init call is visible to the new instance's Start, which reads
    /// it in ChangPanel; Start runs once, so later calls on an existing box leave its depth
    /// unchanged.
    /// </summary>
    static bool ThisChangDepth;

    private static GameObject ErrorObj;

    private static TweenPosition TP;

    public bool IsOneselfClear = true;

    /// <summary>
    /// While true, ClickOther does nothing and no back-button entry is pushed; the next Init call
    /// without the lock clears it.
    /// </summary>
    private static bool _needLock = false;

    void Start()
    {
        ChangPanel();
        DisplayTime = float.Parse(ExlField_GameConfig.GetArg2(86));
    }

    public void SetErrorLab(string errorDesc)
    {
        ErrorLab.text = errorDesc;
    }

    public static void InitErrorBoxMild(string messageTo, bool ChangDepth = false)
    {
        ErrorBox.ThisChangDepth = ChangDepth;
        _needLock = false;

        if (ErrorObj == null)
        {
            GameObject MyUICameraObj = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
            GameObject ErrorMild = (GameObject)GameAssetCache.LoadPrefab("Prefabs/TipBox/ErrorTipMild", false, true);
            ErrorObj = NGUITools.AddChild(MyUICameraObj, ErrorMild);
            ErrorObj.transform.localPosition = ErrorMild.transform.localPosition;
        }
        else
        {
            ErrorObj.SetActive(true);
        }
        ErrorBox item = ErrorObj.GetComponent<ErrorBox>();
        item.SetErrorLab(messageTo);
        item.IsOneselfClear = true;
        item.DisplayTweenScale();
    }

    public static void InitErrorBox(string errorDesc, bool ChangDepth = false , bool needLock = false)
    {
        ErrorBox.ThisChangDepth = ChangDepth;
        // Computed before _needLock is overwritten. It is true when a visible, unlocked,
        // non-self-clearing box that has not been dismissed is already showing. That box already
        // holds a back-button entry, so pushing again would add a duplicate.
        bool alreadyPushed = ErrorObj != null && ErrorObj.activeSelf && !_needLock
            && !ErrorObj.GetComponent<ErrorBox>().IsOneselfClear && !ErrorObj.GetComponent<ErrorBox>().Clickothered;
        _needLock = needLock;
        if (ErrorObj == null)
        {
            GameObject MyUICameraObj = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
            GameObject ErrorPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/TipBox/ErrorBox", false, true);
            ErrorObj = NGUITools.AddChild(MyUICameraObj, ErrorPrefab);
            ErrorObj.transform.localPosition = ErrorPrefab.transform.localPosition;
        }
        else
        {
            ErrorObj.SetActive(true);
        }
        ErrorBox item = ErrorObj.GetComponent<ErrorBox>();
        item.SetErrorLab(errorDesc);
        // Cancels an auto-close still pending from an earlier mild message, since this box must
        // stay until dismissed.
        item.CancelInvoke("ClickOther");
        item.IsOneselfClear = false;

        if (!_needLock && !alreadyPushed && Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PushUI(ErrorObj.GetComponent<ComponentBase>(), item.ClickOther);
        }
        
        item.DisplayTweenScale();
    }

    /// <summary>
    /// Pops the back-button entry only for boxes that were pushed. It then tweens the Y scale to 0,
    /// and TweenOver destroys the object when the tween finishes.
    /// </summary>
    public void ClickOther()
    {
        if (_needLock)
            return;
        if (!IsOneselfClear && Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PopUI();
        }
        Clickothered = true;

        TweenScale item = gameObject.GetComponent<TweenScale>();
        item.from = gameObject.transform.localScale;
        item.to = new Vector3(gameObject.transform.localScale.x, 0, gameObject.transform.localScale.z);
        item.callWhenFinished = "TweenOver";
        item.eventReceiver = gameObject;
        item.ResetToBeginning();
        item.PlayForward();

        return;
    }


    void DisplayTweenScale()
    {
        //-----缩放弹出效果-----
        TweenScale item = gameObject.GetComponent<TweenScale>();
        item.from = gameObject.transform.localScale;
        item.to = new Vector3(gameObject.transform.localScale.x, 1, gameObject.transform.localScale.z);
        item.callWhenFinished = "DisplayTweenOver";
        item.eventReceiver = gameObject;
        item.ResetToBeginning();
        item.PlayForward();
    }

    public void DisplayTweenOver()
    {
        if (!IsOneselfClear)
            return;
        // Only self-clearing boxes get this delayed ClickOther, which starts the closing tween.
        Invoke("ClickOther", DisplayTime);
    }

    public void TweenOver()
    {
        Destroy(gameObject);
    }
    void ChangPanel()
    {
        // The background panel is always one below the box's own panel so it draws behind it;
        // ChangDepth selects the pair 20/19 instead of 400/399.
        if (ErrorBox.ThisChangDepth)
        {
            gameObject.GetComponent<UIPanel>().depth = 20;
            BackPanel.depth = 19;
        }
        else
        {
            gameObject.GetComponent<UIPanel>().depth = 400;
            BackPanel.depth = 399;
        }
    }
}
