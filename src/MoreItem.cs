/// <summary>
/// Pairs an integer ID with a row from the ExlDataMgr tables.
/// </summary>
public class MoreItem
{
	public int ID;
	public ExlRow Row;
}
