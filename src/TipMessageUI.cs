/*
 * Displays one tip with NGUI widgets and times how long it stays. InitTipMessage fills the labels,
 * icon and frame from a Cue row and starts a 0.3 s fade-in. After the fade-in, a 2 s countdown in
 * Update starts a fade-out whose end calls HideMessage2, and a separate Invoke calls HideMessage2
 * 2 s after the show. HideMessage2 deactivates the object and asks TipMessageMgr for the next
 * queued tip.
 */
using UnityEngine;
using System.Collections.Generic;

public class TipMessageUI : MonoBehaviour 
{
	public UILabel TitleLab;
	public UILabel DescLab;
	public UITexture	IconImgTex;
	public UISprite	IconImgSpr;
	//tip的品质图标
	public UITexture TipTex;
	public UISprite TipSpr;
	
	/// <summary>
	/// True while the KEEPTIME countdown runs; set only when the fade-in finishes.
	/// </summary>
	private bool bol;
	/// <summary>
	/// Seconds left on screen after the fade-in; HideMessage2 resets it to 2.
	/// </summary>
	private float KEEPTIME = 2f;
	/// <summary>
	/// Fade-in and fade-out duration in seconds.
	/// </summary>
	private float Delay = 0.3f;
	private bool Poop;
	
	private TweenAlpha TA;
	/// <summary>
	/// Index 0 is the fade-in finish callback and index 1 the fade-out one; rebuilt on each
	/// ShowMessage.
	/// </summary>
	private List<EventDelegate> tweenEvtList;
	
	void OnEnable()
	{
		if(TA == null)
		{
			TA = this.gameObject.GetComponent<TweenAlpha>();
		}
	}
	
	/// <summary>
	/// Any deactivation, including TipMessageMgr hiding the box, lets the manager display a tip
	/// again.
	/// </summary>
	void OnDisable()
	{
		TipMessageMgr.SingleAddValue = false;
	}

	/// <summary>
	/// Hides immediately, skipping the fade-out.
	/// </summary>
	public void onClicks()
	{
		HideMessage2();
	}
	
	void Update()
	{
		if(bol)
		{
			KEEPTIME-= Time.deltaTime;
			if(KEEPTIME<0)
			{
				bol = false;
				HideMessage();
			}
		}
	}
	
	public void delTip()
	{

	}
	
	
	public void InitTipMessageTop(string msg)
	{
		DescLab.text = msg;
	}
			
