// Replaces NGUI's UILabel: a text widget; the text and its settings are kept, nothing is drawn.
using UnityEngine;

/// <summary>
/// Setters only store values; NGUI's UILabel reprocesses text, so ResizeFreely or ResizeHeight
/// there resize the widget.
/// </summary>
public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
		Outline8
	}

	public enum Overflow
	{
		ShrinkContent,
		ClampContent,
		ResizeFreely,
		ResizeHeight
	}

	private string mText = "";

	private int mFontSize = 16;

	private UIFont mFont;

	private NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;

	private Effect mEffectStyle;

	private Overflow mOverflow;

	public string text
	{
		get
		{
			return mText;
		}
		set
		{
			mText = value ?? "";
		}
	}

	public int fontSize
	{
		get
		{
			return mFontSize;
		}
		set
		{
			mFontSize = value;
		}
	}

	public UIFont bitmapFont
	{
		get
		{
			return mFont;
		}
		set
		{
			mFont = value;
		}
	}

	public NGUIText.Alignment alignment
	{
		get
		{
			return mAlignment;
		}
		set
		{
			mAlignment = value;
		}
	}

	public Effect effectStyle
	{
		get
		{
			return mEffectStyle;
		}
		set
		{
			mEffectStyle = value;
		}
	}

	public Overflow overflowMethod
	{
		get
		{
			return mOverflow;
		}
		set
		{
			mOverflow = value;
		}
	}
}
