// Replaces NGUI's UIFont: a bitmap font, of which only the default size is read.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	private int mDefaultSize = 16;

	public int defaultSize
	{
		get
		{
			return mDefaultSize;
		}
		set
		{
			mDefaultSize = value;
		}
	}
}
