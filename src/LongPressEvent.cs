/*
 * Runs the onPress delegates when the object is clicked and the onRelease delegates through
 * ClickRelease. instance refers to the most recently started component.
 */
using UnityEngine;
using System.Collections.Generic;

public class LongPressEvent : MonoBehaviour {

    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();

	public static LongPressEvent instance;

	void Start () {
		instance = this;
    }

	void Update()
	{
		if (!_IsPressed) 
		{
			return;
		}
		_CurrVector = UICamera.lastTouchPosition;
		// A touch more than 20 units from _OldVector on either axis pauses the timer without
		// resetting it.
		if (_CurrVector.x < _OldVector.x - 20f || _CurrVector.x > _OldVector.x + 20f || _CurrVector.y < _OldVector.y - 20f || _CurrVector.y > _OldVector.y + 20f) 
		{
			return;
		}
		if (_ProcessPress) 
		{
			return;
		}
		_CurrTime += Time.deltaTime;
		if (_CurrTime > _LongPressTime) 
		{
			ProcessPress ();
			_ProcessPress = true;
		}
	}

	Vector2 _OldVector = Vector2.zero;
	Vector2 _CurrVector = Vector2.zero;
	bool _IsPressed;
	float _CurrTime;
	float _LongPressTime = 0.5f;
	bool _ProcessPress;

	void OnPress (bool pressed) 
	{
	}

	void ProcessPress()
	{
	}

	void ProcessRelease()
	{
	
	}

	void OnClick()
	{
		ClickPress ();
	}

	void ClickPress()
	{
		if (onPress != null) EventDelegate.Execute(onPress);
	}

	public void ClickRelease()
	{
		if (onRelease != null) EventDelegate.Execute(onRelease);
	}
}
