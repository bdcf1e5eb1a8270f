/*
 * A scrolling marquee that queues NoticeItems and slides each one across the label with
 * TweenPosition, replaying it count times. InitNotice enqueues an item, and BeginNotice starts
 * playback once the opening scale tween has ended. When TweenFinish is called, it either replays
 * the current item after its interval or removes it and starts the next. An empty queue triggers
 * EndNotice, which shrinks the panel's x scale to 0. TweenScaleFinish then either reopens the
 * panel when items arrived meanwhile, or deactivates it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One queued notice: its text, how many passes to play, and the delay in seconds between passes.
/// </summary>
public class NoticeItem
{
	public string notice;

	public int count;

	public float interval;
}

public class Notice : MonoBehaviour
{
	public UILabel Des;

	public TweenPosition Tp;

	private List<NoticeItem> desList = new List<NoticeItem>();

	/// <summary>
	/// Scroll speed in label units per second, read from game config; the tween duration is
	/// distance divided by this.
	/// </summary>
	private float MoveSpeed;

	private int DesWidth;

	private int PlayCount;

	public bool isShow;

	private int _CurrCount;

	private NoticeItem _CurrItem;

	/// <summary>
	/// True while the panel is fully open, so new items can start at once instead of waiting for
	/// the reopen tween.
	/// </summary>
	private bool _IsTweenScaleEnd;

	private void Awake()
	{
		MoveSpeed = int.Parse(ExlField_GameConfig.GetArg2(70).ToString());
		isShow = false;
	}

	private void Start()
	{
	}

	public void InitNotice(string noticemessage, int count = 1, float interval = 0.1f)
	{
		NoticeItem noticeItem = new NoticeItem();
		// Newlines become two spaces so the notice scrolls as a single line.
		noticeItem.notice = noticemessage.Replace("\n", "  ");
		noticeItem.count = count;
		noticeItem.interval = interval;
		desList.Add(noticeItem);
		// ShowNotice returns early while something is playing, so the new item just waits in the
		// queue.
		if (_IsTweenScaleEnd)
		{
			ShowNotice();
		}
	}

	public void BeginNotice()
	{
		if (!isShow)
		{
			ShowNotice();
		}
		_IsTweenScaleEnd = true;
	}

	/// <summary>
	/// The head item stays in desList while it plays and is removed only in PlayNext.
	/// </summary>
	private void ShowNotice()
	{
		if (isShow)
		{
			return;
		}
		if (desList.Count <= 0)
		{
			EndNotice();
			return;
		}
		isShow = true;
		if (null != Des && !Des.gameObject.activeSelf)
		{
			Des.gameObject.SetActive(true);
		}
		_CurrItem = desList[0];
		Des.text = _CurrItem.notice;
		DesWidth = Des.width;
		PlayCount = _CurrItem.count;
		MoveTarget();
	}

	/// <summary>
	/// Worked example: with DesWidth 400 and MoveSpeed 100, the label moves from x 250 to x -650.
	/// That is 900 units (400 + 500), so the pass lasts 9 seconds.
	/// </summary>
	private void MoveTarget()
	{
		Tp.from = new Vector3(250f, 0f, 0f);
		Tp.to = new Vector3((float)(-DesWidth - 250), 0f, 0f);
		Tp.duration = (float)(DesWidth + 500) / MoveSpeed;
		Tp.ResetToBeginning();
		Tp.enabled = true;
		PlayCount--;
	}

	/// <summary>
	/// With count 2, the first pass leaves PlayCount at 1, so the next pass is scheduled after the
	/// interval. The second pass leaves PlayCount at 0, so the following finish moves on to the
	/// next item.
	/// </summary>
	public void TweenFinish()
	{
		if (_CurrItem == null || PlayCount < 1)
		{
			PlayNext();
		}
		else
		{
			Invoke("LoopPlayNext", _CurrItem.interval);
		}
	}

	private void LoopPlayNext()
	{
		if (PlayCount > 0)
		{
			MoveTarget();
		}
		else
		{
			PlayNext();
		}
	}

	/// <summary>
	/// isShow is cleared first because ShowNotice refuses to start while it is true.
	/// </summary>
	private void PlayNext()
	{
		if (desList.Count >= 1)
		{
			desList.RemoveAt(0);
		}
		isShow = false;
		ShowNotice();
	}

	private void EndNotice()
	{
		isShow = false;
		if (null != Des && Des.gameObject.activeSelf)
		{
			Des.gameObject.SetActive(false);
		}
		// GetComponentInChildren also matches this object. The tween collapses x to 0, keeps y and
		// z, and calls TweenScaleFinish by name on this object when done.
		TweenScale componentInChildren = base.gameObject.GetComponentInChildren<TweenScale>();
		componentInChildren.from = componentInChildren.gameObject.transform.localScale;
		componentInChildren.to = new Vector3(0f, componentInChildren.gameObject.transform.localScale.y, componentInChildren.gameObject.transform.localScale.z);
		componentInChildren.callWhenFinished = "TweenScaleFinish";
		componentInChildren.eventReceiver = base.gameObject;
		componentInChildren.ResetToBeginning();
		componentInChildren.PlayForward();
	}

	public void TweenScaleFinish()
	{
		// Cleared so InitNotice only queues items during the reopen; BeginNotice sets it again
		// when the grow tween finishes.
		_IsTweenScaleEnd = false;
		if (desList.Count > 0)
		{
			TweenScale component = GetComponent<TweenScale>();
			component.from = new Vector3(0f, component.gameObject.transform.localScale.y, component.gameObject.transform.localScale.z);
			component.to = new Vector3(1f, component.gameObject.transform.localScale.y, component.gameObject.transform.localScale.z);
			component.callWhenFinished = "BeginNotice";
			component.eventReceiver = base.gameObject;
			component.ResetToBeginning();
			component.PlayForward();
			base.gameObject.SetActive(true);
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}
}
