/// <summary>
/// 路径格式化
/// </summary>
public class GeneralPathFactory
{
	/// <summary>
	/// 统一成'/'分隔, 去掉重复的'/'
	/// </summary>
	public static string FormatPath(string path)
	{
		// Null and empty input come back unchanged, before any Replace call runs.
		if (string.IsNullOrEmpty(path))
		{
			return path;
		}
		path = path.Replace('\\', '/');
		int index = path.IndexOf("://");
		string head = string.Empty;
		if (index >= 0)
		{
			head = path.Substring(0, index + 3);
			path = path.Substring(index + 3);
		}
		// Loops because one Replace pass turns "///" into "//".
		while (path.Contains("//"))
		{
			path = path.Replace("//", "/");
		}
		return head + path;
	}
}
