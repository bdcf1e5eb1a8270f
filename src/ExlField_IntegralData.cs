/*
 * Resolves the IntegralData table's column handles once, on first use of the class. GetWay and
 * _GetWay are two separate columns, each looked up by its exact string, and _Text is likewise its
 * own column.
 */
using UnityEngine;

public class ExlField_IntegralData {    
	public static readonly int ID;
	public static readonly int Arg1;
	public static readonly int Arg2;
	public static readonly int Arg3;
	public static readonly int Arg4;
	public static readonly int _Text;
	public static readonly int GetPt;
	public static readonly int GetWay;
	public static readonly int _GetWay;
	public ExlField_IntegralData () {}
	
	/// <summary>
	/// A null table leaves all nine handles at 0.
	/// </summary>
	static ExlField_IntegralData () {
		ExlData data = ExlDataMgr.IntegralData;
		if (data != null) {
			data.GetFieldByName ("ID", out ID);
			data.GetFieldByName ("Arg1", out Arg1);
			data.GetFieldByName ("Arg2", out Arg2);
			data.GetFieldByName ("Arg3", out Arg3);
			data.GetFieldByName ("Arg4", out Arg4);
			data.GetFieldByName ("_Text", out _Text);
			data.GetFieldByName ("GetPt", out GetPt);
			data.GetFieldByName ("GetWay", out GetWay);
			data.GetFieldByName ("_GetWay", out _GetWay);
		}
	}
}
