// Replaces NGUI's UITweener: the base of the Tween* components. A tween runs in Update by Time.deltaTime from its
// start (after delay) over duration, Once, in a Loop or PingPong; Once ends at its target, disables itself, runs
// onFinished and sends callWhenFinished to eventReceiver.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong
	}

	public Style style;

	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));

	public float delay;

	public float duration = 1f;

	public List<EventDelegate> onFinished = new List<EventDelegate>();

	public GameObject eventReceiver;

	public string callWhenFinished;

	private bool mStarted;

	private float mDelayLeft;

	private float mAmountPerDelta = 1000f;

	private float mFactor;

	private float amountPerDelta
	{
		get
		{
			float amount = (duration > 0f) ? 1f / duration : 1000f;
			return (mAmountPerDelta < 0f) ? -amount : amount;
		}
	}

	// Gets the tween T on go (adding it when missing) and starts it again from the beginning.
	public static T Begin<T>(GameObject go) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
		{
			comp = go.AddComponent<T>();
		}
		comp.style = Style.Once;
		comp.mStarted = false;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.mFactor = 0f;
		comp.enabled = true;
		return comp;
	}

	// What the Begin statics of the Tween* classes share: Begin<T> with the duration; a zero duration ends at once.
	internal static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = Begin<T>(go);
		comp.duration = duration;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		return comp;
	}

	// Ends a tween of zero duration at once (Begin statics call it after setting from and to).
	internal void EndIfInstant()
	{
		if (duration <= 0f)
		{
			Sample(1f, true);
			enabled = false;
		}
	}

	public void Play()
	{
		Play(true);
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward)
		{
			mAmountPerDelta = -mAmountPerDelta;
		}
		enabled = true;
		Step(0f);
	}

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = (amountPerDelta < 0f) ? 1f : 0f;
		Sample(mFactor, false);
	}

	public void SetOnFinished(EventDelegate del)
	{
		EventDelegate.Set(onFinished, del);
	}

	public void RemoveOnFinished(EventDelegate del)
	{
		if (onFinished != null)
		{
			onFinished.Remove(del);
		}
	}

	private void Update()
	{
		Step(Time.deltaTime);
	}

	private void Step(float delta)
	{
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
			delta = 0f;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0f)
			{
				return;
			}
			// What is left of this frame after the delay runs the tween.
			delta = -mDelayLeft;
			mDelayLeft = 0f;
		}
		mAmountPerDelta = amountPerDelta;
		if (duration == 0f)
		{
			mFactor = (mAmountPerDelta > 0f) ? 1f : 0f;
		}
		else
		{
			mFactor += mAmountPerDelta * delta;
		}
		if (style == Style.Loop)
		{
			if (mFactor > 1f)
			{
				mFactor -= Mathf.Floor(mFactor);
			}
			else if (mFactor < 0f)
			{
				mFactor -= Mathf.Floor(mFactor);
			}
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}
		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			Finish();
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	private void Finish()
	{
		if (onFinished != null && onFinished.Count > 0)
		{
			// Run a copy: a handler may set new handlers or play the tween again.
			List<EventDelegate> temp = new List<EventDelegate>(onFinished);
			for (int i = 0; i < temp.Count; i++)
			{
				EventDelegate del = temp[i];
				if (del == null)
				{
					continue;
				}
				del.Execute();
				if (del.oneShot)
				{
					onFinished.Remove(del);
				}
			}
		}
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
		{
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		if (animationCurve != null && animationCurve.length > 0)
		{
			val = animationCurve.Evaluate(val);
		}
		OnUpdate(val, isFinished);
	}

	// Puts the tweened value at factor (0: from, 1: to).
	protected abstract void OnUpdate(float factor, bool isFinished);
}
