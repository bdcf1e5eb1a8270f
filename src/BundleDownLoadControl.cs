/*
 * Runs the client's startup resource pipeline and loads asset bundles at runtime. At startup,
 * InitNew either marks loading finished straight from the cached MD5 list, or a copy from
 * streaming assets into the local cache leads into CompareVersions. CompareVersions fetches the
 * server version record and level file, may download a client package and quit, downloads changed
 * bundles, the dependency bundle and the data bundle, and ends in DoInitLocalData, which loads the
 * dependency and data bundles and sets isLoadingFinish. At runtime, Download queues requests that
 * Update serves one at a time, reading each asset and its dependencies from the local cache into
 * _dictLocalCatchs, where LoadBundleResource, FindBundleInCache and DestroyBundle find them.
 * Progress goes out through OnUpdateProgressText and, when it is set, m_textLabel, while
 * _dictLocalMD5 mirrors the MD5 file that LocalBundleControl keeps on disk.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
public class BundleDownLoadControl : MonoBehaviour {
    /// <summary>
    /// Names of the MD5 list, dependency and data bundles; most call sites append a further
    /// extension before building a path.
    /// </summary>
    public const string Md5FileName = "dataMD5.ab";
    public const string DependFileName = "bundleDepend.ab";
    public const string DataFileName = "data.ab";
    /// <summary>
    /// Cleared when each queued request starts, then gets every WWW that DoThreadDownLoad creates
    /// for that request; each entry is disposed after use but stays in the list until the next
    /// clear.
    /// </summary>
    public List<WWW> _wwwList = new List<WWW>();
    [HideInInspector]
    public UILabel m_textLabel;
    /// <summary>
    /// Last status text, shown through LabelStrText and copied into m_textLabel wherever the label
    /// is set.
    /// </summary>
    private string m_LabelStr =string.Empty;
    [HideInInspector]
    public bool isLoadingFinish = false;
    /// <summary>
    /// Progress in the range 0 to 1, shared by every stage; each stage resets it to 0 before
    /// reporting its own share.
    /// </summary>
    private float _sliderVal = 0;

    //本地ResourceBundle缓存
    private Dictionary<string, AssetBundle> _dictLocalCatchs = new Dictionary<string, AssetBundle>();
    /// <summary>
    /// Created only in InitNew, yet every cache read, write and version call goes through it, so
    /// InitNew must run before any other entry point.
    /// </summary>
    private LocalBundleControl _localResourceControl;

    //加载资源的队列
    private LinkedList<ResourceLoadInfo> mResourceLoadInfos = new LinkedList<ResourceLoadInfo>();
    //正在进行加载
    private bool _bInLoading = false;

    private ResVersionUrlConfig _serverVersion;
    /// <summary>
    /// Seconds spent while a request's progress stays at exactly 0; any progress resets it, and a
    /// value above 15 aborts that request.
    /// </summary>
    private float _downLoadTimeout;
    private ResourceLoadInfo _currentLoadInfo;

    /// <summary>
    /// Asset key to MD5, as last written to the local MD5 file; comparing it with a source list
    /// decides which files get copied or downloaded.
    /// </summary>
    private Dictionary<string, string> _dictLocalMD5 = new Dictionary<string, string>();
    /// <summary>
    /// Update root taken from the server version record; every later server URL is this root plus a
    /// file name.
    /// </summary>
    private string m_urlHttpRoot = string.Empty;
    //下载时多线程的状态记录
    private List<ThreadDownloadInfo> _threadIndownList = new List<ThreadDownloadInfo>();
    /// <summary>
    /// Number of DoThreadDownLoad coroutines now running; BeginCreateThread starts a new one only
    /// while this is below _MaxThreadCount.
    /// </summary>
    private int _CurrentThreadCount = 0;
    private int _MaxThreadCount = 100;


    /// <summary>
    /// Watched by Update while _bInMoving is set: the _cout fields are summed for progress, and
    /// every _fileInfo entry is written to the MD5 file.
    /// </summary>
    private List<ThreadMoveAssetInfo> _ThreadInMoveList = new List<ThreadMoveAssetInfo>();
    /// <summary>
    /// Checked by Update only when no queued download is running; its monitor runs until
    /// BeThreadMoveOver reports every item finished.
    /// </summary>
    private bool _bInMoving = false;
    /// <summary>
    /// Version string that OnThreadMoveEnd writes to the local version file before comparing with
    /// the server.
    /// </summary>
    private string _version;
    private int tempcout;
    private bool isUpdateChannelType;
    private bool isInitEndOver;
    private bool _isLoading;

    /// <summary>
    /// Soft limit on running copy coroutines in MoveStreamingAssetToCache.
    /// </summary>
    int maxMoveAssetIndex = 10;

    public string LabelStrText
    {
        get { return this.m_LabelStr; }
    }

    /// <summary>
    /// Called with the request's userData once its bundles are in the cache, or at once when
    /// ResLoaderFlag is 1.
    /// </summary>
    public delegate void DownLoadCallbackDel(object userData);

    /// <summary>
    /// isUpdateSlider is 1 only for the call in DoInitLocalData; every other call in this class
    /// passes 0.
    /// </summary>
    public delegate void OnProgressHandle(float value, string text, int isUpdateSlider);

    public event OnProgressHandle OnUpdateProgressText;
    void Start ()
    {

    }
    /// <summary>
    /// Takes the short path: builds the cache controller, loads the local MD5 list, reports full
    /// progress and sets both finish flags without contacting any server.
    /// </summary>
    public void InitNew()
    {
        Debug.Log("初始化BundleManager.....");

        _localResourceControl = new LocalBundleControl();
        _dictLocalMD5 = _localResourceControl.InitLocalMd5List();
        Debug.Log("Res and data all load in client ......");

        _sliderVal = 1;
        OnUpdateProgress(_sliderVal, string.Empty, 0);
        isInitEndOver = true;
        isLoadingFinish = true;
    }

    /// <summary>
    /// Copies the streaming-assets MD5 list entries into the cache, waits for all copies, then
    /// copies the dependency bundle, records the version and hands over to CompareVersions.
    /// </summary>
    private IEnumerator MoveStreamingAssetToCache(string version)
    {
        Debug.Log("----开始从客户端复制versionMD5.ab文件到本地磁盘----");

        //第一步读取客户端的md5List
        string md5Path = BundleConfig.STEAMASSET_PATH + BundleDownLoadControl.Md5FileName +".ab";
        Debug.Log("versionMD5.txt路径===" + md5Path);
        WWW md5WWW = new WWW(md5Path);
        // Yielding the WWW suspends the coroutine until the request completes.
        yield return md5WWW;

        if (!string.IsNullOrEmpty(md5WWW.error))
        {
            Debug.LogError("Client md5 file can't read. Error:" + md5WWW.error);
            yield return true;
        }

        Dictionary<string, string> tmpMD5List = new Dictionary<string, string>();
        // Parses the list's "key$md5" lines into tmpMD5List; GetVersionMd5List also unloads the
        // bundle it reads.
        GetVersionMd5List(md5WWW.assetBundle, tmpMD5List);
        md5WWW.assetBundle.Unload(false);
        md5WWW.Dispose();
        md5WWW = null;

        //第二遍历md5List文件 加载所有资源
        _bInMoving = true;
        _sliderVal = 0;
        m_LabelStr = GameTexts.InitialResource1;
        OnUpdateProgress(_sliderVal, m_LabelStr, 0);
        if (m_textLabel != null)
        {
            m_textLabel.text = m_LabelStr;
            Debug.Log(GameTexts.InitialResource1);
        }

        // moveAssetIndex counts finished entries and currentMoveAssetIndex counts running ones;
        // every exit path of MoveStreamAssetToCacheOne raises the first and lowers the second.
        moveAssetIndex = 0;
        currentMoveAssetIndex = 0;
        foreach (KeyValuePair<string, string> kv in tmpMD5List)
        {
            // At the limit this yields for a single frame and then starts the entry anyway. Starts
            // are spaced over frames rather than blocked: with 10 copies running, the 11th starts
            // one frame later.
            if (currentMoveAssetIndex >= maxMoveAssetIndex)
                yield return 0;
            string k = kv.Key;
            string v = kv.Value;

            StartCoroutine(MoveStreamAssetToCacheOne(k, v, tmpMD5List.Count));
            currentMoveAssetIndex++;

        }
        // Waits until every entry has reported back, for example until moveAssetIndex reaches 40
        // for a 40-line list, so the dependency bundle and version are written only after all
        // copies.
        while (moveAssetIndex < tmpMD5List.Count)
            yield return 0;
        Debug.Log("----开始客户端复制bundleDepend.ab文件到本地----");
        //第三步加载bundleDepend.ab
        string bundlePath = BundleConfig.STEAMASSET_PATH + BundleDownLoadControl.DependFileName+".ab";
        WWW bundleWWW = new WWW(bundlePath);
        yield return bundleWWW;
        if (!string.IsNullOrEmpty(bundleWWW.error))
        {
            Debug.LogError("Client md5 file can't read. Error:" + bundleWWW.error);
            yield return true;
        }
        // Deleting before writing replaces any older cached copy of the dependency bundle.
        _localResourceControl.Delete(BundleDownLoadControl.DependFileName+".ab");
        _localResourceControl.Write(bundleWWW.bytes, BundleDownLoadControl.DependFileName+".ab");
        bundleWWW.assetBundle.Unload(false);
        bundleWWW.Dispose();
        bundleWWW = null;


        // The version is written after all files are in place, so the recorded version only
        // describes a cache that was fully copied.
        _localResourceControl.WriteNewVersionFile(version);

        CompareVersions();
    }

    int moveAssetIndex;
    int currentMoveAssetIndex;

    /// <summary>
    /// Copies one listed file from streaming assets into the cache. k is the asset key, v its MD5
    /// and count the list size used for progress. n stays true when the key is new, so its MD5 line
    /// is appended; otherwise that line is replaced.
    /// </summary>
    IEnumerator MoveStreamAssetToCacheOne(string k, string v, int count)
    {
        bool n = true;
        if (_dictLocalMD5.ContainsKey(k))
        {
            n = false;
            string ov = _dictLocalMD5[k];
            // A matching MD5 means the cached copy is current, so the copy is skipped but still
            // counted as finished.
            if(ov.Equals(v))
            {
                moveAssetIndex++;
                currentMoveAssetIndex--;
                _sliderVal = (float)moveAssetIndex/(float)count;
                yield break;
            }
        }
        // GetAssetLoadName keeps audio keys as they are and turns others into the text before the
        // first '.' plus ".ab", for example "Assets/Resources/ui/main.prefab" becomes
        // "Assets/Resources/ui/main.ab".
        string name = GetAssetLoadName(k);
        m_LabelStr = GameTexts.InitialResource2;
        OnUpdateProgress(_sliderVal, m_LabelStr, 0);
        if (m_textLabel != null)
        {
            m_textLabel.text = m_LabelStr;
        }
        //将文件加载至磁盘
        WWW www = new WWW(BundleConfig.STEAMASSET_PATH + name);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("Client depend can't read. Error:" + www.error);

            moveAssetIndex++;
            currentMoveAssetIndex--;
            _sliderVal = (float)moveAssetIndex / (float)count;
            OnUpdateProgress(_sliderVal, string.Empty, 0);
            yield return true;
        }
        // The file is written before its MD5 is recorded, so the MD5 file never names a copy that
        // has not been written yet.
        _localResourceControl.Delete(name);
        _localResourceControl.Write(www.bytes, name);

        if (n)
        {
            _localResourceControl.AppendMD5ToFile(k, v);
            _dictLocalMD5[k] = v;
        }
        else
        {
            _localResourceControl.ReplaceMd5ToFile(k, v);
            _dictLocalMD5[k] = v;
        }

        // Audio files are stored as plain files rather than bundles, so only other files have
        // their bundle unloaded; Unload(false) keeps any objects already loaded from it.
        if (!k.ToString().Contains(".mp3") && !k.ToString().Contains(".ogg"))
        {
            if (www.assetBundle != null)
            {
                www.assetBundle.Unload(false);
            }
        }
        www.Dispose();
        www = null;
        Debug.Log("复制文件成功++++++++++++" + moveAssetIndex + "/" + count);

        moveAssetIndex++;
        currentMoveAssetIndex--;
        // Progress is eased with a sine: half done gives sin(π/4), about 0.71, and all done gives
        // sin(π/2) = 1, so the bar moves fastest early on.
        float temp = (float)moveAssetIndex/count;
        float f = Mathf.PI * temp / 2f;
        _sliderVal = Mathf.Sin(f);
        OnUpdateProgress(_sliderVal, string.Empty, 0);
    }

    /// <summary>
    /// Runs as a coroutine on this component, so the component must stay active until the
    /// comparison ends.
    /// </summary>
    public void CompareVersions()
    {
        StartCoroutine(CompareLocalAndServerVersion());
    }
    /// <summary>
    /// Checks the server in stages: version record, level file, a possible client package, changed
    /// level resources with the dependency bundle, and the data bundle. Each stage that succeeds
    /// updates the cache and the local version string before DoInitLocalData starts.
    /// </summary>
    private IEnumerator CompareLocalAndServerVersion()
    {
        Debug.Log("----比较版本-----");
        //第一步获得服务器端的版本信息
        WWW serverVersionWWW = new WWW(BundleConfig.ServerVersionUrl);
        // The stall timer counts time only while progress stays at 0, so a slow request that keeps
        // moving is never cut off, but 15 seconds with no progress is.
        _downLoadTimeout = 0;
        while (!serverVersionWWW.isDone)
        {
            if (serverVersionWWW.progress == 0)
                _downLoadTimeout += Time.deltaTime;
            else
                _downLoadTimeout = 0;

            if (_downLoadTimeout > 15)
            {
                m_LabelStr = GameTexts.ConnectFails;
                OnUpdateProgress(0, m_LabelStr, 0);
                if (m_textLabel != null)
                {
                    m_textLabel.text = m_LabelStr;
                }
                serverVersionWWW.Dispose();

                Debug.LogError("Server version url can't load !!!");

                yield break;
            }
            // Yields one frame between polls so the timer advances by Time.deltaTime each frame.
            yield return 1;
        }
        if (serverVersionWWW.error != null)
        {
            m_LabelStr = GameTexts.ConnectFails;
            OnUpdateProgress(0, m_LabelStr, 0);

            if (m_textLabel != null)
            {
                m_textLabel.text = m_LabelStr;
            }
            Debug.LogError("Server version url can't load !!!");
            yield return true;
        }

        OnUpdateProgress(0, m_LabelStr, 0);

        // The version record gives the update root and the version checks used below.
        ResVersionUrlConfig serverVersion = new ResVersionUrlConfig(serverVersionWWW.bytes);
        serverVersionWWW.Dispose();
        serverVersionWWW = null;

        m_urlHttpRoot = serverVersion.updatepath;
        Debug.Log("m_urlHttpRoot===" + m_urlHttpRoot);

        //获得本地版本号
        string localVersionStr = _localResourceControl.GetLocalCacheVersion();
        Debug.Log("localVersionStr===" + localVersionStr);
        // The local version has four dot-separated fields, which UpdateServerVersionToLocal later
        // updates one at a time.
        VersionManager localVersion = VersionManager.FormatVersion(localVersionStr);

        //大版本更新 需要更新客户端
        bool isNewCode = serverVersion.IsNewCode(localVersion);
        //级别文件
        WWW levelUpdatewww = new WWW(BundleConfig.ServerLevelUrl);
        while (!levelUpdatewww.isDone)
        {
            if (levelUpdatewww.progress == 0)
                _downLoadTimeout += Time.deltaTime;
            else
                _downLoadTimeout = 0;

            if (_downLoadTimeout > 15)
            {
                m_LabelStr = GameTexts.ConnectFails;
                OnUpdateProgress(0, m_LabelStr, 0);
                if (m_textLabel != null)
                {
                    m_textLabel.text = m_LabelStr;
                }
                levelUpdatewww.Dispose();
                Debug.LogError("levelUpdate url can't load !!!");
                yield break;
            }
            yield return 1;
        }
        if (levelUpdatewww.error != null)
        {
            m_LabelStr = GameTexts.ConnectFails;
            OnUpdateProgress(0, m_LabelStr, 0);
            if (m_textLabel != null)
            {
                m_textLabel.text = m_LabelStr;
            }
            Debug.LogError("levelUpdate url can't load !!!");
            yield return true;
        }

        // The level file maps a level to the resource names it needs; GetThisLevelRes returns that
        // list for the locally saved level.
        ResLevelUrlConfig levelConfig = new ResLevelUrlConfig(levelUpdatewww.bytes);

        bool LevelFileValid = _localResourceControl.IsExistLevelFile();
        Debug.Log("本地磁盘是否有<级别资源>信息===" + LevelFileValid);
        string localLevelStr = string.Empty;
        // With no level file, level 1 is written first. OnWriteSaveLevel writes synchronously, so
        // isWriteLevelEnd is already true and the wait loop exits at once.
        if (LevelFileValid)
        {
            localLevelStr = _localResourceControl.GetLocalLevelFile();
        }
        else
        {
            //如果没有<级别资源>信息 则维持当下级别
            OnWriteSaveLevel(1);
            while(!isWriteLevelEnd)
            {
                yield return 0;
            }
            localLevelStr = _localResourceControl.GetLocalLevelFile();
        }
        bool isNewLevelRes = false;
        Dictionary<string, string> NeedDownloadDic = new Dictionary<string, string>();

        // A single resource of the current level missing from the cache is enough to force the
        // resource stage below, even without a newer resource version.
        List<string> tempLvResList = levelConfig.GetThisLevelRes(localLevelStr);
        for (int i = 0; i < tempLvResList.Count;i++)
        {
            if(!_localResourceControl.IsExistFile(tempLvResList[i]))
            {
                isNewLevelRes = true;
            }
        }
        Debug.Log("isNewLevelRes==" + isNewLevelRes);

        // A new code version downloads a client package into the cache and then quits the
        // application, so none of the later stages run in that case.
        if (isNewCode)
        {
            string installName = GetUpdateClientName();
            m_LabelStr = GameTexts.UpdateClient;
            OnUpdateProgress(_sliderVal, m_LabelStr, 0);
            if (m_textLabel != null)
                m_textLabel.text = m_LabelStr;
            // The package is fetched only when the server game version differs from this fixed
            // string; otherwise the application quits without downloading.
            string versionName = "000";
            if (versionName != serverVersion.gameversion.strVersion)
            {

                _sliderVal = 0;
                OnUpdateProgress(_sliderVal, m_LabelStr, 0);

                WWW clientWWW = new WWW(m_urlHttpRoot + installName);
                _downLoadTimeout = 0;
                while (!clientWWW.isDone)
                {
                    if (clientWWW.progress == 0)
                        _downLoadTimeout += Time.deltaTime;
                    else
                        _downLoadTimeout = 0;

                    if (_downLoadTimeout > 15)
                    {
                        m_LabelStr = GameTexts.ConnectFails;
                        OnUpdateProgress(_sliderVal, m_LabelStr, 0);
                        if (m_textLabel != null)
                            m_textLabel.text = m_LabelStr;
                        clientWWW.Dispose();
                        yield break;
                    }

                    // While the package downloads, the bar follows the request's own progress.
                    _sliderVal = clientWWW.progress;
                    OnUpdateProgress(_sliderVal, m_LabelStr, 0);
                    yield return 1;
                }
                if (clientWWW.error != null)
                {
                    m_LabelStr = GameTexts.UpdateClientFails;
                    OnUpdateProgress(_sliderVal, m_LabelStr, 0);
                    if (m_textLabel != null)
                        m_textLabel.text = m_LabelStr;
                    Debug.Log("Server client can't load" + clientWWW.error);
                    yield return true;
                }

                _localResourceControl.Write(clientWWW.bytes, installName);
                m_LabelStr = GameTexts.BulidInstall;
                OnUpdateProgress(_sliderVal, m_LabelStr, 0);
                if (m_textLabel != null)
                    m_textLabel.text = m_LabelStr;
            }
            Application.Quit();
            yield return true;
        }

        bool isNewRes = serverVersion.IsNewResource(localVersion);
        Debug.Log("isNewRes==" + isNewRes);
        List<string> allDownLoadList = new List<string>();
        // && binds tighter than ||, so this reads (isNewRes && ResLoaderFlag == 0) ||
        // isNewLevelRes. With ResLoaderFlag 1, a missing level resource still starts the update.
        if (isNewRes && GameDataLoaderConfig.ResLoaderFlag == 0 || isNewLevelRes)
        {

            Debug.Log("-----更新本地资源----");
            m_LabelStr = GameTexts.UpdateResource1;
            OnUpdateProgress(_sliderVal, m_LabelStr, 0);
            if (m_textLabel != null)
            {
                m_textLabel.text = m_LabelStr;
            }

            // The server MD5 list decides which level resources must be fetched.
            WWW serverMd5WWW = new WWW(m_urlHttpRoot + BundleDownLoadControl.Md5FileName + "." + "ab");

            _downLoadTimeout = 0;

            while (!serverMd5WWW.isDone)
            {
                if (serverMd5WWW.progress == 0)
                    _downLoadTimeout += Time.deltaTime;
                else
                    _downLoadTimeout = 0;

                if (_downLoadTimeout > 15)
                {
                    m_LabelStr = GameTexts.ConnectFails;
                    OnUpdateProgress(_sliderVal, m_LabelStr, 0);
                    if (m_textLabel != null)
                    {
                        m_textLabel.text = m_LabelStr;
                    }
                    serverMd5WWW.Dispose();

                    Debug.LogError("Server md5Data can't load !!!");

                    yield return true;
                }
                yield return 1;
            }
            if (serverMd5WWW.error != null)
            {
                m_LabelStr = GameTexts.UpdateResourceFails1;
                OnUpdateProgress(_sliderVal, m_LabelStr, 0);
                if (m_textLabel != null)
                {
                    m_textLabel.text = m_LabelStr;
                }
                Debug.LogError("Server md5Data can't load !!!" +serverMd5WWW.error);

                yield return true;
            }


            // The server dependency bundle is read now so DependControl holds the server's
            // dependency data before any file is fetched.
            WWW dependMd5WWW = new WWW(m_urlHttpRoot + BundleDownLoadControl.DependFileName + "." + "ab");

            _downLoadTimeout = 0;
            while (!dependMd5WWW.isDone)
            {
                if (dependMd5WWW.progress == 0)
                    _downLoadTimeout += Time.deltaTime;
                else
                    _downLoadTimeout = 0;

                if (_downLoadTimeout > 15)
                {
                    m_LabelStr = GameTexts.ConnectFails;
                    OnUpdateProgress(_sliderVal, m_LabelStr, 0);
                    if (m_textLabel != null)
                    {
                        m_textLabel.text = m_LabelStr;
                    }
                    dependMd5WWW.Dispose();

                    Debug.LogError("Server dependAB can't load !!!");

                    yield return true;
                }
                yield return 1;
            }
            if (dependMd5WWW.error != null)
            {
                m_LabelStr = GameTexts.UpdateResourceFails2;
                OnUpdateProgress(_sliderVal, m_LabelStr, 0);
                if (m_textLabel != null)
                {
                    m_textLabel.text = m_LabelStr;
                }

                Debug.LogError("Server dependAB can't load !!!" + dependMd5WWW.error);

                yield return true;
            }

            // InitBundleDepend passes the bundle's text to DependControl.Begin and unloads the
            // bundle.
            InitBundleDepend(dependMd5WWW.assetBundle);
            dependMd5WWW.assetBundle.Unload(false);
            dependMd5WWW = null;

            // Holds the server's key-to-MD5 entries, filled from the downloaded list.
            Dictionary<string, string> serverMd5List = new Dictionary<string, string>();
            GetVersionMd5List(serverMd5WWW.assetBundle, serverMd5List);

                // Keeps only entries that belong to the current level and whose names pass
                // IsPathInsideCache. Rejected names are logged and skipped, so a listed name can
                // never write outside the cache folder.
                foreach (KeyValuePair<string, string> versionKV in serverMd5List)
                {
                    string versionK = versionKV.Key;
                    string versionV = versionKV.Value;

                    if (tempLvResList.Contains(versionK))
                    {
                        if (!IsPathInsideCache(versionK))
                        {
                            Debug.LogError("Server md5Data entry has an invalid file name: " + versionK);
                            continue;
                        }
                        if (!NeedDownloadDic.ContainsKey(versionK))
                        {
                            NeedDownloadDic.Add(versionK, versionV);
                        }
                        else
                        {
                            NeedDownloadDic[versionK] = versionV;
                        }
                    }
                }

            int index = 0;

            _sliderVal = 0;
            OnUpdateProgress(_sliderVal, string.Empty, 0);
            // Each kept entry is classified: n 0 means the MD5 matches and the file exists, so it
            // is skipped; 1 means a new key, appended to the MD5 file; 2 means a changed MD5,
            // replaced; 3 means a matching MD5 whose file is missing, rewritten with the same
            // value.
            foreach (KeyValuePair<string, string> kv in NeedDownloadDic)
            {
                bool FileisUpdate = true;
                index++;
                // Progress counts entries, not bytes: the 3rd of 12 entries gives 0.25.
                _sliderVal = (float)index / NeedDownloadDic.Count;
                OnUpdateProgress(_sliderVal, string.Empty, 0);
                string k = kv.Key;
                string v = kv.Value;
                int n = 0;
                if (_dictLocalMD5.ContainsKey(k))
                {
                    string vv = _dictLocalMD5[k];
                    if (v != vv)
                        n = 2;
                    else if (!_localResourceControl.IsExistFile(k))
                        n = 3;
                }
                else
                {
                    n = 1;
                }

                if (n != 0)
                {
                    Debug.Log("----正在更新资源----");
                    m_LabelStr = GameTexts.UpdateResource2  +"(" + index + "/" + NeedDownloadDic.Count + ")";
                    OnUpdateProgress(_sliderVal, m_LabelStr, 0);
                    if (m_textLabel != null)
                    {
                        m_textLabel.text = m_LabelStr;
                    }
                    // GetResHttpUrl maps the key to its load name and replaces each space with
                    // "%20", leaving every other character unchanged.
                    string url = GetResHttpUrl(k);
                    Debug.Log("从服务器更新文件...:" + m_urlHttpRoot + url);
                    FileisUpdate = true;
                    WWW updateFileWWW = new WWW(m_urlHttpRoot + url);
                    _downLoadTimeout = 0;
                    while (!updateFileWWW.isDone)
                    {
                        if (updateFileWWW.progress == 0)
                            _downLoadTimeout += Time.deltaTime;
                        else
                            _downLoadTimeout = 0;

                        if (_downLoadTimeout > 15)
                        {
                            m_LabelStr = GameTexts.ConnectFails;
                            OnUpdateProgress(_sliderVal, m_LabelStr, 0);
                            if (m_textLabel != null)
                            {
                                m_textLabel.text = m_LabelStr;
                            }
                            updateFileWWW.Dispose();
                            Debug.LogError("Server file can't load !!!");
                            yield return true;
                        }
                        yield return 1;
                    }
                    if (updateFileWWW.error != null)
                    {
                        Debug.LogError("Server file can't load !!!");
                        m_LabelStr = GameTexts.ConnectFails;
                        OnUpdateProgress(_sliderVal, m_LabelStr, 0);
                        if (m_textLabel != null)
                        {
                            m_textLabel.text = m_LabelStr;
                        }
                        FileisUpdate = false;
                        yield return true;
                    }

                    if (FileisUpdate)
                    {
                        _localResourceControl.Delete(url);
                        _localResourceControl.Write(updateFileWWW.bytes, url);

                        // The MD5 line is added or replaced only after the file write, matching
                        // the classification made above.
                        if (n == 1)
                        {
                            _localResourceControl.AppendMD5ToFile(k, v);
                            _dictLocalMD5[k] = v;
                        }
                        else if (n == 2)
                        {
                            _localResourceControl.ReplaceMd5ToFile(k, v);
                            _dictLocalMD5[k] = v;
                        }
                        else if (n == 3)
                        {
                            _localResourceControl.ReplaceMd5ToFile(k, v);
                            _dictLocalMD5[k] = v;
                        }


                        allDownLoadList.Add(k);
                        // Audio files are not bundles, so only other downloads have a bundle to
                        // unload.
                        if (!k.ToString().Contains(".mp3") && !k.ToString().Contains(".ogg"))
                        {
                            if (updateFileWWW.assetBundle != null)
                            {
                                updateFileWWW.assetBundle.Unload(false);
                            }
                        }

                        updateFileWWW.Dispose();
                        updateFileWWW = null;
                    }
                }
                else
                {
                    Debug.Log("跳过文件...:" + k);
                    m_LabelStr =GameTexts.OverDocument+ "(" + index + "/" + NeedDownloadDic.Count + ")";
                    OnUpdateProgress(_sliderVal, m_LabelStr, 0);

                    if (m_textLabel != null)
                    {
                        m_textLabel.text = m_LabelStr;
                    }
                    // A skipped entry still yields one frame so its label update becomes visible.
                    yield return 0;
                }
            }

            // The dependency bundle is fetched again, this time to be stored in the cache for
            // DoInitLocalData.
            string bundlePath = m_urlHttpRoot + BundleDownLoadControl.DependFileName + "." + "ab";

            bool bundleIsUpdate = false;
            _sliderVal = 0;
            m_LabelStr = GameTexts.ResourceDocument;
            OnUpdateProgress(_sliderVal, m_LabelStr, 0);
            if (m_textLabel != null)
            {
                m_textLabel.text = m_LabelStr;
            }
            Debug.Log("从服务器更新文件...:" + bundlePath);

            bundleIsUpdate = true;
            WWW bundleWWW = new WWW(bundlePath);

            _downLoadTimeout = 0;
            while (!bundleWWW.isDone)
            {
                if (bundleWWW.progress == 0)
                    _downLoadTimeout += Time.deltaTime;
                else
                    _downLoadTimeout = 0;

                if (_downLoadTimeout > 15)
                {
                    m_LabelStr = GameTexts.ConnectFails;
                    OnUpdateProgress(_sliderVal, m_LabelStr, 0);
                    if (m_textLabel != null)
                    {
                        m_textLabel.text = m_LabelStr;
                    }
                    bundleWWW.Dispose();

                    Debug.LogError("Server depend file can't read.");

                    yield return true;
                }

                _sliderVal = bundleWWW.progress;
                OnUpdateProgress(_sliderVal, string.Empty, 0);
                yield return 1;
            }

            if (!string.IsNullOrEmpty(bundleWWW.error))
            {
                m_LabelStr =GameTexts.UpdateResourceFails;
                OnUpdateProgress(_sliderVal, m_LabelStr, 0);
                if (m_textLabel != null)
                {
                    m_textLabel.text = m_LabelStr;
                }
                bundleIsUpdate = false;
                Debug.LogError("Server depend file can't read. Error:" + bundleWWW.error);
                yield return true;
            }

            if (bundleIsUpdate)
            {
                _localResourceControl.Delete(BundleDownLoadControl.DependFileName + "." + "ab");
                _localResourceControl.Write(bundleWWW.bytes, BundleDownLoadControl.DependFileName + "." + "ab");
                bundleWWW.assetBundle.Unload(false);
                bundleWWW.Dispose();
                bundleWWW = null;

                //更新本地版本信息
                localVersionStr = UpdateServerVersionToLocal(localVersionStr, serverVersion.gameversion.strVersion, 2);
            }
        }



        // The data stage has no stall timeout; it polls every 0.01 seconds until the request is
        // done.
        bool isNewData = serverVersion.IsNewData(localVersion);
        Debug.Log("isNewData==" + isNewData);
        //更新数据
        WWW serverData = null;
        if (isNewData)
        {
            Debug.Log("-----更新游戏数据-----");
            _sliderVal = 0;
            m_LabelStr = GameTexts.GameData;
            OnUpdateProgress(_sliderVal, m_LabelStr, 0);

            if (m_textLabel != null)
            {
                m_textLabel.text = m_LabelStr;
            }

            serverData = new WWW(m_urlHttpRoot + BundleDownLoadControl.DataFileName + "." + "ab");
            while (!serverData.isDone)
            {
                _sliderVal = serverData.progress;
                OnUpdateProgress(_sliderVal, string.Empty, 0);
                yield return new WaitForSeconds(0.01f);
            }
            if (serverData.error != null)
            {
                m_LabelStr = GameTexts.GameDataFails;
                OnUpdateProgress(_sliderVal, m_LabelStr, 0);
                if (m_textLabel != null)
                {
                    m_textLabel.text = m_LabelStr;
                }
                Debug.LogError("Server data can't download !!!" + serverData.error);

                yield return true;
            }
            _localResourceControl.Delete(BundleDownLoadControl.DataFileName + "." + "ab");
            _localResourceControl.Write(serverData.bytes, BundleDownLoadControl.DataFileName + "." + "ab");

            serverData.assetBundle.Unload(false);
            serverData.Dispose();
            serverData = null;

            localVersionStr = UpdateServerVersionToLocal(localVersionStr, serverVersion.gameversion.strVersion, 3);
            Debug.Log("UpdateServerVersionToLocal===" + localVersionStr);
        }

        // Reached whether or not any update stage ran, so the local bundles are always loaded
        // last.
        InitLocalData();
    }

    public void InitLocalData()
    {
        Debug.Log("------初始化数据-------");
        StartCoroutine(DoInitLocalData());
    }

    /// <summary>
    /// Loads the cached dependency and data bundles and finishes loading. This is the only call
    /// that passes 1 as the progress flag.
    /// </summary>
    private IEnumerator DoInitLocalData()
    {
        _sliderVal = 0;
        m_LabelStr = GameTexts.GoGame;
        OnUpdateProgress(_sliderVal, m_LabelStr, 1);
        if (m_textLabel != null)
        {
            m_textLabel.text = m_LabelStr;
        }
        //加载dependAB
        if (GameDataLoaderConfig.ResLoaderFlag == 0)
        {
            WWW DependABWWW = _localResourceControl.Read(DependFileName + "." + "ab");
            yield return DependABWWW;
            if (DependABWWW.error != null)
            {
                Debug.LogError("local depend can't load !!!" + DependABWWW.error);
                yield return true;
            }
            InitBundleDepend(DependABWWW.assetBundle);
            DependABWWW.assetBundle.Unload(false);
            DependABWWW.Dispose();
            DependABWWW = null;
        }


        if (GameDataLoaderConfig.DataLoaderFlag == 0)
        {
            WWW localDataWWW = _localResourceControl.Read(BundleDownLoadControl.DataFileName + "." + "ab");

            yield return localDataWWW;
            if (localDataWWW.error != null)
            {
                Debug.LogError("local data can't load !!!");
                yield return true;
            }
            // The data bundle is handed to GameDataLoader without being unloaded here, unlike the
            // other bundles read in this class.
            Singleton<GameDataLoader>.Instance.SetDataAB(localDataWWW.assetBundle);
        }

        // Frees assets and memory left over from the update stages before loadingFinish is raised.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        Debug.Log("-----进入游戏-----");
        isLoadingFinish = true;
    }

    /// <summary>
    /// Each frame this either starts or watches the queued download, or watches the asset move; a
    /// running download takes priority over the move monitor.
    /// </summary>
    void Update()
    {
        if (!_bInLoading && mResourceLoadInfos.Count > 0)
        {
            // Only the head of the queue is started; it stays queued until its loads finish.
            ThreadDownload(mResourceLoadInfos.First.Value);
        }

        if (_bInLoading)
        {
            int nCount = 0;
            foreach (var item in _threadIndownList)
            {
                nCount += item._cout;
            }
            // Progress is the sum of per-coroutine load counts over the request's asset count;
            // both read the same shared list, which DoThreadDownLoad shrinks as assets finish.
            _sliderVal = (float)nCount / (float)(_currentLoadInfo.assets.Count);
            OnUpdateProgress(_sliderVal, string.Empty, 0);
            if (BeThreadDownloadOver())
            {
                // The finished request is removed before its callback runs, and the state is reset
                // afterwards, so the next request can start on the following frame.
                if (mResourceLoadInfos != null && mResourceLoadInfos.Contains(_currentLoadInfo))
                    mResourceLoadInfos.Remove(_currentLoadInfo);

                //下载完成
                if (_currentLoadInfo.callbackDel != null)
                    _currentLoadInfo.callbackDel(_currentLoadInfo.userData);
                _bInLoading = false;
                _currentLoadInfo = null;
                _threadIndownList.Clear();
                _threadIndownList = new List<ThreadDownloadInfo>();
            }
        }
        else if (_bInMoving)
        {
            int nCount = 0;
            // Starts at 1 so an empty move list gives 0/1 instead of a division by zero.
            int maxCount = 1;
            if (_ThreadInMoveList.Count > 0)
                maxCount = _ThreadInMoveList[0]._totalCount;

            foreach (ThreadMoveAssetInfo item in _ThreadInMoveList)
            {
                nCount += item._cout;

                // Every entry is rewritten on each frame: WriteLocalMd5File appends a key the
                // first time and replaces its line after that.
                foreach (KeyValuePair<string, string> kv in item._fileInfo)
                {
                    WriteLocalMd5File(kv);
                }
            }
            _sliderVal = (float)nCount / (float)(maxCount);
            m_LabelStr = GameTexts.InitialResource2 +"("+nCount +"/"+ maxCount+")";
            OnUpdateProgress(_sliderVal, m_LabelStr, 0);
            if (m_textLabel != null)
            {
                m_textLabel.text = m_LabelStr;
            }
            // An empty list also counts as finished.
            if (BeThreadMoveOver())
            {
                _bInMoving = false;
                StartCoroutine(OnThreadMoveEnd());
            }
        }

    }

    /// <summary>
    /// Adds a key's MD5 line when the key is new and replaces the line otherwise; _dictLocalMD5
    /// gets the value either way.
    /// </summary>
    private void WriteLocalMd5File(KeyValuePair<string, string> kv)
    {
        //type 1:添加一条 2:替换一条
        bool n = true;
        string k = kv.Key;
        string v = kv.Value;
        if (_dictLocalMD5.ContainsKey(k))
        {
            n = false;
        }
        if (n)
        {
            _localResourceControl.AppendMD5ToFile(k, v);
            _dictLocalMD5[k] = v;
        }
        else
        {
            _localResourceControl.ReplaceMd5ToFile(k, v);
            _dictLocalMD5[k] = v;
        }
    }
    /// <summary>
    /// True when no move item still has _inMove set.
    /// </summary>
    private bool BeThreadMoveOver()
    {
        foreach (ThreadMoveAssetInfo item in _ThreadInMoveList)
        {
            if (item._inMove)
                return false;
        }
        return true;
    }
    /// <summary>
    /// Same tail as MoveStreamingAssetToCache, copying the dependency bundle and recording the
    /// version, but it takes the version from _version and clears the move list first.
    /// </summary>
    private IEnumerator OnThreadMoveEnd()
    {
        //第三步加载bundleDepend.ab
        string bundlePath = BundleConfig.STEAMASSET_PATH + BundleDownLoadControl.DependFileName + ".ab";
        WWW bundleWWW = new WWW(bundlePath);
        yield return bundleWWW;
        if (!string.IsNullOrEmpty(bundleWWW.error))
        {
            Debug.LogError("Client md5 file can't read. Error:" + bundleWWW.error);
            yield return true;
        }
        _localResourceControl.Delete(BundleDownLoadControl.DependFileName + ".ab");
        _localResourceControl.Write(bundleWWW.bytes, BundleDownLoadControl.DependFileName + ".ab");
        bundleWWW.assetBundle.Unload(false);
        bundleWWW.Dispose();
        bundleWWW = null;

        _ThreadInMoveList.Clear();
        _localResourceControl.WriteNewVersionFile(_version);
        CompareVersions();
    }

    /// <summary>
    /// In Resources mode, or for UI, the path is turned into a Resources path:
    /// "Assets/Resources/ui/main.prefab" becomes "ui/main", and resName and type are not used.
    /// Otherwise the bundle must already be cached by Download, or null is returned.
    /// </summary>
    public UnityEngine.Object LoadBundleResource(string assetName, string resName, bool bMainAsset, System.Type type, bool isUI = false)
    {
        if(GameDataLoaderConfig.ResLoaderFlag == 1 ||isUI)
        {
            assetName = assetName.Replace("Assets/Resources/", string.Empty);
            // Cutting at the first '.' also cuts a folder name that contains a dot.
            assetName = assetName.Split('.')[ 0];
            return Resources.Load(assetName);
        }
        AssetBundle assetbundle = FindBundleInCache(assetName,false);
        UnityEngine.Object ret = null;
        if (assetbundle != null)
        {
            if (bMainAsset)
            {
                ret = assetbundle.mainAsset;
            }
            else
            {
                ret = assetbundle.LoadAsset(resName, type);
            }
        }
        return ret;
    }
    /// <summary>
    /// In bundle mode this reads "Assets/Resources/" + musicPath + ".mp3" from the cache and
    /// creates a streamed, non-3D MPEG clip named after musicPath.
    /// </summary>
    public AudioClip LoadMusic(string musicPath)
    {
        AudioClip clip = null;
        if (GameDataLoaderConfig.ResLoaderFlag == 1)
        {
            return Resources.Load(musicPath) as AudioClip;
        }
        string path = "Assets/Resources/" + musicPath + ".mp3";
        path = "Assets/Resources/" + musicPath + ".mp3";
        WWW localSound = _localResourceControl.Read(path);
        
        if (localSound != null)
        {
            clip = localSound.GetAudioClip(false, true, AudioType.MPEG);
            clip.name = musicPath;
        }
        return clip;
    }

    /// <summary>
    /// Queues a cache load for the given assets and all their dependencies; the callback fires from
    /// Update once every load finishes.
    /// </summary>
    public void Download(List<string> assets, DownLoadCallbackDel callbackDel, object userData, bool isMp3,bool useLocal = true)
    {
        // An empty request calls back only in Resources mode; in bundle mode it returns without
        // calling back.
        if (assets == null || assets.Count == 0)
        {
            if (GameDataLoaderConfig.ResLoaderFlag == 1)
            {
                if (callbackDel != null)
                    callbackDel(userData);
            }
            return;
        }

        //把每个asset的依赖也加上
        List<string> reqAssets = new List<string>();
        for (int i = 0; i < assets.Count; i++)
        {
            string asset = assets[i];

            // Dependencies come before their asset and are added once; the asset itself is added
            // without a check. For [A, B] where both depend on C, the result is [C, A, B].
            List<string> depends = Singleton<DependControl>.Instance.FindBundleDepends(asset);
            if (depends != null)
            {
                for (int n = 0; n < depends.Count; n++)
                {
                    string dep = depends[n];
                    if (!reqAssets.Contains(dep))
                        reqAssets.Add(dep);
                }
            }
            reqAssets.Add(asset);
        }
        
        ResourceLoadInfo downLoadUnit = new ResourceLoadInfo();
        downLoadUnit.assets = reqAssets;
        downLoadUnit.callbackDel = callbackDel;
        downLoadUnit.useLocal = useLocal;
		downLoadUnit.userData = userData;
        downLoadUnit.isMp3 = isMp3;
        // In Resources mode nothing needs loading, so the callback runs at once and nothing is
        // queued.
        if (GameDataLoaderConfig.ResLoaderFlag == 1)
        {
            if (downLoadUnit.callbackDel != null)
                downLoadUnit.callbackDel(downLoadUnit.userData);
            return;
        }
        mResourceLoadInfos.AddLast(downLoadUnit);
    }

    /// <summary>
    /// "x" gives "Assets/Resources/x.asset"; null or empty gives an empty string.
    /// </summary>
    public static string GetDownLoadAssetPath(string name)
    {
        if (name == null || name == string.Empty)
            return string.Empty;
        return "Assets/Resources/" + name + ".asset";
    }

    /// <summary>
    /// Returns null for an uncached name. With the flag set, the entry is only removed from the
    /// cache, not unloaded, so the caller takes over the bundle.
    /// </summary>
    public AssetBundle FindBundleInCache(string assetName, bool destoryInCacheBundle)
    {
        AssetBundle result = null;
        _dictLocalCatchs.TryGetValue(assetName, out result);
        if (destoryInCacheBundle)
            _dictLocalCatchs.Remove(assetName);
        return result;
    }
    public bool CheckBundleExist(string assetName)
    {
        return _dictLocalCatchs.ContainsKey(assetName);
    }


    /// <summary>
    /// Reads one "key$md5" pair per line. Split never returns a null first element, so every line
    /// is added. A line without '$' has no second element and the index throws, and a repeated key
    /// makes Dictionary.Add throw. The bundle is unloaded with its objects at the end.
    /// </summary>
    private void GetVersionMd5List(AssetBundle ab, Dictionary<string, string> cacheMd5)
    {
        TextAsset versionMD5 = ab.mainAsset as TextAsset;

        MemoryStream stream = new MemoryStream(versionMD5.bytes);
        StreamReader reader = new StreamReader(stream);

        while (!reader.EndOfStream)
        {
            string str = reader.ReadLine();

            char[] sp = new char[1] { '$' };
            string[] strSplit = str.Split(sp);
            
            if (strSplit[0] != null)
                cacheMd5.Add(strSplit[0], strSplit[1]);
        }
        reader.Close();
        ab.Unload(true);
        Resources.UnloadAsset(versionMD5);
    }
    /// <summary>
    /// Audio assets keep their name; others become the text before the first '.' plus ".ab".
    /// </summary>
    public string GetLocalLoadName(string asset, bool isMp3)
    {
        if (isMp3)
            return asset;

        string name = asset.Split('.')[0] + ".ab";

        return name;
    }

    /// <summary>
    /// Sums the counts before the given position: counts [3, 5, 2] with index 2 give 8.
    /// </summary>
    private int getRangeIndex(List<int> countlist, int index)
    {
        int tmpIndex = 0;
        for (int i = 0; i < index; i++)
            tmpIndex += countlist[i];

        return tmpIndex;
    }

    /// <summary>
    /// Starts a queued request: it resets the per-request state, adds one status record per asset,
    /// and starts one coroutine per asset index, each walking the whole shared list.
    /// </summary>
    private void ThreadDownload(ResourceLoadInfo downLoadUnit)
    {
        _wwwList.Clear();
        _bInLoading = true;
        _threadIndownList = new List<ThreadDownloadInfo>();
        _currentLoadInfo = downLoadUnit;
        
        // This is the request's own list object, so removals in DoThreadDownLoad also shrink
        // _currentLoadInfo.assets.
        CurrentAssetList = downLoadUnit.assets;

        for (int j = 0; j < CurrentAssetList.Count; j++)
            _threadIndownList.Add(new ThreadDownloadInfo());

        for (int j = 0; j < CurrentAssetList.Count; j++)
            BeginCreateThread(CurrentAssetList, j);

    }

    List<string> CurrentAssetList = new List<string>();
    /// <summary>
    /// At the cap, no coroutine starts for this index and its status record keeps _inLoading false,
    /// so BeThreadDownloadOver does not wait on it.
    /// </summary>
    private void BeginCreateThread(List<string> assets, int threadid)
    {
        if (_CurrentThreadCount < _MaxThreadCount)
        {
            _CurrentThreadCount++;
            StartCoroutine(DoThreadDownLoad(assets, threadid));
        }
    }

    /// <summary>
    /// Walks a copy of the list so removals from the shared list do not break the loop. Assets
    /// already cached are dropped at once. Several coroutines can read the same asset; the
    /// ContainsKey check keeps only the first bundle, and a failed read is still counted and
    /// removed.
    /// </summary>
    private IEnumerator DoThreadDownLoad(List<string> assets, int threadId)
    {
        _threadIndownList[threadId]._inLoading = true;
        foreach (string asset in new List<string>(assets))
        {
            if (_dictLocalCatchs.ContainsKey(asset))
            {
                CurrentAssetList.Remove(asset);
                continue;
            }
            string assetName = GetLocalLoadName(asset, false);

            WWW www = _localResourceControl.Read(assetName);
            _wwwList.Add(www);

            yield return www;
            if (www.error!=null)
            {
                Debug.Log("DownLoad Error: " + www.error);
            }
            else if (!_dictLocalCatchs.ContainsKey(asset))
            {
                _dictLocalCatchs.Add(asset, www.assetBundle);
            }
            _threadIndownList[threadId]._cout++;

            www.Dispose();
            www = null;
            Debug.Log("DownLoad : asset=" + asset);

            CurrentAssetList.Remove(asset);
        }

        _CurrentThreadCount--;
        _threadIndownList[threadId]._inLoading = false;


        // If assets are still listed when this coroutine ends, it starts again on the remainder
        // under the same index.
        if (CurrentAssetList != null && CurrentAssetList.Count != 0)
        {
            BeginCreateThread(CurrentAssetList, threadId);
        }
        
    }

    /// <summary>
    /// True when no status record is still loading; an empty or null list also counts as finished.
    /// </summary>
    private bool BeThreadDownloadOver()
    {
        if (_threadIndownList != null && _threadIndownList.Count > 0)
        {
            foreach (ThreadDownloadInfo item in _threadIndownList)
            {
                if (item._inLoading)
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Unloads the named bundle and each of its direct dependencies that is cached, including
    /// dependencies other cached bundles may still share, and removes them all from the cache.
    /// </summary>
    public void DestroyBundle(string assetName, bool unloadAllLoadObjects)
    {
        if (_dictLocalCatchs.ContainsKey(assetName))
        {
            AssetBundle ab = _dictLocalCatchs[assetName];

            if (ab != null)
            {
                ab.Unload(unloadAllLoadObjects);
            }
            _dictLocalCatchs.Remove(assetName);

            List<string> depends = Singleton<DependControl>.Instance.FindBundleDepends(assetName);
            if (depends != null)
            {
                foreach (var depend in depends)
                {
                    if (_dictLocalCatchs.ContainsKey(depend))
                    {
                        AssetBundle ab1 = _dictLocalCatchs[depend];
                        ab1.Unload(unloadAllLoadObjects);
                        _dictLocalCatchs.Remove(depend);
                    }
                }
            }

        }
    }

    /// <summary>
    /// Unloads every cached bundle and empties the cache; a null entry is skipped.
    /// </summary>
    public void DestoryAllBundle(bool unloadAllLoadObjects)
    {
        if (_dictLocalCatchs == null)
            return;

        foreach (KeyValuePair<string, AssetBundle> kv in _dictLocalCatchs)
        {
            AssetBundle ab = kv.Value;
            if (ab != null)
            {
                ab.Unload(unloadAllLoadObjects);
            }
        }
        _dictLocalCatchs.Clear();
    }
    /// <summary>
    /// With no subscribers the report is dropped.
    /// </summary>
    private void OnUpdateProgress(float value, string text,int isUpdateFlag = 0)
    {
        if (OnUpdateProgressText != null)
            OnUpdateProgressText(value, text,isUpdateFlag);
    }

    /// <summary>
    /// Hands the bundle's main text asset to DependControl.Begin, then unloads the bundle with its
    /// objects and the text asset.
    /// </summary>
    private void InitBundleDepend(AssetBundle ab)
    {

        TextAsset dependTextAsset = ab.mainAsset as TextAsset;

        string content = dependTextAsset.text;

        Singleton<DependControl>.Instance.Begin(content);

        ab.Unload(true);
        Resources.UnloadAsset(dependTextAsset);
    }

    public string GetResHttpUrl(string assetName)
    {
        assetName = GetAssetLoadName(assetName);

        StringBuilder sb = new StringBuilder();
        foreach (var ch in assetName)
        {
            if (ch == ' ')
                sb.Append("%20");
            else
                sb.Append(ch);
        }
        return sb.ToString();
    }


    /// <summary>
    /// Rejects empty or rooted names and any name with a ".." segment split on '/' or '\\'.
    /// "ui/x.ab" passes; "ui/../x.ab" and "/x.ab" do not.
    /// </summary>
    private static bool IsPathInsideCache(string name)
    {
        if (string.IsNullOrEmpty(name) || Path.IsPathRooted(name))
            return false;
        foreach (string part in name.Split('/', '\\'))
        {
            if (part == "..")
                return false;
        }
        return true;
    }

    /// <summary>
    /// The audio check is case-insensitive and matches ".mp3" or ".ogg" anywhere in the name; other
    /// names keep only the text before the first '.'.
    /// </summary>
    public string GetAssetLoadName(string name)
    {
        if (name.ToLower().Contains(".mp3") || name.ToLower().Contains(".ogg"))
            return name;
        string[] arry = name.Split('.');
        name = arry[0] + ".ab";
        return name;
    }
    private bool isWriteLevelEnd;
    /// <summary>
    /// Both versions must have at least four dot-separated fields, and type picks the field, 0 to
    /// 3, copied from server to local; the new string is written to the version file before it is
    /// returned.
    /// </summary>
    public string UpdateServerVersionToLocal(string localVersionStr,string serverVersion,int type)
    {
        string[] localVersionArr = localVersionStr.Split('.');//A.B.C.D
        string[] serverVersionArr = serverVersion.Split('.');//A.B.C.D

        localVersionArr[type] = serverVersionArr[type];//A.B.C.D

        string nowLocalVersionStr = localVersionArr[0] + "." + localVersionArr[1] + "." + localVersionArr[2] + "." + localVersionArr[3];

        _localResourceControl.WriteNewVersionFile(nowLocalVersionStr);

        return nowLocalVersionStr;
    }
    /// <summary>
    /// Builds the package path as a folder chosen by the Platform setting plus a fixed file name;
    /// values 7, 8 and 10 to 13 share one folder, and any unlisted value gives no folder.
    /// </summary>
    public string GetUpdateClientName()
    {
        int platform;
        string platformStr = string.Empty;

        platform = Singleton<GamePlayerConfig>.Instance.GetInteger("Platform");

        if (platform == 1)
        {
            platformStr = "UC/";
        }
        else if (platform == 2)
        {
            platformStr = "QH360/";
        }
        else if (platform == 3)
        {
            platformStr = "DK/";
        }
        else if (platform == 4)
        {
            platformStr = "DJ/";
        }
       
        else if (platform == 5)
        {
            platformStr = "Gfan/";
        }
        else if (platform == 6)
        {
            platformStr = "WDJ/";
        }
        else if (platform == 7 || platform == 8 || platform == 10 || platform == 11 || platform == 12 || platform == 13)
        {
            platformStr = "CK/";
        }
        else if (platform == 0)
        {
            platformStr = "Default/";
            
        }
        
        string apkName = "BlackWing.apk";

        apkName = "BlackWing.apk";

        return platformStr + apkName;
    }

    /// <summary>
    /// FileMode.Create truncates any old file and writes one line: the level, '$', and
    /// MyMD5.Encrypt of the same number. The write is synchronous, so isWriteLevelEnd is true
    /// before this returns.
    /// </summary>
    public void OnWriteSaveLevel(int level)
    {
        BundleConfig bundleConfig = new BundleConfig();

        string path = BundleConfig.LOCAL_RESOURCE_PATH + "level.txt";

        using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete))
        {
            string content = level.ToString() + "$" + MyMD5.Encrypt(level.ToString());
            StreamWriter sw = new StreamWriter(fs);
            sw.WriteLine(content);
            isWriteLevelEnd = true;
            sw.Close();
            sw.Dispose();
            fs.Close();
            fs.Dispose();
        }
    }


}
