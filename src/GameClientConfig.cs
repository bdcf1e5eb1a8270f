/*
 * Stores account, password, login type, last role id and two save flags as plain settable
 * properties, and Init loads three config singletons from text resources under ClientConfig.
 */
using UnityEngine;
using System.Security.Cryptography;
        

public class GameClientConfig : Singleton<GameClientConfig>
{
    private string _Ip;
	
	private string _Account;

	private string _PassWord;
	
    private int _loginType;
    private ushort _Port;
    private long _LastRoleId;

    int m_SaveAccount = 1;
    int m_SavePassword = 1;

	public string UserName { get { return _Account; } set { _Account = value; } }
	public string PassWord { get { return _PassWord; } set { _PassWord = value; } }
	public int LoginType { get { return _loginType; } set { _loginType = value; } }

    public int SaveAccount { get { return m_SaveAccount; } set { m_SaveAccount = value; } }
    public int SavePassword { get { return m_SavePassword; } set { m_SavePassword = value; } }
	public GameClientConfig()
    {
    }

    public void Init()
    {
        // GameTexts.Init reads DataLoaderFlag and IfContainLanguage, so it has to run after this
        // line; before it, both flags read as the int default 0.
        Singleton<GameDataLoaderConfig>.Instance.Init("ClientConfig/LoaderConfig");
        Singleton<GamePlayerConfig>.Instance.Init("ClientConfig/GamePlayer");
        Singleton<GameIpConfig>.Instance.Init("ClientConfig/IpConfig");
    }

    public long LastRoleID
    {
        get
        {
            return _LastRoleId;
        }
        set
        {
            _LastRoleId = value;
        }
    }
}
