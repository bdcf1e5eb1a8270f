// Replaces NGUI's TweenAlpha: tweens the alpha of the widget (or else the panel) on its object from `from` to `to`.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;

	public float to = 1f;

	private float value
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null)
			{
				return w.alpha;
			}
			UIPanel p = GetComponent<UIPanel>();
			return (p != null) ? p.alpha : 1f;
		}
		set
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null)
			{
				w.alpha = value;
				return;
			}
			UIPanel p = GetComponent<UIPanel>();
			if (p != null)
			{
				p.alpha = value;
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Mathf.Lerp(from, to, factor);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		comp.EndIfInstant();
		return comp;
	}
}
