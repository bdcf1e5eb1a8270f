/*
 * Holds one shared T per type, created with T's parameterless constructor.
 */
using System;

public class Singleton<T> where T : new()
{
	public static T Instance
	{
		get
		{
			bool flag = Singleton<T>.instance == null;
			if (flag)
			{
				Singleton<T>.instance = Activator.CreateInstance<T>();
			}
			return Singleton<T>.instance;
		}
		set
		{
			Singleton<T>.instance = value;
		}
	}

	protected Singleton()
	{
	}

	/// <summary>
	/// Reference types get their instance eagerly here. The getter recreates it if Instance was set
	/// to null.
	/// </summary>
	static Singleton()
	{
		T t = default(T);
		T t2;
		if (t != null)
		{
			t = default(T);
			t2 = t;
		}
		else
		{
			t2 = Activator.CreateInstance<T>();
		}
		Singleton<T>.instance = t2;
	}

	protected static T instance;
}
