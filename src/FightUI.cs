/*
 * Plays one floating combat popup for a value, an attack number or a dodge. Each Init method
 * places the popup at a world point with z set to 0, shows the matching element, starts the scale
 * tween and snaps alpha to full. When the scale tween ends, state is set and Update counts down
 * time at battle play speed; at zero, a fade and a rise start. The end of the fade hides the
 * object and restores time, so the same instance can be reused.
 */
using UnityEngine;

public class FightUI : MonoBehaviour
{
	public UILabel Text;
	public UILabel Attack;
	public UISprite dodgeSpr;
	public UILabel Text1;
	public UILabel Attack1;
	public UISprite dodgeSpr1;
	private bool state;
	public float time;
	public float distance;
	public Vector3 scaleformvect3;
	public Vector3 scaletovect3;
	public TweenAlpha tweenalpha;
	public TweenScale tweenScale;
	public TweenPosition tweenPostion;

	/// <summary>
	/// Copy of the inspector value of time, taken in Start and used to refill the countdown.
	/// </summary>
	private float times;
	private Vector3 vect3;

	public float ScaleDuration = 1f;
	public float PositionDuration = 1f;
	public float aphaValue = 1f;

	void Awake ()
	{

	}

	void Start ()
	{
		times = time;
	}

	void Update ()
	{
		if (state) 
		{
			// The countdown is scaled by PlaySpeed, so, for example, a time of 1 at speed 2 runs
			// out after 0.5 seconds.
			time -= Time.deltaTime * BattleSceneCtl.Instance.PlaySpeed;

			if (time <= 0)
			{
				state = false;
 
				AvtivityNext ();
			}
		}
	}

	void AvtivityNext ()
	{
 
		tweenalpha.from = aphaValue;
		tweenalpha.to = 0;
		tweenalpha.duration = this.PositionDuration / BattleSceneCtl.Instance.PlaySpeed;
		tweenalpha.ResetToBeginning ();

		Vector3 v3 = transform.localPosition;
		tweenPostion.from = v3;
		// For example, a localPosition y of 100 and a distance of 50 make the popup rise to 150
		// over PositionDuration / PlaySpeed seconds.
		v3.y += distance;
		tweenPostion.to = v3;
		tweenPostion.duration = this.PositionDuration / BattleSceneCtl.Instance.PlaySpeed;

		tweenalpha.callWhenFinished = "AlphaFished";
		tweenalpha.eventReceiver = gameObject;

		tweenPostion.ResetToBeginning ();
		tweenPostion.PlayForward ();
		tweenalpha.PlayForward ();
	}

	private void AlphaFished ()
	{
		gameObject.SetActive (false);
		time = times;
	}


	void Init ()
	{ 
		// A 0.001-second tween snaps alpha to aphaValue; clearing callWhenFinished stops this
		// tween from calling AlphaFished, which would hide the popup straight away.
		tweenalpha.to = aphaValue;
		tweenalpha.duration = 0.001f;
		tweenalpha.ResetToBeginning ();
		tweenalpha.callWhenFinished = null;
		tweenalpha.PlayForward ();

	}


	public void Init (int lifeValue, Vector3 vect3)
	{

		if (Text == null)
		{
			return;
		}
		vect3.z = 0;
		gameObject.transform.position = Vector3.Lerp (gameObject.transform.position, vect3, 0.5f);
		gameObject.transform.position = vect3;
		this.vect3 = vect3;
		Text.text = lifeValue.ToString ();
		Text1.text = lifeValue.ToString ();
		gameObject.SetActive (true);
		Text.gameObject.SetActive (true);
		Attack.gameObject.SetActive (false);

		GetGameScale ();
		Init ();
	}

	void GetGameScale ()
	{ 
		tweenScale.from = scaleformvect3;
		tweenScale.to = scaletovect3;
		tweenScale.duration = this.ScaleDuration / BattleSceneCtl.Instance.PlaySpeed;
		// TweenScaleFinish starts the countdown that leads to the fade.
		tweenScale.callWhenFinished = "TweenScaleFinish";
		tweenScale.eventReceiver = gameObject;

		tweenScale.ResetToBeginning ();
		tweenScale.PlayForward ();
	}

	public void InitAttack (int attack, Vector3 vect3)
	{
		if (Attack == null)
		{
			return;
		}
		vect3.z = 0;
		gameObject.transform.position = vect3;
		this.vect3 = vect3;
		Attack.gameObject.SetActive (true);
		Text.gameObject.SetActive (false);
		gameObject.SetActive (true);
		Attack.text = attack.ToString ();
		Attack1.text = attack.ToString ();
		GetGameScale ();
		Init ();

	}

	/// <summary>
	/// Like the other Init methods, the alpha is reset here, so a reused instance is visible again.
	/// </summary>
	public void InitDodge (Vector3 vect3)
	{ 
		dodgeSpr.gameObject.SetActive (true);
		gameObject.transform.position = vect3;
		this.vect3 = vect3;
		gameObject.SetActive (true);
		GetGameScale ();
		Init ();
	}

	public void TweenScaleFinish ()
	{
		state = true;
	}

	public bool GetState ()
	{
		return state;
	}
}
