// Replaces NGUI's UIEventTrigger: runs its onPress list when its object is pressed.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onPress = new List<EventDelegate>();

	// Sent by UICamera (or SendMessage) when the object is pressed or released.
	private void OnPress(bool pressed)
	{
		if (pressed)
		{
			EventDelegate.Execute(onPress);
		}
	}
}
