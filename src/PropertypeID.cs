/// <summary>
/// Single member ShortWithDragMarch with value 0, which is also the default.
/// </summary>
public enum PropertypeID
{
	ShortWithDragMarch
}
