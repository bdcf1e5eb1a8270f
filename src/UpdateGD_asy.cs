/*
 * A singleton that holds settings and counters for the bundle update, plus events for its stages:
 * MD5 file download, MD5 check, finish, per-file completion and progress. Static raise helpers let
 * any code announce a stage without holding a reference to the listeners. Each helper checks for
 * subscribers first, so raising an event with none attached does nothing.
 */
using UnityEngine;

public class UpdateGD_asy:Singleton<UpdateGD_asy>
{
    public int ThreadNUMnow = 0;        //正在下载的线程数
    /// <summary>
    /// Update_Assetbundle keeps its own concurrency limit of 7 and does not read MaxThreadNUM or
    /// MaxDownLoadNum.
    /// </summary>
    public int MaxThreadNUM = 4;
    public int MaxDownLoadNum = 7;
    public int MaxTaskNUM;                //总共需要下载的文件数
    public int LoadNUM = 0;                      //已经下载的数量
    public string rootPath = BundleConfig.LOCAL_RESOURCE_PATH;//              本地保存的根目录
    public string Data_fileName = "data.ab";
    public string Depend_fileName = "bundleDepend.ab";
    public string ServerVersionUrl = BundleConfig.ServerVersionUrl; //服务器文件列表
    /// <summary>
    /// Update_Assetbundle reads this name, prefixed with the language directory, to skip
    /// decompressing that file.
    /// </summary>
    public string textData_fileName = "textdata.ab";
    public string DownLoadURL = "http://203.0.113.10:8080/windows/";

    public delegate void downloadMD5file();
    public event downloadMD5file downloadMD5fileEvt;

    public delegate void checkMd5();
    public event checkMd5 checkMd5Evt;

    public delegate void finshLoad();
    public event finshLoad finshLoadEvt;

    public delegate void DownloadOver(string filename);
    public event DownloadOver DownloadOverEvt;

    public delegate void Setprogress(float value);
    public event Setprogress Setprogressevt;

    /// <summary>
    /// Each raise helper invokes the event's current subscribers synchronously, in the caller's
    /// thread and frame.
    /// </summary>
    public static void OndownloadMD5fileEvt()
    {
        if (Instance.downloadMD5fileEvt != null)
        {
            Instance.downloadMD5fileEvt();
        }
    }

    public static void OncheckMd5Evt()
    {
        if (Instance.checkMd5Evt != null)
        {
            Instance.checkMd5Evt();
        }
    }

    public static void OnfinshLoadEvt()
    {
        if (Instance.finshLoadEvt != null)
        {
            Instance.finshLoadEvt();
        }
    }

    public static void OnDownloadOverEvt(string filename)
    {
        if (Instance.DownloadOverEvt != null)
        {
            Instance.DownloadOverEvt(filename);
        }
    }

    public static  void OnSetprogress(float value)
    {
        if (Instance.Setprogressevt != null)
        {
            Instance.Setprogressevt(value);
        }

    }
}
