/*
 * Turns two-finger gestures on an NGUI widget into zoom and pan. OnPress assigns up to two touches
 * to slots and projects them onto a plane through the hit point. OnDrag ignores near-parallel
 * finger movement and turns the ratio of finger distances into a clamped scale. That scale either
 * resizes target or steps the city or world camera's orthographic size, and it also resizes the
 * collider before target is shifted. LateUpdate keeps this object's collider inside a view area
 * and raises onScaleEvt once per frame after any move; OnClick reports the tapped point in
 * target's local space through onClickEvt.
 */
using UnityEngine;

/// <summary>
/// Allows two fingers to pan and pinch-scale the specified target object.
/// It's a form of dragging, except instead of draggin the object itself, a different object is moved.
/// </summary>



public class UIDragPinchObject : MonoBehaviour
{
	public  delegate void OnScaleDelegate(float scale, float x, float y);
	public  delegate void OnClickDelegate(float x, float y);
	
	/// <summary>
	/// Thing that will be dragged.
	/// </summary>
	public Transform target;

	/// <summary>
	/// If the object should be confined to the panel's bounds, this should probably be set to 'true'.
	/// </summary>

	public bool restrictWithinPanel = false;

	/// <summary>
	/// Together with maxScale, bounds the pinch scale computed in OnDrag; hitting either bound
	/// rebases the gesture.
	/// </summary>
	public float minScale;

	public float maxScale;

	/// <summary>
	/// When true, the pinch scale is written into target's localScale and no camera is touched;
	/// when false, a camera zooms instead.
	/// </summary>
	public bool IsLittleDiTu=false;
	
	/// <summary>
	/// 0 leaves the box collider alone, -1 multiplies its stored size by the scale, and any other
	/// value uses the grow/restore rule in UpdateBoxColliderSize.
	/// </summary>
	public float ScaleCollider = 0;
	
	/// <summary>
	/// Area this object's collider is kept within; when null, the UI camera's viewport is used
	/// instead.
	/// </summary>
	public BoxCollider _ViewBoxCollider;
	
	/// <summary>
	/// Stepped by 0.2 when isCityOpt is true; Worldcamera is stepped by 0.05 otherwise.
	/// </summary>
	public Camera Citycamera;
	
	public Camera Worldcamera;
	
	/// <summary>
	/// Orthographic size range shared by both cameras; the defaults allow 2.7 to 4.7.
	/// </summary>
	public float maxViewSize=4.7f;
	
	public float minViewSize=2.7f;
	
	public bool isCityOpt = true;
	private Camera _camera;
	
	private UnityEngine.GameObject _root;
	
	private BoxCollider _BoxCollider;

	private Bounds mBounds;
	private Plane mPlane;
	private UIPanel mPanel;
	/// <summary>
	/// Distance between the two start points; 0 means no pinch is active, and OnDrag then does not
	/// scale.
	/// </summary>
	private float mStartDist = 0f;
	/// <summary>
	/// Set by every move; LateUpdate uses it to raise onScaleEvt once and then clears it.
	/// </summary>
	private bool mMoved = false;
	/// <summary>
	/// Per-finger slots, two at most: pressed flag, NGUI touch id, whether OnDrag has re-taken its
	/// start, and its start point on mPlane.
	/// </summary>
	private bool[] mPressed = new bool[2];
	private int[] mTouchID = new int[2];
	private bool[] mStarted = new bool[2];
	private Vector3[] mStartPosition = new Vector3[2]{Vector3.zero, Vector3.zero};
	/// <summary>
	/// Target's x scale when the current pinch began; scale = current distance / mStartDist * this.
	/// </summary>
	private float mStartScaleFactor = 1f;
	private Vector3 _BoxColliderSize=Vector3.zero;
	
	private Vector3 _BoxColliderInitSize=Vector3.zero;

	/// <summary>
	/// Previous scale seen by UpdateBoxColliderSize; it starts at 0, so the first call with a scale
	/// of 1 or more counts as growing.
	/// </summary>
	private float lastScale=0;
	
	/// <summary>
	/// Previous value passed to either camera method; only the direction of change matters, and
	/// both methods share it.
	/// </summary>
	private float lastDist = 0;


	private float mStartFileView=45;

	private float mLastFileView=0;

