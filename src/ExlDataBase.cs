/// <summary>
/// Binds one table row for subclasses, either directly or by id lookup, which reports false when
/// absent. GetExlRowField reads cells from that row.
/// </summary>
public class ExlDataBase
{
	protected ExlRow _rowData;

	public ExlDataBase()
	{
	}

	public object GetExlRowField(int field){
		return _rowData.GetRowField(field);
	}

	public void ReleaseExlData()
	{
		_rowData = null;
	}

	public void InitExlData(ExlRow rowData)
	{
		_rowData = rowData; 
	}

	public bool InitExlData(int id, ExlData exlData)
	{
		_rowData = exlData.GetRowById(id);
		return _rowData != null;
	}
}
