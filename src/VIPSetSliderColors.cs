using UnityEngine;

/// <summary>
/// Changes the color of the slider based on its value.
/// </summary>

public class VIPSetSliderColors : MonoBehaviour
{
	/// <summary>
	/// Colors to lerp between based on the slider values. Red, yellow then green by default.
	/// </summary>

	public Color[] colors = new Color[] { Color.red, Color.yellow, Color.green };

	UISprite sprite;
	UIProgressBar mBar;

	void Start ()
	{
		mBar = GetComponent<UIProgressBar>();
		sprite = transform.FindChild("Foreground").GetComponent<UISprite>();
		Update();
	}

	void Update ()
	{
		if (sprite == null || colors.Length == 0) return;

		// Figure out the normalized progress
		float val = mBar.value;
		
		// Blend the colors together to get a multi-color progress bar
		val *= (colors.Length - 1);
		// With three colours, a value of 0.75 becomes 1.5, giving index 1 and a blend halfway from
		// yellow to green.
		int index = Mathf.FloorToInt(val);

		Color c = colors[0];

		if (index >= 0)
		{
			if (index + 1 < colors.Length)
			{
				float f = val - index;
				c = Color.Lerp(colors[index], colors[index + 1], f);
			}
			else if (index < colors.Length)
			{
				c = colors[index];
			}
			else
			{
				c = colors[colors.Length - 1];
			}
		}

		// The sprite's own alpha is kept so that fades on it still work.
		c.a = sprite.color.a;
		sprite.color = c;
	}
}
