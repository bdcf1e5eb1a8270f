/*
 * Keeps this object lined up with a target transform that another camera renders. _TargetCamera
 * projects the target to the screen and _MySelfCamera maps that point back into the world; when
 * both share one camera, the position is copied directly instead. Start runs each enabled path
 * once, and Update repeats the paths whose loop flags are set. The scale path clamps the target's
 * collider into _TargetCamera's viewport. After a change, CallBack fires the pending delegate 0.1
 * seconds later.
 */
using UnityEngine;

public class UpdatePosScaleByUITarget : MonoBehaviour
{
	public delegate void UpdatedCallBack();
	/// <summary>
	/// One-shot: CallBack clears it after calling it, so it must be set again for each
	/// notification.
	/// </summary>
	public UpdatedCallBack UpdateCallBackByTarget;
	
	public Transform _TargetTrans;
	
	public Camera _TargetCamera;
	
	public Camera _MySelfCamera;
	
	public bool _UpdatePosition = false;
	
	public bool _UpdateScale = false;
	
	public bool _UpdatePositionLoop = false;
	
	public bool _UpdateScaleLoop = false;
	
	public float ScaleCollider = 0;
	
	public float CityScaleMin = 0.85f;
	
	public float CityScaleMax = 0.9f;
	
	public float MinView = 35f;
	
	public float MaxView = 65f;
	
	private Camera uiCamere;
	
	public float BGMoveSpeedX = 1f;
	
	public float BGMoveSpeedY = 1f;
	
	private float ScaleOffset;
	
	private bool canScale = false;
	
	private BoxCollider _BoxCollider;
	
	public bool _UpdatePosSameCamera = false;
	
	public GameObject WaterBG;
	
	public float offset = 1.1f;
	
	public float MoveSpeedOffset = 0.9f;
		
	void Awake()
	{
		// Each Awake overwrites the static, so with several of these components Instance returns
		// the one that woke last.
		_Instance = this;
	}

	void Start()
	{
		// With the default 0.85 and 0.9 this gives 500 / 0.05 = 10000; equal limits make the float
		// division infinite rather than throwing.
		ScaleOffset = 500.0f / (CityScaleMax - CityScaleMin);
		if(_TargetCamera != null)
		{
			uiCamere = _TargetCamera.GetComponent<Camera>();
		}		
		if(OBoxCollider != null)
		{
			_BoxColliderSize = OBoxCollider.size;
		}
			
		if(_UpdateScale)
		{
			UpdateScaleByTarget();
		}
		if(_UpdatePosition)
		{
			UpdatePosByTarget();
		}
		
		if(_UpdatePosSameCamera)
		{
			UpdatePosByTargetSameCamera();
		}
	}
	void Update()
	{
		if(_UpdateScale && _UpdateScaleLoop)
		{
			UpdateScaleByTarget();
		}
		if(_UpdatePosition && _UpdatePositionLoop)
		{
			UpdatePosByTarget();
		}
		if(_UpdatePosSameCamera)
		{
			UpdatePosByTargetSameCamera();
		}
	}
	
	static UpdatePosScaleByUITarget _Instance;
	
	public static UpdatePosScaleByUITarget Instance
	{
		get{ return _Instance;}
	}
	
	/// <summary>
	/// 保证在同一个摄像机下使用
	/// </summary>
	public void UpdatePosByTargetSameCamera()
	{
		if(_TargetTrans == null )
		{
			return;
		}
		Vector3 newVector = _TargetTrans.position;
		
		if(transform.position.x != newVector.x || transform.position.y != newVector.y)
		{
			// Only x and y are followed; this object keeps its own depth.
			newVector.z = transform.position.z;
			newVector.x = newVector.x;
			newVector.y = newVector.y;
			transform.position = newVector;
			Invoke("CallBack",0.1f);
		}
		
	}
		
	public void UpdatePosByTarget()
	{
		Vector3 newVector = GetTargetPosition();
		if(transform.position.x != newVector.x || transform.position.y != newVector.y)
		{
			// The whole vector is scaled, which pulls it toward the world origin: a mapped
			// position of (10, 4) with 0.9 becomes (9, 3.6).
			newVector = newVector*MoveSpeedOffset;
			newVector.z = transform.position.z;
			transform.position = newVector;
			if(WaterBG != null)
			{
				Vector3 bgpos = newVector;
				// The background gets a hundredth of that position per axis, so x 9 at speed 1
				// gives 0.09, and it takes this object's z.
				bgpos.x = newVector.x * BGMoveSpeedX * 0.01f;
				bgpos.y = newVector.y * BGMoveSpeedY * 0.01f;
				WaterBG.transform.position = bgpos;
			}
		}
		
		// This is scheduled even when nothing moved, unlike the other two update paths.
		Invoke("CallBack",0.1f);
	}

	public float GetValidPosX(Vector3 newVector)
	{
		if(_MySelfCamera == null || OBoxCollider == null)
		{
			return newVector.x;
		}
		// tan(fieldOfView) times the z distance serves as the view's half-width. With the camera
		// at x 0, tangent 1 and distance 10, the edges are -10 and 10, so a box of width 4 centred
		// at x 9 reaches 11 and is pulled back to x 8. The right edge is tested before the left.
		float cameraTang = Mathf.Tan(_MySelfCamera.fieldOfView * Mathf.Deg2Rad);
		
		
		float nor = Mathf.Abs(_MySelfCamera.transform.position.z - transform.position.z);
		
		float newx = cameraTang * nor;
		
		float rightx = _MySelfCamera.transform.position.x + newx;
		
		float lefx =  _MySelfCamera.transform.position.x - newx;
		
		float localx = newVector.x + OBoxCollider.center.x;
		
		float leftx = localx + OBoxCollider.size.x/2 * transform.localScale.x;
		
		float endx = localx - OBoxCollider.size.x/2 * transform.localScale.x;
		
		if(rightx < leftx + 1.0f)
		{
			return (rightx - OBoxCollider.size.x/2 * transform.localScale.x) - OBoxCollider.center.x;
		}
		
		if(lefx > endx - 1.0f)
		{			
			return (lefx + OBoxCollider.size.x/2 * transform.localScale.x) - OBoxCollider.center.x;
		}
		
		return newVector.x;
	}
	
