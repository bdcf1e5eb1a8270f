// Replaces NGUI's EventDelegate: a callback kept in a list (onClick, onFinished, onChange) and run by Execute.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	public bool oneShot;

	private Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public bool Execute()
	{
		if (mCallback == null)
		{
			return false;
		}
		mCallback();
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
		{
			return;
		}
		int i = 0;
		while (i < list.Count)
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				del.Execute();
				// A handler may have changed the list: go on from where it now stands.
				if (i >= list.Count)
				{
					break;
				}
				if (list[i] != del)
				{
					continue;
				}
				if (del.oneShot)
				{
					list.RemoveAt(i);
					continue;
				}
			}
			i++;
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		return Add(list, callback, false);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null)
		{
			return null;
		}
		for (int i = 0; i < list.Count; i++)
		{
			EventDelegate del = list[i];
			if (del != null && del.mCallback == callback)
			{
				return del;
			}
		}
		EventDelegate ed = new EventDelegate(callback);
		ed.oneShot = oneShot;
		list.Add(ed);
		return ed;
	}

	internal static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null)
		{
			return;
		}
		list.Clear();
		if (del != null)
		{
			list.Add(del);
		}
	}
}
