/*
 * Wraps one carousel item, tracking its current slot and shifting all of its child widgets' depths
 * together when its depth changes.
 */
using UnityEngine;

public class UIRepeatScrollViewItem : MonoBehaviour {
	public ScrollViewPoint CurrPoint;

	public int _Depth;
	private UIWidget[] _WidgetList;

	void Start () {
	}
	
	void Update () {
	}

	public UIWidget[] WidgetList
	{
		get
		{ 
			if(_WidgetList ==null)
			{
				_WidgetList = GetComponentsInChildren<UIWidget>();
			}
			
			return _WidgetList;
		}
	}
	
	/// <summary>
	/// Gets or sets the depth.
	/// </summary>
	/// <value>The depth.</value>
	public int Depth
	{
		get
		{
			return _Depth;
		}
		set
		{
			for(int i=0; i<WidgetList.Length;++i)
			{
				// Shifts each widget by the change in depth, so going from 0 to 3 adds 3 and going
				// from 3 to 1 subtracts 2.
				WidgetList[i].depth += value-_Depth;
			}
			_Depth = value;
		}
	}
}
