// Replaces NGUI's SpringPanel: the move of a scroll view's panel towards a point (here UICenterOnChild moves at once).
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();
}
