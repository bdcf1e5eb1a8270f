/*
 * Decides at startup whether the client must reinstall, download new resources or data from the
 * CDN, or go straight into the game. SetCDNVersion stores the server's version message and picks
 * the language directory. CheckVersion then compares the local version against mustVersion and
 * canVersion, sets UpdateResState and UpdateDataState, and either starts the MD5 download or calls
 * InitEnterGame. The local version is the cached one, or the install's ClientVersion when there is
 * no cache. After a download, UpdateServerVersionToLocal copies one segment of canVersion into the
 * local version file. Every version string passes through FillVersion so VersionManager always
 * sees four segments.
 */
using System.Collections.Generic;
using System.IO;
using net_pb;
using UnityEngine;

/// <summary>
/// 版本检查和热更新流程: 本地缓存版本(version.txt)和服务器CDN版本(S2C_CND_VERSION)比较,
/// 决定资源(res)和数据(data)是否需要下载, 给出CDN下载地址和语言目录.
/// 版本号格式 A.B.C.D 同VersionManager: B代码 C资源 D数据
/// </summary>
public class CheckVersionMgr
{
	/// <summary>
	/// 本地md5列表文件(每行 资源$md5), 和LocalBundleControl是同一个文件
	/// </summary>
	public string LOCAL_MD5_FILENAME = "dataMD5.ab.txt";

	/// <summary>
	/// 游戏中收到更新后置为true, 下载完成后重新登录
	/// </summary>
	public bool IsHotUpdate = false;

	/// <summary>
	/// 资源更新状态 1:不需要更新 2:需要下载
	/// </summary>
	public int UpdateResState = 1;

	/// <summary>
	/// 数据更新状态 1:不需要更新 2:需要下载 3:数据不需要更新, 只检查语言包
	/// </summary>
	public int UpdateDataState = 1;

	/// <summary>
	/// 语言包目录
	/// </summary>
	public string LanguageDir = PlayerPrefs.GetString("SystemLanguage").ToLower();

	//服务器CDN版本信息
	private S2CCDNVersion mCDNVersion = null;

	/// <summary>
	/// Created lazily by the LocalBundle property, so reading the cached version and writing a new
	/// one go through the same instance.
	/// </summary>
	private LocalBundleControl mLocalBundle = null;

	private LocalBundleControl LocalBundle
	{
		get
		{
			if (mLocalBundle == null)
			{
				mLocalBundle = new LocalBundleControl();
			}
			return mLocalBundle;
		}
	}

	/// <summary>
	/// 资源加载版本更新返回 (S2C_CND_VERSION)
	/// </summary>
	public void SetCDNVersion(S2CCDNVersion info)
	{
		mCDNVersion = info;
		// The loop does not stop at a match, so when several entries carry the saved language, the
		// last one with a non-empty dir wins. Entries with an empty dir leave LanguageDir as it
		// was. The comparison uses the saved language as stored, while the field's initial value
		// is lower-cased.
		if (info.languages != null && string.IsNullOrEmpty(PlayerPrefs.GetString("SystemLanguage")) == false)
		{
			foreach (S2CCDNLanguage language in info.languages)
			{
				if (language.language == PlayerPrefs.GetString("SystemLanguage") && !string.IsNullOrEmpty(language.dir))
				{
					LanguageDir = language.dir;
				}
			}
		}
	}

	/// <summary>
	/// 当前版本: 本地缓存的版本, 没有时是安装包的版本
	/// </summary>
	public string GetCurrectVersion()
	{
		// An empty cached version falls back to the version built into the install.
		string version = LocalBundle.GetLocalCacheVersion();
		if (string.IsNullOrEmpty(version))
		{
			version = GamePlayerConfig.ClientVersion;
		}
		return version;
	}

	/// <summary>
	/// 安装包比本地缓存新(或者没有缓存)时, 需要把StreamingAssets的资源搬到缓存目录
	/// </summary>
	public bool NeedMoveData()
	{
		// With no cached version nothing has been moved yet, so the move is always needed.
		string local = LocalBundle.GetLocalCacheVersion();
		if (string.IsNullOrEmpty(local))
		{
			return true;
		}
		VersionManager localVersion = VersionManager.FormatVersion(FillVersion(local));
		VersionManager clientVersion = VersionManager.FormatVersion(FillVersion(GamePlayerConfig.ClientVersion));
		return localVersion._nCode < clientVersion._nCode || localVersion._nRes < clientVersion._nRes || localVersion._nData < clientVersion._nData;
	}

