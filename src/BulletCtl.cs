/*
 * Flies one bullet effect from a spawn point to a target player along one of several path shapes
 * read from a bullet table row, applies buffers on hit, and can spawn follow-up bullets. BulletRun
 * is the entry point: it sorts the targets, loads the row's fields, gathers buffers, places the
 * transform and calls InitRunType, which fills the per-shape path state. Update then advances the
 * chosen motion each frame, scaled by the battle's play speed. When the motion finishes or the run
 * time runs out, EndRun hits the target, spawns any next bullets and starts an end wait, after
 * which the object is deactivated or, for the plane path, flies back. The init methods write
 * shared fields such as _StartPos, _MaxHeightVector, _ParabolaA and _Angle, and the per-frame
 * methods read them, so initialisation must come before Update.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// Each instance flies one bullet at a time; its fields are shared between the init methods reached
/// from BulletRun and the per-frame motion methods reached from Update.
/// </summary>
public class BulletCtl :MonoBehaviour {
	#region 新战斗系统
	/// <summary>
	/// Filled on first use by the Resource property from the same GameObject.
	/// </summary>
	public ResourceMgr _ResourceMgr;
	public Vector3 _EndPos;
	/// <summary>
	/// Filled on first use by the BulletCreateCtrl property from the same GameObject.
	/// </summary>
	public BulletCreateCtl _BulletCreateCtl;
	/// <summary>
	/// In degrees. InitPlaneLineMotion uses its tangent to set the horizontal part of the climb,
	/// with zero meaning no horizontal offset; GetRandomVectorByTarget uses it as the centre of a
	/// ±10 degree spread.
	/// </summary>
	public float _FlyAngle;

	public  const int _BuffeCountMax = 2;
	/// <summary>
	/// 子弹运动类型
	/// </summary>
	private EBulletRunType _RunType;
	/// <summary>
	/// 是否在运动，true为在运动，false为结束
	/// </summary>
	private bool _Working;

	/// <summary>
	/// 子弹速度
	/// </summary>
	public float _BulletSpeed = 200f;

	/// <summary>
	/// 子弹顶点速度减速　万分比
	/// </summary>
	public float _TopReduceSpeed = 6000f;

	/// <summary>
	/// 子弹路径在目标点半径停止
	/// </summary>
	public float _StopRadiusByTarget = 100f;

	/// <summary>
	/// 抛物子弹高度
	/// </summary>
	public float _TopHeight = 3000f;

	/// <summary>
	/// Speed for the current frame, picked by each motion method from _BulletSpeed and read by
	/// LinearmotionRun. The reduction is in ten-thousandths, e.g. 200 with 6000 gives 200 * (1 -
	/// 0.6) = 80.
	/// </summary>
	private float _CurrBulletSpeed = 200f;

	/// <summary>
	/// Final hit point, picked once in InitRunType at a random spot near the target.
	/// </summary>
	private Vector3 _CurrTargetPos = Vector3.zero;
	/// <summary>
	/// Waypoint of the current leg for the broken-line and plane paths; it switches to the next
	/// point when a leg ends.
	/// </summary>
	private Vector3 _TargetPos = Vector3.zero;
	private Vector3 _CurrPos = Vector3.zero;
	
	/// <summary>
	/// Starts at -1 in BulletRun, so the first GetNextPlayer call returns index 0, the lowest
	/// target after sorting.
	/// </summary>
	private int _CurrIndex = 0; //当前第几个目标　如果两个以上　依次创建，播放下一个创建
	/// <summary>
	/// Sorted in place by ascending y in BulletRun; LinearPlaneLineMotion sets it to null once it
	/// has spawned the next bullets.
	/// </summary>
	private PlayerCtl[] _TargetList = null;
	private PlayerCtl _CurrTarget = null;
	/// <summary>
	/// Holds at most one entry per BufferId because AddBuffer skips ids already present; cleared at
	/// the start of each BulletRun.
	/// </summary>
	private List<BufferParams> _BufferList = new List<BufferParams>(); //buffer列表

	/// <summary>
	/// Position in an unrotated frame where the horizontal paths run along the x axis;
	/// RotationCurrVector turns it about _StartPos by _Angle to get the world position.
	/// </summary>
	private Vector3 _CurrPosNoRotation = Vector3.zero;
	/// <summary>
	/// Leg end in the same unrotated frame: the start shifted along x by the planar distance to the
	/// target.
	/// </summary>
	private Vector3 _TargetPosNoRotation = Vector3.zero;

	public int _BulletId = 0;
	/// <summary>
	/// 子弹绘制
	/// </summary>
	private Transform _Trans;

	/// <summary>
	/// 抛物线方向　值为1 ,-1
	/// </summary>
	private float _ParabolaDir = 1;

	/// <summary>
	/// Coefficient a in y = a * (x - h)^2 + k, with (h, k) taken from _MaxHeightVector in the
	/// unrotated frame.
	/// </summary>
	private float _ParabolaA = 0f;
	/// <summary>
	/// Coefficient of the depth curve: z as a parabola over planar distance travelled from
	/// _InitBeginPos.
	/// </summary>
	private float _ParabolaZA = 0f;
	/// <summary>
	/// Vertex of the parabola, or turning point of the broken-line paths.
	/// </summary>
	private Vector3 _MaxHeightVector = Vector3.zero;
	/// <summary>
	/// End of the plane path's climb and the point the plane returns to before landing.
	/// </summary>
	private Vector3 _FlyChangePos = Vector3.zero;
	/// <summary>
	/// Degrees by which the unrotated path is turned about _StartPos to face the target.
	/// </summary>
	private float _Angle = 0f;
	private Vector3 _StartPos = Vector3.zero;
	private Vector3 _VRotation = Vector3.zero;
	/// <summary>
	/// Position where the current path began; the depth curve and the plane landing are measured
	/// from it.
	/// </summary>
	private Vector3 _InitBeginPos = Vector3.zero;
	/// <summary>
	/// Sub-state of the plane paths, plus EndWaiting, which Update handles before any motion.
	/// </summary>
	private EBulletRunState _RunState = EBulletRunState.None;
	/// <summary>
	/// Top before the path's turning point, Bottom after it; it drives speed reduction and the
	/// clamping done after the turn.
	/// </summary>
	private EBulletRunDir _RunDir = EBulletRunDir.None;
	
	private int _NextBulletMinCount;
	private float _NextBulletInterval;
	/// <summary>
	/// Empty, "0" and "-1" all mean no follow-up bullet.
	/// </summary>
	private string _NextBullets;
	private float _Rotation = 0f;
	/// <summary>
	/// Counts down in Update; once it goes negative the flight ends through EndRun(false), with no
	/// hit.
	/// </summary>
	private float _RunTime = 0f;
	/// <summary>
	/// Delay after the flight ends before the object is deactivated or, for the plane path, flies
	/// back.
	/// </summary>
	private float _EndWaitTime = 0f;
	private EPlayerPosDir _PosDir = EPlayerPosDir.None;
	/// <summary>
	/// Resource items are hidden in BulletRun and shown on the first Update frame.
	/// </summary>
	private bool _ResItemDisplay = false;
	private int _NextAttackMode = 0;
	private bool _BeginCreateNext = false;
	/// <summary>
	/// Cleared once x has been clamped to the target, so x stays pinned for the rest of the arc.
	/// </summary>
	private bool _OffestX = true;
	/// <summary>
	/// Scale change per second. For example, (_MinScale 0.5 - 1) / _ScaleTime 0.1 = -5 per second.
	/// </summary>
	private float _Scale = 0.002f;

	public float _MaxScale = 1.5f;
	public float _MinScale = 0.5f;
	public float _ScaleTime = 0.1f; //0~1秒设置变化值
	public float _BeginScale = 1f;
	#endregion
	#region Unity框架方法
	/// <summary>
	/// BulletRun also fills _Trans when it is null, because it can run before Start.
	/// </summary>
	private void Start() {
		_Trans = transform;
	}
	private void Update(){
		// Scaling by PlaySpeed keeps the bullet in step with a sped-up or slowed battle.
		float deltaTime = Time.deltaTime*BattleSceneCtl.Instance.PlaySpeed;
		// After EndRun, motion stops and only the wait timer runs; the return skips the motion
		// step.
		if (_RunState == EBulletRunState.EndWaiting) {
				_EndWaitTime -= deltaTime;
				if (_EndWaitTime <= 0) {
				// The plane path turns back toward its climb point after the wait instead of being
				// deactivated.
				if (_RunType == EBulletRunType.PlaneLineMotion) {
					_RunState = EBulletRunState.FlyBack;
				} else {
					Working = false;
				}
				// The straight plane path skips NextAttack because it hit nothing itself; it only
				// spawned bullets.
				if (_RunType != EBulletRunType.LinearPlaneLineMotion) {
					NextAttack();
				}
				}
				return;
		}
		// Run time is used up: no hit is applied, but next bullets are still spawned and the end
		// wait begins.
		if (_RunTime < 0) {
			EndRun(false);
			return;
		}

		// Each motion method returns true while the bullet is still moving.
		switch (_RunType) {
		case EBulletRunType.LinearMotion:
			_Working = Linearmotion (deltaTime);
			break;
		case EBulletRunType.HorizontalParabolaMotion:
			_Working = HorizontalParabolaMotion (deltaTime);
			break;
		case EBulletRunType.HorizontalBrokenLineMotion:
			_Working = HorizontalBrokenLineMotion (deltaTime);
			break;
		case EBulletRunType.ParabolaMotion:
			_Working = ParabolaMotion (deltaTime);
			break;
		case EBulletRunType.BrokenLineMotion:
			_Working = BrokenLineMotion (deltaTime);
			break;
		case EBulletRunType.PlaneLineMotion:
			_Working = PlaneLineMotion (deltaTime);
			break;
		case EBulletRunType.LinearPlaneLineMotion:
			_Working = LinearPlaneLineMotion (deltaTime);
			break;
		}
		_RunTime -= deltaTime;
		// This runs after the first motion step, so the items appear at the moved position.
		if (!_ResItemDisplay) {
			Resource.SetResAllItemsActive( true);
			Resource.PlayParticle();
			_ResItemDisplay = true;
		}
		if (_Working) {
			return;
		}
		// Plane paths apply their hit earlier, in PlaneLineMotionFlyTarget, so when they finish
		// they are only deactivated.
		if (_RunType != EBulletRunType.PlaneLineMotion && _RunType != EBulletRunType.LinearPlaneLineMotion) {
			EndRun ();
		} else {
			Working = false;
		}
	}
	//end碰撞层启用
	private void EndRun (bool isAttack = true) {
		if(isAttack)Attack (_CurrTarget);
		if (!string.IsNullOrEmpty(_NextBullets) && _NextBullets!="0" && _NextBullets!="-1" ) {
			//创建下一个对象
			BulletCreateCtrl.CreateBullet(_PosDir,_NextBulletMinCount,_NextBulletInterval,_NextBullets,new PlayerCtl[]{_CurrTarget},_NextAttackMode, false, 0);
		}
		// From the next frame on, Update counts down _EndWaitTime instead of moving the bullet.
		_RunState = EBulletRunState.EndWaiting;
	}
	private void CreateNextBullet() {
		if (!string.IsNullOrEmpty(_NextBullets) && _NextBullets!="0" && _NextBullets!="-1" ) {
			//创建下一个对象
			BulletCreateCtrl.CreateBullet(_PosDir,_NextBulletMinCount,_NextBulletInterval,_NextBullets,_TargetList,_NextAttackMode, false, 0);
		}
	}
	
	/// <summary>
	/// 攻击下一个敌人
	/// </summary>
	private void NextAttack() {
		if (_BulletSpeed <= 6f || _CurrTarget == null)
			return;
		//攻击目标处理
		AttackTargetProcess();
		if (BattleSceneCtl.Instance.CheckAttackEnd()) {
			BattleSceneCtl.Instance.BeginAttack();
		}
	}

	/// <summary>
	/// 攻击目标处理
	/// </summary>
	private void AttackTargetProcess() {
		if (!BattleSceneCtl.Instance.CheckTargetAttackEnd(_CurrTarget))
			return;

		if (_CurrTarget.CurrFightChange.attChange == null)
			return;
		S2CFightMemberAttribChange attChange = null;
		BattleSceneCtl.Instance.SetAttributeValueChange(_CurrTarget.CurrFightChange.attChange, _CurrTarget);
		BattleSceneCtl.Instance.ProcessAddBufferByPos(_CurrTarget, _CurrTarget.CurrFightChange.newBuffer, _CurrTarget.CurrFightChange.attChange);
		BattleSceneCtl.Instance.ProcessRemoveBufferByPos(_CurrTarget, _CurrTarget.CurrFightChange.oldBuffer);
	}

	/// <summary>
	/// Raises the point by the fight-number height, projects it to the screen with the 3D camera,
	/// then back into the world with the UI camera. Screen depth is set to minus the UI camera's z,
	/// e.g. a camera at z = -10 gives depth 10.
	/// </summary>
	public Vector3 Pos3DToUIPos (Vector3 pos) {
		pos.y += BattleSceneCtl.Instance._FightNumHight;
		Vector3 viewpos = BattleSceneCtl.Instance.Camera3D.WorldToScreenPoint(pos);
		viewpos.z = -(BattleSceneCtl.Instance.CameraUI.transform.position.z);
		viewpos = BattleSceneCtl.Instance.CameraUI.ScreenToWorldPoint(viewpos);
		return viewpos;
	}

	private BulletCreateCtl BulletCreateCtrl {
		get {
			if (_BulletCreateCtl == null) {
				_BulletCreateCtl = GetComponent <BulletCreateCtl>();
			}
			return _BulletCreateCtl;
		}
	}

	/// <summary>
	/// 攻击下一个敌人
	/// </summary>
	private PlayerCtl GetNextPlayer() {
		_CurrIndex += 1;
		if (_TargetList == null || _TargetList.Length == 0 || _CurrIndex >= _TargetList.Length)
			return null;
		return _TargetList[_CurrIndex];
	}

	/// <summary>
	/// 攻击玩家
	/// </summary>
	private void Attack(PlayerCtl player) {
		if (player == null) {
			return;
		}
		ExlRow line = null;
		BufferParams buf = null;
		for (int i = 0; i < _BufferList.Count; i ++) {
			buf = _BufferList[i];
			if (buf.BufferId < 1)
				continue;
			line = ExlDataMgr.Buffers.GetRowById(buf.BufferId);
			if (line != null && line.GetRowField(ExlField_Buffers.EffectType).ToString() == "1") {
				buf.BufferParams2 = (_CurrTargetPos.x - _CurrTarget.transform.position.x).ToString();
				buf.BufferParams3 = (_CurrTargetPos.y - _CurrTarget.transform.position.y).ToString();
			}
			player.BufferCtrl.AddBuffer(buf.BufferId, buf.BufferParams1, buf.BufferParams2, buf.BufferParams3);
		}
		if (player.Pos >= 0 && player.Pos <= 3) {
			BattleSceneCtl.Instance._LeftBottomPlayer[0].HitColor();
		} else if (player.Pos >= 10 && player.Pos <= 13) {
			BattleSceneCtl.Instance._RightTopPlayer[0].HitColor();
		} else {
			player.HitColor();
		}
	}

	/// <summary>
	/// 直线运动
	/// </summary>
	/// <param name="deltaTime">Delta time.</param>
	private bool Linearmotion(float deltaTime) {
		return Linearmotion(deltaTime, _InitBeginPos , _CurrTargetPos);
	}

	/// <summary>
	/// 绕起点坐标变化目标坐标（二维）
	/// </summary>
	/// <returns>The current vector.</returns>
	/// <param name="startVect">Start vect.</param>
	/// <param name="currVect">Curr vect.</param>
	/// <param name="angle">Angle.</param>
	private Vector3 RotationCurrVector(Vector3 startVect, Vector3 currVect, float angle) {
		float cos = Mathf.Cos(angle * Mathf.Deg2Rad);
		float sin = Mathf.Sin(angle * Mathf.Deg2Rad);
		Vector3 vect = currVect;
		vect.x = startVect.x + ((currVect.x - startVect.x) * cos - (currVect.y - startVect.y) * sin);
		vect.y = startVect.y + ((currVect.x - startVect.x) * sin + (currVect.y - startVect.y) * cos);
		return vect;
	}
	/// <summary>
	/// Vertex form of the parabola. For example, a = -0.01 and vertex (100,100) give y = 0 at x = 0
	/// and at x = 200.
	/// </summary>
	private float GetParabolaMotionY(float x) {
		return _ParabolaA * ((x - _MaxHeightVector.x) * (x - _MaxHeightVector.x)) + _MaxHeightVector.y;
	}
	/// <summary>
	/// Returns the current z when no distance has been travelled yet. Otherwise the curve bottoms
	/// out at the vertex z halfway along and comes back to the start z at the full distance.
	/// </summary>
	private float GetParabolaMotionZ(Vector3 currPos) {
		float dis = FMath.GetDis2DXY(_InitBeginPos, currPos);
		if (dis == 0)
			return currPos.z;
		float xx = FMath.GetDis2DXY(_InitBeginPos, _MaxHeightVector);
		return _ParabolaZA * ((dis - xx) * (dis - xx)) + _MaxHeightVector.z;
	}
	//--------------------
	/// <summary>
	/// 水平抛物线运动
	/// </summary>
	/// <returns><c>true</c>, if parabola motion was horizontaled, <c>false</c> otherwise.</returns>
	/// <param name="deltaTime">Delta time.</param>
	private bool HorizontalParabolaMotion(float deltaTime) {
		float dirRotation = 1;	//抛物线方向
		//XZ轴绕起点进行旋转

		if (_StartPos.x > _CurrTargetPos.x) {
			dirRotation = -1;
		}

		// The climbing half runs at reduced speed.
		if (_RunDir == EBulletRunDir.Top) {
			_CurrBulletSpeed = _BulletSpeed * (1 - _TopReduceSpeed / 10000f);
		} else {
			_CurrBulletSpeed = _BulletSpeed;
		}

		_CurrPosNoRotation.x += dirRotation * _CurrBulletSpeed * deltaTime;
		float oldY = _CurrPosNoRotation.y;
		_CurrPosNoRotation.y = GetParabolaMotionY(_CurrPosNoRotation.x);
		float chaY = _CurrPosNoRotation.y - oldY;
		// With a > 0 the vertex is the lowest point, so y starts rising once it is passed; with a
		// <= 0 the vertex is the highest point and y starts falling.
		if (_ParabolaA > 0) {
			if (chaY > 0) {
				if (_RunDir == EBulletRunDir.Top) {
					_RunDir = EBulletRunDir.Bottom;
					// After the turn, the scale moves toward _MinScale over _ScaleTime.
					_Scale = (_MinScale - Resource.GetCurrScale()) / _ScaleTime;
				}
			}
			if (_RunDir == EBulletRunDir.Bottom) {
				if (_CurrPosNoRotation.y > _TargetPosNoRotation.y) {
					_CurrPosNoRotation.y = _TargetPosNoRotation.y;
				}
			}
		} else {
			if (chaY < 0) {
				if (_RunDir == EBulletRunDir.Top) {
					_RunDir = EBulletRunDir.Bottom;
					_Scale = (_MinScale - Resource.GetCurrScale()) / _ScaleTime;
				}
			}
			if (_RunDir == EBulletRunDir.Bottom) {
				if (_CurrPosNoRotation.y < _TargetPosNoRotation.y) {
					_CurrPosNoRotation.y = _TargetPosNoRotation.y;
				}
			}
		}
		
		_CurrPos = _CurrPosNoRotation;

		_CurrPos = RotationCurrVector(_StartPos, _CurrPosNoRotation, _Angle);
		float currEndScale = Resource.GetCurrScale();
		currEndScale += deltaTime * _Scale;
		SetScale(currEndScale);

		// The check compares rotated x with world x; once it has hit, _OffestX keeps x fixed on
		// later frames.
		if (dirRotation >= 0 && _CurrPos.x > _CurrTargetPos.x || dirRotation < 0 && _CurrPos.x < _CurrTargetPos.x || _OffestX == false) {
			_CurrPos.x = _CurrTargetPos.x;
			_OffestX = false;
		}
		// Depth is interpolated from the XY progress between the initial position and the hit
		// point.
		_CurrPos.z = _InitBeginPos.z + FMath.GetZByXY(_InitBeginPos , _CurrTargetPos , _CurrPos);

	
		SetRotation(_CurrPos);

		int dirZ = 1;
		if (_CurrTargetPos.z < _InitBeginPos.z) {
			dirZ = -1;
		}
		if (dirZ < 0 && _CurrPos.z < _CurrTargetPos.z || dirZ > 0 && _CurrPos.z > _CurrTargetPos.z) {
			_CurrPos.z = _CurrTargetPos.z;
		}
		_Trans.position = _CurrPos;
		// Exact equality works because both values were clamped to the exact target values above.
		if (_CurrPos.x == _CurrTargetPos.x && _CurrPosNoRotation.y == _TargetPosNoRotation.y) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// 抛物线运动
	/// </summary>
	private bool ParabolaMotion(float deltaTime) {
		if (_RunDir == EBulletRunDir.Top) {
			_CurrBulletSpeed = _BulletSpeed * (1 - _TopReduceSpeed / 10000f);
		} else {
			_CurrBulletSpeed = _BulletSpeed;
		}
		
		_CurrPos = LinearmotionRun(deltaTime, _CurrTargetPos);
  
		// The cast to long truncates toward zero to three decimals, e.g. -2.71839 becomes -2.718.
		_CurrPos.z = (long)(GetParabolaMotionZ(_CurrPos) * 1000f)/ 1000f;
		float chaZ = _CurrPos.z - _Trans.position.z;
		// Keeps z from going past the vertex depth.
		if (_CurrPos.z < _MaxHeightVector.z) {
			_CurrPos.z = _MaxHeightVector.z;
		}
		if (chaZ >= 0) {
			if (_RunDir == EBulletRunDir.Top) {
				_RunDir = EBulletRunDir.Bottom;
				_Scale = (_MinScale - Resource.GetCurrScale()) / _ScaleTime;
			}
			if (_RunDir == EBulletRunDir.Bottom) {
				if (_CurrTargetPos.z - _CurrPos.z < 0.05f || _Trans.position.z == _CurrPos.z) {
					_CurrPos.z = _CurrTargetPos.z;
				}
			}
		}
		float currEndScale = Resource.GetCurrScale();
		currEndScale += deltaTime * _Scale;

		SetRotation(_CurrPos);
		_Trans.position = _CurrPos;
		if (_CurrPos.x == _CurrTargetPos.x && _CurrPos.y == _CurrTargetPos.y &&  _CurrPos.z == _CurrTargetPos.z) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// 初使化水平抛物线
	/// </summary>
	/// <param name="parabolaDir">Parabola dir.</param>
	/// <param name="currVect">Curr vect.</param>
	/// <param name="targetVect">Target vect.</param>
	private bool InitHorizontalParabolaMotion(float parabolaDir, Vector3 currVect, Vector3 targetVect) {
		currVect.z = _Trans.position.z;
		targetVect.z = _Trans.position.z;
		float dis = FMath.GetDis2DXY(currVect, targetVect);
		if (dis == 0) {
			return false;
		}

		_MaxHeightVector.y = currVect.y + parabolaDir * _TopHeight;
		float disX = targetVect.x - currVect.x;
		_TargetPosNoRotation = currVect;
		if (disX > 0) {
			_MaxHeightVector.x = currVect.x + dis / 2;
			_TargetPosNoRotation.x += dis;
		} else if (disX < 0) {
			_MaxHeightVector.x = currVect.x - dis / 2;
			_TargetPosNoRotation.x -= dis;
		}
		_ParabolaA = (currVect.y - _MaxHeightVector.y) / ( (currVect.x - _MaxHeightVector.x) * (currVect.x - _MaxHeightVector.x));
		_Angle = FMath.GetAngleXY(currVect, targetVect);
		// Going left, the direction angle points the other way, so 180 is taken off to keep the
		// rotated path going from start to target.
		if (disX < 0) {
			_Angle -= 180f;
		}
		_StartPos = _Trans.position;
		_CurrPosNoRotation = _Trans.position;
		_RunDir = EBulletRunDir.Top;
		_OffestX = true;
		return true;
	}
	/// <summary>
	/// 初使化抛物线
	/// </summary>
	/// <param name="currVect">Curr vect.</param>
	/// <param name="targetVect">Target vect.</param>
	private bool InitParabolaMotion(Vector3 currVect, Vector3 targetVect) {
		float dis = FMath.GetDis2DXY(currVect, targetVect);
		if (dis == 0) {
			return false;
		}
		_MaxHeightVector.z = currVect.z - _TopHeight;
		_MaxHeightVector.x = currVect.x + (targetVect.x - currVect.x) / 2;
		_MaxHeightVector.y = currVect.y + (targetVect.y - currVect.y) / 2;
		_ParabolaZA = _TopHeight / (dis * dis / 4);
		_StartPos = _Trans.position;
		_RunDir = EBulletRunDir.Top;
		_OffestX = true;
		return true;
	}

	/// <summary>
	/// 水平折线运动
	/// </summary>
	/// <param name="deltaTime">Delta time.</param>
	private bool HorizontalBrokenLineMotion(float deltaTime) {
		float dis = FMath.GetDis2DXY(_CurrPosNoRotation , _TargetPos);
		if (dis == 0) {
			return false;
		}
		if (_RunDir == EBulletRunDir.Bottom) {
			_CurrBulletSpeed = _BulletSpeed * (1 - _TopReduceSpeed / 10000f);
		} else {
			_CurrBulletSpeed = _BulletSpeed;
		}
		float dt = _CurrBulletSpeed * deltaTime;
		
		// The sign of each axis is taken before the step, so the overshoot checks below know which
		// side the target is on.
		float x = _TargetPos.x - _CurrPosNoRotation.x;
		float y = _TargetPos.y - _CurrPosNoRotation.y;
		// Steps along the unit direction to the waypoint by speed * deltaTime.
		_CurrPosNoRotation.x += (_TargetPos.x - _CurrPosNoRotation.x) / dis * dt;
		_CurrPosNoRotation.y += (_TargetPos.y - _CurrPosNoRotation.y) / dis * dt;

		if (x >= 0 && _CurrPosNoRotation.x > _TargetPos.x || x < 0 && _CurrPosNoRotation.x < _TargetPos.x) {
			_CurrPosNoRotation.x = _TargetPos.x;
		}
		if (y >= 0 && _CurrPosNoRotation.y > _TargetPos.y || y < 0 && _CurrPosNoRotation.y < _TargetPos.y) {
			_CurrPosNoRotation.y = _TargetPos.y;
		}
		_CurrPos = RotationCurrVector(_StartPos, _CurrPosNoRotation, _Angle);
		

		SetRotation(_CurrPos);
		//缩放
		float currEndScale = Resource.GetCurrScale();
		currEndScale += deltaTime * _Scale;
		SetScale(currEndScale);
		//添加Z轴偏移量
		_CurrPos.z = _InitBeginPos.z + FMath.GetZByXY(_InitBeginPos , _TargetPos , _CurrPos);

		int dirZ = 1;
		if (_TargetPos.z < _InitBeginPos.z) {
			dirZ = -1;
		}
		
		if (dirZ < 0 && _CurrPos.z < _TargetPos.z || dirZ > 0 && _CurrPos.z > _TargetPos.z) {
			_CurrPos.z = _TargetPos.z;
		}
		_Trans.position = _CurrPos;
		// At the end of the first leg the waypoint switches to the leg end and the scale starts
		// moving toward _MinScale.
		if (_CurrPosNoRotation.x == _TargetPos.x && _CurrPosNoRotation.y == _TargetPos.y) {
			if (_RunDir == EBulletRunDir.Top) {
				_RunDir = EBulletRunDir.Bottom;
				_TargetPos = _TargetPosNoRotation;
				_Scale = (_MinScale - Resource.GetCurrScale()) / _ScaleTime;
			} else {
				return false;
			}
		}

		return true;
	}
	/// <summary>
	/// 初使化水平折线
	/// </summary>
	/// <param name="currVect">Curr vect.</param>
	/// <param name="targetVect">Target vect.</param>
	private bool InitHorizontalBrokenLineMotion(Vector3 currVect, Vector3 targetVect) {
		float dis = FMath.GetDis2DXY(currVect, targetVect);
		if (dis == 0) {
			return false;
		}
		_MaxHeightVector.y = currVect.y + _TopHeight;
		float disX = targetVect.x - currVect.x;
		_TargetPosNoRotation = currVect;
		if (disX > 0) {
			_MaxHeightVector.x = currVect.x + _TopHeight;
			// _TargetPosNoRotation is shifted from the start point, as in the parabola init.
			_TargetPosNoRotation.x += dis;
		} else if (disX < 0) {
			_MaxHeightVector.x = currVect.x - _TopHeight;
			_TargetPosNoRotation.x -= dis;
		}
		_Angle = FMath.GetAngleXY(currVect, targetVect);
		
		if (disX < 0) {
			_Angle -= 180f;
		}
		
		_StartPos = _Trans.position;
		_CurrPosNoRotation = _Trans.position;
		_RunDir = EBulletRunDir.Top;
		_TargetPos = _MaxHeightVector;
		return true;
	}
	/// <summary>
	/// 折线运动
	/// </summary>
	private bool BrokenLineMotion(float deltaTime) {

		if (_RunDir == EBulletRunDir.Top) {
			_CurrBulletSpeed = _BulletSpeed * (1 - _TopReduceSpeed / 10000f);
		} else {
			_CurrBulletSpeed = _BulletSpeed;
		}

		_CurrPos = LinearmotionRun(deltaTime, _TargetPos);
		float currEndScale = Resource.GetCurrScale();
		currEndScale += deltaTime * _Scale;
		SetScale(currEndScale);
		float dirRotation = 1;	//抛物线方向

		if (_RunDir == EBulletRunDir.Top) {
			dirRotation = -1;
		}

		
		_CurrPos.z = _StartPos.z + FMath.GetZByXY(_StartPos , _TargetPos , _CurrPos);

		// Stops z going past the waypoint's depth; the direction of the check depends on which leg
		// is active.
		if (_RunDir == EBulletRunDir.Top && _CurrPos.z < _TargetPos.z || _RunDir == EBulletRunDir.Bottom && _CurrPos.z > _TargetPos.z) {
			_CurrPos.z = _TargetPos.z;
		}
		SetRotation(_TargetPos);
		_Trans.position = _CurrPos;
		if (_CurrPos.x == _TargetPos.x && _CurrPos.y == _TargetPos.y) {
			if (_RunDir == EBulletRunDir.Top) {
				_RunDir = EBulletRunDir.Bottom;
				_TargetPos = _CurrTargetPos;
				_Scale = (_MinScale - Resource.GetCurrScale()) / _ScaleTime;
				_StartPos = _CurrPos;
			} else {
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// 初使化折线
	/// </summary>
	/// <param name="currVect">Curr vect.</param>
	/// <param name="targetVect">Target vect.</param>
	private bool InitBrokenLineMotion(Vector3 currVect, Vector3 targetVect) {
		_MaxHeightVector.z = currVect.z - _TopHeight;
		_MaxHeightVector.x = currVect.x + (targetVect.x - currVect.x) / 4;
		_MaxHeightVector.y = currVect.y + (targetVect.y - currVect.y) / 4;
		_StartPos = _Trans.position;
		_RunDir = EBulletRunDir.Top;
		_TargetPos = _MaxHeightVector;
		_Scale = (_MaxScale - _BeginScale) / _ScaleTime;
		return true;
	}
	/// <summary>
	/// The climb ends _TopHeight above the start in y, with x offset by _TopHeight /
	/// tan(_FlyAngle); for example, 100 at 45 degrees gives an x offset of 100. Which side x goes
	/// depends on whether the target lies above or below. Sets state Top, which begins the plane
	/// state machine.
	/// </summary>
	private bool InitPlaneLineMotion(Vector3 currVect, Vector3 targetVect) {
		float x = 0;
		if (_FlyAngle != 0) {
			x = _TopHeight / Mathf.Tan(_FlyAngle * Mathf.Deg2Rad);
		}
		_FlyChangePos.y = currVect.y + _TopHeight;
		
		float dis = targetVect.y - currVect.y;

		if (dis > 0) {
			_FlyChangePos.x = currVect.x + x;
			// Called without fixedRotation, so these vectors are used as world points to look at.
			SetRotation(new Vector3(0, 180, 0));
		} else if (dis < 0) {
			_FlyChangePos.x = currVect.x - x;
			SetRotation(new Vector3(0, 90, 0));
		}
		_TargetPosNoRotation = targetVect;
		
		_StartPos = _Trans.position;
		_CurrPosNoRotation = _Trans.position;
		_RunState = EBulletRunState.Top;
		_TargetPos = _FlyChangePos;
		return true;
	}
	/// <summary>
	/// Picks an intermediate point on the line to the target, at a random 20–39 percent of the x
	/// span (the integer Random.Range excludes 40). For example, disX 200 and 30 give 60 along x,
	/// with y moved in the same ratio. When disX is 0 it returns the current point without setting
	/// up an arc.
	/// </summary>
	private Vector3 InitPlaneChangeDir(float dir, Vector3 currVect, Vector3 targetVect) {

		float dis = FMath.GetDis2DXY(currVect, targetVect);
		if (dis == 0) {
			return targetVect;
		}
		float dt = UnityEngine.Random.Range(20,40);
		float disX = (targetVect.x - currVect.x);
		float dis2 = disX * dt / 100f;

		Vector3 target = currVect;
		if (disX == 0)
			return target;
		target.x += dis2;
		target.y += (targetVect.y - currVect.y) * dis2 / disX;

		bool flag = InitPlaneChangeDirParabola (dir,currVect,target);
		return target;
	}

	/// <summary>
	/// Sets _TopHeight to a random 1000–3900, so the vertex is offset by 10–39 percent of the
	/// distance, e.g. distance 200 and 2000 give 40. The vertex side follows the _ParabolaDir
	/// field: when it is non-negative, the vertex lies below the start.
	/// </summary>
	private bool InitPlaneChangeDirParabola(float dir, Vector3 currVect, Vector3 targetVect) {
		float dis = FMath.GetDis2DXY(currVect, targetVect);
		if (dis == 0) {
			return false;
		}

		_TopHeight = UnityEngine.Random.Range(10,40) * 100;
		float dismm = dis * _TopHeight / 10000;
		if ( _ParabolaDir >= 0) {
			_MaxHeightVector.y = currVect.y - dismm;
		} else {
			_MaxHeightVector.y = currVect.y + dismm;
		}
		
		float disX = targetVect.x - currVect.x;
		_TargetPosNoRotation = currVect;
		if (disX > 0) {
			_MaxHeightVector.x = currVect.x + dis / 2;
			_TargetPosNoRotation.x += dis;
		} else if (disX < 0) {
			_MaxHeightVector.x = currVect.x - dis / 2;
			_TargetPosNoRotation.x -= dis;
		}
		_ParabolaA = (currVect.y - _MaxHeightVector.y) / ( (currVect.x - _MaxHeightVector.x) * (currVect.x - _MaxHeightVector.x));
		_Angle = FMath.GetAngleXY(currVect, targetVect);
		if (disX < 0) {
			_Angle -= 180f;
		}
		_StartPos = _Trans.position;
		_CurrPosNoRotation = _Trans.position;
		_OffestX = true;
		_RunDir = EBulletRunDir.Top;
		return true;
	}

	/// <summary>
	/// 运动
	/// </summary>
	/// <param name="deltaTime">Delta time.</param>
	private Vector3 LinearmotionRun(float deltaTime , Vector3 target) {
		_CurrPos = _Trans.position;
		float dis = FMath.GetDis2DXY(_CurrPos , target);
		if (dis == 0) {
			return _CurrPos;
		}
		float dt = _CurrBulletSpeed * deltaTime;
		_CurrPos.x += (target.x - _CurrPos.x) / dis * dt;
		_CurrPos.y += (target.y - _CurrPos.y) / dis * dt;
		float x = target.x - _Trans.position.x;
		float y = target.y - _Trans.position.y;
		if (x >= 0 && _CurrPos.x > target.x || x < 0 && _CurrPos.x < target.x) {
			_CurrPos.x = target.x;
		}
		if (y >= 0 && _CurrPos.y > target.y || y < 0 && _CurrPos.y < target.y) {
			_CurrPos.y = target.y;
		}
		return _CurrPos;
	}
	/// <summary>
	/// Faces the target except during the plane climb and landing, which set fixed rotations. z
	/// comes from interpolating over XY; when z then differs from the transform's, it is also
	/// stepped by speed * deltaTime toward the target. Every axis is clamped, and the method
	/// finishes only when all three equal the target exactly.
	/// </summary>
	private bool Linearmotion(float deltaTime , Vector3 startPos , Vector3 target) {
		if (_RunState != EBulletRunState.Top && _RunState != EBulletRunState.FlyLanding) {
			SetRotation(target);
		}
		_CurrBulletSpeed = _BulletSpeed;
		_CurrPos = LinearmotionRun(deltaTime , target);
		float disZ = FMath.GetZByXY (startPos, target, _CurrPos);
		if (disZ != 0) {
			_CurrPos.z = startPos.z + FMath.GetZByXY (startPos, target, _CurrPos);
		}
		int dirZ = 1;
		if (target.z < startPos.z) {
			dirZ = -1;
		}
		if (_CurrPos.z != _Trans.position.z) {
			float dt = dirZ * _CurrBulletSpeed * deltaTime;
			_CurrPos.z += dt;
		}
		
		if (dirZ < 0 && _CurrPos.z < target.z || dirZ > 0 && _CurrPos.z > target.z) {
			_CurrPos.z = target.z;
		}
		_Trans.position = _CurrPos;
		if (_CurrPos.x == target.x && _CurrPos.y == target.y && _CurrPos.z == target.z) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Uses double the reduction, e.g. 200 with 3000 gives 200 * (1 - 0.6) = 80. Flies with a fixed
	/// tilted orientation, turned around y when above the target. After the climb, a positive
	/// _ParabolaDir goes through ChangeDir and a negative one arcs straight to the target, with
	/// _TopHeight a random 20–49 percent of the distance.
	/// </summary>
	private bool PlaneLineMotionTop(float deltaTime) {
		_CurrBulletSpeed = _BulletSpeed * (1 - ((_TopReduceSpeed + _TopReduceSpeed) / 10000));
		float currEndScale = Resource.GetCurrScale();
		currEndScale += deltaTime * _Scale;
		SetScale(currEndScale);
		bool boo = Linearmotion(deltaTime, _InitBeginPos , _FlyChangePos);
		Vector3 vecRotateion = new Vector3(310,339,338);
		if (_Trans.position.y > _CurrTargetPos.y) {
			vecRotateion.y = 180;
		}
		SetRotation(vecRotateion,true);
		if (!boo) {
			if (_ParabolaDir >= 0) {
				_TargetPos = InitPlaneChangeDir (-1 * _ParabolaDir, _Trans.position, _CurrTargetPos);
				_RunState = EBulletRunState.ChangeDir;
			} else {
				
				float dis = FMath.GetDis2DXY (_Trans.position, _CurrTargetPos);
				_TopHeight = dis * UnityEngine.Random.Range(20, 50) / 100;
				InitHorizontalParabolaMotion (_ParabolaDir, _Trans.position, _CurrTargetPos);
				_RunState = EBulletRunState.FlyTarget;
			}
		}
		return true;
	}
	/// <summary>
	/// Same arc stepping as HorizontalParabolaMotion but without scale or depth changes. The step
	/// speed is set here from _RunDir: reduced while Top, full after the turn.
	/// </summary>
	private bool PlaneLineMotionParabola(float deltaTime ,Vector3 targetPos) {
		float dirRotation = 1;	//抛物线方向
		//XZ轴绕起点进行旋转
		
		if (_StartPos.x > targetPos.x) {
			dirRotation = -1;
		}
		
		if (_RunDir == EBulletRunDir.Top) {
			_CurrBulletSpeed = _BulletSpeed * (1 - _TopReduceSpeed / 10000f);
		} else {
			_CurrBulletSpeed = _BulletSpeed;
		}

		_CurrPosNoRotation.x += dirRotation * _CurrBulletSpeed * deltaTime;
		float oldY = _CurrPosNoRotation.y;
		_CurrPosNoRotation.y = GetParabolaMotionY(_CurrPosNoRotation.x);
		float chaY = _CurrPosNoRotation.y - oldY;
		if (_ParabolaA > 0) {
			if (chaY > 0) {
				if (_RunDir == EBulletRunDir.Top) {
					_RunDir = EBulletRunDir.Bottom;
				}
			}
			if (_RunDir == EBulletRunDir.Bottom) {
				if (_CurrPosNoRotation.y > _TargetPosNoRotation.y) {
					_CurrPosNoRotation.y = _TargetPosNoRotation.y;
				}
			}
		} else {
			if (chaY < 0) {
				if (_RunDir == EBulletRunDir.Top) {
					_RunDir = EBulletRunDir.Bottom;
				}
			}
			if (_RunDir == EBulletRunDir.Bottom) {
				if (_CurrPosNoRotation.y < _TargetPosNoRotation.y) {
					_CurrPosNoRotation.y = _TargetPosNoRotation.y;
				}
			}
		}
		_CurrPos = RotationCurrVector(_StartPos, _CurrPosNoRotation, _Angle);
		
		
		if (dirRotation >= 0 && _CurrPos.x > targetPos.x || dirRotation < 0 && _CurrPos.x < targetPos.x || _OffestX == false) {
			_CurrPos.x = targetPos.x;
			_OffestX = false;
		}
		
		SetRotation(_CurrPos);
		_Trans.position = _CurrPos;
		if (_CurrPos.x == targetPos.x && _CurrPosNoRotation.y == _TargetPosNoRotation.y) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// This state is only entered when _ParabolaDir &gt;= 0; when the leg ends, the arc to the hit
	/// point starts.
	/// </summary>
	private bool PlaneLineMotionChange(float deltaTime) {
		_CurrBulletSpeed = _BulletSpeed * (1 - ((_TopReduceSpeed + 1500) / 10000));
		bool boo = PlaneLineMotionParabola(deltaTime, _TargetPos);
		if (!boo) {
			if (_ParabolaDir >= 0) {
				float dis = FMath.GetDis2DXY(_Trans.position, _CurrTargetPos);
				_TopHeight = dis * UnityEngine.Random.Range(20, 50) / 100;
				InitHorizontalParabolaMotion (_ParabolaDir, _Trans.position, _CurrTargetPos);
				_RunState = EBulletRunState.FlyTarget;
			}
		}
		return true;
	}



	/// <summary>
	/// Arcs to the hit point. On arrival it sets up the arc back to the climb point and hits
	/// through EndRun.
	/// </summary>
	private bool PlaneLineMotionFlyTarget(float deltaTime) {
		_CurrBulletSpeed = _BulletSpeed;
		bool boo = PlaneLineMotionParabola(deltaTime, _CurrTargetPos);
		if (!boo) {

			float dis = FMath.GetDis2DXY (_Trans.position, _FlyChangePos);
			_TopHeight = dis * UnityEngine.Random.Range(20, 50) / 100;
			// The return arc bends the opposite way. EndRun applies the hit and starts the end
			// wait, after which Update turns the state to FlyBack.
			InitHorizontalParabolaMotion (-1 * _ParabolaDir, _Trans.position, _FlyChangePos);

			EndRun();
		}
		return true;
	}
	/// <summary>
	/// Returns to the climb point, then switches to landing and starts shrinking toward _MinScale.
	/// </summary>
	private bool PlaneLineMotionFlyBack(float deltaTime) {
		_CurrBulletSpeed = _BulletSpeed;
		bool boo = PlaneLineMotionParabola(deltaTime, _FlyChangePos);
		if (!boo) {
			_RunState = EBulletRunState.FlyLanding;
			_Scale = (_MinScale - Resource.GetCurrScale()) / _ScaleTime;
		}
		return true;
	}
	
	
	/// <summary>
	/// Flies straight from the climb point back to the initial position. On arrival it sets the
	/// state to None and returns false, which Update turns into deactivation.
	/// </summary>
	private bool PlaneLineMotionFlyLanding(float deltaTime) {
		_CurrBulletSpeed = _BulletSpeed * (1 - _TopReduceSpeed / 10000f);
		if (_Rotation > 90 && _Rotation < 270) {
			SetRotation(new Vector3(0, 90, 0));
		} else {
			SetRotation(new Vector3(0, 180, 0));
		}
		bool boo = Linearmotion(deltaTime, _FlyChangePos , _InitBeginPos );
		if (!boo) {

			_RunState = EBulletRunState.None;
			return false;
		}
		return true;
	}
	/// <summary>
	/// State None also lands here, through the else branch. Only the landing result is passed on;
	/// every other state reports that the bullet is still moving.
	/// </summary>
	private bool PlaneLineMotion(float deltaTime) {

		if (_RunState == EBulletRunState.Top) {
			PlaneLineMotionTop(deltaTime);
		} else if (_RunState == EBulletRunState.ChangeDir) {
			PlaneLineMotionChange(deltaTime);
		} else if (_RunState == EBulletRunState.FlyTarget) {
			PlaneLineMotionFlyTarget(deltaTime);
		}else if (_RunState == EBulletRunState.FlyBack) {
			PlaneLineMotionFlyBack(deltaTime);
		}else {
			return PlaneLineMotionFlyLanding(deltaTime);
		}
		return true;
	}

	/// <summary>
	/// 线性飞机直飞轨迹
	/// </summary>
	private bool LinearPlaneLineMotion(float deltaTime) {

		bool boo = Linearmotion(deltaTime, _InitBeginPos, _EndPos);
		if (!boo) {
			_RunState = EBulletRunState.EndWaiting;
			return true;
		}
		float dis = _EndPos.y - _InitBeginPos.y;
		SetRotation (_VRotation,true);
		if (_TargetList == null)
			return true;
		bool isN = true;
		for (int i = 0; i < _TargetList.Length; i ++) {
			_CurrTarget = _TargetList[i];
			if (_CurrTarget == null)
				continue;
			if (dis > 0) {
				_StartPos = GetRandomToYVectorByTarget (_CurrTarget.transform.position, -1);
				if (_CurrPos.y > _StartPos.y) {
					CreateNextBullet();
					isN = false;
					break;
				}
			} else {
				_StartPos = GetRandomToYVectorByTarget (_CurrTarget.transform.position, 1);
			
				if (_CurrPos.y < _StartPos.y) {
					CreateNextBullet();
					isN = false;
					break;
				}
			}
		}

		if (!isN) {
			_TargetList = null;
		}
		return true;
	}

	//是否还有没攻击的目标
	public bool JudgeHaveTagetNoAttack() {
		if (_TargetList == null)
			return false;
		for (int i = 0; i < _TargetList.Length; i ++) {
			if (_TargetList[i] == null)
				continue;
			return true;
		}
		return false;
	}
	
	//是否包含这个目标
	public bool ContainTargetPlayer(PlayerCtl target) {
		if (target == null)
			return false;
		if (_TargetList == null)
			return false;
		for (int i = 0; i < _TargetList.Length; i ++) {
			if (_TargetList[i] == null)
				continue;
			if (target.Pos == _TargetList[i].Pos) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 设置缩放（超出最小最大范围时不处理）
	/// </summary>
	private void SetScale(float scale) {
		if (scale < _MinScale || scale > _MaxScale)
			return;
		Resource.SetScale(scale);
	}

	/// <summary>
	/// 设置朝向，fixedRotation为true时直接设置角度，否则朝向目标点
	/// </summary>
	private void SetRotation(Vector3 vrotation, bool fixedRotation = false) {
		if (fixedRotation) {
			_Trans.localEulerAngles = vrotation;
			return;
		}
		_Trans.LookAt(vrotation);
	}

	/// <summary>
	/// Filled on first use from the same GameObject.
	/// </summary>
	public ResourceMgr Resource {
		get {
			if (_ResourceMgr == null) {
				_ResourceMgr = GetComponent <ResourceMgr>();
			}
			return _ResourceMgr;
		}
	}

	/// <summary>
	/// 在目标碰撞范围内获取随机攻击坐标
	/// </summary>
	private Vector3 GetCurrAttackTargetPosByTarget(PlayerCtl player) {
		Vector3 pos = player.transform.position;
		pos.z -= BattleSceneCtl.Instance._DepthUnit;
		float halfWidth = player._ColliderWidth / 2f;
		float halfHeight = player._ColliderHeight / 2f;
		pos.x = UnityEngine.Random.Range(pos.x - halfWidth, pos.x + halfWidth);
		pos.y = UnityEngine.Random.Range(pos.y - halfHeight, pos.y + halfHeight);
		return pos;
	}

	/// <summary>
	/// 根据运动类型初使化
	/// </summary>
	private void InitRunType() {
		_RunState = EBulletRunState.None;
		_RunDir = EBulletRunDir.None;
		_InitBeginPos = _Trans.position;
		switch (_RunType) {
		case EBulletRunType.LinearMotion:
			_CurrTargetPos = GetCurrAttackTargetPosByTarget(_CurrTarget);
			_CurrPos = _Trans.position;
			// A target higher in y makes the bullet shrink toward _MinScale; otherwise it grows
			// toward _MaxScale. For example, BeginScale 1, MaxScale 1.5 and ScaleTime 0.1 give +5
			// per second.
			if (_CurrPos.y < _CurrTargetPos.y) {
				_Scale = (_MinScale - _BeginScale) / _ScaleTime;
			} else {
				_Scale = (_MaxScale - _BeginScale) / _ScaleTime;
			}
			Working = true;
			break;
		case EBulletRunType.HorizontalParabolaMotion:
			_CurrTargetPos = GetCurrAttackTargetPosByTarget(_CurrTarget);
			_ParabolaDir = GetParabolaRandomDir();
			_Scale = (_MaxScale - _BeginScale) / _ScaleTime;
			Working = InitHorizontalParabolaMotion(_ParabolaDir, _Trans.position, _CurrTargetPos);
			break;
		case EBulletRunType.HorizontalBrokenLineMotion:
			_CurrTargetPos = GetCurrAttackTargetPosByTarget(_CurrTarget);
			_Scale = (_MaxScale - _BeginScale) / _ScaleTime;
			Working = InitHorizontalBrokenLineMotion(_Trans.position, _CurrTargetPos);
			break;
		case EBulletRunType.ParabolaMotion:
			_CurrTargetPos = GetCurrAttackTargetPosByTarget(_CurrTarget);
			_Scale = (_MaxScale - _BeginScale) / _ScaleTime;
			Working = InitParabolaMotion(_Trans.position, _CurrTargetPos);
			break;
		case EBulletRunType.BrokenLineMotion:
			_CurrTargetPos = GetCurrAttackTargetPosByTarget(_CurrTarget);
			_Scale = (_MaxScale - _BeginScale) / _ScaleTime;
			Working = InitBrokenLineMotion(_Trans.position, _CurrTargetPos);
			break;
		case EBulletRunType.PlaneLineMotion:
			_ParabolaDir = GetParabolaRandomDir();
			// The plane's hit point is scattered within _StopRadiusByTarget around the target,
			// along roughly _FlyAngle.
			_CurrTargetPos = GetRandomVectorByTarget(_CurrTarget.transform.position);
			_Scale = (_MaxScale - _BeginScale) / _ScaleTime;
			Working = InitPlaneLineMotion(_Trans.position, _CurrTargetPos);
			break;
		case EBulletRunType.LinearPlaneLineMotion:
			int airIndex;
			// Positions up to 9 fly from left-bottom to right-top. The index is Pos - 1 on that
			// side and Pos - 11 on the other, e.g. Pos 12 gives index 1.
			if (BattleSceneCtl.Instance.CurrPlayer.Pos <= 9) {
				airIndex = BattleSceneCtl.Instance.CurrPlayer.Pos - 1;
				_EndPos = BattleSceneCtl.Instance.RightTopAirPos[airIndex].transform.position;
				_InitBeginPos = BattleSceneCtl.Instance.LeftBottomAirPos[airIndex].transform.position;
				_VRotation.x = -90f;
			} else {
				airIndex = BattleSceneCtl.Instance.CurrPlayer.Pos - 10 - 1;
				_InitBeginPos = BattleSceneCtl.Instance.RightTopAirPos[airIndex].transform.position;
				_EndPos = BattleSceneCtl.Instance.LeftBottomAirPos[airIndex].transform.position;
				_VRotation.x = 90f;
			}
			// The start and end share one z, 20 below the transform's, so the flight stays at one
			// depth.
			_InitBeginPos.z = _Trans.position.z - 20f;
			_EndPos.z = _InitBeginPos.z;
			_StartPos = _InitBeginPos;
			_Trans.position = _InitBeginPos;
			_RunState = EBulletRunState.FlyTarget;
			_BeginCreateNext = false;
			Working = true;
			// Looks at the end point, then stores the resulting angles with z forced to 90;
			// LinearPlaneLineMotion applies them each frame as a fixed rotation. This replaces the
			// x set above.
			SetRotation(_EndPos);
			_VRotation = _Trans.localEulerAngles;
			_VRotation.z = 90f;
			break;
		}
	}

	/// <summary>
	/// Deactivating the GameObject also stops its Update calls.
	/// </summary>
	public bool Working {
		get {return gameObject.activeSelf;}
		set {gameObject.SetActive(value);}
	}

	public EBulletRunState BulletRunState {
		get{ return _RunState;}
	}

	public EBulletRunType BulletRunType {
		get{ return _RunType;}
	}

	
	/// <summary>
	/// 创建获取子弹飞行（客户效果测试，注意效果与子弹结合情况，结果与效果完全同步，注意子弹表现及战斗表现修改同步成功的问题）
	/// </summary>
	/// <param name="targetPlayer">Target player.</param>
	/// <param name="bulletId">Bullet identifier.</param>
	public void BulletRun(PlayerCtl[] targetPlayer, int bulletId, EPlayerPosDir posDir, Vector3 position, float scale, BufferParams[] bufferList) {
		if (targetPlayer == null) {
			return;
		}

		// Sorts the caller's array in place, so the caller sees the new order too.
		_TargetList = SortingTargetList (targetPlayer);

		ClearBuffer();
		_BulletId = bulletId;

		ExlRow line = ExlDataMgr.Bullets.GetRowById(bulletId);
		if (line == null) {
			return;
		}

		if (bufferList != null) {
			// Copies are stored because Attack overwrites params 2 and 3 on listed buffers.
			foreach (BufferParams buf in bufferList) {
				BufferParams bufP = new BufferParams();
				bufP.BufferId = buf.BufferId;
				bufP.BufferParams1 = buf.BufferParams1;
				bufP.BufferParams2 = buf.BufferParams2;
				bufP.BufferParams3 = buf.BufferParams3;
				AddBuffer(bufP);
			}
		}

		// The fields go through int.Parse or float.Parse, so non-numeric table text throws here.
		_RunType = (EBulletRunType)int.Parse(line.GetRowField(ExlField_Bullet.RunType).ToString());
		_RunTime = float.Parse(line.GetRowField(ExlField_Bullet.RunTime).ToString());
		_EndWaitTime = float.Parse(line.GetRowField(ExlField_Bullet.EndWaitTime).ToString());
		_PosDir = posDir;
		if (posDir == EPlayerPosDir.LeftBottom) {
			position.x += float.Parse(line.GetRowField(ExlField_Bullet.OffsetXByLeftBottom).ToString());
			position.y += float.Parse(line.GetRowField(ExlField_Bullet.OffsetYByLeftBottom).ToString());
		} else {
			position.x += float.Parse(line.GetRowField(ExlField_Bullet.OffsetXByRightTop).ToString());
			position.y += float.Parse(line.GetRowField(ExlField_Bullet.OffsetYByRightTop).ToString());
		}
		
		_TopHeight = float.Parse(line.GetRowField(ExlField_Bullet.Height).ToString());

		_BulletSpeed = float.Parse(line.GetRowField(ExlField_Bullet.BulletSpeed).ToString());
		_TopReduceSpeed = float.Parse(line.GetRowField(ExlField_Bullet.TopReduceSpeed).ToString());
		_FlyAngle = float.Parse(line.GetRowField(ExlField_Bullet.BulletFlyAngle).ToString());
		_StopRadiusByTarget = float.Parse(line.GetRowField(ExlField_Bullet.StopRadiusByTarget).ToString());

		_NextBulletMinCount = int.Parse(line.GetRowField(ExlField_Bullet.NextBulletMinCount).ToString());
		_NextBulletInterval = float.Parse(line.GetRowField(ExlField_Bullet.NextBulletInterval).ToString());
		_NextBullets = line.GetRowField(ExlField_Bullet.NextBullets).ToString();

		_BeginScale = float.Parse(line.GetRowField(ExlField_Bullet.BeginScale).ToString());
		_MaxScale = float.Parse(line.GetRowField(ExlField_Bullet.MaxScale).ToString());
		_MinScale = float.Parse(line.GetRowField(ExlField_Bullet.MinScale).ToString());
		_ScaleTime = float.Parse(line.GetRowField(ExlField_Bullet.ScaleTime).ToString());
		_NextAttackMode = int.Parse(line.GetRowField(ExlField_Bullet.NextAttackMode).ToString());

		_CurrIndex = -1;
		_CurrTarget = GetNextPlayer();
		//Buffer1
		InitBuffer (line);
		InitOneselfBuffer (line);

		if(_Trans == null){
			_Trans=transform;
		}
		position.z += BattleSceneCtl.Instance._DepthUnit;
		_Trans.position = position;
		SetScale(_BeginScale);
		InitRunType();
		//资源创建子弹模型
		Resource.SetResAndInit(int.Parse(line.GetRowField(ExlField_Bullet.ResourceId).ToString()),(int)_Trans.position.z , EResourceState.E_Normal);
		Resource.SetResAllItemsActive(false);
		_ResItemDisplay = false;

		//播放音效				
		string sound = line.GetRowField (ExlField_Bullet.SoundRes).ToString ();
		// Empty, "-1" and "0" all mean no sound.
		if (string.IsNullOrEmpty (sound) || sound == "-1" || sound == "0")
			return;
		AudioClip audio_clip = GameAssetCache.LoadAudioClip(sound, false, true, true);

		BackSoundMgr.Instance.SoundRes.PlayOneShot (audio_clip);
	}

	/// <summary>
	/// 初使化攻击目标的BUFFER
	/// </summary>
	/// <param name="line">Line.</param>
	private void InitBuffer(ExlRow line) {
		//Buffer1
		BufferParams buffer = new BufferParams();
		buffer.BufferId = int.Parse(line.GetRowField(ExlField_Bullet.BufferId1).ToString());
		if (buffer.BufferId > 0) {
			buffer.BufferParams1 = line.GetRowField(ExlField_Bullet.BufferPamar1_1).ToString();
			buffer.BufferParams2 = line.GetRowField(ExlField_Bullet.BufferPamar1_2).ToString();
			buffer.BufferParams3 = line.GetRowField(ExlField_Bullet.BufferPamar1_3).ToString();
			AddBuffer(buffer);
		}
		
		//Buffer2
		buffer = new BufferParams();
		buffer.BufferId = int.Parse(line.GetRowField(ExlField_Bullet.BufferId2).ToString());
		if (buffer.BufferId > 0) {
			buffer.BufferParams1 = line.GetRowField(ExlField_Bullet.BufferPamar2_1).ToString();
			buffer.BufferParams2 = line.GetRowField(ExlField_Bullet.BufferPamar2_2).ToString();
			buffer.BufferParams3 = line.GetRowField(ExlField_Bullet.BufferPamar2_3).ToString();
			AddBuffer(buffer);
		}
		
		//Buffer3
		buffer = new BufferParams();
		buffer.BufferId = int.Parse(line.GetRowField(ExlField_Bullet.BufferId3).ToString());
		if (buffer.BufferId > 0) {
			buffer.BufferParams1 = line.GetRowField(ExlField_Bullet.BufferPamar3_1).ToString();
			buffer.BufferParams2 = line.GetRowField(ExlField_Bullet.BufferPamar3_2).ToString();
			buffer.BufferParams3 = line.GetRowField(ExlField_Bullet.BufferPamar3_3).ToString();
			AddBuffer(buffer);
		}
		
		//Buffer4
		buffer = new BufferParams();
		buffer.BufferId = int.Parse(line.GetRowField(ExlField_Bullet.BufferId4).ToString());
		if (buffer.BufferId > 0) {
			buffer.BufferParams1 = line.GetRowField(ExlField_Bullet.BufferPamar4_1).ToString();
			buffer.BufferParams2 = line.GetRowField(ExlField_Bullet.BufferPamar4_2).ToString();
			buffer.BufferParams3 = line.GetRowField(ExlField_Bullet.BufferPamar4_3).ToString();
			AddBuffer(buffer);
		}
	}

	/// <summary>
	/// 初使化自已的BUFFER
	/// </summary>
	/// <param name="line">Line.</param>
	private void InitOneselfBuffer(ExlRow line) {
		if (BattleSceneCtl.Instance.CurrPlayer == null)
			return;
		//Buffer1
		BufferParams buffer = new BufferParams();
		buffer.BufferId = int.Parse(line.GetRowField(ExlField_Bullet.OneselfBufferId1).ToString());
		if (buffer.BufferId > 0) {
			buffer.BufferParams1 = line.GetRowField(ExlField_Bullet.OneselfBufferPamar1_1).ToString();
			buffer.BufferParams2 = line.GetRowField(ExlField_Bullet.OneselfBufferPamar1_2).ToString();
			buffer.BufferParams3 = line.GetRowField(ExlField_Bullet.OneselfBufferPamar1_3).ToString();
			BattleSceneCtl.Instance.CurrPlayer.BufferCtrl.AddBuffer(buffer.BufferId, buffer.BufferParams1, buffer.BufferParams2, buffer.BufferParams3);
		}
		
		//Buffer2
		buffer = new BufferParams();
		buffer.BufferId = int.Parse(line.GetRowField(ExlField_Bullet.OneselfBufferId2).ToString());
		if (buffer.BufferId > 0) {
			buffer.BufferParams1 = line.GetRowField(ExlField_Bullet.OneselfBufferPamar2_1).ToString();
			buffer.BufferParams2 = line.GetRowField(ExlField_Bullet.OneselfBufferPamar2_2).ToString();
			buffer.BufferParams3 = line.GetRowField(ExlField_Bullet.OneselfBufferPamar2_3).ToString();
			BattleSceneCtl.Instance.CurrPlayer.BufferCtrl.AddBuffer(buffer.BufferId, buffer.BufferParams1, buffer.BufferParams2, buffer.BufferParams3);
		}
		
		//Buffer3
		buffer = new BufferParams();
		buffer.BufferId = int.Parse(line.GetRowField(ExlField_Bullet.OneselfBufferId3).ToString());
		if (buffer.BufferId > 0) {
			buffer.BufferParams1 = line.GetRowField(ExlField_Bullet.OneselfBufferPamar3_1).ToString();
			buffer.BufferParams2 = line.GetRowField(ExlField_Bullet.OneselfBufferPamar3_2).ToString();
			buffer.BufferParams3 = line.GetRowField(ExlField_Bullet.OneselfBufferPamar3_3).ToString();
			BattleSceneCtl.Instance.CurrPlayer.BufferCtrl.AddBuffer(buffer.BufferId, buffer.BufferParams1, buffer.BufferParams2, buffer.BufferParams3);
		}
		
		//Buffer4
		buffer = new BufferParams();
		buffer.BufferId = int.Parse(line.GetRowField(ExlField_Bullet.OneselfBufferId4).ToString());
		if (buffer.BufferId > 0) {
			buffer.BufferParams1 = line.GetRowField(ExlField_Bullet.OneselfBufferPamar4_1).ToString();
			buffer.BufferParams2 = line.GetRowField(ExlField_Bullet.OneselfBufferPamar4_2).ToString();
			buffer.BufferParams3 = line.GetRowField(ExlField_Bullet.OneselfBufferPamar4_3).ToString();
			BattleSceneCtl.Instance.CurrPlayer.BufferCtrl.AddBuffer(buffer.BufferId, buffer.BufferParams1, buffer.BufferParams2, buffer.BufferParams3);
		}
	}

	/// <summary>
	/// 当前目标玩家
	/// </summary>
	public PlayerCtl CurrTargetPlayer {
		get {
			return _CurrTarget;
		}
	}

	/// <summary>
	/// The integer Random.Range(-1, 1) returns -1 or 0, so each direction comes up about half the
	/// time.
	/// </summary>
	private float GetParabolaRandomDir() {
		int dirValue = UnityEngine.Random.Range(-1, 1);
		float dir = 1f;
		if (dirValue < 0) {
			dir = -1;
		}

		return dir;
	}

	/// <summary>
	/// The first buffer with a given id stays; later ones with the same id are dropped.
	/// </summary>
	private void AddBuffer(BufferParams buffer) {
		foreach (BufferParams buf in _BufferList) {
			if (buf.BufferId == buffer.BufferId)
				return;
		}
		_BufferList.Add(buffer);
	}
	private void ClearBuffer() {
		_BufferList.Clear();
	}
	/// <summary>
	/// 通过目标获取随机坐标
	/// </summary>
	/// <returns>The random vector by target.</returns>
	/// <param name="pos">Position.</param>
	private Vector3 GetRandomVectorByTarget(Vector3 pos) {
		float dis = UnityEngine.Random.Range(0, _StopRadiusByTarget);
		float dirAngle = UnityEngine.Random.Range(_FlyAngle - 10, _FlyAngle + 10);
		pos.y += dis * Mathf.Sin(dirAngle * Mathf.Deg2Rad);
		pos.x = pos.x - dis * Mathf.Cos(dirAngle * Mathf.Deg2Rad);
		return pos;
	}

	/// <summary>
	/// 通过目标获取随机坐标
	/// </summary>
	/// <returns>The random vector by target.</returns>
	/// <param name="pos">Position.</param>
	private Vector3 GetRandomToYVectorByTarget(Vector3 pos, float dirY) {
		float dis = UnityEngine.Random.Range(_StopRadiusByTarget/2, _StopRadiusByTarget);
		float dirAngle = UnityEngine.Random.Range(10, 30);
		pos.y += dis * dirY;
		
		float value = UnityEngine.Random.Range(-1f, 1f);
		if (value >= 0) {
			pos.x = pos.x + dis * Mathf.Tan(dirAngle * Mathf.Deg2Rad);
		} else {
			pos.x = pos.x - dis * Mathf.Tan(dirAngle * Mathf.Deg2Rad);
		}

		return pos;
	}

	/// <summary>
	/// Exchange sort by ascending y, in place. For example, y values [5,1,3] become [1,5,3] after
	/// the first pass and [1,3,5] after the second.
	/// </summary>
	private PlayerCtl[] SortingTargetList(PlayerCtl[] targetList) {
		if (targetList == null)
			return null;
		PlayerCtl pl = null;
		for (int i = 0; i < targetList.Length - 1; i ++ ) {
			pl = targetList[i];
			for (int j = i+1; j < targetList.Length; j ++ ) {
				Vector3 vf = pl.transform.position;
				if (vf.y > targetList[j].transform.position.y) {
					targetList[i] = targetList[j];
					targetList[j] = pl;
					pl = targetList[i];
				}
			}
		}
		return targetList;
	}
	#endregion
}
