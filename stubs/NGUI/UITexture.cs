// Replaces NGUI's UITexture: a widget showing a texture; the texture and border are kept, nothing is drawn.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	private Texture mTexture;

	private Vector4 mBorder = Vector4.zero;

	public Texture mainTexture
	{
		get
		{
			return mTexture;
		}
		set
		{
			mTexture = value;
		}
	}

	public Vector4 border
	{
		get
		{
			return mBorder;
		}
		set
		{
			mBorder = value;
		}
	}

	// Takes the size of the texture.
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mTexture != null && mTexture.width > 0 && mTexture.height > 0)
		{
			SetDimensions(mTexture.width, mTexture.height);
		}
	}
}
