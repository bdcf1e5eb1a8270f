/*
 * Shifts this object opposite to the target's x and y movement, scaled per axis, checking each
 * LateUpdate from 0.2 seconds after Start. It keeps its original local z and, after each move,
 * sends _MoveCallFunction to _MoveCallTarget without requiring a receiver.
 */
using UnityEngine;

public class UpdateWorldPosByTarget : MonoBehaviour {
	public Transform _Target = null;
	
	public float _OffestSpeedX = 1f;
	
	public float _OffestSpeedY = 1f;
	
	public GameObject _MoveCallTarget = null;
	
	public string _MoveCallFunction = null;
	
	private Vector3 _OldPos;
	
	private Vector3 _TargetCurrPos;	
	
	private Vector3 _MyPos;
	
	private Vector3 _MyLocalePos;
	
	private Vector3 _MyLocalePosNew;
	
	private Transform _Trans = null;
	void Awake()
	{
		_Intance = this;
	}
	private static UpdateWorldPosByTarget _Intance;
	public static UpdateWorldPosByTarget Intance
	{
		get {return _Intance;}
	}
	// Use this for initialization
	void Start () 
	{
		// UpdatePosByTarget may call Start itself, so this guard keeps the setup to one run.
		if(isStart)
		{
			return;
		}
		_Trans = transform;			
			
		if(_Target != null)
		{
			_OldPos = _Target.position;
		}
		
		_MyPos = _Trans.position;
		_MyLocalePos = _Trans.localPosition;
		isStart = true;
		Invoke("BeginUpdate",0.2f);
	}
	
	void BeginUpdate()
	{
		beginUpdate = true;
	}
	private bool isStart = false;
	private bool beginUpdate = false;
	
	void LateUpdate()
	{
		if(!beginUpdate)
		{
			return;
		}
		UpdatePosByTarget();
	}
	
	public void UpdatePosByTarget()
	{
		
		if(_Target == null)
		{
			return ;
		}
		if(_OldPos.x == _Target.position.x && _OldPos.y == _Target.position.y)
		{
			return;
		}
		
		_TargetCurrPos = _Target.position;
		
		float targetOffestX = _TargetCurrPos.x - _OldPos.x;
		
		float targetOffestY = _TargetCurrPos.y - _OldPos.y;
		
		// A target move of +2 in x with _OffestSpeedX 0.5 moves this object by -1.
		_MyPos.x -= targetOffestX * _OffestSpeedX;
		
		_MyPos.y -= targetOffestY * _OffestSpeedY;
		
		if(!isStart)
		{
			Start();
		}
		
		_Trans.position = _MyPos;
		
		_MyLocalePosNew = _Trans.localPosition;
		
		_MyLocalePosNew.z = _MyLocalePos.z;
		
		// Writing the world position can change local z, so the local z saved in Start is put
		// back.
		_Trans.localPosition = _MyLocalePosNew;
		
		_OldPos = _TargetCurrPos;
		
		if(_MoveCallTarget != null)
		{
			_MoveCallTarget.SendMessage(_MoveCallFunction,SendMessageOptions.DontRequireReceiver);
		}
	}
}
