/*
 * Runs a scrolling announcement banner. Incoming texts are queued in MsgList, with a parallel
 * MsgIndexList of flags (true for texts pushed to the front). Every tenth frame, LateUpdate frees
 * RollPrompt slots whose tween has finished and starts the head message on an idle slot once its
 * partner has scrolled far enough left. The banner hides again after both slots have been idle for
 * a while. The two RollPrompt slots point at each other through _Zother, so each can check its
 * partner's position and flag. A separate SetText path shows a single fading tip label.
 */
using UnityEngine;
using System.Collections.Generic;

public class TipsMgr : MonoBehaviour
{
		/// <summary>
		/// Label for the plain SetText tip. RollText disables it before queueing rolling text.
		/// </summary>
		public UILabel _text; 
		public UITexture _bgSprite;
		/// <summary>
		/// Only when this is true does Awake build the queue and slots and LateUpdate do any work.
		/// </summary>
		public bool _ifRoll = false;
		/// <summary>
		/// Set true by SetText, and nothing here sets it back. After the first tip, the colour is
		/// only re-applied when the text id changes.
		/// </summary>
		bool disappear = false;
		
		List<string> MsgList;
		/// <summary>
		/// Kept index-aligned with MsgList. Every entry from pushTextBack is false and only
		/// pushTextFront adds true, so inserting text mid-list while adding its false flag at the
		/// end keeps the pairs consistent.
		/// </summary>
		List<bool> MsgIndexList;
	
		int StartX;
		int EndX;	
		int PanelWidth;
	
		bool PromptShowing;		
		int _lastTextId = -1;
	
		float PromptHideCount = 0;
		
		public int _Rollspeed = 200;
		public int _MsgListCountMax = 10;
		public float _TimePromptHide = 0.4f;	
		
		RollPrompt[] PromptList;
		
		int SpaceMin = 200;
		/// <summary>
		/// True while a text queued with id -1 sits at the end of MsgList. Later back-pushed texts
		/// are inserted before it so it stays last.
		/// </summary>
		bool hasClientText = false;

		public static readonly Color[] _commonColor = new Color[6];
		/// <summary>
		/// Refills the shared palette by index. RollText and both SetText paths call it before
		/// reading colours.
		/// </summary>
		public static void CommonColor()
		{
			_commonColor[0] = Color.white;
			_commonColor[1] = new Color(255 / 255f, 155 / 255f, 0/ 255f);
			_commonColor[2] = Color.red;
			_commonColor[3] = Color.yellow;
			_commonColor[4] = new Color(0/ 255f, 144 / 255f, 248/ 255f);
		}

		public int StartPosX { get { return StartX; } }
	
		void LateUpdate()
		{				 
			if(_ifRoll == false) return;

			// The body runs only every tenth frame, so deltaTime times 10 roughly matches the time
			// that has passed between checks.
			if(Time.frameCount%10 == 0)
			{
				resetDisableLabels();
				
				if(MsgList.Count == 0)	
				{
					if(PromptShowing == true) 
					{			
						// _Float true means the slot is idle.
						if(PromptList[0]._Float == true && PromptList[1]._Float == true)
						{	
							PromptHideCount += Time.deltaTime*10;
							if(PromptHideCount >= _TimePromptHide)				//两条都空闲时，停留一会再隐藏
							{	
								PromptHideCount = 0;
								setvisible(false);
							}
						}
						else PromptHideCount = 0;							//还有公告在滚动，不能隐藏
					}
					
					return;
				}
						
				if(PromptShowing == false)	 setvisible(true);					
									
				// When both slots are idle, slot 0 starts. Otherwise an idle slot starts only once
				// its partner's right edge plus SpaceMin is left of StartX. Example: partner at x
				// -50 with width 100 gives -50+100+200 = 250 < 300, so it starts.
				if(PromptList[0]._Float == true && PromptList[1]._Float == true) 
				{
					SetNewPrompt(PromptList[0]);
				}
				else foreach (RollPrompt t in  PromptList)
				{
					if(t._Float == false) continue;
					
					if(t._Zother._label.transform.localPosition.x + t._Zother.LabelWidth + SpaceMin< StartX)
					{
						SetNewPrompt(t);
						break;
					}
				}
															
				
			}		
		}		

