// Replaces NGUI's UIInput: an input field whose value is kept (shown on its label) and runs onChange when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();

	private string mValue = "";

	public string value
	{
		get
		{
			return mValue;
		}
		set
		{
			string v = value ?? "";
			if (mValue == v)
			{
				return;
			}
			mValue = v;
			UILabel label = GetComponentInChildren<UILabel>();
			if (label != null)
			{
				label.text = v;
			}
			EventDelegate.Execute(onChange);
		}
	}
}
