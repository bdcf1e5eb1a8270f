/*
 * A persistent downloader that queues asset bundle files by name and downloads up to seven at a
 * time with WWW coroutines. Each result is written under the local resource path, and most files
 * are then decompressed. Update drives the process: each frame it starts coroutines for idle
 * entries until the limit is reached. When the queue is empty, it clears Instance and destroys
 * itself. Entries leave the queue on success or after three failures. DownLoadNum is shared by all
 * coroutines, which increment it at start and decrement it on every exit path.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Text;
using System;

public class Update_Assetbundle : MonoBehaviour
{
    private List<DownLoadInfo> DownloadList = new List<DownLoadInfo>();
    int DownLoadNum = 0;
    int DownLoadMax = 7;
    public static Update_Assetbundle Instance = null;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Appends ".ab", so "ui/main" is queued as "ui/main.ab". Names that resolve outside the
    /// resource root are logged and dropped, and a name already queued is ignored.
    /// </summary>
    public void AddToDownloadList(string name)
    {
        name = name + ".ab";
        if (!IsUnderResourcePath(name))
        {
            GameDebug.Log("资源路径无效:" + name, "MyDebug=");
            return;
        }
        for (int i = 0; i < DownloadList.Count; i++ )
        {
            if (DownloadList[i].Name == name)
                return;
        }
        DownLoadInfo info = new DownLoadInfo();
        info.Name = name;
        info.Url = GetUrl(name);
        info.DownLoading = false;
        info.ErrorCount = 0;
        DownloadList.Add(info);
    }

    /// <summary>
    /// The object destroys itself on the first frame the list is empty, so files must be queued
    /// before Update first runs.
    /// </summary>
    void Update()
    {
        if (DownLoadOver())
        {
            GameDebug.Log("全下载完了:", "MyDebug=");
            Instance = null;
            Destroy(gameObject);
        }
        else
        {
            StartDownLoad();
        }
    }

    bool DownLoadOver()
    {
        if (DownloadList.Count == 0)
        {
            return true;
        }
        return false;
    }

    void StartDownLoad()
    {
        // The limit holds within one loop because StartCoroutine runs DownLoadOneFile up to its
        // first yield right away. DownLoading and DownLoadNum are therefore already updated before
        // the next entry is checked.
        if (DownLoadNum >= DownLoadMax)
            return;
        for (int i = 0; i < DownloadList.Count; i++)
        {
            if (DownLoadNum >= DownLoadMax)
                break;
            if (!DownloadList[i].DownLoading)
            {
                _downLoadTimeout = 0;
                StartCoroutine(DownLoadOneFile(DownloadList[i]));
            }
        }
    }
    private float _downLoadTimeout;

    IEnumerator DownLoadOneFile(DownLoadInfo info)
    {
        info.DownLoading = true;
        DownLoadNum++;
        var downloadwww = new WWW(info.Url);
        DateTime curr = DateTime.Now;
        long currTime = curr.Ticks / TimeSpan.TicksPerMillisecond;
        float downLoadTimeout = 0.0f;

        // The timeout grows only on frames where progress is still 0, and any progress resets it.
        // A slow but moving download never times out, but 15 seconds without a start counts as one
        // error.
        while (!downloadwww.isDone)
        {
            if( downloadwww.progress == 0.0f )
            {
                downLoadTimeout += Time.deltaTime;
            }
            else
            {
                downLoadTimeout = 0.0f;
            }
            if (downLoadTimeout>15.0f)
            {
                GameDebug.Log("连接服务器失败,请确认网络正常并重试!" + info.Name, "MyDebug=");
                downloadwww.Dispose();
                downloadwww = null;
                info.ErrorCount++;
                info.DownLoading = false;
                DownLoadNum--;
                // The third error removes the entry for good. Earlier errors leave it idle, so
                // StartDownLoad retries it the next frame.
                if (info.ErrorCount >= 3)
                {
                    DownloadList.Remove(info);
                }
                yield break; 
            }
            yield return 1;
        }

        DateTime end = DateTime.Now;
        long currTime2 = end.Ticks / TimeSpan.TicksPerMillisecond;
        if (downloadwww.error != null)
        {
            GameDebug.Log("下载出错了" + info.Name, "MyDebug=");

            info.ErrorCount++;
            info.DownLoading = false;
            DownLoadNum--;
            if (info.ErrorCount >= 3)
            {
                DownloadList.Remove(info);
            }
            yield return true;
        }
        else
        {
            // The raw bytes go to disk before the bundle is unloaded with Unload(false).
            WriteFile(downloadwww.bytes, info.Name);
            if (downloadwww.assetBundle != null)
            {
                downloadwww.assetBundle.Unload(false);
            }
            downloadwww.Dispose();
            downloadwww = null;
            // The data file, the language text-data file and the dependency file are kept as
            // downloaded. Every other file is decompressed in place at its local path.
            if (info.Name != "data.ab"
                && info.Name != Game.CheckVersionMgr.LanguageDir + "/" + UpdateGD_asy.Instance.textData_fileName
                && info.Name != "bundleDepend.ab")
            {
                AssetBundleLoadManagerBase.DecompressFileLZMA_DelInFile(BundleConfig.LOCAL_RESOURCE_PATH + info.Name);
            }
            // Removing the entry and lowering the count frees a slot for the next frame's
            // StartDownLoad.
            DownloadList.Remove(info);
            DownLoadNum--;
        }
    }

    /// <summary>
    /// 把md5写入文件中
    /// </summary>
    /// <param name="md5"></param>
    void ReplaceMd5ToFile(string asset, string md5)
    {
        //read file
        FileStream fs = new FileStream(BundleConfig.LOCAL_RESOURCE_PATH + Game.CheckVersionMgr.LOCAL_MD5_FILENAME, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
        // Lines have the form "asset$md5". The line whose first field equals asset is rewritten,
        // and all others are copied, joined with "\r\n". For example, "a.ab$111" with md5 "222"
        // becomes "a.ab$222". An asset with no matching line is not added.
        StreamReader sr = new StreamReader(fs);
        StringBuilder sb = new StringBuilder();
        int index = 0;
        string sReadline = null;
        while ((sReadline = sr.ReadLine()) != null)
        {
            if (index > 0)
                sb.Append("\r\n");
            string[] d = sReadline.Split('$');
            if (d[0] == asset)
            {
                sb.Append(asset + "$" + md5);
            }
            else
            {
                sb.Append(sReadline);
            }
            index++;
        }

        // The file is fully read and closed before the StreamWriter reopens the path, which
        // replaces its contents.
        fs.Close();
        sr.Close();

        //Write file
        StreamWriter sw = new StreamWriter(BundleConfig.LOCAL_RESOURCE_PATH + Game.CheckVersionMgr.LOCAL_MD5_FILENAME);
        sw.WriteLine(sb.ToString());
        sw.Flush();
        sw.Close();
    }

    public string GetUrl(string filename)
    {
        return Game.CheckVersionMgr.GetDownUrl() + filename;
    }

    /// <summary>
    /// Resolves root and root plus filePath to full paths, and accepts filePath only if it lies
    /// strictly inside root. For example, "../x.ab" resolves above root and fails, and a path equal
    /// to root fails the length check. Characters that make GetFullPath throw ArgumentException
    /// give false.
    /// </summary>
    private static bool IsUnderResourcePath(string filePath)
    {
        string root = BundleConfig.LOCAL_RESOURCE_PATH;
        string baseFull;
        if (string.IsNullOrEmpty(root))
        {
            // With no root, the current directory plus a trailing separator is the base, so a
            // sibling folder with the same name prefix cannot match.
            baseFull = Path.GetFullPath(".");
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFull += Path.DirectorySeparatorChar;
        }
        else
        {
            baseFull = Path.GetFullPath(root);
        }
        string full;
        try
        {
            full = Path.GetFullPath((root ?? string.Empty) + filePath);
        }
        catch (ArgumentException)
        {
            return false;
        }
        return full.StartsWith(baseFull, StringComparison.Ordinal) && full.Length > baseFull.Length;
    }

    public void WriteFile(byte[] bytes, string filePath)
    {
        if (!IsUnderResourcePath(filePath))
        {
            throw new ArgumentException("Invalid resource path: " + filePath, "filePath");
        }
        // Everything before the last '/' is the directory, which is created if missing, so a name
        // like "ui/main.ab" gets its folder.
        string path1 = GeneralPathFactory.FormatPath(BundleConfig.LOCAL_RESOURCE_PATH + filePath);
        string path2 = path1.Substring(0, path1.LastIndexOf('/'));
        DirectoryInfo info = new DirectoryInfo(path2);
        if (!info.Exists)
        {
            info.Create();
        }
        // FileMode.Create replaces any existing file with the new bytes.
        FileStream fs = new FileStream(BundleConfig.LOCAL_RESOURCE_PATH + filePath, FileMode.Create);
        fs.Write(bytes, 0, bytes.Length);
        fs.Flush();
        fs.Close();
    }
}

public class DownLoadInfo
{
    public string Name;
    public string Url;
    public bool DownLoading;
    public int ErrorCount;
}
