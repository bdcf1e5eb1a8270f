// Replaces NGUI's UISprite: a sprite named in an atlas; the names are kept, nothing is drawn.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	private UIAtlas mAtlas;

	private string mSpriteName;

	public UIAtlas atlas
	{
		get
		{
			return mAtlas;
		}
		set
		{
			mAtlas = value;
		}
	}

	public string spriteName
	{
		get
		{
			return mSpriteName;
		}
		set
		{
			mSpriteName = value;
		}
	}

	// Takes the size of the sprite as the atlas describes it.
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mAtlas != null)
		{
			UISpriteData data = mAtlas.GetSprite(mSpriteName);
			if (data != null)
			{
				SetDimensions(data.width, data.height);
			}
		}
	}
}
