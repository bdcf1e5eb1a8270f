/*
 * Plain data holders for resource loading. One is a request carrying asset names, a callback, two
 * flags and caller data. The other two are progress records with a busy flag and a count, and the
 * move record also has a total and a string-to-string map. The component class declares no
 * members.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ResourceLoadInfo
{
    public List<String> assets = new List<string>();

    public BundleDownLoadControl.DownLoadCallbackDel callbackDel;

    //需要下载到本地的情况
    public bool useLocal = false;
    public object userData;

    public bool isMp3 = false;
}

/// <summary>
/// 下载线程信息
/// </summary>
public class ThreadDownloadInfo
{
    public ThreadDownloadInfo()
    {
        _inLoading = false;
        _cout = 0;
    }
    public bool _inLoading;
    public int _cout;
}

/// <summary>
/// file move info
/// </summary>
public class ThreadMoveAssetInfo {
    public ThreadMoveAssetInfo()
    {
        _inMove = false;
        _cout = 0;
        _totalCount = 1;
    }
    public bool _inMove;
    public int _cout;
    public int _totalCount = 1;
    public Dictionary<string, string> _fileInfo = new Dictionary<string, string>();
}

public class DownloadApp : MonoBehaviour
{
}
