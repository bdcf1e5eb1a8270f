/*
 * Shows one empire quest as a list row and lets the player collect its reward, open its details or
 * be guided to it. Init reads the quest's table row, caches its type and three arguments, and
 * fills the labels, buttons, background and optional icon. SetProgress draws the progress bar from
 * those cached values. It runs once at the end of Init and again on each UpdateQuestProgressEvt
 * while the object is enabled, so Init must run before the first event reaches it.
 */
using UnityEngine;

public class EmpireQuestItemMgr : MonoBehaviour {
    public UILabel NameLabel;
    public UILabel DetailLabel;
    public UISprite Bg;
    public GameObject Collect;
    public GameObject GoToBtn;
    public GameObject Detail;

    public EmpireQuest mQuest;

    public UISlider ProgressSlider;
    public UISprite ProgressSliderForeground;
    public UILabel ProgressLabel;

    public UITexture Icon;

    public TweenPosition TP;

    public GameObject Effect;
    
    /// <summary>
    /// Cached by Init from the quest's row so each progress event can be checked and redrawn
    /// without another table lookup.
    /// </summary>
    private int QuestType;
    private string arg1;
    private int arg2;
    private int arg3;

    private EmpireQuestListMgr mgr;
    
    void Awake()
    {
    }

    void OnEnable()
    {
        if (Effect != null)
        {
           Effect.SetActive(false);
        }
        // The handler added here is removed in OnDisable, so only active rows react to progress
        // events.
        Singleton<Game>.Instance.UpdateQuestProgressEvt += SetProgress;
    }

    void OnDisable()
    {
        if (Effect != null)
        {
            Effect.SetActive(false);
        }
        Singleton<Game>.Instance.UpdateQuestProgressEvt -= SetProgress;
    }

   

    public void Init(EmpireQuestListMgr mgr, EmpireQuest quest, bool withIcon = false)
    {

        this.mgr = mgr;
        mQuest = quest;
        var row = ExlDataMgr.EmpireQuest.GetRowById(quest.id);

        QuestType = (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestType);
        arg1 = row.GetRowField(ExlField_EmpireQuest.Arg1).ToString();
        arg2 = (int)row.GetRowField(ExlField_EmpireQuest.Arg2);
        arg3 = (int)row.GetRowField(ExlField_EmpireQuest.Arg3);      

        NameLabel.text = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_EmpireQuest.EmpireQuestName));
        DetailLabel.text = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_EmpireQuest.EmpireQuestName2));

        // Only the Finished and Unachieved states set the buttons and background; any other state
        // leaves them as they were.
        if (quest.state == EmpireQuestState.Finished)
        {
            Collect.SetActive(true);
            GoToBtn.SetActive(false);
            Detail.gameObject.SetActive(true);
            if (Bg != null)
            {
                Bg.enabled = true;
            }
        }
        if (quest.state == EmpireQuestState.Unachieved)
        {
            Collect.SetActive(false);
            GoToBtn.SetActive(false);
            Detail.gameObject.SetActive(true);
            if (Bg != null)
            {
                Bg.enabled = false;
            }
        }

        if (withIcon)
        {
            Icon.gameObject.SetActive(true);
            string path = (string)row.GetRowField(ExlField_EmpireQuest.QuestIcon);
            Icon.mainTexture = GameAssetCache.LoadTexture(path, true, true, true);
            // Icons whose path contains "BuildingIcon" are first sized to their texture, then
            // scaled to 0.8 of that.
            if (path.Contains("BuildingIcon"))
            {
                Icon.MakePixelPerfect();
                Icon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }
        else
        {
            if (Icon != null)
            {
                Icon.gameObject.SetActive(false);
            }
        }
        SetProgress(QuestType);
    }

    private void SetProgress(int type)
    {
        // Events carry a quest type, and each row ignores every type except its own.
        if (type != QuestType)
        {
            return;
        }
       
        if (mQuest.state == EmpireQuestState.Finished)
        {
            // The final argument is true only for a finished quest.
            Game.QuestMgr.GetQuestProgress(QuestType, arg1, arg2, arg3, ProgressLabel, ProgressSlider, true);
        }
        else
        {
            Game.QuestMgr.GetQuestProgress(QuestType, arg1, arg2, arg3, ProgressLabel, ProgressSlider, false);
        }

        if (mQuest.state == EmpireQuestState.Finished)
        {
            // A finished quest is always drawn as a full bar, whatever GetQuestProgress put in the
            // slider.
            ProgressSlider.value = 1;
        }

        // The exact comparison with 1 means a nearly full bar, such as 0.99, still gets the second
        // sprite.
        if (ProgressSlider.value == 1)
        {
            ProgressSliderForeground.spriteName = "TY-chengsejindu";
        }
        else
        {
            ProgressSliderForeground.spriteName = "LOGIN-jindu_tiao";
        }
    }

    public void OnItemClick()
    {
        GameDebug.Log("打开详细的情况！","MyDebug=");
        // The returned window is cast through object to QuestDetailMgr and given this row's quest.
        ComponentBase ui = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Quest/QuestDetailPrefab", 0);

        if (ui == null)
        {
            return;
        }
        ((QuestDetailMgr)(object)ui).Init(mQuest);
    }

    /// <summary>
    /// 点击领取按钮
    /// </summary>
    public void OnCollectBtnClick()
    {
        if (mgr != null)
        {
            // A true result from the list manager cancels the click.
            if (mgr.JudgeQuest())
            {
                return;
            }
        }
        // Clicks on a row with almost no vertical scale, or with its position tween still running,
        // are ignored.
        if (gameObject.transform.localScale.y < 0.1)
        {
            return;
        }
        if (TP != null && TP.enabled)
        {
            return;
        }
        // The loading overlay is opened before the deliver request for this quest id is sent.
        LittleLoading.Open(5);
        GameSendMsg.C2SDeliverMission(1, mQuest.id);
        Game.C2CGuide();
    }

    /// <summary>
    /// 前往按钮
    /// </summary>
    public void OnGoToBtn()
    {
        // All open panels are closed before the guide for this quest id starts.
        WorldUIMain.Instance.CloseAllUIPanel();
        AjustQuest.Instance.Guide(mQuest.id);
    }
}
