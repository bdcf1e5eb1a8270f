/*
 * Queues carrier level-up results and shows them one at a time as a popup. OpenHeroLevelBox stores
 * the before and after records in two static lists. ShowHeroLevelBox opens the popup for the head
 * of both lists once the city scene is idle, fills it through InitCVLevelUpBox and then drops
 * those heads. Closing the popup calls ShowHeroLevelBox again, which moves on through the queue.
 * The lists are paired by position, so entry 0 of each must describe the same carrier.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;



/// <summary>
/// 英雄升级提示框  一次性成批次的建筑动画与升级提示框显示的逻辑
/// </summary>
public class HeroLevelUpBox : ComponentBase
{
    public UILabel HeroSkillPoint;
    public GameObject SkillEffect;
    public UITexture HeroImg;

    public UILabel CVTitle;
    public UILabel Attack;
    public UILabel Health;
    public UILabel Defend;
    public UILabel Load;

    public GameObject LightEffect;

    public GameObject BeforeBtnObj;
    public GameObject AfterBtnObj;

    //历史英雄升级集合
    private static List<S2CAirCraftCarrier> Oldinfo = new List<S2CAirCraftCarrier>();
    /// <summary>
    /// Before and after records, paired by index, with each produceId added at most once per list.
    /// </summary>
    private static List<S2CAirCraftCarrier> Newinfo = new List<S2CAirCraftCarrier>();

    /// <summary>
    /// The popup currently open; while it is not null, no further popup opens.
    /// </summary>
    private static ComponentBase LevelUpObj;

    /// <summary>
    /// NGUI color tags; "[-]" in the title ends each colored span.
    /// </summary>
    private string Blue = "[CEE9FF]";
    private string Yello = "[FD9530]";

    /// <summary>
    /// Ids of the carrier shown in the open popup, kept because its queue entries are removed right
    /// after opening.
    /// </summary>
    private static int curCVProduceId = 0;
    private static int curCVInfoId = 0;
    private void Awake()
    {

    }

    private void OnEnable()
    {
        Singleton<Game>.Instance.ShowWindowEffect += ShowEffect;
        // The light effect starts hidden; the ShowWindowEffect event switches it on or off.
        ShowEffect(false);

        // Plays the level-up sound once each time the popup is enabled.
        AudioClip ac = Resources.Load("Musics/gnmusic/zcshengji") as AudioClip;
        BackSoundMgr.Instance.SoundRes.PlayOneShot(ac);
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.ShowWindowEffect -= ShowEffect;
    }
    private void ShowEffect(bool ifshow)
    {
        if (LightEffect != null)
        {
            LightEffect.SetActive(ifshow);
        }
    }

    private void OnDestroy()
    {
        WorldUIMain.Instance.JudgeGohomeGuideWhenACLvUPClose();
    }

    private void Start()
    {
    }

    /// <summary>
    /// （升级表没啥用了 策划说用现在的秤）
    /// </summary>
    private void InitCVLevelUpBox()
    {
        //初始化立绘
        HeroImg.mainTexture = GameAssetCache.LoadTexture(ExlField_CVData.GetBodyRes(Newinfo[0].infoId), true, true, true);
        HeroImg.MakePixelPerfect();
        //初始化技能点
        HeroSkillPoint.text = "+" + (ExlField_CVLevel.GetSkillPoint(Newinfo[0].level, ExlField_CVData.GetQuality(Newinfo[0].infoId)) - ExlField_CVLevel.GetSkillPoint(Oldinfo[0].level, ExlField_CVData.GetQuality(Oldinfo[0].infoId)));
        //初始化升级等级
        CVTitle.text = Blue + ExlField_CVData.GetName(curCVInfoId) + "[-] " + Yello + ExlDataMgr.GetText(2000051) + Newinfo[0].level + "[-] ";
        //初始化升级数据
        Attack.text = "+" + (ExlField_CVData.GetCommandRealValue(Newinfo[0].infoId, Newinfo[0].level) - ExlField_CVData.GetCommandRealValue(Oldinfo[0].infoId, Oldinfo[0].level));
        Health.text = "+" + (ExlField_CVData.GetHpRealValue(Newinfo[0].infoId, Newinfo[0].level) - ExlField_CVData.GetHpRealValue(Oldinfo[0].infoId, Oldinfo[0].level));
        Defend.text = "+" + (ExlField_CVData.GetDefRealValue(Newinfo[0].infoId, Newinfo[0].level) - ExlField_CVData.GetDefRealValue(Oldinfo[0].infoId, Oldinfo[0].level));
        Load.text = "+" + (ExlField_CVData.GetLoadRealValue(Newinfo[0].infoId, Newinfo[0].level) - ExlField_CVData.GetLoadRealValue(Oldinfo[0].infoId, Oldinfo[0].level));

        //判断需不需要点击提升
        if (Newinfo[0] == null) { return; }
        // Levels below 5 show BeforeBtnObj; level 5 and above show AfterBtnObj.
        if (Newinfo[0].level < 5)
        {
            BeforeBtnObj.SetActive(true);
            AfterBtnObj.SetActive(false);
        }
        else
        {

            BeforeBtnObj.SetActive(false);
            AfterBtnObj.SetActive(true);
        }
    }

    /// <summary>
    /// 技能点击  这个没用 用不到 真实开发中 应该跳转到加技能点去
    /// </summary>
    public void ClickSkillPointBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);

        ShowEffect(false);

        // Opens the skill panel for the carrier stored in curCVProduceId and curCVInfoId, and only
        // when PopupControlMgr allows a popup.
        if (Game.PopupControlMgr.IsGoOn())//是否能弹窗
        {
            ComponentBase CSKillPopup = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVSkillPanel", false);
            ((CVSkillPanel)CSKillPopup).InitCVSkillTree(curCVProduceId, curCVInfoId);//显示具体的技能树元素
        }
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void ClickCloseHeroBox()
    {

        WorldUIMain.Instance.CloseWindowsBase(null);

        ShowEffect(false);

        Singleton<Game>.Instance.IsOpenByLevelUp = false;//这个建筑升级完了 给个提示 让其他建筑升级不能弹窗  关闭升级窗口恢复其他建筑可弹窗

        //显示下一个的航母升级窗口  参数是自身可以弹窗  ->升级列表最后一个不需要显示升级窗口
        ShowHeroLevelBox();
    }



    /// <summary>
    /// 添加升级等级info
    /// </summary>
    /// <param name="info"></param>
    public static void OpenHeroLevelBox(net_pb.S2CAirCraftCarrier oldinfo, net_pb.S2CAirCraftCarrier newinfo, bool isShowNow = true)
    {
        int level = Game.CityMgr.BuildLevel(BuildingType.CVBase);

        GameDebug.Log("增加一个升级了", "MyDebug=");
        // A produceId already queued is not added again, so the earliest pending record for a
        // carrier is kept; each list is checked on its own.
        if (!checkOldListIsHave(oldinfo.produceId))
        {
            Oldinfo.Add(oldinfo);//保存升级前的数据
        }


        if (!checkNewListIsHave(newinfo.produceId))
        {
            Newinfo.Add(newinfo);//保存升级后的数据
        }

        // With isShowNow false, the records wait for a later ShowHeroLevelBox call.
        if (isShowNow)
        {
            ShowHeroLevelBox();
        }
    }


    /// <summary>
    /// 显示航母升级面板
    /// </summary>
    public static void ShowHeroLevelBox()
    {
        //当前场景不是主城
        if (!Singleton<Game>.Instance.IsCityScene) { return; }

        //当前有窗口打开
        if (WorldUIMain.Instance.getPanelOpen()) { return; }

        if (WorldUIMain.Instance.GetWindowCount() > 0) { return; }
        if (UIGuideMgr.gettype()) { return; }
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.isShowMM) { return; }

        if (Oldinfo.Count == 0 || Newinfo.Count == 0) { return; }

        // Only one popup at a time; while one is open, the queue is left untouched.
        if (LevelUpObj == null)
        {
            GameDebug.Log("航母升级弹窗哦！", "MyDebug=");
            Game.CVUped = true;

            curCVProduceId = Newinfo[0].produceId;
            curCVInfoId = Newinfo[0].infoId;

            //说明世界弹窗可以打开
            LevelUpObj = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Hero/HeroLevelUpBox", false);
            ((HeroLevelUpBox)LevelUpObj).InitCVLevelUpBox();

            // The heads are removed only after InitCVLevelUpBox has read them, which is why the
            // popup is filled first.
            Oldinfo.Remove(Oldinfo[0]);
            Newinfo.Remove(Newinfo[0]);
        }

    }

    private static bool checkOldListIsHave(int produceId)
    {
        for (int i = 0; i < Oldinfo.Count; i++)
        {
            if (Oldinfo[i].produceId == produceId) { return true; }
        }
        return false;
    }

    private static bool checkNewListIsHave(int produceId)
    {
        for (int i = 0; i < Newinfo.Count; i++)
        {
            if (Newinfo[i].produceId == produceId) { return true; }
        }
        return false;
    }
}
