// Replaces NGUI's BetterList: a growing list (here over List<T>).
using System.Collections.Generic;

public class BetterList<T>
{
	private List<T> mList = new List<T>();

	public void Add(T item)
	{
		mList.Add(item);
	}

	public bool Remove(T item)
	{
		return mList.Remove(item);
	}
}
