/*
 * One score box on the progress bar, or the empty start marker at score 0. State is 0 closed, 1
 * opened, 2 reached and 3 not reached. InitScoreItem sets 0 or 1 from the entry's value, and
 * RefreshBox moves on from there. OnClick refuses an opened box and otherwise opens the reward
 * popup, allowing claiming only at state 2.
 */
using net_pb;
using UnityEngine;

public class ActiveDailyScoreItem : MonoBehaviour
{
	public UILabel ScoreLab;
	public UITexture Box;
	public GameObject Effect;
	public GameObject UPSpr;

	[HideInInspector]
	public int TargetScore;

	[HideInInspector]
	public int State;

	public void InitEmptyBox()
	{
		this.Box.gameObject.SetActive(false);
		this.UPSpr.SetActive(false);
		this.ScoreLab.text = "0";
	}

	public void InitScoreItem(PBIntKeyValue kv)
	{
		this.BoxID = kv.key;
		this.ScroeLine = ExlDataMgr.PointsCorrespondingReward.GetRowById(this.BoxID);
		bool flag = this.ScroeLine == null;
		if (!flag)
		{
			this.IsBox = true;
			this.TargetScore = int.Parse(this.ScroeLine.GetRowField(ExlField_PointsCorrespondingReward.Target_1).ToString());
			this.ScoreLab.text = GameCoinUtil.ToQianFenHaoString(this.TargetScore);
			this.Effect.SetActive(false);
			// An entry value of 1 marks the box as already opened.
			bool flag2 = kv.value == 1;
			if (flag2)
			{
				this.State = 1;
				this.Box.mainTexture = GameAssetCache.LoadTexture(this.OpendBox, true, true, true);
			}
			else
			{
				this.State = 0;
				this.Box.mainTexture = GameAssetCache.LoadTexture(this.ClosedBox, true, true, true);
			}
			// The box is tinted black in every state except 2, where RefreshBox switches it to
			// white and turns on the effect.
			this.Box.color = Color.black;
		}
	}

	public void RefreshBox(int state)
	{
		GameDebug.Log("初始化进度: " + state, "MyDebug=");
		// RefreshBox leaves an opened box as it is. Otherwise it checks the manager's current box
		// list first, so a box opened since init turns to state 1 whatever the argument.
		bool flag = this.State == 1;
		if (!flag)
		{
			for (int i = 0; i < Game.ActiveDailyMgr.BoxList.Count; i++)
			{
				bool flag2 = Game.ActiveDailyMgr.BoxList[i].key == this.BoxID;
				if (flag2)
				{
					bool flag3 = Game.ActiveDailyMgr.BoxList[i].value == 1;
					if (flag3)
					{
						this.State = 1;
						this.Box.mainTexture = GameAssetCache.LoadTexture(this.OpendBox, true, true, true);
						this.Box.color = Color.black;
						this.Effect.SetActive(false);
						return;
					}
					break;
				}
			}
			bool flag4 = state == 2;
			if (flag4)
			{
				this.State = 2;
				this.Box.color = Color.white;
				this.Effect.SetActive(true);
			}
			else
			{
				this.State = 3;
				this.Box.color = Color.black;
				this.Effect.SetActive(false);
			}
		}
	}

	private void OnClick()
	{
		bool flag = !this.IsBox;
		if (!flag)
		{
			bool flag2 = this.State == 1;
			if (flag2)
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-11105, false, new object[0]);
			}
			else
			{
				ActiveDailyReward component = (ActiveDailyReward)WorldUIMain.Instance.OpenWindowsBase("Prefabs/ActiveDaily/ActiveDailyReward", false);
				bool flag3 = this.State == 2;
				if (flag3)
				{
					component.InitActiveDailyReward(true, this.ScroeLine);
				}
				else
				{
					component.InitActiveDailyReward(false, this.ScroeLine);
				}
			}
		}
	}

	private bool IsBox;
	private int BoxID;
	private ExlRow ScroeLine;
	private string OpendBox = "Textures/NewCommonIcons/TY-dakaibaoxiang";
	private string ClosedBox = "Textures/NewCommonIcons/DB-baoxiang-gold";
}
