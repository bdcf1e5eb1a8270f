/*
 * Fills a battle-report mail panel from an S2CMaillInfo message and answers its buttons.
 * InitMailInfoWar is the entry point: it reads the fight record, works out whether the local
 * player attacked or defended, then fills the reward strip through MailRewardList, each side's
 * commander card and ship-loss list through MailSelfInfo and MailEnemyInfo, and finally the rally
 * loss table. ResetWarMailTatable then runs after a short delay to lay out the table and match the
 * heights of the two loss backgrounds. Reward items and loss rows come from pools of hidden
 * children, which are reused before any new prefab is added. Deleting takes two steps: a
 * confirmation sends the request, and the MailDeleteOnce event closes the panel; that event is
 * subscribed only while the panel is enabled.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;

/// <summary>
/// The public UI fields are scene references that Unity serializes; the panel code only toggles,
/// fills and lays them out.
/// </summary>
public class MailInfoWar : ComponentBase
{
    /// <summary>
    /// Id of the shown mail, copied from the message in InitMailInfoWar; the delete and share
    /// requests send this value.
    /// </summary>
    public long MailId;
    public UITexture MialTypeTextureBg;

    public UILabel MailTypeLabel;

    public UILabel MailTitleLabel;

    public UILabel MailSubTitleLab;

    public UILabel MailTimeLabel;

    public UILabel MailTimeLabel2;

    public UILabel MailResultLabel;

    public UILabel MailResultLabel2;

    public UILabel MailResultLabelV;

    public UILabel MailResultLabelV2;

    public GameObject MailWarParents;

    public UILabel TipsFightLabel;

    public GameObject ResSubObj;

    public GameObject ResSubLabelObj;

    public UILabel ResTitleLab;

    public GameObject HonourSubObj;

    public UILabel ResOilLab;

    public UILabel ResElectricLab;

    public UILabel ResUraniumLab;

    public UILabel ResHonourLab;

    public GameObject GetItemObj;

    public GameObject RewardItemParents;

    public UILabel MyFlagLabel;

    public UILabel MyNameLabel;

    public UILabel MyPointLabel;

    public UILabel MyCVNameLabel;

    public UITexture MyCVHeadIcon;

    public UISprite MyCVPinzhiSpr;

    public UISprite MyFormatinIdSpr;

    public UILabel MyExp;

    public UISlider MyHpSlider;

    public UILabel MyHpLabel;

    public UILabel MyLossTypeLab;

    public UILabel MyLossNullLab;

    public GameObject MyLossParent;

    public UISprite MyLossBgSprAnchor;

    public UISprite MyLossBgSpr2;

    public GameObject MyLossFlagLab;

    public UILabel EnemyFlagLabel;

    public UILabel EnemyNameLabel;

    public UILabel EnemyPointLabel;

    public UILabel EnemyCVNameLabel;

    public UITexture EnemyCVHeadIcon;

    public UISprite EnemyCVPinzhiSpr;

    public UISprite EnemyFormatinIdSpr;

    public UILabel EnemyExp;

    public UISlider EnemyHpSlider;

    public UILabel EnemyHpLabel;

    public UILabel EnemyLossTypeLab;

    public UILabel EnemyLossNullLab;

    public GameObject EnemyLossParent;

    public UISprite EnemyLossBgSprAnchor;

    public UISprite EnemyLossBgSpr2;

    public GameObject EnemyLossFlagLab;

    public GameObject BottomLossObj;

    public GameObject BottomLossParent;

    public UIButton PlayBattleBtn;

    public UISprite PlayBattleBtnbg2;

    public UIButton UpSelfBtn;

    public GameObject BottomBtnPanel;

    public GameObject ShowProfileBtn;

    /// <summary>
    /// Last message passed to InitMailInfoWar; ClickPlayBattleBtn reads the fight id from it later.
    /// </summary>
    private S2CMaillInfo MailInfo = new S2CMaillInfo();

    private S2CTeam attackerInfo;

    private S2CTeam defenserInfo;

    /// <summary>
    /// Team that MailSelfInfo last received; the non-helper branch of the rally loss table reads
    /// its leader totals.
    /// </summary>
    private S2CTeam curSelfInfo;

    /// <summary>
    /// Helper entry whose roleId matches the local role, found by MailRewardList; it stays null
    /// when the local player leads their side or is not listed.
    /// </summary>
    private S2CFightHelper curSelfHelpInfo;

    /// <summary>
    /// Side of the local player: 0 means defender, and any other value is treated as attacker; -1
    /// is only the value before the first init.
    /// </summary>
    private int selfAtkOrDef = -1;

    /// <summary>
    /// View coordinates of each leader, kept so the point buttons can jump the world map there
    /// after the labels are filled.
    /// </summary>
    private int MyWorldUnitX;

    private int MyWorldUnitY;

    private int EnemyWorldUnitX;

    private int EnemyWorldUnitY;

    /// <summary>
    /// Boost entries of each leader, handed to the profile window; they are only replaced when the
    /// message has entries, otherwise the lists from an earlier call stay.
    /// </summary>
    private List<PBIntKeyValue> myBoots = new List<PBIntKeyValue>();

    private List<PBIntKeyValue> enemyBoots = new List<PBIntKeyValue>();

    /// <summary>
    /// False when the fight id is -1. The replay button and the HP bars are then hidden, and the
    /// tips label shows instead.
    /// </summary>
    private bool isHaveFightId;

    /// <summary>
    /// True for branch types 66, 67, 71 and 72; only these show the bottom loss table.
    /// </summary>
    private bool isRallyOrDef;

    /// <summary>
    /// True when the opponent's leader has a pirate id other than 0 or -1 and a role id of 0. The
    /// enemy card then takes its name, head, level and HP from the pirate tables.
    /// </summary>
    private bool isPVEMail;

    private GameObject lostShipPrefab;

    /// <summary>
    /// Group and argument of the mail, passed back to MailGroupUI when the mail is deleted.
    /// </summary>
    private int curGroupId;

    private long curArgId;

    private int MailMark;

    private int MailChildType;

    private GameObject getItemPerfab;

    /// <summary>
    /// Pool of reward item views under RewardItemParents; a hidden entry counts as free.
    /// </summary>
    private List<MailRewardItem> totalRewardList = new List<MailRewardItem>();

    private bool isShareMail;

    /// <summary>
    /// Distinct ship ids met on each side, in first-seen order. New ids are appended and none are
    /// removed here, so ids from an earlier init remain.
    /// </summary>
    private List<int> myLostShipIdList = new List<int>();

    private List<int> enemyLostShipIdList = new List<int>();

    private float oldBgHight;

    /// <summary>
    /// Pool of loss rows shared by both sides; GetFreeInfoList can move a hidden row from one
    /// parent to the other.
    /// </summary>
    private List<MailInfoSpyOnShipInfoList> totalList = new List<MailInfoSpyOnShipInfoList>();

    /// <summary>
    /// Scroll view found on the parent of MailWarParents in Awake; ResetWarMailTatable resets it
    /// after repositioning.
    /// </summary>
    private UIScrollView panelUIScrollView;

    /// <summary>
    /// Set by MailRewardList when the local player was found among the helpers rather than as
    /// leader; InitMailInfoWar then builds the rally loss rows from curSelfHelpInfo.
    /// </summary>
    private bool isRallyOrDefHelper;

    private void Awake()
    {
        // Both prefabs are loaded once per instance; every reward item and loss row instantiated
        // later is a copy of one of them.
        getItemPerfab = GameAssetCache.LoadPrefab("Prefabs/Mail/MailInfoWarReward", false, true, true) as GameObject;
        lostShipPrefab = GameAssetCache.LoadPrefab("Prefabs/Mail/MailInfoWarShipList", false, true, true) as GameObject;
        if (MailWarParents != null)
        {
            panelUIScrollView = MailWarParents.transform.parent.GetComponent<UIScrollView>();
        }
    }

    private void OnEnable()
    {
        // Paired with the removal in OnDisable so that a disabled or destroyed panel never
        // receives the delete reply.
        Singleton<Game>.Instance.MailDeleteOnce += S2CMailDeleteOnceSuccess;
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.MailDeleteOnce -= S2CMailDeleteOnceSuccess;
    }

    /// <summary>
    /// isShare hides the upgrade button, the resource strip, the honour row and the bottom button
    /// panel. The call order is fixed: MailRewardList must run before MailSelfInfo and the loss
    /// table, because it sets the helper fields they read, and MailSelfInfo must run before the
    /// loss table, because it sets curSelfInfo.
    /// </summary>
    public void InitMailInfoWar(S2CMaillInfo ays, bool isShare = false)
    {
        LittleLoading.Close();
        isShareMail = isShare;
        MailInfo = ays;
        curGroupId = ays.group;
        curArgId = ays.arg;
        attackerInfo = MailInfo.accessory.fightMail.attacker;
        defenserInfo = MailInfo.accessory.fightMail.defenser;
        // A fight id of -1 means there is no replay. Anything else enables the replay button,
        // which sends that id.
        if (MailInfo.accessory.fightMail.fightId == -1)
        {
            isHaveFightId = false;
            PlayBattleBtn.gameObject.SetActive(false);
            TipsFightLabel.gameObject.SetActive(true);
        }
        else
        {
            isHaveFightId = true;
            PlayBattleBtn.gameObject.SetActive(true);
            TipsFightLabel.gameObject.SetActive(false);
        }
        selfAtkOrDef = MailInfo.accessory.fightMail.attackOrdefen;
        MailId = MailInfo.id;
        MailChildType = MailInfo.branch_type;
        string empty = string.Empty;
        // Branch types 11, 66, 68 and 71 share one header image and one pair of result labels, and
        // types 12, 67, 69 and 72 share the other pair. Any other type leaves the path empty and
        // keeps the result-label and upgrade-button visibility from an earlier init.
        if (MailChildType == 11 || MailChildType == 66 || MailChildType == 68 || MailChildType == 71)
        {
            empty = "Textures/MailInfoImage/" + ExlField_Mail.GetMailInfoImage(11);
            UpSelfBtn.gameObject.SetActive(false);
            TipsFightLabel.text = ExlDataMgr.GetText(1463);
            MailResultLabel.gameObject.SetActive(false);
            MailResultLabel2.gameObject.SetActive(false);
            MailResultLabelV.gameObject.SetActive(true);
            MailResultLabelV2.gameObject.SetActive(true);
            MailResultLabelV.text = ExlDataMgr.GetText(2000121);
            MailResultLabelV2.text = ExlDataMgr.GetText(2000123);
        }
        else if (MailChildType == 12 || MailChildType == 67 || MailChildType == 69 || MailChildType == 72)
        {
            empty = "Textures/MailInfoImage/" + ExlField_Mail.GetMailInfoImage(12);
            // The upgrade button only shows for the second group of branch types, and never on a
            // shared copy.
            if (!isShare)
            {
                UpSelfBtn.gameObject.SetActive(true);
            }
            else
            {
                UpSelfBtn.gameObject.SetActive(false);
            }
            TipsFightLabel.text = ExlDataMgr.GetText(1464);
            MailResultLabel.gameObject.SetActive(true);
            MailResultLabel2.gameObject.SetActive(true);
            MailResultLabelV.gameObject.SetActive(false);
            MailResultLabelV2.gameObject.SetActive(false);
            MailResultLabel.text = ExlDataMgr.GetText(2000122);
            MailResultLabel2.text = ExlDataMgr.GetText(2000124);
        }
        MialTypeTextureBg.mainTexture = GameAssetCache.LoadTexture(empty);
        // The title always shows the defender leader's coordinates, whichever side the local
        // player is on.
        MailTypeLabel.text = ExlDataMgr.GetTranslation(MailInfo.reportType);
        MailTitleLabel.text = ExlDataMgr.GetText(1460) + "(X:" + MailInfo.accessory.fightMail.defenser.leader.point.x + " Y:" + MailInfo.accessory.fightMail.defenser.leader.point.y + ")";
        // Multiplied by 1000 before formatting; both labels format the same value, one as time of
        // day and one as date.
        long num = MailInfo.time * 1000L;
        MailTimeLabel.text = Game.FormatTime(num, "HH:mm:ss");
        MailTimeLabel2.text = Game.FormatTime(num, "yy/MM/dd");
        MailMark = MailInfo.mark;
        if (MailChildType == 66 || MailChildType == 71 || MailChildType == 67 || MailChildType == 72)
        {
            isRallyOrDef = true;
        }
        else
        {
            isRallyOrDef = false;
        }
        // Runs before the side cards because it decides isRallyOrDefHelper and curSelfHelpInfo
        // from the same attacker and defender data.
        MailRewardList();
        // With selfAtkOrDef 0 the local player is the defender, so the attacker is the opponent,
        // and the flags and the PvE test swap accordingly.
        if (selfAtkOrDef == 0)
        {
            MyFlagLabel.text = ExlDataMgr.GetText(1416);
            EnemyFlagLabel.text = ExlDataMgr.GetText(1415);
            // The opponent counts as a player, not a pirate, if its pirate id is 0 or -1 or it has
            // any role id. For example, pirateId 5 with roleId 0 makes the mail PvE.
            if (attackerInfo.leader.pirateId == 0 || attackerInfo.leader.pirateId == -1 || attackerInfo.leader.roleId != 0L)
            {
                isPVEMail = false;
            }
            else
            {
                isPVEMail = true;
            }
            MailSelfInfo(defenserInfo);
            MailEnemyInfo(attackerInfo);
        }
        else
        {
            MyFlagLabel.text = ExlDataMgr.GetText(1415);
            EnemyFlagLabel.text = ExlDataMgr.GetText(1416);
            if (defenserInfo.leader.pirateId == 0 || defenserInfo.leader.pirateId == -1 || defenserInfo.leader.roleId != 0L)
            {
                isPVEMail = false;
            }
            else
            {
                isPVEMail = true;
            }
            MailSelfInfo(attackerInfo);
            MailEnemyInfo(defenserInfo);
        }
        // The subtitle names the opponent. A player shows as "VS. (tag)name", or "VS. name"
        // without an alliance tag. A pirate shows its faction from the pirate table.
        if (!isPVEMail)
        {
            if (selfAtkOrDef == 0)
            {
                if (attackerInfo.leader.allanceTag != string.Empty)
                {
                    MailSubTitleLab.text = "VS. (" + attackerInfo.leader.allanceTag + ")" + attackerInfo.leader.name;
                }
                else
                {
                    MailSubTitleLab.text = "VS. " + attackerInfo.leader.name;
                }
            }
            else if (defenserInfo.leader.allanceTag != string.Empty)
            {
                MailSubTitleLab.text = "VS. (" + defenserInfo.leader.allanceTag + ")" + defenserInfo.leader.name;
            }
            else
            {
                MailSubTitleLab.text = "VS. " + defenserInfo.leader.name;
            }
        }
        else if (selfAtkOrDef == 0)
        {
            MailSubTitleLab.text = "VS. " + ExlField_PirateData.GetPirateFactionByID(attackerInfo.leader.pirateId);
        }
        else
        {
            MailSubTitleLab.text = "VS. " + ExlField_PirateData.GetPirateFactionByID(defenserInfo.leader.pirateId);
        }
        // The profile compares both sides' boosts, so the button only shows when both leaders
        // carry a boosts object.
        if (attackerInfo.leader.boosts == null || defenserInfo.leader.boosts == null)
        {
            ShowProfileBtn.SetActive(false);
        }
        else
        {
            ShowProfileBtn.SetActive(true);
        }
        if (!isShare)
        {
            BottomBtnPanel.SetActive(true);
        }
        else
        {
            BottomBtnPanel.SetActive(false);
        }
        bool flag = false;
        // Rows are removed from the last index down. Each one is deactivated before Destroy
        // because Destroy only takes effect later in the frame, and the row must vanish from this
        // frame's layout.
        for (int k = BottomLossParent.transform.childCount - 1; k >= 0; k--)
        {
            GameObject oldRow = BottomLossParent.transform.GetChild(k).gameObject;
            oldRow.SetActive(false);
            Destroy(oldRow);
        }
        BottomLossObj.SetActive(false);
        // The bottom table lists only the local player's own losses, from the helper record or
        // from the leader record. Each ship id in total becomes a row when lost holds a non-zero
        // count for it. Example: total (5,10) and lost (5,3) give a row 5, 10, 3; a ship missing
        // from lost stays at 0 and gets no row.
        if (isRallyOrDef)
        {
            if (isRallyOrDefHelper)
            {
                // A helper that MailRewardList flagged but that has no record produces no rows, so
                // BottomLossObj stays hidden from the reset above.
                if (curSelfHelpInfo != null)
                {
                    foreach (PBIntKeyValue item in curSelfHelpInfo.total)
                    {
                        PBArg3 pBArg = new PBArg3();
                        pBArg.arg1 = item.key;
                        pBArg.arg2 = item.value;
                        pBArg.arg3 = 0;
                        foreach (PBIntKeyValue item2 in curSelfHelpInfo.lost)
                        {
                            if (item2.key == item.key)
                            {
                                pBArg.arg3 = item2.value;
                                break;
                            }
                        }
                        if (pBArg.arg3 != 0)
                        {
                            flag = true;
                            // Rows here are created fresh and are not pooled; rows from an earlier
                            // init are destroyed before these are added.
                            GameObject gameObject = NGUITools.AddChild(BottomLossParent, lostShipPrefab);
                            MailInfoSpyOnShipInfoList component = gameObject.GetComponent<MailInfoSpyOnShipInfoList>();
                            component.MailWarInit(pBArg);
                        }
                    }
                    if (flag)
                    {
                        BottomLossObj.SetActive(true);
                    }
                    else
                    {
                        BottomLossObj.SetActive(false);
                    }
                }
            }
            else
            {
                // Leader case: the same pairing of total with lost, read from curSelfInfo, which
                // MailSelfInfo set just before.
                foreach (PBIntKeyValue item3 in curSelfInfo.leader.total)
                {
                    PBArg3 pBArg2 = new PBArg3();
                    pBArg2.arg1 = item3.key;
                    pBArg2.arg2 = item3.value;
                    pBArg2.arg3 = 0;
                    foreach (PBIntKeyValue item4 in curSelfInfo.leader.lost)
                    {
                        if (item4.key == item3.key)
                        {
                            pBArg2.arg3 = item4.value;
                            break;
                        }
                    }
                    if (pBArg2.arg3 != 0)
                    {
                        flag = true;
                        GameObject gameObject2 = NGUITools.AddChild(BottomLossParent, lostShipPrefab);
                        MailInfoSpyOnShipInfoList component2 = gameObject2.GetComponent<MailInfoSpyOnShipInfoList>();
                        component2.MailWarInit(pBArg2);
                    }
                }
                if (flag)
                {
                    BottomLossObj.SetActive(true);
                }
                else
                {
                    BottomLossObj.SetActive(false);
                }
            }
            // Repositions straight away so the table has its final size before the delayed layout
            // pass of the outer table.
            BottomLossParent.GetComponent<UITable>().Reposition();
        }
        // Invoke looks the method up by its name string, so renaming ResetWarMailTatable silently
        // stops the layout pass. The 0.1 s delay lets the rows and labels set in this call be
        // measured first.
        Invoke("ResetWarMailTatable", 0.1f);
    }

    /// <summary>
    /// The outer table and scroll view are laid out first, so the anchored loss backgrounds have
    /// their current heights when they are compared.
    /// </summary>
    private void ResetWarMailTatable()
    {
        if (MailWarParents != null)
        {
            MailWarParents.GetComponent<UITable>().Reposition();
            panelUIScrollView.ResetPosition();
            panelUIScrollView.RestrictWithinBounds(true);
            panelUIScrollView.ResetClipping();
        }
        // Both anchored backgrounds start shown and both fixed copies hidden. When the heights are
        // equal, the code stops here.
        MyLossBgSprAnchor.gameObject.SetActive(true);
        EnemyLossBgSprAnchor.gameObject.SetActive(true);
        MyLossBgSpr2.gameObject.SetActive(false);
        EnemyLossBgSpr2.gameObject.SetActive(false);
        // The taller side wins: both fixed sprites take its height and both anchors are hidden.
        // Example: my anchor 300 and enemy anchor 200 set both Spr2 heights to 300.
        if (MyLossBgSprAnchor.localSize.y > EnemyLossBgSprAnchor.localSize.y)
        {
            MyLossBgSpr2.gameObject.SetActive(true);
            MyLossBgSpr2.height = (int)MyLossBgSprAnchor.localSize.y;
            EnemyLossBgSprAnchor.gameObject.SetActive(false);
            EnemyLossBgSpr2.gameObject.SetActive(true);
            EnemyLossBgSpr2.height = (int)MyLossBgSprAnchor.localSize.y;
            MyLossBgSprAnchor.gameObject.SetActive(false);
        }
        else if (MyLossBgSprAnchor.localSize.y < EnemyLossBgSprAnchor.localSize.y)
        {
            EnemyLossBgSpr2.gameObject.SetActive(true);
            EnemyLossBgSpr2.height = (int)EnemyLossBgSprAnchor.localSize.y;
            MyLossBgSprAnchor.gameObject.SetActive(false);
            MyLossBgSpr2.gameObject.SetActive(true);
            MyLossBgSpr2.height = (int)EnemyLossBgSprAnchor.localSize.y;
            EnemyLossBgSprAnchor.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Picks the reward list of the local player by role id. If the player leads their side, the
    /// leader's rewards are used and the plain resource title shows. If the player is a helper,
    /// that helper's rewards and loyalty are used, and the honour row shows unless the mail is
    /// shared. If neither is true, the list stays empty and every counter reads +0.
    /// </summary>
    private void MailRewardList()
    {
        if (!isShareMail)
        {
            ResSubObj.SetActive(true);
        }
        else
        {
            ResSubObj.SetActive(false);
        }
        List<PBReward> list = new List<PBReward>();
        // Reset on each call so that a result from a previous mail cannot leak into the loss
        // table.
        isRallyOrDefHelper = false;
        curSelfHelpInfo = null;
        if (selfAtkOrDef == 0)
        {
            if (defenserInfo.leader.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                isRallyOrDefHelper = false;
                if (defenserInfo.leader.rewards != null)
                {
                    list = defenserInfo.leader.rewards.reward;
                }
                ResSubLabelObj.SetActive(true);
                ResTitleLab.text = ExlDataMgr.GetText(1410);
                HonourSubObj.SetActive(false);
            }
            else
            {
                // Only the first helper whose roleId matches is used; the loop stops there.
                foreach (S2CFightHelper item in defenserInfo.helper)
                {
                    if (item.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                    {
                        isRallyOrDefHelper = true;
                        curSelfHelpInfo = item;
                        if (item.rewards != null)
                        {
                            list = item.rewards.reward;
                        }
                        if (item.loyalty != 0)
                        {
                            ResHonourLab.text = GameCoinUtil.ToQianFenHaoString(item.loyalty);
                        }
                        ResTitleLab.text = ExlDataMgr.GetText(1468);
                        break;
                    }
                }
                ResSubLabelObj.SetActive(false);
                if (!isShareMail)
                {
                    HonourSubObj.SetActive(true);
                }
            }
        }
        else if (attackerInfo.leader.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            isRallyOrDefHelper = false;
            if (attackerInfo.leader.rewards != null)
            {
                list = attackerInfo.leader.rewards.reward;
            }
            ResSubLabelObj.SetActive(true);
            ResTitleLab.text = ExlDataMgr.GetText(1410);
            HonourSubObj.SetActive(false);
        }
        else
        {
            foreach (S2CFightHelper item2 in attackerInfo.helper)
            {
                if (item2.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                {
                    isRallyOrDefHelper = true;
                    curSelfHelpInfo = item2;
                    if (item2.rewards != null)
                    {
                        list = item2.rewards.reward;
                    }
                    if (item2.loyalty != 0)
                    {
                        ResHonourLab.text = GameCoinUtil.ToQianFenHaoString(item2.loyalty);
                    }
                    ResTitleLab.text = ExlDataMgr.GetText(1468);
                    break;
                }
            }
            ResSubLabelObj.SetActive(false);
            if (!isShareMail)
            {
                HonourSubObj.SetActive(true);
            }
        }
        // The item strip only shows when at least one reward has type 7; the other types feed the
        // resource counters.
        GetItemObj.SetActive(false);
        foreach (PBReward item3 in list)
        {
            if (item3.type == 7)
            {
                GetItemObj.SetActive(true);
                break;
            }
        }
        int num = 1;
        BoxCollider component = RewardItemParents.GetComponent<BoxCollider>();
        // Every reward view is hidden first, so GetRewardList treats all of them as free and
        // unused ones stay hidden.
        for (int i = 0; i < RewardItemParents.transform.childCount; i++)
        {
            RewardItemParents.transform.GetChild(i).gameObject.SetActive(false);
        }
        // Counters go back to +0 in white before the rewards are applied, so a resource that has
        // no reward, or a zero amount, shows +0.
        MailResourcesCountNull();
        foreach (PBReward item4 in list)
        {
            if (item4.type != 7)
            {
                MailResourcesCount(item4);
            }
            else
            {
                MailRewardItem rewardList = GetRewardList();
                // Names run bReward01, bReward02, and so on. The two-digit padding keeps text
                // order equal to item order up to 99 items.
                rewardList.gameObject.name = "bReward" + $"{num:d2}";
                string itemRes = ExlField_Item.GetItemRes((int)item4.arg1);
                rewardList.SetIcon(itemRes);
                int itemType = ExlField_Item.GetItemType((int)item4.arg1);
                // For these item types arg2 goes into the name lookup and the count shows as 1.
                // For every other type the name is looked up with 0 and arg2 becomes the count.
                if (itemType == 101 || itemType == 102 || itemType == 103 || itemType == 104 || itemType == 105 || itemType == 106 || itemType == 108 || itemType == 109 || itemType == 111)
                {
                    rewardList.SetName(ExlField_Item.GetItemName((int)item4.arg1, item4.arg2), ExlField_Item.GetItemQua((int)item4.arg1));
                    rewardList.SetCount(1);
                }
                else
                {
                    rewardList.SetName(ExlField_Item.GetItemName((int)item4.arg1, 0), ExlField_Item.GetItemQua((int)item4.arg1));
                    rewardList.SetCount(item4.arg2);
                }
                num++;
            }
        }
        RewardItemParents.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Returns the first pooled view that is still non-null and hidden, activated. Only when none
    /// is free does it instantiate a new one under RewardItemParents and add it to the pool.
    /// </summary>
    private MailRewardItem GetRewardList()
    {
        for (int i = 0; i < totalRewardList.Count; i++)
        {
            if (totalRewardList[i] != null && !totalRewardList[i].gameObject.activeSelf)
            {
                totalRewardList[i].gameObject.SetActive(true);
                return totalRewardList[i];
            }
        }
        GameObject gameObject = NGUITools.AddChild(RewardItemParents, getItemPerfab);
        MailRewardItem component = gameObject.GetComponent<MailRewardItem>();
        totalRewardList.Add(component);
        return component;
    }

    private void MailResourcesCountNull()
    {
        ResHonourLab.text = "+0";
        ResHonourLab.color = Color.white;
        ResOilLab.text = "+0";
        ResOilLab.color = Color.white;
        ResUraniumLab.text = "+0";
        ResUraniumLab.color = Color.white;
        ResElectricLab.text = "+0";
        ResElectricLab.color = Color.white;
    }

    /// <summary>
    /// Each call overwrites its label, so with two rewards of one type the later one shows. Honour
    /// only changes for a positive amount. Oil (type 4), electricity (type 3) and uranium (type 2)
    /// show a negative amount in red without a plus sign and a positive one in green with "+". Zero
    /// keeps the white +0.
    /// </summary>
    private void MailResourcesCount(PBReward reward)
    {
        if (reward.type == 9)
        {
            if (reward.arg1 > 0)
            {
                ResHonourLab.text = "+" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
            }
        }
        else if (reward.type == 4)
        {
            if (reward.arg1 < 0)
            {
                ResOilLab.text = GameCoinUtil.ToQianFenHaoString(reward.arg1);
                ResOilLab.color = new Color(0.7607843f, 0.05490196f, 0.0627451f);
            }
            else if (reward.arg1 > 0)
            {
                ResOilLab.text = "+" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
                ResOilLab.color = new Color(0.23921569f, 0.85882354f, 0.16078432f);
            }
        }
        else if (reward.type == 3)
        {
            if (reward.arg1 < 0)
            {
                ResElectricLab.text = GameCoinUtil.ToQianFenHaoString(reward.arg1);
                ResElectricLab.color = new Color(0.7607843f, 0.05490196f, 0.0627451f);
            }
            else if (reward.arg1 > 0)
            {
                ResElectricLab.text = "+" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
                ResElectricLab.color = new Color(0.23921569f, 0.85882354f, 0.16078432f);
            }
        }
        else if (reward.type == 2)
        {
            if (reward.arg1 < 0)
            {
                ResUraniumLab.text = GameCoinUtil.ToQianFenHaoString(reward.arg1);
                ResUraniumLab.color = new Color(0.7607843f, 0.05490196f, 0.0627451f);
            }
            else if (reward.arg1 > 0)
            {
                ResUraniumLab.text = "+" + GameCoinUtil.ToQianFenHaoString(reward.arg1);
                ResUraniumLab.color = new Color(0.23921569f, 0.85882354f, 0.16078432f);
            }
        }
    }

    /// <summary>
    /// Fills the local player's card from the team on their side and builds the merged loss list of
    /// that team's leader and helpers. Example: leader total (7,20) and lost (7,5), plus one helper
    /// with total (7,10) and lost (7,2), give one row for ship 7 with 30 and 7.
    /// </summary>
    private void MailSelfInfo(S2CTeam selfInfo)
    {
        curSelfInfo = selfInfo;
        if (selfInfo.leader.allanceTag != string.Empty)
        {
            MyNameLabel.text = "(" + selfInfo.leader.allanceTag + ")" + selfInfo.leader.name;
        }
        else
        {
            MyNameLabel.text = selfInfo.leader.name;
        }
        MyWorldUnitX = selfInfo.leader.point.x;
        MyWorldUnitY = selfInfo.leader.point.y;
        // The [u] tags ask NGUI to underline the coordinates; OnClickMyPoint jumps to them.
        MyPointLabel.text = "[u](X:" + MyWorldUnitX + " Y:" + MyWorldUnitY + ")[/u]";
        MyCVNameLabel.text = " " + ExlField_CVData.GetName(selfInfo.leader.airCraftId) + " " + ExlDataMgr.GetText(2000051) + selfInfo.leader.level;
        int quality = ExlField_CVData.GetQuality(selfInfo.leader.airCraftId);
        MyCVNameLabel.color = Game.DockMgr.GetQualityColor(quality);
        string headRes = ExlField_CVData.GetHeadRes(selfInfo.leader.airCraftId);
        MyCVHeadIcon.mainTexture = GameAssetCache.LoadTexture(headRes);
        MyCVPinzhiSpr.spriteName = Game.DockMgr.GetqualityIcon(quality);
        if (selfInfo.leader.boosts != null && selfInfo.leader.boosts.entry != null)
        {
            myBoots = selfInfo.leader.boosts.entry;
        }
        MyHpLabel.gameObject.SetActive(false);
        MyHpSlider.gameObject.SetActive(false);
        MyExp.gameObject.SetActive(false);
        // Experience shows whenever it is non-zero, even when there is no fight id. The enemy card
        // only shows it when a fight id exists.
        if (selfInfo.leader.exp != 0)
        {
            MyExp.gameObject.SetActive(true);
            MyExp.text = "Exp: +" + selfInfo.leader.exp;
        }
        if (isHaveFightId)
        {
            MyHpLabel.gameObject.SetActive(true);
            MyHpSlider.gameObject.SetActive(true);
            int hpRealValue = ExlField_CVData.GetHpRealValue(selfInfo.leader.airCraftId, selfInfo.leader.level);
            // Fill ratio is current HP over the table's maximum for this carrier and level.
            // Example: 4500 of 6000 gives 0.75.
            MyHpSlider.value = (float)selfInfo.leader.currentHp * 1f / ((float)hpRealValue * 1f);
            MyHpLabel.text = GameCoinUtil.ToQianFenHaoString(selfInfo.leader.currentHp) + "/" + GameCoinUtil.ToQianFenHaoString(hpRealValue);
        }
        bool flag = true;
        MyLossNullLab.gameObject.SetActive(true);
        int num = 0;
        // All existing rows under this parent are hidden, which makes them free for
        // GetFreeInfoList, including rows later moved to the enemy side.
        for (int i = 0; i < MyLossParent.transform.childCount; i++)
        {
            MyLossParent.transform.GetChild(i).gameObject.SetActive(false);
        }
        MyLossFlagLab.SetActive(true);
        // Collects distinct ship ids from the leader's total and then from each helper's total, so
        // a ship present only with helpers still gets a row.
        foreach (PBIntKeyValue item in selfInfo.leader.total)
        {
            if (!CheckContainsIdInMy(item.key))
            {
                myLostShipIdList.Add(item.key);
            }
        }
        foreach (S2CFightHelper item2 in selfInfo.helper)
        {
            foreach (PBIntKeyValue item3 in item2.total)
            {
                if (!CheckContainsIdInMy(item3.key))
                {
                    myLostShipIdList.Add(item3.key);
                }
            }
        }
        for (int j = 0; j < myLostShipIdList.Count; j++)
        {
            PBArg3 pBArg = new PBArg3();
            pBArg.arg1 = myLostShipIdList[j];
            pBArg.arg2 = 0;
            pBArg.arg3 = 0;
            // Each lookup adds only the first matching entry in that list, so a repeated key
            // inside one list is counted once.
            foreach (PBIntKeyValue item4 in selfInfo.leader.total)
            {
                if (item4.key == myLostShipIdList[j])
                {
                    pBArg.arg2 += item4.value;
                    break;
                }
            }
            foreach (PBIntKeyValue item5 in selfInfo.leader.lost)
            {
                if (item5.key == myLostShipIdList[j])
                {
                    pBArg.arg3 += item5.value;
                    break;
                }
            }
            foreach (S2CFightHelper item6 in selfInfo.helper)
            {
                foreach (PBIntKeyValue item7 in item6.total)
                {
                    if (item7.key == myLostShipIdList[j])
                    {
                        pBArg.arg2 += item7.value;
                        break;
                    }
                }
                foreach (PBIntKeyValue item8 in item6.lost)
                {
                    if (item8.key == myLostShipIdList[j])
                    {
                        pBArg.arg3 += item8.value;
                        break;
                    }
                }
            }
            // Ships with no losses get no row. The name suffix counts only the rows that are
            // shown, starting at 0.
            if (pBArg.arg3 != 0)
            {
                flag = false;
                MailInfoSpyOnShipInfoList freeInfoList = GetFreeInfoList(MyLossParent);
                freeInfoList.gameObject.name = "lossItem" + num;
                freeInfoList.MailWarInit(pBArg);
                num++;
            }
        }
        MyLossParent.GetComponent<UITable>().Reposition();
        // The empty-loss label stays visible unless at least one row was added.
        if (flag)
        {
            MyLossNullLab.gameObject.SetActive(true);
        }
        else
        {
            MyLossNullLab.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Mirrors MailSelfInfo for the opponent. A PvE opponent's name, carrier, level, head icon and
    /// maximum HP come from the pirate tables keyed by pirateId instead of from the message.
    /// </summary>
    private void MailEnemyInfo(S2CTeam enemyInfo)
    {
        EnemyWorldUnitX = enemyInfo.leader.point.x;
        EnemyWorldUnitY = enemyInfo.leader.point.y;
        EnemyPointLabel.text = "[u](X:" + enemyInfo.leader.point.x + " Y:" + enemyInfo.leader.point.y + ")[/u]";
        int quality = 0;
        string text = string.Empty;
        if (!isPVEMail)
        {
            if (enemyInfo.leader.allanceTag != string.Empty)
            {
                EnemyNameLabel.text = "(" + enemyInfo.leader.allanceTag + ")" + enemyInfo.leader.name;
            }
            else
            {
                EnemyNameLabel.text = enemyInfo.leader.name;
            }
            // Player opponents get a fixed name color and pirates get white. The name color on the
            // local card is never set here.
            EnemyNameLabel.color = new Color(0.5372549f, 0.99607843f, 0.9490196f);
            EnemyCVNameLabel.text = ExlField_CVData.GetName(enemyInfo.leader.airCraftId) + " " + ExlDataMgr.GetText(2000051) + enemyInfo.leader.level;
            quality = ExlField_CVData.GetQuality(enemyInfo.leader.airCraftId);
            EnemyCVNameLabel.color = Game.DockMgr.GetQualityColor(quality);
            text = ExlField_CVData.GetHeadRes(enemyInfo.leader.airCraftId);
        }
        else
        {
            EnemyNameLabel.text = ExlField_PirateData.GetPirateNameByID(enemyInfo.leader.pirateId);
            EnemyNameLabel.color = Color.white;
            int cVIdByPirateId = ExlField_PirateData.GetCVIdByPirateId(enemyInfo.leader.pirateId);
            EnemyCVNameLabel.text = ExlField_CVData.GetName(cVIdByPirateId) + " " + ExlDataMgr.GetText(2000051) + ExlField_PirateData.GetCVLvByPirateId(enemyInfo.leader.pirateId);
            quality = ExlField_CVData.GetQuality(cVIdByPirateId);
            EnemyCVNameLabel.color = Game.DockMgr.GetQualityColor(quality);
            text = ExlField_PirateData.GetPirateHeadIconByID(enemyInfo.leader.pirateId);
        }
        EnemyCVHeadIcon.mainTexture = GameAssetCache.LoadTexture(text);
        EnemyCVPinzhiSpr.spriteName = Game.DockMgr.GetqualityIcon(quality);
        if (enemyInfo.leader.boosts != null && enemyInfo.leader.boosts.entry != null)
        {
            enemyBoots = enemyInfo.leader.boosts.entry;
        }
        EnemyHpLabel.gameObject.SetActive(false);
        EnemyExp.gameObject.SetActive(false);
        EnemyHpSlider.gameObject.SetActive(false);
        // The enemy's HP and experience only show when the mail has a fight id.
        if (isHaveFightId)
        {
            EnemyHpLabel.gameObject.SetActive(true);
            EnemyHpSlider.gameObject.SetActive(true);
            if (enemyInfo.leader.exp != 0)
            {
                EnemyExp.gameObject.SetActive(true);
                EnemyExp.text = "Exp: +" + enemyInfo.leader.exp;
            }
            if (!isPVEMail)
            {
                int hpRealValue = ExlField_CVData.GetHpRealValue(enemyInfo.leader.airCraftId, enemyInfo.leader.level);
                EnemyHpSlider.value = (float)enemyInfo.leader.currentHp * 1f / ((float)hpRealValue * 1f);
                EnemyHpLabel.text = GameCoinUtil.ToQianFenHaoString(enemyInfo.leader.currentHp) + "/" + GameCoinUtil.ToQianFenHaoString(hpRealValue);
            }
            else
            {
                // The pirate carrier's maximum HP comes from the pirate table rather than from
                // carrier id and level.
                int cVHp = ExlField_PirateData.GetCVHp(enemyInfo.leader.pirateId);
                EnemyHpSlider.value = (float)enemyInfo.leader.currentHp * 1f / ((float)cVHp * 1f);
                EnemyHpLabel.text = GameCoinUtil.ToQianFenHaoString(enemyInfo.leader.currentHp) + "/" + GameCoinUtil.ToQianFenHaoString(cVHp);
            }
        }
        bool flag = true;
        EnemyLossNullLab.gameObject.SetActive(true);
        int num = 0;
        // Runs after MailSelfInfo, so rows hidden here are only those already under
        // EnemyLossParent; rows just placed on the local side stay active and are not reused.
        for (int i = 0; i < EnemyLossParent.transform.childCount; i++)
        {
            EnemyLossParent.transform.GetChild(i).gameObject.SetActive(false);
        }
        EnemyLossFlagLab.SetActive(true);
        // Same merging as on the local side, using the enemy's own id list and helpers.
        foreach (PBIntKeyValue item in enemyInfo.leader.total)
        {
            if (!CheckContainsIdInEnemy(item.key))
            {
                enemyLostShipIdList.Add(item.key);
            }
        }
        foreach (S2CFightHelper item2 in enemyInfo.helper)
        {
            foreach (PBIntKeyValue item3 in item2.total)
            {
                if (!CheckContainsIdInEnemy(item3.key))
                {
                    enemyLostShipIdList.Add(item3.key);
                }
            }
        }
        for (int j = 0; j < enemyLostShipIdList.Count; j++)
        {
            PBArg3 pBArg = new PBArg3();
            pBArg.arg1 = enemyLostShipIdList[j];
            pBArg.arg2 = 0;
            pBArg.arg3 = 0;
            foreach (PBIntKeyValue item4 in enemyInfo.leader.total)
            {
                if (item4.key == enemyLostShipIdList[j])
                {
                    pBArg.arg2 += item4.value;
                    break;
                }
            }
            foreach (PBIntKeyValue item5 in enemyInfo.leader.lost)
            {
                if (item5.key == enemyLostShipIdList[j])
                {
                    pBArg.arg3 += item5.value;
                    break;
                }
            }
            foreach (S2CFightHelper item6 in enemyInfo.helper)
            {
                foreach (PBIntKeyValue item7 in item6.total)
                {
                    if (item7.key == enemyLostShipIdList[j])
                    {
                        pBArg.arg2 += item7.value;
                        break;
                    }
                }
                foreach (PBIntKeyValue item8 in item6.lost)
                {
                    if (item8.key == enemyLostShipIdList[j])
                    {
                        pBArg.arg3 += item8.value;
                        break;
                    }
                }
            }
            if (pBArg.arg3 != 0)
            {
                flag = false;
                MailInfoSpyOnShipInfoList freeInfoList = GetFreeInfoList(EnemyLossParent);
                freeInfoList.gameObject.name = "lossItem" + num;
                freeInfoList.MailWarInit(pBArg);
                num++;
            }
        }
        EnemyLossParent.GetComponent<UITable>().Reposition();
        if (flag)
        {
            EnemyLossNullLab.gameObject.SetActive(true);
        }
        else
        {
            EnemyLossNullLab.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reuses the first hidden non-null row in the shared pool by re-parenting it to the given
    /// parent and activating it. Otherwise it instantiates a new row under that parent and adds it
    /// to the pool.
    /// </summary>
    private MailInfoSpyOnShipInfoList GetFreeInfoList(GameObject parent)
    {
        for (int i = 0; i < totalList.Count; i++)
        {
            if (totalList[i] != null && !totalList[i].gameObject.activeSelf)
            {
                totalList[i].transform.parent = parent.transform;
                totalList[i].gameObject.SetActive(true);
                return totalList[i];
            }
        }
        GameObject gameObject = NGUITools.AddChild(parent, lostShipPrefab);
        MailInfoSpyOnShipInfoList component = gameObject.GetComponent<MailInfoSpyOnShipInfoList>();
        totalList.Add(component);
        return component;
    }

    /// <summary>
    /// Linear search of the local id list; with k ids, building the list costs about k squared
    /// comparisons.
    /// </summary>
    private bool CheckContainsIdInMy(int id)
    {
        if (myLostShipIdList != null)
        {
            for (int i = 0; i < myLostShipIdList.Count; i++)
            {
                if (myLostShipIdList[i] == id)
                {
                    return true;
                }
            }
        }
        return false;
    }

    private bool CheckContainsIdInEnemy(int id)
    {
        if (enemyLostShipIdList != null)
        {
            for (int i = 0; i < enemyLostShipIdList.Count; i++)
            {
                if (enemyLostShipIdList[i] == id)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Ids up to 0 hide the formation sprite, and ids 1 to 5 pick a matching sprite name. Higher
    /// ids change nothing, and the 1 to 5 branches do not re-show a sprite hidden earlier.
    /// </summary>
    private void SetMyBianDui(int bianduiId)
    {
        if (bianduiId <= 0)
        {
            MyFormatinIdSpr.gameObject.SetActive(false);
        }
        else if (bianduiId == 1)
        {
            MyFormatinIdSpr.spriteName = "TY-biandui_1";
        }
        else if (bianduiId == 2)
        {
            MyFormatinIdSpr.spriteName = "TY-biandui_2";
        }
        else if (bianduiId == 3)
        {
            MyFormatinIdSpr.spriteName = "TY-biandui_3";
        }
        else if (bianduiId == 4)
        {
            MyFormatinIdSpr.spriteName = "TY-biandui_4";
        }
        else if (bianduiId == 5)
        {
            MyFormatinIdSpr.spriteName = "TY-biandui_5";
        }
    }

    private void SetEnemyBianDui(int bianduiId)
    {
        if (bianduiId <= 0)
        {
            EnemyFormatinIdSpr.gameObject.SetActive(false);
        }
        else if (bianduiId == 1)
        {
            EnemyFormatinIdSpr.spriteName = "TY-biandui_1";
        }
        else if (bianduiId == 2)
        {
            EnemyFormatinIdSpr.spriteName = "TY-biandui_2";
        }
        else if (bianduiId == 3)
        {
            EnemyFormatinIdSpr.spriteName = "TY-biandui_3";
        }
        else if (bianduiId == 4)
        {
            EnemyFormatinIdSpr.spriteName = "TY-biandui_4";
        }
        else if (bianduiId == 5)
        {
            EnemyFormatinIdSpr.spriteName = "TY-biandui_5";
        }
    }

    public void OnClickMyPoint()
    {
        // Closes the open panels and switches scene with the arguments 1 and 0 before moving the
        // map. The stored view coordinates are converted to unit coordinates first.
        WorldUIMain.Instance.CloseAllUIPanel();
        List<int> list = new List<int>();
        list.Add(1);
        list.Add(0);
        WorldUIMain.Instance.OnSceneChange(list, true);
        WorldUnit worldUnit = World.TransformViewUnitToUnit(MyWorldUnitX, MyWorldUnitY);
        WorldUIMain.Instance.GotoPositionByUnit(worldUnit.x, worldUnit.y);
    }

    public void OnClickEnemyPoint()
    {
        // Same steps as OnClickMyPoint, aimed at the enemy leader's stored coordinates.
        WorldUIMain.Instance.CloseAllUIPanel();
        List<int> list = new List<int>();
        list.Add(1);
        list.Add(0);
        WorldUIMain.Instance.OnSceneChange(list, true);
        WorldUnit worldUnit = World.TransformViewUnitToUnit(EnemyWorldUnitX, EnemyWorldUnitY);
        WorldUIMain.Instance.GotoPositionByUnit(worldUnit.x, worldUnit.y);
    }

    public void OnClickDeleteMailBtn()
    {
        MessageCase messageCase = new MessageCase();
        // Only opens the confirmation; ClickDelete2 runs as its callback and sends the request.
        messageCase.Show(ExlDataMgr.GetText(1466), WorldUIMain.Instance.CenterCityUI, ClickDelete2);
    }

    private void ClickDelete2(object obj)
    {
        // The group list is told first, with the group and argument saved at init, then the delete
        // request is sent while a loading overlay opens with 10f as its argument.
        if (MailGroupUI.Instance != null)
        {
            MailGroupUI.Instance.DeleteClickAfter(curGroupId, curArgId);
        }
        LittleLoading.Open(10f);
        Game.MailMgr.MailOnceDelete(MailId);
    }

    /// <summary>
    /// Handler for the MailDeleteOnce event. It ignores the payload and closes the loading overlay
    /// and the top panel, without a close effect.
    /// </summary>
    private void S2CMailDeleteOnceSuccess(PBLongs ays)
    {
        LittleLoading.Close();
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);
    }

    public void OnClickShareBtn()
    {
        // Sharing needs alliance state; otherwise message -11217 is pushed and no request is sent.
        if (!Game.AlliancesMgr.AllianceState)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-11217);
            return;
        }
        GameSendMsg.MailShare(MailId);
    }

    public void OnClickShowProfile()
    {
        // The profile window gets the boost lists saved by the two side methods.
        ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Mail/MailInfoWarProfileUI", false);
        if (componentBase != null)
        {
            ((MailInfoWarProfileUI)componentBase).Init(myBoots, enemyBoots);
        }
    }

    public void OnclickUpButton()
    {
        // Loads the upgrade prefab and adds a new copy under CenterCityUI on every click.
        GameObject prefab_powerUpUI = GameAssetCache.LoadPrefab("Prefabs/PowerUp/PowerUpUI", false, true, true) as GameObject;
        GameObject gameObject = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, prefab_powerUpUI);
    }

    private void ClickBattleDetailBtn()
    {
        // If the details window cannot be opened, nothing more happens.
        ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Mail/MailInfoWarDetalis");
        if (componentBase == null)
        {
            return;
        }
        MailInfoWarDetalis component = componentBase.GetComponent<MailInfoWarDetalis>();
    }

    public void ClickPlayBattleBtn()
    {
        // Requests the replay for the stored fight id; the button is only shown when that id is
        // not -1.
        GameSendMsg.C2SShowFight(MailInfo.accessory.fightMail.fightId);
    }
}
