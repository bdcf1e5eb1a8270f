/*
 * Converts an amount into a total item cost, using a per-type list of item ids from the
 * ItemInstantCost table together with the Arg1 and Cost values of those items from ExlField_Item.
 */
using UnityEngine;

public class ExlField_ItemInstantCost {    
	public static readonly int CostType;
	public static readonly int CostItem;
	public ExlField_ItemInstantCost () {}
	
	static ExlField_ItemInstantCost () {
		ExlData data = ExlDataMgr.ItemInstantCost;
		if (data != null) {
			data.GetFieldByName ("CostType", out CostType);
			data.GetFieldByName ("CostItem", out CostItem);
		}
	}

	/// <summary>
	/// CostItem holds comma-separated item ids, each parsed with int.Parse. Each pass takes the
	/// first listed item whose Arg1 reaches the remaining amount, adds its Cost and returns. If no
	/// item reaches it, the pass adds the last item's Cost, subtracts that item's Arg1 and repeats.
	/// Example: ids with Arg1 60 and 300 and Cost 1 and 4, amount 700: add 4 (400 left), add 4 (100
	/// left), then 300 covers 100, for a total of 12. Zero or negative amounts and unknown types
	/// give 0.
	/// </summary>
	public static int GetCostGold(CostTypes type, int realCostValue)
	{
		if (realCostValue <= 0)
			return 0;
		
		int cost = 0;
		ExlRow row = ExlDataMgr.ItemInstantCost.GetRowById ((int)type);
		if (row != null) {
			string costItems = row.GetRowField (CostItem).ToString();
			string[] costs = costItems.Split(',');
			while(realCostValue>0)
			{
				for (int i = 0; i < costs.Length; i++) {
			        int costval = ExlField_Item.GetItemArg1(int.Parse(costs[i]));
					if(costval>=realCostValue)
					{
						cost += ExlField_Item.GetItemCost(int.Parse(costs[i]));
						return cost;
					}
				}
				cost += ExlField_Item.GetItemCost(int.Parse(costs[costs.Length-1]));
				realCostValue -= ExlField_Item.GetItemArg1(int.Parse(costs[costs.Length-1]));
			}
		}
		else
			return 0;
		return 0;
	}
}
