// Replaces NGUI's UIToggle: a checkbox or, with a group, a radio button; the value is kept and a click flips it.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
	private static List<UIToggle> list = new List<UIToggle>();

	public int group;

	private bool mValue;

	public bool value
	{
		get
		{
			return mValue;
		}
		set
		{
			Set(value);
		}
	}

	public void Set(bool state)
	{
		// In a group one toggle stays on: switching on one switches off the others.
		if (state && group != 0)
		{
			for (int i = 0; i < list.Count; i++)
			{
				UIToggle t = list[i];
				if (t != this && t != null && t.group == group)
				{
					t.mValue = false;
				}
			}
		}
		mValue = state;
	}

	private void OnEnable()
	{
		list.Add(this);
	}

	private void OnDisable()
	{
		list.Remove(this);
	}

	// Sent by UICamera (or SendMessage) when the toggle is clicked.
	private void OnClick()
	{
		if (enabled)
		{
			if (group == 0)
			{
				Set(!mValue);
			}
			else
			{
				Set(true);
			}
		}
	}
}
