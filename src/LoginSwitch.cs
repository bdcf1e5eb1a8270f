/*
 * Account switch panel whose buttons depend on Game.IsBind. Unbound accounts see a warning before
 * signing in; bound accounts have the create-account button hidden and sign out straight away.
 */
using UnityEngine;

public class LoginSwitch : MonoBehaviour
{

    public UIButton CreatAccountBtn;
    public UIButton SignBtn;
    public UILabel SignBtnLab;

    void Start()
    {
        InitLoginSwitch();
    }

    void InitLoginSwitch()
    {
        if (Singleton<Game>.Instance.IsBind == 0)
        {
            SignBtnLab.text = ExlDataMgr.GetText(3104);
        }
        else
        {
            CreatAccountBtn.gameObject.SetActive(false);
            SignBtn.transform.localPosition = new Vector3(0, -95, 0);
            SignBtnLab.text = ExlDataMgr.GetText(3113);
        }
    }

	void Update () {
	
	}

    public void ClickCreatAccountBtn()
    {
        WorldUIMain.Instance.OpenUIWindowBase("Prefabs/LoginPrefab/LoginSubmit", 0);
    }

    public void ClickSignBtn()
    {
        if (Singleton<Game>.Instance.IsBind == 0)
        {
            WorldUIMain.Instance.OpenUIWindowBase("Prefabs/LoginPrefab/LoginWarning", 0);
        }
        else
        {
            // Signing out resets the entered flag and local data, reinitializes Game and sends
            // logout; the Login scene is loaded last.
            Singleton<Game>.Instance._EnterGamed = false;
            Singleton<Game>.Instance.ClearLocalData();
            System.GC.Collect();
            Singleton<Game>.Instance.InitGame();
            GameSendMsg.LoginOut();
            Application.LoadLevel("Login");
        }
    }
}
