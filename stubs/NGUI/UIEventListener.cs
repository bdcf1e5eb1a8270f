// Replaces NGUI's UIEventListener: a component that hands the clicks on its object to a delegate.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
		{
			listener = go.AddComponent<UIEventListener>();
		}
		return listener;
	}

	// Sent by UICamera (or SendMessage) when the object is clicked.
	private void OnClick()
	{
		if (onClick != null)
		{
			onClick(gameObject);
		}
	}
}
