/*
 * Resolves the LevelupReward table's handles, including ten numbered pairs of item and count
 * columns stored in two arrays.
 */
using UnityEngine;

public class ExlField_LevelupReward {    
	public static readonly int ID;
	public static readonly int BuildID;
	public static readonly int Level;
	public static readonly int Num;
	public static readonly int[] ItemID;
	public static readonly int[] Count;
	public ExlField_LevelupReward () {}
	
	/// <summary>
	/// Num and the arrays are set before the null check, so ItemID and Count have ten elements even
	/// without data. The index i runs from 0 to 9, covering columns ItemID_1 to ItemID_10 and
	/// Count_1 to Count_10.
	/// </summary>
	static ExlField_LevelupReward () {
		Num = 10;
		ItemID = new int[Num];
		Count = new int[Num];
		ExlData data = ExlDataMgr.LevelupReward;
		if (data != null) {
			data.GetFieldByName ("ID", out ID);
			data.GetFieldByName ("BuildID", out BuildID);
			data.GetFieldByName ("Level", out Level);
			for(int i=0;i<Num;i++)
			{
				data.GetFieldByName ("ItemID_" + (i + 1), out ItemID[i]);
				data.GetFieldByName ("Count_" + (i + 1), out Count[i]);
			}
		}
	}
}
