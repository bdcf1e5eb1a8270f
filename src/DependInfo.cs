/*
 * One node of the dependency tree: a name, a type string and its child nodes keyed by name.
 */
using System.Collections.Generic;

public class DependInfo {
	// 资源类型ab,leaf
	public string _Type;
	// 资源名字，与依赖关系xml文件相对应
	public string _resName;
	// 依赖资源信息
	public Dictionary<string, DependInfo> _dictDepends = new Dictionary<string, DependInfo>();

	public DependInfo(string asset) {
		_resName = asset;
	}
	
}
