// Replaces NGUI's UIImageButton: a button whose enabled state is kept on its collider.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	private bool mIsEnabled = true;

	public bool isEnabled
	{
		get
		{
			return enabled && mIsEnabled;
		}
		set
		{
			mIsEnabled = value;
			Collider col = GetComponent<Collider>();
			if (col != null)
			{
				col.enabled = value;
			}
		}
	}
}