		public void RollText(int textId, string text, int color, bool makeBox)
		{
			TipsMgr.CommonColor();
				
			if(_text.enabled) _text.enabled = false;
			
			if(text == string.Empty) return;
			
			// Id 2130 jumps the queue and is flagged. Id -1 goes to the back and is pinned as the
			// last entry. Any other id goes to the back, ahead of a pinned entry.
			if(textId == 2130) pushTextFront(text);
			else if(textId == -1) pushTextBack(text,true);			//后端直发
			else pushTextBack(text,false);
		}
		
		
		//显示或隐藏滚动公告对象	
		void setvisible(bool ifvis)
		{
			PromptShowing = ifvis;
			gameObject.SetActive(ifvis);
		}
		
		//往后添加公告
		void pushTextBack(string text,bool isLastIndex)
		{
			// A full queue silently drops back-pushed texts. pushTextFront has no such cap.
			if(MsgList.Count >= _MsgListCountMax) return;
			if(isLastIndex)
			{
				MsgList.Add(text);
				hasClientText = true;
			}
			else if(hasClientText)
			{
				// Example: [A, C] with C pinned, then B arrives, giving [A, B, C].
				MsgList.Insert(MsgList.Count - 1, text);
			}else
			{
				MsgList.Add(text);
			}	
			MsgIndexList.Add(false);
			
		}
	
		
		//背景渐变
		void StartBgAlpha(float flo1,float flo2)
		{
			// Jumps the alpha to flo1, then tweens to flo2 over 0.2 s.
			Color color = _bgSprite.color;
			color.a = flo1;
			_bgSprite.color = color;
			
			Color color1 = _bgSprite.color;
			color1.a = flo2;
			TweenColor.Begin(_bgSprite.gameObject,0.2f,color1);	
		}
	
		
		//检查是否有显示结束了的公告
		void resetDisableLabels()
		{
			foreach(RollPrompt t in PromptList)
			{
				// A finished TweenTransform is disabled, so this returns the slot to StartX and
				// marks it idle for reuse.
				if(t._LabTransf.enabled == false)
				t.reset(new Vector3(StartX,0,0));
			}
		}
		
		void MakeBoxPretty(bool isShow)
		{
			TweenTransform t = gameObject.GetComponentInChildren<TweenTransform>();
			t.enabled = isShow;
			
			// Restarts the tween from its first frame each time the box is shown.
			if(isShow) t.ResetToBeginning();
		
		}
		
		
		//往前添加公告
		void pushTextFront(string text)
		{
			MsgList.Insert(0,text);
			MsgIndexList.Insert(0,true);
		}
		
		void Awake()
		{
			if(_ifRoll == true)
			{
				// The banner spans -PanelWidth/2 to +PanelWidth/2, taken from the background's x
				// scale.
				PanelWidth = (int)_bgSprite.transform.localScale.x;
				StartX = PanelWidth/2;
				EndX = -PanelWidth/2;
				
				
				PromptList = new RollPrompt[2];	
				// Links the two slots as partners for the spacing and flag checks in LateUpdate
				// and SetNewPrompt.
				PromptList[0]._Zother = PromptList[1];
				PromptList[1]._Zother = PromptList[0];
				
				MsgList = new List<string>();
				MsgIndexList = new List<bool>();
			}
		}
		
		void TweenColorEnd()
		{
			gameObject.SetActive(false);
		}
		
			
		//关闭弹框
		public void End()
		{
			gameObject.SetActive(false);
		}
		