	/// <summary>
	/// Backing delegates for onScaleEvt and onClickEvt; they stay null until something subscribes,
	/// and both callers check for that.
	/// </summary>
	private OnScaleDelegate ur=null;

	private OnClickDelegate us = null;

	public event OnScaleDelegate onScaleEvt {
		add {
			ur += value;
		}
		remove {
			ur -= value;
		}
	}

	public event OnClickDelegate onClickEvt {
		add {
			us += value;
		}
		remove {
			us -= value;
		}
	}




	/// <summary>
	/// Captures the UI camera for this layer, the UIRoot above, and the initial x scale; both
	/// collider-size copies start equal.
	/// </summary>
	void Start ()
	{
		if(_camera == null)
		{
			_camera =  NGUITools.FindCameraForLayer(gameObject.layer);
		}
		if(_root == null)
		{
			_root = NGUITools.FindInParents<UIRoot>(gameObject).gameObject;
		}


		mStartScaleFactor = gameObject.transform.localScale.x;
		_BoxColliderSize = OBoxCollider.size;
		_BoxColliderInitSize = OBoxCollider.size;
	}
	private Vector3 temp = Vector3.zero;
	
	
	/// <summary>
	/// Each time we perform a drag, update box Collider Size.
	/// </summary>
	private void UpdateBoxColliderSize(float currentScale)
	{
		if(ScaleCollider==0)
			return;
		if(ScaleCollider==-1)
		{
			OBoxCollider.size = _BoxColliderSize*currentScale;
			return;
		}
		
		// When the scale rises and is at least 1, the width stays at its start value and the
		// height becomes start + 500*(1 - scale); for example, 1.2 gives start height - 100. Any
		// fall restores the start size, and an equal scale changes nothing.
		if(currentScale>lastScale&&currentScale>=1)
		{
			_BoxColliderSize.x = _BoxColliderInitSize.x;
			_BoxColliderSize.y = _BoxColliderInitSize.y+500*(1-currentScale);
			OBoxCollider.size=_BoxColliderSize;
			lastScale = currentScale;
		}
		else if (currentScale<lastScale){
			OBoxCollider.size = _BoxColliderInitSize;
			lastScale = currentScale;
		}
	}
	/// <summary>
	/// OnDrag passes the clamped pinch scale here. Each call moves orthographicSize by one 0.2
	/// step, down when the value rose and up when it fell, then clamps it to [minViewSize,
	/// maxViewSize].
	/// </summary>
	private void UpdateCameraViewSize(float dist)
	{
		if(Citycamera==null)
			return;

		if(dist>lastDist)
			Citycamera.orthographicSize-=.2f;
		else if(dist<lastDist)
			Citycamera.orthographicSize+=.2f;
		
		if(Citycamera.orthographicSize>maxViewSize)
			Citycamera.orthographicSize = maxViewSize;
		if(Citycamera.orthographicSize<minViewSize)
			Citycamera.orthographicSize = minViewSize;
		
		lastDist = dist;
	}
	
	/// <summary>
	/// Same stepping as UpdateCameraViewSize at 0.05 per call, logging every value.
	/// </summary>
	private void UpdateWorldCameraViewSize(float dist)
	{
		Debug.Log("dist=="+dist);
		if(Worldcamera==null)
			return;
		
		if(dist>lastDist)
			Worldcamera.orthographicSize-=.05f;
		else if(dist<lastDist)
			Worldcamera.orthographicSize+=.05f;
		
		if(Worldcamera.orthographicSize>maxViewSize)
			Worldcamera.orthographicSize = maxViewSize;
		if(Worldcamera.orthographicSize<minViewSize)
			Worldcamera.orthographicSize = minViewSize;
		
		lastDist = dist;
	}

	/// <summary>
	/// Looked up once and cached on first use.
	/// </summary>
	BoxCollider OBoxCollider
	{
		get
		{
			if(_BoxCollider==null)
				_BoxCollider = GetComponent<BoxCollider>();
			return _BoxCollider;
		}
	}
	
	/// <summary>
	/// Clearing restrictWithinPanel when no panel sits above target stops later presses from
	/// searching again.
	/// </summary>
	void FindPanel ()
	{
		mPanel = (target != null) ? UIPanel.Find(target.transform.parent) : null;
		
		if (mPanel == null)
		{
			restrictWithinPanel = false;
		}
	}