	public void InitTipMessage(int tipId, string title, string msg, string img,string quaimg, int type, ExlRow Tipline)
	{

		ShowMessage();
		
		// The Cue Music column names a Resources path that is played once; "-1" or a missing row
		// means no sound.
		string linestr = Tipline != null ? Tipline.GetRowField(ExlField_Cue.Music).ToString() : "-1";
		if(linestr != "-1")
		{
			AudioClip tempClip = Resources.Load(linestr) as AudioClip;
			BackSoundMgr.Instance.SoundRes.PlayOneShot(tempClip);
		}
		
		// All four images start hidden; the branches below turn on one frame and one icon.
		IconImgSpr.gameObject.SetActive(false);
		IconImgTex.gameObject.SetActive(false);
		TipTex.gameObject.SetActive(false);
		TipSpr.gameObject.SetActive(false);
		
		TitleLab.text = title;
		DescLab.text = msg;
		
		if(Tipline != null)
		{
			int iconType = (int)Tipline.GetRowField(ExlField_Cue.IconType);
			int isGeniuses = (int)Tipline.GetRowField(ExlField_Cue.ResType);
			//外框
			int tiptype = (int)Tipline.GetRowField(ExlField_Cue.IconQuality);
			// An IconQuality above 0 picks a sprite frame by quality; otherwise the texture frame
			// is used.
			if(tiptype>0)
			{
				TipTex.gameObject.SetActive(false);
				TipSpr.gameObject.SetActive(true);
				TipSpr.spriteName = GameAssetCache.GetQualityTipBg(tiptype);
			}
			else
			{
				TipTex.gameObject.SetActive(true);
				TipSpr.gameObject.SetActive(false);
			}
			// With IconType 0, ResType decides the icon. 0 loads img as a texture and 1 uses img
			// as a sprite name. Any other value loads a texture whose path depends on type: img
			// for 0–3, 6 and 8–10, the academy icon folder plus img for 4, 5 and 7, and empty for
			// the rest.
			if(iconType == 0)
			{
                string str = string.Empty;
                if (isGeniuses == 0)
                {
				IconImgTex.gameObject.SetActive(true);
				IconImgSpr.gameObject.SetActive(false);
                    IconImgTex.mainTexture = GameAssetCache.LoadTexture(img, true, true, true);
				}
				else if(isGeniuses == 1)
				{
					IconImgTex.gameObject.SetActive(false);
					IconImgSpr.gameObject.SetActive(true);
					IconImgSpr.spriteName = img;
				}
				else
				{
					IconImgTex.gameObject.SetActive(true);
					IconImgSpr.gameObject.SetActive(false);
                    switch (type)
                    {
                        case 0:
                        case 2:
                        case 3:
                        case 6:
                        case 8:
                        case 9:
                        case 10:

					 str = img;
                            break;
                        case 1:
					str = img;
                            break;
                        case 4:
                        case 5:
                        case 7:
                            str = "Textures/City/AcademyIcons/" + img;
                            break;
                    }
				    IconImgTex.mainTexture = GameAssetCache.LoadTexture(str, true, true, true);
				}
			}
			else
			{
				if(iconType == 11)
				{
					if(Tipline != null)
					{
						// tipId here is the EmpireQuest id that TipMessageMgr put in TipId for
						// type 11; a Quest_Qua above 0 replaces the frame.
						ExlRow quest_row = ExlDataMgr.EmpireQuest.GetRowById(tipId);
						int quest_qua = (int)quest_row.GetRowField(ExlField_EmpireQuest.Quest_Qua);
						if(quest_qua > 0)
						{
							TipSpr.gameObject.SetActive(true);
							TipTex.gameObject.SetActive(false);
							TipSpr.spriteName = GameAssetCache.GetQualityTipBg(quest_qua);

						}
					}
				}
				else if (iconType == 10 || iconType == 1 || iconType == 12 || iconType == 7)
				{
					// These types receive a quality sprite name already computed by TipMessageMgr
					// in quaimg.
					TipSpr.gameObject.SetActive(true);
					TipTex.gameObject.SetActive(false);
					TipSpr.spriteName = quaimg;
				}

				IconImgSpr.gameObject.SetActive(false);
				IconImgTex.gameObject.SetActive(true);
				IconImgTex.mainTexture = GameAssetCache.LoadTexture(img, true, true, true);
			}
		}
	}
	
	//Show
	void ShowMessage()
	{
		{
			// ShowMessage2 starts the countdown when the fade-in ends. HideMessage2 is also
			// scheduled for 2 s later, while the fade path needs about 0.3 + 2 = 2.3 s, so with
			// the default values the scheduled call comes first.
			tweenEvtList = new List<EventDelegate>();
			tweenEvtList.Add(new EventDelegate(ShowMessage2));
			tweenEvtList.Add(new EventDelegate(HideMessage2));
			
			if(TA == null)
			{
				TA = this.gameObject.GetComponent<TweenAlpha>();
			}
			Invoke("HideMessage2",2);
			if(TA != null)
			{
				TA.from = 0;
				TA.to = 1;
				TA.duration = Delay;
				TA.SetOnFinished(tweenEvtList[0]);
				TA.ResetToBeginning();
				TA.Play();
			}
		}
	}
	
	void ShowMessage2()
	{
		// Removing the callback keeps later plays of the same tween from restarting the countdown.
		TA.RemoveOnFinished(tweenEvtList[0]);
		bol = true;
	}
	
	/// <summary>
	/// 隐藏
	/// </summary>
	void HideMessage()
	{
		if(TA == null)
		{
			TA = this.gameObject.GetComponent<TweenAlpha>();
		}
		if(TA != null)
		{
			// Reverse fade from 1 to 0 over Delay; its end calls HideMessage2.
			TA.from = 1;
			TA.to = 0;
			TA.duration = Delay;
			TA.SetOnFinished(tweenEvtList[1]);
			TA.ResetToBeginning();
			TA.Play();
		}
	}
	
	//Hide
	void HideMessage2()
	{		
		// Cancelling the pending Invoke keeps a tip hidden early, by click or fade-out, from also
		// ending the next tip.
		CancelInvoke("HideMessage2");
		TA.RemoveOnFinished(tweenEvtList[1]);
		KEEPTIME = 2f;
		
		this.gameObject.SetActive(false);
		TipMessageMgr.SingleAddValue = false;
		// OnTipsDestroy drops this tip from the queue and may at once reinitialise and reactivate
		// this same object for the next one.
		Singleton<TipMessageMgr>.Instance.OnTipsDestroy(false);
	}
}
