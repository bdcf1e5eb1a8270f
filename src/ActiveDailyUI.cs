/*
 * Main daily-activity panel, with a list of scoring rows, a bar of score boxes, the total score
 * and a countdown. InitActivityDaily, raised by the game's score event, rebuilds both pooled lists
 * from Game.ActiveDailyMgr, sums the row scores into MyScore and then fills the bar. The box event
 * reruns only the progress step, using the previous MyScore. Both handlers are subscribed only
 * while the panel is enabled.
 */
using net_pb;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActiveDailyUI : ComponentBase
{
	public UIScrollView ScoreSV;
	public GameObject ScoreParent;
	public UIScrollView DetailSV;
	public UIGrid DetailTable;
	public UISprite SliderWidespr;
	public UILabel MyScoreLab;
	public UILabel RefreshLab;
	public UISlider Progress;
	public GameObject[] Rows;

	private void Awake()
	{
		this.ScoreItemPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/ActiveDaily/ActiveDailyScoreItem", false, true, true);
		this.GetScorePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/ActiveDaily/ActiveDailyGetItem", false, true, true);
		this.uiScrollView = this.DetailTable.transform.parent.GetComponent<UIScrollView>();
	}

	private void Update()
	{
		// The countdown is copied from the manager on init and then decreases locally by real
		// time. The cast to int truncates, so 59.7 seconds shows as 59.
		bool flag = this.CountDown > 0f;
		if (flag)
		{
			this.CountDown -= RealTime.deltaTime;
		}
		this.RefreshLab.text = this.BlueText + string.Format(ExlDataMgr.GetText(2000235), this.YellowText + DateTimeExtend.ToSmartTimeFormatString((int)this.CountDown) + " [-]");
	}

	private void OnEnable()
	{
		Singleton<Game>.Instance.ActiveDailyScoreEve += this.InitActivityDaily;
		Singleton<Game>.Instance.ActiveDailyBoxEve += this.InitScoreAndProgress;
	}

	private void OnDisable()
	{
		Singleton<Game>.Instance.ActiveDailyScoreEve -= this.InitActivityDaily;
		Singleton<Game>.Instance.ActiveDailyBoxEve -= this.InitScoreAndProgress;
	}

	public void InitActivityDaily()
	{
		this.CountDown = Game.ActiveDailyMgr.CountDown;
		this.InitGetScore();
		this.InitScoreBox();
		// Order matters: InitGetScore computes MyScore and InitScoreBox sets each box's
		// TargetScore before InitScoreAndProgress reads both. FristInit is true only during the
		// first call, so scroll clipping is reset only once.
		this.FristInit = false;
		this.InitScoreAndProgress();
		this.InitSV();
		// Each row holds three entries, rounded up, so 7 entries light 3 rows and the rest are
		// hidden.
		int num = Game.ActiveDailyMgr.ScoreList.Count / 3;
		bool flag = Game.ActiveDailyMgr.ScoreList.Count % 3 != 0;
		if (flag)
		{
			num++;
		}
		for (int i = 0; i < this.Rows.Length; i++)
		{
			bool flag2 = this.Rows[i] != null;
			if (flag2)
			{
				bool flag3 = i < num;
				if (flag3)
				{
					this.Rows[i].SetActive(true);
				}
				else
				{
					this.Rows[i].SetActive(false);
				}
			}
		}
	}

	private void InitScoreBox()
	{
		// The start marker is created only while the parent is empty and is never put in
		// ScoreList. Real boxes sit 112 units apart to its right, with the first at x=-168.
		bool flag = this.ScoreParent.transform.childCount == 0;
		if (flag)
		{
			GameObject gameObject = NGUITools.AddChild(this.ScoreParent, this.ScoreItemPrefab);
			gameObject.transform.localPosition = new Vector3(-280f, -14f, 0f);
			ActiveDailyScoreItem component = gameObject.GetComponent<ActiveDailyScoreItem>();
			component.InitEmptyBox();
		}
		for (int i = 0; i < this.ScoreList.Count; i++)
		{
			bool activeSelf = this.ScoreList[i].gameObject.activeSelf;
			if (activeSelf)
			{
				this.ScoreList[i].gameObject.SetActive(false);
			}
		}
		for (int j = 0; j < Game.ActiveDailyMgr.BoxList.Count; j++)
		{
			ActiveDailyScoreItem activeDailyScoreItem = this.ActiveDailyScoreItemObj();
			activeDailyScoreItem.gameObject.transform.localPosition = new Vector3((float)(-280 + 112 * (j + 1)), -14f, 0f);
			activeDailyScoreItem.InitScoreItem(Game.ActiveDailyMgr.BoxList[j]);
		}
		// Up to five boxes fit the fixed 604-wide bar, with scrolling off. More boxes widen it to
		// 112 per box plus 44, so 6 boxes give 716.
		bool flag2 = Game.ActiveDailyMgr.BoxList.Count <= 5;
		if (flag2)
		{
			this.SliderWidespr.width = 604;
			this.ScoreSV.enabled = false;
		}
		else
		{
			this.ScoreSV.enabled = true;
			this.SliderWidespr.width = 112 * Game.ActiveDailyMgr.BoxList.Count + 44;
		}
		bool fristInit = this.FristInit;
		if (fristInit)
		{
			this.ScoreSV.ResetClipping();
		}
	}

	/// <summary>
	/// Reuses the first hidden box, or else instantiates one under ScoreParent and adds it to the
	/// pool. ActiveDailyGetItemObj does the same for rows under DetailTable.
	/// </summary>
	private ActiveDailyScoreItem ActiveDailyScoreItemObj()
	{
		for (int i = 0; i < this.ScoreList.Count; i++)
		{
			bool flag = !this.ScoreList[i].gameObject.activeSelf;
			if (flag)
			{
				this.ScoreList[i].gameObject.SetActive(true);
				return this.ScoreList[i];
			}
		}
		GameObject gameObject = NGUITools.AddChild(this.ScoreParent, this.ScoreItemPrefab);
		ActiveDailyScoreItem component = gameObject.GetComponent<ActiveDailyScoreItem>();
		this.ScoreList.Add(component);
		return component;
	}

	private void InitGetScore()
	{
		this.MyScore = 0;
		for (int i = 0; i < this.GetItemList.Count; i++)
		{
			bool activeSelf = this.GetItemList[i].gameObject.activeSelf;
			if (activeSelf)
			{
				this.GetItemList[i].gameObject.SetActive(false);
			}
		}
		for (int j = 0; j < Game.ActiveDailyMgr.ScoreList.Count; j++)
		{
			ActiveDailyGetItem activeDailyGetItem = this.ActiveDailyGetItemObj();
			activeDailyGetItem.InitGetItem(Game.ActiveDailyMgr.ScoreList[j]);
			this.MyScore += Game.ActiveDailyMgr.ScoreList[j].value;
		}
		bool fristInit = this.FristInit;
		if (fristInit)
		{
			this.DetailSV.ResetClipping();
		}
	}

	private ActiveDailyGetItem ActiveDailyGetItemObj()
	{
		for (int i = 0; i < this.GetItemList.Count; i++)
		{
			bool flag = !this.GetItemList[i].gameObject.activeSelf;
			if (flag)
			{
				this.GetItemList[i].gameObject.SetActive(true);
				return this.GetItemList[i];
			}
		}
		GameObject gameObject = NGUITools.AddChild(this.DetailTable.gameObject, this.GetScorePrefab);
		ActiveDailyGetItem component = gameObject.GetComponent<ActiveDailyGetItem>();
		this.GetItemList.Add(component);
		return component;
	}

	private void InitScoreAndProgress()
	{
		this.MyScoreLab.text = GameCoinUtil.ToQianFenHaoString(this.MyScore);
		int num = 0;
		int num2 = 0;
		// Each reached box is marked 2. At the first unreached box, the bar gives every box an
		// equal share and fills part of that box's share. With targets 100, 200 and 300 and 150
		// points, this is 1/3 + 1/3 × 50/100 = 0.5. Reaching the last target sets the bar to 1.
		for (int i = 0; i < this.ScoreList.Count; i++)
		{
			bool flag = this.MyScore >= this.ScoreList[i].TargetScore;
			if (flag)
			{
				num = this.ScoreList[i].TargetScore;
				this.ScoreList[i].RefreshBox(2);
				bool flag2 = i + 1 >= this.ScoreList.Count;
				if (flag2)
				{
					this.Progress.value = 1f;
					return;
				}
				num2 = this.ScoreList[i + 1].TargetScore;
			}
			else
			{
				num2 = this.ScoreList[i].TargetScore;
				this.Progress.value = (float)i / (float)this.ScoreList.Count + 1f / (float)this.ScoreList.Count * ((float)(this.MyScore - num) / (float)(num2 - num));
				return;
			}
		}
	}

	private void InitSV()
	{
		// Scrolls to the first box not yet opened, at i/count of the drag range, or to the end
		// when all boxes are opened.
		for (int i = 0; i < this.ScoreList.Count; i++)
		{
			bool flag = this.ScoreList[i].State != 1;
			if (flag)
			{
				this.ScoreSV.SetDragAmount((float)i / (float)this.ScoreList.Count, 0f, false);
				return;
			}
		}
		this.ScoreSV.SetDragAmount(1f, 0f, false);
	}

	public void RefreshGetItem()
	{
		// Sets every pooled row, including hidden ones, to a score of 0.
		for (int i = 0; i < this.GetItemList.Count; i++)
		{
			this.GetItemList[i].Refresh(0);
		}
	}

	private GameObject ScoreItemPrefab;
	private GameObject GetScorePrefab;
	private List<ActiveDailyScoreItem> ScoreList = new List<ActiveDailyScoreItem>();
	private List<ActiveDailyGetItem> GetItemList = new List<ActiveDailyGetItem>();
	private float CountDown;
	private int MyScore;
	private UIScrollView uiScrollView;
	private string YellowText = "[FEF2AF]";
	private string BlueText = "[5E838D]";
	private bool FristInit = true;
}
