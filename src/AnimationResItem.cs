using UnityEngine;

/// <summary>
/// animation res item.
/// </summary>
public class AnimationResItem 
{
	/// <summary>
	/// The identifier.
	/// id
	/// </summary>
	public int Id;
	
	/// <summary>
	/// The ETrigger condition.
	/// </summary>
	public EAnimTriggerCondition ETriggerCondition;
	
	/// <summary>
	/// The type of the animation.
	///  1.节点  2.目标
	/// </summary>
	public int AnimationType;
	/// <summary>
	/// The animation control.
	/// </summary>
	public UIAnimationCtrl AnimCtrl;

	/// <summary>
	/// The particle system.
	/// </summary>
	public ParticleSystem ParticleSys;

	/// <summary>
	/// The judge in view.
	/// </summary>
	public JudgeJfInView JudgeInView;
	////<summary>
	/// The depth.
	/// . 特效深度
	/// </summary>
	public int Depth;
	/// <summary>
	/// The local scale.
	/// .大小
	/// </summary>
	public string LoacalScale;

	/// <summary>
	/// The local position.
	/// .。位置
	/// </summary>
	public string LoacalPosition;

	/// <summary>
	/// play max count
	/// </summary>
	public float PlayMaxCount;

	/// <summary>
	/// play min count
	/// </summary>
	public float PlayMinCount;

	/// <summary>
	/// stop max time
	/// </summary>
	public float StopMaxTime;

	/// <summary>
	/// The stop mini time.
	/// </summary>
	public float StopMinTime;



	/// <summary>
	/// The animtion res.
	/// .加载资源路径
	/// </summary>
	public string Res;

	/// <summary>
	/// The playing.
	/// </summary>
	public bool Playing;

	/// <summary>
	/// The total time.
	/// </summary>
	public float TotalTime;

	/// <summary>
	/// The curr time.
	/// </summary>
	public float CurrTime;

	/// <summary>
	/// The is play1 frame.
	/// </summary>
	public bool IsPlay1Frame;

	/// <summary>
	/// The is play1 frameing.
	/// </summary>
	public bool IsPlay1Frameing;

	/// <summary>
	/// The stoped active.
	/// </summary>
	public bool StopedActive;
	
}
