/*
 * One row of the daily-activity list. InitGetItem looks up the table row by the entry's key, sets
 * the title, icon and per-completion points, and passes the entry's value to Refresh as the score.
 * OnClick then opens the detail window with that row and the last score.
 */
using net_pb;
using System;
using UnityEngine;

public class ActiveDailyGetItem : MonoBehaviour
{
	public UILabel title;
	public UITexture Icon;
	public UISprite IconSpr;
	public UISprite IconSpr2;
	public UILabel AddScore;
	public UISlider Progress;
	public UILabel ProgressLab;

	public void InitGetItem(PBIntKeyValue info)
	{
		this.Line = ExlDataMgr.BehaviorAndScore.GetRowById(info.key);
		bool flag = this.Line == null;
		if (!flag)
		{
			this.title.text = ExlDataMgr.GetTranslation(this.Line.GetRowField(ExlField_BehaviorAndScore.ModuleTitle).ToString());
			this.Icon.mainTexture = GameAssetCache.LoadTexture(this.Line.GetRowField(ExlField_BehaviorAndScore.QuestIcon).ToString(), true, true, true);
			// When no texture loads for QuestIcon, the atlas field's text is used as a sprite name
			// on the first sprite. The value "HD-tubiao" shows the second sprite instead of the
			// first, though only the first receives the name.
			bool flag2 = this.Icon.mainTexture == null;
			if (flag2)
			{
				string text = this.Line.GetRowField(ExlField_BehaviorAndScore.atlas).ToString();
				bool flag3 = text == "HD-tubiao";
				if (flag3)
				{
					this.IconSpr.gameObject.SetActive(false);
					this.IconSpr2.gameObject.SetActive(true);
				}
				else
				{
					this.IconSpr.gameObject.SetActive(true);
					this.IconSpr2.gameObject.SetActive(false);
				}
				this.IconSpr.spriteName = text;
			}
			else
			{
				this.IconSpr2.gameObject.SetActive(false);
				this.IconSpr.spriteName = string.Empty;
			}
			this.OneCountScore = (int)this.Line.GetRowField(ExlField_BehaviorAndScore.GetPoints);
			this.AllCount = (int)this.Line.GetRowField(ExlField_BehaviorAndScore.Arg3);
			this.AddScore.text = "+" + this.OneCountScore;
			this.Refresh(info.value);
		}
	}

	public void Refresh(int score)
	{
		// This is the fraction of the row's maximum score. For example, 30 earned at 10 points
		// each with 5 allowed gives 0.6 and "60%".
		this.Progress.value = (float)score / (float)(this.OneCountScore * this.AllCount);
		this.ProgressLab.text = Mathf.RoundToInt(this.Progress.value * 100f) + "%";
		this.ThisScore = score;
	}

	private void OnClick()
	{
		bool flag = this.Line == null;
		if (!flag)
		{
			ActiveDailyGetDetail component = (ActiveDailyGetDetail)WorldUIMain.Instance.OpenWindowsBase("Prefabs/ActiveDaily/ActiveDailyGetDetail", false);
			component.InitActiveDailyGetDetail(this.Line, this.ThisScore);
		}
	}

	private GameObject ActiveDailyGetItemDetailPrefab;
	private ExlRow Line;
	private int OneCountScore;
	private int AllCount;
	private int ThisScore;
}
