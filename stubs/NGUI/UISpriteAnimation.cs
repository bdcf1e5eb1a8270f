// Replaces NGUI's UISpriteAnimation: steps the sprite on its object through the atlas sprites whose names start with
// namePrefix, framesPerSecond a second, once or in a loop.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	private int mFPS = 30;

	private string mPrefix = "";

	private bool mLoop = true;

	private bool mActive = true;

	private int mIndex;

	private float mDelta;

	private List<string> mSpriteNames = new List<string>();

	public int framesPerSecond
	{
		get
		{
			return mFPS;
		}
		set
		{
			mFPS = value;
		}
	}

	public string namePrefix
	{
		get
		{
			return mPrefix;
		}
		set
		{
			if (mPrefix != value)
			{
				mPrefix = value;
				RebuildSpriteList();
			}
		}
	}

	public bool loop
	{
		get
		{
			return mLoop;
		}
		set
		{
			mLoop = value;
		}
	}

	public void RebuildSpriteList()
	{
		mSpriteNames.Clear();
		UISprite sprite = GetComponent<UISprite>();
		if (sprite == null || sprite.atlas == null)
		{
			return;
		}
		List<UISpriteData> sprites = sprite.atlas.spriteList;
		for (int i = 0; i < sprites.Count; i++)
		{
			UISpriteData data = sprites[i];
			if (data != null && (string.IsNullOrEmpty(mPrefix) || data.name.StartsWith(mPrefix)))
			{
				mSpriteNames.Add(data.name);
			}
		}
		mSpriteNames.Sort(string.CompareOrdinal);
	}

	public void ResetToBeginning()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null && mSpriteNames.Count > 0)
		{
			sprite.spriteName = mSpriteNames[mIndex];
		}
	}

	private void Start()
	{
		RebuildSpriteList();
	}

	private void Update()
	{
		if (!mActive || mSpriteNames.Count < 2 || mFPS <= 0)
		{
			return;
		}
		mDelta += RealTime.deltaTime;
		float rate = 1f / mFPS;
		while (mDelta >= rate && mActive)
		{
			mDelta -= rate;
			if (++mIndex >= mSpriteNames.Count)
			{
				mIndex = 0;
				mActive = mLoop;
			}
			if (mActive)
			{
				UISprite sprite = GetComponent<UISprite>();
				if (sprite != null)
				{
					sprite.spriteName = mSpriteNames[mIndex];
				}
			}
		}
	}
}
