/// <summary>
/// Common item panel kinds: the general panel is one, the resource panel two.
/// </summary>
public enum ItemCommonType
{
	ItemCommonPanel = 1,
	ItemResourceCommonPanel
}
