/// <summary>
/// ResourcesDetail表的一行: 表id和资源类型
/// </summary>
public struct SResourceDetail
{
	public int Id;
	public EResourceType ResourceType;
}
