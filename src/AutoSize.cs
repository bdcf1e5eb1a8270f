/*
 * Rescales this object once at start so its on-screen size follows a 640 by 960 reference layout
 * stretched to the current screen, then removes the component. When root or cam is unset, both
 * come from the object named "UI Root".
 */
using UnityEngine;

public class AutoSize: MonoBehaviour {
	public bool ScaleY;
	public bool ScaleX;
	public bool ScaleXYByX = true;
	public Transform root;
	public Camera cam;
	// Use this for initialization
	void  Start () {
		if(root == null || cam == null){
			GameObject obj = GameObject.Find("UI Root");
			root = obj.transform;
			cam = root.GetComponentInChildren<Camera>();
		}
		Transform trans = transform;

		Vector3 v3 = trans.localScale;
		Vector3 v3src = v3;
		v3.x = v3.x *  (this.root.localScale.x);
		v3.y = v3.y *  (this.root.localScale.y);
		v3 = cam.WorldToScreenPoint(v3);

		if(ScaleXYByX)
		{
			// fs is the wanted width (scale x times Screen.width/640) divided by the projected
			// offset from screen centre; all three axes are multiplied by it.
			float fs = v3src.x / 640 * Screen.width / (v3.x - Screen.width * 0.5f);
			v3.x = v3src.x * fs;
			v3.y = v3src.y * fs;
			v3.z = v3src.z * fs;
		}
		else {
			if(ScaleX)
				v3.x = v3src.x * v3src.x / 640 * Screen.width / (v3.x - Screen.width * 0.5f);
			else
				v3.x = v3src.x;
			if(ScaleY)
				v3.y = v3src.y * v3src.y / 960f * Screen.height / (v3.y - Screen.height * 0.5f);
			else
				v3.y = v3src.y;
			v3.z = trans.localScale.z;
		}
		trans.localScale = v3;
		
		Destroy(this);
	}
}
