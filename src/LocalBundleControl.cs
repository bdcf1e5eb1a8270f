/*
 * Manages files under BundleConfig.LOCAL_RESOURCE_PATH: a one-line version file, a one-line level
 * file, an MD5 list stored as "asset$md5" lines, and the bundle files themselves. Bundle files are
 * written from bytes, opened through WWW with a file URL, and deleted by name.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class LocalBundleControl {
	private const string PROTOCOL = "file:///";
	private string LOCAL_VERSION_PATH = BundleConfig.LOCAL_RESOURCE_PATH + "version.txt";
	private string LOCAL_MD5_FILENAME = "dataMD5.ab.txt";
    private string LOCAL_LEVEL_PATH = BundleConfig.LOCAL_RESOURCE_PATH + "level.txt";

	public LocalBundleControl() {
		try {
			DirectoryInfo pathInfo = new DirectoryInfo(BundleConfig.LOCAL_RESOURCE_PATH);
			if(!pathInfo.Exists) {
                // The folder is created unless both loader flags equal 1; an IOException is only
                // logged, not rethrown.
                if (GameDataLoaderConfig.DataLoaderFlag != 1 || GameDataLoaderConfig.ResLoaderFlag != 1)
                {
                    pathInfo.Create();
                }
			}
		} catch (IOException e) {
			Debug.Log("e : " + e);
		}
	}

    /// <summary>
    /// 看在本地是否存在这个文件，去掉扩展名后面的，用ab来代替
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public bool IsExistFile(string name)
    {
        // Only the text before the first dot is kept, then ".ab" is added. Example:
        // "ui/main.prefab" checks LOCAL_RESOURCE_PATH + "ui/main.ab". A dot earlier in the path
        // cuts there, so "a.b/c.d" checks "a.ab".
        string[] temStrs = name.Split('.');

        bool isExists = File.Exists(BundleConfig.LOCAL_RESOURCE_PATH + temStrs[0] + ".ab");

        return isExists;
    }

	/// <summary>
	/// 本地的版本号是否存在
	/// </summary>
	/// <returns></returns>
	public bool IsExistVersion() {
		FileInfo versionInfo = new FileInfo(LOCAL_VERSION_PATH);
		// The result is true only when the file exists and its first line is non-empty; a file
		// whose first line is blank counts as missing.
		if(versionInfo.Exists) {
			using(StreamReader sr = new StreamReader(LOCAL_VERSION_PATH)) {
				string retStr = sr.ReadLine();
				if(string.IsNullOrEmpty(retStr)) {
					return false;
				}
				return true;
			}
		} else {
			return false;
		}
	}

    /// <summary>
    /// 拿到本地的文本
    /// </summary>
    /// <returns></returns>
    public string GetLocalCacheVersion()
    {
        string content = null;
        // Null is returned when IsExistVersion is false; otherwise only the first line is
        // returned.
        if (IsExistVersion())
        {
            using (StreamReader sr = new StreamReader(LOCAL_VERSION_PATH))
            {
                content = sr.ReadLine();
                sr.Close();
                sr.Dispose();
            }
        }
        return content;
    }

	/// <summary>
	/// Checks if is exist level file.
	/// </summary>
	/// <returns><c>true</c>, if exist level file was ised, <c>false</c> otherwise.</returns>
	public bool IsExistLevelFile()
	{
		FileInfo versionInfo = new FileInfo(LOCAL_LEVEL_PATH);
		if(versionInfo.Exists) {
			using(StreamReader sr = new StreamReader(LOCAL_LEVEL_PATH)) {
				string retStr = sr.ReadLine();
				if(string.IsNullOrEmpty(retStr)) {
					return false;
				}
				return true;
			}
		} else {
			return false;
		}
	}

	/// <summary>
	/// Retuns the local level file.
	/// </summary>
	/// <returns>The local level file.</returns>
	public string GetLocalLevelFile()
	{
		string content = null;
		if(IsExistLevelFile())
		{
			using(StreamReader sr = new StreamReader(LOCAL_LEVEL_PATH)) {
					content = sr.ReadLine();
					sr.Close();
					sr.Dispose();
				}
		}
		return content;
	}

    /// <summary>
    /// 往本地版本号当中设置文件
    /// </summary>
    /// <param name="version"></param>
    public void WriteNewVersionFile(string version) {
		// FileMode.Create truncates the file, so the version file holds just the new line.
		FileStream localFS = new FileStream(LOCAL_VERSION_PATH, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
		StreamWriter sw = new StreamWriter(localFS);
		sw.WriteLine(version);
        sw.Close();
        sw.Dispose();
        localFS.Close();
		localFS.Dispose();
	}

	public void WriteNewLevelFile(float level) {
		Debug.Log ("写入文件=="+level);
	}

	public Dictionary<string, string> InitLocalMd5List() {
		// OpenOrCreate makes an empty file when none exists, which yields an empty dictionary.
		// Each line is split on '$' into key and value. A repeated asset name makes Dictionary.Add
		// throw.
		FileStream localFS = new FileStream(BundleConfig.LOCAL_RESOURCE_PATH + LOCAL_MD5_FILENAME, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
		Dictionary<string, string> retDict = new Dictionary<string, string>();
		StreamReader sr = new StreamReader(localFS);
		if(sr != null) {
			string str = null;
			// 将内容读取完成并设置字典中
			while((str = sr.ReadLine()) != null) {
				string[] temStrs = str.Split('$');
				retDict.Add(temStrs[0], temStrs[1]);
			}
		}
		sr.Close();
		localFS.Close();
		return retDict;
	}


	public void AppendMD5ToFile(string asset, string md5) {
		StreamWriter sw = new StreamWriter(BundleConfig.LOCAL_RESOURCE_PATH + LOCAL_MD5_FILENAME, true);
		if(sw != null) {
			// Appends one line in the same "asset$md5" form that InitLocalMd5List splits on '$'.
			sw.WriteLine(asset + "$" + md5);
			sw.Flush();
			sw.Close();	
		}
	}

	/// <summary>
	/// 替换md5文件列表，取代原来的记录
	/// </summary>
	/// <param name="asset">Asset.</param>
	/// <param name="md5">Md5.</param>
	public void ReplaceMd5ToFile(string asset, string md5) {
		// 读取原来的记录
		FileStream localFS = new FileStream(BundleConfig.LOCAL_RESOURCE_PATH + LOCAL_MD5_FILENAME, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
		StreamReader sr = new StreamReader(localFS);
		StringBuilder sb = new StringBuilder();
		int index = 0;
		string str = null;
		// The file is rebuilt line by line, joined with \r\n, and every line whose first '$' field
		// equals asset gets the new md5. Example: "a$111" with ("a", "222") becomes "a$222". An
		// asset with no line is not added.
		while((str = sr.ReadLine()) != null) {
			if(index > 0)
			{
				sb.Append("\r\n");
			}
			string[] strArry = str.Split('$');
			if(strArry[0] == asset) {
				sb.Append(asset + "$" + md5);
			} else 
			{
				sb.Append(str);
			}
			index ++;
		}
		localFS.Close();
		sr.Close();

		// 清除掉原来文件当中的记录
		StreamWriter sw = new StreamWriter(BundleConfig.LOCAL_RESOURCE_PATH + LOCAL_MD5_FILENAME);
		sw.WriteLine(sb.ToString());
		sw.Flush();
		sw.Close();
	}

	public void Write(byte[] bytes, string filePath) {
		string tempPath = GeneralPathFactory.FormatPath(BundleConfig.LOCAL_RESOURCE_PATH + filePath);
		// The folder part is everything before the last '/' of the formatted path; it is created
		// first so that FileMode.Create, which overwrites an existing file, can open the file.
		string prefix = tempPath.Substring(0, tempPath.LastIndexOf('/'));
		DirectoryInfo pathInfo = new DirectoryInfo(prefix);
		if(!pathInfo.Exists) {
			pathInfo.Create();
		}
		FileStream localFS = new FileStream(BundleConfig.LOCAL_RESOURCE_PATH + filePath, FileMode.Create);
		localFS.Write(bytes, 0, bytes.Length);
		localFS.Flush();
		localFS.Close();
	}

	/// <summary>
	/// Read the specified filePath.
	/// </summary>
	/// <param name="filePath">File path.</param>
	public WWW Read(string filePath)
	{
		// The WWW request runs asynchronously, so the caller must wait for it to finish before
		// using its data.
		WWW retWWW = new WWW(PROTOCOL + BundleConfig.LOCAL_RESOURCE_PATH + filePath);
		return retWWW;
	}

	/// <summary>
	/// 删除资源
	/// </summary>
	/// <param name="filePath">File path.</param>
	public void Delete(string filePath)
	{
        // The ".asset" part is replaced with ".ab" to match the stored bundle name; a missing file
        // is ignored.
        FileInfo fileInfo = new FileInfo(BundleConfig.LOCAL_RESOURCE_PATH + filePath.Replace(".asset",".ab"));
		if(fileInfo.Exists) {
			fileInfo.Delete();
		}
	}
}
