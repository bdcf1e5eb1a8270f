/*
 * Login panel of the login scene: it sets the device identity, starts SDK or device-code login,
 * and switches between four sub-panels. Server events drive it: a login reply either enters a
 * server or shows the enter panel. An IP/port reply connects to the login server or, in test mode,
 * shows the address for editing. A session success sends the auth request. In test mode a repeated
 * device login reconnects and sets LoginMain.isClickAgain, so LoginMain sends the login itself
 * after the version check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using net_pb;

public class LoginUI : MonoBehaviour
{
    public UIInput UserNameLabValue;
    public UIInput ServerLabValue;
    public UIInput UserNameValue;
    public UIInput PasswordValue;
    public GameObject LoginSwitchRegisterUI;
    public GameObject LoginEnterGameUI;
    public GameObject LoginSelectServerUI;
    public UIInput DeviceTestValue;
    public UIInput IpPortInput;
    public GameObject EnterGameBtn;
    public GameObject EnterGameByInputBtn;
    public GameObject LoginDeviceTestUI;
    public LoginMain MainLogin;
    public UISprite BiaoshiSpr;

    bool isOnClickLogin;

    int platform;
    int TestLoginState;

    /// <summary>
    /// Device type and username persist in PlayerPrefs across runs.
    /// </summary>
    public string PlayerDeviceType
    {
        get
        {
            return PlayerPrefs.GetString("DeviceType");
        }
        set
        {
            PlayerPrefs.SetString("DeviceType", value);
        }
    }

    public string PlayerPrefsUsername
    {
        get
        {
            return PlayerPrefs.GetString("LoginUserName");
        }
        set
        {
            PlayerPrefs.SetString("LoginUserName", value);
        }
    }

    string loginPassword = string.Empty;

    /// <summary>
    /// The password is kept only in memory; the setter also deletes any stored LoginPassword key.
    /// </summary>
    public string PlayerPrefsPassWord
    {
        get
        {
            return loginPassword;
        }
        set
        {
            loginPassword = value;
            PlayerPrefs.DeleteKey("LoginPassword");
        }
    }

    /// <summary>
    /// Mirrored by OnDisable, so Game stops calling these handlers once the panel is disabled.
    /// </summary>
    void OnEnable()
    {
        Game.Instance.LoginGameLaterEvent += LoginGameLater;
        Game.Instance.GetIpPortLater += GetIpPortLater;
        Game.Instance.OnS2CLoginFailEvent += S2CLoginFail;
        Game.Instance.CreatSessionSuccess += SessionSuccess;
    }

    void OnDisable()
    {
        Game.Instance.LoginGameLaterEvent -= LoginGameLater;
        Game.Instance.GetIpPortLater -= GetIpPortLater;
        Game.Instance.OnS2CLoginFailEvent -= S2CLoginFail;
        Game.Instance.CreatSessionSuccess -= SessionSuccess;
    }

    void Awake()
    {
        // TestLogin 0 hides the device test panel; any other value shows it.
        TestLoginState = Singleton<GamePlayerConfig>.Instance.GetInteger("TestLogin");
        if (TestLoginState == 0)
        {
            LoginDeviceTestUI.SetActive(false);
        }
        else
        {
            LoginDeviceTestUI.SetActive(true);
        }
    }
    public string playerID;
    void Start()
    {
        // Restores the last device ID used in test login. PlayerPrefs returns an empty string for
        // a missing key, so the field then stays blank.
        playerID = PlayerPrefs.GetString("PlayerID");
        if (playerID != null && playerID != string.Empty)
        {
            DeviceTestValue.value = playerID;
        }
    }

    public void InitState()
    {
        
        TestLoginState = Singleton<GamePlayerConfig>.Instance.GetInteger("TestLogin");
        platform = Singleton<GamePlayerConfig>.Instance.GetInteger("Platform");
        // The device identity sent with login comes from the hardware id, with the type fixed to
        // Android and an empty push token.
        Singleton<Game>.Instance.devicecode = SystemInfo.deviceUniqueIdentifier;
        Singleton<Game>.Instance.deviceType = "Android";
        Singleton<Game>.Instance.deviceToken = string.Empty;
        if (TestLoginState == 0)
        {
            LoginDeviceTestUI.SetActive(false);
        }
        else
        {
            OnClickAutoLogin();
        }
    }

    public void AutoLogin()
    {
        GameLogin_Auto();
    }

    void GameLogin_Auto()
    {
        if (FunPlus_SDK.Instance != null)
        {
            // Without the SDK instance nothing is sent, but isOnClickLogin is still set.
            LittleLoading.Open(10.0f);
            FunPlus_SDK.Instance.loginEX();
        }
        isOnClickLogin = true;
    }

    void OnClickGameLogin_Input()
    {
        // Empty input falls back to SDK login. The first click with an ID saves it and sends
        // device-code login type 1. Later clicks reconnect to the local server, and
        // ClickAgainCallBack then resends the version check.
        if (DeviceTestValue.value == string.Empty)
        {
            FunPlus_SDK.Instance.loginEX();  
            LittleLoading.Open(10);
            isOnClickLogin = true;
            return;
        }
        if (!isOnClickLogin)
        {
            isOnClickLogin = true;
            LittleLoading.Open(10);
            PlayerPrefs.SetString("PlayerID", DeviceTestValue.value);
            GameSendMsg.DeviceCodeGameLogin(1, DeviceTestValue.value);
        }
        else
        {
            LittleLoading.Open(10);
            try
            {
                if (Game.ClientNetWork.IsConnected())
                {
                    Game.ClientNetWork.SocketClose();
                }
                Game.ClientNetWork.SocketConnect(GameIpConfig.LocalServerIp, GameIpConfig.LocalPort, ClickAgainCallBack);
            }
            catch (System.Exception ex)
            {
                Debug.Log("---client socket close error ==== " + ex);
            }
        }
    }

    IEnumerator Get(string url)
    {
        // Yielding the WWW suspends the coroutine until the request completes; then either the
        // error or the body text is printed.
        WWW www = new WWW(url);
        yield return www;

        if (www.error != null)
        {
            print("error is :" + www.error);
        }
        else
        {
            print("request result :" + www.text);
        }
    }

    void ClickAgainCallBack()
    {
        // Set before the version check, so when LoginMain.Login runs afterwards it sends the
        // device-code login instead of showing the login UI.
        MainLogin.isClickAgain = true;
        GameSendMsg.C2SCheckVersion(GamePlayerConfig.ClientVersion);
    }
    void OnClickSwitchRegisterGameBtn()
    {
        // Both fields must be non-empty; otherwise a single-button message is shown and nothing is
        // sent.
        if (UserNameValue.value == string.Empty || PasswordValue.value == string.Empty)
        {
            MessageCase mc = new MessageCase();
            mc.ShowSingleBtn(ExlDataMgr.GetText(2), null);
            return;
        }
        PlayerPrefsUsername = UserNameValue.value;
        PlayerPrefsPassWord = PasswordValue.value;
        Game.Instance.RoleName = PlayerPrefsUsername;
        Game.Instance.Rolepwd = PlayerPrefsPassWord;
        
        // Login type 2 sends the account name and password, while type 1 sends only a device code.
        GameSendMsg.DeviceCodeGameLogin(2, Game.Instance.RoleName, Game.Instance.Rolepwd);
    }

    void S2CLoginFail()
    {
        OnClickSwitchBtn();
    }

    void LoginGameLater()
    {
        LittleLoading.Close();
        // Server switching takes priority and enters the chosen SwitchServerId directly.
        if (Singleton<Game>.Instance.IsOnClickSwtichServer)
        {
            GameSendMsg.SendEnterServerId(Singleton<Game>.Instance.SwitchServerId);
            return;
        }
        if (Singleton<Game>.Instance.IsBind == 0)
        {
            // With no roles, nothing is sent. If LastLoginServerId has an entry, its long value is
            // sent: entries {3: 700, 5: 900} with last server 5 send 900. Otherwise the server id
            // itself is sent.
            if (Singleton<Game>.Instance.HavaRoleId == null || Singleton<Game>.Instance.HavaRoleId.Count == 0)
            {
                return;
            }
            foreach (KeyValuePair<int, long> v in Singleton<Game>.Instance.HavaRoleId)
            {
                if (v.Key == Singleton<Game>.Instance.LastLoginServerId)
                {
                    GameSendMsg.SendEnterServerId(v.Value);
                    return;
                }
            }
            GameSendMsg.SendEnterServerId(Singleton<Game>.Instance.LastLoginServerId);
        }
        else
        {
            OnClickSwitchEnterBtn();
            // Bound accounts see the enter panel with their account name and the last server's
            // name taken from ServerList.
            UserNameLabValue.value = Singleton<Game>.Instance.User_Account;
            foreach (PBServerInfo v in Singleton<Game>.Instance.ServerList)
            {
                if (v.server_id == Singleton<Game>.Instance.LastLoginServerId)
                {
                    ServerLabValue.value = v.server_name;
                }
            }
        }
    }

    void GetIpPortLater()
    {
        DeviceTestValue.gameObject.SetActive(false);
        EnterGameBtn.gameObject.SetActive(false);
        
        // In normal mode this connects straight to the login server. In test mode it only shows
        // the address as ip;port for editing, and OnClickEnterGameServerByInputIP connects.
        if (TestLoginState == 0)
        {
            try
            {
                if (Game.ClientNetWork.IsConnected())
                {
                    Game.ClientNetWork.SocketClose();
                }
                Game.ClientNetWork.SocketConnect(GameIpConfig.LoginServerIp, GameIpConfig.LoginServerPort);
            }
            catch (System.Exception ex)
            {
                Debug.Log("---client socket close error ==== " + ex);
            }
        }
        else
        {
            IpPortInput.gameObject.SetActive(true);
            EnterGameByInputBtn.gameObject.SetActive(true);
            IpPortInput.value = GameIpConfig.LoginServerIp + ";" + GameIpConfig.LoginServerPort;
        }
    }

    void OnClickEnterGameServerByInputIP()
    {
        string[] str = IpPortInput.value.Split(';');
        // The input must split on ';' into exactly two parts, host and port. A port that is not a
        // number from 0 to 65535 makes ushort.Parse throw, and the catch only logs it.
        if (str.Length == 2)
        {
            try
            {
                if (Game.ClientNetWork.IsConnected())
                {
                    Game.ClientNetWork.SocketClose();
                }
                Game.ClientNetWork.SocketConnect(str[0], ushort.Parse(str[1]));
            }
            catch (System.Exception ex)
            {
                Debug.Log("---client socket close error ==== " + ex);
            }
        }
    }

    public void SessionSuccess()
    {
        GameDebug.Log("@@@@@@@@@@@@@@@@@@@@@@@@----SessionSuccess", "MyDebug=");
        if (GameFps.GetInstance() != null)
        {
            GameFps.GetInstance().logPost(13);
        }
        GameSendMsg.LoginGameAuth();
        if (GameFps.GetInstance() != null)
        {
            GameFps.GetInstance().logPost(14);
        }
    }

    public void OnClickEnterGame()
    {
        LittleLoading.Open(10);
        GameSendMsg.SendEnterServerId(Singleton<Game>.Instance.LastLoginServerId);
    }

    /// <summary>
    /// Each panel method shows exactly one of the four sub-panels and hides the other three.
    /// </summary>
    public void OnClickSwitchBtn()
    {
        LoginEnterGameUI.SetActive(false);
        LoginSelectServerUI.SetActive(false);
        LoginSwitchRegisterUI.SetActive(true);
        LoginDeviceTestUI.SetActive(false);
    }

    public void OnclickSwitchServerBtn()
    {
        LoginEnterGameUI.SetActive(false);
        LoginSwitchRegisterUI.SetActive(false);
        LoginSelectServerUI.SetActive(true);
        LoginDeviceTestUI.SetActive(false);
    }

    public void OnClickSwitchEnterBtn()
    {
        LoginEnterGameUI.SetActive(true);
        LoginSwitchRegisterUI.SetActive(false);
        LoginSelectServerUI.SetActive(false);
        LoginDeviceTestUI.SetActive(false);
    }

    public void OnClickAutoLogin()
    {
        LoginEnterGameUI.SetActive(false);
        LoginSwitchRegisterUI.SetActive(false);
        LoginSelectServerUI.SetActive(false);
        LoginDeviceTestUI.SetActive(true);
        // Test mode starts with the device ID field and its enter button; the IP field and its
        // button appear only after GetIpPortLater.
        EnterGameBtn.gameObject.SetActive(true);
        EnterGameByInputBtn.gameObject.SetActive(false);
        DeviceTestValue.gameObject.SetActive(true);
        IpPortInput.gameObject.SetActive(false);
    }
}
