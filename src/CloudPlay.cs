/*
 * Asks CloudTweenUI to open the clouds on the first render after its instance exists, and never
 * again for this component.
 */
using UnityEngine;

public class CloudPlay : MonoBehaviour
{
	void OnRenderObject()
	{
		if (_IsRendered)
		{
			return;
		}
		if (CloudTweenUI.Instance != null)
		{
			GUIDebugger.AddDebugString("-----------OnRenderObject.............. name = " + this.name);
			
			CloudTweenUI.Instance.OpenClouds();
			
			_IsRendered = true;
		}
	}
	
	private bool _IsRendered = false;
}
