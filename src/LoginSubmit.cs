/*
 * Submit panel with username and password inputs; the submit button only logs, and
 * LoginGameSuccess reloads the Login scene.
 */
using UnityEngine;

public class LoginSubmit : MonoBehaviour {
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
        Debug.Log("往服务器发消息");
      
    }

    void LoginGameSuccess()
    {
        Application.LoadLevel("Login");
    }
}