	void UpdateBounds ()
	{
		
	}
	
	void OnPress (bool pressed)
	{
		if (enabled && NGUITools.GetActive(gameObject) && target != null)
		{
			if (pressed)
			{
				// Each press takes the first free slot; a third finger finds none and is ignored.
				for (int i = 0; i < 2; ++i)
				{
					if(!mPressed[i])
					{
						mTouchID[i] = UICamera.currentTouchID;
						mPressed[i] = true;
						mStarted[i] = false;
						
						if (restrictWithinPanel && mPanel == null)
							FindPanel();
						
						if (restrictWithinPanel)
							UpdateBounds();
						
						Transform trans = UICamera.currentCamera.transform;
						// The plane faces back along the panel's rotation, or the UI camera's if
						// there is no panel, and passes through the hit point; all finger
						// positions are projected onto it.
						mPlane = new Plane((mPanel != null) ? mPanel.cachedTransform.rotation * Vector3.back : trans.rotation * Vector3.back, UICamera.lastHit.point);
						
						mStartScaleFactor = target.transform.localScale.x;
						
						// With BasedOnDelta, NGUI treats the press as a click only if the touch
						// barely moved, so a pinch does not fire OnClick.
						UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
						
						Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
						float dist = 0f;

						if (mPlane.Raycast(ray, out dist))
						{
							Vector3 currentPos = ray.GetPoint(dist);
							mStartPosition[i] = currentPos;
						}
						
						// A start distance exists only once both slots are held.
						if(mPressed[0] && mPressed[1])
						{
							mStartDist = (mStartPosition[0] - mStartPosition[1]).magnitude;
						}
						break;
					}
				}
			}
			else
			{
				for (int i = 0; i < 2; ++i)
				{
					// Clearing the released slot and zeroing mStartDist stops OnDrag from scaling
					// until both fingers are down again; the start scale is refreshed from target.
					if(mTouchID[i] == UICamera.currentTouchID)
					{
						mPressed[i] = false;
						mStarted[i] = false;
						mStartDist = 0f;
						
						mStartScaleFactor = target.transform.localScale.x;
					}
					else
					{
						// The finger still down has its start point re-projected from its present
						// position; a touch NGUI no longer tracks is skipped.
						UICamera.MouseOrTouch touch = UICamera.GetTouch(mTouchID[i], false);
						
						if(touch == null)
						{
							continue;
							
						}
						else
						{
							Ray ray = UICamera.currentCamera.ScreenPointToRay(touch.pos);
							float dist = 0f;
							
							if (mPlane.Raycast(ray, out dist))
							{
								Vector3 currentPos = ray.GetPoint(dist);
								mStartPosition[i] = currentPos;
							}
						}
					}
				}
				
			}
		}
	}

	/// <summary>
	/// Returns false only when both fingers moved this frame in nearly the same direction, meaning
	/// a dot product of normalized deltas above 0.9, within about 26 degrees. For example, (1,0)
	/// and (1,0.1) give about 0.995, so OnDrag ignores the movement. A still finger counts as
	/// opposite.
	/// </summary>
	private bool CheckIfOppositeDirection()
	{
		Touch touch1 = Input.touches[0];
		Touch touch2 = Input.touches[1];
		if(touch1.deltaPosition==Vector2.zero||touch2.deltaPosition==Vector2.zero)
		{
			return true;
		}
		float t = Vector2.Dot(touch1.deltaPosition.normalized, touch2.deltaPosition.normalized);
		if(t>0.9)
		{
			return false;
		}

		return true;
		
		
	}

