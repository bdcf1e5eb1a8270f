// Replaces NGUI's TweenColor: tweens the colour of the widget on its object from `from` to `to`.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;

	public Color to = Color.white;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null)
		{
			w.color = Color.Lerp(from, to, factor);
		}
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
		UIWidget w = go.GetComponent<UIWidget>();
		comp.from = (w != null) ? w.color : Color.white;
		comp.to = color;
		comp.EndIfInstant();
		return comp;
	}
}
