// Replaces NGUI's UIDrawCall: only the sorting order is kept (nothing is drawn).
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	private int mSortingOrder;

	public int sortingOrder
	{
		get
		{
			return mSortingOrder;
		}
		set
		{
			mSortingOrder = value;
		}
	}
}
