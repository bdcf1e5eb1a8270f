/*
 * Brings the game's local resource cache up to date at startup and then loads the data and
 * language bundles. First it copies packaged files from the streaming-asset path into a local
 * cache, skipping files whose MD5 already matches. Next it downloads MD5 manifests, compares them
 * with a local `name$md5` record file and fetches the changed files. Event handlers from
 * UpdateGD_asy and Game only set flags or queue names, and Update acts on them later on the main
 * thread. _dictLocalMD5 and the MD5 record file track what is on disk. NewNeedDownloadDic,
 * DownloadList, DownloadUrlList and DownloadDic hold one download batch, which checkMD5 clears and
 * GetVersionMd5ListServer fills. The object survives scene loads until endInitExlData or
 * loadLanguageGDAssetBundle destroys it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class Loadddd : MonoBehaviour
{
    private const string PROTOCOL = "file:///";


    public int Update_Type;

    public GameObject labell;

    private BundleConfig bc;

    /// <summary>
    /// Server-side asset name to MD5 map, filled by GetVersionMd5ListServer from the locally saved
    /// manifests. Entries from the language manifest are keyed as LanguageDir + "/" + name.
    /// ReWriteMd52 reads it to record a hash once a download finishes. checkMD5 does not clear it,
    /// and Dictionary.Add throws on a repeated key, so keys must be unique across the manifests
    /// read into it.
    /// </summary>
    public Dictionary<string, string> serverMd5List = new Dictionary<string, string>();

    /// <summary>
    /// Created on first use by whichever method needs it; its Read returns the WWW used to open
    /// cached bundles.
    /// </summary>
    private LocalBundleControl localDown;

    /// <summary>
    /// In-memory copy of the local MD5 record file, reloaded by InitLocalMd5List.
    /// MoveStreamAssetToCacheOne updates it next to every append or replace so the two stay in step
    /// during a copy.
    /// </summary>
    private Dictionary<string, string> _dictLocalMD5 = new Dictionary<string, string>();

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null once the object has been destroyed
    /// after loading.
    /// </summary>
    public static Loadddd Instance;

    /// <summary>
    /// One-shot flag set by initDate; Update clears it and runs ini on the next frame.
    /// </summary>
    private bool isinit;

    /// <summary>
    /// Working copy of serverMd5List that is compared against _dictLocalMD5; a later duplicate key
    /// overwrites the earlier value.
    /// </summary>
    private Dictionary<string, string> NeedDownloadDic = new Dictionary<string, string>();

    /// <summary>
    /// Asset name to reason for download: 1 when there is no local record, 2 when the recorded hash
    /// differs, 3 when the hash matches but the .ab file is missing. ReWriteMd52 appends a record
    /// for 1 and replaces it for 2 or 3.
    /// </summary>
    private Dictionary<string, int> NewNeedDownloadDic = new Dictionary<string, int>();

    /// <summary>
    /// Names to fetch, kept index-aligned with DownloadUrlList; when it is not empty,
    /// Depend_fileName is added last.
    /// </summary>
    private List<string> DownloadList = new List<string>();

    private List<string> DownloadUrlList = new List<string>();

    /// <summary>
    /// Per-file download state: 0 waiting, 1 started, 2 written to disk. DownloadFiews treats the
    /// batch as finished only when every entry is 2.
    /// </summary>
    private Dictionary<string, int> DownloadDic = new Dictionary<string, int>();

    /// <summary>
    /// Names reported by DownloadOver; Update drains it through ReWriteMd5 each frame it is
    /// non-empty.
    /// </summary>
    private List<string> DownloadOverList = new List<string>();

    /// <summary>
    /// One-shot flag set by checkMD5_SWITCH and consumed in Update to start the server manifest
    /// comparison.
    /// </summary>
    private bool isCheckMD5;

    /// <summary>
    /// One-shot flag set by downLoadMd5_SWITCH and consumed in Update to start the manifest
    /// downloads.
    /// </summary>
    private bool isDownLoadMd5;

    public List<string> downloadList = new List<string>();

    /// <summary>
    /// Set only by load(string); it makes ini reload just the language bundle instead of entering
    /// the game.
    /// </summary>
    private bool isChangeLanguage;

    /// <summary>
    /// Threshold for the copy loop: when currentMoveAssetIndex reaches it, the loop yields a single
    /// frame before starting the next copy coroutine.
    /// </summary>
    private int maxMoveAssetIndex = 7;

    /// <summary>
    /// Last value forwarded to CheckVersionMgr; compared with CurrectProgress so the progress UI is
    /// updated at most once per frame and only on change.
    /// </summary>
    private float LastProgress;

    private float CurrectProgress;

    /// <summary>
    /// Count of copy coroutines that have finished, whether by skip, failure or success;
    /// MoveStreamingAssetToCache waits until it equals the manifest size.
    /// </summary>
    private int moveAssetIndex;

    /// <summary>
    /// Copy coroutines started but not yet finished: incremented by the launching loop and
    /// decremented by each coroutine on every exit path.
    /// </summary>
    private int currentMoveAssetIndex;

    /// <summary>
    /// Copy progress in the range 0 to 1, shared by all copy coroutines and shown through
    /// CheckVersionMgr.Setprogress.
    /// </summary>
    private float _sliderVal;

    /// <summary>
    /// While true, Update calls DownloadFiews every frame to start queued downloads and detect
    /// completion.
    /// </summary>
    private bool DownLoadingFiles;

    /// <summary>
    /// Seconds a manifest download has made no progress. It is shared by the manifest coroutines,
    /// which run one after another; file downloads use their own local timer instead.
    /// </summary>
    private float _downLoadTimeout;

    /// <summary>
    /// Number of downloads in flight, recounted from DownloadDic at the start of each DownloadFiews
    /// call.
    /// </summary>
    private int downloadnum;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Subscribes to the pipeline events; OnDisable removes exactly the same handlers, so the two
    /// lists must be kept in step when an event is added.
    /// </summary>
    private void OnEnable()
    {
        Singleton<UpdateGD_asy>.Instance.checkMd5Evt += checkMD5_SWITCH;
        Singleton<UpdateGD_asy>.Instance.finshLoadEvt += initDate;
        Singleton<UpdateGD_asy>.Instance.downloadMD5fileEvt += downLoadMd5_SWITCH;
        Singleton<Game>.Instance.ExlDataInitStartEvt += startInitExlData;
        Singleton<Game>.Instance.ExlDataInitEndEvt += endInitExlData;
        Singleton<UpdateGD_asy>.Instance.Setprogressevt += Setprogress;
        Singleton<UpdateGD_asy>.Instance.DownloadOverEvt += DownloadOver;
    }

    private void OnDisable()
    {
        Singleton<UpdateGD_asy>.Instance.checkMd5Evt -= checkMD5_SWITCH;
        Singleton<UpdateGD_asy>.Instance.finshLoadEvt -= initDate;
        Singleton<UpdateGD_asy>.Instance.downloadMD5fileEvt -= downLoadMd5_SWITCH;
        Singleton<Game>.Instance.ExlDataInitStartEvt -= startInitExlData;
        Singleton<Game>.Instance.ExlDataInitEndEvt -= endInitExlData;
        Singleton<UpdateGD_asy>.Instance.Setprogressevt -= Setprogress;
        Singleton<UpdateGD_asy>.Instance.DownloadOverEvt -= DownloadOver;
    }

    /// <summary>
    /// Keeps the object across scene loads so coroutines and event handlers survive until the
    /// pipeline ends.
    /// </summary>
    private void Start()
    {
        UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
    }

    /// <summary>
    /// Runs the deferred work on the main thread. Each flag is cleared before its method runs, so
    /// an event leads to exactly one call even if the method raises the next event.
    /// </summary>
    private void Update()
    {
        if (isinit)
        {
            isinit = false;
            ini();
        }
        if (isCheckMD5)
        {
            isCheckMD5 = false;
            checkMD5();
        }
        if (isDownLoadMd5)
        {
            isDownLoadMd5 = false;
            downloadMD5();
        }
        if (DownLoadingFiles)
        {
            DownloadFiews();
        }
        // Setprogress only stores the value; the UI call happens here so it runs once per frame on
        // the main thread.
        if (LastProgress != CurrectProgress)
        {
            LastProgress = CurrectProgress;
            Game.CheckVersionMgr.Setprogress(LastProgress, string.Empty);
        }
        // Finished downloads are turned into MD5 records here rather than in the download
        // coroutine, batching the file writes.
        if (DownloadOverList.Count != 0)
        {
            ReWriteMd5();
        }
    }

    /// <summary>
    /// Decides whether packaged files must be copied into the cache. The copy starts when the root
    /// folder does not exist yet, when the cache folder has no top-level files, or when
    /// CheckVersionMgr.NeedMoveData says so. Otherwise it goes straight to CheckVersion.
    /// </summary>
    public void CheckIfMoveStreamingAsset()
    {
        GameFps gameFps;
        if (GameFps.GetInstance() != null)
        {
            GameSendMsg.C2SAddNewGuide(-1, 2);
            gameFps = GameFps.GetInstance();
            if (gameFps != null)
            {
                gameFps.logPost(3);
            }
        }
        if (localDown == null)
        {
            localDown = new LocalBundleControl();
        }
        // Loaded before any copy starts so MoveStreamAssetToCacheOne can skip files whose recorded
        // hash already matches.
        _dictLocalMD5 = InitLocalMd5List();
        if (!Directory.Exists(Singleton<UpdateGD_asy>.Instance.rootPath))
        {
            Directory.CreateDirectory(Singleton<UpdateGD_asy>.Instance.rootPath);
            StartMoveData();
            return;
        }
        string lOCAL_RESOURCE_PATH = BundleConfig.LOCAL_RESOURCE_PATH;
        // Drops the final character, assumed to be the trailing separator, so the folder can be
        // listed; for example ".../Res/" becomes ".../Res". Directory.GetFiles sees only top-level
        // files, so files in subfolders alone count as empty.
        lOCAL_RESOURCE_PATH = lOCAL_RESOURCE_PATH.Substring(0, lOCAL_RESOURCE_PATH.Length - 1);
        string[] files = Directory.GetFiles(lOCAL_RESOURCE_PATH);
        if (files.Length == 0)
        {
            StartMoveData();
        }
        else if (Game.CheckVersionMgr.NeedMoveData())
        {
            StartMoveData();
        }
        else
        {
            Game.CheckVersionMgr.CheckVersion();
        }
    }

    public int GetdictLocalMD5Count()
    {
        return _dictLocalMD5.Count;
    }

    private void StartMoveData()
    {
        GameDebug.Log("要移动", "MyDebug=");
        GameDebug.Log("本地缓存地址 ：： " + BundleConfig.LOCAL_RESOURCE_PATH, "MyDebug=");
        Game.CheckVersionMgr.Setprogress(0f, GameTexts.InitialResource1);
        StartCoroutine(MoveStreamingAssetToCache(GamePlayerConfig.ClientVersion));
    }

    /// <summary>
    /// Copies the packaged dataMD5.ab and resMD5.ab manifests (each only when its loader flag is 0)
    /// and merges their entries into tmpMD5List. It then copies every listed file, waits for all
    /// copies, and copies bundleDepend.ab. The version is written only at the very end, and a
    /// failed manifest or bundleDepend.ab read returns to CheckVersion early, before any version is
    /// written.
    /// </summary>
    private IEnumerator MoveStreamingAssetToCache(string version)
    {
        Dictionary<string, string> tmpMD5List = new Dictionary<string, string>();
        if (GameFps.GetInstance() != null)
        {
            GameFps gf = GameFps.GetInstance();
            if (gf != null)
            {
                gf.logPost(5);
            }
        }
        if (GameDataLoaderConfig.DataLoaderFlag == 0)
        {
            GameDebug.Log("----开始从客户端复制dataMD5.ab文件到本地磁盘----", "MyDebug=");
            GameDebug.Log(BundleConfig.STEAMASSET_PATH + "dataMD5.ab", "MyDebug=");
            string md5Path = BundleConfig.STEAMASSET_PATH + "dataMD5.ab";
            WWW md5WWW = new WWW(md5Path);
            yield return md5WWW;
            GameDebug.Log("----复制dataMD5.ab文件到本地磁盘完成----", "MyDebug=");
            if (!string.IsNullOrEmpty(md5WWW.error))
            {
                GameDebug.Log("Client md5 file can't read:" + md5WWW.error, "MyDebug=");
                yield return true;
                Game.CheckVersionMgr.CheckVersion();
                yield break;
            }
            else
            {
                // The entries are read before the manifest bundle is saved to disk;
                // GetMoveVersionMd5List unloads the bundle with unloadAllLoadedObjects true.
                GetMoveVersionMd5List(md5WWW.assetBundle, tmpMD5List);
                // The old copy is removed, then the raw bytes are written, so the cache always
                // holds this build's manifest.
                DeleteFile("dataMD5.ab");
                WriteFile(md5WWW.bytes, "dataMD5.ab");
                if (md5WWW != null && md5WWW.assetBundle != null)
                {
                    md5WWW.assetBundle.Unload(false);
                }
                md5WWW.Dispose();
                md5WWW = null;
                // Progress and both copy counters start from zero before the copy loop; when both
                // manifests are read, the second reset happens before any copy has begun.
                _sliderVal = 0f;
                Game.CheckVersionMgr.Setprogress(_sliderVal, GameTexts.InitialResource1);
                moveAssetIndex = 0;
                currentMoveAssetIndex = 0;
            }
        }
        if (GameDataLoaderConfig.ResLoaderFlag == 0)
        {
            GameDebug.Log("----开始从客户端复制resMD5.ab文件到本地磁盘----", "MyDebug=");
            string md5Path = BundleConfig.STEAMASSET_PATH + "resMD5.ab";
            WWW md5WWW = new WWW(md5Path);
            yield return md5WWW;
            GameDebug.Log("----复制resMD5.ab文件到本地磁盘完成----", "MyDebug=");
            if (!string.IsNullOrEmpty(md5WWW.error))
            {
                GameDebug.Log("Res md5 file can't read:" + md5WWW.error, "MyDebug=");
                yield return true;
                Game.CheckVersionMgr.CheckVersion();
                yield break;
            }
            else
            {
                GetMoveVersionMd5List(md5WWW.assetBundle, tmpMD5List);
                DeleteFile("resMD5.ab");
                WriteFile(md5WWW.bytes, "resMD5.ab");
                if (md5WWW != null && md5WWW.assetBundle != null)
                {
                    md5WWW.assetBundle.Unload(false);
                }
                md5WWW.Dispose();
                md5WWW = null;
                _sliderVal = 0f;
                Game.CheckVersionMgr.Setprogress(_sliderVal, GameTexts.InitialResource1);
                moveAssetIndex = 0;
                currentMoveAssetIndex = 0;
            }
        }
        // Each entry gets its own coroutine, so copies overlap. For example, with the threshold at
        // 7 and 20 entries, the loop pauses a frame each time 7 copies are in flight, then keeps
        // launching.
        foreach (KeyValuePair<string, string> kv in tmpMD5List)
        {
            if (currentMoveAssetIndex >= maxMoveAssetIndex)
            {
                yield return 0;
            }
            string k = kv.Key;
            string v = kv.Value;
            StartCoroutine(MoveStreamAssetToCacheOne(k, v, tmpMD5List.Count));
            currentMoveAssetIndex++;
        }
        // Waits frame by frame until every copy coroutine has counted itself in moveAssetIndex.
        // Skipped and failed copies count too, so this loop ends even when some files are
        // unreadable.
        while (moveAssetIndex < tmpMD5List.Count)
        {
            yield return 0;
        }
        GameDebug.Log("----开始客户端复制bundleDepend.ab文件到本地----", "MyDebug=");
        string bundlePath = BundleConfig.STEAMASSET_PATH + "bundleDepend.ab";
        WWW bundleWWW = new WWW(bundlePath);
        yield return bundleWWW;
        if (!string.IsNullOrEmpty(bundleWWW.error))
        {
            GameDebug.Log("bundleWWW file can't read:" + bundleWWW.error, "MyDebug=");
            yield return true;
            Game.CheckVersionMgr.CheckVersion();
            yield break;
        }
        DeleteFile("bundleDepend.ab");
        WriteFile(bundleWWW.bytes, "bundleDepend.ab");
        if (bundleWWW != null && bundleWWW.assetBundle != null)
        {
            bundleWWW.assetBundle.Unload(false);
        }
        bundleWWW.Dispose();
        bundleWWW = null;
        // The new version is recorded only after all copies and bundleDepend.ab have been written.
        Game.CheckVersionMgr.WriteNewVersionFile(version);
        Game.CheckVersionMgr.Setprogress(1f, string.Empty);
        Game.CheckVersionMgr.CheckVersion();
    }

    /// <summary>
    /// Copies one packaged file k with expected hash v into the cache; count is the manifest size,
    /// used to scale progress. n stays true when there is no local record, which selects appending
    /// over replacing the record. Every exit path increments moveAssetIndex and decrements
    /// currentMoveAssetIndex.
    /// </summary>
    private IEnumerator MoveStreamAssetToCacheOne(string k, string v, int count)
    {
        bool n = true;
        if (_dictLocalMD5.ContainsKey(k))
        {
            n = false;
            string ov = _dictLocalMD5[k];
            // A matching recorded hash means the cached file is current, so nothing is copied;
            // progress is linear here, e.g. 3 of 12 done gives 0.25.
            if (ov.Equals(v))
            {
                moveAssetIndex++;
                currentMoveAssetIndex--;
                _sliderVal = (float)moveAssetIndex / (float)count;
                yield break;
            }
        }
        string name = k;
        Game.CheckVersionMgr.Setprogress(_sliderVal, GameTexts.InitialResource2);
        WWW www = new WWW(BundleConfig.STEAMASSET_PATH + name);
        yield return www;
        // On a read error the file is counted as done but no hash is recorded, so a later MD5
        // check still sees it as missing or changed.
        if (!string.IsNullOrEmpty(www.error))
        {
            GameDebug.Log(name + " can't read. Error:" + www.error, "MyDebug=");
            moveAssetIndex+=1;
            currentMoveAssetIndex--;
            _sliderVal = (float)moveAssetIndex / (float)count;
            Game.CheckVersionMgr.Setprogress(_sliderVal, string.Empty);
            yield break;
        }
        DeleteFile(name);
        WriteFile(www.bytes, name);
        // data.ab, the text data file and bundleDepend.ab are stored as copied; every other file
        // is passed to DecompressFileLZMA_DelInFile at its cache path.
        if (name != "data.ab" && name != Singleton<UpdateGD_asy>.Instance.textData_fileName && name != "bundleDepend.ab")
        {
            AssetBundleLoadManagerBase.DecompressFileLZMA_DelInFile(BundleConfig.LOCAL_RESOURCE_PATH + name);
        }
        // The record file and _dictLocalMD5 are updated only after the file is written, so an
        // interruption before this point leaves the old hash and forces a new copy next time.
        if (n)
        {
            AppendMD5ToFile(k, v);
            _dictLocalMD5[k] = v;
        }
        else
        {
            ReplaceMd5ToFile(k, v);
            _dictLocalMD5[k] = v;
        }
        // Audio files are not touched through assetBundle; other bundles are unloaded with false,
        // leaving loaded objects alive.
        if (!k.ToString().Contains(".mp3") && !k.ToString().Contains(".ogg") && www != null && www.assetBundle != null)
        {
            www.assetBundle.Unload(false);
        }
        www.Dispose();
        www = null;
        moveAssetIndex+=1;
        currentMoveAssetIndex--;
        // Successful copies use a sine ease on the progress bar: 6 of 12 gives progress 0.5, angle
        // pi/4, and a shown value of about 0.707; 12 of 12 gives sin(pi/2) = 1.
        float progress = (float)moveAssetIndex / (float)count;
        float v2 = (float)Math.PI * progress / 2f;
        _sliderVal = Mathf.Sin(v2);
        Game.CheckVersionMgr.Setprogress(_sliderVal, string.Empty);
        GameDebug.Log("移动完了 " + k, "MyDebug=");
    }

    /// <summary>
    /// Turns a path into the file name used for loading. The folders are removed, and the name is
    /// cut at its first dot and given ".ab", except for .mp3 and .ogg names, which are returned as
    /// they are. For example "ui/main/Icon.prefab" becomes "Icon.ab", "bgm/Theme.mp3" stays
    /// "Theme.mp3", and "a.b.prefab" becomes "a.ab".
    /// </summary>
    public string GetAssetLoadName(string name)
    {
        string[] a = name.Split('/');
        name = a[a.Length - 1];
        if (name.ToLower().Contains(".mp3") || name.ToLower().Contains(".ogg"))
        {
            return name;
        }
        string[] array = name.Split('.');
        name = array[0] + ".ab";
        return name;
    }

    /// <summary>
    /// Returns the folder part of a '/'-separated path with a trailing slash, e.g.
    /// "ui/main/Icon.prefab" gives "ui/main/"; a name without '/' gives an empty string.
    /// </summary>
    public string GetFolder(string name)
    {
        string[] a = name.Split('/');
        if (a.Length <= 1)
        {
            return string.Empty;
        }
        string folder = string.Empty;
        for (int i = 0; i < a.Length - 1; i++)
        {
            folder = folder + a[i] + "/";
        }
        return folder;
    }

    /// <summary>
    /// Parses the local record file, one "name$md5" entry per line. OpenOrCreate creates an empty
    /// file on the first run, giving an empty map. Lines with fewer than two '$' fields are
    /// skipped. A later line for the same name overwrites an earlier one, so appended records win
    /// over older ones.
    /// </summary>
    public Dictionary<string, string> InitLocalMd5List()
    {
        FileStream fileStream = new FileStream(BundleConfig.LOCAL_RESOURCE_PATH + Game.CheckVersionMgr.LOCAL_MD5_FILENAME, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        StreamReader streamReader = new StreamReader(fileStream);
        if (streamReader != null)
        {
            string text = null;
            while ((text = streamReader.ReadLine()) != null)
            {
                string[] array = text.Split('$');
                if (array.Length >= 2)
                {
                    if (!dictionary.ContainsKey(array[0]))
                    {
                        dictionary.Add(array[0], array[1]);
                    }
                    else
                    {
                        dictionary[array[0]] = array[1];
                    }
                }
            }
        }
        streamReader.Close();
        fileStream.Close();
        return dictionary;
    }

    /// <summary>
    /// For each finished name, looks up why it was downloaded and writes its hash. Names absent
    /// from NewNeedDownloadDic, such as Depend_fileName, get no record. The queue is cleared even
    /// for names that matched nothing.
    /// </summary>
    private void ReWriteMd5()
    {
        for (int i = 0; i < DownloadOverList.Count; i++)
        {
            foreach (KeyValuePair<string, int> item in NewNeedDownloadDic)
            {
                if (item.Key == DownloadOverList[i])
                {
                    ReWriteMd52(item.Key, item.Value);
                }
            }
        }
        DownloadOverList.Clear();
    }

    /// <summary>
    /// Writes the server hash for key: state 1 appends a new line, state 2 or 3 rewrites the
    /// existing line. For state 3 the rewritten hash equals the old one. Other states write
    /// nothing.
    /// </summary>
    private void ReWriteMd52(string key, int state)
    {
        foreach (KeyValuePair<string, string> item in serverMd5List)
        {
            if (item.Key == key)
            {
                if (state == 1)
                {
                    AppendMD5ToFile(item.Key, item.Value);
                }
                else if (state == 2 || state == 3)
                {
                    ReplaceMd5ToFile(item.Key, item.Value);
                }
            }
        }
    }

    /// <summary>
    /// Adds one "asset$md5" line at the end of the record file, creating the file if needed;
    /// repeated calls for one name leave duplicates, which InitLocalMd5List resolves in favour of
    /// the last.
    /// </summary>
    private void AppendMD5ToFile(string asset, string md5)
    {
        StreamWriter streamWriter = new StreamWriter(BundleConfig.LOCAL_RESOURCE_PATH + Game.CheckVersionMgr.LOCAL_MD5_FILENAME, append: true);
        if (streamWriter != null)
        {
            streamWriter.WriteLine(asset + "$" + md5);
            streamWriter.Flush();
            streamWriter.Close();
        }
    }

    /// <summary>
    /// Rewrites the whole record file, replacing every line whose name field equals asset and
    /// copying other lines unchanged, joined with "\r\n". No line is added when asset is absent, so
    /// this is only correct for names already on file. The reader is fully drained before the file
    /// is reopened for writing.
    /// </summary>
    private void ReplaceMd5ToFile(string asset, string md5)
    {
        FileStream stream = new FileStream(BundleConfig.LOCAL_RESOURCE_PATH + Game.CheckVersionMgr.LOCAL_MD5_FILENAME, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
        StreamReader streamReader = new StreamReader(stream);
        StringBuilder stringBuilder = new StringBuilder();
        int num = 0;
        string text = null;
        while ((text = streamReader.ReadLine()) != null)
        {
            if (num > 0)
            {
                stringBuilder.Append("\r\n");
            }
            string[] array = text.Split('$');
            if (array[0] == asset)
            {
                stringBuilder.Append(asset + "$" + md5);
            }
            else
            {
                stringBuilder.Append(text);
            }
            num++;
        }
        stream.Close();
        streamReader.Close();
        StreamWriter streamWriter = new StreamWriter(BundleConfig.LOCAL_RESOURCE_PATH + Game.CheckVersionMgr.LOCAL_MD5_FILENAME);
        streamWriter.WriteLine(stringBuilder.ToString());
        streamWriter.Flush();
        streamWriter.Close();
    }

    /// <summary>
    /// Throws unless root + filePath resolves inside the resource folder. The base gets a trailing
    /// separator so a sibling folder sharing its prefix does not match. For example, with root
    /// "/cache/res/", "ui/a.ab" passes, while "../x.ab" resolves to "/cache/x.ab" and throws. An
    /// empty root is resolved against the current directory.
    /// </summary>
    private static void CheckLocalResourcePath(string filePath)
    {
        string root = BundleConfig.LOCAL_RESOURCE_PATH ?? string.Empty;
        string basePath = Path.GetFullPath(root.Length == 0 ? "." : root);
        if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            basePath += Path.DirectorySeparatorChar;
        }
        string fullPath = Path.GetFullPath(root + filePath);
        if (!fullPath.StartsWith(basePath, StringComparison.Ordinal))
        {
            throw new ArgumentException("Path is outside the resource folder: " + filePath);
        }
    }

    /// <summary>
    /// Validates the target, creates any missing parent folders from the part before the last '/',
    /// then writes bytes with FileMode.Create, which truncates an existing file.
    /// </summary>
    public void WriteFile(byte[] bytes, string filePath)
    {
        GameDebug.Log("写入文件 " + filePath, "MyDebug=");
        CheckLocalResourcePath(filePath);
        string text = GeneralPathFactory.FormatPath(BundleConfig.LOCAL_RESOURCE_PATH + filePath);
        string path = text.Substring(0, text.LastIndexOf('/'));
        DirectoryInfo directoryInfo = new DirectoryInfo(path);
        if (!directoryInfo.Exists)
        {
            directoryInfo.Create();
        }
        FileStream fileStream = new FileStream(BundleConfig.LOCAL_RESOURCE_PATH + filePath, FileMode.Create);
        fileStream.Write(bytes, 0, bytes.Length);
        fileStream.Flush();
        fileStream.Close();
    }

    /// <summary>
    /// Builds a file URL so WWW can open a cached file asynchronously.
    /// </summary>
    private WWW ReadFile(string filePath)
    {
        return new WWW("file:///" + BundleConfig.LOCAL_RESOURCE_PATH + filePath);
    }

    /// <summary>
    /// Both the check and the delete use the name with ".asset" mapped to ".ab", matching the
    /// cached file name; a missing file is ignored.
    /// </summary>
    private void DeleteFile(string filePath)
    {
        GameDebug.Log("若有有的话 删除 " + filePath, "MyDebug=");
        CheckLocalResourcePath(filePath.Replace(".asset", ".ab"));
        FileInfo fileInfo = new FileInfo(BundleConfig.LOCAL_RESOURCE_PATH + filePath.Replace(".asset", ".ab"));
        if (fileInfo.Exists)
        {
            fileInfo.Delete();
        }
    }

    /// <summary>
    /// Only queues the name; Update processes the queue on its next frame.
    /// </summary>
    private void DownloadOver(string filename)
    {
        DownloadOverList.Add(filename);
    }

    /// <summary>
    /// Makes sure UpdateGD_asy knows the cache root and the data and dependency file names, creates
    /// the root folder, then asks UpdateGD_asy to start the MD5 manifest step.
    /// </summary>
    public void load()
    {
        if (Singleton<UpdateGD_asy>.Instance.rootPath == string.Empty && bc == null)
        {
            BundleConfig bundleConfig = new BundleConfig();
            Singleton<UpdateGD_asy>.Instance.rootPath = BundleConfig.LOCAL_RESOURCE_PATH;
            Singleton<UpdateGD_asy>.Instance.Data_fileName = "data.ab";
            Singleton<UpdateGD_asy>.Instance.Depend_fileName = "bundleDepend.ab";
        }
        else if (bc != null)
        {
            Singleton<UpdateGD_asy>.Instance.rootPath = BundleConfig.LOCAL_RESOURCE_PATH;
            Singleton<UpdateGD_asy>.Instance.Data_fileName = "data.ab";
            Singleton<UpdateGD_asy>.Instance.Depend_fileName = "bundleDepend.ab";
        }
        if (!Directory.Exists(Singleton<UpdateGD_asy>.Instance.rootPath))
        {
            Directory.CreateDirectory(Singleton<UpdateGD_asy>.Instance.rootPath);
        }
        GameDebug.Log("准备下载MD5文件！", "MyDebug=");
        UpdateGD_asy.OndownloadMD5fileEvt();
    }

    /// <summary>
    /// Switches language: records the new LanguageDir, marks the run as a language change so ini
    /// only reloads text, and downloads that language's manifest. Without a download URL it shows a
    /// message and closes the loading overlay instead.
    /// </summary>
    public void load(string languageName)
    {
        LittleLoading.Open(10f);
        GameDebug.Log("标记是语言:" + languageName, "MyDebug=");
        isChangeLanguage = true;
        Game.CheckVersionMgr.LanguageDir = languageName;
        if (Singleton<UpdateGD_asy>.Instance.rootPath == string.Empty && bc == null)
        {
            BundleConfig bundleConfig = new BundleConfig();
            Singleton<UpdateGD_asy>.Instance.rootPath = BundleConfig.LOCAL_RESOURCE_PATH;
            Singleton<UpdateGD_asy>.Instance.Data_fileName = "data.ab";
            Singleton<UpdateGD_asy>.Instance.Depend_fileName = "bundleDepend.ab";
        }
        else if (bc != null)
        {
            Singleton<UpdateGD_asy>.Instance.rootPath = BundleConfig.LOCAL_RESOURCE_PATH;
            Singleton<UpdateGD_asy>.Instance.Data_fileName = "data.ab";
            Singleton<UpdateGD_asy>.Instance.Depend_fileName = "bundleDepend.ab";
        }
        if (!Directory.Exists(Singleton<UpdateGD_asy>.Instance.rootPath))
        {
            Directory.CreateDirectory(Singleton<UpdateGD_asy>.Instance.rootPath);
        }
        if (!Directory.Exists(Singleton<UpdateGD_asy>.Instance.rootPath))
        {
            Directory.CreateDirectory(Singleton<UpdateGD_asy>.Instance.rootPath);
        }
        if (Game.CheckVersionMgr.GetDownUrl() == null)
        {
            GameDebug.Log("因为没有打开热更所以没有下载地址", "MyDebug=");
            Singleton<MessageTotalMgr>.Instance.PushMessage(-13115, false);
            LittleLoading.Close();
        }
        else
        {
            StartCoroutine(StartDownLoadingLanguageMD5(languageName));
        }
    }

    /// <summary>
    /// Downloads the language manifest with a stall timeout. Time accumulates only on frames where
    /// progress is exactly 0, and any progress resets it. For example, 16 one-second frames at 0
    /// give 16 &gt; 15, so the request is dropped and ErrorInit runs.
    /// </summary>
    private IEnumerator StartDownLoadingLanguageMD5(string language)
    {
        _downLoadTimeout = 0;
        WWW md5WWW = new WWW(Game.CheckVersionMgr.GetDownUrl() + language + "/textdataMD5.ab");
        DateTime now = DateTime.Now;
        long currTime = now.Ticks / 10000L;
        while (!md5WWW.isDone)
        {
            if (md5WWW.progress == 0f)
            {
                _downLoadTimeout += Time.deltaTime;
            }
            else
            {
                _downLoadTimeout = 0f;
            }
            if (_downLoadTimeout > 15f)
            {
                md5WWW.Dispose();
                ErrorInit();
                yield break;
            }
            yield return 1;
        }
        long currTime2 = DateTime.Now.Ticks / 10000L;
        if (md5WWW.error != null)
        {
            GameDebug.Log(md5WWW.error, "MyDebug=");
            yield return true;
            ErrorInit();
        }
        else
        {
            // Stored under the language subfolder so GetLanguageMd5ListServer can read it back
            // from the cache.
            WriteFile(md5WWW.bytes, language + "/textdataMD5.ab");
            GameDebug.Log("下载完了语言MD5:" + language, "MyDebug=");
            _downLoadTimeout = 0;
            if (md5WWW != null && md5WWW.assetBundle != null)
            {
                md5WWW.assetBundle.Unload(false);
            }
            md5WWW.Dispose();
            md5WWW = null;
            StartCoroutine(GetLanguageMd5ListServer(language));
        }
    }

    /// <summary>
    /// Finds the server hash for the text data file in the saved language manifest; if several
    /// lines match, the last one wins, and none leaves Md5Value empty. It then compares against the
    /// local record under "language/filename". A match with the file present finishes at once; a
    /// different hash or missing file downloads with state 2, and no record downloads with state 1.
    /// </summary>
    private IEnumerator GetLanguageMd5ListServer(string language)
    {
        string Md5Value = string.Empty;
        WWW www = ReadFile(language + "/textdataMD5.ab");
        yield return www;
        AssetBundle ab = www.assetBundle;
        TextAsset ta = ab.mainAsset as TextAsset;
        MemoryStream stream = new MemoryStream(ta.bytes);
        StreamReader sr = new StreamReader(stream);
        while (!sr.EndOfStream)
        {
            string s = sr.ReadLine();
            char[] spiltChar = new char[1]
            {
                '$'
            };
            string[] strings = s.Split(spiltChar);
            if (strings[0] != null && strings[0] == Singleton<UpdateGD_asy>.Instance.textData_fileName)
            {
                Md5Value = strings[1];
            }
        }
        sr.Close();
        if (ab != null)
        {
            ab.Unload(false);
        }
        Resources.UnloadAsset(ta);
        if (localDown == null)
        {
            localDown = new LocalBundleControl();
        }
        _dictLocalMD5 = InitLocalMd5List();
        if (_dictLocalMD5.ContainsKey(language + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName))
        {
            if (_dictLocalMD5[language + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName] == Md5Value && File.Exists(Singleton<UpdateGD_asy>.Instance.rootPath + language + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName))
            {
                UpdateGD_asy.OnfinshLoadEvt();
            }
            else
            {
                StartCoroutine(StartDownLoadingLanguage(language, 2, Md5Value));
            }
        }
        else
        {
            StartCoroutine(StartDownLoadingLanguage(language, 1, Md5Value));
        }
    }

    /// <summary>
    /// Downloads the language text data with the same 15-second stall rule. On success it writes
    /// the file and then records its hash: state 1 appends and state 2 replaces. If writing the
    /// record is interrupted, the old or missing hash forces a new download next time.
    /// </summary>
    private IEnumerator StartDownLoadingLanguage(string language, int state, string newMd5Value)
    {
        _downLoadTimeout = 0;
        WWW textWWW = new WWW(Game.CheckVersionMgr.GetDownUrl() + language + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName);
        DateTime now = DateTime.Now;
        long currTime = now.Ticks / 10000L;
        while (!textWWW.isDone)
        {
            if (textWWW.progress == 0f)
            {
                _downLoadTimeout += Time.deltaTime;
            }
            else
            {
                _downLoadTimeout = 0f;
            }
            if (_downLoadTimeout > 15f)
            {
                textWWW.Dispose();
                ErrorInit();
                yield break;
            }
            yield return 1;
        }
        long currTime2 = DateTime.Now.Ticks / 10000L;
        if (textWWW.error != null)
        {
            GameDebug.Log(textWWW.error, "MyDebug=");
            yield return true;
            ErrorInit();
        }
        else
        {
            WriteFile(textWWW.bytes, language + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName);
            GameDebug.Log("下载完了语言:" + language, "MyDebug=");
            UpdateGD_asy.OnfinshLoadEvt();
            if (textWWW != null && textWWW.assetBundle != null)
            {
                textWWW.assetBundle.Unload(false);
            }
            textWWW.Dispose();
            textWWW = null;
            if (state == 1)
            {
                AppendMD5ToFile(language + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName, newMd5Value);
            }
            else if (state == 2)
            {
                ReplaceMd5ToFile(language + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName, newMd5Value);
            }
        }
    }

    /// <summary>
    /// Ensures the cache root exists before the manifest coroutine writes into it.
    /// </summary>
    private void downloadMD5()
    {
        if (!Directory.Exists(Singleton<UpdateGD_asy>.Instance.rootPath))
        {
            Directory.CreateDirectory(Singleton<UpdateGD_asy>.Instance.rootPath);
        }
        StartCoroutine(StartDownLoadingMD5());
    }

    /// <summary>
    /// Downloads only the manifests whose update state calls for them: resMD5.ab when
    /// UpdateResState is 2, and dataMD5.ab when UpdateDataState is 2. The language manifest is
    /// fetched when IfContainLanguage is 1 and UpdateDataState is 2 or 3. Each is saved to the
    /// cache for GetVersionMd5ListServer to read, and the MD5 check is triggered at the end.
    /// </summary>
    private IEnumerator StartDownLoadingMD5()
    {
        if (Game.CheckVersionMgr.UpdateResState == 2)
        {
            _downLoadTimeout = 0;
            WWW md5WWW = new WWW(Game.CheckVersionMgr.GetDownUrl() + "resMD5.ab");
            DateTime now = DateTime.Now;
            long currTime = now.Ticks / 10000L;
            while (!md5WWW.isDone)
            {
                if (md5WWW.progress == 0f)
                {
                    _downLoadTimeout += Time.deltaTime;
                }
                else
                {
                    _downLoadTimeout = 0f;
                }
                // A stall longer than 15 seconds ends the whole coroutine through ErrorInit, so
                // the MD5 check event is not raised.
                if (_downLoadTimeout > 15f)
                {
                    md5WWW.Dispose();
                    ErrorInit();
                    yield break;
                }
                yield return 1;
            }
            long currTime2 = DateTime.Now.Ticks / 10000L;
            if (md5WWW.error != null)
            {
                GameDebug.Log(md5WWW.error, "MyDebug=");
                yield return true;
                ErrorInit();
            }
            else
            {
                WriteFile(md5WWW.bytes, "resMD5.ab");
                if (md5WWW != null && md5WWW.assetBundle != null)
                {
                    md5WWW.assetBundle.Unload(false);
                }
                md5WWW.Dispose();
                md5WWW = null;
                GameDebug.Log("下载完了ResMD5", "MyDebug=");
            }
        }
        if (Game.CheckVersionMgr.UpdateDataState == 2)
        {
            _downLoadTimeout = 0;
            WWW md5WWW = new WWW(Game.CheckVersionMgr.GetDownUrl() + "dataMD5.ab");
            DateTime now = DateTime.Now;
            long currTime = now.Ticks / 10000L;
            while (!md5WWW.isDone)
            {
                if (md5WWW.progress == 0f)
                {
                    _downLoadTimeout += Time.deltaTime;
                }
                else
                {
                    _downLoadTimeout = 0f;
                }
                if (_downLoadTimeout > 15f)
                {
                    md5WWW.Dispose();
                    ErrorInit();
                    yield break;
                }
                yield return 1;
            }
            long currTime2 = DateTime.Now.Ticks / 10000L;
            if (md5WWW.error != null)
            {
                GameDebug.Log(md5WWW.error, "MyDebug=");
                yield return true;
                ErrorInit();
            }
            else
            {
                WriteFile(md5WWW.bytes, "dataMD5.ab");
                if (md5WWW != null && md5WWW.assetBundle != null)
                {
                    md5WWW.assetBundle.Unload(false);
                }
                md5WWW.Dispose();
                md5WWW = null;
                GameDebug.Log("下载完了DataMD5", "MyDebug=");
            }
        }
        if (GameDataLoaderConfig.IfContainLanguage == 1 && (Game.CheckVersionMgr.UpdateDataState == 2 || Game.CheckVersionMgr.UpdateDataState == 3))
        {
            _downLoadTimeout = 0;
            WWW md5WWW = new WWW(Game.CheckVersionMgr.GetDownUrl() + Game.CheckVersionMgr.LanguageDir + "/textdataMD5.ab");
            GameDebug.Log("------ down load url : " + Game.CheckVersionMgr.GetDownUrl() + Game.CheckVersionMgr.LanguageDir + "/textdataMD5.ab", "MyDebug=");
            DateTime now = DateTime.Now;
            long currTime = now.Ticks / 10000L;
            while (!md5WWW.isDone)
            {
                if (md5WWW.progress == 0f)
                {
                    _downLoadTimeout += Time.deltaTime;
                }
                else
                {
                    _downLoadTimeout = 0f;
                }
                if (_downLoadTimeout > 15f)
                {
                    md5WWW.Dispose();
                    ErrorInit();
                    yield break;
                }
                yield return 1;
            }
            long currTime2 = DateTime.Now.Ticks / 10000L;
            if (md5WWW.error != null)
            {
                GameDebug.Log(md5WWW.error, "MyDebug=");
                yield return true;
                ErrorInit();
            }
            else
            {
                WriteFile(md5WWW.bytes, Game.CheckVersionMgr.LanguageDir + "/textdataMD5.ab");
                if (md5WWW != null && md5WWW.assetBundle != null)
                {
                    md5WWW.assetBundle.Unload(false);
                }
                md5WWW.Dispose();
                md5WWW = null;
                GameDebug.Log("下载完了TestDataMD5", "MyDebug=");
            }
        }
        GameDebug.Log("下载完了需要下载的所有MD5", "MyDebug=");
        UpdateGD_asy.OncheckMd5Evt();
    }

    /// <summary>
    /// Resets all batch state so a repeated check starts from an empty queue, then reads the saved
    /// manifests into serverMd5List.
    /// </summary>
    private void checkMD5()
    {
        GameDebug.Log("检查MD5", "MyDebug=");
        if (GameFps.GetInstance() != null)
        {
            GameFps gameFps = GameFps.GetInstance();
            if (gameFps != null)
            {
                gameFps.logPost(4);
            }
        }
        NeedDownloadDic.Clear();
        DownloadList.Clear();
        DownloadUrlList.Clear();
        DownloadDic.Clear();
        DownloadOverList.Clear();
        NewNeedDownloadDic.Clear();
        StartCoroutine(GetVersionMd5ListServer(serverMd5List));
    }

    /// <summary>
    /// Event handlers run outside Update; each only sets a flag so the real work starts on the next
    /// frame.
    /// </summary>
    private void downLoadMd5_SWITCH()
    {
        isDownLoadMd5 = true;
    }

    private void checkMD5_SWITCH()
    {
        GameDebug.Log("初始化检查MD5", "MyDebug=");
        isCheckMD5 = true;
    }

    private void initDate()
    {
        isinit = true;
    }

    /// <summary>
    /// Any download failure falls back to entering the game with whatever is already cached.
    /// </summary>
    private void ErrorInit()
    {
        GameDebug.Log("出现下载错误", "MyDebug=");
        InitEnterGame();
    }

    /// <summary>
    /// Chooses how to continue: a hot update triggers a relogin; DataLoaderFlag 1 signals the end
    /// of data init directly; DataLoaderFlag 0 first loads the cached data bundles.
    /// </summary>
    public void InitEnterGame()
    {
        LittleLoading.Close();
        GameDebug.Log("初始化数据 准备进入游戏", "MyDebug=");
        if (Game.CheckVersionMgr.IsHotUpdate)
        {
            Game.ReLoginAfterUpdate();
        }
        else if (GameDataLoaderConfig.DataLoaderFlag == 1)
        {
            Game.OnExlDataInitEndEvt();
        }
        else if (GameDataLoaderConfig.DataLoaderFlag == 0)
        {
            InitLoadAllResBundle();
        }
    }

    /// <summary>
    /// Runs after the finish event. Like InitEnterGame, except that after a language change it
    /// reloads only the language bundle.
    /// </summary>
    private void ini()
    {
        LittleLoading.Close();
        if (Game.CheckVersionMgr.IsHotUpdate)
        {
            Game.ReLoginAfterUpdate();
        }
        else if (!isChangeLanguage)
        {
            if (GameDataLoaderConfig.DataLoaderFlag == 1)
            {
                Game.OnExlDataInitEndEvt();
            }
            else if (GameDataLoaderConfig.DataLoaderFlag == 0)
            {
                InitLoadAllResBundle();
            }
        }
        else
        {
            StartCoroutine(loadLanguageGDAssetBundle());
        }
    }

    private void startInitExlData()
    {
        LittleLoading.Open(10f);
    }

    private void Setprogress(float value)
    {
        CurrectProgress = value;
    }

    /// <summary>
    /// Final step: resets the UpdateGD_asy task counters, reports the version check as over, and
    /// destroys this object, which also clears Instance.
    /// </summary>
    private void endInitExlData()
    {
        GameDebug.Log("init完成", "MyDebug=");
        Singleton<GameDataLoader>.Instance.flag = 1;
        Singleton<UpdateGD_asy>.Instance.LoadNUM = 0;
        Singleton<UpdateGD_asy>.Instance.MaxTaskNUM = 0;
        Game.CheckVersionOver();
        GameSendMsg.C2SAddNewGuide(-1, 3);
        if (GameFps.GetInstance() != null)
        {
            GameFps.GetInstance().logPost(7);
            GameFps.GetInstance().logPost(8);
        }
        UnityEngine.Object.Destroy(base.gameObject);
    }

    /// <summary>
    /// Reads a manifest through localDown, adds each "name$md5" line to cacheMd5, unloads the
    /// bundle and its text asset, then requests the MD5 download step.
    /// </summary>
    private IEnumerator GetVersionMd5List(string fileName, Dictionary<string, string> cacheMd5)
    {
        if (localDown == null)
        {
            localDown = new LocalBundleControl();
        }
        WWW md5www = localDown.Read(fileName);
        yield return md5www;
        AssetBundle ab = md5www.assetBundle;
        TextAsset ta = ab.mainAsset as TextAsset;
        MemoryStream stream = new MemoryStream(ta.bytes);
        StreamReader sr = new StreamReader(stream);
        while (!sr.EndOfStream)
        {
            string s = sr.ReadLine();
            char[] spiltChar = new char[1]
            {
                '$'
            };
            string[] strings = s.Split(spiltChar);
            if (strings[0] != null)
            {
                cacheMd5.Add(strings[0], strings[1]);
            }
        }
        sr.Close();
        if (ab != null)
        {
            ab.Unload(false);
        }
        Resources.UnloadAsset(ta);
        UpdateGD_asy.OndownloadMD5fileEvt();
    }

    /// <summary>
    /// Adds every "name$md5" line of the manifest's main TextAsset to cacheMd5; a repeated name
    /// throws from Dictionary.Add. The bundle is unloaded with true, destroying its loaded objects,
    /// so callers must not use ab or its assets afterwards.
    /// </summary>
    private void GetMoveVersionMd5List(AssetBundle ab, Dictionary<string, string> cacheMd5)
    {
        GameDebug.Log("获得versionMD5.ab资源版本文件中MD5的列表", "MyDebug=");
        TextAsset textAsset = ab.mainAsset as TextAsset;
        MemoryStream stream = new MemoryStream(textAsset.bytes);
        StreamReader streamReader = new StreamReader(stream);
        while (!streamReader.EndOfStream)
        {
            string text = streamReader.ReadLine();
            char[] separator = new char[1]
            {
                '$'
            };
            string[] array = text.Split(separator);
            if (array[0] != null)
            {
                cacheMd5.Add(array[0], array[1]);
            }
        }
        streamReader.Close();
        if (ab != null)
        {
            ab.Unload(unloadAllLoadedObjects: true);
        }
        Resources.UnloadAsset(textAsset);
    }

    /// <summary>
    /// Reads the manifests saved by StartDownLoadingMD5 into cacheMd5, under the same state
    /// conditions used for downloading them. Language entries are prefixed with LanguageDir + "/"
    /// so they match local record names. It then classifies each entry against _dictLocalMD5 and
    /// either starts a download batch or enters the game.
    /// </summary>
    private IEnumerator GetVersionMd5ListServer(Dictionary<string, string> cacheMd5)
    {
        GameDebug.Log("开始检查MD5", "MyDebug=");
        if (localDown == null)
        {
            localDown = new LocalBundleControl();
        }
        if (Game.CheckVersionMgr.UpdateResState == 2)
        {
            WWW md5www = ReadFile("resMD5.ab");
            yield return md5www;
            AssetBundle ab = md5www.assetBundle;
            TextAsset ta = ab.mainAsset as TextAsset;
            MemoryStream stream = new MemoryStream(ta.bytes);
            StreamReader sr = new StreamReader(stream);
            while (!sr.EndOfStream)
            {
                string s = sr.ReadLine();
                char[] spiltChar = new char[1]
                {
                '$'
                };
                string[] strings = s.Split(spiltChar);
                if (strings[0] != null)
                {
                    cacheMd5.Add(strings[0], strings[1]);
                }
            }
            sr.Close();
            if (ab != null)
            {
                ab.Unload(false);
            }
            Resources.UnloadAsset(ta);
        }
        if (Game.CheckVersionMgr.UpdateDataState == 2)
        {
            WWW md5www = ReadFile("dataMD5.ab");
            yield return md5www;
            AssetBundle ab = md5www.assetBundle;
            TextAsset ta = ab.mainAsset as TextAsset;
            MemoryStream stream = new MemoryStream(ta.bytes);
            StreamReader sr = new StreamReader(stream);
            while (!sr.EndOfStream)
            {
                string s = sr.ReadLine();
                char[] spiltChar = new char[1]
                {
                '$'
                };
                string[] strings = s.Split(spiltChar);
                if (strings[0] != null)
                {
                    cacheMd5.Add(strings[0], strings[1]);
                }
            }
            sr.Close();
            if (ab != null)
            {
                ab.Unload(false);
            }
            Resources.UnloadAsset(ta);
        }
        if ((Game.CheckVersionMgr.UpdateDataState == 2 || Game.CheckVersionMgr.UpdateDataState == 3) && GameDataLoaderConfig.IfContainLanguage == 1)
        {
            WWW md5www = ReadFile(Game.CheckVersionMgr.LanguageDir + "/textdataMD5.ab");
            yield return md5www;
            AssetBundle ab = md5www.assetBundle;
            TextAsset ta = ab.mainAsset as TextAsset;
            MemoryStream stream = new MemoryStream(ta.bytes);
            StreamReader sr = new StreamReader(stream);
            while (!sr.EndOfStream)
            {
                string s = sr.ReadLine();
                char[] spiltChar = new char[1]
                {
                '$'
                };
                string[] strings = s.Split(spiltChar);
                if (strings[0] != null)
                {
                    cacheMd5.Add(Game.CheckVersionMgr.LanguageDir + "/" + strings[0], strings[1]);
                }
            }
            sr.Close();
            if (ab != null)
            {
                ab.Unload(false);
            }
            Resources.UnloadAsset(ta);
        }
        // The copy into NeedDownloadDic iterates serverMd5List directly, which is the dictionary
        // passed in as cacheMd5 by checkMD5.
        foreach (KeyValuePair<string, string> versionKV in serverMd5List)
        {
            string versionK = versionKV.Key;
            string versionV = versionKV.Value;
            if (!NeedDownloadDic.ContainsKey(versionK))
            {
                NeedDownloadDic.Add(versionK, versionV);
            }
            else
            {
                NeedDownloadDic[versionK] = versionV;
            }
        }
        foreach (KeyValuePair<string, string> kv in NeedDownloadDic)
        {
            string k = kv.Key;
            string v = kv.Value;
            // Classification example: a recorded hash "aa" against server "bb" gives 2; equal
            // hashes where IsExistFile finds no .ab give 3; no record gives 1; equal hashes with
            // the file present give 0, and nothing is fetched.
            int n = 0;
            if (_dictLocalMD5.ContainsKey(k))
            {
                string vv = _dictLocalMD5[k];
                if (v != vv)
                {
                    n = 2;
                }
                else if (!IsExistFile(k))
                {
                    n = 3;
                }
            }
            else
            {
                n = 1;
            }
            if (n != 0)
            {
                NewNeedDownloadDic.Add(k, n);
                DownloadList.Add(k);
            }
        }
        // The dependency file is added to every non-empty batch so it is refreshed whenever any
        // bundle changes; it is not in NewNeedDownloadDic, so it gets no MD5 record.
        if (DownloadList.Count != 0)
        {
            DownloadList.Add(Singleton<UpdateGD_asy>.Instance.Depend_fileName);
            for (int i = 0; i < DownloadList.Count; i++)
            {
                DownloadUrlList.Add(Game.CheckVersionMgr.GetDownUrl() + DownloadList[i]);
            }
            for (int i = 0; i < DownloadList.Count; i++)
            {
                DownloadDic.Add(DownloadList[i], 0);
            }
            Singleton<UpdateGD_asy>.Instance.LoadNUM = 0;
            // MaxTaskNUM counts the dependency file too; with 4 changed files it is 5, so each
            // finished file adds 0.2 to progress.
            Singleton<UpdateGD_asy>.Instance.MaxTaskNUM = DownloadUrlList.Count;
            if (!Directory.Exists(Singleton<UpdateGD_asy>.Instance.rootPath))
            {
                Directory.CreateDirectory(Singleton<UpdateGD_asy>.Instance.rootPath);
            }
            DownLoadingFiles = true;
        }
        else
        {
            GameDebug.Log("不需要下载！", "MyDebug=");
            Singleton<UpdateGD_asy>.Instance.LoadNUM = 0;
            Singleton<UpdateGD_asy>.Instance.MaxTaskNUM = 0;
            Singleton<GameDataLoader>.Instance.flag = 1;
            UpdateGD_asy.OnSetprogress(1f);
            if (GameDataLoaderConfig.ResLoaderFlag == 0 && Game.CheckVersionMgr.UpdateResState == 2)
            {
                Game.CheckVersionMgr.UpdateServerVersionToLocal(2);
            }
            if (GameDataLoaderConfig.DataLoaderFlag == 0 && (Game.CheckVersionMgr.UpdateDataState == 2 || Game.CheckVersionMgr.UpdateDataState == 3))
            {
                Game.CheckVersionMgr.UpdateServerVersionToLocal(3);
            }
            InitEnterGame();
        }
    }

    /// <summary>
    /// Coroutine form of the scheduling in DownloadFiews: it starts each waiting entry, yields one
    /// frame when downloadnum has reached MaxDownLoadNum, and then runs the same completion steps.
    /// </summary>
    private IEnumerator DownloadFiews2()
    {
        for (int i = 0; i < DownloadUrlList.Count; i++)
        {
            if (DownloadDic.ContainsKey(DownloadList[i]))
            {
                if (downloadnum >= Singleton<UpdateGD_asy>.Instance.MaxDownLoadNum)
                {
                    yield return 0;
                }
                if (DownloadDic[DownloadList[i]] == 0)
                {
                    StartCoroutine(StartDownLoading(DownloadUrlList[i], DownloadList[i]));
                    _downLoadTimeout = 0;
                    DownloadDic[DownloadList[i]] = 1;
                    downloadnum++;
                }
            }
        }
        GameDebug.Log("下载完成了", "MyDebug=");
        DownloadList.Clear();
        DownloadUrlList.Clear();
        DownloadDic.Clear();
        DownLoadingFiles = false;
        if (GameDataLoaderConfig.ResLoaderFlag == 0 && Game.CheckVersionMgr.UpdateResState == 2)
        {
            Game.CheckVersionMgr.UpdateServerVersionToLocal(2);
        }
        if (GameDataLoaderConfig.DataLoaderFlag == 0 && Game.CheckVersionMgr.UpdateDataState == 2)
        {
            Game.CheckVersionMgr.UpdateServerVersionToLocal(3);
        }
        UpdateGD_asy.OnSetprogress(1f);
        UpdateGD_asy.OnfinshLoadEvt();
    }

    /// <summary>
    /// Runs every frame while DownLoadingFiles is set. It recounts the in-flight entries and starts
    /// waiting ones until MaxDownLoadNum is in flight, then returns early while any entry is still
    /// 0 or 1. For example, with a limit of 3 and states [1,1,2,0,0], the fourth entry starts and
    /// the fifth waits for a later frame.
    /// </summary>
    public void DownloadFiews()
    {
        downloadnum = 0;
        int i;
        for (i = 0; i < DownloadUrlList.Count; i++)
        {
            if (DownloadDic.ContainsKey(DownloadList[i]))
            {
                if (DownloadDic[DownloadList[i]] == 1)
                {
                    downloadnum++;
                }
                if (downloadnum >= Singleton<UpdateGD_asy>.Instance.MaxDownLoadNum)
                {
                    return;
                }
                if (DownloadDic[DownloadList[i]] == 0)
                {
                    _downLoadTimeout = 0;
                    StartCoroutine(StartDownLoading(DownloadUrlList[i], DownloadList[i]));
                    DownloadDic[DownloadList[i]] = 1;
                    downloadnum++;
                }
                continue;
            }
            // Reached when a name in DownloadList has no DownloadDic entry; it is only logged.
            GameDebug.Log("出现错误了XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX", "MyDebug=");
        }
        // Completion is reached only when every entry is 2; then the batch lists are cleared,
        // versions are marked local, and the finish event is raised.
        foreach (KeyValuePair<string, int> item in DownloadDic)
        {
            if (item.Value == 0 || item.Value == 1)
            {
                return;
            }
        }
        GameDebug.Log("下载完成了", "MyDebug=");
        DownloadList.Clear();
        DownloadUrlList.Clear();
        DownloadDic.Clear();
        DownLoadingFiles = false;
        if (GameDataLoaderConfig.ResLoaderFlag == 0 && Game.CheckVersionMgr.UpdateResState == 2)
        {
            Game.CheckVersionMgr.UpdateServerVersionToLocal(2);
        }
        if (GameDataLoaderConfig.DataLoaderFlag == 0 && Game.CheckVersionMgr.UpdateDataState == 2)
        {
            Game.CheckVersionMgr.UpdateServerVersionToLocal(3);
        }
        UpdateGD_asy.OnSetprogress(1f);
        UpdateGD_asy.OnfinshLoadEvt();
    }

    /// <summary>
    /// Downloads one file with its own stall timer, so parallel downloads do not reset each other.
    /// While it runs, progress is LoadNUM/MaxTaskNUM plus this file's share; for example, 2 of 5
    /// done with this file at 0.5 gives 0.4 + 0.1 = 0.5.
    /// </summary>
    private IEnumerator StartDownLoading(string url, string name)
    {
        WWW downloadwww = new WWW(url);
        float fileTimeout = 0f;
        DateTime now = DateTime.Now;
        long currTime = now.Ticks / 10000L;
        while (!downloadwww.isDone)
        {
            if (downloadwww.progress == 0f)
            {
                fileTimeout += Time.deltaTime;
            }
            else
            {
                fileTimeout = 0f;
            }
            if (fileTimeout > 15f)
            {
                downloadwww.Dispose();
                downloadwww = null;
                GameDebug.Log("连接服务器失败,请确认网络正常并重试" + url, "MyDebug=");
                ErrorInit();
                yield break;
            }
            UpdateGD_asy.OnSetprogress((float)Singleton<UpdateGD_asy>.Instance.LoadNUM / (float)Singleton<UpdateGD_asy>.Instance.MaxTaskNUM + downloadwww.progress / (float)Singleton<UpdateGD_asy>.Instance.MaxTaskNUM);
            yield return 1;
        }
        long currTime2 = DateTime.Now.Ticks / 10000L;
        if (downloadwww.error != null)
        {
            GameDebug.Log("下载出错了" + downloadwww.error, "MyDebug=");
            yield return true;
            ErrorInit();
        }
        else
        {
            WriteFile(downloadwww.bytes, name);
            if (downloadwww != null && downloadwww.assetBundle != null)
            {
                downloadwww.assetBundle.Unload(false);
            }
            downloadwww.Dispose();
            downloadwww = null;
            // Bundles are decompressed in place after writing, except data.ab, the current
            // language's text data and bundleDepend.ab, which are kept as downloaded.
            if (name != "data.ab" && name != Game.CheckVersionMgr.LanguageDir + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName && name != "bundleDepend.ab")
            {
                AssetBundleLoadManagerBase.DecompressFileLZMA_DelInFile(BundleConfig.LOCAL_RESOURCE_PATH + name);
            }
            GameDebug.Log("下载完了" + name, "MyDebug=");
            // Reports the finished name through UpdateGD_asy; DownloadOver, subscribed to
            // DownloadOverEvt, queues such names so ReWriteMd5 records their hashes.
            UpdateGD_asy.OnDownloadOverEvt(name);
            if (DownloadDic.ContainsKey(name))
            {
                // Marking the entry as 2 is what lets DownloadFiews see the batch as complete.
                DownloadDic[name] = 2;
                Singleton<UpdateGD_asy>.Instance.LoadNUM+=1;
                UpdateGD_asy.OnSetprogress((float)Singleton<UpdateGD_asy>.Instance.LoadNUM / (float)Singleton<UpdateGD_asy>.Instance.MaxTaskNUM);
            }
            else
            {
                GameDebug.Log("出现错误了XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX", "MyDebug=");
            }
        }
    }

    /// <summary>
    /// Checks for the cached .ab built from the text before the first dot, e.g. "ui/Icon.prefab"
    /// checks "ui/Icon.ab".
    /// </summary>
    private bool IsExistFile(string name)
    {
        string[] array = name.Split('.');
        return File.Exists(BundleConfig.LOCAL_RESOURCE_PATH + array[0] + ".ab");
    }

    /// <summary>
    /// Loads the cached data bundle into GameDataLoader and inits ExlDataMgr, then does the same
    /// for the current language's text data when it exists. Each bundle is unloaded with true after
    /// init, and the method ends by signalling that data init is finished.
    /// </summary>
    private IEnumerator loadGDAssetBundle()
    {
        if (localDown == null)
        {
            localDown = new LocalBundleControl();
        }
        if (File.Exists(Singleton<UpdateGD_asy>.Instance.rootPath + Singleton<UpdateGD_asy>.Instance.Data_fileName))
        {
            WWW dataWWW = localDown.Read(Singleton<UpdateGD_asy>.Instance.Data_fileName);
            yield return dataWWW;
            Singleton<GameDataLoader>.Instance.SetDataAB(dataWWW.assetBundle);
            Singleton<ExlDataMgr>.Instance.Init();
            if (dataWWW != null && dataWWW.assetBundle != null)
            {
                dataWWW.assetBundle.Unload(true);
            }
        }
        if (File.Exists(Singleton<UpdateGD_asy>.Instance.rootPath + Game.CheckVersionMgr.LanguageDir + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName))
        {
            WWW languageWWW = localDown.Read(Game.CheckVersionMgr.LanguageDir + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName);
            yield return languageWWW;
            Singleton<GameDataLoader>.Instance.SetDataAB(languageWWW.assetBundle);
            Singleton<ExlDataMgr>.Instance.InitText();
            Singleton<ExlDataMgr>.Instance.InitTranslation();
            Game.OnChangeLanguageEvt();
            if (languageWWW != null && languageWWW.assetBundle != null)
            {
                languageWWW.assetBundle.Unload(true);
            }
        }
        Game.CheckVersionMgr.Setprogress(1f, string.Empty);
        Game.OnExlDataInitEndEvt();
    }

    private void InitLoadAllResBundle()
    {
        if (localDown == null)
        {
            localDown = new LocalBundleControl();
        }
        LoadAllResBundle();
    }

    private void LoadAllResBundle()
    {
        GameFps gameFps = GameFps.GetInstance();
        if (gameFps != null)
        {
            gameFps.logPost(6);
        }
        StartCoroutine(LoadingData(Singleton<UpdateGD_asy>.Instance.Data_fileName));
    }

    /// <summary>
    /// With DataLoaderFlag 0, loads data.ab from the cache when it exists, or inits from local data
    /// when it does not. The translation-ready flag is cleared until the language bundle loads. A
    /// language bundle is loaded next only when IfContainLanguage is 1.
    /// </summary>
    private IEnumerator LoadingData(string fileName)
    {
        if (GameDataLoaderConfig.DataLoaderFlag == 0)
        {
            if (File.Exists(Singleton<UpdateGD_asy>.Instance.rootPath + fileName))
            {
                GameDebug.Log("加载：" + fileName, "MyDebug=");
                WWW www = localDown.Read(fileName);
                yield return www;
                Singleton<GameDataLoader>.Instance.SetDataAB(www.assetBundle);
                Singleton<ExlDataMgr>.Instance.Init();
                if (GameDataLoaderConfig.IfContainLanguage == 1)
                {
                    GameTexts.InitedTranslation = false;
                }
                if (www != null && www.assetBundle != null)
                {
                    www.assetBundle.Unload(true);
                }
            }
            else
            {
                GameDebug.Log("data.ab 不存在 初始化本地数据", "MyDebug=");
                Singleton<ExlDataMgr>.Instance.Init();
            }
        }
        if (GameDataLoaderConfig.IfContainLanguage == 1)
        {
            StartCoroutine(LoadingLanguageBundle());
        }
        else
        {
            LoadOver();
        }
    }

    /// <summary>
    /// Loads the current language's text data when present, marks translations ready and raises the
    /// language change event. LoadOver runs either way, so a missing file does not stall startup.
    /// </summary>
    private IEnumerator LoadingLanguageBundle()
    {
        if (File.Exists(Singleton<UpdateGD_asy>.Instance.rootPath + Game.CheckVersionMgr.LanguageDir + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName))
        {
            WWW languageWWW = localDown.Read(Game.CheckVersionMgr.LanguageDir + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName);
            yield return languageWWW;
            Singleton<GameDataLoader>.Instance.SetDataAB(languageWWW.assetBundle);
            Singleton<ExlDataMgr>.Instance.InitText();
            Singleton<ExlDataMgr>.Instance.InitTranslation();
            GameTexts.InitedTranslation = true;
            Game.OnChangeLanguageEvt();
            if (languageWWW != null && languageWWW.assetBundle != null)
            {
                languageWWW.assetBundle.Unload(true);
            }
        }
        LoadOver();
    }

    /// <summary>
    /// Sets full progress and signals that data init ended; endInitExlData, subscribed to that
    /// event, then finishes the pipeline.
    /// </summary>
    private void LoadOver()
    {
        Game.CheckVersionMgr.Setprogress(1f, string.Empty);
        Game.OnExlDataInitEndEvt();
    }

    /// <summary>
    /// Reloads only the text data after a language switch and then destroys this object. If the
    /// language file is missing, nothing is loaded and the object stays alive.
    /// </summary>
    private IEnumerator loadLanguageGDAssetBundle()
    {
        if (localDown == null)
        {
            localDown = new LocalBundleControl();
        }
        if (File.Exists(Singleton<UpdateGD_asy>.Instance.rootPath + Game.CheckVersionMgr.LanguageDir + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName))
        {
            WWW languageWWW = localDown.Read(Game.CheckVersionMgr.LanguageDir + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName);
            yield return languageWWW;
            Singleton<GameDataLoader>.Instance.SetDataAB(languageWWW.assetBundle);
            Singleton<ExlDataMgr>.Instance.InitText();
            Singleton<ExlDataMgr>.Instance.InitTranslation();
            Game.OnChangeLanguageEvt();
            if (languageWWW != null && languageWWW.assetBundle != null)
            {
                languageWWW.assetBundle.Unload(true);
            }
            UnityEngine.Object.Destroy(base.gameObject);
            GameDebug.Log("load finsh,then initdate!", "MyDebug=");
        }
    }
}
