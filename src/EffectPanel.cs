/*
 * Plays one animated image from a row of the Effect table. OnTexture loads the texture and sets
 * its size, depth, pivot and position, then starts a scale, position or rotation tween or a
 * continuous spin. Rows chain through NextId: the next row is stored before the tween starts and
 * is played when a tween's finish callback fires, so a sequence runs until a row has NextId -1.
 * The movement kind and tween style come from the same row.
 */
using UnityEngine;


using System;

public class EffectPanel : MonoBehaviour {
	public EffectType Type = EffectType.Effect_Login;
	public EffectMovment Movment = EffectMovment.Effect_Scale;
	
	public UITweener.Style Mode = UITweener.Style.Once;
	
	public UITexture TextureObj;
	
	public TweenScale ScaleObj;
	
	public TweenPosition PositionObj;
	
	public TweenRotation RotationObj;
	
	/// <summary>
	/// Set by OnRotate; while it is true, Update spins the texture by angle degrees per second
	/// around z.
	/// </summary>
	private bool RotateState = false;
	
	private Vector3 angle;

	/// <summary>
	/// The row to play after the current tween ends, or null when the chain stops.
	/// </summary>
	private ExlRow Nextline;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if (RotateState)
		{
			TextureObj.transform.Rotate(angle * Time.deltaTime);
		}
	}
	
	public void TweenScaleFinish()
	{
		if (Nextline != null)
		{
			OnTexture(Nextline);
		}
	}
	
	public void TweenPositionFinish()
	{
		// A position tween ends by snapping the panel's own UITexture to its pixel-perfect size
		// before the next row plays.
		this.GetComponent<UITexture>().MakePixelPerfect();
		
		if (Nextline != null)
		{
			OnTexture(Nextline);
		}
	}
	
	public void TweenRotationFinish()
	{
		if (Nextline != null)
		{
			OnTexture(Nextline);
		}
	}

	public void OnTexture(ExlRow line)
	{
		// Cleared first so that a row with NextId -1 ends the chain instead of replaying the
		// previous next row.
		Nextline = null;

		int _nextid = (int)line.GetRowField(ExlField_Effect.NextId);
		if (_nextid != -1)
		{
			Nextline = ExlDataMgr.Effect.GetRowById(_nextid);
		}
		// The logo row loads a texture name with a language suffix from Global.checkLanguage and
		// falls back to the English texture when that one is missing.
		if(line.GetRowField(ExlField_Effect.Icon).ToString()=="Textures/Effectdl/dl_LOGO")
		{
		string str = PlayerPrefs.GetString("SystemLanguage");
		TextureObj.mainTexture  = LoadTexture(line.GetRowField(ExlField_Effect.Icon).ToString()+"_"+Global.checkLanguage(Application.systemLanguage.ToString()));
			if(TextureObj.mainTexture == null)
			{
				TextureObj.mainTexture  = LoadTexture(line.GetRowField(ExlField_Effect.Icon).ToString()+"_"+Global.checkLanguage("English"));
			}

		}
		else
		{
			TextureObj.mainTexture  = LoadTexture(line.GetRowField(ExlField_Effect.Icon).ToString());
		}
		Vector2 WHSize = GetSize(line.GetRowField(ExlField_Effect.Size).ToString());
		
		// A size of "0", an empty value or a value without exactly two parts gives (0,0), which
		// means the texture's own pixel size is used.
		if (WHSize.x == 0f && WHSize.y == 0f)
		{
			WHSize.x = TextureObj.mainTexture.width;
			WHSize.y = TextureObj.mainTexture.height;
		}
		
		TextureObj.height = (int)WHSize.y;
		TextureObj.width = (int)WHSize.x;
		
		int _depth = (int)line.GetRowField(ExlField_Effect.Depth);
		TextureObj.depth = _depth;
		
		// Aspect values 0 to 8 select a pivot; 0 and any value outside that range give Center.
		int _pivot = (int)line.GetRowField(ExlField_Effect.Aspect);
		
		if (_pivot == 0)
		{
			TextureObj.pivot = UIWidget.Pivot.Center;
		}
		else if (_pivot == 1)
		{
			TextureObj.pivot = UIWidget.Pivot.Top;
		}
		else if (_pivot == 2)
		{
			TextureObj.pivot = UIWidget.Pivot.TopLeft;
		}
		else if (_pivot == 3)
		{
			TextureObj.pivot = UIWidget.Pivot.TopRight;
		}
		else if (_pivot == 4)
		{
			TextureObj.pivot = UIWidget.Pivot.Left;
		}
		else if (_pivot == 5)
		{
			TextureObj.pivot = UIWidget.Pivot.Right;
		}
		else if (_pivot == 6)
		{
			TextureObj.pivot = UIWidget.Pivot.Bottom;
		}
		else if (_pivot == 7)
		{
			TextureObj.pivot = UIWidget.Pivot.BottomLeft;
		}
		else if (_pivot == 8)
		{
			TextureObj.pivot = UIWidget.Pivot.BottomRight;
		}
		else
		{
			TextureObj.pivot = UIWidget.Pivot.Center;
		}
		
		Vector2 LocalSize = GetSize(line.GetRowField(ExlField_Effect.Place).ToString());
		
		TextureObj.gameObject.transform.localPosition = new Vector3(LocalSize.x, LocalSize.y, 0f);
		
		Movment = (EffectMovment)(int)line.GetRowField(ExlField_Effect.Movment);
		
		// The table counts Mode from 1, so a value of 1 gives the first UITweener.Style member.
		Mode = (UITweener.Style)((int)line.GetRowField(ExlField_Effect.Mode) - 1);
		
		switch (Movment)
		{
			case EffectMovment.Effect_Rotate:
				OnRotate(line);
				break;
			case EffectMovment.Effect_Scale:
				OnTweenScale(line);
				break;
			case EffectMovment.Effect_Position:
				OnTweenPosition(line);
				break;
			case EffectMovment.Effect_MoveRotate:
				OnTweenRotate(line);
				break;
			default:
				break;
		}
	}
	
	private void OnTweenScale(ExlRow line)
	{
		float FormScale = (float)line.GetRowField(ExlField_Effect.ScaleFormor);
		
		float AfterScale = (float)line.GetRowField(ExlField_Effect.ScaleAfter);
		
		float Duration = (float)line.GetRowField(ExlField_Effect.Duration);
		
		string AnimationCurves = line.GetRowField(ExlField_Effect.AnimCurve).ToString();
		
		ScaleObj.from = new Vector3(FormScale, FormScale, 1f);
		
		this.gameObject.transform.localScale = ScaleObj.from;
		
		ScaleObj.to = new Vector3(AfterScale, AfterScale, 1f);
		
		ScaleObj.duration = Duration;
		
		// Reset so that a curve from an earlier row does not carry over when this row names none;
		// an empty value or "0" means none.
		ScaleObj.animationCurve = null;
		
		if (!string.IsNullOrEmpty(AnimationCurves) && AnimationCurves != "0")
		{
			AnimationCurveAsset asset = GameAssetCache.LoadAnimationCurve(AnimationCurves);
			
			if (asset != null)
			{
				ScaleObj.animationCurve = asset.Curve;
			}
		}
		
		ScaleObj.style = Mode;
		
		ScaleObj.callWhenFinished = "TweenScaleFinish";
		
		ScaleObj.enabled = true;
	}
	
	private void OnTweenPosition(ExlRow line)
	{
		Vector2 FromPos = GetSize(line.GetRowField(ExlField_Effect.From).ToString());
		
		Vector2 ToPos = GetSize(line.GetRowField(ExlField_Effect.To).ToString());
		
		Vector2 Place = GetSize(line.GetRowField(ExlField_Effect.Place).ToString());
		
		int Isadapt = (int)line.GetRowField(ExlField_Effect.Breed);
		
		float Duration = (float)line.GetRowField(ExlField_Effect.Duration);
		
		// Breed 2 shifts both ends vertically according to the screen's height-to-width ratio. A
		// ratio near 1.775 (for example 1920/1080 = 1.78) moves them up 30. A ratio of at least
		// 1.52, or one between 1.49 and 1.52, moves them down 40, and a ratio below 1.49 (for
		// example 1080/1920 = 0.56) moves them down 80. A ratio of exactly 1.49 matches no branch
		// and keeps the previous from and to.
		if(Isadapt==2)
		{
			if(Mathf.Abs((float)Screen.height / (float)Screen.width - 1.775f) <0.05f)
			{
					PositionObj.from = new Vector3(FromPos.x, FromPos.y + 30f, 0f);
					
					PositionObj.to = new Vector3(ToPos.x, ToPos.y + 30f, 0f);
			}
			else if(Mathf.Abs((float)Screen.height / (float)Screen.width)>=1.52f)
			{
					PositionObj.from = new Vector3(FromPos.x, FromPos.y -40f, 0f);
					
					PositionObj.to = new Vector3(ToPos.x, ToPos.y -40f, 0f);
			}
			else if(Mathf.Abs((float)Screen.height / (float)Screen.width)<1.52f&&Mathf.Abs((float)Screen.height / (float)Screen.width)>1.49f)
			{
					PositionObj.from = new Vector3(FromPos.x, FromPos.y  - 40f, 0f);
					
					PositionObj.to = new Vector3(ToPos.x, ToPos.y  - 40f, 0f);
			}
			else if(Mathf.Abs((float)Screen.height / (float)Screen.width)<1.49f)
			{
					PositionObj.from = new Vector3(FromPos.x, FromPos.y  - 80f, 0f);
					
					PositionObj.to = new Vector3(ToPos.x, ToPos.y  - 80f, 0f);
			}


		}
		else
		{
				PositionObj.from = new Vector3(FromPos.x, FromPos.y, 0f);
				
				PositionObj.to = new Vector3(ToPos.x, ToPos.y, 0f);
		}
		
		PositionObj.duration = Duration;

		PositionObj.style = Mode;
		
		

		PositionObj.enabled = true;
	}
	
	/// <summary>
	/// Turns once from 0 to Angle degrees about z over Duration seconds.
	/// </summary>
	private void OnTweenRotate(ExlRow line)
	{
		int Angle = (int)line.GetRowField(ExlField_Effect.Angle);
		
		float Duration = (float)line.GetRowField(ExlField_Effect.Duration);
		
		RotationObj.from = new Vector3(0f, 0f, 0f);
		
		RotationObj.to = new Vector3(0f, 0f, Angle);
		
		RotationObj.duration = Duration;
		
		RotationObj.style = Mode;
		
		RotationObj.enabled = true;
	}
	
	private void OnRotate(ExlRow line)
	{
		// Unlike the tweens, the spin has no end and no finish callback, so a stored Nextline is
		// not played after it.
		int Speed = (int)line.GetRowField(ExlField_Effect.Speed);
		
		angle = new Vector3(0f, 0f, Speed);
		
		RotateState = true;
	}
	
	public Texture LoadTexture(string texture)
	{
		// An empty name or "0" means no texture, and null is returned.
		if (!string.IsNullOrEmpty(texture) && texture != "0")
		{
			return GameAssetCache.LoadTexture(texture, true, true, true);
		}
		
		return null;
	}
	
	public Vector2 GetSize(string sSize)
	{
		Vector2 CurValue = Vector2.zero;
		
		if (string.IsNullOrEmpty(sSize) || sSize == "0")
		{
			return CurValue;
		}
		
		// Expects "x,y", so "120,-40" gives (120,-40); any other number of parts gives (0,0), and
		// a non-numeric part makes float.Parse throw.
		string[] vs = sSize.Split(',');
		
		if (vs != null && vs.Length == 2)
		{
			CurValue.x = float.Parse(vs[0]);
			
			CurValue.y = float.Parse(vs[1]);
		}
		
		return CurValue;
	}
}
