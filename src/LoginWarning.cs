/*
 * Warning window whose login button opens the LoginSignIn window.
 */
using UnityEngine;

public class LoginWarning : MonoBehaviour {

	void Start () {
	
	}
	
	
	void Update () {
	
	}

    public void ClickLoginBtn()
    {
        WorldUIMain.Instance.OpenUIWindowBase("Prefabs/LoginPrefab/LoginSignIn", 0);
    }
}
