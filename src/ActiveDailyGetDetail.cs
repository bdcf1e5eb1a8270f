/*
 * Fills a detail window from one BehaviorAndScore row and the score already earned on it, then
 * sends the player onward. InitActiveDailyGetDetail writes the labels and icon, stores the row's
 * guide target and calls Setsubhead, which builds the description and may set IsResHelp. Goto
 * reads both stored fields, so it expects init to have run first.
 */
using net_pb;
using UnityEngine;

public class ActiveDailyGetDetail : ComponentBase
{
	public UITexture Icon;
	public UILabel Title;
	public UILabel subhead;
	public UILabel Dec;
	public UILabel GotCounts;
	public UILabel GotScore;

	public void InitActiveDailyGetDetail(ExlRow line, int gotScore)
	{
		// Reset here because Setsubhead only ever sets it to true.
		this.IsResHelp = false;
		this.Title.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_BehaviorAndScore.ModuleTitle).ToString());
		this.Icon.mainTexture = GameAssetCache.LoadTexture("Textures/MailInfoImage/" + line.GetRowField(ExlField_BehaviorAndScore.BigPicture).ToString(), true, true, true);
		this.subhead.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_BehaviorAndScore.SpecificDescription).ToString());
		bool flag = this.subhead.text == "0";
		if (flag)
		{
			this.subhead.text = string.Empty;
		}
		int num = (int)line.GetRowField(ExlField_BehaviorAndScore.GetPoints);
		int num2 = (int)line.GetRowField(ExlField_BehaviorAndScore.Arg3);
		this.Targetstr = line.GetRowField(ExlField_BehaviorAndScore.Referralguide).ToString();
		// Integer division gives whole completions. With 25 points earned, 10 points each
		// (GetPoints) and 5 allowed (Arg3), the labels read 2/5 and 25/50.
		this.GotCounts.text = string.Format(ExlDataMgr.GetText(2000241), gotScore / num + "/" + num2);
		this.GotScore.text = string.Format(ExlDataMgr.GetText(2000242), gotScore + "/" + num2 * num);
		this.Setsubhead(line);
	}

	/// <summary>
	/// Formats the ProbablyDescribe template into Dec. {0} is Arg2*Arg3 in every listed case, the
	/// remaining placeholders depend on TaskType, and unlisted types leave Dec unchanged.
	/// </summary>
	private void Setsubhead(ExlRow line)
	{
		int num = (int)line.GetRowField(ExlField_BehaviorAndScore.TaskType);
		bool flag = num == 1016;
		if (flag)
		{
			this.IsResHelp = true;
		}
		string text = line.GetRowField(ExlField_BehaviorAndScore.Arg1).ToString();
		int num2 = (int)line.GetRowField(ExlField_BehaviorAndScore.Arg2);
		int num3 = (int)line.GetRowField(ExlField_BehaviorAndScore.Arg3);
		int num4 = (int)line.GetRowField(ExlField_BehaviorAndScore.GetPoints);
		string translation = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_BehaviorAndScore.ProbablyDescribe).ToString());
		GameDebug.Log("ProbablyDescribe:" + translation, "MyDebug=");
		switch (num)
		{
		case 1001:
		case 1002:
		case 1006:
		case 1007:
		case 1008:
		case 1009:
		case 1010:
		case 1011:
		case 1012:
		case 1017:
		case 1018:
		case 1019:
		case 1020:
		case 1022:
		case 1029:
		case 1030:
			this.Dec.text = string.Format(translation, num2 * num3);
			break;
		case 1003:
		case 1004:
		case 1005:
			// Here {1} is the ship name for Arg1 parsed as an int, {2} is Arg2 and {3} is
			// GetPoints.
			this.Dec.text = string.Format(translation, new object[]
			{
				num2 * num3,
				ExlField_Ship.GetShipName(int.Parse(text)),
				num2,
				num4
			});
			break;
		case 1013:
		case 1014:
		case 1015:
		case 1016:
		case 1023:
		case 1024:
		case 1025:
		case 1026:
		case 1027:
		case 1028:
			this.Dec.text = string.Format(translation, num2 * num3, num2, num4);
			break;
		case 1021:
			this.Dec.text = string.Format(translation, num2 * num3, num2, num4);
			break;
		}
	}

	public void Close()
	{
		WorldUIMain.Instance.CloseWindowsBase(null);
	}

	public void Goto()
	{
		// For a type 1016 row, leaving is blocked until the ArtiDock building reaches the level in
		// config entry 118. The message receives that level, and no panel is closed.
		bool isResHelp = this.IsResHelp;
		if (isResHelp)
		{
			int num = Game.CityMgr.BuildLevel(BuildingType.ArtiDock);
			int num2 = int.Parse(ExlField_GameConfig.GetArg1(118));
			bool flag = num < num2;
			if (flag)
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-120001, false, new object[]
				{
					num2
				});
				return;
			}
		}
		WorldUIMain.Instance.CloseAllUIPanel();
		int num3 = 0;
		// A non-integer Targetstr is swallowed and leaves 0. So "12" calls GotoBuilding(12), while
		// "abc" or "0" go to the guide with the raw string. Either way nothing happens after the
		// panels close if AjustQuest.Instance is null.
		try
		{
			num3 = int.Parse(this.Targetstr);
		}
		catch
		{
		}
		bool flag2 = num3 != 0;
		if (flag2)
		{
			bool flag3 = AjustQuest.Instance != null;
			if (flag3)
			{
				AjustQuest.Instance.GotoBuilding(num3);
			}
		}
		else
		{
			bool flag4 = AjustQuest.Instance != null;
			if (flag4)
			{
				AjustQuest.Instance.GotoGuideForActiveDaily(this.Targetstr);
			}
		}
	}

	private bool IsResHelp;
	private string Targetstr;
}
