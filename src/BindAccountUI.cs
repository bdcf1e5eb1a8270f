/*
 * Account binding window: three buttons each forward to a binding call on the SDK wrapper
 * singleton, and a fourth closes the current window base. The lifecycle methods are empty.
 */
using UnityEngine;

public class BindAccountUI : MonoBehaviour {

	void Awake ()
    {
	
	}

    void OnEnable()
    {
    }
    void OnDisable()
    {
    }

	void Update ()
    {
	
	}

    public void ClickGooglePlus()
    {
        FunPlus_SDK.Instance.bindGoogle();
    }

    public void ClickFacebook()
    {
        FunPlus_SDK.Instance.bindFacebook();
    }

    public void ClickEmail()
    {
        FunPlus_SDK.Instance.bindEmail();
    }

    public void ClickCloseBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }
}
