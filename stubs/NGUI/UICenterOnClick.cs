// Replaces NGUI's UICenterOnClick: a click on this child centres the scroll view on it (through UICenterOnChild).
using UnityEngine;

public class UICenterOnClick : MonoBehaviour
{
	// Sent by UICamera (or SendMessage) when the object is clicked.
	private void OnClick()
	{
		UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		if (center != null && center.enabled)
		{
			center.CenterOn(transform);
		}
	}
}
