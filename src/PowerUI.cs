/*
 * Shows the player's power values and rankings in five categories, and sends the player to a
 * building that can raise each one. Enabling the panel opens a loading indicator and requests the
 * player's rankings. The ranking event closes the indicator and fills the labels from Game
 * RoleData and RankingMgr. Each click handler first closes the last open panel, then guides the
 * view onward.
 */
using UnityEngine;

public class PowerUI : ComponentBase
{
	public UILabel buildingPower;

	public UILabel buildingPowerRanking;

	public UILabel technologyPower;

	public UILabel technologyPowerRanking;

	public UILabel shipPower;

	public UILabel shipPowerRanking;

	public UILabel carrierPower;

	public UILabel carrierPowerRanking;

	public UILabel planePower;

	public UILabel planePowerRanking;

	/// <summary>
	/// Rankings are kept between responses. Each starts at -1 until a ranking arrives, and
	/// setRanking shows -1 as 10000+.
	/// </summary>
	private int buildingPowerRankingNUM = -1;

	private int technologyPowerRankingNUM = -1;

	private int shipPowerRankingNUM = -1;

	private int carrierPowerRankingNUM = -1;

	private int planePowerRankingNUM = -1;

	private void Awake()
	{
		// Subscribed in Awake and removed in OnDestroy, so ranking responses also reach a disabled
		// panel.
		Singleton<Game>.Instance.OnS2CUserRankingEvt += new Game.OnS2CUserRankingDel(Instance_OnS2CUserRankingEvt);
		GameObject original = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle", false, true, true);
		CommonUITitle component = NGUITools.AddChild(base.gameObject, original).GetComponent<CommonUITitle>();
		component.InitPowerUI();
	}

	private void OnDestroy()
	{
		Singleton<Game>.Instance.OnS2CUserRankingEvt -= new Game.OnS2CUserRankingDel(Instance_OnS2CUserRankingEvt);
	}

	private void OnEnable()
	{
		LittleLoading.Open(10f);
		GameSendMsg.C2SSendUserRanking(Singleton<Game>.Instance.ClientRoleInfo.role_id);
	}

	private void Instance_OnS2CUserRankingEvt()
	{
		LittleLoading.Close();
		this.init();
	}

	private void init()
	{
		// Each power label is written only when its key exists; otherwise it keeps its previous
		// text.
		if (Singleton<Game>.Instance.RoleData.ContainsKey(35))
		{
			this.buildingPower.text = GameCoinUtil.ToQianFenHaoString(Singleton<Game>.Instance.RoleData[35]);
		}
		if (Singleton<Game>.Instance.RoleData.ContainsKey(36))
		{
			this.technologyPower.text = GameCoinUtil.ToQianFenHaoString(Singleton<Game>.Instance.RoleData[36]);
		}
		if (Singleton<Game>.Instance.RoleData.ContainsKey(37))
		{
			this.shipPower.text = GameCoinUtil.ToQianFenHaoString(Singleton<Game>.Instance.RoleData[37]);
		}
		if (Singleton<Game>.Instance.RoleData.ContainsKey(38))
		{
			this.carrierPower.text = GameCoinUtil.ToQianFenHaoString(Singleton<Game>.Instance.RoleData[38]);
		}
		if (Singleton<Game>.Instance.RoleData.ContainsKey(39))
		{
			this.planePower.text = GameCoinUtil.ToQianFenHaoString(Singleton<Game>.Instance.RoleData[39]);
		}
		// A missing ranking key keeps the value from the last response rather than resetting it.
		if (Game.RankingMgr.userRanking.ContainsKey(35))
		{
			this.buildingPowerRankingNUM = Game.RankingMgr.userRanking[35];
		}
		if (Game.RankingMgr.userRanking.ContainsKey(36))
		{
			this.technologyPowerRankingNUM = Game.RankingMgr.userRanking[36];
		}
		if (Game.RankingMgr.userRanking.ContainsKey(37))
		{
			this.shipPowerRankingNUM = Game.RankingMgr.userRanking[37];
		}
		if (Game.RankingMgr.userRanking.ContainsKey(38))
		{
			this.carrierPowerRankingNUM = Game.RankingMgr.userRanking[38];
		}
		if (Game.RankingMgr.userRanking.ContainsKey(39))
		{
			this.planePowerRankingNUM = Game.RankingMgr.userRanking[39];
		}
		this.setRanking(this.buildingPowerRankingNUM, this.buildingPowerRanking);
		this.setRanking(this.technologyPowerRankingNUM, this.technologyPowerRanking);
		this.setRanking(this.shipPowerRankingNUM, this.shipPowerRanking);
		this.setRanking(this.carrierPowerRankingNUM, this.carrierPowerRanking);
		this.setRanking(this.planePowerRankingNUM, this.planePowerRanking);
	}

