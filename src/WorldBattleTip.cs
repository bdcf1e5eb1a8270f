/*
 * Shows one battle-result banner that slides in from x 300 to x 0 at its given height, waits 2.8
 * seconds of real time, then slides back and deactivates itself. InitBattleTip sets the text,
 * colours and sound from the result and starts the tween. StartOver begins the countdown when the
 * slide-in ends, and Finish reverses the tween with FinishOver as its end callback. Because one
 * TweenPosition serves both directions, each phase sets its own finish delegate and removes it
 * when it fires.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using net_pb;

public class WorldBattleTip : MonoBehaviour
{
	public UILabel Num;
	public UILabel ResultLabel;
	public GameObject Icon;
	public float Height;
	public UISprite TiaoBg;
	public UISprite KuangBg;
    public GameObject GuideFinger;

	TweenPosition TP;
	List<EventDelegate> tweenEvtList;
	private float CountDown;
	private bool StartCountDown;
	/// <summary>
	/// Colours are given as 0–255 components divided by 255.
	/// </summary>
	Color WinColor = new Color(225/255f, 200/255f, 132/255f, 255/255f);
	Color LoseColor = new Color(204/255f, 177/255f, 177/255f, 255/255f);
	int FightID;
	bool IsFinishing;
	int FormationId;

    /// <summary>
    /// Blocks repeated C2SShowFight requests; OnEnable clears it, so each showing allows one.
    /// </summary>
    bool Clicked;
    bool ShowFinger;

	void Awake()
	{
		TP = gameObject.GetComponent<TweenPosition>();
		Clicked = false;
	}

    void OnEnable()
    {
        Clicked = false;
        ShowFinger = false;
        GuideFinger.SetActive(ShowFinger);
    }

	public void InitBattleTip(int id, int formationid, float height, int result)
	{
        FormationId = formationid;
		// Only result 1 counts as a win; any other value shows the loss styling and plays the
		// battle sound.
		if (1 == result)
		{
			ResultLabel.text = ExlDataMgr.GetText(3958);
			TiaoBg.spriteName = "ZDTS-di_01_huang";
			KuangBg.spriteName = "ZDTS-di_02_huang";
			ResultLabel.color = WinColor;
		}
		else
		{
			ResultLabel.text = ExlDataMgr.GetText(3959);
			TiaoBg.spriteName = "ZDTS-di_01";
			KuangBg.spriteName = "ZDTS-di_02";
			ResultLabel.color = LoseColor;
			AudioClip Clip1 = GameAssetCache.LoadAudioClip("Musics/gnmusic/TanChuang/Ms_TC_ZhanDou", false, true, true);
			if (Clip1 != null)
			{
				BackSoundMgr.Instance.SoundRes.PlayOneShot(Clip1);
			}
		}

		// Without a positive fight id, the formation number and text 3941 are shown and the icon
		// is raised 8 units.
		if (id <= 0)
		{
			Num.text = formationid + ExlDataMgr.GetText(3941);
			Icon.transform.localPosition = new Vector3(0, 8, 0);
		}
		else
		{
			Num.text = string.Empty;
			Icon.transform.localPosition = Vector3.zero;
		}

		IsFinishing = false;
		CountDown = 2.8f;
		var lv = Game.CityMgr.BuildLevel(BuildingType.CVBase);
		// At CVBase level 6 the guide finger shows, and the quest finger is hidden for the length
		// of the countdown.
		if(6 == lv)
		{
			GuideFinger.SetActive(true);
			if(AjustQuest.Instance != null)
			{
					AjustQuest.Instance.CloseQuestFinger();
					AjustQuest.Instance.HideThisFinger(CountDown);
			}
		}
		else
		{
			GuideFinger.SetActive(false);
		}
		// The countdown waits for StartOver, which runs when the slide-in ends.
		StartCountDown = false;
		Height = height;
		gameObject.transform.localPosition = new Vector3(300, height, 0);
		FightID = id;
		StartPlay();
	}

	void StartPlay()
	{
		tweenEvtList = new List<EventDelegate>();
		tweenEvtList.Add(new EventDelegate(StartOver));
		TP.from = new Vector3(300, Height, 0);
		TP.to = new Vector3(0, Height, 0);
		TP.SetOnFinished(tweenEvtList[0]);
		TP.ResetToBeginning();
		TP.PlayForward();
	}

	void StartOver()
	{
		// Removing the delegate keeps StartOver from firing again when Finish replays the same
		// tween.
		TP.RemoveOnFinished(tweenEvtList[0]);
		StartCountDown = true;

        JudgeGuide();
	}

    void JudgeGuide()
    {
        // The battle guide check runs only when UIGuideMgr.gettype() is false and the formation's
        // carrier has a plane.
        if (!UIGuideMgr.gettype() && Game.CVMgr.HavePlaneOnAC(FormationId))
        {
            Game.FreshmanGuideMgr.JodgeBattle(GuideTouchTypeEnum.BattleTip);
        }

        if (null != UIGuideMgr.Instance && UIGuideMgr.Instance.GuideForGotoSeeBattle)
        {
            ShowFinger = true;
            
	        GuideFinger.SetActive(ShowFinger);
	        
            if (UIGuideMgr.Instance != null)
            {
                UIGuideMgr.Instance.settype(ShowFinger);
            }
        }
    }

    void GuideOver()
    {
        // Only a tip that raised the finger in JudgeGuide ends guide 37 and clears the guide
        // flags.
        if (ShowFinger)
        {
            ShowFinger = false;
	        GuideFinger.SetActive(ShowFinger);
            UIGuideMgr.Instance.GuideForGotoSeeBattle = false;
            if (UIGuideMgr.Instance != null)
            {
                UIGuideMgr.Instance.settype(false);
            }
            Game.FreshmanGuideMgr.EndGuide(37);
            WorldUIMain.Instance.JudgeWeakGuide();
        }
    }

	void Update()
	{
		if (StartCountDown)
		{
			// RealTime.deltaTime keeps the countdown running regardless of Time.timeScale.
			CountDown -= RealTime.deltaTime;
			if (CountDown < 0)
			{
				// During guide 12 the countdown stops without finishing, so the tip stays until it
				// is clicked away.
				if (null != UIGuideMgr.Instance && 12 == UIGuideMgr.Instance.GuideId)
				{
					StartCountDown = false;
					return;
				}
				Finish();
			}
		}  
	}

	public void ClickOther()
	{
		if (IsFinishing)
		{
			return;
		}
		// Finishes every visible tip whose tween is not running, this one included; tips still
		// sliding are skipped.
		foreach (var item in WorldUIMain.Instance.BattleTips)
		{
			if (!item.gameObject.activeSelf)
			{
				continue;
			}
			TweenPosition topopPosition = item.gameObject.GetComponent<TweenPosition>();
			if (topopPosition != null && topopPosition.enabled == true)
			{
				continue;
			}
			item.Finish();
		}
	}

	public void Finish()
	{
		tweenEvtList = new List<EventDelegate>();
		tweenEvtList.Add(new EventDelegate(FinishOver));
		IsFinishing = true;
		StartCountDown = false;
		TP.from = new Vector3(0, Height, 0);
		TP.to = new Vector3(300, Height, 0);
		TP.SetOnFinished(tweenEvtList[0]);
		TP.ResetToBeginning();
		TP.PlayForward();
	}

	void FinishOver()
	{
        GuideOver();
		TP.RemoveOnFinished(tweenEvtList[0]);
		gameObject.SetActive(false);
		// Each of the two conditions calls judge separately, so both can fire.
		if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 11)
		{
			Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.FINISH_QUEST);
		}

		if (UIGuideMgr.Instance != null && Game.CityMgr.BuildLevel(BuildingType.Dock) == 1)
		{
			Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.FINISH_QUEST);
		}
	}

	public void ClickGoToSee()
	{
		if (Clicked)
		{
			return;
		}
		Clicked = true;
        GuideOver();
		GameSendMsg.C2SShowFight(FightID);
    }
}
