/*
 * Holds ids to hide: InitHideList replaces the list's contents, and GetIfShowByID returns false
 * for any listed id and true otherwise, including when the list is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class HideOrShowMgr
{
	private List<int> _HideList = new List<int>();

	public List<int> HideList
	{
		get
		{
			return _HideList;
		}
		set
		{
			_HideList = value;
		}
	}

	public void InitHideList(List<int> info)
	{
	    if (_HideList.Count != 0)
            _HideList.Clear();
	   
        if (info.Count != 0)
			_HideList.AddRange(info);
	}

	public bool GetIfShowByID(int id)
	{
		for (int i = 0; i < _HideList.Count; i++)
		{
			if (_HideList[i] == id)
			{
				return false;
			}
		}
		return true;
	}
}