	/// <summary>
	/// Takes a zero-based rank, shows it one higher and shrinks the font as the number grows
	/// longer. For example, 4 shows 5 at size 30, 42 shows 43 at 26 and 500 shows 501 at 22. Ranks
	/// of 9999 and above, and negative values, show 10000+. A rank of -1 gets size 26 because it
	/// fails the first test but passes rankNUM &lt; 99.
	/// </summary>
	private void setRanking(int rankNUM, UILabel label)
	{
		if (rankNUM < 9 && rankNUM >= 0)
		{
			label.fontSize = 30;
		}
		else if (rankNUM < 99)
		{
			label.fontSize = 26;
		}
		else if (rankNUM < 999)
		{
			label.fontSize = 22;
		}
		else
		{
			label.fontSize = 20;
		}
		if (rankNUM < 0 || rankNUM >= 9999)
		{
			label.text = "10000+";
		}
		else
		{
			label.text = (rankNUM + 1).ToString();
		}
	}

	public void clickBuildingBtn()
	{
		WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
		int buildingRecommonedQuestId = Game.QuestMgr.GetBuildingRecommonedQuestId();
		// Without a recommended building quest, a message is pushed instead of starting a guide.
		if (buildingRecommonedQuestId > 0)
		{
			WorldUIMain.ClickGotoLand = true;
			AjustQuest.Instance.Guide(buildingRecommonedQuestId);
		}
		else
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127003, false, new object[0]);
		}
	}

	public void clickTechnologyBtn()
	{
		WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
		this.findTarget(6);
	}

	public void clickShipBtn()
	{
		// Picks the first empty ship queue, checked in the order BBSHIP, CCSHIP, DDSHIP, and goes
		// to building 31, 32 or 33. When all three queues are busy, it falls back to 31.
		if (Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BBSHIP).Count == 0)
		{
			WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
			this.findTarget(31);
		}
		else if (Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_CCSHIP).Count == 0)
		{
			WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
			this.findTarget(32);
		}
		else if (Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_DDSHIP).Count == 0)
		{
			WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
			this.findTarget(33);
		}
		else
		{
			WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
			this.findTarget(31);
		}
	}

	public void clickCarrierBtn()
	{
		WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
		this.findTarget(1);
	}

	public void clickPlaneBtn()
	{
		WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
		this.findTarget(9);
	}

	public void test_Update_GD()
	{
		this.clickPlaneBtn();
	}

	/// <summary>
	/// Sets WorldUIMain.ClickGotoLand, the same flag clickBuildingBtn sets before its quest guide.
	/// It then clears the quest finger and moves to the given building.
	/// </summary>
	private void findTarget(int bulidingID)
	{
		WorldUIMain.ClickGotoLand = true;
		AjustQuest.Instance.CloseQuestFinger();
		AjustQuest.Instance.HideThisFinger(0f);
		AjustQuest.Instance.GotoBuilding(bulidingID);
	}
}
