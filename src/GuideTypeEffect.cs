/*
 * Shows a guide detail's '#'-separated text one part per click in a label carrying a
 * TypewriterEffect, then fades the panel out and closes it. InitGuideTypeEffect loads the row and
 * shows the first part. ClickGuideShipTips plays the row's completion sound and advances to the
 * next part. Close runs when the fade finishes: it destroys the panel and, for a guide's final
 * detail, ends the guide. Several steps send extra guide messages for one particular guide and
 * detail id.
 */
using System;


using System.Linq;



using Object = UnityEngine.Object;

using UnityEngine;



//新手引导小弹窗

public class GuideTypeEffect : MonoBehaviour

{

	public GameObject AllPanel;

	

	public GameObject MoreText;

	

	public UISprite Marker;

	

	private TypewriterEffect twe;

	

	UILabel Des;

	

	public TweenAlpha TA;

	

	/// <summary>

	/// 文字是否打印完毕

	/// </summary>

	private bool PlayTypeOver = false;



	/// <summary>

	/// 是不是本引导的最后一个计算

	/// </summary>

	private bool BeOver = false;



	private void Awake()

	{

		twe = gameObject.GetComponent<TypewriterEffect>();

		// Typing speed comes from a game config argument parsed as an integer.
		twe.charsPerSecond = int.Parse(ExlField_GameConfig.GetArg1(45).ToString());
        

		Des = gameObject.GetComponent<UILabel>();

		MoreText.SetActive(false);

	}

	

	

	private void Start()

	{

		if (TA != null)

		{

			des_index = 0;

			// For that one guide and detail id, des_index is reset and a progress message is sent
			// before the fade-in plays.
			if (UIGuideMgr.Instance.GuideId == 2 && UIGuideMgr.Instance.GuidetailID == 14)

			{

                GameSendMsg.C2SAddNewGuide(-1,14);

			}

			TA.PlayForward();

		}

	}

	

	private void SetMarker()

	{

		if (Marker.enabled)

		{

			Marker.enabled = false;

		}

		else

		{

			Marker.enabled = true;

		}

	}



	#region 设置TWEEN

	

	/// <summary>

	/// 初始化文字

	/// </summary>

	ExlRow line;



	/// <summary>

	/// 文字播放的序号

	/// </summary>

	int des_index = 0;

	

	public void InitGuideTypeEffect(ExlRow line)

	{

		this.line = line;



		if ((int)line.GetRowField(ExlField_GuideDetail.Next)==-1)

		{

			BeOver = true;

		}

		else

		{

			BeOver = false;

		}

		

		string des = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_GuideDetail.Text).ToString());

		

		string [] ss = des.Split('#');

		for (int i = 0; i < ss.Length; i++)

		{

			AllDes[i] = ss[i];

		}

		

		ThisDesCount = 0;

		AllDesCount = ss.Length;



		InitGuideTypeEffect2();

	}







	/// <summary>
	/// For that special guide step, des_index selects a message: 1 sends one message and moves on
	/// to 2, and 2 sends another. An empty label sends nothing, and at most one message is sent per
	/// call. The more-text indicator then follows PlayTypeOver.
	/// </summary>
	public void FinishType()
	{
        for (int i = 0; i < AllDes.Length; i++)
        {
            if (Des.text.ToString().Trim() == string.Empty)
            {
                break;
            }
            if (des_index == 2 && UIGuideMgr.Instance.GuideId == 2 && UIGuideMgr.Instance.GuidetailID == 14)

			{

                GameSendMsg.C2SAddNewGuide(-1,18);

				break;

			}

			else if (des_index == 1 && UIGuideMgr.Instance.GuideId == 2 && UIGuideMgr.Instance.GuidetailID == 14)

			{

                GameSendMsg.C2SAddNewGuide(-1,16);

				des_index ++;



				break;

			}
        }
        MoreText.SetActive(PlayTypeOver);
	}

	

	public void InitGuideTypeEffect2()

	{

		PlayTypeOver = true;

		

		if (UIGuideMgr.Instance.GuideId == 2 && UIGuideMgr.Instance.GuidetailID == 14)

		{

            GameSendMsg.C2SAddNewGuide(-1,15);

			des_index = 1;

		}



		InitEffect(AllDes[0]);

	}



	/// <summary>
	/// The typewriter is reset and finished at once, so each part appears in full. The more-text
	/// indicator stays hidden until FinishType runs.
	/// </summary>
	void InitEffect(string des)

	{

        MoreText.SetActive(false);

        Des.text = des;

        twe.ReSetText();

        twe.Finish();

	}

	#endregion





	public void ClickGuideShipTips()

	{

		string res = line.GetRowField(ExlField_GuideDetail.OverSound).ToString();

		int des = (int)line.GetRowField(ExlField_GuideDetail.DetailType);

		// The sound plays on every click, before the typing and tween checks below. A value of "0"
		// or a detail type of 1 means no sound.
		if (res != "0" && des != 1)

		{

			AudioClip pa = GameAssetCache.LoadAudioClip(res, false, true, true);

            if (pa != null)
            {
                BackSoundMgr.Instance.SoundRes.PlayOneShot(pa);
            }
		}

		

		//打印未完成 不播放

		if (!PlayTypeOver)

		{

			// Clicks before InitGuideTypeEffect2 has run are ignored, because PlayTypeOver starts
			// false.
			return;

		}

		

		//动画未播放完毕不播放

		if (TA!=null && TA.enabled)

		{

			return;

		}

		



		ThisDesCount += 1;

		if (ThisDesCount < AllDesCount)

		{

		  InitEffect(AllDes[ThisDesCount]);

		}

		else

		{

			if (TA != null)

			{

				// Past the last part, the alpha tween is reversed to fade from opaque to
				// transparent and is wired to call Close on this object when it ends.
				TA.from = 1.0f;

				TA.to = 0.0f;

				TA.callWhenFinished = "Close";

				TA.eventReceiver = gameObject;

				TA.ResetToBeginning();

				TA.PlayForward();

			}

		}

	}

	#region 引导小弹窗三属性

	// 每步的说明

	private string [] AllDes = new string[10];

	

	// 共有多少说明

	private int AllDesCount = 0;

	

	// 该次说明

	private int ThisDesCount = 0;

	#endregion

	/// <summary>
	/// Always hands control on with Game.C2CGuide and destroys the whole panel. BeOver, set when
	/// Next is -1, also hides the guide box and checks the next guide.
	/// </summary>
	private void Close()

	{

		UIGuideMgr.Instance.isShowMM = false;

		Game.C2CGuide();

		Destroy(AllPanel);



		if (BeOver)

		{

			UIGuideMgr.Instance.Box.SetActive(false);

			UIGuideMgr.Instance.settype (false);

			Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);

			Game.FreshmanGuideMgr.pushOutLevelup();

		}

	}

	

}
