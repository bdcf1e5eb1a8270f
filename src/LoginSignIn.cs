/*
 * Sign-in panel with username and password inputs; the submit button opens the LoginSubmit window,
 * and LoginGameSuccess reloads the Login scene.
 */
using UnityEngine;

public class LoginSignIn : MonoBehaviour {

    public UIInput InputUserName;
    public UIInput InputPwd;
	void OnEnable () {
	
	}
	
	void OnDisable () {
	
	}
	
	
	void Start () {
        
	}
	
	
	void Update () {
	
	}

    public void ClickSubmitBtn()
    {
        WorldUIMain.Instance.OpenUIWindowBase("Prefabs/LoginPrefab/LoginSubmit", 0);
    }

    public void ClickLoginBtn()
    {
        Debug.Log("往服务器发消息");
    }

    void LoginGameSuccess()
    {
        Application.LoadLevel("Login");
    }
}
