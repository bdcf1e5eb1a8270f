/*
 * Destroys its own object after about ten seconds spent far outside the view of a camera named
 * "Camera", which it finds once under its fourth ancestor, and clears WorldLandObj.WorldQiji just
 * before.
 */
using UnityEngine;

public class WorldQiJi : MonoBehaviour 
{
    public UILabel QiPao;
    Camera WorldCamera; 
	int AllLeftTime = 10;
	float LeftTime = 10; 
    void Start()
    {
		if (WorldCamera == null) {
			Camera[] Cameras = gameObject.transform.parent.parent.parent.parent.gameObject.GetComponentsInChildren<Camera> ();
			for (int i = 0; i < Cameras.Length; i++) {
				if (Cameras [i].gameObject.name == "Camera") {
					WorldCamera = Cameras [i];
					break;
				}
			}
		}      
    }

	void Update () {
		Vector3 ViewPortPoint = WorldCamera.WorldToViewportPoint (gameObject.transform.position);
		// Viewport 0 to 1 is on screen, so only points several screens away count down; for
		// example, x = 4.5 does.
		if (ViewPortPoint.x < -3f || ViewPortPoint.x > 4f || ViewPortPoint.y < -2f || ViewPortPoint.y > 3f) {
			LeftTime = LeftTime - RealTime.deltaTime;
			if (LeftTime < 0) {
				WorldLandObj.WorldQiji = null;
				DestroyImmediate (gameObject);
			}
		}else
		if (LeftTime != AllLeftTime) {
			// Coming back within range restarts the full ten-second countdown.
			LeftTime = AllLeftTime;
		}
	}
}
