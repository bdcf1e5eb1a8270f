/// <summary>
/// Three buff sources, numbered 1 to 3: item use, VIP and title.
/// </summary>
public enum BufferEnums {
	ITEM_USE = 1,
	VIP = 2,
	TITLE = 3,
}