	/// <summary>
	/// 比较本地和服务器的版本, 需要下载时开始下载MD5, 否则直接进入游戏
	/// </summary>
	public void CheckVersion()
	{
		// The states are reset first so a repeated check never keeps the result of an earlier one.
		UpdateResState = 1;
		UpdateDataState = 1;
		// GetDownUrl is null when this platform's directory is empty, so a CDN message without a
		// directory for this platform also skips updating and enters the game.
		if (mCDNVersion == null || GetDownUrl() == null)
		{
			GameDebug.Log("没有CDN版本信息, 不热更", "MyDebug=");
			Loadddd.Instance.InitEnterGame();
			return;
		}
		VersionManager localVersion = VersionManager.FormatVersion(FillVersion(GetCurrectVersion()));
		// Only the code segment of mustVersion is used; from canVersion only the resource and data
		// segments are read.
		VersionManager mustVersion = VersionManager.FormatVersion(FillVersion(mCDNVersion.mustVersion));
		VersionManager canVersion = VersionManager.FormatVersion(FillVersion(mCDNVersion.canVersion));
		//代码版本低于必须的版本, 只能更新安装包
		if (localVersion._nCode < mustVersion._nCode)
		{
			// The client update path returns here without entering the game and leaves both states
			// at 1.
			Setprogress(0f, GameTexts.UpdateClient);
			UnityPluginsPublic.OpenAppUpdate();
			return;
		}
		// Resources are compared only when ResLoaderFlag is 0; any other value keeps
		// UpdateResState at 1.
		if (GameDataLoaderConfig.ResLoaderFlag == 0 && localVersion._nRes < canVersion._nRes)
		{
			UpdateResState = 2;
		}
		if (GameDataLoaderConfig.DataLoaderFlag == 0)
		{
			// When the data is current, state 3 is chosen only if IfContainLanguage is 1 and the
			// text file is missing under LOCAL_RESOURCE_PATH + LanguageDir + "/". That makes this
			// check depend on SetCDNVersion having set LanguageDir.
			if (localVersion._nData < canVersion._nData)
			{
				UpdateDataState = 2;
			}
			else if (GameDataLoaderConfig.IfContainLanguage == 1 && !File.Exists(BundleConfig.LOCAL_RESOURCE_PATH + LanguageDir + "/" + Singleton<UpdateGD_asy>.Instance.textData_fileName))
			{
				UpdateDataState = 3;
			}
		}
		// All three download states start the same step, the MD5 file download; the public state
		// fields keep which parts are due.
		if (UpdateResState == 2 || UpdateDataState == 2 || UpdateDataState == 3)
		{
			UpdateGD_asy.OndownloadMD5fileEvt();
		}
		else
		{
			Loadddd.Instance.InitEnterGame();
		}
	}

	/// <summary>
	/// CDN上本平台的下载目录, 没有开热更时为null
	/// </summary>
	public string GetDownUrl()
	{
		if (mCDNVersion == null)
		{
			return null;
		}
		// windowsDir is the default for every platform other than Android and iPhone, the editor
		// included.
		string url = mCDNVersion.windowsDir;
		if (Application.platform == RuntimePlatform.Android)
		{
			url = mCDNVersion.androidDir;
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			url = mCDNVersion.iosDir;
		}
		// An empty directory is treated the same as a missing one.
		if (string.IsNullOrEmpty(url))
		{
			return null;
		}
		return url;
	}

	public void Setprogress(float value, string text)
	{
		Game.SetProgress(value, text);
	}

	/// <summary>
	/// 下载完成后, 把服务器版本的第type段(2资源 3数据)写进本地版本
	/// </summary>
	public void UpdateServerVersionToLocal(int type)
	{
		string[] localVersionArr = FillVersion(GetCurrectVersion()).Split('.');
		string[] serverVersionArr = FillVersion(mCDNVersion.canVersion).Split('.');
		localVersionArr[type] = serverVersionArr[type];
		WriteNewVersionFile(string.Join(".", localVersionArr));
	}

	public void WriteNewVersionFile(string version)
	{
		LocalBundle.WriteNewVersionFile(version);
	}

	/// <summary>
	/// 补足 A.B.C.D 四段
	/// </summary>
	private string FillVersion(string version)
	{
		List<string> parts = new List<string>((version ?? string.Empty).Split('.'));
		while (parts.Count < 4)
		{
			parts.Add("0");
		}
		return string.Join(".", parts.ToArray());
	}
}
