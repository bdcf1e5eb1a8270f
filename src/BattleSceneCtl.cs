/*
 * Replays a server-computed battle script in a Unity scene. Start plays looping music, places both
 * fleets from Game.S2CFightResult (or fixed test data), then starts the intro animation. Attack()
 * walks the script one round and one fight entry at a time. Each round applies its bufferSummary
 * buffs on entry and removes its bufferEnd buffs on exit. Each entry goes to ProcessFightBegin,
 * which picks the attacker and targets and calls PlayerCtl.Attack. Delays between steps are scaled
 * by PlaySpeed, and effects and bullets are pooled objects reused by their Working flag.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using net_pb;
public class BattleSceneCtl : MonoBehaviour 
{
	public PlayerCtl[] _RightTopPlayer;
	public PlayerCtl[] _LeftBottomPlayer;
	public ScreenShake[] _ScreenShakes;
	public Transform _BulletParent;
	public Camera _Camera3D;
	public Camera _CameraUi;
	public CamerFieldOfViewScale[] _CamerFieldOfViewScale;
	
	/// <summary>
	/// Base z-depth for ships; _DepthUnit offsets it per slot, so with the defaults slot 0 sits at
	/// 22, slots 1–2 at 18, slot 3 at 17 and others at 20.
	/// </summary>
	public float _PlayerDepth=20;
	public float _DepthUnit = 2;
	public Vector3 MinScale= new Vector3(1,1,1);
	public Vector3 MaxScale= new Vector3(0.5f,0.5f,1);
	/// <summary>
	/// Wait, in speed-scaled seconds, that Update counts after BeginAttack before it calls Attack.
	/// </summary>
	public float _AttackWaitingTime = 2f;
	/// <summary>
	/// Pause between rounds, divided by PlaySpeed when scheduled; 2 at speed 0.2 gives a 10 second
	/// real delay.
	/// </summary>
	public float _AttackRoundWaitingTime = 2f;
	public float _HitColorTime = 0.2f;
	public Color _HitColor = Color.red;	
	/// <summary>
	/// Upward world offset added by Pos3DToUIPos so floating numbers appear above a ship instead of
	/// on it.
	/// </summary>
	public float _FightNumHight=12;
	public TweenPosition _TweenPosition1;
	public TweenPosition _TweenPosition2;
	public ResourceMgr _AttackingResMgr;
	public GameObject _FightUIParent;
	public UIAnimationCtrl _UIAnimationCtrl;
	public bool _Testing;
	public string BgMusic = "Musics/backmusic/worldbackmusic";
	private float _CurrAttackTime=0;
	private bool _Attacking = false;	
	private static BattleSceneCtl _Instance;
	private GameObject _EffectPrefab;
	private GameObject _BulletPrefab;
	S2CFightScript _CurrFightRoundScript;
	S2COneFightScript _CurrS2COneFightScript;
	S2CFightMemberChange _CurrAttackFight;
	List<S2CFightMemberChange> _CurrDefenseFightList;
	PlayerCtl _CurrPlayer;
	PlayerCtl _TargetPlayer;
	public Transform[]LeftBottomAirPos;
	public Transform[]RightTopAirPos;
	int _CellWidth=3;
	int _CellHeight=3;
	private List<EffectCtl> _EffectCtlList=new List<EffectCtl>();
	private List<BulletCtl> _BulletCtlList=new List<BulletCtl>();
	/// <summary>
	/// True when the local side is shown left-bottom: the attacker view, also used for spectators.
	/// </summary>
	bool _IsAttack = true;
	/// <summary>
	/// Round and fight cursors start at -1 because GetNextFightRound and GetNextFight increment
	/// before indexing.
	/// </summary>
	int _FightRoundIndex=-1;
	int _FightIndex=-1;
	/// <summary>
	/// Targets of the current fight; PlayTargetPlayerState reads it, so the previous fight's poses
	/// must be cleared before it is refilled.
	/// </summary>
	List<PlayerCtl> _CurrTargetPlayerList=new List<PlayerCtl>();
	/// <summary>
	/// PlayerPrefs key for the saved play speed; Awake prefixes it with the role id outside testing
	/// so each role keeps its own speed.
	/// </summary>
	public static string PlaySpeedName = "CurrPlaySpeed";
	float _PlaySpeed = 0.2f;
	#region awake
	/// <summary>
	/// Publishes the static instance that the static helpers and the Instance property rely on, so
	/// it must run before any of them.
	/// </summary>
	void Awake()
	{
		Game.Instance.IsCityScene= false;
		_Instance = this;
		if (!_Testing)
		{
			PlaySpeedName = Game.Instance.ClientRoleInfo.role_id.ToString() + "CurrPlaySpeed";
		}

		
	}	
	#endregion
	#region Instance
	public static BattleSceneCtl Instance
	{
		get{return _Instance;}
	}
	#endregion	

	#region Start
	void Start () 
	{
		AudioClip bgMusic = Resources.Load(BgMusic) as AudioClip;
		BackSoundMgr.Instance.PlaySound(bgMusic, true);
		InitTotalGame();
	}
	#endregion

	#region Update
	/// <summary>
	/// Counts speed-scaled time only while an attack wait is armed; at PlaySpeed 0 the timer never
	/// advances, so Attack is never reached.
	/// </summary>
	void Update () 
	{
		if (!_Attacking)
		{
			return;
		}
		// Example: at PlaySpeed 0.2 with the default 2 second wait, Attack fires after about 10
		// real seconds.
		_CurrAttackTime+=Time.deltaTime*PlaySpeed;
		if (_CurrAttackTime>_AttackWaitingTime)
		{
			Attack();
			// Disarming after the call makes each BeginAttack produce exactly one Attack.
			_Attacking=false;
		}
	}
	#endregion

	#region InitTotalGame
	/// <summary>
	/// Fills the fleets first so BeginBattle animates ships that already have their troops.
	/// </summary>
	public void InitTotalGame()
	{
		if(_Testing)
		{
			InitPlayerTest();
		}
		else
		{
			InitGame();
		}
		BeginBattle();
	}
	#endregion

	#region InitGame
	public void InitGame()
	{
		InitPlayer();
		// Shows round 1 before the script runs; GetNextFightRound updates the number for later
		// rounds.
		SetFightRound(1);
	}

	private void BeginBattle()
	{
		if(_UIAnimationCtrl!=null)
		{
			UIAnimationCallback[] callBackList = new UIAnimationCallback[2];
			_UIAnimationCtrl.Play();
		}
	}

	/// <summary>
	/// Starts each camera field-of-view scaler from its own start value toward the auto-computed
	/// view, then slides both fleets in.
	/// </summary>
	private void BeginBattleCallBack()
	{
		CamerFieldOfViewScale ctl = null;
		float autoView = AutoCameraView.Intance.GetAutoView();
		for (int i = 0; i<_CamerFieldOfViewScale.Length; i++)
		{
			ctl = _CamerFieldOfViewScale[i];
			if (ctl == null)
			{
				continue;
			}

			if (ctl != null)
			{
				ctl.Begin(ctl._From, autoView);
			}
		}

		if (_TweenPosition1!=null)
		{
			_TweenPosition1.ResetToBeginning();
			_TweenPosition1.PlayForward();
			// The tween reports completion by calling the method named in callWhenFinished on this
			// object, so renaming either handler silently stops the moving-to-standing switch.
			_TweenPosition1.eventReceiver = gameObject;
			_TweenPosition1.callWhenFinished= "OnTweenPositionLeftBottomCall";
			SetPlayerListResState(_LeftBottomPlayer, EResourceState.E_Moving, true);
		}
		
		if (_TweenPosition2 != null)
		{
			_TweenPosition2.ResetToBeginning();
			_TweenPosition2.PlayForward();
			_TweenPosition2.eventReceiver = gameObject;
			_TweenPosition2.callWhenFinished = "OnTweenPositionRightTopCall";
			SetPlayerListResState(_RightTopPlayer, EResourceState.E_Moving, true);
		}
	}

	/// <summary>
	/// Hides the intro UI and starts the script with the first Attack call.
	/// </summary>
	private void BeginBattleCallBackEnd()
	{
		if (_UIAnimationCtrl!=null)
		{
			_UIAnimationCtrl.gameObject.SetActive(false);
		}
		Attack();
	}

	/// <summary>
	/// After the slide-in, ships switch from the moving pose to standing, and attack-number anchors
	/// are set at their final positions.
	/// </summary>
	private void OnTweenPositionLeftBottomCall()
	{
		SetPlayerListResState(_LeftBottomPlayer, EResourceState.E_Moving, false);
		SetPlayerListResState(_LeftBottomPlayer, EResourceState.E_Stand, true);
		InitPlayerAttNumPos(_LeftBottomPlayer);
	}

	private void OnTweenPositionRightTopCall()
	{
		SetPlayerListResState(_RightTopPlayer, EResourceState.E_Moving, false);
		SetPlayerListResState(_RightTopPlayer, EResourceState.E_Stand, true);
		InitPlayerAttNumPos(_RightTopPlayer);
	}

	private void InitPlayerAttNumPos(PlayerCtl[] players)
	{
		if (players==null)
		{
			return;
		}
		for (int i=0;i<players.Length;i++)
		{
			players[i].InitAttackNumPos();
		}
		
	}

	private void SetPlayerListResState(PlayerCtl[] players, EResourceState state, bool active)
	{
		if (players == null)
		{
			return;
		}
		PlayerCtl player = null;
		for (int i=0;i<players.Length;i++)
		{
			player = players[i];
			player.Resource.SetActive(state, active);
		}
	}

	/// <summary>
	/// Chooses which team goes left-bottom: only a defender (result 2) sees the defender there, and
	/// attackers, spectators and the no-result case all see the attacker.
	/// </summary>
	private void InitPlayer()
	{
		if(Game.S2CFightResult == null)
		{
			return;
		}
		int judgeIsAttack = JudgeMyselfIsType();
		_IsAttack = true;
		if(judgeIsAttack == 2)
		{
			_IsAttack = false;
		}
		if(_IsAttack)
		{
			InitPlayerList(Game.S2CFightResult.attaker, Game.S2CFightResult.defender);
		}else
		{
			InitPlayerList(Game.S2CFightResult.defender, Game.S2CFightResult.attaker);
		}
		// Resets both cursors so a fresh script starts at round 0, entry 0.
		_FightIndex = -1;
		_FightRoundIndex =-1;
	}

	public int JudgeMyselfIsType()
	{
		if(Game.S2CFightResult == null)
		{
			return 0;
		}
		//进攻方
		bool isAttack = JudgeIsAttack(Game.S2CFightResult.attaker);
		if(!isAttack)
		{
			//防守方
			isAttack = JudgeIsAttack(Game.S2CFightResult.defender);
			if(isAttack)
			{
				//防守方
				return 2;
			}else
			{
				//旁观者
				return 3;
			}
		}else
		{
			//进攻方
			return 1;
		}
	}

	/// <summary>
	/// Maps each member to a ship slot by member.pos and skips null members and negative positions.
	/// Left ships keep Pos equal to their slot and right ships get 10 plus their slot, so the
	/// ranges 0–3 and 10–13 are how later code tells the sides apart.
	/// </summary>
	private void InitPlayerList(S2CFightTeam leftBottomList, S2CFightTeam rightTopList)
	{
		if (leftBottomList==null||rightTopList==null)
		{
			return;
		}
		
		Vector3 pos=Vector3.zero;
		PlayerCtl player;
		foreach(S2CFightMember member in leftBottomList.member)
		{
			if( member==null|| member.pos<0)
			{
				continue;
			}
			player = _LeftBottomPlayer[member.pos];
			player.Pos = member.pos;
			if(member.pos==0)
			{
				//主陈
				player.InitPlayer(member.troopId, EPlayerPosDir.LeftBottom, (int)(_PlayerDepth+_DepthUnit), member.num+1);
				player.RoleTotalLife=leftBottomList.hp;
				player.SetRoleUILife(leftBottomList.currentHp);

				if (leftBottomList.prieId > 0)
				{
					BattleUICtl.Instance.SetAttackPirateInfo(leftBottomList.prieId);
				}
				else
				{
					BattleUICtl.Instance.SetAttackCVBaseInfo(member.troopId, leftBottomList.level);
				}
				
			}else if(member.pos==1||member.pos==2)
			{
				player.InitPlayer(member.troopId,EPlayerPosDir.LeftBottom, (int)(_PlayerDepth-_DepthUnit), member.num);
				player.Pos = member.pos;
			}else if(member.pos == 3)
			{
				player.InitPlayer(member.troopId,EPlayerPosDir.LeftBottom, (int)(_PlayerDepth-_DepthUnit-1), member.num);
				player.Pos = member.pos;
			}else
			{
				player.InitPlayer(member.troopId,EPlayerPosDir.LeftBottom, (int)_PlayerDepth, member.num);
			}
			player.Level = member.level;
		}
		
		foreach(S2CFightMember member in rightTopList.member)
		{
			if( member==null||member.pos<0)
			{
				continue;
			}
			player = _RightTopPlayer[member.pos];
			player.Pos = 10+member.pos;
			if(member.pos==0)
			{
				//主陈
				player.InitPlayer(member.troopId, EPlayerPosDir.RightTop, (int)(_PlayerDepth+_DepthUnit), member.num+1);
				player.RoleTotalLife=rightTopList.hp;
				player.SetRoleUILife(rightTopList.currentHp);
				if (rightTopList.prieId > 0)
				{
					BattleUICtl.Instance.SetDefensePirateInfo(rightTopList.prieId);
				}
				else
				{
					BattleUICtl.Instance.SetDefenseCVBaseInfo(member.troopId, rightTopList.level);
				}
			}else if(member.pos==1||member.pos==2)
			{
				player.InitPlayer(member.troopId, EPlayerPosDir.RightTop, (int)(_PlayerDepth-_DepthUnit), member.num);
				player.Pos = 10+member.pos;
			}else if(member.pos == 3)
			{
				player.InitPlayer(member.troopId, EPlayerPosDir.RightTop, (int)(_PlayerDepth-_DepthUnit-1), member.num);
				player.Pos = 10+member.pos;

			}else
			{
				player.InitPlayer(member.troopId, EPlayerPosDir.RightTop, (int)_PlayerDepth, member.num);
			}
			player.Level = member.level;
		}
	}	

	public bool JudgeIsAttack(S2CFightTeam attacker)
	{
		if(attacker == null || attacker.member == null)
		{
			return false;
		}

		// True when the local role id appears among the team's role ids; a null team or member
		// list counts as not found.
		return attacker.roleId.Contains(Game.Instance.ClientRoleInfo.role_id);
	}
	#endregion
	
	#region 
	
	/// <summary>
	/// Test layout: slot 0 gets troop 1 at the front depth and the rest sit at base depth, with
	/// troop 2 on the left and a random troop from 2 to 4 on the right.
	/// </summary>
	private void InitPlayerTest()
	{
		int i=-1;
		foreach(PlayerCtl plyaer in _LeftBottomPlayer)
		{
			i++;
			if(i==0)
			{
				plyaer.InitPlayer(1, EPlayerPosDir.LeftBottom, (int)(_PlayerDepth+_DepthUnit), 1);
			}else
			{
				plyaer.InitPlayer(2, EPlayerPosDir.LeftBottom, (int)_PlayerDepth, 1);
			}
		}
		i = -1;
		foreach(PlayerCtl plyaer in _RightTopPlayer)
		{
			i++;
			if(i==0)
			{
				plyaer.InitPlayer(1, EPlayerPosDir.RightTop, (int)(_PlayerDepth+_DepthUnit), 1);
			}else
			{
				plyaer.InitPlayer(UnityEngine.Random.Range(2,5), EPlayerPosDir.RightTop, (int)_PlayerDepth, 1);
			}
		}
	}
	#endregion


	#region Process Fight Script
	/// <summary>
	/// Advances the round cursor and returns null past the last round; otherwise it shows the round
	/// 1-based, so index 0 displays round 1.
	/// </summary>
	S2CFightScript GetNextFightRound()
	{
		_FightRoundIndex++;
		if (_FightRoundIndex >= Game.S2CFightResult.script.Count)
		{
			GUIDebugger.AddDebugString("所有回合结束:是否胜利=" + Game.S2CFightResult.result);
			return null;
		}
		SetFightRound(_FightRoundIndex+1);
		return Game.S2CFightResult.script[_FightRoundIndex];
	}
	
	/// <summary>
	/// For each change entry, picks the ship on the side its isAttacker flag resolves to for this
	/// viewer. Its pos is used directly as the array index, not offset by 10. It then either adds
	/// newBuffer with that entry's attribute values or removes oldBuffer.
	/// </summary>
	void ProcessBuffer(List<S2CFightMemberChange>bufferList,bool addBuffer)
	{
		if (bufferList == null)
		{
			return;
		}
		
		S2CFightMemberChange attChange = null;
		PlayerCtl player= null;
		for (int i=0;i<bufferList.Count;i++)
		{
			attChange = bufferList[i];
	        if(attChange == null)
	        {
	            continue;
	        }
			if(attChange.isAttacker)
			{
				if(_IsAttack)
				{
					player = _LeftBottomPlayer[attChange.pos];
				}else
				{
					player = _RightTopPlayer[attChange.pos];
				}
			}else
			{
				if(!_IsAttack)
				{
					player = _LeftBottomPlayer[attChange.pos];
				}else
				{
					player = _RightTopPlayer[attChange.pos];
				}
			}
			if (addBuffer)
			{
				ProcessAddBufferByPos(player, attChange.newBuffer, attChange.attChange);
			}else
			{
				ProcessRemoveBufferByPos(player, attChange.oldBuffer);
			}
		}
	}
    /// <summary>
    /// 设置战斗数值变化
    /// </summary>
    /// <param name="attbuiteList"></param>
    /// <param name="player"></param>
    public void SetAttributeValueChange(List<S2CFightMemberAttribChange> attbuiteList, PlayerCtl player)
    {
        if (attbuiteList == null)
        {
            return;
        }
        S2CFightMemberAttribChange attChange = null;
        for (int i = 0; i < attbuiteList.Count; i++)
        {
            attChange = attbuiteList[i];
            //闪避
            GUIDebugger.AddDebugString("player.pos = " + player.Pos + "   attChange.type = " + attChange.type
                + "   value = " + attChange.attribValue);
            // A miss shows its display and skips the life update for that entry.
            if (attChange.miss)
            {
                BattleSceneCtl.Instance.DisplayFightShanBi(player);
                continue;
            }
            //暴击
            if (attChange.type == 3 && attChange.attribId == 10)
            {
                BattleSceneCtl.Instance.DisplayFightBaoJi(attChange.attribValue, player);
            }
            else if (attChange.type == 4 && attChange.attribId == 10)
            {
                BattleSceneCtl.Instance.DisplayFightKeZhi(attChange.attribValue, player);
            }
            else if (attChange.type == 5 && attChange.attribId == 10)
            {
                BattleSceneCtl.Instance.DisplayFightBeiKeZhi(attChange.attribValue, player);
            }
            else if (attChange.type == 1 && attChange.attribId == 10)
            {
                BattleSceneCtl.Instance.DisplayFightValue(attChange.attribValue, player);
            }
            else if (attChange.type == 2)
            {
                BattleSceneCtl.Instance.SetBuffEffectNumById(attChange.buffDataId, player, attChange.attribValue);
            }
            else if (attChange.camouflage)
            {
                BattleSceneCtl.Instance.DisplayFightPingZhang(player);
                continue;
            }
            if (attChange.attribId == 10)
            {
                
                // Every ship in slots 0–3 draws on slot 0's shared life bar. Example: RoleCurrLife
                // 500 with attribValue -120 shows 380, and the hit ship then takes slot 0's
                // resource state.
                if (player.Pos>=0 && player.Pos < 4)//玩家主舰队
                {
                    _LeftBottomPlayer[0].SetRoleUILife(_LeftBottomPlayer[0].RoleCurrLife + attChange.attribValue );
                    player.SetPlayerState(_LeftBottomPlayer[0].GetResourceState());
                    
                }
                else if (player.Pos >= 10 && player.Pos < 14)//敌方主舰队
                {
                    _RightTopPlayer[0].SetRoleUILife(_RightTopPlayer[0].RoleCurrLife + attChange.attribValue );
                    player.SetPlayerState(_RightTopPlayer[0].GetResourceState());
                }
                else
                {
                    // Ships outside the main ranges track a unit count instead of a life bar,
                    // changed by numChange.
                    player.SetNum(player.CurrNum + attChange.numChange);
                    
                    player.SetPlayerState(player.GetResourceState());
                }
            }
            else
            {
                return;
            }
        }
    }

	public void ProcessAddBufferByPos(PlayerCtl player, List<int>bufferIdList, List<S2CFightMemberAttribChange> attList)
	{
		if (bufferIdList==null||player==null)
		{
			return;
		}
		for (int i=0;i<bufferIdList.Count;i++)
		{
			ProcessAddBufferByPos(player, bufferIdList[i],attList);
		}
	}

	/// <summary>
	/// The value shown comes from the first attribute change whose buffDataId matches, or 0 if none
	/// match. The BuffData row only supplies the BuffID, which is both the buffer added to the ship
	/// and the Buffers row used for display.
	/// </summary>
	public void ProcessAddBufferByPos(PlayerCtl player, int bufferDataId, List<S2CFightMemberAttribChange> attList)
	{
		if (bufferDataId<=0||player==null)
		{
			return;
		}
		ExlRow row = ExlDataMgr.BuffData.GetRowById(bufferDataId);
		if (row ==null)
		{
			return;
		}
		long num = 0;
		if(attList!=null)
		{
			for(int j = 0; j < attList.Count; j ++)
			{
				if(attList[j].buffDataId != bufferDataId)
				{
					continue;
				}
				num = attList[j].attribValue;

				break;
			}
		}

		// int.Parse throws if the BuffID field is not numeric.
		int bufferId = int.Parse(row.GetRowField(ExlField_BuffData.BuffID).ToString());
		if (bufferId<=0)
		{
			return;
		}
		player.BufferCtrl.AddBuffer(bufferId, "-1", "-1", "-1");
		SetBuffEffectUIById(bufferId, player, (int)num);
	}

	public void ProcessRemoveBufferByPos(PlayerCtl player, List<int>bufferIdList)
	{
		if (bufferIdList==null||player==null)
		{
			return;
		}
		for (int i=0;i<bufferIdList.Count;i++)
		{
			// Icon removal goes through RemoveBuffEffectNumById, which takes the same BuffData id
			// and does its own BuffID lookup.
			player.BufferCtrl.RemoveBuffer(bufferIdList[i]);
			RemoveBuffEffectNumById(bufferIdList[i], player);
		}
	}

	/// <summary>
	/// Advances the fight cursor inside the current round; null means the round is finished.
	/// </summary>
	S2COneFightScript GetNextFight(S2CFightScript currFightScript)
	{
		if (currFightScript==null)
		{
			return null;
		}
		_FightIndex++;
		if (_FightIndex >= currFightScript.oneScript.Count)
		{
			GUIDebugger.AddDebugString(currFightScript.round + "回合结束...");
			return null;
		}
		
		return currFightScript.oneScript[_FightIndex];
	}

	/// <summary>
	/// Runs one script entry. It clears the previous attacker's pose and the previous targets'
	/// poses, resolves the new targets and attacker from the isAttacker flags and _IsAttack, starts
	/// the attack, and then turns on the new poses, name panel and sound.
	/// </summary>
	void ProcessFightBegin(S2COneFightScript fightScript)
	{
		if (fightScript == null)
		{
			return;
		}
		_CurrAttackFight = fightScript.attaker;
		_CurrDefenseFightList = fightScript.defender;
		if (_CurrAttackFight==null)
		{
			return;
		}	

		if (CurrPlayer != null)
		{
			// Slots 0–3 and 10–13 show their attack pose on the side's slot 0 ship, so the main
			// ship animates for its whole group.
			if (CurrPlayer.Pos >= 0 && CurrPlayer.Pos <= 3)
			{
				_LeftBottomPlayer[0].Resource.SetActive(EResourceState.E_Attacking, false);
			}
			else if (CurrPlayer.Pos >= 10 && CurrPlayer.Pos <= 13)
			{
				_RightTopPlayer[0].Resource.SetActive(EResourceState.E_Attacking, false);
			}
			else
			{
				CurrPlayer.Resource.SetActive(EResourceState.E_Attacking, false);
			}
		}
		//取消目标动作
		PlayTargetPlayerState(CurrPlayer, false);
		
		//查找目标
		_CurrTargetPlayerList.Clear();
		
		GUIDebugger.AddDebugString("*********************************************");
		foreach(S2CFightMemberChange target in _CurrDefenseFightList)
		{
			if(target.isAttacker)
			{
				if(_IsAttack)
				{
					_TargetPlayer = _LeftBottomPlayer[target.pos];
				}else
				{
					_TargetPlayer = _RightTopPlayer[target.pos];
				}
			}else
			{
				if(!_IsAttack)
				{
					_TargetPlayer = _LeftBottomPlayer[target.pos];				
				}else
				{
					_TargetPlayer = _RightTopPlayer[target.pos];
				}
			}
			GUIDebugger.AddDebugString("fight = " + target.attChange.Count);
			// Each target keeps its change entry, for use while the attack plays out on it.
			_TargetPlayer.CurrFightChange = target;
			if(_TargetPlayer.Pos <0)
			{
				GUIDebugger.AddDebugString("target.Pos = " + target.pos);
				GUIDebugger.AddDebugString("Attack pos = " + _TargetPlayer.Pos);
			}
			_CurrTargetPlayerList.Add(_TargetPlayer);
			
			GUIDebugger.AddDebugString("target------player.pos = "+_TargetPlayer.Pos);
			GUIDebugger.AddDebugString("new buff = " + target.newBuffer.Count+"  oldbuf = "+target.oldBuffer.Count);
			
		}

		//攻击者
		if(_CurrAttackFight.isAttacker)
		{
			if(_IsAttack)
			{
				CurrPlayer = _LeftBottomPlayer[_CurrAttackFight.pos];
				CurrPlayer.Attack(_CurrTargetPlayerList.ToArray());
			}else
			{
				CurrPlayer = _RightTopPlayer[_CurrAttackFight.pos];
				CurrPlayer.Attack(_CurrTargetPlayerList.ToArray());
			}
		}else if(!_IsAttack)
		{
			
			CurrPlayer = _LeftBottomPlayer[_CurrAttackFight.pos];
			CurrPlayer.Attack(_CurrTargetPlayerList.ToArray());
		}else
		{
			CurrPlayer = _RightTopPlayer[_CurrAttackFight.pos];
			CurrPlayer.Attack(_CurrTargetPlayerList.ToArray());
		}


		Vector3 position = CurrPlayer.transform.position;
		position.z += _DepthUnit;

		if (CurrPlayer != null)
		{
			if (CurrPlayer.Pos >= 0 && CurrPlayer.Pos <= 3)
			{
				_LeftBottomPlayer[0].Resource.SetActive(EResourceState.E_Attacking, true);
			}
			else if (CurrPlayer.Pos >= 10 && CurrPlayer.Pos <= 13)
			{
				_RightTopPlayer[0].Resource.SetActive(EResourceState.E_Attacking, true);
			}
			else
			{
				CurrPlayer.Resource.SetActive(EResourceState.E_Attacking, true);
			}
			
			// Name panels are set only for slots 1–3 and 11–13; slots 0 and 10 are not shown in
			// these panels.
			if (CurrPlayer.Pos >=1 && CurrPlayer.Pos <=3)
			{
				BattleUICtl.Instance.SetBottomPlaneName(CurrPlayer.PlayerId, CurrPlayer.Name, CurrPlayer.Icon, CurrPlayer.Level, CurrPlayer.QualityIcon);
			}
			else if(CurrPlayer.Pos >= 11 && CurrPlayer.Pos <= 13)
			{
				BattleUICtl.Instance.SetTopPlaneName(CurrPlayer.PlayerId, CurrPlayer.Name, CurrPlayer.Icon, CurrPlayer.Level, CurrPlayer.QualityIcon);
			}
			// When the attacker has no sound resource only the sound is skipped; the target
			// poses below are still turned on for this attack.
			if (!(string.IsNullOrEmpty(CurrPlayer.SoundRes) || CurrPlayer.SoundRes == "-1" || CurrPlayer.SoundRes == "0"))
			{
	            AudioClip clip = GameAssetCache.LoadAudioClip(CurrPlayer.SoundRes, false, true , true);
				BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
			}
			CurrPlayer.CurrFightChange = _CurrAttackFight;
			PlayTargetPlayerState(CurrPlayer, true);
		}


		GUIDebugger.AddDebugString("===========isAttack = "+_CurrAttackFight.isAttacker +"   pos = "+_CurrAttackFight.pos);
	}

	public S2CFightMemberChange CurrAttackFight
	{
		get{return _CurrAttackFight;}
	}

	/// <summary>
	/// A target on the attacker's own side (both Pos in 0–9, or both in 10–19) gets the
	/// friendly-buff pose, and any other target gets the hit pose. Example: attacker 11 and target
	/// 2 give the hit pose.
	/// </summary>
	public void PlayTargetPlayerState(PlayerCtl currPlayer, bool active)
	{
		if (_CurrTargetPlayerList == null)
		{
			return;
		}
		for (int i = 0; i < _CurrTargetPlayerList.Count; i++)
		{
			if (currPlayer.Pos >= 0 && currPlayer.Pos <= 9 && (_CurrTargetPlayerList[i].Pos >= 0 && _CurrTargetPlayerList[i].Pos <= 9) ||
				   currPlayer.Pos >= 10 && currPlayer.Pos <= 19 && (_CurrTargetPlayerList[i].Pos >= 10 && _CurrTargetPlayerList[i].Pos <= 19))
			{
				_CurrTargetPlayerList[i].Resource.SetActive(EResourceState.E_AddFriendBuff, active);

			}
			else
			{
				_CurrTargetPlayerList[i].Resource.SetActive(EResourceState.E_Hiting, active);
			}
		}
	}

	public void ProcessFightEnd(S2COneFightScript fightScript)
	{
		if (fightScript==null)
		{
			return;
		}
	}
	
	/// <summary>
	/// Arms the Update timer from zero, so each call waits the full _AttackWaitingTime.
	/// </summary>
	public void BeginAttack()
	{
		_CurrAttackTime=0;
		_Attacking = true;
	}

	/// <summary>
	/// Drives the script step by step. A missing round script means a new round: fetch it, reset
	/// the fight cursor and apply its start buffs. With no round left it opens the result screen.
	/// With no entry left it removes the end buffs, clears the round and calls itself again after
	/// the speed-scaled round pause.
	/// </summary>
	public void Attack()
	{		      
		if (_CurrFightRoundScript==null)
		{
			_CurrFightRoundScript = GetNextFightRound();

            _FightIndex = -1;
            if (_CurrFightRoundScript != null)
            {
                ProcessBuffer(_CurrFightRoundScript.bufferSummary, true);
            }
        }
		
		
		if (_CurrFightRoundScript == null)
		{
			GUIDebugger.AddDebugString("所有回合结束:是否胜利=" + Game.S2CFightResult.result);
			BattleResultUICtl.Instance.FightResult();
			return;
		}
		
		_CurrS2COneFightScript = GetNextFight(_CurrFightRoundScript);
		if (_CurrS2COneFightScript==null)
		{
			
			if(_CurrFightRoundScript != null)
			{
				ProcessBuffer(_CurrFightRoundScript.bufferEnd, false);
			}
			// Clearing the round here makes the next call load the following round.
			_CurrFightRoundScript = null;

			Invoke("Attack", _AttackRoundWaitingTime/PlaySpeed);
		}else
		{
			ProcessFightBegin(_CurrS2COneFightScript);
		}
	}

	/// <summary>
	/// The current attack counts as done once the attacker has stopped creating bullets and no
	/// working bullet still blocks. A linear plane bullet blocks while it has a target it has not
	/// hit. A plane bullet blocks unless it is end-waiting, landing or flying back. Any other
	/// bullet blocks at speed 6 or more.
	/// </summary>
	public bool CheckAttackEnd()
	{
		if (CurrPlayer.CreatingBullet)
		{
			return false;
		}		
		if (_BulletCtlList.Count==0)
		{
			return true;
		}		
		foreach(BulletCtl ctl in _BulletCtlList)
		{
			if (!ctl.Working)
			{
				continue;
			}
			if (ctl.BulletRunType == EBulletRunType.PlaneLineMotion || ctl.BulletRunType == EBulletRunType.LinearPlaneLineMotion)
			{			
				if(ctl.BulletRunType == EBulletRunType.LinearPlaneLineMotion && ctl.JudgeHaveTagetNoAttack())
				{
					return false;
				}
				if (ctl.BulletRunType == EBulletRunType.PlaneLineMotion && ctl.BulletRunState!=EBulletRunState.EndWaiting
					&& ctl.BulletRunState != EBulletRunState.FlyLanding && ctl.BulletRunState != EBulletRunState.FlyBack)
				{
					return false;
				}
			}
			else
			{
			if (ctl._BulletSpeed >=6)
				{
					return false;
				}			
			}

		}
		
		return true;
	}

	/// <summary>
	/// Checks whether one target is finished being hit: the attacker must report it done, and only
	/// working bullets carrying this target count. Those bullets block when faster than 6, and
	/// plane bullets stop blocking once they are landing or flying back.
	/// </summary>
	public bool CheckTargetAttackEnd(PlayerCtl targetPlayer)
	{
		if (targetPlayer==null)
		{
			return true;
		}
		if (CurrPlayer != null && !CurrPlayer.JudgeAttackEndByTargetPlayer(targetPlayer))
		{
			return false;
		}
		if (_BulletCtlList.Count==0)
		{
			return true;
		}		
		foreach(BulletCtl ctl in _BulletCtlList)
		{
			if (!ctl.ContainTargetPlayer(targetPlayer))
			{
				continue;
			}
			if (!ctl.Working)
			{
				continue;
			}
			if (ctl.BulletRunType == EBulletRunType.PlaneLineMotion || ctl.BulletRunType == EBulletRunType.LinearPlaneLineMotion)
			{					
				if (ctl.BulletRunState!=EBulletRunState.FlyBack
					&& ctl.BulletRunState != EBulletRunState.FlyLanding && ctl._BulletSpeed > 6)
				{
					return false;
				}
			}
			else
			{
			    if(ctl._BulletSpeed > 6)
				{
					return false;
				}
				
			}
		}		
		
		return true;
	}
	#endregion
	
	#region EffectCtl Factory

	/// <summary>
	/// Reuses the first effect whose Working flag is false and otherwise creates one. This method
	/// does not set Working, so the caller decides when the pooled effect counts as in use.
	/// </summary>
	public EffectCtl GetFreeEffect()
	{
		foreach(EffectCtl ctl2 in _EffectCtlList)
		{
			if (ctl2.Working==false)
			{
				return ctl2;
			}
		}

		// The prefab is loaded once and cached for every later instantiate.
		if (_EffectPrefab==null)
		{
			_EffectPrefab = GameAssetCache.LoadPrefab("Prefabs/Battle/EffectPrefab", false, true, true) as GameObject;
		}		
		Transform prefabTransform=_EffectPrefab.transform;
		GameObject go=GameObject.Instantiate(_EffectPrefab);
		go.transform.localPosition = prefabTransform.localPosition;
		go.transform.localRotation = prefabTransform.localRotation;
		go.transform.localScale = prefabTransform.localScale;
		EffectCtl ctl=go.GetComponent<EffectCtl>();
		_EffectCtlList.Add(ctl);
		
		return ctl;
	}

	/// <summary>
	/// Frees only the first working effect with that resource id; ids of zero or less are ignored.
	/// </summary>
	public void RemoveEffect(int resId)
	{
		if (resId<=0)
		{
			return;
		}
		foreach(EffectCtl ctl in _EffectCtlList)
		{
			if (ctl==null || !ctl.Working)
			{
				continue;
			}
			if(ctl.Resource.ResId == resId)
			{
				ctl.Working = false;
				break;
			}
		}
	}
	#endregion
	
	#region BulletCtl Factory
	
	/// <summary>
	/// Same pooling rule as effects, but new bullets are parented under _BulletParent before their
	/// local transform is copied, so the prefab's values apply relative to that parent.
	/// </summary>
	public BulletCtl GetFreeBulletCtl()
	{
		foreach(BulletCtl ctl2 in _BulletCtlList)
		{
			if (ctl2.Working==false)
			{
				return ctl2;
			}
		}

		if(_BulletPrefab==null)
		{
			_BulletPrefab = GameAssetCache.LoadPrefab("Prefabs/Battle/BulletPrefab", false, true, true) as GameObject;
			// Setting the layer on the cached prefab makes every later instance start on that
			// layer.
			_BulletPrefab.layer = LayerMask.NameToLayer("Scene");
		}
		Transform prefabTransform=_BulletPrefab.transform;
		GameObject go=GameObject.Instantiate(_BulletPrefab);
		go.transform.parent = _BulletParent;
		go.transform.localPosition = prefabTransform.localPosition;
		go.transform.localRotation = prefabTransform.localRotation;
		go.transform.localScale = prefabTransform.localScale;
		BulletCtl ctl=go.GetComponent<BulletCtl>();
		_BulletCtlList.Add(ctl);
		return ctl;
	}	
	#endregion
	
	#region Sreen Shack
	/// <summary>
	/// Forwards the named shake to every non-null shaker.
	/// </summary>
	public void ScreenShake(string name)
	{
		if (_ScreenShakes==null)
		{
			return;
		}
		foreach(ScreenShake shake in _ScreenShakes)
		{
			if (shake==null)
			{
				continue;
			}
			shake.Shake(name);
		}
	}
	#endregion
	
	#region Camera
	/// <summary>
	/// Looks up a scene object named MainCamera on first use and caches it; while none is found,
	/// each access searches again.
	/// </summary>
	public Camera Camera3D
	{
		get
		{

			if (_Camera3D==null)
			{
				GameObject goCamera3D = GameObject.Find("MainCamera");
				if (goCamera3D!=null)
				{
					_Camera3D = goCamera3D.GetComponent<Camera>();
				}
			}
			return _Camera3D;
		}
	}
	
	/// <summary>
	/// 加载UI相机
	/// </summary>
	public Camera CameraUI
	{
		get
		{
			
			if (_CameraUi==null)
			{
				// Uses the UI camera that renders the MyUI layer, cached after the first hit.
				UICamera uiCamera = UICamera.FindCameraForLayer(LayerMask.NameToLayer("MyUI"));
				if(uiCamera != null)
				{
					_CameraUi = uiCamera.GetComponent<Camera>();
				} 
				
			}
			return _CameraUi;
		}
	}
	#endregion
	
	#region 各种数值显示
	public void DisplayFightValue(int fightValue, PlayerCtl player)
	{
		SetBuffEffectUIById(1, player, fightValue);
	}
	
	public void DisplayFightBaoJi(int fightValue, PlayerCtl player)
	{
		SetBuffEffectUIById(2, player, fightValue);
	}
	
	public void DisplayFightKeZhi(int fightValue, PlayerCtl player)
	{
		SetBuffEffectUIById(20, player, fightValue);
	}
	
	public void DisplayFightBeiKeZhi(int fightValue, PlayerCtl player)
	{
		SetBuffEffectUIById(19, player, fightValue);
	}
	
	/// <summary>
	/// Reads display settings from the Buffers row for id. A nonzero value is shown as a number,
	/// and the row's translated text is always shown after it. An icon is added only when the atlas
	/// and prefab fields are set (not empty, "0" or "-1") and the ship still has units. The
	/// int.Parse calls throw on non-numeric fields.
	/// </summary>
	public void SetBuffEffectUIById(int id, PlayerCtl player, int fightValue)
	{
		if(player == null)
		{
			return;
		}
       
		ExlRow exlData = ExlDataMgr.Buffers.GetRowById(id);
		if (exlData==null)
		{
			return;
		}
		Color showColor = FString.GetColor(exlData.GetRowField( ExlField_Buffers.ShowColor).ToString());
		string showAnim = exlData.GetRowField(ExlField_Buffers.ShowAnim).ToString();
		int showDepth = int.Parse(exlData.GetRowField(ExlField_Buffers.ShowContextDepth).ToString());
		string showSize = exlData.GetRowField(ExlField_Buffers.ShowContextSize).ToString();
		if (fightValue != 0)
		{
            player.BuffEffectUI.SetContext(fightValue.ToString(), showColor, showAnim, int.Parse(showSize), showDepth);
		}
		player.BuffEffectUI.SetContext(ExlDataMgr.GetTranslation(exlData.GetRowField(ExlField_Buffers.ShowContext).ToString()), showColor, showAnim, int.Parse(showSize), showDepth);
		
		string showIconAtlasName = exlData.GetRowField(ExlField_Buffers.ShowIconAtlas).ToString();
		string spriteName = exlData.GetRowField(ExlField_Buffers.ShowIcon).ToString();
		string showIconPrefab = exlData.GetRowField(ExlField_Buffers.ShowIconPrefab).ToString();
		if(string.IsNullOrEmpty(showIconAtlasName) || showIconAtlasName == "0" || showIconAtlasName == "-1" || string.IsNullOrEmpty(showIconPrefab) || showIconPrefab == "0" || showIconPrefab == "-1")
		{
			return;
		}
		showSize = exlData.GetRowField(ExlField_Buffers.ShowIconSize).ToString();
		showDepth = int.Parse(exlData.GetRowField(ExlField_Buffers.ShowIconDepth).ToString());

		if(player.CurrNum > 0)
        {
            player.BuffEffectUI.SetIcon(showIconPrefab, showIconAtlasName, spriteName, showSize, showDepth);
        }
		
	}
	/// <summary>
	/// Shows only the number, with the Buffers row's styling; a zero value shows nothing.
	/// </summary>
	public void SetBuffEffectNumById(int id,PlayerCtl player, int fightValue)
	{
		if(fightValue == 0 || player == null)
		{
			return;
		}
		ExlRow exlData = ExlDataMgr.Buffers.GetRowById(id);
		if (exlData==null)
		{
			return;
		}
		Color showColor = FString.GetColor(exlData.GetRowField(ExlField_Buffers.ShowColor).ToString());
		string showAnim = exlData.GetRowField(ExlField_Buffers.ShowAnim).ToString();
		int showDepth = int.Parse(exlData.GetRowField(ExlField_Buffers.ShowContextDepth).ToString());
		string showSize = exlData.GetRowField(ExlField_Buffers.ShowContextSize).ToString();
		player.BuffEffectUI.SetContext(fightValue.ToString(), showColor, showAnim, int.Parse(showSize), showDepth);
	}

	/// <summary>
	/// id is a BuffData id; its BuffID field selects the Buffers row whose icon sprite name is
	/// removed from the ship.
	/// </summary>
	public void RemoveBuffEffectNumById(int id, PlayerCtl player)
	{
		if (player ==null || id<=0)
		{
			return;
		}
		ExlRow exlData = ExlDataMgr.BuffData.GetRowById(id);
		if (exlData==null)
		{
			return;
		}
		exlData = ExlDataMgr.Buffers.GetRowById(int.Parse(exlData.GetRowField(ExlField_BuffData.BuffID).ToString()));
		if (exlData==null)
		{
			return;
		}
		
		string spriteName = exlData.GetRowField(ExlField_Buffers.ShowIcon).ToString();
		player.BuffEffectUI.RemoveIcon(spriteName);
	}

	public void SetFightRound(int fight)
	{
		BattleUICtl.Instance.SetFightAttackNum(fight);
	}

    public void DisplayFightShanBi(PlayerCtl player)
    {
        SetBuffEffectUIById(3, player, 0);
    }

    public void DisplayFightPingZhang(PlayerCtl player)
    {
        SetBuffEffectUIById(404, player, 0);
    }

	/// <summary>
	/// Converts a world point to UI space: it lifts the point, projects it to the screen with the
	/// 3D camera, then unprojects it with the UI camera at a depth equal to that camera's negated
	/// z. Both cameras come from Instance, so Awake must have run.
	/// </summary>
	public static Vector3 Pos3DToUIPos(Vector3 pos)
	{
		pos.y += Instance._FightNumHight;
		Vector3 uiPos = Instance.Camera3D.WorldToScreenPoint(pos);
		uiPos.z = -Instance.CameraUI.transform.position.z;
		uiPos = Instance.CameraUI.ScreenToWorldPoint(uiPos);
		return uiPos;
	}
	#endregion
	
	#region Prop



	public PlayerCtl CurrPlayer
	{
		get
		{
			return _CurrPlayer;
		}
		set
		{
			_CurrPlayer = value;
		}
	}

	/// <summary>
	/// Every set also writes the new value to PlayerPrefs under PlaySpeedName.
	/// </summary>
	public float PlaySpeed
	{
		get
		{
			return _PlaySpeed;
		}
		set
		{
			_PlaySpeed = value;
			PlayerPrefs.SetFloat(PlaySpeedName, _PlaySpeed);
		}
	}

	#endregion
}
