// Replaces NGUI's RealTime: the frame time that the time scale does not slow.
using UnityEngine;

public class RealTime : MonoBehaviour
{
	public static float deltaTime
	{
		get
		{
			return Time.unscaledDeltaTime;
		}
	}
}
