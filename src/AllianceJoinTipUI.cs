/*
 * Shows a tip panel with a join button whose text depends on whether it was opened as the main
 * button. Clicking the button destroys the panel, and when it is not the main button it also opens
 * the recommended-alliance window. While enabled, the panel registers OnCloseBtn with the Android
 * back button manager.
 */
using UnityEngine;
using net_pb;

public class AllianceJoinTipUI : ComponentBase
{
    public GameObject EffectObj;

    public UILabel JoinBtnLabel;
    private bool _isMainBtn = false;

    public static AllianceJoinTipUI Instance;

    private void Awake()
    {
        // Instance points at whichever panel ran Awake last.
        Instance = this;
    }

    void Start()
    {
        
    }

    public void InitAllianceTipUI(bool isMainBtn = false)
    {
        _isMainBtn = isMainBtn;
        if (isMainBtn)
        {
            JoinBtnLabel.text = ExlDataMgr.GetText(1072);
        }
        else
        {
            JoinBtnLabel.text = ExlDataMgr.GetText(1465);
        }
    }

    public void OnClickJoinBtn()
    {
        if (_isMainBtn)
        {
            OnCloseBtn();
        }
        else
        {
            OnCloseBtn();
            WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceJoinRecommendUI");
        }   
    }

    public void TweenPosFinish()
    {
    }

    public void OnCloseBtn()
    {
        Destroy(gameObject);
    }

    void OnEnable()
    {
        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PushUI(this, OnCloseBtn);
        }
    }

    void OnDisable()
    {
        if (Game.AndroidBackBtnMgr != null)
        {
            // Destroy in OnCloseBtn disables the object first, so this pop pairs with the push
            // made in OnEnable.
            Game.AndroidBackBtnMgr.PopUI();
        }
    }
}
