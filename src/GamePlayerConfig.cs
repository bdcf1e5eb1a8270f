/*
 * Reads key-value text configs from Resources or the data bundle and exposes their settings
 * through singletons. GameConfig parses each file into a string dictionary once, at construction,
 * and converts values on every getter call. Its single-value getters fall back to the caller's
 * default for absent keys, while the array getters return null. GamePlayerConfig, GameIpConfig and
 * GameDataLoaderConfig each build a GameConfig in Init and copy selected keys into fields that
 * static properties serve. GameTexts depends on GameDataLoaderConfig being initialized first: its
 * flags decide whether a translation bundle is loaded before twenty strings are taken, in row
 * order, from the LoadingInfo table.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Collections.Generic;


/// <summary>
/// Only GamePlayerConfig keeps its GameConfig after Init, so the GetInteger/GetFloat family can
/// read any key, including ones without a dedicated field.
/// </summary>
public class GamePlayerConfig : Singleton<GamePlayerConfig>
{

    GameConfig mConfig = null;
    private int _Platform = 0;
    private string _ClientVersion;
    private string _CitySceneName;
    private int _MyDebug;
    private int _GUIMyDebug;
    private int _TestLogin;
    private int _Guide = 0;
    private int _isPlayAnimation = 0;
    private int _ScaleK;
    private int _AppFocusReLoginTime = 180;
    public static int TestLogin
    {
        get { return instance._TestLogin; }
    }

    public static int Platform
    {
        get
        {
            return Instance._Platform;
        }
    }

    public static int Guide
    {
        get
        {
            return Instance._Guide;
        }
    }

    public static int IsPlayAnimation
    {
        get
        {
            return Instance._isPlayAnimation;
        }
    }

    /// <summary>
    /// 以秒为单位
    /// </summary>
    public static int AppFocusReLoginTime
    {
        get
        {
            return Instance._AppFocusReLoginTime;
        }
    }

    public static int ScaleK
    {
        get
        {
            return Instance._ScaleK;
        }
    }

    public static string CitySceneName
    {
        get { return instance._CitySceneName; }
    }

    public static int MyDebug
    {
        get { return instance._MyDebug; }
    }

    public static int GUIMyDebug
    {
        get { return instance._GUIMyDebug; }
    }

    public static string ClientVersion
    {
        get { return instance._ClientVersion; }
        set { instance._ClientVersion = value; }
    }

    /// <summary>
    /// Returns 0 before Init or when the key is absent, so a stored 0 and a missing key look the
    /// same to callers; a non-numeric value throws from Convert.ToInt32.
    /// </summary>
    public int GetInteger(string key)
    {
        if (mConfig != null)
            return mConfig.GetInteger(key, 0);
        else
            return 0;
    }
    /// <summary>
    /// Returns null both before Init and when the key is absent, so callers must check for null
    /// before indexing.
    /// </summary>
    public int[] GetIntegers(string key)
    {
        if (mConfig != null)
            return mConfig.GetIntegers(key);
        else
            return null;
    }

    /// <summary>
    /// Returns 0.0f before Init or for an absent key, otherwise the value parsed by
    /// GameConfig.GetFloat.
    /// </summary>
    public float GetFloat(string key)
    {
        if (mConfig != null)
            return mConfig.GetFloat(key, 0.0f);
        else
            return 0.0f;
    }
    public float[] GetFloats(string key)
    {
        if (mConfig != null)
            return mConfig.GetFloats(key);
        else
            return null;
    }

    /// <summary>
    /// Replaces any earlier GameConfig, so calling Init again rereads the file; each field takes
    /// the file's value or the literal default shown, e.g. a file without a Platform line gives
    /// Platform 400.
    /// </summary>
    public void Init(string path)
    {
        mConfig = new GameConfig(path, true);
        _Platform = mConfig.GetInteger("Platform", 400);
        _ClientVersion = mConfig.GetString("ClientVersion", "1.0.0");
        _CitySceneName = mConfig.GetString("CitySceneName", "MyWorldTest");
        _MyDebug = mConfig.GetInteger("MyDebug", 1);
        _GUIMyDebug = mConfig.GetInteger("GUIMyDebug", 0);
        _TestLogin = mConfig.GetInteger("TestLogin", 0);
        _Guide = mConfig.GetInteger("Guide", 0);
        _isPlayAnimation = mConfig.GetInteger("IsPlayAnimation", 0);
        _AppFocusReLoginTime = mConfig.GetInteger("AppFocusReLoginTime", 1800);
        _ScaleK = mConfig.GetInteger("ScaleK", 60);
    }
}


/// <summary>
/// Init fills only the local address and port; the four login-server values stay null or 0 until
/// code assigns them through the static setters.
/// </summary>
public class GameIpConfig : Singleton<GameIpConfig>
{

    private string _LocalServerIp;
    private ushort _LocalPort;
    private string _LoginServerIp;
    private ushort _LoginServerPort;

    private string _GetLoginServerIP;
    private ushort _GetLoginServerPort;

    public static string LocalServerIp
    {
        get { return Instance._LocalServerIp; }
    }
    public static ushort LocalPort
    {
        get { return Instance._LocalPort; }
    }
    public static string LoginServerIp
    {
        get { return Instance._LoginServerIp; }
        set { Instance._LoginServerIp = value; }
    }
    public static ushort LoginServerPort
    {
        get { return Instance._LoginServerPort; }
        set { Instance._LoginServerPort = value; }
    }
    public static string GetLoginServerIP
    {
        get { return Instance._GetLoginServerIP; }
        set { Instance._GetLoginServerIP = value; }
    }
    public static ushort GetLoginServerPort
    {
        get { return Instance._GetLoginServerPort; }
        set { Instance._GetLoginServerPort = value; }
    }

    public void Init(string path)
    {
        GameConfig mConfig = new GameConfig(path, true);
        _LocalServerIp = mConfig.GetString("Ip", "192.168.1.240");
        // The int is cast to ushort, so in an unchecked context a port above 65535 wraps; for
        // example, 70000 becomes 4464.
        _LocalPort = (ushort)mConfig.GetInteger("Port", 8080);
    }
}


/// <summary>
/// Each flag defaults to -1 when its key is missing, except IfContainLanguage, which defaults to 0;
/// before Init all four read as 0.
/// </summary>
public class GameDataLoaderConfig : Singleton<GameDataLoaderConfig>
{

    private int _dataLoader;
    private int _resLoader;
    private int _GetLoginServer;
    private int _IfContainLanguage;

    public static int DataLoaderFlag
    {
        get { return Instance._dataLoader; }
    }
    public static int ResLoaderFlag
    {
        get { return Instance._resLoader; }
    }
    public static int GetLoginServer
    {
        get { return Instance._GetLoginServer; }
    }
    public static int IfContainLanguage
    {
        get { return Instance._IfContainLanguage; }
    }

    public void Init(string path)
    {
        GameConfig mConfig = new GameConfig(path, true);
        _dataLoader = mConfig.GetInteger("dataLoader", -1);
        _resLoader = mConfig.GetInteger("resLoader", -1);
        _GetLoginServer = mConfig.GetInteger("GetLoginServer", -1);
        
        _IfContainLanguage = mConfig.GetInteger("IfContainLanguage", 0);

    }
}

/// <summary>
/// Init fills the strings, and static properties read them; before Init every property returns
/// null.
/// </summary>
public class GameTexts : Singleton<GameTexts>
{
    private string _ConnectFails;//连接失败
    private string _UpdateClient;
    private string _UpdateClientFails;//更新客户端资源失败
    private string _BulidInstall;//正在安装...
    private string _UpdateResource1; //正在更新资源 
    private string _UpdateResource2;
    private string _UpdateResourceFails;//更新资源失败
    private string _UpdateResourceFails1;
    private string _UpdateResourceFails2;
    private string _OverDocument;
    private string _ResourceDocument;//正在加载资源
    private string _GameData;
    private string _GameDataFails;//初始化游戏数据失败
    private string _GoGame;
    private string _EditionBack; //清理版本回退资源文件
    private string _InitialResource1; //正在查看版本回退文件
    private string _InitialResource2; //正在替换回退文件
    private string _Loadinginstall; //安装资源中。。。
    private string _InitGame;
    private string _ConnectServer;
    /// <summary>
    /// Set to false only when the language branch in Init runs, and back to true only if the
    /// translated bundle file exists; otherwise it keeps its last value.
    /// </summary>
    public bool IsExistsLanguage = true;
    /// <summary>
    /// Static, so once any Init passes the language step it stays true, whether or not a
    /// translation was loaded.
    /// </summary>
    public static bool InitedTranslation = false;

    public static string InitGame
    {
        get { return Instance._InitGame; }
    }
    public static string ConnectServer
    {
        get { return Instance._ConnectServer; }
    }
    public static string ConnectFails
    {
        get { return Instance._ConnectFails; }
    }
    public static string UpdateClient
    {
        get { return Instance._UpdateClient; }
    }
    public static string UpdateClientFails
    {
        get { return Instance._UpdateClientFails; }
    }
    public static string BulidInstall
    {
        get { return Instance._BulidInstall; }
    }
    public static string UpdateResource1
    {
        get { return Instance._UpdateResource1; }
    }
    public static string UpdateResource2
    {
        get { return Instance._UpdateResource2; }
    }
    public static string UpdateResourceFails
    {
        get { return Instance._UpdateResourceFails; }
    }
    public static string UpdateResourceFails1
    {
        get { return Instance._UpdateResourceFails1; }
    }
    public static string UpdateResourceFails2
    {
        get { return Instance._UpdateResourceFails2; }
    }
    public static string OverDocument
    {
        get { return Instance._OverDocument; }
    }
    public static string ResourceDocument
    {
        get { return Instance._ResourceDocument; }
    }
    public static string GameData
    {
        get { return Instance._GameData; }
    }
    public static string GameDataFails
    {
        get { return Instance._GameDataFails; }
    }
    public static string GoGame
    {
        get { return Instance._GoGame; }
    }
    public static string EditionBack
    {
        get { return Instance._EditionBack; }
    }
    public static string InitialResource1
    {
        get { return Instance._InitialResource1; }
    }
    public static string InitialResource2
    {
        get { return Instance._InitialResource2; }
    }
    public static string Loadinginstall
    {
        get { return Instance._Loadinginstall; }
    }

    public void Init(string path)
    {
        // The translation bundle is considered only when the data loader flag is exactly 0; a
        // missing dataLoader key gives -1 and skips it.
        if (GameDataLoaderConfig.DataLoaderFlag == 0)
        {
            GameDebug.Log("Init login text when loading", "MyDebug=");
            if (GameDataLoaderConfig.IfContainLanguage == 1)
            {
                IsExistsLanguage = false;
                // PlayerPrefs returns an empty string for an unset key, so with no saved language
                // the branch ends with IsExistsLanguage left false.
                string lang = UnityEngine.PlayerPrefs.GetString("SystemLanguage");
                if (lang != null && lang != string.Empty)
                {
                    lang = lang.ToLower();
                    // The text data file is looked up in a per-language folder under the local
                    // resource path; if that file is absent, nothing is loaded here.
                    if (File.Exists(BundleConfig.LOCAL_RESOURCE_PATH + lang + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName))
                    {
                        GameDebug.Log("Init Translate language", "MyDebug=");
                        IsExistsLanguage = true;
                        AssetBundle ab = AssetBundle.LoadFromFile(BundleConfig.LOCAL_RESOURCE_PATH + lang + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName);
                        GameDataLoader.Instance.SetDataAB(ab);
                        ExlDataMgr.Instance.InitText();
                        ExlDataMgr.Instance.InitTranslation();
                        GameDebug.Log("----------------------------------------------Init Translate language", "MyDebug=");
                        // Unload(false) frees the bundle's file data but leaves objects already
                        // loaded from it in memory.
                        if (ab != null)
                        {
                            ab.Unload(false);
                        }
                    }
                }
            }
        }
        // Set before the strings are read, so it is true even if a row lookup below throws.
        GameTexts.InitedTranslation = true;
        // Each getTipStr call takes the next LoadingInfo row, so the order of these twenty lines
        // fixes the mapping: _ConnectFails gets row 0, _UpdateClient row 1, and so on through
        // _ConnectServer at row 19. Inserting or reordering a line shifts every later string.
        _ConnectFails = getTipStr();
        _UpdateClient = getTipStr(); 
        _UpdateClientFails = getTipStr();
        _BulidInstall = getTipStr(); 
        _UpdateResource1 = getTipStr(); 
        _UpdateResource2 = getTipStr(); 
        _UpdateResourceFails = getTipStr();
        _UpdateResourceFails1 = getTipStr(); 
        _UpdateResourceFails2 = getTipStr(); 
        _OverDocument = getTipStr();
        _ResourceDocument = getTipStr(); 
        _GameData = getTipStr(); 
        _GameDataFails = getTipStr();
        _GoGame = getTipStr(); 
        _EditionBack = getTipStr(); 
        _InitialResource1 = getTipStr(); 
        _InitialResource2 = getTipStr(); 
        _Loadinginstall = getTipStr();
        _InitGame = getTipStr(); 
        _ConnectServer = getTipStr();
        // Resetting the counter makes a later Init read from row 0 again instead of continuing
        // past row 19.
        loadTipIndex = 0;
    }
    int loadTipIndex = 0;
    /// <summary>
    /// The post-increment means the first call reads row 0 and leaves the index at 1; each row's
    /// Info_2 field goes through GetTranslation before it is returned.
    /// </summary>
    string getTipStr()
    {
        return ExlDataMgr.GetTranslation(ExlDataMgr.LoadingInfo.GetRowByIndex(loadTipIndex++).GetRowField(ExlField_LoadingInfo.Info_2).ToString());
    }

}


/// <summary>
/// Parses a text asset of name-value lines into a dictionary; a missing asset leaves the dictionary
/// empty, so every getter returns its default or null.
/// </summary>
public class GameConfig
{
    private string _dataStr = null;
    private Dictionary<string, string> _dataList = new Dictionary<string, string>();

    /// <summary>
    /// With localLoad true the asset comes from Resources; otherwise it comes from GameDataLoader,
    /// whose data bundle is unloaded right afterwards, even when the load failed.
    /// </summary>
    public GameConfig(string path, bool localLoad)
    {
        TextAsset configTxt = null;
        if (localLoad)
        {
            configTxt = Resources.Load(path) as TextAsset;
            if (configTxt != null)
            {
                _dataStr = configTxt.text;
            }
        }
        else
        {
            configTxt = GameDataLoader.Instance.Load(path) as TextAsset;
            if (configTxt != null)
            {
                _dataStr = configTxt.text;
            }
            GameDataLoader.Instance.UnloadDataBundle();
        }
        if (configTxt != null)
        {
            // The text was already copied into _dataStr, so releasing the asset does not affect
            // parsing.
            Resources.UnloadAsset(configTxt);
        }

        if (_dataStr != null)
        {
            ParseData();
        }
    }

    /// <summary>
    /// Private, so a GameConfig cannot be made without loading a file.
    /// </summary>
    private GameConfig() { }

    public string GetString(string key, string defaultValue)
    {
        string value;
        if (_dataList.TryGetValue(key, out value))
            return value;
        return defaultValue;
    }
    public float GetFloat(string key, float defaultValue)
    {
        string value;
        if (_dataList.TryGetValue(key, out value))
            return System.Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture);
        return defaultValue;
    }
    public float[] GetFloats(string key)
    {
        string strvalue;
        float[] value = null;
        if (_dataList.TryGetValue(key, out strvalue))
        {
            // Splits on commas with no trimming, so "1.5,2" gives {1.5, 2}, while an empty element
            // such as the one in "1,,2" throws.
            string[] numstrs = strvalue.Split(',');
            value = new float[numstrs.Length];
            for (int i = 0; i < numstrs.Length; ++i)
            {
                value[i] = System.Convert.ToSingle(numstrs[i], System.Globalization.CultureInfo.InvariantCulture);
            }
            return value;
        }
        return value;
    }
    public int[] GetIntegers(string key)
    {
        string strvalue;
        int[] value = null;
        if (_dataList.TryGetValue(key, out strvalue))
        {
            string[] numstrs = strvalue.Split(',');
            value = new int[numstrs.Length];
            for (int i = 0; i < numstrs.Length; ++i)
            {
                // Unlike GetFloats, this conversion uses the current culture; "1,2,3" gives {1, 2,
                // 3}, and any non-integer element throws FormatException.
                value[i] = System.Convert.ToInt32(numstrs[i]);
            }
            return value;
        }
        return value;
    }
    /// <summary>
    /// Returns the caller's default only when the key is absent; a value that is present but
    /// non-numeric throws instead of falling back.
    /// </summary>
    public int GetInteger(string key, int defaultValue)
    {
        string value;
        if (_dataList.TryGetValue(key, out value))
            return System.Convert.ToInt32(value);
        return defaultValue;
    }
    /// <summary>
    /// Rebuilds _dataList from _dataStr and returns false only when there is no text.
    /// </summary>
    private bool ParseData()
    {
        if (_dataStr != null)
        {
            _dataList.Clear();
            char[] separator = new char[] { '\r', '\n' };
            //去掉文件前的UTF-8字符
            if (_dataStr.Length > 0 && _dataStr[0] == '\uFEFF')
                _dataStr = _dataStr.Remove(0, 1);
            // Splitting on both CR and LF with empty entries removed handles Windows and Unix line
            // endings and skips blank lines.
            string[] rows = _dataStr.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);
            
            foreach (string str in rows)
            {
                // Only lines whose very first character is # are comments; a # line with leading
                // spaces is still parsed.
                if (!str.StartsWith("#"))
                {
                    char[] separator2 = new char[] { ' ', '=' };
                    // Spaces and = both act as separators, so "Port = 8080", "Port=8080" and "Port
                    // 8080" all give {Port, 8080}.
                    string[] pair = str.Split(separator2, System.StringSplitOptions.RemoveEmptyEntries);

                    // Lines with any other token count are skipped, e.g. a value containing a
                    // space or = splits into three tokens; a repeated key makes Dictionary.Add
                    // throw ArgumentException.
                    if (pair.Length == 2)
                        _dataList.Add(pair[0], pair[1]);
                }
            }
            return true;
        }
        else
            return false;
    }
}