		//发出下一条公告
		public void SetNewPrompt(RollPrompt target)
		{
			// Requires a non-empty queue. LateUpdate only calls this after checking MsgList.Count.
			target._label.text = MsgList[0];
			target._Float1 = MsgIndexList[0];
		
			// Flagged texts use palette index 2 and bring the panel forward to z -20. Other texts
			// use index 1, and return the panel to z 20 unless the partner slot is showing a
			// flagged text.
			if(target._Float1 == true) 
			{							
				target._label.color = TipsMgr._commonColor[2];
					
				gameObject.transform.localPosition = new Vector3(0,0,-20);			
			}
			else 
			{			
				target._label.color = TipsMgr._commonColor[1];
				
				if(target._Zother._Float1 == false)
				{
					if(MsgIndexList.Count == 0)
					{
						gameObject.transform.localPosition = new Vector3(0,0,20);
					}
					else
					{
						if(MsgIndexList[0] == false)
						{
							gameObject.transform.localPosition = new Vector3(0,0,20);
						}
					}
				
				}
					
					
			}
			
			
			target._LabTransf.enabled = true;	
			target._Float = false;	
			
			// The end point puts the label's full width past the left edge. Duration is distance
			// over speed, e.g. from 300 to -(100)+(-300) = -400 at speed 200 gives 3.5 s.
			target._LabTransf.to.transform.localPosition = new Vector3(-target.LabelWidth + EndX,0,-1);			
			target._LabTransf.duration = (target._LabTransf.from.transform.localPosition.x - target._LabTransf.to.transform.localPosition.x)/_Rollspeed;			
			
			MsgList.RemoveAt(0);
			MsgIndexList.RemoveAt(0);
			
			// An empty queue can no longer hold a pinned entry.
			if(MsgList.Count == 0 && hasClientText)
			{
				hasClientText = false;
			}
		}

		
		//普通公告提示
		void SetText(int textId, string text, int color,bool makeBox)
		{
			TipsMgr.CommonColor();
			
			// Colour indexes _commonColor, so the colour argument must be 0 to 5.
			if(_lastTextId != textId || disappear == false)
			{
				_text.color = TipsMgr._commonColor[color];	
			}
			
			_lastTextId = textId;		
			_text.text = text;
			disappear = true;
			
			MakeBoxPretty(makeBox);
						
			// Expects a UIFade on the same object to reveal the tip.
			UIFade uf = gameObject.GetComponent<UIFade>();				
			uf.ShowUI();
		}
	
		
		
		/// <summary>
		/// Like StartBgAlpha, but for the tip label, and it returns the tween so callers can hook
		/// its end.
		/// </summary>
		TweenColor  StartTipsAlpha(float flo1,float flo2)
		{
			Color color = _text.color;
			color.a = flo1;
			_text.color = color;
			
			Color color1 = _text.color;
			color1.a = flo2;
			return TweenColor.Begin(_text.gameObject,0.2f,color1);	
		}
		
		public void SetText(int textId, string text, int color)
		{	
			SetText(textId,text,color,false);						
		}
		
}

/// <summary>
/// One scrolling slot in the banner. _Float marks it idle, _Float1 marks it as holding a flagged
/// text, and _Zother is its partner.
/// </summary>
public class RollPrompt
{
	public UILabel _label;

	public bool _Float = true;
	public bool _Float1;
	
	public TweenTransform _LabTransf;
	public RollPrompt _Zother;	
	
	public RollPrompt(UILabel label,Vector3 stapos)
	{
		_label = label;
		
		// With a null label no tween is fetched, so reset and SetNewPrompt can't be used on that
		// slot.
		if(_label != null)
		{
			_LabTransf = _label.GetComponent<TweenTransform>();
			_LabTransf.enabled = false;
			
			_label.transform.localPosition = stapos;
			// The tween starts from the spawn x at z -1, matching the z used for its end point.
			_LabTransf.from.transform.localPosition = new Vector3(stapos.x,0f,-1);
		}
	}
			
	
	public int LabelWidth
	{
		get{ 
		return _label.width * _label.bitmapFont.defaultSize ;
		}
	}
	
	public void reset(Vector3 pos)
	{		
		_label.text = string.Empty;
		_Float1 = false;
		_Float = true;		
		// Rewinds the tween so the next SetNewPrompt plays it from the start position.
		_LabTransf.ResetToBeginning();		
		_label.transform.localPosition = pos;
	}
}
