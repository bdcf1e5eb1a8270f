/*
 * Forwards log, error and warning messages to Unity's Debug only when GamePlayerConfig.MyDebug is
 * 1. Log also prefixes a tag, which defaults to "MyDebug=".
 */
using UnityEngine;

public class GameDebug
{
	public static void Log(object msg, string Tishi = "MyDebug=")
	{
		int myDebug = GamePlayerConfig.MyDebug;
		if (myDebug == 1)
		{
			Debug.Log(Tishi + msg);
		}
	}

	public static void LogError(object msg)
	{
		int myDebug = GamePlayerConfig.MyDebug;
		if (myDebug == 1)
		{
			Debug.LogError(msg);
		}
	}

	public static void LogWarning(object msg)
	{
		int myDebug = GamePlayerConfig.MyDebug;
		if (myDebug == 1)
		{
			Debug.LogWarning(msg);
		}
	}
}