	void OnDrag (Vector2 delta)
	{
		if(Input.touchCount < 2)	return;
		if(!CheckIfOppositeDirection())	return;
		
		// On each finger's first drag, its start point is re-projected and the distance
		// recomputed, so the pinch is measured from where dragging began; an unpressed slot ends
		// the drag here.
		for (int i = 0; i < 2; ++i)
		{
			if(!mPressed[i])	return;
			if(!mStarted[i])
			{
				mStarted[i] = true;
				Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.GetTouch(mTouchID[i], false).pos);
				float dist = 0f;
				
				if (mPlane.Raycast(ray, out dist))
				{
					Vector3 currentPos = ray.GetPoint(dist);
					mStartPosition[i] = currentPos;
				}
				mStartDist = (mStartPosition[0] - mStartPosition[1]).magnitude;
			}
		}
		
		
		for (int i = 0; i < 2; ++i)
		{
			// NGUI calls OnDrag for each moving touch; only the slot that owns the current touch
			// acts.
			if(mPressed[i] && mTouchID[i] == UICamera.currentTouchID && enabled && NGUITools.GetActive(gameObject) && target != null)
			{
				if(mStartDist == 0f)	return;
				
				UICamera.Raycast(UICamera.currentTouch.pos);
				// Past and the later current are hits at the same touch position, taken before and
				// after the scale, collider and camera updates; their difference is the shift
				// those updates cause in target's local space.
				Vector3 past = target.InverseTransformPoint(UICamera.lastHit.point);
				
				UICamera.MouseOrTouch touch1 = UICamera.GetTouch(mTouchID[0], false);
				UICamera.MouseOrTouch touch2 = UICamera.GetTouch(mTouchID[1], false);
				Ray ray1 = UICamera.currentCamera.ScreenPointToRay(touch1.pos);
				Ray ray2 = UICamera.currentCamera.ScreenPointToRay(touch2.pos);
				float dist1 = 0f;
				float dist2 = 0f;
				
				if (mPlane.Raycast(ray1, out dist1) && mPlane.Raycast(ray2, out dist2))
				{
					Vector3 currentPos1 = ray1.GetPoint(dist1);
					Vector3 currentPos2 = ray2.GetPoint(dist2);
					
					float currentDist = (currentPos1 - currentPos2).magnitude;
					// Example: fingers that started 2 apart at factor 1 and are now 3 apart give
					// 1.5, before clamping.
					float scale = currentDist/mStartDist * mStartScaleFactor;
					scale = Mathf.Clamp(scale, minScale, maxScale);
					
					// At a bound, the gesture restarts from the present distance and scale, so
					// reversing the fingers responds at once instead of first undoing the
					// overshoot.
					if(scale == minScale || scale == maxScale)
					{
						mStartScaleFactor = scale;
						mStartDist = currentDist;
						for(int m = 0; m < 2; ++m)
							mStartPosition[m] = UICamera.GetTouch(mTouchID[m], false).pos;
					}

					if(IsLittleDiTu)
					{
						target.transform.localScale = new Vector3(scale,scale,1);
					}

					
						UpdateBoxColliderSize( scale );
					
					if(!IsLittleDiTu&&isCityOpt)
						UpdateCameraViewSize( scale );
					else if(!IsLittleDiTu&&!isCityOpt)
					{
						UpdateWorldCameraViewSize( scale );
					}
				}
				
				// Translation runs only for slot 0's touch, so a frame with both fingers moving
				// pans once.
				if(i == 1)	return;
				
				if(UICamera.Raycast(UICamera.currentTouch.pos))
				{
					Vector3 current = target.InverseTransformPoint(UICamera.lastHit.point);
					Vector3 translation = current - past;
					
					if (translation.x != 0f || translation.y != 0f)
					{
						// Scales the shift per axis by target's localScale in target's own
						// orientation before applying it to localPosition.
						translation = target.InverseTransformDirection(translation);
						translation.Scale(target.transform.localScale);
						translation = target.TransformDirection(translation);
					}
					LocalMove(translation);
					
					// After target moves, this object is pushed back inside its allowed area.
					translation = CalculateConstrainOffset();
					Move(translation, this.transform);
				}
			}
		}
	}
	/// <summary>
	/// Here we check to see if the forward edge of the sliding area is beyond the bounds.
	/// </summary>

	Vector3 CalculateConstrainOffset () 
	{
	
		
		// Returns the xy offset NGUIMath.ConstrainRect gives to bring this object's collider
		// bounds back within the area: _ViewBoxCollider's bounds if set, otherwise the camera
		// viewport's world corners.
		if(_ViewBoxCollider!=null)
		{
			
			Vector2 min = new Vector2(_ViewBoxCollider.bounds.min.x,_ViewBoxCollider.bounds.min.y);
			Vector2 max = new Vector2(_ViewBoxCollider.bounds.max.x,_ViewBoxCollider.bounds.max.y);
		
			Vector2 min1 = new Vector2(gameObject.GetComponent<Collider>().bounds.min.x,gameObject.GetComponent<Collider>().bounds.min.y);
			Vector2 max1 = new Vector2(gameObject.GetComponent<Collider>().bounds.max.x,gameObject.GetComponent<Collider>().bounds.max.y);

			Vector3 offset1 = NGUIMath.ConstrainRect(min1,max1,min,max);
		
			// Offsets shorter than 0.0001 are zeroed so float noise does not make LateUpdate move
			// the object and raise onScaleEvt every frame.
			if (offset1.sqrMagnitude > 0f && offset1.magnitude<0.0001f) offset1 = Vector3.zero;
			
		    return offset1;
		
		}
		else
		{
			
			
			Vector3 bottomLeft = _camera.rect.min;
			// The viewport rect is in 0 to 1 units; for example, a full rect on a 1920×1080 screen
			// gives pixel corners (0,0) and (1920,1080).
			bottomLeft = new Vector3(bottomLeft.x * Screen.width ,_camera.rect.min.y * Screen.height,0);
			Vector3 topRight=_camera.rect.max;
			topRight=new Vector3(topRight.x * Screen.width ,_camera.rect.max.y * Screen.height,0);
			
			bottomLeft=_camera.ScreenToWorldPoint(bottomLeft);
			
			topRight=_camera.ScreenToWorldPoint(topRight);
			
			Vector2 min2 = new Vector2(gameObject.GetComponent<Collider>().bounds.min.x,gameObject.GetComponent<Collider>().bounds.min.y);
			Vector2 max2 = new Vector2(gameObject.GetComponent<Collider>().bounds.max.x,gameObject.GetComponent<Collider>().bounds.max.y);
		
			
			return NGUIMath.ConstrainRect(min2,max2,bottomLeft,topRight);
		}
		
	}


	/// <summary>
	/// Shifts the given transform by a world delta; when a panel was found, local x and y are
	/// rounded to whole units afterwards.
	/// </summary>
	public void Move (Vector3 worldDelta, Transform target) 
	{
		mMoved = true;
		Vector3 pos = target.position + worldDelta;
		
		if (mPanel != null)
		{
			target.position = pos;
			Vector3 after = target.localPosition;
			after.x = Mathf.Round(after.x);
			after.y = Mathf.Round(after.y);
			target.localPosition = after;
		}
		else
			target.position = pos;

	}

	/// <summary>
	/// Same as Move but in target's local space, always applied to the target field.
	/// </summary>
	private void LocalMove(Vector3 localDelta)
	{
		Vector3 localPos = target.localPosition + localDelta;
		
		if (mPanel != null)
		{
			target.localPosition = localPos;
			Vector3 after = target.localPosition;
			after.x = Mathf.Round(after.x);
			after.y = Mathf.Round(after.y);
			target.localPosition = after;
		}
		else
			target.localPosition = localPos;
		
		
		mMoved = true;
	}

	/// <summary>
	/// Returns worldPos relative to target's position, in world axes.
	/// </summary>
	static private Vector3 GetReferencePositionToObject(Vector3 worldPos, Transform target)
	{
		Vector3 relative_position = ( worldPos - target.position );
		Vector3 reference_position = relative_position;
		
		return reference_position;
	}

	/// <summary>
	/// Sends the tapped point, in target's local x and y, to onClickEvt subscribers.
	/// </summary>
	void OnClick ()
	{
		UICamera.Raycast(UICamera.currentTouch.pos);
		Vector3 current = target.InverseTransformPoint(UICamera.lastHit.point);
		if(us!=null)
		{
			us(current.x, current.y);
		}
		
	}


	void LateUpdate()
	{
		// Runs every frame, not only during gestures, so the object is kept in bounds at all
		// times.
		Vector2 totalOffset = CalculateConstrainOffset();

		if (totalOffset != Vector2.zero)
		{
			Move(totalOffset, this.transform);
		}
		
		if(mMoved)
		{
			if(ur!=null)
			{
				// One notification per frame however many moves happened, carrying target's x
				// scale and this object's world x and y.
				ur(target.localScale.x, transform.position.x, transform.position.y);
			}
			mMoved = false;

		}
	}

	void OnDragObjectDragged ()
	{
		// Marks the object as moved so the next LateUpdate raises onScaleEvt.
		mMoved = true;
	}
}
