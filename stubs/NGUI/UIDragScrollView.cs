// Replaces NGUI's UIDragScrollView: names the scroll view that a drag on this object would move (there is no input).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
