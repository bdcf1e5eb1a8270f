/*
 * Reads the version, channelType and androidupdateserver attributes from the second top-level node
 * of a version XML file. The version string becomes code, data and resource numbers through
 * VersionManager.FormatVersion. Each IsNew method compares one of those numbers against a local
 * VersionManager and is true only when the local number is lower.
 */
using System;
using System.Xml;
using System.Collections;
using UnityEngine;
using System.Text;

#region ResVersionUrlConfig 资源版本管理
public class ResVersionUrlConfig
{
	// 游戏版本
	private VersionManager mGameVersion;
	// 版本
	private string channelType = null;
	// 更新路径
	private string mUpdatePath = null;

	private ArrayList servers = new ArrayList();

	public ResVersionUrlConfig(byte[] data)
	{
       
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;

		string xml = Encoding.UTF8.GetString(data);
		doc.LoadXml(xml);
				
		// Index 1 is the node after the first top-level node, which in the expected file is the
		// XML declaration.
		XmlNode xmlVersion = doc.ChildNodes[1];

		// 游戏版本
		mGameVersion = VersionManager.FormatVersion(xmlVersion.Attributes["version"].Value);
		// 游戏版本类型
		mChannelType = xmlVersion.Attributes["channelType"].Value;
		// 更新路径
		mUpdatePath = xmlVersion.Attributes["androidupdateserver"].Value;
	}

	public ArrayList serverList {
		get {
			return this.servers;
		}
	}
	public VersionManager gameversion {
		get {
			return this.mGameVersion;
		}
	}

	public string mChannelType
	{
		get
		{
			return channelType;
		}
		set
		{
			channelType = value;
		}
	}
	public string updatepath {
		get {
			return this.mUpdatePath;
		}
	}

	public bool IsNewCode(VersionManager version) {
        // Example: a local code of 4 against a config code of 5 returns true; an equal or higher
        // local code returns false.
        return version._nCode < mGameVersion._nCode;
	}

	public bool IsNewData(VersionManager version) {
        return version._nData < mGameVersion._nData;
	}

	public bool IsNewResource(VersionManager version) {
        return version._nRes < mGameVersion._nRes;
	}
}

/// <summary>
/// 版本号管理
/// </summary>
public class VersionManager
{
	private string _strVersion = string.Empty;

    /// <summary>
    /// 代码版本
    /// </summary>
    public int _nCode;
    /// <summary>
    /// 数据版本
    /// </summary>
    public int _nData;
    /// <summary>
    /// 资源版本
    /// </summary>
    public int _nRes;

	/// <summary>
	/// 播放版本号
	/// </summary>
	/// <value>The string version.</value>
	public string strVersion
	{
		set { _strVersion = value; }
		get { return _strVersion; }
	}

	/// <summary>
	/// 版本号转换成系统版本号格式
	/// </summary>
	/// <returns>The version.</returns>
	/// <param name="version"></param>
	public static VersionManager FormatVersion(string version)
	{
		VersionManager versionManager = new VersionManager();
		string[] arrayVer = version.Split('.');
		if (arrayVer.Length == 4)
		{
			versionManager._nCode = Convert.ToInt32(arrayVer[1]);
			versionManager._nData = Convert.ToInt32(arrayVer[3]);
			versionManager._nRes = Convert.ToInt32(arrayVer[2]);
		}
		versionManager.strVersion = version;
		return versionManager;
	}

	public override string ToString()
	{
		return this._nCode.ToString() + "." + this._nRes.ToString() + "." + this._nData.ToString();
	}
}

#endregion

#region ServerNode 版本服务器设置

public class ServerNode
{
	public string server_name;
	public int server_ID;
	public int is_new;

	public string server_ip;

	public ServerNode()
	{
	}
}
#endregion
