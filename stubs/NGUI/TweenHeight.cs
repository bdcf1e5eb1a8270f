// Replaces NGUI's TweenHeight: tweens the height of the widget on its object from `from` to `to`.
using UnityEngine;

public class TweenHeight : UITweener
{
	public int from = 100;

	public int to = 100;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null)
		{
			w.height = Mathf.RoundToInt(from * (1f - factor) + to * factor);
		}
	}

	public static TweenHeight Begin(UIWidget widget, float duration, int height)
	{
		TweenHeight comp = UITweener.Begin<TweenHeight>(widget.gameObject, duration);
		comp.from = widget.height;
		comp.to = height;
		comp.EndIfInstant();
		return comp;
	}
}
