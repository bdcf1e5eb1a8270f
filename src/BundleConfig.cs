using UnityEngine;

/// <summary>
/// 资源包的路径配置: 本地缓存目录, 包内StreamingAssets目录, 版本服务器地址
/// </summary>
public class BundleConfig
{
	/// <summary>
	/// 本地缓存资源的目录(以'/'结尾)
	/// </summary>
	public static string LOCAL_RESOURCE_PATH = Application.persistentDataPath + "/Resource/";

	/// <summary>
	/// 包内StreamingAssets目录, 用WWW读取(以'/'结尾)
	/// </summary>
	public static string STEAMASSET_PATH = (Application.platform == RuntimePlatform.Android ? string.Empty : "file:///") + Application.streamingAssetsPath + "/";

	/// <summary>
	/// 服务器版本文件
	/// </summary>
	public static string ServerVersionUrl = "http://203.0.113.10:8080/version.xml";

	/// <summary>
	/// 服务器关卡资源文件
	/// </summary>
	public static string ServerLevelUrl = "http://203.0.113.10:8080/level.xml";
}
