/// <summary>
/// Two fixed numbers: ITEM_RECALL_ID is 108 and ITEM_SPEED_ID is 7.
/// </summary>
public static class ItemID
{
	public const int ITEM_RECALL_ID = 108;
	public const int ITEM_SPEED_ID = 7;
}
