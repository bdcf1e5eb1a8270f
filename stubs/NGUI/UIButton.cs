// Replaces NGUI's UIButton: runs its onClick list when clicked (the OnClick message), keeps its state sprites on
// the sprite of its object and its enabled state on its collider.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIWidgetContainer
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public string hoverSprite;

	public string pressedSprite;

	public string disabledSprite;

	private string mNormalSprite;

	private bool mIsEnabled = true;

	public string normalSprite
	{
		get
		{
			return mNormalSprite;
		}
		set
		{
			mNormalSprite = value;
			if (mIsEnabled)
			{
				SetSprite(value);
			}
		}
	}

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
			SetSprite(value || string.IsNullOrEmpty(disabledSprite) ? mNormalSprite : disabledSprite);
		}
	}

	private void SetSprite(string sp)
	{
		if (string.IsNullOrEmpty(sp))
		{
			return;
		}
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null)
		{
			sprite.spriteName = sp;
		}
	}

	// Sent by UICamera (or SendMessage) when the button is clicked.
	private void OnClick()
	{
		if (isEnabled)
		{
			EventDelegate.Execute(onClick);
		}
	}
}
