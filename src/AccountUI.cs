/*
 * Account window that asks the server for bind status each time it is enabled. OnEnable subscribes
 * setBindBtnState to the game's bind-account event, opens a loading overlay and sends the
 * bind-info request. The reply closes the overlay and sets the bind button. OnDisable
 * unsubscribes, so a hidden window ignores replies.
 */
using UnityEngine;

public class AccountUI : MonoBehaviour {

    public UIButton bindBtn;

    void OnEnable()
    {
        Singleton<Game>.Instance.OnBindAccountEvent += setBindBtnState;
        LittleLoading.Open(999f);
        GameSendMsg.C2SGetBindInfo();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnBindAccountEvent -= setBindBtnState;
    }

    void Start()
    {
    }

    /// <summary>
    /// A positive value disables the bind button and zero enables it. A negative value closes the
    /// window. The overlay is closed in every case, even when bindBtn is unassigned and the value
    /// is otherwise ignored.
    /// </summary>
    public void setBindBtnState(int isBind)
    {
        LittleLoading.Close();
        if (bindBtn != null)
        {
            if (isBind > 0)
            {
                bindBtn.isEnabled = false;
            }
            else if (isBind == 0)
            {
                bindBtn.isEnabled = true;
            }
            else if (isBind < 0)
            {
                ClickCloseBtn();
            }
        }
    }

    public void ClickBindAccount()
    {
        WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/AccountUI_bing", false);
    }

    public void ClickSwitchAccount()
    {
        Debug.Log("点击切换");
        FunPlus_SDK.Instance.logout();
    }
    public void ClickNewGame()
    {
        FunPlus_SDK.Instance.OpenHelpShift();
    }

    public void ClickCloseBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }

}
