// Replaces NGUI's TypewriterEffect (with the project's ReSetText): shows the text of the label on its object a
// character at a time, charsPerSecond a second.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;

	private string mFullText = "";

	private int mOffset;

	private float mNextChar;

	private bool mReset = true;

	// Takes the label's text again and types it from the start.
	public void ReSetText()
	{
		mReset = true;
	}

	// Shows the whole text at once.
	public void Finish()
	{
		UILabel label = GetComponent<UILabel>();
		if (label == null)
		{
			return;
		}
		if (mReset)
		{
			TakeText(label);
		}
		mOffset = mFullText.Length;
		label.text = mFullText;
	}

	private void TakeText(UILabel label)
	{
		mReset = false;
		mFullText = label.text;
		mOffset = 0;
		mNextChar = 0f;
	}

	private void OnEnable()
	{
		mReset = true;
	}

	private void Update()
	{
		UILabel label = GetComponent<UILabel>();
		if (label == null)
		{
			return;
		}
		if (mReset)
		{
			TakeText(label);
			label.text = "";
		}
		if (mOffset >= mFullText.Length || charsPerSecond <= 0)
		{
			return;
		}
		mNextChar += RealTime.deltaTime * charsPerSecond;
		int count = (int)mNextChar;
		if (count <= 0)
		{
			return;
		}
		mNextChar -= count;
		mOffset = Mathf.Min(mFullText.Length, mOffset + count);
		label.text = mFullText.Substring(0, mOffset);
	}
}
