/*
 * Shows the detail panel for one empire quest. Init reads the quest's table row to fill the icons,
 * title, description, progress bar and a stacked list of reward rows, then sets the collect button
 * from the quest's state. While enabled, the panel listens for quest-progress events and refreshes
 * the bar only for events of the quest's own type, enabling collect once the bar is full. Reward
 * rows are pooled: Init hides them all, and SetItem reactivates hidden rows before creating new
 * children under anchor. Collecting sends the deliver request and closes the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestDetailMgr : ComponentBase
{
    public GameObject anchor;
    public GameObject collectBtn;
    public UILabel collectBtnLabel;

    public UILabel titleLabel;   //任务标题
    public UILabel detailLabel;    //任务描述
    public UITexture TypeIcon;
    public UITexture Icon;

    /// <summary>
    /// Quest shown by the panel, set in Init; SetProgress reads its state on every matching event.
    /// </summary>
    private EmpireQuest mQuest;
    private bool ShowBg=false;

    public UISlider ProgressSlider;
    public UISprite ProgressSliderForeground;
    public UILabel ProgressLabel;
    /// <summary>
    /// Quest type and three arguments from the table row, passed unchanged to GetQuestProgress;
    /// QuestType also filters incoming progress events.
    /// </summary>
    private int QuestType;
    private string arg1;
    private int arg2;
    private int arg3;

    Color Yellow = new Color(1, 0.6392157f, 0, 1);

    /// <summary>
    /// Y offset of the next reward row. Each SetItem moves it 50 lower, so rows land at -30, -80,
    /// -130. It is reset to -30 only in OnEnable.
    /// </summary>
    private int height = -30;		//间距
	
	/// <summary>
	/// Pool of reward rows created under anchor; inactive entries are free for reuse.
	/// </summary>
	List<QuestRewardItemDetail> GetList = new List<QuestRewardItemDetail>();

	void Awake()
	{
    }

    void OnEnable()
    {
        // Restarts reward stacking and subscribes to progress updates; OnDisable removes the
        // handler, so events are handled only while the panel is active.
        height = -30;
        Singleton<Game>.Instance.UpdateQuestProgressEvt += SetProgress;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.UpdateQuestProgressEvt -= SetProgress;
    }

    private void SetProgress(int type)
    {
        // Events for other quest types are ignored.
        if (type == QuestType)
        {
            // The finished flag goes in as the last argument, and the helper fills ProgressLabel
            // and ProgressSlider.
            if (mQuest.state == EmpireQuestState.Finished)
                Game.QuestMgr.GetQuestProgress(QuestType, arg1, arg2, arg3, ProgressLabel, ProgressSlider, true);
            else
                Game.QuestMgr.GetQuestProgress(QuestType, arg1, arg2, arg3, ProgressLabel, ProgressSlider, false);

            if (mQuest.state == EmpireQuestState.Finished)
            {
                // A finished quest always shows a full bar, whatever the helper computed.
                ProgressSlider.value = 1;
            }
            // A full bar enables collect and swaps the bar sprite. A partial bar only restores the
            // default sprite and leaves the button as it was.
            if (ProgressSlider.value == 1)
            {
                collectBtn.GetComponent<UIButton>().isEnabled = true;
                collectBtnLabel.color = Color.white;
                ProgressSliderForeground.spriteName = "TY-chengsejindu";
            }
            else
            {
                ProgressSliderForeground.spriteName = "LOGIN-jindu_tiao";
            }
        }
    }

	private void SetItem(GameObject prefab, string resname, string num, string icon, string spritename, bool showIconBg = false)
	{
		ShowBg = false;
		Vector3 pos = Vector3.zero;
		pos = new Vector3(0, height, 0);
		height -= 50;

		int i = 0;
		// Reuses the first hidden pooled row, moves it to the new height and stops there. A new
		// row is instantiated and pooled only when no row is hidden.
		for (i = 0; i < GetList.Count; i++)
		{
			if (!GetList[i].gameObject.activeSelf)
			{
				GetList[i].gameObject.SetActive(true);
				GetList[i].gameObject.transform.localPosition = pos;
                GetList[i].InitQuestRewardItemDetail(resname, num, icon, spritename, ShowBg, showIconBg);
				return;
			}
		}

		GameObject obj = NGUITools.AddChild(anchor, prefab);
		QuestRewardItemDetail ch = obj.GetComponent<QuestRewardItemDetail>();
		GetList.Add(ch);
		ch.InitQuestRewardItemDetail(resname, num, icon, spritename, ShowBg, showIconBg);
		obj.transform.localPosition = pos;
    }
	
	public void Init(EmpireQuest quest)
	{		
		mQuest = quest;
        // A result of -1 means no type was found, and the type icon then keeps its previous
        // texture.
        int QuestTypeId = Game.QuestMgr.GetEmpireQuestType(quest.id);
        if (QuestTypeId != -1)
        {
            TypeIcon.mainTexture = GameAssetCache.LoadTexture(EmpireQuestListMgr.GetQuestIcon(QuestTypeId));
        }
        ExlRow questRow = ExlDataMgr.EmpireQuest.GetRowById(quest.id);
        // Type and args are stored before SetProgress, so the bar reflects this quest straight
        // away.
        QuestType = (int)questRow.GetRowField(ExlField_EmpireQuest.EmpireQuestType);
        arg1 = questRow.GetRowField(ExlField_EmpireQuest.Arg1).ToString();
        arg2 = (int)questRow.GetRowField(ExlField_EmpireQuest.Arg2);
        arg3 = (int)questRow.GetRowField(ExlField_EmpireQuest.Arg3);
        SetProgress(QuestType);

        string icon = (string)questRow.GetRowField(ExlField_EmpireQuest.QuestIcon);
        Icon.mainTexture = GameAssetCache.LoadTexture(icon);
        // Building icons are first sized to their texture, then scaled to 80%.
        if (icon.Contains("BuildingIcon"))
        {
            Icon.MakePixelPerfect();
            Icon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }

        GameObject itemprefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Quest/QuestRewardItemDetail");

        titleLabel.text = ExlDataMgr.GetTranslation((string)questRow.GetRowField(ExlField_EmpireQuest.EmpireQuestName));
        detailLabel.text = ExlDataMgr.GetTranslation((string)questRow.GetRowField(ExlField_EmpireQuest.EmpireQuestDescription));

        // Hides every pooled row so that SetItem reuses them from the first slot for this quest's
        // rewards.
        for (int i = 0; i < GetList.Count; i++)
        {
            if (GetList[i].gameObject.activeSelf)
            {
                GetList[i].gameObject.SetActive(false);
            }
        }

		// A -1 in a reward column means no such reward. Each present reward adds one row, in the
		// order gold, energy, oil, uranium, item.
		int gold = (int)questRow.GetRowField(ExlField_EmpireQuest.RewardGold);
		if (gold != -1)
		{
			string goldname = ExlDataMgr.GetText(1081);
            SetItem(itemprefab, goldname, "+" + GameCoinUtil.ToQianFenHaoString(gold), string.Empty, "TY-goldsmall");
		}

		int energy = (int)questRow.GetRowField(ExlField_EmpireQuest.RewardEnergy);
		if (energy != -1)
		{
			string energyname = ExlDataMgr.GetText(2317);
            SetItem(itemprefab, energyname, "+" + GameCoinUtil.ToQianFenHaoString(energy), string.Empty, "ZY-electric");
		}

		int oil = (int)questRow.GetRowField(ExlField_EmpireQuest.RewardOil);
		if (oil != -1)
		{
			string oilname = ExlDataMgr.GetText(2314);
            SetItem(itemprefab, oilname, "+" + GameCoinUtil.ToQianFenHaoString(oil), string.Empty, "ZY-oil");
		}

		int uranium = (int)questRow.GetRowField(ExlField_EmpireQuest.RewardUranium);
        // Uranium also skips a value of 0, unlike the other resources.
        if (uranium != -1 && uranium != 0)
		{
			string uraniumname = ExlDataMgr.GetText(2313);
            SetItem(itemprefab, uraniumname, "+" + GameCoinUtil.ToQianFenHaoString(uranium), string.Empty, "ZY-uranium");
		}
        
        int item = (int)questRow.GetRowField(ExlField_EmpireQuest.RewardItem);	//物品数据id,对应Item表
        int itemnum = (int)questRow.GetRowField(ExlField_EmpireQuest.Num);	//发放物品数量  
        if (item != -1)
        {
            string itemname = ExlField_Item.GetItemName(item);
            // The item row shows the count prefixed with "*" (3 gives "*3"). It uses the item's
            // resource as its icon instead of a sprite and turns on the icon background.
            SetItem(itemprefab, itemname, "*" + itemnum, ExlField_Item.GetItemRes(item), string.Empty, true);
        }

        // This is decided from state alone, after SetProgress, so it overrides any enabling that
        // SetProgress did above.
        if (quest.state == EmpireQuestState.Finished)
        {
            collectBtn.GetComponent<UIButton>().isEnabled = true;
            collectBtnLabel.color = Color.white;
        }
        else
        {
            collectBtn.GetComponent<UIButton>().isEnabled = false;
            collectBtnLabel.color = Color.gray;
        }
    }

    public void OnCollectBtnClick()
    {
        // Passes 1 where the daily list rows pass their mission type. It then shows a loading
        // indicator and closes this window without waiting for a reply.
        GameSendMsg.C2SDeliverMission(1, mQuest.id);
        LittleLoading.Open(5);
        CloseUIWindow();
    }

    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
    }
}