	public float GetValidPosY(Vector3 newVector)
	{
		if(_MySelfCamera == null || OBoxCollider == null)
		{
			return newVector.y;
		}
		float scaleHeight = Singleton<Game>.Instance.ScreenHeight / Singleton<Game>.Instance.ScreenWidth;
		// The vertical half-extent scales the field of view by the screen's height-to-width ratio;
		// the bottom edge is tested before the top.
		float cameraTang = Mathf.Tan(_MySelfCamera.fieldOfView * scaleHeight * Mathf.Deg2Rad);
		
		float nor = Mathf.Abs(_MySelfCamera.transform.position.z - transform.position.z);
		
		float newy = cameraTang * nor;
		
		float topy = _MySelfCamera.transform.position.y + newy;
		
		float lefy =  _MySelfCamera.transform.position.y - newy;
		
		float localy = newVector.y + OBoxCollider.center.y;
		
		float lowy = localy + OBoxCollider.size.y/2 * transform.localScale.y;
		
		float highy = localy - OBoxCollider.size.y/2 * transform.localScale.y;
		
		if(lefy > highy - 1.0f)
		{
			return (lefy + OBoxCollider.size.y/2 * transform.localScale.y) - OBoxCollider.center.y;
		}
		
		if(topy < lowy + 1.0f)
		{	
			return (topy - OBoxCollider.size.y/2 * transform.localScale.y) - OBoxCollider.center.y ;
		}
		
		return newVector.y;
	}
	
	public void UpdateScaleByTarget()
	{
        Vector3 newScale = GetTargetLocalScale();
		
		// Assumes _TargetCamera and _TargetTrans are set and that the target has a Collider and a
		// UIDragPinchObject; neither scale is changed here, so this repeats on every call while
		// they differ.
		if(transform.localScale.x != newScale.x || transform.localScale.y != newScale.y)
		{
            Vector3 min = new Vector3(_TargetCamera.rect.xMin * Screen.width,_TargetCamera.rect.yMin * Screen.height,0);
            Vector3 max = new Vector3(_TargetCamera.rect.xMax * Screen.width,_TargetCamera.rect.yMax * Screen.height,0);
            min = _TargetCamera.ScreenToWorldPoint(min);
            max = _TargetCamera.ScreenToWorldPoint(max);
			Vector2 targetMin = new Vector2(_TargetTrans.gameObject.GetComponent<Collider>().bounds.min.x,_TargetTrans.gameObject.GetComponent<Collider>().bounds.min.y);
			Vector2 targetMax = new Vector2(_TargetTrans.gameObject.GetComponent<Collider>().bounds.max.x,_TargetTrans.gameObject.GetComponent<Collider>().bounds.max.y);
			
			Vector3 constrainPos = NGUIMath.ConstrainRect(targetMin, targetMax, min, max);
			_TargetTrans.GetComponent<UIDragPinchObject>().Move(constrainPos,_TargetTrans); 	
			Invoke("CallBack",0.1f);
		}
	}
	private void CallBack() {
		if(UpdateCallBackByTarget != null) {
			UpdateCallBackByTarget();
			UpdateCallBackByTarget = null;
		}
	}

	public Vector3 GetTargetLocalScale()
	{
		if(_TargetTrans != null )
		{
			return _TargetTrans.localScale;
		}
		return (new Vector3(1f,1f,1f));
	}
	
	public Vector3 GetTargetPosition()
	{
		if(_TargetTrans == null || _TargetCamera == null || _MySelfCamera == null)
		{
			return (new Vector3(0f,0f,0f));
		}
		// The screen point's z is its depth from _TargetCamera, so the result lies at that same
		// depth in front of _MySelfCamera.
		Vector3 screenPos = _TargetCamera.WorldToScreenPoint(_TargetTrans.position);
		
		screenPos = _MySelfCamera.ScreenToWorldPoint(screenPos);
		
		return screenPos;
	}
	
	private Vector3 _BoxColliderSize = Vector3.zero;
	
	private void UpdateBoxColliderSize(float currentScale)
	{
		if(ScaleCollider == 0 || OBoxCollider == null)
		{
			return;
		}
		// ScaleCollider 100 and scale 0.85 give a height of 512 + 15 = 527; a ScaleCollider of 0
		// leaves the collider untouched.
		_BoxColliderSize.y = 512.0f + ScaleCollider * (1.0f - currentScale);
		
		OBoxCollider.size = _BoxColliderSize;
	}
	
	private BoxCollider OBoxCollider
	{
		get 
		{
			if(_BoxCollider == null)
			{
				_BoxCollider = GetComponent<BoxCollider>();
			}
			
			return _BoxCollider;
		}
	}
	
	private Vector3 screenPos = Vector3.zero;
	
	private Vector3 bgScale = new Vector3(1f,1f,1f);
	
	private float PointY;
	private float Scale = 0f;
	private float lastPos;
	private float currentPos;
	private float lastLeft;
	private float curLeft;
}
