/// <summary>
/// Holds the Chest table's column indices: five single columns, plus twenty numbered
/// GetItem_n/GetNum_n pairs kept in two parallel arrays.
/// </summary>
public class ExlField_Chest
{
	public static readonly int ChestID;
	public static readonly int OpenLimit;
	public static readonly int Arg1;
	public static readonly int Arg2;
	public static readonly int Arg3;
	/// <summary>
	/// Num must stay above the arrays because static initializers run in declaration order;
	/// declared below them, it would still be 0 when the arrays are sized.
	/// </summary>
	public static readonly int Num= 20;
	public static readonly int[] GetItem = new int[Num];
	public static readonly int[] GetNum = new int[Num];

	static ExlField_Chest()
	{
		ExlData _data = ExlDataMgr.Chest;
		
		 if(_data != null)
		 {
			_data.GetFieldByName("ChestID" , out ChestID);
			_data.GetFieldByName("OpenLimit" , out OpenLimit);
			_data.GetFieldByName("Arg1" , out Arg1);
			_data.GetFieldByName("Arg2" , out Arg2);
			_data.GetFieldByName("Arg3" , out Arg3);
			for(int i = 0; i < Num; i++)
			{
			// Slot i gets the column suffixed i+1, so GetItem[0] is GetItem_1 and GetItem[19] is
			// GetItem_20.
			_data.GetFieldByName(string.Format("GetItem_{0}",i+1) , out GetItem[i]);
			_data.GetFieldByName(string.Format("GetNum_{0}",i+1) , out GetNum[i]);
			}
		 }
	}
}
