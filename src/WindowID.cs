/// <summary>
/// Single member Item, with value 0, which is also the default.
/// </summary>
public enum WindowID
{
	Item
}
