public static class ItemID
{
	public const int ITEM_RECALL_ID = 0;
	public const int ITEM_SPEED_ID = 1;
}
