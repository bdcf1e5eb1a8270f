/*
 * Closes a tip popup after a configured delay or on demand, in one of three ways chosen by
 * CloseType: destroying hide_object, calling WorldUIMain.CloseUIWindow(0), or tweening
 * TweenScale_Object's height to zero and destroying hide_object when the tween ends. It also takes
 * the UI camera and root from whichever main UI manager sits under UI Root, so the background's
 * size can be converted to screen space and points can be tested against it.
 */
using UnityEngine;

public enum CloseType
{
	GAMEOBJECT,
	WINDOW,
	NGUI,
}
public class CloseTips : MonoBehaviour 
{
	public CloseType type = CloseType.GAMEOBJECT;
	public bool IsAutoClose = true;
	public GameObject backgroud;

	public Camera ui_camera;
	public Transform ui_root;

	public GameObject hide_object;
	public GameObject TweenScale_Object;
	[System.NonSerialized]
	public int _OldTouchNum;

	private float _DisplayTime = 4;
	private Transform MainUIPanel;
	
	// Use this for initialization
	void Awake () 
	{
		GameObject root = GameObject.Find("UI Root");
		if(root != null)
		{
			MainUIPanel = this.transform;
			UIMainMgr _UIMainMgr = root.GetComponentInChildren<UIMainMgr>();
			if(_UIMainMgr!=null)
			{
				ui_camera = _UIMainMgr._MainCamera;
				ui_root = _UIMainMgr._UIRoot.transform;	
			}
			else
			{
				UIBattleMainMgr _UIBattleMainMgr = root.GetComponentInChildren<UIBattleMainMgr>();
				if(_UIBattleMainMgr!=null)
				{
					ui_camera = _UIBattleMainMgr._MainCamera;
					ui_root = _UIBattleMainMgr._UIRoot.transform;
				}
			}
		}
		// The delay comes from a game config entry parsed as seconds for Invoke; float.Parse
		// throws if the entry is not a number.
		_DisplayTime = float.Parse(ExlField_GameConfig.GetArg2(86));
		if(IsAutoClose)
			Invoke("Hide",_DisplayTime);
	}
	
	void Start () 
	{
	}

	/// <summary>
	/// Uses the UISprite size when one is present and otherwise the UITexture size, so backgroud
	/// needs one of them.
	/// </summary>
	Vector3 WH()
	{
		UISprite tex = backgroud.GetComponent<UISprite>();
		UITexture tex2 = backgroud.GetComponent<UITexture>();
		Vector3 rtn = Vector3.zero;
		if(tex==null)
			rtn = new Vector3(tex2.width,tex2.height,0);
		else
			rtn = new Vector3(tex.width,tex.height,0);
		return rtn;
	}
	Vector3 scaleLocalScale(Vector3 scale)
	{
		scale = ui_camera.WorldToScreenPoint(scale * ui_root.localScale.x);
		// Subtracting half the screen turns the projected point into a pixel extent measured from
		// screen centre.
		scale.x-=Screen.width/2f;
		scale.y-=Screen.height/2f;
		return scale;
	}

	bool In(float x, float y)
	{
		Vector3 center = scaleLocalScale(WH());

		
		Vector3 pos = ui_camera.WorldToScreenPoint(backgroud.transform.position);
		// The box is centred on the background's screen position; points on the left and bottom
		// edges count as inside, points on the right and top edges do not.
		if (x < pos.x + center.x / 2 
		    && x >= pos.x - center.x / 2 
		    && y < pos.y + center.y / 2 
		    && y >= pos.y - center.y / 2)
		{
			return true;
		}



		return false;
	}

	public void Hide()
	{
		if(MainUIPanel==null)
		{
			GameObject root = GameObject.Find("MainUIPanel");
			if(root!=null)
				MainUIPanel = root.transform;
		}
		if(type == CloseType.GAMEOBJECT)
		{
			Object.Destroy(hide_object);
		}
		else if(type == CloseType.WINDOW)
		{
			WorldUIMain.Instance.CloseUIWindow(0 );
		}
		else
		{
			TweenScale Scale = TweenScale_Object.GetComponentInChildren<TweenScale>();
			Scale.from = Scale.gameObject.transform.localScale;
			Scale.to = new Vector3(Scale.gameObject.transform.localScale.x,0,
			                       Scale.gameObject.transform.localScale.z);
			Scale.callWhenFinished = "TweenWidthFinish";
			Scale.eventReceiver = this.gameObject;
			Scale.ResetToBeginning();
			Scale.PlayForward();
		}

	}
	void TweenWidthFinish()
	{
		Object.Destroy(hide_object);
	}
	// Update is called once per frame
	void Update () 
	{
	}
}
