/*
 * Keeps a local folder of asset bundles in step with a published copy, then loads bundles from
 * that folder into memory on request. Start launches StartUpdateAssetbundleFiles on a worker
 * thread. That thread copies the version list and the per-folder md5 lists into CachePath, seeds
 * DestPath either by fetching every listed file or from StreamingAssetPath, applies folder version
 * bumps, makes DestPath's folders and files match the md5 lists, and finally writes the version
 * file and clears ifDownLoad. Loading runs on the main thread through coroutines that read each
 * .ab file with WWW and store the bundle in mResourcesMap, where GetResources looks assets up by
 * folder and name. The static paths set in Awake are shared by both sides, so Awake must run
 * before any sync or load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml.Serialization;
using UnityEngine;

public class AssetBundleLoadManager : AssetBundleLoadManagerBase
{
    /// <summary>
    /// Bundle categories. Their ordinal values 0 to 11 feed the shift amounts of the CS_ flags
    /// below, so reordering or inserting members changes those flags.
    /// </summary>
    public enum ABT
    {
        AssetBundleType_Prefab_GameMap,
        AssetBundleType_Prefab_GameWater,
        AssetBundleType_Txt_MapData,
        AssetBundleType_Texture_Car,
        AssetBundleType_Texture_City,
        AssetBundleType_Texture_Event,
        AssetBundleType_Texture_HeadIcons, 
        AssetBundleType_Texture_Item,   
        AssetBundleType_Texture_Language,   
        AssetBundleType_Texture_MailInfoImage,  
        AssetBundleType_Texture_Planes, 
        AssetBundleType_Texture_WorldLand,
    }


    public const string downloadVersionFileUrl = "E:\\zhanjianProjectSvn\\assetbundles\\StandaloneWindows\\Common\\AssetbundleVersion.txt";
    public const string downloadMd5FileBaseUrl = "E:\\zhanjianProjectSvn\\Assets\\StreamingAssets\\Md5File\\StandaloneWindows";
    public const string downloadAbFileBaseUrl = "E:\\zhanjianProjectSvn\\assetbundles\\StandaloneWindows\\Common\\";

    /// <summary>
    /// Chunk size for the copy loops. A 200,000-byte file is copied in four reads with data (65535
    /// * 3 = 196605, then 3395), and a fifth read returns 0.
    /// </summary>
    private const int BUFF_SIZE = 65535;

    /// <summary>
    /// Same file name in CachePath, DestPath and StreamingAssetPath. Each key is
    /// "&lt;folder&gt;-md5.txt" and its value is that folder's version, compared as an integer with
    /// int.Parse.
    /// </summary>
    public static string FileName_AssetbundleVersion = "AssetbundleVersion.txt";
    /// <summary>
    /// Stripped from a version-list key to get the bundle folder name, e.g. "Car-md5.txt" becomes
    /// "Car".
    /// </summary>
    public const string FileSuffix_Md5 = "-md5.txt";


    /// <summary>
    /// One entry per ABT member, giving that category's folder path under Resources.
    /// </summary>
    public static Dictionary<ABT, string> TypePathDic = new Dictionary<ABT, string>
    {
       { ABT.AssetBundleType_Prefab_GameMap,"Resources/GameMap"},
       { ABT.AssetBundleType_Prefab_GameWater,"Resources/GameWater"},
       { ABT.AssetBundleType_Txt_MapData,"Resources/MapData"},
       { ABT.AssetBundleType_Texture_Car,"Resources/Textures/Car"},
       { ABT.AssetBundleType_Texture_City,"Resources/Textures/City"},
       { ABT.AssetBundleType_Texture_Event,"Resources/Textures/Event"},
       { ABT.AssetBundleType_Texture_HeadIcons,"Resources/Textures/HeadIcons"},
       { ABT.AssetBundleType_Texture_Item,"Resources/Textures/Item"},
       { ABT.AssetBundleType_Texture_Language,"Resources/Textures/Language"},
       { ABT.AssetBundleType_Texture_MailInfoImage,"Resources/Textures/MailInfoImage"},
       { ABT.AssetBundleType_Texture_Planes,"Resources/Textures/Planes"},
       { ABT.AssetBundleType_Texture_WorldLand,"Resources/Textures/WroldLand"},
    };


    /// <summary>
    /// In C#, + binds tighter than &lt;&lt;, so each flag is 1 &lt;&lt; (ordinal + 1): GameMap (0)
    /// is 1 &lt;&lt; 1 = 2 and Planes (10) is 1 &lt;&lt; 11 = 2048, and bit 0 is never set.
    /// </summary>
    public static long CS_AssetBundleType_Prefab_GameMap = (long)1 << (int)ABT.AssetBundleType_Prefab_GameMap + 1;
    public static long CS_AssetBundleType_Prefab_GameWater = (long)1 << (int)ABT.AssetBundleType_Prefab_GameWater + 1;
    public static long CS_AssetBundleType_Txt_MapData = (long)1 << (int)ABT.AssetBundleType_Txt_MapData + 1;
    public static long CS_AssetBundleType_Texture_Car = (long)1 << (int)ABT.AssetBundleType_Texture_Car + 1;
    public static long CS_AssetBundleType_Texture_City = (long)1 << (int)ABT.AssetBundleType_Texture_City + 1;
    public static long CS_AssetBundleType_Texture_Event = (long)1 << (int)ABT.AssetBundleType_Texture_Event + 1;
    public static long CS_AssetBundleType_Texture_HeadIcons = (long)1 << (int)ABT.AssetBundleType_Texture_HeadIcons + 1;
    public static long CS_AssetBundleType_Texture_Item = (long)1 << (int)ABT.AssetBundleType_Texture_Item + 1;
    public static long CS_AssetBundleType_Texture_Language = (long)1 << (int)ABT.AssetBundleType_Texture_Language + 1;
    public static long CS_AssetBundleType_Texture_MailInfoImage = (long)1 << (int)ABT.AssetBundleType_Texture_MailInfoImage + 1;
    public static long CS_AssetBundleType_Texture_Planes = (long)1 << (int)ABT.AssetBundleType_Texture_Planes + 1;
    /// <summary>
    /// Ships and ZDPlanes have no ABT member of their own and use offsets from neighbours. Ships is
    /// 1 &lt;&lt; (10 + 2) = 4096, WorldLand is 1 &lt;&lt; (11 + 2) = 8192 and ZDPlanes is 1
    /// &lt;&lt; (11 + 3) = 16384, which keeps all fourteen flags on distinct bits 1 through 14.
    /// </summary>
    public static long CS_AssetBundleType_Texture_Ships = (long)1 << (int)ABT.AssetBundleType_Texture_Planes + 2;
    public static long CS_AssetBundleType_Texture_WorldLand = (long)1 << (int)ABT.AssetBundleType_Texture_WorldLand + 2;
    public static long CS_AssetBundleType_Texture_ZDPlanes = (long)1 << (int)ABT.AssetBundleType_Texture_WorldLand + 3;

    /// <summary>
    /// Union of all fourteen flags, bits 1 through 14, which is 2^15 - 2 = 32766.
    /// </summary>
    public static long CS_ALL = (CS_AssetBundleType_Prefab_GameMap
           | CS_AssetBundleType_Prefab_GameWater | CS_AssetBundleType_Txt_MapData | CS_AssetBundleType_Texture_Car
           | CS_AssetBundleType_Texture_City | CS_AssetBundleType_Texture_Event | CS_AssetBundleType_Texture_HeadIcons
           | CS_AssetBundleType_Texture_Item | CS_AssetBundleType_Texture_Language | CS_AssetBundleType_Texture_MailInfoImage
           | CS_AssetBundleType_Texture_Planes | CS_AssetBundleType_Texture_Ships | CS_AssetBundleType_Texture_WorldLand
           | CS_AssetBundleType_Texture_ZDPlanes);

    /// <summary>
    /// Filled in Awake and read by both the sync worker thread and the loaders. DestPath is the
    /// folder bundles are loaded from, CachePath holds the lists fetched for the current sync, and
    /// StreamingAssetPath is the seed copy.
    /// </summary>
    public static string StreamingAssetPath = string.Empty;
    public static string CachePath = string.Empty;
    public static string DestPath = string.Empty;



    //提供外部人员判断是否是需要更新
    public bool ifDownLoad = true;

    /// <summary>
    /// Singleton reference, set in Awake and cleared in OnDestroy, so Instance is null before Awake
    /// and after destruction.
    /// </summary>
    private static AssetBundleLoadManager mUpdateManager = null;

    public static AssetBundleLoadManager Instance
    {
        get { return mUpdateManager; }
    }


    //"文件夹," assetbundle映射表
    private Dictionary<String, AssetBundle> mResourcesMap = new Dictionary<String, AssetBundle>();

    // Use this for initialization
    void Awake()
    {
        // Set in Awake together with the paths, so both are in place before Start begins the sync.
        mUpdateManager = this;

        StreamingAssetPath = string.Format("{0}/aos", Application.streamingAssetsPath);
        StreamingAssetPath = (Application.dataPath);
        // Both folders live under Application.temporaryCachePath. CachePath goes through DeleteDir
        // at the start of every sync, while DestPath carries over between runs.
        CachePath = Application.temporaryCachePath + "/cache";
        DestPath = Application.temporaryCachePath + "/data";

        return;
    }

    // Use this for initialization
    void Start()
    {
        // Set so callers see true while the sync runs; only a sync that reaches its end sets it
        // back to false.
        ifDownLoad = true;
        StartUpdateAssetBundle();
    }

    public void StartUpdateAssetBundle()
    {
        // The sync does blocking file I/O, so it runs on its own thread and the frame loop is not
        // held up. Callers learn it finished by polling ifDownLoad.
        Thread t = new Thread(StartUpdateAssetbundleFiles);
        t.Start();
    }


    //测试
    private string GetDestPathBundlePath()
    {
        return SafeGetDirectory(DestPath + "/assetsBundle/" + "/"); ;
    }

    /// <summary>
    /// Creates the folder when it is missing and returns the path unchanged, so the result can be
    /// used directly as a target.
    /// </summary>
    private static string SafeGetDirectory(string path)
    {
        if (!Directory.Exists(path))
            Directory.CreateDirectory(path);
        return path;
    }


    // 下载资源列表。写入缓存文件夹 AssetbundleVersion.txt
    private Properties DownloadVersionTxt()
    {
        // CachePath is cleared before each sync so that md5 lists from an earlier run are not read
        // as current ones.
        if (Directory.Exists(CachePath))
        {
            DeleteDir(CachePath);
        }

        NetToLocalTest(downloadVersionFileUrl, CachePath + "/" + FileName_AssetbundleVersion);

        Properties propertiesTest = new Properties(CachePath + "/" + FileName_AssetbundleVersion);
       
        foreach (var pair in propertiesTest.keyAndValue)
        {
            // Trimming the suffix gives the folder name, so key "Car-md5.txt" copies "<md5
            // base>/Car/Car-md5.txt" to "CachePath/Car-md5.txt". A key shorter than the suffix
            // makes Substring throw ArgumentOutOfRangeException.
            string localUrl = downloadMd5FileBaseUrl + "/" + pair.Key.Substring(0, pair.Key.Length-FileSuffix_Md5.Length) + "/" + pair.Key;
            NetToLocalTest(localUrl, CachePath + "/" + pair.Key);


        }
        // The md5 lists named by the returned list are now in CachePath, ready for the per-file
        // check later in the sync.
        return propertiesTest;

    }

    
    /// <summary>
    /// Worker-thread entry point. It has no try/catch, so an exception from any copy stops the sync
    /// and leaves ifDownLoad true. The later md5 pass reads the lists that DownloadVersionTxt put
    /// in CachePath, so that call has to come first.
    /// </summary>
    public void StartUpdateAssetbundleFiles()
    {
        Debug.Log("StartUpdateAssetbundleFiles..");

        //初始化本地目录
        if (!Directory.Exists(DestPath))
        {
            Directory.CreateDirectory(DestPath);
        }
        if (!Directory.Exists(CachePath))
        {
            Directory.CreateDirectory(CachePath);
        }
        if (!Directory.Exists(StreamingAssetPath))
        {
            Directory.CreateDirectory(StreamingAssetPath);
        }
        Properties propertiesTest = DownloadVersionTxt();
        //拿到本地及远程文件, 得到版本控制文件

        //对 destPath & satPath & netPath 三个路径的资源进行比较，补全destPath资源

        if (!File.Exists(DestPath + "/" + FileName_AssetbundleVersion))
        {
            // With no version file, DestPath is passed to DeleteDir and reseeded, either from the
            // published copy or from StreamingAssetPath.
            Debug.Log("destPath 不存在 " + FileName_AssetbundleVersion);
            DeleteDir(DestPath);
            if (!File.Exists(StreamingAssetPath + "/" + FileName_AssetbundleVersion))
            {
                Debug.Log("satPath 不存在 " + FileName_AssetbundleVersion + "需要从服务器 下载所有资源");
                foreach (var pair in propertiesTest.keyAndValue)
                {
                    string netUrl = pair.Key.Substring(0, pair.Key.Length - FileSuffix_Md5.Length);
                    Properties netPro = new Properties(CachePath + "/" + pair.Key);
                    foreach (var pair2 in netPro.keyAndValue)
                    {
                        NetToLocalTest(downloadAbFileBaseUrl + "/" + netUrl + "/" + pair2.Key, DestPath + "/" + netUrl + "/" + pair2.Key);
                    }
                    
                }
                NetToLocalTest(downloadVersionFileUrl, DestPath + "/" + FileName_AssetbundleVersion);
                ifDownLoad = false;

                return;
            }
            else {
               
                Debug.Log("satPath 存在 " + FileName_AssetbundleVersion + " 拷贝所有资源到 destPath");
                List<string> allTypes = GetAllDicStr(StreamingAssetPath, false, "*");
                allTypes.ForEach((dic) => {
                    List<string> allFiles = GetAllFilesStr(dic, false, "*.*");
                    allFiles.ForEach((file) => {
                        string key = GetLastPatternName(dic,"\\");
                        StreamPathToDest(GetLastPatternName(dic, "\\")+"\\"+ GetLastPatternName(file, "\\"),DestPath+"/"+ key + "/" + GetLastPatternName(file, "\\"));
                    });
                });

                //把根目录下面的所有文件拷贝过去

                List<string> rootFiles = GetAllFilesStr(StreamingAssetPath, false, "*.*");
                rootFiles.ForEach((item) 
                    => {                        
                        StreamPathToDest(GetLastPatternName(item, "\\"), DestPath + "/" + GetLastPatternName(item, "\\"));
                    }
                );
            }
           
        }
        else
        {           
            Debug.Log("destPath 存在 " + FileName_AssetbundleVersion);
            if (File.Exists(StreamingAssetPath + "/" + FileName_AssetbundleVersion))
            {
                Debug.Log("satPath 存在 " + FileName_AssetbundleVersion);
                // Both version lists are compared folder by folder.
                Properties satPro = new Properties(StreamingAssetPath + "/" + FileName_AssetbundleVersion);
                Properties destPro = new Properties(DestPath + "/" + FileName_AssetbundleVersion);
               
                List<string> everyPacketName = new List<string>(satPro.keyAndValue.Keys);

                // A folder needs refreshing when DestPath's list lacks its key, or when its
                // StreamingAssetPath version is a larger integer, e.g. 5 against 3. Missing keys
                // are added to destPro along the way. int.Parse throws FormatException on a value
                // that is not an integer.
                List<string> needUpdatePacket = everyPacketName.FindAll((item) =>
                {


                    if (!destPro.keyAndValue.ContainsKey(item))
                    {
                        //更新资源
                        destPro.keyAndValue.Add(item, satPro.keyAndValue[item]);                        
                        return true;
                    }
                    return int.Parse( satPro.keyAndValue[item]) > int.Parse( destPro.keyAndValue[item]);
                });

              

                destPro.Output();

                needUpdatePacket.ForEach((type) =>
                {
                    // LastIndexOf finds the "-md5.txt" suffix. A key without it gives -1, and
                    // Substring then throws.
                    string noSuffixName = type.Substring(0, type.LastIndexOf(FileSuffix_Md5));
                    // The old folder goes through DeleteDir before its files are copied again from
                    // StreamingAssetPath.
                    if(Directory.Exists(DestPath+"/"+noSuffixName)){
                        DeleteDir(DestPath + "/" + noSuffixName);
                    }

                    List<string> allFilesName = GetAllFilesStr(StreamingAssetPath+"/"+ noSuffixName, false, "*.*");
                    allFilesName.ForEach((file) => {
                        StreamPathToDest(noSuffixName + "\\" + GetLastPatternName(file, "\\"), DestPath + "/" + noSuffixName + "/" + GetLastPatternName(file, "\\"));
                    });
                }
                );


            }
            else
            {
                Debug.Log("satPath 不存在 " + FileName_AssetbundleVersion);
            }
        }

        //判断destPath是否已经和netPath一致


        if (File.Exists(DestPath + "/" + FileName_AssetbundleVersion))
        {
            // The version file comes back only once every check and download below has passed. If
            // the sync stops early, the next run finds no version file and reseeds DestPath.
            File.Delete(DestPath + "/" + FileName_AssetbundleVersion);
        }

        //把 propertiesTest -md5.txt 去掉后缀判断文件夹 destPath 是否需要需啊更新目录
        List<string> netKeys = new List<string>(propertiesTest.keyAndValue.Keys);
        // Both lists end up as bare folder names like "Car": net keys lose the suffix, and
        // DestPath subfolders are cut down with GetLastPatternName.
        List<string> destTypes = GetAllDicStr(DestPath, false, "*");

        for (int i = 0; i < destTypes.Count; i++)
        {
            string pa = GetLastPatternName(destTypes[i], "\\");
            destTypes[i] = pa;
        }

        for (int i = 0; i < netKeys.Count; i++)
        {
            string newNetKey = netKeys[i].Substring(0, netKeys[i].LastIndexOf(FileSuffix_Md5));
            netKeys[i] = newNetKey;
        }

        // Folders that are listed but absent locally are created empty, and their files arrive in
        // the md5 pass. Local folders that are not listed are removed.
        List<string> needAddTypes =netKeys.FindAll((item)=> !destTypes.Contains(item));
        List<string> needRemoveTypes = destTypes.FindAll((item) => !netKeys.Contains(item));

        needAddTypes.ForEach((type) => {
            //有路径就删除

            if (Directory.Exists(DestPath + "/" + type)) {
                DeleteDir(DestPath + "/" + type);
            }
            if (!Directory.Exists(DestPath + "/" + type))
            {
                Debug.Log("destPath新增目录 " + type);
                Directory.CreateDirectory(DestPath + "/" + type);
            }
        });

        //delete old
        needRemoveTypes.ForEach((type) => {
            if (Directory.Exists(DestPath + "/" + type))
            {
                DeleteDir(DestPath + "/" + type);
                // Directory.Delete without the recursive flag throws IOException if the folder
                // still has entries, so this depends on the DeleteDir call just before it.
                Directory.Delete(DestPath + "/" + type);
            }
        });

        //判断
        Debug.Log("对比 netVersion 和 destVersion 文件目录是否一致");
        List<string> destTypes2 = GetAllDicStr(DestPath, false, "*");

        for (int i = 0; i < destTypes2.Count; i++)
        {
            string pa = GetLastPatternName(destTypes2[i], "\\");
            destTypes2[i] = pa;
        }
        // Sorting both lists lets an element-by-element comparison check that they hold the same
        // names; a count mismatch fails at once.
        destTypes2.Sort();
        netKeys.Sort();

        bool isSame = true;
        if (destTypes2.Count != netKeys.Count)
        {
            isSame = false;
        }
        else
        {
            for (int i = 0; i < netKeys.Count; i++)
            {
                if (destTypes2[i] == null)
                {
                    isSame = false;
                    break;
                }
                if (!netKeys[i].Equals(destTypes2[i]))
                {
                    isSame = false;
                    break;
                }
            }
        }

        // On a mismatch the method returns with DestPath's version file deleted and ifDownLoad
        // still true.
        if (!isSame)
        {
            Debug.LogError("netVersion 和 destVersion目录不一样");
            return;
        }
        else
        {
            Debug.Log("netVersion 和 destVersion 目录一致");
            //，果目录一致，判断目录下面的文件是否一致，without md5 file
            for (int i = 0; i < netKeys.Count; i++)
            {
                // For each folder, the md5 list in CachePath names the expected files and their
                // hashes.
                Properties abFilePro = new Properties(CachePath + "/" + netKeys[i] + FileSuffix_Md5);
                List<string> abFiles = new List<string>(abFilePro.keyAndValue.Keys);
                List<string> destFiles = GetAllFilesStr(DestPath + "/" + netKeys[i] + "/", false, "*.*");

                for (int k = 0; k < destFiles.Count; k++)
                {
                    string pa = GetLastPatternName(destFiles[k], "\\");
                    destFiles[k] = pa;
                }
                List<string> needUpdateFiles = new List<string>();
                //删除多余的文件
                List<string> needRemoveFiles = destFiles.FindAll((item) =>
                {
                    if (!abFiles.Contains(item))
                    {
                        Debug.LogError("abFiles 不包含文件 " + item + " 需要删除");
                        return true;
                    }
                    if (!GetFileMd5(DestPath + "/" + netKeys[i] + "/" + item).Equals(abFilePro.keyAndValue[item]))
                    {
                        Debug.LogError("文件 " + item + "md5值不一样 需要更新");
                        needUpdateFiles.Add(item);
                        return true;
                    }

                    return false;
                });

                // Listed files missing from DestPath are queued for download. Mismatched files
                // were already queued above and are present in destFiles, so each name enters
                // needUpdateFiles at most once.
                needUpdateFiles.AddRange(abFiles.FindAll((item) =>
                {
                    if (!destFiles.Contains(item))
                    {
                        Debug.LogError("destFiles 不包含文件 " + item + " 需要更新");
                        return true;
                    }
                    return false;
                }));

                //删除多余文件
                for (int j = 0; j < needRemoveFiles.Count; j++)
                {
                    string missFilePath = DestPath + "/" + netKeys[i] + "/" + needRemoveFiles[j];
                    if (File.Exists(missFilePath))
                    {
                        File.Delete(missFilePath);
                    }
                }

                //更新需要更新的文件
                for (int m = 0; m < needUpdateFiles.Count; m++)
                {
                    string missFilePath = DestPath + "/" + netKeys[i] + "/" + needUpdateFiles[m];
                    // The existence check covers files the remove pass has already deleted.
                    if (File.Exists(missFilePath))
                    {
                        File.Delete(missFilePath);
                    }
                    //网络共享方式更新资源
                    NetToLocalTest(downloadAbFileBaseUrl+ "/" + netKeys[i] + "/" + needUpdateFiles[m], DestPath + "/" + netKeys[i] + "/" + needUpdateFiles[m]);
                }
            }

            //如果一切就绪，复制一份 version 文件到destPath
            NetToLocalTest(downloadVersionFileUrl, DestPath + "/" + FileName_AssetbundleVersion);
            // Reached only after every folder and file matched the md5 lists and the version file
            // was copied, so false tells callers the bundles can be loaded.
            ifDownLoad = false;
        }       
    }

 
    void OnDestroy()
    {
        // Cleared so Instance does not hand out a destroyed component.
        mUpdateManager = null;
    }

    //拷贝流
    void StreamPathToDest(string orgPath,string destPath)
    {
        string orgFileName = orgPath.Substring(orgPath.LastIndexOf('\\') + 1);

        // When GetStreamAssetFile returns null, nothing is deleted or written at destPath.
        Stream org = GetStreamAssetFile(orgPath);
        if (org != null)
        {
            if (File.Exists(destPath))
            {
                File.Delete(destPath);
            }
            // The folder is everything before the last '/', so destPath must use forward slashes.
            // A path with none makes LastIndexOf return -1 and Substring throw.
            string destPathDic = destPath.Substring(0, destPath.LastIndexOf("/"));
            if (!Directory.Exists(destPathDic))
            {
                Directory.CreateDirectory(destPathDic);
            }

            FileStream desStr = new FileStream(destPath, FileMode.Create);
            byte[] buff = new byte[BUFF_SIZE];
            int buffLen = 0;
            long total = (long)Mathf.Max(1, org.Length);//获取总大小
            float file_total = 0;
            // Read returning 0 marks the end of the source; each pass copies at most BUFF_SIZE
            // bytes.
            while ((buffLen = org.Read(buff, 0, BUFF_SIZE)) != 0)
            {
                desStr.Write(buff, 0, buffLen);
                file_total += buffLen;
            }
            org.Close();
            desStr.Close();
            org.Dispose();
            desStr.Dispose();
        }
    }

    //测试使用
    void NetToLocalTest(string testUrl, string localPath)
    {
   

        Stream remote = null;
        try
        {
            // Any failure opening the source is rethrown as a plain Exception naming the path,
            // without the original exception. Nothing on the sync path catches it.
            remote = new FileStream(testUrl, FileMode.Open, FileAccess.Read);

        }
        catch (Exception)
        {
            throw new Exception("org file not found :" + testUrl);
        }

        if (remote != null)
        {

            if (File.Exists(localPath))
            {
                File.Delete(localPath);
            }
            // Same folder rule as StreamPathToDest: localPath needs a '/' before its file name.
            string destPathDic = localPath.Substring(0, localPath.LastIndexOf("/"));
            if (!Directory.Exists(destPathDic))
            {
                Directory.CreateDirectory(destPathDic);
            }

            FileStream local = new FileStream(localPath, FileMode.Create);
            byte[] buff = new byte[BUFF_SIZE];
            int buffLen = 0;

            long total = (long)Mathf.Max(1, remote.Length);
            float file_total = 0;
            while ((buffLen = remote.Read(buff, 0, BUFF_SIZE)) != 0)
            {
                local.Write(buff, 0, buffLen);
                file_total += buffLen;
            }

            // Both streams are closed only after the whole file has been copied.
            remote.Close();
            local.Close();
            remote.Dispose();
            local.Dispose();
        }
    }
    //测试使用
    Stream GetStreamAssetFile(string streamPath)
    {
        Stream obj = null;

        try
        {
        }
        catch (Exception)
        {
            throw new Exception("org file not found :" + streamPath);
        }
        return obj;
    }


    void NetToCachePath(string url, string cachePath)
    {
        // Every exception, including timeouts and HTTP errors, is caught and discarded, so the
        // caller gets no signal. A partly written file can remain at cachePath.
        try
        {
            // The tick count added as a query makes every request URL distinct, so an HTTP cache
            // on the way cannot answer with an earlier copy.
            url += string.Format("?t={0}", DateTime.Now.Ticks);
            string filenmae = cachePath.Substring(cachePath.LastIndexOf("/") + 1);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            // ReadWriteTimeout (10 s) bounds each read of the response stream; Timeout (6 s)
            // bounds GetResponse.
            request.ReadWriteTimeout = 10000;
            request.Timeout = 6000;
            WebResponse respone = request.GetResponse();
            Stream remote = respone.GetResponseStream();

            if (File.Exists(cachePath))
            {
                File.Delete(cachePath);
            }

            FileStream filestream = new FileStream(cachePath, FileMode.Create);
            byte[] readbyte = new byte[BUFF_SIZE];
            int readsize = 0;
            long total = Math.Max(1, respone.ContentLength);//获取总大小
            long file_total = 0;
            while ((readsize = remote.Read(readbyte, 0, BUFF_SIZE)) != 0)
            {
                filestream.Write(readbyte, 0, readsize);
                file_total += readsize;
            }

            remote.Close();
            filestream.Close();
            respone.Close();

            remote.Dispose();
            filestream.Dispose();
        }
        catch (Exception)
        {
        }
    }

    //加载全部资源
    public void LoadAssetBundle(long value, Action onFinish)
    {
        // Runs as a coroutine on this component, so it stops if the GameObject is deactivated or
        // destroyed. onFinish is called on the main thread when it ends.
        StartCoroutine(DoLoadAssetBundle(value, onFinish));
    }

    /// <summary>
    /// Phases are separated by one-frame yields: unload entries, free unreferenced assets and run
    /// the garbage collector, load entries, then log the map and call onFinish. Cleanup comes
    /// before loading so memory released by unloaded bundles can be reclaimed first.
    /// </summary>
    private IEnumerator DoLoadAssetBundle(long value, Action onFinish)
    {
        List<string> loadList = new List<string>();
        List<string> unLoadList = new List<string>();
        yield return 1;
        for (int i = 0; i < unLoadList.Count; i++)
        {
            UnLoadResources(unLoadList[i]);
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        yield return 1;
        for (int i = 0; i < loadList.Count; i++)
        {
            // Waiting on each nested coroutine loads the folders one at a time.
            yield return StartCoroutine(LoadResources(loadList[i]));
        }
        yield return 1;
        Debug.Log("所有资源加载完毕！" + " 开始执行 onFinis");
        foreach (var key in mResourcesMap.Keys)
        {
            Debug.Log("key == " + key + " assetBundle == " + this.mResourcesMap[key].name);
        }

        if (onFinish!=null) {
            onFinish();
        }
    }




    /// <summary>
    /// Removes every entry whose key starts with key. That covers the single-package entry "Car",
    /// the split entries "Car-a" and "Car-b", and any other key sharing the prefix. Unload(true)
    /// also destroys assets already loaded from the bundle. Entries still null because their load
    /// is in progress stay in the map.
    /// </summary>
    void UnLoadResources(String key)
    {
        if (mResourcesMap.Keys.Count == 0)
        {
            return;
        }
        // Keys are copied first because the dictionary is modified inside the loop.
        List<String> removeKeys = new List<String>(mResourcesMap.Keys);
        //查找子类资源包
        List<String> subKeys = removeKeys.FindAll(item => item.Equals(key) || item.StartsWith(key));
        for (int i = 0; i < subKeys.Count; i++)
        {
            if (mResourcesMap.ContainsKey(subKeys[i]))
            {
                if (mResourcesMap[subKeys[i]] != null)
                {
                    mResourcesMap[subKeys[i]].Unload(true);
                    mResourcesMap.Remove(subKeys[i]);
                }
            }
        }
    }
    //卸载某个资源文件
    public void UnloadAllResources(string unloadKey, bool ifTrue)
    {
        // The bundle is unloaded and its key is removed from the map.
        if (mResourcesMap.ContainsKey(unloadKey))
        {
            // Passing true also destroys objects already loaded from the bundle; false frees only
            // the bundle and leaves those objects in place.
            mResourcesMap[unloadKey].Unload(ifTrue);
            mResourcesMap.Remove(unloadKey);
        }
    }
    private IEnumerator LoadResources(String key)
    {
        List<KeyFilePath> needLoadKeys = new List<KeyFilePath>();
        if (ifOnePackage(key))   //单个资源子包
        {
            // A key that is loaded or still loading (a null placeholder) is present, so nothing is
            // queued.
            if (mResourcesMap.ContainsKey(key))//判断一下缓存映射表是否已经包含了查找的key
            {
                yield break;
            }

            DirectoryInfo dirInfo = new DirectoryInfo(DestPath + "/" + key);
            FileInfo[] files = dirInfo.GetFiles("*.ab", SearchOption.TopDirectoryOnly);

            // ifOnePackage returns true only for exactly one .ab, so files[0] is that bundle.
            String fileName = files[0].Name;
            String filePath = DestPath + "/" + key + "/" + fileName;
            needLoadKeys.Add(new KeyFilePath(key, filePath));
        }
        else //多资源子包
        {
            String path = DestPath + "/" + key;
            // Also reached when ifOnePackage returned false for a missing folder, which logs a
            // second error here.
            if (!Directory.Exists(path))
            {
                Debug.LogError("in LoadResource 不存在 " + path + "这个文件夹");
                yield break;
            }
            DirectoryInfo dicInfo = new DirectoryInfo(path);
            FileInfo[] files = dicInfo.GetFiles("*.ab", SearchOption.TopDirectoryOnly);

            List<String> subKeys = new List<string>();

            for (int i = 0; i < files.Length; i++)
            {
                subKeys.Add(files[i].Name.Substring(0, files[i].Name.LastIndexOf(".ab")));
            }

            for (int i = 0; i < subKeys.Count; i++)
            {
                String newKey = key + "-" + subKeys[i];
                if (mResourcesMap.ContainsKey(newKey))
                {
                    continue;
                }
                needLoadKeys.Add(new KeyFilePath(newKey, DestPath + "/" + key + "/" + subKeys[i] + ".ab"));
            }
            // There is nothing to load when the folder has no .ab files or all of them are already
            // in the map.
            if (needLoadKeys.Count <= 0)
            {
                //键值里的值都已经加载，break
                yield break;
            }
        }
        yield return 1;
        //开始读.ab 文件
        for (int i = 0; i < needLoadKeys.Count; i++)
        {
            // One bundle at a time; each StartWWW finishes before the next begins.
            yield return StartCoroutine(StartWWW(needLoadKeys[i]));
        }
    }

    /// <summary>
    /// Reads one bundle and stores it under kp.key. A missing file is skipped without logging.
    /// </summary>
    private IEnumerator StartWWW(KeyFilePath kp)
    {
        String path = kp.filePath;
        if (!File.Exists(path))
        {
            yield break;
        }

        // The null placeholder is added before the first yield, so a LoadResources running at the
        // same time sees the key and skips it. Dictionary.Add throws ArgumentException if the key
        // is already present.
        mResourcesMap.Add(kp.key, null);
        // The bundle is read straight from the file, so a replaced file is picked up on the next
        // load.
        WWW www = new WWW("file:///" + path);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("www读取错误！ 文件为 " + kp.filePath);
            // Removing the placeholder lets a later call try this file again.
            mResourcesMap.Remove(kp.key);
        }
        else
        {
            Debug.Log("mResourcesMap添加 assetBundle key == " + kp.key + " assetBundle == " + kp.filePath);

            mResourcesMap[kp.key] = www.assetBundle;
        }
    }


    /// <summary>
    /// True only when "DestPath/type" exists and holds exactly one .ab at its top level. A missing
    /// folder or no files logs an error and gives false, the same answer as several files.
    /// </summary>
    private bool ifOnePackage(String type)
    {
        string path = DestPath + "/" + type;
        if (!Directory.Exists(path))
        {
            Debug.LogError("in ifOnePackage 不存在 " + path + " 这个文件夹");
            return false;
        }
        DirectoryInfo dicInfo = new DirectoryInfo(path);
        FileInfo[] files = dicInfo.GetFiles("*.ab", SearchOption.TopDirectoryOnly);

        if (files.Length == 0)
        {
            Debug.LogError("路径 " + path + " 下面没有文件");
            return false;
        }
        return files.Length == 1;
    }
    public T GetResources<T>(String type, String sName) where T : UnityEngine.Object
    {
        // GetResources<Texture2D>("Car", "a") uses key "Car" when that folder holds one .ab,
        // otherwise "Car-a". In the split layout the asset name must therefore match its bundle's
        // file name.
        String key = (ifOnePackage(type) ? type : type + "-" + sName);  //如果只包含一个assetBundle包则用type
        if (mResourcesMap.ContainsKey(key) && mResourcesMap[key].Contains(sName))
        {

            // LoadAsset filters by typeof(T), and the as-cast gives null for any other type.
            UnityEngine.Object obj = mResourcesMap[key].LoadAsset(sName, typeof(T));
            Debug.Log("mResourcesMap loadAsset " + sName + "结束");
            return (obj as T);
        }
        else
        {
            Debug.LogError(string.Format("can not found \"{0}\" from res \"{1}\"", sName, type));
            return null;
        }
    }


    /// <summary>
    /// Pairs a map key with the .ab file to read; LoadResources creates these and StartWWW consumes
    /// them.
    /// </summary>
    class KeyFilePath
    {
        public string key = string.Empty;
        public string filePath = string.Empty;
        public KeyFilePath(string key, string filePath)
        {
            this.key = key;
            this.filePath = filePath;
        }
    }
}
