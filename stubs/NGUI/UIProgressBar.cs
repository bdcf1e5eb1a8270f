// Replaces NGUI's UIProgressBar: a value from 0 to 1, kept, running onChange when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	public delegate void OnDragFinished();

	public OnDragFinished onDragFinished;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	private float mValue = 1f;

	public float value
	{
		get
		{
			return mValue;
		}
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v)
			{
				return;
			}
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}
