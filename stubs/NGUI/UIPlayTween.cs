// Replaces NGUI's UIPlayTween: plays the tweens on tweenTarget (its own object when none is named) forwards or back.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;

	public void Play(bool forward)
	{
		GameObject go = (tweenTarget != null) ? tweenTarget : gameObject;
		UITweener[] tweens = go.GetComponents<UITweener>();
		for (int i = 0; i < tweens.Length; i++)
		{
			tweens[i].Play(forward);
		}
	}
}
